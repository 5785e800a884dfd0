using System.Collections.Generic;
using System.Linq;

namespace TmiFileImport
{
    /// <summary>
    /// Bundle View
    /// </summary>
    public class BundleView
    {

        /// @summary Kept for backwards compatibility
        public bool IsUtube;
        /// <summary>
        /// This is kept for backwards compatibility
        /// </summary>
        public float ShellID;
        /// <summary>
        /// The dimensions carry no units here. They are read as plain floats and should all use the
        /// same unit.
        /// </summary>
        public float TubeLength;
        public float TubesheetThk;
        public float TubesheetDia;

        /// <summary>
        /// The numeric values are fixed because they match values stored in legacy files. Do not
        /// renumber them.
        /// </summary>
        public enum LongOrientationConstants
        {
            oriLeft = 0,
            oriRight = 1,
            oriCenter = 2
        };
        /// <summary>
        /// the Tube Baffles will start On their LongOrientationConstants --ori
        /// </summary>
        public LongOrientationConstants BaffleStartOri;
        /// <summary>
        /// the Number of Baffles
        /// </summary>
        public int BaffleNumBaffles;
        /// <summary>
        /// the BaffleThk
        /// </summary>
        public float BaffleThk;
        /// <summary>
        /// The Inlet space from the side of the TubeSheet
        /// </summary>
        public float BaffleInletSpace;
        /// <summary>
        /// Together with BaffleInletSpace and BaffleOutletSpace, these gaps place the baffles along
        /// the tube length.
        /// </summary>
        public float BaffleCentralSpace;
        public float BaffleOutletSpace;
        /// <summary>
        /// the BaffleDiameter
        /// </summary>
        public float BaffleDiameter;
        /// <summary>
        /// The numeric values are fixed because they match values stored in legacy files.
        /// </summary>
        public enum BaffleTypesConstants
        {
            bafNone = 0,
            bafSingleSeg = 1,
            bafDoubleSeg = 2
        };
        public BaffleTypesConstants BaffleType;
        public enum OrientationConstants
        {
            oriVertical = 0,
            oriHorizontal = 1,
            oriRadial = 2
        };

        public OrientationConstants BaffleOrientation;
        public float BaffleCutInner;
        public float BaffleCutOuter;

        /// <summary>
        /// the Number of Top Nozzles
        /// </summary>
        public int NozzleNumTop;
        /// <summary>
        /// The Number of Bottom Nozzles
        /// </summary>
        public int NozzleNumBottom;
        /// <summary>
        /// the Top Nozzle Diameter
        /// </summary>
        public float NozzleTopDia;
        /// <summary>
        /// the Bottom Nozzle Diameter
        /// </summary>
        public float NozzleBottomDia;
        /// <summary>
        /// the Nozzle Position from the Left
        /// </summary>
        public int NozzlePosLeft;
        /// <summary>
        /// the NozzlePosRight
        /// </summary>
        public float NozzlePosRight;
        public LongOrientationConstants NozzleTopAlignment;
        public LongOrientationConstants NozzleBottomAlignment;
        public enum ViewOrientationConstants
        {
            oriSide = 0,
            oriTop = 1,
            oriFront = 2,
            oriBack = 3,
            oriEnd = 4,
        };

        public ViewOrientationConstants ViewOrientation;

        /// <summary>
        /// Typed as object, so entries must be cast by whoever reads them.
        /// </summary>
        public List<object> Baffles;

        public int oglIndexFTS;
        public int oglIndexRTS;
        public bool VisibleFTS;
        public bool VisibleRTS;
    }
}
