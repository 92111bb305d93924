namespace GallaVan
{

	/// <summary>
	/// Immutable pair of raw and normalized file identifiers.
	/// </summary>
	public class GallaVanFileIdResult
	{
		public readonly int m_rawId; // data value only, set in constructor
		public readonly int m_normalId; // data value only, set in constructor

		public GallaVanFileIdResult(int rawId, int normalId)
		{
			m_rawId = rawId;
			m_normalId = normalId;
		}
	}

}
