/*
 * Builds a tube grid from a pattern angle and pitch, snaps points to it, draws it along with
 * marker previews while editing, and moves tubes when the grid settings change. Setting
 * ActiveSection reads the section's OD, pitches and pattern and passes them to setGridSettings,
 * which derives GridXSize, GridYSize and GridRowOffset through getColStep, getRowStep and
 * getRowOffset. drawGrid then fills the shared Grid array and NumGridRows/NumGridCols for the
 * visible area. SnapToGridArray and drawGhostGridTubes read that array, so it must be filled
 * before they give grid positions; while it is empty, SnapToGridArray returns its input. The mouse
 * handlers snap to the nearest existing tube first, fall back to the grid array, and record each
 * click in the parallel PointsDown lists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ServiceModel;
using System.Drawing;
using System.Linq;

using devDept.Geometry;
using devDept.Graphics;
using devDept.Eyeshot;
using grControl = System.Windows.Forms.Control;

using RENREDOR.TubePro.Classes;
using static TubeProUI.ShapeLayout;
using TubeProUI.SDS.Grid;

using devDept.Eyeshot.Entities;
using Point = System.Drawing.Point;


namespace TubeProUI
{
    #region TubeEditorViewport

    public partial class TubeEditorViewport : ViewportLayout
    {
        /// <summary>
        /// OpenGL enumerant for colour logic operations; drawGhostGridTubes passes it to gl.Disable
        /// before drawing its label text.
        /// </summary>
        private const int GL_COLOR_LOGIC_OP = 3058;

        #region "Methods"

        /// <summary>
        /// Asks ModelRender for circles along the line (intersectLine) or inside the rectangle
        /// spanned by p1 and p2, using the current Grid and a radius of half the tube OD. It draws
        /// each circle in the chosen style, records it in MarkedEntities and labels the result near
        /// both corners. With markExistingOnly, only circles lying on an existing shape of the
        /// active section are drawn and counted.
        /// </summary>
        private void drawGhostGridTubes(Point3D p1,
                                       Point3D p2,
                                       bool intersectLine,
                                       shapeType shapeType = shapeType.Circle,
                                       bool markExistingOnly = false)
        {
            EntityList starSpData = new EntityList();
            // Only the FilledCircle style sets LastTubeHit, so it ends as the centre of the last
            // filled circle drawn, or null.
            LastTubeHit = null;
            // Replaced on each call, so MarkedEntities holds only this preview's circles.
            MarkedEntities = new EntityList();
            int startRow = 0;
            int startCol = 0;
            if (intersectLine)
            {
              starSpData = new ModelRender().AddAlongGridLine(p1, p2,
                                               GridTubeOD / 2, intersectLine, Grid, NumGridRows, NumGridCols, new Point3D());
            }
            else
            {
               starSpData = new ModelRender().AddAlongGridArea(p1,  p2,
                                   GridTubeOD / 2,  Grid, NumGridRows, NumGridCols, new Point3D(),
                                   out startRow, out startCol, GridYSize, GridXSize, GridRowOffset);
            }
            // counter counts the circles actually drawn; the min/max values start at opposite
            // extremes so the first TubeMarker sets all four.
            int counter = 0;
            int maxRow = int.MinValue;
            int maxCol = int.MinValue;
            int minRow = int.MaxValue;
            int minCol = int.MaxValue;
            // Large previews switch to the point style; 3001 circles or more are drawn as points
            // whatever style was asked for.
            if (starSpData.Count > 3000)
                shapeType = shapeType.Point;
            // Each entity is cast to Circle, so an entity of another type throws
            // InvalidCastException here.
            foreach (Circle enRubber in starSpData)
            {
                bool colorCircle = true;
                if (markExistingOnly)
                {
                    // A non-null result means the active layout already has a shape at this
                    // circle's centre.
                    colorCircle = activeSection.Layout.GetShapeFromCoord(enRubber.Center) != null;
                }
                if (colorCircle)
                {
                    if (shapeType == shapeType.Point)
                    {
                        DrawPoint(enRubber);
                    }
                    else if (shapeType == shapeType.Circle)
                    {
                        Draw(enRubber);
                    }
                    else if (shapeType == shapeType.FilledCircle)
                    {
                        LastTubeHit = enRubber.Center;
                        Draw(enRubber);
                        // Draws a second, inner ring at 80% of the radius, e.g. 0.5 shrinks to
                        // 0.4. The change is made on the entity itself, so the copy kept in
                        // MarkedEntities also has the smaller radius.
                        enRubber.Radius -= enRubber.Radius * .2;
                        Draw(enRubber);
                    }
                    else if (shapeType == shapeType.Cross)
                    {
                        DrawCross(enRubber);
                    }
                    else if (shapeType == shapeType.CrossCircle)
                    {
                        Draw(enRubber);
                        DrawCross(enRubber);
                    }
                    else if (shapeType == shapeType.Rectangle)
                    {
                        DrawRect(enRubber);
                    }
                    MarkedEntities.Add(enRubber);
                    // Circles without a TubeMarker are still counted but leave the row and column
                    // span unchanged.
                    ModelRender.TubeMarker tm = (ModelRender.TubeMarker)enRubber.EntityData;
                    if (tm != null)
                    {
                        maxCol = Math.Max(tm.Column, maxCol);
                        maxRow = Math.Max(tm.Row, maxRow);
                        minCol = Math.Min(tm.Column, minCol);
                        minRow = Math.Min(tm.Row, minRow);
                    }
                    counter++;
                }
            }

            // A label appears only when two or more circles were drawn.
            if (counter > 1)
            {
                string MarkedOverlayText = "";
                Point3D p;
                if (intersectLine)
                {
                    int rowExtra = 0;
                    string words = "";
                    // A line whose X stays within one tube OD of the first click is treated as
                    // vertical, and tubes along it are counted as half the Y distance over
                    // GridYSize. For example, with GridYSize 1 and a Y distance of 6, the label
                    // reads "3 Tubes". Convert.ToInt32 rounds to the nearest integer, with
                    // midpoints going to the even value.
                    if (Math.Abs(MouseCurrent3D.X - PointsDown3D[0].X) < GridTubeOD)
                    {
                        rowExtra = System.Convert.ToInt32(Math.Abs(MouseCurrent3D.Y - PointsDown3D[0].Y) / GridYSize / 2.0);
                        if (rowExtra == 1)
                        {
                            words = " Tube ";
                        }
                        else
                        {
                            words = " Tubes ";
                        }
                    }
                    else
                    {
                        // Otherwise each GridYSize of vertical travel counts as one row, e.g. a Y
                        // distance of 3 with GridYSize 1 gives 3 Rows.
                        rowExtra = System.Convert.ToInt32(Math.Abs(MouseCurrent3D.Y - PointsDown3D[0].Y) / GridYSize);
                        if (rowExtra == 1)
                        {
                            words = " Row ";
                        }
                        else
                        {
                            words = " Rows ";
                        }
                    }
                    string rowExtraLine = "";
                    // A zero count leaves this part of the label empty; the direction word comes
                    // from the sign of the Y difference.
                    if (rowExtra > 0)
                    {
                        rowExtraLine = rowExtra.ToString();
                        if (MouseCurrent3D.Y > PointsDown3D[0].Y)
                        {
                            rowExtraLine += words + " Up";
                        }
                        else
                        {
                            rowExtraLine += words + " Down";
                        }
                    }

                    int colExtra = 0;
                    words = "";
                    // With no row change the line is horizontal, and each GridXSize counts as one
                    // tube. Otherwise columns are counted in half GridXSize steps, e.g. GridXSize
                    // 2 and an X distance of 3 give "3 Columns".
                    if (rowExtra == 0)
                    {
                        colExtra = System.Convert.ToInt32(Math.Abs(MouseCurrent3D.X - PointsDown3D[0].X) / GridXSize);
                        if (colExtra == 1)
                        {
                            words = " Tube ";
                        }
                        else
                        {
                            words = " Tubes ";
                        }
                    }
                    else
                    {
                        colExtra = System.Convert.ToInt32(Math.Abs(MouseCurrent3D.X - PointsDown3D[0].X) / (GridXSize / 2.0));
                        if (colExtra == 1)
                        {
                            words = " Column ";
                        }
                        else
                        {
                            words = " Columns ";
                        }
                    }
                    string colExtraLine = "";
                    if (colExtra > 0)
                    {
                        colExtraLine = colExtra.ToString();
                        if (MouseCurrent3D.X > PointsDown3D[0].X)
                        {
                            colExtraLine += words + " Right";
                        }
                        else
                        {
                            colExtraLine += words + " Left";
                        }
                    }
                    // Joins whichever parts are non-empty, columns first; if both are empty the
                    // label text stays empty.
                    if (colExtraLine != "" && rowExtraLine != "")
                    {
                        MarkedOverlayText = colExtraLine + ", " + rowExtraLine;
                    }
                    else if (colExtraLine != "")
                    {
                        MarkedOverlayText = colExtraLine;
                    }
                    else if (rowExtraLine != "")
                    { MarkedOverlayText = rowExtraLine; }

                }
                else
                {
                    // Area label showing rows spanned, columns spanned and count. For example,
                    // rows 2 to 5 and columns 1 to 3 with 12 circles give "4:3, total: 12".
                    MarkedOverlayText = (maxRow - minRow + 1).ToString() + ":" + (maxCol - minCol + 1).ToString() + ", total: " + counter;
                }


                // Logic ops are turned off so the label text is drawn normally.
                OpenGL.gl.Disable(GL_COLOR_LOGIC_OP);

                // The same label is drawn twice: below and right of p2, offset by one OD on each
                // axis, and one OD above p1.
                p = WorldToScreen(p2 + new Point3D(GridTubeOD, -GridTubeOD));
                DrawText((int)p.X, (int)p.Y, MarkedOverlayText, OverlayFont, TextColor, ContentAlignment.BottomLeft);

                p = WorldToScreen(p1 + new Point3D(0, GridTubeOD));
                DrawText((int)p.X, (int)p.Y, MarkedOverlayText, OverlayFont, TextColor, ContentAlignment.BottomLeft);
            }
        }


        /// <summary>
        /// Snaps the screen corners (0,0) and (Width,Height) to grid points to get the visible
        /// world extent, then has mr.GridArray fill Grid and its row and column counts for that
        /// extent. Each point is then shifted by GridOffset so the grid lines up with the first
        /// tube, and points are drawn when enabled. Any exception ends the pass silently.
        /// </summary>
        private void drawGrid()
        {
            try
            {
                if (this.renderContext != null)
                {
                    Point3D lowerLeft = SnapToGridPoint(new System.Drawing.Point(0, 0), GridTubeOD);
                    Point3D upperRight = SnapToGridPoint(new System.Drawing.Point(this.Width, this.Height), GridTubeOD);
                    // GridOffset is recomputed from tubeCenter on every read, so it is read once
                    // here and reused for every point.
                    Point3D savedOffset = GridOffset;
                    NumGridRows = 0;
                    NumGridCols = 0;
                    Grid = mr.GridArray(lowerLeft, upperRight,
                                        GridTubeOD,
                                        GridXSize, GridYSize,
                                        GridRowOffset,
                                        out NumGridRows, out NumGridCols);
                    OpenGL.gl.PointSize(1f);
                    OpenGL.gl.Color3f(GridColor.R, GridColor.G, GridColor.B);
                    for (int rowIndex = 0; rowIndex < NumGridRows; rowIndex++)
                    {
                        for (int colIndex = 0; colIndex < NumGridCols; colIndex++)
                        {
                            // Grid is rebuilt on each call, so this shift is applied only once per
                            // build.
                            Grid[colIndex, rowIndex].X -= savedOffset.X;
                            Grid[colIndex, rowIndex].Y += savedOffset.Y;
                          
                            if (ShowGridOnScreen)
                            {
                                // Points are drawn only when one tube OD spans more than 7 pixels
                                // on screen, so a zoomed-out grid is not drawn.
                                if (Math.Abs((WorldToScreen(new Point3D(0.0, 0.0))).X -
                                             (WorldToScreen(new Point3D(GridTubeOD, 0.0))).X) > 7.0)
                                {
                                    Point3D gridScreen = WorldToScreen(Grid[colIndex, rowIndex]);
                                    // The point is converted to screen coordinates before it is
                                    // passed to DrawPoints.
                                    renderContext.DrawPoints(new Point3D[] { gridScreen });
                                }
                            }

                        }
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Vector from the first tube's centre to its nearest regular grid point; mGridOffset keeps
        /// the last value computed. For example, with GridXSize 2, GridYSize 1, GridRowOffset 1 and
        /// a tube at (3.2, 0), the snap gives (5, 0) and the offset is (1.8, 0).
        /// </summary>
        public Point3D GridOffset
        {
            get
            {
                mGridOffset = SnapToGridPoint(tubeCenter, GridTubeOD) - tubeCenter;
                return mGridOffset;
            }
        }
        /// <summary>
        /// Rounds X and Y to the nearest multiples of GridXSize and GridYSize in decimal
        /// arithmetic, then adds GridRowOffset to X on even row indices. The decimal remainder of
        /// an odd negative index is -1, so only even rows get the offset. A zero step size produces
        /// infinity or NaN, and the decimal cast then throws OverflowException.
        /// </summary>
        public Point3D SnapToGridPoint(Point3D p1, double tolerance)
        {
            decimal col = Math.Round((decimal)(p1.X / GridXSize)) * (decimal)GridXSize;
            decimal row = Math.Round((decimal)(p1.Y / GridYSize)) * (decimal)GridYSize;
            if ((row / (decimal)GridYSize) % 2 == 0)
                col += (decimal)GridRowOffset;
            return new Point3D((double)col, (double)row);
        }

        public Point3D SnapToGridPoint(Point location, double tolerance)
        {
            Point3D p1;
            // The screen location is projected onto the XY plane before snapping.
            this.ScreenToPlane(location, Plane.XY, out p1);
            return SnapToGridPoint(p1, tolerance);
        }

        /// <summary>
        /// Moves the point onto the grid: onto the nearest grid tube when a grid is in use,
        /// otherwise onto the regular grid pattern.
        /// </summary>
        private void SnapToGrid(ref Point3D p)
        {
            // SnapToGridArray returns p unchanged when no array point lies within GridTubeOD.
            p = GridIsUsed ? SnapToGridArray(p, GridTubeOD) : SnapToGridPoint(p, GridTubeOD);
        }

        /// <summary>
        /// Centre of the active section's first shape, or the origin when there is no section or it
        /// has no shapes.
        /// </summary>
        private Point3D tubeCenter
        {
            get
            {
                if (activeSection != null)
                {
                    if (activeSection.Shapes.Count > 0)
                    {
                        return new Point3D(activeSection.Shapes[0].X, activeSection.Shapes[0].Y);
                    }
                    else
                    {
                        return new Point3D(0, 0);
                    }
                }
                else
                {
                    return new Point3D(0, 0);
                }
            }
        }

        internal ShapeSection ActiveSection
        {
            get { return activeSection; }
            // Stores the section, then looks up its project Section by name. If the first tube's
            // rows are circular, grid mode is turned off and no grid settings are changed.
            // Otherwise lengths are divided by a multiplier of 25.4 for SI units times ImageScale
            // before going to setGridSettings. For example, SI with ImageScale 1 turns a pitch of
            // 50.8 into 2. A null value is only stored, and any exception leaves the settings as
            // they were at that point.
            set
            {
                try
                {

                    activeSection = value;
                    if (value != null)
                    {
                        Section s = activeSection.Layout.Project.Layout.Section(activeSection.Name);
                        if (s.GetAllTubes().Count > 0)
                        {
                            // Only the first tube's row direction is checked.
                            if (s.GetAllTubes()[0].RowDirection == RowDirectionEnum.Circular)
                            {

                                this.GridIsUsed = false;
                                return;
                            }
                            if (!_project.GridModeAllowed)
                            { }
                        }
                        double left = s.LeftMostTubeX;
                        double top = s.TopMostTubeY;
                        double width = s.TotalWidth;
                        double height = s.TotalHeight;
                        // sectionRect keeps the section's own units; the multiplier below is not
                        // applied to it.
                        sectionRect = new RectangleF((float)left, (float)top, (float)width, (float)height);
                        if (s != null)
                        {
                            double multiplier = 1.0;
                            if (activeSection.Layout.Project.Layout.UnitSet == TubeLayout.UnitSetEnum.SI)

                                multiplier = 25.4;
                            multiplier *= activeSection.Layout.Project.ImageScale;
                            this.realGridPitch = s.TubePitch;
                            this.realGridPitchLong = s.TubePitchLong;
                            this.realGridPattern = s.TubePattern;
                            if (activeSection.Shapes.Count > 0)
                            {
                                // The first selected shape is preferred, with the section's first
                                // shape as the fallback.
                                Shape shp = activeSection.Layout.FirstSelected;
                                if (shp == null)
                                    shp = activeSection.Shapes[0];
                                setGridSettings(shp, s.TubeOD / multiplier,
                                                     s.NominalWallThickness / multiplier,
                                                     s.TubePitch / multiplier,
                                                     s.TubePattern,
                                                     s.TubePitch / multiplier,
                                                     s.TubePitchLong / multiplier);
                            }
                            else
                            {

                                if (s == null)
                                {
                                    s = activeSection.Layout.Project.Layout.Sections[0];
                                   
                                }
                                setGridSettings(null, s.TubeOD / multiplier,
                                                      s.NominalWallThickness / multiplier,
                                                      s.TubePitch / multiplier,
                                                      s.TubePattern,
                                                      s.TubePitch / multiplier,
                                                      s.TubePitchLong / multiplier);
                            }
                        }
                    }
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Stores the grid settings and derives the step sizes from the pattern and pitch. The
        /// vertical steps use vertdist, which the 1001 and 1002 patterns read as the row pitch.
        /// </summary>
        private void setGridSettings(Shape t, double od, double thk, double pitch, int pattern, double horzdist, double vertdist)
        {
            GridPattern = pattern;
            GridPitch = pitch;
            GridPitchLong = vertdist;
            GridSpecByPitch = false;
            GridTubeOD = od;
            GridTubeThk = thk;
            GridXSize = getColStep(pattern, pitch);
            GridYSize = getRowStep(pattern, pitch, vertdist);
            GridRowOffset = getRowOffset(pattern, pitch);
        }

        #region "Methods"
        /// <summary>
        /// Horizontal repeat of the grid. Patterns other than 90, 1001 and 1002 are treated as an
        /// angle in degrees and give 2·cos(angle)·pitch, rounded to 5 places. For example, 30° with
        /// pitch 1 gives 1.73205, and 60° gives 1.0. At 90° the cosine is zero, so that case
        /// returns the pitch instead.
        /// </summary>
        private double getColStep(int TubePattern, double TubePitch)
        {
            if (TubePattern == 90)
                return TubePitch;
            if (TubePattern == 1001 || TubePattern == 1002)
                return TubePitch;

            return Math.Round(2 * Math.Cos(TubePattern * Math.PI / 180) * TubePitch, 5);


        }

        /// <summary>
        /// Shift applied to alternate rows: half of getColStep for angle patterns, e.g. 0.86603 for
        /// 30° with pitch 1. Pattern 1001 shifts by half the pitch, while 90 and 1002 do not shift.
        /// </summary>
        private double getRowOffset(int TubePattern, double TubePitch)
        {
            if (TubePattern == 90)
                return 0;
            if (TubePattern == 1001)
                return TubePitch / 2;
            if (TubePattern == 1002)
                return 0;
            return Math.Round(2 * Math.Cos(TubePattern * Math.PI / 180) * (TubePitch / 2), 5);
        }

        /// <summary>
        /// Vertical distance between rows: sin(angle)·pitch for angle patterns, e.g. 0.5 for 30° or
        /// 0.86603 for 60° with pitch 1. Patterns 1001 and 1002 use the separate vertical pitch
        /// instead.
        /// </summary>
        private double getRowStep(int TubePattern, double TubePitch, double VertPitch)
        {
            if (TubePattern == 90)
                return TubePitch;
            if (TubePattern == 1001 || TubePattern == 1002)
                return VertPitch;

            return Math.Round(Math.Sin(TubePattern * Math.PI / 180) * TubePitch, 5);
        }

        #endregion

        #region "Events"

        /// <summary>
        /// Keeps the raw screen position and its plane projection, and snaps MouseCurrent3D to the
        /// nearest existing tube when one is close.
        /// </summary>
        private void grid_OnMouseMove(MouseEventArgs e)
        {
            mouseCurrent2D = e.Location;
            ScreenToPlane(mouseCurrent2D, devDept.Geometry.Plane.XY, out mouseCurrentRaw3D);

            Point3D p = findClosestTube(mouseCurrent2D);
            if (p != null)
            {
                MouseCurrent3D = p;
                CurrentPointSnappedToGrid = true;
            }
            else
            {
                // With no tube nearby, Select, DeleteTube and View use the unsnapped point; every
                // other mode snaps to the grid array, which may still return the raw point.
                switch (EditMode)
                {
                    case EditModeEnum.Select:
                    case EditModeEnum.DeleteTube:
                    case EditModeEnum.View:
                        MouseCurrent3D = mouseCurrentRaw3D;
                        break;

                    default:
                        CurrentPointSnappedToGrid = true;
                        MouseCurrent3D = SnapToGridArray(mouseCurrent2D, GridTubeOD);
                        break;
                }
            }
            p = WorldToScreen(MouseCurrent3D);
        }


        /// <summary>
        /// Snapshot read by UpdateTubesWithNewGridSettings as the old grid, so it must be called
        /// before the grid settings change. GridRowOffset is not part of it.
        /// </summary>
        public void StoreCurrentGridSettings()
        {
            this.prevGridPattern = this.GridPattern;
            this.prevGridPitch = this.GridPitch;
            this.prevGridPitchLong = this.GridPitchLong;
            this.prevGridSpecByPitch = this.GridSpecByPitch;
            this.prevGridTubeOD = this.GridTubeOD;
            this.prevGridTubeThk = this.GridTubeThk;
            this.prevGridXSize = this.GridXSize;
            this.prevGridYSize = this.GridYSize;
        }

        /// <summary>
        /// Records each left click outside the toolbar as a raw screen point, a raw plane point and
        /// a snapped point. The snapped point comes from mouseCurrent2D, the position stored by the
        /// last mouse move.
        /// </summary>
        protected void grid_OnMouseDown(MouseEventArgs e)
        {
            try
            {
                if (this.ToolBar.Contains(e.Location) == false)
                {
                    if (e.Button == MouseButtons.Left )
                    {

                        mouseUp2D = e.Location;
                        this.PointsDownRaw2D.Add(new Point3D(mouseUp2D.X, mouseUp2D.Y));
                        Point3D pt;
                        this.ScreenToPlane(e.Location, devDept.Geometry.Plane.XY, out pt);
                        this.PointsDownRaw3D.Add(pt);
                        Point3D p = findClosestTube(mouseCurrent2D);

                        if (p != null)
                        {
                            PointsDown3D.Add(p);
                            CurrentPointSnappedToGrid = true;
                        }
                        else
                        {
                            CurrentPointSnappedToGrid = true;
                            PointsDown3D.Add(SnapToGridArray(mouseCurrent2D, GridTubeOD));
                        }
                        // Screen position of the snapped point, used both for the marker and for
                        // matching earlier clicks.
                        Point3D screenPoint3D = WorldToScreen(PointsDown3D[this.PointsDown3D.Count - 1]);
                        mouseDownSnapped2D = new Point((int)screenPoint3D.X, (int)screenPoint3D.Y);

                        int clickedIndex = 0;
                        // Looks for an earlier click within 10 pixels, starting at index 1, so the
                        // first point is never matched.
                        for (int i = 1; i < this.PointsDown2D.Count; i++)
                        {
                            Point3D pt1 = this.PointsDown2D[i];
                            if (pt1.DistanceTo(screenPoint3D) < 10)
                            {
                                clickedIndex = i;
                                break;
                            }
                        }

                        if (clickedIndex == 0)
                            this.PointsDown2D.Add(screenPoint3D);
                        else
                        {
                            // A click near an earlier vertex removes both the new click and that
                            // vertex from the 3D lists; the higher index is removed first so
                            // clickedIndex stays valid. PointsDownRaw2D keeps its entry.
                            PointsDownRaw3D.RemoveAt(PointsDownRaw3D.Count - 1);
                            PointsDown3D.RemoveAt(PointsDown3D.Count - 1);
                            PointsDownRaw3D.RemoveAt(clickedIndex);
                            PointsDown3D.RemoveAt(clickedIndex);
                            PointsDown2D.RemoveAt(clickedIndex);
                        }
                        // NumClicks is incremented whether the point was added or removed.
                        NumClicks++;
                        if (e.Button == MouseButtons.Left)
                        {
                            // The edit mode picks the overlay shape; MoveSelection also takes the
                            // current selection as circles to drag.
                            switch (EditMode)
                            {
                                case EditModeEnum.SelectLine:
                                case EditModeEnum.DeleteLine:
                                case EditModeEnum.AddLine:
                                    OverlayMode = OverlayModeEnum.Line;
                                    break;

                                case EditModeEnum.SelectInsideRect:
                                case EditModeEnum.DeleteInsideRect:
                                case EditModeEnum.AddInsideRect:
                                    OverlayMode = OverlayModeEnum.Rectangle;
                                    break;

                                case EditModeEnum.SelectInsidePoly:
                                case EditModeEnum.DeleteInsidePoly:
                                case EditModeEnum.DeleteOutsidePoly:
                                case EditModeEnum.AddInsidePoly:
                                    OverlayMode = OverlayModeEnum.PolyLine;
                                    break;

                                case EditModeEnum.MoveSelection:
                                    OverlayMode = OverlayModeEnum.MoveSelected;
                                    SelectedEntitiesAsCircles = GetAllSelectEntitiesAsCircles("");
                                    break;

                            }
                        }
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Selected circles are returned as they are. Selected block references become new circles
        /// at their insertion point with radius BoxSize.Max / 2, and EntityData links each back to
        /// its block reference. Other selected entity types are skipped.
        /// </summary>
        public List<Circle> GetAllSelectEntitiesAsCircles(string sectionName)
        {
            List<Circle> SelectedEntitiesAsCircles = new List<Circle>();
            foreach (Entity en in this.Entities)
            {
                if (en.Selected)
                {
                    if (en is Circle)
                    {
                        SelectedEntitiesAsCircles.Add((Circle)en);
                    }
                    else if (en is BlockReference)
                    {
                        Circle c = new Circle(((BlockReference)en).InsertionPoint, en.BoxSize.Max / 2);
                        c.EntityData = en;
                        SelectedEntitiesAsCircles.Add(c);
                    }
                }
            }
            return SelectedEntitiesAsCircles;

        }

        #endregion

        #region "functions"

        /// <summary>
        /// Returns the centre of the layout tube closest to the screen point, searched within the
        /// first shape's radius. It returns null when there is no section, the section has no
        /// shapes, nothing is found, or an exception occurs.
        /// </summary>
        private Point3D findClosestTube(Point pt)
        {
            try
            {
                if (activeSection == null)
                    return null;
                if (activeSection.Shapes.Count == 0)
                    return null;
                Point3D worldPoint3D;
                ScreenToPlane(pt, devDept.Geometry.Plane.XY, out worldPoint3D);
                Shape s = activeSection.Layout.ClosestTube(worldPoint3D, activeSection.Shapes[0].Radius);

                if (s != null)
                    return new Point3D(s.X, s.Y);
                else
                    return null;
            }
            catch { return null; }
        }

        /// <summary>
        /// Both steps are derived from the straight-line distance. For example, with distance 5,
        /// GridXSize 2 and GridYSize 1, colCheck rounds 2.5 to 2 and rowCheck is 5, so the result
        /// is basePoint + (4, 5).
        /// </summary>
        public Point3D ClosestCheckGridArrayPoint(Point3D basePoint, Point3D p)
        {
            int colCheck = (int)Math.Round(p.DistanceTo(basePoint) / (GridXSize * 1d));
            int rowCheck = (int)Math.Round(p.DistanceTo(basePoint) / (GridYSize * 1d));
            return basePoint + new Point3D(colCheck * GridXSize, rowCheck * GridYSize);
        }

        public Point3D SnapToGridArray(Point location, double tolerance)
        {
            Point3D p1;
            this.ScreenToPlane(location, Plane.XY, out p1);
            return SnapToGridArray(p1, tolerance);

        }

        /// <summary>
        /// Scans rows whose column-0 Y lies within tolerance of p, and returns the first point in
        /// such a row within tolerance distance. That is the first match in row order, not
        /// necessarily the nearest point.
        /// </summary>
        public Point3D SnapToGridArray(Point3D p, double tolerance)
        {
            for (int rowIndex = 0; rowIndex < NumGridRows; rowIndex++)
            {
                if (Math.Abs(Grid[0, rowIndex].Y - p.Y) < tolerance)
                {
                    for (int colIndex = 0; colIndex < NumGridCols; colIndex++)
                    {
                        if (Grid[colIndex, rowIndex].DistanceTo(p) < tolerance)
                        {
                            return Grid[colIndex, rowIndex];
                        }
                    }
                }
            }
            return p;
        }

        #endregion

        #region "Snapping & Spacing"

        /// <summary>
        /// Lays the given shapes on a fresh grid whose origin is the leftmost X and topmost Y among
        /// them. Steps come from ShapeLayout and are divided by ImageScale. An exception stops the
        /// loop, leaving already moved shapes in their new places.
        /// </summary>
        internal void UpdateSelectedTubesWithNewGridSettings(List<Shape> shapes,
            int pattern, double pitch, double pitchLong, TubeLayout.UnitSetEnum units)
        {
            #region "Tubes as Group & aligned with Grid array"
            try
            {
                double RowStep = _project.ShapeLayout.GetRowStep(pattern, pitch, pitchLong) / _project.ImageScale;
                double ColStep = _project.ShapeLayout.GetColStep(pattern, pitch) / _project.ImageScale;
                double left = _project.ShapeLayout.LeftMostShape(shapes).X;
                double top = _project.ShapeLayout.TopMostShape(shapes).Y;
                // One slot for each grid index; columns of a staggered pattern lie half a ColStep
                // apart, those of the square patterns (90, 1002) a full ColStep.
                int rows = shapes.Max(s => s.GridYIndex);
                int cols = shapes.Max(s => s.GridXIndex);

                // Sized by the largest 1-based indices, so subtracting 1 from each index below
                // always fits.
                Point3D[,] arr = new Point3D[cols, rows];
                for (var row = 0; row < rows; row++)
                {

                    for (var col = 0; col < cols; col++)
                    {
                        var rowOffsetUsed = 0.0;

                        double xposition = left + col * (pattern == 90 || pattern == 1002 ? ColStep : ColStep / 2) + rowOffsetUsed;
                        double yposition = top + RowStep * row;
                        arr[col, row] = new Point3D(xposition, yposition);
                    }
                }

                // Rows are grouped and sorted by Y, and shapes within a row by X. Each shape's new
                // position depends only on its own indices.
                var result = _project.ShapeLayout.CollectHorzRows(shapes, 0.1);

                GUI.SectionUtilities.CompareShapeRow objRow;
                objRow = new GUI.SectionUtilities.CompareShapeRow();
                objRow.SortOrder = GUI.SectionUtilities.CompareShapeRow.SortOrderEnum.Asc;
                objRow.SortBy = GUI.SectionUtilities.CompareShapeRow.SortByEnum.Y;
                result.Sort(objRow);



                var objShape = new GUI.SectionUtilities.CompareShape();
                objShape.SortOrder = GUI.SectionUtilities.CompareShape.SortOrderEnum.Asc;
                objShape.SortBy = GUI.SectionUtilities.CompareShape.SortByEnum.X;

                foreach (var row in result)
                {
                    row.Shapes.Sort(objShape);
                    foreach (var s in row.Shapes)
                    {
                        // Each shape moves to the slot given by its stored grid indices, which
                        // are 1-based.
                        s.X = arr[s.GridXIndex - 1, s.GridYIndex - 1].X;
                        s.Y = arr[s.GridXIndex - 1, s.GridYIndex - 1].Y;
                    }
                }


            }
            catch { }
            #endregion
        }

        /// <summary>
        /// Rounds each coordinate to the nearest multiple of the size, since p + (round(p/w) −
        /// p/w)·w equals round(p/w)·w. For example, X 3.2 with width 2 becomes 4.
        /// </summary>
        private Point3D SnapCalculate(Point3D p, SizeF s)
        {
            double snappedX = p.X + (Math.Round(p.X / s.Width) - p.X / s.Width) * s.Width;
            double snappedY = p.Y + (Math.Round(p.Y / s.Height) - p.Y / s.Height) * s.Height;
            return new Point3D(snappedX, snappedY);
        }

        internal void UpdateTubesWithNewGridSettings(ShapeSection section)
        {
            try
            {
                double scale = 1.0;
                // For SI projects, lengths are scaled by 1/25.4 before being passed on as cf.
                if (section.Layout.Project.Layout.UnitSet == TubeLayout.UnitSetEnum.SI) scale = 1 / 25.4;
                List<Shape> shapes = _project.ShapeLayout.GetShapesInSection(section.Name);
                RENREDOR.TubePro.Classes.Section ts = _project.Layout.Section(section.Name);
                UpdateTubesWithNewGridSettings(ts, shapes, scale);
            }
            catch { }
        }

        /// <summary>
        /// Turns each tube's coordinates into fractional grid indices using the old steps from
        /// StoreCurrentGridSettings, then multiplies by the new steps. For example, going from 60°
        /// to 30° with pitch 1 and ImageScale 1 moves (2, 0.86603) to col 2, row 1 and then to
        /// (3.4641, 0.5). An empty list throws at shapes[0], and the exception is caught.
        /// </summary>
        internal void UpdateTubesWithNewGridSettings(RENREDOR.TubePro.Classes.Section ts, List<Shape> shapes, double cf = 1.0)
        {
            try
            {
                double left = shapes[0].X;
                double top = shapes[0].Y;

                foreach (var shape in shapes)
                {
                    left = Math.Min(shape.X, left);
                    top = Math.Min(shape.Y, top);
                }
                double scale = this.activeSection.Layout.Project.ImageScale;
                // The old steps are not divided by ImageScale, but the new steps below are.
                double Distance1 = getColStep((int)this.prevGridPattern, this.prevGridPitch);
                double Distance2 = getRowStep((int)this.prevGridPattern, this.prevGridPitch, this.prevGridPitchLong);

                double updRowStep = getRowStep(ts.TubePattern, ts.TubePitch * cf, ts.TubePitchLong * cf) / _project.ImageScale;
                double updColStep = getColStep(ts.TubePattern, ts.TubePitch * cf) / _project.ImageScale;

                double Dist1 = ts.TubePitch * cf / _project.ImageScale;
                double Dist2 = ts.TubePitchLong * cf / _project.ImageScale;

                Point3D origInsertionPoint = new Point3D(shapes[0].X, shapes[0].Y);

                foreach (var t in shapes)
                {
                    // For targets 90 and 1002, indices carry over only from an old pattern of 90
                    // or 1002. From any other old pattern, col and row stay 0 and the tube goes to
                    // 0 before the final shift.
                    if (ts.TubePattern == 90)
                    {
                        double col = 0;
                        double row = 0;
                        if (prevGridPattern == 90 || prevGridPattern == 1002)
                        {
                            col = t.X / Distance1;
                            row = t.Y / Distance2;
                        }

                        t.X = col * Dist1;
                        t.Y = row * Dist1;

                    }
                    else if (ts.TubePattern == 1002)
                    {
                        double col = 0;
                        double row = 0;
                        if (prevGridPattern == 90 || prevGridPattern == 1002)
                        {
                            col = t.X / Distance1;
                            row = t.Y / Distance2;
                        }

                        t.X = col * Dist1 * 2;
                        t.Y = row * Dist2;

                    }
                    else
                    {
                        double col = 0;
                        double row = 0;

                        col = t.X / Distance1;
                        row = t.Y / Distance2;

                        t.X = col * updColStep;
                        t.Y = row * updRowStep;
                    }
                }

                // Moves every shape back by the first shape's displacement, so the first shape
                // keeps its original position and the rest keep their new positions relative to
                // it.
                Point3D deltaV = new Point3D(shapes[0].X, shapes[0].Y) - origInsertionPoint;
                foreach (var sh in shapes)
                {
                    sh.X = sh.X - deltaV.X;
                    sh.Y = sh.Y - deltaV.Y;
                }
            }
            catch { }
        }

        /// <summary>
        /// Repositions only shapes marked AlignedtoGrid from their 1-based grid indices. The origin
        /// is the minimum X and Y over aligned shapes, seeded with the first shape's position. For
        /// example, with pattern 1002, pitch 2, GridXIndex 3 and GridYIndex 2, the even row shifts
        /// back by the pitch, so X = left and Y = top + one long pitch.
        /// </summary>
        internal void UpdateTubesWithNewGridSettingsOrig(ShapeSection section, double scale)
        {
            List<Shape> shapes = _project.ShapeLayout.GetShapesInSection(section.Name);
            RENREDOR.TubePro.Classes.Section s = _project.Layout.Section(section.Name);

            double left = shapes[0].X;
            double top = shapes[0].Y;

            foreach (var shape in shapes)
            {
                if (shape.AlignedtoGrid)
                {
                    left = Math.Min(shape.X, left);
                    top = Math.Min(shape.Y, top);
                }

            }

            double rowstep = getRowStep(s.TubePattern, s.TubePitch, s.TubePitchLong) / _project.ImageScale;
            double colstep = getColStep(s.TubePattern, s.TubePitch) / _project.ImageScale;
            double dist1 = s.TubePitch / _project.ImageScale;
            double dist2 = s.TubePitchLong / _project.ImageScale;
            foreach (var shape in shapes)
            {
                if (shape.AlignedtoGrid)
                {
                    if (s.TubePattern == 90)
                    {

                        double rowOffsetUsed = 0;
                        shape.X = left + (shape.GridXIndex - 1) * dist1 / 2 + rowOffsetUsed;
                        shape.Y = top + (shape.GridYIndex - 1) * dist1;

                    }
                    else if (s.TubePattern == 1002)
                    {


                        double rowOffsetUsed = (shape.GridYIndex % 2) == 0 ? -dist1 : 0;
                        shape.X = left + (shape.GridXIndex - 1) * dist1 / 2 + rowOffsetUsed;
                        shape.Y = top + (shape.GridYIndex - 1) * dist2;
                    }
                    else
                    {
                        // Each index step is half a column step, matching the staggered columns.
                        shape.X = left + (shape.GridXIndex - 1) / 2.0 * colstep;

                        shape.Y = top + (shape.GridYIndex - 1) * rowstep;

                    }
                }
            }
        }

        /// <summary>
        /// Even row indices (0, 2, …) get RowOffset added. For example, with column 3, ColStep 2
        /// and offset 1, row 0 gives 7 and row 1 gives 6. Odd negative rows have remainder -1, so
        /// they get no offset.
        /// </summary>
        public double GetTubeX(int colndex, int rowIndex, double ColStep, double RowOffset)
        {

            if (rowIndex % 2 == 0)
            {
                // Even row
                return (colndex * ColStep) + RowOffset;
            }
            else
                return colndex * ColStep;
        }
        public double GetTubeY(int rowIndex, double RowStep)
        {
            return rowIndex * RowStep;
        }
        #endregion

        #region "Events"

        public event NoteChangedEventHandler NoteChanged;

        internal void UpdateZoomStart(double zoomFactor)
        {

        }

        internal void UpdateZoomEnd(double zoomFactor)
        {

        }

        #endregion

        #endregion "Methods"

        /// <summary>
        /// False only in the rectangle modes and AddInsidePoly once points holds at least one
        /// entry; true in every other mode.
        /// </summary>
        public bool ZoomIsEnabled

        { get { switch (EditMode) { case EditModeEnum.AddInsideRect: 
        case EditModeEnum.SelectInsideRect: case EditModeEnum.DeleteInsideRect: 
        case EditModeEnum.AddInsidePoly: if (points.Count < 1) return true; return false; } return true; } }
    }

    #endregion
}
