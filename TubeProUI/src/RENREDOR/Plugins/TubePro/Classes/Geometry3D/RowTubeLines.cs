/*
 * Builds the labels and guide lines that show how the tubes of one section are numbered, as
 * Eyeshot entities on the XZ plane. DrawShapeCoords can write each visible tube's own index text
 * at its center. When the section has tubes and is visible, it also adds the section name at the
 * middle of its bounding tubes, plus row and column markers. Grid sections get markers counted
 * from their row and column lists in the chosen number order, with one line across each row and
 * down each column; other layouts copy the index text of the end tubes of each row and of the top
 * and bottom rows, with short leader lines. A tube's Y is placed on -Z throughout, all marker
 * spacing derives from the section's TubeOD and the layout's length multiplier, and entities are
 * gathered in two lists that are merged on return.
 */
using RENREDOR.TubePro.Classes;
using System.Collections.Generic;
using System.Drawing;
using TubeProUI;

namespace RENREDOR.Plugins.TubePro.Classes.Geometry3D
{
    /// <summary>
    /// Has no fields; each call to DrawShapeCoords builds fresh entities from the section it is
    /// given and keeps nothing between calls.
    /// </summary>
    public class RowTubeLines
    {
        /// <summary>
        /// Defines Lines and Text entities to show row and col indexing
        /// </summary>
        public devDept.Eyeshot.EntityList DrawShapeCoords(Section s, Color textColor, Color lineColor, bool showShapeNumbering, bool showColNumbering, bool showRowNumbering, bool showSectionNames)
        {
            // Computed as 1 divided by the layout's length multiplier; it is used only to scale
            // the spacing unit lowXOffset below.
            double lowerXOffsetDivider = 1 / s.Layout.lengthMult;
            // The flag goes to every GetNumber call in this method, so tube, row and column labels
            // all share the project's one numbering format.
            bool isAABB = s.Layout.Project.NumberingFormat == TubeProUI.Project.NumberingFormatEnum.AABB; // use AABB column numbering

            // Receives the tube index labels, the section name and the bottom-row column labels of
            // non-grid layouts; all of these come ahead of lineEntities in the result.
            List<devDept.Eyeshot.Entities.Entity> textEntities = new List<devDept.Eyeshot.Entities.Entity>();
            // Receives the guide lines and also the row and column end labels placed beside them,
            // except the non-grid bottom-row labels.
            List<devDept.Eyeshot.Entities.Entity> lineEntities = new List<devDept.Eyeshot.Entities.Entity>();

            // Per-tube labels are built from whatever GetAllTubes returns, whatever the section's
            // own Visible flag and the row and column options are.
            if (showShapeNumbering)
            {
                foreach (Tube t in s.GetAllTubes())
                {
                    // Hidden tubes get no label at all, so the Visible assignment below always
                    // copies true.
                    if (t.Visible)
                    {
                        devDept.Eyeshot.Entities.Text text;
                        // The index pair shown depends on each tube's own RowDirection, not on the
                        // section's. Vertical tubes use the column-based ColRowIndex and
                        // ColTubeIndex, shifted by the section's row and column offsets.
                        if (t.RowDirection == ShapeLayout.RowDirectionEnum.Vertical)
                        {
                            text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(t.ColRowIndex + s.RowIndexOffset, isAABB) + ":" + GUI.SectionUtilities.GetNumber(t.ColTubeIndex + s.ColIndexOffset, isAABB), t.OD / 4);
                        }
                        else
                        {
                            // Every other direction is chosen here. Horizontal shows RowIndex and
                            // TubeIndex with both offsets added.
                            switch (t.RowDirection)
                            {
                                case ShapeLayout.RowDirectionEnum.Horizontal:
                                    text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(t.RowIndex + s.RowIndexOffset, isAABB) + ":" + GUI.SectionUtilities.GetNumber(t.TubeIndex + s.ColIndexOffset, isAABB), t.OD / 4);
                                    break;
                                // Ordered tubes show a single number, AssignedTubeIndex, with no
                                // colon and no column offset.
                                case ShapeLayout.RowDirectionEnum.Ordered:
                                    text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(t.AssignedTubeIndex, isAABB), t.OD / 4);
                                    break;
                                // Circular, ByDirection and Grid all show the assigned indices
                                // plus offsets: AssignedRowIndex 2 with RowIndexOffset 10 and
                                // AssignedTubeIndex 4 with ColIndexOffset 0 give GetNumber(12) ":"
                                // GetNumber(4).
                                case ShapeLayout.RowDirectionEnum.Circular:
                                    text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(t.AssignedRowIndex + s.RowIndexOffset, isAABB) + ":" + GUI.SectionUtilities.GetNumber(t.AssignedTubeIndex + s.ColIndexOffset, isAABB), t.OD / 4);
                                    break;
                                case ShapeLayout.RowDirectionEnum.ByDirection:
                                    text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(t.AssignedRowIndex + s.RowIndexOffset, isAABB) + ":" + GUI.SectionUtilities.GetNumber(t.AssignedTubeIndex + s.ColIndexOffset, isAABB), t.OD / 4);
                                    break;
                                case ShapeLayout.RowDirectionEnum.Grid:
                                    text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(t.AssignedRowIndex + s.RowIndexOffset, isAABB) + ":" + GUI.SectionUtilities.GetNumber(t.AssignedTubeIndex + s.ColIndexOffset, isAABB), t.OD / 4);
                                    break;
                                // Any other direction shows the assigned row and tube indices with
                                // no offsets added.
                                default:
                                    text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(t.AssignedRowIndex, isAABB) + ":" + GUI.SectionUtilities.GetNumber(t.AssignedTubeIndex, isAABB), t.OD / 4);
                                    break;
                            }
                        }

                        // Centers the label on the tube: X stays X and the tube's Y goes to -Z.
                        // The -0.1 Y depth keeps it apart from the marker labels at 0, the section
                        // name at 0.02 and the lines at 0.1.
                        text.Translate(t.X, -0.1, -t.Y);
                        text.Alignment = devDept.Eyeshot.Entities.Text.alignmentType.MiddleCenter;
                        text.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
                        text.Color = textColor;
                        text.Visible = t.Visible;
                        textEntities.Add(text);
                    }
                }
            }

            // Everything from here needs a non-empty section whose first row has a tube. That
            // tube's OD sizes the section name, and the extreme tubes give the bounds used by
            // every marker.
            if (s.Tubes.Count > 0 && s.Rows[0].Tubes.Count > 0)
            {
                // Twice the first tube's OD; it is used only as the height of the section name
                // text.
                double tubeOD = s.Rows[0].Tubes[0].OD * 2;

                // Unlike the per-tube labels, the section name and all row and column markers are
                // skipped for a hidden section.
                if (s.Visible)
                {
                    if (showSectionNames)
                    {
                        devDept.Eyeshot.Entities.Text text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, s.Name, tubeOD);
                        // Midpoint of the bounding tubes' centers: LeftMost X 0 and RightMost X 10
                        // give 5, and the same is done for Y between the top and bottom tubes. The
                        // name is drawn in black whatever textColor is.
                        double midPointX = s.LeftMostTube.X + (s.RightMostTube.X - s.LeftMostTube.X) / 2;
                        double midPointY = s.TopMostTube.Y + (s.BottomMostTube.Y - s.TopMostTube.Y) / 2;
                        text.Translate(midPointX, 0.02, -midPointY);
                        text.Alignment = devDept.Eyeshot.Entities.Text.alignmentType.MiddleCenter;
                        text.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
                        text.Color = System.Drawing.Color.Black;
                        textEntities.Add(text);
                    }

                    // Bounds of the tube centers, not of the tube outlines. Top labels are placed
                    // at y1 minus an offset and bottom labels at y2 plus one, so Y grows from top
                    // to bottom here.
                    double x1 = s.LeftMostTube.X;
                    double x2 = s.RightMostTube.X;
                    double y1 = s.TopMostTube.Y;
                    double y2 = s.BottomMostTube.Y;

                    // Spacing unit for all markers: half of TubeOD times lowerXOffsetDivider. For
                    // example, TubeOD 2 with a divider of 0.5 gives 0.5, so labels sit 5 units
                    // (2.5) outside the bounds, lines end 4 units (2.0) out, and marker text is
                    // half a unit (0.25) tall.
                    double lowXOffset = (s.TubeOD / 2) * lowerXOffsetDivider;

                    // Grid marking is chosen by the section's RowDirection, while the per-tube
                    // labels above used each tube's own direction. In this branch the numbers are
                    // counted from the row and column lists, not read from the tubes.
                    if (s.RowDirection == Section.DirectionEnum.Grid)
                    {
                        int currRowNumber = 0;
                        // Highest row number after the offset: 3 rows with RowIndexOffset 2 give
                        // 5, so row numbers run from 3 to 5.
                        int rowCount = s.Rows.Count + s.RowIndexOffset;
                        // Highest column number, found the same way from the column count plus
                        // ColIndexOffset.
                        int tubeCount = s.Columns.Count + s.ColIndexOffset;

                        if (showRowNumbering)
                        {
                            // TopToBottom starts at the lowest number and counts up per row; any
                            // other order starts at rowCount and counts down. With 3 rows and
                            // offset 2 that gives 3, 4, 5 or 5, 4, 3, handed out in the order
                            // s.Rows lists the rows.
                            if (s.RowNumberOrder == Section.RowNumberOrderEnum.TopToBottom)
                                currRowNumber = 1 + s.RowIndexOffset;
                            else
                                currRowNumber = rowCount;

                            // Each row gets a label at each end and one line across, all at row.Y.
                            foreach (Row row in s.Rows)
                            {
                                devDept.Eyeshot.Entities.Text text;

                                // The label at the left end shows this row's number paired with
                                // the column number of its leftmost position. That is 1 +
                                // ColIndexOffset when tubes count left to right and tubeCount
                                // otherwise. The right-end label below uses the opposite choice.
                                if (s.TubeNumberOrder == Section.TubeNumberOrderEnum.LeftToRight)
                                    text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(currRowNumber, isAABB) + ": " + GUI.SectionUtilities.GetNumber(1 + s.ColIndexOffset, isAABB), lowXOffset / 2);
                                else
                                    text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(currRowNumber, isAABB) + ": " + GUI.SectionUtilities.GetNumber(tubeCount, isAABB), lowXOffset / 2);
                                // Right-aligned five units left of the leftmost tube center, so
                                // the text ends there and runs outward. At half a unit tall, it
                                // stays clear of the row line, which ends at four units.
                                text.Translate(x1 - (lowXOffset * 5), 0, -row.Y);
                                text.Alignment = devDept.Eyeshot.Entities.Text.alignmentType.MiddleRight;
                                text.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
                                text.Color = textColor;
                                text.Visible = true;
                                lineEntities.Add(text);

                                if (s.TubeNumberOrder == Section.TubeNumberOrderEnum.RightToLeft)
                                    text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(currRowNumber, isAABB) + ": " + GUI.SectionUtilities.GetNumber(1 + s.ColIndexOffset, isAABB), lowXOffset / 2);
                                else
                                    text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(currRowNumber, isAABB) + ": " + GUI.SectionUtilities.GetNumber(tubeCount, isAABB), lowXOffset / 2);
                                // Mirrors the left label: left-aligned five units right of the
                                // rightmost center. Its column number is tubeCount for LeftToRight
                                // and 1 + ColIndexOffset for RightToLeft.
                                text.Translate(x2 + (lowXOffset * 5), 0, -row.Y);
                                text.Alignment = devDept.Eyeshot.Entities.Text.alignmentType.MiddleLeft;
                                text.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
                                text.Color = textColor;
                                text.Visible = true;
                                lineEntities.Add(text);

                                // One line per row, from four units past the right bound to four
                                // units past the left bound, one unit short of each label. The 0.1
                                // Y depth keeps it apart from the labels at 0.
                                devDept.Eyeshot.Entities.Line line = new devDept.Eyeshot.Entities.Line(new devDept.Geometry.Point3D(x2 + (lowXOffset * 4), 0.1, -row.Y), new devDept.Geometry.Point3D(x1 - (lowXOffset * 4), 0.1, -row.Y));
                                line.Color = lineColor;
                                line.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
                                lineEntities.Add(line);

                                // Steps in the direction chosen before the loop, so after the loop
                                // currRowNumber is one past the last number handed out.
                                if (s.RowNumberOrder == Section.RowNumberOrderEnum.TopToBottom)
                                    currRowNumber++;
                                else
                                    currRowNumber--;
                            }
                        }

                        // This pass resets currRowNumber itself, so it does not depend on the row
                        // pass having run; it reuses rowCount and tubeCount from above.
                        if (showColNumbering)
                        {
                            // In this loop currRowNumber holds the column number, not a row
                            // number. It starts at 1 + ColIndexOffset for LeftToRight, or at
                            // tubeCount for RightToLeft, and is stepped after each column in the
                            // order of s.Columns.
                            if (s.TubeNumberOrder == Section.TubeNumberOrderEnum.LeftToRight)
                                currRowNumber = 1 + s.ColIndexOffset;
                            else
                                currRowNumber = tubeCount;

                            // Each column's X is read from its first tube, so every column in
                            // s.Columns needs at least one tube.
                            foreach (Column column in s.Columns)
                            {
                                devDept.Eyeshot.Entities.Text text;
                                // The top label pairs the column number with the topmost row's
                                // number. That is 1 + RowIndexOffset for TopToBottom and rowCount
                                // otherwise. The bottom label below uses the opposite choice.
                                if (s.RowNumberOrder == Section.RowNumberOrderEnum.TopToBottom)
                                    text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(1 + s.RowIndexOffset, isAABB) + ": " + GUI.SectionUtilities.GetNumber(currRowNumber, isAABB), lowXOffset / 2);
                                else
                                    text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(rowCount, isAABB) + ": " + GUI.SectionUtilities.GetNumber(currRowNumber, isAABB), lowXOffset / 2);
                                // Five units above y1 at the column's X. With TopCenter alignment
                                // the half-unit-tall text runs from there toward the tubes and
                                // ends half a unit before the column line starts.
                                text.Translate(column.Tubes[0].X, 0, -(y1 - (lowXOffset * 5)));
                                text.Alignment = devDept.Eyeshot.Entities.Text.alignmentType.TopCenter;
                                text.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
                                text.Color = textColor;
                                text.Visible = true;
                                lineEntities.Add(text);

                                // The bottom label pairs the column number with rowCount under
                                // TopToBottom and with 1 + RowIndexOffset under BottomToTop, the
                                // reverse of the top label.
                                if (s.RowNumberOrder == Section.RowNumberOrderEnum.BottomToTop)
                                    text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(1 + s.RowIndexOffset, isAABB) + ": " + GUI.SectionUtilities.GetNumber(currRowNumber, isAABB), lowXOffset / 2);
                                else
                                    text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(rowCount, isAABB) + ": " + GUI.SectionUtilities.GetNumber(currRowNumber, isAABB), lowXOffset / 2);
                                // Five units below y2 with BottomCenter alignment, mirroring the
                                // top label.
                                text.Translate(column.Tubes[0].X, 0, -(y2 + (lowXOffset * 5)));
                                text.Alignment = devDept.Eyeshot.Entities.Text.alignmentType.BottomCenter;
                                text.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
                                text.Color = textColor;
                                text.Visible = true;
                                lineEntities.Add(text);

                                // Vertical line at the column's X, from four units above y1 to
                                // four units below y2.
                                devDept.Eyeshot.Entities.Line line = new devDept.Eyeshot.Entities.Line(new devDept.Geometry.Point3D(column.Tubes[0].X, 0.1, -(y1 - (lowXOffset * 4))), new devDept.Geometry.Point3D(column.Tubes[0].X, 0.1, -(y2 + (lowXOffset * 4))));
                                line.Color = lineColor;
                                line.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
                                lineEntities.Add(line);

                                // Steps by TubeNumberOrder, matching the start value chosen before
                                // the loop.
                                if (s.TubeNumberOrder == Section.TubeNumberOrderEnum.LeftToRight)
                                    currRowNumber++;
                                else
                                    currRowNumber--;
                            }
                        }
                    }
                    else
                    {
                        // Non-grid layouts copy label text from the tubes themselves instead of
                        // counting, so each row-end label shows that tube's own index pair.
                        if (showRowNumbering)
                        {
                            if (s.Rows.Count > 0)
                            {
                                foreach (Row row in s.Rows)
                                {
                                    // Rows with no tubes are passed over. The first tube's
                                    // direction decides for the whole row: a Circular first tube
                                    // leaves the row with no labels or lines.
                                    if (row.Tubes.Count > 0)
                                    {
                                        Tube t = row.Tubes[0];
                                        if (t.RowDirection != ShapeLayout.RowDirectionEnum.Circular)
                                        {
                                            devDept.Eyeshot.Entities.Text text;
                                            // Uses the same index choices as the per-tube labels,
                                            // but at OD/3 height. This switch has no ByDirection
                                            // case, so such tubes take the default branch and show
                                            // their assigned indices without offsets.
                                            if (t.RowDirection == ShapeLayout.RowDirectionEnum.Vertical)
                                                text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(t.ColRowIndex + s.RowIndexOffset, isAABB) + ":" + GUI.SectionUtilities.GetNumber(t.ColTubeIndex + s.ColIndexOffset, isAABB), t.OD / 3);
                                            else
                                            {
                                                switch (t.RowDirection)
                                                {
                                                    case ShapeLayout.RowDirectionEnum.Horizontal:
                                                        text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(t.RowIndex + s.RowIndexOffset, isAABB) + ":" + GUI.SectionUtilities.GetNumber(t.TubeIndex + s.ColIndexOffset, isAABB), t.OD / 3);
                                                        break;
                                                    case ShapeLayout.RowDirectionEnum.Ordered:
                                                        text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(t.AssignedTubeIndex, isAABB), t.OD / 3);
                                                        break;
                                                    case ShapeLayout.RowDirectionEnum.Grid:
                                                        text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(t.AssignedRowIndex + s.RowIndexOffset, isAABB) + ":" + GUI.SectionUtilities.GetNumber(t.AssignedTubeIndex + s.ColIndexOffset, isAABB), t.OD / 3);
                                                        break;
                                                    default:
                                                        text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(t.AssignedRowIndex, isAABB) + ":" + GUI.SectionUtilities.GetNumber(t.AssignedTubeIndex, isAABB), t.OD / 3);
                                                        break;
                                                }
                                            }

                                            // Placed at this tube's Y rather than row.Y.
                                            // Visibility follows the tube, so a hidden end tube
                                            // hides its label, but the leader line below is still
                                            // added.
                                            text.Translate(x1 - (lowXOffset * 5), 0, -t.Y);
                                            text.Alignment = devDept.Eyeshot.Entities.Text.alignmentType.MiddleRight;
                                            text.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
                                            text.Color = textColor;
                                            text.Visible = t.Visible;
                                            lineEntities.Add(text);

                                            // Leader from four units left of the section's left
                                            // bound to one unit short of the first tube's center,
                                            // so rows that start further in get longer lines.
                                            devDept.Eyeshot.Entities.Line line = new devDept.Eyeshot.Entities.Line(new devDept.Geometry.Point3D(x1 - (lowXOffset * 4), 0.1, -t.Y), new devDept.Geometry.Point3D(t.X - lowXOffset, 0.1, -t.Y));
                                            line.Color = lineColor;
                                            line.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
                                            lineEntities.Add(line);

                                            // The row's last tube gives the right-end label; in a
                                            // one-tube row the same tube labels both ends.
                                            t = row.Tubes[row.Tubes.Count - 1];
                                            if (t.RowDirection == ShapeLayout.RowDirectionEnum.Vertical)
                                                text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(t.ColRowIndex + s.RowIndexOffset, isAABB) + ":" + GUI.SectionUtilities.GetNumber(t.ColTubeIndex + s.ColIndexOffset, isAABB), t.OD / 3);
                                            else
                                            {
                                                switch (t.RowDirection)
                                                {
                                                    case ShapeLayout.RowDirectionEnum.Horizontal:
                                                        text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(t.RowIndex + s.RowIndexOffset, isAABB) + ":" + GUI.SectionUtilities.GetNumber(t.TubeIndex + s.ColIndexOffset, isAABB), t.OD / 3);
                                                        break;
                                                    case ShapeLayout.RowDirectionEnum.Ordered:
                                                        text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(t.AssignedTubeIndex, isAABB), t.OD / 3);
                                                        break;
                                                    case ShapeLayout.RowDirectionEnum.Grid:
                                                        text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(t.AssignedRowIndex + s.RowIndexOffset, isAABB) + ":" + GUI.SectionUtilities.GetNumber(t.AssignedTubeIndex + s.ColIndexOffset, isAABB), t.OD / 3);
                                                        break;
                                                    default:
                                                        text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(t.AssignedRowIndex, isAABB) + ":" + GUI.SectionUtilities.GetNumber(t.AssignedTubeIndex, isAABB), t.OD / 3);
                                                        break;
                                                }
                                            }
                                            // Mirrors the left label: left-aligned five units
                                            // right of the section's right bound.
                                            text.Translate(x2 + (lowXOffset * 5), 0, -t.Y);
                                            text.Alignment = devDept.Eyeshot.Entities.Text.alignmentType.MiddleLeft;
                                            text.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
                                            text.Color = textColor;
                                            text.Visible = t.Visible;
                                            lineEntities.Add(text);

                                            // Leader from four units past the right bound back to
                                            // one unit right of the last tube's center.
                                            line = new devDept.Eyeshot.Entities.Line(new devDept.Geometry.Point3D(x2 + (lowXOffset * 4), 0.1, -t.Y), new devDept.Geometry.Point3D(t.X + lowXOffset, 0.1, -t.Y));
                                            line.Color = lineColor;
                                            line.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
                                            lineEntities.Add(line);
                                        }
                                    }
                                }
                            }
                        }

                        // Column labels here come from the rows of the topmost and bottommost
                        // tubes, not from s.Columns, so each label shows that tube's full row and
                        // column pair.
                        if (showColNumbering)
                        {
                            if (s.Rows.Count > 0)
                            {
                                // Row of the topmost tube. The check below on its first tube
                                // decides, for both the top and bottom rows, whether a Circular
                                // layout skips column markers.
                                Row row = s.TopMostTube.Row;
                                if (row.Tubes.Count > 0)
                                {
                                    if (row.Tubes[0].RowDirection != ShapeLayout.RowDirectionEnum.Circular)
                                    {
                                        // Each top-row tube gets a label five units above y1 and a
                                        // leader down to one unit above its own center, so tubes
                                        // lying lower than y1 get longer leaders.
                                        foreach (Tube t in row.Tubes)
                                        {
                                            devDept.Eyeshot.Entities.Text text;
                                            if (t.RowDirection == ShapeLayout.RowDirectionEnum.Vertical)
                                                text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(t.ColRowIndex + s.RowIndexOffset, isAABB) + ":" + GUI.SectionUtilities.GetNumber(t.ColTubeIndex + s.ColIndexOffset, isAABB), t.OD / 3);
                                            else
                                            {
                                                switch (t.RowDirection)
                                                {
                                                    case ShapeLayout.RowDirectionEnum.Horizontal:
                                                        text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(t.RowIndex + s.RowIndexOffset, isAABB) + ":" + GUI.SectionUtilities.GetNumber(t.TubeIndex + s.ColIndexOffset, isAABB), t.OD / 3);
                                                        break;
                                                    case ShapeLayout.RowDirectionEnum.Ordered:
                                                        text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(t.AssignedTubeIndex, isAABB), t.OD / 3);
                                                        break;
                                                    case ShapeLayout.RowDirectionEnum.Grid:
                                                        text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(t.AssignedRowIndex + s.RowIndexOffset, isAABB) + ":" + GUI.SectionUtilities.GetNumber(t.AssignedTubeIndex + s.ColIndexOffset, isAABB), t.OD / 3);
                                                        break;
                                                    default:
                                                        text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(t.AssignedRowIndex, isAABB) + ":" + GUI.SectionUtilities.GetNumber(t.AssignedTubeIndex, isAABB), t.OD / 3);
                                                        break;
                                                }
                                            }
                                            text.Translate(t.X, 0, -(y1 - (lowXOffset * 5)));
                                            text.Alignment = devDept.Eyeshot.Entities.Text.alignmentType.TopCenter;
                                            text.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
                                            text.Color = textColor;
                                            text.Visible = t.Visible;
                                            lineEntities.Add(text);

                                            devDept.Eyeshot.Entities.Line line = new devDept.Eyeshot.Entities.Line(new devDept.Geometry.Point3D(t.X, 0.1, -(y1 - (lowXOffset * 4))), new devDept.Geometry.Point3D(t.X, 0.1, -(t.Y - lowXOffset)));
                                            line.Color = lineColor;
                                            line.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
                                            lineEntities.Add(line);
                                        }

                                        // Row of the bottommost tube; its tube count and direction
                                        // are not checked again. If it is the same row as the top
                                        // one, each tube gets both a top and a bottom label.
                                        row = s.BottomMostTube.Row;

                                        foreach (Tube t in row.Tubes)
                                        {
                                            devDept.Eyeshot.Entities.Text text;
                                            if (t.RowDirection == ShapeLayout.RowDirectionEnum.Vertical)
                                                text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(t.ColRowIndex + s.RowIndexOffset, isAABB) + ":" + GUI.SectionUtilities.GetNumber(t.ColTubeIndex + s.ColIndexOffset, isAABB), t.OD / 3);
                                            else
                                            {
                                                switch (t.RowDirection)
                                                {
                                                    case ShapeLayout.RowDirectionEnum.Horizontal:
                                                        text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(t.RowIndex + s.RowIndexOffset, isAABB) + ":" + GUI.SectionUtilities.GetNumber(t.TubeIndex + s.ColIndexOffset, isAABB), t.OD / 3);
                                                        break;
                                                    case ShapeLayout.RowDirectionEnum.Ordered:
                                                        text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(t.AssignedTubeIndex, isAABB), t.OD / 3);
                                                        break;
                                                    case ShapeLayout.RowDirectionEnum.Grid:
                                                        text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(t.AssignedRowIndex + s.RowIndexOffset, isAABB) + ":" + GUI.SectionUtilities.GetNumber(t.AssignedTubeIndex + s.ColIndexOffset, isAABB), t.OD / 3);
                                                        break;
                                                    default:
                                                        text = new devDept.Eyeshot.Entities.Text(devDept.Geometry.Plane.XZ, GUI.SectionUtilities.GetNumber(t.AssignedRowIndex, isAABB) + ":" + GUI.SectionUtilities.GetNumber(t.AssignedTubeIndex, isAABB), t.OD / 3);
                                                        break;
                                                }
                                            }
                                            // Five units below y2 with BottomCenter alignment,
                                            // mirroring the top labels.
                                            text.Translate(t.X, 0, -(y2 + (lowXOffset * 5)));
                                            text.Alignment = devDept.Eyeshot.Entities.Text.alignmentType.BottomCenter;
                                            text.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
                                            text.Color = textColor;
                                            text.Visible = t.Visible;
                                            // These bottom labels go to textEntities, unlike the
                                            // top labels. In the returned list they therefore come
                                            // before every line and before the top labels.
                                            textEntities.Add(text);

                                            // Leader from four units below y2 up to one unit below
                                            // this tube's center.
                                            devDept.Eyeshot.Entities.Line line = new devDept.Eyeshot.Entities.Line(new devDept.Geometry.Point3D(t.X, 0.1, -(y2 + (lowXOffset * 4))), new devDept.Geometry.Point3D(t.X, 0.1, -(t.Y + lowXOffset)));
                                            line.Color = lineColor;
                                            line.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
                                            lineEntities.Add(line);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Text entities are added first and line entities after. Within each list, entities
            // keep the order in which they were built.
            devDept.Eyeshot.EntityList entities = new devDept.Eyeshot.EntityList();
            entities.AddRange(textEntities);
            entities.AddRange(lineEntities);

            // When showShapeNumbering is false and the section is hidden or fails the tube check,
            // the list comes back empty.
            return entities;
        }
    }
}
