/*
 * Fill styles 0 to 9, from Solid through the hatch patterns to Pattern and Gradient, plus Filled
 * 256 and many alias names.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	[Description("Constants for FillStyle attribute")]
	public enum FillStyle
	{
		Solid = 0,
		Transparent = 1,
		Horizontal = 2,
		Vertical = 3,
		FDiagonal = 4,
		BDiagonal = 5,
		Cross = 6,
		DiagCross = 7,
		Pattern = 8,
		Gradient = 9,
		/// <summary>
		/// Filled 256 lies outside 0 to 9, and the enum has no Flags attribute, so a combined value
		/// such as 258 prints as a plain number.
		/// </summary>
		Filled = 256,
		/// <summary>
		/// Blank, Hatched, None and STENCILED all equal Transparent 1.
		/// </summary>
		Blank = Transparent,
		Hatched = Transparent,
		MDFS_Solid = Solid,
		MD_FILLHORIZONTAL = Horizontal,
		MD_FILLSOLID = Solid,
		MD_FILLTRANSPARENT = Transparent,
		MD_SOLID = Solid,
		None = Transparent,
		STENCILED = Transparent,
		fsSolid = Solid,
		fsTransparent = Transparent,
		mdFSTransparent = Transparent,
		mdNoFillStyle = Transparent,
		mdTransparent = Transparent,
		msBackward = BDiagonal,
		msCross = Cross,
		msDiagonalCross = DiagCross,
		msForward = FDiagonal,
		msHorizontal = Horizontal,
		msSolid = Solid,
		msTransparent = Transparent,
		msVertical = Vertical
	}
}
