using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GallaVan.Tests
{
	/// <summary>
	/// The helper stand-in built beside the tests, and files for it to read.
	/// </summary>
	static class Helper
	{
		public static readonly DirectoryInfo Folder = new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "helper"));

		public const uint WorkerTimeout = 2000;
		public const uint MinimumWorkers = 2;
		public const uint ResetThreshold = 150;

		/// <summary>
		/// Initialises this AppDomain once, with a pool of two workers that idle out after 2 s.
		/// </summary>
		public static GallaVanStatus Init()
		{
			return GallaVan.init(Folder, WorkerTimeout, MinimumWorkers, ResetThreshold);
		}

		public static GallaVan Start()
		{
			Init();
			return new GallaVan();
		}

		public static DirectoryInfo NewFolder()
		{
			return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "gallavan-" + Guid.NewGuid().ToString("N")));
		}

		public static FileInfo Write(DirectoryInfo folder, string name, string text)
		{
			FileInfo file = new FileInfo(Path.Combine(folder.FullName, name));
			File.WriteAllText(file.FullName, text);
			return file;
		}

		public static FileInfo Write(string text)
		{
			return Write(NewFolder(), "doc.txt", text);
		}

		/// <summary>
		/// An archive of a.txt, a folder dir/ and dir/b.txt of two pages.
		/// </summary>
		public static FileInfo WriteZip()
		{
			FileInfo file = new FileInfo(Path.Combine(NewFolder().FullName, "archive.zip"));
			using (ZipArchive zip = new ZipArchive(file.Create(), ZipArchiveMode.Create))
			{
				AddEntry(zip, "a.txt", ZipEntryText);
				zip.CreateEntry("dir/");
				AddEntry(zip, "dir/b.txt", "bee\fsecond page");
			}
			return file;
		}

		public const string ZipEntryText = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";

		static void AddEntry(ZipArchive zip, string name, string text)
		{
			using (StreamWriter writer = new StreamWriter(zip.CreateEntry(name).Open()))
			{
				writer.Write(text);
			}
		}

		public static string Read(FileInfo file)
		{
			return File.ReadAllText(file.FullName, Encoding.UTF8);
		}

		/// <summary>
		/// Opens, exports and closes a document, returning the output.
		/// </summary>
		public static string Export(GallaVan gv, FileInfo source, GallaVanCallback callback = null, Action<OIHandle, OIHandle> beforeRun = null)
		{
			FileInfo sink = new FileInfo(source.FullName + ".out");
			OIHandle doc = gv.DAOpenDocument(source);
			OIHandle export = gv.EXOpenExport(doc, 0, sink, callback);
			beforeRun?.Invoke(doc, export);
			gv.EXRunExport(export);
			gv.EXCloseExport(export);
			gv.DACloseDocument(doc);
			return Read(sink);
		}

		/// <summary>
		/// Idle workers in the monitor's pool.
		/// </summary>
		public static int IdleWorkers()
		{
			FieldInfo list = typeof(GallaVanMonitor).GetField("m_processList", BindingFlags.NonPublic | BindingFlags.Static);
			lock (typeof(GallaVanMonitor))
			{
				return ((ICollection) list.GetValue(null)).Count;
			}
		}

		public static void WaitFor(Func<bool> condition)
		{
			for (int tries = 0; tries < 100 && !condition(); tries++)
			{
				Thread.Sleep(200);
			}
			Assert.True(condition());
		}

		/// <summary>
		/// Runs a static method in a new AppDomain, where init has not run yet, and returns what it
		/// stored with AppDomain.CurrentDomain.SetData("result", ...).
		/// </summary>
		public static object InNewDomain(CrossAppDomainDelegate body)
		{
			AppDomain domain = AppDomain.CreateDomain("gallavan-" + Guid.NewGuid(), null, AppDomain.CurrentDomain.SetupInformation);
			domain.DoCallBack(body);
			return domain.GetData("result");
		}
	}
}
