/*
 * Models one tube bundle component over a TubeLayout: its tubesheets, shell, front and rear ends,
 * nozzles and supports, or, for a boiler, a mud drum and a steam drum joined by the section rows.
 * Most fields are mirrored in the BaseProperties set of named custom properties.
 * LoadBaseProperties fills that set from the parts, ApplyProperties copies it back, and the unit
 * converters and file readers keep both sides in step by reloading one from the other. For
 * boilers, InitializeBoilerProperties and its variants compute each row's tube-end angles,
 * offsets, bend radii and straight lengths from drum sizes and row positions; three of the four
 * skip this when the boiler editor is selected. Persistence writes the parts, nozzles and
 * properties in a fixed order, with extra blocks chosen by index. Rendering rebuilds Eyeshot
 * entities and labels, and a tree of part nodes takes its check and transparency states from
 * render states.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;
using System.IO;
using RENREDOR.Plugins.Controls;

using RENREDOR.Plugins.TubePro.Classes.Geometry3D;
using RENREDOR.Plugins.TubePro.Classes.TubingComponent;
using static RENREDOR.Plugins.TubePro.Classes.TubingComponent.Parts;

using GUI;
using GUI.Views;


namespace RENREDOR.TubePro.Classes
{
	/// <summary>
	/// Builds on Base3DModel, whose BaseProperties, Entities, LayerIndex, MaxLayerIndex and Name
	/// members are used throughout. The constructor sets parts, properties and the view in a fixed
	/// order, and later members assume all of them exist.
	/// </summary>
	public class TubingComponent : GUI.Base3DModel
	{
		/// <summary>
		/// Owning layout. It supplies the sections whose tube length and rows this component reads,
		/// the unit set, the project for the view and file version, and the component name used in
		/// the tree.
		/// </summary>
		public TubePro.Classes.TubeLayout TubeLayout;

		
		/// <summary>
		/// View created at the end of the constructor with this component added to it. Dispose
		/// disposes it before the base model.
		/// </summary>
		public ModelView3D View3D
		{
			get;
			set;
		}

	    public override void Dispose()
	    {
	        try
	        {
	            // A failure disposing the view is ignored so the base still disposes.
	            View3D.Dispose();
	        }
	        catch{}

	        base.Dispose();
	    }

		/// <summary>
		/// Appends without checking the name, so when two nozzles share a name GetNozzle returns
		/// the one added first.
		/// </summary>
		public void AddNozzle(Nozzle n)
		{
			Nozzles.Add(n);
			// Gives the nozzle its back-reference to this component.
			n.Component = this;
		}

		//shell geometry
        //front tube sheet geometry
		public List<TubeSheet> FrontTubeSheets = new List<TubeSheet>();
		/// <summary>
		/// Both sheet lists can hold several sheets. FrontTubeSheet, RearTubeSheet, ApplyProperties
		/// and the property sync in ReadExtraDataFromFile use only index 0, while extra data block
		/// 0 saves and replaces the whole lists.
		/// </summary>
		public List<TubeSheet> RearTubeSheets = new List<TubeSheet>();
        //shell
		public Shell Shell = new Shell();
        //front end geometry
		public ShellEnd FrontEnd = new ShellEnd() { EndType = ShellEnd.EndTypeEnum.Front };
        //rear end geometry
		public ShellEnd RearEnd = new ShellEnd() { EndType = ShellEnd.EndTypeEnum.Rear };

		//boiler geometry
		public Drum MudDrum = new Drum() { IsSteamDrum = false };
		/// <summary>
		/// The constructor replaces both drums with new instances sized there, so these
		/// initialisers only decide the drums up to that point.
		/// </summary>
		public Drum SteamDrum = new Drum() { IsSteamDrum = true };
		/// <summary>
		/// Steam-side straight inlet length that InitializeBoilerProperties, v3 and V2 give every
		/// row. ApplyProperties sets it from steam_inlet_length. Neither unit converter reloads it,
		/// so after a conversion it keeps its old number until ApplyProperties runs.
		/// </summary>
		private double MudSteamDefaultSteamInletLength;
		/// <summary>
		/// Vertical gap between the drums. The constructor raises this default of 200 to 400.
		/// Render3DPartNames places the mud drum label this far below the steam drum, after scaling
		/// it to display units.
		/// </summary>
		public  double MudSteamDrumDistance = 200;
		/// <summary>
		/// Mirrors the Tube-Drum Edge Distance property. It is reloaded from that property after
		/// each unit conversion and by ApplyProperties.
		/// </summary>
		public  double MudSteamTubeRowOffset = 10;
		/// <summary>
		/// Ratio used by the boiler initialisers: bend radius = multiplier × first tube OD of the
		/// row, so 6 × 1.0 gives 6.0. Being a pure ratio, it is not scaled by either unit
		/// converter.
		/// </summary>
		public  double BoilerDefaultBendRadiusMultiplier = 6;

		//miscelaneous geometry
		public List<Nozzle> Nozzles = new List<Nozzle>();

		//position offsets
		public bool CenterBundle = true;
		/// <summary>
		/// Not assigned in this class. Render3DPartNames uses them in place of the bundle offsets
		/// when CenterBundle is true, with NormalY negated.
		/// </summary>
		public double NormalX;
		public double NormalY;

		/// <summary>
		/// Backing field of UnitType. Assign through the property so that the part
		/// re-initialisation in the setter runs.
		/// </summary>
		private UnitTypeEnum _unitType;
		//geometry options
		public UbendDirectionEnum UBendDirection;
		/// <summary>
		/// Both are set by ApplyProperties from list texts: Front gives FromEnum.Front, and any
		/// other text, empty included, gives Rear.
		/// </summary>
		public FromEnum TestFrom;
		public FromEnum MeasureSupportsFrom;
		/// <summary>
		/// User offsets from the Bundle Offset properties. Render3DPartNames divides them by the
		/// layout's lengthMult and ignores them when CenterBundle is true.
		/// </summary>
		public double BundleOffsetX;
		public double BundleOffsetY;
		/// <summary>
		/// Angle from Bundle Rotation. Neither unit converter scales it.
		/// </summary>
		public double Rotation;
		public OrientationEnum Orientation;

	    /// <summary>
	    /// Set while a file is read, true only when the stored Unit Type text names the boiler. It
	    /// is kept apart from BoilerInitialized, which the initialisers set after they have
	    /// computed row geometry.
	    /// </summary>
	    private bool  IsBoilerInitialized;
		public bool  BoilerInitialized;
		
		internal List<TreeNode> HideNodeList;

		/// <summary>
		/// In this field Front stands for the steam drum and Rear for the mud drum, both when
		/// loading the property and when writing it back.
		/// </summary>
		public FromEnum BoilerTestFrom;

		public List<Block> TubeBlocks3D;
		public List<Block> TubeEndCircleBlock3D;

		/// <summary>
		/// Order matters throughout: the parts exist before the properties are built from them, the
		/// boiler properties are filled after they are created, and the view comes last so that it
		/// receives a fully built model.
		/// </summary>
		public TubingComponent(TubePro.Classes.TubeLayout layout)
		{
			// Sets the property set's owner to this component before any property is added to it.
			BaseProperties.Owner = this;
			this.TubeLayout = layout;

		    // The backing field already defaults to Normal, so this assignment does not run the
		    // setter's Init calls. The parts are initialised explicitly below.
		    UnitType = UnitTypeEnum.Normal;

            // Shell and ends are initialised here directly, because the UnitType assignment just
            // above does not run the setter's Init calls.
            Shell.Init(this);
            FrontEnd.Init(this);
            RearEnd.Init(this);

		    // One front and one rear sheet are created so that FrontTubeSheet and RearTubeSheet
		    // have a sheet to return as soon as construction finishes; LoadBaseProperties reads
		    // both.
		    var fts = new TubeSheet(){TubeSheetLocation = TubeSheet.TubeSheetLocationEnum.Front };
            FrontTubeSheets.Add(fts);

		    var rts = new TubeSheet() {TubeSheetLocation = TubeSheet.TubeSheetLocationEnum.Rear };
            // IsRearTs marks this sheet's role. ReadFromFile sets it again after loading the rear
            // sheet.
            rts.IsRearTs = true;
		    RearTubeSheets.Add(rts);

            // The same default length in each unit set: 200 in × 25.4 = 5080 mm.
            if(layout.UnitSet == TubeLayout.UnitSetEnum.English)
                TubeLength =	200;
            else
                TubeLength = 5080;

            // The tubesheets are initialised after the tube length is set, once the component is
            // fully wired.
            fts.Init(this);
            rts.Init(this);

			// Two default shell nozzles at the same location, 180 degrees apart. Component is set
			// in the initialiser instead of through AddNozzle.
			Nozzles.Add(new Nozzle(){Name = "S1", AttachedTo = "Shell", Location= 6, Rotation = 0, Component = this, Length = 9});
			Nozzles.Add(new Nozzle(){Name = "S2", AttachedTo = "Shell", Location = 6, Rotation = 180, Component = this, Length=9});
            // The properties are built after the parts exist, because they read their current
            // values.
            LoadBaseProperties(BaseProperties);
		    // Overrides the field default of 200 with 400 before the property is written a few
		    // lines below.
		    MudSteamDrumDistance = 200*2;
            // A fresh mud drum sized with ID 50, thickness 1.77 and length 400. The steam drum
            // below gets the same three values, so both drums start with OD 53.54.
            MudDrum = new Drum() { IsSteamDrum = false };
		    MudDrum.DrumShell.ID = 50;
		    MudDrum.DrumShell.Thickness = 1.77 * 1;
		    MudDrum.DrumShell.Length = 400;

		    // These properties are added by LoadBaseProperties. Most are added without a value,
		    // and the drum distance there takes the tube length, so here they are overwritten from
		    // the fields just set.
		    BaseProperties.CustomProperty("Mud-Steam Drum Distance", true).DValue = MudSteamDrumDistance;
		    BaseProperties.CustomProperty("Tube-Drum Edge Distance", true).DValue = MudSteamTubeRowOffset;
		    BaseProperties.CustomProperty("Default Bend Radius Mult.", true).DValue = BoilerDefaultBendRadiusMultiplier;
            BaseProperties.CustomProperty("mud_thickness", true).DValue = MudDrum.DrumShell.Thickness;
		    // The properties hold OD, not ID: 50 + 2 × 1.77 = 53.54.
		    BaseProperties.CustomProperty("mud_OD", true).DValue = MudDrum.DrumShell.ID + MudDrum.DrumShell.Thickness*2;
		    BaseProperties.CustomProperty("mud_length", true).DValue = MudDrum.DrumShell.Length;
		    SteamDrum = new Drum() { IsSteamDrum = true };
		    SteamDrum.DrumShell.ID = 50;
		    SteamDrum.DrumShell.Thickness = 1.77*1;
		    SteamDrum.DrumShell.Length = 400;
		    // The default steam inlet length is half the steam drum ID, so 25 for an ID of 50.
		    MudSteamDefaultSteamInletLength = SteamDrum.DrumShell.ID/2;
		    BaseProperties.CustomProperty("steam_inlet_length", true).DValue = MudSteamDefaultSteamInletLength;
		    BaseProperties.CustomProperty("steam_thickness", true).DValue = SteamDrum.DrumShell.Thickness;
		    BaseProperties.CustomProperty("steam_OD", true).DValue = SteamDrum.DrumShell.ID + SteamDrum.DrumShell.Thickness*2;
		    BaseProperties.CustomProperty("steam_length", true).DValue = SteamDrum.DrumShell.Length;	

			// The view is created from the layout's project, and the component is added to it only
			// after its render state has been set.
			View3D = new ModelView3D(layout.Project);
            // Snapshot 0 holds the default render state, and the shell starts visible in it.
            View3D.Snapshots[0].GetRenderState(Shell).Visible = true;
            // This colour, alpha 55 white, is the marker isTransparent tests for.
            View3D.Snapshots[0].GetRenderState(Shell).Color = Color.FromArgb(55, 255, 255, 255);
			View3D.AddModelBase(this);
        }

		/// <summary>
		/// Returns the first front sheet, or null when the list is empty.
		/// </summary>
		public TubeSheet FrontTubeSheet
		{
			get
			{
				try
				{
					return FrontTubeSheets[0];
				}
				catch
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Returns the first rear sheet, or null when the list is empty. ApplyProperties and
		/// LoadBaseProperties need at least one sheet in each list.
		/// </summary>
		public TubeSheet RearTubeSheet
		{
			get
			{
				try
				{
					return RearTubeSheets[0];
				}
				catch
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Rescales every stored length of the layout, its sections and this component by the
		/// factor between inches and millimetres, and sets the Measurement Units text. It returns
		/// false on the first exception. The factor is applied whatever the current units are, so
		/// it must be called only when the unit set actually changes: 5080 to English gives 200,
		/// and a second English call would give about 7.87.
		/// </summary>
		public bool ConvertUnits(TubePro.Classes.TubeLayout.UnitSetEnum toUnits)
		{
			try
			{
				// mult scales lengths. 1/25.4 takes millimetres to inches (25.4 mm → 1 in), and
				// 25.4 goes the other way.
				double mult = 1.0f;
				// Any target other than English is treated as millimetres.
				if (toUnits == TubePro.Classes.TubeLayout.UnitSetEnum.English)
				{
					mult = 1 / 25.4;
					BaseProperties.CustomProperty("Measurement Units", true).Value = "Inches";
				}
				else
				{
					BaseProperties.CustomProperty("Measurement Units", true).Value = "Millimeters";
					mult = 25.4;
				}

				// Layout, section and component properties convert themselves. The fields listed
				// below are scaled by hand with mult.
				this.TubeLayout.BaseProperties.ConvertUnits(toUnits);

				//convert section properties
				foreach (Section section in this.TubeLayout.Sections)
				{
					// Each section converts its own properties first. Its tube geometry fields are
					// then multiplied directly, so a 1.0 in OD becomes 25.4 mm and a 1.25 in pitch
					// becomes 31.75 mm.
					section.BaseProperties.ConvertUnits(toUnits);
					section.TubeOD = section.TubeOD*mult;
					section.TubePitch = section.TubePitch*mult;
					section.TubePitchLong = section.TubePitchLong *mult;
					section.NominalWallThickness = section.NominalWallThickness *mult;
					// Boiler row data in each section scales with the same factor.
					section.ConvertBoilerUnits(mult);
				}

				//convert component properties
				BaseProperties.ConvertUnits(toUnits);

				//convert nozzle properties
				foreach (Nozzle nozzle in Nozzles)
				{
					// Nozzle sizes and positions scale. Rotation is an angle, so it is left alone.
					nozzle.ID = nozzle.ID*mult;
					nozzle.Thickness = nozzle.Thickness*mult;
					nozzle.Length = nozzle.Length*mult;
					nozzle.Location = nozzle.Location*mult;
					nozzle.OffsetCenter = nozzle.OffsetCenter*mult;

					// An impingement plate is optional, so it is scaled only when present.
					if(nozzle.ImpingementPlate != null)
					{
						nozzle.ImpingementPlate.LateralDiameter *= mult;
						nozzle.ImpingementPlate.LongitudinalDiameter *= mult;
						nozzle.ImpingementPlate.Thickness *= mult;
						nozzle.ImpingementPlate.DropFromNozzleEnd *= mult;
						nozzle.ImpingementPlate.PlateOffset *= mult;
					}
				}

				//convert support properties
				foreach (Support support in Shell.Supports)
				{
					// Support X, Y and Location are positions along and across the shell and scale
					// together with the sizes.
					support.Diameter = support.Diameter*mult;
					support.Location = support.Location*mult;
					support.Thickness = support.Thickness * mult;
					support.ElementSpacing = support.ElementSpacing*mult;
					support.Dimension1 = support.Dimension1*mult;
					support.Dimension2 = support.Dimension2*mult;
					support.Dimension3 = support.Dimension3*mult;
					support.Dimension4 = support.Dimension4*mult;
					support.X = support.X*mult;
					support.Y = support.Y*mult;
				}

				// The drum values are reloaded from the properties after
				// BaseProperties.ConvertUnits, so they take the converted numbers instead of being
				// multiplied here.
				this.MudSteamDrumDistance = this.BaseProperties.CustomProperty("Mud-Steam Drum Distance", true).DValue;
				this.MudSteamTubeRowOffset = this.BaseProperties.CustomProperty("Tube-Drum Edge Distance", true).DValue;

				this.MudDrum.DrumShell.Thickness = this.BaseProperties.CustomProperty("mud_thickness", true).DValue;
				// Drum ID is derived from the stored OD: ID = OD − 2 × thickness. For example,
				// 53.54 − 2 × 1.77 = 50.
				this.MudDrum.DrumShell.ID = this.BaseProperties.CustomProperty("mud_OD", true).DValue - this.MudDrum.DrumShell.Thickness * 2;
				this.MudDrum.DrumShell.Length = this.BaseProperties.CustomProperty("mud_length", true).DValue;

				// The steam drum follows the mud drum's order: thickness is loaded first because
				// the ID line reads it to turn the stored OD back into an ID.
				this.SteamDrum.DrumShell.Thickness = this.BaseProperties.CustomProperty("steam_thickness", true).DValue;
				this.SteamDrum.DrumShell.ID = this.BaseProperties.CustomProperty("steam_OD", true).DValue - this.SteamDrum.DrumShell.Thickness*2;
				this.SteamDrum.DrumShell.Length = this.BaseProperties.CustomProperty("steam_length", true).DValue;

				// Sheet sizes are multiplied directly, while the matching tubesheet properties
				// were already converted with the component properties above.
				foreach (TubeSheet ts in FrontTubeSheets)
				{
					ts.OD = ts.OD*mult;
					ts.Thickness = ts.Thickness*mult;
					ts.TopWidth = ts.TopWidth*mult;
					ts.BottomWidth = ts.BottomWidth*mult;
					ts.Height = ts.Height*mult;

				}

				foreach (TubeSheet ts in RearTubeSheets)
				{
					ts.OD = ts.OD*mult;
					ts.Thickness = ts.Thickness*mult;
					ts.TopWidth = ts.TopWidth*mult;
					ts.BottomWidth = ts.BottomWidth*mult;
					ts.Height = ts.Height*mult;

				}
				// On success every length is scaled once. A throw part way returns false, and the
				// values already scaled stay scaled.
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Unlike ConvertUnits, this leaves the layout, the sections and the tubesheets untouched.
		/// </summary>
		public bool ConvertComponentPartUnits(TubePro.Classes.TubeLayout.UnitSetEnum toUnits)
		{
			try
			{
				// Same factor rule as ConvertUnits: 1/25.4 towards inches and 25.4 otherwise,
				// applied regardless of the current units.
				double mult = 1.0f;
				if (toUnits == TubePro.Classes.TubeLayout.UnitSetEnum.English)
				{
					mult = 1/25.4;
					BaseProperties.CustomProperty("Measurement Units", true).Value = "Inches";
				}
				else
				{
					 BaseProperties.CustomProperty("Measurement Units", true).Value = "Millimeters";
					mult = 25.4;
				}

				// Tube length is kept at its current number across the property conversion, so
				// only the parts below are rescaled while the length stays as it was.
				double length = BaseProperties.CustomProperty("Tube Length", true).DValue;
				BaseProperties.ConvertUnits(toUnits);
				BaseProperties.CustomProperty("Tube Length", true).DValue = length;

				//convert nozzle properties
				foreach (Nozzle nozzle in Nozzles)
				{
					// The nozzle and support fields scaled here are the same ones that
					// ConvertUnits scales. A field added to one method needs adding to the other.
					nozzle.ID = nozzle.ID*mult;
					nozzle.Thickness = nozzle.Thickness *mult;
					nozzle.Length = nozzle.Length *mult;
					nozzle.Location = nozzle.Location *mult;
					nozzle.OffsetCenter = nozzle.OffsetCenter *mult;

					if(nozzle.ImpingementPlate != null)
					{
						nozzle.ImpingementPlate.LateralDiameter *= mult;
						nozzle.ImpingementPlate.LongitudinalDiameter *= mult;
						nozzle.ImpingementPlate.Thickness *= mult;
						nozzle.ImpingementPlate.DropFromNozzleEnd *= mult;
						nozzle.ImpingementPlate.PlateOffset *= mult;
					}
				}

				//convert support properties
				foreach (Support support in Shell.Supports)
				{
					support.Diameter = support.Diameter*mult;
					support.Location = support.Location*mult;
					support.Thickness = support.Thickness *mult;
					support.ElementSpacing = support.ElementSpacing *mult;
					support.Dimension1 = support.Dimension1 *mult;
					support.Dimension2 = support.Dimension2 *mult;
					support.Dimension3 = support.Dimension3 *mult;
					support.Dimension4 = support.Dimension4 *mult;
					support.X = support.X *mult;
					support.Y = support.Y *mult;
				}

				// Drum values again come back from the converted properties rather than being
				// multiplied, so the ID is rebuilt from the stored OD less twice the thickness.
				this.MudSteamDrumDistance = this.BaseProperties.CustomProperty("Mud-Steam Drum Distance", true).DValue;
				this.MudSteamTubeRowOffset = this.BaseProperties.CustomProperty("Tube-Drum Edge Distance", true).DValue;

				this.MudDrum.DrumShell.Thickness = this.BaseProperties.CustomProperty("mud_thickness", true).DValue;
				this.MudDrum.DrumShell.ID = this.BaseProperties.CustomProperty("mud_OD", true).DValue - this.MudDrum.DrumShell.Thickness*2;
				this.MudDrum.DrumShell.Length = this.BaseProperties.CustomProperty("mud_length", true).DValue;

				this.SteamDrum.DrumShell.Thickness = this.BaseProperties.CustomProperty("steam_thickness", true).DValue;
				this.SteamDrum.DrumShell.ID = this.BaseProperties.CustomProperty("steam_OD", true).DValue - this.SteamDrum.DrumShell.Thickness*2;
				this.SteamDrum.DrumShell.Length = this.BaseProperties.CustomProperty("steam_length", true).DValue;
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// For each row of each section, it sets both tube ends' angle, sideways offset, bend
		/// radius and straight length so that the mud end covers the same vertical run as the steam
		/// end. A fullReset also sets both end types to a straight single bend. UnitType's setter
		/// calls it with false whenever the type becomes Boiler.
		/// </summary>
		public void InitializeBoilerProperties(bool fullReset = false)
		{
			// Nothing is recomputed when the boiler editor owns the dimensions. BoilerInitialized
			// is then left unchanged.
			if(!BoilerUseEditor)
			{
				// In SI, unitsMult is 1/25.4, and this method divides row distances and tube OD by
				// it, which multiplies them by 25.4. A 1.0 OD then gives a bend radius of 6 × 25.4
				// = 152.4 with the default multiplier. In English it is 1 and changes nothing.
				double unitsMult = 1;
				if (this.TubeLayout.UnitSet == TubePro.Classes.TubeLayout.UnitSetEnum.SI)
					unitsMult = 1 / 25.4;

				foreach (Section section in TubeLayout.Sections)
				{
					// centerY is half the span between the bottom-most and top-most tube. Every
					// row's distance is measured from it.
					double centerY = (section.BottomMostTube.Y - section.TopMostTubeY) / 2;
					foreach (Row row in section.Rows)
					{
						//steam end
						if (fullReset)
						{
							row.SteamSide_TubeEnd.TubeEndType = Row.BoilerTubeEndType.StraightOneBend_Steam;
							row.MudSide_TubeEnd.TubeEndType = Row.BoilerTubeEndType.StraightOneBend_Mud;
						}
						// dw is the steam drum circumference, π × OD, and radius is half the OD.
						// For the default 53.54 OD these are about 168.2 and 26.77.
						double dw = 0;
						double radius = 0;
						dw = SteamDrum.DrumShell.OD*Math.PI;
						radius = SteamDrum.DrumShell.OD/2;
						// Signed distance of the row from centerY, equal to row.Y − centerY. A row
						// whose Y is below centerY gives a negative distance and so a negative
						// angle, which flips the sign of the offset below.
						double distFromCenterLine = -(centerY - row.Y)*1/unitsMult;
						// Row offset from the section centre line, taken as an arc length on the
						// steam drum, becomes an angle as arc / circumference × 2π. For example,
						// an OD of 53.54 gives a circumference of about 168.2; a row 10 off centre
						// then gives 10 / 168.2 × 2π ≈ 0.374 rad ≈ 21.4°.
						double offsetAmtInRadians = (distFromCenterLine/dw)*Math.PI*2;
						// Sideways offset of the tube end on the drum is the chord projection
						// −sin(angle) × radius. The sign follows the row's side of the centre
						// line.
						row.SteamSide_TubeEnd.Offset = (-Math.Sin(offsetAmtInRadians)*radius);
						// AngleA is measured from the opposite direction, so a positive angle of
						// 21.4° gives 158.6°. A negative angle is added to 180° instead, which
						// gives the same result for its magnitude.
						if (offsetAmtInRadians > 0)
							row.SteamSide_TubeEnd.AngleA = Utility.RadToDeg((Math.PI) - offsetAmtInRadians);
						else
							row.SteamSide_TubeEnd.AngleA = Utility.RadToDeg((Math.PI) + offsetAmtInRadians);
						// Every row gets the same steam inlet length, so rows differ on the steam
						// side only in angle and offset.
						row.SteamSide_TubeEnd.LengthBeforeBendA = MudSteamDefaultSteamInletLength;
						double length = row.SteamSide_TubeEnd.LengthBeforeBendA;
						// Default bend radius is a multiple of the first tube's OD. With the
						// multiplier 6 and a 1.0 OD, the radius is 6.0. This needs the row to hold
						// at least one tube.
						row.SteamSide_TubeEnd.BendRadius = this.BoilerDefaultBendRadiusMultiplier*row.Tubes[0].OD*1/unitsMult;
						double bendRadius = row.SteamSide_TubeEnd.BendRadius;
						// From here on only the angle's magnitude is used, so rows the same
						// distance either side of centerY get the same rise and mud length.
						offsetAmtInRadians = Math.Abs(offsetAmtInRadians);
						// Vertical rise at the steam end from the drum centre to the end of the
						// straight inlet, (radius + inlet length) × sin(|angle|).
						double Y = Math.Abs((radius + length)*Math.Sin(offsetAmtInRadians));

						// Continuing the 0.374 rad example with radius 26.77 and inlet 25: Y =
						// 51.77 × sin(0.374) ≈ 18.9. With a bend radius of 6, sideB ≈ 6 − 6 ×
						// 0.931 ≈ 0.41, so totalSide ≈ 19.3.
						double theta;
						theta = offsetAmtInRadians;

						// sideB is the extra rise taken up inside the bend, r − r·cos(θ). It is
						// zero when θ is zero.
						double sideA = bendRadius*Math.Cos(theta);
						double sideB = bendRadius - sideA;

						// totalSide is the full vertical run the steam end covers. The mud end
						// below is solved so that it covers the same run.
						double totalSide = Y + sideB;

						//mud end
						dw = MudDrum.DrumShell.OD*Math.PI;
						// The mud end reuses the same row distance but divides it by the mud
						// drum's circumference, so its angle differs from the steam angle whenever
						// the two drum ODs differ.
						radius = MudDrum.DrumShell.OD/2;
						double tubeY = row.Y;
						offsetAmtInRadians = (distFromCenterLine/dw)*Math.PI*2;

						row.MudSide_TubeEnd.Offset = -Math.Sin(offsetAmtInRadians)*radius;
						// The mud bend radius uses the same multiplier, first-tube OD and unit
						// scaling as the steam end.
						row.MudSide_TubeEnd.BendRadius = this.BoilerDefaultBendRadiusMultiplier*row.Tubes[0].OD*1/unitsMult;
						bendRadius = row.MudSide_TubeEnd.BendRadius;
						if (offsetAmtInRadians > 0)
							row.MudSide_TubeEnd.AngleA = Utility.RadToDeg((Math.PI) - offsetAmtInRadians);
						else
							row.MudSide_TubeEnd.AngleA = Utility.RadToDeg((Math.PI) + offsetAmtInRadians);
						offsetAmtInRadians = Math.Abs(offsetAmtInRadians);
						// sin(90° − θ) equals cos(θ), so sideB here is the same r − r·cos(θ) bend
						// rise as at the steam end, now for the mud angle.
						sideA = bendRadius*Math.Sin((Math.PI/2) - offsetAmtInRadians);
						sideB = bendRadius - sideA;
						// Mud straight length is solved back from totalSide, less the mud bend
						// rise, over sin(angle), less the drum radius. A row exactly on the centre
						// line (zero sine) takes that ratio's value next to the line, the steam
						// radius plus inlet length scaled by mud OD over steam OD.
						length = (offsetAmtInRadians == 0 ? (SteamDrum.DrumShell.OD/2 + length)*MudDrum.DrumShell.OD/SteamDrum.DrumShell.OD : (totalSide - sideB)/Math.Sin(offsetAmtInRadians)) - radius;
						// With equal drums and equal bend radii the two sideB terms cancel, and
						// the length reduces to (radius + inlet) − radius. The mud straight length
						// therefore equals the steam inlet length, for example 25.
						row.MudSide_TubeEnd.LengthBeforeBendA = length;
					}
				}
				// The flag is set only on the non-editor path, after every row has been processed.
				this.BoilerInitialized = true;
			}
		}

		/// <summary>
		/// Same steam-to-mud matching as InitializeBoilerProperties, without the fullReset option
		/// and without the centre-line special case. Row Y is used as stored, and tube OD is
		/// multiplied by unitsMult instead of divided by it.
		/// </summary>
		public void InitializeBoilerPropertiesv3()
		{
			if (!BoilerUseEditor)
			{
				double unitsMult = 1;
				if (this.TubeLayout.UnitSet == TubePro.Classes.TubeLayout.UnitSetEnum.SI)
					unitsMult = 1/25.4;

				foreach (Section section in this.TubeLayout.Sections)
				{
					double centerY = (section.BottomMostTube.Y - section.TopMostTubeY)/2;
					foreach (Row row in section.Rows)
					{
						//steam end
						double circumference = SteamDrum.DrumShell.OD*Math.PI;
						double radius = SteamDrum.DrumShell.OD/2;
						// Signed row distance from centerY, used unscaled for both drums.
						double distFromCenterLine = -(centerY - (row.Y));
						double offsetAmtInRadians = (distFromCenterLine/circumference)*Math.PI*2;
						row.SteamSide_TubeEnd.Offset = (-Math.Sin(offsetAmtInRadians)*radius);
						if (offsetAmtInRadians > 0)
							row.SteamSide_TubeEnd.AngleA = Utility.RadToDeg((Math.PI) - offsetAmtInRadians);
						else
							row.SteamSide_TubeEnd.AngleA = Utility.RadToDeg((Math.PI) + offsetAmtInRadians);
						row.SteamSide_TubeEnd.LengthBeforeBendA = this.MudSteamDefaultSteamInletLength;
						double steamTubeInletLength = row.SteamSide_TubeEnd.LengthBeforeBendA;
						// In SI the radius is multiplier × OD / 25.4, so a 25.4 OD gives 6 × 25.4
						// / 25.4 = 6.
						row.SteamSide_TubeEnd.BendRadius = this.BoilerDefaultBendRadiusMultiplier*row.Tubes[0].OD*unitsMult;
						double steamTubeBendRadius = row.SteamSide_TubeEnd.BendRadius;
						offsetAmtInRadians = Math.Abs(offsetAmtInRadians);
						double Y = Math.Abs((radius + steamTubeInletLength)*Math.Sin(offsetAmtInRadians));

						// Here sideA is the bend rise r − r·sin(90° − θ), which equals r −
						// r·cos(θ).
						double sideA = steamTubeBendRadius - steamTubeBendRadius*Math.Sin((Math.PI/2) - Math.Abs(offsetAmtInRadians));

						// totalSide is the rise the mud end must match: the straight-inlet rise
						// plus the steam bend's rise.
						double totalSide = Math.Abs(Y) + sideA;

						//mud end
						circumference = MudDrum.DrumShell.OD*Math.PI;
						radius = MudDrum.DrumShell.OD/2;
						double tubeY = row.Y;
						// Mud angle from the same distance over the mud drum circumference, so it
						// equals the steam angle only when the ODs match.
						offsetAmtInRadians = (distFromCenterLine/circumference)*Math.PI*2;

						row.MudSide_TubeEnd.Offset = -Math.Sin(offsetAmtInRadians)*radius;
						row.MudSide_TubeEnd.BendRadius = this.BoilerDefaultBendRadiusMultiplier*row.Tubes[0].OD*unitsMult;
						double mudTubeBendRadius = row.MudSide_TubeEnd.BendRadius;
						if (offsetAmtInRadians > 0)
							row.MudSide_TubeEnd.AngleA = Utility.RadToDeg((Math.PI) - offsetAmtInRadians);
						else
							row.MudSide_TubeEnd.AngleA = Utility.RadToDeg((Math.PI) + offsetAmtInRadians);
						offsetAmtInRadians = Math.Abs(offsetAmtInRadians);
						// Mud bend rise, r − r·cos(θ), computed the same way as the steam sideA
						// above.
						sideA = mudTubeBendRadius - mudTubeBendRadius*Math.Sin((Math.PI/2) - offsetAmtInRadians);
						// sin(π − θ) equals sin(θ). Abs keeps the straight length positive before
						// the drum radius is subtracted.
						double length = Math.Abs((totalSide - sideA)/Math.Sin((Math.PI) - offsetAmtInRadians)) - radius;
						// With equal drums and bend radii this again gives a mud length equal to
						// the steam inlet length.
						row.MudSide_TubeEnd.LengthBeforeBendA = length;
					}
				}
				this.BoilerInitialized = true;
			}
		}

		/// <summary>
		/// A matching scheme that leaves out the bend rises. The steam end is set as in the other
		/// methods. The mud angle comes from the scaled row Y, and the mud length is the steam
		/// end's rise divided by the sine of the mud angle.
		/// </summary>
		public void InitializeBoilerPropertiesV2()
		{
			if (!BoilerUseEditor)
			{
                double unitsMult = 1;
                if (this.TubeLayout.UnitSet == TubePro.Classes.TubeLayout.UnitSetEnum.SI)
                    unitsMult = 1/25.4;

                foreach (Section section in this.TubeLayout.Sections)
				{
					double centerY = (section.BottomMostTube.Y - section.TopMostTubeY)/2;
					foreach (Row row in section.Rows)
					{
						//steam end
						double dw = 0;
						double radius = 0;
						dw = SteamDrum.DrumShell.OD*Math.PI;
						radius = SteamDrum.DrumShell.OD/2;
						// Here distFromCenterLine is already divided by the circumference, so it
						// is a fraction of a full turn. Multiplying by 2π turns it into radians,
						// and 0.0595 of a turn gives about 0.374 rad.
						double distFromCenterLine = -(centerY - (row.Y))/dw;
						double offsetAmtInRadians = (distFromCenterLine)*Math.PI*2;

						row.SteamSide_TubeEnd.Offset = (-Math.Sin(offsetAmtInRadians)*radius);
						if (offsetAmtInRadians > 0)
							row.SteamSide_TubeEnd.AngleA = Utility.RadToDeg((Math.PI) - offsetAmtInRadians);
						else
							row.SteamSide_TubeEnd.AngleA = Utility.RadToDeg((Math.PI) + offsetAmtInRadians);
						row.SteamSide_TubeEnd.LengthBeforeBendA = this.MudSteamDefaultSteamInletLength;
						row.SteamSide_TubeEnd.BendRadius = this.BoilerDefaultBendRadiusMultiplier*row.Tubes[0].OD*unitsMult;

						//mud end
						dw = MudDrum.DrumShell.OD*Math.PI;
						radius = MudDrum.DrumShell.OD/2;
						// The mud angle comes from the scaled row Y, while the steam angle above
						// uses the unscaled row Y.
						double mudOffsetInRadians = -(centerY - row.Y*unitsMult)/dw*Math.PI*2;

						row.MudSide_TubeEnd.Offset = -Math.Sin(mudOffsetInRadians)*radius;
						row.MudSide_TubeEnd.BendRadius = this.BoilerDefaultBendRadiusMultiplier*row.Tubes[0].OD*unitsMult;
						if (mudOffsetInRadians > 0)
							row.MudSide_TubeEnd.AngleA = Utility.RadToDeg((Math.PI) - mudOffsetInRadians);
						else
							row.MudSide_TubeEnd.AngleA = Utility.RadToDeg((Math.PI) + mudOffsetInRadians);

						// Matches the mud straight length to the steam end's rise: (inlet + steam
						// radius) × sin(steam angle) / sin(mud angle).
						double length = (row.SteamSide_TubeEnd.LengthBeforeBendA + SteamDrum.DrumShell.OD/2)*Math.Sin(offsetAmtInRadians)/
						                Math.Sin(mudOffsetInRadians);

						double tempLength = 0;
						// tempLength is zero, so the mud length is the matched length less the mud
						// drum radius scaled by unitsMult. In English units, a row exactly at
						// centerY makes both sines zero, and the 0 / 0 ratio gives NaN.
						row.MudSide_TubeEnd.LengthBeforeBendA = length -
						                                        (MudDrum.DrumShell.OD/2 + tempLength)*
						                                        unitsMult;
					}
				}
				this.BoilerInitialized = true;
			}
		}

		/// <summary>
		/// Simplest scheme. It runs even when the boiler editor is selected, always resets both end
		/// types, rounds angles to three decimals, and gives each end a straight length of its drum
		/// radius plus one tube OD, with no matching between the ends.
		/// </summary>
		public void InitializeBoilerPropertiesV1()
		{
            double unitsMult = 1;
            if (this.TubeLayout.UnitSet == TubePro.Classes.TubeLayout.UnitSetEnum.SI)
                unitsMult = 1 / 25.4;

            foreach (Section section in this.TubeLayout.Sections)
			{
				double centerY = (section.BottomMostTube.Y - section.TopMostTubeY)/2;
				foreach (Row row in section.Rows)
				{
					//steam end
					double dw = 0;
					double radius = 0;
					dw = SteamDrum.DrumShell.OD*Math.PI;
					radius = SteamDrum.DrumShell.OD/2;
					double distFromCenterLine = -(centerY - (row.Y))/dw;
					double offsetAmtInRadians = distFromCenterLine*Math.PI*2;

					row.SteamSide_TubeEnd.TubeEndType = Row.BoilerTubeEndType.StraightOneBend_Steam;
					row.SteamSide_TubeEnd.Offset = (-Math.Sin(offsetAmtInRadians)*radius);
					// The angle goes through a string with the format 0.000 and back, which rounds
					// it to three decimals, so 158.6137 becomes 158.614.
					if (offsetAmtInRadians > 0)
						row.SteamSide_TubeEnd.AngleA = Convert.ToDouble(Utility.RadToDeg((Math.PI) - offsetAmtInRadians).ToString("0.000"));
					else
						row.SteamSide_TubeEnd.AngleA = Convert.ToDouble(Utility.RadToDeg((Math.PI) + offsetAmtInRadians).ToString("0.000"));
					// In this variant the straight length before the bend is the drum radius plus
					// one tube OD.
					row.SteamSide_TubeEnd.LengthBeforeBendA = radius + row.Tubes[0].OD*unitsMult;
					row.SteamSide_TubeEnd.BendRadius = this.BoilerDefaultBendRadiusMultiplier*row.Tubes[0].OD*unitsMult;

					//mud end
					dw = MudDrum.DrumShell.OD*Math.PI;
					radius = MudDrum.DrumShell.OD/2;
					// The mud angle is taken from the scaled row Y, as in V2, while the steam
					// angle above uses row Y as stored.
					offsetAmtInRadians = -(centerY - row.Y*unitsMult)/dw*Math.PI*2;

					row.MudSide_TubeEnd.TubeEndType = Row.BoilerTubeEndType.StraightOneBend_Mud;
					row.MudSide_TubeEnd.Offset = -Math.Sin(offsetAmtInRadians)*radius;
					if (offsetAmtInRadians > 0)
						row.MudSide_TubeEnd.AngleA = Convert.ToDouble(Utility.RadToDeg((Math.PI) - offsetAmtInRadians).ToString("0.000"));
					else
						row.MudSide_TubeEnd.AngleA = Convert.ToDouble(Utility.RadToDeg((Math.PI) + offsetAmtInRadians).ToString("0.000"));
					// The mud straight length is its own drum radius plus one scaled OD, so for
					// the 26.77 radius and a 1.0 OD it is 27.77 in English units.
					row.MudSide_TubeEnd.LengthBeforeBendA = radius + row.Tubes[0].OD * unitsMult;
					row.MudSide_TubeEnd.BendRadius = this.BoilerDefaultBendRadiusMultiplier*row.Tubes[0].OD*unitsMult;
				}
			}
			this.BoilerInitialized = true;
		}

		public UnitTypeEnum UnitType
		{
		    get { return _unitType; }
		    set
		    {
                // Init and boiler setup run only on an actual change. Assigning the same type
                // again does nothing.
                if (_unitType != value)
                {
                    _unitType = value;
                    switch (value)
                    {
                        // Air cooler reinitialises only the ends and keeps the shell as it is.
                        case UnitTypeEnum.AirCooler:
                            this.FrontEnd.Init(this);
                            this.RearEnd.Init(this);
                            break;
                        case UnitTypeEnum.Boiler:
                            // Switching to boiler recomputes row geometry without resetting the
                            // tube end types.
                            this.InitializeBoilerProperties(false);
                            break;
                        // Normal, single U-bend, hair pin and multi U-tube all reinitialise the
                        // shell and both ends.
                        default:
                            this.Shell.Init(this);
                            this.FrontEnd.Init(this);
                            this.RearEnd.Init(this);
                            break;
                    }
                }
		    }
		}

		public override string Name
		{
			get
			{
				// An unnamed component is named after its layout.
				if (base.Name == "" || base.Name == null)
					return TubeLayout.Name + " - Component";
                else
					return base.Name;
			}
			set
			{
				// An empty string is stored as given and reads back as the layout-based name.
				base.Name = value;
			}
		}

		/// <summary>
		/// Copies each property value back into the fields and parts; it is the inverse of
		/// LoadBaseProperties and runs at the end of ReadFromFile. Within it, each drum thickness
		/// is set before the ID that is derived from it.
		/// </summary>
		public void ApplyProperties()
		{
			BaseProperties bp = this.BaseProperties;

			// Any other units text leaves the layout unit set unchanged.
			if(bp.CustomProperty("Measurement Units", true).Value == "Inches")
			{
				TubeLayout.UnitSet = TubePro.Classes.TubeLayout.UnitSetEnum.English;
			}
			else if(bp.CustomProperty("Measurement Units", true).Value == "Millimeters")
			{
				TubeLayout.UnitSet = TubePro.Classes.TubeLayout.UnitSetEnum.SI;
			}

			// An unknown Unit Type text leaves the current type as it is.
			switch(bp.CustomProperty("Unit Type", true).Value)
			{
				case "Straight Through Bundle":
					UnitType = UnitTypeEnum.Normal;
					break;
				case "U-Bend Sections":
					UnitType = UnitTypeEnum.SingleUBend;
					break;
				case "Air Cooler":
					UnitType = UnitTypeEnum.AirCooler;
					break;
				case "Hair Pin":
					UnitType = UnitTypeEnum.HairPin;
					break;
				case "Multiple U-Tube Sections":
					UnitType = UnitTypeEnum.MultiUTube;
					break;
				// Switching to Boiler here runs InitializeBoilerProperties at once, using the drum
				// sizes, inlet length and bend multiplier held before the assignments further down
				// in this method.
				case "Mud and Steam Drum Boiler":
					UnitType = UnitTypeEnum.Boiler;
					break;
			}

			// Goes through the TubeLength setter, so every section receives this value, and
			// nothing happens when the layout has no sections.
			TubeLength = bp.CustomProperty("Tube Length", true).DValue;
			// Only the exact text Front selects Front. Any other text, empty included, selects
			// Rear.
			TestFrom = bp.CustomProperty("Test From", true).Value == "Front" ? FromEnum.Front : FromEnum.Rear;
			MeasureSupportsFrom = bp.CustomProperty("Measure Supports From", true).Value == "Front" ? FromEnum.Front : FromEnum.Rear;
			// Only the exact text Yes turns centring on.
			CenterBundle = bp.CustomProperty("Center Component on Sections?", true).Value == "Yes";
			BundleOffsetX = bp.CustomProperty("Bundle Offset X", true).DValue;
			BundleOffsetY = bp.CustomProperty("Bundle Offset Y", true).DValue;
			Rotation = bp.CustomProperty("Bundle Rotation", true).DValue;

			// The rear sheet copies its shape, thickness and rectangular sizes from the front.
			// Only the diameters are set separately.
			this.FrontTubeSheet.Shape = bp.CustomProperty("Tubesheet Type", true).Value == "Circular" ? TubeSheet.TubeSheetShapeEnum.Circular : TubeSheet.TubeSheetShapeEnum.Rectangular;
			this.RearTubeSheet.Shape = FrontTubeSheet.Shape;
			this.FrontTubeSheet.Thickness = bp.CustomProperty("Tubesheet Thickness", true).DValue;
			this.RearTubeSheet.Thickness = FrontTubeSheet.Thickness;
			this.FrontTubeSheet.OD = bp.CustomProperty("Front Tubesheet Diameter", true).DValue;
			this.RearTubeSheet.OD = bp.CustomProperty("Rear Tubesheet Diameter", true).DValue;
			this.FrontTubeSheet.TopWidth = bp.CustomProperty("Tubesheet Top Width", true).DValue;
			this.FrontTubeSheet.BottomWidth = bp.CustomProperty("Tubesheet Bottom Width", true).DValue;
			this.FrontTubeSheet.Height = bp.CustomProperty("Tubesheet Height", true).DValue;
			this.RearTubeSheet.Height = this.FrontTubeSheet.Height;
			this.RearTubeSheet.TopWidth = this.FrontTubeSheet.TopWidth;
			this.RearTubeSheet.BottomWidth = this.FrontTubeSheet.BottomWidth;

			// Shell dimensions are copied directly. The shell is not re-initialised here.
			Shell.Length = bp.CustomProperty("Shell Length", true).DValue;
			Shell.MidShell.ID = bp.CustomProperty("Shell ID", true).DValue;
			Shell.MidShell.Thickness = bp.CustomProperty("Shell Thickness", true).DValue;

			// Channel and header values are copied whatever the tubesheet shape is. The shape only
			// decides which of these properties are tied to the visible set.
			FrontEnd.IncludeChannel = bp.CustomProperty("Front Channel Included", true).Value == "Yes";
			FrontEnd.HeaderBox.Width = bp.CustomProperty("Front Header Width", true).DValue;
			FrontEnd.HeaderBox.Height = bp.CustomProperty("Front Header Height", true).DValue;
			FrontEnd.HeaderBox.Depth = bp.CustomProperty("Front Header Depth", true).DValue;
			FrontEnd.HeaderBox.Thickness = bp.CustomProperty("Front Header Thickness", true).DValue;

			RearEnd.IncludeChannel = bp.CustomProperty("Rear Channel Included", true).Value == "Yes";
			RearEnd.HeaderBox.Width = bp.CustomProperty("Rear Header Width", true).DValue;
			RearEnd.HeaderBox.Height = bp.CustomProperty("Rear Header Height", true).DValue;
			RearEnd.HeaderBox.Depth = bp.CustomProperty("Rear Header Depth", true).DValue;
			RearEnd.HeaderBox.Thickness = bp.CustomProperty("Rear Header Thickness", true).DValue;

			FrontEnd.Channel.ID = bp.CustomProperty("Front Channel ID", true).DValue;
			FrontEnd.Channel.Length = bp.CustomProperty("Front Channel Length", true).DValue;
			FrontEnd.Channel.Thickness = bp.CustomProperty("Front Channel Thk", true).DValue;

			RearEnd.Channel.ID = bp.CustomProperty("Rear Channel ID", true).DValue;
			RearEnd.Channel.Length = bp.CustomProperty("Rear Channel Length", true).DValue;
			RearEnd.Channel.Thickness = bp.CustomProperty("Rear Channel Thickness", true).DValue;

			// The baffle is enabled only when the property reads exactly Yes.
			Shell.HasLongBaffle = bp.CustomProperty("Include Long Baffle", true).Value == "Yes";
			Shell.LongBaffle.Length = bp.CustomProperty("Long Baffle Length", true).DValue;
			Shell.LongBaffle.Width = bp.CustomProperty("Long Baffle Width", true).DValue;
			Shell.LongBaffle.Thickness = bp.CustomProperty("Long Baffle Thickness", true).DValue;
			Shell.LongBaffle.Y = bp.CustomProperty("Long Baffle Location", true).DValue;

			// Steam Drum maps to Front. Any other text, including Mud Drum, maps to Rear.
			if(bp.CustomProperty("Boiler Test From", true).Value == "Steam Drum")
				BoilerTestFrom = FromEnum.Front;
			else
				BoilerTestFrom = FromEnum.Rear;

			// Unlike the unit converters, this also reloads the bend multiplier and the steam
			// inlet length, the values the boiler initialisers read.
			MudSteamDrumDistance = bp.CustomProperty("Mud-Steam Drum Distance", true).DValue;
			MudSteamTubeRowOffset = bp.CustomProperty("Tube-Drum Edge Distance", true).DValue;
			BoilerDefaultBendRadiusMultiplier = bp.CustomProperty("Default Bend Radius Mult.", true).DValue;
			MudSteamDefaultSteamInletLength = bp.CustomProperty("steam_inlet_length", true).DValue;

			MudDrum.DrumShell.Thickness = bp.CustomProperty("mud_thickness", true).DValue;
			// The drum ID is again derived from the OD property, less twice the thickness.
			MudDrum.DrumShell.ID = bp.CustomProperty("mud_OD", true).DValue - MudDrum.DrumShell.Thickness*2;
			MudDrum.DrumShell.Length = bp.CustomProperty("mud_length", true).DValue;

			SteamDrum.DrumShell.Thickness = bp.CustomProperty("steam_thickness", true).DValue;
			SteamDrum.DrumShell.ID = bp.CustomProperty("steam_OD", true).DValue - SteamDrum.DrumShell.Thickness*2;
			SteamDrum.DrumShell.Length = bp.CustomProperty("steam_length", true).DValue;

			// The layout is marked for regeneration only when some property value actually
			// changed.
			if(bp.HasNewValue)
				TubeLayout.GeometryChanged = true;
		}

		/// <summary>
		/// Before any section exists, setting this does nothing and reading gives 200 whatever the
		/// unit set is. The constructor's 200 or 5080 therefore takes effect only when the layout
		/// already has sections.
		/// </summary>
		public double TubeLength
		{
			get
			{
				try
				{
					// With no sections, 200 is reported. Any exception yields 0.
					if(TubeLayout.Sections.Count > 0)
						return TubeLayout.Sections[0].TubeLength;
					else
						return 200;
				}
				catch
				{
					return 0;
				}
			}
			set
			{
				try
				{
					// Tube length lives on the sections. Every section is set to the same value,
					// and failures are ignored.
					foreach(var section in TubeLayout.Sections)
						section.TubeLength = value;
				}
				catch{}
			}
		}

		/// <summary>
		/// Adds the component's property set to bp, each filled from the current field or part
		/// value and grouped as 1 for bundle geometry or 2 for boiler. The names used here are the
		/// keys that ApplyProperties, both converters and the file reader look up, so renaming one
		/// needs the same change in each place.
		/// </summary>
		public void LoadBaseProperties(BaseProperties bp)
		{
			CustomProperty prop;
			prop = bp.AddCustomProperty("Bundle Geometry", CustomProperty.PropertyType.Category);

			// Hidden. Its text is what ApplyProperties maps back to the layout unit set, and the
			// converters rewrite it.
			prop = bp.AddCustomProperty("Measurement Units", CustomProperty.PropertyType.List);
			prop.ListValues = "Inches;Millimeters";
			prop.Hidden = true;
			if(TubeLayout.UnitSet == TubePro.Classes.TubeLayout.UnitSetEnum.English)
				prop.Value = "Inches";
			else
				prop.Value = "Millimeters";

			prop = bp.AddCustomProperty("Unit Type", CustomProperty.PropertyType.List);
			// The boiler type is offered only when the program enables it.
			if(TubeProUI.Program.IsBoilerEnabled)
				prop.ListValues = "Straight Through Bundle;U-Bend Sections;Mud and Steam Drum Boiler";
			else
				prop.ListValues = "Straight Through Bundle;U-Bend Sections";
			// Writes the same texts for each UnitType that ApplyProperties reads back into the
			// type.
			switch(this.UnitType)
			{
				case UnitTypeEnum.Normal:
					prop.Value = "Straight Through Bundle";
					break;
				case UnitTypeEnum.SingleUBend:
					prop.Value = "U-Bend Sections";
					break;
				case UnitTypeEnum.AirCooler:
					prop.Value = "Air Cooler";
					break;
				case UnitTypeEnum.HairPin:
					prop.Value = "Hair Pin";
					break;
				case UnitTypeEnum.MultiUTube:
					prop.Value = "Multiple U-Tube Sections";
					break;
				case UnitTypeEnum.Boiler:
					prop.Value = "Mud and Steam Drum Boiler";
					break;
			}

			prop = bp.AddCustomProperty("Tube Length", CustomProperty.PropertyType.Number);
			prop.Value = TubeLength.ToString();
			prop.UnitString = "in, mm";
			prop.GroupIndex = 1;

			// The key is Test From while the caption shown is Test Tubes From. The file reader
			// sets this caption again on load.
			prop = bp.AddCustomProperty("Test From", "Test Tubes From", CustomProperty.PropertyType.List);
			prop.ListValues = "Front;Rear";
			prop.Value = TestFrom == FromEnum.Front ? "Front" : "Rear";
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Measure Supports From", CustomProperty.PropertyType.List);
			prop.ListValues = "Front;Rear";
			prop.Value = MeasureSupportsFrom == FromEnum.Front ? "Front" : "Rear";
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Center Component on Sections?", CustomProperty.PropertyType.YesNo);
			prop.Value = CenterBundle ? "Yes" : "No";
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Bundle Offset X", CustomProperty.PropertyType.Number);
			prop.Value = BundleOffsetX.ToString();
			prop.UnitString = "in, mm";
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Bundle Offset Y", CustomProperty.PropertyType.Number);
			prop.Value = BundleOffsetY.ToString();
			prop.UnitString = "in, mm";
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Bundle Rotation", CustomProperty.PropertyType.Number);
			prop.Value = Rotation.ToString();
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Tubesheet Geometry", CustomProperty.PropertyType.Category);
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Tubesheet Type", CustomProperty.PropertyType.List);
			prop.ListValues = "Circular;Rectangular";
			prop.Value = FrontTubeSheet.Shape == TubeSheet.TubeSheetShapeEnum.Circular ? "Circular" : "Rectangular";
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Tubesheet Thickness", CustomProperty.PropertyType.Number);
			prop.Value = FrontTubeSheet.Thickness.ToString();
			prop.UnitString = "in, mm";
			prop.GroupIndex = 1;

			// This category and the fields that follow are tied to the Tubesheet Type property
			// through the value Circular. The rectangular ones further down use the value
			// Rectangular.
			prop = bp.AddCustomProperty("Circular Tubesheet Geometry", CustomProperty.PropertyType.Category);
			prop.VisibleEvaluationProperty = "Tubesheet Type";
			prop.VisibleEvaluationValue = "Circular";
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Front Tubesheet Diameter", CustomProperty.PropertyType.Number);
			prop.VisibleEvaluationProperty = "Tubesheet Type";
			prop.VisibleEvaluationValue = "Circular";
			prop.Caption = "Front Diameter";
			prop.UnitString = "in, mm";
			prop.Value = FrontTubeSheet.OD.ToString();
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Rear Tubesheet Diameter", CustomProperty.PropertyType.Number);
			prop.VisibleEvaluationProperty = "Tubesheet Type";
			prop.VisibleEvaluationValue = "Circular";
			prop.Caption = "Rear Diameter";
			prop.UnitString = "in, mm";
			prop.Value = RearTubeSheet.OD.ToString();
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Rectangular Tubesheet Geometry", CustomProperty.PropertyType.Category);
			prop.VisibleEvaluationProperty = "Tubesheet Type";
			prop.VisibleEvaluationValue = "Rectangular";

			prop = bp.AddCustomProperty("Tubesheet Top Width", CustomProperty.PropertyType.Number);
			prop.VisibleEvaluationProperty = "Tubesheet Type";
			prop.VisibleEvaluationValue = "Rectangular";
			prop.Caption = "Top Width";
			prop.UnitString = "in, mm";
			prop.Value = FrontTubeSheet.TopWidth.ToString();
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Tubesheet Bottom Width", CustomProperty.PropertyType.Number);
			prop.VisibleEvaluationProperty = "Tubesheet Type";
			prop.VisibleEvaluationValue = "Rectangular";
			prop.Caption = "Bottom Width";
			prop.UnitString = "in, mm";
			prop.Value = FrontTubeSheet.BottomWidth.ToString();
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Tubesheet Height", CustomProperty.PropertyType.Number);
			prop.VisibleEvaluationProperty = "Tubesheet Type";
			prop.VisibleEvaluationValue = "Rectangular";
			prop.Caption = "Height";
			prop.UnitString = "in, mm";
			prop.Value = FrontTubeSheet.Height.ToString();
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Shell Geometry", CustomProperty.PropertyType.Category);
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Shell Length", CustomProperty.PropertyType.Number);
			prop.Caption = "Length";
			prop.Value = Shell.Length.ToString();
			prop.UnitString = "in, mm";
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Shell ID", CustomProperty.PropertyType.Number);
			prop.Caption = "Diameter";
			prop.UnitString = "in, mm";
			prop.Value = Shell.MidShell.ID.ToString();
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Shell Thickness", CustomProperty.PropertyType.Number);
			prop.Caption = "Thickness";
			prop.UnitString = "in, mm";
			prop.Value = Shell.MidShell.Thickness.ToString();
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Front End", CustomProperty.PropertyType.Category);
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Front Channel Included", CustomProperty.PropertyType.YesNo);
			prop.Caption = "Front Channel/Header Included";
			prop.Value = FrontEnd.IncludeChannel ? "Yes" : "No";
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Front Channel ID", CustomProperty.PropertyType.Number);
			prop.Caption = "Diameter";
			prop.UnitString = "in, mm";
			prop.Value = FrontEnd.Channel.ID.ToString();
			prop.VisibleEvaluationProperty = "Tubesheet Type";
			prop.VisibleEvaluationValue = "Circular";
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Front Channel Length", CustomProperty.PropertyType.Number);
			prop.Caption = "Length";
			prop.UnitString = "in, mm";
			prop.Value = FrontEnd.Channel.Length.ToString();
			prop.VisibleEvaluationProperty = "Tubesheet Type";
			prop.VisibleEvaluationValue = "Circular";
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Front Channel Thk", CustomProperty.PropertyType.Number);
			prop.Caption = "Thickness";
			prop.UnitString = "in, mm";
			prop.Value = FrontEnd.Channel.Thickness.ToString();
			prop.VisibleEvaluationProperty = "Tubesheet Type";
			prop.VisibleEvaluationValue = "Circular";
			prop.GroupIndex = 1;

			// The partition plate lists start at None instead of reading the parts, and
			// ApplyProperties does not copy them back into any field.
			prop = bp.AddCustomProperty("Front Horizontal Partition Plate", CustomProperty.PropertyType.List);
			prop.Caption = "Horizontal Partition Plate";
			prop.ListValues = "Full;None;Left;Right";
			prop.Value = "None";
			prop.VisibleEvaluationProperty = "Tubesheet Type";
			prop.VisibleEvaluationValue = "Circular";
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Front Vertical Partition Plate", CustomProperty.PropertyType.List);
			prop.Caption = "Vertical Partition Plate";
			prop.ListValues = "Full;None;Top;Bottom";
			prop.Value = "None";
			prop.VisibleEvaluationProperty = "Tubesheet Type";
			prop.VisibleEvaluationValue = "Circular";
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Front Header Width", CustomProperty.PropertyType.Number);
			prop.Caption = "Width";
			prop.UnitString = "in, mm";
			prop.Value = FrontEnd.HeaderBox.Width.ToString();
			prop.VisibleEvaluationProperty = "Tubesheet Type";
			prop.VisibleEvaluationValue = "Rectangular";
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Front Header Height", CustomProperty.PropertyType.Number);
			prop.Caption = "Height";
			prop.UnitString = "in, mm";
			prop.Value = FrontEnd.HeaderBox.Height.ToString();
			prop.VisibleEvaluationProperty = "Tubesheet Type";
			prop.VisibleEvaluationValue = "Rectangular";
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Front Header Depth", CustomProperty.PropertyType.Number);
			prop.Caption = "Depth";
			prop.UnitString = "in, mm";
			prop.Value = FrontEnd.HeaderBox.Depth.ToString();
			prop.VisibleEvaluationProperty = "Tubesheet Type";
			prop.VisibleEvaluationValue = "Rectangular";
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Front Header Thickness", CustomProperty.PropertyType.Number);
			prop.Caption = "Thickness";
			prop.UnitString = "in, mm";
			prop.Value = FrontEnd.HeaderBox.Thickness.ToString();
			prop.VisibleEvaluationProperty = "Tubesheet Type";
			prop.VisibleEvaluationValue = "Rectangular";
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Front Header Horizontal Partition Plate", CustomProperty.PropertyType.YesNo);
			prop.Caption = "Horizontal Partition Plate";
			prop.Value = "No";
			prop.VisibleEvaluationProperty = "Tubesheet Type";
			prop.VisibleEvaluationValue = "Rectangular";
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Rear End", CustomProperty.PropertyType.Category);
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Rear Channel Included", CustomProperty.PropertyType.YesNo);
			prop.Caption = "Rear Channel/Header Included";
			prop.Value = RearEnd.IncludeChannel ? "Yes" : "No";
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Rear Channel ID", CustomProperty.PropertyType.Number);
			prop.Caption = "Diameter";
			prop.UnitString = "in, mm";
			prop.Value = RearEnd.Channel.ID.ToString();
			prop.VisibleEvaluationProperty = "Tubesheet Type";
			prop.VisibleEvaluationValue = "Circular";
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Rear Channel Length", CustomProperty.PropertyType.Number);
			prop.Caption = "Length";
			prop.UnitString = "in, mm";
			prop.Value = RearEnd.Channel.Length.ToString();
			prop.VisibleEvaluationProperty = "Tubesheet Type";
			prop.VisibleEvaluationValue = "Circular";
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Rear Channel Thickness", CustomProperty.PropertyType.Number);
			prop.Caption = "Thickness";
			prop.UnitString = "in, mm";
			prop.Value = RearEnd.Channel.Thickness.ToString();
			prop.VisibleEvaluationProperty = "Tubesheet Type";
			prop.VisibleEvaluationValue = "Circular";
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Rear Horizontal Partition Plate", CustomProperty.PropertyType.List);
			prop.Caption = "Horizontal Partition Plate";
			prop.ListValues = "Full;None;Left;Right";
			prop.Value = "None";
			prop.VisibleEvaluationProperty = "Tubesheet Type";
			prop.VisibleEvaluationValue = "Circular";
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Rear Vertical Partition Plate", CustomProperty.PropertyType.List);
			prop.Caption = "Vertical Partition Plate";
			prop.ListValues = "Full;None;Top;Bottom";
			prop.Value = "None";
			prop.VisibleEvaluationProperty = "Tubesheet Type";
			prop.VisibleEvaluationValue = "Circular";
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Rear Header Width", CustomProperty.PropertyType.Number);
			prop.Caption = "Width";
			prop.UnitString = "in, mm";
			prop.Value = RearEnd.HeaderBox.Width.ToString();
			prop.VisibleEvaluationProperty = "Tubesheet Type";
			prop.VisibleEvaluationValue = "Rectangular";
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Rear Header Height", CustomProperty.PropertyType.Number);
			prop.Caption = "Height";
			prop.UnitString = "in, mm";
			prop.Value = RearEnd.HeaderBox.Height.ToString();
			prop.VisibleEvaluationProperty = "Tubesheet Type";
			prop.VisibleEvaluationValue = "Rectangular";
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Rear Header Depth", CustomProperty.PropertyType.Number);
			prop.Caption = "Depth";
			prop.UnitString = "in, mm";
			prop.Value = RearEnd.HeaderBox.Depth.ToString();
			prop.VisibleEvaluationProperty = "Tubesheet Type";
			prop.VisibleEvaluationValue = "Rectangular";
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Rear Header Thickness", CustomProperty.PropertyType.Number);
			prop.Caption = "Thickness";
			prop.UnitString = "in, mm";
			prop.Value = RearEnd.HeaderBox.Thickness.ToString();
			prop.VisibleEvaluationProperty = "Tubesheet Type";
			prop.VisibleEvaluationValue = "Rectangular";
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Rear Header Horizontal Partition Plate", CustomProperty.PropertyType.YesNo);
			prop.Caption = "Horizontal Partition Plate";
			prop.Value = "No";
			prop.VisibleEvaluationProperty = "Tubesheet Type";
			prop.VisibleEvaluationValue = "Rectangular";
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Shell Long Baffle", CustomProperty.PropertyType.Category);
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Include Long Baffle", CustomProperty.PropertyType.YesNo);
			prop.Value = "No";
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Long Baffle Length", CustomProperty.PropertyType.Number);
			prop.Caption = "Length";
			prop.UnitString = "in, mm";
			prop.Value = Shell.LongBaffle.Length.ToString();
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Long Baffle Width", CustomProperty.PropertyType.Number);
			prop.Caption = "Width";
			prop.UnitString = "in, mm";
			prop.Value = Shell.LongBaffle.Width.ToString();
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Long Baffle Thickness", CustomProperty.PropertyType.Number);
			prop.Caption = "Thickness";
			prop.UnitString = "in, mm";
			prop.Value = Shell.LongBaffle.Thickness.ToString();
			prop.GroupIndex = 1;

			prop = bp.AddCustomProperty("Long Baffle Location", CustomProperty.PropertyType.Number);
			prop.Caption = "Location";
			prop.Value = Shell.LongBaffle.Y.ToString();
			prop.GroupIndex = 1;

			// Group 2 holds the boiler category and fields, most of them tied to the Unit Type
			// property through the boiler text.
			prop = bp.AddCustomProperty("Boiler", CustomProperty.PropertyType.Category);
			prop.VisibleEvaluationProperty = "Unit Type";
			prop.VisibleEvaluationValue = "Mud and Steam Drum Boiler";
			prop.GroupIndex = 2;

			prop = bp.AddCustomProperty("Tube Bundle Geometry", CustomProperty.PropertyType.List);
			prop.Caption = "Dimensioning";
			prop.VisibleEvaluationProperty = "Unit Type";
			prop.VisibleEvaluationValue = "Mud and Steam Drum Boiler";
			prop.GroupIndex = 2;
			// Use default dimensions lets the Initialize methods compute boiler geometry. The
			// editor option makes BoilerUseEditor true.
			prop.Value = "Use default dimensions";
			prop.ListValues = "Use default dimensions;Specify in Boiler Editor";

			// Starts as the tube length text. The constructor then overwrites it with the drum
			// distance.
			prop = bp.AddCustomProperty("Mud-Steam Drum Distance", CustomProperty.PropertyType.Number);
			prop.Value = TubeLength.ToString();
			prop.UnitString = "in, mm";
			prop.VisibleEvaluationProperty = "Unit Type";
			prop.VisibleEvaluationValue = "Mud and Steam Drum Boiler";
			prop.GroupIndex = 2;

			// The edge distance, the bend multiplier, the drum sizes and the inlet length are
			// created without a value here, and the constructor fills them from the drum fields.
			prop = bp.AddCustomProperty("Tube-Drum Edge Distance", CustomProperty.PropertyType.Number);
			prop.UnitString = "in, mm";
			prop.GroupIndex = 2;
			prop.VisibleEvaluationProperty = "Unit Type";
			prop.VisibleEvaluationValue = "Mud and Steam Drum Boiler";

			prop = bp.AddCustomProperty("Default Bend Radius Mult.", CustomProperty.PropertyType.Number);
			prop.Caption = "Default Bend Radius Mult.";
			prop.GroupIndex = 2;

			// The Steam Drum text stands for FromEnum.Front, the same mapping ApplyProperties
			// uses.
			prop = bp.AddCustomProperty("Boiler Test From", "Test Tubes From", CustomProperty.PropertyType.List);
			prop.ListValues = "Steam Drum;Mud Drum";
			prop.Value = BoilerTestFrom == FromEnum.Front ? "Steam Drum" : "Mud Drum";
			prop.GroupIndex = 2;

			prop = bp.AddCustomProperty("Steam Drum", CustomProperty.PropertyType.Category);
			prop.VisibleEvaluationProperty = "Unit Type";
			prop.VisibleEvaluationValue = "Mud and Steam Drum Boiler";
			prop.GroupIndex = 2;

			prop = bp.AddCustomProperty("steam_OD", CustomProperty.PropertyType.Number);
			prop.VisibleEvaluationProperty = "Unit Type";
			prop.VisibleEvaluationValue = "Mud and Steam Drum Boiler";
			prop.Caption = "OD";
			prop.UnitString = "in, mm";
			prop.GroupIndex = 2;

			prop = bp.AddCustomProperty("steam_thickness", CustomProperty.PropertyType.Number);
			prop.VisibleEvaluationProperty = "Unit Type";
			prop.VisibleEvaluationValue = "Mud and Steam Drum Boiler";
			prop.Caption = "Thickness";
			prop.UnitString = "in, mm";
			prop.GroupIndex = 2;

			prop = bp.AddCustomProperty("steam_length", CustomProperty.PropertyType.Number);
			prop.VisibleEvaluationProperty = "Unit Type";
			prop.VisibleEvaluationValue = "Mud and Steam Drum Boiler";
			prop.Caption = "Length";
			prop.UnitString = "in, mm";
			prop.GroupIndex = 2;

			prop = bp.AddCustomProperty("steam_inlet_length", CustomProperty.PropertyType.Number);
			prop.Caption = "Inlet Tube Length";
			prop.UnitString = "in, mm";
			prop.GroupIndex = 2;
			prop.Description = "The length of the tube section between the last bend and the steam drum.";

			prop = bp.AddCustomProperty("Mud Drum", CustomProperty.PropertyType.Category);
			prop.VisibleEvaluationProperty = "Unit Type";
			prop.VisibleEvaluationValue = "Mud and Steam Drum Boiler";
			prop.GroupIndex = 2;

			prop = bp.AddCustomProperty("mud_OD", CustomProperty.PropertyType.Number);
			prop.VisibleEvaluationProperty = "Unit Type";
			prop.VisibleEvaluationValue = "Mud and Steam Drum Boiler";
			prop.Caption = "OD";
			prop.UnitString = "in, mm";
			prop.GroupIndex = 2;

			prop = bp.AddCustomProperty("mud_thickness", CustomProperty.PropertyType.Number);
			prop.VisibleEvaluationProperty = "Unit Type";
			prop.VisibleEvaluationValue = "Mud and Steam Drum Boiler";
			prop.Caption = "Thickness";
			prop.UnitString = "in, mm";
			prop.GroupIndex = 2;

			prop = bp.AddCustomProperty("mud_length", CustomProperty.PropertyType.Number);
			prop.VisibleEvaluationProperty = "Unit Type";
			prop.VisibleEvaluationValue = "Mud and Steam Drum Boiler";
			prop.Caption = "Length";
			prop.UnitString = "in, mm";
			prop.GroupIndex = 2;

			foreach(var pair in bp.CustomProperties)
			{
				if(pair.Value.GroupIndex == 1)
					prop.Visible = !(UnitType == UnitTypeEnum.Boiler);
				else if(pair.Value.GroupIndex == 2)
					prop.Visible = UnitType == UnitTypeEnum.Boiler;
			}
		}


		public bool BoilerUseEditor
		{
			get
			{
				try
				{
					// Custom property keys are stored upper-case, so the lookup uses ToUpper. A
					// missing property counts as false.
					return BaseProperties.CustomProperties["Tube Bundle Geometry".ToUpper()].Value == "Specify in Boiler Editor";
				}
				catch
				{
					return false;
				}
			}
		}

		public override void ReadFromFile(string fileName)
		{
			// FileMode.Open throws when the file is absent.
			using (var br = new BinaryReader(File.Open(fileName, FileMode.Open)))
			{
				ReadFromFile(br);
			}
		}


		public override void WriteToFile(string fileName)
		{
			// FileMode.Create truncates any existing file.
			using (var bw = new BinaryWriter(File.Open(fileName, FileMode.Create)))
			{
				WriteToFile(bw);
			}
		}


		/// <summary>
		/// Loads the parts and nozzles, and for newer files the properties, which it then migrates
		/// and applies. Only the first sheet of each list is read here; any further sheets come
		/// from extra data block 0.
		/// </summary>
		public override void ReadFromFile(BinaryReader f)
		{
			// Read order is: front sheet, rear sheet, shell, front end, rear end, nozzles, then
			// properties. It mirrors WriteToFile.
			this.FrontTubeSheet.ReadFromFile(f);
			this.RearTubeSheet.ReadFromFile(f);
		    // The rear flag is forced after reading, so the rear sheet keeps its role whatever the
		    // stream held.
		    this.RearTubeSheet.IsRearTs = true;
			this.Shell.ReadFromFile(f);
			this.FrontEnd.ReadFromFile(f);
			this.RearEnd.ReadFromFile(f);

			// Sheets with no name get Front or Rear, so their tree node keys and the name lookups
			// have text to match.
			if (string.IsNullOrEmpty(this.FrontTubeSheet.Name))
				this.FrontTubeSheet.Name = "Front";
			if (string.IsNullOrEmpty(this.RearTubeSheet.Name))
				this.RearTubeSheet.Name = "Rear";

			//Nozzles
			Nozzles = new List<Nozzle>();
			// The nozzle count is written just before the nozzles. The read order here must match
			// WriteToFile exactly, or every later field shifts.
			int count = f.ReadInt32();
			for (int n = 0; n < count; n++)
			{
				var nozzle = new Nozzle();
				// The nozzle is attached before it reads, so its Component back-reference is
				// already set during ReadFromFile.
				this.AddNozzle(nozzle);
				nozzle.ReadFromFile(f);
			}

			// Files older than 1.04 carry no property block. Their properties keep the values
			// already loaded, and ApplyProperties is not run.
			if (this.TubeLayout.Project.VersionOfFileBeingRead >= 1.04)
			{
				this.BaseProperties.ReadFromFile(f);
				//Translate old strings
				this.BaseProperties.CustomProperty("Test From", true).Caption = "Test Tubes From";
				// Migrations of older property sets follow. Any failure is swallowed, so a partial
				// migration still reaches ApplyProperties.
				try
				{
					CustomProperty prop;

					// Category visibility is set again on every load, whatever the stored settings
					// hold.
					prop = this.BaseProperties.CustomProperty("Circular Tubesheet Geometry", true);
					prop.VisibleEvaluationProperty = "Tubesheet Type";
					prop.VisibleEvaluationValue = "Circular";
					prop = this.BaseProperties.CustomProperty("Rectangular Tubesheet Geometry", true);
					prop.VisibleEvaluationProperty = "Tubesheet Type";
					prop.VisibleEvaluationValue = "Rectangular";

					if (!this.BaseProperties.CustomPropertyExists("Front Horizontal Partition Plate"))
					{
						prop = this.BaseProperties.AddCustomProperty("Front Horizontal Partition Plate", CustomProperty.PropertyType.List);
						prop.Caption = "Horizontal Partition Plate";
						prop.ListValues = "Full;None;Left;Right";
						prop.Value = "None";
						prop.VisibleEvaluationProperty = "Tubesheet Type";
						prop.VisibleEvaluationValue = "Circular";
						// A newly added property is placed directly after a neighbouring property
						// by taking its index + 1 and then reindexing.
						var i = this.BaseProperties.CustomProperty("Front Channel Thk", true).Index;
						prop.Index = i + 1;
						this.BaseProperties.ReindexProperties(prop, false);
					}
					// Older files stored the partition plates as YesNo. They are turned into
					// lists, with Yes mapped to Full and No mapped to None.
					if (this.BaseProperties.CustomProperty("Front Horizontal Partition Plate", true).Type == GUI.CustomProperty.PropertyType.YesNo)
					{
						this.BaseProperties.CustomProperty("Front Horizontal Partition Plate", true).Type = GUI.CustomProperty.PropertyType.List;
						this.BaseProperties.CustomProperty("Front Horizontal Partition Plate", true).ListValues = "Full;None;Left;Right";
					}
					// A Yes or No value is mapped even when the type was already a list, so old
					// values are translated in either case.
					if (this.BaseProperties.CustomProperty("Front Horizontal Partition Plate", true).Value == "Yes")
					{
						this.BaseProperties.CustomProperty("Front Horizontal Partition Plate", true).Value = "Full";
					}
					else if (this.BaseProperties.CustomProperty("Front Horizontal Partition Plate", true).Value == "No")
					{
						this.BaseProperties.CustomProperty("Front Horizontal Partition Plate", true).Value = "None";
					}

					if (!this.BaseProperties.CustomPropertyExists("Front Vertical Partition Plate"))
					{
						prop = this.BaseProperties.AddCustomProperty("Front Vertical Partition Plate", CustomProperty.PropertyType.List);
						prop.Caption = "Vertical Partition Plate";
						prop.ListValues = "Full;None;Top;Bottom";
						prop.Value = "None";
						prop.VisibleEvaluationProperty = "Tubesheet Type";
						prop.VisibleEvaluationValue = "Circular";
						var i = this.BaseProperties.CustomProperty("Front Horizontal Partition Plate", true).Index;
						prop.Index = i + 1;
						this.BaseProperties.ReindexProperties(prop, false);
					}
					if (this.BaseProperties.CustomProperty("Front Vertical Partition Plate", true).Type == GUI.CustomProperty.PropertyType.YesNo)
					{
						this.BaseProperties.CustomProperty("Front Vertical Partition Plate", true).Type = GUI.CustomProperty.PropertyType.List;
						this.BaseProperties.CustomProperty("Front Vertical Partition Plate", true).ListValues = "Full;None;Top;Bottom";
					}
					if (this.BaseProperties.CustomProperty("Front Vertical Partition Plate", true).Value == "Yes")
					{
						this.BaseProperties.CustomProperty("Front Vertical Partition Plate", true).Value = "Full";
					}
					else if (this.BaseProperties.CustomProperty("Front Vertical Partition Plate", true).Value == "No")
					{
						this.BaseProperties.CustomProperty("Front Vertical Partition Plate", true).Value = "None";
					}

					if (!this.BaseProperties.CustomPropertyExists("Rear Horizontal Partition Plate"))
					{
						prop = this.BaseProperties.AddCustomProperty("Rear Horizontal Partition Plate", CustomProperty.PropertyType.List);
						prop.Caption = "Horizontal Partition Plate";
						prop.ListValues = "Full;None;Left;Right";
						prop.Value = "None";
						prop.VisibleEvaluationProperty = "Tubesheet Type";
						prop.VisibleEvaluationValue = "Circular";
						var i = this.BaseProperties.CustomProperty("Rear Channel Thk", true).Index;
						prop.Index = i + 1;
						this.BaseProperties.ReindexProperties(prop, false);
					}
					if (this.BaseProperties.CustomProperty("Rear Horizontal Partition Plate", true).Type == GUI.CustomProperty.PropertyType.YesNo)
					{
						this.BaseProperties.CustomProperty("Rear Horizontal Partition Plate", true).Type = GUI.CustomProperty.PropertyType.List;
						this.BaseProperties.CustomProperty("Rear Horizontal Partition Plate", true).ListValues = "Full;None;Left;Right";
					}
					if (this.BaseProperties.CustomProperty("Rear Horizontal Partition Plate", true).Value == "Yes")
					{
						this.BaseProperties.CustomProperty("Rear Horizontal Partition Plate", true).Value = "Full";
					}
					else if (this.BaseProperties.CustomProperty("Rear Horizontal Partition Plate", true).Value == "No")
					{
						this.BaseProperties.CustomProperty("Rear Horizontal Partition Plate", true).Value = "None";
					}

					if (!this.BaseProperties.CustomPropertyExists("Rear Vertical Partition Plate"))
					{
						prop = this.BaseProperties.AddCustomProperty("Rear Vertical Partition Plate", CustomProperty.PropertyType.List);
						prop.Caption = "Vertical Partition Plate";
						prop.ListValues = "Full;None;Top;Bottom";
						prop.VisibleEvaluationProperty = "Tubesheet Type";
						prop.VisibleEvaluationValue = "Circular";
						var i = this.BaseProperties.CustomProperty("Rear Horizontal Partition Plate", true).Index;
						prop.Index = i + 1;
						this.BaseProperties.ReindexProperties(prop, false);
					}
					if (this.BaseProperties.CustomProperty("Rear Vertical Partition Plate", true).Type == GUI.CustomProperty.PropertyType.YesNo)
					{
						this.BaseProperties.CustomProperty("Rear Vertical Partition Plate", true).Type = GUI.CustomProperty.PropertyType.List;
						this.BaseProperties.CustomProperty("Rear Vertical Partition Plate", true).ListValues = "Full;None;Top;Bottom";
					}
					if (this.BaseProperties.CustomProperty("Rear Vertical Partition Plate", true).Value == "Yes")
					{
						this.BaseProperties.CustomProperty("Rear Vertical Partition Plate", true).Value = "Full";
					}
					else if (this.BaseProperties.CustomProperty("Rear Vertical Partition Plate", true).Value == "No")
					{
						this.BaseProperties.CustomProperty("Rear Vertical Partition Plate", true).Value = "None";
					}

					if (!this.BaseProperties.CustomPropertyExists("Front Header Horizontal Partition Plate"))
					{
						prop = this.BaseProperties.AddCustomProperty("Front Header Horizontal Partition Plate", CustomProperty.PropertyType.YesNo);
						prop.Caption = "Horizontal Partition Plate";
						prop.Value = "No";
						prop.VisibleEvaluationProperty = "Tubesheet Type";
						prop.VisibleEvaluationValue = "Rectangular";
						var i = this.BaseProperties.CustomProperty("Front Header Thickness", true).Index;
						prop.Index = i + 1;
						this.BaseProperties.ReindexProperties(prop, false);
					}

					if (!this.BaseProperties.CustomPropertyExists("Rear Header Horizontal Partition Plate"))
					{
						prop = this.BaseProperties.AddCustomProperty("Rear Header Horizontal Partition Plate", CustomProperty.PropertyType.YesNo);
						prop.Caption = "Horizontal Partition Plate";
						prop.Value = "No";
						prop.VisibleEvaluationProperty = "Tubesheet Type";
						prop.VisibleEvaluationValue = "Rectangular";
						var i = this.BaseProperties.CustomProperty("Rear Header Thickness", true).Index;
						prop.Index = i + 1;
						this.BaseProperties.ReindexProperties(prop, false);
					}

					// Records whether the loaded file was a boiler, based only on the stored Unit
					// Type text.
					this.IsBoilerInitialized = this.BaseProperties.CustomProperty("Unit Type", true).Value == "Mud and Steam Drum Boiler";

					// Files without the boiler block get the full boiler property set added. Its
					// numbers are left blank except the drum distance, which takes the tube
					// length.
					if (!this.BaseProperties.CustomPropertyExists("Mud-Steam Drum Distance"))
					{
						prop = this.BaseProperties.AddCustomProperty("Boiler", CustomProperty.PropertyType.Category);
						prop.VisibleEvaluationProperty = "Unit Type";
						prop.VisibleEvaluationValue = "Mud and Steam Drum Boiler";
						prop.GroupIndex = 2;		

						prop = this.BaseProperties.AddCustomProperty("Mud-Steam Drum Distance", CustomProperty.PropertyType.Number);
						prop.Value = TubeLength.ToString();
						prop.UnitString = "in, mm";
						prop.VisibleEvaluationProperty = "Unit Type";
						prop.VisibleEvaluationValue = "Mud and Steam Drum Boiler";
						prop.GroupIndex = 2;

						prop = this.BaseProperties.AddCustomProperty("Tube-Drum Edge Distance", CustomProperty.PropertyType.Number);
						prop.UnitString = "in, mm";
						prop.GroupIndex = 2;
						prop.VisibleEvaluationProperty = "Unit Type";
						prop.VisibleEvaluationValue = "Mud and Steam Drum Boiler";

						prop = this.BaseProperties.AddCustomProperty("Default Bend Radius Mult.", CustomProperty.PropertyType.Number);
						prop.Caption = "Default Bend Radius Mult.";
						prop.GroupIndex = 2;

						prop = this.BaseProperties.AddCustomProperty("Steam Drum", CustomProperty.PropertyType.Category);
						prop.VisibleEvaluationProperty = "Unit Type";
						prop.VisibleEvaluationValue = "Mud and Steam Drum Boiler";
						prop.GroupIndex = 2;

						prop = this.BaseProperties.AddCustomProperty("steam_OD", CustomProperty.PropertyType.Number);
						prop.VisibleEvaluationProperty = "Unit Type";
						prop.VisibleEvaluationValue = "Mud and Steam Drum Boiler";
						prop.Caption = "OD";
						prop.UnitString = "in, mm";
						prop.GroupIndex = 2;

						prop = this.BaseProperties.AddCustomProperty("steam_thickness", CustomProperty.PropertyType.Number);
						prop.VisibleEvaluationProperty = "Unit Type";
						prop.VisibleEvaluationValue = "Mud and Steam Drum Boiler";
						prop.Caption = "Thickness";
						prop.UnitString = "in, mm";
						prop.GroupIndex = 2;

						prop = this.BaseProperties.AddCustomProperty("steam_length", CustomProperty.PropertyType.Number);
						prop.VisibleEvaluationProperty = "Unit Type";
						prop.VisibleEvaluationValue = "Mud and Steam Drum Boiler";
						prop.Caption = "Length";
						prop.UnitString = "in, mm";
						prop.GroupIndex = 2;

						prop = this.BaseProperties.AddCustomProperty("Mud Drum", CustomProperty.PropertyType.Category);
						prop.VisibleEvaluationProperty = "Unit Type";
						prop.VisibleEvaluationValue = "Mud and Steam Drum Boiler";
						prop.GroupIndex = 2;

						prop = this.BaseProperties.AddCustomProperty("mud_OD", CustomProperty.PropertyType.Number);
						prop.VisibleEvaluationProperty = "Unit Type";
						prop.VisibleEvaluationValue = "Mud and Steam Drum Boiler";
						prop.Caption = "OD";
						prop.UnitString = "in, mm";
						prop.GroupIndex = 2;

						prop = this.BaseProperties.AddCustomProperty("mud_thickness", CustomProperty.PropertyType.Number);
						prop.VisibleEvaluationProperty = "Unit Type";
						prop.VisibleEvaluationValue = "Mud and Steam Drum Boiler";
						prop.Caption = "Thickness";
						prop.UnitString = "in, mm";
						prop.GroupIndex = 2;

						prop = this.BaseProperties.AddCustomProperty("mud_length", CustomProperty.PropertyType.Number);
						prop.VisibleEvaluationProperty = "Unit Type";
						prop.VisibleEvaluationValue = "Mud and Steam Drum Boiler";
						prop.Caption = "Length";
						prop.UnitString = "in, mm";
						prop.GroupIndex = 2;
					}

					if(!this.BaseProperties.CustomPropertyExists("Boiler Test From"))
					{
						prop = this.BaseProperties.AddCustomProperty("Boiler Test From", CustomProperty.PropertyType.List);
						prop.ListValues = "Steam Drum;Mud Drum";
						prop.Caption = "Test Tubes From";
						prop.Value = "Steam Drum";
						prop.VisibleEvaluationProperty = "Unit Type";
						prop.VisibleEvaluationValue = "Mud and Steam Drum Boiler";
						prop.GroupIndex = 2;
						// A newly added Boiler Test From defaults to Steam Drum, which maps to
						// FromEnum.Front.
						this.BoilerTestFrom = FromEnum.Front;
						// The new property is placed right after the bend multiplier.
						int i = this.BaseProperties.CustomProperty("Default Bend Radius Mult.", true).Index;
						prop.Index = i + 1;
						this.BaseProperties.ReindexProperties(prop, false);
					}
				}
				catch{}


				// Pushes the loaded property values back into the fields and parts, so the
				// properties take precedence over the part data read earlier.
				this.ApplyProperties();
			}
		}



		/// <summary>
		/// Undo data uses the file format, so a snapshot from WriteUndo restores through the same
		/// reader. A failure part way leaves whatever was read before it in place.
		/// </summary>
		public void ReadUndo(BinaryReader br)
		{
			try
			{
				// Undo restores through the normal file reader, and any failure is swallowed.
				this.ReadFromFile(br);
			}
			catch{}
		}


		/// <summary>
		/// Writes the same stream as WriteToFile. Failures are swallowed, so a snapshot can be left
		/// incomplete.
		/// </summary>
		public void WriteUndo(BinaryWriter br)
		{
			try
			{
				this.WriteToFile(br);
			}
			catch{}
		}


		/// <summary>
		/// Write order must match ReadFromFile: the five parts, the nozzle count and nozzles, then
		/// the property block.
		/// </summary>
		public override void WriteToFile(BinaryWriter f)
		{
			this.FrontTubeSheet.WriteToFile(f);
			this.RearTubeSheet.WriteToFile(f);
			this.Shell.WriteToFile(f);
			this.FrontEnd.WriteToFile(f);
			this.RearEnd.WriteToFile(f);

			//Nozzles
			int count = Nozzles.Count;
			// The count goes before the nozzles so the reader knows how many to read.
			f.Write(count);
			foreach (Nozzle nozzle in Nozzles)
				nozzle.WriteToFile(f);

			this.BaseProperties.WriteToFile(f, false, false);
		}

		/// <summary>
		/// Exact, case-sensitive match on the name. Null is returned when none matches.
		/// </summary>
		public Nozzle GetNozzle(string name)
		{
			foreach (Nozzle nozzle in Nozzles)
				if (nozzle.Name == name)
					return nozzle;
			return null;
		}

		/// <summary>
		/// Index selects an extra data block. Index 0 is the tubesheet lists, 1 is the drums plus
		/// per-section boiler data, and 2 is per-section data only. ReadExtraDataFromFile must be
		/// called with the same indices in the same order.
		/// </summary>
		public void WriteExtraDataToFile(BinaryWriter f, int index)
		{
		    switch (index)
		    {
                case 0:
                    //tube sheets
                    f.Write(FrontTubeSheets.Count);
                    foreach (TubeSheet ts in FrontTubeSheets)
                    {
                        ts.WriteToFile(f);
                    }
                    // Each list is written as a count followed by its sheets, front list first.
                    f.Write(RearTubeSheets.Count);
                    foreach (TubeSheet ts in RearTubeSheets)
                    {
                        ts.WriteToFile(f);
                    }
                    break;
                case 1:
                    // Steam drum first, then mud drum, then the sections in layout order; the
                    // reader follows the same order.
                    this.SteamDrum.WriteToFile(f);
                    this.MudDrum.WriteToFile(f);
                    foreach (Section section in TubeLayout.Sections)
                        section.WriteExtraDataToFile(f, index);
                    break;
                // Any index other than 0, 1 or 2 writes nothing.
                case 2:
                    foreach (Section section in TubeLayout.Sections)
                        section.WriteExtraDataToFile(f, index);
                    break;
            }
		}

		

		/// <summary>
		/// Reads the block that WriteExtraDataToFile wrote for the same index, then copies the
		/// loaded values into the related properties so that a later ApplyProperties keeps them.
		/// </summary>
		public void ReadExtraDataFromFile(BinaryReader f, int index)
		{
		    switch (index)
		    {
                case 0:
                    //tube sheets
                    int count = f.ReadInt32();
                    // The lists are replaced, not merged. Each sheet is initialised before reading
                    // so it has its owner.
                    FrontTubeSheets = new List<TubeSheet>();
                    for (int c = 0; c < count; c++)
                    {
                        var ts = new TubeSheet();
                        ts.Init(this);
                        ts.ReadFromFile(f);
                        FrontTubeSheets.Add(ts);
                    }
                    count = f.ReadInt32();
                    RearTubeSheets = new List<TubeSheet>();
                    for (int c = 0; c < count; c++)
                    {
                        var ts = new TubeSheet();
                        ts.Init(this);
                        ts.ReadFromFile(f);
                        RearTubeSheets.Add(ts);
                    }

                    // Copies the first front and rear sheets back into the properties so that
                    // ApplyProperties does not overwrite the sheets just read. This needs at least
                    // one sheet in each list.
                    if (FrontTubeSheet.Shape == TubeSheet.TubeSheetShapeEnum.Circular)
                        BaseProperties.CustomProperty("Tubesheet Type", true).Value = "Circular";
                    else
                        BaseProperties.CustomProperty("Tubesheet Type", true).Value = "Rectangular";
                    BaseProperties.CustomProperty("Tubesheet Thickness", true).DValue = FrontTubeSheet.Thickness;
                    BaseProperties.CustomProperty("Front Tubesheet Diameter", true).DValue = FrontTubeSheet.OD;
                    BaseProperties.CustomProperty("Rear Tubesheet Diameter", true).DValue = RearTubeSheet.OD;
                    BaseProperties.CustomProperty("Tubesheet Top Width", true).DValue = FrontTubeSheet.TopWidth;
                    BaseProperties.CustomProperty("Tubesheet Bottom Width", true).DValue = FrontTubeSheet.BottomWidth;
                    BaseProperties.CustomProperty("Tubesheet Height", true).DValue = FrontTubeSheet.Height;
                    break;
                case 1:
                    // Drums are read in place, steam then mud, in the writer's order.
                    this.SteamDrum.ReadFromFile(f);
                    this.MudDrum.ReadFromFile(f);
                    foreach (Section section in TubeLayout.Sections)
                        section.ReadExtraDataFromFile(f, index);

                    // The drum distance and edge distance are not in the drum data. These lines
                    // write the current field values back into the properties.
                    this.BaseProperties.CustomProperty("Mud-Steam Drum Distance", true).DValue = this.MudSteamDrumDistance;
                    this.BaseProperties.CustomProperty("Tube-Drum Edge Distance", true).DValue = this.MudSteamTubeRowOffset;

                    BaseProperties.CustomProperty("mud_thickness", true).DValue = this.MudDrum.DrumShell.Thickness;
                    // OD is stored in the properties and rebuilt as ID + 2 × thickness. For
                    // example, 50 + 2 × 1.77 = 53.54.
                    BaseProperties.CustomProperty("mud_OD", true).DValue = this.MudDrum.DrumShell.ID+this.MudDrum.DrumShell.Thickness*2;
                    BaseProperties.CustomProperty("mud_length", true).DValue = this.MudDrum.DrumShell.Length;
                    BaseProperties.CustomProperty("steam_thickness", true).DValue = this.SteamDrum.DrumShell.Thickness;
                    BaseProperties.CustomProperty("steam_OD", true).DValue = this.SteamDrum.DrumShell.ID+this.SteamDrum.DrumShell.Thickness*2;
                    BaseProperties.CustomProperty("steam_length", true).DValue = this.SteamDrum.DrumShell.Length;

                    try
                    {
                        // Drops a property that older files may still carry. Keys are stored
                        // upper-case.
                        if (this.BaseProperties.CustomPropertyExists("Tube-Drum End Offset"))
                            this.BaseProperties.CustomProperties.Remove("Tube-Drum End Offset".ToUpper());
                    }
                    catch{}
                    break;
                case 2:
                    foreach (Section section in TubeLayout.Sections)
                        section.ReadExtraDataFromFile(f, index);
                    break;
            }

			
		}

        public enum FromEnum { Front, Rear }
		public enum UbendDirectionEnum { AcrossRows, AlongRows }

		/// <summary>
		/// Normal is the first value, so it is what the backing field holds before any assignment.
		/// </summary>
		public enum UnitTypeEnum { Normal, SingleUBend, AirCooler, HairPin, MultiUTube, Boiler }
		public enum OrientationEnum { Horizontal, Vertical }

        /// <summary>
        /// Renders with no legend and every display option at its default.
        /// </summary>
        public override EntityList Render3D(int layerIndex)
        {
            return Render3D(layerIndex, null);
        }

		/// <summary>
		/// Rebuilds the entity list from scratch. It disposes the old entities, gives sections
		/// consecutive layer indices, adds tubes, then shell and parts, then optional number and
		/// name labels, and returns the new list.
		/// </summary>
		public EntityList Render3D(int layerIndex, GUI.Legend legend, bool excludeTubes = false, bool show3DTubeNumbering = false, bool show3DRowNumbering = false,
			bool show3DSectionNames = false, bool hideShell = false, bool show3DColNumbering = false)
		{
			try
			{
                // Old entities are disposed and replaced on every render.
                LayerIndex = layerIndex;
				foreach (Entity e in Entities)
					e.Dispose();

				Entities = new EntityList();

				//draw bundle
				int index = LayerIndex;
				// Sections take consecutive layers from the given index. Three sections starting
				// at layer 5 get 5, 6 and 7, and MaxLayerIndex becomes 8.
				foreach (Section s in TubeLayout.Sections)
				{
					s.DrawLayerIndex = index;
					index++;
				}

				//tubes
                Entities.AddRange(new TubingComponentModel().BuildTubes(this, excludeTubes));

				//shell
                Entities.AddRange(new TubingComponentModel().BuildParts(this, layerIndex, legend, hideShell, false, false));

				// Labels are drawn only for a section whose first row holds at least one tube, and
				// only when at least one of the four display flags is set.
				foreach (Section s in TubeLayout.Sections)
				{
					//Row/Tube numbers
					if(s.Rows.Count > 0 && s.Rows[0].Tubes.Count > 0 && (show3DRowNumbering | show3DTubeNumbering | show3DSectionNames | show3DColNumbering))
						Entities.AddRange(new RowTubeLines().DrawShapeCoords(s, Color.Black, Color.Gray, show3DTubeNumbering, show3DColNumbering, show3DRowNumbering, show3DSectionNames));

				}
                MaxLayerIndex = index;

                // Set only after a complete build, just before the list is returned.
                ReportImageUpToDate = true;

				return Entities;
			}
			catch (Exception)
			{
				// Any failure during the build returns null rather than a partial list.
				return null;
			}
		}

		/// <summary>
		/// Finds or creates the render state for o. A new state starts with the given visibility;
		/// an existing one keeps its own and is returned unchanged.
		/// </summary>
		public ModelView3D.RenderState AddRenderState(List<ModelView3D.RenderState> renderStates, object    o, bool visible)
		{
			try
			{
				// An existing state for the owner is reused, so each owner has at most one state.
				var rs = RenderStateExists(renderStates, o);
				if(rs == null)
				{
					rs = new ModelView3D.RenderState();
					// An owner that is not a Shape3D throws here, and the method returns null.
					rs.Owner = (Shape3D)o;
					rs.Visible = visible;
					renderStates.Add(rs);
				}
				return rs;
			}
			catch{return null;}
		}

		/// <summary>
		/// Owners are matched by reference. A null list or no match gives null.
		/// </summary>
		public ModelView3D.RenderState RenderStateExists(List<ModelView3D.RenderState> renderStates, object o)
		{
			try
			{
				if(renderStates != null)
				    foreach (var rs in renderStates)
				        if(rs.Owner == o)
				            return rs;
				return null;
			}
			catch{return null;}
		}

		/// <summary>
		/// Gives a tree node's check state from the visibility of the owner's render state.
		/// </summary>
		private bool isChecked(List<ModelView3D.RenderState> renderStates, object o)
		{
			try
			{
				if(renderStates != null)
					foreach(var rs in renderStates)
						if(rs.Owner == o)
							return rs.Visible;
				// An owner with no state, or no list at all, counts as visible.
				return true;
			}
			catch{return true;}
		}

		/// <summary>
		/// Any other colour, even another partly transparent one, reads as not transparent. An
		/// owner with no state, or no list, also gives false.
		/// </summary>
		private bool isTransparent(List<ModelView3D.RenderState> renderStates, object o)
		{
			try
			{
				if(renderStates != null)
					foreach(var rs in renderStates)
						if(rs.Owner == o)
							return rs.Color == Color.FromArgb(55, 255, 255, 255);
				return false;
			}
			catch{return false;}
		}

		/// <summary>
		/// Builds the tree without render states, so every part counts as visible and none as
		/// transparent.
		/// </summary>
		public override void AddTreeNodes(TreeView tv, TreeNodeCollection nodes)
		{
			AddTreeNodes(tv, nodes, null);
		}

		/// <summary>
		/// Name matching ignores case, so front matches FRONT. No match returns null.
		/// </summary>
		public TubeSheet GetFrontTubeSheet(string name)
		{
			// An empty or null name returns the first sheet. This throws when the list is empty.
			if(string.IsNullOrEmpty(name))
				return FrontTubeSheets[0];
			foreach(var ts in FrontTubeSheets)
				if(ts.Name.ToUpper() == name.ToUpper())
					return ts;
			return null;
		}

		public TubeSheet GetRearTubeSheet(string name)
		{
			if(string.IsNullOrEmpty(name))
				return RearTubeSheets[0];
			foreach(var ts in RearTubeSheets)
				if(ts.Name.ToUpper() == name.ToUpper())
					return ts;
			return null;
		}

		/// <summary>
		/// Adds one component node with a branch for each part. Each node's Tag is the part it
		/// stands for, and its check state comes from renderStates. When hideList is given, nodes
		/// are collected into it, and which ones are collected depends on whether render states are
		/// given.
		/// </summary>
		public void AddTreeNodes(TreeView tv, TreeNodeCollection nodes, List<ModelView3D.RenderState> renderStates, List<TreeNode> hideList = null)
		{
			try
			{
				TreeNode node;
				TreeNode parentNode;
				TreeNode childNode;

				// Node keys carry prefixes such as Transparent: or Section name:Rows. The
				// transparent child shares its parent's Tag, so only the key tells them apart.
				parentNode = nodes.Add("Component:" + TubeLayout.ComponentName, "Component:" + TubeLayout.ComponentName);
				parentNode.ImageKey = "component";
				parentNode.SelectedImageKey = parentNode.ImageKey;
				parentNode.Tag = this;
				parentNode.Checked = isChecked(renderStates, this);
				if(hideList != null)
					hideList.Add(parentNode);

				// A boiler shows only the drums and sections. The sheets, shell, ends, supports
				// and nozzles appear only for other unit types.
				if(UnitType == UnitTypeEnum.Boiler)
				{
					node = parentNode.Nodes.Add("Steam Drum", "Steam Drum");
					node.Tag = this.SteamDrum;
					node.Checked = isChecked(renderStates, this.SteamDrum);
					node.ImageKey = "steamdrum";
					node.SelectedImageKey = "steamdrum";
					// Without render states, the check box is hidden on the node.
					if (renderStates == null) 
                        TreeViewHelper.hideCheck(tv, node);
					var childNode3 = node.Nodes.Add("Transparent:Steam Drum", "Transparent");
					childNode3.Tag = this.SteamDrum;
					childNode3.ImageKey = "steamdrum";
					childNode3.Checked = isTransparent(renderStates, this.SteamDrum);

					node = parentNode.Nodes.Add("Mud Drum", "Mud Drum");
					node.Tag = this.MudDrum;
					node.Checked = isChecked(renderStates, this.MudDrum);
					node.ImageKey = "muddrum";
					node.SelectedImageKey = "muddrum";
					if (renderStates == null) 
                        TreeViewHelper.hideCheck(tv, node);
					var childNode4 = node.Nodes.Add("Transparent:Mud Drum", "Transparent");
					childNode4.Tag = this.MudDrum;
					childNode4.ImageKey = "muddrum";
					childNode4.Checked = isTransparent(renderStates, this.MudDrum);

					node = parentNode.Nodes.Add("Tube Sections", "Tube Sections");
					node.ImageKey = "multimap";
					node.SelectedImageKey = "multimap";
					foreach (Section section in TubeLayout.Sections)
					{
						childNode = node.Nodes.Add("Section: " + section.Name, "Section: " + section.Name);
						childNode.Tag = section;
						childNode.ImageKey = "section";
						childNode.SelectedImageKey = "section";
						childNode.Checked = isChecked(renderStates, section);
                        if (renderStates == null) 
                            TreeViewHelper.hideCheck(tv, childNode);
						var childNode2 = childNode.Nodes.Add("Transparent:" + section.Name, "Transparent");
						childNode2.Tag = section;
						childNode2.ImageKey = "section";
						childNode2.Checked = isTransparent(renderStates, section);

						childNode2 = childNode.Nodes.Add(section.Name + ":Rows", "Rows");
						// The Rows and Columns group nodes always start checked, since they have
						// no render state of their own.
						childNode2.Checked = true;
						childNode2.ImageKey = "row";
						childNode2.Tag = section;
						// Row nodes are gathered in a list and added in a single AddRange call.
						var nodesList = new List<TreeNode>();
						foreach (Row row in section.Rows)
						{
							var n = new TreeNode();
							n.Text = "Row: " + row.RowIndex;
							n.Tag = row;
							n.ImageKey = "row";
							n.Checked = isChecked(renderStates, row);
                            if (renderStates == null) 
                                TreeViewHelper.hideCheck(tv, n);
							nodesList.Add(n);
						}
						childNode2.Nodes.AddRange(nodesList.ToArray());
						if(hideList != null)
							hideList.Add(childNode2);

						childNode2 = childNode.Nodes.Add(section.Name + ":Columns", "Columns");
						childNode2.Checked = true;
						childNode2.ImageKey = "column";
						childNode2.Tag = section;
						if(hideList != null)
							hideList.Add(childNode2);
						nodesList = new List<TreeNode>();
						foreach (Column column in section.Columns)
						{
							var n = new TreeNode();
							n.Text = "Column: " + column.ColumnIndex;
							n.Tag = column;
							n.Checked = isChecked(renderStates, column);
							n.ImageKey = "column";
                            if (renderStates == null) 
                                TreeViewHelper.hideCheck(tv, n);
							nodesList.Add(n);

						}
						childNode2.Nodes.AddRange(nodesList.ToArray());
					}
					if(hideList != null)
						hideList.Add(node);
				}
				else
				{
					//tube sheets
					foreach (TubeSheet ts in FrontTubeSheets)
					{
						node = parentNode.Nodes.Add("Front Tubesheet - " + ts.Name, "Front Tubesheet - " + ts.Name);
						node.Tag = ts;
						node.Checked = isChecked(renderStates, ts);
						node.ImageKey = "frontTS";
						node.SelectedImageKey = "frontTS";
                        // These nodes go to the hide list only when there are no render states.
                        if (renderStates == null && hideList != null)
                            hideList.Add(node);

                        var childNode5 = node.Nodes.Add("Transparent:Front Tubesheet - " + ts.Name, "Transparent");
                        childNode5.Tag = ts;
                        childNode5.ImageKey = "frontTS";
                        childNode5.Checked = isTransparent(renderStates, ts);
                    }
					foreach (TubeSheet ts in RearTubeSheets)
					{
						node = parentNode.Nodes.Add("Rear Tubesheet - " + ts.Name, "Rear Tubesheet - " + ts.Name);
						node.Tag = ts;
						node.ImageKey = "rearTS";
						node.SelectedImageKey = "rearTS";
						node.Checked = isChecked(renderStates, ts);
                        if (renderStates == null && hideList != null)
                            hideList.Add(node);


                        var childNode6 = node.Nodes.Add("Transparent:Rear Tubesheet - " + ts.Name, "Transparent");
                        childNode6.Tag = ts;
                        childNode6.ImageKey = "rearTS";
                        childNode6.Checked = isTransparent(renderStates, ts);
                    }

					//shell
					node = parentNode.Nodes.Add("Shell", "Shell");
					node.Tag = this.Shell;
					node.Checked = isChecked(renderStates, this.Shell);
					node.ImageKey = "shell";
					node.SelectedImageKey = "shell";
                    if (renderStates == null && hideList != null)
                        hideList.Add(node);

                    var childNode7 = node.Nodes.Add("Transparent:Shell", "Transparent");
                    childNode7.Tag = this.Shell;
                    childNode7.ImageKey = "shell";
                    childNode7.Checked = isTransparent(renderStates, this.Shell);

					//front end
					node = parentNode.Nodes.Add("Front Channel/Header", "Front Channel/Header");
					node.Tag = this.FrontEnd;
					node.Checked = isChecked(renderStates, this.FrontEnd);
					node.ImageKey = "frontrearend";
					node.SelectedImageKey = "frontrearend";
                    if (renderStates == null && hideList != null)
                        hideList.Add(node);


                    var childNode8 = node.Nodes.Add("Transparent:Front Channel/Header", "Transparent");
                    childNode8.Tag = this.FrontEnd;
                    childNode8.ImageKey = "frontrearend";
                    childNode8.Checked = isTransparent(renderStates, this.FrontEnd);

                    //rear end
                    node = parentNode.Nodes.Add("Rear Channel/Header", "Rear Channel/Header");
					node.Tag = this.RearEnd;
					node.Checked = isChecked(renderStates, this.RearEnd);
					node.ImageKey = "frontrearend";
					node.SelectedImageKey = "frontrearend";
                    if (renderStates == null && hideList != null)
                        hideList.Add(node);

                    var childNode9 = node.Nodes.Add("Transparent:Rear Channel/Header", "Transparent");
                    childNode9.Tag = this.RearEnd;
                    childNode9.ImageKey = "section";
                    childNode9.Checked = isTransparent(renderStates, this.RearEnd);

                    //supports
                    node = parentNode.Nodes.Add("Support Plate Groups", "Support Plate Groups");
					node.Checked = true;
					node.ImageKey = "supportgroup";
					node.SelectedImageKey = "supportgroup";
					if(renderStates == null && hideList != null)
						hideList.Add(node);
					foreach(Support support in this.Shell.Supports)
					{
					    // Support nodes are added by text only, with no key, so key-based lookups
					    // in the collection do not find them.
					    childNode = node.Nodes.Add("# " + support.Name);
					    childNode.Tag = support;
					    childNode.ImageKey = "support";
					    childNode.SelectedImageKey = "support";
					    childNode.Checked = isChecked(renderStates, support);
					    if(renderStates == null && hideList != null)
					        hideList.Add(childNode);
					    var childNode10 = childNode.Nodes.Add("Transparent:# " + support.Name, "Transparent");
                        childNode10.Tag = support;
                        childNode10.ImageKey = "support";
                        childNode10.Checked = isTransparent(renderStates, support);
                    }
					//nozzles
					node = parentNode.Nodes.Add("Nozzles", "Nozzles");
					node.Checked = true;
					node.ImageKey = "nozzle1";
					node.SelectedImageKey = "nozzle1";
					if (renderStates == null && hideList != null) 
                        hideList.Add(node);
					foreach (Nozzle nozzle in this.Nozzles)
					{
						childNode = node.Nodes.Add("# " + nozzle.Name);
						childNode.Tag = nozzle;
						childNode.Checked = isChecked(renderStates, nozzle);
						childNode.ImageKey = "nozzle1";
						childNode.SelectedImageKey = "nozzle1";
						if (renderStates == null && hideList != null) 
                            hideList.Add(childNode);
                        var childNode11 = childNode.Nodes.Add("Transparent" + "# " + nozzle.Name, "Transparent");
                        childNode11.Tag = nozzle;
                        childNode11.ImageKey = "nozzle1";
                        childNode11.Checked = isTransparent(renderStates, nozzle);
                    }
					//sections
					node = parentNode.Nodes.Add("Tube Sections", "Tube Sections");
					node.ImageKey = "multimap";
					node.SelectedImageKey = "multimap";
					foreach (Section section in TubeLayout.Sections)
					{
						// Outside the boiler branch the section node is added by text only, with
						// no key.
						childNode = node.Nodes.Add("Section: " + section.Name);
						childNode.Tag = section;
						childNode.ImageKey = "section";
						childNode.SelectedImageKey = "section";
						childNode.Checked = isChecked(renderStates, section);
						if (renderStates == null && hideList != null)
							hideList.Add(childNode);

						var childNode2 = childNode.Nodes.Add(section.Name + ":Rows", "Rows");
						childNode2.Checked = true;
						childNode2.ImageKey = "row";
						childNode2.Tag = section;
						// In this branch the Rows and Columns group nodes join hideList whether or
						// not render states are given.
						if (hideList != null) 
                            hideList.Add(childNode2);
						var nodesList = new List<TreeNode>();
						foreach (Row row in section.Rows)
						{
						    var n = new TreeNode();
						    n.Text = "Row: " + row.RowIndex;
						    n.Tag = row;
						    n.ImageKey = "row";
						    n.Checked = isChecked(renderStates, row);
						    if (renderStates == null) 
                                TreeViewHelper.hideCheck(tv, n);
						    nodesList.Add(n);
						}
						childNode2.Nodes.AddRange(nodesList.ToArray());

					    childNode2 = childNode.Nodes.Add(section.Name + ":Columns", "Columns");
					    childNode2.Checked = true;
					    childNode2.ImageKey = "column";
					    childNode2.Tag = section;
					    if (hideList != null) 
                            hideList.Add(childNode2);
					    nodesList = new List<TreeNode>();
						foreach (Column column in section.Columns)
						{
						    var n = new TreeNode();
						    n.Text = "Column: " + column.ColumnIndex;
						    n.Tag = column;
						    n.Checked = isChecked(renderStates, column);
						    n.ImageKey = "column";
						    if (renderStates == null) 
                                TreeViewHelper.hideCheck(tv, n);
						    nodesList.Add(n);

						}
						childNode2.Nodes.AddRange(nodesList.ToArray());
					}
					// The Tube Sections group node is added to hideList last, after its children.
					if (hideList != null) 
                        hideList.Add(node);
				}
			}
			catch{}
		}

		/// <summary>
		/// Builds floating name labels for each sheet, support and nozzle, or for just the two
		/// drums in a boiler. They are placed from the bundle offsets, or from the centred normal
		/// position when CenterBundle is set.
		/// </summary>
		public LabelList Render3DPartNames(ViewportLayout vpt)
		{

			// qc is always zero, so labels start at the bundle's base plane along the tube axis.
			double qc = 0 * 25.4f;
			// Offsets are divided by the layout's lengthMult, so with a lengthMult of 25.4 an
			// offset of 254 becomes 10.
			var unitsMult = 1/TubeLayout.lengthMult;
			double qx = this.BundleOffsetX * unitsMult;
			double qy = this.BundleOffsetY * unitsMult;
			// A centred bundle uses the computed normal position, with Y negated, in place of the
			// user's offsets.
			if(CenterBundle)
			{
				qx = this.NormalX;
				qy = -this.NormalY;
			}
			LabelList ll = new LabelList();
			devDept.Eyeshot.Labels.Label label;
			// All labels share one bold 12-point font.
			System.Drawing.Font f = new System.Drawing.Font("Segoe UI", 12f, System.Drawing.FontStyle.Bold);
			if(this.UnitType != UnitTypeEnum.Boiler)
			{
				foreach(var ts in FrontTubeSheets)
				{
					// The second point coordinate runs along the tube axis, and the sheet's X and
					// Y go into the first and third coordinates.
					label = new LeaderAndText(new devDept.Geometry.Point3D(qx + ts.X, qc, qy + ts.Y), ts.Name, f, System.Drawing.Color.WhiteSmoke, new devDept.Geometry.Vector2D(100, 100));
					ll.Add(label);
				}
				foreach(var ts in RearTubeSheets)
				{
					// Rear sheets are labelled one tube length along the axis from the front.
					label = new LeaderAndText(new devDept.Geometry.Point3D(qx + ts.X, qc + this.TubeLength, qy + ts.Y), ts.Name, f, System.Drawing.Color.WhiteSmoke, new devDept.Geometry.Vector2D(100, 100));
					ll.Add(label);
				}
				foreach(var support in Shell.Supports)
				{
					// Supports are placed along the axis at the location the shell computes for
					// their name.
					label = new LeaderAndText(new devDept.Geometry.Point3D(qx + support.X, Shell.SupportLocation3D(support.Name), qy + support.Y), support.Name, f, System.Drawing.Color.WhiteSmoke, new devDept.Geometry.Vector2D(100, 100));
					ll.Add(label);
				}

				foreach(var nozzle in this.Nozzles)
				{
					// A nozzle's Z goes on the axis, and its X and Y are offset the same way as
					// the sheets'.
					label = new LeaderAndText(new devDept.Geometry.Point3D(qx + nozzle.X, nozzle.Z, qy + nozzle.Y), nozzle.Name, f, System.Drawing.Color.WhiteSmoke, new devDept.Geometry.Vector2D(100, 100));
					ll.Add(label);
				}
			}
			else
			{
				// The steam drum label sits at the bundle offset itself.
				label = new LeaderAndText(new devDept.Geometry.Point3D(qx + 0, 0,qy + 0), "Steam Drum", f, System.Drawing.Color.WhiteSmoke, new devDept.Geometry.Vector2D(100, 100));
				ll.Add(label);
				// The mud drum label sits below the steam drum by the drum distance, scaled to
				// display units.
				label = new LeaderAndText(new devDept.Geometry.Point3D(qx + 0, 0,qy - MudSteamDrumDistance*unitsMult), "Mud Drum", f, System.Drawing.Color.WhiteSmoke, new devDept.Geometry.Vector2D(100, 100));
				ll.Add(label);
			}
			return ll;
		}
	}
}
