/*
 * Main ribbon window of the application. The constructor upgrades user settings once, then builds
 * an empty drawing document with a single background and hooks its events. It picks a shared
 * documents folder, tests whether it can write there, and fills empty previous-folder settings
 * before disabling the ribbon groups. When the form first appears, the Shown handler checks the
 * outcome of that setup. It closes the program if writing failed, and sends the user to mail
 * settings if the account or sender name is unusable. Otherwise it offers to resend or delete
 * files left behind by an interrupted mail send. The KeepFollowResize and IsNormal properties push
 * their values into the document area and the tab control, so those stay in step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using Microsoft.Win32;
using System.Net.NetworkInformation;
using System.Data.OleDb;
using System.Data;

using C1.Win.C1Ribbon;

using BizDraw.Controls;
using BizDraw.Core;
using System.Reflection.Emit;
using System.Text.RegularExpressions;
using System.Media;
using System.Data.SqlClient;
using C1.Win.C1FlexGrid;

namespace alleTia
{
	public partial class RibbonForm1 : C1RibbonForm
	{
		//＊＊＊
		//＊FAX画像を開くWindow等に対する操作を一括して行うクラス　すなわち、このアプリケーションのメインとなるclass
		//＊

		//ポストバック版の switch文（Application_OtherOption2_Click）のなかから移動してくる　Start
		internal const int CanReserveInterval = 96;//15分=96
		//ポストバック版の switch文（Application_OtherOption2_Click）のなかから移動してくる　End
		//ポストバック版の Form1 から移動してくる　Start
		public const string TITLE = "BizFAX スマートキャスティングツール";
		/// <summary>
		/// Set in the constructor as the negation of CanIWriteToMyFolders. While it is true, the
		/// constructor skips seeding the previous-folder settings and the recent-document list, and
		/// the first Shown event closes the application.
		/// </summary>
		private bool IsLimitedPrivilege;//書き込み禁止フォルダにインストールされている場合 Defaultは許可
		private bool IsExpert;//Defaultはノーマルモード
		private System.Windows.Forms.Cursor MyCursor = null;

		private List<string> ListFiles;

		private bool _KeepFollowResize;

		//ポストバック版の Form1 から移動してくる　End
		private DateTime MinDate;
		private DateTime MaxDate;
		private bool _old_flag_send = false;
		//permission 
		private bool NoUpdate = false;

		//delete null
		private DeleteNull deleteNull = DeleteNull.無い;

		//Recent Document List
		private RecentDocumentList recentDocuments;

		private System.Windows.Forms.DataGridViewComboBoxEditingControl dataGridViewComboBox;

		//Errors
		private int MAX_ERROR;
		private int nNowRowCount;
		private int nSubTotal;
		private int nTotalRowCount;
		private int nTotalVoidCount;
		private int nTotalSkipCount;
		private int nTotalErrorCount;
		private bool bRevised = false;
		private string oldCellValue;

		//お宛名差し込みタブ
		private System.Data.DataTable dataColumnTable = new System.Data.DataTable("ColumnNamesTable");
		private OleDbConnection conn_AtesakiDB;
		private OleDbCommand cmd_AtesakiDB;
		private System.Data.DataTable dtTargets;
		private TargetFiles tfTargets;
		private ComboBox cmbSheet;
		private System.Collections.Hashtable hashComboIndex;
		private int nOldTargetFileIndex = 0;
		private int nOldTargetSheet = 0;
		private int DataNum;
		private int SendNum;
		private int ErrorNum;
		private int ExclusiveNum;
		private int NoFaxNum;

		private ToolTip _ttip;
		/// <summary>
		/// Field initializers run before the constructor body, so this creates an Internet Explorer
		/// automation object every time the form is constructed, even before InitializeComponent.
		/// </summary>
		private SHDocVw.InternetExplorer ie = new SHDocVw.InternetExplorer();

		/// <summary>
		/// The three arrays each have five slots. Combo box entries start as null and the two int
		/// arrays start at zero until code fills them.
		/// </summary>
		private System.Windows.Forms.ComboBox[] cmbArray = new System.Windows.Forms.ComboBox[5];
		private int[] aPrevSelectedIndex = new int[5];
		private int[] aOldConditionColumn = new int[5];
		private int completionInterval = 500;

		internal System.ComponentModel.BackgroundWorker bwCleanup;
		internal System.ComponentModel.BackgroundWorker bwSave;

		private SetConditions _mySetCondition = null;
		private int _nodata;

		//2017.9.27 TimerHelperから移植
		private System.Threading.Timer timer = null;

		//2017.10.9 OLE files
		private ExclusiveListForm exclusiveForm = null;

		private bool SettingZoom { get; set; }

		/// <summary>
		/// Write through this property rather than the backing field. The setter copies the value
		/// into documentArea1.FollowResize, and assigning _KeepFollowResize directly would leave
		/// the control out of step.
		/// </summary>
		private bool KeepFollowResize
		{
			get { return _KeepFollowResize; }
			set
			{
				_KeepFollowResize = value;
				// Needs documentArea1 to exist, so setting this property before
				// InitializeComponent would throw a null reference.
				documentArea1.FollowResize = _KeepFollowResize;
			}
		}

		/// <summary>
		/// Has no backing field and reads the application setting directly, so the value lasts
		/// across runs whenever the settings are saved.
		/// </summary>
		private bool IsNormal
		{
			get { return Properties.Settings.Default.IsNormal; }
			set
			{
				Properties.Settings.Default.IsNormal = value;
				// Normal mode maps to tab 0 and expert mode to tab 1. The index is only assigned
				// when it differs, so a matching tab is left untouched. For example, setting false
				// while tab 0 is shown switches to tab 1.
				if (tabSashikomi.SelectedIndex != (Properties.Settings.Default.IsNormal ? 0 : 1))
				{
					tabSashikomi.SelectedIndex = Properties.Settings.Default.IsNormal ? 0 : 1;
				}
				// Reads IsNormal back through the getter, which returns the setting just written,
				// so MustFine becomes true exactly when normal mode is turned off.
				documentArea1.Document.BackGround.MustFine = !IsNormal;
			}
		}

		/// <summary>
		/// True only when data is imported and no counting pass is running on the database. The
		/// &amp;&amp; short-circuits, so DoCounting is never read when Db is null.
		/// </summary>
		private bool IsMaxLengthReady()
		{
			return IsDbReady() && !documentArea1.Document.Db.DoCounting;
		}

		private bool IsDbReady()
		{
			// Ready means a database object exists and its Import dataset holds at least one
			// table. A Db with zero tables counts as not ready. The null test comes first so Count
			// is never reached on a null Db.
			return documentArea1.Document.Db != null && 0 < documentArea1.Document.Db.Import.Tables.Count;
		}

		private System.ComponentModel.IContainer components;

		private BizDraw.Controls.DocumentArea documentArea1;
		private System.Windows.Forms.SplitContainer splitContainer1;
		internal System.Windows.Forms.CheckBox chkNoFaxNoDisplay;
		internal System.Windows.Forms.Label lbDataNum;
		internal System.Windows.Forms.ComboBox cmbDisplayResult;
		internal System.Windows.Forms.Label Label12;
		private C1.Win.C1Ribbon.C1Ribbon c1Ribbon1;
		private C1.Win.C1Ribbon.RibbonApplicationMenu ribbonApplicationMenu1;
		private C1.Win.C1Ribbon.RibbonConfigToolBar ribbonConfigToolBar1;
		private C1.Win.C1Ribbon.RibbonQat ribbonQat1;
		private C1.Win.C1Ribbon.RibbonTab ribbonTabSashikomi;
		private C1.Win.C1Ribbon.RibbonGroup ribbonGroupClipbord;
		private C1.Win.C1Ribbon.C1StatusBar stStatus;
		private C1.Win.C1Ribbon.RibbonGroup ribbonGroupFrame;
		private C1.Win.C1Ribbon.RibbonTab ribbonTabAtesaki;
		private C1.Win.C1Ribbon.RibbonGroup ribbonGroupAtesaki;
		private C1.Win.C1Ribbon.RibbonComboBox ribbonComboBoxZoom;
		private C1.Win.C1Ribbon.RibbonLabel ribbonLabel1;
		private C1.Win.C1Ribbon.RibbonTrackBar ribbonTrackBarZoom;
		private System.Windows.Forms.Panel panelAsignColumns;
		internal System.Windows.Forms.Label lbAssign;
		internal System.Windows.Forms.CheckBox chkInsertSpace;
		private System.Windows.Forms.TextBox tbPostfix;
		internal System.Windows.Forms.Label label13;
		internal System.Windows.Forms.Label label10;
		internal System.Windows.Forms.Label label11;
		internal System.Windows.Forms.ComboBox cmbFAX2;
		internal System.Windows.Forms.ComboBox cmbAtena1;
		internal System.Windows.Forms.ComboBox cmbAtena2;
		internal System.Windows.Forms.ComboBox cmbAtena3;
		internal System.Windows.Forms.Label Label2;
		internal System.Windows.Forms.ComboBox cmbFAX;
		internal System.Windows.Forms.Button btnAdvanceConditions;
		internal System.Windows.Forms.CheckBox chkAllow0x0;
		internal System.Windows.Forms.Label lbCondition;
		internal System.Windows.Forms.Button btnStart;
		internal System.Windows.Forms.ComboBox cmbDupeCondition;
		private System.Windows.Forms.Label lbOptionalConditions;
		private C1.Win.C1Ribbon.RibbonProgressBar pgProgress;
		private C1.Win.C1Ribbon.RibbonSeparator PGBarSeparator;
		private C1.Win.C1Ribbon.RibbonSeparator STBarSeparator;
		private C1.Win.C1Ribbon.RibbonLabel ribbonStatus;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Button btnSaveExpert;
		private C1.Win.C1Ribbon.RibbonTab ribbonTabSend;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonPaste;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonDeleteFrame;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonCut;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonCopy;
		private C1.Win.C1Ribbon.RibbonToggleGroup ribbonToggleGroup1;
		private C1.Win.C1Ribbon.RibbonToggleButton ribbonToggleButtonSelect;
		private C1.Win.C1Ribbon.RibbonToggleButton ribbonToggleButtonAppendFrame;
		private C1.Win.C1Ribbon.RibbonToggleButton ribbonToggleButtonPreview2;
		private C1.Win.C1Ribbon.RibbonGroup ribbonGroupSashikomi;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonOpenSashikomi;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonNewSashikomi;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonSaveSashikomi;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonSaveAsSashikomi;
		private C1.Win.C1Ribbon.RibbonGroup ribbonGroupPreview2;
		private C1.Win.C1Ribbon.RibbonToolBar ribbonToolBar1;
		private C1.Win.C1Ribbon.RibbonToolBar ribbonToolBar2;
		private C1.Win.C1Ribbon.RibbonCheckBox ribbonCheckBoxCheckLongestData2;
		private C1.Win.C1Ribbon.RibbonToolBar ribbonToolBarPreviewRecord2;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonMoveFiest2;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonMovePrevious2;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonMoveNext2;
		private C1.Win.C1Ribbon.RibbonToolBar ribbonToolBar4;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonMoveLast2;
		private C1.Win.C1Ribbon.RibbonEditBox ribbonEditBoxRecord2;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonOpenAtesaki;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonSaveAtesaki;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonEditAtesaki;
		private C1.Win.C1Ribbon.RibbonGroup ribbonGroupSendFax;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonSendFax;
		private C1.Win.C1Ribbon.RibbonToolBar ribbonToolBarSendSettings;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonExitSmall;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonSetupFrame;
		private C1.Win.C1Ribbon.RibbonSeparator ribbonSeparator1;
		private C1.Win.C1Ribbon.RibbonLabel ribbonLabelMode;
		private C1.Win.C1Ribbon.RibbonSeparator ribbonSeparator2;
		private C1.Win.C1Ribbon.RibbonMenu ribbonMenuPage;
		private C1.Win.C1Ribbon.RibbonButton ribbonButton4;
		private C1.Win.C1Ribbon.RibbonButton ribbonButton5;
		private C1.Win.C1Ribbon.RibbonButton ribbonButton6;
		private C1.Win.C1Ribbon.RibbonGroup ribbonGroupFaxImage;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonOpenFax;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonHelp;
		private C1.Win.C1Ribbon.RibbonGroup ribbonGroupPreview1;
		private C1.Win.C1Ribbon.RibbonToolBar ribbonToolBar11;
		private C1.Win.C1Ribbon.RibbonToggleButton ribbonToggleButtonPreview1;
		private C1.Win.C1Ribbon.RibbonToolBar ribbonToolBar21;
		private C1.Win.C1Ribbon.RibbonCheckBox ribbonCheckBoxCheckLongestData1;
		private C1.Win.C1Ribbon.RibbonToolBar ribbonToolBarPreviewRecord1;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonMoveFiest1;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonMovePrevious1;
		private C1.Win.C1Ribbon.RibbonEditBox ribbonEditBoxRecord1;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonMoveNext1;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonMoveLast1;
		private C1.Win.C1Ribbon.RibbonToolBar ribbonToolBar41;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonVersion;
		private C1.Win.C1Ribbon.RibbonGroup ribbonGroupPreview3;
		private C1.Win.C1Ribbon.RibbonToolBar ribbonToolBar111;
		private C1.Win.C1Ribbon.RibbonToggleButton ribbonToggleButtonPreview3;
		private C1.Win.C1Ribbon.RibbonToolBar ribbonToolBar211;
		private C1.Win.C1Ribbon.RibbonCheckBox ribbonCheckBoxCheckLongestData3;
		private C1.Win.C1Ribbon.RibbonToolBar ribbonToolBarPreviewRecord3;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonMoveFiest3;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonMovePrevious3;
		private C1.Win.C1Ribbon.RibbonEditBox ribbonEditBoxRecord3;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonMoveNext3;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonMoveLast3;
		private C1.Win.C1Ribbon.RibbonToolBar ribbonToolBar411;
		private System.Windows.Forms.TabControl tabAtesaki;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		internal System.Windows.Forms.Button btnResetFile;
		internal C1.Win.C1FlexGrid.C1FlexGrid c1fgPreview;
		internal C1.Win.C1FlexGrid.C1FlexGrid c1fgFiles;
		internal System.Windows.Forms.Button btnAppendFile;
		internal System.Windows.Forms.Button btnRemoveFile;
		internal System.Windows.Forms.Label lbAppendFile;
		internal System.Windows.Forms.Label Label5;
		internal System.Windows.Forms.Label lbPreview;
		private System.Windows.Forms.SplitContainer SplitterFileAsignColums;
		internal System.Windows.Forms.Label lbMaxColumns;
		private C1.Win.C1Ribbon.RibbonTab ribbonTabConfig;
		private C1.Win.C1Ribbon.RibbonGroup ribbonGroupPreference;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonMailSettings;

		private C1.Win.C1Ribbon.RibbonButton ribbonButtonOpenHaisoPage;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonOpenRiyoPage;
		private System.Windows.Forms.CheckBox chkAlignRight;
		internal System.Windows.Forms.CheckBox chkUseExclusive;
		private System.Windows.Forms.Label lbError漢字宛名;
		private System.Windows.Forms.CheckBox chkAddDateHeader_Sashikomi;
		private C1.Win.C1Ribbon.RibbonEditBox ribbonEditBoxSendOption;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonSaveSendlist;
		private C1.Win.C1Ribbon.RibbonGroup ribbonGroupWebService;
		private C1.Win.C1Ribbon.RibbonToolBar ribbonToolBar3;
		private LabelPickerHost labelSendMinMax;
		private Button btnClearColumn;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonTest;
		private C1.Win.C1Ribbon.RibbonCheckBox ribbonCheckBoxUseSashikomi;
		private C1.Win.C1Ribbon.RibbonToolBar ribbonToolBarSendDate;
		private C1.Win.C1Ribbon.RibbonComboBox ribbonComboBoxMonth;
		private C1.Win.C1Ribbon.RibbonComboBox ribbonComboBoxDate;
		private C1.Win.C1Ribbon.RibbonComboBox ribbonComboBoxHour;
		private System.Windows.Forms.TableLayoutPanel panelGuide;
		private System.Windows.Forms.PictureBox pictFax;
		private System.Windows.Forms.PictureBox pictImport;
		private System.Windows.Forms.PictureBox pictSashikomi;
		private System.Windows.Forms.Label lbFax;
		private System.Windows.Forms.Label lbImport;
		private System.Windows.Forms.Label lbSashikomi;
		private System.Windows.Forms.Label lbSend;
		private System.Windows.Forms.PictureBox pictArrow1;
		private System.Windows.Forms.PictureBox pictArrow2;
		private System.Windows.Forms.PictureBox pictArrow4;
		private System.Windows.Forms.PictureBox pictSend;
		private C1.Win.C1Ribbon.RibbonToggleButton ribbonToggleSendNow;
		private C1.Win.C1Ribbon.RibbonSeparator ribbonSeparator3;
		private C1.Win.C1Ribbon.RibbonToggleButton ribbonToggleSendDate;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonArrangePage;
		private C1.Win.C1Ribbon.RibbonMenu ribbonMenuFaxImage;
		internal C1.Win.C1TrueDBGrid.C1TrueDBGrid c1dbResult;
		private CheckBox chkForceInsertChar;
		private C1.Win.C1Ribbon.RibbonButton ribbonToggleButtonAppendManyFrames;
		private C1.Win.C1Ribbon.RibbonSeparator ribbonSeparator4;
		private CheckBox chkAddDateHeader;
		private DataGridView dgvImportColums;
		private C1.Win.C1Ribbon.RibbonGroup ribbonGroupBlackList;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonImportBlackList;
		private C1.Win.C1Ribbon.RibbonButton ribbonButtonEditBlackList;
		private C1.Win.C1Ribbon.RibbonToolBar ribbonToolBar6;
		private FlowLayoutPanel flpDataNum;
		internal System.Windows.Forms.Label lbErrorNum;
		internal System.Windows.Forms.Label lbNoFaxNum;
		private C1.Win.C1Ribbon.RibbonComboBox FontNameComboBox;
		private C1.Win.C1Ribbon.RibbonButton fontMincho;
		private C1.Win.C1Ribbon.RibbonButton fontGothic;
		private C1.Win.C1Ribbon.RibbonToolBar ribbonToolBarFont;
		private C1.Win.C1Ribbon.RibbonToolBar ribbonToolBarAlign;
		private C1.Win.C1Ribbon.RibbonToggleGroup ToggleGroupVertical;
		private C1.Win.C1Ribbon.RibbonToggleButton ParagraphAlignTopButton;
		private C1.Win.C1Ribbon.RibbonToggleButton ParagraphAlignMiddleButton;
		private C1.Win.C1Ribbon.RibbonToggleButton ParagraphAlignBottomButton;
		private C1.Win.C1Ribbon.RibbonToggleButton ParagraphAlignEvenButton;
		private C1.Win.C1Ribbon.RibbonComboBox FontSizeComboBox;
		private C1.Win.C1Ribbon.RibbonSeparator ribbonSeparator7;
		private C1.Win.C1Ribbon.RibbonSeparator ribbonSeparator10;
		private C1.Win.C1Ribbon.RibbonMenu ribbonMenuFramesAlignment;
		private C1.Win.C1Ribbon.RibbonButton FramesAlignLeftButton;
		private C1.Win.C1Ribbon.RibbonButton FramesAlignCenterButton;
		private C1.Win.C1Ribbon.RibbonButton FramesAlignRightButton;
		private C1.Win.C1Ribbon.RibbonSeparator ribbonSeparator8;
		private C1.Win.C1Ribbon.RibbonButton FramesAlignTopButton;
		private C1.Win.C1Ribbon.RibbonButton FramesAlignMiddleButton;
		private C1.Win.C1Ribbon.RibbonButton FramesAlignBottomButton;
		private C1.Win.C1Ribbon.RibbonSeparator ribbonSeparator9;
		private C1.Win.C1Ribbon.RibbonButton FramesAlignEvneHorizontalButton;
		private C1.Win.C1Ribbon.RibbonButton FramesAlignEvneVerticalButton;
		private C1.Win.C1Ribbon.RibbonToggleGroup ToggleGroupHorizontal;
		private C1.Win.C1Ribbon.RibbonToggleButton ParagraphAlignLeftButton;
		private C1.Win.C1Ribbon.RibbonToggleButton ParagraphAlignCenterButton;
		private C1.Win.C1Ribbon.RibbonToggleButton ParagraphAlignRightButton;
		private C1.Win.C1Ribbon.RibbonSeparator ribbonSeparator5;
		private TabControl tabSashikomi;
		private TabPage tpNormal;
		private TabPage tpSashikomi;
		private Panel panelImport;
		private Panel panelList;

		public RibbonForm1()
		{
			// convert settings version from ver.6.0.0.0
			try
			{
				// Runs only while HasUpgraded is false. Upgrade pulls values forward from a
				// previous application version's settings. HasUpgraded is saved as true before the
				// MailBee comparison, so this block does not repeat on later starts, whatever the
				// comparison finds.
				if (!alleTia.Properties.Settings.Default.HasUpgraded)
				{
					var mailBee = alleTia.Properties.Settings.Default.MailBee;
					alleTia.Properties.Settings.Default.Upgrade();
					// Re-reads MailBee after Upgrade, so the comparison below is between the
					// upgraded value and the value after RestoreEncryptedSettings.
					mailBee = alleTia.Properties.Settings.Default.MailBee;
					alleTia.Properties.Settings.Default.HasUpgraded = true;
					alleTia.Properties.Settings.Default.Save();
					alleTia.Properties.Settings.Default.RestoreEncryptedSettings();
					if (mailBee != alleTia.Properties.Settings.Default.MailBee)
					{
						// The exception is caught by the empty handler just below, so a mismatch
						// only ends this block and construction carries on.
						throw new Exception();
					}
				}
			}
			catch
			{
				Console.Write("");
			}

			// Creates the designer controls, so every use of documentArea1 and the ribbon must
			// come after this call.
			InitializeComponent();

			// Form Show
			this.Shown += RibbonForm1_Shown;

			//初期設定
			documentArea1.FilesDropped += new System.EventHandler(this.documentArea1_FilesDropped);

			// The handlers are attached before AddBackground so that any event raised while adding
			// the first, empty background already reaches them.
			documentArea1.Document = new BizDraw.Core.Document();
			documentArea1.Document.DesignMode = false;
			documentArea1.Document.SelectedObjectChanged += Document_SelectedObjectChanged;
			documentArea1.Document.DirtyFlagChanged += Document_DirtyFlagChanged;
			documentArea1.Document.BackGroundAdded += Document_BackGroundAdded;
			documentArea1.Document.AddBackground("");

			//Preview Colorの設定
			documentArea1.Document.BackGround.PreviewColor = Properties.Settings.Default.PreviewColor;
			// Set after AddBackground because BackGround is only touched once a background has
			// been added.
			documentArea1.Document.BackGround.DesignColor = Properties.Settings.Default.DesignColor;

			//初期設定
			string myDocuments;
			// Folder choice runs in order. First it tries PUBLIC\Documents when PUBLIC is set,
			// non-empty and that folder exists. Next it tries ALLUSERSPROFILE\Documents if that
			// folder exists. Otherwise it falls back to the user's personal documents folder. For
			// example, PUBLIC=C:\Users\Public gives C:\Users\Public\Documents.
			if ((Environment.GetEnvironmentVariable("PUBLIC") != null) && (Environment.GetEnvironmentVariable("PUBLIC") != "") && (Directory.Exists(Environment.GetEnvironmentVariable("PUBLIC") + "\\Documents")))
			{//Win7
				myDocuments = Environment.GetEnvironmentVariable("PUBLIC") + "\\Documents";
			}
			else if (Directory.Exists(Environment.GetEnvironmentVariable("ALLUSERSPROFILE") + "\\Documents"))
			{//VISTA以前 & XP
				// If ALLUSERSPROFILE were unset, the test above would check just "\Documents" on
				// the current drive, and that path could be chosen here.
				myDocuments = Environment.GetEnvironmentVariable("ALLUSERSPROFILE") + "\\Documents";
			}
			else
			{
				myDocuments = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			}
			// Narrows to a "FAX Document Converter" subfolder only if it already exists. Otherwise
			// the base folder chosen above is kept.
			myDocuments = Directory.Exists(myDocuments + "\\FAX Document Converter") ? myDocuments + "\\FAX Document Converter" : myDocuments;

			//書き込み権限のチェック
			IsLimitedPrivilege = !CanIWriteToMyFolders(myDocuments);
			if (!IsLimitedPrivilege)
			{
				// Only empty settings are replaced with myDocuments. A folder the user chose
				// earlier is kept as is.
				Properties.Settings.Default.PrevAtesakiFolder = Properties.Settings.Default.PrevAtesakiFolder == "" ? myDocuments : Properties.Settings.Default.PrevAtesakiFolder;
				Properties.Settings.Default.PrevPictureFolder = Properties.Settings.Default.PrevPictureFolder == "" ? myDocuments : Properties.Settings.Default.PrevPictureFolder;
				Properties.Settings.Default.PrevSashikomiFolder = Properties.Settings.Default.PrevSashikomiFolder == "" ? myDocuments : Properties.Settings.Default.PrevSashikomiFolder;
				Properties.Settings.Default.PrevDouhouFolder = Properties.Settings.Default.PrevDouhouFolder == "" ? myDocuments : Properties.Settings.Default.PrevDouhouFolder;

				//Recent Document List
				InitializeRecentDocumentList();
			}

			// Placed last so the ribbon groups built by InitializeComponent exist and no step
			// above enables them again before the form is shown.
			SetRibbonGroupEnable(false);
		}

		private void RibbonForm1_Shown(object sender, EventArgs e)
		{
			// Unhooks itself first, so these checks run only on the first Shown event and not
			// again if the event fires later.
			this.Shown -= RibbonForm1_Shown;

			if (IsLimitedPrivilege)
			{
				MessageBox.Show(
					this
					, string.Format("ユーザ情報の書き込みでエラーが発生しました。{0}Windows Vista以降のオペレーティングシステムでInternet Explorerからプリンタ連携を行う場合、保護モードを解除するかユーザーアカウント制御（UAC）を無効にする必要があります。{0}{0}プログラムを終了します。", Environment.NewLine)
					, TITLE
					, MessageBoxButtons.OK
					, MessageBoxIcon.Asterisk);
				// Exit is followed by return, so none of the later checks or prompts run while the
				// application shuts down.
				Application.Exit();
				return;
			}

			// check config
			if (Properties.Settings.Default.teldeZaUser == "" || Properties.Settings.Default.teldeZaPassword == "")
			{
				MessageBox.Show(this, "まず初めに BizFAXスマートキャストのお客様番号等を設定してください。", TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				ribbonButtonMailSettings_Click(sender, e);
				return;
			}
			// The pattern accepts only printable ASCII from space to tilde, and an empty name
			// passes too. "Taro Sales" passes, while a name with full-width Japanese characters
			// fails and reopens mail settings.
			if (!System.Text.RegularExpressions.Regex.IsMatch(Properties.Settings.Default.SenderName, @"^[ -~]*$"))
			{
				MessageBox.Show(this, "メールの設定の「送信者の名前」の内容をご確認ください。", TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				ribbonButtonMailSettings_Click(sender, e);
				return;
			}

			//前回メール送信が正常終了しなかったことを知らせる為の処理
			try
			{
				// The "now" file in the common folder marks a mail send. Its presence while no
				// send is running is what signals an interrupted run.
				string nowFile = System.IO.Path.Combine(common.GetFolder(), "now");
				string[] Files = common.GetOldDouhouFiles();

				// Both conditions must hold: no send is running now and the marker file still
				// exists. Its lines are read as Shift_JIS.
				if (!common.IsNowSending() && System.IO.File.Exists(nowFile))
				{
					// Save() 結果
					string[] prevStatus = System.IO.File.ReadAllLines(nowFile, Encoding.GetEncoding("Shift_JIS"));

					// A null or empty list of old files means there is nothing to resend, so no
					// prompt appears even when the marker exists.
					if (Files != null && 0 < Files.Length)
					{
						if (prevStatus != null && 1 < prevStatus.Length)
						{
							DateTime temp;
							DateTime.TryParse(prevStatus[1], out temp);
						}

						// The dialog shows the last write time of the first leftover file as the
						// creation time. Yes and No are the only choices, and each leads to one of
						// the branches below.
						if (MessageBox.Show(
							this
							, string.Format("メール送信中にアプリケーションが終了したため未送信のファイルがあります（作成日時：{1}）。{0}これらのファイルを送信しますか？ 破棄する場合は「いいえ」をクリックください。{0}{0}※なお、送信済み分についてはBizFAX スマートキャストからの通知文をご確認ください。", Environment.NewLine, common.GetLastWriteTimeString(Files[0]))
							, "BizFAX スマートキャスト メール送信"
							, MessageBoxButtons.YesNo
							, MessageBoxIcon.Question
							) == DialogResult.Yes)
						{
							// Yes launches the MAIL2FAX program from the executable's own folder
							// with the /force argument, and this form does not wait for it.
							System.Diagnostics.Process.Start(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), common.MAIL2FAX), "/force");
						}
						else
						{
							// No deletes every leftover file in the list. Any exception in this
							// whole recovery step is swallowed by the empty catch, so startup
							// continues.
							common.DeleteFiles(Files);
						}
					}
				}
			}
			catch { }
		}
	}
}
