#pragma warning disable 1591

namespace alleTia
{
	partial class RibbonForm1
	{

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RibbonForm1));
			BizDraw.Tools.ToolPointer toolPointer1 = new BizDraw.Tools.ToolPointer();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			this.c1Ribbon1 = new C1.Win.C1Ribbon.C1Ribbon();
			this.ribbonApplicationMenu1 = new C1.Win.C1Ribbon.RibbonApplicationMenu();
			this.ribbonButtonVersion = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonButtonExitSmall = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonConfigToolBar1 = new C1.Win.C1Ribbon.RibbonConfigToolBar();
			this.ribbonButtonHelp = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonQat1 = new C1.Win.C1Ribbon.RibbonQat();
			this.ribbonButtonOpenFax = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonTabAtesaki = new C1.Win.C1Ribbon.RibbonTab();
			this.ribbonGroupFaxImage = new C1.Win.C1Ribbon.RibbonGroup();
			this.ribbonButtonArrangePage = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonCheckBoxUseSashikomi = new C1.Win.C1Ribbon.RibbonCheckBox();
			this.ribbonGroupAtesaki = new C1.Win.C1Ribbon.RibbonGroup();
			this.ribbonButtonOpenAtesaki = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonButtonEditAtesaki = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonButtonSaveAtesaki = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonGroupPreview1 = new C1.Win.C1Ribbon.RibbonGroup();
			this.ribbonToolBar11 = new C1.Win.C1Ribbon.RibbonToolBar();
			this.ribbonToggleButtonPreview1 = new C1.Win.C1Ribbon.RibbonToggleButton();
			this.ribbonToolBar21 = new C1.Win.C1Ribbon.RibbonToolBar();
			this.ribbonCheckBoxCheckLongestData1 = new C1.Win.C1Ribbon.RibbonCheckBox();
			this.ribbonToolBarPreviewRecord1 = new C1.Win.C1Ribbon.RibbonToolBar();
			this.ribbonButtonMoveFiest1 = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonButtonMovePrevious1 = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonEditBoxRecord1 = new C1.Win.C1Ribbon.RibbonEditBox();
			this.ribbonButtonMoveNext1 = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonButtonMoveLast1 = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonToolBar41 = new C1.Win.C1Ribbon.RibbonToolBar();
			this.ribbonTabSashikomi = new C1.Win.C1Ribbon.RibbonTab();
			this.ribbonGroupSashikomi = new C1.Win.C1Ribbon.RibbonGroup();
			this.ribbonButtonOpenSashikomi = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonButtonSaveSashikomi = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonButtonNewSashikomi = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonButtonSaveAsSashikomi = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonGroupClipbord = new C1.Win.C1Ribbon.RibbonGroup();
			this.ribbonButtonPaste = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonButtonCut = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonButtonCopy = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonButtonDeleteFrame = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonGroupFrame = new C1.Win.C1Ribbon.RibbonGroup();
			this.ribbonToggleGroup1 = new C1.Win.C1Ribbon.RibbonToggleGroup();
			this.ribbonToggleButtonSelect = new C1.Win.C1Ribbon.RibbonToggleButton();
			this.ribbonToggleButtonAppendFrame = new C1.Win.C1Ribbon.RibbonToggleButton();
			this.ribbonToggleButtonAppendManyFrames = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonButtonSetupFrame = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonToolBar6 = new C1.Win.C1Ribbon.RibbonToolBar();
			this.ribbonSeparator4 = new C1.Win.C1Ribbon.RibbonSeparator();
			this.ribbonToolBarFont = new C1.Win.C1Ribbon.RibbonToolBar();
			this.FontNameComboBox = new C1.Win.C1Ribbon.RibbonComboBox();
			this.fontMincho = new C1.Win.C1Ribbon.RibbonButton();
			this.fontGothic = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonSeparator7 = new C1.Win.C1Ribbon.RibbonSeparator();
			this.FontSizeComboBox = new C1.Win.C1Ribbon.RibbonComboBox();
			this.ribbonToolBarAlign = new C1.Win.C1Ribbon.RibbonToolBar();
			this.ToggleGroupHorizontal = new C1.Win.C1Ribbon.RibbonToggleGroup();
			this.ParagraphAlignLeftButton = new C1.Win.C1Ribbon.RibbonToggleButton();
			this.ParagraphAlignCenterButton = new C1.Win.C1Ribbon.RibbonToggleButton();
			this.ParagraphAlignRightButton = new C1.Win.C1Ribbon.RibbonToggleButton();
			this.ribbonSeparator5 = new C1.Win.C1Ribbon.RibbonSeparator();
			this.ToggleGroupVertical = new C1.Win.C1Ribbon.RibbonToggleGroup();
			this.ParagraphAlignTopButton = new C1.Win.C1Ribbon.RibbonToggleButton();
			this.ParagraphAlignMiddleButton = new C1.Win.C1Ribbon.RibbonToggleButton();
			this.ParagraphAlignBottomButton = new C1.Win.C1Ribbon.RibbonToggleButton();
			this.ParagraphAlignEvenButton = new C1.Win.C1Ribbon.RibbonToggleButton();
			this.ribbonSeparator10 = new C1.Win.C1Ribbon.RibbonSeparator();
			this.ribbonMenuFramesAlignment = new C1.Win.C1Ribbon.RibbonMenu();
			this.FramesAlignLeftButton = new C1.Win.C1Ribbon.RibbonButton();
			this.FramesAlignCenterButton = new C1.Win.C1Ribbon.RibbonButton();
			this.FramesAlignRightButton = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonSeparator8 = new C1.Win.C1Ribbon.RibbonSeparator();
			this.FramesAlignTopButton = new C1.Win.C1Ribbon.RibbonButton();
			this.FramesAlignMiddleButton = new C1.Win.C1Ribbon.RibbonButton();
			this.FramesAlignBottomButton = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonSeparator9 = new C1.Win.C1Ribbon.RibbonSeparator();
			this.FramesAlignEvneHorizontalButton = new C1.Win.C1Ribbon.RibbonButton();
			this.FramesAlignEvneVerticalButton = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonGroupPreview2 = new C1.Win.C1Ribbon.RibbonGroup();
			this.ribbonToolBar1 = new C1.Win.C1Ribbon.RibbonToolBar();
			this.ribbonToggleButtonPreview2 = new C1.Win.C1Ribbon.RibbonToggleButton();
			this.ribbonToolBar2 = new C1.Win.C1Ribbon.RibbonToolBar();
			this.ribbonCheckBoxCheckLongestData2 = new C1.Win.C1Ribbon.RibbonCheckBox();
			this.ribbonToolBarPreviewRecord2 = new C1.Win.C1Ribbon.RibbonToolBar();
			this.ribbonButtonMoveFiest2 = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonButtonMovePrevious2 = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonEditBoxRecord2 = new C1.Win.C1Ribbon.RibbonEditBox();
			this.ribbonButtonMoveNext2 = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonButtonMoveLast2 = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonToolBar4 = new C1.Win.C1Ribbon.RibbonToolBar();
			this.ribbonTabSend = new C1.Win.C1Ribbon.RibbonTab();
			this.ribbonGroupSendFax = new C1.Win.C1Ribbon.RibbonGroup();
			this.ribbonButtonSaveSendlist = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonButtonTest = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonButtonSendFax = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonToolBarSendDate = new C1.Win.C1Ribbon.RibbonToolBar();
			this.ribbonToggleSendNow = new C1.Win.C1Ribbon.RibbonToggleButton();
			this.ribbonSeparator3 = new C1.Win.C1Ribbon.RibbonSeparator();
			this.ribbonToggleSendDate = new C1.Win.C1Ribbon.RibbonToggleButton();
			this.ribbonComboBoxMonth = new C1.Win.C1Ribbon.RibbonComboBox();
			this.ribbonComboBoxDate = new C1.Win.C1Ribbon.RibbonComboBox();
			this.ribbonComboBoxHour = new C1.Win.C1Ribbon.RibbonComboBox();
			this.labelSendMinMax = new LabelPickerHost();
			this.ribbonEditBoxSendOption = new C1.Win.C1Ribbon.RibbonEditBox();
			this.ribbonGroupPreview3 = new C1.Win.C1Ribbon.RibbonGroup();
			this.ribbonToolBar111 = new C1.Win.C1Ribbon.RibbonToolBar();
			this.ribbonToggleButtonPreview3 = new C1.Win.C1Ribbon.RibbonToggleButton();
			this.ribbonToolBar211 = new C1.Win.C1Ribbon.RibbonToolBar();
			this.ribbonCheckBoxCheckLongestData3 = new C1.Win.C1Ribbon.RibbonCheckBox();
			this.ribbonToolBarPreviewRecord3 = new C1.Win.C1Ribbon.RibbonToolBar();
			this.ribbonButtonMoveFiest3 = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonButtonMovePrevious3 = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonEditBoxRecord3 = new C1.Win.C1Ribbon.RibbonEditBox();
			this.ribbonButtonMoveNext3 = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonButtonMoveLast3 = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonToolBar411 = new C1.Win.C1Ribbon.RibbonToolBar();
			this.ribbonTabConfig = new C1.Win.C1Ribbon.RibbonTab();
			this.ribbonGroupWebService = new C1.Win.C1Ribbon.RibbonGroup();
			this.ribbonButtonOpenHaisoPage = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonButtonOpenRiyoPage = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonGroupBlackList = new C1.Win.C1Ribbon.RibbonGroup();
			this.ribbonButtonImportBlackList = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonButtonEditBlackList = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonGroupPreference = new C1.Win.C1Ribbon.RibbonGroup();
			this.ribbonButtonMailSettings = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonToolBarSendSettings = new C1.Win.C1Ribbon.RibbonToolBar();
			this.stStatus = new C1.Win.C1Ribbon.C1StatusBar();
			this.ribbonMenuPage = new C1.Win.C1Ribbon.RibbonMenu();
			this.ribbonButton4 = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonButton5 = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonButton6 = new C1.Win.C1Ribbon.RibbonButton();
			this.ribbonSeparator1 = new C1.Win.C1Ribbon.RibbonSeparator();
			this.ribbonLabelMode = new C1.Win.C1Ribbon.RibbonLabel();
			this.ribbonSeparator2 = new C1.Win.C1Ribbon.RibbonSeparator();
			this.ribbonMenuFaxImage = new C1.Win.C1Ribbon.RibbonMenu();
			this.STBarSeparator = new C1.Win.C1Ribbon.RibbonSeparator();
			this.ribbonStatus = new C1.Win.C1Ribbon.RibbonLabel();
			this.pgProgress = new C1.Win.C1Ribbon.RibbonProgressBar();
			this.PGBarSeparator = new C1.Win.C1Ribbon.RibbonSeparator();
			this.ribbonComboBoxZoom = new C1.Win.C1Ribbon.RibbonComboBox();
			this.ribbonTrackBarZoom = new C1.Win.C1Ribbon.RibbonTrackBar();
			this.ribbonLabel1 = new C1.Win.C1Ribbon.RibbonLabel();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.documentArea1 = new BizDraw.Controls.DocumentArea();
			this.panelGuide = new System.Windows.Forms.TableLayoutPanel();
			this.pictArrow4 = new System.Windows.Forms.PictureBox();
			this.pictArrow2 = new System.Windows.Forms.PictureBox();
			this.pictFax = new System.Windows.Forms.PictureBox();
			this.lbFax = new System.Windows.Forms.Label();
			this.pictArrow1 = new System.Windows.Forms.PictureBox();
			this.lbImport = new System.Windows.Forms.Label();
			this.pictImport = new System.Windows.Forms.PictureBox();
			this.pictSashikomi = new System.Windows.Forms.PictureBox();
			this.lbSashikomi = new System.Windows.Forms.Label();
			this.pictSend = new System.Windows.Forms.PictureBox();
			this.lbSend = new System.Windows.Forms.Label();
			this.tabAtesaki = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.SplitterFileAsignColums = new System.Windows.Forms.SplitContainer();
			this.panelList = new System.Windows.Forms.Panel();
			this.btnResetFile = new System.Windows.Forms.Button();
			this.c1fgPreview = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.c1fgFiles = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.btnAppendFile = new System.Windows.Forms.Button();
			this.btnRemoveFile = new System.Windows.Forms.Button();
			this.lbAppendFile = new System.Windows.Forms.Label();
			this.Label5 = new System.Windows.Forms.Label();
			this.lbPreview = new System.Windows.Forms.Label();
			this.panelAsignColumns = new System.Windows.Forms.Panel();
			this.tabSashikomi = new System.Windows.Forms.TabControl();
			this.tpNormal = new System.Windows.Forms.TabPage();
			this.lbError漢字宛名 = new System.Windows.Forms.Label();
			this.chkAlignRight = new System.Windows.Forms.CheckBox();
			this.label10 = new System.Windows.Forms.Label();
			this.chkAddDateHeader = new System.Windows.Forms.CheckBox();
			this.label11 = new System.Windows.Forms.Label();
			this.cmbFAX2 = new System.Windows.Forms.ComboBox();
			this.label13 = new System.Windows.Forms.Label();
			this.cmbAtena2 = new System.Windows.Forms.ComboBox();
			this.chkForceInsertChar = new System.Windows.Forms.CheckBox();
			this.chkInsertSpace = new System.Windows.Forms.CheckBox();
			this.tbPostfix = new System.Windows.Forms.TextBox();
			this.cmbAtena1 = new System.Windows.Forms.ComboBox();
			this.cmbAtena3 = new System.Windows.Forms.ComboBox();
			this.tpSashikomi = new System.Windows.Forms.TabPage();
			this.btnClearColumn = new System.Windows.Forms.Button();
			this.chkAddDateHeader_Sashikomi = new System.Windows.Forms.CheckBox();
			this.lbMaxColumns = new System.Windows.Forms.Label();
			this.dgvImportColums = new System.Windows.Forms.DataGridView();
			this.Label2 = new System.Windows.Forms.Label();
			this.cmbFAX = new System.Windows.Forms.ComboBox();
			this.lbAssign = new System.Windows.Forms.Label();
			this.panelImport = new System.Windows.Forms.Panel();
			this.chkUseExclusive = new System.Windows.Forms.CheckBox();
			this.lbCondition = new System.Windows.Forms.Label();
			this.lbOptionalConditions = new System.Windows.Forms.Label();
			this.cmbDupeCondition = new System.Windows.Forms.ComboBox();
			this.btnAdvanceConditions = new System.Windows.Forms.Button();
			this.btnStart = new System.Windows.Forms.Button();
			this.chkAllow0x0 = new System.Windows.Forms.CheckBox();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.c1dbResult = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.Label12 = new System.Windows.Forms.Label();
			this.cmbDisplayResult = new System.Windows.Forms.ComboBox();
			this.chkNoFaxNoDisplay = new System.Windows.Forms.CheckBox();
			this.btnSaveExpert = new System.Windows.Forms.Button();
			this.flpDataNum = new System.Windows.Forms.FlowLayoutPanel();
			this.lbDataNum = new System.Windows.Forms.Label();
			this.lbErrorNum = new System.Windows.Forms.Label();
			this.lbNoFaxNum = new System.Windows.Forms.Label();
			this.ribbonToolBar3 = new C1.Win.C1Ribbon.RibbonToolBar();
			((System.ComponentModel.ISupportInitialize)(this.c1Ribbon1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.stStatus)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.panelGuide.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictArrow4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictArrow2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictFax)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictArrow1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictImport)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictSashikomi)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictSend)).BeginInit();
			this.tabAtesaki.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.SplitterFileAsignColums.Panel1.SuspendLayout();
			this.SplitterFileAsignColums.Panel2.SuspendLayout();
			this.SplitterFileAsignColums.SuspendLayout();
			this.panelList.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1fgPreview)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.c1fgFiles)).BeginInit();
			this.panelAsignColumns.SuspendLayout();
			this.tabSashikomi.SuspendLayout();
			this.tpNormal.SuspendLayout();
			this.tpSashikomi.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvImportColums)).BeginInit();
			this.panelImport.SuspendLayout();
			this.tabPage2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1dbResult)).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			this.flpDataNum.SuspendLayout();
			this.SuspendLayout();
			// 
			// c1Ribbon1
			// 
			this.c1Ribbon1.ApplicationMenuHolder = this.ribbonApplicationMenu1;
			this.c1Ribbon1.ConfigToolBarHolder = this.ribbonConfigToolBar1;
			this.c1Ribbon1.Name = "c1Ribbon1";
			this.c1Ribbon1.QatHolder = this.ribbonQat1;
			this.c1Ribbon1.Tabs.Add(this.ribbonTabAtesaki);
			this.c1Ribbon1.Tabs.Add(this.ribbonTabSashikomi);
			this.c1Ribbon1.Tabs.Add(this.ribbonTabSend);
			this.c1Ribbon1.Tabs.Add(this.ribbonTabConfig);
			// 
			// ribbonApplicationMenu1
			// 
			this.ribbonApplicationMenu1.BottomPaneItems.Add(this.ribbonButtonVersion);
			this.ribbonApplicationMenu1.BottomPaneItems.Add(this.ribbonButtonExitSmall);
			this.ribbonApplicationMenu1.DropDownWidth = 420;
			this.ribbonApplicationMenu1.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonApplicationMenu1.LargeImage")));
			this.ribbonApplicationMenu1.Name = "ribbonApplicationMenu1";
			this.ribbonApplicationMenu1.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonApplicationMenu1.SmallImage")));
			this.ribbonApplicationMenu1.DoubleClick += new System.EventHandler(this.ribbonApplicationMenu1_DoubleClick);
			// 
			// ribbonButtonVersion
			// 
			this.ribbonButtonVersion.Name = "ribbonButtonVersion";
			this.ribbonButtonVersion.Text = "バージョン情報(&A)";
			// 
			// ribbonButtonExitSmall
			// 
			this.ribbonButtonExitSmall.Name = "ribbonButtonExitSmall";
			this.ribbonButtonExitSmall.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonExitSmall.SmallImage")));
			this.ribbonButtonExitSmall.Text = "BizFAX スマートキャスティングツールの終了(&X)";
			this.ribbonButtonExitSmall.Click += new System.EventHandler(this.ribbonButtonExitSmall_Click);
			// 
			// ribbonConfigToolBar1
			// 
			this.ribbonConfigToolBar1.Items.Add(this.ribbonButtonHelp);
			this.ribbonConfigToolBar1.Name = "ribbonConfigToolBar1";
			// 
			// ribbonButtonHelp
			// 
			this.ribbonButtonHelp.Name = "ribbonButtonHelp";
			this.ribbonButtonHelp.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.ribbonButtonHelp.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonHelp.SmallImage")));
			this.ribbonButtonHelp.Text = "ヘルプ";
			this.ribbonButtonHelp.ToolTip = "ヘルプ";
			this.ribbonButtonHelp.Click += new System.EventHandler(this.ribbonButtonHelp_Click);
			// 
			// ribbonQat1
			// 
			this.ribbonQat1.HotItemLinks.Add(this.ribbonButtonOpenFax);
			this.ribbonQat1.Name = "ribbonQat1";
			this.ribbonQat1.ToolTip = "クイック アクセス ツール バーのカスタマイズ";
			// 
			// ribbonButtonOpenFax
			// 
			this.ribbonButtonOpenFax.Description = " ファックス画像を開きます";
			this.ribbonButtonOpenFax.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonOpenFax.LargeImage")));
			this.ribbonButtonOpenFax.Name = "ribbonButtonOpenFax";
			this.ribbonButtonOpenFax.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonOpenFax.SmallImage")));
			this.ribbonButtonOpenFax.Text = " ファックス画像を開く";
			this.ribbonButtonOpenFax.ToolTip = " ファックス画像を開きます。\r\n宛先ファイルの内容や差し込み枠は設定した内容が残ります。";
			this.ribbonButtonOpenFax.Click += new System.EventHandler(this.ribbonButtonOpenFax_Click);
			// 
			// ribbonTabAtesaki
			// 
			this.ribbonTabAtesaki.Groups.Add(this.ribbonGroupFaxImage);
			this.ribbonTabAtesaki.Groups.Add(this.ribbonGroupAtesaki);
			this.ribbonTabAtesaki.Groups.Add(this.ribbonGroupPreview1);
			this.ribbonTabAtesaki.Name = "ribbonTabAtesaki";
			this.ribbonTabAtesaki.Text = "ファックス画像・宛先リスト";
			// 
			// ribbonGroupFaxImage
			// 
			this.ribbonGroupFaxImage.Items.Add(this.ribbonButtonOpenFax);
			this.ribbonGroupFaxImage.Items.Add(this.ribbonButtonArrangePage);
			this.ribbonGroupFaxImage.Items.Add(this.ribbonCheckBoxUseSashikomi);
			this.ribbonGroupFaxImage.Name = "ribbonGroupFaxImage";
			this.ribbonGroupFaxImage.Text = "ファックス画像";
			// 
			// ribbonButtonArrangePage
			// 
			this.ribbonButtonArrangePage.Name = "ribbonButtonArrangePage";
			this.ribbonButtonArrangePage.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonArrangePage.SmallImage")));
			this.ribbonButtonArrangePage.Text = "画像の追加・削除・入れ替え";
			this.ribbonButtonArrangePage.ToolTip = "2つめ以降のファックス画像を開いたり、ファイルの順序を入れ替えます。";
			this.ribbonButtonArrangePage.Click += new System.EventHandler(this.ribbonButtonArrangePage_Click);
			// 
			// ribbonCheckBoxUseSashikomi
			// 
			this.ribbonCheckBoxUseSashikomi.Name = "ribbonCheckBoxUseSashikomi";
			this.ribbonCheckBoxUseSashikomi.Text = "差し込みあり";
			this.ribbonCheckBoxUseSashikomi.CheckedChanged += new System.EventHandler(this.ribbonCheckBoxUseSashikomi_CheckedChanged);
			// 
			// ribbonGroupAtesaki
			// 
			this.ribbonGroupAtesaki.Enabled = false;
			this.ribbonGroupAtesaki.Items.Add(this.ribbonButtonOpenAtesaki);
			this.ribbonGroupAtesaki.Items.Add(this.ribbonButtonEditAtesaki);
			this.ribbonGroupAtesaki.Items.Add(this.ribbonButtonSaveAtesaki);
			this.ribbonGroupAtesaki.Name = "ribbonGroupAtesaki";
			this.ribbonGroupAtesaki.Text = "宛先ファイル";
			// 
			// ribbonButtonOpenAtesaki
			// 
			this.ribbonButtonOpenAtesaki.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonOpenAtesaki.LargeImage")));
			this.ribbonButtonOpenAtesaki.Name = "ribbonButtonOpenAtesaki";
			this.ribbonButtonOpenAtesaki.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonOpenAtesaki.SmallImage")));
			this.ribbonButtonOpenAtesaki.Text = "読み込み";
			this.ribbonButtonOpenAtesaki.ToolTip = "ファックス送信先のリストを開きます。";
			this.ribbonButtonOpenAtesaki.Click += new System.EventHandler(this.ribbonButtonOpenAtesaki_Click);
			// 
			// ribbonButtonEditAtesaki
			// 
			this.ribbonButtonEditAtesaki.Name = "ribbonButtonEditAtesaki";
			this.ribbonButtonEditAtesaki.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonEditAtesaki.SmallImage")));
			this.ribbonButtonEditAtesaki.Text = "編集";
			this.ribbonButtonEditAtesaki.ToolTip = "ファックス送信先のリストを編集します。";
			this.ribbonButtonEditAtesaki.Click += new System.EventHandler(this.ribbonButtonEditAtesaki_Click);
			// 
			// ribbonButtonSaveAtesaki
			// 
			this.ribbonButtonSaveAtesaki.Name = "ribbonButtonSaveAtesaki";
			this.ribbonButtonSaveAtesaki.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonSaveAtesaki.SmallImage")));
			this.ribbonButtonSaveAtesaki.Text = "保存";
			this.ribbonButtonSaveAtesaki.ToolTip = "ファックス送信先のリストを保存します。";
			this.ribbonButtonSaveAtesaki.Click += new System.EventHandler(this.ribbonButtonSaveAtesaki_Click);
			// 
			// ribbonGroupPreview1
			// 
			this.ribbonGroupPreview1.Items.Add(this.ribbonToolBar11);
			this.ribbonGroupPreview1.Items.Add(this.ribbonToggleButtonPreview1);
			this.ribbonGroupPreview1.Items.Add(this.ribbonToolBar21);
			this.ribbonGroupPreview1.Items.Add(this.ribbonCheckBoxCheckLongestData1);
			this.ribbonGroupPreview1.Items.Add(this.ribbonToolBarPreviewRecord1);
			this.ribbonGroupPreview1.Items.Add(this.ribbonToolBar41);
			this.ribbonGroupPreview1.Name = "ribbonGroupPreview1";
			this.ribbonGroupPreview1.Text = "プレビュー";
			// 
			// ribbonToolBar11
			// 
			this.ribbonToolBar11.Name = "ribbonToolBar11";
			// 
			// ribbonToggleButtonPreview1
			// 
			this.ribbonToggleButtonPreview1.Enabled = false;
			this.ribbonToggleButtonPreview1.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButtonPreview1.LargeImage")));
			this.ribbonToggleButtonPreview1.Name = "ribbonToggleButtonPreview1";
			this.ribbonToggleButtonPreview1.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButtonPreview1.SmallImage")));
			this.ribbonToggleButtonPreview1.Text = "プレビュー";
			this.ribbonToggleButtonPreview1.ToolTip = "送信時のイメージを表示します。\r\n差し込み枠を設定している場合、実際に差し込まれる内容を青色で表示します。";
			this.ribbonToggleButtonPreview1.Click += new System.EventHandler(this.ribbonToggleButtonPreview1_Click);
			// 
			// ribbonToolBar21
			// 
			this.ribbonToolBar21.Name = "ribbonToolBar21";
			// 
			// ribbonCheckBoxCheckLongestData1
			// 
			this.ribbonCheckBoxCheckLongestData1.Enabled = false;
			this.ribbonCheckBoxCheckLongestData1.Name = "ribbonCheckBoxCheckLongestData1";
			this.ribbonCheckBoxCheckLongestData1.Text = "各差し込み項目の最長データで確認";
			this.ribbonCheckBoxCheckLongestData1.ToolTip = "差し込み項目の中で一番長い文字の項目を表示します。";
			this.ribbonCheckBoxCheckLongestData1.CheckedChanged += new System.EventHandler(this.ribbonCheckBoxCheckLongestData1_CheckedChanged);
			// 
			// ribbonToolBarPreviewRecord1
			// 
			this.ribbonToolBarPreviewRecord1.Enabled = false;
			this.ribbonToolBarPreviewRecord1.Items.Add(this.ribbonButtonMoveFiest1);
			this.ribbonToolBarPreviewRecord1.Items.Add(this.ribbonButtonMovePrevious1);
			this.ribbonToolBarPreviewRecord1.Items.Add(this.ribbonEditBoxRecord1);
			this.ribbonToolBarPreviewRecord1.Items.Add(this.ribbonButtonMoveNext1);
			this.ribbonToolBarPreviewRecord1.Items.Add(this.ribbonButtonMoveLast1);
			this.ribbonToolBarPreviewRecord1.Name = "ribbonToolBarPreviewRecord1";
			// 
			// ribbonButtonMoveFiest1
			// 
			this.ribbonButtonMoveFiest1.Name = "ribbonButtonMoveFiest1";
			this.ribbonButtonMoveFiest1.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonMoveFiest1.SmallImage")));
			this.ribbonButtonMoveFiest1.ToolTip = "先頭に戻ります。";
			this.ribbonButtonMoveFiest1.Click += new System.EventHandler(this.ribbonButtonMoveFiest1_Click);
			// 
			// ribbonButtonMovePrevious1
			// 
			this.ribbonButtonMovePrevious1.Name = "ribbonButtonMovePrevious1";
			this.ribbonButtonMovePrevious1.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonMovePrevious1.SmallImage")));
			this.ribbonButtonMovePrevious1.ToolTip = "一つ前の項目に戻ります。";
			this.ribbonButtonMovePrevious1.Click += new System.EventHandler(this.ribbonButtonMovePrevious1_Click);
			// 
			// ribbonEditBoxRecord1
			// 
			this.ribbonEditBoxRecord1.MaxLength = 25;
			this.ribbonEditBoxRecord1.Name = "ribbonEditBoxRecord1";
			this.ribbonEditBoxRecord1.TextAreaWidth = 84;
			this.ribbonEditBoxRecord1.ToolTip = "指定された項目に移動します。";
			this.ribbonEditBoxRecord1.ChangeCommitted += new System.EventHandler(this.ribbonEditBoxRecord1_ChangeCommitted);
			// 
			// ribbonButtonMoveNext1
			// 
			this.ribbonButtonMoveNext1.Name = "ribbonButtonMoveNext1";
			this.ribbonButtonMoveNext1.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonMoveNext1.SmallImage")));
			this.ribbonButtonMoveNext1.ToolTip = "次の項目に進みます。";
			this.ribbonButtonMoveNext1.Click += new System.EventHandler(this.ribbonButtonMoveNext1_Click);
			// 
			// ribbonButtonMoveLast1
			// 
			this.ribbonButtonMoveLast1.Name = "ribbonButtonMoveLast1";
			this.ribbonButtonMoveLast1.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonMoveLast1.SmallImage")));
			this.ribbonButtonMoveLast1.ToolTip = "最後の項目に進みます。";
			this.ribbonButtonMoveLast1.Click += new System.EventHandler(this.ribbonButtonMoveLast1_Click);
			// 
			// ribbonToolBar41
			// 
			this.ribbonToolBar41.Name = "ribbonToolBar41";
			// 
			// ribbonTabSashikomi
			// 
			this.ribbonTabSashikomi.Groups.Add(this.ribbonGroupSashikomi);
			this.ribbonTabSashikomi.Groups.Add(this.ribbonGroupClipbord);
			this.ribbonTabSashikomi.Groups.Add(this.ribbonGroupFrame);
			this.ribbonTabSashikomi.Groups.Add(this.ribbonGroupPreview2);
			this.ribbonTabSashikomi.Name = "ribbonTabSashikomi";
			this.ribbonTabSashikomi.Text = "差し込み枠";
			// 
			// ribbonGroupSashikomi
			// 
			this.ribbonGroupSashikomi.Items.Add(this.ribbonButtonOpenSashikomi);
			this.ribbonGroupSashikomi.Items.Add(this.ribbonButtonSaveSashikomi);
			this.ribbonGroupSashikomi.Items.Add(this.ribbonButtonNewSashikomi);
			this.ribbonGroupSashikomi.Items.Add(this.ribbonButtonSaveAsSashikomi);
			this.ribbonGroupSashikomi.Name = "ribbonGroupSashikomi";
			this.ribbonGroupSashikomi.Text = "差し込み枠ファイル";
			// 
			// ribbonButtonOpenSashikomi
			// 
			this.ribbonButtonOpenSashikomi.Enabled = false;
			this.ribbonButtonOpenSashikomi.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonOpenSashikomi.LargeImage")));
			this.ribbonButtonOpenSashikomi.Name = "ribbonButtonOpenSashikomi";
			this.ribbonButtonOpenSashikomi.ShortcutKeyDisplayString = "Ctrl+L";
			this.ribbonButtonOpenSashikomi.ShortcutKeys = System.Windows.Forms.Keys.L | System.Windows.Forms.Keys.Control;
			this.ribbonButtonOpenSashikomi.Text = "開く";
			this.ribbonButtonOpenSashikomi.ToolTip = "差し込み枠ファイルを開きます。\r\n前バージョンの差し込み枠ファイルも読み込めます。";
			this.ribbonButtonOpenSashikomi.Click += new System.EventHandler(this.ribbonButtonOpenSashikomi_Click);
			// 
			// ribbonButtonSaveSashikomi
			// 
			this.ribbonButtonSaveSashikomi.Enabled = false;
			this.ribbonButtonSaveSashikomi.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonSaveSashikomi.LargeImage")));
			this.ribbonButtonSaveSashikomi.Name = "ribbonButtonSaveSashikomi";
			this.ribbonButtonSaveSashikomi.ShortcutKeyDisplayString = "Ctrl+S";
			this.ribbonButtonSaveSashikomi.ShortcutKeys = System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control;
			this.ribbonButtonSaveSashikomi.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonSaveSashikomi.SmallImage")));
			this.ribbonButtonSaveSashikomi.Text = "保存";
			this.ribbonButtonSaveSashikomi.ToolTip = "差し込み枠ファイルを保存します。";
			this.ribbonButtonSaveSashikomi.Click += new System.EventHandler(this.ribbonButtonSaveSashikomi_Click);
			// 
			// ribbonButtonNewSashikomi
			// 
			this.ribbonButtonNewSashikomi.Enabled = false;
			this.ribbonButtonNewSashikomi.Name = "ribbonButtonNewSashikomi";
			this.ribbonButtonNewSashikomi.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonNewSashikomi.SmallImage")));
			this.ribbonButtonNewSashikomi.ToolTip = "新しく差し込み枠ファイルを作ります。";
			this.ribbonButtonNewSashikomi.Click += new System.EventHandler(this.ribbonButtonNewSashikomi_Click);
			// 
			// ribbonButtonSaveAsSashikomi
			// 
			this.ribbonButtonSaveAsSashikomi.Enabled = false;
			this.ribbonButtonSaveAsSashikomi.Name = "ribbonButtonSaveAsSashikomi";
			this.ribbonButtonSaveAsSashikomi.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonSaveAsSashikomi.SmallImage")));
			this.ribbonButtonSaveAsSashikomi.ToolTip = "差し込み枠ファイルを名前を付けて保存します。";
			this.ribbonButtonSaveAsSashikomi.Click += new System.EventHandler(this.ribbonButtonSaveAsSashikomi_Click);
			// 
			// ribbonGroupClipbord
			// 
			this.ribbonGroupClipbord.Items.Add(this.ribbonButtonPaste);
			this.ribbonGroupClipbord.Items.Add(this.ribbonButtonCut);
			this.ribbonGroupClipbord.Items.Add(this.ribbonButtonCopy);
			this.ribbonGroupClipbord.Items.Add(this.ribbonButtonDeleteFrame);
			this.ribbonGroupClipbord.Name = "ribbonGroupClipbord";
			this.ribbonGroupClipbord.Text = "クリップボード";
			// 
			// ribbonButtonPaste
			// 
			this.ribbonButtonPaste.Enabled = false;
			this.ribbonButtonPaste.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonPaste.LargeImage")));
			this.ribbonButtonPaste.Name = "ribbonButtonPaste";
			this.ribbonButtonPaste.ShortcutKeyDisplayString = "Ctrl+V";
			this.ribbonButtonPaste.ShortcutKeys = System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control;
			this.ribbonButtonPaste.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonPaste.SmallImage")));
			this.ribbonButtonPaste.Text = "貼り付け";
			this.ribbonButtonPaste.ToolTip = "差し込み枠の貼り付け（Ctrl+V）";
			this.ribbonButtonPaste.Click += new System.EventHandler(this.ribbonButtonPaste_Click);
			// 
			// ribbonButtonCut
			// 
			this.ribbonButtonCut.Enabled = false;
			this.ribbonButtonCut.Name = "ribbonButtonCut";
			this.ribbonButtonCut.ShortcutKeyDisplayString = "Ctrl+X";
			this.ribbonButtonCut.ShortcutKeys = System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control;
			this.ribbonButtonCut.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonCut.SmallImage")));
			this.ribbonButtonCut.ToolTip = "差し込み枠の切り取り（Ctrl+X）";
			this.ribbonButtonCut.Click += new System.EventHandler(this.ribbonButtonCut_Click);
			// 
			// ribbonButtonCopy
			// 
			this.ribbonButtonCopy.Enabled = false;
			this.ribbonButtonCopy.Name = "ribbonButtonCopy";
			this.ribbonButtonCopy.ShortcutKeyDisplayString = "Ctrl+C";
			this.ribbonButtonCopy.ShortcutKeys = System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control;
			this.ribbonButtonCopy.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonCopy.SmallImage")));
			this.ribbonButtonCopy.ToolTip = "差し込み枠のコピー（Ctrl+C）";
			this.ribbonButtonCopy.Click += new System.EventHandler(this.ribbonButtonCopy_Click);
			// 
			// ribbonButtonDeleteFrame
			// 
			this.ribbonButtonDeleteFrame.Enabled = false;
			this.ribbonButtonDeleteFrame.Name = "ribbonButtonDeleteFrame";
			this.ribbonButtonDeleteFrame.ShortcutKeyDisplayString = "Del";
			this.ribbonButtonDeleteFrame.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonDeleteFrame.SmallImage")));
			this.ribbonButtonDeleteFrame.ToolTip = "差し込み枠の削除（Delete）";
			this.ribbonButtonDeleteFrame.Click += new System.EventHandler(this.ribbonButtonDeleteFrame_Click);
			// 
			// ribbonGroupFrame
			// 
			this.ribbonGroupFrame.Items.Add(this.ribbonToggleGroup1);
			this.ribbonGroupFrame.Items.Add(this.ribbonToggleButtonAppendFrame);
			this.ribbonGroupFrame.Items.Add(this.ribbonToggleButtonAppendManyFrames);
			this.ribbonGroupFrame.Items.Add(this.ribbonButtonSetupFrame);
			this.ribbonGroupFrame.Items.Add(this.ribbonToolBar6);
			this.ribbonGroupFrame.Items.Add(this.ribbonSeparator4);
			this.ribbonGroupFrame.Items.Add(this.ribbonToolBarFont);
			this.ribbonGroupFrame.Items.Add(this.ribbonToolBarAlign);
			this.ribbonGroupFrame.Name = "ribbonGroupFrame";
			this.ribbonGroupFrame.Text = "差し込み枠";
			// 
			// ribbonToggleGroup1
			// 
			this.ribbonToggleGroup1.Items.Add(this.ribbonToggleButtonSelect);
			this.ribbonToggleGroup1.Name = "ribbonToggleGroup1";
			// 
			// ribbonToggleButtonSelect
			// 
			this.ribbonToggleButtonSelect.Enabled = false;
			this.ribbonToggleButtonSelect.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButtonSelect.LargeImage")));
			this.ribbonToggleButtonSelect.Name = "ribbonToggleButtonSelect";
			this.ribbonToggleButtonSelect.Pressed = true;
			this.ribbonToggleButtonSelect.Text = "選択";
			this.ribbonToggleButtonSelect.Click += new System.EventHandler(this.ribbonToggleButtonSelect_Click);
			// 
			// ribbonToggleButtonAppendFrame
			// 
			this.ribbonToggleButtonAppendFrame.Enabled = false;
			this.ribbonToggleButtonAppendFrame.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButtonAppendFrame.LargeImage")));
			this.ribbonToggleButtonAppendFrame.Name = "ribbonToggleButtonAppendFrame";
			this.ribbonToggleButtonAppendFrame.ShortcutKeyDisplayString = "Ctrl+Ins";
			this.ribbonToggleButtonAppendFrame.ShortcutKeys = System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control;
			this.ribbonToggleButtonAppendFrame.Text = "枠の追加";
			this.ribbonToggleButtonAppendFrame.Click += new System.EventHandler(this.ribbonToggleButtonAppendFrame_Click);
			// 
			// ribbonToggleButtonAppendManyFrames
			// 
			this.ribbonToggleButtonAppendManyFrames.Enabled = false;
			this.ribbonToggleButtonAppendManyFrames.Name = "ribbonToggleButtonAppendManyFrames";
			this.ribbonToggleButtonAppendManyFrames.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButtonAppendManyFrames.SmallImage")));
			this.ribbonToggleButtonAppendManyFrames.Text = "まとめて追加";
			this.ribbonToggleButtonAppendManyFrames.Visible = false;
			this.ribbonToggleButtonAppendManyFrames.Click += new System.EventHandler(this.ribbonToggleButtonAppendManyFrames_Click);
			// 
			// ribbonButtonSetupFrame
			// 
			this.ribbonButtonSetupFrame.Enabled = false;
			this.ribbonButtonSetupFrame.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonSetupFrame.LargeImage")));
			this.ribbonButtonSetupFrame.Name = "ribbonButtonSetupFrame";
			this.ribbonButtonSetupFrame.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonSetupFrame.SmallImage")));
			this.ribbonButtonSetupFrame.Text = "詳細設定";
			this.ribbonButtonSetupFrame.Click += new System.EventHandler(this.ribbonButtonSetupFrame_Click);
			// 
			// ribbonToolBar6
			// 
			this.ribbonToolBar6.Name = "ribbonToolBar6";
			// 
			// ribbonSeparator4
			// 
			this.ribbonSeparator4.Name = "ribbonSeparator4";
			// 
			// ribbonToolBarFont
			// 
			this.ribbonToolBarFont.Enabled = false;
			this.ribbonToolBarFont.Items.Add(this.FontNameComboBox);
			this.ribbonToolBarFont.Items.Add(this.ribbonSeparator7);
			this.ribbonToolBarFont.Items.Add(this.FontSizeComboBox);
			this.ribbonToolBarFont.Name = "ribbonToolBarFont";
			// 
			// FontNameComboBox
			// 
			this.FontNameComboBox.Items.Add(this.fontMincho);
			this.FontNameComboBox.Items.Add(this.fontGothic);
			this.FontNameComboBox.Name = "FontNameComboBox";
			this.FontNameComboBox.TextAreaWidth = 72;
			this.FontNameComboBox.SelectedIndexChanged += new System.EventHandler(this.FontNameComboBox_SelectedIndexChanged);
			// 
			// fontMincho
			// 
			this.fontMincho.Name = "fontMincho";
			this.fontMincho.Text = "ＭＳ 明朝";
			// 
			// fontGothic
			// 
			this.fontGothic.Name = "fontGothic";
			this.fontGothic.Text = "ＭＳ ゴシック";
			// 
			// ribbonSeparator7
			// 
			this.ribbonSeparator7.Enabled = false;
			this.ribbonSeparator7.Name = "ribbonSeparator7";
			// 
			// FontSizeComboBox
			// 
			this.FontSizeComboBox.Name = "FontSizeComboBox";
			this.FontSizeComboBox.TextAreaWidth = 48;
			// 
			// ribbonToolBarAlign
			// 
			this.ribbonToolBarAlign.Enabled = false;
			this.ribbonToolBarAlign.Items.Add(this.ToggleGroupHorizontal);
			this.ribbonToolBarAlign.Items.Add(this.ribbonSeparator5);
			this.ribbonToolBarAlign.Items.Add(this.ToggleGroupVertical);
			this.ribbonToolBarAlign.Items.Add(this.ribbonSeparator10);
			this.ribbonToolBarAlign.Items.Add(this.ribbonMenuFramesAlignment);
			this.ribbonToolBarAlign.Name = "ribbonToolBarAlign";
			// 
			// ToggleGroupHorizontal
			// 
			this.ToggleGroupHorizontal.Items.Add(this.ParagraphAlignLeftButton);
			this.ToggleGroupHorizontal.Items.Add(this.ParagraphAlignCenterButton);
			this.ToggleGroupHorizontal.Items.Add(this.ParagraphAlignRightButton);
			this.ToggleGroupHorizontal.Name = "ToggleGroupHorizontal";
			// 
			// ParagraphAlignLeftButton
			// 
			this.ParagraphAlignLeftButton.Name = "ParagraphAlignLeftButton";
			this.ParagraphAlignLeftButton.SmallImage = ((System.Drawing.Image)(resources.GetObject("ParagraphAlignLeftButton.SmallImage")));
			this.ParagraphAlignLeftButton.ToolTip = "文字を左に揃えます";
			this.ParagraphAlignLeftButton.Click += new System.EventHandler(this.ParagraphAlignLeftButton_Click);
			// 
			// ParagraphAlignCenterButton
			// 
			this.ParagraphAlignCenterButton.Name = "ParagraphAlignCenterButton";
			this.ParagraphAlignCenterButton.SmallImage = ((System.Drawing.Image)(resources.GetObject("ParagraphAlignCenterButton.SmallImage")));
			this.ParagraphAlignCenterButton.ToolTip = "文字を中央に揃えます";
			this.ParagraphAlignCenterButton.Click += new System.EventHandler(this.ParagraphAlignCenterButton_Click);
			// 
			// ParagraphAlignRightButton
			// 
			this.ParagraphAlignRightButton.Name = "ParagraphAlignRightButton";
			this.ParagraphAlignRightButton.SmallImage = ((System.Drawing.Image)(resources.GetObject("ParagraphAlignRightButton.SmallImage")));
			this.ParagraphAlignRightButton.ToolTip = "文字を右に揃えます";
			this.ParagraphAlignRightButton.Click += new System.EventHandler(this.ParagraphAlignRightButton_Click);
			// 
			// ribbonSeparator5
			// 
			this.ribbonSeparator5.Enabled = false;
			this.ribbonSeparator5.Name = "ribbonSeparator5";
			// 
			// ToggleGroupVertical
			// 
			this.ToggleGroupVertical.Items.Add(this.ParagraphAlignTopButton);
			this.ToggleGroupVertical.Items.Add(this.ParagraphAlignMiddleButton);
			this.ToggleGroupVertical.Items.Add(this.ParagraphAlignBottomButton);
			this.ToggleGroupVertical.Items.Add(this.ParagraphAlignEvenButton);
			this.ToggleGroupVertical.Name = "ToggleGroupVertical";
			// 
			// ParagraphAlignTopButton
			// 
			this.ParagraphAlignTopButton.Name = "ParagraphAlignTopButton";
			this.ParagraphAlignTopButton.SmallImage = ((System.Drawing.Image)(resources.GetObject("ParagraphAlignTopButton.SmallImage")));
			this.ParagraphAlignTopButton.ToolTip = "行を上に揃えます";
			this.ParagraphAlignTopButton.Click += new System.EventHandler(this.ParagraphAlignTopButton_Click);
			// 
			// ParagraphAlignMiddleButton
			// 
			this.ParagraphAlignMiddleButton.Name = "ParagraphAlignMiddleButton";
			this.ParagraphAlignMiddleButton.SmallImage = ((System.Drawing.Image)(resources.GetObject("ParagraphAlignMiddleButton.SmallImage")));
			this.ParagraphAlignMiddleButton.ToolTip = "行を上下中央に揃えます";
			this.ParagraphAlignMiddleButton.Click += new System.EventHandler(this.ParagraphAlignMiddleButton_Click);
			// 
			// ParagraphAlignBottomButton
			// 
			this.ParagraphAlignBottomButton.Name = "ParagraphAlignBottomButton";
			this.ParagraphAlignBottomButton.SmallImage = ((System.Drawing.Image)(resources.GetObject("ParagraphAlignBottomButton.SmallImage")));
			this.ParagraphAlignBottomButton.ToolTip = "行を下に揃えます";
			this.ParagraphAlignBottomButton.Click += new System.EventHandler(this.ParagraphAlignBottomButton_Click);
			// 
			// ParagraphAlignEvenButton
			// 
			this.ParagraphAlignEvenButton.Name = "ParagraphAlignEvenButton";
			this.ParagraphAlignEvenButton.SmallImage = ((System.Drawing.Image)(resources.GetObject("ParagraphAlignEvenButton.SmallImage")));
			this.ParagraphAlignEvenButton.ToolTip = "行間を均等に揃えます";
			this.ParagraphAlignEvenButton.Visible = false;
			this.ParagraphAlignEvenButton.Click += new System.EventHandler(this.ParagraphAlignEvenButton_Click);
			// 
			// ribbonSeparator10
			// 
			this.ribbonSeparator10.Name = "ribbonSeparator10";
			// 
			// ribbonMenuFramesAlignment
			// 
			this.ribbonMenuFramesAlignment.Description = "配置";
			this.ribbonMenuFramesAlignment.Items.Add(this.FramesAlignLeftButton);
			this.ribbonMenuFramesAlignment.Items.Add(this.FramesAlignCenterButton);
			this.ribbonMenuFramesAlignment.Items.Add(this.FramesAlignRightButton);
			this.ribbonMenuFramesAlignment.Items.Add(this.ribbonSeparator8);
			this.ribbonMenuFramesAlignment.Items.Add(this.FramesAlignTopButton);
			this.ribbonMenuFramesAlignment.Items.Add(this.FramesAlignMiddleButton);
			this.ribbonMenuFramesAlignment.Items.Add(this.FramesAlignBottomButton);
			this.ribbonMenuFramesAlignment.Items.Add(this.ribbonSeparator9);
			this.ribbonMenuFramesAlignment.Items.Add(this.FramesAlignEvneHorizontalButton);
			this.ribbonMenuFramesAlignment.Items.Add(this.FramesAlignEvneVerticalButton);
			this.ribbonMenuFramesAlignment.Name = "ribbonMenuFramesAlignment";
			this.ribbonMenuFramesAlignment.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonMenuFramesAlignment.SmallImage")));
			this.ribbonMenuFramesAlignment.ToolTip = "複数の差し込み枠の配置を揃えます";
			// 
			// FramesAlignLeftButton
			// 
			this.FramesAlignLeftButton.Name = "FramesAlignLeftButton";
			this.FramesAlignLeftButton.SmallImage = ((System.Drawing.Image)(resources.GetObject("FramesAlignLeftButton.SmallImage")));
			this.FramesAlignLeftButton.Text = "左揃え";
			// 
			// FramesAlignCenterButton
			// 
			this.FramesAlignCenterButton.Name = "FramesAlignCenterButton";
			this.FramesAlignCenterButton.SmallImage = ((System.Drawing.Image)(resources.GetObject("FramesAlignCenterButton.SmallImage")));
			this.FramesAlignCenterButton.Text = "左右中央揃え";
			// 
			// FramesAlignRightButton
			// 
			this.FramesAlignRightButton.Name = "FramesAlignRightButton";
			this.FramesAlignRightButton.SmallImage = ((System.Drawing.Image)(resources.GetObject("FramesAlignRightButton.SmallImage")));
			this.FramesAlignRightButton.Text = "右揃え";
			// 
			// ribbonSeparator8
			// 
			this.ribbonSeparator8.Name = "ribbonSeparator8";
			// 
			// FramesAlignTopButton
			// 
			this.FramesAlignTopButton.Name = "FramesAlignTopButton";
			this.FramesAlignTopButton.SmallImage = ((System.Drawing.Image)(resources.GetObject("FramesAlignTopButton.SmallImage")));
			this.FramesAlignTopButton.Text = "上揃え";
			// 
			// FramesAlignMiddleButton
			// 
			this.FramesAlignMiddleButton.Name = "FramesAlignMiddleButton";
			this.FramesAlignMiddleButton.SmallImage = ((System.Drawing.Image)(resources.GetObject("FramesAlignMiddleButton.SmallImage")));
			this.FramesAlignMiddleButton.Text = "上下中央揃え";
			// 
			// FramesAlignBottomButton
			// 
			this.FramesAlignBottomButton.Name = "FramesAlignBottomButton";
			this.FramesAlignBottomButton.SmallImage = ((System.Drawing.Image)(resources.GetObject("FramesAlignBottomButton.SmallImage")));
			this.FramesAlignBottomButton.Text = "下揃え";
			// 
			// ribbonSeparator9
			// 
			this.ribbonSeparator9.Name = "ribbonSeparator9";
			// 
			// FramesAlignEvneHorizontalButton
			// 
			this.FramesAlignEvneHorizontalButton.Name = "FramesAlignEvneHorizontalButton";
			this.FramesAlignEvneHorizontalButton.SmallImage = ((System.Drawing.Image)(resources.GetObject("FramesAlignEvneHorizontalButton.SmallImage")));
			this.FramesAlignEvneHorizontalButton.Text = "左右の間隔を均等にする";
			// 
			// FramesAlignEvneVerticalButton
			// 
			this.FramesAlignEvneVerticalButton.Name = "FramesAlignEvneVerticalButton";
			this.FramesAlignEvneVerticalButton.SmallImage = global::alleTia.Properties.Resources.上下に整列;
			this.FramesAlignEvneVerticalButton.Text = "上下の間隔を均等にする";
			// 
			// ribbonGroupPreview2
			// 
			this.ribbonGroupPreview2.Items.Add(this.ribbonToolBar1);
			this.ribbonGroupPreview2.Items.Add(this.ribbonToggleButtonPreview2);
			this.ribbonGroupPreview2.Items.Add(this.ribbonToolBar2);
			this.ribbonGroupPreview2.Items.Add(this.ribbonCheckBoxCheckLongestData2);
			this.ribbonGroupPreview2.Items.Add(this.ribbonToolBarPreviewRecord2);
			this.ribbonGroupPreview2.Items.Add(this.ribbonToolBar4);
			this.ribbonGroupPreview2.Name = "ribbonGroupPreview2";
			this.ribbonGroupPreview2.Text = "プレビュー";
			// 
			// ribbonToolBar1
			// 
			this.ribbonToolBar1.Name = "ribbonToolBar1";
			// 
			// ribbonToggleButtonPreview2
			// 
			this.ribbonToggleButtonPreview2.Enabled = false;
			this.ribbonToggleButtonPreview2.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButtonPreview2.LargeImage")));
			this.ribbonToggleButtonPreview2.Name = "ribbonToggleButtonPreview2";
			this.ribbonToggleButtonPreview2.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButtonPreview2.SmallImage")));
			this.ribbonToggleButtonPreview2.Text = "プレビュー";
			this.ribbonToggleButtonPreview2.ToolTip = "送信時のイメージを表示します。";
			this.ribbonToggleButtonPreview2.Click += new System.EventHandler(this.ribbonToggleButtonPreview2_Click);
			// 
			// ribbonToolBar2
			// 
			this.ribbonToolBar2.Name = "ribbonToolBar2";
			// 
			// ribbonCheckBoxCheckLongestData2
			// 
			this.ribbonCheckBoxCheckLongestData2.Enabled = false;
			this.ribbonCheckBoxCheckLongestData2.Name = "ribbonCheckBoxCheckLongestData2";
			this.ribbonCheckBoxCheckLongestData2.Text = "各差し込み項目の最長データで確認";
			this.ribbonCheckBoxCheckLongestData2.ToolTip = "差し込み項目の中で一番長い文字の項目を表示します。";
			this.ribbonCheckBoxCheckLongestData2.CheckedChanged += new System.EventHandler(this.ribbonCheckBoxCheckLongestData2_CheckedChanged);
			// 
			// ribbonToolBarPreviewRecord2
			// 
			this.ribbonToolBarPreviewRecord2.Enabled = false;
			this.ribbonToolBarPreviewRecord2.Items.Add(this.ribbonButtonMoveFiest2);
			this.ribbonToolBarPreviewRecord2.Items.Add(this.ribbonButtonMovePrevious2);
			this.ribbonToolBarPreviewRecord2.Items.Add(this.ribbonEditBoxRecord2);
			this.ribbonToolBarPreviewRecord2.Items.Add(this.ribbonButtonMoveNext2);
			this.ribbonToolBarPreviewRecord2.Items.Add(this.ribbonButtonMoveLast2);
			this.ribbonToolBarPreviewRecord2.Name = "ribbonToolBarPreviewRecord2";
			// 
			// ribbonButtonMoveFiest2
			// 
			this.ribbonButtonMoveFiest2.Name = "ribbonButtonMoveFiest2";
			this.ribbonButtonMoveFiest2.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonMoveFiest2.SmallImage")));
			this.ribbonButtonMoveFiest2.ToolTip = "先頭に戻ります。";
			this.ribbonButtonMoveFiest2.Click += new System.EventHandler(this.ribbonButtonMoveFiest2_Click);
			// 
			// ribbonButtonMovePrevious2
			// 
			this.ribbonButtonMovePrevious2.Name = "ribbonButtonMovePrevious2";
			this.ribbonButtonMovePrevious2.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonMovePrevious2.SmallImage")));
			this.ribbonButtonMovePrevious2.ToolTip = "一つ前の項目に戻ります。";
			this.ribbonButtonMovePrevious2.Click += new System.EventHandler(this.ribbonButtonMovePrevious2_Click);
			// 
			// ribbonEditBoxRecord2
			// 
			this.ribbonEditBoxRecord2.MaxLength = 25;
			this.ribbonEditBoxRecord2.Name = "ribbonEditBoxRecord2";
			this.ribbonEditBoxRecord2.TextAreaWidth = 84;
			this.ribbonEditBoxRecord2.ToolTip = "指定された項目に移動します。";
			this.ribbonEditBoxRecord2.ChangeCommitted += new System.EventHandler(this.ribbonEditBoxRecord2_ChangeCommitted);
			// 
			// ribbonButtonMoveNext2
			// 
			this.ribbonButtonMoveNext2.Name = "ribbonButtonMoveNext2";
			this.ribbonButtonMoveNext2.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonMoveNext2.SmallImage")));
			this.ribbonButtonMoveNext2.ToolTip = "次の項目に進みます。";
			this.ribbonButtonMoveNext2.Click += new System.EventHandler(this.ribbonButtonMoveNext2_Click);
			// 
			// ribbonButtonMoveLast2
			// 
			this.ribbonButtonMoveLast2.Name = "ribbonButtonMoveLast2";
			this.ribbonButtonMoveLast2.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonMoveLast2.SmallImage")));
			this.ribbonButtonMoveLast2.ToolTip = "最後の項目に進みます。";
			this.ribbonButtonMoveLast2.Click += new System.EventHandler(this.ribbonButtonMoveLast2_Click);
			// 
			// ribbonToolBar4
			// 
			this.ribbonToolBar4.Name = "ribbonToolBar4";
			// 
			// ribbonTabSend
			// 
			this.ribbonTabSend.Groups.Add(this.ribbonGroupSendFax);
			this.ribbonTabSend.Groups.Add(this.ribbonGroupPreview3);
			this.ribbonTabSend.Name = "ribbonTabSend";
			this.ribbonTabSend.Text = "ファックス送信";
			// 
			// ribbonGroupSendFax
			// 
			this.ribbonGroupSendFax.Enabled = false;
			this.ribbonGroupSendFax.Items.Add(this.ribbonButtonSaveSendlist);
			this.ribbonGroupSendFax.Items.Add(this.ribbonButtonTest);
			this.ribbonGroupSendFax.Items.Add(this.ribbonButtonSendFax);
			this.ribbonGroupSendFax.Items.Add(this.ribbonToolBarSendDate);
			this.ribbonGroupSendFax.Items.Add(this.labelSendMinMax);
			this.ribbonGroupSendFax.Items.Add(this.ribbonEditBoxSendOption);
			this.ribbonGroupSendFax.Name = "ribbonGroupSendFax";
			this.ribbonGroupSendFax.Text = "ファックス送信";
			// 
			// ribbonButtonSaveSendlist
			// 
			this.ribbonButtonSaveSendlist.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonSaveSendlist.LargeImage")));
			this.ribbonButtonSaveSendlist.Name = "ribbonButtonSaveSendlist";
			this.ribbonButtonSaveSendlist.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonSaveSendlist.SmallImage")));
			this.ribbonButtonSaveSendlist.Text = "保存";
			this.ribbonButtonSaveSendlist.ToolTip = "送信内容をファイルに保存します。";
			this.ribbonButtonSaveSendlist.Click += new System.EventHandler(this.ribbonButtonSaveSendlist_Click);
			// 
			// ribbonButtonTest
			// 
			this.ribbonButtonTest.LargeImage = global::alleTia.Properties.Resources.fax_typeA2;
			this.ribbonButtonTest.Name = "ribbonButtonTest";
			this.ribbonButtonTest.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonTest.SmallImage")));
			this.ribbonButtonTest.Text = "テスト送信";
			this.ribbonButtonTest.ToolTip = "「お客様情報」で設定したファックス番号にテスト送信します（有料）。";
			this.ribbonButtonTest.Click += new System.EventHandler(this.ribbonButtonTest_Click);
			// 
			// ribbonButtonSendFax
			// 
			this.ribbonButtonSendFax.LargeImage = global::alleTia.Properties.Resources.fax2;
			this.ribbonButtonSendFax.Name = "ribbonButtonSendFax";
			this.ribbonButtonSendFax.ShortcutKeyDisplayString = "Ctrl+T";
			this.ribbonButtonSendFax.ShortcutKeys = System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Control;
			this.ribbonButtonSendFax.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonSendFax.SmallImage")));
			this.ribbonButtonSendFax.Text = "本送信";
			this.ribbonButtonSendFax.ToolTip = "指定した原稿・宛先リストを BizFAXスマートキャストより送信します。";
			this.ribbonButtonSendFax.Click += new System.EventHandler(this.ribbonButtonSendFax_Click);
			// 
			// ribbonToolBarSendDate
			// 
			this.ribbonToolBarSendDate.Items.Add(this.ribbonToggleSendNow);
			this.ribbonToolBarSendDate.Items.Add(this.ribbonSeparator3);
			this.ribbonToolBarSendDate.Items.Add(this.ribbonToggleSendDate);
			this.ribbonToolBarSendDate.Items.Add(this.ribbonComboBoxMonth);
			this.ribbonToolBarSendDate.Items.Add(this.ribbonComboBoxDate);
			this.ribbonToolBarSendDate.Items.Add(this.ribbonComboBoxHour);
			this.ribbonToolBarSendDate.Name = "ribbonToolBarSendDate";
			// 
			// ribbonToggleSendNow
			// 
			this.ribbonToggleSendNow.CanDepress = false;
			this.ribbonToggleSendNow.Name = "ribbonToggleSendNow";
			this.ribbonToggleSendNow.Pressed = true;
			this.ribbonToggleSendNow.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleSendNow.SmallImage")));
			this.ribbonToggleSendNow.Text = "今すぐ送信";
			this.ribbonToggleSendNow.ToggleGroupName = "SendNow";
			this.ribbonToggleSendNow.ToolTip = "即時送信します。";
			// 
			// ribbonSeparator3
			// 
			this.ribbonSeparator3.Name = "ribbonSeparator3";
			// 
			// ribbonToggleSendDate
			// 
			this.ribbonToggleSendDate.CanDepress = false;
			this.ribbonToggleSendDate.Description = "実際の送信は BizFAX スマートキャストが行うため、この PCの電源が切れていても問題ありません。";
			this.ribbonToggleSendDate.Name = "ribbonToggleSendDate";
			this.ribbonToggleSendDate.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleSendDate.SmallImage")));
			this.ribbonToggleSendDate.Text = "指定日時に送信";
			this.ribbonToggleSendDate.ToggleGroupName = "SendNow";
			this.ribbonToggleSendDate.ToolTip = "4日先まで指定できます。";
			this.ribbonToggleSendDate.PressedChanged += new System.EventHandler(this.ribbonToggleSendDate_PressedChanged);
			// 
			// ribbonComboBoxMonth
			// 
			this.ribbonComboBoxMonth.Enabled = false;
			this.ribbonComboBoxMonth.MaxLength = 4;
			this.ribbonComboBoxMonth.Name = "ribbonComboBoxMonth";
			this.ribbonComboBoxMonth.Text = "12月";
			this.ribbonComboBoxMonth.TextAreaWidth = 25;
			this.ribbonComboBoxMonth.SelectedIndexChanged += new System.EventHandler(this.ribbonComboBoxMonth_SelectedIndexChanged);
			// 
			// ribbonComboBoxDate
			// 
			this.ribbonComboBoxDate.Enabled = false;
			this.ribbonComboBoxDate.MaxLength = 4;
			this.ribbonComboBoxDate.Name = "ribbonComboBoxDate";
			this.ribbonComboBoxDate.Text = "31日";
			this.ribbonComboBoxDate.TextAreaWidth = 25;
			this.ribbonComboBoxDate.SelectedIndexChanged += new System.EventHandler(this.ribbonComboBoxDate_SelectedIndexChanged);
			// 
			// ribbonComboBoxHour
			// 
			this.ribbonComboBoxHour.Enabled = false;
			this.ribbonComboBoxHour.MaxLength = 4;
			this.ribbonComboBoxHour.Name = "ribbonComboBoxHour";
			this.ribbonComboBoxHour.Text = "23時";
			this.ribbonComboBoxHour.TextAreaWidth = 25;
			this.ribbonComboBoxHour.SelectedIndexChanged += new System.EventHandler(this.ribbonComboBoxHour_SelectedIndexChanged);
			// 
			// labelSendMinMax
			// 
			this.labelSendMinMax.BackColor = System.Drawing.Color.Transparent;
			this.labelSendMinMax.Enabled = false;
			this.labelSendMinMax.Height = 14;
			this.labelSendMinMax.Name = "labelSendMinMax";
			this.labelSendMinMax.Text = "指定可能範囲：01月01日 00時～12月31日 23時";
			this.labelSendMinMax.Width = 335;
			// 
			// ribbonEditBoxSendOption
			// 
			this.ribbonEditBoxSendOption.Label = "送信オプション";
			this.ribbonEditBoxSendOption.MaxLength = 100;
			this.ribbonEditBoxSendOption.Name = "ribbonEditBoxSendOption";
			this.ribbonEditBoxSendOption.TextAreaWidth = 60;
			// 
			// ribbonGroupPreview3
			// 
			this.ribbonGroupPreview3.Items.Add(this.ribbonToolBar111);
			this.ribbonGroupPreview3.Items.Add(this.ribbonToggleButtonPreview3);
			this.ribbonGroupPreview3.Items.Add(this.ribbonToolBar211);
			this.ribbonGroupPreview3.Items.Add(this.ribbonCheckBoxCheckLongestData3);
			this.ribbonGroupPreview3.Items.Add(this.ribbonToolBarPreviewRecord3);
			this.ribbonGroupPreview3.Items.Add(this.ribbonToolBar411);
			this.ribbonGroupPreview3.Name = "ribbonGroupPreview3";
			this.ribbonGroupPreview3.Text = "プレビュー";
			// 
			// ribbonToolBar111
			// 
			this.ribbonToolBar111.Name = "ribbonToolBar111";
			// 
			// ribbonToggleButtonPreview3
			// 
			this.ribbonToggleButtonPreview3.Enabled = false;
			this.ribbonToggleButtonPreview3.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButtonPreview3.LargeImage")));
			this.ribbonToggleButtonPreview3.Name = "ribbonToggleButtonPreview3";
			this.ribbonToggleButtonPreview3.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButtonPreview3.SmallImage")));
			this.ribbonToggleButtonPreview3.Text = "プレビュー";
			this.ribbonToggleButtonPreview3.ToolTip = "送信時のイメージを表示します。\r\n差し込み枠を設定している場合、実際に差し込まれる内容を青色で表示します。";
			this.ribbonToggleButtonPreview3.Click += new System.EventHandler(this.ribbonToggleButtonPreview3_Click);
			// 
			// ribbonToolBar211
			// 
			this.ribbonToolBar211.Name = "ribbonToolBar211";
			// 
			// ribbonCheckBoxCheckLongestData3
			// 
			this.ribbonCheckBoxCheckLongestData3.Enabled = false;
			this.ribbonCheckBoxCheckLongestData3.Name = "ribbonCheckBoxCheckLongestData3";
			this.ribbonCheckBoxCheckLongestData3.Text = "各差し込み項目の最長データで確認";
			this.ribbonCheckBoxCheckLongestData3.ToolTip = "差し込み項目の中で一番長い文字の項目を表示します。";
			this.ribbonCheckBoxCheckLongestData3.CheckedChanged += new System.EventHandler(this.ribbonCheckBoxCheckLongestData3_CheckedChanged);
			// 
			// ribbonToolBarPreviewRecord3
			// 
			this.ribbonToolBarPreviewRecord3.Enabled = false;
			this.ribbonToolBarPreviewRecord3.Items.Add(this.ribbonButtonMoveFiest3);
			this.ribbonToolBarPreviewRecord3.Items.Add(this.ribbonButtonMovePrevious3);
			this.ribbonToolBarPreviewRecord3.Items.Add(this.ribbonEditBoxRecord3);
			this.ribbonToolBarPreviewRecord3.Items.Add(this.ribbonButtonMoveNext3);
			this.ribbonToolBarPreviewRecord3.Items.Add(this.ribbonButtonMoveLast3);
			this.ribbonToolBarPreviewRecord3.Name = "ribbonToolBarPreviewRecord3";
			// 
			// ribbonButtonMoveFiest3
			// 
			this.ribbonButtonMoveFiest3.Name = "ribbonButtonMoveFiest3";
			this.ribbonButtonMoveFiest3.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonMoveFiest3.SmallImage")));
			this.ribbonButtonMoveFiest3.ToolTip = "先頭に戻ります。";
			this.ribbonButtonMoveFiest3.Click += new System.EventHandler(this.ribbonButtonMoveFiest3_Click);
			// 
			// ribbonButtonMovePrevious3
			// 
			this.ribbonButtonMovePrevious3.Name = "ribbonButtonMovePrevious3";
			this.ribbonButtonMovePrevious3.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonMovePrevious3.SmallImage")));
			this.ribbonButtonMovePrevious3.ToolTip = "一つ前の項目に戻ります。";
			this.ribbonButtonMovePrevious3.Click += new System.EventHandler(this.ribbonButtonMovePrevious3_Click);
			// 
			// ribbonEditBoxRecord3
			// 
			this.ribbonEditBoxRecord3.MaxLength = 25;
			this.ribbonEditBoxRecord3.Name = "ribbonEditBoxRecord3";
			this.ribbonEditBoxRecord3.TextAreaWidth = 84;
			this.ribbonEditBoxRecord3.ToolTip = "指定された項目に移動します。";
			this.ribbonEditBoxRecord3.ChangeCommitted += new System.EventHandler(this.ribbonEditBoxRecord3_ChangeCommitted);
			// 
			// ribbonButtonMoveNext3
			// 
			this.ribbonButtonMoveNext3.Name = "ribbonButtonMoveNext3";
			this.ribbonButtonMoveNext3.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonMoveNext3.SmallImage")));
			this.ribbonButtonMoveNext3.ToolTip = "次の項目に進みます。";
			this.ribbonButtonMoveNext3.Click += new System.EventHandler(this.ribbonButtonMoveNext3_Click);
			// 
			// ribbonButtonMoveLast3
			// 
			this.ribbonButtonMoveLast3.Name = "ribbonButtonMoveLast3";
			this.ribbonButtonMoveLast3.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonMoveLast3.SmallImage")));
			this.ribbonButtonMoveLast3.ToolTip = "最後の項目に進みます。";
			this.ribbonButtonMoveLast3.Click += new System.EventHandler(this.ribbonButtonMoveLast3_Click);
			// 
			// ribbonToolBar411
			// 
			this.ribbonToolBar411.Name = "ribbonToolBar411";
			// 
			// ribbonTabConfig
			// 
			this.ribbonTabConfig.Groups.Add(this.ribbonGroupWebService);
			this.ribbonTabConfig.Groups.Add(this.ribbonGroupBlackList);
			this.ribbonTabConfig.Groups.Add(this.ribbonGroupPreference);
			this.ribbonTabConfig.Name = "ribbonTabConfig";
			this.ribbonTabConfig.Text = "状況確認・各種設定";
			// 
			// ribbonGroupWebService
			// 
			this.ribbonGroupWebService.Items.Add(this.ribbonButtonOpenHaisoPage);
			this.ribbonGroupWebService.Items.Add(this.ribbonButtonOpenRiyoPage);
			this.ribbonGroupWebService.Name = "ribbonGroupWebService";
			this.ribbonGroupWebService.Text = "ウェブサービス";
			// 
			// ribbonButtonOpenHaisoPage
			// 
			this.ribbonButtonOpenHaisoPage.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonOpenHaisoPage.LargeImage")));
			this.ribbonButtonOpenHaisoPage.Name = "ribbonButtonOpenHaisoPage";
			this.ribbonButtonOpenHaisoPage.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonOpenHaisoPage.SmallImage")));
			this.ribbonButtonOpenHaisoPage.Text = "配送状況";
			this.ribbonButtonOpenHaisoPage.ToolTip = "配送状況ご確認サービスのページを開きます。";
			this.ribbonButtonOpenHaisoPage.Click += new System.EventHandler(this.ribbonButtonOpenMenuPage_Click);
			// 
			// ribbonButtonOpenRiyoPage
			// 
			this.ribbonButtonOpenRiyoPage.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonOpenRiyoPage.LargeImage")));
			this.ribbonButtonOpenRiyoPage.Name = "ribbonButtonOpenRiyoPage";
			this.ribbonButtonOpenRiyoPage.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonOpenRiyoPage.SmallImage")));
			this.ribbonButtonOpenRiyoPage.Text = "利用状況";
			this.ribbonButtonOpenRiyoPage.ToolTip = "利用状況ご確認サービスのページを開きます。";
			this.ribbonButtonOpenRiyoPage.Click += new System.EventHandler(this.ribbonButtonOpenRiyoPage_Click);
			// 
			// ribbonGroupBlackList
			// 
			this.ribbonGroupBlackList.Items.Add(this.ribbonButtonImportBlackList);
			this.ribbonGroupBlackList.Items.Add(this.ribbonButtonEditBlackList);
			this.ribbonGroupBlackList.Name = "ribbonGroupBlackList";
			this.ribbonGroupBlackList.Text = "除外番号リスト";
			// 
			// ribbonButtonImportBlackList
			// 
			this.ribbonButtonImportBlackList.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonImportBlackList.LargeImage")));
			this.ribbonButtonImportBlackList.Name = "ribbonButtonImportBlackList";
			this.ribbonButtonImportBlackList.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonImportBlackList.SmallImage")));
			this.ribbonButtonImportBlackList.Text = "インポート";
			this.ribbonButtonImportBlackList.ToolTip = "ファックス送信先から除外する番号のリストを Excelファイルなどから読み込みます。";
			this.ribbonButtonImportBlackList.Click += new System.EventHandler(this.ribbonButtonImportBlackList_Click);
			// 
			// ribbonButtonEditBlackList
			// 
			this.ribbonButtonEditBlackList.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonEditBlackList.LargeImage")));
			this.ribbonButtonEditBlackList.Name = "ribbonButtonEditBlackList";
			this.ribbonButtonEditBlackList.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonEditBlackList.SmallImage")));
			this.ribbonButtonEditBlackList.Text = "表示";
			this.ribbonButtonEditBlackList.ToolTip = "除外番号リストを表示・編集します。";
			this.ribbonButtonEditBlackList.Click += new System.EventHandler(this.ribbonButtonEditBlackList_Click);
			// 
			// ribbonGroupPreference
			// 
			this.ribbonGroupPreference.Items.Add(this.ribbonButtonMailSettings);
			this.ribbonGroupPreference.Name = "ribbonGroupPreference";
			this.ribbonGroupPreference.Text = "BizFAXの設定";
			// 
			// ribbonButtonMailSettings
			// 
			this.ribbonButtonMailSettings.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonMailSettings.LargeImage")));
			this.ribbonButtonMailSettings.Name = "ribbonButtonMailSettings";
			this.ribbonButtonMailSettings.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonMailSettings.SmallImage")));
			this.ribbonButtonMailSettings.Text = "お客様情報";
			this.ribbonButtonMailSettings.ToolTip = "お客様番号やメール送信等の設定をします。";
			this.ribbonButtonMailSettings.Click += new System.EventHandler(this.ribbonButtonMailSettings_Click);
			// 
			// ribbonToolBarSendSettings
			// 
			this.ribbonToolBarSendSettings.Name = "ribbonToolBarSendSettings";
			// 
			// stStatus
			// 
			this.stStatus.LeftPaneItems.Add(this.ribbonMenuPage);
			this.stStatus.LeftPaneItems.Add(this.ribbonSeparator1);
			this.stStatus.LeftPaneItems.Add(this.ribbonLabelMode);
			this.stStatus.LeftPaneItems.Add(this.ribbonSeparator2);
			this.stStatus.LeftPaneItems.Add(this.ribbonMenuFaxImage);
			this.stStatus.LeftPaneItems.Add(this.STBarSeparator);
			this.stStatus.LeftPaneItems.Add(this.ribbonStatus);
			this.stStatus.Name = "stStatus";
			this.stStatus.RightPaneItems.Add(this.pgProgress);
			this.stStatus.RightPaneItems.Add(this.PGBarSeparator);
			this.stStatus.RightPaneItems.Add(this.ribbonComboBoxZoom);
			this.stStatus.RightPaneItems.Add(this.ribbonTrackBarZoom);
			this.stStatus.RightPaneWidth = 205;
			// 
			// ribbonMenuPage
			// 
			this.ribbonMenuPage.Items.Add(this.ribbonButton4);
			this.ribbonMenuPage.Items.Add(this.ribbonButton5);
			this.ribbonMenuPage.Items.Add(this.ribbonButton6);
			this.ribbonMenuPage.Name = "ribbonMenuPage";
			this.ribbonMenuPage.Text = "ページ：1/1";
			// 
			// ribbonButton4
			// 
			this.ribbonButton4.Name = "ribbonButton4";
			this.ribbonButton4.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton4.SmallImage")));
			this.ribbonButton4.Text = "Button";
			// 
			// ribbonButton5
			// 
			this.ribbonButton5.Name = "ribbonButton5";
			this.ribbonButton5.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton5.SmallImage")));
			this.ribbonButton5.Text = "Button";
			// 
			// ribbonButton6
			// 
			this.ribbonButton6.Name = "ribbonButton6";
			this.ribbonButton6.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton6.SmallImage")));
			this.ribbonButton6.Text = "Button";
			// 
			// ribbonSeparator1
			// 
			this.ribbonSeparator1.Name = "ribbonSeparator1";
			// 
			// ribbonLabelMode
			// 
			this.ribbonLabelMode.Name = "ribbonLabelMode";
			this.ribbonLabelMode.Text = "デザインモード";
			// 
			// ribbonSeparator2
			// 
			this.ribbonSeparator2.Name = "ribbonSeparator2";
			// 
			// ribbonMenuFaxImage
			// 
			this.ribbonMenuFaxImage.Name = "ribbonMenuFaxImage";
			// 
			// STBarSeparator
			// 
			this.STBarSeparator.Name = "STBarSeparator";
			this.STBarSeparator.Visible = false;
			// 
			// ribbonStatus
			// 
			this.ribbonStatus.Name = "ribbonStatus";
			this.ribbonStatus.Visible = false;
			// 
			// pgProgress
			// 
			this.pgProgress.Name = "pgProgress";
			this.pgProgress.Width = 0;
			// 
			// PGBarSeparator
			// 
			this.PGBarSeparator.Name = "PGBarSeparator";
			this.PGBarSeparator.Visible = false;
			// 
			// ribbonComboBoxZoom
			// 
			this.ribbonComboBoxZoom.Label = "ズーム";
			this.ribbonComboBoxZoom.Name = "ribbonComboBoxZoom";
			this.ribbonComboBoxZoom.Text = "ページ幅";
			this.ribbonComboBoxZoom.TextAreaWidth = 48;
			// 
			// ribbonTrackBarZoom
			// 
			this.ribbonTrackBarZoom.LargeChange = 10;
			this.ribbonTrackBarZoom.Maximum = 400;
			this.ribbonTrackBarZoom.Minimum = 25;
			this.ribbonTrackBarZoom.Name = "ribbonTrackBarZoom";
			this.ribbonTrackBarZoom.SmallChange = 5;
			this.ribbonTrackBarZoom.Value = 100;
			// 
			// ribbonLabel1
			// 
			this.ribbonLabel1.Name = "ribbonLabel1";
			this.ribbonLabel1.Text = "ズーム";
			// 
			// splitContainer1
			// 
			this.splitContainer1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(195)))), ((int)(((byte)(235)))));
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 150);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.documentArea1);
			this.splitContainer1.Panel1.Controls.Add(this.panelGuide);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.tabAtesaki);
			this.splitContainer1.Panel2MinSize = 0;
			this.splitContainer1.Size = new System.Drawing.Size(892, 503);
			this.splitContainer1.SplitterDistance = 421;
			this.splitContainer1.SplitterWidth = 8;
			this.splitContainer1.TabIndex = 0;
			// 
			// documentArea1
			// 
			this.documentArea1.ActiveTool = toolPointer1;
			this.documentArea1.BackColor = System.Drawing.Color.Gray;
			this.documentArea1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.documentArea1.Document = null;
			this.documentArea1.FitPage = true;
			this.documentArea1.FollowResize = false;
			this.documentArea1.Location = new System.Drawing.Point(0, 71);
			this.documentArea1.Name = "documentArea1";
			this.documentArea1.Size = new System.Drawing.Size(421, 432);
			this.documentArea1.TabIndex = 1;
			this.documentArea1.Zoom = 1D;
			this.documentArea1.Load += new System.EventHandler(this.documentArea1_Load);
			// 
			// panelGuide
			// 
			this.panelGuide.BackColor = System.Drawing.Color.CornflowerBlue;
			this.panelGuide.ColumnCount = 9;
			this.panelGuide.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
			this.panelGuide.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 85F));
			this.panelGuide.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
			this.panelGuide.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 85F));
			this.panelGuide.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
			this.panelGuide.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 85F));
			this.panelGuide.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
			this.panelGuide.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 85F));
			this.panelGuide.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.panelGuide.Controls.Add(this.pictArrow4, 6, 0);
			this.panelGuide.Controls.Add(this.pictArrow2, 4, 0);
			this.panelGuide.Controls.Add(this.pictFax, 1, 0);
			this.panelGuide.Controls.Add(this.lbFax, 1, 1);
			this.panelGuide.Controls.Add(this.pictArrow1, 2, 0);
			this.panelGuide.Controls.Add(this.lbImport, 3, 1);
			this.panelGuide.Controls.Add(this.pictImport, 3, 0);
			this.panelGuide.Controls.Add(this.pictSashikomi, 5, 0);
			this.panelGuide.Controls.Add(this.lbSashikomi, 5, 1);
			this.panelGuide.Controls.Add(this.pictSend, 7, 0);
			this.panelGuide.Controls.Add(this.lbSend, 7, 1);
			this.panelGuide.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelGuide.Location = new System.Drawing.Point(0, 0);
			this.panelGuide.Name = "panelGuide";
			this.panelGuide.RowCount = 2;
			this.panelGuide.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 38F));
			this.panelGuide.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.panelGuide.Size = new System.Drawing.Size(421, 71);
			this.panelGuide.TabIndex = 0;
			this.panelGuide.Visible = false;
			// 
			// pictArrow4
			// 
			this.pictArrow4.BackColor = System.Drawing.Color.Transparent;
			this.pictArrow4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictArrow4.Image = ((System.Drawing.Image)(resources.GetObject("pictArrow4.Image")));
			this.pictArrow4.Location = new System.Drawing.Point(303, 0);
			this.pictArrow4.Margin = new System.Windows.Forms.Padding(0);
			this.pictArrow4.Name = "pictArrow4";
			this.panelGuide.SetRowSpan(this.pictArrow4, 2);
			this.pictArrow4.Size = new System.Drawing.Size(16, 71);
			this.pictArrow4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictArrow4.TabIndex = 6;
			this.pictArrow4.TabStop = false;
			// 
			// pictArrow2
			// 
			this.pictArrow2.BackColor = System.Drawing.Color.Transparent;
			this.pictArrow2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictArrow2.Image = ((System.Drawing.Image)(resources.GetObject("pictArrow2.Image")));
			this.pictArrow2.Location = new System.Drawing.Point(202, 0);
			this.pictArrow2.Margin = new System.Windows.Forms.Padding(0);
			this.pictArrow2.Name = "pictArrow2";
			this.panelGuide.SetRowSpan(this.pictArrow2, 2);
			this.pictArrow2.Size = new System.Drawing.Size(16, 71);
			this.pictArrow2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictArrow2.TabIndex = 5;
			this.pictArrow2.TabStop = false;
			// 
			// pictFax
			// 
			this.pictFax.BackColor = System.Drawing.Color.Transparent;
			this.pictFax.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictFax.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictFax.Image = global::alleTia.Properties.Resources.InsertCaption;
			this.pictFax.InitialImage = null;
			this.pictFax.Location = new System.Drawing.Point(16, 0);
			this.pictFax.Margin = new System.Windows.Forms.Padding(0);
			this.pictFax.Name = "pictFax";
			this.pictFax.Size = new System.Drawing.Size(85, 38);
			this.pictFax.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictFax.TabIndex = 0;
			this.pictFax.TabStop = false;
			this.pictFax.Click += new System.EventHandler(this.pictFax_Click);
			// 
			// lbFax
			// 
			this.lbFax.AutoSize = true;
			this.lbFax.BackColor = System.Drawing.Color.Transparent;
			this.lbFax.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lbFax.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbFax.Location = new System.Drawing.Point(16, 38);
			this.lbFax.Margin = new System.Windows.Forms.Padding(0);
			this.lbFax.Name = "lbFax";
			this.lbFax.Size = new System.Drawing.Size(85, 33);
			this.lbFax.TabIndex = 0;
			this.lbFax.Text = "ファックス\r\n画像を開く";
			this.lbFax.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lbFax.Click += new System.EventHandler(this.lbFax_Click);
			// 
			// pictArrow1
			// 
			this.pictArrow1.BackColor = System.Drawing.Color.Transparent;
			this.pictArrow1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictArrow1.Image = ((System.Drawing.Image)(resources.GetObject("pictArrow1.Image")));
			this.pictArrow1.Location = new System.Drawing.Point(101, 0);
			this.pictArrow1.Margin = new System.Windows.Forms.Padding(0);
			this.pictArrow1.Name = "pictArrow1";
			this.panelGuide.SetRowSpan(this.pictArrow1, 2);
			this.pictArrow1.Size = new System.Drawing.Size(16, 71);
			this.pictArrow1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictArrow1.TabIndex = 3;
			this.pictArrow1.TabStop = false;
			// 
			// lbImport
			// 
			this.lbImport.AutoSize = true;
			this.lbImport.BackColor = System.Drawing.Color.Transparent;
			this.lbImport.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lbImport.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbImport.Location = new System.Drawing.Point(117, 38);
			this.lbImport.Margin = new System.Windows.Forms.Padding(0);
			this.lbImport.Name = "lbImport";
			this.lbImport.Size = new System.Drawing.Size(85, 33);
			this.lbImport.TabIndex = 1;
			this.lbImport.Text = "宛先ファイルの\r\n読み込み";
			this.lbImport.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lbImport.Click += new System.EventHandler(this.lbImport_Click);
			// 
			// pictImport
			// 
			this.pictImport.BackColor = System.Drawing.Color.Transparent;
			this.pictImport.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictImport.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictImport.Image = global::alleTia.Properties.Resources.DataSheet;
			this.pictImport.InitialImage = null;
			this.pictImport.Location = new System.Drawing.Point(117, 0);
			this.pictImport.Margin = new System.Windows.Forms.Padding(0);
			this.pictImport.Name = "pictImport";
			this.pictImport.Size = new System.Drawing.Size(85, 38);
			this.pictImport.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictImport.TabIndex = 1;
			this.pictImport.TabStop = false;
			this.pictImport.Click += new System.EventHandler(this.pictImport_Click);
			// 
			// pictSashikomi
			// 
			this.pictSashikomi.BackColor = System.Drawing.Color.Transparent;
			this.pictSashikomi.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictSashikomi.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictSashikomi.Image = global::alleTia.Properties.Resources.sashikomi;
			this.pictSashikomi.InitialImage = null;
			this.pictSashikomi.Location = new System.Drawing.Point(218, 0);
			this.pictSashikomi.Margin = new System.Windows.Forms.Padding(0);
			this.pictSashikomi.Name = "pictSashikomi";
			this.pictSashikomi.Size = new System.Drawing.Size(85, 38);
			this.pictSashikomi.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictSashikomi.TabIndex = 1;
			this.pictSashikomi.TabStop = false;
			this.pictSashikomi.Click += new System.EventHandler(this.pictSashikomi_Click);
			// 
			// lbSashikomi
			// 
			this.lbSashikomi.AutoSize = true;
			this.lbSashikomi.BackColor = System.Drawing.Color.Transparent;
			this.lbSashikomi.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lbSashikomi.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbSashikomi.Location = new System.Drawing.Point(218, 38);
			this.lbSashikomi.Margin = new System.Windows.Forms.Padding(0);
			this.lbSashikomi.Name = "lbSashikomi";
			this.lbSashikomi.Size = new System.Drawing.Size(85, 33);
			this.lbSashikomi.TabIndex = 2;
			this.lbSashikomi.Text = "差し込み枠の\r\n設定";
			this.lbSashikomi.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lbSashikomi.Click += new System.EventHandler(this.lbSashikomi_Click);
			// 
			// pictSend
			// 
			this.pictSend.BackColor = System.Drawing.Color.Transparent;
			this.pictSend.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictSend.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictSend.Image = global::alleTia.Properties.Resources.fax2;
			this.pictSend.InitialImage = null;
			this.pictSend.Location = new System.Drawing.Point(319, 0);
			this.pictSend.Margin = new System.Windows.Forms.Padding(0);
			this.pictSend.Name = "pictSend";
			this.pictSend.Size = new System.Drawing.Size(85, 38);
			this.pictSend.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictSend.TabIndex = 1;
			this.pictSend.TabStop = false;
			this.pictSend.Click += new System.EventHandler(this.pictSend_Click);
			// 
			// lbSend
			// 
			this.lbSend.AutoSize = true;
			this.lbSend.BackColor = System.Drawing.Color.Transparent;
			this.lbSend.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lbSend.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbSend.Location = new System.Drawing.Point(319, 38);
			this.lbSend.Margin = new System.Windows.Forms.Padding(0);
			this.lbSend.Name = "lbSend";
			this.lbSend.Size = new System.Drawing.Size(85, 33);
			this.lbSend.TabIndex = 3;
			this.lbSend.Text = "送信設定";
			this.lbSend.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lbSend.Click += new System.EventHandler(this.lbSend_Click);
			// 
			// tabAtesaki
			// 
			this.tabAtesaki.Controls.Add(this.tabPage1);
			this.tabAtesaki.Controls.Add(this.tabPage2);
			this.tabAtesaki.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabAtesaki.HotTrack = true;
			this.tabAtesaki.Location = new System.Drawing.Point(0, 0);
			this.tabAtesaki.MinimumSize = new System.Drawing.Size(460, 0);
			this.tabAtesaki.Name = "tabAtesaki";
			this.tabAtesaki.SelectedIndex = 0;
			this.tabAtesaki.Size = new System.Drawing.Size(463, 503);
			this.tabAtesaki.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
			this.tabAtesaki.TabIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.AutoScroll = true;
			this.tabPage1.Controls.Add(this.SplitterFileAsignColums);
			this.tabPage1.Controls.Add(this.panelImport);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(455, 477);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "宛先ファイル";
			// 
			// SplitterFileAsignColums
			// 
			this.SplitterFileAsignColums.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(195)))), ((int)(((byte)(235)))));
			this.SplitterFileAsignColums.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SplitterFileAsignColums.Location = new System.Drawing.Point(0, 0);
			this.SplitterFileAsignColums.Margin = new System.Windows.Forms.Padding(0);
			this.SplitterFileAsignColums.Name = "SplitterFileAsignColums";
			this.SplitterFileAsignColums.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// SplitterFileAsignColums.Panel1
			// 
			this.SplitterFileAsignColums.Panel1.Controls.Add(this.panelList);
			// 
			// SplitterFileAsignColums.Panel2
			// 
			this.SplitterFileAsignColums.Panel2.Controls.Add(this.panelAsignColumns);
			this.SplitterFileAsignColums.Size = new System.Drawing.Size(455, 404);
			this.SplitterFileAsignColums.SplitterDistance = 210;
			this.SplitterFileAsignColums.SplitterWidth = 8;
			this.SplitterFileAsignColums.TabIndex = 3;
			// 
			// panelList
			// 
			this.panelList.BackColor = System.Drawing.Color.MistyRose;
			this.panelList.Controls.Add(this.btnResetFile);
			this.panelList.Controls.Add(this.c1fgPreview);
			this.panelList.Controls.Add(this.c1fgFiles);
			this.panelList.Controls.Add(this.btnAppendFile);
			this.panelList.Controls.Add(this.btnRemoveFile);
			this.panelList.Controls.Add(this.lbAppendFile);
			this.panelList.Controls.Add(this.Label5);
			this.panelList.Controls.Add(this.lbPreview);
			this.panelList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelList.Location = new System.Drawing.Point(0, 0);
			this.panelList.Margin = new System.Windows.Forms.Padding(0);
			this.panelList.MinimumSize = new System.Drawing.Size(448, 198);
			this.panelList.Name = "panelList";
			this.panelList.Size = new System.Drawing.Size(455, 210);
			this.panelList.TabIndex = 0;
			// 
			// btnResetFile
			// 
			this.btnResetFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnResetFile.BackColor = System.Drawing.Color.Transparent;
			this.btnResetFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnResetFile.Location = new System.Drawing.Point(369, 82);
			this.btnResetFile.Name = "btnResetFile";
			this.btnResetFile.Size = new System.Drawing.Size(81, 23);
			this.btnResetFile.TabIndex = 4;
			this.btnResetFile.Text = "全件解除(&R)";
			this.btnResetFile.UseVisualStyleBackColor = true;
			this.btnResetFile.Click += new System.EventHandler(this.btnResetFile_Click);
			// 
			// c1fgPreview
			// 
			this.c1fgPreview.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.c1fgPreview.AllowEditing = false;
			this.c1fgPreview.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.c1fgPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.c1fgPreview.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.c1fgPreview.ColumnInfo = "10,1,0,0,0,80,Columns:0{Width:34;Visible:False;}\t";
			this.c1fgPreview.Location = new System.Drawing.Point(14, 129);
			this.c1fgPreview.Name = "c1fgPreview";
			this.c1fgPreview.Rows.DefaultSize = 16;
			this.c1fgPreview.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this.c1fgPreview.Size = new System.Drawing.Size(436, 74);
			this.c1fgPreview.StyleInfo = resources.GetString("c1fgPreview.StyleInfo");
			this.c1fgPreview.TabIndex = 7;
			// 
			// c1fgFiles
			// 
			this.c1fgFiles.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.c1fgFiles.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.c1fgFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.c1fgFiles.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.c1fgFiles.ColumnInfo = resources.GetString("c1fgFiles.ColumnInfo");
			this.c1fgFiles.Cursor = System.Windows.Forms.Cursors.Default;
			this.c1fgFiles.DropMode = C1.Win.C1FlexGrid.DropModeEnum.Manual;
			this.c1fgFiles.Location = new System.Drawing.Point(14, 24);
			this.c1fgFiles.MinimumSize = new System.Drawing.Size(332, 55);
			this.c1fgFiles.Name = "c1fgFiles";
			this.c1fgFiles.Rows.DefaultSize = 16;
			this.c1fgFiles.ScrollOptions = C1.Win.C1FlexGrid.ScrollFlags.DelayedScroll;
			this.c1fgFiles.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this.c1fgFiles.Size = new System.Drawing.Size(349, 81);
			this.c1fgFiles.StyleInfo = resources.GetString("c1fgFiles.StyleInfo");
			this.c1fgFiles.TabIndex = 1;
			// 
			// btnAppendFile
			// 
			this.btnAppendFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAppendFile.BackColor = System.Drawing.Color.Transparent;
			this.btnAppendFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAppendFile.Location = new System.Drawing.Point(369, 24);
			this.btnAppendFile.Name = "btnAppendFile";
			this.btnAppendFile.Size = new System.Drawing.Size(81, 23);
			this.btnAppendFile.TabIndex = 2;
			this.btnAppendFile.Text = "追加(&A)";
			this.btnAppendFile.UseVisualStyleBackColor = true;
			// 
			// btnRemoveFile
			// 
			this.btnRemoveFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRemoveFile.BackColor = System.Drawing.Color.Transparent;
			this.btnRemoveFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnRemoveFile.Location = new System.Drawing.Point(369, 53);
			this.btnRemoveFile.Name = "btnRemoveFile";
			this.btnRemoveFile.Size = new System.Drawing.Size(81, 23);
			this.btnRemoveFile.TabIndex = 3;
			this.btnRemoveFile.Text = "１件解除(&D)";
			this.btnRemoveFile.UseVisualStyleBackColor = true;
			// 
			// lbAppendFile
			// 
			this.lbAppendFile.AutoSize = true;
			this.lbAppendFile.BackColor = System.Drawing.Color.Transparent;
			this.lbAppendFile.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lbAppendFile.Location = new System.Drawing.Point(3, 9);
			this.lbAppendFile.Name = "lbAppendFile";
			this.lbAppendFile.Size = new System.Drawing.Size(312, 12);
			this.lbAppendFile.TabIndex = 0;
			this.lbAppendFile.Text = "送信先リストの元になるExcel／CSVファイルを追加します。";
			// 
			// Label5
			// 
			this.Label5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.Label5.AutoSize = true;
			this.Label5.Location = new System.Drawing.Point(13, 114);
			this.Label5.Name = "Label5";
			this.Label5.Size = new System.Drawing.Size(127, 12);
			this.Label5.TabIndex = 6;
			this.Label5.Text = "プレビュー（先頭から20行）";
			// 
			// lbPreview
			// 
			this.lbPreview.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.lbPreview.AutoSize = true;
			this.lbPreview.Location = new System.Drawing.Point(150, 114);
			this.lbPreview.Name = "lbPreview";
			this.lbPreview.Size = new System.Drawing.Size(0, 12);
			this.lbPreview.TabIndex = 5;
			// 
			// panelAsignColumns
			// 
			this.panelAsignColumns.BackColor = System.Drawing.Color.MistyRose;
			this.panelAsignColumns.Controls.Add(this.tabSashikomi);
			this.panelAsignColumns.Controls.Add(this.lbAssign);
			this.panelAsignColumns.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelAsignColumns.Location = new System.Drawing.Point(0, 0);
			this.panelAsignColumns.Margin = new System.Windows.Forms.Padding(0);
			this.panelAsignColumns.Name = "panelAsignColumns";
			this.panelAsignColumns.Size = new System.Drawing.Size(455, 186);
			this.panelAsignColumns.TabIndex = 0;
			// 
			// tabSashikomi
			// 
			this.tabSashikomi.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tabSashikomi.Controls.Add(this.tpNormal);
			this.tabSashikomi.Controls.Add(this.tpSashikomi);
			this.tabSashikomi.HotTrack = true;
			this.tabSashikomi.Location = new System.Drawing.Point(14, 26);
			this.tabSashikomi.Name = "tabSashikomi";
			this.tabSashikomi.SelectedIndex = 0;
			this.tabSashikomi.Size = new System.Drawing.Size(436, 152);
			this.tabSashikomi.TabIndex = 1;
			// 
			// tpNormal
			// 
			this.tpNormal.Controls.Add(this.lbError漢字宛名);
			this.tpNormal.Controls.Add(this.chkAlignRight);
			this.tpNormal.Controls.Add(this.label10);
			this.tpNormal.Controls.Add(this.chkAddDateHeader);
			this.tpNormal.Controls.Add(this.label11);
			this.tpNormal.Controls.Add(this.cmbFAX2);
			this.tpNormal.Controls.Add(this.label13);
			this.tpNormal.Controls.Add(this.cmbAtena2);
			this.tpNormal.Controls.Add(this.chkForceInsertChar);
			this.tpNormal.Controls.Add(this.chkInsertSpace);
			this.tpNormal.Controls.Add(this.tbPostfix);
			this.tpNormal.Controls.Add(this.cmbAtena1);
			this.tpNormal.Controls.Add(this.cmbAtena3);
			this.tpNormal.Location = new System.Drawing.Point(4, 22);
			this.tpNormal.Name = "tpNormal";
			this.tpNormal.Padding = new System.Windows.Forms.Padding(3);
			this.tpNormal.Size = new System.Drawing.Size(428, 126);
			this.tpNormal.TabIndex = 0;
			this.tpNormal.Text = "ヘッダーのみ、または差し込みなし";
			// 
			// lbError漢字宛名
			// 
			this.lbError漢字宛名.AutoSize = true;
			this.lbError漢字宛名.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lbError漢字宛名.ForeColor = System.Drawing.Color.Red;
			this.lbError漢字宛名.Location = new System.Drawing.Point(165, 8);
			this.lbError漢字宛名.Name = "lbError漢字宛名";
			this.lbError漢字宛名.Size = new System.Drawing.Size(242, 15);
			this.lbError漢字宛名.TabIndex = 12;
			this.lbError漢字宛名.Text = "ヘッダー文字は最長半角64文字です";
			this.lbError漢字宛名.Visible = false;
			// 
			// chkAlignRight
			// 
			this.chkAlignRight.AutoSize = true;
			this.chkAlignRight.BackColor = System.Drawing.Color.Transparent;
			this.chkAlignRight.Enabled = false;
			this.chkAlignRight.Location = new System.Drawing.Point(77, 91);
			this.chkAlignRight.Name = "chkAlignRight";
			this.chkAlignRight.Size = new System.Drawing.Size(180, 16);
			this.chkAlignRight.TabIndex = 10;
			this.chkAlignRight.Text = "ヘッダー文字を右寄せで記載する";
			this.chkAlignRight.UseVisualStyleBackColor = true;
			this.chkAlignRight.CheckedChanged += new System.EventHandler(this.chkAlignRight_CheckedChanged);
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.BackColor = System.Drawing.Color.Transparent;
			this.label10.Location = new System.Drawing.Point(3, 11);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(68, 12);
			this.label10.TabIndex = 0;
			this.label10.Text = "ファックス番号";
			// 
			// chkAddDateHeader
			// 
			this.chkAddDateHeader.AutoSize = true;
			this.chkAddDateHeader.BackColor = System.Drawing.Color.Transparent;
			this.chkAddDateHeader.Checked = global::alleTia.Properties.Settings.Default.AddDateHeader;
			this.chkAddDateHeader.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkAddDateHeader.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::alleTia.Properties.Settings.Default, "AddDateHeader", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.chkAddDateHeader.Enabled = false;
			this.chkAddDateHeader.Location = new System.Drawing.Point(269, 91);
			this.chkAddDateHeader.Name = "chkAddDateHeader";
			this.chkAddDateHeader.Size = new System.Drawing.Size(124, 16);
			this.chkAddDateHeader.TabIndex = 11;
			this.chkAddDateHeader.Text = "日付発番を記載する";
			this.chkAddDateHeader.UseVisualStyleBackColor = true;
			this.chkAddDateHeader.Visible = false;
			this.chkAddDateHeader.CheckedChanged += new System.EventHandler(this.chkAddDateHeader_CheckedChanged);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.BackColor = System.Drawing.Color.Transparent;
			this.label11.Location = new System.Drawing.Point(6, 39);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(65, 12);
			this.label11.TabIndex = 2;
			this.label11.Text = "ヘッダー文字";
			// 
			// cmbFAX2
			// 
			this.cmbFAX2.BackColor = System.Drawing.Color.YellowGreen;
			this.cmbFAX2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFAX2.FormattingEnabled = true;
			this.cmbFAX2.Location = new System.Drawing.Point(77, 8);
			this.cmbFAX2.Name = "cmbFAX2";
			this.cmbFAX2.Size = new System.Drawing.Size(82, 20);
			this.cmbFAX2.TabIndex = 1;
			this.cmbFAX2.SelectedIndexChanged += new System.EventHandler(this.cmbFAX2_SelectedIndexChanged);
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.BackColor = System.Drawing.Color.Transparent;
			this.label13.Location = new System.Drawing.Point(23, 68);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(48, 12);
			this.label13.TabIndex = 7;
			this.label13.Text = "敬称など";
			// 
			// cmbAtena2
			// 
			this.cmbAtena2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbAtena2.Enabled = false;
			this.cmbAtena2.FormattingEnabled = true;
			this.cmbAtena2.Location = new System.Drawing.Point(165, 36);
			this.cmbAtena2.Name = "cmbAtena2";
			this.cmbAtena2.Size = new System.Drawing.Size(82, 20);
			this.cmbAtena2.TabIndex = 4;
			this.cmbAtena2.SelectedIndexChanged += new System.EventHandler(this.cmbAtena2_SelectedIndexChanged);
			this.cmbAtena2.EnabledChanged += new System.EventHandler(this.cmbAtena2_EnabledChanged);
			// 
			// chkForceInsertChar
			// 
			this.chkForceInsertChar.AutoSize = true;
			this.chkForceInsertChar.BackColor = System.Drawing.Color.Transparent;
			this.chkForceInsertChar.Enabled = false;
			this.chkForceInsertChar.Location = new System.Drawing.Point(165, 67);
			this.chkForceInsertChar.Name = "chkForceInsertChar";
			this.chkForceInsertChar.Size = new System.Drawing.Size(204, 16);
			this.chkForceInsertChar.TabIndex = 9;
			this.chkForceInsertChar.Text = "ヘッダー文字が空欄の場合も記載する";
			this.chkForceInsertChar.UseVisualStyleBackColor = true;
			this.chkForceInsertChar.Visible = false;
			this.chkForceInsertChar.CheckedChanged += new System.EventHandler(this.chkForceInsertChar_CheckedChanged);
			// 
			// chkInsertSpace
			// 
			this.chkInsertSpace.AutoSize = true;
			this.chkInsertSpace.BackColor = System.Drawing.Color.Transparent;
			this.chkInsertSpace.Enabled = false;
			this.chkInsertSpace.Location = new System.Drawing.Point(341, 38);
			this.chkInsertSpace.Name = "chkInsertSpace";
			this.chkInsertSpace.Size = new System.Drawing.Size(72, 16);
			this.chkInsertSpace.TabIndex = 6;
			this.chkInsertSpace.Text = "空白挿入";
			this.chkInsertSpace.UseVisualStyleBackColor = false;
			this.chkInsertSpace.CheckedChanged += new System.EventHandler(this.chkInsertSpace_CheckedChanged);
			// 
			// tbPostfix
			// 
			this.tbPostfix.Enabled = false;
			this.tbPostfix.Location = new System.Drawing.Point(77, 64);
			this.tbPostfix.Name = "tbPostfix";
			this.tbPostfix.Size = new System.Drawing.Size(82, 19);
			this.tbPostfix.TabIndex = 8;
			// 
			// cmbAtena1
			// 
			this.cmbAtena1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbAtena1.Enabled = false;
			this.cmbAtena1.FormattingEnabled = true;
			this.cmbAtena1.Location = new System.Drawing.Point(77, 36);
			this.cmbAtena1.Name = "cmbAtena1";
			this.cmbAtena1.Size = new System.Drawing.Size(82, 20);
			this.cmbAtena1.TabIndex = 3;
			this.cmbAtena1.SelectedIndexChanged += new System.EventHandler(this.cmbAtena1_SelectedIndexChanged);
			this.cmbAtena1.EnabledChanged += new System.EventHandler(this.cmbAtena1_EnabledChanged);
			// 
			// cmbAtena3
			// 
			this.cmbAtena3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbAtena3.Enabled = false;
			this.cmbAtena3.FormattingEnabled = true;
			this.cmbAtena3.Location = new System.Drawing.Point(253, 36);
			this.cmbAtena3.Name = "cmbAtena3";
			this.cmbAtena3.Size = new System.Drawing.Size(82, 20);
			this.cmbAtena3.TabIndex = 5;
			this.cmbAtena3.SelectedIndexChanged += new System.EventHandler(this.cmbAtena3_SelectedIndexChanged);
			// 
			// tpSashikomi
			// 
			this.tpSashikomi.Controls.Add(this.btnClearColumn);
			this.tpSashikomi.Controls.Add(this.chkAddDateHeader_Sashikomi);
			this.tpSashikomi.Controls.Add(this.lbMaxColumns);
			this.tpSashikomi.Controls.Add(this.dgvImportColums);
			this.tpSashikomi.Controls.Add(this.Label2);
			this.tpSashikomi.Controls.Add(this.cmbFAX);
			this.tpSashikomi.Location = new System.Drawing.Point(4, 22);
			this.tpSashikomi.Name = "tpSashikomi";
			this.tpSashikomi.Size = new System.Drawing.Size(428, 126);
			this.tpSashikomi.TabIndex = 1;
			this.tpSashikomi.Text = "差し込みあり";
			// 
			// btnClearColumn
			// 
			this.btnClearColumn.Location = new System.Drawing.Point(216, 28);
			this.btnClearColumn.Name = "btnClearColumn";
			this.btnClearColumn.Size = new System.Drawing.Size(111, 23);
			this.btnClearColumn.TabIndex = 4;
			this.btnClearColumn.Text = "割り当て解除(&U)";
			this.btnClearColumn.UseVisualStyleBackColor = true;
			this.btnClearColumn.Visible = false;
			this.btnClearColumn.Click += new System.EventHandler(this.btnClearColumn_Click);
			// 
			// chkAddDateHeader_Sashikomi
			// 
			this.chkAddDateHeader_Sashikomi.AutoSize = true;
			this.chkAddDateHeader_Sashikomi.BackColor = System.Drawing.Color.Transparent;
			this.chkAddDateHeader_Sashikomi.Checked = global::alleTia.Properties.Settings.Default.AddDateHeader;
			this.chkAddDateHeader_Sashikomi.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkAddDateHeader_Sashikomi.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::alleTia.Properties.Settings.Default, "AddDateHeader", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.chkAddDateHeader_Sashikomi.Enabled = false;
			this.chkAddDateHeader_Sashikomi.Location = new System.Drawing.Point(203, 10);
			this.chkAddDateHeader_Sashikomi.Name = "chkAddDateHeader_Sashikomi";
			this.chkAddDateHeader_Sashikomi.Size = new System.Drawing.Size(124, 16);
			this.chkAddDateHeader_Sashikomi.TabIndex = 2;
			this.chkAddDateHeader_Sashikomi.Text = "日付発番を記載する";
			this.chkAddDateHeader_Sashikomi.UseVisualStyleBackColor = true;
			this.chkAddDateHeader_Sashikomi.Visible = false;
			this.chkAddDateHeader_Sashikomi.CheckedChanged += new System.EventHandler(this.chkAddDateHeader_Sashikomi_CheckedChanged);
			// 
			// lbMaxColumns
			// 
			this.lbMaxColumns.AutoSize = true;
			this.lbMaxColumns.BackColor = System.Drawing.Color.Transparent;
			this.lbMaxColumns.Location = new System.Drawing.Point(3, 39);
			this.lbMaxColumns.Name = "lbMaxColumns";
			this.lbMaxColumns.Size = new System.Drawing.Size(198, 12);
			this.lbMaxColumns.TabIndex = 3;
			this.lbMaxColumns.Text = "差し込み項目に割り当てる列（最大100）";
			// 
			// dgvImportColums
			// 
			this.dgvImportColums.AllowUserToResizeRows = false;
			this.dgvImportColums.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.dgvImportColums.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgvImportColums.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dgvImportColums.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dgvImportColums.DefaultCellStyle = dataGridViewCellStyle2;
			this.dgvImportColums.Enabled = false;
			this.dgvImportColums.Location = new System.Drawing.Point(0, 54);
			this.dgvImportColums.MultiSelect = false;
			this.dgvImportColums.Name = "dgvImportColums";
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgvImportColums.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
			this.dgvImportColums.RowHeadersWidth = 24;
			this.dgvImportColums.RowTemplate.Height = 21;
			this.dgvImportColums.Size = new System.Drawing.Size(428, 69);
			this.dgvImportColums.TabIndex = 5;
			// 
			// Label2
			// 
			this.Label2.AutoSize = true;
			this.Label2.BackColor = System.Drawing.Color.Transparent;
			this.Label2.Location = new System.Drawing.Point(3, 11);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(68, 12);
			this.Label2.TabIndex = 0;
			this.Label2.Text = "ファックス番号";
			// 
			// cmbFAX
			// 
			this.cmbFAX.BackColor = System.Drawing.Color.YellowGreen;
			this.cmbFAX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFAX.FormattingEnabled = true;
			this.cmbFAX.Location = new System.Drawing.Point(77, 8);
			this.cmbFAX.Name = "cmbFAX";
			this.cmbFAX.Size = new System.Drawing.Size(82, 20);
			this.cmbFAX.TabIndex = 1;
			this.cmbFAX.SelectedIndexChanged += new System.EventHandler(this.cmbFAX_SelectedIndexChanged);
			// 
			// lbAssign
			// 
			this.lbAssign.AutoSize = true;
			this.lbAssign.BackColor = System.Drawing.Color.Transparent;
			this.lbAssign.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lbAssign.Location = new System.Drawing.Point(3, 9);
			this.lbAssign.Name = "lbAssign";
			this.lbAssign.Size = new System.Drawing.Size(436, 13);
			this.lbAssign.TabIndex = 0;
			this.lbAssign.Text = "送信先ファックス番号やヘッダー、差し込み項目に割り当てる列を指定します。";
			// 
			// panelImport
			// 
			this.panelImport.BackColor = System.Drawing.Color.MistyRose;
			this.panelImport.Controls.Add(this.chkUseExclusive);
			this.panelImport.Controls.Add(this.lbCondition);
			this.panelImport.Controls.Add(this.lbOptionalConditions);
			this.panelImport.Controls.Add(this.cmbDupeCondition);
			this.panelImport.Controls.Add(this.btnAdvanceConditions);
			this.panelImport.Controls.Add(this.btnStart);
			this.panelImport.Controls.Add(this.chkAllow0x0);
			this.panelImport.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelImport.Location = new System.Drawing.Point(0, 404);
			this.panelImport.Margin = new System.Windows.Forms.Padding(0);
			this.panelImport.MaximumSize = new System.Drawing.Size(0, 73);
			this.panelImport.MinimumSize = new System.Drawing.Size(0, 73);
			this.panelImport.Name = "panelImport";
			this.panelImport.Size = new System.Drawing.Size(455, 73);
			this.panelImport.TabIndex = 0;
			// 
			// chkUseExclusive
			// 
			this.chkUseExclusive.AutoSize = true;
			this.chkUseExclusive.Checked = true;
			this.chkUseExclusive.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkUseExclusive.Location = new System.Drawing.Point(14, 52);
			this.chkUseExclusive.Name = "chkUseExclusive";
			this.chkUseExclusive.Size = new System.Drawing.Size(148, 16);
			this.chkUseExclusive.TabIndex = 5;
			this.chkUseExclusive.Text = "除外番号リストを適用する";
			this.chkUseExclusive.UseVisualStyleBackColor = true;
			// 
			// lbCondition
			// 
			this.lbCondition.AutoSize = true;
			this.lbCondition.BackColor = System.Drawing.Color.Transparent;
			this.lbCondition.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lbCondition.Location = new System.Drawing.Point(3, 9);
			this.lbCondition.Name = "lbCondition";
			this.lbCondition.Size = new System.Drawing.Size(133, 12);
			this.lbCondition.TabIndex = 0;
			this.lbCondition.Text = "抽出条件を指定します。";
			// 
			// lbOptionalConditions
			// 
			this.lbOptionalConditions.AutoSize = true;
			this.lbOptionalConditions.Location = new System.Drawing.Point(252, 9);
			this.lbOptionalConditions.Name = "lbOptionalConditions";
			this.lbOptionalConditions.Size = new System.Drawing.Size(166, 12);
			this.lbOptionalConditions.TabIndex = 2;
			this.lbOptionalConditions.Text = "★追加の条件が指定されています";
			this.lbOptionalConditions.Visible = false;
			// 
			// cmbDupeCondition
			// 
			this.cmbDupeCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDupeCondition.FormattingEnabled = true;
			this.cmbDupeCondition.Items.AddRange(new object[] {
					"重複していても除外しない",
					"FAX番号重複データを除外",
					"FAX＋ヘッダー文字の重複データを除外"});
			this.cmbDupeCondition.Location = new System.Drawing.Point(14, 26);
			this.cmbDupeCondition.Name = "cmbDupeCondition";
			this.cmbDupeCondition.Size = new System.Drawing.Size(234, 20);
			this.cmbDupeCondition.TabIndex = 3;
			// 
			// btnAdvanceConditions
			// 
			this.btnAdvanceConditions.BackColor = System.Drawing.Color.Transparent;
			this.btnAdvanceConditions.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAdvanceConditions.Location = new System.Drawing.Point(254, 26);
			this.btnAdvanceConditions.Name = "btnAdvanceConditions";
			this.btnAdvanceConditions.Size = new System.Drawing.Size(91, 23);
			this.btnAdvanceConditions.TabIndex = 4;
			this.btnAdvanceConditions.Text = "追加条件(&C)...";
			this.btnAdvanceConditions.UseVisualStyleBackColor = true;
			this.btnAdvanceConditions.Visible = false;
			this.btnAdvanceConditions.Click += new System.EventHandler(this.btnAdvanceConditions_Click);
			// 
			// btnStart
			// 
			this.btnStart.BackColor = System.Drawing.Color.Transparent;
			this.btnStart.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnStart.Location = new System.Drawing.Point(254, 26);
			this.btnStart.Name = "btnStart";
			this.btnStart.Size = new System.Drawing.Size(75, 33);
			this.btnStart.TabIndex = 6;
			this.btnStart.Text = "読み込み(&L)";
			this.btnStart.UseVisualStyleBackColor = true;
			// 
			// chkAllow0x0
			// 
			this.chkAllow0x0.AutoSize = true;
			this.chkAllow0x0.Checked = global::alleTia.Properties.Settings.Default.Allow0x0;
			this.chkAllow0x0.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkAllow0x0.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::alleTia.Properties.Settings.Default, "Allow0x0", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.chkAllow0x0.Location = new System.Drawing.Point(152, 8);
			this.chkAllow0x0.Name = "chkAllow0x0";
			this.chkAllow0x0.Size = new System.Drawing.Size(75, 16);
			this.chkAllow0x0.TabIndex = 1;
			this.chkAllow0x0.Text = "020，050 許容";
			this.chkAllow0x0.UseVisualStyleBackColor = true;
			this.chkAllow0x0.Visible = false;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.c1dbResult);
			this.tabPage2.Controls.Add(this.tableLayoutPanel1);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(455, 477);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "送信先一覧";
			// 
			// c1dbResult
			// 
			this.c1dbResult.AllowColMove = false;
			this.c1dbResult.AllowDelete = true;
			this.c1dbResult.AlternatingRows = true;
			this.c1dbResult.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.c1dbResult.Dock = System.Windows.Forms.DockStyle.Fill;
			this.c1dbResult.EmptyRows = true;
			this.c1dbResult.ExtendRightColumn = true;
			this.c1dbResult.FetchRowStyles = true;
			this.c1dbResult.FlatStyle = C1.Win.C1TrueDBGrid.FlatModeEnum.Standard;
			this.c1dbResult.GroupByCaption = "列でグループ化するには、ここに列ヘッダをドラッグします。";
			this.c1dbResult.Images.Add(((System.Drawing.Image)(resources.GetObject("c1dbResult.Images"))));
			this.c1dbResult.Location = new System.Drawing.Point(0, 47);
			this.c1dbResult.Name = "c1dbResult";
			this.c1dbResult.PreviewInfo.Caption = "印刷プレビューウィンドウ";
			this.c1dbResult.PreviewInfo.Location = new System.Drawing.Point(0, 0);
			this.c1dbResult.PreviewInfo.Size = new System.Drawing.Size(0, 0);
			this.c1dbResult.PreviewInfo.ZoomFactor = 75D;
			this.c1dbResult.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("c1dbResult.PrintInfo.PageSettings")));
			this.c1dbResult.Size = new System.Drawing.Size(455, 430);
			this.c1dbResult.TabIndex = 12;
			this.c1dbResult.Text = "C1TrueDBGrid1";
			this.c1dbResult.WrapCellPointer = true;
			this.c1dbResult.PropBag = resources.GetString("c1dbResult.PropBag");
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 4;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this.Label12, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.cmbDisplayResult, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.chkNoFaxNoDisplay, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.btnSaveExpert, 3, 0);
			this.tableLayoutPanel1.Controls.Add(this.flpDataNum, 0, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(455, 47);
			this.tableLayoutPanel1.TabIndex = 11;
			// 
			// Label12
			// 
			this.Label12.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.Label12.AutoSize = true;
			this.Label12.Location = new System.Drawing.Point(3, 0);
			this.Label12.Name = "Label12";
			this.Label12.Size = new System.Drawing.Size(33, 29);
			this.Label12.TabIndex = 0;
			this.Label12.Text = "データ";
			this.Label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbDisplayResult
			// 
			this.cmbDisplayResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.cmbDisplayResult.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDisplayResult.FormattingEnabled = true;
			this.cmbDisplayResult.Items.AddRange(new object[] {
					"全て",
					"送信対象",
					"エラー"});
			this.cmbDisplayResult.Location = new System.Drawing.Point(42, 3);
			this.cmbDisplayResult.Name = "cmbDisplayResult";
			this.cmbDisplayResult.Size = new System.Drawing.Size(121, 20);
			this.cmbDisplayResult.TabIndex = 1;
			// 
			// chkNoFaxNoDisplay
			// 
			this.chkNoFaxNoDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.chkNoFaxNoDisplay.AutoSize = true;
			this.chkNoFaxNoDisplay.Checked = global::alleTia.Properties.Settings.Default.NoFaxNoDisplay;
			this.chkNoFaxNoDisplay.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::alleTia.Properties.Settings.Default, "NoFaxNoDisplay", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.chkNoFaxNoDisplay.Location = new System.Drawing.Point(169, 3);
			this.chkNoFaxNoDisplay.Name = "chkNoFaxNoDisplay";
			this.chkNoFaxNoDisplay.Size = new System.Drawing.Size(172, 23);
			this.chkNoFaxNoDisplay.TabIndex = 2;
			this.chkNoFaxNoDisplay.Text = "FAX番号のあるデータのみ表示";
			this.chkNoFaxNoDisplay.UseVisualStyleBackColor = true;
			this.chkNoFaxNoDisplay.Visible = false;
			// 
			// btnSaveExpert
			// 
			this.btnSaveExpert.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.btnSaveExpert.Location = new System.Drawing.Point(347, 3);
			this.btnSaveExpert.Name = "btnSaveExpert";
			this.btnSaveExpert.Size = new System.Drawing.Size(93, 23);
			this.btnSaveExpert.TabIndex = 3;
			this.btnSaveExpert.Text = "保存(&S)";
			this.btnSaveExpert.UseVisualStyleBackColor = true;
			this.btnSaveExpert.Visible = false;
			this.btnSaveExpert.Click += new System.EventHandler(this.btnSaveExpert_Click);
			// 
			// flpDataNum
			// 
			this.flpDataNum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.flpDataNum.AutoSize = true;
			this.flpDataNum.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.SetColumnSpan(this.flpDataNum, 4);
			this.flpDataNum.Controls.Add(this.lbDataNum);
			this.flpDataNum.Controls.Add(this.lbErrorNum);
			this.flpDataNum.Controls.Add(this.lbNoFaxNum);
			this.flpDataNum.Location = new System.Drawing.Point(0, 29);
			this.flpDataNum.Margin = new System.Windows.Forms.Padding(0);
			this.flpDataNum.Name = "flpDataNum";
			this.flpDataNum.Size = new System.Drawing.Size(6, 18);
			this.flpDataNum.TabIndex = 5;
			// 
			// lbDataNum
			// 
			this.lbDataNum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.lbDataNum.AutoSize = true;
			this.lbDataNum.Location = new System.Drawing.Point(3, 0);
			this.lbDataNum.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.lbDataNum.Name = "lbDataNum";
			this.lbDataNum.Size = new System.Drawing.Size(0, 12);
			this.lbDataNum.TabIndex = 4;
			this.lbDataNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbErrorNum
			// 
			this.lbErrorNum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.lbErrorNum.AutoSize = true;
			this.lbErrorNum.ForeColor = System.Drawing.Color.Red;
			this.lbErrorNum.Location = new System.Drawing.Point(3, 0);
			this.lbErrorNum.Margin = new System.Windows.Forms.Padding(0);
			this.lbErrorNum.Name = "lbErrorNum";
			this.lbErrorNum.Size = new System.Drawing.Size(0, 12);
			this.lbErrorNum.TabIndex = 5;
			this.lbErrorNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbNoFaxNum
			// 
			this.lbNoFaxNum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.lbNoFaxNum.AutoSize = true;
			this.lbNoFaxNum.Location = new System.Drawing.Point(3, 0);
			this.lbNoFaxNum.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
			this.lbNoFaxNum.Name = "lbNoFaxNum";
			this.lbNoFaxNum.Size = new System.Drawing.Size(0, 12);
			this.lbNoFaxNum.TabIndex = 6;
			this.lbNoFaxNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ribbonToolBar3
			// 
			this.ribbonToolBar3.Name = "ribbonToolBar3";
			// 
			// RibbonForm1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(892, 675);
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.stStatus);
			this.Controls.Add(this.c1Ribbon1);
			this.HelpButton = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "RibbonForm1";
			this.Text = TITLE;
			this.Load += new System.EventHandler(this.RibbonForm1_Load);
			((System.ComponentModel.ISupportInitialize)(this.c1Ribbon1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.stStatus)).EndInit();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.panelGuide.ResumeLayout(false);
			this.panelGuide.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictArrow4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictArrow2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictFax)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictArrow1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictImport)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictSashikomi)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictSend)).EndInit();
			this.tabAtesaki.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.SplitterFileAsignColums.Panel1.ResumeLayout(false);
			this.SplitterFileAsignColums.Panel2.ResumeLayout(false);
			this.SplitterFileAsignColums.ResumeLayout(false);
			this.panelList.ResumeLayout(false);
			this.panelList.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1fgPreview)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.c1fgFiles)).EndInit();
			this.panelAsignColumns.ResumeLayout(false);
			this.panelAsignColumns.PerformLayout();
			this.tabSashikomi.ResumeLayout(false);
			this.tpNormal.ResumeLayout(false);
			this.tpNormal.PerformLayout();
			this.tpSashikomi.ResumeLayout(false);
			this.tpSashikomi.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvImportColums)).EndInit();
			this.panelImport.ResumeLayout(false);
			this.panelImport.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.c1dbResult)).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.flpDataNum.ResumeLayout(false);
			this.flpDataNum.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}

#pragma warning restore 1591
