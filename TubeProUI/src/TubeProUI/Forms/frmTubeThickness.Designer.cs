using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace TubeProUI.Forms
{
    partial class frmTubeThickness : DevExpress.XtraEditors.XtraForm
    {
        private IContainer components;
        private TextEdit tShapeSize;
        private ComboBox cmbShapeUnit;
        private Label label2;
        private SimpleButton btnCancel;
        private SimpleButton btnOK;
        private GroupControl groupControl1;
        private RadioGroup optApply;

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
            this.tShapeSize = new DevExpress.XtraEditors.TextEdit();
            this.cmbShapeUnit = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.optApply = new DevExpress.XtraEditors.RadioGroup();
            ((System.ComponentModel.ISupportInitialize)(this.tShapeSize.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optApply.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tShapeSize
            // 
            this.tShapeSize.EditValue = "0";
            this.tShapeSize.Location = new System.Drawing.Point(110, 28);
            this.tShapeSize.Name = "tShapeSize";
            this.tShapeSize.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tShapeSize.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.tShapeSize.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.tShapeSize.Properties.MaskSettings.Set("mask", "####0.0##");
            this.tShapeSize.Size = new System.Drawing.Size(100, 20);
            this.tShapeSize.TabIndex = 0;
            // 
            // cmbShapeUnit
            // 
            this.cmbShapeUnit.Enabled = false;
            this.cmbShapeUnit.FormattingEnabled = true;
            this.cmbShapeUnit.Items.AddRange(new object[] {
            "mm",
            "in.",
            "m",
            "ft.",
            "km",
            "mls.",
            "Other"});
            this.cmbShapeUnit.Location = new System.Drawing.Point(216, 28);
            this.cmbShapeUnit.Name = "cmbShapeUnit";
            this.cmbShapeUnit.Size = new System.Drawing.Size(43, 21);
            this.cmbShapeUnit.TabIndex = 1;
            this.cmbShapeUnit.Text = "in.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(91, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "Wall Thicknesss:";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(205, 145);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(124, 145);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.optApply);
            this.groupControl1.Controls.Add(this.tShapeSize);
            this.groupControl1.Controls.Add(this.cmbShapeUnit);
            this.groupControl1.Controls.Add(this.label2);
            this.groupControl1.Location = new System.Drawing.Point(2, 2);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(278, 137);
            this.groupControl1.TabIndex = 25;
            this.groupControl1.Text = "Size";
            // 
            // optApply
            // 
            this.optApply.EditValue = 0;
            this.optApply.Location = new System.Drawing.Point(18, 55);
            this.optApply.Name = "optApply";
            this.optApply.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.optApply.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Apply to All Tubes in Active Section"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Apply to Only Selected Tubes")});
            this.optApply.Size = new System.Drawing.Size(241, 66);
            this.optApply.TabIndex = 2;
            // 
            // frmTubeThickness
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(283, 171);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTubeThickness";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wall Thickness";
            this.Load += new System.EventHandler(this.frmTubeThickness_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tShapeSize.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optApply.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
