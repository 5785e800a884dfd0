// Stand-in for devDept Eyeshot (devDept.Eyeshot.Entities): the drawing entities with their vertices, bounding boxes and transforms.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    public enum colorMethodType
    {
        byLayer,
        byEntity,
        byParent
    }

    public enum sweepMethodType
    {
        FrenetSerret,
        Bishop
    }

    /// <summary>A curve that can be evaluated over its parameter domain.</summary>
    public interface ICurve
    {
        Interval Domain { get; }

        Point3D PointAt(double t);
    }

    /// <summary>
    /// Base of every entity. Vertices are the points that define the entity (a circle's centre, a
    /// line's ends, a path's points); transforms act on them and on the entity's own plane.
    /// </summary>
    [Serializable]
    public abstract class Entity : ICloneable, IDisposable
    {
        protected Entity()
        {
            Vertices = new Point3D[0];
            Color = Color.Black;
            Visible = true;
        }

        public Point3D[] Vertices { get; set; }

        public Color Color { get; set; }

        public colorMethodType ColorMethod { get; set; }

        public float LineWeight { get; set; }

        public colorMethodType LineWeightMethod { get; set; }

        public int LayerIndex { get; set; }

        [field: NonSerialized]
        public object EntityData { get; set; }

        public bool Visible { get; set; }

        public bool Selected { get; set; }

        public virtual Point3D BoxMin => Box(true);

        public virtual Point3D BoxMax => Box(false);

        /// <summary>The box's size in X and Y.</summary>
        public Size2D BoxSize
        {
            get
            {
                Point3D min = BoxMin, max = BoxMax;
                return min == null || max == null ? null : new Size2D(max.X - min.X, max.Y - min.Y);
            }
        }

        /// <summary>The points the bounding box is taken over.</summary>
        protected virtual IEnumerable<Point3D> BoxPoints()
        {
            return Vertices;
        }

        Point3D Box(bool min)
        {
            Point3D[] pts = BoxPoints().ToArray();
            if (pts.Length == 0)
                return null;
            Func<IEnumerable<double>, double> f = min ? (Func<IEnumerable<double>, double>)Enumerable.Min : Enumerable.Max;
            return new Point3D(f(pts.Select(p => p.X)), f(pts.Select(p => p.Y)), f(pts.Select(p => p.Z)));
        }

        public virtual void TransformBy(Transformation t)
        {
            foreach (Point3D v in Vertices)
                v.TransformBy(t);
        }

        public void Translate(double dx, double dy, double dz = 0)
        {
            TransformBy(new Translation(dx, dy, dz));
        }

        public void Translate(Vector3D v)
        {
            Translate(v.X, v.Y, v.Z);
        }

        /// <summary>Vertices are the entity's defining points, so there is nothing to regenerate.</summary>
        public virtual void Regen(double chordalError)
        {
        }

        public void Rotate(double angle, Vector3D axis)
        {
            TransformBy(new Rotation(angle, axis));
        }

        public void Rotate(double angle, Vector3D axis, Point3D center)
        {
            Transformation t = new Transformation();
            t.Rotation(angle, axis, center);
            TransformBy(t);
        }

        public virtual object Clone()
        {
            Entity e = (Entity)MemberwiseClone();
            e.Vertices = Vertices.Select(v => (Point3D)v.Clone()).ToArray();
            return e;
        }

        public virtual void Dispose()
        {
        }
    }

    /// <summary>An entity lying in its own plane; transforms carry the plane along.</summary>
    [Serializable]
    public abstract class PlanarEntity : Entity
    {
        public Plane Plane { get; set; }

        public override void TransformBy(Transformation t)
        {
            base.TransformBy(t);
            Point3D origin = t * Plane.Origin;
            Plane = new Plane(origin, t.TransformVector(Plane.AxisX), t.TransformVector(Plane.AxisY));
        }

        public override object Clone()
        {
            PlanarEntity e = (PlanarEntity)base.Clone();
            e.Plane = (Plane)Plane.Clone();
            return e;
        }

        protected Point3D InPlane(Point3D center, double u, double v)
        {
            return new Point3D(center.X + Plane.AxisX.X * u + Plane.AxisY.X * v,
                center.Y + Plane.AxisX.Y * u + Plane.AxisY.Y * v,
                center.Z + Plane.AxisX.Z * u + Plane.AxisY.Z * v);
        }

        /// <summary>Points every 5 degrees over the curve's domain, for its bounding box.</summary>
        protected IEnumerable<Point3D> Samples(ICurve c)
        {
            for (int i = 0; i <= 72; i++)
                yield return c.PointAt(c.Domain.ParameterAt(i / 72.0));
        }
    }

    [Serializable]
    public class Point : Entity
    {
        public Point(double x, double y, double z)
        {
            Vertices = new[] { new Point3D(x, y, z) };
        }

        public Point(Point3D position) : this(position.X, position.Y, position.Z)
        {
        }
    }

    [Serializable]
    public class Line : Entity, ICurve
    {
        public Line(Point3D start, Point3D end)
        {
            Vertices = new[] { (Point3D)start.Clone(), (Point3D)end.Clone() };
        }

        public Point3D StartPoint => Vertices[0];

        public Point3D EndPoint => Vertices[1];

        public Interval Domain => new Interval(0, 1);

        public Point3D PointAt(double t)
        {
            return StartPoint + (EndPoint - StartPoint) * t;
        }
    }

    /// <summary>A polyline through its vertices; parameter i is vertex i.</summary>
    [Serializable]
    public class LinearPath : Entity, ICurve
    {
        public LinearPath(IList<Point3D> points)
        {
            Vertices = points.Select(p => (Point3D)p.Clone()).ToArray();
        }

        public LinearPath(params Point3D[] points) : this((IList<Point3D>)points)
        {
        }

        public Point3D StartPoint => Vertices[0];

        public Interval Domain => new Interval(0, Math.Max(0, Vertices.Length - 1));

        public Point3D PointAt(double t)
        {
            if (Vertices.Length == 1)
                return (Point3D)Vertices[0].Clone();
            int i = Math.Max(0, Math.Min(Vertices.Length - 2, (int)Math.Floor(t)));
            return Vertices[i] + (Vertices[i + 1] - Vertices[i]) * (t - i);
        }

        /// <summary>The unit direction of the segment at parameter t.</summary>
        public Vector3D TangentAt(double t)
        {
            int i = Math.Max(0, Math.Min(Vertices.Length - 2, (int)Math.Floor(t)));
            Vector3D d = new Vector3D(Vertices[i], Vertices[i + 1]);
            d.Normalize();
            return d;
        }
    }

    [Serializable]
    public class Circle : PlanarEntity, ICurve
    {
        public Circle(Plane plane, Point3D center, double radius)
        {
            Plane = (Plane)plane.Clone();
            Plane.Origin = (Point3D)center.Clone();
            Vertices = new[] { (Point3D)center.Clone() };
            Radius = radius;
        }

        public Circle(Plane plane, double radius) : this(plane, plane.Origin, radius)
        {
        }

        public Circle(Point3D center, double radius) : this(Plane.XY, center, radius)
        {
        }

        public Circle(double x, double y, double z, double radius) : this(new Point3D(x, y, z), radius)
        {
        }

        public Point3D Center
        {
            get { return Vertices[0]; }
            set { Vertices[0] = value; }
        }

        public double Radius { get; set; }

        /// <summary>The radius scales with the transformation's scale along the plane's X axis.</summary>
        public override void TransformBy(Transformation t)
        {
            Radius *= t.TransformVector(Plane.AxisX).Length;
            base.TransformBy(t);
        }

        public virtual Interval Domain => new Interval(0, 2 * Math.PI);

        public Point3D PointAt(double t)
        {
            return InPlane(Center, Radius * Math.Cos(t), Radius * Math.Sin(t));
        }

        protected override IEnumerable<Point3D> BoxPoints()
        {
            return Samples(this);
        }

        /// <summary>Sweeps this section along the path into a tube mesh (slices as the path's vertices).</summary>
        public Mesh SweepAsMesh(LinearPath path, double tolerance, sweepMethodType method, Mesh.natureType nature)
        {
            const int n = 16;
            var pts = new List<Point3D>();
            var tris = new List<IndexTriangle>();
            // The section is carried along the path: at each vertex its axes are turned by the
            // smallest rotation from the previous tangent to the next (a rotation-minimising frame).
            Vector3D ax = (Vector3D)Plane.AxisX.Clone(), ay = (Vector3D)Plane.AxisY.Clone();
            Vector3D prev = path.TangentAt(0);
            for (int i = 0; i < path.Vertices.Length; i++)
            {
                Vector3D tan = path.TangentAt(Math.Min(i, path.Vertices.Length - 2));
                Vector3D axis = Vector3D.Cross(prev, tan);
                double angle = Math.Atan2(axis.Length, Vector3D.Dot(prev, tan));
                if (axis.Length > 1e-12)
                {
                    Rotation r = new Rotation(angle, axis);
                    ax = r.TransformVector(ax);
                    ay = r.TransformVector(ay);
                }
                prev = tan;
                Point3D c = path.Vertices[i];
                for (int k = 0; k < n; k++)
                {
                    double a = 2 * Math.PI * k / n;
                    pts.Add(c + ax * (Radius * Math.Cos(a)) + ay * (Radius * Math.Sin(a)));
                }
                if (i > 0)
                {
                    int b0 = (i - 1) * n, b1 = i * n;
                    for (int k = 0; k < n; k++)
                    {
                        int k1 = (k + 1) % n;
                        tris.Add(new IndexTriangle(b0 + k, b0 + k1, b1 + k1));
                        tris.Add(new IndexTriangle(b0 + k, b1 + k1, b1 + k));
                    }
                }
            }
            return new Mesh(pts.ToArray(), tris.ToArray(), nature);
        }
    }

    /// <summary>A filled disc.</summary>
    [Serializable]
    public class CircularRegion : Circle
    {
        public CircularRegion(Plane plane, double radius) : base(plane, radius)
        {
        }
    }

    /// <summary>An arc from StartAngle to EndAngle (radians) in its plane.</summary>
    [Serializable]
    public class Arc : Circle
    {
        public Arc(Plane plane, Point3D center, double radius, double startAngle, double endAngle) : base(plane, center, radius)
        {
            StartAngle = startAngle;
            EndAngle = endAngle;
        }

        public double StartAngle { get; set; }

        public double EndAngle { get; set; }

        public override Interval Domain => new Interval(StartAngle, EndAngle);
    }

    [Serializable]
    public class Ellipse : PlanarEntity, ICurve
    {
        public Ellipse(Plane plane, Point3D center, double radiusX, double radiusY)
        {
            Plane = (Plane)plane.Clone();
            Plane.Origin = (Point3D)center.Clone();
            Vertices = new[] { (Point3D)center.Clone() };
            RadiusX = radiusX;
            RadiusY = radiusY;
        }

        public Point3D Center => Vertices[0];

        public double RadiusX { get; set; }

        public double RadiusY { get; set; }

        public override void TransformBy(Transformation t)
        {
            RadiusX *= t.TransformVector(Plane.AxisX).Length;
            RadiusY *= t.TransformVector(Plane.AxisY).Length;
            base.TransformBy(t);
        }

        public virtual Interval Domain => new Interval(0, 2 * Math.PI);

        public Point3D PointAt(double t)
        {
            return InPlane(Center, RadiusX * Math.Cos(t), RadiusY * Math.Sin(t));
        }

        protected override IEnumerable<Point3D> BoxPoints()
        {
            return Samples(this);
        }
    }

    [Serializable]
    public class EllipticalArc : Ellipse
    {
        /// <summary>The angles are in radians when radians is true, else in degrees.</summary>
        public EllipticalArc(Plane plane, Point3D center, double radiusX, double radiusY, double startAngle, double endAngle, bool radians) : base(plane, center, radiusX, radiusY)
        {
            double f = radians ? 1 : Math.PI / 180;
            StartAngle = startAngle * f;
            EndAngle = endAngle * f;
        }

        public double StartAngle { get; set; }

        public double EndAngle { get; set; }

        public override Interval Domain => new Interval(StartAngle, EndAngle);
    }

    /// <summary>Curves joined end to end.</summary>
    [Serializable]
    public class CompositeCurve : Entity, ICurve
    {
        readonly List<Entity> curves;

        public CompositeCurve(IEnumerable<Entity> curveList)
        {
            curves = curveList.ToList();
        }

        public Interval Domain => new Interval(0, curves.Count);

        public Point3D PointAt(double t)
        {
            int i = Math.Max(0, Math.Min(curves.Count - 1, (int)Math.Floor(t)));
            ICurve c = (ICurve)curves[i];
            return c.PointAt(c.Domain.ParameterAt(t - i));
        }

        public Entity[] Explode(bool clone)
        {
            return curves.Select(c => clone ? (Entity)c.Clone() : c).ToArray();
        }

        protected override IEnumerable<Point3D> BoxPoints()
        {
            return curves.SelectMany(c => new[] { c.BoxMin, c.BoxMax }).Where(p => p != null);
        }

        public override void TransformBy(Transformation t)
        {
            foreach (Entity c in curves)
                c.TransformBy(t);
        }

        public override object Clone()
        {
            return new CompositeCurve(curves.Select(c => (Entity)c.Clone())) { Color = Color, ColorMethod = ColorMethod, EntityData = EntityData };
        }
    }

    /// <summary>A natural cubic spline through its vertices, parameterised by chord length.</summary>
    [Serializable]
    public class Curve : Entity, ICurve
    {
        double[] knots;
        Vector3D[] second;

        Curve(IList<Point3D> points)
        {
            Vertices = points.Select(p => (Point3D)p.Clone()).ToArray();
            Fit();
        }

        public static Curve CubicSplineInterpolation(IList<Point3D> points, bool closed)
        {
            List<Point3D> pts = points.ToList();
            if (closed && pts.Count > 1)
                pts.Add(pts[0]);
            return new Curve(pts);
        }

        void Fit()
        {
            int n = Vertices.Length;
            knots = new double[n];
            for (int i = 1; i < n; i++)
                knots[i] = knots[i - 1] + Math.Max(1e-12, Vertices[i].DistanceTo(Vertices[i - 1]));
            second = new Vector3D[n];
            for (int i = 0; i < n; i++)
                second[i] = new Vector3D();
            if (n < 3)
                return;
            // Tridiagonal system for the second derivatives, zero at both ends.
            double[] c = new double[n];
            Vector3D[] d = new Vector3D[n];
            d[0] = new Vector3D();
            for (int i = 1; i < n - 1; i++)
            {
                double h0 = knots[i] - knots[i - 1], h1 = knots[i + 1] - knots[i];
                Vector3D r = new Vector3D(new Point3D(), (Vertices[i + 1] - Vertices[i]) * (6 / h1) + (Vertices[i - 1] - Vertices[i]) * (6 / h0));
                double m = 2 * (h0 + h1) - h0 * c[i - 1];
                c[i] = h1 / m;
                Vector3D dd = d[i - 1] * h0;
                d[i] = new Vector3D((r.X - dd.X) / m, (r.Y - dd.Y) / m, (r.Z - dd.Z) / m);
            }
            for (int i = n - 2; i >= 1; i--)
            {
                Vector3D s = second[i + 1] * c[i];
                second[i] = new Vector3D(d[i].X - s.X, d[i].Y - s.Y, d[i].Z - s.Z);
            }
        }

        public Interval Domain => new Interval(0, knots.Length == 0 ? 0 : knots[knots.Length - 1]);

        public Point3D PointAt(double t)
        {
            int n = Vertices.Length;
            if (n == 1)
                return (Point3D)Vertices[0].Clone();
            int i = 0;
            while (i < n - 2 && t > knots[i + 1])
                i++;
            double h = knots[i + 1] - knots[i];
            double a = (knots[i + 1] - t) / h, b = (t - knots[i]) / h;
            double ca = (a * a * a - a) * h * h / 6, cb = (b * b * b - b) * h * h / 6;
            Point3D p = Vertices[i] * a + Vertices[i + 1] * b;
            return new Point3D(p.X + ca * second[i].X + cb * second[i + 1].X,
                p.Y + ca * second[i].Y + cb * second[i + 1].Y,
                p.Z + ca * second[i].Z + cb * second[i + 1].Z);
        }

        public override void TransformBy(Transformation t)
        {
            base.TransformBy(t);
            Fit();
        }
    }

    [Serializable]
    public class Text : PlanarEntity
    {
        public enum alignmentType
        {
            TopLeft,
            TopCenter,
            TopRight,
            MiddleLeft,
            MiddleCenter,
            MiddleRight,
            BaselineLeft,
            BaselineCenter,
            BaselineRight,
            BottomLeft,
            BottomCenter,
            BottomRight
        }

        public Text(Plane plane, string textString, double height)
        {
            Plane = (Plane)plane.Clone();
            Vertices = new[] { (Point3D)plane.Origin.Clone() };
            TextString = textString;
            Height = height;
            Alignment = alignmentType.BaselineLeft;
        }

        public string TextString { get; set; }

        public double Height { get; set; }

        public override void TransformBy(Transformation t)
        {
            Height *= t.TransformVector(Plane.AxisY).Length;
            base.TransformBy(t);
        }

        public alignmentType Alignment { get; set; }
    }

    /// <summary>An insertion of a named block at a point, turned by Rotation (radians) about Z and scaled.</summary>
    [Serializable]
    public class BlockReference : Entity
    {
        [NonSerialized]
        Block block;

        public BlockReference(double x, double y, double z, string blockName, double rotation) : this(new Point3D(x, y, z), blockName, 1, 1, 1, rotation)
        {
        }

        public BlockReference(Point3D insertionPoint, string blockName, double scaleX, double scaleY, double scaleZ, double rotation)
        {
            Vertices = new[] { (Point3D)insertionPoint.Clone() };
            BlockName = blockName;
            Transformation = new Translation(insertionPoint.X, insertionPoint.Y, insertionPoint.Z) * new Rotation(rotation, Vector3D.AxisZ);
            Transformation *= new Transformation(new double[,] { { scaleX, 0, 0, 0 }, { 0, scaleY, 0, 0 }, { 0, 0, scaleZ, 0 }, { 0, 0, 0, 1 } });
        }

        public string BlockName { get; set; }

        public Point3D InsertionPoint => Vertices[0];

        /// <summary>Maps block coordinates into the world.</summary>
        public Transformation Transformation { get; set; }

        public override void TransformBy(Transformation t)
        {
            base.TransformBy(t);
            Transformation = t * Transformation;
        }

        /// <summary>Finds the block in the collection; until then the reference has no bounding box.</summary>
        public void Regen(BlockKeyedCollection blocks)
        {
            block = blocks.Contains(BlockName) ? blocks[BlockName] : null;
        }

        /// <summary>The block's entities placed in the world.</summary>
        public Entity[] Explode(BlockKeyedCollection blocks, bool keepColors)
        {
            Regen(blocks);
            if (block == null)
                return new Entity[0];
            return block.Entities.Select(e =>
            {
                Entity c = (Entity)e.Clone();
                c.TransformBy(Transformation);
                if (!keepColors && c.ColorMethod == colorMethodType.byParent)
                {
                    c.Color = Color;
                    c.ColorMethod = colorMethodType.byEntity;
                }
                return c;
            }).ToArray();
        }

        protected override IEnumerable<Point3D> BoxPoints()
        {
            if (block == null)
                return new Point3D[0];
            return block.Entities.SelectMany(e =>
            {
                Entity c = (Entity)e.Clone();
                c.TransformBy(Transformation);
                return new[] { c.BoxMin, c.BoxMax };
            }).Where(p => p != null);
        }

        public override object Clone()
        {
            BlockReference b = (BlockReference)base.Clone();
            b.Transformation = (Transformation)Transformation.Clone();
            return b;
        }
    }

    [Serializable]
    public struct IndexTriangle
    {
        public IndexTriangle(int v1, int v2, int v3)
        {
            V1 = v1;
            V2 = v2;
            V3 = v3;
        }

        public int V1 { get; set; }

        public int V2 { get; set; }

        public int V3 { get; set; }
    }

    /// <summary>Triangles over the vertices.</summary>
    [Serializable]
    public class Mesh : Entity
    {
        public enum natureType
        {
            Plain,
            PlainWithoutPolygonOffset,
            Smooth
        }

        public enum edgeStyleType
        {
            None,
            Sharp,
            Free
        }

        public enum normalAveragingType
        {
            None,
            Averaged
        }

        public Mesh(Point3D[] vertices, IndexTriangle[] triangles, natureType nature)
        {
            Vertices = vertices;
            Triangles = triangles;
            Nature = nature;
        }

        public IndexTriangle[] Triangles { get; set; }

        public natureType Nature { get; set; }

        public edgeStyleType EdgeStyle { get; set; }

        public normalAveragingType NormalAveragingMode { get; set; }

        /// <summary>Reverses each triangle whose normal points towards the mesh's centroid.</summary>
        public void FlipOutward()
        {
            if (Vertices.Length == 0)
                return;
            Point3D c = new Point3D(Vertices.Average(v => v.X), Vertices.Average(v => v.Y), Vertices.Average(v => v.Z));
            for (int i = 0; i < Triangles.Length; i++)
            {
                IndexTriangle t = Triangles[i];
                Point3D a = Vertices[t.V1], b = Vertices[t.V2], d = Vertices[t.V3];
                Vector3D n = Vector3D.Cross(new Vector3D(a, b), new Vector3D(a, d));
                Point3D mid = new Point3D((a.X + b.X + d.X) / 3, (a.Y + b.Y + d.Y) / 3, (a.Z + b.Z + d.Z) / 3);
                if (Vector3D.Dot(n, new Vector3D(c, mid)) < 0)
                    Triangles[i] = new IndexTriangle(t.V1, t.V3, t.V2);
            }
        }

        public Solid ConvertToSolid()
        {
            return new Solid(this);
        }

        public override object Clone()
        {
            Mesh m = (Mesh)base.Clone();
            m.Triangles = (IndexTriangle[])Triangles.Clone();
            return m;
        }
    }

    /// <summary>A closed body held as its boundary mesh.</summary>
    [Serializable]
    public class Solid : Entity
    {
        readonly Mesh mesh;

        public Solid(Mesh boundary)
        {
            mesh = (Mesh)boundary.Clone();
            Vertices = mesh.Vertices;
        }

        public Mesh ConvertToMesh(bool weld)
        {
            return (Mesh)mesh.Clone();
        }

        /// <summary>Boolean subtraction needs the full modelling kernel, which the stand-in does not have.</summary>
        public static T[] Difference<T>(Solid a, Solid b, double tolerance) where T : Solid
        {
            throw new NotSupportedException("Solid boolean operations are not available in this stand-in.");
        }
    }

    [Serializable]
    public class Surface : Entity
    {
    }
}
