/*
 * Rotates points about an origin, with angles in degrees, and computes axis-aligned bounding boxes
 * of point arrays. The array overloads rotate in place through the single-point version, and
 * GetBounds rounds the float box from GetBoundsF.
 */
using System;
using System.Drawing;

namespace TubeProUI
{
    public static class PointMath
    {        
        public static double DegreeToRadian(double angle)
        {
            return Math.PI * angle / 180.0;
        }

        public static PointF RotatePoint(PointF pnt, double degreeAngle)
        {
            return RotatePoint(pnt, new PointF(0.0F, 0.0F), degreeAngle);
        }

        /// <summary>
        /// Applies the 2D rotation matrix to the offset from origin: (1, 0) turned 90° about (0, 0)
        /// gives about (0, 1). With screen Y pointing down, positive angles turn clockwise on
        /// screen.
        /// </summary>
        public static PointF RotatePoint(PointF pnt, PointF origin, double degreeAngle)
        {
            double angle = DegreeToRadian(degreeAngle);
            PointF res;
            res = new PointF();
            double s = pnt.X - origin.X;
            double t = pnt.Y - origin.Y;
            res.X = (float)(origin.X + (Math.Cos(angle) * s - Math.Sin(angle) * t));
            res.Y = (float)(origin.Y + (Math.Sin(angle) * s + Math.Cos(angle) * t));

            return res;
        }

        /// <summary>
        /// Overwrites each element of the caller's array.
        /// </summary>
        public static void RotatePoints(PointF[] pnts, double degreeAngle)
        {
            for (int i = 0; i < pnts.Length; i++)
            {
                pnts[i] = RotatePoint(pnts[i], degreeAngle);
            }
        }

        public static void RotatePoints(PointF[] pnts, PointF origin, double degreeAngle)
        {
            for (int i = 0; i < pnts.Length; i++)
            {
                pnts[i] = RotatePoint(pnts[i], origin, degreeAngle);
            }
        }

        public static Rectangle GetBounds(PointF[] pnts)
        {

            RectangleF r = GetBoundsF(pnts);
            // Each of left, top, width and height is rounded on its own, so the rounded right edge
            // can differ from rounding left + width.
            return new Rectangle((int)Math.Round(r.Left), (int)Math.Round(r.Top), (int)Math.Round(r.Width), (int)Math.Round(r.Height));
        }

        public static RectangleF GetBoundsF(PointF[] pnts)
        {
            // Requires a non-empty array; the first point seeds the minimum and maximum.
            float minX = pnts[0].X;
            float maxX = pnts[0].X;
            float minY = pnts[0].Y;
            float maxY = pnts[0].Y;

            for (int i = 1; i < pnts.Length; i++)
            {
                // The else-if is enough because the minimum never exceeds the maximum, so one
                // value cannot set both.
                if (pnts[i].X < minX)
                {
                    minX = pnts[i].X;
                }
                else if (pnts[i].X > maxX)
                {
                    maxX = pnts[i].X;
                }

                if (pnts[i].Y < minY)
                {
                    minY = pnts[i].Y;
                }
                else if (pnts[i].Y > maxY)
                {
                    maxY = pnts[i].Y;
                }
            }

            return new RectangleF(minX, minY, (float)Math.Abs(maxX - minX), (float)Math.Abs(maxY - minY));
        }
    }
}
