/*
 * Line dash styles 0 to 6, combined with bit options for closing, end caps and corners.
 */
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
		/// <summary>
		/// Styles 0 to 6 are codes, not bits, so read them as value &amp; 7. For example, Dot |
		/// fClosed is 18, and 18 &amp; 7 gives 2.
		/// </summary>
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
		fCornerSquare = 8192,
		DOT = Dot,
		Dashed = Dash,
		/// <summary>
		/// Hidden, None and every transparent or invisible alias equal Null 5.
		/// </summary>
		Hidden = Null,
		LnStyleLongDash = Dash,
		MDLS_Solid = Solid,
		MDLS_Transparent = Null,
		MD_DASH_DOT_DOT = DashDotDot,
		MD_LINE_NONE = Null,
		MD_LINE_SOLID = Solid,
		NO_LINE = Null,
		None = Null,
		SOLID = Solid,
		lsDot = Dot,
		lsInvisible = Null,
		mdDashDot = DashDot,
		mdDashDotDot = InsideFrame,
		mdDashDotDotLineStyle = DashDotDot,
		mdDashLineStyle = Dash,
		mdDotLineStyle = Dot,
		mdLSTolLine = Null,
		mdLineTransparent = Null,
		mdSolidLineStyle = Solid,
		msDash = Dash,
		msDashDot = DashDot,
		msDashDotDot = DashDotDot,
		msDot = Dot,
		msNull = Null,
		msSolid = Solid,
		psClear = Null,
		psSolid = Solid
	}
}
