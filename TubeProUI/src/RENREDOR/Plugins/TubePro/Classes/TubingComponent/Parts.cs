/*
 * Defines the parts of a tubing component: tube sheets, shell, drum, plates, flanges, bolts,
 * nozzles, supports, covers, heads, channels, shell ends and baffles, each a Shape3D holding its
 * dimensions. Persistence packs a part's fields into a BaseProperties bag of named custom
 * properties and writes or reads that bag through a BinaryWriter or BinaryReader. Composite parts
 * (Shell, Drum, ShellEnd) write their own bag and then call their child parts in a fixed order, so
 * each ReadFromFile must consume exactly what the matching WriteToFile produced, in the same
 * sequence. Init and Add methods pass the owning TubingComponent down to child parts.
 * Shell.SupportLocation3D then reads that component's tube sheets and measuring side to turn a
 * stored support location into an axial position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using GUI;
using GUI.Views;
using System.IO;

namespace RENREDOR.Plugins.TubePro.Classes.TubingComponent
{
    /// <summary>
    /// Holds only nested part types and has no members of its own.
    /// </summary>
    public class Parts
    {
        /// <summary>
        /// Tube sheet part that stores both a circular size (OD) and a rectangular outline
        /// (TopWidth, BottomWidth, Height), with Shape recording which one applies; X and Y are
        /// persisted offsets.
        /// </summary>
        public class TubeSheet : Shape3D
        {
            public RENREDOR.TubePro.Classes.TubingComponent Component;
            public enum TubeSheetLocationEnum { Front, Rear }
            /// <summary>
            /// Defaults to Front; Init derives Name from this value.
            /// </summary>
            public TubeSheetLocationEnum TubeSheetLocation = TubeSheetLocationEnum.Front;
            public double Thickness=2;
            public double OD=30;
            public Double X=0;
            public Double Y=0;
            public double TopWidth=30;
            public double BottomWidth=30;
            public double Height=30;
            public enum TubeSheetShapeEnum { Circular, Rectangular }
            public TubeSheetShapeEnum Shape=TubeSheetShapeEnum.Circular;
            /// <summary>
            /// Persisted under its own key, separate from TubeSheetLocation; a file without that
            /// key leaves it at false for a new instance.
            /// </summary>
            public bool IsRearTs = false;

            /// <summary>
            /// Stores the owner and sets Name from TubeSheetLocation, so TubeSheetLocation must be
            /// set before the call. A later ReadFromFile replaces Name with the stored value.
            /// </summary>
            public void Init(RENREDOR.TubePro.Classes.TubingComponent component)
            {
                Component = component;
                if (TubeSheetLocation == TubeSheetLocationEnum.Front)
                {
                    this.Name = "Front";
                }
                else
                {
                    this.Name = "Rear";
                }
            }
            /// <summary>
            /// Reads one property bag and copies each named value into its field; the keys must
            /// match those used by WriteToFile. Enum fields are restored by casting the stored
            /// integer.
            /// </summary>
            public void ReadFromFile(BinaryReader f)
            {
                BaseProperties aux = new BaseProperties();
                aux.ReadFromFile(f);
                X = aux.CustomProperty("X").DValue;
                Y = aux.CustomProperty("Y").DValue;
                Name = aux.CustomProperty("Name").Value;
                TubeSheetLocation = (TubeSheetLocationEnum)aux.CustomProperty("TubeSheetLocation").IValue;
                Thickness = aux.CustomProperty("Thickness").DValue;
                OD = aux.CustomProperty("OD").DValue;
                TopWidth = aux.CustomProperty("TopWidth").DValue;
                BottomWidth = aux.CustomProperty("BottomWidth").DValue;
                Height = aux.CustomProperty("Height").DValue;
                Shape = (TubeSheetShapeEnum)aux.CustomProperty("Shape").IValue;
                // IsRearTS is read only when the key exists and its text is non-empty; otherwise
                // IsRearTs keeps its current value.
                if(aux.CustomPropertyExists("IsRearTS") && !string.IsNullOrEmpty(aux.CustomProperty("IsRearTS", false).Value))
                {
                    IsRearTs = aux.CustomProperty("IsRearTS").BoolValue;
                }
            }
            /// <summary>
            /// Writes every field into one bag under the keys ReadFromFile expects. Component is
            /// not written and must be set again through Init after loading.
            /// </summary>
            public void WriteToFile(BinaryWriter f)
            {
                BaseProperties aux = new BaseProperties();
                aux.CustomProperty("Name").Value = Name;
                aux.CustomProperty("IsRearTS").BoolValue = IsRearTs;
                aux.CustomProperty("TubeSheetLocation").IValue = (int)TubeSheetLocation;
                aux.CustomProperty("Thickness").DValue = Thickness;
                aux.CustomProperty("OD").DValue = OD;
                aux.CustomProperty("TopWidth").DValue = TopWidth;
                aux.CustomProperty("BottomWidth").DValue = BottomWidth;
                aux.CustomProperty("Height").DValue = Height;
                aux.CustomProperty("Shape").IValue = (int)Shape;
                aux.CustomProperty("X").DValue = X;
                aux.CustomProperty("Y").DValue = Y;
                aux.WriteToFile(f);

            }
        }
        /// <summary>
        /// Shell part made of three Channel segments, optional front and rear cones and flanges, a
        /// list of supports and a long baffle plate.
        /// </summary>
        public class Shell : Shape3D
        {
            public RENREDOR.TubePro.Classes.TubingComponent Component;

            /// <summary>
            /// MidShell is the segment whose Length the Length setter recalculates; FrontShell and
            /// RearShell are not part of that sum.
            /// </summary>
            public Parts.Channel MidShell = new Parts.Channel() { ID = 30, Thickness = 1 / 8.0, Length = 200 };
            public Parts.Channel FrontShell = new Parts.Channel() { ID = 30, Thickness = 1 / 8.0, Length = 12 };
            /// <summary>
            /// Cone lengths count toward the total in Length.
            /// </summary>
            public double FrontConeLength = 0;
            public double FrontConeID = 30;
            public Parts.Channel RearShell = new Parts.Channel() { ID = 30, Thickness = 1 / 8.0, Length = 12 };
            public double RearConeLength = 0;
            public double RearConeID = 30;
            /// <summary>
            /// Add supports through AddSupport so that each one receives Component.
            /// </summary>
            public List<Parts.Support> Supports = new List<Support>();
            public Parts.Flange FrontFlange = new Flange();
            public Parts.Flange RearFlange = new Flange();
            public bool HasFrontFlange = false;
            public bool HasRearFlange = false;
            /// <summary>
            /// The long baffle is a Plate, not the LongBaffle class; HasLongBaffle is persisted
            /// separately from it.
            /// </summary>
            public Parts.Plate LongBaffle = new Plate() { Name = "Long Baffle" };
            public bool HasLongBaffle=false;
            /// <summary>
            /// The total axial length is MidShell.Length plus both cone lengths plus the thickness
            /// of each flange that is present. Example: MidShell 200, cones 0, front flange present
            /// with Thickness 2 gives 202. Setting 250 keeps cones and flanges fixed and makes
            /// MidShell.Length 248. A value below that fixed sum leaves MidShell.Length negative.
            /// </summary>
            public double Length
            {
                get
                {
                    return MidShell.Length + FrontConeLength + RearConeLength + (HasFrontFlange ? FrontFlange.Thickness : 0) +
                        (HasRearFlange ? RearFlange.Thickness : 0);
                }
                set
                {
                    MidShell.Length = value - (FrontConeLength + RearConeLength + (HasFrontFlange ? FrontFlange.Thickness : 0) +
                        (HasRearFlange ? RearFlange.Thickness : 0));
                }
            }
            /// <summary>
            /// Passes the owner to both flanges and all three channel segments. LongBaffle and the
            /// supports already in the list are not touched. The translucent white color uses alpha
            /// 55.
            /// </summary>
            public void Init(RENREDOR.TubePro.Classes.TubingComponent component)
            {
                Component = component;
                FrontFlange.Component = component;
                RearFlange.Component = component;
                MidShell.Component = component;
                FrontShell.Component = component;
                RearShell.Component = component;
                Color = Color.FromArgb(55, 255, 255, 255);
            }
            /// <summary>
            /// Copies Shell's Component at the time of the call, so supports added before Init get
            /// whatever Component held then.
            /// </summary>
            public void AddSupport(Parts.Support s)
            {
                Supports.Add(s);
                s.Component = Component;
            }
            /// <summary>
            /// A support found by exact name (ignoring case) is measured from the front or the
            /// rear. From the front: Location plus the front tube sheet thickness, e.g. 40 + 2 =
            /// 42. Otherwise: TubeLength minus Location minus the rear tube sheet thickness, e.g.
            /// 240 − 40 − 2 = 198. Any exception, such as a null Component, returns 0.
            /// </summary>
            public double SupportLocation3D(string name)
            {
                try
                {
                    // Busca el soporte con el nombre pasado por parámetro
                    Parts.Support s = Support(name);
                    if( s != null)
                    {
                        if(Component.MeasureSupportsFrom == RENREDOR.TubePro.Classes.TubingComponent.FromEnum.Front)
                        {
                            return s.Location + Component.FrontTubeSheet.Thickness;
                        }
                        else
                        {
                            return Component.TubeLength - s.Location - Component.RearTubeSheet.Thickness;
                        }
                    }
                    else
                    {
                        // Si no encuentra soporte con ese nombre
                        // busca un grupo de soportes con un mismo nombre como prefijo
                        // Ej : snubbers
                        foreach (Parts.Support ss in Supports )
                        {
                            // Name groups are matched case-sensitively against the supports in
                            // list order, and the first support whose name is a prefix wins.
                            // Example: for "Snubber 3", a support "Snubber" with Location 10 and
                            // ElementSpacing 5 gives idx 2 and returns 20. This branch adds no
                            // tube sheet thickness and ignores MeasureSupportsFrom.
                            if(name.StartsWith(ss.Name))
                            {
                                // If the remaining text does not parse as an integer, Convert
                                // throws, and the catch returns 0.
                                int idx = Convert.ToInt32(name.Substring(ss.Name.Length).Trim()) -1;  // Convierte de base 1 a base 0
                                return ss.Location + (ss.ElementSpacing * idx);      // El soporte (base 0) mas el espaciamiento entre elementos
                            }
                        }
                        // Returns 0 both for no match and for errors, so callers cannot tell those
                        // cases from a real location of 0.
                        return 0;
                    }
                }
                catch {
                    return 0;
                }
                
            }
            /// <summary>
            /// Linear search comparing upper-cased names, returning the first match. An exception,
            /// such as from a null name, is caught and gives null, the same as not found.
            /// </summary>
            public Support Support( string name)
            {
                try
                {
                    foreach (Parts.Support s in Supports)
                    {
                        if (s.Name.ToUpper() == name.ToUpper())
                        {
                            return s;
                        }
                    }
                    return null;
                }
                catch
                {
                    return null;
                }
                
            }

            /// <summary>
            /// The read order must mirror WriteToFile: the bag, FrontShell, MidShell, RearShell, an
            /// Int32 count, that many supports, FrontFlange, RearFlange, LongBaffle. Supports are
            /// appended to the existing list without clearing it first.
            /// </summary>
            public void ReadFromFile(BinaryReader f)
            {
                BaseProperties aux = new BaseProperties();
                aux.ReadFromFile(f);
                HasLongBaffle = aux.CustomProperty("HasLongBaffle").BoolValue;
                FrontConeLength = aux.CustomProperty("FrontConeLength").DValue;
                FrontConeID = aux.CustomProperty("FrontConeID").DValue;
                RearConeLength = aux.CustomProperty("RearConeLength").DValue;
                RearConeID = aux.CustomProperty("RearConeID").DValue;
                HasFrontFlange = aux.CustomProperty("HasFrontFlange").BoolValue;
                HasRearFlange = aux.CustomProperty("HasRearFlange").BoolValue;

                FrontShell.ReadFromFile(f);
                MidShell.ReadFromFile(f);
                RearShell.ReadFromFile(f);
                // The count is the 4-byte int that WriteToFile writes with
                // f.Write(Supports.Count).
                int nSupports = f.ReadInt32();
                for (int i = 0; i < nSupports; i++)
                {
                    Parts.Support s = new Parts.Support();
                    // AddSupport runs before the support's read so that Component is already set
                    // on it.
                    AddSupport(s);
                    s.ReadFromFile(f);
                }
                FrontFlange.ReadFromFile(f);
                RearFlange.ReadFromFile(f);
                LongBaffle.ReadFromFile(f);
            }
            /// <summary>
            /// Writes the scalar bag first, then the child parts in the order ReadFromFile reads
            /// them back.
            /// </summary>
            public void WriteToFile(BinaryWriter f)
            {
                BaseProperties aux = new BaseProperties();
                aux.CustomProperty("HasLongBaffle").BoolValue = HasLongBaffle;
                aux.CustomProperty("FrontConeLength").DValue = FrontConeLength;
                aux.CustomProperty("FrontConeID").DValue = FrontConeID;
                aux.CustomProperty("RearConeLength").DValue = RearConeLength;
                aux.CustomProperty("RearConeID").DValue = RearConeID;
                aux.CustomProperty("HasFrontFlange").BoolValue = HasFrontFlange;
                aux.CustomProperty("HasRearFlange").BoolValue = HasRearFlange;
                aux.WriteToFile(f);
                FrontShell.WriteToFile(f);
                MidShell.WriteToFile(f);
                RearShell.WriteToFile(f);
                f.Write(Supports.Count);
                foreach (Parts.Support s in Supports)
                {
                    s.WriteToFile(f);
                }
                FrontFlange.WriteToFile(f);
                RearFlange.WriteToFile(f);
                LongBaffle.WriteToFile(f);
            }
        }    // Shell

        

        /// <summary>
        /// Drum part built around one Channel, DrumShell, with a default ID of 180. IsSteamDrum is
        /// not persisted, and Init does not pass Component to DrumShell.
        /// </summary>
        public class Drum : Shape3D
        {
            public RENREDOR.TubePro.Classes.TubingComponent Component;
            public bool IsSteamDrum = true;
            public Parts.Channel DrumShell = new Parts.Channel() { ID = 180, Thickness = 1/8.0, Length = 100 };

            public void Init(RENREDOR.TubePro.Classes.TubingComponent component)
            {
                Component = component;
            }
            /// <summary>
            /// Reads a bag that holds no fields so the stream stays aligned with WriteToFile, then
            /// reads DrumShell.
            /// </summary>
            public void ReadFromFile(BinaryReader f)
            {
                BaseProperties aux = new BaseProperties();
                aux.ReadFromFile(f);
                DrumShell.ReadFromFile(f);
            }
            public void WriteToFile(BinaryWriter f)
            {
                // An empty bag is still written because ReadFromFile always reads one bag before
                // DrumShell.
                BaseProperties aux = new BaseProperties();
                aux.WriteToFile(f);
                DrumShell.WriteToFile(f);
            }
        }    // Drum

        /// <summary>
        /// Implements a plate, basically a box
        /// </summary>
        public class Plate : GUI.Views.Shape3D
        {
            /// <summary>
            /// Box dimensions, then position X, Y, Z and rotations Rx, Ry, Rz; all of these and
            /// Name are persisted.
            /// </summary>
            public double Length = 90;
            public double Width = 30;
            public double Thickness = 0.5;
            public double X;
            public double Y;
            public double Z;
            public double Rx;
            public double Ry;
            public double Rz;

            /// <summary>
            /// New plates are drawn grey.
            /// </summary>
            public Plate() : base()
            {
                Color = Color.Gray;
            }

            /// <summary>
            /// Restores Name too, so the "Long Baffle" name given by Shell is replaced by the
            /// stored name.
            /// </summary>
            public void ReadFromFile(BinaryReader f)
            {
                BaseProperties aux = new BaseProperties();
                aux.ReadFromFile(f);
                Name = aux.CustomProperty("Name").Value;
                Length = aux.CustomProperty("Length").DValue;
                Width = aux.CustomProperty("Width").DValue;
                Thickness = aux.CustomProperty("Thickness").DValue;
                X = aux.CustomProperty("X").DValue;
                Y = aux.CustomProperty("Y").DValue;
                Z = aux.CustomProperty("Z").DValue;
                Rx = aux.CustomProperty("Rx").DValue;
                Ry = aux.CustomProperty("Ry").DValue;
                Rz = aux.CustomProperty("Rz").DValue;

            }
            public void WriteToFile(BinaryWriter f)
            {
                BaseProperties aux = new BaseProperties();
                aux.CustomProperty("Name").Value = Name;
                aux.CustomProperty("Length").DValue = Length;
                aux.CustomProperty("Width").DValue = Width;
                aux.CustomProperty("Thickness").DValue = Thickness;
                aux.CustomProperty("X").DValue = X;
                aux.CustomProperty("Y").DValue = Y;
                aux.CustomProperty("Z").DValue = Z;
                aux.CustomProperty("Rx").DValue = Rx;
                aux.CustomProperty("Ry").DValue = Ry;
                aux.CustomProperty("Rz").DValue = Rz;
                aux.WriteToFile(f);

            }
        }
        /// <summary>
        /// Flange with OD, ID, Thickness and bolts. Thickness enters Shell.Length when the flange
        /// is marked present. Its read and write handle no data, so these values keep whatever the
        /// instance already holds after a load.
        /// </summary>
        public class Flange : GUI.Views.Shape3D
        {
            public RENREDOR.TubePro.Classes.TubingComponent Component;
            public double OD;
            public double ID;
            public double Thickness;
            public List<Parts.Bolt> Bolts = new List<Parts.Bolt>();
            /// <summary>
            /// The default color is stored as an ARGB int rather than a Color.
            /// </summary>
            public int ARGBColor = System.Drawing.Color.LightSteelBlue.ToArgb();

            /// <summary>
            /// Reads nothing, matching WriteToFile, which writes nothing, so the stream position is
            /// unchanged for callers such as Shell and ShellEnd.
            /// </summary>
            public void ReadFromFile(BinaryReader f)
            {
            }
            public void WriteToFile(BinaryWriter f)
            {
            }
        }

        /// <summary>
        /// Bolt with a length and OD; its read and write handle no data.
        /// </summary>
        public class Bolt : GUI.Views.Shape3D        {

            public RENREDOR.TubePro.Classes.TubingComponent Component;
            public double Length;
            public double OD;

            public int ARGBColor = System.Drawing.Color.SteelBlue.ToArgb();

            /// <summary>
            /// Reads nothing and WriteToFile writes nothing, so the two stay in step.
            /// </summary>
            public void ReadFromFile(BinaryReader f)
            {
            }
            public void WriteToFile(BinaryWriter f)
            {
            }

        }

        /// <summary>
        /// Nozzle placed on the part named by AttachedTo (default "Shell"), with radial or parallel
        /// orientation, axial Location, Rotation, center offset, tilt and an optional impingement
        /// plate.
        /// </summary>
        public class Nozzle : GUI.Views.Shape3D        {
            public RENREDOR.TubePro.Classes.TubingComponent Component;
            public string AttachedTo = "Shell";
            public enum OrientationEnum { Parallel, Radial }
            public OrientationEnum Orientation = OrientationEnum.Radial;
            public double Rotation;
            public double Location;
            public enum NozzleTypeEnum { NoFlange, Flanged, FlatCover, SphericalCover, FlatPlate }
            public NozzleTypeEnum NozzleType = NozzleTypeEnum.Flanged;
            public double OffsetCenter;
            public double ID = 6.25;
            public double Thickness = 1 / 8.0;
            public double Length = 9;
            public double TiltAngle = 0;           // respecto a la vertical
            public double TiltRotation = 0;        // alrededor de su eje
            public double X;
            public double Y;
            public double Z;

            /// <summary>
            /// The impingement plate has no read or write of its own; its fields go into the
            /// nozzle's bag under keys prefixed "ImpingementPlate.".
            /// </summary>
            public Parts.Nozzle.ImpingementPlatePart ImpingementPlate = new ImpingementPlatePart();
            public int ARGBColor = System.Drawing.Color.LightSteelBlue.ToArgb();

            /// <summary>
            /// Holds the plate's shape type and sizes. Type is not initialized, so it starts at the
            /// enum's first member, None.
            /// </summary>
            public class ImpingementPlatePart : GUI.Views.Shape3D
            {
                public enum ImpingementPlateEnum { None, Circular, Rectangular, Rods }
                public ImpingementPlateEnum Type;
                public double LateralDiameter;
                public double LongitudinalDiameter;
                public double Thickness;
                public double DropFromNozzleEnd;
                public double PlateOffset;
            }
            /// <summary>
            /// New nozzles are translucent white (alpha 55), while ARGBColor keeps its own
            /// LightSteelBlue default.
            /// </summary>
            public Nozzle()
            {
                Color = Color.FromArgb(55, 255, 255, 255);
            }
            /// <summary>
            /// Restores every field, including the nested impingement plate values, from one bag.
            /// ARGBColor replaces the field's default.
            /// </summary>
            public void ReadFromFile(BinaryReader f)
            {
                BaseProperties aux = new BaseProperties();
                aux.ReadFromFile(f);
                Name = aux.CustomProperty("Name").Value;
                ID = aux.CustomProperty("ID").DValue;
                Thickness = aux.CustomProperty("Thickness").DValue;
                Length = aux.CustomProperty("Length").DValue;
                Rotation = aux.CustomProperty("Rotation").DValue;
                Location = aux.CustomProperty("Location").DValue;
                OffsetCenter = aux.CustomProperty("OffsetCenter").DValue;
                TiltAngle = aux.CustomProperty("TiltAngle").DValue;
                TiltRotation = aux.CustomProperty("TiltRotation").DValue;
                AttachedTo = aux.CustomProperty("AttachedTo").Value;
                Orientation = (OrientationEnum)aux.CustomProperty("Orientation").IValue;
                NozzleType = (NozzleTypeEnum)aux.CustomProperty("NozzleType").IValue;
                ImpingementPlate.Type = (ImpingementPlatePart.ImpingementPlateEnum)
                    aux.CustomProperty("ImpingementPlate.Type").IValue;
                ImpingementPlate.LateralDiameter = aux.CustomProperty("ImpingementPlate.LateralDiameter").DValue;
                ImpingementPlate.LongitudinalDiameter = aux.CustomProperty("ImpingementPlate.LongitudinalDiameter").DValue;
                ImpingementPlate.Thickness = aux.CustomProperty("ImpingementPlate.Thickness").DValue;
                ImpingementPlate.DropFromNozzleEnd = aux.CustomProperty("ImpingementPlate.DropFromNozzleEnd").DValue;
                ImpingementPlate.PlateOffset = aux.CustomProperty("ImpingementPlate.PlateOffset").DValue;
                ARGBColor = aux.CustomProperty("ARGBColor").IValue;
            }
            /// <summary>
            /// Writes every field and the flattened impingement plate values into one bag, using
            /// the keys ReadFromFile expects.
            /// </summary>
            public void WriteToFile(BinaryWriter f)
            {
                BaseProperties aux = new BaseProperties();
                aux.CustomProperty("Name").Value = Name;
                aux.CustomProperty("ID").DValue = ID;
                aux.CustomProperty("Thickness").DValue = Thickness;
                aux.CustomProperty("Length").DValue = Length;
                aux.CustomProperty("Rotation").DValue = Rotation;
                aux.CustomProperty("Location").DValue = Location;
                aux.CustomProperty("OffsetCenter").DValue = OffsetCenter;
                aux.CustomProperty("TiltAngle").DValue = TiltAngle;
                aux.CustomProperty("TiltRotation").DValue = TiltRotation;
                aux.CustomProperty("AttachedTo").Value = AttachedTo;
                aux.CustomProperty("Orientation").IValue = (int)Orientation;
                aux.CustomProperty("NozzleType").IValue = (int)NozzleType;
                aux.CustomProperty("ImpingementPlate.Type").IValue = (int)ImpingementPlate.Type;
                aux.CustomProperty("ImpingementPlate.LateralDiameter").DValue = ImpingementPlate.LateralDiameter;
                aux.CustomProperty("ImpingementPlate.LongitudinalDiameter").DValue = ImpingementPlate.LongitudinalDiameter;
                aux.CustomProperty("ImpingementPlate.Thickness").DValue = ImpingementPlate.Thickness;
                aux.CustomProperty("ImpingementPlate.DropFromNozzleEnd").DValue = ImpingementPlate.DropFromNozzleEnd;
                aux.CustomProperty("ImpingementPlate.PlateOffset").DValue = ImpingementPlate.PlateOffset;
                aux.CustomProperty("ARGBColor").IValue = ARGBColor;
                aux.WriteToFile(f);
            }
        }
        /// <summary>
        /// Support part whose Type selects one of the listed support shapes. NumberOfElements and
        /// ElementSpacing describe a row of equal elements, which SupportLocation3D uses to place
        /// element n of a group. Dimension1 to Dimension4 are persisted generic sizes.
        /// </summary>
        public class Support : GUI.Views.Shape3D
        {
            public RENREDOR.TubePro.Classes.TubingComponent Component;
            public enum SupportTypeEnum
            {
                Landmark, NonSymmetricalFourCuts, FullSupport, SingleSegmental,
                DoubleSegmental, TopQuarter, BottomQuarter, TopHalf, BottomHalf, NonSymmetrical,
                Rectangular, Cylinder, RectangularPipe
            }
            public SupportTypeEnum Type = SupportTypeEnum.FullSupport;
            public enum SupportOrientationEnum { OuterWindow, InnerWindow, Left, Right }
            public enum CutOrientationEnum { Vertical, Horizontal }
            public int NumberOfElements = 1;
            /// <summary>
            /// Measured from the end named by Component.MeasureSupportsFrom, as SupportLocation3D
            /// converts it.
            /// </summary>
            public double Location;
            public double Diameter;
            public double Thickness;
            public double ElementSpacing;
            public string Tubesheet="";
            public SupportOrientationEnum FirstSupportOrientation = SupportOrientationEnum.OuterWindow;
            public CutOrientationEnum CutOrientation = CutOrientationEnum.Vertical;
            public double Rotation = 0;
            public double Dimension1;
            public double Dimension2;
            public double Dimension3;
            public double Dimension4;
            public double X;
            public double Y;
            public double RotationX = 0;
            public double RotationY = 0;
            public double RotationZ = 0;

            public int ARGBColor = System.Drawing.Color.LightSteelBlue.ToArgb();

            /// <summary>
            /// Produces base text, then ":", the layout name, "|" and Name. If Component or its
            /// TubeLayout is null, the exception falls back to the base text alone.
            /// </summary>
            public override string ToString()
            {
                try
                {
                    return base.ToString() + ":" + Component.TubeLayout.Name + "|" + Name;
                }
                catch
                {
                    return base.ToString();
                }
                
            }
            /// <summary>
            /// Constructor that handle default values for Support, here we should put
            /// default values (commom use or demostration)
            /// </summary>
            public Support() : base()
            {
                // Overwrites the LightSteelBlue initializer, so a new support's ARGBColor matches
                // its translucent white Color.
                Color = Color.FromArgb(55, 255, 255, 255);
                ARGBColor = Color.ToArgb();
            }

            /// <summary>
            /// Restores every field by key. NumberOfElements is parsed with Convert.ToInt32 from
            /// the property's text Value, while WriteToFile stores it through IValue.
            /// </summary>
            public void ReadFromFile(BinaryReader f)
            {
                BaseProperties aux = new BaseProperties();
                aux.ReadFromFile(f);
                Name = aux.CustomProperty("Name").Value;
                Type = (SupportTypeEnum)aux.CustomProperty("Type").IValue;
                NumberOfElements = Convert.ToInt32(aux.CustomProperty("NumberOfElements").Value);
                // A file without the Tubesheet key gets a list-typed property added first, so the
                // following lookup yields that property's default value instead of a stored one.
                if(!aux.CustomPropertyExists("Tubesheet"))
                {
                    aux.AddCustomProperty("Tubesheet", "Tube Sheet", CustomProperty.PropertyType.List);
                }
                Tubesheet = aux.CustomProperty("Tubesheet").Value;
                Location = aux.CustomProperty("Location").DValue;
                Diameter = aux.CustomProperty("Diameter").DValue;
                Thickness = aux.CustomProperty("Thickness").DValue;
                ElementSpacing = aux.CustomProperty("ElementSpacing").DValue;
                FirstSupportOrientation = (SupportOrientationEnum)aux.CustomProperty("FirstSupportOrientation").IValue;
                CutOrientation = (CutOrientationEnum)aux.CustomProperty("CutOrientation").IValue;
                Rotation = aux.CustomProperty("Rotation").DValue;
                Dimension1 = aux.CustomProperty("Dimension1").DValue;
                Dimension2 = aux.CustomProperty("Dimension2").DValue;
                Dimension3 = aux.CustomProperty("Dimension3").DValue;
                Dimension4 = aux.CustomProperty("Dimension4").DValue;
                X = aux.CustomProperty("X").DValue;
                Y = aux.CustomProperty("Y").DValue;
                RotationX = aux.CustomProperty("RotationX").DValue;
                RotationY = aux.CustomProperty("RotationY").DValue;
                RotationZ = aux.CustomProperty("RotationZ").DValue;
                ARGBColor = aux.CustomProperty("ARGBColor").IValue;

            }
            /// <summary>
            /// Writes every field into one bag; Tubesheet is added as a list-typed property before
            /// its value is assigned.
            /// </summary>
            public void WriteToFile(BinaryWriter f)
            {
                BaseProperties aux = new BaseProperties();
                aux.CustomProperty("Name").Value = Name;
                aux.CustomProperty("Type").IValue = (int)Type;
                aux.CustomProperty("NumberOfElements").IValue = NumberOfElements;
                aux.AddCustomProperty("Tubesheet", CustomProperty.PropertyType.List);
                aux.CustomProperty("Tubesheet").Value = Tubesheet;
                aux.CustomProperty("Location").DValue = Location;
                aux.CustomProperty("Diameter").DValue = Diameter;
                aux.CustomProperty("Thickness").DValue = Thickness;
                aux.CustomProperty("ElementSpacing").DValue = ElementSpacing;
                aux.CustomProperty("FirstSupportOrientation").IValue = (int)FirstSupportOrientation;
                aux.CustomProperty("CutOrientation").IValue = (int)CutOrientation;
                aux.CustomProperty("Rotation").DValue = Rotation;
                aux.CustomProperty("Dimension1").DValue = Dimension1;
                aux.CustomProperty("Dimension2").DValue = Dimension2;
                aux.CustomProperty("Dimension3").DValue = Dimension3;
                aux.CustomProperty("Dimension4").DValue = Dimension4;
                aux.CustomProperty("X").DValue = X;
                aux.CustomProperty("Y").DValue = Y;
                aux.CustomProperty("RotationX").DValue = RotationX;
                aux.CustomProperty("RotationY").DValue = RotationY;
                aux.CustomProperty("RotationZ").DValue = RotationZ;
                aux.CustomProperty("ARGBColor").IValue = ARGBColor;
                aux.WriteToFile(f);

            }

        }

        /// <summary>
        /// Flat cover with its ID, bolt diameter, bolt circle, thickness and nozzles. Its read and
        /// write handle no data, so the nozzles are not persisted by this class.
        /// </summary>
        public class FlatCover : GUI.Views.Shape3D        {
            public RENREDOR.TubePro.Classes.TubingComponent Component;
            public double ID = 30;
            public double BoltDiameter = 0.75;
            public double BoltCircle = 29;
            public double Thickness = 0.75;
            public int ARGBColor = System.Drawing.Color.LightSteelBlue.ToArgb();
            public List<Parts.Nozzle> Nozzles = new List<Nozzle>();

            /// <summary>
            /// The nozzle takes the cover's Component at the time of the call.
            /// </summary>
            public void AddNozzle(Parts.Nozzle n)
            {
                Nozzles.Add(n);
                n.Component = Component;
            }
            public void ReadFromFile(BinaryReader f)
            {
            }
            public void WriteToFile(BinaryWriter f)
            {
            }
        }
        /// <summary>
        /// Header box sized by width, height, depth and wall thickness; these and ARGBColor are
        /// persisted.
        /// </summary>
        public class HeaderBox : GUI.Views.Shape3D        {
            public RENREDOR.TubePro.Classes.TubingComponent Component;

            public double Width = 30;
            public double Height = 12;
            public double Depth = 10;
            public double Thickness = 1 / 2.0;

            public int ARGBColor = System.Drawing.Color.LightSteelBlue.ToArgb();

            public void Init(RENREDOR.TubePro.Classes.TubingComponent component)
            {
                Component = component;
            }

            /// <summary>
            /// Reads the four dimensions and the color from one bag written by WriteToFile.
            /// </summary>
            public void ReadFromFile(BinaryReader f)
            {
                BaseProperties aux = new BaseProperties();
                aux.ReadFromFile(f);
                Width = aux.CustomProperty("Width").DValue;
                Height = aux.CustomProperty("Height").DValue;
                Depth = aux.CustomProperty("Depth").DValue;
                Thickness = aux.CustomProperty("Thickness").DValue;
                ARGBColor = aux.CustomProperty("ARGBColor").IValue;
                if (!aux.CustomPropertyExists("Section"))
                {
                    aux.AddCustomProperty("Section", CustomProperty.PropertyType.List);
                }
            }
            public void WriteToFile(BinaryWriter f)
            {
                BaseProperties aux = new BaseProperties();
                aux.CustomProperty("Width").DValue = Width;
                aux.CustomProperty("Height").DValue = Height;
                aux.CustomProperty("Depth").DValue = Depth;
                aux.CustomProperty("Thickness").DValue = Thickness;
                aux.CustomProperty("ARGBColor").IValue = ARGBColor;
                aux.WriteToFile(f);
            }
        }
        /// <summary>
        /// Head with an ID and a HeadRatio; its read and write handle no data.
        /// </summary>
        public class Head : GUI.Views.Shape3D        {
            public RENREDOR.TubePro.Classes.TubingComponent Component;
            public double ID = 30;
            public double HeadRatio = 2;
            public int ARGBColor = System.Drawing.Color.LightSteelBlue.ToArgb();

            public void ReadFromFile(BinaryReader f)
            {
            }
            public void WriteToFile(BinaryWriter f)
            {
            }
        }
        /// <summary>
        /// Straight or conical shell segment; Type defaults to Cone. Angle, RearID and FrontID are
        /// persisted with the other fields.
        /// </summary>
        public class Channel : GUI.Views.Shape3D        {

            public RENREDOR.TubePro.Classes.TubingComponent Component;
            public ChannelTypeEnum Type = ChannelTypeEnum.Cone;
            public double Length = 12;
            public double ID = 30;
            /// <summary>
            /// Derived, not stored: ID 30 with Thickness 0.5 gives 31, so OD follows any change to
            /// ID or Thickness.
            /// </summary>
            public double OD { get { return ID + Thickness * 2; } }
            public double Thickness = 0.5;
            public double Angle = 30;
            public double RearID = 30;
            public double FrontID = 30;

            public int ARGBColor = System.Drawing.Color.LightSteelBlue.ToArgb();

            /// <summary>
            /// Restores Type from its int and reads the dimensions by key; OD needs no field
            /// because it is computed.
            /// </summary>
            public void ReadFromFile(BinaryReader f)
            {
                BaseProperties aux = new BaseProperties();
                aux.ReadFromFile(f);
                Type = (ChannelTypeEnum)aux.CustomProperty("Type").IValue;
                Length = aux.CustomProperty("Length").DValue;
                ID = aux.CustomProperty("ID").DValue;
                Thickness = aux.CustomProperty("Thickness").DValue;
                Angle = aux.CustomProperty("Angle").DValue;
                RearID = aux.CustomProperty("RearID").DValue;
                FrontID = aux.CustomProperty("FrontID").DValue;
            }
            public void WriteToFile(BinaryWriter f)
            {
                BaseProperties aux = new BaseProperties();
                aux.CustomProperty("Type").IValue = (int)Type;
                aux.CustomProperty("Length").DValue = Length;
                aux.CustomProperty("ID").DValue = ID;
                aux.CustomProperty("Thickness").DValue = Thickness;
                aux.CustomProperty("Angle").DValue = Angle;
                aux.CustomProperty("RearID").DValue = RearID;
                aux.CustomProperty("FrontID").DValue = FrontID;
                aux.WriteToFile(f);
            }
            public enum ChannelTypeEnum { Cylinder, Cone }
        }
        /// <summary>
        /// One end assembly: shell-side flange, optional channel, a cover that is a Head or a
        /// FlatCover, the cover's flange and a header box. Both cover objects always exist and both
        /// are written; CoverType records which one applies.
        /// </summary>
        public class ShellEnd : GUI.Views.Shape3D
        {
            public enum EndTypeEnum
            {
                Front, Rear
            }
            public EndTypeEnum EndType;
            public RENREDOR.TubePro.Classes.TubingComponent Component;

            public bool IncludeChannel;
            public enum CoverTypeEnum { Head, FlatCover };
            public CoverTypeEnum CoverType;
            public bool ShellSideFlangePresent = true;
            public Parts.Flange CoverFlange = new Parts.Flange();
            public Parts.Channel Channel = new Parts.Channel();
            public Parts.Flange ShellFlange = new Parts.Flange();

            public Parts.FlatCover FlatCover = new Parts.FlatCover();
            public Parts.Head Head = new Parts.Head();
            public Parts.HeaderBox HeaderBox = new Parts.HeaderBox();
            public Color PlateColor = Color.LightSlateGray;

            /// <summary>
            /// The body color is dark slate grey; PlateColor is a separate value and is not
            /// persisted.
            /// </summary>
            public ShellEnd() : base()
            {
                Color = Color.DarkSlateGray;
            }

            /// <summary>
            /// Passes the owner to all six child parts.
            /// </summary>
            public void Init(RENREDOR.TubePro.Classes.TubingComponent component)
            {
                Component = component;
                CoverFlange.Component = component;
                Channel.Component = component;
                ShellFlange.Component = component;
                FlatCover.Component = component;
                Head.Component = component;
                HeaderBox.Component = component;
            }

            /// <summary>
            /// The read order after the bag is CoverFlange, Channel, ShellFlange, FlatCover, Head,
            /// HeaderBox, matching WriteToFile. Of these, only Channel and HeaderBox consume data.
            /// </summary>
            public void ReadFromFile(BinaryReader f)
            {
                BaseProperties aux = new BaseProperties();
                aux.ReadFromFile(f);
                this.IncludeChannel = aux.CustomProperty("IncludeChannel").BoolValue;
                this.CoverType = (CoverTypeEnum)aux.CustomProperty("CoverType").IValue;
                this.ShellSideFlangePresent = aux.CustomProperty("ShellSideFlangePresent").BoolValue;
                this.EndType = (EndTypeEnum)aux.CustomProperty("EndType").IValue;
                CoverFlange.ReadFromFile(f);
                Channel.ReadFromFile(f);
                ShellFlange.ReadFromFile(f);
                FlatCover.ReadFromFile(f);
                Head.ReadFromFile(f);
                HeaderBox.ReadFromFile(f);
            }
            /// <summary>
            /// Writes the four flags into one bag, then the child parts in the order ReadFromFile
            /// reads them.
            /// </summary>
            public void WriteToFile(BinaryWriter f)
            {
                BaseProperties aux = new BaseProperties();
                aux.CustomProperty("IncludeChannel").BoolValue = this.IncludeChannel;
                aux.CustomProperty("CoverType").IValue = (int)this.CoverType;
                aux.CustomProperty("ShellSideFlangePresent").BoolValue = ShellSideFlangePresent;
                aux.CustomProperty("EndType").IValue = (int)this.EndType;
                aux.WriteToFile(f);
                CoverFlange.WriteToFile(f);
                Channel.WriteToFile(f);
                ShellFlange.WriteToFile(f);
                FlatCover.WriteToFile(f);
                Head.WriteToFile(f);
                HeaderBox.WriteToFile(f);
            }
        }

        /// <summary>
        /// Long baffle with a length, thickness and location; its read and write handle no data.
        /// Shell stores its baffle as a Plate instead.
        /// </summary>
        public class LongBaffle : GUI.Views.Shape3D        {
            public RENREDOR.TubePro.Classes.TubingComponent Component;
            public double Length;
            public double Thickness;
            public double Location;

            public int ARGBColor = System.Drawing.Color.LightSteelBlue.ToArgb();

            /// <summary>
            /// Reads nothing, matching WriteToFile, which writes nothing.
            /// </summary>
            public void ReadFromFile(BinaryReader f)
            {
            }
            public void WriteToFile(BinaryWriter f)
            {
            }
        }
    }
}
