/*
 * Lays out and draws merge text inside rectangles on a fax-sized background image, and holds the
 * shared helpers around that work. App settings cap the merge count and set a zoom factor, and
 * font sizes convert between real and on-screen sizes using that zoom, the fine vertical
 * resolution and the screen DPI. SetSashikomiDetail measures a worst-case text with GetStringSize
 * and picks a font size, can wrap lines through ResplitLines, and cuts each line into Shift_JIS
 * byte chunks with MidB. It stores the chunks and their points in a SashikomiDetail, which the
 * four-argument PrintText later draws. Other helpers fill [@n] templates from row fields, recolour
 * images, open object editors and clamp drag offsets. Lengths are Shift_JIS byte counts from LenB,
 * so a double-byte character counts as two.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using AtesakiDb;
using BizDraw.Controls;
using BizDraw.Tools;
using BizDraw.Objects;
using BizDraw.Objects.Editors;
using System.Configuration;

namespace BizDraw.Core {
	/// <summary>
	/// 共通定数値等（旧Api.cs）
	/// </summary>
	public class Common {

		#region Enum

		/// <summary>差し込みフォントタイプ</summary>
		public enum TextFont { M, G };

		/// <summary>差し込み文字間の整列タイプ</summary>
		public enum HorizontalAlign { Left, Center, Right };

		/// <summary>差し込み文字間の整列タイプ</summary>
		public enum VerticalAlign { Top, Middle, Bottom, Evenly };

		/// <summary>差し込みフィールドの区切り方法</summary>
		public enum FieldSeparator { NoSeparate, Space, NewLine };

		/// <summary>差し込み文字サイズの計算方法</summary>
		public enum FontSizeCalculation { FitToMaxLengthPerLine, FitToMaxLengthOfAllDatas, FitToRect, FixedSize };

		/// <summary>結合モード</summary>
		public enum MergeMode { なし, 日付, 漢字宛名, q, 差し込み, s };

		/// <summary>
		/// Chooses how GetStringSize rounds its width adjustment. Only the private measuring code
		/// uses it.
		/// </summary>
		private enum RoundMode { Auto, Ceiling, Floor, Round };

		#endregion

		//### 座標指定

		/// <summary>合成する画像の上端</summary>
		public const int PICTURE_TOP = 0;
		/// <summary>FAX画像の標準幅</summary>
		public const int PICTURE_A4_WIDTH = 1728;
		/// <summary>FAX画像の最大高さ（ファイン）</summary>
		public const int MAX_PICTURE_A4_HEIGHT_FINE = 2515;
		/// <summary>FAX画像の最大高さ（標準）</summary>
		public const int MAX_PICTURE_A4_HEIGHT_NORMAL = 1257;

		/// <summary>FAX画像の標準幅</summary>
		public const int PICTURE_B4_WIDTH = 2048;
		/// <summary>FAX画像の最大高さ（ファイン）</summary>
		public const int MAX_PICTURE_B4_HEIGHT_FINE = 3083;
		/// <summary>FAX画像の最大高さ（標準）</summary>
		public const int MAX_PICTURE_B4_HEIGHT_NORMAL = 1541;

		/// <summary>FAX画像の標準解像度（横）</summary>
		public const float HORIZONTAL_RESOLUTION = 204.0f;
		/// <summary>FAX画像の標準解像度（縦:ファイン）</summary>
		public const float VERTICAL_RESOLUTION_FINE = 196.0f;
		/// <summary>FAX画像の標準解像度（縦:標準）</summary>
		public const float VERTICAL_RESOLUTION_NORMAL = 98.0f;

		/// <summary>描画に使用する左余白値</summary>
		public const int PICTURE_SIDE_MARGIN = 32;

		/// <summary>最小幅</summary>
		public const int MIN_WIDTH = 2;				// ［レイアウト］
		/// <summary>最大幅</summary>
		public const int MAX_WIDTH = 1664;			// ［レイアウト］
		/// <summary>最小高さ</summary>
		public const int MIN_HEIGHT = 1;			// ［レイアウト］
		/// <summary>最大高さ</summary>
		public const int MAX_HEIGHT = 999;			// ［レイアウト］
		/// <summary>左の最大値</summary>
		public const int MAX_LEFT = 1696;			// ［レイアウト］

		/// <summary>サイズ変更時の最小可変値(X軸:幅)</summary>
		public const int MIN_DELTA_WIDTH = 10;
		/// <summary>サイズ変更時の最小可変値(Y軸:高さ)</summary>
		public const int MIN_DELTA_HEIGHT = 10;

		/// <summary>差し込みの最大数</summary>
		public const int MAX_NUM_DATACOLUMNS = 100;
		/// <summary>差し込みの最大数</summary>
		const int MAX_NUM_SASHIKOMI = 100;
		/// <summary>差し込みの最大長さ</summary>
		public const int MAX_LENGTH_SASHIKOMI = 128;

		/// <summary>縮小率(FDC)</summary>
		const double ZOOM_BY_TGDriver = 0.9545;

		/// <summary>差し込みポイント数デフォルト</summary>
		public const float DEFAULT_FONT_SIZE = 12f;

		/// <summary>差し込みポイント数最小値</summary>
		public const float MIN_FONT_SIZE = 5f;

		/// <summary>ヘッダーの高さ（２段で表示されます）</summary>
		public const int HEADER_HEIGHT = 40;

		/// <summary>テンプレートがない場合の矩形の最小幅（２段表示ヘッダー分考慮）</summary>
		public const int MIN_NO_TEMPLATE_SASHIKOMI_WIDTH = 150;

		/// <summary>テンプレートがない場合の矩形の最小高さ（５ｐフォント×５行）</summary>
		public const int MIN_NO_TEMPLATE_SASHIKOMI_HEIGHT = 25;

		/// <summary>テンプレートがある場合の矩形の最小幅（１文字分）</summary>
		public const int MIN_HAS_TEMPLATE_SASHIKOMI_WIDTH = 13;

		/// <summary>テンプレートがある場合の矩形の最小高さ（１文字分）</summary>
		public const int MIN_HAS_TEMPLATE_SASHIKOMI_HEIGHT = 13;

		/// <summary>画像の描画最大拡大率</summary>
		public const float MAX_ZOOM = 4.0f;

		/// <summary>画像の描画最小拡大率</summary>
		public const float MIN_ZOOM = 0.1f;

		//### 色指定
		/// <summary>通常の描画に使う色</summary>
		public static Color ColorOriginal = Color.Black;
		/// <summary>管轄外の描画に使う色</summary>
		public static Color ColorGray = Color.Gainsboro;
		/// <summary>ＦＡＸ表示の余白描画に使う色</summary>
		public static Color ColorLightGray = Color.WhiteSmoke;

		//### 差し込み設定
		/// <summary>旧オーバーレイファイル拡張</summary>
		public const string SashikomiExtension_OldOverlay = ".fmt";
		/// <summary>iFAXオーバーレイファイル拡張</summary>
		public const string SashikomiExtension_alleTia = ".fmf";
		/// <summary>BizFAXスマートキャストファイル拡張</summary>
		public const string SashikomiExtension_BizFAXSmartCast = ".fmf2";

		/// <summary>差し込みの最大件数</summary>
		public static int SashikomiMax() {
			// Reads the "Sashikomi_max" app setting. A missing or non-integer value falls back to
			// MAX_NUM_SASHIKOMI (100). The result is never below 5, so a setting of "3" gives 5.
			int value;
			if (!int.TryParse(ConfigurationManager.AppSettings["Sashikomi_max"], out value)) { value = MAX_NUM_SASHIKOMI; }
			return Math.Max(5, value);
		}

		/// <summary>[拡大/縮小]設定（＝１００％）</summary>
		public static double FDCZoom() {
			// "FDC_zoom" is read as a percentage, so "95" becomes 0.95. A missing or unparsable
			// value uses ZOOM_BY_TGDriver. Either way the result is clamped to 0.9–1.1, so "120"
			// gives 1.1 and "50" gives 0.9.
			double value;
			if (double.TryParse(ConfigurationManager.AppSettings["FDC_zoom"], out value)) {
				value /= 100;
			} else {
				value = ZOOM_BY_TGDriver;
			}
			return Math.Max(0.9, Math.Min(value, 1.1));
		}

		/// <summary>
		/// ●書体名を返す。
		/// </summary>
		/// <param name="fontId"> 画面で選択されたフォント </param>
		/// <returns> "ＭＳ 明朝" or "ＭＳ ゴシック" </returns>
		public static string FontName(TextFont fontId) {
			// Only TextFont.M selects the first font name. Every other value, including an
			// out-of-range cast, selects the second.
			return (fontId == Common.TextFont.M) ? "ＭＳ 明朝" : "ＭＳ ゴシック";
		}

		/// <summary>
		/// ●矩形枠をイメージ基準の矩形枠として返す。（現在は変換しない）
		/// </summary>
		/// <param name="rect">（実際の）矩形枠 </param>
		/// <param name="doc"> </param>
		/// <returns></returns>
		public static Rectangle ConvertToImageRect(Rectangle rect, Document doc) {
            // Reads both resolutions from the document's background picture, so
            // doc.BackGround.Picture must be non-null even though the rectangle itself passes
            // through.
            return ConvertToImageRect(rect, doc.BackGround.Picture.HorizontalResolution, doc.BackGround.Picture.VerticalResolution);
		}
        public static Rectangle ConvertToImageRect(Rectangle rect, float HorizontalResolution, float VerticalResolution) {
		    return rect;
		}

		/// <summary>
		/// ●矩形枠を表示用の矩形枠として返す。（現在は変換しない）
		/// </summary>
		/// <param name="rect"> </param>
		/// <param name="doc"> </param>
		/// <returns></returns>
		public static Rectangle ConvertToDisplayRect(Rectangle rect, Document doc) {
            return ConvertToDisplayRect(rect, doc.BackGround.Picture.HorizontalResolution, doc.BackGround.Picture.VerticalResolution);
		}
        public static Rectangle ConvertToDisplayRect(Rectangle rect, float HorizontalResolution, float VerticalResolution) {
            return rect;
        }

		/// <summary>
		/// pixel（px）をセンチメートル（cm）単位に変換。
		/// </summary>
		/// <param name="pixel"></param>
		/// <returns> </returns>
		internal static double ConvertPixelToCm(int pixel, float resolution) {
			// The pixel count is divided by the resolution times MeasureUnit.cm.Scale, so the
			// caller must pass the resolution of the axis being measured.
			return pixel / (resolution * MeasureUnit.cm.Scale);
		}

		/// <summary>
		/// 左からの距離pixel（px）をセンチメートル（cm）単位に変換。（実際のドキュメントから）
		/// </summary>
		/// <param name="pixel"></param>
		/// <param name="doc"></param>
		/// <returns></returns>
		internal static double ConvertRealWidthToCm(int pixel, Document doc) {
            // Uses the horizontal resolution because fax pixels are not square: 204 across versus
            // 196 or 98 down.
            return ConvertPixelToCm(pixel, doc.BackGround.Picture.HorizontalResolution);
		}

		/// <summary>
		/// 上からの距離pixel（px）をセンチメートル（cm）単位に変換。（実際のドキュメントから）
		/// </summary>
		/// <param name="pixel"></param>
		/// <param name="doc"></param>
		/// <returns></returns>
		internal static double ConvertRealHeightToCm(int pixel, Document doc) {
            // Uses the vertical resolution, which differs between fine and normal images, so the
            // same pixel count gives different lengths on the two.
            return ConvertPixelToCm(pixel, doc.BackGround.Picture.VerticalResolution);
		}

		/// <summary>
		/// 左からの距離pixel（px）をセンチメートル（cm）単位に変換。（表示から値を得る）
		/// </summary>
		/// <param name="pixel"></param>
		/// <returns></returns>
		internal static double ConvertDisplayedPixelToCm(int pixel) {
			// A Graphics for window handle 0 reports the screen's DPI, and the vertical DPI is the
			// one used for the conversion. The using block disposes it before the value is
			// returned.
			using (Graphics g = Graphics.FromHwnd(new IntPtr(0))) {
				return ConvertPixelToCm(pixel, g.DpiY);
			}
		}

		/// <summary>
		/// ●描き方が固定された文字列を、指定された四角枠に整列して描画。
		/// </summary>
		/// <param name="g">Graphicクラス。</param>
		/// <param name="str">描画する文字列。</param>
		/// <param name="maxLength">１行に描く文字数。</param>
		/// <param name="maxLines">描く行数。</param>
		/// <param name="font">フォント。</param>
		/// <param name="drawRect">描画を行う矩形領域。</param>
		/// <param name="vAlign">垂直方向の整列位置。</param>
		/// <param name="hAlign">水平方向の整列位置。</param>
		public static void PrintText(Graphics g, string str, int maxLength, int maxLines, Font font, Rectangle drawRect, double zoom, HorizontalAlign hAlign, VerticalAlign vAlign, FontSizeCalculation fontSizeCalc, ref double fontSize) {
			// Forwards with fixedFontSize and wordWrap both false.
			PrintText(g, str, maxLength, maxLines, font, drawRect, zoom, hAlign, vAlign, fontSizeCalc, ref fontSize, false, false);
		}
		/// <summary>
		/// ●描き方が固定された文字列を、指定された四角枠に整列して描画。
		/// </summary>
		/// <param name="g"></param>
		/// <param name="str"></param>
		/// <param name="maxLength"></param>
		/// <param name="maxLines"></param>
		/// <param name="font"></param>
		/// <param name="drawRect"></param>
		/// <param name="hAlign"></param>
		/// <param name="vAlign"></param>
		/// <param name="fontSizeCalc"></param>
		/// <param name="fontSize"></param>
		/// <param name="fixedFontSize"></param>
		/// <param name="wordWrap"></param>
		/// <returns></returns>
		public static Rectangle PrintText(Graphics g, string str, int maxLength, int maxLines, Font font, Rectangle drawRect, double zoom, HorizontalAlign hAlign, VerticalAlign vAlign, FontSizeCalculation fontSizeCalc, ref double fontSize, bool fixedFontSize, bool wordWrap) {
            return drawRect;
        }

        #region ＮＥＷ☆

        /// <summary>
        /// Draws text laid out earlier by SetSashikomiDetail: each line's chunks are joined and
        /// drawn from that line's first stored point. The returned rectangle is drawRect multiplied
        /// by zoom.
        /// </summary>
        public static RectangleF PrintText(Graphics g, Rectangle drawRect, double zoom, SashikomiDetail detail) {
			RectangleF rect = new RectangleF((float)(drawRect.Left * zoom), (float)(drawRect.Top * zoom), (float)(drawRect.Width * zoom), (float)(drawRect.Height * zoom));

			int j;
			using (var brush = new SolidBrush(Color.Blue)) {
				// Works on a clone so the flags set below stay on this copy. It uses the same
				// typographic, no-wrap, no-clip format as the measuring code, so drawn text
				// matches the measured offsets.
				StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone();
				format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
				format.Alignment = StringAlignment.Near;
				format.LineAlignment = StringAlignment.Near;
				try {
					// ScaleTransform prepends to the current transform. X shrinks by 1/zoom and Y
					// by 1/(ratioY·zoom), and the call after the loop multiplies the same factors
					// back to restore the earlier scale.
					g.ScaleTransform((float)(1 / zoom), (float)(1 / (detail.ratioY * zoom)));

                    // A rectangle drawn upward has a negative height. cy then mirrors the stored Y
                    // offsets, and py lifts each line by one character height so it sits above the
                    // anchor point.
                    float px = 1, cx = 0;
                    float py = 0, cy = 1;
                    if (rect.Height < 0) {
                        py = -detail.CharSize.Height;
                        cy = -1;
                    }
                    // detail.fontSize is a real size. It is converted to the on-screen size and
                    // multiplied by fudgeFactor before the font is built.
                    using (Font font = new Font(FontName(detail.fontId), (float)ToDisplayFontSize(detail.fontSize * detail.fudgeFactor, g.DpiY))) {
                        for (j = 0; j < detail.StringOfFrames.Count; j++) {
                            // Lines with no measured chunk positions are skipped.
                            if (0 < detail.PointOfFrames[j].Length) {
                                // A negative width mirrors X: px flips the offsets, and cx shifts
                                // left by the line's byte length times the character width, so the
                                // text ends at rect.X.
                                if (rect.Width < 0) {
                                    px = -1;
                                    cx = -detail.CharSize.Width * Common.LenB(string.Join("", detail.StringOfFrames[j]));
                                }
                                // Y is multiplied by ratioY to cancel the extra vertical scale, so
                                // positions scale like X while only the glyph heights get the
                                // 1/ratioY stretch.
                                g.DrawString(string.Join("", detail.StringOfFrames[j]), font, brush, rect.X + cx + (detail.PointOfFrames[j][0].X * px), (float)((rect.Y + detail.PointOfFrames[j][0].Y * cy) * detail.ratioY + py), format);
                            }
                        }
                    }

                    g.ScaleTransform((float)zoom, (float)(detail.ratioY * zoom));
				} catch (Exception exception) {
					Console.WriteLine(exception.Message);
				}
			}
			return rect;
		}

		/// <summary></summary>
		/// <param name="g"></param>
		/// <param name="str"></param>
		/// <param name="font"></param>
		/// <param name="drawRect"></param>
		/// <param name="zoom"></param>
		/// <param name="fontSizeCalc"></param>
		/// <param name="fontSize"></param>
		/// <param name="vAlign"></param>
		/// <param name="maxLength"></param>
		/// <param name="ratioX"></param>
		/// <param name="ratioY"></param>
		/// <param name="ySpace"></param>
		/// <param name="charWidth"></param>
		/// <param name="charHeight"></param>
		public static void SetRatioAndSpace(string str, Font font, Rectangle drawRect, double zoom, FontSizeCalculation fontSizeCalc, ref double fontSize, VerticalAlign vAlign, int maxLength, ref double ratioX, ref double ratioY, ref double ySpace, ref double charWidth, ref double charHeight) {
			// Forwards with fixedFontSize false. The returned rectangle is dropped.
			SetRatioAndSpace(str, font, drawRect, zoom, fontSizeCalc, ref fontSize, false, vAlign, maxLength, ref ratioX, ref ratioY, ref ySpace, ref charWidth, ref charHeight);
		}

        /// <summary></summary>
        /// <param name="g"></param>
        /// <param name="str"></param>
        /// <param name="font"></param>
        /// <param name="drawRect"></param>
        /// <param name="zoom"></param>
        /// <param name="fontSizeCalc"></param>
        /// <param name="fontSize"></param>
        /// <param name="fixedFontSize"></param>
        /// <param name="vAlign"></param>
        /// <param name="maxLength"></param>
        /// <param name="ratioX"></param>
        /// <param name="ratioY"></param>
        /// <param name="ySpace"></param>
        /// <param name="charWidth"></param>
        /// <param name="charHeight"></param>
		public static Rectangle SetRatioAndSpace(string str, Font font, Rectangle drawRect, double zoom, FontSizeCalculation fontSizeCalc, ref double fontSize, bool fixedFontSize, VerticalAlign vAlign, int maxLength, ref double ratioX, ref double ratioY, ref double ySpace, ref double charWidth, ref double charHeight) {
			SizeF textSize;
			// A desktop Graphics is used only for measuring. It is disposed at the end, and an
			// exception in between leaves it undisposed.
			Graphics g = Graphics.FromHwnd(new IntPtr(0));

			// Trailing CR/LF characters are trimmed first, so a final newline does not add an
			// empty line to the line count used in the ratios.
			string fix_NewLine = str.TrimEnd(Environment.NewLine.ToCharArray());
			string[] lines = fix_NewLine.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

			if (fontSizeCalc == FontSizeCalculation.FitToMaxLengthPerLine) {
				int lenB = 0;
				for (int i = 0; i < lines.Length; i++) {
					if (lenB < LenB(lines[i])) { lenB = LenB(lines[i]); str = lines[i]; }
				}
				textSize = GetStringSize(g, str, font, drawRect);
				charWidth = textSize.Width / Common.LenB(str);
				charHeight = textSize.Height;
				ratioX = drawRect.Width / textSize.Width < drawRect.Height / (textSize.Height * lines.Length) ? drawRect.Width / textSize.Width : drawRect.Height / (textSize.Height * lines.Length);
				ratioY = ratioX;

			} else if (fontSizeCalc == FontSizeCalculation.FitToMaxLengthOfAllDatas) {
				// Measures maxLength 'A' characters instead of the current text, so the ratio
				// follows the longest possible data, not this row.
				textSize = GetStringSize(g, new string('A', maxLength), font, drawRect);
				charWidth = textSize.Width / maxLength;
				charHeight = textSize.Height;
				ratioX = drawRect.Width / textSize.Width < drawRect.Height / (textSize.Height * lines.Length) ? drawRect.Width / textSize.Width : drawRect.Height / (textSize.Height * lines.Length);
				ratioY = ratioX;

			} else if (fontSizeCalc == FontSizeCalculation.FitToRect) {
				int lenB = 0;
				for (int i = 0; i < lines.Length; i++) {
					if (lenB < LenB(lines[i])) { lenB = LenB(lines[i]); str = lines[i]; }
				}
				textSize = g.MeasureString(str, font);
				textSize = GetStringSize(g, str, font, new RectangleF(0, 0, textSize.Width, textSize.Height * lines.Length));
				charWidth = textSize.Width / Common.LenB(str);
				charHeight = textSize.Height;
				ratioY = drawRect.Height / (textSize.Height * lines.Length);
				ratioX = drawRect.Width / textSize.Width < ratioY ? drawRect.Width / textSize.Width : ratioY;

			} else {
				// FixedSize takes the ratio from the stored font size, scaled by the fine vertical
				// resolution over the screen DPI, and then measures the 'A' grid in the rectangle
				// scaled back by that ratio.
				ratioX = GetRatioFromFontSize(fontSize, zoom) * (VERTICAL_RESOLUTION_FINE / g.DpiY);
				ratioY = ratioX;
				textSize = GetStringSize(g, new string('A', maxLength), font, new RectangleF(0, 0, (float)(drawRect.Width / ratioX), (float)(drawRect.Height / ratioY)));
				charWidth = textSize.Width / maxLength;
				charHeight = textSize.Height;
			}

			// A zero ratio becomes 10000, which keeps the font size derived below from being 0.
			if (ratioX == 0) { ratioX = 10000; }
			if (ratioY == 0) { ratioY = 10000; }

			// Rounds up at thousandths, then truncates to hundredths. For example, with ratioX 1,
			// zoom 1, FDC_zoom 100 and 96 DPI: 12·1000/(196/96) = 5877.55 → 5878 → 587 → 5.87.
			fontSize = Math.Floor(Math.Ceiling(DEFAULT_FONT_SIZE * ratioX * zoom * 1000 / FDCZoom() / (VERTICAL_RESOLUTION_FINE / g.DpiY)) / 10) / 100.0;
			g.Dispose();
			return drawRect;
		}

        public static void SetSashikomiDetail(Graphics g, ref SashikomiDetail detail, Rectangle drawRect, double minFontSize, int minLength, int maxLength, int minLines, int maxLines, string targetText, int numUsedSashikomi) {
			// テキストが未入力の場合の処理
			bool emptyText = (targetText == "");
            StringBuilder stA = new StringBuilder();
			StringBuilder stB = new StringBuilder();
            maxLength = Math.Max(1, maxLength);
			stA.Append(new string('A', maxLength));
			for (int i = 0; i < maxLines; i++) {
				stB.AppendFormat("{0}{1}", stA.ToString(), Environment.NewLine);
			}
			string sendText = stB.ToString();
			if (emptyText) { targetText = sendText; }
			targetText = RemoveLastNewLine(targetText);
			sendText = RemoveLastNewLine(sendText);

            SetSashikomiDetail(g, ref detail, drawRect, minFontSize, minLength, maxLength, minLines, maxLines, targetText, sendText, numUsedSashikomi);
        }

        /// <summary>
        /// Fills detail with the font size, overflow flags, frame counts and per-line chunk strings
        /// and points. detail's fontId, fontSizeCalc, wordWrap, vAlign, hAlign and, for FixedSize,
        /// fontSize must be set by the caller first. Sizes are measured on maxText, and targetText
        /// is what gets laid out.
        /// </summary>
        public static void SetSashikomiDetail(Graphics g, ref SashikomiDetail detail, Rectangle drawRect, double minFontSize, int minLength, int maxLength, int minLines, int maxLines, string targetText, string maxText, int numUsedSashikomi) {

			string[] lines, datas;

			string MinString = "";
			bool emptyText = (targetText == "");
			SizeF TextSize  = new SizeF();
			double fontSize = DEFAULT_FONT_SIZE;
			// Absolute sizes are used so a rectangle drawn leftward or upward measures the same.
			// The sign is handled later in PrintText.
			RectangleF TextRect = new RectangleF(0, 0, Math.Abs((float)drawRect.Width), Math.Abs((float)drawRect.Height));
			int cmpMaxLength = maxLength;
			int cmpMaxLines = maxLines;

			bool tooSmallFont  = false;			// 差し込みのフォントサイズが小さ過ぎます
			bool tooSmallRect  = false;			// 矩形の大きさを大きくしてください
			bool overWidth     = false;			// FAXイメージカラム幅以上の大きさになりました
			bool overHeight    = false;			// FAXイメージ行数以上の大きさになりました
			bool overSashikomi = false;			// 差し込み数の最大値を超えています

			int numFramesX = 0;					// １行を何枚のイメージで構成するか

			double spaceX = 0;
			double spaceY = 0;

			SizeF CharSize = new SizeF(1, 1);

			List<string> lastTextsOfFrames = new List<string>();
			List<CharacterRange> linesOfFrames = new List<CharacterRange>();	// CharacterRange の最大長は３２だから、
			List<PointF[]> PointOfFrames = new List<PointF[]>();
			List<string[]> StringOfFrames = new List<string[]>();

			// An empty target is measured as maxText. emptyText stays true, so no chunk positions
			// are computed for it later.
			if (emptyText) { targetText = maxText; }
			targetText = RemoveLastNewLine(targetText);
			maxText = RemoveLastNewLine(maxText);

			// Lengths and line counts are clamped to at least 1 before detail records them and
			// before they are used as divisors.
			maxLength = Math.Max(1, maxLength);
			minLength = Math.Max(1, minLength);

			maxLines = Math.Max(1, maxLines);
			minLines = Math.Max(1, minLines);

			detail.maxLength = maxLength;
			detail.minLength = minLength;
			detail.maxLines = maxLines;
			detail.minLines = minLines;

			lines = targetText.Split(
				new string[] { Environment.NewLine },
				StringSplitOptions.None);
			datas = maxText.Split(
				new string[] { Environment.NewLine },
				StringSplitOptions.None);

			// From here on, maxLength means the byte length of the longest maxText line, not the
			// requested length, and MinString is that line. If no line is longer than one byte,
			// MinString stays as the 'A' string. For example, lines "AB" and "あいう" give 6 and
			// "あいう".
			MinString = new string('A', maxLength);
			maxLength = 1;
			for (int i = 0; i < datas.Length; i++) {
				if (maxLength < Common.LenB(datas[i])) {
					maxLength = Math.Max(maxLength, Common.LenB(datas[i]));
					MinString = datas[i];
				}
			}

			// Measures at the smallest allowed font, without shrinking, to learn how large the
			// text is at its minimum.
			fontSize = ToDisplayFontSize(minFontSize, g.DpiY);
			using (Font font = new Font(FontName(detail.fontId), (float)fontSize)) {
                TextSize = GetStringSize(g, MinString, maxLines, FontName(detail.fontId), ref fontSize, false, TextRect.Size, RoundMode.Floor, out detail.fudgeFactor);
				detail.minSize = TextSize;

				if ((int)TextRect.Width < (int)TextSize.Width) { overWidth = true; }
				if ((int)TextRect.Height < (int)TextSize.Height) { overHeight = true; }

				// Counts the bytes that fit across at the minimum font: rect width divided by
				// width per byte. For example, a 300-wide rect and a 60-wide, 6-byte string give
				// 30.
				cmpMaxLength = (int)Math.Floor(TextRect.Width / (TextSize.Width / (maxLength < 1 ? 1 : maxLength)));
                // If the merge slots left are fewer than the frames a line of that width needs,
                // the width falls back to MAX_LENGTH_SASHIKOMI. For example, with max 100 and 99
                // used, one slot is left, and 300 bytes need 3 frames, so 128 is used.
                cmpMaxLength = (SashikomiMax() - numUsedSashikomi < Common.GetNumOfRequiredFrames(cmpMaxLength, MAX_LENGTH_SASHIKOMI)) ? MAX_LENGTH_SASHIKOMI : cmpMaxLength;
                // Lines that fit are limited both by the rect height over the per-line height and
                // by how many lines of that frame width the slot maximum allows. For example, 100
                // slots at 1 frame per line, height 100 and 20 per line give 5.
                cmpMaxLines = (int)Math.Min(SashikomiMax() / Common.GetNumOfRequiredFrames(cmpMaxLength, MAX_LENGTH_SASHIKOMI), Math.Floor(TextRect.Height / (TextSize.Height / maxLines)));
			}

			// Clamped only after measuring, so the overflow checks above saw the true zero size.
			TextRect.Width = Math.Max(1, TextRect.Width);
			TextRect.Height = Math.Max(1, TextRect.Height);

			if (targetText == "" && minLength == 0 && maxLength == 0) {
				PointOfFrames.Add(new PointF[] { new PointF(0, 0) });
				StringOfFrames.Add(new string[] { "" });
				detail.CharSize = CharSize;
				detail.maxFontSize = minFontSize;
				detail.minFontSize = minFontSize;
				detail.fontSize = minFontSize;
				detail.numFramesX = 1;
				detail.numFramesY = 1;
				detail.overHeight = false;
				detail.overWidth = false;
				detail.PointOfFrames = PointOfFrames;
				detail.StringOfFrames = StringOfFrames;
				detail.tooSmallFont = false;
				detail.tooSmallRect = false;
				detail.spaceX = 0;
				detail.spaceY = 0;
				detail.overSashikomi = false;
				detail.ratioY = 1;
				detail.maxLengthInRect = cmpMaxLength;
				detail.maxLinesInRect = cmpMaxLines;

				return;
			}

			// Default to the data extents. The fitting branch replaces them with the target text's
			// extents, and they later set CharSize.
			int baseMaxLength = maxLength;
			int baseMaxLines = maxLines;

			// Scales the minimum display size by how much larger the rect is than the measured
			// text, then remeasures with shrinking on so the size steps down until it fits. For
			// example, text 60×40 at size 5 in a 300×100 rect gives min(5, 2.5) = 2.5, so 12.5.
			if (detail.fontSizeCalc != Common.FontSizeCalculation.FixedSize) {
				fontSize *= Math.Min(TextRect.Width / TextSize.Width, TextRect.Height / TextSize.Height);

				using (Font font = new Font(FontName(detail.fontId), (float)fontSize)) {
                    TextSize = GetStringSize(g, MinString, maxLines, FontName(detail.fontId), ref fontSize, true, TextRect.Size, RoundMode.Floor, out detail.fudgeFactor);
                }
				// The fitted size is stored as a real size. The minimum and maximum start at it,
				// and only the maximum is widened below.
				detail.fontSize = ToRealFontSize(fontSize, g.DpiY);
				detail.minFontSize = detail.fontSize;
				detail.maxFontSize = detail.fontSize;

                if (detail.fontSizeCalc == Common.FontSizeCalculation.FitToMaxLengthPerLine ||
                    detail.fontSizeCalc == Common.FontSizeCalculation.FitToRect) {
                    lines = targetText.Split(
                        new string[] { Environment.NewLine },
                        StringSplitOptions.None);
                    // One byte's width at minLength and one line's height at minLines are forced
                    // into a 1:2 ratio, keeping the smaller. For example, in a 200×60 rect with
                    // text 60×40, maxLength 6, minLength 2 and maxLines 2: one = 90 and line = 60,
                    // so one becomes 30.
                    double one = Math.Min(TextRect.Width, TextSize.Width * maxLength / minLength) / minLength;
                    double line = Math.Min(TextRect.Height, TextSize.Height * maxLines / minLines) / minLines;
                    if (one * 2 < line) {
                        line = one * 2;
                    } else {
                        one = line / 2;
                    }
                    // The maximum size grows by the smaller of the width and height factors left
                    // over at minLength × minLines. In the example above that is min(3.33, 1) = 1.
                    detail.maxFontSize *= Math.Min(TextRect.Width / (one * minLength), TextRect.Height / (line * minLines));


					// Repeats the 1:2 fit using the actual line count and longest line of the
					// target text, and scales detail.fontSize by the result.
					baseMaxLines = lines.Length;
                    baseMaxLength = 0;
                    for (int i = 0; i < lines.Length; i++) {
				        baseMaxLength = Math.Max(baseMaxLength, Common.LenB(lines[i]));
                    }
                    one = Math.Min(TextRect.Width, TextSize.Width * maxLength / baseMaxLength) / baseMaxLength;
                    line = Math.Min(TextRect.Height, TextSize.Height * maxLines / baseMaxLines) / baseMaxLines;
                    if (one * 2 < line) {
                        line = one * 2;
                    } else {
                        one = line / 2;
                    }
                    detail.fontSize *= Math.Min(TextRect.Width / (one * minLength), TextRect.Height / (line * minLines));

                    // Truncated to hundredths in display units, then remeasured against a grid of
                    // 'A' characters the size of the target text, shrinking until it fits.
                    fontSize = Math.Floor(ToDisplayFontSize(detail.fontSize, g.DpiY) * 100) / 100;
                    using (Font font = new Font(FontName(detail.fontId), (float)fontSize)) {
                        TextSize = GetStringSize(g, new string('A', baseMaxLength), baseMaxLines, font.Name, ref fontSize, true, TextRect.Size, RoundMode.Floor, out detail.fudgeFactor);
                    }
                    detail.fontSize = ToRealFontSize(fontSize, g.DpiY);
                }

				// Width overflows when it passes the rect or MAX_WIDTH. Height overflows when one
				// line passes the rect or all lines pass MAX_HEIGHT. The float casts keep rounding
				// noise in the doubles from setting tooSmallFont.
				if ((int)TextRect.Width < (int)TextSize.Width || MAX_WIDTH < (int)Math.Ceiling(TextSize.Width)) { overWidth = true; }
				if ((int)TextRect.Height < (int)(TextSize.Height / maxLines) || MAX_HEIGHT < (int)Math.Ceiling(TextSize.Height)) { overHeight = true; }
				if ((float)detail.minFontSize < (float)minFontSize) { tooSmallFont = true; }

			} else if (detail.fontSizeCalc == Common.FontSizeCalculation.FixedSize) {
				// FixedSize keeps the caller's size. The text is only flagged too small and
				// measured without shrinking.
				if (detail.fontSize < minFontSize) {
					tooSmallFont = true;
				}
				fontSize = ToDisplayFontSize(detail.fontSize, g.DpiY);
				using (Font tFont = new Font(FontName(detail.fontId), (float)fontSize)) {
                    TextSize = GetStringSize(g, MinString, maxLines, tFont.Name, ref fontSize, false, TextRect.Size, RoundMode.Floor, out detail.fudgeFactor);
					if ((int)TextRect.Width < (int)TextSize.Width) { overWidth = true; }
					if ((int)TextRect.Height < (int)TextSize.Height) { overHeight = true; }

					// Bytes per line at this size are kept at 2 or more. With 1, a line starting
					// with a double-byte character would give MidB an empty chunk and end the
					// wrapping split.
					cmpMaxLength = (int)Math.Floor(TextRect.Width / (TextSize.Width / maxLength));
					if (cmpMaxLength < 2) { cmpMaxLength = 2; }
					// Ceiling counts a partly visible last line as one that fits.
					cmpMaxLines = (int)Math.Ceiling(TextRect.Height / (TextSize.Height / maxLines));
					if (cmpMaxLines < 1) { cmpMaxLines = 1; }

					// With wrapping, the data lines are re-split to the rect's width, the line
					// count can only grow, and the text is remeasured as a cmpMaxLength by
					// maxLines grid, which resets both overflow flags.
					if (detail.wordWrap) {
						targetText = ResplitLines(datas, cmpMaxLength);
						datas = targetText.Split(
							new string[] { Environment.NewLine },
							StringSplitOptions.None);
                        baseMaxLines = GetNumLines(targetText);
                        maxLines = Math.Max(maxLines, baseMaxLines);
                        TextSize = GetStringSize(g, new string('A', cmpMaxLength), maxLines, tFont.Name, ref fontSize, false, TextRect.Size, RoundMode.Floor, out detail.fudgeFactor);
                        overWidth = (int)TextRect.Width < (int)TextSize.Width || MAX_WIDTH < TextSize.Width;
                        overHeight = (int)TextRect.Height < (int)TextSize.Height || MAX_HEIGHT < TextSize.Height;
					}
					// minSize and minSizeUpdated start equal. The branches below only enlarge the
					// updated copy.
					detail.minSize = TextSize;
					detail.minSizeUpdated = TextSize;

					if (overWidth && detail.wordWrap) {
						// Every operand is an int, so the division truncates before the result is
						// stored. For example, maxLines 40 and cmpMaxLines 2 give 20/10·5 = 10,
						// while 10 and 5 give 0, which becomes 1.
						float t = maxLines / cmpMaxLines / 10 * 5;	// 壁って感じに固定値で
						if (t == 0) { t = 1; }
                        detail.minSizeUpdated.Width = TextSize.Width * t;
                        // The height needed is one line's height times ceil(maxLines/t)+1. For
                        // example, t 10 and maxLines 40 give 5 line heights.
                        detail.minSizeUpdated.Height = TextSize.Height / maxLines * ((float)Math.Ceiling(maxLines/t) + 1);	// ＠折り返しに必要な枚数[行]
					}
					if (overHeight) {
						if (detail.wordWrap) {
							if (MAX_HEIGHT < detail.minSize.Height) {
								// Reads detail.CharSize, maxLengthInRect and maxLinesInRect as
								// left by the previous call on this detail, because they are
								// written only at the end of this method.
								detail.minSizeUpdated.Height = Math.Max(detail.CharSize.Height * detail.maxLinesInRect, MAX_HEIGHT);
								detail.minSizeUpdated.Width = (float)Math.Ceiling(Math.Max(detail.CharSize.Width * detail.maxLengthInRect, detail.minSize.Width * ((float)detail.minSize.Height / Math.Min(detail.CharSize.Height * detail.maxLinesInRect, MAX_HEIGHT))));
							} else {
								detail.minSizeUpdated.Height = TextSize.Height;
							}
						} else {
							detail.minSizeUpdated.Height = TextSize.Height;
						}
					}
				}
			}
			// The number of image frames one line spans comes from the wrapped width or the data
			// width, in MAX_LENGTH_SASHIKOMI-byte frames.
			numFramesX = Common.GetNumOfRequiredFrames(detail.wordWrap ? cmpMaxLength : maxLength, MAX_LENGTH_SASHIKOMI);
			// Frames down start at the target text's line count. With wrapping, extra frames are
			// added from the byte length of the last data line plus maxLines, measured at the
			// wrapped width.
			int all_maxLines = Common.GetNumLines(targetText);
			if (detail.wordWrap) {
				{
					int li = 0;
					string tmp = datas.Length <= 0 ? maxText : datas[datas.Length - 1];
					var match = System.Text.RegularExpressions.Regex.Match(tmp, @"([^\r\n]+)$", System.Text.RegularExpressions.RegexOptions.Singleline);
					if (match.Groups[1].Success) {
						li = Common.LenB(match.Groups[1].Value);
					} else {
						match = System.Text.RegularExpressions.Regex.Match(tmp, @"^(.+?)$", System.Text.RegularExpressions.RegexOptions.Singleline);
						if (match.Groups[1].Success) {
							li += Common.LenB(match.Groups[1].Value);
						}
					}
					all_maxLines += Common.GetNumOfRequiredFrames(li + maxLines, cmpMaxLength) - 1;
				}
			}
			// Free space around the measured text. FitToRect stretches the text to the full
			// height, so it leaves no vertical space.
			spaceX = TextRect.Width - TextSize.Width;
			spaceY = detail.fontSizeCalc == Common.FontSizeCalculation.FitToRect ? 0 :TextRect.Height - TextSize.Height;

            // Width per byte over the wrapped or data width. Height per line when there is more
            // than one line, otherwise the whole measured height.
            CharSize.Width = TextSize.Width / (detail.wordWrap ? cmpMaxLength : baseMaxLength);
            CharSize.Height = 1 < baseMaxLines ? TextSize.Height / baseMaxLines : TextSize.Height;

			#region ### 折り返し適用部分 ###
			// The target text is wrapped only now, after all sizes were taken from the data lines.
			if (detail.wordWrap) {
                targetText = ResplitLines(lines, cmpMaxLength);
                lines = targetText.Split(
                	new string[] { Environment.NewLine },
                	StringSplitOptions.None);
            }
			#endregion

			// An empty target gets one empty chunk at the origin and ratio 1, so PrintText draws
			// nothing visible.
			if (emptyText) {
				StringOfFrames.Add(new string[] { "" });
				PointOfFrames.Add(new PointF[] { new PointF(0, 0)});
				detail.ratioY = 1;
			} else {
				// Same format as GetStringSize and PrintText, so the chunk offsets measured here
				// match where the text is drawn.
				StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone();
				format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
				format.Alignment = StringAlignment.Near;
				format.LineAlignment = StringAlignment.Near;
				// fontSize holds the display size chosen by whichever branch ran above.
				using (Font font = new Font(FontName(detail.fontId), (float)fontSize)) {
					double ratioY, PositionX, PositionY, PositionY2;

					// In FitToRect, ratioY is the ratio of the natural text height to the
					// rectangle height. Point Y values are divided by it, and PrintText scales
					// back by it through detail.ratioY.
					ratioY = detail.fontSizeCalc == Common.FontSizeCalculation.FitToRect ? CharSize.Height * lines.Length / TextRect.Height : 1;
					PositionX = PositionY = PositionY2 = 0;

					// Evenly spreads spaceY over the gaps between lines, so 30 spare pixels and 4
					// lines give 10 per gap. Bottom puts the last line on the bottom edge. Middle
					// centres and floors, so a 100-high rect with three 20-high lines starts at
					// 20.
					switch (detail.vAlign) {
					case VerticalAlign.Evenly:
						PositionX = 0;
						PositionY = 0;
						PositionY2 = lines.Length < 2 ? 0 : spaceY / (lines.Length - 1);
						break;
					case VerticalAlign.Top:
						PositionX = 0;
						PositionY = 0;
						PositionY2 = 0;
						break;
					case VerticalAlign.Bottom:
						PositionX = 0;
						PositionY = TextRect.Height - CharSize.Height * ratioY * lines.Length;
						PositionY2 = 0;
						break;
					default:	// middle
						PositionX = 0;
						PositionY = (int)Math.Floor((TextRect.Height - CharSize.Height / ratioY * lines.Length) / 2);
						PositionY2 = 0;
						break;
					}
					// FitToRect already fills the height, so it always starts at the top.
					if (detail.fontSizeCalc == Common.FontSizeCalculation.FitToRect) {
						PositionY = 0;
					}


					// Each line is cut into chunks of at most MAX_LENGTH_SASHIKOMI bytes. Each
					// chunk is recorded with a CharacterRange of its start and length in
					// characters, not bytes. For example, a 300-byte single-byte line gives the
					// ranges (0,128), (128,128) and (256,44).
					for (int j = 0; j < lines.Length; j++) {
						int l = 0;
						int lenArgB = MAX_LENGTH_SASHIKOMI;
						int totalArgLenB = 0;
						string arg = "";
						lastTextsOfFrames.Clear();
						linesOfFrames.Clear();

						// Stops when the line's bytes are used up or when MidB returns a zero
						// count, which would otherwise loop forever.
						while (l < Common.LenB(lines[j]) && lenArgB != 0) {
							lenArgB = MAX_LENGTH_SASHIKOMI;
							arg = Common.MidB(lines[j], ref l, ref lenArgB);
							lastTextsOfFrames.Add(arg);
							linesOfFrames.Add(new CharacterRange(totalArgLenB, arg.Length));
							// lenArgB and l were both adjusted by MidB, so this steps past exactly
							// the bytes taken, including any skipped trail byte.
							l += lenArgB;
							totalArgLenB += arg.Length;
						}
						format.SetMeasurableCharacterRanges(linesOfFrames.ToArray());
						// Returns one region per range, giving each chunk's left edge inside the
						// line as drawn with this font and format.
						Region[] regions = g.MeasureCharacterRanges(lines[j], font, TextRect, format);
						PointF[] points = new PointF[regions.Length];

						// Horizontal offsets use the line's byte length times the width per byte.
						// For example, Center in a 200-wide rect with 10 bytes at 12 each gives
						// floor(80/2) = 40.
						switch (detail.hAlign) {
						case HorizontalAlign.Right:
							PositionX = TextRect.Width - CharSize.Width * Common.LenB(lines[j]);
							break;
						case HorizontalAlign.Center:	// 扱っている画像は１行が最大１６６４ピクセル
							PositionX = (int)Math.Floor((TextRect.Width - CharSize.Width * Common.LenB(lines[j])) / 2);
							break;
						default:
							PositionX = 0;
							break;
						}

						// Line j sits j line heights plus j Evenly gaps below the aligned top.
						for (int i = 0; i < regions.Length; i++) {
							points[i].X = regions[i].GetBounds(g).X + (float)PositionX;
							points[i].Y = (float)((TextRect.Y + PositionY + PositionY2 * j + CharSize.Height * j) / ratioY);
						}
						StringOfFrames.Add(lastTextsOfFrames.ToArray());
						PointOfFrames.Add(points);
						// The same value is written for every line. An empty line list leaves
						// detail.ratioY unchanged.
						detail.ratioY = ratioY;
					}
				}
			}
			// The layout is over the limit when the slots already used plus frames across times
			// frames down pass SashikomiMax(). For example, with max 100, 90 used, 2 across and 6
			// down, 102 > 100.
			overSashikomi = (SashikomiMax() < numUsedSashikomi + numFramesX * all_maxLines);

			detail.CharSize = CharSize;
			detail.numFramesX = numFramesX;
			detail.numFramesY = all_maxLines;
			detail.overHeight = overHeight;
			detail.overWidth = overWidth;
			detail.PointOfFrames = PointOfFrames;
			detail.StringOfFrames = StringOfFrames;
			detail.tooSmallFont = tooSmallFont;
			detail.tooSmallRect = tooSmallRect;
			detail.spaceX = spaceX;
			detail.spaceY = spaceY;
			detail.maxLengthInRect = cmpMaxLength;
			detail.maxLinesInRect = cmpMaxLines;
			detail.overSashikomi = overSashikomi;
			// These overwrite the values stored near the start with the raised line count and the
			// measured data width.
			detail.maxLines = maxLines;
			detail.maxLength = maxLength;
        }

		/// <summary>
		/// Splits every line into pieces of at most maxLengthInRect bytes, one per output line,
		/// without splitting a double-byte character. An empty input line adds nothing, so blank
		/// lines are dropped. For example, "あいうえ" (8 bytes) at width 3 gives one character per
		/// line, because each 3-byte piece would split a character and MidB trims it to 2.
		/// </summary>
		private static string ResplitLines(string[] lines, int maxLengthInRect) {
			string str;
			StringBuilder splitA = new StringBuilder();
			for (int j = 0; j < lines.Length; j++) {
				int l;
				int lenB = maxLengthInRect;
				for (l = 0; l < Common.LenB(lines[j]) && lenB != 0; l += lenB) {
					lenB = maxLengthInRect;
					str = Common.MidB(lines[j], ref l, ref lenB);		// １行を、矩形の大きさで折り返して２行にする。
					splitA.Append(str);
					splitA.Append(Environment.NewLine);
				}
			}
			return RemoveLastNewLine(splitA.ToString());
		}

        #endregion

        /// <summary>
        /// ●文字列の最後にある改行クラスを削る。
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string RemoveLastNewLine(string str) {
			// TrimEnd removes every trailing character found in Environment.NewLine, not just one
			// newline. On Windows, "a\r\n\r\n" becomes "a".
			str = str.TrimEnd(Environment.NewLine.ToCharArray());
			return str;
		}
		
		/// <summary>
		/// Returns the smaller of the width per character and half the height per line. For
		/// example, 200×60 with 10 characters and 3 lines gives min(20, 10) = 10.
		/// </summary>
		private static double GetFontsizeFromRectangleF(Graphics g, int maxLength, int maxLines, RectangleF drawRect) {
			double w1, h1;

			w1 = drawRect.Width / maxLength;
			h1 = drawRect.Height / 2 / maxLines;
			return Math.Min(w1, h1);
		}

        /// <summary>
        /// ●改行の数をカウントする。
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static int GetNumLines(string str) {
            // Counts "\r\n" pairs plus one, so "" gives 1 and "a\r\nb" gives 2. A lone "\n" is not
            // counted.
            System.Text.RegularExpressions.Regex ms = new System.Text.RegularExpressions.Regex("\r\n");
			return ms.Matches(str).Count + 1;
		}

        /// <summary>
        /// Real size × FDC zoom × 196 / screen DPI, at least 1. For example, 12 at zoom 1 and 96
        /// DPI gives 24.5.
        /// </summary>
        private static double ToDisplayFontSize(double fontSize, float DpiY) {
			return Math.Max(1, fontSize * FDCZoom() * VERTICAL_RESOLUTION_FINE / DpiY);
		}

		/// <summary>
		/// The inverse of ToDisplayFontSize: it rounds up at thousandths and then truncates to
		/// hundredths. For example, 24.5 at zoom 1 and 96 DPI gives 12000 → 1200 → 12.
		/// </summary>
		private static double ToRealFontSize(double fontSize, float DpiY) {
			return Math.Floor(Math.Ceiling(fontSize * (1000.0 * DpiY / (FDCZoom() * VERTICAL_RESOLUTION_FINE))) / 10) / 100;
		}

		/// <summary>
		/// Measures at the font's own size without shrinking, taking the line count from the
		/// string's CR/LF pairs. The output font size and fudge factor are discarded.
		/// </summary>
		private static SizeF GetStringSize(Graphics g, string str, Font font, RectangleF rect) {
			float fudgeFactor;
			string fontName = font.Name;
			double fontSize = font.Size;
			return GetStringSize(g, str, GetNumLines(str), fontName, ref fontSize, false, new SizeF(rect.Width, rect.Height), RoundMode.Ceiling, out fudgeFactor);
		}

        /// <summary>
        /// ●改行を含めて描画する文字列を描画するサイズを返す。
        /// </summary>
        /// <param name="g">Graphicクラス。</param>
        /// <param name="str">文字列。</param>
        /// <param name="lines">行数。</param>
        /// <param name="fontName">フォント名。</param>
        /// <param name="fontSize">フォントサイズ。</param>
        /// <param name="updateFontSize">フォント指定サイズがあっていない場合にサイズ変更する。</param>
        /// <param name="size">描画を行う矩形領域。</param>
        /// <returns>改行を含めた文字列を描画するサイズ。</returns>
		private static SizeF GetStringSize(Graphics g, string str, int lines, string fontName, ref double fontSize, bool updateFontSize, SizeF size, RoundMode mode, out float fudgeFactor) {
            // Measures the string in a typographic no-wrap box, with height taken as the measured
            // height times lines. If shrinking is off, or the rounded-up size fits the box, the
            // size is returned and the font size used is written back. Otherwise it lowers the
            // size and tries again.
            StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone();
            format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
            format.Alignment = StringAlignment.Near;
            format.LineAlignment = StringAlignment.Near;
			SizeF resultSize;
			bool canMeasure = true;
			double currentFontSize = fontSize;

			// Ends when the size reaches zero or when measuring gives an area of 1 or less. In
			// those cases control falls through to the fallback size below, and fontSize is left
			// unchanged.
			while (canMeasure) {
				if (currentFontSize <= 0) { break; }
				using (Font font = new Font(fontName, (float)currentFontSize)) {
                    resultSize = g.MeasureString(str, font, new SizeF(size.Width, size.Height), format);
					// 押し縮める文字数が多いほど誤差が大きくなることは
					// 1フィールドに入りきらなかった文字を折り返す時の現象から分かる。
					// 実験によると、押し縮める文字数が２文字でフィールドの文字数より小さい場合は、
					// 必ず正しい大きさで描画できる。
					if (1 < resultSize.Width * resultSize.Height) {

						// 「差し込み」可能文字数から、どれ位調整余白を入れた方がより正確に描画できるか？計算。
						fudgeFactor = 2f / Common.LenB(str);
						float f1, f2, f3;
                        f1 = (float)(Math.Floor(resultSize.Width * fudgeFactor) / fudgeFactor) / resultSize.Width;
                        f2 = (float)(Math.Ceiling(resultSize.Width * fudgeFactor) / fudgeFactor) / resultSize.Width;
                        f3 = (float)(Math.Round(resultSize.Width * fudgeFactor, MidpointRounding.AwayFromZero) / fudgeFactor) / resultSize.Width;
						switch (mode) {
						case RoundMode.Auto:
                            fudgeFactor = (resultSize.Width * f2 < size.Width) && (resultSize.Height * f2 < size.Height) ? f2		// 拡大してもOK
								: f1;
							break;
						case RoundMode.Ceiling:
							fudgeFactor = f2;
							break;
						case RoundMode.Floor:
							fudgeFactor = f1;
							break;
						case RoundMode.Round:
							fudgeFactor = f3;
							break;
						}
						fudgeFactor = fudgeFactor <= 0 ? 0.01F : fudgeFactor;
						fudgeFactor = 1F;

                        if (!updateFontSize ||
                            (Math.Ceiling((decimal)size.Width) >= Math.Ceiling((decimal)(resultSize.Width * fudgeFactor)) &&
                             Math.Ceiling((decimal)size.Height) >= Math.Ceiling((decimal)(resultSize.Height * lines * fudgeFactor)))) {
							// 矩形に収まったサイズを返す。
							fontSize = currentFontSize;
							// Both sides are rounded up to hundredths, with at least 2 for width
							// and 1 for height.
							return new SizeF(
								(float)(Math.Ceiling((decimal)Math.Max(2f, Math.Max(1f, resultSize.Width) * fudgeFactor) * 100) / 100),
								(float)(Math.Ceiling((decimal)Math.Max(1f, Math.Max(1f, resultSize.Height) * lines * fudgeFactor) * 100) / 100));
						}
						// The step is the larger overflow converted from pixels to points: the
						// height overflow per line at DpiY, or the width overflow per byte,
						// rounded up to an even byte count, at DpiX. For example, a measured
						// height of 20 over 2 lines in a 30-high box steps down by 10/2·72/96 =
						// 3.75 pt.
						currentFontSize -= Math.Max(
							(Math.Ceiling((float)resultSize.Height * lines) - size.Height) / lines * (72f / g.DpiY),
							(Math.Ceiling((float)resultSize.Width) - size.Width) / (Common.LenB(str) + Common.LenB(str)%2) * (72f / g.DpiX));
					} else {
						canMeasure = false;
					}
				}
			}

			fudgeFactor = 1;
			// The fallback is 2 per byte wide by 1 per line high, each counted as at least 1.
			return new SizeF(2 * Math.Max(1, Common.LenB(str)), 1 * Math.Max(1, lines));
		}

		/// <summary>
		/// ●値が数値かを判定。
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static bool IsNumeric(string str) {
			// Strips runs of characters other than digits, '-' and '.', and compares with the
			// original. Any string made only of those characters, including "" and "1-.2", counts
			// as numeric.
			Regex r = new System.Text.RegularExpressions.Regex("[^0-9-\\.]+");  // 0～9を許可
			return (str == r.Replace(str, ""));
		}

        /// <summary>
        /// ●文字数を返す。全角も半角も数える。
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static int LenB(string str) {
            // Shift_JIS byte count: one per single-byte character and two per double-byte one, so
            // "Aあ" gives 3. Null counts as 0.
            return System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(str ?? "");
        }

		/// <summary>
		/// VBのMidB関数を再現しての文字列取得
		/// </summary>
		/// <param name="str"></param>
		/// <param name="index"></param>
		/// <param name="count"></param>
		/// <returns></returns>
		public static string MidB(String str, ref int index, ref int count) {
			// index and count are Shift_JIS byte positions and both are written back. If index
			// falls on a trail byte it moves forward one and count shrinks by one. count is
			// clipped to the end, and dropped by one if the end would split a character. For
			// example, in "あい" index 0 with count 3 returns "あ" and sets count to 2.
			Encoding sjisEnc = Encoding.GetEncoding("Shift_JIS");
			byte[] sjisBytes = sjisEnc.GetBytes(str ?? "");
			if (0 < index && IsSplittedZenkaku(sjisBytes, index)) {
				index++;
				count--;
			}
			if (sjisBytes.Length <= index + count) {
				count = sjisBytes.Length - index;
			} else if (IsSplittedZenkaku(sjisBytes, index + count)) {
				count--;
			}
			if (1 <= count) {
				return sjisEnc.GetString(sjisBytes, index, count);
			}
			return "";
		}
		/// <summary>
		/// Walks from the start, stepping over each lead byte's trail byte. If the walk jumps past
		/// index, then index is a trail byte. For example, with bytes [lead, trail, 'A'] and index
		/// 1, j reaches 2, so the result is true.
		/// </summary>
		private static bool IsSplittedZenkaku(byte[] chars, int index) {
			int j = 0;
			for (j = 0; j < index; j++) {
				j += IsHiWordSjis(chars[j]) ? 1 : 0;
			}
			return index < j;
		}
		/// <summary>
		/// Treats 0x80–0x9F and 0xE0–0xFF as Shift_JIS lead bytes.
		/// </summary>
		private static bool IsHiWordSjis(byte b) {
			return (0x80 <= b && b <= 0x9F || 0xE0 <= b && b <= 0xFF);
		}


		#region メソッド

		#region 四角の描画用エディタの表示
		/// <summary></summary>
		public static void ShowEditor(DocumentArea documentArea) {
			// Edits the first selected object. The panel refreshes after the modal editor closes.
			ShowEditor(documentArea.Document.Items.GetSelectedObject(0));
			documentArea.Panel.Refresh();
		}
		/// <summary></summary>
		public static void ShowEditor(DrawArea drawArea, MouseEventArgs e) {
			// Looks only at selected objects whose exact type is DrawRectangle. The last one hit
			// at the mouse point becomes the target, and every other such rectangle is deselected,
			// even when none was hit.
			ArrayList Are2Deselect = new ArrayList();
			DrawRectangle target = null;

			for (int i = 0; i < drawArea.Document.Items.SelectionCount; i++) {
				DrawObject selectedObj = drawArea.Document.Items.GetSelectedObject(i);
				if (selectedObj.GetType() == typeof(DrawRectangle)) {
					if (((DrawRectangle)selectedObj).HitTest(e.Location) > -1) {
						target = (DrawRectangle)drawArea.Document.Items.GetSelectedObject(i);
					} else {
						Are2Deselect.Add(drawArea.Document.Items.GetSelectedObject(i));
					}
				}
			}

			for (int i = 0; i < Are2Deselect.Count; i++) {
				((DrawRectangle)Are2Deselect[i]).SetSelectedState(false);
			}

			if (target != null) {
				ShowEditor(target);
			}
			drawArea.Refresh();
		}

		/// <summary></summary>
		public static void ShowEditor(DrawObject drawObject) {
			// The object is cloned before the modal dialog so its state afterwards can be
			// compared. The document is marked dirty only for an exact DrawRectangle whose listed
			// settings or Rect changed. fontSize is compared as float, so tiny double differences
			// are ignored.
			if (drawObject != null) {
				IDrawObjectEditor editor = drawObject.GetEditor();
				if (editor != null) {
					var src_selected = (DrawObject)drawObject.Clone();

					editor.DrawSource = drawObject;
					editor.Document = drawObject.Parent.parentDocument;
					((Form)editor).ShowDialog();

					if (drawObject.GetType() == typeof(DrawRectangle)) {
						if (((DrawRectangle)drawObject).fitCharHeightToRect != ((DrawRectangle)src_selected).fitCharHeightToRect ||
							((DrawRectangle)drawObject).fitCharSizeToMaxLengthOfAllDatas != ((DrawRectangle)src_selected).fitCharSizeToMaxLengthOfAllDatas ||
							((DrawRectangle)drawObject).fitCharSizeToMaxLengthPerLine != ((DrawRectangle)src_selected).fitCharSizeToMaxLengthPerLine ||
							((DrawRectangle)drawObject).font != ((DrawRectangle)src_selected).font ||
							((DrawRectangle)drawObject).insertColumn1 != ((DrawRectangle)src_selected).insertColumn1 ||
							((DrawRectangle)drawObject).insertColumn2 != ((DrawRectangle)src_selected).insertColumn2 ||
							((DrawRectangle)drawObject).insertColumn3 != ((DrawRectangle)src_selected).insertColumn3 ||
							((DrawRectangle)drawObject).separator != ((DrawRectangle)src_selected).separator ||
							((DrawRectangle)drawObject).forceInsertPrePostString != ((DrawRectangle)src_selected).forceInsertPrePostString ||
							((DrawRectangle)drawObject).doWordWrap != ((DrawRectangle)src_selected).doWordWrap ||
							((DrawRectangle)drawObject).fontSizeCalculation != ((DrawRectangle)src_selected).fontSizeCalculation ||
							(float)((DrawRectangle)drawObject).fontSize != (float)((DrawRectangle)src_selected).fontSize ||
							((DrawRectangle)drawObject).horizontalAlign != ((DrawRectangle)src_selected).horizontalAlign ||
							((DrawRectangle)drawObject).verticalAlign != ((DrawRectangle)src_selected).verticalAlign ||
							((DrawRectangle)drawObject).postInsertString != ((DrawRectangle)src_selected).postInsertString ||
							((DrawRectangle)drawObject).preInsertString != ((DrawRectangle)src_selected).preInsertString ||
							((DrawRectangle)drawObject).Rect != ((DrawRectangle)src_selected).Rect) {
							drawObject.Parent.parentDocument.SetDirtyFlag(true);
						}
					}
				}
			}
		}

		/// <summary>
		/// Limits a drag offset so the bounding box of every DrawRectangle in objects stays between
		/// PICTURE_SIDE_MARGIN and MAX_LEFT across and inside the picture height down. Other object
		/// types do not affect the box.
		/// </summary>
		internal static Point ComputeTrueDelta(int deltaX, int deltaY, List<DrawObject> objects, Document doc) {
			Rectangle rect = new Rectangle(deltaX, deltaY, 0, 0);
			Rectangle found = new Rectangle();

			Point p = new Point(deltaX, deltaY);

			foreach (DrawObject obj in objects) {
				if (obj.GetType() == typeof(DrawRectangle)) {
					// Until the first rectangle is taken, Width and Height hold the box's right
					// and bottom edges. They become a real width and height below.
					if (found.Width == 0 && found.Height == 0) {
						found.X = ((DrawRectangle)obj).Rect.X;
						found.Y = ((DrawRectangle)obj).Rect.Y;
						found.Width = ((DrawRectangle)obj).Rect.X + ((DrawRectangle)obj).Rect.Width;
						found.Height = ((DrawRectangle)obj).Rect.Y + ((DrawRectangle)obj).Rect.Height;
					} else {
						found.X = ((DrawRectangle)obj).Rect.X < found.X ? ((DrawRectangle)obj).Rect.X : found.X;
						found.Y = ((DrawRectangle)obj).Rect.Y < found.Y ? ((DrawRectangle)obj).Rect.Y : found.Y;
						found.Width = found.Width < ((DrawRectangle)obj).Rect.X + ((DrawRectangle)obj).Rect.Width ? ((DrawRectangle)obj).Rect.X + ((DrawRectangle)obj).Rect.Width : found.Width;
						found.Height = found.Height < ((DrawRectangle)obj).Rect.Y + ((DrawRectangle)obj).Rect.Height ? ((DrawRectangle)obj).Rect.Y + ((DrawRectangle)obj).Rect.Height : found.Height;
					}
				}
			}
			found.Width -= found.X;
			found.Height -= found.Y;

			found = Common.ConvertToImageRect(found, doc);
			rect = Common.ConvertToImageRect(rect, doc);

			// For example, a box from 40 to 140 moved by −20 would start at 20, below 32, so the
			// offset becomes −8. A box ending at 1650 moved by 100 gets 1696 − 1650 = 46. With no
			// rectangles the box is empty at the origin, so any deltaX below 32 becomes 32.
			rect.X = (found.X + rect.X < PICTURE_SIDE_MARGIN) ?
				PICTURE_SIDE_MARGIN - found.X
				: (MAX_LEFT < found.X + found.Width + rect.X ? MAX_LEFT - found.X - found.Width : rect.X);
			// Top is kept at 0 or below it, and bottom at the background picture's height.
			rect.Y = (rect.Y < -found.Y) ? -found.Y :
				((doc.BackGround.Picture.Height - found.Y - found.Height < rect.Y) ?
				doc.BackGround.Picture.Height - found.Y - found.Height :
				rect.Y);
			rect = Common.ConvertToDisplayRect(rect, doc);
			p.X = rect.X;
			p.Y = rect.Y;

			return p;
		}

		/// <summary>
		/// ●小数点以下を切り上げて整数を返す。
		/// </summary>
		/// <returns></returns>
		public static double CeilingEx(double value) {
			// Rounds away from zero: 1.2 gives 2 and −1.2 gives −2.
			if (value >= 0) {
				return Math.Ceiling(value);
			} else {
				return Math.Floor(value);
			}
		}
		#endregion


		

		#region 1行毎の最大文字数
		internal static int GetPrintableLengthPerLine(Rectangle rect, Common.TextFont fontId, double fontSize) {
			return GetPrintableLengthPerLine(rect, Common.FontName(fontId), fontSize);
		}
		/// <summary>
		/// Fits a measured "A" across the rect. For example, a 100-wide rect and an "A" 7.5 wide
		/// give 13 characters.
		/// </summary>
		internal static int GetPrintableLengthPerLine(Rectangle rect, string fontName, double fontSize) {
			int printableLengthPerLine = 0;

			using (Graphics g = Graphics.FromHwnd(new IntPtr(0))) {
				using (Font f = new Font(fontName, (float)fontSize)) {
					GetRatioFromFontSize(fontSize);
					string str = "A";
					SizeF textSize = GetStringSize(g, str, f, new RectangleF(0, 0, rect.Width, rect.Height));
					printableLengthPerLine = (int)Math.Floor(rect.Width / textSize.Width);
				}
			}
			return printableLengthPerLine;
		}
		private static double GetRatioFromFontSize(double fontSize) {
			return GetRatioFromFontSize(fontSize, 1);
		}
		/// <summary>
		/// Font size times FDC zoom over the default 12 at this zoom. For example, 24 pt at zoom 1
		/// and FDC 1 gives 2.
		/// </summary>
		private static double GetRatioFromFontSize(double fontSize, double zoom) {
			return fontSize * FDCZoom() / (DEFAULT_FONT_SIZE * zoom);
		}
		#endregion

		#region 区切り記号
		/// <summary>区切り記号を取得する</summary>
		public static string GetSeparator(DrawRectangle dr) {
			return GetSeparator(dr.separator);
		}
		/// <summary>区切り記号を取得する</summary>
		public static string GetSeparator(Common.FieldSeparator separator) {
			// NoSeparate, and any other value, gives the empty string.
			if (separator == Common.FieldSeparator.Space) {
				return " ";
			} else if (separator == Common.FieldSeparator.NewLine) {
				return Environment.NewLine;
			} else {
				return "";
			}
		}
		#endregion
		
		#region 1行と1文書毎の最大文字数の取得（テンプレートから・データベースから）
		/// <summary>1行の最大文字数と必要な画像数を求める</summary>
		internal static int GetMaxLengthPerLine(string lines, Db db, bool doWordWrap, int printableLengthPerLine, ref int numFramesX, ref int numFramesY) {
			// For null or empty text, both frame counts are reset to 0 and 0 is returned.
			var maxLengthPerLine = 0;
			numFramesX = numFramesY = 0;

			if (lines == null || lines == "") {
				return maxLengthPerLine;
			}

			foreach (string line in lines.Split(new string[] { Environment.NewLine }, StringSplitOptions.None)) {
				var lengthPerLine = LenB(line);
				// With wrapping, each line adds the frames it needs at the printable width, so an
				// empty line still adds one. Without wrapping, each line adds exactly one.
				if (doWordWrap) {
					numFramesY += GetNumOfRequiredFrames(lengthPerLine, printableLengthPerLine);
				} else {
					numFramesY++;
				}
				maxLengthPerLine = Math.Max(maxLengthPerLine, lengthPerLine);
			}

            // Frames across come from the printable width when wrapping and from the longest line
            // otherwise. For example, lines "ABCDE" and "" wrapped at 4 give 3 frames down and 1
            // across.
            if (doWordWrap) {
                numFramesX = Common.GetNumOfRequiredFrames(printableLengthPerLine, MAX_LENGTH_SASHIKOMI);
            } else {
                numFramesX = Common.GetNumOfRequiredFrames(maxLengthPerLine, MAX_LENGTH_SASHIKOMI);
            }
            Console.WriteLine("numFramesX {0} : numFramesY {1}", numFramesX, numFramesY);

			return maxLengthPerLine;
		}
		#endregion
		
		#region 「行数」と「フィールド」からひつよな画像数をみつもる
		/// <summary></summary>
		public static int GetNumOfRequiredFrames(int length, int lengthPerFrame) {
			// A length of 0 still needs one frame, and lengthPerFrame must be non-zero. One more
			// frame is added when the remainder plus the frame count passes the frame size. For
			// example, (254,128) gives 2, but (255,128) gives 127+2 = 129 > 128, so 3.
			if(length == 0) return 1;
			int ret = (int)Math.Ceiling((float)length / (float)lengthPerFrame);
			if (lengthPerFrame < (length % lengthPerFrame + ret)) { ret++; }
			return ret;
		}
		#endregion
		
		#region テンプレートから完成形のテキストを作成
		/// <summary></summary>
		public static string MakeTemplate(string preInsertString, int insertColumn1, int insertColumn2, int insertColumn3, bool isExpert, Common.FieldSeparator separator) {
			// Expert mode returns only the prefix. Otherwise up to three placeholders follow, each
			// only while the ones before it are valid. The separator comes before the first
			// placeholder only when the prefix is non-empty. For example, "Mr.", columns 3, 0, 5
			// and Space give "Mr. [@3]".
			string tmpSeparator = Common.GetSeparator(separator);
			StringBuilder template = new StringBuilder();
			template.Append(preInsertString);

			if (!isExpert && Common.IsValidColumnId(insertColumn1)) {
				if (0 < template.Length) { template.Append(tmpSeparator); }
				template.AppendFormat("[@{0}]", insertColumn1);

				if (Common.IsValidColumnId(insertColumn2)) {
					template.Append(tmpSeparator);
					template.AppendFormat("[@{0}]", insertColumn2);

					if (Common.IsValidColumnId(insertColumn3)) {
						template.Append(tmpSeparator);
						template.AppendFormat("[@{0}]", insertColumn3);
					}
				}
			}
			return template.ToString();
		}
		#endregion
		
		#region テキストからテンプレートを置換して返す
		/// <summary></summary>
		public static string MakeTextWithTemplate(string template, DataGridViewCellCollection cells, bool isExpert, bool forceInsertPrePostString, string postInsertString, Common.FieldSeparator separator) {
			// Null cell values stay null, so the template code replaces their placeholders with
			// "".
			string[] fields = new string[cells.Count];
			for (int i = 0; i < cells.Count; i++) {
				fields[i] = (cells[i].Value == null) ? null : cells[i].Value.ToString();
			}
			return MakeTextWithTemplate(template, fields, isExpert, forceInsertPrePostString, postInsertString, separator);
		}
		/// <summary></summary>
		public static string MakeTextWithTemplate(string template, string[] fields, bool isExpert, bool forceInsertPrePostString, string postInsertString, Common.FieldSeparator separator) {
			// Each placeholder found is replaced in every place it occurs, so later matches of the
			// same id have nothing left to replace. "$" is doubled so field text is inserted
			// literally instead of as a regex substitution.
			string tmpSeparator = Common.GetSeparator(separator);

			bool hasContents = false;
			string result = template;
			var regex = new System.Text.RegularExpressions.Regex(@"(?<field>\[@(?<id>[0-9]+)\])");
			for (var match = regex.Match(template); match.Groups["field"].Success; match = match.NextMatch()) {
				// [@n] is 1-based. Column 0 (none), a column past the end of fields, or a null
				// value, becomes an empty string.
				int columnIndex = int.Parse(match.Groups["id"].Value) - 1;
				string tmp = (columnIndex < 0 || fields.Length <= columnIndex) ?
					"" :
					(fields[columnIndex] == null) ? "" : fields[columnIndex];

				result = System.Text.RegularExpressions.Regex.Replace(result, System.Text.RegularExpressions.Regex.Escape(match.Groups["field"].Value), tmp.Replace("$", "$$"));
				hasContents = hasContents || (tmp != "");
			}
			// The suffix is added only outside expert mode, when it is non-empty, and when forced
			// or some field was non-empty. It gets a separator only after non-empty text. For
			// example, "[@1]" with "ABC", suffix "様" and Space gives "ABC 様".
			if (!isExpert && 0 < postInsertString.Length) {
				if (forceInsertPrePostString || hasContents) {
					var sb = new StringBuilder();
					sb.Append(result);
					if (0 < result.Length) {
						sb.Append(tmpSeparator);
					}
					sb.Append(postInsertString);
					result = sb.ToString();
				}
			}
			// The final round trip makes the text only what Shift_JIS can represent, matching the
			// byte counts LenB and MidB work on.
			return UnicodeToShiftJISToUnicode(result);
		}

		public static string UnicodeToShiftJISToUnicode(string text) {
			Encoding sjis = Encoding.GetEncoding("Shift_JIS");
			// Characters Shift_JIS cannot encode come back as whatever the encoding's default
			// fallback writes.
			return sjis.GetString(sjis.GetBytes(text));
		}
		/// <summary></summary>
		public static string MakeTextWithTemplate(string template, bool getMax, Db db, bool isExpert, bool forceInsertPrePostString, string postInsertString, Common.FieldSeparator separator) {
			// getMax fills placeholders from db.MaxLengthStrings for worst-case sizing, otherwise
			// from db.RowFields for the current row.
			if (getMax) {
				return MakeTextWithTemplate(template, db.MaxLengthStrings, isExpert, forceInsertPrePostString, postInsertString, separator);
			}
			return MakeTextWithTemplate(template, db.RowFields, isExpert, forceInsertPrePostString, postInsertString, separator);
		}
		#endregion
		
		#region 
		/// <summary></summary>
		internal static bool HasContents(object obj) {
			return (0 < obj.ToString().Length);
		}
		
		/// <summary></summary>
		internal static bool IsValidColumnId(int id) {
			// Valid ids run from 1 to MAX_NUM_DATACOLUMNS inclusive, matching the 1-based [@n]
			// placeholders.
			return 0 < id && id < Common.MAX_NUM_DATACOLUMNS + 1;
		}
		#endregion
		
		#region 表示用の画像を書く
		/// <summary>着色して返す</summary>
		public static Image GetColoredImage(Image sourceImage, Color targetColor) {
			// No top margin: only black is recoloured.
			return GetColoredImage(sourceImage, targetColor, 0);
		}
		/// <summary>着色して返す</summary>
		public static Image GetColoredImage(Image sourceImage, Color targetColor, int topMargin) {
            // A null source returns null instead of an image.
            if (sourceImage == null) {
                return null;
            }

			int imageWidth = sourceImage.Width;
			int imageHeight = sourceImage.Height;
			// The bitmap is topMargin taller. The source is drawn from y = −topMargin, which moves
			// it down. The band at the top is filled white afterwards.
			Bitmap bitmap = new Bitmap(imageWidth, imageHeight + topMargin);
			// The new bitmap keeps the source's DPI, so resolution-based conversions on it match
			// the source.
			bitmap.SetResolution(sourceImage.HorizontalResolution, sourceImage.VerticalResolution);

			using (Graphics graph = Graphics.FromImage(bitmap)) {
                try {
                    // A multi-page image is copied as the selected page alone, and that copy is
                    // drawn (saving a multi-page TIFF to a stream crashes libgdiplus).
                    if (1 < sourceImage.GetFrameCount(FrameDimension.Page)) {
                        //マルチページTIFFの表示中のページを１つの画像にする処理
                        using (Bitmap source = new Bitmap(sourceImage)) {
                            DrawImage(graph, source, imageWidth, imageHeight, targetColor, topMargin);
                        }

                    } else {
                        // The colour map turns pure black into targetColor and leaves every other
                        // colour as it is.
                        graph.DrawImage(sourceImage,
                            new Rectangle(0, 0, imageWidth, imageHeight + topMargin),
                            0, -topMargin, imageWidth, imageHeight + topMargin,
                            GraphicsUnit.Pixel, SetColorMap(targetColor));
                    }

                } catch (Exception ex) {
                    // Drawing errors are only logged, and the bitmap is returned with whatever was
                    // drawn. The caller owns the returned bitmap.
                    Console.WriteLine(ex.Message);
                }
                // Filled after drawing, so the band above the shifted image is white.
                if (0 < topMargin) { graph.FillRectangle(Brushes.White, 0, 0, imageWidth, topMargin); }
			}

			return bitmap;
		}
		private static void DrawImage(Graphics graph, Image img, int imageWidth, int imageHeight, Color targetColor, int topMargin) {
			graph.DrawImage(img,
				new Rectangle(0, 0, imageWidth, imageHeight + topMargin),
				0, -topMargin, imageWidth, imageHeight + topMargin,
				GraphicsUnit.Pixel,
				SetColorMap(targetColor));
		}
		/// <summary>
		/// Returns the first encoder whose MIME type matches exactly, or null when none does.
		/// </summary>
		private static ImageCodecInfo GetEncoderInfo(string mimeType) {
			ImageCodecInfo[] encoders;
			encoders = ImageCodecInfo.GetImageEncoders();
			ImageCodecInfo encoder = null;

			for (int j = 0; j < encoders.Length; j++) {
				encoder = encoders[j];
				if (encoder.MimeType == mimeType) {
					return encoder;
				}
			}
			return null;
		}

		/// <summary>色変換テーブル</summary>
		public static ImageAttributes SetColorMap(Color NewColor) {
			// Only exact opaque black (ARGB 255,0,0,0) is remapped, so anti-aliased grey edges
			// keep their colour. The returned ImageAttributes is disposable and owned by the
			// caller.
			ColorMap[] colorMap;
			colorMap = new ColorMap[1];
			colorMap[0] = new ColorMap();
			colorMap[0].OldColor = Color.Black;
			colorMap[0].NewColor = NewColor;
			ImageAttributes ia = new ImageAttributes();
			ia.SetRemapTable(colorMap);
			return ia;
		}
		#endregion
    
		#endregion

        #region クラス
        /// <summary>
        /// SetSashikomiDetail fills this from the style fields the caller sets, and PrintText reads
        /// it back. It is a class, so a detail passed by ref is changed in place.
        /// </summary>
        public class SashikomiDetail {
            public TextFont fontId;             //フォント
            public FontSizeCalculation fontSizeCalc;// フォントサイズ計算方法
            public bool wordWrap;               // 折り返す・折り返さない
            public VerticalAlign vAlign;        //文字列の位置（上下）
            public HorizontalAlign hAlign;      //文字列の位置（左右）
            public int minLength;               // 差し込み表示される最小の文字数
            public int maxLength;               // 差し込み表示される最大の文字数
            public int minLines;                // 差し込み表示される最小の行数
            public int maxLines;                // 差し込み表示される最大の行数
            public bool tooSmallFont;           // 差し込みのフォントサイズが小さ過ぎます
            public bool tooSmallRect;           // 矩形の大きさを大きくしてください
            public bool overWidth;              // FAXイメージカラム幅以上の大きさになりました
            public bool overHeight;             // FAXイメージ行数以上の大きさになりました
            public bool overSashikomi;          // 差し込み数の最大値を超えています
            public double minFontSize;          // フォントサイズの最小値（参考値）
            public double maxFontSize;          // フォントサイズの最大値（参考値）
            public double fontSize;             // フォントサイズ
            public int maxLengthInRect;         // 矩形内に表示できる１行の最大文字数
            public int maxLinesInRect;          // 矩形内に表示できる最大行数
            public int numFramesX;              // １行を何枚のイメージで構成するか
            public int numFramesY;              // 指定された行数を何枚のイメージで構成するか
            public double spaceX;               // マージンX幅
            public double spaceY;               // マージンY幅
            public double yOffset;
            public double ySpace;
            /// <summary>
            /// Vertical stretch factor. PrintText scales by its inverse, and SetSashikomiDetail
            /// divides point Y values by it.
            /// </summary>
            public double ratioY;               // Y方向の倍率
            public SizeF minSize;               // 最小の大きさ
            /// <summary>
            /// Starts equal to minSize and is enlarged when wrapped text overflows.
            /// </summary>
            public SizeF minSizeUpdated;        // 更新後の最小の大きさ
            /// <summary>
            /// Width per byte and height per line of the laid-out text. PrintText uses it for
            /// mirrored rectangles.
            /// </summary>
            public SizeF CharSize = new SizeF();				// 枠内ぴったりな１文字の大きさ
            /// <summary>
            /// Parallel to StringOfFrames: entry j holds the start point of each chunk of line j,
            /// and PrintText draws from the first one.
            /// </summary>
            public List<PointF[]> PointOfFrames = new List<PointF[]>();
            public List<string[]> StringOfFrames = new List<string[]>();
            /// <summary>
            /// PrintText multiplies the display font size by this value.
            /// </summary>
            public float fudgeFactor = 1;
        }
        #endregion
    }
}
