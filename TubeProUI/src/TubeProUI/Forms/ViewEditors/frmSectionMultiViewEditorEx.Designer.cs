namespace TubeProUI.Forms.ViewEditors
{
    partial class frmSectionMultiViewEditorEx
    {
        private System.ComponentModel.IContainer components = null;

        public WELRONEX.MetaDraw.MetaDraw md;
        private DevExpress.XtraTab.XtraTabControl tbMain;
        private DevExpress.XtraTab.XtraTabPage tbxGeneral;
        public DevExpress.XtraVerticalGrid.VGridControl vgGeneral;
        private DevExpress.XtraTab.XtraTabPage tbxTop;
        private DevExpress.XtraTab.XtraTabPage tbxBottom;
        private DevExpress.XtraTab.XtraTabPage tbxLeft;
        private DevExpress.XtraTab.XtraTabPage tbxRight;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        public DevExpress.XtraVerticalGrid.VGridControl vgTop;
        public DevExpress.XtraVerticalGrid.VGridControl vgBottom;
        public DevExpress.XtraVerticalGrid.VGridControl vgLeft;
        public DevExpress.XtraVerticalGrid.VGridControl vgRight;
        private System.Windows.Forms.FontDialog cdlFont;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.SimpleButton btnClearAll;
        private DevExpress.XtraTab.XtraTabPage tbxAll;
        private DevExpress.XtraEditors.ComboBoxEdit cmbSection;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        public DevExpress.XtraVerticalGrid.VGridControl vgrAll;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraEditors.SimpleButton btnLoadSelection;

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
            this.md = new WELRONEX.MetaDraw.MetaDraw();
            this.tbMain = new DevExpress.XtraTab.XtraTabControl();
            this.tbxGeneral = new DevExpress.XtraTab.XtraTabPage();
            this.vgGeneral = new DevExpress.XtraVerticalGrid.VGridControl();
            this.tbxLeft = new DevExpress.XtraTab.XtraTabPage();
            this.vgLeft = new DevExpress.XtraVerticalGrid.VGridControl();
            this.tbxRight = new DevExpress.XtraTab.XtraTabPage();
            this.vgRight = new DevExpress.XtraVerticalGrid.VGridControl();
            this.tbxTop = new DevExpress.XtraTab.XtraTabPage();
            this.vgTop = new DevExpress.XtraVerticalGrid.VGridControl();
            this.tbxBottom = new DevExpress.XtraTab.XtraTabPage();
            this.vgBottom = new DevExpress.XtraVerticalGrid.VGridControl();
            this.tbxAll = new DevExpress.XtraTab.XtraTabPage();
            this.vgrAll = new DevExpress.XtraVerticalGrid.VGridControl();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.cdlFont = new System.Windows.Forms.FontDialog();
            this.btnClearAll = new DevExpress.XtraEditors.SimpleButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnLoadSelection = new DevExpress.XtraEditors.SimpleButton();
            this.cmbSection = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.md)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbMain)).BeginInit();
            this.tbMain.SuspendLayout();
            this.tbxGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vgGeneral)).BeginInit();
            this.tbxLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vgLeft)).BeginInit();
            this.tbxRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vgRight)).BeginInit();
            this.tbxTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vgTop)).BeginInit();
            this.tbxBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vgBottom)).BeginInit();
            this.tbxAll.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vgrAll)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSection.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // md
            // 
            this.md.AllowDrop = true;
            this.md.AutoScale = WELRONEX.MetaDraw.AutoScaleMode.asZoomToFit;
            this.md.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tableLayoutPanel1.SetColumnSpan(this.md, 3);
            this.md.Dock = System.Windows.Forms.DockStyle.Fill;
            this.md.Location = new System.Drawing.Point(323, 23);
            this.md.Name = "md";
            this.md.PicXSize = 7140F;
            this.md.PicYSize = 7140F;
            this.tableLayoutPanel1.SetRowSpan(this.md, 4);
            this.md.Size = new System.Drawing.Size(532, 478);
            this.md.TabIndex = 13;
            this.md.TextVAlign = (WELRONEX.MetaDraw.TextVAlign)2;
            this.md.WarningForUnsupportedOperatingSystem = false;
            // 
            // tbMain
            // 
            this.tbMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbMain.Location = new System.Drawing.Point(3, 51);
            this.tbMain.MultiLine = DevExpress.Utils.DefaultBoolean.True;
            this.tbMain.Name = "tbMain";
            this.tableLayoutPanel1.SetRowSpan(this.tbMain, 3);
            this.tbMain.SelectedTabPage = this.tbxGeneral;
            this.tbMain.Size = new System.Drawing.Size(314, 450);
            this.tbMain.TabIndex = 14;
            this.tbMain.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tbxGeneral,
            this.tbxLeft,
            this.tbxRight,
            this.tbxTop,
            this.tbxBottom,
            this.tbxAll});
            // 
            // tbxGeneral
            // 
            this.tbxGeneral.Controls.Add(this.vgGeneral);
            this.tbxGeneral.Name = "tbxGeneral";
            this.tbxGeneral.Size = new System.Drawing.Size(312, 402);
            this.tbxGeneral.Text = "General";
            // 
            // vgGeneral
            // 
            this.vgGeneral.Cursor = System.Windows.Forms.Cursors.Default;
            this.vgGeneral.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vgGeneral.LayoutStyle = DevExpress.XtraVerticalGrid.LayoutViewStyle.SingleRecordView;
            this.vgGeneral.Location = new System.Drawing.Point(0, 0);
            this.vgGeneral.Name = "vgGeneral";
            this.vgGeneral.Size = new System.Drawing.Size(312, 402);
            this.vgGeneral.TabIndex = 12;
            this.vgGeneral.FocusedRowChanged += new DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventHandler(this.vgrMain_FocusedRowChanged);
            this.vgGeneral.CellValueChanged += new DevExpress.XtraVerticalGrid.Events.CellValueChangedEventHandler(this.vgMain_CellValueChanged);
            // 
            // tbxLeft
            // 
            this.tbxLeft.Controls.Add(this.vgLeft);
            this.tbxLeft.Name = "tbxLeft";
            this.tbxLeft.Size = new System.Drawing.Size(312, 406);
            this.tbxLeft.Text = "LEFT";
            // 
            // vgLeft
            // 
            this.vgLeft.Cursor = System.Windows.Forms.Cursors.Default;
            this.vgLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vgLeft.LayoutStyle = DevExpress.XtraVerticalGrid.LayoutViewStyle.SingleRecordView;
            this.vgLeft.Location = new System.Drawing.Point(0, 0);
            this.vgLeft.Name = "vgLeft";
            this.vgLeft.Size = new System.Drawing.Size(312, 406);
            this.vgLeft.TabIndex = 13;
            this.vgLeft.FocusedRowChanged += new DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventHandler(this.vgrMain_FocusedRowChanged);
            this.vgLeft.CellValueChanged += new DevExpress.XtraVerticalGrid.Events.CellValueChangedEventHandler(this.vgMain_CellValueChanged);
            // 
            // tbxRight
            // 
            this.tbxRight.Controls.Add(this.vgRight);
            this.tbxRight.Name = "tbxRight";
            this.tbxRight.Size = new System.Drawing.Size(312, 406);
            this.tbxRight.Text = "RIGHT";
            // 
            // vgRight
            // 
            this.vgRight.Cursor = System.Windows.Forms.Cursors.Default;
            this.vgRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vgRight.LayoutStyle = DevExpress.XtraVerticalGrid.LayoutViewStyle.SingleRecordView;
            this.vgRight.Location = new System.Drawing.Point(0, 0);
            this.vgRight.Name = "vgRight";
            this.vgRight.Size = new System.Drawing.Size(312, 406);
            this.vgRight.TabIndex = 13;
            this.vgRight.FocusedRowChanged += new DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventHandler(this.vgrMain_FocusedRowChanged);
            this.vgRight.CellValueChanged += new DevExpress.XtraVerticalGrid.Events.CellValueChangedEventHandler(this.vgMain_CellValueChanged);
            // 
            // tbxTop
            // 
            this.tbxTop.Controls.Add(this.vgTop);
            this.tbxTop.Name = "tbxTop";
            this.tbxTop.Size = new System.Drawing.Size(312, 406);
            this.tbxTop.Text = "TOP";
            // 
            // vgTop
            // 
            this.vgTop.Cursor = System.Windows.Forms.Cursors.Default;
            this.vgTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vgTop.LayoutStyle = DevExpress.XtraVerticalGrid.LayoutViewStyle.SingleRecordView;
            this.vgTop.Location = new System.Drawing.Point(0, 0);
            this.vgTop.Name = "vgTop";
            this.vgTop.Size = new System.Drawing.Size(312, 406);
            this.vgTop.TabIndex = 13;
            this.vgTop.FocusedRowChanged += new DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventHandler(this.vgrMain_FocusedRowChanged);
            this.vgTop.CellValueChanged += new DevExpress.XtraVerticalGrid.Events.CellValueChangedEventHandler(this.vgMain_CellValueChanged);
            // 
            // tbxBottom
            // 
            this.tbxBottom.Controls.Add(this.vgBottom);
            this.tbxBottom.Name = "tbxBottom";
            this.tbxBottom.Size = new System.Drawing.Size(312, 406);
            this.tbxBottom.Text = "BOTTOM";
            // 
            // vgBottom
            // 
            this.vgBottom.Cursor = System.Windows.Forms.Cursors.Default;
            this.vgBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vgBottom.LayoutStyle = DevExpress.XtraVerticalGrid.LayoutViewStyle.SingleRecordView;
            this.vgBottom.Location = new System.Drawing.Point(0, 0);
            this.vgBottom.Name = "vgBottom";
            this.vgBottom.Size = new System.Drawing.Size(312, 406);
            this.vgBottom.TabIndex = 13;
            this.vgBottom.FocusedRowChanged += new DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventHandler(this.vgrMain_FocusedRowChanged);
            this.vgBottom.CellValueChanged += new DevExpress.XtraVerticalGrid.Events.CellValueChangedEventHandler(this.vgMain_CellValueChanged);
            // 
            // tbxAll
            // 
            this.tbxAll.Controls.Add(this.vgrAll);
            this.tbxAll.Name = "tbxAll";
            this.tbxAll.Size = new System.Drawing.Size(312, 406);
            this.tbxAll.Text = "All Sections";
            // 
            // vgrAll
            // 
            this.vgrAll.Cursor = System.Windows.Forms.Cursors.Default;
            this.vgrAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vgrAll.LayoutStyle = DevExpress.XtraVerticalGrid.LayoutViewStyle.SingleRecordView;
            this.vgrAll.Location = new System.Drawing.Point(0, 0);
            this.vgrAll.Name = "vgrAll";
            this.vgrAll.Size = new System.Drawing.Size(312, 406);
            this.vgrAll.TabIndex = 14;
            // 
            // btnOK
            // 
            this.btnOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnOK.Location = new System.Drawing.Point(697, 507);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 24);
            this.btnOK.TabIndex = 16;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnCancel.Location = new System.Drawing.Point(780, 507);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 24);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnClearAll
            // 
            this.btnClearAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClearAll.Location = new System.Drawing.Point(245, 0);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.Size = new System.Drawing.Size(69, 20);
            this.btnClearAll.TabIndex = 18;
            this.btnClearAll.Text = "Reset All";
            this.btnClearAll.ToolTip = "Clear all formatting, lines, and numbers.";
            this.btnClearAll.Visible = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 320F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 86F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 83F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 3, 5);
            this.tableLayoutPanel1.Controls.Add(this.btnOK, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.md, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.tbMain, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.cmbSection, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelControl1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelControl2, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 119F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(858, 534);
            this.tableLayoutPanel1.TabIndex = 19;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnLoadSelection);
            this.panel1.Controls.Add(this.btnClearAll);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(3, 511);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(314, 20);
            this.panel1.TabIndex = 23;
            // 
            // btnLoadSelection
            // 
            this.btnLoadSelection.Location = new System.Drawing.Point(0, 0);
            this.btnLoadSelection.Name = "btnLoadSelection";
            this.btnLoadSelection.Size = new System.Drawing.Size(75, 20);
            this.btnLoadSelection.TabIndex = 20;
            this.btnLoadSelection.Text = "Update List";
            this.btnLoadSelection.ToolTip = "Load the selected tubes from the 2D Map Editor into the drawing view.";
            this.btnLoadSelection.Visible = false;
            this.btnLoadSelection.Click += new System.EventHandler(this.btnLoadSelection_Click);
            // 
            // cmbSection
            // 
            this.cmbSection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbSection.Location = new System.Drawing.Point(3, 23);
            this.cmbSection.Name = "cmbSection";
            this.cmbSection.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbSection.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbSection.Size = new System.Drawing.Size(314, 20);
            this.cmbSection.TabIndex = 20;
            this.cmbSection.SelectedIndexChanged += new System.EventHandler(this.cmbSection_SelectedIndexChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(3, 3);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(61, 13);
            this.labelControl1.TabIndex = 21;
            this.labelControl1.Text = "Active View:";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(323, 3);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(42, 13);
            this.labelControl2.TabIndex = 22;
            this.labelControl2.Text = "Preview:";
            // 
            // frmSectionMultiViewEditorEx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(858, 534);
            this.Controls.Add(this.tableLayoutPanel1);
            this.IconOptions.ShowIcon = false;
            this.MinimizeBox = false;
            this.Name = "frmSectionMultiViewEditorEx";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Multi-View Editor";
            this.Load += new System.EventHandler(this.frmSectionViewEditorEx_Load);
            ((System.ComponentModel.ISupportInitialize)(this.md)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbMain)).EndInit();
            this.tbMain.ResumeLayout(false);
            this.tbxGeneral.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vgGeneral)).EndInit();
            this.tbxLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vgLeft)).EndInit();
            this.tbxRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vgRight)).EndInit();
            this.tbxTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vgTop)).EndInit();
            this.tbxBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vgBottom)).EndInit();
            this.tbxAll.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vgrAll)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbSection.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
