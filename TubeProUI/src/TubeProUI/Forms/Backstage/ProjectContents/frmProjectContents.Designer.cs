namespace TubeProUI.Forms.Backstage.ProjectContents
{
    partial class frmProjectContents
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions windowsUIButtonImageOptions1 = new DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions();
            DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions windowsUIButtonImageOptions2 = new DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmProjectContents));
            DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions windowsUIButtonImageOptions3 = new DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions();
            DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions windowsUIButtonImageOptions4 = new DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions();
            DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions windowsUIButtonImageOptions5 = new DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.bsgGrpProjectContents = new DevExpress.XtraEditors.GroupControl();
            this.gcElements = new DevExpress.XtraBars.Ribbon.GalleryControl();
            this.galleryControlClient3 = new DevExpress.XtraBars.Ribbon.GalleryControlClient();
            this.wuiProjectContents = new DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsgGrpProjectContents)).BeginInit();
            this.bsgGrpProjectContents.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcElements)).BeginInit();
            this.gcElements.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel1.Controls.Add(this.btnClose, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.bsgGrpProjectContents, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(469, 405);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(392, 379);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(74, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // 
            // bsgGrpProjectContents
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.bsgGrpProjectContents, 2);
            this.bsgGrpProjectContents.Controls.Add(this.gcElements);
            this.bsgGrpProjectContents.Controls.Add(this.wuiProjectContents);
            this.bsgGrpProjectContents.Location = new System.Drawing.Point(3, 3);
            this.bsgGrpProjectContents.Name = "bsgGrpProjectContents";
            this.bsgGrpProjectContents.Size = new System.Drawing.Size(463, 370);
            this.bsgGrpProjectContents.TabIndex = 11;
            this.bsgGrpProjectContents.Text = "Project Contents";
            // 
            // gcElements
            // 
            this.gcElements.AllowDrop = true;
            this.gcElements.Controls.Add(this.galleryControlClient3);
            this.gcElements.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // 
            // 
            this.gcElements.Gallery.BackColor = System.Drawing.Color.White;
            this.gcElements.Gallery.ColumnCount = 1;
            this.gcElements.Gallery.ItemCheckMode = DevExpress.XtraBars.Ribbon.Gallery.ItemCheckMode.SingleCheck;
            this.gcElements.Gallery.ItemImageLayout = DevExpress.Utils.Drawing.ImageLayoutMode.Default;
            this.gcElements.Gallery.ItemImageLocation = DevExpress.Utils.Locations.Left;
            this.gcElements.Gallery.ShowItemText = true;
            this.gcElements.Gallery.ItemClick += new DevExpress.XtraBars.Ribbon.GalleryItemClickEventHandler(this.gcIMG_Gallery_ItemClick);
            this.gcElements.Gallery.ItemDoubleClick += new DevExpress.XtraBars.Ribbon.GalleryItemClickEventHandler(this.gcElements_Gallery_ItemDoubleClick);
            this.gcElements.Location = new System.Drawing.Point(2, 44);
            this.gcElements.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.gcElements.Margin = new System.Windows.Forms.Padding(2);
            this.gcElements.Name = "gcElements";
            this.gcElements.Size = new System.Drawing.Size(459, 324);
            this.gcElements.TabIndex = 55;
            this.gcElements.Text = "galleryControl1";
            this.gcElements.ToolTip = "Double click to edit, drag & drop to add to report.";
            // 
            // galleryControlClient3
            // 
            this.galleryControlClient3.GalleryControl = this.gcElements;
            this.galleryControlClient3.Location = new System.Drawing.Point(2, 2);
            this.galleryControlClient3.Margin = new System.Windows.Forms.Padding(2);
            this.galleryControlClient3.Size = new System.Drawing.Size(438, 320);
            // 
            // wuiProjectContents
            // 
            this.wuiProjectContents.AllowGlyphSkinning = false;
            windowsUIButtonImageOptions1.SvgImage = global::TubeProUI.Properties.Resources.edit;
            windowsUIButtonImageOptions1.SvgImageSize = new System.Drawing.Size(16, 16);
            windowsUIButtonImageOptions2.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("windowsUIButtonImageOptions2.SvgImage")));
            windowsUIButtonImageOptions2.SvgImageSize = new System.Drawing.Size(16, 16);
            windowsUIButtonImageOptions3.SvgImage = global::TubeProUI.Properties.Resources.exportfile2;
            windowsUIButtonImageOptions3.SvgImageSize = new System.Drawing.Size(16, 16);
            windowsUIButtonImageOptions4.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("windowsUIButtonImageOptions4.SvgImage")));
            windowsUIButtonImageOptions4.SvgImageSize = new System.Drawing.Size(16, 16);
            windowsUIButtonImageOptions5.SvgImage = global::TubeProUI.Properties.Resources.copy;
            windowsUIButtonImageOptions5.SvgImageSize = new System.Drawing.Size(16, 16);
            this.wuiProjectContents.Buttons.AddRange(new DevExpress.XtraEditors.ButtonPanel.IBaseButton[] {
            new DevExpress.XtraBars.Docking2010.WindowsUIButton("Button", false, windowsUIButtonImageOptions1, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "Edit selected item", -1, true, null, true, false, true, "edit", -1, false),
            new DevExpress.XtraBars.Docking2010.WindowsUIButton("Button", false, windowsUIButtonImageOptions5, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "Duplicate selected item", -1, true, null, true, false, true, "duplicate", -1, false),
            new DevExpress.XtraBars.Docking2010.WindowsUIButton("Button", false, windowsUIButtonImageOptions2, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "Remove selected item from the project.", -1, true, null, true, false, true, "delete", -1, false),
            new DevExpress.XtraBars.Docking2010.WindowsUISeparator(),
            new DevExpress.XtraBars.Docking2010.WindowsUIButton("Button", false, windowsUIButtonImageOptions3, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "Export selected item", -1, true, null, true, false, true, "export", -1, false),
            new DevExpress.XtraBars.Docking2010.WindowsUISeparator(),
            new DevExpress.XtraBars.Docking2010.WindowsUIButton("Data Source Editor", false, windowsUIButtonImageOptions4, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "Datasource Editor", -1, true, null, true, false, true, "dataeditor", -1, false)});
            this.wuiProjectContents.ContentAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.wuiProjectContents.Dock = System.Windows.Forms.DockStyle.Top;
            this.wuiProjectContents.Location = new System.Drawing.Point(2, 21);
            this.wuiProjectContents.Name = "wuiProjectContents";
            this.wuiProjectContents.Size = new System.Drawing.Size(459, 23);
            this.wuiProjectContents.TabIndex = 54;
            this.wuiProjectContents.Text = "windowsUIButtonPanel1";
            this.wuiProjectContents.UseButtonBackgroundImages = false;
            this.wuiProjectContents.ButtonClick += new DevExpress.XtraBars.Docking2010.ButtonEventHandler(this.wuiProjectContents_ButtonClick);
            // 
            // frmProjectContents
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(469, 405);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProjectContents";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Project Contents";
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsgGrpProjectContents)).EndInit();
            this.bsgGrpProjectContents.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcElements)).EndInit();
            this.gcElements.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.GroupControl bsgGrpProjectContents;
        private DevExpress.XtraBars.Ribbon.GalleryControl gcElements;
        private DevExpress.XtraBars.Ribbon.GalleryControlClient galleryControlClient3;
        private DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel wuiProjectContents;
    }
}
