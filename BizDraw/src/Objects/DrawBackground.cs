/*
 * Keeps a fax-style TIFF as the background of a drawing, with a design-mode tinted copy and a
 * preview-mode tinted copy built from it, and checks candidate TIFF files before they are
 * accepted. Setting PicturePath loads the file into memory and hands it to Picture, whose setter
 * selects page 0, rebuilds both copies, sizes the rectangle and raises PictureChanged.
 * SelectedFrame, Mode and the two colours also rebuild the copies when they change. The static
 * ValidateTiffFormat overloads check page count, bit depth, width, height and resolution page by
 * page, report problems in a message string and restore the previous path on failure. Draw paints
 * the copy for the current document mode and, in preview, adds header text from the current data
 * row for some merge modes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using BizDraw.Core;
using BizDraw.Objects.Editors;
using System.IO;

namespace BizDraw.Objects {
    /// <summary>
    /// 描画の背景を表す
    /// </summary>
    [Serializable]
    [ComVisible( false )]
    public class DrawBackground : DrawRectangle, ISerializable {
        #region メンバ
        private string _picturePath = "";   // 背景画像ファイル名

        /// <summary>
        /// Untinted multi-page source image. Its active frame follows _selectedFrame, and both
        /// tinted copies are derived from it.
        /// </summary>
        private Image _picture;	// 背景画像データ

        private bool _mustFine;	// ファインのみの指定かどうか(差し込みは常にこれ)
        /// <summary>
        /// -1 while no image is loaded, otherwise the page count read in the Picture setter.
        /// _selectedFrame uses the same -1 convention.
        /// </summary>
        private int _frameCount = -1; // ページ数
        private int _selectedFrame = -1; // 選択されているフレーム番号
        private Common.MergeMode _mode;	// 描画モード
        private Color _DesignColor;    // DesignMode時の描画色
        private Color _PreviewColor;   // PreviewMode時の描画色

        /// <summary>
        /// Rebuilt by UpdateDesignPicture whenever the image, frame, mode or DesignColor changes.
        /// The Picture getter and Draw return it in design mode.
        /// </summary>
        private Image _DesignPicture;  // DesignMode時の描画画像
        private Image _PreviewPicture; // PreviewMode時の描画画像
        #endregion
        #region プロパティ
        /// <summary>
        /// ファイル名
        /// </summary>
        public string PicturePath {
            get {
                return this._picturePath;
            }
            set {
                // The path is stored before Picture is assigned, so the PictureChanged event and
                // IsFirstPage already see the new path.
                this._picturePath = value;
                // An empty path clears the image through the Picture setter. That resets the frame
                // state but raises no event.
                if(this._picturePath == "") {// ファイルが無ければ、背景もなし
                    this.Picture = null;
                } else {
                    // No format checks happen here, and a missing or unreadable file throws.
                    // ValidateTiffFormat is the checked route.
                    this.Picture = LoadPictureByStream( value );
                }
            }
        }

        /// <summary>
        /// バイナリでファイルを開く、通常の Image.FromFile だとファイルを掴んだまま
        /// 使用後も解除されないので、ファイルメニューの使用中一覧を機能させるため、 
        /// この方法で開く。
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        private static Image LoadPictureByStream( string file ) {
            // The file is read once into a byte array and closed when the using blocks end, so the
            // file itself is not kept open.
            using( FileStream fs = new FileStream( file, FileMode.Open, FileAccess.Read ) )
            using( BinaryReader br = new BinaryReader( fs ) ) {
                // The MemoryStream is left open because a Bitmap created from a stream keeps
                // reading from it. fs.Length is cast to int, so the whole file must fit into one
                // array.
                MemoryStream ms = new MemoryStream( br.ReadBytes( (int) fs.Length ) );
                return new Bitmap( ms );
            }
        }
        /// <summary>
        /// filenameで指定するのがちゃんとしたTIFFファイルかどうか？
        /// mustfineがtrueの場合には、生成物が、ファインのみにする。
        /// 
        /// 主にコンストラクタで PicturePath の検証に使用する。
        /// 
        /// 指定されたファイルが正規のTIFFではない場合は、picturePathとpicture変数は変更されない。
        /// そうでない場合は、picturePathとpictureに値をセットする。
        /// </summary>
        /// <param name="filename">入力のTIFFファイル名</param>
        /// <param name="picturePath">指定されたTIFFファイル名、filenameが正常ならpicturePathにfilenameを代入</param>
        /// <param name="picture">指定されたTIFFファイル名のイメージ、そうでなければ何もしない</param>
        /// <param name="mustfine">指定されたTIFFファイルが標準かどうかの判定に使用するフラグ</param>
        /// <param name="message">ファイルの検証結果メッセージ、TIFFとして読み込むのに失敗した場合には、catch節でのメッセージをセット</param>
        public static void ValidateTiffFormat( string filename, ref string picturePath, ref Image picture, bool mustfine, ref string message ) {
            //mustfine状態がtrueなら、A4でなければならない
            DrawBackground.ValidateTiffFormat( filename, ref picturePath, ref picture, mustfine, mustfine, ref message );
        }

        /// <summary>
        /// 差し込み機能でのチェックを行う
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="picturePath"></param>
        /// <param name="picture"></param>
        /// <param name="mustfine"></param>
        /// <param name="mustA4"></param>
        /// <param name="message"></param>
        public static void ValidateTiffFormat( string filename, ref string picturePath, ref Image picture, bool mustfine, bool mustA4, ref string message ) {
            // Kept so that every rejection branch can put back the caller's previous path and
            // reload its image.
            string oldPicturePath = picturePath; // 差し込み元パス

            // 空ファイル名の場合はクリアする
            if( filename == "" ) {
                // An empty filename clears path and image and returns an empty message without
                // touching the disk.
                picturePath = "";
                picture = null;
                message = "";
                return;
            }

            // Collects one line per failed check. Its final text becomes message, so an empty
            // message means the file was accepted.
            StringBuilder sb = new StringBuilder();
            if( File.Exists( filename ) ) { // 存在しないファイル名が発生しても、Exceptionにならないための処置
                // 拡張子がTIFFであり、A4サイズ(1728x1257 200%ならば1728x2515)、モノクロならOKとする。
                if( Path.GetExtension( filename ).ToLower() == ".tif"
                    || Path.GetExtension( filename ).ToLower() == ".tiff" ) {
                    // このファイルの取得はStreamでの開くにしておくと、
                    // あとでファイルメニューの使用中が、使用不能のgrayになる
                    try {
                        int i;
                        bool result = true;

                        // A temporary copy used only for checking. It is disposed in the finally
                        // block, and the file is loaded again on success.
                        Image tmpPicture = LoadPictureByStream( filename);
                        try {
                            // 32ページを超える場合はエラー
                            if( 32 < tmpPicture.GetFrameCount( FrameDimension.Page ) ) {
                                // More than 32 pages rejects the whole file before any page is
                                // examined. Exactly 32 passes this test.
                                sb.Append( "・32ページを超えるTIFFファイルは追加できません。" + Environment.NewLine );
                                result = false;
                            } else {
                                for( i = 0; i < tmpPicture.GetFrameCount( FrameDimension.Page ); i ++ ) {
                                    // SelectActiveFrame makes Width, Height, resolution and
                                    // PixelFormat describe page i. Because of the result guard
                                    // below, pages after the first failing one are not examined,
                                    // so the message lists only that page's problems.
                                    tmpPicture.SelectActiveFrame( FrameDimension.Page, i );
                                    // 各ページ毎の検証
                                    if( result ) {
                                        // A page counts as monochrome if GDI+ reports 1bpp indexed
                                        // or the TIFF tag says one bit per sample. Either one is
                                        // enough.
                                        if( tmpPicture.PixelFormat != PixelFormat.Format1bppIndexed && !IsOneBitPerSample( tmpPicture ) ) {
                                            sb.Append( "・カラーTIFFファイルが指定されました。" + Environment.NewLine );
                                            result = false;
                                        }
                                        // With mustfine, every page gets the strict merge check.
                                        // Otherwise only page 0 does, when mustA4 is set, and
                                        // later pages may be A4 or B4. Through the five-argument
                                        // overload mustA4 equals mustfine.
                                        if( mustfine || ( mustA4 && i == 0 ) ) { // ファインのみ
                                            // The check is called before "&& result", so its size
                                            // messages are still appended when the colour check on
                                            // the same page has already failed.
                                            result = CheckValidImageUseSashikomi( tmpPicture, ref sb, mustfine ) && result;
                                        } else {    // 1ページ目のみA4なら他はB4でもOK
                                            result = CheckValidImage( tmpPicture, ref sb ) && result;
                                        }
                                    }
                                }
                            }
                        }
                        finally {
                            // Runs even when a check throws, so the temporary bitmap is released
                            // before the catch below.
                            if( tmpPicture != null ) tmpPicture.Dispose();
                        }

                        if( result ) {
                            // Only a fully passing file replaces the caller's path and image.
                            picturePath = filename;
                            picture = LoadPictureByStream( picturePath );
                            
                        } else {
                            // The heading goes in front of the collected lines: a heading, a blank
                            // line, then one bullet per failed check.
                            sb.Insert( 0, "以下のエラーのためファックス画像の読み込みを中止しました。" + Environment.NewLine + Environment.NewLine );
                            // On rejection the previous path is kept. Its image is reloaded only
                            // if that file still exists; otherwise picture keeps whatever the
                            // caller passed in.
                            picturePath = oldPicturePath;
                            if( File.Exists( picturePath ) ) {
                                picture = LoadPictureByStream( picturePath );
                            }
                        }
                    }
                    catch( Exception ee ) {
                        // The exact-type comparison matches ArgumentException itself, which the
                        // Bitmap constructor throws for data it cannot decode. Derived types such
                        // as ArgumentNullException take the else branch.
                        if( ee.GetType() == typeof( System.ArgumentException ) ) {
                            sb = new StringBuilder( "TIFFファイルではないか、破損したファイルです。" );
                            picturePath = oldPicturePath;
                            if( File.Exists( picturePath ) ) {
                                picture = LoadPictureByStream( picturePath );
                            }
                        } else {
                            // Any other failure clears both path and image instead of restoring
                            // the old ones, and the exception text is shown to the user.
                            sb = new StringBuilder( "以下のエラーが発生しました。" + Environment.NewLine + Environment.NewLine + ee.Message );
                            picturePath = "";
                            picture = null;
                        }
                            
                        
                    }
                } else { // 拡張子がTIFFでない
                    // The extension test ignores case and accepts only .tif or .tiff. The message
                    // is the same as for a missing file.
                    sb = new StringBuilder( "TIFFファイルではないか、ファイルが見つかりませんでした。" );
                    picturePath = oldPicturePath;
                    if( File.Exists( picturePath ) ) {
                        picture = LoadPictureByStream( picturePath );
                    }
                }
            } else { // 指定されたファイルの存在チェック失敗
                sb = new StringBuilder( "TIFFファイルではないか、ファイルが見つかりませんでした。" );
                picturePath = oldPicturePath;
                if( File.Exists( picturePath ) ) {
                    picture = LoadPictureByStream( picturePath );
                }
            }

            // Every branch except the empty-filename one ends here.
            message = sb.ToString();
        }

        /// <summary>
        /// TIFF自身の BitsPerSample(0x0102) が 1 かどうか（Mono は1ビットの画像を24bppで展開するため）
        /// </summary>
        private static bool IsOneBitPerSample( Image tmpPicture ) {
            // When the decoder exposes no BitsPerSample tag, the page counts as not one-bit.
            if( Array.IndexOf( tmpPicture.PropertyIdList, 0x0102 ) < 0 ) {
                return false;
            }
            byte[] value = tmpPicture.GetPropertyItem( 0x0102 ).Value;
            // The value holds one SHORT per sample, and only the first is read. For example, bytes
            // {1, 0} give 1 and pass, and {8, 0, 8, 0, 8, 0} give 8 and fail. Values shorter than
            // two bytes fail.
            return 2 <= value.Length && BitConverter.ToUInt16( value, 0 ) == 1;
        }

        /// <summary>
        /// 差込み用ところチェック
        /// </summary>
        /// <returns></returns>
        private static bool CheckValidImageUseSashikomi( Image tmpPicture, ref StringBuilder sb, bool mustfine ) {
            // Used for merge input. The width must be exactly A4, never B4, and each failure
            // appends a line to the shared builder rather than stopping early.
            bool result = true;

            // 幅 A4サイズのみOK
            if( tmpPicture.Width != Common.PICTURE_A4_WIDTH ) {
                sb.AppendFormat( "・幅が A4サイズ({0:#,##0}ピクセル)ではありません。" + Environment.NewLine, Common.PICTURE_A4_WIDTH );
                result = false;
            }
            // 高さは、A4は Imageだと1257、内部的な処理は2515でやるから(そこは通常FAXの原理と一緒で、高解像度で伸びるから大丈夫)
            if( mustfine ) { // ファインのみ
                // With mustfine, the fine height limit applies whatever the page's own resolution
                // is. The resolution itself is checked further down.
                if( tmpPicture.Height > Common.MAX_PICTURE_A4_HEIGHT_FINE ) {
                    sb.AppendFormat( "・高さが A4サイズ({0:#,##0}ピクセル)を超えています。" + Environment.NewLine, Common.MAX_PICTURE_A4_HEIGHT_FINE );
                    result = false;
                }
            } else {    // スタンダードが入っている
                // Without mustfine, the limit follows the page. Fine resolution gets the fine
                // limit and any other value gets the normal one, so an invalid resolution is
                // judged by the normal limit and then reported by the vertical check.
                if( tmpPicture.VerticalResolution == Common.VERTICAL_RESOLUTION_FINE ) {
                    if( tmpPicture.Height > Common.MAX_PICTURE_A4_HEIGHT_FINE ) {
                        sb.AppendFormat( "・高さが A4サイズ({0:#,##0}ピクセル)を超えています。" + Environment.NewLine, Common.MAX_PICTURE_A4_HEIGHT_FINE );
                        result = false;
                    }
                } else {
                    if( tmpPicture.Height > Common.MAX_PICTURE_A4_HEIGHT_NORMAL ) {
                        sb.AppendFormat( "・高さが A4サイズ({0:#,##0}ピクセル)を超えています。" + Environment.NewLine, Common.MAX_PICTURE_A4_HEIGHT_NORMAL );
                        result = false;
                    }
                }
            }
            // 解像度はFAXなら水平=204dpi,垂直(ファイン標準)=196dpi,98dpi
            if( tmpPicture.HorizontalResolution != Common.HORIZONTAL_RESOLUTION ) {
                sb.AppendFormat( "・水平解像度が {0}dpiではありません。" + Environment.NewLine, Common.HORIZONTAL_RESOLUTION );
                result = false;
            }
            // mustfineなら、196dpi以外はNGにする
            if( mustfine ) {
                if( tmpPicture.VerticalResolution != Common.VERTICAL_RESOLUTION_FINE ) {
                    sb.AppendFormat( "・垂直解像度が {0}dpiではありません。" + Environment.NewLine, Common.VERTICAL_RESOLUTION_FINE );
                    result = false;
                }

                // Tests the whole shared builder, so the hint is added if this page or the colour
                // check before it produced any message.
                if( sb.ToString() != "" ) {
                    sb.Append( "・差し込み機能を使う場合には、A4サイズのファイン画質のファックス画像を開いてください。" + Environment.NewLine );
                }
            } else {
                if( tmpPicture.VerticalResolution != Common.VERTICAL_RESOLUTION_FINE
                 && tmpPicture.VerticalResolution != Common.VERTICAL_RESOLUTION_NORMAL ) {
                    sb.AppendFormat( "・垂直解像度が {0}dpiでも {1}dpiでもありません。" + Environment.NewLine, Common.VERTICAL_RESOLUTION_FINE, Common.VERTICAL_RESOLUTION_NORMAL );
                    result = false;
                }

                // Mentions the first page because this branch is reached for page 0 when mustA4 is
                // set without mustfine.
                if( sb.ToString() != "" ) {
                    sb.Append("・差し込み機能を使う場合、2ファイル目以降も A4サイズの画像が先頭にあるファイルを指定してください。" + Environment.NewLine );
                }
            }
            return result;
        }

        /// <summary>
        /// チェック
        /// </summary>
        /// <returns></returns>
        private static bool CheckValidImage( Image tmpPicture, ref StringBuilder sb ) {
            // General check for pages that may be A4 or B4. Every test runs and appends its own
            // line, so one page can produce several messages.
            bool result = true;

            // 幅 A4/B4サイズのみOK
            if( tmpPicture.Width != Common.PICTURE_A4_WIDTH && tmpPicture.Width != Common.PICTURE_B4_WIDTH ) {
                // A width matching neither size skips the height test, since there is no height
                // limit to choose.
                sb.AppendFormat( "・幅が A4サイズ({0:#,##0}ピクセル)でもB4サイズ({1:#,##0}ピクセル)でもありません。" + Environment.NewLine, Common.PICTURE_A4_WIDTH, Common.PICTURE_B4_WIDTH );
                result = false;
            } else {
                // 1728幅ならA4、2048ならB4（正しい場合）
                if( tmpPicture.Width == Common.PICTURE_A4_WIDTH ) {
                    // As in the merge check, any vertical resolution other than fine selects the
                    // normal height limit for the width found.
                    if( tmpPicture.VerticalResolution == Common.VERTICAL_RESOLUTION_FINE ) {
                        if( tmpPicture.Height > Common.MAX_PICTURE_A4_HEIGHT_FINE ) {
                            sb.AppendFormat( "・高さが A4サイズ({0:#,##0}ピクセル)を超えています。" + Environment.NewLine, Common.MAX_PICTURE_A4_HEIGHT_FINE );
                            result = false;
                        }
                    } else {
                        if( tmpPicture.Height > Common.MAX_PICTURE_A4_HEIGHT_NORMAL ) {
                            sb.AppendFormat( "・高さが A4サイズ({0:#,##0}ピクセル)を超えています。" + Environment.NewLine, Common.MAX_PICTURE_A4_HEIGHT_NORMAL );
                            result = false;
                        }
                    }
                } else if( tmpPicture.Width == Common.PICTURE_B4_WIDTH ) {
                    if( tmpPicture.VerticalResolution == Common.VERTICAL_RESOLUTION_FINE ) {
                        if( tmpPicture.Height > Common.MAX_PICTURE_B4_HEIGHT_FINE ) {
                            sb.AppendFormat( "・高さが B4サイズ({0:#,##0}ピクセル)を超えています。" + Environment.NewLine, Common.MAX_PICTURE_B4_HEIGHT_FINE );
                            result = false;
                        }
                    } else {
                        if( tmpPicture.Height > Common.MAX_PICTURE_B4_HEIGHT_NORMAL ) {
                            sb.AppendFormat( "・高さが B4サイズ({0:#,##0}ピクセル)を超えています。" + Environment.NewLine, Common.MAX_PICTURE_B4_HEIGHT_NORMAL );
                            result = false;
                        }
                    }
                }
            }
            // 解像度はFAXなら水平=204dpi,垂直(ファイン標準)=196dpi,98dpi
            if( tmpPicture.HorizontalResolution != Common.HORIZONTAL_RESOLUTION ) {
                sb.AppendFormat( "・水平解像度が {0}dpiではありません。" + Environment.NewLine, Common.HORIZONTAL_RESOLUTION );
                result = false;
            }
            if( tmpPicture.VerticalResolution != Common.VERTICAL_RESOLUTION_FINE
                && tmpPicture.VerticalResolution != Common.VERTICAL_RESOLUTION_NORMAL ) {
                // Fine and normal are the only accepted vertical resolutions.
                // FitRectangleToPicture scales heights by the ratio to fine.
                sb.AppendFormat( "・垂直解像度が {0}dpiでも {1}dpiでもありません。" + Environment.NewLine, Common.VERTICAL_RESOLUTION_FINE, Common.VERTICAL_RESOLUTION_NORMAL );
                result = false;
            }
            return result;
        }

        /// <summary>
        /// 背景画像データを指定する
        /// </summary>
        public Image Picture {
            get {
                // Design時とプレビュー時では、色が異なる
                if( this.Parent.parentDocument.DesignMode ) {
                    return _DesignPicture;
                } else {
                    return _PreviewPicture;
                }
            }
            set {
                _picture = value;
                // Null clears the frame state and the tinted copies. The rectangle and the
                // PictureChanged event are left as they were.
                if( _picture == null ) {
                    _frameCount = -1;
                    _selectedFrame = -1;
                    _DesignPicture = null;
                    _PreviewPicture = null;
                } else {
                    // The frame count is read first, and a new image always starts on its first
                    // page, even if the previous image showed another page.
                    _frameCount = _picture.GetFrameCount( FrameDimension.Page );
                    _picture.SelectActiveFrame( FrameDimension.Page, 0 );
                    _selectedFrame = 0;

                    // Design時とプレビュー時では、色が異なる
                    this.UpdatePreviewPicture();
                    // Both copies are rebuilt before FitRectangleToPicture, which measures the
                    // image through this property's getter.
                    this.UpdateDesignPicture();

                    this.FitRectangleToPicture();
                    // The event carries the field _picturePath. When the image is set through
                    // PicturePath, it reports the new file; when Picture is set directly, it
                    // reports whatever path was stored.
                    OnPictureChanged( this, new PictureChangedEventArgs( PicturePath ) );
                }
            }
        }

        /// <summary>
        /// 設計時のカラー設定
        /// </summary>
        public Color DesignColor {
            get {
                return _DesignColor;
            }
            set {
                _DesignColor = value;
                // Only the copy for this mode is rebuilt, and the rectangle is left alone because
                // colour does not affect size.
                this.UpdateDesignPicture();
            }
        }

        /// <summary>
        /// プレビュー時のカラー設定
        /// </summary>
        public Color PreviewColor {
            get {
                return _PreviewColor;
            }
            set {
                _PreviewColor = value;
                this.UpdatePreviewPicture();
            }
        }

        /// <summary>
        /// 設計時画像作成
        /// </summary>
        private void UpdateDesignPicture() {
            // 色が指定されている場合はその色を適応
            _DesignPicture = Common.GetColoredImage( _picture, _DesignColor );
        }

        /// <summary>
        /// プレビュー時画像作成
        /// </summary>
        private void UpdatePreviewPicture() {
            // ヘッダを描画しないモードでは通常の色、それ以外は薄く表示する
            if( this.Mode == Common.MergeMode.なし
                || this.Mode == Common.MergeMode.差し込み
                || this.Mode == Common.MergeMode.s
                || this.Mode == Common.MergeMode.日付
               || (this.Mode == Common.MergeMode.q && !this.IsFirstPage()) ) {
                // These modes take this branch; q takes it only when the current page is not the
                // document's first page.
                _PreviewPicture = Common.GetColoredImage( _picture, _PreviewColor );
            } else {
                // Because q switches branch on the first page, changes to Mode or SelectedFrame
                // must rebuild this copy.
                _PreviewPicture = Common.GetColoredImage( _picture, _PreviewColor, Common.HEADER_HEIGHT );
            }
        }
        /// <summary>
        /// 最初のページか？
        /// </summary>
        /// <returns></returns>
        public bool IsFirstPage() {
            // True only when the document has at least one picture entry, this background shows
            // the first entry's file by exact string match, and page 0 is selected. An empty list
            // gives false.
            return 0 < this.Parent.parentDocument.Pictures.Count
                && this.PicturePath == this.Parent.parentDocument.Pictures[0].Filename
                && this.SelectedFrame == 0;
        }

        /// <summary>
        /// ピクチャーに矩形を合わせる
        /// </summary>
        public void FitRectangleToPicture() {
            // Without an image, nothing changes and the rectangle keeps its last size.
            if( Picture != null ) {
                using( Graphics g = Graphics.FromHwnd( new IntPtr( 0 ) ) ) {
                    // Width stays in pixels, and height is rescaled to fine resolution. For
                    // example, a page 1257 rows high whose vertical resolution is half of
                    // VERTICAL_RESOLUTION_FINE gets height 2514. The int cast truncates any
                    // fraction.
                    this.Rect = new Rectangle( 0, 0, Picture.Width, (int)((float)Picture.Height*Common.VERTICAL_RESOLUTION_FINE/Picture.VerticalResolution) );
                }
            }
        }

        /// <summary>
        /// 背景画像が変更された
        /// </summary>
        public event EventHandler PictureChanged;
        /// <summary>
        /// 背景画像が変更された時に呼び出せる
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A <see cref="PictureChangedEventArgs"/> that contains the event data.</param>
        protected void OnPictureChanged( object sender, PictureChangedEventArgs e ) {
            if( this.PictureChanged != null ) {
                // The handler receives PictureChangedEventArgs through the plain EventHandler
                // signature, so subscribers must cast e to read the path.
                this.PictureChanged( sender, e );
            }
        }

        /// <summary>
        /// ページ数
        /// </summary>
        public int FrameCount {
            get {
                return _frameCount;
            }
        }

        /// <summary>
        /// 選択されているフレーム
        /// </summary>
        public int SelectedFrame {
            get {
                return _selectedFrame;
            }
            set {
                // Any exception inside is caught and ignored, so assigning this property never
                // throws.
                try {
                    // An in-range value switches the page, rebuilds both copies, refits the
                    // rectangle and raises SelectedFrameChanged. For example, with 3 pages 0 to 2
                    // are accepted, while 3 or -1 are ignored without notice.
                    if( 0 <= value && value < this.FrameCount ) {
                        _picture.SelectActiveFrame( FrameDimension.Page, value );
                        _selectedFrame = value;

                        UpdatePreviewPicture();
                        UpdateDesignPicture();
                        this.FitRectangleToPicture();
                        this.OnSelectedFrameChanged( this, EventArgs.Empty );
                    } else if( this.FrameCount < 1 ) {
                        // With no image loaded FrameCount is -1, so this branch only refreshes the
                        // copies and raises no event.
                        UpdatePreviewPicture();
                        UpdateDesignPicture();
                    }
                } catch {
                }
            }
        }
        /// <summary>
        /// 選択されているフレームが変更された
        /// </summary>
        public event EventHandler SelectedFrameChanged;
        /// <summary>
        /// 選択されているフレームが変更された時に呼び出せる
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected void OnSelectedFrameChanged( object sender, EventArgs e ) {
            if( this.SelectedFrameChanged != null ) {
                this.SelectedFrameChanged( sender, e );
            }
        }

        /// <summary>
        /// ファイン以外は、処理しない
        /// </summary>
        public bool MustFine {
            get {
                return _mustFine;
            }
            set {
                _mustFine = value;
            }
        }
        #endregion

        #region コンストラクタ(title:CollectObject)
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DrawBackground()
            : base() {
            // The colours are set through their properties, so both tinted copies are built here
            // once, before any image exists.
            this.SetDefaultColor();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="x">左位置</param>
        /// <param name="y">上位置</param>
        /// <param name="width">幅</param>
        /// <param name="height">高さ</param>
        public DrawBackground( int x, int y, int width, int height )
            : base( x, y, width, height ) {
            this.SetDefaultColor();
        }
        #endregion

        #region 描画時に使用
        /// <summary>
        /// ColorMapの設定（作成）
        /// </summary>
        /// <returns>ColorMap</returns>
        private ImageAttributes SetColorMap() {
            // Builds the attributes from the preview colour only, whatever the document mode.
            return Common.SetColorMap( this.PreviewColor );
        }

        #region IDrawObject メンバ
        /// <summary>
        /// オブジェクトを編集するためのインターフェースを返す
        /// </summary>
        /// <returns><see cref="IDrawObjectEditor"/></returns>
        public override IDrawObjectEditor GetEditor() {
            // The background has no editor, so callers get null.
            return null;
        }

        /// <summary>
        /// (BackgroundDrawObjectの)描画
        /// </summary>
        /// <param name="g">描画に使用する <see cref="Graphics"/></param>
        public override void Draw( Graphics g ) {
            // 背景の描画
            if( this.Picture != null ) {
                // Design時に描画される
                if( this.Parent.parentDocument.DesignMode ) {
                    // Drawn into the object's rectangle, whose height FitRectangleToPicture has
                    // already scaled to fine resolution.
                    g.DrawImage( this._DesignPicture, 0, 0, this.Rect.Width, this.Rect.Height );
                } else {
                    g.DrawImage( this._PreviewPicture, 0, 0, this.Rect.Width, this.Rect.Height );

                    // 差し込みと通常以外なら、ヘッダを描画
                    if( this.Mode != Common.MergeMode.なし
                        && this.Mode != Common.MergeMode.差し込み) {
                        // Header text is taken from the data row only when a database, a current
                        // row and imported tables exist and the row has more than five columns.
                        // Otherwise the previous HeaderText stays, starting with the sample text.
                        if( this.Parent.parentDocument.Db != null && this.Parent.parentDocument.Db.Row != null && this.Parent.parentDocument.Db.Import != null) {
                            if(0 < this.Parent.parentDocument.Db.Import.Tables.Count && 5 < this.Parent.parentDocument.Db.Row.ItemArray.Length ) {
                                // An empty 送信フラグ counts as true, as in the result grid. Column 5
                                // supplies the header text.
                                if( this.Parent.parentDocument.Db.Row["送信フラグ"].ToString() == "" || bool.Parse( this.Parent.parentDocument.Db.Row["送信フラグ"].ToString() ) ) {
                                    // bool.Parse accepts only True or False in any letter case, so
                                    // any other non-empty text in 送信フラグ throws here.
                                    this.HeaderText = this.Parent.parentDocument.Db.Row[5].ToString();
                                }
                            }
                        }
                        // 日付 and any mode not listed draw no header here. q and 漢字宛名 draw it only
                        // on the document's first page, with no date-header offset.
                        switch( this.Mode ) {
                            case Common.MergeMode.日付:
                                break;

                            case Common.MergeMode.q:
                                if( this.IsFirstPage() ) {
                                    this.DrawHeaderText( g, this.HeaderText, false, this._PreviewColor );
                                }
                                break;

                            case Common.MergeMode.漢字宛名:
                                if( this.IsFirstPage() ) {
                                    this.DrawHeaderText( g, this.HeaderText, false, this._PreviewColor );
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 日付とページ番号を表示する形式のヘッダを描画する
        /// </summary>
        /// <param name="g"></param>
        private void DrawDateTimeHeader( Graphics g, Color color ) {
            // The page number is counted across the whole document, not within this file. For
            // example, page 3 of 5 gives "03P/05P" and page 5 of 5 gives "05P/END".
            int clipPageNo = this.Parent.parentDocument.Pictures.GetPageByFileFrame( this.PicturePath, this.SelectedFrame );
            this.DrawHeaderText( g, string.Format( "{0} （ [お客様番号] または [メールアドレス] ）□MAIL>FAX  {1:D2}P/{2}"
                                                            , "YYYY/MM/DD hh:mm", clipPageNo, this.Parent.parentDocument.Pictures.FrameCount == clipPageNo ? "END" : string.Format( "{0:D2}P", this.Parent.parentDocument.Pictures.FrameCount ) ), false, color );
        }
        /// <summary>
        /// ヘッダ文字列を描画する
        /// </summary>
        /// <param name="g"></param>
        /// <param name="text"></param>
        private void DrawHeaderText( Graphics g, string text, bool hasDateTimeHeader, Color color ) {
            // When a date header is drawn above, the text moves down by HEADER_HEIGHT to sit below
            // it.
            int paperShift = hasDateTimeHeader ? Common.HEADER_HEIGHT : 0;
            string forPaintText = Common.UnicodeToShiftJISToUnicode( text );
            // Splits at the first □ only, so any further □ characters stay in the right part. Text
            // without □ is drawn on the left only.
            string [] texts = forPaintText.Split( new string []{ "□" }, 2, StringSplitOptions.None );
            StringFormat sf = StringFormat.GenericTypographic;
            sf.Alignment = StringAlignment.Near;
            using( Font font = new Font( "ＭＳ 明朝", 26f ) ) {
                using( SolidBrush brush = new SolidBrush( color ) ) {
                    // The left part starts 64 pixels in from the left edge and 2 pixels below the
                    // shift.
                    g.DrawString( texts[0], font, brush, new RectangleF( 64f, paperShift + 2, this.Rect.Width, this.Rect.Height ), sf );
                    if( 1 < texts.Length ) {
                        sf.Alignment = StringAlignment.Far;
                        // The rectangle is moved 96 pixels left, so the right-aligned text ends 96
                        // pixels before the right edge.
                        g.DrawString( texts[1], font, brush, new RectangleF( -96f, paperShift + 2, this.Rect.Width, this.Rect.Height ), sf );
                    }
                }
            }
            sf.Dispose();
        }
        #endregion

        #endregion

        #region ビヘイビア(title:CollectVehavior)
        /// <summary>
        /// シリアライズ
        /// </summary>
        /// <param name="info">データ</param>
        /// <param name="context">コンテキスト</param>
        public new void GetObjectData( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) {
            // The class lists ISerializable itself, so the interface call maps to this method
            // rather than to the base one.
            base.GetObjectData( info, context );
            // Stores what the Picture getter returns, which is the tinted copy for the document's
            // current mode, so Parent must be set at this point.
            info.AddValue( "Picture", this.Picture );
            info.AddValue( "PicturePath", this.PicturePath );
        }

        /// <summary>
        /// デシリアライズのためのコンストラクタ
        /// </summary>
        /// <param name="info">データ</param>
        /// <param name="context">コンテキスト</param>
        public DrawBackground( SerializationInfo info, StreamingContext context )
            : base( info, context ) {
            // Parent is not set yet while deserializing, so the fields are restored without the
            // setters, which read Parent.
            this._picture = (Image)info.GetValue( "Picture", typeof( Image ) );
            // Frame count, selected frame and tinted copies keep their initial values here.
            // _frameCount stays -1 until Picture or PicturePath is assigned again.
            this._picturePath = info.GetString( "PicturePath" );
        }
        #endregion

        #region ユーティリティ
        /// <summary>
        /// デフォルトの色設定
        /// </summary>
        private void SetDefaultColor() {
            // Each setter rebuilds its own copy, and the rebuild for PreviewColor also reads Mode.
            this.DesignColor = Common.ColorGray;
            this.PreviewColor = Common.ColorOriginal;
        }

        /// <summary>
        /// 描画モード
        /// </summary>
        public Common.MergeMode Mode {
            get {
                return _mode;
            }
            set {
                // Mode decides whether the preview copy gets the header band, so both copies are
                // rebuilt and the rectangle refitted. No event is raised.
                _mode = value;

                // Design時とプレビュー時では、色が異なる
                this.UpdatePreviewPicture();
                this.UpdateDesignPicture();

                this.FitRectangleToPicture();
            }
        }
        /// <summary>
        /// DrawHeaderText draws the text before □ on the left of the header and the text after it
        /// on the right.
        /// </summary>
        private string _HeaderText = "サンプルテキスト（左側）□サンプルテキスト（右側）"; // 描画モードが漢字の場合のヘッダ
        /// <summary>
        /// 描画モードが漢字の場合のヘッダ
        /// </summary>
        public string HeaderText {
            get {
                return _HeaderText;
            }
            set {
                _HeaderText = value;
            }
        }
        #endregion
    }
    /// <summary>
    /// 画像が変更されたイベントのイベントデータを格納するクラス
    /// </summary>
    public class PictureChangedEventArgs : EventArgs {
        /// <summary>
        /// Filled from _picturePath when the Picture setter raises PictureChanged.
        /// </summary>
        public string PicturePath;

        public PictureChangedEventArgs( string filename ) {
            this.PicturePath = filename;
        }
    }
}
