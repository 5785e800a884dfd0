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
		ByCurrent = 3,
        CheckClbrFormats = 3,
		BackPicture = 4,
		FillPattern = 5,
		MouseCursor = 6
	}
}
