/*
 * A process-wide singleton, created and started by use(), that does two jobs on one background
 * thread. It pools ProcessOwner workers: getProcessOwner hands out the most recently returned idle
 * one or creates a new GallaVan, and addProcessOwner puts a worker back with an idle deadline.
 * Callers bracket each request with beforeProcess and afterProcess; run wakes every 500 ms,
 * interrupts threads past their deadline and ends idle workers whose deadline has passed, keeping
 * the minimum count. Static entry points lock the type, instance Imp methods and run lock the
 * instance, and most entry points do nothing when no monitor exists. interruptMonitor stops
 * everything and clears the singleton.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;

namespace GallaVan
{
	public class GallaVanMonitor
	{
        /// <summary>
        /// Static, so these lists outlive a monitor instance; only endProcesses empties the idle
        /// list.
        /// </summary>
        private static List<ProcessMonitorInfo> m_processList = new List<ProcessMonitorInfo>();
		/// <summary>
		/// Checked-out workers, counted together with idle ones against the minimum.
		/// </summary>
		private static List<ProcessOwner> m_processInUseList = new List<ProcessOwner>();

		/// <summary>
		/// Set by interruptMonitorImp; run checks it after each pass.
		/// </summary>
		private bool monitorDone;
		private Thread monitorThread; //this is the thread will do the final clean-up
		private static GallaVanMonitor monitor = null;
		private Thread m_thread; //This is the creator thread
		/// <summary>
		/// One entry per thread with a request in progress, keyed by thread identity.
		/// </summary>
		private Dictionary<Thread, ThreadMonitorInfo> m_threadMap = new Dictionary<Thread, ThreadMonitorInfo>(new ThreadComparer());

		/// <summary>
		/// The creation allowance in milliseconds, recorded whenever a new worker is made and added
		/// to every request deadline in run; it is never reset.
		/// </summary>
		private int m_timetakenToCreateProcess = 0;

		#region Debug Code

		[FlagsAttribute]
		enum DEBUGINFO
		{
			None = 0,
			General = 1,
			ProcessHi = 2,
			ProcessLo = 4,
			InProcess = 8,
			All = 0xFF
		}

		private static DEBUGINFO m_printDebugMonitorLevel = DEBUGINFO.None;

		#endregion

		/// ////////////////////////////////////////////////////////////////////////////
		// Process Monitor Flags
		public const int DEFAULT_IDLE_PROCESSTIMEOUT = 10000; //Processes created outside management are killed after 10 seconds
		public const int DEFAULT_IDLE_MINPROCESSCOUNT = 0;		 //By default there are no warm up processes

		/// <summary>
		/// Idle lifetime in milliseconds; a change affects only workers returned afterwards,
		/// because ProcessMonitorInfo fixes endTime when it is constructed.
		/// </summary>
		internal static UInt32 WorkerProcessTimeout
		{
			get { return m_ProcessTimeout; }
			set
			{
				PrintDebugInfo(" -> changing timeout WorkerProcessTimeout to " + value.ToString(), DEBUGINFO.ProcessHi);
				m_ProcessTimeout = value;
			}
		}

		/// <summary>
		/// Total of idle plus in-use workers below which idle workers are kept alive and
		/// RemoveProcess creates a replacement.
		/// </summary>
		internal static UInt32 MinimumIdlesProcesses
		{
			get { return m_MinimumIdleProcesses; }
			set
			{
				PrintDebugInfo(" -> changing m_MinimumIdleProcesses to " + value.ToString(), DEBUGINFO.ProcessHi);
				m_MinimumIdleProcesses = value;
			}
		}

		private static UInt32 m_ProcessTimeout = DEFAULT_IDLE_PROCESSTIMEOUT;
		private static UInt32 m_MinimumIdleProcesses = DEFAULT_IDLE_MINPROCESSCOUNT;

		private static void PrintDebugInfo(string strMessage, DEBUGINFO level)
		{
        }
		/// ////////////////////////////////////////////////////////////////////////////

		private GallaVanMonitor()
		{
			m_thread = new Thread(new ThreadStart(this.run));
			m_thread.Name = "GallaVan process monitor";
			// A background thread, so it does not keep the process alive; use() starts it.
			m_thread.IsBackground = true;
			monitorThread = m_thread;

			//Check if the environment variable is set
			String strEnvValue = System.Environment.GetEnvironmentVariable("OILPrintDebug");
			if (strEnvValue != null)
			{
				// Accepts names or numbers, such as "General, ProcessHi" or "3"; when parsing
				// fails, the level is set to None.
				Enum.TryParse<DEBUGINFO>(strEnvValue, out m_printDebugMonitorLevel);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public static void use()
		{
			PrintDebugInfo("Use()", DEBUGINFO.General);
			// Synchronized on the type, so concurrent callers create only one monitor.
			if (monitor == null)
			{
				PrintDebugInfo("New OILM()", DEBUGINFO.General);
				monitor = new GallaVanMonitor();
				monitor.m_thread.Start();
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public static bool monitorRunning()
		{
			return monitor != null;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		private void interruptAllImp()
		{
			PrintDebugInfo("interruptAllImp()", DEBUGINFO.General);
			foreach (Thread thread in m_threadMap.Keys)
			{
				ThreadMonitorInfo info = m_threadMap[thread];
				// Interrupt takes effect when the thread next blocks, for example in FillBuffer's
				// WaitOne; the mark makes afterProcess report it.
				thread.Interrupt();
				info.interrupted = true;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public static void interruptAll()
		{
			PrintDebugInfo("interruptAll()", DEBUGINFO.General);
			if (monitor != null)
			{
				monitor.interruptAllImp();
			}
		}

		// Not synchronized: run has to take the lock again to leave its wait before the join ends.
		private void interruptMonitorImp()
		{
			PrintDebugInfo("interruptMonitorImp()", DEBUGINFO.General);
			// Order matters: in-flight requests are interrupted and idle workers ended before run
			// is told to stop and woken.
			interruptAllImp();
			endProcesses();
			monitorDone = true;
			monitorThread.Interrupt();
			try
			{
				// Returns false after 2 s if run has not finished, and shutdown continues anyway.
				monitorThread.Join(2000); //wait for 2 seconds before exiting to run pending code
			}
			catch (ThreadStateException e)
			{
				Console.WriteLine(e.StackTrace);
			}
			// Lets a later use() build a fresh monitor.
			monitor = null;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public static void interruptMonitor()
		{
			PrintDebugInfo("interruptMonitor()", DEBUGINFO.General);
			if (monitor != null)
			{
				monitor.interruptMonitorImp();
			}
		}

		public void run()
		{
			monitorThread = Thread.CurrentThread;
			while (!monitorDone)
			{
				// Interrupting this thread raises ThreadInterruptedException, a SystemException
				// caught below, after which the loop rechecks monitorDone.
				try
				{
					lock (this)
					{
						// Releases the lock for up to 500 ms so the Imp methods can run in between
						// scans.
						Monitor.Wait(this, 500);
						foreach (Thread thread in m_threadMap.Keys)
						{
							ThreadMonitorInfo info = m_threadMap[thread];
							// The deadline is extended by the latest creation allowance so time
							// spent starting a worker is not charged to the request.
							if (info.hasTimeout && Environment.TickCount > info.endTime + m_timetakenToCreateProcess)
							{
								// A thread that was already interrupted is interrupted again on
								// every pass until afterProcess removes it. Example: a 30000 ms
								// timeout with a 5000 ms allowance fires after 35000 ms.
								if (info.interrupted)
								{
									PrintDebugInfo("RUN: Interrupting thread again - was interrupted but did not stop!" + thread.ManagedThreadId.ToString(), DEBUGINFO.General);
									thread.Interrupt();
								}
								else
								{
									PrintDebugInfo("RUN: Interrupting thread - possibly in infinite loop" + thread.ManagedThreadId.ToString(), DEBUGINFO.General);
									thread.Interrupt();
									info.interrupted = true;
								}
							}
						}

						//To remove monitored processes only when we are exceeding min processes
						if (((uint)(m_processList.Count + m_processInUseList.Count)) >= m_MinimumIdleProcesses)
						{
							// Counting starts at the in-use count and goes through the idle
							// workers oldest first. With a minimum of 2, one in use and three
							// idle, the counts are 2, 3 and 4, so the first idle worker is kept
							// and the other two end if expired.
							int nUsedProc = m_processInUseList.Count;
							// Iterates a snapshot so that Remove inside the loop is allowed.
							foreach (ProcessMonitorInfo info in m_processList.ToArray())
							{
								++nUsedProc;
								//Do not kill the min number of processes required
								if (nUsedProc > m_MinimumIdleProcesses && info.hasTimeout && Environment.TickCount > info.endTime)
								{
									PrintDebugInfo("RUN : Ending process " + info.owner, DEBUGINFO.ProcessHi);
									info.owner.endProcess();
									m_processList.Remove(info);
								}
							}
						}
					}
				}
				catch (SystemException)
				{
				}

			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		private void endProcesses()
		{
			PrintDebugInfo("endProcesses()", DEBUGINFO.General);
			// Ends every idle worker whatever its deadline; in-use workers are untouched.
			foreach (ProcessMonitorInfo info in m_processList.ToArray())
			{
				info.owner.endProcess();
				m_processList.Remove(info);
			}
		}

        

		[MethodImpl(MethodImplOptions.Synchronized)]
		private ProcessOwner getProcessOwnerImp(int procCreateTimeOutMiliSec)
		{
			PrintDebugInfo("getProcessOwnerImp()", DEBUGINFO.ProcessLo);

			ProcessOwner owner = null;
			if (m_processList.Count == 0)
			{
				PrintDebugInfo("processList size is 0 create a new one", DEBUGINFO.ProcessLo);
				//delay needed to stablish time to kill processes created to replace current ones being used
				m_timetakenToCreateProcess = procCreateTimeOutMiliSec;  //m_timetakenToCreateProcess in millisec
				owner = new GallaVan();
				PrintDebugInfo("GetProcessOwner created new GallaVan" + (owner != null ? owner.ToString() : ""), DEBUGINFO.ProcessHi);
			}
			else
			{
				// Do last in-first-out
				int lastIndex = m_processList.Count - 1;
				// Reusing the most recently returned worker lets older idle ones reach their
				// deadline and be ended.
				ProcessMonitorInfo info = m_processList[lastIndex];
				PrintDebugInfo("GetProcessOwner Found process" + info.owner + "   processes in Queue = " + lastIndex.ToString(), DEBUGINFO.ProcessHi);
				m_processList.RemoveAt(lastIndex);
				owner = info.owner;
			}

			//Add to the used List
			m_processInUseList.Add(owner);

			return owner;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public static ProcessOwner getProcessOwner(int procCreateTimeOutMiliSec)
		{
			PrintDebugInfo("getProcessOwner()", DEBUGINFO.ProcessLo);

			if (monitor == null) return null;
			return monitor.getProcessOwnerImp(procCreateTimeOutMiliSec);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		private void addProcessOwnerImp(ProcessOwner owner)
		{
			PrintDebugInfo("addProcessOwner " + owner, DEBUGINFO.ProcessHi);
			if (m_processInUseList.Contains(owner))
			{
				m_processInUseList.Remove(owner);
			} 

			// The deadline uses the current WorkerProcessTimeout.
			m_processList.Add(new ProcessMonitorInfo(owner, m_ProcessTimeout));
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public static void addProcessOwner(ProcessOwner owner)
		{
			if (monitor == null) return;
			monitor.addProcessOwnerImp(owner);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		private bool addProcessOwnerAutoImp(ProcessOwner owner)
		{
			PrintDebugInfo("addProcessOwnerAutoImp " + owner, DEBUGINFO.ProcessHi);
			if (m_processInUseList.Contains(owner))
			{
				m_processInUseList.Remove(owner);
			}

			m_processList.Add(new ProcessMonitorInfo(owner, m_ProcessTimeout));
			// True while idle plus in-use is still below the minimum after adding; for example, a
			// minimum of 3 with one idle and none in use gives true.
			return ((uint)(m_processList.Count + m_processInUseList.Count)) < m_MinimumIdleProcesses;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public static bool addProcessOwnerAuto(ProcessOwner owner)
		{
			if (monitor == null) return false;
			return monitor.addProcessOwnerAutoImp(owner);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		private void beforeProcessImp(long timeout)
		{
			Thread thread = Thread.CurrentThread;
			PrintDebugInfo("beforeProcessImp for thread " + thread.ManagedThreadId.ToString() + " with timeout of " + timeout.ToString(), DEBUGINFO.InProcess);
			if (m_threadMap.ContainsKey(thread))
			{
				// Only one request per thread at a time; nested calls are rejected.
				throw new SystemException("Thread monitor saw a request start before other request was finished in the same thread");
			}
			// A timeout of 0 makes hasTimeout false, so run never interrupts this request.
			m_threadMap.Add(thread, new ThreadMonitorInfo(timeout));
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public static void beforeProcess(long timeout)
		{
			PrintDebugInfo("beforeProcess with timeout of " + timeout.ToString(), DEBUGINFO.InProcess);
			if (monitor == null) return;
			monitor.beforeProcessImp(timeout);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		private bool afterProcessImp()
		{
			Thread thread = Thread.CurrentThread;
			PrintDebugInfo("afterProcessImp for thread " + thread, DEBUGINFO.InProcess);
			ThreadMonitorInfo info = null;
			if (m_threadMap.ContainsKey(thread)) info = m_threadMap[thread];
			if (info == null)
			{
				throw new SystemException("Thread monitor saw a request finish but it had no information about the request");
			}
			m_threadMap.Remove(thread);
			// True if interruptAll or a deadline interrupted the thread during the request.
			return info.interrupted;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public static bool afterProcess()
		{
			PrintDebugInfo("afterProcess for thread ", DEBUGINFO.InProcess);
			// With no monitor, this reports true.
			if (monitor == null) return true;
			return monitor.afterProcessImp();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void RemoveProcessImp(ProcessOwner owner)
		{
			PrintDebugInfo("RemoveProcessImp  ", DEBUGINFO.ProcessHi);
			if (monitor == null) return;
			if (m_processInUseList.Contains(owner))
			{
				m_processInUseList.Remove(owner);
			}
			// Adds at most one replacement per call, straight to the idle list with a fresh
			// deadline. Example: a minimum of 2, no idle, and the only in-use worker removed gives
			// 0 < 2, so one new worker is added.
			if (((uint)(m_processList.Count + m_processInUseList.Count)) < m_MinimumIdleProcesses)  //Only if we are removing less than minimum allocated create a new one
			{
				PrintDebugInfo("to maintain minimum create a new one", DEBUGINFO.ProcessLo);
				addProcessOwner(new GallaVan());
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public static void RemoveProcess(ProcessOwner owner)
		{
			PrintDebugInfo("RemoveProcess  ", DEBUGINFO.ProcessHi);
			if (monitor == null) return;
			monitor.RemoveProcessImp(owner);
		}
	}
}
