/*
 * Covers one document from start to end: opening it from a file or a stream, identifying it,
 * counting pages, exporting, setting options, saving the input, replacing it with the next
 * document, and the errors for bad input. Each test uses its own connection from Helper.Start and
 * ends it in Dispose. Most tests go through Helper.Export, whose beforeRun hook runs calls after
 * the export is opened and before it runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;
using Zenlelia;

namespace GallaVan.Tests
{
	public class DocumentTests : IDisposable
	{
		/// <summary>
		/// Form feeds separate the pages, so this text has three.
		/// </summary>
		const string ThreePages = "first page\fsecond page\fthird page";
		readonly GallaVan gv = Helper.Start();

		public void Dispose()
		{
			gv.endProcess();
		}

		[Fact]
		public void ATextFileIsIdentifiedExportedAndClosed()
		{
			FileInfo source = Helper.Write(ThreePages);
			FileInfo sink = new FileInfo(source.FullName + ".out");
			OIHandle doc = gv.DAOpenDocument(source);
			GallaVanFileIdResult id = gv.DAGetFileId(doc);
			// A plain text file gives 1100 as both its normal and its raw id.
			Assert.Equal(1100, id.m_normalId);
			Assert.Equal(1100, id.m_rawId);
			OIHandle export = gv.EXOpenExport(doc, 0, sink, null);
			// EXRunExport reports how many pages the run produced.
			Assert.Equal(3, gv.EXRunExport(export).DwPageCount);
			gv.EXCloseExport(export);
			gv.DACloseDocument(doc);
			// Carriage returns are removed so that the comparison holds with either line ending.
			Assert.Equal("--- page 1 ---\nfirst page\n--- page 2 ---\nsecond page\n--- page 3 ---\nthird page\n", Helper.Read(sink).Replace("\r", ""));
			// Closing the document makes its handle unknown.
			Assert.Throws<GallaVanErrorCode>(() => gv.DAGetFileId(doc));
		}

		[Fact]
		public void AStreamSourceExportsToAStreamSinkWithRunAndClose()
		{
			MemoryStream source = new MemoryStream(Encoding.UTF8.GetBytes("\uFEFFfrom a stream"));
			MemoryStream sink = new MemoryStream();
			// The text starts with a byte-order mark, and its raw id is 1101, not the 1100 of the
			// plain files.
			OIHandle doc = gv.DAOpenDocument(new StreamToBasicIO(source, "memo.txt"), 7);
			Assert.Equal(1101, gv.DAGetFileId(doc).m_rawId);
			OIHandle export = gv.EXOpenExport(doc, 0, new StreamToBasicIO(sink, "memo.out"), null);
			// With true, the run returns null. The export is never closed on its own here, yet
			// after the document closes the output is in the sink.
			Assert.Null(gv.EXRunExport(export, true));
			gv.DACloseDocument(doc);
			Assert.Contains("from a stream", Encoding.UTF8.GetString(sink.ToArray()));
		}

		[Fact]
		public void PagesAreCounted()
		{
			OIHandle doc = gv.DAOpenDocument(Helper.Write(ThreePages), 1);
			Assert.Equal(3, gv.EXCountPages(doc, 0));
		}

		[Fact]
		public void KeyValuePairsReachTheOutputAndNullValuesAreSkipped()
		{
			// Only pairs with a value reach the output, so Draft, whose value is null, is left
			// out.
			string output = Helper.Export(gv, Helper.Write("text"), null, (doc, export) =>
				gv.EXAddKeyValuePairs(export, new Dictionary<string, string> { { "Author", "Ann" }, { "Draft", null } }));
			Assert.Contains("Author: Ann", output);
			Assert.DoesNotContain("Draft", output);
		}

		[Fact]
		public void EveryOptionOverloadIsStored()
		{
			DirectoryInfo templates = Helper.NewFolder();
			Helper.Write(templates, "header.txt", "from the template folder");
			FileInfo template = Helper.Write(templates, "template.txt", "TEMPLATE\n@include header.txt");
			// With a null handle the option applies to every document of the connection, so option
			// 20 shows up in the later export.
			gv.DASetOption(null, 20, "for every document");
			string output = Helper.Export(gv, Helper.Write("text"), null, (doc, export) =>
			{
				// Option 3 takes a template file, whose @include lines resolve inside the
				// template's own folder.
				gv.DASetOption(doc, 3, new FileToBasicIO(template, false));
				gv.DASetOption(doc, 4, true);
				gv.DASetOption(doc, 5, (short) 12);
				gv.DASetOption(doc, 6, 1.5f);
				gv.DASetOption(doc, 7, 400);
				// Options 8 to 16 take message types, and each one reaches the output as JSON.
				gv.DASetOption(doc, 8, new DASetOption.Types.TiffOptions { DwCompression = 2 });
				gv.DASetOption(doc, 9, new DASetOption.Types.DefaultPageSize { FWidth = 8.5f });
				gv.DASetOption(doc, 10, new DASetOption.Types.DefaultPrintMargins { DwTop = 720 });
				gv.DASetOption(doc, 11, new DASetOption.Types.MailHeaderInfo { WsMimeHeaderName = "X-Tag" });
				gv.DASetOption(doc, 12, new DASetOption.Types.DefaultPrintFont { SzFace = "Serif" });
				gv.DASetOption(doc, 13, new DASetOption.Types.PrintFontAlias { IncludeDefaults = true });
				gv.DASetOption(doc, 14, new DASetOption.Types.FontFilter { FontNameList = { "Mono" } });
				gv.DASetOption(doc, 15, new DASetOption.Types.StringList { Strings = { "one" } });
				gv.DASetOption(doc, 16, new MarginText { Margintexts = { new MarginTextItem { Text = "top" } } });
			});
			Assert.StartsWith("TEMPLATE\nfrom the template folder\n", output.Replace("\r", ""));
			// Each option is echoed in its JSON form. Whole-number fields such as dwordData and
			// dwCompression appear as quoted strings, while booleans, floats and wordData do not.
			foreach (string expected in new[] { "option 4: { \"boolData\": true }", "option 5: { \"wordData\": 12 }", "option 6: { \"floatData\": 1.5 }",
				"option 7: { \"dwordData\": \"400\" }", "option 8: { \"tiffOptions\": { \"dwCompression\": \"2\" } }", "option 9: { \"defaultPageSize\": { \"fWidth\": 8.5 } }",
				"option 10: { \"defaultPrintMargins\": { \"dwTop\": \"720\" } }", "option 11: { \"mailHeaderInfo\": { \"wsMimeHeaderName\": \"X-Tag\" } }",
				"option 12: { \"defaultPrintFont\": { \"szFace\": \"Serif\" } }", "option 13: { \"printFontAlias\": { \"includeDefaults\": true } }",
				"option 14: { \"fontFilter\": { \"fontNameList\": [ \"Mono\" ] } }", "option 15: { \"stringList\": { \"strings\": [ \"one\" ] } }",
				"option 16: { \"marginText\": { \"margintexts\": [ { \"text\": \"top\" } ] } }", "option 20: { \"stringData\": \"for every document\" }" })
			{
				Assert.Contains(expected, output);
			}
			// Option 8 is refused with a null handle, although option 20 was accepted with one.
			Assert.Throws<GallaVanException>(() => gv.DASetOption(null, 8, new DASetOption.Types.TiffOptions()));
		}

		[Fact]
		public void TheInputObjectIsSavedToAFileOrAStream()
		{
			FileInfo source = Helper.Write(ThreePages);
			FileInfo copy = new FileInfo(source.FullName + ".copy");
			MemoryStream stream = new MemoryStream();
			OIHandle doc = gv.DAOpenDocument(source);
			// Both overloads write the input bytes unchanged.
			gv.DASaveInputObject(doc, copy);
			gv.DASaveInputObject(doc, new StreamToBasicIO(stream, null));
			Assert.Equal(ThreePages, Helper.Read(copy));
			Assert.Equal(ThreePages, Encoding.UTF8.GetString(stream.ToArray()));
		}

		[Fact]
		public void TheNextDocumentReplacesTheOpenOne()
		{
			OIHandle doc = gv.DAOpenDocument(Helper.Write(ThreePages));
			// The handle stays the same but now refers to the PDF, so its raw id becomes 1204 and
			// its page count 1.
			gv.DAOpenNextDocument(doc, Helper.Write("%PDF-1.4 /Type /Page (only page)"));
			Assert.Equal(1204, gv.DAGetFileId(doc).m_rawId);
			Assert.Equal(1, gv.EXCountPages(doc, 0));
		}

		[Fact]
		public void ANullOrUnreadableSourceIsRefused()
		{
			FileInfo missing = new FileInfo(Path.Combine(Helper.NewFolder().FullName, "missing.txt"));
			// A null source and a missing file are refused with GallaVanException messages rather
			// than error codes.
			Assert.Equal("source parameter may not be null", Assert.Throws<GallaVanException>(() => gv.DAOpenDocument((BasicIO) null, 0)).Message);
			Assert.Equal("source must be readable", Assert.Throws<GallaVanException>(() => gv.DAOpenDocument(missing)).Message);
			OIHandle doc = gv.DAOpenDocument(Helper.Write("text"));
			Assert.Equal("source must be readable", Assert.Throws<GallaVanException>(() => gv.DAOpenNextDocument(doc, missing)).Message);
			// The source is valid here, so only the null handle causes the refusal.
			Assert.Equal("hdoc parameter may not be null", Assert.Throws<GallaVanException>(() => gv.DAOpenNextDocument(null, Helper.Write("text"))).Message);
		}

		[Fact]
		public void HelperErrorsBecomeErrorCodes()
		{
			// An empty file gives EMPTY_FILE, with a message made of the file name, a summary, the
			// code's text and a bracketed number.
			GallaVanErrorCode empty = Assert.Throws<GallaVanErrorCode>(() => gv.DAOpenDocument(Helper.Write("")));
			Assert.Equal(GallaVanSccErr.EMPTY_FILE, empty.getSccErr().getId());
			Assert.Equal("OI doc.txt is empty - The file is empty [3]", empty.Message);
			// Handle 999 was never issued.
			GallaVanErrorCode unknown = Assert.Throws<GallaVanErrorCode>(() => gv.EXCountPages(new OIHandle(999), 0));
			Assert.Equal("The handle is not known", unknown.getSccErr().ToString());
			// An id with no known code still turns into text.
			Assert.Equal("Unknown error 77", GallaVanSccErr.forId(77).ToString());
			// The connection goes on after an error.
			Assert.Equal(1, gv.EXCountPages(gv.DAOpenDocument(Helper.Write("text")), 0));
		}
	}
}
