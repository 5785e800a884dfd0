/*
 * Bit options for client-area size queries: NoScrollbars 1 and Pixels 2 combine, and Default sets
 * neither.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	[Description("Client sizes flags")]
	[Flags]
	public enum ClientFlags
	{
		Default = 0,
		Pixels = 2,
		NoScrollbars = 1
	}
}
