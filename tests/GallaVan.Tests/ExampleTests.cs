/*
 * Runs the Convert.exe example as a separate process, points it at the helper folder through
 * GallaVanLocation, and checks both what it prints and the file it writes for a two-page text.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace GallaVan.Tests
{
	public class ExampleTests
	{
		[Fact]
		public void TheExamplePrintsIdAndPagesAndExports()
		{
			FileInfo source = Helper.Write("one\ftwo");
			string output = source.FullName + ".out";
			ProcessStartInfo start = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Convert.exe"), "\"" + source.FullName + "\" \"" + output + "\"")
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
			};
			// The example finds the helper only through this variable, because it runs outside the
			// test process.
			start.EnvironmentVariables["GallaVanLocation"] = Helper.Folder.FullName;
			using (Process example = Process.Start(start))
			{
				string printed = example.StandardOutput.ReadToEnd();
				example.WaitForExit();
				Assert.Equal(0, example.ExitCode);
				// Carriage returns are stripped so that the check holds with either line ending.
				Assert.StartsWith("File id: 1100 (raw 1100)\nPages: 2\nExported to " + output + "\n", printed.Replace("\r", ""));
			}
			Assert.Contains("--- page 2 ---\ntwo", File.ReadAllText(output));
		}
	}
}
