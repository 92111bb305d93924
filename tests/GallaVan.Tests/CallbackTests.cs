/*
 * Checks how a GallaVanCallback is used during export, through Recorder. Recorder logs each
 * notification as a string in Seen and, when HandFiles is set, hands out streams for archive
 * entries and for the temporary file. Each test exports through Helper.Export and then checks the
 * output text, Seen, or both. With FailPages set, NewPage throws, which shows that the export
 * still finishes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Xunit;
using Zenlelia;

namespace GallaVan.Tests
{
	public class CallbackTests : IDisposable
	{
		readonly GallaVan gv = Helper.Start();

		public void Dispose()
		{
			gv.endProcess();
		}

		class Recorder : GallaVanCallback
		{
			public readonly List<string> Seen = new List<string>();
			public readonly Dictionary<string, MemoryStream> Files = new Dictionary<string, MemoryStream>();
			public readonly MemoryStream Temp = new MemoryStream();
			public bool HandFiles, FailPages;

			/// <summary>
			/// Returning null leaves the entry for the helper to write itself. Otherwise each path
			/// gets a fresh MemoryStream, kept in Files, and a URL built from the path, which
			/// newFileInfo reports later.
			/// </summary>
			public override CreateNewFileResponse createNewFile(int parentOutputId, int outputId, Association association, string path)
			{
				if (!HandFiles)
				{
					return null;
				}
				Files[path] = new MemoryStream();
				return new CreateNewFileResponse(Files[path], "http://files/" + path);
			}

			public override void newFileInfo(int parentOutputId, int outputId, Association association, string path, string url)
			{
				Seen.Add(outputId + " " + association + " " + path + " " + url);
			}

			/// <summary>
			/// With HandFiles set, all temporary data goes to the single Temp stream.
			/// </summary>
			public override CreateTempFileResponse createTempFile()
			{
				return HandFiles ? new CreateTempFileResponse(Temp) : null;
			}

			public override MarginText NewPage(long PageNumber)
			{
				if (FailPages)
				{
					throw new IOException("no margin text");
				}
				// Places "page N" at location 1, which the output shows as "margin 1: page N".
				return new MarginText { Margintexts = { new MarginTextItem { Location = 1, Text = "page " + PageNumber } } };
			}

			public override void PageInfoSlideNotes(long PageNumber, string[] SlideNotes)
			{
				Seen.Add(PageNumber + " notes " + string.Join("|", SlideNotes));
			}

			public override void PageInfoVisibility(long PageNumber, bool IsVisible)
			{
				Seen.Add(PageNumber + " visible " + IsVisible);
			}
		}

		[Fact]
		public void ArchiveEntriesGoToTheFilesTheCallbackGives()
		{
			Recorder recorder = new Recorder { HandFiles = true };
			string output = Helper.Export(gv, Helper.WriteZip(), recorder);
			Assert.Equal(Helper.ZipEntryText, Encoding.UTF8.GetString(recorder.Files["a.txt"].ToArray()));
			Assert.Equal("bee\fsecond page", Encoding.UTF8.GetString(recorder.Files["dir/b.txt"].ToArray()));
			// a.txt and dir/b.txt arrive with output ids 1 and 3. Each logged line holds the id,
			// the association, the path and the URL.
			Assert.Contains("1 Child a.txt http://files/a.txt", recorder.Seen);
			Assert.Contains("3 Child dir/b.txt http://files/dir/b.txt", recorder.Seen);
			// The export output also names each entry file.
			Assert.Contains("file a.txt: a.txt", output);
		}

		[Fact]
		public void WithoutAFileTheHelperWritesItsOwnAndReportsIt()
		{
			Recorder recorder = new Recorder();
			Helper.Export(gv, Helper.WriteZip(), recorder);
			// Here the line reads "1 Child", a path and an empty URL, so trimming the trailing
			// space leaves the path of the file the helper wrote.
			string reported = recorder.Seen.Find(s => s.StartsWith("1 Child "));
			Assert.Equal(Helper.ZipEntryText, File.ReadAllText(reported.Substring("1 Child ".Length).TrimEnd()));
		}

		[Fact]
		public void APdfIsCopiedToTheTempFileGivenOrReportedByEvent()
		{
			const string pdf = "%PDF-1.7 /Type /Page (hello)";
			Recorder recorder = new Recorder { HandFiles = true };
			Assert.Contains("hello", Helper.Export(gv, Helper.Write(pdf), recorder));
			Assert.Equal(pdf, Encoding.UTF8.GetString(recorder.Temp.ToArray()));

			string reported = null;
			// Without a temp stream, the name of the temp file arrives through the
			// TempFileInfoHandler event instead.
			gv.TempFileInfoHandler += e => reported = ((GallaVan.TempFileArgs) e).TempFileName;
			Helper.Export(gv, Helper.Write(pdf), new Recorder());
			Assert.Equal(pdf, File.ReadAllText(reported));
		}

		[Fact]
		public void PagesGetMarginTextNotesAndVisibility()
		{
			Recorder recorder = new Recorder();
			// The form feed splits the pages. Lines starting with @note become slide notes and
			// @hidden makes the page invisible, and neither kind of line shows in the page text.
			string output = Helper.Export(gv, Helper.Write("one\n@note first\n@note second\fhidden two\n@hidden"), recorder);
			Assert.Contains("--- page 1 ---\nmargin 1: page 1\none\n", output);
			Assert.Contains("--- page 2 ---\nmargin 1: page 2\nhidden two\n", output);
			// Each page reports its notes before its visibility; page 2 has no notes, so it
			// reports an empty list.
			Assert.Equal(new[] { "1 notes first|second", "1 visible True", "2 notes ", "2 visible False" }, recorder.Seen);
		}

		[Fact]
		public async Task APageCallbackThatFailsIsAnsweredWithoutMarginText()
		{
			// A 10 s guard turns a hang after the failed callback into a test failure instead of a
			// blocked run.
			Task<string> export = Task.Run(() => Helper.Export(gv, Helper.Write("text"), new Recorder { FailPages = true }));
			Assert.Same(export, await Task.WhenAny(export, Task.Delay(10000)));
			Assert.Contains("--- page 1 ---\ntext", await export);
		}

		[Fact]
		public void SetCallbackReplacesTheExportsCallback()
		{
			Recorder recorder = new Recorder();
			// SetCallback called after EXOpenExport but before the run still applies. With no
			// callback given at open, the margin text appears, and replacing the recorder with
			// null removes it.
			string output = Helper.Export(gv, Helper.Write("text"), null, (doc, export) => gv.SetCallback(recorder));
			Assert.Contains("margin 1: page 1", output);
			output = Helper.Export(gv, Helper.Write("text"), recorder, (doc, export) => gv.SetCallback(null));
			Assert.DoesNotContain("margin", output);
		}

		[Fact]
		public void OpenFileResolvesInputPathAndTemplateNamesInsideTheirFolders()
		{
			DirectoryInfo folder = Helper.NewFolder();
			DirectoryInfo inputs = folder.CreateSubdirectory("inputs"), templates = folder.CreateSubdirectory("templates");
			Helper.Write(inputs, "part.txt", "input part");
			Helper.Write(templates, "head.txt", "template part");
			FileInfo absolute = Helper.Write(folder, "outside.txt", "outside part");
			FileInfo template = Helper.Write(templates, "template.txt", "@include head.txt\n@include ../outside.txt");
			FileInfo doc = Helper.Write(inputs, "doc.txt", "@include part.txt\n@include " + absolute.FullName + "\n@include ../outside.txt\n@include missing.txt");
			// Option 3 sets the template. Its includes resolve in the templates folder, while the
			// document's resolve in inputs.
			string output = Helper.Export(gv, doc, null, (hdoc, export) => gv.DASetOption(hdoc, 3, new FileToBasicIO(template, false)));
			// The template's output comes first. ../outside.txt is not found from either folder,
			// while the absolute path is read.
			Assert.Equal("template part\n[../outside.txt not found]\n--- page 1 ---\ninput part\noutside part\n[../outside.txt not found]\n[missing.txt not found]\n", output);
		}
	}
}
