/*
 * Builds spreadsheet import structures and reads workbook rows into a DataSource's DataTable
 * through a DevExpress SpreadsheetControl. CreateImportStructure turns a header row into text
 * properties, each bound to a 1-based column, and records the 1-based data start row and sheet.
 * LoadData and ImportAndMergeData then read rows from that start row until they reach one whose
 * mapped cells are all empty, convert double columns, apply each column's ReportedValue mappings
 * and call ds.Calculate. LoadData replaces ds.dataTable, while ImportAndMergeData adds missing
 * columns and appends rows to the existing table. Every public method reports failure as null or
 * false instead of throwing.
 */
namespace RENREDOR.Classes.Objects.StructureHandling
{
    using DevExpress.XtraSpreadsheet;
    using GUI;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using static RENREDOR.Classes.Objects.StructureHandling.ImportStructureHandling;

    class XLSImportHandling
    {

        /// <summary>
        /// headerRange.Columns holds 1-based column numbers and TopRowIndex is 0-based, which
        /// matches the Cells indexer once 1 is subtracted. Example: the header cell "Wall_Thickness
        /// mm" in column 3 becomes property WallThicknessmm with ColumnIndex "3"; empty header
        /// cells add nothing.
        /// </summary>
        public ImportStructure CreateImportStructure(string xlsFile, ColumnRange headerRange, ColumnRange dataRange, string structureName, string origFileName)
        {
            try
            {
                ImportStructure melremex = new ImportStructure();
                SpreadsheetControl spc = new SpreadsheetControl();
                melremex.Filename = xlsFile;
                melremex.Name = Path.GetFileNameWithoutExtension(structureName);
                melremex.DataFilename = xlsFile;
                spc.LoadDocument(xlsFile);

                if (headerRange.TopRowIndex == dataRange.TopRowIndex)
                {
                    headerRange.LeftColIndex = -1;
                }
                for (int i = 0; i < headerRange.Columns.Count; i++)
                {
                    string val = spc.Document.Worksheets[headerRange.Page].Cells[headerRange.TopRowIndex, headerRange.Columns[i] - 1].Value.ToString();
                    if (val != "" && val != null)
                    {
                        // Underscores and spaces are stripped, so two headers that differ only by
                        // those characters produce the same property name.
                        val = val.Replace("_", "");
                        val = val.Replace(" ", "");
                        CustomProperty cp = melremex.dataProperties.AddCustomProperty(val, CustomProperty.PropertyType.Text);
                        cp.ColumnIndex = Convert.ToString(headerRange.Columns[i]);
                        cp.BoundColumnName = cp.Name;
                        cp.BoundType = CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                    }
                }

                // Row and page are stored 1-based; the readers subtract 1 from both before
                // indexing.
                melremex.BaseProperties.CustomProperty("Data Start Row", true).Value = Convert.ToString(dataRange.TopRowIndex + 1);
                melremex.BaseProperties.CustomProperty("Page Name or Index", true).Value = Convert.ToString(dataRange.Page + 1);
                melremex.BaseProperties.CustomProperty("Structure Type", true).Value = "XLS";
                // Stores the extension without its dot, so "data.xlsx" gives "xlsx"; a name with
                // no extension makes Substring throw, and the method returns null.
                melremex.BaseProperties.CustomProperty("File Extension", true).Value = Path.GetExtension(origFileName).Substring(1);
                return melremex;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Rebuilds ds.dataTable from the workbook named by istruc.DataFilename. When
        /// ds.dataStructure is null it returns false without changing anything.
        /// </summary>
        public bool LoadData(DataSource ds, ImportStructure istruc)
        {
            try
            {
                if (ds.dataStructure != null)
                {
                    ds.dataTable = new DataTable();
                    DataStructureHandling dsh = new DataStructureHandling();
                    foreach (KeyValuePair<string, CustomProperty> pair in istruc.dataProperties.CustomPropertiesSortedByIndex())
                    {
                        // Adds columns in the import structure's sort order, with DB types derived
                        // from the property types.
                        ds.dataTable.Columns.Add(pair.Value.Name, dsh.GetColumnDBTypeOf(pair.Value.Type));
                    }
                    ds.BaseProperties.CustomProperties["NAME"].Value = Path.GetFileNameWithoutExtension(istruc.DataFilename);

                    ds.BaseProperties.AddCustomProperty("Data Filename", CustomProperty.PropertyType.Text);
                    ds.BaseProperties.CustomProperty("Data Filename", true).Value = istruc.DataFilename;


                    SpreadsheetControl spc = new SpreadsheetControl();
                    spc.LoadDocument(istruc.DataFilename);
                    string Worksheet = istruc.BaseProperties.CustomProperty("Page Name or Index", true).Value;
                    DevExpress.Spreadsheet.Worksheet spWS;
                    // A numeric page value is a 1-based sheet index; any other text is looked up
                    // as a sheet name.
                    if (new Parsing().IsNumber(Worksheet))
                    {
                        spWS = spc.Document.Worksheets[Convert.ToInt32(Worksheet) - 1];
                    }
                    else
                    {
                        spWS = spc.Document.Worksheets[Worksheet];
                    }

                    DataRow prevRow = null;
                    // This is a 1-based sheet row, so cells are read at Row - 1.
                    int Row = Convert.ToInt32(istruc.BaseProperties.CustomProperty("Data Start Row", true).Value);


                    Boolean RunLoop = true;
                    Parsing parser = new Parsing();
                    // The inner for only groups rows into passes, each as many rows long as
                    // dataStructure has properties. The while repeats passes until a fully empty
                    // row is read; that row is removed and both loops end. If dataStructure has no
                    // properties, no row is read.
                    while (RunLoop)
                    {
                        RunLoop = false;
                        for (int i = 0; i < ds.dataStructure.DataProperties.CustomProperties.Count; i++)
                        {
                            // Each row starts as empty, so an empty row ends the read.
                            RunLoop = false;
                            DataRow dataRow = ds.dataTable.Rows.Add();
                            for (int j = 0; j < istruc.dataProperties.CustomProperties.Count; j++)
                            {
                                string Name = istruc.dataProperties.CustomProperties.ElementAt(j).Value.Name;
                                string loc = istruc.dataProperties.CustomProperties.ElementAt(j).Value.ColumnIndex;
                                int colIndex = 0;
                                // A numeric ColumnIndex is a 1-based column number, and any other
                                // text is converted from letters by Parsing.ColumnNumber; 1 is
                                // then subtracted for the 0-based Cells indexer.
                                if (parser.IsNumber(loc))
                                {
                                    colIndex = Convert.ToInt32(loc);
                                }
                                else
                                {
                                    colIndex = parser.ColumnNumber(loc.ToUpper());
                                }
                                string val = spWS.Cells[Row - 1, colIndex - 1].Value.ToString();
                                
                                
                                
                                
                                if (val != "" && val != null)
                                {
                                    RunLoop = true;
                                }
                                else if (prevRow != null)
                                {
                                    // A value copied from the previous row does not set RunLoop,
                                    // so a row filled only by repeats still counts as empty and
                                    // ends the read.
                                    if (istruc.dataProperties.CustomProperties.ElementAt(j).Value.RepeatPreviousRowValue)
                                    {
                                        // prevRow holds values that are already converted, so a
                                        // double is turned back into text here and parsed again
                                        // below with the current culture.
                                        val = prevRow[Name].ToString();
                                    }

                                }
                                if (ds.dataTable.Columns[Name].DataType == typeof(double))
                                {
                                    // Empty numeric cells become 0. Non-empty text is parsed with
                                    // the current culture, the same culture that produced it.
                                    if (val == "")
                                    {
                                        dataRow[Name] = 0D;
                                    }
                                    else
                                    {
                                        dataRow[Name] = Convert.ToDouble(val, CultureInfo.CurrentCulture);
                                    }

                                }
                                else
                                {
                                    dataRow[Name] = val;
                                }


                            }
                            if (!RunLoop)
                            {
                                ds.dataTable.Rows.Remove(dataRow);
                                break;
                            }


                            prevRow = dataRow;

                            Row++;
                        }
                    }

                    // Applies output mappings. The ReportedValue of dataStructure's j-th property,
                    // a list such as "Y=Yes;N=No;DEFAULT=?", rewrites column j of each row by
                    // position. An exact case-insensitive match replaces the value and stops the
                    // scan; a DEFAULT entry replaces the value and the scan goes on. Example: "y"
                    // gives "Yes" and "x" gives "?". Entries after DEFAULT are compared against
                    // the replaced value, so with "DEFAULT=?;Y=Yes" the value "y" ends as "?".
                    for (int i = 0; i < ds.dataTable.Rows.Count; i++)
                    {
                        DataRow dr = ds.dataTable.Rows[i];
                        for (int j = 0; j < ds.dataStructure.DataProperties.CustomProperties.Count; j++)
                        {
                            string outputMap = ds.dataStructure.DataProperties.CustomProperties.ElementAt(j).Value.ReportedValue;
                            if (outputMap != null && outputMap != "")
                            {
                                string[] maps = outputMap.Split(';');
                                foreach (string str in maps)
                                {
                                    string[] values = str.Split('=');
                                    if (dr[j].ToString().ToUpper() == values[0].ToUpper())
                                    {
                                        // On a double column the replacement text must convert to
                                        // a number; otherwise the assignment throws and the method
                                        // returns false.
                                        dr[j] = values[1];
                                        break;
                                    }
                                    else if (values[0].ToUpper() == "DEFAULT")
                                    {
                                        dr[j] = values[1];
                                    }
                                }
                            }
                        }
                    }
                    ds.Calculate();
                    return true;
                }
                return false;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Merges worksheet rows into the existing ds.dataTable. Properties whose upper-cased name
        /// is not yet a key in dataStructure are cloned into it and added as table columns, and
        /// rows that were already present get no value in those new columns. A null
        /// ds.dataStructure or ds.dataTable throws, so the method returns false.
        /// </summary>
        public bool ImportAndMergeData(DataSource ds, ImportStructure istruc, DataSource.DataImportActionEnum action)
        {
            try
            {

                DataStructureHandling dsh = new DataStructureHandling();
                foreach (KeyValuePair<string, CustomProperty> pair in istruc.dataProperties.CustomPropertiesSortedByIndex())
                {
                    if (!ds.dataStructure.DataProperties.CustomProperties.ContainsKey(pair.Value.Name.ToUpper()))
                    {
                        CustomProperty pr = pair.Value.Clone();
                        ds.dataStructure.DataProperties.CustomProperties.Add(pr.Name.ToUpper(), pr);
                        ds.dataTable.Columns.Add(pair.Value.Name, dsh.GetColumnDBTypeOf(pair.Value.Type));
                    }
                }


                ds.BaseProperties.AddCustomProperty("Data Filename", CustomProperty.PropertyType.Text);
                ds.BaseProperties.CustomProperty("Data Filename", true).Value = istruc.DataFilename;


                SpreadsheetControl spc = new SpreadsheetControl();
                spc.LoadDocument(istruc.DataFilename);
                string Worksheet = istruc.BaseProperties.CustomProperty("Page Name or Index", true).Value;
                DevExpress.Spreadsheet.Worksheet spWS;
                if (new Parsing().IsNumber(Worksheet))
                {
                    spWS = spc.Document.Worksheets[Convert.ToInt32(Worksheet) - 1];
                }
                else
                {
                    spWS = spc.Document.Worksheets[Worksheet];
                }

                int Row = Convert.ToInt32(istruc.BaseProperties.CustomProperty("Data Start Row", true).Value);

                DataRow prevRow = null;
                int firstNewRow = ds.dataTable.Rows.Count;

                Boolean RunLoop = true;
                Parsing parser = new Parsing();
                while (RunLoop)
                {
                    RunLoop = false;
                    // Uses the same batching as LoadData: each pass is as long as dataStructure's
                    // property count, which here already includes any columns added above, and
                    // passes repeat until an all-empty row is read and removed.
                    for (int i = 0; i < ds.dataStructure.DataProperties.CustomProperties.Count; i++)
                    {
                        RunLoop = false;
                        DataRow dataRow = ds.dataTable.Rows.Add();
                        for (int j = 0; j < istruc.dataProperties.CustomProperties.Count; j++)
                        {
                            CustomProperty prop = istruc.dataProperties.CustomProperties.ElementAt(j).Value;
                            string Name = prop.Name;
                            string loc = prop.ColumnIndex;
                            int colIndex = 0;
                            if (parser.IsNumber(loc))
                            {
                                colIndex = Convert.ToInt32(loc);
                            }
                            else
                            {
                                colIndex = parser.ColumnNumber(loc.ToUpper());
                            }
                            DevExpress.Spreadsheet.CellValue cv = spWS.Cells[Row - 1, colIndex - 1].Value;                            
                            string val = spWS.Cells[Row - 1, colIndex - 1].Value.ToString();
                            
                            // A cell counts as filled only when its CellValue is not empty. A
                            // repeated previous value does not set RunLoop, so a row filled only
                            // by repeats ends the read.
                            if (!cv.IsEmpty && cv != "" && cv != null)
                            {
                                RunLoop = true;
                            }
                            else if (prevRow != null && prop.RepeatPreviousRowValue)
                            {
                                val = prevRow[Name].ToString();
                            }
                            if (ds.dataTable.Columns[Name].DataType == typeof(double))
                            {
                                if (val == "")
                                {
                                    dataRow[Name] = 0D;
                                }
                                else
                                {
                                    dataRow[Name] = Convert.ToDouble(val, CultureInfo.CurrentCulture);
                                }

                            }
                            else
                            {
                                dataRow[Name] = val;
                            }
                        }
                        if (!RunLoop)
                        {
                            ds.dataTable.Rows.Remove(dataRow);
                            break;
                        }

                        prevRow = dataRow;

                        Row++;
                    }
                }

                // Mappings run only over the rows added by this import.
                for (int i = firstNewRow; i < ds.dataTable.Rows.Count; i++)
                {
                    // Uses the same mapping rules as LoadData, applied to column j by position.
                    DataRow dr = ds.dataTable.Rows[i];
                    for (int j = 0; j < ds.dataStructure.DataProperties.CustomProperties.Count; j++)
                    {
                        string outputMap = ds.dataStructure.DataProperties.CustomProperties.ElementAt(j).Value.ReportedValue;
                        if (outputMap != null && outputMap != "")
                        {
                            string[] maps = outputMap.Split(';');
                            foreach (string str in maps)
                            {
                                string[] values = str.Split('=');
                                if (dr[j].ToString().ToUpper() == values[0].ToUpper())
                                {
                                    dr[j] = values[1];
                                    break;
                                }
                                else if (values[0].ToUpper() == "DEFAULT")
                                {
                                    dr[j] = values[1];
                                }
                            }
                        }
                    }
                }
                // Recalculates once the merged rows and their mappings are in place.
                ds.Calculate();

                return true;
            }
            catch
            {
                return false;
            }
        }

    }
}
