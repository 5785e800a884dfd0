/*
 * Gradient directions for fills. None is 0 and is the default, and LeftToRight 1 through
 * CenterVert 4 are exclusive choices, not bits.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	[Description("Link styles")]
	public enum GradientStyle
	{
		None = 0,
		LeftToRight = 1,
		TopToBottom = 2,
		CenterHorz = 3,
		CenterVert = 4
	}
}
