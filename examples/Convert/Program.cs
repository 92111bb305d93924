/*
 * Checks for exactly two arguments, starts the helper with GallaVan.init, and stops if it is not
 * available. It then opens the first argument as a document, prints its file id and page count,
 * exports it to the second argument, and closes the export before the document. The exit code is 2
 * for bad usage, 1 for an unavailable helper or a GallaVanException, and 0 for success.
 */
using System;
using System.IO;
using GallaVan;

namespace Convert
{
	/// <summary>
	/// Prints a document's file id and page count and exports it, through the helper found in the
	/// folder that GallaVanLocation names.
	/// </summary>
	static class Program
	{
		static int Main(string[] args)
		{
			if (args.Length != 2)
			{
				Console.Error.WriteLine("usage: Convert.exe DOCUMENT OUTPUT");
				return 2;
			}
			GallaVanStatus status = GallaVan.GallaVan.init(null);
			if (!status.isAvailable())
			{
				Console.Error.WriteLine(status.getProblem());
				return 1;
			}
			GallaVan.GallaVan helper = (GallaVan.GallaVan) GallaVanMonitor.getProcessOwner(0);
			try
			{
				OIHandle document = helper.DAOpenDocument(new FileInfo(args[0]));
				GallaVanFileIdResult fileId = helper.DAGetFileId(document);
				Console.WriteLine("File id: " + fileId.m_normalId + " (raw " + fileId.m_rawId + ")");
				Console.WriteLine("Pages: " + helper.EXCountPages(document, 0));
				FileInfo output = new FileInfo(args[1]);
				OIHandle export = helper.EXOpenExport(document, 0, output, null);
				helper.EXRunExport(export);
				helper.EXCloseExport(export);
				helper.DACloseDocument(document);
				Console.WriteLine("Exported to " + output.FullName);
				return 0;
			}
			catch (GallaVanException e)
			{
				Console.Error.WriteLine(e.Message);
				return 1;
			}
			finally
			{
				// Runs after every outcome of the try block, including exceptions other than
				// GallaVanException, which still propagate once it ends.
				GallaVanMonitor.addProcessOwner(helper);
				GallaVanMonitor.interruptMonitor();
			}
		}
	}
}
