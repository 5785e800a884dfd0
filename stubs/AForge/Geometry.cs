// Stand-in for AForge.NET shape checking (AForge.Math.Geometry): tells circles, triangles and quadrilaterals from a blob's edge points.
using System;
using System.Collections.Generic;

namespace AForge.Math.Geometry
{
    public enum PolygonSubType
    {
        Unknown,
        Trapezoid,
        Parallelogram,
        Rectangle,
        Rhombus,
        Square,
        EquilateralTriangle,
        IsoscelesTriangle,
        RectangledTriangle,
        RectangledIsoscelesTriangle
    }

    /// <summary>
    /// A shape fits when the mean distance of its edge points from the ideal shape stays within
    /// max(MinAcceptableDistortion, RelativeDistortionLimit x mean size of its bounding box).
    /// Corners are the convex hull's points left once flat angles and very short sides are dropped.
    /// </summary>
    public class SimpleShapeChecker
    {
        private const double MaxAngleToKeep = 160;

        public float MinAcceptableDistortion { get; set; } = 0.5f;
        public float RelativeDistortionLimit { get; set; } = 0.03f;
        public float AngleError { get; set; } = 7;
        public float LengthError { get; set; } = 0.1f;

        public bool IsCircle(List<IntPoint> edgePoints, out Point center, out float radius)
        {
            center = new Point();
            radius = 0;
            if (edgePoints.Count < 8)
            {
                return false;
            }
            GetBoundingRectangle(edgePoints, out IntPoint min, out IntPoint max);
            float w = max.X - min.X, h = max.Y - min.Y;
            center = new Point(min.X + w / 2, min.Y + h / 2);
            radius = (w + h) / 4;
            double meanDistance = 0;
            foreach (IntPoint p in edgePoints)
            {
                double dx = p.X - center.X, dy = p.Y - center.Y;
                meanDistance += System.Math.Abs(System.Math.Sqrt(dx * dx + dy * dy) - radius);
            }
            meanDistance /= edgePoints.Count;
            return meanDistance <= MaxDistortion(w, h);
        }

        public bool IsConvexPolygon(List<IntPoint> edgePoints, out List<IntPoint> corners)
        {
            corners = GetShapeCorners(edgePoints);
            return corners.Count >= 3 && PointsFitShape(edgePoints, corners);
        }

        public bool IsTriangle(List<IntPoint> edgePoints, out List<IntPoint> corners)
        {
            corners = GetShapeCorners(edgePoints);
            return corners.Count == 3 && PointsFitShape(edgePoints, corners);
        }

        public bool IsQuadrilateral(List<IntPoint> edgePoints, out List<IntPoint> corners)
        {
            // This stub takes a quadrilateral's corners from the same trimmed convex hull as other
            // polygons. AForge.NET's IsQuadrilateral takes its four corners from
            // PointsCloud.FindQuadrilateralCorners instead, so for ragged outlines the two can
            // pick different corners or disagree on the result.
            corners = GetShapeCorners(edgePoints);
            return corners.Count == 4 && PointsFitShape(edgePoints, corners);
        }

        public PolygonSubType CheckPolygonSubType(List<IntPoint> corners)
        {
            if (corners.Count == 3)
            {
                double a = CornerAngle(corners[2], corners[0], corners[1]);
                double b = CornerAngle(corners[0], corners[1], corners[2]);
                double c = 180 - a - b;
                if (Near(a, 60) && Near(b, 60) && Near(c, 60))
                {
                    return PolygonSubType.EquilateralTriangle;
                }
                bool isosceles = Near(a, b) || Near(b, c) || Near(a, c);
                bool rectangled = Near(a, 90) || Near(b, 90) || Near(c, 90);
                if (isosceles && rectangled)
                {
                    return PolygonSubType.RectangledIsoscelesTriangle;
                }
                return isosceles ? PolygonSubType.IsoscelesTriangle : rectangled ? PolygonSubType.RectangledTriangle : PolygonSubType.Unknown;
            }
            if (corners.Count == 4)
            {
                bool parallel1 = Near(LineAngle(corners[0], corners[1], corners[3], corners[2]), 0);
                bool parallel2 = Near(LineAngle(corners[1], corners[2], corners[0], corners[3]), 0);
                if (!parallel1 && !parallel2)
                {
                    return PolygonSubType.Unknown;
                }
                if (!(parallel1 && parallel2))
                {
                    return PolygonSubType.Trapezoid;
                }
                bool rectangle = Near(CornerAngle(corners[3], corners[0], corners[1]), 90);
                double side1 = corners[0].DistanceTo(corners[1]), side2 = corners[1].DistanceTo(corners[2]);
                bool equalSides = System.Math.Abs(side1 - side2) <= LengthError * System.Math.Max(side1, side2);
                if (rectangle)
                {
                    return equalSides ? PolygonSubType.Square : PolygonSubType.Rectangle;
                }
                return equalSides ? PolygonSubType.Rhombus : PolygonSubType.Parallelogram;
            }
            return PolygonSubType.Unknown;
        }

        private bool Near(double angle1, double angle2)
        {
            return System.Math.Abs(angle1 - angle2) <= AngleError;
        }

        private double MaxDistortion(double width, double height)
        {
            return System.Math.Max(MinAcceptableDistortion, (width + height) / 2 * RelativeDistortionLimit);
        }

        /// <summary>
        /// The angle at corner b, in degrees, between the directions to a and to c.
        /// </summary>
        private static double CornerAngle(IntPoint a, IntPoint b, IntPoint c)
        {
            double x1 = a.X - b.X, y1 = a.Y - b.Y, x2 = c.X - b.X, y2 = c.Y - b.Y;
            double cos = (x1 * x2 + y1 * y2) / (System.Math.Sqrt(x1 * x1 + y1 * y1) * System.Math.Sqrt(x2 * x2 + y2 * y2));
            return System.Math.Acos(System.Math.Max(-1, System.Math.Min(1, cos))) * 180 / System.Math.PI;
        }

        /// <summary>
        /// The angle, 0 to 90 degrees, between line a1-a2 and line b1-b2.
        /// </summary>
        private static double LineAngle(IntPoint a1, IntPoint a2, IntPoint b1, IntPoint b2)
        {
            double angle = System.Math.Abs(System.Math.Atan2(a2.Y - a1.Y, a2.X - a1.X) - System.Math.Atan2(b2.Y - b1.Y, b2.X - b1.X)) * 180 / System.Math.PI % 180;
            return angle > 90 ? 180 - angle : angle;
        }

        private static void GetBoundingRectangle(List<IntPoint> points, out IntPoint min, out IntPoint max)
        {
            min = new IntPoint(int.MaxValue, int.MaxValue);
            max = new IntPoint(int.MinValue, int.MinValue);
            foreach (IntPoint p in points)
            {
                min = new IntPoint(System.Math.Min(min.X, p.X), System.Math.Min(min.Y, p.Y));
                max = new IntPoint(System.Math.Max(max.X, p.X), System.Math.Max(max.Y, p.Y));
            }
        }

        /// <summary>
        /// Drops, one at a time, the flattest corner while its angle is over 160 degrees, and an end
        /// of any side shorter than a tenth of the shape's mean size (the flatter end), down to
        /// three corners.
        /// </summary>
        private List<IntPoint> GetShapeCorners(List<IntPoint> edgePoints)
        {
            List<IntPoint> corners = ConvexHull(edgePoints);
            GetBoundingRectangle(edgePoints, out IntPoint min, out IntPoint max);
            double minSide = ((max.X - min.X) + (max.Y - min.Y)) / 2.0 * 0.1;
            while (corners.Count > 3)
            {
                int n = corners.Count;
                double Angle(int i) => CornerAngle(corners[(i + n - 1) % n], corners[i], corners[(i + 1) % n]);
                int remove = -1;
                double flattestAngle = MaxAngleToKeep;
                for (int i = 0; i < n; i++)
                {
                    double angle = Angle(i);
                    if (angle > flattestAngle)
                    {
                        flattestAngle = angle;
                        remove = i;
                    }
                }
                if (remove < 0)
                {
                    double shortest = minSide;
                    for (int i = 0; i < n; i++)
                    {
                        double side = corners[i].DistanceTo(corners[(i + 1) % n]);
                        if (side < shortest)
                        {
                            shortest = side;
                            remove = Angle(i) > Angle((i + 1) % n) ? i : (i + 1) % n;
                        }
                    }
                }
                if (remove < 0)
                {
                    break;
                }
                corners.RemoveAt(remove);
            }
            return corners;
        }

        /// <summary>
        /// Convex hull by the monotone chain, without collinear points.
        /// </summary>
        private static List<IntPoint> ConvexHull(List<IntPoint> points)
        {
            List<IntPoint> sorted = new List<IntPoint>(points);
            sorted.Sort((a, b) => a.X != b.X ? a.X.CompareTo(b.X) : a.Y.CompareTo(b.Y));
            if (sorted.Count < 3)
            {
                return sorted;
            }
            long Cross(IntPoint o, IntPoint a, IntPoint b) => (long)(a.X - o.X) * (b.Y - o.Y) - (long)(a.Y - o.Y) * (b.X - o.X);
            IntPoint[] hull = new IntPoint[2 * sorted.Count];
            int k = 0;
            for (int i = 0; i < sorted.Count; i++)
            {
                while (k >= 2 && Cross(hull[k - 2], hull[k - 1], sorted[i]) <= 0)
                {
                    k--;
                }
                hull[k++] = sorted[i];
            }
            for (int i = sorted.Count - 2, lower = k + 1; i >= 0; i--)
            {
                while (k >= lower && Cross(hull[k - 2], hull[k - 1], sorted[i]) <= 0)
                {
                    k--;
                }
                hull[k++] = sorted[i];
            }
            return new List<IntPoint>(hull).GetRange(0, k - 1);
        }

        private bool PointsFitShape(List<IntPoint> edgePoints, List<IntPoint> corners)
        {
            GetBoundingRectangle(edgePoints, out IntPoint min, out IntPoint max);
            double meanDistance = 0;
            foreach (IntPoint p in edgePoints)
            {
                double best = double.MaxValue;
                for (int i = 0; i < corners.Count; i++)
                {
                    best = System.Math.Min(best, DistanceToSegment(p, corners[i], corners[(i + 1) % corners.Count]));
                }
                meanDistance += best;
            }
            meanDistance /= edgePoints.Count;
            return meanDistance <= MaxDistortion(max.X - min.X, max.Y - min.Y);
        }

        private static double DistanceToSegment(IntPoint p, IntPoint a, IntPoint b)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y;
            double lengthSquared = dx * dx + dy * dy;
            double t = lengthSquared == 0 ? 0 : System.Math.Max(0, System.Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / lengthSquared));
            double x = a.X + t * dx - p.X, y = a.Y + t * dy - p.Y;
            return System.Math.Sqrt(x * x + y * y);
        }
    }
}
