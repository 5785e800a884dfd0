/*
 * Clipboard formats as single bits so that several can be combined, e.g. Bitmap | Metafile = 18;
 * None is 0.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	[Description("Clipboard Formats")]
    [Editor(typeof(EnumFlagsEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[Flags]
	public enum ClipboardFormat
	{
		None = 0,
		MetaDraw = 1,
		Bitmap = 2,
		Dib = 4,
		Palette = 8,
		Metafile = 16,
		EnhMetafile = 32,
		Tiff = 64,
		DataFiles = 128,
		Clear = 256
	}
}
