// Stand-in for the MetaDraw native engine's state structures (the control reads and writes these
// fields through its engine pointer); the drawing's objects live in Drawing.cs.
using System.Runtime.InteropServices;

/// <summary>A window handle as the engine keeps it.</summary>
public struct HWND__
{
    public int unused;
}

/// <summary>The engine's drawing; its state is the CMDrawWrapper that starts at the same address.</summary>
public struct TMetaDraw
{
}

/// <summary>An object of the drawing (a picture handed out by the engine).</summary>
public struct TMObject
{
}

/// <summary>A container of objects (the main picture or the temporary image).</summary>
public struct TMContainer
{
}

/// <summary>
/// The engine state behind one MetaDraw control. The fields are the ones the control reads and
/// writes directly; ObjectData is the number of the Drawing that holds the objects.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 400)]
public unsafe struct CMDrawWrapper
{
    [FieldOffset(0)] public HWND__* hwnd;
    [FieldOffset(8)] public int ObjectData;
    [FieldOffset(12)] public int drawflags;
    [FieldOffset(16)] public int draw;
    [FieldOffset(20)] public int drawopen;
    [FieldOffset(24)] public int showhidden;
    [FieldOffset(28)] public int scale_units;
    [FieldOffset(32)] public int mousecursor;
    [FieldOffset(36)] public int autoscale;
    [FieldOffset(40)] public int zoomcenter;
    [FieldOffset(44)] public int hotspot;
    [FieldOffset(48)] public int modflags;
    [FieldOffset(52)] public int warnsys;
    [FieldOffset(56)] public int picxtype;
    [FieldOffset(60)] public int imgchg;
    [FieldOffset(64)] public int picxflags;
    [FieldOffset(68)] public int picback;
    [FieldOffset(72)] public int pentop;
    [FieldOffset(76)] public int editflags;
    [FieldOffset(80)] public short ptractive;
    [FieldOffset(84)] public int editmask;
    [FieldOffset(88)] public int eventmask;
    [FieldOffset(92)] public int dragscroll;
    [FieldOffset(96)] public int scrollkeys;
    [FieldOffset(100)] public int scrollbars;
    [FieldOffset(104)] public int scrollcheck;
    [FieldOffset(108)] public short grid;
    [FieldOffset(112)] public short gridstyle;
    [FieldOffset(116)] public int gridcolor;
    [FieldOffset(120)] public int gridsnap;
    [FieldOffset(124)] public int gridxspan;
    [FieldOffset(128)] public int gridyspan;
    [FieldOffset(132)] public int extleft;
    [FieldOffset(136)] public int exttop;
    [FieldOffset(140)] public int extxsize;
    [FieldOffset(144)] public int extysize;
    [FieldOffset(148)] public int clippings;
    [FieldOffset(152)] public int clippingt;
    [FieldOffset(156)] public int clippingx;
    [FieldOffset(160)] public int clippingy;
    [FieldOffset(164)] public int expflags;
    [FieldOffset(168)] public int imgpicture;
    [FieldOffset(172)] public int picsystem;
    [FieldOffset(176)] public char* urltarget;
    [FieldOffset(184)] public char* urlbase;
    /// <summary>The DXF scale factor; the control reads it at this offset.</summary>
    [FieldOffset(392)] public float dxfscale;
}
