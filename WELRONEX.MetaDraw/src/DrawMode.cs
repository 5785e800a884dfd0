/*
 * Drawing modes; values 1 to 16 follow the GDI binary raster-operation codes, e.g. CopyPen 13 and
 * XorPen 7, while Default 0 lies outside that range.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	[Description("Constants for drawing modes")]
	public enum DrawMode
	{
		Default = 0,
		Blackness = 1,
		NotMergePen = 2,
		MaskNotPen = 3,
		NotCopyPen = 4,
		MaskPenNot = 5,
		Invert = 6,
		XorPen = 7,
		NotMaskPen = 8,
		MaskPen = 9,
		NotXorPen = 10,
		Nop = 11,
		MergeNotPen = 12,
		CopyPen = 13,
		MergePenNot = 14,
		MergePen = 15,
		Whiteness = 16
	}
}
