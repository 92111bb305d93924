using System;
using System.IO;

namespace GallaVan
{
	/// <summary>
	/// Overridable hooks the worker calls back into; the defaults do nothing or return null, except
	/// OpenFile.
	/// </summary>
	public class GallaVanCallback
	{
		private GallaVan m_gallaVan = null;

		/// <summary>
		/// Gives OpenFile access to the input and template directories of the owning GallaVan.
		/// </summary>
		internal void setGallaVan(GallaVan gallaVan)
		{
			m_gallaVan = gallaVan;
		}

		/// <summary>
		/// This callback is intended to notify the DMS when a referenced object
		/// is exported via the OEX function with the Content flag.  The DMS
		/// should record the path url mapping.
		/// </summary>
		public virtual void newFileInfo(int parentOutputId, int outputId, Zenlelia.Association association, string path, string url)
		{
			// default is no-op
		}

		/// <summary>
		/// This callback is intended to return the information for a (possibly)
		/// referenced file to be created. It is called whenever a referenced object
		/// is exported via the OEX function with the Content flag.  If a url
		/// is returned, the file needs to be created at the url.  If null is returned,
		/// the file will be created under the Outside In session working directory.
		/// </summary>
		public virtual CreateNewFileResponse createNewFile(int parentOutputId, int outputId, Zenlelia.Association association, string path)
		{
			// default is no-op
			return null;
		}


		/// <summary>
		/// This callback is intended to return the information for a (possibly)
		/// referenced file to be created. It is called for certain file filters (currently PDF)
		/// aas a temporary file.  </summary>
		public virtual CreateTempFileResponse createTempFile()
		{
			// default is no-op
			return null;
		}

		/// <summary>
		/// This callback is intended to return the information for a file
		/// opened for input. </summary>
		public virtual OpenFileResponse OpenFile(Zenlelia.OpenFileCallback.Types.FileType fileType, string fileName)
		{
            // Returns null when the file cannot be found or resolved, so the caller sees no file
            // rather than an exception.
            switch (fileType)
            {
                case Zenlelia.OpenFileCallback.Types.FileType.Input:
                    if (m_gallaVan != null && m_gallaVan.getInputDirectory() != null)
                    {
                        // Input and template names are resolved only inside their configured
                        // directory.
                        FileInfo file = ResolveInDirectory(m_gallaVan.getInputDirectory(), fileName);
                        if (file != null && file.Exists)
                        {
                            return new OpenFileResponse(file);
                        }
                    }
                    break;
                case Zenlelia.OpenFileCallback.Types.FileType.Template:
                    if (m_gallaVan != null && m_gallaVan.getTemplateDirectory() != null)
                    {
                        FileInfo file = ResolveInDirectory(m_gallaVan.getTemplateDirectory(), fileName);
                        if (file != null && file.Exists)
                        {
                            return new OpenFileResponse(file);
                        }
                    }
                    break;
                case Zenlelia.OpenFileCallback.Types.FileType.Path:
                    {
                        // Path requests are used as given with no directory restriction.
                        FileInfo file = new FileInfo(fileName);
                        if (file.Exists)
                        {
                            return new OpenFileResponse(file);
                        }
                    }
                    break;
            }
			// default is no-op
			return null;
		}

		/// <summary>
		/// Returns null when the combined path resolves outside dir, for instance a name starting
		/// with ".." segments.
		/// </summary>
		private static FileInfo ResolveInDirectory(DirectoryInfo dir, string fileName)
		{
			string basePath = Path.GetFullPath(dir.FullName);
			string fullPath = Path.GetFullPath(Path.Combine(basePath, fileName));
			string prefix = basePath;
			// A trailing separator on the prefix stops a sibling such as "dataX" matching a base
			// of "data".
			if (!prefix.EndsWith(Path.DirectorySeparatorChar.ToString()) && !prefix.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
			{
				prefix += Path.DirectorySeparatorChar;
			}
			// Compared case-insensitively, as Windows paths are.
			if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
			{
				return null;
			}
			return new FileInfo(fullPath);
		}

		/// <summary>
		/// This callback is intended to return the margin text for the page identified
		/// by the page number.  It is used only for page export to special formats
		/// like MO:DCA and Adobe PDF.  If no margin text is returned or margins are not supported
		/// by the target format, then no margin text will be placed. </summary>
		public virtual Zenlelia.MarginText NewPage(long PageNumber)
		{
			// default is no-op
			return null;
		}

		/// <summary>
		/// This callback is intended to return the Notes for the page identified
		/// by the page number.  It is used only for Image Slide export to special formats
		/// like Adobe PDF. <para>
		/// By default nothing is returned and Options describing the notes will not be
		/// sent.</para>
		/// </summary>
		public virtual void PageInfoSlideNotes(long PageNumber, string[] SlideNotes)
		{
			// default is no-op
		}

		/// <summary>
		/// This callback is intended to return the Visibility for the page identified
		/// by the page number.  It is used only for Image Slide export to special formats
		/// like Adobe PDF.
		/// </summary>
		public virtual void PageInfoVisibility(long PageNumber, bool IsVisible)
		{
			// default is no-op
		}
		/// <summary>
		/// Destination for a new output file plus an optional url the worker reports for it.
		/// </summary>
		public class CreateNewFileResponse
		{
			private readonly BasicIO sink;
			private readonly string url;

			public CreateNewFileResponse(BasicIO sink, string url)
			{
				this.sink = sink;
				this.url = url;
			}

			public CreateNewFileResponse(Stream strm, string url)
			{
				this.sink = new StreamToBasicIO(strm, null);
				this.url = url;
			}

			public CreateNewFileResponse(FileInfo file, string url)
			{
				// A FileInfo is wrapped as a sink with the flag set to true.
				this.sink = new FileToBasicIO(file, true);
				this.url = url;
			}

			public string getUrl()
			{
				return url;
			}

			public BasicIO getSink()
			{
				return sink;
			}
		}

		/// <summary>
		/// Sink for a temporary file requested by the worker.
		/// </summary>
		public class CreateTempFileResponse
		{
			private readonly BasicIO sink;

			public CreateTempFileResponse(BasicIO sink)
			{
				this.sink = sink;
			}

			public CreateTempFileResponse(Stream strm)
			{
				this.sink = new StreamToBasicIO(strm, null);
			}

			public BasicIO getSink()
			{
				return sink;
			}
		}

		/// <summary>
		/// Source for an input file; both the Stream and FileInfo constructors reject missing input
		/// at construction.
		/// </summary>
		public class OpenFileResponse
		{
			private readonly BasicIO sink;

			public OpenFileResponse(BasicIO sink)
			{
				this.sink = sink;
			}

			public OpenFileResponse(Stream strm)
			{
				if (strm == null)
				{
					throw new GallaVanException("File passed to OpenFileResponse must exist");
				}
				this.sink = new StreamToBasicIO(strm, null);
			}

			public OpenFileResponse(FileInfo file)
			{
				if (!file.Exists)
				{
					throw new GallaVanException("File passed to OpenFileResponse must exist");
				}
				this.sink = new FileToBasicIO(file, true);
			}

			public BasicIO getSink()
			{
				return sink;
			}
		}
	}

}
