/*
 * Describes a data source's layout as three property sets: BaseProperties for the structure's own
 * name and description, DataProperties with one entry per data column, and TemplateProperties
 * marking it as a data source template. The layout can be loaded from a sectioned text file, a
 * DataTable or an import structure. It can be turned back into a DataTable or an ADOX table whose
 * columns follow the column properties in index order. Saving and loading the text file also carry
 * the project's counters and macros for this structure, so both sides must keep the same section
 * order. A separate binary form writes the three property sets one after another.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using TubeProUI;

namespace RENREDOR.Classes.Objects {
    /// <summary>
    /// Class for data structures.
    /// </summary>
    public class DataStructure : GUI.BaseObject {
        /// <summary>
        /// Index used for randomizer.
        /// </summary>
        public int Index;

        /// <summary>
        /// Path of the structure file. LoadStructureFromFile sets it only when the file exists, and
        /// SaveStructureToFile sets it only after every section has been written.
        /// </summary>
        private string _filename;

        /// <summary>
        /// Name of the XML file describing the data structure.
        /// </summary>
        public string Filename {
            get { return _filename; }
            set { this._filename = value; }
        }

        /// <summary>
        /// Holds the custom properties of this data structure.
        /// </summary>
        public GUI.BaseProperties DataProperties = new GUI.BaseProperties(null);

        /// <summary>
        /// Custom defined properties bound to all relevant data source objects.
        /// </summary>
        public GUI.BaseProperties TemplateProperties = new GUI.BaseProperties(GUI.BaseProperties.InitType.Template);

        /// <summary>
        /// Cached DataTable, rebuilt from DataProperties by LoadStructureFromDataTable,
        /// SetDataStructure and LoadStructureTable.
        /// </summary>
        private System.Data.DataTable structureTable = new System.Data.DataTable();

        /// <summary>
        /// COnstructor for data structure.
        /// </summary>
        /// <param name="_owner">Data source that includes the structure.</param>
        /// <param name="filename">File containing the structure.</param>
        public DataStructure(DataSource _owner, string filename) {
            // Set before loading so the column properties read from the file already belong to a
            // data structure. This constructor does not call init(), so the base properties come
            // only from the file read below.
            this.DataProperties.BelongsToDataStructure = true;
            _initTemplate();
            this.LoadStructureFromFile(_owner, filename);
        }

        /// <summary>
        /// Cleans the object.
        /// </summary>
        public override void Dispose() {
            // Errors while disposing either property set are ignored so that base.Dispose still
            // runs.
            try {
                this.DataProperties.Dispose();
                this.TemplateProperties.Dispose();
            } catch (Exception) {
            }

            base.Dispose();
        }

        /// <summary>
        /// Name of the data source.
        /// </summary>
        public string Name {
            get {
                // A missing value reads as an empty string instead of null.
                if (this.BaseProperties.CustomProperties["NAME"].Value == null)
                    return "";
                return this.BaseProperties.CustomProperties["NAME"].Value;
            }
            set { this.BaseProperties.CustomProperties["NAME"].Value = value; }
        }

        /// <summary>
        /// Constructor of data structure.
        /// </summary>
        public DataStructure() {
            _initTemplate();
            init();
        }

        /// <summary>
        /// Initializes the template for the data structures.
        /// </summary>
        private void _initTemplate() {
            // Marks the template set as a data source template, with filter and file extension
            // taken from a new TemplateRegistry for that type.
            TemplateProperties.Owner = this;
            TemplateProperties.CustomProperty("Template Type", true).Value = StructureHandling.TemplateRegistry.TemplateTypes.DataSource.ToString();
            TemplateProperties.CustomProperty("Filter", true).Value = new StructureHandling.TemplateRegistry().FilterString(StructureHandling.TemplateRegistry.TemplateTypes.DataSource);
            TemplateProperties.CustomProperty("File Extension", true).Value = new StructureHandling.TemplateRegistry().FileExt(StructureHandling.TemplateRegistry.TemplateTypes.DataSource);
        }

        /// <summary>
        /// Initializes the data structure.
        /// </summary>
        private void init() {
            // Gives a new structure its editable header entries: a category plus Name and
            // Description text properties.
            this.BaseProperties.Owner = this;

            this.BaseProperties.AddCustomProperty("General Information", GUI.CustomProperty.PropertyType.Category);
            this.BaseProperties.AddCustomProperty("Name", GUI.CustomProperty.PropertyType.Text);
            this.BaseProperties.AddCustomProperty("Description", GUI.CustomProperty.PropertyType.Text);
        }

        /// <summary>
        /// Returns the structure as a data table.
        /// </summary>
        /// <param name="addOnlyNewFields">When set, the function adds only fields that are currently not in the table.</param>
        /// <returns>The structure as a data table.</returns>
        public System.Data.DataTable GetDataSourceStructureTable(bool addOnlyNewFields = false) {
            // Builds a new table on each call, with one column per data property in
            // CustomPropertiesSortedByIndex order, typed by property type. Binary kinds become
            // byte[], Number and Calculator become double, date and time kinds become DateTime,
            // Color becomes int, and any other kind gets the DataTable default string type. Any
            // exception yields null rather than a partial table.
            try {
                System.Data.DataTable result = new System.Data.DataTable();

                foreach (KeyValuePair<string, GUI.CustomProperty> entry in this.DataProperties.CustomPropertiesSortedByIndex()) {
                    switch (entry.Value.Type) {
                        case GUI.CustomProperty.PropertyType.Image:
                        case GUI.CustomProperty.PropertyType.Attachment:
                        case GUI.CustomProperty.PropertyType.Video:
                        case GUI.CustomProperty.PropertyType.ProjectBinaryProperty:
                            result.Columns.Add(entry.Value.Name, typeof(byte[]));
                            break;
                        case GUI.CustomProperty.PropertyType.Number:
                            result.Columns.Add(entry.Value.Name, typeof(double));
                            break;
                        case GUI.CustomProperty.PropertyType.Date:
                        case GUI.CustomProperty.PropertyType.DateTime:
                        case GUI.CustomProperty.PropertyType.Time:
                            result.Columns.Add(entry.Value.Name, typeof(System.DateTime));
                            break;
                        case GUI.CustomProperty.PropertyType.Boolean:
                            result.Columns.Add(entry.Value.Name, typeof(bool));
                            break;
                        case GUI.CustomProperty.PropertyType.AutoIncNumber:
                            // Auto-increment columns number new rows 1, 2, 3 and so on.
                            var _column = result.Columns.Add(entry.Value.Name, typeof(int));
                            _column.AutoIncrement = true;
                            _column.AutoIncrementSeed = 1;
                            _column.AutoIncrementStep = 1;
                            break;
                        case GUI.CustomProperty.PropertyType.Calculator:
                            result.Columns.Add(entry.Value.Name, typeof(double));
                            break;
                        case GUI.CustomProperty.PropertyType.Color:
                            result.Columns.Add(entry.Value.Name, typeof(int));
                            break;
                        case GUI.CustomProperty.PropertyType.Category:
                            // Category entries still get a string column, but hidden mapping keeps
                            // that column out of XML written from the table.
                            result.Columns.Add(entry.Value.Name).ColumnMapping = MappingType.Hidden;
                            break;
                        default:
                            result.Columns.Add(entry.Value.Name);
                            break;
                    }
                }

                return result;
            } catch {
                return null;
            }
        }

        /// <summary>
        /// Returns the list of column names in the data source structure.
        /// </summary>
        /// <returns>List of column names.</returns>
        public List<string> GetColumnList() {
            // Names come in the same index order used for the table columns, so position n here
            // matches column n of GetDataSourceStructureTable. Any exception returns null.
            try {
                List<string> columnNames = new List<string>();

                foreach (KeyValuePair<string, GUI.CustomProperty> entry in this.DataProperties.CustomPropertiesSortedByIndex()) {
                    columnNames.Add(entry.Value.Name);
                }
                return columnNames;
            } catch {
                return null;
            }
        }

        /// <summary>
        /// Returns the data structure as an ADOX table.
        /// </summary>
        /// <returns>The data structure as an ADOX table.</returns>
        public ADOX.Table GetDataSourceStructureTableADOX() {
            try {
                // Creates the COM table object from its class id, then appends every column as a
                // wide variable-length text column of size 0, whatever its property type. Any
                // failure returns null.
                ADOX.Table result = (ADOX.Table)Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("00000609-0000-0010-8000-00AA006D2EA4")));

                foreach (KeyValuePair<string, GUI.CustomProperty> entry in this.DataProperties.CustomPropertiesSortedByIndex()) {
                    result.Columns.Append(entry.Value.Name, ADOX.DataTypeEnum.adVarWChar, 0);
                }

                return result;
            } catch {
                return null;
            }
        }

        /// <summary>
        /// Saves the custom property structure to a .dat file.
        /// </summary>
        /// <param name="filename">Filename of the .dat file.</param>
        public void SaveStructureToFile(string filename) {
            // Writes a text file in fixed sections: two header lines, then for structure, column,
            // counter and macro properties a label line, a count line and that many entries.
            // LoadStructureFromFile skips the label lines without checking them and relies on the
            // counts, so any change here must be mirrored there.
            try {
                using (StreamWriter stream = File.CreateText(filename)) {
                    stream.WriteLine("MELREMEX Data Structure File");
                    stream.WriteLine("Version:1.0b");

                    stream.WriteLine("Structure Properties");

                    // The count is written before the entries so the reader knows how many to
                    // read.
                    stream.WriteLine(this.BaseProperties.CustomProperties.Count);
                    foreach (KeyValuePair<string, GUI.CustomProperty> entry in this.BaseProperties.CustomProperties) {
                        this.BaseProperties.WriteCustomPropertyToFile(stream, entry.Value);
                    }

                    stream.WriteLine("Column Properties");
                    stream.WriteLine(this.DataProperties.CustomProperties.Count);
                    RENREDOR.Classes.Objects.StructureHandling.DataStructureHandling struc_handle = new StructureHandling.DataStructureHandling();
                    foreach (KeyValuePair<string, GUI.CustomProperty> entry in this.DataProperties.CustomProperties) {
                        this.DataProperties.WriteCustomPropertyToFile(stream, entry.Value);
                    }

                    stream.WriteLine("Counters Properties");
                    // Counters and macros come from the global project, filtered for this
                    // structure, not from fields of this object.
                    List<Counter> _counterlist = Globals.Project.GetCounterList(this);
                    stream.WriteLine(_counterlist.Count);
                    foreach (Counter counter in _counterlist)
                        counter.WriteToFile(stream);

                    stream.WriteLine("Macro Properties");
                    List<Macro> _macrolist = Globals.Project.GetMacroList(this);
                    stream.WriteLine(_macrolist.Count);
                    foreach (Macro macro in _macrolist)
                        macro.WriteToFile(stream);

                    stream.Close();
                }
                // The filename is remembered only after the writer has finished; a failure
                // rethrows and leaves the previous filename in place.
                this._filename = filename;
            } catch { throw; }
        }

        /// <summary>
        /// Loads the structure from a file.
        /// </summary>
        /// <param name="_owner">The data source that includes the structure.</param>
        /// <param name="filename">Filename of the structure.</param>
        public void LoadStructureFromFile(DataSource _owner, string filename) {
            // Any exception ends loading silently, so sections read before the failure stay
            // applied.
            try {
                this.DataProperties.Owner = _owner;
                this.DataProperties.BelongsToDataStructure = true;
                // A missing file or empty name gives a new structure with a single auto-increment
                // ID column bound to the data instead.
                if (File.Exists(filename) && filename != "") {
                    this._filename = filename;
                    using (StreamReader stream = File.OpenText(filename)) {
                        // Skips the header and version lines without checking them.
                        stream.ReadLine();
                        stream.ReadLine();

                        stream.ReadLine(); //Structure Properties    
                        // A truncated file gives a null line, which Convert.ToInt32 turns into 0,
                        // so that section is read as empty.
                        int customSParameters = System.Convert.ToInt32(stream.ReadLine());

                        this.BaseProperties.BelongsToDataStructure = true;
                        for (int i = 0; i < customSParameters; i++) {
                            this.BaseProperties.ReadCustomPropertyFromFile(stream, null);
                        }

                        // Parameter-type structure properties are cloned into the owning data
                        // source's base properties. The visible evaluation property and value are
                        // cleared on the copy only, leaving the structure's own entries unchanged.
                        foreach (KeyValuePair<string, GUI.CustomProperty> entry in this.BaseProperties.CustomPropertiesSortedByIndex()) {
                            if (entry.Value.Type == GUI.CustomProperty.PropertyType.Parameter) {
                                GUI.CustomProperty _p = entry.Value.Clone();
                                _p.VisibleEvaluationProperty = null;
                                _p.VisibleEvaluationValue = null;
                                _owner.BaseProperties.AddCustomProperty(_p, true);
                            }
                        }

                        // The template set mirrors the file path, name and description just read,
                        // so this must run after the structure section.
                        this.TemplateProperties.CustomProperty("Filename", true).Value = filename;
                        this.TemplateProperties.CustomProperties["NAME"].Value = this.BaseProperties.CustomProperties["NAME"].Value;
                        this.TemplateProperties.CustomProperty("Description", true).Value = this.BaseProperties.CustomProperty("Description", true).Value;

                        stream.ReadLine(); //Column Properties    

                        int customDParameters = System.Convert.ToInt32(stream.ReadLine());

                        // Existing columns are dropped so the file replaces rather than extends
                        // them.
                        this.DataProperties.CustomProperties.Clear();
                        RENREDOR.Classes.Objects.StructureHandling.DataStructureHandling struc_handle = new StructureHandling.DataStructureHandling();
                        for (int i = 0; i < customDParameters; i++) {
                            this.DataProperties.ReadCustomPropertyFromFile(stream, null);
                        }

                        stream.ReadLine(); //Counter Properties    

                        int counters = System.Convert.ToInt32(stream.ReadLine());

                        for (int i = 0; i < counters; i++) {
                            Counter counter = new Counter();
                            counter.ReadFromFile(stream);
                            // Each counter read here is added to the global project rather than
                            // kept on this object; macros below are handled the same way.
                            Globals.Project.AddCounter(counter, false);
                        }

                        stream.ReadLine(); //Macro Properties    

                        int macros = System.Convert.ToInt32(stream.ReadLine());
                        for (int i = 0; i < macros; i++) {
                            Macro macro = new Macro();

                            macro.ReadFromFile(stream);
                            Globals.Project.AddMacro(macro, false);
                        }

                        stream.Close();
                    }
                } else
                    this.DataProperties.AddCustomProperty("ID", GUI.CustomProperty.PropertyType.AutoIncNumber).IsBoundDataColumnValue = true;
            } catch {
            }
        }

        /// <summary>
        /// Returns the data properties sorted by their column index property.
        /// </summary>
        /// <returns>Dictionary containing the data properties.</returns>
        public Dictionary<string, GUI.CustomProperty> DataPropertiesSortedByColumnIndex() {
            // Orders numeric ColumnIndex values numerically and puts non-numeric ones after them
            // in string order. For example, indexes "10", "2" and "x" come out as 2, 10, x,
            // whereas plain string sorting would put "10" before "2". Returns null on any
            // exception.
            try {
                return (from pair in this.DataProperties.CustomProperties.OrderBy(entry => { int n; return int.TryParse(System.Convert.ToString(entry.Value.ColumnIndex), out n) ? n : int.MaxValue; }).ThenBy(entry => System.Convert.ToString(entry.Value.ColumnIndex))
                        select pair).ToDictionary(pair => pair.Key, pair => pair.Value);
            } catch {
                return null;
            }
        }

        /// <summary>
        /// Sets the data structure from a data table.
        /// </summary>
        /// <param name="_owner">The data source that inclues the structure.</param>
        /// <param name="table">Data table providing the columns.</param>
        public void LoadStructureFromDataTable(DataSource _owner, System.Data.DataTable table, bool appendColumns) {
            // Adds one property per table column on top of any existing data properties. Each
            // property is named by the column caption and bound to its ColumnName so that it
            // returns the active record's value.
            try {
                this.DataProperties.Owner = _owner;

                for (int i = 0; i < table.Columns.Count; i++) {
                    GUI.CustomProperty property;
                    // Maps by runtime type name: String to Text, DateTime to Date, byte arrays to
                    // Image, Boolean to Boolean, and anything else, such as Int32 or Decimal, to
                    // Number.
                    switch (table.Columns[i].DataType.Name) {
                        case "String":
                            property = this.DataProperties.AddCustomProperty(table.Columns[i].Caption, GUI.CustomProperty.PropertyType.Text);
                            break;
                        case "DateTime":
                            property = this.DataProperties.AddCustomProperty(table.Columns[i].Caption, GUI.CustomProperty.PropertyType.Date);
                            break;
                        case "Byte[]":
                            property = this.DataProperties.AddCustomProperty(table.Columns[i].Caption, GUI.CustomProperty.PropertyType.Image);
                            break;
                        case "bool":
                        case "Boolean":
                            property = this.DataProperties.AddCustomProperty(table.Columns[i].Caption, GUI.CustomProperty.PropertyType.Boolean);
                            break;
                        default:
                            property = this.DataProperties.AddCustomProperty(table.Columns[i].Caption, GUI.CustomProperty.PropertyType.Number);
                            break;
                    }

                    property.BoundType = GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                    property.BoundColumnName = table.Columns[i].ColumnName;
                }

                // Renumbers every data property, old and new, from 0 in the order CustomProperties
                // enumerates them. For an empty structure and a table with columns A and B, A gets
                // "0" and B gets "1".
                int j = 0;
                foreach (KeyValuePair<string, GUI.CustomProperty> entry in this.DataProperties.CustomProperties) {
                    entry.Value.ColumnIndex = System.Convert.ToString(j);
                    j++;
                }

                // The cached table is rebuilt only after all columns are added; an exception
                // earlier in the method leaves the old cached table.
                this.structureTable = this.GetDataSourceStructureTable();
            } catch {
            }
        }

        /// <summary>
        /// Sets the data structured based on the actual data table.
        /// </summary>
        public void SetDataStructure() {
            try {
                // Rebuilds the cache from the current data properties; a failed build returns
                // null, which then replaces the old table.
                this.structureTable = this.GetDataSourceStructureTable();
            } catch {
            }
        }

        /// <summary>
        /// Loads the data structure from an import structure.
        /// </summary>
        /// <param name="_owner">The data source that includes the structure.</param>
        /// <param name="istruc">The import structure that will be imported.</param>
        /// <param name="resetDataProperties">When set, the data properties will be reset before importing the structure.</param>
        public void LoadImportStructure(DataSource _owner, RENREDOR.Classes.Objects.ImportStructure istruc, bool resetDataProperties) {
            // The name is copied first. Unlike the other loaders, this method has no catch, so
            // errors reach the caller.
            this.BaseProperties.CustomProperties["NAME"].Value = istruc.BaseProperties.CustomProperties["NAME"].Value;

            if (resetDataProperties) {
                // Resetting swaps in a new property set rather than clearing the old one, so any
                // reference still held to the previous DataProperties keeps the old columns.
                this.DataProperties = new GUI.BaseProperties(null);
                this.DataProperties.BelongsToDataStructure = true;
            }

            this.DataProperties.Owner = _owner;
            RENREDOR.Classes.Objects.StructureHandling.DataStructureHandling struc_handle = new StructureHandling.DataStructureHandling();
            foreach (KeyValuePair<string, GUI.CustomProperty> entry in istruc.dataProperties.CustomProperties) {
                // Each imported property is cloned and marked as a bound data column before being
                // added.
                GUI.CustomProperty property = entry.Value.Clone();
                property.IsBoundDataColumnValue = true;
                this.DataProperties.AddCustomProperty(property, false);
            }
        }

        /// <summary>
        /// Loads the structure table.
        /// </summary>
        public void LoadStructureTable() {
            try {
                this.structureTable = this.GetDataSourceStructureTable();
            } catch {
            }
        }

        /// <summary>
        /// Writes the data structure to a binary file.
        /// </summary>
        /// <param name="file">Destination file.</param>
        public override void WriteToFile(System.IO.BinaryWriter file) {
            // The order is data, base, then template properties; ReadFromFile must read them in
            // the same order.
            this.DataProperties.WriteToFile(file);
            this.BaseProperties.WriteToFile(file);
            this.TemplateProperties.WriteToFile(file);
        }

        /// <summary>
        /// Reads the data structure from a binary file.
        /// </summary>
        /// <param name="file">Source file.</param>
        public override void ReadFromFile(System.IO.BinaryReader file) {
            // Mirrors WriteToFile's order; reading the sets in any other order would assign the
            // stored values to the wrong set.
            this.DataProperties.ReadFromFile(file);
            this.BaseProperties.ReadFromFile(file);
            this.TemplateProperties.ReadFromFile(file);
        }
    }
}
