/*
 * Serializes two protobuf messages to bytes, parses them back, and checks both the recovered
 * fields and their printed text.
 */
using Google.Protobuf;
using Xunit;
using Zenlelia;

namespace GallaVan.Tests
{
	public class ProtocolTests
	{
		[Fact]
		public void ToNativeAndToClientRoundTripAndPrint()
		{
			ToNative toNative = new ToNative { Type = ToNative.Types.Type.Daopendocument, DaOpenDocument = new DAOpenDocument { IoId = 3, FiId = 7 } };
			ToNative nativeBack = ToNative.Parser.ParseFrom(toNative.ToByteArray());
			// Generated protobuf messages compare field by field, so this checks the restored
			// content rather than object identity.
			Assert.Equal(toNative, nativeBack);
			Assert.Contains("DAOPENDOCUMENT", nativeBack.ToString());

			ToClient toClient = new ToClient { Type = ToClient.Types.Type.Imhere, ImHere = new ImHere { ProcessId = 42 } };
			ToClient clientBack = ToClient.Parser.ParseFrom(toClient.ToByteArray());
			Assert.Equal(42, clientBack.ImHere.ProcessId);
			// Protobuf prints messages as JSON with lowerCamelCase field names, so ProcessId shows
			// as "processId".
			Assert.Contains("\"processId\": 42", clientBack.ToString());
		}
	}
}
