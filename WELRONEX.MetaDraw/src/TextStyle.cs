/*
 * Text object styles 0 to 3, with alias names.
 */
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
		Boxed = 3,
		/// <summary>
		/// MDTS_Opaque and the MD_TEXT3D aliases other than NONE equal Boxed 3. Most other aliases,
		/// including mdTransparent, equal Standard 0.
		/// </summary>
		FREE = Standard,
		MDTS_Opaque = Boxed,
		MDTS_Transparent = Standard,
		MD_TEXT3D_3D = Boxed,
		MD_TEXT3D_NONE = Standard,
		MD_TEXT3D_RAISED = Boxed,
		NORMAL = Standard,
		SINGLELINESTACK = Standard,
		ScaledToText = Bounded,
		TxtStyleArial = Standard,
		Vector = Standard,
		Visible = Standard,
		mdBound = Bounded,
		mdTransparent = Standard,
		tsMultiLine = Multiline
	}
}
