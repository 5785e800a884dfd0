using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace TubeProUI.Forms
{
    partial class frmTubesPerRow : DevExpress.XtraEditors.XtraForm
    {
        private IContainer components;
        private ComboBox cmbAlign;
        private ToolTip toolTip1;
        private Label label8;
        private OpenFileDialog cdlOpen;
        private DevExpress.XtraEditors.TextEdit tRows;
        private Label label1;
        private GridControl gvRows;
        private GridView gridView1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.SimpleButton btnApply;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tRows = new DevExpress.XtraEditors.TextEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbAlign = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.gvRows = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cdlOpen = new System.Windows.Forms.OpenFileDialog();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.btnApply = new DevExpress.XtraEditors.SimpleButton();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.tRows.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvRows)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tRows
            // 
            this.tRows.EditValue = "0";
            this.tRows.Location = new System.Drawing.Point(117, 57);
            this.tRows.Margin = new System.Windows.Forms.Padding(2);
            this.tRows.Name = "tRows";
            this.tRows.Properties.EditFormat.FormatString = "#";
            this.tRows.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tRows.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.tRows.Size = new System.Drawing.Size(226, 20);
            this.tRows.TabIndex = 12;
            this.tRows.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Number of Rows:";
            this.label1.Visible = false;
            // 
            // cmbAlign
            // 
            this.cmbAlign.FormattingEnabled = true;
            this.cmbAlign.Items.AddRange(new object[] {
            "Center",
            "Left",
            "Right"});
            this.cmbAlign.Location = new System.Drawing.Point(117, 31);
            this.cmbAlign.Name = "cmbAlign";
            this.cmbAlign.Size = new System.Drawing.Size(226, 21);
            this.cmbAlign.TabIndex = 1;
            this.toolTip1.SetToolTip(this.cmbAlign, "Enter a new section name or select an existing section to add the tubes to.");
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(16, 34);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(58, 13);
            this.label8.TabIndex = 10;
            this.label8.Text = "Alignment:";
            // 
            // gvRows
            // 
            this.gvRows.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(2);
            this.gvRows.Location = new System.Drawing.Point(4, 24);
            this.gvRows.MainView = this.gridView1;
            this.gvRows.Margin = new System.Windows.Forms.Padding(2);
            this.gvRows.Name = "gvRows";
            this.gvRows.Size = new System.Drawing.Size(351, 245);
            this.gvRows.TabIndex = 0;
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
            this.groupControl1.Controls.Add(this.btnApply);
            this.groupControl1.Controls.Add(this.label8);
            this.groupControl1.Controls.Add(this.tRows);
            this.groupControl1.Controls.Add(this.cmbAlign);
            this.groupControl1.Controls.Add(this.label1);
            this.groupControl1.Location = new System.Drawing.Point(2, 2);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(360, 109);
            this.groupControl1.TabIndex = 20;
            this.groupControl1.Text = "General";
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(268, 81);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 24;
            this.btnApply.Text = "Apply";
            this.btnApply.Click += new System.EventHandler(this.btnApplyRows_Click);
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.gvRows);
            this.groupControl2.Location = new System.Drawing.Point(2, 117);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(360, 273);
            this.groupControl2.TabIndex = 21;
            this.groupControl2.Text = "Geometry";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(206, 396);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 22;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(287, 396);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 23;
            this.btnCancel.Text = "Cancel";
            // 
            // frmTubesPerRow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(364, 422);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupControl2);
            this.Controls.Add(this.groupControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.IconOptions.ShowIcon = false;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTubesPerRow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Specify Tubes per Row";
            this.Load += new System.EventHandler(this.frmTubesPerRow_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tRows.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvRows)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
