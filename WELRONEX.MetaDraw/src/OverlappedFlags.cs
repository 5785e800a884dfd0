/*
 * Overlap search bits with no zero member, so the default value 0 prints as the number 0.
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
	public enum OverlappedFlags
	{
		Border = 16,
		Select = 4096,
		Partly = 8192,
		AllObjects = 16384
	}
}
