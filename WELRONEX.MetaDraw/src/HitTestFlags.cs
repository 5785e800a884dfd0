/*
 * Hit-test options sharing bit positions with FindTagsFlags, with Logical at 4096 where
 * FindTagsFlags has Exact.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
    [Description("Hit Test options")]
    [Editor(typeof(EnumFlagsEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[Flags]
	public enum HitTestFlags
	{
		First = 0,
		Cursor = 1,
		HotSpot = 2,
		Click = 4,
		WebURL = 8,
		Selected = 16,
		Visible = 32,
        Logical = 4096,
        Select = 16384,
        /// <summary>
        /// Deselect 16400 includes both Select 16384 and Selected 16.
        /// </summary>
        Deselect = 16400,
        Recurse = 1024,
		Next = 256,
		Current = 512,
		Invert = 2048,
		HitTestEdit = Click
	}
}
