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
		Right = 2
	}
}
