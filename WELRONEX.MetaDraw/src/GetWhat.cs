/*
 * Its only member reuses ObjHandle.MainContainer's value, so both convert to the same integer.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
    [Description("Which objects a Current handle gets")]
    public enum GetWhat
    {
        VisibleFirst = ObjHandle.MainContainer
    }
}
