/*
 * Orders and picks the tube shapes of a section layout, and orders shape rows, tubes, rows and
 * drawn entities. The extreme and middle picks sort a copy with LINQ and take one element, so the
 * caller's list keeps its order, and the two angle sorts return a new list. Angles come from
 * ClockwiseAngle, and each comparer passes its ascending result through Ordered to get the
 * descending one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using RENREDOR.TubePro.Classes;
using Shape = TubeProUI.ShapeLayout.Shape;
using ShapeRow = TubeProUI.ShapeLayout.ShapeRow;

namespace GUI
{
    /// <summary>
    /// Layout helpers of the section views: the sort orders of shapes, shape rows, tubes, rows and
    /// drawn entities, and the outermost tubes of a set of shapes. Y grows downward on the drawing
    /// here, as in ShapeLayout: the top tube has the smallest Y.
    /// </summary>
    public static partial class SectionUtilities
    {
        /// <summary>
        /// Each coordinate is rounded to the nearest multiple of its own step with Math.Round's
        /// default rounding, so halves go to the even multiple: with steps 10 and 5, (12, 13)
        /// becomes (10, 15) and (15, 0) becomes (20, 0).
        /// </summary>
        public static Point2D SnapToGrid(double stepX, double stepY, Point2D point)
        {
            return new Point2D(Snap(point.X, stepX), Snap(point.Y, stepY));
        }

        /// <summary>
        /// First throws on an empty list; when several shapes share the smallest Y, the earliest in
        /// the list wins because LINQ ordering is stable. The same holds for the three picks below.
        /// </summary>
        public static Shape TopMostTube(List<Shape> shapes)
        {
            return shapes.OrderBy(s => s.Y).First();
        }

        public static Shape BottomMostTube(List<Shape> shapes)
        {
            return shapes.OrderByDescending(s => s.Y).First();
        }

        public static Shape LeftMostTube(List<Shape> shapes)
        {
            return shapes.OrderBy(s => s.X).First();
        }

        public static Shape RightMostTube(List<Shape> shapes)
        {
            return shapes.OrderByDescending(s => s.X).First();
        }

        /// <summary>
        /// The shape in the middle when the shapes are ordered top to bottom.
        /// </summary>
        public static Shape MiddleTube(List<Shape> shapes)
        {
            // For an even count, Count / 2 picks the lower of the two middle shapes: with four
            // shapes it is the third from the top. An empty list throws
            // ArgumentOutOfRangeException.
            return shapes.OrderBy(s => s.Y).ElementAt(shapes.Count / 2);
        }

        /// <summary>
        /// The shape in the middle when the shapes are ordered left to right.
        /// </summary>
        public static Shape CenterTube(List<Shape> shapes)
        {
            return shapes.OrderBy(s => s.X).ElementAt(shapes.Count / 2);
        }

        /// <summary>
        /// The angle of the point about the centre, measured clockwise from straight up, 0 to 2 pi.
        /// </summary>
        private static double ClockwiseAngle(double x, double y, double centerX, double centerY)
        {
            // Atan2 gets the horizontal offset first and the upward distance (centerY - y, as Y
            // grows downward) second, so straight up gives 0, right gives pi/2 and left gives
            // -pi/2, which the next line turns into 3pi/2. A point on the centre gives 0.
            double a = Math.Atan2(x - centerX, centerY - y);
            return a < 0 ? a + 2 * Math.PI : a;
        }

        public static List<Shape> SortClockWise(Point2D center, List<Shape> shapes)
        {
            return shapes.OrderBy(s => ClockwiseAngle(s.X, s.Y, center.X, center.Y)).ToList();
        }

        public static List<Shape> SortCounterClockWise(Point2D center, List<Shape> shapes)
        {
            // Mirroring X about the centre reverses the turning direction, so this sorts by the
            // counter-clockwise angle from straight up: a shape right of the centre sorts at 3pi/2
            // and one to the left at pi/2, while shapes straight above or below keep 0 and pi.
            return shapes.OrderBy(s => ClockwiseAngle(2 * center.X - s.X, s.Y, center.X, center.Y)).ToList();
        }

        private static int Ordered(int result, bool descending)
        {
            // Equal items compare as 0 in both orders.
            return descending ? -result : result;
        }

        public class CompareShape : IComparer<Shape>
        {
            public enum SortOrderEnum { Asc, Desc }
            public enum SortByEnum { X, Y, Clockwise, AssignedShapeIndex }
            public SortOrderEnum SortOrder = SortOrderEnum.Asc;
            public SortByEnum SortBy = SortByEnum.X;

            public int Compare(Shape a, Shape b)
            {
                int result;
                switch (SortBy)
                {
                    case SortByEnum.Y:
                        result = a.Y.CompareTo(b.Y);
                        break;
                    case SortByEnum.Clockwise:
                        // Angles are taken about the origin, not the shapes' centre, so this order
                        // matches SortClockWise only when the coordinates are relative to that
                        // centre.
                        result = ClockwiseAngle(a.X, a.Y, 0, 0).CompareTo(ClockwiseAngle(b.X, b.Y, 0, 0));
                        break;
                    case SortByEnum.AssignedShapeIndex:
                        // The AssignedShapeIndex option compares the shapes' AssignedTubeIndex.
                        result = a.AssignedTubeIndex.CompareTo(b.AssignedTubeIndex);
                        break;
                    default:
                        result = a.X.CompareTo(b.X);
                        break;
                }
                return Ordered(result, SortOrder == SortOrderEnum.Desc);
            }
        }

        /// <summary>
        /// Orders shape rows by their position, their row number, or the numbers of their first shape.
        /// </summary>
        public class CompareShapeRow : IComparer<ShapeRow>
        {
            public enum SortOrderEnum { Asc, Desc }
            public enum SortByEnum { X, Y, YGrid, RowIndex, AssignedRowIndex }
            public SortOrderEnum SortOrder = SortOrderEnum.Asc;
            /// <summary>
            /// By default rows sort by Y ascending, top row first.
            /// </summary>
            public SortByEnum SortBy = SortByEnum.Y;

            public int Compare(ShapeRow a, ShapeRow b)
            {
                int result;
                switch (SortBy)
                {
                    case SortByEnum.X:
                        result = a.X.CompareTo(b.X);
                        break;
                    case SortByEnum.YGrid:
                        // The YGrid and AssignedRowIndex options read each row's first shape, so
                        // every compared row needs at least one shape.
                        result = a.Shapes[0].GridYIndex.CompareTo(b.Shapes[0].GridYIndex);
                        break;
                    case SortByEnum.RowIndex:
                        result = a.RowIndex.CompareTo(b.RowIndex);
                        break;
                    case SortByEnum.AssignedRowIndex:
                        result = a.Shapes[0].AssignedRowIndex.CompareTo(b.Shapes[0].AssignedRowIndex);
                        break;
                    default:
                        result = a.Y.CompareTo(b.Y);
                        break;
                }
                return Ordered(result, SortOrder == SortOrderEnum.Desc);
            }
        }

        public class CompareTube : IComparer<Tube>
        {
            public enum SortOrderEnum { Asc, Desc }
            public enum SortByEnum { AssignedTubeIndex }
            public SortOrderEnum SortOrder = SortOrderEnum.Asc;
            public SortByEnum SortBy = SortByEnum.AssignedTubeIndex;

            public int Compare(Tube a, Tube b)
            {
                return Ordered(a.AssignedTubeIndex.CompareTo(b.AssignedTubeIndex), SortOrder == SortOrderEnum.Desc);
            }
        }

        public class CompareRow : IComparer<Row>
        {
            public enum SortOrderEnum { Asc, Desc }
            public enum SortByEnum { AssignedRowIndex }
            public SortOrderEnum SortOrder = SortOrderEnum.Asc;
            public SortByEnum SortBy = SortByEnum.AssignedRowIndex;

            public int Compare(Row a, Row b)
            {
                return Ordered(a.AssignedRowIndex.CompareTo(b.AssignedRowIndex), SortOrder == SortOrderEnum.Desc);
            }
        }

        /// <summary>
        /// Orders drawn tubes (circles and block references) by the position of their centre.
        /// </summary>
        public class CompareEntity : IComparer<Entity>
        {
            public enum SortOrderEnum { Asc, Desc }
            public enum SortByEnum { X, Y }
            public SortOrderEnum SortOrder = SortOrderEnum.Asc;
            public SortByEnum SortBy = SortByEnum.X;

            private static Point3D Position(Entity e)
            {
                // Any entity that is not a Circle is cast to BlockReference, so any other entity
                // type throws InvalidCastException.
                if (e is Circle) return ((Circle)e).Center;
                return ((BlockReference)e).InsertionPoint;
            }

            public int Compare(Entity a, Entity b)
            {
                Point3D pa = Position(a);
                Point3D pb = Position(b);
                int result = SortBy == SortByEnum.Y ? pa.Y.CompareTo(pb.Y) : pa.X.CompareTo(pb.X);
                return Ordered(result, SortOrder == SortOrderEnum.Desc);
            }
        }
    }
}
