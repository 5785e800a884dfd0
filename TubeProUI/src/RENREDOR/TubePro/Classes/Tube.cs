/*
 * Represents one tube: its position, size, links to its Row and Column, bend links to neighbouring
 * tubes, and a list of Inspection records. Defects, Classification, maxDefect, the wall-loss
 * values, Side and Code hold no data of their own; each reads and writes
 * Inspections[InspectionIndex], so changing InspectionIndex switches all of them to another
 * inspection's values at once. Binary reading and writing is handed to FileIO. Defect and
 * Inspection are nested here; a Defect keeps a reference to its Tube and reads the tube's row and
 * section when written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using RENREDOR.Classes.Static;
using System.IO;
using GUI.Views;
using System.Drawing;
using System.ServiceModel;
using devDept.Eyeshot.Entities;


namespace RENREDOR.TubePro.Classes
{
   public class Tube : Shape3D
    { 

        public bool IsPerimeterTube;
        /// <summary>
        /// Must be a valid index into Inspections; the forwarding properties below throw otherwise.
        /// </summary>
        public int InspectionIndex = 0;
        public bool GeometryUpdatedFlag;
        /// <summary>
        /// Setting replaces the list on the current inspection only.
        /// </summary>
        public List<Defect> Defects
        {
            get
            {
                return Inspections[InspectionIndex].Defects;
            }
            set
            {
                Inspections[InspectionIndex].Defects = value;
            }
        }

        public int Classification // col index for straight, row index for bent
        {
            get
            {
                return Inspections[InspectionIndex].CategoryIndex;
            }
            set
            {
                Inspections[InspectionIndex].CategoryIndex = value;
            }

        }
        public int maxDefect 
        {
            get
            {
                return Inspections[InspectionIndex].maxDefect;
            }
            set
            {
                Inspections[InspectionIndex].maxDefect = value;
            }
        }

        public double ThicknessWallLoss
        {
            get { return Inspections[InspectionIndex].ThicknessWallLoss; }
            set { Inspections[InspectionIndex].ThicknessWallLoss = value; }
        }

        public double PercentWallLoss
        {
            get { return Inspections[InspectionIndex].PercentWallLoss; }
            set { Inspections[InspectionIndex].PercentWallLoss = value; }
        }

        public int Side
        {
            get { return Inspections[InspectionIndex].Side; }
            set { Inspections[InspectionIndex].Side = value; }
        }
        public string Code
        {
            get { return Inspections[InspectionIndex].Code; }
            set { Inspections[InspectionIndex].Code = value; }
        }

        /// <summary>
        /// Position; Clone copies all three, and Row uses X and Y to find its extreme tubes.
        /// </summary>
        public double X, Y, Z;
        /// <summary>
        /// Set by Row.AddTube and Row.Clone; Defect.WriteToFile reads RowIndex and Section through
        /// it.
        /// </summary>
        public Row Row;
        public Column Column;

        /// <summary>
        /// Name of the property - Tube Index in Row
        /// </summary>
        public int TubeIndex;       
        /// <summary>
        /// Name of the property - Tube Index in Column
        /// </summary>
        public int RowIndex;
        

        /// <summary>
        /// The name of this property is Tube index in Column
        /// </summary>
        public int ColTubeIndex;        
        /// <summary>
        /// The name of this property is Row index in Column
        /// </summary>
        public int ColRowIndex;

        public int AssignedTubeIndex;
        public int AssignedRowIndex;
        public  int OrderedTubeIndex;
        public  int OrderedRowIndex;

        public TubeProUI.ShapeLayout.RowDirectionEnum RowDirection;
       
        public double Thickness ;
        public double OD;
        public bool Inspected;

        public int BendToRowIndex;
        public int BendToTubeIndex;
        public double BendRadius;
        public double BendAngle;
        public Tube BendToTube;
        public Tube BendFromTube;

        /// <summary>
        /// The parameterless constructor adds one entry, so index 0 has a target.
        /// </summary>
        public List<Inspection> Inspections = new List<Inspection>();


        public bool Visible = true;

        /// <summary>
        /// Default colour stored as a packed ARGB int.
        /// </summary>
        public int ColorARGB = System.Drawing.Color.Silver.ToArgb();

        internal double[,] MudIntersectionMatrix;
        internal double[,] MudBeforeBendAMatrix;
        internal double[,] MudAfterBendAMatrix;
        internal double[,] MudBeforeBendBMatrix;
        internal double[,] MudStraightTubeMatrix;


        internal double[,] SteamIntersectionMatrix;
        internal double[,] SteamBeforeBendAMatrix;
        internal double[,] SteamAfterBendAMatrix;
        internal double[,] SteamBeforeBendBMatrix;
        internal double[,] SteamStraightTubeMatrix;


        internal int Flag;
        internal bool AlignedtoGrid;


        /// <summary>
        /// Seeds Inspections with one empty record so that InspectionIndex 0 is valid from the
        /// start.
        /// </summary>
        public Tube()
        {
            Inspections.Add(new Inspection());
        }

        /// <summary>
        /// Adds no Inspection, so an entry has to be added before the Inspections-backed properties
        /// are used.
        /// </summary>
        public Tube(double diameter, double x, double y, double z)
        {
           
            X = x;
            Y = y;
            Z = z;
            OD = diameter;
        }

        /// <summary>
        /// Copies position, TubeIndex, Thickness, OD and Visible; the new tube gets a fresh empty
        /// Inspection through the parameterless constructor, so inspections, defects, row, column
        /// and bend links are not carried over.
        /// </summary>
        public Tube Clone()
        {
            return new Tube() { X = this.X, Y = this.Y, Z = this.Z,TubeIndex = this.TubeIndex, Thickness = this.Thickness, OD=this.OD, Visible = this.Visible};
        }
        /// <summary>
        /// FileIO does the work; the record layouts for all three methods live there.
        /// </summary>
        public void WriteToReportFile(BinaryWriter file)
        {
            FileIO.WriteToReportFile(this, file);
        }

        public void WriteToFile(BinaryWriter file)
        {
            FileIO.WriteToFile(this,file);
        }

        public void ReadFromFile(BinaryReader file)
        {
            FileIO.ReadFromFile(this, file);
        }
         #region Tube colouring

        internal BlockReference BlockReference;

        internal bool Selected;

        #endregion
            public class Defect
        {
            public Defect()
            {
            }

            /// <summary>
            /// Links the defect to its tube; WriteToFile reaches the row and section through this
            /// link.
            /// </summary>
            public Defect(Tube t)
            {
                this.Tube = t;
            }
            public Tube Tube;
            /// <summary>
            /// The name of this property is 'Index in Tube'
            /// </summary>
            public int DataRowIndex = -1;
            public int LegendCategory = -1;
            public double Location;
            public double Length=1;

            internal string Code;
            internal double Diameter;
            internal double Thickness;

            /// <summary>
            /// Writes a constant 1.0 as a double, then the index in tube, then the tube, row and
            /// section indexes taken through Tube, Tube.Row and Tube.Row.Section, all of which must
            /// be non-null, then the category, location and length.
            /// </summary>
            public void WriteToFile(BinaryWriter f)
            {
                double vs = 1;
                f.Write(vs); //vector status defines the status of the tube against which defect is recorded
                f.Write(DataRowIndex);  
                f.Write(Tube.TubeIndex);
                f.Write(Tube.Row.RowIndex);
                f.Write(Tube.Row.Section.Index);
                f.Write(LegendCategory);
                f.Write(Location);
                f.Write(Length);
            }

            /// <summary>
            /// Reads the same layout; the three locating ints are read and discarded, so this
            /// method does not set Tube and the caller has to link it.
            /// </summary>
            public void ReadFromFile(BinaryReader f)
            {
                double vs = f.ReadDouble();
                DataRowIndex = f.ReadInt32();
                f.ReadInt32();
                f.ReadInt32();
                f.ReadInt32();

                LegendCategory = f.ReadInt32();
                Location = f.ReadDouble();
                Length = f.ReadDouble();
            }
        }


            /// <summary>
            /// One inspection's results for a tube; Tube's forwarding properties read and write
            /// these fields through InspectionIndex.
            /// </summary>
            public class Inspection
            {

            
            public Inspection()
            {
            }

            public int maxDefect;
            public double ThicknessWallLoss;
            public double PercentWallLoss;
            public int Side;
            public string Code;
            /// <summary>
            /// Starts at -1 until a category is assigned.
            /// </summary>
            public int CategoryIndex = -1;
            public List<Defect> Defects = new List<Defect>();


        }
    }
}
