/*
 * Picture handling bits, including DXF options, with no zero member.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	[Description("Additional flags for picture manipulating")]
    [Editor(typeof(EnumFlagsEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[Flags]
	public enum PictureFlags
	{
		SolidMetafile = 1,
		SolidEnhMetafile = 2,
		/// <summary>
		/// SolidMetafiles is 3, both metafile bits together, so formatting 3 prints SolidMetafiles.
		/// </summary>
		SolidMetafiles = SolidMetafile | SolidEnhMetafile,
		PicBackground = 16,
		PicFullBack = 32,
		StretchBrush = 64,
		InvertDXF = 128,
		HideInvisible = 256,
		DXFDefaultLimits = 512,
		DXFVersion14 = 1024,
		LargeBrush = 4096,
		PictureClip = 8192,
		ConvertRotated = 16384,
		JoinBackground = 32768
	}
}
