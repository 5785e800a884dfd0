/*
 * Hot-spot transition states; UserCursor -1 sits outside the 0 to 2 range of Enter, Leave and
 * Over.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
    [Description("Constants used in the OnHotSpot event parameter")]
	public enum HotSpot 
	{
		Enter = 0,
		Leave = 1,
        Over = 2,
		UserCursor = -1
	}
}
