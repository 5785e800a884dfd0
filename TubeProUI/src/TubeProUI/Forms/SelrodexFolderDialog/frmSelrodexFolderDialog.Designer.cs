namespace TubeProUI.Forms.SelrodexFolderDialog
{
    partial class frmSelrodexFolderDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelrodexFolderDialog));
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.lTitle = new DevExpress.XtraEditors.LabelControl();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.picSaveAs = new DevExpress.XtraEditors.PictureEdit();
            this.lDescription = new DevExpress.XtraEditors.LabelControl();
            this.picExport = new DevExpress.XtraEditors.PictureEdit();
            this.btnBrowseForFolder = new DevExpress.XtraEditors.SimpleButton();
            this.lFilename = new DevExpress.XtraEditors.LabelControl();
            this.lstFile = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.cdlBrowseForFolderX = new DevExpress.XtraEditors.XtraFolderBrowserDialog(this.components);
            this.txtFile = new DevExpress.XtraEditors.TextEdit();
            this.cdlOpen = new DevExpress.XtraEditors.XtraOpenFileDialog(this.components);
            this.cdlSave = new DevExpress.XtraEditors.XtraSaveFileDialog(this.components);
            this.lType = new DevExpress.XtraEditors.LabelControl();
            this.cmbType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lFolder = new DevExpress.XtraEditors.LabelControl();
            this.optSelection = new DevExpress.XtraEditors.RadioGroup();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSaveAs.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picExport.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optSelection.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.ImageOptions.SvgImage = global::TubeProUI.Properties.Resources.SelrodexCheck;
            this.btnOK.ImageOptions.SvgImageSize = new System.Drawing.Size(18, 18);
            this.btnOK.Location = new System.Drawing.Point(195, 491);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.ImageOptions.SvgImage = global::TubeProUI.Properties.Resources.SelrodexCancel;
            this.btnCancel.ImageOptions.SvgImageSize = new System.Drawing.Size(18, 18);
            this.btnCancel.Location = new System.Drawing.Point(277, 491);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lTitle
            // 
            this.lTitle.Appearance.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.lTitle.Appearance.Options.UseFont = true;
            this.lTitle.Location = new System.Drawing.Point(44, 8);
            this.lTitle.Name = "lTitle";
            this.lTitle.Size = new System.Drawing.Size(54, 21);
            this.lTitle.TabIndex = 2;
            this.lTitle.Text = "Project";
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "saveas");
            this.imageCollection1.Images.SetKeyName(1, "export");
            // 
            // picSaveAs
            // 
            this.picSaveAs.EditValue = resources.GetObject("picSaveAs.EditValue");
            this.picSaveAs.Location = new System.Drawing.Point(8, 13);
            this.picSaveAs.Name = "picSaveAs";
            this.picSaveAs.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.picSaveAs.Properties.Appearance.Options.UseBackColor = true;
            this.picSaveAs.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picSaveAs.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.picSaveAs.Size = new System.Drawing.Size(32, 32);
            this.picSaveAs.TabIndex = 4;
            // 
            // lDescription
            // 
            this.lDescription.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.lDescription.Appearance.Options.UseFont = true;
            this.lDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lDescription.Location = new System.Drawing.Point(44, 30);
            this.lDescription.Name = "lDescription";
            this.lDescription.Size = new System.Drawing.Size(226, 18);
            this.lDescription.TabIndex = 5;
            this.lDescription.Text = "Export selected tubes in the project folder.";
            // 
            // picExport
            // 
            this.picExport.EditValue = global::TubeProUI.Properties.Resources.eddyfisaveOrangeT2;
            this.picExport.Location = new System.Drawing.Point(8, 11);
            this.picExport.Name = "picExport";
            this.picExport.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picExport.Properties.Appearance.Options.UseBackColor = true;
            this.picExport.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picExport.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.picExport.Size = new System.Drawing.Size(32, 37);
            this.picExport.TabIndex = 6;
            // 
            // btnBrowseForFolder
            // 
            this.btnBrowseForFolder.Location = new System.Drawing.Point(277, 28);
            this.btnBrowseForFolder.Name = "btnBrowseForFolder";
            this.btnBrowseForFolder.Size = new System.Drawing.Size(75, 23);
            this.btnBrowseForFolder.TabIndex = 7;
            this.btnBrowseForFolder.Text = "Browse...";
            this.btnBrowseForFolder.Click += new System.EventHandler(this.btnBrowseForFolder_Click);
            // 
            // lFilename
            // 
            this.lFilename.Location = new System.Drawing.Point(6, 85);
            this.lFilename.Name = "lFilename";
            this.lFilename.Size = new System.Drawing.Size(49, 13);
            this.lFilename.TabIndex = 8;
            this.lFilename.Text = "Filename:";
            // 
            // lstFile
            // 
            this.lstFile.BackColor = System.Drawing.SystemColors.Window;
            this.lstFile.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lstFile.FullRowSelect = true;
            this.lstFile.HideSelection = false;
            this.lstFile.Location = new System.Drawing.Point(8, 174);
            this.lstFile.Name = "lstFile";
            this.lstFile.OwnerDraw = true;
            this.lstFile.Size = new System.Drawing.Size(343, 311);
            this.lstFile.TabIndex = 9;
            this.lstFile.UseCompatibleStateImageBehavior = false;
            this.lstFile.View = System.Windows.Forms.View.Details;
            this.lstFile.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.lstFile_DrawColumnHeader);
            this.lstFile.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.lstFile_DrawItem);
            this.lstFile.SelectedIndexChanged += new System.EventHandler(this.lstFile_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 339;
            // 
            // cdlBrowseForFolderX
            // 
            this.cdlBrowseForFolderX.DialogStyle = DevExpress.Utils.CommonDialogs.FolderBrowserDialogStyle.Wide;
            this.cdlBrowseForFolderX.Location = new System.Drawing.Point(-4, -4);
            // 
            // txtFile
            // 
            this.txtFile.Location = new System.Drawing.Point(63, 82);
            this.txtFile.Name = "txtFile";
            this.txtFile.Size = new System.Drawing.Size(289, 20);
            this.txtFile.TabIndex = 10;
            // 
            // cdlOpen
            // 
            this.cdlOpen.Location = new System.Drawing.Point(-4, -4);
            // 
            // cdlSave
            // 
            this.cdlSave.FileName = "Save As";
            this.cdlSave.Location = new System.Drawing.Point(-4, -4);
            // 
            // lType
            // 
            this.lType.Location = new System.Drawing.Point(6, 112);
            this.lType.Name = "lType";
            this.lType.Size = new System.Drawing.Size(27, 13);
            this.lType.TabIndex = 12;
            this.lType.Text = "Type:";
            // 
            // cmbType
            // 
            this.cmbType.Location = new System.Drawing.Point(63, 109);
            this.cmbType.Name = "cmbType";
            this.cmbType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbType.Size = new System.Drawing.Size(288, 20);
            this.cmbType.TabIndex = 13;
            this.cmbType.SelectedIndexChanged += new System.EventHandler(this.cmbType_SelectedIndexChanged);
            // 
            // lFolder
            // 
            this.lFolder.AutoEllipsis = true;
            this.lFolder.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lFolder.Location = new System.Drawing.Point(44, 54);
            this.lFolder.Name = "lFolder";
            this.lFolder.Size = new System.Drawing.Size(307, 22);
            this.lFolder.TabIndex = 14;
            this.lFolder.Text = "Folder:";
            // 
            // optSelection
            // 
            this.optSelection.EditValue = 0;
            this.optSelection.Location = new System.Drawing.Point(8, 135);
            this.optSelection.Name = "optSelection";
            this.optSelection.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Selected Only"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Active Section"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "All Tubes")});
            this.optSelection.Size = new System.Drawing.Size(344, 33);
            this.optSelection.TabIndex = 15;
            // 
            // frmSelrodexFolderDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(360, 520);
            this.Controls.Add(this.optSelection);
            this.Controls.Add(this.lFolder);
            this.Controls.Add(this.cmbType);
            this.Controls.Add(this.lType);
            this.Controls.Add(this.txtFile);
            this.Controls.Add(this.lstFile);
            this.Controls.Add(this.lFilename);
            this.Controls.Add(this.btnBrowseForFolder);
            this.Controls.Add(this.picExport);
            this.Controls.Add(this.lDescription);
            this.Controls.Add(this.picSaveAs);
            this.Controls.Add(this.lTitle);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.Image = global::TubeProUI.Properties.Resources.TubePro_icon_circle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelrodexFolderDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Save Project As";
            this.Load += new System.EventHandler(this.frmSelrodexFolderDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSaveAs.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picExport.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optSelection.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.LabelControl lTitle;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraEditors.PictureEdit picSaveAs;
        private DevExpress.XtraEditors.LabelControl lDescription;
        private DevExpress.XtraEditors.PictureEdit picExport;
        private DevExpress.XtraEditors.SimpleButton btnBrowseForFolder;
        private DevExpress.XtraEditors.LabelControl lFilename;
        private System.Windows.Forms.ListView lstFile;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private DevExpress.XtraEditors.XtraFolderBrowserDialog cdlBrowseForFolderX;
        private DevExpress.XtraEditors.TextEdit txtFile;
        private DevExpress.XtraEditors.XtraOpenFileDialog cdlOpen;
        private DevExpress.XtraEditors.XtraSaveFileDialog cdlSave;
        private DevExpress.XtraEditors.LabelControl lType;
        private DevExpress.XtraEditors.ComboBoxEdit cmbType;
        private DevExpress.XtraEditors.LabelControl lFolder;
        private DevExpress.XtraEditors.RadioGroup optSelection;
    }
}
