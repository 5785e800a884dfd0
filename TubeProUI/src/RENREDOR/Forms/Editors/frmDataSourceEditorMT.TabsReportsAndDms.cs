/*
 * Handles the data source editor's toolbar and menu actions. These include recalculating the
 * project, refreshing DMS-backed tables, dragging tabs to reorder them, filling or de-duplicating
 * grid rows, previewing images, managing custom reports and legends, importing and exporting
 * project properties, and setting up the DMS connection. Most handlers work on the shared
 * _dataSource and _project fields and then redraw the property grids: vgrDoc shows the data
 * source's properties and vgrMain shows the project's. Most handlers also wrap their work in a
 * catch that discards the exception, so a failure just leaves the screen as it was.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Data.Filtering;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.Utils;
using RENREDOR.Classes;
using RENREDOR.Classes.Objects;
using RENREDOR.Classes.Static;
using GUI;
using RENREDOR.Forms.Editors;
using RENREDOR.Classes.Reporting;
using RENREDOR.Forms.DataSources;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraBars;
using DevExpress.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using NLog;
using DevExpress.XtraRichEdit;
using TubeProUI;
using TubeProForms;

namespace RENREDOR.Forms.Editors
{
    public partial class frmDataSourceEditorMT : XtraForm
    {
        private void btnRecalc_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // Commits any cell still being edited, so the typed value is in the table before
                // the data is reloaded or recalculated.
                gridView1.PostEditor();

                // The comparison is exact and case-sensitive, so only the value "Yes" triggers the
                // reload from the DMS connection.
                if(_dataSource.BaseProperties.CustomProperty("DMS Table", true).Value == "Yes")
                {
                    _project.LoadDataSourceConnection(_dataSource);
                    grdData.BeginUpdate();
                    // Clearing the binding before rebinding makes the grid rebuild its columns
                    // from the newly loaded table; the Begin/EndUpdate pair keeps it from
                    // repainting in between.
                    grdData.DataSource = null;
                    grdData.DataSource = _dataSource.dataTable;
                    grdData.EndUpdate();
                }

                // The project recalculates only after the table is reloaded, so the results use
                // the fresh rows; both property grids are then redrawn to show the computed
                // values.
                Globals.Project.Calculate(true, false);

                IO.LoadActiveScreen(_dataSource.BaseProperties, vgrDoc, 0, false);
                IO.LoadActiveScreen(Globals.Project.BaseProperties, vgrMain, 0, false);
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Stores the tab under the cursor, or null if the press was outside every tab header;
        /// MouseMove uses this to decide whether a drag is in progress.
        /// </summary>
        private void tbMain_MouseDown(object sender, MouseEventArgs e)
        {
            // record the tab being dragged, based on position
            m_DraggedTab = TabAt(e.Location);
        }

        private void tbMain_MouseMove(object sender, MouseEventArgs e)
        {
            // bail out if not moving a tab
            if (e.Button != MouseButtons.Left || m_DraggedTab == null)
                return;

            TabPage srcTab = TabAt(e.Location);

            // bail out if not over another tab or over the tab itself
            if (srcTab == null || srcTab == m_DraggedTab)
                return;

            // m_DraggedTab keeps pointing to the same page after the swap, so moving on across
            // further tabs keeps carrying it along, and selecting it keeps the dragged page in
            // view.
            Swap(m_DraggedTab, srcTab);
            tbMain.SelectedTab = m_DraggedTab;
        }

        /// <summary>
        /// Returns the first tab whose header rectangle contains the point, in control coordinates;
        /// a point in the page body or in empty header space gives null.
        /// </summary>
        private TabPage TabAt(Point position)
        {
            // for each tab, check if mouse is inside
            int nTabs = tbMain.TabCount;
            for (int i = 0; i < nTabs; ++i)
            {
                if (tbMain.GetTabRect(i).Contains(position))
                    return tbMain.TabPages[i];
            }
            // none found...
            return null;
        }

        private void Swap(TabPage a, TabPage b)
        {
            try
            {
                // Example: dragging the tab at index 0 onto the one at index 2 gives aIdx 0 and
                // bIdx 2; after the two assignments b sits at 0 and a at 2.
                int aIdx = tbMain.TabPages.IndexOf(a);
                int bIdx = tbMain.TabPages.IndexOf(b);

                // The pages move first, and each Tag's ViewIndex is then read from its new
                // position. In the example above, b gets ViewIndex 0 and a gets 2. This assumes
                // every tab's Tag is a DataSource.
                tbMain.TabPages[aIdx] = b;
                tbMain.TabPages[bIdx] = a;

                ((DataSource)tbMain.TabPages[aIdx].Tag).ViewIndex = aIdx;
                ((DataSource)tbMain.TabPages[bIdx].Tag).ViewIndex = bIdx;
            }
            catch
            {
            }
        }

        private void dateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddUserProperty(CustomProperty.PropertyType.Date, false);
        }

        private void listToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddUserProperty(CustomProperty.PropertyType.List, false);
        }

        private void dateSourceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddUserProperty(CustomProperty.PropertyType.DataSourceSelector, false);
        }

        private void createNewLegendToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddNewLegendElement();
        }

        /// <summary>
        /// Creates a legend for the current data source and opens the legend editor; if the editor
        /// returns false, the new legend is taken back out of the project's list. The chart list is
        /// refreshed either way.
        /// </summary>
        public void AddNewLegendElement()
        {
            try
            {
                Legend le = Globals.Project.AddLegend(_dataSource, true);

                if (!TubeProUI.frmMain.self.EditLegend(le))
                    Globals.Project.Legends.Remove(le);

                updateChartList();
            }
            catch 
            {
            }
        }

        private void btnClearFilter_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // An empty filter string shows all rows again; the data source is marked changed so
            // the new view is picked up.
            gridView1.ActiveFilterString = "";
            _dataSource.DataChanged = true;
        }

        private void btnFillColumns_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                InputBoxResult result = InputBox.Show("Enter value:", "Fill Column Values");

                if (result.ReturnCode == DialogResult.OK)
                {
                    // Writes the typed value into the focused column of every selected row,
                    // converted to match the column's type; columns whose type is not String,
                    // Int32 or Double are left alone.
                    int[] selectedRows = gridView1.GetSelectedRows();

                    for (int i = 0; i < selectedRows.Length; i++)
                    {
                        switch (gridView1.FocusedColumn.ColumnType.Name)
                        {
                            case "String":
                                gridView1.SetRowCellValue(selectedRows[i], gridView1.FocusedColumn, result.Text);
                                break;
                            case "Int32":
                                gridView1.SetRowCellValue(selectedRows[i], gridView1.FocusedColumn, Convert.ToInt32(result.Text));
                                break;
                            case "Double":
                                // Parsing with the invariant culture means "2.5" gives 2.5
                                // whatever the machine's regional settings. Text that cannot be
                                // converted throws at the first row, which ends the handler before
                                // DataChanged is set.
                                gridView1.SetRowCellValue(selectedRows[i], gridView1.FocusedColumn, Convert.ToDouble(result.Text, System.Globalization.CultureInfo.InvariantCulture));
                                break;
                            default:
                                break;
                        }
                    }

                    DataSource.DataChanged = true;
                }
            }
            catch
            {
            }
        }

        private void btnShowPreview_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                dpPreview.Visibility = DockVisibility.Visible;

                setPreviewImage();
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Only Image-type properties get a preview. The bytes are read from the data source column
        /// named after the active property and turned into an image. For other types the picture
        /// box keeps its previous image.
        /// </summary>
        private void setPreviewImage()
        {
            try
            {
                if (activeCustomProperty.Type == CustomProperty.PropertyType.Image)
                {
                    Image img = FileHandlingFunctions.ByteArrayToImage(_dataSource.GetColumnValueB(activeCustomProperty.Name));
                    picPreview.Image = img;
                }
            }
            catch 
            {
            }
        }

        private void btnCustomReport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
        }

        private void editCustomReport()
        {
            try
            {
                // Pushes pending edits from the document grid into the properties first, so the
                // "Custom Report" value read below is the one the user just chose.
                IO.CollectActiveScreen(vgrDoc, 0);

                // A name that matches no report gets a new report, and the new report's name is
                // stored. A matching name other than "[None]" opens that report for editing. The
                // remaining case also creates a new report.
                if (Globals.Project.CustomReport(DataSource.BaseProperties.CustomProperty("Custom Report", true).Value) == null)
                {
                    DataSource.BaseProperties.CustomProperty("Custom Report", true).Value = TubeProUI.frmMain.self.AddCustomReport().Name;
                }
                else if (DataSource.BaseProperties.CustomProperty("Custom Report", true).Value != "[None]")
                {
                    TubeProUI.frmMain.self.EditCustomReport(Globals.Project.CustomReport(DataSource.BaseProperties.CustomProperty("Custom Report", true).Value));
                }
                else
                {
                    DataSource.BaseProperties.CustomProperty("Custom Report", true).Value = TubeProUI.frmMain.self.AddCustomReport().Name;
                }

                IO.LoadActiveScreen(DataSource.BaseProperties, vgrDoc, 0, false);
            }
            catch 
            {
            }
        }

        private void btnCustomReport_ItemClick_1(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            editCustomReport();
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                cdlSave.Filter = "RMS Project Properties (*.RMSPRP)|*.RMSPRP";
                // Clearing FileName stops the dialog from offering the previously chosen file.
                // Unlike most handlers here, a failure is shown to the user.
                cdlSave.FileName = "";

                if (cdlSave.ShowDialog() == DialogResult.OK)
                {
                    Globals.Project.SaveRMSPRPFile(cdlSave.FileName);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("The project properties could not be exported: " + ex.Message, "Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                cdlOpen.Filter = "RMS Project Properties (*.RMSPRP)|*.RMSPRP|TubePro 4.5 Project Variable Files (*.PVF)|*.PVF";
                cdlOpen.FileName = "";

                if (cdlOpen.ShowDialog() == DialogResult.OK)
                {
                    bool removeExisting = System.Windows.Forms.MessageBox.Show("Do you want to remove any existing Project Properties first?", "Remove Existing Properties", MessageBoxButtons.YesNo) == DialogResult.Yes;

                    // The extension is upper-cased, so ".pvf" and ".PVF" both take the PVF loader;
                    // any other file is read as RMSPRP. The answer to the remove question is
                    // passed to either loader.
                    if (System.IO.Path.GetExtension(cdlOpen.FileName).ToUpper() == ".PVF")
                        Globals.Project.LoadPVFFile(cdlOpen.FileName, removeExisting, null);
                    else
                        Globals.Project.ReadRMSPRPFile(cdlOpen.FileName, removeExisting);

                    IO.LoadActiveScreen(Globals.Project.BaseProperties, vgrMain, 0, false);
                }
            }
            catch 
            {
            }
        }

        private void newProjectPropertyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // i stays 0, so every property added through this handler gets Index 1.
                int i = 0;
                frmCustomProperty frm = new frmCustomProperty();
                frm.PropertyType = CustomProperty.PropertyType.Text;
                frm.DialogCaption = "Add Property";

                if (frm.ShowDialog() == DialogResult.OK)
                {
                    CustomProperty custProp = frm.CustomProperty;

                    if (custProp != null)
                    {
                        Globals.Project.BaseProperties.AddCustomProperty(custProp, false);

                        custProp.Index = i + 1;
                        // The field tree and the project grid are both rebuilt so the new property
                        // shows up in each.
                        IO.pr_loadTreeNodes(tvFields, false, false);
                        IO.LoadActiveScreen(Globals.Project.BaseProperties, vgrMain, 0, false);
                    }
                }
            }
            catch 
            {
            }
            
        }

        private void btnRowsClear_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
        }

        private void btnHiddenColumnList_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// Fills the connection dialog from the stored DMS properties. On OK it writes back the
        /// values as parsed by the dialog's connection string builder and turns on inspection
        /// submission. It then initializes the inspection connection, stores the properties and
        /// rebuilds the data sources. The order matters because the data sources are reloaded
        /// against the newly initialized connection.
        /// </summary>
        private void btnEditDMSInspectionTable_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                frmMsSqlConnect frm = new frmMsSqlConnect();
                frm.Server = _project.DmsProperties.CustomProperty("Connection Server", true).Value;
                frm.Database = _project.DmsProperties.CustomProperty("Connection Database", true).Value;
                frm.User = _project.DmsProperties.CustomProperty("Connection User", true).Value;
                frm.Password = _project.DmsProperties.CustomProperty("Connection Password", true).Value;
                frm.AimName = _project.DmsProperties.CustomProperty("AIM Server Name", true).Value;

                if (frm.ShowDialog() == DialogResult.OK)
                {
                    _project.DmsProperties.CustomProperty("Connection String", true).Value = frm.ConnectionStringBuilder.ConnectionString;
                    _project.DmsProperties.CustomProperty("Connection Server", true).Value = frm.ConnectionStringBuilder.DataSource;
                    _project.DmsProperties.CustomProperty("Connection Database", true).Value = frm.ConnectionStringBuilder.InitialCatalog.ToString();
                    _project.DmsProperties.CustomProperty("Connection User", true).Value = frm.ConnectionStringBuilder.UserID;
                    _project.DmsProperties.CustomProperty("Connection Password", true).Value = frm.ConnectionStringBuilder.Password;
                    _project.DmsProperties.CustomProperty("AIM Server Name", true).Value = frm.AimName;
                    _project.DmsProperties.CustomProperty("Submit Inspection to DMS?", true).Value = "Yes";

                    _project.InitalizeDmsInspectionConnection();

                    _project.StoreDmsProperties();

                    InitializeDataSources(_project);
                }
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Same dialog as the inspection setup, but it only saves the connection settings. It
        /// returns true only when the user confirms and the properties are stored; cancel or any
        /// exception returns false.
        /// </summary>
        private bool setupDMSConnection()
        {
            try
            {
                frmMsSqlConnect frm = new frmMsSqlConnect();
                frm.Server = _project.DmsProperties.CustomProperty("Connection Server", true).Value;
                frm.Database = _project.DmsProperties.CustomProperty("Connection Database", true).Value;
                frm.User = _project.DmsProperties.CustomProperty("Connection User", true).Value;
                frm.Password = _project.DmsProperties.CustomProperty("Connection Password", true).Value;
                // The AIM server name is read from the DMS properties, like the connection
                // settings above.
                frm.AimName = _project.DmsProperties.CustomProperty("AIM Server Name", true).Value;

                if (frm.ShowDialog() == DialogResult.OK)
                {
                    _project.DmsProperties.CustomProperty("Connection String", true).Value = frm.ConnectionStringBuilder.ConnectionString;
                    _project.DmsProperties.CustomProperty("Connection Server", true).Value = frm.ConnectionStringBuilder.DataSource;
                    _project.DmsProperties.CustomProperty("Connection Database", true).Value = frm.ConnectionStringBuilder.InitialCatalog.ToString();
                    _project.DmsProperties.CustomProperty("Connection User", true).Value = frm.ConnectionStringBuilder.UserID;
                    _project.DmsProperties.CustomProperty("Connection Password", true).Value = frm.ConnectionStringBuilder.Password;
                    _project.DmsProperties.CustomProperty("AIM Server Name", true).Value = frm.AimName;

                    _project.StoreDmsProperties();

                    return true;
                }
                else
                    return false;
            }
            catch 
            {
                return false;
            }
        }

        private void addDataSourceToDms()
        {
            try
            {
                // When the stored connection fails its test, the user gets one chance to
                // reconfigure it and the data source is added once; the method then returns
                // whether or not that worked.
                if(!_project.TestDMSConnection())
                {
                    if(setupDMSConnection())
                    {
                        if (_project.AddDataSourceConnection(_dataSource))
                        {
                            // The message names the server taken from the project's connection
                            // string builder; the document grid is then reloaded so the data
                            // source's properties show its new DMS state.
                            System.Windows.Forms.MessageBox.Show("Datasource added to the AIM Server: " + _project.ConnectionStringBuilder.DataSource, "Added to DMS", MessageBoxButtons.OK, MessageBoxIcon.Information);

                            IO.LoadActiveScreen(_dataSource.BaseProperties, vgrDoc, 0, false);
                        }
                    }

                    return;
                }

                if(_project.AddDataSourceConnection(_dataSource))
                {
                    System.Windows.Forms.MessageBox.Show("Datasource added to the AIM Server: " + _project.ConnectionStringBuilder.DataSource, "Added to DMS", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    IO.LoadActiveScreen(_dataSource.BaseProperties, vgrDoc, 0, false);
                }
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Does the same DMS reload as recalculation but without recalculating the project or
        /// catching errors.
        /// </summary>
        private void btnDataSourceRefresh_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_dataSource.BaseProperties.CustomProperty("DMS Table", true).Value == "Yes")
            {
                _project.LoadDataSourceConnection(_dataSource);
                grdData.BeginUpdate();
                grdData.DataSource = null;
                grdData.DataSource = _dataSource.dataTable;
                grdData.EndUpdate();
            }
        }

        private void vgrDoc_Click(object sender, EventArgs e)
        {
        }

        private void btnAddToDms_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            addDataSourceToDms();
        }

        private void btnDMSConfigure_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            setupDMSConnection();
        }

        private void btnRemoveDuplicates_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                RENREDOR.Forms.Editors.DataSourceEdit.frmFindDuplicates frmFindDuplicates = new RENREDOR.Forms.Editors.DataSourceEdit.frmFindDuplicates();
                frmFindDuplicates.Initialize(DataSource);
                if (frmFindDuplicates.ShowDialog() == DialogResult.OK)
                {
                    RENREDOR.Classes.Objects.DataSources.Utility utility = new RENREDOR.Classes.Objects.DataSources.Utility();
                    // Each row with a duplicate lists its own index, so the highest index listed
                    // is always a later copy; removing one a pass keeps the first row of each set.
                    List<int> rows;
                    // The duplicate list is rebuilt from scratch after each removal. For example,
                    // with identical rows at 0, 2 and 5, the first pass removes 5, the second
                    // removes 2, and the third finds none. The third argument is the inverse of
                    // the dialog's exact-match choice.
                    while ((rows = utility.ListDuplicateRecords(DataSource, frmFindDuplicates.IncludedColumns, !frmFindDuplicates.ExactMatch)).Count > 0)
                    {
                        _dataSource.dataTable.Rows.RemoveAt(rows.Max());
                    }
                    // After rows are removed, the data is marked changed and the report image out
                    // of date, and the DMS copy is updated when a project is loaded.
                    _dataSource.DataChanged = true;
                    _dataSource.ReportImageUpToDate = false;
                    if (_project != null)
                    {
                        _project.UpdateDataSourceConnection(_dataSource);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Disposes the form's component container only when called through Dispose rather than
        /// from a finalizer, then lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
