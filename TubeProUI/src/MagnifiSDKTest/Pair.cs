/*
 * Holds two signed 16-bit values, Real and Img, together as one value type.
 */
using System;

namespace MagnifiSDKTest
{
        public struct Pair
        {
                public System.Int16 Real;
                public System.Int16 Img;
        }
}
