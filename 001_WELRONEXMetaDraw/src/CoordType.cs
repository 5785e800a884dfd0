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
		Rotated = 512
	}
}
