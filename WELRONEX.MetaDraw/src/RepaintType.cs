/*
 * Painting method; Normal 0 is the default, and MD_DEFER_UPDATES equals Buffered 1.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
    [Description("Constants for painting method")]
	public enum RepaintType 
	{
		Normal = 0,
		Buffered = 1,
		MD_DEFER_UPDATES = Buffered
	}
}
