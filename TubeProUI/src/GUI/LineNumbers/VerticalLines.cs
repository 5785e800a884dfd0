/*
 * Draws the number labels and leader lines for a 2D tube-section view into a MetaDraw picture,
 * with coordinates scaled by the view's dscale. DrawRowLines_Vert walks the section's Columns in
 * two passes. The first pass calls drawRow_Vert for a vertical line and label off each chosen
 * column's top-most tube, and the second does the same off its bottom-most tube. DrawColLines_Vert
 * does the same for Rows through drawCol_Vert, with horizontal labels at each row's left-most and
 * right-most tube, and mirrors x when the "View Direction" property is "Rear". The loops also
 * write a DisplayIndex onto each column or row they reach. TopRowIndex and BottomRowIndex are set
 * by the draw loops and read by getColText_Vert, so the order in which the two public methods run
 * changes the row numbers in RowTube labels.
 */
using System;
using RENREDOR.TubePro.Classes;
using System.Windows.Forms;
using System.Drawing;
using WELRONEX.MetaDraw;
using Column = RENREDOR.TubePro.Classes.Column;
using Row = RENREDOR.TubePro.Classes.Row;

namespace GUI.LineNumbers
{
    /// <summary>
    /// Holds per-instance state between calls, so TopRowIndex and BottomRowIndex carry over from
    /// one drawing call to the next on the same object.
    /// </summary>
    internal class VerticalLines
    {
        /// <summary>
        /// Start as an empty range: each Min is double.MaxValue and each Max is double.MinValue
        /// (the most negative double).
        /// </summary>
        public double MinX = double.MaxValue, MaxX = double.MinValue, MinY = double.MaxValue, MaxY = double.MinValue;
        /// <summary>
        /// Set at the start of both public draw methods: the section's left-most tube X and
        /// top-most tube Y, times dscale, truncated to int.
        /// </summary>
        public int sectionX, sectionY;
        /// <summary>
        /// -1 means "not yet set". Only the non-TopToBottom branch of DrawRowLines_Vert assigns it,
        /// and only while it is still -1, so once set it keeps that first value for the life of
        /// this instance.
        /// </summary>
        int TopRowIndex = -1;
        /// <summary>
        /// Written by DrawRowLines_Vert (the ColumnIndex of the last column drawn) and by the
        /// reverse-order branch of DrawColLines_Vert (the count of the first row drawn). Whichever
        /// ran last decides what getColText_Vert reads.
        /// </summary>
        int BottomRowIndex=0;

        /// <summary>
        /// Labels the section's columns. Each pass first sets up text and line styles on md, then
        /// walks the columns and calls drawRow_Vert for those picked by the interval rule.
        /// TopToBottom order walks Columns from index 0, and any other order walks from the end, so
        /// counter 1 is then the last column in the list.
        /// </summary>
        public void DrawRowLines_Vert(MetaDraw md, GUI.Views.View2D layout, bool drawAsVisible = true, bool calcMinMax = false)
        {
            // Evaluates to 1.5 whether or not MultiView is set. It enlarges the font in the size
            // formula below.
            double rowNumberScaleFactor = layout.MultiView == null ? 1.5 : 1.5;
            Column r;
            int cnt = 0;
            double sTopY = layout.Section.TopMostTube.Y;
            double sBottomY = layout.Section.BottomMostTube.Y;
            double sLeftX = layout.Section.LeftMostTube.X;
            // Both values are truncated to whole drawing units. For example, a left X of 3.7 with
            // dscale 100 gives 370.
            sectionX = (int)(sLeftX * layout.dscale);
            sectionY = (int)(sTopY * layout.dscale);

            int sCnt;
            if (layout.Section.RowNumberOrder == Section.RowNumberOrderEnum.TopToBottom)
            {
                if (layout.Section.Columns.Count > 0)
                {
                    sCnt = layout.Section.Columns.Count;
                    // The styles are set while Current is switched to ObjHandle.Text, and the
                    // caller's Current is put back once they are set.
                    ObjHandle current = md.Current;
                    md.Current = ObjHandle.Text;
                    md.FontName = layout.Font.Name;
                    // The font is scaled by picture width over FontScaleWidth, then by 1.5. For
                    // example, size 8, PicWidth 2000 and FontScaleWidth 1000 give 8 × 2 × 1.5 =
                    // 24.
                    md.FontSize = (float)(layout.Font.Size * (md.PicWidth / layout.FontScaleWidth) * rowNumberScaleFactor);
                    md.FontItalic = layout.Font.Italic;
                    md.FontBold = layout.Font.Bold;
                    md.FontUnderline = layout.Font.Underline;
                    md.FontStrikethru = layout.Font.Strikeout;
                    md.TextStyle = TextStyle.Visible;
                    md.LineStyle = LineStyle.Hidden;
                    md.Modifications = ModificationFlags.TextColor;
                    md.FillStyle = FillStyle.Hatched;
                    md.TextHAlign = TextHAlign.Center;
                    md.TextVAlign = TextVAlign.Bottom;
                    md.LineColor = layout.RowLineColor;
                    md.Current = current;
                    // Top pass: drawRow_Vert is called with drawTop at its default true, so it
                    // uses each column's TopMostTube and RowLeftTextType.
                    for (int i = 0; i < layout.Section.Columns.Count; i++)
                    {
                        r = layout.Section.Columns[i];
                        cnt++;
                        // cnt is 1-based. A column is drawn when cnt is a multiple of
                        // RowNumberInterval, or when it is the first or the last column. With 12
                        // columns and interval 5, cnt 1, 5, 10 and 12 qualify.
                        if ((cnt % layout.RowNumberInterval) == 0 || cnt == 1 || cnt == sCnt)
                        {
                            // When the last column is not to be numbered, the loop leaves here.
                            // The last column then gets neither a label nor the DisplayIndex below
                            // in this pass.
                            if (cnt == sCnt && !layout.RowAddNumberForLastRow)
                            {
                                break;
                            }
                            drawRow_Vert(md, layout, r, cnt, sTopY, sBottomY);
                        }
                        // Runs for every column reached, drawn or not, and after drawRow_Vert.
                        // This overwrites the DisplayIndex that getRowText_Vert set using
                        // RowLeftRowNumbersAsLetters. With RowStartNumber 1, cnt 5 gives number 5.
                        r.DisplayIndex = SectionUtilities.GetNumber(cnt-1+layout.RowStartNumber, layout.TubeTopRowNumbersAsLetters);
                    }
                    // Restyles the Text handle for the bottom pass (baseline alignment,
                    // RowRightLineColor) before walking the columns again.
                    current = md.Current;
                    md.Current = ObjHandle.Text;
                    md.FillStyle = FillStyle.Solid;
                    md.TextVAlign = TextVAlign.Baseline;
                    md.TextHAlign = TextHAlign.Center;
                    md.FillStyle = FillStyle.Hatched;
                    md.LineColor = layout.RowRightLineColor;
                    md.Current = current;
                    // The counter restarts so the bottom pass picks exactly the same columns as
                    // the top pass.
                    cnt = 0;
                    for (int i = 0; i < layout.Section.Columns.Count; i++)
                    {
                        r = layout.Section.Columns[i];
                        cnt++;
                        if ((cnt % layout.RowNumberInterval) == 0 || cnt == 1 || cnt == sCnt)
                        {
                            if (cnt == sCnt && !layout.RowAddNumberForLastRow)
                            {
                                break;
                            }
                            // Bottom pass: drawTop false, so drawRow_Vert uses each column's
                            // BottomMostTube and RowRightTextType.
                            drawRow_Vert(md, layout, r, cnt, sTopY, sBottomY, false);
                        }
                        r.DisplayIndex = SectionUtilities.GetNumber(cnt-1+layout.RowStartNumber, layout.TubeTopRowNumbersAsLetters);
                    }
                }
            }
            else
            {
                if (layout.Section.Columns.Count > 0)
                {
                    sCnt = layout.Section.Columns.Count;
                    ObjHandle current = md.Current;
                    md.Current = ObjHandle.Text;
                    md.FillStyle = FillStyle.Solid;
                    md.TextVAlign = TextVAlign.Bottom;
                    md.TextHAlign = TextHAlign.Center;
                    md.LineStyle = LineStyle.Solid;
                    md.LineColor = layout.RowLineColor;
                    md.Current = current;
                    cnt = 0;

                    // Reverse walk: cnt 1 is the column at the end of the list, so the numbering
                    // starts from that side.
                    for(int i=layout.Section.Columns.Count - 1; i>=0; i--)
                    {
                        r = layout.Section.Columns[i];
                        cnt++;
                        if ((cnt % layout.RowNumberInterval) == 0 || cnt == 1 || cnt == sCnt)
                        {
                            if (cnt == sCnt && !layout.RowAddNumberForLastRow)
                            {
                                break;
                            }
                            // cnt == 1 always qualifies for drawing, so on the first call this
                            // stores 1. Later calls on the same instance keep it.
                            if (TopRowIndex == -1)
                            {
                                TopRowIndex = cnt;
                            }
                            drawRow_Vert(md, layout, r, cnt, sTopY, sBottomY);
                            // Overwritten on every drawn column, so after the loop it holds the
                            // ColumnIndex of the last column labelled.
                            BottomRowIndex = r.ColumnIndex;
                        }
                        // This branch formats DisplayIndex with TubeBottomTubeNumbersAsLetters,
                        // whereas the TopToBottom branch uses TubeTopRowNumbersAsLetters.
                        r.DisplayIndex = SectionUtilities.GetNumber(cnt-1+layout.RowStartNumber, layout.TubeBottomTubeNumbersAsLetters);
                    }
                    current = md.Current;
                    md.Current = ObjHandle.Text;
                    md.FillStyle = FillStyle.Solid;
                    md.TextHAlign = TextHAlign.Center;
                    md.TextVAlign = TextVAlign.Baseline;
                    md.LineStyle = LineStyle.Solid;
                    md.LineColor = layout.RowRightLineColor;
                    md.Current = current;
                    cnt = 0;

                    // Same selection and bookkeeping as the first reverse pass, but it draws off
                    // the bottom-most tubes. TopRowIndex is not set again here unless it is still
                    // -1.
                    for(int i=layout.Section.Columns.Count - 1; i>=0; i--)
                    {
                        r = layout.Section.Columns[i];
                        cnt++;
                        if ((cnt % layout.RowNumberInterval) == 0 || cnt == 1 || cnt == sCnt)
                        {
                            if (cnt == sCnt && !layout.RowAddNumberForLastRow)
                            {
                                break;
                            }
                            if (TopRowIndex == -1)
                            {
                                TopRowIndex = cnt;
                            }
                            drawRow_Vert(md, layout, r, cnt, sTopY, sBottomY, false);
                            BottomRowIndex = r.ColumnIndex;
                        }
                        r.DisplayIndex = SectionUtilities.GetNumber(cnt-1+layout.RowStartNumber, layout.TubeBottomTubeNumbersAsLetters);
                    }
                }	// if
            } //if else
        }	// method DrawRowLines Vertical

        /// <summary>
        /// Draws one column's vertical leader line and label, either off its top-most tube
        /// (drawTop) or its bottom-most tube. topY and bottomY are the section-wide extremes and
        /// are used when long lines are wanted.
        /// </summary>
        private void drawRow_Vert(MetaDraw md, GUI.Views.View2D layout, Column r, int cnt, double topY, double bottomY, bool drawTop = true)
        {
            try
            {
                double conv = 1.0;
                // For SI layouts the tube OD is divided by 25.4 (millimetres per inch) before the
                // line-length multipliers are applied.
                if (layout.Section.Layout.UnitSet == TubeLayout.UnitSetEnum.SI) conv = 1.0 / 25.4;
                // Line lengths are multiples of the tube OD. For example, OD 25.4 under SI gives
                // 1.0, and with RowLineLength 2 and dscale 100 this makes 200 drawing units.
                double lineLength = ((layout.Section.TubeOD * conv) * layout.RowLineLength * layout.dscale);
                double rightLineLength = ((layout.Section.TubeOD * conv) * layout.RowRightLineLength * layout.dscale);

                string t, rt;
                int yy, gx, gs;
                Tube s;
                if (drawTop)
                {
                    s = r.TopMostTube;
                }
                else
                {
                    s = r.BottomMostTube;
                }
                // LeftRight sets both flags.
                bool leftLine = ((layout.RowLineType == GUI.Views.View2D.RowLineTypeEnum.Left) ||
                    (layout.RowLineType == GUI.Views.View2D.RowLineTypeEnum.LeftRight));
                bool rightLine = ((layout.RowLineType == GUI.Views.View2D.RowLineTypeEnum.Right) ||
                    (layout.RowLineType == GUI.Views.View2D.RowLineTypeEnum.LeftRight));

                // Tube centre and diameter in truncated drawing units. The half diameter gs / 2 is
                // integer division, so for gs = 51 it is 25.
                yy = (int)(s.Y * layout.dscale * 1);
                gx = (int)(s.X * layout.dscale * 1);
                gs = (int)(s.OD * layout.dscale);

                int y1 = 0, y2 = 0;
                int testY1 = yy;
                int testY2 = yy;
                // Unless short lines are asked for, the line end is measured from the section's
                // top-most (or bottom-most) tube Y. That makes every line end at the same level
                // instead of a fixed distance from its own tube.
                if (!layout.RowDrawShortLines)
                {
                    testY1 = (int)(topY * layout.dscale * 1);
                }
                if (!layout.RowDrawShortLinesRight)
                {
                    testY2 = (int)(bottomY * layout.dscale * 1);
                }
                // The line end lies beyond the tube edge by the line length. For example, yy =
                // 500, gs = 50 and lineLength = 200 give y1 = 500 − 200 − 25 = 275, so the upper
                // line runs from 475 to 275.
                y1 = (int)(testY1 - lineLength - (gs / 2));
                y2 = (int)(testY2 + rightLineLength + (gs / 2));

                // The "Rear" view mirrors x across the plot width. For example, width 1000, gx 300
                // and gs 50 give 1000 − 300 + 50 = 750.
                if (layout.BaseProperties.CustomProperty("View Direction", true).Value == "Rear")
                {
                    gx = (int)layout.plotAreaWidth - gx + gs;
                }

                // Left draws only in the top pass, Right only in the bottom pass, and LeftRight in
                // both. Any other line type draws no line but still gets text below.
                switch (layout.RowLineType)
                {
                    case GUI.Views.View2D.RowLineTypeEnum.Left:
                        if (drawTop)
                        {
                            md.AddObject(ObjectTypes.Polyline, gx, yy - (gs / 2), gx, y1);
                            md.LineStyle = LineStyle.Solid;
                        }
                        break;

                    case GUI.Views.View2D.RowLineTypeEnum.LeftRight:
                        if (drawTop)
                        {
                            md.AddObject(ObjectTypes.Polyline, gx, yy - (gs / 2), gx, y1);
                            md.LineStyle = LineStyle.Solid;
                        }
                        else
                        {
                            md.AddObject(ObjectTypes.Polyline, gx, yy + (gs / 2), gx, y2);
                            md.LineStyle = LineStyle.Solid;
                        }
                        break;

                    case GUI.Views.View2D.RowLineTypeEnum.Right:
                        if (!drawTop)
                        {
                            md.AddObject(ObjectTypes.Polyline, gx, yy + (gs / 2), gx, y2);
                            md.LineStyle = LineStyle.Solid;
                        }
                        break;
                }
                // The label sits a further gs / 2 past the line end. In the example above it lands
                // at y = 275 − 25 = 250. An empty string from the text helper means no text object
                // is added.
                if (drawTop)
                {
                    t = getRowText_Vert(cnt, r, layout, layout.RowLeftTextType);
                    if (t != "")
                    {
                        md.AddObject(ObjectTypes.Text, gx, y1 - (gs / 2), gx, y1 - (gs / 2));
                        md.Text = t;
                    }
                }
                else
                {
                    // The bottom label uses the right-side text type and getRowText_VertRear. For
                    // the RowTube case, that helper takes its prefix and suffix from the left-side
                    // settings.
                    rt = getRowText_VertRear(cnt, r, s, layout, layout.RowRightTextType);
                    if (rt != "")
                    {
                        md.AddObject(ObjectTypes.Text, gx, y2 + (gs / 2), gx, y2 + (gs / 2));
                        md.Text = rt;
                    }
                }
            }
            catch
            {
            }
        }	// method drawRow Vert

        /// <summary>
        /// Builds the upper label of a column. The row number is cnt − 1 + RowStartNumber, so with
        /// RowStartNumber 0 the first label reads 0.
        /// </summary>
        private string getRowText_Vert(int cnt, Column r, GUI.Views.View2D layout, GUI.Views.View2D.RowTextTypeEnum tType)
        {
            // Sets DisplayIndex here too, but DrawRowLines_Vert assigns it again right after this
            // call returns, so that later value is the one kept.
            r.DisplayIndex = SectionUtilities.GetNumber(cnt-1+layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters);
            switch (tType)
            {
                case GUI.Views.View2D.RowTextTypeEnum.Row:
                    return layout.RowLeftTextPrefix + SectionUtilities.GetNumber(cnt-1+layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters)
                    + layout.RowLeftTextSuffix;
                case GUI.Views.View2D.RowTextTypeEnum.RowTube:
                    // With LeftToRight tube order the label pairs the row number with
                    // TubeStartNumber. Otherwise it pairs it with the column's tube count.
                    if (layout.Section.TubeNumberOrder == Section.TubeNumberOrderEnum.LeftToRight)
                    {
                        return layout.RowLeftTextPrefix + SectionUtilities.GetNumber(cnt-1+layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters)
                        + ", " + SectionUtilities.GetNumber(layout.TubeStartNumber, layout.RowLeftTubeNumbersAsLetters) + layout.RowLeftTextSuffix;
                    }
                    else
                    {
                        return layout.RowLeftTextPrefix + SectionUtilities.GetNumber(cnt-1+layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters)
                        + ", " + SectionUtilities.GetNumber(r.Tubes.Count, layout.RowLeftTubeNumbersAsLetters) + layout.RowLeftTextSuffix;
                    }
                // The tube count is always formatted with the letters flag false.
                case GUI.Views.View2D.RowTextTypeEnum.RowTubeCount:
                    return layout.RowLeftTextPrefix + SectionUtilities.GetNumber(cnt-1+layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters)
                    + ", " + SectionUtilities.GetNumber(r.Tubes.Count, false) + layout.RowLeftTextSuffix;
                case GUI.Views.View2D.RowTextTypeEnum.TubeCount:
                    return layout.RowLeftTextPrefix + SectionUtilities.GetNumber(r.Tubes.Count, false) + layout.RowLeftTextSuffix;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Builds the lower label of a column with the right-side settings. The tube parameter t is
        /// not read here.
        /// </summary>
        private string getRowText_VertRear(int cnt, Column r, Tube t, GUI.Views.View2D layout, GUI.Views.View2D.RowTextTypeEnum tType)
        {
            switch (tType)
            {
                case GUI.Views.View2D.RowTextTypeEnum.Row:
                    return layout.RowRightTextPrefix + SectionUtilities.GetNumber(cnt-1+layout.RowStartNumber, layout.RowRightRowNumbersAsLetters)
                    + layout.RowRightTextSuffix;
                case GUI.Views.View2D.RowTextTypeEnum.RowTube:
                    // The tube-order test is inverted from the upper label: RightToLeft pairs the
                    // row number with TubeStartNumber, and any other order pairs it with the tube
                    // count.
                    if (layout.Section.TubeNumberOrder == Section.TubeNumberOrderEnum.RightToLeft)
                        return layout.RowLeftTextPrefix + SectionUtilities.GetNumber(cnt-1+layout.RowStartNumber, layout.RowRightRowNumbersAsLetters)
                        + ", " + SectionUtilities.GetNumber(layout.TubeStartNumber, layout.RowRightTubeNumbersAsLetters) + layout.RowLeftTextSuffix;
                    else
                        return layout.RowLeftTextPrefix + SectionUtilities.GetNumber(cnt-1+layout.RowStartNumber, layout.RowRightRowNumbersAsLetters)
                        + ", " + SectionUtilities.GetNumber(r.Tubes.Count, layout.RowRightTubeNumbersAsLetters) + layout.RowLeftTextSuffix;
                case GUI.Views.View2D.RowTextTypeEnum.RowTubeCount:
                    return layout.RowRightTextPrefix + SectionUtilities.GetNumber(cnt-1+layout.RowStartNumber, layout.RowRightRowNumbersAsLetters)
                    + ", " + SectionUtilities.GetNumber(r.Tubes.Count, false) + layout.RowRightTextSuffix;
                case GUI.Views.View2D.RowTextTypeEnum.TubeCount:
                    return layout.RowRightTextPrefix + SectionUtilities.GetNumber(r.Tubes.Count, false) + layout.RowRightTextSuffix;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Same text rules as getRowText_Vert, using the left-side prefix, suffix and letter flags,
        /// but it leaves DisplayIndex unchanged.
        /// </summary>
        private string getRowText_AssignedVert(int cnt, Column r, GUI.Views.View2D layout, GUI.Views.View2D.RowTextTypeEnum tType)
        {
            switch (tType)
            {
                case GUI.Views.View2D.RowTextTypeEnum.Row:
                    return layout.RowLeftTextPrefix + SectionUtilities.GetNumber(cnt-1+layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters)
                    + layout.RowLeftTextSuffix;
                case GUI.Views.View2D.RowTextTypeEnum.RowTube:
                    if (layout.Section.TubeNumberOrder == Section.TubeNumberOrderEnum.LeftToRight)
                        return layout.RowLeftTextPrefix + SectionUtilities.GetNumber(cnt-1+layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters)
                        + ", " + SectionUtilities.GetNumber(layout.TubeStartNumber, layout.RowLeftTubeNumbersAsLetters) + layout.RowLeftTextSuffix;
                    else
                        return layout.RowLeftTextPrefix + SectionUtilities.GetNumber(cnt-1+layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters)
                        + ", " + SectionUtilities.GetNumber(r.Tubes.Count, layout.RowLeftTubeNumbersAsLetters) + layout.RowLeftTextSuffix;
                case GUI.Views.View2D.RowTextTypeEnum.RowTubeCount:
                    return layout.RowLeftTextPrefix + SectionUtilities.GetNumber(cnt-1+layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters)
                    + ", " + SectionUtilities.GetNumber(r.Tubes.Count, false) + layout.RowLeftTextSuffix;
                case GUI.Views.View2D.RowTextTypeEnum.TubeCount:
                    return layout.RowLeftTextPrefix + SectionUtilities.GetNumber(r.Tubes.Count, false) + layout.RowLeftTextSuffix;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Right-side variant. Its RowTube case numbers the given tube by its ColTubeIndex instead
        /// of by the tube count.
        /// </summary>
        private string getRowText_AssignedVertRear(int cnt, Column r, Tube t, GUI.Views.View2D layout, GUI.Views.View2D.RowTextTypeEnum tType)
        {
            switch (tType)
            {
                case GUI.Views.View2D.RowTextTypeEnum.Row:
                    return layout.RowRightTextPrefix + SectionUtilities.GetNumber(cnt-1+layout.RowStartNumber, layout.RowRightRowNumbersAsLetters)
                    + layout.RowLeftTextSuffix;
                case GUI.Views.View2D.RowTextTypeEnum.RowTube:
                    // Tube number is ColTubeIndex + TubeStartNumber − 1. For example, index 3 with
                    // start 1 gives 3, and with start 0 gives 2.
                    return layout.RowRightTextPrefix + SectionUtilities.GetNumber(cnt-1+layout.RowStartNumber, layout.RowRightRowNumbersAsLetters)
                    + ", " + SectionUtilities.GetNumber(t.ColTubeIndex + layout.TubeStartNumber - 1, layout.RowRightTubeNumbersAsLetters) + layout.RowRightTextSuffix;
                case GUI.Views.View2D.RowTextTypeEnum.RowTubeCount:
                    return layout.RowRightTextPrefix + SectionUtilities.GetNumber(cnt-1+layout.RowStartNumber, layout.RowRightRowNumbersAsLetters)
                    + ", " + SectionUtilities.GetNumber(r.Tubes.Count, false) + layout.RowRightTextSuffix;
                case GUI.Views.View2D.RowTextTypeEnum.TubeCount:
                    return layout.RowRightTextPrefix + SectionUtilities.GetNumber(r.Tubes.Count, false) + layout.RowRightTextSuffix;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Labels the section's rows with horizontal lines, first at each row's left-most tube,
        /// then at its right-most tube. The branch taken depends on TubeNumberOrder, and within
        /// LeftToRight also on RowNumberOrder.
        /// </summary>
        public void DrawColLines_Vert(MetaDraw md, GUI.Views.View2D layout, bool drawAsVisible = true, bool calcMinMax = false)
        {
            double rowNumberScaleFactor =  layout.MultiView == null ? 1.5 : 1.5;
            int prevSectCnt = -1, cnt = 0;
            int y;
            double sTopY = layout.Section.TopMostTube.Y;
            double sLeftX = layout.Section.LeftMostTube.X;
            sectionX = (int)(sLeftX * layout.dscale);
            sectionY = (int)(sTopY * layout.dscale);
            int r = 0;
            // Read once here and again in drawCol_Vert. It decides text alignment here and
            // mirroring there.
            bool sideView = layout.BaseProperties.CustomProperty("View Direction", true).Value == "Rear";

            // topCol and nCols are the ColRowIndex values a row's first and last tube must have to
            // be labelled. BottomToTop swaps them, so with 8 columns the first pass matches 8 and
            // the second matches 1.
            if (layout.Section.TubeNumberOrder == Section.TubeNumberOrderEnum.LeftToRight)
            {
                r = layout.Section.Rows.Count;
                int nCols = layout.Section.Columns.Count;
                int topCol = 1;
                if (layout.Section.RowNumberOrder == Section.RowNumberOrderEnum.BottomToTop)
                {
                    topCol = nCols;
                    nCols = 1;
                }
                int rCnt = 0;
                // r becomes the number of rows whose first tube matches topCol. It is the "last"
                // count for both passes, even though the second pass matches on a different
                // condition.
                for(int rr=0;rr<layout.Section.Rows.Count;rr++)
                {
                    if(layout.Section.Rows[rr].Tubes[0].ColRowIndex==topCol)
                    {
                        rCnt++;
                    }
                }
                r = rCnt;

                ObjHandle current = md.Current;
                md.Current = ObjHandle.Text;
                md.FontName = layout.Font.Name;
                md.FontSize = (float)(layout.Font.Size * (md.PicWidth / layout.FontScaleWidth) * rowNumberScaleFactor);
                md.FontItalic = layout.Font.Italic;
                md.FontBold = layout.Font.Bold;
                md.FontUnderline = layout.Font.Underline;
                md.FontStrikethru = layout.Font.Strikeout;
                // In the normal view, left labels are right-aligned so they end at the line, and
                // right labels are left-aligned. "Rear" swaps this because drawCol_Vert flips the
                // direction.
                if (!sideView)
                {
                    md.TextHAlign = TextHAlign.Right;
                    md.TextVAlign = TextVAlign.Middle;
                }
                else
                {
                    md.TextHAlign = TextHAlign.Left;
                    md.TextVAlign = TextVAlign.Middle;
                }
                md.TextColor = layout.RowTextColor;
                md.TextStyle = TextStyle.Visible;
                md.FillStyle = FillStyle.Hatched;
                md.LineStyle = LineStyle.Hidden;
                md.Modifications = ModificationFlags.TextColor;
                md.set_LinkStyle(LinkIndex.FromLink, LinkStyle.Dynamic);
                md.LineColor = layout.TubeTopLineColor;
                md.Current = current;
                for (y = 0; y < layout.Section.Rows.Count; y++)
                {
                    Row rr = layout.Section.Rows[y];
                    if (rr.Tubes[0].ColRowIndex == topCol)
                    {
                        cnt++;
                        // A TubeNumberInterval of 0 is tested before the modulus, so it labels
                        // every matching row and never divides by zero. An interval of 1 does the
                        // same.
                        if (layout.TubeNumberInterval == 0 || (cnt % layout.TubeNumberInterval) == 0 || cnt == 1 || cnt == r || layout.TubeNumberInterval == 1)
                        {
                            // As in the column loops, breaking at the last matching row skips both
                            // its label and its DisplayIndex.
                            if (cnt == r && !layout.RowAddNumberForLastRow)
                            {
                                break;
                            }
                            drawCol_Vert(md, layout, rr, cnt, drawAsVisible);
                        }
                        rr.DisplayIndex = SectionUtilities.GetNumber(cnt-1+layout.RowStartNumber, layout.TubeTopRowNumbersAsLetters);
                    }
                }
                current = md.Current;
                md.Current = ObjHandle.Text;
                if (!sideView)
                {
                    md.TextHAlign = TextHAlign.Left;
                    md.TextVAlign = TextVAlign.Middle;
                }
                else
                {
                    md.TextHAlign = TextHAlign.Right;
                    md.TextVAlign = TextVAlign.Middle;
                }
                md.TextColor = layout.RowTextColor;
                md.set_LinkStyle(LinkIndex.FromLink, LinkStyle.Dynamic);
                md.LineColor = layout.TubeBottomLineColor;
                md.Current = current;
                // The counter restarts for the right-side pass. Rows now qualify by their last
                // tube instead of their first.
                cnt = 0;
                for (y = 0; y < layout.Section.Rows.Count; y++)
                {
                    Row rr = layout.Section.Rows[y];
                    if (rr.Tubes[rr.Tubes.Count - 1].ColRowIndex == nCols)
                    {
                        cnt++;
                        if (layout.TubeNumberInterval == 0 || (cnt % layout.TubeNumberInterval) == 0 || cnt == 1 || cnt == r || layout.TubeNumberInterval == 1)
                        {
                            if (cnt == r && !layout.RowAddNumberForLastRow)
                            {
                                break;
                            }
                            drawCol_Vert(md, layout, rr, cnt, drawAsVisible, false);
                        }
                        rr.DisplayIndex = SectionUtilities.GetNumber(cnt-1+layout.RowStartNumber, layout.TubeTopRowNumbersAsLetters);
                    }
                }
            }
            else
            {
                // Here the "last" bound r is the RowIndex of the top-most tube's row, not a count
                // of matching rows.
                r = layout.Section.TopMostTube.Row.RowIndex;
                int nCols = layout.Section.Columns.Count;
                ObjHandle current = md.Current;
                md.Current = ObjHandle.Text;
                md.FontName = layout.Font.Name;
                md.FontSize = (float)(layout.Font.Size * (md.PicWidth / layout.FontScaleWidth) * rowNumberScaleFactor);
                md.FontItalic = layout.Font.Italic;
                md.FontBold = layout.Font.Bold;
                md.FontUnderline = layout.Font.Underline;
                md.FontStrikethru = layout.Font.Strikeout;
                md.FillStyle = FillStyle.Hatched;
                if (!sideView)
                {
                    md.TextHAlign = TextHAlign.Right;
                    md.TextVAlign = TextVAlign.Middle;
                }
                else
                {
                    md.TextHAlign = TextHAlign.Left;
                    md.TextVAlign = TextVAlign.Middle;
                }
                md.TextColor = layout.RowTextColor;
                md.FillStyle = FillStyle.Hatched;
                md.set_LinkStyle(LinkIndex.FromLink, LinkStyle.Dynamic);
                md.LineStyle = LineStyle.Solid;
                md.LineColor = layout.RowLineColor;
                md.Current = current;
                cnt = 0;
                // Walks Rows from the end, so cnt 1 is the last row in the list whose first tube
                // has ColRowIndex 1.
                for (y = layout.Section.Rows.Count - 1; y >= 0; y--)
                {
                    Row rr = layout.Section.Rows[y];
                    if (rr.Tubes[0].ColRowIndex == 1)
                    {
                        cnt++;
                        // Unlike the LeftToRight branch, this test does not check for interval 0
                        // before the modulus.
                        if ((cnt % layout.RowNumberInterval) == 0 || cnt == 1 || cnt == r || layout.RowNumberInterval == 1)
                        {
                            if (cnt == r && !layout.RowAddNumberForLastRow)
                            {
                                break;
                            }
                            // prevSectCnt is -1 only until the first matching row, so
                            // BottomRowIndex becomes 1 here.
                            if (prevSectCnt == -1)
                            {
                                BottomRowIndex=cnt;
                            }
                            drawCol_Vert(md, layout, rr, cnt, drawAsVisible);
                        }
                        // prevSectCnt is not reset before the second pass, so that pass changes
                        // BottomRowIndex only if the first pass matched no rows.
                        prevSectCnt = cnt;
                        rr.DisplayIndex = SectionUtilities.GetNumber(cnt-1+layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters);
                    }
                }
                current = md.Current;
                md.Current = ObjHandle.Text;
                if (!sideView)
                {
                    md.TextHAlign = TextHAlign.Left;
                    md.TextVAlign = TextVAlign.Middle;
                }
                else
                {
                    md.TextHAlign = TextHAlign.Right;
                    md.TextVAlign = TextVAlign.Middle;
                }
                md.TextColor = layout.RowTextColor;
                md.set_LinkStyle(LinkIndex.FromLink, LinkStyle.Dynamic);
                md.LineStyle = LineStyle.Solid;
                md.LineColor = layout.RowRightLineColor;
                md.Current = current;
                cnt = 0;
                for (y = layout.Section.Rows.Count - 1; y >= 0; y--)
                {
                    Row rr = layout.Section.Rows[y];
                    // Right-side pass: rows qualify when their last tube has ColRowIndex equal to
                    // the column count.
                    if (rr.Tubes[rr.Tubes.Count - 1].ColRowIndex == nCols)
                    {
                        cnt++;
                        if ((cnt % layout.RowNumberInterval) == 0 || cnt == 1 || cnt == r || layout.RowNumberInterval == 1)
                        {
                            if (cnt == r && !layout.RowAddNumberForLastRow)
                            {
                                break;
                            }
                            if (prevSectCnt == -1)
                            {
                                BottomRowIndex=cnt;
                            }
                            drawCol_Vert(md, layout, rr, cnt, drawAsVisible, false);
                        }
                        prevSectCnt = cnt;
                        rr.DisplayIndex = SectionUtilities.GetNumber(cnt-1+layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters);
                    }
                }
            }
        }	// method DrawColLines Vertical

        /// <summary>
        /// Draws one row's horizontal label and line, off its left-most tube (drawTop) or its
        /// right-most tube. drawAsVisible is passed in but not read here.
        /// </summary>
        private void drawCol_Vert(MetaDraw md, GUI.Views.View2D layout, Row r, int cnt, bool drawAsVisible, bool drawTop = true)
        {
            try
            {
                double conv = 1.0;
                if (layout.Section.Layout.UnitSet == TubeLayout.UnitSetEnum.SI) conv = 1.0 / 25.4;
                // Here the OD is multiplied by dscale before the SI factor is applied. The product
                // equals the order used in drawRow_Vert.
                double lineLength = ((layout.Section.TubeOD * layout.TubeTopLineLength) * layout.dscale) * conv;
                double topLineLength = ((layout.Section.TubeOD * layout.TubeBottomLineLength) * layout.dscale) * conv;

                string t;
                Tube l;
                if (drawTop)
                    l = r.LeftMostTube;
                else
                    l = r.RightMostTube;

                int xx = (int)(l.X * layout.dscale * 1);
                int yy = (int)(l.Y * layout.dscale * 1);
                int gs = (int)(l.OD * layout.dscale * 1);

                bool sideView = layout.BaseProperties.CustomProperty("View Direction", true).Value == "Rear";
                // mult flips every horizontal offset. In the "Rear" view, labels that normally sit
                // left of the tube go to the right, and the reverse.
                int mult = 1;
                if (sideView)
                {
                    xx = (int)layout.plotAreaWidth - xx + gs;
                    mult = -1;
                }

                if (drawTop)
                {
                    t = getColText_Vert(cnt, l, layout, layout.TubeTopTextType, true);
                    if (t != "")
                    {
                        // The text is placed lineLength + gs from the tube centre, gs / 2 beyond
                        // the line's end. For example, xx = 400, gs = 40, lineLength = 120 and
                        // mult 1 give a line from 380 to 260 and text at 240. With mult −1 the
                        // line runs from 420 to 540 and the text sits at 560.
                        md.AddObject(ObjectTypes.Text, (int)(xx - (lineLength * mult)) - (gs * mult), yy, (int)(xx - (lineLength * mult) - (gs * mult)), yy);
                        md.Text = t;
                    }
                }
                else
                {
                    t = getColText_Vert(cnt, l, layout, layout.TubeBottomTextType, false);
                    if (t != "")
                    {
                        md.AddObject(ObjectTypes.Text, (int)(xx + (topLineLength * mult) + (gs * mult)), yy, (int)(xx + (topLineLength * mult) + (gs * mult)), yy);
                        md.Text = t;
                    }
                }
                // The text is added before the line here. A line is drawn only when the line type
                // is Top in the left pass or Bottom in the right pass.
                if (drawTop)
                {
                    switch (layout.TubeTopLineType)
                    {
                        case GUI.Views.View2D.TubeLineTypeEnum.Top:
                            md.AddObject(ObjectTypes.Polyline, xx - ((gs / 2) * mult), yy, (int)(xx - (lineLength * mult) - ((gs / 2) * mult)), yy);
                            md.LineStyle = LineStyle.Solid;
                            break;
                    }
                }
                else
                {
                    switch (layout.TubeBottomLineType)
                    {
                        case GUI.Views.View2D.TubeLineTypeEnum.Bottom:
                            md.AddObject(ObjectTypes.Polyline, xx + ((gs / 2) * mult), yy, (int)(xx + (topLineLength * mult) + ((gs / 2) * mult)), yy);
                            md.LineStyle = LineStyle.Solid;
                            break;
                    }
                }
            }
            catch
            {
            }
        }	// method drawCol Vert

        /// <summary>
        /// Builds a row label from the tube's own indices. doTop is true for the left-side pass.
        /// </summary>
        private string getColText_Vert(int cnt, Tube t, GUI.Views.View2D layout, GUI.Views.View2D.TubeTextTypeEnum tType, bool doTop)
        {
            switch (tType)
            {
                case GUI.Views.View2D.TubeTextTypeEnum.Tube:
                    return SectionUtilities.GetNumber(t.ColTubeIndex + layout.TubeStartNumber - 1, layout.TubeTopRowNumbersAsLetters);
                case GUI.Views.View2D.TubeTextTypeEnum.RowTube:
                    // TopToBottom numbering uses the tube's ColRowIndex. Other orders take the row
                    // number from the stored TopRowIndex or BottomRowIndex fields instead, so they
                    // depend on an earlier draw call.
                    if (layout.Section.RowNumberOrder == Section.RowNumberOrderEnum.TopToBottom)
                        return SectionUtilities.GetNumber(t.ColRowIndex + layout.RowStartNumber - 1, layout.RowLeftTubeNumbersAsLetters)
                        + ", " + SectionUtilities.GetNumber(t.ColTubeIndex + layout.TubeStartNumber - 1, layout.TubeBottomTubeNumbersAsLetters);
                    else
                        if(!doTop)
                            return SectionUtilities.GetNumber(TopRowIndex + layout.RowStartNumber - 1, layout.RowLeftTubeNumbersAsLetters)
                                + ", " + SectionUtilities.GetNumber(t.ColTubeIndex + layout.TubeStartNumber - 1, layout.TubeTopRowNumbersAsLetters);
                        else
                            return SectionUtilities.GetNumber(BottomRowIndex + layout.RowStartNumber - 1, layout.RowRightTubeNumbersAsLetters)
                                + ", " + SectionUtilities.GetNumber(t.ColTubeIndex + layout.TubeStartNumber - 1, layout.TubeBottomTubeNumbersAsLetters);
                default:
                    return "";
            }
        }
    }	// class

}
