// Stand-in for devDept Eyeshot (devDept.Eyeshot): the 3D viewport is a plain control that keeps its entities and draws nothing.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;
using devDept.Graphics;

namespace devDept.Eyeshot
{
    public enum actionType
    {
        None,
        SelectByPick,
        SelectByBox,
        Zoom,
        Pan,
        Rotate
    }

    /// <summary>
    /// The viewport: it keeps entities, blocks, layers, labels and a camera, and maps between world
    /// and screen through the camera (screen Y upwards from the bottom edge). It renders nothing.
    /// </summary>
    public class ViewportLayout : Control
    {
        protected RenderContextBase renderContext = new RenderContextBase();

        public ViewportLayout()
        {
            Entities = new EntityList(this);
            Layers = new LayerKeyedCollection();
            Layers.Add("0");
            Viewports = new List<Viewport> { new Viewport() };
        }

        public EntityList Entities { get; }

        public LayerKeyedCollection Layers { get; }

        public LabelList Labels { get; } = new LabelList();

        public BlockKeyedCollection Blocks { get; } = new BlockKeyedCollection();

        public TextStyleKeyedCollection TextStyles { get; } = new TextStyleKeyedCollection();

        public List<Viewport> Viewports { get; }

        public Camera Camera
        {
            get { return Viewports[0].Camera; }
            set { Viewports[0].Camera = value; }
        }

        public ClippingPlane ClippingPlane1 { get; set; }

        public ClippingPlane ClippingPlane2 { get; set; }

        public ClippingPlane ClippingPlane3 { get; set; }

        public ClippingPlane ClippingPlane4 { get; set; }

        public ClippingPlane ClippingPlane5 { get; set; }

        public ClippingPlane ClippingPlane6 { get; set; }

        public linearUnitsType Units { get; set; }

        public ToolBar ToolBar { get; } = new ToolBar();

        public Zoom Zoom { get; } = new Zoom();

        public actionType ActionMode { get; set; }

        public int PickBoxSize { get; set; } = 8;

        /// <summary>No key is checked and nothing is unlocked.</summary>
        public void Unlock(string serialNumber)
        {
        }

        /// <summary>The screen point (Y from the bottom edge) of a world point; Z is the depth.</summary>
        public Point3D WorldToScreen(Point3D p)
        {
            Point3D v = Camera.ToView(p);
            return new Point3D(Width / 2.0 + v.X * Camera.ZoomFactor, Height / 2.0 + v.Y * Camera.ZoomFactor, v.Z);
        }

        public Point3D WorldToScreen(double x, double y, double z)
        {
            return WorldToScreen(new Point3D(x, y, z));
        }

        /// <summary>The world point under a mouse position on the camera's target plane.</summary>
        public Point3D ScreenToWorld(System.Drawing.Point mouse)
        {
            return Camera.FromView(ViewPoint(mouse, 0));
        }

        /// <summary>Where the view ray under a mouse position meets the plane; false if it runs parallel.</summary>
        public bool ScreenToPlane(System.Drawing.Point mouse, Plane plane, out Point3D point)
        {
            Point3D origin = Camera.FromView(ViewPoint(mouse, 0));
            Vector3D dir = new Vector3D(origin, Camera.FromView(ViewPoint(mouse, -1)));
            Vector3D n = plane.AxisZ;
            double den = Vector3D.Dot(n, dir);
            if (Math.Abs(den) < 1e-12)
            {
                point = null;
                return false;
            }
            double t = Vector3D.Dot(n, new Vector3D(origin, plane.Origin)) / den;
            point = origin + dir * t;
            return true;
        }

        Point3D ViewPoint(System.Drawing.Point mouse, double depth)
        {
            return new Point3D((mouse.X - Width / 2.0) / Camera.ZoomFactor, (Height - mouse.Y - Height / 2.0) / Camera.ZoomFactor, depth);
        }

        /// <summary>The index of the topmost visible entity whose box is within the pick box of the mouse, or -1.</summary>
        public int GetEntityUnderMouseCursor(System.Drawing.Point mouse, bool firstOnly)
        {
            Entities.Regen();
            double half = PickBoxSize / 2.0;
            for (int i = Entities.Count - 1; i >= 0; i--)
            {
                Entity e = Entities[i];
                Point3D min = e.BoxMin, max = e.BoxMax;
                if (!e.Visible || min == null)
                    continue;
                Point3D a = WorldToScreen(min), b = WorldToScreen(max);
                double y = Height - mouse.Y;
                if (mouse.X >= Math.Min(a.X, b.X) - half && mouse.X <= Math.Max(a.X, b.X) + half && y >= Math.Min(a.Y, b.Y) - half && y <= Math.Max(a.Y, b.Y) + half)
                    return i;
            }
            return -1;
        }

        /// <summary>Removes all entities, blocks, labels and text styles, and leaves only the default layer "0".</summary>
        public void Clear()
        {
            Entities.Clear();
            Blocks.Clear();
            Labels.Clear();
            TextStyles.Clear();
            Layers.Clear();
            Layers.Add("0");
        }

        /// <summary>Measures the text; the stand-in draws nothing.</summary>
        public Size DrawText(int x, int y, string text, Font font, Color color, ContentAlignment alignment)
        {
            return TextRenderer.MeasureText(text, font);
        }

        public void DrawImage(int x, int y, Bitmap image)
        {
        }

        /// <summary>Draws the frame: the stand-in has no scene to draw, so only the overlay hook runs.</summary>
        public void PaintBackBuffer()
        {
            DrawOverlay(new Environment.DrawSceneParams());
        }

        protected virtual void DrawOverlay(Environment.DrawSceneParams data)
        {
        }

        public void SwapBuffers()
        {
        }

        public void DoWork(WorkUnit work)
        {
            work.DoWork();
        }

        /// <summary>Writes the viewport's picture (a plain fill of its back colour) at the given size multipliers.</summary>
        public void WriteToFileRaster(int widthMultiplier, int heightMultiplier, string fileName, ImageFormat format, bool transparentBackground, bool antialiasing)
        {
            using (Bitmap b = new Bitmap(Math.Max(1, Width * widthMultiplier), Math.Max(1, Height * heightMultiplier)))
            {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(b))
                    g.Clear(transparentBackground ? Color.Transparent : BackColor);
                // Mono reads a BMP back without its resolution, which GDI+ then refuses to copy;
                // a PNG keeps it, and the callers open the file by its content.
                b.Save(fileName, format.Equals(ImageFormat.Bmp) ? ImageFormat.Png : format);
            }
        }
    }

    /// <summary>One view of the viewport with its camera and icons.</summary>
    public class Viewport
    {
        public Camera Camera { get; set; } = new Camera();

        public Icon OriginSymbol { get; } = new Icon();

        public Icon CoordinateSystemIcon { get; } = new Icon();

        public class Icon
        {
            public bool Visible { get; set; } = true;
        }
    }

    public class ToolBar
    {
        public Rectangle Bounds { get; set; }

        public bool Contains(System.Drawing.Point p)
        {
            return Bounds.Contains(p);
        }
    }

    public class Zoom
    {
        public int Speed { get; set; } = 1;
    }

    /// <summary>
    /// The camera: it looks at Target, turned by Rotation (a unit quaternion), and ZoomFactor is pixels
    /// per world unit. With no rotation it looks down the Z axis.
    /// </summary>
    public class Camera : ICloneable, IDisposable
    {
        public bool Anaglyph3D { get; set; }

        public double FocalLength { get; set; } = 50;

        public Size2D Frame { get; set; } = new Size2D(0, 0);

        public Point3D Location { get; set; } = new Point3D(0, 0, 100);

        public double[] ModelViewMatrix { get; set; } = new double[16];

        public double[] ProjectionMatrix { get; set; } = new double[16];

        public projectionType ProjectionMode { get; set; } = projectionType.Orthographic;

        public Quaternion Rotation { get; set; } = new Quaternion(0, 0, 0, 1);

        public Point3D Target { get; set; } = new Point3D();

        public double ZoomFactor { get; set; } = 1;

        public double Distance { get; set; } = 100;

        internal Point3D ToView(Point3D p)
        {
            return Rotate(new Vector3D(Target, p), false);
        }

        internal Point3D FromView(Point3D v)
        {
            Point3D p = Rotate(new Vector3D(v.X, v.Y, v.Z), true);
            return p + new Vector3D(Target.X, Target.Y, Target.Z);
        }

        Point3D Rotate(Vector3D v, bool inverse)
        {
            Quaternion q = Rotation;
            double x = inverse ? -q.X : q.X, y = inverse ? -q.Y : q.Y, z = inverse ? -q.Z : q.Z, w = q.W;
            double n = Math.Sqrt(x * x + y * y + z * z + w * w);
            if (n == 0)
                return new Point3D(v.X, v.Y, v.Z);
            x /= n; y /= n; z /= n; w /= n;
            // v' = v + 2w (q x v) + 2 q x (q x v)
            Vector3D qv = new Vector3D(x, y, z);
            Vector3D t = Vector3D.Cross(qv, v) * 2;
            Vector3D r = Vector3D.Cross(qv, t);
            return new Point3D(v.X + w * t.X + r.X, v.Y + w * t.Y + r.Y, v.Z + w * t.Z + r.Z);
        }

        public object Clone()
        {
            Camera c = (Camera)MemberwiseClone();
            c.ModelViewMatrix = (double[])ModelViewMatrix.Clone();
            c.ProjectionMatrix = (double[])ProjectionMatrix.Clone();
            c.Target = (Point3D)Target.Clone();
            c.Location = (Point3D)Location.Clone();
            c.Rotation = new Quaternion(Rotation.X, Rotation.Y, Rotation.Z, Rotation.W);
            return c;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>A clipping plane: points on the normal's side beyond Distance are cut when Active.</summary>
    public class ClippingPlane
    {
        public ClippingPlane(Vector3D normal, double distance, bool active)
        {
            Normal = normal;
            Distance = distance;
            Active = active;
            Plane = new Plane(new Point3D(normal.X * distance, normal.Y * distance, normal.Z * distance), normal);
        }

        public Vector3D Normal { get; set; }

        public Plane Plane { get; set; }

        public double Distance { get; set; }

        public bool Active { get; set; }
    }

    /// <summary>The entities of a viewport or a block.</summary>
    [Serializable]
    public class EntityList : List<Entity>
    {
        [NonSerialized]
        readonly ViewportLayout owner;

        public EntityList()
        {
        }

        internal EntityList(ViewportLayout owner)
        {
            this.owner = owner;
        }

        /// <summary>Links block references to the owning viewport's blocks, so their bounding boxes are known.</summary>
        public void Regen()
        {
            if (owner == null)
                return;
            foreach (BlockReference b in this.OfType<BlockReference>())
                b.Regen(owner.Blocks);
        }

        public void ClearSelection()
        {
            foreach (Entity e in this)
                e.Selected = false;
        }

        public void Translate(double dx, double dy, double dz = 0)
        {
            foreach (Entity e in this)
                e.Translate(dx, dy, dz);
        }

        public void Rotate(double angle, Vector3D axis)
        {
            foreach (Entity e in this)
                e.Rotate(angle, axis);
        }
    }

    [Serializable]
    public class Block
    {
        public Block()
        {
        }

        public Block(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public EntityList Entities { get; } = new EntityList();
    }

    public class BlockKeyedCollection : KeyedCollection<string, Block>
    {
        protected override string GetKeyForItem(Block item)
        {
            return item.Name;
        }

        public void AddRange(IEnumerable<Block> blocks)
        {
            foreach (Block b in blocks)
                Add(b);
        }
    }

    public class Layer
    {
        public Layer(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public Color Color { get; set; } = Color.Black;

        public float LineWeight { get; set; } = 1;
    }

    public class LayerKeyedCollection : KeyedCollection<string, Layer>
    {
        protected override string GetKeyForItem(Layer item)
        {
            return item.Name;
        }

        /// <summary>Adds a layer of that name (or finds it) and returns its index.</summary>
        public int Add(string name)
        {
            if (!Contains(name))
                Add(new Layer(name));
            return IndexOf(this[name]);
        }
    }

    public class TextStyle
    {
        public TextStyle(string name, FontStyle style, float widthFactor)
        {
            Name = name;
            Style = style;
            WidthFactor = widthFactor;
        }

        public string Name { get; set; }

        public FontStyle Style { get; set; }

        public float WidthFactor { get; set; }
    }

    public class TextStyleKeyedCollection : Dictionary<string, TextStyle>
    {
        public bool Contains(string name)
        {
            return ContainsKey(name);
        }
    }

    public class RegenOptions
    {
        public bool Async { get; set; } = true;
    }

    /// <summary>A job run by the viewport (readers and writers).</summary>
    public abstract class WorkUnit
    {
        public abstract void DoWork();
    }

    public class Environment
    {
        public class DrawSceneParams
        {
        }
    }
}
