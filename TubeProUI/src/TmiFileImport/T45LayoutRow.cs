/*
 * One row of tubes in a section, with a back-reference to that section, indexes, a position and
 * its own tube list.
 */
using System;
using System.Collections.Generic;

namespace TmiFileImport
{
    public partial class T45Layout
    {
        public class Row
        {
            public T45Layout.Section Section;
            public int Index;
            public int RowIndex;
            public float X;
            public float Y;
            public List<Tube> Tubes = new List<Tube>();
        }
    }
}
