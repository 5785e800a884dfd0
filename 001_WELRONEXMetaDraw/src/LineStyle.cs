using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	[Description("Constants for LineStyle attribute")]
	[Flags]
	public enum LineStyle
	{
		Null = 5,
		Solid = 0,
		Dash = 1,
		Dot = 2,
		DashDot = 3,
		DashDotDot = 4,
		InsideFrame = 6,
        fClosed = 16,
		fEndCapFlat = 512,
		fEndCapSquare = 256,
		fCornerBevel = 4096,
		fCornerSquare = 8192
	}
}
