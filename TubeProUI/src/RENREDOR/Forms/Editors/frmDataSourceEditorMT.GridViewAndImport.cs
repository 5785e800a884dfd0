/*
 * Binds one data source at a time into the editor form and keeps it in step with the source's
 * data. It shows the source's grid view in the main grid and its current record in the vertical
 * grid vgrDS, and fills display text from each column's custom property. It also builds one tab
 * per listed data source, imports data from template files, database tables and Excel files, and
 * inserts or deletes columns. InitializeDataSources or InitDataSourceView tag each tab with its
 * source, and the DataSource setter later finds the tab by that tag and repoints grdData and
 * gridView1 at it. After any change to the columns, the grid is rebound in the same order: clear
 * the binding, clear the columns, restore the main view, rebind the table, then reapply column
 * formats. The _cancelEvents flag is raised while the code itself changes the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraVerticalGrid.Rows;
using System.Windows.Forms;
using UtilitiesCS;
using DevExpress.XtraVerticalGrid.Events;
using RENREDOR.Forms.DataSources;

using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System.ComponentModel.Design;

using RENREDOR.Classes.Objects;
using RENREDOR.Classes.Objects.StructureHandling;
using GUI;

namespace RENREDOR.Forms.Editors
{
    public partial class frmDataSourceEditorMT : DevExpress.XtraEditors.XtraForm
    {
        #region properties

        /// <summary>
        /// Swaps the editor over to another data source. grdData, gridView1 and vgrDS are reloaded
        /// from it, and _cancelEvents stays raised until the whole load has finished.
        /// </summary>
        public RENREDOR.Classes.Objects.DataSource DataSource
        {
            get { return _dataSource; }
            set
            {
                _cancelEvents = true;
                _dataSource = value;
                IO.LoadActiveScreen(_dataSource.BaseProperties, vgrDoc, 0, false);
                _dataSource.ActiveSubReport = "Editor";
                // From here on, grdData and gridView1 point at the new source's own control and
                // first grid view, so every handler in this form acts on the current source.
                grdData = _dataSource.RenderControl;

                gridView1 = _dataSource.GridViews[0];

                gridView1.OptionsView.ColumnAutoWidth = false;

                // vgrDS is created and its handlers are attached only on the first assignment.
                // Later assignments reuse the same control and only rebind it.
                if (vgrDS == null)
                {
                    vgrDS = new VGridControl();
                    vgrDS.CellValueChanged += new DevExpress.XtraVerticalGrid.Events.CellValueChangedEventHandler(vgrDS_CellValueChanged);
                    vgrDS.FocusedRowChanged += new DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventHandler(vgrDS_FocusedRowChanged);
                    vgrDS.DataSourceChanged += new EventHandler(vgrDS_dataSourceChanged);
                    vgrDS.ShowingEditor += new CancelEventHandler(vgrMain_ShowingEditor);
                    vgrDS.CustomRecordCellEditForEditing += new DevExpress.XtraVerticalGrid.Events.GetCustomRowCellEditEventHandler(vgrDS_CustomRecordCellEditForEditing);


                    vgrDS.Parent = this.xtRow;
                    vgrDS.Dock = DockStyle.Fill;
                    vgrDS.LayoutStyle = DevExpress.XtraVerticalGrid.LayoutViewStyle.SingleRecordView;
                    vgrDS.CustomDrawRowValueCell += new DevExpress.XtraVerticalGrid.Events.CustomDrawRowValueCellEventHandler(vgrMain_CustomDrawRowValueCell);
                    vgrDS.Enter += new EventHandler(vgrDS_Enter);

                }

                // Both checkboxes read the same "Page Landscape" property. "Yes" checks landscape
                // and "No" checks portrait; any other value leaves both unchecked.
                chkPageLandscape.Checked = _dataSource.BaseProperties.CustomProperty("Page Landscape", true).Value == "Yes";
                chkPagePortait.Checked = _dataSource.BaseProperties.CustomProperty("Page Landscape", true).Value == "No";


                vgrDS.BeginUpdate();

                // The old rows are cleared and the binding is reset to null before the new table
                // is bound. This way updateDSRowCaptions walks rows built for this source's
                // columns and not ones left over from the last source.
                vgrDS.Rows.Clear();
                vgrDS.DataSource = null;
                vgrDS.DataSource = _dataSource.dataTable;
                vgrDS.OptionsView.AutoScaleBands = true;

                updateDSRowCaptions();

                vgrDS.EndUpdate();

                loadColList();

                // Only the first 20 columns, or fewer if there are fewer, get a MinWidth. Each
                // gets the smaller of its best-fit width and GridMinHeight. With a GridMinHeight
                // of 60, a best width of 150 gives 60 and a best width of 40 gives 40.
                for (int i = 0; i < Math.Min(gridView1.Columns.Count, 20); i++)
                {
                    int pixelWidth = gridView1.Columns[i].GetBestWidth();
                    gridView1.Columns[i].MinWidth = pixelWidth > GridMinHeight ? GridMinHeight : pixelWidth;
                }
                this.Text = "Data Source Editor - " + _dataSource.Name;

                // InitializedEvents is kept on the data source, not the form. Each source's grid
                // view gets its handlers and footer/multiselect options once, however often the
                // source is assigned again.
                if (!_dataSource.InitializedEvents)
                {
                    gridView1.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(gridView1_CellValueChanged);
                    gridView1.CustomDrawCell += new RowCellCustomDrawEventHandler(gridView1_CustomDrawCell);
                    gridView1.ColumnPositionChanged += new EventHandler(gridView1_ColumnPositionChanged);
                    gridView1.CustomRowCellEditForEditing += new CustomRowCellEditEventHandler(gridView1_CustomRowCellEditForEditing);
                    gridView1.DoubleClick += new EventHandler(gridView1_DoubleClick);
                    gridView1.FocusedColumnChanged += new FocusedColumnChangedEventHandler(gridView1_FocusedColumnChanged);
                    gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(gridView1_FocusedRowChanged);
                    gridView1.KeyDown += new KeyEventHandler(gridView1_KeyDown);
                    gridView1.KeyUp += new KeyEventHandler(gridView1_KeyUp);
                    gridView1.RowUpdated += new RowObjectEventHandler(gridView1_RowUpdated);
                    gridView1.ColumnChanged += new EventHandler(gridView1_ColumnChanged);
                    gridView1.ColumnFilterChanged += new EventHandler(gridView1_ColumnFilterChanged);
                    gridView1.CustomColumnSort += new CustomColumnSortEventHandler(gridView1_CustomColumnSort);
                    gridView1.CustomDrawColumnHeader += new ColumnHeaderCustomDrawEventHandler(gridView1_CustomDrawColumnHeader);
                    gridView1.MouseDown += new MouseEventHandler(gridView1_MouseDown);
                    gridView1.FilterEditorCreated += new FilterControlEventHandler(gridView1_FilterEditorCreated);
                    gridView1.ShowingEditor += new CancelEventHandler(gridView1_ShowingEditor);
                    gridView1.OptionsView.ShowFooter = true;
                    gridView1.OptionsSelection.MultiSelect = true;
                    btnAddSummaryItem.Down = true;

                    _dataSource.InitializedEvents = true;
                }


                // Selects the tab whose Tag is this very source object; the Tag was set when the
                // tab was built. If no tab matches, the current tab stays selected.
                foreach (TabPage tp in tbMain.TabPages)
                {
                    if (tp.Tag != _dataSource)
                        continue;
                    tbMain.SelectedTab = tp;
                    break;
                }

                // The column selection is reset to just the focused column of the newly loaded
                // view.
                selColumns = new List<GridColumn>();
                selColumns.Add(gridView1.FocusedColumn);

                // The hidden-column tags are set before and restored after LoadColumnFormat. This
                // file uses the same three-call order after every rebind of a view.
                _dataSource.SetHiddenColumnTags(this.gridView1);
                _dataSource.LoadColumnFormat(this.gridView1);
                _dataSource.RestoreHiddenColumnTags(this.gridView1);

                _cancelEvents = false;

            }
        }


        /// <summary>
        /// Builds a cell's display text from the custom property of its column. Properties are
        /// looked up by the upper-cased field name. For a Number, a "%" or "$" format does not run
        /// the format string: zero shows as blank, and any other value shows its raw text with the
        /// sign added, so 12.5 shows as "12.5%". Date, DateTime and Time fall back to the standard
        /// "d", "g" and "t" patterns when the format is empty. A null NumberFormat, or any
        /// exception such as a missing property or a non-numeric value, leaves the grid's default
        /// text.
        /// </summary>
        private void gridView1_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            try
            {
                CustomProperty cp = DataSource.dataStructure.DataProperties.CustomProperties[e.Column.FieldName.ToUpper()];

                if (cp.NumberFormat != null)
                {
                    switch (cp.Type)
                    {
                        case CustomProperty.PropertyType.Number:
                            if (cp.NumberFormat.EndsWith("%"))
                            {
                                if (Convert.ToDecimal(e.Value) == 0)
                                    e.DisplayText = "";
                                else
                                    e.DisplayText = e.Value + "%";
                            }
                            else if (cp.NumberFormat.StartsWith("$"))
                            {
                                if (Convert.ToDecimal(e.Value) == 0)
                                    e.DisplayText = "";
                                else
                                    e.DisplayText = "$" + e.Value;
                            }
                            else if (cp.NumberFormat != "")
                            {
                                // The custom format goes into a composite format string. A format
                                // of "N2" on 1234.5 gives "1,234.50" under a US-English culture,
                                // since the current culture is used.
                                e.DisplayText = String.Format("{0:" + cp.NumberFormat + "}", e.Value);
                            }
                            break;
                        case CustomProperty.PropertyType.Date:
                            if (cp.NumberFormat == "")
                                e.DisplayText = String.Format("{0:d}", e.Value);
                            else
                                e.DisplayText = String.Format("{0:" + cp.NumberFormat + "}", e.Value);
                            break;
                        case CustomProperty.PropertyType.DateTime:
                            if (cp.NumberFormat == "")
                                e.DisplayText = String.Format("{0:g}", e.Value);
                            else
                                e.DisplayText = String.Format("{0:" + cp.NumberFormat + "}", e.Value);
                            break;
                        case CustomProperty.PropertyType.Time:
                            if (cp.NumberFormat == "")
                                e.DisplayText = String.Format("{0:t}", e.Value);
                            else
                                e.DisplayText = String.Format("{0:" + cp.NumberFormat + "}", e.Value);
                            break;
                    }
                }
            }
            catch { }

        }

        /// <summary>
        /// In the record grid, a row whose Tag is a BoundDataSourceSelector property gets the
        /// placeholder value "[Data Source]" for editing. A row whose Tag is not a CustomProperty
        /// throws on the cast, the catch swallows it, and the row is left alone.
        /// </summary>
        private void vgrDS_CustomRecordCellEditForEditing(object sender, DevExpress.XtraVerticalGrid.Events.GetCustomRowCellEditEventArgs e)
        {
            try
            {
                if (((GUI.CustomProperty)e.Row.Tag).Type == GUI.CustomProperty.PropertyType.BoundDataSourceSelector)
                {
                    e.Row.Properties.Value = "[Data Source]";
                }
            }
            catch { }
        }

        /// <summary>
        /// Copies each vgrDS row's caption from the caption of the matching table column. A row is
        /// shown only when its property is Visible and not Hidden. The try wraps the whole loop, so
        /// the first row whose field or property is missing ends the pass for all rows after it.
        /// </summary>
        private void updateDSRowCaptions()
        {
            try
            {
                foreach (EditorRow er in vgrDS.Rows)
                {
                    er.Properties.Caption = DataSource.dataTable.Columns[er.Properties.FieldName].Caption;
                    CustomProperty cp = DataSource.dataStructure.DataProperties.CustomProperties[er.Properties.FieldName.ToUpper()];
                    er.Visible = cp.Visible && !cp.Hidden;
                }
            }
            catch { }
        }




        /// <summary>
        /// Looks up the custom property of the focused column and stores it in activeCustomProperty
        /// whether or not editing goes ahead. Editing is cancelled for ReadOnly columns.
        /// BoundDataSourceSelector columns still open their editor even when they are ReadOnly.
        /// </summary>
        private void gridView1_ShowingEditor(object sender, CancelEventArgs e)
        {
            try
            {
                activeCustomProperty = DataSource.dataStructure.DataProperties.CustomProperty(gridView1.FocusedColumn.FieldName, true);

                if (activeCustomProperty.BoundType == CustomProperty.BoundTypeConstants.ReadOnly && activeCustomProperty.Type != GUI.CustomProperty.PropertyType.BoundDataSourceSelector)
                {
                    e.Cancel = true;
                    return;
                }
            }
            catch { }
        }

        /// <summary>
        /// Opening the filter editor counts as a change. The source is flagged as changed and its
        /// report image as out of date, the same pair of flags the DataTable handlers below set.
        /// </summary>
        private void gridView1_FilterEditorCreated(object sender, FilterControlEventArgs e)
        {
            _dataSource.ReportImageUpToDate = false;
            _dataSource.DataChanged = true;
        }
      
        /// <summary>
        /// Remembers the focused record-grid row when the control gets focus. If the focused row is
        /// not an EditorRow, the cast fails and pr_currentRow keeps its earlier value.
        /// </summary>
        private void vgrDS_Enter(object sender, EventArgs e)
        {
            try
            {
                pr_currentRow = (EditorRow)vgrDS.FocusedRow;
            }
            catch { }
        }

        private void vgrDS_dataSourceChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// A click on a column header also focuses that column. InsertDataColumn, DeleteDataColumn
        /// and the ShowingEditor check all read FocusedColumn.
        /// </summary>
        void gridView1_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                GridHitInfo hit = gridView1.CalcHitInfo(e.Location);
                if (hit.HitTest == GridHitTest.Column)
                {
                    gridView1.FocusedColumn = hit.Column;
                }
            }
            catch { }
        }

        private void gridView1_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
        {
           
        }

        private void gridView1_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
           
        }

        private void gridView1_ColumnFilterChanged(object sender, EventArgs e)
        {
            
        }

        private void gridView1_ColumnChanged(object sender, EventArgs e)
        {
           
        }
     

        /// <summary>
        /// Overrides a cell's drawn text. Selector columns always read "[Data Source]". For other
        /// columns, each format evaluator with SetText runs the grid format condition of the same
        /// name against this row. Every match overwrites e.DisplayText, so the last matching
        /// evaluator in the list wins.
        /// </summary>
        private void gridView1_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            try
            {
                CustomProperty cp = DataSource.dataStructure.DataProperties.CustomProperties[e.Column.FieldName.ToUpper()];

                if (cp.Type == GUI.CustomProperty.PropertyType.BoundDataSourceSelector)
                {
                    e.DisplayText = "[Data Source]";
                }
                else if (cp.FormatEvaluators != null && cp.FormatEvaluators.Count > 0)
                {
                    foreach (FormatEvaluator fe in cp.FormatEvaluators)
                    {
                        if (fe.SetText && gridView1.FormatConditions[fe.Name].CheckValue(e.Column, null, e.RowHandle))
                        {
                            e.DisplayText = fe.SetToText;
                        }
                    }
                }
            }
            catch { }
           
        }

        /// <summary>
        /// Each of these four DataTable handlers sets the same two flags. Any column edit, row
        /// change, new row or deleted row marks the source as changed and its report image as out
        /// of date.
        /// </summary>
        private void dataTable_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            _dataSource.ReportImageUpToDate = false;
            _dataSource.DataChanged = true;
        }
        private void dataTable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            _dataSource.ReportImageUpToDate = false;
            _dataSource.DataChanged = true;

        }
        private void dataTable_TableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            _dataSource.ReportImageUpToDate = false;
            _dataSource.DataChanged = true;

        }
        private void dataTable_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            _dataSource.ReportImageUpToDate = false;
            _dataSource.DataChanged = true;
        }


        /// <summary>
        /// Gives one data source a new GridControl, showing the source's table through the source's
        /// grid view. It is placed in a new tab named after the source. The tab's Tag holds the
        /// source, which is how the DataSource setter later finds this tab.
        /// </summary>
        public void InitDataSourceView(RENREDOR.Classes.Objects.DataSource ds)
        {
            try
            {
                ds.RenderControl = new DevExpress.XtraGrid.GridControl();
                TabPage t = new TabPage(ds.Name);
                tbMain.TabPages.Add(t);
                t.Controls.Add(ds.RenderControl);
                t.Tag = ds;

                ds.ActiveSubReport = "Editor";
                ds.RenderControl.Dock = DockStyle.Fill;
                ds.RenderControl.DataSource = ds.dataTable;
                ds.RenderControl.MainView = ds.GridView();

                ds.SetHiddenColumnTags(this.gridView1);
                ds.LoadColumnFormat(this.gridView1);
                ds.RestoreHiddenColumnTags(this.gridView1);

            }
            catch { }

        }
        /// <summary>
        /// Rebuilds every tab and the list from the project, in view-index order. Only sources
        /// whose "VisibleInList" is "Yes" get a tab, and their ViewIndex is renumbered 0, 1, 2 in
        /// that order. For sources A (Yes), B (No) and C (Yes), A gets 0, C gets 1, and B keeps its
        /// old index. Every source goes into lstDS, checked when it is visible.
        /// </summary>
        public void InitializeDataSources(TubeProUI.Project project)
        {
            try
            {
                tbMain.TabPages.Clear();
                this.lstDS.Items.Clear();

                int counter = 0;
                List<RENREDOR.Classes.Objects.DataSource> dataSetList = new List<RENREDOR.Classes.Objects.DataSource>();

                foreach (RENREDOR.Classes.Objects.DataSource ds in project.DataSourcesSortedByViewIndex)
                {
                    if (ds.BaseProperties.CustomProperty("VisibleInList", true).Value == "Yes")
                    {
                        // Each visible source's grid stays in BeginUpdate until the second loop
                        // below. There all of them get EndUpdate after every tab has been built.
                        ds.RenderControl.BeginUpdate();
                        dataSetList.Add(ds);
                        TabPage t = new TabPage(ds.Name);
                        tbMain.TabPages.Add(t);
                        ds.ActiveSubReport = "Editor";
                        t.Controls.Add(ds.RenderControl);
                        ds.RenderControl.Dock = DockStyle.Fill;
                        ds.RenderControl.DataSource = ds.dataTable;
                        ds.RenderControl.MainView = ds.GridView();

                        ds.SetHiddenColumnTags(this.gridView1);
                        ds.LoadColumnFormat(this.gridView1);
                        ds.RestoreHiddenColumnTags(this.gridView1);

                        t.Tag = ds;

                        ds.ViewIndex = counter;
                        counter++;
                    }
                    this.lstDS.Items.Add(ds, ds.Name, ds.BaseProperties.CustomProperty("VisibleInList", true).Value == "Yes" ? CheckState.Checked : CheckState.Unchecked, true);

                }
                foreach (RENREDOR.Classes.Objects.DataSource ds in dataSetList)
                {
                    ds.RenderControl.EndUpdate();
                }
            }
            catch { }

        }


        private void btnDataSourceImportAddFile_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The same handler serves both import modes. Append is chosen only when the
                // clicked item is btnDataSourceImportAddFile; any other item that raises it means
                // Replace.
                bool addAppendRows = e.Item == btnDataSourceImportAddFile;
                TemplateRegistry tr = new TemplateRegistry();
                List<TemplateRegistry.RegTemplateEntry> templateEntries = new List<TemplateRegistry.RegTemplateEntry>();
                string filterString = "";

                if (DataSource.DataSourceType != RENREDOR.Classes.Objects.DataSource.DataSourceTypeConstants.Outside)
                {
                    // Builds one dialog filter pair per ImportStructure template, joined by "|".
                    // Templates "CSV"/"csv" and "Text"/"txt" give "CSV (*.csv)|*.csv|Text
                    // (*.txt)|*.txt", in the order the registry lists them.
                    templateEntries = tr.ListAllTemplates(TemplateRegistry.TemplateTypes.ImportStructure);
                    cdlOpen.Filter = "";

                    for (int i = 0; i < templateEntries.Count; i++)
                    {
                        filterString += templateEntries[i].Name + " (*." + templateEntries[i].FileExt + ")|*." + templateEntries[i].FileExt;
                        if (i < templateEntries.Count - 1)
                        {
                            filterString += "|";
                        }
                    }
                }
                else
                {
                    filterString = "(*.*)|*.*";
                }

                cdlOpen.Filter = filterString;

                if (addAppendRows)
                {
                    cdlOpen.Title = "Import Data - Add & Append";
                }
                else
                {
                    cdlOpen.Title = "Import Data - Replace Existing";
                }

                if (cdlOpen.ShowDialog() == DialogResult.OK)
                {
                    // Column visibility is saved by position before the reload and put back by
                    // position after it. This relies on the rebound view having no more columns
                    // than before, in the same order.
                    List<bool> visibleColumns = new List<bool>();
                    foreach (GridColumn gc in gridView1.Columns)
                    {
                        visibleColumns.Add(gc.Visible);
                    }
                    

                    // The file dialog's FilterIndex is 1-based and each filter entry was built
                    // from templateEntries in the same order, so FilterIndex - 1 picks the
                    // template matching the chosen file type. For Outside sources, which read no
                    // file, templateEntries stays empty, so this indexing throws and the catch
                    // below ends the import and tells the user.
                    ImportStructure bt = new ImportStructure(templateEntries[cdlOpen.FilterIndex - 1].Filename);

                    bt.BaseProperties.CustomProperty("Data Filename", true).Value = cdlOpen.FileName;

                    DataSource.ImportAndMergeDataFile(bt, addAppendRows ? RENREDOR.Classes.Objects.DataSource.DataImportActionEnum.Append : RENREDOR.Classes.Objects.DataSource.DataImportActionEnum.Replace);

                    // The binding is dropped and the columns cleared before the table is bound
                    // again, so the view builds its columns from the table's schema after the
                    // import.
                    grdData.DataSource = null;
                    gridView1.Columns.Clear();
                    grdData.MainView = gridView1;
                    grdData.DataSource = DataSource.dataTable;
                    DataSource.LoadColumnFormat(gridView1);

                    int counter = 0;
                    // _cancelEvents is raised while the saved visibility is reapplied, so these
                    // programmatic changes can be told apart from the user's.
                    _cancelEvents = true;
                    foreach (GridColumn gc in gridView1.Columns)
                    {
                        gc.Visible = visibleColumns[counter];
                        counter++;
                    }

                    _cancelEvents = false;
                }
            }
            catch (Exception ex)
            {
                _cancelEvents = false;
                System.Windows.Forms.MessageBox.Show("The data could not be imported: " + ex.Message, "Import Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        private void btnDataSourceImportAddTable_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Append is chosen only when the clicked item is btnDataSourceImportAddTable; any
                // other item raising this handler replaces the data.
                bool addAppendRows = e.Item == btnDataSourceImportAddTable;
                frmDatabaseTableImport tableImportForm = new frmDatabaseTableImport();
                tableImportForm.InitStructure(DataSource);
                if (tableImportForm.ShowDialog() == DialogResult.OK)
                {
                    List<bool> visibleColumns = new List<bool>();
                    foreach (GridColumn gc in gridView1.Columns)
                    {
                        visibleColumns.Add(gc.Visible);
                    }

                    ImportStructureHandling importStructureHandling = new ImportStructureHandling();
                    // The connection string, table name, select string and alias columns all come
                    // from the import dialog after it returns OK.
                    DataSource.ImportAndMergeDataTable(tableImportForm.ConnectionString,tableImportForm.tableName, tableImportForm.selectString, addAppendRows ? RENREDOR.Classes.Objects.DataSource.DataImportActionEnum.Append : RENREDOR.Classes.Objects.DataSource.DataImportActionEnum.Replace, tableImportForm.aliasColumns, null);

                    grdData.DataSource = null;
                    gridView1.Columns.Clear();
                    grdData.MainView = gridView1;
                    grdData.DataSource = DataSource.dataTable;

                    // Unlike the file import paths, the table import wraps LoadColumnFormat with
                    // the hidden-tag calls, the same way the DataSource setter does.
                    DataSource.SetHiddenColumnTags(this.gridView1);
                    DataSource.LoadColumnFormat(this.gridView1);
                    DataSource.RestoreHiddenColumnTags(this.gridView1);

                    int counter = 0;
                    _cancelEvents = true;
                    foreach (GridColumn gc in gridView1.Columns)
                    {
                        gc.Visible = visibleColumns[counter];
                        counter++;
                    }

                    _cancelEvents = false;
                }
            }
            catch
            {
                // A failure here only lowers _cancelEvents. The user sees no message, unlike the
                // template-file import.
                _cancelEvents = false;
            }
        }
        private void btnDataSourceImportAddXLS_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                bool addAppendRows = e.Item == btnDataSourceImportAddXLS;
                Classes.Objects.StructureHandling.TemplateRegistry templateRegistry = new TemplateRegistry();

                // The filter takes any extension starting with XL, plus CSV.
                cdlOpen.Filter = "Excel Files (*.XL*;*.CSV)|*.XL*;*.CSV";
                cdlOpen.Title = "Import Excel File";

                if (cdlOpen.ShowDialog() == DialogResult.OK)
                {
                    List<bool> visibleColumns = new List<bool>();
                    foreach (GridColumn gc in gridView1.Columns)
                    {
                        visibleColumns.Add(gc.Visible);
                    }

                    // A second dialog takes the heading and data ranges from the chosen file. The
                    // import runs only if that dialog returns OK and CreateImportStructure gives
                    // back a structure that is not null.
                    frmImportXLSDS importDialog = new frmImportXLSDS(cdlOpen.FileName);

                    if (importDialog.ShowDialog() == DialogResult.OK)
                    {
                        XLSImportHandling importStructureHandling = new XLSImportHandling();
                        RENREDOR.Classes.Objects.ImportStructure importStructure = importStructureHandling.CreateImportStructure(importDialog.FileName, importDialog.HeadingRange, importDialog.DataRange, Path.GetFileNameWithoutExtension(importDialog.FileName), cdlOpen.FileName);

                        if (importStructure != null)
                        {
                            importStructure.BaseProperties.CustomProperty("Data Filename", true).Value = cdlOpen.FileName;
                            DataSource.ImportAndMergeDataFile(importStructure, addAppendRows ? RENREDOR.Classes.Objects.DataSource.DataImportActionEnum.Append : RENREDOR.Classes.Objects.DataSource.DataImportActionEnum.Replace);

                            grdData.DataSource = null;
                            gridView1.Columns.Clear();
                            grdData.MainView = gridView1;
                            grdData.DataSource = DataSource.dataTable;
                            DataSource.LoadColumnFormat(gridView1);

                            int counter = 0;
                            _cancelEvents = true;
                            foreach (GridColumn gc in gridView1.Columns)
                            {
                                gc.Visible = visibleColumns[counter];
                                counter++;
                            }

                            _cancelEvents = false;
                        }
                    }
                }
                // Sets this form's own DialogResult to None, which keeps the editor open when it
                // is shown modally.
                DialogResult = DialogResult.None;

            }
            catch
            {
                _cancelEvents = false;
            }
        }

        private void btnDataSourceColumnInsert_ItemClick(object sender, ItemClickEventArgs e)
        {
            InsertDataColumn();
        }

        /// <summary>
        /// Adds a column through the custom-property dialog, right after the focused column. If the
        /// focused column's visible index is 2, the new column goes to index 3. With no focused
        /// column, the null access is caught and nothing is added.
        /// </summary>
        private void InsertDataColumn()
        {
            try
            {
                int columnIndex = gridView1.FocusedColumn.VisibleIndex + 1;

                frmCustomProperty cp = new frmCustomProperty();
                cp.DataSource = DataSource;
                cp.PropertyType = CustomProperty.PropertyType.Text;
                cp.DialogCaption = "Add Column";
                cp.CustomProperty = new CustomProperty();
                // The dialog starts as a new Text property, and its field list is filled from the
                // source's current columns.
                cp.LimitDataTypeChange(false, CustomProperty.PropertyType.None, true, null);
               
                cp.LoadFieldList(DataSource.GetColumnList());

                if (cp.ShowDialog() == DialogResult.OK)
                {
                    // InsertColumn returns null when nothing is inserted, and then the grid is
                    // left as it is.
                    CustomProperty customProperty = DataSource.InsertColumn(cp.CustomProperty, columnIndex, true);

                    if (customProperty != null)
                    {
                        // An Image column can bring a companion Text column named after it with a
                        // "Filename" suffix, inserted at the same index.
                        if (customProperty.Type == CustomProperty.PropertyType.Image && cp.PropertyAddFileName)
                        {
                            DataSource.InsertColumn(customProperty.Name + "Filename", columnIndex, CustomProperty.PropertyType.Text);
                        }

                        // Calculate runs before the rebind, so the new column's values are in the
                        // table when the view builds its columns.
                        DataSource.Calculate();

                        grdData.DataSource = null;
                        gridView1.Columns.Clear();
                        grdData.MainView = gridView1;
                        grdData.DataSource = DataSource.dataTable;
                        DataSource.SetHiddenColumnTags(this.gridView1);
                        DataSource.LoadColumnFormat(this.gridView1);
                        DataSource.RestoreHiddenColumnTags(this.gridView1);

                        // gridView1.Columns[columnIndex] is read by collection index, while
                        // columnIndex came from a visible index.
                        gridView1.FocusedColumn = gridView1.Columns[columnIndex];

                        _cancelEvents = true;

                        // Each column's visibility is reset from its property, Visible and not
                        // Hidden, the same rule updateDSRowCaptions uses for the record rows.
                        foreach (DevExpress.XtraGrid.Columns.GridColumn gc in gridView1.Columns)
                        {
                            CustomProperty cp1 = DataSource.dataStructure.DataProperties.CustomProperties[gc.FieldName.ToUpper()];
                            gc.Visible = cp1.Visible && !cp1.Hidden;
                        }

                        _cancelEvents = false;

                        // The column list and the record-grid captions are refreshed so that both
                        // include the new column.
                        loadColList();

                        updateDSRowCaptions();

                    }
                }
                else
                {
                    DialogResult = DialogResult.None;
                }

            }
            catch
            {
            }
            finally
            {
                // The finally lowers _cancelEvents on every path, including a cancelled dialog and
                // a swallowed exception.
                _cancelEvents = false;
            }
        }

        private void btnDataSourceColumnDelete_ItemClick(object sender, ItemClickEventArgs e)
        {

            DeleteDataColumn();
        }

        /// <summary>
        /// Deletes the focused column after a Yes/No confirmation that names its field. The grid is
        /// then rebound in the usual order, and SetActiveDSRecord is called with the source. With
        /// no focused column, the exception is caught and nothing is deleted.
        /// </summary>
        private void DeleteDataColumn()
        {
            try
            {
                if (MessageBox.Show("Are you sure you want to delete the column [" + gridView1.FocusedColumn.FieldName + "]?", "Delete Column?", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    DataSource.DeleteColumn(gridView1.FocusedColumn.FieldName);
                    grdData.DataSource = null;
                    gridView1.Columns.Clear();
                    grdData.MainView = gridView1;
                    grdData.DataSource = DataSource.dataTable;
                    DataSource.SetHiddenColumnTags(this.gridView1);
                    DataSource.LoadColumnFormat(this.gridView1);
                    DataSource.RestoreHiddenColumnTags(this.gridView1);
                    SetActiveDSRecord(DataSource);
                }
            }
            catch
            { }
        }


        private void btnDataSourceCondFormat_ItemClick(object sender, ItemClickEventArgs e)
        {
            // EditDataColumn gets true only when the clicked item is btnDataSourceCondFormat.
            EditDataColumn(e.Item == btnDataSourceCondFormat);
        }
    }
    #endregion    
}
