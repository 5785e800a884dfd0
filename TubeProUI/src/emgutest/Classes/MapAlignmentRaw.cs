/*
 * Turns visible shapes into Tube records, groups the tubes into rows and columns, and then inserts
 * empty rows and columns where the spacing shows gaps. Each grouping pass starts from an unflagged
 * tube and chains to the nearest unflagged neighbour in one direction. Tube.Flagged is the shared
 * visited mark, and each pass clears it first through ResetFlags. Rows are built from tubes sorted
 * by X and chained rightward; columns are built from tubes sorted by Y and chained upward. The
 * results are stored in tubeMap.Rows and tubeMap.Columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static TubeProUI.ShapeLayout;

namespace emgutest.Classes
{
    public class MapAlignmentRaw
    {

        /// <summary>
        /// Copies position and radius from each visible shape and keeps a reference back to it.
        /// Hidden shapes are skipped, and the order of the shapes is kept.
        /// </summary>
        public List<Tube> CollectTubes(List<Shape> shapes)
        {
            List<Tube> tubes = new List<Tube>();
            int TubeCounter = 0;

            foreach (Shape s in shapes)
            {
                if (s.Visible == true)
                {
                    Tube t = new Tube();
                    t.X = s.X;
                    t.Y = s.Y;
                    t.Shape = s;
                    t.Radius = s.Radius;

                    tubes.Add(t);

                    TubeCounter++;
                }
            }

            return tubes;
        }

        /// <summary>
        /// Recursively grows a row from t. It finds the nearest unflagged tube on each side, adds
        /// it to r, and continues from it. A neighbour must be closer than six radii and differ in
        /// Y by less than half a radius; for radius 2 that means distance under 12 and a Y
        /// difference under 1.
        /// </summary>
        private void getTubesInDirectionalRow(List<Tube> tubes, Row r, Tube t)
        {
            double minDistXNegative = double.MaxValue;
            double minDistXPositive = double.MaxValue;
            Tube t_Left = null;
            Tube t_Right = null;
            // t is flagged before the scan so that the recursive call from a neighbour cannot pick
            // t again.
            t.Flagged = true;

            foreach (Tube t2 in tubes)
            {
                if (t2.Equals(t) == false && t2.Flagged == false)
                {
                    double l = Math.Sqrt((Math.Pow(t.X - t2.X, 2.0)) + (Math.Pow(t.Y - t2.Y, 2.0)));
                    if (l < t.Radius * 6 && Math.Abs(t.Y - t2.Y) < t.Radius / 2)
                    {
                        double distanceX = t2.X - t.X;

                        if (distanceX < 0)
                        {
                            //negative x
                            if (Math.Abs(distanceX) < minDistXNegative)
                            {
                                minDistXNegative = Math.Abs(distanceX);
                                t_Left = t2;
                            }
                        }
                        else
                        {
                            //positive x
                            if (Math.Abs(distanceX) < minDistXPositive)
                            {
                                minDistXPositive = Math.Abs(distanceX);
                                t_Right = t2;
                            }
                        }
                    }
                }
            }


            if (t_Right != null)
            {
                t_Right.Row = r;
                r.Tubes.Add(t_Right);
            }

            if (t_Left != null)
            {
                t_Left.Row = r;
                r.Tubes.Add(t_Left);
            }

            if (t_Right != null)
            {
                getTubesInDirectionalRow(tubes, r, t_Right);
            }

            if (t_Left != null)
            {
                getTubesInDirectionalRow(tubes, r, t_Left);
            }
        }


        internal void CollectRowsLineIntersect(TubeMap tubeMap, double radiusTolerance, int preAlignmentTubePattern)
        {
            List<Row> rows = new List<Row>();
            // Flags left over from an earlier pass would keep tubes out of the new rows, so they
            // are cleared first.
            tubeMap.ResetFlags();
            CompareTubes c = new CompareTubes();
            c.SortBy = CompareTubes.SortByEnum.Y;
            tubeMap.Tubes.Sort(c);
            c.SortBy = CompareTubes.SortByEnum.X;
            // List.Sort is unstable, so this X sort alone sets the final order. Each new row
            // therefore seeds from the leftmost tube that is not yet flagged.
            tubeMap.Tubes.Sort(c);

            c = new CompareTubes();
            c.SortBy = CompareTubes.SortByEnum.X;

            foreach (Tube t in tubeMap.Tubes)
            {

                if (t.Flagged == false)
                {
                    Row r = new Row();
                    r.Tubes.Add(t);
                    rows.Add(r);

                    bool foundnext = false;
                    bool foundRow = false;
                    do
                    {
                        // The chain continues from the last tube added, within radiusTolerance of
                        // that tube's Y, so a row can drift in Y along its length.
                        Tube tClosest = getClosestTubeOnDirectionalRow(tubeMap.Tubes, r.Tubes.Last(), radiusTolerance);
                        if (tClosest != null)
                        {
                            tClosest.Flagged = true;
                            r.Tubes.Add(tClosest);
                            foundnext = true;
                            foundRow = true;
                        }
                        else
                        {
                            // The seed is flagged only when its chain ends; every chained tube was
                            // already flagged when it was added.
                            t.Flagged = true;
                            foundnext = false;
                            foundRow = true;
                        }

                    } while (foundnext);

                    if (foundRow == false)
                        rows.Remove(r);

                }

            }

            foreach (Row r in rows)
            {
                // Each row's Y is taken from its seed tube, which is its leftmost tube.
                r.Y = r.Tubes[0].Y;

            }

            CompareRow c2 = new CompareRow();
            c2.SortBy = CompareRow.SortByEnum.Y;
            rows.Sort(c2);

            c = new CompareTubes();
            c.SortBy = CompareTubes.SortByEnum.X;
            int rowIndex = 0;
            foreach (Row r in rows)
            {
                if (r.Tubes.Count > 0)
                {
                    r.Index = rowIndex;
                    r.Tubes.Sort(c);
                    r.Y = r.Tubes.First().Y;

                    foreach (Tube t in r.Tubes)
                    {
                        // Links each tube back to its row, so tube-to-row lookups match the final
                        // grouping.
                        t.Row = r;
                    }

                    rowIndex++;
                }
            }

            c2.SortBy = CompareRow.SortByEnum.Y;
            rows.Sort(c2);

            // Minimum row spacing is the smallest gap between neighbouring rows, the row pitch the
            // gaps are counted in; it is not capped at one diameter, as the pitch is mostly wider.
            double minRowHeight = double.MaxValue;

            // With fewer than two rows the minimum stays at double.MaxValue, so the gap test below
            // never fires.
            for (int i = 0; i < rows.Count - 1; i++)
            {
                if (Math.Abs(rows[i].Y - rows[i + 1].Y) < minRowHeight)
                {
                    minRowHeight = Math.Abs(rows[i].Y - rows[i + 1].Y);
                }
            }

            // Two rows at the same Y make the minimum 0, and the fallback becomes 1.5 radii; for
            // example, radius 4 gives 6.
            if (minRowHeight <= 0)
            {
                minRowHeight = tubeMap.Radius * 1.5;
            }

            List<int> missingRowIndex = new List<int>();
            for (int i = 0; i < rows.Count - 1; i++)
            {
                double diff = Math.Abs(rows[i].Y - rows[i + 1].Y);

                // A gap above 1.55 pitches gets round(gap / pitch) - 1 rows; e.g. pitch 10, gap 40
                // adds 3.
                if (diff > minRowHeight * 1.55)
                {
                    int missingCount = (int)Math.Round(diff / minRowHeight)-1;
                    for (int j = 0; j < missingCount; j++)
                    {
                        // The gap index is added once per missing row, in ascending order, so the
                        // entries for one gap are consecutive, which the insertion loop relies on.
                        missingRowIndex.Add(i);
                    }
                }
            }

            int insertedRows = 0;
            int gapRowsInserted = 0;
            int lastRowGap = -1;
            foreach (int missingIndex in missingRowIndex)
            {
                if (missingIndex != lastRowGap)
                {
                    gapRowsInserted = 0;
                    lastRowGap = missingIndex;
                }
                // Counts the rows this gap still needs. For a gap from 0 to 40 with 3 missing
                // rows, this gives Y = 0 + 40/4 = 10, then 10 + 30/3 = 20, then 20 + 20/2 = 30.
                int remainingRows = missingRowIndex.Count(m => m == missingIndex) - gapRowsInserted;
                // Adds the number of rows already inserted, so an index recorded before any
                // insertion points at the right row in the grown list.
                int insertIndex = missingIndex + insertedRows;
                Row r = new Row();
                // Rows for one gap are spaced evenly between the current pair and the far row.
                r.Y = rows[insertIndex].Y + (rows[insertIndex + 1].Y - rows[insertIndex].Y) / (remainingRows + 1);
                rows.Insert(insertIndex + 1, r);
                insertedRows++;
                gapRowsInserted++;
            }

            rowIndex = 0;
            foreach (Row r in rows)
            {
                // Renumbers every row, the inserted empty rows included, so Index matches list
                // position.
                r.Index = rowIndex;
                rowIndex++;
            }

            tubeMap.Rows = rows;
        }



        /// <summary>
        /// Works like the row pass but vertically: tubes are sorted by Y, chains go toward larger
        /// Y, and columns are ordered by X.
        /// </summary>
        internal void CollectColumnsLineIntersect(TubeMap tubeMap, double radiusTolerance, int preAlignmentTubePattern)
        {
            List<Column> columns = new List<Column>();
            tubeMap.ResetFlags();

            CompareColumn c = new CompareColumn();
            CompareTubes cy = new CompareTubes();
            cy.SortBy = CompareTubes.SortByEnum.Y;
            tubeMap.Tubes.Sort(cy);

            int columnIndex = 0;

            foreach (Tube t in tubeMap.Tubes)
            {

                if (t.Flagged == false)
                {
                    Column r = new Column();
                    r.Tubes.Add(t);
                    columns.Add(r);

                    bool foundnext = false;
                    bool foundRow = false;
                    do
                    {
                        // The column chain continues from the last tube added, within
                        // radiusTolerance in X, to the nearest tube above it.
                        Tube tClosest = getClosestTubeOnDirectionalColumn(tubeMap.Tubes, r.Tubes.Last(), radiusTolerance);
                        if (tClosest != null)
                        {
                            tClosest.Flagged = true;
                            r.Tubes.Add(tClosest);
                            foundnext = true;
                            foundRow = true;
                        }
                        else
                        {
                            t.Flagged = true;
                            foundnext = false;
                            foundRow = true;
                        }

                    } while (foundnext);

                    if (foundRow == false)
                        columns.Remove(r);

                }

            }



            foreach (Column r in columns)
            {
                r.X = r.Tubes[0].X;
            }

            CompareTubes c2 = new CompareTubes();

            columnIndex = 0;

            c.SortBy = CompareColumn.SortByEnum.X;
            columns.Sort(c);

            foreach (Column r in columns)
            {
                if (r.Tubes.Count > 0)
                {
                    r.Index = columnIndex;
                    // Tubes within a column are not re-sorted, so they stay in chain order of
                    // increasing Y, and the seed tube sets X.
                    r.X = r.Tubes.First().X;

                    foreach (Tube t in r.Tubes)
                    {
                        t.Column = r;
                    }

                    columnIndex++;
                }
            }


            c.SortBy = CompareColumn.SortByEnum.X;
            columns.Sort(c);


            c.SortBy = CompareColumn.SortByEnum.X;
            columns.Sort(c);

            // Starts at one diameter and lowers only while the current minimum exceeds GridTubeOD.
            // For example, with radius 5 and GridTubeOD 8, a gap of 7 makes the minimum 7. A later
            // gap of 6 leaves it at 7, because 7 is not above 8.
            double minColumnsWidth = tubeMap.Radius * 2;

            for (int i = 0; i < columns.Count - 1; i++)
            {
                if (Math.Abs(columns[i].X - columns[i + 1].X) < minColumnsWidth)
                {
                    if (minColumnsWidth > tubeMap.GridTubeOD)
                    {
                        minColumnsWidth = Math.Abs(columns[i].X - columns[i + 1].X);
                    }

                }
            }

            if (minColumnsWidth <= 0)
            {
                minColumnsWidth = tubeMap.Radius * 1.5;
            }

            List<int> missingColumnsIndex = new List<int>();
            for (int i = 0; i < columns.Count - 1; i++)
            {
                double diff = Math.Abs(columns[i].X - columns[i + 1].X);

                // The threshold is 1.75 widths. The count is truncated, then reduced by a margin
                // of 1, or 2 when the pattern is 90. For example, width 10 and gap 40 add 3
                // columns (2 for pattern 90), while a gap of 18 adds none.
                if (diff > minColumnsWidth * 1.75)
                {
                    int margin = 1;

                    if (preAlignmentTubePattern == 90)
                        margin = 2;

                    int missingCount = (int)(diff / minColumnsWidth)-margin;

                    for (int j = 0; j < missingCount; j++)
                    {
                        missingColumnsIndex.Add(i);
                    }
                }
            }



            int insertedColumns = 0;
            int gapColumnsInserted = 0;
            int lastColumnGap = -1;
            // The same even spacing as for rows: each inserted column splits what is left of its
            // gap by the number of columns still needed plus one.
            foreach (int missingIndex in missingColumnsIndex)
            {
                if (missingIndex != lastColumnGap)
                {
                    gapColumnsInserted = 0;
                    lastColumnGap = missingIndex;
                }
                int remainingColumns = missingColumnsIndex.Count(m => m == missingIndex) - gapColumnsInserted;
                int insertIndex = missingIndex + insertedColumns;
                Column r = new Column();
                r.X = columns[insertIndex].X + ((columns[insertIndex + 1].X - columns[insertIndex].X) / (remainingColumns + 1));
                columns.Insert(insertIndex + 1, r);
                insertedColumns++;
                gapColumnsInserted++;
            }

            columnIndex = 0;
            foreach (Column r in columns)
            {
                r.Index = columnIndex;
                columnIndex++;
            }


            tubeMap.Columns = columns;
        }


        /// <summary>
        /// Returns the nearest unflagged tube strictly to the right and within radiusTolerance in
        /// Y, or null when there is none. The dist &gt; 0 test also skips tubes at the same X.
        /// </summary>
        private Tube getClosestTubeOnDirectionalRow(List<Tube> tubes, Tube tc, double radiusTolerance)
        {
            Tube tClosest = null;
            double closestDist = double.MaxValue;

            foreach (Tube t2 in tubes)
            {
                if ((t2 != tc) && (t2.Flagged == false) && (Math.Abs(t2.Y - tc.Y) <= (radiusTolerance)))
                {
                    double dist = (t2.X - tc.X);
                    if (dist < closestDist && dist > 0)
                    {
                        tClosest = t2;
                        closestDist = dist;
                    }
                }
            }

            return tClosest;
        }

        /// <summary>
        /// A candidate must lie within radiusTolerance in X and above tc by more than twice
        /// radiusTolerance. For example, with tolerance 3, a tube 5 higher is skipped and one 7
        /// higher qualifies.
        /// </summary>
        private Tube getClosestTubeOnDirectionalColumn(List<Tube> tubes, Tube tc, double radiusTolerance)
        {
            Tube tClosest = null;
            double closestDist = double.MaxValue;

            double tolerance = radiusTolerance * 2;

            foreach (Tube t2 in tubes)
            {
                if ((t2 != tc) && (t2.Flagged == false) && (Math.Abs(t2.X - tc.X) <= (radiusTolerance)))
                {
                    double dist = (t2.Y - tc.Y);

                    if (dist < closestDist && dist > 0 && Math.Abs(dist) > Math.Abs(tolerance))
                    {
                        tClosest = t2;
                        closestDist = dist;
                    }
                }
            }

            return tClosest;
        }
   
    }
}
