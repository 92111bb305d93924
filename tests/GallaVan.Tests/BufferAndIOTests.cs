/*
 * Tests GallaVanByteBuffer, a fixed-size buffer that writes ints little-endian and throws on any
 * read or write past its limit. It also tests the two BasicIO adapters, one over a file and one
 * over a stream. Filled and ReadAt move data into writeAt and out of readAt so that the tests can
 * compare plain strings.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

namespace GallaVan.Tests
{
	public class BufferAndIOTests
	{
		[Fact]
		public void IntsAreLittleEndianAndCursorsAreChecked()
		{
			GallaVanByteBuffer buffer = new GallaVanByteBuffer(5);
			buffer.PutByte(0xBF);
			buffer.PutInt(256);
			// After the leading byte, 256 written little-endian becomes 00 01 00 00.
			Assert.Equal(new byte[] { 0xBF, 0, 1, 0, 0 }, buffer.Buffer);
			// Remaining counts bytes written and not yet read: 5 here, and 0 once both reads below
			// are done.
			Assert.Equal(5, buffer.Remaining);
			// The buffer was created with size 5, so a sixth byte throws.
			Assert.Throws<Exception>(() => buffer.PutByte(1));

			Assert.Equal(0xBF, buffer.GetByte());
			Assert.Equal(256, buffer.GetInt());
			Assert.Equal(0, buffer.Remaining);
			Assert.Throws<Exception>(() => buffer.GetByte());
		}

		[Fact]
		public void LimitCapsWritesAndIgnoresValuesAboveSize()
		{
			GallaVanByteBuffer buffer = new GallaVanByteBuffer(8);
			// A limit above the size of 8 is clamped to 8.
			buffer.Limit = 9;
			Assert.Equal(8, buffer.Limit);
			buffer.Limit = 4;
			buffer.PutInt(1);
			// With the limit at 4, the int fills the buffer and the next byte throws.
			Assert.Throws<Exception>(() => buffer.PutByte(1));
			// An int needs four bytes, so a three-byte buffer fails on both put and get.
			Assert.Throws<Exception>(() => new GallaVanByteBuffer(3).PutInt(1));
			Assert.Throws<Exception>(() => new GallaVanByteBuffer(3).GetInt());
		}

		/// <summary>
		/// Returns a buffer exactly as long as the text, holding its ASCII bytes.
		/// </summary>
		private static GallaVanByteBuffer Filled(string text)
		{
			byte[] bytes = Encoding.ASCII.GetBytes(text);
			GallaVanByteBuffer buffer = new GallaVanByteBuffer(bytes.Length);
			foreach (byte b in bytes)
			{
				buffer.PutByte(b);
			}
			return buffer;
		}

		private static string ReadAt(BasicIO io, long position, int count)
		{
			GallaVanByteBuffer buffer = new GallaVanByteBuffer(count);
			// Only the count that readAt reports is decoded, so asking for more than the source
			// holds returns just what was read.
			int read = io.readAt(position, buffer);
			return Encoding.ASCII.GetString(buffer.Buffer, 0, read);
		}

		[Fact]
		public void FileSinkWritesAndReadsAtPositions()
		{
			FileInfo file = new FileInfo(Path.GetTempFileName());
			// The old content is longer than what gets written, yet afterwards the file holds only
			// "help!", so opening a writable file empties it.
			File.WriteAllText(file.FullName, "old content that open drops");
			BasicIO sink = new FileToBasicIO(file, true);
			sink.open();
			sink.writeAt(0, Filled("hello"));
			// Overwrites positions 3 and 4, turning "hello" into "help!" and leaving the size at
			// 5.
			sink.writeAt(3, Filled("p!"));
			Assert.Equal(5, sink.getSize());
			// Reading from position 2 with room for 10 returns only the three bytes that remain.
			Assert.Equal("lp!", ReadAt(sink, 2, 10));
			sink.close();
			Assert.Equal("help!", File.ReadAllText(file.FullName));
		}

		[Fact]
		public void FileSourceReadsButRefusesWritingAndReportsMissingFile()
		{
			FileInfo file = new FileInfo(Path.GetTempFileName());
			File.WriteAllText(file.FullName, "0123456789");
			BasicIO source = new FileToBasicIO(file, false);
			Assert.True(source.canRead());
			Assert.Equal("789", ReadAt(source, 7, 5));
			// Built with false, the adapter reads without open, and open throws IOException.
			Assert.Throws<IOException>(() => source.open());
			source.close();
			file.Delete();
			// canRead is false once the file no longer exists.
			Assert.False(new FileToBasicIO(file, false).canRead());
		}

		[Fact]
		public void StreamWritesAndReadsAtPositions()
		{
			// The stream starts as "stale" but ends as "abcd", so open empties it, and writing
			// "cd" at 2 before "ab" at 0 still gives size 4.
			MemoryStream stream = new MemoryStream(Encoding.ASCII.GetBytes("stale"));
			BasicIO io = new StreamToBasicIO(stream, "memo.txt");
			io.open();
			io.writeAt(2, Filled("cd"));
			io.writeAt(0, Filled("ab"));
			Assert.Equal(4, io.getSize());
			Assert.Equal("bcd", ReadAt(io, 1, 8));
			io.close();
			Assert.Equal("abcd", Encoding.ASCII.GetString(stream.ToArray()));
		}
	}
}
