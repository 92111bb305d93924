/*
 * A GallaVanException that also carries a GallaVanSccErr value, returned by getSccErr, alongside
 * its message.
 */
namespace GallaVan
{
	public class GallaVanErrorCode : GallaVanException
	{
		private const long serialVersionUID = 1082144424412039136L;
		private readonly GallaVanSccErr sccerr;

		public GallaVanErrorCode(string err, GallaVanSccErr sccerr) : base(err)
		{
			this.sccerr = sccerr;
		}

		public GallaVanSccErr getSccErr()
		{
			return sccerr;
		}
	}

}
