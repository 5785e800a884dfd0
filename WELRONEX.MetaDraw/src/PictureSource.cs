/*
 * Sources or targets for picture operations, numbered 0 to 6, with most aliases equal to Picture
 * 0.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	[Description("Clipboard Formats")]
	public enum PictureSource
	{
		Picture = 0,
		PictureImage = 1,
		PictureClip = 2,
		/// <summary>
		/// ByCurrent and CheckClbrFormats are both 3, as are GDI, psDirect, psMem and the
		/// object-loading aliases.
		/// </summary>
		ByCurrent = 3,
        CheckClbrFormats = 3,
		BackPicture = 4,
		FillPattern = 5,
		MouseCursor = 6,
		EmbeddedImage = Picture,
		EnhancedMetafile = Picture,
		ExportArea = Picture,
		File = Picture,
		FileDefault = Picture,
		GDI = ByCurrent,
		/// <summary>
		/// ImgSrcClipboard equals PictureClip 2, but psClipboard equals Picture 0.
		/// </summary>
		ImgSrcClipboard = PictureClip,
		MD_FROM_FILE = Picture,
		MD_FROM_OBJECT = ByCurrent,
		MD_PICTURE = Picture,
		Metafile = Picture,
		Normal = Picture,
		PicFromObject = Picture,
		Picture_File = Picture,
		Screen = Picture,
		TemplateFile = Picture,
		mdLoadFromObject = ByCurrent,
		mdSaveNormal = Picture,
		psClipboard = Picture,
		psDirect = ByCurrent,
		psMem = ByCurrent
	}
}
