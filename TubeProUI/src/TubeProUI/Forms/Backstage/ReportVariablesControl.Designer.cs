namespace TubeProUI.Forms.Backstage
{
    partial class ReportVariablesControl
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Panel panel3;
        private DevExpress.XtraEditors.SimpleButton btnOpen;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraTreeList.TreeList tvl;
        private DevExpress.XtraBars.PopupMenu popEdit;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit txtEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox cmbList;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit btnRowEdit;
        private DevExpress.XtraEditors.SimpleButton btnClear;
        private DevExpress.Utils.SvgImageCollection svgImageCollection1;
        private DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel wuiRight;
        private DevExpress.XtraEditors.SimpleButton btnDbManager;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colValue;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox cmbDataSelector;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageEdit cmbImage;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit cmbDate;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkYesNo;
        private DevExpress.XtraEditors.Repository.RepositoryItemFontEdit cmbFont;
        private DevExpress.XtraEditors.Repository.RepositoryItemColorEdit clrEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit txtDataSelector;
        private System.Windows.Forms.OpenFileDialog cdlOpen;
        private System.Windows.Forms.SaveFileDialog cdlSave;
        private DevExpress.XtraEditors.SimpleButton btnReset;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit btnRemoveRecord;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.SimpleButton btnConvertXlsToMdb;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportVariablesControl));
            DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions windowsUIButtonImageOptions1 = new DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions();
            DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions windowsUIButtonImageOptions2 = new DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions();
            DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions windowsUIButtonImageOptions3 = new DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions();
            DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions windowsUIButtonImageOptions4 = new DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions();
            DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions windowsUIButtonImageOptions5 = new DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions();
            DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions windowsUIButtonImageOptions6 = new DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions();
            DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions windowsUIButtonImageOptions7 = new DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions();
            DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions windowsUIButtonImageOptions8 = new DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions3 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject12 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions4 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject13 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject14 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject15 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject16 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions5 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject17 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject18 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject19 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject20 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions6 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject21 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject22 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject23 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject24 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions7 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject25 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject26 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject27 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject28 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions8 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject29 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject30 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject31 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject32 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions9 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject33 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject34 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject35 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject36 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions10 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject37 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject38 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject39 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject40 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions11 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject41 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject42 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject43 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject44 = new DevExpress.Utils.SerializableAppearanceObject();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.wuiRight = new DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tvl = new DevExpress.XtraTreeList.TreeList();
            this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.txtEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colValue = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cmbList = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.btnRowEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.cmbDataSelector = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.cmbImage = new DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
            this.cmbDate = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.chkYesNo = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.cmbFont = new DevExpress.XtraEditors.Repository.RepositoryItemFontEdit();
            this.clrEdit = new DevExpress.XtraEditors.Repository.RepositoryItemColorEdit();
            this.txtDataSelector = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.btnRemoveRecord = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnConvertXlsToMdb = new DevExpress.XtraEditors.SimpleButton();
            this.btnReset = new DevExpress.XtraEditors.SimpleButton();
            this.btnDbManager = new DevExpress.XtraEditors.SimpleButton();
            this.btnClear = new DevExpress.XtraEditors.SimpleButton();
            this.btnOpen = new DevExpress.XtraEditors.SimpleButton();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.popEdit = new DevExpress.XtraBars.PopupMenu(this.components);
            this.svgImageCollection1 = new DevExpress.Utils.SvgImageCollection(this.components);
            this.cdlOpen = new System.Windows.Forms.OpenFileDialog();
            this.cdlSave = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tvl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRowEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDataSelector)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDate.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkYesNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFont)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clrEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDataSelector)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRemoveRecord)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.svgImageCollection1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.groupControl1.Appearance.Options.UseBackColor = true;
            this.groupControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.groupControl1.Controls.Add(this.tableLayoutPanel2);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Padding = new System.Windows.Forms.Padding(8);
            this.groupControl1.Size = new System.Drawing.Size(1024, 740);
            this.groupControl1.TabIndex = 1;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.label1, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.wuiRight, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.panel2, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.panel3, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(8, 8);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 88F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 64F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(1008, 724);
            this.tableLayoutPanel2.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(73, 660);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(592, 39);
            this.label1.TabIndex = 0;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // wuiRight
            // 
            this.wuiRight.AllowGlyphSkinning = false;
            this.wuiRight.AllowHtmlDraw = true;
            this.wuiRight.AppearanceButton.Hovered.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.wuiRight.AppearanceButton.Hovered.Options.UseFont = true;
            this.wuiRight.AppearanceButton.Hovered.Options.UseTextOptions = true;
            this.wuiRight.AppearanceButton.Hovered.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.wuiRight.AppearanceButton.Normal.Options.UseTextOptions = true;
            this.wuiRight.AppearanceButton.Normal.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.wuiRight.AppearanceButton.Pressed.Options.UseTextOptions = true;
            this.wuiRight.AppearanceButton.Pressed.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            windowsUIButtonImageOptions1.SvgImage = global::TubeProUI.Properties.Resources.newproduct1;
            windowsUIButtonImageOptions1.SvgImageSize = new System.Drawing.Size(24, 24);
            windowsUIButtonImageOptions2.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("windowsUIButtonImageOptions2.SvgImage")));
            windowsUIButtonImageOptions3.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("windowsUIButtonImageOptions3.SvgImage")));
            windowsUIButtonImageOptions4.SvgImage = global::TubeProUI.Properties.Resources.insertdatafield;
            windowsUIButtonImageOptions4.SvgImageSize = new System.Drawing.Size(24, 24);
            windowsUIButtonImageOptions5.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("windowsUIButtonImageOptions5.SvgImage")));
            windowsUIButtonImageOptions5.SvgImageSize = new System.Drawing.Size(24, 24);
            windowsUIButtonImageOptions6.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("windowsUIButtonImageOptions6.SvgImage")));
            windowsUIButtonImageOptions6.SvgImageSize = new System.Drawing.Size(24, 24);
            windowsUIButtonImageOptions7.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("windowsUIButtonImageOptions7.SvgImage")));
            windowsUIButtonImageOptions8.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("windowsUIButtonImageOptions8.SvgImage")));
            this.wuiRight.Buttons.AddRange(new DevExpress.XtraEditors.ButtonPanel.IBaseButton[] {
            new DevExpress.XtraBars.Docking2010.WindowsUIButton("Add Main<p>Group", true, windowsUIButtonImageOptions1, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "Add a variable group to the project", -1, true, null, true, false, true, "addgroup", -1, false),
            new DevExpress.XtraBars.Docking2010.WindowsUIButton("Add Sub<p>Group", true, windowsUIButtonImageOptions2, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "Add a Sub-Group to the active variable group", -1, false, null, true, false, true, "addsubgroup", -1, false),
            new DevExpress.XtraBars.Docking2010.WindowsUIButton("Add<p>Header", true, windowsUIButtonImageOptions3, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "Add a Simple Header", -1, true, null, true, false, true, "addheader", -1, false),
            new DevExpress.XtraBars.Docking2010.WindowsUISeparator(),
            new DevExpress.XtraBars.Docking2010.WindowsUIButton("Add<P>Variable", true, windowsUIButtonImageOptions4, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "Add variable to the project", -1, true, null, true, false, true, "addtext", -1, false),
            new DevExpress.XtraBars.Docking2010.WindowsUIButton("Move<P>Up", true, windowsUIButtonImageOptions5, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "Move select item up in the list", -1, true, null, true, false, true, "moveup", -1, false),
            new DevExpress.XtraBars.Docking2010.WindowsUIButton("Move<p>Down", true, windowsUIButtonImageOptions6, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "Move selected item down in the list", -1, true, null, true, false, true, "movedown", -1, false),
            new DevExpress.XtraBars.Docking2010.WindowsUISeparator(),
            new DevExpress.XtraBars.Docking2010.WindowsUIButton("Edit", true, windowsUIButtonImageOptions7, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "Edit the selected item", -1, true, null, true, false, true, "edit", -1, false),
            new DevExpress.XtraBars.Docking2010.WindowsUIButton("Delete", true, windowsUIButtonImageOptions8, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "Delete the selected item", -1, true, null, true, false, true, "delete", -1, false),
            new DevExpress.XtraBars.Docking2010.WindowsUISeparator()});
            this.wuiRight.ContentAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.wuiRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wuiRight.Location = new System.Drawing.Point(3, 91);
            this.wuiRight.Name = "wuiRight";
            this.wuiRight.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.tableLayoutPanel2.SetRowSpan(this.wuiRight, 2);
            this.wuiRight.Size = new System.Drawing.Size(64, 630);
            this.wuiRight.TabIndex = 0;
            this.wuiRight.Text = "windowsUIButtonPanel1";
            this.wuiRight.UseButtonBackgroundImages = false;
            this.wuiRight.ButtonClick += new DevExpress.XtraBars.Docking2010.ButtonEventHandler(this.wuiRight_ButtonClick);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tvl);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(73, 91);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(932, 566);
            this.panel2.TabIndex = 26;
            // 
            // tvl
            // 
            this.tvl.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colName,
            this.colValue});
            this.tvl.CustomizationFormBounds = new System.Drawing.Rectangle(807, 349, 264, 287);
            this.tvl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvl.Location = new System.Drawing.Point(0, 0);
            this.tvl.Name = "tvl";
            this.tvl.BeginUnboundLoad();
            this.tvl.AppendNode(new object[] {
            "Normal Section",
            null}, -1);
            this.tvl.AppendNode(new object[] {
            "List",
            null}, 0);
            this.tvl.AppendNode(new object[] {
            "Text",
            null}, 0);
            this.tvl.AppendNode(new object[] {
            "Text",
            null}, 0);
            this.tvl.AppendNode(new object[] {
            "Text",
            null}, 0);
            this.tvl.EndUnboundLoad();
            this.tvl.OptionsBehavior.EditingMode = DevExpress.XtraTreeList.TreeListEditingMode.Inplace;
            this.tvl.OptionsCustomization.CustomizationFormSearchBoxVisible = true;
            this.tvl.OptionsFind.AllowIncrementalSearch = true;
            this.tvl.OptionsFind.AlwaysVisible = true;
            this.tvl.OptionsFind.ExpandNodesOnIncrementalSearch = true;
            this.tvl.OptionsLayout.AddNewColumns = false;
            this.tvl.OptionsView.BestFitMode = DevExpress.XtraTreeList.TreeListBestFitMode.Full;
            this.tvl.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.RowFullFocus;
            this.tvl.OptionsView.ShowFirstLines = false;
            this.tvl.OptionsView.ShowHorzLines = false;
            this.tvl.OptionsView.ShowIndicator = false;
            this.tvl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.txtEdit,
            this.cmbList,
            this.btnRowEdit,
            this.cmbDataSelector,
            this.cmbImage,
            this.cmbDate,
            this.chkYesNo,
            this.cmbFont,
            this.clrEdit,
            this.txtDataSelector,
            this.btnRemoveRecord});
            this.tvl.Size = new System.Drawing.Size(932, 566);
            this.tvl.TabIndex = 27;
            this.tvl.ViewStyle = DevExpress.XtraTreeList.TreeListViewStyle.TreeView;
            this.tvl.RowClick += new DevExpress.XtraTreeList.RowClickEventHandler(this.tvl_RowClick);
            this.tvl.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.tvl_CustomNodeCellEdit);
            this.tvl.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.tvl_FocusedNodeChanged);
            this.tvl.SelectionChanged += new System.EventHandler(this.tvl_SelectionChanged);
            this.tvl.HiddenEditor += new System.EventHandler(this.tvl_HiddenEditor);
            this.tvl.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.tvl_CustomDrawNodeCell);
            this.tvl.CustomDrawRow += new DevExpress.XtraTreeList.CustomDrawRowEventHandler(this.tvl_CustomDrawRow);
            this.tvl.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.tvl_CellValueChanged);
            this.tvl.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.tvl_ShowingEditor);
            this.tvl.StartSorting += new System.EventHandler(this.tvl_StartSorting);
            this.tvl.EndSorting += new System.EventHandler(this.tvl_EndSorting);
            this.tvl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvl_KeyDown);
            this.tvl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tvl_MouseClick);
            // 
            // colName
            // 
            this.colName.Caption = "Name";
            this.colName.ColumnEdit = this.txtEdit;
            this.colName.FieldName = "Name";
            this.colName.MinWidth = 150;
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            this.colName.Width = 186;
            // 
            // txtEdit
            // 
            this.txtEdit.AdvancedModeOptions.Label = "Variable Caption";
            this.txtEdit.AutoHeight = false;
            this.txtEdit.Name = "txtEdit";
            this.txtEdit.UseAdvancedMode = DevExpress.Utils.DefaultBoolean.False;
            // 
            // colValue
            // 
            this.colValue.Caption = "Value";
            this.colValue.FieldName = "Value";
            this.colValue.Format.FormatString = "d";
            this.colValue.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colValue.MinWidth = 150;
            this.colValue.Name = "colValue";
            this.colValue.OptionsColumn.AllowMove = false;
            this.colValue.Visible = true;
            this.colValue.VisibleIndex = 1;
            this.colValue.Width = 710;
            // 
            // cmbList
            // 
            this.cmbList.AutoHeight = false;
            this.cmbList.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbList.Items.AddRange(new object[] {
            "Text",
            "Number",
            "List",
            "Yes/No",
            "Image",
            "Header",
            "Variable Block"});
            this.cmbList.Name = "cmbList";
            this.cmbList.SelectedIndexChanged += new System.EventHandler(this.cmbList_SelectedIndexChanged);
            // 
            // btnRowEdit
            // 
            this.btnRowEdit.AutoHeight = false;
            editorButtonImageOptions1.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("editorButtonImageOptions1.SvgImage")));
            editorButtonImageOptions1.SvgImageSize = new System.Drawing.Size(22, 22);
            editorButtonImageOptions2.SvgImageSize = new System.Drawing.Size(22, 22);
            editorButtonImageOptions3.SvgImageSize = new System.Drawing.Size(22, 22);
            editorButtonImageOptions4.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("editorButtonImageOptions4.SvgImage")));
            editorButtonImageOptions4.SvgImageSize = new System.Drawing.Size(22, 22);
            this.btnRowEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Edit", -1, true, true, true, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "Edit the selected variable", "edit", null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Add", -1, true, false, true, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "Add a new variable", "addtext", null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Add Group", -1, true, false, true, editorButtonImageOptions3, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, "Add a new group", "addgroup", null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Delete", -1, true, true, false, editorButtonImageOptions4, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject13, serializableAppearanceObject14, serializableAppearanceObject15, serializableAppearanceObject16, "Delete the selected variable", "delete", null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.btnRowEdit.Name = "btnRowEdit";
            this.btnRowEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.btnRowEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnEdit_ButtonClick);
            // 
            // cmbDataSelector
            // 
            this.cmbDataSelector.AutoHeight = false;
            editorButtonImageOptions5.SvgImageSize = new System.Drawing.Size(18, 18);
            editorButtonImageOptions6.SvgImageSize = new System.Drawing.Size(18, 18);
            this.cmbDataSelector.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions5, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject17, serializableAppearanceObject18, serializableAppearanceObject19, serializableAppearanceObject20, "", "new", null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions6, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject21, serializableAppearanceObject22, serializableAppearanceObject23, serializableAppearanceObject24, "", "delete", null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.cmbDataSelector.Name = "cmbDataSelector";
            this.cmbDataSelector.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbDataSelector.SelectedIndexChanged += new System.EventHandler(this.cmbDataSelector_SelectedIndexChanged);
            this.cmbDataSelector.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.txtDataSelector_ButtonClick);
            // 
            // cmbImage
            // 
            this.cmbImage.AutoHeight = false;
            this.cmbImage.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis, "", -1, true, true, false, editorButtonImageOptions7, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject25, serializableAppearanceObject26, serializableAppearanceObject27, serializableAppearanceObject28, "Browse for file", null, null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete, "", -1, true, true, false, editorButtonImageOptions8, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject29, serializableAppearanceObject30, serializableAppearanceObject31, serializableAppearanceObject32, "Clear the image", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.cmbImage.Name = "cmbImage";
            this.cmbImage.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cmbImage_ButtonClick);
            // 
            // cmbDate
            // 
            this.cmbDate.AutoHeight = false;
            this.cmbDate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbDate.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.False;
            this.cmbDate.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbDate.CalendarTimeProperties.MaskSettings.Set("mask", "d");
            this.cmbDate.CalendarTimeProperties.UseMaskAsDisplayFormat = true;
            this.cmbDate.MaskSettings.Set("mask", "d");
            this.cmbDate.MaxValue = new System.DateTime(9999, 12, 31, 0, 0, 0, 0);
            this.cmbDate.Name = "cmbDate";
            this.cmbDate.UseMaskAsDisplayFormat = true;
            // 
            // chkYesNo
            // 
            this.chkYesNo.AutoHeight = false;
            this.chkYesNo.DisplayValueChecked = "Yes";
            this.chkYesNo.DisplayValueUnchecked = "No";
            this.chkYesNo.Name = "chkYesNo";
            // 
            // cmbFont
            // 
            this.cmbFont.AutoHeight = false;
            this.cmbFont.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbFont.Name = "cmbFont";
            // 
            // clrEdit
            // 
            this.clrEdit.AutoHeight = false;
            this.clrEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.clrEdit.Name = "clrEdit";
            // 
            // txtDataSelector
            // 
            this.txtDataSelector.AutoHeight = false;
            editorButtonImageOptions9.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("editorButtonImageOptions9.SvgImage")));
            editorButtonImageOptions9.SvgImageSize = new System.Drawing.Size(16, 16);
            editorButtonImageOptions10.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("editorButtonImageOptions10.SvgImage")));
            editorButtonImageOptions10.SvgImageSize = new System.Drawing.Size(16, 16);
            this.txtDataSelector.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Add", -1, true, true, false, editorButtonImageOptions9, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject33, serializableAppearanceObject34, serializableAppearanceObject35, serializableAppearanceObject36, "Add new record", "new", null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Delete", -1, true, true, false, editorButtonImageOptions10, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject37, serializableAppearanceObject38, serializableAppearanceObject39, serializableAppearanceObject40, "Remove selected record", "delete", null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.txtDataSelector.Name = "txtDataSelector";
            this.txtDataSelector.UseAdvancedMode = DevExpress.Utils.DefaultBoolean.False;
            this.txtDataSelector.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.txtDataSelector_ButtonClick);
            // 
            // btnRemoveRecord
            // 
            this.btnRemoveRecord.AutoHeight = false;
            serializableAppearanceObject41.ForeColor = System.Drawing.Color.Red;
            serializableAppearanceObject41.Options.UseForeColor = true;
            this.btnRemoveRecord.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Close, "Delete Record", -1, true, true, false, editorButtonImageOptions11, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject41, serializableAppearanceObject42, serializableAppearanceObject43, serializableAppearanceObject44, "Delete the selected record", "delete", null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.btnRemoveRecord.Name = "btnRemoveRecord";
            this.btnRemoveRecord.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.btnRemoveRecord.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnRemoveRecord_ButtonClick);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnConvertXlsToMdb);
            this.panel3.Controls.Add(this.btnReset);
            this.panel3.Controls.Add(this.btnDbManager);
            this.panel3.Controls.Add(this.btnClear);
            this.panel3.Controls.Add(this.btnOpen);
            this.panel3.Controls.Add(this.btnSave);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(73, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(932, 82);
            this.panel3.TabIndex = 25;
            // 
            // btnConvertXlsToMdb
            // 
            this.btnConvertXlsToMdb.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this.btnConvertXlsToMdb.AllowHtmlTextInToolTip = DevExpress.Utils.DefaultBoolean.True;
            this.btnConvertXlsToMdb.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.btnConvertXlsToMdb.Appearance.Options.UseBackColor = true;
            this.btnConvertXlsToMdb.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.btnConvertXlsToMdb.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("btnConvertXlsToMdb.ImageOptions.SvgImage")));
            this.btnConvertXlsToMdb.Location = new System.Drawing.Point(490, 2);
            this.btnConvertXlsToMdb.Name = "btnConvertXlsToMdb";
            this.btnConvertXlsToMdb.Size = new System.Drawing.Size(75, 75);
            this.btnConvertXlsToMdb.TabIndex = 15;
            this.btnConvertXlsToMdb.Text = "Convert<p>XLS to MDB";
            this.btnConvertXlsToMdb.ToolTip = "Load Database Manager (only available in debug mode)";
            this.btnConvertXlsToMdb.Visible = false;
            this.btnConvertXlsToMdb.Click += new System.EventHandler(this.btnConvertXlsToMdb_Click);
            // 
            // btnReset
            // 
            this.btnReset.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.btnReset.Appearance.Options.UseBackColor = true;
            this.btnReset.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.btnReset.ImageOptions.SvgImage = global::TubeProUI.Properties.Resources.reset;
            this.btnReset.Location = new System.Drawing.Point(257, 3);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(75, 75);
            this.btnReset.TabIndex = 14;
            this.btnReset.Text = "Reset";
            this.btnReset.ToolTip = "Reset variables to default";
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnDbManager
            // 
            this.btnDbManager.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this.btnDbManager.AllowHtmlTextInToolTip = DevExpress.Utils.DefaultBoolean.True;
            this.btnDbManager.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.btnDbManager.Appearance.Options.UseBackColor = true;
            this.btnDbManager.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.btnDbManager.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("btnDbManager.ImageOptions.SvgImage")));
            this.btnDbManager.Location = new System.Drawing.Point(409, 2);
            this.btnDbManager.Name = "btnDbManager";
            this.btnDbManager.Size = new System.Drawing.Size(75, 75);
            this.btnDbManager.TabIndex = 13;
            this.btnDbManager.Text = "Database<p>(debug)";
            this.btnDbManager.ToolTip = "Load Database Manager (only available in debug mode)";
            this.btnDbManager.Visible = false;
            this.btnDbManager.Click += new System.EventHandler(this.btnDbManager_Click);
            // 
            // btnClear
            // 
            this.btnClear.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.btnClear.Appearance.Options.UseBackColor = true;
            this.btnClear.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.btnClear.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("btnClear.ImageOptions.SvgImage")));
            this.btnClear.Location = new System.Drawing.Point(176, 3);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(75, 75);
            this.btnClear.TabIndex = 12;
            this.btnClear.Text = "&Clear";
            this.btnClear.ToolTip = "Clear all Report Variables";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.btnOpen.Appearance.Options.UseBackColor = true;
            this.btnOpen.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.btnOpen.ImageOptions.SvgImage = global::TubeProUI.Properties.Resources.import1;
            this.btnOpen.Location = new System.Drawing.Point(5, 3);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(75, 75);
            this.btnOpen.TabIndex = 10;
            this.btnOpen.Text = "&Import";
            this.btnOpen.ToolTip = "Import report variabels from a file";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnSave
            // 
            this.btnSave.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.btnSave.Appearance.Options.UseBackColor = true;
            this.btnSave.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.btnSave.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("btnSave.ImageOptions.SvgImage")));
            this.btnSave.Location = new System.Drawing.Point(86, 3);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 75);
            this.btnSave.TabIndex = 11;
            this.btnSave.Text = "E&xport";
            this.btnSave.ToolTip = "Export report variables to a file";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // popEdit
            // 
            this.popEdit.Name = "popEdit";
            // 
            // svgImageCollection1
            // 
            this.svgImageCollection1.Add("close", "image://svgimages/icon builder/actions_folderclose.svg");
            this.svgImageCollection1.Add("open", "image://svgimages/actions/open.svg");
            this.svgImageCollection1.Add("textbox", "image://svgimages/dashboards/textbox.svg");
            this.svgImageCollection1.Add("number", "image://svgimages/richedit/insertpagenumber.svg");
            this.svgImageCollection1.Add("image", "image://svgimages/richedit/insertimage.svg");
            this.svgImageCollection1.Add("list", "image://svgimages/outlook inspired/listnumbers.svg");
            this.svgImageCollection1.Add("data", "image://svgimages/spreadsheet/selectdatasource.svg");
            this.svgImageCollection1.Add("header", "image://svgimages/richedit/header.svg");
            this.svgImageCollection1.Add("columns", "image://svgimages/dashboards/columnheaders.svg");
            this.svgImageCollection1.Add("plus", "image://svgimages/icon builder/actions_addcircled.svg");
            this.svgImageCollection1.Add("addvar", "image://svgimages/spreadsheet/showdetail.svg");
            this.svgImageCollection1.Add("forward", "image://svgimages/scheduling/forward.svg");
            this.svgImageCollection1.Add("AddNewFolder1", ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("svgImageCollection1.AddNewFolder1"))));
            this.svgImageCollection1.Add("fillright", "image://svgimages/spreadsheet/fillright.svg");
            this.svgImageCollection1.Add("insertfield", "image://svgimages/dashboards/insertfield.svg");
            this.svgImageCollection1.Add("products", "image://svgimages/outlook inspired/products.svg");
            this.svgImageCollection1.Add("newproduct", "image://svgimages/outlook inspired/newproduct.svg");
            this.svgImageCollection1.Add("addfile", "image://svgimages/outlook inspired/addfile.svg");
            this.svgImageCollection1.Add("new", "image://svgimages/outlook inspired/new.svg");
            // 
            // cdlOpen
            // 
            this.cdlOpen.Filter = "All Supported Images|*.jpg;*.jpeg;*.png";
            this.cdlOpen.Title = "Browse for file";
            // 
            // ReportVariablesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl1);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ReportVariablesControl";
            this.Size = new System.Drawing.Size(1024, 740);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tvl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRowEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDataSelector)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDate.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkYesNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFont)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clrEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDataSelector)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRemoveRecord)).EndInit();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.popEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.svgImageCollection1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
