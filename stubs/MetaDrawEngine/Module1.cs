// Stand-in for the MetaDraw native engine's functions (Module1) that the MetaDraw control calls:
// they keep the drawing's objects and settings in a Drawing, paint plain shapes, and do for a Win32
// call what Mono offers or nothing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MetaDrawEngine;

public unsafe class Module1
{
    protected Module1()
    {
    }

    static CMDrawWrapper* W(TMetaDraw* p)
    {
        return (CMDrawWrapper*)p;
    }

    static Drawing D(TMetaDraw* p)
    {
        return Drawing.Get(((CMDrawWrapper*)p)->ObjectData);
    }

    static T Get<T>(TMetaDraw* p, Func<DrawObject, T> get)
    {
        var d = D(p);
        return d == null ? default(T) : get(d.Target());
    }

    static void Set(TMetaDraw* p, Action<DrawObject> set)
    {
        var d = D(p);
        if (d != null)
        {
            foreach (var o in d.Targets())
            {
                set(o);
            }
            d.Invalidate();
        }
    }

    // ---- engine state: creation, release, window ----

    /// <summary>Creates the engine state of a control with the control's default settings.</summary>
    public static CMDrawWrapper* NewDraw()
    {
        var w = (CMDrawWrapper*)Marshal.AllocHGlobal(sizeof(CMDrawWrapper));
        *w = default(CMDrawWrapper);
        w->draw = 1;
        w->scale_units = 1;
        w->warnsys = 1;
        w->picxtype = 10;
        w->picxflags = 128;
        w->picback = SystemColors.Window.ToArgb();
        w->pentop = SystemColors.ActiveBorder.ToArgb();
        w->ptractive = 3;
        w->editmask = -1;
        w->eventmask = -1;
        w->dragscroll = 3;
        w->scrollbars = 3;
        w->scrollcheck = 1;
        w->gridcolor = Color.Black.ToArgb();
        w->gridxspan = 20;
        w->gridyspan = 20;
        w->picsystem = 1;
        w->dxfscale = 1;
        abg((TMetaDraw*)w);
        return w;
    }

    /// <summary>Releases the engine state made by NewDraw.</summary>
    public static void DeleteDraw(CMDrawWrapper* w)
    {
        vd(w, null);
        Drawing.Remove(w->ObjectData);
        Marshal.FreeHGlobal((IntPtr)w);
    }

    /// <summary>Sets up the drawing's object data.</summary>
    public static void abg(TMetaDraw* p)
    {
        W(p)->ObjectData = Drawing.Add(new Drawing());
    }

    public static void vc(CMDrawWrapper* w, int hwnd)
    {
        w->hwnd = (HWND__*)hwnd;
    }

    /// <summary>Hands the engine its control (null takes it back); the engine paints in its Paint event.</summary>
    public static void vd(CMDrawWrapper* w, object control)
    {
        var d = Drawing.Get(w->ObjectData);
        if (d == null)
        {
            return;
        }
        if (d.Control != null && d.PaintHandler != null)
        {
            d.Control.Paint -= d.PaintHandler;
            d.Control.MouseDown -= d.MouseDownHandler;
            d.Control.MouseMove -= d.MouseMoveHandler;
            d.Control.MouseUp -= d.MouseUpHandler;
        }
        d.Control = control as Control;
        if (d.Control != null)
        {
            var ip = (IntPtr)w;
            d.PaintHandler = (s, e) => PaintWindow((CMDrawWrapper*)ip, e.Graphics);
            d.MouseDownHandler = (s, e) => SelectMouse((CMDrawWrapper*)ip, e, 0);
            d.MouseMoveHandler = (s, e) => SelectMouse((CMDrawWrapper*)ip, e, 1);
            d.MouseUpHandler = (s, e) => SelectMouse((CMDrawWrapper*)ip, e, 2);
            d.Control.Paint += d.PaintHandler;
            d.Control.MouseDown += d.MouseDownHandler;
            d.Control.MouseMove += d.MouseMoveHandler;
            d.Control.MouseUp += d.MouseUpHandler;
        }
    }

    /// <summary>
    /// Select mode (edit mode 11) with the left button: a press picks the topmost visible object
    /// under the cursor as the only selected and current one (or clears the selection), a drag
    /// moves it, and the control's Change event tells of the new selection (1) and the move (3).
    /// </summary>
    static void SelectMouse(CMDrawWrapper* w, MouseEventArgs e, int step)
    {
        var d = Drawing.Get(w->ObjectData);
        if (d == null || w->editflags != 11 || e.Button != MouseButtons.Left)
        {
            return;
        }
        var at = new Point(d.ToLogic(false, e.X), d.ToLogic(true, e.Y));
        if (step == 0)
        {
            d.Grabbed = d.Objects.FindLast(o => o.Visible && HitBox(d, o).Contains(e.Location));
            d.Objects.ForEach(o => o.Selected = o == d.Grabbed);
            d.Current = d.Grabbed == null ? 0 : d.Grabbed.Handle;
            d.GrabAt = at;
            d.Dragged = false;
            d.Invalidate();
            RaiseChange(d, 1);
        }
        else if (d.Grabbed != null && at != d.GrabAt)
        {
            var o = d.Grabbed;
            o.Points = o.Points.ConvertAll(q => new Point(q.X + at.X - d.GrabAt.X, q.Y + at.Y - d.GrabAt.Y));
            o.SetBounds(o.Left + at.X - d.GrabAt.X, o.Top + at.Y - d.GrabAt.Y, o.Right + at.X - d.GrabAt.X, o.Bottom + at.Y - d.GrabAt.Y, false);
            d.GrabAt = at;
            d.Dragged = true;
            d.Invalidate();
        }
        if (step == 2)
        {
            if (d.Dragged)
            {
                RaiseChange(d, 3);
            }
            d.Grabbed = null;
        }
    }

    /// <summary>The object's box in the window; a text placed at a point covers its text, as
    /// PaintText draws it (left and top aligned).</summary>
    static Rectangle HitBox(Drawing d, DrawObject o)
    {
        var r = Rectangle.FromLTRB(d.ToClient(false, o.Left), d.ToClient(true, o.Top), d.ToClient(false, o.Right), d.ToClient(true, o.Bottom));
        if (o.Type == 10 && r.Width < 1 && r.Height < 1 && !string.IsNullOrEmpty(o.Text))
        {
            float px = o.FontSize * 96f / 72f * d.ViewScale().Height * d.PicHeight * 15f / Math.Max(1, d.OrigHeight);
            using (var font = new Font(o.FontName ?? "Arial", Math.Max(1, px), GraphicsUnit.Pixel))
            {
                r.Size = TextRenderer.MeasureText(o.Text, font);
            }
        }
        r.Inflate(3, 3);
        return r;
    }

    static void RaiseChange(Drawing d, int changeType)
    {
        var change = d.Control.GetType().GetMethod("_Change");
        if (change != null)
        {
            change.Invoke(d.Control, new[] { Enum.ToObject(change.GetParameters()[0].ParameterType, changeType) });
        }
    }

    static void PaintWindow(CMDrawWrapper* w, Graphics g)
    {
        var d = Drawing.Get(w->ObjectData);
        if (d == null)
        {
            return;
        }
        g.Clear(Color.FromArgb(w->picback));
        if ((w->drawflags & 1) == 0)
        {
            var s = d.ViewScale();
            d.Paint(g, s.Width, s.Height, d.PicLeft * s.Width + d.PicXOfs / 15f, d.PicTop * s.Height + d.PicYOfs / 15f, w->showhidden != 0);
            // Selected objects are outlined with a dotted box.
            using (var pen = new Pen(Color.Blue) { DashStyle = DashStyle.Dot })
            {
                foreach (var o in d.Objects.FindAll(o => o.Selected))
                {
                    g.DrawRectangle(pen, d.ToClient(false, o.Left) - 2, d.ToClient(true, o.Top) - 2, d.ToClient(false, o.Right) - d.ToClient(false, o.Left) + 4, d.ToClient(true, o.Bottom) - d.ToClient(true, o.Top) + 4);
                }
            }
        }
    }

    public static void ve(CMDrawWrapper* w)
    {
    }

    public static void ahl(TMetaDraw* p)
    {
        W(p)->hwnd = null;
    }

    public static void ahn(TMetaDraw* p)
    {
    }

    public static void aho(TMetaDraw* p)
    {
        D(p)?.Invalidate();
    }

    public static bool ut(CMDrawWrapper* w, int msg, ushort lparam)
    {
        return false;
    }

    public static bool ur(CMDrawWrapper* w, int msg, ushort low, ushort high)
    {
        return false;
    }

    public static bool us(CMDrawWrapper* w, int msg, uint wparam)
    {
        return false;
    }

    public static void agz(TMetaDraw* p, char key, int repeat, uint flags)
    {
    }

    public static void aha(TMetaDraw* p, uint key, int repeat, uint flags)
    {
    }

    public static void ahb(TMetaDraw* p, uint key, int repeat, uint flags)
    {
    }

    public static uint GetMouseKeysState()
    {
        var b = Control.MouseButtons;
        var k = Control.ModifierKeys;
        return ((b & MouseButtons.Left) != 0 ? 1u : 0) | ((b & MouseButtons.Right) != 0 ? 2u : 0) | ((k & Keys.Shift) != 0 ? 4u : 0)
            | ((k & Keys.Control) != 0 ? 8u : 0) | ((b & MouseButtons.Middle) != 0 ? 16u : 0);
    }

    /// <summary>
    /// Win32 GetWindowLongW returns the asked-for value stored for the window, but this version
    /// ignores the handle and index and always returns 0. Code that reads window styles through it
    /// therefore sees no style bits set.
    /// </summary>
    public static int GetWindowLongW(HWND__* hwnd, int index)
    {
        return 0;
    }

    /// <summary>
    /// Win32 SetWindowLongW changes the window's value and returns the previous one. Here nothing
    /// changes and 0 is returned, which Win32 also gives on failure.
    /// </summary>
    public static int SetWindowLongW(HWND__* hwnd, int index, int value)
    {
        return 0;
    }

    /// <summary>
    /// Win32 SetWindowPos moves, sizes or reorders the window and returns nonzero on success. Here
    /// the window is left as it is and 0 comes back, which in Win32 means the call failed.
    /// </summary>
    public static int SetWindowPos(HWND__* hwnd, int after, int x, int y, int cx, int cy, int flags)
    {
        return 0;
    }

    /// <summary>
    /// Win32 SendMessageW passes the message to the window procedure and returns that procedure's
    /// result. Here no message is sent, so the window never sees it, and the result is always 0.
    /// </summary>
    public static int SendMessageW(int hwnd, uint msg, uint wparam, int lparam)
    {
        return 0;
    }

    // ---- conversions: strings, colours (ARGB) and scale units (the engine keeps twips) ----

    public static string te(string s)
    {
        return s;
    }

    public static string te(char* s)
    {
        return s == null ? null : new string(s);
    }

    public static string tf(string s)
    {
        return s;
    }

    public static Color th(uint c)
    {
        return Color.FromArgb((int)c);
    }

    public static uint ti(Color c)
    {
        return (uint)c.ToArgb();
    }

    static double Twips(CMDrawWrapper* w)
    {
        switch (w->scale_units)
        {
            case 0: return 15;
            case 2: return 20;
            case 3: return 1440;
            case 4: return 1440 / 25.4;
            case 5: return 1440 / 2.54;
            default: return 1;
        }
    }

    public static int to(CMDrawWrapper* w, float v)
    {
        return (int)Math.Round(v * Twips(w));
    }

    public static int tq(CMDrawWrapper* w, float v)
    {
        return (int)Math.Round(v * Twips(w));
    }

    public static float tp(CMDrawWrapper* w, int v)
    {
        return (float)(v / Twips(w));
    }

    public static float tr(CMDrawWrapper* w, int v)
    {
        return (float)(v / Twips(w));
    }

    // ---- picture settings ----

    public static int agk(TMetaDraw* p) => D(p).PicXOfs;
    public static int agj(TMetaDraw* p) => D(p).PicYOfs;
    public static int agi(TMetaDraw* p) => D(p).PicXSize;
    public static int agh(TMetaDraw* p) => D(p).PicYSize;

    public static void agw(TMetaDraw* p, int v, int which)
    {
        var d = D(p);
        switch (which)
        {
            case 0: d.PicXOfs = v; break;
            case 1: d.PicYOfs = v; break;
            case 2: d.PicXSize = v; break;
            default: d.PicYSize = v; break;
        }
        d.Invalidate();
    }

    public static int agg(TMetaDraw* p) => D(p).PicLeft;
    public static int agf(TMetaDraw* p) => D(p).PicTop;
    public static int age(TMetaDraw* p) => D(p).PicWidth;
    public static int agd(TMetaDraw* p) => D(p).PicHeight;

    public static void agu(TMetaDraw* p, int v, int which)
    {
        var d = D(p);
        switch (which)
        {
            case 0: d.PicLeft = v; break;
            case 1: d.PicTop = v; break;
            case 2: d.PicWidth = v; break;
            default: d.PicHeight = v; break;
        }
        d.Invalidate();
    }

    public static int agc(TMetaDraw* p) => D(p).OrigWidth;
    public static int agb(TMetaDraw* p) => D(p).OrigHeight;

    public static void agv(TMetaDraw* p, int v, int which)
    {
        if (which == 0)
        {
            D(p).OrigWidth = v;
        }
        else
        {
            D(p).OrigHeight = v;
        }
    }

    public static float afu(TMetaDraw* p) => D(p).Zoom;

    public static void aft(TMetaDraw* p, float v)
    {
        D(p).Zoom = v;
        D(p).Invalidate();
    }

    public static void afv(TMetaDraw* p, int v)
    {
        W(p)->autoscale = v;
        D(p).AutoScale = v;
        D(p).Invalidate();
    }

    public static void afw(TMetaDraw* p, int v) => W(p)->mousecursor = v;
    public static float afy(TMetaDraw* p) => D(p).MarkerSize;
    public static void afx(TMetaDraw* p, float v) => D(p).MarkerSize = v;

    public static void afz(TMetaDraw* p, uint c) => W(p)->pentop = (int)c;

    public static void aga(TMetaDraw* p, uint c)
    {
        W(p)->picback = (int)c;
        D(p).PicBack = (int)c;
        D(p).Invalidate();
    }

    public static void afr(TMetaDraw* p, int on)
    {
        W(p)->drawflags = on != 0 ? W(p)->drawflags & ~1 : W(p)->drawflags | 1;
        D(p).Invalidate();
    }

    public static void afs(TMetaDraw* p, int v) => W(p)->hotspot = v;
    public static void agl(TMetaDraw* p, int v) => W(p)->editflags = v;
    public static void agt(TMetaDraw* p, int what, int arg) => D(p).Invalidate();
    public static int aeh(TMetaDraw* p) => D(p).GradientStyle;
    public static void aeg(TMetaDraw* p, int v) => D(p).GradientStyle = v;
    public static int aef(TMetaDraw* p) => D(p).BackPictureAlignment;
    public static void aee(TMetaDraw* p, int v) => D(p).BackPictureAlignment = v;

    public static void afp(TMetaDraw* p, int hdc)
    {
    }

    public static void afn(TMetaDraw* p, int hpal)
    {
    }

    public static void abo(TMetaDraw* p, int hdc)
    {
    }

    public static int abz(TMetaDraw* p, int mask, int src) => 0;
    public static int aby(TMetaDraw* p, int mask, int dst) => 0;
    public static void acj(TMetaDraw* p, short type) => D(p).Invalidate();

    public static int ago(TMetaDraw* p, int mode, int v)
    {
        return mode >= 2 ? D(p).ToClient(mode == 3, v) : D(p).ToLogic(mode == 1, v);
    }

    // ---- undo: the stand-in keeps no history ----

    public static int aed(TMetaDraw* p) => D(p).UndoLevels;
    public static void aec(TMetaDraw* p, short v) => D(p).UndoLevels = v;
    public static int aeb(TMetaDraw* p) => D(p).UndoGrouping;
    public static void aea(TMetaDraw* p, int v) => D(p).UndoGrouping = v;
    public static int adz(TMetaDraw* p) => 0;
    public static void ady(TMetaDraw* p, short v)
    {
    }
    public static int adx(TMetaDraw* p) => 0;
    public static void adw(TMetaDraw* p, short v)
    {
    }
    public static int acf(TMetaDraw* p, short levels) => 0;
    public static int ace(TMetaDraw* p, short levels) => 0;

    // ---- objects ----

    public static int za(TMetaDraw* p) => D(p).Current;

    public static void agm(TMetaDraw* p, int h)
    {
        D(p).Current = h;
    }

    public static int afk(TMetaDraw* p, int h)
    {
        var d = D(p);
        switch (h)
        {
            case 0: return 0;
            case 1:
            case 5: return d.Objects.Count;
            case 2: return d.Objects.FindAll(o => o.Selected).Count;
        }
        return d.Find(h) != null ? 1 : 0;
    }

    public static int afj(TMetaDraw* p) => D(p).Objects.Count;

    public static void afi(TMetaDraw* p, int v)
    {
    }

    public static string afh(TMetaDraw* p) => Get(p, o => o.URL);
    public static void afg(TMetaDraw* p, string v) => Set(p, o => o.URL = v ?? "");
    public static string afm(TMetaDraw* p) => Get(p, o => o.Text);
    public static void afl(TMetaDraw* p, string v) => Set(p, o => o.Text = v ?? "");
    public static string aff(TMetaDraw* p) => Get(p, o => o.Tags.Count > 0 ? Convert.ToString(o.Tags[0].Value) : "");
    public static int afb(TMetaDraw* p) => Get(p, o => o.Tags.Count);

    public static void afa(TMetaDraw* p, short n)
    {
        Set(p, o =>
        {
            if (n < o.Tags.Count)
            {
                o.Tags.RemoveRange(Math.Max(0, (int)n), o.Tags.Count - Math.Max(0, (int)n));
            }
        });
    }

    public static string aez(TMetaDraw* p, short idx) => Get(p, o => idx >= 0 && idx < o.Tags.Count ? o.Tags[idx].Name : null);

    /// <summary>The value of the named tag of the Current object, or null.</summary>
    public static object GetTag(TMetaDraw* p, string name) => Get(p, o => o.GetTag(name));

    public static void SetTag(TMetaDraw* p, string name, object value) => Set(p, o => o.SetTag(name, value));

    public static int aev(TMetaDraw* p) => Get(p, o => o.Type);
    public static void aeu(TMetaDraw* p, int v) => Set(p, o => o.Type = v);

    public static int agq(TMetaDraw* p, int which) => Get(p, o => (which == 0 ? o.Visible : which == 1 ? o.Selected : o.Opened) ? 1 : 0);

    public static void agn(TMetaDraw* p, int which, int v)
    {
        Set(p, o =>
        {
            if (which == 0)
            {
                o.Visible = v != 0;
            }
            else if (which == 1)
            {
                o.Selected = v != 0;
            }
            else
            {
                o.Opened = v != 0;
            }
        });
    }

    public static int aet(TMetaDraw* p) => Get(p, o => o.HotSpot);
    public static void aes(TMetaDraw* p, int v) => Set(p, o => o.HotSpot = v);
    public static int aer(TMetaDraw* p) => Get(p, o => o.Status);
    public static void aeq(TMetaDraw* p, int v) => Set(p, o => o.Status = v);
    public static float xl(TMetaDraw* p) => Get(p, o => o.Rotation);
    public static void yq(TMetaDraw* p, float v) => Set(p, o => o.Rotation = v);
    public static int adv(TMetaDraw* p) => Get(p, o => o.Resolution);
    public static void adu(TMetaDraw* p, int v) => Set(p, o => o.Resolution = v);

    /// <summary>A bound of the Current object: 0 left, 1 top, 2 right, 3 bottom.</summary>
    public static int agp(TMetaDraw* p, int which) => Get(p, o => which == 0 ? o.Left : which == 1 ? o.Top : which == 2 ? o.Right : o.Bottom);

    /// <summary>The bounds (left, top, right, bottom) of the Current object in logical units.</summary>
    public static Rectangle GetBounds(TMetaDraw* p) => Get(p, o => Rectangle.FromLTRB(o.Left, o.Top, o.Right, o.Bottom));

    /// <summary>Moves and sizes the Current object(s) to the logical bounds.</summary>
    public static void SetBounds(TMetaDraw* p, Rectangle r) => Set(p, o => o.SetBounds(r.Left, r.Top, r.Right, r.Bottom, true));

    /// <summary>The points of the Current object in logical units.</summary>
    public static Point[] GetPoints(TMetaDraw* p) => Get(p, o => o.Points.ToArray()) ?? new Point[0];

    /// <summary>Replaces (or, with add, extends) the points of the Current object(s).</summary>
    public static void SetPoints(TMetaDraw* p, Point[] pts, bool add)
    {
        Set(p, o =>
        {
            var list = add ? new List<Point>(o.Points) : new List<Point>();
            list.AddRange(pts);
            o.SetPoints(list);
        });
    }

    public static void acx(TMetaDraw* p)
    {
        var d = D(p);
        d.Invalidate();
        if (d.Control != null && d.Control.IsHandleCreated)
        {
            d.Control.Update();
        }
    }

    public static void acw(TMetaDraw* p)
    {
        var d = D(p);
        d.Objects.Clear();
        d.Current = 4;
        d.Invalidate();
    }

    public static void acv(TMetaDraw* p, int type, int flags)
    {
        D(p).AddObject(type, 0, 0, 0, 0);
    }

    /// <summary>Adds an object spanning (x1, y1)-(x2, y2) and makes it Current.</summary>
    public static int AddObject(TMetaDraw* p, int type, int x1, int y1, int x2, int y2)
    {
        return D(p).AddObject(type, x1, y1, x2, y2).Handle;
    }

    public static void acu(TMetaDraw* p, int h)
    {
        var d = D(p);
        int n = d.Objects.RemoveAll(o => o.Handle == h || (h == 2 && o.Selected) || h == 1 || h == 5);
        if (n > 0 && (d.Current == h || d.Find(d.Current) == null && d.Current >= 10))
        {
            d.Current = 0;
        }
        d.Invalidate();
    }

    /// <summary>Finds the next object (after Current, or from the start) that has the tag; with a
    /// value, the tag's text must match it. Current becomes the object found, or 0.</summary>
    public static int FindTags(TMetaDraw* p, string name, string value, bool next, bool exact, bool matchCase, bool select)
    {
        var d = D(p);
        int start = next ? d.Objects.FindIndex(o => o.Handle == d.Current) + 1 : 0;
        var cmp = matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
        for (int i = Math.Max(0, start); i < d.Objects.Count; i++)
        {
            var o = d.Objects[i];
            foreach (var t in o.Tags)
            {
                var text = Convert.ToString(t.Value) ?? "";
                if ((exact ? string.Equals(t.Name, name, cmp) : t.Name.StartsWith(name ?? "", cmp))
                    && (string.IsNullOrEmpty(value) || (exact ? string.Equals(text, value, cmp) : text.StartsWith(value, cmp))))
                {
                    d.Current = o.Handle;
                    o.Selected |= select;
                    return o.Handle;
                }
            }
        }
        d.Current = 0;
        return 0;
    }

    /// <summary>Makes the topmost visible object under the logical point Current; returns the
    /// number of objects under it.</summary>
    public static int HitTest(TMetaDraw* p, Point pt, int sensitivity, bool select)
    {
        var d = D(p);
        int n = 0;
        for (int i = d.Objects.Count - 1; i >= 0; i--)
        {
            var o = d.Objects[i];
            var r = Rectangle.FromLTRB(o.Left, o.Top, o.Right, o.Bottom);
            r.Inflate(sensitivity, sensitivity);
            if (o.Visible && r.Contains(pt))
            {
                if (n++ == 0)
                {
                    d.Current = o.Handle;
                    o.Selected |= select;
                }
            }
        }
        return n;
    }

    public static void acm(TMetaDraw* p, int move)
    {
        var d = D(p);
        var list = d.Objects;
        int i = list.FindIndex(o => o.Handle == d.Current);
        DrawObject found = null;
        switch (move)
        {
            case 0: found = i >= 0 && i + 1 < list.Count ? list[i + 1] : null; break;
            case 1: found = i > 0 ? list[i - 1] : null; break;
            case 2:
            case 5:
            case 14: found = list.Count > 0 ? list[0] : null; break;
            case 3:
            case 6:
            case 15: found = list.Count > 0 ? list[list.Count - 1] : null; break;
            case 7: found = list.Find(o => list.IndexOf(o) > i && o.Selected); break;
            case 8: found = list.FindLast(o => list.IndexOf(o) < i && o.Selected); break;
            case 10: found = list.Find(o => o.Selected); break;
            case 11: found = list.FindLast(o => o.Selected); break;
            case 16: found = list.Find(o => o.Opened); break;
            case 4:
            case 12:
            case 13: d.Current = 5; return;
        }
        d.Current = found == null ? 0 : found.Handle;
    }

    public static void aep(TMetaDraw* p, int act)
    {
        var d = D(p);
        var targets = d.Targets();
        targets.Remove(d.Attr);
        foreach (var o in targets)
        {
            switch (act)
            {
                case 2:
                    d.Objects.Remove(o);
                    d.Objects.Insert(0, o);
                    break;
                case 3:
                    d.Objects.Remove(o);
                    d.Objects.Add(o);
                    break;
                case 4:
                case 5:
                    int i = d.Objects.IndexOf(o);
                    int j = Math.Max(0, Math.Min(d.Objects.Count - 1, i + (act == 5 ? 1 : -1)));
                    d.Objects.RemoveAt(i);
                    d.Objects.Insert(j, o);
                    break;
                case 6:
                case 7:
                    for (int k = 0; k < o.Points.Count; k++)
                    {
                        var pt = o.Points[k];
                        o.Points[k] = act == 6 ? new Point(o.Left + o.Right - pt.X, pt.Y) : new Point(pt.X, o.Top + o.Bottom - pt.Y);
                    }
                    break;
                case 8:
                case 9:
                    o.Rotation = (o.Rotation + (act == 8 ? 90 : 270)) % 360;
                    break;
                case 14:
                    d.Objects.Add(o.Copy(Drawing.NewHandle()));
                    break;
            }
        }
        d.Invalidate();
    }

    public static int aca(TMetaDraw* p, int delta)
    {
        var d = D(p);
        var o = d.Find(d.Current);
        if (o == null)
        {
            return -1;
        }
        int j = Math.Max(0, Math.Min(d.Objects.Count - 1, d.Objects.IndexOf(o) + delta));
        d.Objects.Remove(o);
        d.Objects.Insert(j, o);
        d.Invalidate();
        return j;
    }

    public static int acb(TMetaDraw* p, int h, short options)
    {
        var d = D(p);
        var o = d.Find(h);
        if (o == null)
        {
            return 0;
        }
        var r = Rectangle.FromLTRB(o.Left, o.Top, o.Right, o.Bottom);
        return d.Objects.FindAll(x => x != o && Rectangle.FromLTRB(x.Left, x.Top, x.Right, x.Bottom).IntersectsWith(r)).Count;
    }

    // ---- links ----

    public static void acl(TMetaDraw* p, int src, int dst, int type)
    {
        var d = D(p);
        var a = d.Find(src);
        var b = d.Find(dst);
        if (a == null || b == null)
        {
            return;
        }
        var link = d.AddObject(21, (a.Left + a.Right) / 2, (a.Top + a.Bottom) / 2, (b.Left + b.Right) / 2, (b.Top + b.Bottom) / 2);
        link.LinkObject[0] = src;
        link.LinkObject[1] = dst;
    }

    /// <summary>Sets a link setting of one end; index 3 (both) sets the start and the end.</summary>
    static void Link<T>(T[] values, int idx, T v)
    {
        if (idx == 3)
        {
            values[0] = v;
            values[1] = v;
        }
        values[idx] = v;
    }

    public static int xq(TMetaDraw* p, int idx) => Get(p, o => o.LinkStyle[idx]);
    public static void yv(TMetaDraw* p, int idx, short v) => Set(p, o => Link(o.LinkStyle, idx, v));
    public static float xr(TMetaDraw* p, int idx) => Get(p, o => o.LinkWidth[idx]);
    public static void yw(TMetaDraw* p, int idx, float v) => Set(p, o => Link(o.LinkWidth, idx, v));
    public static float xs(TMetaDraw* p, int idx) => Get(p, o => o.LinkLength[idx]);
    public static void yx(TMetaDraw* p, int idx, float v) => Set(p, o => Link(o.LinkLength, idx, v));
    public static int xt(TMetaDraw* p, int idx) => Get(p, o => o.LinkFlags[idx]);
    public static void yy(TMetaDraw* p, int idx, short v) => Set(p, o => Link(o.LinkFlags, idx, v));
    public static uint xu(TMetaDraw* p, int idx) => Get(p, o => (uint)o.LinkColor[idx]);
    public static void yz(TMetaDraw* p, int idx, uint c) => Set(p, o => Link(o.LinkColor, idx, (int)c));
    public static int aeo(TMetaDraw* p, int idx) => Get(p, o => o.LinkObject[idx]);
    public static void aen(TMetaDraw* p, int idx, int h) => Set(p, o => o.LinkObject[idx] = h);
    public static int aek(TMetaDraw* p) => Get(p, o => o.LinkLabel);
    public static void aej(TMetaDraw* p, int h) => Set(p, o => o.LinkLabel = h);

    static List<DrawObject> Links(TMetaDraw* p)
    {
        var d = D(p);
        return d.Objects.FindAll(o => o.Type == 21 && (o.LinkObject[0] == d.Current || o.LinkObject[1] == d.Current));
    }

    public static int ael(TMetaDraw* p) => Links(p).Count;

    public static int aem(TMetaDraw* p, short idx)
    {
        var links = Links(p);
        return idx >= 0 && idx < links.Count ? links[idx].Handle : 0;
    }

    // ---- shadow ----

    public static int xm(TMetaDraw* p) => Get(p, o => o.Shadow);
    public static void yr(TMetaDraw* p, short v) => Set(p, o => o.Shadow = v);
    public static uint xn(TMetaDraw* p) => Get(p, o => (uint)o.ShadowColor);
    public static void ys(TMetaDraw* p, uint c) => Set(p, o => o.ShadowColor = (int)c);
    public static int xo(TMetaDraw* p) => Get(p, o => o.ShadowOfsX);
    public static void yt(TMetaDraw* p, int v) => Set(p, o => o.ShadowOfsX = v);
    public static int xp(TMetaDraw* p) => Get(p, o => o.ShadowOfsY);
    public static void yu(TMetaDraw* p, int v) => Set(p, o => o.ShadowOfsY = v);

    // ---- attributes of the Current object(s) ----

    public static int wp(TMetaDraw* p) => Get(p, o => o.DrawMode);
    public static void xv(TMetaDraw* p, uint v) => Set(p, o => o.DrawMode = (int)v);
    public static int wq(TMetaDraw* p) => Get(p, o => o.BackStyle);
    public static void xw(TMetaDraw* p, short v) => Set(p, o => o.BackStyle = v);
    public static uint ws(TMetaDraw* p) => Get(p, o => (uint)o.BackColor);
    public static void xx(TMetaDraw* p, uint c) => Set(p, o => o.BackColor = (int)c);
    public static int wt(TMetaDraw* p) => Get(p, o => o.LineStyle);
    public static void xy(TMetaDraw* p, short v) => Set(p, o => o.LineStyle = v);
    public static float wu(TMetaDraw* p) => Get(p, o => o.LineWidth);
    public static void xz(TMetaDraw* p, float v) => Set(p, o => o.LineWidth = v);
    public static uint wv(TMetaDraw* p) => Get(p, o => (uint)o.LineColor);
    public static void ya(TMetaDraw* p, uint c) => Set(p, o => o.LineColor = (int)c);
    public static int ww(TMetaDraw* p) => Get(p, o => o.FillStyle);
    public static void yb(TMetaDraw* p, short v) => Set(p, o => o.FillStyle = v);
    public static uint wx(TMetaDraw* p) => Get(p, o => (uint)o.FillColor);
    public static void yc(TMetaDraw* p, uint c) => Set(p, o => o.FillColor = (int)c);
    public static float wy(TMetaDraw* p) => Get(p, o => o.FontOrient);
    public static void yd(TMetaDraw* p, float v) => Set(p, o => o.FontOrient = v);
    public static int wz(TMetaDraw* p) => Get(p, o => o.Bold ? 1 : 0);
    public static void ye(TMetaDraw* p, int v) => Set(p, o => o.Bold = v != 0);
    public static int xa(TMetaDraw* p) => Get(p, o => o.Italic ? 1 : 0);
    public static void yf(TMetaDraw* p, int v) => Set(p, o => o.Italic = v != 0);
    public static int xb(TMetaDraw* p) => Get(p, o => o.Strikethru ? 1 : 0);
    public static void yg(TMetaDraw* p, int v) => Set(p, o => o.Strikethru = v != 0);
    public static int xc(TMetaDraw* p) => Get(p, o => o.Underline ? 1 : 0);
    public static void yh(TMetaDraw* p, int v) => Set(p, o => o.Underline = v != 0);
    public static float xd(TMetaDraw* p) => Get(p, o => o.FontSize);
    public static void yi(TMetaDraw* p, float v) => Set(p, o => o.FontSize = v);
    public static float xe(TMetaDraw* p) => Get(p, o => o.FontWidth);
    public static void yj(TMetaDraw* p, float v) => Set(p, o => o.FontWidth = v);
    public static string xf(TMetaDraw* p) => Get(p, o => o.FontName);
    public static void yk(TMetaDraw* p, string v) => Set(p, o => o.FontName = v);
    public static int xg(TMetaDraw* p) => Get(p, o => o.FontCharSet);
    public static void yl(TMetaDraw* p, short v) => Set(p, o => o.FontCharSet = v);
    public static uint xh(TMetaDraw* p) => Get(p, o => (uint)o.TextColor);
    public static void ym(TMetaDraw* p, uint c) => Set(p, o => o.TextColor = (int)c);
    public static int xi(TMetaDraw* p) => Get(p, o => o.TextHAlign);
    public static void yn(TMetaDraw* p, short v) => Set(p, o => o.TextHAlign = v);
    public static int xj(TMetaDraw* p) => Get(p, o => o.TextVAlign);
    public static void yo(TMetaDraw* p, short v) => Set(p, o => o.TextVAlign = v);
    public static int xk(TMetaDraw* p) => Get(p, o => o.TextStyle);
    public static void yp(TMetaDraw* p, short v) => Set(p, o => o.TextStyle = v);

    // ---- pictures ----

    /// <summary>The main picture's container (the drawing's number).</summary>
    public static TMContainer* adt(TMetaDraw* p)
    {
        return (TMContainer*)W(p)->ObjectData;
    }

    /// <summary>The number of objects in a container: a drawing's number gives its objects, a
    /// negative one its temporary image.</summary>
    public static int adn(TMContainer* c, int from, int flags)
    {
        int id = (int)(long)c;
        var d = Drawing.Get(Math.Abs(id));
        if (d == null)
        {
            return 0;
        }
        return id > 0 ? d.Objects.Count : d.ImagePicture != null ? 1 : 0;
    }

    /// <summary>The picture of a container (see adn) as an image.</summary>
    public static Image GetPicture(TMObject* obj)
    {
        int id = (int)(long)obj;
        var d = Drawing.Get(Math.Abs(id));
        if (d == null)
        {
            return null;
        }
        return id > 0 ? d.Render(d.PicBack) : d.ImagePicture;
    }

    /// <summary>The picture of the Current object.</summary>
    public static Image GetObjectPicture(TMetaDraw* p) => Get(p, o => o.Picture);

    /// <summary>Loads a picture (a drawing file, an image, a file name or a stream of either, or
    /// null to clear) into the destination: 0 the main picture, 1 the temporary image, 2 added to
    /// the main picture, 3 the Current object(s), 4 the background.</summary>
    public static int LoadPicture(TMetaDraw* p, object data, int dst)
    {
        var d = D(p);
        Drawing drawing = null;
        Image image = data as Image;
        Stream stream = data as Stream;
        bool close = false;
        if (data is string)
        {
            stream = File.OpenRead((string)data);
            close = true;
        }
        if (data is byte[])
        {
            stream = new MemoryStream((byte[])data);
        }
        try
        {
            if (stream != null)
            {
                drawing = Drawing.Read(stream);
                if (drawing == null)
                {
                    using (var img = Image.FromStream(stream))
                    {
                        image = new Bitmap(img);
                    }
                }
            }
            else if (image != null)
            {
                image = new Bitmap(image);
            }
        }
        finally
        {
            if (close)
            {
                stream.Close();
            }
        }
        switch (dst)
        {
            case 0:
                d.Objects.Clear();
                d.Current = 4;
                if (drawing != null)
                {
                    d.Take(drawing);
                }
                else if (image != null)
                {
                    d.AddObject(12, d.PicLeft, d.PicTop, d.PicLeft + d.PicWidth, d.PicTop + d.PicHeight).Picture = image;
                }
                break;
            case 1:
                d.ImagePicture = image;
                break;
            case 2:
                if (drawing != null)
                {
                    d.Objects.AddRange(drawing.Objects.ConvertAll(o => o.Copy(Drawing.NewHandle())));
                }
                else if (image != null)
                {
                    d.AddObject(12, d.PicLeft, d.PicTop, d.PicLeft + image.Width, d.PicTop + image.Height).Picture = image;
                }
                break;
            case 3:
                Set(p, o => o.Picture = image);
                d.ImagePicture = image;
                break;
            case 4:
                d.BackPicture = image;
                break;
        }
        W(p)->imgpicture = d.ImagePicture != null ? -W(p)->ObjectData : 0;
        d.Invalidate();
        return drawing != null || image != null ? 1 : 0;
    }

    /// <summary>Saves the main picture (src 0) as a drawing file, as a metafile (type 2 or 4), or
    /// as an image when the type is a raster format; src 1 saves the temporary image, src 3 the
    /// Current object's picture.</summary>
    public static void SavePicture(TMetaDraw* p, object dest, int src, int type)
    {
        var d = D(p);
        ImageFormat format = type == 1 ? ImageFormat.Bmp : type == 14 ? ImageFormat.Jpeg : type == 15 ? ImageFormat.Gif
            : type == 21 ? ImageFormat.Tiff : type == 3 ? ImageFormat.Icon : type == 20 ? ImageFormat.Png : null;
        Image image = src == 1 ? d.ImagePicture : src == 3 ? d.Target().Picture : null;
        var stream = dest as Stream;
        if (dest is string)
        {
            stream = File.Create((string)dest);
        }
        if (stream == null)
        {
            return;
        }
        try
        {
            if (src == 1 || src == 3)
            {
                image?.Save(stream, format ?? ImageFormat.Png);
            }
            else if (type == 2 || type == 4)
            {
                d.SaveMetafile(stream, W(p)->picback);
            }
            else if (format != null)
            {
                using (var bmp = d.Render(W(p)->picback))
                {
                    bmp.Save(stream, format);
                }
            }
            else
            {
                d.Save(stream);
            }
        }
        finally
        {
            if (dest is string)
            {
                stream.Close();
            }
        }
    }
}
