/*
 * Checks the small helpers: the lookup from language names to codes, MD5 hex digests, and the JSON
 * extension methods on strings, Hashtable and Dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Xunit;

public class UtilityTests {
	[Fact]
	public void UtilitiesWork() {
		Assert.Equal("fr", LangCodeMap.GetCode("French"));
		// The digest is written as upper-case hex.
		Assert.Equal("900150983CD24FB0D6963F7D28E17F72", MCryptUtil.Md5("abc"));
		Hashtable table = new Hashtable();
		table["simple"] = "string";
		table["n"] = 2;
		Hashtable back = table.toJson().hashtableFromJson();
		Assert.Equal("string", back["simple"]);
		// Numbers come back from JSON as doubles, so 2 returns as 2.0.
		Assert.Equal(2.0, back["n"]);
		Assert.Equal("{\"k\":\"v\"}", new Dictionary<string, string> { { "k", "v" } }.toJson());
		ArrayList list = "[1, \"a\", true, null, {\"x\": [] }]".arrayListFromJson();
		Assert.Equal(new object[] { 1.0, "a", true, null }, list.GetRange(0, 4).ToArray());
		// Nested objects and arrays come back as Hashtable and ArrayList.
		Assert.IsType<ArrayList>(((Hashtable) list[4])["x"]);
	}

	[Fact]
	public void LookupsMissAndJsonOfAnotherShapeGivesNull() {
		Assert.Null(LangCodeMap.GetCode("english"));
		// Lower-case "english" gives null, while "Unknown" gives en. A null name throws.
		Assert.Equal("en", LangCodeMap.GetCode("Unknown"));
		Assert.Throws<ArgumentNullException>(() => LangCodeMap.GetCode(null));
		// "?" and "é" must hash differently, so non-ASCII text is not turned into "?" before
		// hashing.
		Assert.NotEqual(MCryptUtil.Md5("?"), MCryptUtil.Md5("é"));
		// JSON of the wrong shape, broken JSON and a null string each give null rather than
		// throwing.
		Assert.Null("{\"a\": 1}".arrayListFromJson());
		Assert.Null("[1]".hashtableFromJson());
		Assert.Null("{not json".hashtableFromJson());
		Assert.Null(((string) null).hashtableFromJson());
	}
}
