/*
 * Wraps one file as a BasicIO that holds at most one FileStream at a time. readAt opens the stream
 * lazily with read-only, shared access. open, and a writeAt when no stream is open, recreates the
 * file empty for reading and writing. close drops the stream, so the next call reopens it.
 */
using System.IO;

namespace GallaVan
{
	/// <summary>
	/// BasicIO over a file; a sink may also be written, a source only read.
	/// </summary>
	public class FileToBasicIO : BasicIO
	{
		private readonly FileInfo m_file;
		private readonly bool m_isSink;
		private FileStream m_stream;

		public FileToBasicIO(FileInfo file, bool isSink)
		{
			m_file = file;
			m_isSink = isSink;
		}

		public bool canRead()
		{
			m_file.Refresh();
			return m_file.Exists;
		}

		public FileInfo getUnderlyingFile()
		{
			return m_file;
		}

		public string getUnderlyingFileName()
		{
			return m_file.FullName;
		}

		public void open()
		{
			if (!m_isSink)
			{
				throw new IOException(m_file.FullName + " is a source and cannot be written");
			}
			// Closing first keeps a read-only stream left by readAt from being reused for writing.
			close();
			m_stream = new FileStream(m_file.FullName, FileMode.Create, FileAccess.ReadWrite);
		}

		public void close()
		{
			if (m_stream != null)
			{
				m_stream.Close();
				m_stream = null;
			}
		}

		public int readAt(long position, GallaVanByteBuffer buffer)
		{
			if (m_stream == null)
			{
				m_stream = new FileStream(m_file.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			}
			// Seeking on each call lets reads come in any order. ReadFully stops at the buffer's
			// Limit or at end of file, so a count below Limit means the file ended.
			m_stream.Position = position;
			return StreamToBasicIO.ReadFully(m_stream, buffer);
		}

		public void writeAt(long position, GallaVanByteBuffer buffer)
		{
			if (m_stream == null)
			{
				open();
			}
			m_stream.Position = position;
			m_stream.Write(buffer.Buffer, buffer.Position, buffer.Remaining);
		}

		public long getSize()
		{
			// While a stream is open its Length reflects writes made through it. Otherwise Refresh
			// drops the length that FileInfo cached.
			if (m_stream != null)
			{
				return m_stream.Length;
			}
			m_file.Refresh();
			return m_file.Length;
		}
	}
}
