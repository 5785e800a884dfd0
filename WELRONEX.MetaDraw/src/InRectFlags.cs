/*
 * In-rectangle search options. Logical is 0, Local and Pixels pick coordinates, and Select and
 * Partly are higher bits.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
    [Description("Objects In Rect options")]
	[Flags]
	public enum InRectFlags
	{
		Logical = 0,
		Local = 2,
		Pixels = 4,
        Select = 4096,
        Partly = 8192
	}
}
