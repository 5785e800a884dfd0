/*
 * Draws the 2D overlays of the tube editor viewport with OpenGL and the Eyeshot render context: a
 * status line of tube and grid figures, a symbol legend, a diameter and thickness colour legend,
 * grid and centre guides, a snapped cursor cross, and per-edit-mode previews of the line,
 * rectangle or polygon being drawn. DrawOverlay runs every frame and hands control to
 * grid_DrawOverlay when the tube grid is in use. grid_EditMode must run when the mode changes,
 * because the preview reads the click lists, NumClicks, markOnlyExisting and ghostShape that it
 * resets. The thickness legend relies on CreateThicknessColorLegend having filled
 * ThicknessLegendItems, whose colours come from getColorFromPalette and GetGradientColors.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using devDept.Graphics;
using RENREDOR.TubePro.Classes;

namespace TubeProUI
{
    public partial class TubeEditorViewport : devDept.Eyeshot.ViewportLayout
    {
        /// <summary>
        /// Flips the Selected flag of every shape in the project layout and rebuilds selEntities to
        /// hold only the shapes that end up selected.
        /// </summary>
        public void InvertSelection(string sectionName = "")
        {
            // A new list replaces the old one, so entities selected before the call but now
            // deselected drop out.
            selEntities = new List<devDept.Eyeshot.Entities.Entity>();
            foreach (ShapeLayout.Shape shape in _project.ShapeLayout.Shapes)
            {
                shape.Selected = !shape.Selected;
                if (shape.Selected)
                {
                    selEntities.Add(shape.Entity);
                }
            }
        }

        /// <summary>
        /// Draws a two-header legend at (x, y), then one row per classifying item going down the
        /// screen, since each row lowers y by rowHeight.
        /// </summary>
        private void drawLegend(GUI.Legend legend, int x, int y)
        {
            // The longest caption, in characters, sets the width of the caption column.
            int maxChar = 0;
            foreach (GUI.Legend.BaseItem itm in legend.BaseItems)
            {
                maxChar = System.Math.Max(itm.Item.Caption.Length, maxChar);
            }

            OpenGL.gl.Disable(OpenGL.gl.COLOR_LOGIC_OP);
            if (string.IsNullOrEmpty(legend.DescriptionText))
            {
                legend.DescriptionText = "DESC";
            }
            // DrawText returns the drawn size, which is used to estimate an average character
            // width for the legend font.
            System.Drawing.Size txtSize = this.DrawText(x, y, legend.DescriptionText, legend.Font, this.TextColor, System.Drawing.ContentAlignment.BottomLeft);
            // Example: if "DESC" is drawn 40 pixels wide, p is 10 pixels per character.
            double p = (txtSize.Width / (double)legend.DescriptionText.Length);
            // With p = 10 and a longest caption of 12 characters, the caption column is 120 pixels
            // wide.
            int col1Width = maxChar * (int)p;

            // Rows are spaced a quarter taller than the text, so a 16-pixel text height gives
            // 20-pixel rows.
            int rowHeight = (int)(txtSize.Height * 1.25f);
            // col1Width is zero when every caption is empty or p is under one pixel; 100 pixels is
            // used instead.
            if (col1Width == 0) col1Width = 100;
            // The quantity header sits past the caption column plus a quarter of its width, so
            // with col1Width 120 it starts at x + 150.
            this.DrawText(x + (col1Width + col1Width / 4), y, legend.QTYText, legend.Font, this.TextColor, System.Drawing.ContentAlignment.BottomLeft);
            OpenGL.gl.Color3f(0.7f, 0.7f, 0.7f);
            // The rule runs from just left of the legend to twice the caption column width.
            drawLine(x - 5, y, x + col1Width * 2, y); // Add line over legend
            y = y - rowHeight;

            // Draw all items
            foreach (GUI.Legend.BaseItem itm in legend.BaseItems)
            {
                // Non-classifying items get no row and do not move y, so no gaps appear between
                // rows.
                if (!itm.Item.NonClassifying)
                {
                    drawLegendItem(itm, x, y, col1Width, col1Width / 4, rowHeight);
                    y = y - rowHeight;
                }
            }
        }

        /// <summary>
        /// Draws one legend row: caption at x, symbol at x + col1Width, then the count and
        /// percentage at x + col1Width + col2Width.
        /// </summary>
        private void drawLegendItem(GUI.Legend.BaseItem itm, int x, int y, int col1Width, int col2Width, int rowHeight)
        {
            this.DrawText(x, y, itm.Item.Caption, itm.Legend.Font, this.TextColor, System.Drawing.ContentAlignment.BottomLeft);

            // The 16 by 16 copy with white keyed out is built on first use and kept on the symbol,
            // so later frames reuse it.
            if (itm.Item.Symbol.TransparentBitmap == null)
            {
                itm.Item.Symbol.TransparentBitmap = new System.Drawing.Bitmap(itm.Item.Symbol.Image, new System.Drawing.Size(16, 16));
                itm.Item.Symbol.TransparentBitmap.MakeTransparent(System.Drawing.Color.White);
            }

            // Write symbol
            if (itm.Item.Symbol.Bitmap != null)
            {
                this.DrawImage(x + col1Width, y, itm.Item.Symbol.TransparentBitmap);
            }

            // Write Counter and percentage
            this.DrawText(x + col1Width + col2Width, y, itm.Legend.GetTubeCounterValue(itm.Item.Name, false) + " (" + itm.Legend.GetTubeCounterPercent(itm.Item.Name) + "%)", itm.Legend.Font, this.TextColor, System.Drawing.ContentAlignment.BottomLeft);

        }

        /// <summary>
        /// Passes a two-point loop to the render context; both points use y1, and x2 sets where the
        /// line ends.
        /// </summary>
        private void drawLine(int x1, int y1, int x2, int y2)
        {
            devDept.Geometry.Point3D[] points = new[] {
                new devDept.Geometry.Point3D(x1, y1),
                new devDept.Geometry.Point3D(x2, y1)
            };
            this.renderContext.DrawLineLoop(points);
        }

        /// <summary>
        /// Builds a single status string and draws it at the bottom-left corner, then writes the
        /// active section name near the top centre.
        /// </summary>
        private void drawTubeStats()
        {
            string text = "";
            int x = 5;
            int y = 5;

            // Inches are the default unit; only the SI unit set switches the suffix to mm.
            string unit = "\"";
            if (_project.Layout.UnitSet == TubeLayout.UnitSetEnum.SI)
            {
                unit = "mm";
            }

            // With more than one tube selected, the line shows the selection share rather than the
            // per-section breakdown.
            if (NumberSelected > 1)
            {
                // The "0" format prints no decimals, so 30 selected of 200 tubes gives "15%".
                var pct = string.Format("{0:0}", ((NumberSelected / (float)NumberTubes) * 100)) + "%";
                text = "Selection: [" + NumberSelected + " (" + pct + ") of " + NumberTubes + " tubes]";
            }
            else
            {
                text = "Tube Map: [Total: " + NumberTubes + " tubes]";

                // Adds one bracket per section with its cached tube count and its angle / pitch
                // pattern.
                foreach (Section s in _project.Layout.Sections)
                {
                    string pattern = "";
                    // Only the four listed angles get a pattern; any other value reaches default,
                    // and continue skips that section's bracket.
                    switch (s.TubePattern)
                    {
                        case 30:
                        case 45:
                        case 60:
                        case 90:

                            if (_project.Layout.UnitSet == TubeLayout.UnitSetEnum.SI)
                            {
                                // SI pitch prints as a whole number, while inch pitch keeps up to
                                // three decimals.
                                pattern = s.TubePattern + "°" + " / " + s.TubePitch.ToString("0") + unit;
                            }
                            else
                            {
                                pattern = s.TubePattern + "°" + " / " + s.TubePitch.ToString("0.0##") + unit;
                            }
                            break;
                        default:
                            continue;
                    }

                    text = text + " [Section " + s.Name + ": " + s.CacheTubeCount + " tubes @ " + pattern + "]";
                }
            }
            // Grid figures are appended in both the selection and the tube map cases.
            if (GridIsUsed)
            {
                string format = "0.0##";
                if (_project.Layout.UnitSet == TubeLayout.UnitSetEnum.SI)
                {
                    format = "0";
                }
                // The value 1002 is written as Rectangular with separate horizontal and vertical
                // distances; any other value is printed as an angle with one pitch.
                if (GridPattern == 1002)
                {
                    text = text + " Grid Settings: [Pattern: Rectangular] [Horz. Dist: " + realGridPitch.ToString(format) + "] [Vert. Dist: " + realGridPitchLong.ToString(format) + unit + "]";
                }
                else
                {
                    text = text + " Grid Settings: [Pattern: " + GridPattern + '°' + "] [Pitch: " + realGridPitch.ToString(format) + unit + "]";
                }
            }

            // Coordinates in this overlay count from the bottom-left, so (5, 5) is the lower-left
            // corner.
            this.DrawText(x, y, text, OverlayFont, TextColor, System.Drawing.ContentAlignment.BottomLeft);


            if (activeSection != null)
            {
                text = "Active Section: " + activeSection.Name;
                // Height - 5 places the section name at the top edge, and TopRight alignment puts
                // its right end at the horizontal centre.
                this.DrawText(this.Width / 2, this.Height - 5, text, TitleFont, TextColor, System.Drawing.ContentAlignment.TopRight);
            }

        }

        /// <summary>
        /// Shifts each stored 2D click point by the mouse movement from pDown to location; X
        /// follows the mouse, while Y is reversed because window Y grows downward.
        /// </summary>
        internal void PanCurrent(System.Drawing.Point pDown, System.Drawing.Point location)
        {
            try
            {
                foreach (devDept.Geometry.Point3D p in PointsDown2D)
                {
                    devDept.Geometry.Point2D p2 = p;
                    p2.X = p2.X - (pDown.X - location.X);
                    p2.Y = p2.Y + (pDown.Y - location.Y);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Calculates a color palette that will be used to color the tube according to its diameter and thickness.
        /// When there are more than 10 different diameters/thicknesses, it calculates a gradient from the current tube color to red.
        /// </summary>
        internal void CreateThicknessColorLegend(Dictionary<string, Section.TubeDiaThkName> names)
        {
            // Any exception is swallowed, so the list may stay partly filled.
            try
            {
                ThicknessLegendItems = new List<ThicknessLegendItem>();
                // One legend item per dictionary entry, in enumeration order; ElementAt walks the
                // dictionary from the start on each call.
                for (var i = 0; i < names.Count; i++)
                {
                    var itm = new ThicknessLegendItem();
                    // The entry's position picks the colour, so the first ten entries get fixed
                    // colours and the rest get gradient shades.
                    itm.Color = getColorFromPalette(i, names.Count);
                    itm.Diameter = names.ElementAt(i).Value.Diameter;
                    itm.Thickness = names.ElementAt(i).Value.Thickness;
                    ThicknessLegendItems.Add(itm);
                }
            }
            catch { }
        }


        /// <summary>
        /// This fuction returns the color (10 fixed colors, then a gradient) that will be 
        /// used to paint the tubes according to its Size + thickness in the Tube Color view
        ///  toolbutton
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private Color getColorFromPalette(int index, int cnt)
        {
            switch (index)
            {
                case 0:
                    return Color.Lime;
                case 1:
                    return Color.Orange;
                case 2:
                    return Color.HotPink;
                case 3:
                    return Color.Cyan;
                case 4:
                    return Color.LightBlue;
                case 5:
                    return Color.DodgerBlue;
                case 6:
                    return Color.YellowGreen;
                case 7:
                    return Color.PaleVioletRed;
                case 8:
                    return Color.OrangeRed;
                case 9:
                    return Color.LightBlue;
                default:
                    // Shades past the fixed ten run from the user's tube colour toward red.
                    var colorStart = frmMain.self.TubeColor;
                    Color colorEnd = System.Drawing.Color.Red;

                    // The gradient is built over cnt steps and only the step at the colour index
                    // is produced, so range[0] holds the shade between colorStart and red for this
                    // index.
                    List<ColorRange> range = GetGradientColors(colorStart, colorEnd, cnt, index, index + 1);
                    return range[0].Color;
            }
        }

        /// <summary>
        /// Returns the colours for steps firstStep up to lastStep - 1 of a linear blend from start
        /// to end split into steps parts.
        /// </summary>
        public List<ColorRange> GetGradientColors(Color start, Color end, int steps, int firstStep, int lastStep)
        {
            List<ColorRange> colors = new List<ColorRange>();

            // Byte differences are divided as integers, so each per-step change is truncated: red
            // from 0 to 255 over 12 steps moves 21 per step.
            double a1 = (end.A - start.A) / steps;
            double red = (end.R - start.R) / steps;
            double green = (end.G - start.G) / steps;
            double blue = (end.B - start.B) / steps;



            // An empty list comes back when lastStep is not greater than firstStep.
            for (int i = firstStep; i < lastStep; i++)
            {
                ColorRange cr = new ColorRange();
                // Each channel is start plus step times delta, so with a delta of 21 step 10 gives
                // start + 210.
                int a = start.A + (int)(a1 * i);
                int r = start.R + (int)(red * i);
                int g = start.G + (int)(green * i);
                int b = start.B + (int)(blue * i);
                cr.Color = Color.FromArgb(a, r, g, b);

                colors.Add(cr);
            }
            return colors;
        }

        /// <summary>
        /// When tube color is Thickness color, this method finds the color to use according to the current index
        /// given by the legend.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        internal Color GetThicknessLegendColor(int index)
        {
            // An index outside the legend falls back to the plain tube colour, so tubes with no
            // legend entry are still drawn.
            try
            {
                return this.ThicknessLegendItems[index].Color;
            }
            catch { return frmMain.self.TubeColor; }
        }

        /// <summary>
        /// Draws an O.D. / Thk. table in the top-right corner, each row in its legend colour, one
        /// row per ThicknessLegendItems entry going down.
        /// </summary>
        private void drawThicknessLegend()
        {
            try
            {
                // For the SI unit set the diameter is multiplied by 25.4, so 1.0 prints as 25.4
                // mm; the thickness is printed as stored.
                double factor = 1;
                if (_project.Layout.UnitSet == TubeLayout.UnitSetEnum.SI)
                {
                    factor = 25.4;
                }

                // The table starts 25 pixels below the top edge, since y counts up from the
                // bottom.
                int y = this.Height - 25;

                // Logic operations and depth testing are turned off so the text and rule draw on
                // top with their plain colours.
                OpenGL.gl.Disable(OpenGL.gl.COLOR_LOGIC_OP);
                OpenGL.gl.Disable(OpenGL.gl.DEPTH_TEST);
                OpenGL.gl.Color3f(0.7f, 0.7f, 0.7f);

                System.Drawing.Size txtSize = this.DrawText(this.Width - 120, y, "O.D.", OverlayFont, this.TextColor, System.Drawing.ContentAlignment.BottomLeft);
                // The same 1.25 row spacing as the symbol legend.
                int rowHeight = (int)(txtSize.Height * 1.25f);

                this.DrawText(this.Width - 60, y, "Thk.", OverlayFont, this.TextColor, System.Drawing.ContentAlignment.BottomLeft);

                drawLine(this.Width - 120, y, this.Width - 10, y); // Add line over legend
                y = y - rowHeight;

                // Draw all items
                foreach (ThicknessLegendItem itm in ThicknessLegendItems)
                {
                    string od;
                    string thk;
                    // SI rows show one decimal in mm, while inch rows show three decimals with an
                    // inch mark.
                    if (_project.Layout.UnitSet == TubeLayout.UnitSetEnum.SI)
                    {
                        od = (itm.Diameter * factor).ToString("0.0") + " mm";
                        thk = itm.Thickness.ToString("0.0") + " mm";
                    }
                    else
                    {
                        od = (itm.Diameter * factor).ToString("0.000") + "\"";
                        thk = itm.Thickness.ToString("0.000") + "\"";
                    }

                    this.DrawText(this.Width - 115, y, od, OverlayFont, itm.Color, System.Drawing.ContentAlignment.BottomLeft);
                    this.DrawText(this.Width - 55, y, thk, OverlayFont, itm.Color, System.Drawing.ContentAlignment.BottomLeft);
                    y = y - rowHeight;
                }
            }
            catch
            {
            }
        }


        public TubeEditorViewport.OverlayModeEnum OverlayMode { get; set; }


        /// <summary>
        /// Prepares the viewport for a new edit mode: sets the preview flags, picks the overlay
        /// mode, and unless bypassPointReset is set, clears the click count and all collected click
        /// points.
        /// </summary>
        private void grid_EditMode(TubeEditorViewport.EditModeEnum mode, bool bypassPointReset = false)
        {
            // The circle list is replaced on every mode change, even when the points are kept.
            SelectedEntitiesAsCircles = new List<devDept.Eyeshot.Entities.Circle>();
            // Add, delete and select modes all mark only existing tubes; delete modes preview with
            // a crossed circle, while add and select modes use a rectangle.
            switch (mode)
            {
                case TubeEditorViewport.EditModeEnum.AddTube:
                case TubeEditorViewport.EditModeEnum.AddLine:
                case TubeEditorViewport.EditModeEnum.AddInsidePoly:
                case TubeEditorViewport.EditModeEnum.AddInsideRect:
                case TubeEditorViewport.EditModeEnum.AddShapeCircle:
                    markOnlyExisting = true;
                    ghostShape = TubeEditorViewport.shapeType.Rectangle;
                    break;
                case TubeEditorViewport.EditModeEnum.DeleteTube:
                case TubeEditorViewport.EditModeEnum.DeleteLine:
                case TubeEditorViewport.EditModeEnum.DeleteInsidePoly:
                case TubeEditorViewport.EditModeEnum.DeleteOutsidePoly:
                case TubeEditorViewport.EditModeEnum.DeleteInsideRect:
                    markOnlyExisting = true;
                    ghostShape = TubeEditorViewport.shapeType.CrossCircle;
                    break;
                case TubeEditorViewport.EditModeEnum.Select:
                case TubeEditorViewport.EditModeEnum.SelectLine:
                case TubeEditorViewport.EditModeEnum.SelectInsidePoly:
                case TubeEditorViewport.EditModeEnum.SelectInsideRect:
                case TubeEditorViewport.EditModeEnum.SelectOutsidePoly:
                    markOnlyExisting = true;
                    ghostShape = TubeEditorViewport.shapeType.Rectangle;
                    break;
                case TubeEditorViewport.EditModeEnum.MoveSelection:
                    OverlayMode = TubeEditorViewport.OverlayModeEnum.MoveSelected;
                    break;
                default:
                    break;
            }
            // Only the single-click modes Select, DeleteTube and AddTube use the point overlay;
            // every other mode gets None.
            switch (mode)
            {
                case TubeEditorViewport.EditModeEnum.Select:
                case TubeEditorViewport.EditModeEnum.DeleteTube:
                case TubeEditorViewport.EditModeEnum.AddTube:
                    OverlayMode = TubeEditorViewport.OverlayModeEnum.Point;
                    break;
                default:
                    OverlayMode = TubeEditorViewport.OverlayModeEnum.None;
                    break;
            }
            // Passing true keeps the clicks gathered so far, for callers that change mode partway
            // through a shape.
            if (!bypassPointReset)
            {
                NumClicks = 0;
                PointsDownRaw2D = new List<devDept.Geometry.Point3D>();
                PointsDown2D = new List<devDept.Geometry.Point3D>();
                PointsDown3D = new List<devDept.Geometry.Point3D>();
                PointsDownRaw3D = new List<devDept.Geometry.Point3D>();
            }
        }

        /// <summary>
        /// This is the overlay drawing code according to the edit mode:
        /// </summary>
        /// <param name="myParams"></param>
        private void grid_DrawOverlay(devDept.Eyeshot.Environment.DrawSceneParams myParams)
        {

            // Snapped and unsnapped cursor colours are set first; the grid and guide colours below
            // replace them when those are drawn.
            if (CurrentPointSnappedToGrid)
            {
                OpenGL.gl.Color3f(1f, 0f, 0f);
            }
            else
            {
                OpenGL.gl.Color3f(0f, 0f, 0f);
            }

            // The grid is drawn if it is in use, shown without snapping, or forced on.
            if (GridIsUsed || DrawGridNoSnap || ForceDrawGrid)
            {
                OpenGL.gl.Color3f(0.7f, 0.7f, 0.7f);
                this.drawGrid();
            }

            // The centre symbol is drawn at the world origin: circles of radius GridTubeOD / 8 and
            // GridTubeOD, crossed by lines reaching 1.2 times GridTubeOD each way.
            if (ShowCenterSymbol)
            {
                OpenGL.gl.Color3f(1f, 1f, 0f);
                OpenGL.gl.LineWidth(0.1f);

                devDept.Eyeshot.Entities.Circle c = new devDept.Eyeshot.Entities.Circle(new devDept.Geometry.Point3D(0, 0, 0), this.GridTubeOD / 8);
                this.Draw(c);
                c = new devDept.Eyeshot.Entities.Circle(new devDept.Geometry.Point3D(0, 0, 0), this.GridTubeOD);
                this.Draw(c);

                devDept.Eyeshot.Entities.Line l = new devDept.Eyeshot.Entities.Line(new devDept.Geometry.Point3D(-this.GridTubeOD * 1.2, 0), new devDept.Geometry.Point3D(this.GridTubeOD * 1.2, 0));
                this.Draw(l);

                l = new devDept.Eyeshot.Entities.Line(new devDept.Geometry.Point3D(0, -this.GridTubeOD * 1.2), new devDept.Geometry.Point3D(0, this.GridTubeOD * 1.2));
                this.Draw(l);
            }

            // The horizon lines are in screen pixels and cross at the viewport centre, so they do
            // not move with panning or zoom.
            if (ShowHorizon)
            {
                OpenGL.gl.LineWidth(0.1f);
                OpenGL.gl.Begin(OpenGL.gl.LINES);
                OpenGL.gl.Color3f(0.2f, 1f, 0f);
                //horz line
                devDept.Geometry.Point2D p1 = new devDept.Geometry.Point2D(0, (this.Height / 2));
                devDept.Geometry.Point2D p2 = new devDept.Geometry.Point2D(this.Width, (this.Height / 2));
                p1.DrawGL();
                p2.DrawGL();

                //vert line
                p1 = new devDept.Geometry.Point2D((this.Width / 2), 0);
                p2 = new devDept.Geometry.Point2D((this.Width / 2), this.Height);
                p1.DrawGL();
                p2.DrawGL();

                OpenGL.gl.End();
            }

            // In no-snap grid display only the mode hint is drawn; no cursor mark or shape preview
            // appears.
            if (DrawGridNoSnap)
            {
                drawEditModeHint();
                return;
            }

            // The raw cursor position is snapped to the nearest grid tube location, and the cross
            // is drawn there.
            devDept.Geometry.Point3D current = SnapToGridArray(this.mouseCurrentRaw3D, GridTubeOD);

            this.grid_DrawPositionMark(current);

            this.renderContext.SetLineSize(2f, true);

            // Each group of modes previews its own shape; after the switch MarkedEntities holds
            // the tubes the pending click would affect.
            switch (this._EditMode)
            {
                case TubeEditorViewport.EditModeEnum.Select:
                case TubeEditorViewport.EditModeEnum.SelectMultiTube:
                case TubeEditorViewport.EditModeEnum.DeleteTube:
                case TubeEditorViewport.EditModeEnum.AddTube:
                    OpenGL.gl.Color3f(LineColor.R, LineColor.G, LineColor.B);
                    OpenGL.gl.Color3f(LineColor.R, LineColor.G, LineColor.B);

                    // AddTube shows a ghost tube at the cursor, while select and delete mark the
                    // existing tube under it.
                    if (this._EditMode == TubeEditorViewport.EditModeEnum.AddTube)
                    {
                        this.drawGhostGridTubes(MouseCurrent3D, MouseCurrent3D, true, TubeEditorViewport.shapeType.Circle, false);
                    }
                    else
                    {
                        this.markTubesInsideRect(MouseCurrent3D, MouseCurrent3D, true);
                    }
                    this.renderContext.EnableXOR(false);
                    break;

                case TubeEditorViewport.EditModeEnum.SelectLine:
                case TubeEditorViewport.EditModeEnum.DeleteLine:
                case TubeEditorViewport.EditModeEnum.AddLine:
                case TubeEditorViewport.EditModeEnum.RowNumberDirection:
                    // Line modes preview only after the first click, when PointsDown3D[0] holds
                    // the start point.
                    if (this.NumClicks == 1)
                    {
                        OpenGL.gl.Color3f(LineColor.R, LineColor.G, LineColor.B);
                        devDept.Geometry.Point3D p1 = this.PointsDown3D[0];
                        OpenGL.gl.Color3f(LineColor.R, LineColor.G, LineColor.B);

                        if (this._EditMode == TubeEditorViewport.EditModeEnum.AddLine)
                        {
                            // The last argument is always false here, because this branch runs
                            // only in AddLine mode.
                            this.drawGhostGridTubes(p1, MouseCurrent3D, true, TubeEditorViewport.shapeType.Circle, _EditMode == TubeEditorViewport.EditModeEnum.AddLine ? false : true);
                        }
                        else
                        {
                            this.markTubesInsideRect(p1, MouseCurrent3D, true);
                        }


                        // The start point is already in bottom-up screen pixels, while the mouse Y
                        // is flipped with Height - Y to match.
                        devDept.Geometry.Point3D p11 = new devDept.Geometry.Point3D(this.mouseDownSnapped2D.X, this.mouseDownSnapped2D.Y);
                        devDept.Geometry.Point3D p3 = new devDept.Geometry.Point3D(this.mouseCurrent2D.X, this.Height - this.mouseCurrent2D.Y);

                        OpenGL.gl.Color3f(LineColor.R, LineColor.G, LineColor.B);
                        // A dashed stipple marks the rubber-band line as a preview; it is turned
                        // off after use so later lines are drawn solid.
                        OpenGL.gl.Enable(OpenGL.gl.LINE_STIPPLE);
                        OpenGL.gl.LineStipple(1, 0xF0F0);
                        this.renderContext.DrawLineLoop(new devDept.Geometry.Point3D[] { p11, p3 });

                        OpenGL.gl.Disable(OpenGL.gl.LINE_STIPPLE);
                        this.renderContext.SetLineSize(1f, true);
                        this.renderContext.EnableXOR(false);
                    }
                    break;

                case TubeEditorViewport.EditModeEnum.SelectInsideRect:
                case TubeEditorViewport.EditModeEnum.DeleteInsideRect:
                case TubeEditorViewport.EditModeEnum.AddInsideRect:
                    // Rectangle modes preview from the first corner clicked to the cursor, once
                    // one click exists.
                    if (this.NumClicks == 1)
                    {
                        OpenGL.gl.Color3f(LineColor.R, LineColor.G, LineColor.B);
                        devDept.Geometry.Point3D p10 = this.PointsDown3D[0];
                        devDept.Geometry.Point3D p11 = MouseCurrent3D;

                        if (this._EditMode == TubeEditorViewport.EditModeEnum.AddInsideRect)
                        {
                            this.drawGhostGridTubes(p10, p11, false, TubeEditorViewport.shapeType.Circle, _EditMode == TubeEditorViewport.EditModeEnum.AddInsideRect ? false : true);
                        }
                        else
                        {
                            // False selects rectangle marking between the two corners, unlike the
                            // line modes above.
                            this.markTubesInsideRect(p10, p11, false);
                        }

                        OpenGL.gl.Enable(OpenGL.gl.LINE_STIPPLE);
                        OpenGL.gl.LineStipple(1, 0xF0F0);
                        this.DrawRect(new devDept.Geometry.Point3D(this.mouseDownSnapped2D.X, this.mouseDownSnapped2D.Y), new devDept.Geometry.Point3D(this.mouseCurrent2D.X, this.Height - this.mouseCurrent2D.Y), true);

                        OpenGL.gl.Disable(OpenGL.gl.LINE_STIPPLE);
                        this.renderContext.SetLineSize(1f, true);
                        this.renderContext.EnableXOR(false);
                    }
                    break;

                case TubeEditorViewport.EditModeEnum.DeleteOutsidePoly:
                    // From the first click on, the polygon preview closes through the cursor.
                    if (this.NumClicks >= 1)
                    {
                        devDept.Geometry.Point3D p0 = this.PointsDown3D[0];
                        devDept.Geometry.Point3D current3D;
                        this.ScreenToPlane(this.mouseCurrent2D, devDept.Geometry.Plane.XY, out current3D);

                        OpenGL.gl.Color3f(LineColor.R, LineColor.G, LineColor.B);
                        // The array has one slot more than the clicks: clicked screen points
                        // first, then the cursor, converted from world to screen, as the last
                        // vertex.
                        devDept.Geometry.Point3D[] poly = new devDept.Geometry.Point3D[this.PointsDown2D.Count + 1];
                        for (int i = 0; i < PointsDown2D.Count; i++)
                        {
                            poly[i] = new devDept.Geometry.Point3D(PointsDown2D[i].X, PointsDown2D[i].Y);
                        }
                        devDept.Geometry.Point3D p = this.WorldToScreen(MouseCurrent3D);
                        poly[PointsDown2D.Count] = new devDept.Geometry.Point3D(p.X, p.Y);

                        // Marks the tubes inside the screen-space polygon, so MarkedEntities.Count
                        // gives the total shown in the prompt.
                        this.markTubesInsidePoly(poly, this.current, true);

                        OpenGL.gl.Enable(OpenGL.gl.LINE_STIPPLE);
                        OpenGL.gl.LineStipple(1, 0xF0F0);
                        this.renderContext.DrawLineLoop(poly);
                        OpenGL.gl.Disable(OpenGL.gl.LINE_STIPPLE);

                        // Each clicked vertex is turned back into a world point on the XY plane
                        // and drawn as a half-OD circle; the first also gets a cross and the
                        // prompt.
                        for (int i = 0; i < this.PointsDown2D.Count; i++)
                        {
                            OpenGL.gl.Color3f(this.SelectColor.R, this.SelectColor.G, this.SelectColor.B);
                            devDept.Geometry.Point3D p2;
                            this.ScreenToPlane(new System.Drawing.Point((int)PointsDown2D[i].X, this.Height - (int)PointsDown2D[i].Y), devDept.Geometry.Plane.XY, out p2);

                            devDept.Eyeshot.Entities.Circle c = new devDept.Eyeshot.Entities.Circle(p2, this.GridTubeOD / 2);
                            this.Draw(c);

                            if (i == 0)
                            {
                                this.DrawCross(c);

                                OpenGL.gl.Color3f(TextColor.R, TextColor.G, TextColor.B);
                                this.DrawText((int)poly[0].X, (int)poly[0].Y + (int)(this.GridTubeOD), "Click here again to add: " + this.MarkedEntities.Count + " tubes total.", new System.Drawing.Font("Segoe UI", 12f, System.Drawing.FontStyle.Bold), this.TextColor, System.Drawing.ContentAlignment.BottomLeft);
                            }
                        }

                        this.renderContext.SetLineSize(1f, true);
                        this.renderContext.EnableXOR(false);
                    }
                    break;

                case TubeEditorViewport.EditModeEnum.SelectInsidePoly:
                case TubeEditorViewport.EditModeEnum.DeleteInsidePoly:
                case TubeEditorViewport.EditModeEnum.AddInsidePoly:
                    // Same polygon building as above, but the ghost routine previews with the
                    // shape and marking flag set by grid_EditMode.
                    if (this.NumClicks >= 1)
                    {
                        string mode = "";
                        devDept.Geometry.Point3D p0 = this.PointsDown3D[0];
                        devDept.Geometry.Point3D current3D;
                        this.ScreenToPlane(this.mouseCurrent2D, devDept.Geometry.Plane.XY, out current3D);

                        OpenGL.gl.Color3f(LineColor.R, LineColor.G, LineColor.B);
                        devDept.Geometry.Point3D[] poly = new devDept.Geometry.Point3D[this.PointsDown2D.Count + 1];
                        for (int i = 0; i < PointsDown2D.Count; i++)
                        {
                            poly[i] = new devDept.Geometry.Point3D(PointsDown2D[i].X, PointsDown2D[i].Y);
                        }
                        devDept.Geometry.Point3D p = this.WorldToScreen(MouseCurrent3D);


						poly[PointsDown2D.Count] = new devDept.Geometry.Point3D(p.X, p.Y);

                        this.drawGhostPolyLineGridTubes(poly, ghostShape, markOnlyExisting);

                        OpenGL.gl.Enable(OpenGL.gl.LINE_STIPPLE);
                        OpenGL.gl.LineStipple(1, 0xF0F0);
                        this.renderContext.DrawLineLoop(poly);
                        OpenGL.gl.Disable(OpenGL.gl.LINE_STIPPLE);


                        // The verb in the prompt follows the mode; it stays empty for any mode not
                        // listed.
                        if (_EditMode == TubeEditorViewport.EditModeEnum.SelectInsidePoly)
                        {
                            mode = "Select";
                        }
                        else if (_EditMode == TubeEditorViewport.EditModeEnum.AddInsidePoly)
                        {
                            mode = "Add";
                        }
                        else if (_EditMode == TubeEditorViewport.EditModeEnum.DeleteInsidePoly)
                        {
                            mode = "Delete";
                        }

                        // Every vertex gets a cross; the prompt is written beside the first
                        // vertex, where clicking again closes the polygon.
                        for (int i = 0; i < this.PointsDown2D.Count; i++)
                        {
                            devDept.Geometry.Point3D p2;
                            this.ScreenToPlane(new System.Drawing.Point((int)PointsDown2D[i].X, this.Height - (int)PointsDown2D[i].Y), devDept.Geometry.Plane.XY, out p2);

                            OpenGL.gl.Color3f(LineColor.R, LineColor.G, LineColor.B);
                            devDept.Eyeshot.Entities.Circle c = new devDept.Eyeshot.Entities.Circle(p2, this.GridTubeOD / 2);

                            OpenGL.gl.Color3f(1f, 0f, 0f);

                            OpenGL.gl.Color3f(TextColor.R, TextColor.G, TextColor.B);
                            this.DrawCross(c);

                            if (i == 0)
                            {
                                OpenGL.gl.Color3f(TextColor.R, TextColor.G, TextColor.B);
                                this.DrawText((int)poly[0].X, (int)poly[0].Y + (int)(this.GridTubeOD), "Click here again to " + mode + ": " + this.MarkedEntities.Count + " tubes total.", this.OverlayFont, this.TextColor, System.Drawing.ContentAlignment.BottomLeft);
                            }
                        }

                        this.renderContext.SetLineSize(1f, true);
                        this.renderContext.EnableXOR(false);
                    }
                    break;

                case TubeEditorViewport.EditModeEnum.MoveSelection:
                    // Moves the selection live with the cursor during the drag.
                    if (this.mouseCurrentRaw3D != null)
                    {
                        // With Shift held, the selection follows the raw cursor, kept at the same
                        // offset from the grid as the first click.
                        if (ModifierKeys.HasFlag(Keys.Shift))
                        {
                            // Example: raw first click (10.3, 5.1) snapped to (10, 5) gives offset
                            // (0.3, 0.1); a raw cursor at (20.8, 7.4) moves the selection to
                            // (20.5, 7.3).
                            devDept.Geometry.Point3D curr = this.PointsDownRaw3D[0];
                            curr = curr - this.PointsDown3D[0];

                            moveSelected(mouseCurrentRaw3D - curr);
                        }
                        else
                        {
                            // Without Shift the selection moves to the snapped cursor point.
                            moveSelected(this.MouseCurrent3D);
                        }
                    }
                    break;
            }
            drawEditModeHint();
        }

        /// <summary>
        /// Drawn over every frame. With the tube grid in use the grid overlay previews the mode;
        /// otherwise the cursor mark and the line, polygon or rectangle being drawn do. Either way
        /// MarkedEntities then holds the tubes the next click applies the mode to.
        /// </summary>
        protected override void DrawOverlay(devDept.Eyeshot.Environment.DrawSceneParams myParams)
        {
            if (GridIsUsed)
            {
                grid_DrawOverlay(myParams);
                return;
            }
            // Fills the current field with the mouse position projected onto the work plane;
            // DrawPositionMark then draws at that point.
            ScreenToPlane(MouseLocation, plane, out current);
            DrawPositionMark(current);
            // Interactive shapes are drawn only after at least one point has been clicked.
            if (drawingRect && points.Count > 0)
                DrawInteractiveRect();
            else if ((drawingLine || drawingPolyLine) && points.Count > 0)
                DrawInteractiveLines();
        }

        /// <summary>
        /// Writes the edit mode beside the cursor, so the user sees what the next click does.
        /// </summary>
        private void drawEditModeHint()
        {
            // Modes where a click has no special effect get no hint.
            if (_EditMode == EditModeEnum.Select || _EditMode == EditModeEnum.View || _EditMode == EditModeEnum.None) return;
            // A space goes before each capital inside a word, so DeleteInsidePoly reads "Delete
            // Inside Poly".
            string hint = System.Text.RegularExpressions.Regex.Replace(_EditMode.ToString(), "(\\B[A-Z])", " $1");
            // Mouse Y counts from the top, so Height - Y + 10 places the hint 10 pixels above the
            // cursor.
            DrawText(MouseLocation.X, Height - MouseLocation.Y + 10, hint, OverlayFont, TextColor, System.Drawing.ContentAlignment.BottomLeft);
        }

        /// <summary>
        /// Draws a screen-space cross at a world point, with arms crossSize pixels long each way
        /// along the projected world X and Y axes, so it keeps its pixel size at any zoom and turns
        /// with the view.
        /// </summary>
        private void grid_DrawPositionMark(devDept.Geometry.Point3D current, double crossSize = 20)
        {
            devDept.Geometry.Point3D p1 = this.WorldToScreen(current);

            devDept.Geometry.Point2D t;
            // Projecting a point one unit along world X gives the on-screen direction of that
            // axis; normalising it leaves only the direction.
            t = this.WorldToScreen(current.X - 1, current.Y, 0);
            devDept.Geometry.Vector2D v1 = devDept.Geometry.Vector2D.Subtract(t, p1);
            v1.Normalize();
            // The two arm ends lie crossSize pixels on either side of the projected centre.
            t = (devDept.Geometry.Point2D)p1 + (devDept.Geometry.Point2D)(v1 * crossSize);
            devDept.Geometry.Point2D tt = (devDept.Geometry.Point2D)p1 - (devDept.Geometry.Point2D)(v1 * crossSize);

            this.renderContext.DrawLine(t, tt);

            t = this.WorldToScreen(current.X, current.Y - 1, 0);
            devDept.Geometry.Vector2D v2 = devDept.Geometry.Vector2D.Subtract(t, p1);
            v2.Normalize();
            t = (devDept.Geometry.Point2D)p1 + (devDept.Geometry.Point2D)(v2 * crossSize);
            tt = (devDept.Geometry.Point2D)p1 - (devDept.Geometry.Point2D)(v2 * crossSize);

            this.renderContext.DrawLine(t, tt);
            this.renderContext.SetLineSize(1f, true);
        }

        /// <summary>
        /// Draws the same two-arm screen-space cross as grid_DrawPositionMark, built the same way
        /// from the projected world axes.
        /// </summary>
        private void grid_DrawTrianglePositionMark(devDept.Geometry.Point3D current, double crossSize = 20)
        {
            devDept.Geometry.Point3D p1 = this.WorldToScreen(current);

            devDept.Geometry.Point2D t;
            t = this.WorldToScreen(current.X - 1, current.Y, 0);
            devDept.Geometry.Vector2D v1 = devDept.Geometry.Vector2D.Subtract(t, p1);
            v1.Normalize();
            t = (devDept.Geometry.Point2D)p1 + (devDept.Geometry.Point2D)(v1 * crossSize);
            devDept.Geometry.Point2D tt = (devDept.Geometry.Point2D)p1 - (devDept.Geometry.Point2D)(v1 * crossSize);

            this.renderContext.DrawLine(t, tt);

            t = this.WorldToScreen(current.X, current.Y - 1, 0);
            devDept.Geometry.Vector2D v2 = devDept.Geometry.Vector2D.Subtract(t, p1);
            v2.Normalize();
            t = (devDept.Geometry.Point2D)p1 + (devDept.Geometry.Point2D)(v2 * crossSize);
            tt = (devDept.Geometry.Point2D)p1 - (devDept.Geometry.Point2D)(v2 * crossSize);

            this.renderContext.DrawLine(t, tt);
            this.renderContext.SetLineSize(1f, true);
        }
    }
}
