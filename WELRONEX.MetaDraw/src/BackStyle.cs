/*
 * Two-state background style; Transparent is 0, so it is the default value.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	[Description("Constants for BackStyle attribute")]
	public enum BackStyle
	{
		Transparent = 0,
		Opaque = 1
	}
}
