/*
 * Reserved handle numbers for the Current property, with many aliases mapped onto them.
 */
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
        /// <summary>
        /// Null is 0, so an unset ObjHandle refers to it, as do aliases such as None and ObjNone.
        /// </summary>
        Null = 0,
        Container = 1,
		Selected = 2,
		SelAttr = 3,
		/// <summary>
		/// CurrAttr, Current and Default are all 4, so the three names select the same handle, as
		/// do aliases such as PAGE and Text.
		/// </summary>
		CurrAttr = 4,
        Current = 4,
		MainContainer = 5,
		Image = 6,
        /// <summary>
        /// Valid 10 stands apart from the 0 to 6 reserved handles; objh_top names it too.
        /// </summary>
        Valid = 10,
        Default = 4,
        Element = CurrAttr,
        First = MainContainer,
        MD_CURRENT = CurrAttr,
        MD_PICTURE = MainContainer,
        None = Null,
        NullHandle = Null,
        OBJ_STATICGROUP = CurrAttr,
        ObjAll = MainContainer,
        ObjAllFirst = MainContainer,
        ObjAllNull = Null,
        ObjDefault = CurrAttr,
        ObjHandleNull = Null,
        ObjLights = Container,
        ObjNone = Null,
        ObjSel = Selected,
        ObjStartTag = Null,
        PAGE = CurrAttr,
        Text = CurrAttr,
        mdCurObjNew = CurrAttr,
        mdCurObjParent = MainContainer,
        mdObjFirst = CurrAttr,
        msNew = Selected,
        objh_nil = Null,
        objh_top = Valid,
        objh_topmost = MainContainer,
        osm_MousePolyline = Selected
	}
}
