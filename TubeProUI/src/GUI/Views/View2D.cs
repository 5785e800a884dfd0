/*
 * Keeps the display settings for a 2D map view of one Section and turns them into report page
 * images, 3D defect entities and project-tree nodes. Each setting lives twice: as a named entry in
 * BaseProperties, which is what gets saved and edited, and as a typed field that the drawing code
 * reads. loadBaseProperties creates the entries from the field defaults, ApplyProperties copies
 * entry values into the fields, and SetProperties and InitMultiSectionProperties copy fields back
 * into entries. Rendered output is cached and rebuilt only when ReportImageUpToDate reports false,
 * which also happens whenever the section's geometry or data source changes. The tube selection
 * can be saved as a byte array in a hidden property and restored later.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using RENREDOR.Plugins.Controls;
using RENREDOR.Plugins.TubePro.Classes.Geometry3D;
using RENREDOR.TubePro.Classes;
using static GUI.Views.ModelView3D;
using WELRONEX.MetaDraw;
using devDept.Graphics;
using Globals = TubeProUI.Globals;


namespace GUI.Views
{
    /// <summary>
    /// Persistence goes through the WriteToFile/ReadFromFile overrides below, which write the
    /// property collection, the base members and then the plot-area doubles in a fixed order.
    /// </summary>
    [Serializable]
    public class View2D : Base3DModel
    {
        //A class to hold the MetaDraw Handles to the tul outlines.  This is used when
        //highlighting the tubes
        public class TubeImage
        {
            /// <summary>
            /// MetaDraw object handle for one tube outline, used to find that outline again when
            /// highlighting.
            /// </summary>
            public WELRONEX.MetaDraw.ObjHandle Handle;
            /// <summary>
            /// Starts at -1 and stays there until other code assigns a category.
            /// </summary>
            public int Category = -1;

        }

        public string TempFileName;
        public bool Initialized;

        /// <summary>
        /// When set, WriteToFile stores this MultiView's Name in the "MultiView" property and hides
        /// that property; Dispose clears the reference.
        /// </summary>
        public MultiView2D MultiView;
        public WELRONEX.MetaDraw.ObjHandle MDHandle;

        /// <summary>
        /// These typed settings mirror BaseProperties entries. ApplyProperties fills them from the
        /// entries, and SetProperties writes them back, so a change on one side is not seen on the
        /// other until one of those methods runs.
        /// </summary>
        public RowLineChannelEnum RowLineChannelType;
        public bool RowDrawShortLines;
        public bool RowReportUsesRowStartNumber;
        public TubeTextTypeEnum TubeTopTextType;
        public TubeTextTypeEnum TubeBottomTextType;
        public TubeLineTypeEnum TubeTopLineType;
        public TubeLineTypeEnum TubeBottomLineType;
        public bool TubeReportUsesTubeStartNumber;
        public bool TubeDrawNumbersInTubes;
        public RowTextHorzAlignmentEnum RowTextHorzAlignmentType;
        public RowTextVertAlignmentEnum RowTextVertAlignmentType;
        public bool TubeHighlight;
        public bool RowDrawShortLinesRight;
        /// <summary>
        /// Filled from "Highlight Selected Tubes" by ApplyProperties; SetProperties does not write
        /// it back.
        /// </summary>
        internal bool HighlightSelected;

        /// <summary>
        /// Outline handles collected for highlighting; nothing in this class adds to or clears the
        /// list.
        /// </summary>
        public List<TubeImage> TubeImages = new List<TubeImage>();


        //Set default values for 2D Map view properties
        public double plotAreaWidth = 5760;
        /// <summary>
        /// plotAreaWidth (above) is the width handed to MakeMetafileMD when page images are built
        /// and is the numerator of dscale; WriteToFile saves both dimensions and ReadFromFile
        /// restores them.
        /// </summary>
        public double plotAreaHeight = 5760;

        /// <summary>
        /// Saved and read back by WriteToFile/ReadFromFile together with the plot-area size.
        /// </summary>
        public double PlotAreaLeft = 1;
        public double PlotAreaTop = 1;

        /// <summary>
        /// Drawing units per section unit, set by CalculateDScale as plotAreaWidth /
        /// Section.TotalWidth, for example 5760 / 48 = 120; it is also saved and read back as-is.
        /// </summary>
        public double dscale = 1;

        /// <summary>
        /// Backing field for Section. The Legend getter and AddTreeNodes read it directly, and
        /// Dispose sets it to null.
        /// </summary>
        private Section _section = null;

        public double FontScaleWidth = 5760;

        /// <summary>
        /// Seeds the "FontName" property in loadBaseProperties and is replaced from that property
        /// in ApplyProperties.
        /// </summary>
        public Font Font = new Font("Arial", 8f);

        /// <summary>
        /// The position of each text in these lists equals the numeric value of the matching enum.
        /// The code maps enum to text with rowTextType[(int)RowLeftTextType] and text back to enum
        /// with EnumValueFromString, so RowTube = 2 becomes "Row#, Tube#". Reordering either side
        /// breaks that mapping and changes the meaning of saved values.
        /// </summary>
        public string[] rowLineAlignment = { "None", "Channel" };
        public string[] rowTextType = { "None", "Row#", "Row#, Tube#", "Row#, Tube Count", "TubeCount", "U-Tube Row#", "U-Tube Row#, Tube#", "U-Tube Row#, Tube Count" };
        public string[] directionType = { "Horizontal", "Vertical", "Assigned", "By Row Direction" };
        /// <summary>
        /// With these defaults a new view shows "Row#, Tube#" on the left and "TubeCount" on the
        /// right.
        /// </summary>
        public RowTextTypeEnum RowLeftTextType = RowTextTypeEnum.RowTube;
        public RowTextTypeEnum RowRightTextType = RowTextTypeEnum.TubeCount;
        /// <summary>
        /// Seven entries, matching RowLineTypeEnum values 0 to 6; note that LeftRightMiddle = 4
        /// maps to "Left, Middle, Right".
        /// </summary>
        public string[] rowLinetype = { "None", "Left", "Left, Middle", "Left, Right", "Left, Middle, Right", "Right", "Full Grid" };

        /// <summary>
        /// Maps to "Left, Right", entry 3 of rowLinetype.
        /// </summary>
        public RowLineTypeEnum RowLineType = RowLineTypeEnum.LeftRight;

        /// <summary>
        /// Also used by loadBaseProperties as the starting value of "Top Line Length" and "Bottom
        /// Line Length".
        /// </summary>
        public double RowLineLength = 3.0;
        public double RowLineLengthRight = 3.0;
        /// <summary>
        /// Stored in the property "Lines Start at Row#".
        /// </summary>
        public int StartAddingRowNumbersValue = 1;

        public int RowStartNumber = 1;
        public bool RowAddNumberForLastRow = true;
        public bool RowAddNumberForFirstRow = true;
        /// <summary>
        /// Stored as text in "Row Number Interval" and read back as an integer by ApplyProperties.
        /// </summary>
        public int RowNumberInterval = 5;
        /// <summary>
        /// Stored through the color's Name text, both when created and in SetProperties.
        /// </summary>
        public Color RowIntervalColor = Color.Black;

        public Color RowLineColor = Color.Black;
        public string RowLeftTextPrefix = "";
        public string RowLeftTextSuffix = "";
        public string RowRightTextPrefix = "";
        public string RowRightTextSuffix = "";

        /// <summary>
        /// Positions match TubeTextTypeEnum (0 to 2), and positions in the line-type list below
        /// match TubeLineTypeEnum (0 to 4).
        /// </summary>
        public string[] tubeTextType = { "None", "Tube", "Row, Tube" };
        public string[] tubeLineType = { "None", "Top", "Top, Bottom", "Bottom", "Full Grid" };

        public int TubeStartNumber = 1;
        public bool TubeAddNumberForLastTube = true;

        public int TubeNumberInterval = 5;
        public Color TubeIntervalColor = Color.Black;

        public Color TubeLineColor = Color.Black;

        public List<DataRow> MaxDefects = new List<DataRow>();

        /// <summary>
        /// Positions match RowTextHorzAlignmentEnum and RowTextVertAlignmentEnum, in the same way
        /// as the other lists.
        /// </summary>
        public string[] rowTextHorzAlignment = { "On Line", "Past Line" };
        public string[] rowTextVertAlignment = { "Above Line", "Center Line", "Below Line" };

        /// <summary>
        /// Kept in the property spelled "Hightlight Color"; lookups must use that exact key.
        /// </summary>
        public Color HighLightColor = Color.Gray;
        /// <summary>
        /// TubeTopLineLength, TubeBottomLineLength and RowRightLineLength are loaded from "Top Line
        /// Length", "Bottom Line Length" and "Row Line Length Right" in ApplyProperties and written
        /// back in SetProperties.
        /// </summary>
        internal double TubeTopLineLength = 3.0;
        internal double TubeBottomLineLength = 3.0;
        internal double RowRightLineLength = 3.0;
        internal double RowTopLineLength = 3.0;
        /// <summary>
        /// These three colors travel with the line lengths above, in ApplyProperties and
        /// SetProperties.
        /// </summary>
        public Color TubeTopLineColor = Color.Black;
        public Color TubeBottomLineColor = Color.Black;
        public Color RowRightLineColor = Color.Black;
        
        /// <summary>
        /// Text color read directly from the property store, with no typed field behind it.
        /// </summary>
        public Color FontColor
        {
            get
            {
                try
                {
                    // The CustomProperties indexer is used here with the upper-cased name, in the
                    // same way Visible uses "VISIBLE".
                    Color C = BaseProperties.CustomProperties["Text Color".ToUpper()].Color;
                    // A Transparent setting, a missing entry or any other exception all give
                    // Black, so callers never receive Transparent.
                    if (C == System.Drawing.Color.Transparent)
                        return Color.Black;

                    return C;
                }
                catch
                {
                    return Color.Black;
                }
            }
            set
            {
                try
                {
                    // When the entry is missing, the assignment fails and the exception is
                    // discarded, so the value is lost.
                    BaseProperties.CustomProperties["Text Color".ToUpper()].Color = value;
                }
                catch
                {
                }
            }
        }
        

        /// <summary>
        /// Seeds the "Text Color" entry in loadBaseProperties; ApplyProperties reloads it from that
        /// entry.
        /// </summary>
        internal Color RowTextColor = Color.Black;


        /// <summary>
        /// This property and the five like it return only whether a project is open and uses the
        /// AABB numbering format. Their setters discard the value, so the assignments in
        /// ApplyProperties have no effect, and the Yes/No values written to the properties always
        /// reflect the project format.
        /// </summary>
        public bool TubeTopRowNumbersAsLetters
        {
            get { return Globals.Project!=null && Globals.Project.NumberingFormat == TubeProUI.Project.NumberingFormatEnum.AABB; }
            set
            {
            }
        }

        public bool TubeBottomTubeNumbersAsLetters
        {
            get { return Globals.Project!=null && Globals.Project.NumberingFormat == TubeProUI.Project.NumberingFormatEnum.AABB; }
            set
            {
            }
        }

        public bool RowLeftRowNumbersAsLetters
        {
            get { return Globals.Project!=null && Globals.Project.NumberingFormat == TubeProUI.Project.NumberingFormatEnum.AABB; }
            set
            {
            }
        }

        public bool RowLeftTubeNumbersAsLetters
        {
            get { return Globals.Project!=null && Globals.Project.NumberingFormat == TubeProUI.Project.NumberingFormatEnum.AABB; }
            set
            {
            }
        }

        public bool RowRightRowNumbersAsLetters
        {
            get { return Globals.Project!=null && Globals.Project.NumberingFormat == TubeProUI.Project.NumberingFormatEnum.AABB; }
            set
            {
            }
        }

        public bool RowRightTubeNumbersAsLetters
        {
            get { return Globals.Project!=null && Globals.Project.NumberingFormat == TubeProUI.Project.NumberingFormatEnum.AABB; }
            set
            {
            }
        }

        /// <summary>
        /// Creates its Boolean entry on first get or set, so views loaded from files that lack the
        /// entry still work.
        /// </summary>
        public bool HideInProjectBrowser
        {
            get
            {
                if (!BaseProperties.CustomPropertyExists("HideInProjectBrowser"))
                    BaseProperties.AddCustomProperty("HideInProjectBrowser", CustomProperty.PropertyType.Boolean);

                return BaseProperties.CustomProperty("HideInProjectBrowser").BoolValue;
            }
            set
            {
                if (!BaseProperties.CustomPropertyExists("HideInProjectBrowser"))
                    BaseProperties.AddCustomProperty("HideInProjectBrowser", CustomProperty.PropertyType.Boolean);

                BaseProperties.CustomProperty("HideInProjectBrowser").BoolValue = value;
            }
        }

        /// <summary>
        /// Clearing Legend goes through its setter, which writes an empty name to the "Legend"
        /// property before the references are dropped. Any exception, including one from
        /// base.Dispose, is discarded.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                Legend = null;
                MultiView = null;
                _section = null;
                base.Dispose();
            }
            catch
            {
            }
        }


        /// <summary>
        /// Numeric values are positions in rowTextType; the U-prefixed members map to the "U-Tube"
        /// entries 5 to 7.
        /// </summary>
        public enum RowTextTypeEnum
        {
            None = 0,
            Row = 1,
            RowTube = 2,
            RowTubeCount = 3,
            TubeCount = 4,
            URow = 5,
            URowTube = 6,
            URowTubeCount = 7
        }

        /// <summary>
        /// Positions in rowLineAlignment: None = "None", Channel = "Channel".
        /// </summary>
        public enum RowLineChannelEnum
        {
            None = 0,
            Channel = 1
        }

        /// <summary>
        /// Positions in rowLinetype; keep values and list entries in step.
        /// </summary>
        public enum RowLineTypeEnum
        {
            None = 0,
            Left = 1,
            LeftMiddle = 2,
            LeftRight = 3,
            LeftRightMiddle = 4,
            Right = 5,
            FullGrid = 6
        }

        /// <summary>
        /// Positions in tubeTextType.
        /// </summary>
        public enum TubeTextTypeEnum
        {
            None = 0,
            Tube = 1,
            RowTube = 2
        }


        /// <summary>
        /// Positions in tubeLineType.
        /// </summary>
        public enum TubeLineTypeEnum
        {
            None = 0,
            Top = 1,
            TopBottom = 2,
            Bottom = 3,
            FullGrid = 4
        }

        /// <summary>
        /// Positions in rowTextHorzAlignment.
        /// </summary>
        public enum RowTextHorzAlignmentEnum
        {
            OnLine = 0,
            PastLine = 1
        }

        /// <summary>
        /// Positions in rowTextVertAlignment.
        /// </summary>
        public enum RowTextVertAlignmentEnum
        {
            AboveLine = 0,
            CenterLine = 1,
            BelowLine = 2
        }


        /// <summary>
        /// Section must be assigned before loadBaseProperties, because that method reads
        /// Section.Name into "Section Name".
        /// </summary>
        public View2D(Section section)
        {
            Section = section;
            loadBaseProperties();
        }


        /// <summary>
        /// Leaves BaseProperties unpopulated; Clone and ReadFromFile rely on this and fill the
        /// collection afterwards.
        /// </summary>
        public View2D()
        {
            BaseProperties.Owner = this;
        }


        public Section Section
        {
            get { return _section; }
            // Every assignment also makes this view the owner of BaseProperties again.
            set
            {
                _section = value;
                BaseProperties.Owner = this;
            }
        }

        public string ViewName
        {
            // Returns "View Name" when it is neither empty nor null, otherwise "Name". If either
            // lookup throws, the result is null.
            get
            {
                try
                {
                    if ((BaseProperties.CustomProperty("View Name").Value != "") &&
                        (BaseProperties.CustomProperty("View Name").Value != null))
                    {
                        return BaseProperties.CustomProperty("View Name").Value;
                    }
                    else
                    {
                        return BaseProperties.CustomProperty("Name").Value;
                    }
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                BaseProperties.CustomProperty("View Name").Value = value;
            }
        }

        /// <summary>
        /// Only the exact text "Yes" reads as visible; any other stored value reads as false.
        /// </summary>
        public bool Visible
        {
            get { return BaseProperties.CustomProperties["VISIBLE"].Value == "Yes"; }
            set { BaseProperties.CustomProperties["VISIBLE"].Value = value ? "Yes" : "No"; }
        }






        /// <summary>
        /// Set defaults for circular tube sections
        /// </summary>
        public void SetDefaultCircularValues()
        {
            // Above 2000 tubes every row and tube label and line is switched off. Otherwise labels
            // and lines are also off, because entry 0 of each list is "None", and the numbers are
            // drawn inside the tubes instead.
            if (Section.Layout.TubeCount > 2000)
            {
                BaseProperties.CustomProperty("Left Text Type").Value = rowTextType[0];
                BaseProperties.CustomProperty("Right Text Type").Value = rowTextType[0];
                BaseProperties.CustomProperty("Row Line Type").Value = rowLinetype[0];

                BaseProperties.CustomProperty("Top Text Type").Value = tubeTextType[0];
                BaseProperties.CustomProperty("Bottom Text Type").Value = tubeTextType[0];
                BaseProperties.CustomProperty("Top Line Type").Value = tubeLineType[0];
                BaseProperties.CustomProperty("Bottom Line Type").Value = tubeLineType[0];

                BaseProperties.CustomProperty("Lines Start at Row#").IValue = 1;

                BaseProperties.CustomProperty("Add Number for Last Row?").Value = "Yes";
            }
            else
            {
                BaseProperties.CustomProperty("Left Text Type").Value = rowTextType[0];
                BaseProperties.CustomProperty("Right Text Type").Value = rowTextType[0];
                BaseProperties.CustomProperty("Top Text Type").Value = rowTextType[0];
                BaseProperties.CustomProperty("Bottom Text Type").Value = rowTextType[0];
                BaseProperties.CustomProperty("Row Line Type").Value = rowLinetype[0];
                BaseProperties.CustomProperty("Top Line Type").Value = rowLinetype[0];
                BaseProperties.CustomProperty("Bottom Line Type").Value = rowLinetype[0];
                BaseProperties.CustomProperty("Draw Numbers In Tubes?").Value = "Yes";
            }
            // Copies the new entries into the typed fields and marks the report image as stale.
            ApplyProperties();
        }

        /// <summary>
        /// Set defaults for squared tube sections
        /// </summary>
        public void SetDefaultGridValues()
        {
            // Both tube-count branches set row labels to "Row#", tube labels to "Tube", lines on
            // the left/right, top and bottom, and intervals of 5.
            if (Section.Layout.TubeCount > 2000)
            {
                BaseProperties.CustomProperty("Left Text Type").Value = rowTextType[1];
                BaseProperties.CustomProperty("Right Text Type").Value = rowTextType[1];
                BaseProperties.CustomProperty("Top Text Type").Value = tubeTextType[1];
                BaseProperties.CustomProperty("Bottom Text Type").Value = tubeTextType[1];
                BaseProperties.CustomProperty("Row Line Type").Value = "Left, Right";
                BaseProperties.CustomProperty("Top Line Type").Value = "Top";
                BaseProperties.CustomProperty("Bottom Line Type").Value = "Bottom";
                BaseProperties.CustomProperty("Lines Start at Row#").IValue = 1;
                BaseProperties.CustomProperty("Add Number for Last Row?").Value = "Yes";
                BaseProperties.CustomProperty("Add Number for First Row?").Value = "Yes";
                BaseProperties.CustomProperty("Tube Number Interval").Value = "5";
                BaseProperties.CustomProperty("Row Number Interval").Value = "5";
            }
            else
            {
                BaseProperties.CustomProperty("Left Text Type").Value = rowTextType[1];
                BaseProperties.CustomProperty("Right Text Type").Value = rowTextType[1];
                BaseProperties.CustomProperty("Top Text Type").Value = tubeTextType[1];
                BaseProperties.CustomProperty("Bottom Text Type").Value = tubeTextType[1];
                BaseProperties.CustomProperty("Row Line Type").Value = "Left, Right";
                BaseProperties.CustomProperty("Top Line Type").Value = "Top";
                BaseProperties.CustomProperty("Bottom Line Type").Value = "Bottom";
                BaseProperties.CustomProperty("Lines Start at Row#").IValue = 1;
                BaseProperties.CustomProperty("Add Number for Last Row?").Value = "Yes";
                BaseProperties.CustomProperty("Add Number for First Row?").Value = "Yes";
                BaseProperties.CustomProperty("Tube Number Interval").Value = "5";
                BaseProperties.CustomProperty("Row Number Interval").Value = "5";
            }
            // Without this call the drawing fields would keep their old values until the next
            // ApplyProperties.
            ApplyProperties();
        }

        /// <summary>
        /// Set defaults for vertical serpentined tube sections
        /// </summary>
        public void SetDefaultVertHorzValues()
        {
            // Large sections get every label and line switched off. Smaller ones get "Row#, Tube#"
            // on the left, "TubeCount" on the right, row lines on both sides, "Tube" above and
            // below, and tube lines at the top and bottom (tubeLineType entries 1 and 3).
            if (Section.Layout.TubeCount > 2000)
            {
                BaseProperties.CustomProperty("Left Text Type").Value = rowTextType[0];
                BaseProperties.CustomProperty("Right Text Type").Value = rowTextType[0];
                BaseProperties.CustomProperty("Row Line Type").Value = rowLinetype[0];

                BaseProperties.CustomProperty("Top Text Type").Value = tubeTextType[0];
                BaseProperties.CustomProperty("Bottom Text Type").Value = tubeTextType[0];
                BaseProperties.CustomProperty("Top Line Type").Value = tubeLineType[0];
                BaseProperties.CustomProperty("Bottom Line Type").Value = tubeLineType[0];

                BaseProperties.CustomProperty("Lines Start at Row#").IValue = 1;

                BaseProperties.CustomProperty("Add Number for Last Row?").Value = "Yes";
            }
            else
            {
                BaseProperties.CustomProperty("Left Text Type").Value = rowTextType[2];
                BaseProperties.CustomProperty("Right Text Type").Value = rowTextType[4];
                BaseProperties.CustomProperty("Row Line Type").Value = rowLinetype[3];

                BaseProperties.CustomProperty("Top Text Type").Value = tubeTextType[1];
                BaseProperties.CustomProperty("Bottom Text Type").Value = tubeTextType[1];
                BaseProperties.CustomProperty("Top Line Type").Value = tubeLineType[1];
                BaseProperties.CustomProperty("Bottom Line Type").Value = tubeLineType[3];

                BaseProperties.CustomProperty("Lines Start at Row#").IValue = 1;

                BaseProperties.CustomProperty("Add Number for Last Row?").Value = "Yes";
            }
            ApplyProperties();
        }

        


        /// <summary>
        /// Builds the whole property set in display order, with each category entry followed by its
        /// members, and seeds values from the current field defaults. Section must already be set,
        /// because "Section Name" is copied from it. Keys are the first string passed to
        /// AddCustomProperty, and they must match the keys used in ApplyProperties, SetProperties
        /// and ReadFromFile exactly, question marks and spelling included.
        /// </summary>
        private void loadBaseProperties()
        {
            BaseProperties properties = this.BaseProperties;
            properties.Owner = this;
            CustomProperty p;

            CustomProperty C9 = properties.AddCustomProperty("General", CustomProperty.PropertyType.Category);
            C9.Reserved = true;

            CustomProperty C5 = properties.AddCustomProperty("Name", CustomProperty.PropertyType.Text);
            C5.Reserved = true;
            C5.Hidden = true;

            CustomProperty C55 = properties.AddCustomProperty("View Name", CustomProperty.PropertyType.Text);
            C55.Reserved = true;

            CustomProperty C69 = properties.AddCustomProperty("Section Name", CustomProperty.PropertyType.Text);
            C69.Reserved = true;
            C69.Enabled = false;
            // Disabled and hidden, so the user cannot edit it; UpdateValuesFromSection keeps it in
            // step with the section's name.
            C69.Value = Section.Name;
            C69.Hidden = true;


            // Hidden Yes/No entry behind the Visible property.
            CustomProperty C7 = properties.AddCustomProperty("Visible", CustomProperty.PropertyType.YesNo);
            C7.Reserved = true;
            C7.Hidden = true;
            C7.Value = "Yes";


            CustomProperty D3 = properties.AddCustomProperty("Data", CustomProperty.PropertyType.Category);
            D3.Reserved = true;
            D3.Hidden = true;

            CustomProperty ds = properties.AddCustomProperty("Data Source", CustomProperty.PropertyType.List);
            ds.Reserved = true;
            ds.Hidden = true;

            CustomProperty fc = properties.AddCustomProperty("Match Defects/Section Names", CustomProperty.PropertyType.YesNo);
            fc.Reserved = true;
            fc.Value = "No";
            fc.Hidden = true;

            p = properties.AddCustomProperty("Highlight Selected Tubes", CustomProperty.PropertyType.YesNo);
            p.Value = "No";

            p = properties.AddCustomProperty("Inspection Name", CustomProperty.PropertyType.List);

            CustomProperty C10 = this.BaseProperties.AddCustomProperty("Section Column Name", CustomProperty.PropertyType.Text);
            C10.Reserved = true;
            C10.Hidden = true;

            // Holds a legend name that the Legend getter resolves through the project; the
            // starting text is whatever project lookup it matches.
            CustomProperty l = properties.AddCustomProperty("Legend", CustomProperty.PropertyType.List);
            l.Reserved = true;
            l.Value = "Legend on drawing";

            

            // Only "Front" and "Rear" are offered.
            CustomProperty oppe = properties.AddCustomProperty("View Direction", CustomProperty.PropertyType.List);
            oppe.Reserved = true;
            oppe.ListValues = "Front;Rear";
            oppe.Value = "Front";

            CustomProperty C15 = properties.AddCustomProperty("Row Numbering", CustomProperty.PropertyType.Category);
            C15.Reserved = true;

            CustomProperty Q = properties.AddCustomProperty("Row Start Number", CustomProperty.PropertyType.Number);
            Q.Reserved = true;
            Q.Value = RowStartNumber.ToString();

            CustomProperty L33 = properties.AddCustomProperty("Report Uses Row Start Number?", CustomProperty.PropertyType.YesNo);
            L33.Reserved = true;
            L33.Value = RowReportUsesRowStartNumber ? "Yes" : "No";

            // The Caption gives the displayed text, while ApplyProperties and SetProperties look
            // the entry up by the "Hightlight Tubes?" key.
            CustomProperty x7 = properties.AddCustomProperty("Hightlight Tubes?", CustomProperty.PropertyType.YesNo);
            x7.Reserved = true;
            x7.Value = TubeHighlight ? "Yes" : "No";
            x7.Caption = "Highlight Tubes";

            CustomProperty x8 = properties.AddCustomProperty("Hightlight Color", CustomProperty.PropertyType.Color);
            x8.Reserved = true;
            x8.Caption = "Highlight Color";
            x8.Color = HighLightColor;


            CustomProperty x16 = properties.AddCustomProperty("Left Text Type", CustomProperty.PropertyType.List);
            x16.Reserved = true;
            x16.ListValues = SectionUtilities.ArrayToListString(rowTextType);
            // Enum value used as a list position, so the default RowTube shows as "Row#, Tube#".
            x16.Value = rowTextType[(int)RowLeftTextType];
            
            CustomProperty x17 = properties.AddCustomProperty("Right Text Type", CustomProperty.PropertyType.List);
            x17.Reserved = true;
            x17.ListValues = SectionUtilities.ArrayToListString(rowTextType);
            x17.Value = rowTextType[(int)RowRightTextType];

                       
                      
            CustomProperty x23 = properties.AddCustomProperty("Row Line Type", CustomProperty.PropertyType.List);
            x23.Reserved = true;
            x23.ListValues = SectionUtilities.ArrayToListString(rowLinetype);
            x23.Value = rowLinetype[(int)RowLineType];

            CustomProperty x26 = properties.AddCustomProperty("Draw Short Lines", CustomProperty.PropertyType.YesNo);
            x26.Reserved = true;
            x26.Value = RowDrawShortLines ? "Yes" : "No";

            CustomProperty x27 = properties.AddCustomProperty("Draw Short Lines Right", CustomProperty.PropertyType.YesNo);
            x27.Reserved = true;
            x27.Value = RowDrawShortLinesRight ? "Yes" : "No";

            CustomProperty x20 = properties.AddCustomProperty("Row Line Length", CustomProperty.PropertyType.Number);
            x20.Reserved = true;
            x20.Value = RowLineLength.ToString();

            CustomProperty x45 = properties.AddCustomProperty("Column Type", CustomProperty.PropertyType.List);
            x45.ListValues = SectionUtilities.ArrayToListString(rowLineAlignment);
            // With the default RowLineChannelType of None this is "None".
            x45.Value = rowLineAlignment[(int)RowLineChannelType];

            CustomProperty x22 = properties.AddCustomProperty("Lines Start at Row#", CustomProperty.PropertyType.Number);
            x22.Reserved = true;
            x22.IValue = StartAddingRowNumbersValue;

            // Lookups elsewhere use the first string, "Row Line Color"; the second string is the
            // text shown for it.
            CustomProperty x21 = properties.AddCustomProperty("Row Line Color", "Row Line Color - Full Grid", CustomProperty.PropertyType.Color);
            x21.Reserved = true;
            x21.Color = Color.Black;

            CustomProperty x24 = properties.AddCustomProperty("Add Number for Last Row?", "Add Line for Last Row?", CustomProperty.PropertyType.YesNo);
            x24.Reserved = true;
            x24.Value = RowAddNumberForLastRow ? "Yes" : "No";

            CustomProperty s = properties.AddCustomProperty("Add Number for First Row?", "Add Line for First Row?", CustomProperty.PropertyType.YesNo);
            s.Reserved = true;
            s.Value = RowAddNumberForFirstRow ? "Yes" : "No";


            CustomProperty Y23 = properties.AddCustomProperty("Row Number Interval", CustomProperty.PropertyType.Number);
            Y23.Reserved = true;
            Y23.Value = RowNumberInterval.ToString();

            CustomProperty Y24 = properties.AddCustomProperty("Row Interval Color", CustomProperty.PropertyType.Color);
            Y24.Reserved = true;
            // Color entries seeded here store the color Name as Value, while others in this method
            // assign Color directly.
            Y24.Value = RowIntervalColor.Name;

            CustomProperty x25 = properties.AddCustomProperty("Left Row Numbers as Letters?", CustomProperty.PropertyType.YesNo);
            x25.Reserved = true;
            // Seeded from the project numbering format through the read-only letter properties
            // above.
            x25.Value = RowLeftRowNumbersAsLetters ? "Yes" : "No";

            CustomProperty x30 = properties.AddCustomProperty("Left Tube Numbers as Letters?", CustomProperty.PropertyType.YesNo);
            x30.Reserved = true;
            x30.Value = RowLeftTubeNumbersAsLetters ? "Yes" : "No";

            CustomProperty x32 = properties.AddCustomProperty("Right Row Numbers as Letters?", CustomProperty.PropertyType.YesNo);
            x32.Reserved = true;
            x32.Value = RowRightRowNumbersAsLetters ? "Yes" : "No";

            CustomProperty x31 = properties.AddCustomProperty("Right Tube Numbers as Letters?", CustomProperty.PropertyType.YesNo);
            x31.Reserved = true;
            x31.Value = RowRightTubeNumbersAsLetters ? "Yes" : "No";

            CustomProperty x33 = properties.AddCustomProperty("Left Text Prefix", CustomProperty.PropertyType.Text);
            x33.Reserved = true;
            x33.Value = RowLeftTextPrefix;
            CustomProperty x34 = properties.AddCustomProperty("Left Text Suffix", CustomProperty.PropertyType.Text);
            x34.Reserved = true;
            x34.Value = RowLeftTextSuffix;
            CustomProperty x35 = properties.AddCustomProperty("Right Text Prefix", CustomProperty.PropertyType.Text);
            x35.Reserved = true;
            x35.Value = RowRightTextPrefix;
            CustomProperty x36 = properties.AddCustomProperty("Right Text Suffix", CustomProperty.PropertyType.Text);
            x36.Reserved = true;
            x36.Value = RowRightTextSuffix;

            CustomProperty C17 = properties.AddCustomProperty("Tube Numbering", CustomProperty.PropertyType.Category);
            C17.Reserved = true;


            CustomProperty Y12 = properties.AddCustomProperty("Tube Start Number", CustomProperty.PropertyType.Number);
            Y12.Reserved = true;
            Y12.Value = TubeStartNumber.ToString();

            CustomProperty Y34 = properties.AddCustomProperty("Report Uses Tube Start Number?", CustomProperty.PropertyType.YesNo);
            Y34.Reserved = true;
            Y34.Value = TubeReportUsesTubeStartNumber ? "Yes" : "No";
            
            CustomProperty Z2 = properties.AddCustomProperty("Top Text Type", CustomProperty.PropertyType.List);
            Z2.Reserved = true;
            Z2.ListValues = SectionUtilities.ArrayToListString(tubeTextType);
            Z2.Value = tubeTextType[(int)TubeTopTextType];

            CustomProperty Z3 = properties.AddCustomProperty("Bottom Text Type", CustomProperty.PropertyType.List);
            Z3.Reserved = true;
            Z3.ListValues = SectionUtilities.ArrayToListString(tubeTextType);
            Z3.Value = tubeTextType[(int)TubeBottomTextType];

            CustomProperty Z4 = properties.AddCustomProperty("Top Line Type", CustomProperty.PropertyType.List);
            Z4.Reserved = true;
            // Offers only "None;Top", but the value is still taken from the full tubeLineType list
            // by enum position, which gives "None" for the default.
            Z4.ListValues = "None;Top";
            SectionUtilities.ArrayToListString(tubeLineType);
            Z4.Value = tubeLineType[(int)TubeTopLineType];

            CustomProperty Z6 = properties.AddCustomProperty("Bottom Line Type", CustomProperty.PropertyType.List);
            Z6.Reserved = true;
            // Offers only "None;Bottom", in the same way as Top Line Type.
            Z6.ListValues = "None;Bottom";
            SectionUtilities.ArrayToListString(tubeLineType);
            Z6.Value = tubeLineType[(int)TubeBottomLineType];

            CustomProperty Z7 = properties.AddCustomProperty("Add Number For Last Tube?", CustomProperty.PropertyType.YesNo);
            Z7.Reserved = true;
            Z7.Value = TubeAddNumberForLastTube ? "Yes" : "No";

            CustomProperty Z8 = properties.AddCustomProperty("Draw Numbers In Tubes?", CustomProperty.PropertyType.YesNo);
            Z8.Reserved = true;
            Z8.Value = TubeDrawNumbersInTubes ? "Yes" : "No";

            CustomProperty Z12 = properties.AddCustomProperty("Tube Number Interval", CustomProperty.PropertyType.Number);
            Z12.Reserved = true;
            Z12.Value = TubeNumberInterval.ToString();

            CustomProperty Z13 = properties.AddCustomProperty("Tube Interval Color", CustomProperty.PropertyType.Color);
            Z13.Reserved = true;
            Z13.Value = TubeIntervalColor.Name;

            CustomProperty Z14 = properties.AddCustomProperty("Top Tube Numbers as Letters?", CustomProperty.PropertyType.YesNo);
            Z14.Reserved = true;
            Z14.Value = TubeTopRowNumbersAsLetters ? "Yes" : "No";

            CustomProperty Z15 = properties.AddCustomProperty("Bottom Tube Numbers as Letters?", CustomProperty.PropertyType.YesNo);
            Z15.Reserved = true;
            Z15.Value = TubeBottomTubeNumbersAsLetters ? "Yes" : "No";




            CustomProperty C21 = properties.AddCustomProperty("Text", CustomProperty.PropertyType.Category);
            C21.Reserved = true;

            // This local is named Font and hides the field, so the field has to be reached as
            // this.Font.
            CustomProperty Font = properties.AddCustomProperty("FontName", "Font", CustomProperty.PropertyType.Font);
            Font.Reserved = true;
            Font.Font = this.Font;

            CustomProperty textColor = this.BaseProperties.AddCustomProperty("Text Color", CustomProperty.PropertyType.Color);
            textColor.Reserved = true;
            // Seeded from RowTextColor, which ApplyProperties later reloads from this entry.
            textColor.Color = RowTextColor;

            // Hidden flag that starts at "No"; ReadFromFile adds it to files that lack it.
            CustomProperty v = properties.AddCustomProperty("VisibleIn3D", CustomProperty.PropertyType.YesNo);
            v.Reserved = true;
            v.Hidden = true;
            v.Value = "No";

            CustomProperty x43 = properties.AddCustomProperty("Horiz. Alignment - Row", CustomProperty.PropertyType.List);
            x43.Reserved = true;
            x43.ListValues = SectionUtilities.ArrayToListString(rowTextHorzAlignment);
            x43.Value = rowTextHorzAlignment[(int)RowTextHorzAlignmentType];

            CustomProperty x44 = properties.AddCustomProperty("Vert. Alignment - Row", CustomProperty.PropertyType.List);
            x44.Reserved = true;
            x44.ListValues = SectionUtilities.ArrayToListString(rowTextVertAlignment);
            x44.Value = rowTextVertAlignment[(int)RowTextVertAlignmentType];

            // Both tube line lengths start from RowLineLength (3.0 by default), not from
            // TubeTopLineLength or TubeBottomLineLength.
            properties.AddCustomProperty("Top Line Length", CustomProperty.PropertyType.Number).Value = RowLineLength.ToString();
            properties.AddCustomProperty("Top Line Color", CustomProperty.PropertyType.Color).Color = Color.Black;

            properties.AddCustomProperty("Bottom Line Length", CustomProperty.PropertyType.Number).Value = RowLineLength.ToString();
            properties.AddCustomProperty("Bottom Line Color", CustomProperty.PropertyType.Color).Color = Color.Black;

            // Seeded from RowRightLineLength; ApplyProperties reads it back into the same field.
            properties.AddCustomProperty("Row Line Length Right", CustomProperty.PropertyType.Number).Value = RowRightLineLength.ToString();
            properties.AddCustomProperty("Row Line Color Right", CustomProperty.PropertyType.Color).Color = Color.Black;

            // Hidden binary entry that holds the byte layout written by
            // writeCurrentSelectionStatus; UpdateSelectionList fills it and
            // LoadInspectionSelectionList reads it.
            CustomProperty t = properties.AddCustomProperty("Tube Selection List", CustomProperty.PropertyType.BinaryData);
            t.Visible = false;
            t.Hidden = true;
        }



        /// <summary>
        /// Initialize the properties for the merge from the current row and tube settings.
        /// </summary>
        public void InitMultiSectionProperties()
        {
            // Writes only the seven label and line list entries from the typed fields, without
            // touching list choices or calling ApplyProperties.
            BaseProperties.CustomProperty("Right Text Type").Value = rowTextType[(int)RowRightTextType];
            BaseProperties.CustomProperty("Row Line Type").Value = rowLinetype[(int)RowLineType];
            BaseProperties.CustomProperty("Left Text Type").Value = rowTextType[(int)RowLeftTextType];
            BaseProperties.CustomProperty("Top Text Type").Value = tubeTextType[(int)TubeTopTextType];
            BaseProperties.CustomProperty("Bottom Text Type").Value = tubeTextType[(int)TubeBottomTextType];
            BaseProperties.CustomProperty("Top Line Type").Value = tubeLineType[(int)TubeTopLineType];
            BaseProperties.CustomProperty("Bottom Line Type").Value = tubeLineType[(int)TubeBottomLineType];
        }

        /// <summary>
        /// put the current highlight status into the properties
        /// </summary>
        public void UpdateSelectionList()
        {
            try
            {
                // Any failure, such as a null Section, is discarded, and the stored list keeps its
                // previous bytes.
                BaseProperties.CustomProperty("Tube Selection List").BinaryData = writeCurrentSelectionStatus();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Update the property to reflect the Inspection to be printed
        /// </summary>
        public void LoadInspectionSelectionList()
        {
            // The live selection is saved before the stored list overwrites it, so
            // RestoreCurrentSelectionList can bring it back later; call the two methods as a pair.
            currentSelectionList = writeCurrentSelectionStatus();
            CustomProperty cp = BaseProperties.CustomProperty("Tube Selection List");
            // If nothing has been stored yet, the live selection stays as it is.
            if (cp.BinaryData != null)
                readSelectionList(cp.BinaryData);
        }

        /// <summary>
        /// Restore the Current Selection List to the saved version
        /// </summary>
        public void RestoreCurrentSelectionList()
        {
            // Does nothing until LoadInspectionSelectionList has saved a snapshot at least once.
            if (currentSelectionList != null)
                readSelectionList(currentSelectionList);
        }

        /// <summary>
        /// Makes two passes over Section.GetAllTubes, the first to count and the second to write,
        /// because the count must come first in the output. The layout is the count followed by one
        /// RowIndex, TubeIndex pair per selected tube, in enumeration order; readSelectionList
        /// reads each value back as Int32, so both sides must keep this layout.
        /// </summary>
        private byte[] writeCurrentSelectionStatus()
        {
            
            //find out how many tubes are selected
            int selectedCount = 0;
            foreach (Tube t in Section.GetAllTubes())
                if (t.Selected)
                    selectedCount++;

            MemoryStream m = new MemoryStream();

            using (BinaryWriter stream = new BinaryWriter(m))
            {
                // For two selected tubes, at row 1 tube 3 and row 2 tube 5, the stream holds 2,
                // then 1, 3, then 2, 5.
                stream.Write(selectedCount);

                foreach (Tube t in Section.GetAllTubes())
                    if (t.Selected)
                    {
                        stream.Write(t.RowIndex);
                        stream.Write(t.TubeIndex);
                    }
            }

            // ToArray still returns the buffer after the writer has disposed the MemoryStream.
            return m.ToArray();
        }

        /// <summary>
        /// Snapshot of the live selection taken by LoadInspectionSelectionList; it is null until
        /// then.
        /// </summary>
        private byte[] currentSelectionList = null;

        /// <summary>
        /// Every tube is deselected first, so the result is exactly the stored set. Indices are
        /// 1-based, so a stored pair (2, 5) selects Section.Rows[1].Tubes[4]. An index out of range
        /// or data that ends early throws, and the catch leaves the tubes read before that point
        /// selected and all others cleared.
        /// </summary>
        private void readSelectionList(byte[] data)
        {
            try
            {
                if (data != null)
                {
                    //deselect the tubes
                    foreach (Tube t in Section.GetAllTubes())
                        t.Selected = false;


                    //create a new memory stream, which we now have to do because we lazy loaded
                    MemoryStream ms = new MemoryStream();

                    //set the previously loaded data on the memory stream
                    ms.Write(data, 0, data.Length);
                    //set the position so we're reading from the beginning.  If we don't set this, we'll get the error
                    //Unable to read beyond the end of the stream
                    ms.Position = 0;

                    using (BinaryReader reader = new System.IO.BinaryReader(ms))
                    {
                        // Count of pairs that follow, as written first by
                        // writeCurrentSelectionStatus.
                        int count = reader.ReadInt32();

                        for (int i = 0; i < count; i++)
                        {
                            int rowIndex = reader.ReadInt32();
                            int tubeIndex = reader.ReadInt32();

                            // Subtracts one because the stored RowIndex and TubeIndex count from 1
                            // while the Rows and Tubes collections count from 0.
                            Section.Rows[rowIndex-1].Tubes[tubeIndex-1].Selected = true;
                        }
                    }

                    ms.Close();
                }
            }
            catch
            {
            }
        }



        /// <summary>
        /// Copies the section's current name into "Section Name" and marks the image stale only
        /// when the name differs, so repeated calls do not force regeneration.
        /// </summary>
        public void UpdateValuesFromSection()
        {
            CustomProperty prop = BaseProperties.CustomProperty("Section Name");

            if (prop.Value != Section.Name)
            {
                prop.Value = Section.Name;
                ReportImageUpToDate = false;
            }
        }

        /// <summary>
        /// Returns a view with a cloned property collection only: Section stays null, and the typed
        /// fields keep their class defaults until Section is set and ApplyProperties runs. Any
        /// exception gives null.
        /// </summary>
        public View2D Clone()
        {
            try
            {
                View2D C = new View2D();
                C.BaseProperties = BaseProperties.Clone();
                return C;
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// Reads each entry by key into its typed field, turning list text into an enum position
        /// with EnumValueFromString and Yes/No text into a bool through an exact "Yes" match. It
        /// ends by marking the report image stale, so the next GeneratePageImages or Render3D call
        /// rebuilds it.
        /// </summary>
        public void ApplyProperties()
        {
            CustomProperty p;
            BaseProperties properties = this.BaseProperties;

            p = properties.CustomProperty("FontName");
            this.Font = p.Font;


            p = properties.CustomProperty("Highlight Selected Tubes");
            HighlightSelected = (p.Value == "Yes");


            p = properties.CustomProperty("Left Text Type");
            // For example "Row#, Tube Count" is entry 3 of rowTextType and becomes RowTubeCount.
            RowLeftTextType = (RowTextTypeEnum)SectionUtilities.EnumValueFromString(p.Value, rowTextType);
            p = properties.CustomProperty("Right Text Type");
            RowRightTextType = (RowTextTypeEnum)SectionUtilities.EnumValueFromString(p.Value, rowTextType);
            p = properties.CustomProperty("Draw Short Lines");
            RowDrawShortLines = (p.Value == "Yes");
            p = properties.CustomProperty("Draw Short Lines Right");
            RowDrawShortLinesRight = (p.Value == "Yes");
            p = properties.CustomProperty("Row Line Type");
            RowLineType = (RowLineTypeEnum)SectionUtilities.EnumValueFromString(p.Value, rowLinetype);

            // DValue and IValue return the entry's value parsed as a double or an integer.
            RowLineLength = properties.CustomProperty("Row Line Length").DValue;

            RowStartNumber = properties.CustomProperty("Row Start Number").IValue;
            p = properties.CustomProperty("Report Uses Row Start Number?");
            RowReportUsesRowStartNumber = (p.Value == "Yes");

            p = properties.CustomProperty("Add Number for Last Row?");
            RowAddNumberForLastRow = (p.Value == "Yes");

            RowNumberInterval = properties.CustomProperty("Row Number Interval").IValue;
            p = properties.CustomProperty("Row Interval Color");
            RowIntervalColor = p.Color;

            p = properties.CustomProperty("Column Type");
            RowLineChannelType = (RowLineChannelEnum)SectionUtilities.EnumValueFromString(p.Value, rowLineAlignment);

            p = properties.CustomProperty("Left Row Numbers as Letters?");
            // These four assignments reach empty setters; the values actually used come from the
            // project numbering format.
            RowLeftRowNumbersAsLetters = (p.Value == "Yes");
            p = properties.CustomProperty("Left Tube Numbers as Letters?");
            RowLeftTubeNumbersAsLetters = (p.Value == "Yes");
            p = properties.CustomProperty("Right Row Numbers as Letters?");
            RowRightRowNumbersAsLetters = (p.Value == "Yes");
            p = properties.CustomProperty("Right Tube Numbers as Letters?");
            RowRightTubeNumbersAsLetters = (p.Value == "Yes");
            p = properties.CustomProperty("Left Text Prefix");
            RowLeftTextPrefix = p.Value;
            p = properties.CustomProperty("Left Text Suffix");
            RowLeftTextSuffix = p.Value;
            p = properties.CustomProperty("Right Text Prefix");
            RowRightTextPrefix = p.Value;
            p = properties.CustomProperty("Right Text Suffix");
            RowRightTextSuffix = p.Value;

            p = properties.CustomProperty("Top Text Type");
            TubeTopTextType = (TubeTextTypeEnum)SectionUtilities.EnumValueFromString(p.Value, tubeTextType);

            p = properties.CustomProperty("Bottom Text Type");
            TubeBottomTextType = (TubeTextTypeEnum)SectionUtilities.EnumValueFromString(p.Value, tubeTextType);
            p = properties.CustomProperty("Top Line Type");
            TubeTopLineType = (TubeLineTypeEnum)SectionUtilities.EnumValueFromString(p.Value, tubeLineType);
            p = properties.CustomProperty("Bottom Line Type");
            TubeBottomLineType = (TubeLineTypeEnum)SectionUtilities.EnumValueFromString(p.Value, tubeLineType);

            TubeStartNumber = properties.CustomProperty("Tube Start Number").IValue;
            p = properties.CustomProperty("Report Uses Tube Start Number?");
            TubeReportUsesTubeStartNumber = (p.Value == "Yes");

            p = properties.CustomProperty("Add Number For Last Tube?");
            TubeAddNumberForLastTube = (p.Value == "Yes");
            // The first-row flag is read here, among the tube settings, even though it belongs to
            // row numbering.
            p = properties.CustomProperty("Add Number for First Row?");
            RowAddNumberForFirstRow = (p.Value == "Yes");
            p = properties.CustomProperty("Draw Numbers In Tubes?");
            TubeDrawNumbersInTubes = (p.Value == "Yes");

            TubeNumberInterval = properties.CustomProperty("Tube Number Interval").IValue;
            p = properties.CustomProperty("Tube Interval Color");
            TubeIntervalColor = p.Color;


            p = properties.CustomProperty("Top Tube Numbers as Letters?");
            TubeTopRowNumbersAsLetters = (p.Value == "Yes");

            p = properties.CustomProperty("Bottom Tube Numbers as Letters?");
            TubeBottomTubeNumbersAsLetters = (p.Value == "Yes");


            // FontName is read a second time; both reads give the same font.
            Font = properties.CustomProperty("FontName").Font;
            StartAddingRowNumbersValue = properties.CustomProperty("Lines Start at Row#").IValue;
            RowLineColor = properties.CustomProperty("Row Line Color").Color;
            RowTextColor = properties.CustomProperty("Text Color").Color;



            p = properties.CustomProperty("Horiz. Alignment - Row");
            RowTextHorzAlignmentType = (RowTextHorzAlignmentEnum)SectionUtilities.EnumValueFromString(p.Value, rowTextHorzAlignment);
            p = properties.CustomProperty("Vert. Alignment - Row");
            RowTextVertAlignmentType = (RowTextVertAlignmentEnum)SectionUtilities.EnumValueFromString(p.Value, rowTextVertAlignment);

            TubeHighlight = properties.CustomProperty("Hightlight Tubes?").Value == "Yes";
            HighLightColor = properties.CustomProperty("Hightlight Color").Color;

            TubeTopLineLength = properties.CustomProperty("Top Line Length").DValue;
            TubeTopLineColor = properties.CustomProperty("Top Line Color").Color;
            TubeBottomLineLength = properties.CustomProperty("Bottom Line Length").DValue;
            TubeBottomLineColor = properties.CustomProperty("Bottom Line Color").Color;
            RowRightLineLength = properties.CustomProperty("Row Line Length Right").DValue;
            RowRightLineColor = properties.CustomProperty("Row Line Color Right").Color;

            // Any settings change invalidates the cached page images and 3D entities.
            ReportImageUpToDate = false;
        }

        /// <summary>
        /// Mirror of ApplyProperties: it pushes the typed fields back into their entries and
        /// reapplies the full option lists for the list entries, so those lists match the arrays
        /// again.
        /// </summary>
        public void SetProperties()
        {
            BaseProperties properties = this.BaseProperties;

            properties.CustomProperty("Row Start Number").Value = RowStartNumber.ToString();
            properties.CustomProperty("Report Uses Row Start Number?").Value = RowReportUsesRowStartNumber ? "Yes" : "No";

            CustomProperty x3 = properties.CustomProperty("Left Text Type");
            x3.ListValues = SectionUtilities.ArrayToListString(rowTextType);
            x3.Value = rowTextType[(int)RowLeftTextType];

            CustomProperty x4 = properties.CustomProperty("Right Text Type");
            x4.ListValues = SectionUtilities.ArrayToListString(rowTextType);
            x4.Value = rowTextType[(int)RowRightTextType];

            CustomProperty x9 = properties.CustomProperty("Row Line Type");
            x9.ListValues = SectionUtilities.ArrayToListString(rowLinetype);
            x9.Value = rowLinetype[(int)RowLineType];

            properties.CustomProperty("Draw Short Lines").Value = RowDrawShortLines ? "Yes" : "No";
            properties.CustomProperty("Row Line Length").Value = RowLineLength.ToString();
            properties.CustomProperty("Lines Start at Row#").IValue = StartAddingRowNumbersValue;
            // Sets "Row Line Color" to black rather than copying RowLineColor.
            properties.CustomProperty("Row Line Color").Color = Color.Black;


            properties.CustomProperty("Add Number for Last Row?").Value = RowAddNumberForLastRow ? "Yes" : "No";
            properties.CustomProperty("Add Number for First Row?").Value = RowAddNumberForFirstRow ? "Yes" : "No";


            properties.CustomProperty("Row Number Interval").Value = RowNumberInterval.ToString();
            // Intervals go back as text and interval colors as their Name, matching how
            // loadBaseProperties seeded them.
            properties.CustomProperty("Row Interval Color").Value = RowIntervalColor.Name;

            properties.CustomProperty("Left Row Numbers as Letters?").Value = RowLeftRowNumbersAsLetters ? "Yes" : "No";
            properties.CustomProperty("Left Tube Numbers as Letters?").Value = RowLeftTubeNumbersAsLetters ? "Yes" : "No";
            properties.CustomProperty("Right Row Numbers as Letters?").Value = RowRightRowNumbersAsLetters ? "Yes" : "No";
            properties.CustomProperty("Right Row Numbers as Letters?").Value = RowRightTubeNumbersAsLetters ? "Yes" : "No";
            properties.CustomProperty("Left Text Prefix").Value = RowLeftTextPrefix;
            properties.CustomProperty("Left Text Suffix").Value = RowLeftTextSuffix;
            properties.CustomProperty("Right Text Prefix").Value = RowRightTextPrefix;
            properties.CustomProperty("Right Text Suffix").Value = RowRightTextSuffix;
            
            CustomProperty Z1 = properties.CustomProperty("Tube Numbering");

            properties.CustomProperty("Tube Start Number").Value = TubeStartNumber.ToString();

            properties.CustomProperty("Report Uses Tube Start Number?").Value = TubeReportUsesTubeStartNumber ? "Yes" : "No";
            
            CustomProperty Z2 = properties.CustomProperty("Top Text Type");
            Z2.ListValues = SectionUtilities.ArrayToListString(tubeTextType);
            Z2.Value = tubeTextType[(int)TubeTopTextType];

            CustomProperty Z3 = properties.CustomProperty("Bottom Text Type");
            Z3.ListValues = SectionUtilities.ArrayToListString(tubeTextType);
            Z3.Value = tubeTextType[(int)TubeBottomTextType];

            CustomProperty Z4 = properties.CustomProperty("Top Line Type");
            // As in loadBaseProperties, the top and bottom line lists are narrowed to "None;Top"
            // and "None;Bottom", while the values come from the full tubeLineType list.
            Z4.ListValues = "None;Top";
            SectionUtilities.ArrayToListString(tubeLineType);
            Z4.Value = tubeLineType[(int)TubeTopLineType];

            CustomProperty Z6 = properties.CustomProperty("Bottom Line Type");
            Z6.ListValues = "None;Bottom";
            SectionUtilities.ArrayToListString(tubeLineType);
            Z6.Value = tubeLineType[(int)TubeBottomLineType];

            properties.CustomProperty("Add Number For Last Tube?").Value = TubeAddNumberForLastTube ? "Yes" : "No";
            properties.CustomProperty("Draw Numbers In Tubes?").Value = TubeDrawNumbersInTubes ? "Yes" : "No";
            properties.CustomProperty("Tube Number Interval").Value = TubeNumberInterval.ToString();
            properties.CustomProperty("Tube Interval Color").Value = TubeIntervalColor.Name;

            properties.CustomProperty("Top Tube Numbers as Letters?").Value = TubeTopRowNumbersAsLetters ? "Yes" : "No";
            properties.CustomProperty("Bottom Tube Numbers as Letters?").Value = TubeBottomTubeNumbersAsLetters ? "Yes" : "No";


            CustomProperty highlightTubes = properties.CustomProperty("Hightlight Tubes?");
            highlightTubes.Value = TubeHighlight ? "Yes" : "No";


            CustomProperty highlightColor = properties.CustomProperty("Hightlight Color");
            highlightColor.Color = HighLightColor;


            // DValue writes the doubles directly instead of going through text, as the earlier Row
            // Line Length does.
            properties.CustomProperty("Top Line Length").DValue = TubeTopLineLength;
            properties.CustomProperty("Top Line Color").Color = TubeTopLineColor;
            properties.CustomProperty("Bottom Line Length").DValue = TubeBottomLineLength;
            properties.CustomProperty("Bottom Line Color").Color = TubeBottomLineColor;
            properties.CustomProperty("Row Line Length Right").DValue = RowRightLineLength;
            properties.CustomProperty("Row Line Color Right").Color = RowRightLineColor;
        }

        /// <summary>
        /// Made this new function since the old one still renders a separate Image for the Legend, and in the case of
        /// deleting a Legend, we needed a new way to put the Legend onto the Main View.
        /// </summary>
        /// <param name="img"></param>
        public void SetPageImage(Image img)
        {
            // Replaces whatever pages exist with one image as page 1, so a view always has at most
            // one page image after this call.
            DisposePageImages();
            const int page = 1;
            
            PageImages.Add(new PageImage(page, this, img));
        }

        public override void GeneratePageImages(bool skipGraphics = false)
        {
            try
            {
                // Rebuilds only when the image is stale or no page has been made yet. This view's
                // own Legend is recalculated first if it is out of date, because MakeMetafileMD
                // draws with it.
                if (!ReportImageUpToDate || PageImages.Count == 0)
                {
                    if ((Legend != null) && (!Legend.ReportImageUpToDate))
                        Legend.Calculate();
                    
                    SetPageImage(new MetaFileExport().MakeMetafileMD(this, Legend, plotAreaWidth, false));
                    
                    // Order matters: the ReportImageUpToDate setter clears ReportImageWasUpdated,
                    // so the flag has to be set true after it. Any exception during rendering is
                    // discarded, and the old state stays in place.
                    ReportImageUpToDate = true;
                    ReportImageWasUpdated = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// this version of GeneratePageImages takes a legend so tin this case the GeneratePageImages knows which legend to
        /// use.  For some bizarre reason pr4oblem use to come up because we never actually applied the specified legend
        /// even though we passed it into this version.  Anyway, this function was made to be called from views/reports
        /// that specify a legend
        /// </summary>
        /// <param name="legend"></param>
        public void GeneratePageImages(Legend legend)
        {
            try
            {                
                // Uses the same staleness test as the parameterless overload. It recalculates this
                // view's own Legend for the section and inspection named in the properties, but
                // draws with the legend passed in.
                if (!ReportImageUpToDate || PageImages.Count == 0)
                {
                    if (Legend != null)
                    {
                        Legend.Calculate(BaseProperties.CustomProperty("Section Name").Value, BaseProperties.CustomProperty("Inspection Name").Value);
                    }

                    SetPageImage(new MetaFileExport().MakeMetafileMD(this, legend, plotAreaWidth, false));
                    
                    ReportImageUpToDate = true;
                    ReportImageWasUpdated = true;
                }
            }
            catch
            {
            }
        }

        public void ForceGeneratePageImages(Legend legend)
        {
            try
            {
                // Skips the staleness test and always renders with the given legend; the flag
                // order follows the same rule as GeneratePageImages.
                SetPageImage(new MetaFileExport().MakeMetafileMD(this, legend, plotAreaWidth, false));
                
                ReportImageUpToDate = true;
                ReportImageWasUpdated = true;
            }
            catch
            {
            }
        }



        public override bool ReportImageUpToDate
        {
            get
            {
                // The stored flag is overridden to false while the section's layout geometry or
                // data source reports a change, so an outside edit invalidates the image without
                // anyone clearing the flag. This getter throws if Section is null.
                bool returnVal = _ReportImageUpToDate;

                if (Section.Layout.GeometryChanged || Section.DataSource.DataChanged)
                    returnVal = false;

                return returnVal;
            }
            set
            {
                _ReportImageUpToDate = value;
                // Every assignment, true or false, resets ReportImageWasUpdated to false.
                ReportImageWasUpdated = false;
            }
        }

        private bool _ReportImageUpToDate;

        public void CalculateDScale()
        {
            double ts = Section.TubeOD;
            double rs = RowLineLength;

            // Only dscale is assigned. If TotalWidth is 0, the double division gives infinity
            // rather than throwing.
            dscale = plotAreaWidth / Section.TotalWidth;
        }


        public override void WriteToFile(BinaryWriter file)
        {
            // Assumes a "MultiView" entry already exists in the collection whenever MultiView is
            // set.
            if (MultiView != null)
            {
                BaseProperties.CustomProperty("MultiView").Value = MultiView.Name;
                BaseProperties.CustomProperty("MultiView").Visible = false;
            }

            // Write order must match ReadFromFile: properties, base members, then seven doubles
            // from plotAreaWidth through dscale.
            BaseProperties.WriteToFile(file, false, false);

            WriteBaseMembers(file);

            file.Write(plotAreaWidth);
            file.Write(plotAreaHeight);
            file.Write(PlotAreaLeft);
            file.Write(PlotAreaTop);
            file.Write(PlotTubeCompX);
            file.Write(PlotTubeCompY);
            file.Write(dscale);
        }


        /// <summary>
        /// The two compensation values are saved with the plot area; the two displacement fields
        /// below are not written to the file.
        /// </summary>
        public double PlotTubeCompX = 0;
        public double PlotTubeCompY = 0;

        public double PlotDisplacementTop = 0;
        public double PlotDisplacementLeft = 0;




        /// <summary>
        /// Loads the saved properties, then adds entries that older files lack. Each added entry is
        /// placed right after a related one by taking that entry's Index plus one and calling
        /// ReindexProperties. After the base members it reads the seven doubles in WriteToFile
        /// order and ends with ApplyProperties (below), which refreshes the typed fields from the
        /// loaded and upgraded entries.
        /// </summary>
        public override void ReadFromFile(BinaryReader file)
        {
            BaseProperties.ReadFromFile(file);

            // Always replaces the saved option list with the current rowLinetype entries.
            BaseProperties.CustomProperty("Row Line Type").ListValues = SectionUtilities.ArrayToListString(rowLinetype);

            int Index;

            CustomProperty OldFont = null;
            // An older "Font" entry is kept but hidden; current code uses "FontName" instead.
            if (BaseProperties.CustomPropertyExists("Font"))
            {
                OldFont = BaseProperties.CustomProperty("Font");
                OldFont.Visible = false;
            }


            if (!BaseProperties.CustomPropertyExists("Tube Selection List"))
            {
                CustomProperty cp7 = BaseProperties.AddCustomProperty("Tube Selection List", CustomProperty.PropertyType.BinaryData);
                cp7.Visible = false;
                cp7.Hidden = true;
            }

            if (!BaseProperties.CustomPropertyExists("Highlight Selected Tubes"))
            {
                CustomProperty p = BaseProperties.AddCustomProperty("Highlight Selected Tubes", CustomProperty.PropertyType.YesNo);
                p.Value = "No";
                // Puts the new entry right after "Font", so this step needs a "Font" entry to
                // exist.
                Index = BaseProperties.CustomProperty("Font").Index;
                p.Index = Index + 1;
                BaseProperties.ReindexProperties(p, false);
            }


            if (BaseProperties.CustomPropertyExists("Line Type"))
            {
                BaseProperties.CustomProperty("Line Type").Visible = false;
            }
            if (!BaseProperties.CustomPropertyExists("Row Line Color"))
            {
                CustomProperty color = BaseProperties.AddCustomProperty("Row Line Color", "Row Line Color - Full Grid", CustomProperty.PropertyType.Color);
                color.Color = Color.Black;
                Index = BaseProperties.CustomProperty("Row Line Length").Index;
                color.Index = Index + 1;
                BaseProperties.ReindexProperties(color, false);
            }
            if (!BaseProperties.CustomPropertyExists("Lines Start at Row#"))
            {
                CustomProperty startAt = BaseProperties.AddCustomProperty("Lines Start at Row#", CustomProperty.PropertyType.Number);
                startAt.IValue = 1;
                Index = BaseProperties.CustomProperty("Row Line Length").Index;
                startAt.Index = Index + 1;
                BaseProperties.ReindexProperties(startAt, false);
            }

            if (!BaseProperties.CustomPropertyExists("Add Number for First Row?"))
            {
                CustomProperty p = BaseProperties.AddCustomProperty("Add Number for First Row?", CustomProperty.PropertyType.YesNo);
                // Numeric value 1 and text "Yes" are both set, the same as the constructor default
                // of true.
                p.IValue = 1;
                Index = BaseProperties.CustomProperty("Add Number for Last Row?").Index;
                p.Index = Index + 1;
                p.Value = "Yes";
                BaseProperties.ReindexProperties(p, false);
            }
            if (!BaseProperties.CustomPropertyExists("Column Type"))
            {
                CustomProperty column = BaseProperties.AddCustomProperty("Column Type", CustomProperty.PropertyType.List);
                column.ListValues = SectionUtilities.ArrayToListString(rowLineAlignment);
                column.Value = rowTextType[(int)RowLineChannelType];
                Index = BaseProperties.CustomProperty("Row Line Length").Index;
                column.Index = Index + 1;
                BaseProperties.ReindexProperties(column, false);
            }
            if (!BaseProperties.CustomPropertyExists("VisibleIn3D"))
            {
                CustomProperty v = BaseProperties.AddCustomProperty("VisibleIn3D", CustomProperty.PropertyType.YesNo);
                v.Reserved = true;
                v.Hidden = true;
                v.Value = "No";
            }

            if (!BaseProperties.CustomPropertyExists("Text Color"))
            {
                CustomProperty color = BaseProperties.AddCustomProperty("Text Color", CustomProperty.PropertyType.Color);
                color.Reserved = true;
                color.Color = Color.Black;
                Index = BaseProperties.CustomProperty("FontName").Index;
                color.Index = Index + 1;
                BaseProperties.ReindexProperties(color, false);
            }
            // Files written with format version 1.105 or earlier get black text and half their
            // font size, for example 10pt becomes 5pt.
            if (Globals.Project.VersionOfFileBeingRead <= 1.105)
            {
                BaseProperties.CustomProperty("Text Color").Color = Color.Black;
                CustomProperty H=BaseProperties.CustomProperty("Fontname");
                H.Font=new Font(H.Font.FontFamily,H.Font.Size-(H.Font.Size/2));
            }

            if (!BaseProperties.CustomPropertyExists("Vert. Alignment - Row"))
            {
                CustomProperty Vert = BaseProperties.AddCustomProperty("Vert. Alignment - Row", CustomProperty.PropertyType.List);
                Vert.Reserved = true;
                Vert.ListValues = SectionUtilities.ArrayToListString(rowTextVertAlignment);
                Vert.Value = rowTextVertAlignment[(int)RowTextVertAlignmentType];
                // Both alignment entries are inserted after "Text Color", which is added above
                // when missing, so it exists at this point.
                Index = BaseProperties.CustomProperty("Text Color").Index;
                Vert.Index = Index + 1;
                BaseProperties.ReindexProperties(Vert, false);

            }


            if (!BaseProperties.CustomPropertyExists("Horiz. Alignment - Row"))
            {
                CustomProperty Horiz = BaseProperties.AddCustomProperty("Horiz. Alignment - Row", CustomProperty.PropertyType.List);
                Horiz.Reserved = true;
                Horiz.ListValues = SectionUtilities.ArrayToListString(rowTextHorzAlignment);
                Horiz.Value = rowTextHorzAlignment[(int)RowTextHorzAlignmentType];
                Index = BaseProperties.CustomProperty("Text Color").Index;
                Horiz.Index = Index + 1;
                BaseProperties.ReindexProperties(Horiz, false);
            }

            // Must come after the property upgrades and before the doubles, to match the write
            // order in WriteToFile.
            ReadBaseMembers(file);

            //Hide properties because they no long do anything.
            BaseProperties.CustomProperty("Row Direction").Visible = false;
            // These entries are hidden in the editor but stay in the collection, so they are still
            // saved.
            BaseProperties.CustomProperty("Row Order").Visible = false;
            BaseProperties.CustomProperty("Tube Number Order").Visible = false;
            if (!BaseProperties.CustomPropertyExists("Column Type"))
            {BaseProperties.CustomProperty("Column Type").Visible = false;}
            // Seven doubles, in exactly the order WriteToFile wrote them.
            plotAreaWidth = file.ReadDouble();
            plotAreaHeight = file.ReadDouble();
            PlotAreaLeft = file.ReadDouble();
            PlotAreaTop = file.ReadDouble();
            PlotTubeCompX = file.ReadDouble();
            PlotTubeCompY = file.ReadDouble();
            // After this last read, ApplyProperties runs so that the typed fields match the loaded
            // entries.
            dscale = file.ReadDouble();

            //Make changes so properties applies correct names from old projects.
            ApplyProperties();

        }

        /// <summary>
        /// This function is to create a visualization of the section by rendering it into entities. This function is
        /// specific to Views that explain tubes entities.
        /// </summary>
        /// <param name="legend">This is the referenced listed view that contains a use for how the render will
        /// display defect data on the entities.</param>
        /// <returns>An EntityList with entities that are composed to visally display how the tubes will appear in 3-dimensions.</returns>
        public override devDept.Eyeshot.EntityList Render3D(int layerIndex, Legend legend)
        {
            // Rebuilds only when stale. The old entities are disposed and replaced by a new list,
            // and the view's own Legend is used in preference to the legend argument. If neither
            // legend is set, the list comes back empty.
            if (!ReportImageUpToDate)
            {
                this.LayerIndex = layerIndex;

                foreach (devDept.Eyeshot.Entities.Entity entity in Entities)
                {
                    entity.Dispose();
                }

                Entities = new devDept.Eyeshot.EntityList();
                ReportImageWasUpdated = true;
                if (Legend != null)
                {
                    // A legend with no data source is pointed at this section's data only for the
                    // Calculate call, then set back to null so it stays detached.
                    if (Legend.DataSource == null)
                    {
                        Legend.DataSource = Section.DataSource;
                        Legend.Calculate(Section.GetAllTubes());
                        Legend.DataSource = null;
                    }

                    // Tube-end entities are added before defect entities, both on the layer passed
                    // in.
                    Entities.AddRange(new TubingComponentModel().BuildDefectTubeEnds3D(Section, Legend, LayerIndex));
                    Entities.AddRange(new TubingComponentModel().BuildDefects3D(Section, Legend, LayerIndex));
                }
                else if (legend != null)
                {
                    Entities.AddRange(new TubingComponentModel().BuildDefectTubeEnds3D(Section, legend, LayerIndex));
                    Entities.AddRange(new TubingComponentModel().BuildDefects3D(Section, legend, LayerIndex));
                }

                // Setting this also sets ReportImageWasUpdated back to false through the property
                // setter; MaxLayerIndex records the layer used.
                ReportImageUpToDate = true;
                MaxLayerIndex = layerIndex;
            }
            return Entities;
        }



        /// <summary>
        /// Horizontal extent from the left edge of the leftmost tube to the right edge of the
        /// rightmost, with XOffset added to both. For example, a left tube at X 10 with OD 2 and a
        /// right tube at X 50 with OD 2 give 9 and 51, so the width is 42. Comparing with MaxValue
        /// or MinValue just returns the computed value.
        /// </summary>
        public double Width
        {
            get
            {
                double MinTubeX = double.MaxValue;
                double MaxTubeX = double.MinValue;

                MinTubeX = Math.Min(MinTubeX, Section.XOffset + Section.LeftMostTube.X - Section.LeftMostTube.OD / 2);
                MaxTubeX = Math.Max(MaxTubeX, Section.XOffset + Section.RightMostTube.X + Section.RightMostTube.OD / 2);
                return Math.Abs(MaxTubeX - MinTubeX);

            }
        }

        /// <summary>
        /// Same calculation as Width, using the topmost and bottommost tubes, their OD and YOffset.
        /// </summary>
        public double Height
        {
            get
            {
                double MinTubeY = double.MaxValue;
                double MaxTubeY = double.MinValue;

                MinTubeY = Math.Min(MinTubeY, Section.YOffset + Section.TopMostTube.Y - Section.TopMostTube.OD / 2);
                MaxTubeY = Math.Max(MaxTubeY, Section.YOffset + Section.BottomMostTube.Y + Section.BottomMostTube.OD / 2);
                return Math.Abs(MaxTubeY - MinTubeY);
            }

        }

        /// <summary>
        /// Adds a "Map View: section-view" node with a Legend child. When the view has no legend
        /// but the project has legends, it shows the project's ClassifyingLegend as "Default Result
        /// Table". Check states come from renderStates, and any node without a matching state is
        /// checked. An exception stops building and leaves whatever nodes were already added.
        /// </summary>
        public override void AddTreeNodes(TreeView tv, TreeNodeCollection nodes, List<RenderState> renderStates, bool excludeCalcOnly = false)
        {
            try
            {
                TreeNode n;
                n = nodes.Add("Map View: " + Section.Name + "-" + ViewName);
                n.ImageKey = "map";
                n.SelectedImageKey = "map";
                n.Name = n.Text;
                n.Tag = this;
                n.Checked = isChecked(renderStates, this);

                TreeNode legendNode = n.Nodes.Add("Legend");
                Legend legend = null;
                if (this.Legend == null)
                {
                    if (this._section.Layout.Project.Legends.Count > 0)//base legend exists in project
                    {
                        legend = this._section.Layout.Project.ClassifyingLegend;
                        legendNode.Text = "Default Result Table";
                    }
                }
                else
                {
                    legend = this.Legend;
                    legendNode.Text = legend.Name;
                }
                legendNode.ImageKey = "legend";
                legendNode.SelectedImageKey = "legend";

                if (legend != null)
                {
                    legendNode.Tag = legend;
                    legendNode.Checked = isChecked(renderStates, legend);
                    foreach (Legend.BaseItem item in legend.BaseItems)
                    {
                        // With excludeCalcOnly set, legend items marked NonClassifying are left
                        // out.
                        if (!excludeCalcOnly || !item.Item.NonClassifying)
                        {
                            // Symbol images are cached in the shared ImageList under the item
                            // name, so each name is copied only once for all views.
                            if (!tv.ImageList.Images.ContainsKey(item.Item.Name))
                            {
                                Bitmap b = new Bitmap(item.Item.Symbol.Image);
                                tv.ImageList.Images.Add(item.Item.Name, b);
                            }

                            TreeNode n2 = legendNode.Nodes.Add(item.Item.Caption);
                            n2.Tag = item;
                            n2.ImageKey = item.Item.Name;
                            n2.SelectedImageKey = n2.ImageKey;
                            n2.Checked = isChecked(renderStates, item);
                        }
                    }
                }
                else
                {
                    legendNode.Nodes.Add("[No legend attached to view]");
                }
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Matches by reference on Owner and returns the first match's Visible. With no match, or
        /// on any exception, it returns true.
        /// </summary>
        private bool isChecked(List<RenderState> renderStates, object o)
        {
            try
            {
                foreach (RenderState rs in renderStates)
                    if (rs.Owner == o)
                        return rs.Visible;
                return true;//if search didn't find anything, return default true
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Simpler overload: it uses only the view's own Legend, with no project fallback. It takes
        /// item check states from item.Visible and checks the legend node when at least one item is
        /// visible, then calls hideCheck on the map-view node.
        /// </summary>
        public override void AddTreeNodes(TreeView tv, TreeNodeCollection nodes)
        {
            try
            {
                TreeNode n;
                n = nodes.Add("Map View: " + Section.Name + "-" + ViewName);
                n.ImageKey = "map";
                n.SelectedImageKey = "map";
                n.Tag = this;

                TreeNode legendNode = n.Nodes.Add("Legend");
                legendNode.ImageKey = "legend";
                legendNode.SelectedImageKey = "legend";
                if (Legend != null)
                {
                    legendNode.Tag = Legend;
                    bool anyLegendItemsVisible = false;
                    foreach (Legend.BaseItem item in Legend.BaseItems)
                    {
                        if (!tv.ImageList.Images.ContainsKey(item.Item.Name))
                        {
                            Bitmap b = new Bitmap(item.Item.Symbol.Image);
                            tv.ImageList.Images.Add(item.Item.Name, b);
                        }
                        TreeNode n2 = legendNode.Nodes.Add(item.Item.Caption);
                        n2.Tag = item;
                        n2.ImageKey = item.Item.Name;
                        n2.SelectedImageKey = n2.ImageKey;
                        n2.Checked = item.Visible;
                        if (item.Visible) anyLegendItemsVisible = true;
                    }
                    legendNode.Checked = anyLegendItemsVisible;
                }
                else
                {
                    legendNode.Nodes.Add("[No legend attached to view]");
                }
                TreeViewHelper.hideCheck(tv, n);
            }
            catch
            {
            }
        }


        public Legend Legend
        {
            get
            {
                try
                {
                    // Resolves the name stored in "Legend" through the section's project. A null
                    // section, a missing project or a failed lookup gives null.
                    return _section.Layout.Project.Legend(BaseProperties.CustomProperty("Legend").Value);
                }
                catch
                {
                    return null;
                }
            }

            set
            {
                try
                {
                    // Stores the legend's Name, or an empty name for null, so the view keeps only
                    // a name reference that the getter resolves later.
                    if (value != null)
                        BaseProperties.CustomProperty("Legend").Value = value.Name;
                    else
                        BaseProperties.CustomProperty("Legend").Value = "";
                }
                catch
                {
                }
            }
        }

    }
}
