/*
 * Holds the definition of how imported data is laid out. General settings such as name, structure
 * type, file, MDB, Socrata and delimiter options live in BaseProperties, one CustomProperty per
 * import column lives in dataProperties, and template registration data lives in
 * TemplateProperties. Column definitions are edited through DataTables: GetStructureEditTable
 * builds the shared structureTable from dataProperties, the caller edits it, and
 * SetStructureEditTable or SetStructureOptionsTable writes it back. SaveStructureToFile and
 * LoadStructureFromFile move both property sets to and from a text file with a fixed section
 * layout, and saving first applies structureTable when it has rows. LoadStructureFromDatabaseTable
 * instead fills the column definitions from a Jet database table.
 */
using System;

namespace RENREDOR.Classes.Objects
{
    using RENREDOR.Classes.Objects.StructureHandling;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OleDb;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;


#pragma warning disable 1591 // // Supress warning - XML Commenting -- non-API related - methods and properties are self explanatory


    /// <summary>
    /// The constructor used decides where the general settings come from: the parameterless and
    /// bool constructors build defaults in code, and the string constructor reads them from a saved
    /// file.
    /// </summary>
    public class ImportStructure : GUI.BaseObject
    {
        /// <summary>
        /// Backed by the hidden "Data File Length" number property that initStructure creates.
        /// </summary>
        public int DataFileLength
        {
            get { return BaseProperties.CustomProperty("Data File Length").IValue; }
            set { BaseProperties.CustomProperty("Data File Length").IValue = value; }
        }

        /// <summary>
        /// Plain auto-property, separate from the template "Filename". SaveStructureToFile always
        /// sets it, and LoadStructureFromFile sets it only when the file exists.
        /// </summary>
        public string Filename { get; set; }

        /// <summary>
        /// Backed by the hidden "Data Filename" property. Both initStructure and
        /// LoadStructureFromFile add that property, so it exists on either construction path.
        /// </summary>
        public string DataFilename
        {
            get { return BaseProperties.CustomProperty("Data Filename").Value; }
            set { BaseProperties.CustomProperty("Data Filename").Value = value; }
        }

        public int Index;

        /// <summary>
        /// All three owned objects are disposed inside one try. A failure in an earlier one skips
        /// the later ones, but base.Dispose still runs.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                dataProperties.Dispose();
                TemplateProperties.Dispose();
                structureTable.Dispose();
            }
            catch
            {
            }
            base.Dispose();
        }


        /// <summary>
        /// One CustomProperty per import column: ColumnIndex is the source column, BoundColumnName
        /// the target column it maps to. SetStructureEditTable replaces this field with a new
        /// object, so code holding the old reference does not see later edits.
        /// </summary>
        public GUI.BaseProperties dataProperties = new GUI.BaseProperties(null);
        public GUI.BaseProperties TemplateProperties = new GUI.BaseProperties(GUI.BaseProperties.InitType.Template);
        /// <summary>
        /// Shared between GetStructureEditTable and the two Set methods. It stays empty until
        /// GetStructureEditTable runs, and SaveStructureToFile uses its row count to decide whether
        /// to apply pending edits.
        /// </summary>
        private DataTable structureTable = new DataTable();

        /// <summary>
        /// The file is loaded first because LoadStructureFromFile replaces BaseProperties, and the
        /// NAME copied into the template must come from the loaded set. This path skips
        /// initStructure, so BaseProperties holds only what the file holds plus "Data Filename".
        /// </summary>
        public ImportStructure(string filename)
        {
            LoadStructureFromFile(filename);
            TemplateProperties.CustomProperty("Filename").Value = filename;
            TemplateProperties.CustomProperties["NAME"].Value = BaseProperties.CustomProperties["NAME"].Value;
            TemplateProperties.CustomProperty("Template Type").Value = TemplateRegistry.TemplateTypes.ImportStructure.ToString();
            TemplateProperties.CustomProperty("Filter").Value = new TemplateRegistry().FilterString(TemplateRegistry.TemplateTypes.ImportStructure);
            TemplateProperties.CustomProperty("File Extension").Value = new TemplateRegistry().FileExt(TemplateRegistry.TemplateTypes.ImportStructure);
        }

        /// <summary>
        /// Reads and writes the "NAME" entry of BaseProperties directly, so the name is saved and
        /// loaded with the other general settings.
        /// </summary>
        public override string Name
        {
            get
            {
                if (BaseProperties.CustomProperties["NAME"].Value == null)
                {
                    return null;
                }
                else
                {
                    return BaseProperties.CustomProperties["NAME"].Value;
                }
            }

            set
            {
                BaseProperties.CustomProperties["NAME"].Value = value;
            }
        }

        /// <summary>
        /// Builds the default general settings only; dataProperties starts with no column
        /// definitions.
        /// </summary>
        public ImportStructure()
        {
            initStructure();
        }

        /// <summary>
        /// With loadMVColumns true, the fifteen predefined text columns are added on top of the
        /// default settings.
        /// </summary>
        public ImportStructure(bool loadMVColumns)
        {
            initStructure();
            if (loadMVColumns)
            {
                initMultiViewTXTStructure();
            }
        }

        /// <summary>
        /// Sets only the template type, filter and extension from TemplateRegistry. The template
        /// filename and NAME are set only by the file constructor.
        /// </summary>
        private void _initTemplate()
        {
            TemplateProperties.CustomProperty("Template Type").Value = TemplateRegistry.TemplateTypes.ImportStructure.ToString();
            TemplateProperties.CustomProperty("Filter").Value = new TemplateRegistry().FilterString(TemplateRegistry.TemplateTypes.ImportStructure);
            TemplateProperties.CustomProperty("File Extension").Value = new TemplateRegistry().FileExt(TemplateRegistry.TemplateTypes.ImportStructure);
        }

        /// <summary>
        /// SaveStructureToFile and LoadStructureFromFile both use this to decide whether to blank
        /// the MDB user, password and table name.
        /// </summary>
        public bool IsSelrodexPredefinedType
        {
            get
            {
                try
                {
                    var pt = PredefinedType;
                    // Exact, case-sensitive match against entries of the "Predefined Type" list.
                    // Any failure reading the type counts as not Selrodex.
                    if (pt == "Selrodex Magnifi MDB" || pt == "Selrodex Magnifi TXT")
                        return true;
                    else
                        return false;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns "" when the lookup throws, so callers comparing against the list values simply
        /// see no match.
        /// </summary>
        public string PredefinedType
        {
            get
            {
                try
                {
                    return BaseProperties.CustomProperty("Predefined Type").Value;
                }
                catch
                {
                    return "";
                }
            }

        }

        /// <summary>
        /// Builds the default general settings. Most entries are linked to "Structure Type" through
        /// VisibleEvaluationProperty, and VisibleEvaluationValue holds a semicolon-separated list
        /// of the structure types each entry belongs to.
        /// </summary>
        private void initStructure()
        {
            _initTemplate();

            BaseProperties.AddCustomProperty("General Information", GUI.CustomProperty.PropertyType.Category);
            // The default name "MV TXT" goes with the defaults set below: predefined type
            // "MultiView TXT" and structure type "Text".
            BaseProperties.AddCustomProperty("Name", GUI.CustomProperty.PropertyType.Text).Value = "MV TXT";
            BaseProperties.AddCustomProperty("Data File Length", GUI.CustomProperty.PropertyType.Number).Hidden = true;
            BaseProperties.AddCustomProperty("Description", GUI.CustomProperty.PropertyType.Text);

            BaseProperties.AddCustomProperty("Settings", GUI.CustomProperty.PropertyType.Category);

            // The semicolon-separated ListValues supplies the choices, and the default is the last
            // one. The property is marked both not Visible and Hidden.
            GUI.CustomProperty pt = BaseProperties.AddCustomProperty("Predefined Type", GUI.CustomProperty.PropertyType.List);
            pt.ListValues = "None;Selrodex Magnifi MDB;Selrodex Magnifi TXT;CoreStar MDB;MultiView TXT";
            pt.Value = "MultiView TXT";
            pt.Visible = false;
            pt.Hidden = true;


            // Defaults to "TXT" and is linked to all three file-based structure types.
            GUI.CustomProperty _cp_FileExt = BaseProperties.AddCustomProperty("File Extension", GUI.CustomProperty.PropertyType.Text);
            _cp_FileExt.Value = "TXT";
            _cp_FileExt.VisibleEvaluationProperty = "Structure Type";
            _cp_FileExt.VisibleEvaluationValue = "Text;XLS;MDB";

            // File Structure Type
            GUI.CustomProperty cp_StructType = BaseProperties.AddCustomProperty("Structure Type", GUI.CustomProperty.PropertyType.List);
            // Defaults to "Text", which selects the Text-linked entries below, such as the start
            // row and the delimiter.
            cp_StructType.ListValues = "Text;XLS;MDB;Socrata";
            cp_StructType.Value = "Text";

            // Access specific properties
            GUI.CustomProperty _cp_MDBFilename = BaseProperties.AddCustomProperty("MDB Structure File", GUI.CustomProperty.PropertyType.Filename);
            _cp_MDBFilename.VisibleEvaluationProperty = "Structure Type";
            _cp_MDBFilename.VisibleEvaluationValue = "MDB";

            GUI.CustomProperty _cp_MDBConnString = BaseProperties.AddCustomProperty("MDB Connection String", GUI.CustomProperty.PropertyType.Text);
            _cp_MDBConnString.VisibleEvaluationProperty = "Structure Type";
            _cp_MDBConnString.VisibleEvaluationValue = "MDB";

            GUI.CustomProperty _cp_MDBUser = BaseProperties.AddCustomProperty("MDB User", GUI.CustomProperty.PropertyType.Text);
            _cp_MDBUser.VisibleEvaluationProperty = "Structure Type";
            _cp_MDBUser.VisibleEvaluationValue = "MDB";

            GUI.CustomProperty _cp_MDBPassword = BaseProperties.AddCustomProperty("MDB Password", GUI.CustomProperty.PropertyType.Text);
            _cp_MDBPassword.VisibleEvaluationProperty = "Structure Type";
            _cp_MDBPassword.VisibleEvaluationValue = "MDB";

            GUI.CustomProperty _cp_MDBTable = BaseProperties.AddCustomProperty("MDB Table Name", GUI.CustomProperty.PropertyType.Text);
            _cp_MDBTable.VisibleEvaluationProperty = "Structure Type";
            _cp_MDBTable.VisibleEvaluationValue = "MDB";

            GUI.CustomProperty cp_DataAlias = BaseProperties.AddCustomProperty("MDB Alias Columns", GUI.CustomProperty.PropertyType.Text);
            cp_DataAlias.VisibleEvaluationProperty = "Structure Type";
            cp_DataAlias.VisibleEvaluationValue = "MDB";

            GUI.CustomProperty cp_MDBSQLStatement = BaseProperties.AddCustomProperty("MDB SQL Instructions", GUI.CustomProperty.PropertyType.Text);
            cp_MDBSQLStatement.VisibleEvaluationProperty = "Structure Type";
            cp_MDBSQLStatement.VisibleEvaluationValue = "MDB";

            // Socrata specific properties
            GUI.CustomProperty _cp_SocrataEndpoint = BaseProperties.AddCustomProperty("Socrata Endpoint", GUI.CustomProperty.PropertyType.Parameter);
            _cp_SocrataEndpoint.VisibleEvaluationProperty = "Structure Type";
            _cp_SocrataEndpoint.VisibleEvaluationValue = "Socrata";
            _cp_SocrataEndpoint.Value = "https://data.michigan.gov";
            _cp_SocrataEndpoint.VisibleEvaluationProperty = "Structure Type";
            _cp_SocrataEndpoint.VisibleEvaluationValue = "Socrata";

            GUI.CustomProperty _cp_SocrataResource = BaseProperties.AddCustomProperty("Socrata Resource", GUI.CustomProperty.PropertyType.Parameter);
            _cp_SocrataResource.VisibleEvaluationProperty = "Structure Type";
            _cp_SocrataResource.VisibleEvaluationValue = "Socrata";
            _cp_SocrataResource.Value = "udmq-v33k";
            _cp_SocrataResource.VisibleEvaluationProperty = "Structure Type";
            _cp_SocrataResource.VisibleEvaluationValue = "Socrata";

            GUI.CustomProperty _cp_SocrataAppKey = BaseProperties.AddCustomProperty("APP TOKEN", GUI.CustomProperty.PropertyType.Parameter);
            _cp_SocrataAppKey.VisibleEvaluationProperty = "Structure Type";
            _cp_SocrataAppKey.VisibleEvaluationValue = "Socrata";
#pragma warning disable 0618
            _cp_SocrataAppKey.Value = "YOUR_SOCRATA_APP_TOKEN";
#pragma warning restore 0618
            _cp_SocrataAppKey.VisibleEvaluationProperty = "Structure Type";
            _cp_SocrataAppKey.VisibleEvaluationValue = "Socrata";

            GUI.CustomProperty cp_conn = BaseProperties.AddCustomProperty("Connection String", GUI.CustomProperty.PropertyType.Text);
            cp_conn.VisibleEvaluationProperty = "Structure Type";
            cp_conn.VisibleEvaluationValue = "ODBC";

            GUI.CustomProperty cp_select = BaseProperties.AddCustomProperty("Select Statement", GUI.CustomProperty.PropertyType.Text);
            cp_select.VisibleEvaluationProperty = "Structure Type";
            cp_select.VisibleEvaluationValue = "ODBC";

            // Data Properties
            BaseProperties.AddCustomProperty("Data Filename", GUI.CustomProperty.PropertyType.Text).Hidden = true;

            // XLS specific properties
            GUI.CustomProperty cp_startRow = BaseProperties.AddCustomProperty("Data Start Row", GUI.CustomProperty.PropertyType.Text);
            // Stored as text, not as a number, and linked to both Text and XLS.
            cp_startRow.VisibleEvaluationProperty = "Structure Type";
            cp_startRow.VisibleEvaluationValue = "Text;XLS";
            cp_startRow.Value = "14";

            // TXT specific properties
            GUI.CustomProperty cp_datadelimiter = BaseProperties.AddCustomProperty("Data Column Delimiter", GUI.CustomProperty.PropertyType.Text);
            // Defaults to a comma and applies only to the Text structure type.
            cp_datadelimiter.VisibleEvaluationProperty = "Structure Type";
            cp_datadelimiter.VisibleEvaluationValue = "Text";
            cp_datadelimiter.Value = ",";

            BaseProperties.AddCustomProperty("Table", GUI.CustomProperty.PropertyType.Text).Hidden = true;
            // Defaults to "1" as text and applies only to XLS.
            GUI.CustomProperty _cp_Page = BaseProperties.AddCustomProperty("Page Name or Index", GUI.CustomProperty.PropertyType.Text);
            _cp_Page.VisibleEvaluationProperty = "Structure Type";
            _cp_Page.VisibleEvaluationValue = "XLS";
            _cp_Page.Value = "1";
        }

        /// <summary>
        /// Fills dataProperties with fifteen columns. ColumnIndex runs from "1" to "15" as strings,
        /// each uses ReturnActiveRecord binding, and each has BoundColumnName equal to its own
        /// name, so it maps to the target column of the same name.
        /// </summary>
        private void initMultiViewTXTStructure()
        {
            var cp = dataProperties;

            GUI.CustomProperty _cp_Entry = cp.AddCustomProperty("Entry", GUI.CustomProperty.PropertyType.Text, 1);
            _cp_Entry.ColumnIndex = "1";
            _cp_Entry.BoundType = GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
            _cp_Entry.BoundColumnName = _cp_Entry.Name;

            GUI.CustomProperty _cp_Section = cp.AddCustomProperty("Section", GUI.CustomProperty.PropertyType.Text, 1);
            _cp_Section.ColumnIndex = "2";
            _cp_Section.BoundType = GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
            _cp_Section.BoundColumnName= _cp_Section.Name;

            GUI.CustomProperty _cp_Row = cp.AddCustomProperty("Row", GUI.CustomProperty.PropertyType.Number, 1);
            _cp_Row.ColumnIndex = "3";
            _cp_Row.BoundType = GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
            _cp_Row.BoundColumnName = _cp_Row.Name;

            GUI.CustomProperty _cp_Col = cp.AddCustomProperty("Col", GUI.CustomProperty.PropertyType.Number, 1);
            _cp_Col.ColumnIndex = "4";
            _cp_Col.BoundType = GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
            _cp_Col.BoundColumnName = _cp_Col.Name;

            GUI.CustomProperty _cp_volts = cp.AddCustomProperty("Volts", GUI.CustomProperty.PropertyType.Text, 1);
            _cp_volts.ColumnIndex = "5";
            _cp_volts.BoundType = GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
            _cp_volts.BoundColumnName = _cp_volts.Name;

            GUI.CustomProperty _cp_deg = cp.AddCustomProperty("Deg", GUI.CustomProperty.PropertyType.Number, 1);
            _cp_deg.ColumnIndex = "6";
            _cp_deg.BoundType = GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
            _cp_deg.BoundColumnName = _cp_deg.Name;

            GUI.CustomProperty _cp_percent = cp.AddCustomProperty("Percent", GUI.CustomProperty.PropertyType.Number, 1);
            _cp_percent.ColumnIndex = "7";
            _cp_percent.BoundType = GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
            _cp_percent.BoundColumnName = _cp_percent.Name;

            GUI.CustomProperty _cp_Side = cp.AddCustomProperty("Side", GUI.CustomProperty.PropertyType.Text, 1);
            // Holds semicolon-separated pairs that map the source values 1 and 2 to ID and OD,
            // plus a Default entry with an empty result.
            _cp_Side.ReportedValue = "1=ID;2=OD;Default=";
            _cp_Side.ColumnIndex = "8";
            _cp_Side.BoundType = GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
            _cp_Side.BoundColumnName = _cp_Side.Name;

            GUI.CustomProperty _cp_Code = cp.AddCustomProperty("Code", GUI.CustomProperty.PropertyType.Text, 1);
            _cp_Code.ColumnIndex = "9";
            _cp_Code.BoundType = GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
            _cp_Code.BoundColumnName = _cp_Code.Name;

            GUI.CustomProperty _cp_Channel = cp.AddCustomProperty("Channel", GUI.CustomProperty.PropertyType.Text, 1);
            _cp_Channel.ColumnIndex = "10";
            _cp_Channel.BoundType = GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
            _cp_Channel.BoundColumnName = _cp_Channel.Name;

            GUI.CustomProperty _cp_Landmark = cp.AddCustomProperty("Landmark", GUI.CustomProperty.PropertyType.Text, 1);
            _cp_Landmark.ColumnIndex = "11";
            _cp_Landmark.BoundType = GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
            _cp_Landmark.BoundColumnName = _cp_Landmark.Name;

            GUI.CustomProperty _cp_Location = cp.AddCustomProperty("Location", GUI.CustomProperty.PropertyType.Text, 1);
            _cp_Location.ColumnIndex = "12";
            _cp_Location.BoundType = GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
            _cp_Location.BoundColumnName = _cp_Location.Name;

            GUI.CustomProperty _cp_Extent = cp.AddCustomProperty("Extent", GUI.CustomProperty.PropertyType.Text, 1);
            _cp_Extent.ColumnIndex = "13";
            _cp_Extent.BoundType = GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
            _cp_Extent.BoundColumnName = _cp_Extent.Name;

            GUI.CustomProperty _cp_Comment = cp.AddCustomProperty("Comment", GUI.CustomProperty.PropertyType.Text, 1);
            _cp_Comment.ColumnIndex = "14";
            _cp_Comment.BoundType = GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
            _cp_Comment.BoundColumnName = _cp_Comment.Name;

            GUI.CustomProperty _cp_Filename = cp.AddCustomProperty("Filename", GUI.CustomProperty.PropertyType.Text, 1);
            _cp_Filename.ColumnIndex = "15";
            _cp_Filename.BoundType = GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
            _cp_Filename.BoundColumnName = _cp_Filename.Name;


        }

        /// <summary>
        /// A new list is built on each call, so callers may change it. It has 24 entries: two
        /// special no-mapping choices first, then target names, including targets beyond the
        /// fifteen predefined columns such as the wall-loss values.
        /// </summary>
        public List<string> GetMappedColumnList()
        {
            return new List<string>()
            {
                "[NO MAPPING]"
                , "[NO MAPPING - HIDE]"
                , "Entry"
                , "Section"
                , "Row"
                , "Col"
                , "Volts"
                , "Deg"
                , "Percent"
                , "Percent Remaining"
                , "Wall Loss"
                , "Remaining Wall"
                , "Actual Wall Loss"
                , "Tube O.D."
                , "Nominal Wall"
                , "Side"
                , "Code"
                , "Channel"
                , "Landmark"
                , "Location"
                , "Extent"
                , "Comment"
                , "Filename"
                , "Offset Y pos"
            };
        }

        /// <summary>
        /// All cells are text. Flags become "Yes"/"No", and the column type goes through
        /// GetColumnTypeString, which GetColumnType reverses when the table is written back.
        /// </summary>
        public DataTable GetStructureEditTable()
        {
            // Assigning a fresh table here discards any edits in the previous structureTable that
            // were not written back.
            structureTable = new DataTable();
            structureTable.Columns.Add("Column Name");
            structureTable.Columns.Add("Source Index or Name");
            structureTable.Columns.Add("Map To Column");
            structureTable.Columns.Add("If Blank Repeat Value from Previous Row");
            structureTable.Columns.Add("Column Type");
            structureTable.Columns.Add("List Values");
            structureTable.Columns.Add("Reported Value Evaluation");
            DataStructureHandling dataStructureHandling = new DataStructureHandling();

            for (int i = 0; i < dataProperties.CustomProperties.Count; i++)
            {
                var row = structureTable.Rows.Add();
                // Row i mirrors the i-th entry in the dictionary's enumeration order.
                // SetStructureOptionsTable writes row i back to entry i by the same position;
                // SetStructureEditTable finds the entry by its column name.
                row[0] = dataProperties.CustomProperties.ElementAt(i).Value.Name;
                row[1] = dataProperties.CustomProperties.ElementAt(i).Value.ColumnIndex;
                row[2] = dataProperties.CustomProperties.ElementAt(i).Value.BoundColumnName;
                row[3] = dataProperties.CustomProperties.ElementAt(i).Value.RepeatPreviousRowValue ? "Yes" : "No";
                row[4] = dataStructureHandling.GetColumnTypeString(dataProperties.CustomProperties.ElementAt(i).Value.Type);
                row[5] = dataProperties.CustomProperties.ElementAt(i).Value.ListValues;
                row[6] = dataProperties.CustomProperties.ElementAt(i).Value.ReportedValue;
            }

            return structureTable;
        }

        /// <summary>
        /// Builds a separate table that is not stored in structureTable. Compared with the edit
        /// table it drops the source index and adds "Defines Import Data Source Name".
        /// </summary>
        public DataTable GetStructureOptionsTable()
        {
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("Column Name");
            dataTable.Columns.Add("Map To Column");
            dataTable.Columns.Add("If Blank Repeat Value from Previous Row");
            dataTable.Columns.Add("Defines Import Data Source Name");
            dataTable.Columns.Add("Column Type");
            dataTable.Columns.Add("List Values");
            dataTable.Columns.Add("Reported Value Evaluation");
            DataStructureHandling dataStructureHandling = new DataStructureHandling();
            for (int i = 0; i < dataProperties.CustomProperties.Count; i++)
            {
                var row = dataTable.Rows.Add();
                row[0] = dataProperties.CustomProperties.ElementAt(i).Value.Name;
                row[1] = dataProperties.CustomProperties.ElementAt(i).Value.BoundColumnName;
                row[2] = dataProperties.CustomProperties.ElementAt(i).Value.RepeatPreviousRowValue ? "Yes" : "No";
                row[3] = dataProperties.CustomProperties.ElementAt(i).Value.DefinesImportDataSourceName ? "Yes" : "No";
                row[4] = dataStructureHandling.GetColumnTypeString(dataProperties.CustomProperties.ElementAt(i).Value.Type);
                row[5] = dataProperties.CustomProperties.ElementAt(i).Value.ListValues;
                row[6] = dataProperties.CustomProperties.ElementAt(i).Value.ReportedValue;
            }
            return dataTable;
        }

        /// <summary>
        /// Rows of structureTable are written back by position, so row i updates the i-th
        /// dictionary entry. structureTable must not have more rows than dataProperties has
        /// entries, or ElementAt throws. In both table layouts name, type, list values and reported
        /// value sit at positions 0, 4, 5 and 6, so they are read by index. The map and repeat
        /// columns sit at different positions in each layout, so they are read by header name.
        /// </summary>
        public DataTable SetStructureOptionsTable()
        {
            DataStructureHandling dataStructureHandling = new DataStructureHandling();
            for (int i = 0; i < structureTable.Rows.Count; i++)
            {
                DataRow row = structureTable.Rows[i];
                GUI.CustomProperty cp = dataProperties.CustomProperties.ElementAt(i).Value;
                // Changing Name here does not change the entry's dictionary key, so the key and
                // the name can differ after a rename.
                cp.Name = row[0].ToString();
                cp.BoundColumnName = row["Map To Column"].ToString();
                cp.RepeatPreviousRowValue = row["If Blank Repeat Value from Previous Row"].ToString() == "Yes";
                // The edit-table layout has no such column, so in that case the existing flag is
                // kept.
                if (structureTable.Columns.Contains("Defines Import Data Source Name"))
                {
                    cp.DefinesImportDataSourceName = row["Defines Import Data Source Name"].ToString() == "Yes";
                }
                cp.Type = dataStructureHandling.GetColumnType(row[4].ToString());
                cp.ListValues = row[5].ToString();
                cp.ReportedValue = row[6].ToString();
            }
            return structureTable;
        }

        /// <summary>
        /// Produces an empty table with one column per definition, ordered by
        /// CustomPropertiesSortedByIndex. Two definitions with the same name (DataTable compares
        /// names ignoring case) make Add throw, and the method then returns null.
        /// </summary>
        public DataTable GetDataSourceStructureTable()
        {
            try
            {
                DataTable dataTable = new DataTable();
                foreach (KeyValuePair<string, GUI.CustomProperty> entry in dataProperties.CustomPropertiesSortedByIndex())
                {
                    dataTable.Columns.Add(entry.Value.Name);
                }
                return dataTable;
            }
            catch
            {
                return null;
            }
        }

        public DataTable SetStructureEditTable()
        {
            // The edit table fully replaces the column definitions. Each row's "Column Name"
            // becomes the dictionary key, and any property not present in the table is dropped.
            // A column of the same name keeps the settings the table does not show. The columns
            // are replaced only once every row has been added.
            GUI.BaseProperties properties = new GUI.BaseProperties(null);

            DataStructureHandling dataStructureHandling = new DataStructureHandling();
            for (int i = 0; i < structureTable.Rows.Count; i++)
            {
                DataRow row = structureTable.Rows[i];
                // An existing column is found by its Name, not by its key. Only a name that
                // matches no existing column gets a new CustomProperty with default settings.
                GUI.CustomProperty cp = dataProperties.CustomProperties.Values.FirstOrDefault(c => c.Name == row[0].ToString()) ?? new GUI.CustomProperty();
                cp.Name = row[0].ToString();
                cp.ColumnIndex = row[1].ToString();
                cp.BoundColumnName = row[2].ToString();
                cp.RepeatPreviousRowValue = row[3].ToString() == "Yes";
                cp.Type = dataStructureHandling.GetColumnType(row[4].ToString());
                cp.ListValues = row[5].ToString();
                cp.ReportedValue = row[6].ToString();
                // Two rows with the same name make Add throw. dataProperties then keeps the old
                // set, because it is replaced only after the loop, but any reused CustomProperty
                // objects have already been changed.
                properties.CustomProperties.Add(cp.Name, cp);
            }
            dataProperties = properties;
            return structureTable;
        }

        public void SaveStructureToFile(string filename)
        {
            try
            {
                // Errors anywhere below are shown in a message box and not rethrown, so callers
                // cannot tell whether the save succeeded.
                Filename = filename;
                if (structureTable.Rows.Count > 0) // Has the option setup be adjusted?
                {
                    // This replaces dataProperties with the contents of structureTable, so the
                    // column edits reach the file. Columns missing from the table are dropped.
                    SetStructureEditTable();
                }
                using (StreamWriter sw = File.CreateText(filename))
                {
                    // The three header lines are not checked when loading; LoadStructureFromFile
                    // reads past them.
                    sw.WriteLine("MELREMEX Import Structure");
                    sw.WriteLine("Version:1.0b");
                    sw.WriteLine("Structure Properties");
                    // Each section is written as a count line followed by that many properties, so
                    // the loader knows how many to read.
                    sw.WriteLine(BaseProperties.CustomProperties.Count);
                    foreach (KeyValuePair<string, GUI.CustomProperty> entry in BaseProperties.CustomProperties)
                    {
                        // For the Selrodex predefined types the MDB user, password and table name
                        // are blanked in memory as well as in the file. After a save they stay
                        // empty on this object.
                        if (IsSelrodexPredefinedType)
                        {
                            switch (entry.Value.Name)
                            {
                                case "MDB User":
                                case "MDB Password":
                                case "MDB Table Name":
                                    entry.Value.Value = "";
                                    break;
                            }
                        }
                        BaseProperties.WriteCustomPropertyToFile(sw, entry.Value);

                    }

                    sw.WriteLine("Column Properties");
                    sw.WriteLine(dataProperties.CustomProperties.Count);
                    foreach (KeyValuePair<string, GUI.CustomProperty> entry in dataProperties.CustomProperties)
                    {
                        // Every column is set to ReturnActiveRecord binding in memory as well as
                        // in the file.
                        entry.Value.BoundType = GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                        BaseProperties.WriteCustomPropertyToFile(sw, entry.Value);

                    }
                    sw.Close();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        public void LoadStructureFromDatabaseTable(string filename, string password, string table)
        {
            string database;
            // The password clause is added only for a non-empty password. A null password is not
            // equal to "", so it still adds the clause, with an empty value from the string
            // concatenation.
            if (password != "")
            {
                database = @"Provider=Microsoft.JET.OLEDB.4.0;data source=" + filename + ";Jet OLEDB:Database Password=" + password;
            }
            else
            {
                database = @"Provider=Microsoft.JET.OLEDB.4.0;data source=" + filename + ";";
            }
            DataTable dt = new DataTable();
            // There is no try here, so connection and query errors reach the caller.
            using (OleDbConnection con = new OleDbConnection(database))
            {
                con.Open();
                // The table name is bracketed with any "]" doubled, so names with spaces or
                // brackets stay one identifier. A null table becomes "[]".
                using (OleDbDataAdapter adapter = new OleDbDataAdapter("SELECT * FROM [" + (table ?? "").Replace("]", "]]") + "]", con))
                {
                    adapter.Fill(dt);
                }
            }
            DataStructure dataStructure = new DataStructure();
            // The conversion runs before dataProperties is cleared, so a failure here leaves the
            // old column definitions intact. Only the column definitions change; BaseProperties is
            // not touched.
            dataStructure.LoadStructureFromDataTable(null, dt, false);
            dataProperties.CustomProperties.Clear();
            foreach (KeyValuePair<string, GUI.CustomProperty> entry in dataStructure.DataProperties.CustomProperties)
            {
                dataProperties.AddCustomProperty(entry.Value, true);
            }
        }



        public void LoadStructureFromFile(string filename)
        {
            try
            {
                // When the file is missing, a message is shown and neither Filename nor any
                // properties change.
                if (File.Exists(filename))
                {
                    Filename = filename;
                    using (StreamReader sr = File.OpenText(filename))
                    {
                        string s = sr.ReadLine();
                        s = sr.ReadLine();
                        s = sr.ReadLine();
                        // The first three lines are read and ignored. A count line that is not a
                        // number makes Convert throw, which the empty catch below swallows.
                        int properties = Convert.ToInt32(sr.ReadLine());
                        // A new empty set replaces the current one, so defaults from initStructure
                        // do not carry over. The blanking check reads "Predefined Type" from what
                        // has been loaded so far, so it applies to properties that come after that
                        // entry in the file.
                        BaseProperties = new GUI.BaseProperties(null);
                        for (int i = 0; i < properties; i++)
                        {
                            var cp = BaseProperties.ReadCustomPropertyFromFile(sr, null);
                            if (IsSelrodexPredefinedType)
                            {
                                switch (cp.Name)
                                {
                                    case "MDB User":
                                    case "MDB Password":
                                    case "MDB Table Name":
                                        cp.Value = "";
                                        break;
                                }
                            }
                        }
                        BaseProperties.AddCustomProperty("Data Filename", GUI.CustomProperty.PropertyType.Text).Hidden = true;
                        s = sr.ReadLine();
                        properties = Convert.ToInt32(sr.ReadLine());
                        // The old columns are cleared before reading. If a read fails partway, the
                        // catch leaves the columns loaded so far.
                        dataProperties.CustomProperties.Clear();
                        DataStructureHandling dataStructureHandling = new DataStructureHandling();
                        for (int i = 0; i < properties; i++)
                        {
                            dataProperties.ReadCustomPropertyFromFile(sr, null);
                        }
                        sr.Close();
                    }
                }
                else
                {
                    MessageBox.Show(filename + ": Not Found!");
                }
            }
            catch
            {
            }
        }

        public Dictionary<string, GUI.CustomProperty> DataPropertiesSortedByColumnIndex()
        {
            try
            {
                // ColumnIndex is a string, so a number sorts by its value ("2" before "10") and any
                // other text after the numbers. On any error the method returns null.
                return dataProperties.CustomProperties.OrderBy(entry => { int n; return int.TryParse(entry.Value.ColumnIndex, out n) ? n : int.MaxValue; }).ThenBy(entry => entry.Value.ColumnIndex).ToDictionary(pair => pair.Key, pair => pair.Value);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Filename and NAME come from TemplateProperties, but the extension comes from the general
        /// "File Extension" setting. Errors are shown in a message box and reported as false.
        /// </summary>
        public bool RegisterStructure()
        {
            try
            {
                TemplateRegistry.RegTemplateEntry reg = new TemplateRegistry.RegTemplateEntry();
                reg.Filename = TemplateProperties.CustomProperty("Filename").Value;
                reg.Name = TemplateProperties.CustomProperties["NAME"].Value;
                reg.Description = TemplateProperties.CustomProperty("Description").Value;
                reg.FileExt = BaseProperties.CustomProperty("File Extension").Value;
                reg.TemplateType = TemplateRegistry.TemplateTypes.ImportStructure;
                return new TemplateRegistry().RegisterStructure(reg);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
        }

        /// <summary>
        /// There is no try here, so a failure reaches the caller. The extension is taken from
        /// TemplateProperties rather than from the general settings.
        /// </summary>
        public bool UnregisterStructure()
        {
            TemplateRegistry.RegTemplateEntry reg = new TemplateRegistry.RegTemplateEntry();
            reg.Filename = TemplateProperties.CustomProperty("Filename").Value;
            reg.Name = TemplateProperties.CustomProperties["NAME"].Value;
            reg.Description = TemplateProperties.CustomProperty("Description").Value;
            reg.FileExt = TemplateProperties.CustomProperty("File Extension").Value;
            reg.TemplateType = TemplateRegistry.TemplateTypes.ImportStructure;
            return new TemplateRegistry().UnregisterStructure(reg);
        }

        /// <summary>
        /// Reverse lookup: given a target column name, it returns the Name of the first definition
        /// mapped to it, or "" when none is mapped.
        /// </summary>
        public string GetMappedColumnName(string mappedName)
        {
            try
            {
                foreach (KeyValuePair<string, GUI.CustomProperty> entry in dataProperties.CustomProperties)
                {
                    // Comparison ignores case by upper-casing both sides, and the first matching
                    // column wins. A column bound to nothing is passed over; a null mappedName
                    // throws, and the catch below turns that into "".
                    if (!string.IsNullOrEmpty(entry.Value.BoundColumnName) && entry.Value.BoundColumnName.ToUpper() == mappedName.ToUpper())
                    {
                        return entry.Value.Name;
                    }
                }
                return "";
            }
            catch
            {
                return "";
            }
        }
    }
}
