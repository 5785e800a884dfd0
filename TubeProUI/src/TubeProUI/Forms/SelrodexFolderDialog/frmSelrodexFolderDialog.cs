/*
 * A modal picker for a folder plus a file name, with one setup per DialogModeEnum value. The
 * DialogMode setter sets captions, fills the type combo and shows or hides the type and selection
 * rows, moving the file list to match. Setting ProjectFolder shows the path and lists that
 * folder's files for the current FileExtension; changing the type lists them again. Clicking a
 * listed file copies its name into the text box, and OK accepts the choice. Callers read
 * FullFileName, SelectionType and FilterIndex after the dialog closes, and should set the mode
 * before ProjectFolder so the list uses the right extension.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TubeProUI.Properties;

namespace TubeProUI.Forms.SelrodexFolderDialog
{
    public partial class frmSelrodexFolderDialog : DevExpress.XtraEditors.XtraForm
    {
        #region Public methods ************************************************************
        /// <summary>
        /// When true, OK asks before replacing a file that already exists.
        /// </summary>
        public bool saveMode = false;

        public enum DialogModeEnum
        {
            Map,
            Lst,
            SaveProject,
            OpenProject,
            Template,
            Custom
        }
        public enum TubeSelectionTypeEnum
        {
            Selected,
            ActiveSection,
            All
        }

        /// <summary>
        /// The constructor overwrites this default through DialogMode.
        /// </summary>
        private DialogModeEnum mode = DialogModeEnum.OpenProject;

        public frmSelrodexFolderDialog(DialogModeEnum m, bool savemode)
        {
            // Must run before DialogMode, because that setter changes controls that are created
            // here.
            InitializeComponent();

            DialogMode = m;
            saveMode = savemode;
        }

        public string Title
        {
            set
            {
                lTitle.Text = value;
            }
        }

        public string Description
        {
            set
            {
                lDescription.Text = value;
            }
        }
        public string DialogTitle
        {
            set
            {
                this.Text = value;
            }
        }

        public string FullFileName
        {
            get
            {
                // An empty name gives null. Otherwise the name is joined to ProjectFolder, and the
                // mode's extension is added unless the name already ends in .T6PRJ in any case,
                // e.g. "Unit1" in Lst mode becomes "Unit1.LST" inside the folder.
                if (!string.IsNullOrEmpty(FileName))
                {
                    if (FileName.ToUpper().ToUpper().EndsWith(".T6PRJ"))
                        return System.IO.Path.Combine(ProjectFolder, FileName);
                    else
                        return System.IO.Path.Combine(ProjectFolder, FileName + "." + FileExtension);
                }
                return null;
            }
            set
            {
                try
                {
                    // Goes through FileName, so the extension is stripped and a matching list
                    // entry is selected.
                    FileName = value;
                }
                catch { }
            }
        }
        public TubeSelectionTypeEnum SelectionType
        {
            get
            {
                // Radio item values 0, 1 and 2 line up with Selected, ActiveSection and All in
                // that order.
                return (TubeSelectionTypeEnum)optSelection.SelectedIndex;
            }
        }
        public string FileName
        {
            get
            {
                try
                {
                    return txtFile.Text;
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                try
                {
                    // The box shows only the base name; FullFileName adds the extension back.
                    txtFile.Text = System.IO.Path.GetFileNameWithoutExtension(value);

                    cdlSave.FileName = value;
                    foreach (ListViewItem i in lstFile.Items)
                    {
                        // Only the first match is selected, ignoring case. Selecting it raises
                        // SelectedIndexChanged, which writes the same text into txtFile again.
                        if (i.Text.ToUpper() == txtFile.Text.ToUpper())
                        {
                            i.Selected = true;
                            break;
                        }
                    }
                }
                catch { }
            }
        }
        public string FileExtension
        {
            get
            {
                switch (mode)
                {
                    case DialogModeEnum.SaveProject:
                        return "T6PRJ";
                    case DialogModeEnum.OpenProject:
                        // The null-conditional lets an empty combo fall through to T6PRJ.
                        string t = cmbType.SelectedItem?.ToString();
                        if (t == "TubePro 5 Files (*.T5PRJ)") return "T5PRJ";
                        else return "T6PRJ";
                    case DialogModeEnum.Map:
                        // Each case maps a combo label to its extension; any other label gives
                        // MAP.
                        switch (cmbType.SelectedItem.ToString())
                        {
                            case "TubePro MAP Files (*.MAP)":
                                return "MAP";

                            case "DXF Files (*.DXF)":
                                return "DXF";
                            case "DWG Files (*.DWG)":
                                return "DWG";
                            case "PDF File (Current View)(*.PDF)":
                                return "PDF";
                            case "PNG File (Current View)(*.PNG)":
                                return "PNG";
                            default:
                                return "MAP";
                        }
                    case DialogModeEnum.Lst:
                        return "LST";
                    case DialogModeEnum.Template:
                        return "T6TPL";
                    default:
                        return "";
                }
            }
        }
        public int FilterIndex
        {
            get
            {
                try
                {
                    // One-based, to match file dialog filter indices, so an empty selection (-1)
                    // gives 0.
                    return cmbType.SelectedIndex + 1;
                }
                catch
                {
                    return -1;
                }
            }
        }
        public DialogModeEnum DialogMode
        {
            set
            {
                mode = value;

                // The export picture is shown only for LST; every other mode shows the save-as
                // picture.
                picExport.Visible = mode == DialogModeEnum.Lst;
                picSaveAs.Visible = mode != DialogModeEnum.Lst;

                switch (mode)
                {
                    case DialogModeEnum.SaveProject:
                        this.Text = "Save Project";
                        lTitle.Text = "Project";
                        lDescription.Text = "Save project to the project folder.";

                        filterVisible = false;
                        selectionVisible = false;

                        break;
                    case DialogModeEnum.OpenProject:
                        this.Text = "Open Project";
                        lTitle.Text = "Project";
                        lDescription.Text = "Open project.";

                        filterVisible = false;
                        selectionVisible = false;
                        break;
                    case DialogModeEnum.Map:
                        this.Text = "Save MAP";
                        lTitle.Text = "MAP";
                        lDescription.Text = "Save tubes to the project folder.";

                        // Setting SelectedIndex below raises cmbType_SelectedIndexChanged. If no
                        // folder is set yet, that refresh throws inside listFilesInFolder and is
                        // swallowed.
                        cmbType.Clear();
                        cmbType.Properties.Items.Add("TubePro MAP Files (*.MAP)");
                        cmbType.Properties.Items.Add("DXF Files (*.DXF)");
                        cmbType.Properties.Items.Add("DWG Files (*.DWG)");
                        cmbType.Properties.Items.Add("PNG File (Current View)(*.PNG)");
                        cmbType.SelectedIndex = 0;

                        filterVisible = true;
                        selectionVisible = true;
                        break;

                    case DialogModeEnum.Lst:
                        this.Text = "Export LST";
                        lTitle.Text = "LST";
                        lDescription.Text = "Export selected tubes to the project folder.";

                        cmbType.Clear();
                        // All three LST choices give the LST extension; FilterIndex is what tells
                        // them apart.
                        cmbType.Properties.Items.Add("Selrodex LST - no Zone Data (*.LST)");
                        cmbType.Properties.Items.Add("Selrodex LST - Zone Data (*.LST)");
                        cmbType.Properties.Items.Add("CoreStar LST File (*.LST)");
                        cmbType.SelectedIndex = 0;

                        selectionVisible = false;
                        filterVisible = true;
                        break;
                    case DialogModeEnum.Template:
                        this.Text = "Save Project Template";
                        lTitle.Text = "Project Template";
                        lDescription.Text = "Save the current project as a template.";

                        selectionVisible = false;
                        filterVisible = false;

                        break;
                    // Custom keeps the designer captions and layout.
                    default:
                        break;
                }
            }
        }
        public void SetFolderIcon(Image image)
        {
            try
            {
                // picExport is visible only in Lst mode, so the new image shows only there.
                picExport.Image = image;
            }
            catch { }
        }
        #endregion

        #region Private methods ***********************************************************

        public string ProjectFolder
        {
            get
            {
                return currentFolder;
            }
            set
            {
                currentFolder = value;

                // lFolder has AutoEllipsis, so a long path is cut short on screen; the tooltip
                // holds all of it.
                lFolder.Text = value;
                lFolder.ToolTip = value;

                // Fills the list again from the new folder.
                listFilesInFolder(currentFolder);
            }
        }
        public bool filterVisible
        {
            set
            {
                lType.Visible = value;
                cmbType.Visible = value;
                // The selection row is always hidden here; selectionVisible must be set after this
                // to show it.
                optSelection.Visible = false;

                // Both branches keep the list's bottom edge fixed (Top + Height) and move only its
                // top. With the designer values (bottom 485), hiding moves Top to lType's 112,
                // giving Height 373, while showing moves it to optSelection's 135, giving Height
                // 350.
                if (!value)
                {
                    lstFile.Height = lstFile.Height + lstFile.Top - lType.Top;
                    lstFile.Top = lType.Top;
                }
                else
                {
                    lstFile.Height = lstFile.Height + lstFile.Top - optSelection.Top;
                    lstFile.Top = optSelection.Top;
                }
            }
        }
        public bool selectionVisible
        {
            set
            {
                optSelection.Visible = value;
                // Worked trace for Map mode, after filterVisible = true left Top 135 and Height
                // 350: showing moves Top to 135 + 33 + 5 = 173 and Height to 312, so the bottom
                // stays at 485.
                if (!value)
                {
                    lstFile.Height = lstFile.Height + lstFile.Top - optSelection.Top;
                    lstFile.Top = optSelection.Top;
                }
                else
                {
                    lstFile.Height = lstFile.Height + lstFile.Top - optSelection.Top - (optSelection.Height + 5);
                    lstFile.Top = optSelection.Top + optSelection.Height + 5;
                }

            }
        }

        private string currentFolder;

        private void listFilesInFolder(string v)
        {
            try
            {
                // Reads the folder from ProjectFolder. A null or invalid path throws before the
                // list is cleared, so the old entries stay.
                System.IO.DirectoryInfo d = new System.IO.DirectoryInfo(ProjectFolder);

                lstFile.Items.Clear();
                // Only files with the current mode's extension are listed, without their
                // extensions, so a list entry can be compared directly with txtFile.
                foreach (System.IO.FileInfo f in d.GetFiles("*." + FileExtension))
                {
                    lstFile.Items.Add(System.IO.Path.GetFileNameWithoutExtension(f.Name));
                }
            }
            catch { }
        }
        private void btnBrowseForFolder_Click(object sender, EventArgs e)
        {
            try
            {
                // Starts browsing at the current folder. Accepting goes through the ProjectFolder
                // setter, which updates the label and the list.
                cdlBrowseForFolderX.SelectedPath = currentFolder;
                cdlBrowseForFolderX.DialogStyle = DevExpress.Utils.CommonDialogs.FolderBrowserDialogStyle.Wide;
                if (cdlBrowseForFolderX.ShowDialog() == DialogResult.OK)
                {
                    ProjectFolder = cdlBrowseForFolderX.SelectedPath;
                }
            }
            catch { }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // With an empty name the click does nothing and the dialog stays open.
            if (!string.IsNullOrEmpty(txtFile.Text))
            {
                if (saveMode)
                {
                    // FullFileName includes the extension, so an existing file is found even
                    // though the text box shows only the base name.
                    if (System.IO.File.Exists(FullFileName))
                    {
                        if (MessageBox.Show(txtFile.Text + " already exists.\nDo you want to replace it?",
                            "Confirm Save As", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                            return;
                    }
                }

                // Setting DialogResult on a modal form closes it with OK.
                this.DialogResult = DialogResult.OK;
            }
        }

        private void lstFile_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // When the selection is cleared, SelectedItems is empty and the index throws. The
                // exception is swallowed, so the last name stays in the box.
                txtFile.Text = lstFile.SelectedItems[0].Text;
            }
            catch { }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes the modal form with Cancel, as the designer's CancelButton setting already
            // does for Escape.
            this.DialogResult = DialogResult.Cancel;
        }


        private void lstFile_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            try
            {
                SolidBrush drawBrush = new SolidBrush(System.Drawing.ColorTranslator.FromHtml("#7b7e82"));
                e.Graphics.FillRectangle(drawBrush, e.Bounds);

                // Half the spare height, using integer division, e.g. a 24-pixel header with
                // 15-pixel text gives (24 - 15) / 2 = 4 pixels.
                int vCenter = (e.Bounds.Height - e.Graphics.MeasureString(e.Header.Text, e.Font).ToSize().Height) / 2;

                // Moves the text rectangle down by that offset so the caption is centred
                // vertically.
                Rectangle r = new Rectangle(e.Bounds.X, e.Bounds.Y + vCenter, e.Bounds.Width, e.Bounds.Height - vCenter);

                drawBrush = new SolidBrush(System.Drawing.ColorTranslator.FromHtml("#ED8B00"));

                e.Graphics.DrawString(e.Header.Text, e.Font, drawBrush, r);
            }
            catch { };
        }

        private void lstFile_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            // OwnerDraw is on only to custom-paint headers, so rows ask for default drawing or
            // they would be blank.
            e.DrawDefault = true;
        }

        private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The chosen type can change FileExtension, so the list is rebuilt to show only
                // matching files.
                listFilesInFolder(currentFolder);
            }
            catch { }
        }

        private void frmSelrodexFolderDialog_Load(object sender, EventArgs e)
        {
            try
            {
                // Puts the cursor in the file name box when the dialog opens, so the user can type
                // a name right away.
                txtFile.Focus();

            }
            catch { }
        }

        #endregion
    }
}
