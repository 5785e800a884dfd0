/*
 * Fills a drawing's tagged objects with project data. Most passes follow one pattern: move the
 * drawing control's Current to the main container, search objects by a tag name, act on each
 * match, and return Current to the container. Render is the main entry point. It turns off events
 * and redraw, then builds result-table legends first so their legend can feed the tube maps. It
 * then fills text fields from counters, macros, defined names and custom properties, loads chart,
 * spreadsheet and view images, and finally converts pictures to 24-bit RGB. The ProcessT45 methods
 * turn imported drawing tags into the tags the render passes read, while the Rename,
 * OtherViewsExist and Get methods keep or read those tags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using WELRONEX.MetaDraw;
using RENREDOR.Classes.Objects;
using RENREDOR.Classes.Objects.Static;
using RENREDOR.TubePro.Classes;
using System.Drawing;
using System.Drawing.Imaging;
using RENREDOR.Classes.Static;
using Globals = TubeProUI.Globals;




namespace GUI.Reporting
{
    /// <summary>
    /// Holds no fields, so each call works only on the drawing control and project it is given; the
    /// OtherViewsExist and Get...List methods are the exception and read Globals.Project instead.
    /// Every method catches exceptions, so a failure ends that pass or skips that object without
    /// reaching the caller.
    /// </summary>
    public class MD_ReportGenerator
    {


        public enum T45NumberOrder
        {
            Ascending,
            descending
        }

        /// <summary>
        /// Read from integer tags such as "Left Text Type", so a member's meaning is its position:
        /// 0 is TextTypeNone and 4 is TubeCountOnly. Reordering members would change how existing
        /// tag values are mapped.
        /// </summary>
        public enum T45Texttype
        {
            TextTypeNone,
            RowNumber,
            RowTube,
            RowTubeCount,
            TubeCountOnly
        }

        /// <summary>
        /// Read as an integer from the "Line Type Tube" tag, from 0 (LineTypeNone) to 5 (OnRight).
        /// ProcessT45DrawingTags maps only 0, 1, 3 and 5, so LeftMiddle (2) and LeftMiddleRight (4)
        /// leave the view's top line type as it was.
        /// </summary>
        public enum T45LineType
        {
            LineTypeNone,
            OnLeft,
            LeftMiddle,
            LeftRight,    //for top and bottom ,left to right, right to left
            LeftMiddleRight,   //only for top and bottom
            OnRight
        }

        public  enum T45TubefieldType
        {
            Regular,
            itl_hx,
            Bundle,
            Radial,
            Circular,
            BoilerBank,
            BundleSketch,
            FileSection,
            CopySection
        }


        /// <summary>
        /// Converts objects carrying a "#TAG" tag. A value of True marks a tube map: it gets its
        /// section name, the first view, and their indexes as tags, and a view not yet initialized
        /// takes the numbering and labelling options stored in the object's tags. A value of LEGEND
        /// marks a legend object, which gets the name of a project legend. The index argument picks
        /// that legend: Legends[index + 1] when index is at least 0, else Legends[1], so legend 0
        /// is never chosen here.
        /// </summary>
        public void ProcessT45DrawingTags(TubeProUI.Project project, MetaDraw md, int index)
        {
            try
            {
                md.Current = ObjHandle.MainContainer;

                // The first search has no fstFind flag. The call at the end of the loop adds
                // fstFind to move to the next match, and the loop ends when no match is left and
                // Current is Null.
                md.FindObjectTags("#TAG", "", FindTagsFlags.mmTag | FindTagsFlags.tvString);
                while (md.Current != ObjHandle.Null)
                {
                    // This inner try keeps one bad object, for example one whose tag reads as null
                    // so ToString throws, from ending the loop. The next search call after the
                    // catch still runs.
                    try
                    {
                        if (md.get_ObjTags("#TAG").ToString() == "True")
                        {

                            // Setting LEGEND to null here keeps a converted tube map out of the
                            // later LEGEND tag searches in RenderDatasourceLegends and
                            // GetDrawingLegend.
                            md.set_ObjTags("LEGEND", null);

                            // With no layout sections there is nothing to bind the object to, so
                            // the else branch removes it from the drawing.
                            if (project.Layout.Sections.Count > 0)
                            {
                                string sectionName = md.get_ObjTags("LAYOUT_NAME").ToString();
                                // A leading "#" is stripped before the section lookup, so "#Shell"
                                // is looked up as "Shell".
                                if (sectionName.StartsWith("#"))
                                    sectionName = sectionName.Substring(1);



                                // Only the section's first view, Views[0], is bound.
                                // Section(sectionName) is looked up again for each tag, so a name
                                // for which the lookup yields null throws here, and the inner
                                // catch skips the object.
                                md.set_ObjTags("TSV", project.Layout.Section(sectionName).Views[0].Name);

                                md.set_ObjTags("SECTION_NAME", sectionName);
                                md.set_ObjTags("VIEW_NAME", project.Layout.Section(sectionName).Views[0].Name);
                                md.set_ObjTags("SECTION_INDEX", project.Layout.Section(sectionName).Index);
                                md.set_ObjTags("VIEW_INDEX", project.Layout.Section(sectionName).Views[0].Index);

                                Section currSection = project.Layout.Section(sectionName);

                                GUI.Views.View2D currView = project.Layout.Section(sectionName).Views[0];

                                // The view's Legend property gets a fixed text, and both image
                                // flags are cleared. The next image pass therefore does not treat
                                // the view's old image as current.
                                currView.BaseProperties.CustomProperty("Legend", true).Value = "Result Table on drawing";
                                currView.ReportImageUpToDate = false;
                                currView.ReportImageWasUpdated = false;

                                // Options are copied only once per view. Initialized is set before
                                // the copying, so a later object bound to the same view keeps the
                                // settings taken from the first object.
                                if (!currView.Initialized)
                                {
                                    currView.Initialized = true;

                                    //Reset the legend for the view, because it might have changed
                                    //The page image generator takes care of that.
                                    md.set_ObjTags("LEGEND", null);

                                    // The tag value is cast to T45Texttype; for example, "Left
                                    // Text Type" 2 gives RowTube and then RowTextTypeEnum.RowTube.
                                    // Convert.ToInt32 turns a missing tag into 0 (TextTypeNone),
                                    // and a number outside 0 to 4 matches no case and leaves the
                                    // setting unchanged.
                                    switch ((T45Texttype)Convert.ToInt32(md.get_ObjTags("Left Text Type")))
                                    {
                                        case T45Texttype.RowNumber:
                                            currView.RowLeftTextType = GUI.Views.View2D.RowTextTypeEnum.Row;
                                            break;
                                        case T45Texttype.RowTube:
                                            currView.RowLeftTextType = GUI.Views.View2D.RowTextTypeEnum.RowTube;
                                            break;
                                        case T45Texttype.RowTubeCount:
                                            currView.RowLeftTextType = GUI.Views.View2D.RowTextTypeEnum.RowTubeCount;
                                            break;
                                        case T45Texttype.TextTypeNone:
                                            currView.RowLeftTextType = GUI.Views.View2D.RowTextTypeEnum.None;
                                            break;
                                        case T45Texttype.TubeCountOnly:
                                            currView.RowLeftTextType = GUI.Views.View2D.RowTextTypeEnum.TubeCount;
                                            break;
                                    }

                                    switch ((T45Texttype)Convert.ToInt32(md.get_ObjTags("Right Text Type")))
                                    {
                                        case T45Texttype.RowNumber:
                                            currView.RowRightTextType = GUI.Views.View2D.RowTextTypeEnum.Row;
                                            break;
                                        case T45Texttype.RowTube:
                                            currView.RowRightTextType = GUI.Views.View2D.RowTextTypeEnum.RowTube;
                                            break;
                                        case T45Texttype.RowTubeCount:
                                            currView.RowRightTextType = GUI.Views.View2D.RowTextTypeEnum.RowTubeCount;
                                            break;
                                        case T45Texttype.TextTypeNone:
                                            currView.RowRightTextType = GUI.Views.View2D.RowTextTypeEnum.None;
                                            break;
                                        case T45Texttype.TubeCountOnly:
                                            currView.RowRightTextType = GUI.Views.View2D.RowTextTypeEnum.TubeCount;
                                            break;
                                    }

                                    // Top and bottom tube labels use TubeTextTypeEnum, which
                                    // offers fewer choices. RowNumber (1) maps to Tube, while
                                    // RowTubeCount (3) and TubeCountOnly (4) have no case and keep
                                    // the current value.
                                    switch ((T45Texttype)Convert.ToInt32(md.get_ObjTags("Top Text Type")))
                                    {
                                        case T45Texttype.RowNumber:
                                            currView.TubeTopTextType = GUI.Views.View2D.TubeTextTypeEnum.Tube;
                                            break;
                                        case T45Texttype.RowTube:
                                            currView.TubeTopTextType = GUI.Views.View2D.TubeTextTypeEnum.RowTube;
                                            break;
                                        case T45Texttype.TextTypeNone:
                                            currView.TubeTopTextType = GUI.Views.View2D.TubeTextTypeEnum.None;
                                            break;
                                    }

                                    switch ((T45Texttype)Convert.ToInt32(md.get_ObjTags("Bottom Text Type")))
                                    {
                                        case T45Texttype.RowNumber:
                                            currView.TubeBottomTextType = GUI.Views.View2D.TubeTextTypeEnum.Tube;
                                            break;
                                        case T45Texttype.RowTube:
                                            currView.TubeBottomTextType = GUI.Views.View2D.TubeTextTypeEnum.RowTube;
                                            break;
                                        case T45Texttype.TextTypeNone:
                                            currView.TubeBottomTextType = GUI.Views.View2D.TubeTextTypeEnum.None;
                                            break;
                                    }

                                    // A single tag drives the tube line: LeftRight (3) gives
                                    // TopBottom, OnLeft (1) gives Top, and OnRight (5) gives
                                    // Bottom.
                                    switch ((T45LineType)Convert.ToInt32(md.get_ObjTags("Line Type Tube")))
                                    {
                                        case T45LineType.LeftRight:
                                            currView.TubeTopLineType = GUI.Views.View2D.TubeLineTypeEnum.TopBottom;
                                            break;
                                        case T45LineType.LineTypeNone:
                                            currView.TubeTopLineType = GUI.Views.View2D.TubeLineTypeEnum.None;
                                            break;
                                        case T45LineType.OnLeft:
                                            currView.TubeTopLineType = GUI.Views.View2D.TubeLineTypeEnum.Top;
                                            break;
                                        case T45LineType.OnRight:
                                            currView.TubeTopLineType = GUI.Views.View2D.TubeLineTypeEnum.Bottom;
                                            break;
                                    }

                                    // Boolean options are true only when the tag's text is exactly
                                    // "True", the text a bool true converts to. Any other text,
                                    // such as "true" or "1", counts as false.
                                    currView.RowAddNumberForLastRow = md.get_ObjTags("Add Number for Last Row?").ToString() == "True";
                                    // Numeric tags go through Convert.ToInt32, so a missing tag
                                    // becomes 0. A non-numeric string throws, and the inner catch
                                    // then skips the rest of this object's settings.
                                    currView.RowStartNumber = Convert.ToInt32(md.get_ObjTags("Row Start Number"));
                                    currView.TubeStartNumber = Convert.ToInt32(md.get_ObjTags("Tube Start Number"));
                                    currView.RowNumberInterval = Convert.ToInt32(md.get_ObjTags("Number Interval Rows"));
                                    currView.TubeNumberInterval = Convert.ToInt32(md.get_ObjTags("Number Interval Tubes"));

                                    currView.TubeDrawNumbersInTubes = md.get_ObjTags("Add Tube Numbers").ToString() == "True";
                                    currView.TubeAddNumberForLastTube = md.get_ObjTags("Add Last Tube Numbers").ToString() == "True";
                                    currView.RowLeftRowNumbersAsLetters = md.get_ObjTags("left row letters").ToString() == "True";
                                    currView.TubeTopRowNumbersAsLetters = md.get_ObjTags("left tube letters").ToString() == "True";
                                    currView.RowRightTubeNumbersAsLetters = md.get_ObjTags("right row letters").ToString() == "True";
                                    currView.TubeBottomTubeNumbersAsLetters = md.get_ObjTags("right tube letters").ToString() == "True";


                                    currView.RowLineLength = 7;

                                    currView.RowLeftTextPrefix = md.get_ObjTags("Left Text Prefix").ToString();
                                    currView.RowLeftTextSuffix = md.get_ObjTags("Left Text Suffix").ToString();
                                    currView.RowRightTextPrefix = md.get_ObjTags("Right Text Prefix").ToString();
                                    currView.RowRightTextSuffix = md.get_ObjTags("Right Text Suffix").ToString();

                                    currView.RowDrawShortLines = md.get_ObjTags("Draw Short Lines").ToString() == "True";

                                    // The object's pixel width becomes the view's plot area width
                                    // before CalculateDScale runs, so the scale calculation sees
                                    // the space the object takes on the drawing.
                                    Rectangle r = md.ObjGetBounds(CoordType.pixels);
                                    currView.plotAreaWidth = r.Width;

                                    currView.CalculateDScale();

                                    int h = 0;
                                    md.ObjSetBounds(new Rectangle(r.X, r.Y - h, r.Width, r.Height + h), CoordType.pixels);

                                    md.ObjSelected = false;


                                    currView.SetProperties();

                                }
                            }
                            else
                            {
                                md.RemoveObject(md.Current);
                            }
                                
                         } 
                         else if (md.get_ObjTags("#TAG").ToString() == "LEGEND")
                         {
                            // Legend objects need at least two project legends, because entry 0 is
                            // never used. With one legend or none, the object is removed. For
                            // example, index 0 gives Legends[1] and index 2 gives Legends[3]; the
                            // latter throws with fewer than four legends, and the inner catch
                            // skips the object.
                            if (project.Legends.Count > 1)
                            {
                                if (index > -1)
                                {
                                    md.set_ObjTags("LEGEND", project.Legends[index + 1].Name);
                                    md.ObjSelected = false;
                                }
                                else
                                {

                                    md.set_ObjTags("LEGEND", project.Legends[1].Name);
                                    md.ObjSelected = false;
                                }
                            }
                            else
                            {
                                md.RemoveObject(md.Current);
                            }
                        }
                     }
                        catch { }
                    md.FindObjectTags("#TAG", "", FindTagsFlags.mmTag | FindTagsFlags.tvString | FindTagsFlags.fstFind);
                }
                // Current goes back to the main container so callers do not go on working on the
                // last object the search visited.
                md.Current = ObjHandle.MainContainer;
            }
            catch
            {
            }
        }


        /// <summary>
        /// Walks the direct children of the main container instead of searching by tag. Each
        /// component, aODBC or picture object has its image replaced by the ResizeImage result at
        /// that image's own width and height. Bounds are read in inches before the reload and
        /// written back afterwards, so the object keeps its place and size on the page.
        /// </summary>
        public void ProcessT45DrawingPhotos(TubeProUI.Project project, MetaDraw md)
        {
            try
            {
                //Find Photo objects

                md.Current = ObjHandle.MainContainer;

                // Opening the container and moving down puts Current on its first child. Each pass
                // then moves right to the next sibling until Current is Null, and the container is
                // closed again at the end.
                md.ObjOpened = true;
                md.ObjMove(ObjMove.aGoDown);
                while (md.Current != ObjHandle.Null)
                {
                    switch (md.ObjType)
                    {
                        case ObjectTypes.aComponent:
                        case ObjectTypes.aODBC:
                        case ObjectTypes.aPicture:

                            // Bounds are read before LoadPicture and restored after it, so
                            // whatever size the new image would give, the object ends at its old
                            // placement.
                            Rectangle r = md.ObjGetBounds(CoordType.inches);


                            Image imgSrc = md.PictureClip.Image;

                            int x = imgSrc.Width;
                            int y = imgSrc.Height;

                            Bitmap bmpTrg = (Bitmap)SectionUtilities.ResizeImage(imgSrc, new Size(x, y), true);

                            md.LoadPicture(bmpTrg);
                            // The old image is disposed only after ResizeImage has read from it
                            // and LoadPicture has taken the replacement.
                            imgSrc.Dispose();

                            md.ObjSetBounds(r, CoordType.inches);

                            break;
                    }
                    // Every child is deselected, whatever its type.
                    md.ObjSelected = false;
                    md.ObjMove(ObjMove.aGoRight);
                }


                md.Current = ObjHandle.MainContainer;

                md.ObjOpened = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Converts objects tagged TABLE_LABEL into the field tags that Render reads. An object
        /// with a CATEGORY tag is bound to the macro or counter that the chosen legend lists for
        /// that category. Its text becomes the current count, and DOCVARIABLE, DATASOURCE,
        /// COUNTERTYPE and LEGEND_NAME are written. MACRO or COUNTER marks the kind, and
        /// TABLE_LABEL is cleared. Without CATEGORY, an ORIGINAL_TEXT containing "[" is kept as a
        /// bracketed project variable.
        /// </summary>
        public void ProcessT45DrawingLabels(TubeProUI.Project project, MetaDraw md, int index)
        {
            try
            {
                md.Current = ObjHandle.MainContainer;

                md.FindObjectTags("TABLE_LABEL", "", FindTagsFlags.mmTag | FindTagsFlags.tvString);
                while (md.Current != ObjHandle.Null)
                {
                    if (md.get_ObjTags("CATEGORY") != null)
                    {
                        String category = md.get_ObjTags("CATEGORY").ToString();
                        // Unlike ProcessT45DrawingTags, there is no fallback for index -1. The
                        // legend is always Legends[index + 1], so index -1 reads legend 0.
                        Legend.BaseItem bi = ((Legend)project.Legends[index + 1]).GetBaseItemByCategory(category);
                        // Any item that is not a Macro is cast to Counter. An item of any other
                        // type makes that cast throw, and the outer catch then ends the whole
                        // pass.
                        if (bi.Item is RENREDOR.Classes.Objects.Macro)
                        {

                            RENREDOR.Classes.Objects.Macro m = (RENREDOR.Classes.Objects.Macro)bi.Item;
                            md.Text = bi.Legend.GetTubeCounterValue(m.Name, false).ToString();
                            md.set_ObjTags("DOCVARIABLE", m.Name);
                            md.set_ObjTags("DATASOURCE", bi.Legend.StructureName);
                            md.set_ObjTags("MACRO", true);
                            md.set_ObjTags("COUNTERTYPE", bi.Legend.BaseProperties.CustomProperty("Counter Type", true).Value);
                            // Clearing TABLE_LABEL means each label is converted once. A later run
                            // finds only labels not yet handled.
                            md.set_ObjTags("TABLE_LABEL", null);
                            md.set_ObjTags("LEGEND_NAME", bi.Legend.Name);

                        }
                        else
                        {
                            RENREDOR.Classes.Objects.Counter ctr = (RENREDOR.Classes.Objects.Counter)bi.Item;
                            md.Text = bi.Legend.GetTubeCounterValue(ctr.Name, false).ToString();
                            md.set_ObjTags("DOCVARIABLE", ctr.Name);
                            md.set_ObjTags("DATASOURCE", bi.Legend.StructureName);
                            md.set_ObjTags("COUNTER", true);
                            md.set_ObjTags("COUNTERTYPE", bi.Legend.BaseProperties.CustomProperty("Counter Type", true).Value);
                            md.set_ObjTags("TABLE_LABEL", null);
                            md.set_ObjTags("LEGEND_NAME", bi.Legend.Name);
                        }
                    }
                    else                        //Variable
                    {
                        // Convert.ToString turns a missing tag into an empty string instead of
                        // throwing, so objects without ORIGINAL_TEXT are passed over.
                        string _s = Convert.ToString(md.get_ObjTags("ORIGINAL_TEXT"));
                        if (!string.IsNullOrEmpty(_s) && _s.Contains("["))
                        {
                            string text = _s;

                            string s = text;

                            // The whole text, placeholders included, becomes DOCVARIABLE with
                            // owner PRJ and name Project. Render later sees the "[" and replaces
                            // each placeholder; for example, "Client: [Client]" renders as
                            // "Client: " followed by the value of property CLIENT.
                            md.set_ObjTags("DOCVARIABLE", s);
                            md.set_ObjTags("OWNERTYPE", "PRJ");
                            md.set_ObjTags("OWNERNAME", "Project");
                        }
                    }
                    md.ObjSelected = false;
                    md.FindObjectTags("TABLE_LABEL", "", FindTagsFlags.mmTag | FindTagsFlags.tvString | FindTagsFlags.fstFind);
                }
                md.Current = ObjHandle.MainContainer;


            }
            catch
            {
            }
        }

        /// <summary>
        /// Fills the drawing in a fixed order. Legends come first, because RenderDatasourceLegends
        /// returns the legend the tube map passes fall back to. Next each DOCVARIABLE object is
        /// filled, then charts, health diagrams and snapshots, then spreadsheets, and last the tube
        /// maps, which run only when the layout geometry changed or its image is stale. When
        /// outputMD is given, it is filled instead of the drawing's own control. skipGraphics skips
        /// charts and tube maps, but legends, spreadsheets and the 24-bit conversion still run.
        /// </summary>
        public void Render(DWG dwg, TubeProUI.Project project, MetaDraw outputMD = null, bool skipGraphics = false)
        {
            MetaDraw md;
            if (outputMD != null)
                md = outputMD;
            else
                md = dwg.RenderControl;

            try
            {
                // Events, redraw and hot spots stay off while objects are edited in bulk. The
                // finally block sets all three back on even when a pass throws.
                md.EventMask = EventMasks.none;
                md.Redraw = false;
                md.HotSpots = false;

                Legend renderMainLegend = RenderDatasourceLegends(md, project);

                md.Current = ObjHandle.MainContainer;

                // DOCVARIABLE objects are filled as the search finds them, without collecting
                // handles first as the image passes do.
                md.FindObjectTags("DOCVARIABLE", "", FindTagsFlags.mmTag | FindTagsFlags.tvString);
                while (md.Current != ObjHandle.Null)
                {
                    // DOCVARIABLE names the value to show: a counter or macro name, a spreadsheet
                    // defined name, a property name, or a text with [name] placeholders, depending
                    // on which other tags are present.
                    string docVariable = md.get_ObjTags("DOCVARIABLE").ToString();

                    string dataSource = null;
                    string legend = null;

                    //First, set the text of the object to the current value of the custom property
                    if (md.get_ObjTags("DATASOURCE") != null)
                        dataSource = md.get_ObjTags("DATASOURCE").ToString();

                    // Only the presence of ISLEGEND matters. Counter and macro objects that carry
                    // it keep their text untouched.
                    bool isLegend = md.get_ObjTags("ISLEGEND") != null;

                    if (md.get_ObjTags("LEGEND_NAME") != null)
                        legend = md.get_ObjTags("LEGEND_NAME").ToString();

                    CustomProperty customProperty = null;
                    string returnToRTF = null;

                    // The kind is chosen by the first tag present, in the order COUNTER, MACRO,
                    // DEFNAME. An object with none of these is treated as a custom property field.
                    if (md.get_ObjTags("COUNTER") != null)
                    {


                        if (!isLegend)
                        {
                            // Counters are looked up in this order: a data source named by
                            // DATASOURCE, then a legend named by LEGEND_NAME, then a result table
                            // of that name whose legend holds the count. The data source branch
                            // writes to any object type, while the other two write only to text
                            // objects.
                            if (project.DataSource(dataSource) != null)
                            {
                                //Check for datasource name;
                                md.Text = project.DataSource(dataSource).GetCounterValue(docVariable, false).ToString();
                            }
                            else
                            {
                                //check for legend name

                                if (project.Legend(legend) != null)
                                {
                                    if (md.ObjType == ObjectTypes.aText)
                                    {
                                        // WASINLEGEND adds the percentage after the count. A
                                        // counter of 12 with GetTubeCounterPercent returning 25
                                        // shows "12 (25%)".
                                        if (md.get_ObjTags("WASINLEGEND") != null) //for Counters aligned to legend using spaces, to keep counts aligned
                                            md.Text = project.Legend(legend).GetTubeCounterValue(docVariable, false).ToString() + " (" + project.Legend(legend).GetTubeCounterPercent(docVariable) + "%)";
                                        else
                                            md.Text = project.Legend(legend).GetTubeCounterValue(docVariable, false).ToString();
                                    }
                                }
                                else
                                {
                                    if (project.ResultTable(legend) != null)
                                    {
                                        if (md.ObjType == ObjectTypes.aText)
                                        {
                                            if (md.get_ObjTags("WASINLEGEND") != null) //for Counters aligned to legend using spaces, to keep counts aligned
                                                md.Text = project.ResultTable(legend).Legend.GetTubeCounterValue(docVariable, false).ToString() + " (" + project.ResultTable(legend).Legend.GetTubeCounterPercent(docVariable) + "%)";
                                            else
                                                md.Text = project.ResultTable(legend).Legend.GetTubeCounterValue(docVariable, false).ToString();
                                        }
                                    }
                                }

                            }
                        }
                    }
                    else if (md.get_ObjTags("MACRO") != null)
                    {
                        // Macros follow the same order of data source, legend and result table.
                        // The data source uses GetMacroValue, legends read the value through
                        // GetTubeCounterValue, and the object type is not checked.
                        if (!isLegend)
                        {
                            if (project.DataSource(dataSource) != null)
                            {
                                //Check for datasource name;
                                md.Text = project.DataSource(dataSource).GetMacroValue(docVariable).ToString();
                            }
                            else
                            {
                                //check for legend name

                                if (project.Legend(legend) != null)
                                {
                                    md.Text = project.Legend(legend).GetTubeCounterValue(docVariable, false).ToString();
                                }
                                else
                                {
                                    if (project.ResultTable(legend) != null)
                                        md.Text = project.ResultTable(legend).Legend.GetTubeCounterValue(docVariable, false).ToString();
                                }
                            }
                        }
                    }
                    else if (md.get_ObjTags("DEFNAME") != null)
                    {
                        // A defined name is read from the spreadsheet named by DATASOURCE. When no
                        // such spreadsheet exists, the text is left as it was.
                        if (project.XLS(dataSource) != null)
                        {
                            md.Text = project.XLS(dataSource).GetDefinedNameValue(docVariable).ToString();
                        }
                    }
                    else
                    {
                        // Empty owner tags default to PRJ and Project, so a bare variable name is
                        // looked up in the project's own properties.
                        String T46Ownertype = md.get_ObjTags("OWNERTYPE").ToString();
                        if (string.IsNullOrEmpty(T46Ownertype))
                            T46Ownertype = "PRJ";

                        string key = md.get_ObjTags("OWNERNAME").ToString();
                        if (string.IsNullOrEmpty(key))
                            key = "Project";

                        string T46DocVariable = md.get_ObjTags("DOCVARIABLE").ToString();

                        // "_SELF" is replaced by the rendered drawing's name, so an owner type of
                        // DWG with _SELF reads this drawing's properties.
                        if (key == "_SELF")
                            key = dwg.Name;

                        {

                            string T46randomtext = "";

                            // A "[" switches to template mode. Each placeholder is resolved on its
                            // own and replaced in stripedText; placeholders that resolve to
                            // nothing stay in the text as written.
                            if (T46DocVariable.Contains("["))
                            {
                                string stripedText = T46DocVariable;

                                // The lazy .*? keeps each match to one pair of brackets. "A [x] B
                                // [y]" gives two matches, x and y, rather than one match "x] B
                                // [y".
                                MatchCollection matches = new Regex(@"\[(.*?)\]").Matches(stripedText);
                                bool success = false;
                                CustomProperty resolvedProperty = null;
                                foreach (Match match in matches)
                                {
                                    // Inside a placeholder, "@" separates owner type, owner name
                                    // and property name, and one part alone means a project
                                    // property. With four parts the last two are joined again, so
                                    // "[DWG@Plan@Rev@A]" reads property "Rev@A" of drawing Plan,
                                    // and other counts use the first three parts. Empty owner
                                    // parts fall back to PRJ and Project: "[@@Client]" reads
                                    // project property Client.
                                    String[] _stripString = match.Groups[1].Value.Split('@');
                                    if (_stripString.Length == 1)
                                        customProperty = getCustomProperty(project, "PRJ", "Project", match.Groups[1].Value);
                                    else if (_stripString.Length == 4)
                                    {
                                        if (string.IsNullOrEmpty(_stripString[0]))
                                            _stripString[0] = "PRJ";
                                        if (string.IsNullOrEmpty(_stripString[1]))
                                            _stripString[1] = "Project";

                                        customProperty = getCustomProperty(project, _stripString[0], _stripString[1], _stripString[2] + "@" + _stripString[3]);
                                    }
                                    else
                                    {
                                        if (string.IsNullOrEmpty(_stripString[0]))
                                            _stripString[0] = "PRJ";
                                        if (string.IsNullOrEmpty(_stripString[1]))
                                            _stripString[1] = "Project";
                                        customProperty = getCustomProperty(project, _stripString[0], _stripString[1], _stripString[2]);
                                    }


                                    // Replace substitutes every occurrence of the matched text, so
                                    // a placeholder that appears twice is filled in both places by
                                    // the first match that resolves it.
                                    if (customProperty != null)
                                    {
                                        stripedText = stripedText.Replace(match.Groups[0].Value, customProperty.Value);
                                        success = true;
                                        resolvedProperty = customProperty;
                                    }
                                }

                                customProperty = resolvedProperty;

                                // The type check uses the property of the last resolved placeholder
                                // only, so a text with an image placeholder last is replaced by that
                                // image.
                                if (success)
                                {
                                    // Checkbox properties count as images here. They are drawn as
                                    // a picture through insertCustomPropertyImage instead of as
                                    // text.
                                    if ((customProperty.Type != CustomProperty.PropertyType.Image && customProperty.Type != CustomProperty.PropertyType.Checkbox))
                                        md.Text = stripedText;
                                    else
                                    {
                                        insertCustomPropertyImage(customProperty, md);
                                    }
                                }
                                else
                                    md.Text = "";

                                // Clearing customProperty skips the final text block below, which
                                // serves only the single-property path; the template path has
                                // already written its result.
                                customProperty = null;
                            }

                            else
                            {
                                // Without brackets, the whole DOCVARIABLE is one property of the
                                // given owner. Its FormattedValue is kept for the text, whereas
                                // the template path above substitutes Value.
                                customProperty = getCustomProperty(project, T46Ownertype, key, T46DocVariable);

                                if (customProperty != null)
                                {
                                    if ((customProperty.Type == CustomProperty.PropertyType.Image || customProperty.Type == CustomProperty.PropertyType.Checkbox))
                                    {
                                        insertCustomPropertyImage(customProperty, md);
                                    }
                                    else
                                        returnToRTF = T46randomtext + customProperty.FormattedValue;
                                }
                            }
                            // The final write touches only text objects. With prfShowFieldNames
                            // set, the object shows the field name in braces, for example
                            // "{Client}", instead of the value.
                            if (customProperty != null)
                            {
                                try
                                {
                                    if (customProperty.Type != CustomProperty.PropertyType.Image &&
                                          customProperty.Type != CustomProperty.PropertyType.Checkbox
                                          && md.ObjType == ObjectTypes.aText)
                                    {
                                        if (returnToRTF != null)
                                        {
                                            if (dwg.prfShowFieldNames)
                                            {
                                                md.Text = "{" + docVariable + "}";
                                            }
                                            else
                                                md.Text = returnToRTF;
                                        }
                                        else
                                            if (dwg.prfShowFieldNames)
                                        {
                                            md.Text = "{" + docVariable + "}";
                                        }
                                        else
                                            md.Text = "";
                                    }
                                }
                                catch { }
                            }
                        }
                    }

                    md.FindObjectTags("DOCVARIABLE", "", FindTagsFlags.mmTag | FindTagsFlags.tvString | FindTagsFlags.fstFind);
                }


                if (!skipGraphics)
                    RenderCharts(md, project);

                RenderXLS(md, project);

                if (!skipGraphics)
                {
                    // Tube maps, 3D views and 2D multi-views are rebuilt only when the layout
                    // geometry changed or its report image is stale. All three get the legend from
                    // RenderDatasourceLegends, which is null when no LEGEND object names a result
                    // table.
                    if (project.Layout.GeometryChanged || !project.Layout.ReportImageUpToDate)
                    {
                        RenderTubeMaps(md, project, renderMainLegend);
                        RenderMultiView3D(md, project, renderMainLegend);
                        RenderTubeMapsMultiView2D(md, project, renderMainLegend);
                    }
                }
                // Runs last, so images loaded by every earlier pass are converted as well.
                convertAllBitmaptsTo24Bit(md);
            }
            catch (System.Exception)
            {

            }
            finally
            {
                md.EventMask = EventMasks.mmAll;
                md.Redraw = true;
                md.HotSpots = true;
            }
        }

        /// <summary>
        /// Counts the main container's children first, then steps down and right exactly that many
        /// times. Each aPicture or aODBC object whose bitmap is not 24 bits per pixel RGB is given
        /// a converted copy; for example, a 32-bit ARGB image is replaced by a 24-bit RGB version
        /// of itself.
        /// </summary>
        private void convertAllBitmaptsTo24Bit(MetaDraw md)
        {
            try
            {
                md.Current = ObjHandle.MainContainer;

                int n = md.get_ObjCount(md.Current);
                md.ObjMove(ObjMove.aGoDown);

                for (int i = 0; i < n; i++)
                {
                    if (md.ObjType == ObjectTypes.aPicture || md.ObjType == ObjectTypes.aODBC)
                    {
                        Bitmap img = (Bitmap)md.PictureClip.Image;
                        if (img.PixelFormat != System.Drawing.Imaging.PixelFormat.Format24bppRgb)
                        {
                            Bitmap image24bitRGB = SectionUtilities.ConvertBitmapFormat(img, PixelFormat.Format24bppRgb);

                            // The old bitmap is disposed only after ConvertBitmapFormat has made
                            // the copy from it, and before the copy is loaded in its place.
                            img.Dispose();
                            md.LoadPicture(image24bitRGB);
                        }
                    }
                    md.ObjMove(ObjMove.aGoRight);

                }


            }
            catch { }
        }
        /// <summary>
        /// Turns the current object into a picture of an image or checkbox property. BValue holds
        /// the image bytes; when it is null, a 1 by 1 bitmap is loaded in place of an image. The
        /// pixel bounds are restored after loading, and SourceWidth and SourceHeight record the
        /// loaded image's size. The OWNERTYPE, OWNERNAME and DOCVARIABLE tags read before the load
        /// are written back, so the object still names the property it was filled from.
        /// </summary>
        public void insertCustomPropertyImage(CustomProperty c, MetaDraw md)
        {
            try
            {
                Rectangle r = md.ObjGetBounds(CoordType.pixels);
                string T46Ownertype = md.get_ObjTags("OWNERTYPE").ToString();
                string key = md.get_ObjTags("OWNERNAME").ToString();
                string T46DocVariable = md.get_ObjTags("DOCVARIABLE").ToString();

                if (c.BValue == null)
                {
                    md.LoadPicture(new Bitmap(1, 1));
                }
                else
                {
                    // The using block disposes the decoded image once LoadPicture has been called
                    // with it.
                    using (Image x = RENREDOR.Classes.Static.FileHandlingFunctions.ByteArrayToImage(c.BValue))
                    {       //convert the image string to a bitmap image
                        md.LoadPicture(x);//pass the bitmap image to the odbc image to set it
                    }
                }
                md.ObjSetBounds(r, CoordType.pixels);

                if (md.PictureImage != null)
                {
                    md.set_ObjTags("SourceWidth", md.PictureImage.Image.Width);
                    md.set_ObjTags("SourceHeight", md.PictureImage.Image.Height);
                }

                md.set_ObjTags("OWNERTYPE", T46Ownertype);
                md.set_ObjTags("OWNERNAME", key);
                md.set_ObjTags("DOCVARIABLE", T46DocVariable);
            }
            catch { }
        }


        /// <summary>
        /// Refreshes three kinds of image objects in separate try blocks, so a failure with charts
        /// does not stop health diagrams (HLT) or snapshots (SNP). Each block first collects the
        /// matching handles, then makes each one current again. It generates page images, loads the
        /// first page, keeps the object's pixel bounds and records the image size in SourceWidth
        /// and SourceHeight.
        /// </summary>
        public void RenderCharts(MetaDraw md, TubeProUI.Project project)
        {
            try
            {
                try
                {
                    md.Current = ObjHandle.MainContainer;

                    // Handles are collected before any picture is loaded, so the search loop only
                    // reads. Loading images and rewriting the CHART tag happen afterwards on the
                    // stored handles.
                    List<ObjHandle> chartImageList = new List<ObjHandle>();

                    md.FindObjectTags("CHART", "", FindTagsFlags.mmTag | FindTagsFlags.tvString);
                    while (md.Current != ObjHandle.Null)
                    {
                        chartImageList.Add(md.Current);

                        md.FindObjectTags("CHART", "", FindTagsFlags.mmTag | FindTagsFlags.tvString | FindTagsFlags.fstFind);
                    }

                    foreach (ObjHandle chartImageObj in chartImageList)
                    {
                        if (safeSetCurrent(md, chartImageObj))
                        {
                            Rectangle r = md.ObjGetBounds(CoordType.pixels);
                            string s = md.get_ObjTags("CHART").ToString();
                            //always update the chart from the db, even if the image is up to date.
                            //Because it could have been changed due to an update of the db structure, but not through
                            //this instance
                            project.Chart(s).GeneratePageImages(false);
                            // Only the first page image is used, both for the picture and for the
                            // size tags.
                            md.LoadPicture(project.Chart(s).PageImages[0].Image);
                            md.ObjSetBounds(r, CoordType.pixels);
                            md.set_ObjTags("SourceWidth", project.Chart(s).PageImages[0].Image.Width);
                            md.set_ObjTags("SourceHeight", project.Chart(s).PageImages[0].Image.Height);
                            // The CHART tag is written again after the picture is replaced, so the
                            // object keeps its chart name whatever LoadPicture did to its tags.
                            md.set_ObjTags("CHART", s);
                        }
                    }
                }
                catch { }



                try
                {
                    List<ObjHandle> hltList = new List<ObjHandle>();
                    md.Current = ObjHandle.MainContainer;
                    hltList = new List<ObjHandle>();

                    md.FindObjectTags("HLT", "", FindTagsFlags.mmTag | FindTagsFlags.tvString);
                    while (md.Current != ObjHandle.Null)
                    {
                        hltList.Add(md.Current);

                        md.FindObjectTags("HLT", "", FindTagsFlags.mmTag | FindTagsFlags.tvString | FindTagsFlags.fstFind);
                    }

                    foreach (ObjHandle hltObj in hltList)
                    {
                        if (safeSetCurrent(md, hltObj))
                        {
                            Rectangle r = md.ObjGetBounds(CoordType.pixels);
                            string name = md.get_ObjTags("HLT").ToString();
                            HealthDiagram hd = project.HealthDiagram(name);
                            // A name with no health diagram is passed over, and the object keeps
                            // its old picture.
                            if (hd != null)
                            {
                                hd.GeneratePageImages(false);
                                md.LoadPicture(hd.PageImages[0].Image);
                                md.ObjSetBounds(r, CoordType.pixels);
                                md.set_ObjTags("SourceWidth", hd.PageImages[0].Image.Width);
                                md.set_ObjTags("SourceHeight", hd.PageImages[0].Image.Height);
                                md.set_ObjTags("HLT", name);
                            }
                        }
                    }

                }
                catch { }


                try
                {
                    md.Current = ObjHandle.MainContainer;
                    List<ObjHandle> snaphotList = new List<ObjHandle>();

                    md.FindObjectTags("SNP", "", FindTagsFlags.mmTag | FindTagsFlags.tvString);
                    while (md.Current != ObjHandle.Null)
                    {
                        snaphotList.Add(md.Current);

                        md.FindObjectTags("SNP", "", FindTagsFlags.mmTag | FindTagsFlags.tvString | FindTagsFlags.fstFind);
                    }

                    foreach (ObjHandle snapObj in snaphotList)
                    {
                        if (safeSetCurrent(md, snapObj))
                        {
                            Rectangle r = md.ObjGetBounds(CoordType.pixels);
                            string s = md.get_ObjTags("SNP").ToString();
                            // SNP holds a view name and a snapshot name separated by "|", so
                            // "Front|Detail" reads snapshot Detail of 3D view Front. The view's
                            // images are regenerated only when its report image is stale.
                            GUI.Views.ModelView3D view = project.ModelView3D(s.Split('|')[0]);

                            if (!view.ReportImageUpToDate)
                                view.GeneratePageImages(false);

                            GUI.Views.ModelView3D.Snapshot currentSnapshot = view.GetSnapshot(s.Split('|')[1]);
                            if (view != null)
                            {

                                // A new Bitmap copy of the snapshot is loaded, not the snapshot's
                                // own bitmap. The size tags still come from the view's first page
                                // image rather than from the snapshot.
                                Bitmap finalBmp = new Bitmap(currentSnapshot.Bitmap);
                                md.LoadPicture(finalBmp);
                                md.ObjSetBounds(r, CoordType.pixels);
                                md.set_ObjTags("SourceWidth", view.PageImages[0].Image.Width);
                                md.set_ObjTags("SourceHeight", view.PageImages[0].Image.Height);

                                md.set_ObjTags("SNP", s);
                            }
                        }
                    }
                }
                catch { }
            }
            catch { }
        }

        /// <summary>
        /// Reloads every XLS object with one page of the spreadsheet it names. The Sheet tag is a
        /// 1-based page number that defaults to 1, so Sheet "2" loads PageImages[1], while
        /// SourceWidth and SourceHeight always come from the first page. A spreadsheet name with no
        /// match leaves the object as it is, and a failure on one object is caught so the rest
        /// still render.
        /// </summary>
        public void RenderXLS(MetaDraw md, TubeProUI.Project project)
        {
            try
            {
                //Find Excel objects
                md.Current = ObjHandle.MainContainer;

                List<ObjHandle> xlsList = new List<ObjHandle>();

                md.FindObjectTags("XLS", "", FindTagsFlags.mmTag | FindTagsFlags.tvString);
                while (md.Current != ObjHandle.Null)
                {
                    xlsList.Add(md.Current);

                    md.FindObjectTags("XLS", "", FindTagsFlags.mmTag | FindTagsFlags.tvString | FindTagsFlags.fstFind);
                }

                foreach (ObjHandle xlsObj in xlsList)
                {
                    if (safeSetCurrent(md, xlsObj))
                    {
                        try
                        {
                            Rectangle r = md.ObjGetBounds(CoordType.pixels);
                            string s = md.get_ObjTags("XLS").ToString();
                            string sheet = "1";
                            if (md.get_ObjTags("Sheet") != null)
                                sheet = md.get_ObjTags("Sheet").ToString();

                            if (project.XLS(s) != null)
                            {
                                //always update the chart from the db, even if the image is up to date.
                                //Because it could have been changed due to an update of the db structure, but not through
                                //this instance
                                project.XLS(s).ReportImageWasUpdated = false;
                                // Both image flags are reset before GeneratePageImages runs, with
                                // ReportImageUpToDate taken from CurrentInMainReport.
                                project.XLS(s).ReportImageUpToDate = project.XLS(s).CurrentInMainReport;
                                project.XLS(s).GeneratePageImages(false);

                                md.LoadPicture(project.XLS(s).PageImages[Convert.ToInt32(sheet) - 1].BitmapImage);
                                md.ObjSetBounds(r, CoordType.pixels);
                                md.set_ObjTags("SourceWidth", project.XLS(s).PageImages[0].Image.Width);
                                md.set_ObjTags("SourceHeight", project.XLS(s).PageImages[0].Image.Height);
                                md.set_ObjTags("XLS", s);
                            }
                        }
                        catch { }
                    }

                }
            }
            catch { }
        }

        /// <summary>
        /// With no sections, ElementAt(0) throws and the method returns an empty string.
        /// </summary>
        private string getValidSectionName(string layout, string section, TubeProUI.Project project)
        {//checks if the section exists. Returns the first one if not
            try
            {
                foreach (Section s in project.Layout.Sections)
                {
                    if (s.Name == section)
                        return s.Name;
                }
                return project.Layout.Sections.ElementAt(0).Name;
            }
            catch { return ""; }
        }

        /// <summary>
        /// Updates each TSV object in the drawing's own control whose SECTION_NAME and VIEW_NAME
        /// both equal the old names. Objects that match only one of the two keep their tags, and
        /// SECTION_INDEX and VIEW_INDEX are left unchanged.
        /// </summary>
        public void RenameSectionViewTags(DWG dwg, string origSectionName, string origViewName, string sectionName, string viewName)
        {

            try
            {
                MetaDraw md = dwg.RenderControl;
                md.Current = ObjHandle.MainContainer;

                md.FindObjectTags("TSV", "", FindTagsFlags.mmTag | FindTagsFlags.tvString);
                while (md.Current != ObjHandle.Null)
                {
                    if (md.get_ObjTags("SECTION_NAME").ToString() == origSectionName && md.get_ObjTags("VIEW_NAME").ToString() == origViewName)
                    {
                        md.set_ObjTags("SECTION_NAME", sectionName);
                        md.set_ObjTags("VIEW_NAME", viewName);
                    }
                    md.FindObjectTags("TSV", "", FindTagsFlags.mmTag | FindTagsFlags.tvString | FindTagsFlags.fstFind);
                }

            }
            catch { }
        }
        /// <summary>
        /// Runs the same search for the tag given in tag, changing VIEW_NAME wherever it equals
        /// origViewName. Sections are not compared, so views with the same name in different
        /// sections are all renamed.
        /// </summary>
        public void RenameViewTags(DWG dwg, string tag, string origViewName, string viewName)
        {

            try
            {
                MetaDraw md = dwg.RenderControl;
                md.Current = ObjHandle.MainContainer;

                md.FindObjectTags(tag, "", FindTagsFlags.mmTag | FindTagsFlags.tvString);
                while (md.Current != ObjHandle.Null)
                {
                    if (md.get_ObjTags("VIEW_NAME").ToString() == origViewName)
                    {
                        md.set_ObjTags("VIEW_NAME", viewName);
                    }
                    md.FindObjectTags(tag, "", FindTagsFlags.mmTag | FindTagsFlags.tvString | FindTagsFlags.fstFind);
                }

            }
            catch { }
        }

        /// <summary>
        /// Matches SNP values by prefix, so origViewName "Front" matches both "Front|A" and
        /// "Frontal|B". The part after "|" is appended directly to newName; for example, newName
        /// "Side|" turns "Front|A" into "Side|A".
        /// </summary>
        public void RenameSnapshotTags(DWG dwg, string tag, string origViewName, string newName)
        {

            try
            {
                MetaDraw md = dwg.RenderControl;
                md.Current = ObjHandle.MainContainer;

                md.FindObjectTags(tag, "", FindTagsFlags.mmTag | FindTagsFlags.tvString);
                while (md.Current != ObjHandle.Null)
                {
                    if (md.get_ObjTags("SNP").ToString().StartsWith(origViewName))
                    {
                        string oldSnapshot = md.get_ObjTags("SNP").ToString().Split('|')[1];
                        md.set_ObjTags("SNP", newName + oldSnapshot);
                    }
                    md.FindObjectTags(tag, "", FindTagsFlags.mmTag | FindTagsFlags.tvString | FindTagsFlags.fstFind);
                }

            }
            catch { }
        }

        /// <summary>
        /// Checks the drawings of Globals.Project, not a project passed in, for a TSV object bound
        /// to the given section and view. It returns true at the first match, and false when none
        /// is found or when any lookup throws. It moves Current in each drawing's control and does
        /// not reset it afterwards.
        /// </summary>
        public bool OtherViewsExistTSV(String sectionName, String viewName)
        {
            try
            {

                foreach (DWG d in Globals.Project.Drawings)
                {
                    MetaDraw md = d.RenderControl;
                    md.Current = ObjHandle.MainContainer;

                    List<ObjHandle> T45List = new List<ObjHandle>();

                    md.FindObjectTags("TSV", "", FindTagsFlags.mmTag | FindTagsFlags.tvString);
                    while (md.Current != ObjHandle.Null)
                    {
                        T45List.Add(md.Current);
                        md.FindObjectTags("TSV", "", FindTagsFlags.mmTag | FindTagsFlags.tvString | FindTagsFlags.fstFind);
                    }
                    for (int i = 0; i < T45List.Count; i++)
                    {
                        ObjHandle h = T45List[i];
                        if (safeSetCurrent(md, h))
                        {
                            if (sectionName == md.get_ObjTags("SECTION_NAME").ToString() && viewName == md.get_ObjTags("VIEW_NAME").ToString())
                                return true;
                        }
                    }
                }

                return false;
            }
            catch
            {

                return false;
            }
        }
        /// <summary>
        /// Runs the same scan for objects carrying the tag named by viewType, matching on VIEW_NAME
        /// only. For example, viewType "VM3" asks whether any drawing still shows a 3D view of that
        /// name.
        /// </summary>
        public bool OtherViewsExistMV(String viewType, String viewName)
        {
            try
            {

                foreach (DWG d in Globals.Project.Drawings)
                {
                    MetaDraw md = d.RenderControl;
                    md.Current = ObjHandle.MainContainer;

                    List<ObjHandle> T45List = new List<ObjHandle>();

                    md.FindObjectTags(viewType, "", FindTagsFlags.mmTag | FindTagsFlags.tvString);
                    while (md.Current != ObjHandle.Null)
                    {
                        T45List.Add(md.Current);
                        md.FindObjectTags(viewType, "", FindTagsFlags.mmTag | FindTagsFlags.tvString | FindTagsFlags.fstFind);
                    }
                    for (int i = 0; i < T45List.Count; i++)
                    {
                        ObjHandle h = T45List[i];
                        if (safeSetCurrent(md, h))
                        {
                            if (viewName == md.get_ObjTags("VIEW_NAME").ToString())
                                return true;
                        }
                    }
                }

                return false;
            }
            catch
            {

                return false;
            }
        }
        /// <summary>
        /// Rebuilds the image of each TSV tube map. The section is found by name, else by
        /// SECTION_INDEX, and the view by name within it, else by VIEW_INDEX. A view's own legend
        /// takes precedence over the legend argument, and a legend whose image is stale is
        /// recalculated first. The picture changes only when the view reports a new or stale image,
        /// and then the tags are rewritten from the view so they carry current names and indexes.
        /// </summary>
        public void RenderTubeMaps(MetaDraw md, TubeProUI.Project project, Legend legend)
        {
            try
            {

                md.Current = ObjHandle.CurrAttr;

                //Find Drawing objects
                md.Current = ObjHandle.MainContainer;

                List<ObjHandle> drawingList = new List<ObjHandle>();

                md.FindObjectTags("TSV", "", FindTagsFlags.mmTag | FindTagsFlags.tvString);
                while (md.Current != ObjHandle.Null)
                {
                    drawingList.Add(md.Current);

                    md.FindObjectTags("TSV", "", FindTagsFlags.mmTag | FindTagsFlags.tvString | FindTagsFlags.fstFind);
                }

                // drawingLegend keeps the argument because legend is reassigned for each object.
                // Without it, one view's own legend would carry over to the next view that has
                // none.
                Legend drawingLegend = legend;
                for (int i = 0; i < drawingList.Count; i++)
                {
                    ObjHandle drawingObj = drawingList[i];
                    if (safeSetCurrent(md, drawingObj))
                    {
                        Rectangle r = md.ObjGetBounds(CoordType.pixels);

                        Section s = project.Section(md.get_ObjTags("SECTION_NAME").ToString());

                        if (s == null)
                        {
                            int sectionIndex = Convert.ToInt32(md.get_ObjTags("SECTION_INDEX").ToString());
                            // A stored index of 1 on a one-section layout is read as 0, so
                            // SECTION_INDEX "1" with a single section gives Sections[0]. Any other
                            // index out of range throws and ends the whole pass through the outer
                            // catch.
                            if (project.Layout.Sections.Count == 1 && sectionIndex == 1)
                                sectionIndex = 0;

                            s = project.Layout.Sections[sectionIndex];
                        }

                        GUI.Views.View2D v = null;
                        if (s != null)
                        {
                            v = s.View(md.get_ObjTags("VIEW_NAME").ToString());
                            // A view name with no match falls back to VIEW_INDEX, so "0" gives the
                            // section's first view.
                            if (v == null)
                                v = s.Views[Convert.ToInt32(md.get_ObjTags("VIEW_INDEX").ToString())];
                        }


                        if (v != null)
                        {
                            if (v.Legend != null)
                                legend = v.Legend;
                            else
                                legend = drawingLegend;

                            if (legend != null && !legend.ReportImageUpToDate)
                            {
                                // ForceCalculations is raised around Calculate and lowered
                                // afterwards. The view is also marked stale, so the check below
                                // loads its new image.
                                legend.ForceCalculations = true;
                                v.ReportImageUpToDate = false;
                                legend.Calculate();
                                legend.ForceCalculations = false;
                            }
                            // The object's pixel width is passed to the view before
                            // CalculateDScale and GeneratePageImages, so the image is built for
                            // the width the object takes on the page.
                            v.plotAreaWidth = r.Width;
                            v.CalculateDScale();
                            v.GeneratePageImages(legend);


                            if (v.ReportImageWasUpdated || !v.ReportImageUpToDate)
                            {
                                md.LoadPicture(v.PageImages[0].Image);

                                md.set_ObjTags("SourceWidth", v.PageImages[0].Image.Width);
                                md.set_ObjTags("SourceHeight", v.PageImages[0].Image.Height);

                                // The height follows the image's aspect ratio at the object's
                                // current width. An 800 by 600 image in an object 400 pixels wide
                                // gives ratio 0.75 and height 300; the cast to double prevents the
                                // integer division that would yield 0.
                                double ratio = v.PageImages[0].Image.Height / (double)v.PageImages[0].Image.Width;

                                r.Height = Convert.ToInt32(r.Width * ratio);
                                md.ObjSetBounds(r, CoordType.pixels);

                                //Set the Tags
                                md.set_ObjTags("TSV", true);
                                md.set_ObjTags("SECTION_NAME", v.Section.Name);
                                md.set_ObjTags("VIEW_NAME", v.Name);
                                md.set_ObjTags("SECTION_INDEX", v.Section.Index);
                                md.set_ObjTags("VIEW_INDEX", v.Index);
                            }
                        }
                    }

                }
            }
            catch { }
        }

        /// <summary>
        /// Refreshes each VM3 object from the 3D view named by VIEW_NAME, falling back to position
        /// VIEW_INDEX in project.ModelView3Ds. Unlike RenderTubeMaps, page images are generated
        /// only inside the stale-or-updated check, and always with the legend passed in. The height
        /// is then refitted to the image ratio, and the name and index tags are rewritten from the
        /// view.
        /// </summary>
        public void RenderMultiView3D(MetaDraw md, TubeProUI.Project project, Legend legend)
        {
            try
            {
                //Find VM3D objects
                md.Current = ObjHandle.MainContainer;

                List<ObjHandle> vm3List = new List<ObjHandle>();

                md.FindObjectTags("VM3", "", FindTagsFlags.mmTag | FindTagsFlags.tvString);
                while (md.Current != ObjHandle.Null)
                {
                    vm3List.Add(md.Current);

                    md.FindObjectTags("VM3", "", FindTagsFlags.mmTag | FindTagsFlags.tvString | FindTagsFlags.fstFind);
                }

                for (int i = 0; i < vm3List.Count; i++)
                {
                    ObjHandle vm3Obj = vm3List[i];
                    if (safeSetCurrent(md, vm3Obj))
                    {
                        Rectangle r = md.ObjGetBounds(CoordType.pixels);

                        String name = md.get_ObjTags("VIEW_NAME").ToString();

                        GUI.Views.ModelView3D v = project.ModelView3D(name);
                        if (v == null)
                            v = (GUI.Views.ModelView3D)project.ModelView3Ds[Convert.ToInt32(md.get_ObjTags("VIEW_INDEX").ToString())];

                        if (!v.ReportImageUpToDate || v.ReportImageWasUpdated)
                        {
                            v.GeneratePageImages(legend);
                            md.LoadPicture(v.PageImages[0].Image);

                            double ratio = v.PageImages[0].Image.Height / (double)v.PageImages[0].Image.Width;

                            r.Height = Convert.ToInt32(r.Width * ratio);
                            md.ObjSetBounds(r, CoordType.pixels);

                            md.set_ObjTags("SourceWidth", v.PageImages[0].Image.Width);
                            md.set_ObjTags("SourceHeight", v.PageImages[0].Image.Height);

                            //Set the Tags
                            md.set_ObjTags("VM3", true);
                            md.set_ObjTags("VIEW_NAME", v.Name);
                            md.set_ObjTags("VIEW_INDEX", v.Index);
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Lists the 2D views behind the TSV objects of md, resolved in Globals.Project by section
        /// name or SECTION_INDEX and by view name or VIEW_INDEX. A view shown by two objects
        /// appears twice. Any failed lookup discards the whole result, and an empty list is
        /// returned.
        /// </summary>
        public List<GUI.Views.View2D> GetSingleView2DList(MetaDraw md)
        {
            try
            {
                List<GUI.Views.View2D> viewList = new List<GUI.Views.View2D>();

                md.Current = ObjHandle.MainContainer;

                md.FindObjectTags("TSV", "", FindTagsFlags.mmTag | FindTagsFlags.tvString);
                while (md.Current != ObjHandle.Null)
                {


                    Section s = Globals.Project.Section(md.get_ObjTags("SECTION_NAME").ToString());
                    if (s == null)
                        s = Globals.Project.Layout.Sections[Convert.ToInt32(md.get_ObjTags("SECTION_INDEX").ToString())];

                    if (s != null)
                    {
                        GUI.Views.View2D v = s.View(md.get_ObjTags("VIEW_NAME").ToString());
                        if (v == null)
                            v = s.Views[Convert.ToInt32(md.get_ObjTags("VIEW_INDEX").ToString())];
                        if (v != null)
                            viewList.Add(v);
                    }

                    md.FindObjectTags("TSV", "", FindTagsFlags.mmTag | FindTagsFlags.tvString | FindTagsFlags.fstFind);
                }

                return viewList;
            }
            catch
            {
                return new List<GUI.Views.View2D>();
            }
        }
        /// <summary>
        /// Does the same for VM2 objects, resolving each by VIEW_NAME and then by VIEW_INDEX in the
        /// layout's multi-view list.
        /// </summary>
        public List<GUI.Views.MultiView2D> GetMultiView2DList(MetaDraw md)
        {
            try
            {
                List<GUI.Views.MultiView2D> viewList = new List<GUI.Views.MultiView2D>();

                md.Current = ObjHandle.MainContainer;

                md.FindObjectTags("VM2", "", FindTagsFlags.mmTag | FindTagsFlags.tvString);
                while (md.Current != ObjHandle.Null)
                {
                    GUI.Views.MultiView2D v = Globals.Project.MultiView2D(md.get_ObjTags("VIEW_NAME").ToString());
                    if (v == null)
                        v = (GUI.Views.MultiView2D)Globals.Project.Layout.MultiView2Ds[Convert.ToInt32(md.get_ObjTags("VIEW_INDEX").ToString())];
                    if (v != null)
                        viewList.Add(v);

                    md.FindObjectTags("VM2", "", FindTagsFlags.mmTag | FindTagsFlags.tvString | FindTagsFlags.fstFind);
                }

                return viewList;
            }
            catch
            {
                return new List<GUI.Views.MultiView2D>();
            }
        }
        /// <summary>
        /// Collects 3D views from two tags in turn. SNP objects give the view named before "|", and
        /// VM3 objects give the view by name or by VIEW_INDEX. Snapshot views come first and
        /// duplicates are kept, so a view with both a snapshot object and a VM3 object is listed
        /// twice.
        /// </summary>
        public List<GUI.Views.ModelView3D> GetMultiView3DList(MetaDraw md)
        {
            try
            {
                List<GUI.Views.ModelView3D> viewList = new List<GUI.Views.ModelView3D>();

                md.Current = ObjHandle.MainContainer;

                md.FindObjectTags("SNP", "", FindTagsFlags.mmTag | FindTagsFlags.tvString);
                while (md.Current != ObjHandle.Null)
                {
                    string snp = md.get_ObjTags("SNP").ToString();
                    GUI.Views.ModelView3D v = Globals.Project.ModelView3D(snp.Split('|')[0]);
                    if (v != null)
                        viewList.Add(v);

                    md.FindObjectTags("SNP", "", FindTagsFlags.mmTag | FindTagsFlags.tvString | FindTagsFlags.fstFind);
                }

                md.Current = ObjHandle.MainContainer;

                md.FindObjectTags("VM3", "", FindTagsFlags.mmTag | FindTagsFlags.tvString);
                while (md.Current != ObjHandle.Null)
                {
                    GUI.Views.ModelView3D v = Globals.Project.ModelView3D(md.get_ObjTags("VIEW_NAME").ToString());
                    if (v == null)
                        v = (GUI.Views.ModelView3D)Globals.Project.ModelView3Ds[Convert.ToInt32(md.get_ObjTags("VIEW_INDEX").ToString())];
                    if (v != null)
                        viewList.Add(v);

                    md.FindObjectTags("VM3", "", FindTagsFlags.mmTag | FindTagsFlags.tvString | FindTagsFlags.fstFind);
                }

                return viewList;
            }
            catch
            {
                return new List<GUI.Views.ModelView3D>();
            }
        }

        /// <summary>
        /// Lists the health diagrams named by HLT tags, passing over names with no diagram. Any
        /// exception returns an empty list rather than a partial one.
        /// </summary>
        public List<HealthDiagram> GetHealthDiagramList(MetaDraw md)
        {
            try
            {
                List<HealthDiagram> viewList = new List<HealthDiagram>();
                md.Current = ObjHandle.MainContainer;

                md.FindObjectTags("HLT", "", FindTagsFlags.mmTag | FindTagsFlags.tvString);
                while (md.Current != ObjHandle.Null)
                {
                    string name = md.get_ObjTags("HLT").ToString();
                    HealthDiagram hd = Globals.Project.HealthDiagram(name);
                    if (hd != null)
                        viewList.Add(hd);

                    md.FindObjectTags("HLT", "", FindTagsFlags.mmTag | FindTagsFlags.tvString | FindTagsFlags.fstFind);
                }

                return viewList;
            }
            catch
            {
                return new List<HealthDiagram>();
            }
        }

        /// <summary>
        /// Refreshes each VM2 object from its 2D multi-view. VIEW_INDEX is not read here: when
        /// VIEW_NAME is not a view name, a numeric VIEW_NAME is used as the index, else index 0.
        /// The multi-view's own legend, or failing that the legend argument, is recalculated over
        /// all tubes of the view's layout before page images are built. The picture and tags are
        /// replaced only when at least one page exists.
        /// </summary>
        public void RenderTubeMapsMultiView2D(MetaDraw md, TubeProUI.Project project, Legend legend)
        {
            try
            {
                md.Current = ObjHandle.CurrAttr;

                //Find Drawing objects
                md.Current = ObjHandle.MainContainer;

                List<ObjHandle> vm2List = new List<ObjHandle>();

                md.FindObjectTags("VM2", "", FindTagsFlags.mmTag | FindTagsFlags.tvString);
                while (md.Current != ObjHandle.Null)
                {
                    vm2List.Add(md.Current);

                    md.FindObjectTags("VM2", "", FindTagsFlags.mmTag | FindTagsFlags.tvString | FindTagsFlags.fstFind);
                }

                for (int i = 0; i < vm2List.Count; i++)
                {
                    ObjHandle drawingObj = vm2List[i];
                    if (safeSetCurrent(md, drawingObj))
                    {
                        Rectangle r = md.ObjGetBounds(CoordType.pixels);


                        GUI.Views.MultiView2D v = project.MultiView2D(md.get_ObjTags("VIEW_NAME").ToString());
                        if (v == null)
                        {
                            // Example: VIEW_NAME "2" with no view of that name picks
                            // MultiView2Ds[2], and an unknown non-numeric name picks the first
                            // multi-view.
                            int index = 0;
                            if (RENREDOR.Classes.Objects.Static.HelperFunctions.IsNumericD(md.get_ObjTags("VIEW_NAME").ToString()))
                                index = Convert.ToInt32(md.get_ObjTags("VIEW_NAME").ToString());
                            v = (GUI.Views.MultiView2D)project.Layout.MultiView2Ds[index];
                        }

                        if (v != null)
                        {
                            // The first view's FontScaleWidth follows the object's pixel width,
                            // with 1440 used when the object has zero width.
                            v.ViewList[0].FontScaleWidth = r.Width;
                            if (v.ViewList[0].FontScaleWidth == 0)
                                v.ViewList[0].FontScaleWidth = 1440;


                            if (v.ReportImageWasUpdated || !v.ReportImageUpToDate)
                            {
                                if (v.Legend == null)
                                {
                                    if (legend != null)
                                    {
                                        // The fallback legend is recalculated only when it is not
                                        // null, but GeneratePageImages runs either way.
                                        legend.ForceCalculations = true;
                                        legend.Calculate(v.Layout.GetAllTubes());
                                        legend.ForceCalculations = false;
                                    }
                                    v.GeneratePageImages(legend);
                                }
                                else
                                {
                                    v.Legend.ForceCalculations = true;
                                    v.Legend.Calculate(v.Layout.GetAllTubes());
                                    v.GeneratePageImages(v.Legend);

                                    v.Legend.ForceCalculations = false;
                                }

                                if (v.PageImages.Count > 0)
                                {
                                    md.LoadPicture(v.PageImages[0].Image);
                                    md.set_ObjTags("SourceWidth", v.PageImages[0].Image.Width);
                                    md.set_ObjTags("SourceHeight", v.PageImages[0].Image.Height);

                                    double ratio = v.PageImages[0].Image.Height / (double)v.PageImages[0].Image.Width;
                                    r.Height = Convert.ToInt32(r.Width * ratio);
                                    md.ObjSetBounds(r, CoordType.pixels);

                                    //Set the Tags
                                    md.set_ObjTags("VM2", true);
                                    md.set_ObjTags("VIEW_NAME", v.Name);
                                    md.set_ObjTags("VIEW_INDEX", v.Index);
                                }

                            }
                        }
                    }

                }
            }
            catch { }
        }

        /// <summary>
        /// Picks the drawing's legend: the one named by the first LEGEND tag found, else the
        /// project's ClassifyingLegend when the project has any legends, else null.
        /// collectTubesFromViews runs first and moves Current, so Current is reset to the main
        /// container before the search.
        /// </summary>
        public Legend GetDrawingLegend(MetaDraw md, TubeProUI.Project project)
        {
            try
            {

                collectTubesFromViews(md, project);

                md.Current = ObjHandle.MainContainer;

                if (md.FindObjectTags("LEGEND", "", FindTagsFlags.mmTag | FindTagsFlags.tvString) > 0)
                {
                    string name = md.get_ObjTags("LEGEND").ToString();
                    return project.Legend(name);

                }
                else
                {
                    //We didn't find a legend specifically assigned, if we have any Legends, then just
                    //use the primary (classifying) legend
                    if (project.Legends.Count > 0)
                        return project.ClassifyingLegend;
                    return null;
                }
            }
            catch { return null; }
        }




        //MAIN LEGEND COUNTER RESULT RENDERER Gets the tubes from all views and calls to render from databases.
        public Legend RenderDatasourceLegends(MetaDraw md, TubeProUI.Project project)
        {
            try
            {
                // mainLegend becomes the legend of the first LEGEND object that names a result
                // table, and Render passes it on to the tube map passes. It stays null when no
                // such object exists.
                Legend mainLegend = null;

                // Tubes come from the sections the drawing shows. When that collection fails
                // (null) or is empty, all layout tubes are used instead, so legends on a drawing
                // without tube maps count the whole layout.
                List<Tube> allTubes = collectTubesFromViews(md, project);
                if (allTubes == null || allTubes.Count == 0)
                    allTubes = project.Layout.GetAllTubes();

                md.Current = ObjHandle.MainContainer;

                List<ObjHandle> legendList = new List<ObjHandle>();

                md.FindObjectTags("LEGEND", "", FindTagsFlags.mmTag | FindTagsFlags.tvString);
                while (md.Current != ObjHandle.Null)
                {
                    legendList.Add(md.Current);

                    md.FindObjectTags("LEGEND", "", FindTagsFlags.mmTag | FindTagsFlags.tvString | FindTagsFlags.fstFind);
                }

                for (int i = 0; i < legendList.Count; i++)
                {
                    ObjHandle legendObj = legendList[i];
                    if (safeSetCurrent(md, legendObj))
                    {
                        Rectangle r = md.ObjGetBounds(CoordType.pixels);

                        string name = md.get_ObjTags("LEGEND").ToString();


                        ResultTable table = project.ResultTable(name);
                        if (table != null)
                        {
                            Legend legend = table.Legend;
                            // ActiveResultTable is assigned before the calculation and image
                            // generation below run.
                            legend.ActiveResultTable = table;

                            if (mainLegend == null)
                                mainLegend = legend;

                            if (legend != null)
                            {
                                //The table doesn't have to be up to date if there was a change in the
                                //database only. A complete update is only performed if the geometry was updated
                                bool tableGeometryChanged = false;
                                // Geometry is read from the layout of the first tube. When it
                                // changed, the table is marked stale so its image is rebuilt even
                                // if the legend was current.
                                if (allTubes.Count > 0 && allTubes[0].Row.Section.Layout.GeometryChanged)
                                {
                                    tableGeometryChanged = true;
                                    table.ReportImageUpToDate = false;
                                }

                                // Recalculation runs when the legend, the table or the geometry is
                                // stale; otherwise the existing first page image is reused.
                                if (!legend.ReportImageUpToDate || tableGeometryChanged || !table.ReportImageUpToDate)
                                {
                                    //Update the legend database entries and the page image
                                    if (allTubes.Count == 0)
                                        allTubes = project.Layout.GetAllTubes();

                                    legend.Calculate(allTubes);
                                    table.GeneratePageImages(false);
                                }

                                md.LoadPicture(table.PageImages[0].Image);
                                // Refits the height to the table image ratio at the object's
                                // current width, as for tube maps. A 1000 by 250 image at 400
                                // pixels wide gives height 100.
                                double itlRatio = table.PageImages[0].Image.Height / (double)table.PageImages[0].Image.Width;

                                r.Height = Convert.ToInt32(r.Width * itlRatio);
                                md.ObjSetBounds(r, CoordType.pixels);
                            }
                        }
                    }

                }
                return mainLegend;
            }
            catch { return null; }
        }


        /// <summary>
        /// Returns false instead of throwing when setting Current to the handle fails, so the
        /// collect-then-process loops pass over that handle.
        /// </summary>
        private bool safeSetCurrent(MetaDraw md, ObjHandle h)
        {
            try
            {
                md.Current = h;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Loads one chart object by handle without regenerating the chart. It uses the chart's
        /// existing first page image, records the BitmapImage size and keeps the object's pixel
        /// bounds. Events are re-enabled on both the success and the failure path. It returns the
        /// object's handle, or 0 when anything throws.
        /// </summary>
        public ObjHandle RenderChart(MetaDraw md, ObjHandle hChartImage, TubeProUI.Project project)
        {
            try
            {
                md.EventMask = EventMasks.none;

                md.Current = hChartImage;
                Rectangle r = md.ObjGetBounds(CoordType.pixels);

                string s = md.get_ObjTags("CHART").ToString();

                Chart chart = project.Chart(s);
                md.LoadPicture(chart.PageImages[0].Image);
                md.set_ObjTags("SourceWidth", chart.PageImages[0].BitmapImage.Width);
                md.set_ObjTags("SourceHeight", chart.PageImages[0].BitmapImage.Height);
                md.set_ObjTags("CHART", s);
                md.ObjSetBounds(r, CoordType.pixels);
                md.EventMask = EventMasks.mmAll;
                return md.Current;
            }
            catch
            {
                md.EventMask = EventMasks.mmAll;
                return 0;
            }

        }

        /// <summary>
        /// Reads a property's text by owner type, keyed by the upper-cased variable name. Unknown
        /// owner types give an empty string and any exception gives null, so a caller can tell the
        /// two apart. Unlike getCustomProperty, the PRJ case here does not strip a "JOB
        /// INFORMATION." prefix.
        /// </summary>
        private string getPropertyValue(TubeProUI.Project project, string ownerType, string ownerName, string docVariable)
        {
            try
            {

                switch (ownerType)
                {
                    case "TLA":
                        return project.Layout.BaseProperties.CustomProperties[docVariable.ToUpper()].Value;

                    case "DWG":
                        return project.Drawing(ownerName).BaseProperties.CustomProperties[docVariable.ToUpper()].Value;

                    case "DOC":
                        return project.Document(ownerName).BaseProperties.CustomProperties[docVariable.ToUpper()].Value;

                    case "XLS":
                        return project.XLS(ownerName).BaseProperties.CustomProperties[docVariable.ToUpper()].Value;

                    case "CRT":
                        return project.Chart(ownerName).BaseProperties.CustomProperties[docVariable.ToUpper()].Value;

                    case "VM3":
                        return project.ModelView3D(ownerName).BaseProperties.CustomProperties[docVariable.ToUpper()].Value;

                    case "DS":
                        return project.DataSource(ownerName).dataStructure.DataProperties.CustomProperties[docVariable.ToUpper()].Value;

                    case "DA":
                        return project.DataSource(ownerName).BaseProperties.CustomProperties[docVariable.ToUpper()].Value;

                    case "DAS":
                        CustomProperty cp = project.DataSource(ownerName).dataStructure.DataProperties.CustomProperties[docVariable.ToUpper()];
                        // A DAS property bound to a data column is read from the data. A
                        // project-owned one returns its stored Value; RecordIndex -1 reads the
                        // column without a record index, and any other index reads that record, so
                        // RecordIndex 3 reads record 3.
                        if (cp.IsBoundDataColumnValue)
                        {
                            if (cp.BaseProperties.OwnerType() == "PRJ")
                                return cp.Value;
                            else if (cp.RecordIndex == -1)
                                return project.DataSource(ownerName).GetColumnValue(cp.Name); ;

                            return project.DataSource(ownerName).GetColumnValue(cp.Name, cp.RecordIndex);
                        }
                        else
                            return cp.Value;

                    case "PRJ":
                        return project.BaseProperties.CustomProperties[docVariable.ToUpper()].Value;

                    default:
                        return "";


                }
            }
            catch
            {
                return null;
            }

        }
        /// <summary>
        /// Returns the CustomProperty for a variable of the given owner, keyed by the upper-cased
        /// name, so "Client" is looked up as "CLIENT". Most owners return a stored property, while
        /// DS and DAS build a new property from a data source column on each call. Any exception
        /// returns null, which Render treats as an unresolved field.
        /// </summary>
        public CustomProperty getCustomProperty(TubeProUI.Project project, string ownerType, string ownerName, string docVariable)
        {
            try
            {

                switch (ownerType)
                {
                    case "SEC":
                         return project.Layout.Section(ownerName).BaseProperties.CustomProperties[docVariable.ToUpper()];

                    case "INS":    
                        return project.Layout.Inspection(ownerName).BaseProperties.CustomProperties[docVariable.ToUpper()];

                    case "TLA":
                        return project.Layout.BaseProperties.CustomProperties[docVariable.ToUpper()];

                    case "DWG":
                        return project.Drawing(ownerName).BaseProperties.CustomProperties[docVariable.ToUpper()];

                    case "DOC":
                        return project.Document(ownerName).BaseProperties.CustomProperties[docVariable.ToUpper()];

                    case "XLS":
                        return project.XLS(ownerName).BaseProperties.CustomProperties[docVariable.ToUpper()];

                    case "CRT":
                        return project.Chart(ownerName).BaseProperties.CustomProperties[docVariable.ToUpper()];

                    case "VM3":
                        return project.ModelView3D(ownerName).BaseProperties.CustomProperties[docVariable.ToUpper()];

                    case "DA":
                        return project.DataSource(ownerName).BaseProperties.CustomProperties[docVariable.ToUpper()];

                    case "DAS":
                    case "DS":


                        CustomProperty ret = new CustomProperty();
                        //Is it array index syntax? 
                        if (docVariable.Contains('[') && docVariable.Contains(']'))
                        {
                            // The array syntax selects a record. For "Weight[3]", indexStart is 6
                            // and indexEnd is 8, so Substring(7, 1) yields record 3 and the column
                            // name becomes "Weight". The data source's ActiveRecordIndex is also
                            // moved to that record.
                            int indexStart = docVariable.IndexOf('[');
                            int indexEnd = docVariable.IndexOf(']');

                            int recordIndex = Convert.ToInt32(docVariable.Substring(indexStart + 1, indexEnd - indexStart - 1));

                            docVariable = docVariable.Substring(0, indexStart);


                            ret.Value = project.DataSource(ownerName).GetColumnValue(docVariable, recordIndex);
                            project.DataSource(ownerName).ActiveRecordIndex = recordIndex;
                            // A binary column reads back as the text "System.Byte[]", the name a
                            // byte array prints as. Such a value is marked Image and its bytes are
                            // fetched, so Render shows it through insertCustomPropertyImage.
                            if (ret.Value == "System.Byte[]")
                            {
                                ret.Type = CustomProperty.PropertyType.Image;
                                ret.BValue = (byte[])project.DataSource(ownerName).GetColumnValueB(docVariable, recordIndex);
                            }
                        }
                        else
                        {
                            ret.Value = project.DataSource(ownerName).GetColumnValue(docVariable);
                            if (ret.Value == "System.Byte[]")
                            {
                                ret.Type = CustomProperty.PropertyType.Image;
                                ret.BValue = project.DataSource(ownerName).GetColumnValueB(docVariable);
                            }
                        }

                        return ret;

                    // Example: "Job Information.Client" upper-cases to "JOB INFORMATION.CLIENT"
                    // and is looked up as "CLIENT". A missing key returns null directly rather
                    // than through the catch.
                    case "PRJ":
                        // The key is checked and read with "JOB INFORMATION." removed.
                        if (project.BaseProperties.CustomProperties.ContainsKey(docVariable.ToUpper().Replace("JOB INFORMATION.", "")))
                            return project.BaseProperties.CustomProperties[docVariable.ToUpper().Replace("JOB INFORMATION.", "")];
                        else
                            return null;
                  
                    case "CMP":
                        return project.Layout.Component.BaseProperties.CustomProperties[docVariable.ToUpper()];

                    default:

                        // Any other owner type reads project properties with the same prefix
                        // removal as PRJ, but without the key check.
                        return project.BaseProperties.CustomProperties[docVariable.ToUpper().Replace("JOB INFORMATION.", "")];

                }
            }
            catch
            {
                return null;
            }

        }

        /// <summary>
        /// Gathers the tubes of each section the drawing shows. Names come from the SECTION_NAME
        /// tags of TSV objects and from the visible entries of each VM2 multi-view, and each named
        /// section's tubes are appended in that order. Returns null when any step throws, and
        /// RenderDatasourceLegends replaces that with all layout tubes.
        /// </summary>
        private List<Tube> collectTubesFromViews(MetaDraw md, TubeProUI.Project project)
        {
            try
            {

                md.Current = ObjHandle.MainContainer;
                List<string> sectionNames = new List<string>();

                md.FindObjectTags("TSV", "", FindTagsFlags.mmTag | FindTagsFlags.tvString);
                while (md.Current != ObjHandle.Null)
                {
                    string name = md.get_ObjTags("SECTION_NAME").ToString();
                    // Names are kept unique, so a section shown by both a tube map and a
                    // multi-view adds its tubes once.
                    if (!sectionNames.Contains(name))
                        sectionNames.Add(name);


                    md.FindObjectTags("TSV", "", FindTagsFlags.mmTag | FindTagsFlags.tvString | FindTagsFlags.fstFind);
                }

                md.Current = ObjHandle.MainContainer;

                md.FindObjectTags("VM2", "", FindTagsFlags.mmTag | FindTagsFlags.tvString);
                while (md.Current != ObjHandle.Null)
                {
                    GUI.Views.MultiView2D v = project.MultiView2D(md.get_ObjTags("VIEW_NAME").ToString());
                    if (v == null)
                        v = (GUI.Views.MultiView2D)project.Layout.MultiView2Ds[Convert.ToInt32(md.get_ObjTags("VIEW_INDEX").ToString())];
                    foreach (KeyValuePair<string, GUI.Views.MultiView2D.ViewItem> pair in v.Views)
                    {
                        // Hidden views of a multi-view add no section.
                        if (pair.Value.Visible)
                            if (!sectionNames.Contains(pair.Value.View.Section.Name))
                                sectionNames.Add(pair.Value.View.Section.Name);
                    }


                    md.FindObjectTags("VM2", "", FindTagsFlags.mmTag | FindTagsFlags.tvString | FindTagsFlags.fstFind);
                }

                List<Tube> alltubes = new List<Tube>();

                foreach (string name in sectionNames)
                {

                    alltubes.AddRange(project.Layout.Section(name).GetAllTubes());
                }
                return alltubes;
            }
            catch
            {
                return null;
            }
        }
    }
}
