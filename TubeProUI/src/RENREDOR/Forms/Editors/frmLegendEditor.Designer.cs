namespace RENREDOR.Forms.Editors {
    partial class frmLegendEditor {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("");
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("");
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("");
            this.btnDuplicate = new DevExpress.XtraEditors.SimpleButton();
            this.cmdEdit = new DevExpress.XtraEditors.SimpleButton();
            this.md = new WELRONEX.MetaDraw.MetaDraw();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.popInsert = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.panel3 = new System.Windows.Forms.Panel();
            this.lMacroManager = new System.Windows.Forms.LinkLabel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.lvAdd = new System.Windows.Forms.ListView();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.llClose = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.llInsertNew = new System.Windows.Forms.LinkLabel();
            this.btnAdd = new DevExpress.XtraEditors.DropDownButton();
            this.cmdRemove = new DevExpress.XtraEditors.SimpleButton();
            this.lvLegend = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.btnDown = new DevExpress.XtraEditors.SimpleButton();
            this.btnUp = new DevExpress.XtraEditors.SimpleButton();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnOpen = new DevExpress.XtraEditors.SimpleButton();
            this.vgrMain = new DevExpress.XtraVerticalGrid.VGridControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnNew = new DevExpress.XtraEditors.SimpleButton();
            this.imlLegend = new System.Windows.Forms.ImageList(this.components);
            this.cdlOpen = new System.Windows.Forms.OpenFileDialog();
            this.cdlSave = new System.Windows.Forms.SaveFileDialog();
            this.btnPreview = new DevExpress.XtraEditors.SimpleButton();
            this.imlAdd = new System.Windows.Forms.ImageList(this.components);
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtbInLegend = new DevExpress.XtraTab.XtraTabPage();
            this.xtbNotInLegend = new DevExpress.XtraTab.XtraTabPage();
            this.lvHidden = new System.Windows.Forms.ListView();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.xtbPreview = new DevExpress.XtraTab.XtraTabPage();
            this.imlHidden = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.md)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popInsert)).BeginInit();
            this.popInsert.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vgrMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtbInLegend.SuspendLayout();
            this.xtbNotInLegend.SuspendLayout();
            this.xtbPreview.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnDuplicate
            // 
            this.btnDuplicate.Location = new System.Drawing.Point(528, 147);
            this.btnDuplicate.Name = "btnDuplicate";
            this.btnDuplicate.Size = new System.Drawing.Size(68, 22);
            this.btnDuplicate.TabIndex = 30;
            this.btnDuplicate.Text = "&Duplicate";
            this.btnDuplicate.ToolTip = "Duplicate the selected legend item";
            this.btnDuplicate.Click += new System.EventHandler(this.btnDuplicate_Click);
            // 
            // cmdEdit
            // 
            this.cmdEdit.Location = new System.Drawing.Point(528, 120);
            this.cmdEdit.Name = "cmdEdit";
            this.cmdEdit.Size = new System.Drawing.Size(68, 22);
            this.cmdEdit.TabIndex = 29;
            this.cmdEdit.Text = "&Edit";
            this.cmdEdit.Click += new System.EventHandler(this.cmdEdit_Click);
            // 
            // md
            // 
            this.md.AllowDrop = true;
            this.md.Dock = System.Windows.Forms.DockStyle.Fill;
            this.md.Location = new System.Drawing.Point(0, 0);
            this.md.Name = "md";
            this.md.Size = new System.Drawing.Size(513, 336);
            this.md.TabIndex = 2;
            this.md.TextVAlign = WELRONEX.MetaDraw.TextVAlign.Bottom;
            this.md.WarningForUnsupportedOperatingSystem = false;
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(927, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 439);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(927, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 439);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(927, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 439);
            // 
            // popInsert
            // 
            this.popInsert.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.popInsert.Controls.Add(this.panel3);
            this.popInsert.Location = new System.Drawing.Point(35, 28);
            this.popInsert.Manager = this.barManager1;
            this.popInsert.Name = "popInsert";
            this.popInsert.ShowCloseButton = true;
            this.popInsert.ShowSizeGrip = true;
            this.popInsert.Size = new System.Drawing.Size(339, 349);
            this.popInsert.TabIndex = 23;
            this.popInsert.Visible = false;
            this.popInsert.Resize += new System.EventHandler(this.popInsert_Resize);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.lMacroManager);
            this.panel3.Controls.Add(this.linkLabel1);
            this.panel3.Controls.Add(this.lvAdd);
            this.panel3.Controls.Add(this.llClose);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.llInsertNew);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(339, 349);
            this.panel3.TabIndex = 0;
            // 
            // lMacroManager
            // 
            this.lMacroManager.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lMacroManager.LinkColor = System.Drawing.Color.Black;
            this.lMacroManager.Location = new System.Drawing.Point(100, 4);
            this.lMacroManager.Name = "lMacroManager";
            this.lMacroManager.Size = new System.Drawing.Size(101, 22);
            this.lMacroManager.TabIndex = 39;
            this.lMacroManager.TabStop = true;
            this.lMacroManager.Text = "Macro Manager";
            this.lMacroManager.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lMacroManager.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lMacroManager_LinkClicked);
            // 
            // linkLabel1
            // 
            this.linkLabel1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkLabel1.LinkColor = System.Drawing.Color.Black;
            this.linkLabel1.Location = new System.Drawing.Point(3, 26);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(80, 22);
            this.linkLabel1.TabIndex = 38;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "New Macro";
            this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // lvAdd
            // 
            this.lvAdd.CheckBoxes = true;
            this.lvAdd.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5,
            this.columnHeader7,
            this.columnHeader8});
            this.lvAdd.FullRowSelect = true;
            this.lvAdd.HideSelection = false;
            listViewItem1.StateImageIndex = 0;
            this.lvAdd.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
            this.lvAdd.Location = new System.Drawing.Point(6, 74);
            this.lvAdd.Name = "lvAdd";
            this.lvAdd.Size = new System.Drawing.Size(327, 270);
            this.lvAdd.TabIndex = 37;
            this.lvAdd.UseCompatibleStateImageBehavior = false;
            this.lvAdd.View = System.Windows.Forms.View.Details;
            this.lvAdd.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvAdd_ItemChecked);
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Include";
            this.columnHeader5.Width = 48;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Description";
            this.columnHeader7.Width = 200;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Type";
            this.columnHeader8.Width = 72;
            // 
            // llClose
            // 
            this.llClose.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.llClose.LinkColor = System.Drawing.Color.Black;
            this.llClose.Location = new System.Drawing.Point(300, 4);
            this.llClose.Name = "llClose";
            this.llClose.Size = new System.Drawing.Size(39, 22);
            this.llClose.TabIndex = 36;
            this.llClose.TabStop = true;
            this.llClose.Text = "Close";
            this.llClose.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.llClose.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llClose_LinkClicked);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 58);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Select items to add:";
            // 
            // llInsertNew
            // 
            this.llInsertNew.ForeColor = System.Drawing.Color.Black;
            this.llInsertNew.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.llInsertNew.LinkColor = System.Drawing.Color.Black;
            this.llInsertNew.Location = new System.Drawing.Point(3, 4);
            this.llInsertNew.Name = "llInsertNew";
            this.llInsertNew.Size = new System.Drawing.Size(91, 22);
            this.llInsertNew.TabIndex = 0;
            this.llInsertNew.TabStop = true;
            this.llInsertNew.Text = "New Counter";
            this.llInsertNew.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.llInsertNew.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llInsertNew_LinkClicked);
            // 
            // btnAdd
            // 
            this.btnAdd.DropDownControl = this.popInsert;
            this.btnAdd.Location = new System.Drawing.Point(528, 46);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(68, 22);
            this.btnAdd.TabIndex = 25;
            this.btnAdd.Text = "&Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click_1);
            // 
            // cmdRemove
            // 
            this.cmdRemove.Location = new System.Drawing.Point(528, 73);
            this.cmdRemove.Name = "cmdRemove";
            this.cmdRemove.Size = new System.Drawing.Size(68, 22);
            this.cmdRemove.TabIndex = 23;
            this.cmdRemove.Text = "&Remove";
            this.cmdRemove.Click += new System.EventHandler(this.cmdRemove_Click);
            // 
            // lvLegend
            // 
            this.lvLegend.CheckBoxes = true;
            this.lvLegend.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader3,
            this.columnHeader1,
            this.columnHeader2});
            this.lvLegend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvLegend.FullRowSelect = true;
            this.lvLegend.HideSelection = false;
            listViewItem2.StateImageIndex = 0;
            this.lvLegend.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem2});
            this.lvLegend.Location = new System.Drawing.Point(0, 0);
            this.lvLegend.Name = "lvLegend";
            this.lvLegend.Size = new System.Drawing.Size(513, 336);
            this.lvLegend.TabIndex = 21;
            this.lvLegend.UseCompatibleStateImageBehavior = false;
            this.lvLegend.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Visible";
            this.columnHeader4.Width = 48;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Importance";
            this.columnHeader3.Width = 90;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Description";
            this.columnHeader1.Width = 200;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Type";
            this.columnHeader2.Width = 72;
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(528, 210);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(68, 22);
            this.btnDown.TabIndex = 13;
            this.btnDown.Text = "Move &Down";
            this.btnDown.ToolTip = "Move item down in priority order";
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.Location = new System.Drawing.Point(528, 181);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(68, 22);
            this.btnUp.TabIndex = 12;
            this.btnUp.Text = "Move &Up";
            this.btnUp.ToolTip = "Move item up in priority order";
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(164, 402);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 9;
            this.btnSave.Text = "&Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(83, 402);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(75, 23);
            this.btnOpen.TabIndex = 8;
            this.btnOpen.Text = "&Open";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // vgrMain
            // 
            this.vgrMain.BandsInterval = 1;
            this.vgrMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vgrMain.LayoutStyle = DevExpress.XtraVerticalGrid.LayoutViewStyle.SingleRecordView;
            this.vgrMain.Location = new System.Drawing.Point(2, 27);
            this.vgrMain.Name = "vgrMain";
            this.vgrMain.OptionsView.FixedLineWidth = 1;
            this.vgrMain.RecordWidth = 70;
            this.vgrMain.RowHeaderWidth = 130;
            this.vgrMain.Size = new System.Drawing.Size(285, 365);
            this.vgrMain.TabIndex = 13;
            this.vgrMain.FocusedRowChanged += new DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventHandler(this.vgrMain_FocusedRowChanged);
            this.vgrMain.CellValueChanged += new DevExpress.XtraVerticalGrid.Events.CellValueChangedEventHandler(this.vgrMain_CellValueChanged);
            this.vgrMain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.vgrMain_KeyDown);
            this.vgrMain.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.vgrMain_KeyPress);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(826, 402);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.AccessibleDescription = "btnOK";
            this.btnOK.Location = new System.Drawing.Point(744, 402);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 12;
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click_1);
            // 
            // btnNew
            // 
            this.btnNew.AccessibleDescription = "";
            this.btnNew.Location = new System.Drawing.Point(2, 402);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(75, 23);
            this.btnNew.TabIndex = 14;
            this.btnNew.Text = "&New";
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // imlLegend
            // 
            this.imlLegend.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imlLegend.ImageSize = new System.Drawing.Size(16, 16);
            this.imlLegend.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // cdlOpen
            // 
            this.cdlOpen.FileName = "openFileDialog1";
            // 
            // btnPreview
            // 
            this.btnPreview.Location = new System.Drawing.Point(298, 402);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(109, 23);
            this.btnPreview.TabIndex = 22;
            this.btnPreview.Text = "Update &Preview";
            this.btnPreview.Visible = false;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // imlAdd
            // 
            this.imlAdd.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imlAdd.ImageSize = new System.Drawing.Size(16, 16);
            this.imlAdd.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.vgrMain);
            this.groupControl1.Location = new System.Drawing.Point(2, 2);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(289, 394);
            this.groupControl1.TabIndex = 32;
            this.groupControl1.Text = "Properties";
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.btnDuplicate);
            this.groupControl2.Controls.Add(this.xtraTabControl1);
            this.groupControl2.Controls.Add(this.cmdEdit);
            this.groupControl2.Controls.Add(this.btnAdd);
            this.groupControl2.Controls.Add(this.btnDown);
            this.groupControl2.Controls.Add(this.btnUp);
            this.groupControl2.Controls.Add(this.cmdRemove);
            this.groupControl2.Location = new System.Drawing.Point(298, 2);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(603, 394);
            this.groupControl2.TabIndex = 33;
            this.groupControl2.Text = "Result Table Contents";
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Location = new System.Drawing.Point(6, 22);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtbInLegend;
            this.xtraTabControl1.Size = new System.Drawing.Size(515, 365);
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtbInLegend,
            this.xtbNotInLegend,
            this.xtbPreview});
            this.xtraTabControl1.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl1_SelectedPageChanged);
            // 
            // xtbInLegend
            // 
            this.xtbInLegend.Controls.Add(this.popInsert);
            this.xtbInLegend.Controls.Add(this.lvLegend);
            this.xtbInLegend.Name = "xtbInLegend";
            this.xtbInLegend.Size = new System.Drawing.Size(513, 336);
            this.xtbInLegend.Text = "Items In Result Table";
            // 
            // xtbNotInLegend
            // 
            this.xtbNotInLegend.Controls.Add(this.lvHidden);
            this.xtbNotInLegend.Name = "xtbNotInLegend";
            this.xtbNotInLegend.Size = new System.Drawing.Size(513, 336);
            this.xtbNotInLegend.Text = "Items Not In Result Table";
            // 
            // lvHidden
            // 
            this.lvHidden.CheckBoxes = true;
            this.lvHidden.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader6,
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader11});
            this.lvHidden.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvHidden.FullRowSelect = true;
            this.lvHidden.HideSelection = false;
            listViewItem3.StateImageIndex = 0;
            this.lvHidden.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem3});
            this.lvHidden.Location = new System.Drawing.Point(0, 0);
            this.lvHidden.Name = "lvHidden";
            this.lvHidden.Size = new System.Drawing.Size(513, 336);
            this.lvHidden.TabIndex = 22;
            this.lvHidden.UseCompatibleStateImageBehavior = false;
            this.lvHidden.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Visible";
            this.columnHeader6.Width = 48;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Importance";
            this.columnHeader9.Width = 90;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Description";
            this.columnHeader10.Width = 200;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Type";
            this.columnHeader11.Width = 72;
            // 
            // xtbPreview
            // 
            this.xtbPreview.Controls.Add(this.md);
            this.xtbPreview.Name = "xtbPreview";
            this.xtbPreview.Size = new System.Drawing.Size(513, 336);
            this.xtbPreview.Text = "Result Table Preview";
            // 
            // imlHidden
            // 
            this.imlHidden.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imlHidden.ImageSize = new System.Drawing.Size(16, 16);
            this.imlHidden.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // frmLegendEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(927, 439);
            this.Controls.Add(this.groupControl2);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.btnPreview);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmLegendEditor";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Result Table Editor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmLegendEditor_FormClosing);
            this.Load += new System.EventHandler(this.frmLegendEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.md)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popInsert)).EndInit();
            this.popInsert.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vgrMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtbInLegend.ResumeLayout(false);
            this.xtbNotInLegend.ResumeLayout(false);
            this.xtbPreview.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnDown;
        private DevExpress.XtraEditors.SimpleButton btnUp;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraEditors.SimpleButton btnOpen;
        public DevExpress.XtraVerticalGrid.VGridControl vgrMain;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnNew;
        private System.Windows.Forms.ListView lvLegend;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ImageList imlLegend;
        private System.Windows.Forms.OpenFileDialog cdlOpen;
        private System.Windows.Forms.SaveFileDialog cdlSave;
        private DevExpress.XtraEditors.SimpleButton btnPreview;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private DevExpress.XtraEditors.SimpleButton bcmdEdit;
        private DevExpress.XtraEditors.SimpleButton cmdRemove;
        private DevExpress.XtraBars.PopupControlContainer popInsert;
        private System.Windows.Forms.ImageList imlAdd;
        private DevExpress.XtraEditors.DropDownButton btnAdd;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.ListView lvAdd;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.LinkLabel llClose;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel llInsertNew;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private System.Windows.Forms.LinkLabel lMacroManager;
        private DevExpress.XtraEditors.SimpleButton cmdEdit;
        private DevExpress.XtraEditors.SimpleButton btnDuplicate;
        public WELRONEX.MetaDraw.MetaDraw md;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtbInLegend;
        private DevExpress.XtraTab.XtraTabPage xtbNotInLegend;
        private System.Windows.Forms.ListView lvHidden;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private DevExpress.XtraTab.XtraTabPage xtbPreview;
        private System.Windows.Forms.ImageList imlHidden;
    }
}
