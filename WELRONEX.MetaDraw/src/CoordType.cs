/*
 * Coordinate modifiers; LogicLocal, Pixels and Rotated are bits, and every alias except Device and
 * pixels is 0.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	[Description("Coordinates modificators")]
	[Flags]
	public enum CoordType
	{
		Logic = 0,
		LogicLocal = 2,
		Pixels = 4,
		/// <summary>
		/// Rotated 512 can be added to Pixels 4, giving 516.
		/// </summary>
		Rotated = 512,
		CM_Logical = Logic,
		Device = Pixels,
		Logical = Logic,
		PaperCoord = Logic,
		WC = Logic,
		World = Logic,
		ctLogical = Logic,
		inches = Logic,
		mdPaper = Logic,
		mmLP = Logic,
		pixels = Pixels
	}
}
