/*
 * One recorded indication on a tube: its grid position, readings, code and text fields.
 * Tube.Defects holds a list of these, and each defect gets its own empty Variables map.
 */
using System;
using System.Collections.Generic;

namespace TmiFileImport
{
    public partial class T45Layout
    {
        public class Defect
        {
            public int Index;
            public int id;
            public string Zone;
            public int Row;
            public int Col;
            public float Volts;
            public float Deg;
            public float Percent;
            public int Side;
            public string code;
            public string Channel;
            public string Location;
            public string Extent;
            public string Comment;
            public string filename;
            public bool Visible;
            public Dictionary<string, TMIProjectFile.VARIABLEDATA> Variables = new Dictionary<string, TMIProjectFile.VARIABLEDATA>();
        }
    }
}
