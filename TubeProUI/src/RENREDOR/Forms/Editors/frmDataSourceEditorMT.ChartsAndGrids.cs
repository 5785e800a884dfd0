/*
 * Lets the user build and edit project charts from the data source editor's grid, and keeps the
 * three property grids (vgrDS, vgrDoc, vgrMain) in step with grid edits and bound-record picks.
 * Focus changes in gridView1 fill selColumns; the flags ctrlDown and shiftDown, set by the key
 * handlers, decide whether each change extends that list or starts a new one. Clicks in the
 * gcCharts gallery set selectedChart, which the edit, delete and add-series commands then act on.
 * The new-chart commands take their columns from selColumns and ActiveColumnName(), go through
 * ChartSetup, render with CRT_ReportGenerator and rebuild the gallery through updateChartList. The
 * row-click handlers write record indexes into a CustomProperty taken from activeCustomProperty or
 * pr_currentRow.Tag, then reload bound fields and recalculate.
 */
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars.Ribbon.Gallery;
using DevExpress.XtraSpellChecker;
using RENREDOR.Classes.Objects;
using GUI;
using GUI.Elements;
using RENREDOR.Classes.Reporting;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TubeProUI;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;
using DevExpress.XtraSpreadsheet;
using DevExpress.XtraRichEdit;
using DevExpress.XtraEditors.Repository;

namespace RENREDOR.Forms.Editors
{
    public partial class frmDataSourceEditorMT : DevExpress.XtraEditors.XtraForm
    {

        #region Methods

        /// <summary>
        /// Rebuilds the chart gallery from Globals.Project.Charts. It creates one group and one
        /// item per chart, and each item shows the chart's name and a thumbnail of its first page
        /// image. An exception from any step ends the rebuild silently, keeping only the items
        /// added so far.
        /// </summary>
        private void updateChartList()
        {
            try
            {

                // Chart
                gcCharts.Gallery.ShowItemText = true;
                // Items are laid out as a 32x32 image on the left with the caption beside it; the
                // thumbnail size passed below matches this ImageSize.
                gcCharts.Gallery.ItemAutoSizeMode = DevExpress.XtraBars.Ribbon.Gallery.GalleryItemAutoSizeMode.Default;
                gcCharts.Gallery.ImageSize = new Size(32, 32);
                gcCharts.Gallery.ItemImageLayout = ImageLayoutMode.MiddleLeft;
                gcCharts.Gallery.ItemImageLocation = DevExpress.Utils.Locations.Left;
                gcCharts.Gallery.ShowScrollBar = DevExpress.XtraBars.Ribbon.Gallery.ShowScrollBar.Hide;

                // Clearing first lets every caller re-run this method after charts change without
                // stacking duplicate groups.
                gcCharts.Gallery.Groups.Clear();
                DevExpress.XtraBars.Ribbon.GalleryItemGroup g2 = new DevExpress.XtraBars.Ribbon.GalleryItemGroup();
                gcCharts.Gallery.Groups.Add(g2);
                g2.Caption = "Available Charts";
                foreach (Chart c in Globals.Project.Charts)
                {
                    DevExpress.XtraBars.Ribbon.GalleryItem gi = new DevExpress.XtraBars.Ribbon.GalleryItem();
                    gi.Image = c.PageImages[0].Thumbnail(32);
                    gi.Caption = c.Name;
                    // The Tag carries the Chart object itself, so the click handlers can get the
                    // chart back from a hit-tested item.
                    gi.Tag = c;
                    g2.Items.Add(gi);
                }

            }
            catch
            {

            }

        }

        /// <summary>
        /// On load, caches the project, fills the macro field tree, and loads the base properties
        /// into the two vertical grids. vgrDoc is loaded only when a data source is attached;
        /// vgrMain always gets the project's properties. The gallery is filled last.
        /// </summary>
        private void frmDataSourceEditor_Load(object sender, EventArgs e)
        {
            _project = Globals.Project;
            IO.pr_loadTreeNodesMacros(tvFields);

            if (_dataSource != null) IO.LoadActiveScreen(_dataSource.BaseProperties, vgrDoc, 0, false);
            IO.LoadActiveScreen(Globals.Project.BaseProperties, vgrMain, 0, false);

            updateChartList();
        }
        #endregion

        /// <summary>
        /// Double-click selects the gallery item under the cursor and opens its editor at once. A
        /// Chart tag goes to editChart; any other tag is cast to Legend and goes to editLegend. A
        /// cast failure is swallowed. selectedChart accepts both a Chart and a Legend here.
        /// </summary>
        private void gcCharts_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                DevExpress.XtraBars.Ribbon.ViewInfo.RibbonHitInfo hi;
                hi = gcCharts.CalcHitInfo(new Point(e.X, e.Y));
                if (hi.HitTest == DevExpress.XtraBars.Ribbon.ViewInfo.RibbonHitTest.GalleryItem)
                {
                    hi.GalleryItem.Checked = true;
                    if (hi.GalleryItem.Tag is Chart)
                    {
                        this.selectedChart = (Chart)hi.GalleryItem.Tag;
                        editChart((Chart)this.selectedChart, false);
                    }
                    else
                    {
                        this.selectedChart = (Legend)hi.GalleryItem.Tag;
                        editLegend((Legend)this.selectedChart, false);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Always casts selectedChart to Chart. If a Legend is selected, the cast throws, the
        /// exception is swallowed, and nothing opens.
        /// </summary>
        private void btnEditChart_Click(object sender, EventArgs e)
        {
            try
            {
                editChart((Chart)this.selectedChart, false);
            }
            catch
            {

            }
        }

        private void gcCharts_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Single click does the same hit-test selection as the double-click handler but opens no
        /// editor. It only sets selectedChart and checks the item.
        /// </summary>
        private void gcCharts_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                DevExpress.XtraBars.Ribbon.ViewInfo.RibbonHitInfo hi;
                hi = gcCharts.CalcHitInfo(new Point(e.X, e.Y));
                if (hi.HitTest == DevExpress.XtraBars.Ribbon.ViewInfo.RibbonHitTest.GalleryItem)
                {
                    hi.GalleryItem.Checked = true;
                    if (hi.GalleryItem.Tag is Chart)
                    {
                        this.selectedChart = (Chart)hi.GalleryItem.Tag;
                    }
                    else
                    {
                        this.selectedChart = (Legend)hi.GalleryItem.Tag;
                    }
                }
            }
            catch
            {
            }
        }

        private void addColumnAsBarSeriesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            addBarSeries();
        }
        /// <summary>
        /// Adds one bar series per column in selColumns to the selected chart, including the first
        /// column. For example, selColumns [A, B, C] adds three series. It then refreshes all
        /// reports and rebuilds the gallery so the thumbnail shows the new series.
        /// </summary>
        private void addBarSeries()
        {
            try
            {
                Chart chart = (Chart)this.selectedChart;
                ChartSetup s = new ChartSetup();
                foreach (GridColumn g in selColumns)
                {
                    // Each series is keyed by the grid column's FieldName within this editor's
                    // DataSource.
                    s.AddBarSeries(chart, this.DataSource, g.FieldName);
                }

                Globals.Project.UpdateAllReports(false);
                updateChartList();
            }
            catch
            {
            }
        }

        private void mnuNewBarChart_Click(object sender, EventArgs e)
        {

        }

        private void mnuNewPieChart_Click(object sender, EventArgs e)
        {
            newPieChart();
        }

        /// <summary>
        /// Creates a new project chart through frmMain and makes it a pie chart based on
        /// ActiveColumnName(). Every further selected column becomes an extra pie series. The chart
        /// is then rendered into its RenderControl and the gallery is rebuilt. There is no try
        /// block here, so exceptions reach the calling handler.
        /// </summary>
        private void newPieChart()
        {
            DataSource sct = this.DataSource;
            string nm = ActiveColumnName();
            Chart c = frmMain.self.AddNewChart(null);

            ChartSetup cs = new ChartSetup();
            cs.NewPieChart(c, sct, nm);
            // Starting at index 1 skips the first selected column; with selColumns [A, B, C], only
            // B and C are added by this loop.
            for (int i = 1; i < selColumns.Count; i++)
            {
                cs.AddPieSeries(c, this.DataSource, selColumns[i].FieldName);
            }

            // Unlike the add-series methods, this renders only the new chart through
            // CRT_ReportGenerator and does not call UpdateAllReports.
            CRT_ReportGenerator r = new CRT_ReportGenerator();
            r.CreateChart(c, c.RenderControl);
            updateChartList();
        }

        private void NewChart_Click(object sender, EventArgs e)
        {

        }

        private void mnuNewBarChart_Click_1(object sender, EventArgs e)
        {
            newBarChart();
        }
        /// <summary>
        /// Same sequence as newPieChart, but uses NewBarChart and AddBarSeries. Columns from index
        /// 1 onward become extra bar series.
        /// </summary>
        private void newBarChart()
        {
            DataSource sct = this.DataSource;
            string nm = ActiveColumnName();
            Chart c = frmMain.self.AddNewChart(null);

            ChartSetup cs = new ChartSetup();
            cs.NewBarChart(c, sct, nm);
            for (int i = 1; i < selColumns.Count; i++)
            {
                cs.AddBarSeries(c, this.DataSource, selColumns[i].FieldName);
            }

            CRT_ReportGenerator r = new CRT_ReportGenerator();
            r.CreateChart(c, c.RenderControl);
            updateChartList();
        }


        /// <summary>
        /// Sets up the chart with NewBarChart, as newBarChart does, then adds each selected column
        /// after the first with AddPointSeries.
        /// </summary>
        private void newPointChart()
        {
            DataSource sct = this.DataSource;
            string nm = ActiveColumnName();
            Chart c = frmMain.self.AddNewChart(null);

            ChartSetup cs = new ChartSetup();
            cs.NewBarChart(c, sct, nm);
            for (int i = 1; i < selColumns.Count; i++)
            {
                cs.AddPointSeries(c, this.DataSource, selColumns[i].FieldName);
            }

            CRT_ReportGenerator r = new CRT_ReportGenerator();
            r.CreateChart(c, c.RenderControl);
            updateChartList();
        }

        private void mnuNewLineChart_Click(object sender, EventArgs e)
        {
            newLineChart();
        }

        /// <summary>
        /// Same sequence as newPieChart, using NewLineChart and AddLineSeries for the extra
        /// columns.
        /// </summary>
        private void newLineChart()
        {
            DataSource sct = this.DataSource;
            string nm = ActiveColumnName();
            Chart c = frmMain.self.AddNewChart(null);

            ChartSetup cs = new ChartSetup();
            cs.NewLineChart(c, sct, nm);
            for (int i = 1; i < selColumns.Count; i++)
            {
                cs.AddLineSeries(c, this.DataSource, selColumns[i].FieldName);
            }

            CRT_ReportGenerator r = new CRT_ReportGenerator();
            r.CreateChart(c, c.RenderControl);
            updateChartList();
        }

        private void newWaveformChartToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void btnChartList_ItemClick_1(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

        }

        /// <summary>
        /// Dispatches on the runtime type of selectedChart, so one button edits either a chart or a
        /// legend. A failed cast when nothing suitable is selected is swallowed.
        /// </summary>
        private void btnEditChart_Click_1(object sender, EventArgs e)
        {
            try
            {
                if (this.selectedChart is Chart)
                {
                    editChart((Chart)this.selectedChart, false);
                }
                else
                {
                    editLegend((Legend)this.selectedChart, false);
                }
            }
            catch
            {
            }
        }

        private void addColumnAsPieSeriesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            addPieSeries();
        }
        /// <summary>
        /// Adds every selected column as a pie series on the selected chart, then refreshes reports
        /// and the gallery, like addBarSeries.
        /// </summary>
        private void addPieSeries()
        {
            try
            {
                Chart chart = (Chart)this.selectedChart;
                ChartSetup s = new ChartSetup();
                foreach (GridColumn g in selColumns)
                {
                    s.AddPieSeries(chart, this.DataSource, g.FieldName);
                }

                Globals.Project.UpdateAllReports(false);
                updateChartList();
            }
            catch
            {
            }
        }
        private void addLineSeriesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            addLineSeries();
        }
        /// <summary>
        /// Adds every selected column as a line series on the selected chart, then refreshes
        /// reports and the gallery.
        /// </summary>
        private void addLineSeries()
        {
            try
            {
                Chart chart = (Chart)this.selectedChart;
                ChartSetup s = new ChartSetup();
                foreach (GridColumn g in selColumns)
                {
                    s.AddLineSeries(chart, this.DataSource, g.FieldName);
                }

                Globals.Project.UpdateAllReports(false);
                updateChartList();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Adds every selected column as a point series on the selected chart, then refreshes
        /// reports and the gallery.
        /// </summary>
        private void addPointSeries()
        {
            try
            {
                Chart chart = (Chart)this.selectedChart;
                ChartSetup s = new ChartSetup();
                foreach (GridColumn g in selColumns)
                {
                    s.AddPointSeries(chart, this.DataSource, g.FieldName);
                }

                Globals.Project.UpdateAllReports(false);
                updateChartList();
            }
            catch
            {
            }
        }

        private void btnDeleteChart_Click(object sender, EventArgs e)
        {

            try
            {
                // The prompt reads selectedChart.Name, so with nothing selected the access throws
                // and the swallowed exception means no dialog appears.
                if (MessageBox.Show("Are you sure you want to delete the selected chart [" + this.selectedChart.Name + "]?", "Delete Chart?", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // After removal, all reports are refreshed and the gallery is rebuilt so the
                    // deleted chart's item disappears.
                    Globals.Project.Charts.Remove(this.selectedChart);
                    Globals.Project.UpdateAllReports(false);
                    updateChartList();
                }
            }
            catch
            {
            }
        }



        private void toolStripDropDownButton1_Click(object sender, EventArgs e)
        {

        }

        private void mnuNewBarChart_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void btnNewChartB_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The clicked item's Tag string picks the chart type: "bar", "pie" or "line". "wf" and
            // any other value do nothing.
            String s = e.Item.Tag.ToString();
            switch (s)
            {
                case "bar":
                    newBarChart();
                    break;
                case "pie":
                    newPieChart();
                    break;
                case "line":
                    newLineChart();
                    break;
                case "wf":
                    break; ;
                default:
                    break;
            }
        }

        private void btnNewSeriesB_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Uses the same Tag strings as btnNewChartB_ItemClick, but adds series of that type to
            // the selected chart instead of creating a new one. "wf" and unknown tags do nothing.
            String s = e.Item.Tag.ToString();
            switch (s)
            {
                case "bar":
                    addBarSeries();
                    break;
                case "pie":
                    addPieSeries();
                    break;
                case "line":
                    addLineSeries();
                    break;
                case "wf":
                    break; ;
                default:
                    break;
            }
        }

        /// <summary>
        /// Maintains selColumns as a multi-column selection. With Ctrl or Shift held, each focus
        /// change adds to the list; otherwise the list is reset to just the newly focused column.
        /// For example, focusing A without modifiers gives [A], then Ctrl and moving to B gives [A,
        /// B]. Moving back to A adds it again, giving [A, B, A]. The matching vgrDS row is then
        /// focused.
        /// </summary>
        private void gridView1_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
        {
            try
            {
                if (ctrlDown || shiftDown)
                {
                    // When an extended selection starts on an empty list, the column focused
                    // before the move is seeded in, so the starting column is counted too.
                    if (selColumns.Count == 0)
                    {
                        selColumns.Add(e.PrevFocusedColumn);
                    }
                }
                else
                {
                    selColumns = new List<GridColumn>();
                }
                if (e.FocusedColumn != null)
                {
                    selColumns.Add(e.FocusedColumn);
                    // Property rows in vgrDS are named "row" plus the field name with special
                    // characters replaced, so the same sanitising must be applied here for the
                    // lookup to find the row.
                    vgrDS.FocusedRow = vgrDS.Rows["row" + getDSproperName(e.FocusedColumn.FieldName)];

                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replaces each bracket, backslash, regex metacharacter, space and the listed punctuation
        /// with an underscore, one for one, so the length is unchanged. For example, "Max Temp (C)"
        /// becomes "Max_Temp__C_". If Replace throws, the input is returned as it is.
        /// </summary>
        private string getDSproperName(string origName)
        {
            try
            {
                return Regex.Replace(origName, @"[\[\]\\\^\$\.\ \|\?\*\+\(\)\{\}%,;><!@#&\-\+/]", "_");
            }
            catch
            {
                return origName;
            }

        }

        /// <summary>
        /// Records the modifier keys for gridView1_FocusedColumnChanged and handles Tab and Return.
        /// Tab at the last column of the last row commits the edit and appends a new row. Return
        /// commits the row, recalculates, and reloads both vertical grids.
        /// </summary>
        private void gridView1_KeyDown(object sender, KeyEventArgs e)
        {
            this.ctrlDown = e.Control;
            this.shiftDown = e.Shift;

            GridView view = (GridView)sender;
            if (e.KeyCode == Keys.Tab)
            {
                // The test compares the focused column's VisibleIndex with the total column count
                // minus one, together with the focused row being the grid's last row.
                if (view.FocusedColumn.VisibleIndex == view.Columns.Count - 1 && view.FocusedRowHandle == view.RowCount - 1)
                {
                    view.PostEditor();
                    view.AddNewRow();
                }
                // Tab returns here whether or not a row was added, so it never triggers the
                // recalculation below.
                return;
            }
            else if (e.KeyCode == Keys.Return)
            {
                view.PostEditor();
                view.UpdateCurrentRow();

                //update report outputs
                try
                {
                    // When the data source's CancelEvents is set, the dirty flags and the
                    // active-row recalculation are skipped. The project calculation and the screen
                    // reloads after this block still run.
                    if (!_dataSource.CancelEvents)
                    {
                        // Marks the data source and its section as changed and out of date, so
                        // report images and the main report regenerate from the new values.
                        _dataSource.DataChanged = true;
                        _dataSource.ReportImageUpToDate = false;
                        _dataSource.CurrentInMainReport = false;

                        _dataSource.Section.ReportImageUpToDate = false;
                        _dataSource.Section.CurrentInMainReport = false;

                        _dataSource.Section.GeometryWasUpdated = true;
                        this.gridView1.PostEditor();
                        // Recalculates only the active row, and only for the column being edited,
                        // before the grid is refreshed to show the derived values.
                        _dataSource.CalculateActiveRow(this.gridView1.FocusedColumn.FieldName, null, null);
                        this.gridView1.RefreshData();
                    }

                }
                catch
                {

                }

                //update report outputs
                Globals.Project.Calculate(true, false);

                //update screen data
                IO.LoadActiveScreen(this._dataSource.BaseProperties, vgrDoc, 0, false);
                // Both property screens are reloaded after the project calculation so they show
                // the recalculated values.
                IO.LoadActiveScreen(Globals.Project.BaseProperties, vgrMain, 0, false);

            }
        }

        /// <summary>
        /// Releasing any key clears both flags, not just Ctrl or Shift, which ends extended column
        /// selection.
        /// </summary>
        private void gridView1_KeyUp(object sender, KeyEventArgs e)
        {
            this.ctrlDown = false;
            this.shiftDown = false;
        }

        private void showPageSetupDialog()
        {

        }
        #region DS grid
        /// <summary>
        /// Copies an edited vgrDS cell into activeCustomProperty as text, unless _cancelEvents is
        /// set, which lets programmatic loads avoid re-entry. For a List property, a value not yet
        /// present is appended to the semicolon-separated ListValues. For example, "Steel;Copper"
        /// plus "Brass" gives "Steel;Copper;Brass". The data source is then recalculated. A null
        /// value throws on ToString and is swallowed.
        /// </summary>
        private void vgrDS_CellValueChanged(object sender, DevExpress.XtraVerticalGrid.Events.CellValueChangedEventArgs e)
        {
            try
            {
                if (!_cancelEvents)
                {
                    this.activeCustomProperty.Value = e.Value.ToString();
                    if (this.DataSource != null)
                    {
                        if (this.activeCustomProperty.Type == CustomProperty.PropertyType.List && !this.activeCustomProperty.ListValues.Contains(e.Value.ToString()))
                        {
                            this.activeCustomProperty.ListValues = this.activeCustomProperty.ListValues + ";" + e.Value;
                        }

                        this.DataSource.Calculate();
                    }
                }
            }
            catch
            {

            }

        }

        /// <summary>
        /// Keeps the grids in step when a vgrDS row gains focus. The row is loaded as the active
        /// property, gridView1 focuses the column named by the row's FieldName, and the data
        /// source's own GridView selects just the cell at ActiveRecordIndex in that property's
        /// column.
        /// </summary>
        private void vgrDS_FocusedRowChanged(object sender, DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventArgs e)
        {
            try
            {
                if (!_cancelEvents)
                {
                    //active property
                    if (e.Row != null && e.Row is EditorRow)
                    {
                        EditorRow r = (EditorRow)e.Row;
                        pr_ActiveLoadDataGridRow(r);
                        this.gridView1.FocusedColumn = this.gridView1.Columns[vgrDS.FocusedRow.Properties.FieldName];

                        if (this.DataSource != null)
                        {
                            // Reads activeCustomProperty after pr_ActiveLoadDataGridRow, so it
                            // depends on that call having set it for the new row.
                            CustomProperty prop = this.activeCustomProperty;
                            this.DataSource.GridView().FocusedColumn = this.DataSource.GridView().Columns[prop.Name];
                            var cn = this.DataSource.GridView().GetSelectedCells();
                            // Clears the previous selection as a range from the first to the last
                            // selected cell before selecting the single active cell.
                            if (cn.Length > 0)
                            {
                                this.DataSource.GridView().UnSelectCells(cn[0], cn[cn.Count() - 1]);
                            }
                            this.DataSource.GridView().SelectCell(this.DataSource.ActiveRecordIndex, this.DataSource.GridView().Columns[prop.Name]);
                        }
                    }
                }
            }
            catch
            {
            }
        }




        private void img_KeyPress(object sender, KeyPressEventArgs e)
        {
        }
        #endregion

        private void ed_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
        {

        }

        #region grid

        /// <summary>
        /// Handles a row click in a lookup grid for the active property. RecordIndex gets
        /// gridView1's focused row handle, and BoundRecordIndex gets the clicked row's
        /// prlx_original_index value. For a BoundDataSourceSelector, bound fields are reloaded at
        /// RecordIndex, then data and reports are refreshed. Handled is set on success and on
        /// failure, so the grid's own click handling never runs.
        /// </summary>
        private void View_RowClick(object sender, RowClickEventArgs e)
        {
            {
                try
                {

                    CustomProperty prop = this.activeCustomProperty;
                    GridView view = (GridView)sender;
                    DataRowView focRow = (DataRowView)((GridView)sender).GetFocusedRow();
                    prop.RecordIndex = gridView1.FocusedRowHandle;
                    // The focused row is read from the sender view, while RecordIndex above comes
                    // from gridView1, so the two indexes can come from different grids.
                    prop.BoundRecordIndex = (int)focRow.Row["prlx_original_index"];

                    if (prop.Type == CustomProperty.PropertyType.BoundDataSourceSelector)
                    {
                        IO.LoadBoundFields(this.DataSource, prop, prop.RecordIndex, gridView1);
                        this.gridView1.RefreshData();
                        this.DataSource.Calculate();
                        Globals.Project.UpdateAllReports(false);
                    }
                    e.Handled = true;
                }
                catch
                {
                    e.Handled = true;
                }
            }
        }
        /// <summary>
        /// Like View_RowClick, but bound fields load at the data source's ActiveRecordIndex instead
        /// of the clicked row. The data source is marked changed and vgrMain is reloaded instead of
        /// recalculating reports. Focus then returns to vgrDS.
        /// </summary>
        private void View_RowClickDS(object sender, RowClickEventArgs e)
        {
            try
            {
                CustomProperty prop = this.activeCustomProperty;
                prop.RecordIndex = gridView1.FocusedRowHandle;

                GridView view = (GridView)sender;
                DataRowView focRow = (DataRowView)((GridView)sender).GetFocusedRow();
                prop.BoundRecordIndex = (int)focRow.Row["prlx_original_index"];

                if (prop.Type == CustomProperty.PropertyType.BoundDataSourceSelector)
                {
                    IO.LoadBoundFields(this.DataSource, prop, this.DataSource.ActiveRecordIndex, gridView1);

                    this._dataSource.DataChanged = true;
                    IO.LoadActiveScreen(Globals.Project.BaseProperties, vgrMain, 0, false);
                }
                e.Handled = true;
                this.vgrDS.Focus();
            }
            catch
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Handles a lookup-row click for the property behind the current vgrDoc row
        /// (pr_currentRow.Tag). It stores only BoundRecordIndex, and for a BoundDataSourceSelector
        /// refreshes vgrDoc's bound rows and recalculates.
        /// </summary>
        private void View_RowClickDoc(object sender, RowClickEventArgs e)
        {
            try
            {
                CustomProperty prop = (CustomProperty)this.pr_currentRow.Tag;

                GridView view = (GridView)sender;
                DataRowView focRow = (DataRowView)((GridView)sender).GetFocusedRow();
                prop.BoundRecordIndex = (int)focRow.Row["prlx_original_index"];

                if (prop.Type == CustomProperty.PropertyType.BoundDataSourceSelector)
                {
                    IO.UpdateBoundScreenRows(this.vgrDoc, prop);
                    this.DataSource.Calculate();
                }
                e.Handled = true;
            }
            catch
            {
                e.Handled = true;
            }

        }


        /// <summary>
        /// Handles a lookup-row click for the property behind the current vgrMain row. When the
        /// property has a BoundParentProperty, the chosen index is also pushed into the parent's
        /// data source before vgrMain's bound rows are refreshed and the data is recalculated.
        /// </summary>
        private void View_RowClickMain(object sender, RowClickEventArgs e)
        {
            try
            {
                CustomProperty prop = (CustomProperty)this.pr_currentRow.Tag;

                GridView view = (GridView)sender;
                DataRowView focRow = (DataRowView)((GridView)sender).GetFocusedRow();
                prop.BoundRecordIndex = (int)focRow.Row["prlx_original_index"];

                if (prop.Type == CustomProperty.PropertyType.BoundDataSourceSelector)
                {
                    if (prop.BoundParentProperty != null)
                    {

                        // Looks up the parent's data source by name, finds the property named by
                        // BoundMappedColumn, gives it the same BoundRecordIndex, and loads its
                        // bound fields at the parent's record index with no grid to refresh.
                        DataSource ds = this._project.DataSource(prop.BoundParentProperty.BoundDataSourceName);
                        CustomProperty p = ds.dataStructure.DataProperties.CustomProperty(prop.BoundMappedColumn, false);
                        p.BoundRecordIndex = prop.BoundRecordIndex;
                        IO.LoadBoundFields(ds, p, prop.BoundParentProperty.BoundRecordIndex, null);

                        this._dataSource.DataChanged = true;
                        IO.LoadActiveScreen(Globals.Project.BaseProperties, vgrMain, 0, false);
                    }
                    IO.UpdateBoundScreenRows(this.vgrMain, prop);
                    this.DataSource.Calculate();
                }
                e.Handled = true;
            }
            catch
            {
                e.Handled = true;
            }

        }




        #endregion
        #region vGrid
        /// <summary>
        /// Discards whatever text is typed into the combo: the parsed value is always an empty
        /// string, and Handled stops the default parse.
        /// </summary>
        private void repositoryItemComboBox_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            e.Value = "";
            e.Handled = true;
        }
        /// <summary>
        /// Handles buttons on a data-source combo, whose button Tag holds the DataSource. Plus,
        /// after confirmation, appends a blank row and points the current vgrMain property at it.
        /// Ellipsis opens the data source editor, then reloads the row and refreshes vgrDS's bound
        /// rows. Other buttons do nothing.
        /// </summary>
        private void cbx_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {

                if (e.Button.Kind == ButtonPredefines.Plus)
                {
                    //add new data record
                    if (System.Windows.Forms.MessageBox.Show("Do you want to Add a New Record?", "Add New?", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        DataSource d = (DataSource)e.Button.Tag;
                        DataRow x = d.dataTable.NewRow();
                        d.dataTable.Rows.Add(x);
                        // The row is reloaded before its Tag is read, so the property used next is
                        // the one behind the refreshed row.
                        pr_MainLoadVRow(pr_currentRow);
                        CustomProperty prop = (CustomProperty)pr_currentRow.Tag;
                        // The new row is always the table's last, so its index is Count - 1; a
                        // table that had 5 rows gives index 5.
                        prop.BoundRecordIndex = d.dataTable.Rows.Count - 1;
                        IO.UpdateBoundScreenRows(this.vgrMain, prop);

                    }
                }
                else if (e.Button.Kind == ButtonPredefines.Ellipsis)
                {
                    frmMain.self.EditDataSource((DataSource)e.Button.Tag, true);

                    pr_MainLoadVRow(pr_currentRow);
                    CustomProperty prop = (CustomProperty)pr_currentRow.Tag;
                    IO.UpdateBoundScreenRows(this.vgrDS, prop);
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Opens the custom report editor; any exception from it is swallowed.
        /// </summary>
        private void cbx_DSEditButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                editCustomReport();

            }
            catch
            {

            }
        }
        #endregion

        #region BlobEditor

        /// <summary>
        /// Handles buttons of an image field in vgrDS. The EventArgs is cast to
        /// ButtonPressedEventArgs, so this handler only works when wired to an editor button event.
        /// Ellipsis loads a chosen file's bytes into the property and the editor. Delete, after
        /// confirmation, clears it. Other button kinds do nothing.
        /// </summary>
        private void btnA_Click(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.Controls.ButtonPressedEventArgs ae = (DevExpress.XtraEditors.Controls.ButtonPressedEventArgs)e;
            if (ae.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
            {
                // Offers one filter covering PNG, JPG, JPEG and BMP files. FileName is reset so an
                // earlier choice does not pre-fill the dialog.
                cdlOpen.Filter = "All image files|*.png;*.jpg;*.jpeg;*.bmp";
                cdlOpen.FileName = "";
                cdlOpen.Title = "Select File";
                if (cdlOpen.ShowDialog() == DialogResult.OK)
                {
                    CustomProperty prop = (CustomProperty)pr_currentRow.Tag;
                    // The file's raw bytes are stored as they are; the content is not checked
                    // here.
                    prop.BinaryData = File.ReadAllBytes(cdlOpen.FileName);
                    pr_currentRow.Properties.Value = prop.BinaryData;
                    // Setting EditingValue makes the open editor show the new image at once, in
                    // addition to updating the row's stored value.
                    vgrDS.EditingValue = pr_currentRow.Properties.Value;
                }
                return;
            }
            else if (ae.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)
            {
                if (MessageBox.Show("Do you want to clear the field?", "Clear Image?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Clearing sets the editor value to null; a property row (its Tag a
                    // CustomProperty) also gets its binary data and row value set to null.
                    if (pr_currentRow.Tag is CustomProperty)
                    {
                        ((CustomProperty)pr_currentRow.Tag).BinaryData = null;
                        pr_currentRow.Properties.Value = null;
                    }
                    vgrDS.EditingValue = null;
                }
            }
        }
        #endregion
    }
}
