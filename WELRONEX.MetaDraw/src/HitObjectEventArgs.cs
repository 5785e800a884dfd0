/*
 * Event data holding a point's X and Y, both fixed at construction.
 */
using System;

namespace WELRONEX.MetaDraw
{
    public class HitObjectEventArgs : EventArgs
    {
        public HitObjectEventArgs(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; }

        public int Y { get; }
    }
}
