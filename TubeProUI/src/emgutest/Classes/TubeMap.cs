/*
 * Stores a detected tube layout (rows, columns and tubes) with grid settings, and snaps tube
 * coordinates onto a regular grid. AlignShapesWithGrid first derives the layout angle and pitch
 * from neighbouring rows via CalculateSectionPitchAndPattern, unless UseSpecifiedValues is set. It
 * converts them to grid cell sizes through getColStep and getRowStep, then rewrites each tube's X
 * and Y from a grid point array, adding two cells of spacing after each wide gap between columns
 * or rows. Rows, Columns and Tubes must be filled and cross-linked beforehand, each tube knowing
 * its Row and Column. Width, Height, Center and TopLeftTube read extents from Tubes.
 */
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace emgutest.Classes
{
    public class TubeMap
    {
        public List<Row> Rows = new List<Row>();
        public List<Column> Columns = new List<Column>();
        public List<Tube> Tubes = new List<Tube>();
        public List<Tube> GridTubes = new List<Tube>();
        public double UnitConversionFactor=1.0;
        public double Radius;
        /// <summary>
        /// Angle in degrees between diagonal neighbours (30, 45, 60 or 90) as set by
        /// CalculateSectionPitchAndPattern; the step methods also accept 1001 and 1002, which step
        /// by the pitch horizontally and by TubePitchLong vertically.
        /// </summary>
        public int TubePattern = 0;
        /// <summary>
        /// Distance between neighbouring tubes; TubePitchLong is the vertical distance between the
        /// first tubes of two adjacent rows.
        /// </summary>
        public double TubePitch = 0;
        public double TubePitchLong = 0;
        public double ImageScale = 1.0;
        public double MinRadiusMult = 0.7;
        public double MaxRadiusMult = 1.4;
        public double MinTubeTubeDistanceMult = 5;
        public int MinCloseNeigborCount = 2;

        public double LeftX = 0.0;
        public double RightX = 0.0;
        public double TopY = 0.0;
        public double BottomY = 0.0;
        /// <summary>
        /// Grid cell sizes; AlignShapesWithGrid overwrites both unless UseSpecifiedValues is set.
        /// </summary>
        public double GridXSize = 20;
        public double GridYSize = 20;
        private Point3D mGridOffset;
        /// <summary>
        /// Vector from gridAlignPoint to its nearest grid node. Example: with GridXSize 20 and an X
        /// of 27, the node is at 20 and the X offset is -7.
        /// </summary>
        public Point3D GridOffset
        {
            get
            {
                var gridOffset = SnapToGridPoint(gridAlignPoint, GridXSize);
                return gridOffset - gridAlignPoint;
            }
        }
        public double GridTubeOD = 0.75;
        public double GridRowOffset = 0;
        /// <summary>
        /// When true, the grid sizes set by the caller are kept and pattern detection is skipped.
        /// </summary>
        internal bool UseSpecifiedValues = false;
        public bool GridSpecByPitch = true;
        /// <summary>
        /// A gap between consecutive columns wider than GridXSize times this value counts as a
        /// channel; RowChannelTolerance does the same for rows with GridYSize.
        /// </summary>
        public double ColumnChannelTolerance = 2f;
        public double RowChannelTolerance = 2f;
        internal double OdTolerance = 1.0;
        /// <summary>
        /// Spread of tube X values; with no tubes it is double.MinValue minus double.MaxValue,
        /// which is negative infinity.
        /// </summary>
        public double Width
        {
            get
            {
                double minX = double.MaxValue;
                double maxX = double.MinValue;
                foreach (var t in Tubes)
                {
                    minX = Math.Min(minX, t.X);
                    maxX = Math.Max(maxX, t.X);
                }
                return maxX - minX;
            }
        }
        public double Height
        {
            get
            {
                double minY = double.MaxValue;
                double maxY = double.MinValue;
                foreach (var t in Tubes)
                {
                    minY = Math.Min(minY, t.Y);
                    maxY = Math.Max(maxY, t.Y);
                }
                return maxY - minY;
            }
        }
        /// <summary>
        /// Horizontal distance between tubes in one row. Example with pitch 1: pattern 30 gives
        /// 2·cos30° ≈ 1.732, pattern 60 gives 1.0, pattern 90 gives 2.0.
        /// </summary>
        private double getColStep(int TubePattern, double TubePitch)
        {
            if (TubePattern == 90)
                return TubePitch * 2;
            else if (TubePattern == 1001 || TubePattern == 1002)
                return TubePitch;
            else return (2 * Math.Cos(TubePattern * Math.PI / 180.0) * TubePitch);
        }
        /// <summary>
        /// Half the angled column step, the sideways shift of alternate rows; pattern 60 with pitch
        /// 1 gives 0.5, while 90 and 1002 give none.
        /// </summary>
        private double getRowOffset(int TubePattern, double TubePitch)
        {
            if (TubePattern == 90)
                return 0;
            else if (TubePattern == 1001)
                return TubePitch / 2.0;
            else if (TubePattern == 1002)
                return 0;
            else return (2 * Math.Cos(TubePattern * Math.PI / 180.0) * TubePitch) / 2.0;
        }
        /// <summary>
        /// Vertical distance between rows as sin(angle)·pitch, so 0.5 for 30° and ≈0.866 for 60° at
        /// pitch 1; 90 uses the pitch itself and 1001/1002 use VertPitch.
        /// </summary>
        private double getRowStep(int TubePattern, double TubePitch, double VertPitch)
        {
            if (TubePattern == 90)
                return TubePitch;
            else if (TubePattern == 1001 || TubePattern == 1002)
                return VertPitch;
            else return (Math.Sin(TubePattern * Math.PI / 180.0) * TubePitch);
        }
        /// <summary>
        /// The tilt is measured on the first row after Rows[0] that has at least two tubes, from
        /// its first to its last tube. All tubes are then rotated by the negative of that tilt
        /// about the first tube of Rows[0]; without such a row the angle stays 0.
        /// </summary>
        private void makeAllRowsHorizontal()
        {
            // rotate points in all rows so starting row is horizontal since templates assume horizontal rows
            if (Rows.Count >= 2)
            {
                double m = 0;
                for (int j = 0; j < Rows.Count - 1; j++)
                {
                    if (Rows[j + 1].Tubes.Count >= 2)
                    {
                        double y1 = Rows[j + 1].Tubes[0].Y;
                        double x1 = Rows[j + 1].Tubes[0].X;
                        double y2 = Rows[j + 1].Tubes.Last().Y;
                        double x2 = Rows[j + 1].Tubes.Last().X;
                        double Y = y2 - y1;
                        double X = x2 - x1;
                        // Atan of the slope gives an angle between -90° and 90°; a zero X
                        // difference gives ±90°.
                        m = Math.Atan(Y / X);
                        break;
                    }
                }
                var RotatePointsAboutPoint = new Point3D(Rows[0].Tubes[0].X, Rows[0].Tubes[0].Y);
                foreach (var row in Rows)
                {
                    foreach (var tube in row.Tubes)
                    {
                        var pt = RotatePoint(new Point3D(tube.X, tube.Y), RotatePointsAboutPoint, -m);
                        tube.X = pt.X;
                        tube.Y = pt.Y;
                    }
                }

            }
        }
        /// <summary>
        /// Rotates counter-clockwise about centerPoint: (2,0) about (1,0) by π/2 gives (1,1).
        /// Coordinates pass through float, so precision drops to about seven digits, and Z is left
        /// at its default.
        /// </summary>
        public static Point3D RotatePoint(Point3D pointToRotate, Point3D centerPoint, double angleInRadians)
        {
            double cosTheta = Math.Cos(angleInRadians);
            double sinTheta = Math.Sin(angleInRadians);

            return new Point3D
            {
                X =
                    (float)(cosTheta * (pointToRotate.X - centerPoint.X) -
                    sinTheta * (pointToRotate.Y - centerPoint.Y) + centerPoint.X),
                Y =
                    (float)(sinTheta * (pointToRotate.X - centerPoint.X) +
                    cosTheta * (pointToRotate.Y - centerPoint.Y) + centerPoint.Y)
            };
        }
        /// <summary>
        /// Scans adjacent row pairs and returns as soon as one settles the pattern, leaving
        /// TubePattern, TubePitch and TubePitchLong set; if none settles it, they keep what the
        /// last attempt wrote. Rows[0] must hold a tube or the first line throws.
        /// </summary>
        public void CalculateSectionPitchAndPattern()
        {

            // Accepted pitches lie between one and four tube diameters; radius 0.375 allows 0.75
            // to 3.0.
            double MaxTubePitch = Rows[0].Tubes[0].Radius * 8;
            double MinTubePitch = Rows[0].Tubes[0].Radius * 2;
            if (Rows.Count >= 2)
            {
                for (int i = 0; i < Rows.Count - 1; i++)
                {
                    if (Rows[i + 1].Tubes.Count >= 2 && Rows[i].Tubes.Count > 0)
                    {
                        // First guess: spacing of the next row's first two tubes, and vertical
                        // distance between the two rows' first tubes.
                        TubePitch = Math.Abs(Rows[i + 1].Tubes[1].X - Rows[i + 1].Tubes[0].X);
                        TubePitchLong = Math.Abs(Rows[i + 1].Tubes[0].Y - Rows[i].Tubes[0].Y);
                        if (TubePitch <= MaxTubePitch && TubePitch >= MinTubePitch)
                        {
                            for (int j = 0; j < Rows[i].Tubes.Count; j++)
                            {
                                double x1 = Rows[i].Tubes[j].X;
                                double y1 = Rows[i].Tubes[j].Y;
                                // When both rows start at nearly the same X, within 20% of the
                                // pitch, the layout is taken as pattern 90 and the guesses above
                                // remain the pitches.
                                if (Math.Abs(Rows[i+1].Tubes[0].X - Rows[i].Tubes[0].X) <= TubePitch*0.2)
                                {
                                    TubePattern = 90;
                                    return;
                                }
                                // The first tube of the next row within one pitch horizontally of
                                // tube j is taken as its diagonal neighbour.
                                for(int k = 0; k<Rows[i + 1].Tubes.Count; k++)
                                {
                                    if (Math.Abs(Rows[i + 1].Tubes[k].X - x1) <= TubePitch)
                                    {
                                        if (Math.Abs(x1 - Rows[i + 1].Tubes[k].X) < TubePitch * 0.2)
                                        {
                                            TubePattern = 90;
                                            return;
                                        }
                                        double x2 = Rows[i+1].Tubes[k].X;
                                        double y2 = Rows[i+1].Tubes[k].Y;
                                        double X = Math.Abs(x1 - x2);
                                        double Y = Math.Abs(y1 - y2);
                                        // Angle of the link to that neighbour in degrees, snapped:
                                        // within 7 of 30 becomes 30, within 5 of 45 becomes 45,
                                        // anything else 60. Example: dx 0.5 and dy 0.866 give 60°
                                        // and a diagonal pitch of 1.0.
                                        TubePattern = Convert.ToInt32(Math.Atan(Y / X) * (180 / Math.PI));
                                        if (Math.Abs(TubePattern - 30) < 7) TubePattern = 30;
                                        else if (Math.Abs(TubePattern - 45) < 5) TubePattern = 45;
                                        else TubePattern = 60;
                                        // The pitch is redefined as the diagonal distance,
                                        // replacing the horizontal guess.
                                        TubePitch = Math.Sqrt(Math.Pow((x1 - x2), 2) + Math.Pow((y1 - y2), 2));
                                        if (TubePitch <= MaxTubePitch && TubePitch >= MinTubePitch)
                                        {
                                            if (Rows[i + 1].Tubes.Count >=k)
                                            {
                                                // If another tube in either row lies directly above
                                                // or below within 20% of the pitch, the rows are in
                                                // line: the horizontal and vertical guesses are
                                                // restored and the pattern becomes 90.
                                                if (Rows[i + 1].Tubes.Count > k + 1 && Math.Abs(x1 - Rows[i+1].Tubes[k+1].X) < TubePitch * 0.2)
                                                {
                                                    TubePitch = Math.Abs(Rows[i + 1].Tubes[1].X - Rows[i + 1].Tubes[0].X);
                                                    TubePitchLong = Math.Abs(Rows[i + 1].Tubes[0].Y - Rows[i].Tubes[0].Y);
                                                    TubePattern = 90;
                                                    return;
                                                }
                                                else if ((Rows[i].Tubes.Count > k + 1 && Math.Abs(Rows[i].Tubes[k + 1].X - Rows[i + 1].Tubes[k].X) < TubePitch * 0.2))
                                                {
                                                    TubePitch = Math.Abs(Rows[i + 1].Tubes[1].X - Rows[i + 1].Tubes[0].X);
                                                    TubePitchLong = Math.Abs(Rows[i + 1].Tubes[0].Y - Rows[i].Tubes[0].Y);
                                                    TubePattern = 90;
                                                    return;
                                                }
                                            }
                                            return;
                                        }
                                        // A diagonal distance outside the limits abandons this
                                        // tube and moves on to the next tube of row i.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Alternative detection that uses only the second tube of row i as reference, so row i
        /// needs at least two tubes. It returns only for 30 or 60 results; a 45 result or an
        /// out-of-range pitch moves on to the next row pair.
        /// </summary>
        public void CalculateSectionPitchAndPattern_pre1061()
        {

            double MaxTubePitch = Rows[0].Tubes[0].Radius * 8;
            double MinTubePitch = Rows[0].Tubes[0].Radius * 2;
            if (Rows.Count >= 2)
            {
                for (int i = 0; i < Rows.Count - 1; i++)
                {
                    if (Rows[i + 1].Tubes.Count >= 2)
                    {
                        TubePitch = Math.Abs(Rows[i + 1].Tubes[1].X - Rows[i + 1].Tubes[0].X);
                        TubePitchLong = Math.Abs(Rows[i + 1].Tubes[0].Y - Rows[i].Tubes[0].Y);
                        if (TubePitch <= MaxTubePitch && TubePitch >= MinTubePitch && Rows[i].Tubes.Count > 1)
                        {
                            double x1 = Rows[i].Tubes[1].X;
                            double y1 = Rows[i].Tubes[1].Y;
                            if (Math.Abs(Rows[i + 1].Tubes[0].X - Rows[i].Tubes[0].X) <= TubePitch * 0.2)
                            {
                                TubePattern = 90;
                                return;
                            }
                            for (int k = 0; k < Rows[i + 1].Tubes.Count; k++)
                            {
                                if (Math.Abs(Rows[i + 1].Tubes[k].X - x1) <= TubePitch)
                                {
                                    if (Math.Abs(x1 - Rows[i + 1].Tubes[k].X) < TubePitch * 0.2)
                                    {
                                        TubePattern = 90;
                                        return;
                                    }
                                    double x2 = Rows[i + 1].Tubes[k].X;
                                    double y2 = Rows[i + 1].Tubes[k].Y;
                                    double X = Math.Abs(x1 - x2);
                                    double Y = Math.Abs(y1 - y2);
                                    TubePattern = Convert.ToInt32(Math.Atan(Y / X) * (180 / Math.PI));
                                    if (Math.Abs(TubePattern - 30) < 7) TubePattern = 30;
                                    else if (Math.Abs(TubePattern - 45) < 5) TubePattern = 45;
                                    else TubePattern = 60;
                                    TubePitch = Math.Sqrt(Math.Pow((x1 - x2), 2) + Math.Pow((y1 - y2), 2));
                                    if (TubePitch <= MaxTubePitch && TubePitch >= MinTubePitch && (TubePattern == 30 || TubePattern == 34 || TubePattern == 60))
                                    {
                                        return;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reference point for GridOffset.
        /// </summary>
        private Point3D gridAlignPoint;
        /// <summary>
        /// Snaps every tube onto the grid in place; tube X and Y are overwritten, not offset.
        /// </summary>
        public void AlignShapesWithGrid()
        {
            // The grid tube diameter comes from the first tube in Tubes, so Tubes must not be
            // empty.
            GridTubeOD = Tubes[0].Radius * 2;
            if (!UseSpecifiedValues)
            {
                CalculateSectionPitchAndPattern();
                // The X cell is half the column step, matching the half-step row shift of
                // getRowOffset. Example: pattern 60 and pitch 1 give GridXSize 0.5 and GridYSize ≈
                // 0.866.
                GridXSize = getColStep(TubePattern, TubePitch) * 0.5;
                GridYSize = getRowStep(TubePattern, TubePitch, TubePitchLong);
            }

            double SingleGridRowOffset = 0;
            var gridMinPoint = SnapToGridPoint(new Point3D(0, 0), GridTubeOD);
            var gridMaxPoint = SnapToGridPoint(new Point3D(Width, Height), GridTubeOD);
            int colCount = Columns.Count;
            int rowCount = Rows.Count;
            // Grid points are looked up by [column GridIndex, row GridIndex], so the array must
            // cover Columns.Count by Rows.Count entries.
            var gridArray = new GridGeneration().GridArray(gridMinPoint, gridMaxPoint, GridTubeOD, GridXSize, GridYSize, SingleGridRowOffset, rowCount, colCount);

            foreach (var col in Columns)
            {
                // GridIndex starts equal to Index; it is the value used below both to index the
                // grid and to match channel positions.
                col.GridIndex = col.Index;
            }
            foreach (var row in Rows)
            {
                row.GridIndex = row.Index;
            }
            List<int> rowChannelIdxs = new List<int>();
            List<int> colChannelIdxs = new List<int>();
            // Channel lists record list positions and are compared with GridIndex below, so each
            // Index is expected to equal its list position. Example: GridXSize 0.5 and tolerance 2
            // flag column i when the next column is more than 1.0 to the right.
            for (int i = 0; i < Columns.Count - 1; i++)
            {
                var col = Columns[i];
                if (Columns[i + 1].X - col.X > GridXSize * ColumnChannelTolerance)
                {
                    colChannelIdxs.Add(i);
                }
            }
            for (int i = 0; i < Rows.Count - 1; i++)
            {
                var col = Rows[i];
                if (Rows[i + 1].Y - col.Y > GridYSize * RowChannelTolerance)
                {
                    rowChannelIdxs.Add(i);
                }
            }
            // Each channel adds two cells of space to everything after it: xOffset grows by
            // 2·GridXSize after a flagged column, so past two channels columns shift by four
            // cells.
            double xOffset = 0.0d;
            double yOffset = 0.0d;
            foreach (var col in Columns)
            {
                foreach (var tube in col.Tubes)
                {
                    var pt = gridArray[tube.Column.GridIndex, tube.Row.GridIndex];
                    tube.X = pt.X + xOffset;
                }
                if (colChannelIdxs.Contains(col.GridIndex))
                {
                    xOffset += GridXSize * 2;
                }
            }

            // Rows are handled the same way with GridYSize; only Y is written here.
            foreach (var row in Rows)
            {
                foreach (var tube in row.Tubes)
                {
                    var pt = gridArray[tube.Column.GridIndex, tube.Row.GridIndex];
                    tube.Y = pt.Y + yOffset;
                }
                if (rowChannelIdxs.Contains(row.GridIndex))
                {
                    yOffset += GridYSize * 2;
                }
            }
        }
        /// <summary>
        /// Variant of AlignShapesWithGrid that indexes the grid with Index directly; any exception
        /// ends it silently, leaving tubes moved before the failure at their new positions.
        /// </summary>
        public void AlignShapesWithGrid_PRE1061()
        {
            try
            {
                GridTubeOD = Tubes[0].Radius * 2;
                if (!UseSpecifiedValues)
                {
                    CalculateSectionPitchAndPattern();
                    GridXSize = getColStep(TubePattern, TubePitch)*0.5;
                    GridYSize = getRowStep(TubePattern, TubePitch, TubePitchLong);
                }
                double SingleGridRowOffset = 0;
                var gridMinPoint = SnapToGridPoint(new Point3D(0, 0), GridTubeOD);
                var gridMaxPoint = SnapToGridPoint(new Point3D(Width, Height), GridTubeOD);
                int colCount = Columns.Count;
                int rowCount = Rows.Count;
                var gridArray = new GridGeneration().GridArray(gridMinPoint, gridMaxPoint, GridTubeOD, GridXSize, GridYSize, SingleGridRowOffset, rowCount, colCount);

                List<int> rowChannelIdxs = new List<int>();
                List<int> colChannelIdxs = new List<int>();
                for (int i = 0; i < Columns.Count - 1; i++)
                {
                    var col = Columns[i];
                    if (Columns[i + 1].X - col.X > GridXSize * ColumnChannelTolerance)
                    {
                        colChannelIdxs.Add(i);
                    }
                }
                for (int i = 0; i < Rows.Count - 1; i++)
                {
                    var col = Rows[i];
                    if (Rows[i + 1].Y - col.Y > GridYSize * RowChannelTolerance)
                    {
                        rowChannelIdxs.Add(i);
                    }
                }
                double xOffset = 0.0d;
                double yOffset = 0.0d;
                foreach (var col in Columns)
                {
                    foreach (var tube in col.Tubes)
                    {
                        var pt = gridArray[tube.Column.Index, tube.Row.Index];
                        tube.X = pt.X + xOffset;
                    }
                    if (colChannelIdxs.Contains(col.Index))
                    {
                        xOffset += GridXSize * 2;
                    }
                }

                foreach (var row in Rows)
                {
                    foreach (var tube in row.Tubes)
                    {
                        var pt = gridArray[tube.Column.Index, tube.Row.Index];
                        tube.Y = pt.Y + yOffset;
                    }
                    if (rowChannelIdxs.Contains(row.Index))
                    {
                        yOffset += GridXSize * 2;
                    }
                }
            }catch
            {

            }
        }
        /// <summary>
        /// Rounds each coordinate to the nearest multiple of its grid size. Math.Round sends halves
        /// to the even integer: with GridXSize 20, X 30 (ratio 1.5) snaps to 40, but X 10 (ratio
        /// 0.5) snaps to 0.
        /// </summary>
        public Point3D SnapToGridPoint(Point3D p1, double tolerance)
        {
            var y = Math.Round(p1.Y / GridYSize) * GridYSize;
            return new Point3D(
                Math.Round(p1.X / GridXSize) * GridXSize,
                y
            );
        }
        /// <summary>
        /// Returns the mean tube position and, as a side effect, sets LeftX/RightX to the min/max X
        /// and TopY/BottomY to the min/max Y. With no tubes the averages are 0/0, so NaN.
        /// </summary>
        public Tuple<float, float> Center()
        {
            double cy = 0;
            double cx = 0;
            LeftX = double.MaxValue;
            RightX = double.MinValue;
            TopY = double.MaxValue;
            BottomY = double.MinValue;
            foreach (Tube tube in Tubes)
            {
                cx += tube.X;
                cy += tube.Y;
                LeftX = Math.Min(LeftX, tube.X);
                RightX = Math.Max(RightX, tube.X);
                TopY = Math.Min(TopY, tube.Y);
                BottomY = Math.Max(BottomY, tube.Y);
            }

            cy /= Tubes.Count;
            cx /= Tubes.Count;

            Tuple<float, float> t = new Tuple<float, float>((float)cx, (float)cy);

            return t;
        }

        /// <summary>
        /// Clears Flagged on every tube in Tubes.
        /// </summary>
        internal void ResetFlags()
        {
            foreach (var tube in Tubes)
            {
                tube.Flagged = false;
            }
        }

        /// <summary>
        /// Replaces the candidate only when a tube has both a smaller X and a larger Y, so the
        /// result depends on list order: starting from (5,5), a tube at (3,4) is not chosen. Throws
        /// when Tubes is empty.
        /// </summary>
        public Tube TopLeftTube
        {
            get
            {
                Tube p=Tubes[0];
                foreach (Tube t in Tubes)
                {
                    if (t.X < p.X && t.Y > p.Y)
                        p = t;
                }
                return p;
            }
        }
    }
}
