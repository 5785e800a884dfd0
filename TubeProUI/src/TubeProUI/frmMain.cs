using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraRichEdit;
using GUI;
using GUI.Views;
using RENREDOR.Classes.Objects;
using RENREDOR.Forms.Editors;
using RENREDOR.Plugins.TubePro.Editors;
using TubeProUI.DataSources;
using TubeProUI.Forms;
using TubeProUI.Forms.ReportTable;
using TubeProUI.Forms.ViewEditors;
using TubeProUI.Forms.Backstage;
using TubeProUI.Forms.Backstage.ProjectContents;
using TubeProUI.Forms.DrawingUI.Forms;
using TubeProUI.Forms.MapUI;
using TubeProUI.Forms.Numbering;
using TubeProUI.Forms.SectionNumbering;
using TubeProUI.Forms.SelrodexFolderDialog;
using TubeProUI.Integration.Forms;
using TubeProUI.SDS.DetectionCorrection;
using TubeProUI.SDS.Grid.Forms;
using TubeProUI.TMI;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using RENREDOR.TubePro.Classes;

namespace TubeProUI
{
    /// <summary>
    /// The main window. It holds the open project (Globals.Project), shows its main report in
    /// re and the first 3D model view's 2D map, and starts the editors the other forms reach
    /// through frmMain.self.
    /// </summary>
    public class frmMain : Form
    {
        public static frmMain self;

        public RichEditControl re;
        public RichEditControl reTemp;
        public LayoutView lvDetail;
        public TubeEditorViewport vptTemp;
        public TubeEditorViewport vptMap;
        public ImageList imlStock32;
        public Color TubeColor = Color.Lime;

        private MenuStrip mnuMain;
        private StatusStrip stsMain;
        private ToolStripStatusLabel lblStatus;
        private TabControl tbMain;
        private PictureBox picMap;
        private LegendEditorControl legendEditor;
        private ReportVariablesControl reportVariables;
        private OpenFileDialog cdlOpen;
        private SaveFileDialog cdlSave;
        private string projectFileName = "";

        public frmMain()
        {
            // Project construction and the editors look the window up through self, so it is set
            // before the first project is made.
            self = this;
            InitializeComponent();
            NewProject();
        }

        private void InitializeComponent()
        {
            re = new RichEditControl();
            reTemp = new RichEditControl();
            lvDetail = new LayoutView();
            vptTemp = new TubeEditorViewport();
            vptMap = new TubeEditorViewport();
            imlStock32 = new ImageList();
            mnuMain = new MenuStrip();
            stsMain = new StatusStrip();
            lblStatus = new ToolStripStatusLabel();
            tbMain = new TabControl();
            picMap = new PictureBox();
            legendEditor = new LegendEditorControl();
            reportVariables = new ReportVariablesControl();
            cdlOpen = new OpenFileDialog();
            cdlSave = new SaveFileDialog();

            // The stock icons are blank placeholders; index 0 is the fallback for any icon name
            // the list does not hold.
            imlStock32.ImageSize = new Size(32, 32);
            imlStock32.Images.Add("Default", new Bitmap(32, 32));

            cdlOpen.Filter = "TubePro Project Files (*.T6PRJ)|*.T6PRJ|All Files (*.*)|*.*";
            cdlSave.Filter = "TubePro Project Files (*.T6PRJ)|*.T6PRJ";
            cdlSave.DefaultExt = "T6PRJ";

            ToolStripMenuItem mnuFile = new ToolStripMenuItem("&File");
            mnuFile.DropDownItems.Add("&New Project", null, (s, e) => NewProject());
            mnuFile.DropDownItems.Add("&Open Project...", null, (s, e) => OpenProject());
            mnuFile.DropDownItems.Add("&Save Project", null, (s, e) => SaveProject(projectFileName));
            mnuFile.DropDownItems.Add("Save Project &As...", null, (s, e) => SaveProject(""));
            mnuFile.DropDownItems.Add(new ToolStripSeparator());
            ToolStripMenuItem mnuImport = new ToolStripMenuItem("&Import");
            mnuImport.DropDownItems.Add("&DXF Tube Layout...", null, (s, e) => importFile("DXF Files (*.dxf)|*.dxf", ImportDxf));
            mnuImport.DropDownItems.Add("&MAP Tube Layout...", null, (s, e) => importFile("MAP Files (*.map)|*.map", ImportMap));
            mnuImport.DropDownItems.Add("&TMI Project...", null, (s, e) => importFile("TMI Files (*.tmi)|*.tmi|All Files (*.*)|*.*", ImportTmi));
            mnuImport.DropDownItems.Add("M&DB Tube Layout...", null, (s, e) => importFile("MDB Files (*.mdb)|*.mdb", importMdb));
            mnuFile.DropDownItems.Add(mnuImport);
            ToolStripMenuItem mnuExport = new ToolStripMenuItem("&Export");
            mnuExport.DropDownItems.Add("&DXF Tube Layout...", null, (s, e) => exportFile("DXF Files (*.dxf)|*.dxf", f => { ExportDxf(f); return true; }));
            mnuExport.DropDownItems.Add("&LST Tube List...", null, (s, e) => exportToFolder(frmSelrodexFolderDialog.DialogModeEnum.Lst));
            mnuExport.DropDownItems.Add("&MAP Tube Layout...", null, (s, e) => exportToFolder(frmSelrodexFolderDialog.DialogModeEnum.Map));
            mnuExport.DropDownItems.Add("M&DB Tube Layout...", null, (s, e) => exportFile("MDB Files (*.mdb)|*.mdb", ExportMdb));
            mnuExport.DropDownItems.Add("Mail Merge &Database...", null, (s, e) => exportFile("MDB Files (*.mdb)|*.mdb", f => { ExportMailMerge(f); return true; }));
            mnuFile.DropDownItems.Add(mnuExport);
            mnuFile.DropDownItems.Add(new ToolStripSeparator());
            mnuFile.DropDownItems.Add("E&xit", null, (s, e) => Close());

            ToolStripMenuItem mnuEdit = new ToolStripMenuItem("&Edit");
            mnuEdit.DropDownItems.Add("Project &Contents...", null, (s, e) => new frmProjectContents(Globals.Project).ShowDialog(this));
            mnuEdit.DropDownItems.Add("&Data Sources...", null, (s, e) => EditDataSource(null, true));
            mnuEdit.DropDownItems.Add("S&ection Data...", null, (s, e) => editSectionData());
            mnuEdit.DropDownItems.Add("&Photo Manager...", null, (s, e) => editPhotos());
            mnuEdit.DropDownItems.Add("New &Legend...", null, (s, e) => newLegend());
            mnuEdit.DropDownItems.Add("C&harts...", null, (s, e) => selectView(frmSelectView.Mode.Chart));
            mnuEdit.DropDownItems.Add("Result &Tables...", null, (s, e) => selectView(frmSelectView.Mode.ResultTable));
            mnuEdit.DropDownItems.Add("Dra&wings...", null, (s, e) => selectView(frmSelectView.Mode.Drawing));
            mnuEdit.DropDownItems.Add("New Custom &Report...", null, (s, e) => EditCustomReport(AddCustomReport()));
            mnuEdit.DropDownItems.Add("Data &Report Editor...", null, (s, e) => editDataReport());
            mnuEdit.DropDownItems.Add("&Search and Replace...", null, (s, e) => searchReplace());
            mnuEdit.DropDownItems.Add("R&un SQL on Data Source...", null, (s, e) => runSql());
            mnuEdit.DropDownItems.Add(new ToolStripSeparator());
            mnuEdit.DropDownItems.Add("&Calculate", null, (s, e) => Calculate(false, true, true, "Calculated"));

            ToolStripMenuItem mnuReports = new ToolStripMenuItem("&Reports");
            mnuReports.DropDownItems.Add("&Assemble Main Report...", null, (s, e) => assembleReport());
            mnuReports.DropDownItems.Add("Save &Cloud Report...", null, (s, e) => saveCloudReport());

            ToolStripMenuItem mnuTools = new ToolStripMenuItem("&Tools");
            mnuTools.DropDownItems.Add("Detection &Symbol...", null, (s, e) => editSymbol());
            mnuTools.DropDownItems.Add("&Magnifi Setup...", null, (s, e) => magnifiSetup());
            mnuTools.DropDownItems.Add("Show Ma&gnifi", null, (s, e) => { Globals.Project.MagnifiConnectionLoaded = true; Globals.Project.MagnifiShowUI(); });
            mnuTools.DropDownItems.Add("Select Magnifi &Listed Tubes", null, (s, e) => SelectMagnifiListedTubes());
            // Drum boilers are a licensed unit type (Program.IsBoilerEnabled), and so is their editor.
            mnuTools.DropDownItems.Add("&Boiler Tubes...", null, (s, e) => editBoilerTubes()).Enabled = Program.IsBoilerEnabled;

            // The 2D tube map editor's tools work on the selected shapes, or on all of them, and
            // each ends by building the tube layout from the shapes again.
            ToolStripMenuItem mnuMap = new ToolStripMenuItem("&Map");
            mnuMap.DropDownItems.Add("&Detect Tubes in Image...", null, (s, e) => detectShapes());
            mnuMap.DropDownItems.Add("Import &PDF Tube Map...", null, (s, e) => importPdfMap());
            mnuMap.DropDownItems.Add("&Align Tubes to Grid", null, (s, e) => AlignMap());
            mnuMap.DropDownItems.Add("Mirror &Vertical", null, (s, e) => MirrorMap(true));
            mnuMap.DropDownItems.Add("Mirror &Horizontal", null, (s, e) => MirrorMap(false));
            mnuMap.DropDownItems.Add("&Grid Settings...", null, (s, e) => gridSettings());
            mnuMap.DropDownItems.Add("Assign &Section...", null, (s, e) => assignSection());
            mnuMap.DropDownItems.Add("Select Tubes in &List...", null, (s, e) => importFile("LST Files (*.lst)|*.lst", SelectListedTubes));
            mnuMap.DropDownItems.Add("Add &Circular Section...", null, (s, e) => addCircularSection());
            mnuMap.DropDownItems.Add("&Tubes per Row...", null, (s, e) => tubesPerRow());
            mnuMap.DropDownItems.Add("&Wall Thickness...", null, (s, e) => tubeThickness());
            mnuMap.DropDownItems.Add("&Numbering Offset...", null, (s, e) => numberingOffset());
            mnuMap.DropDownItems.Add("&Radial Alignment...", null, (s, e) => radialAlignment());
            mnuMap.DropDownItems.Add("Advanced S&election...", null, (s, e) => advancedSelection());
            // The map editor's mouse modes: the Map Editor tab's clicks select, move, add or delete
            // tubes of the active section; with Section Grid on, tubes are added on its tube grid.
            mnuMap.DropDownItems.Add(new ToolStripSeparator());
            foreach (TubeEditorViewport.EditModeEnum mode in new[] { TubeEditorViewport.EditModeEnum.Select, TubeEditorViewport.EditModeEnum.SelectMultiTube, TubeEditorViewport.EditModeEnum.SelectLine, TubeEditorViewport.EditModeEnum.SelectInsideRect, TubeEditorViewport.EditModeEnum.SelectInsidePoly, TubeEditorViewport.EditModeEnum.SelectHorzLine, TubeEditorViewport.EditModeEnum.SelectVertLine, TubeEditorViewport.EditModeEnum.MoveSelection, TubeEditorViewport.EditModeEnum.AddTube, TubeEditorViewport.EditModeEnum.AddLine, TubeEditorViewport.EditModeEnum.AddInsideRect, TubeEditorViewport.EditModeEnum.DeleteTube, TubeEditorViewport.EditModeEnum.DeleteLine, TubeEditorViewport.EditModeEnum.DeleteInsideRect, TubeEditorViewport.EditModeEnum.DeleteInsidePoly, TubeEditorViewport.EditModeEnum.DeleteOutsidePoly, TubeEditorViewport.EditModeEnum.DeleteHorzLine, TubeEditorViewport.EditModeEnum.DeleteVertLine })
            {
                mnuMap.DropDownItems.Add(System.Text.RegularExpressions.Regex.Replace(mode.ToString(), "(\\B[A-Z])", " $1"), null, (s, e) => setMapEditMode(mode));
            }
            mnuMap.DropDownItems.Add("Section &Grid", null, (s, e) => { vptMap.GridIsUsed = !vptMap.GridIsUsed; setMapEditMode(vptMap.EditMode); });
            mnuMap.DropDownItems.Add(new ToolStripSeparator());
            mnuMap.DropDownItems.Add("&Build Tube Layout", null, (s, e) => ApplyShapeLayout());
            mnuMap.DropDownItems.Add(new ToolStripMenuItem("&Undo", null, (s, e) => vptMap.Undo(), Keys.Control | Keys.Z));

            mnuMain.Items.Add(mnuFile);
            mnuMain.Items.Add(mnuEdit);
            mnuMain.Items.Add(mnuReports);
            mnuMain.Items.Add(mnuTools);
            mnuMain.Items.Add(mnuMap);

            stsMain.Items.Add(lblStatus);

            re.Dock = DockStyle.Fill;
            picMap.Dock = DockStyle.Fill;
            picMap.SizeMode = PictureBoxSizeMode.Zoom;
            TabPage tpReport = new TabPage("Main Report");
            tpReport.Controls.Add(re);
            TabPage tpMap = new TabPage("Map");
            tpMap.Controls.Add(picMap);
            tbMain.TabPages.Add(tpReport);
            tbMain.TabPages.Add(tpMap);
            vptMap.Dock = DockStyle.Fill;
            TabPage tpMapEditor = new TabPage("Map Editor");
            tpMapEditor.Controls.Add(vptMap);
            tbMain.TabPages.Add(tpMapEditor);
            // The backstage pages: the project's legends and its report variables.
            legendEditor.Dock = DockStyle.Fill;
            TabPage tpLegends = new TabPage("Legends");
            tpLegends.Controls.Add(legendEditor);
            tbMain.TabPages.Add(tpLegends);
            reportVariables.Dock = DockStyle.Fill;
            TabPage tpVariables = new TabPage("Report Variables");
            tpVariables.Controls.Add(reportVariables);
            tbMain.TabPages.Add(tpVariables);
            // Legend edits are applied to the legend when its page is left.
            tbMain.Deselecting += (s, e) => { if (e.TabPage == tpLegends && legendEditor.PendingChanges) legendEditor.ApplyLegendItems(); };
            vptMap.MouseUp += vptMap_MouseUp;
            tbMain.Dock = DockStyle.Fill;

            // reTemp and vptTemp are scratch controls for report and drawing work; they are never
            // shown.
            reTemp.Visible = false;
            vptTemp.Visible = false;
            // The default 3D snapshot takes this viewport's size.
            vptTemp.Size = new Size(768, 576);

            Controls.Add(tbMain);
            Controls.Add(stsMain);
            Controls.Add(mnuMain);
            MainMenuStrip = mnuMain;
            ClientSize = new Size(1024, 720);
            StartPosition = FormStartPosition.CenterScreen;
            Text = Program.VersionTitle;
        }

        #region project file

        private void setProject(Project p, string fileName)
        {
            Globals.Project = p;
            p.RestoreAutomationDocSettings();
            vptTemp._project = p;
            vptMap._project = p;
            legendEditor.Project = p;
            // The page opens on the project's first legend.
            legendEditor.Legend = p.Legends.Count > 0 ? (Legend)p.Legends[0] : null;
            reportVariables.Project = p;
            reportVariables.BaseProperties = p.BaseProperties;
            drawShapes();
            projectFileName = fileName;
            Text = Program.VersionTitle + (Program.IsTrial ? " TRIAL VERSION" : "") + (fileName == "" ? "" : " - " + Path.GetFileName(fileName));
            UpdateDefectOnScreen2dMap();
        }

        public void NewProject()
        {
            Project old = Globals.Project;
            setProject(new Project(false), "");
            if (old != null) old.Dispose();
            UpdateStatusLabel("New project");
        }

        public void OpenProject()
        {
            if (cdlOpen.ShowDialog(this) == DialogResult.OK) OpenProject(cdlOpen.FileName);
        }

        public void OpenProject(string fileName)
        {
            Project old = Globals.Project;
            Project p = new Project(true);
            // ReadFromFile returns null on success; on a failure the old project stays open.
            string result = p.ReadFromFile(fileName, false);
            if (result == null)
            {
                // The map's sections come from its read shapes, and then take the grid sizes the
                // file kept for them.
                p.ShapeLayout.CollectSections();
                p.RestorePostReadGridSizes();
                setProject(p, fileName);
                if (old != null) old.Dispose();
                UpdateStatusLabel("Opened " + fileName);
            }
            else
            {
                Globals.Project = old;
                MessageBox.Show(this, "The project could not be opened. " + result, Program.VersionTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void SaveProject(string fileName)
        {
            if (fileName == "")
            {
                if (cdlSave.ShowDialog(this) != DialogResult.OK) return;
                fileName = cdlSave.FileName;
            }

            try
            {
                Globals.Project.WriteToFile(fileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "The project could not be saved. " + ex.Message, Program.VersionTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            projectFileName = fileName;
            Text = Program.VersionTitle + (Program.IsTrial ? " TRIAL VERSION" : "") + " - " + Path.GetFileName(fileName);
            UpdateStatusLabel("Saved " + fileName);
        }

        #endregion

        #region members used by the other forms

        /// <summary>
        /// The grid view of the data source open in the data source editor; the editor edits the
        /// source's first view.
        /// </summary>
        public GridView ActiveDataSourceGridView
        {
            get
            {
                DataSource ds = Globals.DataSourceEditor.DataSource;
                return ds == null ? null : ds.GridViews[0];
            }
        }

        public void UpdateStatusLabel(string text)
        {
            lblStatus.Text = text;
            stsMain.Refresh();
        }

        /// <summary>
        /// Called when the 2D editor returns to Select or View: the window's edit commands are
        /// the menu items, so every checked one is cleared.
        /// </summary>
        public void ResetAllEditButtons()
        {
            foreach (ToolStripMenuItem m in mnuMain.Items)
            {
                foreach (ToolStripItem i in m.DropDownItems)
                {
                    if (i is ToolStripMenuItem) ((ToolStripMenuItem)i).Checked = false;
                }
            }
        }

        public void Calculate(bool calculateDataSourcesOnly, bool showWaitForm, bool updateScreen, string statusText)
        {
            Globals.Project.Calculate(calculateDataSourcesOnly, showWaitForm);
            if (updateScreen) UpdateDefectOnScreen2dMap();
            if (statusText != "") UpdateStatusLabel(statusText);
        }

        /// <summary>
        /// Renders the project's first 3D model view (its 2D tube map with the legend colours) and
        /// shows its first page on the Map tab.
        /// </summary>
        public void UpdateDefectOnScreen2dMap()
        {
            try
            {
                if (Globals.Project.ModelView3Ds.Count == 0) return;
                BaseObject map = Globals.Project.ModelView3Ds[0];
                map.GeneratePageImages();
                picMap.Image = map.PageImages.Count > 0 ? map.PageImages[0].Image : null;
            }
            catch
            {
                picMap.Image = null;
            }
        }

        /// <summary>
        /// Called after the boiler tube manager changed a section: the layout is recalculated and
        /// the map redrawn.
        /// </summary>
        public void UpdateModels()
        {
            Globals.Project.Layout.Calculate();
            UpdateDefectOnScreen2dMap();
        }

        /// <summary>
        /// Opens the image in the machine's image editor and returns it as saved there; the
        /// original comes back when no editor runs.
        /// </summary>
        public Bitmap EditImage(Bitmap image)
        {
            string fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            try
            {
                image.Save(fileName, ImageFormat.Png);
                using (Process p = Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = true, Verb = "edit" }))
                {
                    if (p != null) p.WaitForExit();
                }
                using (Bitmap edited = new Bitmap(fileName))
                {
                    return new Bitmap(edited);
                }
            }
            catch
            {
                return image;
            }
            finally
            {
                try { File.Delete(fileName); } catch { }
            }
        }

        /// <summary>
        /// Opens the attachment's file with the program the machine has for it and waits for it
        /// to close, so changes made to the file are kept in the attachment.
        /// </summary>
        public void LaunchFileAttachment(FileAttachment fileAttachment, bool bSilentLaunch)
        {
            try
            {
                using (Process p = Process.Start(new ProcessStartInfo(fileAttachment.TempFileName) { UseShellExecute = true }))
                {
                    if (p != null) p.WaitForExit();
                }
            }
            catch (Exception ex)
            {
                if (!bSilentLaunch)
                    MessageBox.Show(this, "The attachment could not be opened: " + ex.Message, Program.VersionTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Opens the data source editor on the project's data sources, on the given one (a section's
        /// too) or else the first.
        /// </summary>
        public void EditDataSource(DataSource dataSource, bool showDialog)
        {
            if (dataSource == null)
            {
                // A project without data sources gets its first one from the new data source
                // dialog, as the editor's New does.
                if (Globals.Project.DataSources.Count == 0)
                {
                    RENREDOR.Forms.DataSources.frmNewDataSource f = new RENREDOR.Forms.DataSources.frmNewDataSource();
                    if (f.ShowDialog(this) != DialogResult.OK || f.DataSources.Count == 0) return;
                }
                dataSource = (DataSource)Globals.Project.DataSources[0];
            }
            frmDataSourceEditorMT editor = Globals.DataSourceEditor;
            editor.InitializeDataSources(Globals.Project);
            // A section's data is not among the project's sources: it gets a page of its own.
            if (!Globals.Project.DataSources.Contains(dataSource)) editor.InitDataSourceView(dataSource);
            editor.DataSource = dataSource;
            if (showDialog)
                editor.ShowDialog(this);
            else
                editor.Show(this);
        }

        /// <summary>
        /// The active section's inspection data in the data source editor, where its formula
        /// columns are added.
        /// </summary>
        private void editSectionData()
        {
            ShapeLayout.ShapeSection section = Globals.Project.ShapeLayout.ActiveSection;
            if (section == null) return;
            EditDataSource(Globals.Project.Layout.Section(section.Name).DataSource, true);
        }

        /// <summary>
        /// Returns true when the legend editor was closed with OK.
        /// </summary>
        public bool EditLegend(Legend legend)
        {
            using (frmLegendEditor editor = new frmLegendEditor())
            {
                editor.Legend = legend;
                return editor.ShowDialog(this) == DialogResult.OK;
            }
        }

        /// <summary>
        /// Adds a chart to the project; the callers set it up from the data source themselves.
        /// </summary>
        public Chart AddNewChart(DataSource dataSource = null)
        {
            return Globals.Project.AddChart();
        }

        public CustomReport AddCustomReport()
        {
            return Globals.Project.AddCustomReport();
        }

        /// <summary>
        /// Shows the report's page settings (paper, margins, orientation, font) for editing and
        /// renders its pages again.
        /// </summary>
        public void EditCustomReport(CustomReport report)
        {
            if (report == null) return;
            using (Form f = new Form())
            {
                PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = report.RenderControl };
                f.Controls.Add(grid);
                f.Text = report.Name;
                f.StartPosition = FormStartPosition.CenterParent;
                f.ShowDialog(this);
            }
            report.GeneratePageImages();
        }

        /// <summary>
        /// Opens the editor that belongs to the object's kind.
        /// </summary>
        public void LaunchGalleryEditor(BaseObject o, bool deleteIfCancel)
        {
            if (o is Legend)
            {
                if (!EditLegend((Legend)o) && deleteIfCancel) Globals.Project.Legends.Remove(o);
            }
            else if (o is Chart)
            {
                using (frmChartEditor editor = new frmChartEditor())
                {
                    editor.Chart = (Chart)o;
                    if (editor.ShowDialog(this) != DialogResult.OK && deleteIfCancel) Globals.Project.Charts.Remove(o);
                }
            }
            else if (o is PhotoGroup)
            {
                // The manager keeps the groups' grids in its page, so it is not disposed with them.
                frmPhotoManager editor = new frmPhotoManager();
                editor.DataSource = (PhotoGroup)o;
                editor.ShowDialog(this);
            }
            else if (o is DataSource)
            {
                EditDataSource((DataSource)o, true);
            }
            else if (o is ResultTable)
            {
                using (frmResultTableEditor editor = new frmResultTableEditor())
                {
                    editor.ResultTable = (ResultTable)o;
                    editor.ShowDialog(this);
                }
            }
            else if (o is MultiView2D)
            {
                // The editor starts from the view's rendered page.
                if (o.PageImages.Count == 0) o.GeneratePageImages(false);
                using (frmSectionMultiViewEditorEx editor = new frmSectionMultiViewEditorEx())
                {
                    editor.InitView((MultiView2D)o, Globals.Project.ClassifyingLegend);
                    editor.ShowDialog(this);
                }
            }
            else if (o is View2D)
            {
                using (frmSectionViewEditorEx editor = new frmSectionViewEditorEx())
                {
                    editor.InitView((View2D)o);
                    editor.ShowDialog(this);
                }
            }
            else if (o is CustomReport)
            {
                EditCustomReport((CustomReport)o);
            }
            else if (o is DWG)
            {
                using (NordeNix.Control.frmDrawingEditor editor = new NordeNix.Control.frmDrawingEditor(((DWG)o).RenderControl, true))
                {
                    editor.ShowDialog(this);
                }
            }
            else if (o is FileAttachment)
            {
                LaunchFileAttachment((FileAttachment)o, false);
            }
            else if (o is XLS)
            {
                EditSpreadsheet((XLS)o);
            }
        }

        /// <summary>
        /// Shows the spreadsheet's cells for editing; Link Cell to Variable links the selected
        /// cell to a project variable.
        /// </summary>
        public void EditSpreadsheet(XLS xls)
        {
            using (Form f = new Form())
            {
                MenuStrip m = new MenuStrip();
                m.Items.Add("&Link Cell to Variable...", null, (s, e) => LinkXlsCell(xls, xls.RenderControl.SelectedCell));
                xls.RenderControl.Dock = DockStyle.Fill;
                f.Controls.Add(xls.RenderControl);
                f.Controls.Add(m);
                f.Text = xls.Name;
                f.ClientSize = new Size(800, 600);
                f.StartPosition = FormStartPosition.CenterParent;
                f.ShowDialog(this);
                // The spreadsheet keeps its control when the window closes.
                f.Controls.Remove(xls.RenderControl);
            }
            xls.GeneratePageImages();
        }

        /// <summary>
        /// Links a new or an existing project variable to the cell ("spreadsheet:sheet!cell"): as
        /// the cell's text, or as a list or a field of the column below it, chosen by another
        /// variable.
        /// </summary>
        public void LinkXlsCell(XLS xls, DevExpress.Spreadsheet.Cell cell)
        {
            using (Forms.SpreadsheetEditor.frmXlsLinkProperty f = new Forms.SpreadsheetEditor.frmXlsLinkProperty())
            {
                if (f.ShowDialog(this) != DialogResult.OK) return;
                BaseProperties bp = Globals.Project.BaseProperties;
                CustomProperty c = bp.CustomPropertyExists(f.LinkedProperty) ? bp.CustomProperty(f.LinkedProperty, true) : bp.AddCustomProperty(f.LinkedProperty, f.ListType);
                c.Type = f.ListType;
                c.Formula = xls.Name + ":" + cell.Worksheet.Name + "!" + cell.GetReferenceA1();
                if (c.Type != CustomProperty.PropertyType.XlsLinkedText && f.SelectionProperty != null)
                    c.BoundColumns = new List<CustomProperty> { bp.CustomProperty(f.SelectionProperty, true) };
            }
        }

        #endregion

        #region 2D tube map editor

        /// <summary>
        /// The shapes a map tool works on: the selected ones, or all when none is selected.
        /// </summary>
        private List<ShapeLayout.Shape> mapShapes()
        {
            List<ShapeLayout.Shape> selected = Globals.Project.ShapeLayout.GetSelectedShapes(Globals.Project.ShapeLayout.Shapes);
            return selected.Count > 0 ? selected : Globals.Project.ShapeLayout.Shapes;
        }

        /// <summary>
        /// Shows the project's shapes as circles in the map editor; the drawing's Y axis points
        /// opposite to the image rows.
        /// </summary>
        private void drawShapes()
        {
            vptMap.Entities.Clear();
            foreach (ShapeLayout.Shape s in Globals.Project.ShapeLayout.Shapes)
            {
                s.Entity = new Circle(new Point3D(s.X, -s.Y, 0), s.Radius);
                s.Entity.EntityData = s;
                vptMap.Entities.Add(s.Entity);
            }
            vptMap.Invalidate();
        }

        /// <summary>
        /// Organizes the shapes into sections and rows and builds the tube layout's sections,
        /// rows and tubes from them.
        /// </summary>
        public void ApplyShapeLayout()
        {
            Globals.Project.ShapeLayout.Organize();
            Globals.Project.Layout.Populate(Globals.Project.ShapeLayout);
            drawShapes();
            Calculate(false, false, true, Globals.Project.Layout.TubeCount + " tubes in the layout");
        }

        private void detectShapes()
        {
            using (OpenFileDialog dlg = new OpenFileDialog { Filter = "All supported image files|*.BMP;*.JPG;*.PNG" })
            {
                if (dlg.ShowDialog(this) == DialogResult.OK) DetectShapes(dlg.FileName);
            }
        }

        /// <summary>
        /// Makes the image the project's image and adds a shape for each opening of the detection
        /// symbol's shape found in it.
        /// </summary>
        public void DetectShapes(string imageFile)
        {
            Globals.Project.originalImage = new Bitmap(imageFile);
            using (PictureModificator pm = new PictureModificator(Globals.Project))
            {
                pm.currentImage = new Bitmap(Globals.Project.originalImage);
                if (!pm.markKnownForms(Globals.Project.SelectedSymbol.Shape)) return;
                foreach (PictureModificator.Circle c in pm.Circles)
                {
                    Globals.Project.ShapeLayout.Shapes.Add(new ShapeLayout.Shape { X = c.X, Y = c.Y, Radius = c.R, DetectedRadius = c.R });
                }
                foreach (PictureModificator.Polygon p in pm.Polygons)
                {
                    Globals.Project.ShapeLayout.Shapes.Add(new ShapeLayout.Shape { X = p.X, Y = p.Y, Radius = p.R, Radius2 = p.R2, DetectedRadius = p.R });
                }
            }
            ApplyShapeLayout();
        }

        private void importPdfMap()
        {
            using (OpenFileDialog dlg = new OpenFileDialog { Filter = "PDF Files (*.pdf)|*.pdf" })
            {
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                string dxf = Path.GetTempFileName() + ".dxf";
                if (!new FileExport.PdfExtraction().PdfToDxf(dlg.FileName, dxf, 1, "1", "0", "0", "0")) return;
                List<ShapeLayout.Shape> shapes = Globals.Project.ShapeLayout.Shapes;
                double tubeOD = 0;
                new DataSources.FileImport.DXF().Read(dxf, Globals.Project.ShapeLayout, 1 / Globals.Project.ImageScale, 0, 0, ref shapes, ref tubeOD, true);
            }
            ApplyShapeLayout();
        }

        #region layout import and export

        private void importFile(string filter, Action<string> import)
        {
            using (OpenFileDialog dlg = new OpenFileDialog { Filter = filter })
            {
                if (dlg.ShowDialog(this) == DialogResult.OK) import(dlg.FileName);
            }
        }

        private void exportFile(string filter, Func<string, bool> export)
        {
            using (SaveFileDialog dlg = new SaveFileDialog { Filter = filter })
            {
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                if (!export(dlg.FileName))
                {
                    MessageBox.Show(this, dlg.FileName + " could not be written.", Program.VersionTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                UpdateStatusLabel("Exported " + dlg.FileName);
            }
        }

        /// <summary>
        /// Adds the circles of a DXF drawing to the shapes, the same way the PDF import reads the
        /// DXF it makes.
        /// </summary>
        public void ImportDxf(string fileName)
        {
            List<ShapeLayout.Shape> shapes = Globals.Project.ShapeLayout.Shapes;
            double tubeOD = 0;
            new DataSources.FileImport.DXF().Read(fileName, Globals.Project.ShapeLayout, 1 / Globals.Project.ImageScale, 0, 0, ref shapes, ref tubeOD, true);
            ApplyShapeLayout();
        }

        /// <summary>
        /// The MAP reader adds the file's tubes to the shapes itself.
        /// </summary>
        public void ImportMap(string fileName)
        {
            new DataSources.FileImport.MAPTubes().Read(fileName, Globals.Project.ShapeLayout, 0, 0);
            ApplyShapeLayout();
        }

        /// <summary>
        /// The TMI case file fills the project's sections and shapes itself; its extracted files go
        /// to a new temporary folder.
        /// </summary>
        public void ImportTmi(string fileName)
        {
            string outPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(outPath);
            if (!new TmiFileImport.ProjectFile().ReadCaseFile(fileName, outPath, Globals.Project)) return;
            drawShapes();
            Calculate(false, false, true, Globals.Project.Layout.TubeCount + " tubes in the layout");
        }

        private void importMdb(string fileName)
        {
            using (DataSources.FileImport.frmMDBListSections f = new DataSources.FileImport.frmMDBListSections())
            {
                if (!f.LoadMDBFile(fileName) || f.ShowDialog(this) != DialogResult.OK) return;
                List<ShapeLayout.Shape> shapes = new DataSources.FileImport.MDBImport().Read(fileName, f.SectionIndex, Globals.Project, mdbTableName, 1 / Globals.Project.ImageScale, 0, 0);
                if (shapes == null) return;
                Globals.Project.ShapeLayout.Shapes.AddRange(shapes);
            }
            ApplyShapeLayout();
        }

        private const string mdbTableName = "Section";

        /// <summary>
        /// Selects the shapes the Magnifi inspection folder lists as scanned, and only those.
        /// </summary>
        public void SelectMagnifiListedTubes()
        {
            Globals.Project.MagnifiConnectionLoaded = true;
            // Magnifi lists the tubes it scanned in the folder's FolderDescription.xml.
            if (!File.Exists(Path.Combine(Globals.Project.MagnifiFolder, "FolderDescription.xml")))
            {
                MessageBox.Show(this, "The Magnifi folder lists no scanned tubes (no FolderDescription.xml).", Program.VersionTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            List<ShapeLayout.Shape> listed = Globals.Project.MagnifiSelectListedTubes(Globals.Project.ShapeLayout.Shapes);
            foreach (ShapeLayout.Shape s in Globals.Project.ShapeLayout.Shapes) s.Selected = listed.Contains(s);
        }

        /// <summary>
        /// Selects the shapes a tube list (LST) names, and only those.
        /// </summary>
        public void SelectListedTubes(string fileName)
        {
            List<ShapeLayout.Shape> listed = new FileImportExport.Types.LST().ReadONDT(fileName, Globals.Project.ShapeLayout.Shapes);
            foreach (ShapeLayout.Shape s in Globals.Project.ShapeLayout.Shapes) s.Selected = listed.Contains(s);
        }

        public void ExportDxf(string fileName)
        {
            new FileImportExport.Types.DXF().Write(fileName, Globals.Project.ShapeLayout.Shapes, Globals.Project.ImageScale, 0, 0);
        }

        /// <summary>
        /// Writes the map tools' shapes as the LST type of the export dialog: 0 Selrodex without
        /// zone data, 1 Selrodex with zone data, 2 CoreStar.
        /// </summary>
        public void ExportLst(string fileName, int lstType)
        {
            if (lstType == 2)
                new FileImportExport.Types.LST().WriteCS(fileName, mapShapes(), false);
            else
                new FileImportExport.Types.LST().WriteONDT(fileName, mapShapes(), lstType == 1, false);
        }

        /// <summary>
        /// Writes the selected tubes, the active section or every row, as the export dialog's
        /// selection type says.
        /// </summary>
        public void ExportMap(string fileName, frmSelrodexFolderDialog.TubeSelectionTypeEnum selection)
        {
            // A MAP file holds at least one row of tubes.
            if (Globals.Project.ShapeLayout.Shapes.Count == 0) return;
            string section = selection == frmSelrodexFolderDialog.TubeSelectionTypeEnum.ActiveSection ? Globals.Project.ShapeLayout.ActiveSection.Name : "";
            new FileImportExport.Types.MAP().Write(fileName, Globals.Project, section, selection == frmSelrodexFolderDialog.TubeSelectionTypeEnum.Selected, (int)selection);
        }

        /// <summary>
        /// Asks for the file in the project folder, its type and (for a MAP) which tubes, and
        /// writes it.
        /// </summary>
        private void exportToFolder(frmSelrodexFolderDialog.DialogModeEnum mode)
        {
            using (frmSelrodexFolderDialog f = new frmSelrodexFolderDialog(mode, true))
            {
                f.ProjectFolder = projectFileName == "" ? Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) : Path.GetDirectoryName(projectFileName);
                if (f.ShowDialog(this) != DialogResult.OK) return;
                switch (f.FileExtension)
                {
                    case "LST": ExportLst(f.FullFileName, f.FilterIndex - 1); break;
                    case "MAP": ExportMap(f.FullFileName, f.SelectionType); break;
                    case "DXF": ExportDxf(f.FullFileName); break;
                    case "PNG":
                        if (picMap.Image != null) picMap.Image.Save(f.FullFileName, ImageFormat.Png);
                        break;
                    default:
                        MessageBox.Show(this, f.FileExtension + " files cannot be written.", Program.VersionTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                }
                UpdateStatusLabel("Exported " + f.FullFileName);
            }
        }

        public bool ExportMdb(string fileName)
        {
            return new FileImportExport.Types.MDB.CoreStarCompatible().Write(fileName, Globals.Project, Globals.Project.ShapeLayout.Shapes, mdbTableName, Globals.Project.ImageScale,
                Globals.Project.Layout.UnitSet.ToString(), 0, 0);
        }

        public void ExportMailMerge(string fileName)
        {
            // The database holds each drawing's and 3D view's first page picture.
            foreach (DWG d in Globals.Project.Drawings) d.GeneratePageImages();
            foreach (ModelView3D m in Globals.Project.ModelView3Ds) m.GeneratePageImages();
            new DataSources.Export.MailMergeDataBase().ExportProjectToDataBase(Globals.Project, fileName);
        }

        #endregion

        /// <summary>
        /// Moves the shapes onto the row and column grid the map alignment finds in them.
        /// </summary>
        public void AlignMap()
        {
            ShapeLayout layout = Globals.Project.ShapeLayout;
            List<ShapeLayout.Shape> shapes = mapShapes();
            if (shapes.Count == 0) return;
            vptMap.SaveUndo();
            // The channel tolerances are TubeMap's own (2 grid steps): a gap wider than that is a
            // missing column.
            new MapAdjustments().ProcessShapes(shapes, 0, 1, Globals.Project.ImageScale, true, 2, 2,
                layout.radiusHorzToleranceFactor, layout.GetAverageShapeRadius(shapes));
            ApplyShapeLayout();
        }

        /// <summary>
        /// Adds the mirrored copy of the shapes below them (vertical) or to their left.
        /// </summary>
        public void MirrorMap(bool vertical)
        {
            ShapeLayout layout = Globals.Project.ShapeLayout;
            List<ShapeLayout.Shape> shapes = mapShapes();
            if (shapes.Count == 0) return;
            vptMap.SaveUndo();
            layout.Shapes.AddRange(vertical ? new Mirror().MirrorVert(layout, shapes, true, layout.GetRowStep(shapes))
                : new Mirror().MirrorHorz(layout, shapes, true, layout.GetColStep(shapes)));
            ApplyShapeLayout();
        }

        private void gridSettings()
        {
            List<ShapeLayout.Shape> shapes = mapShapes();
            if (shapes.Count == 0) return;
            using (frmGridSettings f = new frmGridSettings())
            {
                f.SIUnits = Globals.Project.Layout.UnitSet == TubeLayout.UnitSetEnum.SI;
                if (f.ShowDialog(this) != DialogResult.OK) return;
                vptMap.SaveUndo();
                vptMap.UpdateSelectedTubesWithNewGridSettings(shapes, f.Pattern, f.Pitch, f.VertDist, Globals.Project.Layout.UnitSet);
                // The active section keeps the settings: the editor's grid and the mirror read them.
                RENREDOR.TubePro.Classes.Section section = Globals.Project.Layout.Section(Globals.Project.ShapeLayout.ActiveSection.Name);
                section.TubePattern = f.Pattern;
                section.TubePitch = f.Pitch;
                section.TubePitchLong = f.VertDist;
                section.TubeOD = f.TubeOD;
                section.NominalWallThickness = f.WallThickness;
            }
            ApplyShapeLayout();
            vptMap.ActiveSection = Globals.Project.ShapeLayout.ActiveSection;
        }

        private void assignSection()
        {
            List<ShapeLayout.Shape> shapes = mapShapes();
            if (shapes.Count == 0) return;
            using (frmAddToSection f = new frmAddToSection())
            {
                f.SetSelectedShapes(shapes);
                f.LoadSectionNames(Globals.Project.ShapeLayout.SectionNames);
                if (f.ShowDialog(this) != DialogResult.OK || f.SectionName == "") return;
                vptMap.SaveUndo();
                Globals.Project.ShapeLayout.RenameShapeSection(shapes, f.SectionName);
            }
            ApplyShapeLayout();
        }

        /// <summary>
        /// Adds a section of concentric tube rings at the given centre, with the rows, numbering
        /// order, tube size and wall thickness the dialog holds.
        /// </summary>
        private void addCircularSection()
        {
            using (frmAddCircularSectionPerRow f = new frmAddCircularSectionPerRow())
            {
                f.SIUnits = Globals.Project.Layout.UnitSet == TubeLayout.UnitSetEnum.SI;
                if (f.ShowDialog(this) != DialogResult.OK) return;
                Globals.Project.ShapeLayout.AddCircularTubeArea(new Point3D(f.Xpos, f.Ypos, 0), f.SectionName, f.TubeOD, f.Thickness, f.Rows,
                    f.RowNumberOrder == frmAddCircularSectionPerRow.RowOrder.OutCenter, f.TubeNumberOrder == frmAddCircularSectionPerRow.TubeOrder.CCW,
                    Globals.Project.SelectedSymbol, 1, f.TubeOD);
            }
            ApplyShapeLayout();
        }

        /// <summary>
        /// The dialog adds or removes tubes in the active section's rows itself.
        /// </summary>
        private void tubesPerRow()
        {
            ShapeLayout.ShapeSection section = Globals.Project.ShapeLayout.ActiveSection;
            if (section == null) return;
            using (frmTubesPerRow f = new frmTubesPerRow())
            {
                f.Section = section;
                if (f.ShowDialog(this) != DialogResult.OK) return;
            }
            ApplyShapeLayout();
        }

        /// <summary>
        /// Sets the wall thickness of the active section's tubes or of the selected ones.
        /// </summary>
        private void tubeThickness()
        {
            ShapeLayout layout = Globals.Project.ShapeLayout;
            ShapeLayout.ShapeSection section = layout.ActiveSection;
            if (section == null) return;
            using (frmTubeThickness f = new frmTubeThickness())
            {
                f.SectionName = section.Name;
                f.Unit = Globals.Project.Layout.UnitSet == TubeLayout.UnitSetEnum.SI ? "mm" : "in.";
                if (f.ShowDialog(this) != DialogResult.OK) return;
                foreach (ShapeLayout.Shape s in f.ApplyToAll ? layout.GetShapesInSection(section.Name) : layout.GetSelectedShapes(layout.Shapes))
                    s.Thickness = f.ObjectThickness;
            }
            ApplyShapeLayout();
        }

        /// <summary>
        /// Sets where the active section's row and tube numbers start, or renumbers the selected
        /// tubes' rows and tubes from the given numbers, or as one directional row.
        /// </summary>
        private void numberingOffset()
        {
            if (Globals.Project.Layout.Sections.Count == 0) return;
            using (frmAssignNumberingOffset f = new frmAssignNumberingOffset())
            {
                if (f.ShowDialog(this) != DialogResult.OK) return;
                AssignNumberingOffset(f);
            }
        }

        public void AssignNumberingOffset(frmAssignNumberingOffset f)
        {
            ShapeLayout layout = Globals.Project.ShapeLayout;
            if (f.AssignToSection)
            {
                foreach (View2D v in Globals.Project.Layout.ActiveSection.Views)
                {
                    v.RowStartNumber = f.SectionRowNumber;
                    v.TubeStartNumber = f.SectionColNumber;
                }
            }
            else if (f.AssignToSelectionAsRows)
            {
                List<ShapeLayout.ShapeRow> rows = f.RowsAreVertical ? layout.GetVerticalRows(layout.GetSelectedShapes(layout.Shapes)) : layout.GetHorizontalRows(layout.GetSelectedShapes(layout.Shapes));
                if (f.RowsBottomToTop) rows.Reverse();
                int rowNumber = f.SelectedRowNumber;
                foreach (ShapeLayout.ShapeRow row in rows)
                {
                    List<ShapeLayout.Shape> tubes = new List<ShapeLayout.Shape>(row.Shapes);
                    if (f.TubesRightToLeft) tubes.Reverse();
                    int tubeNumber = f.SelectedColStartNumber;
                    foreach (ShapeLayout.Shape s in tubes)
                    {
                        s.RowDirection = ShapeLayout.RowDirectionEnum.Assigned;
                        if (rowNumber != -1) s.AssignedRowIndex = rowNumber;
                        if (tubeNumber != -1) s.AssignedTubeIndex = f.IncrementTubes ? tubeNumber++ : tubeNumber;
                    }
                    if (rowNumber != -1 && f.IncrementRows) rowNumber++;
                }
            }
            else if (f.AssignToDirectionalRow && layout.GetSelectedSection() != null)
            {
                ShapeLayout.ShapeSection section = layout.GetSelectedSection();
                section.RowIndexOffset = f.DirectionalRowNumber - 1;
                section.ColIndexOffset = f.DirectionalTubeNumber - 1;
                layout.AssignNumberingByRowAngle(section);
            }
            ApplyShapeLayout();
        }

        /// <summary>
        /// After the notice, the next click in the map editor gives the centre the tubes are
        /// aligned around.
        /// </summary>
        private void radialAlignment()
        {
            using (frmRadialAlignment f = new frmRadialAlignment())
            {
                if (f.ShowDialog(this) != DialogResult.OK) return;
            }
            tbMain.SelectedIndex = 2;
            vptMap.EditMode = TubeEditorViewport.EditModeEnum.RadialAlignment;
        }

        /// <summary>
        /// Shows the Select By Increments and Select Minimum Percentage Tubes panels in a tool window
        /// over the map editor; each Select adds its tubes to the editor's selection.
        /// </summary>
        private void advancedSelection()
        {
            RowColSelectionControl rowCol = new RowColSelectionControl { Dock = DockStyle.Top };
            PercentSelectionControl percent = new PercentSelectionControl { Dock = DockStyle.Top };
            rowCol.ApplyClick += (s, e) =>
            {
                new AdvancedSelection().SelectInterval(vptMap, Globals.Project.ShapeLayout, rowCol.NumRows, rowCol.NumCols, true, false);
                vptMap.Invalidate();
            };
            // The outer and first/last tubes are taken first and count toward the percentage.
            percent.ApplyClick += (s, e) =>
            {
                AdvancedSelection a = new AdvancedSelection();
                if (percent.SelectOuter) a.SelectAllOutside(vptMap, Globals.Project.ShapeLayout, percent.ExcludePlugged);
                if (percent.SelectFirstLastRow) a.SelectRowStartEnd(vptMap, Globals.Project.ShapeLayout, percent.ExcludePlugged);
                if (percent.SelectFirstLastColumn) a.SelectColumnStartEnd(vptMap, Globals.Project.ShapeLayout, percent.ExcludePlugged);
                a.SelectPercentage(vptMap, Globals.Project.ShapeLayout, percent.Percentage, percent.ExcludePlugged);
                vptMap.Invalidate();
            };
            Form f = new Form { Text = "Advanced Selection", FormBorderStyle = FormBorderStyle.FixedToolWindow, ClientSize = new Size(347, 339) };
            f.Controls.Add(percent);
            f.Controls.Add(rowCol);
            tbMain.SelectedIndex = 2;
            f.Show(this);
        }

        /// <summary>
        /// Shows the map editor in the mode, working on the layout's active section.
        /// </summary>
        private void setMapEditMode(TubeEditorViewport.EditModeEnum mode)
        {
            tbMain.SelectedIndex = 2;
            vptMap.ActiveSection = Globals.Project.ShapeLayout.ActiveSection;
            vptMap.EditMode = mode;
        }

        private void vptMap_MouseUp(object sender, MouseEventArgs e)
        {
            if (vptMap.EditMode != TubeEditorViewport.EditModeEnum.RadialAlignment || e.Button != MouseButtons.Left) return;
            vptMap.EditMode = TubeEditorViewport.EditModeEnum.Select;
            Point3D p;
            vptMap.ScreenToPlane(e.Location, Plane.XY, out p);
            // The drawing's Y axis points opposite to the shapes' Y.
            AlignRadial(new Point2D(p.X, -p.Y));
        }

        /// <summary>
        /// Numbers the map tools' shapes in rings around the centre: each ring a row.
        /// </summary>
        public void AlignRadial(Point2D center)
        {
            List<ShapeLayout.Shape> shapes = mapShapes();
            if (shapes.Count == 0) return;
            foreach (ShapeLayout.Shape s in shapes) s.ReferencePoint = center;
            Globals.Project.ShapeLayout.RowDirection(shapes, ShapeLayout.RowDirectionEnum.Radial);
            Globals.Project.ShapeLayout.AlignRadial(shapes, center);
            ApplyShapeLayout();
        }

        #endregion

        /// <summary>
        /// Opens the photo manager on the first photo group, or on a new one as its New does.
        /// </summary>
        private void editPhotos()
        {
            PhotoGroup g;
            if (Globals.Project.PhotoGroups.Count > 0)
                g = (PhotoGroup)Globals.Project.PhotoGroups[0];
            else
            {
                g = Globals.Project.AddPhotoGroup(null, true);
                g.InitializeTable();
            }
            LaunchGalleryEditor(g, false);
        }

        private void newLegend()
        {
            Legend l = Globals.Project.AddLegend((Legend)null, true);
            if (!EditLegend(l)) Globals.Project.Legends.Remove(l);
            legendEditor.LoadLegendList();
        }

        /// <summary>
        /// Lists the project's charts or result tables: Add New makes one and edits it, OK or
        /// Edit edits the chosen one.
        /// </summary>
        private void selectView(frmSelectView.Mode mode)
        {
            // The list shows each drawing's first page.
            if (mode == frmSelectView.Mode.Drawing)
                foreach (DWG d in Globals.Project.Drawings) d.GeneratePageImages();
            using (frmSelectView f = new frmSelectView(mode))
            {
                if (f.ShowDialog(this) != DialogResult.OK) return;
                if (mode == frmSelectView.Mode.Chart)
                    LaunchGalleryEditor(f.AddNew ? AddNewChart() : f.Chart, f.AddNew);
                else if (mode == frmSelectView.Mode.Drawing)
                    LaunchGalleryEditor(f.AddNew ? Globals.Project.AddDrawing() : f.Drawing, false);
                else
                    LaunchGalleryEditor(f.AddNew ? Globals.Project.AddResultTable() : f.ResultTable, f.AddNew);
            }
        }

        /// <summary>
        /// Runs an SQL row filter on the table of the data source open in the data source editor;
        /// the source keeps the rows it returns.
        /// </summary>
        private void runSql()
        {
            DataSource ds = Globals.DataSourceEditor.DataSource;
            if (ds == null) return;
            using (DataSources.Forms.frmRunSql f = new DataSources.Forms.frmRunSql())
            {
                f.DataTable = ds.dataTable;
                if (f.ShowDialog(this) != DialogResult.OK) return;
                ds.dataTable = f.DataTable;
            }
            Calculate(true, false, true, ds.dataTable.Rows.Count + " rows in " + ds.Name);
        }

        private void assembleReport()
        {
            using (frmAssembleTmiReport f = new frmAssembleTmiReport())
            {
                f.Initialize(Globals.Project, Globals.Project.Document("Main"));
                f.ShowDialog(this);
            }
        }

        private void saveCloudReport()
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "All Files (*.*)|*.*";
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                if (new CloudReport().SaveCloudReport(dlg.FileName, Globals.Project))
                    UpdateStatusLabel("Saved " + dlg.FileName);
            }
        }

        /// <summary>
        /// Edits the symbol the shape detection looks for, against the project's reference image.
        /// </summary>
        private void editSymbol()
        {
            using (frmShapeEditor f = new frmShapeEditor())
            {
                f.Initialize(Globals.Project.originalImage, Globals.Project.SelectedSymbol);
                if (f.ShowDialog(this) == DialogResult.OK) Globals.Project.SelectedSymbol = f.Symbol;
            }
        }

        /// <summary>
        /// Edits the report views of the data source open in the data source editor.
        /// </summary>
        private void editDataReport()
        {
            // The data reports are the sections' inspection data.
            if (Globals.Project.Layout.Sections.Count == 0) return;
            DataSource ds = Globals.Project.Layout.Sections[0].DataSource;
            using (DataSources.Forms.frmDataReportViewEditor f = new DataSources.Forms.frmDataReportViewEditor())
            {
                f.rptDataSource = ds;
                f.ShowDialog(this);
            }
        }

        private void searchReplace()
        {
            if (ActiveDataSourceGridView == null) return;
            using (DataSources.Forms.DataReportEditor.frmGcSearchReplace f = new DataSources.Forms.DataReportEditor.frmGcSearchReplace("All Columns"))
            {
                f.ShowDialog(this);
            }
        }

        /// <summary>
        /// Edits the boiler tube bends and lengths of the first section that has rows.
        /// </summary>
        private void editBoilerTubes()
        {
            RENREDOR.TubePro.Classes.Section section = Globals.Project.Layout.Sections.Find(x => x.Rows.Count > 0);
            if (section == null) return;
            using (frmBoilerTubeManager f = new frmBoilerTubeManager(this))
            {
                f.Section = section;
                f.ShowDialog(this);
            }
            UpdateModels();
        }

        private void magnifiSetup()
        {
            using (frmMagnifiSetup f = new frmMagnifiSetup())
            {
                f.ProjectFolder = Globals.Project.MagnifiFolder;
                if (f.ShowDialog(this) == DialogResult.OK) Globals.Project.MagnifiSetupProject(f.ProjectFolder);
            }
        }
    }
}
