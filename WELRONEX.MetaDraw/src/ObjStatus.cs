/*
 * Object status bits. All 63 covers Cursor through Visible only, leaving out LabelAngle 64,
 * FixedBorder, Resizible and DblClick.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	[Description("Object status flags")]
    [Editor(typeof(EnumFlagsEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[Flags]
	public enum ObjStatus
	{
		None = 0,
		Cursor = 1,
		HotSpot = 2,
		Click = 4,
		WebURL = 8,
		Selected = 16,
		Visible = 32,
		FixedBorder = 128,
		Resizible = 256,
		DblClick = 1024,
		LabelAngle = 64,
		All = 63
	}
}
