/*
 * Modal dialog for naming a new tube-section report and picking its section. Initialize must be
 * called with the project first, since it fills the section list. OK closes the dialog with
 * DialogResult.OK only when the name is non-empty and no grid view in the chosen section's data
 * source already has that name, compared case-insensitively. Callers read Section and ViewName
 * afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TubeProUI.Forms.DB
{
    public class frmAddNewTubeReport : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        Project _project;
        private System.Windows.Forms.ComboBox cmbName;
        private System.Windows.Forms.Label label8;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private System.Windows.Forms.TextBox tName;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.GroupControl groupControl1;

        public frmAddNewTubeReport()
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();
        }

        private void frmAddNewView_Load(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Lists the section names in layout order and preselects the first; with no sections,
        /// setting SelectedIndex throws and the exception is swallowed, leaving nothing selected.
        /// </summary>
        public void Initialize(Project p)
        {
            try
            {
                this._project = p;
                this.cmbName.Items.Clear();
                foreach (RENREDOR.TubePro.Classes.Section s in p.Layout.Sections)
                {
                    this.cmbName.Items.Add(s.Name);
                }
                this.cmbName.SelectedIndex = 0;
            }
            catch
            {
            }
        }
        public string Section
        {
            // Returns an empty string when nothing is selected, since SelectedItem is then null.
            get
            {
                try
                {
                    return this.cmbName.SelectedItem.ToString();
                }
                catch
                {
                    return "";
                }
            }
        }
        public string ViewName
        {
            get
            {
                return this.tName.Text;
            }
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                // An empty name leaves the dialog open without any message.
                if (ViewName != "")
                {
                    foreach (DevExpress.XtraGrid.Views.Grid.GridView a in _project.Layout.Section(Section).DataSource.GridViews)
                    {
                        // Names are compared in upper case, so "summary" is rejected when
                        // "Summary" exists.
                        if (a.Name.ToUpper() == ViewName.ToUpper())
                        {
                            System.Windows.Forms.MessageBox.Show("A report with that name already exists for the selected section!", "Report Exists");
                            return;
                        }
                    }
                    // Setting DialogResult closes the modal dialog; any exception during the check
                    // is swallowed and the dialog stays open.
                    this.DialogResult = DialogResult.OK;
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// AcceptButton and CancelButton make Enter run the OK check and Escape close the dialog
        /// with Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.tName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbName = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tName
            // 
            this.tName.Location = new System.Drawing.Point(98, 36);
            this.tName.Name = "tName";
            this.tName.Size = new System.Drawing.Size(168, 22);
            this.tName.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Report Name:";
            // 
            // cmbName
            // 
            this.cmbName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbName.FormattingEnabled = true;
            this.cmbName.Location = new System.Drawing.Point(98, 70);
            this.cmbName.Name = "cmbName";
            this.cmbName.Size = new System.Drawing.Size(168, 21);
            this.cmbName.TabIndex = 1;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(15, 73);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(77, 13);
            this.label8.TabIndex = 10;
            this.label8.Text = "Tube Section:";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(214, 110);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(71, 22);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(137, 110);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(71, 22);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.tName);
            this.groupControl1.Controls.Add(this.label1);
            this.groupControl1.Controls.Add(this.label8);
            this.groupControl1.Controls.Add(this.cmbName);
            this.groupControl1.Location = new System.Drawing.Point(2, 2);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(283, 102);
            this.groupControl1.TabIndex = 20;
            this.groupControl1.Text = "General";
            // 
            // frmAddNewTubeReport
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(287, 135);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmAddNewTubeReport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Tube Section Report";
            this.Load += new System.EventHandler(this.frmAddNewView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
