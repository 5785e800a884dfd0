/*
 * One tube field of a layout, holding rotation, position, tube size, pattern and pitch, numbering
 * start and order, a layout kind, drum and bend dimensions for boiler-style layouts, and the rows
 * it owns. Numeric fields start at zero, flags at false and LayoutType at Regular, so an unset
 * value reads as zero. Layout points back to the owning T45Layout, and Rows holds the children,
 * whose Section field points back here.
 */
using System;
using System.Collections.Generic;

namespace TmiFileImport
{
    public partial class T45Layout
    {
        public class Section
        {
            public float Rotation = 0;
            public string Name;
            public int Index = 0;
            public float X = 0;
            public float Y = 0;
            public float TubeOD = 0;
            public float TubePattern = 0;
            public float TubePitch = 0;
            public float TubePitchLong = 0;
            /// <summary>
            /// These values line up with the NumberOrder enum, where Ascending is 0 and descending
            /// is 1.
            /// </summary>
            public int RowNumberOrder = 0; // 0=ascending 1=descending
            public int TubeNumberOrder = 0; // 0=ascending 1=descending
            public int RowStartNumber = 0;
            public int TubeStartNumber = 0;
            public float NominalWallThickness = 0;
            /// <summary>
            /// Regular is the default for a section whose kind is never set.
            /// </summary>
            public TubefieldType LayoutType = TubefieldType.Regular;
            public int UnitSet = 0;

            public float TopDrumDiameter = 0;
            public float BottomDrumDiameter = 0;
            public float DrumDistance = 0;
            public float TopDrumLeftStartAngle = 0;
            public float TopDrumRightStartAngle = 0;
            public float TopDrumRightEndAngle = 0;
            public float TopDrumLeftEndAngle = 0;
            public float BottomDrumLeftEndAngle = 0;
            public float BottomDrumRightEndAngle = 0;
            public float BottomDrumRightStartAngle = 0;
            public float BottomDrumLeftStartAngle = 0;
            public int ViewOrientation = 0;
            public float BottomDrumRowSpacing = 0;
            public float TopDrumRowSpacing = 0;
            public float BottomDrumLeftRowSpacing = 0;
            public float TopDrumLeftRowSpacing = 0;
            public float BottomDrumRightRowSpacing = 0;
            public float TopDrumRightRowSpacing = 0;
            public float BottomDrumLeftRowDist = 0;
            public float TopDrumLeftRowDist = 0;
            public float BottomDrumRightRowDist = 0;
            public float TopDrumRightRowDist = 0;
            public float TopStubLength = 0;
            public float TopStartAngle = 0;
            public float TopBendRadius = 0;
            public float TopAngleIncrement = 0;
            public float BottomStubLength = 0;
            public float BottomStartAngle = 0;
            public float BottomBendRadius = 0;
            public float BottomAngleIncrement = 0;
            public float TubeStraightLength = 0;
            public float TopBendLength = 0;
            public float BottomBendLength = 0;
            public bool RowsAreVertical = false;
            public bool UseAssignedRowIndex = false;
            /// <summary>
            /// Back-reference to the owner; it stays null until it is assigned.
            /// </summary>
            public T45Layout Layout;
            public string Description;

            public List<T45Layout.Row> Rows = new List<T45Layout.Row>();
        }
    }
}
