/*
 * Restores saved grid layouts into the DevExpress views, edits and filters the rows of the data
 * table, and builds tubeData, a list of rows of tube slots that holds the findings for each tube.
 * UpdateTubeRowDictionary (or its _NonOffset variant) has to run after the table or the section
 * layout changes, because GetTubeDefects and PopulateUtubeNameColumns only read the tubeData it
 * last built. The SQL methods hand the table to MsSqlHandling and then seed the local ID column
 * from the server's next ID. The binary write path stores the property sections in a fixed order
 * that ReadFromFileConnection reads back in the same order.
 */
using DevExpress.XtraGrid.Views.Grid;
using RENREDOR.TubePro.Classes;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using TubeProUI;

namespace RENREDOR.Classes.Objects
{
    using TubePro = RENREDOR.TubePro.Classes;

    public partial class DataSource : GUI.ChartSource
    {

        #region Methods

        /// <summary>
        /// Restores one layout blob into both grid views and then adds the hidden helper columns
        /// that a section-bound source needs. An empty array leaves the views unchanged, and any
        /// exception is swallowed, so a bad blob can leave the views partly restored.
        /// </summary>
        public void ReadDocFromBytes(byte[] data)
        {
            try
            {
                //MemoryStream has been written to already so last write position
                //set to end, set to start
                if (data.Length != 0)
                {
                    MemoryStream ms = new();

                    ms.Write(data, 0, data.Length);
                    ms.Position = 0;

                    // MainView is pointed at the first view first, so the RestoreLayoutFromStream
                    // call made through MainView below restores GridViews[0].
                    RenderControl.MainView = GridViews[0];

                    // These flags are set before the restore so that the stored options and the
                    // visual options are read from the layout as well as the columns.
                    GridViews[0].OptionsLayout.StoreAllOptions = true;
                    GridViews[0].OptionsLayout.StoreVisualOptions = true;

                    GridViews[1].OptionsLayout.StoreAllOptions = true;
                    GridViews[1].OptionsLayout.StoreVisualOptions = true;

                    // Files read at version 1.06 or later are restored with the full layout option
                    // set; older files use the default restore.
                    if (this._project.VersionOfFileBeingRead >= 1.06)
                        RenderControl.MainView.RestoreLayoutFromStream(ms, DevExpress.Utils.OptionsLayoutBase.FullLayout);
                    else
                        RenderControl.MainView.RestoreLayoutFromStream(ms);

                    // The stream is rewound so the second view reads the same bytes from the
                    // start, which gives both views the same restored layout.
                    ms.Position = 0;
                    GridViews[1].RestoreLayoutFromStream(ms);

                    ms.Close();

                    // The tag lets code that only holds the view get back to this DataSource.
                    GridViews[0].Tag = this;

                    // Layouts saved without these columns would otherwise have no column for the
                    // section-related fields. Each one is added hidden with VisibleIndex -1, and
                    // only when a column with that field name is missing, so calling this again
                    // adds no duplicates.
                    if (this.Section != null)
                    {
                        if (GridViews[0].Columns["Offset Y pos"] == null)
                        {
                            DevExpress.XtraGrid.Columns.GridColumn g = GridViews[0].Columns.Add();
                            g.FieldName = "Offset Y pos";
                            g.Caption = "Offset Y pos";
                            // Only the first view's offset column is set as printable; every
                            // helper column added to the second view is non-printable.
                            g.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.True;
                            g.Visible = false;
                            g.VisibleIndex = -1;
                        }

                        if (GridViews[1].Columns["Offset Y pos"] == null)
                        {
                            DevExpress.XtraGrid.Columns.GridColumn g = GridViews[1].Columns.Add();
                            g.FieldName = "Offset Y pos";
                            g.Caption = "Offset Y pos";
                            g.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False;
                            g.Visible = false;
                            g.VisibleIndex = -1;
                        }

                        if (GridViews[1].Columns["Row AA"] == null)
                        {
                            DevExpress.XtraGrid.Columns.GridColumn g = GridViews[1].Columns.Add();
                            g.FieldName = "Row AA";
                            g.Caption = "Row";
                            g.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False;
                            g.Visible = false;
                            g.VisibleIndex = -1;
                        }

                        if (GridViews[1].Columns["Tube AA"] == null)
                        {
                            DevExpress.XtraGrid.Columns.GridColumn g = GridViews[1].Columns.Add();
                            g.FieldName = "Tube AA";
                            g.Caption = "Tube";
                            g.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False;
                            g.Visible = false;
                            g.VisibleIndex = -1;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Restores a layout blob into one view chosen by gridIndex. Index 1 reuses the existing
        /// second view, and any other index, 0 included, creates a new view through AddGridView
        /// instead of reusing GridViews[0]. Unlike the single-argument overload, this one does no
        /// empty-array check before the restore.
        /// </summary>
        public void ReadDocFromBytes(byte[] data, int gridIndex)
        {
            try
            {
                GridView view;

                if (gridIndex == 1) view = GridViews[gridIndex];
                else view = AddGridView();

                //MemoryStream has been written to already so last write position
                //set to end, set to start
                MemoryStream ms = new();

                ms.Write(data, 0, data.Length);
                ms.Position = 0;

                view.OptionsLayout.StoreAllOptions = true;
                view.OptionsLayout.StoreVisualOptions = true;

                // Uses the same version cutoff as the other overload, so blobs from files older
                // than 1.06 are restored with the default options.
                if (this._project.VersionOfFileBeingRead >= 1.06)
                    view.RestoreLayoutFromStream(ms, DevExpress.Utils.OptionsLayoutBase.FullLayout);
                else
                    view.RestoreLayoutFromStream(ms);

                ms.Close();

                view.Tag = this;

                if (this.Section != null)
                {
                    // A view created for index 0 gets only the offset column, index 1 gets all
                    // three helper columns, and a view created for any higher index gets none.
                    if (gridIndex == 0 && view.Columns["Offset Y pos"] == null)
                    {
                        DevExpress.XtraGrid.Columns.GridColumn g = view.Columns.Add();
                        g.FieldName = "Offset Y pos";
                        g.Caption = "Offset Y pos";
                        g.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False;
                        g.Visible = false;
                        g.VisibleIndex = -1;
                    }

                    if (gridIndex == 1)
                    {
                        if (view.Columns["Offset Y pos"] == null)
                        {
                            DevExpress.XtraGrid.Columns.GridColumn g = view.Columns.Add();
                            g.FieldName = "Offset Y pos";
                            g.Caption = "Offset Y pos";
                            g.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False;
                            g.Visible = false;
                            g.VisibleIndex = -1;
                        }

                        if (view.Columns["Row AA"] == null)
                        {
                            DevExpress.XtraGrid.Columns.GridColumn g = view.Columns.Add();
                            g.FieldName = "Row AA";
                            g.Caption = "Row";
                            g.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False;
                            g.Visible = false;
                            g.VisibleIndex = -1;
                        }

                        if (view.Columns["Tube AA"] == null)
                        {
                            DevExpress.XtraGrid.Columns.GridColumn g = view.Columns.Add();
                            g.FieldName = "Tube AA";
                            g.Caption = "Tube";
                            g.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False;
                            g.Visible = false;
                            g.VisibleIndex = -1;
                        }
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Select returns a snapshot of the matching rows. If the filter expression is invalid,
        /// Select throws before either field is assigned, so FilteredRows and _filter both keep
        /// their previous values.
        /// </summary>
        public void SetFilter(string filter)
        {
            try
            {
                FilteredRows = this.dataTable.Select(filter);
                this._filter = filter;
            }
            catch
            { }
        }

        /// <summary>
        /// Writes the same value into one column of every row. A conversion failure stops the loop
        /// at that row, and the rows before it keep the new value.
        /// </summary>
        public void SetColumnValueAllRows(string columnName, string value)
        {
            try
            {
                foreach (DataRow row in dataTable.Rows)
                    row[columnName] = value;
            }
            catch
            { }
        }

        /// <summary>
        /// Double variant of the loop above; a failing row stops it in the same way.
        /// </summary>
        public void SetColumnValueAllRows(string columnName, double value)
        {
            try
            {
                foreach (DataRow row in dataTable.Rows)
                    row[columnName] = value;
            }
            catch
            { }
        }

        /// <summary>
        /// Integer variant; it behaves the same on failure.
        /// </summary>
        public void SetColumnValueAllRows(string columnName, int value)
        {
            try
            {
                foreach (DataRow row in dataTable.Rows)
                    row[columnName] = value;
            }
            catch
            { }
        }

        /// <summary>
        /// Like the single-argument SetFilter, but the sort expression orders the returned
        /// snapshot. Only the filter is kept in _filter, so the sort is not recorded.
        /// </summary>
        public void SetFilter(string filter, string sort)
        {
            try
            {
                FilteredRows = this.dataTable.Select(filter, sort);
                this._filter = filter;
            }
            catch
            { }
        }

        /// <summary>
        /// The setter keeps the project's table registry in step with this source.
        /// </summary>
        public DataTable dataTable
        {
            get
            {
                return this._dataTable;
            }
            // The old table is unregistered before the field is overwritten, because
            // RemoveDataTable needs the old reference; registering the new table afterwards leaves
            // exactly one entry for this source.
            set
            {
                //Remove old table from DataHandling
                _project.RemoveDataTable(this, _dataTable);

                //Set new table
                _dataTable = value;

                //Add new table to DataHandling
                _project.AddDataTable(this, _dataTable);
            }
        }

        /// <summary>
        /// Sets an array of values to a specified Column. Values are assigned starting on start record. This function enables to retain a potential AUTO fill incrementing columns.
        /// *IMPORTANT*: string values will be treated as filenames for images.
        /// </summary>
        /// <param name="startRecordIndex"></param>
        /// <param name="columnName"></param>
        /// <param name="values"></param>
        public void SetMultipleRowValues(int startRecordIndex, string columnName, string[] values)
        {
            // The column's property is looked up by its upper-cased name, and its Type decides
            // whether each value is stored as text or read from disk as an image file.
            GUI.CustomProperty datacol = dataStructure.DataProperties.CustomProperties[columnName.ToUpper()];

            for (int i = 0; i < values.Length; i++)
            {
                int datarowindex = startRecordIndex + i;
                //need to know actual column type otherwise assigning strings to numeric columns throws an error (since we are using early binding, not type deduction)
                switch (datacol.Type)
                {
                    default:
                        // Rows are appended one at a time, when the target index reaches the end
                        // of the table, so writing past the last record extends the table.
                        if (datarowindex >= dataTable.Rows.Count)
                            dataTable.Rows.Add(dataTable.NewRow());

                        DataRow newrow = dataTable.Rows[datarowindex];
                        SetColumnValue(columnName, values[i], datarowindex);
                        break;
                    case GUI.CustomProperty.PropertyType.Image:

                        if (datarowindex >= dataTable.Rows.Count)
                            dataTable.Rows.Add(dataTable.NewRow());

                        DataRow newimagerow = dataTable.Rows[datarowindex];
                        // For image columns the value is a path. The file bytes go into the column
                        // itself and the path goes into the companion column named with a
                        // "Filename" suffix, so "Photo" is paired with "PhotoFilename".
                        SetColumnValue(columnName, File.ReadAllBytes(values[i]), datarowindex);
                        SetColumnValue(columnName + "Filename", values[i], datarowindex);
                        break;
                }
            }
        }

        /// <summary>
        /// Inserts a copy of origRow at insertIndex and returns it, or returns null if any step
        /// throws.
        /// </summary>
        public DataRow AddAndDuplicateRow(DataRow origRow, int insertIndex)
        {
            try
            {
                DataRow dr = dataTable.NewRow();
                //If it has an ID (auto increment key or whatever) keep it unique
                if (dataTable.Columns.Contains("ID"))
                {
                    // NewRow has already given the new row the next auto-increment ID. That ID is
                    // saved before the copied ItemArray overwrites it with the original's ID, and
                    // it is then put back so the copy gets its own ID.
                    int itemID = (int)dr["ID"];
                    dr.ItemArray = origRow.ItemArray.Clone() as object[];
                    dr["ID"] = itemID;
                }
                else
                {
                    dr.ItemArray = origRow.ItemArray.Clone() as object[];
                }

                // InsertAt puts the row at the given position in the Rows collection instead of at
                // the end, so the copy sits next to the original when insertIndex is chosen that
                // way.
                dataTable.Rows.InsertAt(dr, insertIndex);
                return dr;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Some unit types will have an ID column (auto incremented key) in their tables, and we need to make this column
        /// start counting at 1 again when all rows are deleted so this function is called to reset this. 
        /// </summary>
        public void ResetAutoIncFields()
        {
            // Clear empties the table first, so the auto-increment reset below applies to a table
            // with no rows.
            this.dataTable.Clear();
            foreach (DataColumn column in this.dataTable.Columns)
            {
                // Each column's seed and step are changed away from their normal values and then
                // set back to 1, which makes the DataColumn start its auto-increment again, so the
                // next new row gets ID 1.
                column.AutoIncrementSeed = -1;
                column.AutoIncrementStep = -1;
                column.AutoIncrementSeed = 1;
                column.AutoIncrementStep = 1;
            }
        }

        private void populateMaxTable()
        {
        }

        /// <summary>
        /// Rebuilds tubeData from the section layout and then assigns each data row to a slot by
        /// its 1-based Row and Tube values. The shape of the slots and the offsets used depend on
        /// Section.RowDirection. Any exception ends the rebuild, and the rows mapped up to that
        /// point are kept.
        /// </summary>
        public void UpdateTubeRowDictionary()
        {
            try
            {
                // GetAllTubes is refreshed first so the counts below match the current layout.
                Section.PopulateGetAllTubes();

                tubeData = new List<DefectRow>();
                // Assigned layout: there is one DefectRow for each row index from 1 up to the
                // highest AssignedRowIndex, and data rows map without subtracting any offset.
                if (Section.RowDirection == TubePro.Section.DirectionEnum.Assigned)
                {
                    int maxrow = 0;
                    foreach (TubePro.Tube tube in Section.GetAllTubes())
                    {
                        if (tube.AssignedRowIndex > maxrow)
                            maxrow = tube.AssignedRowIndex;
                    }

                    // A row gets one slot per tube assigned to it plus maxtube more, so every
                    // AssignedTubeIndex from 1 to maxtube has a slot. Tubes at indexes 1, 2 and 5
                    // give 3 + 5 = 8 slots.
                    for (int i = 0; i < maxrow; i++)
                    {
                        DefectRow dr = new();
                        tubeData.Add(dr);

                        int maxtube = 0;
                        foreach (TubePro.Tube tube in Section.GetAllTubes())
                        {
                            if (tube.AssignedRowIndex == i + 1)
                            {
                                dr.Tubes.Add(new DefectRow.DefectTube());
                                if (tube.AssignedTubeIndex > maxtube)
                                    maxtube = tube.AssignedTubeIndex;
                            }
                        }

                        for (int j = 0; j < maxtube; j++)
                            dr.Tubes.Add(new DefectRow.DefectTube());
                    }

                    // No null check is done here. A finding outside the built range is skipped
                    // and not mapped.
                    foreach (DataRow row in dataTable.Rows)
                    {
                        // Row and Tube are 1-based in the table; subtracting 1 turns them into
                        // list indexes.
                        int ri = Convert.ToInt32(row["Row"]) - 1;
                        int ti = Convert.ToInt32(row["Tube"]) - 1;
                        if (ri >= 0 && ri < tubeData.Count && ti >= 0 && ti < tubeData[ri].Tubes.Count)
                            tubeData[ri].Tubes[ti].DataRows.Add(row);
                    }
                }
                else if (Section.RowDirection == TubePro.Section.DirectionEnum.Grid)
                {
                    // Grid layout: the slots are built exactly as in the Assigned case, but data
                    // rows are placed after the section's row and column index offsets are
                    // removed.
                    var maxrow = 0;
                    foreach (TubePro.Tube tube in Section.GetAllTubes())
                    {
                        if (tube.AssignedRowIndex > maxrow)
                            maxrow = tube.AssignedRowIndex;
                    }

                    for (var i = 0; i < maxrow; i++)
                    {
                        DefectRow dr = new();
                        tubeData.Add(dr);
                        var maxtube = 0;
                        foreach (TubePro.Tube tube in Section.GetAllTubes())
                        {
                            if (tube.AssignedRowIndex == i + 1)
                            {
                                dr.Tubes.Add(new DefectRow.DefectTube());
                                if (tube.AssignedTubeIndex > maxtube)
                                    maxtube = tube.AssignedTubeIndex;
                            }
                        }

                        for (var j = 0; j < maxtube; j++)
                            dr.Tubes.Add(new DefectRow.DefectTube());
                    }

                    foreach (var row in dataTable.Rows)
                    {
                        // With RowIndexOffset 10, a finding at Row 12 gives 12 - 1 - 10 = 1, which
                        // is the second DefectRow; rows that fall outside the built slots are
                        // skipped.
                        int ri = Convert.ToInt32(((System.Data.DataRow)row)["Row"]) - 1 - Section.RowIndexOffset;
                        int ti = Convert.ToInt32(((System.Data.DataRow)row)["Tube"]) - 1 - Section.ColIndexOffset;
                        if (ri >= 0 && ri < tubeData.Count && ti >= 0 && ti < tubeData[ri].Tubes.Count)
                            tubeData[ri].Tubes[ti].DataRows.Add((DataRow)row);
                    }
                }
                else if (Section.RowDirection != TubePro.Section.DirectionEnum.Vertical)
                {
                    // Horizontal and other row-wise layouts: there is one DefectRow per section
                    // row and one slot per tube in it, in section order.
                    foreach (TubePro.Row row in Section.Rows)
                    {
                        DefectRow dr = new();
                        tubeData.Add(dr);
                        foreach (TubePro.Tube tube in row.Tubes)
                        {
                            dr.Tubes.Add(new DefectRow.DefectTube());
                        }
                    }

                    foreach (DataRow row in dataTable.Rows)
                    {
                        // A DBNull Row or Tube is skipped before conversion, and a row is only
                        // added when the offset index is below the number of slots built.
                        if (row["Row"] != DBNull.Value && tubeData.Count > Convert.ToInt32(row["Row"]) - 1 - Section.RowIndexOffset)
                        {
                            if (row["Tube"] != DBNull.Value && tubeData[Convert.ToInt32(row["Row"]) - 1 - Section.RowIndexOffset].Tubes.Count > Convert.ToInt32(row["Tube"]) - 1 - Section.ColIndexOffset)
                                tubeData[Convert.ToInt32(row["Row"]) - 1 - Section.RowIndexOffset].Tubes[Convert.ToInt32(row["Tube"]) - 1 - Section.ColIndexOffset].DataRows.Add(row);
                        }
                    }

                }
                else
                {
                    // Vertical layout: each section column becomes a DefectRow, and every column
                    // gets as many slots as the largest ColTubeIndex found in any column, so all
                    // columns have the same width.
                    int maxrowtube = 0;
                    foreach (TubePro.Column col in Section.Columns)
                    {
                        foreach (TubePro.Tube tube in col.Tubes)
                        {
                            if (tube.ColTubeIndex > maxrowtube)
                                maxrowtube = tube.ColTubeIndex;
                        }
                    }

                    foreach (TubePro.Column col in Section.Columns)
                    {
                        DefectRow dr = new();
                        tubeData.Add(dr);
                        for (int i = 1; i <= maxrowtube; i++)
                        {
                            dr.Tubes.Add(new DefectRow.DefectTube());
                        }
                    }

                    foreach (DataRow row in dataTable.Rows)
                    {
                        // The checks compare the 1-based value minus the offset against the
                        // counts, which is the same as comparing the 0-based index to Count - 1.
                        if (Convert.ToInt32(row["Row"]) - Section.RowIndexOffset <= tubeData.Count &&
                            Convert.ToInt32(row["Tube"]) - Section.ColIndexOffset <= tubeData[Convert.ToInt32(row["Row"]) - 1 - Section.RowIndexOffset].Tubes.Count)
                            tubeData[Convert.ToInt32(row["Row"]) - 1 - Section.RowIndexOffset].Tubes[Convert.ToInt32(row["Tube"]) - 1 - Section.ColIndexOffset].DataRows.Add(row);
                    }

                }
            }
            catch { }
        }

        /// <summary>
        /// Builds tubeData like UpdateTubeRowDictionary but maps data rows by their raw Row and
        /// Tube values, with no section offsets subtracted.
        /// </summary>
        public void UpdateTubeRowDictionary_NonOffset()
        {
            try
            {
                Section.PopulateGetAllTubes();

                tubeData = new List<DefectRow>();
                // Assigned and Grid share one branch here, because without offsets their slot
                // building and mapping are the same.
                if (Section.RowDirection == TubePro.Section.DirectionEnum.Assigned || Section.RowDirection == TubePro.Section.DirectionEnum.Grid)
                {
                    int maxrow = 0;
                    foreach (TubePro.Tube tube in Section.GetAllTubes())
                    {
                        if (tube.AssignedRowIndex > maxrow)
                            maxrow = tube.AssignedRowIndex;
                    }

                    for (int i = 0; i < maxrow; i++)
                    {
                        DefectRow dr = new();
                        tubeData.Add(dr);

                        int maxtube = 0;
                        foreach (TubePro.Tube tube in Section.GetAllTubes())
                        {
                            if (tube.AssignedRowIndex == i + 1)
                            {
                                dr.Tubes.Add(new DefectRow.DefectTube());
                                if (tube.AssignedTubeIndex > maxtube)
                                    maxtube = tube.AssignedTubeIndex;
                            }
                        }

                        for (int j = 0; j < maxtube; j++)
                            dr.Tubes.Add(new DefectRow.DefectTube());
                    }

                    // This branch checks no range before indexing, so a Row or Tube outside the
                    // built slots throws, and the catch ends the rebuild at that row.
                    foreach (DataRow row in dataTable.Rows)
                        tubeData[Convert.ToInt32(row["Row"]) - 1].Tubes[Convert.ToInt32(row["Tube"]) - 1].DataRows.Add(row);

                }
                else if (Section.RowDirection != TubePro.Section.DirectionEnum.Vertical)
                {
                    foreach (TubePro.Row row in Section.Rows)
                    {
                        DefectRow dr = new();
                        tubeData.Add(dr);
                        foreach (TubePro.Tube tube in row.Tubes)
                        {
                            dr.Tubes.Add(new DefectRow.DefectTube());
                        }
                    }

                    foreach (DataRow row in dataTable.Rows)
                    {
                        // Rows are placed only when both 0-based indexes are below the slot
                        // counts.
                        if (tubeData.Count > Convert.ToInt32(row["Row"]) - 1 && tubeData[Convert.ToInt32(row["Row"]) - 1].Tubes.Count > Convert.ToInt32(row["Tube"]) - 1)
                            tubeData[Convert.ToInt32(row["Row"]) - 1].Tubes[Convert.ToInt32(row["Tube"]) - 1].DataRows.Add(row);
                    }

                }
                else
                {
                    // Same uniform-width column slots as the offset version, mapped with the raw
                    // values.
                    int maxrowtube = 0;
                    foreach (TubePro.Column col in Section.Columns)
                    {
                        foreach (TubePro.Tube tube in col.Tubes)
                        {
                            if (tube.ColTubeIndex > maxrowtube)
                                maxrowtube = tube.ColTubeIndex;
                        }
                    }

                    foreach (TubePro.Column col in Section.Columns)
                    {
                        DefectRow dr = new();
                        tubeData.Add(dr);
                        for (int i = 1; i <= maxrowtube; i++)
                        {
                            dr.Tubes.Add(new DefectRow.DefectTube());
                        }
                    }

                    foreach (DataRow row in dataTable.Rows)
                    {
                        if (Convert.ToInt32(row["Row"]) <= tubeData.Count &&
                            Convert.ToInt32(row["Tube"]) <= tubeData[Convert.ToInt32(row["Row"]) - 1].Tubes.Count)
                            tubeData[Convert.ToInt32(row["Row"]) - 1].Tubes[Convert.ToInt32(row["Tube"]) - 1].DataRows.Add(row);
                    }

                }
            }
            catch { }
        }

        /// <summary>
        /// Returns the list of data rows stored in the tubeData slot for a 1-based row and tube.
        /// The list returned is the slot's own list, so changes to it change tubeData. A zero or
        /// negative index, an index past the built slots, or a tubeData that has not been built
        /// gives a new empty list.
        /// </summary>
        public List<DataRow> GetTubeDefects(int row, int tube)
        {
            try
            {
                if (row > 0 && tube > 0)
                {
                    if (row <= tubeData.Count && tube <= tubeData[row - 1].Tubes.Count)
                        return tubeData[row - 1].Tubes[tube - 1].DataRows;
                    else
                        return new List<DataRow>();
                }
                else
                    return new List<DataRow>();
            }
            catch
            {
                return new List<DataRow>();
            }
        }

        /// <summary>
        /// IndexOf gives the row's position in the table, or -1 when the row is not in it.
        /// </summary>
        public int RowID(DataRow r)
        {
            try
            {
                return dataTable.Rows.IndexOf(r);
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Moves a row by inserting a value copy at ToIndex and then removing the original. The
        /// moved row is a new DataRow object, so references to the old one no longer point into the
        /// table.
        /// </summary>
        public void DataTableMoveRow(DataTable dt, Int32 FromIndex, Int32 ToIndex)
        {
            try
            {
                DataRow r = dt.Rows[FromIndex];
                DataRow tmprow = dt.NewRow();
                tmprow.ItemArray = r.ItemArray;
                dt.Rows.InsertAt(tmprow, ToIndex);
                // The original is removed after the insert. Moving down therefore ends one place
                // short of ToIndex: in A,B,C,D, moving 0 to 2 gives B,A,C,D.
                dt.Rows.Remove(r);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rebuilds the tube map through UpdateTubeRowDictionary; the sorted view is created only
        /// as a local.
        /// </summary>
        public void UpdateDataView()
        {
            try
            {
                DataView tableView = new DataView(dataTable);
                tableView.Sort = "Row,Tube";
                UpdateTubeRowDictionary();
            }
            catch { }
        }

        /// <summary>
        /// Looks up a default comment for a code in a template file under the user's Personal
        /// folder. It returns null when the code is not listed, the file is missing, or a line is
        /// malformed.
        /// </summary>
        string getDefaultComments(string code)
        {
            try
            {
                string fullfilename = System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.Personal), "MELREMEX.T6\\Template Files\\" + "Default.cmt");

                using TextReader tr = new StreamReader(fullfilename);
                // The first line is skipped; the second line holds the number of code;text lines
                // that follow.
                tr.ReadLine();
                int count = Convert.ToInt32(tr.ReadLine());
                for (int i = 0; i < count; i++)
                {
                    string[] codevalue = tr.ReadLine().Split(';');
                    // The first line whose code matches wins, so duplicate codes further down are
                    // never returned.
                    if (codevalue[0] == code)
                        return codevalue[1];
                }
                return null;
            }
            catch
            { return null; }
        }

        /// <summary>
        /// For a single U-bend section that bends to itself, this creates the "U-Tube Row" column
        /// if it is missing and labels each tube's findings by bend side. It reads tubeData through
        /// GetTubeDefects, so the tube map must be current before it runs. For any other section
        /// the column is set to DBNull in every row.
        /// </summary>
        public void PopulateUtubeNameColumns()
        {
            try
            {
                if (Section.BendToSelf && Section.Layout.Component.UnitType == TubePro.TubingComponent.UnitTypeEnum.SingleUBend)
                {
                    // The column is registered both as a visible text property for the grid and as
                    // a nullable string column in the table, so the grid and the data stay in
                    // step.
                    if (!dataTable.Columns.Contains("U-Tube Row"))
                    {
                        GUI.CustomProperty p = this.dataStructure.DataProperties.AddCustomProperty("U-Tube Row", GUI.CustomProperty.PropertyType.Text, 1);
                        p.ColumnIndex = "20";
                        p.BoundType = GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                        p.BoundColumnName = p.Name;
                        p.Caption = "Row";
                        p.Hidden = false;
                        p.GroupIndex = 1;
                        DataColumn c = dataTable.Columns.Add("U-Tube Row", typeof(string));
                        c.Caption = "Row";
                        c.AllowDBNull = true;
                    }
                    int numRows = Section.Rows.Count;
                    string prefix_top = Section.BaseProperties.CustomProperty("Top Row Prefix", true).Value;
                    string suffix_top = Section.BaseProperties.CustomProperty("Top Row Suffix", true).Value;
                    string prefix_bottom = Section.BaseProperties.CustomProperty("Bottom Row Prefix", true).Value;
                    string suffix_bottom = Section.BaseProperties.CustomProperty("Bottom Row Suffix", true).Value;
                    foreach (TubePro.Tube tube in Section.GetAllTubes())
                    {
                        List<DataRow> tuberows = null;
                        // The index pair passed to GetTubeDefects has to match how tubeData was
                        // built for this layout. Horizontal and ByDirection use row and tube
                        // indexes, Vertical uses the column-based indexes, and Assigned and Grid
                        // use the assigned indexes.
                        switch (tube.Row.Section.RowDirection)
                        {
                            case TubePro.Section.DirectionEnum.Horizontal:
                            case TubePro.Section.DirectionEnum.ByDirection:
                                tuberows = GetTubeDefects(tube.RowIndex, tube.TubeIndex);
                                break;
                            case TubePro.Section.DirectionEnum.Vertical:
                                tuberows = GetTubeDefects(tube.ColRowIndex, tube.ColTubeIndex);
                                break;
                            case TubePro.Section.DirectionEnum.Assigned:
                            case TubePro.Section.DirectionEnum.Grid:
                                tuberows = GetTubeDefects(tube.AssignedRowIndex, tube.AssignedTubeIndex);
                                break;
                        }
                        // A tube with no BendToTube is labelled with its own row, for example
                        // prefix "T", row 3 and empty suffix give "T 3 ". A tube bent from another
                        // tube is labelled with that tube's row and the bottom prefix and suffix.
                        if (tube.BendToTube == null)
                        {
                            foreach (DataRow row in tuberows)
                            {
                                row["U-Tube Row"] = prefix_top + " " + tube.RowIndex + " " + suffix_top;
                            }
                        }
                        else if (tube.BendFromTube != null)
                        {
                            foreach (DataRow row in tuberows)
                            {
                                row["U-Tube Row"] = prefix_bottom + " " + tube.BendFromTube.RowIndex + " " + suffix_bottom;
                            }
                        }
                    }

                }
                else
                    foreach (DataRow row in dataTable.Rows)
                    {
                        // This branch expects the column to exist; if it does not, the first
                        // assignment throws and the catch ends the loop.
                        row["U-Tube Row"] = DBNull.Value;
                    }
            }
            catch
            { }
        }

        #region SQL

        /// <summary>
        /// Creates a server table for this source's DataTable through MsSqlHandling, and returns
        /// false if it throws.
        /// </summary>
        public bool CreateSQLTableConnection(SqlConnection connection)
        {
            try
            {
                RENREDOR.Classes.Objects.StructureHandling.MsSqlHandling ms = new RENREDOR.Classes.Objects.StructureHandling.MsSqlHandling();
                return ms.CreateSqlTable(connection, this.dataTable);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Sends the table structure and then the table data to the server, and reports the
        /// helper's last error through the project.
        /// </summary>
        public bool UpdateSQLTableConnection(SqlConnection cn)
        {
            try
            {
                // The table name is set from Name first, so the structure and data calls use the
                // same name that the ID lookup below uses.
                this.dataTable.TableName = this.Name;
                RENREDOR.Classes.Objects.StructureHandling.MsSqlHandling ms = new RENREDOR.Classes.Objects.StructureHandling.MsSqlHandling();
                this.UpdateSQLTableStructure(cn);
                bool ok = ms.UpdateSqlDataTable(cn, this.dataTable, null, false);
                // The error text is copied whether the update worked or not, so a success
                // overwrites any older message.
                _project.DMSErrorMessage = ms.LastError;

                if (ok)
                {
                    // On success the server's next ID is stored as text in LAST_DMS_ID and read
                    // back as an integer to seed the local ID column, so new local rows continue
                    // from the server's numbering.
                    this.BaseProperties.CustomProperty("LAST_DMS_ID", true).Value = ms.GetSqlNextID(cn, this.Name).ToString();
                    this.dataTable.Columns["ID"].AutoIncrementSeed = this.BaseProperties.CustomProperty("LAST_DMS_ID", true).IValue;
                }

                return ok;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Fetches one record by id from the table named by dataTable.TableName, which is set by
        /// UpdateSQLTableConnection or WriteToFileConnection. It returns null if the fetch throws.
        /// </summary>
        public DataRow GetSQLRecordConnection(SqlConnection cn, string id)
        {
            try
            {
                RENREDOR.Classes.Objects.StructureHandling.MsSqlHandling ms = new RENREDOR.Classes.Objects.StructureHandling.MsSqlHandling();
                return ms.GetSqlRecord(cn, this.dataTable.TableName, id);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Updates a single row on the server, optionally through the given select text, and on
        /// success refreshes LAST_DMS_ID and the ID seed the same way as the table update.
        /// </summary>
        public bool UpdateSQLRecordConnection(SqlConnection cn, DataRow row, string selectString = null)
        {
            try
            {
                RENREDOR.Classes.Objects.StructureHandling.MsSqlHandling ms = new RENREDOR.Classes.Objects.StructureHandling.MsSqlHandling();
                bool ok = ms.UpdateSqlRecord(cn, row, selectString);

                if (ok)
                {
                    this.BaseProperties.CustomProperty("LAST_DMS_ID", true).Value = ms.GetSqlNextID(cn, this.Name).ToString();
                    this.dataTable.Columns["ID"].AutoIncrementSeed = this.BaseProperties.CustomProperty("LAST_DMS_ID", true).IValue;
                }

                // This is set after the next-ID query, so the message reflects the helper's state
                // after both calls.
                _project.DMSErrorMessage = ms.LastError;

                return ok;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Inserts a single row and on success refreshes the ID seed. Unlike the update methods, it
        /// leaves DMSErrorMessage unchanged.
        /// </summary>
        public bool InsertSQLRecordConnection(SqlConnection cn, DataRow row)
        {
            try
            {
                RENREDOR.Classes.Objects.StructureHandling.MsSqlHandling ms = new RENREDOR.Classes.Objects.StructureHandling.MsSqlHandling();
                bool ok = ms.InsertSqlRecord(cn, row, null);

                if (ok)
                {
                    this.BaseProperties.CustomProperty("LAST_DMS_ID", true).Value = ms.GetSqlNextID(cn, this.Name).ToString();
                    this.dataTable.Columns["ID"].AutoIncrementSeed = this.BaseProperties.CustomProperty("LAST_DMS_ID", true).IValue;
                }

                return ok;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Serialises this source's properties to a temporary file, reads the file back as bytes,
        /// and stores those bytes on the server as the structure for the table named by Name.
        /// </summary>
        public bool UpdateSQLTableStructure(SqlConnection cn)
        {
            try
            {
                string temp = System.IO.Path.GetTempFileName();
                WriteToFileConnection(temp);
                byte[] datastructure = System.IO.File.ReadAllBytes(temp);
                RENREDOR.Classes.Objects.StructureHandling.MsSqlHandling ms = new RENREDOR.Classes.Objects.StructureHandling.MsSqlHandling();
                return ms.UpdateSqlStructureTable(cn, this.Name, datastructure);
            }
            catch
            {
                return false;
            }
        }

        #endregion


        /// <summary>
        /// Writes this source's property sections to a new binary file, followed by the project's
        /// members for this source.
        /// </summary>
        public void WriteToFileConnection(String fileName)
        {

            try
            {
                // The file is deleted first because CreateNew fails on an existing file.
                // GetTempFileName has already created an empty file, so this delete is needed when
                // called from UpdateSQLTableStructure.
                if (System.IO.File.Exists(fileName))
                    System.IO.File.Delete(fileName);

                System.IO.BinaryWriter bw = new System.IO.BinaryWriter(System.IO.File.Open(fileName, System.IO.FileMode.CreateNew));

                WriteToFileConnection(bw);
                Globals.Project.WriteDataSourceMembers(this, bw);

                bw.Close();
            }
            catch { }
        }

        /// <summary>
        /// Reads the property sections in the same order that WriteToFileConnection(BinaryWriter)
        /// wrote them, then loads the rows from the connection and rebuilds the view. There is no
        /// try/catch here, so read and load failures reach the caller.
        /// </summary>
        public void ReadFromFileConnection(System.IO.BinaryReader file, System.Data.SqlClient.SqlConnection connection)
        {
            this.BaseProperties.ReadFromFile(file);
            // The report type choices are reset to a fixed list after reading, so the stored list
            // values do not survive a load.
            this.BaseProperties.CustomProperties["REPORT TYPE"].ListValues = "All Indications;Max Tube Indications (by Legend)";

            GUI.CustomProperty reportType = this.BaseProperties.AddCustomProperty("Custom Report", GUI.CustomProperty.PropertyType.List);
            reportType.Reserved = true;
            reportType.Hidden = false;

            // ViewIndex comes back from the property that the writer stores as text.
            this.ViewIndex = this.BaseProperties.CustomProperty("ViewIndex", true).IValue;

            this.dataStructure = new DataStructure();
            this.dataStructure.DataProperties.ReadFromFile(file);
            this.dataStructure.BaseProperties.ReadFromFile(file);
            this.dataStructure.TemplateProperties.ReadFromFile(file);

            // The rows are loaded before SetDataStructure and before the owners are assigned, and
            // SetupView runs last, once the structure and the data are both in place.
            this.LoadDataFromConnection(connection, null);

            this.dataStructure.SetDataStructure();
            this.dataStructure.DataProperties.RestoreBoundColumns();
            this.dataStructure.BaseProperties.Owner = this;
            this.dataStructure.DataProperties.Owner = this;
            this.dataStructure.DataProperties.BelongsToDataStructure = true;
            SetupView();
        }

        /// <summary>
        /// Saves the view source name (empty when there is none) and the ViewIndex as properties,
        /// then writes the four property sections. The order written here is the order that
        /// ReadFromFileConnection reads.
        /// </summary>
        public void WriteToFileConnection(System.IO.BinaryWriter file)
        {
            if (this.ViewSource != null)
                this.BaseProperties.CustomProperty("ViewSource Name", true).Value = this.ViewSource.Name;
            else
                this.BaseProperties.CustomProperty("ViewSource Name", true).Value = "";

            this.BaseProperties.CustomProperty("ViewIndex", true).Value = ViewIndex.ToString();

            this.BaseProperties.WriteToFile(file, false, false);
            this.dataStructure.DataProperties.WriteToFile(file, false, false);
            this.dataStructure.BaseProperties.WriteToFile(file, false, false);
            this.dataStructure.TemplateProperties.WriteToFile(file, false, false);

            // A table with no name gets one built from Name, with each of / \ ( ) space # + - @ .
            // replaced by an underscore; "Hot Leg (A)" becomes "Hot_Leg__A_".
            if (dataTable.TableName == "")
                dataTable.TableName = this.Name.Replace("/", "_").Replace("\\", "_").Replace("(", "_").Replace(")", "_").Replace(" ", "_").Replace("#", "_").Replace("+", "_").Replace("-", "_").Replace("@", "_").Replace(".", "_");
        }

        #region Functions

        /// <summary>
        /// Checks whether sid names an existing record ID in this source's server table. An empty
        /// or non-numeric sid gives false without any query.
        /// </summary>
        public bool IsValidDMSID(SqlConnection cn, string sid)
        {
            try
            {
                if (!String.IsNullOrEmpty(sid) && sid != "")
                {
                    if (!int.TryParse(sid, out int id))
                        return false;

                    StructureHandling.MsSqlHandling ms = new StructureHandling.MsSqlHandling();
                    // Only the parsed integer is put into the query text. The first record
                    // returned is compared with it, and any exception from the lookup gives false.
                    DataRow row = (ms.GetRecords(cn, dataTable.TableName, "SELECT * FROM " + dataTable.TableName + " WHERE ID=" + id))[0];
                    if (row != null)
                        return Convert.ToInt32(row["ID"].ToString()) == id;
                    else
                        return false;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        #endregion END Functions

        #endregion END Methods
    }
}
