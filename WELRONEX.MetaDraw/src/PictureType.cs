/*
 * Picture format codes. None is -1 and the values are sparse, e.g. MetaDraw 10, DXF 13, JPEG 14
 * and PNG 20.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
    [Description("Constants determine a type of picture")]
	public enum PictureType 
	{
        None = -1,
		/// <summary>
		/// Default 0, not None, is the value of an unset PictureType.
		/// </summary>
		Default = 0,
		Bitmap = 1,
		Metafile = 2,
		Icon = 3,
		EnhMetafile = 4,
		JPEG = 14,
		GIF = 15,
        DXF = 13,
        PNG = 20,
        TIFF = 21,
        MetaDraw = 10,
        BITMAP = Bitmap,
        EnhancedMetafile = EnhMetafile,
        Erect = Default,
        JPEG_format = JPEG,
        MDPT_WMF = Metafile,
        METAFILE = Metafile,
        PicClassArrow = Default,
        TubePlate = Default,
        mdSaveFormatWMF = Metafile,
        ptWMF = Metafile
	}
}
