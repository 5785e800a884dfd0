/*
 * Holds a tube-layout model as plain public fields with no behavior. A T45Layout owns a list of
 * sections, one Bundle of shell, tubesheet, baffle and nozzle dimensions, and a separate
 * BoilerView section. Each section owns rows, each row owns tubes, and each tube owns defects. The
 * enums name the layout kinds, row and tube label styles, numbering order, displacement and
 * project kind.
 */
using System.Collections.Generic;
using RENREDOR.Classes.Objects;

namespace TmiFileImport
{
    public partial class T45Layout
    {
        /// <summary>
        /// Section.LayoutType uses these values and defaults to Regular.
        /// </summary>
        public enum TubefieldType
        {
            Regular,
            itl_hx,
            Bundle,
            Radial,
            Circular,
            BoilerBank,
            BundleSketch,
            FileSection,
            CopySection
        }
        public enum LineType
        {
            LineTypeNone,
            OnLeft,
            LeftMiddle,
            LeftRight,
            LeftMiddleRight,
            OnRight
        }
        public enum Texttype
        {
            TextTypeNone,
            rowNumber,
            RowTube,
            RowTubeCount,
            TubeCountOnly
        }
        /// <summary>
        /// Ascending is 0 and descending is 1, the same codes a section stores in its int
        /// numbering-order fields.
        /// </summary>
        public enum NumberOrder
        {
            Ascending,
            descending
        }
        public enum Displacement
        {
            NOT_DISPLACED,
            DISPLACED
        }
        public enum ProjectTypeConstants
        {
            Exchanger,
            Boiler
        }
        /// <summary>
        /// Shell, tubesheet, baffle and nozzle dimensions are floats, and counts and choices are
        /// ints; the nested enums list named choices, but the int fields are not typed with them.
        /// </summary>
        public class Bundle
        {
            public enum BaffleTypesConstants
            {
                bafNone,
                bafSingleSeg,
                bafDoubleSeg
            }
            public enum OrientationConstants
            {
                oriVertical,
                oriHorizontal,
                oriRadial
            }
            public enum ViewOrientationConstants
            {
                oriSide,
                oriTop,
                oriFront,
                oriBack,
                oriEnd
            }
            public enum LongOrientationConstants
            {
                oriLeft,
                oriRight,
                oriCenter
            }

            public bool IsUtube;
            public float ShellID;
            public float TubeLength;
            public float TubesheetThk;
            public float TubesheetDia;
            public int BaffleStartOri;
            public int BaffleNumBaffles;
            public float BaffleThk;
            public float BaffleInletSpace;
            public float BaffleCentralSpace;
            public float BaffleOutletSpace;
            public float BaffleDiameter;
            public int BaffleType;
            public int BaffleOrientation;
            public float BaffleCutInner;
            public float BaffleCutOuter;
            //Nozzle Data
            public int NozzleNumTop;
            public int NozzleNumBottom;
            public float NozzleTopDia;
            public float NozzleBottomDia;
            public int NozzleTopAlignment;
            public int NozzleBottomAlignment;
            public int ViewOrientation;
            public float NozzlePosLeft;
            public float NozzlePosRight;
        }
        /// <summary>
        /// Each Section also carries its own UnitSet.
        /// </summary>
        public int UnitSet;
        /// <summary>
        /// Starts empty, so a layout with no sections has a valid, zero-length list.
        /// </summary>
        public List<Section> Sections = new List<Section>();
        public Bundle TubeBundle = new Bundle();
        /// <summary>
        /// BoilerView is a separate Section and is not part of the Sections list.
        /// </summary>
        public Section BoilerView = new Section();
    }
}
