/*
 * Raised by FillBuffer when its waiting thread is interrupted.
 */
namespace GallaVan
{
	public class GallaVanTimeOutException : GallaVanException
    {
		public GallaVanTimeOutException() : base()
		{
		}

		public GallaVanTimeOutException(string err) : base(err)
		{
		}
	}
}
