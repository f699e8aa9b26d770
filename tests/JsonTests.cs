/*
 * Checks JSON.JsonDecode on a reply with nested objects and arrays, escapes, literals and a signed
 * exponent number. It also checks that truncated text or text that is not JSON throws.
 */
using System;
using System.Collections;
using Xunit;

namespace SELNERIO.Tests
{
	public class JsonTests
	{
		[Fact]
		public void DecodesObjectsArraysAndValues()
		{
			Hashtable reply = (Hashtable)JSON.JsonDecode(" {\"catalog\": {\"totalNum\": 12, \"tInfo\": [{\"url\": \"\\/share\\/1\", \"ok\": true}, {}, []],"
				+ " \"title\": \"\\u97e9\\u7248 \\\"T\\\"\\\\\\n\", \"on\": false, \"none\": null, \"price\": -1.5e2}} ");
			Hashtable catalog = (Hashtable)reply["catalog"];
			// Numbers decode as double, so 12 is compared through its string form.
			Assert.Equal("12", catalog["totalNum"].ToString());
			ArrayList tInfo = (ArrayList)catalog["tInfo"];
			Assert.Equal(3, tInfo.Count);
			Assert.Equal("/share/1", ((Hashtable)tInfo[0])["url"]);
			Assert.Equal(true, ((Hashtable)tInfo[0])["ok"]);
			Assert.Empty((Hashtable)tInfo[1]);
			Assert.Empty((ArrayList)tInfo[2]);
			Assert.Equal("韩版 \"T\"\\\n", catalog["title"]);
			Assert.Equal(false, catalog["on"]);
			// ContainsKey tells a stored null apart from a missing key; the indexer returns null
			// for both.
			Assert.True(catalog.ContainsKey("none") && catalog["none"] == null);
			Assert.Equal(-150.0, catalog["price"]);
		}
		
		[Theory]
		[InlineData("<html>error</html>")]
		[InlineData("{\"catalog\": {\"totalNum\": 1")]
		[InlineData("{\"title\": \"no end}")]
		public void TextThatIsNotJsonThrows(string text)
		{
			Assert.ThrowsAny<Exception>(() => JSON.JsonDecode(text));
		}
	}
}
