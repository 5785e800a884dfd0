using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
    [Description("Constants for the text object styles")]
	public enum TextStyle 
	{
		Standard = 0,
		Bounded = 1,
		Multiline = 2,
		Boxed = 3
	}
}
