/*
 * Imports project property values from an Excel workbook. A dialog picks the workbook and a
 * property template file, and the workbook is loaded into a temporary spreadsheet control. Each
 * template property whose Formula names a cell then gets that cell's displayed text, or, for list
 * types, a downward run of texts. Properties with the same name in the target set then receive the
 * values. The cell readers return null instead of throwing.
 */
using DevExpress.XtraSpreadsheet;
using GUI.DocumentObjects.Reporting.XlsProperties;
using System;
using System.Windows.Forms;
using Globals = TubeProUI.Globals;

namespace GUI.DocumentObjects.Reporting
{
    public static class XlsProjectProperties
    {
        /// <summary>
        /// Reads display texts downward from a 'Sheet!Cell' reference in w's workbook and joins
        /// them with ';'. A reference containing ':' is first cut to its second ':'-separated part.
        /// For example, A1='x', A2='y' and A3 empty gives 'x;y'.
        /// </summary>
        public static string GetLinkedCellValues(SpreadsheetControl w, string cellRef)
        {
            try
            {
                if (cellRef.Contains(":"))
                {
                    cellRef = cellRef.Split(':')[1];
                }
                // Text before '!' is the worksheet name and text after it is the cell address. A
                // reference without '!' throws here, so the method returns null.
                DevExpress.Spreadsheet.Worksheet s = w.ActiveWorksheet.Workbook.Worksheets[cellRef.Split('!')[0]];
                DevExpress.Spreadsheet.Cell c = s.Cells[cellRef.Split('!')[1]];

                string val = "";
                string displayval = c.DisplayText;
                int row = c.RowIndex;
                int col = c.ColumnIndex;
                // The row only advances past a non-empty cell, so the first empty cell below the
                // start ends the loop.
                while (!string.IsNullOrEmpty(displayval))
                {
                    displayval = s.Cells[row, col].DisplayText;
                    if (!string.IsNullOrEmpty(displayval))
                    {
                        val = val + displayval + ";";
                        row++;
                    }
                }
                // Drops the trailing ';'. If the start cell is empty, val stays empty and
                // Remove(-1) throws, so the catch returns null rather than an empty string.
                return val.Remove(val.Length - 1);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Does the same column read as the overload above, but the text before the first ':' names
        /// a project XLS whose render control supplies the workbook, as in 'Book:Sheet1!B2'. Null
        /// or empty input returns null.
        /// </summary>
        public static string GetLinkedCellValues(string cellRefIncludingXls)
        {
            try
            {
                if (!string.IsNullOrEmpty(cellRefIncludingXls))
                {
                    XLS reference = Globals.Project.XLS(cellRefIncludingXls.Split(':')[0]);
                    string cellreffortest = cellRefIncludingXls.Split(':')[1];
                    DevExpress.Spreadsheet.Worksheet s = reference.RenderControl.ActiveWorksheet.Workbook.Worksheets[cellreffortest.Split('!')[0]];
                    // The cell address is the text after the first '!' in the whole reference.
                    DevExpress.Spreadsheet.Cell c = s.Cells[cellRefIncludingXls.Split('!')[1]];

                    string val = "";
                    string displayval = c.DisplayText;
                    int row = c.RowIndex;
                    int col = c.ColumnIndex;
                    while (!string.IsNullOrEmpty(displayval))
                    {
                        displayval = s.Cells[row, col].DisplayText;
                        if (!string.IsNullOrEmpty(displayval))
                        {
                            val = val + displayval + ";";
                            row++;
                        }
                    }
                    return val.Remove(val.Length - 1);
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
            
            
        }

        /// <summary>
        /// Returns the display text of one 'Sheet!Cell' reference. Unlike the list readers it does
        /// not strip a ':' prefix, so callers pass only the part after it. Any failure yields null.
        /// </summary>
        public static string GetLinkedCellValue(SpreadsheetControl w, string cellRef)
        {
            try
            {
                DevExpress.Spreadsheet.Worksheet s = w.ActiveWorksheet.Workbook.Worksheets[cellRef.Split('!')[0]];
                DevExpress.Spreadsheet.Cell c = s.Cells[cellRef.Split('!')[1]];
                return c.DisplayText;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Writes values onto the imported set bpImport, not onto bp. A same-named property in bp
        /// is only read for its type. The cell reference is the text after the first ':' in each
        /// non-blank Formula.
        /// </summary>
        public static void LoadPropertiesLinkedCellValues(BaseProperties bp, BaseProperties bpImport, SpreadsheetControl w)
        {
            try
            {
                foreach (System.Collections.Generic.KeyValuePair<string, CustomProperty> kvp in bpImport.CustomProperties)
                {
                    if (!string.IsNullOrWhiteSpace(kvp.Value.Formula))
                    {
                        // This per-property try keeps one bad reference from stopping the
                        // remaining properties.
                        try
                        {
                            bool bisList = false;
                            string cellRef;
                                        
                            if(bp.CustomPropertyExists(kvp.Value.Name))
                            {
                                CustomProperty cpExisting = bp.CustomProperty(kvp.Value.Name, true);
                                // An existing list-typed property in bp forces a list read even
                                // when the imported type is scalar.
                                bisList = cpExisting.Type == CustomProperty.PropertyType.List || cpExisting.Type == CustomProperty.PropertyType.XlsLinkedList;
                            }
                            cellRef = kvp.Value.Formula.Split(':')[1];

                            // List reads fill ListValues and scalar reads fill Value, so each
                            // imported property gets only one of them from the sheet.
                            if ( (kvp.Value.Type == CustomProperty.PropertyType.List || kvp.Value.Type == CustomProperty.PropertyType.XlsLinkedList) | bisList)
                            {
                                kvp.Value.ListValues = GetLinkedCellValues(w, cellRef);
                            }
                            else
                            {
                                kvp.Value.Value = GetLinkedCellValue(w, cellRef);
                            }
                        }
                        catch
                        {

                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Shows the import dialog and returns true after copying values on OK. Cancel or any
        /// exception returns false. The spreadsheet control lives only for this import and is
        /// disposed at the end of the using block.
        /// </summary>
        public static bool LoadXlsProperties(BaseProperties bp)
        {
            try
            {
                frmXlsPropertyImport f = new frmXlsPropertyImport();
                if (f.ShowDialog() == DialogResult.OK)
                {
                    using (DevExpress.XtraSpreadsheet.SpreadsheetControl w = new DevExpress.XtraSpreadsheet.SpreadsheetControl())
                    {
                        w.LoadDocument(f.ExcelFile);

                        BaseProperties bpImport = new BaseProperties(null);
                        bpImport.ReadFromFile(f.Template);

                        // This call must run before the copy loop, because it fills the bpImport
                        // values that the loop copies into bp.
                        LoadPropertiesLinkedCellValues(bp, bpImport, w);
                        foreach (System.Collections.Generic.KeyValuePair<string, CustomProperty> kvp in bpImport.CustomProperties)
                        {
                            // Template properties with no same-named property in bp are ignored.
                            if (bp.CustomPropertyExists(kvp.Value.Name))
                            {
                                bp.CustomProperty(kvp.Value.Name, true).Value = kvp.Value.Value;

                                // When lists are enabled, list items are copied and the Formula on
                                // bp's property is cleared. Value is copied in both cases; for
                                // list-typed entries it is whatever the template file held.
                                if (f.LoadLists)
                                {
                                    bp.CustomProperty(kvp.Value.Name, true).ListValues = kvp.Value.ListValues;
                                    bp.CustomProperty(kvp.Value.Name, true).Formula = null;
                                }
                            }
                        }
                    }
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
    }
}
