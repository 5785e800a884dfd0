/*
 * Export progress states; Finish is 0 and therefore the value of an unset state.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
    [Description("Constants used in the ExportState event parameter")]
	public enum ExportState
	{
        Finish = 0,
        Start = 1,
        Process = 2,
        Skip = 3
	}
}
