/*
 * Checks that a connection is alive from Helper.Start until endProcess, that ToString names it
 * with a number, and that IncreaseAge adds to its age.
 */
using Xunit;

namespace GallaVan.Tests
{
	public class ConnectionTests
	{
		[Fact]
		public void AConnectionLivesUntilItIsEnded()
		{
			GallaVan gv = Helper.Start();
			Assert.True(gv.IsAlive());
			Assert.Matches(@"^GallaVan \d+$", gv.ToString());
			gv.IncreaseAge(3);
			Assert.Equal(3, gv.GetAge());
			gv.endProcess();
			Assert.False(gv.IsAlive());
		}
	}
}
