/*
 * Builds, fills and saves the DataTable behind a DataSource. Each loader first builds a
 * DataStructure of custom properties, then creates a DataTable whose columns follow those
 * properties in index order, so the structure must be in place before rows arrive. Data can come
 * from an OLE DB query, from import structures dispatched by their "Structure Type" (XLS, MDB,
 * JSON read from a URL, or delimited and fixed-width text), or into a fixed tube-section layout.
 * ImportAndMergeDataFile parses text into a scratch table, maps codes through ReportedValue rules,
 * then hands the rows to a Section, appends them or replaces the table, and finally sorts by Row
 * and Tube and recalculates. The Name property keeps the NAME custom property, the structure name
 * and the table name in step, while ConvertUnits rescales length columns and the filter-string
 * pair persists grid filters. Nearly every method catches its own exceptions, with the bool ones
 * returning false; SaveDataToFile rethrows instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using TubeProUI;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraReports.UI;
using RENREDOR.Classes.Objects.Static;
using RENREDOR.Classes.Objects.StructureHandling;
using RENREDOR.Classes.Static;
using RENREDOR.TubePro.Classes;
using static RENREDOR.TubePro.Classes.TubeLayout;
using DevExpress.XtraGrid.Views.Grid;
namespace RENREDOR.Classes.Objects
{
    public partial class DataSource : global::GUI.ChartSource
    {
        /// <summary>
        /// NAME in BaseProperties is the stored name. The getter falls back to a section-based name
        /// when NAME is unset, and the setter spreads a new name to the data structure and the
        /// DataTable.
        /// </summary>
        public override string Name
        {
            get
            {
                // When NAME is unset and a Section is present, the name is built from it. For
                // example, a Section named "A" gives "SECTION:A:Default". Without a Section, the
                // getter returns null.
                if ((BaseProperties.CustomProperties["NAME"].Value == null))
                {
                    if ((this.Section != null))
                    {
                        return "SECTION:" + this.Section.Name + ":Default";
                    }
                    return null;
                }
                else if ((BaseProperties.CustomProperties["NAME"].Value == ""))
                {
                    // An empty NAME takes the same section fallback, but with no Section it
                    // returns "" instead of null, so callers can tell an empty name from an unset
                    // one.
                    if ((this.Section != null))
                    {
                        return "SECTION:" + this.Section.Name + ":Default";
                    }
                    return "";
                }
                else
                {
                    // When the table name has drifted from NAME, the getter assigns the same value
                    // back through the setter. That reapplies ProperName and renames the DataTable
                    // before the getter returns NAME.
                    if ((this.dataTable.TableName != BaseProperties.CustomProperties["NAME"].Value))
                    {
                        this.Name = BaseProperties.CustomProperties["NAME"].Value;
                    }
                    return BaseProperties.CustomProperties["NAME"].Value;
                }
            }
            set
            {
                try
                {
                    // The structure name follows the new name only while it still equals the old
                    // NAME or is empty. A structure that was given its own name keeps it.
                    bool updateds_datastructurename = false;
                    if (((this.dataStructure.Name == BaseProperties.CustomProperties["NAME"].Value)
                                || (this.dataStructure.Name == "")))
                    {
                        updateds_datastructurename = true;
                    }
                    // NAME is written first, so it stays updated even if a later step in this
                    // setter throws and the outer catch swallows the error.
                    BaseProperties.CustomProperties["NAME"].Value = this.ProperName(value);
                    if (updateds_datastructurename)
                    {
                        this.dataStructure.Name = this.ProperName(value);
                    }
                    // Renaming the table is wrapped separately, so a failure here still lets the
                    // HeaderText step below run.
                    try
                    {
                        this._dataTable.TableName = BaseProperties.CustomProperties["NAME"].Value;
                    }
                    catch
                    {
                    }
                    // The lookup key is "HEADERTEXT". An existing but empty header is filled from
                    // the inspection at Index and from the Section name. If Section or the project
                    // layout is missing, the exception is swallowed and the header stays empty.
                    if (((BaseProperties.CustomPropertyExists("HeaderText".ToUpper()) && string.IsNullOrEmpty(BaseProperties.CustomProperties["HeaderText".ToUpper()].Value))))
                    {
                        BaseProperties.CustomProperties["HeaderText".ToUpper()].Value = "Inspection: " + _project.Layout.Inspections[Index].Name + ",  Section" + this.Section.Name;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Writes a plain line-per-value dump. The first line is the row count, the second is the
        /// column count, and then every cell follows in row-major order. For example, 2 rows by 3
        /// columns give 2, 3 and six value lines. Unlike most methods here, errors reach the
        /// caller.
        /// </summary>
        public void SaveDataToFile(string filename)
        {
            try
            {
                // File.CreateText overwrites an existing file. The using block closes the writer
                // even when a cell write throws.
                using ( StreamWriter outputFile = File.CreateText(filename))
                {
                    outputFile.WriteLine(this.dataTable.Rows.Count);
                    outputFile.WriteLine(this.dataTable.Columns.Count);
                    foreach ( DataRow r in this.dataTable.Rows)
                    {
                        foreach ( DataColumn c in this.dataTable.Columns)
                        {
                            // Each cell is written through its ToString form, so a DBNull cell
                            // becomes an empty line and numbers use the current culture.
                            outputFile.WriteLine(r[c]);
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Replaces the data structure with one loaded from the given import structure, then
        /// rebuilds an empty DataTable from it through loadStructure. Any failure, including one
        /// inside loadStructure, gives false.
        /// </summary>
        public bool LoadDataStructureFromImportStructure(global::RENREDOR.Classes.Objects.ImportStructure istruc)
        {
            try
            {
                this.dataStructure = new DataStructure();
                // The Name getter runs here, so an unnamed source with a Section names the
                // structure "SECTION:<section>:Default".
                dataStructure.Name = this.Name;
                dataStructure.LoadImportStructure(this, istruc, true);
                return loadStructure();
            }
            catch
            {
                return false;
            }

        }

        public bool LoadDataStructureFromFile(string structureFilename)
        {
            try
            {
                this.dataStructure = new DataStructure();
                dataStructure.Name = this.Name;
                dataStructure.LoadStructureFromFile(this, structureFilename);
                return this.loadStructure();
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Rebuilds dataTable as an empty table with one column per structure property, in index
        /// order. Existing rows are dropped because a new DataTable replaces the old one.
        /// </summary>
        private bool loadStructure()
        {
            try
            {
                this.dataTable = new DataTable();
                DataStructureHandling structurehandler = new DataStructureHandling();
                foreach ( KeyValuePair<string, global::GUI.CustomProperty> cprop in this.dataStructure.DataProperties.CustomPropertiesSortedByIndex())
                {
                    // UnboundColumn properties get no DataColumn, so the table can have fewer
                    // columns than the structure has properties.
                    if ((cprop.Value.Type != global::GUI.CustomProperty.PropertyType.UnboundColumn))
                    {
                        DataColumn dc = this.dataTable.Columns.Add(cprop.Value.Name, structurehandler.GetColumnDBTypeOf(cprop.Value.Type));
                        dc.Caption = cprop.Value.Caption;
                        if (cprop.Value.Type == global::GUI.CustomProperty.PropertyType.Category)
                        {
                            dc.ColumnMapping = System.Data.MappingType.Hidden;
                        }
                        else if (cprop.Value.Type == global::GUI.CustomProperty.PropertyType.AutoIncNumber)
                        {
                            // AutoIncNumber columns number new rows 1, 2, 3 and so on, starting
                            // again at 1 in each rebuilt table.
                            dc.AutoIncrement = true;
                            dc.AutoIncrementSeed = 1;
                            dc.AutoIncrementStep = 1;
                        }
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Fills the table from an OLE DB query and derives the structure from the columns that
        /// come back. The connection and adapter are disposed on either path. Any failure
        /// returns false with the exception discarded.
        /// </summary>
        public bool LoadDataFromDatabase(string connectionString, string sqlSelectString, string nameForDataStructure, string aliasColumns)
        {
            try
            {
                using (OleDbConnection ssaConnection = new OleDbConnection(connectionString))
                using (OleDbCommand ssaCommand = new OleDbCommand(sqlSelectString, ssaConnection))
                using (OleDbDataAdapter adapter = new OleDbDataAdapter(ssaCommand))
                {
                    ssaConnection.Open();
                    // Fill creates a column for each column the query returns and adds every
                    // result row. The using block closes the connection once the fill has
                    // finished.
                    this.dataTable = new DataTable();
                    adapter.Fill(this.dataTable);
                }
                this.dataStructure = new DataStructure();
                this.dataStructure.Name = nameForDataStructure;
                // The structure is derived from the filled table, not the other way round, so its
                // properties match whatever columns the query produced.
                this.dataStructure.LoadStructureFromDataTable(this, this.dataTable, false);
                // Both property sets are pointed back at this source, and the data properties are
                // marked as belonging to a data structure before the alias renaming and Calculate
                // run.
                this.dataStructure.BaseProperties.Owner = this;
                this.dataStructure.DataProperties.Owner = this;
                this.dataStructure.DataProperties.BelongsToDataStructure =true;
                // Alias renaming runs after the structure exists and before Calculate, so the
                // calculation sees the renamed columns.
                this.renameAliasColumns(aliasColumns);
                this.Calculate();
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Sets up the fixed chart layout: a hidden auto-number Index column followed by four text
        /// columns for categories, Y values, X values and weights. Any existing rows are discarded.
        /// </summary>
        public bool InitChartStructure()
        {
            try
            {
                this.dataStructure = new DataStructure();
                // Index is marked as a bound data column and hidden in the structure. Its
                // DataColumn is built by the loop below.
                global::GUI.CustomProperty numindex = this.dataStructure.DataProperties.AddCustomProperty("Index", global::GUI.CustomProperty.PropertyType.AutoIncNumber);
                numindex.IsBoundDataColumnValue = true;
                numindex.Hidden = true;

                this.dataStructure.DataProperties.AddCustomProperty("Categories", global::GUI.CustomProperty.PropertyType.Text).IsBoundDataColumnValue = true;
                this.dataStructure.DataProperties.AddCustomProperty("Y-Values", global::GUI.CustomProperty.PropertyType.Text).IsBoundDataColumnValue = true;
                this.dataStructure.DataProperties.AddCustomProperty("X-Values", global::GUI.CustomProperty.PropertyType.Text).IsBoundDataColumnValue = true;
                this.dataStructure.DataProperties.AddCustomProperty("Weights", global::GUI.CustomProperty.PropertyType.Text).IsBoundDataColumnValue = true;
                // The column loop is the same as the one in loadStructure, except that it sets no
                // auto-increment on the column.
                this.dataTable = new DataTable();
                DataStructureHandling structurehandler = new DataStructureHandling();
                foreach ( KeyValuePair<string, global::GUI.CustomProperty> cprop in this.dataStructure.DataProperties.CustomPropertiesSortedByIndex())
                {
                    if ((cprop.Value.Type != global::GUI.CustomProperty.PropertyType.UnboundColumn))
                    {
                        DataColumn dc = this.dataTable.Columns.Add(cprop.Value.Name, structurehandler.GetColumnDBTypeOf(cprop.Value.Type));
                        dc.Caption = cprop.Value.Caption;
                        if (cprop.Value.Type == global::GUI.CustomProperty.PropertyType.Category)
                        {
                            dc.ColumnMapping = System.Data.MappingType.Hidden;
                        }
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Builds the 24-column tube-section layout with ColumnIndex values "0" to "23". Every
        /// property is bound to a column of its own name with ReturnActiveRecord. The DataTable is
        /// then rebuilt empty from it.
        /// </summary>
        public bool InitTubeProStructure(global::RENREDOR.TubePro.Classes.Section section)
        {
            try
            {
                // The Section is stored first, so it is kept even if building the structure fails
                // and the method returns false.
                this.Section = section;
                this.dataStructure = new DataStructure();
                this.dataStructure.Name = "TubePro5TubeSection";
                global::GUI.BaseProperties datastructuredataprops = this.dataStructure.DataProperties;

                // IsMaxDefect sits at ColumnIndex "0" and is hidden, so the loop below gives its
                // DataColumn a Hidden mapping.
                global::GUI.CustomProperty maxprop = datastructuredataprops.AddCustomProperty("IsMaxDefect", global::GUI.CustomProperty.PropertyType.Text, 1);
                maxprop.ColumnIndex = "0";
                maxprop.BoundType = global::GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                maxprop.BoundColumnName = maxprop.Name;
                maxprop.Hidden = true;

                global::GUI.CustomProperty entryprop = datastructuredataprops.AddCustomProperty("Entry", global::GUI.CustomProperty.PropertyType.Text, 1);
                entryprop.ColumnIndex = "1";
                entryprop.BoundType = global::GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                entryprop.BoundColumnName = entryprop.Name;

                global::GUI.CustomProperty sectionprop = datastructuredataprops.AddCustomProperty("Section", global::GUI.CustomProperty.PropertyType.Text, 1);
                sectionprop.Caption = "Zone";
                sectionprop.ColumnIndex = "2";
                sectionprop.BoundType = global::GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                sectionprop.BoundColumnName = sectionprop.Name;

                global::GUI.CustomProperty rowprop = datastructuredataprops.AddCustomProperty("Row", global::GUI.CustomProperty.PropertyType.Number, 1);
                rowprop.ColumnIndex = "3";
                rowprop.BoundType = global::GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                rowprop.BoundColumnName = rowprop.Name;

                global::GUI.CustomProperty tubeprop = datastructuredataprops.AddCustomProperty("Tube", global::GUI.CustomProperty.PropertyType.Number, 1);
                tubeprop.ColumnIndex = "4";
                tubeprop.BoundType = global::GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                tubeprop.BoundColumnName = tubeprop.Name;

                global::GUI.CustomProperty percentprop = datastructuredataprops.AddCustomProperty("Percent", global::GUI.CustomProperty.PropertyType.Number, 1);
                percentprop.ColumnIndex = "5";
                percentprop.BoundType = global::GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                percentprop.BoundColumnName = percentprop.Name;
                // "0.0##" keeps at least one and at most three decimals: 12.3456 shows as 12.346
                // and 5 shows as 5.0. ConvertUnits also rounds with this format.
                percentprop.NumberFormat = "0.0##";

                global::GUI.CustomProperty codeprop = datastructuredataprops.AddCustomProperty("Code", global::GUI.CustomProperty.PropertyType.Text, 1);
                codeprop.ColumnIndex = "6";
                codeprop.BoundType = global::GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                codeprop.BoundColumnName = codeprop.Name;

                // The "in, mm" UnitString marks a length column. Tube O.D., Nominal Wall, Actual
                // Wall Loss, Remaining Wall, Location and Extent carry it, and ConvertUnits
                // rescales all of them by 25.4.
                global::GUI.CustomProperty tubeodprop = datastructuredataprops.AddCustomProperty("Tube O.D.", global::GUI.CustomProperty.PropertyType.Number, 1);
                tubeodprop.ColumnIndex = "7";
                tubeodprop.BoundType = global::GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                tubeodprop.BoundColumnName = tubeodprop.Name;
                tubeodprop.NumberFormat = "0.0##";
                tubeodprop.UnitString = "in, mm";

                global::GUI.CustomProperty nomwallprop = datastructuredataprops.AddCustomProperty("Nominal Wall", global::GUI.CustomProperty.PropertyType.Number, 1);
                nomwallprop.ColumnIndex = "8";
                nomwallprop.BoundType = global::GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                nomwallprop.BoundColumnName = nomwallprop.Name;
                nomwallprop.NumberFormat = "0.0##";
                nomwallprop.UnitString = "in, mm";

                global::GUI.CustomProperty actualwallprop = datastructuredataprops.AddCustomProperty("Actual Wall Loss", global::GUI.CustomProperty.PropertyType.Number, 1);
                actualwallprop.ColumnIndex = "9";
                actualwallprop.BoundType = global::GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                actualwallprop.BoundColumnName = actualwallprop.Name;
                actualwallprop.NumberFormat = "0.0##";
                actualwallprop.UnitString = "in, mm";

                global::GUI.CustomProperty remainwallprop = datastructuredataprops.AddCustomProperty("Remaining Wall", global::GUI.CustomProperty.PropertyType.Number, 1);
                remainwallprop.ColumnIndex = "10";
                remainwallprop.BoundType = global::GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                remainwallprop.BoundColumnName = remainwallprop.Name;
                remainwallprop.NumberFormat = "0.0##";
                remainwallprop.UnitString = "in, mm";

                global::GUI.CustomProperty sideprop = datastructuredataprops.AddCustomProperty("Side", global::GUI.CustomProperty.PropertyType.List, 1);
                sideprop.ColumnIndex = "11";
                sideprop.BoundType = global::GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                sideprop.BoundColumnName = sideprop.Name;
                sideprop.ListValues = ";ID;OD";

                global::GUI.CustomProperty voltsprop = datastructuredataprops.AddCustomProperty("Volts", global::GUI.CustomProperty.PropertyType.Number, 1);
                voltsprop.ColumnIndex = "12";
                voltsprop.BoundType = global::GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                voltsprop.BoundColumnName = voltsprop.Name;
                voltsprop.NumberFormat = "0.0##";

                global::GUI.CustomProperty degprop = datastructuredataprops.AddCustomProperty("Deg", global::GUI.CustomProperty.PropertyType.Number, 1);
                degprop.ColumnIndex = "13";
                degprop.BoundType = global::GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                degprop.BoundColumnName = degprop.Name;
                degprop.NumberFormat = "0.0##";

                global::GUI.CustomProperty channelprop = datastructuredataprops.AddCustomProperty("Channel", global::GUI.CustomProperty.PropertyType.Text, 1);
                channelprop.ColumnIndex = "14";
                channelprop.BoundType = global::GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                channelprop.BoundColumnName = channelprop.Name;

                global::GUI.CustomProperty landmarkprop = datastructuredataprops.AddCustomProperty("Landmark", global::GUI.CustomProperty.PropertyType.Text, 1);
                landmarkprop.ColumnIndex = "15";
                landmarkprop.BoundType = global::GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                landmarkprop.BoundColumnName = landmarkprop.Name;

                // Location and Extent are Text properties, so ConvertUnits only rescales cells
                // whose content reads as a number.
                global::GUI.CustomProperty locationprop = datastructuredataprops.AddCustomProperty("Location", global::GUI.CustomProperty.PropertyType.Text, 1);
                locationprop.ColumnIndex = "16";
                locationprop.BoundType = global::GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                locationprop.BoundColumnName = locationprop.Name;
                locationprop.UnitString = "in, mm";

                global::GUI.CustomProperty extentprop = datastructuredataprops.AddCustomProperty("Extent", global::GUI.CustomProperty.PropertyType.Text, 1);
                extentprop.ColumnIndex = "17";
                extentprop.BoundType = global::GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                extentprop.BoundColumnName = extentprop.Name;
                extentprop.UnitString = "in, mm";

                // Offset Y pos has no UnitString, but ConvertUnits still converts it because it is
                // named in that method's fixed case list.
                global::GUI.CustomProperty offsetprop = datastructuredataprops.AddCustomProperty("Offset Y pos", global::GUI.CustomProperty.PropertyType.Number, 1);
                offsetprop.ColumnIndex = "18";
                offsetprop.BoundType = global::GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                offsetprop.BoundColumnName = offsetprop.Name;

                global::GUI.CustomProperty filenameprop = datastructuredataprops.AddCustomProperty("Comment", global::GUI.CustomProperty.PropertyType.Text, 1);
                filenameprop.ColumnIndex = "19";
                filenameprop.BoundType = global::GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                filenameprop.BoundColumnName = filenameprop.Name;

                global::GUI.CustomProperty filenamerprop = datastructuredataprops.AddCustomProperty("Filename", global::GUI.CustomProperty.PropertyType.Text, 1);
                filenamerprop.ColumnIndex = "20";
                filenamerprop.BoundType = global::GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                filenamerprop.BoundColumnName = filenamerprop.Name;

                // U-Tube Row is Hidden, so its DataColumn gets a Hidden mapping. Row AA and Tube
                // AA are only set not Visible and keep a normal mapping.
                global::GUI.CustomProperty utuberowprop = datastructuredataprops.AddCustomProperty("U-Tube Row", global::GUI.CustomProperty.PropertyType.Text, 1);
                utuberowprop.ColumnIndex = "21";
                utuberowprop.BoundType = global::GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                utuberowprop.BoundColumnName = utuberowprop.Name;
                utuberowprop.Caption = "Row";
                utuberowprop.Hidden = true;
                utuberowprop.Visible = false;

                global::GUI.CustomProperty aarowprop = datastructuredataprops.AddCustomProperty("Row AA", global::GUI.CustomProperty.PropertyType.Text, 1);
                aarowprop.ColumnIndex = "22";
                aarowprop.BoundType = global::GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                aarowprop.BoundColumnName = aarowprop.Name;
                aarowprop.Caption = "Row";
                aarowprop.Hidden = false;
                aarowprop.Visible = false;

                global::GUI.CustomProperty aatuberowprop = datastructuredataprops.AddCustomProperty("Tube AA", global::GUI.CustomProperty.PropertyType.Text, 1);
                aatuberowprop.ColumnIndex = "23";
                aatuberowprop.BoundType = global::GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                aatuberowprop.BoundColumnName = aatuberowprop.Name;
                aatuberowprop.Caption = "Tube";
                aatuberowprop.Hidden = false;
                aatuberowprop.Visible = false;

                // Unlike loadStructure, every property gets a column here with no UnboundColumn
                // skip, and hiding follows the Hidden flag, not the Category type.
                this.dataTable = new DataTable();
                DataStructureHandling structurehandler = new DataStructureHandling();
                foreach ( KeyValuePair<string, global::GUI.CustomProperty> cprop in this.dataStructure.DataProperties.CustomPropertiesSortedByIndex())
                {
                    DataColumn dc = this.dataTable.Columns.Add(cprop.Value.Name, structurehandler.GetColumnDBTypeOf(cprop.Value.Type));
                    // AllowDBNull lets rows be added with cells left empty, which the tube import
                    // relies on when a field is missing.
                    dc.AllowDBNull = true;
                    dc.Caption = cprop.Value.Caption;
                    if (cprop.Value.Hidden)
                    {
                        dc.ColumnMapping = System.Data.MappingType.Hidden;
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Rescales length values in place by multiplying, then rounds each result through the
        /// column's NumberFormat. Calling it twice with the same target converts twice.
        /// </summary>
        public void ConvertUnits(TubeLayout.UnitSetEnum toUnits)
        {
            try
            {
                double unitfactor = 1;
                if ((toUnits == TubeLayout.UnitSetEnum.SI))
                {
                    // The Metric target multiplies by 25.4 and the other target multiplies by
                    // 1/25.4. The direction therefore depends on the enum value passed in, not on
                    // what the data currently holds.
                    unitfactor = 25.4;
                }
                else
                {
                    unitfactor = 0.03937007874015748;
                }
                // Columns are picked by property name. Cells that are empty or not numeric are
                // left unchanged, and a failing cell is skipped without stopping the other rows.
                foreach ( KeyValuePair<string, global::GUI.CustomProperty> cprop in this.dataStructure.DataProperties.CustomPropertiesSortedByIndex())
                {
                    switch (cprop.Value.Name)
                    {
                        // These seven names always use the fixed inch and millimetre factor,
                        // whatever UnitConversionFactor their properties hold.
                        case "Tube O.D.":
                        case "Nominal Wall":
                        case "Actual Wall Loss":
                        case "Remaining Wall":
                        case "Location":
                        case "Extent":
                        case "Offset Y pos":
                            foreach ( DataRow row in this.dataTable.Rows)
                            {
                                try
                                {
                                    string value = row[cprop.Value.Name].ToString();
                                    if (((!string.IsNullOrEmpty(value) && RENREDOR.Classes.Objects.Static.HelperFunctions.IsNumericD(value))))
                                    {
                                        double dblval = Convert.ToDouble(value);
                                        dblval = (dblval * unitfactor);
                                        string _strformat = cprop.Value.NumberFormat;
                                        // The format's commas are replaced with points, so a
                                        // format written as "0,0##" rounds like "0.0##".
                                        _strformat = _strformat.Replace(",", ".");

                                        // The result is rounded through its formatted string. For
                                        // example, 1.2345 in gives 31.3563 mm, which is stored as
                                        // 31.356 under "0.0##".
                                        row[cprop.Value.Name] = Convert.ToDouble(dblval.ToString(_strformat));
                                    }
                                }
                                catch
                                {
                                }
                            }
                            break;
                        default:
                            // Other columns with a UnitString use their own UnitConversionFactor,
                            // multiplying by it for Metric. A factor of 0 gives infinity in the
                            // other direction.
                            if (!string.IsNullOrEmpty(cprop.Value.UnitString))
                            {
                                foreach ( DataRow row in this.dataTable.Rows)
                                {
                                    try
                                    {
                                        string value = row[cprop.Value.Name].ToString();
                                        if (((!string.IsNullOrEmpty(value) && RENREDOR.Classes.Objects.Static.HelperFunctions.IsNumericD(value))))
                                        {
                                            double dblval = Convert.ToDouble(value);
                                            if ((toUnits == TubeLayout.UnitSetEnum.SI))
                                            {
                                                dblval = (dblval * cprop.Value.UnitConversionFactor);
                                            }
                                            else
                                            {
                                                dblval = (dblval * (1d / cprop.Value.UnitConversionFactor));
                                            }
                                            string _strformat = cprop.Value.NumberFormat;
                                            _strformat = _strformat.Replace(",", ".");
                                            row[cprop.Value.Name] = Convert.ToDouble(dblval.ToString(_strformat));
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            break;
                    }
                }
                // Converted values invalidate the cached report image.
                this.ReportImageUpToDate = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads an import structure file and rebuilds the data structure from it. It records the
        /// data file name and marks the source type as ImportStructure, then sends the actual
        /// reading to a loader chosen by "Structure Type".
        /// </summary>
        public bool LoadDataFromFile(string dataFilename, string structureFilename, DataSource.DataImportActionEnum action)
        {
            try
            {
                ImportStructure istruc = new ImportStructure(false);
                // A structure file that cannot be read throws here, and the method returns false
                // before the existing structure is replaced.
                istruc.LoadStructureFromFile(structureFilename);
                this.dataStructure = new DataStructure();
                this.dataStructure.LoadImportStructure(this, istruc, true);
                this.dataStructure.BaseProperties.Owner = this;
                this.dataStructure.DataProperties.Owner = this;
                // The data file name is set on the import structure after the data structure has
                // been built, so the loaders below read it from istruc.
                istruc.DataFilename = dataFilename;
                this.DataSourceType = DataSourceTypeConstants.ImportStructure;
                // The source type is also stored as text in the "datasourceType" property, created
                // if needed, so it stays with the other base properties.
                this.BaseProperties.CustomProperty("datasourceType", true).Value = this.DataSourceType.ToString();
                this.ReportImageUpToDate = false;
                this.DataChanged = true;
                // XLS and MDB go to their own handlers, and only MDB receives the import action.
                // Every other structure type goes to the overload that takes the import structure.
                if ((istruc.BaseProperties.CustomProperty("Structure Type", true).Value == "XLS"))
                {
                    return new XLSImportHandling().LoadData(this, istruc);
                }
                else if ((istruc.BaseProperties.CustomProperty("Structure Type", true).Value == "MDB"))
                {
                    return new MDBImportHandling().LoadData(this, istruc, action);
                }
                else
                {
                    return this.LoadDataFromFile(istruc);
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Clears the table, then reloads it through the XLS handler or the ImportStructure
        /// overload. When istruc is given, the data structure is rebuilt from it first.
        /// </summary>
        public bool LoadDataFromImportStructure(global::RENREDOR.Classes.Objects.ImportStructure istruc)
        {
            try
            {
                this.dataTable = new DataTable();
                if ((istruc != null))
                {
                    this.dataStructure = new DataStructure();
                    this.dataStructure.LoadImportStructure(this, istruc, true);
                }
                // Any type other than XLS, MDB included, goes to the ImportStructure overload of
                // LoadDataFromFile.
                if ((istruc.BaseProperties.CustomProperty("Structure Type", true).Value == "XLS"))
                {
                    return new XLSImportHandling().LoadData(this, istruc);
                }
                else
                {
                    return this.LoadDataFromFile(istruc);
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Splits a line on a single delimiter character without treating quotes specially. The
        /// scan starts at index 0, so a delimiter in the first character yields an empty first
        /// field. The last field is emitted when i reaches the final index and includes that final
        /// character. An empty input yields nothing, because the loop body never runs.
        /// </summary>
        IEnumerable<string> LineSplitter(string input, char delimiter, StringSplitOptions options = StringSplitOptions.None)
        {
            // For example, "a,,b" split on ',' gives "a", "" and "b". With RemoveEmptyEntries it
            // gives "a" and "b".
            var splitMarker = 0;
            for (var i = 0; i < input.Length; i++)
            {
                if (i == input.Length - 1)
                {
                    yield return input.Substring(splitMarker, (i + 1) - splitMarker);
                    yield break;
                }

                var match = IsDelimiter(input, i, delimiter);
                if (match)
                {
                    var sub = input.Substring(splitMarker, i - splitMarker);
                    // RemoveEmptyEntries also drops fields made only of whitespace. It applies
                    // only to fields ended by a delimiter, so the last field is always returned.
                    if (!(string.IsNullOrWhiteSpace(sub) && options.HasFlag(StringSplitOptions.RemoveEmptyEntries)))
                    {
                        yield return sub;
                    }

                    splitMarker = i + 1;
                }
            }
        }

        /// <summary>
        /// Compares a single character, so only one-character delimiters are recognised.
        /// </summary>
        static bool IsDelimiter(string input, int index, char delimiter)
        {
            return input[index] == delimiter;
        }

        /// <summary>
        /// Imports rows described by an import structure into this source. Replace clears the
        /// current rows first, and Append merges new rows into them. The Structure Type picks XLS,
        /// MDB, JSON or a text parse, and an Outside source only recalculates.
        /// </summary>
        public bool ImportAndMergeDataFile(ImportStructure istruc, DataSource.DataImportActionEnum action)
        {
            try
            {
                // DataChanged, the structure name and the stored ImportStructure are set before
                // parsing, so they hold the new values even when the import then fails.
                this.DataChanged = true;
                this.dataStructure.Name = istruc.Name;
                this.ImportStructure = istruc;
                if (action == DataSource.DataImportActionEnum.Replace)
                {
                    // The cleared rows are not restored if a later step throws.
                    this.dataTable.Rows.Clear();
                }

                // The text branch parses into this scratch table, whose columns come from istruc.
                // dataTable is only touched at the end.
                DataTable dt = new DataTable();
                // Every source type but Outside reads from files; an Outside source just
                // recalculates. Note that with action Replace, the existing rows have already been
                // cleared by this point.
                if (this.DataSourceType != DataSource.DataSourceTypeConstants.Outside)
                {
                    if ((istruc.BaseProperties.CustomProperty("Structure Type", true).Value == "XLS"))
                    {
                        // XLS import merges through its own handler and returns its result
                        // directly, so the sort and Calculate at the end do not run for it.
                        return new XLSImportHandling().ImportAndMergeData(this, istruc, action);
                    }
                    else if ((istruc.BaseProperties.CustomProperty("Structure Type", true).Value == "MDB"))
                    {
                        // MDB goes through the three-argument LoadDataFromFile, which rebuilds the
                        // structure from the structure file and then calls the MDB handler with
                        // the action.
                        return this.LoadDataFromFile(istruc.BaseProperties.CustomProperty("Data Filename", true).Value, istruc.Filename, action);
                    }
                    else if ((istruc.BaseProperties.CustomProperty("Structure Type", true).Value == "JSON"))
                    {
                        // The data file is a URL answering a JSON array of objects: each object
                        // is a row, each key a column (a new key becomes a text column).
                        this.BaseProperties.CustomProperty("Data Filename", true).Value = istruc.DataFilename;
                        using (System.Net.WebResponse response = System.Net.WebRequest.Create(istruc.DataFilename).GetResponse())
                        using (System.Xml.XmlDictionaryReader reader = System.Runtime.Serialization.Json.JsonReaderWriterFactory.CreateJsonReader(response.GetResponseStream(), System.Xml.XmlDictionaryReaderQuotas.Max))
                        {
                            foreach (System.Xml.Linq.XElement item in System.Xml.Linq.XElement.Load(reader).Elements())
                            {
                                DataRow row = this.dataTable.Rows.Add();
                                foreach (System.Xml.Linq.XElement field in item.Elements())
                                {
                                    // A key that is no XML name is read as <item item="key">.
                                    string name = (string)field.Attribute("item") ?? field.Name.LocalName;
                                    if (!this.dataTable.Columns.Contains(name))
                                    {
                                        this.dataStructure.DataProperties.AddCustomProperty(name, global::GUI.CustomProperty.PropertyType.Text);
                                        this.dataTable.Columns.Add(name, typeof(string));
                                    }
                                    // An empty JSON value becomes DBNull. Otherwise the text is
                                    // converted to the column's type with invariant culture, so
                                    // "3.5" fills a double column with 3.5, and new columns stay
                                    // strings.
                                    row[name] = field.Value == "" ? DBNull.Value : Convert.ChangeType(field.Value, this.dataTable.Columns[name].DataType, System.Globalization.CultureInfo.InvariantCulture);
                                }
                            }
                        }
                        this.Calculate();
                        return true;
                    }
                    else
                    {
                        // Plain text import. Each scratch column takes the name, type and caption
                        // of an import property, in index order, and Category properties are
                        // hidden.
                        DataStructureHandling structurehandler = new DataStructureHandling();
                        foreach ( KeyValuePair<string, global::GUI.CustomProperty> cprop in istruc.dataProperties.CustomPropertiesSortedByIndex())
                        {
                            DataColumn dc = dt.Columns.Add(cprop.Value.Name, structurehandler.GetColumnDBTypeOf(cprop.Value.Type));
                            dc.Caption = cprop.Value.Caption;
                            if (cprop.Value.Type == global::GUI.CustomProperty.PropertyType.Category)
                            {
                                dc.ColumnMapping = System.Data.MappingType.Hidden;
                            }
                        }
                        // The data file name is stored on this source's base properties as well as
                        // on the import structure.
                        this.BaseProperties.AddCustomProperty("Data Filename", global::GUI.CustomProperty.PropertyType.Text);
                        this.BaseProperties.CustomProperty("Data Filename", true).Value = istruc.DataFilename;
                        int importrowoffset = 0;
                        {
                            // The file is opened only to record its byte length on the
                            // ImportStructure. A file longer than Int32.MaxValue bytes overflows
                            // Convert.ToInt32, and the import returns false.
                            FileStream readfile = new FileStream(istruc.DataFilename, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                            this.ImportStructure.DataFileLength = Convert.ToInt32(readfile.Length);
                            readfile.Close();
                            readfile.Dispose();
                            readfile = null;
                        }
                        try
                        {
                            using ( StreamReader reader = File.OpenText(istruc.DataFilename))
                            {
                                {
                                    // "Data Start Row" lines are skipped, so "3" makes the fourth
                                    // line the first data line. A non-numeric value throws, and
                                    // the import returns false.
                                    Int32 i = Convert.ToInt32(istruc.BaseProperties.CustomProperty("Data Start Row", true).Value);
                                    for (int j = 0; (j < i); j++)
                                    {
                                        reader.ReadLine();
                                    }
                                }
                                // dt is new and empty here, so the offset is 0 and the
                                // code-mapping pass below covers every parsed row.
                                importrowoffset = dt.Rows.Count;
                                DataRow PreviousRow = null;
                                while ((!reader.EndOfStream))
                                {
                                    // The delimiter is resolved again for each line. TAB and [TAB]
                                    // mean a tab, SPACE and [SPACE] select fixed-width mode, and
                                    // any other value uses its first character. An empty value
                                    // throws, and the import returns false.
                                    string delim = istruc.BaseProperties.CustomProperty("Data Column Delimiter", true).Value;
                                    char rowdelimiter = ' ';
                                    if ((((delim.ToUpper() == "[TAB]")) || (delim.ToUpper() == "TAB")))
                                    {
                                        rowdelimiter = '\t';
                                    }
                                    else if ((((delim.ToUpper() == "[SPACE]")) || (delim.ToUpper() == "SPACE")))
                                    {
                                        rowdelimiter = ' ';
                                    }
                                    else
                                    {
                                        rowdelimiter = istruc.BaseProperties.CustomProperty("Data Column Delimiter", true).Value.ToCharArray()[0];
                                    }
                                    string row = reader.ReadLine();
                                    string expectedrow = "";
                                    // The line is split and then rejoined with a comma after each
                                    // field, with any commas inside a field turned into decimal
                                    // points. For example, "1,5;2,0" with ';' becomes "1.5,2.0,".
                                    List<string> DataVals = LineSplitter(row, rowdelimiter).ToList();
                                    for (int v = 0; (v < DataVals.Count); v++)
                                    {
                                        expectedrow = (expectedrow 
                                                    + (DataVals[v].Replace(",", ".") + ","));
                                    }
                                    row = expectedrow;
                                    // replace quotes
                                    row = row.Replace('"', ' ');
                                    // Each delimiter becomes one comma and each quote becomes one
                                    // space. Character positions therefore match the original
                                    // line, which the fixed-width offsets depend on.
                                    string[] record;
                                    // space delimiter fixed width
                                    if ((rowdelimiter == ' '))
                                    {
                                        // Each field is trimmed of surrounding spaces. The last
                                        // property takes everything from its offset to the end of
                                        // the line.
                                        List<string> strlist = new List<string>();
                                        int start = 0;
                                        int ende = 0;
                                        // In fixed-width mode, each column's ColumnIndex is a
                                        // character start offset, and the field ends where the
                                        // next property's offset begins. This relies on the
                                        // properties being stored in ascending offset order. If
                                        // the offsets are not in that order, or a line is shorter
                                        // than an offset, Substring throws and the import
                                        // returns false.
                                        for (int at = 0; (at 
                                                    < (istruc.dataProperties.CustomProperties.Count - 1)); at++)
                                        {
                                            start = Convert.ToInt32(istruc.dataProperties.CustomProperties.ElementAt(at).Value.ColumnIndex);
                                            ende = Convert.ToInt32(istruc.dataProperties.CustomProperties.ElementAt((at + 1)).Value.ColumnIndex);
                                            strlist.Add(row.Substring(start, (ende - start)).Trim());
                                        }
                                        start = Convert.ToInt32(istruc.dataProperties.CustomProperties.ElementAt((istruc.dataProperties.CustomProperties.Count - 1)).Value.ColumnIndex);
                                        strlist.Add(row.Substring(start).Trim());
                                        record = strlist.ToArray();
                                    }
                                    else
                                    {
                                        // The comma form is split again. The trailing comma adds
                                        // one empty element after the last field.
                                        record = row.Split(',');
                                    }
                                    // The next two lines are used to prevent empty lines.  We should never see the length less than 2
                                    // because we want X & Y values.
                                    if ((record.Length > 1))
                                    {
                                        // The new row starts with every cell at its default, so a
                                        // column that is skipped below stays DBNull.
                                        DataRow nextrow = dt.Rows.Add(new object[0]);
                                        int cprop_index;
                                        for (cprop_index = 0; (cprop_index 
                                                    < istruc.dataProperties.CustomProperties.Count); cprop_index++)
                                        {
                                            GUI.CustomProperty gp = istruc.dataProperties.CustomProperties.ElementAt(cprop_index).Value;
                                            string tpcolname = gp.Name;
                                            int sarrc = cprop_index;
                                            // In delimited mode a non-empty ColumnIndex is a
                                            // 1-based field position, so "3" reads record[2]. In
                                            // fixed-width mode fields are read in property order.
                                            if (((rowdelimiter != ' ') && (gp.ColumnIndex != "")))
                                            {
                                                sarrc = (Convert.ToInt32(gp.ColumnIndex) - 1);
                                            }
                                            try
                                            {
                                                // An empty cell in a column marked
                                                // RepeatPreviousRowValue takes the value from the
                                                // last row that was added. An index beyond the
                                                // record is swallowed here, but the same index
                                                // throws again at the string assignment below, and
                                                // the import returns false.
                                                if (((string.IsNullOrEmpty(record[sarrc].Trim()) && (PreviousRow != null) 
                                                            && gp.RepeatPreviousRowValue)))
                                                {
                                                    record[sarrc] = PreviousRow[tpcolname].ToString();
                                                }
                                            }
                                            catch
                                            {
                                            }
                                            // Double columns are parsed with invariant culture,
                                            // which matches the decimal points made above. An
                                            // empty or unparsable field leaves the cell DBNull and
                                            // moves to the next property.
                                            if ((dt.Columns[tpcolname].DataType == typeof(double)))
                                            {
                                                try
                                                {
                                                    if ((string.IsNullOrEmpty(record[sarrc]) == false))
                                                    {
                                                        nextrow[tpcolname] = Convert.ToDouble(record[sarrc], System.Globalization.CultureInfo.InvariantCulture);
                                                    }
                                                    continue;
                                                }
                                                catch
                                                {
                                                    continue;
                                                }
                                            }
                                            // Any other column takes the trimmed text. A field
                                            // index past the end of the record throws here, and
                                            // the import returns false.
                                            nextrow[tpcolname] = record[sarrc].Trim();
                                        }
                                        // Only rows that were actually added become the source for
                                        // RepeatPreviousRowValue, so skipped short lines do not
                                        // reset it.
                                        PreviousRow = nextrow;
                                    }
                                }
                            }
                        }
                        catch
                        {
                            throw;
                        }
                        //optional values
                        for (int r = importrowoffset; (r < dt.Rows.Count); r++)
                        {
                            // ReportedValue holds "check=report" pairs separated by ';', and
                            // matching ignores case and surrounding spaces. With
                            // "Y=Yes;N=No;DEFAULT=Unknown", "n" becomes "No" and "x" becomes
                            // "Unknown". A matching pair stops the scan.
                            DataRow thisrow = dt.Rows[r];
                            foreach ( KeyValuePair<string, global::GUI.CustomProperty> prop in istruc.dataProperties.CustomProperties)
                            {
                                if (((prop.Value.ReportedValue != null) 
                                            && (prop.Value.ReportedValue != "")))
                                {
                                    // Pairs are read in order. A DEFAULT pair sets its value
                                    // without stopping the scan, so a later pair can still match
                                    // against that new value.
                                    string[] reportvalues = prop.Value.ReportedValue.Split(';');
                                    foreach ( string val in reportvalues)
                                    {
                                        // if the current value matches checkvalue then translate to the report value.
                                        string[] checkreportvalue = val.Split('=');
                                        if (thisrow[prop.Value.Name].ToString().ToUpper().Trim() == checkreportvalue[0].ToUpper().Trim())
                                        {
                                            thisrow[prop.Value.Name] = checkreportvalue[1].Trim();
                                            break;
                                        }
                                        else if ((checkreportvalue[0].ToUpper() == "DEFAULT"))
                                        {
                                            // A pair whose check part is DEFAULT applies to any
                                            // cell that no earlier pair matched. A matched pair
                                            // without '=' throws on its missing report part, and
                                            // the import returns false.
                                            thisrow[prop.Value.Name] = checkreportvalue[1].Trim();
                                        }
                                    }
                                }
                            }
                        }
                        if ((this.Section != null))
                        {
                            // With a Section, the rows go into the tube table through
                            // ImportStructureHandling. Without one, the parsed table replaces
                            // dataTable, or with Append its rows are added to dataTable's.
                            new ImportStructureHandling().CopyDataToTubeProTable(istruc, this.Section, dt, action);
                        }
                        else if (action == DataSource.DataImportActionEnum.Append)
                        {
                            // DataTable.Merge appends the scratch rows. With no primary key, no
                            // rows are combined, and scratch columns not yet in dataTable are
                            // added.
                            this.dataTable.Merge(dt);
                        }
                        else
                        {
                            // Replace, and any action other than Append, swaps in a copy of the
                            // scratch table, which brings over its schema as well.
                            this.dataTable = dt.Copy();
                        }
                    }
                    // The sorted view is copied into a new table that replaces dataTable. If the
                    // table has no Row or Tube column, setting Sort throws and the import returns
                    // false.
                    this.dataTable.DefaultView.Sort = "Row, Tube";
                    this.dataTable = this.dataTable.DefaultView.ToTable();
                    this.Calculate();
                    return true;
                }
                else
                {
                    // An Outside source reads no file. It only recalculates over its current rows.
                    this.Calculate();
                    return true;
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes one filter string per grid view, in GridViews order. ReadDataReportFilterStrings
        /// reads them back in that same order, so both sides need the same views in the same
        /// sequence.
        /// </summary>
        internal void WriteDataReportFilterStrings(System.IO.BinaryWriter t)
        {
            try
            {
                foreach ( GridView gd in this.GridViews)
                {
                    FileHandlingFunctions.WriteString(t, gd.ActiveFilterString);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Each view takes the next stored string in GridViews order. A read failure stops
        /// silently, leaving the remaining views with their current filters and the reader partway
        /// through the stream.
        /// </summary>
        internal void ReadDataReportFilterStrings(BinaryReader t)
        {
            try
            {
                foreach (GridView gd in this.GridViews)
                {
                    string filterstr = FileHandlingFunctions.ReadString(t);
                    gd.ActiveFilterString = filterstr;
                }
            }
            catch
            {
            }
        }
    }
}
