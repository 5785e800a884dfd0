// Stand-in for the MetaDraw native engine: the objects of one drawing with their settings, the
// plain painting of their shapes, and the drawing file that SavePicture writes and LoadPicture reads.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace MetaDrawEngine
{
    /// <summary>One tag of an object: a name and its value.</summary>
    [Serializable]
    public class DrawTag
    {
        public string Name;
        public object Value;
    }

    /// <summary>An object of the drawing, or the attribute set that new objects copy (handle 4).</summary>
    [Serializable]
    public class DrawObject
    {
        public int Handle;
        public int Type;
        public int Left, Top, Right, Bottom;
        public List<Point> Points = new List<Point>();
        public int LineStyle, FillStyle, BackStyle, DrawMode = 13, TextHAlign, TextVAlign, TextStyle, FontCharSet;
        public float LineWidth = 1, FontSize = 12, FontWidth, FontOrient, Rotation;
        public int LineColor = Color.Black.ToArgb(), FillColor = Color.White.ToArgb(), BackColor = Color.Gray.ToArgb();
        public int TextColor = Color.Black.ToArgb(), ShadowColor = Color.Gray.ToArgb();
        public int Shadow, ShadowOfsX, ShadowOfsY, Status, HotSpot, Resolution;
        public bool Bold, Italic, Strikethru, Underline, Visible = true, Selected, Opened;
        public string FontName = "Arial", Text = "", URL = "";
        public List<DrawTag> Tags = new List<DrawTag>();
        public Image Picture;
        public int[] LinkStyle = new int[5], LinkFlags = new int[5], LinkColor = new int[5], LinkObject = new int[5];
        public float[] LinkWidth = new float[5], LinkLength = new float[5];
        public int LinkLabel;

        /// <summary>A new object of the given type and bounds with this object's attributes.</summary>
        public DrawObject NewObject(int handle, int type, int x1, int y1, int x2, int y2)
        {
            var o = (DrawObject)MemberwiseClone();
            o.Handle = handle;
            o.Type = type;
            o.Points = new List<Point> { new Point(x1, y1), new Point(x2, y2) };
            o.SetBounds(Math.Min(x1, x2), Math.Min(y1, y2), Math.Max(x1, x2), Math.Max(y1, y2), false);
            o.Tags = new List<DrawTag>();
            o.Selected = false;
            o.Opened = false;
            o.Text = "";
            o.LinkStyle = (int[])LinkStyle.Clone();
            o.LinkFlags = (int[])LinkFlags.Clone();
            o.LinkColor = (int[])LinkColor.Clone();
            o.LinkObject = new int[5];
            o.LinkWidth = (float[])LinkWidth.Clone();
            o.LinkLength = (float[])LinkLength.Clone();
            return o;
        }

        public DrawObject Copy(int handle)
        {
            var o = (DrawObject)MemberwiseClone();
            o.Handle = handle;
            o.Points = new List<Point>(Points);
            o.Tags = Tags.ConvertAll(t => new DrawTag { Name = t.Name, Value = t.Value });
            return o;
        }

        /// <summary>Sets the bounds; with scale the points follow the bounds.</summary>
        public void SetBounds(int l, int t, int r, int b, bool scale)
        {
            if (scale)
            {
                float sx = Right == Left ? 1 : (float)(r - l) / (Right - Left);
                float sy = Bottom == Top ? 1 : (float)(b - t) / (Bottom - Top);
                for (int i = 0; i < Points.Count; i++)
                {
                    Points[i] = new Point(l + (int)Math.Round((Points[i].X - Left) * sx), t + (int)Math.Round((Points[i].Y - Top) * sy));
                }
            }
            Left = l;
            Top = t;
            Right = r;
            Bottom = b;
        }

        /// <summary>Sets the points; the bounds become the points' extent.</summary>
        public void SetPoints(IList<Point> pts)
        {
            Points = new List<Point>(pts);
            if (Points.Count == 0)
            {
                return;
            }
            int l = int.MaxValue, t = int.MaxValue, r = int.MinValue, b = int.MinValue;
            foreach (var p in Points)
            {
                l = Math.Min(l, p.X);
                t = Math.Min(t, p.Y);
                r = Math.Max(r, p.X);
                b = Math.Max(b, p.Y);
            }
            SetBounds(l, t, r, b, false);
        }

        public object GetTag(string name)
        {
            var tag = Tags.Find(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));
            return tag == null ? null : tag.Value;
        }

        /// <summary>Sets a tag; a null value removes it.</summary>
        public void SetTag(string name, object value)
        {
            Tags.RemoveAll(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));
            if (value != null)
            {
                Tags.Add(new DrawTag { Name = name, Value = value });
            }
        }
    }

    /// <summary>The objects and settings of one drawing.</summary>
    [Serializable]
    public class Drawing
    {
        static readonly Dictionary<int, Drawing> s_drawings = new Dictionary<int, Drawing>();
        static int s_nextId = 1;
        static int s_nextHandle = 16;

        public List<DrawObject> Objects = new List<DrawObject>();
        public DrawObject Attr = new DrawObject { Handle = 4 };
        public DrawObject Main = new DrawObject { Handle = 5 };
        public int Current = 4;
        public int PicLeft, PicTop, PicWidth = 1000, PicHeight = 1000;
        public int OrigWidth = 5760, OrigHeight = 5760, PicXOfs, PicYOfs, PicXSize = 5760, PicYSize = 5760;
        public float Zoom = 1, MarkerSize = 6;
        public int AutoScale, GradientStyle, BackPictureAlignment, UndoLevels, UndoGrouping;
        public int PicBack = SystemColors.Window.ToArgb();
        public Image BackPicture, ImagePicture;
        [NonSerialized] public Control Control;
        [NonSerialized] public PaintEventHandler PaintHandler;
        [NonSerialized] public MouseEventHandler MouseDownHandler, MouseMoveHandler, MouseUpHandler;
        // The object a press in select mode picked, the logical point it was picked at, and
        // whether the drag has moved it.
        [NonSerialized] public DrawObject Grabbed;
        [NonSerialized] public Point GrabAt;
        [NonSerialized] public bool Dragged;

        public static int Add(Drawing d)
        {
            lock (s_drawings)
            {
                s_drawings[s_nextId] = d;
                return s_nextId++;
            }
        }

        public static Drawing Get(int id)
        {
            lock (s_drawings)
            {
                Drawing d;
                return s_drawings.TryGetValue(id, out d) ? d : null;
            }
        }

        public static void Remove(int id)
        {
            lock (s_drawings)
            {
                s_drawings.Remove(id);
            }
        }

        public static int NewHandle()
        {
            return System.Threading.Interlocked.Increment(ref s_nextHandle);
        }

        public DrawObject Find(int handle)
        {
            return Objects.Find(o => o.Handle == handle);
        }

        /// <summary>The objects the settings act on: the Current object, the selected ones, all of
        /// them, the main container (document tags) or the attribute set for new objects.</summary>
        public List<DrawObject> Targets()
        {
            switch (Current)
            {
                case 0:
                    return new List<DrawObject>();
                case 1:
                    return new List<DrawObject>(Objects);
                case 5:
                    return new List<DrawObject> { Main };
                case 2:
                    return Objects.FindAll(o => o.Selected);
                case 3:
                case 4:
                case 6:
                    return new List<DrawObject> { Attr };
            }
            var obj = Find(Current);
            return obj == null ? new List<DrawObject>() : new List<DrawObject> { obj };
        }

        /// <summary>The object whose settings are read: the first target, else the attribute set.</summary>
        public DrawObject Target()
        {
            var t = Targets();
            return t.Count > 0 ? t[0] : Attr;
        }

        public DrawObject AddObject(int type, int x1, int y1, int x2, int y2)
        {
            var o = Attr.NewObject(NewHandle(), type, x1, y1, x2, y2);
            Objects.Add(o);
            Current = o.Handle;
            Invalidate();
            return o;
        }

        public void Invalidate()
        {
            if (Control != null && Control.IsHandleCreated)
            {
                Control.Invalidate();
            }
        }

        /// <summary>Scale from logical units to pixels of a picture drawn at its original size.</summary>
        public SizeF PixelScale(float widthPx, float heightPx)
        {
            return new SizeF(PicWidth == 0 ? 1 : widthPx / PicWidth, PicHeight == 0 ? 1 : heightPx / PicHeight);
        }

        /// <summary>Scale of the window view at the zoom factor: the picture's visible size (twips),
        /// or with auto scale 1 the window's client area, with 2 the client area keeping the aspect.</summary>
        public SizeF ViewScale()
        {
            var s = PixelScale(PicXSize / 15f, PicYSize / 15f);
            if ((AutoScale == 1 || AutoScale == 2) && Control != null && Control.ClientSize.Width > 0 && Control.ClientSize.Height > 0)
            {
                s = PixelScale(Control.ClientSize.Width, Control.ClientSize.Height);
                if (AutoScale == 2)
                {
                    s = new SizeF(Math.Min(s.Width, s.Height), Math.Min(s.Width, s.Height));
                }
            }
            return new SizeF(s.Width * Zoom, s.Height * Zoom);
        }

        /// <summary>Logical to window coordinates (x or y).</summary>
        public int ToClient(bool y, int v)
        {
            var s = ViewScale();
            return y ? (int)Math.Round((v - PicTop) * s.Height - PicYOfs / 15f) : (int)Math.Round((v - PicLeft) * s.Width - PicXOfs / 15f);
        }

        /// <summary>Window to logical coordinates (x or y).</summary>
        public int ToLogic(bool y, int v)
        {
            var s = ViewScale();
            return y ? (int)Math.Round((v + PicYOfs / 15f) / s.Height) + PicTop : (int)Math.Round((v + PicXOfs / 15f) / s.Width) + PicLeft;
        }

        /// <summary>The picture at its original size as a bitmap.</summary>
        public Bitmap Render(int backColor)
        {
            int w = Math.Max(1, (int)Math.Round(OrigWidth / 15f)), h = Math.Max(1, (int)Math.Round(OrigHeight / 15f));
            var bmp = new Bitmap(w, h);
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.FromArgb(backColor));
                var s = PixelScale(w, h);
                Paint(g, s.Width, s.Height, PicLeft * s.Width, PicTop * s.Height, false);
            }
            return bmp;
        }

        /// <summary>Paints the visible objects: logical (x, y) goes to (x * sx - ox, y * sy - oy).</summary>
        public void Paint(Graphics g, float sx, float sy, float ox, float oy, bool showHidden)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            if (BackPicture != null)
            {
                g.DrawImage(BackPicture, PicLeft * sx - ox, PicTop * sy - oy, PicWidth * sx, PicHeight * sy);
            }
            foreach (var o in Objects)
            {
                if (o.Visible || showHidden)
                {
                    PaintObject(g, o, sx, sy, ox, oy);
                }
            }
        }

        void PaintObject(Graphics g, DrawObject o, float sx, float sy, float ox, float oy)
        {
            var r = RectangleF.FromLTRB(o.Left * sx - ox, o.Top * sy - oy, o.Right * sx - ox, o.Bottom * sy - oy);
            var pts = o.Points.ConvertAll(p => new PointF(p.X * sx - ox, p.Y * sy - oy)).ToArray();
            var state = g.Save();
            if (o.Rotation != 0)
            {
                g.TranslateTransform(r.X + r.Width / 2, r.Y + r.Height / 2);
                g.RotateTransform(-o.Rotation);
                g.TranslateTransform(-(r.X + r.Width / 2), -(r.Y + r.Height / 2));
            }
            Pen pen = null;
            if ((o.LineStyle & 15) != 5 && Color.FromArgb(o.LineColor).A != 0)
            {
                pen = new Pen(Color.FromArgb(o.LineColor), Math.Max(1f, o.LineWidth));
                var dashes = new[] { DashStyle.Solid, DashStyle.Dash, DashStyle.Dot, DashStyle.DashDot, DashStyle.DashDotDot };
                pen.DashStyle = (o.LineStyle & 15) < dashes.Length ? dashes[o.LineStyle & 15] : DashStyle.Solid;
            }
            Brush brush = null;
            var fill = Color.FromArgb(o.FillColor);
            var fs = o.FillStyle & 255;
            if (fs != 1 && fill.A != 0)
            {
                var hatches = new[] { HatchStyle.Horizontal, HatchStyle.Vertical, HatchStyle.ForwardDiagonal, HatchStyle.BackwardDiagonal, HatchStyle.Cross, HatchStyle.DiagonalCross };
                brush = fs >= 2 && fs <= 7 ? (Brush)new HatchBrush(hatches[fs - 2], fill, Color.Transparent) : new SolidBrush(fill);
            }
            try
            {
                switch (o.Type)
                {
                    case 1:
                    case 8:
                    case 14:
                    case 21:
                    case 22:
                    case 23:
                        if (pen != null && pts.Length > 1)
                        {
                            g.DrawLines(pen, pts);
                        }
                        break;
                    case 9:
                    case 15:
                        if (pts.Length > 2)
                        {
                            if (brush != null)
                            {
                                g.FillPolygon(brush, pts);
                            }
                            if (pen != null)
                            {
                                g.DrawPolygon(pen, pts);
                            }
                        }
                        break;
                    case 2:
                    case 3:
                        if (brush != null)
                        {
                            g.FillRectangle(brush, r);
                        }
                        if (pen != null)
                        {
                            g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
                        }
                        break;
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                        if (brush != null)
                        {
                            g.FillEllipse(brush, r);
                        }
                        if (pen != null)
                        {
                            g.DrawEllipse(pen, r);
                        }
                        break;
                    case 10:
                        PaintText(g, o, r, sy, brush);
                        break;
                    case 11:
                    case 12:
                    case 13:
                    case 16:
                        if (o.Picture != null && r.Width > 0 && r.Height > 0)
                        {
                            g.DrawImage(o.Picture, r);
                        }
                        break;
                    case 30:
                    case 31:
                    case 32:
                    case 33:
                    case 34:
                    case 35:
                        var poly = Shape(o.Type, r);
                        if (brush != null)
                        {
                            g.FillPolygon(brush, poly);
                        }
                        if (pen != null)
                        {
                            g.DrawPolygon(pen, poly);
                        }
                        break;
                }
            }
            finally
            {
                pen?.Dispose();
                brush?.Dispose();
                g.Restore(state);
            }
        }

        void PaintText(Graphics g, DrawObject o, RectangleF r, float sy, Brush brush)
        {
            if (string.IsNullOrEmpty(o.Text))
            {
                return;
            }
            // The font size is in points of the picture at its original size.
            float px = o.FontSize * 96f / 72f * sy * PicHeight * 15f / Math.Max(1, OrigHeight);
            if (px <= 0)
            {
                return;
            }
            var style = (o.Bold ? FontStyle.Bold : 0) | (o.Italic ? FontStyle.Italic : 0) | (o.Underline ? FontStyle.Underline : 0) | (o.Strikethru ? FontStyle.Strikeout : 0);
            using (var font = new Font(o.FontName ?? "Arial", px, style, GraphicsUnit.Pixel))
            using (var text = new SolidBrush(Color.FromArgb(o.TextColor)))
            using (var sf = new StringFormat())
            {
                var align = new[] { StringAlignment.Near, StringAlignment.Center, StringAlignment.Far };
                sf.Alignment = align[Math.Max(0, Math.Min(2, o.TextHAlign))];
                sf.LineAlignment = align[Math.Max(0, Math.Min(2, o.TextVAlign))];
                if (o.BackStyle != 0 && brush != null)
                {
                    g.FillRectangle(brush, r);
                }
                if (r.Width < 1 || r.Height < 1)
                {
                    sf.FormatFlags |= StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
                    var size = g.MeasureString(o.Text, font);
                    r = new RectangleF(r.X - size.Width * (sf.Alignment == StringAlignment.Center ? 0.5f : sf.Alignment == StringAlignment.Far ? 1 : 0),
                        r.Y - size.Height * (sf.LineAlignment == StringAlignment.Center ? 0.5f : sf.LineAlignment == StringAlignment.Far ? 1 : 0), size.Width, size.Height);
                }
                g.DrawString(o.Text, font, text, r, sf);
            }
        }

        /// <summary>The outline of a triangle, diamond, pentagon, star, hexagon or octagon in r.</summary>
        static PointF[] Shape(int type, RectangleF r)
        {
            if (type == 31)
            {
                return new[] { new PointF(r.X + r.Width / 2, r.Y), new PointF(r.Right, r.Y + r.Height / 2), new PointF(r.X + r.Width / 2, r.Bottom), new PointF(r.X, r.Y + r.Height / 2) };
            }
            int n = type == 30 ? 3 : type == 32 ? 5 : type == 33 ? 10 : type == 34 ? 6 : 8;
            var pts = new PointF[n];
            for (int i = 0; i < n; i++)
            {
                double a = -Math.PI / 2 + 2 * Math.PI * i / n;
                float k = type == 33 && i % 2 == 1 ? 0.4f : 1f;
                pts[i] = new PointF(r.X + r.Width / 2 + (float)Math.Cos(a) * r.Width / 2 * k, r.Y + r.Height / 2 + (float)Math.Sin(a) * r.Height / 2 * k);
            }
            return pts;
        }

        /// <summary>Writes the drawing file (objects, tags, picture sizes and background).</summary>
        public void Save(Stream stream)
        {
            new BinaryFormatter().Serialize(stream, this);
        }

        /// <summary>Writes the drawing as an enhanced metafile: a header, the drawing file in a
        /// comment record (so LoadPicture reads it back), the picture as a bitmap record, the end.</summary>
        public void SaveMetafile(Stream stream, int backColor)
        {
            var file = new MemoryStream();
            Save(file);
            byte[] data = file.ToArray();
            int pad = (4 - data.Length % 4) % 4;
            using (var bmp = Render(backColor))
            {
                int w = bmp.Width, h = bmp.Height, bits = w * h * 4;
                int comment = 12 + data.Length + pad, dib = 80 + 40 + bits, total = 108 + comment + dib + 20;
                var wr = new BinaryWriter(stream);
                Action<int[]> put = v => { foreach (int x in v) wr.Write(x); };
                put(new[] { 1, 108, 0, 0, w - 1, h - 1, 0, 0, w * 2540 / 96, h * 2540 / 96, 0x464D4520, 0x10000, total, 4, 1, 0, 0, 0, 1920, 1080, 508, 286, 0, 0, 0, 508000, 286000 });
                put(new[] { 70, comment, data.Length });
                wr.Write(data);
                wr.Write(new byte[pad]);
                put(new[] { 81, dib, 0, 0, w - 1, h - 1, 0, 0, 0, 0, w, h, 80, 40, 120, bits, 0, 0x00CC0020, w, h });
                put(new[] { 40, w, h, 0x200001, 0, bits, 0, 0, 0, 0 });
                for (int y = h - 1; y >= 0; y--)
                {
                    for (int x = 0; x < w; x++)
                    {
                        wr.Write(bmp.GetPixel(x, y).ToArgb());
                    }
                }
                put(new[] { 14, 20, 0, 16, 20 });
                wr.Flush();
            }
        }

        /// <summary>Reads a drawing file (or a metafile that SaveMetafile wrote) into this drawing,
        /// or null when the data is not one.</summary>
        public static Drawing Read(Stream stream)
        {
            long pos = stream.CanSeek ? stream.Position : 0;
            try
            {
                var head = new BinaryReader(stream);
                if (stream.CanSeek && stream.Length - pos > 120 && head.ReadInt32() == 1)
                {
                    int size = head.ReadInt32();
                    stream.Position = pos + 40;
                    if (head.ReadInt32() == 0x464D4520)
                    {
                        stream.Position = pos + size;
                        if (head.ReadInt32() == 70)
                        {
                            head.ReadInt32();
                            return new BinaryFormatter().Deserialize(new MemoryStream(head.ReadBytes(head.ReadInt32()))) as Drawing;
                        }
                    }
                }
                stream.Position = pos;
                return new BinaryFormatter().Deserialize(stream) as Drawing;
            }
            catch (Exception)
            {
                if (stream.CanSeek)
                {
                    stream.Position = pos;
                }
                return null;
            }
        }

        public void Take(Drawing d)
        {
            Objects = d.Objects;
            foreach (var o in Objects)
            {
                while (s_nextHandle < o.Handle)
                {
                    NewHandle();
                }
            }
            PicLeft = d.PicLeft;
            PicTop = d.PicTop;
            PicWidth = d.PicWidth;
            PicHeight = d.PicHeight;
            OrigWidth = d.OrigWidth;
            OrigHeight = d.OrigHeight;
            BackPicture = d.BackPicture;
            Main = d.Main;
            Current = 4;
            Invalidate();
        }
    }
}
