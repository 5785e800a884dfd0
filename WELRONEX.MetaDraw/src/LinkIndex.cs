/*
 * Selects a link end or part. Both is 3, a separate code rather than Start | End, which would be
 * 1.
 */
using System;
using System.Runtime.InteropServices;        // For the interop attributes
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    [ComVisibleAttribute(true)]
	[Description("Object move commands")]
	public enum LinkIndex 
	{
		Start = 0,
		End = 1,
		Label = 2,
		Both = 3,
		Center = 4,
		FromLink = Start,
		LinkBoth = Both,
		LinkEnd = End,
		LinkStart = Start,
		MD_LINK1_INDEX = Start,
		ModificationFlags = Both,
		NORMAL_LINK = Start,
		mdFirstLink = Start,
		mdLastLink = End
	}
}
