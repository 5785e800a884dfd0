/*
 * Hot-spot bits for an object; All is 1039, the sum of Cursor 1, HotSpot 2, Click 4, WebURL 8 and
 * DblClick 1024.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
    [Description("Object HotSpot flags")]
    [Editor(typeof(EnumFlagsEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[Flags]
	public enum ObjHotSpot
	{
		None = 0,
		Cursor = 1,
		HotSpot = 2,
		Click = 4,
		WebURL = 8,
		DblClick = 1024,
		All = 1039,
		MD_HOTSPOT_ADJACENT = HotSpot
	}
}
