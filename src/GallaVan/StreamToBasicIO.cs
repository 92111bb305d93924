using System.IO;

namespace GallaVan
{
	/// <summary>
	/// BasicIO over a caller's stream; the caller keeps the stream, so close only flushes it.
	/// </summary>
	public class StreamToBasicIO : BasicIO
	{
		private readonly Stream m_stream;
		private readonly string m_name;

		public StreamToBasicIO(Stream stream, string name)
		{
			m_stream = stream;
			m_name = name;
		}

		public bool canRead()
		{
			return m_stream != null && m_stream.CanRead;
		}

		public FileInfo getUnderlyingFile()
		{
			return null;
		}

		public string getUnderlyingFileName()
		{
			return m_name;
		}

		public void open()
		{
			m_stream.SetLength(0);
		}

		public void close()
		{
			m_stream.Flush();
		}

		public int readAt(long position, GallaVanByteBuffer buffer)
		{
			m_stream.Position = position;
			return ReadFully(m_stream, buffer);
		}

		public void writeAt(long position, GallaVanByteBuffer buffer)
		{
			m_stream.Position = position;
			m_stream.Write(buffer.Buffer, buffer.Position, buffer.Remaining);
		}

		public long getSize()
		{
			return m_stream.Length;
		}

		/// <summary>
		/// Reads until the buffer's Limit is reached or the stream ends.
		/// </summary>
		internal static int ReadFully(Stream stream, GallaVanByteBuffer buffer)
		{
			int total = 0, read;
			while (total < buffer.Limit && (read = stream.Read(buffer.Buffer, total, buffer.Limit - total)) > 0)
			{
				total += read;
			}
			return total;
		}
	}
}
