/*
 * Keeps a project's tube cross-section as a flat list of circular shapes in image units, with Y
 * stored negated from the world coordinates of the drawing, and turns that list into rows,
 * columns, sections and tube numbers. The Add methods generate shapes for rectangular, ring, line
 * and arc areas, or take them from Eyeshot circle entities, and append them to Shapes; several
 * then call CollectSections, which rebuilds Sections so that each SectionID equals the section's
 * position in that list. The Collect and grid methods group shapes by coordinate tolerance and
 * write the grouping back onto each shape as RowIndex, ColIndex or grid indices.
 * GetHorizontalRows, GetVerticalRows and properties such as Rows only regroup by those stored
 * indices, so a collect or align call has to come first. Organize, RowDirection and the order
 * setters fill the per-direction index pairs, and CategorizeShapes copies size and classification
 * from the project's tube layout onto each visible shape.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using RENREDOR.Classes.Objects.Static;
using RENREDOR.Plugins.TubePro;
using RENREDOR.Plugins.TubePro.Classes.Geometry3D;
using RENREDOR.TubePro.Classes;
using Color = System.Drawing.Color;

namespace TubeProUI
{
    using GUI;
    using GUI.Elements;

    /// <summary>
    /// Dispose only drops the project reference and each section's back-reference; Shapes and
    /// Sections keep their contents, and methods that reach _project afterwards throw or, inside
    /// their try blocks, return their fallback value.
    /// </summary>
    public class ShapeLayout : IDisposable
    {
        /// <summary>
        /// Threshold used to check if tubes are on the same row when using Horizontal Radius Tolerance
        /// </summary>
        public double radiusRadialToleranceFactor = 1.75;

        /// <summary>
        /// Multiplies the representative radius from GetAverageShapeRadius to give the Y tolerance
        /// for horizontal row grouping in AlignToGrid, AlignHorz and Horizontal renumbering;
        /// GridRows halves it and collectGridRows doubles it back. With radius 10 the tolerance is
        /// 7.5, so shapes whose Y lies within 7.5 of a row's seed Y share that row.
        /// </summary>
        public double radiusHorzToleranceFactor = 0.75;
        /// <summary>
        /// The matching X tolerance for grouping shapes into vertical columns through
        /// CollectVertRows and GridColumns; a representative radius of 10 also gives 7.5 here.
        /// </summary>
        public double radiusVertToleranceFactor = 0.75;

        /// <summary>
        /// For storage and iterating through project layouts
        /// </summary>
        public string Name = "";

        /// <summary>
        /// Classes
        /// </summary>
        private Project _project;

        /// <summary>
        /// Conventional grid (screen grid) X-size
        /// This is also known as grid radius
        /// </summary>
        public double gridXSize = 10;

        /// <summary>
        /// Conventional grid (screen grid) Y-size
        /// This is also known as grid radius
        /// </summary>
        public double gridYSize = 10;

        /// <summary>
        /// Outside diameter of project tubing
        /// </summary>
        public double OD = 0.5;

        public double gapDistFactor = 1.2;

        /// <summary>
        /// ClosestShapeVert and ClosestShapeHorz accept a shape only when its X or Y distance from
        /// the point is at most this many of that shape's radii; at 1 a shape of radius 10 must lie
        /// within 10.
        /// </summary>
        public double gridRadiusMagnetRange = 1;

        /// <summary>
        /// Master list of every tube shape. The Add methods append to it, alignment methods move
        /// its shapes in place, and the grouping code stores row, column and section numbers on the
        /// shapes themselves, so one Shape object is shared by every row or section list that holds
        /// it.
        /// </summary>
        public List<Shape> Shapes = new List<Shape>();

        /// <summary>
        /// Units
        /// </summary>
        public double TubePitch = 1;

        /// <summary>
        /// Set by AlignTubesFixed and AlignTubesGrid, and written into each shape's XMLData by
        /// AddTubeArea in pitch mode. The step helpers take 90, 1001 and 1002 on their own branches
        /// and treat any other value as an angle in degrees.
        /// </summary>
        public int TubePattern = 30;
        /// <summary>
        /// AddTubeArea sets VertPitch and HorzPitch from its distances after dividing by the
        /// conversion factor; VertPitch then becomes the row step that GetRowStep returns for
        /// patterns 1001 and 1002.
        /// </summary>
        public double VertPitch = 1;
        public double HorzPitch = 1;
        public double TubeRadius = 0.5;
        public double NormalX;
        public double NormalY;
        public double XOffset;
        public double YOffset;

        /// <summary>
        /// Rebuilt by CollectSections, which renumbers each section's ID to its list position.
        /// collectGridColumns, collectGridRows, RowDirection and ChangePitchAndPattern index this
        /// list with a shape's SectionID, so CollectSections must have run since shapes were added
        /// or renamed.
        /// </summary>
        public List<ShapeSection> Sections = new List<ShapeSection>();
        /// <summary>
        /// Hold the last values passed to RowDirection, RowOrder and ShapeOrder; the renumbering in
        /// Organize takes its direction and orders from the shapes themselves.
        /// </summary>
        public RowDirectionEnum CurrentRowDirection;
        public RowShapeOrderEnum CurrentRowOrder;
        public RowShapeOrderEnum CurrentTubeOrder;

        /// <summary>
        /// used to hold first selected tube to check against later for create planar area
        /// </summary>
        internal Shape FirstSelected;

        /// <summary>
        /// The project supplies ImageScale, the unit set, the grid-mode flag and the tube layout
        /// that the grid, creation and categorizing code read, so it must stay set until Dispose.
        /// </summary>
        public ShapeLayout(Project p)
        {
            _project = p;
        }

        /// <summary>
        /// First shape in list order flagged AlignedtoGrid, which AddMarkedEntitiesToShapes sets,
        /// or null when none is.
        /// </summary>
        public Shape FirstAligned
        {
            get
            {
                try
                {
                    foreach (var shape in Shapes)
                    {
                        if (shape.AlignedtoGrid)
                        {
                            return shape;
                        }
                    }

                    return null;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Clears Processed on every shape so a pass that marks shapes as handled can start over;
        /// errors are swallowed, leaving the earlier shapes cleared.
        /// </summary>
        public void ResetProcessedFlag()
        {
            try
            {
                foreach (var s in Shapes)
                {
                    s.Processed = false;
                }
            }
            catch
            {
            }
        }

        public Project Project
        {
            get { return _project; }
        }

        /// <summary>
        /// Does not regroup: GetHorizontalRows reads the RowIndex (or AssignedRowIndex) already
        /// stored on the shapes, so the result is only as current as the last CollectHorzRows, grid
        /// or renumbering call. A new list is built on each read.
        /// </summary>
        public List<ShapeRow> Rows
        {
            get { return GetHorizontalRows(Shapes); }
        }

        /// <summary>
        /// Groups by the stored ColIndex, which CollectVertRows and Vertical renumbering write;
        /// like Rows, it builds a new list on each read.
        /// </summary>
        public List<ShapeRow> Columns
        {
            get { return GetVerticalRows(Shapes); }
        }

        public int TubeCount
        {
            get { return Shapes.Count; }
        }

        /// <summary>
        /// Aligns X and Y coordinates to a discrete grid
        /// </summary>
        /// <param name="shapes"></param>
        public void AlignToGridCoords1(List<Shape> shapes)
        {
            // get hor tolerance
            var tol = GetAverageShapeRadius(shapes) * radiusHorzToleranceFactor;

            // collect horizontal rows
            var rows = CollectHorzRows(shapes, tol);

            // The vertical tolerance drives CollectVertRows only for its side effect of clearing
            // and refilling ColIndex on visible non-circular shapes; the column list it returns is
            // not kept.
            var tol2 = GetAverageShapeRadius(shapes) * radiusVertToleranceFactor;
            CollectVertRows(shapes, tol2);

            // get avg x and y diff between shapes
            var totXDiff = 0.0;
            var xCnt = 0;

            foreach (var row in rows)
            {
                // CollectHorzRows sorted each row by X, so consecutive pairs are neighbours and
                // each measured gap is the distance to the next tube.
                for (var i = 0; i < row.Shapes.Count - 1; i++)
                {
                    var testDist = Math.Abs(row.Shapes[i].X - row.Shapes[i + 1].X);
                    // Gaps of 20 tolerances or more are taken as breaks in the row and left out of
                    // the average; with tolerance 7.5 any gap of 150 or more is skipped.
                    if (testDist < tol * 20)
                    {
                        totXDiff += testDist;
                        xCnt++;
                    }
                }
            }

            // Half the mean neighbour gap: gaps 40 and 44 give 21. With no counted gaps the double
            // division 0/0 gives NaN, which the next line replaces by 1.
            var avgXDiff = totXDiff / xCnt / 2;
            if (xCnt == 0)
                avgXDiff = 1;

            totXDiff = 0;
            xCnt = 0;

            // get average y diff
            for (var i = 1; i < rows.Count; i++)
            {
                // Rows come sorted by ascending Y, and each row's Y is read from its first,
                // leftmost shape.
                var testDist = Math.Abs(rows[i].Shapes[0].Y - rows[i - 1].Shapes[0].Y);

                if (testDist < tol2 * 20)
                {
                    totXDiff += testDist;
                    xCnt++;
                }
            }

            // Mean gap between consecutive rows, not halved like the X value; with fewer than two
            // rows nothing is counted and it becomes 1.
            var avgYDiff = totXDiff / xCnt;
            if (xCnt == 0)
                avgYDiff = 1;

            // The snap steps are the mean spacings divided by their tolerances and halved: a half
            // gap of 21 over tolerance 7.5 gives a step of 1.4.
            var magX = avgXDiff / tol * .5;
            var magY = avgYDiff / tol2 * .5;

            // make all offset by 1/2 tol
            foreach (var row in rows)
            {
                foreach (var shp in row.Shapes)
                {
                    // Adding half a step, truncating the quotient with (int) and subtracting half
                    // a step snaps onto multiples of the step shifted by half; (int) truncates
                    // toward zero, so negative coordinates go the other way. Math.Round then makes
                    // the result whole. With step 4, X 11 gives (13 / 4 = 3.25, truncated to 3) ×
                    // 4 − 2 = 10.
                    shp.X = Math.Round((int)((shp.X + magX / 2) / magX) * magX - magX / 2);
                    shp.Y = Math.Round((int)((shp.Y + magY / 2) / magY) * magY - magY / 2);
                }
            }


            // Reference tube for the second pass is the first shape of the top row. An empty or
            // fully hidden list leaves rows empty and this indexing throws.
            var ls = rows[0].Shapes[0];

            foreach (var row1 in rows)
            {
                foreach (var shp in row1.Shapes)
                {
                    // Whole steps from the reference tube, rounded to the nearest step in each
                    // axis.
                    var adjustX = (int)Math.Round((shp.X - ls.X) / magX);
                    var adjustY = (int)Math.Round((shp.Y - ls.Y) / magY);

                    // Odd X counts move up to the next even number, so tubes land only on every
                    // second X step from the reference: 3 becomes 4, and −3 becomes −2 because −3
                    // % 2 is −1 in C#.
                    if (adjustX % 2 != 0)
                        adjustX += 1;


                    // Positions are rebuilt from the reference, so the reference tube itself stays
                    // where the first pass put it.
                    shp.X = ls.X + adjustX * magX;
                    shp.Y = ls.Y + adjustY * magY;
                }
            }
        }

        /// <summary>
        /// The horizontal tolerance is halved here and collectGridRows compares against twice its
        /// argument, so the effective Y window is the full radius times radiusHorzToleranceFactor.
        /// </summary>
        public List<ShapeRow> GridRows(List<Shape> shapes)
        {
            var tol = GetAverageShapeRadius(shapes) * radiusHorzToleranceFactor / 2;
            return collectGridRows(shapes, tol);
        }

        /// <summary>
        /// Unlike GridRows, the full vertical tolerance is passed and collectGridColumns uses it as
        /// it is.
        /// </summary>
        public List<ShapeRow> GridColumns(List<Shape> shapes)
        {
            var tol = GetAverageShapeRadius(shapes) * radiusVertToleranceFactor;
            return collectGridColumns(shapes, tol);
        }

        /// <summary>
        /// Aligns mouse coordinates to a discrete grid
        /// </summary>
        /// <param name="shapes"></param>
        public void AlignToGrid(List<Shape> shapes)
        {
            // get hor tolerance
            var tol = GetAverageShapeRadius(shapes) * radiusHorzToleranceFactor;

            // collect horizontal rows
            var rows = CollectHorzRows(shapes, tol);

            // get ver tolerance
            tol = GetAverageShapeRadius(shapes) * radiusVertToleranceFactor;
            // Collecting both directions first refreshes RowIndex and ColIndex; the loops below
            // turn list positions into grid indices.
            var cols = CollectVertRows(shapes, tol);
            // y counts rows from 1 in ascending Y, and x counts tubes from 1 in ascending X within
            // each row.
            var y = 1;
            foreach (var row in rows)
            {
                var x = 1;
                foreach (var shp in row.Shapes)
                {
                    // ByDirection and Circular shapes keep their own grid and tube indices, but x
                    // still advances past them, so the next tube's number counts their place.
                    // Circular shapes do not reach these lists, since both collect methods skip
                    // them.
                    if (shp.RowDirection != RowDirectionEnum.ByDirection &&
                        shp.RowDirection != RowDirectionEnum.Circular)
                    {
                        shp.RowTubeIndex = x;
                        // GridYIndex is the row's ordinal, later read by GetDirectionalRows and
                        // ChangePitchAndPattern.
                        shp.GridYIndex = y;
                    }

                    x++;
                }

                y++;
            }

            // In this pass y counts columns from the left and x counts tubes downward within a
            // column, so GridXIndex becomes the column ordinal and ColTubeIndex the position in
            // that column.
            y = 1;
            foreach (var col in cols)
            {
                var x = 1;
                foreach (var shp in col.Shapes)
                {
                    if (shp.RowDirection != RowDirectionEnum.ByDirection &&
                        shp.RowDirection != RowDirectionEnum.Circular)
                    {
                        shp.ColTubeIndex = x;
                        shp.GridXIndex = y;
                    }

                    x++;
                }

                y++;
            }
        }

        /// <summary>
        /// Rows of the named section built from the indices already stored on its shapes; nothing
        /// is regrouped.
        /// </summary>
        public List<ShapeRow> SectionRows(string sectionName)
        {
            return GetHorizontalRows(GetShapesInSection(sectionName));
        }

        /// <summary>
        /// Selected shapes from every section, grouped by their stored row numbers.
        /// </summary>
        public List<ShapeRow> SelectedTubesInRows()
        {
            return GetHorizontalRows(GetSelectedShapes(Shapes));
        }

        /// <summary>
        /// U-tube hair pin creation uses the space between adjacent tubes in the same row, this method gets that space
        /// </summary>
        /// <param name="shapes"></param>
        /// <returns></returns>
        public double GetColStep(List<Shape> shapes)
        {
            try
            {
                // A tight quarter-radius tolerance lets only closely aligned shapes share a row.
                // CollectHorzRows rewrites RowIndex on the passed shapes, so calling this
                // renumbers them.
                var avgRad = GetAverageShapeRadius(shapes);
                var rows = CollectHorzRows(shapes, avgRad / 4);
                // The first row, in ascending Y, holding at least two shapes supplies the step as
                // the X gap between its two leftmost shapes.
                foreach (var row in rows)
                {
                    if (row.Shapes.Count > 1)
                        return row.Shapes[1].X - row.Shapes[0].X;
                }

                // Fallback when no row has two shapes is three radii, so a radius of 10 gives 30;
                // any exception gives 0.
                return avgRad * 3;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Retrieve space between rows, used for grids
        /// </summary>
        /// <param name="shapes"></param>
        /// <returns></returns>
        public double GetRowStep(List<Shape> shapes)
        {
            try
            {
                // Same quarter-radius grouping as GetColStep, with the same side effect of
                // rewriting RowIndex on the passed shapes.
                var avgRad = GetAverageShapeRadius(shapes);
                var rows = CollectHorzRows(shapes, avgRad / 4);
                if (rows.Count > 1)
                {
                    // Y distance between the first shapes of the two top rows; with one row the
                    // three-radii fallback below is used.
                    return Math.Abs(rows[0].Shapes[0].Y - rows[1].Shapes[0].Y);
                }

                return avgRad * 3;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Retrieves list of shapes in a section
        /// </summary>
        /// <param name="sectionName"></param>
        public List<Shape> GetShapesInSectionVH(string sectionName)
        {
            // Section names match exactly and case-sensitively here, while Section() compares them
            // in upper case.
            var sectionShapes = new List<Shape>();
            foreach (var s in Shapes)
            {
                if (s.SectionName == sectionName)
                {
                    // Only Vertical and Horizontal shapes are kept, leaving out Grid, Circular,
                    // Assigned and the other numbering schemes.
                    if (s.RowDirection == RowDirectionEnum.Vertical || s.RowDirection == RowDirectionEnum.Horizontal)
                        sectionShapes.Add(s);
                }
            }

            return sectionShapes;
        }

        /// <summary>
        /// Retrieves list of shapes in a section
        /// </summary>
        /// <param name="sectionName"></param>
        public List<Shape> GetShapesInSection(string sectionName)
        {
            // Hidden shapes are included, and the order of Shapes is kept.
            var sectionShapes = new List<Shape>();
            foreach (var s in Shapes)
            {
                if (s.SectionName == sectionName)
                {
                    sectionShapes.Add(s);
                }
            }

            return sectionShapes;
        }

        /// <summary>
        /// Retrieves list of shapes in a section
        /// </summary>
        /// <param name="sectionName"></param>
        public List<Shape> GetNonGridAlignedShapesInSection(string sectionName)
        {
            var sectionShapes = new List<Shape>();
            foreach (var s in Shapes)
            {
                // Shapes flagged AlignedtoGrid, as AddMarkedEntitiesToShapes creates them, are
                // left out.
                if (s.SectionName == sectionName && !s.AlignedtoGrid)
                {
                    sectionShapes.Add(s);
                }
            }

            return sectionShapes;
        }

        /// <summary>
        /// Aligns shapes in the list to align in horizontal rows using default tolerance (based on shapes)
        /// Returns list of horizontal rows
        /// </summary>
        /// <param name="shapes"></param>
        /// <returns></returns>
        public List<ShapeRow> CollectHorzRows(List<Shape> shapes)
        {
            // Default tolerance is half the representative radius, so radius 10 groups shapes
            // whose Y lies within 5 of a row seed.
            var tol = GetAverageShapeRadius(shapes) / 2;
            return CollectHorzRows(shapes, tol);
        }

        /// <summary>
        /// Aligns shapes in the list to align in horizontal rows using custom tolerance
        /// Returns list of horizontal rows
        /// </summary>
        public List<ShapeRow> CollectHorzRows(List<Shape> shapes, double tolerance)
        {
            // ys collects one seed Y per row: a shape adds its Y only when no earlier seed lies
            // within tolerance, so seeds are more than one tolerance apart and which shapes seed
            // rows depends on list order.
            var ys = new List<double>();
            var rows = new List<ShapeRow>();
            foreach (var s in shapes)
            {
                // Hidden and Circular shapes take no part in seeding or assignment.
                if (s.Visible && s.RowDirection != RowDirectionEnum.Circular)
                {
                    var add = true;
                    foreach (var s2 in ys)
                    {
                        if (Math.Abs(s.Y - s2) <= tolerance)
                            add = false;
                    }

                    if (add)
                    {
                        if (!ys.Contains(s.Y))
                            ys.Add(s.Y);
                    }
                }
            }

            // Seeds are sorted ascending, so row 1 has the smallest Y, which TopMostShape treats
            // as the top.
            ys.Sort();
            var rowIndex = 1;
            // Shapes in each finished row are sorted by ascending X.
            var cc = new SectionUtilities.CompareShape();
            cc.SortOrder = SectionUtilities.CompareShape.SortOrderEnum.Asc;
            cc.SortBy = SectionUtilities.CompareShape.SortByEnum.X;

            // prevY holds the seed of the row filled just before the current one.
            double prevY = 0;
            // RowIndex must be cleared before assignment. The "already assigned" test below reads
            // a nonzero RowIndex, and a stale value from an earlier call would index into rows
            // that do not exist. Circular shapes keep theirs: it is their ring number.
            foreach (var s in shapes)
                if (s.RowDirection != RowDirectionEnum.Circular)
                    s.RowIndex = 0;
            // A shape within tolerance of two seeds is first put in the smaller-Y seed's row.
            // Since seeds are more than one tolerance apart, no shape is within reach of three, so
            // prevY is the seed of the row that shape already sits in.
            foreach (var y in ys)
            {
                var rowAssigned = false;
                // A row is added for every seed; the shape that supplied the seed has a Y
                // difference of 0 and joins it, so no row stays empty and a shape's RowIndex − 1
                // is its row's position in rows.
                var ro = new ShapeRow();
                rows.Add(ro);
                foreach (var s in shapes)
                {
                    if (s.Visible && s.RowDirection != RowDirectionEnum.Circular)
                    {
                        var yDif = Math.Abs(s.Y - y);
                        if (yDif <= tolerance)
                        {
                            var assignS = true;
                            if (s.RowIndex != 0)
                            {
                                // A shape already placed moves only when this seed is no farther
                                // away than the previous one. Tolerance 3, seeds 10 and 14: a
                                // shape at 12.5 (2.5 against 1.5) moves to the second row, while
                                // one at 11.5 (1.5 against 2.5) stays.
                                if (Math.Abs(s.Y - prevY) < yDif)
                                    assignS = false;
                            }

                            if (assignS)
                            {
                                if (s.RowIndex != 0)
                                {
                                    // The shape leaves its earlier row before joining this one, so
                                    // each shape ends in at most one row.
                                    if (rows[s.RowIndex - 1].Shapes.Contains(s))
                                        rows[s.RowIndex - 1].Shapes.Remove(s);
                                }

                                ro.Shapes.Add(s);

                                // rowIndex advances only when a row receives shapes, keeping the
                                // 1-based number in step with the row's position in rows.
                                s.RowIndex = rowIndex;
                                rowAssigned = true;
                            }
                        }
                    }
                }

                if (rowAssigned)
                {
                    //make sure row is sorted
                    ro.Shapes.Sort(cc);
                    rowIndex++;
                    prevY = y;
                }
            }

            return rows;
        }

        /// <summary>
        /// Collects shapes along a vertical baseline
        /// </summary>
        /// <param name="shapes"></param>
        /// <param name="tolerance"></param>
        /// <returns></returns>
        List<ShapeRow> collectGridColumns(List<Shape> shapes, double tolerance)
        {
            var xs = new List<double>();
            var cols = new List<ShapeRow>();

            // Column baselines span the leftmost to the rightmost visible Grid shape; these
            // searches start from shapes[0], so an empty list throws.
            var mostleft = LeftMostShape(shapes, RowDirectionEnum.Grid);
            var mostright = RightMostShape(shapes, RowDirectionEnum.Grid);

            // conversion becomes 1/25.4 for SI layouts, turning millimetre pitches into inches at
            // 25.4 mm per inch; conversion2 stays 1.
            var conversion = 1.0;
            var conversion2 = conversion;
            if (_project.Layout.UnitSet == TubeLayout.UnitSetEnum.SI)
            {
                conversion = (1 / 25.4);
            }

            // Default spacing is the section's stored grid X size, found through the first shape's
            // SectionID.
            var dist = Sections[shapes[0].SectionID].OriginalGridXSize;

            // In grid mode the spacing is recomputed from the layout section's pitch and pattern,
            // in image units through ImageScale, and the unscaled value is written back to that
            // section's GridXSpacing.
            if (_project.GridModeAllowed)
            {
                var shapeSec = _project.Layout.Section(shapes[0].SectionName);
                if (shapeSec != null)
                {
                    // Pattern 90 uses the full pitch, so pitch 1 with ImageScale 0.01 gives
                    // columns 100 apart; 1001 uses half the pitch.
                    if (shapeSec.TubePattern == 90)
                        dist = shapeSec.TubePitch * conversion2 / _project.ImageScale;
                    else if (shapeSec.TubePattern == 1001)
                        dist = shapeSec.TubePitch / 2 * conversion2 / _project.ImageScale;
                    else if (shapeSec.TubePattern == 1002)
                    {
                        dist = shapeSec.TubePitch * conversion2 / _project.ImageScale;
                    }
                    else
                    {
                        // Other patterns use the pitch's horizontal component: at 60 degrees cos
                        // is 0.5, so pitch 1 at scale 0.01 spaces column baselines 50 apart.
                        dist = Math.Cos(shapeSec.TubePattern * Math.PI / 180) * shapeSec.TubePitch * conversion2 /
                               _project.ImageScale;
                    }


                    // An SI pitch of 25.4 ends at the same spacing as an imperial pitch of 1.
                    dist *= conversion; //allow for SI unit usage

                    shapeSec.GridXSpacing = dist * _project.ImageScale;
                }
            }

            // Going half a step past the rightmost shape keeps its baseline inside the loop
            // despite rounding in the accumulated min.
            var max = mostright.X + dist / 2;

            var min = mostleft.X;

            // Baselines every dist from the leftmost X: a span of 200 with dist 50 gives baselines
            // at 0, 50, 100, 150 and 200 relative to it.
            while (min < max)
            {
                xs.Add(min);
                min += dist;
            }

            // Every column gets the top Grid shape's Y as its Y.
            var topY = TopMostShape(shapes, RowDirectionEnum.Grid).Y;

            xs.Sort();
            var rowIndex = 1;
            var cc = new SectionUtilities.CompareShape();
            cc.SortOrder = SectionUtilities.CompareShape.SortOrderEnum.Asc;
            cc.SortBy = SectionUtilities.CompareShape.SortByEnum.X;

            double prevX = 0;
            foreach (var x in xs)
            {
                var colAssigned = false;
                var co = new ShapeRow();
                cols.Add(co);
                co.X = x;
                co.Y = topY;
                foreach (var s in shapes)
                {
                    // Only Grid shapes are placed, and visibility is not checked here.
                    if (s.RowDirection == RowDirectionEnum.Grid)
                    {
                        var xDif = Math.Abs(s.X - x);
                        if (xDif <= tolerance)
                        {
                            var assignS = true;
                            // RowIndex holds the column number in this method, replacing any
                            // horizontal row number; a shape already numbered moves to this
                            // baseline only when it is no farther from it than from the previous
                            // baseline.
                            if (s.RowIndex != 0)
                            {
                                if (Math.Abs(s.X - prevX) < xDif)
                                    assignS = false;
                            }

                            if (assignS)
                            {
                                co.Shapes.Add(s);
                                s.RowIndex = rowIndex;
                                colAssigned = true;
                            }
                        }
                    }
                }

                // A filled column snaps its X to the first member's X before the Y sort; an empty
                // column keeps its baseline X.
                if (colAssigned)
                {
                    co.X = co.Shapes[0].X;
                    //make sure row is sorted
                    co.Shapes.Sort(cc);
                }
                // The number advances for every baseline, empty ones included, so a column's
                // number is its position in cols.
                rowIndex++;
                prevX = x;
            }

            return cols;
        }

        /// <summary>
        /// Collects shapes along a horizontal baseline
        /// </summary>
        /// <param name="shapes"></param>
        /// <param name="tolerance"></param>
        /// <returns></returns>
        List<ShapeRow> collectGridRows(List<Shape> shapes, double tolerance)
        {
            // Default spacing is the section's stored grid Y size, found through the first shape's
            // SectionID.
            var dist = Sections[shapes[0].SectionID].OriginalGridYSize;

            var conversion = 1.0;
            var conversion2 = conversion;
            if (_project.Layout.UnitSet == TubeLayout.UnitSetEnum.SI)
            {
                conversion = (1 / 25.4);
            }

            if (_project.GridModeAllowed)
            {
                var shapeSec = _project.Layout.Section(shapes[0].SectionName);
                if (shapeSec != null)
                {
                    // Row spacing per pattern: 90 uses the pitch, 1001 half of TubePitchLong, 1002
                    // TubePitchLong, and any other the vertical component sin(angle) × pitch, so
                    // 60 degrees with pitch 1 at scale 0.01 gives 86.6.
                    if (shapeSec.TubePattern == 90)
                        dist = shapeSec.TubePitch * conversion2 / _project.ImageScale;
                    else if (shapeSec.TubePattern == 1001)
                        dist = shapeSec.TubePitchLong / 2 * conversion2 / _project.ImageScale;
                    else if (shapeSec.TubePattern == 1002)
                    {
                        dist = shapeSec.TubePitchLong * conversion2 / _project.ImageScale;
                    }
                    else
                    {
                        dist = Math.Sin(shapeSec.TubePattern * Math.PI / 180) * shapeSec.TubePitch * conversion2 /
                               _project.ImageScale;
                    }

                    // Same millimetre-to-inch step as for columns; the unscaled spacing is written
                    // to the layout section's GridYSpacing.
                    dist *= conversion; //allow for SI unit usage

                    shapeSec.GridYSpacing = dist * _project.ImageScale;
                }
            }

            var ys = new List<double>();
            var rows = new List<ShapeRow>();
            var mostTop = TopMostShape(shapes, RowDirectionEnum.Grid);
            var mostbottom = BottomMostShape(shapes, RowDirectionEnum.Grid);

            var max = mostbottom.Y;

            var min = mostTop.Y;

            // Number of row steps between the top and bottom Grid shapes. Math.Round rounds halves
            // to even, so a span of 250 with step 100 gives 2 and baselines at 0, 100 and 200
            // below the top.
            var numRows = (int)Math.Round((max - min) / dist, 0);

            // The inclusive bound gives numRows + 1 baselines.
            for (var i = 0; i <= numRows; i++)
            {
                ys.Add(mostTop.Y + dist * i);
            }

            // Every row gets the leftmost Grid shape's X as its X.
            var leftX = LeftMostShape(shapes, RowDirectionEnum.Grid).X;

            ys.Sort();
            var rowIndex = 1;
            var cc = new SectionUtilities.CompareShape();
            cc.SortOrder = SectionUtilities.CompareShape.SortOrderEnum.Asc;
            cc.SortBy = SectionUtilities.CompareShape.SortByEnum.X;

            double prevY = 0;
            foreach (var y in ys)
            {
                var rowAssigned = false;
                var ro = new ShapeRow();
                ro.Y = y;
                ro.X = leftX;
                rows.Add(ro);
                foreach (var s in shapes)
                {
                    if (s.RowDirection == RowDirectionEnum.Grid)
                    {
                        var yDif = Math.Abs(s.Y - y);
                        // Twice the tolerance, pairing with the halving in GridRows.
                        if (yDif <= tolerance * 2)
                        {
                            var assignS = true;
                            if (s.RowIndex != 0)
                            {
                                // RowIndex is overwritten with the baseline number; a shape
                                // already numbered moves only when it is no farther from this
                                // baseline than from the previous one.
                                if (Math.Abs(s.Y - prevY) < yDif)
                                    assignS = false;
                            }

                            if (assignS)
                            {
                                ro.Shapes.Add(s);
                                s.RowIndex = rowIndex;
                                rowAssigned = true;
                            }
                        }
                    }
                }

                if (rowAssigned)
                {
                    // A filled row takes its first member's Y; empty rows stay in the list at
                    // their baseline Y.
                    ro.Y = ro.Shapes[0].Y;
                    //make sure row is sorted
                    ro.Shapes.Sort(cc);
                }

                // Advancing for empty baselines too keeps the row number equal to the position in
                // rows.
                rowIndex++;
                prevY = y;
            }

            return rows;
        }

        /// <summary>
        /// Case-insensitive name match where the first match wins; a null name throws inside the
        /// try and gives null.
        /// </summary>
        public ShapeSection Section(string name)
        {
            try
            {
                foreach (var sec in Sections)
                {
                    if (sec.Name.ToUpper() == name.ToUpper())
                        return sec;
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Shapes are matched case-sensitively while the section is found case-insensitively. With
        /// no section of that name Section returns null and the assignment throws after the shapes
        /// have already been renamed.
        /// </summary>
        public void RenameShapeSection(string currentName, string newName)
        {
            foreach (var sh in Shapes)
            {
                if (sh.SectionName == currentName)
                {
                    sh.SectionName = newName;
                }
            }

            Section(currentName).Name = newName;
        }

        /// <summary>
        /// CollectSections afterwards adds a section for the new name if needed and drops any
        /// section left without shapes.
        /// </summary>
        public void RenameShapeSection(List<Shape> shapes, string newName)
        {
            foreach (var s in shapes)
            {
                s.SectionName = newName;
            }

            CollectSections();
        }

        /// <summary>
        /// The getter falls back from the selected shape's section to the layout's active section,
        /// looked up here by name. The setter stores only that section's grid sizes in gridXSize
        /// and gridYSize, and a null value throws.
        /// </summary>
        public ShapeSection ActiveSection
        {
            get
            {
                var shapeSec = GetSelectedSection();
                if (shapeSec == null)
                    shapeSec = Section(_project.Layout.ActiveSection.Name);
                return shapeSec;
            }
            set
            {
                gridXSize = value.OriginalGridXSize;
                gridYSize = value.OriginalGridYSize;
            }
        }

        /// <summary>
        /// Collects sections from shape list
        /// </summary>
        public void CollectSections()
        {
            // Names already present, so each new name creates only one section.
            var nms = new List<string>();
            foreach (var sec in Sections)
            {
                nms.Add(sec.Name);
            }

            foreach (var s in Shapes)
            {
                // New sections appear in the order their names are first met in Shapes; the IDs
                // given here are provisional.
                if (!nms.Contains(s.SectionName))
                {
                    var shpSec = new ShapeSection(this);
                    shpSec.Name = s.SectionName;

                    shpSec.ID = Sections.Count;
                    Sections.Add(shpSec);
                    nms.Add(shpSec.Name);
                }
            }

            var remSeclist = new List<ShapeSection>();
            foreach (var sec in Sections)
            {
                // Each section's shape list and centre are rebuilt from scratch on every call.
                sec.Shapes = new List<Shape>();
                var x = 0.0;
                var y = 0.0;
                var cnt = 0;
                foreach (var sh in Shapes)
                {
                    if (sh.SectionName == sec.Name)
                    {
                        cnt++;
                        x += sh.X;
                        y += sh.Y;
                        sh.SectionID = sec.ID;
                        sec.Shapes.Add(sh);
                    }
                }

                // Empty sections are removed after the loop, since Sections cannot change while it
                // is being enumerated.
                if (sec.Shapes.Count == 0)
                {
                    remSeclist.Add(sec);
                }

                // The centre is the mean X and Y; an empty section gets NaN from 0/0 but is
                // removed below.
                sec.X = x / cnt;
                sec.Y = y / cnt;
            }

            foreach (var rs in remSeclist)
            {
                // Removal goes through the case-insensitive Section lookup.
                Sections.Remove(Section(rs.Name));
            }

            // IDs are renumbered 0, 1, 2 and so on in list order and written back to the shapes,
            // so Sections[s.SectionID] finds a shape's section.
            var cntIndex = 0;
            foreach (var sec in Sections)
            {
                sec.ID = cntIndex;
                cntIndex++;
                foreach (var sh in Shapes)
                {
                    if (sh.SectionName == sec.Name)
                        sh.SectionID = sec.ID;
                }
            }
        }

        /// <summary>
        /// Sets Radius of all shapes in the list to specific value
        /// </summary>
        /// <param name="shapes"></param>
        /// <param name="od"></param>
        public void SetShapeDiameter(List<Shape> shapes, double od)
        {
            try
            {
                // Diameter to image-unit radius: od 0.75 at ImageScale 0.005 gives 75, set on both
                // Radius and Radius2. Failures are swallowed, leaving shapes changed before the
                // failure as they are.
                var radius = od / 2;
                radius /= _project.ImageScale;
                foreach (var s in shapes)
                {
                    s.Radius = radius;
                    s.Radius2 = radius;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Aligns shapes in the list to align in vertical rows using custom tolerance
        /// Returns list of vertical rows
        /// </summary>
        /// <param name="shapes"></param>
        /// <param name="tolerance"></param>
        public List<ShapeRow> CollectVertRows(List<Shape> shapes, double tolerance)
        {
            // Mirrors CollectHorzRows with X in place of Y: seeds are X values more than one
            // tolerance apart, picked in list order, and hidden and Circular shapes take no part.
            var xs = new List<double>();
            var rows = new List<ShapeRow>();
            foreach (var s in shapes)
            {
                if (s.Visible && s.RowDirection != RowDirectionEnum.Circular)
                {
                    var add = true;
                    foreach (var s2 in xs)
                    {
                        if (Math.Abs(s.X - s2) <= tolerance)
                            add = false;
                    }

                    if (add)
                    {
                        if (!xs.Contains(s.X))
                            xs.Add(s.X);
                    }

                    // ColIndex is cleared for each visible non-circular shape during seeding, so
                    // the already-placed test below sees only this call's numbering; hidden shapes
                    // keep older values.
                    s.ColIndex = 0;
                }
            }

            xs.Sort();
            var rowIndex = 1;
            var cc = new SectionUtilities.CompareShape();
            cc.SortOrder = SectionUtilities.CompareShape.SortOrderEnum.Asc;
            // Shapes in each column are sorted by ascending Y.
            cc.SortBy = SectionUtilities.CompareShape.SortByEnum.Y;

            double prevX = 0;
            foreach (var x in xs)
            {
                var rowAssigned = false;
                var ro = new ShapeRow();
                foreach (var s in shapes)
                {
                    if (s.Visible && s.RowDirection != RowDirectionEnum.Circular)
                    {
                        var xDif = Math.Abs(s.X - x);
                        if (xDif <= tolerance)
                        {
                            var assignS = true;
                            // A shape already in a column moves only when this seed is no farther
                            // away than the previous seed, as in CollectHorzRows.
                            if (s.ColIndex != 0)
                            {
                                if (Math.Abs(s.X - prevX) < xDif)
                                    assignS = false;
                            }

                            if (assignS)
                            {
                                ro.Shapes.Add(s);
                                s.ColIndex = rowIndex;
                                rowAssigned = true;
                            }
                        }
                    }
                }

                // Columns are added only once they have a member, so ColIndex − 1 is the position
                // in the returned list.
                if (rowAssigned)
                {
                    rows.Add(ro);
                    ro.Shapes.Sort(cc);
                    rowIndex++;
                    prevX = x;
                }
            }

            return rows;
        }

        /// <summary>
        /// Collects the horizontal pitch for a set of tubes based on pitch and pattern
        /// </summary>
        /// <returns></returns>
        public double GetColStep(int TubePattern, double TubePitch)
        {
            // Pattern 90 spaces tubes of one row by the pitch itself.
            if (TubePattern == 90)
                return TubePitch;
            if (TubePattern == 1001 || TubePattern == 1002)
                return TubePitch;
            // An angle pattern spaces tubes of one row 2·cos(angle)·pitch apart: 30 degrees with
            // pitch 1 gives 1.732, 45 gives 1.414 and 60 gives 1.
            return 2 * Math.Cos(TubePattern * Math.PI / 180) * TubePitch;
        }

        /// <summary>
        /// Collects the vertical offset from baseline of alternate rows for a set of tubes based on pitch and pattern
        /// </summary>
        /// <returns></returns>
        public double GetRowOffset(int TubePattern, double TubePitch)
        {
            if (TubePattern == 90)
                return 0;
            // 1001 shifts alternate rows by half the pitch, while 1002 and 90 leave them
            // unshifted.
            if (TubePattern == 1001)
                return TubePitch / 2;
            if (TubePattern == 1002)
                return 0;
            // Half the column step, so 30 degrees with pitch 1 gives 0.866.
            return 2 * Math.Cos(TubePattern * Math.PI / 180) * TubePitch / 2;
        }

        /// <summary>
        /// Collects the vertical step size based on pitch and pattern
        /// </summary>
        /// <returns></returns>
        public double GetRowStep(int TubePattern, double TubePitch, double VertPitch)
        {
            if (TubePattern == 90)
                return TubePitch;
            // 1001 and 1002 take the separate vertical distance as their row step.
            if (TubePattern == 1001 || TubePattern == 1002)
                return VertPitch;
            // Vertical component of the pitch: 30 degrees with pitch 1 gives 0.5. With the 0.866
            // offset, the nearest tube of the next row in AddTubeArea's layout is then √(0.866² +
            // 0.5²) = 1 pitch away.
            return Math.Sin(TubePattern * Math.PI / 180) * TubePitch;
        }

        public void AlignTubes(List<Shape> shapes, double rowTol, double colTol)
        {
        }

        /// <summary>
        ///    align tubes to grid with specific count of rows/columns
        /// </summary>
        /// <param name="shapes"></param>
        /// <param name="tubeRadiusAsReference"></param>
        public void AlignTubesFixed(
            List<Shape> shapes,
            double tubeRadiusAsReference,
            double VertDist,
            double HorzDist,
            int Pattern,
            double Pitch,
            bool SpecifyByPitch)
        {
            // The unscaled pitch and pattern are kept in the fields before the distances are
            // scaled.
            TubePitch = Pitch;
            TubePattern = Pattern;

            // Ratio of the first shape's radius to the reference radius turns the distances into
            // image units: radius 40 with reference 0.5 multiplies them by 80.
            var multi = (shapes[0].Radius / tubeRadiusAsReference);
            VertDist *= multi;
            HorzDist *= multi;
            Pitch *= multi;

            // Rows by half the representative radius, rewriting RowIndex on the passed shapes; an
            // empty list makes the indexing below throw.
            var rows = CollectHorzRows(shapes, GetAverageShapeRadius(shapes) / 2.0);

            if (!SpecifyByPitch)
            {
                // Free-spacing mode stacks rows VertDist apart from the top row's Y; each row
                // keeps its first tube's X and spaces the rest HorzDist apart.
                var curStepY = rows[0].Shapes[0].Y; //first row
                // Iterates the rows collected from the passed list just above.
                foreach (var r in rows)
                {
                    double curStepX = r.Shapes[0].X; //first tube of row
                    foreach (var s in r.Shapes)
                    {
                        // The first tube keeps its X, since curStepX already holds it.
                        if (s != r.Shapes[0])
                            s.X = curStepX;
                        s.Y = curStepY;
                        curStepX += HorzDist;
                    }

                    curStepY += VertDist;
                }
            }
            else
            {
                // Pitch mode takes the pattern's column step, row step and offset, already scaled
                // to image units through Pitch.
                var curColStep = GetColStep(TubePattern, Pitch);
                var curRowStep = GetRowStep(TubePattern, Pitch, Pitch);
                var curRowOffset = GetRowOffset(TubePattern, Pitch);

                // The top row's first tube anchors X and Y for every row.
                var tmpFirstShape = rows[0].Shapes[0];

                var curStepY = tmpFirstShape.Y; //first row
                var nRows = 1;
                foreach (var r in rows)
                {
                    double curStepX = tmpFirstShape.X; //first tube of row
                    if (nRows > 1)
                    {
                        // Later rows start at the anchor plus a whole number of column steps for
                        // pattern 90, or of half steps for other patterns, nearest the row's
                        // leftmost tube. Step 1.732, anchor 0, leftmost 2.0: 2.0 / 0.866 = 2.31
                        // rounds to 2, giving 1.732.
                        var foundRowTubeX = r.Shapes[0].X;
                        if (Pattern == 90)
                            curStepX = tmpFirstShape.X + Math.Round((foundRowTubeX - tmpFirstShape.X) / curColStep) * curColStep;
                        else
                            curStepX = tmpFirstShape.X + Math.Round((foundRowTubeX - tmpFirstShape.X) / (curColStep / 2)) * (curColStep / 2);


                        // Even-numbered rows then move by the row offset less one column step; at
                        // 30 degrees that is 0.866 − 1.732 = −0.866, half a step left.
                        if (nRows % 2 == 0)
                        {
                            curStepX += curRowOffset - curColStep;
                        }
                    }

                    // Tubes are re-spaced one column step apart in their X order, so wider gaps
                    // within a row are closed up.
                    foreach (var s in r.Shapes)
                    {
                        s.Y = curStepY;
                        s.X = curStepX;
                        curStepX += curColStep;
                    }

                    curStepY += curRowStep;
                    nRows++;
                }
            }
        }

        /// <summary>
        /// Align tubes in the list as a set radius from center (U-tube areas or boiler areas)
        /// </summary>
        public void AlignTubesGrid(List<Shape> shapes, double tubeRadiusAsReference, double VertDist, double HorzDist,
            int Pattern, double Pitch, bool SpecifyByPitch)
        {
            TubePitch = Pitch;
            TubePattern = Pattern;

            // Same reference-radius scaling as AlignTubesFixed.
            var multi = (shapes[0].Radius / tubeRadiusAsReference);
            VertDist *= multi;
            HorzDist *= multi;
            Pitch *= multi;

            // Rows of the passed list only.
            var rows = CollectHorzRows(shapes, GetAverageShapeRadius(shapes) / 2.0);

            if (!SpecifyByPitch)
            {
                // Free-spacing mode counts rows from the top, and every second row passes half the
                // vertical spacing to SnapToGrid.
                var cnt = 1;
                foreach (var r in rows)
                {
                    foreach (var s in r.Shapes)
                    {
                        if (cnt % 2 == 0) //even rows are moved down and to the right a little
                        {
                            var tumpPosition = SectionUtilities.SnapToGrid(HorzDist, VertDist / 2,
                                new Point2D(s.X, s.Y));
                            s.X = tumpPosition.X;
                            s.Y = tumpPosition.Y;
                        }
                        else
                        {
                            var tumpPosition = SectionUtilities.SnapToGrid(HorzDist, VertDist,
                                new Point2D(s.X, s.Y));
                            s.X = tumpPosition.X;
                            s.Y = tumpPosition.Y;
                        }
                    }

                    cnt++;
                }
            }
            else
            {
                // Pitch mode snaps X to a quarter of the column step and Y to the row step in
                // every row: column step 1.732 gives an X unit of 0.433.
                var curColStep = GetColStep(TubePattern, Pitch);
                var curRowStep = GetRowStep(TubePattern, Pitch, Pitch);
                GetRowOffset(TubePattern, Pitch);

                var cnt = 1;
                foreach (var r in rows)
                {
                    foreach (var s in r.Shapes)
                    {
                        if (cnt % 2 == 0)
                        {
                            s.X = SectionUtilities.Snap(s.X, curColStep / 4);
                            s.Y = SectionUtilities.Snap(s.Y, curRowStep);
                        }
                        else
                        {
                            s.X = SectionUtilities.Snap(s.X, curColStep / 4);
                            s.Y = SectionUtilities.Snap(s.Y, curRowStep);
                        }
                    }

                    cnt++;
                }
            }
        }

        /// <summary>
        /// Retrieves list of shapes in a form of a shape list, given a symbol
        /// </summary>
        /// <param name="symbol"></param>
        public List<Shape> GetShapes(Symbol symbol)
        {
            var sectionShapes = new List<Shape>();
            foreach (var s in Shapes)
            {
                // Matches the symbol's Index against each shape's SymbolIndex, hidden shapes
                // included.
                if (s.SymbolIndex == symbol.Index)
                {
                    sectionShapes.Add(s);
                }
            }

            return sectionShapes;
        }

        /// <summary>
        /// Retrieves list of visible shapes in a form of a shape list, given a symbol
        /// </summary>
        /// <param name="symbol"></param>
        public List<Shape> GetVisibleShapes(Symbol symbol)
        {
            var sectionShapes = new List<Shape>();
            foreach (var s in Shapes)
            {
                if (s.SymbolIndex == symbol.Index && s.Visible)
                {
                    sectionShapes.Add(s);
                }
            }

            return sectionShapes;
        }

        /// <summary>
        /// Builds a new list on each read, so changing it does not change Shapes.
        /// </summary>
        public List<Shape> VisibleShapes
        {
            get
            {
                var shapes = new List<Shape>();
                foreach (var s in Shapes)
                {
                    if (s.Visible)
                        shapes.Add(s);
                }

                return shapes;
            }
        }

        /// <summary>
        /// Gets average shape (Radius) in an array of shapes (excluding uncommon Radii)
        /// </summary>
        /// <param name="shapes"></param>
        /// <returns></returns>
        public double GetAverageShapeRadius(List<Shape> shapes)
        {
            try
            {
                // An empty list gives 10 and an exception such as a null list gives 0, which turns
                // every tolerance built from it into 0.
                if (shapes.Count > 0)
                    return GetAverageShape(shapes).Radius;
                return 10;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Gets average of detected shape (Radius) in an array of shapes
        /// </summary>
        /// <param name="shapes"></param>
        /// <returns></returns>
        public double GetAverageDetectedShapeRadius(List<Shape> shapes)
        {
            try
            {
                // Returns the DetectedRadius of the shape chosen by Radius, not an average of
                // detected radii.
                if (shapes.Count > 0)
                    return GetAverageShape(shapes).DetectedRadius;
                return 10;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Gets a 'shape' (shapes user radii) that is as close to the average radius of a tube population (excluding some close tubes)
        /// </summary>
        /// <param name="shapes"></param>
        /// <returns></returns>
        public Shape GetAverageShape(List<Shape> shapes)
        {
            // First pass sums radii for the overall mean.
            var minRad = Double.MaxValue;
            var maxRad = Double.MinValue;
            var avgRad = 0.0;
            foreach (var s in shapes)
            {
                minRad = Math.Min(minRad, s.Radius);
                maxRad = Math.Max(maxRad, s.Radius);
                avgRad += s.Radius;
            }

            // An empty list makes this NaN; both counts below then stay 0 and shapes[0] throws,
            // which is why GetAverageShapeRadius and GetAverageDetectedShapeRadius check Count
            // first.
            avgRad /= shapes.Count;

            var minTubes = 0;
            var maxTubes = 0;
            var minRad1 = 0.0;
            var maxRad1 = 0.0;
            // Second pass takes the mean of radii at or below the overall mean and the mean of
            // those at or above it; a shape exactly at the mean counts in both.
            foreach (var s in shapes)
            {
                if (s.Radius <= avgRad)
                {
                    minTubes++;
                    minRad1 += s.Radius;
                }

                if (s.Radius >= avgRad)
                {
                    maxTubes++;
                    maxRad1 += s.Radius;
                }
            }

            if (maxTubes == 0)
                maxRad1 = 0;
            else
                maxRad1 /= maxTubes;

            if (minTubes == 0)
                minRad1 = 0;
            else
                minRad1 /= minTubes;

            if (minTubes == 0 || maxTubes == 0)
                return shapes[0];
            // The first shape in list order whose radius lies between the two means is returned.
            // Radii 4, 5, 5, 6, 20 give mean 8, lower mean 5 and upper mean 20, so the first 5 is
            // picked; listed with 20 first, 20 would be picked.
            foreach (var s in shapes)
            {
                if (s.Radius >= minRad1 && s.Radius <= maxRad1)
                    return s;
            }

            return shapes[0];
        }

        /// <summary>
        /// Aligns the Y coords of shapes in the list to a certain alignment type
        /// </summary>
        /// <param name="shapes"></param>
        /// <param name="alignmentType"></param>
        public void AlignHorz(List<Shape> shapes, HorizontalAlignementEnum alignmentType)
        {
            // Rows come from the horizontal tolerance, so shapes within radius ×
            // radiusHorzToleranceFactor of a seed Y are levelled together.
            foreach (var r in CollectHorzRows(shapes,
                         GetAverageShapeRadius(shapes) * radiusHorzToleranceFactor))
            {
                // None and unlisted values keep the first, leftmost tube's Y; the other cases use
                // the Y of the tube the matching SectionUtilities method returns.
                double center = r.Shapes[0].Y;
                switch (alignmentType)
                {
                    case HorizontalAlignementEnum.Top:
                        center = SectionUtilities.TopMostTube(r.Shapes).Y;
                        break;
                    case HorizontalAlignementEnum.Middle:
                        center = SectionUtilities.MiddleTube(r.Shapes).Y;
                        break;
                    case HorizontalAlignementEnum.Bottom:
                        center = SectionUtilities.BottomMostTube(r.Shapes).Y;
                        break;
                    case HorizontalAlignementEnum.Left:
                        center = SectionUtilities.LeftMostTube(r.Shapes).Y;
                        break;
                    case HorizontalAlignementEnum.Right:
                        center = SectionUtilities.RightMostTube(r.Shapes).Y;
                        break;
                    case HorizontalAlignementEnum.Center:
                        center = SectionUtilities.CenterTube(r.Shapes).Y;
                        break;
                }

                // RowIndex here receives the tube's position in its row, 1, 2, 3, replacing the
                // row number CollectHorzRows stored.
                var cnt = 1;
                // Every tube in the row also takes the representative radius of the whole passed
                // list.
                var avgRadius = GetAverageShapeRadius(shapes);
                foreach (var s in r.Shapes)
                {
                    s.RowIndex = cnt;
                    s.Y = center;
                    s.Radius = avgRadius; //sets same size onto all tubes in row
                    cnt++;
                }
            }
        }

        /// <summary>
        /// Aligns the Y coords of shapes in the list to the same value (from tube that has the lowest value)
        /// </summary>
        /// <param name="shapes"></param>
        public void JoinHorz(List<Shape> shapes, HorizontalAlignementEnum alignmentType)
        {
            // Unlike AlignHorz, every passed shape goes to one Y without row grouping; Left,
            // Right, Center and None keep the first shape's Y, and an empty list throws.
            var anchorY = shapes[0].Y;
            switch (alignmentType)
            {
                case HorizontalAlignementEnum.Top:
                    anchorY = SectionUtilities.TopMostTube(shapes).Y;
                    break;
                case HorizontalAlignementEnum.Middle:
                    anchorY = SectionUtilities.MiddleTube(shapes).Y;
                    break;
                case HorizontalAlignementEnum.Bottom:
                    anchorY = SectionUtilities.BottomMostTube(shapes).Y;
                    break;
            }

            foreach (var s in shapes)
            {
                s.Y = anchorY;
            }
        }

        /// <summary>
        /// Aligns shapes in the list to align in vertical rows
        /// </summary>
        /// <param name="shapes"></param>
        /// <param name="alignmentType"></param>
        public void AlignVertical(List<Shape> shapes, VerticalAlignmentEnum alignmentType)
        {
            // Columns come from the vertical tolerance, and each column's shapes take one X;
            // Middle and None keep the first, topmost shape's X.
            foreach (var r in CollectVertRows(shapes,
                         GetAverageShapeRadius(shapes) * radiusVertToleranceFactor))
            {
                double center = r.Shapes[0].X;
                switch (alignmentType)
                {
                    case VerticalAlignmentEnum.Left:
                        center = SectionUtilities.LeftMostTube(r.Shapes).X;
                        break;
                    case VerticalAlignmentEnum.Center:
                        center = SectionUtilities.CenterTube(r.Shapes).X;
                        break;
                    case VerticalAlignmentEnum.Right:
                        center = SectionUtilities.RightMostTube(r.Shapes).X;
                        break;
                    case VerticalAlignmentEnum.Bottom:
                        center = SectionUtilities.BottomMostTube(r.Shapes).X;
                        break;
                    case VerticalAlignmentEnum.Top:
                        center = SectionUtilities.TopMostTube(r.Shapes).X;
                        break;
                }

                foreach (var s in r.Shapes)
                {
                    s.X = center;
                }
            }
        }


        /// <summary>
        /// Aligns X and Y coords of shapes in list to a discrete grid
        /// </summary>
        /// <param name="shapes"></param>

//Move tube horizontally & vertically to an assigned lowest position then move tubes boundry to boundry to assigned position
        public void AlignToGridCoords4(List<Shape> shapes)
        {
            // get hor tolerance
            var tol = GetAverageShapeRadius(shapes) * radiusHorzToleranceFactor;

            // collect horizontal rows
            var rows = CollectHorzRows(shapes, tol);

            // get ver tolerance
            var tol2 = GetAverageShapeRadius(shapes) * radiusVertToleranceFactor;

            // collect vertical rows
            CollectVertRows(shapes, tol2);

            // get avg x and y diff between shapes
            var totXDiff = 0.0;
            var xCnt = 0;

            foreach (var row in rows)
            {
                for (var i = 0; i < row.Shapes.Count - 1; i++)
                {
                    var testDist = Math.Abs(row.Shapes[i].X - row.Shapes[i + 1].X);
                    // Gaps of 20 tolerances or more are skipped as row breaks, as in
                    // AlignToGridCoords1.
                    if (testDist < tol * 20)
                    {
                        totXDiff += testDist;
                        xCnt++;
                    }
                }
            }

            // Half the mean neighbour gap; NaN from 0/0 when nothing was counted is replaced by 1.
            var avgXDiff = totXDiff / xCnt / 2;
            if (xCnt == 0)
                avgXDiff = 1;

            totXDiff = 0;
            xCnt = 0;

            // get average y diff
            for (var i = 1; i < rows.Count; i++)
            {
                var testDist = Math.Abs(rows[i].Shapes[0].Y - rows[i - 1].Shapes[0].Y);

                if (testDist < tol2 * 20)
                {
                    totXDiff += testDist;
                    xCnt++;
                }
            }

            var avgYDiff = totXDiff / xCnt;
            if (xCnt == 0)
                avgYDiff = 1;

            // Unlike AlignToGridCoords1, the steps are the half gap and the row spacing
            // themselves, not divided by the tolerances.
            var magX = avgXDiff;
            var magY = avgYDiff;
            // The extreme shapes fix the grid origin at the leftmost X and topmost Y.
            var ls = LeftMostShape(shapes);
            var rs = RightMostShape(shapes);
            var ts = TopMostShape(shapes);
            var bs = BottomMostShape(shapes);
            var origX = ls.X;
            var origY = ts.Y;
            // Column and row counts across the span plus one: span 100 with step 20 gives 6
            // columns.
            var X2 = (int)(Math.Round((rs.X - ls.X) / magX)) + 1;
            var Y2 = (int)(Math.Round((bs.Y - ts.Y) / magY)) + 1;
            for (var x = 0; x < X2; x++)
            {
                //FIRST PASS X
                foreach (var row in rows)
                {
                    var realX = ls.X + x * magX;
                    var y1 = 0;
                    foreach (var shp in row.Shapes)
                    {
                        // Only tubes within half a step of column x are considered for it.
                        if (shp.X > realX - magX / 2 && shp.X < realX + magX / 2) //TUBE GROUPED
                        {
                            // A tube moves to column x only if x is nearer than the column its
                            // ColIndex names; the moved tube's ColIndex then holds the 0-based
                            // step number.
                            if (Math.Abs(shp.X - (ls.X + shp.ColIndex * magX)) >
                                Math.Abs(shp.X - (ls.X + x * magX)))
                            {
                                shp.ColIndex = x;
                                shp.X = ls.X + shp.ColIndex * magX;
                                // When the moved tube ends closer than two radii to the previous
                                // tube in its row, it is placed a full mean gap (2 × avgXDiff)
                                // right of that tube: a half gap of 20 puts it 40 along.
                                if (y1 > 0 && shp.X - shp.Radius < row.Shapes[y1 - 1].X + shp.Radius)
                                {
                                    shp.X = row.Shapes[y1 - 1].X + (avgXDiff * 2);
                                }
                            }
                        }

                        y1++;
                    }
                }
            }

            // Rows are only renumbered: RowIndex takes the nearest 0-based Y step, but Y itself is
            // not moved.
            for (var y = 0; y < Y2; y++)
            {
                foreach (var shp in shapes)
                {
                    if (shp.Y > origY + y * magY - magY / 2 && shp.Y < origY + y * magY + magY / 2)
                    {
                        if (Math.Abs(shp.Y - (origY + shp.RowIndex * magY)) > Math.Abs(shp.Y - (origY + y * magY)))
                            shp.RowIndex = y;
                    }
                }
            }

            // All shapes take both radii of the rightmost shape.
            foreach (var s in shapes)
            {
                s.Radius = rs.Radius;
                s.Radius2 = rs.Radius2;
            }
        }

        /// <summary>
        ///    aligns shapes to radial rows and sections from the center of the selected points
        /// </summary>
        /// <param name="shapes"></param>
        /// <param name="centerPoint"></param>
        public void AlignRadial(List<Shape> shapes, Point2D centerPoint)
        {
            // Errors are swallowed; shapes numbered before a failure keep their new numbers.
            try
            {
                // The representative radius is the band width: shapes whose distances from the
                // centre differ by at most one radius share a ring.
                var tol = GetAverageShapeRadius(shapes);
                foreach (var s in shapes)
                {
                    // Both assigned indices are cleared so the seeding loop sees every shape as
                    // unplaced.
                    s.AssignedRowIndex = 0;
                    s.AssignedTubeIndex = 0;
                }

                var rowIndex = 0;
                var ra = new List<ShapeRow>();
                var ss = new List<double>();
                foreach (var s in shapes)
                {
                    // Each still-unplaced shape starts a ring and records its distance in ss; the
                    // inner loop claims the unplaced shapes within one band of it.
                    if (s.AssignedRowIndex == 0)
                    {
                        rowIndex++;
                        var ro = new ShapeRow();
                        s.AssignedRowIndex = rowIndex;
                        var refDist = Point2D.Distance(centerPoint, new Point2D(s.X, s.Y));
                        ss.Add(refDist);
                        foreach (var s2 in shapes)
                        {
                            if (s2.AssignedRowIndex == 0)
                            {
                                var dist = Point2D.Distance(centerPoint, new Point2D(s2.X, s2.Y));
                                if (Math.Abs(refDist - dist) <= tol)
                                    s2.AssignedRowIndex = rowIndex;
                            }
                        }
                    }
                }

                // Ring distances ascending, so the innermost ring is handled first.
                ss.Sort();
                rowIndex = 1;
                // The first shape's RowNumberOrder sets the direction: with three rings, Normal
                // numbers inner to outer 1, 2, 3 and Reversed gives 3, 2, 1.
                if (shapes[0].RowNumberOrder == RowShapeOrderEnum.Reversed)
                {
                    rowIndex = ss.Count;
                }

                foreach (var val in ss)
                {
                    var ro = new ShapeRow();
                    foreach (var s2 in shapes)
                    {
                        // Every shape is tested against each seed distance again, so a shape
                        // within one band of two seeds ends with the later, outer ring's number
                        // and appears in both ShapeRows.
                        if (Math.Abs(Point2D.Distance(centerPoint, new Point2D(s2.X, s2.Y)) - val) <= tol)
                        {
                            s2.AssignedRowIndex = rowIndex;
                            s2.CircRowIndex = rowIndex;

                            ro.Shapes.Add(s2);
                        }
                    }

                    // A seed's own shape matches its seed exactly, so each ring has a member and
                    // the number moves once per ring.
                    if (ro.Shapes.Count > 0)
                    {
                        ra.Add(ro);
                        if (shapes[0].RowNumberOrder == RowShapeOrderEnum.Reversed)
                        {
                            rowIndex--;
                        }
                        else
                        {
                            rowIndex++;
                        }
                    }
                }

                CenterPoint(shapes);
                foreach (var r in ra)
                {
                    var x = 1; // count order
                    // The first shape of each ring decides: Normal rings are ordered with
                    // SortClockWise and numbered from 1, Reversed ones with SortCounterClockWise
                    // and numbered from 2.
                    if (r.Shapes[0].ShapeNumberOrder == RowShapeOrderEnum.Normal)
                    {
                        r.Shapes = SectionUtilities.SortClockWise(centerPoint, r.Shapes);
                    }
                    else
                    {
                        x = 2;
                        r.Shapes = SectionUtilities.SortCounterClockWise(centerPoint, r.Shapes);
                    }

                    foreach (var s2 in r.Shapes)
                    {
                        s2.AssignedTubeIndex = x;
                        s2.CircShapeIndex = x;
                        // Switching to Assigned makes GetShapesInRow and GetCurrentRowNumber read
                        // the indices just written.
                        s2.RowDirection = RowDirectionEnum.Assigned;
                        x++;
                    }

                    if (r.Shapes[0].ShapeNumberOrder == RowShapeOrderEnum.Reversed)
                    {
                        // Reversed rings then give their last tube number 1, so four tubes become
                        // 2, 3, 4, 1.
                        r.Shapes[r.Shapes.Count - 1].AssignedTubeIndex = 1;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Aligns X coords of shapes in list to align in vertical rows
        /// </summary>
        /// <param name="shapes"></param>
        /// <param name="alignmentType"></param>
        public void JoinVertical(List<Shape> shapes, VerticalAlignmentEnum alignmentType)
        {
            try
            {
                // Left, Center and Right pick an anchor through SectionUtilities, and other values
                // keep the first shape's X; errors, an empty list included, are swallowed.
                var anchorX = shapes[0].X;
                switch (alignmentType)
                {
                    case VerticalAlignmentEnum.Left:
                        anchorX = SectionUtilities.LeftMostTube(shapes).X;
                        break;
                    case VerticalAlignmentEnum.Center:
                        anchorX = SectionUtilities.CenterTube(shapes).X;
                        break;
                    case VerticalAlignmentEnum.Right:
                        anchorX = SectionUtilities.RightMostTube(shapes).X;
                        break;
                }

                foreach (var s in shapes)
                {
                    s.X = anchorX;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets the radius of all shapes in the list to the given value
        /// </summary>
        /// <param name="shapes"></param>
        /// <param name="radius"></param>
        public void AlignRadius(List<Shape> shapes, double radius)
        {
            // Only Radius changes; Radius2 keeps its value.
            foreach (var s in shapes)
            {
                s.Radius = radius;
            }
        }

        /// <summary>
        ///    Organize.
        /// </summary>
        public void Organize()
        {
            // AlignToGrid refreshes RowIndex, ColIndex and the grid indices for the current
            // positions, and CollectSections rebuilds sec.Shapes, before each section is
            // renumbered.
            AlignToGrid(Shapes);
            CollectSections();
            foreach (var sec in Sections)
            {
                // Uses the direction and orders of the first shape not numbered by hand for the
                // whole section (the first shape where all are), so a section must have at least
                // one shape. CollectSections removes empty sections, which keeps this true.
                var first = sec.Shapes.FirstOrDefault(x => !numberedByHand(x)) ?? sec.Shapes[0];
                renumberAssignedIndicies(
                    sec.Shapes,
                    first.RowDirection,
                    first.RowNumberOrder,
                    first.ShapeNumberOrder);
            }
        }

        /// <summary>
        ///    Clears the selection.
        /// </summary>
        /// <param name="keepSectionSelected"></param>
        public void ClearSelection(bool keepSectionSelected = false)
        {
            try
            {
                // The selected section is read before the flags are cleared, since it is found
                // through a selected shape.
                var selSec = GetSelectedSection();
                foreach (var s in Shapes)
                {
                    s.Selected = false;
                    if (s.Entity != null)
                    {
                        s.Entity.Selected = false;
                    }
                }

                if (keepSectionSelected && selSec != null)
                {
                    // Only the data flag of the section's first shape is set again; its Eyeshot
                    // entity stays deselected.
                    if (selSec.Shapes.Count > 0)
                        selSec.Shapes[0].Selected = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Retrieves the closest tube on the list from a tube on the list
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public Shape ClosestTube(Shape t)
        {
            try
            {
                // Starting from Shapes[0] returns a shape even when none is visible; an empty
                // Shapes throws and gives null.
                var thisShape = Shapes[0];
                var tubePt = new Point2D(t.X, t.Y);
                var closestDist = double.MaxValue;
                foreach (var s in Shapes)
                {
                    if (s.Visible)
                    {
                        // Strict less-than keeps the earliest of equally close shapes; t itself,
                        // when visible and in Shapes, has distance 0, so it or an earlier shape at
                        // the same spot is returned.
                        var dist = tubePt.DistanceTo(new Point2D(s.X, s.Y));
                        if (dist < closestDist)
                        {
                            closestDist = dist;
                            thisShape = s;
                        }
                    }
                }

                return thisShape;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// With a section, only shapes whose SectionID equals its ID are searched; with null, every
        /// visible shape is.
        /// </summary>
        public Shape ClosestTube(Shape t, ShapeSection sec)
        {
            try
            {
                var thisShape = Shapes[0];
                var tubePt = new Point2D(t.X, t.Y);
                var closestDist = double.MaxValue;
                foreach (var s in Shapes)
                {
                    if (sec != null)
                    {
                        if (s.SectionID == sec.ID && s.Visible)
                        {
                            var dist = tubePt.DistanceTo(new Point2D(s.X, s.Y));
                            if (dist < closestDist)
                            {
                                closestDist = dist;
                                thisShape = s;
                            }
                        }
                    }
                    else
                    {
                        if (s.Visible)
                        {
                            var dist = tubePt.DistanceTo(new Point2D(s.X, s.Y));
                            if (dist < closestDist)
                            {
                                closestDist = dist;
                                thisShape = s;
                            }
                        }
                    }
                }

                return thisShape;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        ///    Gets the closest tube.
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="proximity"></param>
        /// <returns></returns>
        public Shape ClosestTube(Point3D pt, double proximity)
        {
            try
            {
                // Returns the first visible shape in list order within proximity, not the nearest
                // one.
                foreach (var s in Shapes)
                {
                    if (s.Visible && new Point3D(s.X, s.Y).DistanceTo(pt) < proximity)
                    {
                        return s;
                    }
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Retrieves a shape from a coordinate on the trackball window (used to interpret mouse click selection)
        /// </summary>
        /// <param name="p0"></param>
        /// <returns></returns>
        public Shape GetShapeFromCoord(Point3D p0)
        {
            foreach (var t in Shapes)
            {
                // Y is negated to turn the stored value back into world Y, matching how
                // AddMarkedEntitiesToShapes stores circle centres; the point must lie strictly
                // inside the radius, and the first such shape in list order wins.
                if (t.Visible && p0.DistanceTo(new Point3D(t.X, -t.Y)) < t.Radius)
                {
                    return t;
                }
            }

            return null;
        }

        /// <summary>
        /// Used to extract shapes in the same row as a clicked on shape
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public List<Shape> GetShapesInRow(Shape s)
        {
            try
            {
                // The clicked shape comes first; others join when they share its SectionID and the
                // index that their own RowDirection selects.
                var shapes = new List<Shape>();
                shapes.Add(s);
                foreach (var t in Shapes)
                {
                    if (!shapes.Contains(t))
                    {
                        if (s.SectionID == t.SectionID)
                        {
                            // Each candidate's direction picks the compared field; Horizontal,
                            // Vertical, Grid and Radial shapes use RowIndex through the default
                            // branch.
                            switch (t.RowDirection)
                            {
                                case RowDirectionEnum.Assigned:
                                    if (t.AssignedRowIndex == s.AssignedRowIndex)
                                        shapes.Add(t);
                                    break;
                                case RowDirectionEnum.Ordered:
                                    if (t.OrderedRowIndex == s.OrderedRowIndex)
                                        shapes.Add(t);
                                    break;
                                case RowDirectionEnum.Circular:
                                    if (t.CircRowIndex == s.CircRowIndex)
                                        shapes.Add(t);
                                    break;
                                case RowDirectionEnum.ByDirection:
                                    if (t.DirectedRowIndex == s.DirectedRowIndex)
                                        shapes.Add(t);
                                    break;
                                default:
                                    if (t.RowIndex == s.RowIndex)
                                        shapes.Add(t);
                                    break;
                            }
                        }
                    }
                }

                return shapes;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Sorts the passed list in place and returns that same list.
        /// </summary>
        public List<Shape> CircularSort(List<Shape> shapes)
        {
            var cc = new SectionUtilities.CompareShape();
            cc.SortOrder = SectionUtilities.CompareShape.SortOrderEnum.Asc;
            cc.SortBy = SectionUtilities.CompareShape.SortByEnum.Clockwise;
            shapes.Sort(cc);
            return shapes;
        }

        /// <summary>
        /// Same in-place sort as CircularSort, but a comparer exception returns the list in
        /// whatever order the sort left it.
        /// </summary>
        public List<Shape> SortClockwise(List<Shape> shapes)
        {
            try
            {
                var cc = new SectionUtilities.CompareShape();
                cc.SortOrder = SectionUtilities.CompareShape.SortOrderEnum.Asc;
                cc.SortBy = SectionUtilities.CompareShape.SortByEnum.Clockwise;
                shapes.Sort(cc);
                return shapes;
            }
            catch
            {
                return shapes;
            }
        }

        /// <summary>
        /// Grid sizes per section can be reset to default by re-aligning tubes (right clicking empty area)
        /// </summary>
        /// <param name="sectionName"></param>
        public void ResetGridSizes(string sectionName)
        {
            // The section lookup is case-insensitive; an unknown name throws here, since nothing
            // catches it.
            gridXSize = Section(sectionName).OriginalGridXSize;
            gridYSize = Section(sectionName).OriginalGridYSize;
        }

        /// <summary>
        /// Retrieves current section (using first selected tube)
        /// </summary>
        /// <returns></returns>
        public ShapeSection GetSelectedSection()
        {
            try
            {
                // The first selected shape in list order decides; null when nothing is selected.
                foreach (var s in Shapes)
                {
                    if (s.Selected)
                        return Section(s.SectionName);
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the closest vert plane in the list to a specific in the 3-d  world
        /// </summary>
        /// <param name="p0"></param>
        /// <returns></returns>
        public Shape ClosestShapeVert(Point3D p0)
        {
            try
            {
                var xdist = double.MaxValue;
                // The shape under the point, if any, is the default answer and is itself skipped
                // in the search.
                var tub = GetShapeFromCoord(p0);
                foreach (var s in Shapes)
                {
                    if (s.Visible)
                    {
                        if (s != tub)
                        {
                            var dx = Math.Abs(s.X - p0.X);
                            if (dx < xdist)
                            {
                                // Among the other visible shapes, the one with the smallest X
                                // distance to the point wins if it is within gridRadiusMagnetRange
                                // radii. Each improvement with a nonzero distance goes to
                                // gridXSize, so it ends as the winning distance: radius 10 with
                                // distances 12 and 6 gives 6.
                                if (dx <= gridRadiusMagnetRange * s.Radius)
                                {
                                    xdist = dx;
                                    if (xdist > 0)
                                        gridXSize = xdist;
                                    tub = s;
                                }
                            }
                        }
                    }
                }

                return tub;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the closest horz plane in the list to a specific in the 3-d world
        /// </summary>
        /// <param name="p0"></param>
        /// <returns></returns>
        public Shape ClosestShapeHorz(Point3D p0)
        {
            try
            {
                var ydist = double.MaxValue;
                var tub = GetShapeFromCoord(p0);
                foreach (var s in Shapes)
                {
                    if (s.Visible)
                    {
                        if (s != tub)
                        {
                            // Stored Y is negated to compare with the point's world Y, and the
                            // winner's nonzero distance goes to gridYSize.
                            var dy = Math.Abs(-s.Y - p0.Y);
                            if (dy < ydist)
                            {
                                if (dy <= gridRadiusMagnetRange * s.Radius)
                                {
                                    ydist = dy;
                                    if (ydist > 0)
                                        gridYSize = ydist;
                                    tub = s;
                                }
                            }
                        }
                    }
                }

                return tub;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        ///    Adds circular tube area.
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="sectionName"></param>
        /// <param name="TubeOD"></param>
        /// <param name="Thickness"></param>
        /// <param name="rows"></param>
        /// <param name="RowNumberFromOutside"></param>
        /// <param name="TubeNumberCCW"></param>
        /// <param name="symbol"></param>
        /// <param name="conversionFactor"></param>
        /// <param name="tubeDia"></param>
        /// <returns></returns>
        public List<Shape> AddCircularTubeArea(Point3D p1, string sectionName, double TubeOD, double Thickness,
            List<CircularRow> rows, bool RowNumberFromOutside, bool TubeNumberCCW, Symbol symbol, double conversionFactor,
            double tubeDia)
        {
            // init result
            var shapes = new List<Shape>();

            // remember od
            TubeOD /= conversionFactor;

            // loop through addded rows
            var distC = 0.0;
            var count = 0;
            var deg = 0.0;
            int rowIndex;
            // Ring numbers: from the outside, the first entry of rows gets rows.Count and later
            // entries count down; otherwise they count up from 1.
            if (RowNumberFromOutside)
                rowIndex = rows.Count;
            else
                rowIndex = 1;
            // Each ring spreads its tubes evenly, 8 tubes being π/4 apart, starting at the ring's
            // AngleDegOffset converted from degrees; the ring radius is half its diameter in
            // project units.
            foreach (var row in rows)
            {
                // get count
                count = row.NumTubes;

                // get angle
                deg = 2 * Math.PI / count;

                // get distC from center
                distC = row.Diameter / 2 / conversionFactor;

                // get tube outward distC (doesn't change with addded/subtracted rads)
                var dist2 = 2 * Math.PI * distC / count;

                // get circular start
                var offset = HelperFunctions.DegreeToRadian(row.AngleDegOffset);

                // loop to add all tubes in row
                int tubeIndex;
                // The first tube of a ring is 1; then counter-clockwise numbering counts down from
                // count and clockwise counts up from 2, so 4 tubes number 1, 4, 3, 2 or 1, 2, 3,
                // 4.
                if (TubeNumberCCW)
                    tubeIndex = count;
                else
                    tubeIndex = 2;
                for (var i = 0; i < count; i++)
                {
                    // start new tube
                    var s = new Shape();

                    // add to list
                    shapes.Add(s);

                    // set properties
                    s.SymbolIndex = symbol.Index;
                    // TubeOD was divided by conversionFactor into project units, and radius and
                    // position are then divided by ImageScale: OD 1 at ImageScale 0.01 gives
                    // radius 50.
                    s.Radius = TubeOD / 2 / _project.ImageScale;
                    // X from sine and Y from minus cosine put angle 0 at −distC in stored Y, the
                    // top in world terms once negated back, and 90 degrees at +distC in X, so
                    // growing angles run clockwise in world view. The centre's Y is negated into
                    // the stored convention.
                    s.X = (Math.Sin(deg * i + offset) * distC + p1.X) / _project.ImageScale;
                    s.Y = (-Math.Cos(deg * i + offset) * distC - p1.Y) / _project.ImageScale;
                    s.Z = 0;
                    s.SectionName = sectionName;
                    s.Thickness = Thickness;

                    //assign row index
                    if (i == 0)
                    {
                        s.RowTubeIndex = 1;
                        s.AssignedTubeIndex = 1;
                        s.CircShapeIndex = 1;
                    }
                    else
                    {
                        s.RowTubeIndex = tubeIndex;
                        s.AssignedTubeIndex = tubeIndex;
                        s.CircShapeIndex = tubeIndex;
                        if (TubeNumberCCW)
                            tubeIndex--;
                        else
                            tubeIndex++;
                    }

                    // RowIndex also holds the ring number, which CollectHorzRows leaves in place
                    // for Circular shapes.
                    s.RowIndex = rowIndex;
                    s.AssignedRowIndex = rowIndex;
                    s.CircRowIndex = rowIndex;

                    s.RowDirection = RowDirectionEnum.Circular;
                    s.TubeDiameter = tubeDia;
                }

                if (RowNumberFromOutside)
                    rowIndex--;
                else
                    rowIndex++;
            }

            //add to list
            Shapes.AddRange(shapes);

            // update sections
            CollectSections();

            // return
            return shapes;
        }

        /// <summary>
        /// Adds number of circular rads between inner and outer with specified number of tubes in 1st area
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="sectionName"></param>
        /// <param name="TubeOD"></param>
        /// <param name="Thickness"></param>
        /// <param name="OuterRad"></param>
        /// <param name="InnerRad"></param>
        /// <param name="TubesInFirst"></param>
        /// <param name="NumberRings"></param>
        /// <param name="symbol"></param>
        /// <param name="conversionFactor"></param>
        /// <param name="tubeDia"></param>
        /// <returns></returns>
        public List<Shape> AddCircularTubeArea(Point3D p1, string sectionName, double TubeOD, double Thickness, double OuterRad, double InnerRad, int TubesInFirst,
            int NumberRings, Symbol symbol, double conversionFactor, double tubeDia)
        {
            // init result
            var shapes = new List<Shape>();

            // remember od
            TubeOD /= conversionFactor;
            // Both radii go into project units like the OD.
            InnerRad /= conversionFactor;
            OuterRad /= conversionFactor;

            // start counters
            double distC = 0;
            // Rings are spaced (OuterRad − InnerRad) / NumberRings apart from InnerRad, so the
            // last ring sits one step short of OuterRad: inner 10, outer 20 and two rings give
            // radii 10 and 15.
            var distPerRad = (OuterRad - InnerRad) / NumberRings;
            var count = 0;
            var deg = 0.0;
            var tubeDistanceAtStart = 0.0;

            // loop
            for (var j = 0; j < NumberRings; j++)
            {
                // find number of tubes on ring
                if (j == 0)
                {
                    count = TubesInFirst;
                    deg = 2 * Math.PI / count;
                    distC = InnerRad;
                    // Arc length between tubes on the first ring, kept for later rings: 12 tubes
                    // on radius 10 give 5.236.
                    tubeDistanceAtStart = 2 * Math.PI * distC / count;
                }
                else
                {
                    distC = InnerRad + distPerRad * j;
                    // Later rings keep about the same arc spacing as the first ring. The count is
                    // truncated to a whole number of tubes.
                    count = (int)(2 * Math.PI * distC / tubeDistanceAtStart);
                    // With that spacing a ring of radius 14 gets 2π × 14 / 5.236 = 16.8, truncated
                    // to 16 tubes.
                    deg = 2 * Math.PI / count;
                }

                // loop to add all tubes
                for (var i = 0; i < count; i++)
                {
                    // start new tube
                    var s = new Shape();

                    // add to list
                    shapes.Add(s);

                    // set properties
                    s.SymbolIndex = symbol.Index;
                    s.Radius = TubeOD / 2 / _project.ImageScale;
                    // No start-angle offset here: every ring begins at world top and runs
                    // clockwise, and tubes number 1 to count in that order.
                    s.X = (Math.Sin(deg * i) * distC + p1.X) / _project.ImageScale;
                    s.Y = (-Math.Cos(deg * i) * distC - p1.Y) / _project.ImageScale;
                    s.Z = 0;
                    s.SectionName = sectionName;
                    s.Thickness = Thickness;
                    s.RowIndex = j + 1;
                    s.RowTubeIndex = i + 1;
                    s.AssignedRowIndex = j + 1;
                    s.AssignedTubeIndex = i + 1;
                    s.CircRowIndex = j + 1;
                    s.CircShapeIndex = i + 1;
                    s.RowDirection = RowDirectionEnum.Circular;
                    s.TubeDiameter = tubeDia;
                }
            }

            //add to list
            Shapes.AddRange(shapes);

            // update sections
            CollectSections();

            // return
            return shapes;
        }

        /// <summary>
        ///    Adds tube area.
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="NumRows"></param>
        /// <param name="NumTubes"></param>
        /// <param name="od"></param>
        /// <param name="wallthk"></param>
        /// <param name="sectionName"></param>
        /// <param name="pitch"></param>
        /// <param name="pattern"></param>
        /// <param name="VertDist"></param>
        /// <param name="HorzDist"></param>
        /// <param name="SpecifyByPitch"></param>
        /// <param name="symbol"></param>
        /// <param name="conversionFactor"></param>
        /// <returns></returns>
        public List<Shape> AddTubeArea(Point3D p1, int NumRows, int NumTubes, double od, double wallthk,
            string sectionName, double pitch, int pattern, double VertDist, double HorzDist, bool SpecifyByPitch,
            Symbol symbol, double conversionFactor)
        {
            // init result
            var shapes = new List<Shape>();

            // remember od
            var tubeDia = od;
            // tubeDia keeps the diameter as given, while the other lengths are divided into
            // project units.
            od /= conversionFactor;
            pitch /= conversionFactor;
            VertPitch = VertDist / conversionFactor;
            HorzPitch = HorzDist / conversionFactor;
            VertDist /= conversionFactor;
            HorzDist /= conversionFactor;

            // start counters
            var r = od / 2;
            // Steps in project units from the pattern: pattern 30 with pitch 1 gives column step
            // 1.732, row step 0.5 and offset 0.866.
            var curColStep = GetColStep(pattern, pitch);
            var curRowStep = GetRowStep(pattern, pitch, VertPitch);
            var curRowOffset = GetRowOffset(pattern, pitch);

            var dir = RowDirectionEnum.Horizontal;
            // New tubes take the direction of the named section's first shape, or of the first
            // section's first shape when the name is new, and Horizontal when neither exists.
            if (Section(sectionName) != null)
            {
                if (Section(sectionName).Shapes.Count > 0)
                    dir = Section(sectionName).Shapes[0].RowDirection;
            }
            else
            {
                if (Sections.Count > 0)
                {
                    if (Sections[0].Shapes.Count > 0)
                        dir = Sections[0].Shapes[0].RowDirection;
                }
            }

            if (dir == RowDirectionEnum.Circular) //circular area cannot be added in a circular pattern/layout.
                dir = RowDirectionEnum.Horizontal;

            for (var j = 0; j < NumRows; j++)
            {
                // loop to add all tubes
                for (var i = 0; i < NumTubes; i++)
                {
                    // alternate offset
                    var offset = (j) % 2 == 0 ? 0 : curRowOffset;

                    // start new tube
                    var s = new Shape();

                    // add to list
                    shapes.Add(s);

                    // set properties
                    s.SymbolIndex = symbol.Index;
                    s.Radius = r / _project.ImageScale;
                    s.RowDirection = dir;
                    if (SpecifyByPitch)
                    {
                        s.XMLData = "PATTERN|" + TubePattern;
                        // Odd-numbered rows (the second, fourth and so on) shift right by the row
                        // offset. With pattern 30, pitch 1, ImageScale 0.01 and p1 at the origin,
                        // the second tube of the second row sits at X (1.732 + 0.866) / 0.01 =
                        // 259.8 and Y 0.5 / 0.01 = 50; rows run toward larger stored Y from the
                        // negated start Y.
                        s.X = (i * curColStep + offset + p1.X) / _project.ImageScale;
                        s.Y = (-p1.Y + curRowStep * j) / _project.ImageScale;
                    }
                    else
                    {
                        s.XMLData = "PATTERN|" + 0;
                        // Free spacing lays out a plain rectangular array HorzDist by VertDist
                        // with no stagger.
                        s.X = (i * HorzDist + p1.X) / _project.ImageScale;
                        s.Y = (-p1.Y + VertDist * j) / _project.ImageScale;
                    }

                    s.Z = 0;
                    s.SectionName = sectionName;
                    s.Thickness = wallthk;
                    s.TubeDiameter = tubeDia;
                }
            }

            //add to list
            Shapes.AddRange(shapes);

            // update sections
            CollectSections();

            if (SpecifyByPitch)
            {
                // CollectSections has just made sure the section exists. In pitch mode its grid X
                // size is half a column step in image units, which for angle patterns and 1001 is
                // the X distance between a tube and the nearest tube of the next row.
                Section(sectionName).OriginalGridXSize = curColStep / _project.ImageScale / 2;
                Section(sectionName).OriginalGridYSize = curRowStep / _project.ImageScale;
            }
            else
            {
                Section(sectionName).OriginalGridXSize = HorzDist / _project.ImageScale;
                Section(sectionName).OriginalGridYSize = VertDist / _project.ImageScale;
            }
            // return
            return shapes;
        }


        /// <summary>
        ///    Adds along line.
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="od"></param>
        /// <param name="tubeDistance"></param>
        /// <param name="symbol"></param>
        /// <param name="tubeDia"></param>
        /// <returns></returns>
        public List<Shape> AddAlongLine(Point3D p1, Point3D p2, double od, double tubeDistance, Symbol symbol,
            double tubeDia)
        {
            // Tube count is the whole number of spacings that fit plus one: length 10 with spacing
            // 3 gives 4 tubes, which the other overload then spreads evenly 3.333 apart.
            var cnt = (int)(Point3D.Distance(p1, p2) / tubeDistance) + 1;
            return AddAlongLine(p1, p2, od, cnt, symbol, tubeDia);
        }


        /// <summary>
        ///    Adds along line
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="od"></param>
        /// <param name="cnt"></param>
        /// <param name="symbol"></param>
        /// <param name="tubeDia"></param>
        /// <returns></returns>
        public List<Shape> AddAlongLine(Point3D p1, Point3D p2, double od, int cnt, Symbol symbol, double tubeDia)
        {
            // start counters
            var dist = Point3D.Distance(p1, p2);
            // Gap between tubes so that the first sits at p1 and the last at p2.
            var dist2 = dist / (cnt - 1);
            var angle = Math.Atan2(p2.Y - p1.Y, p2.X - p1.X);
            var dist3 = 0.0;

            // init result
            var shapes = new List<Shape>();

            // remember od
            var r = od / _project.ImageScale / 2;

            // loop to add all tubes
            for (var i = 0; i < cnt; i++)
            {
                var tp = new Point3D();
                tp.X = p1.X + Math.Cos(angle) * dist3;
                tp.Y = p1.Y + Math.Sin(angle) * dist3;
                // Coordinates are used as given with Y negated, and only the radius is divided by
                // ImageScale; SectionName keeps the Shape default and CollectSections is not run.
                shapes.Add(new Shape { Radius = r, X = tp.X, Y = -tp.Y, Z = 0, SymbolIndex = symbol.Index, TubeDiameter = tubeDia });
                dist3 += dist2;
            }
            Shapes.AddRange(shapes);
            return shapes;
        }

        /// <summary>
        ///    Adds the marked entities to the TubeProCurrentShapes list
        /// </summary>
        /// <param name="ents"></param>
        /// <param name="thickness"></param>
        /// <param name="tubeDia"></param>
        internal void AddMarkedEntitiesToShapes(EntityList ents, double thickness, double tubeDia)
        {
            try
            {
                var s = ents[0];

                // The first entity's type decides. Each entity is then cast to Circle, so a later
                // non-circle throws, is swallowed, and leaves the circles before it added.
                if (s is Circle)
                {
                    foreach (Circle ent in ents)
                    {
                        // Radius and centre are copied without ImageScale, and Y is negated into
                        // the stored convention.
                        var tubeShape = new Shape
                        {
                            Radius = ent.Radius,
                            X = ent.Center.X,
                            Y = -ent.Center.Y,
                            Z = 0,
                            SymbolIndex = 0
                        };
                        // New shapes join the layout's active section by name and are flagged
                        // AlignedtoGrid; CollectSections is not called here.
                        tubeShape.SectionName = _project.Layout.ActiveSection.Name;
                        tubeShape.AlignedtoGrid = true;
                        tubeShape.Thickness = thickness;
                        tubeShape.TubeDiameter = tubeDia;
                        Shapes.Add(tubeShape);
                    }
                }
            }
            catch
            {
            }
        }

        internal void DeleteMarkedEntitiesFromShapes(EntityList ents)
        {
            try
            {
                foreach (Entity ent in ents)
                {
                    if (ent.EntityData != null)
                    {
                        // EntityData is cast straight to Shape, so other data throws and ends the
                        // loop through the swallowed exception.
                        var tubeShape = (Shape)ent.EntityData;
                        if (tubeShape != null)
                            Shapes.Remove(tubeShape);
                    }
                    else if (ent is devDept.Eyeshot.Entities.Circle)
                    {
                        // Circles without data are matched by centre through GetShapeFromCoord,
                        // which negates stored Y to meet the world centre.
                        var t = GetShapeFromCoord(((devDept.Eyeshot.Entities.Circle)ent).Center);
                        if (t != null)
                            Shapes.Remove(t);
                    }
                }
            }
            catch
            {
            }
        }

        internal List<Shape> GetShapesFromMarkedEntities(EntityList ents)
        {
            try
            {
                var shapes = new List<Shape>();
                foreach (Entity ent in ents)
                {
                    // Shape data is used directly; circles are matched by centre and block
                    // references by insertion point, and entities matching nothing are skipped.
                    if (ent.EntityData is Shape)
                    {
                        var tubeShape = (Shape)ent.EntityData;
                        if (tubeShape != null)
                            shapes.Add(tubeShape);
                    }
                    else if (ent is Circle)
                    {
                        var t = GetShapeFromCoord(((devDept.Eyeshot.Entities.Circle)ent).Center);
                        if (t != null)
                            shapes.Add((t));
                    }
                    else if (ent is devDept.Eyeshot.Entities.BlockReference)
                    {
                        var t = GetShapeFromCoord(((devDept.Eyeshot.Entities.BlockReference)ent).InsertionPoint);
                        if (t != null)
                            shapes.Add((t));
                    }
                }

                return shapes;
            }
            catch
            {
                // Any error returns null rather than the shapes found so far.
                return null;
            }
        }

        /// <summary>
        ///    Adds the tube grid.
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="od"></param>
        /// <param name="cnt"></param>
        /// <param name="symbol"></param>
        /// <param name="tubeDia"></param>
        /// <returns></returns>
        public List<Shape> AddAlongCircle(Point3D p1, Point3D p2, double od, int cnt, Symbol symbol, double tubeDia)
        {
            // start counters
            var dist = Point3D.Distance(p1, p2);
            // p1 is the centre and its distance to p2 the radius; tubes start at p2's angle.
            var deltaX = p2.X - p1.X;
            var angle = Math.Atan2(p2.Y - p1.Y, deltaX);

            // init result
            var shapes = new List<Shape>();

            // remember od
            var r = od / _project.ImageScale / 2;

            // Equal angles around the full circle, counter-clockwise in world axes: 6 tubes sit
            // every 60 degrees.
            var dist2 = Math.PI * 2 / cnt;
            for (var i = 0; i < cnt; i++)
            {
                var tp = new Point3D();
                tp.X = p1.X + dist * Math.Cos(i * dist2 + angle);
                tp.Y = p1.Y + dist * Math.Sin(i * dist2 + angle);
                var sh = new Shape
                    { Radius = r, X = tp.X, Y = -tp.Y, Z = 0, SymbolIndex = symbol.Index };
                sh.XMLData = "CIRCLE|" + i;
                sh.TubeDiameter = tubeDia;
                // ColTubeIndex holds the 0-based position, matching the number written into
                // XMLData.
                sh.ColTubeIndex = i;
                shapes.Add(sh);
            }

            Shapes.AddRange(shapes);
            return shapes;
        }

        /// <summary>
        ///    Adds tube grid.
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="radius"></param>
        /// <param name="od"></param>
        /// <param name="cnt"></param>
        /// <param name="symbol"></param>
        /// <param name="counterClockwiseNumbering"></param>
        /// <param name="tubeDia"></param>
        public List<Shape> AddAlongCircle(Point3D p1, double radius, double startAngle, double endAngle, double od,
            int cnt, int rowIndex, int tubeIndex, Symbol symbol, bool counterClockwiseNumbering, double tubeDia)
        {
            var shapes = new List<Shape>();

            // Radius is od / 2 as given, without ImageScale.
            var r = od / 2;
            // Non-positive end angles wrap by a full turn, so −π/2 becomes 3π/2 and 0 becomes 2π.
            if (endAngle <= 0)
                endAngle = Math.PI * 2 + endAngle;
            var step = 0.0;
            // A full circle from angle 0 uses cnt gaps so the last tube stops short of the first,
            // 8 tubes every 45 degrees; a full turn from another start, or a partial arc, uses cnt
            // − 1 gaps so both ends hold a tube.
            if ((endAngle == 0 || endAngle == Math.PI * 2) && startAngle == 0)
                step = (Math.PI * 2 - startAngle) / (cnt);
            else if ((endAngle == 0 || endAngle == Math.PI * 2))
                step = (Math.PI * 2 - startAngle) / (cnt - 1);
            else
                step = (endAngle - startAngle) / (cnt - 1);
            // Placement then restarts at π/2, the world top, so startAngle only affects the step
            // size.
            startAngle = Math.PI / 2;
            for (var i = 0; i < cnt; i++)
            {
                var tp = new Point3D();
                // Negative steps from π/2 run clockwise in world axes, and Y is negated when
                // stored.
                tp.X = p1.X + radius * Math.Cos(i * -step + startAngle);
                tp.Y = p1.Y + radius * Math.Sin(i * -step + startAngle);
                var sh = new Shape
                {
                    Radius = r,
                    X = tp.X,
                    Y = -tp.Y,
                    Z = 0,
                    SymbolIndex = symbol.Index,
                    RowDirection = RowDirectionEnum.Circular,
                    CircRowIndex = rowIndex,
                    CircShapeIndex = tubeIndex + i,
                    AssignedRowIndex = rowIndex,
                    AssignedTubeIndex = tubeIndex + i
                };
                sh.XMLData = "CIRCLE|" + i;
                sh.TubeDiameter = tubeDia;
                shapes.Add(sh);
            }


            // Clockwise numbering counts up from tubeIndex, and the Assigned, Directed and
            // Circular pairs all receive the same numbers.
            if (!counterClockwiseNumbering)
            {
                var nextTubeIndex = tubeIndex;
                foreach (var sh in shapes)
                {
                    sh.AssignedRowIndex = rowIndex;
                    sh.AssignedTubeIndex = nextTubeIndex;
                    // additional numbering
                    sh.DirectedRowIndex = sh.AssignedRowIndex;
                    sh.DirectedTubeIndex = sh.AssignedTubeIndex;
                    sh.CircRowIndex = rowIndex;
                    sh.CircShapeIndex = sh.AssignedTubeIndex;
                    nextTubeIndex++;
                }
            }
            else
            {
                // Counter-clockwise numbering keeps tubeIndex on the first tube and counts the
                // rest down from tubeIndex + count − 1: tubeIndex 1 with 4 tubes gives 1, 4, 3, 2.
                var nextTubeIndex = tubeIndex + shapes.Count;
                for (var i = 0; i < shapes.Count; i++)
                {
                    var sh = shapes[i];
                    if (i == 0)
                        sh.AssignedTubeIndex = tubeIndex;
                    else
                        sh.AssignedTubeIndex = nextTubeIndex;
                    sh.AssignedRowIndex = rowIndex;
                    // additional numbering
                    sh.DirectedRowIndex = sh.AssignedRowIndex;
                    sh.DirectedTubeIndex = sh.AssignedTubeIndex;
                    sh.CircRowIndex = rowIndex;
                    sh.CircShapeIndex = sh.AssignedTubeIndex;
                    nextTubeIndex--;
                }
            }

            Shapes.AddRange(shapes);
            // return
            return shapes;
        }

        /// <summary>
        /// Returns only shapes that are selected in the list provided
        /// </summary>
        /// <param name="shapes"></param>
        /// <returns></returns>
        public List<Shape> GetSelectedShapes(List<Shape> shapes)
        {
            var retList = new List<Shape>();
            foreach (var s in shapes)
            {
                if (s.Selected)
                    retList.Add(s);
            }

            return retList;
        }

        /// <summary>
        /// Returns only shapes that are selected in the list provided and match the chosen symbol index
        /// </summary>
        /// <param name="shapes"></param>
        /// <returns></returns>
        public List<Shape> GetSelectedShapes(List<Shape> shapes, Symbol symbol)
        {
            var retList = new List<Shape>();
            foreach (var s in shapes)
            {
                if (s.SymbolIndex == symbol.Index)
                {
                    if (s.Selected)
                        retList.Add(s);
                }
            }

            return retList;
        }

        /// <summary>
        /// Minimum X value of all shapes (depreciated)
        /// </summary>
        public double MinTubeX
        {
            get
            {
                // double.MaxValue when Shapes is empty; hidden shapes count too.
                var x = double.MaxValue;
                foreach (var s in Shapes)
                {
                    x = Math.Min(x, s.X);
                }

                return x;
            }
        }

        /// <summary>
        /// Minimum Y value of all shapes (depreciated)
        /// </summary>
        public double MinTubeY
        {
            get
            {
                var y = double.MaxValue;
                foreach (var s in Shapes)
                {
                    y = Math.Min(y, s.Y);
                }

                return y;
            }
        }

        /// <summary>
        /// Left most shape in an array of shapes
        /// </summary>
        /// <param name="shapes"></param>
        /// <returns></returns>
        public Shape LeftMostShape(List<Shape> shapes)
        {
            return LeftMostShape(shapes, RowDirectionEnum.All);
        }

        /// <summary>
        /// The search starts from shapes[0], whatever its visibility or direction, and replaces it
        /// only with a visible matching shape strictly further left; an empty list throws. All
        /// matches every direction.
        /// </summary>
        public Shape LeftMostShape(List<Shape> shapes, RowDirectionEnum direction)
        {
            var shape = shapes[0];
            var x = shape.X;
            foreach (var s in shapes)
            {
                if (s.Visible)
                {
                    if (s.RowDirection == direction || direction == RowDirectionEnum.All)
                    {
                        if (s.X < x)
                        {
                            x = s.X;
                            shape = s;
                        }
                    }
                }
            }

            return shape;
        }

        /// <summary>
        /// Right most shape in an array of shapes
        /// </summary>
        /// <param name="shapes"></param>
        /// <returns></returns>
        public Shape RightMostShape(List<Shape> shapes)
        {
            return RightMostShape(shapes, RowDirectionEnum.All);
        }

        public Shape RightMostShape(List<Shape> shapes, RowDirectionEnum direction)
        {
            var shape = shapes[0];
            var x = shape.X;
            foreach (var s in shapes)
            {
                if (s.Visible)
                {
                    if (s.RowDirection == direction || direction == RowDirectionEnum.All)
                    {
                        if (s.X > x)
                        {
                            x = s.X;
                            shape = s;
                        }
                    }
                }
            }

            return shape;
        }

        /// <summary>
        /// Top most shape in an array of shapes
        /// </summary>
        /// <param name="shapes"></param>
        /// <returns></returns>
        public Shape TopMostShape(List<Shape> shapes)
        {
            return TopMostShape(shapes, RowDirectionEnum.All);
        }

        /// <summary>
        /// The smallest Y is the top, since Y is stored negated from world Y.
        /// </summary>
        public Shape TopMostShape(List<Shape> shapes, RowDirectionEnum direction)
        {
            var shape = shapes[0];
            var y = shape.Y;
            foreach (var s in shapes)
            {
                if (s.Visible)
                {
                    if (s.RowDirection == direction || direction == RowDirectionEnum.All)
                    {
                        if (s.Y < y)
                        {
                            y = s.Y;
                            shape = s;
                        }
                    }
                }
            }

            return shape;
        }

        /// <summary>
        /// Bottom most shape in an array of shapes
        /// </summary>
        /// <param name="shapes"></param>
        /// <returns></returns>
        public Shape BottomMostShape(List<Shape> shapes)
        {
            return BottomMostShape(shapes, RowDirectionEnum.All);
        }

        public Shape BottomMostShape(List<Shape> shapes, RowDirectionEnum direction)
        {
            var shape = shapes[0];
            var y = shape.Y;
            foreach (var s in shapes)
            {
                if (s.Visible)
                {
                    if (s.RowDirection == direction || direction == RowDirectionEnum.All)
                    {
                        if (s.Y > y)
                        {
                            y = s.Y;
                            shape = s;
                        }
                    }
                }
            }

            return shape;
        }

        /// <summary>
        ///    Centers the point.
        /// </summary>
        /// <param name="shapes"></param>
        /// <returns></returns>
        public Point2D CenterPoint(List<Shape> shapes)
        {
            var p2 = new Point2D();

            p2.X = (RightMostShape(shapes).X - LeftMostShape(shapes).X) / 2;
            p2.Y = (RightMostShape(shapes).Y - LeftMostShape(shapes).Y) / 2;
            return p2;
        }

        public devDept.Geometry.Point2D GetShapeCentroid(List<Shape> shapes)
        {
            devDept.Geometry.Point2D point = new devDept.Geometry.Point2D();
            for (int i = 0; i < shapes.Count; i++)
            {
                point.X += shapes[i].X;
                point.Y += shapes[i].Y;
            }
            // An empty list divides 0 by 0 and gives NaN coordinates.
            int numPoints = shapes.Count;
            point.X = point.X / numPoints;
            point.Y = point.Y / numPoints;
            return point;
        }

        /// <summary>
        /// Numbers the section's selected tubes as one directional row: the row number is 1 plus
        /// the section's row offset, and the tubes count up from 1 plus its tube offset in order
        /// along their row angle (rotated level, as renumberAssignedIndicies does, and back).
        /// </summary>
        public void AssignNumberingByRowAngle(ShapeSection section)
        {
            var shapes = rotateShapes(GetSelectedShapes(section.Shapes), false);
            var row = new List<Shape>(shapes);
            row.Sort(new SectionUtilities.CompareShape());
            var cnt = section.ColIndexOffset + 1;
            foreach (var s in row)
            {
                s.RowDirection = RowDirectionEnum.ByDirection;
                s.DirectedRowIndex = section.RowIndexOffset + 1;
                s.DirectedTubeIndex = cnt++;
            }

            // row is a sorted copy, so shapes keeps its order and the rotation back turns about
            // the same first shape.
            rotateShapes(shapes, true);
        }
        
        /// <summary>
        /// Copies radius, wall loss, code, thickness and legend category from each visible shape's
        /// tube onto the shape.
        /// </summary>
        public void CategorizeShapes()
        {
            // Exceptions are swallowed, so a failure leaves later shapes with their previous
            // categories.
            try
            {
                var units = _project.Layout.UnitSet;

                // plugNumber stays −1 without legends, becomes −2 when the classifying legend has
                // no "PLG" item, and otherwise takes that item's Index; a final category equal to
                // it marks a plug.
                var plugNumber = -1;

                if (_project.Legends.Count > 0)
                {
                    if (_project.ClassifyingLegend.GetBaseItemByCode("PLG") != null)
                    {
                        plugNumber = _project.ClassifyingLegend.GetBaseItemByCode("PLG").Index;
                    }
                    else
                    {
                        plugNumber = -2;
                    }

                    // The legend is recalculated over all layout tubes before any classification
                    // is read.
                    _project.ClassifyingLegend.Calculate(_project.Layout.GetAllTubes());
                }

                // For single U-bend and multi U-tube units, bend tables are built for each layout
                // section and SetupMatchingUTubes runs before the shapes are classified.
                if (_project.Layout.Component.UnitType == TubingComponent.UnitTypeEnum.SingleUBend ||
                    _project.Layout.Component.UnitType == TubingComponent.UnitTypeEnum.MultiUTube)
                {
                    var model = new TubingComponentModel();
                    foreach (var sec in _project.Layout.Sections)
                    {
                        model.CalculateBendTable(sec);
                    }

                    model.SetupMatchingUTubes(_project.Layout.Component, 0);
                }

                foreach (var s in Shapes)
                {
                    if (s.Visible)
                    {
                        // The layout's tube linked to the shape is preferred, then the shape's own
                        // Tube; shapes with neither are left unchanged.
                        var tube = _project.Layout.GetTubeFromShape(s); //Shape is linked tube
                        if (tube == null)
                            tube = s.Tube;

                        if (tube != null)
                        {
                            // Radius from the tube's OD in image units: OD 0.75 at ImageScale
                            // 0.005 gives 75.
                            s.Radius = tube.OD / 2 * 1d / _project.ImageScale;
                            s.Percent = tube.PercentWallLoss;
                            s.Code = tube.Code;
                            s.Thickness = tube.Thickness;
                            if (_project.Layout.Component.UnitType == TubingComponent.UnitTypeEnum.SingleUBend ||
                                _project.Layout.Component.UnitType == TubingComponent.UnitTypeEnum.MultiUTube)
                            {
                                // Both flags need the section's "Match U-Tube Defects" property to
                                // be "Yes" and the section to bend to itself; the first also needs
                                // "U-Bend Inspection Type" to be "Flexible Probe". Property keys
                                // are looked up in upper case.
                                var unification = tube.Row.Section.BaseProperties
                                                      .CustomProperties["Match U-Tube Defects".ToUpper()].Value ==
                                                  "Yes" &&
                                                  tube.Row.Section.BaseProperties
                                                      .CustomProperties["U-Bend Inspection Type".ToUpper()].Value ==
                                                  "Flexible Probe" &&
                                                  tube.Row.Section.BendToSelf;
                                // override classification based on umatching setting
                                var unification2 = tube.Row.Section.BaseProperties
                                                       .CustomProperties["Match U-Tube Defects".ToUpper()].Value ==
                                                   "Yes" &&
                                                   tube.Row.Section.BendToSelf;
                                // With unification the higher of the tube's and its bend partner's
                                // classifications is shown, the from-partner checked first:
                                // partner 3 with tube 1 shows 3.
                                if (unification && tube.BendFromTube != null)
                                {
                                    if (tube.BendFromTube.Classification > tube.Classification)
                                        s.LegendCategory = tube.BendFromTube.Classification;
                                    else
                                        s.LegendCategory = tube.Classification;
                                }
                                else if (unification && tube.BendToTube != null)
                                {
                                    if (tube.BendToTube.Classification > tube.Classification)
                                        s.LegendCategory = tube.BendToTube.Classification;
                                    else
                                        s.LegendCategory = tube.Classification;
                                }
                                else if (unification2)
                                {
                                    // With only unification2, a partner classed as a plug makes
                                    // this shape a plug; otherwise the tube's own class stands.
                                    if (tube.BendFromTube != null)
                                    {
                                        if (tube.BendFromTube.Classification == plugNumber)
                                        {
                                            s.LegendCategory = plugNumber;
                                            s.IsPlug = true;
                                        }
                                        else
                                        {
                                            s.LegendCategory = tube.Classification;
                                        }
                                    }
                                    else if (tube.BendToTube != null)
                                    {
                                        if (tube.BendToTube.Classification == plugNumber)
                                        {
                                            s.LegendCategory = plugNumber;
                                            s.IsPlug = true;
                                        }
                                        else
                                        {
                                            s.LegendCategory = tube.Classification;
                                        }
                                    }
                                    else
                                    {
                                        s.LegendCategory = tube.Classification;
                                    }
                                }
                                else
                                {
                                    s.LegendCategory = tube.Classification;
                                }
                            }
                            else
                            {
                                s.LegendCategory = tube.Classification;
                            }

                            // IsPlug is recomputed from the final category, so it agrees with
                            // LegendCategory for every classified shape.
                            if (s.LegendCategory == plugNumber)
                            {
                                s.IsPlug = true;
                            }
                            else
                            {
                                s.IsPlug = false;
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
        ///    Clears this instance.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Only back-references are cleared; Shapes and Sections keep their contents.
                _project = null;
                foreach (var sec in Sections)
                {
                    sec.Layout = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Snaps rows and columns, as grouped by tolerance, onto multiples of the pattern steps
        /// measured from the first row's first shape; each step is the helper result divided by
        /// 0.05.
        /// </summary>
        public void AlignToGrid(List<Shape> shapes, int pattern, double pitch, double horzDist, double vertDist)
        {
            // get hor tolerance
            var tol = GetAverageShapeRadius(shapes) * radiusHorzToleranceFactor;

            // collect horizontal rows
            var rows = CollectHorzRows(shapes, tol);

            // get ver tolerance
            tol = GetAverageShapeRadius(shapes) * radiusVertToleranceFactor;

            // collect vertical rows
            var cls = CollectVertRows(shapes, tol);


            // get average row step
            var rowYStep = GetRowStep(pattern, pitch, vertDist) / 0.05;

            // get average col step
            var colXStep = GetColStep(pattern, pitch) / 0.05;

            // get average row offset
            var avgRowOffset = GetRowOffset(pattern, pitch) / 0.05;

            // Each row moves as a whole by its first tube. A row step of 0.5 becomes 10; with the
            // first row at 0, a row at 23 gives 2.3, rounding to 2, and moves to 20.
            var firstY = rows[0].Shapes[0].Y;
            var lastFoundY = firstY;
            foreach (var r in rows)
            {
                var curY = (r.Shapes[0].Y - firstY) / (rowYStep / 1);
                lastFoundY = firstY + Math.Round(curY) * (rowYStep / 1);
                foreach (var shp in r.Shapes)
                {
                    shp.Y = lastFoundY;
                }
            }

            // Columns are handled the same way from the first row's first tube X, each column
            // snapped by its topmost tube.
            var firstX = rows[0].Shapes[0].X;
            var lastFoundX = cls[0].X;
            foreach (var c in cls)
            {
                var curX = (c.Shapes[0].X - firstX) / (colXStep / 1);
                lastFoundX = firstX + Math.Round(curX) * (colXStep / 1);
                foreach (var shp in c.Shapes)
                {
                    shp.X = lastFoundX;
                }
            }
        }

        /// <summary>
        /// Provides lower level information for the shape itself only, unlike other project shape entities
        /// </summary>
        public class Shape
        {
            /// <summary>
            /// Diameter passed to the Add methods, stored without unit conversion.
            /// </summary>
            public double TubeDiameter;
            internal bool Flagged;

            /// <summary>
            /// Marked if intersecting
            /// </summary>
            public bool IsIntersecting;

            /// <summary>
            /// marked true so smoothing does not regenerate geometry
            /// </summary>
            public bool GeometryUpdatedFlag;

            /// <summary>
            /// Percent and Code are filled from the linked tube by CategorizeShapes.
            /// </summary>
            internal double Percent;
            internal string Code;
            internal bool Processed;
            /// <summary>
            /// rotateShapes turns a shape with a nonzero RowAngle about the list's first shape;
            /// RowDirection clears it for every direction except ByDirection.
            /// </summary>
            public double RowAngle;
            public double Thickness;
            public bool Inspected;
            /// <summary>
            /// Image units. Y is kept negated from world Y: shapes built from world points store
            /// −Y, and GetShapeFromCoord negates it back.
            /// </summary>
            public double X;
            public double Y;
            public double Z;
            /// <summary>
            /// Hidden shapes are left out of row collection and of most searches and bounds.
            /// </summary>
            public bool Visible = true;
            /// <summary>
            /// Colour as a packed ARGB integer, red by default.
            /// </summary>
            public int ColorARGB = Color.Red.ToArgb();

            /// <summary>
            /// Radius in image units; SetShapeDiameter and AlignToGridCoords4 set Radius2 alongside
            /// it.
            /// </summary>
            public double Radius = 1;
            public double Radius2 = 1;
            public double DetectedRadius = 0;
            public double Similarity = 1;
            /// <summary>
            /// Selects which of the index pairs below is the shape's current numbering, as read by
            /// GetCurrentRowNumber and GetCurrentColNumber.
            /// </summary>
            public RowDirectionEnum RowDirection = RowDirectionEnum.Horizontal;
            public RowShapeOrderEnum ShapeNumberOrder = RowShapeOrderEnum.Normal;
            public RowShapeOrderEnum RowNumberOrder = RowShapeOrderEnum.Normal;
            /// <summary>
            /// Each numbering scheme keeps its own row and tube index pair, so switching direction
            /// does not erase the others; the Collect methods read a RowIndex or ColIndex of 0 as
            /// not yet placed.
            /// </summary>
            public int RowTubeIndex = 0;
            public int ColTubeIndex = 0;
            public int RowIndex = 0;
            public int ColIndex = 0;
            /// <summary>
            /// The default name matches the default ShapeSection name.
            /// </summary>
            public string SectionName = "1";
            /// <summary>
            /// Position of the shape's section in Sections, valid after CollectSections.
            /// </summary>
            public int SectionID;
            public int AssignedRowIndex = 0;
            public int AssignedTubeIndex = 0;
            public int CircRowIndex = 0;
            public int CircShapeIndex = 0;
            public int OrderedRowIndex = 0;
            public int OrderedShapeIndex = 0;
            public int DirectedRowIndex = 0;
            public int DirectedTubeIndex = 0;
            public string XMLData = "";
            public bool IsPlug = false;
            public bool Selected = false;

            public int GridXIndex = 0;
            public int GridYIndex = 0;

            /// <summary>
            /// Centre used when Radial renumbering calls AlignRadial with the first shape's point.
            /// </summary>
            public devDept.Geometry.Point2D ReferencePoint = new Point2D(0, 0);

            /// <summary>
            /// Linked Eyeshot entity, which Clone copies through Entity.Clone.
            /// </summary>
            public Entity Entity = null;
            /// <summary>
            /// Fallback tube for CategorizeShapes when the layout has none linked to this shape.
            /// </summary>
            public RENREDOR.TubePro.Classes.Tube Tube { get; internal set; }
            /// <summary>
            /// Legend category set by CategorizeShapes, −1 until then.
            /// </summary>
            public int LegendCategory = -1;
            public int SymbolIndex = 0;
            public bool AlignedtoGrid = false;

            /// <summary>
            /// Copies positions, flags and every numbering index, but TubeDiameter, DetectedRadius,
            /// Tube, LegendCategory, AlignedtoGrid, Percent, Code and the processing flags take
            /// their defaults in the copy.
            /// </summary>
            public Shape Clone
            {
                get
                {
                    var s = new Shape
                    {
                        RowAngle = RowAngle,
                        Thickness = Thickness,
                        Visible = Visible,
                        Inspected = Inspected,
                        ColorARGB = ColorARGB,
                        X = X,
                        Y = Y,
                        Z = Z,
                        Radius = Radius,
                        Radius2 = Radius2,
                        Similarity = Similarity,
                        RowDirection = RowDirection,
                        ShapeNumberOrder = ShapeNumberOrder,
                        RowNumberOrder = RowNumberOrder,
                        RowTubeIndex = RowTubeIndex,
                        ColTubeIndex = ColTubeIndex,
                        RowIndex = RowIndex,
                        ColIndex = ColIndex,
                        SectionName = SectionName,
                        SectionID = SectionID,
                        AssignedRowIndex = AssignedRowIndex,
                        AssignedTubeIndex = AssignedTubeIndex,
                        OrderedRowIndex = OrderedRowIndex,
                        OrderedShapeIndex = OrderedShapeIndex,
                        DirectedRowIndex = DirectedRowIndex,
                        DirectedTubeIndex = DirectedTubeIndex,
                        CircRowIndex = CircRowIndex,
                        CircShapeIndex = CircShapeIndex,
                        XMLData = XMLData,
                        IsPlug = IsPlug,
                        Selected = Selected,
                        GridXIndex = GridXIndex,
                        GridYIndex = GridYIndex,
                        SymbolIndex = SymbolIndex,
                        ReferencePoint = ReferencePoint,
                        Entity = Entity != null ? (Entity)Entity.Clone() : null
                    };
                    return s;
                }
            }

            /// <summary>
            /// Only X, Y and Radius are copied; everything else, Radius2 included, keeps its
            /// default.
            /// </summary>
            public Shape GeometryClone
            {
                get
                {
                    var s = new Shape
                    {
                        X = X,
                        Y = Y,
                        Radius = Radius
                    };
                    return s;
                }
            }
        }

        public class ShapeRow
        {
            /// <summary>
            /// Row number set by GetRowsInSelection and getTubesInCircRow.
            /// </summary>
            internal int RowIndex;
            public List<Shape> Shapes = new List<Shape>();
            /// <summary>
            /// Baseline or first-member coordinates set by the grid collectors, GetHorizontalRows
            /// and GetVerticalRows.
            /// </summary>
            public double X;
            public double Y;
        }

        public class ShapeSection
        {
            /// <summary>
            /// Grid spacing in image units. AddTubeArea, ChangePitchAndPattern and Grid
            /// RowDirection set it; the grid collectors, ResetGridSizes and the ActiveSection
            /// setter read it.
            /// </summary>
            public double OriginalGridXSize = 10;
            public double OriginalGridYSize = 10;
            internal devDept.Eyeshot.Entities.Text NameLabel;
            public string Name = "1";
            /// <summary>
            /// Owning layout, cleared by Dispose.
            /// </summary>
            public ShapeLayout Layout;
            public int ID;
            /// <summary>
            /// Mean position of the section's shapes, set by CollectSections.
            /// </summary>
            public double X;
            public double Y;
            /// <summary>
            /// Rebuilt by CollectSections from Shapes.
            /// </summary>
            public List<Shape> Shapes = new List<Shape>();
            public bool Visible = true;

            /// <summary>
            /// Added to the row and tube numbers in AssignNumberingByRowAngle.
            /// </summary>
            internal int RowIndexOffset;
            internal int ColIndexOffset;

            public ShapeSection(ShapeLayout owner)
            {
                Layout = owner;
            }

            /// <summary>
            /// The first shape's direction picks ring or horizontal grouping for the whole section;
            /// an empty section throws.
            /// </summary>
            public List<ShapeRow> Rows
            {
                get
                {
                    if (Shapes[0].RowDirection == RowDirectionEnum.Circular)
                    {
                        return Layout.GetCircularRows(Shapes);
                    }

                    return Layout.GetHorizontalRows(Shapes);
                }
            }

            public List<ShapeRow> Columns
            {
                get
                {
                    if (Shapes[0].RowDirection == RowDirectionEnum.Circular)
                    {
                        return Layout.GetCircularColumns(Shapes);
                    }

                    return Layout.GetVerticalRows(Shapes);
                }
            }

            /// <summary>
            /// Y spread of the section's shapes, or 10 when it has none.
            /// </summary>
            public double Height
            {
                get
                {
                    var max = double.MinValue;
                    var min = double.MaxValue;
                    if (Shapes.Count > 0)
                    {
                        foreach (var s in Shapes)
                        {
                            min = Math.Min(s.Y, min);
                            max = Math.Max(s.Y, max);
                        }

                        return max - min;
                    }

                    return 10;
                }
            }

            public double Width
            {
                get
                {
                    var max = double.MinValue;
                    var min = double.MaxValue;
                    if (Shapes.Count > 0)
                    {
                        foreach (var s in Shapes)
                        {
                            min = Math.Min(s.X, min);
                            max = Math.Max(s.X, max);
                        }

                        return max - min;
                    }

                    return 10;
                }
            }
        }

        private class distValue
        {
            public double Value;
            public int Count;
        }

        /// <summary>
        /// Matches the stored RowIndex across every section, in Shapes order and unsorted.
        /// </summary>
        public ShapeRow Row(int index)
        {
            var row = new ShapeRow();
            foreach (var s in Shapes)
            {
                if (s.RowIndex == index)
                {
                    row.Shapes.Add(s);
                }
            }

            return row;
        }

        public List<Shape> AllOutsideShapes()
        {
            try
            {
                var shapes = new List<Shape>(); // initialize result

                return shapes;
            }
            catch
            {
                return null;
            }
        }

        public ShapeRow Column(int index)
        {
            var column = new ShapeRow();
            foreach (var s in Shapes)
            {
                if (s.ColIndex == index)
                {
                    column.Shapes.Add(s);
                }
            }

            return column;
        }

        /// <summary>
        /// One row per distinct AssignedRowIndex inside each section, sorted by assigned tube
        /// index; rows of all sections are then merged and sorted by assigned row number, so
        /// sections that reuse a number give separate rows.
        /// </summary>
        public List<ShapeRow> RowsByAssignedNumbering
        {
            get
            {
                var assignedRowsAvailable = new List<int>();
                var returnRows = new List<ShapeRow>();
                SectionUtilities.CompareShapeRow cr;
                foreach (var sec in Sections)
                {
                    assignedRowsAvailable = new List<int>();
                    var secTl = GetShapesInSection(sec.Name);
                    foreach (var s in secTl)
                    {
                        if (!assignedRowsAvailable.Contains(s.AssignedRowIndex))
                        {
                            assignedRowsAvailable.Add(s.AssignedRowIndex);
                            var sRow = new ShapeRow();
                            returnRows.Add(sRow);
                            SectionUtilities.CompareShape cs;
                            foreach (var s2 in secTl)
                            {
                                if (s2.AssignedRowIndex == s.AssignedRowIndex)
                                {
                                    sRow.Shapes.Add(s2);
                                }
                            }

                            cs = new SectionUtilities.CompareShape();
                            cs.SortOrder = SectionUtilities.CompareShape.SortOrderEnum.Asc;
                            cs.SortBy = SectionUtilities.CompareShape.SortByEnum.AssignedShapeIndex;
                            sRow.Shapes.Sort(cs);
                        }
                    }
                }

                cr = new SectionUtilities.CompareShapeRow();
                cr.SortOrder = SectionUtilities.CompareShapeRow.SortOrderEnum.Asc;
                cr.SortBy = SectionUtilities.CompareShapeRow.SortByEnum.AssignedRowIndex;
                returnRows.Sort(cr);
                return returnRows;
            }
        }

        /// <summary>
        /// int.MinValue when there are no shapes.
        /// </summary>
        public int MaxAssignedRowNumber
        {
            get
            {
                var maxIndex = int.MinValue;
                foreach (var s in Shapes)
                {
                    if (s.AssignedRowIndex > maxIndex)
                        maxIndex = s.AssignedRowIndex;
                }

                return maxIndex;
            }
        }

        /// <summary>
        /// Same grouping as Columns, by the stored ColIndex.
        /// </summary>
        public List<ShapeRow> ColumnsByAssignedNumbering
        {
            get { return GetVerticalRows(Shapes); }
        }

        public ShapeRow RowByAssignedNumbering(int index)
        {
            var row = new ShapeRow();
            foreach (var s in Shapes)
            {
                if (s.RowIndex == index)
                {
                    row.Shapes.Add(s);
                }
            }

            return row;
        }

        public ShapeRow ColumnByAssignedNumbering(int index)
        {
            var column = new ShapeRow();
            foreach (var s in Shapes)
            {
                if (s.ColIndex == index)
                {
                    column.Shapes.Add(s);
                }
            }

            return column;
        }

        public int RowCount
        {
            get { return 0; }
        }

        public List<Shape> GetVisibleShapes(List<Shape> shapes)
        {
            var shapesV = new List<Shape>();
            foreach (var s in shapes)
            {
                if (s.Visible)
                    shapesV.Add(s);
            }

            return shapesV;
        }

        /// <summary>
        /// Groups by GridYIndex, which AlignToGrid writes, with each row sorted by X and one row
        /// per distinct value.
        /// </summary>
        public List<ShapeRow> GetDirectionalRows(List<Shape> shapes)
        {
            var vals = new List<int>();
            var rows = new List<ShapeRow>();
            foreach (var s in shapes)
            {
                if (!vals.Contains(s.GridYIndex))
                {
                    vals.Add(s.GridYIndex);
                    var row = getTubesInDirectionalRow(shapes, s.GridYIndex);
                    if (row.Shapes.Count > 0)
                        rows.Add(row);
                }
            }

            var cr = new SectionUtilities.CompareShapeRow();
            cr.SortOrder = SectionUtilities.CompareShapeRow.SortOrderEnum.Asc;
            cr.SortBy = SectionUtilities.CompareShapeRow.SortByEnum.YGrid;
            rows.Sort(cr);
            return rows;
        }

        /// <summary>
        ///     Changes the pitch and pattern of the tubes within the chosen section
        /// </summary>
        /// <param name="shapes"></param>
        /// <param name="Pitch"></param>
        /// <param name="Pattern"></param>
        public void ChangePitchAndPattern(ref List<Shape> shapes, double Pitch, int Pattern, double VertDist, double HorzDist,
            bool SpecifyByPitch, double conversionFactor)
        {
            // Errors are swallowed; shapes moved before a failure stay moved.
            try
            {
                // Minimum X and Y are taken independently, so the start corner need not be a tube.
                double startX = shapes[0].X;
                double startY = shapes[0].Y;
                foreach (var s in shapes)
                {
                    //find minimum level tubes;
                    startX = Math.Min(s.X, startX);
                    startY = Math.Min(s.Y, startY);
                }

                // Distances go into project units here, and the steps into image units next.
                Pitch /= conversionFactor;
                VertDist /= conversionFactor;
                HorzDist /= conversionFactor;
                var rStep = GetRowStep(Pattern, Pitch, VertDist)/_project.ImageScale;
                // Half the column step, matching the grid X size AddTubeArea stores.
                var cStep = GetColStep(Pattern, Pitch)/2/_project.ImageScale;
                var offSet = GetRowOffset(Pattern, Pitch)/_project.ImageScale;

                VertDist /= _project.ImageScale;
                HorzDist /= _project.ImageScale;
                if (SpecifyByPitch)
                {
                    // The first shape's SectionID locates the section, so CollectSections must be
                    // current.
                    Sections[shapes[0].SectionID].OriginalGridXSize = cStep;
                    Sections[shapes[0].SectionID].OriginalGridYSize = rStep;
                }
                else
                {
                    Sections[shapes[0].SectionID].OriginalGridXSize = HorzDist;
                    Sections[shapes[0].SectionID].OriginalGridYSize = VertDist;
                }

                if (SpecifyByPitch)
                {
                    // In pitch mode AlignToGrid first refreshes GridXIndex and GridYIndex from the
                    // current positions.
                    AlignToGrid(shapes);
                }

                // Tight regrouping with tolerance 0.1 refreshes RowIndex and ColIndex.
                CollectHorzRows(shapes, 0.1);
                CollectVertRows(shapes, 0.1);
                foreach (var s in shapes)
                {
                    var ro = 0.0;
                    if (SpecifyByPitch)
                    {
                        // Positions are rebuilt from the 1-based grid indices, so the first column
                        // and row sit one step from the start corner: GridXIndex 1, cStep 50 and
                        // startX 100 give X 150.
                        s.X = s.GridXIndex * cStep + ro + startX;
                        s.Y = startY + rStep * s.GridYIndex;
                    }
                    else
                    {
                        s.X = startX + s.GridXIndex * HorzDist;
                        s.Y = startY + s.GridYIndex * VertDist;
                    }
                }

                // Indices and section centres are refreshed for the new positions.
                AlignToGrid(shapes);
                CollectSections();
            }
            catch
            {
            }
        }

        private List<Shape> rotateShapes(List<Shape> shapes, bool negativeRotation)
        {
            //align rows by angle
            var ref1 = new PointF((float)shapes[0].X, (float)shapes[0].Y);
            // Every shape turns by its own RowAngle about the first shape; shapes with angle 0 are
            // not touched.
            foreach (var s in shapes)
            {
                if (s.RowAngle != 0)
                {
                    var s1 = new PointF((float)s.X, (float)s.Y);
                    var s2 = new PointF();
                    if (negativeRotation)
                        s2 = SectionUtilities.RotatePoint(s1, ref1, -s.RowAngle);
                    else
                        s2 = SectionUtilities.RotatePoint(s1, ref1, s.RowAngle);
                    // Coordinates pass through PointF, so rotated shapes keep single precision
                    // only.
                    s.X = s2.X;
                    s.Y = s2.Y;
                }
            }

            return shapes;
        }

        public List<ShapeRow> GetHorizontalRows(List<Shape> shapes)
        {
            var vals = new List<int>();
            var rows = new List<ShapeRow>();

            // Hidden shapes start no row, but the row builders do not check visibility, so they
            // still join a row a visible shape started.
            foreach (var s in shapes)
            {
                if (s.Visible)
                {
                    // With the project's ForceT5GridAlignmentDuringInit flag, rows come from
                    // AssignedRowIndex and take only Grid and Assigned shapes; otherwise from
                    // RowIndex, leaving out Circular shapes.
                    if (_project.ForceT5GridAlignmentDuringInit)
                    {
                        if (!vals.Contains(s.AssignedRowIndex))
                        {
                            vals.Add(s.AssignedRowIndex);
                            var row = getAssignedTubesInRow(shapes, s.AssignedRowIndex);
                            if (row.Shapes.Count > 0)
                            {
                                row.Y = row.Shapes[0].Y;
                                rows.Add(row);
                            }
                        }
                    }
                    else
                    {
                        if (s.RowDirection != RowDirectionEnum.Circular)
                        {
                            if (!vals.Contains(s.RowIndex))
                            {
                                vals.Add(s.RowIndex);
                                var row = getTubesInRow(shapes, s.RowIndex);
                                if (row.Shapes.Count > 0)
                                {
                                    // A row's Y is its leftmost member's Y, and rows are then
                                    // sorted by it.
                                    row.Y = row.Shapes[0].Y;
                                    rows.Add(row);
                                }
                            }
                        }
                    }
                }
            }

            var cr = new SectionUtilities.CompareShapeRow();
            cr.SortOrder = SectionUtilities.CompareShapeRow.SortOrderEnum.Asc;
            cr.SortBy = SectionUtilities.CompareShapeRow.SortByEnum.Y;
            rows.Sort(cr);
            return rows;
        }

        public List<ShapeRow> GetCircularRows(List<Shape> shapes)
        {
            var vals = new List<int>();
            var rows = new List<ShapeRow>();
            foreach (var s in shapes)
            {
                // Circular shapes are grouped by the ring number held in RowIndex.
                if (s.RowDirection == RowDirectionEnum.Circular)
                {
                    if (!vals.Contains(s.RowIndex))
                    {
                        vals.Add(s.RowIndex);
                        var row = getTubesInCircRow(shapes, s.RowIndex);
                        if (row.Shapes.Count > 0)
                        {
                            row.Y = row.Shapes[0].Y;
                            rows.Add(row);
                        }
                    }
                }
            }

            var cr = new SectionUtilities.CompareShapeRow();
            cr.SortOrder = SectionUtilities.CompareShapeRow.SortOrderEnum.Asc;
            cr.SortBy = SectionUtilities.CompareShapeRow.SortByEnum.Y;
            rows.Sort(cr);
            return rows;
        }

        public List<ShapeRow> GetVerticalRows(List<Shape> shapes)
        {
            var vals = new List<int>();
            var rows = new List<ShapeRow>();

            foreach (var s in shapes)
            {
                // Hidden shapes are included; columns are grouped by the stored ColIndex and
                // sorted by the topmost member's X.
                if (s.RowDirection != RowDirectionEnum.Circular)
                {
                    if (!vals.Contains(s.ColIndex))
                    {
                        vals.Add(s.ColIndex);
                        var row = getTubesInColumn(shapes, s.ColIndex);
                        if (row.Shapes.Count > 0)
                        {
                            row.X = row.Shapes[0].X;
                            rows.Add(row);
                        }
                    }
                }
            }

            var cr = new SectionUtilities.CompareShapeRow();
            cr.SortOrder = SectionUtilities.CompareShapeRow.SortOrderEnum.Asc;
            cr.SortBy = SectionUtilities.CompareShapeRow.SortByEnum.X;
            rows.Sort(cr);
            return rows;
        }

        public List<ShapeRow> GetCircularColumns(List<Shape> shapes)
        {
            var vals = new List<int>();
            var rows = new List<ShapeRow>();

            foreach (var s in shapes)
            {
                if (s.RowDirection == RowDirectionEnum.Circular)
                {
                    if (!vals.Contains(s.ColIndex))
                    {
                        vals.Add(s.ColIndex);
                        var row = getTubesInCircColumn(shapes, s.ColIndex);
                        if (row.Shapes.Count > 0)
                        {
                            row.X = row.Shapes[0].X;
                            rows.Add(row);
                        }
                    }
                }
            }

            var cr = new SectionUtilities.CompareShapeRow();
            cr.SortOrder = SectionUtilities.CompareShapeRow.SortOrderEnum.Asc;
            cr.SortBy = SectionUtilities.CompareShapeRow.SortByEnum.X;
            rows.Sort(cr);
            return rows;
        }

        private ShapeRow getTubesInDirectionalRow(List<Shape> shapes, int index)
        {
            var row = new ShapeRow();
            foreach (var s in shapes)
            {
                if (s.GridYIndex == index)
                {
                    row.Shapes.Add(s);
                }
            }

            var cs = new SectionUtilities.CompareShape();
            cs.SortOrder = SectionUtilities.CompareShape.SortOrderEnum.Asc;
            cs.SortBy = SectionUtilities.CompareShape.SortByEnum.X;
            row.Shapes.Sort(cs);
            return row;
        }

        private ShapeRow getTubesInRow(List<Shape> shapes, int index)
        {
            var cs = new SectionUtilities.CompareShape();
            cs.SortOrder = SectionUtilities.CompareShape.SortOrderEnum.Asc;
            cs.SortBy = SectionUtilities.CompareShape.SortByEnum.X;

            var row = new ShapeRow();
            foreach (var s in shapes)
            {
                if (s.RowDirection != RowDirectionEnum.Circular && s.RowIndex == index)
                {
                    // row.Y ends as the last match's Y; GetHorizontalRows overwrites it after the
                    // sort.
                    row.Y = s.Y;
                    row.Shapes.Add(s);
                }
            }


            row.Shapes.Sort(cs);
            return row;
        }

        private ShapeRow getAssignedTubesInRow(List<Shape> shapes, int index)
        {
            var cs = new SectionUtilities.CompareShape();
            cs.SortOrder = SectionUtilities.CompareShape.SortOrderEnum.Asc;
            cs.SortBy = SectionUtilities.CompareShape.SortByEnum.X;

            var row = new ShapeRow();
            foreach (var s in shapes)
            {
                // Only Grid and Assigned shapes count here.
                if (s.RowDirection == RowDirectionEnum.Grid || s.RowDirection == RowDirectionEnum.Assigned)
                {
                    if (s.AssignedRowIndex == index)
                    {
                        row.Y = s.Y;
                        row.Shapes.Add(s);
                    }
                }
            }


            row.Shapes.Sort(cs);

            return row;
        }


        private ShapeRow getTubesInCircRow(List<Shape> shapes, int index)
        {
            try
            {
                var cs = new SectionUtilities.CompareShape();
                cs.SortOrder = SectionUtilities.CompareShape.SortOrderEnum.Asc;
                cs.SortBy = SectionUtilities.CompareShape.SortByEnum.X;

                var row = new ShapeRow();
                // The ring number, which Populate orders the layout's rows by.
                row.RowIndex = index;
                foreach (var s in shapes)
                {
                    if (s.RowDirection == RowDirectionEnum.Circular && s.RowIndex == index)
                    {
                        row.Y = s.Y;
                        row.Shapes.Add(s);
                    }
                }

                try
                {
                    row.Shapes.Sort(cs);
                }
                catch
                {
                }


                return row;
            }
            catch
            {
                return null;
            }
        }

        private ShapeRow getTubesInColumn(List<Shape> shapes, int index)
        {
            var cs = new SectionUtilities.CompareShape();
            cs.SortOrder = SectionUtilities.CompareShape.SortOrderEnum.Asc;
            cs.SortBy = SectionUtilities.CompareShape.SortByEnum.Y;

            var row = new ShapeRow();
            foreach (var s in shapes)
            {
                if (s.RowDirection != RowDirectionEnum.Circular && s.ColIndex == index)
                {
                    row.X = s.X;
                    row.Shapes.Add(s);
                }
            }


            row.Shapes.Sort(cs);
            return row;
        }

        private ShapeRow getTubesInCircColumn(List<Shape> shapes, int index)
        {
            var cs = new SectionUtilities.CompareShape();
            cs.SortOrder = SectionUtilities.CompareShape.SortOrderEnum.Asc;
            cs.SortBy = SectionUtilities.CompareShape.SortByEnum.Y;

            var row = new ShapeRow();
            foreach (var s in shapes)
            {
                if (s.RowDirection == RowDirectionEnum.Circular && s.ColIndex == index)
                {
                    row.X = s.X;
                    row.Shapes.Add(s);
                }
            }

            try
            {
                row.Shapes.Sort(cs);
            }
            catch
            {
            }


            return row;
        }

        public List<ShapeRow> GetRowsInSelection(List<Shape> shapes)
        {
            // A selection whose first shape has a larger Y than its last takes the descending
            // branch below.
            var dir = SectionUtilities.CompareRow.SortOrderEnum.Asc;
            if (shapes.Count > 1)
            {
                if (shapes[0].Y > shapes.Last().Y)
                    dir = SectionUtilities.CompareRow.SortOrderEnum.Desc;
            }

            var cnt = new List<int>();
            foreach (var s in shapes)
            {
                // Each shape's row number is read through its own RowDirection.
                var itm = GetCurrentRowNumber(s);
                if (!cnt.Contains(itm))
                    cnt.Add(itm);
            }

            // Rows are built in ascending row number.
            cnt.Sort();
            var rows = new List<ShapeRow>();
            foreach (var i in cnt)
            {
                var r = new ShapeRow();
                foreach (var s in shapes)
                {
                    if (GetCurrentRowNumber(s) == i)
                    {
                        r.Shapes.Add(s);
                    }
                }

                r.RowIndex = i;
                rows.Add(r);
            }

            if (dir == SectionUtilities.CompareRow.SortOrderEnum.Desc)
            {
                var cs = new SectionUtilities.CompareShapeRow();
                cs.SortBy = SectionUtilities.CompareShapeRow.SortByEnum.Y;
                cs.SortOrder = SectionUtilities.CompareShapeRow.SortOrderEnum.Desc;
                rows.Sort(cs);
            }

            return rows;
        }

        public List<ShapeRow> GetColumnsInSelection(List<Shape> shapes)
        {
            var dir = SectionUtilities.CompareRow.SortOrderEnum.Asc;
            if (shapes.Count > 1)
            {
                if (shapes[0].X > shapes.Last().X)
                    dir = SectionUtilities.CompareRow.SortOrderEnum.Desc;
            }

            var cnt = new List<int>();
            foreach (var s in shapes)
            {
                // Same as GetRowsInSelection with column numbers, the direction taken from X.
                var itm = GetCurrentColNumber(s);
                if (!cnt.Contains(itm))
                    cnt.Add(itm);
            }

            cnt.Sort();
            var rows = new List<ShapeRow>();
            foreach (var i in cnt)
            {
                var r = new ShapeRow();
                foreach (var s in shapes)
                {
                    if (GetCurrentColNumber(s) == i)
                    {
                        r.Shapes.Add(s);
                    }
                }

                r.RowIndex = i;
                rows.Add(r);
            }

            if (dir == SectionUtilities.CompareRow.SortOrderEnum.Desc)
            {
                var cs = new SectionUtilities.CompareShapeRow();
                cs.SortBy = SectionUtilities.CompareShapeRow.SortByEnum.X;
                cs.SortOrder = SectionUtilities.CompareShapeRow.SortOrderEnum.Desc;
                rows.Sort(cs);
            }

            return rows;
        }

        /// <summary>
        ///    RowDirections.
        /// </summary>
        public enum RowDirectionEnum : int
        {
            Horizontal = 0,
            Vertical = 1,
            Assigned = 2,
            Ordered = 3,
            Radial = 4,
            ByDirection = 5,
            Circular = 6,
            Grid = 7,
            /// <summary>
            /// The LeftMostShape, RightMostShape, TopMostShape and BottomMostShape searches take
            /// All as any direction.
            /// </summary>
            All = 8
        }

        public enum RowShapeOrderEnum : int
        {
            Normal = 0,
            Reversed = 1
        }

        public enum HorizontalAlignementEnum : int
        {
            None = 0,
            Top = 1,
            Middle = 2,
            Bottom = 3,
            Left = 4,
            Center = 5,
            Right = 6
        }

        public enum VerticalAlignmentEnum : int
        {
            None = 0,
            Left = 1,
            Center = 2,
            Right = 3,
            Top = 4,
            Middle = 5,
            Bottom = 6
        }

        public RowDirectionEnum GetSectionRowDirection(string sectionName)
        {
            try
            {
                // The first shape's direction stands for the section; an empty section throws
                // inside the try and gives Horizontal.
                return GetShapesInSection(sectionName)[0].RowDirection;
            }
            catch
            {
                return RowDirectionEnum.Horizontal;
            }
        }

        /// <summary>
        /// Sets the row direction numbering scheme to the selected tubes within the chosen section
        /// </summary>
        /// <param name="sectionName"></param>
        /// <param name="direction"></param>
        public void RowDirection(string sectionName, RowDirectionEnum direction)
        {
            RowDirection(GetShapesInSection(sectionName), direction);
        }

        /// <summary>
        /// Switches the numbering scheme of the passed shapes; renumbering itself happens in
        /// Organize, except that Assigned snapshots the current numbers here.
        /// </summary>
        public void RowDirection(List<Shape> shapes, RowDirectionEnum direction)
        {
            CurrentRowDirection = direction;
            foreach (var s in shapes)
            {
                if (s.RowDirection != RowDirectionEnum.Circular)
                {
                    // Assigned is filled before RowDirection changes, so GetCurrentRowNumber still
                    // reads the old scheme's numbers.
                    if (direction == RowDirectionEnum.Assigned)
                    {
                        s.AssignedRowIndex = GetCurrentRowNumber(s);
                        s.AssignedTubeIndex = GetCurrentColNumber(s);
                    }

                    s.RowDirection = direction;
                    // RowAngle is cleared for every direction except ByDirection; Circular shapes
                    // are skipped entirely.
                    if (direction != RowDirectionEnum.ByDirection)
                    {
                        s.RowAngle = 0;
                    }
                }
            }


            //reset grid based on new row direction
            if (direction == RowDirectionEnum.Grid)
            {
                // With the project flag set GetHorizontalRows groups by AssignedRowIndex,
                // otherwise by RowIndex.
                var rows = GetHorizontalRows(shapes);
                // Grid spacing is taken from the gap between the first two rows and the first two
                // columns, when there are two.
                if (rows.Count > 1)
                    Sections[shapes[0].SectionID].OriginalGridYSize = Math.Abs(rows[1].Shapes[0].Y - rows[0].Shapes[0].Y);
                rows = GetVerticalRows(shapes);
                if (rows.Count > 1)
                    Sections[shapes[0].SectionID].OriginalGridXSize = Math.Abs(rows[1].Shapes[0].X - rows[0].Shapes[0].X);
                try
                {
                    if (_project.Layout.Section(shapes[0].SectionName) != null)
                    {
                        // Both views of the layout section reset their grid defaults; errors are
                        // swallowed.
                        _project.Layout.Section(shapes[0].SectionName).Views[0].SetDefaultGridValues();
                        _project.Layout.Section(shapes[0].SectionName).Views[1].SetDefaultGridValues();
                    }
                }
                catch
                {
                }
            }
            else if (direction == RowDirectionEnum.Vertical || direction == RowDirectionEnum.Horizontal)
            {
                try
                {
                    if (_project.Layout.Section(shapes[0].SectionName) != null)
                    {
                        _project.Layout.Section(shapes[0].SectionName).Views[0].SetDefaultVertHorzValues();
                        _project.Layout.Section(shapes[0].SectionName).Views[1].SetDefaultVertHorzValues();
                    }
                }
                catch
                {
                }
            }
        }

        public int GetCurrentRowNumber(Shape t)
        {
            switch (t.RowDirection)
            {
                case RowDirectionEnum.Horizontal:
                    return t.RowIndex;
                case RowDirectionEnum.Vertical:
                    // A Vertical scheme treats columns as rows.
                    return t.ColIndex;
                case RowDirectionEnum.Assigned:
                    return t.AssignedRowIndex;
                case RowDirectionEnum.Grid:
                    return t.AssignedRowIndex;
                case RowDirectionEnum.Circular:
                    return t.CircRowIndex;
                case RowDirectionEnum.ByDirection:
                    return t.DirectedRowIndex;
                default:
                    // Ordered and Radial read the assigned indices.
                    return t.AssignedRowIndex;
            }
        }

        public int GetCurrentColNumber(Shape t)
        {
            switch (t.RowDirection)
            {
                case RowDirectionEnum.Horizontal:
                    return t.RowTubeIndex;
                case RowDirectionEnum.Vertical:
                    return t.ColTubeIndex;
                case RowDirectionEnum.Assigned:
                    return t.AssignedTubeIndex;
                case RowDirectionEnum.Grid:
                    return t.AssignedTubeIndex;
                case RowDirectionEnum.Circular:
                    // Circular tube numbers come from ColTubeIndex.
                    return t.ColTubeIndex;
                case RowDirectionEnum.ByDirection:
                    return t.DirectedTubeIndex;
                default:
                    return t.AssignedTubeIndex;
            }
        }

        public void RowOrder(string sectionName, RowShapeOrderEnum order)
        {
            RowOrder(GetShapesInSection(sectionName), order);
        }

        public void RowOrder(List<Shape> shapes, RowShapeOrderEnum order)
        {
            // Only the flags change; Organize renumbers with them.
            CurrentRowOrder = order;
            foreach (var s in shapes)
            {
                s.RowNumberOrder = order;
            }
        }

        public void ShapeOrder(string sectionName, RowShapeOrderEnum order)
        {
            ShapeOrder(GetShapesInSection(sectionName), order);
        }

        public void ShapeOrder(List<Shape> shapes, RowShapeOrderEnum order)
        {
            CurrentTubeOrder = order;
            foreach (var s in shapes)
            {
                s.ShapeNumberOrder = order;
            }
        }

        // Assigned through Numbering Offset, or ByDirection as a directional row.
        private static bool numberedByHand(Shape s)
        {
            return s.RowDirection == RowDirectionEnum.Assigned || s.RowDirection == RowDirectionEnum.ByDirection;
        }

        /// <summary>
        /// Writes the numbering for one section's shapes in the given scheme; Organize calls it
        /// once per section.
        /// </summary>
        private void renumberAssignedIndicies(List<Shape> shapes, RowDirectionEnum direction,
            RowShapeOrderEnum rowOrder, RowShapeOrderEnum tubeOrder)
        {
            foreach (var s in shapes)
            {
                // Shapes numbered by hand keep their numbering, as the cases below expect; a Grid
                // section takes them back, since its rows hold Grid shapes only.
                if (!numberedByHand(s) || direction == RowDirectionEnum.Grid)
                    s.RowDirection = direction;
            }

            // Shapes with a nonzero RowAngle are turned level before grouping and turned back at
            // the end.
            shapes = rotateShapes(shapes, false);

            #region Assign Numbering to Tubes, Based on Selected Direction

            switch (direction)
            {
                case RowDirectionEnum.ByDirection:
                    // ByDirection rows come from GridYIndex; with three rows in reversed row order
                    // the first row is numbered 3.
                    var actualRows = GetDirectionalRows(shapes);
                    var cnt = 1;
                    if (rowOrder == RowShapeOrderEnum.Reversed)
                    {
                        cnt = actualRows.Count;
                    }

                    foreach (var row in actualRows)
                    {
                        var cnt2 = 1;
                        if (tubeOrder == RowShapeOrderEnum.Reversed)
                        {
                            cnt2 = row.Shapes.Count;
                        }

                        foreach (var s in row.Shapes)
                        {
                            s.RowIndex = cnt;
                            s.RowTubeIndex = cnt2;
                            if (s.RowDirection !=
                                RowDirectionEnum.Assigned) //keep primary index for original coordinates
                            {
                                s.DirectedRowIndex = cnt;
                                s.DirectedTubeIndex = cnt2;
                                s.AssignedRowIndex = cnt;
                                s.AssignedTubeIndex = cnt2;
                            }

                            if (tubeOrder == RowShapeOrderEnum.Reversed)
                            {
                                cnt2--;
                            }
                            else
                            {
                                cnt2++;
                            }
                        }

                        if (rowOrder == RowShapeOrderEnum.Reversed)
                        {
                            cnt--;
                        }
                        else
                        {
                            cnt++;
                        }
                    }

                    break;
                case RowDirectionEnum.Radial:
                    // Rings are centred on the first shape's ReferencePoint.
                    AlignRadial(shapes, shapes[0].ReferencePoint);
                    break;
                case RowDirectionEnum.Ordered:
                    // Normal row order numbers everything as one row 1, running row by row left to
                    // right, so two rows of three give 1 to 6; reversed tube order counts down
                    // from shapes.Count.
                    if (rowOrder == RowShapeOrderEnum.Normal)
                    {
                        var rw = GetHorizontalRows(shapes);
                        if (tubeOrder == RowShapeOrderEnum.Reversed)
                        {
                            var ind = shapes.Count;
                            foreach (var row in rw)
                            {
                                foreach (var s in row.Shapes.ToList())
                                {
                                    // Assigned shapes are skipped, but the reversed start still
                                    // counts them, so its lowest number can exceed 1.
                                    if (s.RowDirection != RowDirectionEnum.Assigned)
                                    {
                                        s.AssignedRowIndex = 1;
                                        s.AssignedTubeIndex = ind;
                                        s.OrderedRowIndex = 1;
                                        s.OrderedShapeIndex = ind;
                                        ind--;
                                    }
                                }
                            }
                        }
                        else
                        {
                            var ind = 1;
                            foreach (var row in rw)
                            {
                                foreach (var s in row.Shapes.ToList())
                                {
                                    if (s.RowDirection != RowDirectionEnum.Assigned)
                                    {
                                        s.AssignedRowIndex = 1;
                                        s.AssignedTubeIndex = ind;
                                        s.OrderedRowIndex = 1;
                                        s.OrderedShapeIndex = ind;
                                        ind++;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Reversed row order numbers column by column from GetVerticalRows
                        // instead.
                        var sc = new SectionUtilities.CompareShape();
                        if (tubeOrder == RowShapeOrderEnum.Reversed)
                        {
                            sc.SortOrder = SectionUtilities.CompareShape.SortOrderEnum.Asc;
                        }
                        else
                        {
                            sc.SortOrder = SectionUtilities.CompareShape.SortOrderEnum.Desc;
                        }

                        sc.SortBy = SectionUtilities.CompareShape.SortByEnum.X;
                        shapes.Sort(sc);
                        var rw = GetVerticalRows(shapes);
                        if (tubeOrder == RowShapeOrderEnum.Reversed)
                        {
                            var ind = shapes.Count;
                            foreach (var row in rw)
                            {
                                foreach (var s in row.Shapes.ToList())
                                {
                                    if (s.RowDirection != RowDirectionEnum.Assigned)
                                    {
                                        s.AssignedRowIndex = 1;
                                        s.AssignedTubeIndex = ind;
                                        s.OrderedRowIndex = 1;
                                        s.OrderedShapeIndex = ind;
                                        ind--;
                                    }
                                }
                            }
                        }
                        else
                        {
                            var ind = 1;
                            foreach (var row in rw)
                            {
                                foreach (var s in row.Shapes.ToList())
                                {
                                    if (s.RowDirection != RowDirectionEnum.Assigned)
                                    {
                                        s.AssignedRowIndex = 1;
                                        s.AssignedTubeIndex = ind;
                                        s.OrderedRowIndex = 1;
                                        s.OrderedShapeIndex = ind;
                                        ind++;
                                    }
                                }
                            }
                        }
                    }

                    break;
                // Horizontal regroups by tolerance, refreshing RowIndex, and numbers rows top to
                // bottom or, reversed, bottom to top, with tubes left to right or reversed.
                case RowDirectionEnum.Horizontal:
                    //requires calculations for angled rows
                    var hrows = CollectHorzRows(shapes, GetAverageShapeRadius(shapes) * radiusHorzToleranceFactor);
                    var trCnt = 1;
                    if (rowOrder == RowShapeOrderEnum.Reversed)
                    {
                        trCnt = hrows.Count;
                    }

                    foreach (var row in hrows)
                    {
                        var tr = 1;
                        if (tubeOrder == RowShapeOrderEnum.Reversed)
                        {
                            tr = row.Shapes.Count;
                        }

                        foreach (var s in row.Shapes)
                        {
                            s.RowAngle = 0;
                            s.RowIndex = trCnt;
                            s.RowTubeIndex = tr;
                            if (tubeOrder == RowShapeOrderEnum.Reversed)
                            {
                                tr--;
                            }
                            else
                            {
                                tr++;
                            }
                        }

                        if (rowOrder == RowShapeOrderEnum.Reversed)
                        {
                            trCnt--;
                        }
                        else
                        {
                            trCnt++;
                        }
                    }

                    break;
                case RowDirectionEnum.Vertical:
                    var cc = new SectionUtilities.CompareShape();
                    cc.SortOrder = SectionUtilities.CompareShape.SortOrderEnum.Asc;
                    cc.SortBy = SectionUtilities.CompareShape.SortByEnum.X;
                    shapes.Sort(cc);
                    // Vertical uses the ColIndex already stored by the AlignToGrid in Organize and
                    // numbers each column from the top after sorting it by Y.
                    var vrows = GetVerticalRows(shapes);
                    var cCnt = 1;
                    if (rowOrder == RowShapeOrderEnum.Reversed)
                    {
                        cCnt = vrows.Count;
                    }

                    foreach (var row in vrows)
                    {
                        cc.SortBy = SectionUtilities.CompareShape.SortByEnum.Y;
                        row.Shapes.Sort(cc);
                        var tr = 1;
                        if (tubeOrder == RowShapeOrderEnum.Reversed)
                        {
                            tr = row.Shapes.Count;
                        }

                        foreach (var s in row.Shapes)
                        {
                            s.RowAngle = 0;
                            s.ColIndex = cCnt;
                            s.ColTubeIndex = tr;
                            if (tubeOrder == RowShapeOrderEnum.Reversed)
                            {
                                tr--;
                            }
                            else
                            {
                                tr++;
                            }
                        }

                        if (rowOrder == RowShapeOrderEnum.Reversed)
                        {
                            cCnt--;
                        }
                        else
                        {
                            cCnt++;
                        }
                    }

                    break;
                case RowDirectionEnum.Circular:
                    foreach (var s in shapes)
                    {
                        if (s.RowDirection == RowDirectionEnum.Circular)
                        {
                            // Circular copies ring and tube numbers into the assigned pair.
                            s.AssignedRowIndex = s.CircRowIndex;
                            s.AssignedTubeIndex = s.CircShapeIndex;
                        }
                    }

                    break;
                case RowDirectionEnum.Grid:
                    int rcnt1 = 1;
                    // GridRows and GridColumns both write RowIndex; the row loop below writes it
                    // last with the row ordinal.
                    List<ShapeRow> grows = GridRows(shapes);
                    int rcnt1Max = grows.Count;
                    List<ShapeRow> gcols = GridColumns(shapes);
                    int colcnt = gcols.Count;
                    // Reversed row order is taken from the first shape only.
                    if (shapes[0].RowNumberOrder == RowShapeOrderEnum.Reversed)
                    {
                        rcnt1 = rcnt1Max;
                    }

                    int ccnt = 1;
                    foreach (var row in grows)
                    {
                        int tcnt = 1;

                        foreach (var s in row.Shapes)
                        {
                            if (s.RowNumberOrder == RowShapeOrderEnum.Normal)
                            {
                                s.AssignedRowIndex = rcnt1;
                            }
                            else
                            {
                                s.AssignedRowIndex = rcnt1;
                            }

                            // RowTubeIndex is the position in the row and RowIndex the row's
                            // ordinal.
                            s.RowTubeIndex = tcnt;
                            s.RowIndex = ccnt;
                            tcnt++;
                        }

                        if (shapes[0].RowNumberOrder == RowShapeOrderEnum.Reversed)
                        {
                            rcnt1--;
                        }
                        else
                        {
                            rcnt1++;
                        }

                        ccnt++;
                    }

                    int ccnt1 = 1;
                    if (shapes[0].ShapeNumberOrder == RowShapeOrderEnum.Reversed)
                    {
                        ccnt1 = colcnt;
                    }

                    {
                        foreach (var col in gcols)
                        {
                            foreach (var s in col.Shapes)
                            {
                                if (s.ShapeNumberOrder == RowShapeOrderEnum.Normal)
                                {
                                    // Tube numbers follow column position, and empty baselines
                                    // still take a number: with baselines 1 to 5 and the third
                                    // empty, the fourth column's tubes get 4.
                                    s.AssignedTubeIndex = ccnt1;
                                }
                                else
                                {
                                    s.AssignedTubeIndex = ccnt1;
                                }
                            }

                            if (shapes[0].ShapeNumberOrder == RowShapeOrderEnum.Reversed)
                            {
                                ccnt1--;
                            }
                            else
                            {
                                ccnt1++;
                            }
                        }

                        break;
                    }
            }

            #endregion

            // Turns shapes back by their RowAngle about the first shape of the list as it now
            // stands.
            shapes = rotateShapes(shapes, true);
        }


        public List<string> SectionNames
        {
            get
            {
                var names = new List<string>();
                foreach (var s in Sections)
                {
                    names.Add(s.Name);
                }

                return names;
            }
        }

        /// <summary>
        /// One ring for AddCircularTubeArea: NumTubes evenly spaced on a ring of Diameter, given in
        /// input units before conversionFactor, starting AngleDegOffset degrees round.
        /// </summary>
        public class CircularRow
        {
            public int Index;
            public int NumTubes;
            public double Diameter;
            public double AngleDegOffset;
        }
    }
}
