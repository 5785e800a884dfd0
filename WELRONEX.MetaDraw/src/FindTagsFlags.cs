/*
 * Search options for tag lookups. Low bits filter by object state, and high bits control matching,
 * direction and selection.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
    [Description("Find Tags options")]
    [Editor(typeof(EnumFlagsEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[Flags]
	public enum FindTagsFlags
	{
		First = 0,
		Cursor = 1,
		HotSpot = 2,
		Click = 4,
		WebURL = 8,
		Selected = 16,
		Visible = 32,
        Exact = 4096,
        MatchCase = 8192,
        Select = 16384,
        /// <summary>
        /// Deselect is 16400, which is Select 16384 plus Selected 16, so it carries both bits.
        /// </summary>
        Deselect = 16400,
        Recurse = 1024,
		Next = 256,
		Current = 512,
		Invert = 2048,
		/// <summary>
		/// Many aliases are 0, the same as First, so they add no bits to a combination.
		/// </summary>
		BackToStart = First,
		FindFirst = First,
		FindNext = Next,
		FindStartTags = First,
		FromCurrent = First,
		FromEnd = First,
		NotFromCurrent = Next,
		PartialCompare = First,
		fstFind = Next,
		ftFindAll = First,
		ftFindNext = Next,
		ftNameMatch = Exact,
		mmTag = First,
		tvString = First
	}
}
