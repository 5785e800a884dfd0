/*
 * Scrollbar display choices 0 to 4; None 0 is the default, and Automatic equals Auto.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
    [Description("Constants determine scrollbars types")]
	public enum ScrollBarStyle
	{
		None = 0,
		Auto = 1,
		Always = 2,
		Auto95 = 3,
		Always95 = 4,
		Automatic = Auto
	}
}
