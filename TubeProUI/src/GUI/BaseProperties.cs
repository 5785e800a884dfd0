/*
 * Keeps a set of CustomProperty objects for one owning object in a dictionary keyed by upper-cased
 * name, and moves that set to and from text, binary and simple binary streams. Adding, looking up
 * and removing properties all go through that dictionary. The bound columns of a data source
 * selector or data group sit in it beside the selector, under keys of the form
 * DATASOURCE@GROUP-COLUMN. Several methods reach into Globals.Project for data sources, the layout
 * and the project's own properties, so they need a loaded project. After a binary read,
 * RestoreBoundColumns rebuilds the selector-to-column links that the files hold only as names, and
 * the data group methods change rows of a data source before reloading the grid held in
 * GridControl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using System.Drawing;
using DevExpress.XtraBars.Docking;
using System.Globalization;
using DevExpress.XtraVerticalGrid;
using System.IO;
using RENREDOR.Classes.Objects;
using RENREDOR.Classes.Objects.StructureHandling;
using TubeProUI.DataSources;
using TubeProUI;
using System.Data;
using System.ServiceModel.Dispatcher;
using devDept.Serialization;
using DevExpress.XtraGrid.Views.Grid;
using RENREDOR.Classes.Objects.Static;
using RENREDOR.Classes.Static;
using RENREDOR.TubePro.Classes;

namespace GUI
{
    /// <summary>
    /// The dictionary, Index, Key and version are what the file methods below write; of the owner,
    /// the writers save only its NAME value, and GridControl is never saved.
    /// </summary>
    [Serializable]
    public class BaseProperties : IDisposable
    {
        public int DataTableRecordId;
        /// <summary>
        /// Written at the head of every stream and again before each property, so readers can skip
        /// fields newer than the version that wrote them; ReadFromFileSimple overwrites it with the
        /// version read from the stream.
        /// </summary>
        public double fileVersion = 1.29;
        public BaseObject Owner;
        /// <summary>
        /// Written and read as the two integers that follow the owner name in both the text and the
        /// binary formats.
        /// </summary>
        public int Index, Key;
        /// <summary>
        /// Counter for generated VariableN names and for default Index values given by the
        /// four-argument AddCustomProperty; it only grows, except that
        /// RemoveAllUserCustomProperties resets it to one past the last remaining property's index.
        /// </summary>
        public int idxPropertyKey = 0;
        public bool BelongsToDataStructure = false;
        /// <summary>
        /// Grid that the data group navigation, add and delete methods reload and refresh; nothing
        /// in this class assigns it.
        /// </summary>
        internal VGridControl GridControl;

        /// <summary>
        /// Keys are the upper-cased names, which makes lookups case-insensitive; bound columns use
        /// upper-case DATASOURCE@GROUP-COLUMN keys. Dispose sets this to null, and
        /// CustomProperty(name) recreates it empty when it finds it null.
        /// </summary>
        public Dictionary<string, CustomProperty> CustomProperties = new Dictionary<string, CustomProperty>();

        /// <summary>
        /// Owner may stay null, in which case OwnerType and OwnerName both return an empty string.
        /// </summary>
        public BaseProperties(BaseObject _owner = null)
        {
            Owner = _owner;
        }

        /// <summary>
        /// Maps the owner's runtime type to a three-letter code, testing the types in order so the
        /// first match wins; that order decides the code whenever an owner is an instance of more
        /// than one listed type. Legend and ResultTable owners both yield LEG.
        /// </summary>
        public string OwnerType()
        {
            if (Owner as DWG != null)
                return "DWG";
            else if (Owner as PhotoGroup != null)
                return "PGR";
            else if (Owner as DOCX != null)
                return "DOC";
            else if (Owner as CustomReport != null)
                return "CRE";
            else if (Owner as XLS != null)
                return "XLS";
            else if (Owner as Chart != null)
                return "CRT";
            else if (Owner as HealthDiagram != null)
                return "HLT";
            else if (Owner as TubeProUI.Project != null)
                return "PRJ";
            else if (Owner as DataSource != null)
                return "DAS";
            else if (Owner as FileAttachment != null)
                return "FAT";
            else if (Owner as Legend != null)
                return "LEG";
            else if (Owner as GUI.Views.MultiView2D != null)
                return "VM2";
            else if (Owner as GUI.Views.View2D != null)
                return "TSV";
            else if (Owner as GUI.Views.ModelView3D != null)
                return "VM3";
            else if (Owner as Section != null)
                return "SEC";
            else if (Owner as TubeLayout != null)
                return "TLA";
            else if (Owner as TubingComponent != null)
                return "CMP";
            else if (Owner as Inspection != null)
                return "INS";
            else if (Owner as ResultTable != null)
                return "LEG";

            // Reached for a null owner or for any type not listed above.
            return "";
        }

        /// <summary>
        /// Reads the NAME property from the owner's own BaseProperties, which may be a different
        /// instance from this one; a missing NAME key throws and the catch turns it into an empty
        /// string.
        /// </summary>
        public string OwnerName()
        {
            try
            {
                if (Owner != null)
                    return Owner.BaseProperties.CustomProperties["NAME"].Value;
                else
                    return "";
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// The copy keeps Index, Key and every property with its fields, but its Owner and
        /// GridControl stay null, and the owner name written into the stream is read back and
        /// dropped.
        /// </summary>
        public BaseProperties Clone()
        {
            // This little trick does a deep-copy of the object.
            // put it here in case I ever decide to make this object clonable by definition.
            BaseProperties ret = new BaseProperties(null);

            // Write the Options part of the index out to file in memory
            MemoryStream m = new MemoryStream();
            BinaryWriter file = new BinaryWriter(m);
            // Both skip flags are false, so every property goes into the copy, reserved and hidden
            // ones included.
            WriteToFile(file, false, false);
            // Rewinds the shared stream so that the reader starts at the version number just
            // written.
            m.Position = 0;

            // Read it back in again - should all work out okay.
            BinaryReader readFile = new BinaryReader(m);
            // Properties are rebuilt through AddCustomProperty, so the copy holds new
            // CustomProperty objects; bound-column links are not rebuilt here because
            // RestoreBoundColumns is not called.
            ret.ReadFromFile(readFile);

            return ret;
        }

        public enum InitType
        {
            None,
            Template,
            Name
        }

        public enum NavigationDirection
        {
            Prev,
            Next
        }

        /// <summary>
        /// Seeds a fresh set: Template gives Name, Filename and Description plus three hidden
        /// entries, Name gives a single Name property, and None or any other value leaves the
        /// dictionary empty.
        /// </summary>
        public BaseProperties(InitType initType)
        {
            switch ((int) initType)
            {
                case (int) GUI.BaseProperties.InitType.Template:
                {
                    AddCustomProperty("Name", GUI.CustomProperty.PropertyType.Text);
                    AddCustomProperty("Filename", GUI.CustomProperty.PropertyType.Filename);
                    AddCustomProperty("Description", GUI.CustomProperty.PropertyType.Text);
                    // The hidden flag keeps these template fields in the dictionary and in saved
                    // files, while visibility checks elsewhere in this class, such as
                    // ReIndexRealOrder, leave hidden properties out.
                    CustomProperty gC = AddCustomProperty("File Extension", GUI.CustomProperty.PropertyType.Text);
                    gC.Hidden = true;
                    CustomProperty gC1 = AddCustomProperty("Template Type", GUI.CustomProperty.PropertyType.Text);
                    gC1.Hidden = true;
                    CustomProperty gCO = AddCustomProperty("Filter", GUI.CustomProperty.PropertyType.Text);
                    gCO.Hidden = true;
                    break;
                }
                case (int) GUI.BaseProperties.InitType.Name:
                {
                    AddCustomProperty("Name", GUI.CustomProperty.PropertyType.Text);
                    break;
                }
                default:
                {
                    break;
                }
            }
        }


        /// <summary>
        /// True as soon as one non-reserved property reports a new value; reserved properties never
        /// make this true, and an empty set returns false.
        /// </summary>
        public bool HasNewValue
        {
            get
            {
                foreach (KeyValuePair<string, CustomProperty> entry in CustomProperties)
                {
                    if (!entry.Value.Reserved && entry.Value.HasNewValue)
                        return true;
                }

                return false;
            }
            // Unlike the getter, the setter writes the flag to every property, reserved ones
            // included.
            set
            {
                foreach (KeyValuePair<string, CustomProperty> entry in CustomProperties)
                {
                    entry.Value.HasNewValue = value;
                }
            }
        }

        /// <summary>
        /// Add a CustomProperty to the CustomProperties
        /// </summary>
        public CustomProperty AddCustomProperty(CustomProperty c, bool skipIfExists = false)
        {
            try
            {
                // The the index of the property being added
                int idx = 1;
                // Shifts existing indexes to open a slot at c.Index, walking the properties in
                // index order while idx counts positions from 1. With indexes 1, 2, 3 and c.Index
                // 2, the first stays 1, the second becomes 3 and the third 4, leaving 2 free. With
                // c.Index 0 every entry matches, so all are renumbered from 2 upward and c gets
                // its index from the count below.
                foreach (KeyValuePair<string, CustomProperty> entry in CustomPropertiesSortedByIndex())
                {
                    if (entry.Value.Index >= c.Index)
                    {
                        entry.Value.Index = idx + 1;
                    }
                    idx++;
                }

                // Stored under the upper-cased name; with skipIfExists the existing property is
                // returned unchanged and c is not added at all.
                if (!CustomProperties.ContainsKey(c.Name.ToUpper()))
                    CustomProperties.Add(c.Name.ToUpper(), c);
                else
                {
                    if (skipIfExists)
                        return CustomProperties[c.Name.ToUpper()];
                    else
                    {
                        // Appends a growing counter until the key is free, and the digits
                        // accumulate: Pipe becomes Pipe1, then Pipe12 if Pipe1 is also taken, then
                        // Pipe123.
                        string name = c.Name;
                        int idxOffset = 1;
                        while (CustomProperties.ContainsKey(name.ToUpper()))
                        {
                            name += idxOffset.ToString();
                            idxOffset++;
                        }

                        if (name != c.Name)
                            c.Name = name;
                        CustomProperties.Add(c.Name.ToUpper(), c);
                    }
                }

                c.BaseProperties = this;

                // A selector gets its data source columns as separate properties in the same
                // dictionary; AddBoundColumns only builds them and returns them, so this loop is
                // what adds them to the set.
                if (c.Type == GUI.CustomProperty.PropertyType.BoundDataSourceSelector)
                {
                    c.IsBoundDataColumnValue = true;
                    Dictionary<String, CustomProperty> cl = AddBoundColumns(c);
                    foreach (KeyValuePair<string, CustomProperty> keyValuePair in cl)
                    {
                        CustomProperties.Add(keyValuePair.Key, keyValuePair.Value);
                    }
                }

                // Index 0 means no position was requested, so the property goes last by count,
                // counted after its bound columns were added.
                if (c.Index == 0)
                    c.Index = CustomProperties.Count;

                return c;
            }
            catch
            {
                // Any exception makes this return null; index shifts and additions made before the
                // failure stay applied.
                return null;
            }
        }

        /// <summary>
        /// Goes through the name-and-caption overload with an empty caption, which passes group
        /// index 0; the caption then defaults to the name.
        /// </summary>
        public CustomProperty AddCustomProperty(string name, CustomProperty.PropertyType type)
        {
            try
            {
                return AddCustomProperty(name, "", type);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Same path with an explicit group index; the empty caption again makes the caption equal
        /// the name.
        /// </summary>
        public CustomProperty AddCustomProperty(string name, CustomProperty.PropertyType type, int groupIndex)
        {
            try
            {
                return AddCustomProperty(name, "", type, groupIndex);
            }
            catch
            {
                return null;
            }
        }

        public CustomProperty AddCustomProperty(string name, string caption, CustomProperty.PropertyType type)
        {
            try
            {
                return AddCustomProperty(name, caption, type, 0);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Creates a property under the first free name VariableN, with N taken from the counter:
        /// with Variable1 present and the counter at 0, the counter steps to 1, finds that name
        /// taken, and settles on Variable2. Its Index is left at whatever the CustomProperty
        /// constructor gives.
        /// </summary>
        public CustomProperty AddCustomProperty(CustomProperty.PropertyType type)
        {
            try
            {
                CustomProperty c = new CustomProperty();
                c.BaseProperties = this;
                idxPropertyKey++;
                string name = "Variable" + idxPropertyKey;
                while (CustomPropertyExists(name))
                {
                    idxPropertyKey++;
                    name = "Variable" + idxPropertyKey;
                }

                c.Name = name;
                c.Type = type;
                CustomProperties.Add(name.ToUpper(), c);
                // Only Date properties get a default number format here; other types keep the
                // CustomProperty default.
                if (c.Type == GUI.CustomProperty.PropertyType.Date)
                    c.NumberFormat = "MM/dd/yyyy";

                return c;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Finds or creates the property by upper-cased name, so a repeat call updates the existing
        /// one: its name, type, group index and caption are overwritten while its Index and value
        /// are kept.
        /// </summary>
        public CustomProperty AddCustomProperty(string name, string caption, CustomProperty.PropertyType type, int groupIndex = 0)
        {
            try
            {
                CustomProperty c = new CustomProperty();
                c.BaseProperties = this;
                if (!CustomProperties.ContainsKey(name.ToUpper()))
                    CustomProperties.Add(name.ToUpper(), c);
                else
                    c = CustomProperties[name.ToUpper()];

                // The counter steps on every call, even when the property already has an index, so
                // later new properties get the counter's higher value rather than reusing skipped
                // numbers.
                idxPropertyKey++;
                if (c.Index == 0)
                    c.Index = idxPropertyKey;
                c.GroupIndex = groupIndex;
                c.Name = name;
                c.Type = type;
                if (caption == "")
                    c.Caption = name;
                else
                    c.Caption = caption;
                return c;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Case-insensitive check through the upper-cased key; a null name throws inside and yields
        /// false.
        /// </summary>
        public bool NameExists(string name)
        {
            try
            {
                if (CustomProperties.ContainsKey(name.ToUpper()))
                    return true;
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Builds the column properties of a selector or data group from its data source's columns
        /// and returns only those not already in the dictionary, leaving the caller to add them.
        /// Columns already present are reused and updated in place. A missing data source gives an
        /// empty result with the selector's BoundColumns cleared, and any exception gives an empty
        /// dictionary.
        /// </summary>
        public Dictionary<String, CustomProperty> AddBoundColumns(CustomProperty groupProperty, bool retainExisting = false, CustomProperty nc = null)
        {
            try
            {
                Dictionary<String, CustomProperty> cps = new Dictionary<string, CustomProperty>();

                // Make sure all exisiting bound columns are deleted, to protect against
                // having dupicates causing the import to fail
                if (!retainExisting && groupProperty.BoundColumns != null)
                {
                    // Unless retainExisting is set, the selector's previous column properties
                    // leave the dictionary first, so every column is then created anew and
                    // returned.
                    foreach (CustomProperty cb in groupProperty.BoundColumns)
                    {
                        CustomProperties.Remove(cb.Name.ToUpper());
                    }
                }

                List<string> properNames = new List<string>();
                List<string> properDatasources = new List<string>();
                if (!string.IsNullOrEmpty(groupProperty.BoundColumnNames))
                {
                    // BoundColumnNames is a semicolon list of the columns to show; empty entries
                    // are dropped, so A;;B gives A and B.
                    properNames.AddRange(groupProperty.BoundColumnNames.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries)); // Delimit by ;

                    //check for datasource switching properties
                    for (int i = 0; i < properNames.Count; i++)
                    {
                        // An entry DS:Other|Col names column Col drawn from data source Other, so
                        // properNames keeps Col and properDatasources gets Other. Plain entries
                        // get an empty string, which keeps both lists the same length.
                        if (properNames[i].StartsWith("DS:"))
                        {
                            string[] namesToLoad2 = properNames[i].Split('|');
                            properNames[i] = namesToLoad2[1];
                            properDatasources.Add(namesToLoad2[0].Substring(3));
                        }
                        else
                            properDatasources.Add("");
                    }
                }

                // The list is rebuilt on every call and ends up holding reused and new column
                // properties alike, in data table column order.
                groupProperty.BoundColumns = new List<CustomProperty>();



                // Pick through the columns in the dataSource definition, and add as properties
                DataSource d = Globals.Project.DataSource(groupProperty.BoundDataSourceName);

                // Without the data source no columns are built and the empty result is returned.
                if (d != null)
                {
                    int idxCol = 0;
                    int idxext = 0;
                    foreach (DataColumn dc in d.dataTable.Columns)
                    {
                        // Check if it already exist, if so use that instance instead
                        string key = groupProperty.BoundDataSourceName.ToUpper() + "@" + groupProperty.Name.ToUpper() + "-" + dc.ColumnName.ToUpper();
                        // The key pattern DATASOURCE@GROUP-COLUMN ties a column to both its source
                        // and its selector, so two selectors on one source get separate column
                        // properties.
                        CustomProperty c = new CustomProperty();
                        if (!CustomProperties.ContainsKey(key))
                        {
                            cps.Add(key, c);

                            if (nc != null)
                                c.ListValues = nc.ListValues;

                            // Mark hidden if does not fit definition
                            c.Hidden = (!properNames.Contains(dc.ColumnName));
                            // Hidden and the group position are set only for new columns; a reused
                            // column keeps its own visibility and order.
                            c.BoundIndexInGroup = idxCol;
                        }
                        else
                            c = CustomProperties[key];


                        c.BoundParentProperty = groupProperty;
                        c.BoundColumnName = dc.ColumnName;
                        // Byte-array columns are typed Image here, but the type is overwritten at
                        // the end of the loop with the data structure's type for the column.
                        if (d.GetColumnType(dc.ColumnName) == "System.Byte[]")
                            c.Type = GUI.CustomProperty.PropertyType.Image;
                        c.IsBoundDataColumnValue = true;
                        // Column names holding @ take the selector's bound type; all others are
                        // bound as editable against the source.
                        if (dc.ColumnName.Contains('@'))
                            c.BoundType = groupProperty.BoundType;
                        else
                            c.BoundType = GUI.CustomProperty.BoundTypeConstants.EditSource;

                        if (!c.Hidden)
                        {
                            // idxext advances only for visible columns, so the n-th visible column
                            // in table order takes the n-th entry of properDatasources; that
                            // pairing holds when BoundColumnNames lists the visible columns in the
                            // table's column order.
                            if (properDatasources[idxext] != "")
                            {
                                c.BoundDataSourceName = properDatasources[idxext];
                                // For a column drawn from another source, the filter settings and
                                // bound column name come from the selector's own data structure
                                // entry for this column, looked up without adding.
                                CustomProperty bp = Globals.Project.DataSource(groupProperty.BoundDataSourceName).dataStructure.DataProperties.CustomProperty(dc.ColumnName, false);
                                c.FilterMatchColumnName = bp.FilterMatchColumnName;
                                c.FilterColumnName = bp.FilterColumnName;
                                c.FilterDataSourceName = bp.FilterDataSourceName;
                                c.BoundColumnName = bp.BoundColumnName;
                                idxext++;
                            }
                            else
                            {
                                c.BoundDataSourceName = groupProperty.BoundDataSourceName;
                                idxext++;
                            }
                        }
                        else
                        {
                            c.BoundDataSourceName = groupProperty.BoundDataSourceName;
                        }
                        // Every column follows the selector's current record, so they all show the
                        // same row.
                        c.BoundRecordIndex = groupProperty.BoundRecordIndex;
                        c.BoundSelector = groupProperty;
                        // The data structure's property for the column supplies the caption here
                        // and, at the end of the loop, the final type.
                        CustomProperty c2 = d.dataStructure.DataProperties.CustomProperty(dc.ColumnName);
                        // Caption is prefixed with the data source name, as in Pipes:Diameter,
                        // while Name repeats the upper-case key so that name and key stay in step.
                        c.Caption = groupProperty.BoundDataSourceName + ":" + c2.Caption;
                        c.Name = groupProperty.BoundDataSourceName.ToUpper() + "@" + groupProperty.Name.ToUpper() + "-" + dc.ColumnName.ToUpper();
                        c.BoundMappedColumn = dc.ColumnName;
                        c.BaseProperties = this;
                        // Index takes the dictionary's present count; new columns are not in the
                        // dictionary yet, so all columns built in one call share that value and
                        // BoundIndexInGroup carries their order.
                        c.Index = CustomProperties.Count;
                        groupProperty.BoundColumns.Add(c);

                        // Make sure in sync
                        c.Type = c2.Type;

                        idxCol++;
                    }
                }

                // Holds only newly created columns; reused ones were already in the dictionary.
                return cps;
            }
            catch
            {
                return (new Dictionary<string, CustomProperty>());
            }
        }

        /// <summary>
        /// Variant of AddBoundColumns that puts each new column straight into CustomProperties
        /// instead of returning it, removes old columns through RemoveCustomProperty, and gives
        /// every column the selector's bound type and data source with no DS: switching.
        /// </summary>
        public void origAddBoundColumns(CustomProperty c, bool retainExisting = false)
        {
            try
            {
                // Make sure all exisiting bound columns are deleted, to protect against
                // having dupicates causing the import to fail
                if (!retainExisting && c.BoundColumns != null)
                {
                    foreach (CustomProperty cb in c.BoundColumns)
                    {
                        this.RemoveCustomProperty(cb.Name);
                    }
                }

                string[] namesToLoad = c.BoundColumnNames.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries); // Delimit by ;

                c.BoundColumns = new List<CustomProperty>();
                // A selector with no bound type is made read-only, and its columns inherit that.
                if (c.BoundType == GUI.CustomProperty.BoundTypeConstants.None)
                    c.BoundType = GUI.CustomProperty.BoundTypeConstants.ReadOnly;


                // Pick through the columns in the dataSource definition, and add as properties
                DataSource d = Globals.Project.DataSource(c.BoundDataSourceName);

                if (d != null)
                {
                    int idxCol = 0;
                    foreach (DataColumn dc in d.dataTable.Columns)
                    {
                        // Check if it already exist, if so use that instance instead
                        string key = c.BoundDataSourceName.ToUpper() + "@" + c.Name.ToUpper() + "-" + dc.ColumnName.ToUpper();
                        CustomProperty c2 = new CustomProperty();
                        if (!CustomProperties.ContainsKey(key))
                        {
                            // New columns are hidden unless their name appears in
                            // BoundColumnNames, matched exactly and case-sensitively.
                            CustomProperties.Add(key, c2);
                            // Mark hidden if does not fit definition
                            c2.Hidden = (!namesToLoad.Contains(dc.ColumnName));
                            c2.BoundIndexInGroup = idxCol;
                        }
                        else
                            c2 = CustomProperties[key];

                        if (d.GetColumnType(dc.ColumnName) == "System.Byte[]")
                            c2.Type = GUI.CustomProperty.PropertyType.Image;
                        c2.IsBoundDataColumnValue = true;
                        c2.BoundType = c.BoundType;
                        c2.BoundDataSourceName = c.BoundDataSourceName;
                        c2.BoundColumnName = dc.ColumnName;
                        c2.BoundRecordIndex = c.BoundRecordIndex;
                        c2.BoundSelector = c;
                        CustomProperty c3 = d.dataStructure.DataProperties.CustomProperty(dc.ColumnName);
                        // Here the caption prefix is the selector's name rather than the data
                        // source name.
                        c2.Caption = c.Name + ":" + c3.Caption;
                        c2.Name = c.BoundDataSourceName.ToUpper() + "@" + c.Name.ToUpper() + "-" + dc.ColumnName.ToUpper();
                        c2.BaseProperties = this;
                        c2.Index = CustomProperties.Count;

                        c.BoundColumns.Add(c2);

                        // Make sure in sync
                        c2.Type = c3.Type;

                        idxCol++;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the first property bound to the given source and column, both compared
        /// case-insensitively; properties missing either name are skipped, and null comes back when
        /// nothing matches.
        /// </summary>
        public CustomProperty GetBoundProperty(string dataSourceName, string columnName)
        {
            try
            {
                foreach (KeyValuePair<string, CustomProperty> entry in CustomProperties)
                {
                    if (entry.Value.BoundDataSourceName != null && entry.Value.BoundColumnName != null)
                        if (entry.Value.BoundDataSourceName.ToUpper() == dataSourceName.ToUpper() && entry.Value.BoundColumnName.ToUpper() == columnName.ToUpper())
                            return entry.Value;
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Same test as NameExists.
        /// </summary>
        public bool CustomPropertyExists(string name)
        {
            try
            {
                if (CustomProperties.ContainsKey(name.ToUpper()))
                    return true;
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Trims and upper-cases the name before looking it up. When bAdd is set, a missing
        /// name is created as Text, and on a DataSource owner it is marked as a bound column.
        /// Otherwise only "TUBE COUNT" or "TUBECOUNT" is created, filled from the layout's tube
        /// count. An empty name returns null.
        /// </summary>
        public CustomProperty CustomProperty(string name, bool bAdd = true)
        {
            try
            {
                if (CustomProperties == null)
                    CustomProperties = new Dictionary<string, CustomProperty>();
                // Names are trimmed before lookup, so ' Name ' finds NAME; a null name throws and
                // returns null.
                name = name.Trim();
                if (!String.IsNullOrEmpty(name))
                {
                    if (!CustomProperties.ContainsKey(name.ToUpper()))
                    {
                        if (bAdd)
                        {
                            CustomProperty c = AddCustomProperty(name, GUI.CustomProperty.PropertyType.Text);
                            if (this.Owner is DataSource)
                                c.IsBoundDataColumnValue = true;
                            return c;
                        }
                        else
                        {
                            string upperName = name.ToUpper();
                            if (upperName == "TUBE COUNT" || upperName == "TUBECOUNT")
                            {
                                CustomProperty c = this.AddCustomProperty(name, GUI.CustomProperty.PropertyType.Number);
                                c.Name = name;
                                c.Type = GUI.CustomProperty.PropertyType.Number;
                                // The tube count is copied once, when the property is created;
                                // later calls find the stored property and do not read the layout
                                // again.
                                c.DValue = Globals.Project.Layout.TubeCount;
                                return c;
                            }

                            return null;
                        }
                    }
                    else
                        return CustomProperties[name.ToUpper()];
                }
                else
                    return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Linear scan for the first property whose Index equals the argument; with duplicate
        /// indexes the one met first in dictionary order wins, and null comes back when none match.
        /// </summary>
        public CustomProperty CustomProperty(int index)
        {
            try
            {
                foreach (KeyValuePair<string, CustomProperty> entry in CustomProperties)
                {
                    if (entry.Value.Index == index)
                        return entry.Value;
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Removes a property, its bound columns and, where it belongs to a selector, its column in
        /// the data source; a DataGroup also takes its data source and every DataGroup filtered on
        /// that source with it, recursively.
        /// </summary>
        public bool RemoveCustomProperty(string name)
        {
            try
            {
                // This lookup uses the default bAdd, so an unknown name is created and
                // then removed again rather than failing.
                CustomProperty prop = CustomProperty(name);

                // Every property indexed above the removed one moves down by one, closing the gap:
                // with indexes 3, 4, 5 and 4 removed, 5 becomes 4.
                foreach (KeyValuePair<string, CustomProperty> entry in CustomProperties)
                {
                    if (entry.Value.Index > prop.Index)
                        entry.Value.Index = entry.Value.Index - 1;
                }

                // A selector's columns leave the dictionary with it, while their data source
                // columns are kept.
                if (prop.BoundColumns != null)
                    foreach (CustomProperty cp in prop.BoundColumns)
                    {
                        if (cp != null)
                            CustomProperties.Remove(cp.Name.ToUpper());
                    }

                CustomProperties.Remove(name.ToUpper());


                // Only a column property, one with a BoundSelector, deletes its column from the
                // data source and drops out of the selector's list.
                if (!string.IsNullOrEmpty(prop.BoundDataSourceName))
                {
                    DataSource ds = Globals.Project.DataSource(prop.BoundDataSourceName);
                    if (prop.BoundSelector != null)
                    {
                        ds.DeleteColumn(prop.BoundColumnName);
                        prop.BoundSelector.BoundColumns.Remove(prop);
                        prop.BoundSelector.BoundColumnName = "";
                        prop.BoundSelector.BoundColumnNames = "";
                        // Both name lists of the selector are rebuilt from its remaining columns
                        // with a trailing semicolon, so columns A and B give A;B;.
                        foreach (var keyvalue in prop.BoundSelector.BoundColumns)
                        {
                            if (prop != null)
                            {
                                prop.BoundSelector.BoundColumnName += keyvalue.BoundColumnName + ";";
                                prop.BoundSelector.BoundColumnNames += keyvalue.BoundColumnName + ";";
                            }
                        }
                    }
                }

                // If this is a data group then also remove the coresponding data source and all of its sub groups
                if (prop.Type == GUI.CustomProperty.PropertyType.DataGroup)
                {
                    // The group's whole data source is removed from the project.
                    Globals.Project.RemoveDataSource(Globals.Project.DataSource(prop.BoundDataSourceName));

                    // Remove dependents
                    List<CustomProperty> objsToRemove = new List<CustomProperty>();
                    // Dependents are gathered first and removed afterwards, because each recursive
                    // removal changes the dictionary and would break this enumeration.
                    foreach (KeyValuePair<string, CustomProperty> entry in CustomProperties)
                    {
                        if (entry.Value.Type == GUI.CustomProperty.PropertyType.DataGroup && entry.Value.FilterDataSourceName == prop.BoundDataSourceName)
                            objsToRemove.Add(entry.Value);
                    }

                    foreach (CustomProperty cp in objsToRemove)
                    {
                        this.RemoveCustomProperty(cp.Name);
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
        /// Removes the property at an index together with every property whose selector has the
        /// same name; a missing index throws on the null target and returns false.
        /// </summary>
        public bool RemoveCustomProperty(int index)
        {
            try
            {
                CustomProperty target = CustomProperty(index);
                // Iterates over a snapshot because each nested removal changes the dictionary.
                foreach (KeyValuePair<string, CustomProperty> entry in CustomProperties.ToList())
                {
                    if (entry.Value.BoundSelector != null)
                        if (entry.Value.BoundSelector.Name == target.Name)
                            this.RemoveCustomProperty(entry.Value.Name);
                }

                // The target itself is removed without shifting the remaining indexes; only the
                // nested removals by name shift them.
                CustomProperties.Remove(target.Name.ToUpper());

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns a new dictionary in ascending Index order with the keys unchanged; since OrderBy
        /// is stable, equal indexes keep the dictionary's own order.
        /// </summary>
        public Dictionary<String, CustomProperty> CustomPropertiesSortedByIndex()
        {
            try
            {
                return CustomProperties.OrderBy(entry => entry.Value.Index).ToDictionary(pair => pair.Key, pair => pair.Value);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the siblings of a bound column in group order, taken from its selector's column
        /// list; a property without a selector gives null.
        /// </summary>
        public List<CustomProperty> CustomPropertiesInGroupSortedByIndex(CustomProperty indexProp)
        {
            try
            {
                return indexProp.BoundSelector.BoundColumns.OrderBy(entry => entry.BoundIndexInGroup).ToList();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Removes every non-reserved property and drops the data source behind each DataGroup
        /// among them, then renumbers the rest.
        /// </summary>
        public void RemoveAllUserCustomProperties()
        {
            try
            {
                List<string> keysToRemove = new List<string>();
                foreach (KeyValuePair<string, CustomProperty> entry in CustomProperties)
                {
                    if (!entry.Value.Reserved)
                    {
                        // Collects the property's own Key, upper-cased, which the removal below
                        // uses as the dictionary key.
                        keysToRemove.Add(entry.Value.Key.ToUpper());

                        // Make sure that data group sources are removed as well
                        if (entry.Value.Type == GUI.CustomProperty.PropertyType.DataGroup)
                        {
                            Globals.Project.RemoveDataSource(Globals.Project.DataSource(entry.Value.BoundDataSourceName));
                        }
                    }
                }

                foreach (string name in keysToRemove)
                    CustomProperties.Remove(name);

                // Renumbers around the first remaining property, then points the counter one past
                // the index of the last entry in dictionary order; with nothing left, ElementAt
                // throws and the counter stays unchanged.
                this.ReindexProperties((CustomProperties.ElementAt(0).Value));
                idxPropertyKey = CustomProperties.ElementAt(CustomProperties.Count - 1).Value.Index + 1;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Top-level view in Index order: plain properties and selectors, without the column
        /// properties that hang off selectors.
        /// </summary>
        public Dictionary<String, CustomProperty> CustomPropertiesNoBound()
        {
            try
            {
                return CustomProperties.OrderBy(entry => entry.Value.Index).Where(entry => (!entry.Value.IsBoundDataColumnValue || entry.Value.Type == GUI.CustomProperty.PropertyType.BoundDataSourceSelector)).ToDictionary(pair => pair.Key, pair => pair.Value);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Only the selectors, in Index order.
        /// </summary>
        public Dictionary<String, CustomProperty> BoundSelectors()
        {
            try
            {
                return CustomProperties.OrderBy(entry => entry.Value.Index).Where(entry => (entry.Value.Type == GUI.CustomProperty.PropertyType.BoundDataSourceSelector)).ToDictionary(pair => pair.Key, pair => pair.Value);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Hands each selector to IO.UpdateBoundFields; an exception from any one stops the rest
        /// without notice.
        /// </summary>
        public void UpdateBoundProperties()
        {
            try
            {
                IO io = new IO();
                foreach (KeyValuePair<string, CustomProperty> kvp in BoundSelectors())
                {
                    io.UpdateBoundFields(kvp.Value);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Take the CustomProperties and write them to an output file using the custom file format for saving
        /// data tables in TubePro 
        /// </summary>
        public void WriteToFile(string filename)
        {
            // Text format; since C# prefers the overload that needs no optional parameters, a call
            // with only a file name lands here rather than in the binary overload.
            using (StreamWriter file = new StreamWriter(filename))
            {
                WriteToFile(file);
            }
        }

        /// <summary>
        /// Binary format, chosen only when the flag is passed. With exportDataRecords the property
        /// block is followed by a DataGroup count and then the data of each group's data source.
        /// </summary>
        public void WriteToFile(string filename, bool exportDataRecords = false)
        {
            using (BinaryWriter file = new BinaryWriter(File.Open(filename, FileMode.Create)))
            {
                WriteToFile(file);

                // Counts the DataGroup properties; the reader takes this count as the number of
                // data sources that follow.
                int idx = 0;
                foreach (KeyValuePair<string, CustomProperty> entry in CustomProperties)
                {
                    if (entry.Value.Type == GUI.CustomProperty.PropertyType.DataGroup)
                        idx++;
                }

                if (exportDataRecords)
                {
                    file.Write(idx);

                    foreach (KeyValuePair<string, CustomProperty> entry in CustomProperties)
                    {
                        if (entry.Value.Type == GUI.CustomProperty.PropertyType.DataGroup)
                        {
                            DataSource ds = Globals.Project.DataSource(entry.Value.BoundDataSourceName);
                            if (ds != null)
                                ds.WriteToFile(file);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Text layout: version, owner name, Index, Key and property count, then one block of lines
        /// per property from WriteCustomPropertyToFile.
        /// </summary>
        public void WriteToFile(StreamWriter file)
        {
            // Write version number
            file.WriteLine(fileVersion);

            // Write the reference table
            string ownerName = OwnerName();
            file.WriteLine(ownerName);
            file.WriteLine(Index);
            file.WriteLine(Key);
            file.WriteLine(CustomProperties.Count);
            foreach (KeyValuePair<string, CustomProperty> entry in CustomProperties)
                WriteCustomPropertyToFile(file, entry.Value);
        }

        /// <summary>
        /// Binary layout: version, owner name, Index, Key and count, then one block per property;
        /// in each branch the count equals the blocks written, since the reader loops exactly that
        /// many times.
        /// </summary>
        public double WriteToFile(BinaryWriter file, bool skipReserved = false, bool skipReservedAndHidden = false)
        {
            // Write version number
            file.Write(fileVersion);

            // Write the reference table
            string ownerName = OwnerName();
            FileHandlingFunctions.WriteString(file, ownerName);
            file.Write(Index);
            file.Write(Key);

            // skipReserved wins when both flags are set, so hidden non-reserved properties are
            // then still written.
            if (skipReserved)
            {
                int count = 0;
                foreach (KeyValuePair<string, CustomProperty> entry in CustomProperties)
                {
                    if (!entry.Value.Reserved)
                        count++;
                }

                file.Write(count);
                foreach (KeyValuePair<string, CustomProperty> entry in CustomProperties)
                {
                    if (!entry.Value.Reserved)
                        WriteCustomPropertyToFile(file, entry.Value);
                }
            }
            else if (skipReservedAndHidden)
            {
                int count = 0;
                foreach (KeyValuePair<string, CustomProperty> entry in CustomProperties)
                {
                    if (!entry.Value.Reserved && !entry.Value.Hidden)
                        count++;
                }

                file.Write(count);
                foreach (KeyValuePair<string, CustomProperty> entry in CustomProperties)
                {
                    if (!entry.Value.Reserved && !entry.Value.Hidden)
                        WriteCustomPropertyToFile(file, entry.Value);
                }
            }
            else
            {
                file.Write(CustomProperties.Count);
                foreach (KeyValuePair<string, CustomProperty> entry in CustomProperties)
                {
                    WriteCustomPropertyToFile(file, entry.Value);
                }
            }


            // Returns the version stamped on the stream.
            return fileVersion;
        }

        /// <summary>
        /// Minimal list of name and value pairs with no types or indexes; the counterpart is
        /// ReadFromFileSimple.
        /// </summary>
        public void WriteToFileSimple(BinaryWriter file)
        {
            // Write version number
            file.Write(fileVersion);
            file.Write(CustomProperties.Count);
            foreach (KeyValuePair<string, CustomProperty> entry in CustomProperties)
            {
                // Each string is preceded by its length as an int, on top of the length prefix
                // that BinaryWriter.Write(string) adds itself; the reader reads and discards the
                // int.
                file.Write(entry.Value.Name.Length);
                file.Write(entry.Value.Name);
                if (entry.Value.Value != null)
                {
                    file.Write(entry.Value.Value.Length);
                    file.Write(entry.Value.Value);
                }
                else
                {
                    // A null value is written as length 0 and an empty string, so it reads back as
                    // empty.
                    file.Write(0);
                    file.Write("");
                }
            }
        }

        /// <summary>
        /// Reads the pairs of WriteToFileSimple and stores each as a Text property, updating any
        /// existing one of the same name; with skipSettingValues the pairs are still consumed, so
        /// the stream stays aligned.
        /// </summary>
        public void ReadFromFileSimple(BinaryReader file, bool skipSettingValues = false)
        {
            // Read version number
            fileVersion = file.ReadDouble();

            // Read the properties
            int count = file.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                int len = 0;
                len = file.ReadInt32();
                string s = new string(' ', len);
                s = file.ReadString();
                len = file.ReadInt32();
                string v = new string(' ', len);
                v = file.ReadString();
                if (!skipSettingValues)
                    AddCustomProperty(s, GUI.CustomProperty.PropertyType.Text).Value = v;
            }
        }

        /// <summary>
        /// Text overload; the dictionary is emptied first so the file replaces the set rather than
        /// merging into it.
        /// </summary>
        public double ReadFromFile(string filename)
        {
            using (StreamReader file = new StreamReader(filename))
            {
                CustomProperties = new Dictionary<string, CustomProperty>();
                return ReadFromFile(file);
            }
        }

        /// <summary>
        /// Binary overload used when the flag is passed: it empties the set, reads the properties,
        /// optionally replaces project data sources from the stream, and then rebuilds bound
        /// columns. Any failure returns 0 and leaves whatever was read so far.
        /// </summary>
        public double ReadFromFile(string filename, bool importDataRecords = false)
        {
            try
            {
                double f = 0;
                using (BinaryReader file = new BinaryReader(File.Open(filename, FileMode.Open)))
                {
                    CustomProperties = new Dictionary<string, CustomProperty>();
                    f = ReadFromFile(file);

                    if (importDataRecords)
                    {
                        // Preserve the project file version being used to read
                        double pfv = Globals.Project.VersionOfFileBeingRead;
                        // Data sources in this block are read at a fixed version, whatever project
                        // file is being read; the previous value is put back afterwards.
                        Globals.Project.VersionOfFileBeingRead = 1.1090;

                        int count = file.ReadInt32();
                        for (var i = 0; i < count; i++)
                        {
                            DataSource ds = new DataSource(Globals.Project);
                            ds.ReadFromFile(file);

                            // Delete existing datasource
                            DataSource existing = Globals.Project.DataSource(ds.Name);
                            // A project data source of the same name is removed first, so the
                            // imported one replaces it.
                            if (existing != null)
                                Globals.Project.RemoveDataSource(existing);
                            // The name is taken before Add and put back after it, so the data
                            // source keeps the name it had in the stream.
                            string tmpName = ds.Name;
                            Globals.Project.DataSources.Add(ds);
                            ds.Name = tmpName;
                        }

                        // Restore the project file version being used to read
                        Globals.Project.VersionOfFileBeingRead = pfv;
                    }

                    // Restore the referncees between a data selctor property and it's associated bound data columns
                    this.RestoreBoundColumns();

                    return f;
                }
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Puts back the record indexes saved by SaveCurrentDataValues; without a prior save it
        /// copies whatever the backup fields hold.
        /// </summary>
        internal void RestoreCurrentDataValues()
        {
            try
            {
                foreach (KeyValuePair<string, CustomProperty> entry in CustomProperties)
                {
                    entry.Value.BoundRecordIndex = entry.Value.BackupBoundRecordIndex;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies each property's current record index into its backup field, for
        /// RestoreCurrentDataValues to put back.
        /// </summary>
        internal void SaveCurrentDataValues()
        {
            try
            {
                foreach (KeyValuePair<string, CustomProperty> entry in CustomProperties)
                {
                    entry.Value.BackupBoundRecordIndex = entry.Value.BoundRecordIndex;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads the text layout of WriteToFile(StreamWriter); the owner name is read only to move
        /// past it, and properties are merged into the current set by name.
        /// </summary>
        public double ReadFromFile(StreamReader file)
        {
            // Read version number
            string v = file.ReadLine();

            // Read the reference table
            string ownerName = file.ReadLine();
            Index = Convert.ToInt32(file.ReadLine());
            Key = Convert.ToInt32(file.ReadLine());

            int count = Convert.ToInt32(file.ReadLine());
            for (int i = 0; i < count; i++)
            {
                ReadCustomPropertyFromFile(file, null);
            }

            // Returns the stream's version, parsed with the invariant culture, for example 1.29.
            return Convert.ToDouble(v, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads the binary layout of WriteToFile(BinaryWriter). Properties are merged by name into
        /// the current set, and the version at the head is returned even though each property block
        /// carries its own.
        /// </summary>
        public double ReadFromFile(BinaryReader file)
        {
            // Read version number
            double v = file.ReadDouble();

            // Read the reference table
            string ownerName = FileHandlingFunctions.ReadString(file);
            Index = file.ReadInt32();
            Key = file.ReadInt32();
            int count = file.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                ReadCustomPropertyFromFile(file, null);
            }

            // Fix up the references between extra colums to outside data sources
            foreach (KeyValuePair<string, CustomProperty> entry in CustomProperties.ToList())
            {
                // Excel-linked properties store only the name of their single linked property;
                // here that name becomes a one-item BoundColumns list again, creating the linked
                // property if it is missing, which is why the loop runs over a snapshot.
                if (entry.Value.Type == GUI.CustomProperty.PropertyType.XlsLinkedField ||
                    entry.Value.Type == GUI.CustomProperty.PropertyType.XlsLinkedList)
                {
                    if (entry.Value.BoundColumnName != null)
                    {
                        entry.Value.BoundColumns = new List<CustomProperty>();
                        entry.Value.BoundColumns.Add(entry.Value.BaseProperties.CustomProperty(entry.Value.BoundColumnName, true));
                    }
                }
            }


            return v;
        }

        /// <summary>
        /// Rebuilds the column properties of every selector and DataGroup that is not itself a
        /// column, keeping existing ones; this restores the BoundColumns lists and parent links
        /// that the files do not hold.
        /// </summary>
        public void RestoreBoundColumns()
        {
            try
            {
                // Restore the referencees between a data selector property and it's associated bound data columns
                Dictionary<string, CustomProperty> CustomPropertiesDuplicateContainer = new Dictionary<string, CustomProperty>();
                foreach (KeyValuePair<string, CustomProperty> entry in CustomProperties)
                {
                    if (entry.Value.Type == GUI.CustomProperty.PropertyType.BoundDataSourceSelector ||
                        entry.Value.Type == GUI.CustomProperty.PropertyType.DataGroup)
                    {
                        // Column properties carry a BoundSelector, so this skips them and
                        // processes only top-level selectors and groups.
                        if (entry.Value.BoundSelector == null)
                        {
                            Dictionary<String, CustomProperty> cl2 = AddBoundColumns(entry.Value, true);
                            foreach (KeyValuePair<string, CustomProperty> keyValuePair in cl2)
                            {
                                CustomPropertiesDuplicateContainer.Add(keyValuePair.Key, keyValuePair.Value);
                            }
                        }
                    }
                }

                // New columns are added only after the loop, because adding to the dictionary
                // during the enumeration above would throw.
                foreach (KeyValuePair<string, CustomProperty> container in CustomPropertiesDuplicateContainer)
                {
                    CustomProperties.Add(container.Key, container.Value);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// One line per field, in exactly the order ReadCustomPropertyFromFile(StreamReader) reads
        /// them, so a new field can only go at the end, behind a version check in the reader.
        /// </summary>
        public void WriteCustomPropertyToFile(StreamWriter file, CustomProperty c)
        {
            // Each property carries the version too; the reader uses it to decide which trailing
            // fields exist.
            file.WriteLine(fileVersion);
            file.WriteLine(c.Name);
            file.WriteLine(c.Type);
            file.WriteLine(c.Index);
            file.WriteLine(c.GroupIndex);
            file.WriteLine(c.ColumnIndex);
            file.WriteLine(c.Caption);
            file.WriteLine(c.Prefix);

            // The value line is Base64 of the text, so line breaks inside a value cannot split the
            // record; Number properties store their DValue as text.
            if (c.Type == GUI.CustomProperty.PropertyType.Number)
            {
                file.WriteLine(FileHandlingFunctions.Base64Encode(c.DValue.ToString()));
            }
            else
                file.WriteLine(FileHandlingFunctions.Base64Encode(c.Value));

            file.WriteLine(c.Description);
            file.WriteLine(c.ListValues);
            file.WriteLine(c.Formula);

            // Save as base 64 string
            if (c.BinaryData != null)
            {
                // Binary data is written as one Base64 line, or as an empty line when there is
                // none.
                string data = Convert.ToBase64String(c.BinaryData);
                file.WriteLine(data);
            }
            else
                file.WriteLine("");

            file.WriteLine(c.Handle);
            file.WriteLine(c.Hidden);
            file.WriteLine(c.NumberFormat);
            file.WriteLine(c.VisibleEvaluationProperty);
            file.WriteLine(c.VisibleEvaluationValue);
            file.WriteLine(c.EvaluationStatement);
            file.WriteLine(c.ReportedValue);
            file.WriteLine(c.Reserved);

            // v1.1x extra for datasources columns
            file.WriteLine(c.IsBoundDataColumnValue);
            // Booleans and enums are written by name, such as True or EditSource, matching the
            // reader's Convert.ToBoolean calls and its switch on bound type names.
            file.WriteLine(c.RecordIndex);
            file.WriteLine(c.DefinesImportDataSourceName);
            file.WriteLine(c.RepeatPreviousRowValue);
            file.WriteLine(c.Checked);
            file.WriteLine(c.BoundColumnNames);
            file.WriteLine(c.BoundDataSourceName);
            file.WriteLine(c.BoundColumnName);
            file.WriteLine(c.BoundRecordIndex);
            file.WriteLine(c.BoundType);
            file.WriteLine(c.BoundFilter);
            file.WriteLine(c.BoundSortFilter);
            file.WriteLine(c.MaxWidth);
            file.WriteLine(c.MaxHeight);
            file.WriteLine(c.LimitMaxSize);
            file.WriteLine(c.FilterDataSourceName);
            file.WriteLine(c.FilterColumnName);
            file.WriteLine(c.FilterMatchColumnName);
            file.WriteLine(c.BoundIndexInGroup);
            file.WriteLine(c.Visible);
        }

        /// <summary>
        /// Binary counterpart of the text writer; the field order must match
        /// ReadCustomPropertyFromFile(BinaryReader), which reads the later fields only when the
        /// stamped version is high enough.
        /// </summary>
        public void WriteCustomPropertyToFile(BinaryWriter file, CustomProperty c)
        {
            file.Write(fileVersion);
            FileHandlingFunctions.WriteString(file, c.Name);
            // Type and bound type are stored as their integer values, so reordering either enum
            // changes the meaning of saved files.
            file.Write((int)c.Type);
            file.Write(c.Index);
            file.Write(c.GroupIndex);
            FileHandlingFunctions.WriteString(file, c.ColumnIndex);
            FileHandlingFunctions.WriteString(file, c.Caption);
            FileHandlingFunctions.WriteString(file, c.Prefix);

            if (c.Type == GUI.CustomProperty.PropertyType.Number)
            {
                string dValue = c.DValue.ToString(CultureInfo.InvariantCulture);
                FileHandlingFunctions.WriteString(file, dValue);
            }
            else
                FileHandlingFunctions.WriteString(file, c.Value);

            FileHandlingFunctions.WriteString(file, c.Description);
            FileHandlingFunctions.WriteString(file, c.ListValues);
            FileHandlingFunctions.WriteString(file, c.Formula);

            // A Font property keeps its font as the UTF-8 text of Font.ToString in BinaryData,
            // overwriting whatever was there; the reader parses name and size back out of that
            // text.
            if (c.Type == GUI.CustomProperty.PropertyType.Font)
            {
                byte[] f = System.Text.Encoding.UTF8.GetBytes(c.Font.ToString());
                c.BinaryData = f;
            }
            FileHandlingFunctions.WriteBytes(file, c.BinaryData);

            file.Write(c.Handle);
            file.Write(c.Hidden);
            FileHandlingFunctions.WriteString(file, c.NumberFormat);
            FileHandlingFunctions.WriteString(file, c.VisibleEvaluationProperty);
            FileHandlingFunctions.WriteString(file, c.VisibleEvaluationValue);
            FileHandlingFunctions.WriteString(file, c.EvaluationStatement);
            FileHandlingFunctions.WriteString(file, c.ReportedValue);
            file.Write(c.Reserved);

            // v1.1x extra for datasources columns
            file.Write(c.IsBoundDataColumnValue);
            file.Write(c.RecordIndex);
            file.Write(c.DefinesImportDataSourceName);
            file.Write(c.RepeatPreviousRowValue);
            file.Write(c.Checked);
            FileHandlingFunctions.WriteString(file, c.BoundColumnNames);
            FileHandlingFunctions.WriteString(file, c.BoundDataSourceName);

            // For Excel-linked properties the name of the first linked property is stored as
            // BoundColumnName, which the reader turns back into BoundColumns.
            if (c.Type == GUI.CustomProperty.PropertyType.XlsLinkedField || c.Type == GUI.CustomProperty.PropertyType.XlsLinkedList)
            {
                if (c.BoundColumns != null && c.BoundColumns.Count > 0 && c.BoundColumns[0] != null)
                    c.BoundColumnName = c.BoundColumns[0].Name;
            }

            FileHandlingFunctions.WriteString(file, c.BoundColumnName);
            file.Write(c.BoundRecordIndex);
            file.Write((int)c.BoundType);
            FileHandlingFunctions.WriteString(file, c.BoundFilter);
            FileHandlingFunctions.WriteString(file, c.BoundSortFilter);
            file.Write(c.MaxWidth);
            file.Write(c.MaxHeight);
            file.Write(c.LimitMaxSize);
            FileHandlingFunctions.WriteString(file, c.FilterDataSourceName);
            FileHandlingFunctions.WriteString(file, c.FilterColumnName);
            FileHandlingFunctions.WriteString(file, c.FilterMatchColumnName);
            file.Write(c.BoundIndexInGroup);
            file.Write(c.Visible);
            // A count precedes the evaluators so the reader knows how many to read; a missing list
            // writes 0.
            if (c.FormatEvaluators != null)
            {
                file.Write(c.FormatEvaluators.Count);
                for (int i = 0; i < c.FormatEvaluators.Count; i++)
                {
                    WriteFormatEvaluator(file, c.FormatEvaluators[i]);
                }
            }
            else
            {
                file.Write(0);
            }

            // Fixed zero that the reader takes as a count at version 1.23 and above and does not
            // use.
            file.Write(0);

            FileHandlingFunctions.WriteString(file, c.UnitString);
            file.Write(c.UnitConversionFactor);

            // c.Font is read for every property type, so it has to be set on each property
            // written; the four flags rebuild the style on read.
            file.Write(c.Font.Bold);
            file.Write(c.Font.Italic);
            file.Write(c.Font.Strikeout);
            file.Write(c.Font.Underline);
        }

        /// <summary>
        /// Exact, case-sensitive match on BoundColumnName, unlike GetBoundProperty; the first match
        /// in dictionary order is returned.
        /// </summary>
        internal CustomProperty CustomPropertyFromBoundColumn(string boundColumnName)
        {
            try
            {
                foreach (KeyValuePair<string, CustomProperty> entry in CustomProperties)
                {
                    if (entry.Value.BoundColumnName == boundColumnName)
                        return entry.Value;
                }

                return null;
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// The field order must match ReadFormatEvaluator.
        /// </summary>
        public void WriteFormatEvaluator(BinaryWriter file, FormatEvaluator fe)
        {
            FileHandlingFunctions.WriteString(file, fe.Name);
            FileHandlingFunctions.WriteString(file, fe.Condition);
            file.Write(fe.Active);
            file.Write(fe.SetBold);
            file.Write(fe.SetTextColor);
            file.Write(fe.SetBackColor);
            file.Write(fe.SetAllInRow);
            file.Write(fe.SetText);
            FileHandlingFunctions.WriteString(file, fe.SetToText);
            // Colours go out as Color.Name, which for a named colour is its name, such as Red, and
            // otherwise its ARGB value in hex.
            FileHandlingFunctions.WriteString(file, fe.TextColor.Name);
            FileHandlingFunctions.WriteString(file, fe.BackColor.Name);
        }

        /// <summary>
        /// Reads one text block written by WriteCustomPropertyToFile(StreamWriter); with c null the
        /// property is found or created by name, otherwise the given object is filled.
        /// </summary>
        public CustomProperty ReadCustomPropertyFromFile(StreamReader file, CustomProperty c)
        {
            string v = file.ReadLine();
            double f = 1.0;
            // A version line containing [ is taken as version 1.0, so only the base fields are
            // read.
            if (!v.Contains("["))
            {
                f = Convert.ToDouble(v, CultureInfo.InvariantCulture);
            }
            else
                f = 1.0;

            string name = file.ReadLine();
            string type_s = file.ReadLine();

            DataStructureHandling h = new DataStructureHandling();
            // The type was written as its enum name and is parsed back through
            // DataStructureHandling.
            CustomProperty.PropertyType type = h.GetColumnType(type_s);


            if (c == null)
                c = AddCustomProperty(name, type);
            else
            {
                c.Name = name;
                c.Type = type;
            }

            c.Index = Convert.ToInt32(file.ReadLine());
            c.GroupIndex = Convert.ToInt32(file.ReadLine());
            c.ColumnIndex = file.ReadLine();

            // For legacy support
            if (c.Index == 0 && c.ColumnIndex != "")
                c.Index = Convert.ToInt32(c.ColumnIndex);

            c.Caption = file.ReadLine();
            c.Prefix = file.ReadLine();
            // Decoded from Base64 into Value for every type, Number included.
            c.Value = FileHandlingFunctions.Base64Decode(file.ReadLine());
            c.Description = file.ReadLine();
            c.ListValues = file.ReadLine();
            c.Formula = file.ReadLine();

            string dat = file.ReadLine();
            // Binary data is decoded only when the line has more than one character; otherwise
            // BinaryData is left as it was.
            if (dat != "" && dat.Length > 1)
            {
                c.BinaryData = Convert.FromBase64String(dat);
            }

            c.Handle = Convert.ToInt32(file.ReadLine());
            c.Hidden = Convert.ToBoolean(file.ReadLine());
            c.NumberFormat = file.ReadLine();
            c.VisibleEvaluationProperty = file.ReadLine();
            c.VisibleEvaluationValue = file.ReadLine();
            c.EvaluationStatement = file.ReadLine();
            c.ReportedValue = file.ReadLine();
            c.Reserved = Convert.ToBoolean(file.ReadLine());

            // Versions above 1.0 carry the data source fields; above 1.1 the bound type and later
            // fields follow, each group gated on the version that introduced it.
            if (f > 1.0)
            {
                c.IsBoundDataColumnValue = Convert.ToBoolean(file.ReadLine());
                c.RecordIndex = Convert.ToInt32(file.ReadLine());
                c.DefinesImportDataSourceName = Convert.ToBoolean(file.ReadLine());
                c.RepeatPreviousRowValue = Convert.ToBoolean(file.ReadLine());
                c.Checked = Convert.ToBoolean(file.ReadLine());
                c.BoundColumnNames = file.ReadLine();
                c.BoundDataSourceName = file.ReadLine();
                c.BoundColumnName = file.ReadLine();
                c.BoundRecordIndex = Convert.ToInt32(file.ReadLine());
            }

            if (f > 1.1)
            {
                string bnd = file.ReadLine();
                // An unknown bound type name leaves BoundType unchanged, and its line is still
                // consumed.
                switch (bnd)
                {
                    case "None":
                        c.BoundType = GUI.CustomProperty.BoundTypeConstants.None;
                        break;
                    case "LocalCopy":
                        c.BoundType = GUI.CustomProperty.BoundTypeConstants.LocalCopy;
                        break;
                    case "EditSource":
                        c.BoundType = GUI.CustomProperty.BoundTypeConstants.EditSource;
                        break;
                    case "ReadOnly":
                        c.BoundType = GUI.CustomProperty.BoundTypeConstants.ReadOnly;
                        break;
                }

                if (f >= 1.103)
                {
                    c.BoundFilter = file.ReadLine();
                }

                if (f >= 1.104)
                {
                    c.BoundSortFilter = file.ReadLine();
                }

                if (f >= 1.105)
                {
                    c.MaxWidth = Convert.ToInt32(file.ReadLine());
                    c.MaxHeight = Convert.ToInt32(file.ReadLine());
                    string s = file.ReadLine();
                    if (s == "Fal") // issue with not terminating final string
                        c.LimitMaxSize = false;
                    else
                        c.LimitMaxSize = Convert.ToBoolean(s);
                }

                if (f >= 1.106)
                {
                    c.FilterDataSourceName = file.ReadLine();
                    c.FilterColumnName = file.ReadLine();
                    c.FilterMatchColumnName = file.ReadLine();
                }

                if (f >= 1.107)
                {
                    c.BoundIndexInGroup = Convert.ToInt32(file.ReadLine());
                }

                if (f >= 1.108)
                {
                    c.Visible = Convert.ToBoolean(file.ReadLine());
                }
            }

            return c;
        }

        /// <summary>
        /// Reads one binary block. Fields up to LimitMaxSize are read unconditionally, and later
        /// ones follow only when the block's own version reaches the version that added them, so a
        /// 1.107 block stops after BoundIndexInGroup.
        /// </summary>
        public CustomProperty ReadCustomPropertyFromFile(BinaryReader file, CustomProperty c)
        {
            double f = file.ReadDouble();

            string name = FileHandlingFunctions.ReadString(file);
            CustomProperty.PropertyType type = (CustomProperty.PropertyType)file.ReadInt32();

            // With c null the property is found or created by name through AddCustomProperty, so a
            // property already present is updated rather than duplicated.
            if (c == null)
                c = AddCustomProperty(name, type);
            else
            {
                c.Name = name;
                c.Type = type;
            }

            c.Index = file.ReadInt32();
            c.GroupIndex = file.ReadInt32();
            c.ColumnIndex = FileHandlingFunctions.ReadString(file);

            // For legacy support
            if (c.Index == 0 && c.ColumnIndex != "")
                c.Index = Convert.ToInt32(c.ColumnIndex);

            c.Caption = FileHandlingFunctions.ReadString(file);
            c.Prefix = FileHandlingFunctions.ReadString(file);
            // Number values are parsed with the invariant culture only when Parsing.IsNumber
            // accepts the text; anything else becomes 0.
            if (c.Type == GUI.CustomProperty.PropertyType.Number)
            {
                string s = FileHandlingFunctions.ReadString(file);
                if (!string.IsNullOrEmpty(s) && new Parsing().IsNumber(s))
                    c.DValue = Convert.ToDouble(s, CultureInfo.InvariantCulture);
                else
                    c.DValue = 0;
            }
            else
                c.Value = FileHandlingFunctions.ReadString(file);

            c.Description = FileHandlingFunctions.ReadString(file);
            c.ListValues = FileHandlingFunctions.ReadString(file);
            c.Formula = FileHandlingFunctions.ReadString(file);

            c.BinaryData = FileHandlingFunctions.ReadBytes(file);

            // Defaults used when a Font property has no stored data.
            string fontName = "Arial";
            string fontSize = "8";

            if (c.Type == GUI.CustomProperty.PropertyType.Font && c.BinaryData != null)
            {
                string[] l = System.Text.Encoding.UTF8.GetString(c.BinaryData).Split(',');
                // The stored text splits on commas and each part is cut after its = sign: [Font:
                // Name=Arial, Size=8.25, and so on gives Arial and 8.25.
                fontName = l[0].Substring(l[0].IndexOf('=') + 1);
                fontSize = l[1].Substring(l[1].IndexOf('=') + 1);
                c.Font = new Font(fontName, Convert.ToSingle(HelperFunctions.sdbl(fontSize)));
            }

            c.Handle = file.ReadInt32();
            c.Hidden = file.ReadBoolean();
            c.NumberFormat = FileHandlingFunctions.ReadString(file);
            c.VisibleEvaluationProperty = FileHandlingFunctions.ReadString(file);
            c.VisibleEvaluationValue = FileHandlingFunctions.ReadString(file);
            c.EvaluationStatement = FileHandlingFunctions.ReadString(file);
            c.ReportedValue = FileHandlingFunctions.ReadString(file);
            c.Reserved = file.ReadBoolean();
            c.IsBoundDataColumnValue = file.ReadBoolean();
            c.RecordIndex = file.ReadInt32();
            c.DefinesImportDataSourceName = file.ReadBoolean();
            c.RepeatPreviousRowValue = file.ReadBoolean();

            c.Checked = file.ReadBoolean();
            c.BoundColumnNames = FileHandlingFunctions.ReadString(file);
            c.BoundDataSourceName = FileHandlingFunctions.ReadString(file);
            c.BoundColumnName = FileHandlingFunctions.ReadString(file);
            c.BoundRecordIndex = file.ReadInt32();
            c.BoundType = (CustomProperty.BoundTypeConstants)file.ReadInt32();

            c.BoundFilter = FileHandlingFunctions.ReadString(file);
            c.BoundSortFilter = FileHandlingFunctions.ReadString(file);
            c.MaxWidth = file.ReadInt32();
            c.MaxHeight = file.ReadInt32();
            c.LimitMaxSize = file.ReadBoolean();
            // Older blocks lack the filter fields and keep the object's existing values for them.
            if (f >= 1.106)
            {
                c.FilterDataSourceName = FileHandlingFunctions.ReadString(file);
                c.FilterColumnName = FileHandlingFunctions.ReadString(file);
                c.FilterMatchColumnName = FileHandlingFunctions.ReadString(file);
            }

            if (f >= 1.107)
            {
                c.BoundIndexInGroup = file.ReadInt32();
            }
            if (f >= 1.108)
            {
                c.Visible = file.ReadBoolean();
            }
            // The evaluator list is replaced even when the count is 0.
            if (f >= 1.109)
            {
                int fCount = file.ReadInt32();
                c.FormatEvaluators = new List<FormatEvaluator>();
                for (int i = 0; i < fCount; i++)
                {
                    FormatEvaluator fe = ReadFormatEvaluator(file);
                    c.FormatEvaluators.Add(fe);
                }

            }
            // A count written as a fixed zero; it is read only to keep the stream aligned.
            if (f >= 1.23)
            {
                int sCount = file.ReadInt32();
            }

            if (f >= 1.24)
            {
                c.UnitString = FileHandlingFunctions.ReadString(file);
            }

            if (f >= 1.25)
            {
                c.UnitConversionFactor = file.ReadDouble();
            }
            // The four style flags combine into one FontStyle, so Bold and Underline set give Bold
            // | Underline; only Font properties use it, rebuilt with the name and size parsed
            // above.
            if (f >= 1.29)
            {
                FontStyle newFontStyle = FontStyle.Regular;

                if (file.ReadBoolean())
                    newFontStyle = newFontStyle | FontStyle.Bold;
                if (file.ReadBoolean())
                    newFontStyle = newFontStyle | FontStyle.Italic;
                if (file.ReadBoolean())
                    newFontStyle = newFontStyle | FontStyle.Strikeout;
                if (file.ReadBoolean())
                    newFontStyle = newFontStyle | FontStyle.Underline;

                if (c.Type == GUI.CustomProperty.PropertyType.Font)
                {
                    c.Font = new Font(fontName, Convert.ToSingle(HelperFunctions.sdbl(fontSize)), newFontStyle);
                }
            }

            return c;
        }

        /// <summary>
        /// Moves a bound column's group to a neighbouring record of the selector's data source,
        /// copies the record index to the data structure's property for the column, reloads the
        /// bound fields and the active screen, and marks the source changed.
        /// </summary>
        internal void DataGroupNavigate(NavigationDirection direction, CustomProperty c)
        {
            try
            {
                IO io = new IO();

                if (c.BoundParentProperty != null)
                {
                    DataSource ds = Globals.Project.DataSource(c.BoundParentProperty.BoundDataSourceName);
                    CustomProperty c2 = ds.dataStructure.DataProperties.CustomProperty(c.BoundMappedColumn, false);

                    // The index moves by one but stays between 0 and the last row; at either end
                    // the method returns before reloading or refreshing anything.
                    if (direction == NavigationDirection.Next)
                    {
                        if (c.BoundRecordIndex > 0)
                        {
                            c.BoundRecordIndex -= 1;
                        }
                        else
                            return;
                    }
                    else
                    {
                        if (c.BoundRecordIndex < (ds.dataTable.Rows.Count - 1))
                        {
                            c.BoundRecordIndex += 1;
                        }
                        else
                            return;
                    }


                    // Reload item into active screen
                    c2.BoundRecordIndex = c.BoundRecordIndex;

                    // Bound fields are reloaded for the mapped column at its new record, with the
                    // parent selector's record index passed alongside.
                    io.LoadBoundFields(ds, c2, c.BoundParentProperty.BoundRecordIndex, null);
                    ds.DataChanged = true;

                    // The whole active screen is rebuilt from the project's properties, not from
                    // this set, into this instance's grid.
                    io.LoadActiveScreen(Globals.Project.BaseProperties, this.GridControl, 0, false);
                }

                // Update the screen
                io.UpdateBoundScreenRows(GridControl, c);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Wrappers that pass a fixed direction to DataGroupNavigate.
        /// </summary>
        internal void DataGroupPrev(CustomProperty c)
        {
            this.DataGroupNavigate(NavigationDirection.Prev, c);
        }

        internal void DataGroupNext(CustomProperty c)
        {
            this.DataGroupNavigate(NavigationDirection.Next, c);
        }

        /// <summary>
        /// Removes the group's current record and shows the record that takes its place (the one
        /// before it when the last record was removed). The data source is marked changed.
        /// </summary>
        internal void DataGroupDelete(CustomProperty c)
        {
            try
            {
                IO io = new IO();

                if (c.BoundParentProperty != null)
                {
                    DataSource ds = Globals.Project.DataSource(c.BoundParentProperty.BoundDataSourceName);
                    CustomProperty c2 = ds.dataStructure.DataProperties.CustomProperty(c.BoundMappedColumn, false);

                    // An index outside the rows returns before anything changes, the screen
                    // refresh included.
                    if (c.BoundRecordIndex < 0 || c.BoundRecordIndex >= ds.dataTable.Rows.Count)
                        return;

                    ds.dataTable.Rows.RemoveAt(c.BoundRecordIndex);
                    // After a removal the index is pulled back onto the rows: with 3 rows and
                    // index 2, 2 rows remain and the index becomes 1, while removing the only row
                    // leaves -1.
                    if (c.BoundRecordIndex > ds.dataTable.Rows.Count - 1)
                        c.BoundRecordIndex = ds.dataTable.Rows.Count - 1;
                    c2.BoundRecordIndex = c.BoundRecordIndex;

                    io.LoadBoundFields(ds, c2, c.BoundParentProperty.BoundRecordIndex, null);
                    ds.DataChanged = true;

                    io.LoadActiveScreen(Globals.Project.BaseProperties, this.GridControl, 0, false);
                }

                // Update the screen
                io.UpdateBoundScreenRows(GridControl, c);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Appends an empty row to the group's data source and moves the group and the data
        /// structure's column property onto it before reloading, as navigation does.
        /// </summary>
        internal void DataGroupAdd(CustomProperty c)
        {
            try
            {
                IO io = new IO();

                if (c.BoundParentProperty != null)
                {
                    DataSource ds = Globals.Project.DataSource(c.BoundParentProperty.BoundDataSourceName);
                    CustomProperty c2 = ds.dataStructure.DataProperties.CustomProperty(c.BoundMappedColumn, false);
                    string idx = c2.Value;

                    // Insert a new record in the data source record
                    ds.dataTable.Rows.Add(ds.dataTable.NewRow());
                    // The new row is always last, so its index is the new row count minus one:
                    // with 4 rows before the add, it gets 4.
                    c.BoundRecordIndex = ds.dataTable.Rows.Count - 1;
                    c2.BoundRecordIndex = c.BoundRecordIndex;

                    io.LoadBoundFields(ds, c2, c.BoundParentProperty.BoundRecordIndex, null);
                    ds.DataChanged = true;

                    io.LoadActiveScreen(Globals.Project.BaseProperties, this.GridControl, 0, false);
                }

                // Update the screen
                io.UpdateBoundScreenRows(GridControl, c);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads fields in the order WriteFormatEvaluator writes them; empty colour strings leave
        /// the evaluator's default colours.
        /// </summary>
        public FormatEvaluator ReadFormatEvaluator(BinaryReader file)
        {
            FormatEvaluator fe = new FormatEvaluator();
            fe.Name = FileHandlingFunctions.ReadString(file);
            fe.Condition = FileHandlingFunctions.ReadString(file);
            fe.Active = file.ReadBoolean();
            fe.SetBold = file.ReadBoolean();
            fe.SetTextColor = file.ReadBoolean();
            fe.SetBackColor = file.ReadBoolean();
            fe.SetAllInRow = file.ReadBoolean();
            fe.SetText = file.ReadBoolean();
            fe.SetToText = FileHandlingFunctions.ReadString(file);
            string tc = FileHandlingFunctions.ReadString(file);
            if (!String.IsNullOrEmpty(tc))
            {
                int numericValue;
                // Hex text is tried first, so ff0000ff parses to a negative int whose ARGB is
                // opaque blue; text that is not hex, such as Red, goes through Color.FromName.
                if (int.TryParse(tc, System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture, out numericValue))
                {
                    fe.TextColor = Color.FromArgb(numericValue);
                }
                else
                    fe.TextColor = Color.FromName(tc);
            }

            string bc = FileHandlingFunctions.ReadString(file);

            if (!String.IsNullOrEmpty(bc))
            {
                try
                {
                    int numericValue;
                    if (int.TryParse(bc, System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture, out numericValue))
                    {
                        fe.BackColor = Color.FromArgb(numericValue);
                    }
                    else
                        fe.BackColor = Color.FromName(bc);
                }
                catch
                {
                }
            }

            return fe;
        }

        /// <summary>
        /// Returns the top-level property before or after indexProp in Index order, skipping column
        /// properties; at either end ElementAt throws and null is returned.
        /// </summary>
        public CustomProperty NextPropertyNotBound(CustomProperty indexProp, bool getPropBefore)
        {
            try
            {
                Dictionary<String, CustomProperty> cp = CustomPropertiesNoBound();
                int offset = 0;

                // Find this index position in the list
                offset = cp.Values.ToList().IndexOf(indexProp);

                // Now, get the property before or after this one in the list
                if (getPropBefore)
                {
                    var k = cp.ElementAt(offset - 1);
                    return k.Value;
                }
                else
                {
                    var k = cp.ElementAt(offset + 1);
                    return k.Value;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Shifts top-level indexes relative to indexProp, indexProp included when it is top-level.
        /// With indexes 1, 2, 3 and indexProp at 2, moveUpInValue gives 1, 3, 4, and otherwise the
        /// result is 0, 1, 3.
        /// </summary>
        public void ReindexProperties(CustomProperty indexProp, bool moveUpInValue = false)
        {
            try
            {
                foreach (KeyValuePair<string, CustomProperty> entry in CustomPropertiesNoBound())
                {
                    if (moveUpInValue)
                    {
                        // Augment index, move everything >= index down an integer
                        if (entry.Value.Index >= indexProp.Index)
                            entry.Value.Index++;
                    }
                    else
                    {
                        // Reduce index, move everything <= index up an integer
                        if (entry.Value.Index <= indexProp.Index)
                            entry.Value.Index--;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Settles a clash after indexProp has taken a new index: the first other top-level
        /// property with the same index moves one below it, or one above, and the scan stops. With
        /// both at 5 and moveUpInValue set, the other becomes 4.
        /// </summary>
        public void ReindexNonHiddenProperties(CustomProperty indexProp, bool moveUpInValue = false)
        {
            try
            {
                foreach (KeyValuePair<string, CustomProperty> entry in CustomPropertiesNoBound())
                {
                    if (entry.Value.Index == indexProp.Index && entry.Value != indexProp)
                    {
                        if (moveUpInValue)
                        {
                            entry.Value.Index = indexProp.Index - 1;
                        }
                        else
                        {
                            entry.Value.Index = indexProp.Index + 1;
                        }

                        return;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gives visible, non-hidden top-level properties consecutive RealIndex values in Index
        /// order, each followed at once by its column properties: A with two columns, then B, gives
        /// A=0, columns 1 and 2, B=3. Hidden or invisible properties keep their old RealIndex.
        /// </summary>
        public void ReIndexRealOrder()
        {
            try
            {
                int i = 0;
                foreach (KeyValuePair<string, CustomProperty> entry in CustomPropertiesNoBound())
                {
                    if (entry.Value.Visible && !entry.Value.Hidden)
                    {
                        entry.Value.RealIndex = i;
                        i++;

                        // Check for bound columns as well
                        if (entry.Value.BoundColumns != null)
                        {
                            var bcs = entry.Value.BoundColumnsSortByIndexIncludeHidden;
                            if (bcs != null)
                                foreach (var cp in bcs)
                                {
                                    cp.RealIndex = i;
                                    i++;
                                }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Swaps BoundIndexInGroup with a neighbour from the selector's sorted column list: the
        /// column after indexProp's own list position (next) or the one before it (previous).
        /// </summary>
        public void ReindexBoundProperties(CustomProperty indexProp, bool moveUpInValue = false)
        {
            try
            {
                // The swap is tried only while indexProp's group position is below the number of
                // columns in its selector.
                if (indexProp.BoundIndexInGroup < indexProp.BoundSelector.BoundColumns.Count)
                {
                    if (!moveUpInValue)
                    {
                        // With no neighbour at either end, the helper returns null and nothing
                        // changes.
                        CustomProperty prop = prevPropertyinGroupNotHidden(indexProp);
                        if (prop != null)
                        {
                            int nidx = prop.BoundIndexInGroup;
                            prop.BoundIndexInGroup = indexProp.BoundIndexInGroup;
                            indexProp.BoundIndexInGroup = nidx;
                        }
                    }
                    else
                    {
                        CustomProperty prop = nextPropertyinGroupNotHidden(indexProp);
                        if (prop != null)
                        {
                            int nidx = prop.BoundIndexInGroup;
                            prop.BoundIndexInGroup = indexProp.BoundIndexInGroup;
                            indexProp.BoundIndexInGroup = nidx;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Neighbour after indexProp in the selector's BoundColumnsSortByIndex list; running off
        /// the end throws and gives null.
        /// </summary>
        private CustomProperty nextPropertyinGroupNotHidden(CustomProperty indexProp)
        {
            try
            {
                var l = indexProp.BoundSelector.BoundColumnsSortByIndex;
                return l[l.IndexOf(indexProp) + 1];
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Neighbour before indexProp in the same list, with null at the start.
        /// </summary>
        private CustomProperty prevPropertyinGroupNotHidden(CustomProperty indexProp)
        {
            try
            {
                var l = indexProp.BoundSelector.BoundColumnsSortByIndex;
                return l[l.IndexOf(indexProp) - 1];
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Snapshot of each column's group position in BoundColumns list order, for
        /// SetBoundOrderList to put back; a selector without columns gives null.
        /// </summary>
        public int[] GetBoundOrderList(CustomProperty c)
        {
            try
            {
                if (c.BoundColumns != null)
                {
                    int[] l = new int[c.BoundColumns.Count];
                    try
                    {
                        int i = 0;
                        foreach (var cp in c.BoundColumns)
                        {
                            l[i] = cp.BoundIndexInGroup;
                            i++;
                        }

                        return l;
                    }
                    catch
                    {
                        return l;
                    }
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Writes the positions back by list order, so the array must come from GetBoundOrderList
        /// on the same unchanged list; a shorter array stops at its end with the earlier columns
        /// already updated.
        /// </summary>
        public void SetBoundOrderList(CustomProperty c, int[] l)
        {
            try
            {
                int i = 0;
                foreach (var cp in c.BoundColumns)
                {
                    cp.BoundIndexInGroup = l[i];
                    i++;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Converts every property that has a unit string to the target unit set: F, C marks a
        /// temperature, and any other unit is scaled by its conversion factor. Returns true in
        /// every case.
        /// </summary>
        public bool ConvertUnits(TubeLayout.UnitSetEnum toUnits)
        {
            foreach (KeyValuePair<string, CustomProperty> kvp in CustomProperties)
            {
                if (kvp.Value.UnitString != "")
                    if (kvp.Value.UnitString == "F, C")
                    {
                        kvp.Value.DValue = ConvertTemperature(toUnits, kvp.Value.DValue);
                    }
                    else
                    {
                        //Convert using convertion factor
                        if (toUnits == TubeLayout.UnitSetEnum.English)
                        {
                            // Going to English divides by the factor and going to metric
                            // multiplies: with factor 25.4, 2 becomes 50.8 in metric and 50.8
                            // becomes 2 again in English.
                            kvp.Value.DValue *= (1 / kvp.Value.UnitConversionFactor);
                        }
                        else
                        {
                            kvp.Value.DValue *= (kvp.Value.UnitConversionFactor);
                        }
                    }

            }

            return true;
        }

        /// <summary>
        /// Celsius to Fahrenheit for English, Fahrenheit to Celsius otherwise: 100 gives about 212
        /// and 212 gives about 100; the float literals are widened to double, so results carry
        /// small rounding.
        /// </summary>
        public double ConvertTemperature(TubeLayout.UnitSetEnum toUnits, double T)
        {
            if (toUnits == TubeLayout.UnitSetEnum.English)
            {
                return T * 1.8f + 32f;
            }
            else
            {
                return (T - 32f) * (0.5555555820465f);
            }

        }

        /// <summary>
        /// Disposes every property, then drops the dictionary and the owner; afterwards most
        /// methods end in their catch blocks, while CustomProperty(name) starts a new empty
        /// dictionary.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (CustomProperties != null)
                {
                    foreach (KeyValuePair<string, CustomProperty> entry in CustomProperties)
                    {
                        entry.Value.Dispose();
                    }

                    CustomProperties = null;
                }

                Owner = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adds c as a new column to a group's data source, appends its name to the group's column
        /// lists, builds the matching column properties and returns the first newly created one, or
        /// null if none was created or any step fails.
        /// </summary>
        public CustomProperty AddCustomPropertyToGroup(CustomProperty group, CustomProperty c)
        {
            try
            {
                DataSource ds = Globals.Project.DataSource(group.BoundDataSourceName);
                // The column goes into the data source at position Columns.Count - 1, and the data
                // structure property that comes back takes c's list values.
                CustomProperty c1 = ds.InsertColumn(c.Name, ds.dataTable.Columns.Count - 1, c.Type);
                c1.ListValues = c.ListValues;
                // Both name lists grow by a semicolon-joined entry, so adding Wall to Diameter
                // gives Diameter;Wall.
                if (String.IsNullOrEmpty(group.BoundColumnName))
                    group.BoundColumnName = c.Name;
                else
                    group.BoundColumnName = group.BoundColumnName + ";" + c.Name;

                if (String.IsNullOrEmpty(group.BoundColumnNames))
                    group.BoundColumnNames = c.Name;
                else
                    group.BoundColumnNames = group.BoundColumnNames + ";" + c.Name;

                // Existing columns are kept, so only the new column comes back, carrying c1's list
                // values through the nc argument.
                Dictionary<String, CustomProperty> cl = AddBoundColumns(group, true, c1);
                foreach (KeyValuePair<string, CustomProperty> keyValuePair in cl)
                {
                    CustomProperties.Add(keyValuePair.Key, keyValuePair.Value);
                }

                // Swaps the group's first listed column with its neighbour before it in group
                // order, when there is one.
                this.ReindexBoundProperties(group.BoundColumns[0], false);

                // Turn on the visibility of added columns
                if (ds.GridViews.Count > 0)
                {
                    // Regenerates the first grid view's columns, then shows only those whose data
                    // structure property is visible and not hidden.
                    ds.GridViews[0].PopulateColumns();
                    foreach (DevExpress.XtraGrid.Columns.GridColumn dc in ds.GridViews[0].Columns)
                    {
                        CustomProperty cq = ds.dataStructure.DataProperties.CustomProperties[dc.FieldName.ToUpper()];
                        dc.Visible = (cq.Visible && !cq.Hidden);
                    }
                }

                // ElementAt(0) on an empty result throws, so the catch returns null.
                var v = cl.ElementAt(0);
                return v.Value;
            }
            catch
            {
                return null;
            }
        }
    }
}
