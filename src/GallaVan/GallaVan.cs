namespace GallaVan
{
	using System;
	using System.IO;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Runtime.CompilerServices;
	using Google.Protobuf;
	using Zenlelia;
	using System.Threading;

	/**
 * Provides access to the Stellent/Oracle native document filtering, and
 * conversion capabilities. This library works by executing the GALLAVAN.EXE
 * command-line executable and exchanging commands and responses over the
 * standard input (STDIN) and standard output (STDOUT). All interaction must be
 * performed through the same thread that created the GallaVan instance.
 */
	public class GallaVan : ProcessOwner
	{
		private Process m_nativeProcess;
		private int m_nativeProcessId;
		private StreamWriter m_nativeCin;
		private StreamReader m_nativeCout;

		// ListArray to keep track of which io objects to which we are writing
		// in order for the callbacks to get back to the correct object.
		private int m_MaxFileID = 0;
		private Dictionary <int, BasicIO> m_fileslist = new Dictionary <int, BasicIO> ();
		private GallaVanCallback m_callback;
		private GallaVanCallback m_defaultcallback;

		// Default threshold of requests before running process is restarted
		private const int DEFAULT_PROCESSRESETTHRESHOLD = 200;

		// Number of requests handled by the running process
		private int m_age;

		// Status of GallaVan
		private static GallaVanStatus m_status = null;

		// Threshold of requests before running process is restarted
		private static uint m_GallaVanResetThreshold = DEFAULT_PROCESSRESETTHRESHOLD;

		// Where GallaVan output files are going
		private DirectoryInfo m_outputDirectory;

		// Where GallaVan input files are located
		private DirectoryInfo m_inputDirectory;

		// Where GallaVan template files are located
		private DirectoryInfo m_templateDirectory;

		// Flag to enable extra debug logging
		private static bool m_printDebug = false;

		// Flag to enable dump IO bytes in extra-debug logging
		private static bool m_printDebugIo = false;

		// Flag to disable the OutsideIn source object cache
		private static bool m_noSourceCache = false;

		// Flag to disable the OutsideIn sink object cache
		private static bool m_noSinkCache = false;

		// Flag to redirect stdErr from the GallaVan helper app to the console
		private static bool m_redirectStdErr = false;

		/* Additional environment variables to set when starting GallaVan */
		private static String[] m_additionalEnv = null;

		/* Event Handler for creating temporary files */
		public event TempFileCreatedHandler TempFileInfoHandler;

		/**
   * Provides arguments for temporary file creation
   */
		public class TempFileArgs : EventArgs
		{
			String m_Path;

			public String TempFileName {
				get { return m_Path; }
				set { m_Path = value; }
			}

			public TempFileArgs (string strPath)
			{
				m_Path = strPath;
			}
		}

		public delegate void TempFileCreatedHandler(EventArgs e);

		/**
   * Retrieves the amount of times the GallaVan helper process can be used before
   * it must be reset. This value can be set by calling the init methods.
   * 
   * @return GallaVan process reset threshold
   */
		public static uint GallaVanResetThreshold {
			get { return m_GallaVanResetThreshold; }
		}

		/**
   * Retrieves the status of the GallaVan instance. This value is null until at
   * least one instance is constructed.
   * 
   * @return status of last constructed GallaVan instance
   */
		public static GallaVanStatus Status {
			get { return m_status; }
		}


		/**
   * Writes the provided string as a debug message.
   * @param strMsg debug message
   */
		private void DebugPrint (string strMsg)
		{
		}

		/**
   * Constructs an instance of an GallaVan class, representing a connection with
   * our my helper process, GALLAVAN.EXE.
   * 
   * In addition to starting a new process each time, this constructor also
   * starts a background thread to monitor the state of GallaVan instances in use.
   */
		public GallaVan ()
		{
			m_nativeProcess = null;

			m_defaultcallback = new GallaVanCallback ();
			m_defaultcallback.setGallaVan (this);

			// Start the GallaVan process
			startProcess ();

			DebugPrint ("Process: " + m_nativeProcessId);
		}

		/**
   * Initializes GallaVan support using the default location for OutsideIn and
   * the default GallaVan.EXE executable as well as the default process reset
   * threshold.
   * 
   * @return initialization status
   */
		[MethodImpl(MethodImplOptions.Synchronized)]
		public static GallaVanStatus init (DirectoryInfo GallaVanDir)
		{
			// The defaults are the monitor's idle worker timeout and minimum worker count and the
			// default reset threshold.
			return init (GallaVanDir, GallaVanMonitor.DEFAULT_IDLE_PROCESSTIMEOUT, GallaVanMonitor.DEFAULT_IDLE_MINPROCESSCOUNT, DEFAULT_PROCESSRESETTHRESHOLD);
		}


		/**
   * Initializes GallaVan support using the default location for OutsideIn and
   * the default GallaVan.EXE executable and lets the caller specify the process
   * reset threshold.
   *
   *
   * @param WorkerProcessTimeOut worker process timeout interval in milliseconds (0 means startup only)
   * @param MinimumWorkerCount minimum number of workers to be started at initialization
   * @param ProcessResetThreshold GallaVan process reset threshold
   */
		[MethodImpl(MethodImplOptions.Synchronized)]
		public static GallaVanStatus init (DirectoryInfo GallaVanDir, uint WorkerProcessTimeOut, uint MinimumWorkerCount, uint ProcessResetThreshold = DEFAULT_PROCESSRESETTHRESHOLD)
		{
			// Are we already initialized
			if (m_status != null) {
				return m_status;
			}

			// Set the process reset threshold
			m_GallaVanResetThreshold = ProcessResetThreshold;

			// Create the initialization status
			m_status = new GallaVanStatus ();

			// Determine if we should redirect the helper app's stdErr
			m_redirectStdErr = System.Environment.GetEnvironmentVariable ("GallaVanRedirectStderr") != null;

			// Determine if debug printing is needed
			m_printDebugIo = System.Environment.GetEnvironmentVariable ("GallaVanPrintDebugIo") != null;
			m_printDebug = System.Environment.GetEnvironmentVariable ("GallaVanPrintDebug") != null;
			if (m_printDebug) {
				m_redirectStdErr = true;
			}
			// This assignment makes stderr redirection unconditional, whatever the environment
			// variables say.
			m_redirectStdErr = true;



			// Determine if OutsideIn cach disabling has been requested
			m_noSourceCache = System.Environment.GetEnvironmentVariable ("GallaVanNoSourceCache") != null;
			m_noSinkCache = System.Environment.GetEnvironmentVariable ("GallaVanNoSinkCache") != null;

			// Is the GallaVan home directory an argument to init
			string homeDirectory;
			if (GallaVanDir == null)
				homeDirectory = System.Environment.GetEnvironmentVariable ("GallaVanLocation");
			else {
				homeDirectory = GallaVanDir.FullName;
			}

			FileInfo currentExePath = null;
			DirectoryInfo defaultGallaVanDir;
			FileInfo GallaVanExe;

			// If the home directory was not provided then calculate it; if it was
			// provided then skip setup
			if (homeDirectory == null) {
				try {
					currentExePath = new FileInfo (AppDomain.CurrentDomain.BaseDirectory);
				} catch (System.Exception ex) {
					m_status.setProblem (ex.Message);
					m_status.setAvailable (false);

					return m_status;
				}

				// Setup default directory
				defaultGallaVanDir = new DirectoryInfo (currentExePath.FullName);
			} else {
				defaultGallaVanDir = new DirectoryInfo (homeDirectory);
			}

			// Verify that the default OutsideIn directory exists
			if (!Directory.Exists (defaultGallaVanDir.FullName)) {
				m_status.setProblem ("The default Outside In directory (" + defaultGallaVanDir + ") does not exist");
				m_status.setAvailable (false);
				return m_status;
			}

			// Verify that the GallaVan executable exist, is a file and is readable
			GallaVanExe = new FileInfo (Path.Combine (defaultGallaVanDir.FullName, "GallaVan.exe"));
			// A path that exists only as a directory is rejected, so the helper must be a regular
			// file.
			if (!GallaVanExe.Exists || GallaVanExe.Attributes == FileAttributes.Directory) {
				m_status.setProblem ("The Outside In executable (" + GallaVanExe + ") does not exist");
				m_status.setAvailable (false);
				return m_status;
			}
			m_status.setExecutable (GallaVanExe);

			GallaVan standardProcess = null;
			// Start an GallaVan process
			try {
				    // The constructor already starts the process. The extra startProcess call then
				    // finds it running and only repeats the Ready check.
				    standardProcess = new GallaVan ();
				standardProcess.startProcess ();

				// If we have a process then all seems to be okay at this point
				if (standardProcess.m_nativeProcess != null) {
					m_status.setAvailable (true);
					// This status is the one returned by all later init calls, so the version
					// information comes from this first process.
					m_status.VersionInfo = standardProcess.GetVersionInfo ();
					return m_status;
				}

				// We don't have a process so initialization has failed
				m_status.setProblem ("Failed to start GallaVan executable");
			} catch (System.IO.IOException ex) {
				m_status.setProblem (ex.Message);
			} finally {
				// Start the GallaVan Monitor
				GallaVanMonitor.WorkerProcessTimeout = WorkerProcessTimeOut;

				if (standardProcess != null)
				{
					GallaVanMonitor.use();
					GallaVanMonitor.addProcessOwner(standardProcess);
				}

				// Start the initial GallaVan processes
				if (MinimumWorkerCount > 0)
				{
					GallaVanMonitor.MinimumIdlesProcesses = MinimumWorkerCount;

                    // The remaining workers are created on a background thread, so init does not
                    // wait for them.
                    var process = new Thread(startProcesses)
                    {
                        Name = "GallaVan process creator",
                        IsBackground = true
                    };
                    process.Start ();
				}
			}

			return m_status;
		}

		public static void startProcesses()
		{
			// The count stops at one less than the minimum, because the instance created in init
			// already counts as one worker. Example: a minimum of 3 starts 2 more.
			for (int i = 0; i < GallaVanMonitor.MinimumIdlesProcesses - 1; i++)
			{
				// Creation stops as soon as the monitor declines a worker.
				if (!GallaVanMonitor.addProcessOwnerAuto(new GallaVan()))
				{
					break;
				}
			}
		}

		/**
   * Increase the age of an GALLAVAN process byte the provided amount.
   * 
   * @param count number to add to age 
   */
		public void IncreaseAge (int count)
		{
			m_age += count;
		}

		/**
   * Retrieves the age of this instance's GALLAVAN process. If the age exceeds
   * the reset threshold the running process will be destroyed and a new one
   * started automatically.
   * 
   * @return GALLAVAN process age
   */
		public int GetAge ()
		{
			return m_age;
		}

		/**
   * Determines if this instance's GALLAVAN process is still running or not.
   *
   * @return true if the GALLAVAN process is running, false otherwise
   */
		public bool IsAlive ()
		{
			// If we don't have an GALLAVAN process we know we are done
			if (m_nativeProcess == null)
				return false;

			try {
				// We will get an InvalidOperationException if the process
				// is still running
				Object ret = m_nativeProcess.ExitCode;

				// If no exception is thrown then the process has died so we
				// clear out the instance of the GALLAVAN process, the engine
				// is null, and clean up the IO streams
				m_nativeProcess = null;
				closeNativeIO ();

				// Return false as the process is dead
				return false;
			} catch (System.InvalidOperationException e) {
				// Return true as the process is alive
				return true;
			}
		}

		/**
   * Starts an GALLAVAN process and passes it the appropriate initialization
   * data. If an GALLAVAN process is already running then it will be killed and
   * a new process started in its place.
   */
		private void startProcess ()
		{
			DebugPrint ("startProcess begin");

			// Make sure any existing process is terminated
			if (m_nativeProcess != null) {
				try {
					Object ret = m_nativeProcess.ExitCode;

					m_nativeProcess = null;
					closeNativeIO ();
				} catch (System.InvalidOperationException e) {
					DebugPrint ("GallaVan process still running, ok");
				}
			}

			// See if there is a process still running
			if (m_nativeProcess != null) {
				// If we successfully connect we are done
				try {
					// A live process that answers Ready is reused. An IOException while checking
					// kills it so a new one is started.
					if (checkReady())
						return;
				} catch (System.IO.IOException ex) {
					// We should destroy any process
					DebugPrint ("Killing GallaVan");
					endProcess ();
				}
			}

			// Start the new process
			if (m_nativeProcess == null) {
				// Start the new process
				startExe ();

				// We need to give the process a chance to run and blow up if
				// for some reason it failed
				try {
					// Waiting half a second gives a helper that fails at startup time to exit, so
					// that its exit code can be checked below.
					Thread.Sleep (500);
				} catch (System.Exception ex) {
					Thread.CurrentThread.Interrupt ();
				}

				// Check the exit value of the process
				try {
					// Reading ExitCode throws while the process runs, which skips this failure
					// block. Reaching the next line means the process has already exited.
					Object ret = m_nativeProcess.ExitCode;

					// If the process exitted get the native error
					if (!ret.Equals (0)) {
						// A helper that exits with a nonzero code may leave an error response on
						// stdout. handleErrorMessage turns that response into a thrown
						// GallaVanErrorCode.
						ToClient client = readPBMessage ();
						if (client.Type == ToClient.Types.Type.Errorresponse) {
							// Close native I/O
							closeNativeIO ();

							handleErrorMessage (client.ErrorResponse, "startProcess");
						}
					}

					// The process failed to start
					m_nativeProcess = null;
					closeNativeIO ();

					throw new System.Exception ("Failed to start the GallaVan native process " + m_status.getExecutable ().FullName + " returned " + ret);
				} catch (System.InvalidOperationException e) {}

				// Read the I'm Here message from the process so we know for
				// certain something happened
				try {
					// The first message from a new helper must be ImHere, and it carries the
					// native process id. Any failure here is only written to the console, and
					// startup goes on to the Ready check.
					ToClient inMessage = readPBMessage ();
					if (inMessage.Type != ToClient.Types.Type.Imhere) {
						throw new GallaVanException ("Expected message " + ToClient.Types.Type.Imhere + " but received " + inMessage + "from GallaVan native process");
					}
					m_nativeProcessId = inMessage.ImHere.ProcessId;
				} catch (System.Exception e) {
					System.Console.WriteLine (e.Message);
				}

				// Check for startup success
				if (m_nativeProcess == null) {
					throw new GallaVanException ("Failed to start the GallaVan native process");
				}

				// A Ready round trip confirms that the protocol works before the instance is used.
				checkReady ();
			}
		}

		/**
   * Closes an open IO streams to the running process.
   */
		private void closeNativeIO ()
		{
			// Close the input IO stream
			if (m_nativeCin != null) {
				try {
					m_nativeCin.Close ();
				} catch (System.Exception e) {
					System.Console.WriteLine (e.Message);
				}
				m_nativeCin = null;
			}

			// Close the output IO stream
			if (m_nativeCout != null) {
				try {
					m_nativeCout.Close ();
				} catch (System.Exception e) {
					System.Console.WriteLine (e.Message);
				}
				m_nativeCout = null;
			}
		}

		/**
   * Sends the GALLAVAN.EXE process a ready message and waits for the response.
   */
		private bool checkReady ()
		{
			// Send the message
			ToNative toNative = new ToNative ();
			toNative.Type = ToNative.Types.Type.Ready;
			sendPBMessage (toNative);

			// Get the response
			ToClient fromClient = readPBMessage ();
			if (fromClient.Type != ToClient.Types.Type.Ready) {
				DebugPrint ("GallaVan not ready");
				throw new GallaVanException ("Ready message did not produce Ready response from native process, instead received " + fromClient);
			}

			DebugPrint ("GallaVan ready");
			return true;
		}

		private OITVersion GetVersionInfo() {
			OITVersion verInfo = null;

			// Send the message
			ToNative toNative = new ToNative ();
			toNative.Type = ToNative.Types.Type.Coreversioninfo;
			sendPBMessage (toNative);

			// Get the response
			ToClient fromclient = readPBMessage ();
			if (fromclient.Type == ToClient.Types.Type.Coreversionresponse) {
				verInfo = new OITVersion (fromclient.VersionInformation.StrVersion,
										  fromclient.VersionInformation.BuildDate,
										  fromclient.VersionInformation.BuildTime);
			}
			return verInfo;
		}

		/**
   * Attempts to gracefully shutdown the native process but failing that
   * forcibly terminats the process.
   */
		public void endProcess ()
		{
			DebugPrint ("endProcess begin");

			// If no process is running then roll out
			if (m_nativeProcess == null) {
				DebugPrint ("endProcess nativeProcess == null");
				return;
			}

			try {
				// See if the process is still running
				Object ret = m_nativeProcess.ExitCode;

				m_nativeProcess = null;
				closeNativeIO ();
				DebugPrint ("endProcess nativeProcess has exited");
				return;
			} catch (System.InvalidOperationException e) {
				// process hasn't exited, so we will ask it to gracefully
			}

			DebugPrint ("endProcess sending Exit message");
			try {
				ToNative toNative = new ToNative ();
				toNative.Type = ToNative.Types.Type.Exit;
				sendPBMessage (toNative);
			} catch (System.IO.IOException ex) {
				DebugPrint ("endProcess Exit send got exception " + ex);
			}

			// Wait a moment for the remote process to exit
			try {
				Thread.Sleep (100);
			} catch (System.InvalidOperationException e) {
				Thread.CurrentThread.Interrupt ();
			}

			// See if the process is running and if so destroy it
			try {
				DebugPrint ("endProcess checking exit value");
				// After the Exit message and a short wait, a process that is still running is
				// killed.
				Object ret = m_nativeProcess.ExitCode;

				DebugPrint ("endProcess nativeProcess has exited");
			} catch (System.InvalidOperationException e) {
				m_nativeProcess.Kill ();
				DebugPrint ("endProcess nativeProcess was destroyed");
			}

			// Release the process reference otherwise new process won't get created
			m_nativeProcess = null;
			closeNativeIO ();
		}

		static void OnErrorDataHandler (Object sendingProcess, DataReceivedEventArgs errLine)
		{
			Console.WriteLine (errLine.Data);
		}

		/**
   * Starts an GALLAVAN.EXE process if one isn't already running and connects
   * to it standard output and input streams.
   */
		private void startExe ()
		{
			// Clear cached IO streams
			m_nativeCin = null;
			m_nativeCout = null;

			try {
				// Start the process
				DebugPrint ("starting GallaVan");
				ProcessStartInfo pinf = new ProcessStartInfo (m_status.getExecutable ().FullName);

				if (m_printDebug) {
					// Flags are appended with a trailing space each, so they reach the helper as
					// separate arguments.
					pinf.Arguments += "DEBUG ";
				}
				if (m_printDebugIo) {
					pinf.Arguments += "DEBUGIO ";
				}
				if (m_noSourceCache) {
					pinf.Arguments += "NOSOURCECACHE ";
				}
				if (m_noSinkCache) {
					pinf.Arguments += "NOSINKCACHE ";
				}

				pinf.RedirectStandardInput = true;
				pinf.RedirectStandardOutput = true;
				pinf.UseShellExecute = false;
				pinf.WindowStyle = ProcessWindowStyle.Hidden;
				pinf.CreateNoWindow = true;
                
                
				pinf.UserName = null;
				pinf.Password = null;
				if (m_additionalEnv != null) {
					// m_additionalEnv holds name and value pairs in alternating slots. With an odd
					// length, the last name is ignored.
					for (int envNdx = 0; envNdx < m_additionalEnv.Length / 2; envNdx++) {
						String varName = m_additionalEnv [envNdx * 2];
						String varValue = m_additionalEnv [(envNdx * 2) + 1];
						DebugPrint ("Adding to GallaVan environment " + varName + "=" + varValue);

						pinf.EnvironmentVariables.Add (varName, varValue);
					}
				}


				if (m_redirectStdErr) {
					pinf.RedirectStandardError = true;
				}

				m_nativeProcess = Process.Start (pinf);
				m_nativeCin = m_nativeProcess.StandardInput;
				m_nativeCout = m_nativeProcess.StandardOutput;

				if (m_redirectStdErr){
					// Stderr is read asynchronously and echoed line by line. Without a reader, a
					// full stderr pipe could block the helper.
					m_nativeProcess.ErrorDataReceived+= new System.Diagnostics.DataReceivedEventHandler(OnErrorDataHandler);
					m_nativeProcess.BeginErrorReadLine();
				}

			} catch (System.IO.IOException e) {
				throw new System.Exception ("Cannot start the GallaVan process - " + e.Message, e);
			} catch (System.Exception e) {
				throw new System.Exception ("Cannot start the GallaVan process - " + e.Message, e);
			}
		}

		/**
   * Opens a document for conversion or exporting, using the source's
   * filename to generate an Instance ID for the source. This version of the
   * method uses the default base export parameters.
   * 
   * @param source file to be converted
   * @return document handle
   */
		public OIHandle DAOpenDocument (FileInfo finfo)
		{
			return DAOpenDocument (new FileToBasicIO (finfo, false), 0);
		}

		/**
   * Opens a document for conversion or exporting, using the provided Instance
   * ID in the doc info field. This version of the method uses the default base
   * export parameters.
   * 
   * @param source file to be converted
   * @param diId first sixteen bits of the Instance ID
   * @return document handle
   */
		public OIHandle DAOpenDocument (FileInfo finfo, int fiId)
		{
			return DAOpenDocument (new FileToBasicIO (finfo, false), fiId);
		}

		/**
   * Opens a document for conversion or exporting, using the provided Instance
   * ID in the doc info field. This version of the method uses the default base
   * export parameters.
   * 
   * @param source file to be converted 
   * @param fiId first sixteen bits of the Instance ID
   * @return document handle
   */
		public OIHandle DAOpenDocument (BasicIO source, int fiId)
		{
			DebugPrint ("DAOpenDocument BEGIN");

			// Verify the source file is no null and can be read
			if (source == null) {
				throw new GallaVanException ("source parameter may not be null");
			}
			if (source.canRead () == false) {
				throw new GallaVanException ("source must be readable");
			}

			// Our source, at the moment, must be a FILE object
			FileInfo finfo = source.getUnderlyingFile ();
			if (finfo != null)
				m_inputDirectory = new DirectoryInfo (System.IO.Path.GetDirectoryName (finfo.FullName));

			// Get ioId for our source object
			int ioId = m_MaxFileID++;

			// Store our line of source interfaces in the list
			m_fileslist.Add (ioId, source);

			// Construct the message
			ToNative toNative = new ToNative ();
			toNative.Type = ToNative.Types.Type.Daopendocument;
			DAOpenDocument daOpenDocument = new DAOpenDocument ();
			daOpenDocument.IoId = ioId;
			daOpenDocument.FiId = fiId;
			toNative.DaOpenDocument = daOpenDocument;

			// Send the message
			sendPBMessage (toNative);

			// Wait for the response
			ToClient client = waitForMessage (ToClient.Types.Type.Daopendocumentresponse, "DAOpenDocument");
			DebugPrint ("DAOpenDocument END");
			return new OIHandle (client.JustHandle.Handle);

		}

		/**
   * Opens a document within the opened document collection to read metadata. This version of the
   * method uses the default base export parameters.
   * 
   * @param hexp handle of GALLAVAN document
   * @param source file to be converted
   */
		public void DAOpenNextDocument (OIHandle hexp, FileInfo source)
		{
			DAOpenNextDocument (hexp, new FileToBasicIO (source, false), 0);
		}

		/**
   * Opens a document within the opened document collection to read metadata. This version of the
   * method uses the default base export parameters.
   * 
   * @param hexp handle of GALLAVAN document
   * @param source file to be converted 
   * @param fiId first sixteen bits of the Instance ID
   * @return document handle
   */
		public void DAOpenNextDocument (OIHandle hexp, FileInfo source, int fiId)
		{
			DAOpenNextDocument (hexp, new FileToBasicIO (source, false), fiId);
		}

		/**
   * Opens a document within the opened document collection to read metadata. This version of the
   * method uses the default base export parameters.
   * 
   * @param hdoc handle of GALLAVAN document
   * @param source file to be converted 
   */
		public void DAOpenNextDocument(OIHandle hdoc, BasicIO source, int fiId)
		{
			DebugPrint ("DAOpenNextDocument BEGIN");

			// Verify the source file is no null and can be read
			if (hdoc == null) {
				throw new GallaVanException ("hdoc parameter may not be null");
			}
			if (source == null) {
				throw new GallaVanException ("source parameter may not be null");
			}
			if (source.canRead () == false) {
				throw new GallaVanException ("source must be readable");
			}

			// Our source, at the moment, must be a FILE object
			FileInfo finfo = source.getUnderlyingFile ();
			if (finfo != null)
				m_inputDirectory = new DirectoryInfo (System.IO.Path.GetDirectoryName (finfo.FullName));

			// Get ioId for our source object
			int ioId = m_MaxFileID++;

			// Store our line of source interfaces in the list
			m_fileslist.Add (ioId, source);

			DebugPrint ("Process: " + m_nativeProcessId + " File: " + source);

			// Construct the message
			ToNative toNative = new ToNative ();
			toNative.Type = ToNative.Types.Type.Daopennextdocument;
			DAOpenNextDocument daOpenNextDocument = new DAOpenNextDocument ();
            daOpenNextDocument.Handle = hdoc.handle;
			daOpenNextDocument.IoId = ioId;
			daOpenNextDocument.FiId = fiId;

			toNative.DaOpenNextDocument = daOpenNextDocument;

			// Send the message
			sendPBMessage (toNative);

			// Wait for the response
			waitForMessage (ToClient.Types.Type.Ok, "DAOpenNextDocument");
			DebugPrint ("DAOpenNextDocument END");
		}


		/**
   * Closes an open document handle and the associated source and sink streams.
   * 
   * @param hdoc document handle to close
   */
		public void DACloseDocument (OIHandle hdoc)
		{
			DebugPrint ("DACloseDocument BEGIN");

			if (hdoc == null) {
				throw new GallaVanException ("DACloseDocument called with hdoc == null");
			}

			// Closing any document resets the directories and closes every registered IO object,
			// including those that other open handles on this instance may still use.
			m_templateDirectory = m_inputDirectory = m_outputDirectory = null;
			ToNative toNative = new ToNative ();
			toNative.Type = ToNative.Types.Type.Daclosedocument;
			JustHandle jh = new JustHandle ();
			jh.Handle = hdoc.handle;
			toNative.JustHandle = jh;
			sendPBMessage (toNative);
			waitForMessage (ToClient.Types.Type.Ok, "DACloseDocument");
			DebugPrint ("DACloseDocument END");

			// Cleanup any extra references hanging around
			DebugPrint ("Closing " + m_fileslist.Count + " items in the files list");
			foreach (BasicIO file in m_fileslist.Values) {
				file.close ();
			}
			m_fileslist.Clear ();
		}

		/**
   * Requests the file Id (FI_ID) for the specified document handle.
   *
   * @param hdoc document handle to close
   */
		public GallaVanFileIdResult DAGetFileId (OIHandle hdoc)
		{
			if (hdoc == null) {
				throw new GallaVanException ("DAGetFileId called with hdoc == null");
			}

			ToNative toNative = new ToNative ();
			toNative.Type = ToNative.Types.Type.Dagetfileid;
			JustHandle jh = new JustHandle ();
			jh.Handle = hdoc.handle;
			toNative.JustHandle = jh;
			sendPBMessage (toNative);

			ToClient client = waitForMessage (ToClient.Types.Type.Dagetfileidresponse, "DAGetFileId");

			DebugPrint ("File Id: " + client.DaGetFileIdResponse.FileId);
			return new GallaVanFileIdResult (client.DaGetFileIdResponse.RawFileId, client.DaGetFileIdResponse.FileId);
		}

		/**
   * Adds string key value pairs to the export's property set.
   *
   * @param export export handle to use for extracting document's properties
   */
		public void EXAddKeyValuePairs (OIHandle hexport, Dictionary<String,String> stringPairs)
		{
			DebugPrint ("EXAddKeyValuePairs BEGIN");

			if (stringPairs == null) {
				throw new GallaVanException ("EXAddKeyValuePairs called with stringPairs == null");
			}

			ToNative toNative = new ToNative ();
			toNative.Type = ToNative.Types.Type.Exaddkeyvaluepairs;

			EXAddKeyValuePairs exAddKeyVals = new EXAddKeyValuePairs ();
			exAddKeyVals.Handle = hexport.handle;

			// Pairs with a null key or a null value are skipped without notice.
			foreach (String key in stringPairs.Keys) {
				StringKeyValuePair KeyVal = new StringKeyValuePair ();

				if (key != null) {
					KeyVal.Key = key;
					if (stringPairs [key] != null) {
						KeyVal.Value = stringPairs [key];
						exAddKeyVals.StringPairs.Add (KeyVal);
					}
				}
			}

			toNative.ExAddKeyValuePairs = exAddKeyVals;

			// Send the message
			sendPBMessage (toNative);

			// Wait for the response
			waitForMessage (ToClient.Types.Type.Ok, "EXAddKeyValuePairs");
		}

		/**
   * Private method to wait for the specific response from native libraries,
   * gets called immedately within the function. Reads messages until the
   * response requested is received.
   * 
   * @param type this is the response to be received
   * @return response received
   */
		private ToClient waitForMessage (ToClient.Types.Type type, String callingMethod)
		{
			DebugPrint ("waitForMessage BEGINS, waiting for " + type);

			bool done = false;
			ToClient message = null;

			// The client handles every callback and IO request the helper interleaves before the
			// expected reply. Each request must be answered on the spot, because the helper blocks
			// until it gets the answer.
			while (!done) {
				message = readPBMessage ();
				DebugPrint ("waitForMessage receives " + message.Type);
				if (message.Type == type) {
					done = true;
				} else {
					switch (message.Type) {

					// This message delivers data to be written to an
					// io object from its start
					case ToClient.Types.Type.Iodata:
						if (m_fileslist.Count > 0) {
							DebugPrint ("   received " + message.IoData.Count + " bytes from ioId " + message.IoData.IoId);
							IOData ioData = message.IoData;
							GallaVanByteBuffer buffer = readBytes (ioData.Count);
							// The write always lands at offset 0, regardless of how many IoData
							// messages arrive for the same ioId.
							m_fileslist [ioData.IoId].writeAt (0, buffer);
						}
						break;

					// This message is sent to us to open a stream for writing
					case ToClient.Types.Type.Ioopen:
						JustIoId openIo = message.JustIoId;

						// Get our source file and open it
						if (m_fileslist.ContainsKey (openIo.IoId)) {
							m_fileslist [openIo.IoId].open ();
						} else {
							throw new System.Exception ("IO id of " + openIo.IoId + " is invalid");
						}
						break;

					// this is the EOF message as binary does not have an EOF
					// character so we send this message instead as an indicator
					case ToClient.Types.Type.Iodataeof:
						if (m_fileslist.Count > 0) {
							IODataEof iodataeof = message.IoDataEof;
							// The object is closed and its ioId dropped, so any later message for
							// this id hits the invalid-id paths. An id that is missing while the
							// list is non-empty throws KeyNotFoundException from the indexer.
							m_fileslist [iodataeof.IoId].close ();
							m_fileslist.Remove (iodataeof.IoId);
						}
						break;

					// this will receive data to be saved into the io object
					// at a specific point in the stream.
					case ToClient.Types.Type.Iowritebytes:
						IOWriteBytes iowrite = message.IoWriteBytes;

						// write the data sent by the engine to the sink object
						if (m_fileslist.Count > 0 && m_fileslist.ContainsKey (iowrite.IoId)) {
							DebugPrint ("   received " + iowrite.Count + " bytes for position " + iowrite.Position + " to ioId " + iowrite.IoId);
							GallaVanByteBuffer buffer = readBytes (iowrite.Count);
							m_fileslist [iowrite.IoId].writeAt (iowrite.Position, buffer);
						} else {
							throw new System.Exception ("IO id of " + iowrite.IoId + " is invalid");
						}
						break;

					// this will receive a request for data at a specific
					// position of the source object.
					case ToClient.Types.Type.Ioreadbytes:
						respondToRead (message.IoReadBytes);
						break;

					// returns the file size of the provided input stream
					case ToClient.Types.Type.Iogetfilesize:
						respondToGetFileSize (message.JustIoId);
						break;

					// returns the file information of the provided input stream
					case ToClient.Types.Type.Iogetfileinfo:
						respondToGetFileInfo (message.JustIoId);
						break;

					// this callback notifies the user handling code 
					// of a new file created by the engine
					case ToClient.Types.Type.Newfileinfocallback:
						handleNewFileInfo (message.NewFileInfoCallback);
						break;

					// this callback will request the user handling code 
					// to determine if this object should be sent to the 
					// engine or to the user's code
					case ToClient.Types.Type.Createnewfilecallback:
						respondToCreateNewFile (message.CreateNewFileCallback);
						break;

					// this callback will request the user handling code 
					// to determine if a temporary file should be sent to the 
					// engine and the name under which it is stored
					case ToClient.Types.Type.Createnewtempfilecallback:
						respondToCreateTempFile ();
						break;

					// this callback will request the user handling code determine registered 
					// callback so that it is the code that reads the data stream rather than OIT
					case ToClient.Types.Type.Openfilecallback:
						respondToOpenFile (message.OpenFileCallback);
						break;

					// this method is received when an error has occurred and the export is going to fail
					case ToClient.Types.Type.Errorresponse:
						// handleErrorMessage always throws, so an error response ends the wait and
						// no break is reached.
						handleErrorMessage (message.ErrorResponse, callingMethod);
						break;

					// this callback will request the user handling code 
					// to determine what should be done with a specific page of a 
					// certain document. Using this method a user of GALLAVAN could 
					// create page specific headers/footers without knowledge of
					// the page's content. 
					case ToClient.Types.Type.Newpagecallback:
						respondToNewPage (message.NewPageCallback);
						break;

					// this callback is used to notify the user program of the position 
					// data of a page of a certain document. 
					case ToClient.Types.Type.Pageinfocallback:
						respondToPageInfo (message.PageInfoCallback);
						break;

					// Notification of a temporary file created by the engine
					case ToClient.Types.Type.Newtempfileinfocallback:
					    handleNewTempFileInfo (message.NewTempFileInfoCallback.Path);
					    break;

				   // Any message type not listed here aborts the exchange, so a new message type
				   // in the protocol has to be added as a case.
				   default:
						throw new GallaVanException ("waitForMessage received unexpected message -" + message.Type);
					}
				}
			}

			DebugPrint ("waitForMessage ENDS");
			return message;
		}

		/**
  * Handles temp file creation
  */
		private void handleNewTempFileInfo (String strPath)
		{
			if (TempFileInfoHandler != null) {
				// Raise the event by using the () operator.
				TempFileInfoHandler (new TempFileArgs (strPath));
			}
		}
		/**
   * Handler function to handle GALLAVAN Error message
   *
   *  @param ErrorResponse ErrorResponse message with code and message
   *  @param callingMethod Name of method responsible for invoking the message
   */
		private void handleErrorMessage (ErrorResponse err, String  callingMethod){

			// Special case for uncaught exception in native code
			if (err.Code == GallaVanSccErr.HELPER_EXITING){
			    DebugPrint ("Uncaught exception in GALLAVAN, GALLAVAN is exiting");
			    m_nativeProcess = null;
			    closeNativeIO ();
			}

			// Convert the returned code ID to a description
			GallaVanSccErr errRet = GallaVanSccErr.forId (err.Code);

			// Throw an exception to propogate the error.
			throw new GallaVanErrorCode ("OI " +
										err.Message + " - " +
										errRet + " [" +
										err.Code + "]", errRet);
		}


		/**
   * Opens an GALLAVAN output export using the provided format ID, sink, and
   * callback to receive additional data requests. Uses a default OILinkcallback
   * object for application feedback.
   * 
   * @param Hdoc handle for the document to be converted
   * @param outputFormat number
   * @param sink for the export
   * @param callback callback object for user instructions
   * @return export handle
   */
		public OIHandle EXOpenExport (OIHandle hdoc, int outputFormat, FileInfo sink, GallaVanCallback callback)
		{
			return EXOpenExport (hdoc, outputFormat, new FileToBasicIO (sink, true), callback);
		}

		/**
   * Opens an GALLAVAN output export using the provided format ID, sink, and
   * callback to receive additional data requests. Uses a default OILinkcallback
   * object for application feedback.
   * 
   * @param hdoc handle for the document to be converted
   * @param outputFormat number
   * @param sink for the export
   * @param callback callback object for user instructions
   * @return export handle
   */
		public OIHandle EXOpenExport (OIHandle hdoc, int outputFormat, BasicIO sink, GallaVanCallback callback)
		{
			DebugPrint ("EXOpenExport BEGIN");
			// Validate non-null input
			if (hdoc == null) {
				throw new GallaVanException ("EXOpenExport called with hdoc == null");
			}

			// Save the directory for output file support.
			FileInfo sinkFile = sink.getUnderlyingFile ();
			if (sinkFile != null)
				m_outputDirectory = new DirectoryInfo (System.IO.Path.GetDirectoryName (sinkFile.FullName));

			// Use the provided callback feedback object if possible
			if (callback == null) {
				// The callback chosen here stays in effect for every later callback message on
				// this instance, until it is replaced.
				m_callback = m_defaultcallback;
			} else {
				m_callback = callback;
			}

			// Store the sink object in our storage list for use with the EXRunExport method.
			int ioid = m_MaxFileID++;
			m_fileslist.Add (ioid, sink);

			// Build the message
			ToNative toNative = new ToNative ();
			toNative.Type = ToNative.Types.Type.Exopenexport;
			EXOpenExport exOpenExport = new EXOpenExport ();
			exOpenExport.Handle = hdoc.handle;
			exOpenExport.Format = outputFormat;
			exOpenExport.IoId = ioid;
			toNative.ExOpenExport = exOpenExport;

			// Send the message
			sendPBMessage (toNative);

			// Wait for the response
			ToClient client = waitForMessage (ToClient.Types.Type.Exopenexportresponse, "EXOpenExport");
			DebugPrint ("EXOpenExport END");
			return new OIHandle (client.JustHandle.Handle);
		}

		/**
   * Runs the converter on the provided open object
   * 
   * @param hexport export handle to use for the conversion
   * @return the response from GALLAVAN
   */
		public EXRunExportResponse EXRunExport (OIHandle hexport)
		{
			return EXRunExport (hexport, false);
		}

		/**
   * Runs the converter on the provided open object
   * 
   * @param hexport export handle to use for the conversion
   * @param runToCompletionAndClose flag to indicate the GALLAVAN exe should run a conversion and close the export within the exe
   * @return the response from GALLAVAN
   */
		public EXRunExportResponse EXRunExport (OIHandle hexport, bool runToCompletionAndClose)
		{
			DebugPrint ("EXRunExport BEGIN");

			if (hexport == null) {
				throw new GallaVanException ("EXRunExport called with hexport == null");
			}

			// Build the message
			ToNative toNative = new ToNative ();
			toNative.Type = ToNative.Types.Type.Exrunexport;
			EXRunExport exRunExport = new EXRunExport ();
			exRunExport.Handle = hexport.handle;
			exRunExport.RunAndClose = runToCompletionAndClose;
			toNative.ExRunExport = exRunExport;

			// Send the message
			sendPBMessage (toNative);

			// Wait for the response
			ToClient client = null;
			// With run-and-close, no reply is awaited and null is returned. Any messages the
			// helper sends later are handled by the next wait.
			if (runToCompletionAndClose == false) {
				client = waitForMessage (ToClient.Types.Type.Exrunexportresponse, "EXRunExport");
			}
			DebugPrint ("EXRunExport END");
			return client == null ? null : client.ExRunExportResponse;
		}
		/**
   * Closes an open export
   *
   * @param hexport export to close
   */
		public void EXCloseExport (OIHandle hexport)
		{
			DebugPrint ("EXCloseExport BEGIN");

			// Verify input params
			if (hexport == null) {
				throw new GallaVanException ("EXCloseExport called with hexport == null");
			}

			// Build the message
			ToNative toNative = new ToNative ();
			toNative.Type = ToNative.Types.Type.Excloseexport;
			JustHandle jh = new JustHandle ();
			jh.Handle = hexport.handle;
			toNative.JustHandle = jh;

			// Send the message
			sendPBMessage (toNative);

			// Wait for the response
			waitForMessage (ToClient.Types.Type.Ok, "EXRunExport");

			// Clean up sink directory information
			m_outputDirectory = null;

			DebugPrint ("EXCloseExport END");
		}

		/**
  * Opens a sub-document within a container for an opened document. The 
  * document's file type specified when the document was opened must be
  * able to extract a sub-document via the specified flags and number.
  * 
  * @param hdoc handle for the document previously opened
  * @param id subdocument ID to open
  * @param flags flags for opening the subdocument
 * @return handle to the subdocument
  */
		public OIHandle DAOpenSubdocumentById (OIHandle hdoc, int id, int flags)
		{
			if (m_printDebug) {
				Console.WriteLine ("DAOpenSubdocumentById BEGIN");
			}

			// Validate non-null input
			if (hdoc == null) {
				throw new GallaVanException ("DAOpenSubdocumentById called with hdoc == null");

			}

			ToNative toNative = new ToNative ();
			toNative.Type = ToNative.Types.Type.Daopensubdocumentbyid;
			DAOpenSubdocumentById daOpenSubdocumentById = new DAOpenSubdocumentById ();
			daOpenSubdocumentById.Handle = hdoc.handle;
			daOpenSubdocumentById.Id = id;
			daOpenSubdocumentById.Flags = flags;
			toNative.DaOpenSubdocumentById = daOpenSubdocumentById;

			sendPBMessage (toNative);

			ToClient client = waitForMessage (ToClient.Types.Type.Daopensubdocumentbyidresponse, "DAOpenSubdocumentById");
			if (m_printDebug) {
				Console.WriteLine ("DAOpenSubdocumentById END");

			}
			return new OIHandle (client.JustHandle.Handle);
		}

		/**
   * Save the current document's internal stream to the specified file
   * 
   * @param hdoc document handle
   * @param sink file to save the input data to
   */
		public void DASaveInputObject (OIHandle hdoc, FileInfo sink)
		{
			DASaveInputObject (hdoc, new FileToBasicIO (sink, true));
		}

		/**
  *  Save the current document's internal stream to the specified file
   * 
   * @param hdoc document handle
   * @param sink file to save the input data to
   */
		public void DASaveInputObject (OIHandle hdoc, BasicIO sink)
		{
			DebugPrint ("DASaveInputObject BEGIN");

			// Validate non-null input
			if (hdoc == null) {
				throw new GallaVanException ("DASaveInputObject called with hdoc == null");
			}

			// Store the sink object in our storage list when we get called
			//We also know that this is a document handle.
			int ioid = m_MaxFileID++;
			m_fileslist.Add (ioid, sink);

			// Build the message
			ToNative toNative = new ToNative ();
			toNative.Type = ToNative.Types.Type.Dasaveinputobject;
			DASaveInputObject daSaveInputObject = new DASaveInputObject ();
			daSaveInputObject.Handle = hdoc.handle;
			daSaveInputObject.IoId = ioid;
			toNative.DaSaveInputObject = daSaveInputObject;

			// Send the message
			sendPBMessage (toNative);
			waitForMessage (ToClient.Types.Type.Ok, "DASaveInputObject");
		}

		/**
  *  Retrieves the hierarchical tree structure for the GALLAVAN document
   * 
   * @param hdoc document handle
   */
		public DAGetTreeResponse DAGetTree (OIHandle hdoc)
		{
			DebugPrint ("DAGetTree BEGIN");

			// Validate non-null input
			if (hdoc == null) {
				throw new GallaVanException ("DAGetTree called with hdoc == null");
			}

			// Build the message
			ToNative toNative = new ToNative ();
			toNative.Type = ToNative.Types.Type.Dagettree;
			JustHandle jh = new JustHandle ();
			jh.Handle = hdoc.handle;
			toNative.JustHandle = jh;

			// Send the message
			sendPBMessage (toNative);
			ToClient client = waitForMessage (ToClient.Types.Type.Dagettreeresponse, "DAGetTree");
			DebugPrint ("DAGetTree END");
			return client.DaGetTreeResponse;

		}

		public DATreeNode DASaveTreeRecord (OIHandle hdoc, int index, FileInfo sink)
		{
			return DASaveTreeRecord (hdoc, index, new FileToBasicIO (sink, true));
		}

		public DATreeNode DASaveTreeRecord (OIHandle hdoc, int flags, int data1, int data2, FileInfo sink)
		{
			return DASaveTreeRecord (hdoc, flags, data1, data2, new FileToBasicIO (sink, true));
		}

		/**
  * Saves a document tree record to the specified sink. To get the
   * document tree node corresponding to the tree record, use either
   * the DAGetTree method.
   * 
   * @param hdoc handle for document previously opened
   * @param index the index of document tree node
   * @param sink sink to save the output data to
   */
		public DATreeNode DASaveTreeRecord(OIHandle hdoc, int index, BasicIO sink)
		{
			DebugPrint ("DASaveTreeRecord BEGIN");

			// Validate non-null input
			if (hdoc == null) {
				throw new GallaVanException ("DASaveTreeRecord called with hdoc == null");
			}
			if (sink == null) {
				throw new GallaVanException ("DASaveTreeRecord called with sink == null");
			}

			// Store the sink object in our storage list when we get called
			// We also know that this is a document handle.
			int ioid = m_MaxFileID++;
			m_fileslist.Add (ioid, sink);

			// Build the message
			ToNative toNative = new ToNative ();
			toNative.Type = ToNative.Types.Type.Dasavetreerecord;
			DASaveTreeRecord daSaveTreeRecord = new DASaveTreeRecord ();
			daSaveTreeRecord.Handle = hdoc.handle;
			daSaveTreeRecord.IsRandom = false;
			daSaveTreeRecord.Record = index;
			daSaveTreeRecord.IoId = ioid;
			toNative.DaSaveTreeRecord = daSaveTreeRecord;

			// Send the message
			sendPBMessage (toNative);
			ToClient rec = waitForMessage (ToClient.Types.Type.Ok, "DASaveTreeRecord");
			DebugPrint ("DASaveTreeRecord END");
			// The wait is for an Ok message, so the returned DaTreeNode is read from that Ok
			// reply.
			return rec.DaTreeNode;
		}

		/**
  * Saves a document tree record to the specified sink. To get the
   * document tree node corresponding to the tree record, use either
   * the DAGetTree method.
   * 
   * @param hdoc handle for document previously opened
   * @param flags at start of document tree
   * @param data1 at start of dcoument tree
   * @param data2 at start of document tree
   * @param sink sink to save the output data to
   */
		public DATreeNode DASaveTreeRecord(OIHandle hdoc, int flags, int data1, int data2, BasicIO sink)
		{
			DebugPrint ("DASaveTreeRecord BEGIN");

			// Validate non-null input
			if (hdoc == null) {
				throw new GallaVanException ("DASaveTreeRecord called with hdoc == null");
			}
			if (sink == null) {
				throw new GallaVanException ("DASaveTreeRecord called with sink == null");
			}

			// Store the sink object in our storage list when we get called
			// we also know that this is a document handle.
			int ioid = m_MaxFileID++;
			m_fileslist.Add (ioid, sink);

			// Build the message
			ToNative toNative = new ToNative ();
			toNative.Type = ToNative.Types.Type.Dasavetreerecord;
			DASaveTreeRecord daSaveTreeRecord = new DASaveTreeRecord ();
			daSaveTreeRecord.Handle = hdoc.handle;
			daSaveTreeRecord.IsRandom = true;
			daSaveTreeRecord.Flags = flags;
			daSaveTreeRecord.Data1 = data1;
			daSaveTreeRecord.Data2 = data2;
			daSaveTreeRecord.IoId = ioid;
			toNative.DaSaveTreeRecord = daSaveTreeRecord;

			// Send the message
			sendPBMessage (toNative);
			ToClient rec = waitForMessage (ToClient.Types.Type.Ok, "DASaveTreeRecord");
			DebugPrint ("DASaveTreeRecord END");
			return rec.DaTreeNode;
		}

		/**
  * Opens a document tree record within a container for an opened document.
   * The returned handle will need to be closed using closeDocumentTreeRecord.
   * 
   * @param hdoc handle for document previously opened
   * @param index the index of document tree node
   * @return handle to the tree record
   */
		public OIHandle DAOpenTreeRecord (OIHandle hdoc, int index)
		{
			DebugPrint ("DAOpenTreeRecord BEGIN");

			// Validate non-null input
			if (hdoc == null) {
				throw new GallaVanException ("DASaveTreeRecord called with hdoc == null");
			}
			if (index < 0) {
				throw new GallaVanException ("DASaveTreeRecord called with index < 0");
			}

			// Build the message
			ToNative toNative = new ToNative ();
			toNative.Type = ToNative.Types.Type.Daopentreerecord;
			DAOpenTreeRecord daOpenTreeRecord = new DAOpenTreeRecord ();
			daOpenTreeRecord.Handle = hdoc.handle;
			daOpenTreeRecord.IsRandom = false;
			daOpenTreeRecord.Record = index;
			toNative.DaOpenTreeRecord = daOpenTreeRecord;

			// Send the message
			sendPBMessage (toNative);
			ToClient rec = waitForMessage (ToClient.Types.Type.Daopentreerecordresponse, "DAOpenTreeRecord");
			DebugPrint ("DAOpenTreeRecord END");
			return new OIHandle (rec.JustHandle.Handle);
		}

		/**
  * Opens a document tree record within a container for an opened document.
   * The returned handle will need to be closed using closeDocumentTreeRecord.
   * 
   * @param hdoc handle for document previously opened
   * @param flags at start of document tree
   * @param data1 at start of dcoument tree
   * @param data2 at start of document tree  * @return handle to the tree record
   */
		public OIHandle DAOpenTreeRecord (OIHandle hdoc, int flags, int data1, int data2)
		{
			DebugPrint ("DAOpenTreeRecord BEGIN");

			// Validate non-null input
			if (hdoc == null) {
				throw new GallaVanException ("DASaveTreeRecord called with hdoc == null");

			}

			// Build the message
			ToNative toNative = new ToNative ();
			toNative.Type = ToNative.Types.Type.Daopentreerecord;
			DAOpenTreeRecord daOpenTreeRecord = new DAOpenTreeRecord ();
			daOpenTreeRecord.Handle = hdoc.handle;
			daOpenTreeRecord.IsRandom = true;
			daOpenTreeRecord.Flags = flags;
			daOpenTreeRecord.Data1 = data1;
			daOpenTreeRecord.Data2 = data2;
			toNative.DaOpenTreeRecord = daOpenTreeRecord;

			// Send the message
			sendPBMessage (toNative);
			ToClient rec = waitForMessage (ToClient.Types.Type.Daopentreerecordresponse, "DAOpenTreeRecord");
			DebugPrint ("DAOpenTreeRecord END");
			return new OIHandle (rec.JustHandle.Handle);
		}

		/**
  * Closes an open document tree record.
   * 
   * @param handle the open document tree record handle
   */
		public void DACloseTreeRecord(OIHandle handle)
		{
			DebugPrint ("DACloseTreeRecord BEGIN");

			// Validate non-null input
			if (handle == null) {
				throw new GallaVanException ("DACloseTreeRecord called with handle == null");

			}

			// Build the message
			ToNative toNative = new ToNative ();
			toNative.Type = ToNative.Types.Type.Daclosetreerecord;
			JustHandle jh = new JustHandle ();
			jh.Handle = handle.handle;
			toNative.JustHandle = jh;

			// Send the message
			sendPBMessage (toNative);
			waitForMessage (ToClient.Types.Type.Ok, "DACloseTreeRecord");
			DebugPrint ("DACloseTreeRecord END");
		}

		/**
  * Retrieves the head of the embedded objects collection.
   * @param document handle to a previously opened GALLAVAN document handle
   * @return handle to the head of the embedded objects list
   */
		public DAGetObjectInfoResponse DAGetObjectInfo (OIHandle objecthandle)
		{
			DebugPrint ("DAGetObjectInfo BEGIN");

			// Validate non-null input
			if (objecthandle == null) {
				throw new GallaVanException ("object parameter may not be null");
			}

			// Build the message
			ToNative toNative = new ToNative ();
			toNative.Type = ToNative.Types.Type.Dagetobjectinfo;
			JustHandle jh = new JustHandle ();
			jh.Handle = objecthandle.handle;
			toNative.JustHandle = jh;

			// Send the message
			sendPBMessage (toNative);
			ToClient rec = waitForMessage (ToClient.Types.Type.Dagetobjectinforesponse, "DAGetObjectInfo");
			DebugPrint ("DAGetObjectInfo END");
			return rec.DaGetObjectInfoResponse;
		}

		/**
  * Opens a document within a container for an opened document. The new document
   * will use the specified document as its parent.
   * @param parent parent handle to root the routine
   * @param type of object to use as root
   * @param data1 information from DAGetObjectInfo
   * @param data2 information from DAGetObjectInfo
   * @param data3 information from DAGetObjectInfo
   * @param data4 information from DAGetObjectInfo
   * @return the handle to the new document
   */
		public OIHandle DAOpenDocumentObject (OIHandle parent, long type, long data1, long data2, long data3, long data4)
		{
			DebugPrint ("DAOpenDocumentObject BEGIN");

			// Validate non-null input
			if (parent == null) {
				throw new GallaVanException ("parent parameter may not be null");
			}

			// Build the message
			ToNative toNative = new ToNative ();
			toNative.Type = ToNative.Types.Type.Daopendocumentobject;
			DAOpenDocumentObject daOpenDocumentObject = new DAOpenDocumentObject ();
			daOpenDocumentObject.Parent = parent.handle;
			daOpenDocumentObject.Type = type;
			daOpenDocumentObject.Data1 = data1;
			daOpenDocumentObject.Data2 = data2;
			daOpenDocumentObject.Data3 = data3;
			daOpenDocumentObject.Data4 = data4;
			toNative.DaOpenDocumentObject = daOpenDocumentObject;

			// Send the message
			sendPBMessage (toNative);
			ToClient rec = waitForMessage (ToClient.Types.Type.Daopendocumentresponse, "DAOpenDocumentObject");
			DebugPrint ("DAOpenDocumentObject END");
			return new OIHandle (rec.JustHandle.Handle);
		}

		/**
  *  Returns the parent folder for output files
   * @return parent folder for output files
   */
		internal DirectoryInfo getOutputDirectory ()
		{
			return m_outputDirectory;
		}

		/**
  *  Returns the parent folder for input files
   * @return parent folder for input files
   */
		internal DirectoryInfo getInputDirectory ()
		{
			return m_inputDirectory;
		}

		/**
  *  Returns the parent folder for template files
   * @return parent folder for template files
   */
		internal DirectoryInfo getTemplateDirectory ()
		{
			return m_templateDirectory;
		}

		/**
  * SetHiliteStampImages Method
   * @param handle  file or document handle. 0 HANDLE : When called after SIWOpenSource, before SIWOpenDocument, sets options for all new document sessions for all documents.Non-zero handle:when called after SIWOpenDocument, sets options for the opened document only.
   * @param images  Vector of hilite images
   */
		public void SetHiliteStampImages (OIHandle handle, List <HiliteStampImage> images)
		{
			DebugPrint ("SetHiliteStampImages BEGIN");

			// Verify input
			if (handle == null) {
				throw new GallaVanException ("SetHiliteStampImages called with handle == null");
			}
			if (images == null) {
				throw new GallaVanException ("SetHiliteStampImages called with images == null");
			}

			// Build the message
			ToNative toNative = new ToNative ();
			toNative.Type = ToNative.Types.Type.Sethilitestampimages;
			HiliteStampImages hiliteStampImages = new HiliteStampImages ();
			hiliteStampImages.Handle = handle.handle;
			hiliteStampImages.ImageList.Add (images);
			toNative.HiliteStampImages = hiliteStampImages;

			// Send the message
			sendPBMessage (toNative);
			waitForMessage (ToClient.Types.Type.Ok, "SetHiliteStampImages");
			DebugPrint ("SetHiliteStampImages END");
		}

		/**
  * SetHilites Method
   * @param handle file or document handle. 0 HANDLE : When called after SIWOpenSource, before SIWOpenDocument, sets options for all new document sessions for all documents.Non-zero handle:when called after SIWOpenDocument, sets options for the opened document only.
   * @param hilites hilites
   */
		public void SetHilites (OIHandle handle, List <Zenlelia.Hilite> hilites)
		{
			DebugPrint ("SetHilites BEGIN");

			// Verify the non-null parameters
			if (handle == null) {
				throw new GallaVanException ("SetHilites called with handle == null");
			}
			if (hilites == null) {
				throw new GallaVanException ("SetHilites called with images == null");
			}

			// Build the message
			ToNative toNative = new ToNative ();
			toNative.Type = ToNative.Types.Type.Sethilites;
			Zenlelia.Hilites hiliteobj = new Zenlelia.Hilites ();
			hiliteobj.Handle = handle.handle;
			hiliteobj.HiliteList.Add (hilites);
			toNative.Hilites = hiliteobj;

			// Send the message
			sendPBMessage (toNative);
			waitForMessage (ToClient.Types.Type.Ok, "SetHilites");
			DebugPrint ("SetHilites END");
		}

		/**
  * Returns an ioId for a FileInfo object so that it can be provided as
   * a callback parameter
   * @return ioId
   */
		public int GetIoIdForFile (FileInfo fileinfo)
		{
			BasicIO file = new FileToBasicIO (fileinfo, false);

			int ioid = m_MaxFileID++;
			m_fileslist.Add (ioid, file);
			return ioid;
		}

		/**
  * Returns an ioId for a Stream object so that it can be provided as
   * a callback parameter
   * @return ioId
   */
		public int GetIoIdForFile (Stream strm)
		{
			BasicIO file = new StreamToBasicIO (strm, null);

			int ioid = m_MaxFileID++;
			m_fileslist.Add (ioid, file);
			return ioid;
		}

		public void EXApplyHilites (OIHandle handle, String json)
		{
			DebugPrint ("EXApplyHilites BEGIN");

			// Verify the non-null parameters
			if (handle == null) {
				throw new GallaVanException ("EXApplyHilites called with handle == null");
			}
			if (json == null) {
				throw new GallaVanException ("EXApplyHilites called with json == null");
			}

			// Build the message
			ToNative toNative = new ToNative ();
			toNative.Type = ToNative.Types.Type.Exapplyhilites;
			EXApplyHilites applyHiliteMessage = new EXApplyHilites ();
			applyHiliteMessage.Handle = handle.handle;
			applyHiliteMessage.Json = json;
			toNative.ExApplyHilites = applyHiliteMessage;

			// Send the message
			sendPBMessage (toNative);
			waitForMessage (ToClient.Types.Type.Ok, "EXApplyHilites");
			DebugPrint ("EXApplyHilites END");
		}

		public void EXRedactText(OIHandle handle, uint StartACC, uint EndACC, String Label)
		{
			DebugPrint("EXRedactText BEGIN");

			// Verify the non-null parameters
			if (handle == null) {
				throw new GallaVanException("EXRedactText called with handle == null");
			}

			// Build the message
			ToNative toNative = new ToNative();
			toNative.Type = ToNative.Types.Type.Exredacttext;
			EXRedactText redactmessage = new EXRedactText();
			redactmessage.Handle = handle.handle;
			redactmessage.StartACC = StartACC;
			redactmessage.EndACC = EndACC;
			redactmessage.Label = Label;
			toNative.ExRedactText = redactmessage;

			// Send the message
			sendPBMessage(toNative);
			waitForMessage(ToClient.Types.Type.Ok, "EXRedactText");
			DebugPrint("EXRedactText END");
		}

		public long EXCountPages(OIHandle handle, int FormatId)
		{
			DebugPrint("EXCountPages BEGIN");

			// Verify the non-null parameters
			if (handle == null) {
				throw new GallaVanException("EXCountPages called with handle == null");
			}

			// Build the message
			ToNative toNative = new ToNative();
			toNative.Type = ToNative.Types.Type.Excountpages;
			EXCountPages countmessage = new EXCountPages();
			countmessage.Handle = handle.handle;
			countmessage.Format = FormatId;
			toNative.ExCountPages = countmessage;

			// Send the message
			sendPBMessage(toNative);
			ToClient client = waitForMessage(ToClient.Types.Type.Excountpagesresponse, "EXCountPages");
			DebugPrint("EXCountPages END");
			return client.ExCountPagesResponse.DwPageCount;
		}

		/**
  * Convenience method to set the default callback handler
   * @param cb GallaVanCallback
   */
		public void SetCallback (GallaVanCallback cb)
		{
			m_callback = cb == null ? m_defaultcallback : cb;
		}

		/**
  * Returns a description of this instance with the id of its process
   */
		public override String ToString ()
		{
			// m_nativeProcess is null once the process is ended, in which case this throws.
			return "GallaVan " + m_nativeProcess.Id;
		}

		/**
  * Returns the next read count bytes as a byte array
   * @param buffer  The char buffer to read the count bytes into
   * @param bytes The number of bytes to read
   * @return
   */
		private int readBytes(StreamReader rdr, int bytes, byte[] buffer)
		{
			// Each char from the reader becomes one byte, so this holds only while the reader's
			// encoding maps bytes one to one onto chars. A multi-byte decoding would yield fewer
			// chars than bytes and corrupt the data.
			char[] chars = new char[bytes];
			int read = rdr.ReadBlock(chars, 0, bytes);
			for (int ndx = 0; ndx < read; ndx++) {
				buffer[ndx] = (byte)chars[ndx];
			}
			return (read);
		}

		/**
  * Reads the next byte array message from GALLAVAN and returns that
   * information as a ToClient Zenlelia object.
   * @return a ToClient Zenlelia object read from GALLAVAN
   */
		public ToClient readPBMessage()
		{ 
			// Create a header buffer of 5 bytes for the byte for ToClient to indicate that it is a protobuf message
			// and the Int read value indicates the number of bytes in the protobuf message
			GallaVanByteBuffer headerBuffer = new GallaVanByteBuffer (5);
			// Every reply starts with a 5-byte header: one marker byte, then a four-byte length of
			// the protobuf body that follows. Fewer than 5 bytes means the stream ended or the
			// process died, so the read fails rather than parsing a partial header.
			if (headerBuffer.FillBuffer (m_nativeCout, 5) != 5) {
				throw new GallaVanException ("GallaVan Error : Not enough data read.");
			}

			// Get the 2 header values
			byte mark = headerBuffer.GetByte ();
			// The byte order of this length is whatever GallaVanByteBuffer.GetInt uses, and it must
			// match what the native side writes and what PutInt produces in sendPBMessage.
			int size = headerBuffer.GetInt ();

			// Validate that the marker bit is set correctly to indicate a protobuf message
			if (mark != 0xBF) {
				throw new GallaVanException ("GallaVan Error : Unexpected data encountered.");
			}

			// Read the number of bytes for the protobuf message
			GallaVanByteBuffer messageBuffer = new GallaVanByteBuffer (size);

			// The body is read in full before parsing, because a short read would hand a truncated
			// message to the protobuf parser. A size of zero gives an empty body, which parses as
			// a ToClient with default fields.
			if (messageBuffer.FillBuffer (m_nativeCout, size) != size) {
				throw new GallaVanException ("Read of message did not return expected number of bytes");
			}

			// Convert the data read into a protobuf ToClient message and return it
			return ToClient.Parser.ParseFrom (messageBuffer.Buffer);
		}

		/**
   * Pack and send the a protobuf ToNative message write the MARKING byte and
  * the size of the protobuf message as a binary encoded integer
   * before the protobuf message.
   *
   * @param mes the protobuf ToNative message to be sent to gallavan
   * @throws IOException
   */
		public void sendPBMessage(ToNative mes)
		{
			//Create a header buffer with 5 bytes : marker byte (A BF) and the size of the message specified as an encoded int
			GallaVanByteBuffer headerBuffer = new GallaVanByteBuffer (5);

			// Use the calculateSize method to get the size of the message
			int size = mes.CalculateSize();

			//Set the header bytes into the buffer
			headerBuffer.PutByte(0xBF);
			// The frame is the marker byte, then the body length from CalculateSize, then the
			// body. The length must be computed before writing so the header can precede the body
			// on the same stream.
			headerBuffer.PutInt(size);

			//Write the protobuf message into the output stream
			headerBuffer.WriteBuffer(m_nativeCin);
			// The body goes straight to the base stream, bypassing the StreamWriter's text
			// encoding. The header is written through the writer first, so the writer's buffer
			// must reach the stream before these bytes or the two would arrive out of order.
			mes.WriteTo (m_nativeCin.BaseStream);

			//flush the stream to ensure the data gets written out
			m_nativeCin.Flush();
		}

		/**
  * Send the next array bytes as a ToNaive message to GALLAVAN
   * @param bytes an GallaVanByteBuffer containing that data
   */
		public void sendBytes(GallaVanByteBuffer bytes)
		{
			// Raw payload bytes follow their IoData header with no framing of their own. The
			// native side relies on the Count in the preceding message to know how many bytes to
			// take.
			bytes.WriteRemainingBytes(m_nativeCin);
			m_nativeCin.Flush();
		}

		public GallaVanByteBuffer readBytes(int count)
		{
			// Payload bytes that follow an IoData or IoWriteBytes message are read straight from
			// stdout using the count in that message. The return value of FillBuffer is not
			// checked here, so a short read leaves the rest of the buffer unfilled.
			GallaVanByteBuffer buffer = new GallaVanByteBuffer (count);
			buffer.FillBuffer (m_nativeCout, count);
			return (buffer);
		}

		/**
  * Private support method to receive a request for data in the stream.
   * @param ioRead
   */
		private void respondToRead(IOReadBytes ioRead)
		{
			var position = ioRead.Position;
			int count = ioRead.Count;
			if (m_printDebugIo) {
				Console.WriteLine ("Received Read message position:" + position + " count:" + count);

			}
			int outIoId = ioRead.IoId;
			if (!m_fileslist.ContainsKey (outIoId)) {
				throw new System.IO.IOException ("ioId of " + outIoId + " is out of range");

			}
			BasicIO readSource = m_fileslist [outIoId];

			// Could be a problem here because we may not have read the correct number of bytes
			// The stream could have been closed already which would also result in an incorrect
			// but reported value.
			GallaVanByteBuffer buffer = new GallaVanByteBuffer (count);

			int read;
			try {
				read = readSource.readAt(position, buffer);
			} catch(Exception e) {
				// A failed read is reported as zero bytes, not as an exception. The helper always
				// gets its IoData reply and is never left waiting.
				read = 0;
			}

			// Position and Limit frame exactly the bytes actually read, so sendBytes sends read
			// bytes, matching the count in the IoData header.
			buffer.Position = 0;
			buffer.Limit = read;

			// Send the ioId and read count (the protobuf message)
			ToNative toNative = new ToNative ();
			toNative.Type = ToNative.Types.Type.Iodata;
			IOData data = new IOData ();
			data.Count = read;
			data.IoId = outIoId;
			toNative.IoData = data;
			sendPBMessage (toNative);

			//Send the actual data of the size read from the stream (could be 0)
			sendBytes (buffer);
		}

		/**
  * Private method to respond to a ToClient GetFileSize message
   * @param justIoId a ToClient Zenlelia.JustIoId object read from GALLAVAN that contains the IoId 
   * to be used to get the size of ioId specified
   * @throws IOException
   */
		private void respondToGetFileSize(JustIoId justIoId)
		{
			int ioId = justIoId.IoId;
			if (!m_fileslist.ContainsKey(ioId)) {
				throw new System.IO.IOException("ioId of " + ioId + " is out of range");
			}
			BasicIO source = m_fileslist [ioId];

			ToNative toNative = new ToNative();
			toNative.Type = ToNative.Types.Type.Iogetfilesizeresponse;
			IOGetFileSizeResponse getFileSizeResponse = new IOGetFileSizeResponse();
			getFileSizeResponse.Size = source.getSize();
			toNative.IoGetFileSizeResponse = getFileSizeResponse;
			sendPBMessage(toNative);
		}

		/**
  * Private method to respond to a OILINKmessage GetFileInfo message
   * @param justIoId a ToClient Zenlelia.JustIoId object read from GALLAVAN that contains the
   * IoId to be used to get the file information of ioId specified
   * @throws IOException
   */
		private void respondToGetFileInfo(JustIoId justIoId)
		{
			int ioId = justIoId.IoId;
			if (!m_fileslist.ContainsKey(ioId)) {
				throw new System.IO.IOException("ioId of " + ioId + " is out of range");
			}
			BasicIO source = m_fileslist [ioId];

			ToNative toNative = new ToNative();
			toNative.Type = ToNative.Types.Type.Iogetfileinforesponse;
			IOGetFileInfoResponse getFileInfoResponse = new IOGetFileInfoResponse();

			FileInfo info = source.getUnderlyingFile();
			if (info != null) {
				getFileInfoResponse.ContainsPath = true;
				getFileInfoResponse.Path = info.FullName;
				getFileInfoResponse.ContainsName = true;
				getFileInfoResponse.Name = info.Name;
			} else {
				String fileName = source.getUnderlyingFileName();
				if (fileName != null) {
					// A name counts as carrying a path only when it contains a backslash, so a
					// name that uses forward slashes is reported as a bare name.
					getFileInfoResponse.ContainsPath = fileName.Contains ("\\");
					getFileInfoResponse.Path = fileName;
					getFileInfoResponse.ContainsName = true;
					getFileInfoResponse.Name = Path.GetFileName (fileName);
				} else {
					getFileInfoResponse.ContainsPath = false;
					getFileInfoResponse.ContainsName = false;
				}
			}
			toNative.IoGetFileInfoResponse = getFileInfoResponse;
			sendPBMessage(toNative);
		}

		/**
  * Private method to response to a ToClient CreateNewFileCallback message read from GALLAVAN
   * @param createNewFileCallback a ToClient Zenlelia.CreateNewFileCallback object to retrieve 
   * the needed data to notify the callback of the different directory paths and create not file
   */
		private void respondToCreateNewFile(CreateNewFileCallback createNewFileCallback)
		{
			DebugPrint (createNewFileCallback.ToString ());
			GallaVanCallback.CreateNewFileResponse response;
			try {
				response = m_callback.createNewFile(createNewFileCallback.ParentOutputId, createNewFileCallback.OutputId, createNewFileCallback.Association, createNewFileCallback.Path);
			} catch (System.IO.IOException e) {
				DebugPrint (e.StackTrace);
				response = null;
			}
			ToNative toNative = new ToNative();
			toNative.Type = ToNative.Types.Type.Createnewfileresponse;
			CreateNewFileResponse createNewFileResponse = new CreateNewFileResponse();
			if (response != null) {
				// A callback-provided sink gets a fresh ioId, which the helper then uses in later
				// IO messages. A null response, or an IOException from the callback, makes the
				// helper fall back to its defaults.
				int ioId = m_MaxFileID++;
				m_fileslist.Add(ioId, response.getSink());
				createNewFileResponse.UseDefaults = false;
				createNewFileResponse.IoId = ioId;
				createNewFileResponse.Url = response.getUrl();
			} else {
				createNewFileResponse.UseDefaults = true;
			}
			toNative.CreateNewFileResponse = createNewFileResponse;
			sendPBMessage(toNative);
		}

		/**
  * Private method to response to a ToClient Open File Callback message read from GALLAVAN
   * @param openFileCallback a ToClient Zenlelia.OpenFileCallback object to retrieve the
   * needed data to notify the callback of the different paramters for accessing the file for input
   */
		private void respondToOpenFile(OpenFileCallback openFileCallback)
		{
			GallaVanCallback.OpenFileResponse response;
			try {
				response = m_callback.OpenFile(openFileCallback.FileType, openFileCallback.FileName);
			} catch (System.IO.IOException e) {
				DebugPrint (e.StackTrace);
				response = null;
			}
			ToNative toNative = new ToNative();
			toNative.Type = ToNative.Types.Type.Openfileresponse;
			OpenFileResponse openFileResponse = new OpenFileResponse();
			if (response != null) {
				int ioId = m_MaxFileID++;
				m_fileslist.Add(ioId, response.getSink());
				DebugPrint ("OPENFILECALLBACK returning ioId " + ioId);
				openFileResponse.WasHandled = true;
				openFileResponse.IoId = ioId;
			} else {
				openFileResponse.WasHandled = false;
			}
			toNative.OpenFileResponse = openFileResponse;
			sendPBMessage(toNative);
		}

		/**
  * Private method to handle a ToClient NewFileInfoCallback message
   * @param newFileInfoCallback a ToClient Zenlelia.NewFileInfoCallback object read from GALLAVAN
   * to handle the message to GALLAVAN as an information check
   */
		private void handleNewFileInfo(NewFileInfoCallback newFileInfoCallback)
		{
			DebugPrint (newFileInfoCallback.ToString ());
			try {
				m_callback.newFileInfo(newFileInfoCallback.ParentOutputId, newFileInfoCallback.OutputId, newFileInfoCallback.Association, newFileInfoCallback.Path, newFileInfoCallback.Url);
			} catch (System.IO.IOException e) {
				DebugPrint (e.StackTrace);
			}
		}

		/**
  * Private method to response to a ToClient NewPageCallback message read from GALLAVAN
   * @param newPageCallback a ToClient Zenlelia.NewPageCallback object to retrieve the
   * needed data to notify the callback of the location of the new page for processing and heading information if needed
   */
		private void respondToNewPage(NewPageCallback newPageCallback)
		{
			DebugPrint (newPageCallback.ToString ());
			try {
				MarginText response = null;
				try {
					response = m_callback.NewPage(newPageCallback.DwPageNumber);
				} catch (System.IO.IOException e) {
					// An IOException from the callback is answered with empty margin text.
					DebugPrint (e.StackTrace);
				}
				ToNative toNative = new ToNative();
				toNative.Type = ToNative.Types.Type.Newpagecallbackresponse;
				if (response != null) {
					toNative.NewPageCallbackResponse = response;
				} else {
					toNative.NewPageCallbackResponse = new MarginText();
				}
				sendPBMessage(toNative);
			} catch (System.IO.IOException e) {
				DebugPrint (e.StackTrace);
			}
		}
		/**
  * Private method to handle a ToClient PageInfoCallback message
   * @param pageInfoCallback a ToClient Zenlelia.PageInfoCallback object read from GALLAVAN
   */
		private void respondToPageInfo(PageInfoCallback pageInfoCallback)
		{
			DebugPrint (pageInfoCallback.ToString ());
			char[] delimiters = new char[]{ '\r', '\n' };
			// Slide notes are split on both CR and LF, so CRLF line endings produce empty strings
			// between the lines.
			m_callback.PageInfoSlideNotes(pageInfoCallback.DwPageNumber, pageInfoCallback.Slidenotes.Split(delimiters));
			m_callback.PageInfoVisibility(pageInfoCallback.DwPageNumber, !pageInfoCallback.BHidden);
		}

		/**
  * Private method send a response to GALLAVAN about a temporary file created for output
   */
		private void respondToCreateTempFile()
		{
			GallaVanCallback.CreateTempFileResponse response;
			try {
				response = m_callback.createTempFile();
			} catch (System.IO.IOException e) {
				DebugPrint (e.StackTrace);
				response = null;
			}
			ToNative toNative = new ToNative();
			toNative.Type = ToNative.Types.Type.Createnewtempfileresponse;
			CreateNewTempFileResponse createNewTempFileResponse = new CreateNewTempFileResponse();
			// When there is no response the IoId field is left at its protobuf default.
			if (response != null) {
				int ioId = m_MaxFileID++;
				m_fileslist.Add(ioId, response.getSink());
				createNewTempFileResponse.IoId = ioId;
			}
			toNative.CreateNewTempFileResponse = createNewTempFileResponse;
			sendPBMessage(toNative);
		}

		/**
  * Set an option value
   * 
   * @param handle file or document handle. 0 HANDLE : When called after SIWOpenSource, before SIWOpenDocument, sets options for all new document sessions for all documents.Non-zero handle:when called after SIWOpenDocument, sets options for the opened document only.
   * @param optionId option ID
   * @param basicIO  file value to set 
   */
		public void DASetOption(OIHandle hdoc, int optionId, BasicIO basicIO)
		{
			DebugPrint ("DASetOption BEGIN");

			// Validate input
			if (hdoc == null) {
				throw new GallaVanException ("DASetOption called with hdoc == null");
			}
			if (basicIO == null) {
				throw new GallaVanException ("DASetOption called with basicIO == null");
			}

			// Save the template directory for future use
			if (optionId == 3) {
				FileInfo templateFile = basicIO.getUnderlyingFile ();
				if (templateFile != null) {
					m_templateDirectory = templateFile.Directory;
				}
			}

			// Store the source file for future use by the engine
			int ioId = m_MaxFileID++;
			m_fileslist.Add(ioId, basicIO);

			// Build the message
			ToNative toNative = new ToNative();
			toNative.Type = ToNative.Types.Type.Dasetoption;
			DASetOption opt = new DASetOption();
			opt.Handle = hdoc.handle;
			opt.Id = optionId;
			opt.Type = Zenlelia.DASetOption.Types.OptionType.File;
			opt.IoId = ioId;
			toNative.DaSetOption = opt;

			// Send the message
			sendPBMessage(toNative);

			// Wait for the response
			waitForMessage(ToClient.Types.Type.Ok, "DASetOption");
			DebugPrint ("DASetOption END");
		}

		/**
  * Set an option value
   * 
   * @param handle file or document handle. 0 HANDLE : When called after SIWOpenSource, before SIWOpenDocument, sets options for all new document sessions for all documents.Non-zero handle:when called after SIWOpenDocument, sets options for the opened document only.
   * @param optionId option ID
   * @param strValue String value to set 
   */
		public void DASetOption(OIHandle hdoc, int optionId, String strValue)
		{
			if (m_printDebug) {
				Console.WriteLine ("DASetOption - string BEGIN");
			}

			// Build the message
			ToNative toNative = new ToNative();
			toNative.Type = ToNative.Types.Type.Dasetoption;
			DASetOption opt = new DASetOption();
			// A null handle is sent as 0.
			if (hdoc == null) {
				opt.Handle = 0;
			} else {
				opt.Handle = hdoc.handle;
			}
			opt.Id = optionId;
			opt.Type = Zenlelia.DASetOption.Types.OptionType.String;
			if (strValue != null) {
				opt.StringData = strValue;
			}
			toNative.DaSetOption = opt;
			if (m_printDebug) {
				Console.WriteLine ("In DASetOption String value = " + strValue);
			}

			// Send the message
			sendPBMessage(toNative);

			// Wait for the response
			waitForMessage(ToClient.Types.Type.Ok, "DASetOption");
			if (m_printDebug) {
				Console.WriteLine ("DASetOption - string END");
			}
		}

		/**
  * Set an option value
   * 
   * @param handle file or document handle. 0 HANDLE : When called after SIWOpenSource, before SIWOpenDocument, sets options for all new document sessions for all documents.Non-zero handle:when called after SIWOpenDocument, sets options for the opened document only.
   * @param optionId option ID
   * @param bData boolean value to set 
   */
		public void DASetOption(OIHandle hdoc, int optionId, bool bData)
		{
			if (m_printDebug) {
				Console.WriteLine ("DASetOption - bool BEGIN");
			}

			// Build the message
			ToNative toNative = new ToNative();
			toNative.Type = ToNative.Types.Type.Dasetoption;
			DASetOption opt = new DASetOption();

			opt.Handle = (hdoc == null) ? 0 : hdoc.handle;
			opt.Id = optionId;
			opt.Type = Zenlelia.DASetOption.Types.OptionType.Bool;
			opt.BoolData = bData;
			toNative.DaSetOption = opt;

			// Send the message
			sendPBMessage(toNative);

			// Wait for the response
			waitForMessage(ToClient.Types.Type.Ok, "DASetOption");
			if (m_printDebug) {
				Console.WriteLine ("DASetOption - bool END");
			}
		}

		/**
  * Set an option value
   * 
   * @param handle file or document handle. 0 HANDLE : When called after SIWOpenSource, before SIWOpenDocument, sets options for all new document sessions for all documents.Non-zero handle:when called after SIWOpenDocument, sets options for the opened document only.
   * @param optionId option ID
   * @param wData word value to set 
   */
		public void DASetOption(OIHandle hdoc, int optionId, short wData)
		{
			if (m_printDebug) {
				Console.WriteLine ("DASetOption - word BEGIN");
			}

			// Build the message
			ToNative toNative = new ToNative();
			toNative.Type = ToNative.Types.Type.Dasetoption;
			DASetOption opt = new DASetOption();
			opt.Handle = (hdoc == null) ? 0 : hdoc.handle;
			opt.Id = optionId;
			opt.Type = Zenlelia.DASetOption.Types.OptionType.Word;
			opt.WordData = wData;
			toNative.DaSetOption = opt;

			// Send the message
			sendPBMessage(toNative);

			// Wait for the response
			waitForMessage(ToClient.Types.Type.Ok, "DASetOption");
			if (m_printDebug) {
				Console.WriteLine ("DASetOption - word END");
			}
		}

		/**
  * Set an option value
   * 
   * @param handle file or document handle. 0 HANDLE : When called after SIWOpenSource, before SIWOpenDocument, sets options for all new document sessions for all documents.Non-zero handle:when called after SIWOpenDocument, sets options for the opened document only.
   * @param optionId option ID
   * @param fData floating point value to set 
   */
		public void DASetOption(OIHandle hdoc, int optionId, float fData)
		{
			if (m_printDebug) {
				Console.WriteLine ("DASetOption - float BEGIN");
			}

			// Build the message
			ToNative toNative = new ToNative();
			toNative.Type = ToNative.Types.Type.Dasetoption;
			DASetOption opt = new DASetOption();
			opt.Handle = (hdoc == null) ? 0 : hdoc.handle;
			opt.Id = optionId;
			opt.Type = Zenlelia.DASetOption.Types.OptionType.Float;
			opt.FloatData = fData;
			toNative.DaSetOption = opt;

			// Send the message
			sendPBMessage(toNative);

			// Wait for the response
			waitForMessage(ToClient.Types.Type.Ok, "DASetOption");
			if (m_printDebug) {
				Console.WriteLine ("DASetOption - float END");
			}
		}

		/**
  * Set an option value
   * 
   * @param handle file or document handle. 0 HANDLE : When called after SIWOpenSource, before SIWOpenDocument, sets options for all new document sessions for all documents.Non-zero handle:when called after SIWOpenDocument, sets options for the opened document only.
   * @param optionId option ID
   * @param lData long integer value to set 
   */
		public void DASetOption(OIHandle hdoc, int optionId, int longData)
		{
			if (m_printDebug) {
				Console.WriteLine ("DASetOption - dword BEGIN");
			}

			// Build the message
			ToNative toNative = new ToNative();
			toNative.Type = ToNative.Types.Type.Dasetoption;
			DASetOption opt = new DASetOption();
			if (hdoc == null) {
				opt.Handle = 0;
			} else {
				opt.Handle = hdoc.handle;
			}
			opt.Id = optionId;
			opt.Type = Zenlelia.DASetOption.Types.OptionType.Dword;
			opt.DwordData = longData;
			toNative.DaSetOption = opt;

			// Send the message
			sendPBMessage(toNative);

			// Wait for the response
			waitForMessage(ToClient.Types.Type.Ok, "DASetOption");
			if (m_printDebug) {
				Console.WriteLine ("DASetOption - dword END");
			}
		}

		/**
  * Set an option value
   * 
   * @param hdoc file or document handle. 0 HANDLE : When called after SIWOpenSource, before SIWOpenDocument, sets options for all new document sessions for all documents.Non-zero handle:when called after SIWOpenDocument, sets options for the opened document only.
   * @param optionId option ID
   * @param data TIFF options 
   */
		public void DASetOption(OIHandle hdoc, int optionId, DASetOption.Types.TiffOptions data)
		{
			DebugPrint ("DASetOption BEGIN");

			// Verify input params
			if (hdoc == null) {
				throw new GallaVanException ("DASetOption called with hdoc == null");
			}
			if (data == null) {
				throw new GallaVanException ("DASetOption called with data == null");
			}

			// Build the message
			ToNative toNative = new ToNative();
			toNative.Type = ToNative.Types.Type.Dasetoption;
			DASetOption opt = new DASetOption();
			opt.Handle = hdoc.handle;
			opt.Id = optionId;
			opt.Type = Zenlelia.DASetOption.Types.OptionType.Tiffoptions;
			opt.TiffOptions = data;
			toNative.DaSetOption = opt;

			// Send the message
			sendPBMessage(toNative);

			// Wait for the response
			waitForMessage(ToClient.Types.Type.Ok, "DASetOption");
		}

		/**
  * Set an option value
   * 
   * @param hdoc file or document handle. 0 HANDLE : When called after SIWOpenSource, before SIWOpenDocument, sets options for all new document sessions for all documents.Non-zero handle:when called after SIWOpenDocument, sets options for the opened document only.
   * @param optionId option ID
   * @param data default page size
   */
		public void DASetOption(OIHandle hdoc, int optionId, DASetOption.Types.DefaultPageSize data)
		{
			DebugPrint ("DASetOption BEGIN");

			// Verify input params
			if (hdoc == null) {
				throw new GallaVanException ("DASetOption called with hdoc == null");
			}
			if (data == null) {
				throw new GallaVanException ("DASetOption called with data == null");
			}

			// Build the message
			ToNative toNative = new ToNative();
			toNative.Type = ToNative.Types.Type.Dasetoption;
			DASetOption opt = new DASetOption();
			opt.Handle = hdoc.handle;
			opt.Id = optionId;
			opt.Type = Zenlelia.DASetOption.Types.OptionType.Defaultpagesize;
			opt.DefaultPageSize = data;
			toNative.DaSetOption = opt;

			// Send the message
			sendPBMessage(toNative);

			// Wait for the response
			waitForMessage(ToClient.Types.Type.Ok, "DASetOption");
		}

		/**
  * Set an option value
   * 
   * @param handle file or document handle. 0 HANDLE : When called after SIWOpenSource, before SIWOpenDocument, sets options for all new document sessions for all documents.Non-zero handle:when called after SIWOpenDocument, sets options for the opened document only.
   * @param optionId option ID
   * @param data default page margins
   */
		public void DASetOption(OIHandle hdoc, int optionId, DASetOption.Types.DefaultPrintMargins data)
		{
			DebugPrint ("DASetOption BEGIN");

			// Verify input params
			if (hdoc == null) {
				throw new GallaVanException ("DASetOption called with hdoc == null");
			}
			if (data == null) {
				throw new GallaVanException ("DASetOption called with data == null");
			}

			// Build the message
			ToNative toNative = new ToNative();
			toNative.Type = ToNative.Types.Type.Dasetoption;
			DASetOption opt = new DASetOption();
			opt.Handle = hdoc.handle;
			opt.Id = optionId;
			opt.Type = Zenlelia.DASetOption.Types.OptionType.Defaultprintmargins;
			opt.DefaultPrintMargins = data;
			toNative.DaSetOption = opt;

			// Send the message
			sendPBMessage(toNative);

			// Wait for the response
			waitForMessage(ToClient.Types.Type.Ok, "DASetOption");
		}

		/**
  * Set an option value
   * 
   * @param handle file or document handle. 0 HANDLE : When called after SIWOpenSource, before SIWOpenDocument, sets options for all new document sessions for all documents.Non-zero handle:when called after SIWOpenDocument, sets options for the opened document only.
   * @param optionId option ID
   * @param data mail header information
   */
		public void DASetOption(OIHandle hdoc, int optionId, DASetOption.Types.MailHeaderInfo data)
		{
			DebugPrint ("DASetOption BEGIN");

			// Verify input params
			if (hdoc == null) {
				throw new GallaVanException ("DASetOption called with hdoc == null");
			}
			if (data == null) {
				throw new GallaVanException ("DASetOption called with data == null");
			}

			// Build the message
			ToNative toNative = new ToNative();
			toNative.Type = ToNative.Types.Type.Dasetoption;
			DASetOption opt = new DASetOption();
			opt.Handle = hdoc.handle;
			opt.Id = optionId;
			opt.Type = Zenlelia.DASetOption.Types.OptionType.Mailheaderinfo;
			opt.MailHeaderInfo = data;
			toNative.DaSetOption = opt;

			// Send the message
			sendPBMessage(toNative);

			// Wait for the response
			waitForMessage(ToClient.Types.Type.Ok, "DASetOption");
		}

		/**
  * Set an option value
   * 
   * @param handle file or document handle. 0 HANDLE : When called after SIWOpenSource, before SIWOpenDocument, sets options for all new document sessions for all documents.Non-zero handle:when called after SIWOpenDocument, sets options for the opened document only.
   * @param optionId option ID
   * @param data default print font
   */
		public void DASetOption(OIHandle hdoc, int optionId, DASetOption.Types.DefaultPrintFont data)
		{
			DebugPrint ("DASetOption BEGIN");

			// Verify input params
			if (hdoc == null) {
				throw new GallaVanException ("DASetOption called with hdoc == null");
			}
			if (data == null) {
				throw new GallaVanException ("DASetOption called with data == null");
			}

			// Build the message
			ToNative toNative = new ToNative();
			toNative.Type = ToNative.Types.Type.Dasetoption;
			DASetOption opt = new DASetOption();
			opt.Handle = hdoc.handle;
			opt.Id = optionId;
			opt.Type = Zenlelia.DASetOption.Types.OptionType.Defaultprintfont;
			opt.DefaultPrintFont = data;
			toNative.DaSetOption = opt;

			// Send the message
			sendPBMessage(toNative);

			// Wait for the response
			waitForMessage(ToClient.Types.Type.Ok, "DASetOption");
		}

		/**
  * Set an option value
   * 
   * @param handle file or document handle. 0 HANDLE : When called after SIWOpenSource, before SIWOpenDocument, sets options for all new document sessions for all documents.Non-zero handle:when called after SIWOpenDocument, sets options for the opened document only.
   * @param optionId option ID
   * @param data print font alias
   */
		public void DASetOption(OIHandle hdoc, int optionId, DASetOption.Types.PrintFontAlias data)
		{
			DebugPrint ("DASetOption BEGIN");

			// Verify input params
			if (hdoc == null) {
				throw new GallaVanException ("DASetOption called with hdoc == null");
			}
			if (data == null) {
				throw new GallaVanException ("DASetOption called with data == null");
			}

			// Build the message
			ToNative toNative = new ToNative();
			toNative.Type = ToNative.Types.Type.Dasetoption;
			DASetOption opt = new DASetOption();
			opt.Handle = hdoc.handle;
			opt.Id = optionId;
			opt.Type = Zenlelia.DASetOption.Types.OptionType.Printfontalias;
			opt.PrintFontAlias = data;
			toNative.DaSetOption = opt;

			// Send the message
			sendPBMessage(toNative);

			// Wait for the response
			waitForMessage(ToClient.Types.Type.Ok, "DASetOption");
		}

		/**
  * Set an option value
   * 
   * @param hdoc file or document handle. 0 HANDLE : When called after SIWOpenSource, before SIWOpenDocument, sets options for all new document sessions for all documents.Non-zero handle:when called after SIWOpenDocument, sets options for the opened document only.
   * @param optionId option ID
   * @param data font filter information
   */
		public void DASetOption(OIHandle hdoc, int optionId, DASetOption.Types.FontFilter data)
		{
			DebugPrint ("DASetOption BEGIN");

			// Verify input params
			if (hdoc == null) {
				throw new GallaVanException ("DASetOption called with hdoc == null");
			}
			if (data == null) {
				throw new GallaVanException ("DASetOption called with data == null");
			}

			// Build the message
			ToNative toNative = new ToNative();
			toNative.Type = ToNative.Types.Type.Dasetoption;
			DASetOption opt = new DASetOption();
			opt.Handle = hdoc.handle;
			opt.Id = optionId;
			opt.Type = Zenlelia.DASetOption.Types.OptionType.Fontfilter;
			opt.FontFilter = data;
			toNative.DaSetOption = opt;

			// Send the message
			sendPBMessage(toNative);

			// Wait for the response
			waitForMessage(ToClient.Types.Type.Ok, "DASetOption");
		}

		/**
  * Set an option value
   * 
   * @param hdoc file or document handle. 0 HANDLE : When called after SIWOpenSource, before SIWOpenDocument, sets options for all new document sessions for all documents.Non-zero handle:when called after SIWOpenDocument, sets options for the opened document only.
   * @param optionId option ID
   * @param data string list data
   */
		public void DASetOption(OIHandle hdoc, int optionId, DASetOption.Types.StringList data)
		{
			DebugPrint ("DASetOption BEGIN");

			// Verify input params
			if (data == null) {
				throw new GallaVanException ("DASetOption called with data == null");
			}

			// Build the message
			ToNative toNative = new ToNative();
			toNative.Type = ToNative.Types.Type.Dasetoption;
			DASetOption opt = new DASetOption();
			opt.Id = optionId;
			opt.Type = Zenlelia.DASetOption.Types.OptionType.Stringlist;
			opt.StringList = data;
			if (hdoc != null) {
				opt.Handle = hdoc.handle;
			} else {
				opt.Handle = 0;
			}
			toNative.DaSetOption = opt;

			// Send the message
			sendPBMessage(toNative);

			// Wait for the response
			waitForMessage(ToClient.Types.Type.Ok, "DASetOption");
		}

		/**
  * Set an option value
   * 
   * @param hdoc file or document handle. 0 HANDLE : When called after SIWOpenSource, before SIWOpenDocument, sets options for all new document sessions for all documents.Non-zero handle:when called after SIWOpenDocument, sets options for the opened document only.
   * @param optionId option ID
   * @param data margin text options
   */
		public void DASetOption(OIHandle hdoc, int optionId, MarginText data)
		{
			DebugPrint ("DASetOption - Margin Text BEGIN");

			// Verify input params
			if (hdoc == null) {
				throw new GallaVanException ("DASetOption called with hdoc == null");
			}
			if (data == null) {
				throw new GallaVanException ("DASetOption called with data == null");
			}

			// Build the message
			ToNative toNative = new ToNative();
			toNative.Type = ToNative.Types.Type.Dasetoption;
			DASetOption opt = new DASetOption();
			opt.Handle = hdoc.handle;
			opt.Id = optionId;
			opt.Type = Zenlelia.DASetOption.Types.OptionType.Margintext;
			opt.MarginText = data;
			toNative.DaSetOption = opt;

			// Send the message
			sendPBMessage(toNative);

			// Wait for the response
			waitForMessage(ToClient.Types.Type.Ok, "DASetOption");
		}
	}
}
