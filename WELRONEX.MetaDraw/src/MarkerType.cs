/*
 * Kinds of selection and link markers, numbered 0 to 4; Selection 0 is the default.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	[Description("Marker types")]
	public enum MarkerType 
	{
		Selection = 0,
		MultiSelection = 1,
		Points = 2,
		FixedLink = 3,
		AutoLink = 4
	}
}
