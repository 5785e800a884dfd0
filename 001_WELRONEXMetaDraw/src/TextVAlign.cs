using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
    [Description("Constants for vertcal text alignment")]
	public enum TextVAlign
	{
		Top = 0,
		Center = 1,
		Bottom = 2,
		Baseline = 3
	}
}
