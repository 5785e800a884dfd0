// Stand-in for devDept Eyeshot (devDept.Geometry): points, vectors, planes and transformations with their real maths.
using System;

namespace devDept.Geometry
{
    public enum linearUnitsType
    {
        Unitless,
        Millimeters,
        Centimeters,
        Meters,
        Kilometers,
        Inches,
        Feet,
        Miles,
        LightYears
    }

    [Serializable]
    public class Point2D : ICloneable
    {
        public Point2D()
        {
        }

        public Point2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public static double Distance(Point2D a, Point2D b)
        {
            return a.DistanceTo(b);
        }

        public virtual double DistanceTo(Point2D other)
        {
            double dx = other.X - X, dy = other.Y - Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>Distance to the nearest point of the segment.</summary>
        public double DistanceTo(Segment2D segment)
        {
            double dx = segment.P1.X - segment.P0.X, dy = segment.P1.Y - segment.P0.Y;
            double len2 = dx * dx + dy * dy;
            double t = len2 == 0 ? 0 : ((X - segment.P0.X) * dx + (Y - segment.P0.Y) * dy) / len2;
            t = Math.Max(0, Math.Min(1, t));
            return new Point2D(segment.P0.X + t * dx, segment.P0.Y + t * dy).DistanceTo(new Point2D(X, Y));
        }

        /// <summary>Sends the point to the current OpenGL primitive.</summary>
        public void DrawGL()
        {
            OpenGL.gl.Vertex3d(X, Y, this is Point3D p ? p.Z : 0);
        }

        public virtual object Clone()
        {
            return new Point2D(X, Y);
        }

        public static Point2D operator +(Point2D a, Point2D b)
        {
            return new Point2D(a.X + b.X, a.Y + b.Y);
        }

        public static Point2D operator -(Point2D a, Point2D b)
        {
            return new Point2D(a.X - b.X, a.Y - b.Y);
        }

        /// <summary>The vector from the origin to the point.</summary>
        public static implicit operator Vector2D(Point2D p)
        {
            return p is Point3D q ? new Vector3D(q.X, q.Y, q.Z) : new Vector2D(p.X, p.Y);
        }

        /// <summary>The point the vector reaches from the origin.</summary>
        public static explicit operator Point2D(Vector2D v)
        {
            return v is Vector3D w ? new Point3D(w.X, w.Y, w.Z) : new Point2D(v.X, v.Y);
        }

        public override string ToString()
        {
            return X + ", " + Y;
        }
    }

    [Serializable]
    public class Point3D : Point2D
    {
        public Point3D()
        {
        }

        public Point3D(double x, double y) : base(x, y)
        {
        }

        public Point3D(double x, double y, double z) : base(x, y)
        {
            Z = z;
        }

        public double Z { get; set; }

        public static double Distance(Point3D a, Point3D b)
        {
            return a.DistanceTo(b);
        }

        public double DistanceTo(Point3D other)
        {
            double dx = other.X - X, dy = other.Y - Y, dz = other.Z - Z;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        public override double DistanceTo(Point2D other)
        {
            return other is Point3D p ? DistanceTo(p) : base.DistanceTo(other);
        }

        public void TransformBy(Transformation t)
        {
            Point3D p = t * this;
            X = p.X;
            Y = p.Y;
            Z = p.Z;
        }

        public override object Clone()
        {
            return new Point3D(X, Y, Z);
        }

        public static Point3D operator +(Point3D a, Point3D b)
        {
            return new Point3D(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Point3D operator -(Point3D a, Point3D b)
        {
            return new Point3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Point3D operator +(Point3D a, Vector2D v)
        {
            return new Point3D(a.X + v.X, a.Y + v.Y, a.Z + (v is Vector3D w ? w.Z : 0));
        }

        public static Point3D operator -(Point3D a, Vector2D v)
        {
            return new Point3D(a.X - v.X, a.Y - v.Y, a.Z - (v is Vector3D w ? w.Z : 0));
        }

        public static Point3D operator *(Point3D a, double d)
        {
            return new Point3D(a.X * d, a.Y * d, a.Z * d);
        }

        public override string ToString()
        {
            return X + ", " + Y + ", " + Z;
        }
    }

    [Serializable]
    public class Segment2D
    {
        public Segment2D(Point2D p0, Point2D p1)
        {
            P0 = p0;
            P1 = p1;
        }

        public Point2D P0 { get; set; }

        public Point2D P1 { get; set; }
    }

    [Serializable]
    public class Vector2D : ICloneable
    {
        public Vector2D()
        {
        }

        public Vector2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public Vector2D(Point2D from, Point2D to) : this(to.X - from.X, to.Y - from.Y)
        {
        }

        public double X { get; set; }

        public double Y { get; set; }

        public virtual void Normalize()
        {
            double l = Math.Sqrt(X * X + Y * Y);
            if (l > 0)
            {
                X /= l;
                Y /= l;
            }
        }

        public static Vector2D Subtract(Point2D a, Point2D b)
        {
            return new Vector2D(a.X - b.X, a.Y - b.Y);
        }

        /// <summary>Angle from a to b in radians, counterclockwise positive, in (-pi, pi].</summary>
        public static double SignedAngleBetween(Vector2D a, Vector2D b)
        {
            return Math.Atan2(a.X * b.Y - a.Y * b.X, a.X * b.X + a.Y * b.Y);
        }

        public virtual object Clone()
        {
            return new Vector2D(X, Y);
        }

        public static Vector2D operator *(Vector2D v, double d)
        {
            return new Vector2D(v.X * d, v.Y * d);
        }
    }

    [Serializable]
    public class Vector3D : Vector2D
    {
        public Vector3D()
        {
        }

        public Vector3D(double x, double y) : base(x, y)
        {
        }

        public Vector3D(double x, double y, double z) : base(x, y)
        {
            Z = z;
        }

        public Vector3D(Point3D from, Point3D to) : this(to.X - from.X, to.Y - from.Y, to.Z - from.Z)
        {
        }

        public static Vector3D AxisX => new Vector3D(1, 0, 0);

        public static Vector3D AxisY => new Vector3D(0, 1, 0);

        public static Vector3D AxisZ => new Vector3D(0, 0, 1);

        public double Z { get; set; }

        /// <summary>The vector's length; setting it rescales the vector to that length.</summary>
        public double Length
        {
            get { return Math.Sqrt(X * X + Y * Y + Z * Z); }
            set
            {
                double l = Length;
                if (l > 0)
                {
                    X *= value / l;
                    Y *= value / l;
                    Z *= value / l;
                }
            }
        }

        public override void Normalize()
        {
            double l = Length;
            if (l > 0)
            {
                X /= l;
                Y /= l;
                Z /= l;
            }
        }

        public static Vector3D Cross(Vector3D a, Vector3D b)
        {
            return new Vector3D(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        public static double Dot(Vector3D a, Vector3D b)
        {
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }

        public override object Clone()
        {
            return new Vector3D(X, Y, Z);
        }

        public static Vector3D operator *(Vector3D v, double d)
        {
            return new Vector3D(v.X * d, v.Y * d, v.Z * d);
        }

        public static Vector3D operator +(Vector3D a, Vector3D b)
        {
            return new Vector3D(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Vector3D operator -(Vector3D a, Vector3D b)
        {
            return new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Vector3D operator -(Vector3D v)
        {
            return new Vector3D(-v.X, -v.Y, -v.Z);
        }
    }

    /// <summary>Two sizes of a box; Min and Max are the smaller and larger of them.</summary>
    [Serializable]
    public class Size2D
    {
        public Size2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Min => Math.Min(X, Y);

        public double Max => Math.Max(X, Y);
    }

    [Serializable]
    public class Quaternion
    {
        public Quaternion(double x, double y, double z, double w)
        {
            X = x;
            Y = y;
            Z = z;
            W = w;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public double W { get; set; }
    }

    /// <summary>A parameter range of a curve.</summary>
    [Serializable]
    public class Interval
    {
        public Interval(double low, double high)
        {
            Low = low;
            High = high;
        }

        public double Low { get; set; }

        public double High { get; set; }

        /// <summary>The parameter at the fraction t of the range.</summary>
        public double ParameterAt(double t)
        {
            return Low + (High - Low) * t;
        }
    }

    /// <summary>A plane given by its origin and two unit axes; its normal is AxisX x AxisY.</summary>
    [Serializable]
    public class Plane : ICloneable
    {
        public Plane() : this(new Point3D(), Vector3D.AxisX, Vector3D.AxisY)
        {
        }

        public Plane(Point3D origin, Vector3D xAxis, Vector3D yAxis)
        {
            Origin = origin;
            AxisX = (Vector3D)xAxis.Clone();
            AxisX.Normalize();
            AxisY = (Vector3D)yAxis.Clone();
            AxisY.Normalize();
        }

        /// <summary>A plane through origin with the given normal; its X axis is the normal's nearest perpendicular to world X or Z.</summary>
        public Plane(Point3D origin, Vector3D normal)
        {
            Vector3D n = (Vector3D)normal.Clone();
            n.Normalize();
            Vector3D helper = Math.Abs(n.Z) < 0.9 ? Vector3D.AxisZ : Vector3D.AxisX;
            AxisX = Vector3D.Cross(helper, n);
            AxisX.Normalize();
            AxisY = Vector3D.Cross(n, AxisX);
            Origin = origin;
        }

        public static Plane XY => new Plane(new Point3D(), Vector3D.AxisX, Vector3D.AxisY);

        public static Plane XZ => new Plane(new Point3D(), Vector3D.AxisX, Vector3D.AxisZ);

        public static Plane ZX => new Plane(new Point3D(), Vector3D.AxisZ, Vector3D.AxisX);

        public Point3D Origin { get; set; }

        public Vector3D AxisX { get; set; }

        public Vector3D AxisY { get; set; }

        public Vector3D AxisZ => Vector3D.Cross(AxisX, AxisY);

        public object Clone()
        {
            return new Plane((Point3D)Origin.Clone(), AxisX, AxisY);
        }
    }

    /// <summary>A 4x4 affine matrix acting on column vectors (p' = M p).</summary>
    [Serializable]
    public class Transformation : ICloneable
    {
        public Transformation()
        {
            Identity();
        }

        public Transformation(double[,] matrix)
        {
            Matrix = (double[,])matrix.Clone();
        }

        public double[,] Matrix { get; set; }

        public void Identity()
        {
            Matrix = new double[4, 4];
            for (int i = 0; i < 4; i++)
                Matrix[i, i] = 1;
        }

        /// <summary>Sets this to a rotation of angle radians about axis through the origin.</summary>
        public void Rotation(double angle, Vector3D axis)
        {
            Vector3D a = (Vector3D)axis.Clone();
            a.Normalize();
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            double x = a.X, y = a.Y, z = a.Z;
            Identity();
            Matrix[0, 0] = t * x * x + c;
            Matrix[0, 1] = t * x * y - s * z;
            Matrix[0, 2] = t * x * z + s * y;
            Matrix[1, 0] = t * x * y + s * z;
            Matrix[1, 1] = t * y * y + c;
            Matrix[1, 2] = t * y * z - s * x;
            Matrix[2, 0] = t * x * z - s * y;
            Matrix[2, 1] = t * y * z + s * x;
            Matrix[2, 2] = t * z * z + c;
        }

        /// <summary>Sets this to a rotation of angle radians about axis through center.</summary>
        public void Rotation(double angle, Vector3D axis, Point3D center)
        {
            Rotation(angle, axis);
            Transformation r = new Transformation(Matrix);
            Transformation to = new Transformation();
            to.Translation(-center.X, -center.Y, -center.Z);
            Transformation back = new Transformation();
            back.Translation(center.X, center.Y, center.Z);
            Matrix = (back * r * to).Matrix;
        }

        public void Translation(double dx, double dy, double dz)
        {
            Identity();
            Matrix[0, 3] = dx;
            Matrix[1, 3] = dy;
            Matrix[2, 3] = dz;
        }

        /// <summary>Replaces the matrix by its inverse (Gauss-Jordan with partial pivoting).</summary>
        public void Invert()
        {
            double[,] a = (double[,])Matrix.Clone();
            double[,] inv = new Transformation().Matrix;
            for (int col = 0; col < 4; col++)
            {
                int pivot = col;
                for (int r = col + 1; r < 4; r++)
                    if (Math.Abs(a[r, col]) > Math.Abs(a[pivot, col]))
                        pivot = r;
                if (Math.Abs(a[pivot, col]) < 1e-15)
                    throw new InvalidOperationException("The transformation is singular.");
                for (int k = 0; k < 4; k++)
                {
                    double tmp = a[col, k]; a[col, k] = a[pivot, k]; a[pivot, k] = tmp;
                    tmp = inv[col, k]; inv[col, k] = inv[pivot, k]; inv[pivot, k] = tmp;
                }
                double d = a[col, col];
                for (int k = 0; k < 4; k++)
                {
                    a[col, k] /= d;
                    inv[col, k] /= d;
                }
                for (int r = 0; r < 4; r++)
                {
                    if (r == col)
                        continue;
                    double f = a[r, col];
                    for (int k = 0; k < 4; k++)
                    {
                        a[r, k] -= f * a[col, k];
                        inv[r, k] -= f * inv[col, k];
                    }
                }
            }
            Matrix = inv;
        }

        public Vector3D TransformVector(Vector3D v)
        {
            double[,] m = Matrix;
            return new Vector3D(m[0, 0] * v.X + m[0, 1] * v.Y + m[0, 2] * v.Z,
                m[1, 0] * v.X + m[1, 1] * v.Y + m[1, 2] * v.Z,
                m[2, 0] * v.X + m[2, 1] * v.Y + m[2, 2] * v.Z);
        }

        public object Clone()
        {
            return new Transformation(Matrix);
        }

        /// <summary>The product a b: b is applied first, then a.</summary>
        public static Transformation operator *(Transformation a, Transformation b)
        {
            double[,] m = new double[4, 4];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++)
                        m[i, j] += a.Matrix[i, k] * b.Matrix[k, j];
            return new Transformation(m);
        }

        public static Point3D operator *(Transformation t, Point3D p)
        {
            double[,] m = t.Matrix;
            double x = m[0, 0] * p.X + m[0, 1] * p.Y + m[0, 2] * p.Z + m[0, 3];
            double y = m[1, 0] * p.X + m[1, 1] * p.Y + m[1, 2] * p.Z + m[1, 3];
            double z = m[2, 0] * p.X + m[2, 1] * p.Y + m[2, 2] * p.Z + m[2, 3];
            double w = m[3, 0] * p.X + m[3, 1] * p.Y + m[3, 2] * p.Z + m[3, 3];
            if (w != 0 && w != 1)
                return new Point3D(x / w, y / w, z / w);
            return new Point3D(x, y, z);
        }
    }

    [Serializable]
    public class Rotation : Transformation
    {
        public Rotation(double angle, Vector3D axis)
        {
            base.Rotation(angle, axis);
        }
    }

    [Serializable]
    public class Translation : Transformation
    {
        public Translation(double dx, double dy, double dz)
        {
            base.Translation(dx, dy, dz);
        }
    }

    public static class Utility
    {
        public static double DegToRad(double deg)
        {
            return deg * Math.PI / 180.0;
        }

        public static double RadToDeg(double rad)
        {
            return rad * 180.0 / Math.PI;
        }
    }
}
