/*
 * A tube section inside a layout: it keeps rows of tubes, the 2D views drawn from them, and the
 * inspection data sources whose tables hold per-tube records. Geometry settings live twice, as
 * typed fields and as entries in the inherited BaseProperties bag. ApplyProperties copies bag to
 * fields and UpdateBaseProperties copies fields to bag. WriteToFile and ReadFromFile stream
 * properties, base members, rows, views and the first data source in one fixed order. Most tube
 * queries read a cached flat list that only PopulateGetAllTubes rebuilds from Rows.
 */
#pragma warning disable IDE1006 // Naming Styles

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using TubeProUI;
using static TubeProUI.ShapeLayout;
using RENREDOR.Classes.Objects;
using RENREDOR.Plugins.TubePro.Classes;

namespace RENREDOR.TubePro.Classes
{
    /// <summary>
    /// Edits in the property grid reach the fields only through ApplyProperties, and field changes
    /// reach the bag only through UpdateBaseProperties. A maintainer who changes one side without
    /// calling the matching method leaves the two out of step until the next save or load.
    /// </summary>
    [Serializable]
    public class Section : GUI.BaseObject
    {
        /// <summary>
        /// Subtracted from the requested row number in GetTube for every direction except Assigned,
        /// and added to 1 to give a new view's Row Start Number. It is saved in the hidden
        /// ROWINDEXOFFSET property and restored from it on load.
        /// </summary>
        public int RowIndexOffset = 0;
        /// <summary>
        /// Column counterpart of RowIndexOffset. GetTube subtracts it from the requested tube
        /// number, and AddView uses it plus 1 as the Tube Start Number. It is persisted through the
        /// hidden COLUMNINDEXOFFSET property.
        /// </summary>
        public int ColIndexOffset = 0;
        /// <summary>
        /// Round-trips through the hidden ISALIGNED property. WriteToFile stores it there and
        /// ReadFromFile reads it back.
        /// </summary>
        public bool IsAligned = false;
        public string TempFileName = null;

        /// <summary>
        /// Each entry's Index equals its position in the list. AddDataSource, RemoveDataSource and
        /// ReadDataSources all keep that true. The constructor always adds a "Default" entry, so
        /// element 0 exists for WriteToFile and ReadFromFile, which handle only the first source.
        /// </summary>
        public List<DataSource> DataSources = new List<DataSource>();
        /// <summary>
        /// Views drawn from this section. CleanUpUnusedViews removes those not marked
        /// CurrentInMainReport, and Dispose disposes every one.
        /// </summary>
        public List<GUI.Views.View2D> Views = new List<GUI.Views.View2D>();

        public double GridXSpacing = 1;
        public double GridYSpacing = 1;

        /// <summary>
        /// Rows keep a 1-based RowIndex equal to list position plus 1. AddRow restores this
        /// numbering after every insert.
        /// </summary>
        public List<Row> Rows = new List<Row>();
        public List<Column> Columns = new List<Column>();

        public bool Visible = true;
        /// <summary>
        /// While true, ReportImageUpToDate reports false regardless of the views. ApplyRowTubeOrder
        /// sets it.
        /// </summary>
        public bool GeometryWasUpdated = true;
        public int ActiveViewIndex = 0;
        public int idxGrid11Tube = 0;
        public int DrawLayerIndex = 0;
        public bool DrawDefects = true;
        public bool IncludeSectionInLegend = true;

        public double GridXOffset = 0;
        public double GridYOffset = 0;

        internal int Flag = 0;

        /// <summary>
        /// The field initializer runs before the constructor body, so loadBaseProperties always
        /// sees Rectangular during construction. A new section therefore always gets the
        /// rectangular property set first.
        /// </summary>
        public LayoutTypeEnum LayoutType = LayoutTypeEnum.Rectangular;

        /// <summary>
        /// Backing store for NominalWallThickness. It is copied to and from the "Nominal Wall"
        /// property.
        /// </summary>
        private double nominalWallThickness = 0.083;
        public double TubeOD = 0.75;
        public double XOffset = 0;
        /// <summary>
        /// The "Y-Offset From Bundle Center" property holds this value with the sign flipped. For
        /// example, YOffset 2 shows as -2, and ApplyProperties flips it back.
        /// </summary>
        public double YOffset = 0;
        public double NormalX = 0;
        public double NormalY = 0;

        /// <summary>
        /// Plain numbers are pattern angles in degrees, matching the 30, 45, 60 and 90 list
        /// entries. The code 1001 stands for "Triangular" and 1002 for "Rectangular" in the list
        /// property; loadBaseProperties and ApplyProperties convert between codes and text.
        /// </summary>
        public int TubePattern = 45;
        public double TubePitch = 0.9375;
        public double TubePitchLong = 0.9375;
        public double TubeLength = 200.00;
        public bool UseRowDirectionForNumbering = false;
        public double Age = 0;
        public double PredictionPeriod = 0;
        public bool OffsetPattern = false;

        public RowNumberOrderEnum RowNumberOrder = RowNumberOrderEnum.TopToBottom;
        public TubeNumberOrderEnum TubeNumberOrder = TubeNumberOrderEnum.LeftToRight;
        private DirectionEnum _rowDirection = DirectionEnum.Horizontal;

        /// <summary>
        /// Rebuilt from scratch by CollectAssignedRows. It groups tubes by AssignedRowIndex and is
        /// separate from Rows.
        /// </summary>
        public List<Row> AssignedRows = new List<Row>();
        /// <summary>
        /// Position in this array equals the RowNumberOrderEnum value. It is indexed by the enum to
        /// show text and searched by EnumValueFromString to parse text back. Reordering it would
        /// misread stored property text.
        /// </summary>
        public string[] RowNumberOrderType = new string[2] { "Top To Bottom",
                                               "Bottom To Top"};
        /// <summary>
        /// Same contract as RowNumberOrderType, tied to TubeNumberOrderEnum values 0 and 1.
        /// </summary>
        public string[] TubeNumberOrderType = new string[2] { "Left To Right",
                                                "Right To Left"};
        /// <summary>
        /// Entry order matches DirectionEnum 0 to 4. loadBaseProperties and UpdateBaseProperties
        /// index it with the enum, ApplyProperties parses through it, and SetPropertiesFromShapes
        /// picks entries by fixed position.
        /// </summary>
        private string[] directionType = new string[5] { "Horizontal",
                                           "Vertical",
                                           "Assigned",
                                           "By Row Direction",
                                           "Grid" };
        public SectionAlignmentEnum SectionAlignment = SectionAlignmentEnum.Center;

        /// <summary>
        /// The integer values double as indexes into directionType, so they must stay 0 to 4 in the
        /// same order.
        /// </summary>
        public enum DirectionEnum
        {
            Horizontal = 0,
            Vertical = 1,
            Assigned = 2,
            ByDirection = 3,
            Grid = 4
        }
        public enum LayoutTypeEnum
        {
            Rectangular = 0,
            Radial = 1,
            Circular = 2
        }
        public enum RowNumberOrderEnum
        {
            TopToBottom = 0,
            BottomToTop = 1
        }
        public enum SectionAlignmentEnum
        {
            Left = 0,
            Center = 1,
            Right = 2
        }
        public enum TubeNumberOrderEnum
        {
            LeftToRight = 0,
            RightToLeft = 1
        }

        /// <summary>
        /// Owning layout, set once in the constructor. It supplies the project, the active
        /// inspection index used by GetDataSource and UniqueTubeDiaThkNames, section lookup for
        /// BendToSection, and the GeometryChanged flag.
        /// </summary>
        public TubeLayout Layout;

        /// <summary>
        /// Set as a side effect whenever TopMostTube is read. It holds the Y of the last tube found
        /// there.
        /// </summary>
        public double TopMostTubeY = 0;
        /// <summary>
        /// Set as a side effect whenever LeftMostTube is read.
        /// </summary>
        public double LeftMostTubeX = 0;
        internal bool CalulatePitchAndPatternOnInit = false;
        /// <summary>
        /// Last count computed by TubeCount or PopulateGetAllTubes. Under the same U-bend condition
        /// it is half the physical tube count.
        /// </summary>
        public int CacheTubeCount = 0;

        internal System.Collections.Generic.List<devDept.Eyeshot.Block> TubeCircleBlock;

        internal devDept.Eyeshot.Block TubePlugBlock;

        /// <summary>
        /// loadBaseProperties must run before AddDataSource, because the data source name is built
        /// from Name, which reads the NAME property that loadBaseProperties creates. The returned
        /// source is stored as the current DataSource.
        /// </summary>
        public Section(TubeLayout owner)
        {
            Layout = owner;
            loadBaseProperties();
            DataSource = AddDataSource("Default");
        }

        /// <summary>
        /// GetTube picks its index scheme from this value, UseAssignedRowIndex tests it, and
        /// UpdateBaseProperties writes its directionType text.
        /// </summary>
        public DirectionEnum RowDirection
        {
            get { return _rowDirection; }
            set { _rowDirection = value; }
        }

        /// <summary>
        /// True only when geometry has not changed since the last report and every view reports up
        /// to date. With no views it reduces to !GeometryWasUpdated. The setter touches only the
        /// views: it sets their flag and clears CurrentInMainReport on each.
        /// </summary>
        public override bool ReportImageUpToDate
        {
            get
            {
                bool upToDate = !GeometryWasUpdated;
                foreach (GUI.Views.View2D v2d in Views)
                {
                    if (!v2d.ReportImageUpToDate)
                    {
                        upToDate = false;
                    }
                }
                return upToDate;
            }
            set
            {
                foreach (GUI.Views.View2D v2d in Views)
                {
                    v2d.ReportImageUpToDate = value;
                    v2d.CurrentInMainReport = false;
                }
            }
        }

        /// <summary>
        /// True as soon as any view reports an update; false when there are no views. The setter
        /// pushes the same value to every view.
        /// </summary>
        public bool ReportImageWasUpdated
        {
            get
            {
                foreach (GUI.Views.View2D v2d in Views)
                {
                    if (v2d.ReportImageWasUpdated)
                    {
                        return true;
                    }
                }
                return false;
            }
            set
            {
                foreach (GUI.Views.View2D v2d in Views)
                {
                    v2d.ReportImageWasUpdated = value;
                }
            }
        }

        /// <summary>
        /// True only when RowDirection is Assigned. GetTube treats that direction as ignoring the
        /// index offsets.
        /// </summary>
        public bool UseAssignedRowIndex
        {
            get
            {
                try
                {
                    return (RowDirection == DirectionEnum.Assigned);
                }
                catch { }
                return false;
            }
        }
        public double NominalWallThickness
        {
            get { return nominalWallThickness; }
            set { nominalWallThickness = value; }
        }
        /// <summary>
        /// Builds AssignedRows from the cached tube list, so PopulateGetAllTubes must have run
        /// first. Each new Row takes the tube's AssignedRowIndex as both its AssignedRowIndex and
        /// RowIndex. For tubes assigned rows 3, 1, 3, addedList becomes [3, 1] and two rows are
        /// made; after sorting, the row for 1 comes first. Any exception is swallowed and leaves
        /// the list partly built.
        /// </summary>
        public void CollectAssignedRows()
        {
            try
            {

                this.AssignedRows = new List<Row>();

                // Holds each distinct AssignedRowIndex once, in first-seen order, so its positions
                // line up with AssignedRows until the final sort.
                List<int> addedList = new List<int>();

                foreach (Tube t in GetAllTubes())
                {
                    if (!addedList.Contains(t.AssignedRowIndex))
                    {
                        addedList.Add(t.AssignedRowIndex);
                        Row r = new Row();
                        r.Section = this;
                        r.AssignedRowIndex = t.AssignedRowIndex;
                        r.RowIndex = t.AssignedRowIndex;
                        AssignedRows.Add(r);
                    }
                }
                foreach (Tube t in GetAllTubes())
                {
                    // Looks up the row by the position of the tube's AssignedRowIndex in addedList,
                    // which holds the distinct assigned row indices in the order they were first
                    // met, the same order as AssignedRows.
                    this.AssignedRows[addedList.IndexOf(t.AssignedRowIndex)].Tubes.Add(t);
                }
                // Tubes inside each row are sorted by AssignedTubeIndex ascending. The rows
                // themselves are sorted afterwards, which is why the position lookup in the loop
                // above must finish first.
                GUI.SectionUtilities.CompareTube c = new GUI.SectionUtilities.CompareTube();
                c.SortOrder = GUI.SectionUtilities.CompareTube.SortOrderEnum.Asc;
                c.SortBy = GUI.SectionUtilities.CompareTube.SortByEnum.AssignedTubeIndex;

                foreach (Row r in AssignedRows)
                {
                    r.Tubes.Sort(c);
                }

                GUI.SectionUtilities.CompareRow c2 = new GUI.SectionUtilities.CompareRow();
                c2.SortOrder = GUI.SectionUtilities.CompareRow.SortOrderEnum.Asc;
                c2.SortBy = GUI.SectionUtilities.CompareRow.SortByEnum.AssignedRowIndex;
                AssignedRows.Sort(c2);
            }
            catch { }
        }
        /// <summary>
        /// Marks a tube as perimeter when it sits in the first or last row, is first or last in its
        /// row, has assigned tube or row index 1, or has a gap to a neighbour wider than two
        /// pitches. Every flag is cleared first, so results from an earlier call do not stick.
        /// Errors on one tube are swallowed and the loop moves on.
        /// </summary>
        public void CalculatePerimeterTubes()
        {
            try
            {
                foreach (Row r in Rows)
                {
                    for (int i = 0; i < r.Tubes.Count; i++)
                    {
                        try
                        {
                            Tube t = r.Tubes[i];
                            t.IsPerimeterTube = false;
                            if (t.RowIndex == 1)
                            {
                                t.IsPerimeterTube = true;
                            }
                            // Rows.Count is the last RowIndex because AddRow numbers rows 1 to
                            // Count.
                            if (t.RowIndex == Rows.Count)
                            {
                                t.IsPerimeterTube = true;
                            }
                            if (t.TubeIndex == 1)
                            {
                                t.IsPerimeterTube = true;
                            }
                            if (t.AssignedTubeIndex == 1)
                            {
                                t.IsPerimeterTube = true;
                            }
                            if (t.AssignedRowIndex == 1)
                            {
                                t.IsPerimeterTube = true;
                            }
                            if (t.TubeIndex == t.Row.Tubes.Count)
                            {
                                t.IsPerimeterTube = true;
                            }
                            // Gap test: with TubePitch 0.9375 the threshold is 1.875. A neighbour
                            // 2.0 away in X marks the tube, and one 0.9375 away does not. Only
                            // positions below Count - 2 take part, so the last two tubes in a row
                            // are judged only by the index rules above.
                            if (t.TubeIndex >= 1)
                            {
                                if (t.Row.Tubes.Count > 1)
                                {
                                    if (i < r.Tubes.Count - 2)
                                    {
                                        if (Math.Abs(r.Tubes[i + 1].X - t.X) > (TubePitch * 2))
                                        {
                                            t.IsPerimeterTube = true;
                                        }
                                        if (i > 0)
                                        {
                                            if (Math.Abs(r.Tubes[i - 1].X - t.X) > (TubePitch * 2))
                                            {
                                                t.IsPerimeterTube = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch { }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Multiplies each row's tube-end data and straight tube length by the factor m. For
        /// example, m = 25.4 turns a length of 10 into 254. Rows are changed in place, so applying
        /// it twice compounds the factor.
        /// </summary>
        internal void ConvertBoilerUnits(double m)
        {
            foreach (Row r in Rows)
            {
                r.MudSide_TubeEnd.ConvertUnits(m);
                r.SteamSide_TubeEnd.ConvertUnits(m);
                r.BoilerStraightTubeLength = r.BoilerStraightTubeLength * m;
            }
        }
        /// <summary>
        /// Views not flagged CurrentInMainReport since the last pass are removed. Every surviving
        /// view then has its flag cleared, so it must be marked again before the next call or it
        /// goes too.
        /// </summary>
        public void CleanUpUnusedViews()
        {
            try
            {
                List<GUI.Views.View2D> removeList = new List<GUI.Views.View2D>();
                foreach (GUI.Views.View2D v2d in Views)
                {
                    if (!v2d.CurrentInMainReport)
                    {
                        removeList.Add(v2d);
                    }
                    v2d.CurrentInMainReport = false;
                }
                // Removal happens in a second loop because changing Views while the first foreach
                // walks it would throw.
                foreach (GUI.Views.View2D v2d in removeList)
                {
                    this.RemoveView(v2d.Name);
                }
            }
            catch { }
        }

        /// <summary>
        /// Backed by a YesNo property stored under the upper-case key. Reading gives false when the
        /// property is missing. Writing creates it with "No" first when absent, then stores the
        /// value.
        /// </summary>
        public bool MatchSectionNamesOnImport
        {
            get
            {
                try
                {
                    return BaseProperties.CustomProperties["Match Import Section Name".ToUpper()].BoolValue;
                }
                catch { }
                return false;
            }
            set
            {
                try
                {
                    if (!BaseProperties.CustomPropertyExists("Match Import Section Name"))
                    {
                        BaseProperties.AddCustomProperty("Match Import Section Name", GUI.CustomProperty.PropertyType.YesNo, 0).Value = "No";
                    }
                    BaseProperties.CustomProperties["Match Import Section Name".ToUpper()].BoolValue = value;
                }
                catch { }
            }
        }

        /// <summary>
        /// Reads and writes the NAME entry of the property bag; reading gives "" if it is missing.
        /// Setting a new name also renames every data source to "SECTION:&lt;name&gt;:" plus the
        /// name of its second grid view.
        /// </summary>
        public override String Name
        {
            get
            {
                try
                {
                    return BaseProperties.CustomProperties["NAME"].Value;
                }
                catch { }
                return "";
            }
            set
            {
                try
                {
                    foreach (DataSource ds in DataSources)
                    {
                        ds.Name = "SECTION:" + value + ":" + ds.GridViews[1].Name;
                    }
                    // When BEND TO equals the old name, the section bends to itself, so BEND TO is
                    // moved along with NAME to keep BendToSelf true after the rename.
                    if (BaseProperties.CustomProperties["BEND TO"].Value == BaseProperties.CustomProperties["NAME"].Value)
                    {
                        BaseProperties.CustomProperties["NAME"].Value = value;
                        BaseProperties.CustomProperties["BEND TO"].Value = value;
                    }
                    else
                    {
                        BaseProperties.CustomProperties["NAME"].Value = value;
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// Explicitly chosen data source. It is ignored while exactly one source exists.
        /// </summary>
        DataSource _dataSource;
        /// <summary>
        /// With exactly one data source the getter always returns it and caches it. With several it
        /// returns whatever was last assigned, which may be null or a removed entry.
        /// </summary>
        public DataSource DataSource
        {
            get
            {
                if (DataSources.Count == 1)
                {
                    _dataSource = DataSources[0];
                }
                return _dataSource;
            }
            set
            {
                _dataSource = value;
            }
        }
        /// <summary>
        /// "#ACTIVE" and "ACTIVE", in any letter case, return the source at the layout's active
        /// inspection index. Any other name must match ds.Name exactly, case included. Returns null
        /// when nothing matches or the lookup throws, for example with an out-of-range active
        /// index.
        /// </summary>
        public DataSource GetDataSource(string name)
        {
            try
            {
                if ((name.ToUpper() == "#ACTIVE") || (name.ToUpper() == "ACTIVE"))
                {
                    return DataSources[Layout.ActiveInspectionIndex];
                }
                foreach (DataSource ds in DataSources)
                {
                    if (ds.Name == name)
                    {
                        return ds;
                    }
                }
                return null;
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Creates a source only when GetDataSource finds nothing under the given name, and returns
        /// null otherwise. The stored name is "SECTION:&lt;section name&gt;:&lt;name&gt;". Index is
        /// taken before adding, so the first source gets 0 and the third gets 2.
        /// </summary>
        public DataSource AddDataSource(string name)
        {
            try
            {
                if (this.GetDataSource(name) == null)
                {
                    DataSource ds = new DataSource(Layout.Project, this);
                    ds.Name = "SECTION:" + this.Name + ":" + name;
                    ds.Index = DataSources.Count;
                    DataSources.Add(ds);
                    return ds;
                }
                return null;
            }
            catch { }
            return null;
        }
        /// <summary>
        /// Refuses to remove the last remaining source, so at least one always stays. After
        /// removal, Index values are renumbered from 0. Removing the middle of three leaves indexes
        /// 0 and 1. Returns false for a single source, an unknown name, or an exception.
        /// </summary>
        public bool RemoveDataSource(string name)
        {
            try
            {
                if (DataSources.Count > 1)
                {
                    DataSource ds2remove = null;
                    foreach (DataSource ds in DataSources)
                    {
                        if (ds.Name == name)
                        {
                            ds2remove = ds;
                            break;
                        }
                    }
                    if (ds2remove != null)
                    {
                        DataSources.Remove(ds2remove);
                        int i = 0;
                        foreach (DataSource ds in DataSources)
                        {
                            ds.Index = i;
                            i++;
                        }
                        return true;
                    }
                    return false;
                }
                return false;
            }
            catch { }
            return false;
        }
        /// <summary>
        /// Fills the property bag from an imported shape layout. The first shape's row direction
        /// and numbering orders decide the order properties. The second row decides the horizontal
        /// and vertical pitch and the tube pattern. All errors are swallowed, so a failure midway
        /// leaves the properties partly updated.
        /// </summary>
        public void SetPropertiesFromShapes(TubeProUI.ShapeLayout.ShapeSection sd, List<TubeProUI.ShapeLayout.Shape> shapes)
        {
            try
            {
                GUI.BaseProperties bp = BaseProperties;
                // The U-tube numbering group is shown only while "Match U-Tube Defects" is "Yes".
                bool showUTubeNumbering = bp.CustomProperty("Match U-Tube Defects", true).Value == "Yes";
                bp.CustomProperty("U-Tube Numbering (Reporting-Single Section)", true).Visible = showUTubeNumbering;
                bp.CustomProperty("Top Row Prefix", true).Visible = showUTubeNumbering;
                bp.CustomProperty("Top Row Suffix", true).Visible = showUTubeNumbering;
                bp.CustomProperty("Bottom Row Prefix", true).Visible = showUTubeNumbering;
                bp.CustomProperty("Bottom Row Suffix", true).Visible = showUTubeNumbering;
                if (shapes.Count > 0)
                {
                    GUI.CustomProperty property = bp.CustomProperty("Total Tubes", true);
                    property.Enabled = false;
                    property.Value = shapes.Count.ToString();

                    property = bp.CustomProperty("Row Direction", true);
                    // Shape row directions map onto directionType entries by position. Any
                    // direction not listed, such as Circular, falls back to "Assigned".
                    switch (shapes[0].RowDirection)
                    {
                        case TubeProUI.ShapeLayout.RowDirectionEnum.ByDirection:
                            property.Value = directionType[3];
                            break;
                        case TubeProUI.ShapeLayout.RowDirectionEnum.Horizontal:
                            property.Value = directionType[0];
                            break;
                        case TubeProUI.ShapeLayout.RowDirectionEnum.Vertical:
                            property.Value = directionType[1];
                            break;
                        case TubeProUI.ShapeLayout.RowDirectionEnum.Grid:
                            property.Value = directionType[4];
                            break;
                        default:
                            property.Value = directionType[2];
                            break;
                    }

                    property = bp.CustomProperty("Row Order", true);
                    // For vertical rows the roles swap. The shapes' row order drives the
                    // horizontal "Tube Number Order", and the shape order below drives the
                    // vertical "Row Order". Order value 0 picks the first text of each array,
                    // anything else the second.
                    bool isVertical = shapes[0].RowDirection == TubeProUI.ShapeLayout.RowDirectionEnum.Vertical;
                    if (shapes[0].RowNumberOrder == 0)
                    {
                        if (isVertical)
                        {
                            bp.CustomProperty("Tube Number Order", true).Value = TubeNumberOrderType[0];
                        }
                        else
                        {
                            bp.CustomProperty("Row Order", true).Value = RowNumberOrderType[0];
                        }
                    }
                    else if (isVertical)
                    {
                        bp.CustomProperty("Tube Number Order", true).Value = TubeNumberOrderType[1];
                    }
                    else
                    {
                        bp.CustomProperty("Row Order", true).Value = RowNumberOrderType[1];
                    }

                    if (shapes[0].ShapeNumberOrder == 0)
                    {
                        if (isVertical)
                        {
                            bp.CustomProperty("Row Order", true).Value = RowNumberOrderType[0];
                        }
                        else
                        {
                            bp.CustomProperty("Tube Number Order", true).Value = TubeNumberOrderType[0];
                        }
                    }
                    else if (isVertical)
                    {
                        bp.CustomProperty("Row Order", true).Value = RowNumberOrderType[1];
                    }
                    else
                    {
                        bp.CustomProperty("Tube Number Order", true).Value = TubeNumberOrderType[1];
                    }

                    property = bp.AddCustomProperty("Tube Pattern", GUI.CustomProperty.PropertyType.ButtonEdit);
                    property.Reserved = true;

                    List<TubeProUI.ShapeLayout.ShapeRow> shapeRows = new List<TubeProUI.ShapeLayout.ShapeRow>();
                    // Grid layouts rebuild rows from all shapes through GridRows. Other directions
                    // use the section's rows as imported.
                    if (shapes[0].RowDirection == TubeProUI.ShapeLayout.RowDirectionEnum.Grid)
                    {
                        shapeRows = sd.Layout.GridRows(sd.Shapes);
                    }
                    else
                    {
                        shapeRows = sd.Rows;
                    }

                    if (shapeRows.Count >= 2 && sd.Rows[1].Shapes.Count >= 2)
                    {
                        property = bp.CustomProperty("Tube Pitch - Horizontal", true);
                        property.Enabled = false;
                        // Horizontal pitch is half the X spacing of the first two shapes in the
                        // second row. Shapes at X 0 and 1.875 give 0.9375, which suits staggered
                        // rows where a shape in the neighbouring row sits halfway between them.
                        property.Value = (Math.Abs(shapeRows[1].Shapes[1].X - shapeRows[1].Shapes[0].X) / 2.0).ToString();

                        property = bp.CustomProperty("Tube Pitch - Vertical", true);
                        property.Enabled = false;
                        // Vertical pitch is the Y distance between the first shapes of the first
                        // and second rows.
                        property.Value = Math.Abs(shapeRows[1].Shapes[0].Y - shapeRows[0].Shapes[0].Y).ToString();

                        if (shapeRows[0].Shapes.Count > 1)
                        {
                            double firstX = shapeRows[0].Shapes[1].X;
                            double firstY = shapeRows[0].Shapes[1].Y;
                            property = bp.CustomProperty("Tube Pattern", true);
                            // Looks in the second row for the first shape within 1.1 horizontal
                            // pitches of the first row's second shape. With pitch 0.9375 that
                            // limit is 1.03125. The first such shape decides the pattern, and the
                            // loop then breaks.
                            for (int i = 0; i < shapeRows[1].Shapes.Count; i++)
                            {
                                if (Math.Abs(shapeRows[1].Shapes[i].X - firstX) <= bp.CustomProperty("Tube Pitch - Horizontal", true).DValue * 1.1)
                                {
                                    // A shape directly below gives an in-line layout: 90 when both
                                    // pitches are equal, otherwise code 1002, shown as
                                    // "Rectangular".
                                    if (firstX == shapeRows[1].Shapes[i].X)
                                    {
                                        if (bp.CustomProperty("Tube Pitch - Horizontal", true).DValue == bp.CustomProperty("Tube Pitch - Vertical", true).DValue)
                                        {
                                            property.DValue = 90;
                                            break;
                                        }
                                        property.DValue = 1002;
                                        break;
                                    }
                                    double nextX = shapeRows[1].Shapes[i].X;
                                    double nextY = shapeRows[1].Shapes[i].Y;
                                    double dx = Math.Abs(firstX - nextX);
                                    double dy = Math.Abs(firstY - nextY);
                                    if (dx == dy)
                                    {
                                        property.DValue = 45;
                                    }
                                    else
                                    {
                                        // Pattern angle in whole degrees from the offset. For
                                        // example, dx = 0.9375 and dy = 0.8119 gives atan(0.866),
                                        // about 40.9, which Convert.ToInt32 rounds to 41. Equal dx
                                        // and dy set 45 above.
                                        property.DValue = Convert.ToInt32(Math.Atan(dy / dx) * (180.0 / Math.PI));
                                    }
                                    // For staggered layouts the horizontal pitch is replaced by
                                    // the straight-line distance to that neighbour. With dx 0.9375
                                    // and dy 0.8119 this gives sqrt(0.8789 + 0.6592), about 1.240.
                                    bp.CustomProperty("Tube Pitch - Horizontal", true).DValue = Math.Sqrt(Math.Pow(firstX - nextX, 2) + Math.Pow(firstY - nextY, 2));
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Creates the section's full property set in a fixed order, which is also the display
        /// order. Rectangular sections get dimensions, pitch, pattern and ordering entries;
        /// circular ones get only sizes and offsets. The shared counts, U-tube numbering group and
        /// hidden flags are added afterwards. Called only from the constructor.
        /// </summary>
        private void loadBaseProperties()
        {
            GUI.BaseProperties bp = BaseProperties;
            bp.Owner = this;
            GUI.CustomProperty property = bp.AddCustomProperty("TYPE", GUI.CustomProperty.PropertyType.Text);
            property.Reserved = true;
            property.Hidden = true;
            property.Value = "TUBESECTION";

            property = bp.AddCustomProperty("Section Properties", GUI.CustomProperty.PropertyType.Category);
            property.Reserved = true;
            property.GroupIndex = 1;

            property = bp.AddCustomProperty("Name", GUI.CustomProperty.PropertyType.EditList);
            property.Reserved = true;
            // Copies whatever Name reads at this point, which comes from the NAME entry just
            // added.
            property.Value = Name;
            property.GroupIndex = 1;

            property = bp.AddCustomProperty("Section Type", GUI.CustomProperty.PropertyType.List);
            property.Reserved = true;
            property.ListValues = "Rectangular;Circular";
            property.Value = (LayoutType == LayoutTypeEnum.Rectangular) ? "Rectangular" : "Circular";

            // Starts equal to Name, so a new section counts as bending to itself in BendToSelf.
            property = bp.AddCustomProperty("Bend To", GUI.CustomProperty.PropertyType.List);
            property.Reserved = true;
            property.Value = Name;

            property = bp.AddCustomProperty("Bend Direction", GUI.CustomProperty.PropertyType.List);
            property.Reserved = true;
            property.ListValues = "Vertical;Horizontal";
            property.Value = "Vertical";

            property = bp.AddCustomProperty("Match U-Tube Defects", GUI.CustomProperty.PropertyType.YesNo);
            property.Reserved = true;
            property.Caption = "U-Bend Inspection";
            property.Value = "No";
            property.GroupIndex = 0;

            property = bp.AddCustomProperty("U-Bend Inspection Type", GUI.CustomProperty.PropertyType.List);
            property.Reserved = true;
            property.Value = "Straight";
            property.ListValues = "Straight;Candy Cane;Flexible Probe";
            property.GroupIndex = 0;

            if (LayoutType == LayoutTypeEnum.Rectangular)
            {
                property = bp.AddCustomProperty("Import Filename", GUI.CustomProperty.PropertyType.Filename);
                property.Reserved = true;

                property = bp.AddCustomProperty("Dimensions", GUI.CustomProperty.PropertyType.Category);
                property.Reserved = true;

                property = bp.AddCustomProperty("# Rows (Vertical)", GUI.CustomProperty.PropertyType.Number);
                property.Reserved = true;
                property.Value = "10";

                property = bp.AddCustomProperty("# Tubes per Row (Horizontal)", GUI.CustomProperty.PropertyType.Number);
                property.Reserved = true;
                property.Value = "10";

                property = bp.AddCustomProperty("Tube O.D.", GUI.CustomProperty.PropertyType.Number);
                property.Reserved = true;
                property.Value = TubeOD.ToString();
                property.UnitString = "in, mm";

                property = bp.AddCustomProperty("Nominal Wall", GUI.CustomProperty.PropertyType.Number);
                property.Reserved = true;
                property.Value = NominalWallThickness.ToString();
                property.UnitString = "in, mm";

                property = bp.AddCustomProperty("Tube Pitch - Horizontal", GUI.CustomProperty.PropertyType.Number);
                property.Reserved = true;
                property.Value = TubePitch.ToString();
                property.UnitString = "in, mm";

                property = bp.AddCustomProperty("Tube Pitch - Vertical", GUI.CustomProperty.PropertyType.Number);
                property.Reserved = true;
                property.Value = TubePitchLong.ToString();
                property.UnitString = "in, mm";

                // The pattern code is shown as text: 1001 as "Triangular", 1002 as "Rectangular",
                // and any other value as its number, for example "45".
                property = bp.AddCustomProperty("Tube Pattern", GUI.CustomProperty.PropertyType.List);
                property.Reserved = true;
                property.ListValues = "30;60;45;90;Triangular;Rectangular";
                if (TubePattern == 1001)
                {
                    property.Value = "Triangular";
                }
                else if (TubePattern == 1002)
                {
                    property.Value = "Rectangular";
                }
                else
                {
                    property.Value = TubePattern.ToString();
                }

                property = bp.AddCustomProperty("Tube Length", GUI.CustomProperty.PropertyType.Number);
                property.Reserved = true;
                property.Value = TubeLength.ToString();
                property.UnitString = "in, mm";

                property = bp.AddCustomProperty("X-Offset From Bundle Center", GUI.CustomProperty.PropertyType.Number);
                property.Reserved = true;
                property.Value = XOffset.ToString();
                property.UnitString = "in, mm";

                property = bp.AddCustomProperty("Y-Offset From Bundle Center", GUI.CustomProperty.PropertyType.Number);
                property.Reserved = true;
                // Stored negated. ApplyProperties negates it again, so YOffset 1.5 is shown as
                // -1.5 and read back as 1.5.
                property.Value = Convert.ToString(-YOffset);
                property.UnitString = "in, mm";

                property = bp.AddCustomProperty("Order", GUI.CustomProperty.PropertyType.Category);
                property.Reserved = true;

                // Row Direction, Row Order and Tube Number Order start hidden.
                // SetPropertiesFromShapes and ReadFromFile change their values, and the grid does
                // not show them for editing here.
                property = bp.AddCustomProperty("Row Direction", GUI.CustomProperty.PropertyType.List);
                property.Reserved = true;
                property.ListValues = GUI.SectionUtilities.ArrayToListString(directionType);
                property.Value = directionType[(int)RowDirection];
                property.GroupIndex = 1;
                property.Visible = false;

                property = bp.AddCustomProperty("Row Order", GUI.CustomProperty.PropertyType.List);
                property.Reserved = true;
                property.Caption = "Vertical Order";
                property.ListValues = GUI.SectionUtilities.ArrayToListString(RowNumberOrderType);
                property.Value = RowNumberOrderType[(int)RowNumberOrder];
                property.GroupIndex = 1;
                property.Visible = false;

                property = bp.AddCustomProperty("Tube Number Order", GUI.CustomProperty.PropertyType.List);
                property.Reserved = true;
                property.Caption = "Horizontal Order";
                property.ListValues = GUI.SectionUtilities.ArrayToListString(TubeNumberOrderType);
                property.Value = TubeNumberOrderType[(int)TubeNumberOrder];
                property.GroupIndex = 1;
                property.Visible = false;
            }
            else if (LayoutType == LayoutTypeEnum.Circular)
            {
                property = bp.AddCustomProperty("Tube O.D.", GUI.CustomProperty.PropertyType.Number);
                property.Reserved = true;
                property.Value = TubeOD.ToString();
                property.UnitString = "in, mm";

                property = bp.AddCustomProperty("Nominal Wall", GUI.CustomProperty.PropertyType.Number);
                property.Reserved = true;
                property.Value = NominalWallThickness.ToString();
                property.UnitString = "in, mm";

                property = bp.AddCustomProperty("Tube Length", GUI.CustomProperty.PropertyType.Number);
                property.Reserved = true;
                property.Value = TubeLength.ToString();
                property.UnitString = "in, mm";

                property = bp.AddCustomProperty("X-Offset From Bundle Center", GUI.CustomProperty.PropertyType.Number);
                property.Reserved = true;
                property.Value = XOffset.ToString();
                property.UnitString = "in, mm";

                property = bp.AddCustomProperty("Y-Offset From Bundle Center", GUI.CustomProperty.PropertyType.Number);
                property.Reserved = true;
                property.Value = Convert.ToString(-YOffset);
                property.UnitString = "in, mm";
            }

            // Count and summary entries are display-only list columns. "Total Tubes" is disabled
            // and filled from the shape count in SetPropertiesFromShapes.
            property = bp.AddCustomProperty("Total Tubes", GUI.CustomProperty.PropertyType.VisibleInListOnly);
            property.Reserved = true;
            property.Value = "0";
            property.GroupIndex = 1;

            property = bp.AddCustomProperty("Total Inspected", GUI.CustomProperty.PropertyType.VisibleInListOnly);
            property.Reserved = true;
            property.Value = "0";

            property = bp.AddCustomProperty("Length Inspected (Section)", GUI.CustomProperty.PropertyType.VisibleInListOnly);
            property.Reserved = true;

            property = bp.AddCustomProperty("Tube Diameter (Section)", GUI.CustomProperty.PropertyType.VisibleInListOnly);
            property.Reserved = true;

            property = bp.AddCustomProperty("Tube Length (Section)", GUI.CustomProperty.PropertyType.VisibleInListOnly);
            property.Reserved = true;

            property = bp.AddCustomProperty("Tube Pattern (Section)", GUI.CustomProperty.PropertyType.VisibleInListOnly);
            property.Reserved = true;

            property = bp.AddCustomProperty("Tube Pitch (Section)", GUI.CustomProperty.PropertyType.VisibleInListOnly);
            property.Reserved = true;

            // Hidden until SetPropertiesFromShapes finds "Match U-Tube Defects" set to "Yes".
            property = bp.AddCustomProperty("U-Tube Numbering (Reporting-Single Section)", GUI.CustomProperty.PropertyType.Category);
            property.Reserved = true;
            property.GroupIndex = 1;
            property.Expanded = false;
            property.Visible = false;

            property = bp.AddCustomProperty("Top Row Prefix", GUI.CustomProperty.PropertyType.Text);
            property.Reserved = true;
            property.GroupIndex = 1;
            property.Visible = false;

            property = bp.AddCustomProperty("Top Row Suffix", GUI.CustomProperty.PropertyType.Text);
            property.Reserved = true;
            property.GroupIndex = 1;
            property.Visible = false;

            property = bp.AddCustomProperty("Bottom Row Prefix", GUI.CustomProperty.PropertyType.Text);
            property.Reserved = true;
            property.GroupIndex = 1;
            property.Visible = false;

            property = bp.AddCustomProperty("Bottom Row Suffix", GUI.CustomProperty.PropertyType.Text);
            property.Reserved = true;
            property.GroupIndex = 1;
            property.Visible = false;

            // Hidden copy of Visible as "Yes"/"No". ApplyProperties reads it back, so only the
            // exact text "Yes" restores a visible section.
            property = bp.AddCustomProperty("_visible", GUI.CustomProperty.PropertyType.YesNo);
            property.Reserved = true;
            property.Hidden = true;
            property.Value = Visible ? "Yes" : "No";

            property = bp.AddCustomProperty("IsAligned", GUI.CustomProperty.PropertyType.YesNo);
            property.Reserved = true;
            property.Hidden = true;
            property.Visible = false;
        }
        /// <summary>
        /// Copies property values into the fields; the reverse of UpdateBaseProperties. Pitch,
        /// pattern and ordering are read only for rectangular sections, and circular ones take only
        /// sizes and offsets. It is not wrapped in try, so a missing NAME entry throws to the
        /// caller, as does pattern text that is neither the two names nor a number.
        /// </summary>
        public void ApplyProperties(GUI.BaseProperties bp)
        {
            GUI.CustomProperty property = bp.CustomProperties["NAME"];
            // Goes through the Name setter, so data sources are renamed and BEND TO may follow.
            Name = property.Value;
            // Any text other than "Rectangular" yields Circular. Radial is never chosen here.
            LayoutType = (bp.CustomProperty("Section Type", true).Value == "Rectangular") ? LayoutTypeEnum.Rectangular : LayoutTypeEnum.Circular;

            // UnitString is re-applied to each read property so the unit choice survives older
            // saved property sets.
            property = bp.CustomProperty("Nominal Wall", true);
            NominalWallThickness = property.DValue;
            property.UnitString = "in, mm";

            property = bp.CustomProperty("Tube O.D.", true);
            TubeOD = property.DValue;
            property.UnitString = "in, mm";

            property = bp.CustomProperty("Tube Length", true);
            TubeLength = property.DValue;
            property.UnitString = "in, mm";

            if (LayoutType == LayoutTypeEnum.Rectangular)
            {
                property = bp.CustomProperty("Tube Pitch - Horizontal", true);
                TubePitch = property.DValue;
                property.UnitString = "in, mm";

                property = bp.CustomProperty("Tube Pitch - Vertical", true);
                TubePitchLong = property.DValue;
                property.UnitString = "in, mm";

                property = bp.CustomProperty("Tube Pattern", true);
                if (property.Value == "Triangular")
                {
                    TubePattern = 1001;
                }
                else if (property.Value == "Rectangular")
                {
                    TubePattern = 1002;
                }
                else
                {
                    TubePattern = Convert.ToInt32(property.Value);
                }

                property = bp.CustomProperty("X-Offset From Bundle Center", true);
                XOffset = property.DValue;
                property.UnitString = "in, mm";

                property = bp.CustomProperty("Y-Offset From Bundle Center", true);
                YOffset = -property.DValue;
                property.UnitString = "in, mm";

                property = bp.CustomProperty("Row Direction", true);
                // Text is turned back into enum values through the same arrays used to write it,
                // so the display text and enum order must stay in step.
                RowDirection = (DirectionEnum)GUI.SectionUtilities.EnumValueFromString(property.Value, directionType);

                property = bp.CustomProperty("Row Order", true);
                RowNumberOrder = (RowNumberOrderEnum)GUI.SectionUtilities.EnumValueFromString(property.Value, RowNumberOrderType);

                property = bp.CustomProperty("Tube Number Order", true);
                TubeNumberOrder = (TubeNumberOrderEnum)GUI.SectionUtilities.EnumValueFromString(property.Value, TubeNumberOrderType);
            }
            else if (LayoutType == LayoutTypeEnum.Circular)
            {
                property = bp.CustomProperty("X-Offset From Bundle Center", true);
                XOffset = property.DValue;
                property.UnitString = "in, mm";

                property = bp.CustomProperty("Y-Offset From Bundle Center", true);
                YOffset = -property.DValue;
                property.UnitString = "in, mm";
            }

            property = bp.CustomProperty("_visible", true);
            Visible = property.Value == "Yes";
        }
        /// <summary>
        /// Finds a view by name, ignoring letter case, and returns the first match. Returns null
        /// when nothing matches or a view has a null name.
        /// </summary>
        public GUI.Views.View2D View(string name)
        {
            try
            {
                foreach (GUI.Views.View2D view in Views)
                {
                    if (view.Name.ToUpper() == name.ToUpper())
                    {
                        return view;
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
        /// When View returns null, List.Remove(null) just returns false, so an unknown name does
        /// nothing.
        /// </summary>
        public void RemoveView(string name)
        {
            try
            {
                Views.Remove(View(name));
            }
            catch { }
        }
        /// <summary>
        /// Disposes every view and data source, then the base object. A failure in the first loops
        /// is swallowed, but base.Dispose still runs.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                foreach (GUI.Views.View2D v in Views)
                {
                    v.Dispose();
                }
                foreach (DataSource ds in DataSources)
                {
                    ds.Dispose();
                }
            }
            catch { }

            base.Dispose();
        }
        /// <summary>
        /// Counts tubes across Rows each time it is read and stores the result in CacheTubeCount.
        /// For a self-bending U-bend section inspected with a flexible probe, each U-tube is
        /// counted once: 200 physical tubes report 100, and 201 report 100 through integer
        /// division.
        /// </summary>
        public int TubeCount
        {
            get
            {
                int n = 0;
                foreach (Row row in Rows)
                {
                    n += row.TubeCount;
                }

                if (BaseProperties.CustomProperty("Match U-Tube Defects", true).Value == "Yes" && BaseProperties.CustomProperty("U-Bend Inspection Type", true).Value == "Flexible Probe" && this.BendToSelf == true)
                {
                    CacheTubeCount = n / 2;
                    return n / 2;
                }

                CacheTubeCount = n;
                return n;
            }
        }
        /// <summary>
        /// True when BEND TO is empty, "[None]" or equal to this section's name, so the U-bends
        /// turn back into this section. False otherwise, or when the property is missing.
        /// </summary>
        public bool BendToSelf
        {
            get
            {
                try
                {
                    string bendTo = BaseProperties.CustomProperties["BEND TO"].Value;
                    if ((string.IsNullOrEmpty(bendTo)) || (bendTo == "[None]") || (bendTo == Name))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch { }
                return false;
            }
        }
        /// <summary>
        /// Looks up the section named in BEND TO through the owning layout. Returns null if the
        /// lookup throws.
        /// </summary>
        public Section BendToSection
        {
            get
            {
                try
                {
                    return Layout.Section(BaseProperties.CustomProperties["BEND TO"].Value);
                }
                catch { }
                return null;
            }
        }
        /// <summary>
        /// Walks Rows directly rather than the cached list and counts tubes flagged Inspected. No
        /// U-bend halving is applied.
        /// </summary>
        public int InspectedTubeCount
        {
            get
            {
                int n = 0;
                foreach (Row row in Rows)
                {
                    foreach (Tube tube in row.Tubes)
                    {
                        if (tube.Inspected == true)
                        {
                            n++;
                        }
                    }
                }

                return n;
            }
        }
        /// <summary>
        /// The same cached list GetAllTubes returns. Count-based guards in the size properties read
        /// it.
        /// </summary>
        internal System.Collections.Generic.List<Tube> Tubes
        {
            get
            {
                return _tubeList;
            }
        }
        /// <summary>
        /// Rebuilds the cached tube list in row order and sets CacheTubeCount with the same halving
        /// rule as TubeCount. Members that read the cache see tubes added or removed from Rows only
        /// after this runs again.
        /// </summary>
        internal void PopulateGetAllTubes()
        {
            CacheTubeCount = 0;
            _tubeList = new System.Collections.Generic.List<Tube>();
            foreach (Row r in Rows)
            {
                _tubeList.AddRange(r.Tubes);
            }
            if (BaseProperties.CustomProperty("Match U-Tube Defects", true).Value == "Yes" && BaseProperties.CustomProperty("U-Bend Inspection Type", true).Value == "Flexible Probe" && this.BendToSelf == true)
            {
                CacheTubeCount = _tubeList.Count / 2;
            }
            else
            { 
                CacheTubeCount = _tubeList.Count;
            }
        }
        private System.Collections.Generic.List<Tube> _tubeList = new System.Collections.Generic.List<Tube>();

        /// <summary>
        /// Returns the cached list itself, not a copy, so changes made through it alter the cache.
        /// </summary>
        public List<Tube> GetAllTubes()
        {
            return _tubeList;
        }

        /// <summary>
        /// Plain mean of the cached tubes' X values. For example, X 1, 2 and 6 give 3. Returns 0 if
        /// the loop throws.
        /// </summary>
        public double CenterX
        {
            get
            {
                try
                {
                    double centerX = 0;
                    double count = 0;
                    foreach (Tube tube in GetAllTubes())
                    {
                        centerX += tube.X;
                        count++;
                    }
                    return centerX / count;
                }
                catch { }
                return 0;
            }
        }
        /// <summary>
        /// Mean of the cached tubes' Y values, worked the same way as CenterX.
        /// </summary>
        public double CenterY
        {
            get
            {
                try
                {
                    double centerY = 0;
                    double count = 0;
                    foreach (Tube tube in GetAllTubes())
                    {
                        centerY += tube.Y;
                        count++;
                    }
                    return centerY / count;
                }
                catch { }
                return 0;
            }
        }

        /// <summary>
        /// Adds a new or given view once. Its Name becomes "&lt;section&gt; View #&lt;count&gt;",
        /// and the first view's ViewName is "Default". Row and tube start numbers come from the
        /// index offsets plus 1. The first tube's row direction then picks circular, grid or
        /// vertical/horizontal defaults. If there are no tubes in the first row, the exception is
        /// swallowed and no defaults are set.
        /// </summary>
        public GUI.Views.View2D AddView(GUI.Views.View2D view = null)
        {
            if (view == null)
            {
                view = new GUI.Views.View2D(this);
            }
            if (!Views.Contains(view))
            {
                Views.Add(view);
                view.Name = Name + " View #" + Views.Count;
            }
            // Runs even when the view was already in the list, so re-adding the only view resets
            // its ViewName to "Default".
            if (Views.Count == 1)
            {
                view.ViewName = "Default";
            }
            else
            {
                view.ViewName = view.Name;
            }

            // With RowIndexOffset 4 the view numbers rows from 5, matching the offset that GetTube
            // subtracts.
            view.BaseProperties.CustomProperty("Row Start Number", true).IValue = RowIndexOffset + 1;
            view.BaseProperties.CustomProperty("Tube Start Number", true).IValue = ColIndexOffset + 1;
            try
            {                
                if (view.Section.Rows.Count > 0)
                {
                    if (view.Section.Rows[0].Tubes[0].RowDirection == TubeProUI.ShapeLayout.RowDirectionEnum.Circular)
                    {
                        view.SetDefaultCircularValues();
                    }
                    else
                    {
                        if (view.Section.Rows[0].Tubes[0].RowDirection == TubeProUI.ShapeLayout.RowDirectionEnum.Grid)
                        {
                            view.SetDefaultGridValues();
                        }
                        else
                        {
                            if ((view.Section.Rows[0].Tubes[0].RowDirection == TubeProUI.ShapeLayout.RowDirectionEnum.Vertical) ||
                                (view.Section.Rows[0].Tubes[0].RowDirection == TubeProUI.ShapeLayout.RowDirectionEnum.Horizontal))
                            {
                                view.SetDefaultVertHorzValues();
                            }
                        }
                    }
                }                
            }
            catch { }
            return view;
        }
        /// <summary>
        /// Adds every view of this section to every 3D model view in the project. Returns false on
        /// the first exception, possibly after some were added.
        /// </summary>
        public bool AddViewsTo3dModels()
        {
            try
            {
                foreach (GUI.Views.ModelView3D m in Layout.Project.ModelView3Ds)
                {
                    foreach (GUI.Views.View2D v in Views)
                    {
                        m.AddModelBase(v);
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
        /// Report layout: properties, row count with each row, then the count and contents of all
        /// data sources. It differs from WriteToFile, which writes views and only the first source.
        /// </summary>
        public void WriteReportData(BinaryWriter file)
        {
            BaseProperties.WriteToFile(file, false, false);
            file.Write(Rows.Count);
            foreach(Row row in Rows)
            {
                row.WriteToFile(file);
            }
            WriteDataSources(file);
        }
        /// <summary>
        /// Stream order must match ReadFromFile exactly: properties, base members, row count and
        /// rows, view count and views, then the first data source.
        /// </summary>
        public override void WriteToFile(BinaryWriter file)
        {
            // Pushes the current field values into the bag first, so the written properties
            // reflect the fields rather than stale grid text.
            UpdateBaseProperties();
            // Older property sets may lack these hidden entries. They are created before being
            // written so the values survive the save. The two offset entries are YesNo typed but
            // carry integers through IValue.
            if (!BaseProperties.CustomPropertyExists("IsAligned"))
            {
                GUI.CustomProperty property = BaseProperties.AddCustomProperty("IsAligned", GUI.CustomProperty.PropertyType.YesNo);
                property.Reserved = true;
                property.Hidden = true;
                property.Visible = false;
                property.GroupIndex = 1;
            }
            BaseProperties.CustomProperties["ISALIGNED"].BoolValue = IsAligned;

            if (!BaseProperties.CustomPropertyExists("RowIndexOffset"))
            {
                GUI.CustomProperty property = BaseProperties.AddCustomProperty("RowIndexOffset", GUI.CustomProperty.PropertyType.YesNo);
                property.Reserved = true;
                property.Hidden = true;
                property.Visible = false;
                property.GroupIndex = 1;
            }
            BaseProperties.CustomProperties["RowIndexOffset".ToUpper()].IValue = RowIndexOffset;

            if (!BaseProperties.CustomPropertyExists("ColumnIndexOffset"))
            {
                GUI.CustomProperty property = BaseProperties.AddCustomProperty("ColumnIndexOffset", GUI.CustomProperty.PropertyType.YesNo);
                property.Reserved = true;
                property.Hidden = true;
                property.Visible = false;
                property.GroupIndex = 1;
            }
            BaseProperties.CustomProperties["ColumnIndexOffset".ToUpper()].IValue = ColIndexOffset;

            BaseProperties.WriteToFile(file, false, false);
            WriteBaseMembers(file);
            file.Write(Rows.Count);
            foreach (Row row in Rows)
            {
                row.WriteToFile(file);
            }
            file.Write(Views.Count);
            foreach (GUI.Views.View2D v2d in Views)
            {
                v2d.WriteToFile(file);
            }
            // Only the first data source goes into this stream; WriteDataSources handles the full
            // list elsewhere.
            DataSources[0].WriteToFile(file, false);
        }
        /// <summary>
        /// Copies fields back into the property bag; the reverse of ApplyProperties. The order
        /// entries get the array text for each enum, for example RowDirection Vertical becomes
        /// "Vertical".
        /// </summary>
        private void UpdateBaseProperties()
        {
            GUI.BaseProperties bp = BaseProperties;
            bp.CustomProperty("Nominal Wall", true).DValue = NominalWallThickness;
            bp.CustomProperty("Tube O.D.", true).DValue = TubeOD;
            bp.CustomProperty("Tube Length", true).DValue = TubeLength;
            bp.CustomProperty("Tube Pitch - Horizontal", true).DValue = TubePitch;
            bp.CustomProperty("Tube Pitch - Vertical", true).DValue = TubePitchLong;
            bp.CustomProperty("Tube Pattern", true).IValue = TubePattern;
            bp.CustomProperty("X-Offset From Bundle Center", true).DValue = XOffset;
            // Writes YOffset negated, as loadBaseProperties does and ApplyProperties expects.
            bp.CustomProperty("Y-Offset From Bundle Center", true).DValue = -YOffset;
            
            bp.CustomProperty("Row Direction", true).Value = this.directionType[(int)this.RowDirection];
            bp.CustomProperty("Row Order", true).Value = this.RowNumberOrderType[(int)this.RowNumberOrder];
            bp.CustomProperty("Tube Number Order", true).Value = this.TubeNumberOrderType[(int)this.TubeNumberOrder];
        }
        /// <summary>
        /// Writes the source count followed by each source, the layout ReadDataSources expects.
        /// </summary>
        public void WriteDataSources(BinaryWriter file)
        {
            file.Write(DataSources.Count);
            foreach (DataSource ds in DataSources)
            {
                ds.WriteToFile(file);
            }
        }
        /// <summary>
        /// Writes properties and rows in report form, without views or data sources.
        /// </summary>
        public void WriteToReportFile(BinaryWriter file)
        {
            BaseProperties.WriteToFile(file, false, false);
            file.Write(Rows.Count);
            foreach (Row row in Rows)
            {
                row.WriteToReportFile(file);
            }
        }
        /// <summary>
        /// Replaces the whole list with the sources read from the stream and numbers them by
        /// position. A count of 100000 or more leaves the existing list untouched, with the stream
        /// just past the count.
        /// </summary>
        public void ReadDataSources(BinaryReader file)
        {
            int dsCount = file.ReadInt32();
            if (dsCount < 100000)
            {
                DataSources = new List<DataSource>();
                for (int i = 0; i < dsCount; i++)
                {
                    DataSource ds = new DataSource(Layout.Project, this);
                    ds.ReadFromFile(file);
                    ds.Index = DataSources.Count;
                    DataSources.Add(ds);
                    // When no "Landmark" column is found, any "LANDMARK" column is deleted and a
                    // text "Landmark" column is inserted at position 11.
                    if (!ds.dataTable.Columns.Contains("Landmark"))
                    {
                        ds.DeleteColumn("LANDMARK");
                        ds.InsertColumn("Landmark", 11, GUI.CustomProperty.PropertyType.Text);
                    }
                }
            }
        }
        /// <summary>
        /// Index 1 and 2 both forward to every row in order. Any other index reads nothing. The
        /// writer below mirrors this, so both sides must use the same index and row count.
        /// </summary>
        internal void ReadExtraDataFromFile(BinaryReader f, int index)
        {
            switch (index)
            {
                case 1:
                    {
                        foreach (Row r in Rows)
                        {
                            r.ReadExtraDataFromFile(f, index);
                        }
                        break;
                    }
                case 2:
                    {
                        foreach (Row r in Rows)
                        {
                            r.ReadExtraDataFromFile(f, index);
                        }
                        break;
                    }
            }
        }
        /// <summary>
        /// Counterpart of ReadExtraDataFromFile. Rows are written in list order under the same
        /// index rules.
        /// </summary>
        internal void WriteExtraDataToFile(BinaryWriter f, int index)
        {
            switch (index)
            {
                case 1:
                    {
                        foreach (Row r in Rows)
                        {
                            r.WriteExtraDataToFile(f, index);
                        }
                        break;
                    }
                case 2:
                    {
                        foreach (Row r in Rows)
                        {
                            r.WriteExtraDataToFile(f, index);
                        }
                        break;
                    }
            }
        }
        /// <summary>
        /// Reads what WriteToFile wrote, upgrading older property sets on the way. It adds missing
        /// entries, regroups and captions existing ones, and restores the hidden flag and offset
        /// values. It then applies the properties to the fields before reading rows, views and the
        /// first data source.
        /// </summary>
        public override void ReadFromFile(BinaryReader file)
        {
            this.CalulatePitchAndPatternOnInit = false;
            BaseProperties.ReadFromFile(file);
            ReadBaseMembers(file);
            BaseProperties.CustomProperty("Name", true).Type = GUI.CustomProperty.PropertyType.EditList;

            if (BaseProperties.CustomPropertyExists("Dimensions"))
            {
                BaseProperties.CustomProperty("Dimensions", true).GroupIndex = 0;
            }
            if (BaseProperties.CustomPropertyExists("Tube O.D."))
            {
                BaseProperties.CustomProperty("Tube O.D.", true).GroupIndex = 0;
            }
            if (BaseProperties.CustomPropertyExists("Nominal Wall"))
            {
                BaseProperties.CustomProperty("Nominal Wall", true).GroupIndex = 0;
            }
            // Inserts the missing entry at the index of "Bend Direction", which must exist, and
            // reindexes so it shows in that slot.
            if (!BaseProperties.CustomPropertyExists("Match U-Tube Defects"))
            {
                int index = BaseProperties.CustomProperties["Bend Direction".ToUpper()].Index;
                GUI.CustomProperty property = BaseProperties.AddCustomProperty("Match U-Tube Defects", GUI.CustomProperty.PropertyType.YesNo);
                property.Reserved = true;
                property.Index = index;
                property.Value = "No";
                property.GroupIndex = 0;
                BaseProperties.ReindexProperties(property, false);
            }
            BaseProperties.CustomProperties["Match U-Tube Defects".ToUpper()].Caption = "U-Bend Inspection";
            // Inserted at the position of "Match U-Tube Defects", which is guaranteed by the step
            // above.
            if (!BaseProperties.CustomPropertyExists("U-Bend Inspection Type"))
            {
                int index = BaseProperties.CustomProperties["Match U-Tube Defects".ToUpper()].Index;
                GUI.CustomProperty property = BaseProperties.AddCustomProperty("U-Bend Inspection Type", GUI.CustomProperty.PropertyType.List);
                property.Reserved = true;
                property.Value = "Straight";
                property.ListValues = "Straight;Candy Cane;Flexible Probe";
                property.Index = index;
                property.GroupIndex = 0;
                BaseProperties.ReindexProperties(property, false);
            }
            BaseProperties.CustomProperties["Match U-Tube Defects".ToUpper()].GroupIndex = 0;
            BaseProperties.CustomProperties["U-Bend Inspection Type".ToUpper()].GroupIndex = 0;
            if (!BaseProperties.CustomPropertyExists("U-Tube Numbering (Reporting-Single Section)"))
            {
                GUI.CustomProperty property = BaseProperties.AddCustomProperty("U-Tube Numbering (Reporting-Single Section)", GUI.CustomProperty.PropertyType.Category);
                property.Reserved = true;
                property.GroupIndex = 1;
            }
            if (!BaseProperties.CustomPropertyExists("Top Row Prefix"))
            {
                GUI.CustomProperty property = BaseProperties.AddCustomProperty("Top Row Prefix", GUI.CustomProperty.PropertyType.Text);
                property.Reserved = true;
                property.GroupIndex = 1;
            }
            if (!BaseProperties.CustomPropertyExists("Top Row Suffix"))
            {
                GUI.CustomProperty property = BaseProperties.AddCustomProperty("Top Row Suffix", GUI.CustomProperty.PropertyType.Text);
                property.Reserved = true;
                property.GroupIndex = 1;
            }
            if (!BaseProperties.CustomPropertyExists("Bottom Row Prefix"))
            {
                GUI.CustomProperty property = BaseProperties.AddCustomProperty("Bottom Row Prefix", GUI.CustomProperty.PropertyType.Text);
                property.Reserved = true;
                property.GroupIndex = 1;
            }
            if (!BaseProperties.CustomPropertyExists("Bottom Row Suffix"))
            {
                GUI.CustomProperty property = BaseProperties.AddCustomProperty("Bottom Row Suffix", GUI.CustomProperty.PropertyType.Text);
                property.Reserved = true;
                property.GroupIndex = 1;
            }
            if (!BaseProperties.CustomPropertyExists("IsAligned"))
            {
                GUI.CustomProperty property = BaseProperties.AddCustomProperty("IsAligned", GUI.CustomProperty.PropertyType.YesNo);
                property.Reserved = true;
                property.Hidden = true;
                property.Visible = false;
                property.GroupIndex = 1;
            }
            IsAligned = BaseProperties.CustomProperties["ISALIGNED"].BoolValue;
            // A file without the offset entries gets them created with 0, so the offsets default
            // to no shift.
            if (!BaseProperties.CustomPropertyExists("RowIndexOffset"))
            {
                GUI.CustomProperty property = BaseProperties.AddCustomProperty("RowIndexOffset", GUI.CustomProperty.PropertyType.YesNo);
                property.Reserved = true;
                property.Hidden = true;
                property.Visible = false;
                property.GroupIndex = 1;
                property.IValue = 0;
            }
            RowIndexOffset = BaseProperties.CustomProperties["RowIndexOffset".ToUpper()].IValue;

            if (!BaseProperties.CustomPropertyExists("ColumnIndexOffset"))
            {
                GUI.CustomProperty property = BaseProperties.AddCustomProperty("ColumnIndexOffset", GUI.CustomProperty.PropertyType.YesNo);
                property.Reserved = true;
                property.Hidden = true;
                property.Visible = false;
                property.GroupIndex = 1;
                property.IValue = 0;
            }
            ColIndexOffset = BaseProperties.CustomProperties["ColumnIndexOffset".ToUpper()].IValue;

            // Row Direction, Row Order and Tube Number Order must exist in the loaded set; these
            // lookups are not guarded.
            BaseProperties.CustomProperties["Row Direction".ToUpper()].GroupIndex = 1;
            BaseProperties.CustomProperties["Row Order".ToUpper()].Caption = "Vertical Order";
            BaseProperties.CustomProperties["Row Order".ToUpper()].GroupIndex = 1;
            BaseProperties.CustomProperties["Row Order".ToUpper()].ListValues = GUI.SectionUtilities.ArrayToListString(this.RowNumberOrderType);

            BaseProperties.CustomProperties["Tube Number Order".ToUpper()].GroupIndex = 1;
            BaseProperties.CustomProperties["Row Direction".ToUpper()].Visible = false;
            BaseProperties.CustomProperties["Row Order".ToUpper()].Visible = false;
            BaseProperties.CustomProperties["Tube Number Order".ToUpper()].Visible = false;

            // Must run before the rows are read, because AddView below consults Rows and the
            // fields when setting view defaults.
            ApplyProperties(BaseProperties);
            int count = file.ReadInt32();
            Rows = new List<Row>();
            for (int i = 0; i < count; i++)
            {
                // Rows are appended without tubes being added, so AddRow only numbers them and
                // links them to the section before each reads its own data.
                this.AddRow(new Row(),false,false).ReadFromFile(file);
            }
            count = file.ReadInt32();
            Views = new List<GUI.Views.View2D>();
            for (int i = 0; i < count; i++)
            {
                // AddView applies default settings from the rows already loaded; the view's saved
                // data then overwrites them.
                this.AddView(view: null).ReadFromFile(file);
            }
            // Reads into the "Default" source the constructor created and makes it the current
            // DataSource.
            DataSources[0].ReadFromFile(file, false);
            _dataSource = DataSources[0];
            if (!_dataSource.dataTable.Columns.Contains("Landmark"))
            {
                _dataSource.DeleteColumn("LANDMARK");
                _dataSource.InsertColumn("Landmark", 11, GUI.CustomProperty.PropertyType.Text);
            }
            this.DataSource.GridViews[0].ActiveFilterString = "";
        }

        /// <summary>
        /// Appends the row, or inserts it first when addOnTop is set, then renumbers all rows 1 to
        /// Count. StartPosition comes from the provisional index set before renumbering. An
        /// appended row gets its 0-based position, so the first row (0) is OddRow and the second
        /// (1) is EvenRow, while a row put on top gets 1 and becomes EvenRow. The addTubes argument
        /// is not used here.
        /// </summary>
        public Row AddRow(Row r, bool addOnTop = false,bool addTubes=false)
        {
            try
            {
                if (!addOnTop)
                {
                    r.RowIndex = Rows.Count;
                    this.Rows.Add(r);
                }
                else
                {
                    r.RowIndex = 1;
                    this.Rows.Insert(0, r);
                }
                r.Section = this;
                r.StartPosition = (r.RowIndex % 2 == 0) ? Row.StartPositionEnum.OddRow : Row.StartPositionEnum.EvenRow;
                for (int i = 0; i < this.Rows.Count; i++)
                {
                    this.Rows[i].RowIndex = i + 1;
                }
                return r;
            }
            catch { }
            return null;
        }
        /// <summary>
        /// Only flags the section and layout geometry as changed so it is rebuilt later. It always
        /// returns true.
        /// </summary>
        public bool ApplyRowTubeOrder()
        {
            GeometryWasUpdated = true;
            Layout.GeometryChanged = true;
            return true;
        }
        /// <summary>
        /// Lets TubeEvaluator make sure every tube has a row in the current DataSource table,
        /// passing doFullReset through. Failures are swallowed.
        /// </summary>
        public void PopulateAllRows(bool doFullReset)
        {
            try
            {
                RENREDOR.Plugins.TubePro.Classes.TubeEvaluator te = new RENREDOR.Plugins.TubePro.Classes.TubeEvaluator(Layout.Project.CriticalDefectCodes, null, DataSource.dataTable);
                te.EnsureAllTubesHasDataRow(this, DataSource, doFullReset);
            }
            catch { }
        }
        /// <summary>
        /// Linear search of the cached tubes; returns the first match or null. The index pair
        /// compared depends on RowDirection. Every direction except Assigned subtracts the offsets
        /// first: with RowIndexOffset 2 and ColIndexOffset 0, a request for row 5, tube 3 matches
        /// RowIndex 3, TubeIndex 3.
        /// </summary>
        public Tube GetTube(int rowIndex, int tubeIndex)
        {
            try 
            {
                foreach(Tube t in GetAllTubes())
                {
                    switch (this.RowDirection)
                    {
                        case DirectionEnum.Horizontal:
                        case DirectionEnum.ByDirection:
                            if (t.RowIndex == rowIndex - RowIndexOffset)
                            {
                                if (t.TubeIndex == tubeIndex - ColIndexOffset)
                                {
                                    return t;
                                }
                            }
                            break;
                        // Vertical rows are matched on the column-based indexes rather than
                        // RowIndex and TubeIndex.
                        case DirectionEnum.Vertical:
                            if (t.ColRowIndex == rowIndex - RowIndexOffset)
                            {
                                if (t.ColTubeIndex == tubeIndex - ColIndexOffset)
                                {
                                    return t;
                                }
                            }
                            break;
                        case DirectionEnum.Grid:
                            if (t.AssignedRowIndex == rowIndex - RowIndexOffset)
                            {
                                if (t.AssignedTubeIndex == tubeIndex - ColIndexOffset)
                                {
                                    return t;
                                }
                            }
                            break;
                        // Assigned indexes are compared as given, without subtracting the offsets.
                        case DirectionEnum.Assigned:
                            if (t.AssignedRowIndex == rowIndex)
                            {
                                if (t.AssignedTubeIndex == tubeIndex)
                                {
                                    return t;
                                }
                            }
                            break;
                    }
                }
            }
            catch { }

            return null;
        }



        /// <summary>
        /// Diameter, wall and key for one distinct tube size, as returned by UniqueTubeDiaThkNames.
        /// </summary>
        public class TubeDiaThkName
        {
            public double Thickness = 0;
            public double Diameter = 0;
            public string Name = "";

            public TubeDiaThkName()
            {

            }
        }

        /// <summary>
        /// Distinct wall thicknesses of the cached tubes in first-seen order, compared as exact
        /// doubles.
        /// </summary>
        public List<double> TubeThicknesses
        {
            get
            {
                List<double> returnList = new List<double>();
                foreach (Tube t in _tubeList)
                {
                    if (!returnList.Contains(t.Thickness))
                    {
                        returnList.Add(t.Thickness);
                    }
                }
                return returnList;
            }
        }

        /// <summary>
        /// Distinct outside diameters of the cached tubes in first-seen order, compared as exact
        /// doubles.
        /// </summary>
        public List<double> TubeODs
        {
            get
            {
                List<double> returnList = new List<double>();
                foreach (Tube t in _tubeList)
                {
                    if (!returnList.Contains(t.OD))
                    {
                        returnList.Add(t.OD);
                    }
                }
                return returnList;
            }
        }

        /// <summary>
        /// Collects distinct OD and wall pairs, either from the active inspection's data table or
        /// from the tube fields. Values are rounded to three decimals and keyed by digits only: OD
        /// 0.75 with wall 0.083 gives "0750!0083", or "&lt;section&gt;!0750!0083" with section
        /// names. The first entry for a key wins.
        /// </summary>
        public Dictionary<string, TubeDiaThkName> UniqueTubeDiaThkNames(bool returnDataValues, bool returnNoSectionNames)
        {
            Dictionary<string, TubeDiaThkName> returnDictionary = new Dictionary<string, TubeDiaThkName>();
            if (returnDataValues==true)
            {
                // The emptiness check uses the current DataSource table, while the loop reads the
                // source at the active inspection index.
                if (this._dataSource.dataTable.Rows.Count==0)
                {
                    PopulateAllRows(false);
                }
                foreach (DataRow dr in DataSources[Layout.ActiveInspectionIndex].dataTable.Rows)
                {
                     double tOD = 0;
                     double tWall = 0;
                     // Null cells count as 0, so a row with no OD or wall contributes the key
                     // "0000!0000".
                     if (dr["Nominal Wall"] != DBNull.Value)
                     {
                         tWall = Convert.ToDouble(dr["Nominal Wall"]);
                     }
                     if (dr["Tube O.D."] != DBNull.Value)
                     {
                         tOD = Convert.ToDouble(dr["Tube O.D."]);
                     }
                     string tName = "";
                     // Formatting to "0.000" and parsing back rounds the value, so 0.0834 becomes
                     // 0.083.
                     tOD = Convert.ToDouble(tOD.ToString("0.000"));
                     tWall = Convert.ToDouble(tWall.ToString("0.000"));
                     if (returnNoSectionNames)
                     {
                         // Both comma and dot are stripped, so the key holds digits only whatever
                         // the culture's separators are. For example, 1234.5 formatted with a
                         // group separator gives "1234500".
                         tName = tOD.ToString("0.000").Replace(",", "").Replace(".", "") + "!" + tWall.ToString("0.000").Replace(",", "").Replace(".", "");
                     }
                     else
                     {
                         tName = this.Name + "!" + tOD.ToString("0.000").Replace(",", "").Replace(".", "") + "!" + tWall.ToString("0.000").Replace(",", "").Replace(".", "");
                     }
                     if (!returnDictionary.ContainsKey(tName))
                    {
                         TubeDiaThkName newItem = new TubeDiaThkName();
                         newItem.Thickness = tWall;
                         newItem.Diameter = tOD;
                         newItem.Name = tName;
                        returnDictionary.Add(newItem.Name, newItem);
                    }
                }
                
            }
            else
            {
              
                // Same key building as above, but from each cached tube's own OD and Thickness.
                foreach (Tube t in _tubeList)
                {
                    double tOD = t.OD;
                    double tWall = t.Thickness;

                    tOD = Convert.ToDouble(tOD.ToString("0.000"));
                    tWall = Convert.ToDouble(tWall.ToString("0.000"));
                    string tName = "";
                    if (returnNoSectionNames)
                    {
                         tName = tOD.ToString("0.000").Replace(",", "").Replace(".", "") + "!" + tWall.ToString("0.000").Replace(",", "").Replace(".", "");
                     }
                     else
                     {
                         tName = this.Name + "!" + tOD.ToString("0.000").Replace(",", "").Replace(".", "") + "!" + tWall.ToString("0.000").Replace(",", "").Replace(".", "");
                     }
                    if (!returnDictionary.ContainsKey(tName))
                    {
                        TubeDiaThkName newItem = new TubeDiaThkName();
                        newItem.Name = tName;
                        newItem.Thickness=tWall;
                        newItem.Diameter=tOD;
                        returnDictionary.Add(newItem.Name, newItem);
                    }
                }
            }
            return returnDictionary;
        }
        /// <summary>
        /// Tube with the smallest X, walking Rows rather than the cache; the first found wins ties.
        /// It records that X in LeftMostTubeX.
        /// </summary>
        public Tube LeftMostTube
        {
            get
            {
                Tube t = Rows[0].Tubes[0];
                foreach (Row r in Rows)
                {
                    foreach(Tube t2 in r.Tubes)
                    {
                        t = (t2.X < t.X) ? t2 : t;
                    }

                }
                LeftMostTubeX = t.X;
                return t;
            }
        }
        /// <summary>
        /// Tube with the largest X. Returns null when the first row has no tubes.
        /// </summary>
        public Tube RightMostTube
        {
            get
            {
                Tube t = null;
                if (Rows[0].Tubes.Count > 0)
                {
                    t = Rows[0].Tubes[0];
                    foreach (Row r in Rows)
                    {
                        foreach (Tube t2 in r.Tubes)
                        {
                            t = (t2.X > t.X) ? t2 : t;
                        }

                    }
                }
                return t;
            }
        }
        /// <summary>
        /// Treats the largest Y as the bottom, so Y grows downward in this layout.
        /// </summary>
        public Tube BottomMostTube
        {
            get
            {
                Tube t = Rows[0].Tubes[0];
                foreach (Row r in Rows)
                {
                    foreach (Tube t2 in r.Tubes)
                    {
                        t = (t2.Y > t.Y) ? t2 : t;
                    }

                }
                return t;
            }
        }
        /// <summary>
        /// Tube with the smallest Y. It records that Y in TopMostTubeY.
        /// </summary>
        public Tube TopMostTube
        {
            get
            {
                Tube t = Rows[0].Tubes[0];
                foreach (Row r in Rows)
                {
                    foreach (Tube t2 in r.Tubes)
                    {
                        t = (t2.Y < t.Y) ? t2 : t;
                    }

                }
                TopMostTubeY = t.Y;
                return t;
            }
        }
        /// <summary>
        /// Clears the Inspected flag on every tube in Rows, so InspectedTubeCount reads 0
        /// afterwards.
        /// </summary>
        public void ResetInspected()
        {
            foreach (Row r in Rows)
            {
                foreach (Tube t in r.Tubes)
                {
                    t.Inspected = false;
                }
            }
        }
        /// <summary>
        /// Horizontal midpoint of the tube centres minus half the section OD. With the left tube at
        /// 1, the right at 5 and OD 0.75, this gives 1 + 2 - 0.375 = 2.625.
        /// </summary>
        public double PlotTubeCompX
        {
            get
            {
                if (Tubes.Count > 0)
                {
                    return (LeftMostTube.X + (Width / 2.0)) - (TubeOD / 2.0);
                }
                return 0;
            }
        }
        /// <summary>
        /// Vertical counterpart of PlotTubeCompX, using the topmost tube and Height.
        /// </summary>
        public double PlotTubeCompY
        {
            get
            {
                if (Tubes.Count > 0)
                {
                    return (TopMostTube.Y + (Height / 2.0)) - (TubeOD / 2.0);
                }
                return 0;
            }
        }
        /// <summary>
        /// Centre-to-centre vertical extent. It is 0 when the cache is empty.
        /// </summary>
        public double Height
        {
            get
            {
                if (Tubes.Count > 0)
                {
                    return BottomMostTube.Y - TopMostTube.Y;
                }
                return 0;
            }
        }
        /// <summary>
        /// Adds half of each end tube's OD to the centre span. Y 0 and 9 with OD 0.75 give 9 +
        /// 0.375 + 0.375 = 9.75.
        /// </summary>
        public double TotalHeight
        {
            get
            {
                if (Tubes.Count > 0)
                {
                    return (BottomMostTube.Y - TopMostTube.Y) + ((BottomMostTube.OD / 2) + (TopMostTube.OD / 2));
                }
                return 0;
            }
        }
        /// <summary>
        /// Centre-to-centre horizontal extent. It is 0 when the cache is empty.
        /// </summary>
        public double Width
        {
            get
            {
                if (Tubes.Count > 0)
                {
                    return RightMostTube.X - LeftMostTube.X;
                }
                return 0;
            }
        }
        /// <summary>
        /// Outer width. X 1 and 5 with OD 0.75 give 4 + 0.75 = 4.75.
        /// </summary>
        public double TotalWidth
        {
            get
            {
                if (Tubes.Count > 0)
                {
                    return (RightMostTube.X - LeftMostTube.X) + ((RightMostTube.OD / 2) + (LeftMostTube.OD / 2));
                }
                return 0;
            }
        }
        /// <summary>
        /// Writes a version number of 1 and the row count, then each row's extra data with index 1.
        /// The file is created or overwritten.
        /// </summary>
        public void WriteBoilerFile(string filename)
        {
            using (BinaryWriter file = new BinaryWriter(File.Open(filename, FileMode.Create)))
            {
                double ver = 1;
                file.Write(ver);
                file.Write(Rows.Count);
                foreach (Row row in Rows)
                {
                    row.WriteExtraDataToFile(file, 1);
                }
            }
        }
        /// <summary>
        /// Reads the version and count, then reads one record per row now in Rows, in list order.
        /// The file must therefore have been written for the same rows.
        /// </summary>
        public void ReadBoilerFile(string filename)
        {
            using (BinaryReader file = new BinaryReader(File.Open(filename, FileMode.Open)))
            {                
                double r = file.ReadDouble();
                int count = file.ReadInt32();
                foreach (Row row in Rows)
                {
                    row.ReadExtraDataFromFile(file, 1);
                }
            }            
        }
        /// <summary>
        /// Writes each data source's filter strings in list order. Errors are swallowed.
        /// </summary>
        internal void WriteDataReportFilterStrings(BinaryWriter t)
        {
            try
            {
                foreach (DataSource ds in this.DataSources)
                {
                    ds.WriteDataReportFilterStrings(t);
                }
            }
            catch { }
        }

        /// <summary>
        /// Reads filter strings back into the sources in list order. The sources must be in the
        /// same number and order as when written.
        /// </summary>
        internal void ReadDataReportFilterStrings(BinaryReader t)
        {
            try
            {
                foreach (DataSource ds in this.DataSources)
                {
                    ds.ReadDataReportFilterStrings(t);
                }
            }
            catch { }
        }

        /// <summary>
        /// Sets each cached tube's OD and wall from the first row GetDefects returns for it in the
        /// current data source. The single try wraps the loop, so the first failure, such as a tube
        /// with no rows, leaves that tube and all later ones unchanged.
        /// </summary>
        internal void UpdateTubeDimensionsFromCurrentDatasource()
        {
            try
            {
                foreach (Tube t in Tubes)
                {
                    System.Collections.Generic.List<DataRow> defects = this._dataSource.GetDefects(t);
                    t.OD = Convert.ToDouble(defects[0]["Tube O.D."]);
                    t.Thickness = Convert.ToDouble(defects[0]["Nominal Wall"]);
                }
            }
            catch { }
        }
    }
}
#pragma warning restore IDE1006 // Naming Styles
