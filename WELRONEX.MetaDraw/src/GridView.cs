/*
 * Grid placement choices; Visible is the same value as Under (1), and None is 0.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	[Description("Constants determine grid view")]
	public enum GridView 
	{
        None = 0,
		Under = 1,
		Above = 2,
        Visible = Under
	}
}
