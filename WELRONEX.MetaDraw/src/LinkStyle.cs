/*
 * Shapes drawn at link ends, numbered 0 to 10, with alias names.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
    [Description("Link styles")]
	public enum LinkStyle
	{
		None = 0,
		Rectangle = 1,
		Diamond = 2,
		Octagon = 3,
		Ellipse = 4,
		OpenArrow = 5,
		StealthArrow = 6,
		FillArrow = 7,
		PerLine = 8,
		PerArrow = 9,
		Cross = 10,
		/// <summary>
		/// DirectLinkWithArrow and mdArrowLineStyle equal FillArrow 7, while Dynamic, FLOAT, Manual
		/// and NOBEND all equal None 0.
		/// </summary>
		DirectLinkWithArrow = FillArrow,
		Dynamic = None,
		FLOAT = None,
		Manual = None,
		NOBEND = None,
		mdArrowLineStyle = FillArrow,
		mdCrossLineStyle = Cross,
		mdDiamondLineStyle = Diamond,
		mdEllipseLineStyle = Ellipse,
		mdEndArrowLineStyle = PerArrow,
		mdEndLineLineStyle = PerLine,
		mdNoLineStyle = None,
		mdOctagonStyle = Octagon,
		mdOpenArrowLineStyle = OpenArrow,
		mdRectLineStyle = Rectangle,
		mdStealthArrowLineStyle = StealthArrow
	}
}
