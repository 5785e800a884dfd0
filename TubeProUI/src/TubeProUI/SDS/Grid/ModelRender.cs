/*
 * Builds a staggered grid of points and picks grid points out as Eyeshot circles. GridArray snaps
 * two corner points with SnapToGrid and fills a Point3D[column, row] array in which every second
 * row is shifted by rowOffset. AddAlongGridLine and AddAlongGridArea take that array, subtract a
 * shared offset from each point, and return circles of radius tolerance. AddAlongGridLine keeps
 * points whose circle touches a line. AddAlongGridArea keeps points inside a rectangle, tags each
 * circle with its grid indices and reports the selection's row and column counts.
 */
using System;
using devDept.Eyeshot;
using devDept.Geometry;
using devDept.Serialization;
using devDept.Eyeshot.Entities;

namespace TubeProUI.SDS.Grid
{
    public class ModelRender
    {

        /// <summary>
        /// Attached to each selected circle as EntityData. Column is the grid array's first index
        /// and Row its second.
        /// </summary>
        public class TubeMarker
        {
            public int Row;
            public int Column;
        }

        internal EntityList AddAlongGridLine(Point3D p1, Point3D p2, double tolerance, bool intersectLine, Point3D[,] grid, int numGridRows, int numGridCols, Point3D offset)
        {
            EntityList eList = new EntityList();

            //Name Rows from left to right
            for (int ii = 0; ii < numGridRows; ii++)
            {
                //Name Columns from Top to Bottom
                for (int jj = 0; jj < numGridCols; jj++)
                {
                    // The grid is indexed [column, row], so jj picks the column. The hit test runs
                    // on the shifted point, so p1 and p2 must be in the shifted coordinates.
                    Point3D p = grid[jj, ii] - offset;
                    //Only add tubes that are really intersecting.
                    if (ModelRender.LineCircleIntercept(tolerance, p, p1, p2))
                    {
                        Circle tst = new Circle(p, tolerance);
                        eList.Add(tst);
                    }
                }
            }
            return eList;
        }

        /// <summary>
        /// Only X and Y are used, so Z is ignored.
        /// </summary>
        public static bool LineCircleIntercept(double r, Point3D c, Point3D p1, Point3D p2)
        {
            return LineCircleIntercept(r, c.X, c.Y, p1.X, p1.Y, p2.X, p2.Y);
        }

        public static bool LineCircleIntercept(double r, double cx, double cy, double x1, double y1, double x2, double y2)
        {
            try
            {
                // Cheap pretest: the centre must lie in the segment's bounding box grown by r on
                // each side. Past it, the test is against the infinite line.
                double minx = Math.Min(x1, x2) - r;
                double maxx = Math.Max(x1, x2) + r;
                double maxy = Math.Max(y1, y2) + r;
                double miny = Math.Min(y1, y2) - r;

                if (cx >= minx && cx <= maxx)
                {
                    if (cy >= miny && cy <= maxy)
                    {
                        //Passed a pretest to avoid costly math computations
                        x1 -= cx;    //  Translate the centre to the coordinate origin
                        y1 -= cy;    // (0, 0) and adjust the ends to match
                        x2 -= cx;
                        y2 -= cy;

                        // Standard line–circle discriminant with the circle at the origin. For
                        // example, r=1, centre (0,0), ends (-2,0.5) and (2,0.5) give D=-2 and
                        // dr=4, so 1·16−4=12 ≥ 0, which counts as a hit. If both ends are equal,
                        // dr and D are 0 and the box test alone decides.
                        double D = x1 * y2 - x2 * y1;
                        double dx = x2 - x1;
                        double dy = y2 - y1;

                        double dr = Math.Sqrt(Math.Pow(dx, 2) + Math.Pow(dy, 2));

                        return Math.Pow(r, 2) * Math.Pow(dr, 2) - Math.Pow(D, 2) >= 0;
                    }
                }
                return false;
            }
            catch
            {
                // Any exception during the test is treated as no intersection.
                return false;
            }

        }

        internal EntityList AddAlongGridArea(Point3D p1, Point3D p2, double tolerance, Point3D[,] grid, int numGridRows, int numGridCols, Point3D offset, out int numRows, out int numCols, double rowStep, double colStep, double roOffset)
        {
            EntityList eList = new EntityList();
            double minY = Math.Min(p1.Y, p2.Y) - tolerance;
            double maxY = Math.Max(p1.Y, p2.Y) + tolerance;

            double minX = Math.Min(p1.X, p2.X) - tolerance;
            double maxX = Math.Max(p1.X, p2.X) + tolerance;

            numRows = 0;
            numCols = 0;

            double minXindex = double.MaxValue;
            double minYindex = double.MaxValue;
            double maxXindex = double.MinValue;
            double maxYindex = double.MinValue;

            //Name Rows from left to right
            for (int ii = 0; ii < numGridRows; ii++)
            {
                // Rows are filtered by column 0's Y, which relies on each row sharing one Y, as
                // GridArray builds it.
                if (grid[0, ii].Y >= minY && grid[0, ii].Y <= maxY)
                {
                    //Name Columns from Top to Bottom
                    for (int jj = 0; jj < numGridCols; jj++)
                    {
                        if (grid[jj, ii].X >= minX && grid[jj, ii].X <= maxX)
                        {
                            Point3D p = grid[jj, ii] - offset;
                            Circle tst = new Circle(p, tolerance);
                            TubeMarker m = new TubeMarker();
                            m.Column = jj;
                            m.Row = ii;
                            tst.EntityData = m;

                            eList.Add(tst);


                            // Extents use the shifted points. The subtraction cancels in the spans
                            // below, so it does not change the counts.
                            maxYindex = Math.Max(maxYindex, p.Y);

                            minYindex = Math.Min(minYindex, p.Y);

                            maxXindex = Math.Max(maxXindex, p.X);

                            minXindex = Math.Min(minXindex, p.X);
                        }
                    }
                }
            }
            // With nothing selected, numRows and numCols stay 0.
            if (eList.Count == 0)
            {
                return eList;
            }
            // Counts come from coordinate spans, not indices. For example, Y spanning 16 with
            // rowStep 8 gives 3 rows. That count is odd, so X span 20 plus roOffset 5 over colStep
            // 10 gives (int)3.5 = 3 columns.
            numRows = (int)((maxYindex - minYindex) / rowStep) + 1;
            if (numRows % 2 == 0)
            {
                numCols = (int)((maxXindex - minXindex) / (colStep) + 1);
            }
            else
            {
                numCols = (int)(((maxXindex - minXindex) + roOffset) / (colStep) + 1);
            }
            return eList;
        }

        public Point3D[,] GridArray(Point3D pTopGrid, Point3D pBottomGrid, double od, double gridXSize, double gridYSize, double rowOffset, out int numRows, out int numCols)
        {
            // Each corner is snapped, and X is snapped only within twice od.
            Point3D pos = SnapToGrid(pTopGrid, gridXSize, gridYSize, rowOffset, od * 2);
            Point3D pos2 = SnapToGrid(pBottomGrid, gridXSize, gridYSize, rowOffset, od * 2);
            numCols = 0;
            numRows = 0;

            if (pos != null && pos2 != null)
            {
                // Spans are rounded down to whole steps, and +1 counts both ends.
                numCols = (int)(Math.Abs(pos.X - pos2.X) / gridXSize) + 1;
                numRows = (int)(Math.Abs(pos.Y - pos2.Y) / gridYSize) + 1;

                Point3D[,] pts = new Point3D[numCols, numRows];

                Point3D pRef = new Point3D(pos.X, pos.Y);
                double offset;
                int ymul = 1;
                int xmul = 1;
                // These signs make the grid run from the top corner toward the bottom corner,
                // whichever side it lies on.
                if (pos.X - pos2.X > 0)
                {
                    xmul = -1;
                }

                if (pos.Y - pos2.Y > 0)
                {
                    ymul = -1;
                }

                if (pRef != null)
                {
                    for (int jj = 0; jj < numRows; jj++)
                    {
                        for (int ii = 0; ii < numCols; ii++)
                        {
                            // Rows at odd indices from the reference row are shifted by rowOffset
                            // to form the stagger.
                            if (jj % 2 == 0)
                            {
                                offset = 0;
                            }
                            else
                            {
                                offset = rowOffset;
                            }

                            double x = pRef.X + (ii * gridXSize * xmul) + offset;
                            double y = pRef.Y + gridYSize * jj * ymul;

                            pts[ii, jj] = new Point3D(x, y);
                        }
                    }
                }
                return pts;
            }
            else
            {
                return null;
            }
        }

        public Point3D SnapToGrid(Point3D p, double gridXsize, double gridYsize, double rowOffset, double tolerance)
        {
            // Y always snaps to the nearest multiple of gridYsize. For example, gridYsize 8 and Y
            // 17 give index 2 and Y 16.
            int digitsY = (int)Math.Round(p.Y / gridYsize);
            Point3D ret = new Point3D();
            ret.Y = digitsY * gridYsize;
            int digitsX = (int)Math.Round(p.X / gridXsize);

            // On even Y indices the X lattice is shifted by rowOffset. With gridXsize 10 and
            // rowOffset 5, X 12 rounds (12+5)/10 to 2, and 20−5 gives 15.
            if (digitsY % 2 == 0)
            {
                digitsX = (int)Math.Round((p.X + rowOffset) / gridXsize);
            }

            double newX = digitsX * gridXsize;
            ret.X = p.X;

            if (digitsY % 2 == 0)
            {
                newX -= rowOffset;
            }

            // X moves to the lattice only when it is within tolerance. Otherwise the raw X is
            // kept, so the result may be off the grid in X.
            if (Math.Abs(newX - p.X) < tolerance)
            {
                ret.X = newX;
            }

            return ret;
        }
    }
}
