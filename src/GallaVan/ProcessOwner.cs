namespace GallaVan
{
	/// <summary>
	/// Owner of a helper process, kept by GallaVanMonitor and ended by it when idle too long.
	/// </summary>
	public interface ProcessOwner
	{
		void endProcess();
	}
}
