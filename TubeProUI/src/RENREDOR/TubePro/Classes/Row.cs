/*
 * Models one row of tubes: its position, section, start position, an ordered list of Tube objects,
 * and two boiler tube-end settings (mud side and steam side). Tubes join through AddTube, which
 * numbers them and links each one back to the row, and ReadFromFile uses that same path when
 * rebuilding tubes from a stream. Binary persistence is split in two: WriteToFile and ReadFromFile
 * handle the core record and its tubes, while the extra-data methods handle numbered optional
 * blocks that must be read with the same index, in the same order, after the core record.
 * GetBoilerData and SetBoilerData copy tube-end settings between rows value by value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RENREDOR.Classes.Static;   
using RENREDOR.TubePro.Classes;

namespace RENREDOR.TubePro.Classes
{
    public class Row
    {
        /// <summary>
        /// Row position; Clone copies it, and WriteToFile and ReadFromFile store it first, as two
        /// doubles.
        /// </summary>
        public double X;
        public double Y;
        /// <summary>
        /// Stamped onto each tube by AddTube at the moment the tube is added, so changing it later
        /// does not update tubes already in the list.
        /// </summary>
        public int RowIndex;
        /// <summary>
        /// Not written by WriteToFile and not copied by Clone.
        /// </summary>
        public int AssignedRowIndex;
        /// <summary>
        /// Shared by reference in Clone; ReadFromFile and WriteToFile both use Section.Name, so it
        /// must be set before either is called.
        /// </summary>
        public Section Section;
        public string DisplayIndex;
        public StartPositionEnum StartPosition;
      
        /// <summary>
        /// Builds a new row with cloned tubes, the same position, section and start position;
        /// RowIndex, AssignedRowIndex, DisplayIndex and the tube-end settings are not copied, so
        /// the clone keeps its defaults for those.
        /// </summary>
        public Row Clone()
        {
            Row row = new Row();
            foreach (Tube t in Tubes)
            {
                Tube tnew = t.Clone();
                // Tubes are appended directly instead of through AddTube, so each clone keeps the
                // TubeIndex copied by Tube.Clone rather than being renumbered; the back link to
                // the new row is set here by hand.
                tnew.Row =  row;
                row.Tubes.Add(tnew);
            }
            row.X = this.X;
            row.Y = this.Y;
            row.Section = this.Section;
            row.StartPosition = StartPosition;
            return row;
        }

        public List<Tube> Tubes = new List<Tube>();

        /// <summary>
        /// Numbers from the last tube rather than from the count: with tubes indexed 1, 2 and 5,
        /// the new tube gets 6, and a tube added to an empty row gets 1. The tube also takes the
        /// row's current RowIndex and a back reference, and is returned so callers can chain on it,
        /// as ReadFromFile does.
        /// </summary>
        public Tube AddTube(Tube t)
        {
            
            if (Tubes.Count > 0)
            {
                t.TubeIndex = Tubes[Tubes.Count - 1].TubeIndex + 1;
            }
            else
                t.TubeIndex = 1;
            
            
            Tubes.Add(t);
            t.RowIndex = this.RowIndex;

            t.Row = this;
            return t;
        }

        /// <summary>
        /// Adds in list order, so the indices continue from the current last tube.
        /// </summary>
        public void AddRange(List<Tube>range)
        {
            foreach (Tube t in range)
                AddTube(t);
        }

        /// <summary>
        /// Largest Y wins; on ties the earliest tube in the list is kept because the comparison is
        /// strict. An empty list makes Tubes[0] throw, which the catch turns into null, so callers
        /// must handle null.
        /// </summary>
        public Tube BottomMostTube
        {
            get
            {
                try
                {
                    Tube tBot = Tubes[0];
                    foreach (Tube t in Tubes)
                        tBot = (t.Y > tBot.Y) ? t : tBot;

                    return tBot;
                }
                catch
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Same scan as BottomMostTube but keeps the smallest Y; null when the row is empty.
        /// </summary>
        public Tube TopMostTube
        {
            get
            {
                try
                {
                    Tube tBot = Tubes[0];
                    foreach (Tube t in Tubes)
                        tBot = (t.Y < tBot.Y) ? t : tBot;

                    return tBot;
                }
                catch
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Smallest X, earliest on ties; null when the row is empty.
        /// </summary>
        public Tube LeftMostTube
        {
            get
            {
                try
                {
                    Tube tBot = Tubes[0];
                    foreach (Tube t in Tubes)
                        tBot = (t.X < tBot.X) ? t : tBot;

                    return tBot;
                }
                catch
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Largest X, earliest on ties; null when the row is empty.
        /// </summary>
        public Tube RightMostTube
        {
            get
            {
                try
                {
                    Tube tBot = Tubes[0];
                    foreach (Tube t in Tubes)
                        tBot = (t.X > tBot.X) ? t : tBot;
                    return tBot;
                }
                catch
                {
                    return null;
                }
            }
        }

        public int TubeCount
        {
            get { return Tubes.Count; }
        }

        

        /// <summary>
        /// Record layout: X, Y, RowIndex, section name, DisplayIndex, StartPosition as an int, tube
        /// count, then each tube's own record. ReadFromFile reads in exactly this order, so a
        /// change here must be made there too. AssignedRowIndex and the tube-end settings are not
        /// part of this record.
        /// </summary>
        public void WriteToFile(System.IO.BinaryWriter file)
        {
            file.Write(X);
            file.Write(Y);
            file.Write(RowIndex);
            FileHandlingFunctions.WriteString(file, Section.Name);
            FileHandlingFunctions.WriteString(file, DisplayIndex);
            file.Write((int)StartPosition);
            file.Write(Tubes.Count);
            foreach (Tube t in Tubes)
                    t.WriteToFile(file);
        }

        /// <summary>
        /// Writes one optional block chosen by index: 1 for both tube ends, 2 for the per-tube
        /// grid-alignment flags; any other index writes nothing. ReadExtraDataFromFile must be
        /// called with the same index in the same order.
        /// </summary>
        public void WriteExtraDataToFile(System.IO.BinaryWriter file, int index)
        {
            switch (index)
            {
                case 1:
                    file.Write((int)MudSide_TubeEnd.TubeEndType);
                    file.Write(MudSide_TubeEnd.Offset);
                    file.Write(MudSide_TubeEnd.BendRadius);
                    file.Write(MudSide_TubeEnd.LengthBeforeBendA);
                    file.Write(MudSide_TubeEnd.LengthBeforeBendB);
                    file.Write(MudSide_TubeEnd.SwageStraightLength);
                    file.Write(MudSide_TubeEnd.SwageConicalLength);
                    file.Write(MudSide_TubeEnd.SwageTubeOd);
                    file.Write(MudSide_TubeEnd.TubeInsertFromId);
                    
                    file.Write(MudSide_TubeEnd.AngleA);
                    file.Write(MudSide_TubeEnd.AngleB);
                    // BendRadius is written a second time at the end of each tube-end block, and
                    // the reader reads it at both positions, so the two layouts have to keep this
                    // exact sequence for the stream to line up.
                    file.Write(MudSide_TubeEnd.BendRadius);
                    
                    file.Write((int)SteamSide_TubeEnd.TubeEndType);
                    file.Write(SteamSide_TubeEnd.Offset);
                    file.Write(SteamSide_TubeEnd.BendRadius);
                    file.Write(SteamSide_TubeEnd.LengthBeforeBendA);
                    file.Write(SteamSide_TubeEnd.LengthBeforeBendB);
                    file.Write(SteamSide_TubeEnd.SwageStraightLength);
                    file.Write(SteamSide_TubeEnd.SwageConicalLength);
                    file.Write(SteamSide_TubeEnd.SwageTubeOd);
                    file.Write(SteamSide_TubeEnd.TubeInsertFromId);
                    
                    file.Write(SteamSide_TubeEnd.AngleA);
                    file.Write(SteamSide_TubeEnd.AngleB);
                    file.Write(SteamSide_TubeEnd.BendRadius);
                    break;

                case 2:
                    // The count comes before the flags, followed by one bool per tube in list
                    // order.
                    file.Write(Tubes.Count);
                    foreach(Tube t in Tubes)
                    {
                        file.Write(t.AlignedtoGrid);
                    }
                    break;

                    
            }
        }

        public void WriteToReportFile(System.IO.BinaryWriter file)
        {
            file.Write(Tubes.Count);
            foreach (Tube t in Tubes)
                    t.WriteToReportFile(file);
        }

        /// <summary>
        /// Rebuilds the row from the layout written by WriteToFile. RowIndex is read before the
        /// tubes so that AddTube stamps the right value on each; each tube is numbered by AddTube
        /// and then reads its own record. Tubes are appended to any already in the list.
        /// </summary>
        public void ReadFromFile(System.IO.BinaryReader file)
        {
            X = file.ReadDouble();
            Y = file.ReadDouble();
            RowIndex = file.ReadInt32();
            // Writes into the existing Section object rather than creating one, so Section must be
            // set, and the new name is seen by everything else holding that object.
            Section.Name = FileHandlingFunctions.ReadString(file);
            DisplayIndex = FileHandlingFunctions.ReadString(file) ;
            StartPosition = (StartPositionEnum)file.ReadInt32();
            int count = file.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                AddTube(new Tube()).ReadFromFile(file);
            }
        }


        /// <summary>
        /// Mirror of WriteExtraDataToFile for the same index; fields are read in the order they
        /// were written.
        /// </summary>
        public void ReadExtraDataFromFile(System.IO.BinaryReader file, int index)
        {
            switch (index)
            {
                case 1:
                    MudSide_TubeEnd.TubeEndType = (BoilerTubeEndType)file.ReadInt32();
                    MudSide_TubeEnd.Offset = file.ReadDouble();
                    MudSide_TubeEnd.BendRadius = file.ReadDouble();
                    MudSide_TubeEnd.LengthBeforeBendA = file.ReadDouble();
                    MudSide_TubeEnd.LengthBeforeBendB = file.ReadDouble();
                    MudSide_TubeEnd.SwageStraightLength = file.ReadDouble();
                    MudSide_TubeEnd.SwageConicalLength = file.ReadDouble();
                    MudSide_TubeEnd.SwageTubeOd = file.ReadDouble();
                    MudSide_TubeEnd.TubeInsertFromId = file.ReadDouble();
                    MudSide_TubeEnd.AngleA = file.ReadDouble();
                    MudSide_TubeEnd.AngleB = file.ReadDouble();
                    // Second BendRadius value in the block; it overwrites the value read above.
                    MudSide_TubeEnd.BendRadius = file.ReadDouble();
                    

                    SteamSide_TubeEnd.TubeEndType = (BoilerTubeEndType)file.ReadInt32();
                    SteamSide_TubeEnd.Offset = file.ReadDouble();
                    SteamSide_TubeEnd.BendRadius = file.ReadDouble();
                    SteamSide_TubeEnd.LengthBeforeBendA = file.ReadDouble();
                    SteamSide_TubeEnd.LengthBeforeBendB = file.ReadDouble();
                    SteamSide_TubeEnd.SwageStraightLength = file.ReadDouble();
                    SteamSide_TubeEnd.SwageConicalLength = file.ReadDouble();
                    SteamSide_TubeEnd.SwageTubeOd = file.ReadDouble();
                    SteamSide_TubeEnd.TubeInsertFromId = file.ReadDouble();
                    SteamSide_TubeEnd.AngleA = file.ReadDouble();
                    SteamSide_TubeEnd.AngleB = file.ReadDouble();
                    SteamSide_TubeEnd.BendRadius = file.ReadDouble();
                    break;

                case 2:

                    // The stored count is read to keep the stream aligned, but the loop runs over
                    // the tubes already in the row, so ReadFromFile must have loaded them first
                    // and their number must match the written count.
                    int tubeCount = file.ReadInt32();
                    foreach(Tube t in Tubes)
                    {
                        t.AlignedtoGrid = file.ReadBoolean();
                    }
                    break;

            }
        }

        public enum BoilerTubeEndType { StraightOneBend_Steam, StraightTwoBend_Steam, SwageOneBend_Steam, SwageTwoBend_Steam,
                                        StraightOneBend_Mud, StraightTwoBend_Mud, SwageOneBend_Mud, SwageTwoBend_Mud}

        /// <summary>
        /// Settings for one end of the row's tubes; the constructor sets only the end type, leaving
        /// every dimension at zero.
        /// </summary>
        public class BoilerTubeEnd
        {
            public BoilerTubeEnd(BoilerTubeEndType side) { TubeEndType = side; }
            public BoilerTubeEndType TubeEndType;
            public double Offset = 0;
            public double BendRadius = 0;
            public double LengthBeforeBendA = 0;
            public double LengthBeforeBendB = 0;
            public double SwageStraightLength = 0;
            public double SwageConicalLength = 0;
            public double SwageTubeOd = 0;
            public double TubeInsertFromId = 0;
            public double AngleA = 0;
            public double AngleB = 0;
            public double StraightTubeLength;
            internal double IntersectionAngle;
            /// <summary>
            /// Multiplies every length by m: with m = 2, an Offset of 10 becomes 20. AngleA, AngleB
            /// and IntersectionAngle are left as they are, and calling this twice applies the
            /// factor twice.
            /// </summary>
            internal void ConvertUnits(double m)
            {
                Offset *= m;
                BendRadius *= m;
                LengthBeforeBendA *= m;
                LengthBeforeBendB *= m;
                SwageStraightLength *= m;
                SwageConicalLength *= m;
                SwageTubeOd *= m;
                TubeInsertFromId *= m;
                StraightTubeLength *= m;
            }
        }

          
        
        /// <summary>
        /// Each row owns its two tube-end objects; GetBoilerData and SetBoilerData move values
        /// between them instead of sharing the objects.
        /// </summary>
        public BoilerTubeEnd MudSide_TubeEnd = new BoilerTubeEnd(BoilerTubeEndType.StraightOneBend_Mud);
        public BoilerTubeEnd SteamSide_TubeEnd= new BoilerTubeEnd(BoilerTubeEndType.StraightOneBend_Steam);

        internal double BoilerStraightTubeLength;

        public enum StartPositionEnum { Normal, Displaced, OddRow, EvenRow }

        /// <summary>
        /// Copies this row's tube-end settings into r field by field, so r keeps its own objects;
        /// StraightTubeLength and IntersectionAngle are not copied.
        /// </summary>
        public void GetBoilerData(Row r)
        {
            r.SteamSide_TubeEnd.TubeEndType = SteamSide_TubeEnd.TubeEndType;
            r.SteamSide_TubeEnd.Offset = SteamSide_TubeEnd.Offset;
            r.SteamSide_TubeEnd.BendRadius = SteamSide_TubeEnd.BendRadius;
            r.SteamSide_TubeEnd.LengthBeforeBendA = SteamSide_TubeEnd.LengthBeforeBendA;
            r.SteamSide_TubeEnd.LengthBeforeBendB = SteamSide_TubeEnd.LengthBeforeBendB;
            r.SteamSide_TubeEnd.SwageStraightLength = SteamSide_TubeEnd.SwageStraightLength;
            r.SteamSide_TubeEnd.SwageConicalLength = SteamSide_TubeEnd.SwageConicalLength;
            r.SteamSide_TubeEnd.SwageTubeOd = SteamSide_TubeEnd.SwageTubeOd;
            r.SteamSide_TubeEnd.TubeInsertFromId = SteamSide_TubeEnd.TubeInsertFromId;
            r.SteamSide_TubeEnd.AngleA = SteamSide_TubeEnd.AngleA;
            r.SteamSide_TubeEnd.AngleB = SteamSide_TubeEnd.AngleB;
            r.SteamSide_TubeEnd.BendRadius = SteamSide_TubeEnd.BendRadius;

            r.MudSide_TubeEnd.TubeEndType = MudSide_TubeEnd.TubeEndType;
            r.MudSide_TubeEnd.Offset = MudSide_TubeEnd.Offset;
            r.MudSide_TubeEnd.BendRadius = MudSide_TubeEnd.BendRadius;
            r.MudSide_TubeEnd.LengthBeforeBendA = MudSide_TubeEnd.LengthBeforeBendA;
            r.MudSide_TubeEnd.LengthBeforeBendB = MudSide_TubeEnd.LengthBeforeBendB;
            r.MudSide_TubeEnd.SwageStraightLength = MudSide_TubeEnd.SwageStraightLength;
            r.MudSide_TubeEnd.SwageConicalLength = MudSide_TubeEnd.SwageConicalLength;
            r.MudSide_TubeEnd.SwageTubeOd = MudSide_TubeEnd.SwageTubeOd;
            r.MudSide_TubeEnd.TubeInsertFromId = MudSide_TubeEnd.TubeInsertFromId;
            r.MudSide_TubeEnd.AngleA = MudSide_TubeEnd.AngleA;
            r.MudSide_TubeEnd.AngleB = MudSide_TubeEnd.AngleB;
            r.MudSide_TubeEnd.BendRadius = MudSide_TubeEnd.BendRadius;
        }

        /// <summary>
        /// Same copy as GetBoilerData in the other direction, from r into this row.
        /// </summary>
        public void SetBoilerData(Row r)
        {
            SteamSide_TubeEnd.TubeEndType = r.SteamSide_TubeEnd.TubeEndType;
            SteamSide_TubeEnd.Offset = r.SteamSide_TubeEnd.Offset;
            SteamSide_TubeEnd.BendRadius = r.SteamSide_TubeEnd.BendRadius;
            SteamSide_TubeEnd.LengthBeforeBendA = r.SteamSide_TubeEnd.LengthBeforeBendA;
            SteamSide_TubeEnd.LengthBeforeBendB = r.SteamSide_TubeEnd.LengthBeforeBendB;
            SteamSide_TubeEnd.SwageStraightLength = r.SteamSide_TubeEnd.SwageStraightLength;
            SteamSide_TubeEnd.SwageConicalLength = r.SteamSide_TubeEnd.SwageConicalLength;
            SteamSide_TubeEnd.SwageTubeOd = r.SteamSide_TubeEnd.SwageTubeOd;
            SteamSide_TubeEnd.TubeInsertFromId = r.SteamSide_TubeEnd.TubeInsertFromId;
            SteamSide_TubeEnd.AngleA =r.SteamSide_TubeEnd.AngleA;
            SteamSide_TubeEnd.AngleB = r.SteamSide_TubeEnd.AngleB;
            SteamSide_TubeEnd.BendRadius = r.SteamSide_TubeEnd.BendRadius;

            MudSide_TubeEnd.TubeEndType = r.MudSide_TubeEnd.TubeEndType;
            MudSide_TubeEnd.Offset = r.MudSide_TubeEnd.Offset;
            MudSide_TubeEnd.BendRadius = r.MudSide_TubeEnd.BendRadius;
            MudSide_TubeEnd.LengthBeforeBendA = r.MudSide_TubeEnd.LengthBeforeBendA;
            MudSide_TubeEnd.LengthBeforeBendB = r.MudSide_TubeEnd.LengthBeforeBendB;
            MudSide_TubeEnd.SwageStraightLength = r.MudSide_TubeEnd.SwageStraightLength;
            MudSide_TubeEnd.SwageConicalLength = r.MudSide_TubeEnd.SwageConicalLength;
            MudSide_TubeEnd.SwageTubeOd = r.MudSide_TubeEnd.SwageTubeOd;
            MudSide_TubeEnd.TubeInsertFromId = r.MudSide_TubeEnd.TubeInsertFromId;
            MudSide_TubeEnd.AngleA = r.MudSide_TubeEnd.AngleA;
            MudSide_TubeEnd.AngleB = r.MudSide_TubeEnd.AngleB;
            MudSide_TubeEnd.BendRadius = r.MudSide_TubeEnd.BendRadius;
        }

    }
}
