namespace GallaVan
{
	/// <summary>
	/// Handle of a document, export or record that the helper opened.
	/// </summary>
	public class OIHandle
	{
		public readonly long handle; // data value only, set in constructor

		public OIHandle(long handle)
		{
			this.handle = handle;
		}
	}
}
