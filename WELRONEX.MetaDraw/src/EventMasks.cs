/*
 * Mask bits choosing which notifications fire. HitObject 1 and OnHotspot 2 cover hits, and the
 * higher bits cover change kinds.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	[Description("Constants for events mask")]
    [Editor(typeof(EnumFlagsEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[Flags]
	public enum EventMasks
	{
		None = 0,
		/// <summary>
		/// Each change bit is 1 shifted by the ChangeType number plus 3, e.g. Moved 3 gives 1
		/// &lt;&lt; 6 = 64.
		/// </summary>
		Select = 16,
		ObjectAdded = 32,
		ObjectMoved = 64,
		ObjectResized = 128,
		ObjectOpen = 256,
		ObjectChanged = 512,
		ObjectDeleted = 1024,
		ObjectGrouped = 2048,
		ObjectUngrouped = 4096,
		ObjectRotated = 8192,
		ObjectCompleted = 16384,
		ObjectEdited = 32768,
		ObjectCancel = 65536,
		HitObject = 1,
		OnHotspot = 2,
		All = -1,
		emAll = All,
		emobjChanged = ObjectChanged,
		/// <summary>
		/// The em pre and post aliases are 0 and enable nothing.
		/// </summary>
		empostCopySelection = None,
		empostDrawObj = None,
		empostPasteClipboard = None,
		empreCopySelection = None,
		empreDrawObj = None,
		enableChangeSetting = None,
		mdAllEventMask = All,
		mdNoEvents = None,
		mmAll = All,
		none = None
	}
}
