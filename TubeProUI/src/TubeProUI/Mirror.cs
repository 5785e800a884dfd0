/*
 * Builds mirrored copies of a group of tube shapes across an axis placed just past its outermost
 * row or column, and flips a group in place about its own centre. The private extent helpers find
 * the smallest or largest X or Y, and both kinds of operation use them. MirrorVert and MirrorHorz
 * leave the input untouched and return only new Shape objects, which the caller must merge in.
 * They ask the passed ShapeLayout to group the input into rows or columns, so that one extra row
 * or column can fill the gap at the axis. FlipVert and FlipHorz move the given shapes instead and
 * return that same list.
 */
using static TubeProUI.ShapeLayout;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TubeProUI
{
    public class Mirror
    {
        /// <summary>
        /// Returns the smallest Y in the list, or Double.MaxValue for an empty list.
        /// </summary>
        private double topMostTube(List<Shape> shapes)
        {
            double vert = Double.MaxValue;
            foreach (var s in shapes)
            {
                vert = Math.Min(s.Y, vert);
            }
            return vert;
        }

        /// <summary>
        /// Returns the largest Y in the list, or Double.MinValue for an empty list.
        /// </summary>
        private double bottomMostTube(List<Shape> shapes)
        {
            double vert = Double.MinValue;
            foreach (var s in shapes)
            {
                vert = Math.Max(s.Y, vert);
            }
            return vert;
        }

        /// <summary>
        /// Returns the smallest X in the list, or Double.MaxValue for an empty list.
        /// </summary>
        private double leftMostTube(List<Shape> shapes)
        {
            double horz = Double.MaxValue;
            foreach (var s in shapes)
            {
                horz = Math.Min(s.X, horz);
            }
            return horz;
        }

        /// <summary>
        /// Returns the largest X in the list, or Double.MinValue for an empty list.
        /// </summary>
        private double rightMostTube(List<Shape> shapes)
        {
            double horz = Double.MinValue;
            foreach (var s in shapes)
            {
                horz = Math.Max(s.X, horz);
            }
            return horz;
        }



        /// <summary>
        /// Mirror Vertical
        /// </summary>
        public List<Shape> MirrorVert(ShapeLayout s, List<Shape> shapes, bool copyTop, double rowStep)
        {
            // Each copy gets position, symbol, section, radius, detected radius, thickness and row
            // direction from its source; every other Shape property keeps its default.
            List<Shape> newShapes = new List<Shape>();
            // When copyTop is true, the copies land beyond the largest Y, across an axis one
            // rowStep past it; when false, they land before the smallest Y, across an axis one
            // rowStep before it.
            if (copyTop)
            {
                //vertical center axis on bottom most tube 
                double vertAxis = bottomMostTube(shapes) + rowStep;

                //add the top most tube
                var rows = s.GetHorizontalRows(shapes);
                // With only one row there is no second row to reuse, so only the mirrored copies
                // below are produced.
                if (rows.Count > 1)
                {
                    ShapeRow topRow = null;
                    // rows[Count - 2] is the second-last row from GetHorizontalRows, and its copy
                    // is pulled back by two rowSteps. A row at Y = maxY - rowStep therefore lands
                    // exactly on the axis: with maxY 10 and rowStep 2 the axis is 12, and 12 + (12
                    // - 8) - 4 = 12.
                    topRow = rows[rows.Count - 2];
                    foreach (var sh in topRow.Shapes)
                    {
                        Shape ns = new Shape();
                        newShapes.Add(ns);
                        ns.Y = vertAxis + (vertAxis - sh.Y) - rowStep * 2;
                        ns.X = sh.X;
                        ns.SymbolIndex = sh.SymbolIndex;
                        ns.SectionID = sh.SectionID;
                        ns.SectionName = sh.SectionName;
                        ns.Radius = sh.Radius;
                        ns.DetectedRadius= sh.DetectedRadius;
                        ns.Thickness = sh.Thickness;
                        // Reflecting across a horizontal axis turns a row angle A into 180 - A.
                        // Only ByDirection rows get an angle here; the others keep the new Shape's
                        // default RowAngle.
                        if (sh.RowDirection == RowDirectionEnum.ByDirection)
                            ns.RowAngle = (180 - sh.RowAngle);
                        ns.RowDirection = sh.RowDirection;
                    }
                }

                //add the bottom half of the mirror
                for (int i = 0; i < shapes.Count; i++)
                {
                    var sh = shapes[i];
                    Shape ns = new Shape();
                    newShapes.Add(ns);
                    // Plain reflection about vertAxis. With vertAxis 12, a shape at Y 10 goes to
                    // 14 and one at Y 8 goes to 16, which leaves a two-rowStep gap that the extra
                    // row fills at 12.
                    ns.Y = vertAxis + (vertAxis - sh.Y);
                    ns.X = sh.X;
                    ns.SymbolIndex = sh.SymbolIndex;
                    ns.SectionID = sh.SectionID;
                    ns.SectionName = sh.SectionName;
                    ns.Radius = sh.Radius;
                    ns.DetectedRadius = sh.DetectedRadius;
                    ns.Thickness = sh.Thickness;
                    if (sh.RowDirection == RowDirectionEnum.ByDirection)
                        ns.RowAngle = (180 - sh.RowAngle);
                    ns.RowDirection = sh.RowDirection;
                }
            }
            else
            {
                //vertical center axis on top most tube 
                double vertAxis = topMostTube(shapes) - rowStep;

                //add bottom most tube
                var rows = s.GetHorizontalRows(shapes);
                if (rows.Count > 1)
                {
                    ShapeRow topRow = null;
                    // rows[1] is the second row returned, and its copy is pushed forward by two
                    // rowSteps. With minY 10 and rowStep 2 the axis is 8, so a row at Y 12 lands
                    // at 8 - 4 + 4 = 8, on the axis.
                    topRow = rows[1];
                    foreach (var sh in topRow.Shapes)
                    {
                        Shape ns = new Shape();
                        newShapes.Add(ns);
                        ns.Y = vertAxis - (sh.Y - vertAxis) + rowStep * 2;
                        ns.X = sh.X;
                        ns.SymbolIndex = sh.SymbolIndex;
                        ns.SectionID = sh.SectionID;
                        ns.SectionName = sh.SectionName;
                        ns.Radius = sh.Radius;
                        ns.DetectedRadius = sh.DetectedRadius;
                        ns.Thickness = sh.Thickness;
                        if (sh.RowDirection == RowDirectionEnum.ByDirection)
                            ns.RowAngle = (180 - sh.RowAngle);
                        ns.RowDirection = sh.RowDirection;
                    }
                }

                //add the top half of the mirror
                for (int i = 0; i < shapes.Count; i++)
                {
                    var sh = shapes[i];
                    Shape ns = new Shape();
                    newShapes.Add(ns);
                    // With the axis at 8, a shape at Y 10 goes to 6 and one at Y 12 goes to 4.
                    ns.Y = vertAxis - (sh.Y - vertAxis);
                    ns.X = sh.X;
                    ns.SymbolIndex = sh.SymbolIndex;
                    ns.SectionID = sh.SectionID;
                    ns.SectionName = sh.SectionName;
                    ns.Radius = sh.Radius;
                    ns.DetectedRadius = sh.DetectedRadius;
                    ns.Thickness = sh.Thickness;
                    if (sh.RowDirection == RowDirectionEnum.ByDirection)
                        ns.RowAngle = (180 - sh.RowAngle);
                    ns.RowDirection = sh.RowDirection;
                }
            }

            return newShapes;
        }

        /// <summary>
        /// Mirror Row Horizontal. copies row to the left or rihgt
        /// </summary>
        public List<Shape> MirrorHorz(ShapeLayout s, List<Shape> shapes, bool copyRightToLeft, double colStep)
        {
            // These copies also carry AlignedtoGrid. The effective axis sits half a colStep past
            // the outermost column, so the gap left between the original and the mirror is one
            // colStep.
            List<Shape> newShapes = new List<Shape>();
            // The section is looked up from the first shape only, so a group is treated as one
            // section; an empty list throws.
            int pattern = s.Project.Section(shapes[0].SectionName).TubePattern;
            if (!copyRightToLeft)
            {
                // The columns are only used to pick the extra half-step column; the mirror itself
                // works on the flat list.
                var cols = s.GetVerticalRows(shapes);
                double rightCenter = 0;
                //horz center axis on right most tube 
                rightCenter = rightMostTube(shapes);


                //add the right most tube
                var lastNotMirrorIndex = 2;
                // For a square pattern (90, 1002) the extra half-step column is skipped, since its
                // columns line up without an offset.
                if (pattern != 90 && pattern != 1002 && cols.Count > 1)
                {
                    // cols[Count - 2] is the second-last column from GetVerticalRows. Each shape
                    // in it is copied to X = rightCenter + colStep/2 and keeps its own Y.
                    foreach (var sh in cols[cols.Count - lastNotMirrorIndex].Shapes)
                    {
                        Shape ns = new Shape();
                        ns.X = rightCenter + colStep/2;
                        ns.Y = sh.Y;
                        ns.SymbolIndex = sh.SymbolIndex;
                        ns.SectionID = sh.SectionID;
                        ns.SectionName = sh.SectionName;
                        ns.Radius = sh.Radius;
                        ns.DetectedRadius = sh.DetectedRadius;
                        ns.Thickness = sh.Thickness;
                        if (sh.RowDirection == RowDirectionEnum.ByDirection)
                            ns.RowAngle = (180 - sh.RowAngle);
                        ns.RowDirection = sh.RowDirection;
                        ns.AlignedtoGrid = sh.AlignedtoGrid;
                        newShapes.Add(ns);
                    }
                }

                //add the left half of the mirror
                for (int i = 0; i < shapes.Count; i++)
                {
                    var sh = shapes[i];
                    Shape ns = new Shape();
                    // The effective axis is rightCenter + colStep/2. With rightCenter 10 and
                    // colStep 2, a shape at X 10 goes to 12 and one at X 8 goes to 14, while the
                    // extra column sits at 11.
                    ns.X = rightCenter + (rightCenter - sh.X) + colStep;
                    ns.Y = sh.Y;
                    ns.SymbolIndex = sh.SymbolIndex;
                    ns.SectionID = sh.SectionID;
                    ns.SectionName = sh.SectionName;
                    ns.Radius = sh.Radius;
                    ns.DetectedRadius = sh.DetectedRadius;
                    ns.Thickness = sh.Thickness;
                    if (sh.RowDirection == RowDirectionEnum.ByDirection)
                        ns.RowAngle = (180 - sh.RowAngle);
                    ns.RowDirection = sh.RowDirection;
                    ns.AlignedtoGrid = sh.AlignedtoGrid;
                    newShapes.Add(ns);
                }
            }
            else
            {
                //horz center axis on left most tube 
                double leftCenter = 0;
                // The mirror axis is leftCenter - colStep/2.
                leftCenter = leftMostTube(shapes);

                //add the left most tube
                var cols = s.GetVerticalRows(shapes);
                if (pattern != 90 && pattern != 1002 && cols.Count > 1)
                {
                    // cols[1], the second column returned, supplies the extra column, which is
                    // placed at leftCenter - colStep/2.
                    foreach (var sh in cols[1].Shapes)
                    {
                        Shape ns = new Shape();
                        ns.X = leftCenter - colStep / 2;
                        ns.Y = sh.Y;
                        ns.SymbolIndex = sh.SymbolIndex;
                        ns.SectionID = sh.SectionID;
                        ns.SectionName = sh.SectionName;
                        ns.Radius = sh.Radius;
                        ns.DetectedRadius = sh.DetectedRadius;
                        ns.Thickness = sh.Thickness;
                        if (sh.RowDirection == RowDirectionEnum.ByDirection)
                            ns.RowAngle = (180 - sh.RowAngle);
                        ns.RowDirection = sh.RowDirection;
                        ns.AlignedtoGrid = sh.AlignedtoGrid;
                        newShapes.Add(ns);
                    }
                }

                //add the right half of the mirror
                for (int i = 0; i < shapes.Count; i++)
                {
                    var sh = shapes[i];
                    Shape ns = new Shape();
                    // With leftCenter 10 and colStep 2, a shape at X 10 goes to 8 and one at X 12
                    // goes to 6, with the extra column at 9.
                    ns.X = leftCenter + (leftCenter - sh.X) - colStep;
                    ns.Y = sh.Y;
                    ns.SymbolIndex = sh.SymbolIndex;
                    ns.SectionID = sh.SectionID;
                    ns.SectionName = sh.SectionName;
                    ns.Radius = sh.Radius;
                    ns.DetectedRadius = sh.DetectedRadius;
                    ns.Thickness = sh.Thickness;
                    if (sh.RowDirection == RowDirectionEnum.ByDirection)
                        ns.RowAngle = (180 - sh.RowAngle);
                    ns.RowDirection = sh.RowDirection;
                    ns.AlignedtoGrid = sh.AlignedtoGrid;
                    newShapes.Add(ns);
                }
            }
            return newShapes;
        }

        /// <summary>
        /// reverse all the tubes Vertical
        /// </summary>
        public List<Shape> FlipVert(List<Shape> shapes)
        {
            // The centre is the midpoint of the Y extent, so the group keeps the same bounds after
            // the flip: Y from 4 to 10 gives cy 7, and 4 becomes 10.
            double cy = (bottomMostTube(shapes) + topMostTube(shapes)) / 2;
            return reverseRowVert(shapes, cy);
        }

        /// <summary>
        /// Changes the passed shapes in place and returns the same list, so anyone holding those
        /// shapes sees the new positions. Applying it twice restores both Y and the ByDirection
        /// angle.
        /// </summary>
        private List<Shape> reverseRowVert(List<Shape> shapes, double cy)
        {
            foreach (var s in shapes)
            {
                s.Y = cy + (cy - s.Y);
                if (s.RowDirection == RowDirectionEnum.ByDirection)
                    s.RowAngle = (180 - s.RowAngle);
            }
            return shapes;
        }

        /// <summary>
        /// Flip Horz
        /// </summary>
        public List<Shape> FlipHorz(List<Shape> shapes)
        {
            // The same midpoint rule applied to X: X from 2 to 8 gives cx 5, so 2 becomes 8.
            double cx = (leftMostTube(shapes) + rightMostTube(shapes)) / 2;
            return reverseRowHorz(shapes, cx);
        }

        /// <summary>
        /// Works in place like reverseRowVert and uses the same 180 - angle rule for ByDirection
        /// rows.
        /// </summary>
        private List<Shape> reverseRowHorz(List<Shape> shapes, double cx)
        {
            foreach (var s in shapes)
            {
                s.X = cx + (cx - s.X);
                if (s.RowDirection == RowDirectionEnum.ByDirection)
                    s.RowAngle = (180 - s.RowAngle);
            }
            return shapes;
        }

    }
}
