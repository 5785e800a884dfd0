using System;

namespace WELRONEX.MetaDraw
{
    public class HotSpotEventArgs : EventArgs
    {
        public HotSpotEventArgs(int x, int y, HotSpot state)
        {
            X = x;
            Y = y;
            State = state;
        }

        public int X { get; }

        public int Y { get; }

        /// <summary>Handlers may change the state; the control hands it back to the engine.</summary>
        public HotSpot State { get; set; }
    }
}
