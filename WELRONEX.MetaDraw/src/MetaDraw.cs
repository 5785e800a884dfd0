using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Text.RegularExpressions;

namespace WELRONEX.MetaDraw;

/// <summary>
/// The start and end of the control's engine state, and the members that take objects by their
/// bounds, points and tags.
/// </summary>
public partial class MetaDraw
{
    /// <summary>
    /// Creates the control with its engine state.
    /// </summary>
    public unsafe MetaDraw()
    {
        m_pMDraw = Module1.NewDraw();
    }

    /// <summary>
    /// Releases the engine state after the window is gone.
    /// </summary>
    protected override unsafe void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        if (m_pMDraw != null)
        {
            Module1.DeleteDraw(m_pMDraw);
            m_pMDraw = null;
        }
    }

    /// <summary>
    /// Reads the properties that SaveProperties wrote.
    /// </summary>
    private void LoadProperties(Stream stream)
    {
        var formatter = new BinaryFormatter();
        formatter.Binder = new AssemblyVersionBinder();
        var header = (MDStreamHeader)formatter.Deserialize(stream);
        for (uint i = 0; i < header.GetCount(); i++)
        {
            var data = (MDStreamData)formatter.Deserialize(stream);
            var prop = GetType().GetProperty(data.Name());
            if (prop != null && prop.CanWrite && prop.IsDefined(typeof(MDSerializableAttribute), true))
            {
                prop.SetValue(this, data.Value(), null);
            }
        }
    }

    /// <summary>
    /// Writes a header and then every readable and writable property marked MDSerializable.
    /// </summary>
    private void SaveProperties(Stream stream)
    {
        var props = new List<PropertyInfo>();
        foreach (var prop in GetType().GetProperties())
        {
            if (prop.CanRead && prop.CanWrite && prop.GetIndexParameters().Length == 0 && prop.IsDefined(typeof(MDSerializableAttribute), true))
            {
                props.Add(prop);
            }
        }
        var formatter = new BinaryFormatter();
        formatter.Serialize(stream, new MDStreamHeader(props.Count, ""));
        foreach (var prop in props)
        {
            formatter.Serialize(stream, new MDStreamData(prop.Name, prop.GetValue(this, null)));
        }
    }

    /// <summary>
    ///     Loads a picture: a MetaDraw drawing, an image or MDPicture, a file name or a stream of
    ///     either; null clears the destination
    /// </summary>
    public unsafe int LoadPicture(object objData, PictureSource picDst, PictureType picType)
    {
        if (m_pMDraw == null)
        {
            return 0;
        }
        var picture = objData as MDPicture;
        return Module1.LoadPicture((TMetaDraw*)m_pMDraw, picture != null ? picture.Image : objData, (int)picDst);
    }

    /// <summary>
    ///     Loads a picture into the Current object
    /// </summary>
    public int LoadPicture(object objData)
    {
        return LoadPicture(objData, PictureSource.ByCurrent, WELRONEX.MetaDraw.PictureType.Default);
    }

    /// <summary>
    ///     Saves a picture (a file name or a stream) as a MetaDraw drawing, or as an image of the
    ///     given raster type
    /// </summary>
    public unsafe void SavePicture(object objData, PictureSource picSrc, PictureType picType)
    {
        if (m_pMDraw != null)
        {
            Module1.SavePicture((TMetaDraw*)m_pMDraw, objData, (int)picSrc, (int)picType);
        }
    }

    /// <summary>
    ///     Returns an HTML image map of the objects that have an URL
    /// </summary>
    public string CreateImageMap(string MapName, PictureSource src)
    {
        var map = new StringBuilder();
        map.AppendLine("<map name=\"" + MapName + "\">");
        var current = Current;
        Current = ObjHandle.Null;
        ObjMove(WELRONEX.MetaDraw.ObjMove.First);
        while (Current != ObjHandle.Null)
        {
            var url = ObjURL;
            if (!string.IsNullOrEmpty(url))
            {
                map.AppendLine(string.Format("<area shape=\"rect\" coords=\"{0},{1},{2},{3}\" href=\"{4}\">", LogicToClientX(ObjLeft), LogicToClientY(ObjTop), LogicToClientX(ObjRight), LogicToClientY(ObjBottom), url));
            }
            ObjMove(WELRONEX.MetaDraw.ObjMove.Next);
        }
        Current = current;
        map.AppendLine("</map>");
        return map.ToString();
    }

    /// <summary>
    ///     Reads the named HTML image map (text, a file name or a stream) and adds a hot spot
    ///     rectangle with the URL for each rectangle area; returns the number added
    /// </summary>
    public unsafe int ReadImageMap(object source, string mapName, PictureSource src)
    {
        string html = source as string;
        if (source is Stream)
        {
            html = new StreamReader((Stream)source).ReadToEnd();
        }
        else if (html != null && File.Exists(html))
        {
            html = File.ReadAllText(html);
        }
        var map = html == null ? null : Regex.Match(html, "<map[^>]*name=\"" + Regex.Escape(mapName) + "\"[^>]*>(.*?)</map>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        if (map == null || !map.Success || m_pMDraw == null)
        {
            return 0;
        }
        int count = 0;
        foreach (Match area in Regex.Matches(map.Groups[1].Value, "<area[^>]*coords=\"(\\d+),(\\d+),(\\d+),(\\d+)\"[^>]*href=\"([^\"]*)\"", RegexOptions.IgnoreCase))
        {
            AddObject(ObjectTypes.Rectangle, ClientToLogicX(int.Parse(area.Groups[1].Value)), ClientToLogicY(int.Parse(area.Groups[2].Value)),
                ClientToLogicX(int.Parse(area.Groups[3].Value)), ClientToLogicY(int.Parse(area.Groups[4].Value)));
            Module1.afg((TMetaDraw*)m_pMDraw, area.Groups[5].Value);
            ObjHotSpot = WELRONEX.MetaDraw.ObjHotSpot.WebURL;
            count++;
        }
        return count;
    }

    /// <summary>
    /// The picture of the Current object, or null when it has none.
    /// </summary>
    private unsafe MDPicture? CurrentPicture()
    {
        var image = m_pMDraw == null ? null : Module1.GetObjectPicture((TMetaDraw*)m_pMDraw);
        return image == null ? null : new MDPicture(image);
    }

    public unsafe float get_ClientWidth(ClientFlags flags)
    {
        if (m_pMDraw == null)
        {
            return 0;
        }
        var width = ClientSize.Width;
        return (flags & ClientFlags.Pixels) != 0 ? width : Module1.tp(m_pMDraw, width * 15);
    }

    public unsafe float get_ClientHeight(ClientFlags flags)
    {
        if (m_pMDraw == null)
        {
            return 0;
        }
        var height = ClientSize.Height;
        return (flags & ClientFlags.Pixels) != 0 ? height : Module1.tr(m_pMDraw, height * 15);
    }

    /// <summary>
    ///     Adds an object spanning the points (x1, y1) and (x2, y2) in logical units; it becomes
    ///     the Current object
    /// </summary>
    public unsafe ObjHandle AddObject(ObjectTypes objType, int x1, int y1, int x2, int y2)
    {
        if (m_pMDraw == null)
        {
            return ObjHandle.Null;
        }
        return (ObjHandle)Module1.AddObject((TMetaDraw*)m_pMDraw, (int)objType, x1, y1, x2, y2);
    }

    /// <summary>
    ///     Adds an object with the given bounds in logical units; it becomes the Current object
    /// </summary>
    public ObjHandle AddObject(ObjectTypes objType, Rectangle bounds)
    {
        return AddObject(objType, bounds.Left, bounds.Top, bounds.Right, bounds.Bottom);
    }

    /// <summary>
    ///     Makes the next object with the tag (and value, when one is given) Current; the Current
    ///     object is Null when there is none
    /// </summary>
    public unsafe ObjHandle FindObjectTags(object tagName, object tagValue, FindTagsFlags flags)
    {
        if (m_pMDraw == null)
        {
            return ObjHandle.Null;
        }
        return (ObjHandle)Module1.FindTags((TMetaDraw*)m_pMDraw, Convert.ToString(tagName), Convert.ToString(tagValue), (flags & FindTagsFlags.Next) != 0, (flags & FindTagsFlags.Exact) != 0,
            (flags & FindTagsFlags.MatchCase) != 0, (flags & FindTagsFlags.Select) == FindTagsFlags.Select);
    }

    /// <summary>
    ///     Makes the topmost object at the point (window pixels, or logical units with Logical)
    ///     Current; returns the number of objects there
    /// </summary>
    public unsafe int ObjectsHitTest(Point pt, HitTestFlags flags)
    {
        if (m_pMDraw == null)
        {
            return 0;
        }
        var logic = (flags & HitTestFlags.Logical) != 0 ? pt : ClientToLogic(pt);
        return Module1.HitTest((TMetaDraw*)m_pMDraw, logic, Math.Abs(ClientToLogicX(HitSensitivity) - ClientToLogicX(0)), (flags & HitTestFlags.Select) == HitTestFlags.Select);
    }

    /// <summary>
    ///     Returns the bounds of the Current object, in logical units or window pixels
    /// </summary>
    public unsafe Rectangle ObjGetBounds(CoordType type)
    {
        if (m_pMDraw == null)
        {
            return Rectangle.Empty;
        }
        var r = Module1.GetBounds((TMetaDraw*)m_pMDraw);
        if ((type & CoordType.Pixels) != 0)
        {
            return Rectangle.FromLTRB(LogicToClientX(r.Left), LogicToClientY(r.Top), LogicToClientX(r.Right), LogicToClientY(r.Bottom));
        }
        return r;
    }

    public Rectangle ObjGetBounds()
    {
        return ObjGetBounds(CoordType.Logic);
    }

    /// <summary>
    ///     Moves and sizes the Current object(s) to the bounds, in logical units or window pixels
    /// </summary>
    public unsafe void ObjSetBounds(Rectangle bounds, CoordType type)
    {
        if (m_pMDraw == null)
        {
            return;
        }
        if ((type & CoordType.Pixels) != 0)
        {
            bounds = Rectangle.FromLTRB(ClientToLogicX(bounds.Left), ClientToLogicY(bounds.Top), ClientToLogicX(bounds.Right), ClientToLogicY(bounds.Bottom));
        }
        Module1.SetBounds((TMetaDraw*)m_pMDraw, bounds);
    }

    public void ObjSetBounds(Rectangle bounds)
    {
        ObjSetBounds(bounds, CoordType.Logic);
    }

    /// <summary>
    ///     Returns count points of the Current object from the index first as a Point[]
    /// </summary>
    public unsafe object ObjGetParams(int first, int count, CoordType type)
    {
        var pts = new List<Point>();
        if (m_pMDraw != null)
        {
            var all = Module1.GetPoints((TMetaDraw*)m_pMDraw);
            for (int i = first; i < first + count && i < all.Length; i++)
            {
                pts.Add((type & CoordType.Pixels) != 0 ? LogicToClient(all[i]) : all[i]);
            }
        }
        return pts.ToArray();
    }

    /// <summary>
    ///     Replaces count points of the Current object from the index first (or adds them with
    ///     Add); points is a Point[] or a list of points
    /// </summary>
    public unsafe void ObjSetParams(int first, int count, object points, SetParamsFlags flags)
    {
        if (m_pMDraw == null || points == null)
        {
            return;
        }
        var given = new List<Point>((IEnumerable<Point>)points);
        if ((flags & SetParamsFlags.Pixels) != 0)
        {
            given = given.ConvertAll(ClientToLogic);
        }
        if ((flags & SetParamsFlags.Add) != 0)
        {
            Module1.SetPoints((TMetaDraw*)m_pMDraw, given.ToArray(), true);
            return;
        }
        var pts = new List<Point>(Module1.GetPoints((TMetaDraw*)m_pMDraw));
        for (int i = 0; i < count && i < given.Count; i++)
        {
            if (first + i < pts.Count)
            {
                pts[first + i] = given[i];
            }
            else
            {
                pts.Add(given[i]);
            }
        }
        Module1.SetPoints((TMetaDraw*)m_pMDraw, pts.ToArray(), false);
    }

    /// <summary>
    ///     Returns the value of the Current object's tag, or null when it has none
    /// </summary>
    public unsafe object get_ObjTags(string name)
    {
        return m_pMDraw == null ? null : Module1.GetTag((TMetaDraw*)m_pMDraw, name);
    }

    /// <summary>
    ///     Sets a tag of the Current object(s); null removes it
    /// </summary>
    public unsafe void set_ObjTags(string name, object value)
    {
        if (m_pMDraw != null)
        {
            Module1.SetTag((TMetaDraw*)m_pMDraw, name, value);
        }
    }

    /// <summary>
    ///     The tags of the Current object by name: ObjTags["name"]
    /// </summary>
    public ObjTagList ObjTags
    {
        get
        {
            return new ObjTagList(this);
        }
    }

    public class ObjTagList
    {
        private readonly MetaDraw m_owner;

        internal ObjTagList(MetaDraw owner)
        {
            m_owner = owner;
        }

        public object this[string name]
        {
            get { return m_owner.get_ObjTags(name); }
            set { m_owner.set_ObjTags(name, value); }
        }
    }
}
