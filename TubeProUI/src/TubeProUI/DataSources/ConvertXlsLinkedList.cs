/*
 * Converts each worksheet-linked list property of a project into a grouped data-source property.
 * ConvertProject first collects the list properties. For each one it asks
 * PropertiesFunctions.AddDataGroup for a new group, copies the group's binding names back, moves
 * the matching linked-field properties into the group through addLinkedProperties, and fills the
 * group's data source from the worksheet through importRowData; it then removes the original
 * property. Formulas are read as "workbook:Sheet!Cell", so "Book:Sheet1!B2" names workbook Book,
 * sheet Sheet1 and anchor cell B2.
 */
using GUI;
using RENREDOR.Classes.Objects;
using System;
using System.Collections.Generic;
using System.Data;
using TubeProUI.Forms.Backstage.ReportVariables;

namespace TubeProUI.DataSources
{
    public class ConvertXlsLinkedList
    {
        /// <summary>
        /// Helper that creates the data group, attached to the project's base properties, for each
        /// converted list.
        /// </summary>
        PropertiesFunctions rv = new PropertiesFunctions();

        /// <summary>
        /// Converts proper XLS file linked group properties to a new xls linked grouped property type
        /// </summary>
        /// <param name="p"></param>
        public void ConvertProject(Project p)
        {
            // List properties are gathered first so that the later removals from BaseProperties do
            // not change the collection while it is being enumerated.
            List<CustomProperty> xlslinkedlistproperties = new List<CustomProperty>();
            foreach (var a in p.BaseProperties.CustomProperties)
            {
                if (a.Value.Type == GUI.CustomProperty.PropertyType.XlsLinkedList)
                {
                    xlslinkedlistproperties.Add(a.Value);
                }
            }

            foreach (var a in xlslinkedlistproperties)
            {
                CustomProperty group;
                // The first bound column is passed to AddDataGroup, or null when that slot is
                // null.
                if (a.BoundColumns[0] == null)
                {
                    group = rv.AddDataGroup(null, a.Name, p.BaseProperties);
                }
                else
                {
                     group = rv.AddDataGroup(a.BoundColumns[0], a.Name, p.BaseProperties);
                }
                    
                a.BoundDataSourceName = group.BoundDataSourceName;
                a.BoundColumnName     = group.BoundColumnName;
                a.FilterColumnName    = group.FilterColumnName;
                a.FilterDataSourceName= group.FilterDataSourceName;

                // Drops the first row of the group's bound table before the worksheet values are
                // imported; RemoveAt(0) throws if that table has no rows.
                p.DataSource(group.BoundDataSourceName).dataTable.Rows.RemoveAt(0);
                // add mapped properties to group, and remove from base
                addLinkedProperties(p, group, a);
                
                // get xl cell value associated with property formula and apply to the bound group
                // these values should be a list of names i.e. Pilger Texas, or such
                group.Formula =  a.Formula;
                // The group's Formula is set just above from the list's formula before the rows
                // are read.
                importRowData(p, group, a);

                // The original list property is removed only after its bindings have been copied,
                // its linked fields moved and its rows imported.
                p.BaseProperties.RemoveCustomProperty(a.Name);

            }

        }

        /// <summary>
        /// Reads the list's worksheet column downward from the anchor cell and appends one row per
        /// distinct non-empty value to the group's data source. Each row also gets a parent link
        /// and the values of the bound columns, taken from the same worksheet row. Nothing happens
        /// when the workbook named before ':' is not found.
        /// </summary>
        private void importRowData(Project p, CustomProperty group, CustomProperty xl)
        {
            string formula = xl.Formula.Split(':')[0];
        
            GUI.XLS _xls = Globals.Project.XLS(formula);
            if (_xls != null)
            {

                string property = xl.Formula.Split(':')[1];

                // The text after ':' is split on '!' into a sheet name and a cell address, e.g.
                // "Sheet1!B2".
                var list = _xls.RenderControl.ActiveWorksheet.Workbook.Worksheets[property.Split('!')[0]];
                var cell = list.Cells[property.Split('!')[1]];

                // The anchor cell's text seeds the loop; if it is empty, no rows are read at all.
                var start = cell.DisplayText;

                int row = cell.RowIndex;
                int col = cell.ColumnIndex;
                
                DataSource ds = Globals.Project.DataSource(group.BoundDataSourceName);
                // Stores the list's full formula on the data source's own property, the one named
                // after the data source.
                ds.dataStructure.DataProperties.CustomProperty(ds.Name, true).Formula = xl.Formula;
                // Reading starts at the anchor row itself and stops at the first empty cell; e.g.
                // anchor B2 with B2..B4 filled and B5 empty imports three values.
                while (!string.IsNullOrEmpty(start))
                {
                    start = list.Cells[row, col].DisplayText;
                    if (!string.IsNullOrEmpty(start))
                    {
                        bool isNew = true;
                        // A value already present in the table is skipped, so repeated worksheet
                        // entries produce only one row.
                        for (int i = 0; i < ds.dataTable.Rows.Count; i++)
                        {
                            if (ds.dataTable.Rows[i][group.BoundDataSourceName].ToString() == start)
                            {
                                isNew = false;
                            }
                        }

                        if (isNew)
                        {
                            // The new row is the last row, so all following writes target
                            // Rows.Count - 1.
                            ds.AddNewBoundRow();
                            ds.dataTable.Rows[ds.dataTable.Rows.Count - 1][ds.Name] = start;

                            // Apply filter associations to the datasource for cascaded data like city -> country
                            if (!string.IsNullOrEmpty(group.FilterDataSourceName))
                            {
                                DataSource ds2 = Globals.Project.DataSource(group.FilterDataSourceName);

                             
                                // The filter column's own formula gives the worksheet column that
                                // holds the parent value. Only its column index is used; the row
                                // comes from the current list row and the sheet is the list's
                                // sheet.
                                property = ds2.dataStructure.DataProperties.CustomProperty(group.FilterColumnName, true).Formula.Split(':')[1];

                                 cell = list.Cells[property.Split('!')[1]];
                                var filterCellValue = list.Cells[row, cell.ColumnIndex].DisplayText;

                                // set the filane value to be the same as the group's value
                                ds.dataTable.Rows[ds.dataTable.Rows.Count - 1][group.FilterDataSourceName + group.FilterColumnName] = filterCellValue;
                                // Single quotes are doubled to escape them inside the
                                // DataTable.Select string literal; e.g. O'Neil becomes 'O''Neil'.
                                DataRow[] foundRows = ds2.dataTable.Select("[" + group.FilterColumnName + "]='" + filterCellValue.Replace("'", "''") + "'");
                                // ParentID stores the parent's row index in ds2. If no parent row
                                // matches, ParentID is set to -1.
                                ds.dataTable.Rows[ds.dataTable.Rows.Count - 1]["ParentID"] = foundRows.Length > 0 ? ds2.dataTable.Rows.IndexOf(foundRows[0]) : -1;
                            }
                            else
                            {
                                // Without a filter data source, every imported row is a root row.
                                ds.dataTable.Rows[ds.dataTable.Rows.Count - 1]["ParentID"] = -1;
                            }

                            // Each bound column with a formula takes its value from the same
                            // worksheet row, at the column given by its formula's cell address;
                            // columns with an empty formula are left unset.
                            foreach (var a in group.BoundColumns)
                            {
                                if (!string.IsNullOrEmpty(a.Formula))
                                {
                                    property = a.Formula.Split(':')[1];

                                    cell = list.Cells[property.Split('!')[1]];
                                    var columnValue = list.Cells[row, cell.ColumnIndex].DisplayText;

                                    ds.dataTable.Rows[ds.dataTable.Rows.Count - 1][a.BoundColumnName] = columnValue;
                                }
                            }
                        }
                    }
                    
                    row++;
                }
            }
        }


        /// <summary>
        /// Moves every base XlsLinkedField property whose BoundColumnName equals the list
        /// property's name into the group, retyped as Text, with its formula copied unchanged onto
        /// the grouped copy.
        /// </summary>
        private void addLinkedProperties(Project p, CustomProperty group, CustomProperty xl)
        {
            DataSource ds = new DataSource();
            List<CustomProperty> lst = new List<CustomProperty>();
            //copy the xl properties that are used in this linked group
            //remove them from base properties
            //add to grouped properties and update formulas from xl:name to xl:name!datasource!Column value
            foreach (var a in p.BaseProperties.CustomProperties)
            {
                // Matches are collected first because the RemoveCustomProperty calls below would
                // otherwise modify the collection being enumerated.
                if (!string.IsNullOrEmpty(a.Value.BoundColumnName))
                {
                    if (a.Value.BoundColumnName == xl.Name)
                    {
                        if (a.Value.Type == GUI.CustomProperty.PropertyType.XlsLinkedField)
                        {
                            lst.Add(a.Value);
                        }
                    }
                }
            }

            int j = 0;
            group.Formula = xl.Formula;
            foreach (var d in lst)
            {
                p.BaseProperties.RemoveCustomProperty(d.Name);
                CustomProperty c = p.BaseProperties.AddCustomPropertyToGroup(group, d);

                c.Type = GUI.CustomProperty.PropertyType.Text;
                c.Formula = d.Formula;
                j++;
            }

        }

        /// <summary>
        /// Removes all XlsLinkedField and XlsLinkedList properties from the project's base
        /// properties, collecting them before removal for the same enumeration reason as above.
        /// </summary>
        private void removeAllXlsProperties(Project p)
        {
            List<CustomProperty> xlslinkedlistproperties = new List<CustomProperty>();
            foreach (var a in p.BaseProperties.CustomProperties)
            {
                if (a.Value.Type == GUI.CustomProperty.PropertyType.XlsLinkedField || a.Value.Type == GUI.CustomProperty.PropertyType.XlsLinkedList)
                {
                    xlslinkedlistproperties.Add(a.Value);
                }
            }

            foreach (var a in xlslinkedlistproperties)
            {
                p.BaseProperties.RemoveCustomProperty(a.Name);                
            }
        }
    }
}
