/*
 * Move options; Change 12288 is Set 4096 plus Check 8192, so it carries both bits.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	[Description("Clipboard Formats")]
	[Flags]
	public enum MoveFlags
	{
		Logical = 0,
		LocalLogic = 2,
		Pixels = 4,
		Set = 4096,
		Check = 8192,
		Change = 12288
	}
}
