/*
 * Adds geometric objects to a MetaDraw canvas. Each method calls AddObject with a shape type and a
 * bounding box, then passes a point array through ObjSetParams. Pie, arc and chord are placed on a
 * circle given by a centre, a radius and two angles in degrees. Bezier, polyline and polygon use
 * three fixed points scaled from maxX.
 */
using WELRONEX.MetaDraw;
using System;
using System.Drawing;

namespace NordeNix.Control.DrawingFunctions
{
    public class BasicShapes
    {

        /// <summary>
        /// The bounding box passed to AddObject runs from (X - radius, Y - radius) to (X + radius, Y + radius). Any
        /// exception from MetaDraw is swallowed here, unlike in DrawArc and DrawChord.
        /// </summary>
        public void DrawPieSection(MetaDraw md, int X, int Y, float radius, float angle1, float angle2)
         {
            try
            {
                md.AddObject(ObjectTypes.Pie, (int)(X - radius), (int)(Y - radius), (int)(X + radius), (int)(Y + radius));
                Point[] a = new Point[6];
                // Converts degrees to radians; Y is then subtracted because screen Y grows
                // downward. With centre (100,100) and radius 50, angle 0 gives (150,100), while 90
                // gives (99,50), because the cosine of the float angle is slightly below zero and
                // the int cast truncates.
                angle1 = angle1 * ((float)Math.PI / 180);
                angle2 = angle2 * ((float)Math.PI / 180);
                a[0].X = (int)(X + (radius * Math.Cos(angle1)));
                a[0].Y = (int)(Y - (radius * Math.Sin(angle1)));
                a[1].X = (int)(X + (radius * Math.Cos(angle2)));
                a[1].Y = (int)(Y - (radius * Math.Sin(angle2)));
                md.ObjSetParams(0, 2, a, 0);
            }

            catch
            {

            }
        }

        /// <summary>
        /// Builds the same bounding box and two end points as DrawPieSection, with Arc as the
        /// object type.
        /// </summary>
        internal void DrawArc(MetaDraw md, int X, int Y, float radius, float angle1, float angle2)
        {
            md.AddObject(ObjectTypes.Arc, (int)(X - radius), (int)(Y - radius), (int)(X + radius), (int)(Y + radius));
            // Six points are allocated, but only the first two are set, and the count passed is 2.
            Point[] a = new Point[6];
            angle1 = angle1 * ((float)Math.PI / 180);
            angle2 = angle2 * ((float)Math.PI / 180);
            a[0].X = (int)(X + (radius * Math.Cos(angle1)));
            a[0].Y = (int)(Y - (radius * Math.Sin(angle1)));
            a[1].X = (int)(X + (radius * Math.Cos(angle2)));
            a[1].Y = (int)(Y - (radius * Math.Sin(angle2)));
            md.ObjSetParams(0, 2, a, 0);
        }

        /// <summary>
        /// Same construction as DrawArc, with Chord as the object type.
        /// </summary>
        internal void DrawChord(MetaDraw md, int X, int Y, float radius, float angle1, float angle2)
        {
            md.AddObject(ObjectTypes.Chord, (int)(X - radius), (int)(Y - radius), (int)(X + radius), (int)(Y + radius));
            Point[] a = new Point[6];
            angle1 = angle1 * ((float)Math.PI / 180);
            angle2 = angle2 * ((float)Math.PI / 180);
            a[0].X = (int)(X + (radius * Math.Cos(angle1)));
            a[0].Y = (int)(Y - (radius * Math.Sin(angle1)));
            a[1].X = (int)(X + (radius * Math.Cos(angle2)));
            a[1].Y = (int)(Y - (radius * Math.Sin(angle2)));
            md.ObjSetParams(0, 2, a, 0);
        }


        /// <summary>
        /// Fixed sample curve whose Y coordinates are also derived from maxX. With maxX = 200 the
        /// points are (50,50), (100,150) and (200,20) whatever maxY is; maxY only sizes the
        /// bounding box.
        /// </summary>
        internal void DrawBezier(MetaDraw md, int maxX, int maxY)
        {
            md.AddObject(ObjectTypes.Bezier, 0, 0, maxX, maxY);
            Point[] a = new Point[3];
            a[0].X = (int)(maxX * 0.25);
            a[0].Y = (int)(maxX * 0.25);
            a[1].X = (int)(maxX * 0.5);
            a[1].Y = (int)(maxX * 0.75);
            a[2].X = maxX ;
            a[2].Y = (int)(maxX * 0.1);
            md.ObjSetParams(0, 3, a, 0);
        }

        /// <summary>
        /// Uses the same three points as DrawBezier; the array has room for five, but only three
        /// are set and passed.
        /// </summary>
        internal void DrawPolyLine(MetaDraw md, int maxX, int maxY)
        {
            md.AddObject(ObjectTypes.PolyLine, 0, 0, maxX, maxY);
            Point[] a = new Point[5];
            a[0].X = (int)(maxX * 0.25);
            a[0].Y = (int)(maxX * 0.25);
            a[1].X = (int)(maxX * 0.5);
            a[1].Y = (int)(maxX * 0.75);
            a[2].X = maxX;
            a[2].Y = (int)(maxX * 0.1);
            md.ObjSetParams(0, 3, a, 0);
        }


        /// <summary>
        /// Uses the same three points again, drawn as a polygon.
        /// </summary>
        internal void DrawPolygon(MetaDraw md, int maxX, int maxY)
        {
            md.AddObject(ObjectTypes.Polygon, 0, 0, maxX, maxY);
            Point[] a = new Point[5];
            a[0].X = (int)(maxX * 0.25);
            a[0].Y = (int)(maxX * 0.25);
            a[1].X = (int)(maxX * 0.5);
            a[1].Y = (int)(maxX * 0.75);
            a[2].X = maxX;
            a[2].Y = (int)(maxX * 0.1);
            md.ObjSetParams(0, 3, a, 0);
        }
    }
}
