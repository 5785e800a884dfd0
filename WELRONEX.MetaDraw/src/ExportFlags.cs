/*
 * Export options as combinable bits; Visible 256 and Background 512 are declared out of numeric
 * order.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	[Description("Constants exporting options")]
    [Editor(typeof(EnumFlagsEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[Flags]
	public enum ExportFlags
	{
		Default = 0,
		Clipping = 1,
		ExportRect = 2,
		UseType = 4,
		Zoom = 8,
		Transparent = 16,
		Pixels = 32,
		Printing = 64,
		Bitmap = 128,
		Background = 512,
		Visible = 256,
		/// <summary>
		/// Antialias, Black and GDIPlus are 0, so combining them adds nothing.
		/// </summary>
		Antialias = Default,
		Black = Default,
		Color = Background,
		GDIPlus = Default,
		Trim = Clipping,
		Wmf_HighResolution = Zoom
	}
}
