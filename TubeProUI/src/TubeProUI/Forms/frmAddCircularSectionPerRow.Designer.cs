namespace TubeProUI.Forms
{
    partial class frmAddCircularSectionPerRow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ComboBox cmbTube;
        private System.Windows.Forms.ComboBox cmbRow;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.TextEdit tY;
        private DevExpress.XtraEditors.TextEdit tX;
        private DevExpress.XtraEditors.TextEdit tThk;
        private DevExpress.XtraEditors.TextEdit tOD;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox cmbName;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btnApplyRows;
        private DevExpress.XtraEditors.TextEdit tRows;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolTip toolTip1;
        private DevExpress.XtraGrid.GridControl gvRows;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private System.Windows.Forms.OpenFileDialog cdlOpen;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.SimpleButton btkOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmbTube = new System.Windows.Forms.ComboBox();
            this.cmbRow = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tY = new DevExpress.XtraEditors.TextEdit();
            this.tX = new DevExpress.XtraEditors.TextEdit();
            this.tThk = new DevExpress.XtraEditors.TextEdit();
            this.tOD = new DevExpress.XtraEditors.TextEdit();
            this.label15 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.cmbName = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.btnApplyRows = new System.Windows.Forms.Button();
            this.tRows = new DevExpress.XtraEditors.TextEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.gvRows = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cdlOpen = new System.Windows.Forms.OpenFileDialog();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.btkOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.tY.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tX.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tThk.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tOD.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tRows.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvRows)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbTube
            // 
            this.cmbTube.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTube.FormattingEnabled = true;
            this.cmbTube.Items.AddRange(new object[] {
            "CW (Clockwise)",
            "CCW (Counter Clockwise)"});
            this.cmbTube.Location = new System.Drawing.Point(268, 99);
            this.cmbTube.Margin = new System.Windows.Forms.Padding(2);
            this.cmbTube.Name = "cmbTube";
            this.cmbTube.Size = new System.Drawing.Size(80, 21);
            this.cmbTube.TabIndex = 50;
            // 
            // cmbRow
            // 
            this.cmbRow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRow.FormattingEnabled = true;
            this.cmbRow.Items.AddRange(new object[] {
            "Center-Out",
            "Out-Center"});
            this.cmbRow.Location = new System.Drawing.Point(89, 99);
            this.cmbRow.Margin = new System.Windows.Forms.Padding(2);
            this.cmbRow.Name = "cmbRow";
            this.cmbRow.Size = new System.Drawing.Size(80, 21);
            this.cmbRow.TabIndex = 49;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(189, 102);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(79, 13);
            this.label3.TabIndex = 48;
            this.label3.Text = "Tube # Order:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 102);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 13);
            this.label2.TabIndex = 47;
            this.label2.Text = "Row # Order:";
            // 
            // tY
            // 
            this.tY.EditValue = "0";
            this.tY.Location = new System.Drawing.Point(269, 77);
            this.tY.Name = "tY";
            this.tY.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tY.Properties.Mask.EditMask = "####0.0##";
            this.tY.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.tY.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.tY.Size = new System.Drawing.Size(56, 20);
            this.tY.TabIndex = 46;
            // 
            // tX
            // 
            this.tX.EditValue = "0";
            this.tX.Location = new System.Drawing.Point(269, 55);
            this.tX.Name = "tX";
            this.tX.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tX.Properties.Mask.EditMask = "####0.0##";
            this.tX.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.tX.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.tX.Size = new System.Drawing.Size(56, 20);
            this.tX.TabIndex = 45;
            // 
            // tThk
            // 
            this.tThk.EditValue = "0.0625";
            this.tThk.Location = new System.Drawing.Point(111, 77);
            this.tThk.Name = "tThk";
            this.tThk.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tThk.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.tThk.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.tThk.Properties.MaskSettings.Set("mask", "####0.0###");
            this.tThk.Size = new System.Drawing.Size(56, 20);
            this.tThk.TabIndex = 44;
            // 
            // tOD
            // 
            this.tOD.EditValue = "0.75";
            this.tOD.Location = new System.Drawing.Point(111, 55);
            this.tOD.Name = "tOD";
            this.tOD.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tOD.Properties.Mask.EditMask = "####0.0##";
            this.tOD.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.tOD.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.tOD.Size = new System.Drawing.Size(56, 20);
            this.tOD.TabIndex = 43;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(189, 78);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(67, 13);
            this.label15.TabIndex = 42;
            this.label15.Text = "Y - Position:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(189, 59);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(68, 13);
            this.label13.TabIndex = 40;
            this.label13.Text = "X - Position:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(331, 77);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(20, 13);
            this.label9.TabIndex = 38;
            this.label9.Tag = "in";
            this.label9.Text = "in.";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(331, 57);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(20, 13);
            this.label4.TabIndex = 37;
            this.label4.Tag = "in";
            this.label4.Text = "in.";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(15, 79);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(89, 13);
            this.label7.TabIndex = 36;
            this.label7.Text = "Tube Thickness:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(15, 57);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(85, 13);
            this.label10.TabIndex = 33;
            this.label10.Text = "Tube Diameter:";
            // 
            // cmbName
            // 
            this.cmbName.FormattingEnabled = true;
            this.cmbName.Location = new System.Drawing.Point(111, 32);
            this.cmbName.Name = "cmbName";
            this.cmbName.Size = new System.Drawing.Size(239, 21);
            this.cmbName.TabIndex = 0;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(15, 36);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(80, 13);
            this.label8.TabIndex = 21;
            this.label8.Text = "Section Name:";
            // 
            // btnApplyRows
            // 
            this.btnApplyRows.Location = new System.Drawing.Point(210, 132);
            this.btnApplyRows.Name = "btnApplyRows";
            this.btnApplyRows.Size = new System.Drawing.Size(62, 24);
            this.btnApplyRows.TabIndex = 6;
            this.btnApplyRows.Text = "Apply";
            this.toolTip1.SetToolTip(this.btnApplyRows, "Apply the specified number of rows to the grid.");
            this.btnApplyRows.UseVisualStyleBackColor = true;
            this.btnApplyRows.Click += new System.EventHandler(this.btnApplyRows_Click);
            // 
            // tRows
            // 
            this.tRows.EditValue = "5";
            this.tRows.Location = new System.Drawing.Point(111, 134);
            this.tRows.Margin = new System.Windows.Forms.Padding(2);
            this.tRows.Name = "tRows";
            this.tRows.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.tRows.Properties.MaskSettings.Set("mask", "d");
            this.tRows.Size = new System.Drawing.Size(56, 20);
            this.tRows.TabIndex = 12;
            this.tRows.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tRows_KeyDown);
            this.tRows.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tRows_KeyPress);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 137);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "# Rings:";
            // 
            // gvRows
            // 
            this.gvRows.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gvRows.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(2);
            this.gvRows.Location = new System.Drawing.Point(2, 21);
            this.gvRows.MainView = this.gridView1;
            this.gvRows.Margin = new System.Windows.Forms.Padding(2);
            this.gvRows.Name = "gvRows";
            this.gvRows.Size = new System.Drawing.Size(370, 202);
            this.gvRows.TabIndex = 7;
            this.gvRows.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.DetailHeight = 284;
            this.gridView1.GridControl = this.gvRows;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // groupControl1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.groupControl1, 2);
            this.groupControl1.Controls.Add(this.cmbTube);
            this.groupControl1.Controls.Add(this.label8);
            this.groupControl1.Controls.Add(this.cmbRow);
            this.groupControl1.Controls.Add(this.label1);
            this.groupControl1.Controls.Add(this.label3);
            this.groupControl1.Controls.Add(this.tRows);
            this.groupControl1.Controls.Add(this.label2);
            this.groupControl1.Controls.Add(this.btnApplyRows);
            this.groupControl1.Controls.Add(this.tY);
            this.groupControl1.Controls.Add(this.cmbName);
            this.groupControl1.Controls.Add(this.tX);
            this.groupControl1.Controls.Add(this.label10);
            this.groupControl1.Controls.Add(this.tThk);
            this.groupControl1.Controls.Add(this.label7);
            this.groupControl1.Controls.Add(this.tOD);
            this.groupControl1.Controls.Add(this.label4);
            this.groupControl1.Controls.Add(this.label15);
            this.groupControl1.Controls.Add(this.label9);
            this.groupControl1.Controls.Add(this.label13);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(3, 3);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(374, 163);
            this.groupControl1.TabIndex = 21;
            this.groupControl1.Text = "General";
            // 
            // groupControl2
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.groupControl2, 2);
            this.groupControl2.Controls.Add(this.gvRows);
            this.groupControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl2.Location = new System.Drawing.Point(3, 172);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(374, 225);
            this.groupControl2.TabIndex = 22;
            this.groupControl2.Text = "Row Geometry";
            // 
            // btkOK
            // 
            this.btkOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.btkOK.Location = new System.Drawing.Point(219, 403);
            this.btkOK.Name = "btkOK";
            this.btkOK.Size = new System.Drawing.Size(75, 24);
            this.btkOK.TabIndex = 23;
            this.btkOK.Text = "OK";
            this.btkOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnCancel.Location = new System.Drawing.Point(302, 403);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 24);
            this.btnCancel.TabIndex = 24;
            this.btnCancel.Text = "Cancel";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 83F));
            this.tableLayoutPanel1.Controls.Add(this.groupControl1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btkOK, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.groupControl2, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 169F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(380, 430);
            this.tableLayoutPanel1.TabIndex = 25;
            // 
            // frmAddCircularSectionPerRow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(380, 430);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.IconOptions.ShowIcon = false;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddCircularSectionPerRow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Circular Section";
            this.Load += new System.EventHandler(this.frmAddCircularSectionPerRow_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tY.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tX.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tThk.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tOD.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tRows.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvRows)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
