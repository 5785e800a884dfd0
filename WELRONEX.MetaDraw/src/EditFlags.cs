/*
 * Editing permissions and behaviours as combinable bits, from Select 1 up to SelShiftEx 65536,
 * plus many alias names.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	[Description("Constants for editing flags")]
    [Editor(typeof(EnumFlagsEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[Flags]
	public enum EditFlags
	{
		None = 0,
		Select = 1,
		Open = 64,
		SelShift = 2,
		SelGroup = 4,
		DrawSceleton = 8,
		Resize = 32,
		Move = 16,
		KeepRatio = 128,
		KeepObject = 256,
		EditShape = 512,
		DontScroll = 1024,
		PolyFreeHand = 2048,
		AutoLink = 4096,
		FreeLink = 8192,
		NoNullLink = 16384,
		AutoRoute = 32768,
		SelShiftEx = 65536,
		/// <summary>
		/// All is -1 with every bit set, so it also covers bits above SelShiftEx; LockAll and
		/// mdAllEditFlags name the same value.
		/// </summary>
		All = -1,
		AllDefaultEditFlags = All,
		CanMove = Move,
		CanResize = Resize,
		CanSize = EditShape,
		DeleteObjects = KeepObject,
		LockAll = All,
		MD_EDIT_NONE = None,
		/// <summary>
		/// Aliases reuse existing bits: NoBox is DrawSceleton (8) and NoRotate is KeepRatio (128),
		/// so setting one sets the other.
		/// </summary>
		NoBox = DrawSceleton,
		NoPoints = EditShape,
		NoRotate = KeepRatio,
		ObjectEdit = EditShape,
		PageBgIsMovable = Move,
		PageBgIsSizeable = Resize,
		ResizeObjects = Resize,
		RightClickSelect = SelShiftEx,
		efGrabResize = Resize,
		efGrabRotate = KeepRatio,
		efShapeChange = EditShape,
		mdAllEditFlags = All,
		mdEditMove = Move,
		mdEditRect = Resize,
		mdEditSize = EditShape
	}
}
