/*
 * A fixed-size byte array with separate read and write cursors. PutByte, PutInt and FillBuffer
 * advance the write cursor, while GetByte and GetInt consume bytes only up to it, so Remaining is
 * the gap between the two. Integers are stored low byte first. FillBuffer fills the array from a
 * reader's base stream with asynchronous reads, blocking on an event that ReadCallback sets; if
 * the waiting thread is interrupted, the reader is closed and a timeout exception is raised. Limit
 * caps writes and the two dump methods.
 */
using System;

using System.IO;
using System.Threading;

namespace GallaVan
{
	public class GallaVanByteBuffer
	{

		private byte[] m_buffer;
		private int m_writeposition;
		private int m_readposition;
		private int m_size;
		private int m_limit;

		private ManualResetEvent m_mre;
		private bool m_bTimeoutOccurred;

		public byte[] Buffer
		{
			get
			{
				return m_buffer;
			}
			set
			{
				m_buffer = value;
			}
		}

		public int Position
		{
			get
			{
				return m_readposition;
			}
			set
			{
				// Setting Position moves both cursors together, so Remaining becomes 0 and any
				// written but unread bytes are no longer readable.
				m_readposition = m_writeposition = value;
			}
		}

		public int Size
		{
			get
			{
				return m_size;
			}
		}

		public int Limit
		{
			get
			{
				return m_limit;
			}
			set
			{
				// A value larger than the allocated array is ignored and the previous limit is
				// kept.
				if (value <= m_size)
				{
					m_limit = value;
				}
			}
		}

		public int Remaining
		{
			get
			{
				return m_writeposition - m_readposition;
			}
		}

		public void WriteRemainingBytes(StreamWriter wrtr)  
		{
			if (hasRemaining()) 
			{
				// Copies from the read cursor up to Limit rather than up to the write cursor,
				// straight to the base stream, so the writer's encoding is bypassed; the read
				// cursor does not move.
				for (int i = m_readposition; i < m_limit; i++) 
				{
					wrtr.BaseStream.WriteByte(m_buffer[i]);
				}
			}
		}


		public void WriteBuffer(StreamWriter wrtr)
		{
			// Dumps bytes 0 to Limit whatever the cursors are.
			for (int i = 0; i < m_limit; i++) 
			{
				wrtr.BaseStream.WriteByte(m_buffer[i]);
			}
		}

		public GallaVanByteBuffer(int size)
		{
			Init(size);
		}

		private void Init(int size)
		{
			m_buffer = new byte[size];
			m_size = m_limit = size;
			m_writeposition = 0;
			m_readposition = 0;
		}

		public int GetInt()
		{
			if (m_readposition + 4 > m_writeposition)
			{
				throw new Exception("Not enough bytes left for GetInt()");
			}

			// Little-endian: bytes 0x01 0x02 0x00 0x00 give 0x00000201 = 513.
			int result = (((m_buffer[m_readposition + 3] << 8 | m_buffer[m_readposition + 2]) << 8 | m_buffer[m_readposition + 1]) << 8 | m_buffer[m_readposition + 0]);
			m_readposition += 4;
			return result;
		}

		public byte GetByte()
		{
			if (m_readposition + 1 > m_writeposition)
			{
				throw new Exception("Not enough bytes left for GetByte()");
			}
			return m_buffer[m_readposition++];
		}

		public int FillBuffer(StreamReader rdr, int nCount)
		{
			// Capacity is checked against Limit before any read starts, so nCount must fit in full
			// even if the stream ends early.
			if (m_writeposition + nCount > m_limit)
			{
				throw new Exception("Not enough bytes left for Read()");
			}
			int total = 0, read = 0;

			while (total < nCount)
			{
				// A fresh event for each pass, so a signal from an earlier read cannot release
				// this wait.
				m_mre = new ManualResetEvent(false);
				IAsyncResult  result = null;
                try
                {
				result = rdr.BaseStream.BeginRead(m_buffer, m_writeposition + total, nCount - total, new AsyncCallback(ReadCallback), null);
                    try
                    {
                        // An interrupt from GallaVanMonitor surfaces here as
                        // ThreadInterruptedException.
                        m_mre.WaitOne();
                    }
                    catch (ThreadInterruptedException e)
                    {
                        rdr.Close();
                        // Set before throwing so that the finally block, which then sees a null
                        // base stream after Close, does not replace the timeout with the
                        // unexpected-termination error.
                        m_bTimeoutOccurred = true;
                        throw new GallaVanTimeOutException("The export process timed out.");
                    }
                }
				finally 
                {
                    try
                    {
                        if (rdr.BaseStream != null)
                        {
                            // EndRead returns the byte count of this pass, which is 0 at end of
                            // stream.
                            read = rdr.BaseStream.EndRead(result);
                            // The read completed, so ReadCallback has set this pass's event.
                            m_mre.Close();
                        }
                        else
                        {
                            if (!m_bTimeoutOccurred)
                                throw new Exception("GallaVan terminated unexpectedly");
                        }
                    }
                    catch (Exception e)
                    {
                        throw e;
                    }
				}
				total += read;
				// A zero-byte read means the helper closed its output: the short count tells the
				// caller.
				if (read == 0)
				{
					break;
				}
			}
			// The write cursor moves only once the loop ends, so a read that throws leaves it
			// unchanged.
			m_writeposition += total;
			return total;
		}

		private void ReadCallback(IAsyncResult ar)
		{
			// Releases the FillBuffer pass that is waiting on the shared m_mre.
			m_mre.Set();
		}

		public void PutByte(byte b)
		{
			if (m_writeposition + 1 > m_limit)
			{
				throw new Exception("Not enough bytes left for PutByte()");
			}
			m_buffer[m_writeposition++] = b;
		}

		public void PutInt(int n)
		{
			if (m_writeposition + 4 > m_limit)
			{
				throw new Exception("Not enough bytes left for PutInt()");
			}
			for (int i = 0; i < 4; i++)
			{
				m_buffer[m_writeposition++] = (byte) (n & 0xFF);
				n >>= 8;
			}
		}

		public bool hasRemaining()
		{
			// Compares against Limit, not the write cursor, so this can be true while Remaining is
			// 0.
			return m_readposition < m_limit;
		}

		public GallaVanByteBuffer(string str)
		{
			// One extra byte holds a trailing zero, and each char keeps only its low 8 bits: "ab"
			// becomes 0x61 0x62 0x00. The write cursor stays at 0, so GetByte throws, but
			// WriteBuffer emits all three bytes.
			Init(str.Length + 1);
			for (int i = 0; i < str.Length; i++)
			{
				m_buffer[i] = (byte) (str[i] & 0xFF);
			}
			m_buffer[str.Length] = 0;
		}
	}

}
