/*
 * Drawing tools selected by number; values are sparse and jump from 14 to 22.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	public enum EditMode
	{
        View = 0,
        Line = 1,
        Rectangle = 2,
        RoundRect = 3,
        Ellipse = 4,
        Arc = 5,
        Pie = 6,
        Chord = 7,
        Polyline = 8,
        Polygon = 9,
        Text = 10,
        /// <summary>
        /// Select and Edit are both 11, so either name picks the same tool.
        /// </summary>
        Select = 11,
        Edit = 11,
        Image = 12,
        Rotate = 13,
        Bezier = 14,
        DimLine = 22,
        LinkLine = 23,
        LinkPoly = 25,
        Zoom = 24,
        Cut = Rectangle,
        NoEdit = View,
        Selecting = Select
	}
}
