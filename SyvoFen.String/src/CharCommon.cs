/*
 * Normalizes Japanese text and checks it against Shift_JIS and JIS X 0208. The ConvertVoidChar
 * overloads all lead to the four-argument form, which swaps commas, quotes and backslashes for
 * full-width forms, trims one edge space of each width, and can strip control codes through
 * DeleteNULL. KanaHan2Zen finds runs of half-width katakana and hands each run to ToWide, which
 * converts the run through VbStrConv and back to decide whether it can be widened in one piece or
 * must go character by character. IsJISX208ex and IsJISX208 encode each character and use
 * CheckJISX208's byte ranges to report the first character whose CharacterType is rejected. Every
 * member is static and no state is shared.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace SyvoFen.String
{
	public class CharCommon
	{
		/// <summary>
		/// No instance state exists, so a CharCommon object is never needed to call the static
		/// members.
		/// </summary>
		public CharCommon()
		{

		}

		public static string ConvertVoidChar(string myString)
		{
			// Both arguments are the same string, so a null myString reaches the regex steps
			// unchanged and Regex.Replace throws ArgumentNullException.
			return ConvertVoidChar(myString, myString);
		}

		public static string ConvertVoidChar(string myString, bool deleteControlCode)
		{
			return ConvertVoidChar(myString, myString, deleteControlCode);
		}

		public static string ConvertVoidChar(string myString, string originalString)
		{
			return ConvertVoidChar(myString, originalString, false);
		}

		public static string ConvertVoidChar(string myString, string originalString, bool deleteControlCode)
		{
			// Copying through a StringBuilder turns a null myString into an empty string, because
			// Append(null) adds nothing; this happens only when originalString is non-null.
			if (originalString != null) {
				StringBuilder sb = new StringBuilder();
				sb.Append(myString);
				myString = sb.ToString();
			}

			//「,」を「，」に変換
			myString = Regex.Replace(myString, @",", @"，");
			//「"」を「”」に変換
			myString = Regex.Replace(myString, @"""", Strings.Chr(33128).ToString());
			//「'」を「’」に変換
			myString = Regex.Replace(myString, @"'", @"’");
			//「\」を「￥」に変換
			myString = Regex.Replace(myString, @"\\", @"￥");
			//「 」を「」に変換
			myString = Regex.Replace(myString, @"^ ", @"");
			// Each anchored pattern removes at most one space, so "  a  " becomes " a "; without
			// RegexOptions.Multiline, ^ and $ refer to the whole string, and $ also matches just
			// before a final newline.
			myString = Regex.Replace(myString, @" $", @"");
			//「　」を「」に変換
			myString = Regex.Replace(myString, @"^　", @"");
			myString = Regex.Replace(myString, @"　$", @"");
			// This runs after the replacements and removes every character from 0x00 to 0x1F,
			// including tab, CR and LF.
			if (deleteControlCode)
				myString = DeleteNULL(myString);
			return myString;
		}

		public static bool HasControlCode(string str)
		{
			// The two patterns together cover 0x00 to 0x1F, and DEL (0x7F) is not counted; the
			// non-short-circuit | runs both matches even when the first succeeds.
			return Regex.Match(str, @"([\x01-\x1F]+)", RegexOptions.Compiled).Groups[1].Success 
				| Regex.Match(str, @"([\x00]+)", RegexOptions.Compiled).Groups[1].Success;
		}

		public static string DeleteNULL(string str)
		{
			// Removes every run of 0x00 to 0x1F characters, not only NUL, so line breaks and tabs
			// disappear too.
			return Regex.Replace(str, @"[\x00-\x1F]+", "", RegexOptions.Compiled);
		}

		public static string KanaHan2Zen(string myString)
		{
			StringBuilder sb = new StringBuilder();
			string before;
			StringBuilder runSb;

			before = "";
			runSb = new StringBuilder();

			// The bracket range in the Like pattern spans the half-width katakana block under a
			// binary comparison; input without any of them is returned as is.
			if (LikeOperator.LikeString(myString, "*[｡-ﾟ]*", CompareMethod.Binary)) {
				for (int i = 0; i < myString.Length; i++) {
					before = myString[i].ToString();
					var chr = Strings.Asc(before);
					// Strings.Asc gives the ANSI code, and 161 to 223 is the range CheckJISX208
					// also calls HankakuKana; consecutive codes gather in runSb so a kana and its
					// following voiced mark reach ToWide together, as with ｶﾞ.
					if (161 <= chr && chr <= 223) {
						runSb.Append(before);
					}
					else {
						// A character outside the range first flushes the pending run, which keeps
						// the output in input order.
						if (0 < runSb.Length) {
							sb.Append(ToWide(runSb.ToString()));
							runSb = new StringBuilder();
						}
						sb.Append(before);
					}
				}

				// Flushes a run that reaches the end of the string.
				if (0 < runSb.Length) {
					sb.Append(ToWide(runSb.ToString()));
				}
			}
			else {
				return myString;
			}

			return sb.ToString();
		}
		
		private static string ToWide(string before)
		{
			// This is a round trip through Wide and back to Narrow. If the result equals the
			// input, the whole run can be converted at once. A mark that cannot join the kana
			// before it may come out as a combining mark (U+3099, U+309A), which Shift_JIS does
			// not hold; it is made a mismatch, so the loop below writes it as ゛ or ゜.
			string after = Strings.StrConv(before, VbStrConv.Wide).Replace('\u3099', '\u309B').Replace('\u309A', '\u309C');
			string hankaku = Strings.StrConv(after, VbStrConv.Narrow);
			// On a mismatch the run is walked position by position: characters that survived the
			// round trip collect in runSb and are widened together, and each differing character
			// is handled alone.
			if (before != hankaku) {
				int i;
				StringBuilder runSb;
				runSb = new StringBuilder();
				StringBuilder sb = new StringBuilder();
				for (i = 0; i < before.Length; i++) {
					if (before[i] == hankaku[i]) {
						runSb.Append(before[i]);
					}
					else {
						if (0 < runSb.Length)
							sb.Append(Strings.StrConv(runSb.ToString(), VbStrConv.Wide));
						// A half-width voiced or semi-voiced mark that did not survive the round
						// trip is written as the standalone full-width mark.
						if (before[i] == 65438)
							//濁点
							sb.Append("゛");
						else if (before[i] == 65439)
							//半濁点
							sb.Append("゜");
						else {
							Console.WriteLine("");
							sb.Append(Strings.StrConv(before[i].ToString(), VbStrConv.Wide));
							// Inserting before[i] shifts the rest of hankaku right by one, so
							// before[i+1] is next compared with the character hankaku held at i;
							// the two marks above cause no insertion.
							hankaku = hankaku.Insert(i, before[i].ToString());
						}

						// The pending run was already written, so it restarts empty after the
						// mismatched character.
						runSb = new StringBuilder();
					}
				}

				if (0 < runSb.Length)
					sb.Append(Strings.StrConv(runSb.ToString(), VbStrConv.Wide));

				return sb.ToString();
			}
			else {
				return after;
			}
		}

		public static bool IsJISX208ex(string str)
		{
			int pos = -1;
			// pos is discarded here; it keeps -1 when the string passes.
			return IsJISX208ex(str, ref pos);
		}

		public static bool IsJISX208ex(string str, ref int pos)
		{
			bool val;
			// A U+FFFD replacement character fails the check at once, and pos receives its first
			// index.
			if (-1 < str.IndexOf("�", StringComparison.Ordinal))
			{
				val = false;
				pos = str.IndexOf("�", StringComparison.Ordinal);
			}
			else
			{
				val = IsJISX208(str, ref pos);
			}
			return val;
		}

		public static bool IsJISX208(string str)
		{
			int pos = -1;
			return IsJISX208(str, ref pos);
		}

		public static bool IsJISX208(string str, ref int pos)
		{
			try
			{
				// Each UTF-16 code unit is tested alone, so a character outside the BMP is
				// examined as two separate halves; an empty string passes.
				for (int i = 0; i < str.Length; i++)
				{
					CharCommon.CharacterType res;
					byte[] jisBytes = Encoding.GetEncoding("Shift_JIS").GetBytes(str.Substring(i, 1));
					byte[] unicodeBytes = Encoding.UTF8.GetBytes(str.Substring(i, 1));
					// A '?' from Shift_JIS together with three or more UTF-8 bytes means the
					// character had no Shift_JIS form. Byte counts other than 1 and 2 go to
					// CheckJISX208, so ｱ (1 and 3) becomes HankakuKana and a literal '?' (1 and 1)
					// becomes Ascii. One Shift_JIS byte with two UTF-8 bytes (U+0080 to U+07FF) is
					// rejected.
					if (jisBytes[0] == '?' & unicodeBytes.Length > 2)
					{
						res = CharCommon.CharacterType.NotJISX208;
					}
					else if (jisBytes.Length != 1 | unicodeBytes.Length != 2)
					{
						res = CheckJISX208(jisBytes);
					}
					else
					{
						res = CharCommon.CharacterType.NotJISX208;
					}
					// pos is set only on failure and otherwise keeps the caller's value.
					if (res == CharCommon.CharacterType.ControlChar || res == CharCommon.CharacterType.NotAsciiChar || res == CharCommon.CharacterType.KanjiOthers || res == CharCommon.CharacterType.NotJISX208)
					{
						pos = i;
						return false;
					}
				}
			}
			catch (Exception)
			{
				// Any exception, such as the Shift_JIS encoding being unavailable, yields false
				// with pos left unchanged.
				return false;
			}
			return true;
		}

		/// <summary>
		/// 文字がJIS X 0208の何に該当するかを調べる
		/// </summary>
		public static CharCommon.CharacterType CheckJISX208(Byte[] chars)
		{
			CharCommon.CharacterType res;
			switch (chars.Length) {
				case 0:
					//空文字
					res = CharCommon.CharacterType.Null;
					break;
				case 1:
					// 127 is DEL; 128 to 160 and 224 to 255 fall through to NotAsciiChar.
					if (((0 <= chars[0] && chars[0] <= 31) || chars[0] == 127))
						//半角制御文字の場合
						res = CharCommon.CharacterType.ControlChar;
					else if ((32 <= chars[0] && chars[0] <= 126))
						//半角ASCII文字（すべてJIS X 0208に定義あり）
						res = CharCommon.CharacterType.Ascii;
					else if ((161 <= chars[0] && chars[0] <= 223))
						//半角カタカナ
						res = CharCommon.CharacterType.HankakuKana;
					else
						//ここに入ることはまずないはず
						res = CharCommon.CharacterType.NotAsciiChar;
					break;
				// Lead and trail bytes form one code: 0x88 0x9F gives 0x889F, the first value of
				// the KanjiType1 range.
				case 2:
					//全角文字は2バイトで判断
					int val = chars[0] * 256 + chars[1];
					if ((0x889F <= val && val <= 0x9872))
						//第一水準漢字
						res = CharCommon.CharacterType.KanjiType1;
					else if ((0x989F <= val && val <= 0x9FFC) || (0xE040 <= val && val <= 0xEAA4))
						//第二水準漢字
						res = CharCommon.CharacterType.KanjiType2;
					else if ((0x829F <= val && val <= 0x82F1))
						//ひらがな
						res = CharCommon.CharacterType.Hiragana;
					else if ((0x8340 <= val && val <= 0x8396))
						//カタカナ
						res = CharCommon.CharacterType.Katakana;
					else if ((0x8260 <= val && val <= 0x8279) || (0x8281 <= val && val <= 0x829A))
						//英字
						res = CharCommon.CharacterType.Alphabet;
					else if ((0x824F <= val && val <= 0x8258))
						//数字
						res = CharCommon.CharacterType.Number;
					else if ((0x8140 <= val && val <= 0x81AC) || (0x81B8 <= val && val <= 0x81BF) || (0x81C8 <= val && val <= 0x81CE) || (0x81DA <= val && val <= 0x81E8) || (0x81F0 <= val && val <= 0x81F7) || val == 0x81FC)
						//記号
						res = CharCommon.CharacterType.Mark;
					else if ((0x839F <= val && val <= 0x83B6) || (0x83BF <= val && val <= 0x83D6))
						//ギリシア文字
						res = CharCommon.CharacterType.Greek;
					else if ((0x8440 <= val && val <= 0x8460) || (0x8470 <= val && val <= 0x8491))
						//キリル文字
						res = CharCommon.CharacterType.Russian;
					else if ((0x849F <= val && val <= 0x84BE))
						//罫線
						res = CharCommon.CharacterType.Border;
					else if ((0x8740 <= val && val <= 0x879C) || (0xED40 <= val && val <= 0xEDFC) || (0xEE40 <= val && val <= 0xEEFC))
						//ベンダー拡張1
						res = CharCommon.CharacterType.VenderOriginal;
					else if ((0xFA40 <= val && val <= 0xFAFC) || (0xFB40 <= val && val <= 0xFBFC) || (0xFC40 <= val && val <= 0xFC4B))
						//ベンダー拡張2
						res = CharCommon.CharacterType.WindowsOriginal;
					else
						res = CharCommon.CharacterType.NotJISX208;
					break;
				default:
					//結果が3バイト以上になることはないはずだが念のため
					res = CharCommon.CharacterType.NotJISX208;
					break;
			}
			return res;
		}

		/// <summary>
		/// IsJISX208 rejects only ControlChar, NotAsciiChar, KanjiOthers and NotJISX208, so codes
		/// in the VenderOriginal and WindowsOriginal ranges count as acceptable.
		/// </summary>
		public enum CharacterType : int
		{
			Null = 0,
			Ascii = 1,
			Hiragana = 2,
			Katakana = 3,
			KanjiType1 = 4,
			KanjiType2 = 5,
			KanjiOthers = 6,
			Alphabet = 7,
			Number = 8,
			Mark = 9,
			Greek = 10,
			Russian = 11,
			Border = 12,
			VenderOriginal = 13,
			WindowsOriginal = 14,
			NotJISX208 = 15,
			ControlChar = 16,
			HankakuKana = 17,
			NotAsciiChar = 18,
		}
	}
}
