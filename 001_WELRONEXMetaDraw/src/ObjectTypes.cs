using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	[Description("MetaDraw objects types")]
	public enum ObjectTypes
	{
		Container = 0,
		Line = 1,
		Rectangle = 2,
		RoundRect = 3,
		Ellipse = 4,
		Pie = 6,
		Arc = 5,
		Chord = 7,
		Polyline = 8,
		Polygon = 9,
		Text = 10,
		Picture = 13,
		Bitmap = 11,
		SolidPicture = 16,
		PolyPolygon = 15,
		FloodFill = 19,
		DimLine = 22,
		Link = 21,
		PolyLink = 23,
        Image = 12,
        Bezier = 14,
        Triangle = 30,
        Diamond = 31,
        Pentagon = 32,
        Star = 33,
        Hexagon = 34,
        Octagon = 35
	}
}
