/*
 * Static helpers for preparing FAX destinations: limits and number-format permissions read from
 * application settings on every call, normalizing FAX numbers and names, and working out STATUS
 * flags for why a destination cannot be sent. The flag overloads all funnel into
 * getErrorReasonValue(ref fax, ref str, ...), which both validates and rewrites the name in place;
 * getErrorReasonString turns those flags into display text. The rest finds or creates the work
 * folder, lists and deletes leftover address files, and checks whether the sending program is
 * running.
 */
namespace alleTia
{
	using System;
	using System.Collections.Generic;
	using System.Configuration;
	using System.Drawing.Printing;
	using System.IO;
	using System.Resources;
	using System.Runtime.InteropServices;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Web;
	using System.Windows.Forms;
	using BizDraw;
	using BizDraw.Core;
	using AtesakiDb;
	using SyvoFen.String;
	using Microsoft.VisualBasic;

	/// <summary>
	/// 定義とコモンメソッド
	/// </summary>
	public static class common
	{
		/// <summary>
		/// FAX番号 最小長
		/// </summary>
		private const int FAX_MIN_LENGTH = 9;

		/// <summary>
		/// FAX番号 最大長
		/// </summary>
		private const int FAX_MAX_LENGTH = 11;

		/// <summary>
		/// 国際FAX番号 最大長
		/// </summary>
		private const int FAX_INTERNATIONAL_MAX_LENGTH = 18;

		/// <summary>
		/// 文字列最大長
		/// </summary>
		private const int STRING_MAX_LENGTH = 128;

		/// <summary>
		/// 名前最大長
		/// </summary>
		private const int NAME_MAX_LENGTH = 64;

		/// <summary>
		/// 差し込み文字列最大長
		/// </summary>
		private const int SASHIKOMI_MAX_LENGTH = 255;

		/// <summary>
		/// 読み込み行数の上限と下限
		/// </summary>
		private const int MAX_READABLE_ROW = 60000;
		private const int MIN_READABLE_ROW = 100;

		/// <summary>
		/// データベースに格納するサイズ上限
		/// </summary>
		public const int DB_MAX_LENGTH = 512;

		/// <summary>
		/// 差し込みデータ上限
		/// </summary>
		public static int DataRowMax()
		{
			int ans;
			// A parsable setting is clamped to 100..60000, so "50" gives 100 and "80000" gives
			// 60000; a missing or non-numeric value gives 60000.
			if (int.TryParse(ConfigurationManager.AppSettings["DataRows_max"], out ans))
			{
				ans = Math.Max(MIN_READABLE_ROW, Math.Min(ans, MAX_READABLE_ROW));
			}
			else
			{
				ans = MAX_READABLE_ROW;
			}
			return ans;
		}

		public static int AllowNullRows()
		{
			return 50;
		}

		/// <summary>
		/// ベースフォルダ
		/// </summary>
		public const string FOLDER_NAME = "BizFAX";

		/// <summary>
		/// 送信プログラム
		/// </summary>
		public const string MAIL2FAX = "iFAXm2f.exe";

		/// <summary>
		/// Webサービス案内ページ
		/// </summary>
		public const string WEB_SERVICE_INFO_URL = "http://www.faxinfo.example/bizfax/smart/data/function_other.html";

		/// <summary>
		/// 配送照会ページ
		/// </summary>
		public const string HAISO_URL = "https://webservice.example/jweb/haiso/DINQapp.ToMainMenuServlet";

		/// <summary>
		/// 利用照会ページ
		/// </summary>
		public const string RIYO_URL = "https://webservice.example/jweb/riyo/UINQapp.ToMainMenuServlet";

		/// <summary>
		/// 配送照会案内ページ
		/// </summary>
		public const string HAISO_INFO_URL = "http://www.faxinfo.example/bizfax/smart/data/function_other_webservice03.html";

		/// <summary>
		/// 利用照会案内ページ
		/// </summary>
		public const string RIYO_INFO_URL = "http://www.faxinfo.example/bizfax/smart/data/function_other_webservice04.html";

		/// <summary>
		/// 抽出条件のつなぎ（ConditionStruct.AndOr の値、cmbAndOr の項目順）
		/// </summary>
		public static class CONDITION_AND_OR_VALUE
		{
			/// <summary>
			/// つなぎなし（この条件で終わり）
			/// </summary>
			public const int IS_ONLY = 0;

			/// <summary>
			/// かつ
			/// </summary>
			public const int IS_AND = 1;
		}

		/// <summary>
		/// 宛先行の状態（t_row.status のビット）
		/// </summary>
		public enum DataRowStatus
		{
			/// <summary>
			/// 正常
			/// </summary>
			正常 = 0,

			/// <summary>
			/// FAX番号の重複（STATUS.FAX番号重複）
			/// </summary>
			重複 = 64,

			/// <summary>
			/// FAX番号＋項目１の重複（STATUS.UnknownError、「重複データ」）
			/// </summary>
			条件に合わない = 128
		}

		/// <summary>
		/// 重複の扱い（cmbDupeCondition の項目順）
		/// </summary>
		public enum DataOverlayMode
		{
			/// <summary>
			/// 重複していても除外しない
			/// </summary>
			重複を探さずにすべて上書きする = 0,

			/// <summary>
			/// FAX番号重複データを除外（読み込みでは項目１も同じ行を先に「重複データ」にしてから、残りを FAX番号だけで調べる）
			/// </summary>
			ファックス番号が同じ行を重複とみなす = 1,

			/// <summary>
			/// FAX＋ヘッダー文字の重複データを除外（ヘッダー文字の列が無ければ FAX番号だけで調べる）
			/// </summary>
			ファックス番号と項目１が同じ行を重複とみなす = 2
		}

		/// <summary>
		/// 許可されている局番フォーマット
		/// </summary>
		public static string[] AllowKyokuban()
		{
			try
			{
				// A missing or empty setting returns null, which getErrorReasonValue treats as no
				// special prefixes allowed; the catch also maps any read failure to null.
				if (ConfigurationManager.AppSettings["AllowKyokuban"] == null || ConfigurationManager.AppSettings["AllowKyokuban"] == "")
				{
					return null;
				}
				// A value such as "0120,0800" becomes {"0120","0800"}; each entry is a regex
				// alternative for IsValidKyokuban, and empty pieces from doubled commas are
				// dropped.
				return ConfigurationManager.AppSettings["AllowKyokuban"].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// 国際番号を許可するか
		/// </summary>
		public static bool AllowInternational()
		{
			if (ConfigurationManager.AppSettings["AllowInternational"] == null)
			{
				return false;
			}
			// Any non-empty value turns international numbers on, including text such as "0" or
			// "false".
			return ConfigurationManager.AppSettings["AllowInternational"] != "";
		}

		/// <summary>
		/// FAX番号を修正
		/// </summary>
		/// 半角に統一し、数字・「-」「(」「)」以外を取り除く
		/// <param name="fax">FAX番号</param>
		public static bool convertFaxOrg(ref string fax)
		{
			int bytePosition;
			int length;
			bytePosition = 0;
			// MidB is given start 0 and length 255 by reference, and is only reached when the
			// cleaned number is longer than 255 characters.
			length = SASHIKOMI_MAX_LENGTH;

			// 半角に統一
			fax = Strings.StrConv(fax, VbStrConv.Narrow, 1041);
			// 半角の数字・「-」「(」「)」のみ残す
			fax = Regex.Replace(
				fax,
				"[^0-9-\\(\\)]+",
				"",
				RegexOptions.Singleline
			);
			// 余分な文字列は切る
			if (SASHIKOMI_MAX_LENGTH < fax.Length)
			{
				fax = BizDraw.Core.Common.MidB(fax, ref bytePosition, ref length);
			}
			// NULL文字を削除
			fax = CharCommon.DeleteNULL(fax);

			// Always returns false, whatever the input contained.
			return false;
		}

		/// <summary>
		/// FAX番号修正
		/// </summary>
		/// 半角に統一
		/// 「（」→「(」
		/// 「－（全角マイナス記号）」→「-（半角マイナス記号）」
		/// <param name="fax">FAX番号</param>
		public static bool convertFax(ref string fax)
		{
			int i, bytePosition, length;

			bytePosition = 0;
			length = SASHIKOMI_MAX_LENGTH;
			// Full-width and ASCII digits are both contiguous ranges, so adding i maps '０'+i to
			// '0'+i; for example, '３' becomes '3'.
			for (i = 0; i < 10; i++)
			{
				fax = fax.Replace((char)('０' + i), (char)('0' + i));
			}
			fax = fax.Replace('（', '(');
			fax = fax.Replace('）', ')');
			fax = fax.Replace('－', '-');
			// Ideographic spaces, ASCII spaces, two dash variants and CR/LF pairs are removed
			// outright, while full-width minus and brackets were converted above.
			fax = fax.Replace("\u3000", "");
			fax = fax.Replace(" ", "");
			fax = fax.Replace("―", "");
			fax = fax.Replace("‐", "");
			fax = fax.Replace(Environment.NewLine, "");
			fax = CharCommon.ConvertVoidChar(fax, false);
			if (SASHIKOMI_MAX_LENGTH < fax.Length)
			{
				fax = BizDraw.Core.Common.MidB(fax, ref bytePosition, ref length);
			}

			// Unlike convertFaxOrg, this reports through its result whether control codes remain
			// after the conversion.
			return CharCommon.HasControlCode(fax);
		}


		/// <summary>
		/// 会社名入力文字入替え
		/// </summary>
		public static bool convertName(List<string> strs, int index)
		{
			int bytePosition = 0;
			// Converts half-width kana to full width before the void-character pass, then cuts
			// anything longer than DB_MAX_LENGTH (512) characters with MidB; the result is always
			// false.
			strs[index] = CharCommon.ConvertVoidChar(CharCommon.KanaHan2Zen(strs[index]), true);

			int len = DB_MAX_LENGTH;
			if (DB_MAX_LENGTH < strs[index].Length)
			{
				strs[index] = BizDraw.Core.Common.MidB(strs[index], ref bytePosition, ref len);
			}
			return false;
		}

		/// <summary>
		/// 文字列中の無効文字変換（半角→全角、JIS範囲外→'?'）
		/// </summary>
		/// <remarks>
		/// 渡された引数のオブジェクトを直接書き換えます。
		/// 制御文字が含まれていた場合は戻り値で返します。
		/// </remarks>
		/// <param name="strs">要素中に文字列を含む参照型</param>
		/// <param name="index">文字列を格納した要素の添え字</param>
		/// <param name="ReplaceQuestion">文字化け判定により、'?'に置換えるか</param>
		/// <returns>制御文字が含まれていた場合はtrue、それ以外はfalse</returns>
		public static bool convertName(List<string> strs, int index, bool ReplaceQuestion)
		{
			bool ans;
			// A list element cannot be passed by ref, so it is copied out, converted, and written
			// back.
			string buf = strs[index];
			ans = convertName(ref buf, ReplaceQuestion);
			strs[index] = buf;
			return ans;
		}

		/// <summary>
		/// 文字列中の無効文字変換（半角→全角、JIS範囲外→'?'）
		/// </summary>
		/// <remarks>
		/// 渡された引数のオブジェクトを直接書き換えます。
		/// 制御文字が含まれていた場合は戻り値で返します。
		/// </remarks>
		/// <param name="str">文字列</param>
		/// <param name="ReplaceQuestion">文字化け判定により、'?'に置換えるか</param>
		/// <returns>制御文字が含まれていた場合はtrue、それ以外はfalse</returns>
		public static bool convertName(ref string str, bool ReplaceQuestion)
		{
			int bytePosition = 0;
			int length = DB_MAX_LENGTH;

			str = CharCommon.ConvertVoidChar(CharCommon.KanaHan2Zen(str), str);
			if (DB_MAX_LENGTH < str.Length)
			{
				str = BizDraw.Core.Common.MidB(str, ref bytePosition, ref length);
			}
			// Only control codes are reported; truncation to 512 characters happens silently.
			return CharCommon.HasControlCode(str);

		}

		/// <summary>
		/// ご指定の連絡先に送信されない理由(フラグ)を判定(FAX番号)
		/// </summary>
		/// <param name="fax">ご指定の連絡先FAX</param>
		/// <param name="Allow0x0">2桁の市外局番を許可するか</param>
		/// <returns>理由</returns>
		public static STATUS getErrorReasonValueFax(ref string fax, bool Allow0x0)
		{
			string str = "";
			return getErrorReasonValue(ref fax, ref str, true, Allow0x0);
		}

		/// <summary>
		/// ご指定の連絡先に送信されない理由(フラグ)を判定
		/// </summary>
		/// <param name="str">宛名</param>
		/// <returns>理由</returns>
		public static STATUS getErrorReasonValueString(ref string str, bool IsNormal)
		{
			string fax = "0312345678";

			// 送信されない理由(フラグ)を判定
			return getErrorReasonValue(ref fax, ref str, IsNormal, true);
		}

		/// <summary>
		/// ご指定の連絡先に送信されない理由(フラグ)を判定
		/// </summary>
		/// <param name="fax">ご指定の連絡先FAX</param>
		/// <param name="str">宛名</param>
		/// <param name="Allow0x0">2桁の市外局番を許可するか</param>
		/// <returns>ご指定の連絡先に送信されない理由(フラグ)</returns>
		public static STATUS getErrorReasonValue(ref string fax, ref string str, bool IsNormal, bool Allow0x0)
		{
			// Flags start clear and are chosen from the number stripped of '(', ')' and '-'. At
			// most one FAX-number flag is set, and the name flags are ORed on after it.
			STATUS ans = STATUS.エラーなし;
			string buf = null;

			// ハイフン、カッコを取り除く
			buf = Regex.Replace(fax, @"[\(\)\-]", "");

			// 番号なし
			if (buf.Length == 0)
			{
				// An input of only separators, such as "()-", also ends up here.
				ans = STATUS.FAX番号なし;
			}
			else
			{
				// Checks run in order: leading 0, at least 10 digits, digits only, special prefix,
				// then length. "03-1234-5678" strips to 10 digits with an ordinary prefix and
				// passes, while "031234567" has 9 digits and is too short.
				if (buf.Substring(0, 1) != "0")
				{
					// 0から始まっていない
					ans = STATUS.Oから始まらないFAX番号;
				}
				else if (buf.Length <= FAX_MIN_LENGTH)
				{
					// 番号9桁以下
					ans = STATUS.FAX番号桁数不足;
				}
				else if (Regex.Replace(buf, @"[0-9]+", "") != "")
				{
					// 数字以外を使っている
					ans = STATUS.無効なFAX番号;
				}
				else if (Regex.Match(buf, @"^(00|01[1-9]0|0570|0750|0990|0[1-9]0)").Groups[1].Success)
				{
					// 特別な局番で始まる番号は、許可されている場合のみ桁数を確認する
					if (AllowInternational() && Regex.Match(buf, "^010").Success)
					{
						// 国際専用
						if (FAX_INTERNATIONAL_MAX_LENGTH < buf.Length)
						{
							// 一応18ケタまで
							ans = STATUS.FAX番号桁数過剰;
						}
						else if (buf.Length < FAX_MAX_LENGTH)
						{
							// 11桁未満ならエラー
							ans = STATUS.FAX番号桁数不足;
						}
					}
					else if (AllowKyokuban() != null && IsValidKyokuban(buf, AllowKyokuban()))
					{
						// Example "09012345678": it matches 0[1-9]0, so with a matching
						// AllowKyokuban entry it is not over 11 digits, is not in the short
						// special list, and matches 0[1-9]0[1-9] with exactly 11 digits, so no
						// flag is set. Without the setting it is flagged invalid.
						if (FAX_MAX_LENGTH < buf.Length)
						{
							// 長すぎる
							ans = STATUS.FAX番号桁数過剰;
						}
						else if ((IsValidKyokuban(buf, new string[] { "00", "01[1-9]0", "0570", "0750", "0990" }) && FAX_MAX_LENGTH <= buf.Length))
						{
							// Prefixes such as 0570 or 0120 must have fewer than 11 digits here,
							// while the 0[1-9]0[1-9] case below needs exactly 11.
							ans = STATUS.FAX番号桁数過剰;
						}
						else if (IsValidKyokuban(buf, new string[] { "0[1-9]0[1-9]" }) && buf.Length < FAX_MAX_LENGTH)
						{
							ans = STATUS.FAX番号桁数不足;
						}
					}
					else
					{
						// A special prefix that is neither an enabled international 010 number nor
						// covered by AllowKyokuban is rejected.
						ans = STATUS.無効なFAX番号;
					}
				}
				else if (FAX_MAX_LENGTH <= buf.Length)
				{
					// 通常の局番で11桁以上
					ans = STATUS.FAX番号桁数過剰;
				}
			}

			// A null or empty name adds no name flags and is left unchanged.
			if (!String.IsNullOrEmpty(str))
			{
				// The name is converted to full-width kana only when the trimmed, converted form
				// fits the limit, which is 64 for IsNormal and 512 otherwise; a longer name is
				// kept as given for the checks below.
				if ((IsNormal && BizDraw.Core.Common.LenB(CharCommon.KanaHan2Zen(str).TrimEnd()) <= NAME_MAX_LENGTH) ||
					(!IsNormal && BizDraw.Core.Common.LenB(CharCommon.KanaHan2Zen(str).TrimEnd()) <= DB_MAX_LENGTH))
				{
					// 半角カナを全角カナに
					str = CharCommon.KanaHan2Zen(str);
				} 

				// 最終的な長さオーバー？
				if (IsNormal && NAME_MAX_LENGTH < BizDraw.Core.Common.LenB(str) || SASHIKOMI_MAX_LENGTH < BizDraw.Core.Common.LenB(str))
				{
					// && binds tighter than ||, so a normal name is over the limit above 64 and
					// any name is over the limit above 255, measured by LenB.
					ans |= STATUS.差込文字数超過;
				}

				// 代替文字見つかった=文字化け
				if (!CharCommon.IsJISX208ex(str))
				{
					// A character outside the set accepted by IsJISX208ex raises the
					// possible-garbling flag.
					ans |= STATUS.文字化けの可能性;
				}
			}
			return ans;
		}

		/// <summary>
		/// 局番指定が許可された対象かどうか
		/// </summary>
		/// <param name="fax">FAX番号</param>
		/// <param name="kyokuban">局番フォーマット</param>
		/// <returns>true: 許可, false: 拒否</returns>
		private static bool IsValidKyokuban(string fax, string[] kyokuban)
		{
			try
			{
				// The entries are joined into one prefix alternation such as ^(0120|0800), so each
				// entry is matched as a regex at the start of the number.
				return Regex.Match(
					fax,
					String.Format("^({0})", String.Join("|", kyokuban)),
					RegexOptions.Compiled
				).Success;
			}
			catch (Exception)
			{
				// A malformed pattern from the settings makes the prefix count as not allowed
				// rather than throwing.
				return false;
			}
		}

		/// <summary>
		/// 指定した連絡先に送信されない理由(フラグ)を判定
		/// </summary>
		/// <param name="index">宛名が格納されている配列上の位置</param>
		/// <param name="IsNormal">通常の宛名の長さ制限を使うか</param>
		/// <returns>ご指定の連絡先に送信されない理由(フラグ)</returns>
		public static STATUS getErrorReasonValueString(List<string> strs, int index, bool IsNormal)
		{
			string fax = "0312345678";
			// 送信されない理由(フラグ)を判定
			return getErrorReasonValue(ref fax, strs, index, IsNormal, true);
		}

		/// <summary>
		/// 指定した連絡先に送信されない理由(フラグ)を判定
		/// </summary>
		/// <remarks>
		/// 渡された引数のオブジェクトを直接書き換えます。
		/// </remarks>
		/// <param name="fax">ご指定の連絡先FAX</param>
		/// <param name="strs">要素中に文字列を含む参照型</param>
		/// <param name="index">宛名が格納されている配列上の位置</param>
		/// <param name="IsNormal">通常の宛名の長さ制限を使うか</param>
		/// <returns>理由</returns>
		public static STATUS getErrorReasonValue(ref string fax, List<string> strs, int index, bool IsNormal, bool Allow0x0)
		{
			// An index past the end validates an empty name, so no name flags are set and the list
			// is not written.
			string str = (index < strs.Count) ? strs[index] : "";
			STATUS ans = getErrorReasonValue(ref fax, ref str, IsNormal, Allow0x0);
			if (index < strs.Count) strs[index] = str;
			return ans;
		}

		/// <summary>
		/// 送信されない理由(フラグ)に応じたエラーメッセージを返す
		/// </summary>
		/// <param name="reason">送信されない理由(フラグ)</param>
		/// <returns>エラーメッセージ</returns>
		public static string getErrorReasonString(STATUS reason)
		{
			StringBuilder message = new StringBuilder();

			//番号なし・短すぎる番号・長すぎる番号
			if (0 < ((int)reason & (int)STATUS.FAX番号なし))
			{
				// Only one of the three length messages can appear, with "no number" taking
				// precedence over "too short" and "too long".
				message.Append("番号なし・");
			}
			else if (0 < ((int)reason & (int)STATUS.FAX番号桁数不足))
			{
				message.Append("短すぎる番号・");
			}
			else if (0 < ((int)reason & (int)STATUS.FAX番号桁数過剰))
			{
				message.Append("長すぎる番号・");
			}
			if (0 < ((int)reason & (int)STATUS.無効なFAX番号))
			{
				message.Append("無効な番号・");
			}
			if (0 < ((int)reason & (int)STATUS.Oから始まらないFAX番号))
			{
				//0から始まらない番号
				message.Append("0から始まらない番号・");
			}

			//宛先文字数オーバー
			if (0 < ((int)reason & (int)STATUS.差込文字数超過))
			{
				message.Append("宛先文字数オーバー・");
			}

			//文字化けの可能性
			if (0 < ((int)reason & (int)STATUS.文字化けの可能性))
			{
				message.Append("文字化けの可能性・");
			}

			//_台帳に登録済
			if (0 < ((int)reason & (int)STATUS.FAX番号重複))
			{
				message.Append("FAX番号重複・");
			}

			//_重複データ
			if (0 < ((int)reason & (int)STATUS.UnknownError))
			{
				message.Append("重複データ・");
			}

			//_除外文字列の一致
			if (0 < ((int)reason & (int)STATUS.除外番号))
			{
				message.Append("除外番号・");
			}

			// Messages are joined by '・' and the trailing separator is removed, so "too short"
			// plus "possible garbling" gives "短すぎる番号・文字化けの可能性"; no flags gives an empty string.
			return message.ToString().TrimEnd(new char[] { '・' });
		}

		/// <summary>
		/// 作業フォルダ取得(フルパス)
		/// デフォルトフォルダを返す
		/// </summary>
		/// <returns>作業フォルダ</returns>
		public static string GetFolder()
		{
			// デフォルトの作業フォルダ（フルパス）
			string folder = "";

			// アプリケーションデータフォルダの場所を求める
			folder = GetFolder(System.IO.Path.Combine(
				System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData),
				FOLDER_NAME
			));
			// An empty string means the application-data location could not be created, so the
			// temp folder is tried; if that also fails, the empty string is returned.
			if (folder == "")
			{
				//取得出来なかったらテンポラリフォルダの場所を求める
				folder = GetFolder(System.IO.Path.Combine(
					System.IO.Path.GetTempPath(), FOLDER_NAME
				));
			}
			return folder;
		}


		/// <summary>
		/// 作業フォルダ取得
		/// </summary>
		/// <returns>作業フォルダ</returns>
		public static string GetFolder(string DefaultFolder)
		{
			// デフォルトの作業フォルダ（フルパス）
			string folder = DefaultFolder;

			try
			{
				// 作業フォルダがなければ作る
				if (!Directory.Exists(folder))
				{
					Directory.CreateDirectory(folder);
				}
			}
			catch(Exception ex)
			{
				System.Console.WriteLine(ex.Message);
				// Callers detect failure by the empty string rather than by an exception.
				folder = "";
			}
			return folder;
		}

		/// <summary>
		/// ファイルのタイムスタンプ取得
		/// </summary>
		public static string GetLastWriteTimeString(string file)
		{
			string timestamp = "";

			try
			{
				// Yields text such as "2020/01/31 09:05"; on any exception an empty string is
				// returned.
				timestamp = File.GetLastWriteTime(file).ToString("yyyy/MM/dd HH:mm");
			}
			catch (Exception ex)
			{
				System.Console.WriteLine(ex.Message);
			}
			return timestamp;
		}

		/// <summary>
		/// ゴミファイル一覧取得
		/// </summary>
		public static string[] GetOldDouhouFiles()
		{
			return GetOldDouhouFiles(common.GetFolder());
		}

		/// <summary>
		/// 前回の処理で残ったゴミと思われるファイル一覧取得
		/// </summary>
		/// <returns>古い同報ファイル一覧</returns>
		public static string[] GetOldDouhouFiles(string folder)
		{
			// Matches text files whose names start with '_' and contain "address". Any error, such
			// as an empty folder path, returns null, which DeleteFiles accepts.
			try
			{
				// ゴミファイル一覧取得
				return System.IO.Directory.GetFiles(
					folder,
					"_*address*.txt"
				);
			}
			catch (Exception ex)
			{
				System.Console.WriteLine(ex.Message);
				return null;
			}
		}
		/// <summary>
		/// ゴミの削除
		/// </summary>
		public static void DeleteFiles(string[] files)
		{
			// 引数確認
			if (files == null || files.Length == 0)
			{
				// Null or empty input does nothing, which also protects the files[0] lookup below.
				return;
			}
			// ゴミファイル削除
			foreach (string file in files)
			{
				// Each file is deleted in its own try, so one failure does not stop the rest.
				try
				{
					System.IO.File.Delete(file);
				}
				catch (Exception ex)
				{
					System.Console.WriteLine(ex.Message);
				}
			}
			// nowファイル削除
			if (System.IO.File.Exists(
				System.IO.Path.Combine(
					System.IO.Path.GetDirectoryName(files[0]), "now"))
				)
			{
				try
				{
					// The "now" file is looked for only in the folder of the first listed file.
					System.IO.File.Delete(
						System.IO.Path.Combine(
							System.IO.Path.GetDirectoryName(files[0]), "now")
					);
				}
				catch (Exception ex)
				{
					System.Console.WriteLine(ex.Message);
				}
			}
		}

		/// <summary>
		/// iFAXm2f.exeが稼働中かどうか
		/// </summary>
		public static bool IsNowSending()
		{
			// 指定した名前のプロセス情報の配列を作成
			System.Diagnostics.Process[] ps = System.Diagnostics.Process.GetProcessesByName("iFAXm2f");
			// GetProcessesByName takes the process name without ".exe", so this matches running
			// instances of MAIL2FAX.
			return (0 < ps.Length);
		}
	}
}
