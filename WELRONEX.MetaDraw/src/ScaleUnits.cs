/*
 * Units for scaled property values, from Pixels 0 through Centimeters 5; Screens equals Pixels.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
    [Description("Constants determine scale units for properties")]
	public enum ScaleUnits
	{
		Pixels = 0,
		Twips = 1,
		Points = 2,
		Inches = 3,
		Millimeters = 4,
		Centimeters = 5,
		Screens = Pixels
	}
}
