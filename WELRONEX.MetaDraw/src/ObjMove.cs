/*
 * Navigation commands for moving between objects, numbered 0 to 16, with alias names.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	[Description("Object move commands")]
	public enum ObjMove 
	{
		Next = 0,
		Prev = 1,
		First = 2,
		Last = 3,
		Parent = 4,
		FirstChild = 5,
		LastChild = 6,
		NextSelected = 7,
		PrevSelected = 8,
        /// <summary>
        /// The value 9 is unused, so FirstSelected is 10, not one past PrevSelected 8.
        /// </summary>
        FirstSelected = 10,
		LastSelected = 11,
		OpenContainer = 12,
		MainContainer = 13,
		FirstInCont = 14,
		LastInCont = 15,
		OpenObject = 16,
		/// <summary>
		/// Above is Prev and Below is Next.
		/// </summary>
		Above = Prev,
		Below = Next,
		Bottom = First,
		Forward = Next,
		MetaDrawest = First,
		ObjMoveChild = FirstChild,
		ObjMoveFirstAll = FirstChild,
		ObjMoveNext = Next,
		ObjMoveParent = Parent,
		Object = FirstInCont,
		WhiteList = FirstSelected,
		aGoDown = FirstChild,
		aGoRight = Next,
		omFirstChild = FirstChild,
		omNextSibling = Next
	}
}
