/*
 * Horizontal text alignment with three base values and many alias names.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
    [Description("Constants for horizontal text alignment")]
	public enum TextHAlign
	{
		Left = 0,
		Center = 1,
		Right = 2,
		/// <summary>
		/// Each alias equals Left 0, Center 1 or Right 2, so Enum.ToString of a base value may
		/// return an alias.
		/// </summary>
		AlignLeft = Left,
		CENTER = Center,
		CENTERJUST = Center,
		LEFT = Left,
		LEFTJUST = Left,
		MDT_Center = Center,
		MD_TEXT_HALIGNCENTER = Center,
		MD_TEXT_HALIGNLEFT = Left,
		RIGHT = Right,
		RIGHTJUST = Right,
		mdALeft = Left,
		mdAlignHLeft = Left,
		thCenter = Center,
		thLeft = Left,
		thRight = Right
	}
}
