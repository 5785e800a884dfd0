/*
 * Drawing styles for open containers; Full 0 is the default value.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	[Description("Constants for container drawing styles")]
	public enum OpenDrawStyle 
	{
		Full = 0,
		Container = 1,
		Hatched = 2
	}
}
