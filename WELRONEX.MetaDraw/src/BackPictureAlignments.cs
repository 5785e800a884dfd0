/*
 * Positions for the background picture: nine grid anchors, then Stretch, Tile and Hidden.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	[Description("Link styles")]
	public enum BackPictureAlignments
	{
		/// <summary>
		/// Each anchor's value is column times 3 plus row, e.g. RightMiddle = 2 × 3 + 1 = 7.
		/// </summary>
		LeftTop = 0,
		LeftMiddle = 1,
		LeftBottom = 2,
		CenterTop = 3,
		CenterMiddle = 4,
		CenterBottom = 5,
		RightTop = 6,
		RightMiddle = 7,
		RightBottom = 8,
		Stretch = 9,
		Tile = 10,
		Hidden = 11
	}
}
