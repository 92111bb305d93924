/*
 * Maps the helper's numeric error codes to fixed descriptions. forId accepts any int and builds a
 * new instance each time, falling back to a generic text for codes not in the table. ToString
 * returns only the description, which the helper sends as the Error text of an ErrorResponse.
 */
using System.Collections.Generic;

namespace GallaVan
{
	/// <summary>
	/// An error code that the helper reports in an ErrorResponse, with its description.
	/// </summary>
	public class GallaVanSccErr
	{
		public const int BAD_HANDLE = 1;
		public const int BAD_REQUEST = 2;
		public const int EMPTY_FILE = 3;
		public const int NOT_ARCHIVE = 4;
		public const int NO_SUCH_ITEM = 5;
		public const int BAD_DATA = 6;
		public const int HELPER_EXITING = 65537;

		private static readonly Dictionary<int, string> s_descriptions = new Dictionary<int, string>
		{
			{ BAD_HANDLE, "The handle is not known" },
			{ BAD_REQUEST, "The request is not supported" },
			{ EMPTY_FILE, "The file is empty" },
			{ NOT_ARCHIVE, "The file is not an archive" },
			{ NO_SUCH_ITEM, "No such record or object" },
			{ BAD_DATA, "The data is not valid" },
			{ HELPER_EXITING, "Uncaught exception, the helper is exiting" },
		};

		private readonly int m_id;
		private readonly string m_description;

		/// <summary>
		/// Private, so instances come only from forId. Two calls with the same id give distinct
		/// objects with equal fields.
		/// </summary>
		private GallaVanSccErr(int id, string description)
		{
			m_id = id;
			m_description = description;
		}

		public static GallaVanSccErr forId(int id)
		{
			string description;
			if (!s_descriptions.TryGetValue(id, out description))
			{
				// For example, forId(7) gives id 7 and the description "Unknown error 7".
				description = "Unknown error " + id;
			}
			return new GallaVanSccErr(id, description);
		}

		public int getId()
		{
			return m_id;
		}

		public override string ToString()
		{
			return m_description;
		}
	}
}
