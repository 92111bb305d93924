using System.IO;

namespace GallaVan
{
	/// <summary>
	/// Source or sink that the helper reads and writes through the library by its ioId.
	/// </summary>
	public interface BasicIO
	{
		bool canRead();

		/// <summary>
		/// The file behind this object, or null when there is none.
		/// </summary>
		FileInfo getUnderlyingFile();

		/// <summary>
		/// The name reported to the helper when there is no underlying file, or null.
		/// </summary>
		string getUnderlyingFileName();

		/// <summary>
		/// Opens the object for writing from its start, dropping what it held.
		/// </summary>
		void open();

		void close();

		/// <summary>
		/// Reads from position into the buffer's array, up to its Limit, and returns the count read.
		/// </summary>
		int readAt(long position, GallaVanByteBuffer buffer);

		/// <summary>
		/// Writes the buffer's remaining bytes at position.
		/// </summary>
		void writeAt(long position, GallaVanByteBuffer buffer);

		long getSize();
	}
}
