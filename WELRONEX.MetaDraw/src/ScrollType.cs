/*
 * Scrolling input bits; RightMiddle 3 is Right 1 plus Middle 2, and the other members are single
 * bits.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
    [Editor(typeof(EnumFlagsEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[Flags]
	public enum ScrollType
	{
		None = 0,
		Right = 1,
		Middle = 2,
		RightMiddle = 3,
		Reverse = 4,
		Left = 8,
		LReverse = 16,
		Wheel = 32,
		WheelZoom = 64
	}
}
