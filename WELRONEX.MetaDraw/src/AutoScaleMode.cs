/*
 * Scaling modes for the drawing view; most names are aliases for the four base modes 0 to 3.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	[Description("Constants determine scaling mode")]
	public enum AutoScaleMode
	{
		/// <summary>
		/// User is 0, so an unset AutoScaleMode is User, which Custom and Zoom also name.
		/// </summary>
		User = 0,
		Resize = 1,
		FitToWindow = 2,
		Original = 3,
		Custom = User,
		Erect = Original,
		Fit = FitToWindow,
		KeepAspectRatio = FitToWindow,
		Normal = Original,
		Zoom = User,
		asScaleDownOnly = Resize,
		asZoomToFit = FitToWindow
	}
}
