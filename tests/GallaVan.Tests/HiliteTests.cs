/*
 * Checks that highlights, stamp images and redactions set before the run show up in the exported
 * text of one fixed sentence. Text spans count characters of Text from 0, and their end offsets
 * are exclusive.
 */
using System;
using System.Collections.Generic;
using Xunit;
using Zenlelia;

namespace GallaVan.Tests
{
	public class HiliteTests : IDisposable
	{
		const string Text = "public words, secret words";
		readonly GallaVan gv = Helper.Start();

		public void Dispose()
		{
			gv.endProcess();
		}

		[Fact]
		public void HilitesAndStampImagesAreSeenInTheOutput()
		{
			string output = Helper.Export(gv, Helper.Write(Text), null, (doc, export) =>
			{
				// The text span 0 to 6 covers "public", which the output wraps in double brackets.
				// The area and the stamp each appear on a line of their own.
				gv.SetHilites(doc, new List<Hilite>
				{
					new Hilite { Type = Hilite.Types.HiliteType.Text, Text = new HiliteText { StartACC = 0, EndACC = 6 } },
					new Hilite { Type = Hilite.Types.HiliteType.Area, Area = new HiliteArea { Left = 10, Top = 20, Width = 30, Height = 40 } },
					new Hilite { Type = Hilite.Types.HiliteType.Stamp, Stamp = new HiliteStamp { StampName = "Approved" } },
				});
				// The image file is registered first to get an IoId, and the stamp then refers to
				// it by stamp name. The output reports its five bytes.
				int ioId = gv.GetIoIdForFile(Helper.Write("12345"));
				gv.SetHiliteStampImages(doc, new List<HiliteStampImage>
				{
					new HiliteStampImage { Type = HiliteStampImage.Types.HiliteStampImageType.File, StampName = "Approved", IoId = ioId },
				});
			});
			Assert.Contains("[[public]] words", output);
			Assert.Contains("area 10,20 30x40", output);
			Assert.Contains("stamp Approved: 5-byte image", output);
		}

		[Fact]
		public void JsonHilitesApplyAndInvalidJsonIsAnError()
		{
			string output = Helper.Export(gv, Helper.Write(Text), null, (doc, export) =>
			{
				// In the JSON form, positions are strings; 7 to 12 covers "words".
				gv.EXApplyHilites(export, "{ \"hiliteList\": [ { \"type\": \"TEXT\", \"text\": { \"startACC\": \"7\", \"endACC\": \"12\" } } ] }");
				// Malformed JSON fails with BAD_DATA, and the export still runs afterwards.
				GallaVanErrorCode error = Assert.Throws<GallaVanErrorCode>(() => gv.EXApplyHilites(export, "{ not json"));
				Assert.Equal(GallaVanSccErr.BAD_DATA, error.getSccErr().getId());
			});
			Assert.Contains("public [[words]],", output);
		}

		[Fact]
		public void RedactedTextIsReplacedByItsLabel()
		{
			// Characters 14 to 20 spell "secret", which is replaced by the label XXX.
			string output = Helper.Export(gv, Helper.Write(Text), null, (doc, export) => gv.EXRedactText(export, 14, 20, "XXX"));
			Assert.Contains("public words, XXX words", output);
		}
	}
}
