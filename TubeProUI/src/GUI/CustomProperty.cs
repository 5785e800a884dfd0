/*
 * Holds one named, typed property value for a property grid. The value is either kept locally as
 * text in _value (and as bytes in BinaryData) or bound to a cell of a project data source row,
 * chosen by BoundDataSourceName, BoundColumnName and BoundRecordIndex. The Value, DValue, IValue,
 * BoolValue, Color and BValue views branch on BoundType first and then on Type. So one object can
 * hold plain text, compute a layout count, macro, legend value or spreadsheet formula, or reflect
 * a data row. Several reads write computed results back into _value, and the other views then see
 * them. A selector groups child properties in BoundColumns, and setting its BoundRecordIndex moves
 * the children to the same row.
 */
using System;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Collections.Generic;
using Globals = TubeProUI.Globals;
using System.IO;
using System.Xml;
using RENREDOR.Classes.Static;
using RENREDOR.Classes.Objects.Static;
using TubeProUI.DataSources;
using DevExpress.XtraEditors.Repository;

namespace GUI
{
    /// <summary>
    /// A mutable object with public fields and properties, edited in place by the grid and by the
    /// project. Its text, numeric, boolean, colour and byte views share the single store _value
    /// (plus BinaryData for bytes). A change made through one view is therefore visible through the
    /// others, as long as the property is unbound.
    /// </summary>
    [Serializable()]
    public class CustomProperty : System.IDisposable
    {
        public CustomProperty BoundParentProperty = null;
        public string BoundMappedColumn;
        /// <summary>
        /// Owner link. Formulas look up sibling properties here, the inspection and legend types
        /// cast BaseProperties.Owner, and the four DataGroup handlers forward to it. Dispose sets
        /// it to null. After that, the handlers throw, while the Value, DValue and FormattedValue
        /// readers catch the failure and fall back to null, 0 or the raw Value.
        /// </summary>
        public BaseProperties BaseProperties;
        
        public bool IsBoundDataColumnValue = false;
        public bool DefinesImportDataSourceName;
        public bool RepeatPreviousRowValue;

        /// <summary>
        /// The text has the form Name [Caption] - Type:Index=Value. For example, a Number property
        /// named Width with caption Tube width, index 2 and value 1.5 gives "Width [Tube width] -
        /// Number:2=1.5".
        /// </summary>
        public override string ToString()
        {
            try
            {
                // Reading Value can trigger a data lookup or a formula evaluation. If anything
                // throws, the default object text is used.
                return Name + " [" + Caption + "] - " + Type.ToString() + ":" + Index + "=" + Value;
            }
            catch
            {
                return base.ToString(); 
            }
        }

        /// <summary>
        /// How the readers treat each mode: None and LocalCopy use _value and BinaryData. ReadOnly
        /// and EditSource read the row at BoundRecordIndex. ReturnActiveRecord reads the data
        /// source's active filtered row and ignores BoundRecordIndex. The Value, DValue, BValue and
        /// BValueUBR setters write a row only for EditSource. ReadOnly assignments through Value
        /// still land in _value, but reads take the row while one is available.
        /// </summary>
        public enum BoundTypeConstants
        {
            None=0,
            ReadOnly=1,
            LocalCopy=2,
            EditSource=3,
            ReturnActiveRecord=4,
        }
        /// <summary>
        /// The members from Text to PassFail take the implicit values 0 to 53 in declaration order,
        /// and Other and the last four have explicit values from 99 up. Inserting a member in the
        /// middle of the implicit run renumbers every member after it, which changes the integer
        /// that a serialized instance of this class holds for Type.
        /// </summary>
        public enum PropertyType
        {
            Text,
            Number,
            Boolean,
            Image,
            List,
            Category,
            Date,
            Color,
            Hyperlink,
            Formula,
            YesNo,
            Font,
            UpDown,
            MultiSelectList,
            Filter,
            Script,
            UnboundColumn,
            Filename,
            ButtonEdit,
            Calculator,
            DataSourceSelector,
            BoundDataSourceSelector,
            AutoIncNumber,
            Locator3D,
            tempImageAndComment,
            Attachment,
            Checkbox,
            DataSourceColumnList,
            Video,
            BaseObject,
            Sorting,
            VisibleInListOnly,
            Drawing,
            AutoList,
            Parameter,
            Point,
            DateTime,
            Time,
            None,
            ProjectMacro,
            ProjectProperty,
            ProjectLegendProperty,
            ProjectBinaryProperty,
            Feet,
            Meters,
            XlsLinkedList,
            XlsLinkedText,
            XlsLinkedField,
            RtfDataGrid,
            InspectionTubesInspected,
            InspectionTubesInspectedLength,
            DataRecord,
            VariableGroupEditor,
            PassFail,
            Other=99,

            DataGroupSelector = 100,
            DataGroup=101,
            EditList=102,
            BinaryData=103
        }
        public int GroupIndex = 0;
        public bool Checked=false;

        private string _name;
        /// <summary>
        /// Name also selects behaviour. Tube-count and inspected-count names make Value and DValue
        /// report live layout figures. For a ReadOnly or EditSource property whose
        /// BoundDataSourceName is "Project", Name must hold "source@column" so that Value can find
        /// the data source.
        /// </summary>
        public string Name
        {
            get
            { return _name; }
            set
            {
                _name = value;
                // Key follows the first non-empty Name only. Later renames leave Key unchanged.
                if (string.IsNullOrEmpty(Key))
                {
                    Key = value;
                }
            }
        }
        public string Prefix { get; set; }
        public int Index { get; set; }
        public int RealIndex { get; set; }
        /// <summary>
        /// The single text store behind Value, DValue, IValue, BoolValue and Color. The typed
        /// setters write their ToString() form here. Reads of tube-count names, ProjectMacro,
        /// ProjectProperty, ProjectLegendProperty, Formula and InspectionTubesInspected properties
        /// overwrite it with the computed result.
        /// </summary>
        private string _value { get; set; }
        /// <summary>
        /// Holds the text from before the latest Value assignment and is read only by HasNewValue.
        /// The DValue, IValue, BoolValue and Color setters change _value without touching it, so
        /// after one of them HasNewValue compares the new text against the text from before the
        /// last Value assignment.
        /// </summary>
        private string _lastValue { get; set; }
        public string Description { get; set; }
        public PropertyType Type { get; set; }
        public string UnitString = "";
        /// <summary>
        /// Starts at 1 and is returned by UnitConversionFactor only when UnitString matches none of
        /// the known unit pairs.
        /// </summary>
        private double _unitConversionFactor = 1;
        public string ListValues { get; set; }
        public string Formula { get; set; }
        /// <summary>
        /// Byte content for unbound properties. BValue and BValueUBR read and write it, and BValue
        /// replaces it on each read of a Checkbox or ProjectBinaryProperty property, so for those
        /// types any assigned bytes are overwritten.
        /// </summary>
        public byte[] BinaryData { get; set; }
        public byte[] LongBinaryData { get; set; }
        /// <summary>
        /// Each instance starts with its own 8-point Arial font. For Font-type properties, Value
        /// returns this font's ToString() text and ignores _value.
        /// </summary>
        public Font Font = new Font("Arial", 8);
        public int RecordIndex = -1;
        public bool Hidden { get; set; }
        public string VisibleEvaluationProperty { get; set; }
        public string VisibleEvaluationValue { get; set; }
        public string EvaluationStatement { get; set; }
        public string ReportedValue { get; set; }
        public List<string> DataSourceColumnValues;

        public string ExtraTag;
        public int Handle;
        public bool Reserved = false;


        /// <summary>
        /// Defaults to None, so a new property keeps its value locally until a binding mode is
        /// assigned.
        /// </summary>
        public BoundTypeConstants BoundType = BoundTypeConstants.None;
        /// <summary>
        /// default(List&lt;CustomProperty&gt;) is null. Until a list is assigned, BoundColumn and
        /// DataGroupSelector throw, the hidden-excluding sort returns an empty list and the
        /// hidden-including sort returns null, while BoundRecordIndex and BoundSelectedCaption skip
        /// the children.
        /// </summary>
        public List<CustomProperty> BoundColumns = default(List<CustomProperty>);
        public string BoundColumnNames;
        /// <summary>
        /// BoundDataSourceName is passed to Globals.Project.DataSource by every bound reader. The
        /// value "Project" makes ReadOnly and EditSource reads of Value take the source name from
        /// Name instead. BoundColumnName names the cell column. A selector may list several names
        /// joined by ";", which BoundSelectedCaption splits and from which Value drops a single
        /// trailing ";".
        /// </summary>
        public string BoundDataSourceName;
        public string BoundColumnName;
        public CustomProperty BoundSelector = null;
        /// <summary>
        /// Children are searched in list order, so the first child whose name matches wins and any
        /// later duplicate is unreachable. Null is returned when no child matches.
        /// </summary>
        public CustomProperty BoundColumn(string name)
        {
            foreach (var cp in BoundColumns)
            {
                // The name match ignores case. This throws if BoundColumns is null or any child
                // Name is null.
                if (cp.Name.ToUpper() == name.ToUpper())
                {
                    return cp;
                }
            }

            return null;
        }

        public List<FormatEvaluator> FormatEvaluators = null;
        public bool LimitMaxSize = false;
        public int MaxWidth;
        public int MaxHeight;
        /// <summary>
        /// Finds the first bound child whose Type is DataGroupSelector, or null when there is none.
        /// There is no null check on BoundColumns, so a property without children throws here.
        /// </summary>
        public CustomProperty DataGroupSelector
        {
            get
            {
                foreach (var cp in BoundColumns)
                {
                    if (cp.Type == PropertyType.DataGroupSelector)
                    {
                        return cp;
                    }
                }
                return null;
            }
        }

        public int FilterRecordID;

        public bool Enabled = true;
        /// <summary>
        /// The Value getter treats "", null and "No Formatting" alike as no format. FormattedValue
        /// tests only for empty, so "No Formatting" reaches string.Format there. Because that
        /// formats a string, the text comes back unchanged.
        /// </summary>
        public string NumberFormat = "";
        public bool Visible = true;

        /// <summary>
        /// -1 means no record is selected. While the index stays negative, ReadOnly and EditSource
        /// Value reads return "" (or the stored text for DataSourceColumnList), and BValue returns
        /// null.
        /// </summary>
        private int _boundRecordIndex=-1;

        /// <summary>
        /// Assigning to a selector moves its whole group. For example, setting 3 on a selector
        /// whose BoundColumns holds A and B sets A and B to 3, and then the children of A and B,
        /// before any of them is read again.
        /// </summary>
        public int BoundRecordIndex
        {
            get { return _boundRecordIndex; }
            // The new record index is pushed to every bound child column, skipping this property
            // itself, so that it does not recurse into itself. A cycle among children would still
            // recurse without end.
            set
            {
                _boundRecordIndex = value;
                if (BoundColumns != null)
                {
                    foreach (CustomProperty cpBound in BoundColumns)
                    {
                        if (cpBound != null)
                        {
                            if (cpBound != this)
                            {
                                cpBound.BoundRecordIndex = value;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sort key used by the two BoundColumnsSortByIndex properties. Ties keep their list order
        /// because LINQ OrderBy is a stable sort.
        /// </summary>
        public int BoundIndexInGroup = 0;

        public string BoundFilter {get;set;}
        public string BoundSortFilter { get; set; }
        public string ColumnIndex { get; set; }
        public string SheetIndex { get; set; }

        public bool Expanded = true;
        internal String Key { get; set; }
        internal DevExpress.XtraEditors.Repository.RepositoryItem LinkedRepositoryRow = null;
        internal DevExpress.XtraVerticalGrid.Rows.EditorRow LinkedEditorRow = null;
        internal bool AddedToTree = false;
        internal int BackupBoundRecordIndex;
        
        public bool HasNewValue
        {
            // A value counts as new until the setter is called. Assigning any bool copies the
            // current value into the last value, which clears the flag.
            get { return _value != _lastValue; }
            set { _lastValue = _value; }
        }

        /// <summary>
        /// Only visible children, in BoundIndexInGroup order. If every child is hidden the result
        /// is an empty list, the same as when BoundColumns is null, so callers cannot tell the two
        /// cases apart.
        /// </summary>
        public List<CustomProperty> BoundColumnsSortByIndex
        {
            get
            {
                try
                {
                    // If BoundColumns is null, the query throws and an empty list is returned. The
                    // version that includes hidden columns returns null in the same case.
                    return (from entry in BoundColumns
                            orderby entry.BoundIndexInGroup
                            where entry.Hidden == false
                            select entry).ToList();
                }
                catch
                {
                    return new List<CustomProperty>();
                }
            }
        }

        /// <summary>
        /// The same ordering as above with hidden children kept. Callers must handle null, because
        /// a null BoundColumns ends in the catch.
        /// </summary>
        public List<CustomProperty> BoundColumnsSortByIndexIncludeHidden
        {
            get
            {
                try
                {
                    return (from entry in BoundColumns
                            orderby entry.BoundIndexInGroup
                            select entry).ToList();
                }
                catch
                {
                    return null;
                }
            }
        }


        /// <summary>
        /// The colour is parsed from Value, so bound or computed values are parsed too, while the
        /// one-part name branches below read _value. Empty text gives Black, and any text that
        /// fails to parse also gives Black through the catch.
        /// </summary>
        public System.Drawing.Color Color
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(Value))
                    {
                        return Color.Black;
                    }
                    else
                    {
                        var retval = Color.Black;
                        // Brackets and the word "Color" are stripped before splitting on commas,
                        // so "Color [Red]" yields one part and "Color [A=255, R=10, G=20, B=30]"
                        // yields four parts.
                        var t = Value.Replace("[", "").Replace("]", "").Replace("Color","").Trim().Split(',');

                        if(t.Length==1)
                        {
                            if(Value.Contains("["))
                            {
                                retval = Color.FromName(Value.Replace("[", "").Replace("]", "").Replace("Color", "").Trim());
                            }
                            else if(_value=="Black")
                            {
                                return Color.Black;
                            }
                            else
                            {
                                retval = Color.FromName(_value);
                                // Color.FromName returns an all-zero colour for a name it does not
                                // know, so a zero result is retried as an HTML hex code. "FF8000"
                                // becomes "#FF8000".
                                if (retval.R == 0 && retval.G == 0 && retval.B == 0)
                                {
                                    retval = ColorTranslator.FromHtml("#" + _value);
                                }
                            }
                        }
                        else
                        {
                            // Each ARGB part is expected as "X=n", so Substring(2) drops the
                            // letter and the equals sign. "A=255" gives 255. A part in any other
                            // shape throws, and the catch returns Black.
                            int A = Convert.ToInt32(t[0].Trim().Substring(2));
                            int R = Convert.ToInt32(t[1].Trim().Substring(2));
                            int G = Convert.ToInt32(t[2].Trim().Substring(2));
                            int B = Convert.ToInt32(t[3].Trim().Substring(2));

                            // Color.FromArgb rejects components outside 0 to 255, so text such as
                            // "A=300, R=0, G=0, B=0" also ends in the catch and yields Black.
                            retval = Color.FromArgb(A, R, G, B);
                        }

                        return retval;
                    }
                }
                catch
                {
                    return Color.Black;
                }
            }
            set
            {
                // Only the colour name is stored. For a colour built from ARGB values, Color.Name
                // is the hex form such as "ff0a141e", which the getter reads back through the hex
                // retry.
                _value = value.Name;
            }
        }

        /// <summary>
        /// Starts empty so Caption reads as Name until a caption is assigned. Assigning "" brings
        /// back that fallback, but assigning null makes Caption return null.
        /// </summary>
        private string _caption = "";
        public string Caption
        {
            get
            {
                // An empty caption falls back to Name, so Caption is never "" unless Name is.
                if (_caption == "")
                {
                    return Name;
                }
                else
                {
                    return _caption;
                }

            }
            set
            {
                _caption = value;

            }
        }

        /// <summary>
        /// This is a shallow copy. The clone shares BoundColumns, BaseProperties, Font and the byte
        /// arrays with the original.
        /// </summary>
        public CustomProperty Clone()
        {
            return (CustomProperty)this.MemberwiseClone();
        }

        /// <summary>
        /// The main text view, which FormattedValue, Color and formula references build on. The
        /// getter branches on BoundType: ReadOnly and EditSource read the row at BoundRecordIndex,
        /// ReturnActiveRecord reads the active filtered row, and the other modes compute or format
        /// from _value according to Type. The setter stores the text locally first and writes the
        /// row only for EditSource.
        /// </summary>
        public string Value
        {
            get
            {
                string retval;
                try
                {
                    if (Name != null)
                    {
                        // The tube count is taken from the layout on every read and cached in
                        // _value, overriding anything stored for these names.
                        switch (Name.ToUpper())
                        {
                            case "TUBE COUNT":
                            case "TUBECOUNT":
                                _value = Globals.Project.Layout.TubeCount.ToString();
                                break;
                        }
                    }

                    switch (BoundType)
                    {
                        case BoundTypeConstants.ReadOnly:
                        case BoundTypeConstants.EditSource:
                            // The row lookup runs only for a selected record. A negative index
                            // skips it entirely, whether or not the data source exists.
                            if (BoundRecordIndex > -1)
                            {
                                RENREDOR.Classes.Objects.DataSource ds;
                                if (BoundDataSourceName == "Project")
                                {
                                    // Project-bound names have the form "source@column". The text
                                    // before "@" names the data source. A name without "@" makes
                                    // IndexOf return -1, Substring throws, and the outer catch
                                    // returns null.
                                    ds = Globals.Project.DataSource(Name.Substring(0, Name.IndexOf("@")));
                                }
                                else
                                {
                                    ds = Globals.Project.DataSource(BoundDataSourceName);
                                }
                                if (ds != null)
                                {
                                    // An index past the last row returns null rather than the
                                    // cached _value.
                                    if (BoundRecordIndex<ds.dataTable.Rows.Count)
                                    {
                                        DataRow dr = ds.dataTable.Rows[BoundRecordIndex];

                                        // A BoundDataSourceSelector reports its stored _value even
                                        // when a row is available. Its text is therefore whatever
                                        // was last assigned locally, and the Value setter does not
                                        // write it to the row either.
                                        if (Type == PropertyType.BoundDataSourceSelector)
                                        {
                                            return _value;
                                        }
                                        else
                                        {
                                            // A trailing ";" left over from a multi-column
                                            // selection is stripped here, and BoundColumnName
                                            // itself is changed permanently.
                                            if (BoundColumnName.EndsWith(";"))
                                            {
                                                BoundColumnName = BoundColumnName.Remove(BoundColumnName.Length - 1, 1);
                                            }

                                            if (dr.Table.Columns.Contains(BoundColumnName))
                                            {
                                                // Bound values with a number format are parsed with
                                                // the invariant culture, so the stored column text
                                                // must use "." as its decimal separator.
                                                if (NumberFormat != "" && NumberFormat != null && NumberFormat != "No Formatting")
                                                {
                                                    return Convert.ToDouble(dr[BoundColumnName],
                                                        System.Globalization.CultureInfo.InvariantCulture).ToString(NumberFormat);
                                                }
                                                if (Type == PropertyType.Date)
                                                {
                                                    if (dr[BoundColumnName] != DBNull.Value)
                                                    {
                                                        DateTime dateValue;
                                                        if (DateTime.TryParse(dr[BoundColumnName].ToString(), out dateValue))
                                                        {
                                                            return dateValue.ToShortDateString();
                                                        }
                                                        else
                                                        {
                                                            return dr[BoundColumnName].ToString();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        return null;
                                                    }
                                                }

                                                // Any other type returns the cell's text. A DBNull
                                                // cell gives "" here, because DBNull.ToString() is
                                                // empty.
                                                return dr[BoundColumnName].ToString();
                                            }
                                            else
                                            {
                                                return null;
                                            }
                                        }
                                    }
                                    return null;
                                }
                                // When the data source cannot be found, the locally cached value
                                // is returned instead.
                                return _value;
                            }
                            else
                            {
                                // With no record selected, DataSourceColumnList keeps its stored
                                // text, while every other bound type reads as empty.
                                if (Type == PropertyType.DataSourceColumnList)
                                {
                                    return _value;
                                }
                                else
                                {
                                    return "";
                                }
                            }
                        case BoundTypeConstants.ReturnActiveRecord:
                            RENREDOR.Classes.Objects.DataSource dsa = Globals.Project.DataSource(BoundDataSourceName);
                            if (dsa != null)
                            {
                                // Each read uses the data source's FilteredRows at
                                // ActiveFilterRecord, so the value follows the source's active
                                // record rather than BoundRecordIndex. Any failure in this lookup
                                // is caught and the read gives null, and a missing data source
                                // gives "".
                                DataRow dr = dsa.FilteredRows[dsa.ActiveFilterRecord];
                                if (NumberFormat != "" && NumberFormat != null && NumberFormat != "No Formatting")
                                {
                                    return Convert.ToDouble(dr[BoundColumnName],
                                        System.Globalization.CultureInfo.InvariantCulture).ToString(NumberFormat);
                                }
                                else
                                {
                                    return dr[BoundColumnName].ToString();
                                }
                            }
                            return "";
                        default:
                            // This name match is case-sensitive and separate from the uppercase
                            // check above. Unbound properties with these names always report live
                            // layout counts.
                            switch (Name)
                            {
                                // A null Name matches no case here, because a switch on a null
                                // string goes on to the code after it without throwing.
                                case "TUBE_COUNT":
                                case "TUBE COUNT":
                                case "NUMTUBES":
                                case "TOTALTUBES":
                                    return Globals.Project.Layout.TubeCount.ToString();
                                case "NUM_INSPECTED":
                                case "NUM INSPECTED":
                                case "NUM_INSP":
                                case "TUBES_INSPECTED":
                                case "TUBES INSPECTED":
                                    return Globals.Project.Layout.InspectedTubeCount.ToString();
                            }

                            if (Type == PropertyType.Number)
                            {
                                if (_value == null)
                                {
                                    if (NumberFormat != "" && NumberFormat != null && NumberFormat != "No Formatting")
                                    {
                                        return Convert.ToDouble(_value,
                                            System.Globalization.CultureInfo.InvariantCulture).ToString(NumberFormat);
                                    }
                                    else
                                    {
                                        return "0";
                                    }
                                }
                                else
                                {
                                    if (_value.Trim() == "")
                                    {
                                        if (NumberFormat != "" && NumberFormat!=null && NumberFormat!="No Formatting")
                                        {
                                            return Convert.ToDouble(_value,
                                                System.Globalization.CultureInfo.InvariantCulture).ToString(NumberFormat);
                                        }
                                        else
                                        {
                                            return "0";
                                        }
                                    }
                                    else
                                    {
                                        // For example, if DValue reads 2.5 and NumberFormat is
                                        // "0,00", the format becomes "0.00" and the text is "2.50"
                                        // in a culture that uses ".". Non-numeric text makes
                                        // DValue 0, so it shows as "0.00".
                                        if (NumberFormat != "" && NumberFormat!=null && NumberFormat != "No Formatting")
                                        {
                                            // Commas in the format are turned into dots, so a
                                            // format written as "0,00" means two decimals, not a
                                            // thousands separator.
                                            return DValue.ToString(NumberFormat.Replace(",", "."));
                                        }
                                        else
                                        {
                                            // Without a format, the stored text is returned as
                                            // typed, with no numeric check, so "abc" on a Number
                                            // property reads back as "abc".
                                            return _value;
                                        }
                                    }
                                }
                            }
                            else if (Type == PropertyType.Font)
                            {
                                // The Font field's text stands for the value. _value is not
                                // consulted for this type.
                                return Font.ToString();
                            }
                            else if (Type == PropertyType.Date)
                            {
                                // Date text that does not parse gives null. The bound Date path
                                // above returns the raw cell text instead.
                                DateTime dateValue = new DateTime();
                                if (DateTime.TryParse(_value, out dateValue))
                                {
                                    return dateValue.ToShortDateString();
                                }
                                else
                                {
                                    return null;
                                }
                                
                            }
                            else if (Type == PropertyType.ProjectMacro)
                            {
                                // If the macro is missing, execution falls through and returns the
                                // cached _value, without refreshing it.
                                if (Globals.Project.Macro(BoundColumnName) != null)
                                {
                                    // The macro is looked up once to test and once to read. The
                                    // value read is cached in _value, so DValue and the other
                                    // views see the latest macro value only after a Value read.
                                    _value = Globals.Project.Macro(BoundColumnName).Value;
                                    return _value;
                                }
                            }
                            else if (Type == PropertyType.ProjectProperty)
                            {
                                // Here BoundColumnName names a project-level entry rather than a
                                // data column. Three keys give the project file, machine and user
                                // names, and the others go to the project's own custom properties.
                                // A null BoundColumnName makes ToUpper throw, and the read returns
                                // null.
                                switch (BoundColumnName.ToUpper())
                                {
                                    case "PROJECTFILENAME":
                                        _value = Globals.Project.FileName;
                                        break;
                                    case "MACHINENAME":
                                        _value = System.Environment.MachineName;
                                        break;
                                    case "MACHINEUSERNAME":
                                        _value = System.Environment.UserName;
                                        break;
                                    default:
                                        // The project property is looked up by its uppercase key,
                                        // and the property keeps its last value if the key is
                                        // missing.
                                        if (Globals.Project.BaseProperties.CustomProperties.ContainsKey(BoundColumnName.ToUpper()))
                                        {
                                            _value = Globals.Project.BaseProperties.CustomProperty(BoundColumnName, false).Value;
                                        }
                                        break;
                                }
                                return _value;
                            }
                            else if (Type == PropertyType.ProjectLegendProperty)
                            {
                                // When legends exist, the classifying legend's macro value for
                                // BoundColumnName is cached and returned. When there are none,
                                // execution falls through to the format checks with the old
                                // _value.
                                if (Globals.Project.Legends.Count > 0)
                                {
                                    if (Globals.Project.Legends.Count > 0)
                                    {
                                        var legend = Globals.Project.ClassifyingLegend;
                                        
                                        _value = legend.GetMacroValue(BoundColumnName);
                                        
                                        return _value;
                                    }
                                }
                            }
                            else if (Type == PropertyType.Formula)
                            {
                                // A formula is evaluated again on every read, and the result is
                                // cached in _value. It then falls through to the NumberFormat and
                                // type checks below.
                                _value = getEvalValue(Formula);
                            }
                            else if (Type == PropertyType.InspectionTubesInspected)
                            {
                                // The owner must be an Inspection, otherwise the cast throws and
                                // the read returns null. The count is cached in _value and then
                                // goes through the format checks below.
                                _value = ((Inspection)BaseProperties.Owner).NumInspectedTubes.ToString();
                            }
                            else if (Type == PropertyType.YesNo)
                            {
                                // Stored "True" or "False", in any case, shows as Yes or No, while
                                // other text such as "Yes" is returned as stored. This branch
                                // returns directly and skips the number-format checks.
                                if (!string.IsNullOrEmpty(_value))
                                {
                                    if (_value.ToUpper() == "TRUE")
                                    {
                                        return "Yes";
                                    }
                                    else if (_value.ToUpper() == "FALSE")
                                    {
                                        return "No";
                                    }
                                    else
                                    {
                                        return _value;
                                    }
                                }
                                else
                                {
                                    return _value;
                                }
                            }
                            else if (Type == PropertyType.InspectionTubesInspectedLength)
                            {
                                // Only the first layout section's tube length is used. The format
                                // "#0.0##" gives one to three decimals, so 6 shows as "6.0" and
                                // 3.7872 as "3.787".
                                var inspection = (Inspection)BaseProperties.Owner;
                                if (Globals.Project.Layout.UnitSet == RENREDOR.TubePro.Classes.TubeLayout.UnitSetEnum.English)
                                {
                                    // Tube count times tube length, scaled to miles in English
                                    // units. For example, 1000 tubes at 240 length units gives
                                    // 1000*240*0.00001578 = 3.787.
                                    return (inspection.NumInspectedTubes * Globals.Project.Layout.Sections[0].TubeLength * 0.00001578).ToString("#0.0##");
                                }
                                else
                                {
                                    // The metric scale factor is 0.000001. For example, 1000 tubes
                                    // at 6000 length units gives 6.0.
                                    return (inspection.NumInspectedTubes * Globals.Project.Layout.Sections[0].TubeLength * 0.000001).ToString("#0.0##");
                                }
                            }

                            // When any number format is set, an empty value is returned as null,
                            // not "", whatever the type.
                            if (!string.IsNullOrEmpty(NumberFormat) && NumberFormat != "No Formatting")
                            {
                                if (!string.IsNullOrEmpty(_value))
                                {
                                    return _value;
                                }
                                else
                                {
                                    return null;
                                }
                            }
                            else if (Type == PropertyType.Text || Type == PropertyType.XlsLinkedText || Type == PropertyType.XlsLinkedList || Type == PropertyType.XlsLinkedField)
                            {
                                // Text and spreadsheet-linked types never return null from here. A
                                // null value becomes "".
                                if (_value == null)
                                {
                                    return "";
                                }
                                else
                                {
                                    return _value;
                                }
                            }
                            else
                            {
                                // Remaining types return the stored text as it is, including null.
                                return _value;
                            }
                    }
                }
                catch
                {
                    // Any exception in the getter, whether a missing column, a bad owner cast or a
                    // failed conversion, becomes null. Callers must therefore handle null even for
                    // Number properties.
                    retval = null;
                }

                return retval;
            }
            set
            {
                try
                {
                    // The previous value is kept before overwriting so HasNewValue can report the
                    // change.
                    _lastValue = _value;
                    _value = value;

                    // Only EditSource forwards the value to the data row. Every other mode keeps
                    // it in _value alone. For ReadOnly, later reads still take the row while one
                    // is available, so the assignment is not visible through Value.
                    switch(BoundType)
                    {
                        case BoundTypeConstants.EditSource:
                            try
                            {
                                // A missing data source makes the property access throw inside
                                // this inner try, so the new text stays in _value and no row is
                                // touched. The cell is written only in the in-memory DataTable.
                                RENREDOR.Classes.Objects.DataSource ds = Globals.Project.DataSource(BoundDataSourceName);
                                // The upper bound check uses ">=", so an index equal to the row
                                // count passes and the indexer throws. The inner catch absorbs
                                // that, and only the local _value is kept.
                                if (BoundRecordIndex > -1 && ds.dataTable.Rows.Count > 0 && ds.dataTable.Rows.Count >=BoundRecordIndex)
                                {
                                    DataRow dr = ds.dataTable.Rows[BoundRecordIndex];
                                    // Selectors write no cell. Their text stays in _value, which
                                    // the getter returns for them.
                                    if (Type != PropertyType.BoundDataSourceSelector)
                                    {
                                        // A null value is written to the row as DBNull, because
                                        // DataRow columns do not accept a plain null.
                                        if (value == null)
                                        {
                                            dr[BoundColumnName] = DBNull.Value;
                                        }
                                        else
                                        {
                                            // A typed column converts the string when it is
                                            // assigned. Text it cannot convert throws into the
                                            // inner catch, which leaves only _value changed.
                                            dr[BoundColumnName] = value;
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                            break;
                    }
                }
                catch
                {
                }
    
            }
        }
        /// <summary>
        /// Formula evaluation works in steps. Each [Name] reference is replaced by the value of a
        /// property, looked up first in this owner's properties and then in the project's. Numbers
        /// go in as they are and other text goes in quoted. The result is then evaluated by a
        /// spreadsheet engine.
        /// </summary>
        private string getEvalValue(string script)
        {
            try
            {
                // A new SpreadsheetControl is created for every evaluation, that is for every
                // Value read of a Formula property, and only its Document.Evaluate is used.
                DevExpress.XtraSpreadsheet.SpreadsheetControl ss = new DevExpress.XtraSpreadsheet.SpreadsheetControl();
                DevExpress.Spreadsheet.Functions.ParameterValue pv = new DevExpress.Spreadsheet.Functions.ParameterValue();

                var parser=new Parsing();
                // Each extracted name is later replaced wherever it appears in square brackets,
                // using the name exactly as it was extracted.
                var colnamesList = parser.ExtractColumnNames(script);

                foreach (var colname in colnamesList)
                {
                    // The lookup uses the uppercase name, so [Length] and [LENGTH] find the same
                    // property, while Replace only changes text written exactly like the extracted
                    // name.
                    var cName = colname.ToUpper();
                    if (BaseProperties.CustomPropertyExists(cName))
                    {
                        string valueToReplace = "";
                        // Reading the sibling's Value can itself evaluate a formula, so formulas
                        // can refer to other formula properties. A sibling whose Value is null
                        // makes ToString throw, and then the whole formula gives null.
                        valueToReplace = BaseProperties.CustomProperty(cName, false).Value.ToString();
                        if(valueToReplace=="")
                        {
                            // An empty value becomes an empty quoted string, so the formula still
                            // parses.
                            valueToReplace = "\"\"";
                        }
                        // Numbers are inserted bare and text is quoted for the spreadsheet engine.
                        // For example, with W holding "2.5", the script "[W]*2" becomes "2.5*2",
                        // which evaluates to 5. A text value abc becomes "abc" in quotes.
                        if(HelperFunctions.IsNumeric(valueToReplace))
                        {
                            script = script.Replace("[" + colname + "]", valueToReplace);
                        }
                        else
                        {
                            script = script.Replace("[" + colname + "]", "\"" + valueToReplace + "\"");
                        }
                    }
                    else
                    {
                        // Names not found on the owner fall back to the project-wide properties.
                        // If neither has the name, the bracketed text stays in the script for the
                        // engine to deal with.
                        CustomProperty cp = Globals.Project.BaseProperties.CustomProperty(cName, false);
                        if (cp != null)
                        {
                            string valueToReplace = cp.Value;
                            if (valueToReplace == "")
                            {
                                valueToReplace = "\"\"";
                            }
                            if (HelperFunctions.IsNumeric(valueToReplace))
                            {
                                script = script.Replace("[" + colname + "]", valueToReplace);
                            }
                            else
                            {
                                script = script.Replace("[" + colname + "]", "\"" + valueToReplace + "\"");
                            }
                        }
                    }
                }

                // If a formula that contains quotes gives no text, number or boolean (it cannot be
                // evaluated), the text is returned with its quotes removed. For example,
                // "[A] & [B]" with text values returns the concatenated result.
                pv = ss.Document.Evaluate(script);
                if(!pv.IsText && !pv.IsNumeric && !pv.IsBoolean && script.Contains("\""))
                {
                    return script.Replace("\"", "");
                }
                if (pv.IsText)
                {
                    // Text and numeric results go through Parsing.FormatNumber with this
                    // property's NumberFormat. The numeric result is first turned into text with
                    // the current culture.
                    return parser.FormatNumber(NumberFormat, pv.TextValue);
                }
                else if (pv.IsNumeric)
                {
                    return parser.FormatNumber(NumberFormat, pv.NumericValue.ToString());
                }
                else if (pv.IsBoolean)
                {
                    // Boolean results are shown as Yes or No, which matches what the YesNo display
                    // returns.
                    if (pv.BooleanValue == true)
                    {
                        return "Yes";
                    }
                    else
                    {
                        return "No";
                    }
                }
                else
                {
                    // Any other result kind returns the engine result's TextValue.
                    return pv.TextValue;
                }
            }
            catch
            {
                // The Value getter caches this null in _value, so a failed formula also reads as
                // null or "0" through the other views until it is evaluated again.
                return null;
            }
        }


        /// <summary>
        /// The byte view, parallel to Value. Unlike Value, the getter has no catch, so a missing
        /// data source, a bad index or a cell that is not a byte array throws to the caller.
        /// Unbound types return BinaryData after refreshing it for Checkbox and project binary
        /// keys.
        /// </summary>
        public byte[] BValue
        {
            // Bound modes read the byte array straight from the data row. A DBNull cell gives
            // null, and a column that is not a byte array makes the cast throw.
            get
            {
                switch (BoundType)
                {
                    case BoundTypeConstants.ReadOnly:
                    case BoundTypeConstants.EditSource:
                        {
                            if (BoundRecordIndex >= 0)
                            {
                                // There is no null check on the data source, and an index past the
                                // last row throws from the Rows indexer.
                                DataRow row = Globals.Project.DataSource(BoundDataSourceName).dataTable.Rows[BoundRecordIndex];
                                if (row[BoundColumnName] is DBNull)
                                {
                                    return null;
                                }
                                else
                                {
                                    return (byte[])row[BoundColumnName];
                                }
                            }
                            else
                            {
                                return null;
                            }
                        }
                    case BoundTypeConstants.ReturnActiveRecord:
                        {
                            RENREDOR.Classes.Objects.DataSource ds = Globals.Project.DataSource(BoundDataSourceName);
                            DataRow row = ds.FilteredRows[ds.ActiveFilterRecord];
                            if (row[BoundColumnName] is DBNull)
                            {
                                return null;
                            }
                            else
                            {
                                return (byte[])row[BoundColumnName];
                            }
                        }
                    default:
                        switch (Type)
                        {
                            case PropertyType.Checkbox:
                                // The checkbox image is rebuilt from resources on every read,
                                // based on the text value "True".
                                if (Value == "True")
                                {
                                    this.BinaryData = global::RENREDOR.Classes.Static.FileHandlingFunctions.ImageToByteArray(TubeProUI.Properties.Resources.checkmark);
                                }
                                else
                                {
                                    this.BinaryData = global::RENREDOR.Classes.Static.FileHandlingFunctions.ImageToByteArray(TubeProUI.Properties.Resources.uncheck);
                                }
                                break;
                            case PropertyType.ProjectBinaryProperty:
                                // Project binary keys produce content on demand: the project file,
                                // the tube map as WMF or PNG, and reports in PDF, viewer or DOCX
                                // form. Unknown keys return the BinaryData already stored.
                                switch(this.BoundColumnName.ToUpper())
                                {
                                    // The T6PRJ and T5PRJ keys both produce the same bytes from
                                    // getProjectFile.
                                    case "T6PRJ":
                                        this.BinaryData = getProjectFile();
                                        break;
                                    case "T5PRJ":
                                        this.BinaryData = getProjectFile();
                                        break;
                                    case "WMFMAP":
                                        this.BinaryData = getProjectTubeMap();
                                        break;
                                    case "PNGMAP":
                                        this.BinaryData = getProjectTubeMap(true);
                                        break;
                                    case "PDF":
                                        this.BinaryData = getProjectPdfReport();
                                        break;
                                    case "T5RPT":
                                        this.BinaryData = getProjectViewerReport();
                                        break;
                                    case "DOCX":
                                        this.BinaryData = getProjectMainReport();
                                        break;
                                }
                                break;

                        }
                        // A failing generator returns null, which replaces the previous
                        // BinaryData, so a failed export reads as null rather than as stale bytes.
                        return BinaryData;
                }


            }
            // ReadOnly ignores the assignment, and ReturnActiveRecord matches no case, so both
            // change nothing. EditSource writes the row with no range or null check, so a bad
            // index or a missing data source throws.
            set
            {
                switch (BoundType)
                {
                    case BoundTypeConstants.None:
                    case BoundTypeConstants.LocalCopy:
                        this.BinaryData= value;
                        break;
                    case BoundTypeConstants.ReadOnly:
                        break;
                    case BoundTypeConstants.EditSource:
                        RENREDOR.Classes.Objects.DataSource ds = Globals.Project.DataSource(BoundDataSourceName);
                        ds.dataTable.Rows[BoundRecordIndex][BoundColumnName] = value;
                        break;
                }
            }
        }
        /// <summary>
        /// Returns object, so the bound branch can pass the row cell, DBNull included, straight
        /// through. ReturnActiveRecord is not treated as bound here, so it returns the local
        /// BinaryData, wrapped like an unbound property.
        /// </summary>
        public object BValueUBR
        {
            get
            {
                if (BoundType == BoundTypeConstants.ReadOnly || BoundType == BoundTypeConstants.EditSource)
                {
                    return Globals.Project.DataSource(BoundDataSourceName).dataTable.Rows[BoundRecordIndex][BoundColumnName];
                }
                else
                {
                    // When unbound, the bytes are wrapped in a one-cell table, so callers get
                    // DBNull rather than null when BinaryData is empty. This matches what the
                    // bound branch returns.
                    DataTable tbl = new DataTable();
                    DataColumn col = new DataColumn();

                    col.DataType = typeof(System.Byte[]);
                    tbl.Columns.Add(col);
                    tbl.Rows.Add(new object[] { this.BinaryData });
                    return tbl.Rows[0][0];
                }
            }
            set
            {
                switch (BoundType)
                {
                    case BoundTypeConstants.None:
                    case BoundTypeConstants.LocalCopy:
                        // The cast needs a byte array or null. Passing DBNull.Value, which the
                        // getter can return, throws InvalidCastException.
                        this.BinaryData = (byte[])value;
                        break;
                    case BoundTypeConstants.ReadOnly:
                        break;
                    case BoundTypeConstants.EditSource:
                        RENREDOR.Classes.Objects.DataSource ds = Globals.Project.DataSource(BoundDataSourceName);
                        ds.dataTable.Rows[BoundRecordIndex][BoundColumnName] = value;
                        break;
                }
            }
        }
        /// <summary>
        /// The numeric view. Like Value, it first refreshes the tube count for those names, then
        /// picks a source by BoundType. Any exception gives 0, so a true zero cannot be told apart
        /// from a failed read.
        /// </summary>
        public double DValue
        {
            get
            {
                double retval;
                string temp;
                try
                {
                    if (Name != null)
                    {
                        switch (Name.ToUpper())
                        {
                            case "TUBE COUNT":
                            case "TUBECOUNT":
                                int i = Globals.Project.Layout.TubeCount;
                                _value = i.ToString();
                                break;
                        }
                    }

                    // This test runs for every binding mode. A null _value gives 0 before any
                    // bound source is consulted, so a bound property that never held local text
                    // reads 0 here even when its row has a number.
                    if (_value == null)
                    {
                        retval = 0;
                    }
                    else
                    {
                        // Both "." and "," are normalised to the current culture's decimal
                        // separator before parsing. The result is that "1,5" and "1.5" both read
                        // as 1.5. Thousands separators are not handled.
                        System.String numberFormat = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                        temp = _value;
                        if (numberFormat == ",")
                        {
                            temp = _value.Replace(".", ",");
                        }
                        else
                        {
                            temp = _value.Replace(",", ".");
                        }

                        switch (BoundType)
                        {
                            case BoundTypeConstants.ReadOnly:
                            case BoundTypeConstants.EditSource:
                                // Bound reads ignore the normalised local text and convert the
                                // row cell with the invariant culture, as Value does.
                                retval = Convert.ToDouble(Globals.Project.DataSource(BoundDataSourceName).dataTable.Rows[BoundRecordIndex][BoundColumnName], System.Globalization.CultureInfo.InvariantCulture);
                                break;
                            case BoundTypeConstants.ReturnActiveRecord:
                                RENREDOR.Classes.Objects.DataSource ds = Globals.Project.DataSource(BoundDataSourceName);
                                if (ds != null)
                                {
                                    retval = Convert.ToDouble(ds.FilteredRows[ds.ActiveFilterRecord][BoundColumnName],
                                        System.Globalization.CultureInfo.InvariantCulture);
                                }
                                else
                                {
                                    retval = 0;
                                }
                                break;
                            default:
                                // Number types check the normalised text with
                                // HelperFunctions.IsNumeric first and read non-numeric text as 0.
                                // Other types convert directly, and a failure reaches the catch,
                                // which also gives 0.
                                if (Type == PropertyType.Number)
                                {
                                    if (_value == null)
                                    {
                                        retval = 0;
                                    }
                                    else
                                    {
                                        if(string.IsNullOrWhiteSpace(_value))
                                        {
                                            retval = 0;
                                        }
                                        else
                                        {
                                            if (HelperFunctions.IsNumeric(temp))
                                            {
                                                retval = Convert.ToDouble(temp, System.Globalization.CultureInfo.CurrentCulture);
                                            }
                                            else
                                            {
                                                retval = 0;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(temp))
                                    {
                                        retval = Convert.ToDouble(temp, System.Globalization.CultureInfo.CurrentCulture);
                                    }
                                    else
                                    {
                                        retval = 0;
                                    }
                                }
                                break;
                        }
                    }
                }
                catch
                {
                    retval = 0;
                }

                return retval;
            }
            // The double is stored with ToString() in the current culture, so 1.5 becomes "1,5" in
            // a comma culture. The getter's separator normalisation reads either form back.
            // ReturnActiveRecord matches no case, and the assignment is dropped.
            set
            {
                switch (BoundType)
                {
                    case BoundTypeConstants.None:
                    case BoundTypeConstants.LocalCopy:
                        _value = value.ToString();
                        break;
                    case BoundTypeConstants.ReadOnly:
                        break;
                    case BoundTypeConstants.EditSource:
                        try
                        {
                            RENREDOR.Classes.Objects.DataSource ds = Globals.Project.DataSource(BoundDataSourceName);
                            // An index equal to the row count passes this check and throws. The
                            // surrounding catch swallows it, and no value is stored.
                            if (ds.dataTable.Rows.Count >= BoundRecordIndex)
                            {
                                // A negative index, such as the unselected -1, also passes this
                                // check, throws into the catch, and writes nothing.
                                ds.dataTable.Rows[BoundRecordIndex][BoundColumnName] = value;
                            }
                        }
                        catch
                        {
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// The integer view. It does no separator normalisation and no IsNumeric check, so "1.5" or
        /// "1,000" makes Convert.ToInt32 throw and the catch returns 0. Tube-count names get no
        /// special handling here, unlike in Value and DValue.
        /// </summary>
        public int IValue
        {
            get
            {
                try
                {
                    switch (BoundType)
                    {
                        case BoundTypeConstants.ReadOnly:
                        case BoundTypeConstants.EditSource:
                            // Bound integer reads throw on non-integer text such as "1.5", and the
                            // catch returns 0.
                            return Convert.ToInt32(Globals.Project.DataSource(BoundDataSourceName).dataTable.Rows[BoundRecordIndex][BoundColumnName].ToString());
                        case BoundTypeConstants.ReturnActiveRecord:
                            RENREDOR.Classes.Objects.DataSource ds = Globals.Project.DataSource(BoundDataSourceName);
                            return Convert.ToInt32(ds.FilteredRows[ds.ActiveFilterRecord][BoundColumnName].ToString());
                        default:
                            if (Type == PropertyType.Number)
                            {
                                if (_value == null)
                                {
                                    return 0;
                                }
                                else
                                {
                                    if(_value.Trim()=="")
                                    {
                                        return 0;
                                    }
                                    else
                                    {
                                        return Convert.ToInt32(_value);
                                    }
                                }
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(_value))
                                {
                                    if(_value!="")
                                    {
                                        return Convert.ToInt32(_value);
                                    }
                                    else
                                    {
                                        return 0;
                                    }
                                }
                                else 
                                { 
                                    return 0;
                                }
                            }
                    }
                }
                catch
                {
                    return 0;
                }
            }
            // The text is written to _value for every binding mode, so on a bound property it
            // never reaches the row.
            set
            {
                _value = value.ToString();
            }
        }

        public bool BoolValue
        {
            get
            {
                try
                {
                    switch (BoundType)
                    {
                        case BoundTypeConstants.ReadOnly:
                        case BoundTypeConstants.EditSource:
                            DataRow data = Globals.Project.DataSource(BoundDataSourceName).dataTable.Rows[BoundRecordIndex];
                            // This tests the type of the DataRow, not the type of the cell, so it
                            // is never bool. The cell is always converted through its text form,
                            // and "True" and "False" parse.
                            Type type = data.GetType();
                            if (type == typeof(bool))
                            {
                                return Convert.ToBoolean(data[BoundColumnName]);
                            }
                            else
                            {
                                return Convert.ToBoolean(data[BoundColumnName].ToString());
                            }
                        case BoundTypeConstants.ReturnActiveRecord:
                            RENREDOR.Classes.Objects.DataSource ds = Globals.Project.DataSource(BoundDataSourceName);
                            DataRow data2 = ds.FilteredRows[ds.ActiveFilterRecord];
                            Type type2 = data2.GetType();
                            if (type2 == typeof(bool))
                            {
                                return Convert.ToBoolean(data2[BoundColumnName]);
                            }
                            else
                            {
                                return Convert.ToBoolean(data2[BoundColumnName].ToString());
                            }
                        default:
                            if (Type == PropertyType.Boolean || Type == PropertyType.YesNo)
                            {
                                // Empty text is false, "Yes" and "No" are accepted, and anything
                                // else must parse as a .NET boolean, or the catch returns false.
                                if (string.IsNullOrEmpty(_value))
                                {
                                    return false;
                                }
                                else if (_value.Trim() == "Yes")
                                {
                                    return true;
                                }
                                else if (_value.Trim() == "No")
                                {
                                    return false;
                                }
                                else
                                {
                                    return Convert.ToBoolean(_value);
                                }
                            }
                            else
                            {
                                // Types other than Boolean and YesNo read false whatever their
                                // text, so a Checkbox holding "True" is false here.
                                return false;
                            }
                    }
                }
                catch
                {
                    return false;
                }
            }
            // bool.ToString() gives "True" or "False". The getter parses these back, and the YesNo
            // branch of Value shows them as Yes or No.
            set
            {
                _value = value.ToString();
            }
        }

        public string BoundSelectedCaption
        {
            get
            {
                try
                {
                    if (!string.IsNullOrEmpty(BoundColumnName))
                    {
                        // BoundColumnName can list several columns separated by ";". The non-empty
                        // values of the matching bound columns are joined with ", ".
                        var parts = BoundColumnName.Split(new Char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);


                        string captions = "";

                        foreach (var part in parts)
                        {
                            if (BoundColumns != null)
                            {
                                foreach (var cp in BoundColumns)
                                {
                                    // Children are matched on their own BoundColumnName, ignoring
                                    // case, and a child with a null BoundColumnName throws into
                                    // the catch. For example, "Area;Unit;" with child values
                                    // "North" and "" gives "North".
                                    if (cp.BoundColumnName.ToUpper() == part.ToUpper())
                                    {
                                        if (cp.Value!="")
                                        {
                                            captions = captions + cp.Value + ", ";
                                        }
                                    }
                                }
                            }
                        }

                        if (captions.EndsWith(", "))
                        {
                            captions = captions.Substring(0, captions.Length - 2);
                        }

                        if (captions == "")
                        {
                            // A selection where every value is empty shows this placeholder. Null
                            // is returned only when no column name is set.
                            return "[No Selection]";
                        }
                        else
                        {
                            return captions;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
                catch
                {
                    return "[No Selection]";
                }
            }
        }

        /// <summary>
        /// Display text chosen by Type. Every branch reads Value, so bound and computed values are
        /// formatted too. Any exception returns Value unformatted, and types without a case, such
        /// as Formula, return Value directly.
        /// </summary>
        public string FormattedValue
        {
            get
            {
                try
                {
                    switch (Type)
                    {
                        case PropertyType.Number:
                            if (!string.IsNullOrEmpty(Value))
                            {
                                // Percent and dollar formats only add the symbol. The value is not
                                // scaled or reformatted.
                                if (NumberFormat.EndsWith("%"))
                                {
                                    return Value + "%";
                                }
                                else if (NumberFormat.StartsWith("$"))
                                {
                                    return "$" + Value;
                                }
                                else if (!string.IsNullOrEmpty(NumberFormat))
                                {
                                    // Value is a string here, so a numeric format string has no
                                    // effect and the text comes back unchanged.
                                    return string.Format("{0:" + NumberFormat + "}", Value);
                                }
                                else
                                {
                                    // The provider's separator is set from
                                    // Globals.NumberDecimalSeparator, but
                                    // string.ToString(IFormatProvider) returns the string itself,
                                    // so the text is unchanged.
                                    System.Globalization.NumberFormatInfo provider =
                                        new System.Globalization.NumberFormatInfo();
                                    provider.NumberDecimalSeparator = Globals.NumberDecimalSeparator;
                                    return Value.ToString(provider);
                                }
                            }
                            break;
                        case PropertyType.Date:
                            if (!string.IsNullOrEmpty(Value))
                            {
                                DateTime dateValue;
                                if (DateTime.TryParse(Value, out dateValue))
                                {
                                    // Date text that fails TryParse leaves the switch and reaches
                                    // the final return of the raw Value, as an empty value does.
                                    if (NumberFormat == null || NumberFormat == "")
                                    {
                                        return string.Format("{0:d}", dateValue);
                                    }
                                    else
                                    {
                                        return string.Format("{0:" + NumberFormat + "}", dateValue);
                                    }
                                }
                            }
                            break;
                        case PropertyType.DateTime:
                            if (!string.IsNullOrEmpty(Value))
                            {
                                // DateTime.Parse throws on bad text, and the catch then returns
                                // the raw Value.
                                DateTime dateValue = DateTime.Parse(Value);
                                if (NumberFormat == null || NumberFormat == "")
                                {
                                    return string.Format("{0:g}", dateValue);
                                }
                                else
                                {
                                    return string.Format("{0:" + NumberFormat + "}", dateValue);
                                }
                            }
                            break;
                        // Time text is parsed as a full DateTime and, without a format, only the
                        // short time part is shown through "t".
                        case PropertyType.Time:
                            if (!string.IsNullOrEmpty(Value))
                            {
                                DateTime dateValue = DateTime.Parse(Value);
                                if (NumberFormat == null || NumberFormat == "")
                                {
                                    return string.Format("{0:t}", dateValue);
                                }
                                else
                                {
                                    return string.Format("{0:" + NumberFormat + "}", dateValue);
                                }
                            }
                            break;
                        case PropertyType.RtfDataGrid:
                            // Requires the owner to be a Legend. The grid's RTF text replaces
                            // Value, and any other owner makes the cast throw, so the catch
                            // returns Value.
                            return ((Legend)BaseProperties.Owner).GetGridRtf();
                        case PropertyType.Text:
                            // A Text property with any NumberFormat is shown as the number from
                            // DValue. US forces "." and SI forces "," as the separator without
                            // using the format string, so 1234.5 under SI shows "1234,5".
                            // Non-numeric text reads 0.
                            if (!string.IsNullOrEmpty(NumberFormat))
                            {
                                switch (Globals.Project.NumberFormattingSystem)
                                {
                                    case TubeProUI.Project.NumberFormattingSystemEnum.US:
                                        System.Globalization.NumberFormatInfo provider =
                                            new System.Globalization.NumberFormatInfo();
                                        provider.NumberDecimalSeparator = ".";
                                        return DValue.ToString(provider);
                                    case TubeProUI.Project.NumberFormattingSystemEnum.SI:
                                        System.Globalization.NumberFormatInfo provider2 =
                                            new System.Globalization.NumberFormatInfo();
                                        provider2.NumberDecimalSeparator = ",";
                                        return DValue.ToString(provider2);
                                    default:
                                        string fmt = NumberFormat.Replace(",", ".");
                                        var tempValue = DValue;
                                        // Rounding goes through the format and back to double, so
                                        // trailing zeros are lost. For example, 2.5 with "0.00"
                                        // gives "2.5".
                                        tempValue = Convert.ToDouble(tempValue.ToString(fmt));
                                        return tempValue.ToString();
                                }
                            }
                            else
                            {
                                return Value;
                            }
                    }
                    return Value;
                }
                catch
                {
                    return Value;
                }
            }
        }

        /// <summary>
        /// Each handler passes this property to the owning BaseProperties. These handlers have no
        /// catch, so a null BaseProperties, as after Dispose, throws to the caller.
        /// </summary>
        internal void DataGroupDeleteClicked()
        {
            BaseProperties.DataGroupDelete(this);
        }
        internal void DataGroupAddClicked()
        {
            BaseProperties.DataGroupAdd(this);
        }
        internal void DataGroupNextClicked()
        {
            BaseProperties.DataGroupNext(this);
        }
        internal void DataGroupPrevClicked()
        {
            BaseProperties.DataGroupPrev(this);
        }

        /// <summary>
        /// This is the factor that turns the first unit in UnitString into the second, for example
        /// in to mm is 25.4. Unrecognised pairs fall back to the factor that was set.
        /// </summary>
        public double UnitConversionFactor
        {
            get
            {
                double retval = 1;
                // The match is on exact text, including the ", " separator and case, so "in,mm" or
                // "IN, MM" falls to the stored factor. With "in, mm", 2 in gives 2 × 25.4 = 50.8
                // mm.
                switch (UnitString)
                {
                    case "in, mm":
                        retval = 25.4;
                        break;
                    case "ft, m":
                        retval = 0.3048;
                        break;
                    case "in2, mm2":
                        retval = 645.16;
                        break;
                    case "in2, m2":
                        retval = 0.000645164;
                        break;
                    case "ft2, m2":
                        retval = 0.09290304;
                        break;
                    case "in3, mm3":
                        retval = 16387.064;
                        break;
                    case "in3, m3":
                        retval = 0.00001639;
                        break;
                    case "ft3, m3":
                        retval = 0.02831685;
                        break;
                    case "bar, kpa":
                        retval = 100;
                        break;
                    case "psi, MPa":
                        retval = 0.00689476;
                        break;
                    case "lbf, N":
                        retval = 4.44822162;
                        break;
                    case "in-lb, Nmm":
                        retval = 0.1129848293333162;
                        break;
                    case "V, V":
                        retval = 1;
                        break;
                    case "°, °":
                        retval = 1;
                        break;
                    default:
                        retval = _unitConversionFactor;
                        break;
                }

                return retval;
            }
            set
            {
                // The stored factor only shows through the getter when UnitString matches none of
                // the listed pairs. For a listed pair the assignment has no visible effect.
                _unitConversionFactor = value;
            }
        }

        public CustomProperty TagProperty { get; set; }

        public DevExpress.XtraTreeList.Nodes.TreeListNode TreeNode { get; set; }

        public System.Data.DataRow DataRow { get; internal set; }



        /// <summary>
        /// Called by BValue for the project file keys. It returns the written project as bytes, or
        /// null on any failure, and BValue stores that result in BinaryData.
        /// </summary>
        private byte[] getProjectFile()
        {
            try
            {
                // GetTempFileName creates an empty file, which the project write then fills. This
                // temp file is not deleted afterwards.
                var tempFilePath = System.IO.Path.GetTempFileName();
                Globals.Project.WriteToFile(tempFilePath);
                // The project is read back as raw bytes. If writing fails, null is returned.
                return File.ReadAllBytes(tempFilePath);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Page images of the first 2D multi-view are regenerated with the classifying legend
        /// before the first page image is read, so the map reflects the current classification. If
        /// the first view is not a MultiView2D or has no page, the read fails and null is returned.
        /// </summary>
        private byte[] getProjectTubeMap(bool asJPG=false)
        {
            try
            {
                ((GUI.Views.MultiView2D)Globals.Project.Layout.MultiView2Ds[0]).ForceGeneratePageImages(Globals.Project.ClassifyingLegend);

                if (asJPG == false)
                {
                    return FileHandlingFunctions.ImageToByteArray(Globals.Project.Layout.MultiView2Ds[0].PageImages[0].Image);
                }
                else
                {
                    var t = Globals.Project.Layout.MultiView2Ds[0].PageImages[0].Image;
                    var memoryStream = new MemoryStream();

                    // PNG is always written when the flag is set, even though the parameter name
                    // says JPG.
                    t.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
                    // ToArray copies the whole stream whatever the Position, so the reset does not
                    // affect the result.
                    memoryStream.Position = 0;
                    return memoryStream.ToArray();
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The first project document must be a DOCX whose render control exports to PDF in memory.
        /// Any other first document, or none, gives null.
        /// </summary>
        private byte[] getProjectPdfReport()
        {
            try
            {
                var memoryStream = new System.IO.MemoryStream();
                ((DOCX)Globals.Project.Documents[0]).RenderControl.ExportToPdf(memoryStream);
                return memoryStream.ToArray();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The viewer report is written to a temp file, read back, and then the file is deleted. If
        /// saving or reading fails, null is returned.
        /// </summary>
        private byte[] getProjectViewerReport()
        {
            try
            {
                var tempFilePath = System.IO.Path.GetTempFileName();
                Globals.Project.SaveViewerReport(tempFilePath);
                var retval = File.ReadAllBytes(tempFilePath);
                try
                {
                    // Failing to delete the temp file is ignored, so the report bytes are still
                    // returned.
                    File.Delete(tempFilePath);
                }
                catch
                {
                }
                return retval;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Saves the first document in OpenXml format into memory. The preconditions are the same
        /// as for the PDF export, and any failure gives null.
        /// </summary>
        private byte[] getProjectMainReport()
        {
            try
            {
                var memoryStream = new System.IO.MemoryStream();
                ((DOCX)Globals.Project.Documents[0]).RenderControl.SaveDocument(memoryStream, DevExpress.XtraRichEdit.DocumentFormat.OpenXml);
                return memoryStream.ToArray();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Dispose only drops references to the binary buffers and the owner. The Font instance is
        /// left as it is.
        /// </summary>
        public void Dispose()
        {
            try
            {

                this.BinaryData = null;
                this.LongBinaryData = null;

                this.BaseProperties = null;

            }
            catch
            {
            }
        }
  
        
        public string FilterDataSourceName = "";
        public string FilterColumnName = "";
        public string FilterMatchColumnName = "";
    }
}
