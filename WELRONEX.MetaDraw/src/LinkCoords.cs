/*
 * Link coordinate modifiers that reuse CoordType's 0, 2, 4 and 512 values, plus Offset 4096 and
 * Default 8192.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	[Description("Link coords modificators")]
	[Flags]
	public enum LinkCoords
	{
		Logic = 0,
		LogicLocal = 2,
		Pixels = 4,
		Rotated = 512,
		Offset = 4096,
		Default = 8192
	}
}
