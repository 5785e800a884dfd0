/*
 * Exception carrying a COM-style HRESULT built from an error code and readable back through Code.
 */
using System;

namespace WELRONEX.MetaDraw
{
    public class CMetaDrawException : Exception
    {
        public CMetaDrawException(int errCode, string msg)
            : base(msg)
        {
            // A code with an empty high word becomes a failure HRESULT, e.g. 5 becomes 0x80040005;
            // other codes stay unchanged.
            if (((ushort)((uint)errCode >> 16)) == 0)
            {
                errCode = errCode | unchecked((int)0x80040000);
            }
            HResult = errCode;
        }

        public int Code
        {
            get { return this.HResult; }
        }

    }

}
