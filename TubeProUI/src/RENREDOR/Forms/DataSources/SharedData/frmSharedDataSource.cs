/*
 * Shows the tables of the project's shared data and returns the one the user picks. The
 * constructor fills the file box and the list from Globals.Project.SharedData. New replaces that
 * shared data with a fresh SerializedDataShare and reloads the list, while Browse only fills the
 * file box. OK or a double-click on the list stores the first selected table's text in TableName
 * and closes the form with DialogResult.OK. The caller then reads TableName and DatasourceName.
 */
namespace RENREDOR.Forms.DataSources.SharedData
{
    using RENREDOR;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using RENREDOR.Classes.Objects.DataSources;
    using DevExpress.XtraEditors;
    using TubeProUI;


    /// <summary>
    /// Lets the user pick a table from the project's shared data file, or create a new shared file.
    /// </summary>
    public class frmSharedDataSource : XtraForm
    {
        /// <summary>
        /// Stays null unless btnOK_Click runs with an item selected, so its value only means
        /// something after the dialog returns OK.
        /// </summary>
        public string TableName;
        private IContainer components;
        private ListView lv;
        private ImageList imageList1;
        private SimpleButton btnCancel;
        private SimpleButton btnOK;
        private OpenFileDialog cdlOpen;
        private Label label1;
        private SimpleButton btnAccessBrowse;
        private SimpleButton btnAccessNew;
        private TextBox tFile;
        private SaveFileDialog cdlSave;
        private Label label2;
        private TextBox tName;
        private GroupControl groupControl1;

        public frmSharedDataSource()
        {
            this.InitializeComponent();
            // Shows the file currently set on the project; the table list below comes from that
            // same file.
            this.tFile.Text = Globals.Project.SharedData?.FileName;
            this.loadDataSourceList();
        }

        /// <summary>
        /// Clears lv and refills it from the current shared data's table names. If SharedData is
        /// null or GetTableList throws, the exception is swallowed and the list is left empty or
        /// partly filled.
        /// </summary>
        private void loadDataSourceList()
        {
            try
            {
                this.lv.Items.Clear();
                foreach (string str in Globals.Project.SharedData.GetTableList())
                {
                    // Each row takes the "flag" image key set on imageList1 and is put in none of
                    // the list's groups.
                    this.lv.Items.Add(str, "flag");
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
                // Browse only fills the text box. It neither changes Globals.Project.SharedData
                // nor reloads the table list.
                this.cdlOpen.Filter = "MDB|*.MDB|ACCDB|*.ACCDB";
                // A cancelled dialog leaves the text box unchanged.
                if (this.cdlOpen.ShowDialog() == DialogResult.OK)
                {
                    this.tFile.Text = this.cdlOpen.FileName;
                }
            }
            catch
            {
            }
        }

        private void btnAccessNew_Click(object sender, EventArgs e)
        {
            try
            {
                this.cdlSave.OverwritePrompt = true;
                this.cdlSave.Filter = "RMSDTS|*.RMSDST";
                if (this.cdlSave.ShowDialog() == DialogResult.OK)
                {
                    this.tFile.Text = this.cdlSave.FileName;
                    // Choosing "New" replaces the project's shared data at once, before OK or
                    // Cancel, so cancelling this dialog does not undo it.
                    Globals.Project.SharedData = new SerializedDataShare(this.cdlSave.FileName);
                    // Reloads the list from the newly created share.
                    this.loadDataSourceList();
                }
            }
            catch
            {
            }
        }

        private void tFile_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Entered name for the new data source, separate from TableName.
        /// </summary>
        public string DatasourceName
        {
            get => 
                this.tName.Text;
            set => 
                this.tName.Text = value;
        }

        /// <summary>
        /// Also wired to the list's DoubleClick. Without a selection the dialog stays open and
        /// TableName is left as it was.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (lv.SelectedItems.Count > 0)
                {
                    // Only the first selected item is used.
                    TableName = lv.SelectedItems[0].Text;
                    // Setting DialogResult on a modal form closes it, so the caller's ShowDialog
                    // returns OK.
                    DialogResult = DialogResult.OK;
                }
            }
            catch
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Cancel closes the form through its DialogResult property alone and leaves TableName
        /// untouched. The three list groups are defined here, but rows are never assigned to them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ListViewGroup group = new ListViewGroup("Import", HorizontalAlignment.Left);
            ListViewGroup group2 = new ListViewGroup("Data Structures", HorizontalAlignment.Left);
            ListViewGroup group3 = new ListViewGroup("Standard Instrument Files", HorizontalAlignment.Left);
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmSharedDataSource));
            this.tFile = new TextBox();
            this.btnAccessNew = new SimpleButton();
            this.label1 = new Label();
            this.btnAccessBrowse = new SimpleButton();
            this.lv = new ListView();
            this.imageList1 = new ImageList(this.components);
            this.btnCancel = new SimpleButton();
            this.btnOK = new SimpleButton();
            this.cdlOpen = new OpenFileDialog();
            this.cdlSave = new SaveFileDialog();
            this.label2 = new Label();
            this.tName = new TextBox();
            this.groupControl1 = new GroupControl();
            ((ISupportInitialize) this.groupControl1).BeginInit();
            this.groupControl1.SuspendLayout();
            base.SuspendLayout();
            this.tFile.Location = new Point(9, 0x10a);
            this.tFile.Name = "tFile";
            this.tFile.Size = new Size(0x162, 0x15);
            this.tFile.TabIndex = 0x18;
            this.tFile.TextChanged += new EventHandler(this.tFile_TextChanged);
            this.btnAccessNew.Location = new Point(0x193, 0x10a);
            this.btnAccessNew.Name = "btnAccessNew";
            this.btnAccessNew.Size = new Size(0x3f, 0x16);
            this.btnAccessNew.TabIndex = 0x15;
            this.btnAccessNew.Text = "New";
            this.btnAccessNew.ToolTip = "Browse for file";
            this.btnAccessNew.Click += new EventHandler(this.btnAccessNew_Click);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(11, 250);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x4c, 13);
            this.label1.TabIndex = 0x17;
            this.label1.Text = "Database File:";
            this.btnAccessBrowse.Location = new Point(0x171, 0x10a);
            this.btnAccessBrowse.Name = "btnAccessBrowse";
            this.btnAccessBrowse.Size = new Size(0x1c, 0x16);
            this.btnAccessBrowse.TabIndex = 0x16;
            this.btnAccessBrowse.Text = "...";
            this.btnAccessBrowse.ToolTip = "Browse for file";
            this.btnAccessBrowse.Click += new EventHandler(this.btnAccessBrowse_Click);
            group.Header = "Import";
            group.Name = "lvgImport";
            group2.Header = "Data Structures";
            group2.Name = "lvgNew";
            group3.Header = "Standard Instrument Files";
            group3.Name = "lvgManuf";
            this.lv.Groups.AddRange(new ListViewGroup[] { group, group2, group3 });
            this.lv.HideSelection = false;
            this.lv.LargeImageList = this.imageList1;
            this.lv.Location = new Point(9, 0x19);
            this.lv.Name = "lv";
            this.lv.Size = new Size(0x1d0, 0xde);
            this.lv.SmallImageList = this.imageList1;
            this.lv.TabIndex = 0;
            this.lv.UseCompatibleStateImageBehavior = false;
            this.lv.DoubleClick += new EventHandler(this.btnOK_Click);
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
            this.imageList1.Images.SetKeyName(11, "BOLocalization_32x32.png");
            this.imageList1.Images.SetKeyName(12, "flag");
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(0x19f, 0x162);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x47, 0x16);
            this.btnCancel.TabIndex = 0x12;
            this.btnCancel.Text = "Cancel";
            this.btnOK.Location = new Point(0x152, 0x162);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(0x47, 0x16);
            this.btnOK.TabIndex = 0x11;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(3, 9);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x7c, 13);
            this.label2.TabIndex = 20;
            this.label2.Text = "New Data Source Name:";
            this.tName.Location = new Point(6, 0x1a);
            this.tName.Name = "tName";
            this.tName.Size = new Size(0x1d9, 0x15);
            this.tName.TabIndex = 0x15;
            this.groupControl1.Controls.Add(this.tFile);
            this.groupControl1.Controls.Add(this.lv);
            this.groupControl1.Controls.Add(this.btnAccessNew);
            this.groupControl1.Controls.Add(this.btnAccessBrowse);
            this.groupControl1.Controls.Add(this.label1);
            this.groupControl1.Location = new Point(6, 0x36);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new Size(480, 0x128);
            this.groupControl1.TabIndex = 0x16;
            this.groupControl1.Text = "Available Data Sources";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x1e9, 0x17b);
            base.Controls.Add(this.groupControl1);
            base.Controls.Add(this.tName);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOK);
            this.IconOptions.ShowIcon = false;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmSharedDataSource";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Load Shared Data Source";
            ((ISupportInitialize) this.groupControl1).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
