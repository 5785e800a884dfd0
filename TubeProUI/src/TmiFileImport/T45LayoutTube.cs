/*
 * One tube within a row, with a back-reference to its Row, several index schemes (running, real
 * row, tube, assigned, column), a position, inspection results such as code, percent loss and wall
 * values, and its own defects and variables. DefectIndex starts at -1, the assigned and column
 * indexes start at 0, and both collections start empty.
 */
using System;
using System.Collections.Generic;

namespace TmiFileImport
{
    partial class T45Layout
    {
        public class Tube
        {
            public Row Row;

            public int Index;
            public int RealRowIndex;
            public int TubeIndex;

            public int RowIndex;
            public float X;

            public float Y;
            public int StartPosition;
            public bool Visible;

            public float Diameter;
            public int Category;
            public string Code;
            public string Comment;
            public string Section;
            public float PercentLoss;
            public float NominalWall;
            public float ActualWallLoss;
            public float RemainingWall;
            public string DisplayRowIndex;
            public string DisplayTubeIndex;
            public int AssignedRowIndex = 0;
            public int AssignedTubeIndex = 0;
            public int ColTubeIndex = 0;
            public int DefectIndex = -1;
            public List<Defect> Defects = new List<Defect>();
            public Dictionary<string, TMIProjectFile.VARIABLEDATA> Variables = new Dictionary<string, TMIProjectFile.VARIABLEDATA>();
        }
    }
}
