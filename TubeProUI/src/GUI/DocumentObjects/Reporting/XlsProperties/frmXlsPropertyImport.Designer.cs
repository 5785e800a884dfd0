using System;
using DevExpress.XtraEditors;

namespace GUI.DocumentObjects.Reporting.XlsProperties
{
    partial class frmXlsPropertyImport
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.OpenFileDialog cdlOpen;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private System.Windows.Forms.CheckBox chkLists;
        private System.Windows.Forms.ComboBox cmbP;
        private System.Windows.Forms.TextBox txtXls;
        private System.Windows.Forms.Label label1;
        private SimpleButton btnBrowseTemplate;
        private SimpleButton btnBrowseExcel;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;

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
            this.label2 = new System.Windows.Forms.Label();
            this.cdlOpen = new System.Windows.Forms.OpenFileDialog();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.chkLists = new System.Windows.Forms.CheckBox();
            this.cmbP = new System.Windows.Forms.ComboBox();
            this.txtXls = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnBrowseExcel = new DevExpress.XtraEditors.SimpleButton();
            this.btnBrowseTemplate = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 109);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(109, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Import Template File:";
            // 
            // cdlOpen
            // 
            this.cdlOpen.FileName = "openFileDialog1";
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.label2);
            this.groupControl1.Controls.Add(this.chkLists);
            this.groupControl1.Controls.Add(this.btnBrowseTemplate);
            this.groupControl1.Controls.Add(this.cmbP);
            this.groupControl1.Controls.Add(this.btnBrowseExcel);
            this.groupControl1.Controls.Add(this.txtXls);
            this.groupControl1.Controls.Add(this.label1);
            this.groupControl1.Location = new System.Drawing.Point(2, 2);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(440, 203);
            this.groupControl1.TabIndex = 8;
            this.groupControl1.Text = "Import Project Property Values";
            // 
            // chkLists
            // 
            this.chkLists.AutoSize = true;
            this.chkLists.Checked = true;
            this.chkLists.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkLists.Location = new System.Drawing.Point(18, 177);
            this.chkLists.Margin = new System.Windows.Forms.Padding(2);
            this.chkLists.Name = "chkLists";
            this.chkLists.Size = new System.Drawing.Size(160, 17);
            this.chkLists.TabIndex = 13;
            this.chkLists.Text = "Import and update list items";
            this.chkLists.UseVisualStyleBackColor = true;
            // 
            // cmbP
            // 
            this.cmbP.FormattingEnabled = true;
            this.cmbP.Location = new System.Drawing.Point(18, 124);
            this.cmbP.Margin = new System.Windows.Forms.Padding(2);
            this.cmbP.Name = "cmbP";
            this.cmbP.Size = new System.Drawing.Size(409, 21);
            this.cmbP.TabIndex = 12;
            // 
            // txtXls
            // 
            this.txtXls.Location = new System.Drawing.Point(18, 46);
            this.txtXls.Margin = new System.Windows.Forms.Padding(2);
            this.txtXls.Name = "txtXls";
            this.txtXls.Size = new System.Drawing.Size(409, 21);
            this.txtXls.TabIndex = 9;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 29);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(81, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Excel Filename:";
            // 
            // btnBrowseExcel
            // 
            this.btnBrowseExcel.Location = new System.Drawing.Point(352, 72);
            this.btnBrowseExcel.Name = "btnBrowseExcel";
            this.btnBrowseExcel.Size = new System.Drawing.Size(75, 23);
            this.btnBrowseExcel.TabIndex = 9;
            this.btnBrowseExcel.Text = "Browse";
            this.btnBrowseExcel.Click += new System.EventHandler(this.btnBrowseExcel_Click);
            // 
            // btnBrowseTemplate
            // 
            this.btnBrowseTemplate.Location = new System.Drawing.Point(352, 150);
            this.btnBrowseTemplate.Name = "btnBrowseTemplate";
            this.btnBrowseTemplate.Size = new System.Drawing.Size(75, 23);
            this.btnBrowseTemplate.TabIndex = 10;
            this.btnBrowseTemplate.Text = "Browse";
            this.btnBrowseTemplate.Click += new System.EventHandler(this.btnBrowseTemplate_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(286, 211);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 11;
            this.btnOK.Text = "Import";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(367, 211);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmXlsPropertyImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(443, 236);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmXlsPropertyImport";
            this.Text = "Import Properties";
            this.Load += new System.EventHandler(this.frmXlsPropertyImport_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
