/*
 * Pins the behaviour of StringUtil's substring, character-class, numeric comparison and file
 * checksum helpers.
 */
using System.IO;
using Rendavan.Util;
using Xunit;

public class StringUtilTests
{
	[Fact]
	public void GetSubStringSkipsWhitespaceInCount()
	{
		// Spaces are not counted. The three non-space characters a, b and c are kept, along with
		// the spaces before and between them.
		Assert.Equal("  ab c", StringUtil.GetSubString("  ab cd", 3));
		// Even a count of 0 is expected to return the first character.
		Assert.Equal("a", StringUtil.GetSubString("abc", 0));
	}

	[Fact]
	public void CharacterClasses()
	{
		Assert.True(StringUtil.IsNumeric('7'));
		Assert.False(StringUtil.IsNumeric('a'));
		Assert.True(StringUtil.IsNumeric("0123"));
		Assert.False(StringUtil.IsNumeric("12a"));
		Assert.True(StringUtil.IsAlphabetic('Z'));
		Assert.False(StringUtil.IsAlphabetic('5'));
		Assert.True(StringUtil.IsAlphabetic("abcXYZ"));
		Assert.False(StringUtil.IsAlphabetic("ab c"));
		Assert.True(StringUtil.IsAlphaNumeric('q'));
		Assert.True(StringUtil.IsAlphaNumeric('3'));
		Assert.False(StringUtil.IsAlphaNumeric('-'));
	}

	[Fact]
	public void CompareAsNumeric()
	{
		Assert.Equal(0, StringUtil.CompareAsNumeric("007", "7"));
		// Compared as numbers, 10 beats 9, although as text "0010" would sort first.
		Assert.Equal(1, StringUtil.CompareAsNumeric("0010", "9"));
		// Thirteen- and fourteen-digit values lie beyond int range yet still compare by value.
		Assert.Equal(-1, StringUtil.CompareAsNumeric("1234567890123", "1234567890124"));
		Assert.Equal(0, StringUtil.CompareAsNumeric("98765432109876", "98765432109876"));
	}

	[Fact]
	public void CheckFileCRC()
	{
		string path = Path.GetTempFileName();
		File.WriteAllText(path, "123456789");
		try
		{
			// Lowercase hex is expected to match, and a missing file to give false rather than
			// throw.
			Assert.True(StringUtil.CheckFileCRC(path, "cbf43926"));
			Assert.False(StringUtil.CheckFileCRC(path, "cbf43927"));
			Assert.False(StringUtil.CheckFileCRC(path + ".missing", "cbf43926"));
		}
		finally
		{
			File.Delete(path);
		}
	}
}
