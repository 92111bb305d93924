using System.IO;

namespace GallaVan
{
	/// <summary>
	/// Outcome of GallaVan.init: whether the helper is available, or the problem that stops it.
	/// </summary>
	public class GallaVanStatus
	{
		private bool m_available;
		private string m_problem;
		private FileInfo m_executable;

		/// <summary>
		/// Version of the helper started by init, or null when none answered.
		/// </summary>
		public OITVersion VersionInfo { get; set; }

		public bool isAvailable()
		{
			return m_available;
		}

		public void setAvailable(bool available)
		{
			m_available = available;
		}

		public string getProblem()
		{
			return m_problem;
		}

		public void setProblem(string problem)
		{
			m_problem = problem;
		}

		public FileInfo getExecutable()
		{
			return m_executable;
		}

		public void setExecutable(FileInfo executable)
		{
			m_executable = executable;
		}
	}
}
