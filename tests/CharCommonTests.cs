/*
 * Exercises the static string helpers of CharCommon one method at a time, each with inline data
 * and no shared state. The cases pin down symbol replacement and trimming, widening of half-width
 * kana, the JIS X 0208 checks with the position where they fail, control-code detection and
 * removal, and the sorting of raw Shift_JIS bytes into character categories.
 */
using SyvoFen.String;
using Xunit;

namespace Tests
{
    // SyvoFen.String: the string checks the import and the frame editor rest on.
    public class CharCommonTests
    {
        [Theory]
        [InlineData("a,b", false, "a，b")]
        [InlineData("\"x'\\", false, "”x’￥")]
        [InlineData("  a  ", false, " a ")]
        [InlineData("　a　", false, "a")]
        [InlineData("a\tb\r\n", false, "a\tb\r\n")]
        [InlineData("a\tb\r\n", true, "ab")]
        [InlineData(" \u0001a", true, "a")]
        public void ConvertVoidChar_ReplacesSymbolsTrimsOneSpaceAndOptionallyDropsControlCodes(string input, bool deleteControlCode, string expected)
        {
            Assert.Equal(expected, CharCommon.ConvertVoidChar(input, deleteControlCode));
        }

        [Fact]
        public void ConvertVoidChar_NullBecomesEmpty()
        {
            // The second argument here is a string rather than a bool, so this goes through a
            // different overload of ConvertVoidChar. That overload also maps null to an empty
            // string.
            Assert.Equal("", CharCommon.ConvertVoidChar(null, ""));
        }

        /// <summary>
        /// A half-width kana followed by a voiced or semi-voiced mark merges into one full-width
        /// character where one exists, as ｶﾞ becomes ガ. Where none exists, as with ｱﾞ and ﾘﾟ, the
        /// mark stays as a separate full-width ゛ or ゜. Kanji, ASCII letters, digits and spaces are
        /// left as they are.
        /// </summary>
        [Theory]
        [InlineData("ｶﾞｷﾞｸﾞ", "ガギグ")]
        [InlineData("ｽｰﾊﾟｰｱﾞｸﾞﾘﾟ", "スーパーア゛グリ゜")]
        [InlineData("株式会社ｻﾝﾌﾟﾙ商事", "株式会社サンプル商事")]
        [InlineData("abc 全角 123", "abc 全角 123")]
        public void KanaHan2Zen_WidensHalfWidthKanaWithVoicedMarks(string input, string expected)
        {
            Assert.Equal(expected, CharCommon.KanaHan2Zen(input));
        }

        /// <summary>
        /// On failure, pos receives the zero-based index of the first character that does not fit:
        /// the kanji at 1, é at 2, U+0001 at 1 and U+FFFD at 2. When every character fits, pos
        /// reads -1.
        /// </summary>
        [Theory]
        [InlineData("山田太郎 ABC ｱｲｳ ①", true, -1)]
        [InlineData("ア丂", false, 1)]
        [InlineData("ab\u00e9", false, 2)]
        [InlineData("a\u0001", false, 1)]
        [InlineData("ok\uFFFD", false, 2)]
        public void IsJISX208ex_ReportsTheFailingPosition(string input, bool expected, int expectedPos)
        {
            int pos = -1;
            Assert.Equal(expected, CharCommon.IsJISX208ex(input, ref pos));
            Assert.Equal(expectedPos, pos);
        }

        /// <summary>
        /// The ex variant rejects U+FFFD, while the plain variant accepts "?".
        /// </summary>
        [Fact]
        public void IsJISX208_LetsReplacementCharacterThroughOnlyInExVariant()
        {
            Assert.False(CharCommon.IsJISX208ex("\uFFFD"));
            Assert.True(CharCommon.IsJISX208("?"));
        }

        /// <summary>
        /// DEL (U+007F) is not counted, so only U+0000 to U+001F make this true.
        /// </summary>
        [Theory]
        [InlineData("a\u0000b", true)]
        [InlineData("a\nb", true)]
        [InlineData("a\u007Fb", false)]
        [InlineData("abc", false)]
        public void HasControlCode_CountsOnly00To1F(string input, bool expected)
        {
            Assert.Equal(expected, CharCommon.HasControlCode(input));
        }

        [Fact]
        public void DeleteNULL_RemovesNulAndLineBreaks()
        {
            // NUL and the CR LF pair are all removed, so "a", NUL, CR LF, "b" becomes "ab".
            Assert.Equal("ab", CharCommon.DeleteNULL("a\u0000\r\nb"));
        }

        /// <summary>
        /// The categories are decided from the bytes: an empty array gives Null, 0x7F counts as a
        /// control character alongside 0x07, 0xB1 is half-width kana, and 0xA0 is NotAsciiChar.
        /// Two-byte codes land in the kanji levels, kana, alphabet, digits, marks, Greek, Cyrillic,
        /// box-drawing, vendor or Windows extensions, or NotJISX208.
        /// </summary>
        [Theory]
        [InlineData(-1, CharCommon.CharacterType.Null)]
        [InlineData(0x07, CharCommon.CharacterType.ControlChar)]
        [InlineData(0x7F, CharCommon.CharacterType.ControlChar)]
        [InlineData(0x41, CharCommon.CharacterType.Ascii)]
        [InlineData(0xB1, CharCommon.CharacterType.HankakuKana)]
        [InlineData(0xA0, CharCommon.CharacterType.NotAsciiChar)]
        [InlineData(0x889F, CharCommon.CharacterType.KanjiType1)]
        [InlineData(0xE040, CharCommon.CharacterType.KanjiType2)]
        [InlineData(0x82A0, CharCommon.CharacterType.Hiragana)]
        [InlineData(0x8341, CharCommon.CharacterType.Katakana)]
        [InlineData(0x8260, CharCommon.CharacterType.Alphabet)]
        [InlineData(0x8250, CharCommon.CharacterType.Number)]
        [InlineData(0x8141, CharCommon.CharacterType.Mark)]
        [InlineData(0x839F, CharCommon.CharacterType.Greek)]
        [InlineData(0x8470, CharCommon.CharacterType.Russian)]
        [InlineData(0x849F, CharCommon.CharacterType.Border)]
        [InlineData(0x8740, CharCommon.CharacterType.VenderOriginal)]
        [InlineData(0xFBFC, CharCommon.CharacterType.WindowsOriginal)]
        [InlineData(0x81AD, CharCommon.CharacterType.NotJISX208)]
        public void CheckJISX208_SortsShiftJisBytesIntoCategories(int code, CharCommon.CharacterType expected)
        {
            // -1 stands for no bytes. A value below 0x100 is one byte, and a larger one is split
            // lead byte first: 0x889F becomes 0x88, 0x9F.
            byte[] bytes = code < 0 ? new byte[0] : code < 0x100 ? new[] { (byte)code } : new[] { (byte)(code >> 8), (byte)code };
            Assert.Equal(expected, CharCommon.CheckJISX208(bytes));
        }
    }
}
