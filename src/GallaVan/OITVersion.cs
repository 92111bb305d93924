namespace GallaVan
{
	/// <summary>
	/// Version and build date and time that the helper reports.
	/// </summary>
	public class OITVersion
	{
		private readonly string m_version;
		private readonly string m_buildDate;
		private readonly string m_buildTime;

		public OITVersion(string version, string buildDate, string buildTime)
		{
			m_version = version;
			m_buildDate = buildDate;
			m_buildTime = buildTime;
		}

		public string getVersion()
		{
			return m_version;
		}

		public string getBuildDate()
		{
			return m_buildDate;
		}

		public string getBuildTime()
		{
			return m_buildTime;
		}
	}
}
