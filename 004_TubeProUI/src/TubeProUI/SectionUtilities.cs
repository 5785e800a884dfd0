using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using TubeProUI;

namespace GUI
{
    /// <summary>
    /// Helpers of the tube section editor: the reference image kept as PNG bytes in a 24bpp
    /// format, and the orders in which tubes, rows and picked entities are sorted.
    /// </summary>
    public static class SectionUtilities
    {
        public static byte[] ImageToByteArrayPNG(this Image image)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        public static Image ByteArrayToImagePNG(this byte[] data)
        {
            using (MemoryStream ms = new MemoryStream(data))
            using (Image image = Image.FromStream(ms))
            {
                return new Bitmap(image);
            }
        }

        /// <summary>
        /// A copy of the image in the given pixel format.
        /// </summary>
        public static Bitmap ConvertBitmapFormat(Image image, PixelFormat format)
        {
            Bitmap result = new Bitmap(image.Width, image.Height, format);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.DrawImage(image, 0, 0, image.Width, image.Height);
            }
            return result;
        }

        private static int compare(double x, double y, bool ascending)
        {
            return ascending ? x.CompareTo(y) : y.CompareTo(x);
        }

        public class CompareShape : IComparer<ShapeLayout.Shape>
        {
            public enum SortOrderEnum { Asc = 0, Desc = 1 }
            public enum SortByEnum { X = 0, Y = 1 }
            public SortOrderEnum SortOrder = SortOrderEnum.Asc;
            public SortByEnum SortBy = SortByEnum.X;

            public int Compare(ShapeLayout.Shape a, ShapeLayout.Shape b)
            {
                return compare(SortBy == SortByEnum.X ? a.X : a.Y, SortBy == SortByEnum.X ? b.X : b.Y, SortOrder == SortOrderEnum.Asc);
            }
        }

        public class CompareShapeRow : IComparer<ShapeLayout.ShapeRow>
        {
            public enum SortOrderEnum { Asc = 0, Desc = 1 }
            public enum SortByEnum { X = 0, Y = 1 }
            public SortOrderEnum SortOrder = SortOrderEnum.Asc;
            public SortByEnum SortBy = SortByEnum.Y;

            public int Compare(ShapeLayout.ShapeRow a, ShapeLayout.ShapeRow b)
            {
                return compare(SortBy == SortByEnum.X ? a.X : a.Y, SortBy == SortByEnum.X ? b.X : b.Y, SortOrder == SortOrderEnum.Asc);
            }
        }

        /// <summary>
        /// Orders picked tubes by their centre: a circle's centre or a block's insertion point.
        /// </summary>
        public class CompareEntity : IComparer<Entity>
        {
            public enum SortOrderEnum { Asc = 0, Desc = 1 }
            public enum SortByEnum { X = 0, Y = 1 }
            public SortOrderEnum SortOrder = SortOrderEnum.Asc;
            public SortByEnum SortBy = SortByEnum.X;

            public int Compare(Entity a, Entity b)
            {
                Point3D pa = position(a);
                Point3D pb = position(b);
                return compare(SortBy == SortByEnum.X ? pa.X : pa.Y, SortBy == SortByEnum.X ? pb.X : pb.Y, SortOrder == SortOrderEnum.Asc);
            }

            private static Point3D position(Entity e)
            {
                if (e is Circle) return ((Circle)e).Center;
                if (e is BlockReference) return ((BlockReference)e).InsertionPoint;
                return new Point3D();
            }
        }
    }
}
