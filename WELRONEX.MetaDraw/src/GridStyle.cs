/*
 * Grid line styles; Dots is 0, so an unset GridStyle and the DotGrid alias both mean dots.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	[Description("Constants determine grid style")]
	public enum GridStyle 
	{
		Dots = 0,
		Solid = 1,
		Dotted = 2,
		Dashed = 3,
		DotGrid = Dots
	}
}
