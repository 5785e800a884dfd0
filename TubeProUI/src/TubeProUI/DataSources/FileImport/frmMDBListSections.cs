/*
 * Dialog that lists the sections of an MDB file, with an extra "All Sections" entry at the top,
 * and reports the choice through SectionIndex. LoadMDBFile has to fill the list before the dialog
 * is shown. After an OK result, SectionIndex holds the picked section's index, or -1 for all
 * sections.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace TubeProUI.DataSources.FileImport
{
    public class frmMDBListSections : XtraForm
    {
        public string _filename;
        private System.ComponentModel.IContainer components;
        private ListBox lstSections;
        private GroupControl groupControl1;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;
        public string SectionName = "";
        /// <summary>
        /// Stays -1 until OK is pressed on a real section row; -1 is also what the "All Sections"
        /// row gives.
        /// </summary>
        public int SectionIndex = -1;
        public System.Collections.Generic.List<string> SectionNames = new System.Collections.Generic.List<string>();
        public System.Collections.Generic.List<int> SectionIndexes = new System.Collections.Generic.List<int>();

        public frmMDBListSections()
        {
            this.InitializeComponent();
        }

      
        /// <summary>
        /// Returns false when the section list can't be loaded or anything throws. _filename is
        /// stored only on success.
        /// </summary>
        public bool LoadMDBFile(string filename)
        {
            try
            {
                this.lstSections.Items.Clear();
              
                MDBImport m = new MDBImport();

                if (m.LoadSectionList(filename))
                {
                    // This entry takes list position 0, so list position i maps to SectionNames[i
                    // - 1] and SectionIndexes[i - 1].
                    this.lstSections.Items.Add("All Sections");
                    this.SectionNames = m.SectionNames;
                    this.SectionIndexes = m.SectionIndexes;

                    for (int x = 0; x < SectionNames.Count; x++)
                    {
                        lstSections.Items.Add(SectionNames[x]);
                    }
                    this._filename = filename;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
           
        }

        private void frmMDBListSections_Load(object sender, EventArgs e)
        {

        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // With nothing selected, no DialogResult is set and the dialog stays open. Cancel
                // closes it through its own DialogResult.
                if (this.lstSections.SelectedItem != null)
                {
                    if (lstSections.SelectedIndex > 0)
                    {
                        // Example: the third row (index 2) is the second section, so SectionIndex
                        // becomes SectionIndexes[1].
                        SectionIndex = SectionIndexes[lstSections.SelectedIndex - 1];
                    }
                    else
                    {
                        SectionIndex = -1;
                    }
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
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            this.lstSections = new System.Windows.Forms.ListBox();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstSections
            // 
            this.lstSections.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstSections.FormattingEnabled = true;
            this.lstSections.Location = new System.Drawing.Point(2, 22);
            this.lstSections.Name = "lstSections";
            this.lstSections.Size = new System.Drawing.Size(237, 136);
            this.lstSections.TabIndex = 0;
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.lstSections);
            this.groupControl1.Location = new System.Drawing.Point(2, 2);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(241, 160);
            this.groupControl1.TabIndex = 3;
            this.groupControl1.Text = "Select Section to Import:";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(87, 168);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(168, 168);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            // 
            // frmMDBListSections
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(244, 193);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMDBListSections";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MDB Import";
            this.Load += new System.EventHandler(this.frmMDBListSections_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

       

       

    }
}
