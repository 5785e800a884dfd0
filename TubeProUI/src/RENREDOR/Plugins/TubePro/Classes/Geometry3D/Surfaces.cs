using System;
using System.Collections.Generic;
using System.Drawing;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace RENREDOR.Plugins.TubePro.Classes.Geometry3D
{
    /// <summary>
    /// Builds the surfaces and meshes of the 3D component models. Round parts run along +Y from
    /// y = 0 (the tube axis of the exchanger frame); plates lie in the XZ plane, centred on the Y
    /// axis, and are extruded along +Y by their thickness. Legend symbols are drawn in the XY plane.
    /// </summary>
    public class Surfaces
    {
        const int Slices = 16;

        /// <summary>Closed cylinder of the given radius from y = 0 to y = length.</summary>
        public Mesh cylinderMesh(double radius, double length, int slices)
        {
            return coneMesh(radius, radius, length, 0, 0, slices);
        }

        public Mesh CylinderMesh(double radius, double length)
        {
            return cylinderMesh(radius, length, Slices);
        }

        /// <summary>Tube body for the shared tube blocks, with as few sides as the tube meshes.</summary>
        public Mesh cylinder(double radius, double length)
        {
            return cylinderMesh(radius, length, 8);
        }

        /// <summary>
        /// Closed cone frustum from radius r1 at y = 0 to radius r2 at y = length; the far end's
        /// centre is shifted by (dx, dz), which gives an eccentric reducer.
        /// </summary>
        public Mesh coneMesh(double r1, double r2, double length, double dx, double dz)
        {
            return coneMesh(r1, r2, length, dx, dz, Slices);
        }

        Mesh coneMesh(double r1, double r2, double length, double dx, double dz, int slices)
        {
            slices = Math.Max(3, slices);
            List<Point3D> v = new List<Point3D>();
            List<IndexTriangle> t = new List<IndexTriangle>();
            for (int i = 0; i < slices; i++)
            {
                double a = 2 * Math.PI * i / slices;
                v.Add(new Point3D(r1 * Math.Cos(a), 0, r1 * Math.Sin(a)));
                v.Add(new Point3D(dx + r2 * Math.Cos(a), length, dz + r2 * Math.Sin(a)));
            }
            int c0 = v.Count;
            v.Add(new Point3D(0, 0, 0));
            v.Add(new Point3D(dx, length, dz));
            for (int i = 0; i < slices; i++)
            {
                int j = (i + 1) % slices;
                t.Add(new IndexTriangle(2 * i, 2 * i + 1, 2 * j + 1));
                t.Add(new IndexTriangle(2 * i, 2 * j + 1, 2 * j));
                t.Add(new IndexTriangle(c0, 2 * j, 2 * i));
                t.Add(new IndexTriangle(c0 + 1, 2 * i + 1, 2 * j + 1));
            }
            return new Mesh(v.ToArray(), t.ToArray(), Mesh.natureType.Smooth);
        }

        /// <summary>
        /// Tube bend of the given tube radius: it starts at the origin heading +Y and turns towards
        /// +Z about the bend centre (0, 0, bendRadius) through angle radians, so it ends at
        /// (0, R·sin(angle), R - R·cos(angle)).
        /// </summary>
        public Mesh bendPipeMesh(double radius, double bendRadius, double angle)
        {
            int steps = Math.Max(4, (int)Math.Ceiling(Math.Abs(angle) / (Math.PI / 16)));
            int around = 8;
            List<Point3D> v = new List<Point3D>();
            List<IndexTriangle> t = new List<IndexTriangle>();
            for (int s = 0; s <= steps; s++)
            {
                double th = angle * s / steps;
                double py = bendRadius * Math.Sin(th), pz = bendRadius - bendRadius * Math.Cos(th);
                // normal of the path in the YZ plane, towards the bend centre
                double ny = -Math.Sin(th), nz = Math.Cos(th);
                for (int k = 0; k < around; k++)
                {
                    double f = 2 * Math.PI * k / around;
                    v.Add(new Point3D(radius * Math.Cos(f), py + radius * Math.Sin(f) * ny, pz + radius * Math.Sin(f) * nz));
                }
            }
            for (int s = 0; s < steps; s++)
            {
                for (int k = 0; k < around; k++)
                {
                    int k1 = (k + 1) % around;
                    int a = s * around, b = (s + 1) * around;
                    t.Add(new IndexTriangle(a + k, b + k, b + k1));
                    t.Add(new IndexTriangle(a + k, b + k1, a + k1));
                }
            }
            return new Mesh(v.ToArray(), t.ToArray(), Mesh.natureType.Smooth);
        }

        /// <summary>
        /// Pipe wall between innerRadius and outerRadius from y = 0 to y = length: the outer face,
        /// the inner face when innerRadius > 0 (0 gives a disc), and the two end rings when
        /// closeEnds is set.
        /// </summary>
        public Surface[] pipe(double innerRadius, double outerRadius, double length, int layerIndex, bool closeEnds = true)
        {
            List<Surface> ret = new List<Surface>();
            ret.Add(ring(outerRadius, outerRadius, 0, length, layerIndex));
            if (innerRadius > 0)
            {
                ret.Add(ring(innerRadius, innerRadius, 0, length, layerIndex));
            }
            if (closeEnds)
            {
                ret.Add(ring(innerRadius, outerRadius, 0, 0, layerIndex));
                ret.Add(ring(innerRadius, outerRadius, length, length, layerIndex));
            }
            return ret.ToArray();
        }

        // A ruled face between the circle of radius r1 at y1 and the circle of radius r2 at y2,
        // held as its grid of points (first circle, then second).
        Surface ring(double r1, double r2, double y1, double y2, int layerIndex)
        {
            Point3D[] pts = new Point3D[2 * (Slices + 1)];
            for (int i = 0; i <= Slices; i++)
            {
                double a = 2 * Math.PI * i / Slices;
                pts[i] = new Point3D(r1 * Math.Cos(a), y1, r1 * Math.Sin(a));
                pts[Slices + 1 + i] = new Point3D(r2 * Math.Cos(a), y2, r2 * Math.Sin(a));
            }
            Surface s = new Surface();
            s.Vertices = pts;
            s.LayerIndex = layerIndex;
            return s;
        }

        /// <summary>
        /// Trapezoid plate: topWidth at z = +height/2, bottomWidth at z = -height/2, extruded along
        /// +Y by thickness.
        /// </summary>
        public Mesh rectPlate(double topWidth, double bottomWidth, double height, double thickness, int layerIndex)
        {
            List<Point2D> p = new List<Point2D>
            {
                new Point2D(-bottomWidth / 2, -height / 2),
                new Point2D(bottomWidth / 2, -height / 2),
                new Point2D(topWidth / 2, height / 2),
                new Point2D(-topWidth / 2, height / 2)
            };
            return extrude(p, thickness, layerIndex);
        }

        /// <summary>
        /// Open box of wall thickness thickness: width along X, height along Z, depth along +Y; the
        /// four walls, outer size width x height.
        /// </summary>
        public Mesh[] rectBox(double width, double height, double depth, double thickness, int layerIndex)
        {
            Mesh top = rectPlate(width, width, thickness, depth, layerIndex);
            top.Translate(0, 0, (height - thickness) / 2);
            Mesh bottom = rectPlate(width, width, thickness, depth, layerIndex);
            bottom.Translate(0, 0, -(height - thickness) / 2);
            Mesh left = rectPlate(thickness, thickness, height - 2 * thickness, depth, layerIndex);
            left.Translate(-(width - thickness) / 2, 0, 0);
            Mesh right = rectPlate(thickness, thickness, height - 2 * thickness, depth, layerIndex);
            right.Translate((width - thickness) / 2, 0, 0);
            return new Mesh[] { top, bottom, left, right };
        }

        /// <summary>
        /// Segmental baffle: the part of the disc of the given radius that lies within cutHeight of
        /// its top edge (z ≥ radius - cutHeight), turned by angle about Y (π puts it at the bottom).
        /// A cutHeight equal to the radius gives the top half.
        /// </summary>
        public Mesh outerSegmentalPlate(double radius, double cutHeight, double thickness, double angle, int layerIndex)
        {
            return segment(radius, radius - cutHeight, thickness, angle, layerIndex);
        }

        /// <summary>
        /// One outer plate of a double segmental baffle: the part of the disc beyond the chord at
        /// distance chordDistance from the centre (z ≥ chordDistance), turned by angle about Y.
        /// </summary>
        public Mesh outerDoubleSegmentalPlate(double radius, double chordDistance, double thickness, double angle, int layerIndex)
        {
            return segment(radius, chordDistance, thickness, angle, layerIndex);
        }

        /// <summary>
        /// Inner plate of a double segmental baffle: the band of the disc of width bandWidth
        /// centred on the X axis (|z| ≤ bandWidth / 2), turned by angle about Y.
        /// </summary>
        public Mesh innerSegmentalPlate(double radius, double bandWidth, double thickness, double angle, int layerIndex)
        {
            double h = Math.Min(Math.Abs(bandWidth) / 2, radius);
            double a = Math.Asin(h / radius);
            List<Point2D> p = new List<Point2D>();
            arc(p, radius, -a, a);
            arc(p, radius, Math.PI - a, Math.PI + a);
            return turned(extrude(p, thickness, layerIndex), angle);
        }

        Mesh segment(double radius, double chord, double thickness, double angle, int layerIndex)
        {
            chord = Math.Max(-radius, Math.Min(radius, chord));
            double a = Math.Asin(chord / radius);
            List<Point2D> p = new List<Point2D>();
            arc(p, radius, a, Math.PI - a);
            return turned(extrude(p, thickness, layerIndex), angle);
        }

        static Mesh turned(Mesh m, double angle)
        {
            if (angle != 0)
            {
                m.Rotate(angle, Vector3D.AxisY);
            }
            return m;
        }

        // Points of the circle of the given radius from angle a0 to a1 (angles from +X towards +Z).
        static void arc(List<Point2D> p, double radius, double a0, double a1)
        {
            int n = Math.Max(2, (int)Math.Ceiling((a1 - a0) / (Math.PI / 16)));
            for (int i = 0; i <= n; i++)
            {
                double a = a0 + (a1 - a0) * i / n;
                p.Add(new Point2D(radius * Math.Cos(a), radius * Math.Sin(a)));
            }
        }

        // Extrudes a convex outline in the XZ plane (X, Z given as the point's X, Y) along +Y.
        static Mesh extrude(List<Point2D> outline, double thickness, int layerIndex)
        {
            int n = outline.Count;
            Point3D[] v = new Point3D[2 * n];
            for (int i = 0; i < n; i++)
            {
                v[i] = new Point3D(outline[i].X, 0, outline[i].Y);
                v[n + i] = new Point3D(outline[i].X, thickness, outline[i].Y);
            }
            List<IndexTriangle> t = new List<IndexTriangle>();
            for (int i = 1; i < n - 1; i++)
            {
                t.Add(new IndexTriangle(0, i + 1, i));
                t.Add(new IndexTriangle(n, n + i, n + i + 1));
            }
            for (int i = 0; i < n; i++)
            {
                int j = (i + 1) % n;
                t.Add(new IndexTriangle(i, j, n + j));
                t.Add(new IndexTriangle(i, n + j, n + i));
            }
            Mesh m = new Mesh(v, t.ToArray(), Mesh.natureType.Plain);
            m.LayerIndex = layerIndex;
            return m;
        }

        /// <summary>
        /// Defect marker: a cylinder of the given radius from y = 0 to y = length in the item's
        /// colour. The entity's data is the legend item until the caller sets it.
        /// </summary>
        public EntityList SimpleTube(double radius, double length, int layerIndex, Color color, GUI.Legend.BaseItem item)
        {
            Mesh m = cylinderMesh(radius, length, 8);
            m.LayerIndex = layerIndex;
            m.ColorMethod = colorMethodType.byEntity;
            m.Color = color;
            m.EntityData = item;
            EntityList ret = new EntityList();
            ret.Add(m);
            return ret;
        }

        /// <summary>
        /// A legend symbol of the given radius, centred on the origin in the XY plane, in the
        /// symbol's colour: a filled shape gives its fill and its outline, an NF shape its outline
        /// only, a cross its two strokes; shapes without a drawing here give a circle.
        /// </summary>
        public List<Entity> GetSymbol(GUI.Elements.Symbol symbol, double radius)
        {
            List<Entity> ret = new List<Entity>();
            string name = symbol.Shape.ToString();
            bool noFill = name.EndsWith("NF");
            if (noFill)
            {
                name = name.Substring(0, name.Length - 2);
            }
            List<Point3D> p;
            switch (name)
            {
                case "Cross":
                    double d = radius / Math.Sqrt(2);
                    ret.Add(new Line(new Point3D(-d, -d, 0), new Point3D(d, d, 0)));
                    ret.Add(new Line(new Point3D(-d, d, 0), new Point3D(d, -d, 0)));
                    p = null;
                    break;
                case "Square":
                case "Rectangle":
                    p = polygon(4, radius, Math.PI / 4);
                    break;
                case "Triangle":
                case "EquilateralTriangle":
                    p = polygon(3, radius, Math.PI / 2);
                    break;
                case "Pentagon":
                    p = polygon(5, radius, Math.PI / 2);
                    break;
                case "Hexagon":
                    p = polygon(6, radius, 0);
                    break;
                case "Octagon":
                    p = polygon(8, radius, Math.PI / 8);
                    break;
                case "Star":
                    p = new List<Point3D>();
                    for (int i = 0; i < 10; i++)
                    {
                        double r = i % 2 == 0 ? radius : radius * 0.4;
                        double a = Math.PI / 2 + i * Math.PI / 5;
                        p.Add(new Point3D(r * Math.Cos(a), r * Math.Sin(a), 0));
                    }
                    break;
                default:
                    p = polygon(24, radius, 0);
                    break;
            }
            if (p != null)
            {
                if (!noFill)
                {
                    // fan from the centre, so the star fills as well
                    List<Point3D> v = new List<Point3D> { new Point3D(0, 0, 0) };
                    v.AddRange(p);
                    IndexTriangle[] t = new IndexTriangle[p.Count];
                    for (int i = 0; i < p.Count; i++)
                    {
                        t[i] = new IndexTriangle(0, 1 + i, 1 + (i + 1) % p.Count);
                    }
                    ret.Add(new Mesh(v.ToArray(), t, Mesh.natureType.Plain));
                }
                List<Point3D> outline = new List<Point3D>(p);
                outline.Add(p[0]);
                ret.Add(new LinearPath(outline));
            }
            foreach (Entity e in ret)
            {
                e.ColorMethod = colorMethodType.byEntity;
                e.Color = symbol.Color;
            }
            return ret;
        }

        static List<Point3D> polygon(int sides, double radius, double start)
        {
            List<Point3D> p = new List<Point3D>();
            for (int i = 0; i < sides; i++)
            {
                double a = start + 2 * Math.PI * i / sides;
                p.Add(new Point3D(radius * Math.Cos(a), radius * Math.Sin(a), 0));
            }
            return p;
        }
    }
}
