/*
 * Keeps a data source's in-memory DataTable, its column property collection
 * (dataStructure.DataProperties) and its grid views in step when columns are added, retyped,
 * rebound, renamed or deleted. When the "DMS Table" property is "Yes", or a DMS connection exists,
 * the same change is also applied to the SQL table. InsertColumn creates the property, adds the
 * table column through addDataColumn and then updates linked views through
 * hideColumnInLinkedViews. Calculate refreshes bound lookup values, then fills every Formula
 * column row by row. It replaces each bracketed placeholder with a cell value, a value from
 * another inspection or a project variable, and evaluates the text with a DevExpress spreadsheet
 * document. Most public methods catch every exception and then return null, return the input list
 * or do nothing, so any change made before the failure stays in place.
 */
using DevExpress.Spreadsheet.Functions;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraSpreadsheet;
using RENREDOR.Classes.Objects.StructureHandling;
using RENREDOR.Classes.Objects.Static;
using GUI;
using RENREDOR.Plugins.TubePro.Classes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using Clipboard = System.Windows.Clipboard;
using Column = DevExpress.XtraGrid.Columns.GridColumn;
using TubeProUI;

namespace RENREDOR.Classes.Objects
{
    public partial class DataSource : ChartSource
    {
        /// <summary>
        /// Returns the property names in the order given by CustomPropertiesSortedByIndex, not in
        /// DataTable column order. Callers must handle null, which is returned when any exception
        /// occurs, as distinct from an empty list.
        /// </summary>
        public List<string> GetColumnList()
        {
            try
            {
                List<string> columns = new List<string>();
                foreach (KeyValuePair<string, CustomProperty> pair in dataStructure.DataProperties.CustomPropertiesSortedByIndex())
                {
                    columns.Add(pair.Value.Name);
                }
                return columns;
            }
            catch
            {
                return null;
            }
        }

        public string GetColumnValuesSQL(string columnName, string filter)
        {
            return "";
        }

        /// <summary>
        /// Appends to the caller's list and returns that same instance. The filter uses
        /// DataTable.Select expression syntax, and an empty filter selects every row. DBNull cells
        /// add "". If the filter or column name is invalid, the list is returned with whatever was
        /// added before the exception.
        /// </summary>
        public override List<string> GetColumnValues(string columnName, List<string> values, string filter)
        {
            try
            {
                foreach (DataRow row in dataTable.Select(filter))
                {
                    values.Add(row[columnName].ToString());
                }
                return values;
            }
            catch
            {
                return values;
            }
        }

        /// <summary>
        /// Creates a property from a name and type. If a property with that name already exists,
        /// the existing one is returned and the table is left as it is. Unlike the CustomProperty
        /// overload, this one adds no grid columns. Its type mapping is written out here and not
        /// taken from addDataColumn.
        /// </summary>
        public CustomProperty InsertColumn(string name, int columnIndex, CustomProperty.PropertyType type)
        {
            try
            {
                if (dataStructure.DataProperties.NameExists(name) == false)
                {
                    CustomProperty cp = dataStructure.DataProperties.AddCustomProperty(name, type);
                    cp.Index = columnIndex;
                    cp.IsBoundDataColumnValue = true;
                    cp.BaseProperties.Owner = this;
                    DataColumn dc;
                    // Maps the property type to a column type. Image and Video map to byte[];
                    // Number and Calculator to double; Date, DateTime and Time to DateTime;
                    // Boolean to bool; Color and AutoIncNumber to int; every other type to string.
                    // Attachment and Formula fall to the string default here, unlike in
                    // addDataColumn.
                    switch (cp.Type)
                    {
                        case CustomProperty.PropertyType.Image:
                        case CustomProperty.PropertyType.Video:
                            dc = dataTable.Columns.Add(cp.Name, typeof(Byte[]));
                            break;
                        case CustomProperty.PropertyType.Number:
                            dc = dataTable.Columns.Add(cp.Name, typeof(double));
                            break;
                        case CustomProperty.PropertyType.Date:
                        case CustomProperty.PropertyType.DateTime:
                        case CustomProperty.PropertyType.Time:
                            dc = dataTable.Columns.Add(cp.Name, typeof(DateTime));
                            break;
                        case CustomProperty.PropertyType.Boolean:
                            dc = dataTable.Columns.Add(cp.Name, typeof(bool));
                            break;
                        case CustomProperty.PropertyType.AutoIncNumber:
                            dc = dataTable.Columns.Add(cp.Name, typeof(int));
                            // The table generates new values for rows added after this point,
                            // counting 1, 2, 3 and so on.
                            dc.AutoIncrement = true;
                            dc.AutoIncrementSeed = 1;
                            dc.AutoIncrementStep = 1;
                            break;
                        case CustomProperty.PropertyType.Calculator:
                            dc = dataTable.Columns.Add(cp.Name, typeof(double));
                            break;
                        case CustomProperty.PropertyType.Color:
                            dc = dataTable.Columns.Add(cp.Name, typeof(int));
                            break;
                        case CustomProperty.PropertyType.Category:
                            dc = dataTable.Columns.Add(cp.Name);
                            // Category columns are marked Hidden in the DataTable's column
                            // mapping, so they are treated differently from ordinary columns when
                            // the table is written as XML.
                            dc.ColumnMapping = MappingType.Hidden;
                            break;
                        default:
                            dc = dataTable.Columns.Add(cp.Name);
                            break;
                    }
                    dc.Caption = cp.Caption;
                    // SetOrdinal shifts the later columns right by one. For example, inserting at
                    // 2 into A,B,C,D gives A,B,new,C,D.
                    dc.SetOrdinal(columnIndex);
                    // The comparison is an exact match on "Yes". The connection comes from the
                    // project and is disposed by the using block after the column is pushed.
                    if (BaseProperties.CustomProperty("DMS Table", true).Value == "Yes")
                    {
                        using (SqlConnection con = _project.GetDmsConnection)
                        {
                            MsSqlHandling msh = new MsSqlHandling();
                            msh.AddSqlColumn(con, dataTable.Columns[cp.Name]);
                        }
                    }
                    // Bound columns are added as plain string columns. Because columnIndex++ is a
                    // post-increment, the first bound column takes the main column's index. For
                    // example, main at 2, bound X gets 2 and pushes main to 3, then bound Y gets 3
                    // and pushes main to 4. The main column therefore ends up after its bound
                    // columns.
                    if (cp.Type == CustomProperty.PropertyType.BoundDataSourceSelector)
                    {
                        foreach (CustomProperty b in cp.BoundColumns)
                        {
                            dc = dataTable.Columns.Add(b.Name);
                            dc.Caption = b.Caption;
                            dc.SetOrdinal(columnIndex++);
                            if (b.Type == CustomProperty.PropertyType.Category)
                            {
                                dc.ColumnMapping = MappingType.Hidden;
                            }
                            if (BaseProperties.CustomProperty("DMS Table", true).Value == "Yes")
                            {
                                using (SqlConnection con = _project.GetDmsConnection)
                                {
                                    MsSqlHandling msh = new MsSqlHandling();
                                    msh.AddSqlColumn(con, dataTable.Columns[b.Name]);
                                }
                            }
                        }
                    }
                    hideColumnInLinkedViews(cp.Name);
                    return cp;
                }
                // The existing property is returned, but no table column is created or checked for
                // it.
                return dataStructure.DataProperties.CustomProperty(name, false);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Adds the column for an existing property object. The grid columns are added hidden
        /// first, then all of them are positioned in a second pass. VisibleIndex is set from the
        /// ordinal of each table column that was added.
        /// </summary>
        public CustomProperty InsertColumn(CustomProperty c, int columnIndex, bool addCustomPropertyIfNotExists = true)
        {
            // Any exception returns null. Columns already added to the table or SQL by then are
            // kept.
            try
            {
                // UpdateColumnType passes false here because the property is already in the
                // collection and only its column is rebuilt.
                if (addCustomPropertyIfNotExists)
                {
                    dataStructure.DataProperties.AddCustomProperty(c, true);
                }

                c.Index = columnIndex;
                c.IsBoundDataColumnValue = true;
                // Falls back to the data source's own property collection so that Owner can be set
                // on the next line.
                if (c.BaseProperties == null)
                {
                    c.BaseProperties = dataStructure.DataProperties;
                }
                c.BaseProperties.Owner = this;

                // addDataColumn also pushes the column to SQL when "DMS Table" is "Yes". It can
                // rename a property called INDEX to ID before the column is created.
                DataColumn dc = addDataColumn(c);
                dc.Caption = c.Caption;
                dc.SetOrdinal(columnIndex);
                List<DataColumn> added = new List<DataColumn> { dc };
                // Incremented before the bound columns are placed, so they follow the main column.
                // For example, main at 2 gives bound columns at 3 and 4, which differs from the
                // name-based overload.
                columnIndex++;
                // DataGroup properties get bound columns here too. Unlike the name-based overload,
                // these columns are typed through addDataColumn and do not receive the Category
                // hidden mapping.
                if (c.Type == CustomProperty.PropertyType.BoundDataSourceSelector || c.Type == CustomProperty.PropertyType.DataGroup)
                {
                    foreach (CustomProperty b in c.BoundColumns)
                    {
                        dc = addDataColumn(b);
                        dc.Caption = b.Caption;
                        dc.SetOrdinal(columnIndex++);
                        added.Add(dc);
                    }
                }
                hideColumnInLinkedViews(c.Name);

                //Add and Show all present columns in the dataGrids
                foreach (var view in GridViews)
                {
                    // First pass: every view gets a grid column for every new table column, all
                    // hidden. No column is positioned until all of them exist in each view.
                    foreach (DataColumn col in added)
                    {
                        Column newCol = new Column();
                        newCol.FieldName = col.ColumnName;
                        newCol.Caption = col.Caption;
                        view.Columns.Add(newCol);
                        newCol.Visible = false;
                    }
                }
                foreach (var view in GridViews)
                {
                    foreach (DataColumn col in added)
                    {
                        // In the DevExpress grid, a non-negative VisibleIndex also makes the
                        // column visible. The table ordinal becomes the grid position, so ordinals
                        // 2, 3 and 4 give VisibleIndex 2, 3 and 4.
                        view.Columns[col.ColumnName].VisibleIndex = col.Ordinal;
                    }
                }

                return c;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Adds a typed DataColumn for the property but does not set caption or ordinal; callers
        /// set those. A name already in the table makes Columns.Add throw a DuplicateNameException,
        /// which the caller's catch absorbs.
        /// </summary>
        private DataColumn addDataColumn(CustomProperty c)
        {
            // The check ignores case, so "index", "Index" and "INDEX" are all renamed. The rename
            // is made on the property object itself.
            if (c.Name.ToUpper() == "INDEX")
            {
                c.Name = "ID";
            }
            DataColumn dc = null;
            switch (c.Type)
            {
                case CustomProperty.PropertyType.Attachment:
                case CustomProperty.PropertyType.Image:
                case CustomProperty.PropertyType.Video:
                    dc = dataTable.Columns.Add(c.Name, typeof(Byte[]));
                    break;
                case CustomProperty.PropertyType.Number:
                    dc = dataTable.Columns.Add(c.Name, typeof(double));
                    break;
                case CustomProperty.PropertyType.Date:
                case CustomProperty.PropertyType.DateTime:
                case CustomProperty.PropertyType.Time:
                    dc = dataTable.Columns.Add(c.Name, typeof(DateTime));
                    break;
                case CustomProperty.PropertyType.Boolean:
                    dc = dataTable.Columns.Add(c.Name, typeof(bool));
                    break;
                case CustomProperty.PropertyType.AutoIncNumber:
                    dc = dataTable.Columns.Add(c.Name, typeof(int));
                    dc.AutoIncrement = true;
                    dc.AutoIncrementSeed = 1;
                    dc.AutoIncrementStep = 1;
                    break;
                case CustomProperty.PropertyType.Calculator:
                    dc = dataTable.Columns.Add(c.Name, typeof(double));
                    break;
                case CustomProperty.PropertyType.Color:
                    dc = dataTable.Columns.Add(c.Name, typeof(int));
                    break;
                case CustomProperty.PropertyType.Category:
                    dc = dataTable.Columns.Add(c.Name);
                    dc.ColumnMapping = MappingType.Hidden;
                    break;
                // A Formula column with a NumberFormat stores doubles. Without one it stores
                // strings. Calculate checks this column type when it decides whether a quoted
                // result may be stored as text.
                case CustomProperty.PropertyType.Formula:
                    if (string.IsNullOrEmpty(c.NumberFormat) == false)
                    {
                        dc = dataTable.Columns.Add(c.Name, typeof(double));
                    }
                    else
                    {
                        dc = dataTable.Columns.Add(c.Name);
                    }
                    break;
                default:
                    dc = dataTable.Columns.Add(c.Name);
                    break;
            }
            // Runs after the local column exists, because AddSqlColumn is given the DataColumn
            // from the table.
            if (BaseProperties.CustomProperty("DMS Table", true).Value == "Yes")
            {
                using (SqlConnection con = _project.GetDmsConnection)
                {
                    MsSqlHandling msh = new MsSqlHandling();
                    msh.AddSqlColumn(con, dataTable.Columns[c.Name]);
                }
            }
            return dc;
        }

        /// <summary>
        /// Exceptions are swallowed. If a linked view has no column with this field name, the
        /// lookup gives null, and the resulting exception ends the loop for every data source after
        /// it.
        /// </summary>
        private void hideColumnInLinkedViews(string fieldName)
        {
            try
            {
                //If we're updating a data grid view, we need to look through all connected data grid views and remove this column.
                if (ViewSource != null)
                {
                    // This data source is itself a view. Every other data source that shares its
                    // ViewSource, or is that ViewSource, hides the field in its first grid view.
                    foreach (DataSource ds in _project.DataSources)
                    {
                        if (ds != this && (ds.ViewSource == ViewSource || ds == ViewSource))
                        {
                            ds.GridViews[0].Columns[fieldName].Visible = false;
                        }
                    }
                }

                else
                {
                    //We are modifying a base data table, connect to all data views using this table, and update them
                    foreach (DataSource ds in _project.DataSources)
                    {
                        // This data source is a base table. Each view built on it has its first
                        // grid view emptied of columns and is then bound again to this table.
                        if (ds.ViewSource == this)
                        {
                            // Unbinding first means the grid holds no data binding while its
                            // columns are being removed.
                            ds.RenderControl.DataSource = null;

                            // Removes the first column until none are left, which avoids changing
                            // the collection while it is being enumerated.
                            while (ds.GridViews[0].Columns.Count > 0)
                            {
                                ds.GridViews[0].Columns.Remove(ds.GridViews[0].Columns[0]);
                            }
                            ds.RenderControl.MainView = ds.GridViews[0];
                            ds.RenderControl.DataSource = dataTable;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Builds one tab-separated line with no trailing tab. For example, a row of (1, "A",
        /// DBNull) gives "1\tA\t", because DBNull turns into "". Clipboard errors, such as a call
        /// from a non-STA thread, are swallowed.
        /// </summary>
        public void CopyRowToClipboard(DataRow rc)
        {
            try
            {
                string resultString = "";
                for (int i = 0; i < rc.ItemArray.Length; i++)
                {
                    if (i < rc.ItemArray.Length - 1)
                    {
                        resultString += rc.ItemArray[i].ToString() + '\t';
                    }
                    else
                    {
                        resultString += rc.ItemArray[i].ToString();
                    }
                }
                System.Windows.Clipboard.SetText(resultString);
            }
            catch { }
        }

        /// <summary>
        /// copyTo is either the literal "Copy to clipboard", which produces newline-terminated text
        /// with one value per row, or a target column name. For a target column, values are
        /// converted by the target property's type. The method does nothing on an empty table.
        /// Properties are looked up by upper-cased name, which is the key form the collection uses.
        /// </summary>
        public void CopyColumnData(string copyFrom, string copyTo)
        {
            try
            {
                if (dataTable.Rows.Count > 0)
                {
                    var copyFromType = dataStructure.DataProperties.CustomProperties[copyFrom.ToUpper()].Type;
                    var dc = dataTable.Columns[copyFrom];
                    string resultString = "";

                    foreach (DataRow dr in dataTable.Rows)
                    {
                        // The sentinel is compared with exact case, so a real column with exactly
                        // this name would also be treated as a clipboard copy.
                        if (copyTo == "Copy to clipboard")
                        {
                            resultString += dr[copyFrom].ToString() + '\n';
                        }
                        else
                        {
                            // A DBNull source is copied as DBNull before any type conversion is
                            // tried.
                            if (dr[copyFrom] == System.DBNull.Value)
                            {
                                dr[copyTo] = System.DBNull.Value;
                                continue;
                            }
                            switch (dataStructure.DataProperties.CustomProperties[copyTo.ToUpper()].Type)
                            {
                                case CustomProperty.PropertyType.Number:
                                    // Text is parsed with the invariant culture, so "1.5" gives
                                    // 1.5. Non-numeric text throws, which stops the copy, but rows
                                    // written before it keep their new values.
                                    dr[copyTo] = Convert.ToDouble(dr[copyFrom], CultureInfo.InvariantCulture);
                                    break;
                                case CustomProperty.PropertyType.Boolean:
                                    if (copyFromType == CustomProperty.PropertyType.Number)
                                    {
                                        // For a Number source, any value greater than zero gives 1
                                        // and all others give 0. For example, 2.5 gives 1, and 0
                                        // or -3 gives 0.
                                        dr[copyTo] = Convert.ToDouble(dr[copyFrom], CultureInfo.InvariantCulture) > 0 ? 1 : 0;
                                    }
                                    else if (copyFromType == CustomProperty.PropertyType.Boolean || copyFromType == CustomProperty.PropertyType.YesNo)
                                    {
                                        dr[copyTo] = dr[copyFrom];
                                    }
                                    else
                                    {
                                        // The text is matched ignoring case against YES/TRUE and
                                        // NO/FALSE. Any other text leaves the target cell
                                        // unchanged.
                                        switch (dr[copyFrom].ToString().ToUpper())
                                        {
                                            case "YES":
                                            case "TRUE":
                                                dr[copyTo] = true;
                                                break;
                                            case "NO":
                                            case "FALSE":
                                                dr[copyTo] = false;
                                                break;
                                        }
                                    }
                                    break;
                                default:
                                    // Copies the raw value. DataRow converts it to the target
                                    // column's type, and throws if it cannot.
                                    dr[copyTo] = dr[copyFrom];
                                    break;
                            }
                        }
                    }
                    // Set once after all rows are collected, so every value goes into the
                    // clipboard in one call.
                    if (copyTo == "Copy to clipboard")
                    {
                        Clipboard.SetText(resultString);
                    }
                }
            }
            catch { }
        }


        /// <summary>
        /// Acts only when the table has no rows. The column is dropped and rebuilt at the same
        /// ordinal through InsertColumn, which takes the new type from c.Type and adds fresh grid
        /// columns. If no column has c.Name, the exception is swallowed and nothing changes.
        /// </summary>
        public void UpdateColumnType(CustomProperty.PropertyType origType, CustomProperty c)
        {
            try
            {
                if (dataTable.Rows.Count == 0) //Only if no rows are in table
                {
                    DataColumn dc = dataTable.Columns[c.Name];
                    // The ordinal is saved before removal so the rebuilt column returns to the
                    // same position.
                    int i = dc.Ordinal;
                    dataTable.Columns.Remove(dc);
                    InsertColumn(c, i, addCustomPropertyIfNotExists: false);
                }
            }
            catch { }
        }

        /// <summary>
        /// Locate and update bindings in the table column when lookup data is changed
        /// </summary>
        public void UpdateBoundColumns(CustomProperty c)
        {
            try
            {
                // Only BoundDataSourceSelector and DataGroup properties carry bound columns. Other
                // types are ignored.
                if (c.Type == CustomProperty.PropertyType.BoundDataSourceSelector || c.Type == CustomProperty.PropertyType.DataGroup)
                {
                    //remove unselected columns
                    List<CustomProperty> toDelete = new List<CustomProperty>();
                    //Remove all selectors that are not selected

                    foreach (CustomProperty b in c.BoundColumns)
                    {
                        // A bound column whose source column is no longer in BoundColumnNames is
                        // dropped from the table, together with any "<source>@<column>" column. It
                        // is removed from the list only after the loop, because changing a List
                        // during foreach throws.
                        if (c.BoundColumnNames.Contains(b.BoundColumnName) == false)
                        {
                            toDelete.Add(b);
                            dataTable.Columns.Remove(b.Name);
                            if (dataTable.Columns.Contains(b.BoundDataSourceName + "@" + b.BoundColumnName))
                            {
                                dataTable.Columns.Remove(b.BoundDataSourceName + "@" + b.BoundColumnName);
                            }
                        }
                    }
                    foreach (var prop in toDelete)
                    {
                        c.BoundColumns.Remove(prop);
                    }
                    //add missing columns
                    foreach (var pair in dataStructure.DataProperties.AddBoundColumns(c, false, null))
                    {
                        // Dictionary-style Add throws if the key is already present. That
                        // exception is caught by the outer catch, which skips every later step.
                        dataStructure.DataProperties.CustomProperties.Add(pair.Key, pair.Value);
                    }
                    foreach (CustomProperty b in c.BoundColumns)
                    {
                        if (dataTable.Columns.Contains(b.Name) == false)
                        {
                            // Missing bound columns are appended as untyped string columns at the
                            // end of the table. No ordinal, grid column or SQL column is set for
                            // them here.
                            DataColumn dc = dataTable.Columns.Add(b.Name);
                            if (b.Type == CustomProperty.PropertyType.Category)
                            {
                                dc.ColumnMapping = MappingType.Hidden;
                            }
                            dc.Caption = b.Caption;
                        }
                    }
                    List<CustomProperty> toDelete2 = new List<CustomProperty>();
                    //Remove all selectors that are not selected
                    foreach (CustomProperty b in c.BoundColumns)
                    {
                        // Repeats the same selection test after the additions. This pass removes
                        // only the table column, not a "<source>@<column>" column.
                        if (c.BoundColumnNames.Contains(b.BoundColumnName) == false)
                        {
                            toDelete2.Add(b);
                            dataTable.Columns.Remove(b.Name);
                        }
                    }
                    foreach (CustomProperty prop in toDelete2)
                    {
                        c.BoundColumns.Remove(prop);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Each row's c.Name cell holds a row index into the bound data source's table. For
        /// example, the value 3 copies ds.dataTable.Rows[3][BoundColumnName] into b.Name. Empty or
        /// DBNull cells are skipped. An index out of range ends the whole update, so later rows
        /// keep their old values.
        /// </summary>
        public void UpdateBoundRows(CustomProperty c)
        {
            try
            {
                DataSource ds = _project.DataSource(c.BoundDataSourceName);
                foreach (CustomProperty b in c.BoundColumns)
                {
                    if (dataTable.Columns.Contains(b.Name))
                    {
                        for (int i = 0; i < dataTable.Rows.Count; i++)
                        {
                            DataRow dr = dataTable.Rows[i];
                            if (dr[c.Name] != null && dr[c.Name].ToString() != "")
                            {
                                int j = Convert.ToInt32(dr[c.Name]);
                                dr[b.Name] = ds.dataTable.Rows[j][b.BoundColumnName];
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Writes each bound property's current Value into one row. AutoIncNumber columns are
        /// skipped because the table generates them. The inner try lets one failed conversion pass
        /// without stopping the remaining columns.
        /// </summary>
        public void UpdateBoundRows(CustomProperty c, int rowIndex)
        {
            try
            {
                DataRow dr = dataTable.Rows[rowIndex];
                foreach (CustomProperty b in c.BoundColumns)
                {
                    if (b.Type != CustomProperty.PropertyType.AutoIncNumber)
                    {
                        try
                        {
                            dr[b.Name] = b.Value;
                        }
                        catch { }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Bound columns are removed first, while the property that lists them still exists. Then
        /// the property, the table column and the SQL column are removed. Each inner try lets the
        /// SQL deletion run even when the property or column is already gone. A null connection is
        /// allowed in using and skips the SQL steps.
        /// </summary>
        public void DeleteColumn(string columnName)
        {
            MsSqlHandling msh = new MsSqlHandling();
            try
            {
                using (SqlConnection con = _project.GetDmsConnection)
                {
                    if (dataStructure.DataProperties.CustomProperties.ContainsKey(columnName.ToUpper())) //Remove Bound Selector columns
                    {
                        CustomProperty cp = dataStructure.DataProperties.CustomProperty(columnName, true);
                        if (cp.BoundColumns != null && cp.BoundColumns.Count > 0)
                        {
                            foreach (CustomProperty c in cp.BoundColumns)
                            {
                                if (dataTable.Columns.Contains(c.Name))
                                {
                                    dataTable.Columns.Remove(c.Name);
                                    if (con != null)
                                    {
                                        msh.DeleteSqlColumn(con, dataTable.TableName, c.Name);
                                    }
                                }
                            }
                        }
                    }
                    try
                    {
                        dataStructure.DataProperties.RemoveCustomProperty(columnName);
                    }
                    catch { }
                    try
                    {
                        dataTable.Columns.Remove(columnName);
                    }
                    catch { }

                    if (con != null)
                    {
                        msh.DeleteSqlColumn(con, dataTable.TableName, columnName);
                    }

                }
            }
            catch { }
        }

        /// <summary>
        /// The SQL column is renamed first, so a failure there leaves every local name unchanged. A
        /// local rename failure, such as newName already existing, comes after the SQL rename. The
        /// caption is reset to the new name.
        /// </summary>
        public void RenameColumn(string columnName, string newName)
        {
            try
            {
                using (System.Data.SqlClient.SqlConnection con = _project.GetDmsConnection)
                {
                    if (con != null)
                    {
                        MsSqlHandling msh = new MsSqlHandling();
                        msh.RenameSqlColumn(con, dataTable.TableName, columnName, newName);
                    }
                }
                dataTable.Columns[columnName].ColumnName = newName;
                dataTable.Columns[newName].Caption = newName;
                // The collection is keyed by upper-cased name, so the property is re-keyed. If
                // another property already holds the new key, Add throws after Remove, and the
                // renamed property is left out of the collection.
                var tp = dataStructure.DataProperties.CustomProperties[columnName.ToUpper()];
                dataStructure.DataProperties.CustomProperties.Remove(columnName.ToUpper());
                tp.Name = newName;
                dataStructure.DataProperties.CustomProperties.Add(tp.Name.ToUpper(), tp);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Removes every row whose ROW and TUBE match. For example, (3, 7) selects with "[ROW]=3
        /// AND [TUBE]=7". Select returns an array, so removing rows while iterating it is allowed.
        /// </summary>
        public void ClearRows(int row, int col)
        {
            try
            {
                DataRow[] dra = dataTable.Select("[ROW]=" + row + " AND [TUBE]=" + col);
                for (int i = 0; i < dra.Length; i++)
                {
                    dataTable.Rows.Remove(dra[i]);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs only when a Section is set and DataChanged is true. One failure anywhere ends the
        /// whole calculation with no error reported, leaving rows partly updated.
        /// </summary>
        public void Calculate()
        {
            try
            {
                if (Section != null && DataChanged)
                {
                    UpdateDataView();

                    // Bound lookup values are refreshed before formulas run, so formulas that
                    // reference bound columns read current values.
                    foreach (var c in dataStructure.DataProperties.BoundSelectors())
                    {
                        UpdateBoundRows(c.Value);
                    }

                    // Format conditions on the first view are applied before the formula values
                    // are written. Views from index 1 on are formatted at the end.
                    ApplyFormatStyleConditions(GridViews[0]);
                    checkGridValues();
                    // One spreadsheet control serves every evaluation in this run and is disposed
                    // after the formula loop.
                    SpreadsheetControl s = new SpreadsheetControl();
                    ParameterValue pv = new ParameterValue();
                    var dict = dataStructure.DataProperties.CustomProperties;
                    Parsing parse = new Parsing();
                    foreach (var c in dict)
                    {
                        // Formula properties are handled in the collection's enumeration order. A
                        // formula that references another formula column reads whatever that
                        // column holds at that moment.
                        if (c.Value.Type == CustomProperty.PropertyType.Formula)
                        {
                            foreach (DataRow dr in dataTable.Rows)
                            {
                                // The formula is re-read for each row because substitution
                                // rewrites the local copy.
                                string formula = c.Value.Formula;
                                // When useRowType is true, which happens for a leading "=" or any
                                // referenced double column, one empty referenced cell makes the
                                // whole result DBNull.
                                bool useRowType = formula.StartsWith("=");

                                // Line breaks become spaces so that a multi-line formula is
                                // evaluated as a single expression.
                                formula = formula.Replace("\r", " ");
                                formula = formula.Replace("\n", " ");
                                List<string> columnNames = parse.ExtractColumnNames(formula);
                                foreach (string columnName in columnNames)
                                {
                                    if(dataTable.Columns[columnName] != null && dataTable.Columns[columnName].DataType == typeof(double))
                                    {
                                        useRowType = true;
                                        break;
                                    }
                                }

                                foreach (string columnName in columnNames)
                                {
                                    // DataTable column lookup ignores case when no exact-case
                                    // match exists, so indexing the row with the upper-cased name
                                    // still finds the column.
                                    string upperName = columnName.ToUpper();
                                    if (dataStructure.DataProperties.NameExists(upperName))
                                    {
                                        string cellValue = dr[upperName].ToString();
                                        bool inhibit = false;

                                        if (useRowType && string.IsNullOrEmpty(cellValue))
                                        {
                                            // Clearing formula makes the row's result DBNull further
                                            // down. Later placeholders may still be replaced into
                                            // the empty string, but that has no effect. For
                                            // example, [A]+[B] with A empty gives DBNull, not 0+B.
                                            formula = "";
                                            inhibit = true;
                                            dr[c.Value.Name] = System.DBNull.Value;
                                        }

                                        if (!inhibit)
                                        {
                                            // An empty value becomes the literal "" so the
                                            // expression stays valid. For example, [Note]&"x" with
                                            // Note empty becomes ""&"x".
                                            if (string.IsNullOrEmpty(cellValue))
                                            {
                                                cellValue = "\"\"";
                                            }

                                            // Numbers and "="-prefixed values are inserted as they
                                            // are, and other text is quoted. For example, 12.5 is
                                            // inserted as 12.5, and ABC is inserted as "ABC".
                                            if (HelperFunctions.IsNumeric(cellValue) || cellValue.StartsWith("="))
                                            {
                                                formula = formula.Replace("[" + columnName + "]", cellValue);
                                            }
                                            else
                                            {
                                                formula = formula.Replace("[" + columnName + "]", "\"" + cellValue + "\"");
                                            }
                                        }
                                    }
                                    else if (columnName.Contains("!"))
                                    {
                                        // A reference in the form Inspection!Parameter reads from
                                        // the section data source at the inspection's layout
                                        // index, at the same row position as this row. The two
                                        // tables' rows are therefore expected to line up by index.
                                        string sectionName = Section.Name;
                                        string inspectionName = columnName.Substring(0, columnName.IndexOf('!')); //inspection name
                                        int index = Section.Layout.InspectionIndex(inspectionName);
                                        DataSource ds = Section.DataSources[index];
                                        string parameterName = columnName.Substring(columnName.IndexOf('!') + 1); //parameter
                                        int rowIndex = dataTable.Rows.IndexOf(dr);

                                        bool useBestAxialMaxCircPercent = false;
                                        if (string.IsNullOrEmpty(c.Value.EvaluationStatement) == false)
                                        {
                                            useBestAxialMaxCircPercent = (c.Value.EvaluationStatement.ToUpper() == "USE_MAX_DEFECT");
                                        }
                                        string inspectionValue = null;

                                        // With the evaluation statement USE_MAX_DEFECT, only rows
                                        // flagged IsMaxDefect "Yes" get a value. That value comes
                                        // from the first row in the other table with the same ROW
                                        // and TUBE that is also flagged "Yes".
                                        if (!useBestAxialMaxCircPercent)
                                        {
                                            inspectionValue = ds.dataTable.Rows[rowIndex][parameterName].ToString();
                                        }
                                        else
                                        {
                                            if (dr["IsMaxDefect"].ToString() == "Yes")
                                            {
                                                DataRow[] maxDefect = ds.dataTable.Select("[ROW]=" + dr["ROW"] + " AND [TUBE]=" + dr["TUBE"] + " AND [IsMaxDefect]= 'Yes'");
                                                if (maxDefect.Length > 0)
                                                {
                                                    inspectionValue = maxDefect[0][parameterName].ToString();
                                                }
                                            }
                                        }

                                        // A missing or empty inspection value becomes 0. It is
                                        // inserted unquoted, so arithmetic on the value still
                                        // evaluates.
                                        if (string.IsNullOrEmpty(inspectionValue))
                                        {
                                            inspectionValue = "0";
                                        }

                                        formula = formula.Replace("[" + columnName + "]", inspectionValue);

                                    }
                                    else
                                    {
                                        // Any other name is looked up as a project variable. If
                                        // none is found, the bracketed placeholder stays in the
                                        // formula text as it is.
                                        CustomProperty cp3 = parse.parseProjectVariable(_project, upperName, this);

                                        if (cp3 != null)
                                        {
                                            string cellValue = cp3.Value;
                                            // Handled like a table column: empty gives "", a
                                            // number goes in unquoted, and other text is quoted. A
                                            // leading "=" is not treated specially here.
                                            if (cellValue == "")
                                            {
                                                cellValue = "\"\"";
                                            }

                                            if (HelperFunctions.IsNumeric(cellValue))
                                            {
                                                formula = formula.Replace("[" + columnName + "]", cellValue);
                                            }
                                            else
                                            {
                                                formula = formula.Replace("[" + columnName + "]", "\"" + cellValue + "\"");
                                            }
                                        }
                                    }
                                }


                                // Empty here means either an empty cell cleared the formula above
                                // or the formula text itself was empty. In both cases the row gets
                                // DBNull.
                                if (string.IsNullOrEmpty(formula))
                                {
                                    dr[c.Value.Name] = System.DBNull.Value;
                                }
                                else
                                {
                                    // A quoted value with no function call is stored as plain
                                    // text, with the quotes stripped, but only in string columns
                                    // and only where it gives no text, number or boolean (it cannot
                                    // be evaluated); "A" & "B" is evaluated below and gives AB.
                                    // Typed columns get DBNull instead.
                                    if (formula.Contains("\"") & !formula.Contains("(") && (dataTable.Columns[c.Value.Name].DataType != typeof(string) || !(pv = s.Document.Evaluate(formula)).IsText && !pv.IsNumeric && !pv.IsBoolean))
                                    {
                                        // For example, "OK" in a string column evaluates as text,
                                        // so it skips this branch and is evaluated below. The same
                                        // formula in a double column lands here and becomes
                                        // DBNull.
                                        if (dataTable.Columns[c.Value.Name].DataType == typeof(string))
                                        {
                                            dr[c.Value.Name] = formula.Replace("\"", "");
                                        }
                                        else
                                        {
                                            dr[c.Value.Name] = System.DBNull.Value;
                                        }
                                    }
                                    else
                                    {
                                        // Commas in the format become points, so "0,00" becomes
                                        // the .NET custom format "0.00".
                                        string numberFormat = c.Value.NumberFormat;
                                        numberFormat = numberFormat.Replace(",", ".");
                                        // "." is mapped to the current culture's decimal separator
                                        // before evaluation. "," is mapped only when that separator
                                        // is not ".", so argument separators such as in SUM(1,2)
                                        // are kept.
                                        if (System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator != ".")
                                        {
                                            // Trace for a culture with "," as the separator:
                                            // "1.5*2" becomes "1,5*2". With "." as the separator,
                                            // both replacements leave the text unchanged.
                                            formula = formula.Replace(",", System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                                        }
                                        formula = formula.Replace(".", System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                                        // Results other than text, number or boolean, such as an
                                        // evaluation error, write nothing, so the cell keeps its
                                        // previous value.
                                        pv = s.Document.Evaluate(formula);
                                        if (pv.IsText)
                                        {
                                            dr[c.Value.Name] = parse.FormatNumber(numberFormat, pv.TextValue);
                                        }
                                        else if (pv.IsNumeric)
                                        {
                                            // The number is formatted and parsed back in the
                                            // current culture, which rounds it to the format's
                                            // precision. For example, 3.14159 with "0.00" becomes
                                            // "3.14" and then 3.14. An empty format keeps full
                                            // precision.
                                            dr[c.Value.Name] = Convert.ToDouble(pv.NumericValue.ToString(numberFormat));
                                        }
                                        else if (pv.IsBoolean)
                                        {
                                            // Boolean results are stored as the text "Yes" or
                                            // "No".
                                            if (pv.BooleanValue)
                                            {
                                                dr[c.Value.Name] = "Yes";
                                            }
                                            else
                                            {
                                                dr[c.Value.Name] = "No";
                                            }
                                        }
                                    }
                                    // The original formula text, not the substituted one, is
                                    // checked, ignoring case. The first match in the order
                                    // Percent, Nominal Wall, Actual Wall Loss, Remaining Wall
                                    // recalculates that column for this row. A null spreadsheet is
                                    // passed in.
                                    if (c.Value.Formula.ToUpper().Contains("PERCENT"))
                                    {
                                        CalculateActiveRow("Percent", dr, null);
                                    }
                                    else if (c.Value.Formula.ToUpper().Contains(("Nominal Wall").ToUpper()))
                                    {
                                        CalculateActiveRow("Nominal Wall", dr, null);
                                    }
                                    else if (c.Value.Formula.ToUpper().Contains(("Actual Wall Loss").ToUpper()))
                                    {
                                        CalculateActiveRow("Actual Wall Loss", dr, null);
                                    }
                                    else if (c.Value.Formula.ToUpper().Contains(("Remaining Wall").ToUpper()))
                                    {
                                        CalculateActiveRow("Remaining Wall", dr, null);
                                    }
                                }
                            }
                        }
                    }
                    if (Section != null)
                    {
                        // Runs after every formula column is filled, so the section's per-tube
                        // maximum defects are set from current values.
                        TubeEvaluator te = new TubeEvaluator(_project.CriticalDefectCodes, null, dataTable);
                        te.SetSectionMaxTubeDefects(Section, this, false);
                    }
                    // Every view built on this table is marked as having an out-of-date report
                    // image.
                    foreach (DataSource d in _project.DataSources)
                    {
                        if (d.ViewSource == this)
                        {
                            d.ReportImageUpToDate = false;
                        }
                    }
                    s.Dispose();
                    PopulateUtubeNameColumns();
                    PopulateRowTubeAlphaValues();
                   

                    // Starts at 1 because the first view was formatted at the start. Each later
                    // view uses the settings stored under its own name.
                    for (int vIndex = 1; vIndex < GridViews.Count; vIndex++)
                    {
                        ApplyFormatStyleConditions(GridViews[vIndex], GridViewProperty(GridViews[vIndex].Name));
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Adds the hidden string properties and columns "Row AA" and "Tube AA" once. It then
        /// rewrites both for every row from the integer Row and Tube cells through
        /// SectionUtilities.GetNumber. A DBNull or non-numeric Row or Tube throws and stops filling
        /// the remaining rows.
        /// </summary>
        private void PopulateRowTubeAlphaValues()
        {
            try
            {
                if (dataStructure.DataProperties.CustomPropertyExists("Row AA") == false)
                {
                    CustomProperty b = dataStructure.DataProperties.AddCustomProperty("Row AA", CustomProperty.PropertyType.Text, 1);
                    b.ColumnIndex = "22";
                    b.BoundType = CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                    b.BoundColumnName = b.Name;
                    b.Caption = "Row";
                    b.Hidden = false;
                    b.Visible = false;

                    // The table column is added only when missing, so a column that already exists
                    // without its property is reused as it is.
                    if (dataTable.Columns.Contains(b.Name) == false)
                    {
                        DataColumn dc = dataTable.Columns.Add(b.Name, typeof(string));
                        dc.AllowDBNull = true;
                        dc.Caption = b.Caption;
                        dc.ColumnMapping = MappingType.Hidden;
                    }
                }
                if (dataStructure.DataProperties.CustomPropertyExists("Tube AA") == false)
                {
                    CustomProperty b = dataStructure.DataProperties.AddCustomProperty("Tube AA", CustomProperty.PropertyType.Text, 1);
                    b.ColumnIndex = "23";
                    b.BoundType = CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                    b.BoundColumnName = b.Name;
                    b.Caption = "Tube";
                    b.Hidden = false;
                    b.Visible = false;

                    if (dataTable.Columns.Contains(b.Name) == false)
                    {
                        DataColumn dc = dataTable.Columns.Add(b.Name, typeof(string));
                        dc.AllowDBNull = true;
                        dc.Caption = b.Caption;
                        dc.ColumnMapping = MappingType.Hidden;
                    }
                }

                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    DataRow dr = dataTable.Rows[i];
                    int x = Convert.ToInt32(dr["Row"]);
                    dr["Row AA"] = SectionUtilities.GetNumber(x, true);
                    x = Convert.ToInt32(dr["Tube"]);
                    dr["Tube AA"] = SectionUtilities.GetNumber(x, true);
                }
            }
            catch { }
        }

        /// <summary>
        /// Recalculates one named column on every row, sharing a single spreadsheet control across
        /// all CalculateActiveRow calls. An exception on any row ends the loop, and earlier rows
        /// keep their new values.
        /// </summary>
        public void CalculateAllRows(string columnName)
        {
            try
            {
                SpreadsheetControl s = new SpreadsheetControl();
                foreach (DataRow dr in dataTable.Rows)
                {
                    CalculateActiveRow(columnName, dr, s);
                }
                s.Dispose();
            }
            catch
            {
            }
        }
    }
}
