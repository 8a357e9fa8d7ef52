/*
 * Checks that EncodeTools output differs from its input, decodes back exactly, and doubles quotes
 * only on request.
 */
using Daldara.BizPeri.Common.Utility;
using Xunit;

public class EncodeToolsTests
{
    [Fact]
    public void EncodedStringDecodesBack()
    {
        // The input mixes an apostrophe, Chinese characters and digits, so the round trip covers
        // quotes and non-ASCII text.
        string input = "Admin's 密码 2026";
        string encoded = EncodeTools.EncodeString(input, false);

        Assert.NotEqual(input, encoded);
        Assert.Equal(input, EncodeTools.DecodeString(encoded));
        // TranslatePwd must decode the same text as DecodeString.
        Assert.Equal(input, EncodeTools.TranslatePwd(encoded));
    }

    [Fact]
    public void ReplaceSingleQuotesDoublesTheQuotesOfTheOutput()
    {
        // 'B' is 66, written "266"; the digit 6 is encoded as a quote.
        Assert.Equal("#''", EncodeTools.EncodeString("B", false));
        // With true, each quote of "#''" is doubled, giving "#''''".
        Assert.Equal("#''''", EncodeTools.EncodeString("B", true));
        Assert.Equal("", EncodeTools.EncodeString("", true));
        Assert.Equal("", EncodeTools.DecodeString(""));
    }
}
