/*
 * Vertical text alignment, from Top 0 through Baseline 3, with alias names.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
    [Description("Constants for vertcal text alignment")]
	public enum TextVAlign
	{
		Top = 0,
		Center = 1,
		Bottom = 2,
		Baseline = 3,
		AlignBottom = Bottom,
		AlignCenter = Center,
		AlignTop = Top,
		BASELINE = Baseline,
		BOTTOM = Bottom,
		BOTTOMJUST = Bottom,
		CENTERJUST = Center,
		MDT_Center = Center,
		MD_TEXT_VALIGNBOTTOM = Bottom,
		MD_TEXT_VALIGNCENTER = Center,
		/// <summary>
		/// Middle equals Center 1, and tvDown and valBottom equal Bottom 2, so parsing any alias
		/// yields a base value.
		/// </summary>
		Middle = Center,
		TOP = Top,
		TOPJUST = Top,
		mdAlignVBottom = Bottom,
		mdAlignVTop = Top,
		mdVBottom = Bottom,
		/// <summary>
		/// tvBaseine equals Baseline 3.
		/// </summary>
		tvBaseine = Baseline,
		tvDown = Bottom,
		tvUp = Top,
		valBottom = Bottom
	}
}
