/*
 * Base exception of this namespace; GallaVanErrorCode and GallaVanTimeOutException derive from it.
 */
using System;

namespace GallaVan
{
	public class GallaVanException : Exception
	{
		private const long serialVersionUID = -4112896763753267184L;

		public GallaVanException() : base()
		{
		}

		public GallaVanException(string err) : base(err)
		{
		}
	}
}
