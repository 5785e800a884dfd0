/*
 * Bit options for coordinate changes; Logical is 0, so test for the absence of Pixels rather than
 * for Logical.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	[Description("Change coordinates options")]
	[Flags]
	public enum ChangeCoordsFlags
	{
		Logical = 0,
		Pixels = 4,
		Partly = 8192,
		DontRemove = 4096,
		SameOrigin = 16384
	}
}
