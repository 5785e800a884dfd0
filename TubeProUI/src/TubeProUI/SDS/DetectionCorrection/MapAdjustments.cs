/*
 * Snaps detected tube shapes onto a regular grid. ProcessShapes loads the shapes into a TubeMap
 * kept in a field, sets its tolerances, collects rows and columns, then aligns the tubes to the
 * grid. If relocateShapes is true, it moves the shapes themselves and returns null; otherwise it
 * leaves them alone and returns circles at the aligned spots. Afterwards the map's pattern,
 * pitches and grid sizes are copied into the public fields, so those fields act as inputs when
 * UseSpecifiedValues is set and as results after each call.
 */
using System.Collections.Generic;
using emgutest.Classes;
using static TubeProUI.ShapeLayout;

using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace TubeProUI.SDS.DetectionCorrection
{
    public class MapAdjustments
    {

        public int TubePattern;
        public double TubePitch;
        public double TubePitchLong;
        public double GridXSize = 20;
        public double GridYSize = 20;
        public double GridTubeOD = 0.75;
        internal bool UseSpecifiedValues;

        /// <summary>
        /// This map is reused across calls, so its rows and columns are cleared at the start of
        /// each run.
        /// </summary>
        TubeMap tubeMap = new TubeMap();

        internal EntityList ProcessShapes(List<Shape> shapesToAlign, double v1, double cf, double imageScale,
            bool relocateShapes, double columnChannelTolerance, double rowChannelTolerance, double radiusTolerance, double tubeRadius,
            double pitch = 0, double pitchLong = 0, int pattern=0, List<Shape> shapesInGrid = null)
        {

            // A zero tolerance is raised to 0.01. It becomes OdTolerance and is multiplied by
            // tubeRadius for the row and column search, so a radius of 0.375 gives a band of
            // 0.00375.
            if (radiusTolerance == 0)
            { 
                radiusTolerance 
                    = 0.01;
            }

            emgutest.Classes.MapAlignmentRaw alignment = new MapAlignmentRaw();

            tubeMap.ColumnChannelTolerance = columnChannelTolerance;
            tubeMap.RowChannelTolerance = rowChannelTolerance;
            tubeMap.OdTolerance = radiusTolerance;

            tubeMap.Rows = new List<emgutest.Classes.Row>();
            tubeMap.Columns = new List<emgutest.Classes.Column>();

            // Set the tube map settings.
            tubeMap.Radius = tubeRadius;
            tubeMap.Tubes = alignment.CollectTubes(shapesToAlign);

            tubeMap.Center();

            // Collect different rows and columns found.
            alignment.CollectRowsLineIntersect(tubeMap, (tubeRadius * tubeMap.OdTolerance), pattern);            

            alignment.CollectColumnsLineIntersect(tubeMap, (tubeRadius * tubeMap.OdTolerance), pattern);

            // save base location of map before alignment.
            double mapXZero = tubeMap.LeftX;
            double mapYZero = tubeMap.TopY;

            // Align shapes with tube map grid.
            tubeMap.UseSpecifiedValues = this.UseSpecifiedValues;
            if (UseSpecifiedValues == true)
            {
                // Only copied when set, so otherwise the map derives its grid itself, keeping an
                // earlier call's pattern and pitch where it finds none.
                tubeMap.GridXSize = this.GridXSize;
                tubeMap.GridYSize = this.GridYSize;
                tubeMap.TubePattern = this.TubePattern;
                tubeMap.TubePitch = this.TubePitch;
                tubeMap.TubePitchLong = this.TubePitchLong;
            }

            tubeMap.AlignShapesWithGrid();

            EntityList entList = null;

            if (relocateShapes == true)
            {
                foreach (Tube tube in tubeMap.Tubes)
                {
                    // Aligned positions are relative to the map's left and top edges, which were
                    // saved before alignment, so they are shifted back: tube X 1.5 with LeftX 10
                    // gives 11.5.
                    tube.Shape.X = (tube.X + mapXZero);
                    tube.Shape.Y = (tube.Y + mapYZero);
                    tube.Shape.AlignedtoGrid = true;
                }
            }
            else
            {
                entList = new EntityList();

                foreach (Tube tube in tubeMap.Tubes)
                {
                    // Each shape's entity must be a BlockReference here, or the cast throws.
                    BlockReference bRef = (BlockReference)tube.Shape.Entity;

                    Circle circ = null;

                    if (bRef.BoxMax != null)
                    {
                        // The circle starts at the insertion point with a radius of half
                        // BoxSize.Max, and its center is overwritten below.
                        circ = new Circle(bRef.InsertionPoint, bRef.BoxSize.Max / 2);
                    }

                    if (circ != null)
                    {
                        circ.Center.X = (tube.X + mapXZero) ;
                        // Y is stored negated, so tube Y 2 with TopY 3 gives -5.
                        circ.Center.Y = -(tube.Y + mapYZero) ;
                        circ.LineWeight = 0.1f;
                        circ.LineWeightMethod = colorMethodType.byLayer;
                        circ.ColorMethod = colorMethodType.byLayer;
                        circ.Color = System.Drawing.Color.PaleVioletRed;
                        entList.Add(circ);
                    }
                }
            }

            // These values are copied back in both branches, so callers read what the map used or
            // derived.
            TubePattern = tubeMap.TubePattern;
            TubePitch = tubeMap.TubePitch;
            TubePitchLong = tubeMap.TubePitchLong;
            GridXSize = tubeMap.GridXSize;
            GridYSize = tubeMap.GridYSize;
            GridTubeOD = tubeMap.GridTubeOD;

            return entList;
        }
    }

}
