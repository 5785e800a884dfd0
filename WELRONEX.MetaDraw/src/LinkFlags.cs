/*
 * Link drawing bits; Short 2, Filled 4 and Inverted 8 combine, and mdLinkLength and mdLinkWidth
 * both name Filled.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	[Description("Link style flags")]
    [Editor(typeof(EnumFlagsEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[Flags]
	public enum LinkFlags
	{
		None = 0,
		Short = 2,
		Filled = 4,
		Inverted = 8,
		LinkReverseNormal = Inverted,
		mdLinkCustom = None,
		mdLinkLength = Filled,
		mdLinkWidth = Filled
	}
}
