using System;

namespace WELRONEX.MetaDraw
{
    public class ChangeEventArgs : EventArgs
    {
        public ChangeEventArgs(ChangeType changeType)
        {
            ChangeType = changeType;
        }

        public ChangeType ChangeType { get; }
    }
}
