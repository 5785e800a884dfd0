namespace RENREDOR.Forms.Editors
{
    public partial class frmChartEditor : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Designer-generated layout for the chart editor. BeginInit/SuspendLayout calls at the top
        /// pair with the EndInit/ResumeLayout calls at the bottom, so any control added here needs
        /// both. Only rpProject goes into rcMain.Pages, so items linked only from other pages or
        /// groups never appear in the ribbon. Every BarItem Id must be unique and below
        /// rcMain.MaxItemId (616); adding an item means raising MaxItemId too.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmChartEditor));
            DevExpress.XtraCharts.XYDiagram xyDiagram = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.Series series = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SideBySideBarSeriesView sideBySideBarSeriesView = new DevExpress.XtraCharts.SideBySideBarSeriesView();
            this.btnInsertTablesCaption = new DevExpress.XtraBars.BarButtonItem();
            this.btnInsertTOF = new DevExpress.XtraBars.BarButtonItem();
            this.btnInsertTOT = new DevExpress.XtraBars.BarButtonItem();
            this.btnInsertTOE = new DevExpress.XtraBars.BarButtonItem();
            this.btnFormatOriPortrait = new DevExpress.XtraBars.BarCheckItem();
            this.btnFormatOriLandscape = new DevExpress.XtraBars.BarCheckItem();
            this.btnFormatPageColumnsOne = new DevExpress.XtraBars.BarCheckItem();
            this.btnFormatPageColumnsTwo = new DevExpress.XtraBars.BarCheckItem();
            this.btnFormatPageColumnsThree = new DevExpress.XtraBars.BarCheckItem();
            this.btnFormatPageColumnsMore = new DevExpress.XtraBars.BarCheckItem();
            this.btnFormatNumbering = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawSelect = new DevExpress.XtraBars.BarCheckItem();
            this.btnDrawRotate = new DevExpress.XtraBars.BarCheckItem();
            this.btnProjectViewFields = new DevExpress.XtraBars.BarButtonItem();
            this.btnInsertEquationsCaption = new DevExpress.XtraBars.BarButtonItem();
            this.btnProjectViewImages = new DevExpress.XtraBars.BarButtonItem();
            this.btnViewShowFieldNames = new DevExpress.XtraBars.BarButtonItem();
            this.btnProjectViewBrowser = new DevExpress.XtraBars.BarButtonItem();
            this.btnTableSelectCell = new DevExpress.XtraBars.BarButtonItem();
            this.btnTableSelectColumn = new DevExpress.XtraBars.BarButtonItem();
            this.btnTableSelectRow = new DevExpress.XtraBars.BarButtonItem();
            this.btnTableSelectTable = new DevExpress.XtraBars.BarButtonItem();
            this.btnEditCut = new DevExpress.XtraBars.BarButtonItem();
            this.btnEditPaste = new DevExpress.XtraBars.BarButtonItem();
            this.btnEditDelete = new DevExpress.XtraBars.BarButtonItem();
            this.btnEditZoomOut = new DevExpress.XtraBars.BarButtonItem();
            this.btnEditZoomIn = new DevExpress.XtraBars.BarButtonItem();
            this.btnUndo = new DevExpress.XtraBars.BarButtonItem();
            this.btnEditZoomAll = new DevExpress.XtraBars.BarButtonItem();
            this.btnViewShowFieldHighlight = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawAddArrowLine = new DevExpress.XtraBars.BarCheckItem();
            this.btnInsertFiguresCaption = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawAddLine = new DevExpress.XtraBars.BarCheckItem();
            this.btnDrawAddPolyline = new DevExpress.XtraBars.BarCheckItem();
            this.btnDrawAddPolygon = new DevExpress.XtraBars.BarCheckItem();
            this.btnDrawAddRect = new DevExpress.XtraBars.BarCheckItem();
            this.btnDrawAddArc = new DevExpress.XtraBars.BarCheckItem();
            this.btnDrawAddChord = new DevExpress.XtraBars.BarCheckItem();
            this.btnDrawAddPie = new DevExpress.XtraBars.BarCheckItem();
            this.btnDrawAddCircle = new DevExpress.XtraBars.BarCheckItem();
            this.btnDrawAddEllipse = new DevExpress.XtraBars.BarCheckItem();
            this.btnDrawAddShape = new DevExpress.XtraBars.BarSubItem();
            this.btnDrawShapesTriangle = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawShapesDiamond = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawShapesPentagon = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawShapesStar = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawShapesHexagon = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawShapesOctagon = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawShapesBezier = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawGridOptions = new DevExpress.XtraBars.BarButtonItem();
            this.btnProjectViewProperties = new DevExpress.XtraBars.BarButtonItem();
            this.btnInsertTOC = new DevExpress.XtraBars.BarButtonItem();
            this.btnInsertUpdateTOC = new DevExpress.XtraBars.BarButtonItem();
            this.btnInsertTextLevel_Not = new DevExpress.XtraBars.BarButtonItem();
            this.btnInsertTextLevel1 = new DevExpress.XtraBars.BarButtonItem();
            this.btnInsertTextLevel2 = new DevExpress.XtraBars.BarButtonItem();
            this.btnInsertTextLevel3 = new DevExpress.XtraBars.BarButtonItem();
            this.btnInsertTextLevel4 = new DevExpress.XtraBars.BarButtonItem();
            this.btnInsertTextLevel5 = new DevExpress.XtraBars.BarButtonItem();
            this.btnInsertTextLevel6 = new DevExpress.XtraBars.BarButtonItem();
            this.btnInsertTextLevel7 = new DevExpress.XtraBars.BarButtonItem();
            this.btnInsertTextLevel8 = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataSourceImportFile = new DevExpress.XtraBars.BarButtonItem();
            this.btnInsertTextLevel9 = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataSourceImportTable = new DevExpress.XtraBars.BarButtonItem();
            this.btnProjectProperties = new DevExpress.XtraBars.BarButtonItem();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.ribbonPageGroup11 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgFormatSearch = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgFormatPage = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgFormatParagraph = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgFormatFont = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpFormat = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.mnuLineEndLeft = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnDrawLeftEndNone = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawLeftEndLineEnd = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawLeftEndArrow = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawLeftEndArrowLineEnd = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawLeftEndEllipse = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawLeftEndDiamond = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawLeftEndOctagon = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawLeftEndRectangle = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawLeftEndOpenArrow = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawLeftEndStealthArrow = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawLeftEndCross = new DevExpress.XtraBars.BarButtonItem();
            this.rcMain = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.backstageViewControl2 = new DevExpress.XtraBars.Ribbon.BackstageViewControl();
            this.backstageViewClientControl2 = new DevExpress.XtraBars.Ribbon.BackstageViewClientControl();
            this.backstageViewTabItem2 = new DevExpress.XtraBars.Ribbon.BackstageViewTabItem();
            this.btnProjectOpen = new DevExpress.XtraBars.BarButtonItem();
            this.btnProjectSave = new DevExpress.XtraBars.BarButtonItem();
            this.btnFormatFontBold = new DevExpress.XtraBars.BarButtonItem();
            this.btnFormatFontItalic = new DevExpress.XtraBars.BarButtonItem();
            this.btnFormatFontUnderline = new DevExpress.XtraBars.BarButtonItem();
            this.btnFormatFontDoubleUnderline = new DevExpress.XtraBars.BarButtonItem();
            this.btnFormatFontSizeUp = new DevExpress.XtraBars.BarButtonItem();
            this.btnFormatFontSizeDown = new DevExpress.XtraBars.BarButtonItem();
            this.btnFormatFontStrickethrough = new DevExpress.XtraBars.BarButtonItem();
            this.btnFormatFontDoubleStrikethrough = new DevExpress.XtraBars.BarButtonItem();
            this.btnFormatFontSuperscript = new DevExpress.XtraBars.BarButtonItem();
            this.btnFormatFontSubscript = new DevExpress.XtraBars.BarButtonItem();
            this.btnFormatFontColor = new DevExpress.XtraBars.BarButtonItem();
            this.btnFormatFontHighlightColor = new DevExpress.XtraBars.BarButtonItem();
            this.btnParagraphBullet = new DevExpress.XtraBars.BarButtonItem();
            this.btnParagraphListNumber = new DevExpress.XtraBars.BarButtonItem();
            this.btnParagraphListNumberIndent = new DevExpress.XtraBars.BarButtonItem();
            this.btnParagraphIncreaseIndent = new DevExpress.XtraBars.BarButtonItem();
            this.btnParagraphDecreaseIndent = new DevExpress.XtraBars.BarButtonItem();
            this.btnParagraphWhiteSpace = new DevExpress.XtraBars.BarButtonItem();
            this.btnParagraphAlignLeft = new DevExpress.XtraBars.BarButtonItem();
            this.btnParagraphAlignRight = new DevExpress.XtraBars.BarButtonItem();
            this.btnParagraphAlignCenter = new DevExpress.XtraBars.BarButtonItem();
            this.btnParagraphAlignJustify = new DevExpress.XtraBars.BarButtonItem();
            this.btnParagraphSpacing = new DevExpress.XtraBars.BarButtonItem();
            this.btnParagraphShading = new DevExpress.XtraBars.BarButtonItem();
            this.btnFilePDF = new DevExpress.XtraBars.BarButtonItem();
            this.btnFilePrint = new DevExpress.XtraBars.BarButtonItem();
            this.btnFilePrintPreview = new DevExpress.XtraBars.BarButtonItem();
            this.btnInsertHeader = new DevExpress.XtraBars.BarButtonItem();
            this.btnInsertFooter = new DevExpress.XtraBars.BarButtonItem();
            this.btnInsertPageNumber = new DevExpress.XtraBars.BarButtonItem();
            this.btnInsertPageCount = new DevExpress.XtraBars.BarButtonItem();
            this.btnInsertCloseHeader = new DevExpress.XtraBars.BarButtonItem();
            this.btnInsertToggleHeader = new DevExpress.XtraBars.BarButtonItem();
            this.btnFormatLineEndLeft = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawLineColor = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawFillColor = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawPattern = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFillPatterns = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnDrawFillNone = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawFillSolid = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawFillHorizontal = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawFillVertical = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawFillForwardDiag = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawFillBackwardDiag = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawFillDiagCrossHatch = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawFillCrossHatch = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawLineStyle = new DevExpress.XtraBars.BarSubItem();
            this.btnDrawLineStyleSolid = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawLineStyleDash = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawLineStyleDot = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawLineStyleDashDot = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawLineStyleDashDotDot = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawLineStyleNone = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawLineWeight = new DevExpress.XtraBars.BarSubItem();
            this.btnLineWeight1 = new DevExpress.XtraBars.BarButtonItem();
            this.btnLineWeight2 = new DevExpress.XtraBars.BarButtonItem();
            this.btnLineWeight3 = new DevExpress.XtraBars.BarButtonItem();
            this.btnLineWeight4 = new DevExpress.XtraBars.BarButtonItem();
            this.btnLineWeight5 = new DevExpress.XtraBars.BarButtonItem();
            this.btnLineWeight6 = new DevExpress.XtraBars.BarButtonItem();
            this.btnLineWeight = new DevExpress.XtraBars.BarEditItem();
            this.barButtonGroup3 = new DevExpress.XtraBars.BarButtonGroup();
            this.btnDrawLineEndLeft = new DevExpress.XtraBars.BarSubItem();
            this.btnDrawLineEndLeftUp = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawLineEndLeftDown = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawLineEndRight = new DevExpress.XtraBars.BarSubItem();
            this.btnDrawRightEndNone = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawRightEndLineEnd = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawRightEndArrow = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawRightEndArrowLine = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawRightEndEllipse = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawRightEndDiamond = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawRightEndOctagon = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawRightEndRectangle = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawRightEndOpenArrow = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawRightEndStealthArrow = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawRightEndCross = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGroup4 = new DevExpress.XtraBars.BarButtonGroup();
            this.btnDrawLineEndRightUp = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawLineEndRightDown = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGroup5 = new DevExpress.XtraBars.BarButtonGroup();
            this.btnDrawArrangeRotateLeft = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawArrangeRotateRight = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGroup6 = new DevExpress.XtraBars.BarButtonGroup();
            this.btnDrawArrangeFlipVert = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawArrangeFlipHorz = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawArrangeAlign = new DevExpress.XtraBars.BarButtonItem();
            this.mnuDrawAlign = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnDrawAlignLeft = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawAlignCenter = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawAlignRight = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawAlignTop = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawAlignMiddle = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawAlignBottoms = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawAlignGrid = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawArrangeSize = new DevExpress.XtraBars.BarButtonItem();
            this.mnuDrawSize = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnDrawSizeWidth = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawSizeHeight = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawSizeBoth = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawArrangeTile = new DevExpress.XtraBars.BarButtonItem();
            this.mnuDrawTile = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnDrawTileLeft = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawTileRight = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawTileTop = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawTileBottom = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGroup7 = new DevExpress.XtraBars.BarButtonGroup();
            this.btnDrawArrangeGroup = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawArrangeUngroup = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGroup8 = new DevExpress.XtraBars.BarButtonGroup();
            this.btnDrawArrangeFront = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawArrangeBack = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawGrid = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawSnapToGrid = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawAddText = new DevExpress.XtraBars.BarCheckItem();
            this.btnDataSourceImportXLS = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataSourceImportAddFile = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataSourceImportAddTable = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataSourceImportAddXLS = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawInsertTable = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawInsertChart = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrawAddImage = new DevExpress.XtraBars.BarButtonItem();
            this.btnFileNewProject = new DevExpress.XtraBars.BarButtonItem();
            this.btnFormatAlignTop = new DevExpress.XtraBars.BarButtonItem();
            this.btnFormatAlignMiddle = new DevExpress.XtraBars.BarButtonItem();
            this.btnFormatAlignBottom = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
            this.btnFont = new DevExpress.XtraBars.BarButtonItem();
            this.btnPageSetup = new DevExpress.XtraBars.BarButtonItem();
            this.btnEditImage = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.barEditItem1 = new DevExpress.XtraBars.BarEditItem();
            this.txtCaption = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.barEditItem2 = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemRichTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemRichTextEdit();
            this.barEditItem3 = new DevExpress.XtraBars.BarEditItem();
            this.txtDescription = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.btnUpdate = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGroup1 = new DevExpress.XtraBars.BarButtonGroup();
            this.chkAdv = new DevExpress.XtraBars.BarCheckItem();
            this.btnMacroManager = new DevExpress.XtraBars.BarButtonItem();
            this.btnAddDataSource = new DevExpress.XtraBars.BarButtonItem();
            this.btnDatasourceEditor = new DevExpress.XtraBars.BarButtonItem();
            this.rpProject = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rpgFile = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup6 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.mnuLineEndRight = new DevExpress.XtraBars.PopupMenu(this.components);
            this.cdlSave = new System.Windows.Forms.SaveFileDialog();
            this.cdlOpen = new System.Windows.Forms.OpenFileDialog();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.ct = new DevExpress.XtraCharts.ChartControl();
            this.tcMain = new DevExpress.XtraTab.XtraTabControl();
            this.tbActive = new DevExpress.XtraTab.XtraTabPage();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.vgrActive = new DevExpress.XtraVerticalGrid.VGridControl();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnUpdateActive = new System.Windows.Forms.ToolStripButton();
            this.tbSeries = new DevExpress.XtraTab.XtraTabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.btnEditSeries = new DevExpress.XtraEditors.SimpleButton();
            this.vgrSeries = new DevExpress.XtraVerticalGrid.VGridControl();
            this.toolStrip6 = new System.Windows.Forms.ToolStrip();
            this.btnUpdateChart = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.cmbChartSeries = new System.Windows.Forms.ToolStripComboBox();
            this.tsbChartAdd = new System.Windows.Forms.ToolStripButton();
            this.tsbChartDelete = new System.Windows.Forms.ToolStripButton();
            this.backstageViewControl1 = new DevExpress.XtraBars.Ribbon.BackstageViewControl();
            this.backstageViewClientControl1 = new DevExpress.XtraBars.Ribbon.BackstageViewClientControl();
            this.backstageViewTabItem1 = new DevExpress.XtraBars.Ribbon.BackstageViewTabItem();
            this.popCtrl = new DevExpress.XtraEditors.PopupContainerControl();
            this.fcDataSource = new DevExpress.XtraEditors.FilterControl();
            this.cdlFont = new System.Windows.Forms.FontDialog();
            ((System.ComponentModel.ISupportInitialize)(this.mnuLineEndLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.backstageViewControl2)).BeginInit();
            this.backstageViewControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mnuFillPatterns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mnuDrawAlign)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mnuDrawSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mnuDrawTile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCaption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemRichTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mnuLineEndRight)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).BeginInit();
            this.splitContainerControl1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).BeginInit();
            this.splitContainerControl1.Panel2.SuspendLayout();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ct)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tcMain)).BeginInit();
            this.tcMain.SuspendLayout();
            this.tbActive.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vgrActive)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.tbSeries.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vgrSeries)).BeginInit();
            this.toolStrip6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.backstageViewControl1)).BeginInit();
            this.backstageViewControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popCtrl)).BeginInit();
            this.popCtrl.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnInsertTablesCaption
            // 
            this.btnInsertTablesCaption.Caption = "Tables Caption";
            this.btnInsertTablesCaption.Id = 257;
            this.btnInsertTablesCaption.Name = "btnInsertTablesCaption";
            // 
            // btnInsertTOF
            // 
            this.btnInsertTOF.Caption = "Table of Figures";
            this.btnInsertTOF.Id = 259;
            this.btnInsertTOF.Name = "btnInsertTOF";
            // 
            // btnInsertTOT
            // 
            this.btnInsertTOT.Caption = "Table of Tables";
            this.btnInsertTOT.Id = 260;
            this.btnInsertTOT.Name = "btnInsertTOT";
            // 
            // btnInsertTOE
            // 
            this.btnInsertTOE.Caption = "Table of Equations";
            this.btnInsertTOE.Id = 261;
            this.btnInsertTOE.Name = "btnInsertTOE";
            // 
            // btnFormatOriPortrait
            // 
            this.btnFormatOriPortrait.Caption = "Portrait";
            this.btnFormatOriPortrait.GroupIndex = 1;
            this.btnFormatOriPortrait.Id = 268;
            this.btnFormatOriPortrait.Name = "btnFormatOriPortrait";
            // 
            // btnFormatOriLandscape
            // 
            this.btnFormatOriLandscape.Caption = "Landscape";
            this.btnFormatOriLandscape.GroupIndex = 1;
            this.btnFormatOriLandscape.Id = 269;
            this.btnFormatOriLandscape.Name = "btnFormatOriLandscape";
            // 
            // btnFormatPageColumnsOne
            // 
            this.btnFormatPageColumnsOne.Caption = "One";
            this.btnFormatPageColumnsOne.Id = 273;
            this.btnFormatPageColumnsOne.Name = "btnFormatPageColumnsOne";
            // 
            // btnFormatPageColumnsTwo
            // 
            this.btnFormatPageColumnsTwo.Caption = "Two";
            this.btnFormatPageColumnsTwo.Id = 274;
            this.btnFormatPageColumnsTwo.Name = "btnFormatPageColumnsTwo";
            // 
            // btnFormatPageColumnsThree
            // 
            this.btnFormatPageColumnsThree.Caption = "Three";
            this.btnFormatPageColumnsThree.Id = 275;
            this.btnFormatPageColumnsThree.Name = "btnFormatPageColumnsThree";
            // 
            // btnFormatPageColumnsMore
            // 
            this.btnFormatPageColumnsMore.Caption = "More Columns";
            this.btnFormatPageColumnsMore.Id = 276;
            this.btnFormatPageColumnsMore.Name = "btnFormatPageColumnsMore";
            // 
            // btnFormatNumbering
            // 
            this.btnFormatNumbering.Caption = "Bullet Options";
            this.btnFormatNumbering.Hint = "Set bullet and numbering options";
            this.btnFormatNumbering.Id = 316;
            this.btnFormatNumbering.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnFormatNumbering.ImageOptions.Image")));
            this.btnFormatNumbering.Name = "btnFormatNumbering";
            // 
            // btnDrawSelect
            // 
            this.btnDrawSelect.GroupIndex = 1;
            this.btnDrawSelect.Hint = "Select elements.";
            this.btnDrawSelect.Id = 320;
            this.btnDrawSelect.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawSelect.ImageOptions.Image")));
            this.btnDrawSelect.Name = "btnDrawSelect";
            // 
            // btnDrawRotate
            // 
            this.btnDrawRotate.GroupIndex = 1;
            this.btnDrawRotate.Hint = "Rotate elements";
            this.btnDrawRotate.Id = 321;
            this.btnDrawRotate.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawRotate.ImageOptions.Image")));
            this.btnDrawRotate.Name = "btnDrawRotate";
            // 
            // btnProjectViewFields
            // 
            this.btnProjectViewFields.Caption = "Fields";
            this.btnProjectViewFields.Id = 330;
            this.btnProjectViewFields.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnProjectViewFields.ImageOptions.Image")));
            this.btnProjectViewFields.Name = "btnProjectViewFields";
            // 
            // btnInsertEquationsCaption
            // 
            this.btnInsertEquationsCaption.Caption = "Equations Caption";
            this.btnInsertEquationsCaption.Id = 258;
            this.btnInsertEquationsCaption.Name = "btnInsertEquationsCaption";
            // 
            // btnProjectViewImages
            // 
            this.btnProjectViewImages.Caption = "Images";
            this.btnProjectViewImages.Id = 331;
            this.btnProjectViewImages.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnProjectViewImages.ImageOptions.Image")));
            this.btnProjectViewImages.Name = "btnProjectViewImages";
            // 
            // btnViewShowFieldNames
            // 
            this.btnViewShowFieldNames.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnViewShowFieldNames.Hint = "Show Field Names in Reports";
            this.btnViewShowFieldNames.Id = 342;
            this.btnViewShowFieldNames.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnViewShowFieldNames.ImageOptions.Image")));
            this.btnViewShowFieldNames.Name = "btnViewShowFieldNames";
            // 
            // btnProjectViewBrowser
            // 
            this.btnProjectViewBrowser.Caption = "Project Browser";
            this.btnProjectViewBrowser.Id = 346;
            this.btnProjectViewBrowser.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnProjectViewBrowser.ImageOptions.Image")));
            this.btnProjectViewBrowser.Name = "btnProjectViewBrowser";
            // 
            // btnTableSelectCell
            // 
            this.btnTableSelectCell.Caption = "Cell";
            this.btnTableSelectCell.Id = 380;
            this.btnTableSelectCell.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnTableSelectCell.ImageOptions.Image")));
            this.btnTableSelectCell.Name = "btnTableSelectCell";
            // 
            // btnTableSelectColumn
            // 
            this.btnTableSelectColumn.Caption = "Column";
            this.btnTableSelectColumn.Id = 381;
            this.btnTableSelectColumn.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnTableSelectColumn.ImageOptions.Image")));
            this.btnTableSelectColumn.Name = "btnTableSelectColumn";
            // 
            // btnTableSelectRow
            // 
            this.btnTableSelectRow.Caption = "Row";
            this.btnTableSelectRow.Id = 382;
            this.btnTableSelectRow.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnTableSelectRow.ImageOptions.Image")));
            this.btnTableSelectRow.Name = "btnTableSelectRow";
            // 
            // btnTableSelectTable
            // 
            this.btnTableSelectTable.Caption = "Table";
            this.btnTableSelectTable.Id = 383;
            this.btnTableSelectTable.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnTableSelectTable.ImageOptions.Image")));
            this.btnTableSelectTable.Name = "btnTableSelectTable";
            // 
            // btnEditCut
            // 
            this.btnEditCut.Hint = "Cut";
            this.btnEditCut.Id = 421;
            this.btnEditCut.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnEditCut.ImageOptions.Image")));
            this.btnEditCut.Name = "btnEditCut";
            // 
            // btnEditPaste
            // 
            this.btnEditPaste.Hint = "Paste";
            this.btnEditPaste.Id = 423;
            this.btnEditPaste.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnEditPaste.ImageOptions.Image")));
            this.btnEditPaste.Name = "btnEditPaste";
            // 
            // btnEditDelete
            // 
            this.btnEditDelete.Hint = "Delete";
            this.btnEditDelete.Id = 424;
            this.btnEditDelete.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnEditDelete.ImageOptions.Image")));
            this.btnEditDelete.Name = "btnEditDelete";
            // 
            // btnEditZoomOut
            // 
            this.btnEditZoomOut.Hint = "Zoom Out";
            this.btnEditZoomOut.Id = 425;
            this.btnEditZoomOut.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnEditZoomOut.ImageOptions.Image")));
            this.btnEditZoomOut.Name = "btnEditZoomOut";
            // 
            // btnEditZoomIn
            // 
            this.btnEditZoomIn.Hint = "Zoom In";
            this.btnEditZoomIn.Id = 426;
            this.btnEditZoomIn.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnEditZoomIn.ImageOptions.Image")));
            this.btnEditZoomIn.Name = "btnEditZoomIn";
            // 
            // btnUndo
            // 
            this.btnUndo.Hint = "Undo";
            this.btnUndo.Id = 427;
            this.btnUndo.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnUndo.ImageOptions.Image")));
            this.btnUndo.Name = "btnUndo";
            // 
            // btnEditZoomAll
            // 
            this.btnEditZoomAll.Hint = "Zoom All";
            this.btnEditZoomAll.Id = 429;
            this.btnEditZoomAll.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnEditZoomAll.ImageOptions.Image")));
            this.btnEditZoomAll.Name = "btnEditZoomAll";
            // 
            // btnViewShowFieldHighlight
            // 
            this.btnViewShowFieldHighlight.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnViewShowFieldHighlight.Hint = "Highlight Fields in Reports.";
            this.btnViewShowFieldHighlight.Id = 341;
            this.btnViewShowFieldHighlight.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnViewShowFieldHighlight.ImageOptions.Image")));
            this.btnViewShowFieldHighlight.Name = "btnViewShowFieldHighlight";
            // 
            // btnDrawAddArrowLine
            // 
            this.btnDrawAddArrowLine.GroupIndex = 1;
            this.btnDrawAddArrowLine.Hint = "Add arrow line.";
            this.btnDrawAddArrowLine.Id = 162;
            this.btnDrawAddArrowLine.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawAddArrowLine.ImageOptions.Image")));
            this.btnDrawAddArrowLine.Name = "btnDrawAddArrowLine";
            // 
            // btnInsertFiguresCaption
            // 
            this.btnInsertFiguresCaption.Caption = "Figures Caption";
            this.btnInsertFiguresCaption.Id = 256;
            this.btnInsertFiguresCaption.Name = "btnInsertFiguresCaption";
            // 
            // btnDrawAddLine
            // 
            this.btnDrawAddLine.GroupIndex = 1;
            this.btnDrawAddLine.Hint = "Add line.";
            this.btnDrawAddLine.Id = 160;
            this.btnDrawAddLine.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawAddLine.ImageOptions.Image")));
            this.btnDrawAddLine.Name = "btnDrawAddLine";
            // 
            // btnDrawAddPolyline
            // 
            this.btnDrawAddPolyline.GroupIndex = 1;
            this.btnDrawAddPolyline.Hint = "Add polyline.";
            this.btnDrawAddPolyline.Id = 163;
            this.btnDrawAddPolyline.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawAddPolyline.ImageOptions.Image")));
            this.btnDrawAddPolyline.Name = "btnDrawAddPolyline";
            // 
            // btnDrawAddPolygon
            // 
            this.btnDrawAddPolygon.GroupIndex = 1;
            this.btnDrawAddPolygon.Hint = "Add polygon.";
            this.btnDrawAddPolygon.Id = 164;
            this.btnDrawAddPolygon.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawAddPolygon.ImageOptions.Image")));
            this.btnDrawAddPolygon.Name = "btnDrawAddPolygon";
            // 
            // btnDrawAddRect
            // 
            this.btnDrawAddRect.GroupIndex = 1;
            this.btnDrawAddRect.Hint = "Add rectangle.";
            this.btnDrawAddRect.Id = 165;
            this.btnDrawAddRect.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawAddRect.ImageOptions.Image")));
            this.btnDrawAddRect.Name = "btnDrawAddRect";
            // 
            // btnDrawAddArc
            // 
            this.btnDrawAddArc.GroupIndex = 1;
            this.btnDrawAddArc.Hint = "Add arc.";
            this.btnDrawAddArc.Id = 166;
            this.btnDrawAddArc.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawAddArc.ImageOptions.Image")));
            this.btnDrawAddArc.Name = "btnDrawAddArc";
            // 
            // btnDrawAddChord
            // 
            this.btnDrawAddChord.GroupIndex = 1;
            this.btnDrawAddChord.Hint = "Add chord.";
            this.btnDrawAddChord.Id = 167;
            this.btnDrawAddChord.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawAddChord.ImageOptions.Image")));
            this.btnDrawAddChord.Name = "btnDrawAddChord";
            // 
            // btnDrawAddPie
            // 
            this.btnDrawAddPie.GroupIndex = 1;
            this.btnDrawAddPie.Hint = "Add pie slice.";
            this.btnDrawAddPie.Id = 168;
            this.btnDrawAddPie.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawAddPie.ImageOptions.Image")));
            this.btnDrawAddPie.Name = "btnDrawAddPie";
            // 
            // btnDrawAddCircle
            // 
            this.btnDrawAddCircle.GroupIndex = 1;
            this.btnDrawAddCircle.Hint = "Add circle.";
            this.btnDrawAddCircle.Id = 169;
            this.btnDrawAddCircle.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawAddCircle.ImageOptions.Image")));
            this.btnDrawAddCircle.Name = "btnDrawAddCircle";
            // 
            // btnDrawAddEllipse
            // 
            this.btnDrawAddEllipse.GroupIndex = 1;
            this.btnDrawAddEllipse.Hint = "Add ellipse.";
            this.btnDrawAddEllipse.Id = 170;
            this.btnDrawAddEllipse.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawAddEllipse.ImageOptions.Image")));
            this.btnDrawAddEllipse.Name = "btnDrawAddEllipse";
            // 
            // btnDrawAddShape
            // 
            this.btnDrawAddShape.Hint = "Add shapes.";
            this.btnDrawAddShape.Id = 172;
            this.btnDrawAddShape.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawAddShape.ImageOptions.Image")));
            this.btnDrawAddShape.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawShapesTriangle),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawShapesDiamond),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawShapesPentagon),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawShapesStar),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawShapesHexagon),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawShapesOctagon),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawShapesBezier, true)});
            this.btnDrawAddShape.Name = "btnDrawAddShape";
            // 
            // btnDrawShapesTriangle
            // 
            this.btnDrawShapesTriangle.Caption = "Triangle";
            this.btnDrawShapesTriangle.Id = 217;
            this.btnDrawShapesTriangle.Name = "btnDrawShapesTriangle";
            // 
            // btnDrawShapesDiamond
            // 
            this.btnDrawShapesDiamond.Caption = "Diamond";
            this.btnDrawShapesDiamond.Id = 218;
            this.btnDrawShapesDiamond.Name = "btnDrawShapesDiamond";
            // 
            // btnDrawShapesPentagon
            // 
            this.btnDrawShapesPentagon.Caption = "Pentagon";
            this.btnDrawShapesPentagon.Id = 219;
            this.btnDrawShapesPentagon.Name = "btnDrawShapesPentagon";
            // 
            // btnDrawShapesStar
            // 
            this.btnDrawShapesStar.Caption = "Star";
            this.btnDrawShapesStar.Id = 220;
            this.btnDrawShapesStar.Name = "btnDrawShapesStar";
            // 
            // btnDrawShapesHexagon
            // 
            this.btnDrawShapesHexagon.Caption = "Hexagon";
            this.btnDrawShapesHexagon.Id = 221;
            this.btnDrawShapesHexagon.Name = "btnDrawShapesHexagon";
            // 
            // btnDrawShapesOctagon
            // 
            this.btnDrawShapesOctagon.Caption = "Octagon";
            this.btnDrawShapesOctagon.Id = 222;
            this.btnDrawShapesOctagon.Name = "btnDrawShapesOctagon";
            // 
            // btnDrawShapesBezier
            // 
            this.btnDrawShapesBezier.Caption = "Bezier Curve";
            this.btnDrawShapesBezier.Id = 319;
            this.btnDrawShapesBezier.Name = "btnDrawShapesBezier";
            // 
            // btnDrawGridOptions
            // 
            this.btnDrawGridOptions.Caption = "Grid Options...";
            this.btnDrawGridOptions.Hint = "Set grid options.";
            this.btnDrawGridOptions.Id = 173;
            this.btnDrawGridOptions.Name = "btnDrawGridOptions";
            // 
            // btnProjectViewProperties
            // 
            this.btnProjectViewProperties.Caption = "Properties";
            this.btnProjectViewProperties.Id = 231;
            this.btnProjectViewProperties.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnProjectViewProperties.ImageOptions.Image")));
            this.btnProjectViewProperties.Name = "btnProjectViewProperties";
            // 
            // btnInsertTOC
            // 
            this.btnInsertTOC.Caption = "Insert TOC";
            this.btnInsertTOC.Id = 235;
            this.btnInsertTOC.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnInsertTOC.ImageOptions.Image")));
            this.btnInsertTOC.Name = "btnInsertTOC";
            this.btnInsertTOC.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            // 
            // btnInsertUpdateTOC
            // 
            this.btnInsertUpdateTOC.Caption = "Update TOC";
            this.btnInsertUpdateTOC.Id = 236;
            this.btnInsertUpdateTOC.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnInsertUpdateTOC.ImageOptions.Image")));
            this.btnInsertUpdateTOC.Name = "btnInsertUpdateTOC";
            // 
            // btnInsertTextLevel_Not
            // 
            this.btnInsertTextLevel_Not.Caption = "Do Not Show Selected Text in TOC";
            this.btnInsertTextLevel_Not.Id = 242;
            this.btnInsertTextLevel_Not.Name = "btnInsertTextLevel_Not";
            // 
            // btnInsertTextLevel1
            // 
            this.btnInsertTextLevel1.Caption = "Add Selected Text to Level 1 - TOC";
            this.btnInsertTextLevel1.Id = 243;
            this.btnInsertTextLevel1.Name = "btnInsertTextLevel1";
            // 
            // btnInsertTextLevel2
            // 
            this.btnInsertTextLevel2.Caption = "Add Selected Text to Level 2 - TOC";
            this.btnInsertTextLevel2.Id = 244;
            this.btnInsertTextLevel2.Name = "btnInsertTextLevel2";
            // 
            // btnInsertTextLevel3
            // 
            this.btnInsertTextLevel3.Caption = "Add Selected Text to Level 3 - TOC";
            this.btnInsertTextLevel3.Id = 248;
            this.btnInsertTextLevel3.Name = "btnInsertTextLevel3";
            // 
            // btnInsertTextLevel4
            // 
            this.btnInsertTextLevel4.Caption = "Add Selected Text to Level 4 - TOC";
            this.btnInsertTextLevel4.Id = 249;
            this.btnInsertTextLevel4.Name = "btnInsertTextLevel4";
            // 
            // btnInsertTextLevel5
            // 
            this.btnInsertTextLevel5.Caption = "Add Selected Text to Level 5 - TOC";
            this.btnInsertTextLevel5.Id = 250;
            this.btnInsertTextLevel5.Name = "btnInsertTextLevel5";
            // 
            // btnInsertTextLevel6
            // 
            this.btnInsertTextLevel6.Caption = "Add Selected Text to Level 6 - TOC";
            this.btnInsertTextLevel6.Id = 251;
            this.btnInsertTextLevel6.Name = "btnInsertTextLevel6";
            // 
            // btnInsertTextLevel7
            // 
            this.btnInsertTextLevel7.Caption = "Add Selected Text to Level 7 - TOC";
            this.btnInsertTextLevel7.Id = 252;
            this.btnInsertTextLevel7.Name = "btnInsertTextLevel7";
            // 
            // btnInsertTextLevel8
            // 
            this.btnInsertTextLevel8.Caption = "Add Selected Text to Level 8 - TOC";
            this.btnInsertTextLevel8.Id = 253;
            this.btnInsertTextLevel8.Name = "btnInsertTextLevel8";
            // 
            // btnDataSourceImportFile
            // 
            this.btnDataSourceImportFile.Caption = "From &File";
            this.btnDataSourceImportFile.Id = 446;
            this.btnDataSourceImportFile.Name = "btnDataSourceImportFile";
            // 
            // btnInsertTextLevel9
            // 
            this.btnInsertTextLevel9.Caption = "Add Selected Text to Level 9 - TOC";
            this.btnInsertTextLevel9.Id = 254;
            this.btnInsertTextLevel9.Name = "btnInsertTextLevel9";
            // 
            // btnDataSourceImportTable
            // 
            this.btnDataSourceImportTable.Caption = "From &Database Table";
            this.btnDataSourceImportTable.Id = 447;
            this.btnDataSourceImportTable.Name = "btnDataSourceImportTable";
            // 
            // btnProjectProperties
            // 
            this.btnProjectProperties.Caption = "Project Properties";
            this.btnProjectProperties.Id = 604;
            this.btnProjectProperties.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnProjectProperties.ImageOptions.Image")));
            this.btnProjectProperties.Name = "btnProjectProperties";
            this.btnProjectProperties.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            // 
            // btnCancel
            // 
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnCancel.Location = new System.Drawing.Point(856, 432);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(69, 22);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnOK.Location = new System.Drawing.Point(781, 432);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(69, 22);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // ribbonPageGroup11
            // 
            this.ribbonPageGroup11.Name = "ribbonPageGroup11";
            this.ribbonPageGroup11.Text = "Image";
            // 
            // rpgFormatSearch
            // 
            this.rpgFormatSearch.Name = "rpgFormatSearch";
            // 
            // rpgFormatPage
            // 
            this.rpgFormatPage.Name = "rpgFormatPage";
            this.rpgFormatPage.Text = "Page";
            // 
            // rpgFormatParagraph
            // 
            this.rpgFormatParagraph.Name = "rpgFormatParagraph";
            this.rpgFormatParagraph.Text = "Paragraph";
            // 
            // rpgFormatFont
            // 
            this.rpgFormatFont.Name = "rpgFormatFont";
            this.rpgFormatFont.Text = "Font";
            // 
            // rpFormat
            // 
            this.rpFormat.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgFormatFont,
            this.rpgFormatParagraph,
            this.rpgFormatPage,
            this.rpgFormatSearch,
            this.ribbonPageGroup11});
            this.rpFormat.Name = "rpFormat";
            this.rpFormat.Text = "FORMAT";
            // 
            // mnuLineEndLeft
            // 
            this.mnuLineEndLeft.ItemLinks.Add(this.btnDrawLeftEndNone);
            this.mnuLineEndLeft.ItemLinks.Add(this.btnDrawLeftEndLineEnd);
            this.mnuLineEndLeft.ItemLinks.Add(this.btnDrawLeftEndArrow);
            this.mnuLineEndLeft.ItemLinks.Add(this.btnDrawLeftEndArrowLineEnd);
            this.mnuLineEndLeft.ItemLinks.Add(this.btnDrawLeftEndEllipse);
            this.mnuLineEndLeft.ItemLinks.Add(this.btnDrawLeftEndDiamond);
            this.mnuLineEndLeft.ItemLinks.Add(this.btnDrawLeftEndOctagon);
            this.mnuLineEndLeft.ItemLinks.Add(this.btnDrawLeftEndRectangle);
            this.mnuLineEndLeft.ItemLinks.Add(this.btnDrawLeftEndOpenArrow);
            this.mnuLineEndLeft.ItemLinks.Add(this.btnDrawLeftEndStealthArrow);
            this.mnuLineEndLeft.ItemLinks.Add(this.btnDrawLeftEndCross);
            this.mnuLineEndLeft.Name = "mnuLineEndLeft";
            this.mnuLineEndLeft.Ribbon = this.rcMain;
            // 
            // btnDrawLeftEndNone
            // 
            this.btnDrawLeftEndNone.Caption = "None";
            this.btnDrawLeftEndNone.Id = 187;
            this.btnDrawLeftEndNone.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawLeftEndNone.ImageOptions.Image")));
            this.btnDrawLeftEndNone.Name = "btnDrawLeftEndNone";
            // 
            // btnDrawLeftEndLineEnd
            // 
            this.btnDrawLeftEndLineEnd.Caption = "Line End";
            this.btnDrawLeftEndLineEnd.Id = 188;
            this.btnDrawLeftEndLineEnd.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawLeftEndLineEnd.ImageOptions.Image")));
            this.btnDrawLeftEndLineEnd.Name = "btnDrawLeftEndLineEnd";
            // 
            // btnDrawLeftEndArrow
            // 
            this.btnDrawLeftEndArrow.Caption = "Arrow";
            this.btnDrawLeftEndArrow.Id = 189;
            this.btnDrawLeftEndArrow.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawLeftEndArrow.ImageOptions.Image")));
            this.btnDrawLeftEndArrow.Name = "btnDrawLeftEndArrow";
            // 
            // btnDrawLeftEndArrowLineEnd
            // 
            this.btnDrawLeftEndArrowLineEnd.Caption = "Arrow-Line End";
            this.btnDrawLeftEndArrowLineEnd.Id = 190;
            this.btnDrawLeftEndArrowLineEnd.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawLeftEndArrowLineEnd.ImageOptions.Image")));
            this.btnDrawLeftEndArrowLineEnd.Name = "btnDrawLeftEndArrowLineEnd";
            // 
            // btnDrawLeftEndEllipse
            // 
            this.btnDrawLeftEndEllipse.Caption = "Ellipse";
            this.btnDrawLeftEndEllipse.Id = 191;
            this.btnDrawLeftEndEllipse.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawLeftEndEllipse.ImageOptions.Image")));
            this.btnDrawLeftEndEllipse.Name = "btnDrawLeftEndEllipse";
            // 
            // btnDrawLeftEndDiamond
            // 
            this.btnDrawLeftEndDiamond.Caption = "Diamond";
            this.btnDrawLeftEndDiamond.Id = 192;
            this.btnDrawLeftEndDiamond.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawLeftEndDiamond.ImageOptions.Image")));
            this.btnDrawLeftEndDiamond.Name = "btnDrawLeftEndDiamond";
            // 
            // btnDrawLeftEndOctagon
            // 
            this.btnDrawLeftEndOctagon.Caption = "Octagon";
            this.btnDrawLeftEndOctagon.Id = 193;
            this.btnDrawLeftEndOctagon.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawLeftEndOctagon.ImageOptions.Image")));
            this.btnDrawLeftEndOctagon.Name = "btnDrawLeftEndOctagon";
            // 
            // btnDrawLeftEndRectangle
            // 
            this.btnDrawLeftEndRectangle.Caption = "Rectangle";
            this.btnDrawLeftEndRectangle.Id = 194;
            this.btnDrawLeftEndRectangle.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawLeftEndRectangle.ImageOptions.Image")));
            this.btnDrawLeftEndRectangle.Name = "btnDrawLeftEndRectangle";
            // 
            // btnDrawLeftEndOpenArrow
            // 
            this.btnDrawLeftEndOpenArrow.Caption = "Open Arrow";
            this.btnDrawLeftEndOpenArrow.Id = 195;
            this.btnDrawLeftEndOpenArrow.Name = "btnDrawLeftEndOpenArrow";
            // 
            // btnDrawLeftEndStealthArrow
            // 
            this.btnDrawLeftEndStealthArrow.Caption = "Stealth Arrow";
            this.btnDrawLeftEndStealthArrow.Id = 196;
            this.btnDrawLeftEndStealthArrow.Name = "btnDrawLeftEndStealthArrow";
            // 
            // btnDrawLeftEndCross
            // 
            this.btnDrawLeftEndCross.Caption = "Cross";
            this.btnDrawLeftEndCross.Id = 197;
            this.btnDrawLeftEndCross.Name = "btnDrawLeftEndCross";
            // 
            // rcMain
            // 
            this.rcMain.ApplicationButtonDropDownControl = this.backstageViewControl2;
            this.rcMain.ExpandCollapseItem.Id = 0;
            this.rcMain.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.rcMain.ExpandCollapseItem,
            this.rcMain.SearchEditItem,
            this.btnProjectOpen,
            this.btnProjectSave,
            this.btnFormatFontBold,
            this.btnFormatFontItalic,
            this.btnFormatFontUnderline,
            this.btnFormatFontDoubleUnderline,
            this.btnFormatFontSizeUp,
            this.btnFormatFontSizeDown,
            this.btnFormatFontStrickethrough,
            this.btnFormatFontDoubleStrikethrough,
            this.btnFormatFontSuperscript,
            this.btnFormatFontSubscript,
            this.btnFormatFontColor,
            this.btnFormatFontHighlightColor,
            this.btnParagraphBullet,
            this.btnParagraphListNumber,
            this.btnParagraphListNumberIndent,
            this.btnParagraphIncreaseIndent,
            this.btnParagraphDecreaseIndent,
            this.btnParagraphWhiteSpace,
            this.btnParagraphAlignLeft,
            this.btnParagraphAlignRight,
            this.btnParagraphAlignCenter,
            this.btnParagraphAlignJustify,
            this.btnParagraphSpacing,
            this.btnParagraphShading,
            this.btnFilePDF,
            this.btnFilePrint,
            this.btnFilePrintPreview,
            this.btnInsertHeader,
            this.btnInsertFooter,
            this.btnInsertPageNumber,
            this.btnInsertPageCount,
            this.btnInsertCloseHeader,
            this.btnInsertToggleHeader,
            this.btnFormatLineEndLeft,
            this.btnDrawLineColor,
            this.btnDrawFillColor,
            this.btnDrawPattern,
            this.btnDrawLineStyle,
            this.btnDrawLineWeight,
            this.barButtonGroup3,
            this.btnDrawLineEndLeft,
            this.btnDrawLineEndRight,
            this.barButtonGroup4,
            this.btnDrawLineEndLeftUp,
            this.btnDrawLineEndLeftDown,
            this.barButtonGroup5,
            this.btnDrawArrangeRotateLeft,
            this.btnDrawArrangeRotateRight,
            this.barButtonGroup6,
            this.btnDrawArrangeFlipVert,
            this.btnDrawArrangeFlipHorz,
            this.barButtonGroup7,
            this.btnDrawArrangeGroup,
            this.btnDrawArrangeUngroup,
            this.barButtonGroup8,
            this.btnDrawArrangeFront,
            this.btnDrawArrangeBack,
            this.btnDrawArrangeAlign,
            this.btnDrawArrangeSize,
            this.btnDrawArrangeTile,
            this.btnDrawAlignLeft,
            this.btnDrawAlignCenter,
            this.btnDrawAlignRight,
            this.btnDrawAlignTop,
            this.btnDrawAlignMiddle,
            this.btnDrawAlignBottoms,
            this.btnDrawAlignGrid,
            this.btnDrawSizeWidth,
            this.btnDrawSizeHeight,
            this.btnDrawSizeBoth,
            this.btnDrawTileLeft,
            this.btnDrawTileRight,
            this.btnDrawTileTop,
            this.btnDrawTileBottom,
            this.btnDrawGrid,
            this.btnDrawSnapToGrid,
            this.btnDrawAddText,
            this.btnDrawAddLine,
            this.btnDrawAddArrowLine,
            this.btnDrawAddPolyline,
            this.btnDrawAddPolygon,
            this.btnDrawAddRect,
            this.btnDrawAddArc,
            this.btnDrawAddChord,
            this.btnDrawAddPie,
            this.btnDrawAddCircle,
            this.btnDrawAddEllipse,
            this.btnDrawAddShape,
            this.btnDrawGridOptions,
            this.btnDrawLineStyleSolid,
            this.btnDrawLineStyleDash,
            this.btnDrawLineStyleDot,
            this.btnDrawLineStyleDashDot,
            this.btnDrawLineStyleDashDotDot,
            this.btnDrawLineStyleNone,
            this.btnLineWeight1,
            this.btnLineWeight2,
            this.btnLineWeight3,
            this.btnLineWeight4,
            this.btnLineWeight5,
            this.btnLineWeight6,
            this.btnLineWeight,
            this.btnDrawLeftEndNone,
            this.btnDrawLeftEndLineEnd,
            this.btnDrawLeftEndArrow,
            this.btnDrawLeftEndArrowLineEnd,
            this.btnDrawLeftEndEllipse,
            this.btnDrawLeftEndDiamond,
            this.btnDrawLeftEndOctagon,
            this.btnDrawLeftEndRectangle,
            this.btnDrawLeftEndOpenArrow,
            this.btnDrawLeftEndStealthArrow,
            this.btnDrawLeftEndCross,
            this.btnDrawRightEndNone,
            this.btnDrawRightEndLineEnd,
            this.btnDrawRightEndArrow,
            this.btnDrawRightEndArrowLine,
            this.btnDrawRightEndEllipse,
            this.btnDrawRightEndDiamond,
            this.btnDrawRightEndOctagon,
            this.btnDrawRightEndRectangle,
            this.btnDrawRightEndOpenArrow,
            this.btnDrawRightEndStealthArrow,
            this.btnDrawRightEndCross,
            this.btnDrawFillNone,
            this.btnDrawFillSolid,
            this.btnDrawFillHorizontal,
            this.btnDrawFillVertical,
            this.btnDrawFillForwardDiag,
            this.btnDrawFillBackwardDiag,
            this.btnDrawFillDiagCrossHatch,
            this.btnDrawFillCrossHatch,
            this.btnDrawShapesTriangle,
            this.btnDrawShapesDiamond,
            this.btnDrawShapesPentagon,
            this.btnDrawShapesStar,
            this.btnDrawShapesHexagon,
            this.btnDrawShapesOctagon,
            this.btnProjectViewProperties,
            this.btnInsertTOC,
            this.btnInsertUpdateTOC,
            this.btnInsertTextLevel_Not,
            this.btnInsertTextLevel1,
            this.btnInsertTextLevel2,
            this.btnInsertTextLevel3,
            this.btnInsertTextLevel4,
            this.btnInsertTextLevel5,
            this.btnInsertTextLevel6,
            this.btnInsertTextLevel7,
            this.btnInsertTextLevel8,
            this.btnInsertTextLevel9,
            this.btnInsertFiguresCaption,
            this.btnInsertTablesCaption,
            this.btnInsertEquationsCaption,
            this.btnInsertTOF,
            this.btnInsertTOT,
            this.btnInsertTOE,
            this.btnFormatOriPortrait,
            this.btnFormatOriLandscape,
            this.btnFormatPageColumnsOne,
            this.btnFormatPageColumnsTwo,
            this.btnFormatPageColumnsThree,
            this.btnFormatPageColumnsMore,
            this.btnFormatNumbering,
            this.btnDrawShapesBezier,
            this.btnDrawSelect,
            this.btnDrawRotate,
            this.btnDrawLineEndRightUp,
            this.btnDrawLineEndRightDown,
            this.btnProjectViewFields,
            this.btnProjectViewImages,
            this.btnViewShowFieldHighlight,
            this.btnViewShowFieldNames,
            this.btnProjectViewBrowser,
            this.btnTableSelectCell,
            this.btnTableSelectColumn,
            this.btnTableSelectRow,
            this.btnTableSelectTable,
            this.btnEditCut,
            this.btnEditPaste,
            this.btnEditDelete,
            this.btnEditZoomOut,
            this.btnEditZoomIn,
            this.btnUndo,
            this.btnEditZoomAll,
            this.btnDataSourceImportFile,
            this.btnDataSourceImportTable,
            this.btnDataSourceImportXLS,
            this.btnDataSourceImportAddFile,
            this.btnDataSourceImportAddTable,
            this.btnDataSourceImportAddXLS,
            this.btnDrawInsertTable,
            this.btnDrawInsertChart,
            this.btnDrawAddImage,
            this.btnFileNewProject,
            this.btnFormatAlignTop,
            this.btnFormatAlignMiddle,
            this.btnFormatAlignBottom,
            this.barButtonItem4,
            this.btnFont,
            this.btnPageSetup,
            this.btnProjectProperties,
            this.btnEditImage,
            this.barStaticItem1,
            this.barEditItem1,
            this.barEditItem2,
            this.barEditItem3,
            this.btnUpdate,
            this.barButtonGroup1,
            this.chkAdv,
            this.btnMacroManager,
            this.btnAddDataSource,
            this.btnDatasourceEditor});
            this.rcMain.Location = new System.Drawing.Point(0, 0);
            this.rcMain.MaxItemId = 616;
            this.rcMain.Name = "rcMain";
            this.rcMain.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.rpProject});
            this.rcMain.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.txtCaption,
            this.repositoryItemRichTextEdit1,
            this.txtDescription});
            this.rcMain.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.rcMain.ShowToolbarCustomizeItem = false;
            this.rcMain.Size = new System.Drawing.Size(928, 115);
            this.rcMain.Toolbar.ShowCustomizeItem = false;
            this.rcMain.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            this.rcMain.TransparentEditorsMode = DevExpress.Utils.DefaultBoolean.True;
            // 
            // backstageViewControl2
            // 
            this.backstageViewControl2.Controls.Add(this.backstageViewClientControl2);
            this.backstageViewControl2.Items.Add(this.backstageViewTabItem2);
            this.backstageViewControl2.Location = new System.Drawing.Point(70, 210);
            this.backstageViewControl2.Name = "backstageViewControl2";
            this.backstageViewControl2.OwnerControl = this.rcMain;
            this.backstageViewControl2.Size = new System.Drawing.Size(480, 150);
            this.backstageViewControl2.TabIndex = 53;
            this.backstageViewControl2.VisibleInDesignTime = true;
            // 
            // backstageViewClientControl2
            // 
            this.backstageViewClientControl2.Location = new System.Drawing.Point(202, 62);
            this.backstageViewClientControl2.Name = "backstageViewClientControl2";
            this.backstageViewClientControl2.Size = new System.Drawing.Size(278, 88);
            this.backstageViewClientControl2.TabIndex = 0;
            // 
            // backstageViewTabItem2
            // 
            this.backstageViewTabItem2.Caption = "backstageViewTabItem2";
            this.backstageViewTabItem2.ContentControl = this.backstageViewClientControl2;
            this.backstageViewTabItem2.Name = "backstageViewTabItem2";
            // 
            // btnProjectOpen
            // 
            this.btnProjectOpen.Caption = "Open";
            this.btnProjectOpen.Id = 20;
            this.btnProjectOpen.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnProjectOpen.ImageOptions.Image")));
            this.btnProjectOpen.Name = "btnProjectOpen";
            this.btnProjectOpen.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnProjectOpen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnProjectOpen_ItemClick);
            // 
            // btnProjectSave
            // 
            this.btnProjectSave.Caption = "&Save";
            this.btnProjectSave.Id = 26;
            this.btnProjectSave.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnProjectSave.ImageOptions.Image")));
            this.btnProjectSave.Name = "btnProjectSave";
            this.btnProjectSave.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnProjectSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnProjectSave_ItemClick);
            // 
            // btnFormatFontBold
            // 
            this.btnFormatFontBold.GroupIndex = 1;
            this.btnFormatFontBold.Hint = "Bold";
            this.btnFormatFontBold.Id = 48;
            this.btnFormatFontBold.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnFormatFontBold.ImageOptions.Image")));
            this.btnFormatFontBold.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnFormatFontBold.ImageOptions.LargeImage")));
            this.btnFormatFontBold.Name = "btnFormatFontBold";
            // 
            // btnFormatFontItalic
            // 
            this.btnFormatFontItalic.Hint = "Italic";
            this.btnFormatFontItalic.Id = 49;
            this.btnFormatFontItalic.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnFormatFontItalic.ImageOptions.Image")));
            this.btnFormatFontItalic.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnFormatFontItalic.ImageOptions.LargeImage")));
            this.btnFormatFontItalic.Name = "btnFormatFontItalic";
            // 
            // btnFormatFontUnderline
            // 
            this.btnFormatFontUnderline.Hint = "Underline";
            this.btnFormatFontUnderline.Id = 51;
            this.btnFormatFontUnderline.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnFormatFontUnderline.ImageOptions.Image")));
            this.btnFormatFontUnderline.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnFormatFontUnderline.ImageOptions.LargeImage")));
            this.btnFormatFontUnderline.Name = "btnFormatFontUnderline";
            // 
            // btnFormatFontDoubleUnderline
            // 
            this.btnFormatFontDoubleUnderline.Hint = "Double Underline";
            this.btnFormatFontDoubleUnderline.Id = 52;
            this.btnFormatFontDoubleUnderline.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnFormatFontDoubleUnderline.ImageOptions.Image")));
            this.btnFormatFontDoubleUnderline.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnFormatFontDoubleUnderline.ImageOptions.LargeImage")));
            this.btnFormatFontDoubleUnderline.Name = "btnFormatFontDoubleUnderline";
            // 
            // btnFormatFontSizeUp
            // 
            this.btnFormatFontSizeUp.Caption = "Increase Font Size";
            this.btnFormatFontSizeUp.Hint = "Increase Font Size";
            this.btnFormatFontSizeUp.Id = 54;
            this.btnFormatFontSizeUp.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnFormatFontSizeUp.ImageOptions.Image")));
            this.btnFormatFontSizeUp.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnFormatFontSizeUp.ImageOptions.LargeImage")));
            this.btnFormatFontSizeUp.Name = "btnFormatFontSizeUp";
            // 
            // btnFormatFontSizeDown
            // 
            this.btnFormatFontSizeDown.Caption = "Decrease Font Size";
            this.btnFormatFontSizeDown.Hint = "Decrease Font Size";
            this.btnFormatFontSizeDown.Id = 55;
            this.btnFormatFontSizeDown.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnFormatFontSizeDown.ImageOptions.Image")));
            this.btnFormatFontSizeDown.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnFormatFontSizeDown.ImageOptions.LargeImage")));
            this.btnFormatFontSizeDown.Name = "btnFormatFontSizeDown";
            // 
            // btnFormatFontStrickethrough
            // 
            this.btnFormatFontStrickethrough.Hint = "Strike Through";
            this.btnFormatFontStrickethrough.Id = 56;
            this.btnFormatFontStrickethrough.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnFormatFontStrickethrough.ImageOptions.Image")));
            this.btnFormatFontStrickethrough.Name = "btnFormatFontStrickethrough";
            // 
            // btnFormatFontDoubleStrikethrough
            // 
            this.btnFormatFontDoubleStrikethrough.Hint = "Double Strike Through";
            this.btnFormatFontDoubleStrikethrough.Id = 57;
            this.btnFormatFontDoubleStrikethrough.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnFormatFontDoubleStrikethrough.ImageOptions.Image")));
            this.btnFormatFontDoubleStrikethrough.Name = "btnFormatFontDoubleStrikethrough";
            // 
            // btnFormatFontSuperscript
            // 
            this.btnFormatFontSuperscript.Hint = "Superscript";
            this.btnFormatFontSuperscript.Id = 58;
            this.btnFormatFontSuperscript.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnFormatFontSuperscript.ImageOptions.Image")));
            this.btnFormatFontSuperscript.Name = "btnFormatFontSuperscript";
            // 
            // btnFormatFontSubscript
            // 
            this.btnFormatFontSubscript.Hint = "Subscript";
            this.btnFormatFontSubscript.Id = 59;
            this.btnFormatFontSubscript.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnFormatFontSubscript.ImageOptions.Image")));
            this.btnFormatFontSubscript.Name = "btnFormatFontSubscript";
            // 
            // btnFormatFontColor
            // 
            this.btnFormatFontColor.ActAsDropDown = true;
            this.btnFormatFontColor.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.btnFormatFontColor.Hint = "Font Color";
            this.btnFormatFontColor.Id = 60;
            this.btnFormatFontColor.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnFormatFontColor.ImageOptions.Image")));
            this.btnFormatFontColor.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnFormatFontColor.ImageOptions.LargeImage")));
            this.btnFormatFontColor.Name = "btnFormatFontColor";
            // 
            // btnFormatFontHighlightColor
            // 
            this.btnFormatFontHighlightColor.ActAsDropDown = true;
            this.btnFormatFontHighlightColor.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.btnFormatFontHighlightColor.Hint = "Text Highlight Color";
            this.btnFormatFontHighlightColor.Id = 63;
            this.btnFormatFontHighlightColor.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnFormatFontHighlightColor.ImageOptions.Image")));
            this.btnFormatFontHighlightColor.Name = "btnFormatFontHighlightColor";
            // 
            // btnParagraphBullet
            // 
            this.btnParagraphBullet.Id = 65;
            this.btnParagraphBullet.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnParagraphBullet.ImageOptions.Image")));
            this.btnParagraphBullet.Name = "btnParagraphBullet";
            // 
            // btnParagraphListNumber
            // 
            this.btnParagraphListNumber.Id = 66;
            this.btnParagraphListNumber.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnParagraphListNumber.ImageOptions.Image")));
            this.btnParagraphListNumber.Name = "btnParagraphListNumber";
            // 
            // btnParagraphListNumberIndent
            // 
            this.btnParagraphListNumberIndent.Id = 67;
            this.btnParagraphListNumberIndent.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnParagraphListNumberIndent.ImageOptions.Image")));
            this.btnParagraphListNumberIndent.Name = "btnParagraphListNumberIndent";
            // 
            // btnParagraphIncreaseIndent
            // 
            this.btnParagraphIncreaseIndent.Id = 69;
            this.btnParagraphIncreaseIndent.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnParagraphIncreaseIndent.ImageOptions.Image")));
            this.btnParagraphIncreaseIndent.Name = "btnParagraphIncreaseIndent";
            // 
            // btnParagraphDecreaseIndent
            // 
            this.btnParagraphDecreaseIndent.Id = 70;
            this.btnParagraphDecreaseIndent.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnParagraphDecreaseIndent.ImageOptions.Image")));
            this.btnParagraphDecreaseIndent.Name = "btnParagraphDecreaseIndent";
            // 
            // btnParagraphWhiteSpace
            // 
            this.btnParagraphWhiteSpace.Id = 71;
            this.btnParagraphWhiteSpace.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnParagraphWhiteSpace.ImageOptions.Image")));
            this.btnParagraphWhiteSpace.Name = "btnParagraphWhiteSpace";
            // 
            // btnParagraphAlignLeft
            // 
            this.btnParagraphAlignLeft.Hint = "Align Left";
            this.btnParagraphAlignLeft.Id = 73;
            this.btnParagraphAlignLeft.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnParagraphAlignLeft.ImageOptions.Image")));
            this.btnParagraphAlignLeft.Name = "btnParagraphAlignLeft";
            // 
            // btnParagraphAlignRight
            // 
            this.btnParagraphAlignRight.Hint = "Align Right";
            this.btnParagraphAlignRight.Id = 74;
            this.btnParagraphAlignRight.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnParagraphAlignRight.ImageOptions.Image")));
            this.btnParagraphAlignRight.Name = "btnParagraphAlignRight";
            // 
            // btnParagraphAlignCenter
            // 
            this.btnParagraphAlignCenter.Hint = "Align Center";
            this.btnParagraphAlignCenter.Id = 75;
            this.btnParagraphAlignCenter.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnParagraphAlignCenter.ImageOptions.Image")));
            this.btnParagraphAlignCenter.Name = "btnParagraphAlignCenter";
            // 
            // btnParagraphAlignJustify
            // 
            this.btnParagraphAlignJustify.Hint = "Justify Text";
            this.btnParagraphAlignJustify.Id = 76;
            this.btnParagraphAlignJustify.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnParagraphAlignJustify.ImageOptions.Image")));
            this.btnParagraphAlignJustify.Name = "btnParagraphAlignJustify";
            // 
            // btnParagraphSpacing
            // 
            this.btnParagraphSpacing.Id = 78;
            this.btnParagraphSpacing.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnParagraphSpacing.ImageOptions.Image")));
            this.btnParagraphSpacing.Name = "btnParagraphSpacing";
            // 
            // btnParagraphShading
            // 
            this.btnParagraphShading.ActAsDropDown = true;
            this.btnParagraphShading.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.btnParagraphShading.Hint = "Shading";
            this.btnParagraphShading.Id = 79;
            this.btnParagraphShading.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnParagraphShading.ImageOptions.Image")));
            this.btnParagraphShading.Name = "btnParagraphShading";
            // 
            // btnFilePDF
            // 
            this.btnFilePDF.Caption = "Create PDF";
            this.btnFilePDF.Hint = "Create PDF Report";
            this.btnFilePDF.Id = 80;
            this.btnFilePDF.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnFilePDF.ImageOptions.Image")));
            this.btnFilePDF.Name = "btnFilePDF";
            this.btnFilePDF.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnFilePDF.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnFilePDF_ItemClick);
            // 
            // btnFilePrint
            // 
            this.btnFilePrint.Caption = "Print";
            this.btnFilePrint.Id = 81;
            this.btnFilePrint.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnFilePrint.ImageOptions.Image")));
            this.btnFilePrint.Name = "btnFilePrint";
            this.btnFilePrint.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnFilePrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnFilePrint_ItemClick);
            // 
            // btnFilePrintPreview
            // 
            this.btnFilePrintPreview.Caption = "Preview";
            this.btnFilePrintPreview.Id = 82;
            this.btnFilePrintPreview.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnFilePrintPreview.ImageOptions.Image")));
            this.btnFilePrintPreview.Name = "btnFilePrintPreview";
            this.btnFilePrintPreview.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnFilePrintPreview.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnFilePrintPreview_ItemClick);
            // 
            // btnInsertHeader
            // 
            this.btnInsertHeader.Caption = "Header";
            this.btnInsertHeader.Id = 88;
            this.btnInsertHeader.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnInsertHeader.ImageOptions.Image")));
            this.btnInsertHeader.Name = "btnInsertHeader";
            // 
            // btnInsertFooter
            // 
            this.btnInsertFooter.Caption = "Footer";
            this.btnInsertFooter.Id = 89;
            this.btnInsertFooter.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnInsertFooter.ImageOptions.Image")));
            this.btnInsertFooter.Name = "btnInsertFooter";
            // 
            // btnInsertPageNumber
            // 
            this.btnInsertPageNumber.Caption = "Page Number";
            this.btnInsertPageNumber.Id = 90;
            this.btnInsertPageNumber.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnInsertPageNumber.ImageOptions.Image")));
            this.btnInsertPageNumber.Name = "btnInsertPageNumber";
            // 
            // btnInsertPageCount
            // 
            this.btnInsertPageCount.Caption = "Page Count";
            this.btnInsertPageCount.Id = 91;
            this.btnInsertPageCount.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnInsertPageCount.ImageOptions.Image")));
            this.btnInsertPageCount.Name = "btnInsertPageCount";
            // 
            // btnInsertCloseHeader
            // 
            this.btnInsertCloseHeader.Caption = "Close Header/Footer";
            this.btnInsertCloseHeader.Id = 96;
            this.btnInsertCloseHeader.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnInsertCloseHeader.ImageOptions.Image")));
            this.btnInsertCloseHeader.Name = "btnInsertCloseHeader";
            // 
            // btnInsertToggleHeader
            // 
            this.btnInsertToggleHeader.Caption = "Different First Page";
            this.btnInsertToggleHeader.Id = 97;
            this.btnInsertToggleHeader.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnInsertToggleHeader.ImageOptions.Image")));
            this.btnInsertToggleHeader.Name = "btnInsertToggleHeader";
            // 
            // btnFormatLineEndLeft
            // 
            this.btnFormatLineEndLeft.Caption = "Left Line End";
            this.btnFormatLineEndLeft.Id = 99;
            this.btnFormatLineEndLeft.Name = "btnFormatLineEndLeft";
            // 
            // btnDrawLineColor
            // 
            this.btnDrawLineColor.ActAsDropDown = true;
            this.btnDrawLineColor.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.btnDrawLineColor.Caption = "Line Color";
            this.btnDrawLineColor.Id = 102;
            this.btnDrawLineColor.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawLineColor.ImageOptions.Image")));
            this.btnDrawLineColor.Name = "btnDrawLineColor";
            // 
            // btnDrawFillColor
            // 
            this.btnDrawFillColor.ActAsDropDown = true;
            this.btnDrawFillColor.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.btnDrawFillColor.Caption = "Fill Color";
            this.btnDrawFillColor.Id = 103;
            this.btnDrawFillColor.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawFillColor.ImageOptions.Image")));
            this.btnDrawFillColor.Name = "btnDrawFillColor";
            // 
            // btnDrawPattern
            // 
            this.btnDrawPattern.ActAsDropDown = true;
            this.btnDrawPattern.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.btnDrawPattern.Caption = "Pattern";
            this.btnDrawPattern.DropDownControl = this.mnuFillPatterns;
            this.btnDrawPattern.Id = 104;
            this.btnDrawPattern.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawPattern.ImageOptions.Image")));
            this.btnDrawPattern.Name = "btnDrawPattern";
            // 
            // mnuFillPatterns
            // 
            this.mnuFillPatterns.ItemLinks.Add(this.btnDrawFillNone);
            this.mnuFillPatterns.ItemLinks.Add(this.btnDrawFillSolid);
            this.mnuFillPatterns.ItemLinks.Add(this.btnDrawFillHorizontal);
            this.mnuFillPatterns.ItemLinks.Add(this.btnDrawFillVertical);
            this.mnuFillPatterns.ItemLinks.Add(this.btnDrawFillForwardDiag);
            this.mnuFillPatterns.ItemLinks.Add(this.btnDrawFillBackwardDiag);
            this.mnuFillPatterns.ItemLinks.Add(this.btnDrawFillDiagCrossHatch);
            this.mnuFillPatterns.ItemLinks.Add(this.btnDrawFillCrossHatch);
            this.mnuFillPatterns.Name = "mnuFillPatterns";
            this.mnuFillPatterns.Ribbon = this.rcMain;
            // 
            // btnDrawFillNone
            // 
            this.btnDrawFillNone.Caption = "No Fill";
            this.btnDrawFillNone.Id = 209;
            this.btnDrawFillNone.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawFillNone.ImageOptions.Image")));
            this.btnDrawFillNone.Name = "btnDrawFillNone";
            // 
            // btnDrawFillSolid
            // 
            this.btnDrawFillSolid.Caption = "Solid";
            this.btnDrawFillSolid.Id = 210;
            this.btnDrawFillSolid.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawFillSolid.ImageOptions.Image")));
            this.btnDrawFillSolid.Name = "btnDrawFillSolid";
            // 
            // btnDrawFillHorizontal
            // 
            this.btnDrawFillHorizontal.Caption = "Horizontal";
            this.btnDrawFillHorizontal.Id = 211;
            this.btnDrawFillHorizontal.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawFillHorizontal.ImageOptions.Image")));
            this.btnDrawFillHorizontal.Name = "btnDrawFillHorizontal";
            // 
            // btnDrawFillVertical
            // 
            this.btnDrawFillVertical.Caption = "Vertical";
            this.btnDrawFillVertical.Id = 212;
            this.btnDrawFillVertical.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawFillVertical.ImageOptions.Image")));
            this.btnDrawFillVertical.Name = "btnDrawFillVertical";
            // 
            // btnDrawFillForwardDiag
            // 
            this.btnDrawFillForwardDiag.Caption = "Forward Diagonal";
            this.btnDrawFillForwardDiag.Id = 213;
            this.btnDrawFillForwardDiag.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawFillForwardDiag.ImageOptions.Image")));
            this.btnDrawFillForwardDiag.Name = "btnDrawFillForwardDiag";
            // 
            // btnDrawFillBackwardDiag
            // 
            this.btnDrawFillBackwardDiag.Caption = "Backward Diagonal";
            this.btnDrawFillBackwardDiag.Id = 214;
            this.btnDrawFillBackwardDiag.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawFillBackwardDiag.ImageOptions.Image")));
            this.btnDrawFillBackwardDiag.Name = "btnDrawFillBackwardDiag";
            // 
            // btnDrawFillDiagCrossHatch
            // 
            this.btnDrawFillDiagCrossHatch.Caption = "Diagonal Cross Hatch";
            this.btnDrawFillDiagCrossHatch.Id = 215;
            this.btnDrawFillDiagCrossHatch.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawFillDiagCrossHatch.ImageOptions.Image")));
            this.btnDrawFillDiagCrossHatch.Name = "btnDrawFillDiagCrossHatch";
            // 
            // btnDrawFillCrossHatch
            // 
            this.btnDrawFillCrossHatch.Caption = "Cross Hatch";
            this.btnDrawFillCrossHatch.Id = 216;
            this.btnDrawFillCrossHatch.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawFillCrossHatch.ImageOptions.Image")));
            this.btnDrawFillCrossHatch.Name = "btnDrawFillCrossHatch";
            // 
            // btnDrawLineStyle
            // 
            this.btnDrawLineStyle.Caption = "Line Style";
            this.btnDrawLineStyle.Id = 105;
            this.btnDrawLineStyle.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawLineStyle.ImageOptions.Image")));
            this.btnDrawLineStyle.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawLineStyleSolid),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawLineStyleDash),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawLineStyleDot),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawLineStyleDashDot),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawLineStyleDashDotDot),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawLineStyleNone)});
            this.btnDrawLineStyle.Name = "btnDrawLineStyle";
            // 
            // btnDrawLineStyleSolid
            // 
            this.btnDrawLineStyleSolid.Caption = "Solid";
            this.btnDrawLineStyleSolid.Id = 174;
            this.btnDrawLineStyleSolid.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawLineStyleSolid.ImageOptions.Image")));
            this.btnDrawLineStyleSolid.Name = "btnDrawLineStyleSolid";
            this.btnDrawLineStyleSolid.Tag = "1";
            // 
            // btnDrawLineStyleDash
            // 
            this.btnDrawLineStyleDash.Caption = "Dash";
            this.btnDrawLineStyleDash.Id = 175;
            this.btnDrawLineStyleDash.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawLineStyleDash.ImageOptions.Image")));
            this.btnDrawLineStyleDash.Name = "btnDrawLineStyleDash";
            this.btnDrawLineStyleDash.Tag = "2";
            // 
            // btnDrawLineStyleDot
            // 
            this.btnDrawLineStyleDot.Caption = "Dot";
            this.btnDrawLineStyleDot.Id = 176;
            this.btnDrawLineStyleDot.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawLineStyleDot.ImageOptions.Image")));
            this.btnDrawLineStyleDot.Name = "btnDrawLineStyleDot";
            this.btnDrawLineStyleDot.Tag = "3";
            // 
            // btnDrawLineStyleDashDot
            // 
            this.btnDrawLineStyleDashDot.Caption = "Dash - Dot";
            this.btnDrawLineStyleDashDot.Id = 177;
            this.btnDrawLineStyleDashDot.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawLineStyleDashDot.ImageOptions.Image")));
            this.btnDrawLineStyleDashDot.Name = "btnDrawLineStyleDashDot";
            this.btnDrawLineStyleDashDot.Tag = "4";
            // 
            // btnDrawLineStyleDashDotDot
            // 
            this.btnDrawLineStyleDashDotDot.Caption = "Dash - Dot - Dot";
            this.btnDrawLineStyleDashDotDot.Id = 178;
            this.btnDrawLineStyleDashDotDot.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawLineStyleDashDotDot.ImageOptions.Image")));
            this.btnDrawLineStyleDashDotDot.Name = "btnDrawLineStyleDashDotDot";
            this.btnDrawLineStyleDashDotDot.Tag = "5";
            // 
            // btnDrawLineStyleNone
            // 
            this.btnDrawLineStyleNone.Caption = "None";
            this.btnDrawLineStyleNone.Id = 179;
            this.btnDrawLineStyleNone.Name = "btnDrawLineStyleNone";
            this.btnDrawLineStyleNone.Tag = "0";
            // 
            // btnDrawLineWeight
            // 
            this.btnDrawLineWeight.Caption = "Weight";
            this.btnDrawLineWeight.Id = 106;
            this.btnDrawLineWeight.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawLineWeight.ImageOptions.Image")));
            this.btnDrawLineWeight.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnLineWeight1),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnLineWeight2),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnLineWeight3),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnLineWeight4),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnLineWeight5),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnLineWeight6),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnLineWeight)});
            this.btnDrawLineWeight.Name = "btnDrawLineWeight";
            // 
            // btnLineWeight1
            // 
            this.btnLineWeight1.Caption = "1 pt";
            this.btnLineWeight1.Id = 180;
            this.btnLineWeight1.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnLineWeight1.ImageOptions.Image")));
            this.btnLineWeight1.Name = "btnLineWeight1";
            this.btnLineWeight1.Tag = "1";
            // 
            // btnLineWeight2
            // 
            this.btnLineWeight2.Caption = "2 pt";
            this.btnLineWeight2.Id = 181;
            this.btnLineWeight2.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnLineWeight2.ImageOptions.Image")));
            this.btnLineWeight2.Name = "btnLineWeight2";
            this.btnLineWeight2.Tag = "2";
            // 
            // btnLineWeight3
            // 
            this.btnLineWeight3.Caption = "3 pt";
            this.btnLineWeight3.Id = 182;
            this.btnLineWeight3.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnLineWeight3.ImageOptions.Image")));
            this.btnLineWeight3.Name = "btnLineWeight3";
            this.btnLineWeight3.Tag = "3";
            // 
            // btnLineWeight4
            // 
            this.btnLineWeight4.Caption = "4 pt";
            this.btnLineWeight4.Id = 183;
            this.btnLineWeight4.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnLineWeight4.ImageOptions.Image")));
            this.btnLineWeight4.Name = "btnLineWeight4";
            this.btnLineWeight4.Tag = "4";
            // 
            // btnLineWeight5
            // 
            this.btnLineWeight5.Caption = "5 pt";
            this.btnLineWeight5.Id = 184;
            this.btnLineWeight5.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnLineWeight5.ImageOptions.Image")));
            this.btnLineWeight5.Name = "btnLineWeight5";
            this.btnLineWeight5.Tag = "5";
            // 
            // btnLineWeight6
            // 
            this.btnLineWeight6.Caption = "6 pt";
            this.btnLineWeight6.Id = 185;
            this.btnLineWeight6.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnLineWeight6.ImageOptions.Image")));
            this.btnLineWeight6.Name = "btnLineWeight6";
            this.btnLineWeight6.Tag = "6";
            // 
            // btnLineWeight
            // 
            this.btnLineWeight.Caption = "Size";
            this.btnLineWeight.Edit = null;
            this.btnLineWeight.Id = 186;
            this.btnLineWeight.Name = "btnLineWeight";
            // 
            // barButtonGroup3
            // 
            this.barButtonGroup3.Caption = "barButtonGroup3";
            this.barButtonGroup3.Id = 110;
            this.barButtonGroup3.ItemLinks.Add(this.btnDrawLineEndLeft);
            this.barButtonGroup3.ItemLinks.Add(this.btnDrawLineEndLeftUp);
            this.barButtonGroup3.ItemLinks.Add(this.btnDrawLineEndLeftDown);
            this.barButtonGroup3.Name = "barButtonGroup3";
            // 
            // btnDrawLineEndLeft
            // 
            this.btnDrawLineEndLeft.Hint = "Start line-end style.";
            this.btnDrawLineEndLeft.Id = 111;
            this.btnDrawLineEndLeft.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawLineEndLeft.ImageOptions.Image")));
            this.btnDrawLineEndLeft.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawLeftEndNone),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawLeftEndLineEnd),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawLeftEndArrow),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawLeftEndArrowLineEnd),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawLeftEndEllipse),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawLeftEndOctagon),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawLeftEndDiamond),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawLeftEndRectangle),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawLeftEndOpenArrow),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawLeftEndStealthArrow),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawLeftEndCross)});
            this.btnDrawLineEndLeft.Name = "btnDrawLineEndLeft";
            // 
            // btnDrawLineEndLeftUp
            // 
            this.btnDrawLineEndLeftUp.Hint = "Increase start line-end size.";
            this.btnDrawLineEndLeftUp.Id = 114;
            this.btnDrawLineEndLeftUp.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawLineEndLeftUp.ImageOptions.Image")));
            this.btnDrawLineEndLeftUp.Name = "btnDrawLineEndLeftUp";
            // 
            // btnDrawLineEndLeftDown
            // 
            this.btnDrawLineEndLeftDown.Hint = "Decrease start line-end size.";
            this.btnDrawLineEndLeftDown.Id = 115;
            this.btnDrawLineEndLeftDown.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawLineEndLeftDown.ImageOptions.Image")));
            this.btnDrawLineEndLeftDown.Name = "btnDrawLineEndLeftDown";
            // 
            // btnDrawLineEndRight
            // 
            this.btnDrawLineEndRight.Hint = "Stop line-end style.";
            this.btnDrawLineEndRight.Id = 112;
            this.btnDrawLineEndRight.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawLineEndRight.ImageOptions.Image")));
            this.btnDrawLineEndRight.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawRightEndNone),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawRightEndLineEnd),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawRightEndArrow),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawRightEndArrowLine),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawRightEndEllipse),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawRightEndDiamond),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawRightEndOctagon),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawRightEndRectangle),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawRightEndOpenArrow),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawRightEndStealthArrow),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrawRightEndCross)});
            this.btnDrawLineEndRight.Name = "btnDrawLineEndRight";
            // 
            // btnDrawRightEndNone
            // 
            this.btnDrawRightEndNone.Caption = "None";
            this.btnDrawRightEndNone.Id = 198;
            this.btnDrawRightEndNone.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawRightEndNone.ImageOptions.Image")));
            this.btnDrawRightEndNone.Name = "btnDrawRightEndNone";
            // 
            // btnDrawRightEndLineEnd
            // 
            this.btnDrawRightEndLineEnd.Caption = "Line End";
            this.btnDrawRightEndLineEnd.Id = 199;
            this.btnDrawRightEndLineEnd.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawRightEndLineEnd.ImageOptions.Image")));
            this.btnDrawRightEndLineEnd.Name = "btnDrawRightEndLineEnd";
            // 
            // btnDrawRightEndArrow
            // 
            this.btnDrawRightEndArrow.Caption = "Arrow";
            this.btnDrawRightEndArrow.Id = 200;
            this.btnDrawRightEndArrow.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawRightEndArrow.ImageOptions.Image")));
            this.btnDrawRightEndArrow.Name = "btnDrawRightEndArrow";
            // 
            // btnDrawRightEndArrowLine
            // 
            this.btnDrawRightEndArrowLine.Caption = "Arrow-Line End";
            this.btnDrawRightEndArrowLine.Id = 201;
            this.btnDrawRightEndArrowLine.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawRightEndArrowLine.ImageOptions.Image")));
            this.btnDrawRightEndArrowLine.Name = "btnDrawRightEndArrowLine";
            // 
            // btnDrawRightEndEllipse
            // 
            this.btnDrawRightEndEllipse.Caption = "Ellipse";
            this.btnDrawRightEndEllipse.Id = 202;
            this.btnDrawRightEndEllipse.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawRightEndEllipse.ImageOptions.Image")));
            this.btnDrawRightEndEllipse.Name = "btnDrawRightEndEllipse";
            // 
            // btnDrawRightEndDiamond
            // 
            this.btnDrawRightEndDiamond.Caption = "Diamond";
            this.btnDrawRightEndDiamond.Id = 203;
            this.btnDrawRightEndDiamond.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawRightEndDiamond.ImageOptions.Image")));
            this.btnDrawRightEndDiamond.Name = "btnDrawRightEndDiamond";
            // 
            // btnDrawRightEndOctagon
            // 
            this.btnDrawRightEndOctagon.Caption = "Octagon";
            this.btnDrawRightEndOctagon.Id = 204;
            this.btnDrawRightEndOctagon.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawRightEndOctagon.ImageOptions.Image")));
            this.btnDrawRightEndOctagon.Name = "btnDrawRightEndOctagon";
            // 
            // btnDrawRightEndRectangle
            // 
            this.btnDrawRightEndRectangle.Caption = "Rectangle";
            this.btnDrawRightEndRectangle.Id = 205;
            this.btnDrawRightEndRectangle.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawRightEndRectangle.ImageOptions.Image")));
            this.btnDrawRightEndRectangle.Name = "btnDrawRightEndRectangle";
            // 
            // btnDrawRightEndOpenArrow
            // 
            this.btnDrawRightEndOpenArrow.Caption = "Open Arrow";
            this.btnDrawRightEndOpenArrow.Id = 206;
            this.btnDrawRightEndOpenArrow.Name = "btnDrawRightEndOpenArrow";
            // 
            // btnDrawRightEndStealthArrow
            // 
            this.btnDrawRightEndStealthArrow.Caption = "Stealth Arrow";
            this.btnDrawRightEndStealthArrow.Id = 207;
            this.btnDrawRightEndStealthArrow.Name = "btnDrawRightEndStealthArrow";
            // 
            // btnDrawRightEndCross
            // 
            this.btnDrawRightEndCross.Caption = "Cross";
            this.btnDrawRightEndCross.Id = 208;
            this.btnDrawRightEndCross.Name = "btnDrawRightEndCross";
            // 
            // barButtonGroup4
            // 
            this.barButtonGroup4.Caption = "barButtonGroup4";
            this.barButtonGroup4.Id = 113;
            this.barButtonGroup4.ItemLinks.Add(this.btnDrawLineEndRight);
            this.barButtonGroup4.ItemLinks.Add(this.btnDrawLineEndRightUp);
            this.barButtonGroup4.ItemLinks.Add(this.btnDrawLineEndRightDown);
            this.barButtonGroup4.Name = "barButtonGroup4";
            // 
            // btnDrawLineEndRightUp
            // 
            this.btnDrawLineEndRightUp.Hint = "Increase stop line-end size.";
            this.btnDrawLineEndRightUp.Id = 328;
            this.btnDrawLineEndRightUp.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawLineEndRightUp.ImageOptions.Image")));
            this.btnDrawLineEndRightUp.Name = "btnDrawLineEndRightUp";
            // 
            // btnDrawLineEndRightDown
            // 
            this.btnDrawLineEndRightDown.Hint = "Increase stop line-end size.";
            this.btnDrawLineEndRightDown.Id = 329;
            this.btnDrawLineEndRightDown.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawLineEndRightDown.ImageOptions.Image")));
            this.btnDrawLineEndRightDown.Name = "btnDrawLineEndRightDown";
            // 
            // barButtonGroup5
            // 
            this.barButtonGroup5.Caption = "barButtonGroup5";
            this.barButtonGroup5.Id = 119;
            this.barButtonGroup5.ItemLinks.Add(this.btnDrawArrangeRotateLeft);
            this.barButtonGroup5.ItemLinks.Add(this.btnDrawArrangeRotateRight);
            this.barButtonGroup5.Name = "barButtonGroup5";
            // 
            // btnDrawArrangeRotateLeft
            // 
            this.btnDrawArrangeRotateLeft.Caption = "barButtonItem4";
            this.btnDrawArrangeRotateLeft.Hint = "Rotate selected element left.";
            this.btnDrawArrangeRotateLeft.Id = 120;
            this.btnDrawArrangeRotateLeft.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawArrangeRotateLeft.ImageOptions.Image")));
            this.btnDrawArrangeRotateLeft.Name = "btnDrawArrangeRotateLeft";
            // 
            // btnDrawArrangeRotateRight
            // 
            this.btnDrawArrangeRotateRight.Hint = "Rotate selected element right";
            this.btnDrawArrangeRotateRight.Id = 121;
            this.btnDrawArrangeRotateRight.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawArrangeRotateRight.ImageOptions.Image")));
            this.btnDrawArrangeRotateRight.Name = "btnDrawArrangeRotateRight";
            // 
            // barButtonGroup6
            // 
            this.barButtonGroup6.Caption = "barButtonGroup6";
            this.barButtonGroup6.Id = 122;
            this.barButtonGroup6.ItemLinks.Add(this.btnDrawArrangeFlipVert);
            this.barButtonGroup6.ItemLinks.Add(this.btnDrawArrangeFlipHorz);
            this.barButtonGroup6.ItemLinks.Add(this.btnDrawArrangeAlign);
            this.barButtonGroup6.ItemLinks.Add(this.btnDrawArrangeSize);
            this.barButtonGroup6.ItemLinks.Add(this.btnDrawArrangeTile);
            this.barButtonGroup6.Name = "barButtonGroup6";
            // 
            // btnDrawArrangeFlipVert
            // 
            this.btnDrawArrangeFlipVert.Hint = "Flip selected element vertically.";
            this.btnDrawArrangeFlipVert.Id = 123;
            this.btnDrawArrangeFlipVert.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawArrangeFlipVert.ImageOptions.Image")));
            this.btnDrawArrangeFlipVert.Name = "btnDrawArrangeFlipVert";
            // 
            // btnDrawArrangeFlipHorz
            // 
            this.btnDrawArrangeFlipHorz.Hint = "Flip selected element horizontally.";
            this.btnDrawArrangeFlipHorz.Id = 124;
            this.btnDrawArrangeFlipHorz.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawArrangeFlipHorz.ImageOptions.Image")));
            this.btnDrawArrangeFlipHorz.Name = "btnDrawArrangeFlipHorz";
            // 
            // btnDrawArrangeAlign
            // 
            this.btnDrawArrangeAlign.ActAsDropDown = true;
            this.btnDrawArrangeAlign.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.btnDrawArrangeAlign.DropDownControl = this.mnuDrawAlign;
            this.btnDrawArrangeAlign.Hint = "Align selected elements.";
            this.btnDrawArrangeAlign.Id = 131;
            this.btnDrawArrangeAlign.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawArrangeAlign.ImageOptions.Image")));
            this.btnDrawArrangeAlign.Name = "btnDrawArrangeAlign";
            // 
            // mnuDrawAlign
            // 
            this.mnuDrawAlign.ItemLinks.Add(this.btnDrawAlignLeft);
            this.mnuDrawAlign.ItemLinks.Add(this.btnDrawAlignCenter);
            this.mnuDrawAlign.ItemLinks.Add(this.btnDrawAlignRight);
            this.mnuDrawAlign.ItemLinks.Add(this.btnDrawAlignTop, true);
            this.mnuDrawAlign.ItemLinks.Add(this.btnDrawAlignMiddle);
            this.mnuDrawAlign.ItemLinks.Add(this.btnDrawAlignBottoms);
            this.mnuDrawAlign.ItemLinks.Add(this.btnDrawAlignGrid, true);
            this.mnuDrawAlign.Name = "mnuDrawAlign";
            this.mnuDrawAlign.Ribbon = this.rcMain;
            // 
            // btnDrawAlignLeft
            // 
            this.btnDrawAlignLeft.Caption = "Align &Left";
            this.btnDrawAlignLeft.Id = 134;
            this.btnDrawAlignLeft.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawAlignLeft.ImageOptions.Image")));
            this.btnDrawAlignLeft.Name = "btnDrawAlignLeft";
            // 
            // btnDrawAlignCenter
            // 
            this.btnDrawAlignCenter.Caption = "Align &Center";
            this.btnDrawAlignCenter.Id = 135;
            this.btnDrawAlignCenter.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawAlignCenter.ImageOptions.Image")));
            this.btnDrawAlignCenter.Name = "btnDrawAlignCenter";
            // 
            // btnDrawAlignRight
            // 
            this.btnDrawAlignRight.Caption = "Align &Right";
            this.btnDrawAlignRight.Id = 136;
            this.btnDrawAlignRight.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawAlignRight.ImageOptions.Image")));
            this.btnDrawAlignRight.Name = "btnDrawAlignRight";
            // 
            // btnDrawAlignTop
            // 
            this.btnDrawAlignTop.Caption = "Align &Tops";
            this.btnDrawAlignTop.Id = 137;
            this.btnDrawAlignTop.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawAlignTop.ImageOptions.Image")));
            this.btnDrawAlignTop.Name = "btnDrawAlignTop";
            // 
            // btnDrawAlignMiddle
            // 
            this.btnDrawAlignMiddle.Caption = "Align &Middle";
            this.btnDrawAlignMiddle.Id = 138;
            this.btnDrawAlignMiddle.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawAlignMiddle.ImageOptions.Image")));
            this.btnDrawAlignMiddle.Name = "btnDrawAlignMiddle";
            // 
            // btnDrawAlignBottoms
            // 
            this.btnDrawAlignBottoms.Caption = "Align &Bottoms";
            this.btnDrawAlignBottoms.Id = 140;
            this.btnDrawAlignBottoms.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawAlignBottoms.ImageOptions.Image")));
            this.btnDrawAlignBottoms.Name = "btnDrawAlignBottoms";
            // 
            // btnDrawAlignGrid
            // 
            this.btnDrawAlignGrid.Caption = "Align To &Grid";
            this.btnDrawAlignGrid.Id = 141;
            this.btnDrawAlignGrid.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawAlignGrid.ImageOptions.Image")));
            this.btnDrawAlignGrid.Name = "btnDrawAlignGrid";
            // 
            // btnDrawArrangeSize
            // 
            this.btnDrawArrangeSize.ActAsDropDown = true;
            this.btnDrawArrangeSize.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.btnDrawArrangeSize.DropDownControl = this.mnuDrawSize;
            this.btnDrawArrangeSize.Id = 132;
            this.btnDrawArrangeSize.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawArrangeSize.ImageOptions.Image")));
            this.btnDrawArrangeSize.Name = "btnDrawArrangeSize";
            // 
            // mnuDrawSize
            // 
            this.mnuDrawSize.ItemLinks.Add(this.btnDrawSizeWidth);
            this.mnuDrawSize.ItemLinks.Add(this.btnDrawSizeHeight);
            this.mnuDrawSize.ItemLinks.Add(this.btnDrawSizeBoth);
            this.mnuDrawSize.Name = "mnuDrawSize";
            this.mnuDrawSize.Ribbon = this.rcMain;
            // 
            // btnDrawSizeWidth
            // 
            this.btnDrawSizeWidth.Caption = "Same &Width";
            this.btnDrawSizeWidth.Id = 142;
            this.btnDrawSizeWidth.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawSizeWidth.ImageOptions.Image")));
            this.btnDrawSizeWidth.Name = "btnDrawSizeWidth";
            // 
            // btnDrawSizeHeight
            // 
            this.btnDrawSizeHeight.Caption = "Same &Height";
            this.btnDrawSizeHeight.Id = 143;
            this.btnDrawSizeHeight.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawSizeHeight.ImageOptions.Image")));
            this.btnDrawSizeHeight.Name = "btnDrawSizeHeight";
            // 
            // btnDrawSizeBoth
            // 
            this.btnDrawSizeBoth.Caption = "&Same Width && Height";
            this.btnDrawSizeBoth.Id = 144;
            this.btnDrawSizeBoth.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawSizeBoth.ImageOptions.Image")));
            this.btnDrawSizeBoth.Name = "btnDrawSizeBoth";
            // 
            // btnDrawArrangeTile
            // 
            this.btnDrawArrangeTile.ActAsDropDown = true;
            this.btnDrawArrangeTile.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.btnDrawArrangeTile.DropDownControl = this.mnuDrawTile;
            this.btnDrawArrangeTile.Hint = "Tile selected elements.";
            this.btnDrawArrangeTile.Id = 133;
            this.btnDrawArrangeTile.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawArrangeTile.ImageOptions.Image")));
            this.btnDrawArrangeTile.Name = "btnDrawArrangeTile";
            // 
            // mnuDrawTile
            // 
            this.mnuDrawTile.ItemLinks.Add(this.btnDrawTileLeft);
            this.mnuDrawTile.ItemLinks.Add(this.btnDrawTileRight);
            this.mnuDrawTile.ItemLinks.Add(this.btnDrawTileTop);
            this.mnuDrawTile.ItemLinks.Add(this.btnDrawTileBottom);
            this.mnuDrawTile.Name = "mnuDrawTile";
            this.mnuDrawTile.Ribbon = this.rcMain;
            // 
            // btnDrawTileLeft
            // 
            this.btnDrawTileLeft.Caption = "Tile at &Left";
            this.btnDrawTileLeft.Id = 145;
            this.btnDrawTileLeft.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawTileLeft.ImageOptions.Image")));
            this.btnDrawTileLeft.Name = "btnDrawTileLeft";
            // 
            // btnDrawTileRight
            // 
            this.btnDrawTileRight.Caption = "Tile at &Right";
            this.btnDrawTileRight.Id = 146;
            this.btnDrawTileRight.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawTileRight.ImageOptions.Image")));
            this.btnDrawTileRight.Name = "btnDrawTileRight";
            // 
            // btnDrawTileTop
            // 
            this.btnDrawTileTop.Caption = "Tile at &Top";
            this.btnDrawTileTop.Id = 147;
            this.btnDrawTileTop.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawTileTop.ImageOptions.Image")));
            this.btnDrawTileTop.Name = "btnDrawTileTop";
            // 
            // btnDrawTileBottom
            // 
            this.btnDrawTileBottom.Caption = "Tile at &Bottom";
            this.btnDrawTileBottom.Id = 148;
            this.btnDrawTileBottom.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawTileBottom.ImageOptions.Image")));
            this.btnDrawTileBottom.Name = "btnDrawTileBottom";
            // 
            // barButtonGroup7
            // 
            this.barButtonGroup7.Caption = "barButtonGroup7";
            this.barButtonGroup7.Id = 125;
            this.barButtonGroup7.ItemLinks.Add(this.btnDrawArrangeGroup);
            this.barButtonGroup7.ItemLinks.Add(this.btnDrawArrangeUngroup);
            this.barButtonGroup7.Name = "barButtonGroup7";
            // 
            // btnDrawArrangeGroup
            // 
            this.btnDrawArrangeGroup.Hint = "Group selected items.";
            this.btnDrawArrangeGroup.Id = 126;
            this.btnDrawArrangeGroup.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawArrangeGroup.ImageOptions.Image")));
            this.btnDrawArrangeGroup.Name = "btnDrawArrangeGroup";
            // 
            // btnDrawArrangeUngroup
            // 
            this.btnDrawArrangeUngroup.Hint = "Ungroup selected item.";
            this.btnDrawArrangeUngroup.Id = 127;
            this.btnDrawArrangeUngroup.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawArrangeUngroup.ImageOptions.Image")));
            this.btnDrawArrangeUngroup.Name = "btnDrawArrangeUngroup";
            // 
            // barButtonGroup8
            // 
            this.barButtonGroup8.Caption = "barButtonGroup8";
            this.barButtonGroup8.Id = 128;
            this.barButtonGroup8.ItemLinks.Add(this.btnDrawArrangeFront);
            this.barButtonGroup8.ItemLinks.Add(this.btnDrawArrangeBack);
            this.barButtonGroup8.Name = "barButtonGroup8";
            // 
            // btnDrawArrangeFront
            // 
            this.btnDrawArrangeFront.Hint = "Bring selected element to front.";
            this.btnDrawArrangeFront.Id = 129;
            this.btnDrawArrangeFront.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawArrangeFront.ImageOptions.Image")));
            this.btnDrawArrangeFront.Name = "btnDrawArrangeFront";
            // 
            // btnDrawArrangeBack
            // 
            this.btnDrawArrangeBack.Hint = "Send selected element back.";
            this.btnDrawArrangeBack.Id = 130;
            this.btnDrawArrangeBack.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawArrangeBack.ImageOptions.Image")));
            this.btnDrawArrangeBack.Name = "btnDrawArrangeBack";
            // 
            // btnDrawGrid
            // 
            this.btnDrawGrid.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnDrawGrid.Caption = "Show Grid";
            this.btnDrawGrid.Id = 149;
            this.btnDrawGrid.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawGrid.ImageOptions.Image")));
            this.btnDrawGrid.Name = "btnDrawGrid";
            // 
            // btnDrawSnapToGrid
            // 
            this.btnDrawSnapToGrid.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnDrawSnapToGrid.Caption = "Snap to Grid";
            this.btnDrawSnapToGrid.Id = 150;
            this.btnDrawSnapToGrid.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawSnapToGrid.ImageOptions.Image")));
            this.btnDrawSnapToGrid.Name = "btnDrawSnapToGrid";
            // 
            // btnDrawAddText
            // 
            this.btnDrawAddText.GroupIndex = 1;
            this.btnDrawAddText.Hint = "Add text.";
            this.btnDrawAddText.Id = 152;
            this.btnDrawAddText.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawAddText.ImageOptions.Image")));
            this.btnDrawAddText.Name = "btnDrawAddText";
            // 
            // btnDataSourceImportXLS
            // 
            this.btnDataSourceImportXLS.Caption = "From &Excel Spreadsheet";
            this.btnDataSourceImportXLS.Id = 448;
            this.btnDataSourceImportXLS.Name = "btnDataSourceImportXLS";
            // 
            // btnDataSourceImportAddFile
            // 
            this.btnDataSourceImportAddFile.Caption = "From &File";
            this.btnDataSourceImportAddFile.Id = 456;
            this.btnDataSourceImportAddFile.Name = "btnDataSourceImportAddFile";
            // 
            // btnDataSourceImportAddTable
            // 
            this.btnDataSourceImportAddTable.Caption = "From &Database Table";
            this.btnDataSourceImportAddTable.Id = 457;
            this.btnDataSourceImportAddTable.Name = "btnDataSourceImportAddTable";
            // 
            // btnDataSourceImportAddXLS
            // 
            this.btnDataSourceImportAddXLS.Caption = "From &Excel Spreadsheet";
            this.btnDataSourceImportAddXLS.Id = 458;
            this.btnDataSourceImportAddXLS.Name = "btnDataSourceImportAddXLS";
            // 
            // btnDrawInsertTable
            // 
            this.btnDrawInsertTable.Caption = "Table";
            this.btnDrawInsertTable.Hint = "Insert table. Click on drawing to set location.";
            this.btnDrawInsertTable.Id = 459;
            this.btnDrawInsertTable.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawInsertTable.ImageOptions.Image")));
            this.btnDrawInsertTable.Name = "btnDrawInsertTable";
            // 
            // btnDrawInsertChart
            // 
            this.btnDrawInsertChart.Caption = "Chart";
            this.btnDrawInsertChart.Hint = "Insert chart. Click on drawing to set location.";
            this.btnDrawInsertChart.Id = 460;
            this.btnDrawInsertChart.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawInsertChart.ImageOptions.Image")));
            this.btnDrawInsertChart.Name = "btnDrawInsertChart";
            // 
            // btnDrawAddImage
            // 
            this.btnDrawAddImage.Caption = "Picture";
            this.btnDrawAddImage.Hint = "Insert picture. Click on drawing to set location.";
            this.btnDrawAddImage.Id = 462;
            this.btnDrawAddImage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDrawAddImage.ImageOptions.Image")));
            this.btnDrawAddImage.Name = "btnDrawAddImage";
            // 
            // btnFileNewProject
            // 
            this.btnFileNewProject.Caption = "New";
            this.btnFileNewProject.Hint = "Create a new project.";
            this.btnFileNewProject.Id = 468;
            this.btnFileNewProject.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnFileNewProject.ImageOptions.Image")));
            this.btnFileNewProject.Name = "btnFileNewProject";
            this.btnFileNewProject.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnFileNewProject.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnFileNewProject_ItemClick);
            // 
            // btnFormatAlignTop
            // 
            this.btnFormatAlignTop.Hint = "Align Top";
            this.btnFormatAlignTop.Id = 572;
            this.btnFormatAlignTop.Name = "btnFormatAlignTop";
            // 
            // btnFormatAlignMiddle
            // 
            this.btnFormatAlignMiddle.Hint = "Align Middle";
            this.btnFormatAlignMiddle.Id = 573;
            this.btnFormatAlignMiddle.Name = "btnFormatAlignMiddle";
            // 
            // btnFormatAlignBottom
            // 
            this.btnFormatAlignBottom.Caption = "barButtonItem10";
            this.btnFormatAlignBottom.Hint = "Align Bottom";
            this.btnFormatAlignBottom.Id = 574;
            this.btnFormatAlignBottom.Name = "btnFormatAlignBottom";
            // 
            // barButtonItem4
            // 
            this.barButtonItem4.Caption = "barButtonItem4";
            this.barButtonItem4.Id = 601;
            this.barButtonItem4.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem4.ImageOptions.Image")));
            this.barButtonItem4.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem4.ImageOptions.LargeImage")));
            this.barButtonItem4.Name = "barButtonItem4";
            // 
            // btnFont
            // 
            this.btnFont.Caption = "Font";
            this.btnFont.Id = 602;
            this.btnFont.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnFont.ImageOptions.Image")));
            this.btnFont.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnFont.ImageOptions.LargeImage")));
            this.btnFont.Name = "btnFont";
            // 
            // btnPageSetup
            // 
            this.btnPageSetup.Caption = "Page Setup";
            this.btnPageSetup.Id = 603;
            this.btnPageSetup.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnPageSetup.ImageOptions.Image")));
            this.btnPageSetup.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnPageSetup.ImageOptions.LargeImage")));
            this.btnPageSetup.Name = "btnPageSetup";
            this.btnPageSetup.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnPageSetup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPageSetup_ItemClick);
            // 
            // btnEditImage
            // 
            this.btnEditImage.Caption = "Edit Image";
            this.btnEditImage.Enabled = false;
            this.btnEditImage.Hint = "Edit selected image.";
            this.btnEditImage.Id = 605;
            this.btnEditImage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnEditImage.ImageOptions.Image")));
            this.btnEditImage.Name = "btnEditImage";
            this.btnEditImage.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            // 
            // barStaticItem1
            // 
            this.barStaticItem1.Caption = "Caption:";
            this.barStaticItem1.Id = 606;
            this.barStaticItem1.Name = "barStaticItem1";
            // 
            // barEditItem1
            // 
            this.barEditItem1.Caption = "Caption:";
            this.barEditItem1.Edit = this.txtCaption;
            this.barEditItem1.EditWidth = 150;
            this.barEditItem1.Id = 607;
            this.barEditItem1.Name = "barEditItem1";
            // 
            // txtCaption
            // 
            this.txtCaption.AutoHeight = false;
            this.txtCaption.Name = "txtCaption";
            // 
            // barEditItem2
            // 
            this.barEditItem2.Caption = "barEditItem2";
            this.barEditItem2.Edit = this.repositoryItemRichTextEdit1;
            this.barEditItem2.Id = 608;
            this.barEditItem2.Name = "barEditItem2";
            // 
            // repositoryItemRichTextEdit1
            // 
            this.repositoryItemRichTextEdit1.Name = "repositoryItemRichTextEdit1";
            this.repositoryItemRichTextEdit1.ShowCaretInReadOnly = false;
            // 
            // barEditItem3
            // 
            this.barEditItem3.Caption = "Description:";
            this.barEditItem3.Edit = this.txtDescription;
            this.barEditItem3.EditWidth = 150;
            this.barEditItem3.Id = 609;
            this.barEditItem3.Name = "barEditItem3";
            // 
            // txtDescription
            // 
            this.txtDescription.AutoHeight = false;
            this.txtDescription.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.txtDescription.Name = "txtDescription";
            // 
            // btnUpdate
            // 
            this.btnUpdate.Caption = "Refresh";
            this.btnUpdate.Id = 610;
            this.btnUpdate.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnUpdate.ImageOptions.Image")));
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnUpdate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnUpdate_ItemClick);
            // 
            // barButtonGroup1
            // 
            this.barButtonGroup1.Caption = "barButtonGroup1";
            this.barButtonGroup1.Id = 611;
            this.barButtonGroup1.Name = "barButtonGroup1";
            // 
            // chkAdv
            // 
            this.chkAdv.Caption = "Advanced Properties";
            this.chkAdv.Id = 612;
            this.chkAdv.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("chkAdv.ImageOptions.Image")));
            this.chkAdv.Name = "chkAdv";
            this.chkAdv.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.chkAdv.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.chkAdv_CheckedChanged);
            // 
            // btnMacroManager
            // 
            this.btnMacroManager.Caption = "Macro Manager";
            this.btnMacroManager.Hint = "Show the Macro Manager";
            this.btnMacroManager.Id = 613;
            this.btnMacroManager.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnMacroManager.ImageOptions.Image")));
            this.btnMacroManager.Name = "btnMacroManager";
            this.btnMacroManager.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnMacroManager.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnMacroManager.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnMacroManager_ItemClick);
            // 
            // btnAddDataSource
            // 
            this.btnAddDataSource.Caption = "Add Data Source";
            this.btnAddDataSource.Id = 614;
            this.btnAddDataSource.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnAddDataSource.ImageOptions.Image")));
            this.btnAddDataSource.Name = "btnAddDataSource";
            this.btnAddDataSource.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnAddDataSource.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAddDataSource_ItemClick);
            // 
            // btnDatasourceEditor
            // 
            this.btnDatasourceEditor.Caption = "Data Source Editor";
            this.btnDatasourceEditor.Id = 615;
            this.btnDatasourceEditor.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDatasourceEditor.ImageOptions.Image")));
            this.btnDatasourceEditor.Name = "btnDatasourceEditor";
            this.btnDatasourceEditor.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnDatasourceEditor.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDatasourceEditor_ItemClick);
            // 
            // rpProject
            // 
            this.rpProject.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgFile,
            this.ribbonPageGroup6,
            this.ribbonPageGroup1,
            this.ribbonPageGroup2});
            this.rpProject.Name = "rpProject";
            this.rpProject.Text = "File";
            // 
            // rpgFile
            // 
            this.rpgFile.ItemLinks.Add(this.btnFileNewProject);
            this.rpgFile.ItemLinks.Add(this.btnProjectOpen);
            this.rpgFile.ItemLinks.Add(this.btnProjectSave);
            this.rpgFile.ItemLinks.Add(this.btnUpdate, true);
            this.rpgFile.Name = "rpgFile";
            this.rpgFile.Text = "File";
            // 
            // ribbonPageGroup6
            // 
            this.ribbonPageGroup6.ItemLinks.Add(this.btnFilePDF);
            this.ribbonPageGroup6.ItemLinks.Add(this.btnFilePrint);
            this.ribbonPageGroup6.ItemLinks.Add(this.btnFilePrintPreview);
            this.ribbonPageGroup6.Name = "ribbonPageGroup6";
            this.ribbonPageGroup6.Text = "Export";
            this.ribbonPageGroup6.Visible = false;
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.ItemLinks.Add(this.btnPageSetup);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.Text = "Page";
            this.ribbonPageGroup1.Visible = false;
            // 
            // ribbonPageGroup2
            // 
            this.ribbonPageGroup2.ItemLinks.Add(this.chkAdv);
            this.ribbonPageGroup2.ItemLinks.Add(this.btnMacroManager);
            this.ribbonPageGroup2.Name = "ribbonPageGroup2";
            this.ribbonPageGroup2.Text = "Editor";
            // 
            // mnuLineEndRight
            // 
            this.mnuLineEndRight.ItemLinks.Add(this.btnDrawRightEndNone);
            this.mnuLineEndRight.ItemLinks.Add(this.btnDrawRightEndLineEnd);
            this.mnuLineEndRight.ItemLinks.Add(this.btnDrawRightEndArrow);
            this.mnuLineEndRight.ItemLinks.Add(this.btnDrawRightEndArrowLine);
            this.mnuLineEndRight.ItemLinks.Add(this.btnDrawRightEndEllipse);
            this.mnuLineEndRight.ItemLinks.Add(this.btnDrawRightEndDiamond);
            this.mnuLineEndRight.ItemLinks.Add(this.btnDrawRightEndOctagon);
            this.mnuLineEndRight.ItemLinks.Add(this.btnDrawRightEndRectangle);
            this.mnuLineEndRight.ItemLinks.Add(this.btnDrawRightEndOpenArrow);
            this.mnuLineEndRight.ItemLinks.Add(this.btnDrawRightEndStealthArrow);
            this.mnuLineEndRight.ItemLinks.Add(this.btnDrawRightEndCross);
            this.mnuLineEndRight.Name = "mnuLineEndRight";
            this.mnuLineEndRight.Ribbon = this.rcMain;
            // 
            // cdlOpen
            // 
            this.cdlOpen.FileName = "openFileDialog1";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 337F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnOK, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.splitContainerControl1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 115);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(928, 457);
            this.tableLayoutPanel1.TabIndex = 48;
            // 
            // splitContainerControl1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.splitContainerControl1, 4);
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.splitContainerControl1.Location = new System.Drawing.Point(3, 3);
            this.splitContainerControl1.Name = "splitContainerControl1";
            // 
            // splitContainerControl1.Panel1
            // 
            this.splitContainerControl1.Panel1.Controls.Add(this.ct);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            // 
            // splitContainerControl1.Panel2
            // 
            this.splitContainerControl1.Panel2.Controls.Add(this.tcMain);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(922, 423);
            this.splitContainerControl1.SplitterPosition = 357;
            this.splitContainerControl1.TabIndex = 6;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // ct
            // 
            xyDiagram.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram.AxisY.VisibleInPanesSerializable = "-1";
            this.ct.Diagram = xyDiagram;
            this.ct.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ct.Legend.Name = "Default Legend";
            this.ct.Location = new System.Drawing.Point(0, 0);
            this.ct.Name = "ct";
            series.Name = "Series 1";
            sideBySideBarSeriesView.Border.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            sideBySideBarSeriesView.Border.Visibility = DevExpress.Utils.DefaultBoolean.True;
            sideBySideBarSeriesView.Color = System.Drawing.Color.FromArgb(((int)(((byte)(79)))), ((int)(((byte)(129)))), ((int)(((byte)(189)))));
            sideBySideBarSeriesView.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
            series.View = sideBySideBarSeriesView;
            this.ct.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series};
            this.ct.Size = new System.Drawing.Size(553, 423);
            this.ct.TabIndex = 1;
            // 
            // tcMain
            // 
            this.tcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcMain.Location = new System.Drawing.Point(0, 0);
            this.tcMain.Name = "tcMain";
            this.tcMain.SelectedTabPage = this.tbActive;
            this.tcMain.Size = new System.Drawing.Size(357, 423);
            this.tcMain.TabIndex = 8;
            this.tcMain.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tbActive,
            this.tbSeries});
            // 
            // tbActive
            // 
            this.tbActive.Controls.Add(this.tableLayoutPanel3);
            this.tbActive.Controls.Add(this.toolStrip1);
            this.tbActive.Name = "tbActive";
            this.tbActive.Size = new System.Drawing.Size(355, 398);
            this.tbActive.Text = "Chart Properties";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Controls.Add(this.vgrActive, 0, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 27);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(355, 371);
            this.tableLayoutPanel3.TabIndex = 8;
            // 
            // vgrActive
            // 
            this.vgrActive.BandsInterval = 1;
            this.vgrActive.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vgrActive.LayoutStyle = DevExpress.XtraVerticalGrid.LayoutViewStyle.SingleRecordView;
            this.vgrActive.Location = new System.Drawing.Point(3, 3);
            this.vgrActive.Name = "vgrActive";
            this.vgrActive.OptionsBehavior.DragRowHeaders = true;
            this.vgrActive.OptionsView.FixedLineWidth = 1;
            this.vgrActive.RecordWidth = 122;
            this.vgrActive.RowHeaderWidth = 78;
            this.vgrActive.Size = new System.Drawing.Size(349, 365);
            this.vgrActive.TabIndex = 9;
            this.vgrActive.FocusedRowChanged += new DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventHandler(this.vgrActive_FocusedRowChanged);
            this.vgrActive.CellValueChanged += new DevExpress.XtraVerticalGrid.Events.CellValueChangedEventHandler(this.vgrActive_CellValueChanged);
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnUpdateActive});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(355, 27);
            this.toolStrip1.TabIndex = 7;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnUpdateActive
            // 
            this.btnUpdateActive.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnUpdateActive.Image = ((System.Drawing.Image)(resources.GetObject("btnUpdateActive.Image")));
            this.btnUpdateActive.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnUpdateActive.Name = "btnUpdateActive";
            this.btnUpdateActive.Size = new System.Drawing.Size(24, 24);
            this.btnUpdateActive.Text = "toolStripButton7";
            this.btnUpdateActive.Click += new System.EventHandler(this.btnUpdateActive_Click);
            // 
            // tbSeries
            // 
            this.tbSeries.Controls.Add(this.tableLayoutPanel2);
            this.tbSeries.Controls.Add(this.toolStrip6);
            this.tbSeries.Name = "tbSeries";
            this.tbSeries.Size = new System.Drawing.Size(355, 398);
            this.tbSeries.Text = "Series Properties";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.btnEditSeries, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.vgrSeries, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 27);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(355, 371);
            this.tableLayoutPanel2.TabIndex = 10;
            // 
            // btnEditSeries
            // 
            this.btnEditSeries.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.btnEditSeries.Enabled = false;
            this.btnEditSeries.Location = new System.Drawing.Point(3, 346);
            this.btnEditSeries.Name = "btnEditSeries";
            this.btnEditSeries.Size = new System.Drawing.Size(69, 22);
            this.btnEditSeries.TabIndex = 12;
            this.btnEditSeries.Text = "Edit Values";
            this.btnEditSeries.ToolTip = "Edit user specified values for the series.";
            this.btnEditSeries.Visible = false;
            this.btnEditSeries.Click += new System.EventHandler(this.btnEditSeries_Click);
            // 
            // vgrSeries
            // 
            this.vgrSeries.BandsInterval = 1;
            this.tableLayoutPanel2.SetColumnSpan(this.vgrSeries, 2);
            this.vgrSeries.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vgrSeries.LayoutStyle = DevExpress.XtraVerticalGrid.LayoutViewStyle.SingleRecordView;
            this.vgrSeries.Location = new System.Drawing.Point(3, 3);
            this.vgrSeries.Name = "vgrSeries";
            this.vgrSeries.OptionsView.FixedLineWidth = 1;
            this.vgrSeries.RecordWidth = 94;
            this.vgrSeries.RowHeaderWidth = 106;
            this.vgrSeries.Size = new System.Drawing.Size(349, 337);
            this.vgrSeries.TabIndex = 11;
            this.vgrSeries.FocusedRowChanged += new DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventHandler(this.vgrActive_FocusedRowChanged);
            this.vgrSeries.CellValueChanged += new DevExpress.XtraVerticalGrid.Events.CellValueChangedEventHandler(this.vgrActive_CellValueChanged);
            // 
            // toolStrip6
            // 
            this.toolStrip6.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip6.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnUpdateChart,
            this.toolStripSeparator14,
            this.cmbChartSeries,
            this.tsbChartAdd,
            this.tsbChartDelete});
            this.toolStrip6.Location = new System.Drawing.Point(0, 0);
            this.toolStrip6.Name = "toolStrip6";
            this.toolStrip6.Size = new System.Drawing.Size(355, 27);
            this.toolStrip6.TabIndex = 9;
            this.toolStrip6.Text = "toolStrip6";
            // 
            // btnUpdateChart
            // 
            this.btnUpdateChart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnUpdateChart.Image = ((System.Drawing.Image)(resources.GetObject("btnUpdateChart.Image")));
            this.btnUpdateChart.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnUpdateChart.Name = "btnUpdateChart";
            this.btnUpdateChart.Size = new System.Drawing.Size(24, 24);
            this.btnUpdateChart.Text = "toolStripButton7";
            this.btnUpdateChart.ToolTipText = "Update active chart.";
            this.btnUpdateChart.Click += new System.EventHandler(this.btnUpdateChart_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(6, 27);
            // 
            // cmbChartSeries
            // 
            this.cmbChartSeries.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbChartSeries.Name = "cmbChartSeries";
            this.cmbChartSeries.Size = new System.Drawing.Size(200, 27);
            this.cmbChartSeries.SelectedIndexChanged += new System.EventHandler(this.cmbChartSeries_SelectedIndexChanged);
            this.cmbChartSeries.Click += new System.EventHandler(this.cmbChartSeries_Click);
            // 
            // tsbChartAdd
            // 
            this.tsbChartAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbChartAdd.Image = ((System.Drawing.Image)(resources.GetObject("tsbChartAdd.Image")));
            this.tsbChartAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbChartAdd.Name = "tsbChartAdd";
            this.tsbChartAdd.Size = new System.Drawing.Size(24, 24);
            this.tsbChartAdd.Text = "Add series";
            this.tsbChartAdd.ToolTipText = "Add series";
            this.tsbChartAdd.Click += new System.EventHandler(this.tsbChartAdd_Click);
            // 
            // tsbChartDelete
            // 
            this.tsbChartDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbChartDelete.Image = ((System.Drawing.Image)(resources.GetObject("tsbChartDelete.Image")));
            this.tsbChartDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbChartDelete.Name = "tsbChartDelete";
            this.tsbChartDelete.Size = new System.Drawing.Size(24, 24);
            this.tsbChartDelete.Text = "Delete series";
            this.tsbChartDelete.ToolTipText = "Delete series.";
            this.tsbChartDelete.Click += new System.EventHandler(this.tsbChartDelete_Click);
            // 
            // backstageViewControl1
            // 
            this.backstageViewControl1.ColorScheme = DevExpress.XtraBars.Ribbon.RibbonControlColorScheme.Yellow;
            this.backstageViewControl1.Controls.Add(this.backstageViewClientControl1);
            this.backstageViewControl1.Items.Add(this.backstageViewTabItem1);
            this.backstageViewControl1.Location = new System.Drawing.Point(70, 210);
            this.backstageViewControl1.Name = "backstageViewControl1";
            this.backstageViewControl1.Size = new System.Drawing.Size(480, 150);
            this.backstageViewControl1.TabIndex = 52;
            this.backstageViewControl1.VisibleInDesignTime = true;
            // 
            // backstageViewClientControl1
            // 
            this.backstageViewClientControl1.Location = new System.Drawing.Point(202, 0);
            this.backstageViewClientControl1.Name = "backstageViewClientControl1";
            this.backstageViewClientControl1.Size = new System.Drawing.Size(278, 150);
            this.backstageViewClientControl1.TabIndex = 0;
            // 
            // backstageViewTabItem1
            // 
            this.backstageViewTabItem1.Caption = "backstageViewTabItem1";
            this.backstageViewTabItem1.ContentControl = this.backstageViewClientControl1;
            this.backstageViewTabItem1.Name = "backstageViewTabItem1";
            // 
            // popCtrl
            // 
            this.popCtrl.Controls.Add(this.fcDataSource);
            this.popCtrl.Location = new System.Drawing.Point(687, 36);
            this.popCtrl.Name = "popCtrl";
            this.popCtrl.Size = new System.Drawing.Size(172, 100);
            this.popCtrl.TabIndex = 2;
            // 
            // fcDataSource
            // 
            this.fcDataSource.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.fcDataSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fcDataSource.Location = new System.Drawing.Point(0, 0);
            this.fcDataSource.Name = "fcDataSource";
            this.fcDataSource.NodeSeparatorHeight = 2;
            this.fcDataSource.Size = new System.Drawing.Size(172, 100);
            this.fcDataSource.TabIndex = 0;
            this.fcDataSource.Text = "filterControl1";
            // 
            // frmChartEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(928, 572);
            this.Controls.Add(this.popCtrl);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.backstageViewControl1);
            this.Controls.Add(this.backstageViewControl2);
            this.Controls.Add(this.rcMain);
            this.IconOptions.ShowIcon = false;
            this.Name = "frmChartEditor";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Chart Editor - Basic";
            ((System.ComponentModel.ISupportInitialize)(this.mnuLineEndLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.backstageViewControl2)).EndInit();
            this.backstageViewControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mnuFillPatterns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mnuDrawAlign)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mnuDrawSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mnuDrawTile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCaption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemRichTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mnuLineEndRight)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).EndInit();
            this.splitContainerControl1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).EndInit();
            this.splitContainerControl1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(xyDiagram)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ct)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tcMain)).EndInit();
            this.tcMain.ResumeLayout(false);
            this.tbActive.ResumeLayout(false);
            this.tbActive.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vgrActive)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tbSeries.ResumeLayout(false);
            this.tbSeries.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vgrSeries)).EndInit();
            this.toolStrip6.ResumeLayout(false);
            this.toolStrip6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.backstageViewControl1)).EndInit();
            this.backstageViewControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.popCtrl)).EndInit();
            this.popCtrl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region Insert Statements

        private DevExpress.XtraBars.BarButtonItem btnInsertTablesCaption;
        private DevExpress.XtraBars.BarButtonItem btnInsertTOF;
        private DevExpress.XtraBars.BarButtonItem btnInsertTOT;
        private DevExpress.XtraBars.BarButtonItem btnInsertTOE;
        #endregion


        #region [ Ribbon Items ]

        /// <summary>
        /// Owns the popup menus built with this.components, so disposing the container disposes
        /// them with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraBars.BarCheckItem btnFormatOriPortrait;
        private DevExpress.XtraBars.BarCheckItem btnFormatOriLandscape;
        private DevExpress.XtraBars.BarCheckItem btnFormatPageColumnsOne;
        private DevExpress.XtraBars.BarCheckItem btnFormatPageColumnsTwo;
        private DevExpress.XtraBars.BarCheckItem btnFormatPageColumnsThree;
        private DevExpress.XtraBars.BarCheckItem btnFormatPageColumnsMore;
        private DevExpress.XtraBars.BarButtonItem btnFormatNumbering;
        private DevExpress.XtraBars.BarCheckItem btnDrawRotate;
        private DevExpress.XtraBars.BarButtonItem btnProjectViewFields;
        private DevExpress.XtraBars.BarButtonItem btnInsertEquationsCaption;
        private DevExpress.XtraBars.BarButtonItem btnProjectViewImages;
        private DevExpress.XtraBars.BarButtonItem btnViewShowFieldNames;
        private DevExpress.XtraBars.BarButtonItem btnProjectViewBrowser;
        private DevExpress.XtraBars.BarButtonItem btnTableSelectCell;
        private DevExpress.XtraBars.BarButtonItem btnTableSelectColumn;
        private DevExpress.XtraBars.BarButtonItem btnTableSelectRow;
        private DevExpress.XtraBars.BarButtonItem btnTableSelectTable;
        private DevExpress.XtraBars.BarButtonItem btnEditCut;
        private DevExpress.XtraBars.BarButtonItem btnEditPaste;
        private DevExpress.XtraBars.BarButtonItem btnEditDelete;
        private DevExpress.XtraBars.BarButtonItem btnEditZoomOut;
        private DevExpress.XtraBars.BarButtonItem btnEditZoomIn;
        private DevExpress.XtraBars.BarButtonItem btnUndo;
        private DevExpress.XtraBars.BarButtonItem btnEditZoomAll;
        private DevExpress.XtraBars.BarButtonItem btnViewShowFieldHighlight;
        private DevExpress.XtraBars.BarCheckItem btnDrawAddArrowLine;
        private DevExpress.XtraBars.BarButtonItem btnInsertFiguresCaption;

        #endregion

        #region [ Ribbon Items ]

        private DevExpress.XtraBars.BarCheckItem btnDrawAddLine;
        private DevExpress.XtraBars.BarCheckItem btnDrawAddPolyline;
        private DevExpress.XtraBars.BarCheckItem btnDrawAddPolygon;
        private DevExpress.XtraBars.BarCheckItem btnDrawAddRect;
        private DevExpress.XtraBars.BarCheckItem btnDrawAddArc;
        private DevExpress.XtraBars.BarCheckItem btnDrawAddChord;
        private DevExpress.XtraBars.BarCheckItem btnDrawAddPie;
        private DevExpress.XtraBars.BarCheckItem btnDrawAddCircle;
        private DevExpress.XtraBars.BarCheckItem btnDrawAddEllipse;
        private DevExpress.XtraBars.BarSubItem btnDrawAddShape;
        private DevExpress.XtraBars.BarButtonItem btnDrawShapesTriangle;
        private DevExpress.XtraBars.BarButtonItem btnDrawShapesDiamond;
        private DevExpress.XtraBars.BarButtonItem btnDrawShapesPentagon;
        private DevExpress.XtraBars.BarButtonItem btnDrawShapesStar;
        private DevExpress.XtraBars.BarButtonItem btnDrawShapesHexagon;
        private DevExpress.XtraBars.BarButtonItem btnDrawShapesOctagon;
        private DevExpress.XtraBars.BarButtonItem btnDrawShapesBezier;
        private DevExpress.XtraBars.BarButtonItem btnDrawGridOptions;

        #endregion


        #region [ Project ]

        private DevExpress.XtraBars.BarButtonItem btnProjectViewProperties;
        private DevExpress.XtraBars.BarButtonItem btnInsertTOC;
        private DevExpress.XtraBars.BarButtonItem btnInsertUpdateTOC;
        private DevExpress.XtraBars.BarButtonItem btnInsertTextLevel_Not;
        private DevExpress.XtraBars.BarButtonItem btnInsertTextLevel1;
        private DevExpress.XtraBars.BarButtonItem btnInsertTextLevel2;
        private DevExpress.XtraBars.BarButtonItem btnInsertTextLevel3;
        private DevExpress.XtraBars.BarButtonItem btnInsertTextLevel4;
        private DevExpress.XtraBars.BarButtonItem btnInsertTextLevel5;
        private DevExpress.XtraBars.BarButtonItem btnInsertTextLevel6;
        private DevExpress.XtraBars.BarButtonItem btnInsertTextLevel7;
        private DevExpress.XtraBars.BarButtonItem btnInsertTextLevel8;
        private DevExpress.XtraBars.BarButtonItem btnDataSourceImportFile;
        private DevExpress.XtraBars.BarButtonItem btnInsertTextLevel9;
        private DevExpress.XtraBars.BarButtonItem btnDataSourceImportTable;
        #endregion

        #region [ Buttons ]

        private DevExpress.XtraEditors.SimpleButton btnCancel;
        /// <summary>
        /// Sits in column 2 of tableLayoutPanel1, which is 75 px wide. Cancel sits in column 3,
        /// also 75 px. Both share the bottom row, which is 28 px high, so the 69 x 22 buttons fit
        /// with margin.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton btnOK;
        #endregion

        #region [ Project Properties ]
        private DevExpress.XtraBars.BarButtonItem btnProjectProperties;
        #endregion

        #region [ RibbonPageGroup ]

        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup11;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgFormatSearch;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgFormatPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgFormatParagraph;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgFormatFont;
        private DevExpress.XtraBars.Ribbon.RibbonPage rpFormat;
        /// <summary>
        /// Holds the same eleven left-end items as btnDrawLineEndLeft. There, Octagon comes before
        /// Diamond; here, Diamond comes first.
        /// </summary>
        private DevExpress.XtraBars.PopupMenu mnuLineEndLeft;
        private DevExpress.XtraBars.BarButtonItem btnDrawLeftEndNone;
        private DevExpress.XtraBars.BarButtonItem btnDrawLeftEndLineEnd;
        private DevExpress.XtraBars.BarButtonItem btnDrawLeftEndArrow;
        private DevExpress.XtraBars.BarButtonItem btnDrawLeftEndArrowLineEnd;
        private DevExpress.XtraBars.BarButtonItem btnDrawLeftEndEllipse;
        private DevExpress.XtraBars.BarButtonItem btnDrawLeftEndDiamond;
        private DevExpress.XtraBars.BarButtonItem btnDrawLeftEndOctagon;
        private DevExpress.XtraBars.BarButtonItem btnDrawLeftEndRectangle;
        private DevExpress.XtraBars.BarButtonItem btnDrawLeftEndOpenArrow;
        private DevExpress.XtraBars.BarButtonItem btnDrawLeftEndStealthArrow;
        private DevExpress.XtraBars.BarButtonItem btnDrawLeftEndCross;
        /// <summary>
        /// Hosts every bar item on the form. The application button and quick access toolbar are
        /// switched off, and the only page is rpProject.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl rcMain;

        #endregion




        #region [ BackstageViewControl ]

        private DevExpress.XtraBars.Ribbon.BackstageViewControl backstageViewControl2;
        private  DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl2;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem2;
        #endregion  

        #region [ Bar Items ]

        /// <summary>
        /// Visibility is Never, yet an ItemClick handler is wired, so the item stays reachable only
        /// if code makes it visible. btnProjectSave, btnFilePDF, btnFilePrint, btnFilePrintPreview
        /// and btnPageSetup are set up the same way.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnProjectOpen;
        private DevExpress.XtraBars.BarButtonItem btnProjectSave;
        private DevExpress.XtraBars.BarButtonItem btnFormatFontBold;
        private DevExpress.XtraBars.BarButtonItem btnFormatFontItalic;
        private DevExpress.XtraBars.BarButtonItem btnFormatFontUnderline;
        private DevExpress.XtraBars.BarButtonItem btnFormatFontDoubleUnderline;
        private DevExpress.XtraBars.BarButtonItem btnFormatFontSizeUp;
        private DevExpress.XtraBars.BarButtonItem btnFormatFontSizeDown;
        private DevExpress.XtraBars.BarButtonItem btnFormatFontStrickethrough;
        private DevExpress.XtraBars.BarButtonItem btnFormatFontDoubleStrikethrough;
        private DevExpress.XtraBars.BarButtonItem btnFormatFontSuperscript;
        private DevExpress.XtraBars.BarButtonItem btnFormatFontSubscript;
        private DevExpress.XtraBars.BarButtonItem btnFormatFontColor;
        private DevExpress.XtraBars.BarButtonItem btnFormatFontHighlightColor;
        private DevExpress.XtraBars.BarButtonItem btnParagraphBullet;
        private DevExpress.XtraBars.BarButtonItem btnParagraphListNumber;
        private DevExpress.XtraBars.BarButtonItem btnParagraphListNumberIndent;
        private DevExpress.XtraBars.BarButtonItem btnParagraphIncreaseIndent;
        private DevExpress.XtraBars.BarButtonItem btnParagraphDecreaseIndent;
        private DevExpress.XtraBars.BarButtonItem btnParagraphWhiteSpace;
        private DevExpress.XtraBars.BarButtonItem btnParagraphAlignLeft;
        private DevExpress.XtraBars.BarButtonItem btnParagraphAlignRight;
        private DevExpress.XtraBars.BarButtonItem btnParagraphAlignCenter;
        private DevExpress.XtraBars.BarButtonItem btnParagraphAlignJustify;
        private DevExpress.XtraBars.BarButtonItem btnParagraphSpacing;
        private DevExpress.XtraBars.BarButtonItem btnParagraphShading;
        private DevExpress.XtraBars.BarButtonItem btnFilePDF;
        private DevExpress.XtraBars.BarButtonItem btnFilePrint;
        private DevExpress.XtraBars.BarButtonItem btnFilePrintPreview;
        private DevExpress.XtraBars.BarButtonItem btnInsertHeader;
        private DevExpress.XtraBars.BarButtonItem btnInsertFooter;
        private DevExpress.XtraBars.BarButtonItem btnInsertPageNumber;
        private DevExpress.XtraBars.BarButtonItem btnInsertPageCount;
        private DevExpress.XtraBars.BarButtonItem btnInsertCloseHeader;
        private DevExpress.XtraBars.BarButtonItem btnInsertToggleHeader;
        private DevExpress.XtraBars.BarButtonItem btnFormatLineEndLeft;
        private DevExpress.XtraBars.BarButtonItem btnDrawLineColor;
        private DevExpress.XtraBars.BarButtonItem btnDrawFillColor;
        private DevExpress.XtraBars.BarButtonItem btnDrawPattern;
        private DevExpress.XtraBars.PopupMenu mnuFillPatterns;
        private DevExpress.XtraBars.BarButtonItem btnDrawFillNone;
        private DevExpress.XtraBars.BarButtonItem btnDrawFillSolid;
        private DevExpress.XtraBars.BarButtonItem btnDrawFillHorizontal;
        private DevExpress.XtraBars.BarButtonItem btnDrawFillVertical;
        private DevExpress.XtraBars.BarButtonItem btnDrawFillForwardDiag;
        private DevExpress.XtraBars.BarButtonItem btnDrawFillBackwardDiag;
        private DevExpress.XtraBars.BarButtonItem btnDrawFillDiagCrossHatch;
        private DevExpress.XtraBars.BarButtonItem btnDrawFillCrossHatch;
        private DevExpress.XtraBars.BarSubItem btnDrawLineStyle;
        /// <summary>
        /// Each line-style item carries its style as a string Tag. Solid through DashDotDot are "1"
        /// to "5", and None is "0", so code that reads the Tag must parse it as a number.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnDrawLineStyleSolid;
        private DevExpress.XtraBars.BarButtonItem btnDrawLineStyleDash;
        private DevExpress.XtraBars.BarButtonItem btnDrawLineStyleDot;
        private DevExpress.XtraBars.BarButtonItem btnDrawLineStyleDashDot;
        private DevExpress.XtraBars.BarButtonItem btnDrawLineStyleDashDotDot;
        private DevExpress.XtraBars.BarButtonItem btnDrawLineStyleNone;
        private DevExpress.XtraBars.BarSubItem btnDrawLineWeight;
        /// <summary>
        /// The Tag holds the weight in points as a string, from "1" to "6", matching the caption.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnLineWeight1;
        private DevExpress.XtraBars.BarButtonItem btnLineWeight2;
        private DevExpress.XtraBars.BarButtonItem btnLineWeight3;
        private DevExpress.XtraBars.BarButtonItem btnLineWeight4;
        private DevExpress.XtraBars.BarButtonItem btnLineWeight5;
        private DevExpress.XtraBars.BarButtonItem btnLineWeight6;
        /// <summary>
        /// Edit is null, so this item shows no editor until one is assigned.
        /// </summary>
        private DevExpress.XtraBars.BarEditItem btnLineWeight;
        private DevExpress.XtraBars.BarButtonGroup barButtonGroup3;
        private DevExpress.XtraBars.BarSubItem btnDrawLineEndLeft;
        private DevExpress.XtraBars.BarButtonItem btnDrawLineEndLeftUp;
        private DevExpress.XtraBars.BarButtonItem btnDrawLineEndLeftDown;
        private DevExpress.XtraBars.BarSubItem btnDrawLineEndRight;
        private DevExpress.XtraBars.BarButtonItem btnDrawRightEndNone;
        private DevExpress.XtraBars.BarButtonItem btnDrawRightEndLineEnd;
        private DevExpress.XtraBars.BarButtonItem btnDrawRightEndArrow;
        private DevExpress.XtraBars.BarButtonItem btnDrawRightEndArrowLine;
        private DevExpress.XtraBars.BarButtonItem btnDrawRightEndEllipse;
        private DevExpress.XtraBars.BarButtonItem btnDrawRightEndDiamond;
        private DevExpress.XtraBars.BarButtonItem btnDrawRightEndOctagon;
        private DevExpress.XtraBars.BarButtonItem btnDrawRightEndRectangle;
        private DevExpress.XtraBars.BarButtonItem btnDrawRightEndOpenArrow;
        private DevExpress.XtraBars.BarButtonItem btnDrawRightEndStealthArrow;
        private DevExpress.XtraBars.BarButtonItem btnDrawRightEndCross;
        private DevExpress.XtraBars.BarButtonGroup barButtonGroup4;
        private DevExpress.XtraBars.BarButtonItem btnDrawLineEndRightUp;
        private DevExpress.XtraBars.BarButtonItem btnDrawLineEndRightDown;
        private DevExpress.XtraBars.BarButtonGroup barButtonGroup5;
        private DevExpress.XtraBars.BarButtonItem btnDrawArrangeRotateLeft;
        private DevExpress.XtraBars.BarButtonItem btnDrawArrangeRotateRight;
        private DevExpress.XtraBars.BarButtonGroup barButtonGroup6;
        private DevExpress.XtraBars.BarButtonItem btnDrawArrangeFlipVert;
        private DevExpress.XtraBars.BarButtonItem btnDrawArrangeFlipHorz;
        private DevExpress.XtraBars.BarButtonItem btnDrawArrangeAlign;
        private DevExpress.XtraBars.PopupMenu mnuDrawAlign;
        private DevExpress.XtraBars.BarButtonItem btnDrawAlignLeft;
        private DevExpress.XtraBars.BarButtonItem btnDrawAlignCenter;
        private DevExpress.XtraBars.BarButtonItem btnDrawAlignRight;
        private DevExpress.XtraBars.BarButtonItem btnDrawAlignTop;
        private DevExpress.XtraBars.BarButtonItem btnDrawAlignMiddle;
        private DevExpress.XtraBars.BarButtonItem btnDrawAlignBottoms;
        private DevExpress.XtraBars.BarButtonItem btnDrawAlignGrid;
        private DevExpress.XtraBars.BarButtonItem btnDrawArrangeSize;
        private DevExpress.XtraBars.PopupMenu mnuDrawSize;
        private DevExpress.XtraBars.BarButtonItem btnDrawSizeWidth;
        private DevExpress.XtraBars.BarButtonItem btnDrawSizeHeight;
        private DevExpress.XtraBars.BarButtonItem btnDrawSizeBoth;
        private DevExpress.XtraBars.BarButtonItem btnDrawArrangeTile;
        private DevExpress.XtraBars.PopupMenu mnuDrawTile;
        private DevExpress.XtraBars.BarButtonItem btnDrawTileLeft;
        private DevExpress.XtraBars.BarButtonItem btnDrawTileRight;
        private DevExpress.XtraBars.BarButtonItem btnDrawTileTop;
        private DevExpress.XtraBars.BarButtonItem btnDrawTileBottom;
        private DevExpress.XtraBars.BarButtonGroup barButtonGroup7;
        private DevExpress.XtraBars.BarButtonItem btnDrawArrangeGroup;
        private DevExpress.XtraBars.BarButtonItem btnDrawArrangeUngroup;
        private DevExpress.XtraBars.BarButtonGroup barButtonGroup8;
        private DevExpress.XtraBars.BarButtonItem btnDrawArrangeFront;
        private DevExpress.XtraBars.BarButtonItem btnDrawArrangeBack;
        private DevExpress.XtraBars.BarButtonItem btnDrawGrid;
        private DevExpress.XtraBars.BarButtonItem btnDrawSnapToGrid;
        private DevExpress.XtraBars.BarCheckItem btnDrawAddText;
        private DevExpress.XtraBars.BarButtonItem btnDataSourceImportXLS;
        private DevExpress.XtraBars.BarButtonItem btnDataSourceImportAddFile;
        private DevExpress.XtraBars.BarButtonItem btnDataSourceImportAddTable;
        private DevExpress.XtraBars.BarButtonItem btnDataSourceImportAddXLS;
        private DevExpress.XtraBars.BarButtonItem btnDrawInsertTable;
        private DevExpress.XtraBars.BarButtonItem btnDrawInsertChart;
        private DevExpress.XtraBars.BarButtonItem btnDrawAddImage;
        private DevExpress.XtraBars.BarButtonItem btnFileNewProject;
        private DevExpress.XtraBars.BarButtonItem btnFormatAlignTop;
        private DevExpress.XtraBars.BarButtonItem btnFormatAlignMiddle;
        private DevExpress.XtraBars.BarButtonItem btnFormatAlignBottom;
        private DevExpress.XtraBars.BarButtonItem barButtonItem4;
        private DevExpress.XtraBars.BarButtonItem btnFont;
        private DevExpress.XtraBars.BarButtonItem btnPageSetup;
        private DevExpress.XtraBars.BarButtonItem btnEditImage;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private DevExpress.XtraBars.BarEditItem barEditItem1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit txtCaption;
        private DevExpress.XtraBars.BarEditItem barEditItem2;
        private DevExpress.XtraEditors.Repository.RepositoryItemRichTextEdit repositoryItemRichTextEdit1;
        private DevExpress.XtraBars.BarEditItem barEditItem3;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit txtDescription;
        private DevExpress.XtraBars.BarButtonItem btnUpdate;
        private DevExpress.XtraBars.BarButtonGroup barButtonGroup1;
        /// <summary>
        /// A check item whose CheckedChanged handler fires on every toggle, including toggles made
        /// from code.
        /// </summary>
        private DevExpress.XtraBars.BarCheckItem chkAdv;
        #endregion

        /// <summary>
        /// Hidden with Visibility Never even though it is linked in ribbonPageGroup2 with a handler
        /// attached.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnMacroManager;
        private DevExpress.XtraBars.BarButtonItem btnAddDataSource;
        private DevExpress.XtraBars.BarButtonItem btnDatasourceEditor;
        private DevExpress.XtraBars.Ribbon.RibbonPage rpProject;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgFile;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup6;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
        private DevExpress.XtraBars.PopupMenu mnuLineEndRight;
        private System.Windows.Forms.SaveFileDialog cdlSave;
        private System.Windows.Forms.OpenFileDialog cdlOpen;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Panel2, which holds the property tabs, is the fixed panel. Resizing the form grows only
        /// the chart side, and the tabs keep SplitterPosition at 357 px.
        /// </summary>
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        /// <summary>
        /// Starts with one side-by-side bar series named "Series 1" on an XY diagram. The designer
        /// builds that series as a local variable, so code can reach it only through the chart's
        /// series collection.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        /// <summary>
        /// Shows one record at a time. FocusedRowChanged and CellValueChanged go to the same
        /// handlers that vgrSeries uses, so those handlers must check which grid raised the event.
        /// </summary>
        private DevExpress.XtraVerticalGrid.VGridControl vgrActive;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnUpdateActive;
        private DevExpress.XtraTab.XtraTabPage tbSeries;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        /// <summary>
        /// Shares vgrActive's FocusedRowChanged and CellValueChanged handlers. It spans both
        /// columns of tableLayoutPanel2, above the Edit Values button row.
        /// </summary>
        private DevExpress.XtraVerticalGrid.VGridControl vgrSeries;
        /// <summary>
        /// Created disabled and hidden. Its Click handler runs only after code both enables it and
        /// shows it.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton btnEditSeries;
        private System.Windows.Forms.ToolStrip toolStrip6;
        private System.Windows.Forms.ToolStripButton btnUpdateChart;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private DevExpress.XtraBars.Ribbon.BackstageViewControl backstageViewControl1;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl1;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem1;
        /// <summary>
        /// A DropDownList, so the user can only pick an existing entry, never type one. Both
        /// SelectedIndexChanged and Click are handled.
        /// </summary>
        private System.Windows.Forms.ToolStripComboBox cmbChartSeries;
        private System.Windows.Forms.ToolStripButton tsbChartAdd;
        private System.Windows.Forms.ToolStripButton tsbChartDelete;
        /// <summary>
        /// Added to the form's Controls at a fixed location and holds fcDataSource. It is not
        /// attached to any editor here.
        /// </summary>
        private DevExpress.XtraEditors.PopupContainerControl popCtrl;
        private DevExpress.XtraEditors.FilterControl fcDataSource;
        private System.Windows.Forms.FontDialog cdlFont;
    }


}
