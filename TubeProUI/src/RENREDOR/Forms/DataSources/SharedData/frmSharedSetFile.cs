/*
 * Lets the user pick an existing shared data file path or name a new one, starting from the
 * project's current shared file. Browse and New each copy a path chosen in a file dialog into
 * tFile, and both dialogs are limited to *.RMSDST. Neither one touches Globals.Project. OK closes
 * the form from code, while Cancel closes it through the button's DialogResult, so the chosen path
 * reaches the project only if the caller applies it.
 */
namespace RENREDOR.Forms.DataSources.SharedData
{
    using RENREDOR;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using TubeProUI;


    /// <summary>
    /// Lets the user choose the shared data file path. Nothing is applied here; the caller reads
    /// DatabaseFile after OK.
    /// </summary>
    public class frmSharedSetFile : XtraForm
    {
        private IContainer components;
        private SaveFileDialog cdlSave;
        private Label label1;
        private OpenFileDialog cdlOpen;
        private SimpleButton btnCancel;
        private SimpleButton btnOK;
        private ImageList imageList1;
        private TextBox tFile;
        private SimpleButton btnAccessNew;
        private SimpleButton btnAccessBrowse;
        private GroupControl groupControl1;

        public frmSharedSetFile()
        {
            this.InitializeComponent();
            // The null-conditional access means the box starts empty, rather than throwing, when
            // no shared data is set.
            this.tFile.Text = Globals.Project.SharedData?.FileName;
        }

        private void btnAccessNew_Click(object sender, EventArgs e)
        {
            try
            {
                // The save dialog prompts before overwriting, but only the path is recorded and no
                // file is created here.
                this.cdlSave.OverwritePrompt = true;
                this.cdlSave.Filter = "RMSDST|*.RMSDST";
                // Cancelling the save dialog leaves the current path in place.
                if (this.cdlSave.ShowDialog() == DialogResult.OK)
                {
                    this.tFile.Text = this.cdlSave.FileName;
                }
            }
            catch
            {
            }
        }

        private void btnAccessBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                this.cdlOpen.Filter = "RMSDST|*.RMSDST";
                // Only the path is taken; the file is not opened or checked here.
                if (this.cdlOpen.ShowDialog() == DialogResult.OK)
                {
                    this.tFile.Text = this.cdlOpen.FileName;
                }
            }
            catch
            {
            }
        }

        private void frmSharedSetFile_Load(object sender, EventArgs e)
        {
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // OK is accepted even when the path is empty or names no existing file.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Reads and writes the text box directly, so a value set before showing replaces the
        /// project's file name loaded in the constructor.
        /// </summary>
        public string DatabaseFile
        {
            get =>
                this.tFile.Text;
            set =>
                this.tFile.Text = value;
        }

        /// <summary>
        /// Disposes the container that owns imageList1, then lets the base form dispose its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// btnOK has no DialogResult of its own, so closing with OK depends on the btnOK_Click
        /// handler wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmSharedSetFile));
            this.cdlSave = new SaveFileDialog();
            this.label1 = new Label();
            this.cdlOpen = new OpenFileDialog();
            this.btnCancel = new SimpleButton();
            this.btnOK = new SimpleButton();
            this.imageList1 = new ImageList(this.components);
            this.tFile = new TextBox();
            this.btnAccessNew = new SimpleButton();
            this.btnAccessBrowse = new SimpleButton();
            this.groupControl1 = new GroupControl();
            ((ISupportInitialize) this.groupControl1).BeginInit();
            this.groupControl1.SuspendLayout();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(5, 0x16);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x4c, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Database File:";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(0x198, 0x4f);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x47, 0x16);
            this.btnCancel.TabIndex = 20;
            this.btnCancel.Text = "Cancel";
            this.btnOK.Location = new Point(0x14b, 0x4f);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(0x47, 0x16);
            this.btnOK.TabIndex = 0x13;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.imageList1.ImageStream = (ImageListStreamer) resources.GetObject("imageList1.ImageStream");
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "A6");
            this.imageList1.Images.SetKeyName(1, "A3");
            this.imageList1.Images.SetKeyName(2, "DB");
            this.imageList1.Images.SetKeyName(3, "Grid");
            this.imageList1.Images.SetKeyName(4, "Header");
            this.imageList1.Images.SetKeyName(5, "Xls");
            this.imageList1.Images.SetKeyName(6, "Empty");
            this.imageList1.Images.SetKeyName(7, "Template");
            this.imageList1.Images.SetKeyName(8, "olympus cut.bmp");
            this.imageList1.Images.SetKeyName(9, "rmsd");
            this.imageList1.Images.SetKeyName(10, "socrata logo.png");
            this.tFile.Location = new Point(8, 0x26);
            this.tFile.Name = "tFile";
            this.tFile.Size = new Size(0x162, 0x15);
            this.tFile.TabIndex = 0x1b;
            this.btnAccessNew.Location = new Point(0x192, 0x24);
            this.btnAccessNew.Name = "btnAccessNew";
            this.btnAccessNew.Size = new Size(0x3f, 0x16);
            this.btnAccessNew.TabIndex = 0x19;
            this.btnAccessNew.Text = "New";
            this.btnAccessNew.ToolTip = "Browse for file";
            this.btnAccessNew.Click += new EventHandler(this.btnAccessNew_Click);
            this.btnAccessBrowse.Location = new Point(0x170, 0x24);
            this.btnAccessBrowse.Name = "btnAccessBrowse";
            this.btnAccessBrowse.Size = new Size(0x1c, 0x16);
            this.btnAccessBrowse.TabIndex = 0x1a;
            this.btnAccessBrowse.Text = "...";
            this.btnAccessBrowse.ToolTip = "Browse for file";
            this.btnAccessBrowse.Click += new EventHandler(this.btnAccessBrowse_Click);
            this.groupControl1.Controls.Add(this.tFile);
            this.groupControl1.Controls.Add(this.label1);
            this.groupControl1.Controls.Add(this.btnAccessNew);
            this.groupControl1.Controls.Add(this.btnAccessBrowse);
            this.groupControl1.Location = new Point(2, 2);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new Size(0x1dd, 0x47);
            this.groupControl1.TabIndex = 0x16;
            this.groupControl1.Text = "Settings";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x1e1, 0x66);
            base.Controls.Add(this.groupControl1);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOK);
            this.IconOptions.ShowIcon = false;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmSharedSetFile";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Shared Database Setup";
            this.Load += new EventHandler(this.frmSharedSetFile_Load);
            ((ISupportInitialize) this.groupControl1).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            base.ResumeLayout(false);
        }
    }
}
