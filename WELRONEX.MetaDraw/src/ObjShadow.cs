/*
 * Shadow styles from None 0 through Solid 3; None is the default value.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	[Description("Object's shadow styles")]
	public enum ObjShadow 
	{
		None = 0,
		Light = 1,
		Normal = 2,
		Solid = 3
	}
}
