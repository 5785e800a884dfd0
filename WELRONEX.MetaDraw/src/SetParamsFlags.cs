/*
 * Parameter options. LocalLogic 2 and Pixels 4 choose coordinates, Add 16 is a separate bit, and
 * SET_IGNORECONS is 0.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
    [Description("Set params flags")]
	[Flags]
	public enum SetParamsFlags
	{
		Logical = 0,
		LocalLogic = 2,
		Pixels = 4,
		Add = 16,
		SET_IGNORECONS = Logical
	}
}
