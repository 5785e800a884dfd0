/*
 * Draws live rubber-band previews for interactive editing in an Eyeshot viewport: selection lines
 * and rectangles, centre-defined rectangles and circles, arcs, ellipses, elliptical arcs, splines,
 * and ghost copies during move and rotate. Most preview methods read the picked world points in
 * points and the cursor held in current and MouseLocation. They convert world coordinates with
 * WorldToScreen and emit immediate-mode OpenGL line strips, plus prompt text through DrawText.
 * Helpers build a drawing plane from the first pick, snap the cursor to an existing vertex, and
 * test whether a polyline or curve is closing on its start or on an earlier point. Fields such as
 * radius, radiusY, arcSpanAngle and drawingPlane are written by one preview and read by another,
 * so RotateEntity depends on DrawInteractiveArc running first in the same call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using OpenGL;
using devDept.Geometry;
using devDept.Graphics;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using Point = System.Drawing.Point;
using RENREDOR.TubePro.Classes;

namespace TubeProUI
{
    public partial class TubeEditorViewport : ViewportLayout
    {


        #region countvariables

        internal int NumberSelected;
        internal int NumberTubes;
        internal bool ShowThicknessColors;
        #endregion
        #region grids
        public bool GridIsUsed;
        public double GridRowOffset;
        /// <summary>
        /// Cursor position in window pixels with a top-left origin; IsPolygonClosed flips its Y to
        /// bottom-up before comparing it with PointsDown2D[0].
        /// </summary>
        System.Drawing.Point mouseCurrent2D;
        public Point3D mouseCurrentRaw3D;

        bool markOnlyExisting;
        shapeType ghostShape;
        System.Drawing.Point mouseUp2D;
        System.Drawing.Point mouseDownSnapped2D;
        public int NumGridRows;
        public int NumGridCols;
        public Point3D[,] Grid;
        ShapeLayout.ShapeSection activeSection;
        public bool CurrentPointSnappedToGrid;
        /// <summary>
        /// IsPolygonClosed only runs its grid-mode closure test once this count exceeds 1.
        /// </summary>
        public int NumClicks;
        public Point3D LastTubeHit;
        private Point3D mGridOffset;
        System.Drawing.RectangleF sectionRect;
        double prevGridPattern;
        double prevGridPitch;
        double prevGridPitchLong;
        bool prevGridSpecByPitch;
        double prevGridTubeOD;
        double prevGridTubeThk;
        double prevGridXSize;
        double prevGridYSize;
        double realGridPitch;
        double realGridPitchLong;
        int realGridPattern;
        Point3D zoomStartPt;
        double lastZoomFactor;
        /// <summary>
        /// When true, IsPolygonClosed uses the world-distance closure test even while GridIsUsed is
        /// set.
        /// </summary>
        public bool DrawGridNoSnap;

        public bool ForceDrawGrid;
        #endregion
        #region view and drawing state

        public bool ShowLegendInMap;
        public GUI.Views.ModelView3D ActiveView;
        public bool ShowCenterSymbol;
        public int gridLeft;
        public int gridTop;
        public Project _project;

        public bool drawing3DElements;

        /// <summary>
        /// Rebuilt by GetPlane on each preview frame; circles, arcs and ellipses are built on it,
        /// so their parameter zero lies along the direction GetPlane was aimed at.
        /// </summary>
        private Plane drawingPlane;

        public bool gridSnapEnabled;

        /// <summary>
        /// Scratch results shared between previews: radius is the main radius, radiusY the ellipse
        /// minor radius, and arcSpanAngle the signed sweep in radians that RotateEntity reads after
        /// DrawInteractiveArc sets it.
        /// </summary>
        double radius, radiusY, arcSpanAngle;

        /// <summary>
        /// Cursor in world space; it is overwritten in place by grid snapping, by the Control/Shift
        /// axis locks in MoveEntity and by the re-projection in DrawInteractiveEllipticalArc.
        /// </summary>
        Point3D current;
        Point3D currentUnSnapped;

        /// <summary>
        /// Window pixels with a top-left origin; prompts are placed at Height minus its Y because
        /// DrawText measures from the bottom edge.
        /// </summary>
        public Point MouseLocation;

        List<Point> mousePoints;

        bool dontSnapToGrid = false;


        bool drawingLine;

        bool drawingRect;

        bool drawingCircle;

        /// <summary>
        /// Together with drawingCurve, this gates the closure and near-point checks; in any other
        /// drawing mode those checks report false or null.
        /// </summary>
        bool drawingPolyLine;

        bool drawingCurve;

        /// <summary>
        /// When set, DrawInteractiveEllipse stops once more than two points are picked, leaving the
        /// elliptical-arc preview to draw.
        /// </summary>
        bool drawingEllipticalArc;

        bool doingMove;

        bool doingRotate;

        bool settingReferencePoint;
        bool settingProcessArea;
        bool drawingCenterRect;
        #endregion
        #region mouse

        Point3D prevEnd;

        double rotAng;
        internal bool ShowStats;
        internal bool ShowMouseInfo;
        public Entity LastTubeHitEnt;

        public bool DrawingGhostTubes;

        public bool BypassPointReset;

        bool resetGridIsUsed;
        #endregion

        #region DrawFunctions


        /// <summary>
        /// Draws the picks as a polyline with a small square on each vertex and a rubber-band
        /// segment from the last vertex to the cursor, then refreshes tube marking for the active
        /// edit mode.
        /// </summary>
        void DrawInteractiveLines()
        {
            // Logic-op blending is switched off so the overlay colour is written directly rather
            // than combined with what is already in the framebuffer.
            OpenGL.gl.Disable(OpenGL.gl.COLOR_LOGIC_OP);
            // A transparent overlay colour leaves whatever GL colour is already current.
            if (OverlayColor != Color.Transparent)
                OpenGL.gl.Color3f(OverlayColor.R, OverlayColor.G, OverlayColor.B);
            // Wrapping points in a LinearPath supplies the vertex array used for both loops below.
            LinearPath linPath = new LinearPath(points);

            OpenGL.gl.Begin(OpenGL.gl.LINE_STRIP);
            for (int i = 0; i < linPath.Vertices.Length; i++)
                OpenGL.gl.DrawGL(WorldToScreen(linPath.Vertices[i]));
            OpenGL.gl.End();

            for (int i = 0; i < linPath.Vertices.Length; i++)
            {
                Point3D pt = WorldToScreen(linPath.Vertices[i]);
                OpenGL.gl.Begin(OpenGL.gl.QUADS);

                // Offsets are applied in screen space, so the marker is a 10 by 10 pixel square
                // centred on the vertex at any zoom level.
                OpenGL.gl.DrawGL(new Point3D(pt.X - 5, pt.Y - 5));
                OpenGL.gl.DrawGL(new Point3D(pt.X + 5, pt.Y - 5));
                OpenGL.gl.DrawGL(new Point3D(pt.X + 5, pt.Y + 5));
                OpenGL.gl.DrawGL(new Point3D(pt.X - 5, pt.Y + 5));
                OpenGL.gl.DrawGL(new Point3D(pt.X - 5, pt.Y - 5));


                OpenGL.gl.End();
            }
            // The rubber-band segment is shown only while no viewport mouse action is running and
            // the cursor is off the toolbar.
            if ((ActionMode == actionType.None) && !ToolBar.Contains(MouseLocation))
            {
                // With no picks there is no last vertex to connect to the cursor.
                if (linPath.Vertices.Length > 0)
                {
                    OpenGL.gl.Begin(OpenGL.gl.LINE_STRIP);
                    OpenGL.gl.DrawGL(WorldToScreen(linPath.Vertices[linPath.Vertices.Length - 1]));
                    OpenGL.gl.DrawGL(WorldToScreen(current));
                    OpenGL.gl.End();
                }
            }
            // Line select and delete modes mark against the box from the first pick to the cursor,
            // passing true; AddTextLabel marks nothing; every other mode marks by polygon, with
            // the outside flag true only for DeleteOutsidePoly.
            switch (_EditMode)
            {
                case EditModeEnum.SelectLine:
                case EditModeEnum.DeleteLine:
                    Point3D curPlanePtLine;
                    // The cursor is projected afresh onto the XY plane instead of reusing current.
                    // points[0] needs at least one pick here.
                    ScreenToPlane(new Point(MouseLocation.X, MouseLocation.Y), Plane.XY, out curPlanePtLine);
                    markTubesInsideRect(points[0], curPlanePtLine, true);
                    break;
                case EditModeEnum.AddTextLabel:
                    break;
                default:
                    Point3D curPlanePt;
                    ScreenToPlane(new Point(MouseLocation.X, MouseLocation.Y), Plane.XY, out curPlanePt);
                    markTubesInsidePoly(points, curPlanePt, _EditMode == EditModeEnum.DeleteOutsidePoly);
                    break;
            }
        }
        /// <summary>
        /// Draws a dashed, axis-aligned rectangle whose opposite corners are the first pick and the
        /// cursor, closed by repeating the first corner, then marks tubes inside it; with no picks
        /// nothing is drawn.
        /// </summary>
        void DrawInteractiveRect()
        {
            if (points.Count > 0)
            {
                OpenGL.gl.Enable(OpenGL.gl.LINE_STIPPLE);
                OpenGL.gl.LineStipple(1, 0xF0F0);
                OpenGL.gl.Begin(OpenGL.gl.LINE_STRIP);
                OpenGL.gl.DrawGL(WorldToScreen(points[0].X, points[0].Y, 0));
                OpenGL.gl.DrawGL(WorldToScreen(current.X, points[0].Y, 0));
                OpenGL.gl.DrawGL(WorldToScreen(current.X, current.Y, 0));
                OpenGL.gl.DrawGL(WorldToScreen(points[0].X, current.Y, 0));
                OpenGL.gl.DrawGL(WorldToScreen(points[0].X, points[0].Y, 0));
                OpenGL.gl.End();
                // Stipple is switched off again so later lines in the frame are solid.
                OpenGL.gl.Disable(OpenGL.gl.LINE_STIPPLE);
                markTubesInsideRect(points[0], current, false);
            }

        }
        /// <summary>
        /// Shows only a prompt before the first pick; afterwards it draws a rectangle centred on
        /// points[0] with half-sizes equal to the cursor's X and Y offsets, e.g. centre (10,10) and
        /// cursor (13,6) give half-sizes 3 and 4 and corners (7,6) to (13,14).
        /// </summary>
        void DrawCenterRect()
        {

            // Pixel coordinates are converted to the project's user units before formatting with
            // one decimal.
            string coordString = "(" + Globals.Project.ConvertPixelToUserUnit(current.X).ToString("0.0") + ", " + Globals.Project.ConvertPixelToUserUnit(current.Y).ToString("0.0") + ")";
            if (points.Count == 0)
            {
                OpenGL.gl.Disable(OpenGL.gl.COLOR_LOGIC_OP);
                // The text sits 10 pixels above the cursor in bottom-up window coordinates.
                DrawText(MouseLocation.X, Height - MouseLocation.Y + 10, "Select center point " + coordString, OverlayFont, TextColor, ContentAlignment.BottomLeft);
            }
            else if (points.Count > 0)
            {
                OpenGL.gl.Disable(OpenGL.gl.COLOR_LOGIC_OP);
                DrawText(MouseLocation.X, Height - MouseLocation.Y + 10, "Select outside point " + coordString, OverlayFont, TextColor, ContentAlignment.BottomLeft);

                OpenGL.gl.Begin(OpenGL.gl.LINE_STRIP);
                double width = Math.Abs(points[0].X - current.X);
                double height = Math.Abs(points[0].Y - current.Y);

                OpenGL.gl.DrawGL(WorldToScreen(points[0].X - width, points[0].Y - height, 0));
                OpenGL.gl.DrawGL(WorldToScreen(points[0].X + width, points[0].Y - height, 0));

                OpenGL.gl.DrawGL(WorldToScreen(points[0].X + width, points[0].Y + height, 0));
                OpenGL.gl.DrawGL(WorldToScreen(points[0].X - width, points[0].Y + height, 0));

                OpenGL.gl.DrawGL(WorldToScreen(points[0].X - width, points[0].Y - height, 0));
                OpenGL.gl.End();
            }
        }
        void DrawLeader()
        {
            if (points.Count > 0)
            {
                int lastIndex = points.Count;
            }
        }
        /// <summary>
        /// Prompts for a centre, then previews a circle centred on the first pick and passing
        /// through the cursor, labelled with its radius in user units, its angle and the cursor
        /// coordinates.
        /// </summary>
        void DrawCenterCircle()
        {
            string coordString = "(" + Globals.Project.ConvertPixelToUserUnit(current.X).ToString("0.0") + ", " + Globals.Project.ConvertPixelToUserUnit(current.Y).ToString("0.0") + ")";
            if (points.Count == 0)
            {
                OpenGL.gl.Color4f(0f, 0f, 0, 0f);
                OpenGL.gl.Disable(OpenGL.gl.COLOR_LOGIC_OP);
                DrawText(MouseLocation.X, Height - MouseLocation.Y + 10, "Select center point: " + coordString, OverlayFont, TextColor, ContentAlignment.BottomLeft);
            }
            else if (points.Count > 0)
            {
                OpenGL.gl.Color4f(0f, 0f, 0, 0f);
                OpenGL.gl.Disable(OpenGL.gl.COLOR_LOGIC_OP);
                double width = Math.Abs(points[0].X - current.X);
                double height = Math.Abs(points[0].Y - current.Y);
                double radius = Math.Max(width, height);
                radius = points[0].DistanceTo(current);
                double deltaX = current.X - points[0].X;
                // The angle is measured clockwise from +Y: Atan2 gives degrees counter-clockwise
                // from +X, and subtracting 90 then negating converts it, e.g. a cursor straight
                // right gives -(0-90)=90 and straight up gives -(90-90)=0.
                double angle = -(Math.Atan2(current.Y - points[0].Y, deltaX) * 180 / Math.PI - 90);

                DrawText(MouseLocation.X, Height - MouseLocation.Y + 10, "Select outside radius: " + Globals.Project.ConvertPixelToUserUnit(radius).ToString("0.0##") + " @ " + angle.ToString("0.0") + Convert.ToChar(176).ToString() + " " + coordString, OverlayFont, TextColor, ContentAlignment.BottomLeft);

                // The plane is re-aimed at the cursor every frame, so the circle's parameter zero
                // follows the mouse.
                drawingPlane = GetPlane(current);
                DrawPositionMark(points[0]);

                Circle circ = new Circle(drawingPlane, points[0], radius);

                Draw(circ);
            }
        }
        /// <summary>
        /// Needs at least one pick; draws a circle centred on it through the cursor and skips radii
        /// of 0.001 or less.
        /// </summary>
        void DrawInteractiveCircle()
        {
            radius = points[0].DistanceTo(current);
            if (radius > 0.001)
            {
                drawingPlane = GetPlane(current);
                DrawPositionMark(points[0]);
                Circle circ = new Circle(drawingPlane, points[0], radius);
                Draw(circ);
            }
        }
        /// <summary>
        /// Builds a plane at points[0] whose first axis points toward next and whose second is Z
        /// cross that axis, i.e. rotated 90 degrees counter-clockwise in XY; e.g. next straight
        /// right gives axes (1,0,0) and (0,1,0). Any exception, such as from an empty points list,
        /// yields a default Plane instead.
        /// </summary>
        Plane GetPlane(Point3D next)
        {
            try
            {
                Vector3D normal3D = new Vector3D(points[0], next);
                normal3D.Normalize();
                Vector3D yAxis = Vector3D.Cross(Vector3D.AxisZ, normal3D);
                yAxis.Normalize();

                return new Plane(points[0], normal3D, yAxis);
            }
            catch
            {
                return new Plane();
            }
        }
        /// <summary>
        /// Arc preview: the first pick is the centre, the second the start point, and the cursor
        /// sets the sweep. It draws the picks, a radius line from the centre to the cursor and,
        /// once two points exist, the arc itself.
        /// </summary>
        void DrawInteractiveArc()
        {
            LinearPath linPath = new LinearPath(points);
            OpenGL.gl.Begin(OpenGL.gl.LINE_STRIP);
            for (int i = 0; i < linPath.Vertices.Length; i++)
                OpenGL.gl.DrawGL(WorldToScreen(linPath.Vertices[i]));
            OpenGL.gl.End();
            if ((ActionMode == actionType.None) && !ToolBar.Contains(MouseLocation))
            {
                if (linPath.Vertices.Length > 0)
                {
                    OpenGL.gl.Begin(OpenGL.gl.LINES);
                    OpenGL.gl.DrawGL(WorldToScreen(linPath.Vertices[0]));
                    OpenGL.gl.DrawGL(WorldToScreen(current));
                    OpenGL.gl.End();
                    if (points.Count == 2)
                    {
                        radius = points[0].DistanceTo(points[1]);
                        if (radius > 0.001)
                        {
                            drawingPlane = GetPlane(points[1]);

                            Vector2D vec1 = new Vector2D(points[0], points[1]);
                            vec1.Normalize();
                            Vector2D vec2 = new Vector2D(points[0], current);
                            vec2.Normalize();
                            // A signed angle in radians, so the sweep direction follows the side
                            // of the start direction the cursor is on.
                            arcSpanAngle = Vector2D.SignedAngleBetween(vec1, vec2);
                            // Near-zero sweeps are skipped so no empty arc is built.
                            if (Math.Abs(arcSpanAngle) > 0.001)
                            {
                                // Start angle 0 lies on the plane's first axis, which GetPlane
                                // aimed at points[1], so the arc starts at the second pick.
                                Arc arc = new Arc(drawingPlane, drawingPlane.Origin, radius, 0, arcSpanAngle);
                                Draw(arc);
                            }
                        }
                    }

                }
            }

        }
        /// <summary>
        /// Ellipse preview: the first pick is the centre, the second sets the major radius and
        /// direction, and the cursor's distance from the centre-to-second-pick segment sets the
        /// minor radius.
        /// </summary>
        void DrawInteractiveEllipse()
        {
            // Past two picks the elliptical-arc preview is in charge, so no full ellipse is drawn.
            if (drawingEllipticalArc && points.Count > 2)
                return;
            // With one pick only a line from the centre to the cursor is shown.
            if (points.Count == 1)
            {
                OpenGL.gl.Begin(OpenGL.gl.LINES);
                OpenGL.gl.DrawGL(WorldToScreen(points[0]));
                OpenGL.gl.DrawGL(WorldToScreen(current));
                OpenGL.gl.End();
            }
            if (points.Count < 2)
                return;

            radius = points[0].DistanceTo(points[1]);
            // E.g. centre (0,0), second pick (10,0) and cursor (4,3) give radius 10 and radiusY 3.
            radiusY = current.DistanceTo(new Segment2D(points[0], points[1]));
            if (radius > 0.001 && radiusY > 0.001)
            {
                drawingPlane = GetPlane(points[1]);
                DrawPositionMark(points[0]);
                Ellipse elli = new Ellipse(drawingPlane, drawingPlane.Origin, radius, radiusY);
                Draw(elli);
            }

        }
        /// <summary>
        /// Approximates a curve by sampling 101 evenly spaced points across its domain (fractions
        /// 0, 0.01 up to 1) into one line strip; composite curves are exploded first so each
        /// segment gets its own 101 samples.
        /// </summary>
        private void Draw(ICurve theCurve)
        {
            if (theCurve is CompositeCurve)
            {
                foreach (Entity tempEntity in ((theCurve as CompositeCurve).Explode(true)))
                {
                    ICurve tempCurve = tempEntity as ICurve;

                    OpenGL.gl.Begin(OpenGL.gl.LINE_STRIP);
                    for (int i = 0; i <= 100; i++)
                        OpenGL.gl.DrawGL(WorldToScreen(tempCurve.PointAt(tempCurve.Domain.ParameterAt(i / 100.0))));
                    OpenGL.gl.End();
                }
            }
            else
            {
                OpenGL.gl.Begin(OpenGL.gl.LINE_STRIP);
                for (int i = 0; i <= 100; i++)
                    OpenGL.gl.DrawGL(WorldToScreen(theCurve.PointAt(theCurve.Domain.ParameterAt(i / 100.0))));
                OpenGL.gl.End();
            }
        }
        /// <summary>
        /// Elliptical-arc preview: with up to three picks it reuses the ellipse preview; with
        /// exactly three (centre, major-axis point, minor-radius point) it draws both radius lines
        /// and an arc from the major-axis direction to the cursor.
        /// </summary>
        void DrawInteractiveEllipticalArc()
        {
            // points[0] requires at least one pick.
            Point3D origin = points[0];
            if (points.Count <= 3)
                DrawInteractiveEllipse();

            // current is re-projected from the raw mouse onto plane, overwriting any earlier
            // value, so the sweep follows the cursor.
            ScreenToPlane(MouseLocation, plane, out current);
            if (points.Count == 3)
            {
                OpenGL.gl.Begin(OpenGL.gl.LINES);
                OpenGL.gl.DrawGL(WorldToScreen(origin));
                OpenGL.gl.DrawGL(WorldToScreen(points[1]));
                OpenGL.gl.End();

                OpenGL.gl.Begin(OpenGL.gl.LINES);
                OpenGL.gl.DrawGL(WorldToScreen(origin));
                OpenGL.gl.DrawGL(WorldToScreen(current));
                OpenGL.gl.End();

                radius = origin.DistanceTo(points[1]);
                // Here the minor radius comes from the third pick, not the cursor, so it stays
                // fixed while the sweep is dragged.
                radiusY = points[2].DistanceTo(new Segment2D(origin, points[1]));
                if (radius > 0.001 && radiusY > 0.001)
                {
                    DrawPositionMark(points[0]);
                    drawingPlane = GetPlane(points[1]);
                    Vector2D vec1 = new Vector2D(origin, points[1]);
                    vec1.Normalize();
                    Vector2D vec2 = new Vector2D(origin, current);
                    vec2.Normalize();
                    arcSpanAngle = Vector2D.SignedAngleBetween(vec1, vec2);
                    if (Math.Abs(arcSpanAngle) > 0.001)
                    {
                        EllipticalArc elliArc = new EllipticalArc(drawingPlane, drawingPlane.Origin, radius, radiusY, 0, arcSpanAngle, true);

                        Draw(elliArc);
                    }
                }

            }

        }
        /// <summary>
        /// Spline preview through the picks plus the cursor point; that point snaps to points[0]
        /// when within 10 pixels of it, so the curve can be closed onto its start.
        /// </summary>
        void DrawInteractiveCurve()
        {
            // A copy is used so adding the cursor point never changes points.
            List<Point3D> tmpPts = new List<Point3D>(points);
            tmpPts.Add(GetSnappedPoint(MouseLocation, plane, points, 0));
            // Cubic interpolation starts once there are two picks, three points with the cursor;
            // before that a straight strip is drawn.
            if (points.Count > 1)
            {
                Curve crv = Curve.CubicSplineInterpolation(tmpPts, false);
                Draw(crv);
            }
            else
            {
                OpenGL.gl.Begin(OpenGL.gl.LINE_STRIP);
                for (int i = 0; i < tmpPts.Count; i++)
                    OpenGL.gl.DrawGL(WorldToScreen(tmpPts[i]));
                OpenGL.gl.End();

            }


        }

        #endregion

        #region methods
        /// <summary>
        /// Returns a copy of pts[indexToCompare] when the mouse is within 10 pixels of its screen
        /// position, otherwise the mouse projected onto plane; the clone keeps callers from
        /// changing the stored pick.
        /// </summary>
        Point3D GetSnappedPoint(System.Drawing.Point mousePos, Plane plane, System.Collections.Generic.IList<Point3D> pts, int indexToCompare)
        {
            // Check if snapped to a vertex
            if (pts.Count > 0)
            {
                Point3D testPoint = pts[indexToCompare];
                Point3D scrPt1 = WorldToScreen(testPoint);
                // Mouse Y is flipped to bottom-up to match WorldToScreen, e.g. (100,50) in a
                // 400-pixel-high viewport becomes (100,350).
                if (Point2D.Distance(new Point2D(mousePos.X, Height - mousePos.Y), scrPt1) < 10)
                    return (Point3D)testPoint.Clone();
            }
            // If not snapped to a vertex then project on plane
            Point3D planePt;
            ScreenToPlane(mousePos, plane, out planePt);
            return planePt;
        }
        /// <summary>
        /// See if the curves update closes the polygon formed by the points
        /// </summary>
        /// <returns></returns>
        public bool IsPolygonClosed()
        {
            // Any exception, such as an unset _project, is reported as not closed.
            try
            {
                // The non-short-circuit | still yields the plain OR: the world-distance test
                // applies when no grid is used or the grid is drawn without snapping.
                if (!(GridIsUsed) | DrawGridNoSnap)
                {
                    // Tolerance is half of the project's lastRadius in world units, e.g.
                    // lastRadius 20 closes when current is within 10 of the first point.
                    double restDist = _project.lastRadius;
                    if (points.Count > 1)
                    {
                        if (drawingCurve || drawingPolyLine)
                        {
                            if (points[0].DistanceTo(current) < (restDist / 2))
                            {
                                return true;
                            }
                        }
                    }
                    return false;
                }
                // In grid mode closure is judged in screen pixels against the first mouse-down
                // position, with GridTubeOD as the tolerance.
                if (NumClicks > 1)
                {
                    if (PointsDown2D[0].DistanceTo(new Point3D(mouseCurrent2D.X, Height - mouseCurrent2D.Y)) < GridTubeOD)
                    {
                        return true;
                    }

                }
                return false;
            }
            catch { return false; }
        }
        /// <summary>
        /// See if the current update closes on an existing point
        /// </summary>
        /// <returns>The existing point close to the last point, or null</returns>
        public Point3D LastPointIsCloseToOther()
        {
            // Looks for another point within half of lastRadius of the newest point; with fewer
            // than two points, outside curve and polyline drawing, or when the newest point is
            // points[0], it returns null.
            try
            {
                double restDist = _project.lastRadius;

                if (points.Count > 1)
                {
                    if (drawingCurve || drawingPolyLine)
                    {
                        Point3D testPoint = points[points.Count - 1];
                        foreach (Point3D comparePoint in points)
                            if (comparePoint != testPoint)
                                if (testPoint != points[0])
                                    if (testPoint.DistanceTo(comparePoint) < (restDist / 2))
                                        return comparePoint;

                    }
                }


                return null;
            }
            catch { return null; }
        }
        /// <summary>
        /// Deletes last point if near other point
        /// </summary>
        /// <returns></returns>
        public bool CheckDeletelastPoint()
        {
            try
            {
                {
                    // On a match two entries are removed in order: the matching earlier point by
                    // Remove, then the final entry by RemoveAt, so the list shrinks by two.
                    Point3D badPoint = LastPointIsCloseToOther();
                    if (badPoint != null)
                    {
                        points.Remove(badPoint);
                        points.RemoveAt(points.Count - 1);
                        return true;
                    }

                }
                return false;
            }
            catch { return false; }
        }
        /// <summary>
        /// The parameter shadows the current field. Outlines a PickBoxSize square centred on the
        /// given pixel with Y flipped, e.g. size 10 at (50,40) in a 300-high viewport spans X 45 to
        /// 55 and Y 255 to 265.
        /// </summary>
        public void DrawSelectionMark(System.Drawing.Point current)
        {
            double width = PickBoxSize / 2.0;

            double right = current.X + width;
            double top = Height - current.Y + width;
            double left = current.X - width;
            double bottom = Height - current.Y - width;

            Point2D a = new Point2D(left, top);
            Point2D b = new Point2D(right, top);
            Point2D c = new Point2D(right, bottom);
            Point2D d = new Point2D(left, bottom);

            // Four separate LINES pairs trace the edges bottom, right, top and left.
            OpenGL.gl.Begin(OpenGL.gl.LINES);
            OpenGL.gl.DrawGL(d);
            OpenGL.gl.DrawGL(c);

            OpenGL.gl.DrawGL(c);
            OpenGL.gl.DrawGL(b);

            OpenGL.gl.DrawGL(b);
            OpenGL.gl.DrawGL(a);

            OpenGL.gl.DrawGL(a);
            OpenGL.gl.DrawGL(d);
            OpenGL.gl.End();

        }

        /// <summary>
        /// Snaps current to the grid when enabled and shows a prompt until the first pick; after
        /// that it draws nothing.
        /// </summary>
        private void SetReferencePoint()
        {
            if (gridSnapEnabled)
                SnapToGrid(ref current);
            if (points.Count == 0)
            {
                OpenGL.gl.Disable(OpenGL.gl.COLOR_LOGIC_OP);
                DrawText(MouseLocation.X, Height - MouseLocation.Y + 10, "Select center reference point", OverlayFont, TextColor, ContentAlignment.BottomLeft);
                return;
            }

        }
        /// <summary>
        /// Snaps current when grid snapping is on and prompts for the first, then the second
        /// corner; from two picks on it draws nothing.
        /// </summary>
        private void SetProcessArea()
        {
            if (gridSnapEnabled)
                SnapToGrid(ref current);
            if (points.Count == 0)
            {
                OpenGL.gl.Disable(OpenGL.gl.COLOR_LOGIC_OP);
                DrawText(MouseLocation.X, Height - MouseLocation.Y + 10, "Select first corner of the area", OverlayFont, TextColor, ContentAlignment.BottomLeft);
                return;
            }
            else
            if (points.Count == 1)
            {
                OpenGL.gl.Disable(OpenGL.gl.COLOR_LOGIC_OP);
                DrawText(MouseLocation.X, Height - MouseLocation.Y + 10, "Select second corner of the area", OverlayFont, TextColor, ContentAlignment.BottomLeft);
                return;
            }
        }
        private void MoveEntity()
        {
            // Any exception in this preview is caught and the frame simply ends.
            try
            {
                // Control pins current.X to the reference X, otherwise Shift pins Y, both
                // truncated to whole units; the locks run before grid snapping, so a snap can
                // still shift the locked value.
                if (ModifierKeys.HasFlag(Keys.Control))
                    current.X = (int)points[0].X;
                else
                    if (ModifierKeys.HasFlag(Keys.Shift))
                    current.Y = (int)points[0].Y;

                if (gridSnapEnabled)
                    SnapToGrid(ref current);
                if (points.Count == 0)
                {
                    OpenGL.gl.Disable(OpenGL.gl.COLOR_LOGIC_OP);
                    DrawText(MouseLocation.X + 10, Height - MouseLocation.Y + 10, "Select reference location point.", OverlayFont, TextColor, ContentAlignment.TopRight);
                    return;
                }
                else
                    if (points.Count == 1)
                {
                    // Deltas use the reference truncated to whole units and are scaled by
                    // ImageScale, e.g. reference X 100.7, cursor X 110 and scale 0.5 give deltaX
                    // (110-100)*0.5=5.
                    double deltaX = (Math.Abs(current.X - (int)points[0].X)) * Globals.Project.ImageScale;
                    double deltaY = (Math.Abs(current.Y - (int)points[0].Y)) * Globals.Project.ImageScale;
                    double dist = (current.DistanceTo(points[0]) * _project.ImageScale);

                    string displayFormat = "0.000";
                    string displayUnits = " in.";
                    // SI layouts show whole millimetres; otherwise inches with three decimals.
                    if (_project.Layout.UnitSet == TubeLayout.UnitSetEnum.SI)
                    {
                        displayFormat = "0";
                        displayUnits = " mm";
                    }
                    OpenGL.gl.Disable(OpenGL.gl.COLOR_LOGIC_OP);

                    if (EditMode == EditModeEnum.MoveInsertTubes)
                        DrawText(MouseLocation.X + 10, Height - MouseLocation.Y + 10, "Select the insertion point, [SHIFT] = no snap.", OverlayFont, TextColor, ContentAlignment.TopRight);
                    else
                    {
                        DrawText(MouseLocation.X, Height - MouseLocation.Y + 10, "Select final location point.", OverlayFont, TextColor, ContentAlignment.BottomLeft);
                        DrawText(10, 10, "Distance: " + dist.ToString(displayFormat) + displayUnits + "\r\n" +
                                  "X:" + deltaX.ToString(displayFormat) + displayUnits + "\r\n" +
                                  "Y:" + deltaY.ToString(displayFormat) + displayUnits + "\r\n" +
                                  "[SHIFT] = Lock X, [CTRL] = Lock Y",
                                         OverlayFont, TextColor, ContentAlignment.BottomLeft);
                    }
                    OpenGL.gl.Color3f(1f, .5f, .5f);

                    // Each selected circle is cloned and shifted by the pick-to-cursor vector, so
                    // the ghost moves while the stored circles stay put.
                    foreach (Circle circ in SelectedEntitiesAsCircles)
                    {
                        Entity TempEntity = (Entity)circ.Clone();
                        Vector3D vec = new Vector3D(points[0], current);
                        TempEntity.Translate(vec);
                        DrawCurveOrBlockRef(TempEntity);

                    }

                }
            }
            catch { }
        }
        /// <summary>
        /// Calls DrawInteractiveArc first so arcSpanAngle holds this frame's sweep before the ghost
        /// rotation reads it.
        /// </summary>
        public void RotateEntity()
        {

            string coordString = "(" + Globals.Project.ConvertPixelToUserUnit(current.X).ToString("0.0") + ", " + Globals.Project.ConvertPixelToUserUnit(current.Y).ToString("0.0") + ")";
            DrawInteractiveArc();
            if (points.Count == 0)
            {
                OpenGL.gl.Disable(OpenGL.gl.COLOR_LOGIC_OP);
                DrawText(MouseLocation.X, Height - MouseLocation.Y + 10, "Select center of rotation: " + coordString, OverlayFont, TextColor, ContentAlignment.BottomLeft);


            }
            else
                if (points.Count == 1)
            {
                OpenGL.gl.Disable(OpenGL.gl.COLOR_LOGIC_OP);
                DrawText(MouseLocation.X, Height - MouseLocation.Y + 10, "Select first reference point", OverlayFont, TextColor, ContentAlignment.BottomLeft);

            }
            else
                if (points.Count == 2)
            {
                // Radians are rounded to whole degrees, e.g. 0.7854 shows as 45°.
                string angle = Convert.ToString(Math.Round(arcSpanAngle * 180 / Math.PI, 0)) + "°";
                OpenGL.gl.Disable(OpenGL.gl.COLOR_LOGIC_OP);
                DrawText(MouseLocation.X, Height - MouseLocation.Y + 10, "Select second reference point: " + angle, OverlayFont, TextColor, ContentAlignment.BottomLeft);

                foreach (Entity ent in selEntities)
                {
                    Entity TempEntity = (Entity)ent.Clone();
                    // Clones rotate about the Z axis through the centre pick, leaving selEntities
                    // unchanged.
                    TempEntity.Rotate(arcSpanAngle, Vector3D.AxisZ, points[0]);
                    OpenGL.gl.Color3f(1f, .5f, .5f);
                    DrawCurveOrBlockRef(TempEntity);
                }
            }
        }
        /// <summary>
        /// This function draws an Icurve fast or its blockReferences.
        /// </summary>
        public void DrawCurveOrBlockRef(Entity tempEntity)
        {
            // Block references are exploded with the viewport's Blocks and each part is cast to
            // ICurve before drawing; entities of any other kind draw nothing.
            if (tempEntity is ICurve)
            {
                Draw(tempEntity as ICurve);
            }
            else
            if (tempEntity is BlockReference)
            {
                foreach (Entity tempCurvex in ((BlockReference)tempEntity).Explode(Blocks, true))
                {
                    ICurve tempCurve = (ICurve)tempCurvex;
                    Draw(tempCurve);
                }
            }
        }

        #endregion
    }
}
