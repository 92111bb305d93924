/*
 * Checks the archive calls on a zip from Helper.WriteZip holding a.txt, a folder entry dir/ and
 * dir/b.txt. The tests list its tree, save entries to a file or a stream, open entries as
 * documents and read object info. Each test opens its own connection through Helper.Start and ends
 * it in Dispose, so no handle outlives its test.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using Zenlelia;

namespace GallaVan.Tests
{
	public class ArchiveTests : IDisposable
	{
		readonly GallaVan gv = Helper.Start();

		public void Dispose()
		{
			gv.endProcess();
		}

		[Fact]
		public void TheTreeListsTheEntriesAndOnlyArchivesHaveOne()
		{
			OIHandle doc = gv.DAOpenDocument(Helper.WriteZip());
			DAGetTreeResponse tree = gv.DAGetTree(doc);
			// Entries come back in archive order as name, size and directory flag. a.txt holds
			// forty characters, and dir/b.txt holds 15 bytes: "bee", a form feed and "second
			// page".
			Assert.Equal(new[] { "a.txt 40 False", "dir/ 0 True", "dir/b.txt 15 False" }, tree.TreeNodes.Select(n => n.Name + " " + n.Size + " " + n.IsDirectory));
			Assert.True(tree.TreeNodes[0].Time > 0);
			OIHandle text = gv.DAOpenDocument(Helper.Write("text"));
			// A plain text document has no tree, so the call fails with the NOT_ARCHIVE code
			// rather than returning an empty list.
			Assert.Equal(GallaVanSccErr.NOT_ARCHIVE, Assert.Throws<GallaVanErrorCode>(() => gv.DAGetTree(text)).getSccErr().getId());
		}

		[Fact]
		public void TreeRecordsAreSavedByIndexOrByData()
		{
			OIHandle doc = gv.DAOpenDocument(Helper.WriteZip());
			FileInfo saved = new FileInfo(Path.Combine(Helper.NewFolder().FullName, "a.txt"));
			Assert.Equal("a.txt", gv.DASaveTreeRecord(doc, 0, saved).Name);
			Assert.Equal(Helper.ZipEntryText, Helper.Read(saved));
			MemoryStream stream = new MemoryStream();
			// The overload taking three numbers selects dir/b.txt with 0, 2, 0 and writes its
			// bytes, form feed included, into the stream.
			Assert.Equal("dir/b.txt", gv.DASaveTreeRecord(doc, 0, 2, 0, new StreamToBasicIO(stream, null)).Name);
			Assert.Equal("bee\fsecond page", Encoding.UTF8.GetString(stream.ToArray()));
			// Index 9 lies past the three records, so saving fails with NO_SUCH_ITEM.
			Assert.Equal(GallaVanSccErr.NO_SUCH_ITEM, Assert.Throws<GallaVanErrorCode>(() => gv.DASaveTreeRecord(doc, 9, saved)).getSccErr().getId());
		}

		[Fact]
		public void TreeRecordsOpenAsDocumentsUntilClosed()
		{
			OIHandle doc = gv.DAOpenDocument(Helper.WriteZip());
			OIHandle byIndex = gv.DAOpenTreeRecord(doc, 2);
			OIHandle byData = gv.DAOpenTreeRecord(doc, 0, 0, 0);
			// dir/b.txt contains a form feed and so counts two pages, while a.txt counts one.
			Assert.Equal(2, gv.EXCountPages(byIndex, 0));
			Assert.Equal(1, gv.EXCountPages(byData, 0));
			gv.DACloseTreeRecord(byIndex);
			// Once the record is closed its handle is unknown, and using it fails with an error
			// code.
			Assert.Throws<GallaVanErrorCode>(() => gv.EXCountPages(byIndex, 0));
			// A negative index is refused with GallaVanException, not with an error code.
			Assert.Throws<GallaVanException>(() => gv.DAOpenTreeRecord(doc, -1));
		}

		[Fact]
		public void SubdocumentsAndObjectsOpenByIdAndInfo()
		{
			OIHandle doc = gv.DAOpenDocument(Helper.WriteZip());
			DAGetObjectInfoResponse info = gv.DAGetObjectInfo(gv.DAOpenSubdocumentById(doc, 0, 0));
			Assert.Equal("a.txt", info.Name);
			Assert.Equal(1100, info.FiId);
			Assert.Equal(8, info.CompressionType);
			OIHandle reopened = gv.DAOpenDocumentObject(doc, 1, 2, 0, 0, 0);
			Assert.Equal("dir/b.txt", gv.DAGetObjectInfo(reopened).Name);
			Assert.Equal(2, gv.DAGetObjectInfo(reopened).Flags);
			// With a first number of 2 no object is found, and NO_SUCH_ITEM comes back.
			Assert.Equal(GallaVanSccErr.NO_SUCH_ITEM, Assert.Throws<GallaVanErrorCode>(() => gv.DAOpenDocumentObject(doc, 2, 0, 0, 0, 0)).getSccErr().getId());
		}
	}
}
