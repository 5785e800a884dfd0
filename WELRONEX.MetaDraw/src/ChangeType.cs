/*
 * Kinds of change reported by the Change notification, numbered 0 to 13, with alias names mapped
 * onto them.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
    [Description("Constants used in the Change event parameter")]
	public enum ChangeType
	{
        None = 0,
        Selection = 1,
        Added = 2,
        Moved = 3,
        Resized = 4,
        Open = 5,
        Changed = 6,
        Deleted = 7,
        Grouped = 8,
        Ungrouped = 9,
        Rotated = 10,
        Completed = 11,
        Edited = 12,
        Canceled = 13,
        /// <summary>
        /// Aliases map by number, not by meaning: ChangeText is Added (2) and ChangePen is
        /// Completed (11).
        /// </summary>
        Change = Changed,
        ChangeBounds = Resized,
        ChangeFont = Edited,
        ChangePen = Completed,
        ChangeText = Added,
        ChangeRotate = Rotated,
        SelectionChanged = Selection
	}
}
