namespace RENREDOR.Forms.Editors
{
    partial class frmDataSourceEditorMT
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDataSourceEditorMT));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("[Field1]");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("[Field2]");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("[Category1]", new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2});
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("[Field1]");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("[Field2]");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("[Field3]");
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("[Category2]", new System.Windows.Forms.TreeNode[] {
            treeNode4,
            treeNode5,
            treeNode6});
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("Project Properties", new System.Windows.Forms.TreeNode[] {
            treeNode3,
            treeNode7});
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("[Field1]");
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("[Field2]");
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("[Field3]");
            System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("[Field4]");
            System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("[DataSourceName1] - Row", new System.Windows.Forms.TreeNode[] {
            treeNode9,
            treeNode10,
            treeNode11,
            treeNode12});
            System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("Inspection Data", new System.Windows.Forms.TreeNode[] {
            treeNode13});
            System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("[Macro1]");
            System.Windows.Forms.TreeNode treeNode16 = new System.Windows.Forms.TreeNode("[Macro2]");
            System.Windows.Forms.TreeNode treeNode17 = new System.Windows.Forms.TreeNode("Macros", new System.Windows.Forms.TreeNode[] {
            treeNode15,
            treeNode16});
            this.rcMain = new DevExpress.XtraBars.Ribbon.RibbonControl();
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
            this.btnDataSourceColumnInsert = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataSourceColumnDelete = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataSourceFieldFormula = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataSourceImportData = new DevExpress.XtraBars.BarSubItem();
            this.btnDataSourceImportFile = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataSourceImportTable = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataSourceImportXLS = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataSourceImportREST = new DevExpress.XtraBars.BarButtonItem();
            this.btnImportXML = new DevExpress.XtraBars.BarButtonItem();
            this.btnImportSODAAPI = new DevExpress.XtraBars.BarButtonItem();
            this.barLargeButtonItem11 = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataSourceRowRemove = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataSourceRowRemoveAll = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataSourceImportAdd = new DevExpress.XtraBars.BarSubItem();
            this.btnDataSourceImportAddFile = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataSourceImportAddTable = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataSourceImportAddXLS = new DevExpress.XtraBars.BarButtonItem();
            this.btnImportAndAppendJSONWS = new DevExpress.XtraBars.BarButtonItem();
            this.btnImportAndAppendXMLWS = new DevExpress.XtraBars.BarButtonItem();
            this.btnImportSODAAPIAppend = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataSourceCondFormat = new DevExpress.XtraBars.BarButtonItem();
            this.btnNew = new DevExpress.XtraBars.BarButtonItem();
            this.btnOpen = new DevExpress.XtraBars.BarButtonItem();
            this.btnSave = new DevExpress.XtraBars.BarButtonItem();
            this.btnNewPieChart = new DevExpress.XtraBars.BarButtonItem();
            this.mnuAddChartPieSeries = new DevExpress.XtraBars.BarButtonItem();
            this.btnNewBarChart = new DevExpress.XtraBars.BarButtonItem();
            this.mnuAddChartBarSeries = new DevExpress.XtraBars.BarButtonItem();
            this.btnNewLineChart = new DevExpress.XtraBars.BarButtonItem();
            this.mnuAddChartLineSeries = new DevExpress.XtraBars.BarButtonItem();
            this.btnNewWFChart = new DevExpress.XtraBars.BarButtonItem();
            this.mnuAddChartWFSeries = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            this.barHeaderItem1 = new DevExpress.XtraBars.BarHeaderItem();
            this.btnNewChartB = new DevExpress.XtraBars.BarButtonItem();
            this.btnNewChartP = new DevExpress.XtraBars.BarButtonItem();
            this.btnNewChartLine = new DevExpress.XtraBars.BarButtonItem();
            this.btnNewChartWF = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem2 = new DevExpress.XtraBars.BarSubItem();
            this.barHeaderItem2 = new DevExpress.XtraBars.BarHeaderItem();
            this.btnNewSeriesB = new DevExpress.XtraBars.BarButtonItem();
            this.btnNewSeriesP = new DevExpress.XtraBars.BarButtonItem();
            this.btnNewSeriesL = new DevExpress.XtraBars.BarButtonItem();
            this.btnNewSeriesWF = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItem2 = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItem3 = new DevExpress.XtraBars.BarStaticItem();
            this.btnEditSelected = new DevExpress.XtraBars.BarButtonItem();
            this.barCheckItem1 = new DevExpress.XtraBars.BarCheckItem();
            this.barToggleSwitchItem1 = new DevExpress.XtraBars.BarToggleSwitchItem();
            this.barCheckItem2 = new DevExpress.XtraBars.BarCheckItem();
            this.chkPageNumbers = new DevExpress.XtraBars.BarCheckItem();
            this.btnPageSetup = new DevExpress.XtraBars.BarButtonItem();
            this.btnViewCharts = new DevExpress.XtraBars.BarButtonItem();
            this.btnViewSelected = new DevExpress.XtraBars.BarButtonItem();
            this.btnViewMacros = new DevExpress.XtraBars.BarButtonItem();
            this.btnCopy = new DevExpress.XtraBars.BarButtonItem();
            this.btnPaste = new DevExpress.XtraBars.BarButtonItem();
            this.btnDelete = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataSourceRowDuplicate = new DevExpress.XtraBars.BarButtonItem();
            this.btnProperties = new DevExpress.XtraBars.BarButtonItem();
            this.btnRemoveDS = new DevExpress.XtraBars.BarButtonItem();
            this.btnClose = new DevExpress.XtraBars.BarButtonItem();
            this.btnRename = new DevExpress.XtraBars.BarButtonItem();
            this.btnDSProperties = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataSourceUpdateData = new DevExpress.XtraBars.BarSubItem();
            this.btnDataSourceUpdateFile = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataSourceUpdateTable = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataSourceUpdateXLS = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem3 = new DevExpress.XtraBars.BarSubItem();
            this.chkPagePortait = new DevExpress.XtraBars.BarCheckItem();
            this.chkPageLandscape = new DevExpress.XtraBars.BarCheckItem();
            this.btnPageLandscape = new DevExpress.XtraBars.BarButtonItem();
            this.btnPagePortait = new DevExpress.XtraBars.BarButtonItem();
            this.barToggleSwitchItem2 = new DevExpress.XtraBars.BarToggleSwitchItem();
            this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            this.btnPageSetupDialog = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataSourceRowMoveUp = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataSourceRowMoveDown = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataSourceDuplicateColumn = new DevExpress.XtraBars.BarButtonItem();
            this.btnDuplicate = new DevExpress.XtraBars.BarButtonItem();
            this.btnImportManager = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
            this.btnNewView = new DevExpress.XtraBars.BarButtonItem();
            this.btnImageMultiInsert = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataSourceDuplicateRow = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataSourceColumnCopy = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataSourceCopyRowClipBoard = new DevExpress.XtraBars.BarButtonItem();
            this.btnFilterEditor = new DevExpress.XtraBars.BarButtonItem();
            this.btnClearFilter = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem5 = new DevExpress.XtraBars.BarButtonItem();
            this.btnShowFind = new DevExpress.XtraBars.BarButtonItem();
            this.btnColumnChooser = new DevExpress.XtraBars.BarButtonItem();
            this.btnHideColumn = new DevExpress.XtraBars.BarButtonItem();
            this.btnShowCustomization = new DevExpress.XtraBars.BarButtonItem();
            this.btnHiddenColumnList = new DevExpress.XtraBars.BarButtonItem();
            this.popCols = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.lstCols = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.btnShowProp = new DevExpress.XtraBars.BarButtonItem();
            this.btnAddSummaryItem = new DevExpress.XtraBars.BarButtonItem();
            this.btnSaveProject = new DevExpress.XtraBars.BarButtonItem();
            this.btnJointDS = new DevExpress.XtraBars.BarButtonItem();
            this.barEditItem1 = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.btnListDS = new DevExpress.XtraBars.BarButtonItem();
            this.popDSList = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.lstDS = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.btnFindDuplicates = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem6 = new DevExpress.XtraBars.BarButtonItem();
            this.btnRelationManager = new DevExpress.XtraBars.BarButtonItem();
            this.btnMacroManager = new DevExpress.XtraBars.BarButtonItem();
            this.btnAdd = new DevExpress.XtraBars.BarButtonItem();
            this.btnConfigCommon = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem7 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem4 = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItem8 = new DevExpress.XtraBars.BarButtonItem();
            this.btnRemoveDuplicates = new DevExpress.XtraBars.BarButtonItem();
            this.btnSearch = new DevExpress.XtraBars.BarButtonItem();
            this.btnReplace = new DevExpress.XtraBars.BarButtonItem();
            this.btnAddRowLarge = new DevExpress.XtraBars.BarButtonItem();
            this.btnRecalc = new DevExpress.XtraBars.BarButtonItem();
            this.btnFillColumns = new DevExpress.XtraBars.BarButtonItem();
            this.btnShowPreview = new DevExpress.XtraBars.BarButtonItem();
            this.btnCustomReport = new DevExpress.XtraBars.BarButtonItem();
            this.btnEditDMSInspectionTable = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataSourceRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem9 = new DevExpress.XtraBars.BarButtonItem();
            this.chkDmsTable = new DevExpress.XtraBars.BarCheckItem();
            this.btnAddToDms = new DevExpress.XtraBars.BarButtonItem();
            this.btnDMSConfigure = new DevExpress.XtraBars.BarButtonItem();
            this.rpDataSource = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup5 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup4 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup12 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPage4 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup11 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPage3 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup3 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup10 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup9 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPage5 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup7 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup8 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPage2 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup6 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.repositoryItemPopupContainerEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            this.repositoryItemPopupContainerEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            this.mnuDataSourceBarSeries = new DevExpress.XtraBars.PopupMenu(this.components);
            this.mnuDataSourcePieSeries = new DevExpress.XtraBars.PopupMenu(this.components);
            this.mnuDataSourceLineSeries = new DevExpress.XtraBars.PopupMenu(this.components);
            this.mnuDataSourceWFSeries = new DevExpress.XtraBars.PopupMenu(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tbMain = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.printingSystem1 = new DevExpress.XtraPrinting.PrintingSystem(this.components);
            this.cdlOpen = new System.Windows.Forms.OpenFileDialog();
            this.cdlSave = new System.Windows.Forms.SaveFileDialog();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.dpPreview = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer1 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.picPreview = new DevExpress.XtraEditors.PictureEdit();
            this.panelContainer1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dpChart = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.gcCharts = new DevExpress.XtraBars.Ribbon.GalleryControl();
            this.galleryControlClient1 = new DevExpress.XtraBars.Ribbon.GalleryControlClient();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.mnuNewBarChart = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuNewPieChart = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuNewLineChart = new System.Windows.Forms.ToolStripMenuItem();
            this.newWaveformChartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createNewPointChartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.createNewLegendToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton2 = new System.Windows.Forms.ToolStripDropDownButton();
            this.addColumnAsBarSeriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addColumnAsPieSeriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addLineSeriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addAsPointSeriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnEditChart = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDeleteChart = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.dpMacro = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel2_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.tvFields = new System.Windows.Forms.TreeView();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButton3 = new System.Windows.Forms.ToolStripDropDownButton();
            this.newProjectPropertyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newCounterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newMacroToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbMacroEdit_Fields = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbMacroDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbShowMacroManager = new System.Windows.Forms.ToolStripButton();
            this.tsbFieldsOpen = new System.Windows.Forms.ToolStripButton();
            this.tsbFieldsSave = new System.Windows.Forms.ToolStripButton();
            this.dpRow = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel3_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.xtcProp = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.vgrMain = new DevExpress.XtraVerticalGrid.VGridControl();
            this.toolStrip5 = new System.Windows.Forms.ToolStrip();
            this.tsbUserPropAdd = new System.Windows.Forms.ToolStripDropDownButton();
            this.textFieldToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.numberFieldToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageFieldToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageWithCommentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.videoFieldToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.yesNoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.dateSourceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.categoryHeadingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.otherTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbUserPropEdit = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbUserPropDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbUserPropMoveUp = new System.Windows.Forms.ToolStripButton();
            this.tsbUserPropMoveDown = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.vgrDoc = new DevExpress.XtraVerticalGrid.VGridControl();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButton4 = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmAddDocFieldText = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAddDocFieldNumber = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAddDocFieldImage = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAddDocFieldImageComment = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAddDocFieldVideo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAddDocFieldYesNo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmAddDocFieldCat = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmAddDocFieldOther = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbDocPropEdit = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbDocPropDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbDocPropUp = new System.Windows.Forms.ToolStripButton();
            this.tsbDocPropDown = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.xtRow = new DevExpress.XtraTab.XtraTabPage();
            this.btnProjectProperties = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.rcMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popCols)).BeginInit();
            this.popCols.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lstCols)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popDSList)).BeginInit();
            this.popDSList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lstDS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mnuDataSourceBarSeries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mnuDataSourcePieSeries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mnuDataSourceLineSeries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mnuDataSourceWFSeries)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.tbMain.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.dpPreview.SuspendLayout();
            this.controlContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPreview.Properties)).BeginInit();
            this.panelContainer1.SuspendLayout();
            this.dpChart.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcCharts)).BeginInit();
            this.gcCharts.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.dpMacro.SuspendLayout();
            this.dockPanel2_Container.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.dpRow.SuspendLayout();
            this.dockPanel3_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtcProp)).BeginInit();
            this.xtcProp.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vgrMain)).BeginInit();
            this.toolStrip5.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vgrDoc)).BeginInit();
            this.toolStrip3.SuspendLayout();
            this.SuspendLayout();
            // 
            // rcMain
            // 
            this.rcMain.AllowMinimizeRibbon = false;
            // 
            // 
            // 
            this.rcMain.ExpandCollapseItem.Id = 0;
            this.rcMain.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.rcMain.ExpandCollapseItem,
            this.rcMain.SearchEditItem,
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
            this.btnDataSourceColumnInsert,
            this.btnDataSourceColumnDelete,
            this.btnDataSourceFieldFormula,
            this.btnDataSourceImportData,
            this.btnDataSourceImportFile,
            this.btnDataSourceImportTable,
            this.btnDataSourceImportXLS,
            this.barLargeButtonItem11,
            this.btnDataSourceRowRemove,
            this.btnDataSourceRowRemoveAll,
            this.btnDataSourceImportAdd,
            this.btnDataSourceImportAddFile,
            this.btnDataSourceImportAddTable,
            this.btnDataSourceImportAddXLS,
            this.btnDataSourceCondFormat,
            this.btnNew,
            this.btnOpen,
            this.btnSave,
            this.btnNewPieChart,
            this.mnuAddChartPieSeries,
            this.btnNewBarChart,
            this.mnuAddChartBarSeries,
            this.btnNewLineChart,
            this.mnuAddChartLineSeries,
            this.btnNewWFChart,
            this.mnuAddChartWFSeries,
            this.barButtonItem1,
            this.barSubItem1,
            this.barSubItem2,
            this.btnNewChartB,
            this.btnNewChartP,
            this.btnNewChartLine,
            this.btnNewChartWF,
            this.btnNewSeriesB,
            this.btnNewSeriesP,
            this.btnNewSeriesL,
            this.btnNewSeriesWF,
            this.barStaticItem1,
            this.barStaticItem2,
            this.barStaticItem3,
            this.btnEditSelected,
            this.barHeaderItem1,
            this.barHeaderItem2,
            this.barCheckItem1,
            this.barToggleSwitchItem1,
            this.barCheckItem2,
            this.chkPageNumbers,
            this.btnPageSetup,
            this.btnViewCharts,
            this.btnViewSelected,
            this.btnViewMacros,
            this.btnCopy,
            this.btnPaste,
            this.btnDelete,
            this.btnDataSourceRowDuplicate,
            this.btnProperties,
            this.btnRemoveDS,
            this.btnClose,
            this.btnRename,
            this.btnDSProperties,
            this.barButtonItem2,
            this.btnDataSourceUpdateData,
            this.btnDataSourceUpdateFile,
            this.btnDataSourceUpdateTable,
            this.btnDataSourceUpdateXLS,
            this.barSubItem3,
            this.btnPageLandscape,
            this.btnPagePortait,
            this.barToggleSwitchItem2,
            this.barButtonItem3,
            this.chkPageLandscape,
            this.chkPagePortait,
            this.btnPageSetupDialog,
            this.btnDataSourceRowMoveUp,
            this.btnDataSourceRowMoveDown,
            this.btnDataSourceDuplicateColumn,
            this.btnDuplicate,
            this.btnImportManager,
            this.barButtonItem4,
            this.btnNewView,
            this.btnImageMultiInsert,
            this.btnDataSourceDuplicateRow,
            this.btnDataSourceColumnCopy,
            this.btnDataSourceCopyRowClipBoard,
            this.btnFilterEditor,
            this.btnClearFilter,
            this.barButtonItem5,
            this.btnShowFind,
            this.btnColumnChooser,
            this.btnHideColumn,
            this.btnShowCustomization,
            this.btnHiddenColumnList,
            this.btnShowProp,
            this.btnAddSummaryItem,
            this.btnSaveProject,
            this.btnJointDS,
            this.barEditItem1,
            this.btnListDS,
            this.btnRemoveDuplicates,
            this.btnSearch,
            this.btnReplace,
            this.btnFindDuplicates,
            this.btnAddRowLarge,
            this.btnDataSourceImportREST,
            this.btnImportXML,
            this.btnImportAndAppendJSONWS,
            this.btnImportAndAppendXMLWS,
            this.btnImportSODAAPI,
            this.btnImportSODAAPIAppend,
            this.barButtonItem6,
            this.btnRelationManager,
            this.btnMacroManager,
            this.btnAdd,
            this.btnConfigCommon,
            this.barButtonItem7,
            this.barSubItem4,
            this.barButtonItem8,
            this.btnRecalc,
            this.btnFillColumns,
            this.btnShowPreview,
            this.btnCustomReport,
            this.btnEditDMSInspectionTable,
            this.btnDataSourceRefresh,
            this.barButtonItem9,
            this.chkDmsTable,
            this.btnAddToDms,
            this.btnDMSConfigure});
            this.rcMain.Location = new System.Drawing.Point(0, 0);
            this.rcMain.MaxItemId = 14;
            this.rcMain.Name = "rcMain";
            this.rcMain.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.rpDataSource,
            this.ribbonPage4,
            this.ribbonPage3,
            this.ribbonPage5,
            this.ribbonPage1,
            this.ribbonPage2});
            this.rcMain.QuickToolbarItemLinks.Add(this.btnClose);
            this.rcMain.QuickToolbarItemLinks.Add(this.btnCopy, true);
            this.rcMain.QuickToolbarItemLinks.Add(this.btnPaste);
            this.rcMain.QuickToolbarItemLinks.Add(this.btnRecalc, true);
            this.rcMain.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemPopupContainerEdit2,
            this.repositoryItemPopupContainerEdit3,
            this.repositoryItemCheckEdit1});
            this.rcMain.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.ShowOnMultiplePages;
            this.rcMain.ShowToolbarCustomizeItem = false;
            this.rcMain.Size = new System.Drawing.Size(1150, 158);
            this.rcMain.Toolbar.ShowCustomizeItem = false;
            this.rcMain.TransparentEditorsMode = DevExpress.Utils.DefaultBoolean.True;
            this.rcMain.Click += new System.EventHandler(this.rcMain_Click);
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
            // btnDataSourceColumnInsert
            // 
            this.btnDataSourceColumnInsert.Caption = "Insert";
            this.btnDataSourceColumnInsert.Id = 431;
            this.btnDataSourceColumnInsert.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.False;
            this.btnDataSourceColumnInsert.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDataSourceColumnInsert.ImageOptions.Image")));
            this.btnDataSourceColumnInsert.Name = "btnDataSourceColumnInsert";
            this.btnDataSourceColumnInsert.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDataSourceColumnInsert_ItemClick);
            // 
            // btnDataSourceColumnDelete
            // 
            this.btnDataSourceColumnDelete.Caption = "Delete";
            this.btnDataSourceColumnDelete.Id = 432;
            this.btnDataSourceColumnDelete.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDataSourceColumnDelete.ImageOptions.Image")));
            this.btnDataSourceColumnDelete.Name = "btnDataSourceColumnDelete";
            this.btnDataSourceColumnDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDataSourceColumnDelete_ItemClick);
            // 
            // btnDataSourceFieldFormula
            // 
            this.btnDataSourceFieldFormula.Caption = "Properties";
            this.btnDataSourceFieldFormula.Id = 433;
            this.btnDataSourceFieldFormula.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDataSourceFieldFormula.ImageOptions.Image")));
            this.btnDataSourceFieldFormula.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control));
            this.btnDataSourceFieldFormula.Name = "btnDataSourceFieldFormula";
            this.btnDataSourceFieldFormula.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnDataSourceFieldFormula.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDataSourceFieldFormula_ItemClick);
            // 
            // btnDataSourceImportData
            // 
            this.btnDataSourceImportData.Caption = "Import && Replace";
            this.btnDataSourceImportData.Hint = "Import and replace any existing items in the data source";
            this.btnDataSourceImportData.Id = 445;
            this.btnDataSourceImportData.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDataSourceImportData.ImageOptions.Image")));
            this.btnDataSourceImportData.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Control));
            this.btnDataSourceImportData.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDataSourceImportFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDataSourceImportTable),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDataSourceImportXLS),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.None, false, this.btnDataSourceImportREST, false),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.None, false, this.btnImportXML, false),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnImportSODAAPI)});
            this.btnDataSourceImportData.Name = "btnDataSourceImportData";
            // 
            // btnDataSourceImportFile
            // 
            this.btnDataSourceImportFile.Caption = "&File";
            this.btnDataSourceImportFile.Id = 446;
            this.btnDataSourceImportFile.Name = "btnDataSourceImportFile";
            this.btnDataSourceImportFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDataSourceImportAddFile_ItemClick);
            // 
            // btnDataSourceImportTable
            // 
            this.btnDataSourceImportTable.Caption = "&Database Table";
            this.btnDataSourceImportTable.Id = 447;
            this.btnDataSourceImportTable.Name = "btnDataSourceImportTable";
            this.btnDataSourceImportTable.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDataSourceImportAddTable_ItemClick);
            // 
            // btnDataSourceImportXLS
            // 
            this.btnDataSourceImportXLS.Caption = "&Excel/CSV Spreadsheet";
            this.btnDataSourceImportXLS.Id = 448;
            this.btnDataSourceImportXLS.Name = "btnDataSourceImportXLS";
            this.btnDataSourceImportXLS.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDataSourceImportAddXLS_ItemClick);
            // 
            // btnDataSourceImportREST
            // 
            this.btnDataSourceImportREST.Caption = "JSON Web Service";
            this.btnDataSourceImportREST.Id = 697;
            this.btnDataSourceImportREST.Name = "btnDataSourceImportREST";
            this.btnDataSourceImportREST.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
            this.btnDataSourceImportREST.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barImportJSON_ItemClick);
            // 
            // btnImportXML
            // 
            this.btnImportXML.Caption = "XML Web Service";
            this.btnImportXML.Id = 698;
            this.btnImportXML.Name = "btnImportXML";
            this.btnImportXML.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
            // 
            // btnImportSODAAPI
            // 
            this.btnImportSODAAPI.Id = 5;
            this.btnImportSODAAPI.Name = "btnImportSODAAPI";
            // 
            // barLargeButtonItem11
            // 
            this.barLargeButtonItem11.Caption = "Add Row";
            this.barLargeButtonItem11.Hint = "Add data row";
            this.barLargeButtonItem11.Id = 449;
            this.barLargeButtonItem11.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("c.ImageOptions.Image")));
            this.barLargeButtonItem11.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("c.ImageOptions.LargeImage")));
            this.barLargeButtonItem11.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control));
            this.barLargeButtonItem11.Name = "c";
            this.barLargeButtonItem11.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.barLargeButtonItem11.ShortcutKeyDisplayString = "Ctrl+A";
            this.barLargeButtonItem11.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDataSourceRowAdd_ItemClick);
            // 
            // btnDataSourceRowRemove
            // 
            this.btnDataSourceRowRemove.Caption = "Remove Row";
            this.btnDataSourceRowRemove.Hint = "Remove selected row";
            this.btnDataSourceRowRemove.Id = 450;
            this.btnDataSourceRowRemove.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDataSourceRowRemove.ImageOptions.Image")));
            this.btnDataSourceRowRemove.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnDataSourceRowRemove.ImageOptions.LargeImage")));
            this.btnDataSourceRowRemove.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Control));
            this.btnDataSourceRowRemove.Name = "btnDataSourceRowRemove";
            this.btnDataSourceRowRemove.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.btnDataSourceRowRemove.ShortcutKeyDisplayString = "Ctrl+D";
            this.btnDataSourceRowRemove.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDataSourceRowRemove_ItemClick);
            // 
            // btnDataSourceRowRemoveAll
            // 
            this.btnDataSourceRowRemoveAll.Caption = "Remove All";
            this.btnDataSourceRowRemoveAll.Hint = "Remove all rows from the data source";
            this.btnDataSourceRowRemoveAll.Id = 451;
            this.btnDataSourceRowRemoveAll.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDataSourceRowRemoveAll.ImageOptions.Image")));
            this.btnDataSourceRowRemoveAll.Name = "btnDataSourceRowRemoveAll";
            this.btnDataSourceRowRemoveAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDataSourceRowRemoveAll_ItemClick);
            // 
            // btnDataSourceImportAdd
            // 
            this.btnDataSourceImportAdd.Caption = "Import && Append";
            this.btnDataSourceImportAdd.Hint = "Import and append new items to the end of the data source.";
            this.btnDataSourceImportAdd.Id = 455;
            this.btnDataSourceImportAdd.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDataSourceImportAdd.ImageOptions.Image")));
            this.btnDataSourceImportAdd.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Control));
            this.btnDataSourceImportAdd.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDataSourceImportAddFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDataSourceImportAddTable),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDataSourceImportAddXLS),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnImportAndAppendJSONWS),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnImportAndAppendXMLWS),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnImportSODAAPIAppend)});
            this.btnDataSourceImportAdd.Name = "btnDataSourceImportAdd";
            // 
            // btnDataSourceImportAddFile
            // 
            this.btnDataSourceImportAddFile.Caption = "&File";
            this.btnDataSourceImportAddFile.Id = 456;
            this.btnDataSourceImportAddFile.Name = "btnDataSourceImportAddFile";
            this.btnDataSourceImportAddFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDataSourceImportAddFile_ItemClick);
            // 
            // btnDataSourceImportAddTable
            // 
            this.btnDataSourceImportAddTable.Caption = "&Database Table";
            this.btnDataSourceImportAddTable.Id = 457;
            this.btnDataSourceImportAddTable.Name = "btnDataSourceImportAddTable";
            this.btnDataSourceImportAddTable.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDataSourceImportAddTable_ItemClick);
            // 
            // btnDataSourceImportAddXLS
            // 
            this.btnDataSourceImportAddXLS.Caption = "&Excel Spreadsheet";
            this.btnDataSourceImportAddXLS.Id = 458;
            this.btnDataSourceImportAddXLS.Name = "btnDataSourceImportAddXLS";
            this.btnDataSourceImportAddXLS.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDataSourceImportAddXLS_ItemClick);
            // 
            // btnImportAndAppendJSONWS
            // 
            this.btnImportAndAppendJSONWS.Caption = "From JSON Web Service";
            this.btnImportAndAppendJSONWS.Id = 699;
            this.btnImportAndAppendJSONWS.Name = "btnImportAndAppendJSONWS";
            this.btnImportAndAppendJSONWS.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
            this.btnImportAndAppendJSONWS.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barImportJSON_ItemClick);
            // 
            // btnImportAndAppendXMLWS
            // 
            this.btnImportAndAppendXMLWS.Caption = "From XML Web Service";
            this.btnImportAndAppendXMLWS.Id = 700;
            this.btnImportAndAppendXMLWS.Name = "btnImportAndAppendXMLWS";
            this.btnImportAndAppendXMLWS.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
            // 
            // btnImportSODAAPIAppend
            // 
            this.btnImportSODAAPIAppend.Id = 6;
            this.btnImportSODAAPIAppend.Name = "btnImportSODAAPIAppend";
            // 
            // btnDataSourceCondFormat
            // 
            this.btnDataSourceCondFormat.Caption = "Formatting";
            this.btnDataSourceCondFormat.Id = 551;
            this.btnDataSourceCondFormat.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDataSourceCondFormat.ImageOptions.Image")));
            this.btnDataSourceCondFormat.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnDataSourceCondFormat.ImageOptions.LargeImage")));
            this.btnDataSourceCondFormat.Name = "btnDataSourceCondFormat";
            this.btnDataSourceCondFormat.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.btnDataSourceCondFormat.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDataSourceCondFormat_ItemClick);
            // 
            // btnNew
            // 
            this.btnNew.Caption = "Add";
            this.btnNew.Id = 601;
            this.btnNew.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnNew.ImageOptions.Image")));
            this.btnNew.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnNew.ImageOptions.LargeImage")));
            this.btnNew.Name = "btnNew";
            this.btnNew.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.btnNew.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnNew_ItemClick);
            // 
            // btnOpen
            // 
            this.btnOpen.Caption = "Load";
            this.btnOpen.Id = 602;
            this.btnOpen.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnOpen.ImageOptions.Image")));
            this.btnOpen.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnOpen.ImageOptions.LargeImage")));
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.btnOpen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnOpen_ItemClick);
            // 
            // btnSave
            // 
            this.btnSave.Caption = "Export";
            this.btnSave.Id = 603;
            this.btnSave.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.ImageOptions.Image")));
            this.btnSave.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnSave.ImageOptions.LargeImage")));
            this.btnSave.Name = "btnSave";
            this.btnSave.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.btnSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSave_ItemClick);
            // 
            // btnNewPieChart
            // 
            this.btnNewPieChart.Caption = "New pie chart from column";
            this.btnNewPieChart.Id = 608;
            this.btnNewPieChart.Name = "btnNewPieChart";
            this.btnNewPieChart.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDataSourcePie_ItemClick);
            // 
            // mnuAddChartPieSeries
            // 
            this.mnuAddChartPieSeries.Caption = "Add column to an existing chart...";
            this.mnuAddChartPieSeries.Id = 609;
            this.mnuAddChartPieSeries.Name = "mnuAddChartPieSeries";
            this.mnuAddChartPieSeries.Tag = "pie";
            this.mnuAddChartPieSeries.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuAddChartSeries_ItemClick);
            // 
            // btnNewBarChart
            // 
            this.btnNewBarChart.Caption = "New bar chart from column";
            this.btnNewBarChart.Id = 610;
            this.btnNewBarChart.Name = "btnNewBarChart";
            this.btnNewBarChart.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDataSourceBarColumn_ItemClick);
            // 
            // mnuAddChartBarSeries
            // 
            this.mnuAddChartBarSeries.Caption = "Add column to an existing chart...";
            this.mnuAddChartBarSeries.Id = 611;
            this.mnuAddChartBarSeries.Name = "mnuAddChartBarSeries";
            this.mnuAddChartBarSeries.Tag = "bar";
            this.mnuAddChartBarSeries.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuAddChartSeries_ItemClick);
            // 
            // btnNewLineChart
            // 
            this.btnNewLineChart.Caption = "New line chart from column";
            this.btnNewLineChart.Id = 612;
            this.btnNewLineChart.Name = "btnNewLineChart";
            this.btnNewLineChart.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDataSourceLine_ItemClick);
            // 
            // mnuAddChartLineSeries
            // 
            this.mnuAddChartLineSeries.Caption = "Add column to an existing chart...";
            this.mnuAddChartLineSeries.Id = 613;
            this.mnuAddChartLineSeries.Name = "mnuAddChartLineSeries";
            this.mnuAddChartLineSeries.Tag = "line";
            this.mnuAddChartLineSeries.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuAddChartSeries_ItemClick);
            // 
            // btnNewWFChart
            // 
            this.btnNewWFChart.Caption = "New waveform chart from column";
            this.btnNewWFChart.Id = 614;
            this.btnNewWFChart.Name = "btnNewWFChart";
            this.btnNewWFChart.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDataSourceWaveForm_ItemClick);
            // 
            // mnuAddChartWFSeries
            // 
            this.mnuAddChartWFSeries.Caption = "Add column to an existing chart...";
            this.mnuAddChartWFSeries.Id = 615;
            this.mnuAddChartWFSeries.Name = "mnuAddChartWFSeries";
            this.mnuAddChartWFSeries.Tag = "wf";
            this.mnuAddChartWFSeries.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuAddChartSeries_ItemClick);
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "Add to new Bar Chart";
            this.barButtonItem1.Id = 620;
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // barSubItem1
            // 
            this.barSubItem1.Caption = "New Chart";
            this.barSubItem1.Id = 621;
            this.barSubItem1.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barSubItem1.ImageOptions.Image")));
            this.barSubItem1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barHeaderItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnNewChartB),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnNewChartP),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnNewChartLine),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnNewChartWF)});
            this.barSubItem1.Name = "barSubItem1";
            // 
            // barHeaderItem1
            // 
            this.barHeaderItem1.Caption = "Selected Columns:";
            this.barHeaderItem1.Id = 635;
            this.barHeaderItem1.Name = "barHeaderItem1";
            // 
            // btnNewChartB
            // 
            this.btnNewChartB.Caption = "Add to a new Bar Chart";
            this.btnNewChartB.Id = 623;
            this.btnNewChartB.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnNewChartB.ImageOptions.Image")));
            this.btnNewChartB.Name = "btnNewChartB";
            this.btnNewChartB.Tag = "bar";
            this.btnNewChartB.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnNewChartB_ItemClick);
            // 
            // btnNewChartP
            // 
            this.btnNewChartP.Caption = "Add to a new Pie Chart";
            this.btnNewChartP.Id = 624;
            this.btnNewChartP.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnNewChartP.ImageOptions.Image")));
            this.btnNewChartP.Name = "btnNewChartP";
            this.btnNewChartP.Tag = "pie";
            this.btnNewChartP.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnNewChartB_ItemClick);
            // 
            // btnNewChartLine
            // 
            this.btnNewChartLine.Caption = "Add to a new Line Chart";
            this.btnNewChartLine.Id = 625;
            this.btnNewChartLine.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnNewChartLine.ImageOptions.Image")));
            this.btnNewChartLine.Name = "btnNewChartLine";
            this.btnNewChartLine.Tag = "line";
            this.btnNewChartLine.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnNewChartB_ItemClick);
            // 
            // btnNewChartWF
            // 
            this.btnNewChartWF.Caption = "Add to a new Waveform Chart";
            this.btnNewChartWF.Id = 626;
            this.btnNewChartWF.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnNewChartWF.ImageOptions.Image")));
            this.btnNewChartWF.Name = "btnNewChartWF";
            this.btnNewChartWF.Tag = "wf";
            this.btnNewChartWF.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnNewChartB_ItemClick);
            // 
            // barSubItem2
            // 
            this.barSubItem2.Caption = "New Series";
            this.barSubItem2.Id = 622;
            this.barSubItem2.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barSubItem2.ImageOptions.Image")));
            this.barSubItem2.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barSubItem2.ImageOptions.LargeImage")));
            this.barSubItem2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barHeaderItem2),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnNewSeriesB),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnNewSeriesP),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnNewSeriesL)});
            this.barSubItem2.Name = "barSubItem2";
            this.barSubItem2.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            // 
            // barHeaderItem2
            // 
            this.barHeaderItem2.Caption = "Selected Columns:";
            this.barHeaderItem2.Id = 636;
            this.barHeaderItem2.Name = "barHeaderItem2";
            // 
            // btnNewSeriesB
            // 
            this.btnNewSeriesB.Caption = "Add as Bar Series";
            this.btnNewSeriesB.Id = 627;
            this.btnNewSeriesB.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnNewSeriesB.ImageOptions.Image")));
            this.btnNewSeriesB.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnNewSeriesB.ImageOptions.LargeImage")));
            this.btnNewSeriesB.Name = "btnNewSeriesB";
            this.btnNewSeriesB.Tag = "bar";
            this.btnNewSeriesB.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnNewSeriesB_ItemClick);
            // 
            // btnNewSeriesP
            // 
            this.btnNewSeriesP.Caption = "Add as Pie Series";
            this.btnNewSeriesP.Id = 628;
            this.btnNewSeriesP.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnNewSeriesP.ImageOptions.Image")));
            this.btnNewSeriesP.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnNewSeriesP.ImageOptions.LargeImage")));
            this.btnNewSeriesP.Name = "btnNewSeriesP";
            this.btnNewSeriesP.Tag = "pie";
            this.btnNewSeriesP.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnNewSeriesB_ItemClick);
            // 
            // btnNewSeriesL
            // 
            this.btnNewSeriesL.Caption = "Add as Line Series";
            this.btnNewSeriesL.Id = 629;
            this.btnNewSeriesL.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnNewSeriesL.ImageOptions.Image")));
            this.btnNewSeriesL.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnNewSeriesL.ImageOptions.LargeImage")));
            this.btnNewSeriesL.Name = "btnNewSeriesL";
            this.btnNewSeriesL.Tag = "line";
            this.btnNewSeriesL.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnNewSeriesB_ItemClick);
            // 
            // btnNewSeriesWF
            // 
            this.btnNewSeriesWF.Caption = "Waveform Series";
            this.btnNewSeriesWF.Id = 630;
            this.btnNewSeriesWF.Name = "btnNewSeriesWF";
            this.btnNewSeriesWF.Tag = "wf";
            this.btnNewSeriesWF.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnNewSeriesB_ItemClick);
            // 
            // barStaticItem1
            // 
            this.barStaticItem1.Caption = "barStaticItem1";
            this.barStaticItem1.Id = 631;
            this.barStaticItem1.Name = "barStaticItem1";
            // 
            // barStaticItem2
            // 
            this.barStaticItem2.Caption = "Selected Columns:";
            this.barStaticItem2.Id = 632;
            this.barStaticItem2.Name = "barStaticItem2";
            // 
            // barStaticItem3
            // 
            this.barStaticItem3.Caption = "Selected Columns:";
            this.barStaticItem3.Id = 633;
            this.barStaticItem3.Name = "barStaticItem3";
            // 
            // btnEditSelected
            // 
            this.btnEditSelected.Caption = "barButtonItem2";
            this.btnEditSelected.Id = 634;
            this.btnEditSelected.Name = "btnEditSelected";
            // 
            // barCheckItem1
            // 
            this.barCheckItem1.Caption = "barCheckItem1";
            this.barCheckItem1.Id = 637;
            this.barCheckItem1.Name = "barCheckItem1";
            // 
            // barToggleSwitchItem1
            // 
            this.barToggleSwitchItem1.Caption = "barToggleSwitchItem1";
            this.barToggleSwitchItem1.Id = 638;
            this.barToggleSwitchItem1.Name = "barToggleSwitchItem1";
            // 
            // barCheckItem2
            // 
            this.barCheckItem2.Caption = "Use ";
            this.barCheckItem2.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeText;
            this.barCheckItem2.Id = 639;
            this.barCheckItem2.Name = "barCheckItem2";
            // 
            // chkPageNumbers
            // 
            this.chkPageNumbers.Caption = "Show Page Numbers";
            this.chkPageNumbers.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeText;
            this.chkPageNumbers.Id = 640;
            this.chkPageNumbers.Name = "chkPageNumbers";
            // 
            // btnPageSetup
            // 
            this.btnPageSetup.Caption = "Page Setup";
            this.btnPageSetup.Hint = "Setup page numbering etc.";
            this.btnPageSetup.Id = 641;
            this.btnPageSetup.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnPageSetup.ImageOptions.Image")));
            this.btnPageSetup.Name = "btnPageSetup";
            this.btnPageSetup.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnPageSetup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPageSetup_ItemClick);
            // 
            // btnViewCharts
            // 
            this.btnViewCharts.Caption = "Charts & Legends";
            this.btnViewCharts.Id = 642;
            this.btnViewCharts.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnViewCharts.ImageOptions.Image")));
            this.btnViewCharts.Name = "btnViewCharts";
            this.btnViewCharts.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnViewCharts.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnViewCharts_ItemClick);
            // 
            // btnViewSelected
            // 
            this.btnViewSelected.Caption = "Selected Row";
            this.btnViewSelected.Id = 643;
            this.btnViewSelected.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnViewSelected.ImageOptions.Image")));
            this.btnViewSelected.Name = "btnViewSelected";
            this.btnViewSelected.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnViewSelected_ItemClick);
            // 
            // btnViewMacros
            // 
            this.btnViewMacros.Caption = "Project  Browser";
            this.btnViewMacros.Id = 644;
            this.btnViewMacros.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnViewMacros.ImageOptions.Image")));
            this.btnViewMacros.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnViewMacros.ImageOptions.LargeImage")));
            this.btnViewMacros.Name = "btnViewMacros";
            this.btnViewMacros.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.btnViewMacros.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnViewMacros_ItemClick);
            // 
            // btnCopy
            // 
            this.btnCopy.Caption = "Copy";
            this.btnCopy.Id = 645;
            this.btnCopy.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnCopy.ImageOptions.Image")));
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCopy_ItemClick);
            // 
            // btnPaste
            // 
            this.btnPaste.Caption = "Paste";
            this.btnPaste.Id = 646;
            this.btnPaste.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnPaste.ImageOptions.Image")));
            this.btnPaste.Name = "btnPaste";
            this.btnPaste.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPaste_ItemClick);
            // 
            // btnDelete
            // 
            this.btnDelete.Caption = "Delete";
            this.btnDelete.Id = 647;
            this.btnDelete.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.ImageOptions.Image")));
            this.btnDelete.Name = "btnDelete";
            // 
            // btnDataSourceRowDuplicate
            // 
            this.btnDataSourceRowDuplicate.Caption = "Duplicate";
            this.btnDataSourceRowDuplicate.Id = 648;
            this.btnDataSourceRowDuplicate.Name = "btnDataSourceRowDuplicate";
            // 
            // btnProperties
            // 
            this.btnProperties.Caption = "Properties";
            this.btnProperties.Enabled = false;
            this.btnProperties.Id = 649;
            this.btnProperties.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnProperties.ImageOptions.Image")));
            this.btnProperties.Name = "btnProperties";
            this.btnProperties.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnProperties.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnProperties_ItemClick);
            // 
            // btnRemoveDS
            // 
            this.btnRemoveDS.Caption = "Remove";
            this.btnRemoveDS.Id = 650;
            this.btnRemoveDS.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveDS.ImageOptions.Image")));
            this.btnRemoveDS.Name = "btnRemoveDS";
            this.btnRemoveDS.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.btnRemoveDS.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRemoveDS_ItemClick);
            // 
            // btnClose
            // 
            this.btnClose.Caption = "Close";
            this.btnClose.Hint = "Close the editor and update all reports.";
            this.btnClose.Id = 651;
            this.btnClose.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnClose.ImageOptions.Image")));
            this.btnClose.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnClose.ImageOptions.LargeImage")));
            this.btnClose.Name = "btnClose";
            this.btnClose.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnClose.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnClose_ItemClick);
            // 
            // btnRename
            // 
            this.btnRename.Caption = "Rename";
            this.btnRename.Id = 652;
            this.btnRename.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnRename.ImageOptions.Image")));
            this.btnRename.Name = "btnRename";
            this.btnRename.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRename_ItemClick);
            // 
            // btnDSProperties
            // 
            this.btnDSProperties.Caption = "Settings";
            this.btnDSProperties.Hint = "Show settings for the selected data source";
            this.btnDSProperties.Id = 653;
            this.btnDSProperties.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDSProperties.ImageOptions.Image")));
            this.btnDSProperties.Name = "btnDSProperties";
            this.btnDSProperties.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDSProperties_ItemClick);
            // 
            // barButtonItem2
            // 
            this.barButtonItem2.Caption = "barButtonItem2";
            this.barButtonItem2.Id = 654;
            this.barButtonItem2.Name = "barButtonItem2";
            // 
            // btnDataSourceUpdateData
            // 
            this.btnDataSourceUpdateData.Caption = "Update Current";
            this.btnDataSourceUpdateData.Enabled = false;
            this.btnDataSourceUpdateData.Id = 655;
            this.btnDataSourceUpdateData.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDataSourceUpdateData.ImageOptions.Image")));
            this.btnDataSourceUpdateData.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnDataSourceUpdateData.ImageOptions.LargeImage")));
            this.btnDataSourceUpdateData.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDataSourceUpdateFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDataSourceUpdateTable),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDataSourceUpdateXLS)});
            this.btnDataSourceUpdateData.Name = "btnDataSourceUpdateData";
            this.btnDataSourceUpdateData.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            // 
            // btnDataSourceUpdateFile
            // 
            this.btnDataSourceUpdateFile.Caption = "From File";
            this.btnDataSourceUpdateFile.Id = 656;
            this.btnDataSourceUpdateFile.Name = "btnDataSourceUpdateFile";
            // 
            // btnDataSourceUpdateTable
            // 
            this.btnDataSourceUpdateTable.Caption = "From Database Table";
            this.btnDataSourceUpdateTable.Id = 657;
            this.btnDataSourceUpdateTable.Name = "btnDataSourceUpdateTable";
            // 
            // btnDataSourceUpdateXLS
            // 
            this.btnDataSourceUpdateXLS.Caption = "From Excel Spreadsheet";
            this.btnDataSourceUpdateXLS.Id = 658;
            this.btnDataSourceUpdateXLS.Name = "btnDataSourceUpdateXLS";
            // 
            // barSubItem3
            // 
            this.barSubItem3.Caption = "Orientation";
            this.barSubItem3.Id = 659;
            this.barSubItem3.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barSubItem3.ImageOptions.Image")));
            this.barSubItem3.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barSubItem3.ImageOptions.LargeImage")));
            this.barSubItem3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.chkPagePortait),
            new DevExpress.XtraBars.LinkPersistInfo(this.chkPageLandscape)});
            this.barSubItem3.Name = "barSubItem3";
            // 
            // chkPagePortait
            // 
            this.chkPagePortait.Caption = "Portait";
            this.chkPagePortait.Id = 665;
            this.chkPagePortait.Name = "chkPagePortait";
            this.chkPagePortait.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.chkPagePortait_CheckedChanged);
            // 
            // chkPageLandscape
            // 
            this.chkPageLandscape.Caption = "Landscape";
            this.chkPageLandscape.Id = 664;
            this.chkPageLandscape.Name = "chkPageLandscape";
            this.chkPageLandscape.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.chkPageLandscape_CheckedChanged);
            // 
            // btnPageLandscape
            // 
            this.btnPageLandscape.Caption = "Landscape";
            this.btnPageLandscape.Id = 660;
            this.btnPageLandscape.Name = "btnPageLandscape";
            this.btnPageLandscape.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPageLandscape_ItemClick);
            // 
            // btnPagePortait
            // 
            this.btnPagePortait.Caption = "Portrait";
            this.btnPagePortait.Id = 661;
            this.btnPagePortait.Name = "btnPagePortait";
            // 
            // barToggleSwitchItem2
            // 
            this.barToggleSwitchItem2.Caption = "Landscape";
            this.barToggleSwitchItem2.Id = 662;
            this.barToggleSwitchItem2.Name = "barToggleSwitchItem2";
            // 
            // barButtonItem3
            // 
            this.barButtonItem3.Caption = "barButtonItem3";
            this.barButtonItem3.Id = 663;
            this.barButtonItem3.Name = "barButtonItem3";
            // 
            // btnPageSetupDialog
            // 
            this.btnPageSetupDialog.Caption = "Page Setup";
            this.btnPageSetupDialog.Id = 666;
            this.btnPageSetupDialog.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnPageSetupDialog.ImageOptions.Image")));
            this.btnPageSetupDialog.Name = "btnPageSetupDialog";
            this.btnPageSetupDialog.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnPageSetupDialog.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPageSetupDialog_ItemClick);
            // 
            // btnDataSourceRowMoveUp
            // 
            this.btnDataSourceRowMoveUp.Caption = "Move Up";
            this.btnDataSourceRowMoveUp.Enabled = false;
            this.btnDataSourceRowMoveUp.Hint = "Move record up in the list";
            this.btnDataSourceRowMoveUp.Id = 667;
            this.btnDataSourceRowMoveUp.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDataSourceRowMoveUp.ImageOptions.Image")));
            this.btnDataSourceRowMoveUp.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnDataSourceRowMoveUp.ImageOptions.LargeImage")));
            this.btnDataSourceRowMoveUp.Name = "btnDataSourceRowMoveUp";
            this.btnDataSourceRowMoveUp.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.btnDataSourceRowMoveUp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDataSourceRowMoveUp_ItemClick);
            // 
            // btnDataSourceRowMoveDown
            // 
            this.btnDataSourceRowMoveDown.Caption = "Move Down";
            this.btnDataSourceRowMoveDown.Enabled = false;
            this.btnDataSourceRowMoveDown.Hint = "Move record down in the list";
            this.btnDataSourceRowMoveDown.Id = 668;
            this.btnDataSourceRowMoveDown.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDataSourceRowMoveDown.ImageOptions.Image")));
            this.btnDataSourceRowMoveDown.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnDataSourceRowMoveDown.ImageOptions.LargeImage")));
            this.btnDataSourceRowMoveDown.Name = "btnDataSourceRowMoveDown";
            this.btnDataSourceRowMoveDown.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.btnDataSourceRowMoveDown.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDataSourceRowMoveDown_ItemClick);
            // 
            // btnDataSourceDuplicateColumn
            // 
            this.btnDataSourceDuplicateColumn.Caption = "Duplicate Column";
            this.btnDataSourceDuplicateColumn.Enabled = false;
            this.btnDataSourceDuplicateColumn.Hint = "Duplicate and combine selected columns";
            this.btnDataSourceDuplicateColumn.Id = 669;
            this.btnDataSourceDuplicateColumn.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDataSourceDuplicateColumn.ImageOptions.Image")));
            this.btnDataSourceDuplicateColumn.Name = "btnDataSourceDuplicateColumn";
            // 
            // btnDuplicate
            // 
            this.btnDuplicate.Caption = "&Duplicate";
            this.btnDuplicate.Hint = "Duplicate the selected data source.";
            this.btnDuplicate.Id = 670;
            this.btnDuplicate.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDuplicate.ImageOptions.Image")));
            this.btnDuplicate.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnDuplicate.ImageOptions.LargeImage")));
            this.btnDuplicate.Name = "btnDuplicate";
            this.btnDuplicate.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.btnDuplicate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDuplicate_ItemClick);
            // 
            // btnImportManager
            // 
            this.btnImportManager.Caption = "Import Manager";
            this.btnImportManager.Id = 671;
            this.btnImportManager.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnImportManager.ImageOptions.Image")));
            this.btnImportManager.Name = "btnImportManager";
            this.btnImportManager.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.btnImportManager.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnImportManager_ItemClick);
            // 
            // barButtonItem4
            // 
            this.barButtonItem4.Caption = "barButtonItem4";
            this.barButtonItem4.Id = 672;
            this.barButtonItem4.Name = "barButtonItem4";
            // 
            // btnNewView
            // 
            this.btnNewView.Caption = "New View";
            this.btnNewView.Hint = "Create a new View of the selected data source.";
            this.btnNewView.Id = 673;
            this.btnNewView.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnNewView.ImageOptions.Image")));
            this.btnNewView.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnNewView.ImageOptions.LargeImage")));
            this.btnNewView.Name = "btnNewView";
            this.btnNewView.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.btnNewView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnNewView_ItemClick);
            // 
            // btnImageMultiInsert
            // 
            this.btnImageMultiInsert.Caption = "Image Multi Insert";
            this.btnImageMultiInsert.Enabled = false;
            this.btnImageMultiInsert.Hint = "Insert multiple images/files to the selected column.";
            this.btnImageMultiInsert.Id = 674;
            this.btnImageMultiInsert.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnImageMultiInsert.ImageOptions.Image")));
            this.btnImageMultiInsert.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnImageMultiInsert.ImageOptions.LargeImage")));
            this.btnImageMultiInsert.Name = "btnImageMultiInsert";
            this.btnImageMultiInsert.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.btnImageMultiInsert.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnImageMultiInsert_ItemClick);
            // 
            // btnDataSourceDuplicateRow
            // 
            this.btnDataSourceDuplicateRow.Caption = "Duplicate";
            this.btnDataSourceDuplicateRow.Hint = "Duplicate and add the selected row";
            this.btnDataSourceDuplicateRow.Id = 675;
            this.btnDataSourceDuplicateRow.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDataSourceDuplicateRow.ImageOptions.Image")));
            this.btnDataSourceDuplicateRow.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnDataSourceDuplicateRow.ImageOptions.LargeImage")));
            this.btnDataSourceDuplicateRow.Name = "btnDataSourceDuplicateRow";
            this.btnDataSourceDuplicateRow.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.btnDataSourceDuplicateRow.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDataSourceDuplicateRow_ItemClick);
            // 
            // btnDataSourceColumnCopy
            // 
            this.btnDataSourceColumnCopy.Caption = "Duplicate";
            this.btnDataSourceColumnCopy.Hint = "Copies the selected column data to another column";
            this.btnDataSourceColumnCopy.Id = 676;
            this.btnDataSourceColumnCopy.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDataSourceColumnCopy.ImageOptions.Image")));
            this.btnDataSourceColumnCopy.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnDataSourceColumnCopy.ImageOptions.LargeImage")));
            this.btnDataSourceColumnCopy.Name = "btnDataSourceColumnCopy";
            this.btnDataSourceColumnCopy.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.btnDataSourceColumnCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDataSourceColumnCopy_ItemClick);
            // 
            // btnDataSourceCopyRowClipBoard
            // 
            this.btnDataSourceCopyRowClipBoard.Caption = "Copy";
            this.btnDataSourceCopyRowClipBoard.Id = 677;
            this.btnDataSourceCopyRowClipBoard.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDataSourceCopyRowClipBoard.ImageOptions.Image")));
            this.btnDataSourceCopyRowClipBoard.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnDataSourceCopyRowClipBoard.ImageOptions.LargeImage")));
            this.btnDataSourceCopyRowClipBoard.Name = "btnDataSourceCopyRowClipBoard";
            this.btnDataSourceCopyRowClipBoard.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.btnDataSourceCopyRowClipBoard.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
            this.btnDataSourceCopyRowClipBoard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDataSourceCopyRowClipBoard_ItemClick);
            // 
            // btnFilterEditor
            // 
            this.btnFilterEditor.Caption = "Filter Editor";
            this.btnFilterEditor.Hint = "Set filters to select what is shown in the data view";
            this.btnFilterEditor.Id = 678;
            this.btnFilterEditor.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnFilterEditor.ImageOptions.Image")));
            this.btnFilterEditor.Name = "btnFilterEditor";
            this.btnFilterEditor.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnFilterEditor.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnFilterEditor_ItemClick);
            // 
            // btnClearFilter
            // 
            this.btnClearFilter.Caption = "Clear Filter";
            this.btnClearFilter.Id = 679;
            this.btnClearFilter.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnClearFilter.ImageOptions.Image")));
            this.btnClearFilter.Name = "btnClearFilter";
            this.btnClearFilter.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnClearFilter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnClearFilter_ItemClick);
            // 
            // barButtonItem5
            // 
            this.barButtonItem5.Caption = "barButtonItem5";
            this.barButtonItem5.Id = 680;
            this.barButtonItem5.Name = "barButtonItem5";
            // 
            // btnShowFind
            // 
            this.btnShowFind.Caption = "Search";
            this.btnShowFind.Id = 681;
            this.btnShowFind.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnShowFind.ImageOptions.Image")));
            this.btnShowFind.Name = "btnShowFind";
            this.btnShowFind.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.btnShowFind.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnShowFind_ItemClick);
            // 
            // btnColumnChooser
            // 
            this.btnColumnChooser.Caption = "Column List";
            this.btnColumnChooser.Id = 682;
            this.btnColumnChooser.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnColumnChooser.ImageOptions.Image")));
            this.btnColumnChooser.Name = "btnColumnChooser";
            this.btnColumnChooser.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnColumnChooser_ItemClick);
            // 
            // btnHideColumn
            // 
            this.btnHideColumn.Caption = "Hide";
            this.btnHideColumn.Hint = "Hide the selected column";
            this.btnHideColumn.Id = 683;
            this.btnHideColumn.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnHideColumn.ImageOptions.Image")));
            this.btnHideColumn.Name = "btnHideColumn";
            this.btnHideColumn.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnHideColumn_ItemClick);
            // 
            // btnShowCustomization
            // 
            this.btnShowCustomization.Caption = "Hidden Columns";
            this.btnShowCustomization.Hint = "Show a list of hidden columns";
            this.btnShowCustomization.Id = 684;
            this.btnShowCustomization.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnShowCustomization.ImageOptions.Image")));
            this.btnShowCustomization.Name = "btnShowCustomization";
            this.btnShowCustomization.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnShowCustomization.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnShowCustomization_ItemClick);
            // 
            // btnHiddenColumnList
            // 
            this.btnHiddenColumnList.ActAsDropDown = true;
            this.btnHiddenColumnList.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.btnHiddenColumnList.Caption = "Column List";
            this.btnHiddenColumnList.DropDownControl = this.popCols;
            this.btnHiddenColumnList.Id = 685;
            this.btnHiddenColumnList.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnHiddenColumnList.ImageOptions.Image")));
            this.btnHiddenColumnList.Name = "btnHiddenColumnList";
            this.btnHiddenColumnList.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnHiddenColumnList.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnHiddenColumnList_ItemClick);
            // 
            // popCols
            // 
            this.popCols.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.popCols.Controls.Add(this.lstCols);
            this.popCols.Location = new System.Drawing.Point(460, 166);
            this.popCols.Name = "popCols";
            this.popCols.Ribbon = this.rcMain;
            this.popCols.ShowCloseButton = true;
            this.popCols.ShowSizeGrip = true;
            this.popCols.Size = new System.Drawing.Size(230, 306);
            this.popCols.TabIndex = 6;
            this.popCols.Visible = false;
            this.popCols.Paint += new System.Windows.Forms.PaintEventHandler(this.popCols_Paint);
            // 
            // lstCols
            // 
            this.lstCols.CheckOnClick = true;
            this.lstCols.Cursor = System.Windows.Forms.Cursors.Default;
            this.lstCols.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstCols.HotTrackItems = true;
            this.lstCols.Location = new System.Drawing.Point(0, 0);
            this.lstCols.Name = "lstCols";
            this.lstCols.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstCols.Size = new System.Drawing.Size(230, 306);
            this.lstCols.TabIndex = 0;
            this.lstCols.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.lstCols_ItemCheck);
            this.lstCols.SelectedIndexChanged += new System.EventHandler(this.lstCols_SelectedIndexChanged);
            // 
            // btnShowProp
            // 
            this.btnShowProp.Caption = "Properties";
            this.btnShowProp.Id = 686;
            this.btnShowProp.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnShowProp.ImageOptions.Image")));
            this.btnShowProp.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnShowProp.ImageOptions.LargeImage")));
            this.btnShowProp.Name = "btnShowProp";
            this.btnShowProp.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.btnShowProp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnShowProp_ItemClick);
            // 
            // btnAddSummaryItem
            // 
            this.btnAddSummaryItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnAddSummaryItem.Caption = "Summary Item";
            this.btnAddSummaryItem.Id = 687;
            this.btnAddSummaryItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnAddSummaryItem.ImageOptions.Image")));
            this.btnAddSummaryItem.Name = "btnAddSummaryItem";
            this.btnAddSummaryItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnAddSummaryItem.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAddSummaryItem_DownChanged);
            // 
            // btnSaveProject
            // 
            this.btnSaveProject.Caption = "Save Project";
            this.btnSaveProject.Id = 688;
            this.btnSaveProject.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveProject.ImageOptions.Image")));
            this.btnSaveProject.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnSaveProject.ImageOptions.LargeImage")));
            this.btnSaveProject.Name = "btnSaveProject";
            this.btnSaveProject.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSaveProject_ItemClick);
            // 
            // btnJointDS
            // 
            this.btnJointDS.Caption = "&Merge";
            this.btnJointDS.Hint = "Join or Append two tables";
            this.btnJointDS.Id = 689;
            this.btnJointDS.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnJointDS.ImageOptions.Image")));
            this.btnJointDS.Name = "btnJointDS";
            this.btnJointDS.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnJointDS_ItemClick);
            // 
            // barEditItem1
            // 
            this.barEditItem1.Caption = "barEditItem1";
            this.barEditItem1.Edit = this.repositoryItemCheckEdit1;
            this.barEditItem1.Id = 690;
            this.barEditItem1.Name = "barEditItem1";
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // btnListDS
            // 
            this.btnListDS.ActAsDropDown = true;
            this.btnListDS.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.btnListDS.Caption = "Data Source List";
            this.btnListDS.DropDownControl = this.popDSList;
            this.btnListDS.Hint = "Show and hide data soruce tabs";
            this.btnListDS.Id = 691;
            this.btnListDS.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnListDS.ImageOptions.Image")));
            this.btnListDS.Name = "btnListDS";
            this.btnListDS.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            // 
            // popDSList
            // 
            this.popDSList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.popDSList.Controls.Add(this.lstDS);
            this.popDSList.Location = new System.Drawing.Point(144, 67);
            this.popDSList.Name = "popDSList";
            this.popDSList.Ribbon = this.rcMain;
            this.popDSList.ShowCloseButton = true;
            this.popDSList.ShowSizeGrip = true;
            this.popDSList.Size = new System.Drawing.Size(230, 306);
            this.popDSList.TabIndex = 5;
            this.popDSList.Visible = false;
            // 
            // lstDS
            // 
            this.lstDS.Cursor = System.Windows.Forms.Cursors.Default;
            this.lstDS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstDS.Location = new System.Drawing.Point(0, 0);
            this.lstDS.Name = "lstDS";
            this.lstDS.Size = new System.Drawing.Size(230, 306);
            this.lstDS.TabIndex = 0;
            this.lstDS.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.lstDS_ItemCheck);
            // 
            // btnFindDuplicates
            // 
            this.btnFindDuplicates.Caption = "Find Duplicates";
            this.btnFindDuplicates.Id = 695;
            this.btnFindDuplicates.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnFindDuplicates.ImageOptions.Image")));
            this.btnFindDuplicates.Name = "btnFindDuplicates";
            this.btnFindDuplicates.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnFindDuplicates.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnFindDuplicates_ItemClick);
            // 
            // barButtonItem6
            // 
            this.barButtonItem6.Caption = "barButtonItem6";
            this.barButtonItem6.Id = 703;
            this.barButtonItem6.Name = "barButtonItem6";
            // 
            // btnRelationManager
            // 
            this.btnRelationManager.Caption = "Relation Manager";
            this.btnRelationManager.Id = 704;
            this.btnRelationManager.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnRelationManager.ImageOptions.Image")));
            this.btnRelationManager.Name = "btnRelationManager";
            this.btnRelationManager.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.btnRelationManager.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRelationManager_ItemClick);
            // 
            // btnMacroManager
            // 
            this.btnMacroManager.Caption = "Macro Manager";
            this.btnMacroManager.Id = 705;
            this.btnMacroManager.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnMacroManager.ImageOptions.Image")));
            this.btnMacroManager.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnMacroManager.ImageOptions.LargeImage")));
            this.btnMacroManager.Name = "btnMacroManager";
            this.btnMacroManager.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.btnMacroManager.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnMacroManager_ItemClick);
            // 
            // btnAdd
            // 
            this.btnAdd.Caption = "Add";
            this.btnAdd.Id = 706;
            this.btnAdd.Name = "btnAdd";
            // 
            // btnConfigCommon
            // 
            this.btnConfigCommon.Caption = "Sharing Manager";
            this.btnConfigCommon.Hint = "Configre the shared datas source location";
            this.btnConfigCommon.Id = 707;
            this.btnConfigCommon.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnConfigCommon.ImageOptions.Image")));
            this.btnConfigCommon.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnConfigCommon.ImageOptions.LargeImage")));
            this.btnConfigCommon.Name = "btnConfigCommon";
            this.btnConfigCommon.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.btnConfigCommon.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnConfigCommon_ItemClick);
            // 
            // barButtonItem7
            // 
            this.barButtonItem7.ActAsDropDown = true;
            this.barButtonItem7.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.barButtonItem7.Caption = "Import && Replace";
            this.barButtonItem7.Id = 708;
            this.barButtonItem7.Name = "barButtonItem7";
            // 
            // barSubItem4
            // 
            this.barSubItem4.Caption = "barSubItem4";
            this.barSubItem4.Id = 709;
            this.barSubItem4.Name = "barSubItem4";
            // 
            // barButtonItem8
            // 
            this.barButtonItem8.Caption = "barButtonItem8";
            this.barButtonItem8.Id = 710;
            this.barButtonItem8.Name = "barButtonItem8";
            // 
            // btnRemoveDuplicates
            // 
            this.btnRemoveDuplicates.Caption = "Remove Duplicates";
            this.btnRemoveDuplicates.Id = 692;
            this.btnRemoveDuplicates.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveDuplicates.ImageOptions.Image")));
            this.btnRemoveDuplicates.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnRemoveDuplicates.ImageOptions.LargeImage")));
            this.btnRemoveDuplicates.Name = "btnRemoveDuplicates";
            this.btnRemoveDuplicates.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.btnRemoveDuplicates.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRemoveDuplicates_ItemClick);
            // 
            // btnSearch
            // 
            this.btnSearch.Caption = "Search  Replace";
            this.btnSearch.Id = 693;
            this.btnSearch.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSearch.ImageOptions.Image")));
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnSearch.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSearch_ItemClick);
            // 
            // btnReplace
            // 
            this.btnReplace.Caption = "&Replace";
            this.btnReplace.Id = 694;
            this.btnReplace.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnReplace.ImageOptions.Image")));
            this.btnReplace.Name = "btnReplace";
            this.btnReplace.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            // 
            // btnAddRowLarge
            // 
            this.btnAddRowLarge.Caption = "Add Row";
            this.btnAddRowLarge.Id = 696;
            this.btnAddRowLarge.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnAddRowLarge.ImageOptions.Image")));
            this.btnAddRowLarge.Name = "btnAddRowLarge";
            this.btnAddRowLarge.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnAddRowLarge.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDataSourceRowAdd_ItemClick);
            // 
            // btnRecalc
            // 
            this.btnRecalc.Caption = "Refresh DMS Data Sources and update reports";
            this.btnRecalc.Id = 1;
            this.btnRecalc.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnRecalc.ImageOptions.Image")));
            this.btnRecalc.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnRecalc.ImageOptions.LargeImage")));
            this.btnRecalc.Name = "btnRecalc";
            this.btnRecalc.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRecalc_ItemClick);
            // 
            // btnFillColumns
            // 
            this.btnFillColumns.Caption = "Fill Column";
            this.btnFillColumns.Id = 2;
            this.btnFillColumns.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnFillColumns.ImageOptions.Image")));
            this.btnFillColumns.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnFillColumns.ImageOptions.LargeImage")));
            this.btnFillColumns.Name = "btnFillColumns";
            this.btnFillColumns.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnFillColumns_ItemClick);
            // 
            // btnShowPreview
            // 
            this.btnShowPreview.Caption = "Image Preview";
            this.btnShowPreview.Id = 3;
            this.btnShowPreview.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnShowPreview.ImageOptions.Image")));
            this.btnShowPreview.Name = "btnShowPreview";
            this.btnShowPreview.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnShowPreview.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnShowPreview_ItemClick);
            // 
            // btnCustomReport
            // 
            this.btnCustomReport.Caption = "Edit Custom Report";
            this.btnCustomReport.Enabled = false;
            this.btnCustomReport.Id = 4;
            this.btnCustomReport.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnCustomReport.ImageOptions.Image")));
            this.btnCustomReport.Name = "btnCustomReport";
            this.btnCustomReport.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnCustomReport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCustomReport_ItemClick_1);
            // 
            // btnEditDMSInspectionTable
            // 
            this.btnEditDMSInspectionTable.Caption = "DMS Inspection Table";
            this.btnEditDMSInspectionTable.Id = 8;
            this.btnEditDMSInspectionTable.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnEditDMSInspectionTable.ImageOptions.Image")));
            this.btnEditDMSInspectionTable.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnEditDMSInspectionTable.ImageOptions.LargeImage")));
            this.btnEditDMSInspectionTable.Name = "btnEditDMSInspectionTable";
            this.btnEditDMSInspectionTable.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.btnEditDMSInspectionTable.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnEditDMSInspectionTable_ItemClick);
            // 
            // btnDataSourceRefresh
            // 
            this.btnDataSourceRefresh.Caption = "Refresh Data";
            this.btnDataSourceRefresh.Id = 9;
            this.btnDataSourceRefresh.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDataSourceRefresh.ImageOptions.Image")));
            this.btnDataSourceRefresh.Name = "btnDataSourceRefresh";
            this.btnDataSourceRefresh.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnDataSourceRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDataSourceRefresh_ItemClick);
            // 
            // barButtonItem9
            // 
            this.barButtonItem9.Caption = "barButtonItem9";
            this.barButtonItem9.Id = 10;
            this.barButtonItem9.Name = "barButtonItem9";
            // 
            // chkDmsTable
            // 
            this.chkDmsTable.Caption = "barCheckItem3";
            this.chkDmsTable.Id = 11;
            this.chkDmsTable.Name = "chkDmsTable";
            // 
            // btnAddToDms
            // 
            this.btnAddToDms.Caption = "Add Datasource to DMS";
            this.btnAddToDms.Hint = "Add this table to a AIM Server.";
            this.btnAddToDms.Id = 12;
            this.btnAddToDms.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnAddToDms.ImageOptions.Image")));
            this.btnAddToDms.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnAddToDms.ImageOptions.LargeImage")));
            this.btnAddToDms.Name = "btnAddToDms";
            this.btnAddToDms.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnAddToDms.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAddToDms_ItemClick);
            // 
            // btnDMSConfigure
            // 
            this.btnDMSConfigure.Caption = "Configure DMS Connection";
            this.btnDMSConfigure.Id = 13;
            this.btnDMSConfigure.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDMSConfigure.ImageOptions.Image")));
            this.btnDMSConfigure.Name = "btnDMSConfigure";
            this.btnDMSConfigure.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnDMSConfigure.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDMSConfigure_ItemClick);
            // 
            // rpDataSource
            // 
            this.rpDataSource.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup5,
            this.ribbonPageGroup4,
            this.ribbonPageGroup12});
            this.rpDataSource.Name = "rpDataSource";
            this.rpDataSource.Text = "Data Source";
            // 
            // ribbonPageGroup5
            // 
            this.ribbonPageGroup5.ItemLinks.Add(this.btnNew, true);
            this.ribbonPageGroup5.ItemLinks.Add(this.btnOpen);
            this.ribbonPageGroup5.ItemLinks.Add(this.btnSave);
            this.ribbonPageGroup5.ItemLinks.Add(this.btnRemoveDS);
            this.ribbonPageGroup5.ItemLinks.Add(this.btnRename);
            this.ribbonPageGroup5.ItemLinks.Add(this.btnDuplicate);
            this.ribbonPageGroup5.ItemLinks.Add(this.btnJointDS);
            this.ribbonPageGroup5.ItemLinks.Add(this.btnNewView);
            this.ribbonPageGroup5.ItemLinks.Add(this.btnShowFind);
            this.ribbonPageGroup5.ItemLinks.Add(this.btnListDS);
            this.ribbonPageGroup5.ItemLinks.Add(this.btnCustomReport);
            this.ribbonPageGroup5.ItemLinks.Add(this.btnDataSourceRefresh, true);
            this.ribbonPageGroup5.Name = "ribbonPageGroup5";
            this.ribbonPageGroup5.Text = "Data Source";
            // 
            // ribbonPageGroup4
            // 
            this.ribbonPageGroup4.ItemLinks.Add(this.btnImportManager, true);
            this.ribbonPageGroup4.ItemLinks.Add(this.btnMacroManager);
            this.ribbonPageGroup4.ItemLinks.Add(this.btnRelationManager);
            this.ribbonPageGroup4.ItemLinks.Add(this.btnConfigCommon);
            this.ribbonPageGroup4.Name = "ribbonPageGroup4";
            this.ribbonPageGroup4.Text = "Management";
            // 
            // ribbonPageGroup12
            // 
            this.ribbonPageGroup12.ItemLinks.Add(this.btnDMSConfigure);
            this.ribbonPageGroup12.ItemLinks.Add(this.btnAddToDms);
            this.ribbonPageGroup12.Name = "ribbonPageGroup12";
            this.ribbonPageGroup12.Text = "AIM Server";
            // 
            // ribbonPage4
            // 
            this.ribbonPage4.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup11});
            this.ribbonPage4.Name = "ribbonPage4";
            this.ribbonPage4.Text = "Import Data";
            // 
            // ribbonPageGroup11
            // 
            this.ribbonPageGroup11.ItemLinks.Add(this.btnDataSourceImportData);
            this.ribbonPageGroup11.ItemLinks.Add(this.btnDataSourceImportAdd);
            this.ribbonPageGroup11.ItemLinks.Add(this.btnImageMultiInsert);
            this.ribbonPageGroup11.Name = "ribbonPageGroup11";
            this.ribbonPageGroup11.Text = "Import Data";
            // 
            // ribbonPage3
            // 
            this.ribbonPage3.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup3,
            this.ribbonPageGroup10,
            this.ribbonPageGroup9});
            this.ribbonPage3.Name = "ribbonPage3";
            this.ribbonPage3.Text = "Rows";
            // 
            // ribbonPageGroup3
            // 
            this.ribbonPageGroup3.ItemLinks.Add(this.btnAddRowLarge, true);
            this.ribbonPageGroup3.ItemLinks.Add(this.btnDataSourceDuplicateRow);
            this.ribbonPageGroup3.ItemLinks.Add(this.btnDataSourceCopyRowClipBoard);
            this.ribbonPageGroup3.ItemLinks.Add(this.btnDataSourceUpdateData);
            this.ribbonPageGroup3.ItemLinks.Add(this.btnFillColumns);
            this.ribbonPageGroup3.Name = "ribbonPageGroup3";
            this.ribbonPageGroup3.Text = "Add";
            // 
            // ribbonPageGroup10
            // 
            this.ribbonPageGroup10.ItemLinks.Add(this.btnDataSourceRowRemove);
            this.ribbonPageGroup10.ItemLinks.Add(this.btnDataSourceRowRemoveAll);
            this.ribbonPageGroup10.ItemLinks.Add(this.btnRemoveDuplicates);
            this.ribbonPageGroup10.Name = "ribbonPageGroup10";
            this.ribbonPageGroup10.Text = "Remove";
            // 
            // ribbonPageGroup9
            // 
            this.ribbonPageGroup9.ItemLinks.Add(this.btnSearch);
            this.ribbonPageGroup9.ItemLinks.Add(this.btnFindDuplicates);
            this.ribbonPageGroup9.Name = "ribbonPageGroup9";
            this.ribbonPageGroup9.Text = "Search && Replace";
            // 
            // ribbonPage5
            // 
            this.ribbonPage5.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup2});
            this.ribbonPage5.Name = "ribbonPage5";
            this.ribbonPage5.Text = "Columns";
            // 
            // ribbonPageGroup2
            // 
            this.ribbonPageGroup2.ItemLinks.Add(this.btnDataSourceColumnInsert);
            this.ribbonPageGroup2.ItemLinks.Add(this.btnDataSourceColumnCopy);
            this.ribbonPageGroup2.ItemLinks.Add(this.btnDataSourceColumnDelete);
            this.ribbonPageGroup2.ItemLinks.Add(this.btnDataSourceFieldFormula, true);
            this.ribbonPageGroup2.ItemLinks.Add(this.btnHideColumn, true);
            this.ribbonPageGroup2.ItemLinks.Add(this.btnDataSourceCondFormat);
            this.ribbonPageGroup2.ItemLinks.Add(this.btnHiddenColumnList, true);
            this.ribbonPageGroup2.ItemLinks.Add(this.btnAddSummaryItem);
            this.ribbonPageGroup2.Name = "ribbonPageGroup2";
            this.ribbonPageGroup2.Text = "Columns";
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup7,
            this.ribbonPageGroup8});
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "Layout";
            // 
            // ribbonPageGroup7
            // 
            this.ribbonPageGroup7.ItemLinks.Add(this.barSubItem3);
            this.ribbonPageGroup7.ItemLinks.Add(this.btnPageSetupDialog);
            this.ribbonPageGroup7.Name = "ribbonPageGroup7";
            this.ribbonPageGroup7.Text = "Page";
            // 
            // ribbonPageGroup8
            // 
            this.ribbonPageGroup8.ItemLinks.Add(this.btnFilterEditor);
            this.ribbonPageGroup8.ItemLinks.Add(this.btnClearFilter);
            this.ribbonPageGroup8.Name = "ribbonPageGroup8";
            this.ribbonPageGroup8.Text = "Filter";
            // 
            // ribbonPage2
            // 
            this.ribbonPage2.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup6});
            this.ribbonPage2.Name = "ribbonPage2";
            this.ribbonPage2.Text = "View";
            // 
            // ribbonPageGroup6
            // 
            this.ribbonPageGroup6.ItemLinks.Add(this.btnViewSelected);
            this.ribbonPageGroup6.ItemLinks.Add(this.btnShowProp);
            this.ribbonPageGroup6.ItemLinks.Add(this.btnViewMacros);
            this.ribbonPageGroup6.ItemLinks.Add(this.btnViewCharts);
            this.ribbonPageGroup6.ItemLinks.Add(this.btnShowPreview);
            this.ribbonPageGroup6.Name = "ribbonPageGroup6";
            this.ribbonPageGroup6.Text = "Windows";
            // 
            // repositoryItemPopupContainerEdit2
            // 
            this.repositoryItemPopupContainerEdit2.AutoHeight = false;
            this.repositoryItemPopupContainerEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemPopupContainerEdit2.Name = "repositoryItemPopupContainerEdit2";
            // 
            // repositoryItemPopupContainerEdit3
            // 
            this.repositoryItemPopupContainerEdit3.AutoHeight = false;
            this.repositoryItemPopupContainerEdit3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemPopupContainerEdit3.Name = "repositoryItemPopupContainerEdit3";
            // 
            // mnuDataSourceBarSeries
            // 
            this.mnuDataSourceBarSeries.ItemLinks.Add(this.btnNewBarChart);
            this.mnuDataSourceBarSeries.ItemLinks.Add(this.mnuAddChartBarSeries);
            this.mnuDataSourceBarSeries.Name = "mnuDataSourceBarSeries";
            this.mnuDataSourceBarSeries.Ribbon = this.rcMain;
            // 
            // mnuDataSourcePieSeries
            // 
            this.mnuDataSourcePieSeries.ItemLinks.Add(this.btnNewPieChart);
            this.mnuDataSourcePieSeries.ItemLinks.Add(this.mnuAddChartPieSeries);
            this.mnuDataSourcePieSeries.Name = "mnuDataSourcePieSeries";
            this.mnuDataSourcePieSeries.Ribbon = this.rcMain;
            // 
            // mnuDataSourceLineSeries
            // 
            this.mnuDataSourceLineSeries.ItemLinks.Add(this.btnNewLineChart);
            this.mnuDataSourceLineSeries.ItemLinks.Add(this.mnuAddChartLineSeries);
            this.mnuDataSourceLineSeries.Name = "mnuDataSourceLineSeries";
            this.mnuDataSourceLineSeries.Ribbon = this.rcMain;
            // 
            // mnuDataSourceWFSeries
            // 
            this.mnuDataSourceWFSeries.ItemLinks.Add(this.btnNewWFChart);
            this.mnuDataSourceWFSeries.ItemLinks.Add(this.mnuAddChartWFSeries);
            this.mnuDataSourceWFSeries.Name = "mnuDataSourceWFSeries";
            this.mnuDataSourceWFSeries.Ribbon = this.rcMain;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this.tableLayoutPanel1.Controls.Add(this.tbMain, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(260, 158);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(690, 481);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // tbMain
            // 
            this.tbMain.AllowDrop = true;
            this.tableLayoutPanel1.SetColumnSpan(this.tbMain, 2);
            this.tbMain.Controls.Add(this.tabPage1);
            this.tbMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbMain.Location = new System.Drawing.Point(3, 3);
            this.tbMain.Multiline = true;
            this.tbMain.Name = "tbMain";
            this.tableLayoutPanel1.SetRowSpan(this.tbMain, 2);
            this.tbMain.SelectedIndex = 0;
            this.tbMain.Size = new System.Drawing.Size(684, 475);
            this.tbMain.TabIndex = 9;
            this.tbMain.Selected += new System.Windows.Forms.TabControlEventHandler(this.tbMain_Selected);
            this.tbMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tbMain_MouseDown);
            this.tbMain.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tbMain_MouseMove);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.popDSList);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(676, 449);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Data Source #1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // dockManager1
            // 
            this.dockManager1.Form = this;
            this.dockManager1.HiddenPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.dpPreview});
            this.dockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.panelContainer1,
            this.dpRow});
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "System.Windows.Forms.MenuStrip",
            "System.Windows.Forms.StatusStrip",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            // 
            // dpPreview
            // 
            this.dpPreview.Controls.Add(this.controlContainer1);
            this.dpPreview.Dock = DevExpress.XtraBars.Docking.DockingStyle.Float;
            this.dpPreview.FloatLocation = new System.Drawing.Point(1016, 420);
            this.dpPreview.FloatSize = new System.Drawing.Size(315, 342);
            this.dpPreview.ID = new System.Guid("90321f57-f6e7-409b-9f7c-ac7f042382f2");
            this.dpPreview.Location = new System.Drawing.Point(-32768, -32768);
            this.dpPreview.Name = "dpPreview";
            this.dpPreview.OriginalSize = new System.Drawing.Size(200, 200);
            this.dpPreview.SavedIndex = 2;
            this.dpPreview.Size = new System.Drawing.Size(315, 342);
            this.dpPreview.Text = "Preview";
            this.dpPreview.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
            // 
            // controlContainer1
            // 
            this.controlContainer1.Controls.Add(this.picPreview);
            this.controlContainer1.Location = new System.Drawing.Point(4, 38);
            this.controlContainer1.Name = "controlContainer1";
            this.controlContainer1.Size = new System.Drawing.Size(307, 300);
            this.controlContainer1.TabIndex = 0;
            // 
            // picPreview
            // 
            this.picPreview.Cursor = System.Windows.Forms.Cursors.Default;
            this.picPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picPreview.Location = new System.Drawing.Point(0, 0);
            this.picPreview.MenuManager = this.rcMain;
            this.picPreview.Name = "picPreview";
            this.picPreview.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.picPreview.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picPreview.Size = new System.Drawing.Size(307, 300);
            this.picPreview.TabIndex = 0;
            // 
            // panelContainer1
            // 
            this.panelContainer1.Controls.Add(this.dpChart);
            this.panelContainer1.Controls.Add(this.dpMacro);
            this.panelContainer1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.panelContainer1.ID = new System.Guid("776c9dd4-71e0-4c02-bef8-956a8b7a7434");
            this.panelContainer1.Location = new System.Drawing.Point(950, 158);
            this.panelContainer1.Name = "panelContainer1";
            this.panelContainer1.OriginalSize = new System.Drawing.Size(200, 200);
            this.panelContainer1.Size = new System.Drawing.Size(200, 481);
            this.panelContainer1.Text = "panelContainer1";
            // 
            // dpChart
            // 
            this.dpChart.Controls.Add(this.dockPanel1_Container);
            this.dpChart.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dpChart.ID = new System.Guid("8b560676-bea1-43e3-9004-6730b7446ba5");
            this.dpChart.Location = new System.Drawing.Point(0, 0);
            this.dpChart.Name = "dpChart";
            this.dpChart.OriginalSize = new System.Drawing.Size(200, 242);
            this.dpChart.Size = new System.Drawing.Size(200, 242);
            this.dpChart.Text = "Charts & Legends";
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.gcCharts);
            this.dockPanel1_Container.Controls.Add(this.toolStrip1);
            this.dockPanel1_Container.Location = new System.Drawing.Point(4, 30);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.dockPanel1_Container.Size = new System.Drawing.Size(193, 208);
            this.dockPanel1_Container.TabIndex = 0;
            // 
            // gcCharts
            // 
            this.gcCharts.Controls.Add(this.galleryControlClient1);
            this.gcCharts.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // 
            // 
            this.gcCharts.Gallery.AllowHtmlText = true;
            this.gcCharts.Gallery.CheckDrawMode = DevExpress.XtraBars.Ribbon.Gallery.CheckDrawMode.Selection;
            this.gcCharts.Gallery.ItemCheckMode = DevExpress.XtraBars.Ribbon.Gallery.ItemCheckMode.SingleRadio;
            this.gcCharts.Gallery.ShowItemText = true;
            this.gcCharts.Location = new System.Drawing.Point(0, 27);
            this.gcCharts.Name = "gcCharts";
            this.gcCharts.Size = new System.Drawing.Size(193, 181);
            this.gcCharts.TabIndex = 33;
            this.gcCharts.Text = "galleryControl1";
            this.gcCharts.Click += new System.EventHandler(this.gcCharts_Click);
            this.gcCharts.MouseClick += new System.Windows.Forms.MouseEventHandler(this.gcCharts_MouseClick);
            this.gcCharts.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.gcCharts_MouseDoubleClick);
            // 
            // galleryControlClient1
            // 
            this.galleryControlClient1.GalleryControl = this.gcCharts;
            this.galleryControlClient1.Location = new System.Drawing.Point(2, 2);
            this.galleryControlClient1.Size = new System.Drawing.Size(172, 177);
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButton1,
            this.toolStripDropDownButton2,
            this.btnEditChart,
            this.toolStripSeparator1,
            this.btnDeleteChart,
            this.toolStripSeparator2,
            this.toolStripButton4,
            this.toolStripButton5});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolStrip1.Size = new System.Drawing.Size(193, 27);
            this.toolStrip1.TabIndex = 32;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuNewBarChart,
            this.mnuNewPieChart,
            this.mnuNewLineChart,
            this.newWaveformChartToolStripMenuItem,
            this.createNewPointChartToolStripMenuItem,
            this.toolStripMenuItem1,
            this.createNewLegendToolStripMenuItem});
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(33, 24);
            this.toolStripDropDownButton1.ToolTipText = "Create a new chart from the selected column.";
            this.toolStripDropDownButton1.Click += new System.EventHandler(this.toolStripDropDownButton1_Click);
            // 
            // mnuNewBarChart
            // 
            this.mnuNewBarChart.Image = ((System.Drawing.Image)(resources.GetObject("mnuNewBarChart.Image")));
            this.mnuNewBarChart.Name = "mnuNewBarChart";
            this.mnuNewBarChart.Size = new System.Drawing.Size(229, 26);
            this.mnuNewBarChart.Text = "Create New Bar Chart";
            this.mnuNewBarChart.CheckedChanged += new System.EventHandler(this.mnuNewBarChart_CheckedChanged);
            this.mnuNewBarChart.Click += new System.EventHandler(this.mnuNewBarChart_Click_1);
            // 
            // mnuNewPieChart
            // 
            this.mnuNewPieChart.Image = ((System.Drawing.Image)(resources.GetObject("mnuNewPieChart.Image")));
            this.mnuNewPieChart.Name = "mnuNewPieChart";
            this.mnuNewPieChart.Size = new System.Drawing.Size(229, 26);
            this.mnuNewPieChart.Text = "Create New Pie Chart";
            this.mnuNewPieChart.Click += new System.EventHandler(this.mnuNewPieChart_Click);
            // 
            // mnuNewLineChart
            // 
            this.mnuNewLineChart.Image = ((System.Drawing.Image)(resources.GetObject("mnuNewLineChart.Image")));
            this.mnuNewLineChart.Name = "mnuNewLineChart";
            this.mnuNewLineChart.Size = new System.Drawing.Size(229, 26);
            this.mnuNewLineChart.Text = "Create New Line Chart";
            this.mnuNewLineChart.Click += new System.EventHandler(this.mnuNewLineChart_Click);
            // 
            // newWaveformChartToolStripMenuItem
            // 
            this.newWaveformChartToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("newWaveformChartToolStripMenuItem.Image")));
            this.newWaveformChartToolStripMenuItem.Name = "newWaveformChartToolStripMenuItem";
            this.newWaveformChartToolStripMenuItem.Size = new System.Drawing.Size(229, 26);
            this.newWaveformChartToolStripMenuItem.Text = "Create New Waveform Chart";
            this.newWaveformChartToolStripMenuItem.Click += new System.EventHandler(this.newWaveformChartToolStripMenuItem_Click);
            // 
            // createNewPointChartToolStripMenuItem
            // 
            this.createNewPointChartToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("createNewPointChartToolStripMenuItem.Image")));
            this.createNewPointChartToolStripMenuItem.Name = "createNewPointChartToolStripMenuItem";
            this.createNewPointChartToolStripMenuItem.Size = new System.Drawing.Size(229, 26);
            this.createNewPointChartToolStripMenuItem.Text = "Create New Point Chart";
            this.createNewPointChartToolStripMenuItem.Click += new System.EventHandler(this.createNewPointChartToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(226, 6);
            // 
            // createNewLegendToolStripMenuItem
            // 
            this.createNewLegendToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("createNewLegendToolStripMenuItem.Image")));
            this.createNewLegendToolStripMenuItem.Name = "createNewLegendToolStripMenuItem";
            this.createNewLegendToolStripMenuItem.Size = new System.Drawing.Size(229, 26);
            this.createNewLegendToolStripMenuItem.Text = "Create New Legend";
            this.createNewLegendToolStripMenuItem.Click += new System.EventHandler(this.createNewLegendToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton2
            // 
            this.toolStripDropDownButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButton2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addColumnAsBarSeriesToolStripMenuItem,
            this.addColumnAsPieSeriesToolStripMenuItem,
            this.addLineSeriesToolStripMenuItem,
            this.addAsPointSeriesToolStripMenuItem});
            this.toolStripDropDownButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton2.Image")));
            this.toolStripDropDownButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton2.Name = "toolStripDropDownButton2";
            this.toolStripDropDownButton2.Size = new System.Drawing.Size(33, 24);
            this.toolStripDropDownButton2.Text = "toolStripDropDownButton2";
            this.toolStripDropDownButton2.ToolTipText = "Add the selected column to an existing chart.";
            // 
            // addColumnAsBarSeriesToolStripMenuItem
            // 
            this.addColumnAsBarSeriesToolStripMenuItem.Name = "addColumnAsBarSeriesToolStripMenuItem";
            this.addColumnAsBarSeriesToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.addColumnAsBarSeriesToolStripMenuItem.Text = "Add as Bar Series";
            this.addColumnAsBarSeriesToolStripMenuItem.Click += new System.EventHandler(this.addColumnAsBarSeriesToolStripMenuItem_Click);
            // 
            // addColumnAsPieSeriesToolStripMenuItem
            // 
            this.addColumnAsPieSeriesToolStripMenuItem.Name = "addColumnAsPieSeriesToolStripMenuItem";
            this.addColumnAsPieSeriesToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.addColumnAsPieSeriesToolStripMenuItem.Text = "Add as Pie Series";
            this.addColumnAsPieSeriesToolStripMenuItem.Click += new System.EventHandler(this.addColumnAsPieSeriesToolStripMenuItem_Click);
            // 
            // addLineSeriesToolStripMenuItem
            // 
            this.addLineSeriesToolStripMenuItem.Name = "addLineSeriesToolStripMenuItem";
            this.addLineSeriesToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.addLineSeriesToolStripMenuItem.Text = "Add as Line Series";
            this.addLineSeriesToolStripMenuItem.Click += new System.EventHandler(this.addLineSeriesToolStripMenuItem_Click);
            // 
            // addAsPointSeriesToolStripMenuItem
            // 
            this.addAsPointSeriesToolStripMenuItem.Name = "addAsPointSeriesToolStripMenuItem";
            this.addAsPointSeriesToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.addAsPointSeriesToolStripMenuItem.Text = "Add as Point Series";
            this.addAsPointSeriesToolStripMenuItem.Click += new System.EventHandler(this.addAsPointSeriesToolStripMenuItem_Click);
            // 
            // btnEditChart
            // 
            this.btnEditChart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEditChart.Image = ((System.Drawing.Image)(resources.GetObject("btnEditChart.Image")));
            this.btnEditChart.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEditChart.Name = "btnEditChart";
            this.btnEditChart.Size = new System.Drawing.Size(24, 24);
            this.btnEditChart.ToolTipText = "Edit macro.";
            this.btnEditChart.Click += new System.EventHandler(this.btnEditChart_Click_1);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // btnDeleteChart
            // 
            this.btnDeleteChart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDeleteChart.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteChart.Image")));
            this.btnDeleteChart.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDeleteChart.Name = "btnDeleteChart";
            this.btnDeleteChart.Size = new System.Drawing.Size(24, 24);
            this.btnDeleteChart.ToolTipText = "Delete report field.";
            this.btnDeleteChart.Click += new System.EventHandler(this.btnDeleteChart_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 27);
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton4.Enabled = false;
            this.toolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton4.Image")));
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(24, 24);
            this.toolStripButton4.ToolTipText = "Load form file.";
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton5.Enabled = false;
            this.toolStripButton5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton5.Image")));
            this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new System.Drawing.Size(24, 24);
            this.toolStripButton5.ToolTipText = "Save to file.";
            // 
            // dpMacro
            // 
            this.dpMacro.Controls.Add(this.dockPanel2_Container);
            this.dpMacro.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dpMacro.ID = new System.Guid("c82d3248-63b0-411b-bdfc-c02bfb2a6d68");
            this.dpMacro.Location = new System.Drawing.Point(0, 242);
            this.dpMacro.Name = "dpMacro";
            this.dpMacro.OriginalSize = new System.Drawing.Size(200, 239);
            this.dpMacro.Size = new System.Drawing.Size(200, 239);
            this.dpMacro.Text = "Project Browser";
            // 
            // dockPanel2_Container
            // 
            this.dockPanel2_Container.Controls.Add(this.tvFields);
            this.dockPanel2_Container.Controls.Add(this.toolStrip2);
            this.dockPanel2_Container.Location = new System.Drawing.Point(4, 30);
            this.dockPanel2_Container.Name = "dockPanel2_Container";
            this.dockPanel2_Container.Size = new System.Drawing.Size(193, 206);
            this.dockPanel2_Container.TabIndex = 0;
            // 
            // tvFields
            // 
            this.tvFields.AllowDrop = true;
            this.tvFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvFields.Location = new System.Drawing.Point(0, 27);
            this.tvFields.Name = "tvFields";
            treeNode1.Name = "Node2";
            treeNode1.Text = "[Field1]";
            treeNode2.Name = "Node4";
            treeNode2.Text = "[Field2]";
            treeNode3.Name = "Node1";
            treeNode3.Text = "[Category1]";
            treeNode4.Name = "Node12";
            treeNode4.Text = "[Field1]";
            treeNode5.Name = "Node13";
            treeNode5.Text = "[Field2]";
            treeNode6.Name = "Node14";
            treeNode6.Text = "[Field3]";
            treeNode7.Name = "Node11";
            treeNode7.Text = "[Category2]";
            treeNode8.Name = "projectroot";
            treeNode8.Text = "Project Properties";
            treeNode9.Name = "Node7";
            treeNode9.Text = "[Field1]";
            treeNode10.Name = "Node8";
            treeNode10.Text = "[Field2]";
            treeNode11.Name = "Node9";
            treeNode11.Text = "[Field3]";
            treeNode12.Name = "Node10";
            treeNode12.Text = "[Field4]";
            treeNode13.Name = "Node6";
            treeNode13.Text = "[DataSourceName1] - Row";
            treeNode14.Name = "inspectionroot";
            treeNode14.Text = "Inspection Data";
            treeNode15.Name = "Node16";
            treeNode15.Text = "[Macro1]";
            treeNode16.Name = "Node17";
            treeNode16.Text = "[Macro2]";
            treeNode17.Name = "macroroot";
            treeNode17.Text = "Macros";
            this.tvFields.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode8,
            treeNode14,
            treeNode17});
            this.tvFields.Size = new System.Drawing.Size(193, 179);
            this.tvFields.TabIndex = 31;
            // 
            // toolStrip2
            // 
            this.toolStrip2.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButton3,
            this.tsbMacroEdit_Fields,
            this.toolStripSeparator4,
            this.tsbMacroDelete,
            this.toolStripSeparator7,
            this.tsbShowMacroManager,
            this.tsbFieldsOpen,
            this.tsbFieldsSave});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolStrip2.Size = new System.Drawing.Size(193, 27);
            this.toolStrip2.TabIndex = 30;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // toolStripDropDownButton3
            // 
            this.toolStripDropDownButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButton3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newProjectPropertyToolStripMenuItem,
            this.newCounterToolStripMenuItem,
            this.newMacroToolStripMenuItem});
            this.toolStripDropDownButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton3.Image")));
            this.toolStripDropDownButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton3.Name = "toolStripDropDownButton3";
            this.toolStripDropDownButton3.Size = new System.Drawing.Size(33, 24);
            // 
            // newProjectPropertyToolStripMenuItem
            // 
            this.newProjectPropertyToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("newProjectPropertyToolStripMenuItem.Image")));
            this.newProjectPropertyToolStripMenuItem.Name = "newProjectPropertyToolStripMenuItem";
            this.newProjectPropertyToolStripMenuItem.Size = new System.Drawing.Size(190, 26);
            this.newProjectPropertyToolStripMenuItem.Text = "New Project Property";
            this.newProjectPropertyToolStripMenuItem.Click += new System.EventHandler(this.newProjectPropertyToolStripMenuItem_Click);
            // 
            // newCounterToolStripMenuItem
            // 
            this.newCounterToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("newCounterToolStripMenuItem.Image")));
            this.newCounterToolStripMenuItem.Name = "newCounterToolStripMenuItem";
            this.newCounterToolStripMenuItem.Size = new System.Drawing.Size(190, 26);
            this.newCounterToolStripMenuItem.Text = "New Counter";
            this.newCounterToolStripMenuItem.Click += new System.EventHandler(this.newCounterToolStripMenuItem_Click);
            // 
            // newMacroToolStripMenuItem
            // 
            this.newMacroToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("newMacroToolStripMenuItem.Image")));
            this.newMacroToolStripMenuItem.Name = "newMacroToolStripMenuItem";
            this.newMacroToolStripMenuItem.Size = new System.Drawing.Size(190, 26);
            this.newMacroToolStripMenuItem.Text = "New Macro";
            this.newMacroToolStripMenuItem.Click += new System.EventHandler(this.newMacroToolStripMenuItem_Click);
            // 
            // tsbMacroEdit_Fields
            // 
            this.tsbMacroEdit_Fields.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbMacroEdit_Fields.Image = ((System.Drawing.Image)(resources.GetObject("tsbMacroEdit_Fields.Image")));
            this.tsbMacroEdit_Fields.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMacroEdit_Fields.Name = "tsbMacroEdit_Fields";
            this.tsbMacroEdit_Fields.Size = new System.Drawing.Size(24, 24);
            this.tsbMacroEdit_Fields.ToolTipText = "Edit macro.";
            this.tsbMacroEdit_Fields.Click += new System.EventHandler(this.tsbMacroEdit_Fields_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 27);
            // 
            // tsbMacroDelete
            // 
            this.tsbMacroDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbMacroDelete.Image = ((System.Drawing.Image)(resources.GetObject("tsbMacroDelete.Image")));
            this.tsbMacroDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMacroDelete.Name = "tsbMacroDelete";
            this.tsbMacroDelete.Size = new System.Drawing.Size(24, 24);
            this.tsbMacroDelete.ToolTipText = "Delete report field.";
            this.tsbMacroDelete.Click += new System.EventHandler(this.tsbMacroDelete_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 27);
            // 
            // tsbShowMacroManager
            // 
            this.tsbShowMacroManager.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbShowMacroManager.Image = ((System.Drawing.Image)(resources.GetObject("tsbShowMacroManager.Image")));
            this.tsbShowMacroManager.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbShowMacroManager.Name = "tsbShowMacroManager";
            this.tsbShowMacroManager.Size = new System.Drawing.Size(24, 24);
            this.tsbShowMacroManager.ToolTipText = "Show Macro and Script Editor";
            this.tsbShowMacroManager.Click += new System.EventHandler(this.tsbShowMacroManager_Click);
            // 
            // tsbFieldsOpen
            // 
            this.tsbFieldsOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbFieldsOpen.Enabled = false;
            this.tsbFieldsOpen.Image = ((System.Drawing.Image)(resources.GetObject("tsbFieldsOpen.Image")));
            this.tsbFieldsOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFieldsOpen.Name = "tsbFieldsOpen";
            this.tsbFieldsOpen.Size = new System.Drawing.Size(24, 24);
            this.tsbFieldsOpen.ToolTipText = "Load form file.";
            // 
            // tsbFieldsSave
            // 
            this.tsbFieldsSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbFieldsSave.Enabled = false;
            this.tsbFieldsSave.Image = ((System.Drawing.Image)(resources.GetObject("tsbFieldsSave.Image")));
            this.tsbFieldsSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFieldsSave.Name = "tsbFieldsSave";
            this.tsbFieldsSave.Size = new System.Drawing.Size(24, 24);
            this.tsbFieldsSave.ToolTipText = "Save to file.";
            // 
            // dpRow
            // 
            this.dpRow.Controls.Add(this.dockPanel3_Container);
            this.dpRow.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dpRow.ID = new System.Guid("1274fa54-6504-41e4-98e0-bb41ff1b46b2");
            this.dpRow.Location = new System.Drawing.Point(0, 158);
            this.dpRow.Name = "dpRow";
            this.dpRow.OriginalSize = new System.Drawing.Size(260, 200);
            this.dpRow.Size = new System.Drawing.Size(260, 481);
            this.dpRow.Text = "Properties";
            // 
            // dockPanel3_Container
            // 
            this.dockPanel3_Container.Controls.Add(this.xtcProp);
            this.dockPanel3_Container.Location = new System.Drawing.Point(3, 30);
            this.dockPanel3_Container.Name = "dockPanel3_Container";
            this.dockPanel3_Container.Size = new System.Drawing.Size(253, 448);
            this.dockPanel3_Container.TabIndex = 0;
            // 
            // xtcProp
            // 
            this.xtcProp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtcProp.Location = new System.Drawing.Point(0, 0);
            this.xtcProp.Name = "xtcProp";
            this.xtcProp.SelectedTabPage = this.xtraTabPage1;
            this.xtcProp.Size = new System.Drawing.Size(253, 448);
            this.xtcProp.TabIndex = 6;
            this.xtcProp.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2,
            this.xtRow});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.vgrMain);
            this.xtraTabPage1.Controls.Add(this.toolStrip5);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(251, 419);
            this.xtraTabPage1.Text = "Project";
            // 
            // vgrMain
            // 
            this.vgrMain.BandsInterval = 1;
            this.vgrMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vgrMain.LayoutStyle = DevExpress.XtraVerticalGrid.LayoutViewStyle.SingleRecordView;
            this.vgrMain.Location = new System.Drawing.Point(0, 27);
            this.vgrMain.Name = "vgrMain";
            this.vgrMain.OptionsView.FixedLineWidth = 1;
            this.vgrMain.RecordWidth = 82;
            this.vgrMain.RowHeaderWidth = 118;
            this.vgrMain.Size = new System.Drawing.Size(251, 392);
            this.vgrMain.TabIndex = 12;
            this.vgrMain.RowChanged += new DevExpress.XtraVerticalGrid.Events.RowChangedEventHandler(this.vgrMain_RowChanged);
            this.vgrMain.FocusedRowChanged += new DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventHandler(this.vgrMain_FocusedRowChanged);
            this.vgrMain.CustomDrawRowValueCell += new DevExpress.XtraVerticalGrid.Events.CustomDrawRowValueCellEventHandler(this.vgrMain_CustomDrawRowValueCell);
            this.vgrMain.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.vgrMain_ShowingEditor);
            this.vgrMain.CellValueChanged += new DevExpress.XtraVerticalGrid.Events.CellValueChangedEventHandler(this.vgrMain_CellValueChanged);
            this.vgrMain.StartDragRow += new DevExpress.XtraVerticalGrid.Events.StartDragRowEventHandler(this.vgrMain_StartDragRow);
            this.vgrMain.Enter += new System.EventHandler(this.vgrMain_Enter);
            this.vgrMain.MouseMove += new System.Windows.Forms.MouseEventHandler(this.vgrMain_MouseMove);
            // 
            // toolStrip5
            // 
            this.toolStrip5.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip5.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbUserPropAdd,
            this.tsbUserPropEdit,
            this.toolStripSeparator11,
            this.tsbUserPropDelete,
            this.toolStripSeparator12,
            this.tsbUserPropMoveUp,
            this.tsbUserPropMoveDown,
            this.toolStripSeparator13});
            this.toolStrip5.Location = new System.Drawing.Point(0, 0);
            this.toolStrip5.Name = "toolStrip5";
            this.toolStrip5.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolStrip5.Size = new System.Drawing.Size(251, 27);
            this.toolStrip5.TabIndex = 11;
            this.toolStrip5.Text = "toolStrip5";
            // 
            // tsbUserPropAdd
            // 
            this.tsbUserPropAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbUserPropAdd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.textFieldToolStripMenuItem,
            this.numberFieldToolStripMenuItem,
            this.imageFieldToolStripMenuItem,
            this.imageWithCommentToolStripMenuItem,
            this.dateToolStripMenuItem,
            this.listToolStripMenuItem,
            this.videoFieldToolStripMenuItem,
            this.yesNoToolStripMenuItem,
            this.toolStripMenuItem3,
            this.dateSourceToolStripMenuItem,
            this.categoryHeadingToolStripMenuItem,
            this.toolStripMenuItem5,
            this.otherTypeToolStripMenuItem,
            this.toolStripMenuItem2,
            this.importToolStripMenuItem,
            this.exportToolStripMenuItem});
            this.tsbUserPropAdd.Image = ((System.Drawing.Image)(resources.GetObject("tsbUserPropAdd.Image")));
            this.tsbUserPropAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbUserPropAdd.Name = "tsbUserPropAdd";
            this.tsbUserPropAdd.Size = new System.Drawing.Size(33, 24);
            this.tsbUserPropAdd.Text = "toolStripDropDownButton2";
            this.tsbUserPropAdd.ToolTipText = "Insert Project Property Field";
            // 
            // textFieldToolStripMenuItem
            // 
            this.textFieldToolStripMenuItem.Name = "textFieldToolStripMenuItem";
            this.textFieldToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.textFieldToolStripMenuItem.Tag = "text";
            this.textFieldToolStripMenuItem.Text = "Text Field";
            this.textFieldToolStripMenuItem.Click += new System.EventHandler(this.textFieldToolStripMenuItem_Click);
            // 
            // numberFieldToolStripMenuItem
            // 
            this.numberFieldToolStripMenuItem.Name = "numberFieldToolStripMenuItem";
            this.numberFieldToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.numberFieldToolStripMenuItem.Tag = "number";
            this.numberFieldToolStripMenuItem.Text = "Number Field";
            this.numberFieldToolStripMenuItem.Click += new System.EventHandler(this.numberFieldToolStripMenuItem_Click);
            // 
            // imageFieldToolStripMenuItem
            // 
            this.imageFieldToolStripMenuItem.Name = "imageFieldToolStripMenuItem";
            this.imageFieldToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.imageFieldToolStripMenuItem.Tag = "image";
            this.imageFieldToolStripMenuItem.Text = "Image Field";
            this.imageFieldToolStripMenuItem.Click += new System.EventHandler(this.imageFieldToolStripMenuItem_Click);
            // 
            // imageWithCommentToolStripMenuItem
            // 
            this.imageWithCommentToolStripMenuItem.Name = "imageWithCommentToolStripMenuItem";
            this.imageWithCommentToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.imageWithCommentToolStripMenuItem.Tag = "imagecomment";
            this.imageWithCommentToolStripMenuItem.Text = "Image with Comment";
            this.imageWithCommentToolStripMenuItem.Click += new System.EventHandler(this.imageWithCommentToolStripMenuItem_Click);
            // 
            // dateToolStripMenuItem
            // 
            this.dateToolStripMenuItem.Name = "dateToolStripMenuItem";
            this.dateToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.dateToolStripMenuItem.Text = "Date";
            this.dateToolStripMenuItem.Click += new System.EventHandler(this.dateToolStripMenuItem_Click);
            // 
            // listToolStripMenuItem
            // 
            this.listToolStripMenuItem.Name = "listToolStripMenuItem";
            this.listToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.listToolStripMenuItem.Text = "List";
            this.listToolStripMenuItem.Click += new System.EventHandler(this.listToolStripMenuItem_Click);
            // 
            // videoFieldToolStripMenuItem
            // 
            this.videoFieldToolStripMenuItem.Enabled = false;
            this.videoFieldToolStripMenuItem.Name = "videoFieldToolStripMenuItem";
            this.videoFieldToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.videoFieldToolStripMenuItem.Text = "Video Field";
            this.videoFieldToolStripMenuItem.Click += new System.EventHandler(this.videoFieldToolStripMenuItem_Click);
            // 
            // yesNoToolStripMenuItem
            // 
            this.yesNoToolStripMenuItem.Name = "yesNoToolStripMenuItem";
            this.yesNoToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.yesNoToolStripMenuItem.Text = "Yes/No";
            this.yesNoToolStripMenuItem.Click += new System.EventHandler(this.yesNoToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(187, 6);
            // 
            // dateSourceToolStripMenuItem
            // 
            this.dateSourceToolStripMenuItem.Name = "dateSourceToolStripMenuItem";
            this.dateSourceToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.dateSourceToolStripMenuItem.Text = "Data Source Group";
            this.dateSourceToolStripMenuItem.Click += new System.EventHandler(this.dateSourceToolStripMenuItem_Click);
            // 
            // categoryHeadingToolStripMenuItem
            // 
            this.categoryHeadingToolStripMenuItem.Name = "categoryHeadingToolStripMenuItem";
            this.categoryHeadingToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.categoryHeadingToolStripMenuItem.Tag = "category";
            this.categoryHeadingToolStripMenuItem.Text = "Category Heading";
            this.categoryHeadingToolStripMenuItem.Click += new System.EventHandler(this.categoryHeadingToolStripMenuItem_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(187, 6);
            // 
            // otherTypeToolStripMenuItem
            // 
            this.otherTypeToolStripMenuItem.Name = "otherTypeToolStripMenuItem";
            this.otherTypeToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.otherTypeToolStripMenuItem.Text = "Other type...";
            this.otherTypeToolStripMenuItem.Click += new System.EventHandler(this.otherTypeToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(187, 6);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.importToolStripMenuItem.Text = "Import";
            this.importToolStripMenuItem.Click += new System.EventHandler(this.importToolStripMenuItem_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.exportToolStripMenuItem.Text = "Export";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // tsbUserPropEdit
            // 
            this.tsbUserPropEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbUserPropEdit.Image = ((System.Drawing.Image)(resources.GetObject("tsbUserPropEdit.Image")));
            this.tsbUserPropEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbUserPropEdit.Name = "tsbUserPropEdit";
            this.tsbUserPropEdit.Size = new System.Drawing.Size(24, 24);
            this.tsbUserPropEdit.Text = "toolStripButton2";
            this.tsbUserPropEdit.ToolTipText = "Edit Selected User Property";
            this.tsbUserPropEdit.Click += new System.EventHandler(this.tsbUserPropEdit_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 27);
            // 
            // tsbUserPropDelete
            // 
            this.tsbUserPropDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbUserPropDelete.Image = ((System.Drawing.Image)(resources.GetObject("tsbUserPropDelete.Image")));
            this.tsbUserPropDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbUserPropDelete.Name = "tsbUserPropDelete";
            this.tsbUserPropDelete.Size = new System.Drawing.Size(24, 24);
            this.tsbUserPropDelete.Text = "toolStripButton3";
            this.tsbUserPropDelete.ToolTipText = "Delete Selected User Property";
            this.tsbUserPropDelete.Click += new System.EventHandler(this.tsbUserPropDelete_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(6, 27);
            // 
            // tsbUserPropMoveUp
            // 
            this.tsbUserPropMoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbUserPropMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("tsbUserPropMoveUp.Image")));
            this.tsbUserPropMoveUp.ImageTransparentColor = System.Drawing.Color.White;
            this.tsbUserPropMoveUp.Name = "tsbUserPropMoveUp";
            this.tsbUserPropMoveUp.Size = new System.Drawing.Size(24, 24);
            this.tsbUserPropMoveUp.Text = "toolStripButton4";
            this.tsbUserPropMoveUp.ToolTipText = "Move Selected User Property Up in list.";
            this.tsbUserPropMoveUp.Click += new System.EventHandler(this.tsbUserPropMoveUp_Click);
            // 
            // tsbUserPropMoveDown
            // 
            this.tsbUserPropMoveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbUserPropMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("tsbUserPropMoveDown.Image")));
            this.tsbUserPropMoveDown.ImageTransparentColor = System.Drawing.Color.White;
            this.tsbUserPropMoveDown.Name = "tsbUserPropMoveDown";
            this.tsbUserPropMoveDown.Size = new System.Drawing.Size(24, 24);
            this.tsbUserPropMoveDown.Text = "toolStripButton5";
            this.tsbUserPropMoveDown.ToolTipText = "Move Selected User Property Down in list.";
            this.tsbUserPropMoveDown.Click += new System.EventHandler(this.tsbUserPropMoveDown_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(6, 27);
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.vgrDoc);
            this.xtraTabPage2.Controls.Add(this.toolStrip3);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(251, 419);
            this.xtraTabPage2.Text = "Data Source";
            // 
            // vgrDoc
            // 
            this.vgrDoc.BandsInterval = 1;
            this.vgrDoc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vgrDoc.LayoutStyle = DevExpress.XtraVerticalGrid.LayoutViewStyle.SingleRecordView;
            this.vgrDoc.Location = new System.Drawing.Point(0, 27);
            this.vgrDoc.Name = "vgrDoc";
            this.vgrDoc.OptionsView.FixedLineWidth = 1;
            this.vgrDoc.RecordWidth = 82;
            this.vgrDoc.RowHeaderWidth = 118;
            this.vgrDoc.Size = new System.Drawing.Size(251, 392);
            this.vgrDoc.TabIndex = 19;
            this.vgrDoc.RowChanged += new DevExpress.XtraVerticalGrid.Events.RowChangedEventHandler(this.vgrDoc_RowChanged);
            this.vgrDoc.FocusedRowChanged += new DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventHandler(this.vgrDoc_FocusedRowChanged);
            this.vgrDoc.CustomDrawRowValueCell += new DevExpress.XtraVerticalGrid.Events.CustomDrawRowValueCellEventHandler(this.vgrMain_CustomDrawRowValueCell);
            this.vgrDoc.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.vgrMain_ShowingEditor);
            this.vgrDoc.CellValueChanged += new DevExpress.XtraVerticalGrid.Events.CellValueChangedEventHandler(this.vgrDoc_CellValueChanged);
            this.vgrDoc.StartDragRow += new DevExpress.XtraVerticalGrid.Events.StartDragRowEventHandler(this.vgrDoc_StartDragRow);
            this.vgrDoc.Click += new System.EventHandler(this.vgrDoc_Click);
            this.vgrDoc.Enter += new System.EventHandler(this.vgrDoc_Enter);
            this.vgrDoc.MouseMove += new System.Windows.Forms.MouseEventHandler(this.vgrDoc_MouseMove);
            // 
            // toolStrip3
            // 
            this.toolStrip3.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButton4,
            this.tsbDocPropEdit,
            this.toolStripSeparator6,
            this.tsbDocPropDelete,
            this.toolStripSeparator8,
            this.tsbDocPropUp,
            this.tsbDocPropDown,
            this.toolStripSeparator9});
            this.toolStrip3.Location = new System.Drawing.Point(0, 0);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolStrip3.Size = new System.Drawing.Size(251, 27);
            this.toolStrip3.TabIndex = 18;
            this.toolStrip3.Text = "toolStrip1";
            // 
            // toolStripDropDownButton4
            // 
            this.toolStripDropDownButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButton4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmAddDocFieldText,
            this.tsmAddDocFieldNumber,
            this.tsmAddDocFieldImage,
            this.tsmAddDocFieldImageComment,
            this.tsmAddDocFieldVideo,
            this.tsmAddDocFieldYesNo,
            this.toolStripSeparator3,
            this.tsmAddDocFieldCat,
            this.toolStripSeparator5,
            this.tsmAddDocFieldOther});
            this.toolStripDropDownButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton4.Image")));
            this.toolStripDropDownButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton4.Name = "toolStripDropDownButton4";
            this.toolStripDropDownButton4.Size = new System.Drawing.Size(33, 24);
            this.toolStripDropDownButton4.Text = "toolStripDropDownButton2";
            this.toolStripDropDownButton4.ToolTipText = "Insert Project Property Field";
            // 
            // tsmAddDocFieldText
            // 
            this.tsmAddDocFieldText.Name = "tsmAddDocFieldText";
            this.tsmAddDocFieldText.Size = new System.Drawing.Size(190, 22);
            this.tsmAddDocFieldText.Tag = "text";
            this.tsmAddDocFieldText.Text = "Text Field";
            this.tsmAddDocFieldText.Click += new System.EventHandler(this.textFieldToolStripMenuItem_Click);
            // 
            // tsmAddDocFieldNumber
            // 
            this.tsmAddDocFieldNumber.Name = "tsmAddDocFieldNumber";
            this.tsmAddDocFieldNumber.Size = new System.Drawing.Size(190, 22);
            this.tsmAddDocFieldNumber.Tag = "number";
            this.tsmAddDocFieldNumber.Text = "Number Field";
            this.tsmAddDocFieldNumber.Click += new System.EventHandler(this.numberFieldToolStripMenuItem_Click);
            // 
            // tsmAddDocFieldImage
            // 
            this.tsmAddDocFieldImage.Name = "tsmAddDocFieldImage";
            this.tsmAddDocFieldImage.Size = new System.Drawing.Size(190, 22);
            this.tsmAddDocFieldImage.Tag = "image";
            this.tsmAddDocFieldImage.Text = "Image Field";
            this.tsmAddDocFieldImage.Click += new System.EventHandler(this.imageFieldToolStripMenuItem_Click);
            // 
            // tsmAddDocFieldImageComment
            // 
            this.tsmAddDocFieldImageComment.Name = "tsmAddDocFieldImageComment";
            this.tsmAddDocFieldImageComment.Size = new System.Drawing.Size(190, 22);
            this.tsmAddDocFieldImageComment.Tag = "imagecomment";
            this.tsmAddDocFieldImageComment.Text = "Image with Comment";
            this.tsmAddDocFieldImageComment.Click += new System.EventHandler(this.imageWithCommentToolStripMenuItem_Click);
            // 
            // tsmAddDocFieldVideo
            // 
            this.tsmAddDocFieldVideo.Name = "tsmAddDocFieldVideo";
            this.tsmAddDocFieldVideo.Size = new System.Drawing.Size(190, 22);
            this.tsmAddDocFieldVideo.Text = "Video Field";
            this.tsmAddDocFieldVideo.Click += new System.EventHandler(this.videoFieldToolStripMenuItem_Click);
            // 
            // tsmAddDocFieldYesNo
            // 
            this.tsmAddDocFieldYesNo.Name = "tsmAddDocFieldYesNo";
            this.tsmAddDocFieldYesNo.Size = new System.Drawing.Size(190, 22);
            this.tsmAddDocFieldYesNo.Text = "Yes/No";
            this.tsmAddDocFieldYesNo.Click += new System.EventHandler(this.yesNoToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(187, 6);
            // 
            // tsmAddDocFieldCat
            // 
            this.tsmAddDocFieldCat.Name = "tsmAddDocFieldCat";
            this.tsmAddDocFieldCat.Size = new System.Drawing.Size(190, 22);
            this.tsmAddDocFieldCat.Tag = "category";
            this.tsmAddDocFieldCat.Text = "Category Heading";
            this.tsmAddDocFieldCat.Click += new System.EventHandler(this.categoryHeadingToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(187, 6);
            // 
            // tsmAddDocFieldOther
            // 
            this.tsmAddDocFieldOther.Name = "tsmAddDocFieldOther";
            this.tsmAddDocFieldOther.Size = new System.Drawing.Size(190, 22);
            this.tsmAddDocFieldOther.Text = "Other type...";
            this.tsmAddDocFieldOther.Click += new System.EventHandler(this.otherTypeToolStripMenuItem_Click);
            // 
            // tsbDocPropEdit
            // 
            this.tsbDocPropEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDocPropEdit.Image = ((System.Drawing.Image)(resources.GetObject("tsbDocPropEdit.Image")));
            this.tsbDocPropEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDocPropEdit.Name = "tsbDocPropEdit";
            this.tsbDocPropEdit.Size = new System.Drawing.Size(24, 24);
            this.tsbDocPropEdit.Text = "toolStripButton2";
            this.tsbDocPropEdit.ToolTipText = "Edit Selected User Property";
            this.tsbDocPropEdit.Click += new System.EventHandler(this.tsbUserPropEdit_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 27);
            // 
            // tsbDocPropDelete
            // 
            this.tsbDocPropDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDocPropDelete.Image = ((System.Drawing.Image)(resources.GetObject("tsbDocPropDelete.Image")));
            this.tsbDocPropDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDocPropDelete.Name = "tsbDocPropDelete";
            this.tsbDocPropDelete.Size = new System.Drawing.Size(24, 24);
            this.tsbDocPropDelete.Text = "toolStripButton3";
            this.tsbDocPropDelete.ToolTipText = "Delete Selected User Property";
            this.tsbDocPropDelete.Click += new System.EventHandler(this.tsbUserPropDelete_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 27);
            // 
            // tsbDocPropUp
            // 
            this.tsbDocPropUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDocPropUp.Image = ((System.Drawing.Image)(resources.GetObject("tsbDocPropUp.Image")));
            this.tsbDocPropUp.ImageTransparentColor = System.Drawing.Color.White;
            this.tsbDocPropUp.Name = "tsbDocPropUp";
            this.tsbDocPropUp.Size = new System.Drawing.Size(24, 24);
            this.tsbDocPropUp.Text = "toolStripButton4";
            this.tsbDocPropUp.ToolTipText = "Move Selected User Property Up in list.";
            this.tsbDocPropUp.Click += new System.EventHandler(this.tsbUserPropMoveUp_Click);
            // 
            // tsbDocPropDown
            // 
            this.tsbDocPropDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDocPropDown.Image = ((System.Drawing.Image)(resources.GetObject("tsbDocPropDown.Image")));
            this.tsbDocPropDown.ImageTransparentColor = System.Drawing.Color.White;
            this.tsbDocPropDown.Name = "tsbDocPropDown";
            this.tsbDocPropDown.Size = new System.Drawing.Size(24, 24);
            this.tsbDocPropDown.Text = "toolStripButton5";
            this.tsbDocPropDown.ToolTipText = "Move Selected User Property Down in list.";
            this.tsbDocPropDown.Click += new System.EventHandler(this.tsbUserPropMoveDown_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 27);
            // 
            // xtRow
            // 
            this.xtRow.Name = "xtRow";
            this.xtRow.Size = new System.Drawing.Size(251, 419);
            this.xtRow.Text = "Selected Row";
            // 
            // btnProjectProperties
            // 
            this.btnProjectProperties.Caption = "Project Properties";
            this.btnProjectProperties.Id = 237;
            this.btnProjectProperties.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnProjectProperties.ImageOptions.Image")));
            this.btnProjectProperties.Name = "btnProjectProperties";
            this.btnProjectProperties.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // frmDataSourceEditorMT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1150, 639);
            this.Controls.Add(this.popCols);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.dpRow);
            this.Controls.Add(this.panelContainer1);
            this.Controls.Add(this.rcMain);
            this.IconOptions.ShowIcon = false;
            this.Name = "frmDataSourceEditorMT";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Data Editor";
            this.Load += new System.EventHandler(this.frmDataSourceEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.rcMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popCols)).EndInit();
            this.popCols.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lstCols)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popDSList)).EndInit();
            this.popDSList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lstDS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mnuDataSourceBarSeries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mnuDataSourcePieSeries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mnuDataSourceLineSeries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mnuDataSourceWFSeries)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tbMain.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.dpPreview.ResumeLayout(false);
            this.controlContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picPreview.Properties)).EndInit();
            this.panelContainer1.ResumeLayout(false);
            this.dpChart.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            this.dockPanel1_Container.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcCharts)).EndInit();
            this.gcCharts.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.dpMacro.ResumeLayout(false);
            this.dockPanel2_Container.ResumeLayout(false);
            this.dockPanel2_Container.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.dpRow.ResumeLayout(false);
            this.dockPanel3_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtcProp)).EndInit();
            this.xtcProp.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vgrMain)).EndInit();
            this.toolStrip5.ResumeLayout(false);
            this.toolStrip5.PerformLayout();
            this.xtraTabPage2.ResumeLayout(false);
            this.xtraTabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vgrDoc)).EndInit();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
