/*
 * Loads, reads and writes the rows of this data source's in-memory table, and keeps its lists of
 * named counters and macros. Rows arrive by three paths. One delimited line at a time goes through
 * a scratch table that is handed on to the section. An OLE DB query is merged into the table or
 * the section. A delimited text file replaces the table. Each path then rewrites cells by the
 * properties' ReportedValue rules and calls Calculate. Cell reads and writes name a column and
 * either an explicit record index or the shared ActiveRecordIndex, which a "name[n]" suffix on a
 * single-argument read also moves; a set ActiveFilterRow takes precedence on those reads. Most
 * members catch their own exceptions and report failure as false, null or an empty string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using System.Drawing;
using DevExpress.XtraEditors;
using System.Globalization;
using RENREDOR.Classes.Static;
using RENREDOR.Classes.Objects.Algorithms;
using RENREDOR.Classes.Objects.StructureHandling;
using TubeProUI;

namespace RENREDOR.Classes.Objects
{
    public partial class DataSource : GUI.ChartSource
    {
        #region Imports

        // The row ImportDataRow parsed last: a blank field whose property repeats the previous
        // row's value takes it from there.
        private System.Data.DataRow previousImportRow;

        /// <summary>
        /// Parses one delimited line into a one-row scratch table shaped by the import structure,
        /// appends it to the section through CopyDataToTubeProTable, then recalculates. Only a Scan
        /// data source parses anything; for other types the scratch table is handed on with no
        /// columns or rows. Returns false on any exception, for example a line with fewer fields
        /// than a column index needs, a non-numeric field for a double column, or an empty
        /// delimiter setting.
        /// </summary>
        public bool ImportDataRow(ImportStructure istruc, string dataRowString)
        {
            try
            {
                // Set before anything can fail, so the flag is raised even when the method returns
                // false.
                DataChanged = true;

                System.Data.DataTable newTable = new System.Data.DataTable();

                if (DataSourceType == DataSourceTypeConstants.Scan)
                {
                    var ToDataSourceImptStructMediator = new DataStructureHandling();
                    //Setup Structure
                    foreach (KeyValuePair<string, GUI.CustomProperty> kvp in istruc.dataProperties.CustomPropertiesSortedByIndex())
                    {
                        // Columns follow the import structure's properties in index order;
                        // Category columns are still added but marked MappingType.Hidden.
                        System.Data.DataColumn newColumn = newTable.Columns.Add(kvp.Value.Name, ToDataSourceImptStructMediator.GetColumnDBTypeOf(kvp.Value.Type));
                        newColumn.Caption = kvp.Value.Caption;
                        if (kvp.Value.Type == GUI.CustomProperty.PropertyType.Category)
                        {
                            newColumn.ColumnMapping = MappingType.Hidden;
                        }
                    }

                    //Import Data
                    int index = newTable.Rows.Count;
                    // Null until one line has been imported, so the first line can never fill
                    // blanks from a previous row. Cells are looked up by column name below, so
                    // this works even though the earlier row belongs to a different scratch table.
                    System.Data.DataRow drow = previousImportRow;

                    // A delimiter setting of "[TAB]" or "[SPACE]", in any case, selects that
                    // whitespace character; any other text uses only its first character, so ";;"
                    // splits on ';'.
                    string dcd = istruc.BaseProperties.CustomProperty("Data Column Delimiter", true).Value;

                    char delim = ' ';
                    if (dcd.ToUpper() == "[TAB]")
                    {
                        delim = '\t';
                    }
                    else if (dcd.ToUpper() == "[SPACE]")
                    {
                        delim = ' ';
                    }
                    else
                    {
                        delim = istruc.BaseProperties.CustomProperty("Data Column Delimiter", true).Value.ToCharArray()[0];
                    }

                    // Split keeps empty fields, so "5,,7" with a ',' delimiter gives three fields
                    // with an empty middle one, which the repeat and zero rules below then act on.
                    string[] sarr = dataRowString.Split(delim);
                    System.Data.DataRow newRow = newTable.Rows.Add();
                    for (int i = 0; i < istruc.dataProperties.CustomProperties.Count; i++)
                    {
                        GUI.CustomProperty c = istruc.dataProperties.CustomProperties.ElementAt(i).Value;
                        string cname = c.Name;
                        int colind = i;
                        if (c.ColumnIndex != "")
                        {
                            // ColumnIndex is one-based text: "3" reads sarr[2]. An empty
                            // ColumnIndex falls back to the property's position in the dictionary,
                            // field i.
                            colind = System.Convert.ToInt32(c.ColumnIndex) - 1;
                        }

                        // An empty field takes the previous imported row's value, as text, only
                        // for properties with RepeatPreviousRowValue; other empty fields fall
                        // through to the zero or empty-string handling.
                        if ((sarr[colind] == "") && (drow != null) && (c.RepeatPreviousRowValue == true))
                        {
                            sarr[colind] = drow[cname].ToString();
                        }

                        if (newTable.Columns[cname].DataType == typeof(double))
                        {
                            //populate row datacell
                            if (sarr[colind] == "")
                            {
                                newRow[cname] = 0;
                            }
                            else
                            {
                                // Parsed with the current culture, unlike LoadDataFromFile, which
                                // uses the invariant culture; an empty field was already turned
                                // into 0 above.
                                newRow[cname] = System.Convert.ToDouble(sarr[colind], CultureInfo.CurrentCulture);
                            }
                        }
                        else
                        {
                            newRow[cname] = sarr[colind];
                        }
                    }
                    // Kept by reference, so the ReportedValue rewrites applied to this same row
                    // below are also what a later line repeats.
                    previousImportRow = newRow;

                    //Correct any Values according to what was imported
                    for (int j = index; j < newTable.Rows.Count; j++)
                    {
                        // index was 0 because the scratch table was new, so this visits just the
                        // row added above.
                        newRow = newTable.Rows[j];
                        // The rules come from the data source's own structure, not the import
                        // structure, and each rule's column is looked up by name in the scratch
                        // table; a property with a ReportedValue but no column of that name there
                        // throws, and the method returns false.
                        foreach (KeyValuePair<string, GUI.CustomProperty> kvp in dataStructure.DataProperties.CustomProperties)
                        {
                            if ((kvp.Value.ReportedValue != null) && (kvp.Value.ReportedValue != ""))
                            {
                                // ReportedValue holds "key=value" pairs split on ';', compared
                                // case-insensitively with the cell text. The first matching key
                                // replaces the cell and stops. A DEFAULT pair replaces it whenever
                                // reached but does not stop, so later pairs compare against the
                                // new text. With "1=Pass;2=Fail;DEFAULT=Unknown", "2" becomes
                                // "Fail" and "7" becomes "Unknown"; with "DEFAULT=Unknown;1=Pass",
                                // "1" becomes "Unknown".
                                foreach (var item in kvp.Value.ReportedValue.Split(';'))
                                {
                                    var cv = item.Split('=');
                                    if (newRow[kvp.Value.Name].ToString().ToUpper() == cv[0].ToUpper())
                                    {
                                        newRow[kvp.Value.Name] = cv[1];
                                        break;
                                    }
                                    else if (cv[0].ToUpper() == "DEFAULT")
                                    {
                                        newRow[kvp.Value.Name] = cv[1];
                                    }
                                }
                            }
                        }
                    }
                }

                // Copies the scratch table into the section with Append; Calculate then runs on
                // the updated data.
                new ImportStructureHandling().CopyDataToTubeProTable(istruc, Section, newTable, DataImportActionEnum.Append);
                Calculate();

                return true;

            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Renames columns from "oldName=newName" pairs separated by ';'. The try wraps the whole
        /// loop, so the first pair that fails, such as one without '=', silently ends all remaining
        /// renames while earlier ones stay done.
        /// </summary>
        void renameAliasColumns(string aliasColumns)
        {
            try
            {
                //Replace MDB aliases with friendly names
                if (!string.IsNullOrEmpty(aliasColumns))
                {
                    foreach (var item in aliasColumns.Split(';'))
                    {
                        var sc = item.Split('=');
                        RenameColumn(sc[0], sc[1]);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Stored as the text "Yes" or "No" in the DMS Table base property; the getter compares
        /// case-sensitively, so "yes" or any other text reads as false.
        /// </summary>
        public bool IsDmsTable
        {
            get { return BaseProperties.CustomProperty("DMS Table", true).Value == "Yes"; }
            set
            {
                if (value)
                    BaseProperties.CustomProperty("DMS Table", true).Value = "Yes";
                else
                    BaseProperties.CustomProperty("DMS Table", true).Value = "No";
            }
        }

        /// <summary>
        /// Writes the connection string, the select statement built by GetSelectionString from the
        /// table name and SQL text, and the alias list into the import structure, then runs the
        /// structure-based overload. A supplied structure is changed in place; when none is given a
        /// new one is created. Returns false if any step throws.
        /// </summary>
        public bool ImportAndMergeDataTable(string ConnectionString, string table, string sqlString, DataImportActionEnum action, string aliasColumns = "", ImportStructure istruc = null)
        {
            try
            {
                if (istruc == null)
                {
                    istruc = new ImportStructure(false);
                }
                var importStructMedi = new ImportStructureHandling();
                istruc.BaseProperties.CustomProperty("Connection String", true).Value = ConnectionString;
                istruc.BaseProperties.CustomProperty("Select Statement", true).Value = importStructMedi.GetSelectionString(table, sqlString);
                istruc.BaseProperties.CustomProperty("MDB Alias Columns", true).Value = aliasColumns;

                return ImportAndMergeDataTable(istruc, action);

            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Runs the import structure's select statement over OLE DB and merges the result into the
        /// section when Section is set, otherwise into this source's own table. Then renames alias
        /// columns, reloads the structure from the table, passes list values to bound columns,
        /// recalculates and applies ReportedValue rules to newly added rows. Returns false on any
        /// exception, including connection or query failures; changes made before the failure
        /// remain.
        /// </summary>
        public bool ImportAndMergeDataTable(ImportStructure istruc, DataImportActionEnum action)
        {
            try
            {
                var DataStructureMediator = new DataStructureHandling();

                // Without a section, data lands in dataTable, so it first gains a column for each
                // import property not already present; structure keys are upper-case names, so
                // "Depth" and "DEPTH" count as the same property.
                if (Section == null)
                {
                    //Setup Structure
                    foreach (KeyValuePair<string, GUI.CustomProperty> kvp in istruc.dataProperties.CustomPropertiesSortedByIndex())
                    {
                        if (!dataStructure.DataProperties.CustomProperties.ContainsKey(kvp.Value.Name.ToUpper()))
                        {
                            //Make working copy of custom property object and add it to the datasource structures... Don't directly use the CustomProperty object handed to the function!!
                            var newP = kvp.Value.Clone();
                            dataStructure.DataProperties.CustomProperties.Add(newP.Name.ToUpper(), newP);
                            System.Data.DataColumn newColumn = dataTable.Columns.Add(kvp.Value.Name, DataStructureMediator.GetColumnDBTypeOf(kvp.Value.Type));
                            newColumn.Caption = kvp.Value.Caption;
                            if (kvp.Value.Type == GUI.CustomProperty.PropertyType.Category)
                            {
                                newColumn.ColumnMapping = MappingType.Hidden;
                            }
                        }
                    }
                }

                var recordCount = 0;
                // The connection is opened here and disposed at the end of this block, so
                // everything below that uses the query result runs while it is open.
                using (System.Data.OleDb.OleDbConnection OleDbConn = new System.Data.OleDb.OleDbConnection(istruc.BaseProperties.CustomProperty("Connection String", true).Value))
                {
                    OleDbConn.Open();

                    var sqlstring = istruc.BaseProperties.CustomProperty("Select Statement", true).Value;
                    OleDbCommand dbCommand = new OleDbCommand(sqlstring, OleDbConn);
                    OleDbDataAdapter objDataAdapter = new OleDbDataAdapter(dbCommand);

                    //Store current record count
                    if (action == DataImportActionEnum.Replace)
                    {
                        // Replace empties dataTable even when the fetched rows will go to the
                        // section instead.
                        dataTable.Rows.Clear();
                    }
                    // Rows at or beyond this count are the ones this import adds; the correction
                    // loop below starts here so earlier rows are not rewritten again.
                    recordCount = dataTable.Rows.Count;

                    if (Section != null)
                    {
                        var sourceTbl = new System.Data.DataTable();
                        // With a section, rows are fetched into a separate table and copied across
                        // using the requested action, leaving dataTable's rows as they are.
                        objDataAdapter.Fill(sourceTbl);
                        new ImportStructureHandling().CopyDataToTubeProTable(istruc, Section, sourceTbl, action);
                    }
                    else
                    {
                        // Fill appends the query rows to dataTable, matching result columns to
                        // table columns by name; result columns with no match are added, the
                        // adapter's default behaviour.
                        objDataAdapter.Fill(dataTable);
                    }

                    //Rename alias columns
                    renameAliasColumns(istruc.BaseProperties.CustomProperty("MDB Alias Columns", true).Value);

                    // Reloads the structure from the table after the alias renames, so the
                    // properties match the final column names.
                    dataStructure.LoadStructureFromDataTable(this, dataTable, true);

                    //Bind related fields
                    foreach (KeyValuePair<string, GUI.CustomProperty> kvp in dataStructure.DataProperties.CustomProperties)
                    {
                        if (!string.IsNullOrEmpty(kvp.Value.BoundColumnName))
                        {
                            try
                            {
                                // A property whose BoundColumnName names another property passes
                                // its ListValues on to it; a failure for one property is ignored
                                // so the others still bind.
                                if (!string.IsNullOrEmpty(kvp.Value.ListValues) && dataStructure.DataProperties.CustomProperties.ContainsKey(kvp.Value.BoundColumnName.ToUpper()))
                                {
                                    dataStructure.DataProperties.CustomProperties[kvp.Value.BoundColumnName.ToUpper()].ListValues = kvp.Value.ListValues;
                                }
                            }
                            catch { }
                        }
                    }

                    DataChanged = true;
                    // Calculate runs here on the imported values and again below once the
                    // ReportedValue rules have changed them.
                    Calculate();

                    //Correct any Values according to what was imported
                    for (int j = recordCount; j < dataTable.Rows.Count; j++)
                    {
                        var drow = dataTable.Rows[j];
                        // The rules here come from the import structure, and each one rewrites the
                        // column named by the property's BoundColumnName, not by its own name; a
                        // property with a ReportedValue but no usable BoundColumnName throws, and
                        // the method returns false.
                        for (int i = 0; i < istruc.dataProperties.CustomProperties.Count; i++)
                        {
                            GUI.CustomProperty c = istruc.dataProperties.CustomProperties.ElementAt(i).Value;
                            var CVstr = c.ReportedValue;
                            if ((CVstr != null) && (CVstr != ""))
                            {

                                var cvarr = CVstr.Split(';');
                                foreach (var item in cvarr)
                                {
                                    var cv = item.Split('=');
                                    // Same key and DEFAULT pairs as in ImportDataRow, plus a
                                    // CONVERSIONFACTOR key that multiplies the cell by the number
                                    // after '=' and, like DEFAULT, does not stop the scan: a cell
                                    // of 2 with "CONVERSIONFACTOR=25.4" becomes 50.8.
                                    if (drow[c.BoundColumnName].ToString().ToUpper() == cv[0].ToUpper())
                                    {
                                        drow[c.BoundColumnName] = cv[1];
                                        break;
                                    }
                                    else if (cv[0].ToUpper() == "DEFAULT")
                                    {
                                        drow[c.BoundColumnName] = cv[1];
                                    }
                                    else if (cv[0].ToUpper().Trim() == "CONVERSIONFACTOR")
                                    {
                                        // Both operands are converted with the current culture; a
                                        // non-numeric cell throws and ends the import with false.
                                        drow[c.BoundColumnName] = Convert.ToDouble(drow[c.BoundColumnName]) * Convert.ToDouble(cv[1]);
                                    }

                                }
                            }

                        }

                    }
                    Calculate();
                }

                return true;

            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Replaces this source's table with one built from the import structure and filled from
        /// the delimited text file it names, names the source after the file, applies the data
        /// source's ReportedValue rules and recalculates. Returns false if there is no data
        /// structure or on any exception. Because dataTable is replaced first, a failure part-way
        /// leaves the new, partly filled table in place.
        /// </summary>
        public bool LoadDataFromFile(ImportStructure istruc)
        {
            try
            {
                if (dataStructure != null)
                {
                    dataTable = new System.Data.DataTable();

                    //setup dynamic datatable
                    var DataStructureMediator = new DataStructureHandling();
                    foreach (KeyValuePair<string, GUI.CustomProperty> kvp in istruc.dataProperties.CustomPropertiesSortedByIndex())
                    {
                        System.Data.DataColumn newColumn = dataTable.Columns.Add(kvp.Value.Name, DataStructureMediator.GetColumnDBTypeOf(kvp.Value.Type));
                        newColumn.Caption = kvp.Value.Caption;
                        if (kvp.Value.Type == GUI.CustomProperty.PropertyType.Category)
                        {
                            newColumn.ColumnMapping = MappingType.Hidden;
                        }
                    }

                    //import data
                    BaseProperties.CustomProperties["NAME"].Value = Path.GetFileNameWithoutExtension(istruc.DataFilename);
                    // The file name without extension became the source name just above; the full
                    // path is kept here.
                    BaseProperties.CustomProperty("Data Filename", true).Value = istruc.DataFilename;

                    using (System.IO.StreamReader sr = System.IO.File.OpenText(istruc.DataFilename))
                    {

                        // Data Start Row is the number of lines skipped before data: "2" skips two
                        // header lines and reads from the third, "0" reads from the first.
                        for (int i = 0; i < System.Convert.ToInt32(istruc.BaseProperties.CustomProperty("Data Start Row", true).Value); i++)
                        {
                            sr.ReadLine();
                        }

                        while (!sr.EndOfStream)
                        {
                            //get line
                            string line = sr.ReadLine();

                            // Resolved for each line by the same rules as in ImportDataRow: [TAB],
                            // [SPACE] or the setting's first character.
                            string dcd = istruc.BaseProperties.CustomProperty("Data Column Delimiter", true).Value;

                            char delim = ' ';
                            if (dcd.ToUpper() == "[TAB]")
                            {
                                delim = '\t';
                            }
                            else if (dcd.ToUpper() == "[SPACE]")
                            {
                                delim = ' ';
                            }
                            else
                            {
                                delim = istruc.BaseProperties.CustomProperty("Data Column Delimiter", true).Value.ToCharArray()[0];
                            }

                            string[] sarr = line.Split(delim);
                            // Every line is stored as a row, except an empty last line.
                            if (sr.EndOfStream == false || line != "")
                            {
                                System.Data.DataRow drow = dataTable.Rows.Add();
                                // Fields map to columns by position only, ignoring any
                                // ColumnIndex; a line with fewer fields than columns throws and
                                // ends the whole load with false. An empty line that is not the
                                // last splits into one empty field, so it only fits a
                                // single-column table.
                                for (int i = 0; i < dataTable.Columns.Count; i++)
                                {
                                    if (dataTable.Columns[i].DataType == typeof(double))
                                    {
                                        //populate row datacell
                                        if (sarr[i] == "")
                                        {
                                            drow[i] = 0;
                                        }
                                        else
                                        {
                                            // Parsed with the invariant culture, so decimals must
                                            // use '.'; an empty field became 0 above.
                                            drow[i] = System.Convert.ToDouble(sarr[i], CultureInfo.InvariantCulture);
                                        }

                                    }
                                    else
                                    {
                                        drow[i] = sarr[i];
                                    }
                                }
                            }


                        }
                    }

                    //Correct any Values according to what was imported
                    for (int j = 0; j < dataTable.Rows.Count; j++)
                    {
                        var drow = dataTable.Rows[j];
                        // Rule i is applied to column i, so this relies on the data source's
                        // property order matching the column order built from the import
                        // structure. Every row is processed, and a CONVERSIONFACTOR pair is
                        // treated as an ordinary key here.
                        for (int i = 0; i < dataStructure.DataProperties.CustomProperties.Count; i++)
                        {
                            GUI.CustomProperty c = dataStructure.DataProperties.CustomProperties.ElementAt(i).Value;
                            var CVstr = c.ReportedValue;
                            if ((CVstr != null) && (CVstr != ""))
                            {

                                var cvarr = CVstr.Split(';');
                                foreach (var item in cvarr)
                                {
                                    var cv = item.Split('=');
                                    if (drow[i].ToString().ToUpper() == cv[0].ToUpper())
                                    {
                                        drow[i] = cv[1];
                                        break;
                                    }
                                    else if (cv[0].ToUpper() == "DEFAULT")
                                    {
                                        drow[i] = cv[1];
                                    }

                                }
                            }

                        }
                    }
                    Calculate();

                    return true;
                }

                // Without a data structure nothing is loaded and the existing table is left as it
                // was.
                return false;

            }
            catch (Exception)
            {
                return false;
            }

        }

        #endregion

        /// <summary>
        /// Uses the single shared data-source editor: it is initialised for this source and becomes
        /// its render form, so calling this for another source reinitialises the same editor.
        /// </summary>
        public override void SetupView()
        {
            var ed = Globals.DataSourceEditor;
            ed.InitDataSourceView(this);
            RenderForm = ed;
        }

        /// <summary>
        /// Rewinds msLayout, restores the first grid view's layout from it and closes the stream; a
        /// null or empty stream leaves the layout unchanged, and every exception is swallowed.
        /// </summary>
        public void RestoreSaveLayout()
        {
            try
            {
                if (msLayout != null)
                {
                    if (msLayout.Length > 0)
                    {
                        msLayout.Position = 0;
                        GridViews[0].RestoreLayoutFromStream(msLayout);

                        msLayout.Close();
                    }

                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Searches this source's own counter list, comparing trimmed names case-sensitively, and
        /// returns the first match's value as text; an unknown name or any error gives "".
        /// </summary>
        public override string GetCounterValue(string name, bool excludeMacros = false)
        {
            try
            {
                foreach (_counter c in counters)
                {
                    if (c.Name.Trim() == name.Trim())
                    {
                        return System.Convert.ToString(c.Value);
                    }
                }
                return "";
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Asks the project rather than the local counter list; null if the project call throws.
        /// </summary>
        public override Counter GetCounter(string name)
        {
            try
            {

                return _project.GetDataSourceCounter(this, name);

            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Updates the first counter whose name matches exactly, case-sensitive and untrimmed, or
        /// appends a new one. The lookup rules differ between members: SetCounterValue("a", 1) then
        /// SetCounterValue("A", 2) keeps two counters, RemoveCounter("a") removes whichever comes
        /// first, and GetCounterValue(" a ") finds "a".
        /// </summary>
        public void SetCounterValue(string name, object value)
        {
            try
            {
                foreach (_counter c in counters)
                {
                    if (c.Name == name)
                    {
                        c.Value = value;
                        return;
                    }
                }

                _counter newc = new _counter();
                newc.Name = name;
                newc.Value = value;
                counters.Add(newc);

            }
            catch { }
        }

        /// <summary>
        /// Replaces the list instead of clearing it, so anyone still holding the old list keeps its
        /// contents.
        /// </summary>
        public void ResetCounters()
        {

            counters = new List<_counter>();

        }

        /// <summary>
        /// Removes only the first counter whose name matches ignoring case.
        /// </summary>
        public void RemoveCounter(string name)
        {

            try
            {
                foreach (_counter c in counters)
                {
                    if (c.Name.ToUpper() == name.ToUpper())
                    {
                        // Leaving the loop right after Remove matters: continuing a foreach over a
                        // List after changing it throws InvalidOperationException.
                        counters.Remove(c);
                        break;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Names come out in list order; counters whose names differ only in case both appear.
        /// </summary>
        public List<string> CounterNames()
        {
            List<string> a = new List<string>();
            foreach (_counter c in counters)
            {
                a.Add(c.Name);
            }
            return a;
        }

        /// <summary>
        /// Unlike the counter lookup, macro names compare ignoring case and without trimming; ""
        /// when none matches or on error.
        /// </summary>
        public override string GetMacroValue(string name)
        {

            try
            {
                foreach (_macro c in macros)
                {
                    if (c.Name.ToUpper() == name.ToUpper())
                    {
                        return System.Convert.ToString(c.Value);
                    }
                }
                return "";
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Updates the first macro whose name matches ignoring case, or appends one, so macros set
        /// only through here stay unique by case-insensitive name.
        /// </summary>
        public void SetMacroValue(string name, object value)
        {
            try
            {
                foreach (_macro c in macros)
                {
                    if (c.Name.ToUpper() == name.ToUpper())
                    {
                        c.Value = value;
                        return;
                    }
                }

                _macro newc = new _macro();
                newc.Name = name;
                newc.Value = value;
                macros.Add(newc);

            }
            catch { }
        }

        /// <summary>
        /// Resolved by the project, like GetCounter; any exception yields null.
        /// </summary>
        public override Macro GetMacro(string name)
        {
            try
            {
                try
                {
                    return _project.GetDataSourceMacro(this, name);
                }
                catch
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }

        public void RemoveMacro(string name)
        {

            try
            {
                foreach (_macro c in macros)
                {
                    if (c.Name.ToUpper() == name.ToUpper())
                    {
                        // Break right after Remove for the same reason as in RemoveCounter.
                        macros.Remove(c);
                        break;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Replaces the list, as ResetCounters does.
        /// </summary>
        public void ResetMacros()
        {

            macros = new List<_macro>();

        }

        /// <summary>
        /// Returns a base property's value or, when the property is bound to a data column, that
        /// column's value at the property's RecordIndex (-1 active record, -2 last row, otherwise
        /// that row). A failed column read comes back as null, while an exception here gives "".
        /// </summary>
        public override string PropertyValue(string name)
        {
            try
            {
                GUI.CustomProperty cp = BaseProperties.CustomProperty(name, true);
                if (cp.IsBoundDataColumnValue)
                {
                    return GetColumnValue(cp.Name, cp.RecordIndex);
                }
                else
                {
                    return BaseProperties.CustomProperty(name, true).Value;
                }

            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Copies each data property's Value into the active record, skipping the property named
        /// exactly "ID". Number values are parsed with the invariant culture outside any try, so a
        /// non-numeric value throws to the caller after earlier columns have already been written.
        /// </summary>
        public void UpdateDataTableFromProperties()
        {
            foreach (KeyValuePair<string, GUI.CustomProperty> kvp in dataStructure.DataProperties.CustomPropertiesSortedByIndex())
            {
                if (kvp.Value.Name != "ID")
                {
                    switch (kvp.Value.Type)
                    {
                        case GUI.CustomProperty.PropertyType.Number:
                            SetColumnValue(kvp.Value.Name, System.Convert.ToDouble(kvp.Value.Value, CultureInfo.InvariantCulture));
                            break;
                        case GUI.CustomProperty.PropertyType.ProjectBinaryProperty:
                            // Binary properties write BValue instead of Value.
                            SetColumnValue(kvp.Value.Name, kvp.Value.BValue);
                            break;
                        default:
                            SetColumnValue(kvp.Value.Name, kvp.Value.Value);
                            break;
                    }
                }
            }

        }

        /// <summary>
        /// Reads one cell as text. A name like "Depth[3]" reads column "Depth" and also sets
        /// ActiveRecordIndex to 3 for every later call; text after '[' is dropped. When
        /// ActiveFilterRow is set it is read instead of the indexed row, though the bracket still
        /// moves ActiveRecordIndex. A DBNull cell gives "", while a bad index or unknown column
        /// gives null.
        /// </summary>
        public override string GetColumnValue(string columnName)
        {
            try
            {
                System.Data.DataRow dr;

                if (columnName.Contains('[') && columnName.Contains(']'))
                {
                    int openSquareBr = columnName.IndexOf('[');
                    int closeSquareBr = columnName.IndexOf(']');
                    // The index is the text between the first '[' and the first ']': "Depth[12]"
                    // gives 12, while "Depth[x]" throws and the method returns null.
                    int newRecordIndex = System.Convert.ToInt32(columnName.Substring(openSquareBr + 1, closeSquareBr - openSquareBr - 1));

                    columnName = columnName.Substring(0, openSquareBr);
                    ActiveRecordIndex = newRecordIndex;
                }

                if (ActiveFilterRow != null)
                {
                    dr = ActiveFilterRow;
                }
                else
                {
                    dr = dataTable.Rows[ActiveRecordIndex];
                }
                return dr[columnName].ToString();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Same row choice and bracket handling as GetColumnValue, but formats the cell for SQL
        /// text: string cells are wrapped in single quotes with inner quotes doubled, so O'Neil
        /// becomes 'O''Neil'. Other types use plain ToString, so a double follows the current
        /// culture and a DBNull cell gives "" rather than NULL.
        /// </summary>
        public string GetColumnValueSQLFormat(string columnName)
        {
            try
            {
                System.Data.DataRow dr;

                if (columnName.Contains('[') && columnName.Contains(']'))
                {
                    int openSquareBr = columnName.IndexOf('[');
                    int closeSquareBr = columnName.IndexOf(']');
                    int newRecordIndex = System.Convert.ToInt32(columnName.Substring(openSquareBr + 1, closeSquareBr - openSquareBr - 1));

                    columnName = columnName.Substring(0, openSquareBr);
                    ActiveRecordIndex = newRecordIndex;
                }

                if (ActiveFilterRow != null)
                {
                    dr = ActiveFilterRow;
                }
                else
                {
                    dr = dataTable.Rows[ActiveRecordIndex];
                }
                if (dr[columnName].GetType() == typeof(string))
                {
                    return "'" + dr[columnName].ToString().Replace("'", "''") + "'";
                }
                else
                {
                    return dr[columnName].ToString();
                }

            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Same row choice and bracket handling as GetColumnValue, returning the cell as a byte
        /// array. The column must also have a data property with the same upper-case name and the
        /// cell must hold a byte array; otherwise, including DBNull, the result is null.
        /// </summary>
        public byte[] GetColumnValueB(string columnName)
        {
            try
            {
                System.Data.DataRow dr;

                if (columnName.Contains('[') && columnName.Contains(']'))
                {
                    int openSquareBr = columnName.IndexOf('[');
                    int closeSquareBr = columnName.IndexOf(']');
                    int newRecordIndex = System.Convert.ToInt32(columnName.Substring(openSquareBr + 1, closeSquareBr - openSquareBr - 1));

                    columnName = columnName.Substring(0, openSquareBr);
                    ActiveRecordIndex = newRecordIndex;
                }

                if (ActiveFilterRow != null)
                {
                    dr = ActiveFilterRow;
                }
                else
                {
                    dr = dataTable.Rows[ActiveRecordIndex];
                }
                var fakeRet = dataStructure.DataProperties.CustomProperties[columnName.ToUpper()];
                return (byte[])dr[columnName];
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// recordIndex -1 defers to the active-record read with its bracket and filter handling, -2
        /// reads the last row (null when the table is empty), and any other value reads that row
        /// directly, ignoring ActiveFilterRow.
        /// </summary>
        public string GetColumnValue(string columnName, int recordIndex)
        {
            try
            {
                if (recordIndex == -1)
                {
                    return GetColumnValue(columnName);
                }
                else if (recordIndex == -2)
                {
                    return dataTable.Rows[dataTable.Rows.Count - 1][columnName].ToString();
                }
                else
                {
                    return dataTable.Rows[recordIndex][columnName].ToString();
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Handles -1 and explicit indexes like the string version; -2 has no special case, fails
        /// the row lookup and gives null.
        /// </summary>
        public object GetColumnValueB(string columnName, int recordIndex)
        {
            try
            {
                if (recordIndex == -1)
                {
                    return GetColumnValueB(columnName);
                }
                else
                {
                    return (byte[])dataTable.Rows[recordIndex][columnName];
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Gets value from column using lookup method
        /// </summary>
        /// <param name="columnToReturn">column to return value from one the rows that match the query</param>
        /// <param name="function">query method: Value, Min, Max or Linear</param>
        /// <param name="columns">go through list and create a query string into the data table using true or false to append to it</param>
        /// <returns></returns>
        public string GetColumnValue(string columnToReturn, string function, List<ColumnPair> columns)
        {
            // Only columns[0] is used except in the LINEAR range case, which also reads
            // columns[1]. colValue goes into the DataTable filter text as it is, so for exact, MIN
            // and MAX a string value must carry its own quotes. Any failure, including no matching
            // row, returns null.
            try
            {
                switch (function)
                {
                    // Any function text other than the listed upper-case names, lower-case "min"
                    // included, is treated as an exact match and returns the first matching row's
                    // cell.
                    default:
                        //find exact match and return
                        return dataTable.Select(columns[0].colName + " = " + columns[0].colValue)[0][columnToReturn].ToString();

                    // Returns the cell from the row with the largest key strictly below the value:
                    // keys 1, 2, 3, 4 and value 2.5 pick the row with key 2, and value 2 picks key
                    // 1.
                    case "MIN":
                        //find lowest match
                        double minVal = Convert.ToDouble(dataTable.Select(columns[0].colName + " < " + columns[0].colValue, columns[0].colName + " DESC")[0][columnToReturn], CultureInfo.InvariantCulture);
                        return minVal.ToString();

                    // Returns the cell from the row with the smallest key strictly above the
                    // value: keys 1, 2, 3, 4 and value 2.5 pick key 3. The cell passes through
                    // double, so a non-numeric cell fails.
                    case "MAX":
                        //find highest match
                        return Convert.ToDouble(dataTable.Select(columns[0].colName + " > " + columns[0].colValue, columns[0].colName + " ASC")[0][columnToReturn], CultureInfo.InvariantCulture).ToString();

                    case "LINEAR":
                    case "LIN":
                    case "LERP":
                        // A "start-end" columnToReturn names a range of column positions whose
                        // column names are numeric x values; the selected row's cells in that
                        // range are the y values, interpolated at the position given by
                        // columns[1].
                        if (columnToReturn.Contains("-"))
                        {
                            //use linear interpolation to return a result from columns within the row by using the colName to represent the x value, 
                            //and the colValue to represent the X1 value if anything is in the X1 value, 
                            //and the columnToReturn column names to represent and Y value ranges such as: 6-11 or 7-11.
                            //ColumnNames must be integers or there will be an error
                            //example returns a y value for an x position 2.15: GetColumnValue("6-11", LINEAR, |2.15||2.75|)

                            //fetch actual value for scan position
                            double secondPosition = 0;

                            // The position is columns[1].colValue, or its colName when colValue is
                            // empty; text that does not parse leaves it at 0.
                            if (columns[1].colValue.ToString() == "")
                            {
                                double.TryParse(columns[1].colName.ToString(), out secondPosition);
                            }
                            else
                            {
                                double.TryParse(columns[1].colValue.ToString(), out secondPosition);
                            }

                            //Init the row to get data from
                            System.Data.DataRow[] drows;
                            // With an empty colValue, colName is used as a complete filter
                            // expression; otherwise the row is found by colName = 'colValue'. Only
                            // the first matching row is used.
                            if (columns[0].colValue.ToString() == "")
                                drows = dataTable.Select(columns[0].colName);
                            else
                                drows = dataTable.Select(columns[0].colName + " = '" + columns[0].colValue + "'");
                            System.Data.DataRow drow = drows[0];

                            //Init the ColumnName Range to search
                            string[] cc = columnToReturn.Split('-');
                            int colStart = System.Convert.ToInt32(cc[0]);
                            int colEnd = System.Convert.ToInt32(cc[1]);

                            //loop through column names until find location of our position
                            double x1 = 0;
                            // The lower bound starts at the range's first column, and a position
                            // below it is raised to it, so the result is taken from the first
                            // point rather than extrapolated.
                            x1 = Static.HelperFunctions.Val(dataTable.Columns[colStart].ColumnName);
                            double y1 = System.Convert.ToDouble(drow[colStart], CultureInfo.InvariantCulture);
                            if (secondPosition < x1) { secondPosition = x1; }

                            var newColStart = colStart;
                            for (int j = (colStart + 1); j <= colEnd; j++)
                            {
                                double x;
                                x = x1;
                                x = Static.HelperFunctions.Val(dataTable.Columns[j].ColumnName);
                                // Walks forward while column names are at or below the position,
                                // so x1/y1 end at the last column not above it. With names 1 to 6
                                // in positions 6 to 11 and position 2.15, x1 becomes 2 at position
                                // 7, and the walk stops at 3.
                                if (x <= secondPosition)
                                {
                                    x1 = x;
                                    y1 = System.Convert.ToDouble(drow[j], CultureInfo.InvariantCulture);
                                    newColStart = j;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            double x2 = 0;
                            x2 = Static.HelperFunctions.Val(dataTable.Columns[colEnd].ColumnName);
                            double y2 = 0;
                            // A position beyond the last column name returns "0".
                            if (secondPosition > x2)
                            {
                                return "0";
                            }
                            else
                            {
                                // Walks back from the end while names are at or above the
                                // position, stopping before newColStart, so in the example x2 ends
                                // as 3. An empty cell keeps the earlier y2, which starts at 0. If
                                // the names ascend and the position equals the last name, the
                                // forward walk already reached the end, this loop does not run,
                                // and y2 stays 0.
                                for (int j = colEnd; j > (newColStart); j--)
                                {
                                    double x;
                                    x = x2;
                                    x = Static.HelperFunctions.Val(dataTable.Columns[j].ColumnName);
                                    if (x >= secondPosition)
                                    {
                                        x2 = x;
                                        if (drow[j].ToString() != "")
                                        {
                                            y2 = System.Convert.ToDouble(drow[j], CultureInfo.InvariantCulture);
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }

                            // The bracketing points and the position go to CurveFit.Linear; the
                            // text result follows the current culture.
                            double newpr = new CurveFit().Linear(secondPosition, x1, x2, y1, y2);
                            return newpr.ToString();

                        }
                        else
                        {
                            //do linear interpolation fit function (old linear interpolation method which is the same as the 'between' method in TubeTerminal)
                            //where start is not actually the start of the linear interpolation method and end is not actually the end of it.  
                            double xval = System.Convert.ToDouble(columns[0].colValue.ToString(), CultureInfo.InvariantCulture);
                            // Without a range, the row with the largest key at or below the value
                            // gives x1/y1 and the row with the smallest key at or above gives
                            // x2/y2: keys 10 and 20 with value 14 give 10 and 20. An exact key
                            // selects the same row twice, and a value outside the key range finds
                            // no row and returns null.
                            System.Data.DataRow resda = dataTable.Select(columns[0].colName + " <= " + columns[0].colValue, columns[0].colName + " DESC")[0];
                            double x1 = System.Convert.ToDouble(resda[columns[0].colName], CultureInfo.InvariantCulture);
                            double y1 = System.Convert.ToDouble(resda[columnToReturn], CultureInfo.InvariantCulture);

                            System.Data.DataRow resdb = dataTable.Select(columns[0].colName + " >= " + columns[0].colValue, columns[0].colName + " ASC")[0];
                            double x2 = System.Convert.ToDouble(resdb[columns[0].colName], CultureInfo.InvariantCulture);
                            double y2 = System.Convert.ToDouble(resdb[columnToReturn], CultureInfo.InvariantCulture);

                            double newIV = new CurveFit().Linear(xval, x1, x2, y1, y2);

                            return newIV.ToString();
                        }
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Writes to ActiveRecordIndex; the target overload skips a missing column and swallows
        /// errors such as a bad index or a value the column type rejects.
        /// </summary>
        public void SetColumnValue(string columnName, string value)
        {
            try
            {
                SetColumnValue(columnName, value, ActiveRecordIndex);
            }
            catch
            {

            }

        }

        /// <summary>
        /// Only existing columns are written; a missing column, an out-of-range index or a rejected
        /// value leaves the table unchanged with no error.
        /// </summary>
        public void SetColumnValue(string columnName, string value, int recordIndex)
        {
            try
            {
                if (dataTable.Columns.Contains(columnName))
                {
                    dataTable.Rows[recordIndex][columnName] = value;
                }
            }
            catch
            {

            }

        }
        public void SetColumnValue(string columnName, double value)
        {
            try
            {
                SetColumnValue(columnName, value, ActiveRecordIndex);
            }
            catch
            {

            }

        }
        public void SetColumnValue(string columnName, double value, int recordIndex)
        {
            try
            {
                if (dataTable.Columns.Contains(columnName))
                {
                    dataTable.Rows[recordIndex][columnName] = value;
                }
            }
            catch
            {

            }

        }
        public void SetColumnValue(string columnName, int value)
        {
            try
            {
                SetColumnValue(columnName, value, ActiveRecordIndex);
            }
            catch
            {

            }
        }

        public void SetColumnValue(string columnName, int value, int recordIndex)
        {
            try
            {
                if (dataTable.Columns.Contains(columnName))
                {
                    dataTable.Rows[recordIndex][columnName] = value;
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Has no try of its own, but the overload it calls catches everything.
        /// </summary>
        public void SetColumnValue(string columnName, object value)
        {
            SetColumnValue(columnName, value, ActiveRecordIndex);
        }

        /// <summary>
        /// Writes binary data. The column needs a data property with the same upper-case name, and
        /// the value must be a byte array; otherwise nothing is written and the error is swallowed.
        /// Image properties are decoded and re-encoded as JPEG first, and shrunk when LimitMaxSize
        /// is set and either side exceeds its limit.
        /// </summary>
        public void SetColumnValue(string columnName, object value, int recordIndex)
        {
            try
            {
                if (dataTable.Columns.Contains(columnName))
                {

                    var tprop = dataStructure.DataProperties.CustomProperties[columnName.ToUpper()];

                    if (tprop.Type == GUI.CustomProperty.PropertyType.Image)
                    {
                        if (tprop.LimitMaxSize)
                        {
                            var img = ((byte[])value).ByteArrayToImage();
                            if ((img.Width > tprop.MaxWidth) || (img.Height > tprop.MaxHeight))
                            {
                                Size ntsize = new Size();
                                // ar is width over height, used to keep the shape when one side is
                                // fixed.
                                float ar = img.Width / (float)(img.Height);
                                // When the width is over, it becomes MaxWidth and the height
                                // follows the ratio: 1600x1200 with 800x800 limits gives ar 1.333
                                // and 800x600. Otherwise the height becomes MaxHeight and the
                                // width follows: 600x1200 with the same limits gives 400x800.
                                if (img.Width > tprop.MaxWidth)
                                {
                                    ntsize.Width = tprop.MaxWidth;
                                    // A zero MaxWidth uses MaxHeight as the width; the height
                                    // branch below does the same the other way round.
                                    if (ntsize.Width == 0) { ntsize.Width = tprop.MaxHeight; }
                                    ntsize.Height = (int)(ntsize.Width / ar);
                                }
                                else
                                {
                                    ntsize.Height = tprop.MaxHeight;
                                    if (ntsize.Height == 0) { ntsize.Height = tprop.MaxWidth; }
                                    ntsize.Width = (int)(ntsize.Height * ar);
                                }

                                value = new ImageHandling().ResizeImage(img, ntsize, true).ImagetoJPEGByteArray();
                            }
                        }
                        else
                        {
                            // Without a size limit the image is still decoded and re-encoded, so
                            // every stored image ends up as JPEG bytes.
                            value = ((byte[])value).ByteArrayToImage().ImagetoJPEGByteArray();
                        }
                    }



                    dataTable.Rows[recordIndex][columnName] = (byte[])value;
                }
            }
            catch
            {

            }

        }

        /// <summary>
        /// Returns the column's .NET type name, such as "System.Double", or "" when the column does
        /// not exist.
        /// </summary>
        public string GetColumnType(string columnName)
        {
            try
            {
                return dataTable.Columns[columnName].DataType.ToString();
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the column's cells as text in row order. Any ';' in the name is removed first,
        /// and with onlyUnique each text is kept only at its first occurrence. Returns null if the
        /// column does not exist.
        /// </summary>
        public List<string> GetColumnValues(string columnName, bool onlyUnique = false, string BoundSortFilter = "")
        {
            try
            {
                columnName = columnName.Replace(";", "");
                List<string> ret = new List<string>();
                foreach (System.Data.DataRow c in dataTable.Rows)
                {
                    if (!onlyUnique)
                    {
                        ret.Add(c[columnName].ToString());
                    }
                    else
                    {
                        if (!ret.Contains(c[columnName].ToString()))
                        {
                            ret.Add(c[columnName].ToString());
                        }
                    }
                }
                return ret;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Builds one text per row from the named columns' cells, separated by ';', leaving out the
        /// last name in the array. For {"ID","Name",""}, as GetSelectionRecordList gets from
        /// "ID;Name;", a row gives "1;Pump"; {"ID","Name"} gives "1;", and so does {"ID"}.
        /// </summary>
        public override List<string> GetColumnValues(string[] a)
        {
            try
            {
                List<string> ret = new List<string>();
                foreach (System.Data.DataRow c in dataTable.Rows)
                {
                    string b = c[a[0]].ToString() + ";";
                    for (int i = 1; i < a.Length - 1; i++)
                    {
                        b += c[a[i]].ToString();
                        if (i < a.Length - 2) { b += ";"; }

                    }
                    ret.Add(b);

                }
                return ret;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Appends to and returns the caller's own list; on failure the rows added so far stay in
        /// it.
        /// </summary>
        public override List<string> GetColumnValues(string columnName, List<string> values)
        {
            try
            {
                foreach (System.Data.DataRow c in dataTable.Rows)
                {
                    values.Add(c[columnName].ToString());
                }
                return values;
            }
            catch
            {
                return values;
            }
        }

        /// <summary>
        /// Uses DataTable.Select, so filter and sort follow DataTable expression syntax; an invalid
        /// expression or unknown column gives null.
        /// </summary>
        public override List<string> GetColumnValues(string columnName, string filter, string BoundSortFilter = "")
        {
            try
            {
                List<string> ret = new List<string>();
                foreach (System.Data.DataRow c in dataTable.Select(filter, BoundSortFilter))
                {
                    ret.Add(c[columnName].ToString());
                }
                return ret;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The getter looks up the data property keyed by KeyColumn's text and returns its name, or
        /// null when none matches.
        /// </summary>
        public string SelectionColumnName
        {
            get
            {
                try
                {
                    return dataStructure.DataProperties.CustomProperties[KeyColumn.ToString().ToUpper()].Name;
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                // Stores the named property's Index in KeyColumn; there is no try here, so an
                // unknown name throws to the caller.
                KeyColumn = dataStructure.DataProperties.CustomProperties[value.ToUpper()].Index;
            }
        }
        /// <summary>
        /// Splits the ';' list of bound column names and joins each row's cells through
        /// GetColumnValues, so the last name in the list is left out; null on failure.
        /// </summary>
        public List<string> GetSelectionRecordList(string BoundColumnNames)
        {
            try
            {
                return GetColumnValues(BoundColumnNames.Split(';'));
            }
            catch
            {
                return null;
            }

        }
        /// <summary>
        /// Returns every cell of the column that KeyColumn resolves to, in row order; null when
        /// that lookup fails.
        /// </summary>
        public List<string> GetSelectionRecordList()
        {
            try
            {
                return GetColumnValues(dataStructure.DataProperties.CustomProperties[KeyColumn.ToString().ToUpper()].Name);
            }
            catch
            {
                return null;
            }

        }

    }
}
