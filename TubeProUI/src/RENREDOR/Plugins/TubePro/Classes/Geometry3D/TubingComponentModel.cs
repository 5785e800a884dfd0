/*
 * Builds the Eyeshot scene for a tubing unit: vessel parts, tubes as block references or meshes,
 * U-bends, defect markers and tube-end markers. Each builder scales input lengths by 1 /
 * lengthMult and models a part at a local origin, with the tube axis on model Y and layout Y on
 * model -Z. It then moves the part into place and stores the same entities on the owning part or
 * legend item for selection. The tube builders set section NormalX and NormalY, then call
 * BuildUBends, whose BendToTube, BendFromTube and BendRadius links the defect builders read.
 * Boilers go to BoilerComponentModel, and most builders trap exceptions, returning null or a
 * partial list.
 */
using RENREDOR.TubePro.Classes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Parts = RENREDOR.Plugins.TubePro.Classes.TubingComponent.Parts;

using devDept.Geometry;
using Block = devDept.Eyeshot.Block;
using BlockReference = devDept.Eyeshot.Entities.BlockReference;
using Entity = devDept.Eyeshot.Entities.Entity;
using EntityList = devDept.Eyeshot.EntityList;
using Entities = devDept.Eyeshot.Entities;
using Line = devDept.Eyeshot.Entities.Line;
using Mesh = devDept.Eyeshot.Entities.Mesh;
using Point = devDept.Eyeshot.Entities.Point;
using Rotation = devDept.Geometry.Rotation;
using Surface = devDept.Eyeshot.Entities.Surface;
using Transformation = devDept.Geometry.Transformation;
using colorMethodType = devDept.Eyeshot.Entities.colorMethodType;

namespace RENREDOR.Plugins.TubePro.Classes.Geometry3D
{
    using TubingComponent = RENREDOR.TubePro.Classes.TubingComponent;

    public partial class TubingComponentModel
    {
        #region private fields

        /// <summary>
        /// The one Surfaces instance that every builder here calls for its primitives: pipe,
        /// rectPlate, rectBox, CylinderMesh, cylinderMesh, bendPipeMesh, the segmental plates,
        /// SimpleTube and GetSymbol. It is created with the model object and shared by every call
        /// made on it.
        /// </summary>
        Surfaces surfaces = new Surfaces();

        #endregion private fields
        #region Tubing Component solid model

        /// <summary>
        /// Builds every non-tube part of the unit and places it in world space. Parts are built in
        /// exchanger coordinates with the tube axis along Y, then the whole set is rotated and
        /// shifted together. Each part also keeps its own entities for selection. Boilers are
        /// handed to BoilerComponentModel, and any exception returns null, so callers must handle
        /// that.
        /// </summary>
        public EntityList BuildParts(TubingComponent b, int layerIndex, GUI.Legend legend = null, bool hideShell = false, bool hideNozzles = false, bool hideTubeSheets = false)
        {
            // The try covers the whole build. buildShell, buildFrontEnd and buildRearEnd trap
            // their own errors and return partial lists. buildLongBaffle, buildSupports and the
            // nozzle builders do not, so a throw in any of those lands in the catch below and
            // discards every part built so far.
            try
            {
                if (b.UnitType == TubingComponent.UnitTypeEnum.Boiler)
                {
                    BoilerComponentModel bm = new BoilerComponentModel();
                    return bm.BuildParts(b, layerIndex, legend);
                }

                // Lengths are scaled by 1/lengthMult into model units. A lengthMult of 0 would
                // make every size infinite.
                double unitFactor = 1 / b.TubeLayout.lengthMult;

                // Collects every part in build order: front sheets, rear sheets for U-tube units,
                // front end, channel or header nozzles, shell, shell nozzles, supports, long
                // baffle and rear end. The shared rotation and offsets at the end are applied to
                // this list, so only what is added here gets placed in world space.
                EntityList FullList = new EntityList();
                // Replaced with a new list for each sheet, so each sheet's Entities ends up
                // holding only that sheet's surfaces.
                EntityList TubeSheetList = new EntityList();

                #region tubesheets

                // Front sheets are built at the origin. A circular sheet calls surfaces.pipe with
                // 0 as its first radius and OD / 2 as the second, the same call the shell makes
                // with a real bore. A rectangular sheet passes a top width, a bottom width and a
                // height, so the plate can taper.
                foreach (Parts.TubeSheet ts in b.FrontTubeSheets)
                {
                    TubeSheetList = new EntityList();
                    if (ts.Shape == Parts.TubeSheet.TubeSheetShapeEnum.Circular)
                        TubeSheetList.AddRange(surfaces.pipe(0, (ts.OD / 2) * unitFactor, ts.Thickness * unitFactor, layerIndex));
                    else
                        TubeSheetList.Add(surfaces.rectPlate(ts.TopWidth * unitFactor, ts.BottomWidth * unitFactor, ts.Height * unitFactor, ts.Thickness * unitFactor, layerIndex));

                    // The tube-sheet X and Y are used without unitFactor, unlike all the sizes.
                    TubeSheetList.Translate(ts.X, 0, ts.Y);
                    // ts.Entities is replaced rather than appended to, so a rebuild leaves only
                    // the new surfaces for selection. They are the same entity objects that go
                    // into FullList, so the rotation and offsets later applied to FullList also
                    // move what ts.Entities refers to.
                    ts.Entities = new EntityList();
                    ts.Entities.AddRange(TubeSheetList);
                    FullList.AddRange(TubeSheetList);
                }
                // Rear sheets are drawn only for SingleUBend units. For any other unit type
                // RearTubeSheets is not read here.
                if (b.UnitType == TubingComponent.UnitTypeEnum.SingleUBend)
                    foreach (Parts.TubeSheet ts in b.RearTubeSheets)
                    {
                        TubeSheetList = new EntityList();
                        if (ts.Shape == Parts.TubeSheet.TubeSheetShapeEnum.Circular)
                            TubeSheetList.AddRange(surfaces.pipe(0, (ts.OD / 2) * unitFactor, ts.Thickness * unitFactor, layerIndex));
                        else
                            TubeSheetList.Add(surfaces.rectPlate(ts.TopWidth * unitFactor, ts.BottomWidth * unitFactor, ts.Height * unitFactor, ts.Thickness * unitFactor, layerIndex));

                        // The rear sheet sits at the far shell end, inset by its thickness and
                        // 0.35 model units. Only U-tube units get rear sheets here.
                        TubeSheetList.Translate(ts.X, b.Shell.Length * unitFactor - ts.Thickness * unitFactor - .35, ts.Y);
                        // Example: shell length 120, thickness 1 and lengthMult 1 move the rear
                        // sheet's origin to Y 120 - 1 - 0.35 = 118.65, while buildRearEnd starts
                        // the rear channel at Y 120.
                        ts.Entities = new EntityList();
                        ts.Entities.AddRange(TubeSheetList);
                        FullList.AddRange(TubeSheetList);
                    }

                // buildFrontEnd returns an empty list when the front end has no channel. Its
                // entities are also appended to FrontEnd.Entities.
                FullList.AddRange(buildFrontEnd(b, layerIndex));

                #endregion tubesheets

                #region Channel

                // Circular front sheets get channel nozzles, and rectangular sheets get header-box
                // nozzles.
                if (b.FrontTubeSheet.Shape == Parts.TubeSheet.TubeSheetShapeEnum.Circular)
                    FullList.AddRange(buildChannelNozzlesI(b, layerIndex));
                else
                    FullList.AddRange(buildHeaderNozzles(b, layerIndex));

                #endregion Channel

                #region Shell

                // When the shell is hidden, no shell geometry is built and Shell.Entities is reset
                // to an empty list, so selecting the shell finds nothing. The shell nozzles below
                // are built in either case.
                if (!hideShell)
                {
                    // buildShell adds to Shell.Entities without clearing it first. Only the hidden
                    // path here resets that list.
                    FullList.AddRange(buildShell(b, layerIndex));
                }
                else
                    b.Shell.Entities = new EntityList();

                #endregion Shell

                #region Nozzles

                // Shell nozzles are placed from the shell OD and from Nozzle.Location, so they do
                // not depend on the shell entities built above.
                FullList.AddRange(buildShellNozzlesI(b, layerIndex));

                #endregion Nozzles

                #region Supports

                // Each support is placed from its front tube sheet's X and Y and from the shell's
                // SupportLocation3D for that support's name.
                FullList.AddRange(buildSupports(b, layerIndex));

                #endregion Supports

                #region Long baffle

                // buildLongBaffle has no try of its own, so an error there reaches this method's
                // catch and the whole result becomes null.
                FullList.AddRange(buildLongBaffle(b, layerIndex));

                #endregion Long baffle

                #region Rear End

                // The rear end's shape follows RearTubeSheet, which can differ from the front
                // shape chosen above.
                FullList.AddRange(buildRearEnd(b, layerIndex));

                #endregion Rear End

                if (b.CenterBundle)
                {
                    // Sentinels for a min/max scan. With no sections they keep their extremes, and
                    // the centre computed from them below is not a finite number.
                    double maxX = Double.MinValue;
                    double maxY = Double.MinValue;
                    double minX = Double.MaxValue;
                    double minY = Double.MaxValue;

                    // Reads each section's NormalX and NormalY, which BuildTubes and
                    // BuildTubesNoBlockRefs write, so the centre reflects the last tube build.
                    // Example: sections whose NormalX + XOffset are 2 and 10 give minX 2, maxX 10
                    // and a centre of 6.
                    foreach (Section s in b.TubeLayout.Sections)
                    {
                        maxX = Math.Max(s.NormalX + s.XOffset, maxX);
                        minX = Math.Min(s.NormalX + s.XOffset, minX);
                        maxY = Math.Max(s.NormalY + s.YOffset, maxY);
                        minY = Math.Min(s.NormalY + s.YOffset, minY);
                    }

                    // Centring uses the middle of the section-centre bounding box. It is applied
                    // after rotation and the bundle offset, with Y negated because layout Y maps
                    // to model -Z.
                    double normalX = minX + (maxX - minX) / 2.0;
                    double normalY = minY + (maxY - minY) / 2.0;

                    // The centre is kept on the component in layout units and is used below as a
                    // model offset without unitFactor.
                    b.NormalX = normalX;
                    b.NormalY = normalY;

                    // The rotation runs about model Y, the tube axis, through the origin, so the
                    // whole cross-section turns before any offset is applied. b.Rotation is in
                    // degrees.
                    FullList.Rotate(Utility.DegToRad(b.Rotation), Vector3D.AxisY);
                    // The 0.125 lift in Y is applied in both paths, so centred units end up lifted
                    // twice.
                    FullList.Translate(b.BundleOffsetX * unitFactor, .125, b.BundleOffsetY * unitFactor);
                    // Example: BundleOffsetX and BundleOffsetY of 0 with a section centre of (6,
                    // 4) give a total shift of (6, 0.25, -4) after the rotation.
                    FullList.Translate(normalX, .125, -normalY);
                }
                else
                {
                    // Same rotation as the centred path, followed by only the bundle offset.
                    FullList.Rotate(Utility.DegToRad(b.Rotation), Vector3D.AxisY);

                    FullList.Translate(b.BundleOffsetX * unitFactor, .125, b.BundleOffsetY * unitFactor);
                }
                // Every part leaves with byEntity colouring, so its own Color is shown instead of
                // its layer's colour.
                foreach (Entity e in FullList)
                {
                    e.ColorMethod = colorMethodType.byEntity;
                    // Pure black parts are shown dark gray so they stay visible.
                    if (e.Color == Color.Black)
                        e.Color = Color.DarkGray;
                }
                // The list holds world-placed entities. The same objects are referenced from each
                // part's Entities.
                return FullList;
            }
            catch
            {
                // Null is the only failure signal. The part Entities filled before the throw are
                // not rolled back.
                return null;
            }
        }

        /// <summary>
        /// Shell pipe between the tube sheets. It is 0.4 shorter and shifted 0.1 so it does not
        /// overlap the sheets. A zero wall thickness draws as 0.5. Errors return whatever was built
        /// so far.
        /// </summary>
        private EntityList buildShell(TubingComponent b, int layerIndex)
        {
            EntityList FullList = new EntityList();

            try
            {
                // The shell takes its unitFactor from the tube layout, as every sub-builder does,
                // rather than receiving it from BuildParts.
                double unitFactor = 1 / b.TubeLayout.lengthMult;

                // Thickness, ID and Length all come from MidShell, while the rear tube sheet and
                // the rear end are placed from Shell.Length.
                double thick = b.Shell.MidShell.Thickness;
                if (thick == 0) thick = .5;
                // Example: ID 20, thickness 0 (drawn as 0.5), MidShell length 100 and lengthMult 1
                // give radii 10 and 10.5 and a length of 99.6. The shift below starts that length
                // at Y 0.1.
                Surface[] s = surfaces.pipe(b.Shell.MidShell.ID / 2.0 * unitFactor, ((b.Shell.MidShell.ID / 2.0) * unitFactor) + (thick * unitFactor), (b.Shell.MidShell.Length * unitFactor) - .4, layerIndex);

                foreach (Surface ss in s)
                    ss.Translate(0, 0.1, 0);

                FullList.AddRange(s);
                // Appends the same surfaces to Shell.Entities for selection, on top of whatever
                // that list already holds.
                b.Shell.Entities.AddRange(FullList);
                return FullList;
            }
            catch
            {
                return FullList;
            }
        }

        /// <summary>
        /// Builds the long baffle as one flat plate when the shell has one, and returns an empty
        /// list otherwise. No exception is trapped here, so a failure goes to the caller. The plate
        /// is not stored on any part's Entities.
        /// </summary>
        private EntityList buildLongBaffle(TubingComponent b, int layerIndex)
        {
            double unitFactor = 1 / b.TubeLayout.lengthMult;

            EntityList FullList = new EntityList();

            // Long Baffle
            if (b.Shell.HasLongBaffle)
            {
                // rectPlate gets Width as both the top and bottom width, Thickness as the plate
                // height and Length as the extrusion, so the baffle is a level plate. Example:
                // width 20, thickness 0.5 and length 100 give a 20 by 0.5 plate that is 100 long.
                Entity longBaffle = surfaces.rectPlate(b.Shell.LongBaffle.Width * unitFactor, b.Shell.LongBaffle.Width * unitFactor, b.Shell.LongBaffle.Thickness * unitFactor, b.Shell.LongBaffle.Length * unitFactor, layerIndex);
                if (longBaffle!=null)
                {
                    FullList.Add(longBaffle);
                    // Unlike the tube sheets, the baffle's X, Y and Z are scaled by unitFactor
                    // before the move.
                    FullList.Translate(b.Shell.LongBaffle.X * unitFactor, b.Shell.LongBaffle.Y * unitFactor, b.Shell.LongBaffle.Z * unitFactor);
                    // The colour is set per entity here. BuildParts later turns pure black into
                    // dark gray for all parts, this one included.
                    longBaffle.Color = b.Shell.LongBaffle.Color;
                    longBaffle.ColorMethod = colorMethodType.byEntity;
                }
            }
            // A null plate from rectPlate also gives an empty list.
            return FullList;
        }

        /// <summary>
        /// Front channel or header box, built past the front sheet (negative Y). Partition plates
        /// come from custom properties. Left and Right shift a half-width plate by a quarter of the
        /// ID. Any error returns a partial list.
        /// </summary>
        private EntityList buildFrontEnd(TubingComponent b, int layerIndex)
        {
            EntityList FullList = new EntityList();

            try
            {
                // One scale for every size below, including the Left, Right, Top and Bottom
                // shifts.
                double unitFactor = 1 / b.TubeLayout.lengthMult;

                // With IncludeChannel false the front end adds nothing, and FrontEnd.Entities is
                // left untouched.
                if (b.FrontEnd.IncludeChannel)
                {
                    // Only the Circular and Rectangular shapes build anything. Any other shape
                    // leaves the list empty.
                    switch (b.FrontTubeSheet.Shape)
                    {
                        case Parts.TubeSheet.TubeSheetShapeEnum.Circular:
                            // Channel
                            double thick = b.FrontEnd.Channel.Thickness;
                            // The defaulted thickness is reused as the partition plate thickness,
                            // so a zero channel wall also gives 0.5-thick plates.
                            if (thick == 0) thick = .5;
                            // Example: channel ID 24, wall 0 and lengthMult 1 give radii 12 and
                            // 12.5, with the channel extruded over its own length.
                            FullList.AddRange(surfaces.pipe(b.FrontEnd.Channel.ID / 2.0 * unitFactor, (b.FrontEnd.Channel.ID / 2.0 * unitFactor) + (thick * unitFactor), b.FrontEnd.Channel.Length * unitFactor, layerIndex));

                            // The property is read again in each else-if. Any value other than
                            // Full, Left or Right gives no horizontal plate. A Full plate is ID
                            // wide on both edges, as thick as the wall and spans the channel
                            // length.
                            if (b.BaseProperties.CustomProperty("Front Horizontal Partition Plate", true).Value == "Full")
                            {
                                Entity hPlate = surfaces.rectPlate(b.FrontEnd.Channel.ID * unitFactor, b.FrontEnd.Channel.ID * unitFactor, thick * unitFactor, b.FrontEnd.Channel.Length * unitFactor, layerIndex);
                                hPlate.Color = b.FrontEnd.PlateColor;
                                FullList.Add(hPlate);
                            }
                            else if (b.BaseProperties.CustomProperty("Front Horizontal Partition Plate", true).Value == "Left")
                            {
                                // Example: ID 24 gives a plate 12 wide that is moved +6 in X.
                                // Right moves the same plate -6.
                                Entity hPlate = surfaces.rectPlate(b.FrontEnd.Channel.ID / 2.0 * unitFactor, b.FrontEnd.Channel.ID / 2.0 * unitFactor, thick * unitFactor, b.FrontEnd.Channel.Length * unitFactor, layerIndex);
                                hPlate.Color = b.FrontEnd.PlateColor;
                                hPlate.Translate(((b.FrontEnd.Channel.ID / 4.0) * unitFactor), 0, 0);
                                FullList.Add(hPlate);
                            }
                            else if (b.BaseProperties.CustomProperty("Front Horizontal Partition Plate", true).Value == "Right")
                            {
                                Entity hPlate = surfaces.rectPlate(b.FrontEnd.Channel.ID / 2.0 * unitFactor, b.FrontEnd.Channel.ID / 2.0 * unitFactor, thick * unitFactor, b.FrontEnd.Channel.Length * unitFactor, layerIndex);
                                hPlate.Color = b.FrontEnd.PlateColor;
                                hPlate.Translate(-((b.FrontEnd.Channel.ID / 4.0) * unitFactor), 0, 0);
                                FullList.Add(hPlate);
                            }
                            // Any value other than Full, Top or Bottom gives no vertical plate.
                            // Vertical plates are wall-thick and ID tall, and a vertical and a
                            // horizontal plate can both be built.
                            if (b.BaseProperties.CustomProperty("Front Vertical Partition Plate", true).Value == "Full")
                            {
                                Entity vPlate = surfaces.rectPlate(thick * unitFactor, thick * unitFactor, b.FrontEnd.Channel.ID * unitFactor, b.FrontEnd.Channel.Length * unitFactor, layerIndex);
                                vPlate.Color = b.FrontEnd.PlateColor;
                                FullList.Add(vPlate);
                            }
                            else if (b.BaseProperties.CustomProperty("Front Vertical Partition Plate", true).Value == "Top")
                            {
                                Entity vPlate = surfaces.rectPlate(thick * unitFactor, thick * unitFactor, b.FrontEnd.Channel.ID / 2.0 * unitFactor, b.FrontEnd.Channel.Length * unitFactor, layerIndex);
                                vPlate.Color = b.FrontEnd.PlateColor;
                                // Example: ID 24 gives a plate 12 tall that Top moves +6 in Z and
                                // Bottom moves -6.
                                vPlate.Translate(0, 0, ((b.FrontEnd.Channel.ID * unitFactor)) / 4.0);
                                FullList.Add(vPlate);
                            }
                            else if (b.BaseProperties.CustomProperty("Front Vertical Partition Plate", true).Value == "Bottom")
                            {
                                Entity vPlate = surfaces.rectPlate(thick * unitFactor, thick * unitFactor, b.FrontEnd.Channel.ID / 2.0 * unitFactor, b.FrontEnd.Channel.Length * unitFactor, layerIndex);
                                vPlate.Color = b.FrontEnd.PlateColor;
                                vPlate.Translate(0, 0, -((b.FrontEnd.Channel.ID * unitFactor)) / 4.0);
                                FullList.Add(vPlate);
                            }

                            // Everything built above, channel and plates alike, is moved by minus
                            // the channel length along Y, so it lies on the negative-Y side of the
                            // front tube sheets. Example: length 10 moves it by -10.
                            FullList.Translate(0, -b.FrontEnd.Channel.Length * unitFactor, 0);

                            // FrontEnd.Entities is appended to, not replaced, and holds the same
                            // objects as the returned list.
                            b.FrontEnd.Entities.AddRange(FullList);
                            break;

                        case Parts.TubeSheet.TubeSheetShapeEnum.Rectangular:
                            // A rectangular front uses the header box's own width, height, depth
                            // and plate thickness instead of the channel values.
                            FullList.AddRange(surfaces.rectBox(b.FrontEnd.HeaderBox.Width * unitFactor, b.FrontEnd.HeaderBox.Height * unitFactor, b.FrontEnd.HeaderBox.Depth * unitFactor, b.FrontEnd.HeaderBox.Thickness * unitFactor, layerIndex));
                            // Only the exact value "Yes" adds the header plate. It has the header
                            // width on both edges and the header plate thickness.
                            if (b.BaseProperties.CustomProperty("Front Header Horizontal Partition Plate", true).Value == "Yes")
                            {
                                Entity ppPlate = surfaces.rectPlate(b.FrontEnd.HeaderBox.Width * unitFactor, b.FrontEnd.HeaderBox.Width * unitFactor, b.FrontEnd.HeaderBox.Thickness * unitFactor, b.FrontEnd.Channel.Length * unitFactor, layerIndex);
                                FullList.Add(ppPlate);
                            }
                            // The box is moved back by its depth, the rectangular counterpart of
                            // the channel-length shift.
                            FullList.Translate(0, -b.FrontEnd.HeaderBox.Depth * unitFactor, 0);
                            b.FrontEnd.Entities.AddRange(FullList);
                            break;
                    }
                }
            }
            catch
            {
            }

            // On error the list holds whatever was added before the throw, and FrontEnd.Entities
            // may already hold part of it.
            return FullList;
        }

        /// <summary>
        /// Rear counterpart of buildFrontEnd, placed beyond the shell length. Unlike the front, its
        /// partition plates keep their default colour.
        /// </summary>
        private EntityList buildRearEnd(TubingComponent b, int layerIndex)
        {
            EntityList FullList = new EntityList();

            try
            {
                // Same scale source as the front end.
                double unitFactor = 1 / b.TubeLayout.lengthMult;

                // With IncludeChannel false the rear end adds nothing.
                if (b.RearEnd.IncludeChannel)
                {
                    // The rear shape comes from RearTubeSheet, independent of the front choice.
                    switch (b.RearTubeSheet.Shape)
                    {
                        case Parts.TubeSheet.TubeSheetShapeEnum.Circular:
                            // Channel
                            double thick = b.RearEnd.Channel.Thickness;
                            // As at the front, the defaulted wall thickness also sets the
                            // partition plate thickness.
                            if (thick == 0) thick = .5;
                            FullList.AddRange(surfaces.pipe(b.RearEnd.Channel.ID / 2.0 * unitFactor, (b.RearEnd.Channel.ID / 2.0 * unitFactor) + (thick * unitFactor), b.RearEnd.Channel.Length * unitFactor, layerIndex));

                            // Values other than Full, Left or Right give no horizontal plate. Left
                            // moves a half-width plate +ID/4 in X and Right moves it -ID/4.
                            if (b.BaseProperties.CustomProperty("Rear Horizontal Partition Plate", true).Value == "Full")
                            {
                                Entity hPlate = surfaces.rectPlate(b.RearEnd.Channel.ID * unitFactor, b.RearEnd.Channel.ID * unitFactor, thick * unitFactor, b.RearEnd.Channel.Length * unitFactor, layerIndex);
                                FullList.Add(hPlate);
                            }
                            else if (b.BaseProperties.CustomProperty("Rear Horizontal Partition Plate", true).Value == "Left")
                            {
                                Entity hPlate = surfaces.rectPlate(b.RearEnd.Channel.ID / 2.0 * unitFactor, b.RearEnd.Channel.ID / 2.0 * unitFactor, thick * unitFactor, b.RearEnd.Channel.Length * unitFactor, layerIndex);
                                hPlate.Translate(((b.RearEnd.Channel.ID / 4.0) * unitFactor), 0, 0);
                                FullList.Add(hPlate);
                            }
                            else if (b.BaseProperties.CustomProperty("Rear Horizontal Partition Plate", true).Value == "Right")
                            {
                                Entity hPlate = surfaces.rectPlate(b.RearEnd.Channel.ID / 2.0 * unitFactor, b.RearEnd.Channel.ID / 2.0 * unitFactor, thick * unitFactor, b.RearEnd.Channel.Length * unitFactor, layerIndex);
                                hPlate.Translate(-((b.RearEnd.Channel.ID / 4.0) * unitFactor), 0, 0);
                                FullList.Add(hPlate);
                            }
                            // Values other than Full, Top or Bottom give no vertical plate. Top
                            // moves a half-height plate +ID/4 in Z and Bottom moves it -ID/4.
                            if (b.BaseProperties.CustomProperty("Rear Vertical Partition Plate", true).Value == "Full")
                            {
                                Entity vPlate = surfaces.rectPlate(thick * unitFactor, thick * unitFactor, b.RearEnd.Channel.ID * unitFactor, b.RearEnd.Channel.Length * unitFactor, layerIndex);
                                FullList.Add(vPlate);
                            }
                            else if (b.BaseProperties.CustomProperty("Rear Vertical Partition Plate", true).Value == "Top")
                            {
                                Entity vPlate = surfaces.rectPlate(thick * unitFactor, thick * unitFactor, b.RearEnd.Channel.ID / 2.0 * unitFactor, b.RearEnd.Channel.Length * unitFactor, layerIndex);
                                vPlate.Translate(0, 0, ((b.RearEnd.Channel.ID * unitFactor)) / 4.0);
                                FullList.Add(vPlate);
                            }
                            else if (b.BaseProperties.CustomProperty("Rear Vertical Partition Plate", true).Value == "Bottom")
                            {
                                Entity vPlate = surfaces.rectPlate(thick * unitFactor, thick * unitFactor, b.RearEnd.Channel.ID / 2.0 * unitFactor, b.RearEnd.Channel.Length * unitFactor, layerIndex);
                                vPlate.Translate(0, 0, -((b.RearEnd.Channel.ID * unitFactor)) / 4.0);
                                FullList.Add(vPlate);
                            }

                            // The rear channel starts at the shell length, while the front channel
                            // is shifted back by its own length.
                            FullList.Translate(0, b.Shell.Length * unitFactor, 0);

                            // The rear entities are appended to RearEnd.Entities, not replaced.
                            b.RearEnd.Entities.AddRange(FullList);
                            break;

                        case Parts.TubeSheet.TubeSheetShapeEnum.Rectangular:
                            // The rear header box uses the RearEnd header box sizes.
                            FullList.AddRange(surfaces.rectBox(b.RearEnd.HeaderBox.Width * unitFactor, b.RearEnd.HeaderBox.Height * unitFactor, b.RearEnd.HeaderBox.Depth * unitFactor, b.RearEnd.HeaderBox.Thickness * unitFactor, layerIndex));
                            if (b.BaseProperties.CustomProperty("Rear Header Horizontal Partition Plate", true).Value == "Yes")
                            {
                                Entity ppPlate = surfaces.rectPlate(b.RearEnd.HeaderBox.Width * unitFactor, b.RearEnd.HeaderBox.Width * unitFactor, b.RearEnd.HeaderBox.Thickness * unitFactor, b.RearEnd.Channel.Length * unitFactor, layerIndex);
                                FullList.Add(ppPlate);
                            }
                            // The box starts at Y equal to the shell length, instead of being
                            // moved back by its depth as the front box is.
                            FullList.Translate(0, b.Shell.Length * unitFactor, 0);
                            b.RearEnd.Entities.AddRange(FullList);
                            break;
                    }
                }
            }
            catch
            {
            }

            // Errors are swallowed and the partial list is returned.
            return FullList;
        }

        /// <summary>
        /// Builds the channel and header nozzles as open pipes, each with a small flange of 2 units
        /// wide and 1.5 units high.
        /// </summary>
        private EntityList buildChannelNozzles(TubingComponent b, int layerIndex)
        {
            // Scale for the nozzle sizes and their placement.
            double unitFactor = 1 / b.TubeLayout.lengthMult;

            EntityList FullList = new EntityList();

            // Nozzles are chosen by exact AttachedTo text. Shell nozzles and any other attachment
            // text are skipped.
            foreach (Parts.Nozzle n in b.Nozzles)
            {
                if (n.AttachedTo == "Front Channel/Header" || n.AttachedTo == "Rear Channel/Header")
                {
                    // Each nozzle is built along +Y at the origin and is placed only afterwards.
                    EntityList NozzleList = new EntityList();

                    // Nozzle body
                    NozzleList.AddRange(surfaces.pipe(n.ID / 2.0 * unitFactor, (n.ID / 2.0 * unitFactor) + (n.Thickness * unitFactor), (n.Length * unitFactor), layerIndex));

                    // Smaller "flange" at top of nozzle
                    EntityList s = new EntityList();
                    // lengthMult times unitFactor is 1, so the flange dimensions below are fixed
                    // model units whatever the length unit.
                    double TubeSheetUnitLength = b.TubeLayout.lengthMult;
                    // Example: ID 4, wall 0.25 and lengthMult 1 give a body with radii 2 and 2.25
                    // and a flange with radii 2 and 4.25, 1.5 tall, lifted to the body's top at Y
                    // = Length.
                    s.AddRange(surfaces.pipe(n.ID / 2.0 * unitFactor, (n.ID / 2.0 * unitFactor) + (n.Thickness * unitFactor) + (TubeSheetUnitLength * 2 * unitFactor), (TubeSheetUnitLength * 1.5 * unitFactor), layerIndex));
                    s.Translate(0, (n.Length * unitFactor), 0);
                    NozzleList.AddRange(s);

                    // The plate is drawn only for a non-None type. A null result from
                    // surfaces.pipe skips it without error.
                    if (n.ImpingementPlate.Type != Parts.Nozzle.ImpingementPlatePart.ImpingementPlateEnum.None)
                    {
                        s = new EntityList();
                        Surface[] plateSurfaces = surfaces.pipe(0, (n.ImpingementPlate.LongitudinalDiameter * unitFactor), n.ImpingementPlate.Thickness * unitFactor, layerIndex);
                        if (plateSurfaces != null)
                        {
                            s.AddRange(plateSurfaces);
                            // The plate is moved below the nozzle base by DropFromNozzleEnd,
                            // toward the channel axis once the nozzle is placed.
                            s.Translate(0, -n.ImpingementPlate.DropFromNozzleEnd * unitFactor, 0);
                            NozzleList.AddRange(s);
                        }
                    }

                    // OffsetCenter moves the nozzle sideways in X before any rotation, so it stays
                    // a sideways offset after the nozzle is turned to stand radially.
                    NozzleList.Translate(n.OffsetCenter * unitFactor, 0, 0);

                    if (n.AttachedTo == "Front Channel/Header")
                    {
                        // The body is raised by half the channel ID along Y. The quarter turn
                        // about X below maps +Y to +Z, so this becomes the radial distance from
                        // the channel axis.
                        NozzleList.Translate(0, b.FrontEnd.Channel.ID / 2.0 * unitFactor, 0);
                    }
                    else
                    {
                        NozzleList.Translate(0, b.RearEnd.Channel.ID / 2.0 * unitFactor, 0);
                    }

                    // +90 degrees about X sends (x, y, z) to (x, -z, y), so the nozzle turns from
                    // +Y to +Z and points up out of the channel.
                    NozzleList.Rotate(Math.PI / 2.0, Vector3D.AxisX);
                    // Rotation, in degrees, turns the standing nozzle about the channel axis
                    // (model Y). For example, 90 turns it from +Z to +X.
                    NozzleList.Rotate(RENREDOR.Classes.Objects.Static.HelperFunctions.DegreeToRadian(n.Rotation), Vector3D.AxisY);

                    if (n.AttachedTo == "Front Channel/Header")
                    {
                        // Front nozzles are placed Location ahead of the tube sheet, at negative
                        // Y. Rear nozzles are placed at the shell length plus Location.
                        NozzleList.Translate(0, -n.Location * unitFactor, 0);
                    }
                    else
                    {
                        NozzleList.Translate(0, ((b.Shell.Length) * unitFactor) + n.Location * unitFactor, 0);
                    }


                    // The nozzle's selection list is replaced on each build.
                    n.Entities = new EntityList();
                    n.Entities.AddRange(NozzleList);

                    FullList.AddRange(NozzleList);
                }
            }
            return FullList;
        }

        /// <summary>
        /// Header-box nozzles are placed only for rotations of exactly 0, 90, 180 or 270. Any other
        /// value leaves the nozzle at its build position. The rear header uses the front header box
        /// sizes.
        /// </summary>
        private EntityList buildHeaderNozzles(TubingComponent b, int layerIndex)
        {
            // Nozzles attached to either channel/header are placed on a header box face chosen by
            // Rotation.
            EntityList FullList = new EntityList();

            foreach (Parts.Nozzle n in b.Nozzles)
            {
                // Recomputed for every nozzle, though it does not change inside the loop.
                double unitFactor = 1 / b.TubeLayout.lengthMult;
                if (n.AttachedTo == "Front Channel/Header" || n.AttachedTo == "Rear Channel/Header")
                {
                    EntityList NozzleList = new EntityList();

                    // Nozzle body
                    NozzleList.AddRange(surfaces.pipe(n.ID / 2.0 * unitFactor, (n.ID / 2.0 * unitFactor) + (n.Thickness * unitFactor), (n.Length * unitFactor), layerIndex));

                    // The rear shift along Y is applied before the face orientation, so the
                    // rotations below turn that offset along with the body.
                    if (n.AttachedTo != "Front Channel/Header")
                    {
                        NozzleList.Translate(0, b.Shell.Length * unitFactor + b.FrontEnd.HeaderBox.Depth / 2 * unitFactor, 0);
                    }

                    // Rotation 0 puts the nozzle on the top face. The quarter turn about X sends
                    // +Y to +Z, X is Location measured from the box's -X edge, Z is half the
                    // height, and Y is half the depth back. Example: width 40 and Location 10 give
                    // X -10.
                    if (n.Rotation == 0)
                    {
                        NozzleList.Rotate(Math.PI / 2.0, Vector3D.AxisX);
                        NozzleList.Translate((-b.FrontEnd.HeaderBox.Width / 2.0) * unitFactor + n.Location * unitFactor, 0, 0);
                        NozzleList.Translate(0, 0, b.FrontEnd.HeaderBox.Height / 2.0 * unitFactor);
                        NozzleList.Translate(0, -b.FrontEnd.HeaderBox.Depth / 2.0 * unitFactor, 0);
                    }
                    else if (n.Rotation == 90.0)
                    {
                        // Rotation 90 uses -90 degrees about Z, which sends +Y to +X, so the
                        // nozzle stands on the +X face with Location measured up from the box
                        // bottom in Z.
                        NozzleList.Rotate(-Math.PI / 2.0, Vector3D.AxisZ);
                        NozzleList.Translate(b.FrontEnd.HeaderBox.Width / 2.0 * unitFactor, 0, 0);
                        NozzleList.Translate(0, 0, (-b.FrontEnd.HeaderBox.Height / 2.0 * unitFactor + n.Location * unitFactor));
                        NozzleList.Translate(0, -b.FrontEnd.HeaderBox.Depth / 2.0 * unitFactor, 0);
                    }
                    else if (n.Rotation == 180.0)
                    {
                        // Rotation 180 uses -90 degrees about X, which sends +Y to -Z, so the
                        // nozzle hangs from the bottom face with Location measured from the -X
                        // edge.
                        NozzleList.Rotate(-Math.PI / 2.0, Vector3D.AxisX);
                        NozzleList.Translate((-b.FrontEnd.HeaderBox.Width / 2.0) * unitFactor + n.Location * unitFactor, 0, 0);
                        NozzleList.Translate(0, 0, -b.FrontEnd.HeaderBox.Height / 2.0 * unitFactor);
                        NozzleList.Translate(0, -b.FrontEnd.HeaderBox.Depth / 2.0 * unitFactor, 0);
                    }
                    else if (n.Rotation == (360.0 - 90.0))
                    {
                        // Rotation 270 uses +90 degrees about Z, which sends +Y to -X, so the
                        // nozzle stands on the -X face with Location measured up from the bottom.
                        NozzleList.Rotate(Math.PI / 2.0, Vector3D.AxisZ);
                        NozzleList.Translate(-b.FrontEnd.HeaderBox.Width / 2.0 * unitFactor, 0, 0);
                        NozzleList.Translate(0, 0, -b.FrontEnd.HeaderBox.Height / 2.0 * unitFactor + n.Location * unitFactor);
                        NozzleList.Translate(0, -b.FrontEnd.HeaderBox.Depth / 2.0 * unitFactor, 0);
                    }

                    // The selection list is replaced even when no face branch matched, so such a
                    // nozzle still selects its body at the build position.
                    n.Entities = new EntityList();
                    n.Entities.AddRange(NozzleList);

                    FullList.AddRange(NozzleList);
                }
            }
            // Only nozzle bodies are built here, with no flange or impingement plate.
            return FullList;
        }

        /// <summary>
        /// Channel nozzles are cut to fit the shell. The nozzle cylinder is moved onto the shell,
        /// the shell is subtracted from it, and the cut is moved back with the inverse transform.
        /// If the boolean fails the uncut cylinder is kept.
        /// </summary>
        private EntityList buildChannelNozzlesI(TubingComponent b, int layerIndex)
        {
            // Sizes are scaled by unitFactor. Flange sizes use lengthMult times unitFactor, which
            // is 1.
            double unitFactor = 1 / b.TubeLayout.lengthMult;
            double TubeSheetUnitLength = b.TubeLayout.lengthMult;

            EntityList FullList = new EntityList();

            // NozzleList is created for every nozzle but is used only for channel/header nozzles.
            foreach (Parts.Nozzle n in b.Nozzles)
            {
                EntityList NozzleList = new EntityList();

                if (n.AttachedTo == "Front Channel/Header" || n.AttachedTo == "Rear Channel/Header")
                {
                    // Nozzle shell body
                    double shellRadius = b.Shell.MidShell.OD / 2;
                    // The solid cylinder for the cut has the nozzle's outer radius and a height of
                    // the nozzle length plus the shell radius. Example: ID 4, wall 0.25, length 6,
                    // shell OD 30 and lengthMult 1 give radius 2.25 and height 21.
                    Mesh m = surfaces.CylinderMesh(n.ID / 2.0 * unitFactor + n.Thickness * unitFactor, (n.Length * unitFactor + shellRadius * unitFactor));

                    // The extra shell-radius length is moved below the nozzle base, so after
                    // placement the cylinder reaches into the shell for the subtraction.
                    m.Translate(0, 0, -shellRadius * unitFactor);

                    // The placement chain is built by right-multiplying these steps: Location
                    // along Z, a quarter turn about X, Rotation about Y, the push to the shell
                    // surface, OffsetCenter in X, TiltRotation about Z and TiltAngle about X. The
                    // same t is inverted after the cut, so any step added here is also undone
                    // there.
                    Transformation t = new Translation(0, 0, n.Location * unitFactor);
                    Transformation rot = new Transformation();
                    rot.Identity();
                    rot.Rotation(Math.PI / 2.0, Vector3D.AxisX);
                    t = t * rot;
                    rot.Rotation(Utility.DegToRad(n.Rotation), Vector3D.AxisY);
                    t = t * rot;
                    // The nozzle is pushed out to the shell's outer surface before the offset and
                    // tilt are applied. The inverse at 564 relies on this full chain.
                    t = t * new Translation(0, 0, b.Shell.MidShell.ID / 2.0 * unitFactor + b.Shell.MidShell.Thickness * unitFactor);
                    t = t * new Translation(n.OffsetCenter * unitFactor, 0, 0);
                    // A new matrix is used for the tilt steps, and Identity is called again before
                    // the second tilt rotation.
                    rot = new Transformation();
                    rot.Identity();
                    rot.Rotation(Utility.DegToRad(n.TiltRotation), Vector3D.AxisZ);
                    t = t * rot;
                    rot.Identity();
                    rot.Rotation(Utility.DegToRad(n.TiltAngle), Vector3D.AxisX);
                    t = t * rot;

                    // transform the mesh
                    m.TransformBy(t);

                    // get a solid
                    Entities.Solid so2 = m.ConvertToSolid();

                    // get the shell mesh and convert it to a solid
                    Mesh cm = surfaces.CylinderMesh(b.Shell.MidShell.OD / 2.0 * unitFactor, b.Shell.Length * unitFactor);
                    // The shell solid is a cylinder of shell OD and Shell.Length in its own frame,
                    // and t has moved the nozzle into that frame, so the difference trims the
                    // nozzle where it enters the shell. If a conversion or the difference throws,
                    // or the result is empty so that [0] throws, m stays the moved, uncut
                    // cylinder.
                    try
                    {
                        // The shell is converted inside the try, so a failed conversion also keeps
                        // the uncut nozzle.
                        Entities.Solid so1 = cm.ConvertToSolid();

                        // set the resulting mesh to the fist "mother" subbody
                        m = Entities.Solid.Difference<Entities.Solid>(so2, so1, 0)[0].ConvertToMesh(true);
                    }
                    catch { }

                    // Invert changes t itself. The cut or uncut mesh returns to the nozzle-local
                    // frame where the flange and plate below are built, and the placement that
                    // follows moves all of them together.
                    t.Invert();
                    m.TransformBy(t);
                    // The mesh is the nozzle body entity. The flange pipe and the optional plate
                    // follow it in the list.
                    NozzleList.Add(m);

                    // Smaller "flange" at top of nozzle
                    EntityList s = new EntityList();
                    // The same fixed-size flange as the other nozzle builders: its outer radius is
                    // the body's outer radius plus 2 model units and its height is 1.5.
                    Surface[] flangeSurfaces = surfaces.pipe(n.ID / 2.0 * unitFactor, (n.ID / 2.0 * unitFactor) + (n.Thickness * unitFactor) + (TubeSheetUnitLength * 2 * unitFactor), (TubeSheetUnitLength * 1.5 * unitFactor), layerIndex);
                    s.AddRange(flangeSurfaces);
                    // The flange is built along Y and turned to Z, the axis the cylinder mesh uses
                    // in this builder.
                    s.Rotate(Math.PI / 2.0, Vector3D.AxisX);
                    // It sits at Z = Length, the outer end of the nozzle body.
                    s.Translate(0, 0, (n.Length * unitFactor));
                    NozzleList.AddRange(s);

                    if (n.ImpingementPlate.Type != Parts.Nozzle.ImpingementPlatePart.ImpingementPlateEnum.None)
                    {
                        s = new EntityList();
                        // Here the impingement plate uses half its LongitudinalDiameter as the
                        // radius. The older buildChannelNozzles uses the full value.
                        Surface[] plateSurfaces = surfaces.pipe(0, (n.ImpingementPlate.LongitudinalDiameter * unitFactor / 2), n.ImpingementPlate.Thickness * unitFactor, layerIndex);
                        if (plateSurfaces != null)
                        {
                            s.AddRange(plateSurfaces);
                            s.Rotate(Math.PI / 2.0, Vector3D.AxisX);
                            // The plate is moved to -DropFromNozzleEnd along Z, below the nozzle
                            // base.
                            s.Translate(0, 0, -n.ImpingementPlate.DropFromNozzleEnd * unitFactor);
                            NozzleList.AddRange(s);
                        }
                    }

                    // After the inverse transform the pieces are back at the nozzle-local origin,
                    // so placement starts again here with OffsetCenter in X.
                    NozzleList.Translate(n.OffsetCenter * unitFactor, 0, 0);

                    if (n.AttachedTo == "Front Channel/Header")
                    {
                        // The radial distance goes straight onto Z because the nozzle already
                        // points along +Z. Unlike buildChannelNozzles, no quarter turn about X
                        // follows.
                        NozzleList.Translate(0, 0, b.FrontEnd.Channel.ID / 2.0 * unitFactor);
                    }
                    else
                    {
                        NozzleList.Translate(0, 0, b.RearEnd.Channel.ID / 2.0 * unitFactor);
                    }

                    // Rotation, in degrees, turns the nozzle about the channel axis.
                    NozzleList.Rotate(RENREDOR.Classes.Objects.Static.HelperFunctions.DegreeToRadian(n.Rotation), Vector3D.AxisY);

                    if (n.AttachedTo == "Front Channel/Header")
                    {
                        // Front nozzles sit Location ahead of the tube sheet at negative Y. Rear
                        // nozzles sit at the shell length plus Location.
                        NozzleList.Translate(0, -n.Location * unitFactor, 0);
                    }
                    else
                    {
                        NozzleList.Translate(0, ((b.Shell.Length) * unitFactor) + n.Location * unitFactor, 0);
                    }

                    // The nozzle's selection list is replaced on each build.
                    n.Entities = new EntityList();
                    n.Entities.AddRange(NozzleList);

                    FullList.AddRange(NozzleList);
                }
            }
            return FullList;
        }

        /// <summary>
        /// Places header-box nozzles exactly as buildHeaderNozzles does, step for step. Each nozzle
        /// gets a plain body built along Y, then a rear shift, then one of four face placements
        /// chosen by a Rotation of exactly 0, 90, 180 or 270. The rear header also uses the
        /// FrontEnd header box sizes, and no exception is caught here.
        /// </summary>
        private EntityList buildHeaderNozzlesI(TubingComponent b, int layerIndex)
        {
            EntityList FullList = new EntityList();

            foreach (Parts.Nozzle n in b.Nozzles)
            {
                // Recomputed for every nozzle, though it does not change inside the loop.
                double unitFactor = 1 / b.TubeLayout.lengthMult;
                if (n.AttachedTo == "Front Channel/Header" || n.AttachedTo == "Rear Channel/Header")
                {
                    EntityList NozzleList = new EntityList();

                    // Nozzle body
                    NozzleList.AddRange(surfaces.pipe(n.ID / 2.0 * unitFactor, (n.ID / 2.0 * unitFactor) + (n.Thickness * unitFactor), (n.Length * unitFactor), layerIndex));

                    // The rear Y shift comes before the face rotation and is turned along with the
                    // body.
                    if (n.AttachedTo != "Front Channel/Header")
                    {
                        NozzleList.Translate(0, b.Shell.Length * unitFactor + b.FrontEnd.HeaderBox.Depth / 2 * unitFactor, 0);
                    }
                    // 0 places the nozzle on the top face, with Location measured in X from the -X
                    // edge.
                    if (n.Rotation == 0)
                    {
                        NozzleList.Rotate(Math.PI / 2.0, Vector3D.AxisX);
                        NozzleList.Translate((-b.FrontEnd.HeaderBox.Width / 2.0) * unitFactor + n.Location * unitFactor, 0, 0);
                        NozzleList.Translate(0, 0, b.FrontEnd.HeaderBox.Height / 2.0 * unitFactor);
                        NozzleList.Translate(0, -b.FrontEnd.HeaderBox.Depth / 2.0 * unitFactor, 0);
                    }
                    else if (n.Rotation == 90.0)
                    {
                        // 90 places the nozzle on the +X face, with Location measured in Z from
                        // the bottom.
                        NozzleList.Rotate(-Math.PI / 2.0, Vector3D.AxisZ);
                        NozzleList.Translate(b.FrontEnd.HeaderBox.Width / 2.0 * unitFactor, 0, 0);
                        NozzleList.Translate(0, 0, (-b.FrontEnd.HeaderBox.Height / 2.0 * unitFactor + n.Location * unitFactor));
                        NozzleList.Translate(0, -b.FrontEnd.HeaderBox.Depth / 2.0 * unitFactor, 0);
                    }
                    else if (n.Rotation == 180.0)
                    {
                        // 180 places the nozzle on the bottom face, with Location measured in X
                        // from the -X edge.
                        NozzleList.Rotate(-Math.PI / 2.0, Vector3D.AxisX);
                        NozzleList.Translate((-b.FrontEnd.HeaderBox.Width / 2.0) * unitFactor + n.Location * unitFactor, 0, 0);
                        NozzleList.Translate(0, 0, -b.FrontEnd.HeaderBox.Height / 2.0 * unitFactor);
                        NozzleList.Translate(0, -b.FrontEnd.HeaderBox.Depth / 2.0 * unitFactor, 0);
                    }
                    else if (n.Rotation == (360.0 - 90.0))
                    {
                        // 270 places the nozzle on the -X face, with Location measured in Z from
                        // the bottom.
                        NozzleList.Rotate(Math.PI / 2.0, Vector3D.AxisZ);
                        NozzleList.Translate(-b.FrontEnd.HeaderBox.Width / 2.0 * unitFactor, 0, 0);
                        NozzleList.Translate(0, 0, -b.FrontEnd.HeaderBox.Height / 2.0 * unitFactor + n.Location * unitFactor);
                        NozzleList.Translate(0, -b.FrontEnd.HeaderBox.Depth / 2.0 * unitFactor, 0);
                    }

                    // Replaced even when no face branch matched, which leaves the body at its
                    // build position.
                    n.Entities = new EntityList();
                    n.Entities.AddRange(NozzleList);

                    FullList.AddRange(NozzleList);
                }
            }
            // Holds the bodies of the channel/header nozzles only.
            return FullList;
        }

        /// <summary>
        /// Builds the shell nozzles as open pipes with a small flange, standing out radially from
        /// the shell's outer surface. Location is measured along the shell from the front tube
        /// sheet and Rotation turns the nozzle about the shell axis.
        /// </summary>
        private EntityList buildShellNozzlesI(TubingComponent b, int layerIndex)
        {
            // Scale for the nozzle sizes and their placement.
            double unitFactor = 1 / b.TubeLayout.lengthMult;
            // lengthMult times unitFactor is 1, so the flange below has fixed model sizes.
            double TubeSheetUnitLength = b.TubeLayout.lengthMult;

            EntityList FullList = new EntityList();

            foreach (Parts.Nozzle n in b.Nozzles)
            {
                // Only nozzles whose AttachedTo is exactly "Shell" are built.
                if (n.AttachedTo == "Shell")
                {
                    EntityList NozzleList = new EntityList();

                    // Nozzle body, from the shell's outer surface outwards
                    NozzleList.AddRange(surfaces.pipe(n.ID / 2.0 * unitFactor, (n.ID / 2.0 * unitFactor) + (n.Thickness * unitFactor), (n.Length * unitFactor), layerIndex));

                    // Smaller "flange" at top of nozzle
                    EntityList s = new EntityList();
                    // Example: ID 4, wall 0.25 and lengthMult 1 give a flange with radii 2 and
                    // 4.25, 1.5 tall.
                    s.AddRange(surfaces.pipe(n.ID / 2.0 * unitFactor, (n.ID / 2.0 * unitFactor) + (n.Thickness * unitFactor) + (TubeSheetUnitLength * 2 * unitFactor), (TubeSheetUnitLength * 1.5 * unitFactor), layerIndex));
                    // The flange is lifted to the top of the body at Y = Length.
                    s.Translate(0, (n.Length * unitFactor), 0);
                    NozzleList.AddRange(s);

                    // The whole nozzle is lifted by the shell's outer radius along Y and moved
                    // sideways by OffsetCenter in X while it still points along +Y. Example: OD 30
                    // puts its base at Y 15.
                    NozzleList.Translate(n.OffsetCenter * unitFactor, b.Shell.MidShell.OD / 2.0 * unitFactor, 0);
                    // A quarter turn about X sends +Y to +Z, so the lifted base lands on top of
                    // the shell at Z = OD / 2.
                    NozzleList.Rotate(Math.PI / 2.0, Vector3D.AxisX);
                    // Rotation, in degrees, turns the nozzle about the shell axis. For example, 90
                    // moves it from the top (+Z) to +X.
                    NozzleList.Rotate(Utility.DegToRad(n.Rotation), Vector3D.AxisY);
                    // Location is a distance along the shell axis from Y 0. No impingement plate
                    // is built for shell nozzles.
                    NozzleList.Translate(0, n.Location * unitFactor, 0);

                    n.Entities = new EntityList();
                    n.Entities.AddRange(NozzleList);

                    FullList.AddRange(NozzleList);
                }
            }
            return FullList;
        }

        /// <summary>
        /// Builds each support group as NumberOfElements plates, spaced along the shell from
        /// SupportLocation3D. Supports are built from the front side or the rear side as
        /// MeasureSupportsFrom says, and each is centred on its thickness.
        /// </summary>
        private EntityList buildSupports(TubingComponent b, int layerIndex)
        {
            // Holds the plates of every support group in build order.
            EntityList FullList = new EntityList();

            // A support's ts_x and ts_y stay 0 when its named front tube sheet is not found.
            foreach (Parts.Support s in b.Shell.Supports)
            {
                // Getting the tube sheet's location
                double ts_x = 0;
                double ts_y = 0;
                // GetFrontTubeSheet is called up to three times for the same name. The sheet's X
                // and Y are used unscaled, as in the tube-sheet placement.
                if (b.GetFrontTubeSheet(s.Tubesheet) != null)
                {
                    ts_x = b.GetFrontTubeSheet(s.Tubesheet).X;
                    ts_y = b.GetFrontTubeSheet(s.Tubesheet).Y;
                }

                // unit conversion
                double unitFactor = 1 / b.TubeLayout.lengthMult;

                // Measurement for support location
                bool measureFromFront = (s.FirstSupportOrientation == Parts.Support.SupportOrientationEnum.Left || s.FirstSupportOrientation == Parts.Support.SupportOrientationEnum.InnerWindow);

                // Holds all plates of this support group, and it becomes the group's Entities.
                EntityList SupportList = new EntityList();

                // A NumberOfElements of 0 or less builds nothing, and the group's Entities is then
                // empty.
                for (int i = 0; i < s.NumberOfElements; i++)
                {
                    // A fresh list for each element, so each plate gets its own colour, placement
                    // and rotation.
                    EntityList support = new EntityList();

                    // Support types not listed add no entities, but their empty list still goes
                    // through placement.
                    switch (s.Type)
                    {
                        case Parts.Support.SupportTypeEnum.Landmark:
                            // Landmarks are drawn as a cross of lines with unscaled size.
                            Line l = new Line(new Point3D(s.Diameter, 0, 0), new Point3D(-s.Diameter, 0, 0));
                            // The cross spans 2 * Diameter in X and in Z, centred on the origin
                            // before placement.
                            support.Add(l);
                            l = new Line(new Point3D(0, 0, s.Diameter), new Point3D(0, 0, -s.Diameter));
                            support.Add(l);
                            break;

                        case Parts.Support.SupportTypeEnum.FullSupport:
                            // A full support is a pipe with inner radius 0, outer radius Diameter
                            // / 2 and Thickness long. A null result leaves the element empty.
                            Surface[] supportSurfaces = surfaces.pipe(0, (s.Diameter / 2.0) * unitFactor, s.Thickness * unitFactor, layerIndex);
                            if (supportSurfaces != null)
                                support.AddRange(supportSurfaces);
                            break;

                        case Parts.Support.SupportTypeEnum.SingleSegmental:
                            // Single segmental plate
                            Mesh m = surfaces.outerSegmentalPlate((s.Diameter / 2.0) * unitFactor, s.Dimension1 * unitFactor, s.Thickness * unitFactor, measureFromFront ? Math.PI : 0, layerIndex);
                            // outerSegmentalPlate gets Diameter / 2, Dimension1 and an angle of pi
                            // when measureFromFront is true, or 0 otherwise. measureFromFront
                            // flips after every element, so consecutive plates alternate between
                            // those two angles.
                            if (m != null)
                            {
                                support.Add(m);
                                // A Horizontal cut turns the plate a quarter turn about Y, the
                                // shell axis.
                                if (s.CutOrientation == Parts.Support.CutOrientationEnum.Horizontal)
                                    m.Rotate(Math.PI / 2.0, Vector3D.AxisY);
                            }
                            break;

                        case Parts.Support.SupportTypeEnum.DoubleSegmental:
                            // When measureFromFront is true, two outer segments are built at 0 and
                            // at pi from Dimension2 / 2. Otherwise one inner segment is built from
                            // Dimension1. With Left or InnerWindow first, element 0 is the outer
                            // pair and element 1 is the inner segment.
                            if (measureFromFront)
                            {
                                Mesh dm = surfaces.outerDoubleSegmentalPlate((s.Diameter / 2.0) * unitFactor, (s.Dimension2 / 2.0) * unitFactor, s.Thickness * unitFactor, 0, layerIndex);
                                if (dm != null)
                                {
                                    support.Add(dm);
                                    if (s.CutOrientation == Parts.Support.CutOrientationEnum.Horizontal)
                                        dm.Rotate(Math.PI / 2.0, Vector3D.AxisY);
                                }

                                dm = surfaces.outerDoubleSegmentalPlate((s.Diameter / 2.0) * unitFactor, (s.Dimension2 / 2.0) * unitFactor, s.Thickness * unitFactor, Math.PI, layerIndex);
                                if (dm != null)
                                {
                                    support.Add(dm);
                                    if (s.CutOrientation == Parts.Support.CutOrientationEnum.Horizontal)
                                        dm.Rotate(Math.PI / 2.0, Vector3D.AxisY);
                                }
                            }
                            else
                            {
                                Mesh dm = surfaces.innerSegmentalPlate((s.Diameter / 2.0) * unitFactor, s.Dimension1 * unitFactor, s.Thickness * unitFactor, 0, layerIndex);
                                if (dm != null)
                                {
                                    support.Add(dm);
                                    if (s.CutOrientation == Parts.Support.CutOrientationEnum.Horizontal)
                                        dm.Rotate(Math.PI / 2.0, Vector3D.AxisY);
                                }
                            }
                            break;

                        case Parts.Support.SupportTypeEnum.Rectangular:
                            // Rectangular supports copy the front tube sheet outline.
                            Mesh rect = surfaces.rectPlate(b.FrontTubeSheet.TopWidth * unitFactor, b.FrontTubeSheet.BottomWidth * unitFactor, b.FrontTubeSheet.Height * unitFactor, s.Thickness * unitFactor, layerIndex);
                            if (rect != null)
                                support.Add(rect);
                            break;

                        case Parts.Support.SupportTypeEnum.TopHalf:
                            // TopHalf uses Diameter / 2 as both the radius and the segment size at
                            // angle 0. BottomHalf uses the same sizes at angle pi.
                            Mesh dm2 = surfaces.outerSegmentalPlate((s.Diameter / 2.0) * unitFactor, (s.Diameter / 2.0) * unitFactor, s.Thickness * unitFactor, 0, layerIndex);
                            if (dm2 != null)
                            {
                                support.Add(dm2);
                                if (s.CutOrientation == Parts.Support.CutOrientationEnum.Horizontal)
                                    dm2.Rotate(Math.PI / 2.0, Vector3D.AxisY);
                            }
                            break;

                        case Parts.Support.SupportTypeEnum.BottomHalf:
                            Mesh dm3 = surfaces.outerSegmentalPlate((s.Diameter / 2.0) * unitFactor, (s.Diameter / 2.0) * unitFactor, s.Thickness * unitFactor, Math.PI, layerIndex);
                            if (dm3 != null)
                            {
                                support.Add(dm3);
                                if (s.CutOrientation == Parts.Support.CutOrientationEnum.Horizontal)
                                    dm3.Rotate(Math.PI / 2.0, Vector3D.AxisY);
                            }
                            break;
                    }

                    if (support != null)
                    {
                        // The support's ARGB colour is set on every entity, replacing anything the
                        // plate builder set.
                        foreach (Entity e in support)
                        {
                            e.ColorMethod = colorMethodType.byEntity;
                            e.Color = Color.FromArgb(s.ARGBColor);
                        }

                        // SupportLocation3D gives the group's position for the support name in
                        // input units, and it is scaled below.
                        double locatedAt = b.Shell.SupportLocation3D(s.Name);

                        // From the front, element i goes to location + i * spacing minus half the
                        // thickness. From the rear, it goes to location - i * spacing plus half
                        // the thickness. Example: location 50, spacing 10, thickness 1 and i = 2
                        // give 69.5 from the front or 30.5 from the rear.
                        if (b.MeasureSupportsFrom == TubingComponent.FromEnum.Front)
                            support.Translate(ts_x, locatedAt * unitFactor + ((i) * s.ElementSpacing * unitFactor) - (s.Thickness / 2.0 * unitFactor), ts_y);
                        else
                            support.Translate(ts_x, locatedAt * unitFactor - ((i) * s.ElementSpacing * unitFactor) + (s.Thickness / 2.0 * unitFactor), ts_y);

                        // The support rotation is given in degrees about the shell axis and is
                        // applied after placement, so it turns the plate about the model origin.
                        support.Rotate((s.RotationZ * Math.PI) / (180), Vector3D.AxisY);

                        // Each placed element joins the group list.
                        SupportList.AddRange(support);
                    }

                    // Plates alternate sides element by element, so segmental cuts swap between
                    // the two sides.
                    measureFromFront = !measureFromFront;
                }

                // The group's Entities is replaced, so entities from earlier builds are dropped.
                s.Entities = new EntityList();
                s.Entities.AddRange(SupportList);

                FullList.AddRange(SupportList);
            }

            // Supports stay in exchanger coordinates. BuildParts applies the unit's rotation and
            // offset.
            return FullList;
        }

        /// <summary>
        /// Builds selectable defect markers for one section, coloured by legend category. Every
        /// marker is also added to its legend item's Entities so selecting a category finds it, and
        /// EntityData holds the defect. Boilers are handed to BoilerComponentModel. Any exception
        /// returns null, while a section with no markers returns an empty list.
        /// </summary>
        public EntityList BuildDefects3D(Section s, GUI.Legend legend, int layerIndex)
        {
            // The try covers every defect. A bad index or a failed marker anywhere discards all
            // markers built so far.
            try
            {
                if (s.Layout.Component.UnitType == TubingComponent.UnitTypeEnum.Boiler)
                {
                    BoilerComponentModel bm = new BoilerComponentModel();
                    return bm.BuildDefects3D(s, legend, layerIndex);
                }

                // Markers for one section, in section-local coordinates until the final offset.
                EntityList FullList = new EntityList();

                // unit conversion
                double unitFactor = 1 / s.Layout.lengthMult;

                // tubeLength in model units
                double tubeLength = s.TubeLength * unitFactor;

                // The detail cut-off uses the layout's total tube count, so every section of a
                // layout gets the same detail level.
                int referenceTubes = s.Layout.TubeCount;

                // BendToTube and BendFromTube must already be linked for a tube's markers to take
                // the U-bend paths below.
                foreach (Tube t in s.GetAllTubes())
                {
                    // radius holds the half-circumference of this tube's U-bend (pi * BendRadius),
                    // not a radius. It is reset for each tube.
                    double radius = (t.BendRadius * Math.PI);

                    foreach (Tube.Defect d in t.Defects)
                    {
                        // Skip defects at location 0 or below and defects with no legend category.
                        // LegendCategory is used directly as an index into legend.BaseItems.
                        if (d.Location > 0 && d.LegendCategory > -1)
                        {
                            // Example: Length 0.5 with lengthMult 1 gives 0.5 model units.
                            double defectLength = d.Length * unitFactor;
                            // A zero length becomes one model unit here. The other builders use 1
                            // / unitFactor instead, so the default size differs between builders.
                            if (defectLength == 0)
                                defectLength = 1.0;

                            // Tube count picks the detail level. Below 3000 tubes solid markers
                            // and bend meshes are built. At 3000 or more only thick lines are
                            // drawn. The older builders use a cut of 2000.
                            if (referenceTubes < 3000)
                            {
                                // A tube that starts a bend takes this branch. The U-tube branches
                                // index legend.BaseItems without an upper-bound check, so
                                // LegendCategory must be below its Count; a larger value throws
                                // and the catch returns null.
                                if (s.Layout.Component.UnitType == TubingComponent.UnitTypeEnum.SingleUBend && t.BendToTube != null)
                                {
                                    // U-Tube orientation
                                    bool horizontal = (s.BaseProperties.CustomProperties["BEND DIRECTION"].Value == "Horizontal");


                                    EntityList tList;

                                    // defStart is the defect centre, in model units from the
                                    // tube's front end.
                                    double defStart = (d.Location * unitFactor);

                                    // Defect centre plus half its length is still inside the
                                    // straight leg, so a single straight marker is enough.
                                    if (defStart + (defectLength / 2.0) < tubeLength)
                                    {
                                        // The marker is built by SimpleTube with size argument OD
                                        // / 1.5 and the category colour.
                                        tList = surfaces.SimpleTube(t.OD / 1.5, defectLength, layerIndex, legend.BaseItems[d.LegendCategory].Item.Symbol.Color, legend.BaseItems[d.LegendCategory]);
                                        // Example: Location 40 and length 2 move the marker's
                                        // origin to 39. Layout Y maps to model -Z.
                                        tList.Translate(t.X, (defStart) - (defectLength / 2.0), -t.Y);
                                        // Only the first entity of each marker carries the defect
                                        // in EntityData.
                                        tList[0].EntityData = d;
                                        legend.BaseItems[d.LegendCategory].Entities.AddRange(tList); // for selection
                                        FullList.AddRange(tList);
                                    }
                                    else
                                    {
                                        // measure from the beginninng of the tube - length of the U-bend
                                        if (defStart - (defectLength / 2.0) > tubeLength + radius)
                                        {
                                            if (t.BendToTube != null)
                                            {
                                                tList = surfaces.SimpleTube(t.OD / 1.5, defectLength, layerIndex, legend.BaseItems[d.LegendCategory].Item.Symbol.Color, legend.BaseItems[d.LegendCategory]);
                                                // The location is measured along the whole tube
                                                // through the bend, so positions past the bend fold
                                                // back down the return leg. The position is
                                                // 2*tubeLength + bend arc - location. Example: 100,
                                                // 6.28, location 150 and length 2 gives 55.28.
                                                double tlength = (tubeLength * 2 + radius) - (defStart) - (defectLength / 2.0);
                                                // The folded marker goes on the partner tube's
                                                // column, at the partner's X and -Y.
                                                tList.Translate(t.BendToTube.X, tlength, -t.BendToTube.Y);
                                                tList[0].EntityData = d;
                                                legend.BaseItems[d.LegendCategory].Entities.AddRange(tList); // for selection
                                                FullList.AddRange(tList);
                                            }
                                        }
                                        else
                                        {
                                            // Split a defect that crosses the bend.
                                            // StraightDef1Length is the part still on the first
                                            // leg and StraightDef2Length is the part past the bend
                                            // on the return leg. Example: tubeLength 100, bend
                                            // 6.28, centre 102, length 10 gives 3 on the first leg
                                            // and 0.72 on the return leg, so the whole bend is
                                            // also drawn.
                                            double StraightDef1Length = tubeLength - (defStart - (defectLength / 2.0));
                                            double StraightDef2Length = (defStart + (defectLength / 2.0)) - (tubeLength + radius);

                                            // The first-leg piece ends exactly at tubeLength,
                                            // where the bend starts.
                                            if (StraightDef1Length > 0)
                                            {
                                                tList = surfaces.SimpleTube(t.OD / 1.5, StraightDef1Length, layerIndex, legend.BaseItems[d.LegendCategory].Item.Symbol.Color, legend.BaseItems[d.LegendCategory]);
                                                tList.Translate(t.X, tubeLength - StraightDef1Length, -t.Y);
                                                tList[0].EntityData = d;
                                                legend.BaseItems[d.LegendCategory].Entities.AddRange(tList); // for selection
                                                FullList.AddRange(tList);
                                            }
                                            // The return-leg piece is drawn on the partner from
                                            // tubeLength - Def2 up to tubeLength, since the return
                                            // leg is measured back from the bend.
                                            if (StraightDef2Length > 0 && t.BendToTube != null)
                                            {
                                                tList = surfaces.SimpleTube(t.OD / 1.5, StraightDef2Length, layerIndex, legend.BaseItems[d.LegendCategory].Item.Symbol.Color, legend.BaseItems[d.LegendCategory]);
                                                tList.Translate(t.BendToTube.X, tubeLength - StraightDef2Length, -t.BendToTube.Y);
                                                tList[0].EntityData = d;
                                                legend.BaseItems[d.LegendCategory].Entities.AddRange(tList); // for selection
                                                FullList.AddRange(tList);
                                            }

                                            if (StraightDef1Length > 0 && StraightDef2Length > 0)
                                            {
                                                // A half-turn arc (pi) at the tube's bend radius
                                                // covers the whole bend when the defect spans it.
                                                Mesh defMesh = surfaces.bendPipeMesh(t.OD / 1.5, t.BendRadius, Math.PI);
                                                defMesh.ColorMethod = colorMethodType.byEntity;
                                                defMesh.Color = legend.BaseItems[d.LegendCategory].Item.Symbol.Color;
                                                // The three moves add up to (t.X, tubeLength, -(t.Y
                                                // + 2 * BendRadius)).
                                                defMesh.Translate(0, 0, -t.BendRadius);
                                                defMesh.Translate(0, tubeLength, 0);
                                                defMesh.Translate(t.X, 0, -(t.Y + t.BendRadius));

                                                // A horizontal bend direction turns the bend a
                                                // quarter turn about the tube axis, as BuildUBends
                                                // does for horizontal bends.
                                                if (horizontal)
                                                    defMesh.Rotate(-Math.PI / 2, Vector3D.AxisY);

                                                defMesh.EntityData = d;
                                                legend.BaseItems[d.LegendCategory].Entities.Add(defMesh); // for selection
                                                FullList.Add(defMesh);
                                            }
                                            else if (StraightDef1Length > 0)
                                            {
                                                // Only the first straight leg is covered, so the
                                                // rest of the defect runs into the bend. radius is
                                                // reused here as that arc length. It is overwritten
                                                // for later defects on the same tube, so the branch
                                                // tests further down this loop see the changed
                                                // value.
                                                radius = (defectLength - StraightDef1Length);
                                                // Example: defectLength 10, a first-leg part of 3
                                                // and BendRadius 4 give a 7-unit arc and an angle of
                                                // 1.75 radians.
                                                double angle = radius / t.BendRadius;

                                                Mesh defMesh = surfaces.bendPipeMesh(t.OD / 1.5, t.BendRadius, angle);
                                                defMesh.ColorMethod = colorMethodType.byEntity;
                                                defMesh.Color = legend.BaseItems[d.LegendCategory].Item.Symbol.Color;
                                                defMesh.Translate(0, 0, -t.BendRadius);
                                                // The partial arc is turned by the rest of the half
                                                // turn, pi - angle, about X before the same
                                                // placement the full bend gets.
                                                defMesh.Rotate((Math.PI - angle), Vector3D.AxisX);
                                                defMesh.Translate(0, tubeLength, 0);
                                                defMesh.Translate(t.X, 0, -(t.Y + t.BendRadius));

                                                if (horizontal)
                                                    defMesh.Rotate(-Math.PI / 2, Vector3D.AxisY);

                                                defMesh.EntityData = d;
                                                legend.BaseItems[d.LegendCategory].Entities.Add(defMesh); // for selection
                                                FullList.Add(defMesh);
                                            }
                                            else if (StraightDef2Length > 0)
                                            {
                                                radius = (defectLength - StraightDef2Length);
                                                // The arc is the part not on the return leg. Unlike
                                                // the first-leg case, no extra rotation is applied,
                                                // so the arc keeps its built start angle.
                                                double angle = radius / t.BendRadius;

                                                Mesh defMesh = surfaces.bendPipeMesh(t.OD / 1.5, t.BendRadius, angle);
                                                defMesh.ColorMethod = colorMethodType.byEntity;
                                                defMesh.Color = legend.BaseItems[d.LegendCategory].Item.Symbol.Color;
                                                defMesh.Translate(0, 0, -t.BendRadius);
                                                defMesh.Translate(0, tubeLength, 0);
                                                defMesh.Translate(t.X, 0, -(t.Y + t.BendRadius));

                                                if (horizontal)
                                                    defMesh.Rotate(-Math.PI / 2, Vector3D.AxisY);

                                                defMesh.EntityData = d;
                                                legend.BaseItems[d.LegendCategory].Entities.Add(defMesh); // for selection
                                                FullList.Add(defMesh);
                                            }
                                            else
                                            {
                                                // The defect lies wholly inside the U-bend.
                                                // StraightRemainingLength is its centre's arc
                                                // distance past the straight length. newAngle is
                                                // where its lower end sits on the arc, in radians,
                                                // and the mesh spans defectLength / BendRadius
                                                // radians from there.
                                                double StraightRemainingLength = (defStart) - tubeLength;
                                                // The mesh spans the defect length as an angle on
                                                // the bend. Example: length 2 and BendRadius 2 give
                                                // 1 radian.
                                                double angle = defectLength / t.BendRadius;

                                                Mesh defMesh = surfaces.bendPipeMesh(t.OD / 1.5, t.BendRadius, angle);
                                                defMesh.ColorMethod = colorMethodType.byEntity;
                                                defMesh.Color = legend.BaseItems[d.LegendCategory].Item.Symbol.Color;

                                                // Example: tubeLength 100, defStart 103, length 2
                                                // and BendRadius 2 give a remaining arc of 3 and a
                                                // newAngle of (3 - 1) / 2 = 1 radian.
                                                double newAngle = (StraightRemainingLength - (defectLength / 2.0)) / t.BendRadius;

                                                // The chain composes a half turn about Y, the move
                                                // to tubeLength, getBendTranslation for newAngle,
                                                // the tube position and a newAngle rotation about X.
                                                Transformation T = new Transformation();
                                                T.Identity();
                                                Rotation r = new Rotation(Math.PI, Vector3D.AxisY);
                                                T = T * r;
                                                Transformation t1 = new Transformation();
                                                t1.Identity();
                                                t1.Translation(0, tubeLength, 0);
                                                T = T * t1;
                                                Transformation t2 = getBendTranslation(t.BendRadius, newAngle, unitFactor);
                                                T = T * t2;
                                                // The tube position is entered with the X and Y
                                                // signs reversed from the other markers. The half
                                                // turn about Y in the same chain reverses X and Z.
                                                t1.Translation(-t.X, 0, t.Y);
                                                T = T * t1;
                                                r = new Rotation(newAngle, Vector3D.AxisX);
                                                T = T * r;

                                                // transform the mesh
                                                defMesh.TransformBy(T);

                                                if (horizontal)
                                                    defMesh.Rotate(-Math.PI / 2, Vector3D.AxisY);

                                                defMesh.EntityData = d;
                                                legend.BaseItems[d.LegendCategory].Entities.Add(defMesh); // for selection
                                                FullList.Add(defMesh);
                                            }
                                        }
                                    }
                                }
                                else if (s.Layout.Component.UnitType == TubingComponent.UnitTypeEnum.SingleUBend && t.BendFromTube != null)
                                {
                                    // U-Tube orientation
                                    bool horizontal = (s.BaseProperties.CustomProperties["BEND DIRECTION"].Value == "Horizontal");


                                    // On a tube entered from a bend, the bend geometry belongs to
                                    // the partner tube, so its radius is used.
                                    radius = t.BendFromTube.BendRadius * Math.PI;
                                    EntityList tList;

                                    // Centre of the defect on this receiving tube, in model units
                                    // from its own front end.
                                    double defStart = (d.Location * unitFactor);

                                    // The same straight, folded and split cases as the BendToTube
                                    // branch, but using the partner's bend radius and the
                                    // partner's column for the return leg.
                                    if (defStart + (defectLength / 2.0) < tubeLength)
                                    {
                                        tList = surfaces.SimpleTube(t.OD / 1.5, defectLength, layerIndex, legend.BaseItems[d.LegendCategory].Item.Symbol.Color, legend.BaseItems[d.LegendCategory]);
                                        tList.Translate(t.X, (defStart) - (defectLength / 2.0), -t.Y);
                                        tList[0].EntityData = d;
                                        legend.BaseItems[d.LegendCategory].Entities.AddRange(tList); // for selection
                                        FullList.AddRange(tList);
                                    }
                                    else
                                    {
                                        // measure from the beginninng of the tube - length of the U-bend
                                        if (defStart - (defectLength / 2.0) > tubeLength + radius)
                                        {
                                            if (t.BendFromTube != null)
                                            {
                                                tList = surfaces.SimpleTube(t.OD / 1.5, defectLength, layerIndex, legend.BaseItems[d.LegendCategory].Item.Symbol.Color, legend.BaseItems[d.LegendCategory]);
                                                double tlength = (tubeLength * 2 + radius) - (defStart) - (defectLength / 2.0);
                                                // The folded marker goes on the BendFromTube column.
                                                tList.Translate(t.BendFromTube.X, tlength, -t.BendFromTube.Y);
                                                tList[0].EntityData = d;
                                                legend.BaseItems[d.LegendCategory].Entities.AddRange(tList); // for selection
                                                FullList.AddRange(tList);
                                            }
                                        }
                                        else
                                        {
                                            // The split lengths use the half-circumference of the
                                            // partner's bend set above.
                                            double StraightDef1Length = tubeLength - (defStart - (defectLength / 2.0));
                                            double StraightDef2Length = (defStart + (defectLength / 2.0)) - (tubeLength + radius);

                                            if (StraightDef1Length > 0)
                                            {
                                                tList = surfaces.SimpleTube(t.OD / 1.5, StraightDef1Length, layerIndex, legend.BaseItems[d.LegendCategory].Item.Symbol.Color, legend.BaseItems[d.LegendCategory]);
                                                tList.Translate(t.X, tubeLength - StraightDef1Length, -t.Y);
                                                tList[0].EntityData = d;
                                                legend.BaseItems[d.LegendCategory].Entities.AddRange(tList); // for selection
                                                FullList.AddRange(tList);
                                            }
                                            if (StraightDef2Length > 0 && t.BendFromTube != null)
                                            {
                                                tList = surfaces.SimpleTube(t.OD / 1.5, StraightDef2Length, layerIndex, legend.BaseItems[d.LegendCategory].Item.Symbol.Color, legend.BaseItems[d.LegendCategory]);
                                                // The return-leg piece is drawn on the BendFromTube
                                                // column from tubeLength - Def2 up to tubeLength.
                                                tList.Translate(t.BendFromTube.X, tubeLength - StraightDef2Length, -t.BendFromTube.Y);
                                                tList[0].EntityData = d;
                                                legend.BaseItems[d.LegendCategory].Entities.AddRange(tList); // for selection
                                                FullList.AddRange(tList);
                                            }

                                            if (StraightDef1Length > 0 && StraightDef2Length > 0)
                                            {
                                                Mesh defMesh = surfaces.bendPipeMesh(t.OD / 1.5, t.BendFromTube.BendRadius, Math.PI);
                                                defMesh.ColorMethod = colorMethodType.byEntity;
                                                defMesh.Color = legend.BaseItems[d.LegendCategory].Item.Symbol.Color;
                                                // Unlike the BendToTube branch, this offset is
                                                // +BendRadius before the final placement.
                                                defMesh.Translate(0, 0, t.BendFromTube.BendRadius);
                                                defMesh.Translate(0, tubeLength, 0);
                                                defMesh.Translate(t.X, 0, -(t.Y + t.BendFromTube.BendRadius));
                                                if (horizontal)
                                                    defMesh.Rotate(-Math.PI / 2, Vector3D.AxisY);

                                                defMesh.EntityData = d;
                                                legend.BaseItems[d.LegendCategory].Entities.Add(defMesh); // for selection
                                                FullList.Add(defMesh);
                                            }
                                            else if (StraightDef1Length > 0)
                                            {
                                                radius = (defectLength - StraightDef1Length);
                                                // The arc length divided by the partner's bend
                                                // radius gives the sweep in radians.
                                                double angle = radius / t.BendFromTube.BendRadius;

                                                Mesh defMesh = surfaces.bendPipeMesh(t.OD / 1.5, t.BendFromTube.BendRadius, angle);
                                                defMesh.ColorMethod = colorMethodType.byEntity;
                                                defMesh.Color = legend.BaseItems[d.LegendCategory].Item.Symbol.Color;
                                                defMesh.Translate(0, 0, -t.BendFromTube.BendRadius);
                                                defMesh.Rotate((Math.PI - angle), Vector3D.AxisX);
                                                // The two half turns mirror the arc so it starts
                                                // from the partner tube's end of the bend.
                                                defMesh.Rotate(Math.PI, Vector3D.AxisZ);
                                                defMesh.Rotate(Math.PI, Vector3D.AxisX);

                                                defMesh.Translate(0, tubeLength, 0);
                                                // The tube offset uses t.Y - BendRadius here, where
                                                // the BendToTube side uses t.Y + BendRadius.
                                                defMesh.Translate(t.X, 0, -(t.Y - t.BendFromTube.BendRadius));

                                                if (horizontal)
                                                    defMesh.Rotate(-Math.PI / 2, Vector3D.AxisY);

                                                defMesh.EntityData = d;
                                                legend.BaseItems[d.LegendCategory].Entities.Add(defMesh); // for selection
                                                FullList.Add(defMesh);
                                            }
                                            else if (StraightDef2Length > 0)
                                            {
                                                radius = (defectLength - StraightDef2Length);
                                                // The arc length left after the return-leg part,
                                                // turned into a sweep on the partner's bend.
                                                double angle = radius / t.BendFromTube.BendRadius;

                                                Mesh defMesh = surfaces.bendPipeMesh(t.OD / 1.5, t.BendFromTube.BendRadius, angle);
                                                defMesh.ColorMethod = colorMethodType.byEntity;
                                                defMesh.Color = legend.BaseItems[d.LegendCategory].Item.Symbol.Color;
                                                defMesh.Translate(0, 0, -t.BendFromTube.BendRadius);
                                                defMesh.Rotate(Math.PI, Vector3D.AxisZ);
                                                defMesh.Rotate(Math.PI, Vector3D.AxisX);
                                                defMesh.Translate(0, tubeLength, 0);
                                                defMesh.Translate(t.X, 0, -(t.Y - t.BendFromTube.BendRadius));

                                                if (horizontal)
                                                    defMesh.Rotate(-Math.PI / 2, Vector3D.AxisY);

                                                defMesh.EntityData = d;
                                                legend.BaseItems[d.LegendCategory].Entities.Add(defMesh); // for selection
                                                FullList.Add(defMesh);
                                            }
                                            else
                                            {
                                                // On the BendFromTube side, StraightRemainingLength
                                                // is the arc left to the far end of the bend (radius
                                                // here is the half-circumference), so newAngle is
                                                // measured back from the other tube.
                                                double StraightRemainingLength = radius - ((defStart) - tubeLength);
                                                double angle = defectLength / t.BendFromTube.BendRadius;

                                                Mesh defMesh = surfaces.bendPipeMesh(t.OD / 1.5, t.BendFromTube.BendRadius, angle);
                                                defMesh.ColorMethod = colorMethodType.byEntity;
                                                defMesh.Color = legend.BaseItems[d.LegendCategory].Item.Symbol.Color;

                                                double newAngle = (StraightRemainingLength - (defectLength / 2.0)) / t.BendFromTube.BendRadius;

                                                // The same chain as the BendToTube side, but the
                                                // tube position comes from BendFromTube, so the arc
                                                // is placed from the partner's column.
                                                Transformation T = new Transformation();
                                                T.Identity();
                                                Rotation r = new Rotation(Math.PI, Vector3D.AxisY);
                                                T = T * r;
                                                Transformation t1 = new Transformation();
                                                t1.Identity();
                                                t1.Translation(0, tubeLength, 0);
                                                T = T * t1;
                                                Transformation t2 = getBendTranslation(t.BendFromTube.BendRadius, newAngle, unitFactor);
                                                T = T * t2;
                                                t1.Translation(-t.BendFromTube.X, 0, t.BendFromTube.Y);
                                                T = T * t1;
                                                r = new Rotation(newAngle, Vector3D.AxisX);
                                                T = T * r;

                                                // transform the mesh
                                                defMesh.TransformBy(T);

                                                if (horizontal)
                                                    defMesh.Rotate(-Math.PI / 2, Vector3D.AxisY);

                                                defMesh.EntityData = d;
                                                legend.BaseItems[d.LegendCategory].Entities.Add(defMesh); // for selection
                                                FullList.Add(defMesh);
                                            }
                                        }
                                    }
                                }
                                else if (d.LegendCategory < legend.BaseItems.Count)
                                {
                                    // Straight tubes, and U-tubes with no linked partner, get one
                                    // straight marker centred on the defect location. On this
                                    // path, categories at or above the legend Count are skipped
                                    // instead of throwing.
                                    EntityList tList;

                                    tList = surfaces.SimpleTube(t.OD / 1.5, defectLength, layerIndex, legend.BaseItems[d.LegendCategory].Item.Symbol.Color, legend.BaseItems[d.LegendCategory]);
                                    tList.Translate(t.X, (d.Location * unitFactor) - defectLength / 2.0, -t.Y);
                                    tList[0].EntityData = d;
                                    legend.BaseItems[d.LegendCategory].Entities.AddRange(tList); // for selection
                                    FullList.AddRange(tList);
                                }
                            }
                            else
                            {
                                // At or above the tube-count cut-off, every defect is drawn as a
                                // line of weight 4 in the category colour, with the defect as
                                // EntityData.
                                if (s.Layout.Component.UnitType == TubingComponent.UnitTypeEnum.SingleUBend)
                                {
                                    // Here the length stays in input units, and a zero length
                                    // becomes lengthMult, which scales to one model unit. Example:
                                    // lengthMult 25.4 gives 25.4 input units, that is 1 model
                                    // unit.
                                    double defLength = d.Length;
                                    if (defLength == 0)
                                        defLength = 1 / unitFactor;

                                    double defStart = (d.Location * unitFactor);

                                    // These split lengths only decide whether the first-leg line
                                    // is drawn and whether a return-leg line is drawn. Line
                                    // lengths still use defLength in input units scaled by
                                    // unitFactor.
                                    double StraightDef1Length = tubeLength - (defStart - (defectLength / 2.0));
                                    double StraightDef2Length = (defStart + (defectLength / 2.0)) - (tubeLength + radius);

                                    // The line is centred on the scaled Location and spans the
                                    // scaled defLength along Y.
                                    Line l = new Line(new Point3D(t.X, (d.Location * unitFactor) - defLength / 2.0 * unitFactor, -t.Y), new Point3D(t.X, (d.Location * unitFactor) + defLength / 2.0 * unitFactor, -t.Y));

                                    // A defect with no part on the first leg draws no line on this
                                    // tube.
                                    if (StraightDef1Length > 0)
                                    {
                                        l.ColorMethod = colorMethodType.byEntity;
                                        l.Color = legend.BaseItems[d.LegendCategory].Item.Symbol.Color;
                                        l.LineWeight = 4;
                                        l.LineWeightMethod = colorMethodType.byEntity;
                                        legend.BaseItems[d.LegendCategory].Entities.Add(l); // for selection
                                        l.EntityData = d;
                                        FullList.Add(l);
                                    }

                                    if (StraightDef2Length > 0 && t.BendToTube != null)
                                    {
                                        double y = tubeLength - StraightDef2Length;
                                        // The return-leg line is centred at tubeLength - Def2 on
                                        // the partner's column and has the same scaled length.
                                        // Example: tubeLength 100 and Def2 3 centre it at 97.
                                        l = new Line(new Point3D(t.BendToTube.X, y - defLength / 2.0 * unitFactor, -t.BendToTube.Y), new Point3D(t.BendToTube.X, y + defLength / 2.0 * unitFactor, -t.BendToTube.Y));
                                        l.ColorMethod = colorMethodType.byEntity;
                                        l.Color = legend.BaseItems[d.LegendCategory].Item.Symbol.Color;
                                        l.LineWeight = 4;
                                        l.LineWeightMethod = colorMethodType.byEntity;
                                        legend.BaseItems[d.LegendCategory].Entities.Add(l); // for selection
                                        l.EntityData = d;
                                        FullList.Add(l);
                                    }
                                }
                                else
                                {
                                    double defLength = d.Length;
                                    if (defLength == 0)
                                        defLength = 1 / unitFactor;

                                    // Units other than U-tube draw every line at the tube's own
                                    // position, wherever the defect lies.
                                    Line l = new Line(new Point3D(t.X, (d.Location * unitFactor) - defLength / 2.0 * unitFactor, -t.Y), new Point3D(t.X, (d.Location * unitFactor) + defLength / 2.0 * unitFactor, -t.Y));
                                    l.ColorMethod = colorMethodType.byEntity;
                                    l.Color = legend.BaseItems[d.LegendCategory].Item.Symbol.Color;
                                    l.LineWeight = 4;
                                    l.LineWeightMethod = colorMethodType.byEntity;
                                    legend.BaseItems[d.LegendCategory].Entities.Add(l); // for selection
                                    l.EntityData = d;
                                    FullList.Add(l);
                                }
                            }
                        }
                    }
                }

                // Defects are built in section-local coordinates, and the section offset is
                // applied once at the end. Y is negated because layout Y maps to model -Z.
                if (FullList.Count > 0)
                    FullList.Translate(s.XOffset, 0, -s.YOffset);

                // Returns an empty list when no defect passed the filters.
                return FullList;
            }
            catch
            {
                // Null on any exception. Entities already added to legend items stay there.
                return null;
            }
        }

        /// <summary>
        /// Older defect builder. It has a 2000-tube cut-off and does not apply the horizontal BEND
        /// DIRECTION rotation.
        /// </summary>
        public EntityList BuildDefects3DPre56956(Section s, GUI.Legend legend, int layerIndex)
        {
            // Follows the same structure as BuildDefects3D, case for case.
            try
            {
                if (s.Layout.Component.UnitType == TubingComponent.UnitTypeEnum.Boiler)
                {
                    BoilerComponentModel bm = new BoilerComponentModel();
                    return bm.BuildDefects3D(s, legend, layerIndex);
                }

                EntityList FullList = new EntityList();

                // unit conversion
                double unitFactor = 1 / s.Layout.lengthMult;

                // tubeLength in model units
                double tubeLength = s.TubeLength * unitFactor;

                // The layout's total tube count, compared here with a cut-off of 2000.
                int referenceTubes = s.Layout.TubeCount;

                foreach (Tube t in s.GetAllTubes())
                {
                    // Half-circumference of this tube's bend. It is reassigned in the partial-bend
                    // branches and in the BendFromTube branch.
                    double radius = (t.BendRadius * Math.PI);

                    foreach (Tube.Defect d in t.Defects)
                    {
                        if (d.Location > 0 && d.LegendCategory > -1)
                        {
                            // Example: lengthMult 25.4 gives a zero-length defect 25.4 model units
                            // here, where BuildDefects3D gives 1.
                            double defectLength = d.Length * unitFactor;
                            if (defectLength == 0)
                                defectLength = 1 / unitFactor;

                            if (referenceTubes < 2000)
                            {
                                // Tubes that start a bend take this branch. Receiving tubes take
                                // the next one.
                                if (s.Layout.Component.UnitType == TubingComponent.UnitTypeEnum.SingleUBend && t.BendToTube != null)
                                {
                                    EntityList tList;

                                    double defStart = (d.Location * unitFactor);

                                    // Straight case, in which the whole defect lies before the
                                    // bend.
                                    if (defStart + (defectLength / 2.0) < tubeLength)
                                    {
                                        tList = surfaces.SimpleTube(t.OD / 1.5, defectLength, layerIndex, legend.BaseItems[d.LegendCategory].Item.Symbol.Color, legend.BaseItems[d.LegendCategory]);
                                        tList.Translate(t.X, (defStart) - (defectLength / 2.0), -t.Y);
                                        tList[0].EntityData = d;
                                        legend.BaseItems[d.LegendCategory].Entities.AddRange(tList); // for selection
                                        FullList.AddRange(tList);
                                    }
                                    else
                                    {
                                        // measure from the beginninng of the tube - length of the U-bend
                                        if (defStart - (defectLength / 2.0) > tubeLength + radius)
                                        {
                                            if (t.BendToTube != null)
                                            {
                                                tList = surfaces.SimpleTube(t.OD / 1.5, defectLength, layerIndex, legend.BaseItems[d.LegendCategory].Item.Symbol.Color, legend.BaseItems[d.LegendCategory]);
                                                double tlength = (tubeLength * 2 + radius) - (defStart) - (defectLength / 2.0);
                                                tList.Translate(t.BendToTube.X, tlength, -t.BendToTube.Y);
                                                tList[0].EntityData = d;
                                                legend.BaseItems[d.LegendCategory].Entities.AddRange(tList); // for selection
                                                FullList.AddRange(tList);
                                            }
                                        }
                                        else
                                        {
                                            // Example: tubeLength 100, bend arc 6.28, centre 101
                                            // and length 4 give 1 on the first leg and -3.28 past
                                            // the bend, so only the first-leg piece and a partial
                                            // arc of 3 units are drawn.
                                            double StraightDef1Length = tubeLength - (defStart - (defectLength / 2.0));
                                            double StraightDef2Length = (defStart + (defectLength / 2.0)) - (tubeLength + radius);

                                            if (StraightDef1Length > 0)
                                            {
                                                tList = surfaces.SimpleTube(t.OD / 1.5, StraightDef1Length, layerIndex, legend.BaseItems[d.LegendCategory].Item.Symbol.Color, legend.BaseItems[d.LegendCategory]);
                                                tList.Translate(t.X, tubeLength - StraightDef1Length, -t.Y);
                                                tList[0].EntityData = d;
                                                legend.BaseItems[d.LegendCategory].Entities.AddRange(tList); // for selection
                                                FullList.AddRange(tList);
                                            }
                                            if (StraightDef2Length > 0 && t.BendToTube != null)
                                            {
                                                tList = surfaces.SimpleTube(t.OD / 1.5, StraightDef2Length, layerIndex, legend.BaseItems[d.LegendCategory].Item.Symbol.Color, legend.BaseItems[d.LegendCategory]);
                                                tList.Translate(t.BendToTube.X, tubeLength - StraightDef2Length, -t.BendToTube.Y);
                                                tList[0].EntityData = d;
                                                legend.BaseItems[d.LegendCategory].Entities.AddRange(tList); // for selection
                                                FullList.AddRange(tList);
                                            }

                                            if (StraightDef1Length > 0 && StraightDef2Length > 0)
                                            {
                                                Mesh defMesh = surfaces.bendPipeMesh(t.OD / 1.5, t.BendRadius, Math.PI);
                                                defMesh.ColorMethod = colorMethodType.byEntity;
                                                defMesh.Color = legend.BaseItems[d.LegendCategory].Item.Symbol.Color;
                                                defMesh.Translate(0, 0, -t.BendRadius);
                                                defMesh.Translate(0, tubeLength, 0);
                                                defMesh.Translate(t.X, 0, -(t.Y + t.BendRadius));

                                                defMesh.EntityData = d;
                                                legend.BaseItems[d.LegendCategory].Entities.Add(defMesh); // for selection
                                                FullList.Add(defMesh);
                                            }
                                            else if (StraightDef1Length > 0)
                                            {
                                                radius = (defectLength - StraightDef1Length);
                                                double angle = radius / t.BendRadius;

                                                Mesh defMesh = surfaces.bendPipeMesh(t.OD / 1.5, t.BendRadius, angle);
                                                defMesh.ColorMethod = colorMethodType.byEntity;
                                                defMesh.Color = legend.BaseItems[d.LegendCategory].Item.Symbol.Color;
                                                defMesh.Translate(0, 0, -t.BendRadius);
                                                defMesh.Rotate((Math.PI - angle), Vector3D.AxisX);
                                                defMesh.Translate(0, tubeLength, 0);
                                                defMesh.Translate(t.X, 0, -(t.Y + t.BendRadius));

                                                defMesh.EntityData = d;
                                                legend.BaseItems[d.LegendCategory].Entities.Add(defMesh); // for selection
                                                FullList.Add(defMesh);
                                            }
                                            else if (StraightDef2Length > 0)
                                            {
                                                radius = (defectLength - StraightDef2Length);
                                                double angle = radius / t.BendRadius;

                                                Mesh defMesh = surfaces.bendPipeMesh(t.OD / 1.5, t.BendRadius, angle);
                                                defMesh.ColorMethod = colorMethodType.byEntity;
                                                defMesh.Color = legend.BaseItems[d.LegendCategory].Item.Symbol.Color;
                                                defMesh.Translate(0, 0, -t.BendRadius);
                                                defMesh.Translate(0, tubeLength, 0);
                                                defMesh.Translate(t.X, 0, -(t.Y + t.BendRadius));

                                                defMesh.EntityData = d;
                                                legend.BaseItems[d.LegendCategory].Entities.Add(defMesh); // for selection
                                                FullList.Add(defMesh);
                                            }
                                            else
                                            {
                                                // The centre's arc distance past the straight
                                                // length, measured from the BendToTube end of the
                                                // bend.
                                                double StraightRemainingLength = (defStart) - tubeLength;
                                                double angle = defectLength / t.BendRadius;

                                                Mesh defMesh = surfaces.bendPipeMesh(t.OD / 1.5, t.BendRadius, angle);
                                                defMesh.ColorMethod = colorMethodType.byEntity;
                                                defMesh.Color = legend.BaseItems[d.LegendCategory].Item.Symbol.Color;

                                                double newAngle = (StraightRemainingLength - (defectLength / 2.0)) / t.BendRadius;

                                                Transformation T = new Transformation();
                                                T.Identity();
                                                Rotation r = new Rotation(Math.PI, Vector3D.AxisY);
                                                T = T * r;
                                                Transformation t1 = new Transformation();
                                                t1.Identity();
                                                t1.Translation(0, tubeLength, 0);
                                                T = T * t1;
                                                Transformation t2 = getBendTranslation(t.BendRadius, newAngle, unitFactor);
                                                T = T * t2;
                                                t1.Translation(-t.X, 0, t.Y);
                                                T = T * t1;
                                                r = new Rotation(newAngle, Vector3D.AxisX);
                                                T = T * r;

                                                // transform the mesh
                                                defMesh.TransformBy(T);

                                                defMesh.EntityData = d;
                                                legend.BaseItems[d.LegendCategory].Entities.Add(defMesh); // for selection
                                                FullList.Add(defMesh);
                                            }
                                        }
                                    }
                                }
                                else if (s.Layout.Component.UnitType == TubingComponent.UnitTypeEnum.SingleUBend && t.BendFromTube != null)
                                {
                                    // The partner's half-circumference replaces this tube's own
                                    // value for the tests below.
                                    radius = t.BendFromTube.BendRadius * Math.PI;
                                    EntityList tList;

                                    double defStart = (d.Location * unitFactor);

                                    // Same straight test as the BendToTube branch.
                                    if (defStart + (defectLength / 2.0) < tubeLength)
                                    {
                                        tList = surfaces.SimpleTube(t.OD / 1.5, defectLength, layerIndex, legend.BaseItems[d.LegendCategory].Item.Symbol.Color, legend.BaseItems[d.LegendCategory]);
                                        tList.Translate(t.X, (defStart) - (defectLength / 2.0), -t.Y);
                                        tList[0].EntityData = d;
                                        legend.BaseItems[d.LegendCategory].Entities.AddRange(tList); // for selection
                                        FullList.AddRange(tList);
                                    }
                                    else
                                    {
                                        // measure from the beginninng of the tube - length of the U-bend
                                        if (defStart - (defectLength / 2.0) > tubeLength + radius)
                                        {
                                            if (t.BendFromTube != null)
                                            {
                                                tList = surfaces.SimpleTube(t.OD / 1.5, defectLength, layerIndex, legend.BaseItems[d.LegendCategory].Item.Symbol.Color, legend.BaseItems[d.LegendCategory]);
                                                double tlength = (tubeLength * 2 + radius) - (defStart) - (defectLength / 2.0);
                                                tList.Translate(t.BendFromTube.X, tlength, -t.BendFromTube.Y);
                                                tList[0].EntityData = d;
                                                legend.BaseItems[d.LegendCategory].Entities.AddRange(tList); // for selection
                                                FullList.AddRange(tList);
                                            }
                                        }
                                        else
                                        {
                                            double StraightDef1Length = tubeLength - (defStart - (defectLength / 2.0));
                                            double StraightDef2Length = (defStart + (defectLength / 2.0)) - (tubeLength + radius);

                                            if (StraightDef1Length > 0)
                                            {
                                                tList = surfaces.SimpleTube(t.OD / 1.5, StraightDef1Length, layerIndex, legend.BaseItems[d.LegendCategory].Item.Symbol.Color, legend.BaseItems[d.LegendCategory]);
                                                tList.Translate(t.X, tubeLength - StraightDef1Length, -t.Y);
                                                tList[0].EntityData = d;
                                                legend.BaseItems[d.LegendCategory].Entities.AddRange(tList); // for selection
                                                FullList.AddRange(tList);
                                            }
                                            if (StraightDef2Length > 0 && t.BendFromTube != null)
                                            {
                                                tList = surfaces.SimpleTube(t.OD / 1.5, StraightDef2Length, layerIndex, legend.BaseItems[d.LegendCategory].Item.Symbol.Color, legend.BaseItems[d.LegendCategory]);
                                                tList.Translate(t.BendFromTube.X, tubeLength - StraightDef2Length, -t.BendFromTube.Y);
                                                tList[0].EntityData = d;
                                                legend.BaseItems[d.LegendCategory].Entities.AddRange(tList); // for selection
                                                FullList.AddRange(tList);
                                            }

                                            if (StraightDef1Length > 0 && StraightDef2Length > 0)
                                            {
                                                Mesh defMesh = surfaces.bendPipeMesh(t.OD / 1.5, t.BendFromTube.BendRadius, Math.PI);
                                                defMesh.ColorMethod = colorMethodType.byEntity;
                                                defMesh.Color = legend.BaseItems[d.LegendCategory].Item.Symbol.Color;
                                                defMesh.Translate(0, 0, t.BendFromTube.BendRadius);
                                                defMesh.Translate(0, tubeLength, 0);
                                                defMesh.Translate(t.X, 0, -(t.Y + t.BendFromTube.BendRadius));

                                                defMesh.EntityData = d;
                                                legend.BaseItems[d.LegendCategory].Entities.Add(defMesh); // for selection
                                                FullList.Add(defMesh);
                                            }
                                            else if (StraightDef1Length > 0)
                                            {
                                                radius = (defectLength - StraightDef1Length);
                                                double angle = radius / t.BendFromTube.BendRadius;

                                                Mesh defMesh = surfaces.bendPipeMesh(t.OD / 1.5, t.BendFromTube.BendRadius, angle);
                                                defMesh.ColorMethod = colorMethodType.byEntity;
                                                defMesh.Color = legend.BaseItems[d.LegendCategory].Item.Symbol.Color;
                                                defMesh.Translate(0, 0, -t.BendFromTube.BendRadius);
                                                defMesh.Rotate((Math.PI - angle), Vector3D.AxisX);
                                                defMesh.Rotate(Math.PI, Vector3D.AxisZ);
                                                defMesh.Rotate(Math.PI, Vector3D.AxisX);

                                                defMesh.Translate(0, tubeLength, 0);
                                                defMesh.Translate(t.X, 0, -(t.Y - t.BendFromTube.BendRadius));

                                                defMesh.EntityData = d;
                                                legend.BaseItems[d.LegendCategory].Entities.Add(defMesh); // for selection
                                                FullList.Add(defMesh);
                                            }
                                            else if (StraightDef2Length > 0)
                                            {
                                                radius = (defectLength - StraightDef2Length);
                                                double angle = radius / t.BendFromTube.BendRadius;

                                                Mesh defMesh = surfaces.bendPipeMesh(t.OD / 1.5, t.BendFromTube.BendRadius, angle);
                                                defMesh.ColorMethod = colorMethodType.byEntity;
                                                defMesh.Color = legend.BaseItems[d.LegendCategory].Item.Symbol.Color;
                                                defMesh.Translate(0, 0, -t.BendFromTube.BendRadius);
                                                defMesh.Rotate(Math.PI, Vector3D.AxisZ);
                                                defMesh.Rotate(Math.PI, Vector3D.AxisX);
                                                defMesh.Translate(0, tubeLength, 0);
                                                defMesh.Translate(t.X, 0, -(t.Y - t.BendFromTube.BendRadius));

                                                defMesh.EntityData = d;
                                                legend.BaseItems[d.LegendCategory].Entities.Add(defMesh); // for selection
                                                FullList.Add(defMesh);
                                            }
                                            else
                                            {
                                                // The remaining arc is measured back from the far
                                                // end of the bend.
                                                double StraightRemainingLength = radius - ((defStart) - tubeLength);
                                                double angle = defectLength / t.BendFromTube.BendRadius;

                                                Mesh defMesh = surfaces.bendPipeMesh(t.OD / 1.5, t.BendFromTube.BendRadius, angle);
                                                defMesh.ColorMethod = colorMethodType.byEntity;
                                                defMesh.Color = legend.BaseItems[d.LegendCategory].Item.Symbol.Color;

                                                double newAngle = (StraightRemainingLength - (defectLength / 2.0)) / t.BendFromTube.BendRadius;

                                                Transformation T = new Transformation();
                                                T.Identity();
                                                Rotation r = new Rotation(Math.PI, Vector3D.AxisY);
                                                T = T * r;
                                                Transformation t1 = new Transformation();
                                                t1.Identity();
                                                t1.Translation(0, tubeLength, 0);
                                                T = T * t1;
                                                Transformation t2 = getBendTranslation(t.BendFromTube.BendRadius, newAngle, unitFactor);
                                                T = T * t2;
                                                t1.Translation(-t.BendFromTube.X, 0, t.BendFromTube.Y);
                                                T = T * t1;
                                                r = new Rotation(newAngle, Vector3D.AxisX);
                                                T = T * r;

                                                // transform the mesh
                                                defMesh.TransformBy(T);

                                                defMesh.EntityData = d;
                                                legend.BaseItems[d.LegendCategory].Entities.Add(defMesh); // for selection
                                                FullList.Add(defMesh);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Units other than U-tube, and U-tubes with no partner, get
                                    // one straight marker. LegendCategory must be below the legend
                                    // Count here, or the catch returns null.
                                    EntityList tList;

                                    tList = surfaces.SimpleTube(t.OD / 1.5, defectLength, layerIndex, legend.BaseItems[d.LegendCategory].Item.Symbol.Color, legend.BaseItems[d.LegendCategory]);
                                    tList.Translate(t.X, (d.Location * unitFactor) - defectLength / 2.0, -t.Y);
                                    tList[0].EntityData = d;
                                    legend.BaseItems[d.LegendCategory].Entities.AddRange(tList); // for selection
                                    FullList.AddRange(tList);
                                }
                            }
                            else
                            {
                                // Low-detail U-tube path: one line on the tube itself and, when
                                // the tube has a partner, one folded line on the partner.
                                if (s.Layout.Component.UnitType == TubingComponent.UnitTypeEnum.SingleUBend)
                                {
                                    double defLength = d.Length;
                                    if (defLength == 0)
                                        defLength = 1 / unitFactor;

                                    Line l = new Line(new Point3D(t.X, (d.Location * unitFactor) - defLength / 2.0 * unitFactor, -t.Y), new Point3D(t.X, (d.Location * unitFactor) + defLength / 2.0 * unitFactor, -t.Y));
                                    l.ColorMethod = colorMethodType.byEntity;
                                    l.Color = legend.BaseItems[d.LegendCategory].Item.Symbol.Color;
                                    l.LineWeight = 4;
                                    l.LineWeightMethod = colorMethodType.byEntity;
                                    legend.BaseItems[d.LegendCategory].Entities.Add(l); // for selection
                                    l.EntityData = d;
                                    FullList.Add(l);

                                    // The folded line is drawn for every defect on a tube that has
                                    // a BendToTube, whatever the defect's position along the tube.
                                    if (t.BendToTube != null)
                                    {
                                        // measure from the other end
                                        double y = tubeLength * 2 + radius - (d.Location * unitFactor) - defLength / 2.0 * unitFactor;

                                        // y already subtracts half the length, so the line runs
                                        // from the folded centre minus one full length up to the
                                        // folded centre itself.
                                        l = new Line(new Point3D(t.BendToTube.X, y - defLength / 2.0 * unitFactor, -t.BendToTube.Y), new Point3D(t.BendToTube.X, y + defLength / 2.0 * unitFactor, -t.BendToTube.Y));
                                        l.ColorMethod = colorMethodType.byEntity;
                                        l.Color = legend.BaseItems[d.LegendCategory].Item.Symbol.Color;
                                        l.LineWeight = 4;
                                        l.LineWeightMethod = colorMethodType.byEntity;
                                        legend.BaseItems[d.LegendCategory].Entities.Add(l); // for selection
                                        l.EntityData = d;
                                        FullList.Add(l);
                                    }
                                }
                                else
                                {
                                    // Units other than U-tube draw each defect as one line on its
                                    // tube.
                                    double defLength = d.Length;
                                    if (defLength == 0)
                                        defLength = 1 / unitFactor;

                                    Line l = new Line(new Point3D(t.X, (d.Location * unitFactor) - defLength / 2.0 * unitFactor, -t.Y), new Point3D(t.X, (d.Location * unitFactor) + defLength / 2.0 * unitFactor, -t.Y));
                                    l.ColorMethod = colorMethodType.byEntity;
                                    l.Color = legend.BaseItems[d.LegendCategory].Item.Symbol.Color;
                                    l.LineWeight = 4;
                                    l.LineWeightMethod = colorMethodType.byEntity;
                                    legend.BaseItems[d.LegendCategory].Entities.Add(l); // for selection
                                    l.EntityData = d;
                                    FullList.Add(l);
                                }
                            }
                        }
                    }
                }

                // The section offset is applied once, with Y negated.
                if (FullList.Count > 0)
                    FullList.Translate(s.XOffset, 0, -s.YOffset);

                return FullList;
            }
            catch
            {
                // Null on any exception.
                return null;
            }
        }

        /// <summary>
        /// Builds the transform that carries a bend-defect mesh onto its arc position. y and z are
        /// the chord offsets for an arc of the given radius swept by angle (radians): with angle =
        /// 0, y = 0 and z = radius, so the translation in z is zero. The rotation step passes the
        /// same angle through DegToRad, so it treats the value as degrees. A negative angle adds an
        /// extra half turn about X. The parameter m is not read.
        /// </summary>
        private Transformation getBendTranslation(double radius, double angle, double m)
        {
            // y equals radius * sin(angle) and z equals radius * cos(angle). Example: radius 2 and
            // angle 1 give y 1.683 and z 1.081, so the translation is (0, 1.683, 0.919).
            double y = Math.Cos((Math.PI / 2) - angle) * radius;
            double z = Math.Sin((Math.PI / 2) - angle) * radius;

            Transformation t = new Transformation();
            t.Identity();

            Transformation tr = new Transformation();
            tr.Identity();
            tr.Identity();
            // Example: radius 2 and angle pi/2 give a translation of (0, 2, 2).
            tr.Translation(0, y, radius - z);

            t = t * tr;

            tr.Identity();
            // Example: an angle of 1 goes through DegToRad, so this step turns about X by about
            // 0.0175 radians.
            tr.Rotation(Utility.DegToRad(angle), Vector3D.AxisX);
            t = t * tr;

            if (angle < 0)
            {
                tr.Identity();
                tr.Rotation(Math.PI, Vector3D.AxisX);
                t = t * tr;
            }

            // The caller multiplies the result into its own transform chain.
            return t;
        }

        /// <summary>
        /// Variant that draws bend-crossing defects as quarter-inch straight pieces along the arc
        /// instead of bend meshes.
        /// </summary>
        public EntityList BuildDefects3DSegmented(Section s, GUI.Legend legend, int layerIndex)
        {
            // The try covers every defect, and any exception returns null.
            try
            {
                if (s.Layout.Component.UnitType == TubingComponent.UnitTypeEnum.Boiler)
                {
                    BoilerComponentModel bm = new BoilerComponentModel();
                    return bm.BuildDefects3D(s, legend, layerIndex);
                }

                EntityList FullList = new EntityList();

                // unit conversion
                double unitFactor = 1 / s.Layout.lengthMult;

                // The layout's total tube count, compared here with a cut-off of 2000.
                int referenceTubes = s.Layout.TubeCount;

                foreach (Tube t in s.GetAllTubes())
                {
                    // Half-circumference of this tube's bend, in the same units as its BendRadius.
                    double radius = (t.BendRadius * Math.PI);

                    foreach (Tube.Defect d in t.Defects)
                    {
                        if (d.Location > 0 && d.LegendCategory > -1)
                        {
                            // A zero length becomes lengthMult model units here.
                            double defectLength = d.Length * unitFactor;
                            if (defectLength == 0)
                                defectLength = 1 / unitFactor;

                            // Below the cut-off solid markers are built. At or above it, only
                            // lines are drawn.
                            if (referenceTubes < 2000)
                            {
                                // U-tube units take this branch whether or not the tube has a
                                // linked partner. Only the return-leg parts check BendToTube.
                                if (s.Layout.Component.UnitType == TubingComponent.UnitTypeEnum.SingleUBend)
                                {
                                    EntityList tList;

                                    // Here defStart is the lower end of the defect, not its
                                    // centre, unlike the other defect builders. The comparisons
                                    // below add and subtract half the length again from this
                                    // value.
                                    double defStart = (d.Location * unitFactor) - defectLength / 2.0;
                                    // The same value as tubeLength in the other defect builders.
                                    double TubeSheetDistance = s.TubeLength * unitFactor;

                                    // Because defStart is the lower end, this test compares the
                                    // defect centre with TubeSheetDistance.
                                    if (defStart + (defectLength / 2.0) < TubeSheetDistance)
                                    {
                                        tList = surfaces.SimpleTube(t.OD / 1.5, defectLength, layerIndex, legend.BaseItems[d.LegendCategory].Item.Symbol.Color, legend.BaseItems[d.LegendCategory]);
                                        // The marker starts at defStart directly, with no
                                        // half-length offset.
                                        tList.Translate(t.X, (defStart), -t.Y);
                                        tList[0].EntityData = d;
                                        legend.BaseItems[d.LegendCategory].Entities.AddRange(tList); // for selection
                                        FullList.AddRange(tList);
                                    }
                                    else
                                    {
                                        // measure from the beginninng of the tube - length of the U-bend
                                        if (defStart - (defectLength / 2.0) > TubeSheetDistance + radius)
                                        {
                                            if (t.BendToTube != null)
                                            {
                                                // In this branch the marker diameter is OD * 1.5,
                                                // while every other defect marker uses OD / 1.5.
                                                tList = surfaces.SimpleTube(t.OD * 1.5, defectLength, layerIndex, legend.BaseItems[d.LegendCategory].Item.Symbol.Color, legend.BaseItems[d.LegendCategory]);
                                                // Here tlength reduces to 2 * TubeSheetDistance +
                                                // radius - centre, because defStart already has half
                                                // the length taken off.
                                                double tlength = (TubeSheetDistance * 2 + radius) - (defStart) - (defectLength / 2.0);
                                                tList.Translate(t.BendToTube.X, tlength, -t.BendToTube.Y);
                                                tList[0].EntityData = d;
                                                legend.BaseItems[d.LegendCategory].Entities.AddRange(tList); // for selection
                                                FullList.AddRange(tList);
                                            }
                                        }
                                        else
                                        {
                                            // break it into quarter inch segments
                                            double segmentLength = 0.25;
                                            // The walk starts at the lower end and steps up
                                            // through the defect.
                                            double loc = defStart;

                                            // Upper end of the defect. The loop stops once loc
                                            // reaches it.
                                            double defTop = defStart + defectLength;

                                            // Each pass draws one segment, on the first leg, on
                                            // the return leg past the bend, or on the arc.
                                            while (loc < defTop)
                                            {
                                                if (loc < TubeSheetDistance)
                                                {
                                                    tList = surfaces.SimpleTube(t.OD / 1.5, segmentLength, layerIndex, legend.BaseItems[d.LegendCategory].Item.Symbol.Color, legend.BaseItems[d.LegendCategory]);
                                                    // The segment is moved back by half its length from
                                                    // loc.
                                                    tList.Translate(t.X, (loc) - (segmentLength / 2.0), -t.Y);
                                                    tList[0].EntityData = d;
                                                    legend.BaseItems[d.LegendCategory].Entities.AddRange(tList); // for selection
                                                    FullList.AddRange(tList);
                                                }
                                                else
                                                {
                                                    // measure from the beginninng of the tube - length of the U-bend
                                                    if (loc > TubeSheetDistance + radius)
                                                    {
                                                        // Past the bend the segment goes on the partner
                                                        // column. With no partner nothing is drawn for that
                                                        // step, but the walk continues.
                                                        if (t.BendToTube != null)
                                                        {
                                                            tList = surfaces.SimpleTube(t.OD / 1.5, segmentLength, layerIndex, legend.BaseItems[d.LegendCategory].Item.Symbol.Color, legend.BaseItems[d.LegendCategory]);
                                                            // Folded position of this segment, measured back
                                                            // from the partner's end.
                                                            double tlength = (TubeSheetDistance * 2 + radius) - (loc) - (segmentLength / 2.0);
                                                            tList.Translate(t.BendToTube.X, tlength, -t.BendToTube.Y);
                                                            tList[0].EntityData = d;
                                                            legend.BaseItems[d.LegendCategory].Entities.AddRange(tList); // for selection
                                                            FullList.AddRange(tList);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // The bend is walked as an arc starting at the
                                                        // tube-sheet plane. The angle is measured from the
                                                        // quarter-turn position, and each quarter-inch
                                                        // segment is placed by its arc length past the tube
                                                        // length divided by the bend radius. Example:
                                                        // BendRadius 2 and loc 1 past the sheet gives pi/2 -
                                                        // 0.5 rad.
                                                        double tubeSegmentAngle = (Math.PI / 2.0) - ((loc - TubeSheetDistance) / t.BendRadius);
                                                        // y and z are the arc point for this angle at
                                                        // BendRadius. Example: BendRadius 2 and an angle of
                                                        // pi/2 - 0.5 give y 0.959 and z 1.755.
                                                        double y = t.BendRadius * Math.Cos(tubeSegmentAngle);
                                                        double z = t.BendRadius * Math.Sin(tubeSegmentAngle);

                                                        tList = surfaces.SimpleTube(t.OD / 1.5, segmentLength, layerIndex, legend.BaseItems[d.LegendCategory].Item.Symbol.Color, legend.BaseItems[d.LegendCategory]);
                                                        // Centres the segment on the origin, so the rotation
                                                        // turns it about its middle.
                                                        tList.Translate(0, -segmentLength / 2.0, 0);
                                                        // Turns the segment to lie along the arc's tangent
                                                        // at this angle.
                                                        tList.Rotate(tubeSegmentAngle + Math.PI / 2.0, Vector3D.AxisX);
                                                        // Moves the segment to its arc point, then along Y
                                                        // by the tube-sheet distance, then to the tube
                                                        // column offset by BendRadius in Z.
                                                        tList.Translate(0, y, z);
                                                        tList.Translate(0, TubeSheetDistance, 0);
                                                        tList.Translate(t.X, 0, -(t.Y + t.BendRadius));
                                                        tList[0].EntityData = d;
                                                        legend.BaseItems[d.LegendCategory].Entities.AddRange(tList); // for selection
                                                        FullList.AddRange(tList);
                                                    }
                                                }
                                                // After each step the last segment is shortened so
                                                // the run ends exactly at defTop. Example: defStart
                                                // 0, defectLength 0.6 gives segments 0.25, 0.25 and
                                                // then 0.1 starting at loc 0.5. This also keeps the
                                                // while loop from running past the defect.
                                                loc += segmentLength;
                                                if (loc + segmentLength > defTop)
                                                {
                                                    segmentLength = defTop - loc;
                                                    loc = defTop;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    EntityList tList;

                                    // defectLength is already in model units, and it is used as
                                    // is for both the length and the offset on this path.
                                    tList = surfaces.SimpleTube(t.OD / 1.5, (defectLength), layerIndex, legend.BaseItems[d.LegendCategory].Item.Symbol.Color, legend.BaseItems[d.LegendCategory]);
                                    tList.Translate(t.X, (d.Location * unitFactor) - defectLength / 2.0, -t.Y);
                                    tList[0].EntityData = d;
                                    legend.BaseItems[d.LegendCategory].Entities.AddRange(tList); // for selection
                                    FullList.AddRange(tList);
                                }
                            }
                            else
                            {
                                // The low-detail U-tube path draws one line per defect on the tube
                                // itself only.
                                if (s.Layout.Component.UnitType == TubingComponent.UnitTypeEnum.SingleUBend)
                                {
                                    double defLength = d.Length;
                                    if (defLength == 0)
                                        defLength = 1 / unitFactor;

                                    // The line is centred on the scaled Location and spans the
                                    // scaled defLength.
                                    Line l = new Line(new Point3D(t.X, (d.Location * unitFactor) - defLength / 2.0 * unitFactor, -t.Y), new Point3D(t.X, (d.Location * unitFactor) + defLength / 2.0 * unitFactor, -t.Y));
                                    l.ColorMethod = colorMethodType.byEntity;
                                    l.Color = legend.BaseItems[d.LegendCategory].Item.Symbol.Color;
                                    l.LineWeight = 4;
                                    l.LineWeightMethod = colorMethodType.byEntity;
                                    legend.BaseItems[d.LegendCategory].Entities.Add(l); // for selection
                                    l.EntityData = d;
                                    FullList.Add(l);
                                }
                                else
                                {
                                    // Units other than U-tube also draw a single line.
                                    double defLength = d.Length;
                                    if (defLength == 0)
                                        defLength = 1 / unitFactor;

                                    Line l = new Line(new Point3D(t.X, (d.Location * unitFactor) - defLength / 2.0 * unitFactor, -t.Y), new Point3D(t.X, (d.Location * unitFactor) + defLength / 2.0 * unitFactor, -t.Y));
                                    l.ColorMethod = colorMethodType.byEntity;
                                    l.Color = legend.BaseItems[d.LegendCategory].Item.Symbol.Color;
                                    l.LineWeight = 4;
                                    l.LineWeightMethod = colorMethodType.byEntity;
                                    legend.BaseItems[d.LegendCategory].Entities.Add(l); // for selection
                                    l.EntityData = d;
                                    FullList.Add(l);
                                }
                            }
                        }
                    }
                }

                // The section offset is applied once, with Y negated.
                if (FullList.Count > 0)
                    FullList.Translate(s.XOffset, 0, -s.YOffset);

                return FullList;
            }
            catch
            {
                // Null on any exception.
                return null;
            }
        }

        /// <summary>
        /// Draws a classification marker at the end of each tube in the section. Returns null when
        /// legend is given but the section has no tubes, and an empty list when legend is null.
        /// </summary>
        public EntityList BuildDefectTubeEnds3D(Section s, GUI.Legend legend, int layerIndex)
        {
            // The try covers the block rebuild and every marker.
            try
            {
                if (s.Layout.Component.UnitType == TubingComponent.UnitTypeEnum.Boiler)
                {
                    BoilerComponentModel bm = new BoilerComponentModel();
                    return bm.BuildDefectTubeEnds3D(s, legend, layerIndex);
                }

                // The list stays empty when legend is null.
                EntityList FullList = new EntityList();

                // Everything below needs a legend. Without one, no blocks and no markers are made.
                if (legend != null)
                {
                    // The first test indexes CustomProperties directly with the upper-cased name.
                    // Elsewhere the property is read through CustomProperty.
                    bool matchUTubes = (s.BaseProperties.CustomProperties["Match U-Tube Defects".ToUpper()].Value == "Yes" &&
                        s.BaseProperties.CustomProperty("U-Bend Inspection Type", true).Value == "Flexible Probe" && s.BendToSelf);

                    // unit conversion
                    double unitFactor = 1 / s.Layout.lengthMult;

                    // Plugging follows the partner tube only when matching is on and the section
                    // bends to itself.
                    bool pluggingMatchesDefectWhenMatchingRequired = (s.BaseProperties.CustomProperty("Match U-Tube Defects", false).Value == "Yes"
                        && s.BendToSelf);

                    // -1 when the legend has no item with code PLG.
                    int pluggingLegendSymbolIndex = -1;
                    GUI.Legend.BaseItem b = legend.GetBaseItemByCode("PLG");
                    if (b != null)
                        pluggingLegendSymbolIndex = b.Index;

                    // Fetched once and used both for sizing the symbols and for the marker loop.
                    List<Tube> tubes = s.GetAllTubes();

                    if (tubes.Count == 0)
                        return null;

                    // rebuild block references
                    foreach (GUI.Legend.BaseItem i in legend.BaseItems)
                    {
                        // The marker symbols are sized from the first tube. A zero OD falls back
                        // to the section's TubeOD. Blocks are appended on every call, so repeated
                        // calls add more entities to the same Block3D and Block3DR.
                        double tubeRadius = tubes[0].OD / 2.0;
                        if (tubeRadius == 0)
                            tubeRadius = s.TubeOD / 2.0;
                        // A fresh symbol entity list for each legend item and each end.
                        List<Entity> l = surfaces.GetSymbol(i.Item.Symbol, tubeRadius);
                        int counter = 0;
                        foreach (Entity e in l)
                        {
                            e.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
                            // The two symbol copies face opposite ways (+90 and 270 degrees about
                            // X), for the front ("3d") and rear ("3dr") ends.
                            e.Rotate(Math.PI / 2, Vector3D.AxisX);
                            counter++;
                        }

                        // Each block is created once per legend item and kept after that.
                        if (i.Block3D == null)
                            i.Block3D = new Block();

                        i.Block3D.Entities.AddRange(l);

                        l = surfaces.GetSymbol(i.Item.Symbol, tubeRadius);
                        counter = 0;
                        foreach (Entity ent in l)
                        {
                            ent.ColorMethod = colorMethodType.byEntity;
                            ent.Rotate(Math.PI * 1.5, Vector3D.AxisX);
                            counter++;
                        }

                        if (i.Block3DR == null)
                            i.Block3DR = new Block();

                        i.Block3DR.Entities.AddRange(l);
                    }

                    // Each tube gets at most one front marker and, for units other than U-tube,
                    // one rear marker.
                    foreach (Tube t in tubes)
                    {
                        // get the defect index of the lowest order defect
                        int classification = t.Classification;
                        // With matching on, a U-bend pair shows the higher Classification of the
                        // two tubes, so both ends show the same marker.
                        if (matchUTubes && t.BendFromTube != null)
                        {
                            // Example: a classification of 2 and a partner with 4 show 4 at both
                            // tubes.
                            if (t.BendFromTube.Classification > t.Classification)
                                classification = t.BendFromTube.Classification;
                            else
                                classification = t.Classification;
                        }
                        else if (matchUTubes && t.BendToTube != null)
                        {
                            if (t.BendToTube.Classification > t.Classification)
                                classification = t.BendToTube.Classification;
                            else
                                classification = t.Classification;
                        }
                        else if (pluggingMatchesDefectWhenMatchingRequired)
                        {
                            // A plugged tube keeps its own classification. Otherwise it takes the
                            // partner's only when the partner is plugged. Example: own 2 and a
                            // partner at the PLG index 5 show 5.
                            if (t.Classification == pluggingLegendSymbolIndex)
                            {
                                classification = t.Classification;
                            }
                            else if (t.BendFromTube != null)
                            {
                                if (t.BendFromTube.Classification == pluggingLegendSymbolIndex)
                                    classification = t.BendFromTube.Classification;
                                else
                                    classification = t.Classification;
                            }
                            else if (t.BendToTube != null)
                            {
                                if (t.BendToTube.Classification == pluggingLegendSymbolIndex)
                                    classification = t.BendToTube.Classification;
                                else
                                    classification = t.Classification;
                            }
                            else
                                classification = t.Classification;
                        }
                        else
                            classification = t.Classification;

                        // Only valid legend indices pass. The first path also rechecks the upper
                        // bound below.
                        if (classification > -1 && classification < legend.BaseItems.Count)
                        {
                            // The circle and point branches are only reached at 10000 or more
                            // tubes. At that size tubes.Count < 5000 is false, so only points are
                            // drawn.
                            if (tubes.Count < 10000)
                            {
                                if (classification < legend.BaseItems.Count)
                                {
                                    // The name references a block registered elsewhere under
                                    // LegalPdfName!index!3d. The small -0.05 / +0.05 offsets keep
                                    // the marker just outside the tube ends.
                                    BlockReference br = new BlockReference(t.X, -.05, -t.Y, legend.LegalPdfName + "!" + legend.BaseItems[classification].Index + "!3d", 0);
                                    // Block references are not added to the legend item's
                                    // Entities, unlike the circles and points below. Selection
                                    // finds the tube through EntityData.
                                    FullList.Add(br);
                                    br.EntityData = t; // for selection
                                    // U-tubes have no rear tube sheet in the tube model, so only
                                    // straight units get the rear marker.
                                    if (s.Layout.Component.UnitType != TubingComponent.UnitTypeEnum.SingleUBend)
                                    {
                                        // Rear markers use the section's own tube length, scaled
                                        // by unitFactor.
                                        br = new BlockReference(t.X, s.TubeLength * unitFactor + .05, -t.Y, legend.LegalPdfName + "!" + legend.BaseItems[classification].Index + "!3dr", 0);
                                        br.EntityData = t; // for selection
                                        FullList.Add(br);
                                    }
                                }
                            }
                            else if (tubes.Count < 5000)
                            {
                                devDept.Eyeshot.Entities.Circle c = new Entities.Circle(Plane.ZX, t.OD / 2.0 - .2);
                                c.ColorMethod = colorMethodType.byEntity;
                                c.LineWeight = 5;
                                c.LineWeightMethod = colorMethodType.byEntity;
                                c.Color = legend.BaseItems[classification].Item.Symbol.Color;
                                // Circles and points get no EntityData and are found through the
                                // legend item's Entities.
                                c.Translate(t.X, 0, -t.Y);
                                legend.BaseItems[classification].Entities.Add(c); // for selection
                                FullList.Add(c);
                            }
                            else
                            {
                                Point p = new Point(t.X, 0, -t.Y);
                                p.ColorMethod = colorMethodType.byEntity;
                                p.Color = legend.BaseItems[classification].Item.Symbol.Color;
                                legend.BaseItems[classification].Entities.Add(p); // for selection
                                FullList.Add(p);
                            }
                        }
                    }

                    // The section offset is applied once, with Y negated.
                    if (FullList.Count > 0)
                        FullList.Translate(s.XOffset, 0, -s.YOffset);
                }

                // Empty when no tube had a valid classification.
                return FullList;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Places tube block references per section, then adds the U-bends. The bends are skipped
        /// when excludeTubes is set. Boilers are handed to BoilerComponentModel, and any exception
        /// returns null.
        /// </summary>
        public EntityList BuildTubes(TubingComponent b, bool excludeTubes = false)
        {
            // The try covers every section and the bends.
            try
            {
                if (b.UnitType == TubingComponent.UnitTypeEnum.Boiler)
                {
                    BoilerComponentModel bm = new BoilerComponentModel();
                    return bm.BuildTubes(b);
                }

                // Block references for every section, followed by the U-bend meshes.
                EntityList FullList = new EntityList();

                // unit conversion
                double unitFactor = 1 / b.TubeLayout.lengthMult;

                // The layout's total count decides the 4000-tube cut-off for every section.
                int referenceTubes = b.TubeLayout.TubeCount;

                // build sections to support layouts with matching sizes that are not uniform across layout (i.e. sections)
                foreach (Section s in b.TubeLayout.Sections)
                {
                    // A per-section list, so the section offset can be applied to it alone.
                    EntityList SectionList = new EntityList();

                    // Sentinels for the bounding-box scan. A section with no tubes keeps them, and
                    // its NormalX and NormalY become non-finite.
                    double minX = Double.MaxValue;
                    double maxX = Double.MinValue;
                    double minY = Double.MaxValue;
                    double maxY = Double.MinValue;

                    // Runs before the row loop, which reads IsPerimeterTube.
                    s.CalculatePerimeterTubes();

                    // build tubes
                    foreach (Row r in s.Rows)
                    {
                        foreach (Tube t in r.Tubes)
                        {
                            minX = Math.Min(t.X, minX);
                            maxX = Math.Max(t.X, maxX);
                            minY = Math.Min(t.Y, minY);
                            maxY = Math.Max(t.Y, maxY);

                            // OD and thickness are rounded so that near-equal sizes share one
                            // block name.
                            double OD = t.OD;
                            double TH = t.Thickness;

                            // round to 3 decimal places
                            OD = Convert.ToDouble(OD.ToString("0.000"));
                            TH = Convert.ToDouble(TH.ToString("0.000"));

                            BlockReference bF;

                            // At 4000 tubes or more only perimeter tubes get full bodies. Inner
                            // tubes keep only their end caps ("!c" blocks), to keep the scene
                            // light.
                            bool computeFullTubes = (referenceTubes < 4000 || (referenceTubes >= 4000 && t.IsPerimeterTube));

                            // Example: OD 0.75 formats as "0.750" and becomes "0750". In a culture
                            // with a comma decimal separator, "0,750" also becomes "0750".
                            string ODName = OD.ToString("0.000").Replace(",", "").Replace(".", "");
                            string THName = TH.ToString("0.000").Replace(",", "").Replace(".", "");

                            if (!excludeTubes && computeFullTubes)
                            {
                                // Block names follow section!OD!TH!suffix. Suffixes t, c and d
                                // must match the blocks built elsewhere for the same section and
                                // sizes.
                                bF = new BlockReference(t.X, t.Z, -t.Y, s.Name + "!" + ODName + "!" + THName + "!t", 0);
                                // Only full tubes get BlockReference and Entity set here. Other
                                // tubes keep their previous values.
                                t.BlockReference = bF;
                                t.Entity = bF;
                                SectionList.Add(bF);
                            }

                            // "c" blocks go at both ends of every tube, even when excludeTubes is
                            // set.
                            BlockReference bF2 = new BlockReference(t.X, 0, -t.Y, s.Name + "!" + ODName + "!" + THName + "!c", 0);
                            SectionList.Add(bF2);

                            BlockReference bCap = new BlockReference(t.X, s.TubeLength * unitFactor, -t.Y, s.Name + "!" + ODName + "!" + THName + "!c", 0);
                            SectionList.Add(bCap);

                            if (computeFullTubes)
                            {
                                // "d" blocks go at both ends of full tubes only.
                                BlockReference bF3 = new BlockReference(t.X, 0, -t.Y, s.Name + "!" + ODName + "!" + THName + "!d", 0);
                                SectionList.Add(bF3);

                                BlockReference bCap2 = new BlockReference(t.X, s.TubeLength * unitFactor, -t.Y, s.Name + "!" + ODName + "!" + THName + "!d", 0);
                                SectionList.Add(bCap2);
                            }
                        }
                    }

                    // NormalX and NormalY are the centre of the tube bounding box in layout units.
                    // BuildUBends and BuildParts read them later, so they must be set before bends
                    // are built.
                    double normalX = minX + (maxX - minX) / 2.0;
                    double normalY = minY + (maxY - minY) / 2.0;

                    // Stored on the section, where BuildUBends and BuildParts read them.
                    s.NormalX = normalX;
                    s.NormalY = normalY;

                    // The section offset is applied once, with Y negated.
                    SectionList.Translate(s.XOffset, 0, -s.YOffset);

                    FullList.AddRange(SectionList);
                }

                if (!excludeTubes)
                {
                    // Bends use layer 0 and link the tube pairs. A null result, which means
                    // BuildUBends hit an error, is skipped.
                    EntityList Bends = BuildUBends(b, 0);
                    if (Bends != null)
                        FullList.AddRange(Bends);
                }

                // Sections in layout order, followed by the bends.
                return FullList;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Same layout as BuildTubes but with real entities. Detail drops as the tube count grows:
        /// 8-sided meshes up to 600 tubes, meshes only for perimeter tubes below 2000 (8 sides
        /// below 900, else 4), lines below 15000, and nothing above. End circles give way to points
        /// at 16000 tubes in the section.
        /// </summary>
        public EntityList BuildTubesNoBlockRefs(TubingComponent b, bool excludeTubes = false)
        {
            // The try covers every section and the bends.
            try
            {
                if (b.UnitType == TubingComponent.UnitTypeEnum.Boiler)
                {
                    BoilerComponentModel bm = new BoilerComponentModel();
                    return bm.BuildTubes(b);
                }

                EntityList FullList = new EntityList();

                // unit conversion
                double unitFactor = 1 / b.TubeLayout.lengthMult;

                int referenceTubes = b.TubeLayout.TubeCount;

                // build sections to support layouts with matching sizes that are not uniform across layout (i.e. sections)
                foreach (Section s in b.TubeLayout.Sections)
                {
                    // Perimeter flags are set before the loop reads them.
                    s.CalculatePerimeterTubes();

                    EntityList SectionList = new EntityList();

                    double minX = Double.MaxValue;
                    double maxX = Double.MinValue;
                    double minY = Double.MaxValue;
                    double maxY = Double.MinValue;

                    // The end-marker choice uses the section's own count, while body detail uses
                    // the layout count.
                    int sectionReferenceTubes = s.TubeCount;

                    // build tubes
                    foreach (Row r in s.Rows)
                    {
                        foreach (Tube t in r.Tubes)
                        {
                            minX = Math.Min(t.X, minX);
                            maxX = Math.Max(t.X, maxX);
                            minY = Math.Min(t.Y, minY);
                            maxY = Math.Max(t.Y, maxY);

                            // excludeTubes skips the bodies, but end circles or front points are
                            // still drawn.
                            if (!excludeTubes)
                            {
                                if (referenceTubes <= 600)
                                {
                                    // Example: 500 tubes in the layout give an 8-sided mesh for
                                    // every tube.
                                    Mesh m = surfaces.cylinderMesh(t.OD / 2, (s.TubeLength * unitFactor), 8);
                                    m.Translate(t.X, t.Z, -t.Y);
                                    m.ColorMethod = colorMethodType.byEntity;
                                    m.Color = Color.LightGray;
                                    t.Entity = m;
                                    SectionList.Add(m);
                                }
                                else
                                {
                                    // The default detail for perimeter meshes from 900 up to 1999
                                    // tubes.
                                    int detail = 4;

                                    // Example: 1500 tubes give 4-sided meshes for perimeter tubes
                                    // and lines for all the others.
                                    if (t.IsPerimeterTube && referenceTubes < 2000)
                                    {
                                        // optimization for low tube count
                                        if (referenceTubes < 900) detail = 8;

                                        Mesh m = surfaces.cylinderMesh(t.OD / 2, (s.TubeLength * unitFactor), detail);
                                        m.Translate(t.X, t.Z, -t.Y);
                                        m.ColorMethod = colorMethodType.byEntity;
                                        m.Color = Color.LightGray;
                                        t.Entity = m;
                                        SectionList.Add(m);
                                    }
                                    else if (referenceTubes < 15000)
                                    {
                                        // Lines run from t.Z to the section tube length along Y.
                                        Line l = new Line(new Point3D(t.X, t.Z, -t.Y), new Point3D(t.X, (s.TubeLength * unitFactor), -t.Y));
                                        l.ColorMethod = colorMethodType.byEntity;
                                        if (t.IsPerimeterTube)
                                            l.Color = Color.LightGray;
                                        else
                                            l.Color = Color.DarkGray;

                                        l.LineWeightMethod = colorMethodType.byEntity;
                                        // Weight 3, set per entity.
                                        l.LineWeight = 3;

                                        // At 15000 tubes or more no body is built, and t.Entity
                                        // keeps its previous value.
                                        t.Entity = l;
                                        SectionList.Add(l);
                                    }
                                }
                            }

                            // Black circles of radius OD / 2 are drawn at Y 0 and at the section
                            // tube length.
                            if (sectionReferenceTubes < 16000)
                            {
                                devDept.Eyeshot.Entities.Circle c = new Entities.Circle(Plane.ZX, t.OD / 2.0);
                                c.Color = Color.Black;
                                c.ColorMethod = colorMethodType.byEntity;
                                c.Translate(t.X, 0, -t.Y);
                                SectionList.Add(c);

                                c = new Entities.Circle(Plane.ZX, t.OD / 2.0);
                                c.Color = Color.Black;
                                c.ColorMethod = colorMethodType.byEntity;
                                c.Translate(t.X, (s.TubeLength * unitFactor), -t.Y);
                                SectionList.Add(c);
                            }
                            else
                            {
                                // A black point of weight 5 at the front, plus a dark gray point
                                // at the rear when bodies are included.
                                Point p = new Point(t.X, 0, -t.Y);
                                p.Color = Color.Black;
                                p.LineWeight = 5;
                                p.LineWeightMethod = colorMethodType.byEntity;
                                p.ColorMethod = colorMethodType.byEntity;
                                SectionList.Add(p);

                                if (!excludeTubes)
                                {
                                    p = new Point(t.X, s.TubeLength * unitFactor, -t.Y);
                                    p.Color = Color.DarkGray;
                                    p.ColorMethod = colorMethodType.byEntity;
                                    SectionList.Add(p);
                                }
                            }
                        }
                    }

                    // The same bounding-box centre as BuildTubes.
                    double normalX = minX + (maxX - minX) / 2.0;
                    double normalY = minY + (maxY - minY) / 2.0;

                    s.NormalX = normalX;
                    s.NormalY = normalY;

                    // The section offset is applied once, with Y negated.
                    SectionList.Translate(s.XOffset, 0, -s.YOffset);

                    FullList.AddRange(SectionList);
                }

                if (!excludeTubes)
                {
                    // Bends are added after all sections.
                    EntityList Bends = BuildUBends(b, 0);
                    if (Bends != null)
                        FullList.AddRange(Bends);
                }

                return FullList;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Fills BendToRowIndex and BendToTubeIndex for each tube by finding the tube in the target
        /// section whose row and tube indices are swapped. Assigned and Grid layouts use the
        /// assigned indices. When no match is found the result stays 0,0, pointing at the first
        /// tube.
        /// </summary>
        public void CalculateBendTable(Section s)
        {
            // The target section is named by the BEND TO property.
            string bendSectionName = s.BaseProperties.CustomProperties["BEND TO"].Value;
            // Null when no section has that name, and the table is then left unchanged.
            Section bendToSection = s.Layout.Section(bendSectionName);

            if (bendToSection != null)
            {
                // For each tube in this section, its table entry is found by scanning every tube
                // in the target section.
                for (int r = 0; r < s.Rows.Count; r++)
                    for (int t = 0; t < s.Rows[r].Tubes.Count; t++)
                    {
                        int tn;
                        int rn;
                        // Assigned and Grid use assigned indices on both sides. The choice is made
                        // from this section's RowDirection, for the target's tubes too.
                        if (s.RowDirection == Section.DirectionEnum.Assigned || s.RowDirection == Section.DirectionEnum.Grid)
                        {
                            tn = s.Rows[r].Tubes[t].AssignedTubeIndex;
                            rn = s.Rows[r].Tubes[t].AssignedRowIndex;
                        }
                        else
                        {
                            tn = s.Rows[r].Tubes[t].TubeIndex;
                            rn = s.Rows[r].Tubes[t].RowIndex;
                        }

                        // Defaults to 0,0 when nothing matches.
                        int foundTube = 0;
                        int foundRow = 0;

                        // go through the bendToSection to match up tubes
                        for (int i = 0; i < bendToSection.Rows.Count; i++)
                            for (int j = 0; j < bendToSection.Rows[i].Tubes.Count; j++)
                            {
                                // Example: a tube with row index 3 and tube index 7 matches the
                                // target tube whose row index is 3 and tube index 7.
                                Tube tt = bendToSection.Rows[i].Tubes[j];

                                int ttn = 0;
                                int rrn = 0;

                                if (s.RowDirection == Section.DirectionEnum.Assigned || s.RowDirection == Section.DirectionEnum.Grid)
                                {
                                    ttn = tt.AssignedRowIndex;
                                    rrn = tt.AssignedTubeIndex;
                                }
                                else
                                {
                                    ttn = tt.RowIndex;
                                    rrn = tt.TubeIndex;
                                }

                                // The match compares the partner's row index with this tube's row
                                // index, and the partner's tube index with this tube's tube index,
                                // after the ttn and rrn swap above.
                                if (ttn == rn && rrn == tn)
                                {
                                    foundRow = i;
                                    foundTube = j;
                                    // break leaves only the inner loop. Later rows are still
                                    // scanned, so a match in a later row replaces an earlier one.
                                    break;
                                }
                            }

                        // These are positions in bendToSection.Rows and its Tubes, which
                        // BuildUBends and SetupMatchingUTubes use to fetch the partner.
                        s.Rows[r].Tubes[t].BendToRowIndex = foundRow;
                        s.Rows[r].Tubes[t].BendToTubeIndex = foundTube;
                    }
            }
        }

        /// <summary>
        /// Pairs tubes for single U-bend units and adds a half-circle bend mesh on each pair at the
        /// far tube-sheet end. It links BendToTube and BendFromTube, which the defect builders rely
        /// on. Other unit types give an empty list, and an exception gives null.
        /// </summary>
        public EntityList BuildUBends(TubingComponent b, int layerIndex)
        {
            // The try covers every section.
            try
            {
                // unit conversion
                double unitFactor = 1 / b.TubeLayout.lengthMult;

                // Stays empty for unit types other than SingleUBend.
                EntityList FullList = new EntityList();

                if (b.UnitType == TubingComponent.UnitTypeEnum.SingleUBend)
                {
                    // build sections to support layouts with matching sizes that are not uniform across layout (i.e. sections)
                    foreach (Section s in b.TubeLayout.Sections)
                    {
                        // A BEND TO equal to the section's own name means the section bends to
                        // itself.
                        string bendSectionName = s.BaseProperties.CustomProperties["BEND TO"].Value;
                        if (bendSectionName == s.Name)
                        {
                            if (s.BaseProperties.CustomProperties["BEND DIRECTION"].Value == "Vertical")
                            {
                                // Vertical self-bends pair row r with row (count-1-r). Example:
                                // with 5 rows, 0 pairs with 4, 1 with 3, and the middle row 2
                                // pairs with itself, radius 0. Bend radius is half the Y gap.
                                int rows = s.Rows.Count - 1;
                                // Example: 4 rows give rows 3 and r 0 and 1, pairing row 0 with 3
                                // and row 1 with 2. With no rows, rows is -1, -1 / 2 is 0 in
                                // integer division, Rows[0] throws, and the method returns null.
                                for (int r = 0; r < (rows / 2) + 1; r++)
                                {
                                    for (int t = 0; t < s.Rows[r].Tubes.Count; t++)
                                    {
                                        Tube t1 = s.Rows[r].Tubes[t];
                                        // Row rows - r must have at least as many tubes as row r.
                                        // A shorter row throws.
                                        Tube t2 = s.Rows[rows - r].Tubes[t];
                                        t1.BendFromTube = null;
                                        t1.BendToTube = t2;
                                        // For a middle row paired with itself, t1 and t2 are the
                                        // same tube, so these steps leave BendToTube null and
                                        // BendFromTube pointing to the tube itself.
                                        t2.BendToTube = null;
                                        t2.BendFromTube = t1;

                                        // Example: Y 10 and Y 2 give a bend radius of 4. Only t1
                                        // stores the radius.
                                        double bendRadius = Math.Abs(t2.Y - t1.Y) / 2.0;
                                        t1.BendRadius = bendRadius;

                                        // A half-turn bend mesh whose size argument is the partner
                                        // tube's OD / 2.
                                        Mesh m = surfaces.bendPipeMesh(t2.OD / 2.0, bendRadius, Math.PI);
                                        // FlipOutward makes the bend's normals face outward after
                                        // it is built, so it shades right.
                                        m.FlipOutward();
                                        // A half turn about Y, then a move to t1's column at the
                                        // component's TubeLength rather than the section's.
                                        m.Rotate(Math.PI, Vector3D.AxisY);
                                        m.Translate(t1.X, (b.TubeLength) * unitFactor, -t1.Y);
                                        m.ColorMethod = colorMethodType.byEntity;
                                        // Each bend takes t1's colour.
                                        m.Color = Color.FromArgb(t1.ColorARGB);
                                        FullList.Add(m);
                                        // The bend joins t1's Entities, so it is selected with
                                        // that tube.
                                        t1.Entities.Add(m);
                                    }
                                }
                            }
                            else
                            {
                                int rows = s.Rows.Count;
                                for (int r = 0; r < rows; r++)
                                {
                                    // Example: a row of 6 tubes pairs 0 with 5, 1 with 4 and 2
                                    // with 3.
                                    int tc = s.Rows[r].Tubes.Count;

                                    // Horizontal self-bends pair the outer tubes of each row
                                    // inward. An odd middle tube gets no partner.
                                    for (int t = 0; t < s.Rows[r].Tubes.Count / 2; t++)
                                    {
                                        Tube t1 = s.Rows[r].Tubes[t];
                                        Tube t2 = s.Rows[r].Tubes[tc - (t + 1)];
                                        t1.BendFromTube = null;
                                        t1.BendToTube = t2;
                                        t2.BendToTube = null;
                                        t2.BendFromTube = t1;

                                        // Half the X gap, because horizontal pairs share a row.
                                        double bendRadius = Math.Abs(t2.X - t1.X) / 2.0;
                                        t1.BendRadius = bendRadius;

                                        Mesh m = surfaces.bendPipeMesh(t2.OD / 2.0, bendRadius, Math.PI);
                                        // A quarter turn about Y, where vertical bends get a half
                                        // turn.
                                        m.Rotate(Math.PI / 2, Vector3D.AxisY);
                                        m.Translate(t1.X, (b.TubeLength) * unitFactor, -t1.Y);
                                        m.ColorMethod = colorMethodType.byEntity;
                                        m.Color = Color.FromArgb(t1.ColorARGB);
                                        m.FlipOutward();
                                        FullList.Add(m);
                                        t1.Entities.Add(m);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // bend to a certain local index
                            Section bendToSection = b.TubeLayout.Section(bendSectionName);
                            if (bendToSection != null)
                            {
                                // Fills BendToRowIndex and BendToTubeIndex, which the loops below
                                // use to index the target section.
                                CalculateBendTable(s);

                                // build bend
                                if (s.BaseProperties.CustomProperties["BEND DIRECTION"].Value == "Vertical")
                                {
                                    for (int r = 0; r < s.Rows.Count; r++)
                                    {
                                        for (int t = 0; t < s.Rows[r].Tubes.Count; t++)
                                        {
                                            Tube t1 = s.Rows[r].Tubes[t];

                                            // The indices stay 0,0 when unmatched, so such tubes
                                            // pair with the target's first tube.
                                            Tube t2 = bendToSection.Rows[t1.BendToRowIndex].Tubes[t1.BendToTubeIndex];

                                            t1.BendToTube = t2;
                                            t1.BendFromTube = null;
                                            t2.BendToTube = null;
                                            t2.BendFromTube = t1;

                                            // The same radius as SetupMatchingUTubes gets for the
                                            // same pair.
                                            t1.BendRadius = Math.Sqrt(Math.Pow((t2.X - bendToSection.XOffset) - (t1.X - s.XOffset), 2.0) + Math.Pow((t2.Y + bendToSection.YOffset) - (t1.Y + s.YOffset), 2)) / 2.0;

                                            // Example: t1 at (0, 0) with zero offsets and t2 at
                                            // (0, -6) in a target with YOffset 2 give a Y gap of
                                            // -4 and a radius of 2. A radius of 0 leaves BendAngle
                                            // unchanged.
                                            if (t1.BendRadius != 0)
                                                t1.BendAngle = 90.0;

                                            // The partner stores the negated radius, so code
                                            // reading it can tell the return end of the bend.
                                            t2.BendRadius = -t1.BendRadius;
                                            // The partner gets the same angle.
                                            t2.BendAngle = t1.BendAngle;

                                            // The bend mesh uses t1's radius and the partner's OD.
                                            Mesh m = surfaces.bendPipeMesh(t2.OD / 2.0, t1.BendRadius, Math.PI);
                                            // Vertical cross-section bends get a half turn about
                                            // Y, like vertical self-bends.
                                            m.Rotate(Math.PI, Vector3D.AxisY);
                                            m.Translate(t1.X, (b.TubeLength) * unitFactor, -t1.Y);
                                            m.ColorMethod = colorMethodType.byEntity;
                                            m.FlipOutward();
                                            m.Color = Color.FromArgb(t1.ColorARGB);
                                            FullList.Add(m);
                                            t1.Entities.Add(m);
                                        }
                                    }
                                }
                                else
                                {
                                    for (int r = 0; r < s.Rows.Count; r++)
                                    {
                                        for (int t = 0; t < s.Rows[r].Tubes.Count; t++)
                                        {
                                            Tube t1 = s.Rows[r].Tubes[t];
                                            Tube t2 = bendToSection.Rows[t1.BendToRowIndex].Tubes[t1.BendToTubeIndex];

                                            t1.BendToTube = t2;
                                            t1.BendFromTube = null;
                                            t2.BendToTube = null;
                                            t2.BendFromTube = t1;

                                            // The same radius as SetupMatchingUTubes gets for the
                                            // same pair.
                                            t1.BendRadius = Math.Sqrt(Math.Pow((t2.X + bendToSection.NormalX) - (t1.X + bendToSection.NormalX), 2.0) + Math.Pow((t2.Y - bendToSection.NormalY) - (t1.Y - s.NormalY), 2)) / 2.0;
                                            // Always 180 for horizontal cross-section bends.
                                            t1.BendAngle = 180.0;

                                            t2.BendRadius = -t1.BendRadius;
                                            t2.BendAngle = t1.BendAngle;

                                            Mesh m = surfaces.bendPipeMesh(t2.OD / 2.0, t1.BendRadius, Math.PI);
                                            // A quarter turn about Y, like horizontal self-bends.
                                            m.Rotate(Math.PI / 2, Vector3D.AxisY);
                                            m.Translate(t1.X, (b.TubeLength) * unitFactor, -t1.Y);
                                            m.ColorMethod = colorMethodType.byEntity;
                                            m.FlipOutward();
                                            m.Color = Color.FromArgb(t1.ColorARGB);
                                            FullList.Add(m);
                                            t1.Entities.Add(m);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // All bends of all sections, in section order.
                return FullList;
            }
            catch
            {
                // Null on any exception. Links set before the throw remain.
                return null;
            }
        }

        /// <summary>
        /// Rebuilds the U-bend pairing and radii without building meshes. Receiving tubes get
        /// BendFromTube only when "Match U-Tube Defects" is Yes and the section bends to itself.
        /// Errors are swallowed.
        /// </summary>
        public void SetupMatchingUTubes(TubingComponent b, int layerIndex)
        {
            // Errors are swallowed, and links set before a throw remain.
            try
            {
                // Other unit types are left unchanged.
                if (b.UnitType == TubingComponent.UnitTypeEnum.SingleUBend)
                {
                    // build sections to support layouts with matching sizes that are not uniform across layout (i.e. sections)
                    foreach (Section s in b.TubeLayout.Sections)
                    {
                        // Read for each section, so matching can differ between sections.
                        bool matchUTubes = (s.BaseProperties.CustomProperty("Match U-Tube Defects", false).Value == "Yes" && s.BendToSelf);

                        // The same target choice as BuildUBends.
                        string bendSectionName = s.BaseProperties.CustomProperties["BEND TO"].Value;
                        if (bendSectionName == s.Name)
                        {
                            if (s.BaseProperties.CustomProperties["BEND DIRECTION"].Value == "Vertical")
                            {
                                // The same row pairing as BuildUBends, including a middle row
                                // paired with itself.
                                int rows = s.Rows.Count - 1;
                                for (int r = 0; r < (rows / 2) + 1; r++)
                                {
                                    for (int t = 0; t < s.Rows[r].Tubes.Count; t++)
                                    {
                                        Tube t1 = s.Rows[r].Tubes[t];
                                        Tube t2 = s.Rows[rows - r].Tubes[t];
                                        // t1.BendFromTube is not reset here, unlike in
                                        // BuildUBends.
                                        t1.BendToTube = t2;
                                        t2.BendToTube = null;

                                        // Without matching, the receiving tube gets no
                                        // BendFromTube, so the defect builders draw its markers as
                                        // straight ones.
                                        if (matchUTubes)
                                            t2.BendFromTube = t1;
                                        else
                                            t2.BendFromTube = null;

                                        // Half the Y gap, stored on t1 only.
                                        double bendRadius = Math.Abs(t2.Y - t1.Y) / 2.0;
                                        t1.BendRadius = bendRadius;
                                    }
                                }
                            }
                            else
                            {
                                int rows = s.Rows.Count;
                                for (int r = 0; r < rows; r++)
                                {
                                    int tc = s.Rows[r].Tubes.Count;

                                    // Outer tubes pair inward, and an odd middle tube is skipped.
                                    for (int t = 0; t < s.Rows[r].Tubes.Count / 2; t++)
                                    {
                                        Tube t1 = s.Rows[r].Tubes[t];
                                        Tube t2 = s.Rows[r].Tubes[tc - (t + 1)];
                                        t1.BendToTube = t2;
                                        t2.BendToTube = null;

                                        if (matchUTubes)
                                            t2.BendFromTube = t1;
                                        else
                                            t2.BendFromTube = null;

                                        // Half the X gap, stored on t1 only.
                                        double bendRadius = Math.Abs(t2.X - t1.X) / 2.0;
                                        t1.BendRadius = bendRadius;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // bend to a certain local index
                            Section bendToSection = b.TubeLayout.Section(bendSectionName);
                            // A missing target leaves this section's tubes as they were.
                            if (bendToSection != null)
                            {
                                // The table is filled first, because the loops below index the
                                // target through it.
                                CalculateBendTable(s);

                                // build bend
                                if (s.BaseProperties.CustomProperties["BEND DIRECTION"].Value == "Vertical")
                                {
                                    for (int r = 0; r < s.Rows.Count; r++)
                                    {
                                        for (int t = 0; t < s.Rows[r].Tubes.Count; t++)
                                        {
                                            Tube t1 = s.Rows[r].Tubes[t];

                                            Tube t2 = bendToSection.Rows[t1.BendToRowIndex].Tubes[t1.BendToTubeIndex];

                                            t1.BendToTube = t2;
                                            t2.BendToTube = null;
                                            if (matchUTubes)
                                                t2.BendFromTube = t1;
                                            else
                                                t2.BendFromTube = null;

                                            // The same radius as BuildUBends gives vertical
                                            // cross-section pairs. The partner stores the negated
                                            // value below.
                                            t1.BendRadius = Math.Sqrt(Math.Pow((t2.X - bendToSection.XOffset) - (t1.X - s.XOffset), 2.0) + Math.Pow((t2.Y + bendToSection.YOffset) - (t1.Y + s.YOffset), 2)) / 2.0;

                                            if (t1.BendRadius != 0)
                                                t1.BendAngle = 90.0;

                                            t2.BendRadius = -t1.BendRadius;
                                            t2.BendAngle = t1.BendAngle;
                                        }
                                    }
                                }
                                else
                                {
                                    for (int r = 0; r < s.Rows.Count; r++)
                                    {
                                        for (int t = 0; t < s.Rows[r].Tubes.Count; t++)
                                        {
                                            Tube t1 = s.Rows[r].Tubes[t];
                                            Tube t2 = bendToSection.Rows[t1.BendToRowIndex].Tubes[t1.BendToTubeIndex];

                                            t1.BendToTube = t2;
                                            t2.BendToTube = null;
                                            if (matchUTubes)
                                                t2.BendFromTube = t1;
                                            else
                                                t2.BendFromTube = null;

                                            // The same radius as BuildUBends gives horizontal
                                            // pairs. It reads the NormalX and NormalY stored by
                                            // the last tube build.
                                            t1.BendRadius = Math.Sqrt(Math.Pow((t2.X + bendToSection.NormalX) - (t1.X + bendToSection.NormalX), 2.0) + Math.Pow((t2.Y - bendToSection.NormalY) - (t1.Y - s.NormalY), 2)) / 2.0;
                                            t1.BendAngle = 180.0;

                                            // The partner gets the negated radius and the same
                                            // angle.
                                            t2.BendRadius = -t1.BendRadius;
                                            t2.BendAngle = t1.BendAngle;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }

        #endregion Tubing Component solid model
    }
}
