/*
 * Snaps two corner points onto a staggered grid and fills a 2-D array with grid points running
 * from the top corner toward the bottom corner. In SnapToGrid, Y rounds to the nearest row, and on
 * even rows X is shifted by rowOffset. X moves onto the grid only when it is already within the
 * tolerance. GridArray calls SnapToGrid with half the outside diameter as the tolerance.
 */
using System;
using devDept.Geometry;


namespace emgutest.Classes
{
    public class GridGeneration
    {

        /// <summary>
        /// The numRows and numCols arguments are replaced by counts computed from the snapped
        /// corners, so the values passed in have no effect.
        /// </summary>
        public Point3D[,] GridArray(Point3D pTopGrid, Point3D pBottomGrid, double od,
            double gridXSize, double gridYSize, double rowOffset, int numRows, int numCols)
        {
            Point3D topGrid = SnapToGrid(pTopGrid, gridXSize, gridYSize, rowOffset, od / 2);
            Point3D bottomGrid = SnapToGrid(pBottomGrid, gridXSize, gridYSize, rowOffset, od / 2);

            if (topGrid != null && bottomGrid != null)
            {
                Point3D topLeftGrid = new Point3D(topGrid.X, topGrid.Y);
                //Calculate Columns and Rows
                numCols = (int)(Math.Abs(topGrid.X - bottomGrid.X) / gridXSize) * 5;
                // Each count is the whole number of grid steps between the corners times five. For
                // example, corners 30 apart in Y with gridYSize 10 give 3 * 5 = 15 rows.
                numRows = (int)(Math.Abs(topGrid.Y - bottomGrid.Y) / gridYSize) * 5;

                Point3D[,] calcGrid = new Point3D[numCols, numRows];
                Point3D pTopLeft = new Point3D(topGrid.X, topGrid.Y);

                int directionY = 1;
                int directionX = 1;

                // A direction becomes -1 when the top corner lies at a larger coordinate than the
                // bottom one, so the points always step toward the bottom corner.
                if (topGrid.X - bottomGrid.X > 0)
                {
                    directionX = -1;
                }

                if (topGrid.Y - bottomGrid.Y > 0)
                {
                    directionY = -1;
                }

                if (pTopLeft != null)
                {
                    for (int row = 0; row < numRows; row++)
                    {
                        for (int col = 0; col < numCols; col++)
                        {
                            // Snapping shifts even rows by -rowOffset against odd rows, so only rows
                            // of the other parity than the top row are offset from it.
                            double offset = 0;
                            if (row % 2 != 0)
                            {
                                // The top row's index is round(Y / gridYSize). For example, top Y
                                // 20 with gridYSize 10 is row 2 (even), so the odd loop rows get
                                // +rowOffset.
                                offset = ((int)Math.Round(pTopLeft.Y / gridYSize) % 2 == 0) ? rowOffset : -rowOffset;
                            }
                            // Here y holds the X coordinate and x holds the Y coordinate, and they
                            // are passed to Point3D in that order.
                            double y = pTopLeft.X + col * gridXSize * directionX + offset;
                            double x = pTopLeft.Y + gridYSize * row * directionY;

                            // The array is indexed [column, row], not [row, column].
                            calcGrid[col, row] = new Point3D(y, x);
                        }
                    }
                }

                return calcGrid;
            }

            return null;
        }



        public Point3D SnapToGrid(Point3D p, double gridXsize, double gridYsize, double rowOffset, double tolerance)
        {
            // Y rounds to the nearest row multiple. For example, Y 23 with gridYsize 10 is row 2,
            // and the output Y is 20.
            int row = (int)(Math.Round(p.Y / gridYsize));

            Point3D P_out = new Point3D();
            P_out.Y = row * gridYsize;

            int col = (int)Math.Round(p.X / gridXsize);

            // Even rows are offset: col = round((X + rowOffset) / size), then X = col * size -
            // rowOffset. For example, X 14, size 10 and offset 5 give col 2 and X 15.
            if (row % 2 == 0)
            {
                col = (int)Math.Round((p.X + rowOffset) / gridXsize);
            }

    
            double X = col * gridXsize;

            if (row % 2 == 0)
            {
                X = X - rowOffset;
            }



  
            P_out.X = p.X;

            // X is replaced only when the grid X is closer than the tolerance; otherwise the
            // original X stays. For example, |15 - 14| = 1 snaps to 15 when the tolerance is 2.
            if (Math.Abs(X - p.X) < tolerance)
            {
                P_out.X = X;
            }

            return P_out;
        }
    }

  

}
