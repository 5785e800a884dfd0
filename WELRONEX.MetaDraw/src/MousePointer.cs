/*
 * Cursor shapes by number. Values are sparse and declared out of numeric order, e.g. Icon 4 and
 * Size 5 follow NoDrop 12.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	[Description("Constants determine mouse pointers")]
	public enum MousePointer
	{
		Default = 0,
		Arrow = 1,
		Cross = 2,
		HBeam = 3,
		SizeNESW = 6,
		SizeNS = 7,
		SizeNWSE = 8,
		SizeWE = 9,
		UpArrow = 10,
		HourGlass = 11,
		NoDrop = 12,
		Icon = 4,
		Size = 5,
		Move = 16,
		Scroll = 17,
		HotSpot = 18,
		DrawPen = 19,
		EdStart = 20,
		MoveObj = 50,
		MovePoint = 51,
		AddPoint = 52,
		RotateObj = 53,
		ScrollAll = 64,
		LinkSrc = 69,
		LinkDst = 70,
		ZoomIn = 80,
		ZoomOut = 81,
        /// <summary>
        /// Edit 31 and User 15 fall in gaps between the other grouped ranges.
        /// </summary>
        Edit = 31,
		User = 15
	}
}
