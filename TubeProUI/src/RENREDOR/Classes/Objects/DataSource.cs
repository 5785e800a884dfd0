/*
 * Holds one table of inspection records together with the grid views, page setup and property set
 * used to edit and report on it. The two-argument constructor calls initProperties, then
 * InitTubeProStructure, then InitGridViews. The single-argument constructor leaves the views to be
 * built on the first GridView(name) lookup. NumInspectedTubes walks the section's tubes and counts
 * those whose defect rows carry data, either live or from a cached value. The change handlers and
 * the DataChanged setter pass the changed flag on to the ViewSource and to project-wide legends.
 * Grid views are found by name through GridView(name), GridViewProperty and
 * RenameGridViewProperties.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraSpreadsheet;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports;
using RENREDOR.Classes.Objects.Static;
using RENREDOR.TubePro.Classes;
using DevExpress.XtraReports.UI;
using DevExpress.XtraRichEdit;
using TubeProUI.DataSources;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraRichEdit.API.Native;
using TubeProLicensing;
using RENREDOR.Classes.Objects;
using TubeProUI;
using System.IO;
using System.Drawing;
using TubeProLicensing.API;

namespace RENREDOR.Classes.Objects
{
    [Serializable]
    public partial class DataSource : GUI.ChartSource
    {
        /// <summary>
        /// Holds one property set per grid view. Each is found by its "Name" custom property, so a
        /// view's entry must be renamed whenever the view is.
        /// </summary>
        public List<GUI.BaseProperties> GridViewProperties = new List<GUI.BaseProperties>();
        /// <summary>
        /// Is reset and refilled as a side effect of the NumInspectedTubes getter. It is current
        /// only after an uncached read of that property.
        /// </summary>
        public int NumInspectedTubesWithDefects = 0;

        private string _filter = "";
        private MemoryStream msLayout = new MemoryStream();
        public ImportStructure ImportStructure = new ImportStructure();
        
        
        protected TubeProUI.Project _project;
        public GUI.PageSetup PageSetup = new GUI.PageSetup();
        public DevExpress.XtraGrid.GridControl RenderControl = new GridControl();
        public List<GridView> GridViews = new List<GridView>();
        public DataStructure dataStructure = new DataStructure();
        private DataTable _dataTable = new DataTable();
        public DataView DataView = new DataView();
        private DataTable _classifiedTable = new DataTable();
        public int KeyColumn = 1;
        private List<_counter> counters = new List<_counter>();
        private List<_macro> macros = new List<_macro>();        
        public RENREDOR.TubePro.Classes.Section Section = null;
        public DataRow[] FilteredRows;
        public int ActiveFilterRecord;
        public DataRow ActiveFilterRow = null;
        public bool InitializedEvents = false;
        /// <summary>
        /// Starts true, so a new source reads as changed until something clears the flag.
        /// </summary>
        private bool _dataChanged = true;
        public DataSourceTypeConstants DataSourceType = DataSourceTypeConstants.Normal;
        public int idxGridView = 0;
        public int ActiveRecordIndex = 0;
        public int Count = 0;
        public int ViewIndex = 0;
        private SpreadsheetControl _sc = new SpreadsheetControl();
        /// <summary>
        /// Both dictionaries are keyed by grid view name, and RemoveGridView drops a view's entries
        /// from each.
        /// </summary>
        private Dictionary<string, bool> mReportImageUpToDate = new Dictionary<string, bool>();
        private Dictionary<string, bool> mCurrentInMainReport = new Dictionary<string, bool>();
        public bool CancelEvents = false;
        public DataSource ViewSource = null;        
        private PrintableComponentLink plink = new PrintableComponentLink();
        private List<DefectRow> tubeData = new List<DefectRow>();
        /// <summary>
        /// Filled by CalculateNumberInspected. While ReturnCalculatedNumberInspected is true,
        /// NumInspectedTubes returns this value without recounting.
        /// </summary>
        private int _calculatedNumInspectedTubes;
        private string mActiveSubReport;
        private GridView _gvCurrent;
        private int exportReportStartPageNumber;
        private int exportReportTotalPageNumber;
        internal bool ReturnCalculatedNumberInspected;

        /// <summary>
        /// _project is set first because InitGridViews reads _project.Layout. InitGridViews runs
        /// last and reads Section when it adds the hidden helper columns.
        /// </summary>
        public DataSource(TubeProUI.Project p, RENREDOR.TubePro.Classes.Section section)
        {
            _project = p;
            initProperties();
            InitTubeProStructure(section);
            InitGridViews();
        }

        /// <summary>
        /// Leaves GridViews empty. GridView(name) calls InitGridViews the first time it finds the
        /// list empty.
        /// </summary>
        public DataSource(TubeProUI.Project p)
        {
            _project = p;
            initProperties();
        }

        public DataSource()
        {
        }

        /// <summary>
        /// Counts tubes that have at least one defect row with a non-empty CODE or Percent. When
        /// bends are matched to themselves, a tube and its BendToTube partner count once. Example:
        /// A and B are partners and A has a coded row. A is counted and flags both tubes, so B is
        /// skipped when its turn comes, and the count is 1.
        /// </summary>
        public int NumInspectedTubes
        {
            get
            {
                try
                {
                    // The cached path skips the recount, so NumInspectedTubesWithDefects keeps its
                    // last computed value.
                    if(ReturnCalculatedNumberInspected == true)
                    {
                        return _calculatedNumInspectedTubes;
                    }
                    NumInspectedTubesWithDefects = 0;
                    int count = 0;
                    // Pair matching needs all three conditions: the "Match U-Tube Defects"
                    // property is "Yes", the inspection type is "Flexible Probe", and the
                    // section's BendToSelf is set.
                    bool BendsToSelf = (Section.BaseProperties.CustomProperty("Match U-Tube Defects", true).Value == "Yes" && Section.BaseProperties.CustomProperty("U-Bend Inspection Type", true).Value == "Flexible Probe" && Section.BendToSelf);

                    List<Tube> AllTubes = this.Section.GetAllTubes();
                    // Flags mark tubes already counted in this pass, so every tube is cleared
                    // before counting.
                    foreach (Tube t in AllTubes)
                    {
                        t.Flag = 0;
                    }
                    // Codes are compared exactly as split, so a space after a comma becomes part
                    // of the next code.
                    List<string> NDDCodeList = _project.NDDCodes.Split(',').ToList();

                    foreach (Tube t in AllTubes)
                    {
                        bool inspected = true;
                        if (BendsToSelf)
                        {
                            if (t.BendToTube != null)
                            {
                                if (t.Flag == 1 || t.BendToTube.Flag == 1)
                                {
                                    inspected = false;
                                }
                            }
                            else
                            {
                                if (t.Flag == 1)
                                {
                                    inspected = false;
                                }
                            }
                        }
                        if (inspected)
                        {
                            List<System.Data.DataRow> defects = null;
                            // The row direction picks which index pair addresses the tube's
                            // defects. Any other direction leaves defects null, and the exception
                            // from defects.Count sends the whole getter to its catch, which
                            // returns 0.
                            switch (t.Row.Section.RowDirection)
                            {
                                case RENREDOR.TubePro.Classes.Section.DirectionEnum.Horizontal:
                                case RENREDOR.TubePro.Classes.Section.DirectionEnum.ByDirection:
                                    defects = this.GetTubeDefects(t.RowIndex, t.TubeIndex);
                                    break;
                                case RENREDOR.TubePro.Classes.Section.DirectionEnum.Vertical:
                                    defects = this.GetTubeDefects(t.ColRowIndex, t.ColTubeIndex);
                                    break;
                                case RENREDOR.TubePro.Classes.Section.DirectionEnum.Assigned:
                                case RENREDOR.TubePro.Classes.Section.DirectionEnum.Grid:
                                    defects = this.GetTubeDefects(t.AssignedRowIndex, t.AssignedTubeIndex);
                                    break;
                            }

                            if (defects.Count > 0)
                            {
                                bool probedDefect = false;

                                foreach (System.Data.DataRow defect in defects)
                                {
                                    // Only the first row holding a CODE or Percent counts, so a
                                    // tube adds at most 1. Flags are set only when something was
                                    // counted, so a partner of a defect-free tube is still
                                    // examined.
                                    if (!string.IsNullOrEmpty(defect["CODE"].ToString()) || !string.IsNullOrEmpty(defect["Percent"].ToString()))
                                    {
                                        if (BendsToSelf)
                                        {
                                            t.Flag = 1;
                                            if (t.BendToTube != null)
                                            {
                                                t.BendToTube.Flag = 1;
                                            }
                                        }
                                        count++;
                                        break;
                                    }
                                }

                                // A second pass over the same rows. It adds at most 1 per tube to
                                // NumInspectedTubesWithDefects: for a row with a Percent, or for a
                                // row whose CODE is in the project's NDD list. It stops at the
                                // first row that qualifies.
                                probedDefect = false;
                                foreach (DataRow curDef in defects)
                                {
                                    if (!string.IsNullOrEmpty(curDef["Percent"].ToString()))
                                    {
                                        this.NumInspectedTubesWithDefects += 1;
                                        break;
                                    }
                                    foreach (string CurCode in NDDCodeList)
                                    {
                                        if (curDef["CODE"].ToString() == CurCode)
                                        {
                                            probedDefect = true;
                                            this.NumInspectedTubesWithDefects += 1;
                                            break;
                                        }
                                    }
                                    if (probedDefect)
                                    {
                                        break;
                                    }

                                }
                            }

                        }
                    }
                    return count;
                }
                catch
                {
                    // Any failure, including a null Section, yields 0.
                    // NumInspectedTubesWithDefects is left at whatever it had reached.
                    return 0;
                }
            }
        }
        /// <summary>
        /// Disposes the views, controls, streams and table, and drops the references to the
        /// section, project and view source. An exception part way through silently skips the
        /// remaining steps, but base.Dispose still runs.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                this._gvCurrent = null;
                foreach (GridView g in this.GridViews)
                {
                    g.Dispose();
                }
                this.RenderControl.Dispose();
                this.PageSetup.Dispose();
                this.ImportStructure.Dispose();
                this.msLayout.Dispose();
                this.Section = null;
                this._project = null;
                this.DataView.Dispose();
                this.dataStructure.Dispose();
                this.plink.Dispose();
                this.ViewSource = null;
                this._dataTable.Dispose();
            }
            catch
            {
            }
            base.Dispose();
        }

        /// <summary>
        /// Appends two views: "Editor" at index 0 and the "Default" report view at index 1. Calling
        /// it again appends two more, so GridView(name) calls it only when the list is empty. Only
        /// the report view gets an entry in GridViewProperties.
        /// </summary>
        public void InitGridViews()
        {
            try
            {
                GridViews.Add(new GridView());
                GridViews[0].Name = "Editor";
                GridViews[0].OptionsLayout.Columns.StoreLayout = true;
                GridViews[0].OptionsLayout.StoreAllOptions = true;
                GridViews[0].OptionsLayout.Columns.AddNewColumns = false;
                GridViews[0].OptionsLayout.Columns.RemoveOldColumns = true;
                GridViews[0].Appearance.HeaderPanel.Options.UseTextOptions = true;
                GridViews[0].Appearance.HeaderPanel.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
                GridViews[0].OptionsView.ColumnHeaderAutoHeight = DevExpress.Utils.DefaultBoolean.True;
                GridViews[0].OptionsView.ColumnAutoWidth = false;
                GridViews[0].Appearance.EvenRow.BackColor = Color.LightBlue;
                GridViews[0].OptionsView.EnableAppearanceEvenRow = true;
                try
                {
                    // The sort setup runs only once the view has columns. If the "Row" or "Tube"
                    // column is missing, the null reference is caught and the sort is left
                    // cleared.
                    GridViews[0].ClearSorting();
                    if (GridViews[0].Columns.Count > 0)
                    {
                        GridViews[0].Columns["Row"].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                        GridViews[0].Columns["Tube"].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                        GridViews[0].Columns["Row"].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                    }
                }
                catch
                {
                }

                GridViews.Add(new GridView());
                try
                {
                    // The stored user layout is loaded first; without one, the default layout
                    // shipped beside the program. The name, options and filter set after it
                    // override whatever the layout contained. A failure is written to a crash
                    // report file and setup goes on with defaults.
                    string layout = RegistryFunctions.GetValue("TubePro5TubeSection2:TubeInspectionReport56");
                    GridViews[1].RestoreLayoutFromXml(layout != "" ? layout : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TubeInspectionReport56.T5IRT"), DevExpress.Utils.OptionsLayoutBase.FullLayout);
                }
                catch (Exception ex)
                {
                    string reportPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "MELREMEX.T6\\DB_CrashReport" + Name + ".txt");
                    TubeProUI.Program.WriteErrorReport(ex, "", reportPath, false);
                }
                GridViews[1].Name = "Default";
                GridViews[1].OptionsLayout.Columns.StoreLayout = true;
                GridViews[1].OptionsLayout.StoreAllOptions = true;
                GridViews[1].OptionsLayout.Columns.AddNewColumns = false;
                GridViews[1].OptionsLayout.Columns.RemoveOldColumns = true;
                // Set after the layout restore so it replaces any stored filter; the view shows
                // only rows whose IsMaxDefect is 'Yes'.
                GridViews[1].ActiveFilterString = "[IsMaxDefect]='Yes'";
                GridViews[1].Appearance.HeaderPanel.Options.UseTextOptions = true;
                GridViews[1].Appearance.HeaderPanel.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
                GridViews[1].OptionsView.ColumnHeaderAutoHeight = DevExpress.Utils.DefaultBoolean.True;
                GridViews[1].CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(ReportGridView_CustomDrawCell);
                // Tag lets event handlers and other code get back from the view to its owning
                // DataSource.
                GridViews[1].Tag = this;
                try
                {
                    GridViews[1].ClearSorting();
                    GridViews[1].Columns["Row"].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                    GridViews[1].Columns["Tube"].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                    GridViews[1].Columns["Row"].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                }
                catch
                {
                }


                // Every source except the first section's first source copies that source's report
                // layout. This gives all sources the same report columns and options. The layout
                // overwrites Name and Tag, so both are put back after the restore.
                if (_project.Layout.Sections.Count > 0)
                {
                    try
                    {
                        if (this != _project.Layout.Sections[0].DataSources[0])
                        {
                            using (MemoryStream ms = new MemoryStream())
                            {
                                _project.Layout.Sections[0].DataSources[0].GridViews[1].SaveLayoutToStream(ms, DevExpress.Utils.OptionsLayoutBase.FullLayout);
                                ms.Flush();
                                ms.Seek(0, System.IO.SeekOrigin.Begin);
                                ms.Position = 0;
                                string name = GridViews[1].Name;
                                GridViews[1].RestoreLayoutFromStream(ms, DevExpress.Utils.OptionsLayoutBase.FullLayout);
                                GridViews[1].Name = name;
                                GridViews[1].Tag = this;
                            }
                        }
                    }
                    catch
                    {
                    }
                }


                // Only section-bound sources get the helper columns, and only when the restored
                // layout lacks them. They are added hidden, so they take part in data binding
                // without showing.
                if (Section != null)
                {
                    try
                    {

                        if (GridViews[1].Columns.ColumnByFieldName("U-Tube Row") == null)
                        {
                            GridColumn g = GridViews[1].Columns.Add();
                            g.FieldName = "U-Tube Row";
                            g.Caption = "Row";
                            g.Visible = false;
                        }

                        if (GridViews[1].Columns.ColumnByFieldName("Offset Y pos") == null)
                        {
                            GridColumn g = GridViews[1].Columns.Add();
                            g.FieldName = "Offset Y pos";
                            g.Caption = "Offset Y pos";
                            g.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False;
                            g.Visible = false;
                            g.VisibleIndex = -1;
                        }

                        if (GridViews[1].Columns.ColumnByFieldName("Row AA") == null)
                        {
                            GridColumn g = GridViews[1].Columns.Add();
                            g.FieldName = "Row AA";
                            g.Caption = "Row";
                            g.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False;
                            g.Visible = false;
                            g.VisibleIndex = -1;
                        }

                        if (GridViews[1].Columns.ColumnByFieldName("Tube AA") == null)
                        {
                            GridColumn g = GridViews[1].Columns.Add();
                            g.FieldName = "Tube AA";
                            g.Caption = "Row";
                            g.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False;
                            g.Visible = false;
                            g.VisibleIndex = -1;
                        }
                    }
                    catch
                    {
                    }
                }

                // Every column gets a white cell background. Every hidden column, whether added
                // above or taken from a layout, is kept out of print.
                foreach (GridColumn g in GridViews[1].Columns)
                {
                    g.AppearanceCell.BackColor = Color.White;
                    if (g.Visible == false)
                    {
                        g.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False;
                    }
                }

                // Registers the report view under its final name so that
                // GridViewProperty("Default") finds it.
                GUI.BaseProperties P = new GUI.BaseProperties(GUI.BaseProperties.InitType.Name);
                P.CustomProperty("Name", true).Value = GridViews[1].Name;
                GridViewProperties.Add(P);
            }
            catch
            {
            }

        }

        private void ReportGridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
        }
        /// <summary>
        /// The flag is turned off first so the getter recounts instead of returning the old cache.
        /// From then on, NumInspectedTubes returns this snapshot until the flag is cleared.
        /// </summary>
        internal void	CalculateNumberInspected()
        {
            ReturnCalculatedNumberInspected = false;
            _calculatedNumInspectedTubes = NumInspectedTubes;
            ReturnCalculatedNumberInspected = true;
        }

        /// <summary>
        /// Renames only the first entry that matches; later entries with the same name keep it.
        /// </summary>
        public void RenameGridViewProperties(string currentName, string newName)
        {
            foreach(GUI.BaseProperties p in GridViewProperties)
            {
                if(p.CustomProperty("Name", true).Value == currentName)
                {
                    p.CustomProperty("Name", true).Value = newName;
                    break;
                }
            }
        }

        /// <summary>
        /// Returns null both when no entry matches and when the lookup throws.
        /// </summary>
        public GUI.BaseProperties GridViewProperty(string name)
        {
            try
            {
                foreach (GUI.BaseProperties p in GridViewProperties)
                {
                    if (p.CustomProperty("Name", true).Value == name)
                    {
                        return p;
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Reserved and hidden: the property is stored with the source's properties.
        /// </summary>
        private GUI.CustomProperty addHiddenProperty(string name, GUI.CustomProperty.PropertyType type)
        {
            GUI.CustomProperty prop = BaseProperties.AddCustomProperty(name, type);
            prop.Reserved = true;
            prop.Hidden = true;
            return prop;
        }

        /// <summary>
        /// Owner is set first so that every property added below belongs to this source. The
        /// defaults give 1-unit margins and Letter paper, 8.5 by 11, with PaperKind stored as its
        /// integer value in text.
        /// </summary>
        private void initProperties()
        {
            BaseProperties.Owner = this;

            GUI.CustomProperty typeProp = BaseProperties.AddCustomProperty("TYPE", GUI.CustomProperty.PropertyType.Category);
            typeProp.Reserved = true;
            typeProp.Value = "Data Source";
            typeProp.Caption = typeProp.Value;

            BaseProperties.AddCustomProperty("Name", GUI.CustomProperty.PropertyType.Text).Reserved = true;
            BaseProperties.AddCustomProperty("Description", GUI.CustomProperty.PropertyType.Text).Reserved = true;
            BaseProperties.AddCustomProperty("Date", GUI.CustomProperty.PropertyType.Date).Reserved = true;

            addHiddenProperty("Lock in Project Properties", GUI.CustomProperty.PropertyType.YesNo).Value = "Yes";
            addHiddenProperty("DMS Table", GUI.CustomProperty.PropertyType.YesNo);
            addHiddenProperty("LAST_DMS_ID", GUI.CustomProperty.PropertyType.Number);
            addHiddenProperty("Protected by Admin?", GUI.CustomProperty.PropertyType.YesNo);
            addHiddenProperty("Shared", GUI.CustomProperty.PropertyType.YesNo);
            addHiddenProperty("ActiveFilterString", GUI.CustomProperty.PropertyType.Text);
            addHiddenProperty("Selection Column", GUI.CustomProperty.PropertyType.List);
            addHiddenProperty("ViewIndex", GUI.CustomProperty.PropertyType.Number);

            addHiddenProperty("Reporting Options", GUI.CustomProperty.PropertyType.Category);
            // The list values are separated by semicolons, giving two choices.
            addHiddenProperty("Report Type", GUI.CustomProperty.PropertyType.List).ListValues = "All Indications;Max Tube Indications (by Legend)";
            addHiddenProperty("Custom Report", GUI.CustomProperty.PropertyType.List).Value = "[None]";
            addHiddenProperty("Tile Format String", GUI.CustomProperty.PropertyType.Text);
            addHiddenProperty("Result Table (Max Indications)", GUI.CustomProperty.PropertyType.List);
            addHiddenProperty("Defect Location Column", GUI.CustomProperty.PropertyType.Text);
            addHiddenProperty("Defect Length Column", GUI.CustomProperty.PropertyType.Text);

            addHiddenProperty("Properties", GUI.CustomProperty.PropertyType.Category);
            addHiddenProperty("VisibleInList", GUI.CustomProperty.PropertyType.Boolean).Value = "Yes";
            addHiddenProperty("SELECTED RECORD", GUI.CustomProperty.PropertyType.List);
            addHiddenProperty("Template Filename", GUI.CustomProperty.PropertyType.Text);
            addHiddenProperty("Data Filename", GUI.CustomProperty.PropertyType.Text);
            addHiddenProperty("ViewSource Name", GUI.CustomProperty.PropertyType.Text);

            addHiddenProperty("Page Landscape", GUI.CustomProperty.PropertyType.Text).Value = "No";
            addHiddenProperty("mgl", GUI.CustomProperty.PropertyType.Number).Value = "1";
            addHiddenProperty("mgr", GUI.CustomProperty.PropertyType.Number).Value = "1";
            addHiddenProperty("mgt", GUI.CustomProperty.PropertyType.Number).Value = "1";
            addHiddenProperty("mgb", GUI.CustomProperty.PropertyType.Number).Value = "1";
            addHiddenProperty("PaperKind", GUI.CustomProperty.PropertyType.Number).Value = Convert.ToInt32(System.Drawing.Printing.PaperKind.Letter).ToString();
            addHiddenProperty("paperWidth", GUI.CustomProperty.PropertyType.Number).Value = "8.5";
            addHiddenProperty("paperHeight", GUI.CustomProperty.PropertyType.Number).Value = "11";
            // Stores the enum name, for example "Normal", as the property's text.
            addHiddenProperty("datasourceType", GUI.CustomProperty.PropertyType.Number).Value = DataSourceTypeConstants.Normal.ToString();

            GUI.CustomProperty showName = addHiddenProperty("Show Name in Report Header", GUI.CustomProperty.PropertyType.Boolean);
            showName.Value = "Yes";
            showName.Visible = false;
        }

        /// <summary>
        /// Every table change marks this source's report image stale and its data as changed.
        /// </summary>
        private void dataTable_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            ReportImageUpToDate = false;
            DataChanged = true;
        }

        /// <summary>
        /// New rows and changed rows also mark the ViewSource's report image stale. The DataChanged
        /// setter already passes the changed flag on in every case.
        /// </summary>
        private void dataTable_TableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            ReportImageUpToDate = false;
            DataChanged = true;
            if (ViewSource != null)
            {
                ViewSource.ReportImageUpToDate = false;
                ViewSource.DataChanged = true;
            }
        }

        private void dataTable_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            ReportImageUpToDate = false;
            DataChanged = true;
        }

        private void dataTable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            ReportImageUpToDate = false;
            DataChanged = true;
            if (ViewSource != null)
            {
                ViewSource.ReportImageUpToDate = false;
                ViewSource.DataChanged = true;
            }
        }

        /// <summary>
        /// The filter lives in a hidden property, so it is stored with the source's properties. It
        /// is separate from each grid view's own ActiveFilterString.
        /// </summary>
        public string ActiveFilterString
        {
            get
            {
                return this.BaseProperties.CustomProperty("ActiveFilterString", true).Value;
            }
            set
            {
                this.BaseProperties.CustomProperty("ActiveFilterString", true).Value = value;
            }
        }

        /// <summary>
        /// True when a formula column's text refers to another inspection as "Name!" and that
        /// inspection's data source has its raw dataChanged flag set. The check applies only when
        /// the layout has more than one inspection. It reads dataChanged rather than DataChanged,
        /// so two inspections that refer to each other don't recurse.
        /// </summary>
        private bool anotherInspectionReferenceWasChanged
        {
            get
            {
                try
                {
                    if (Section != null)
                    {
                        bool ret = false;
                        foreach (KeyValuePair<string, GUI.CustomProperty> pair in dataStructure.DataProperties.CustomProperties)
                        {
                            if (pair.Value.Type == GUI.CustomProperty.PropertyType.Formula && Section.Layout.Inspections.Count > 1)
                            {
                                foreach (TubeProUI.DataSources.Inspection i in Section.Layout.Inspections)
                                {
                                    if (pair.Value.Formula.Contains(i.InspectionName + "!") &&
                                        Section.DataSources[i.Index].dataChanged)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                        return ret;
                    }
                    return false;
                }
                catch
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// The raw flag, read and written without checking other inspections, the ViewSource or
        /// legends.
        /// </summary>
        public bool dataChanged
        {
            get
            {
                return _dataChanged;
            }
            set
            {
                _dataChanged = value;                
            }
        }
        /// <summary>
        /// Reads true when a referenced inspection changed, when this source's own flag is set, or
        /// when the ViewSource reports a change, including that source's own checks.
        /// </summary>
        public override bool DataChanged
        {
            get
            {
                if(anotherInspectionReferenceWasChanged)
                {
                    return true;
                }
                if (ViewSource != null)
                {
                    return _dataChanged || ViewSource.DataChanged;

                }
                return _dataChanged;
            }            
            // Setting true pushes true to the ViewSource, but setting false never clears it
            // because of the OR. For section-bound sources, every legend whose data source is
            // "[All Tubes In Project]" receives the same value, including false.
            set
            {                
                _dataChanged = value;
                if (ViewSource != null)
                {
                    ViewSource.DataChanged = _dataChanged || ViewSource.DataChanged;
                }
                if (Section != null)
                {
                    foreach (GUI.Legend l in _project.Legends)
                    {
                        if (l.BaseProperties.CustomProperty("Data Source", true).Value == "[All Tubes In Project]")
                        {
                            l.DataChanged = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Goes through the Editor view's columns and finds each column's property by its
        /// upper-cased field name. A visible column's position is copied to the property's Index
        /// and to the table column's ordinal; for example, a column at visible index 2 is moved to
        /// ordinal 2. A field with no property throws and silently ends the loop.
        /// </summary>
        public void SetPropertyColumnOrder()
        {
            try
            {
                foreach (GridColumn c in GridViews[0].Columns)
                {
                    GUI.CustomProperty p = dataStructure.DataProperties.CustomProperties[c.FieldName.ToUpper()];
                    if (c.VisibleIndex > -1)
                    {
                        p.Index = c.VisibleIndex;
                        dataTable.Columns[c.FieldName].SetOrdinal(c.VisibleIndex);
                    }
                    // Visibility comes back from the property, so a hidden or invisible property
                    // hides its column even after the user showed it.
                    c.Visible = p.Visible && !p.Hidden;
                }
            }
            catch
            {
            }
        }

        #region Grid view stuff - moved here 9/4/2008
        /// <summary>
        /// Looks up the view named by ActiveSubReport; null if there is none or the lookup fails.
        /// </summary>
        public GridView	GridView()
        {
            try
            {
                return GridView(ActiveSubReport);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Returns the first view with a matching name. Names are not kept unique, so a later view
        /// with the same name can't be reached this way.
        /// </summary>
        public GridView GridView(string name)
        {
            try
            {
                if (GridViews.Count == 0)
                {
                    InitGridViews();
                }

                foreach (GridView v in GridViews)
                {
                    if (v.Name == name)
                    {
                        return v;
                    }
                }

                return null;
            }
            catch
            {
                return null;
            }
        }
        

        /// <summary>
        /// Clears the active sub-report name, so later lookups through GridView() no longer resolve
        /// to the removed view. The view's cache entries and its property set are removed by name.
        /// </summary>
        public void RemoveGridView(GridView gv)
        {
            try
            {
                GridViews.Remove(gv);
                mActiveSubReport = null;
                if (mReportImageUpToDate.ContainsKey(gv.Name))
                {
                    mReportImageUpToDate.Remove(gv.Name);
                }
                if (mCurrentInMainReport.ContainsKey(gv.Name))
                {
                    mCurrentInMainReport.Remove(gv.Name);
                }
                GUI.BaseProperties getv = GridViewProperty(gv.Name);
                if (getv != null)
                {
                    GridViewProperties.Remove(getv);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// The generated name uses the count after adding. With "Editor" and "Default" present, the
        /// next view becomes "Tube Report#3".
        /// </summary>
        public GridView AddGridView()
        {
            return AddGridView(new GridView());
        }
        /// <summary>
        /// The caller's name replaces the generated one. GridViewProperties is not updated here.
        /// </summary>
        public GridView AddGridView(string name)
        {
            try
            {
                GridView g = AddGridView(new GridView());
                g.Name = name;
                return g;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Applies the same layout and header options as InitGridViews. It also sets the default
        /// max-defect filter and a name built from the new list count. On an exception, g is still
        /// returned and may already be in GridViews.
        /// </summary>
        public GridView AddGridView(GridView g)
        {
            try
            {
                GridViews.Add(g);

                g.OptionsLayout.Columns.StoreLayout = true;
                g.OptionsLayout.Columns.AddNewColumns = false;
                g.OptionsLayout.Columns.RemoveOldColumns = true;
                g.OptionsLayout.StoreAllOptions = true;
                g.Appearance.HeaderPanel.Options.UseTextOptions = true;
                g.Appearance.HeaderPanel.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
                g.OptionsView.ColumnHeaderAutoHeight = DevExpress.Utils.DefaultBoolean.True;
                g.Tag = this;
                g.Name = "Tube Report#" + GridViews.Count.ToString();
                g.ActiveFilterString = "[IsMaxDefect]='Yes'";

                GUI.BaseProperties prop = new GUI.BaseProperties(GUI.BaseProperties.InitType.Name);
                prop.CustomProperty("Name", true).Value = g.Name;

                return g;
            }
            catch
            {
                return g;
            }
        }


        #endregion
    }
}
