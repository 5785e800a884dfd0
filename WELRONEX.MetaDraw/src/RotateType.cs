/*
 * Rotation directions with implicit values 0, 1 and 2, so reordering the members changes their
 * numbers.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
    [Description("Rotation types")]
	public enum RotateType
	{
		ToLeft,
		ToRight,
		To180
	}
}
