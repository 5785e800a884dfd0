// Stand-in for devDept Eyeshot (devDept.Eyeshot.Translators): reads DXF files (no DWG), and writes and reads back a scene.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Serialization;

namespace devDept.Eyeshot.Translators
{
    /// <summary>
    /// Reads a DXF file's layers, blocks and entities (LINE, CIRCLE, ARC, LWPOLYLINE, POLYLINE,
    /// TEXT, MTEXT, POINT, INSERT) and its $INSUNITS units. Other entities are skipped.
    /// </summary>
    public class ReadAutodesk : WorkUnit
    {
        readonly string fileName;
        readonly List<Entity> entities = new List<Entity>();
        readonly List<Block> blocks = new List<Block>();
        readonly Dictionary<string, Color> layerColors = new Dictionary<string, Color>();
        readonly Dictionary<Entity, string> entityLayers = new Dictionary<Entity, string>();
        List<KeyValuePair<int, string>> pairs;
        int pos;

        public ReadAutodesk(string fileName)
        {
            this.fileName = fileName;
        }

        public linearUnitsType Units { get; private set; }

        public override void DoWork()
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("The file was not found.", fileName);
            string[] lines = File.ReadAllLines(fileName);
            // Eyeshot's ReadAutodesk reads DWG drawings as well as DXF. This stub rejects a file
            // whose first line starts with a DWG version tag and parses everything else as text
            // DXF.
            if (lines.Length > 0 && lines[0].StartsWith("AC10"))
                throw new NotSupportedException("DWG files can't be read.");
            pairs = new List<KeyValuePair<int, string>>();
            for (int i = 0; i + 1 < lines.Length; i += 2)
            {
                int code;
                if (!int.TryParse(lines[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out code))
                    throw new InvalidDataException("Line " + (i + 1) + " is not a DXF group code.");
                if (code == 0 && lines[i + 1].Trim() == "EOF")
                    break;
                pairs.Add(new KeyValuePair<int, string>(code, lines[i + 1].Trim()));
            }
            pos = 0;
            Units = linearUnitsType.Unitless;
            while (pos < pairs.Count)
            {
                if (Is(0, "SECTION") && pos + 1 < pairs.Count && pairs[pos + 1].Key == 2)
                {
                    string section = pairs[pos + 1].Value;
                    pos += 2;
                    switch (section)
                    {
                        case "HEADER":
                            ReadHeader();
                            break;
                        case "TABLES":
                            ReadTables();
                            break;
                        case "BLOCKS":
                            ReadBlocks();
                            break;
                        case "ENTITIES":
                            ReadEntities(entities, "ENDSEC");
                            break;
                    }
                }
                else
                {
                    pos++;
                }
            }
        }

        /// <summary>Adds the layers, blocks and entities read to the viewport.</summary>
        public void AddToScene(ViewportLayout viewport)
        {
            foreach (KeyValuePair<string, Color> l in layerColors)
                viewport.Layers[viewport.Layers.Add(l.Key)].Color = l.Value;
            foreach (Block b in blocks)
            {
                if (viewport.Blocks.Contains(b.Name))
                    viewport.Blocks.Remove(b.Name);
                viewport.Blocks.Add(b);
            }
            foreach (Entity e in entities)
            {
                string layer;
                if (entityLayers.TryGetValue(e, out layer))
                    e.LayerIndex = viewport.Layers.Add(layer);
                viewport.Entities.Add(e);
            }
            viewport.Entities.Regen();
        }

        bool Is(int code, string value)
        {
            return pairs[pos].Key == code && pairs[pos].Value == value;
        }

        void ReadHeader()
        {
            while (pos < pairs.Count && !Is(0, "ENDSEC"))
            {
                if (Is(9, "$INSUNITS") && pos + 1 < pairs.Count && pairs[pos + 1].Key == 70)
                {
                    Units = UnitsOf(int.Parse(pairs[pos + 1].Value, CultureInfo.InvariantCulture));
                    pos++;
                }
                pos++;
            }
        }

        static linearUnitsType UnitsOf(int insUnits)
        {
            switch (insUnits)
            {
                case 1: return linearUnitsType.Inches;
                case 2: return linearUnitsType.Feet;
                case 3: return linearUnitsType.Miles;
                case 4: return linearUnitsType.Millimeters;
                case 5: return linearUnitsType.Centimeters;
                case 6: return linearUnitsType.Meters;
                case 7: return linearUnitsType.Kilometers;
                default: return linearUnitsType.Unitless;
            }
        }

        void ReadTables()
        {
            while (pos < pairs.Count && !Is(0, "ENDSEC"))
            {
                if (Is(0, "LAYER"))
                {
                    Dictionary<int, string> g = Group();
                    string name;
                    if (g.TryGetValue(2, out name))
                        layerColors[name] = AciColor(Int(g, 62, 7)) ?? Color.Black;
                }
                else
                {
                    pos++;
                }
            }
        }

        void ReadBlocks()
        {
            while (pos < pairs.Count && !Is(0, "ENDSEC"))
            {
                if (Is(0, "BLOCK"))
                {
                    Dictionary<int, string> g = Group();
                    Block b = new Block(g.ContainsKey(2) ? g[2] : "");
                    List<Entity> list = new List<Entity>();
                    ReadEntities(list, "ENDBLK");
                    Point3D basePoint = Point(g, 10);
                    foreach (Entity e in list)
                    {
                        e.Translate(-basePoint.X, -basePoint.Y, -basePoint.Z);
                        b.Entities.Add(e);
                    }
                    if (!b.Name.StartsWith("*") || list.Count > 0)
                        blocks.Add(b);
                }
                else
                {
                    pos++;
                }
            }
        }

        /// <summary>Reads entities up to the 0/end marker, which is passed over.</summary>
        void ReadEntities(List<Entity> into, string end)
        {
            while (pos < pairs.Count && !Is(0, end))
            {
                if (pairs[pos].Key != 0)
                {
                    pos++;
                    continue;
                }
                string type = pairs[pos].Value;
                Dictionary<int, string> g;
                Entity e = null;
                switch (type)
                {
                    case "LINE":
                        g = Group();
                        e = new Line(Point(g, 10), Point(g, 11));
                        break;
                    case "CIRCLE":
                        g = Group();
                        e = new Circle(Point(g, 10), Dbl(g, 40, 0));
                        break;
                    case "ARC":
                        g = Group();
                        e = NewArc(Point(g, 10), Dbl(g, 40, 0), Dbl(g, 50, 0) * Math.PI / 180, Dbl(g, 51, 360) * Math.PI / 180);
                        break;
                    case "POINT":
                        g = Group();
                        e = new Entities.Point(Point(g, 10));
                        break;
                    case "TEXT":
                    case "MTEXT":
                        g = Group();
                        e = NewText(g, type == "MTEXT");
                        break;
                    case "INSERT":
                        g = Group();
                        e = new BlockReference(Point(g, 10), g.ContainsKey(2) ? g[2] : "", Dbl(g, 41, 1), Dbl(g, 42, 1), Dbl(g, 43, 1), Dbl(g, 50, 0) * Math.PI / 180);
                        break;
                    case "LWPOLYLINE":
                        e = ReadLwPolyline(out g);
                        break;
                    case "POLYLINE":
                        e = ReadPolyline(out g);
                        break;
                    // Eyeshot's reader also imports kinds such as SPLINE, ELLIPSE, HATCH and
                    // dimensions. This stub reads past any other record and drops it.
                    default:
                        g = Group();
                        break;
                }
                if (e == null)
                    continue;
                if (type != "LINE" && type != "POINT" && type != "MTEXT")
                    ToWorld(e, new Vector3D(Dbl(g, 210, 0), Dbl(g, 220, 0), Dbl(g, 230, 1)));
                int color = Int(g, 62, 256);
                Color? c = AciColor(color);
                if (color == 0)
                    e.ColorMethod = colorMethodType.byParent;
                else if (c.HasValue)
                {
                    e.Color = c.Value;
                    e.ColorMethod = colorMethodType.byEntity;
                }
                else
                    e.ColorMethod = colorMethodType.byLayer;
                if (g.ContainsKey(8))
                    entityLayers[e] = g[8];
                into.Add(e);
            }
            pos++;
        }

        /// <summary>Moves an entity given in its object coordinate system (by the arbitrary axis rule) into the world.</summary>
        static void ToWorld(Entity e, Vector3D normal)
        {
            normal.Normalize();
            if (normal.X == 0 && normal.Y == 0 && normal.Z > 0)
                return;
            Vector3D ax = Math.Abs(normal.X) < 1.0 / 64 && Math.Abs(normal.Y) < 1.0 / 64 ? Vector3D.Cross(Vector3D.AxisY, normal) : Vector3D.Cross(Vector3D.AxisZ, normal);
            ax.Normalize();
            Vector3D ay = Vector3D.Cross(normal, ax);
            e.TransformBy(new Transformation(new double[,] { { ax.X, ay.X, normal.X, 0 }, { ax.Y, ay.Y, normal.Y, 0 }, { ax.Z, ay.Z, normal.Z, 0 }, { 0, 0, 0, 1 } }));
        }

        /// <summary>The group codes of one record (the first value per code), from its 0 code up to the next.</summary>
        Dictionary<int, string> Group()
        {
            Dictionary<int, string> g = new Dictionary<int, string>();
            pos++;
            while (pos < pairs.Count && pairs[pos].Key != 0)
            {
                if (!g.ContainsKey(pairs[pos].Key))
                    g[pairs[pos].Key] = pairs[pos].Value;
                pos++;
            }
            return g;
        }

        Entity ReadLwPolyline(out Dictionary<int, string> g)
        {
            g = new Dictionary<int, string>();
            List<Point3D> pts = new List<Point3D>();
            List<double> bulges = new List<double>();
            pos++;
            while (pos < pairs.Count && pairs[pos].Key != 0)
            {
                int code = pairs[pos].Key;
                double v = code >= 10 && code <= 59 ? ParseDbl(pairs[pos].Value) : 0;
                if (code == 10)
                {
                    pts.Add(new Point3D(v, 0));
                    bulges.Add(0);
                }
                else if (code == 20 && pts.Count > 0)
                    pts[pts.Count - 1].Y = v;
                else if (code == 42 && bulges.Count > 0)
                    bulges[bulges.Count - 1] = v;
                else if (!g.ContainsKey(code))
                    g[code] = pairs[pos].Value;
                pos++;
            }
            double elevation = Dbl(g, 38, 0);
            foreach (Point3D p in pts)
                p.Z = elevation;
            return NewPolyline(pts, bulges, (Int(g, 70, 0) & 1) == 1);
        }

        Entity ReadPolyline(out Dictionary<int, string> g)
        {
            g = Group();
            List<Point3D> pts = new List<Point3D>();
            List<double> bulges = new List<double>();
            while (pos < pairs.Count && Is(0, "VERTEX"))
            {
                Dictionary<int, string> v = Group();
                pts.Add(Point(v, 10));
                bulges.Add(Dbl(v, 42, 0));
            }
            if (pos < pairs.Count && Is(0, "SEQEND"))
                Group();
            return NewPolyline(pts, bulges, (Int(g, 70, 0) & 1) == 1);
        }

        /// <summary>A path of straight segments, or, where a segment has a bulge, a composite of lines and arcs.</summary>
        static Entity NewPolyline(List<Point3D> pts, List<double> bulges, bool closed)
        {
            if (pts.Count == 0)
                return null;
            if (closed)
                pts.Add((Point3D)pts[0].Clone());
            if (bulges.All(b => b == 0))
                return new LinearPath(pts);
            List<Entity> segments = new List<Entity>();
            for (int i = 0; i + 1 < pts.Count; i++)
            {
                double b = bulges[i];
                Point3D p1 = pts[i], p2 = pts[i + 1];
                if (b == 0)
                {
                    segments.Add(new Line(p1, p2));
                    continue;
                }
                // A bulge is tan(a/4) of the included angle a, positive counterclockwise.
                double dx = p2.X - p1.X, dy = p2.Y - p1.Y, chord = Math.Sqrt(dx * dx + dy * dy);
                double offset = chord * (1 - b * b) / (4 * b);
                Point3D center = new Point3D((p1.X + p2.X) / 2 - dy / chord * offset, (p1.Y + p2.Y) / 2 + dx / chord * offset, p1.Z);
                double radius = chord * (1 + b * b) / (4 * Math.Abs(b));
                double a1 = Math.Atan2(p1.Y - center.Y, p1.X - center.X), a2 = Math.Atan2(p2.Y - center.Y, p2.X - center.X);
                segments.Add(b > 0 ? NewArc(center, radius, a1, a2) : NewArc(center, radius, a2, a1));
            }
            return new CompositeCurve(segments);
        }

        /// <summary>A counterclockwise arc in the XY plane from start to end (radians).</summary>
        static Arc NewArc(Point3D center, double radius, double start, double end)
        {
            while (end <= start)
                end += 2 * Math.PI;
            return new Arc(Plane.XY, center, radius, start, end);
        }

        static Text NewText(Dictionary<int, string> g, bool mtext)
        {
            string s = (g.ContainsKey(3) && mtext ? g[3] : "") + (g.ContainsKey(1) ? g[1] : "");
            double angle = Dbl(g, 50, 0) * Math.PI / 180;
            Plane plane = new Plane(Point(g, 10), new Vector3D(Math.Cos(angle), Math.Sin(angle), 0), new Vector3D(-Math.Sin(angle), Math.Cos(angle), 0));
            return new Text(plane, s, Dbl(g, 40, 1));
        }

        static Point3D Point(Dictionary<int, string> g, int xCode)
        {
            return new Point3D(Dbl(g, xCode, 0), Dbl(g, xCode + 10, 0), Dbl(g, xCode + 20, 0));
        }

        static double Dbl(Dictionary<int, string> g, int code, double otherwise)
        {
            string s;
            return g != null && g.TryGetValue(code, out s) ? ParseDbl(s) : otherwise;
        }

        static int Int(Dictionary<int, string> g, int code, int otherwise)
        {
            string s;
            return g != null && g.TryGetValue(code, out s) ? int.Parse(s, CultureInfo.InvariantCulture) : otherwise;
        }

        static double ParseDbl(string s)
        {
            return double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>The basic AutoCAD colour indexes; null for by-layer, by-block and the rest.</summary>
        static Color? AciColor(int index)
        {
            switch (Math.Abs(index))
            {
                case 1: return Color.Red;
                case 2: return Color.Yellow;
                case 3: return Color.Lime;
                case 4: return Color.Cyan;
                case 5: return Color.Blue;
                case 6: return Color.Magenta;
                case 7: return Color.Black;
                case 8: return Color.FromArgb(128, 128, 128);
                case 9: return Color.FromArgb(192, 192, 192);
                // Eyeshot maps the whole 1 to 255 AutoCAD colour index. Here any index past 9
                // gives null, so an entity with such a colour is drawn by layer, and a layer with
                // one becomes black.
                default: return null;
            }
        }
    }

    public class WriteFileParams
    {
        public WriteFileParams(ViewportLayout viewport, contentType content, serializationType serialization)
        {
            Viewport = viewport;
            Content = content;
            Serialization = serialization;
        }

        public ViewportLayout Viewport { get; }

        public contentType Content { get; }

        public serializationType Serialization { get; }

        public bool SelectedOnly { get; set; }

        public object Tag { get; set; }
    }

    /// <summary>The scene a WriteFile stores: entities and blocks.</summary>
    [Serializable]
    class Scene
    {
        public Entity[] Entities;
        public Block[] Blocks;
    }

    /// <summary>Writes the viewport's entities and blocks to the stream (deflated when Compressed).</summary>
    public class WriteFile : WorkUnit
    {
        readonly WriteFileParams parameters;
        readonly Stream stream;

        /// <summary>
        /// The serializer argument and the content type in the parameters are ignored. Eyeshot's
        /// WriteFile writes its own file format through that serializer, while this stub writes one
        /// flag byte and a BinaryFormatter graph that only this stub's ReadFile reads back.
        /// </summary>
        public WriteFile(WriteFileParams parameters, Stream stream, FileSerializer serializer)
        {
            this.parameters = parameters;
            this.stream = stream;
        }

        public override void DoWork()
        {
            ViewportLayout vp = parameters.Viewport;
            Scene scene = new Scene
            {
                Entities = vp.Entities.Where(e => !parameters.SelectedOnly || e.Selected).ToArray(),
                Blocks = vp.Blocks.ToArray()
            };
            bool compressed = parameters.Serialization == serializationType.Compressed;
            stream.WriteByte(compressed ? (byte)1 : (byte)0);
            if (compressed)
            {
                using (DeflateStream d = new DeflateStream(stream, CompressionMode.Compress, true))
                    new BinaryFormatter().Serialize(d, scene);
            }
            else
            {
                new BinaryFormatter().Serialize(stream, scene);
            }
        }
    }

    /// <summary>Reads back what WriteFile wrote.</summary>
    public class ReadFile : WorkUnit
    {
        readonly Stream stream;
        Scene scene;

        /// <summary>
        /// The leaveOpen and content arguments are ignored. The stream is never closed here,
        /// whereas Eyeshot's ReadFile closes it when leaveOpen is false, and the whole stored scene
        /// is read whatever content is asked for.
        /// </summary>
        public ReadFile(Stream stream, bool leaveOpen, contentType content)
        {
            this.stream = stream;
        }

        public override void DoWork()
        {
            bool compressed = stream.ReadByte() == 1;
            if (compressed)
            {
                using (DeflateStream d = new DeflateStream(stream, CompressionMode.Decompress, true))
                    scene = (Scene)new BinaryFormatter().Deserialize(d);
            }
            else
            {
                scene = (Scene)new BinaryFormatter().Deserialize(stream);
            }
        }

        public void AddToScene(ViewportLayout viewport, RegenOptions options, bool selectAdded, string layerName)
        {
            foreach (Block b in scene.Blocks)
                if (!viewport.Blocks.Contains(b.Name))
                    viewport.Blocks.Add(b);
            foreach (Entity e in scene.Entities)
            {
                if (layerName != null)
                    e.LayerIndex = viewport.Layers.Add(layerName);
                e.Selected = selectAdded;
                viewport.Entities.Add(e);
            }
            viewport.Entities.Regen();
        }
    }

    /// <summary>
    /// Writes the scene as an HTML page holding its geometry as JSON: per entity (block references
    /// exploded) its kind, colour, vertices and, for meshes, triangles.
    /// </summary>
    public class WriteWebGL : WorkUnit
    {
        readonly ViewportLayout viewport;
        readonly Stream stream;

        public WriteWebGL(ViewportLayout viewport, Stream stream, bool selectedOnly)
        {
            this.viewport = viewport;
            this.stream = stream;
            SelectedOnly = selectedOnly;
        }

        public bool SelectedOnly { get; }

        public override void DoWork()
        {
            List<Entity> flat = new List<Entity>();
            foreach (Entity e in viewport.Entities.Where(e => e.Visible && (!SelectedOnly || e.Selected)))
            {
                if (e is BlockReference br)
                    flat.AddRange(br.Explode(viewport.Blocks, false));
                else
                    flat.Add(e);
            }
            StringBuilder sb = new StringBuilder();
            // Eyeshot's WebGL export produces a page that renders the model in the browser. This
            // stub's page holds only the JSON data block and no script to draw it.
            sb.Append("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"></head><body>\n<script type=\"application/json\" id=\"scene\">\n[");
            for (int i = 0; i < flat.Count; i++)
            {
                Entity e = flat[i];
                Color c = e.ColorMethod == colorMethodType.byLayer && e.LayerIndex < viewport.Layers.Count ? viewport.Layers[e.LayerIndex].Color : e.Color;
                IEnumerable<Point3D> pts = e is ICurve curve && !(e is LinearPath) ? Enumerable.Range(0, 65).Select(k => curve.PointAt(curve.Domain.ParameterAt(k / 64.0))) : e.Vertices;
                sb.Append(i == 0 ? "\n" : ",\n");
                sb.Append("{\"type\":\"").Append(e.GetType().Name).Append("\",\"color\":\"#").Append((c.ToArgb() & 0xFFFFFF).ToString("X6")).Append("\",\"vertices\":[");
                sb.Append(string.Join(",", pts.Select(p => string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", p.X, p.Y, p.Z))));
                sb.Append("]");
                if (e is Mesh m)
                    sb.Append(",\"triangles\":[").Append(string.Join(",", m.Triangles.Select(t => t.V1 + "," + t.V2 + "," + t.V3))).Append("]");
                sb.Append("}");
            }
            sb.Append("\n]\n</script>\n</body></html>\n");
            byte[] bytes = Encoding.UTF8.GetBytes(sb.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
