/*
 * Draws row labels beside a tube section and tube labels above and below it on a MetaDraw surface.
 * Section coordinates are scaled by layout.dscale, and x is mirrored about layout.plotAreaWidth
 * when the "View Direction" property is "Rear". DrawRowLines_Horz walks the rows twice, once for
 * the left side and once for the right. It picks rows by RowNumberInterval and hands each to
 * drawRow_Horz, which places text from getRowText_Horz or getRowText_HorzRear plus any guide line.
 * DrawColLines_Horz does the same for the tubes of the top-most and bottom-most rows through
 * drawCol_Horz and getColText_Horz. Before each pass the styles are set with the page current and
 * the caller's current handle restored.
 */
using System.Windows.Forms;
using WELRONEX.MetaDraw;
using RENREDOR.TubePro.Classes;
using static GUI.Views.View2D;


namespace GUI.LineNumbers {
    /// <summary>
    /// Keeps no cached geometry between calls: each Draw method recomputes positions from the
    /// View2D it receives and overwrites sectionX and sectionY, and the row pass also rewrites each
    /// visited row's DisplayIndex.
    /// </summary>
    class HorizontalLines {
        /// <summary>
        /// Scaled position of the section's left-most tube X and top-most tube Y, truncated to int;
        /// both Draw methods write them first, so they hold the values of whichever ran last.
        /// Example: leftX 3.7 with dscale 10 gives sectionX 37.
        /// </summary>
        public int sectionX, sectionY;

        int TopRowIndex;
        /// <summary>
        /// Written only in the top-to-bottom row walk, while lastCnt is still -1; cnt 1 always
        /// passes the label test, so the value written is 1 unless the loop stops at cnt 1 first.
        /// </summary>
        int BottomRowIndex;

        /// <summary>
        /// Bounds start at opposite extremes (MinX at double.MaxValue, MaxX at double.MinValue), so
        /// the first coordinate compared against a pair would replace both of its ends.
        /// </summary>
        public double MinX = double.MaxValue;
        public double MaxX = double.MinValue;
        public double MinY = double.MaxValue;
        public double MaxY = double.MinValue;

        /// <summary>
        /// Row order decides the walk: BottomToTop goes through Rows from index 0 upward, and any
        /// other order goes from the end of the list down. In both, cnt counts visited rows from 1
        /// and drives both the label choice and DisplayIndex. The first loop of each branch draws
        /// left labels, the second draws right labels.
        /// </summary>
        public void DrawRowLines_Horz(MetaDraw md, GUI.Views.View2D layout, bool drawAsVisible = true, bool calcMinMax = false) {
            // Both branches of the conditional give 1.5, so labels are 1.5 times the scaled font
            // size whether or not the view belongs to a multi-view.
            var labelSize = layout.MultiView == null ? 1.5 : 1.5;
            // Stays -1 until the first visited row of the top-to-bottom walk has been handled;
            // BottomRowIndex is written only while it is -1.
            int lastCnt = -1;
            var cnt = 0;
            var topY = layout.Section.TopMostTube.Y;
            var leftX = layout.Section.LeftMostTube.X;
            var rightX = layout.Section.RightMostTube.X;
            // Set before any row is drawn, so these reflect this call even when every row later
            // fails inside drawRow_Horz's catch.
            sectionX = (int)(leftX * layout.dscale);
            sectionY = (int)(topY * layout.dscale);
            // Writes 1 back into the layout when the interval is 0, which keeps the modulo tests
            // below from dividing by zero and leaves the stored setting changed after the call.
            if (layout.RowNumberInterval == 0) { layout.RowNumberInterval = 1; }
            var LastAddingIndex = 0;


            

            // Both branches repeat the same style setup and two-pass drawing. They differ only in
            // list direction, in which end row supplies LastAddingIndex, in the BottomRowIndex
            // bookkeeping, and in the Modifications flags, which are set only here.
            if (layout.Section.RowNumberOrder == Section.RowNumberOrderEnum.BottomToTop) {
                // LastAddingIndex is the RowIndex of the bottom-most tube's row and is compared
                // with the visit count cnt. Example: 12 rows, interval 5 and that RowIndex 12 give
                // labelled counts 1, 5, 10 and 12.
                LastAddingIndex = layout.Section.BottomMostTube.Row.RowIndex;
                // The caller's current handle is saved so that, once the page-level styles below
                // are assigned, it can be put back and the caller's selection is unchanged.
                var current = md.Current;
                md.Current = ObjHandle.PAGE;
                md.FontName = layout.Font.Name;
                // Scales the font by the picture width relative to FontScaleWidth, then by
                // labelSize. Example: Font.Size 10, PicWidth 2000 and FontScaleWidth 1000 give 10
                // × 2 × 1.5 = 30.
                md.FontSize = (float)(layout.Font.Size * (md.PicWidth / layout.FontScaleWidth) * labelSize);
                md.FontItalic = layout.Font.Italic;
                md.FontBold = layout.Font.Bold;
                md.FontUnderline = layout.Font.Underline;
                md.FontStrikethru = layout.Font.Strikeout;
                md.TextStyle = TextStyle.FREE;
                md.LineStyle = LineStyle.NO_LINE;
                md.FillStyle = FillStyle.STENCILED;
                var doRotate = false;
                // Exact, case-sensitive string comparison: only "Rear" mirrors the drawing; any
                // other value is drawn as the front view.
                var viewDirection = layout.BaseProperties.CustomProperty("View Direction", true).Value;
                if (viewDirection == "Rear") doRotate = true;
                // Left labels are right-aligned in the front view so the text ends at its anchor,
                // which lies left of the tubes, and runs outward; mirroring puts that anchor on
                // the other side, so the alignment flips to LEFT.
                if (!doRotate) {
                    md.TextHAlign = TextHAlign.RIGHT;
                    md.TextVAlign = TextVAlign.BASELINE;
                } else {
                    md.TextHAlign = TextHAlign.LEFT;
                    md.TextVAlign = TextVAlign.BASELINE;
                }
                md.TextColor = layout.RowTextColor;
                md.set_LinkStyle(LinkIndex.NORMAL_LINK, LinkStyle.FLOAT);
                md.LineColor = layout.RowLineColor;
                md.Modifications = ModificationFlags.TEXT | ModificationFlags.TEXT_COLOR;
                md.Current = current;

                
                // First pass, left labels. A row is drawn when cnt is a multiple of the interval,
                // is 1, or equals LastAddingIndex; the interval-1 term is already covered by the
                // modulo test.
                for (var ctr = 0; ctr < layout.Section.Rows.Count; ctr++) {
                    var r = layout.Section.Rows[ctr];
                    cnt++;
                    if (cnt % layout.RowNumberInterval == 0 || cnt == 1 || cnt == LastAddingIndex || layout.RowNumberInterval == 1) {
                        // If the last row is not to be numbered, the loop stops at that count:
                        // that row is neither drawn nor given a DisplayIndex, and no later entry
                        // in Rows is visited.
                        if (cnt == LastAddingIndex && layout.RowAddNumberForLastRow == false) { break; }
                        // Passes the row's own RowIndex, not cnt, so the label number comes from
                        // RowIndex while DisplayIndex below comes from the visit count.
                        drawRow_Horz(md, layout, r, r.RowIndex, leftX, rightX, drawAsVisible, true);
                    }
                    // Written for every visited row, labelled or not, and after drawRow_Horz
                    // returns, so it replaces the value getRowText_Horz stored from RowIndex.
                    // Example: RowStartNumber 1 and cnt 4 give GetNumber(4, ...).
                    r.DisplayIndex = SectionUtilities.GetNumber(cnt - 1 + layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters);
                }
                // Switches to the right-side settings for the second pass; the font from the first
                // setup stays, and only alignment, colours, fill and link style are set again.
                current = md.Current;
                md.Current = ObjHandle.PAGE;
                // Right labels take the opposite alignment to left ones: LEFT in the front view so
                // text starts at its anchor and runs outward, RIGHT when mirrored.
                if (!doRotate) {
                    md.TextHAlign = TextHAlign.LEFT;
                    md.TextVAlign = TextVAlign.BASELINE;
                } else {
                    md.TextHAlign = TextHAlign.RIGHT;
                    md.TextVAlign = TextVAlign.BASELINE;
                }
                md.TextColor = layout.RowTextColor;
                md.FillStyle = FillStyle.STENCILED;
                md.set_LinkStyle(LinkIndex.NORMAL_LINK, LinkStyle.FLOAT);
                md.LineColor = layout.RowRightLineColor;
                md.Current = current;


                // Second pass with the same selection and early stop, but drawLeft false, so right
                // labels and the right-side line types are produced; DisplayIndex is written again
                // with the same values.
                cnt = 0;
                for (var ctr = 0; ctr < layout.Section.Rows.Count; ctr++) {
                    var r = layout.Section.Rows[ctr];
                    cnt++;
                    if (cnt % layout.RowNumberInterval == 0 || cnt == 1 || cnt == LastAddingIndex || layout.RowNumberInterval == 1) {
                        if (cnt == LastAddingIndex && layout.RowAddNumberForLastRow == false) { break; }
                        drawRow_Horz(md, layout, r, r.RowIndex, leftX, rightX, drawAsVisible, false);
                    }
                    r.DisplayIndex = SectionUtilities.GetNumber(cnt - 1 + layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters);
                }
            } else {
                // In the top-to-bottom walk LastAddingIndex comes from the top-most tube's row and
                // both loops run from the end of Rows backward.
                LastAddingIndex = layout.Section.TopMostTube.Row.RowIndex;
                var current = md.Current;
                md.Current = ObjHandle.PAGE;
                md.FontName = layout.Font.Name;
                md.FontSize = (float)(layout.Font.Size * (md.PicWidth / layout.FontScaleWidth) * labelSize);
                md.FontItalic = layout.Font.Italic;
                md.FontBold = layout.Font.Bold;
                md.FontUnderline = layout.Font.Underline;
                md.FontStrikethru = layout.Font.Strikeout;
                md.TextStyle = TextStyle.FREE;
                md.LineStyle = LineStyle.NO_LINE;
                md.FillStyle = FillStyle.STENCILED;
                var doRotate = false;
                var viewDirection = layout.BaseProperties.CustomProperty("View Direction", true).Value;
                if (viewDirection == "Rear") doRotate = true;
                if (!doRotate) {
                    md.TextHAlign = TextHAlign.RIGHT;
                    md.TextVAlign = TextVAlign.BASELINE;
                } else {
                    md.TextHAlign = TextHAlign.LEFT;
                    md.TextVAlign = TextVAlign.BASELINE;
                }
                md.TextColor = layout.RowTextColor;
                md.set_LinkStyle(LinkIndex.NORMAL_LINK, LinkStyle.FLOAT);
                md.LineColor = layout.RowLineColor;
                md.Current = current;

                cnt = 0;
                // cnt still starts at 1, so the last entry in Rows is visit 1 and is always
                // labelled unless the early stop fires there.
                for (var ctr = layout.Section.Rows.Count - 1; ctr >= 0; ctr--) {
                    var r = layout.Section.Rows[ctr];
                    cnt++;
                    if (cnt % layout.RowNumberInterval == 0 || cnt == 1 || cnt == LastAddingIndex || layout.RowNumberInterval == 1) {
                        if (cnt == LastAddingIndex && layout.RowAddNumberForLastRow == false) { break; }
                        // lastCnt is -1 only until the first visited row finishes, so
                        // BottomRowIndex receives that first count.
                        if (lastCnt == -1) { BottomRowIndex = cnt; }
                        drawRow_Horz(md, layout, r, r.RowIndex, leftX, rightX, drawAsVisible, true);
                    }
                    // Updated after every visited row, labelled or not.
                    lastCnt = cnt;
                    r.DisplayIndex = SectionUtilities.GetNumber(cnt - 1 + layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters);

                }
                current = md.Current;
                md.Current = ObjHandle.PAGE;
                // cnt is reset for the right-side pass; lastCnt keeps the value left by the first
                // loop.
                cnt = 0;
                if (!doRotate) {
                    md.TextHAlign = TextHAlign.LEFT;
                    md.TextVAlign = TextVAlign.BASELINE;
                } else {
                    md.TextHAlign = TextHAlign.RIGHT;
                    md.TextVAlign = TextVAlign.BASELINE;
                }
                md.TextColor = layout.RowTextColor;
                md.FillStyle = FillStyle.STENCILED;
                md.set_LinkStyle(LinkIndex.NORMAL_LINK, LinkStyle.FLOAT);
                md.LineColor = layout.RowRightLineColor;
                md.Current = current;
                // Right-side pass over the same backward order, calling drawRow_Horz with drawLeft
                // false.
                for (var ctr = layout.Section.Rows.Count - 1; ctr >= 0; ctr--) {
                    var r = layout.Section.Rows[ctr];
                    cnt++;
                    if (cnt % layout.RowNumberInterval == 0 || cnt == 1 || cnt == LastAddingIndex || layout.RowNumberInterval == 1) {
                        if (cnt == LastAddingIndex && layout.RowAddNumberForLastRow == false) { break; }
                        if (lastCnt == -1) { BottomRowIndex = cnt; }
                        drawRow_Horz(md, layout, r, r.RowIndex, leftX, rightX, drawAsVisible, false);
                    }
                    lastCnt = cnt;
                    r.DisplayIndex = SectionUtilities.GetNumber(cnt - 1 + layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters);

                }

            }
        }

        /// <summary>
        /// Draws one row's label on one side and, when drawVisible is set, that side's guide line.
        /// Positions are scaled by dscale and truncated to int, and the label is placed one tube
        /// radius beyond the line's outer end. Here cnt is the RowIndex supplied by
        /// DrawRowLines_Horz.
        /// </summary>
        void drawRow_Horz(MetaDraw md, GUI.Views.View2D layout, Row r, int cnt, double leftX, double rightX, bool drawVisible, bool drawLeft) {

            // Any exception while drawing this row is swallowed: the rest of this row's output is
            // skipped and the calling loop goes on with the next row.
            try {
                string text;
                Tube leftT, rightT;
                var unitsScale = 1.0;

                // For SI layouts lengths are divided by 25.4, the millimetres in an inch, before
                // dscale is applied; other unit sets use them unchanged.
                if (layout.Section.Layout.UnitSet == TubeLayout.UnitSetEnum.SI) {
                    unitsScale = (1.0 / 25.4);
                }
                // Line lengths are multiples of the section's tube OD. Example: TubeOD 25.4 in SI,
                // RowLineLength 2 and dscale 10 give 25.4 × 2 × 10 / 25.4 = 20.
                var offsetLeft = layout.Section.TubeOD * layout.RowLineLength * layout.dscale * unitsScale;
                var offsetRight = layout.Section.TubeOD * layout.RowRightLineLength * layout.dscale * unitsScale;
                leftT = r.LeftMostTube;
                rightT = r.RightMostTube;
                // OD2 is the full scaled tube diameter; the code uses OD2 / 2 as the radius. With
                // the numbers above OD2 is 10 and the radius 5.
                var OD2 = layout.Section.TubeOD * layout.dscale * unitsScale;
                var lastXLeft = 0;
                var X = 0;
                var leftXpos = 0;
                // y0 and y1 come from the row's two end tubes, so when they differ in Y the
                // LeftMiddle and LeftRightMiddle lines slope.
                var y0 = (int)(leftT.Y * layout.dscale);
                var y1 = (int)(rightT.Y * layout.dscale);
                // Left edge of the row's left-most tube, where left lines start. Example: leftT.X
                // 5, dscale 10 and OD2 10 give 50 − 5 = 45.
                leftXpos = (int)(leftT.X * layout.dscale * 1 - OD2 / 2f);

                // With short lines the outer end is measured from this row's own left tube, so
                // uneven rows get uneven line ends; otherwise every row ends at the section's
                // left-most X and labels line up in one column. Example continued: 50 − 20 − 5 =
                // 25.
                if (layout.RowDrawShortLines) { lastXLeft = (int)(leftT.X * layout.dscale * 1 - offsetLeft - OD2 / 2f); }
                else { lastXLeft = (int)(leftX * layout.dscale * 1 - offsetLeft - OD2 / 2f); }

                var lastXRight = 0;
                // Same choice on the right: from the row's own right-most tube for short lines,
                // else from the section's right-most X, plus the offset and one radius.
                if (layout.RowDrawShortLinesRight) { lastXRight = (int)(rightT.X * layout.dscale * 1 + offsetRight + OD2 / 2f); }
                else { lastXRight = (int)(rightX * layout.dscale * 1 + offsetRight + OD2 / 2f); }



                // X is the right edge of the row's right-most tube, where right-side lines start.
                X = (int)(rightT.X * layout.dscale * 1 + OD2 / 2f);

                var doRotate = false;
                var viewDirection = layout.BaseProperties.CustomProperty("View Direction", true).Value;
                if (viewDirection == "Rear") doRotate = true;
                int direction = 1;
                if (doRotate) {
                    // The rear view mirrors each x as plotAreaWidth − x + OD2, truncating both to
                    // int, and direction −1 turns the outward text shift the other way. Example:
                    // plotAreaWidth 500, lastXLeft 25 and OD2 10 give 485.
                    lastXLeft = (int)layout.plotAreaWidth - lastXLeft + (int)OD2;
                    leftXpos = (int)layout.plotAreaWidth - leftXpos + (int)OD2;
                    lastXRight = (int)layout.plotAreaWidth - lastXRight + (int)OD2;
                    X = (int)layout.plotAreaWidth - X + (int)OD2;
                    direction = -1;

                }



                if (drawLeft) {
                    // The left label reads tube numbers from the row's left-most tube.
                    text = getRowText_Horz(cnt, r, leftT, layout, layout.RowLeftTextType);

                    // An empty string adds no text object; a text type that getRowText_Horz does
                    // not handle still returns the left suffix, which is drawn when it is not
                    // empty.
                    if (text != string.Empty) {
                        // Anchor and end point are equal, so the text is placed at a point one
                        // radius past the line end. Example: lastXLeft 25, OD2 10 and direction 1
                        // give x 20.
                        md.AddObject(ObjectTypes.TEXT, (int)(lastXLeft - (OD2 / 2) * direction), y0, (int)(lastXLeft - (OD2 / 2) * direction), y0);
                        md.Text = text;
                    }
                }
                else {
                    // The right label reads from the right-most tube with the right-side text
                    // type; getRowText_HorzRear returns an empty string for unhandled types, so no
                    // text is added then.
                    text = getRowText_HorzRear(cnt, r, rightT, layout, layout.RowRightTextType);
                    if (text != string.Empty) {
                        md.AddObject(ObjectTypes.TEXT, (int)(lastXRight + (OD2 / 2) * direction), y1, (int)(lastXRight + (OD2 / 2) * direction), y1);
                        md.Text = text;
                    }
                }


                // Lines are added only when drawVisible is true; the label text above is added
                // either way.
                if (drawVisible) {
                    // RowLineType values without a case here add no line.
                    switch (layout.RowLineType) {
                        // Left: on the left pass only, a horizontal line at y0 from the tube edge
                        // out to the left line end.
                        case RowLineTypeEnum.Left:
                            if (drawLeft) {
                                md.AddObject(ObjectTypes.LINE, leftXpos, y0, lastXLeft, y0);
                                md.LineStyle = LineStyle.SOLID;
                            }
                            break;
                        // LeftMiddle and LeftRightMiddle draw the same thing: on the left pass,
                        // one line from the left tube edge at y0 across to the right line end at
                        // y1, spanning the whole row; nothing on the right pass.
                        case RowLineTypeEnum.LeftMiddle:
                            if (drawLeft) {
                                md.AddObject(ObjectTypes.LINE, leftXpos, y0, lastXRight, y1);
                                md.LineStyle = LineStyle.SOLID;
                            }

                            break;
                        case RowLineTypeEnum.LeftRightMiddle:
                            if (drawLeft) {
                                md.AddObject(ObjectTypes.LINE, leftXpos, y0, lastXRight, y1);
                                md.LineStyle = LineStyle.SOLID;
                            }
                            break;
                        // LeftRight: the left line on the left pass, and on the right pass a line
                        // at y1 from the right tube edge out to the right line end.
                        case RowLineTypeEnum.LeftRight:
                            if (drawLeft) {
                                md.AddObject(ObjectTypes.LINE, leftXpos, y0, lastXLeft, y0);
                                md.LineStyle = LineStyle.SOLID;
                            }
                            else {
                                md.AddObject(ObjectTypes.LINE, X, y1, lastXRight, y1);
                                md.LineStyle = LineStyle.SOLID;
                            }
                            break;
                        // Right: on the right pass only, the line from the right tube edge out to
                        // the right line end.
                        case RowLineTypeEnum.Right:
                            if (!drawLeft) {
                                md.AddObject(ObjectTypes.LINE, X, y1, lastXRight, y1);
                                md.LineStyle = LineStyle.SOLID;
                            }
                            break;
                    }
                }
            }
            catch {  }
        }

        /// <summary>
        /// Builds the left label as prefix, number parts and then suffix, using the left-side
        /// letter flags. The suffix is appended after the switch, so every case and any unmatched
        /// type end with it. Row numbers are cnt − 1 + RowStartNumber, so RowIndex 1 maps to
        /// RowStartNumber.
        /// </summary>
        public string getRowText_Horz(int cnt, Row r, Tube t, GUI.Views.View2D layout, Views.View2D.RowTextTypeEnum tType) {
            string text = string.Empty;
            // Writes DisplayIndex from cnt as a side effect; DrawRowLines_Horz overwrites it from
            // its visit count once the draw returns.
            r.DisplayIndex = SectionUtilities.GetNumber(cnt - 1 + layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters);
            switch (tType) {
                case RowTextTypeEnum.Row:
                    // With assigned indexes the tube's AssignedRowIndex is used as it stands,
                    // without RowStartNumber.
                    if (!layout.Section.UseAssignedRowIndex) {
                        text = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(cnt - 1 + layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters);
                    }
                    else {
                        text = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowLeftRowNumbersAsLetters);
                    }
                    break;
                case RowTextTypeEnum.RowTube:
                    if (!layout.Section.UseAssignedRowIndex) {
                        // The tube part is TubeIndex + TubeStartNumber − 1. Example: TubeIndex 4
                        // and TubeStartNumber 1 give 4, so the text reads the row number, a comma
                        // and space, then 4.
                        text = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(cnt - 1 + layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters) + ", " +
                               SectionUtilities.GetNumber(t.TubeIndex + layout.TubeStartNumber - 1, layout.RowLeftTubeNumbersAsLetters);
                    }
                    else {
                        text = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowLeftRowNumbersAsLetters) + ", " +
                               SectionUtilities.GetNumber(t.AssignedTubeIndex + layout.TubeStartNumber - 1, layout.RowLeftTubeNumbersAsLetters);
                    }
                    break;
                case RowTextTypeEnum.RowTubeCount:
                    if (!layout.Section.UseAssignedRowIndex) {
                        text = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(cnt - 1 + layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters) + ", " + r.TubeCount;
                    }
                    else {
                        text = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowLeftRowNumbersAsLetters) + ", " + r.TubeCount;
                    }
                    break;
                case RowTextTypeEnum.TubeCount:
                    // The only case without the prefix; the suffix is still added after the
                    // switch.
                    text = r.TubeCount.ToString();
                    break;
                case RowTextTypeEnum.URow:
                    // When the tube has a BendFromTube the row is numbered from the opposite end,
                    // as Rows.Count − cnt + RowStartNumber. Example: 10 rows, cnt 3 and start 1
                    // give 8 instead of 3, so positions p and 11 − p trade numbers.
                    if (t.BendFromTube != null) {
                        var number = r.Section.Rows.Count - cnt;
                        if (!layout.Section.UseAssignedRowIndex) {
                            text = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(number + layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters);
                        }
                        else {
                            text = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowLeftRowNumbersAsLetters);
                        }
                    }
                    else if (!layout.Section.UseAssignedRowIndex) {
                        text = layout.RowLeftTextPrefix + SectionUtilities.GetNumber((cnt - 1) + layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters);
                    }
                    else {
                        text = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowLeftRowNumbersAsLetters);
                    }
                    break;
                // Same bend rule as URow, with the tube part appended after a comma.
                case RowTextTypeEnum.URowTube:
                    if (t.BendFromTube != null) {
                        var number = r.Section.Rows.Count - cnt;
                        if (!layout.Section.UseAssignedRowIndex) {
                            text = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(number + layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters) + ", " +
                                   SectionUtilities.GetNumber(t.TubeIndex + layout.TubeStartNumber - 1, layout.RowLeftTubeNumbersAsLetters);
                        }
                        else {
                            text = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowLeftRowNumbersAsLetters) + ", " +
                                   SectionUtilities.GetNumber(t.AssignedTubeIndex + layout.TubeStartNumber - 1, layout.RowLeftTubeNumbersAsLetters);
                        }
                    }
                    else if (!layout.Section.UseAssignedRowIndex) {
                        text = layout.RowLeftTextPrefix + SectionUtilities.GetNumber((cnt - 1) + layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters) + ", " +
                               SectionUtilities.GetNumber(t.TubeIndex + layout.TubeStartNumber - 1, layout.RowLeftTubeNumbersAsLetters);
                    }
                    else {
                        text = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowLeftRowNumbersAsLetters) + ", " +
                               SectionUtilities.GetNumber(t.AssignedTubeIndex + layout.TubeStartNumber - 1, layout.RowLeftTubeNumbersAsLetters);
                    }
                    break;
                // Same bend rule as URow, with the row's tube count appended after a comma.
                case RowTextTypeEnum.URowTubeCount:
                    if (t.BendFromTube != null) {
                        var number = r.Section.Rows.Count - cnt;
                        if (!layout.Section.UseAssignedRowIndex) {
                            text = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(number + layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters) + ", " + r.TubeCount;
                        }
                        else {
                            text = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowLeftRowNumbersAsLetters) + ", " + r.TubeCount;
                        }
                    }
                    else if (!layout.Section.UseAssignedRowIndex) {
                        text = layout.RowLeftTextPrefix + SectionUtilities.GetNumber((cnt - 1) + layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters) + ", " + r.TubeCount;
                    }
                    else {
                        text = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowLeftRowNumbersAsLetters) + ", " + r.TubeCount;
                    }
                    break;
            }
            return (text + layout.RowLeftTextSuffix);
        }


        /// <summary>
        /// Right-side counterpart: uses RowRightTextPrefix, RowRightTextSuffix and the right-side
        /// letter flags, but the same RowStartNumber and TubeStartNumber, and returns from each
        /// case directly. Here TubeCount does carry the prefix, and unhandled types return an empty
        /// string, so drawRow_Horz adds no text for them.
        /// </summary>
        public string getRowText_HorzRear(int cnt, Row r, Tube t, GUI.Views.View2D layout, RowTextTypeEnum tType) {
            switch (tType) {
                case RowTextTypeEnum.Row:
                    if (!layout.Section.UseAssignedRowIndex) {
                        return layout.RowRightTextPrefix + SectionUtilities.GetNumber(cnt - 1 + layout.RowStartNumber, layout.RowRightRowNumbersAsLetters) + layout.RowRightTextSuffix;
                    }
                    return layout.RowRightTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowRightRowNumbersAsLetters) + layout.RowRightTextSuffix;
                case RowTextTypeEnum.RowTube:
                    if (!layout.Section.UseAssignedRowIndex) {
                        return layout.RowRightTextPrefix + SectionUtilities.GetNumber(cnt - 1 + layout.RowStartNumber, layout.RowRightRowNumbersAsLetters) + ", " +
                               SectionUtilities.GetNumber((t.TubeIndex) + layout.TubeStartNumber - 1, layout.RowRightTubeNumbersAsLetters) + layout.RowRightTextSuffix;
                    }
                    else {
                        return layout.RowRightTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowRightRowNumbersAsLetters) + ", " +
                               SectionUtilities.GetNumber(t.AssignedTubeIndex + layout.TubeStartNumber - 1, layout.RowRightTubeNumbersAsLetters) + layout.RowRightTextSuffix;
                    }
                case RowTextTypeEnum.RowTubeCount:
                    if (!layout.Section.UseAssignedRowIndex) {
                        return layout.RowRightTextPrefix + SectionUtilities.GetNumber(cnt - 1 + layout.RowStartNumber, layout.RowRightRowNumbersAsLetters) + ", " + r.TubeCount + layout.RowRightTextSuffix;
                    }
                    else {
                        return layout.RowRightTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowRightRowNumbersAsLetters) + ", " + r.TubeCount + layout.RowRightTextSuffix;
                    }
                case RowTextTypeEnum.TubeCount:
                    return layout.RowRightTextPrefix + r.TubeCount + layout.RowRightTextSuffix;
                case RowTextTypeEnum.URow:
                    // Bend rule as on the left: numbered from the opposite end when the tube has a
                    // BendFromTube; this case adds no suffix.
                    if (t.BendFromTube != null) {
                        var number = r.Section.Rows.Count - cnt;
                        if (!layout.Section.UseAssignedRowIndex) {
                            return layout.RowRightTextPrefix + SectionUtilities.GetNumber(number + layout.RowStartNumber, layout.RowRightRowNumbersAsLetters);
                        }
                        else {
                            return layout.RowRightTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowRightRowNumbersAsLetters);
                        }
                    }
                    else if (!layout.Section.UseAssignedRowIndex) {
                        return layout.RowRightTextPrefix + SectionUtilities.GetNumber((cnt - 1) + layout.RowStartNumber, layout.RowRightRowNumbersAsLetters);
                    }
                    else {
                        return layout.RowRightTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowRightRowNumbersAsLetters);
                    }
                case RowTextTypeEnum.URowTube:
                    if (t.BendFromTube != null) {
                        var number = r.Section.Rows.Count - cnt;
                        if (!layout.Section.UseAssignedRowIndex) {
                            return layout.RowRightTextPrefix + SectionUtilities.GetNumber(number + layout.RowStartNumber, layout.RowRightRowNumbersAsLetters) + ", " + layout.RowRightTextSuffix +
                                   SectionUtilities.GetNumber(t.TubeIndex + layout.TubeStartNumber - 1, layout.RowRightTubeNumbersAsLetters);
                        }
                        else {
                            return layout.RowRightTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowRightRowNumbersAsLetters) + ", " + layout.RowRightTextSuffix +
                                   SectionUtilities.GetNumber(t.AssignedTubeIndex + layout.TubeStartNumber - 1, layout.RowRightTubeNumbersAsLetters);
                        }
                    }
                    else if (!layout.Section.UseAssignedRowIndex) {
                        return layout.RowRightTextPrefix + SectionUtilities.GetNumber((cnt - 1) + layout.RowStartNumber, layout.RowRightRowNumbersAsLetters) + ", " + layout.RowRightTextSuffix +
                               SectionUtilities.GetNumber(t.TubeIndex + layout.TubeStartNumber - 1, layout.RowRightTubeNumbersAsLetters);
                    }
                    else {
                        return layout.RowRightTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowRightRowNumbersAsLetters) + ", " + layout.RowRightTextSuffix +
                               SectionUtilities.GetNumber(t.AssignedTubeIndex + layout.TubeStartNumber - 1, layout.RowRightTubeNumbersAsLetters);
                    }
                case RowTextTypeEnum.URowTubeCount:
                    if (t.BendFromTube != null) {
                        var number = r.Section.Rows.Count - cnt;
                        if (!layout.Section.UseAssignedRowIndex) {
                            return layout.RowRightTextPrefix + SectionUtilities.GetNumber(number + layout.RowStartNumber, layout.RowRightRowNumbersAsLetters) + ", " + layout.RowRightTextSuffix +
                                   r.TubeCount;
                        }
                        else {
                            return layout.RowRightTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowRightRowNumbersAsLetters) + ", " + layout.RowRightTextSuffix +
                                   r.TubeCount;
                        }
                    }
                    else if (!layout.Section.UseAssignedRowIndex) {
                        return layout.RowRightTextPrefix + SectionUtilities.GetNumber((cnt - 1) + layout.RowStartNumber, layout.RowRightRowNumbersAsLetters) + ", " + layout.RowRightTextSuffix +
                               r.TubeCount;
                    }
                    else {
                        return layout.RowRightTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowRightRowNumbersAsLetters) + ", " + layout.RowRightTextSuffix + r.TubeCount;
                    }
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Labels the tubes of the top-most tube's row from above and of the bottom-most tube's row
        /// from below. RightToLeft numbering walks each Tubes list from index 0, and other orders
        /// walk it from the end. The counter passed to drawCol_Horz counts visited tubes from 1,
        /// and labels number from it, not from TubeIndex.
        /// </summary>
        public void DrawColLines_Horz(MetaDraw md, GUI.Views.View2D layout, bool drawAsVisible = true, bool calcMinMax = false) {
            var labelSize = layout.MultiView == null ? 1.5 : 1.5;
            // Half the section width, passed to drawCol_Horz as maxSize.
            var width = (float)layout.Section.Width / 2;

            var topY = layout.Section.TopMostTube.Y;
            var leftX = layout.Section.LeftMostTube.X;
            sectionX = (int)(leftX * layout.dscale);
            sectionY = (int)(topY * layout.dscale);

            Tube t;
            Row r;
            // Top labels come from the row holding the top-most tube and bottom labels from the
            // row holding the bottom-most tube; when that is one row it is labelled on both sides.
            r = layout.Section.TopMostTube.Row;


            Row bottomRow;
            int LastAddingIndex;
            bottomRow = layout.Section.BottomMostTube.Row;

            if (layout.Section.TubeNumberOrder == Section.TubeNumberOrderEnum.RightToLeft) {

                int rightTubeIndex = 0;

                // The end tube's TubeIndex when the last tube is to be labelled, else −1, which a
                // counter starting at 1 never equals. Example: interval 3, 7 tubes and end
                // TubeIndex 7 give labelled counts 1, 3, 6 and 7.
                if (layout.RowAddNumberForLastRow) {
                    LastAddingIndex = r.RightMostTube.TubeIndex;
                }
                else {
                    LastAddingIndex = -1;
                }

                // The caller's current handle is saved, the font and alignment are assigned with
                // the page current, and the handle is restored before any tube is drawn.
                var current = md.Current;
                md.Current = ObjHandle.PAGE;
                md.FontName = layout.Font.Name;
                md.FontSize = (float)(layout.Font.Size * (md.PicWidth / layout.FontScaleWidth) * labelSize);
                md.FontItalic = layout.Font.Italic;
                md.FontBold = layout.Font.Bold;
                md.FontUnderline = layout.Font.Underline;
                md.FontStrikethru = layout.Font.Strikeout;
                md.TextStyle = TextStyle.FREE;
                md.LineStyle = LineStyle.NO_LINE;
                // Top labels are centred and bottom-aligned, so each sits above its anchor; the
                // bottom pass uses TOP so its labels hang below.
                md.TextHAlign = TextHAlign.CENTER;
                md.TextVAlign = TextVAlign.BOTTOM;
                md.LineStyle = LineStyle.NO_LINE;
                md.FillStyle = FillStyle.STENCILED;
                md.set_LinkStyle(LinkIndex.NORMAL_LINK, LinkStyle.FLOAT);
                md.LineColor = layout.TubeTopLineColor;
                md.Modifications = ModificationFlags.VISIBLE;
                md.Current = current;

                for (var ctr = 0; ctr < r.Tubes.Count; ctr++) {
                    t = r.Tubes[ctr];
                    // rightTubeIndex is the 1-based visit counter; in the test below the
                    // zero-interval check comes first and short-circuits, so the modulo never
                    // divides by zero.
                    rightTubeIndex++;
                    // This uses the same label test as the rows, but applied to tube counts with
                    // TubeNumberInterval. An interval of 0 labels every tube.
                    if (layout.TubeNumberInterval == 0 || (rightTubeIndex % layout.TubeNumberInterval) == 0 || (rightTubeIndex == 1) || rightTubeIndex == LastAddingIndex || layout.TubeNumberInterval == 1) {
                        if (rightTubeIndex == LastAddingIndex && layout.RowAddNumberForLastRow == false) { break; }
                        drawCol_Horz(md, layout, t, rightTubeIndex, width, true, drawAsVisible, calcMinMax);
                    }
                }




                // The bottom pass restarts the counter and takes LastAddingIndex from the bottom
                // row's end tube.
                rightTubeIndex = 0;

                if (layout.RowAddNumberForLastRow) {
                    LastAddingIndex = bottomRow.RightMostTube.TubeIndex;
                }
                else {
                    LastAddingIndex = -1;
                }

                current = md.Current;
                md.Current = ObjHandle.PAGE;
                md.TextHAlign = TextHAlign.CENTER;
                // TOP vertical alignment makes bottom labels hang below their anchor point.
                md.TextVAlign = TextVAlign.TOP;
                md.LineStyle = LineStyle.NO_LINE;
                md.FillStyle = FillStyle.STENCILED;
                md.TextColor = layout.RowTextColor;
                md.LineColor = layout.TubeBottomLineColor;
                md.Current = current;


                for (var ctr = 0; ctr < bottomRow.Tubes.Count; ctr++) {
                    t = bottomRow.Tubes[ctr];
                    rightTubeIndex++;
                    if (layout.TubeNumberInterval == 0 || (rightTubeIndex % layout.TubeNumberInterval) == 0 || (rightTubeIndex == 1) || rightTubeIndex == LastAddingIndex || layout.TubeNumberInterval == 1) {
                        if (rightTubeIndex == LastAddingIndex && layout.RowAddNumberForLastRow == false) { break; }
                        drawCol_Horz(md, layout, t, rightTubeIndex, width, false, drawAsVisible, calcMinMax);
                    }
                }
            } else {
                // Other tube orders take the left-most tube for LastAddingIndex and walk from the
                // end of Tubes, so the last list entry is counter 1.
                if (layout.RowAddNumberForLastRow) {
                    LastAddingIndex = r.LeftMostTube.TubeIndex;
                }
                else {
                    LastAddingIndex = -1;
                }

                var current = md.Current;
                md.Current = ObjHandle.PAGE;
                md.FontName = layout.Font.Name;
                md.FontSize = (float)(layout.Font.Size * (md.PicWidth / layout.FontScaleWidth) * labelSize);
                md.FontItalic = layout.Font.Italic;
                md.FontBold = layout.Font.Bold;
                md.FontUnderline = layout.Font.Underline;
                md.FontStrikethru = layout.Font.Strikeout;

                md.TextHAlign = TextHAlign.CENTER;
                md.TextVAlign = TextVAlign.BOTTOM;
                md.LineStyle = LineStyle.NO_LINE;
                md.FillStyle = FillStyle.STENCILED;
                md.TextColor = layout.RowTextColor;
                md.LineStyle = LineStyle.NO_LINE;
                md.FillStyle = FillStyle.STENCILED;
                md.LineColor = layout.TubeTopLineColor;
                md.Current = current;
                var rightTubeIndex = 0;

                for (var ctr = r.Tubes.Count - 1; ctr >= 0; ctr--) {
                    t = r.Tubes[ctr];
                    rightTubeIndex++;
                    // In this walk there is no stop for the last tube; a counter equal to
                    // LastAddingIndex is simply labelled, and −1 never matches.
                    if (layout.TubeNumberInterval == 0 || (rightTubeIndex % layout.TubeNumberInterval) == 0 || (rightTubeIndex == 1) || rightTubeIndex == LastAddingIndex) {
                        drawCol_Horz(md, layout, t, rightTubeIndex, width, true, drawAsVisible, calcMinMax);
                    }
                }

                rightTubeIndex = 0;



                if (layout.RowAddNumberForLastRow) {
                    LastAddingIndex = bottomRow.LeftMostTube.TubeIndex;
                }
                else {
                    LastAddingIndex = -1;
                }

                current = md.Current;
                md.Current = ObjHandle.PAGE;
                md.TextHAlign = TextHAlign.CENTER;
                md.TextVAlign = TextVAlign.TOP;
                md.FillStyle = FillStyle.STENCILED;
                md.TextColor = layout.RowTextColor;
                md.LineStyle = LineStyle.NO_LINE;
                md.LineColor = layout.TubeBottomLineColor;
                md.Current = current;

                // The bottom pass walks the bottom row from its last entry, with the counter
                // restarted at 0.
                for (var ctr = bottomRow.Tubes.Count - 1; ctr >= 0; ctr--) {
                    t = bottomRow.Tubes[ctr];
                    rightTubeIndex++;
                    if (layout.TubeNumberInterval == 0 || (rightTubeIndex % layout.TubeNumberInterval) == 0 || (rightTubeIndex == 1) || rightTubeIndex == LastAddingIndex) {
                        drawCol_Horz(md, layout, t, rightTubeIndex, width, false, drawAsVisible, calcMinMax);
                    }
                }
            }
        }

        /// <summary>
        /// Draws one tube's tick line and label, above the tube when drawTop is set and below it
        /// otherwise. Tick lengths scale with the section's TubeOD, while the tick starts at this
        /// tube's own scaled OD edge. cnt is the visit counter from DrawColLines_Horz, and any
        /// exception is swallowed so the walk continues.
        /// </summary>
        void drawCol_Horz(MetaDraw md, GUI.Views.View2D layout, Tube t1, int cnt, double maxSize, bool drawTop, bool drawAsVisible = true, bool calcMinMax = false) {
            try {
                string topText, bottomText;
                var unitsScale = 1.0;
                // Same SI handling as for rows: lengths divided by 25.4 before dscale.
                if (layout.Section.Layout.UnitSet == TubeLayout.UnitSetEnum.SI) {
                    unitsScale = (1.0 / 25.4);
                }
                var offsetTop = layout.Section.TubeOD * layout.TubeTopLineLength * layout.dscale * unitsScale;
                var offsetBottom = layout.Section.TubeOD * layout.TubeBottomLineLength * layout.dscale * unitsScale;
                // x, y and OD are truncated to int after scaling, and OD / 2 is integer division,
                // so OD 11 gives 5.
                var x = (int)(t1.X * layout.dscale);
                var y = (int)(t1.Y * layout.dscale);
                var OD = (int)(t1.OD * layout.dscale);

                // The rear view mirrors x as plotAreaWidth − x + OD, using this tube's own scaled
                // OD.
                if (layout.BaseProperties.CustomProperty("View Direction", true).Value == "Rear") {
                    x = (int)layout.plotAreaWidth - x + OD;
                }


                if (drawTop) {
                    // Top ticks are drawn for Top or TopBottom, from the tube's top edge y − OD/2
                    // to offsetTop further toward smaller y. Example: y 100, OD 10 and offsetTop
                    // 20 give a line from 95 to 75.
                    if (layout.TubeTopLineType == TubeLineTypeEnum.Top || layout.TubeTopLineType == TubeLineTypeEnum.TopBottom) {
                        md.AddObject(ObjectTypes.LINE, x, y - OD / 2, x, (int)(y - offsetTop - OD / 2));
                        md.LineStyle = LineStyle.SOLID;
                    }
                }
                else {
                    // Bottom ticks mirror this toward larger y, for Bottom or TopBottom.
                    if (layout.TubeBottomLineType == TubeLineTypeEnum.Bottom || layout.TubeBottomLineType == TubeLineTypeEnum.TopBottom) {
                        md.AddObject(ObjectTypes.LINE, x, y + OD / 2, x, (int)(y + offsetBottom + OD / 2));
                        md.LineStyle = LineStyle.SOLID;
                    }
                }

                if (drawTop) {
                    topText = getColText_Horz(cnt, t1, layout, layout.TubeTopTextType, true);

                    if (topText != string.Empty) {
                        // Text is anchored at the far end of the tick, at the tube's x, whether or
                        // not a tick was drawn; with the example above at y 75.
                        md.AddObject(ObjectTypes.TEXT, x, (int)(y - offsetTop - OD / 2), x, (int)(y - offsetTop - OD / 2));
                        md.Text = topText;
                    }
                }
                else {
                    bottomText = getColText_Horz(cnt, t1, layout, layout.TubeBottomTextType, false);
                    // This test also treats null as empty; in both branches no text object is
                    // added when there is nothing to show.
                    if (!string.IsNullOrEmpty(bottomText)) {
                        md.AddObject(ObjectTypes.TEXT, x, (int)(y + offsetBottom + OD / 2), x, (int)(y + offsetBottom + OD / 2));
                        md.Text = bottomText;
                    }
                }
            }
            catch {

            }
        }

        /// <summary>
        /// Only the Tube and RowTube types produce text; any other type returns an empty string,
        /// which drawCol_Horz skips. doTop only chooses which letter flag is passed to GetNumber.
        /// </summary>
        public string getColText_Horz(int cnt, Tube t, GUI.Views.View2D layout, TubeTextTypeEnum tType, bool doTop) {
            string text = string.Empty;
            switch (tType) {
                // Tube numbers are the visit counter plus TubeStartNumber − 1. Example: counter 6
                // and TubeStartNumber 1 give GetNumber(6, ...).
                case TubeTextTypeEnum.Tube:
                    if (doTop) {
                        text = SectionUtilities.GetNumber((cnt - 1) + layout.TubeStartNumber, layout.TubeTopRowNumbersAsLetters);
                    }
                    else { text = SectionUtilities.GetNumber((cnt - 1) + layout.TubeStartNumber, layout.TubeBottomTubeNumbersAsLetters); }
                    break;
                case TubeTextTypeEnum.RowTube:
                    // Both row-order branches build the same text: row RowStartNumber + RowIndex −
                    // 1 and tube TubeIndex + TubeStartNumber − 1, or with assigned indexes
                    // AssignedRowIndex and AssignedTubeIndex with no start offset. Example:
                    // RowIndex 3, TubeIndex 4 and both starts 1 give GetNumber(3), a comma, then
                    // GetNumber(4).
                    if (layout.Section.RowNumberOrder == Section.RowNumberOrderEnum.BottomToTop) {
                        // Top labels pass TubeTopRowNumbersAsLetters for both parts, and bottom
                        // labels pass TubeBottomTubeNumbersAsLetters for both.
                        if (doTop) {
                            if (!layout.Section.UseAssignedRowIndex) {
                                text = SectionUtilities.GetNumber(layout.RowStartNumber + t.Row.RowIndex - 1, layout.TubeTopRowNumbersAsLetters) + ", " + SectionUtilities.GetNumber(t.TubeIndex + layout.TubeStartNumber - 1, layout.TubeTopRowNumbersAsLetters);
                            }
                            else {
                                text = SectionUtilities.GetNumber(t.AssignedRowIndex, layout.TubeTopRowNumbersAsLetters) + ", " + SectionUtilities.GetNumber(t.AssignedTubeIndex, layout.TubeTopRowNumbersAsLetters);
                            }
                        }
                        else {
                            if (!layout.Section.UseAssignedRowIndex) {
                                text = SectionUtilities.GetNumber(layout.RowStartNumber + t.Row.RowIndex - 1, layout.TubeBottomTubeNumbersAsLetters) + ", " +
                                       SectionUtilities.GetNumber(t.TubeIndex + layout.TubeStartNumber - 1, layout.TubeBottomTubeNumbersAsLetters);
                            }
                            else {
                                text = SectionUtilities.GetNumber(t.AssignedRowIndex, layout.TubeBottomTubeNumbersAsLetters) + ", " + SectionUtilities.GetNumber(t.AssignedTubeIndex, layout.TubeBottomTubeNumbersAsLetters);
                            }
                        }
                    }
                    else {
                        if (doTop) {
                            if (!layout.Section.UseAssignedRowIndex) {
                                text = SectionUtilities.GetNumber(layout.RowStartNumber + t.Row.RowIndex - 1, layout.TubeTopRowNumbersAsLetters) + ", " + SectionUtilities.GetNumber(t.TubeIndex + layout.TubeStartNumber - 1, layout.TubeTopRowNumbersAsLetters);
                            }
                            else {
                                text = SectionUtilities.GetNumber(t.AssignedRowIndex, layout.TubeTopRowNumbersAsLetters) + ", " + SectionUtilities.GetNumber(t.AssignedTubeIndex, layout.TubeTopRowNumbersAsLetters);
                            }
                        }
                        else {
                            if (!layout.Section.UseAssignedRowIndex) {
                                text = SectionUtilities.GetNumber(layout.RowStartNumber + t.Row.RowIndex - 1, layout.TubeBottomTubeNumbersAsLetters) + ", " +
                                       SectionUtilities.GetNumber(t.TubeIndex + layout.TubeStartNumber - 1, layout.TubeBottomTubeNumbersAsLetters);
                            }
                            else {
                                text = SectionUtilities.GetNumber(t.AssignedRowIndex, layout.TubeBottomTubeNumbersAsLetters) + ", " + SectionUtilities.GetNumber(t.AssignedTubeIndex, layout.TubeBottomTubeNumbersAsLetters);
                            }
                        }
                    }
                    break;
            }
            return text;
        }
    }

}
