using System;

namespace WELRONEX.MetaDraw
{
    public class ExportEventArgs : EventArgs
    {
        public ExportEventArgs(int number, ExportState state)
        {
            Number = number;
            State = state;
        }

        public int Number { get; }

        /// <summary>Handlers may change the state; the control hands it back to the engine.</summary>
        public ExportState State { get; set; }
    }
}
