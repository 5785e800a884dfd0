/*
 * Link routing choice: Straight 0, the default, or Segmented 1.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	[Description("Action types")]
	public enum LinkType
	{
		Straight = 0,
		Segmented = 1
	}
}
