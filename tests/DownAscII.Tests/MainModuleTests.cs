/*
 * Pins MainModule's percent encoding and decoding to fixed strings, covering each branch the
 * assertions show: one-byte and three-byte encodes, and which escapes decoding accepts or leaves.
 */
using WindowsApplication1;
using Xunit;

namespace DownAscII.Tests
{
    public class MainModuleTests
    {
        [Fact]
        public void Url_Encode_PercentEncodesEveryCharacter()
        {
            // Even ASCII letters and the space are escaped.
            Assert.Equal("%E4%B8%AD%E6%96%87%20%61%62", MainModule.Url_Encode("中文 ab"));
        }

        [Fact]
        public void Url_Decode_RestoresEncodedText()
        {
            // Escapes and the plain trailing b decode together, so literal characters pass through
            // untouched.
            Assert.Equal("中文 ab", MainModule.Url_Decode("%E4%B8%AD%E6%96%87%20%61b"));
        }

        [Theory]
        [InlineData("a\tb", "%61%09%62")] // codes 0-127: one byte, two hex digits
        [InlineData("é", "%E0%83%A9")] // codes above 127: three bytes, as Url_Decode reads them
        [InlineData("€", "%E2%82%AC")]
        public void Url_Encode_Branches(string text, string encoded)
        {
            Assert.Equal(encoded, MainModule.Url_Encode(text));
        }

        [Theory]
        [InlineData("a%09b", "a\tb")] // %0-%7: one byte
        [InlineData("%E2%82%AC", "€")] // %E: three UTF-8 bytes
        [InlineData("100%", "100%")] // everything else stays as it stands
        [InlineData("%C3%A9", "%C3%A9")]
        [InlineData("%zz", "%zz")]
        [InlineData("caf%E9 au lait", "caf%E9 au lait")] // %E not followed by two escapes
        public void Url_Decode_Branches(string text, string decoded)
        {
            // Unrecognized escapes, a bare trailing percent, and an %E lead without two following
            // escapes all come back unchanged.
            Assert.Equal(decoded, MainModule.Url_Decode(text));
        }
    }
}
