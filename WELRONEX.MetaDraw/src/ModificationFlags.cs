/*
 * Modification option bits 1 to 32. Deleted, Line, TEXT_COLOR, TextColor and VISIBLE are all 0 and
 * set nothing, while TEXT equals NoTextClip 4.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	[Description("Modification flags")]
    [Editor(typeof(EnumFlagsEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[Flags]
	public enum ModificationFlags
	{
		Default = 0,
		DontUseBorderSize = 1,
		RealCoords = 2,
		NoTextClip = 4,
        GroupCurrent = 8,
        HitThrough = 16,
        ResizeSingle = 32,
		Deleted = Default,
		Line = Default,
		TEXT = NoTextClip,
		TEXT_COLOR = Default,
		TextColor = Default,
		VISIBLE = Default
	}
}
