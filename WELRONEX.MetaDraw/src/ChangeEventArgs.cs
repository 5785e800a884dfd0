/*
 * Event data holding only the ChangeType, which is fixed at construction.
 */
using System;

namespace WELRONEX.MetaDraw
{
    public class ChangeEventArgs : EventArgs
    {
        public ChangeEventArgs(ChangeType changeType)
        {
            Type = changeType;
        }

        public ChangeType Type { get; }
    }
}
