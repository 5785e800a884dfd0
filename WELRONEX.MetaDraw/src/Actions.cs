/*
 * Names the drawing actions exposed to COM clients. Several alias names share an action's number.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
    [Description("Action types")]
	public enum Actions
	{
		Ungroup = 1,
        /// <summary>
        /// Group is 0, so a default or zero-initialized Actions value means Group, not Ungroup.
        /// </summary>
        Group = 0,
		SendBack = 2,
		MoveFront = 3,
		OneDown = 4,
		OneUp = 5,
		FlipHorz = 6,
		FlipVert = 7,
		RotateLeft = 8,
		RotateRight = 9,
		ImageInsert = 10,
		ImageCopy = 11,
		ImagePicture = 12,
		ImageSwap = 13,
		Duplicate = 14,
		MDA_ADJUST = MoveFront,
		MirrorHorz = FlipHorz,
		MirrorVert = FlipVert,
		PictureStart = ImagePicture,
		SendToBack = SendBack,
		SendToFront = MoveFront,
		acSendToBack = SendBack
	}
}
