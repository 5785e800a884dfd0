/*
 * Adds an "Import" panel with one checkbox to a file-open dialog and exposes the checkbox through
 * ImportMatchOnly. Before the dialog is shown, OnPrepareMSDialog picks the start folder, and on
 * older Windows versions it also sets a fixed list of places. InitializeComponent sets the
 * captions, filter index, view mode and event wiring.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using FileDialogExtenders;
namespace CustomControls
{
    public class MyOpenFileDialogControl : FileDialogControlBase
    {
        private System.ComponentModel.IContainer components = null;

        private CheckBox chkMatchSection;

        public MyOpenFileDialogControl()
        {
            InitializeComponent();
        }

        protected override void OnPrepareMSDialog()
        {
            // The Personal folder is the fallback, used when the stored import folder is missing
            // or no longer exists.
            this.FileDlgInitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string lastRelativePath = RENREDOR.Classes.Objects.Static.RegistryFunctions.GetValue("LastImportFolder");
            // Directory.Exists returns false for a null or empty path, so a missing registry value
            // keeps the fallback folder.
            if (System.IO.Directory.Exists(lastRelativePath))
                this.FileDlgInitialDirectory = lastRelativePath;
            // The custom places list is applied only when the OS major version is below 6.
            if (Environment.OSVersion.Version.Major < 6)
            {
                Object[] places = new object[] { @"c:\", 17, 6, 5 };
                FileDialogPlaces.SetPlaces(this.MSDialog,places );                
                
            }
           
            base.OnPrepareMSDialog();
        }

        /// <summary>
        /// Reads and writes the checkbox directly, so callers can preset it before showing the
        /// dialog and read the user's choice afterwards.
        /// </summary>
        public bool ImportMatchOnly
        {
            get { return chkMatchSection.Checked; }
            set { chkMatchSection.Checked = value; }
        }

        private void MyOpenFileDialogControl_ClosingDialog(object sender, CancelEventArgs e)
        {
            // Closing is never cancelled here, so the dialog always closes.
            e.Cancel = false;     
        }

        private void MyOpenFileDialogControl_FolderNameChanged(IWin32Window sender, string filePath)
        {
            
        }

        private void MyOpenFileDialogControl_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkMatchSection = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // chkMatchSection
            // 
            this.chkMatchSection.AutoSize = true;
            this.chkMatchSection.Location = new System.Drawing.Point(15, 3);
            this.chkMatchSection.Name = "chkMatchSection";
            this.chkMatchSection.Size = new System.Drawing.Size(257, 17);
            this.chkMatchSection.TabIndex = 0;
            this.chkMatchSection.Text = "Import only defects with matching section names.";
            this.chkMatchSection.UseVisualStyleBackColor = true;
            // 
            // MyOpenFileDialogControl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.chkMatchSection);
            this.FileDlgCaption = "Import";
            this.FileDlgDefaultViewMode = Win32Types.FolderViewMode.Thumbnails;
            this.FileDlgEnableOkBtn = false;
            this.FileDlgFilter = "";
            this.FileDlgFilterIndex = 2;
            this.FileDlgOkCaption = "Import";
            this.FileDlgStartLocation = FileDialogExtenders.AddonWindowLocation.Bottom;
            this.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.Name = "MyOpenFileDialogControl";
            this.Size = new System.Drawing.Size(361, 32);
            this.EventFolderNameChanged += new FileDialogExtenders.FileDialogControlBase.PathChangedEventHandler(this.MyOpenFileDialogControl_FolderNameChanged);
            this.EventClosingDialog += new System.ComponentModel.CancelEventHandler(this.MyOpenFileDialogControl_ClosingDialog);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.MyOpenFileDialogControl_HelpRequested);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
