/*
 * Shows a dialog that lets the user check, page by page, the broadcast list built from the
 * database rows flagged for sending, then writes each page of that list to a file and, in send
 * mode, starts an external sender process. The constructor stores the caller's address, subject,
 * page size, interval and modes, and reads the row count and picture sizes from the document. Load
 * builds page 1 and derives the page count. The previous and next buttons rebuild one page at a
 * time through GetSqlWithLimit and MakeSendList, sharing _nextIndex and _prevIndex as the paging
 * position. The send button runs MakeList, which writes one file per page and chains an MD5 digest
 * across the pages. _stop and _abort are shared flags: the size prompt, an error or a second click
 * on the send button can set them to halt a run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Security.Cryptography;
using BizDraw.Core;
using BizDraw.Objects;
using AtesakiDb;

namespace alleTia
{
    public partial class PreviewMail : Form
    {
        /// <summary>
        /// Row filter added to every query, so only rows whose send flag is true are previewed or
        /// written.
        /// </summary>
        private const string condition = "送信フラグ=true";

        /// <summary>
        /// Address and subject as last confirmed; btnSend_Click copies them from the text boxes
        /// before a run.
        /// </summary>
        private string _address = "";
        private string _subject = "";
        /// <summary>
        /// One-based page shown in the preview. Each page holds at most _splitNum rows.
        /// </summary>
        private int _page = 1;
        /// <summary>
        /// Page count, set in Load to ceil(_targetNum / _splitNum). With 2,500 rows and pages of
        /// 1,000, this is 3.
        /// </summary>
        private int _pageMax = 1;
        /// <summary>
        /// Rows to process. The constructor takes it from _db.RowCount, and Load forces it to 1 in
        /// test mode.
        /// </summary>
        private int _targetNum = 10000;
        private int _splitNum = 3000;
        /// <summary>
        /// Seconds between batches. It is shown to the user and used in the estimated finish time.
        /// </summary>
        private int _interval = 1;
        /// <summary>
        /// When true, MakeList may ask about the mail size. It is switched off while paging and
        /// after the question has been answered once.
        /// </summary>
        private bool showWarning = true;
        /// <summary>
        /// Page that MakeList is currently writing; it is used only in progress labels.
        /// </summary>
        private int _pageInProgress = 0;

        /// <summary>
        /// Set by the caller after construction and before the form is shown. The constructor
        /// resets it to false, and Load reads it.
        /// </summary>
        public bool IsTest { get; set; }

        /// <summary>
        /// Value of 整理番号 for the single row sent in test mode.
        /// </summary>
        public int IdRow { get; set; }
        /// <summary>
        /// Test-mode field values. When set, they replace the database columns in the generated
        /// list.
        /// </summary>
        public string[] RowsString { get; set; }
        /// <summary>
        /// Test-mode fax number. When it is not empty, it replaces every row's number.
        /// </summary>
        public string TestFaxNum { get; set; }

        private Document _document;
        private Db _db;
        /// <summary>
        /// Set by the stop click, the size prompt, a write error or a build error. Each loop checks
        /// it after its UI updates and leaves early.
        /// </summary>
        private bool _stop = false;
        /// <summary>
        /// Set by MakeList when the user declines to clear the target folder or cancels the folder
        /// choice. btnSend_Click then returns to the ready state without reporting a stop.
        /// </summary>
        private bool _abort = false;
        private Cursor _cursor;

        /// <summary>
        /// Selects the list header and the field layout written for each row.
        /// </summary>
        private RibbonForm1.SendingMode _mode;
        /// <summary>
        /// Chooses between sending, which writes to common.GetFolder() and starts the sender, and
        /// saving to a folder the user picks.
        /// </summary>
        private RibbonForm1.ListMode _list;

        /// <summary>
        /// Paging position passed by ref to every GetSqlWithLimit call. Next starts from _prevIndex
        /// and Previous from _nextIndex.
        /// </summary>
        private int _nextIndex = 0;
        private int _prevIndex = 0;

        /// <summary>
        /// Total size in bytes of the document's picture files. It is added to the list size when
        /// checking the mail size threshold.
        /// </summary>
        private int _PicturesBytes;

        public int Page { get { return _page; } }
        public string Address { get { return _address; } }
        public string Subject { get { return _subject; } }
        /// <summary>
        /// Holds the cursor saved by SetMouseCursorWait, so that ResetMouseCursor can put it back.
        /// </summary>
        private Cursor MyCursor
        {
            get
            {
                return _cursor;
            }
            set
            {
                _cursor = value;
            }
        }
        #region 初期化

        public PreviewMail(string address, string subject, int splitNum, int interval, RibbonForm1.SendingMode sending, RibbonForm1.ListMode list, Document document)
        {
            // Previous is disabled from the start because the dialog always opens on page 1.
            InitializeComponent();
            btnPrevPage.Enabled = false;
            _address = address;
            _subject = subject;
            _splitNum = splitNum;
            _interval = interval;
            _mode = sending;
            _list = list;

            _document = document;
            // _db and _targetNum come from the document, so the document must already have its
            // data loaded.
            _db = _document.Db;
            _targetNum = _db.RowCount;

            IsTest = false;

            // The long total is cast to int here and compared in MakeList with the list byte
            // count.
            _PicturesBytes = (int)GetPicturesBytes();
        }

        /// <summary>
        /// サイズ取得
        /// </summary>
        private long GetPicturesBytes()
        {
            // Sums the on-disk lengths of all picture files. With no pictures the result is 0.
            int i;
            long r = 0;
            for (i = 0; i < _document.Pictures.Count; i++)
            {
                // FileInfo.Length throws if a picture file does not exist.
                r += new FileInfo(_document.Pictures[i].Filename).Length;
            }
            return r;
        }

        private void PreviewMail_Load(object sender, EventArgs e)
        {
            // Builds the preview of page 1 and fills in the summary labels. If building the list
            // sets _stop, the dialog closes right away.
            SetMouseCursorWait();

            string sql;
            if (IsTest)
            {
                // Test mode filters on the single 整理番号 instead of the send flag, so exactly one
                // row and one page are expected.
                sql = _db.GetSqlWithLimit(_page, _splitNum, -1, string.Format("整理番号={0}", IdRow), Db.Order.Ascending, ref _nextIndex, ref _prevIndex);
                _targetNum = 1;
                _pageMax = 1;
            }
            else
            {
                sql = _db.GetSqlWithLimit(_page, _splitNum, -1, condition, Db.Order.Ascending, ref _nextIndex, ref _prevIndex);
            }
            // This is computed after both branches, so in test mode it gives ceil(1 / _splitNum),
            // which is 1 for any page size of 1 or more.
            _pageMax = (int)Math.Ceiling((double)_targetNum / (double)_splitNum);
            SetPageLabel(_page);
            SetPageButton(_page);
            SetSubject(_page);

            // At load showWarning is still true, so building page 1 can already ask about the mail
            // size. Answering No there sets _stop, and the form then closes.
            SetPageBody(MakeSendList(_mode, sql).ToString());
            tbAddress.Text = _address;
            if (_list == RibbonForm1.ListMode.送信)
            {
                this.Text = "送信内容の確認";
                // {1} is the document's frame count and {0} the row count. The format string puts
                // them in the opposite order to the arguments.
                lbTargetNum.Text = string.Format("ページ数：{1}ページ　送信対象：{0:#,##0}件", _targetNum, _document.Pictures.FrameCount);
                // Send mode treats exactly _splitNum rows as one batch. Save mode below uses a
                // strict less-than.
                if (_targetNum <= _splitNum)
                {
                    lbComment.Text = string.Format("{0:#,##0}件の宛先データを1度に送信します。", _targetNum);
                }
                else
                {
                    lbComment.Text = string.Format("{0:#,##0}件ずつに分割し、{1}秒間隔で送信します。", _splitNum, _interval);
                }
                // Estimate is now plus one interval between each pair of batches. With 3 pages and
                // 30 seconds, it is 60 seconds from now, shown as month/day hour:minute.
                lbFinishTime.Text = string.Format("なお終了予定時刻は {0}です。", DateTime.Now.AddSeconds((_pageMax - 1) * _interval).ToString("M/d HH:mm"));
                btnSend.Text = "送信(&S)";
            }
            else
            {
                this.Text = "保存内容の確認";
                lbTargetNum.Text = string.Format("保存対象：{0:#,##0}件", _targetNum);
                if (_targetNum < _splitNum)
                {
                    lbComment.Text = string.Format("{0:#,##0}件の宛先データを同報ファイルとして保存します。", _targetNum);
                }
                else
                {
                    lbComment.Text = string.Format("{0:#,##0}件ずつに分割した同報ファイルを保存します。", _splitNum, _interval);
                }
                lbFinishTime.Text = "";
                btnSend.Text = "保存(&S)";
            }

            ResetMouseCursor();
            // _stop can only be set here by MakeSendList during this load, from a build error or a
            // No at the size prompt.
            if (_stop)
            {
                Close();
            }
        }

        /// <summary>
        /// ページ毎の件名
        /// </summary>
        void SetSubject(int page)
        {
            // The subject box holds the base subject. The label beside it shows the page as six
            // digits, so page 12 reads "- 000012".
            tbSubject.Text = _subject;
            lbSubject.Text = string.Format("- {0:D6}", page);
        }

        #endregion

        #region ボタン処理

        /// <summary>
        /// Rebuilds the preview for the page before the current one. Controls stay disabled while
        /// the query and list are built.
        /// </summary>
        private void btnPrevPage_Click(object sender, EventArgs e)
        {
            SetMouseCursorWait();
            SetEnable(false);

            _page--;

            // The descending query starts from _nextIndex, so it walks back from the current page.
            // The call updates both indexes by ref for the next move.
            StringBuilder sql = new StringBuilder(_db.GetSqlWithLimit(_page, _splitNum, _nextIndex, condition, Db.Order.Descending, ref _nextIndex, ref _prevIndex));

            SetPageLabel(_page);
            SetSubject(_page);
            // Browsing must not ask about mail size, so the warning is turned off for this build
            // only and then turned back on.
            showWarning = false;
            sql = MakeSendList(_mode, sql.ToString());
            showWarning = true;
            SetPageBody(sql.ToString());
            // Lets the form repaint the new body before the cursor and the controls are restored.
            Application.DoEvents();

            ResetMouseCursor();
            SetEnable(true);
        }

        /// <summary>
        /// Same steps as Previous, but it goes forward from _prevIndex in ascending order.
        /// </summary>
        private void btnNextPage_Click(object sender, EventArgs e)
        {
            SetMouseCursorWait();
            SetEnable(false);

            _page++;

            // The page label and subject are updated before the list is built, so they show the
            // target page while the body is being built.
            StringBuilder sql = new StringBuilder(_db.GetSqlWithLimit(_page, _splitNum, _prevIndex, condition, Db.Order.Ascending, ref _nextIndex, ref _prevIndex));

            SetPageLabel(_page);

            SetSubject(_page);

            showWarning = false;
            sql = MakeSendList(_mode, sql.ToString());
            showWarning = true;
            SetPageBody(sql.ToString());
            Application.DoEvents();

            ResetMouseCursor();
            SetEnable(true);
        }

        /// <summary>
        /// The same button starts a run and, while its text is the stop text, requests a stop.
        /// MakeList keeps the UI responsive through DoEvents, so the second click arrives here
        /// during the run and only sets _stop.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            //送信最中ならキャンセルに。
            if (btnSend.Text == "送信(&S)" || btnSend.Text == "保存(&S)")
            {
                // Flags left over from a previous run are cleared before a new one starts.
                _stop = false;
                _abort = false;

                // An address is required only when sending. Save mode skips both the empty check
                // and the format check below.
                if (_list == RibbonForm1.ListMode.送信 && tbAddress.Text == "")
                {
                    MessageBox.Show(this.Parent, "メールアドレスを入力してください。", "操作の確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                Regex _regexMail = new Regex(@"^(?:[-!#-'*+/-9=?A-Z^-~]+(?:\.[-!#-'*+/-9=?A-Z^-~]+)*|""(?:[!#-\[\]-~]|\\[\x09 -~])*"")@[-!#-'*+/-9=?A-Z^-~]+(?:\.[-!#-'*+/-9=?A-Z^-~]+)*$");
                // The pattern allows an unquoted or quoted local part, then @, then dot-separated
                // atoms. It lists only upper-case letters A to Z and is matched case-sensitively.
                if (_list == RibbonForm1.ListMode.保存 || _regexMail.IsMatch(tbAddress.Text))
                {
                    _address = tbAddress.Text;
                    _subject = tbSubject.Text;

                    // Showing the stop text keeps btnSend enabled in SetEnable, so the user can
                    // stop the run while MakeList is working.
                    btnSend.Text = "中止(&S)";

                    MakeList();
                    Application.DoEvents();
                    SetEnable(true);
                    SetPageLabel(_page);
                    SetPageButton(_page);

                    SetSubject(_page);

                    ResetMouseCursor();
                    // A stop during MakeList restores the progress bar, the warning flag and the
                    // button text, then returns. No file is sent and the dialog stays open.
                    if (_stop == true)
                    {
                        MessageBox.Show(this, "同報ファイルの生成を中止しました。", "操作の確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        _stop = false;
                        pgProgress.Value = 0;
                        showWarning = true;
                        if (_list == RibbonForm1.ListMode.送信)
                        {
                            btnSend.Text = "送信(&S)";
                        }
                        else
                        {
                            btnSend.Text = "保存(&S)";
                        }
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(this.Parent, "メールアドレスが間違っています。確認してください。", "操作の確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Abort means that nothing was generated, because the user declined a prompt. The
                // form returns to its ready state without any message.
                if (_abort == true)
                {
                    btnSend.Text = (_list == RibbonForm1.ListMode.送信) ? "送信(&S)" : "保存(&S)";
                    SetEnable(true);
                    SetPageLabel(_page);
                    SetPageButton(_page);

                    SetSubject(_page);

                    ResetMouseCursor();
                    return;
                }


                if (_list == RibbonForm1.ListMode.送信)
                {
                    MessageBox.Show(
                        "同報ファイルを送信します。\nBizFAX スマートキャスティングツールは終了していただいてかまいません。",
                        "操作の確認",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    // The sender is started and the dialog closes with OK without waiting for the
                    // process. In save mode only the files remain.
                    CallMail2Fax();

                    DialogResult = DialogResult.OK;
                }
                else
                {
                    MessageBox.Show(
                        "同報ファイルの保存が完了しました。",
                        "BizFAX スマートキャスティングツール",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);

                    DialogResult = DialogResult.OK;
                }
                Close();
            }
            else
            {
                // Only sets the flag. The running MakeList loop checks it after each page build
                // and after each file write.
                _stop = true;
            }
        }

        /// <summary>
        /// iFAXm2f.exe の起動
        /// </summary>
        private void CallMail2Fax()
        {
            // Builds a single command line. Each value is wrapped in double quotes and followed by
            // a space, and the receiving process reads them by position.
            StringBuilder teldeZaArgs = new StringBuilder();
            teldeZaArgs.AppendFormat("\"{0}\" ", Properties.Settings.Default.teldeZaUser);
            // Only some values pass through EscapeArgument. The others are inserted inside the
            // quotes as they are.
            teldeZaArgs.AppendFormat("\"{0}\" ", EscapeArgument(Properties.Settings.Default.teldeZaPassword));
            teldeZaArgs.AppendFormat("\"{0}\" ", EscapeArgument(_address));
            teldeZaArgs.AppendFormat("\"{0}\" ", EscapeArgument(_subject));
            teldeZaArgs.AppendFormat("\"{0}\" ", EscapeArgument(Properties.Settings.Default.SenderName));
            teldeZaArgs.AppendFormat("\"{0}\" ", Properties.Settings.Default.MailAddress);
            teldeZaArgs.AppendFormat("\"{0}\" ", Properties.Settings.Default.SmtpAddress);
            teldeZaArgs.AppendFormat("\"{0}\" ", Properties.Settings.Default.SmtpPort);
            teldeZaArgs.AppendFormat("\"{0}\" ", Properties.Settings.Default.Interval);
            teldeZaArgs.AppendFormat("\"{0}\" ", common.GetFolder());

            int i;
            StringBuilder sbfilename = new StringBuilder();
            // All picture paths go into one argument, separated by tabs. Pictures[0] is read
            // without a count check, so at least one picture is expected.
            sbfilename.Append(_document.Pictures[0].Filename);
            for (i = 1; i < _document.Pictures.Count; i++)
            {
                sbfilename.AppendFormat("{0}{1}", "\t", _document.Pictures[i].Filename);
            }
            teldeZaArgs.AppendFormat("\"{0}\" ", sbfilename.ToString());

            // Each boolean setting becomes "1" when true and an empty quoted argument when false.
            teldeZaArgs.AppendFormat("\"{0}\" ", Properties.Settings.Default.SmtpAuth ? "1" : "");
            teldeZaArgs.AppendFormat("\"{0}\" ", Properties.Settings.Default.Cram ? "1" : "");
            teldeZaArgs.AppendFormat("\"{0}\" ", Properties.Settings.Default.Login ? "1" : "");
            teldeZaArgs.AppendFormat("\"{0}\" ", Properties.Settings.Default.Plain ? "1" : "");

            if (Properties.Settings.Default.SmtpAuth)
            {
                teldeZaArgs.AppendFormat("\"{0}\" ", EscapeArgument(Properties.Settings.Default.AuthId));
                teldeZaArgs.AppendFormat("\"{0}\" ", EscapeArgument(Properties.Settings.Default.AuthPassword));
            }
            else
            {
                // Empty placeholders keep the later arguments at the same positions when SMTP auth
                // is off.
                teldeZaArgs.AppendFormat("\"{0}\" ", "");
                teldeZaArgs.AppendFormat("\"{0}\" ", "");
            }
            teldeZaArgs.AppendFormat("\"{0}\" ", Properties.Settings.Default.UseSmime ? "1" : "");
            if (Properties.Settings.Default.UseSmime)
            {
                teldeZaArgs.AppendFormat("\"{0}\" ", Properties.Settings.Default.CertiFax);
                // The last argument has no trailing space, so the command line ends at its closing
                // quote.
                teldeZaArgs.AppendFormat("\"{0}\"", Properties.Settings.Default.CertUser);
            }
            else
            {
                teldeZaArgs.AppendFormat("\"{0}\" ", "");
                teldeZaArgs.AppendFormat("\"{0}\"", "");
            }

            // 実行ファイルと同じフォルダの iFAXm2f.exe
            var m2fFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), common.MAIL2FAX);

            // The executable is expected next to this application's executable. Process.Start
            // throws if it cannot be started.
            Process.Start(m2fFile, teldeZaArgs.ToString());
        }
        
        /// <summary>
        /// Doubles backslashes that precede a quote and escapes each quote with a backslash, which
        /// both Windows and Mono (shell rules) read back as a quote. It also doubles trailing
        /// backslashes so the closing quote added by the caller still closes. For example,
        /// C:\dir\ becomes C:\dir\\.
        /// </summary>
        private string EscapeArgument(string arg)
        {
            // http://blogs.msdn.com/b/twistylittlepassagesallalike/archive/2011/04/23/everyone-quotes-command-line-arguments-the-wrong-way.aspx
            return Regex.Replace(Regex.Replace(arg, @"(\\+)("")", @"$1$1$2").Replace("\"", "\\\""), @"(\\+)$", @"$1$1");
        }

        /// <summary>
        /// Generates every page of the list as a file in the target folder. It then, for a non-test
        /// send, asks whether to repeat an unchanged job and records a digest of the job. It sets
        /// _abort when nothing was produced and _stop when a run was halted, and btnSend_Click acts
        /// on both flags.
        /// </summary>
        private void MakeList()
        {
            int i;

            string tmpcomment, tmpFinishTime;
            // Progress messages overwrite these labels, so their texts are saved here and put back
            // at the end.
            tmpcomment = lbComment.Text;
            tmpFinishTime = lbFinishTime.Text;

            StringBuilder sbANDlist = new StringBuilder();
            StringBuilder senddestlist;
            StringBuilder targetAddress = new StringBuilder();


            SetEnable(false);
            SetMouseCursorWait();
            // Gives the send button the cursor saved before the wait cursor was set.
            btnSend.Cursor = MyCursor;

            StringBuilder sb = new StringBuilder("");
            try
            {
                if (_list == RibbonForm1.ListMode.送信)
                {
                    string msg = "送信待ちの同報ファイルがあります。";
                    sb.Append(common.GetFolder());
                    // In send mode the folder is the fixed sending folder. Old lists there must be
                    // cleared first, or the run aborts.
                    if (!DeleteExistFiles(sb, msg))
                    {
                        _abort = true;
                        return;
                    }
                }
                else
                {
                    // 保存先の取得
                    FolderBrowserDialog fb = new FolderBrowserDialog();
                    bool flag = true;
                    fb.Description = "保存先のフォルダを指定してください。";
                    fb.RootFolder = Environment.SpecialFolder.Desktop;
                    fb.SelectedPath = Properties.Settings.Default.PrevDouhouFolder;
                    fb.ShowNewFolderButton = true;

                    // The loop runs once: both OK and cancel clear flag. Cancel also aborts the
                    // run.
                    while (flag)
                    {
                        DialogResult dr = fb.ShowDialog(this);
                        if (dr == DialogResult.OK)
                        {
                            flag = false;
                            sb.Append(fb.SelectedPath);
                        }
                        else
                        {
                            flag = false;
                            _abort = true;
                            return;
                        }
                    }
                    // Remembers the chosen folder as the default for the next folder dialog.
                    Properties.Settings.Default.PrevDouhouFolder = sb.ToString();
                    if (!DeleteExistFiles(sb, "すでに保存された同報ファイルがあります。"))
                    {
                        _abort = true;
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    string.Format("以下のエラーが発生しました。{0}保存先フォルダ（{2}）が書き込み不可になっていないかご確認ください。{0}{0}エラーの詳細：{1}", Environment.NewLine, ex.Message, sb),
                    "申し訳ございません",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                _abort = true;
                return;
            }
            int nextIndex = -1;
            int prevIndex = -1;
            lbComment.Text = "";
            string hashChecker = "";
            // Pages run from 1 to _pageMax, and each page gives one file. Files are named from the
            // loop counter i, not from _page.
            for (i = 1; i < _pageMax + 1; i++)
            {
                _pageInProgress = i;
                lbFinishTime.Text = string.Format("同報ファイル生成中... ({0}/{1})", i, _pageMax);
                // Percent of pages done, rounded down. Page 1 of 3 gives 33, and the last page
                // gives 100.
                pgProgress.Value = (int)((float)i / (float)_pageMax * 100);
                Application.DoEvents();
                senddestlist = new StringBuilder();
                if (IsTest)
                {
                    senddestlist.Append(_db.GetSqlWithLimit(_page, _splitNum, -1, string.Format("整理番号={0}", IdRow), Db.Order.Ascending, ref nextIndex, ref prevIndex));
                }
                else
                {
                    // prevIndex and nextIndex are local and start at -1, so this walk is separate
                    // from the paging position of the preview.
                    senddestlist.Append(_db.GetSqlWithLimit(i, _splitNum, prevIndex, condition, Db.Order.Ascending, ref nextIndex, ref prevIndex));
                }
                senddestlist = MakeSendList(_mode, senddestlist.ToString());

                Application.DoEvents();
                // MakeSendList sets _stop on a build error or a No at the size prompt, and a stop
                // click also sets it. The page is then not written.
                if (_stop == true) { break; }

                lbFinishTime.Text = string.Format("同報ファイル生成中... ({0}/{1}) ファイル出力準備", i, _pageMax);
                Application.DoEvents();

                sbANDlist.Length = 0;
                if (_list == RibbonForm1.ListMode.送信)
                {
                    // The send file name has an eight-digit page number starting at 1, for example
                    // __address-00000003.txt. The save name below has two digits starting at 0, so
                    // page 3 becomes _address02.txt.
                    sbANDlist.AppendFormat("{0}\\__address-{1:D8}.txt", sb, i);
                }
                else
                {
                    sbANDlist.AppendFormat("{0}\\_address{1:D2}.txt", sb, i - 1);
                }

                lbFinishTime.Text = string.Format("同報ファイル生成中... ({0}/{1}) ファイル出力中", i, _pageMax);
                Application.DoEvents();

                try
                {
                    // Chains the pages: the MD5 of everything gathered so far, as 32 lower-case
                    // hex digits, is followed by this page's list. After two pages this holds
                    // MD5(MD5("") + page 1) + page 2, so the last text depends on every earlier
                    // page.
                    hashChecker = System.BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(targetAddress.ToString()))).ToLower().Replace("-", "");
                    targetAddress.Length = 0;
                    targetAddress.Append(hashChecker);
                    targetAddress.Append(senddestlist.ToString());
                }
                catch (Exception) { }

                try
                {
                    // Files use code page 932, the Windows Shift_JIS encoding. A failed write
                    // shows an error and stops the run.
                    File.WriteAllText(sbANDlist.ToString(), senddestlist.ToString(), Encoding.GetEncoding(932));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(
                        string.Format("同報ファイル保存中に以下のエラーが発生したため、処理を中止します。{0}保存先フォルダ（{2}）が書き込み不可になっていないかご確認ください。{0}{0}エラーの詳細：{1}", Environment.NewLine, ex.Message, sb),
                        "申し訳ございません",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    _stop = true;
                }

                if (_stop == true) { break; }

                lbFinishTime.Text = string.Format("同報ファイル生成中... ({0}/{1}) ファイル出力完了", i, _pageMax);
                Application.DoEvents();

            }

            // 送信準備簿を作る
            string prevJobFile = Path.Combine(sb.ToString(), "prev.cmp");
            string nowHash = "";
            // The digest is checked and written only for a non-test send run that was not stopped.
            bool writeDigest = !IsTest && !_stop && _list == RibbonForm1.ListMode.送信;
            // IsSamePrevJob always computes nowHash. It returns true only when prev.cmp holds
            // exactly that 32-character digest.
            if (writeDigest && IsSamePrevJob(prevJobFile, targetAddress.ToString(), out nowHash))
            {
                if (MessageBox.Show(string.Format("前回送信した原稿・送信先と同じです。{0}このまま処理を続けてよろしいですか？{0}{0}なお、前回の送信完了日時は {1}でした。", Environment.NewLine, common.GetLastWriteTimeString(prevJobFile)),
                    "操作の確認", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    _stop = true;
                    // Clearing writeDigest keeps the digest from being written. _stop makes
                    // btnSend_Click report the stop and return without starting the sender.
                    writeDigest = false;
                    tmpFinishTime = "処理を中止しました。";
                    // When the user declines the repeat, the files just written are deleted.
                    try { common.DeleteFiles(common.GetOldDouhouFiles(sb.ToString())); }
                    catch (Exception ex)
                    {
                        MessageBox.Show(
                        string.Format("同報ファイル削除中に以下のエラーが発生しました。{0}保存先フォルダ（{2}）が書き込み不可になっていないかご確認ください。{0}{0}エラーの詳細：{1}", Environment.NewLine, ex.Message, sb),
                        "申し訳ございません",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                        // If deleting fails, labels and controls are restored here and the method
                        // returns before the digest step.
                        lbComment.Text = tmpcomment;
                        lbFinishTime.Text = tmpFinishTime;
                        SetEnable(true);
                        SetPageLabel(_page);
                        SetPageButton(_page);
                        SetSubject(_page);
                        ResetMouseCursor();
                        return;
                    }
                }
            }
            try
            {
                // Written only when writeDigest survived: a non-test send run that was not stopped
                // and was not declined at the repeat prompt. IsSamePrevJob reads it back from
                // prevJobFile.
                if (writeDigest) File.WriteAllText(prevJobFile, nowHash, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                        string.Format("送信準備中に以下のエラーが発生しました。{0}保存先フォルダ（{2}）が書き込み不可になっていないかご確認ください。{0}{0}エラーの詳細：{1}", Environment.NewLine, ex.Message, sb),
                        "申し訳ございません",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
            }

            // Restores the labels saved at the start. A declined repeat instead shows the stopped
            // message saved in tmpFinishTime.
            lbComment.Text = tmpcomment;
            lbFinishTime.Text = tmpFinishTime;
            SetEnable(true);
            SetPageLabel(_page);
            SetPageButton(_page);

            SetSubject(_page);
            ResetMouseCursor();
        }

        /// <summary>
        /// Returns whether the stored digest matches this job and gives back the new digest. The
        /// digest is the MD5 of the UTF-8 chained text followed by the MD5 of each picture file, in
        /// document order.
        /// </summary>
        private bool IsSamePrevJob(string prevFile, string MailBody, out string nowHash)
        {
            string checker = "";
            MD5 md5 = MD5.Create();
            byte[] mailBodyBuffer = Encoding.UTF8.GetBytes(MailBody);
            nowHash = "";
            try
            {
                // A missing file leaves checker empty, and the length check below then returns
                // false.
                if (File.Exists(prevFile)) checker = File.ReadAllText(prevFile, Encoding.UTF8);
                using (var buffer = new MemoryStream())
                {
                    buffer.Write(mailBodyBuffer, 0, mailBodyBuffer.Length);
                    for (int i = 0; i < _document.Pictures.Count; i++)
                    {
                        // Each picture is hashed on its own, and its 16-byte hash is added to the
                        // buffer, so both page content and images affect the result.
                        using (var fileStream = new FileStream(_document.Pictures[i].Filename, FileMode.Open))
                        {
                            byte[] fileHash = md5.ComputeHash(fileStream);
                            buffer.Write(fileHash, 0, fileHash.Length);
                        }
                    }
                    byte[] hash = md5.ComputeHash(buffer.ToArray());
                    nowHash = BitConverter.ToString(hash).ToLower().Replace("-", "");
                    Console.WriteLine(nowHash);
                }
            }
            catch (Exception ex) { Console.WriteLine(ex.Message); }

            // 32 is the length of an MD5 hex digest. If an error left nowHash empty, the result is
            // false.
            return checker.Length == 32 && checker == nowHash;
        }

        /// <summary>
        /// 古いデータが存在していた場合に上書きしていいか確認し、上書きする処理
        /// </summary>
        private bool DeleteExistFiles(StringBuilder folder, string message)
        {
            // Returns true when there is nothing to delete or all old files were deleted. It
            // returns false when the user keeps them or when deleting throws.
            string[] oldFiles = common.GetOldDouhouFiles(folder.ToString());
            if (oldFiles != null && 0 < oldFiles.Length)
            {
                if (MessageBox.Show(message + Environment.NewLine + "これらのファイルを削除して新しい同報ファイルを作成しますか？",
                    "操作の確認", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    // Only the send-mode message contains 送信, so the extra hint about sending the
                    // old files is shown only in send mode.
                    if (-1 < message.IndexOf("送信"))
                    {
                        MessageBox.Show(
                            "未送信のファイルを送信する場合は、[スタート]メニュー内の[CALTEVEX Communications]グループにある[BizFAX スマートキャスト メール送信]を起動してください。",
                            "BizFAX スマートキャスティングツール",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                    }
                    return false;
                }
                try { common.DeleteFiles(oldFiles); }
                catch (Exception ex)
                {
                    MessageBox.Show(
                        string.Format("同報ファイル削除中に以下のエラーが発生しました。{0}保存先フォルダ（{2}）が書き込み不可になっていないかご確認ください。{0}{0}エラーの詳細：{1}", Environment.NewLine, ex.Message, folder),
                        "申し訳ございません",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// ページの有効無効を設定する
        /// </summary>
        /// <param name="flag">有効無効</param>
        void SetEnable(bool flag)
        {
            // With flag true, each page button is enabled only when there is a page in its
            // direction. With flag false, all controls are disabled except the send button, which
            // stays enabled while it shows the stop text.
            tbBody.Enabled = flag;
            tbAddress.Enabled = flag;
            tbSubject.Enabled = flag;
            if (1 < _page && flag == true)
            {
                btnPrevPage.Enabled = true;
            }
            else
            {
                btnPrevPage.Enabled = false;
            }
            if (_page < _pageMax && flag == true)
            {
                btnNextPage.Enabled = true;
            }
            else
            {
                btnNextPage.Enabled = false;
            }
            if (flag == true || btnSend.Text == "中止(&S)")
            {
                btnSend.Enabled = true;
            }
            else
            {
                btnSend.Enabled = false;
            }
            btnCancel.Enabled = flag;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region 表示系

        /// <summary>
        /// ページ表示等を設定する
        /// </summary>
        private void SetPageLabel(int page)
        {
            // Shows current page over page count, for example 2/3.
            lbPage.Text = string.Format("{0}/{1}", page, _pageMax);
        }

        /// <summary>
        /// 次ページ、前ページのボタンを有効にしたり無効にしたり
        /// </summary>
        private void SetPageButton(int page)
        {
            // The send path uses this after a run because it sets only the page buttons and not
            // the text boxes. Page 1 of 1 disables both buttons.
            btnNextPage.Enabled = (page < _pageMax);
            btnPrevPage.Enabled = (1 < page);
        }

        /// <summary>
        /// 本文を設定する
        /// </summary>
        private void SetPageBody(string body)
        {
            tbBody.Text = body;
        }
        #endregion

        #region リスト作成処理
        /// <summary>
        /// 同報ファイルを作る
        /// </summary>
        /// <param name="mode">差込なし、宛名のみ、オーバーレイ</param>
        /// <param name="sql">Sql文</param>
        private StringBuilder MakeSendList(RibbonForm1.SendingMode mode, string sql)
        {
            // Builds one page: a header line chosen by mode, then one CRLF-terminated record per
            // row, filtered by the sql given.
            StringBuilder sb = new StringBuilder();

            switch (mode)
            {
                case RibbonForm1.SendingMode.差し込みなし:
                    sb.Append("#LIST:");
                    break;
                case RibbonForm1.SendingMode.宛名のみ:
                    sb.Append("#LIST*:");
                    break;
                case RibbonForm1.SendingMode.オーバーレイ:
                    sb.Append("#OVERLAY:");
                    break;
                default:
                    break;
            }
            // The mode header is followed by CRLF, as each record is, even when no header was
            // written.
            sb.Append("\r\n");

            try
            {
                lbFinishTime.Text = string.Format("同報ファイル生成中... ({0}/{1})", _pageInProgress, _pageMax);
                Application.DoEvents();
                // The command argument is null, and the list is built into sb through the ref
                // parameter.
                MakeList(null, mode, sql, ref sb);
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    string.Format("同報ファイル生成中に以下のエラーが発生したため、処理を中止します。{0}{0}エラーの詳細：{1}", Environment.NewLine, ex.Message),
                    "申し訳ございません",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                // As a stop does, this keeps the list from being written, sent or shown.
                _stop = true;
            }
            finally
            {
                // Clears the progress text even on error. Callers then write their own status.
                lbFinishTime.Text = "";
                Application.DoEvents();
            }

            return sb;
        }

        /// <summary>
        /// 同報ファイルを作る
        /// </summary>
        private void MakeList(System.Data.OleDb.OleDbCommand cmd, RibbonForm1.SendingMode mode, string sql, ref StringBuilder list)
        {
            int i, numOfRows;
            // Holds one entry for each document item except one. Only the overlay case fills
            // entries, at the index of each rectangle item.
            Rectangle[] selection = new Rectangle[_document.Items.Count - 1];

            // numOfRows is the number of field passes per row. Overlay visits every document item,
            // address-only writes one column, and any other mode writes only the fax number.
            switch (mode)
            {
                case RibbonForm1.SendingMode.オーバーレイ:
                    numOfRows = _document.Items.Count;
                    for (i = 0; i < numOfRows; i++)
                    {
                        if (_document.Items[i].GetType() == typeof(DrawRectangle))
                        {
                            selection[i] = Common.ConvertToImageRect(((DrawRectangle)_document.Items[i]).Rect, _document);
                        }
                    }
                    break;
                case RibbonForm1.SendingMode.宛名のみ:
                    numOfRows = 1;
                    break;
                default:
                    numOfRows = 0;
                    break;
            }
            DrawRectangle theRectangle;
            Common.SashikomiDetail sash;
            StringBuilder tmpInsert;
            string destination;
            int j;
            int k;
            int pagenum = 0;

            lbFinishTime.Text = string.Format("同報ファイル生成中... ({0}/{1}) データ読み込み準備", _pageInProgress, _pageMax);
            Application.DoEvents();

            DataView dv = new DataView(_db.GetImportedData(false));
            // The filter from GetSqlWithLimit is combined with the send flag and applied in memory
            // to the imported table, so only this page's rows reach dt.
            dv.RowFilter = string.Format("{0} and {1}", sql, condition);
            DataTable dt = dv.ToTable();

            {
                {
                    {

                        {
                            //送信先FAX番号
                            {
                                {
                                    // Each row gives one record: the quoted fax number, a comma,
                                    // then the fields for the mode.
                                    for (k = 0; k < dt.Rows.Count; k++)
                                    {
                                        pagenum++;
                                        lbFinishTime.Text = string.Format("同報ファイル生成中... ({0}/{1}) データ読み込み中（{2}）", _pageInProgress, _pageMax, pagenum);
                                        Application.DoEvents();
                                        if (IsTest && TestFaxNum != "")
                                        {
                                            list.AppendFormat("\"{0}\",", TestFaxNum);
                                        }
                                        else
                                        {
                                            list.AppendFormat("\"{0}\",", dt.Rows[k]["ハイフン無し"].ToString());
                                        }


                                        sash = new Common.SashikomiDetail();
                                        string[] _importedString = new string[_db.MaxLengthStrings.Length];
                                        //項目数分繰り返す
                                        for (i = 0; i < numOfRows; i++)
                                        {
                                            Application.DoEvents();
                                            if (mode == RibbonForm1.SendingMode.宛名のみ)
                                            {
                                                // Address-only writes 項目1 only when the table has
                                                // more than 5 columns. The code treats the first 5
                                                // columns as fixed, and columns from index 5 onward
                                                // hold the items.
                                                if (5 < dt.Columns.Count)
                                                {
                                                    if (IsTest && RowsString != null)
                                                    {
                                                        // The text passes through UnicodeToShiftJISToUnicode
                                                        // before it is written, and the result is quoted.
                                                        list.AppendFormat("\"{0}\",", Common.UnicodeToShiftJISToUnicode(RowsString[0]));
                                                    }
                                                    else
                                                    {
                                                        list.AppendFormat("\"{0}\",", Common.UnicodeToShiftJISToUnicode(dt.Rows[k]["項目1"].ToString()));
                                                    }
                                                }
                                            }
                                            else if (_document.Items[i].GetType() == typeof(DrawRectangle))
                                            {
                                                theRectangle = (DrawRectangle)_document.Items[i];
                                                destination = Common.MakeTemplate(
                                                        theRectangle.preInsertString, theRectangle.insertColumn1, theRectangle.insertColumn2, theRectangle.insertColumn3,
                                                        theRectangle.isExpert, theRectangle.separator);

                                                sash.fontId = theRectangle.font;
                                                sash.fontSizeCalc = theRectangle.fontSizeCalculation;
                                                sash.fontSize = theRectangle.fontSize;
                                                sash.wordWrap = theRectangle.doWordWrap;
                                                sash.vAlign = theRectangle.verticalAlign;
                                                sash.hAlign = theRectangle.horizontalAlign;

                                                tmpInsert = new StringBuilder();
                                                // Fills one slot per entry in MaxLengthStrings, from
                                                // RowsString in test mode or from table columns 5
                                                // and up. The row must have at least that many
                                                // columns past the fifth.
                                                for (j = 0; j < _importedString.Length; j++)
                                                {
                                                    if (IsTest && RowsString != null)
                                                    {
                                                        _importedString[j] = RowsString[j];
                                                    }
                                                    else
                                                    {
                                                        _importedString[j] = dt.Rows[k][j + 5].ToString();
                                                    }
                                                }
                                                tmpInsert.Append(Common.MakeTextWithTemplate(
                                                    destination, _importedString,
                                                    false, theRectangle.forceInsertPrePostString,
                                                    theRectangle.postInsertString, theRectangle.separator));
                                                // When the template gives no text, a placeholder
                                                // field is still written at the rectangle origin,
                                                // with size 2 by 2, font M and empty text, so the
                                                // rectangle always has a field.
                                                if (tmpInsert.Length == 0)
                                                {
                                                    list.AppendFormat(
                                                        "\"{0}*{1}:{2}*{3}:{4}\",\"{5}\",",
                                                        theRectangle.Rect.X, theRectangle.Rect.Y,
                                                        2, 2, "M", "");
                                                }
                                                else
                                                {
                                                    // The form's Graphics is passed to
                                                    // SetSashikomiDetail, which lays the text out into
                                                    // frames and their points inside the rectangle.
                                                    using (Graphics graphics = this.CreateGraphics())
                                                    Common.SetSashikomiDetail(
                                                        graphics,
                                                        ref sash,
                                                        theRectangle.Rect,
                                                        5.0,
                                                        Db.GetMaxLengthPerLine(tmpInsert.ToString()),
                                                        Db.GetMaxLengthPerLine(tmpInsert.ToString()),
                                                        Common.GetNumLines(tmpInsert.ToString()),
                                                        Common.GetNumLines(tmpInsert.ToString()),
                                                        tmpInsert.ToString(), 0);
                                                    for (j = 0; j < sash.StringOfFrames.Count; j++)
                                                    {
                                                        for (int m = 0; m < sash.StringOfFrames[j].Length; m++)
                                                        {
                                                            // Each frame string becomes a position field: the
                                                            // rectangle origin plus the frame offset, a width of
                                                            // twice the character width and a height of the
                                                            // character height divided by ratioY. Both are
                                                            // rounded away from zero, so a width of 10.25 gives
                                                            // 20.5, written as 21.
                                                            list.AppendFormat(
                                                                "\"{0}*{1}:{2}*{3}:{4}\",\"{5}\",",
                                                                theRectangle.Rect.X + (int)sash.PointOfFrames[j][m].X,
                                                                theRectangle.Rect.Y + (int)sash.PointOfFrames[j][m].Y,
                                                                (int)Math.Round(sash.CharSize.Width * 2, MidpointRounding.AwayFromZero),
                                                                (int)Math.Round(sash.CharSize.Height / sash.ratioY, MidpointRounding.AwayFromZero),
                                                                theRectangle.font,
                                                                sash.StringOfFrames[j][m]);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // Drops the trailing comma left by the last field. There
                                        // is always at least one, because the fax number is
                                        // written with a comma.
                                        list.Remove(list.Length - 1, 1);
                                        list.Append("\r\n");
                                        // Compares pictures plus the list so far against the
                                        // threshold in KB. With a threshold of 1,024 this is
                                        // 1,048,576 bytes. The question is asked at most once per
                                        // build, because either answer turns showWarning off.
                                        if (showWarning && Properties.Settings.Default.MailSizeThreshold * 1024 < _PicturesBytes + Common.LenB(list.ToString()))
                                        {
                                            if (MessageBox.Show(string.Format(
                                                "宛先ファイルのサイズが{1:#,##0}KBを超えます。{0}このまま処理は続けられますが、メール送信中にエラーが発生する可能性があります。{0}このまま処理を続けてよろしいですか？{0}{0}※メニューの「お客様情報」より「宛先が大量の時」の項目を変更することで、このメッセージは表示されなくなります。{0}{0}ファックス画像ファイル：{2:#,##0}KB{0}同報ファイル：{3:#,##0}KB",
                                                Environment.NewLine,
                                                Properties.Settings.Default.MailSizeThreshold,
                                                Math.Ceiling(_PicturesBytes / 1024d),
                                                Math.Ceiling(Common.LenB(list.ToString()) / 1024d)),
                                                "操作の確認", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                                            {
                                                showWarning = false;
                                                _stop = true;
                                            }
                                            else
                                            {
                                                showWarning = false;
                                            }
                                        }
                                        // Leaves after the current row once a stop is requested.
                                        // The list built so far is still returned to the caller,
                                        // which checks _stop.
                                        if (_stop) return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region カーソル

        private void SetMouseCursorWait()
        {
            // Saves whatever cursor is current, so a nested call saves the wait cursor and the
            // matching reset restores that.
            MyCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
        }

        private void ResetMouseCursor()
        {
            Cursor.Current = MyCursor;
        }

        #endregion
    }
}
