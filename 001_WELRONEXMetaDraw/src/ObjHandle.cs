using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
    [Description("Reserved handles for the Current property")]
	public enum ObjHandle
	{
        Null = 0,
        Container = 1,
		Selected = 2,
		SelAttr = 3,
		CurrAttr = 4,
        Current = 4,
		MainContainer = 5,
		Image = 6,
        Valid = 10,
        Default = 4
	}
}
