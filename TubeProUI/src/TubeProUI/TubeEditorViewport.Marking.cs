/*
 * Draws the viewport's marker glyphs and rubber-band overlays, and works out which tubes fall
 * inside a picked polygon, inside a rectangle or along a line. Tubes are either Circle entities or
 * BlockReference entities; a block reference is drawn as a circle at its insertion point. Each
 * marking routine replaces MarkedEntities with a new list and then fills it, so callers read the
 * result only after the routine returns. Drawing happens at once through renderContext and raw
 * OpenGL calls, in the same pass that picks the entities. Above 3000 candidates, tubes are drawn
 * as single points instead of full outlines.
 */
namespace TubeProUI
{
    using devDept.Eyeshot;
    using devDept.Eyeshot.Entities;
    using devDept.Geometry;
    using static TubeProUI.ShapeLayout;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using TubeProUI.SDS.Grid;

    /// <summary>
    /// Extends <see cref="ViewportLayout" />, in order to create a custom viewport.
    /// </summary>
    public partial class TubeEditorViewport : ViewportLayout
    {
        /// <summary>
        /// Projects the circle's centre to screen space and draws one point three pixels in size
        /// there, ignoring the radius. This is the cheap glyph used when too many tubes would have
        /// to be outlined.
        /// </summary>
        private void DrawPoint(Circle c)
        {
            Point3D textPos = WorldToScreen(c.Center);

            renderContext.SetPointSize(3, true, false);
            renderContext.DrawPoints(new Point3D[] { textPos });
        }
        /// <summary>
        /// Draws an X across the circle's bounding square: the two diagonals run from corner to
        /// corner, each corner being one radius away from the centre in X and in Y.
        /// </summary>
        private void DrawCross(Circle c)
        {
            Point3D[] line = new Point3D[2];
            line[0] = WorldToScreen(new Point3D(c.Center.X - c.Radius, c.Center.Y - c.Radius, 0));
            line[1] = WorldToScreen(new Point3D(c.Center.X + c.Radius, c.Center.Y + c.Radius, 0));//end
            // With two points the loop is a single segment, so each diagonal is drawn separately.
            renderContext.DrawLineLoop(line);

            line[0] = WorldToScreen(new Point3D(c.Center.X + c.Radius, c.Center.Y - c.Radius, 0));//start
            line[1] = WorldToScreen(new Point3D(c.Center.X - c.Radius, c.Center.Y + c.Radius, 0));//end
            renderContext.DrawLineLoop(line);
        }

        /// <summary>
        /// Outlines the square that bounds the circle as four separate two-point segments: bottom,
        /// top, right and left side, in that order.
        /// </summary>
        private void DrawRect(Circle c)
        {
            Point3D[] line = new Point3D[2];
            line[0] = WorldToScreen(new Point3D(c.Center.X - c.Radius, c.Center.Y - c.Radius, 0));
            line[1] = WorldToScreen(new Point3D(c.Center.X + c.Radius, c.Center.Y - c.Radius, 0));
            renderContext.DrawLineLoop(line);

            line[0] = WorldToScreen(new Point3D(c.Center.X + c.Radius, c.Center.Y + c.Radius, 0));
            line[1] = WorldToScreen(new Point3D(c.Center.X - c.Radius, c.Center.Y + c.Radius, 0));//end
            renderContext.DrawLineLoop(line);

            line[0] = WorldToScreen(new Point3D(c.Center.X + c.Radius, c.Center.Y - c.Radius, 0));
            line[1] = WorldToScreen(new Point3D(c.Center.X + c.Radius, c.Center.Y + c.Radius, 0));
            renderContext.DrawLineLoop(line);

            line[0] = WorldToScreen(new Point3D(c.Center.X - c.Radius, c.Center.Y - c.Radius, 0));
            line[1] = WorldToScreen(new Point3D(c.Center.X - c.Radius, c.Center.Y + c.Radius, 0));//end
            renderContext.DrawLineLoop(line);

        }
        /// <summary>
        /// Unlike the other helpers, the corners are used without WorldToScreen, so p1 and p2 must
        /// already be in the coordinate space renderContext draws in. Z is forced to 0.
        /// </summary>
        private void DrawRect(Point3D p1, Point3D p2, bool stripple)
        {
            // Stipple is enabled only for this rectangle and switched off again below, so later
            // lines are drawn solid.
            if (stripple)
            {
                OpenGL.gl.Enable(OpenGL.gl.LINE_STIPPLE);
                OpenGL.gl.LineStipple(1, 0xF0F0);
            }
            // The fifth point repeats the first so the outline closes. For example, p1=(0,0) and
            // p2=(4,2) give (0,0),(4,0),(4,2),(0,2),(0,0).
            Point3D[] line = new Point3D[5];
            line[0] = new Point3D(p1.X, p1.Y, 0);
            line[1] = new Point3D(p2.X, p1.Y, 0);
            line[2] = new Point3D(p2.X, p2.Y, 0);
            line[3] = new Point3D(p1.X, p2.Y, 0);
            line[4] = new Point3D(p1.X, p1.Y, 0);
            renderContext.DrawLineLoop(line);

            if (stripple)
            {
                OpenGL.gl.Disable(OpenGL.gl.LINE_STIPPLE);
            }
        }
        /// <summary>
        /// Draws a cross centred on a world point whose arms follow the on-screen directions of the
        /// world X and Y axes, but whose length is fixed in screen units (crossSize on each side of
        /// the centre), whatever the zoom.
        /// </summary>
        private void DrawPositionMark(Point3D current, double crossSize = 20)
        {
            Point3D textPos = WorldToScreen(current);
            // Projecting a point one unit to the left gives the screen direction of the world X
            // axis. Normalising this direction makes the arm length independent of the zoom.
            Point2D p1 = WorldToScreen(current.X - 1, current.Y, 0);
            Vector2D x = Vector2D.Subtract(p1, textPos);
            x.Normalize();

            p1 = textPos + (x * crossSize);
            Point2D p2 = textPos - (x * crossSize);

            renderContext.DrawLine(p1, p2);


            // The same step for world Y, using a point one unit below, so the second arm stays
            // square to the model even when the view is rotated.
            Point2D p3 = WorldToScreen(current.X, current.Y - 1, 0);
            Vector2D y = Vector2D.Subtract(p3, textPos);
            y.Normalize();

            p3 = textPos + (y * crossSize);
            Point2D p4 = textPos - (y * crossSize);

            renderContext.DrawLine(p3, p4);

            // The line size is reset to 1 after drawing.
            renderContext.SetLineSize(1, true, false);
        }
        /// <summary>
        /// Ghost preview for moving the selection, driven by how many points have been picked. With
        /// none, only a prompt is drawn. With one, a prompt is drawn and the selection is shown
        /// shifted from the first picked point to p2. With two or more, the shifted selection is
        /// drawn without a prompt.
        /// </summary>
        private void moveSelected(Point3D p2)
        {
            OpenGL.gl.LineWidth(2f);
            // Returning here matters: with no reference point yet, PointsDown3D[0] below would
            // have nothing to read.
            if (PointsDownRaw3D.Count == 0)
            {
                // Colour logic operations are switched off before the prompt text is drawn.
                OpenGL.gl.Disable(OpenGL.gl.COLOR_LOGIC_OP);
                DrawText(mouseCurrent2D.X, Height - mouseCurrent2D.Y + 10, "Select reference location point.", new Font("Segoe UI", 8.25f), TextColor, ContentAlignment.BottomLeft);
                return;
            }
            // There is no return on this branch, so the prompt and the ghost are both drawn.
            if (PointsDownRaw3D.Count == 1)
            {
                OpenGL.gl.Disable(OpenGL.gl.COLOR_LOGIC_OP);
                DrawText(mouseCurrent2D.X, Height - mouseCurrent2D.Y + 10, "Select final location point.", new Font("Segoe UI", 8.25f), TextColor, ContentAlignment.BottomLeft);
            }
            OpenGL.gl.Color3f(1f, 0.5f, 0.5f);
            // The translation vector runs from the first picked point to the current point. For
            // example, a pick at (10,5,0) with p2 at (15,5,0) shifts every ghost by (5,0,0).
            Vector3D tv = new Vector3D(PointsDown3D[0], p2);

            foreach (Circle c in SelectedEntitiesAsCircles)
            {
                // Each circle is cloned before it is translated, so the preview never moves the
                // real entities.
                Entity ec = (Entity)c.Clone();
                ec.Translate(tv);

                DrawCurveOrBlockRef(ec);
            }
        }
        /// <summary>
        /// Previews which grid positions would be filled inside a polygon drawn on screen. The
        /// vertices are mapped to the XY plane and their bounding box is taken. Candidate circles
        /// for that box are generated from the grid settings, and only those that fall inside or
        /// touch the polygon are drawn and collected in MarkedEntities. The candidates are new
        /// circles rather than existing model entities.
        /// </summary>
        private void drawGhostPolyLineGridTubes(Point3D[] poly2D, shapeType shapeType = shapeType.Circle, bool markExistingOnly = false)
        {
            MarkedEntities = new EntityList();
            int rowsOut;
            int colsOut;

            double minX = double.MaxValue, minY = double.MaxValue;
            double maxX = double.MinValue, maxY = double.MinValue;
            List<Point3D> ppoly2D = new List<Point3D>();
            foreach (Point3D p in poly2D)
            {
                Point3D p3;

                // The screen Y is flipped with Height before ScreenToPlane, moving between the
                // bottom-up and top-down screen conventions.
                ScreenToPlane(new System.Drawing.Point((int)p.X, Height - (int)p.Y), Plane.XY, out p3);
                minX = Math.Min(minX, p3.X);
                minY = Math.Min(minY, p3.Y);
                maxX = Math.Max(maxX, p3.X);
                maxY = Math.Max(maxY, p3.Y);

                ppoly2D.Add(p3);
            }
            Point3D pMin = new Point3D(minX, minY);
            Point3D pMax = new Point3D(maxX, maxY);

            // The box corners are passed max first, then min. The grid call returns every
            // candidate circle in that area with radius GridTubeOD/2, and rowsOut and colsOut are
            // not read afterwards.
            EntityList foundEntities = new ModelRender().AddAlongGridArea(pMax, pMin, GridTubeOD / 2, Grid, NumGridRows, NumGridCols, new Point3D(), out rowsOut, out colsOut, GridYSize, GridXSize, GridRowOffset);
           

            // Above 3000 candidates the caller's shape choice is overridden to points, so a large
            // polygon does not outline thousands of circles every frame.
            if (foundEntities.Count > 3000)
            {
                shapeType = TubeEditorViewport.shapeType.Point;
            }
            foreach (Circle c in foundEntities)
            {
                Point3D c3d = new Point3D(c.Center.X, c.Center.Y);
                // The test uses the tube radius, so a circle whose centre is just outside an edge
                // still counts when the tube touches that edge.
                if (IsPointInPolygon(ppoly2D, c3d, (GridTubeOD / 2)))
                {
                    if (shapeType == shapeType.Point)
                    {
                        DrawPoint(c);
                    }
                    else
                    {
                        Draw(c);
                    }

                    MarkedEntities.Add(c);
                }
            }
        }
        /// <summary>
        /// Combines two tests. An even-odd ray cast toggles the result each time an edge straddles
        /// the test point's Y with its crossing at or left of the point. A separate proximity test
        /// returns true at once when LineCircleIntercept reports that a circle of the given radius
        /// touches an edge. The proximity test covers only edges between consecutive list entries,
        /// i to i+1, not the closing edge from the last point back to the first. An empty polygon
        /// returns false.
        /// </summary>
        public static bool IsPointInPolygon(List<Point3D> polygon, Point3D testPoint, double radius)
        {
            bool result = false;
            int j = polygon.Count - 1;
            for (int i = 0; i < polygon.Count; i++)
            {
                // The edge from vertex j to vertex i is considered only when the test point's Y
                // lies between the Y values of its two ends, both ends included.
                if (polygon[i].Y <= testPoint.Y && polygon[j].Y >= testPoint.Y
                 || polygon[j].Y <= testPoint.Y && polygon[i].Y >= testPoint.Y)
                {
                    // Interpolates the X at which the edge reaches the test point's Y. For
                    // example, an edge from (0,0) to (4,4) at Y=2 crosses at X=2, so a point at
                    // X=3 toggles the result and a point at X=1 does not.
                    if (polygon[i].X + (testPoint.Y - polygon[i].Y) / (polygon[j].Y - polygon[i].Y) * (polygon[j].X - polygon[i].X) <= testPoint.X)
                    {
                        result = !result;
                    }
                }
                j = i;

                // The guard stops i+1 from running past the end of the list.
                if (i < polygon.Count - 1)
                {
                    if (ModelRender.LineCircleIntercept(radius, testPoint, polygon[i], polygon[i + 1]))
                    {
                        return true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 
        /// Mark all the tubes inside the selected box/polygon area so these can be copied
        /// This ia machanism to find all the components to be copied. It should only include inside tubes. 
        /// The selection area point should be convexed polygon.
        /// </summary>
        /// <param name="poly2D"></param>
        private void markTubesInsidePoly(Point3D[] poly2D, Point3D current, bool markoutside)
        {
            // Rebuilds MarkedEntities before converting the screen outline to XY-plane points and
            // handing them to the list overload.
            MarkedEntities = new EntityList();
            List<Point3D> polyRevised = new List<Point3D>();
            foreach (Point3D p in poly2D)
            {
                Point3D p3;
                // Same Y flip as in the grid preview: each screen vertex is mapped onto the XY
                // plane.
                ScreenToPlane(new System.Drawing.Point((int)p.X, Height - (int)p.Y), Plane.XY, out p3);
                polyRevised.Add(p3);
            }
            markTubesInsidePoly(polyRevised, current, markoutside);
        }
        /// <summary>
        /// 
        /// Mark all the tubes inside the selected box/polygon area so these can be copied
        /// This ia machanism to find all the components to be copied. It should only include inside tubes. 
        /// The selection area point should be convexed polygon.
        /// </summary>
        /// <param name="poly3D"></param>
        private void markTubesInsidePoly(List<Point3D> poly3D, Point3D current, bool markoutside)
        {
            // The marked set follows the outline as it is now, so tubes the cursor passed over
            // earlier drop out again.
            MarkedEntities = new EntityList();
            // evaluate tubes to see which tubes are being selected.
            shapeType shapeType = shapeType.Circle;
            // The threshold counts every entity in the model, not just tubes, when deciding
            // whether to draw points instead of outlines.
            if (Entities.Count > 3000)
            {
                shapeType = TubeEditorViewport.shapeType.Point;
            }
            List<Point3D> newPoly = new List<Point3D>();
            newPoly.AddRange(poly3D);
            // The current cursor position is appended as the last vertex, so the outline still
            // being drawn includes its rubber-band corner. The caller's list is left unchanged.
            newPoly.Add(current);

            foreach (Entity et in Entities)
            {
                if (et is Circle)
                {
                    Circle c = (Circle)et;
                    // In markoutside mode the selection is inverted: only tubes in the active
                    // section that are not inside or touching the outline are marked, and tubes in
                    // other sections are skipped.
                    if (markoutside)
                    {
                        // EntityData is read as a Shape and its SectionID is compared with the
                        // active section's ID. This branch is empty on purpose, so tubes from
                        // other sections are left alone.
                        if ((c.EntityData as Shape).SectionID != activeSection.ID)
                        { }
                        else if (!IsPointInPolygon(newPoly, c.Center, (GridTubeOD / 2)))
                        {
                            if (shapeType == shapeType.Point)
                            {
                                DrawPoint(c);
                            }
                            else
                            {
                                Draw(c);
                            }

                            MarkedEntities.Add(c);
                        }
                    }
                    else
                    {
                        // In normal mode every circle inside or touching the outline is marked,
                        // whatever its section.
                        if (IsPointInPolygon(newPoly, c.Center, (GridTubeOD / 2)))
                        {
                            if (shapeType == shapeType.Point)
                            {
                                DrawPoint(c);
                            }
                            else
                            {
                                Draw(c);
                            }

                            MarkedEntities.Add(c);
                        }
                    }
                }
                else if (et is BlockReference)
                {
                    // Block references are tested by their insertion point, using the same radius
                    // as circles.
                    BlockReference br = (BlockReference)et;
                    if (markoutside)
                    {
                        if ((br.EntityData as Shape).SectionID != activeSection.ID)
                        { }
                        else if (!IsPointInPolygon(newPoly, br.InsertionPoint, (GridTubeOD / 2)))
                        {
                            if (shapeType == shapeType.Point)
                            {
                                // For display, a block reference is stood in for by a circle at
                                // its insertion point with radius half of BoxSize.Max. The
                                // BlockReference itself, not this circle, is what gets marked.
                                DrawPoint(new Circle(br.InsertionPoint, br.BoxSize.Max / 2));
                            }
                            else
                            {
                                Draw(new Circle(br.InsertionPoint, br.BoxSize.Max / 2));
                            }

                            MarkedEntities.Add(br);
                        }
                    }
                    else
                    {
                        if (IsPointInPolygon(newPoly, br.InsertionPoint, (GridTubeOD / 2)))
                        {
                            if (shapeType == shapeType.Point)
                            {
                                DrawPoint(new Circle(br.InsertionPoint, br.BoxSize.Max / 2));
                            }
                            else
                            {
                                Draw(new Circle(br.InsertionPoint, br.BoxSize.Max / 2));
                            }

                            MarkedEntities.Add(br);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A block reference's centre is taken to be its insertion point.
        /// </summary>
        private Point3D brCenter(BlockReference br)
        {
            return br.InsertionPoint;
        }

        /// <summary>
        /// 
        /// Mark the tubes inside the area(if intersectLine=false, else mark all tubes that intersect the line) 
        /// so these can be copied
        /// This ia machanism to find all the components to be copied. It should only include inside tubes. 
        /// The selection area point should be convexed polygon.
        /// </summary>
        /// <param name="poly2D"></param>
        private void markTubesInsideRect(Point3D p1, Point3D p2, bool intersectLine)
        {
            // evaluate tubes to see which tubes are
           
            MarkedEntities = new EntityList();

            // Rectangle mode marks entities whose centre lies in the rectangle. Line mode marks
            // entities whose tube touches the segment from p1 to p2, then sorts them along the
            // drag direction.
            if (!intersectLine)
            {
                // The rectangle is normalised so p1 and p2 can be any opposite corners, then
                // widened by a quarter of the tube diameter on every side. For example, p1=(0,0),
                // p2=(10,5) and GridTubeOD=4 give X in (-1,11) and Y in (-1,6).
                double minX = Math.Min(p1.X, p2.X) - (GridTubeOD / 4);
                double maxX = Math.Max(p1.X, p2.X) + (GridTubeOD / 4);

                double minY = Math.Min(p1.Y, p2.Y) - (GridTubeOD / 4);
                double maxY = Math.Max(p1.Y, p2.Y) + (GridTubeOD / 4);

                foreach (Entity et in Entities)
                {
                    bool found = false;
                    if (et is Circle)
                    {
                        Circle c = (Circle)et;
                        // The comparisons are strict, so a centre lying exactly on the widened
                        // border is not marked. Rectangle mode always draws full circles, whatever
                        // the count, and does not sort.
                        if (c.Center.X > minX && c.Center.X < maxX)
                        {
                            if (c.Center.Y > minY && c.Center.Y < maxY)
                            {
                                found = true;
                            }
                        }
                        if (found)
                        {
                            Draw(c);
                            MarkedEntities.Add(c);
                        }
                    }
                    else if (et is BlockReference)
                    {
                        BlockReference br = (BlockReference)et;
                        if (br.InsertionPoint.X > minX && br.InsertionPoint.X < maxX)
                        {
                            if (br.InsertionPoint.Y > minY && br.InsertionPoint.Y < maxY)
                            {
                                found = true;
                            }
                        }
                        if (found)
                        {
                            Draw(new Circle(br.InsertionPoint, br.BoxSize.Max / 2));
                            MarkedEntities.Add(br);
                        }
                    }
                }
            }
            else
            {
                // Each tube is tested as a circle of radius GridTubeOD/2 against the segment
                // p1–p2. Block references use their insertion point.
                foreach (Entity et in Entities)
                {
                    if (et is Circle)
                    {
                        Circle c = (Circle)et;
                        if (ModelRender.LineCircleIntercept((GridTubeOD / 2), c.Center, p1, p2))
                        {
                            Draw(c);
                            MarkedEntities.Add(c);
                        }
                    }
                    else if (et is BlockReference)
                    {
                        BlockReference br = (BlockReference)et;
                        if (ModelRender.LineCircleIntercept((GridTubeOD / 2), br.InsertionPoint, p1, p2))
                        {
                            Draw(new Circle(br.InsertionPoint, br.BoxSize.Max / 2));
                            MarkedEntities.Add(br);
                        }
                    }
                }

                // The sort makes MarkedEntities follow the order in which the line was dragged,
                // for anything that later works through the list in order.
                GUI.SectionUtilities.CompareEntity euc = new GUI.SectionUtilities.CompareEntity();
               
                // A line whose X extent is under one tube diameter counts as vertical. Its tubes
                // are sorted by Y, ascending when dragged upward (p1 below p2) and descending
                // otherwise.
                if (Math.Abs(p1.X - p2.X) < GridTubeOD)
                {
                    if (p1.Y < p2.Y)
                    {
                        euc.SortOrder = GUI.SectionUtilities.CompareEntity.SortOrderEnum.Asc;
                        euc.SortBy = GUI.SectionUtilities.CompareEntity.SortByEnum.Y;
                        MarkedEntities.Sort(euc);
                    }
                    else
                    {
                        euc.SortOrder = GUI.SectionUtilities.CompareEntity.SortOrderEnum.Desc;
                        euc.SortBy = GUI.SectionUtilities.CompareEntity.SortByEnum.Y;
                        MarkedEntities.Sort(euc);
                    }
                }
                else
                {
                    // Dragged to the right. A Y extent under one diameter counts as horizontal and
                    // sorts by X ascending.
                    if (p1.X < p2.X)
                    {
                        if (Math.Abs(p1.Y - p2.Y) < GridTubeOD)
                        {
                            euc.SortOrder = GUI.SectionUtilities.CompareEntity.SortOrderEnum.Asc;
                            euc.SortBy = GUI.SectionUtilities.CompareEntity.SortByEnum.X;
                            MarkedEntities.Sort(euc);
                        }
                        else if (p1.Y > p2.Y)
                        {
                            // Dragged right and downward (p1.Y greater than p2.Y): sorted by X
                            // descending, then sorted again by Y descending, which sets the final
                            // key.
                            euc.SortOrder = GUI.SectionUtilities.CompareEntity.SortOrderEnum.Desc;
                            euc.SortBy = GUI.SectionUtilities.CompareEntity.SortByEnum.X;
                            MarkedEntities.Sort(euc);
                            euc.SortOrder = GUI.SectionUtilities.CompareEntity.SortOrderEnum.Desc;
                            euc.SortBy = GUI.SectionUtilities.CompareEntity.SortByEnum.Y;
                            MarkedEntities.Sort(euc);
                        }
                        else
                        {
                            // Dragged right and upward: sorted by X descending, then by Y
                            // ascending.
                            euc.SortOrder = GUI.SectionUtilities.CompareEntity.SortOrderEnum.Desc;
                            euc.SortBy = GUI.SectionUtilities.CompareEntity.SortByEnum.X;
                            MarkedEntities.Sort(euc);
                            euc.SortOrder = GUI.SectionUtilities.CompareEntity.SortOrderEnum.Asc;
                            euc.SortBy = GUI.SectionUtilities.CompareEntity.SortByEnum.Y;
                            MarkedEntities.Sort(euc);
                        }
                    }
                    else
                    {
                        // Dragged to the left. A near-horizontal line sorts by X descending.
                        if (Math.Abs(p1.Y - p2.Y) < GridTubeOD)
                        {
                            euc.SortOrder = GUI.SectionUtilities.CompareEntity.SortOrderEnum.Desc;
                            euc.SortBy = GUI.SectionUtilities.CompareEntity.SortByEnum.X;
                            MarkedEntities.Sort(euc);
                        }
                        else if (p1.Y > p2.Y)
                        {
                            // Dragged left and downward: sorted by X descending, then by Y
                            // descending.
                            euc.SortOrder = GUI.SectionUtilities.CompareEntity.SortOrderEnum.Desc;
                            euc.SortBy = GUI.SectionUtilities.CompareEntity.SortByEnum.X;
                            MarkedEntities.Sort(euc);
                            euc.SortOrder = GUI.SectionUtilities.CompareEntity.SortOrderEnum.Desc;
                            euc.SortBy = GUI.SectionUtilities.CompareEntity.SortByEnum.Y;
                            MarkedEntities.Sort(euc);
                        }
                        else
                        {
                            // Dragged left and upward: sorted by Y descending first, then by X
                            // descending, so X is the last key applied.
                            euc.SortOrder = GUI.SectionUtilities.CompareEntity.SortOrderEnum.Desc;
                            euc.SortBy = GUI.SectionUtilities.CompareEntity.SortByEnum.Y;
                            MarkedEntities.Sort(euc);
                            euc.SortOrder = GUI.SectionUtilities.CompareEntity.SortOrderEnum.Desc;
                            euc.SortBy = GUI.SectionUtilities.CompareEntity.SortByEnum.X;
                            MarkedEntities.Sort(euc);
                        }

                    }
                }


            }
        }
    }
}
