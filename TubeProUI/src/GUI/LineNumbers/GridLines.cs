/*
 * Draws row and column labelling for a 2D tube-section view into a MetaDraw picture: guide lines
 * beside each labelled row and above or below each labelled column, plus the label text.
 * DrawRowLines_Horz and DrawColLines_Horz each set font, text and line attributes while the static
 * group is the current object. They then walk the section's rows or columns in numbering order and
 * choose which ones get a label from the interval, start-value and first/last settings. Each
 * chosen row or column goes to drawRow_Horz or drawCol_Horz, which scale tube coordinates by
 * layout.dscale, mirror them across the plot width for a rear view, and add line and text objects.
 * The text comes from getRowText_Horz, getRowText_HorzRear or getColText_Horz. Rows are done in
 * two passes, left side then right side, and columns in two, top then bottom.
 */
using WELRONEX.MetaDraw;
using RENREDOR.TubePro.Classes;
using System.Linq;

namespace GUI.LineNumbers
{
    /// <summary>
    /// Keeps sectionX/sectionY and the Min/Max fields between calls; every drawing setting is read
    /// fresh from the View2D passed to each Draw method.
    /// </summary>
    public class GridLines
    {
        #region Public 

        /// <summary>
        /// Scaled, truncated X of the section's leftmost tube and Y of its topmost tube,
        /// overwritten on every DrawRowLines_Horz call.
        /// </summary>
        public int sectionX;
        public int sectionY;

        #region Row Numbering


        /// <summary>
        /// Labels rows on both sides of the section in two passes over all rows. The first pass
        /// passes each row's leftmost tube with drawLeft true, and the second passes its rightmost
        /// tube with drawLeft false. Each pass applies its own alignment and line colour first.
        /// drawAsVisible and calcMinMax are not read here.
        /// </summary>
        public void DrawRowLines_Horz(MetaDraw md, GUI.Views.View2D layout, bool drawAsVisible = true, bool calcMinMax = false)
        {
            // Multiplier on the scaled font size; both branches give 1.5.
            double FontScale = 1.5;
            if (layout.MultiView != null) FontScale = 1.5;
            int cnt = 0;
            // leftX and rightX are the section's outermost tube X positions; drawRow_Horz uses
            // them to end every non-short line at the same place.
            double topY = layout.Section.TopMostTube.Y;
            double leftX = layout.Section.LeftMostTube.X;
            sectionX = (int)(leftX * (layout.dscale));
            sectionY = (int)(topY * (layout.dscale));
            double rightX = layout.Section.RightMostTube.X;

            // The font, text and line attributes below are set while the static group is current,
            // and the previously current object is put back at the end of the block, so callers
            // keep their current object.
            ObjHandle origIdx = md.Current;
            md.Current = ObjHandle.OBJ_STATICGROUP;
            md.FontName = layout.Font.Name;

            // Font size follows the picture width relative to FontScaleWidth, e.g. size 10,
            // PicWidth 2000, FontScaleWidth 1000 gives 10 * 2 * 1.5 = 30.
            md.FontSize = (float)((layout.Font.Size) * (md.PicWidth / layout.FontScaleWidth) * FontScale);
            md.FontItalic = layout.Font.Italic;
            md.FontBold = layout.Font.Bold;
            md.FontUnderline = layout.Font.Underline;
            md.FontStrikethru = layout.Font.Strikeout;
            md.FillStyle = FillStyle.Solid;
            // Left-side labels are right-justified so the text ends at its anchor beside the line;
            // in a rear view drawRow_Horz mirrors these positions to the other side, so the
            // justification flips to LEFTJUST.
            if (layout.BaseProperties.CustomProperty("View Direction", true).Value == "Rear")
                md.TextHAlign = TextHAlign.LEFTJUST;
            else
                md.TextHAlign = TextHAlign.RIGHTJUST;
            md.TextVAlign = TextVAlign.CENTERJUST;
            md.TextStyle = TextStyle.SINGLELINESTACK;
            md.LineStyle = LineStyle.DOT;


            md.FillStyle = FillStyle.Solid;
            md.TextColor = layout.RowTextColor;
            md.set_LinkStyle(LinkIndex.MD_LINK1_INDEX, LinkStyle.NOBEND);
            md.LineColor = layout.RowLineColor;
            md.Current = origIdx;
            int startRow = 0;
            int lastRow;
            // startRow is the list index visited first and lastRow is the assigned row number of
            // the row visited last. For BottomToTop the walk starts at the end of Rows and
            // finishes at Rows[0]. Every row must have at least one tube, since Tubes[0] is read.
            if (layout.Section.RowNumberOrder == Section.RowNumberOrderEnum.BottomToTop) //rows are arranged bottom to top.
            {
                startRow = layout.Section.Rows.Count - 1;
                lastRow = layout.Section.Rows[0].Tubes[0].AssignedRowIndex;
            }
            else
            {
                startRow = 0;
                lastRow = layout.Section.Rows.Last().Tubes[0].AssignedRowIndex;
            }

            // The loop counter only limits the walk to Rows.Count steps; the row actually visited
            // is Rows[startRow], which moves one place per step in numbering order.
            for (int i = 0; i < layout.Section.Rows.Count; i++)
            {
                Row row = layout.Section.Rows[startRow];
                cnt = row.Tubes[0].AssignedRowIndex;

                // A row qualifies when its assigned number is a multiple of RowNumberInterval,
                // equals StartAddingRowNumbersValue, is the last row, or the interval is 1.
                // Example: rows 1 to 12, interval 5, start value 1: rows 1, 5, 10 and 12 qualify.
                if (cnt % layout.RowNumberInterval == 0 ||
                   cnt == layout.StartAddingRowNumbersValue ||
                   cnt == lastRow ||
                   layout.RowNumberInterval == 1)
                {
                    // The last row, when last-row labels are off and it is not on the interval,
                    // ends the pass. It is the final row visited, so nothing is lost by breaking.
                    if ((cnt == lastRow && !layout.RowAddNumberForLastRow && (cnt % layout.RowNumberInterval != 0)))
                        break;
                    // Covers the last row that does fall on the interval: with last-row labels off
                    // it is still left unlabelled. In the example above, row 12 gets a label only
                    // when RowAddNumberForLastRow is set.
                    if (!(cnt == lastRow & !layout.RowAddNumberForLastRow))
                    {
                        // Row number 1 gets a label only if RowAddNumberForFirstRow is set, even
                        // when it matched the start value.
                        if (cnt != 1 || layout.RowAddNumberForFirstRow)
                            drawRow_Horz(md, layout, cnt, leftX, rightX, row.LeftMostTube, true);
                    }
                }
                // Moves up through the list for TopToBottom and down otherwise, matching the start
                // index chosen above.
                if (layout.Section.RowNumberOrder == Section.RowNumberOrderEnum.TopToBottom)
                    startRow++;
                else
                    startRow--;
            }

            //Do right side
            origIdx = md.Current;
            // Right-side pass: the same attribute block as the left pass, with the static group
            // made current again and then restored.
            md.Current = ObjHandle.OBJ_STATICGROUP;
            md.FillStyle = FillStyle.Solid;

            // Mirror of the left-side rule: right-side text starts at its anchor in a front view
            // and ends at it in a rear view.
            if (layout.BaseProperties.CustomProperty("View Direction", true).Value == "Rear")
                md.TextHAlign = TextHAlign.RIGHTJUST;
            else
                md.TextHAlign = TextHAlign.LEFTJUST;

            md.TextStyle = TextStyle.NORMAL;
            md.TextVAlign = TextVAlign.CENTERJUST;
            md.TextColor = layout.RowTextColor;
            md.TextStyle = TextStyle.SINGLELINESTACK;
            md.LineStyle = LineStyle.DOT;
            md.set_LinkStyle(LinkIndex.MD_LINK1_INDEX, LinkStyle.NOBEND);
            // The right-side lines take their own colour, RowRightLineColor, so the two sides can
            // differ.
            md.LineColor = layout.RowRightLineColor;
            md.Current = origIdx;

            // Start index and last row are recomputed the same way because startRow was moved by
            // the first pass.
            if (layout.Section.RowNumberOrder == Section.RowNumberOrderEnum.BottomToTop) //rows are arranged bottom to top.
            {
                startRow = layout.Section.Rows.Count - 1;
                lastRow = layout.Section.Rows[0].Tubes[0].AssignedRowIndex;
            }
            else
            {
                startRow = 0;
                lastRow = layout.Section.Rows.Last().Tubes[0].AssignedRowIndex;
            }
            cnt = 0;

            for (int i = 0; i < layout.Section.Rows.Count; i++)
            {
                Row row = layout.Section.Rows[startRow];
                cnt = row.Tubes[0].AssignedRowIndex;

                if (cnt % layout.RowNumberInterval == 0 ||
                   cnt == layout.StartAddingRowNumbersValue ||
                   cnt == lastRow ||
                   layout.RowNumberInterval == 1)
                {
                    if ((cnt == lastRow && !layout.RowAddNumberForLastRow && (cnt % layout.RowNumberInterval != 0)))
                        break;
                    if (!(cnt == lastRow & !layout.RowAddNumberForLastRow))
                    {
                        if (cnt != 1 || layout.RowAddNumberForFirstRow)
                            drawRow_Horz(md, layout, cnt, leftX, rightX, row.RightMostTube, false);
                    }
                }

                if (layout.Section.RowNumberOrder == Section.RowNumberOrderEnum.TopToBottom)
                    startRow++;
                else
                    startRow--;
            }
        }


        /// <summary>
        /// Adds one row's guide line and label for one side. t1 is the row's outermost tube on that
        /// side, and leftX/rightX are section extremes in model units. The line is horizontal at
        /// the tube's Y, running from the tube edge outward by a length that is a multiple of the
        /// tube OD.
        /// </summary>
        private void drawRow_Horz(MetaDraw md, GUI.Views.View2D layout, int cnt, double leftX, double rightX, Tube t1, bool drawLeft)
        {
            // Any exception while building this row's objects is swallowed, so that row may be
            // left with no line or text, and the caller's loop carries on to the next row.
            try
            {
                string leftTxt;
                string rightTxt;
                double lengthAdj = 1;
                // For SI unit sets every length computed below is scaled by 1/25.4; the tube
                // coordinates used for positions are not.
                if (layout.Section.Layout.UnitSet == TubeLayout.UnitSetEnum.SI)
                    lengthAdj = 1 / 25.4;

                // Line lengths are multiples of the section tube OD. Example: TubeOD 1,
                // RowLineLength 2, dscale 100, non-SI gives 200 drawing units.
                double lineLength = layout.Section.TubeOD * layout.RowLineLength * layout.dscale *lengthAdj;
                double lineLengthRight = layout.Section.TubeOD * layout.RowRightLineLength * layout.dscale * lengthAdj;
                double tubeOD = layout.Section.TubeOD * layout.dscale * lengthAdj;
                int x1 = 0;
                // y1 and y2 are the same, so every row line is horizontal at the tube's centre
                // height.
                int y1 = (int)(t1.Y * (layout.dscale * 1));
                int y2 = (int)(t1.Y * (layout.dscale * 1));
                int x2 = 0;
                // rx1 and rx2 are the left and right edges of the tube, where the left and right
                // lines start.
                int rx1 = (int)((t1.X * (layout.dscale * 1)) - tubeOD / 2);
                int rx2 = (int)((t1.X * (layout.dscale * 1)) + tubeOD / 2);
                // Short lines end lineLength beyond this row's own outer tube; otherwise they end
                // beyond the section's outermost tube, so all rows line up. Example with dscale
                // 100, tubeOD 100, lineLength 200, t1.X 3, leftX 1: short gives x1 = 300 - 200 -
                // 50 = 50, long gives x1 = 100 - 200 - 50 = -150.
                if (layout.RowDrawShortLines)
                    x1 = (int)((t1.X * (layout.dscale * 1)) - lineLength - tubeOD / 2);
                else
                    x1 = (int)((leftX * (layout.dscale * 1)) - lineLength - tubeOD / 2);
                // Same choice for the right end, using the right-side length and rightX.
                if (layout.RowDrawShortLinesRight)
                    x2 = (int)((t1.X * (layout.dscale * 1)) + lineLengthRight + tubeOD / 2);
                else
                    x2 = (int)((rightX * (layout.dscale * 1)) + lineLengthRight + tubeOD / 2);
                bool isBackSide = layout.BaseProperties.CustomProperty("View Direction", true).Value == "Rear";
                int textRightToLeft = 1;
                // Rear view mirrors every X across plotAreaWidth and shifts it by one tube OD,
                // e.g. width 1000, x1 50, tubeOD 100 gives 1050. textRightToLeft flips the side on
                // which text is offset from the line end.
                if (isBackSide)
                {
                    x1 = (int)(layout.plotAreaWidth) - x1 + (int)tubeOD;
                    rx1 = (int)(layout.plotAreaWidth) - rx1 + (int)tubeOD;
                    x2 = (int)(layout.plotAreaWidth) - x2 + (int)tubeOD;
                    rx2 = (int)(layout.plotAreaWidth) - rx2 + (int)tubeOD;
                    textRightToLeft = -1;
                }
                #region Left Side
                // Chooses from RowLineType which side gets a line on this call. Left, LeftMiddle
                // and LeftRightMiddle draw only on the left pass, Right only on the right pass,
                // and LeftRight on both.
                switch (layout.RowLineType)
                {
                    case GUI.Views.View2D.RowLineTypeEnum.Left:
                        {
                            if (drawLeft)
                            {
                                // The line is added while the dotted style set by the caller is in
                                // force; SOLID is assigned only after AddObject.
                                md.AddObject(ObjectTypes.TwoPointLine, rx1, y1, x1, y2);
                                md.LineStyle = LineStyle.SOLID;
                            }
                            break;
                        }
                    case GUI.Views.View2D.RowLineTypeEnum.LeftMiddle:
                        {
                            if (drawLeft)
                            {
                                md.AddObject(ObjectTypes.TwoPointLine, rx1, y1, x1, y2);
                                md.LineStyle = LineStyle.SOLID;
                            }
                            break;
                        }
                    case GUI.Views.View2D.RowLineTypeEnum.LeftRightMiddle:
                        {
                            if (drawLeft)
                            {
                                md.AddObject(ObjectTypes.TwoPointLine, rx1, y1, x1, y2);
                                md.LineStyle = LineStyle.SOLID;
                            }
                            break;
                        }
                    // The only type that draws on both passes, from rx1 to x1 on the left and from
                    // rx2 to x2 on the right.
                    case GUI.Views.View2D.RowLineTypeEnum.LeftRight:
                        {
                            if (drawLeft)
                            {
                                md.AddObject(ObjectTypes.TwoPointLine, rx1, y1, x1, y2);
                                md.LineStyle = LineStyle.SOLID;
                            }
                            else
                            {
                                md.AddObject(ObjectTypes.TwoPointLine, rx2, y2, x2, y2);
                                md.LineStyle = LineStyle.SOLID;
                            }
                            break;
                        }
                    // Draws only during the right-side pass, from the tube's right edge out to x2.
                    case GUI.Views.View2D.RowLineTypeEnum.Right:
                        {
                            if (!drawLeft)
                            {
                                md.AddObject(ObjectTypes.TwoPointLine, rx2, y2, x2, y2);
                                md.LineStyle = LineStyle.SOLID;
                            }
                            break;
                        }
                    // No row line is added here for a full grid; labels are still drawn below.
                    case GUI.Views.View2D.RowLineTypeEnum.FullGrid:
                        {
                            //Vertical in MultiView is done in drawSectionOnLayout.
                            break;
                        }
                }
                #endregion
                #region Draw Left Side Text
                // Text is independent of the line type: a side with no line can still get a label
                // if its text type is not None.
                if (drawLeft)
                {
                    if (layout.RowLeftTextType != GUI.Views.View2D.RowTextTypeEnum.None)
                    {
                        leftTxt = getRowText_Horz(cnt, t1.Row, t1, layout, layout.RowLeftTextType);

                        if (leftTxt != "")
                        {
                            // The text anchor is a single point half a tube OD beyond the line
                            // end: left of x1 in a front view, right of the mirrored x1 in a rear
                            // view.
                            md.AddObject(ObjectTypes.TextDiamond, (int)(x1 - (tubeOD / 2) * textRightToLeft), y1, (int)(x1 - (tubeOD / 2) * textRightToLeft), y1);
                            md.Text = leftTxt;
                        }
                    }
                }
                else
                {
                    if (layout.RowRightTextType != GUI.Views.View2D.RowTextTypeEnum.None)
                    {
                        // Right-side labels use getRowText_HorzRear, which reads the RowRight
                        // settings.
                        rightTxt = getRowText_HorzRear(cnt, t1.Row, t1, layout, layout.RowRightTextType);

                        if (rightTxt != "")
                        {
                            // Same single-point anchor on the right, half a tube OD beyond x2 in
                            // the direction set by textRightToLeft.
                            md.AddObject(ObjectTypes.TextDiamond, (int)(x2 + (tubeOD / 2) * textRightToLeft), y2, (int)(x2 + (tubeOD / 2) * textRightToLeft), y2);
                            md.Text = rightTxt;
                        }
                    }
                }
                #endregion
            }
            catch
            {

            }
        }

        /// <summary>
        /// Builds the left-side row label from RowLeftTextPrefix, a row number, and for some types
        /// a tube number or the row's tube count. Numbers go through SectionUtilities.GetNumber
        /// with the left-side letters flags. With UseAssignedRowIndex the tube's assigned indices
        /// are used instead of cnt.
        /// </summary>
        public string getRowText_Horz(int cnt, Row r, Tube t, GUI.Views.View2D layout, GUI.Views.View2D.RowTextTypeEnum tType)
        {

            string val = string.Empty;
            // Side effect: every call stores the count-based row number in the row's DisplayIndex,
            // even when the label itself uses AssignedRowIndex. Only left-side labels set it.
            r.DisplayIndex = SectionUtilities.GetNumber(cnt - 1 + layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters);
            switch (tType)
            {
                case GUI.Views.View2D.RowTextTypeEnum.Row:
                    {// Row Name
                        // Count-based numbering shifts by RowStartNumber, e.g. cnt 5 gives
                        // GetNumber(5) with RowStartNumber 1 and GetNumber(4) with RowStartNumber
                        // 0.
                        if (layout.Section.UseAssignedRowIndex==false)
                            val = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(cnt - 1 + layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters);
                        else
                            val = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowLeftRowNumbersAsLetters);
                        break;
                    }
                case GUI.Views.View2D.RowTextTypeEnum.RowTube:
                    {// Row Name, Tube Name
                        // The compound form is prefix, row number, ", ", suffix, tube number; the
                        // tube number is offset by TubeStartNumber - 1 in both branches.
                        if (layout.Section.UseAssignedRowIndex == false)
                            val = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(cnt - 1 + layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters) + ", " + layout.RowLeftTextSuffix + SectionUtilities.GetNumber(t.TubeIndex + layout.TubeStartNumber - 1, layout.RowLeftTubeNumbersAsLetters);
                        else
                            val = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowLeftRowNumbersAsLetters) + ", " + layout.RowLeftTextSuffix + SectionUtilities.GetNumber(t.AssignedTubeIndex + layout.TubeStartNumber - 1, layout.RowLeftTubeNumbersAsLetters);
                        break;
                    }
                case GUI.Views.View2D.RowTextTypeEnum.RowTubeCount:
                    {// Row Name, Tube Count
                        if (layout.Section.UseAssignedRowIndex == false)
                            val = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(cnt - 1 + layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters) + ", " + layout.RowLeftTextSuffix + r.TubeCount;
                        else
                            val = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowLeftRowNumbersAsLetters) + ", " + layout.RowLeftTextSuffix + r.TubeCount;
                        break; //Row name and Tube Count
                    }
                case GUI.Views.View2D.RowTextTypeEnum.TubeCount:
                    {
                        // This case has no prefix; the suffix is still added by the final return.
                        val = r.TubeCount.ToString();//Tube Count
                        break;
                    }
                case GUI.Views.View2D.RowTextTypeEnum.URow:
                    {   // U Bend Row Name
                        // For tubes with a BendFromTube the row is counted from the other end:
                        // with 10 rows, cnt 3 and RowStartNumber 1 the label is 10 - 3 + 1 = 8
                        // instead of 3, and cnt 1 maps to 10.
                        if (t.BendFromTube != null)
                        {
                            int reversedRow = r.Section.Rows.Count - cnt;
                            if (layout.Section.UseAssignedRowIndex == false)
                                val = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(reversedRow + layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters);
                            else
                                val = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowLeftRowNumbersAsLetters);
                        }
                        else
                        {
                            if (layout.Section.UseAssignedRowIndex == false)
                                val = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(cnt - 1 + layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters);
                            else
                                val = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowLeftRowNumbersAsLetters);
                        }
                        break;
                    }
                case GUI.Views.View2D.RowTextTypeEnum.URowTube:
                    {   // Bend/Row Name,Tube Name
                        if (t.BendFromTube != null)
                        {
                            int reversedRow = r.Section.Rows.Count - cnt;
                            if (layout.Section.UseAssignedRowIndex == false)
                                val = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(reversedRow + layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters) + ", " + layout.RowLeftTextSuffix + SectionUtilities.GetNumber(t.TubeIndex + layout.TubeStartNumber - 1, layout.RowLeftTubeNumbersAsLetters);
                            else
                                val = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowLeftRowNumbersAsLetters) + ", " + layout.RowLeftTextSuffix + SectionUtilities.GetNumber(t.AssignedTubeIndex + layout.TubeStartNumber - 1, layout.RowLeftTubeNumbersAsLetters);
                        }
                        else
                        {
                            if (layout.Section.UseAssignedRowIndex == false)
                                val = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(cnt - 1 + layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters) + ", " + layout.RowLeftTextSuffix + SectionUtilities.GetNumber(t.TubeIndex + layout.TubeStartNumber - 1, layout.RowLeftTubeNumbersAsLetters);
                            else
                                val = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowLeftRowNumbersAsLetters) + ", " + layout.RowLeftTextSuffix + SectionUtilities.GetNumber(t.AssignedTubeIndex + layout.TubeStartNumber - 1, layout.RowLeftTubeNumbersAsLetters);
                        }
                        break;
                    }
                case GUI.Views.View2D.RowTextTypeEnum.URowTubeCount:
                    {   // Bend/Row Name,
                        if (t.BendFromTube != null)
                        {
                            int reversedRow = r.Section.Rows.Count - cnt;
                            if (layout.Section.UseAssignedRowIndex == false)
                                val = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(reversedRow + layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters) + ", " + layout.RowLeftTextSuffix + r.TubeCount;
                            else
                                val = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowLeftRowNumbersAsLetters) + ", " + layout.RowLeftTextSuffix + r.TubeCount;
                        }
                        else
                        {
                            if (layout.Section.UseAssignedRowIndex == false)
                                val = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(cnt - 1 + layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters) + ", " + layout.RowLeftTextSuffix + r.TubeCount;
                            else
                                val = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowLeftRowNumbersAsLetters) + ", " + layout.RowLeftTextSuffix + r.TubeCount;
                        }
                        break;
                    }
            }
            // RowLeftTextSuffix is appended to every result, so compound labels carry it both
            // after the comma and at the end. A type with no case returns just the suffix, which
            // drawRow_Horz does not treat as empty unless the suffix is empty.
            return val + layout.RowLeftTextSuffix;
        }
        /// <summary>
        /// Right-side counterpart of getRowText_Horz, using the RowRight prefix, suffix and letters
        /// flags, returning from each case, and leaving DisplayIndex untouched. Where the suffix
        /// appears differs by case.
        /// </summary>
        public string getRowText_HorzRear(int cnt, Row r, Tube t, GUI.Views.View2D layout, GUI.Views.View2D.RowTextTypeEnum tType)
        {

            switch (tType)
            {
                case GUI.Views.View2D.RowTextTypeEnum.Row:
                    {// Row Name
                        // Only the Row, RowTube and RowTubeCount cases end with
                        // RowRightTextSuffix.
                        if (layout.Section.UseAssignedRowIndex==false)
                            return (layout.RowRightTextPrefix + SectionUtilities.GetNumber(cnt - 1 + layout.RowStartNumber, layout.RowRightRowNumbersAsLetters) + layout.RowRightTextSuffix);
                        else
                            return (layout.RowRightTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowRightRowNumbersAsLetters) + layout.RowRightTextSuffix);
                    }
                case GUI.Views.View2D.RowTextTypeEnum.RowTube:
                    {// Row Name, Tube Name
                        if (layout.Section.UseAssignedRowIndex == false)
                            return layout.RowRightTextPrefix + SectionUtilities.GetNumber(cnt - 1 + layout.RowStartNumber, layout.RowRightRowNumbersAsLetters) + ", " + layout.RowRightTextSuffix + SectionUtilities.GetNumber(t.TubeIndex + layout.TubeStartNumber - 1, layout.RowRightTubeNumbersAsLetters) + layout.RowRightTextSuffix;
                        else
                            return layout.RowRightTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowRightRowNumbersAsLetters) + ", " + layout.RowRightTextSuffix + SectionUtilities.GetNumber(t.AssignedTubeIndex + layout.TubeStartNumber - 1, layout.RowRightTubeNumbersAsLetters) + layout.RowRightTextSuffix;
                    }
                case GUI.Views.View2D.RowTextTypeEnum.RowTubeCount:
                    {// Row Name, Tube Count
                        if (layout.Section.UseAssignedRowIndex == false)
                            return layout.RowRightTextPrefix + SectionUtilities.GetNumber(cnt - 1 + layout.RowStartNumber, layout.RowRightRowNumbersAsLetters) + ", " + layout.RowRightTextSuffix + r.TubeCount + layout.RowRightTextSuffix;//Row name and Tube Count
                        else
                            return layout.RowRightTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowRightRowNumbersAsLetters) + ", " + layout.RowRightTextSuffix + r.TubeCount + layout.RowRightTextSuffix;//Row name and Tube Count
                    }
                // Tube count with the prefix and no suffix.
                case GUI.Views.View2D.RowTextTypeEnum.TubeCount:
                    {
                        return layout.RowRightTextPrefix + r.TubeCount;//Tube Count
                    }
                case GUI.Views.View2D.RowTextTypeEnum.URow:
                    {   // U Bend Row Name
                        // Same reversed counting for bent tubes as on the left side: Rows.Count -
                        // cnt + RowStartNumber.
                        if (t.BendFromTube != null)
                        {
                            int reversedRow = r.Section.Rows.Count - cnt;
                            if (layout.Section.UseAssignedRowIndex == false)
                                return (layout.RowRightTextPrefix + SectionUtilities.GetNumber(reversedRow + layout.RowStartNumber, layout.RowRightRowNumbersAsLetters));
                            else
                                return (layout.RowRightTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowRightRowNumbersAsLetters));
                        }
                        else
                        {
                            if (layout.Section.UseAssignedRowIndex == false)
                                return (layout.RowRightTextPrefix + SectionUtilities.GetNumber(cnt - 1 + layout.RowStartNumber, layout.RowRightRowNumbersAsLetters));
                            else
                                return (layout.RowRightTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowRightRowNumbersAsLetters));
                        }
                    }
                case GUI.Views.View2D.RowTextTypeEnum.URowTube:
                    {   // Bend/Row Name,Tube Name
                        if (t.BendFromTube != null)
                        {
                            int reversedRow = r.Section.Rows.Count - cnt;
                            if (layout.Section.UseAssignedRowIndex == false)
                                return (layout.RowRightTextPrefix + SectionUtilities.GetNumber(reversedRow + layout.RowStartNumber, layout.RowRightRowNumbersAsLetters) + ", " + layout.RowRightTextSuffix + SectionUtilities.GetNumber(t.TubeIndex + layout.TubeStartNumber - 1, layout.RowRightTubeNumbersAsLetters));
                            else
                                return (layout.RowRightTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowRightRowNumbersAsLetters) + ", " + layout.RowRightTextSuffix + SectionUtilities.GetNumber(t.AssignedTubeIndex + layout.TubeStartNumber - 1, layout.RowRightTubeNumbersAsLetters));
                        }
                        else
                        {
                            if (layout.Section.UseAssignedRowIndex == false)
                                return (layout.RowRightTextPrefix + SectionUtilities.GetNumber(cnt - 1 + layout.RowStartNumber, layout.RowRightRowNumbersAsLetters) + ", " + layout.RowRightTextSuffix + SectionUtilities.GetNumber(t.TubeIndex + layout.TubeStartNumber - 1, layout.RowRightTubeNumbersAsLetters));
                            else
                                return (layout.RowRightTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowRightRowNumbersAsLetters) + ", " + layout.RowRightTextSuffix + SectionUtilities.GetNumber(t.AssignedTubeIndex + layout.TubeStartNumber - 1, layout.RowRightTubeNumbersAsLetters));
                        }
                    }
                case GUI.Views.View2D.RowTextTypeEnum.URowTubeCount:
                    {   // Bend/Row Name,
                        if (t.BendFromTube != null)
                        {
                            int reversedRow = r.Section.Rows.Count - cnt;
                            if (layout.Section.UseAssignedRowIndex == false)
                                return (layout.RowRightTextPrefix + SectionUtilities.GetNumber(reversedRow + layout.RowStartNumber, layout.RowRightRowNumbersAsLetters) + ", " + layout.RowRightTextSuffix + r.TubeCount);
                            else
                                return (layout.RowRightTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowRightRowNumbersAsLetters) + ", " + layout.RowRightTextSuffix + r.TubeCount);
                        }
                        else
                        {
                            if (layout.Section.UseAssignedRowIndex == false)
                                return (layout.RowRightTextPrefix + SectionUtilities.GetNumber(cnt - 1 + layout.RowStartNumber, layout.RowRightRowNumbersAsLetters) + ", " + layout.RowRightTextSuffix + r.TubeCount);
                            else
                                return (layout.RowRightTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowRightRowNumbersAsLetters) + ", " + layout.RowRightTextSuffix + r.TubeCount);
                        }
                    }
            }

            // Types with no case yield an empty string, so drawRow_Horz adds no text object.
            return string.Empty;
        }
        #endregion

        #region Col Numbering
        /// <summary>
        /// Labels columns above and below the section in two passes over all columns. The top pass
        /// passes each column's topmost tube and the bottom pass its bottommost tube. drawAsVisible
        /// and calcMinMax are not read here.
        /// </summary>
        public void DrawColLines_Horz(MetaDraw md, GUI.Views.View2D layout, bool drawAsVisible = true, bool calcMinMax = false)
        {
            double FontScale = 1.5;
            if (layout.MultiView != null) FontScale = 1.5;

            int cnt = 0;
            // Nothing is drawn unless a top line type, a top or bottom text type, or a full row
            // grid is set.
            if (layout.TubeTopLineType != GUI.Views.View2D.TubeLineTypeEnum.None ||
                layout.TubeTopTextType != GUI.Views.View2D.TubeTextTypeEnum.None ||
                layout.TubeBottomTextType != GUI.Views.View2D.TubeTextTypeEnum.None ||
                layout.RowLineType == GUI.Views.View2D.RowLineTypeEnum.FullGrid)
            {
                // Despite the names, origin and height are the Y positions of the topmost and
                // bottommost tubes; they become topY and bottomY in drawCol_Horz.
                double origin = layout.Section.TopMostTube.Y;
                double height = layout.Section.BottomMostTube.Y;
                ObjHandle origIdx = md.Current;
                md.Current = ObjHandle.OBJ_STATICGROUP;
                md.FontName = layout.Font.Name;

                md.FontSize = (float)((layout.Font.Size) * (md.PicWidth / layout.FontScaleWidth) * FontScale);
                md.FontItalic = layout.Font.Italic;
                md.FontBold = layout.Font.Bold;
                md.FontUnderline = layout.Font.Underline;
                md.FontStrikethru = layout.Font.Strikeout;
                // Top labels are centred on the column and bottom-justified so the text sits above
                // its anchor; the bottom pass switches to TOPJUST.
                md.TextHAlign = TextHAlign.CENTERJUST;
                md.TextVAlign = TextVAlign.BOTTOMJUST;
                md.TextColor = layout.RowTextColor;
                md.TextStyle = TextStyle.SINGLELINESTACK;
                md.LineStyle = LineStyle.DOT;
                md.LineColor = layout.TubeTopLineColor;
                md.Current = origIdx;
                cnt = 1;
                int startTube;
                int lastTube;
                // Any order other than LeftToRight walks Columns from the end, and lastTube is the
                // assigned tube number of the column visited last. Each column needs at least one
                // tube.
                if (layout.Section.TubeNumberOrder != Section.TubeNumberOrderEnum.LeftToRight)
                {
                    startTube = layout.Section.Columns.Count - 1;
                    lastTube = layout.Section.Columns[0].Tubes[0].AssignedTubeIndex;
                }
                else
                {
                    startTube = 0;
                    lastTube = layout.Section.Columns.Last().Tubes[0].AssignedTubeIndex;
                }
                // As with rows, i only counts steps; Columns[startTube] is the column visited.
                for (int i = 0; i < layout.Section.Columns.Count; i++)
                {
                    Column col = layout.Section.Columns[startTube];
                    cnt = col.Tubes[0].AssignedTubeIndex;
                    // Same selection rule as for rows, but using TubeNumberInterval. The
                    // start-value and last-label flags are shared with the row settings.
                    // An interval of 0 labels every column.
                    if (layout.TubeNumberInterval == 0 || cnt % layout.TubeNumberInterval == 0 ||
                        cnt == layout.StartAddingRowNumbersValue ||
                        layout.TubeNumberInterval == 1 ||
                        cnt == lastTube)
                    {
                        // The TubeNumberInterval != 0 test comes before the modulo, so an interval
                        // of 0 never divides by zero here; the same ordering protects the
                        // selection test above.
                        if ((cnt == lastTube && !layout.RowAddNumberForLastRow && (layout.TubeNumberInterval != 0 && cnt % layout.TubeNumberInterval != 0)))
                            break;
                        if (!(cnt == lastTube && !layout.RowAddNumberForLastRow))
                        {
                            if (cnt != 1 || layout.RowAddNumberForLastRow)
                                drawCol_Horz(md, layout, cnt, origin, height, col.TopMostTube, true);
                        }
                    }
                    // Steps backward for any order other than LeftToRight, matching the start
                    // index.
                    if (layout.Section.TubeNumberOrder != Section.TubeNumberOrderEnum.LeftToRight)
                        startTube--;
                    else startTube++;
                }

                #region Do Bottom
                // Bottom pass attributes: TOPJUST puts the text below its anchor, and the bottom
                // lines take TubeBottomLineColor.
                origIdx = md.Current;
                md.Current = ObjHandle.OBJ_STATICGROUP;
                md.TextHAlign = TextHAlign.CENTERJUST;
                md.TextVAlign = TextVAlign.TOPJUST;
                md.TextColor = layout.RowTextColor;
                md.TextStyle = TextStyle.SINGLELINESTACK;
                md.LineStyle = LineStyle.DOT;
                md.LineColor = layout.TubeBottomLineColor;
                md.Current = origIdx;


                // Only the start index is reset; lastTube from the top pass is reused, as the
                // column order has not changed.
                cnt = 1;
                if (layout.Section.TubeNumberOrder != Section.TubeNumberOrderEnum.LeftToRight)
                    startTube = layout.Section.Columns.Count - 1;
                else
                    startTube = 0;

                for (int i = 0; i < layout.Section.Columns.Count; i++)
                {

                    Column col = layout.Section.Columns[startTube];
                    cnt = col.Tubes[0].AssignedTubeIndex;
                    if (layout.TubeNumberInterval == 0 || cnt % layout.TubeNumberInterval == 0 ||
                       cnt == layout.StartAddingRowNumbersValue ||
                       layout.TubeNumberInterval == 1 ||
                       cnt == lastTube)
                    {
                        if ((cnt == lastTube && !layout.RowAddNumberForLastRow && (layout.TubeNumberInterval != 0 && cnt % layout.TubeNumberInterval != 0)))
                            break;
                        if (!(cnt == lastTube && !layout.RowAddNumberForLastRow))
                        {
                            if (cnt != 1 || layout.RowAddNumberForLastRow)
                                drawCol_Horz(md, layout, cnt, origin, height, col.BottomMostTube, false);
                        }
                    }
                    if (layout.Section.TubeNumberOrder != Section.TubeNumberOrderEnum.LeftToRight)
                        startTube--;
                    else startTube++;
                }

                #endregion
            }
        }

        /// <summary>
        /// Adds one column's vertical guide line and label, above the section when drawTop is set
        /// and below it otherwise. t1 is the column's outermost tube on that side. topY and bottomY
        /// are the section's extreme tube Y positions in model units.
        /// </summary>
        private void drawCol_Horz(MetaDraw md, GUI.Views.View2D layout, int cnt, double topY, double bottomY, Tube t1, bool drawTop)
        {
            // Exceptions are swallowed, so a failing column simply gets no line or text and the
            // caller's loop continues.
            try
            {
                string topText;
                string bottomText;
                double lengthAdj = 1;
                if (layout.Section.Layout.UnitSet == TubeLayout.UnitSetEnum.SI)
                    lengthAdj = 1 / 25.4;
                // Line lengths are multiples of the section TubeOD with the SI scaling; odt below
                // uses this tube's own OD without it.
                double lineLength = layout.Section.TubeOD * layout.TubeTopLineLength * layout.dscale*lengthAdj;
                double lineLengthBottom = layout.Section.TubeOD * layout.TubeBottomLineLength * layout.dscale * lengthAdj;
                // x1 and y1 are this tube's centre in drawing units. odt is its OD truncated to
                // int, so odt / 2 is integer division, e.g. 101 / 2 = 50.
                int x1 = (int)(t1.X * (layout.dscale * 1));
                int y1 = (int)(t1.Y * (layout.dscale * 1));
                int odt = (int)(t1.OD * (layout.dscale * 1));
                // y2 is the top edge of the top row and y3 the bottom edge of the bottom row.
                // Example: dscale 100, OD 1, topY 2 gives odt 100 and y2 = 200 - 50 = 150;
                // TubeTopLineLength 1.5 then makes the top line end at 0.
                int y2 = (int)((topY * (layout.dscale * 1)) - odt / 2);
                int y3 = (int)((bottomY * (layout.dscale * 1)) + odt / 2);
                bool isBackSide = layout.BaseProperties.CustomProperty("View Direction", true).Value == "Rear";
                // Rear view mirrors X across plotAreaWidth and shifts it by the tube OD, the same
                // mapping the row lines use.
                if (isBackSide)
                    x1 = (int)(layout.plotAreaWidth) - x1 + odt;
                if (drawTop)
                {
                    // The top line runs from this tube's top edge to lineLength beyond the top
                    // row's edge, so lines from different rows end at one height.
                    if (layout.TubeTopLineType == GUI.Views.View2D.TubeLineTypeEnum.Top || layout.TubeTopLineType == GUI.Views.View2D.TubeLineTypeEnum.TopBottom)
                    {
                        md.AddObject(ObjectTypes.TwoPointLine, x1, y1 - odt / 2, x1, (int)(y2 - lineLength));
                        md.LineStyle = LineStyle.SOLID;
                    }
                    #region Doing Top Text
                    if (layout.TubeTopTextType != GUI.Views.View2D.TubeTextTypeEnum.None)
                    {
                        topText = getColText_Horz(cnt, t1, layout, layout.TubeTopTextType, true);
                        if (topText != "")
                        {
                            // The top text anchor is a further half OD beyond the line end; with
                            // the numbers above it is at -50.
                            md.AddObject(ObjectTypes.TextDiamond, x1, (int)(y2 - lineLength - odt / 2), x1, (int)(y2 - lineLength - odt / 2));
                            md.Text = topText;
                        }
                    }
                    #endregion
                }
                else  // doing bottom side
                {
                    // Bottom lines are controlled by TubeBottomLineType and mirror the top ones,
                    // going past y3 by lineLengthBottom.
                    if (layout.TubeBottomLineType == GUI.Views.View2D.TubeLineTypeEnum.Bottom || layout.TubeBottomLineType == GUI.Views.View2D.TubeLineTypeEnum.TopBottom)
                    {
                        md.AddObject(ObjectTypes.TwoPointLine, x1, y1 + odt / 2, x1, (int)(y3 + lineLengthBottom));
                        md.LineStyle = LineStyle.SOLID;
                    }
                    #region Doing Bottom Text
                    if (layout.TubeBottomTextType != GUI.Views.View2D.TubeTextTypeEnum.None)
                    {
                        bottomText = getColText_Horz(cnt, t1, layout, layout.TubeBottomTextType, false);
                        if (bottomText != "")
                        {
                            // The bottom text anchor is half an OD beyond the bottom line end,
                            // with TOPJUST text hanging below it.
                            md.AddObject(ObjectTypes.TextDiamond, x1, (int)(y3 + lineLengthBottom + odt / 2), x1, (int)(y3 + lineLengthBottom + odt / 2));
                            md.Text = bottomText;
                        }
                    }
                    #endregion
                }
            }
            catch
            {

            }

        }

        /// <summary>
        /// Builds a column label: the tube number alone, or row and tube numbers joined by ", ".
        /// doTop selects the top or bottom letters flag. No prefix or suffix is added.
        /// </summary>
        public string getColText_Horz(int cnt, Tube t, GUI.Views.View2D layout, GUI.Views.View2D.TubeTextTypeEnum tType, bool doTop)
        {
            
            string val = string.Empty;
            switch (tType)
            {
                case GUI.Views.View2D.TubeTextTypeEnum.Tube:
                    {  // Tube Name
                        // The number is cnt shifted by TubeStartNumber, e.g. cnt 4 with
                        // TubeStartNumber 1 gives GetNumber(4).
                        if (doTop)
                            val = SectionUtilities.GetNumber(cnt - 1 + layout.TubeStartNumber, layout.TubeTopRowNumbersAsLetters);
                        else
                            val = SectionUtilities.GetNumber(cnt - 1 + layout.TubeStartNumber, layout.TubeBottomTubeNumbersAsLetters);
                        break;
                    }
                case GUI.Views.View2D.TubeTextTypeEnum.RowTube:
                    {  // Row Name, Tube Name
                        // Count-based row numbers come from the tube's row RowIndex offset by
                        // RowStartNumber. The assigned-index form uses AssignedRowIndex and
                        // AssignedTubeIndex with no start-number offset.
                        if (layout.Section.RowNumberOrder == Section.RowNumberOrderEnum.TopToBottom)
                        {
                            if (doTop)
                                if (layout.Section.UseAssignedRowIndex == false)
                                    val = SectionUtilities.GetNumber(layout.RowStartNumber + t.Row.RowIndex - 1, layout.TubeTopRowNumbersAsLetters) + ", " + SectionUtilities.GetNumber(t.TubeIndex + layout.TubeStartNumber - 1, layout.TubeTopRowNumbersAsLetters);
                                else
                                    val = SectionUtilities.GetNumber(t.AssignedRowIndex, layout.TubeTopRowNumbersAsLetters) + ", " + SectionUtilities.GetNumber(t.AssignedTubeIndex, layout.TubeTopRowNumbersAsLetters);
                            else
                            if (layout.Section.UseAssignedRowIndex == false)
                                val = SectionUtilities.GetNumber(layout.RowStartNumber + t.Row.RowIndex - 1, layout.TubeBottomTubeNumbersAsLetters) + ", " + SectionUtilities.GetNumber(t.TubeIndex + layout.TubeStartNumber - 1, layout.TubeBottomTubeNumbersAsLetters);
                            else
                                val = SectionUtilities.GetNumber(t.AssignedRowIndex, layout.TubeBottomTubeNumbersAsLetters) + ", " + SectionUtilities.GetNumber(t.AssignedTubeIndex, layout.TubeBottomTubeNumbersAsLetters);
                        }
                        else
                        {
                            if (doTop)
                                if (layout.Section.UseAssignedRowIndex == false)
                                    val = SectionUtilities.GetNumber(layout.RowStartNumber + t.Row.RowIndex - 1, layout.TubeTopRowNumbersAsLetters) + ", " + SectionUtilities.GetNumber(t.TubeIndex + layout.TubeStartNumber - 1, layout.TubeTopRowNumbersAsLetters);
                                else
                                    val = SectionUtilities.GetNumber(t.AssignedRowIndex, layout.TubeTopRowNumbersAsLetters) + ", " + SectionUtilities.GetNumber(t.AssignedTubeIndex, layout.TubeTopRowNumbersAsLetters);
                            else
                            if (layout.Section.UseAssignedRowIndex == false)
                                val = SectionUtilities.GetNumber(layout.RowStartNumber + t.Row.RowIndex - 1, layout.TubeBottomTubeNumbersAsLetters) + ", " + SectionUtilities.GetNumber(t.TubeIndex + layout.TubeStartNumber - 1, layout.TubeBottomTubeNumbersAsLetters);
                            else
                                val = SectionUtilities.GetNumber(t.AssignedRowIndex, layout.TubeBottomTubeNumbersAsLetters) + ", " + SectionUtilities.GetNumber(t.AssignedTubeIndex, layout.TubeBottomTubeNumbersAsLetters);
                        }

                        break;
                    }
            }
            // Types with no case return an empty string, which drawCol_Horz skips.
            return val;
        }

        #endregion
        /// <summary>
        /// Minimums start at double.MaxValue and maximums at double.MinValue, the opposite
        /// extremes.
        /// </summary>
        public double MinX = double.MaxValue;
        public double MaxX = double.MinValue;
        public double MinY = double.MaxValue;
        public double MaxY = double.MinValue;
        public GridLines()
        {

        }

        #endregion
    }
}
