/*
 * Checks GallaVan.init: that it finds the helper executable and its version, that a second call
 * returns the same status, and that it reports a missing folder or executable. The failing cases
 * and the one that uses the environment variable run in a fresh AppDomain through
 * Helper.InNewDomain, because init has already run in the test domain.
 */
using System;
using System.IO;
using Xunit;

namespace GallaVan.Tests
{
	public class InitTests
	{
		[Fact]
		public void InitFindsTheHelperAndItsVersion()
		{
			GallaVanStatus status = Helper.Init();
			Assert.True(status.isAvailable(), status.getProblem());
			Assert.Equal(Path.Combine(Helper.Folder.FullName, "GallaVan.exe"), status.getExecutable().FullName);
			Assert.Equal(System.Reflection.AssemblyName.GetAssemblyName(status.getExecutable().FullName).Version.ToString(), status.VersionInfo.getVersion());
			Assert.Matches(@"^\d{4}-\d\d-\d\d$", status.VersionInfo.getBuildDate());
			Assert.Equal(Helper.ResetThreshold, GallaVan.GallaVanResetThreshold);
			// A second init in the same AppDomain returns the first status object.
			Assert.Same(status, Helper.Init());
		}

		static void InitMissingFolder()
		{
			GallaVanStatus status = GallaVan.init(new DirectoryInfo(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))));
			// Stores the availability and the problem text for the test domain to read.
			AppDomain.CurrentDomain.SetData("result", status.isAvailable() + " " + status.getProblem());
		}

		static void InitFolderWithoutHelper()
		{
			GallaVanStatus status = GallaVan.init(Helper.NewFolder());
			AppDomain.CurrentDomain.SetData("result", status.isAvailable() + " " + status.getProblem());
		}

		[Fact]
		public void InitReportsAMissingFolderOrExecutable()
		{
			Assert.Matches("^False The default Outside In directory .* does not exist$", (string) Helper.InNewDomain(InitMissingFolder));
			Assert.Matches(@"^False The Outside In executable .*GallaVan\.exe\) does not exist$", (string) Helper.InNewDomain(InitFolderWithoutHelper));
		}

		static void InitFromVariable()
		{
			Environment.SetEnvironmentVariable("GallaVanLocation", Helper.Folder.FullName);
			GallaVanStatus status = GallaVan.init(null);
			// The variable is cleared at once so that it does not carry into later tests.
			Environment.SetEnvironmentVariable("GallaVanLocation", null);
			AppDomain.CurrentDomain.SetData("result", status.isAvailable() ? status.getExecutable().FullName : status.getProblem());
			// Stops the monitor this init started, so that nothing keeps running after the
			// domain's call returns.
			GallaVanMonitor.interruptMonitor();
		}

		[Fact]
		public void InitWithoutFolderUsesGallaVanLocation()
		{
			Assert.Equal(Path.Combine(Helper.Folder.FullName, "GallaVan.exe"), Helper.InNewDomain(InitFromVariable));
		}
	}
}
