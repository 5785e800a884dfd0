/*
 * Builds Eyeshot 3D entities for a two-drum boiler: the drum shells, every tube with its bent or
 * swaged ends and straight run, and coloured markers for defects and tube-end classifications.
 * BuildTubes walks the rows of the first section, and drawTube calls createTubeEnd once for the
 * steam end and once for the mud end. Each tube end is made by chaining transformations, and the
 * frames reached along the way are stored on the Tube as matrices. Those stored matrices are the
 * state shared by the whole class: drawTube reads them to size the straight run, and the defect
 * and symbol builders read them to place markers. The tubes must therefore be built before any
 * defects are. Every length is divided by the layout's lengthMult to turn layout units into model
 * units.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using RENREDOR.TubePro.Classes;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace RENREDOR.Plugins.TubePro.Classes.Geometry3D
{
    using TubingComponent = RENREDOR.TubePro.Classes.TubingComponent;

    /// <summary>
    /// Apart from the Surfaces helper, the class keeps no fields of its own. All results pass
    /// between its methods through the TubingComponent, Row and Tube objects given to it.
    /// </summary>
    public class BoilerComponentModel
    {
        /// <summary>
        /// The steam and mud drums are built as hollow pipes with inner radius ID/2 and outer
        /// radius ID/2 + Thickness. The steam drum stays at the origin and the mud drum sits
        /// MudSteamDrumDistance lower in Z. Each call replaces the drums' Entities lists with new
        /// ones.
        /// </summary>
        public devDept.Eyeshot.EntityList BuildParts(TubingComponent b, int layerIndex, GUI.Legend legend = null)
        {
            devDept.Eyeshot.EntityList ret = new devDept.Eyeshot.EntityList();
            // The inverse of the layout multiplier turns layout lengths into model units. For
            // example, with lengthMult 25.4, a drum ID of 50.8 becomes 2 model units.
            double lengthMult = 1 / b.TubeLayout.lengthMult;

            b.SteamDrum.Entities = new devDept.Eyeshot.EntityList();
            b.SteamDrum.Entities.AddRange(surfaces.pipe(b.SteamDrum.DrumShell.ID / 2 * lengthMult, (b.SteamDrum.DrumShell.ID / 2 + b.SteamDrum.DrumShell.Thickness) * lengthMult, b.SteamDrum.DrumShell.Length * lengthMult, layerIndex, false));
            b.MudDrum.Entities = new devDept.Eyeshot.EntityList();
            b.MudDrum.Entities.AddRange(surfaces.pipe(b.MudDrum.DrumShell.ID / 2 * lengthMult, (b.MudDrum.DrumShell.ID / 2 + b.MudDrum.DrumShell.Thickness) * lengthMult, b.MudDrum.DrumShell.Length * lengthMult, layerIndex, false));
            // The mud drum moves down the Z axis. The mud cases in createTubeEnd apply the same
            // -MudSteamDrumDistance shift, so the tube ends land on this drum.
            b.MudDrum.Entities.Translate(0, 0, -b.MudSteamDrumDistance * lengthMult);

            ret.AddRange(b.MudDrum.Entities);
            ret.AddRange(b.SteamDrum.Entities);
            // ret holds the same entity objects as the drums' lists, so recolouring them here also
            // recolours what SteamDrum.Entities and MudDrum.Entities hold.
            foreach (devDept.Eyeshot.Entities.Entity e in ret)
            {
                e.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
                e.Color = Color.DarkGray;
            }
            return ret;
        }
        /// <summary>
        /// Only Sections[0] is drawn, one row at a time. Besides the returned list, drawing also
        /// fills each Tube's matrices and Entities, and each Row's BoilerStraightTubeLength.
        /// </summary>
        public devDept.Eyeshot.EntityList BuildTubes(TubingComponent b)
        {
            devDept.Eyeshot.EntityList ret = new devDept.Eyeshot.EntityList();
            // ret fills up row by row, so if any row throws, the catch returns the tubes drawn
            // before the failure instead of nothing.
            try
            {
                double lengthMult = 1 / b.TubeLayout.lengthMult;
                foreach (Row r in b.TubeLayout.Sections[0].Rows)
                {
                    ret.AddRange(drawRow(b, r, lengthMult));
                }
                return ret;
            }
            catch { return ret; }
        }
        /// <summary>
        /// x is the tube's position along the model Y axis. createTubeEnd uses it as the first
        /// translation, (0, x, 0). The tube's own X is used as it is, while the row offset is
        /// scaled by m.
        /// </summary>
        private devDept.Eyeshot.EntityList drawRow(TubingComponent b, Row r, double m)
        {
            devDept.Eyeshot.EntityList ret = new devDept.Eyeshot.EntityList();
            foreach (Tube t in r.Tubes)
            {
                double x = (t.X + b.MudSteamTubeRowOffset * m);
                devDept.Eyeshot.EntityList list = drawTube(b, r, t, m, x);
                ret.AddRange(list);
            }
            return ret;
        }
        /// <summary>
        /// Works in a 2D cross-section of the steam drum, and fills points only for
        /// StraightOneBend_Steam; every other end type returns all zeros. Example: rad 10, Offset 6
        /// gives y1 = 8 and an angle of atan2(6, 8) ≈ 0.6435 rad. With LengthBeforeBendA 5, len is
        /// 15, so x2 = 9 and y2 = 12.
        /// </summary>
        public TubeEndPoints GetTubeEndPoints(TubingComponent b, Row r, Tube t, Row.BoilerTubeEnd te)
        {
            TubeEndPoints ret = new TubeEndPoints();
            if (te.TubeEndType == Row.BoilerTubeEndType.StraightOneBend_Steam)
            {
                ret.x1 = te.Offset;
                double rad = (b.SteamDrum.DrumShell.ID + b.SteamDrum.DrumShell.Thickness * 2) / 2.0;
                // If |Offset| is larger than rad, the square root is NaN, and every value worked
                // out from it is NaN as well.
                ret.y1 = Math.Sqrt(Math.Pow(rad, 2) - Math.Pow(ret.x1, 2));
                double intersectAngle = Math.Atan2(ret.x1, ret.y1);
                ret.IntersectionAngle = intersectAngle;
                double len = rad + r.SteamSide_TubeEnd.LengthBeforeBendA;
                ret.x2 = Math.Sin(intersectAngle) * len;
                ret.y2 = Math.Cos(intersectAngle) * len;
                // Subtracting π/2 turns the direction a quarter turn, so (x3, y3) lies one bend
                // radius to the side of the leg's end point, at right angles to the leg.
                double intersectAngle2 = intersectAngle - Math.PI / 2.0;
                ret.x3 = ret.x2 + Math.Sin(intersectAngle2) * r.SteamSide_TubeEnd.BendRadius;
                ret.y3 = ret.y2 + Math.Cos(intersectAngle2) * r.SteamSide_TubeEnd.BendRadius;
            }
            return ret;
        }
        /// <summary>
        /// Both ends are built first, because the straight run is measured between the frames they
        /// leave behind: MudStraightTubeMatrix and SteamStraightTubeMatrix.
        /// Row.BoilerStraightTubeLength is written for every tube, so the row keeps the value from
        /// the last tube drawn.
        /// </summary>
        private devDept.Eyeshot.EntityList drawTube(TubingComponent b, Row r, Tube t, double m, double x)
        {
            devDept.Eyeshot.EntityList ret = new devDept.Eyeshot.EntityList();
            devDept.Eyeshot.EntityList steamList = new devDept.Eyeshot.EntityList();
            devDept.Eyeshot.EntityList mudList = new devDept.Eyeshot.EntityList();
            Transformation t1 = new Transformation();
            t1.Identity();

           // x2 is the distance from the drum centre, measured along the drum's vertical, to where
           // a tube at this horizontal offset meets the outer circle. Example: OD/2·m = 10 and
           // offset 6 give x2 = 8 and an angle of about 0.6435 rad. The angle is stored on the
           // row's tube end, which every tube in the row shares, and createTubeEnd reads it.
           double offset = r.SteamSide_TubeEnd.Offset * m;
            double x2 = Math.Sqrt(Math.Pow(b.SteamDrum.DrumShell.OD / 2.0 * m, 2) - Math.Pow(offset, 2));
            double intersectAngle = Math.Atan2(offset, x2);
            r.SteamSide_TubeEnd.IntersectionAngle = intersectAngle;
            devDept.Eyeshot.EntityList tubeEnd = createTubeEnd(b, r, r.SteamSide_TubeEnd, t, m, x);

            ret.AddRange(tubeEnd);
            // The mud drum gets the same calculation. The local variables are reused, and the
            // result is stored on MudSide_TubeEnd.
            offset = r.MudSide_TubeEnd.Offset * m;
            x2 = Math.Sqrt(Math.Pow(b.MudDrum.DrumShell.OD / 2.0 * m, 2) - Math.Pow(offset, 2));
             intersectAngle = Math.Atan2(offset, x2);
            r.MudSide_TubeEnd.IntersectionAngle = intersectAngle;
            devDept.Eyeshot.EntityList mudEnd = createTubeEnd(b, r, r.MudSide_TubeEnd, t, m, x);

           mudList.AddRange(mudEnd);
            // Multiplying the origin by each stored matrix gives that frame's translation, which
            // is the point where the straight run starts at each end. The distance between the two
            // points is the straight length.
            Transformation T1 = new Transformation(t.MudStraightTubeMatrix);
            Transformation T2 = new Transformation(t.SteamStraightTubeMatrix);
            Point3D p1 = new Point3D(0, 0, 0);
            Point3D p2 = new Point3D(0, 0, 0);
            p1 = T1 * p1;
            p2 = T2 * p2;
            r.BoilerStraightTubeLength = p2.DistanceTo(p1);
            // The straight cylinder is placed in the steam end's straight-run frame. The defect
            // code measures positions along the straight run from this same frame.
            Mesh m1 = surfaces.cylinderMesh(t.OD / 2, r.BoilerStraightTubeLength, 8);
            m1.TransformBy(new Transformation(t.SteamStraightTubeMatrix));
            ret.Add(m1);

            ret.AddRange(steamList);
            ret.AddRange(mudList);
            foreach (devDept.Eyeshot.Entities.Entity e in ret)
            {
                e.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
                e.Color = Color.LightGray;

            }
            // AddRange appends, and nothing here clears t.Entities first, so drawing the same tube
            // again adds a second set of entities.
            t.Entities.AddRange(ret);
            return ret;
        }
        /// <summary>
        /// Each case group starts at the tube's Y position and turns about the drum axis by the
        /// intersection angle. It then pushes out to the drum wall, less TubeInsertFromId and a 0.2
        /// overlap, and rotates so local +Y runs along the tube. From there it draws the straight
        /// or swaged leg, bend A, and for two-bend ends the middle leg and bend B. Each piece
        /// advances T1 by post-multiplying, and the frames reached are stored on the Tube for
        /// drawTube and the defect code. Any end type matched by no case returns an empty list and
        /// leaves the matrices as they were.
        /// </summary>
        private devDept.Eyeshot.EntityList createTubeEnd(TubingComponent b, Row r, Row.BoilerTubeEnd tubeEnd, Tube t, double m, double x)
        {
            devDept.Eyeshot.EntityList ret = new devDept.Eyeshot.EntityList();
            switch (tubeEnd.TubeEndType)
            {
                case Row.BoilerTubeEndType.StraightOneBend_Steam:
                case Row.BoilerTubeEndType.SwageOneBend_Steam:
                    {
                        Transformation T1 = new Transformation();
                        T1.Identity();
                        // Tubes are spaced along the model Y axis. The rotation below is about Y,
                        // so Y acts as the drum axis.
                        T1 *= new Translation(0, x, 0);

                        Transformation rotY = new Transformation();
                        rotY.Identity();
                        rotY = new Transformation();
                        rotY.Identity();
                        // Adding π to the intersection angle points local +Z away from the steam
                        // drum's top, toward negative Z where the mud drum lies. The sign of the
                        // angle then sets which side of the vertical centre line the tube leaves
                        // from.
                        rotY.Rotation(Math.PI + tubeEnd.IntersectionAngle, Vector3D.AxisY);
                        T1 *= rotY;
                        // The push along +Z reaches the inner wall less the insertion depth, and a
                        // further 0.2 model units back. That lets the leg overlap the wall instead
                        // of stopping exactly on its surface.
                        T1 *= new Translation(0, 0, b.SteamDrum.DrumShell.ID / 2 * m - tubeEnd.TubeInsertFromId * m - .2);

                        // The two quarter turns that follow, about X and then about Y, bring local
                        // +Y in line with the outward leg. Every later Translation(0, L, 0)
                        // therefore moves the frame along the tube.
                        rotY = new Transformation();
                        rotY.Identity();
                        rotY.Rotation(Math.PI / 2, Vector3D.AxisX);
                        T1 *= rotY;

                        rotY = new Transformation();
                        rotY.Identity();
                        rotY.Rotation(-Math.PI / 2, Vector3D.AxisY);
                        T1 *= rotY;
                        
                        if (tubeEnd.TubeEndType == Row.BoilerTubeEndType.StraightOneBend_Steam)
                        {

                            // The leg spans the wall thickness plus LengthBeforeBendA. The extra
                            // 0.2 covers the distance the frame was pulled back inside the wall.
                            Mesh m1 = surfaces.cylinderMesh(t.OD / 2, (b.SteamDrum.DrumShell.Thickness + tubeEnd.LengthBeforeBendA) * m + .2, 8);

                            m1.TransformBy(T1);
                            ret.Add(m1);
                            // This frame sits at the drum wall where the tube starts.
                            // BuildDefectTubeEnds3D draws end symbols here, and defect placement
                            // uses it for the first straight stretch.
                            t.SteamIntersectionMatrix = T1.Matrix;
                            // A negative angle means the tube leaves on the other side of the
                            // drum's vertical centre line. Turning π about the tube's own axis
                            // mirrors the bend that follows so it curves the matching way.
                            if (tubeEnd.IntersectionAngle < 0)
                            {
                                rotY = new Transformation();
                                rotY.Identity();
                                rotY.Rotation(Math.PI, Vector3D.AxisY);
                                T1 *= rotY;
                            }
                            // The flip turns about local Y, so this advance along +Y ends at the
                            // same point with or without it. That point is the start of bend A.
                            T1 *= new Translation(0, (tubeEnd.LengthBeforeBendA + b.SteamDrum.DrumShell.Thickness) * m, 0);
                        }
                        else
                        {
                            // The swage frame starts SwageConicalLength along the leg. drawSwage
                            // builds along local +Y from its origin. Example with m = 1, conical 2
                            // and straight 3: total 5 and cone length 2.2 give a small cylinder
                            // 2.8 long, then a cone from 2.8 to 5.0.
                            T1 *= new Translation(0, tubeEnd.SwageConicalLength * m, 0);
                            devDept.Eyeshot.EntityList swage = drawSwage(
                                (tubeEnd.SwageConicalLength + tubeEnd.SwageStraightLength) * m,
                                tubeEnd.SwageConicalLength * m+.2,
                                tubeEnd.SwageTubeOd / 2 * m,
                                t.OD / 2);
                            translateList(swage, T1);
                            ret.AddRange(swage);

                            // The full-size tube before bend A is LengthBeforeBendA minus both
                            // swage lengths, plus the 0.2 overlap. For example, 10 − (2 + 3) = 5,
                            // so the cylinder is 5.2 long.
                            Mesh cyl = surfaces.cylinderMesh(t.OD / 2, (tubeEnd.LengthBeforeBendA - (tubeEnd.SwageConicalLength + tubeEnd.SwageStraightLength)) * m+.2, 8);
                            T1 *= new Translation(0, (tubeEnd.SwageConicalLength + tubeEnd.SwageStraightLength) * m, 0);
                            cyl.TransformBy(T1);

                            ret.Add(cyl);
                            // For swaged ends, the intersection frame is recorded at the start of
                            // the full-size cylinder, after the swage, not at the drum wall.
                            t.SteamIntersectionMatrix = T1.Matrix;
                            if (tubeEnd.IntersectionAngle < 0)
                            {
                                rotY = new Transformation();
                                rotY.Identity();
                                rotY.Rotation(Math.PI, Vector3D.AxisY);
                                T1 *= rotY;
                            }
                            T1 *= new Translation(0, (tubeEnd.LengthBeforeBendA - (tubeEnd.SwageConicalLength + tubeEnd.SwageStraightLength)) * m, 0);
                            
                        }
                        // This is the frame at the start of bend A, stored before any AngleA flip.
                        // getDefectTransformation applies bend offsets to it to place markers on
                        // the bend.
                        t.SteamBeforeBendAMatrix = T1.Matrix;
                        // The bend sweeps 180 − AngleA degrees. For example, AngleA 120 gives a
                        // 60° bend, and AngleA 90 gives a quarter turn.
                        Mesh bend = surfaces.bendPipeMesh(t.OD / 2, tubeEnd.BendRadius * m, Utility.DegToRad(180 - tubeEnd.AngleA));
                        // With a negative AngleA the sweep is more than 180°, for example 210° for
                        // −30. Turning π about X first mirrors the direction in which the bend
                        // curls.
                        if (tubeEnd.AngleA<0)
                        {
                            rotY = new Transformation();
                            rotY.Identity();
                            rotY.Rotation(Math.PI, Vector3D.AxisX);
                            T1 *= rotY;
                        }
                        bend.TransformBy(T1);
                        ret.Add(bend);
                        // getBendTranslation moves the frame from the start of the bend to its end
                        // and turns it to face along the next leg. The result is the frame
                        // drawTube uses to start the straight run.
                        Transformation T2 = getBendTranslation(T1, tubeEnd.BendRadius * m, 180 - tubeEnd.AngleA, m);
                        T1 *= T2;
                        t.SteamStraightTubeMatrix = T1.Matrix;
                        break;
                    }
                // The mud end mirrors the steam end. It starts at the same Y, moves down to the
                // mud drum, and reaches the wall going up, toward the steam drum.
                case Row.BoilerTubeEndType.StraightOneBend_Mud:
                case Row.BoilerTubeEndType.SwageOneBend_Mud:
                    {
                        Transformation T1 = new Transformation();
                        T1.Identity();
                        T1 *= new Translation(0, x, 0);
                        
                        T1 *= new Translation(0, 0, -b.MudSteamDrumDistance * m);

                        Transformation rotY = new Transformation();
                        rotY.Identity();
                        rotY = new Transformation();
                        rotY.Identity();
                        // Turning π about Z keeps +Z unchanged and reverses X and Y. No π is added
                        // to the Y rotation below, so the outward push along +Z heads up toward
                        // the steam drum at Z = 0.
                        rotY.Rotation(Math.PI, Vector3D.AxisZ);
                        T1 *= rotY;

                        rotY = new Transformation();
                        rotY.Identity();
                        rotY.Rotation(tubeEnd.IntersectionAngle, Vector3D.AxisY);
                        T1 *= rotY;

                        T1 *= new Translation(0, 0, b.MudDrum.DrumShell.ID / 2 * m - tubeEnd.TubeInsertFromId * m - .2);

                        rotY = new Transformation();
                        rotY.Identity();
                        rotY.Rotation(Math.PI / 2, Vector3D.AxisX);
                        T1 *= rotY;

                        rotY = new Transformation();
                        rotY.Identity();
                        rotY.Rotation(-Math.PI / 2, Vector3D.AxisY);
                        T1 *= rotY;

                        if (tubeEnd.TubeEndType == Row.BoilerTubeEndType.StraightOneBend_Mud)
                        {
                            // As on the steam side, the leg covers wall thickness plus
                            // LengthBeforeBendA, plus the 0.2 overlap.
                            Mesh m1 = surfaces.cylinderMesh(t.OD / 2, (tubeEnd.LengthBeforeBendA + b.MudDrum.DrumShell.Thickness) * m+.2, 8);
                            m1.TransformBy(T1);
                            ret.Add(m1);
                            t.MudIntersectionMatrix = T1.Matrix;
                            if (tubeEnd.IntersectionAngle < 0)
                            {
                                rotY = new Transformation();
                                rotY.Identity();
                                rotY.Rotation(Math.PI, Vector3D.AxisY);
                                T1 *= rotY;
                            }
                            T1 *= new Translation(0, (tubeEnd.LengthBeforeBendA + b.MudDrum.DrumShell.Thickness) * m, 0);
                        }
                        else
                        {
                            // Unlike the steam one-bend swage, the frame is not advanced by the
                            // conical length before the swage is placed. The swage therefore
                            // starts at the wall frame.
                            devDept.Eyeshot.EntityList swage = drawSwage(
                                (tubeEnd.SwageStraightLength + tubeEnd.SwageConicalLength) * m,
                                tubeEnd.SwageConicalLength * m+.2,
                                tubeEnd.SwageTubeOd / 2 * m,
                                t.OD / 2);
                            translateList(swage, T1);


                            Mesh cyl = surfaces.cylinderMesh(t.OD / 2, (tubeEnd.LengthBeforeBendA - (tubeEnd.SwageConicalLength + tubeEnd.SwageStraightLength)) * m+.2, 8);
                            T1 *= new Translation(0, (tubeEnd.SwageConicalLength + tubeEnd.SwageStraightLength) * m, 0);
                            cyl.TransformBy(T1);
                            ret.Add(cyl);
                            ret.AddRange(swage);
                            t.MudIntersectionMatrix = T1.Matrix;
                            if (tubeEnd.IntersectionAngle < 0)
                            {
                                rotY = new Transformation();
                                rotY.Identity();
                                rotY.Rotation(Math.PI, Vector3D.AxisY);
                                T1 *= rotY;
                            }
                            T1 *= new Translation(0, (tubeEnd.LengthBeforeBendA - (tubeEnd.SwageConicalLength + tubeEnd.SwageStraightLength)) * m, 0);
                        }
                        // Defect placement reads this stored frame as the start of bend A on the
                        // mud side.
                        t.MudBeforeBendAMatrix = T1.Matrix;
                        Mesh bend = surfaces.bendPipeMesh(t.OD / 2, tubeEnd.BendRadius * m, Utility.DegToRad(180 - tubeEnd.AngleA));
                        if (tubeEnd.AngleA < 0)
                        {
                            rotY = new Transformation();
                            rotY.Identity();
                            rotY.Rotation(Math.PI, Vector3D.AxisX);
                            T1 *= rotY;
                        }
                        bend.TransformBy(T1);
                        ret.Add(bend);
                        Transformation T2 = getBendTranslation(T1, tubeEnd.BendRadius * m, 180 - tubeEnd.AngleA, m);
                        T1 *= T2;
                        // drawTube reads this matrix's origin as the mud end of the straight run.
                        t.MudStraightTubeMatrix = T1.Matrix;
                        break;
                    }
                // The two-bend steam end reaches the wall at OD/2 − Thickness, less the insertion
                // and the 0.2 overlap. The leg drawn is only LengthBeforeBendA long, without the
                // wall thickness.
                case Row.BoilerTubeEndType.StraightTwoBend_Steam:
                case Row.BoilerTubeEndType.SwageTwoBend_Steam:
                    {
                        Transformation T1 = new Transformation();
                        T1.Identity();
                        T1 *= new Translation(0, x, 0);
                        Transformation rotY = new Transformation();
                        rotY.Identity();
                        rotY = new Transformation();
                        rotY.Identity();
                        rotY.Rotation(Math.PI + tubeEnd.IntersectionAngle, Vector3D.AxisY);
                        T1 *= rotY;
                        T1 *= new Translation(0, 0, b.SteamDrum.DrumShell.OD / 2 * m - b.SteamDrum.DrumShell.Thickness * m - tubeEnd.TubeInsertFromId * m-.2);

                        rotY = new Transformation();
                        rotY.Identity();
                        rotY.Rotation(Math.PI / 2, Vector3D.AxisX);
                        T1 *= rotY;

                        rotY = new Transformation();
                        rotY.Identity();
                        rotY.Rotation(-Math.PI / 2, Vector3D.AxisY);
                        T1 *= rotY;

                        if(tubeEnd.TubeEndType== Row.BoilerTubeEndType.StraightTwoBend_Steam)
                        {
                            Mesh cyl = surfaces.cylinderMesh(t.OD / 2, tubeEnd.LengthBeforeBendA * m+.2, 8);
                            cyl.TransformBy(T1);
                            ret.Add(cyl);
                        }
                        else
                        {
                            // In the swage variant, the swage is the whole first leg. The total is
                            // the cone plus LengthBeforeBendA, so the small-diameter cylinder is
                            // LengthBeforeBendA·m − 0.2 long.
                            devDept.Eyeshot.EntityList swage = drawSwage(
                                (tubeEnd.SwageConicalLength+tubeEnd.LengthBeforeBendA) * m,
                                tubeEnd.SwageConicalLength * m+.2,
                                tubeEnd.SwageTubeOd / 2 * m,
                                t.OD / 2);
                            translateList(swage, T1);
                            ret.AddRange(swage);
                        }
                        t.SteamIntersectionMatrix = T1.Matrix;
                        // Here a positive intersection angle triggers the mirror flip, which is
                        // the reverse of the one-bend cases.
                        if (tubeEnd.IntersectionAngle > 0)
                        {
                            rotY = new Transformation();
                            rotY.Identity();
                            rotY.Rotation(Math.PI, Vector3D.AxisY);
                            T1 *= rotY;
                        }
                       

                        // The frame advances LengthBeforeBendA in both the straight and swaged
                        // variants, then is stored as the start of bend A.
                        T1 *= new Translation(0, tubeEnd.LengthBeforeBendA * m, 0);
                        t.SteamBeforeBendAMatrix = T1.Matrix;
                        Mesh bend1 = surfaces.bendPipeMesh(t.OD / 2, tubeEnd.BendRadius * m, Utility.DegToRad(180 - tubeEnd.AngleA));
                        if (tubeEnd.AngleA < 0)
                        {

                            rotY = new Transformation();
                            rotY = new Transformation();
                            rotY.Identity();
                            rotY.Rotation(Math.PI, Vector3D.AxisX);
                            T1 *= rotY;
                        }
                        bend1.TransformBy(T1);
                        ret.Add(bend1);
                        Transformation T2 = getBendTranslation(T1, tubeEnd.BendRadius * m, 180 - tubeEnd.AngleA, m);
                        T1 *= T2;
                        // This frame, after bend A, starts the middle leg, which is
                        // LengthBeforeBendB long. Defect placement on the mud side uses the
                        // mud-side matching frame for that leg.
                        t.SteamAfterBendAMatrix = T1.Matrix;
                        Mesh cyl2 = surfaces.cylinderMesh(t.OD / 2, tubeEnd.LengthBeforeBendB * m, 8);
                        cyl2.TransformBy(T1);
                        ret.Add(cyl2);
                        T1 *= new Translation(0, tubeEnd.LengthBeforeBendB * m, 0);
                        // When AngleA is positive, the frame turns π about the tube axis before
                        // bend B, so bend B curves the other way from bend A.
                        if (tubeEnd.AngleA > 0)
                        {
                            rotY = new Transformation();
                            rotY = new Transformation();
                            rotY.Identity();
                            rotY.Rotation(Math.PI, Vector3D.AxisY);
                            T1 *= rotY;
                        }
                        Mesh bend2 = surfaces.bendPipeMesh(t.OD / 2, tubeEnd.BendRadius * m, Utility.DegToRad(180 - tubeEnd.AngleB));
                        bend2.TransformBy(T1);
                        ret.Add(bend2);
                        // This is the start of bend B. It is stored after bend B's mesh has been
                        // placed but before the frame advances past the bend.
                        t.SteamBeforeBendBMatrix = T1.Matrix;
                        T2 = getBendTranslation(T1, tubeEnd.BendRadius * m, 180 - tubeEnd.AngleB, m);
                        T1 *= T2;
                        // After bend B, the frame faces along the straight run. drawTube takes
                        // this matrix's origin as the steam end of that run.
                        t.SteamStraightTubeMatrix = T1.Matrix;
                        break;
                    }
                // The two-bend mud end follows the one-bend mud start and then the two-bend leg
                // sequence. Its straight variant includes the wall thickness, as the one-bend ends
                // do.
                case Row.BoilerTubeEndType.StraightTwoBend_Mud:
                case Row.BoilerTubeEndType.SwageTwoBend_Mud:
                    {
                        Transformation T1 = new Transformation();
                        T1.Identity();
                        T1 *= new Translation(0, x, 0);
                        
                        T1 *= new Translation(0, 0, -b.MudSteamDrumDistance * m);


                        Transformation rotY = new Transformation();
                        rotY.Identity();
                        rotY = new Transformation();
                        rotY.Identity();
                        rotY.Rotation(Math.PI, Vector3D.AxisZ);
                        T1 *= rotY;
                        rotY = new Transformation();
                        rotY.Identity();
                        rotY.Rotation(tubeEnd.IntersectionAngle, Vector3D.AxisY);
                        T1 *= rotY;
                        T1 *= new Translation(0, 0, b.MudDrum.DrumShell.ID / 2 * m - tubeEnd.TubeInsertFromId * m - .2);

                        rotY = new Transformation();
                        rotY.Identity();
                        rotY.Rotation(Math.PI / 2, Vector3D.AxisX);
                        T1 *= rotY;

                        rotY = new Transformation();
                        rotY.Identity();
                        rotY.Rotation(-Math.PI / 2, Vector3D.AxisY);
                        T1 *= rotY;

                        if (tubeEnd.TubeEndType == Row.BoilerTubeEndType.StraightTwoBend_Mud)
                        {
                            Mesh cyl = surfaces.cylinderMesh(t.OD / 2, (tubeEnd.LengthBeforeBendA + b.MudDrum.DrumShell.Thickness) * m+.2,8);
                            cyl.TransformBy(T1);
                            ret.Add(cyl);
                            t.MudIntersectionMatrix = T1.Matrix;
                            if (tubeEnd.IntersectionAngle > 0)
                            {
                                rotY = new Transformation();
                                rotY.Identity();
                                rotY.Rotation(Math.PI, Vector3D.AxisY);
                                T1 *= rotY;}
                            T1 *= new Translation(0, (tubeEnd.LengthBeforeBendA + b.MudDrum.DrumShell.Thickness) * m, 0);
                        }
                        else
                        {
                            // Here the 0.2 overlap is added to the total instead of to the cone.
                            // That leaves a small cylinder LengthBeforeBendA·m + 0.2 long, with
                            // the cone after it.
                            devDept.Eyeshot.EntityList swage = drawSwage(
                                (tubeEnd.SwageConicalLength + tubeEnd.LengthBeforeBendA) * m+.2,
                                tubeEnd.SwageConicalLength * m,
                                tubeEnd.SwageTubeOd / 2 * m,
                                t.OD / 2);
                            translateList(swage, T1);
                            ret.AddRange(swage);
                            t.MudIntersectionMatrix = T1.Matrix;
                            if (tubeEnd.IntersectionAngle > 0)
                            {
                                rotY = new Transformation();
                                rotY.Identity();
                                rotY.Rotation(Math.PI, Vector3D.AxisY);
                                T1 *= rotY;
                            }
                            // The frame advances past both the cone and the leg, so it reaches the
                            // far end of the swage piece, where bend A starts.
                            T1 *= new Translation(0, (tubeEnd.SwageConicalLength + tubeEnd.LengthBeforeBendA) * m, 0);
                        }
                        t.MudBeforeBendAMatrix = T1.Matrix;

                        Mesh bend1 = surfaces.bendPipeMesh(t.OD / 2, tubeEnd.BendRadius * m, Utility.DegToRad(180 - tubeEnd.AngleA));
                        if (tubeEnd.AngleA < 0)

                        {
                            rotY = new Transformation();
                            rotY.Identity();
                            rotY.Rotation(Math.PI, Vector3D.AxisX);
                            T1 *= rotY;
                        }
                        bend1.TransformBy(T1);
                        ret.Add(bend1);
                        Transformation T2 = getBendTranslation(T1, tubeEnd.BendRadius * m, 180 - tubeEnd.AngleA, m);
                        T1 *= T2;
                        t.MudAfterBendAMatrix = T1.Matrix;
                        Mesh cyl2 = surfaces.cylinderMesh(t.OD / 2, tubeEnd.LengthBeforeBendB * m, 8);
                        cyl2.TransformBy(T1);
                        ret.Add(cyl2);
                        T1 *= new Translation(0, tubeEnd.LengthBeforeBendB * m, 0);

                        // As on the steam side, a positive AngleA flips the frame about the tube
                        // axis before bend B.
                        if (tubeEnd.AngleA>0)
                        {
                            rotY = new Transformation();
                            rotY = new Transformation();
                            rotY.Identity();
                            rotY.Rotation(Math.PI , Vector3D.AxisY);
                            T1 *= rotY;
                        }

                        Mesh bend2 = surfaces.bendPipeMesh(t.OD / 2, tubeEnd.BendRadius * m, Utility.DegToRad(180 - tubeEnd.AngleB));
                        bend2.TransformBy(T1);
                        ret.Add(bend2);
                        t.MudBeforeBendBMatrix = T1.Matrix;
                        T2 = getBendTranslation(T1, tubeEnd.BendRadius * m, 180 - tubeEnd.AngleB, m);
                        T1 *= T2;
                        t.MudStraightTubeMatrix = T1.Matrix;
                        break;
                    }
            }
            return ret;
        }
        /// <summary>
        /// Applies one transformation to every entity in the list. If any entity throws, the loop
        /// stops and the exception is swallowed, so the entities after it stay untransformed.
        /// </summary>
        private void translateList(devDept.Eyeshot.EntityList ents, devDept.Geometry.Transformation t1)
        {
            try
            {
                foreach (devDept.Eyeshot.Entities.Entity e in ents)
                {
                    e.TransformBy(t1);
                }
            }
            catch { }
        }
        /// <summary>
        /// Builds a swage along local +Y from the origin. A small-radius cylinder runs from 0 to
        /// totalLength − swageLength, then a cone widens from smallR to largeR over swageLength. A
        /// radius of zero or less leaves out the cylinder or the cone.
        /// </summary>
        private devDept.Eyeshot.EntityList drawSwage(double totalLength, double swageLength, double smallR, double largeR)
        {
            devDept.Eyeshot.EntityList list = new devDept.Eyeshot.EntityList();
            double straightLength = totalLength - swageLength;
            if (smallR > 0)
            {
                Mesh cyl = surfaces.cylinderMesh(smallR, straightLength, 8);
                list.Add(cyl);
            }
            if (largeR > 0)
            {
                Mesh cone = surfaces.coneMesh(smallR, largeR, swageLength, 0, 0);
                // The cone moves up by the straight length so it starts where the small cylinder
                // ends.
                cone.Translate(0, straightLength, 0);
                list.Add(cone);
            }
            return list;
        }
        /// <summary>
        /// Returns the move from the start of a circular bend to its end in the bend's local frame:
        /// a shift of (0, r·sin a, r·(1 − cos a)) followed by a turn of a degrees about X. Example:
        /// r = 4 and a = 90 give a translation of (0, 4, 4) and a quarter turn. a = 60 gives (0,
        /// 3.464, 2). The result depends only on radius and angle.
        /// </summary>
        private Transformation getBendTranslation(Transformation T1, double radius, double angle, double m)
        {
            double x = Math.Cos(Utility.DegToRad(90 - angle)) * radius;
            double y = Math.Sin(Utility.DegToRad(90 - angle)) * radius;
            Transformation T2 = new Transformation();
            T2.Identity();
            Transformation T3 = new Transformation();
            T3.Identity();

            T3.Identity();
            // T3 is reused for each step, so Identity runs before each one. Otherwise the new
            // translation or rotation would be combined with the previous one.
            T3.Translation(0, x, radius - y);
            T2 *= T3;

            T3.Identity();
            T3.Rotation(Utility.DegToRad(angle), Vector3D.AxisX);
            T2 *= T3;

            // For a negative angle, an extra half turn about X mirrors the frame at the end of the
            // bend.
            if (angle < 0)
            {
                T3.Identity();
                T3.Rotation(Math.PI, Vector3D.AxisX);
                T2 *= T3;

            }
            return T2;

        }
        /// <summary>
        /// Draws one marker per classified tube at its stored intersection frames, in the colour
        /// and symbol of its legend item. Each marker goes both into the returned list and into the
        /// legend item's Entities. With a null legend, an empty list comes back. The level of
        /// detail drops as the section's tube count grows.
        /// </summary>
        public devDept.Eyeshot.EntityList BuildDefectTubeEnds3D(Section s, GUI.Legend legend, int layerIndex)
        {
            devDept.Eyeshot.EntityList ret = new devDept.Eyeshot.EntityList();
            if (legend != null)
            {
                Transformation T1 = new Transformation();
                T1.Rotation(Math.PI / 2, Vector3D.AxisY);
                // All three conditions must hold for U-tube matching: the upper-cased "Match
                // U-Tube Defects" property is "Yes", the inspection type is "Flexible Probe", and
                // the section bends to itself.
                bool matchMutube = s.BaseProperties.CustomProperties[("Match U-Tube Defects").ToUpper()].Value == "Yes" &&
                    s.BaseProperties.CustomProperty("U-Bend Inspection Type", true).Value == "Flexible Probe" &&
                    s.BendToSelf;
                double lengthMult = 1 / s.Layout.lengthMult;

                
                List<Tube> tubes = s.GetAllTubes();
                foreach (Tube t in tubes)
                {
                    int classification = t.Classification;
                    // When matching applies, a tube linked to a BendFromTube shows that tube's
                    // classification instead of its own.
                    if (t.BendFromTube != null & matchMutube) classification = t.BendFromTube.Classification;
                    // The range check keeps the legend index valid. A classification of −1, or one
                    // past the legend's item count, draws nothing.
                    if (classification > -1 && classification < legend.BaseItems.Count)
                    {
                        Transformation T2 = new Transformation(t.SteamIntersectionMatrix);
                        Transformation T3 = new Transformation(t.MudIntersectionMatrix);

                        // Below 1600 tubes, full symbols are drawn at both ends. Below 5000, a
                        // circle is drawn at the steam end only. Above that, a single point is
                        // drawn at the steam end.
                        if (tubes.Count < 1600)
                        {

                            List<Entity> entsSteam = surfaces.GetSymbol(legend.BaseItems[classification].Item.Symbol, t.OD / 2);
                            int count = 0;
                            foreach (Entity e in entsSteam)
                            {
                                // Selects the symbol parts to draw. One part is drawn as is. Of
                                // two parts, only the first is drawn; of three, the first two. A
                                // triangle draws every part, and a symbol of four or more parts
                                // that is not a triangle draws none.
                                if (entsSteam.Count == 1 ||
                                    (entsSteam.Count == 2 && count == 0) ||
                                    (entsSteam.Count == 3 && count < 2) ||
                                    (legend.BaseItems[classification].Item.Symbol.Shape == GUI.Elements.Symbol.SymbolShape.Triangle))
                                {
                                    e.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
                                    legend.BaseItems[classification].Entities.Add(e);
                                    // The symbol is turned into the plane across the tube and
                                    // nudged 0.1 back along the tube axis before it is moved into
                                    // the tube-end frame.
                                    e.Rotate(Math.PI / 2, Vector3D.AxisX);
                                    e.Translate(0, -.1, 0);
                                    e.TransformBy(T2);
                                    ret.Add(e);
                                }
                                count++;
                            }
                            // A second GetSymbol call supplies separate entities for the mud end,
                            // because each entity carries its own single placement.
                            List<Entity> entsMud = surfaces.GetSymbol(legend.BaseItems[classification].Item.Symbol, t.OD / 2);
                            count = 0;
                            foreach (Entity e in entsMud)
                            {
                                if (entsMud.Count == 1 ||
                                    (entsMud.Count == 2 && count == 0) ||
                                    (entsMud.Count == 3 && count < 2) ||
                                    (legend.BaseItems[classification].Item.Symbol.Shape == GUI.Elements.Symbol.SymbolShape.Triangle))
                                {
                                    e.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
                                    legend.BaseItems[classification].Entities.Add(e);
                                    e.Rotate(Math.PI / 2, Vector3D.AxisX);
                                    e.Translate(0, -.1, 0);
                                    e.TransformBy(T3);
                                    ret.Add(e);
                                }
                                count++;
                            }
                        }
                        else if (tubes.Count < 5000)
                        {
                            // The ZX plane lies across the tube's local Y axis, so once
                            // transformed the circle rings the tube end. Its radius is
                            // 0.2·lengthMult smaller than the tube's radius.
                            Circle c = new Circle(Plane.ZX, t.OD / 2 - .2 * lengthMult);
                            c.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
                            c.LineWeight = 5;
                            c.LineWeightMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
                            c.Color = legend.BaseItems[classification].Item.Symbol.Color;
                            legend.BaseItems[classification].Entities.Add(c);
                            c.TransformBy(T2);
                            ret.Add(c);
                        }
                        else
                        {
                            devDept.Eyeshot.Entities.Point p = new devDept.Eyeshot.Entities.Point(0, 0, 0);

                            p.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
                            p.Color = legend.BaseItems[classification].Item.Symbol.Color;
                            legend.BaseItems[classification].Entities.Add(p);
                            p.TransformBy(T2);
                            ret.Add(p);
                        }
                    }

                }
                // The whole section is shifted by its offsets: XOffset along X and YOffset
                // downward along Z.
                if (ret.Count > 0) ret.Translate(s.XOffset, 0, -s.YOffset);
            }
            return ret;
        }
        /// <summary>
        /// For each defect with a positive location and a legend category, places one marker from
        /// getDefectTransformationOrig. Below 2000 tubes in the layout, the marker is a SimpleTube
        /// of radius OD/1.5; otherwise it is a coloured line. Any exception returns null instead of
        /// a partial list.
        /// </summary>
        public devDept.Eyeshot.EntityList BuildDefects3DOrig(Section s, GUI.Legend legend, int layerIndex)
        {
            try
            {
                devDept.Eyeshot.EntityList ret = new devDept.Eyeshot.EntityList();
                double lengthMult = 1 / s.Layout.lengthMult;
                int tubeCount = s.Layout.TubeCount;
                foreach (Tube t in s.GetAllTubes())
                {
                    foreach (Tube.Defect d in t.Defects)
                    {
                        if (d.Location > 0 && d.LegendCategory > -1)
                        {
                            double dLength = d.Length * lengthMult;
                            // A zero-length defect is drawn one model unit long so it stays
                            // visible.
                            if (dLength == 0) dLength = 1;

                            bool onBend = false;
                            Transformation T1 = getDefectTransformationOrig(d, lengthMult, out onBend, d.Location * lengthMult, d.Length * lengthMult);

                            if (tubeCount < 2000)
                            {
                                devDept.Eyeshot.EntityList ents = surfaces.SimpleTube(t.OD / 1.5, dLength, layerIndex, legend.BaseItems[d.LegendCategory].Item.Symbol.Color, legend.BaseItems[d.LegendCategory]);

                                Transformation T2 = new Transformation();
                                translateList(ents, T1);
                                legend.BaseItems[d.LegendCategory].Entities.AddRange(ents);
                                ents[0].EntityData = d; // need to set this so it can be seen in the properties panel
                                ret.AddRange(ents);
                            }
                            else
                            {
                                Entity e = new Line(new Point3D(0, dLength / 2, -t.Y), new Point3D(0, d.Length / 2 * lengthMult, 0));
                                e.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
                                e.Color = legend.BaseItems[d.LegendCategory].Item.Symbol.Color;
                                e.LineWeight = 4;
                                e.LineWeightMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
                                e.TransformBy(T1);
                                legend.BaseItems[d.LegendCategory].Entities.Add(e);
                                ret.Add(e);
                            }

                        }

                    }

                }
                if (ret.Count > 0) ret.Translate(s.XOffset, 0, -s.YOffset);
                return ret;
            }
            catch { return null; }
        }

        /// <summary>
        /// Turns each defect into a path along its tube and draws it either as a swept tube mesh or
        /// as a thick polyline. A first pass checks whether the defect's span touches a bend. If it
        /// does, the path follows the bend with points every OD; if not, the path is a two-point
        /// straight segment. Any exception returns null.
        /// </summary>
        public devDept.Eyeshot.EntityList BuildDefects3D(Section s, GUI.Legend legend, int layerIndex)
        {
            try
            {
                devDept.Eyeshot.EntityList ret = new devDept.Eyeshot.EntityList();
                double lengthMult = 1 / s.Layout.lengthMult;
                int tubeCount = s.Layout.TubeCount;
                List<Point3D> pts = new List<Point3D>();
                double drumThickness = s.Layout.Component.MudDrum.DrumShell.Thickness;
                foreach (Tube t in s.GetAllTubes())
                {
                    double totLength = totalTubeLength(t);
                    foreach (Tube.Defect d in t.Defects)
                    {
                        // Points are cleared per defect, but only for defects with a positive
                        // location, which are the only ones drawn.
                        if (d.Location > 0)
                            pts = new List<Point3D>();
                        if (d.Location > 0)
                        {
                            double dLocation = d.Location;
                            // When testing starts from the front, the location is measured from
                            // the other end. For example, a tube 300 long with a defect at 40
                            // gives 260.
                            if (s.Layout.Component.BoilerTestFrom == TubingComponent.FromEnum.Front)
                                dLocation = totLength - dLocation;
                            double dLength = d.Length * lengthMult;
                            // A location that becomes zero or negative after the flip, for example
                            // a defect listed past the total tube length, is skipped.
                            if (dLocation > 0 && d.LegendCategory > -1)
                            {
                                bool onBend = false;
                                if (dLength == 0) dLength = 1;
                                // The span is centred on the defect. For example, location 260, m
                                // = 1 and length 10 give 255 to 265.
                                double dStartLocation = dLocation * lengthMult - dLength / 2;
                                double dEndLocation = dLocation * lengthMult + dLength / 2;
                                double nextDefect = dStartLocation;


                                double nextDefectLength = t.OD;

                             
                                // Only the onBend flag matters in this pass, and it stops at the
                                // first sample on a bend. If a step would pass the end, the length
                                // drops to 0 and the position is set to the end, which ends the
                                // loop.
                                while (nextDefect < dEndLocation)
                                {
                                    getDefectTransformation(d, lengthMult, ref onBend, nextDefect, nextDefectLength);
                                    if (onBend) break;
                                    if (nextDefect + nextDefectLength > dEndLocation)
                                    {
                                        nextDefectLength = 0;
                                        nextDefect = dEndLocation;
                                    }
                                    nextDefect += nextDefectLength;

                                }

                                // The span and step are reset for the drawing pass, because the
                                // first pass moved them.
                                dStartLocation = dLocation * lengthMult - dLength / 2;
                                dEndLocation = dLocation * lengthMult + dLength / 2;
                                nextDefect = dStartLocation;
                                nextDefectLength = t.OD;
                                if (onBend)
                                {
                                    
                                    // Each sample adds the origin of its frame. Example with OD 2
                                    // over 255 to 264: points at 255, 257, 259, 261 and 263, then
                                    // 264 as the last point, because 263 + 2 passes the end.
                                    while (nextDefect < dEndLocation)
                                    {
                                        Transformation T = getDefectTransformation(d, lengthMult, ref onBend, nextDefect, nextDefectLength);
                                        
                                        // Matrix column 3 holds a frame's translation, which is
                                        // its origin in model space.
                                        pts.Add(new Point3D(T.Matrix[0, 3], T.Matrix[1, 3], T.Matrix[2, 3]));
                                
                                        if (nextDefect + nextDefectLength > dEndLocation)
                                        {
                                            T = getDefectTransformation(d, lengthMult, ref onBend, dEndLocation,0);

                                            pts.Add(new Point3D(T.Matrix[0, 3], T.Matrix[1, 3], T.Matrix[2, 3]));

                                            nextDefect = dEndLocation;
                                        }
                                        nextDefect += nextDefectLength;

                                    }
                                }
                                else
                                {
                                    // On a straight stretch, the path joins the frame at the span
                                    // start to a point dLength back along the frame's −Y axis.
                                    Transformation T = getDefectTransformation(d, lengthMult, ref onBend, dLocation * lengthMult - dLength / 2, dLength);
                                    pts.Add(new Point3D(T.Matrix[0, 3], T.Matrix[1, 3], T.Matrix[2, 3]));
                                    Transformation T2 = new Transformation();


                                    T2.Translation(0, -dLength, 0);
                                    T *= T2;
                                    pts.Add(new Point3D(T.Matrix[0, 3], T.Matrix[1, 3], T.Matrix[2, 3]));
                                }
                                // This threshold counts the tubes in the tube's own row, not in
                                // the whole layout as the other builders do.
                                if (t.Row.TubeCount < 2000)
                                {
                                    // The path is regenerated before TangentAt is called. The
                                    // start point and starting tangent define the plane of the
                                    // circle that is swept along the path with the Bishop method.
                                    LinearPath path = new LinearPath(Array.Empty<Point3D>());
                                    path.Vertices = pts.ToArray();
                                    path.Regen(1);
                                    Mesh tube = new Circle(new Plane(path.StartPoint, path.TangentAt(0)), t.OD / 1.5).SweepAsMesh(path, 1, devDept.Eyeshot.Entities.sweepMethodType.Bishop, Mesh.natureType.PlainWithoutPolygonOffset);
                                    tube.NormalAveragingMode = devDept.Eyeshot.Entities.Mesh.normalAveragingType.Averaged;
                                    tube.EdgeStyle = devDept.Eyeshot.Entities.Mesh.edgeStyleType.Sharp;
                                    tube.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
                                    tube.Color = legend.BaseItems[d.LegendCategory].Item.Symbol.Color;
                                    tube.EntityData = d;
                                    legend.BaseItems[d.LegendCategory].Entities.Add(tube);
                                    ret.Add(tube);
                                }
                                else
                                {
                                    LinearPath path = new LinearPath(Array.Empty<Point3D>());
                                    path.Vertices = pts.ToArray();
                                    path.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
                                    path.Color = legend.BaseItems[d.LegendCategory].Item.Symbol.Color;
                                    path.LineWeight = 4;
                                    path.LineWeightMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
                                    path.EntityData = d;
                                    legend.BaseItems[d.LegendCategory].Entities.Add(path);
                                    ret.Add(path);
                                }
                            }
                        }

                    }
                }
                if (ret.Count > 0) ret.Translate(s.XOffset, 0, -s.YOffset);
                return ret;
            }
            catch { return null; }
        }

        /// <summary>
        /// Like BuildDefects3D, but without the front-end flip. On a bend, the defect is drawn as
        /// SimpleTube segments, each OD/2 long. On straight stretches it is one SimpleTube, and in
        /// layouts of 2000 or more tubes it is a single line. Any exception returns null.
        /// </summary>
        public devDept.Eyeshot.EntityList BuildDefects3DSegmented(Section s, GUI.Legend legend, int layerIndex)
        {
            try
            {
                devDept.Eyeshot.EntityList ret = new devDept.Eyeshot.EntityList();
                double lengthMult = 1 / s.Layout.lengthMult;
                int tubeCount = s.Layout.TubeCount;
                double drumThickness = s.Layout.Component.MudDrum.DrumShell.Thickness;
                foreach (Tube t in s.GetAllTubes())
                {
                    //gets a 3d version of each defect and translates all defects and meshes to its position then draws onto screen
                    foreach (Tube.Defect d in t.Defects)
                    {
                        if (d.Location > 0 && d.LegendCategory > -1)
                        {
                            bool onBend = false;
                            double dLength = d.Length * lengthMult;
                            if (dLength == 0) dLength = 1;
                          
                            if (tubeCount < 2000)
                            {
                                double nextDefect = d.Location * lengthMult - dLength / 2;
                                double dEndLocation = d.Location * lengthMult + dLength / 2;
                                double firstDefect = nextDefect;

                                double defectLength = t.OD / 2;
                                while (nextDefect < dEndLocation)
                                {
                                    getDefectTransformation(d, lengthMult, ref onBend, nextDefect, defectLength);
                                    if (onBend)
                                    {
                                        break;
                                    }
                                    nextDefect += defectLength;
                                    // The last step shrinks to the remaining distance. Example: a
                                    // span from 0 to 5 with step 2 gives pieces from 0 to 2, 2 to
                                    // 4 and 4 to 5.
                                    if (nextDefect + defectLength > dEndLocation)
                                    {
                                        defectLength = dEndLocation - nextDefect;

                                    }
                                   
                                }
                                
                                nextDefect = d.Location * lengthMult - dLength / 2;
                                dEndLocation = d.Location * lengthMult + dLength / 2;
                                firstDefect = nextDefect;
                                defectLength = t.OD / 2;
                                if (onBend)
                                {
                                    while (nextDefect < dEndLocation)
                                    {

                                        Transformation T1 = getDefectTransformation(d, lengthMult, ref onBend, nextDefect, defectLength);

                                        devDept.Eyeshot.EntityList ents = surfaces.SimpleTube(t.OD / 1.5, defectLength, layerIndex, legend.BaseItems[d.LegendCategory].Item.Symbol.Color, legend.BaseItems[d.LegendCategory]);

                                        Transformation T2 = new Transformation();
                                        translateList(ents, T1);
                                        legend.BaseItems[d.LegendCategory].Entities.AddRange(ents);
                                        ents[0].EntityData = d; // need to set this so it can be seen in the properties panel
                                        ret.AddRange(ents);
                                        nextDefect += defectLength;
                                        if (nextDefect + defectLength > dEndLocation)
                                        {
                                            defectLength = dEndLocation - nextDefect;

                                        }
                                    }
                                }
                                else
                                {
                                    // On straight stretches, a single frame at the span start
                                    // places one SimpleTube covering the whole defect length.
                                    Transformation T1 = getDefectTransformation(d, lengthMult, ref onBend, d.Location * lengthMult - d.Length * lengthMult / 2, d.Length * lengthMult);
                                    devDept.Eyeshot.EntityList ents = surfaces.SimpleTube(t.OD / 1.5, dLength, layerIndex, legend.BaseItems[d.LegendCategory].Item.Symbol.Color, legend.BaseItems[d.LegendCategory]);

                                    Transformation T2 = new Transformation();
                                    translateList(ents, T1);
                                    legend.BaseItems[d.LegendCategory].Entities.AddRange(ents);
                                    ents[0].EntityData = d; // need to set this so it can be seen in the properties panel
                                    ret.AddRange(ents);
                                }
                            }
                            else
                            {
                                Transformation T1 = getDefectTransformation(d, lengthMult, ref onBend, d.Location * lengthMult - dLength / 2, dLength);

                                // For large layouts, the line runs dLength back along the frame's
                                // −Y axis from the span start.
                                Entity e = new Line(new Point3D(0, 0, 0), new Point3D(0, -dLength, 0));
                                e.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
                                e.Color = legend.BaseItems[d.LegendCategory].Item.Symbol.Color;
                                e.LineWeight = 4;
                                e.LineWeightMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
                                e.TransformBy(T1);
                                legend.BaseItems[d.LegendCategory].Entities.Add(e);
                                ret.Add(e);
                            }

                        }

                    }
                }
                if (ret.Count > 0) ret.Translate(s.XOffset, 0, -s.YOffset);
                return ret;
            }
            catch { return null; }
        }
        /// <summary>
        /// The result is in layout units. BuildDefects3D uses it to turn a location measured from
        /// the front into one measured from the end that getDefectTransformation starts from.
        /// </summary>
        private double totalTubeLength(Tube t)
        {
            
            // Only BoilerStraightTubeLength was measured in model units, when the tube was drawn,
            // so it is scaled back to the layout units of the tube-end lengths.
            return t.Row.BoilerStraightTubeLength * t.Row.Section.Layout.lengthMult + totalTubeEndLength(t.Row.SteamSide_TubeEnd, t) + totalTubeEndLength(t.Row.MudSide_TubeEnd, t);
        }
        /// <summary>
        /// Adds up the length along one tube end: leg, mud drum wall thickness, and the arc of bend
        /// A, whose angle π − AngleA matches the 180 − AngleA sweep of the bend mesh. Two-bend
        /// types also add the middle leg and bend B. Example: leg 10, thickness 1, AngleA 90 and
        /// radius 4 give 10 + 1 + 6.283 = 17.283.
        /// </summary>
        private double totalTubeEndLength(Row.BoilerTubeEnd e, Tube t)
        {
            Row r = t.Row;
            double total = e.LengthBeforeBendA;
            total += r.Section.Layout.Component.MudDrum.DrumShell.Thickness;
            total += (Math.PI - Utility.DegToRad(e.AngleA)) * e.BendRadius;
            if (e.TubeEndType == Row.BoilerTubeEndType.StraightTwoBend_Steam ||
                e.TubeEndType == Row.BoilerTubeEndType.StraightTwoBend_Mud ||
                e.TubeEndType == Row.BoilerTubeEndType.SwageTwoBend_Steam ||
                e.TubeEndType == Row.BoilerTubeEndType.SwageTwoBend_Mud)
            {
                total += e.LengthBeforeBendB;
                total += (Math.PI - Utility.DegToRad(e.AngleB)) * e.BendRadius;
            }
            return total;
        }
        /// <summary>
        /// Maps a distance along the tube, in model units from the mud end, to a frame on the right
        /// piece. Mud pieces come first: leg, bend A, middle leg, then the bend back. After them
        /// come the straight run and the steam-side pieces. onBend is set true only for the bend
        /// ranges. Bends use TubeMidRadius instead of each end's BendRadius.
        /// </summary>
        private Transformation getDefectTransformation(Tube.Defect d, double m, ref bool onBend,
            double location, double length)
        {
            onBend = false;
            Row r = d.Tube.Row;
            Tube t = d.Tube;
            //usable tube length before any bends


            double drumThickness = r.Section.Layout.Component.MudDrum.DrumShell.Thickness;
            // The first mud leg is counted as the leg plus the drum wall thickness, matching the
            // straight mud mesh.
            double mudTubeOffset = r.MudSide_TubeEnd.LengthBeforeBendA + drumThickness;
            if (length == 0) length = 1;
            // For example, a multiplier of 1.5 and OD 2 give a bend radius of 3 for placing
            // defects.
            double TubeMidRadius = r.Section.Layout.Component.BoilerDefaultBendRadiusMultiplier * t.OD;
            double uBendLength = totalTubeEndLength(r.MudSide_TubeEnd, t);
            // uBendLength is in layout units, so it is scaled by m before being compared with the
            // model-unit location.
            if (location < uBendLength * m)
            {
                if (location < (mudTubeOffset * m))
                {
                    //in cylinder part of mud drum side

                    Transformation T1 = new Transformation(t.MudIntersectionMatrix);
                    Transformation T2 = new Transformation();
                    // On the first mud leg, the frame moves location + length along the tube from
                    // the wall frame.
                    T2.Translation(0, location + length, 0);

                    T1 *= T2;
                    return T1;
                }
                else if (location < (mudTubeOffset) * m + Utility.DegToRad(180 - r.MudSide_TubeEnd.AngleA) * TubeMidRadius)
                {
                    double angle = Utility.DegToRad(180 - r.MudSide_TubeEnd.AngleA);
                    // The distance into the bend divided by its radius gives the angle in radians.
                    // For example, 3 units into a bend of radius 3 is 1 rad, about 57.3°, which is
                    // converted to degrees for getBendTranslation.
                    double angleOffset = ((location - (mudTubeOffset) * m) / TubeMidRadius);
                    Transformation T1 = new Transformation(t.MudBeforeBendAMatrix);
                    Transformation T2 = getBendTranslation(T1, TubeMidRadius, Utility.RadToDeg(angleOffset), m);
                    T1 *= T2;
                    onBend = true;
                    return T1;
                }
                else if (location < (mudTubeOffset) * m + Utility.DegToRad(180 - r.MudSide_TubeEnd.AngleA) * TubeMidRadius +
                    r.MudSide_TubeEnd.LengthBeforeBendB * m)
                {
                    Transformation T1 = new Transformation(t.MudAfterBendAMatrix);
                    double x = (mudTubeOffset) * m + Utility.DegToRad(180 - r.MudSide_TubeEnd.AngleA) * TubeMidRadius;
                    Transformation T2 = new Transformation();
                    // On the middle leg, the position is measured from the end of bend A, along
                    // the frame stored after that bend.
                    T2.Translation(0, location - x, 0);
                    T1 *= T2;
                    return T1;

                }
                else
                {
                    //on the first bend back into drum
                    double x = (mudTubeOffset) * m + Utility.DegToRad(180 - r.MudSide_TubeEnd.AngleA) * TubeMidRadius + r.MudSide_TubeEnd.LengthBeforeBendB * m;
                    // The arc length past the middle leg, divided by the radius, gives the angle
                    // into the final mud bend, measured from the start of bend B.
                    double angle = Utility.RadToDeg((location - x) / TubeMidRadius);

                    Transformation T1 = new Transformation(t.MudBeforeBendBMatrix);
                    Transformation T2 = getBendTranslation(T1, TubeMidRadius, angle, m);
                    T1 *= T2;
                    onBend = true;
                    return T1;
                }
            }
            else
            {
                //get tube length + usableDrumSpace if greater tan total tube length and less than usable length + vert section
                if (location < uBendLength * m + r.BoilerStraightTubeLength)
                {
                    // The straight run is located from its steam end. Example: uBendLength·m = 20,
                    // straight length 100 and location 30 lie 10 into the run, which is 90 along
                    // +Y from the steam frame.
                    Transformation T1 = new Transformation(t.SteamStraightTubeMatrix);
                    Transformation T2 = new Transformation();

                    T2.Translation(0, r.BoilerStraightTubeLength - (location - uBendLength * m), 0);
                    return T1 * T2;
                }
                //boiler bend
                else if (location < uBendLength * m + r.BoilerStraightTubeLength + Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleA) * TubeMidRadius && (r.SteamSide_TubeEnd.TubeEndType == Row.BoilerTubeEndType.StraightOneBend_Steam || r.SteamSide_TubeEnd.TubeEndType == Row.BoilerTubeEndType.SwageOneBend_Steam))
                {
                    // Steam-side bends were built outward from the steam drum, so l is the
                    // distance back from the far end of this range. The angle is measured from the
                    // stored start of the bend.
                    double l = uBendLength * m + r.BoilerStraightTubeLength + Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleA) * TubeMidRadius - location;
                    double angle = Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleA);
                    double angleOffset = l / TubeMidRadius;
                    Transformation T1 = new Transformation(t.SteamBeforeBendAMatrix);
                    Transformation T2 = getBendTranslation(T1, TubeMidRadius, Utility.RadToDeg(angleOffset), m);
                    T1 *= T2;
                    onBend = true;
                    return T1;
                }
                else if (location < uBendLength * m + r.BoilerStraightTubeLength + Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleB) * TubeMidRadius &&
                    (r.SteamSide_TubeEnd.TubeEndType == Row.BoilerTubeEndType.StraightTwoBend_Steam || r.SteamSide_TubeEnd.TubeEndType == Row.BoilerTubeEndType.SwageTwoBend_Steam))
                {
                    double l = uBendLength * m + r.BoilerStraightTubeLength + Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleB) * TubeMidRadius - location;
                    double angle = Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleB);
                    double angleOffset = l / TubeMidRadius;
                    Transformation T1 = new Transformation(t.SteamBeforeBendBMatrix);
                    Transformation T2 = getBendTranslation(T1, TubeMidRadius, Utility.RadToDeg(angleOffset), m);
                    T1 *= T2;
                    onBend = true;
                    return T1;
                }
                else if (location < uBendLength * m + r.BoilerStraightTubeLength + Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleB) * TubeMidRadius +
                    r.SteamSide_TubeEnd.LengthBeforeBendB * m&&
                    (r.SteamSide_TubeEnd.TubeEndType == Row.BoilerTubeEndType.StraightTwoBend_Steam || r.SteamSide_TubeEnd.TubeEndType == Row.BoilerTubeEndType.SwageTwoBend_Steam))
                {
                    // On the middle leg, the frame moves back along −Y from the start of bend B by
                    // the distance past bend B.
                    double x = uBendLength * m + r.BoilerStraightTubeLength + Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleB) * TubeMidRadius;
                    double y = (location - x);
                    Transformation T1 = new Transformation(t.SteamBeforeBendBMatrix);
                    Transformation T2 = new Transformation();
                    T2.Translation(0, -y, 0);
                    return T1 * T2;
                }
                else if (location < uBendLength * m + r.BoilerStraightTubeLength + Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleB) * TubeMidRadius +
                    r.SteamSide_TubeEnd.LengthBeforeBendB * m + Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleA) * TubeMidRadius &&
                    (r.SteamSide_TubeEnd.TubeEndType == Row.BoilerTubeEndType.StraightTwoBend_Steam || r.SteamSide_TubeEnd.TubeEndType == Row.BoilerTubeEndType.SwageTwoBend_Steam))
                {

                    double l = uBendLength * m + r.BoilerStraightTubeLength + Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleB) * TubeMidRadius +
                         r.SteamSide_TubeEnd.LengthBeforeBendB * m + Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleA) * TubeMidRadius - location;
                    double angle = Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleA);
                    double angleOffset = l / TubeMidRadius;
                    Transformation T1 = new Transformation(t.SteamBeforeBendAMatrix);
                    Transformation T2 = getBendTranslation(T1, TubeMidRadius, Utility.RadToDeg(angleOffset), m);
                    T1 *= T2;
                    onBend = true;
                    return T1;
                }
                else if (r.SteamSide_TubeEnd.TubeEndType == Row.BoilerTubeEndType.StraightTwoBend_Steam || r.SteamSide_TubeEnd.TubeEndType == Row.BoilerTubeEndType.SwageTwoBend_Steam)
                {
                    // Beyond both steam bends, the frame moves back along −Y from the start of
                    // bend A by the overshoot.
                    double x = uBendLength * m + r.BoilerStraightTubeLength + Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleB) * TubeMidRadius +
                         r.SteamSide_TubeEnd.LengthBeforeBendB * m + Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleA) * TubeMidRadius;
                    double y = (location - x);
                    Transformation T1 = new Transformation(t.SteamBeforeBendAMatrix);
                    Transformation T2 = new Transformation();
                    T2.Translation(0, -y, 0);
                    return T1 * T2;
                }
                else
                {
                    // One-bend ends beyond their bend, and any other end type, are placed back
                    // along −Y from the start of bend A.
                    double x = uBendLength * m + r.BoilerStraightTubeLength + Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleA) * TubeMidRadius;
                    double y = (location - x);

                    Transformation T1 = new Transformation(t.SteamBeforeBendAMatrix);
                    Transformation T2 = new Transformation();
                    T2.Translation(0, -y, 0);
                    return T1 * T2;
                }

            }
        }
        /// <summary>
        /// An earlier form of getDefectTransformation. The first mud leg leaves out the wall
        /// thickness, straight and bend positions are shifted by half the defect length, and only
        /// the straight two-bend steam type gets the two-bend branches. It reports onBend through
        /// an out parameter.
        /// </summary>
        private Transformation getDefectTransformationOrig(Tube.Defect d, double m, out bool onBend, double location, double length)
        {
            onBend = false;
            Row r = d.Tube.Row;
            Tube t = d.Tube;
            if (length == 0) length = 1;
            double TubeMidRadius = r.Section.Layout.Component.BoilerDefaultBendRadiusMultiplier * t.OD;

            double uBendLength = totalTubeEndLength(r.MudSide_TubeEnd, t);
            if (location < uBendLength * m)
            {
                // In this form, the mud leg ends at LengthBeforeBendA alone, with no wall
                // thickness added.
                if (location < (r.MudSide_TubeEnd.LengthBeforeBendA) * m)
                {
                    //in cylinder part of mud drum side

                    Transformation T1 = new Transformation(t.MudIntersectionMatrix);
                    Transformation T2 = new Transformation();
                    T2.Translation(0, location - length / 2, 0);
                    T1 *= T2;
                    return T1;
                }
                else if (location < (r.MudSide_TubeEnd.LengthBeforeBendA) * m + Utility.DegToRad(180 - r.MudSide_TubeEnd.AngleA) * TubeMidRadius)
                {
                    double angle = Utility.DegToRad(180 - r.MudSide_TubeEnd.AngleA);
                    double angleOffset = ((location - (r.MudSide_TubeEnd.LengthBeforeBendA) * m - length / 2) / TubeMidRadius);
                    Transformation T1 = new Transformation(t.MudBeforeBendAMatrix);
                    Transformation T2 = getBendTranslation(T1, TubeMidRadius, Utility.RadToDeg(angleOffset), m);
                    T1 *= T2;
                    onBend = true;
                    return T1;
                }
                else if (location < (r.MudSide_TubeEnd.LengthBeforeBendA) * m + Utility.DegToRad(180 - r.MudSide_TubeEnd.AngleA) * TubeMidRadius +
                    r.MudSide_TubeEnd.LengthBeforeBendB * m)
                {
                    Transformation T1 = new Transformation(t.MudAfterBendAMatrix);
                    double x = (r.MudSide_TubeEnd.LengthBeforeBendA) * m + Utility.DegToRad(180 - r.MudSide_TubeEnd.AngleA) * TubeMidRadius;
                    Transformation T2 = new Transformation();
                    T2.Translation(0, location - x - length / 2, 0);
                    T1 *= T2;
                    return T1;

                }
                else
                {
                    //on the first bend back into drum
                    double x = (r.MudSide_TubeEnd.LengthBeforeBendA) * m + Utility.DegToRad(180 - r.MudSide_TubeEnd.AngleA) * TubeMidRadius + r.MudSide_TubeEnd.LengthBeforeBendB * m;
                    double angle = (Math.PI * 2 * TubeMidRadius) / (location - x - length / 2);

                    Transformation T1 = new Transformation(t.MudBeforeBendAMatrix);
                    Transformation T2 = getBendTranslation(T1, TubeMidRadius, angle, m);
                    T1 *= T2;
                    onBend = true;
                    return T1;
                }
            }
            else
            {
                //get tube length if greater tan total tube length and less than usable length + vert section
                if (location < uBendLength * m + r.BoilerStraightTubeLength)
                {
                    Transformation T1 = new Transformation(t.SteamStraightTubeMatrix);
                    Transformation T2 = new Transformation();

                    // Adding half the defect length puts the frame at the defect's centre,
                    // measured back from the steam end of the straight run.
                    T2.Translation(0, r.BoilerStraightTubeLength - (location - uBendLength * m + length / 2), 0);
                    return T1 * T2;
                }
                //boiler bend
                else if (location < uBendLength * m + r.BoilerStraightTubeLength + Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleA) * TubeMidRadius && r.SteamSide_TubeEnd.TubeEndType == Row.BoilerTubeEndType.StraightOneBend_Steam)
                {
                    double l = uBendLength * m + r.BoilerStraightTubeLength + Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleA) * TubeMidRadius - location;
                    double angle = Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleA);
                    double angleOffset = l / TubeMidRadius;
                    Transformation T1 = new Transformation(t.SteamBeforeBendAMatrix);
                    Transformation T2 = getBendTranslation(T1, TubeMidRadius, Utility.RadToDeg(angleOffset), m);
                    T1 *= T2;
                    onBend = true;
                    return T1;
                }
                else if (location < uBendLength * m + r.BoilerStraightTubeLength + Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleB) * TubeMidRadius &&
                    r.SteamSide_TubeEnd.TubeEndType == Row.BoilerTubeEndType.StraightTwoBend_Steam)
                {
                    double l = uBendLength * m + r.BoilerStraightTubeLength + Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleB) * TubeMidRadius - location;
                    double angle = Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleB);
                    double angleOffset = l / TubeMidRadius;
                    Transformation T1 = new Transformation(t.SteamBeforeBendBMatrix);
                    Transformation T2 = getBendTranslation(T1, TubeMidRadius, Utility.RadToDeg(angleOffset), m);
                    T1 *= T2;
                    onBend = true;
                    return T1;
                }
                else if (location < uBendLength * m + r.BoilerStraightTubeLength + Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleB) * TubeMidRadius +
                    r.SteamSide_TubeEnd.LengthBeforeBendB * m && r.SteamSide_TubeEnd.TubeEndType == Row.BoilerTubeEndType.StraightTwoBend_Steam)
                {
                    double x = uBendLength * m + r.BoilerStraightTubeLength + Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleB) * TubeMidRadius;
                    double y = (location - x);
                    Transformation T1 = new Transformation(t.SteamBeforeBendBMatrix);
                    Transformation T2 = new Transformation();
                    T2.Translation(0, -(y - length / 2), 0);
                    return T1 * T2;
                }
                else if (location < uBendLength * m + r.BoilerStraightTubeLength + Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleB) * TubeMidRadius +
                    r.SteamSide_TubeEnd.LengthBeforeBendB * m + Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleA) * TubeMidRadius &&
                    r.SteamSide_TubeEnd.TubeEndType == Row.BoilerTubeEndType.StraightTwoBend_Steam)
                {

                    double l = uBendLength * m + r.BoilerStraightTubeLength + Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleB) * TubeMidRadius +
                         r.SteamSide_TubeEnd.LengthBeforeBendB * m + Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleA) * TubeMidRadius - location;
                    double angle = Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleA);
                    double angleOffset = l / TubeMidRadius;
                    Transformation T1 = new Transformation(t.SteamBeforeBendAMatrix);
                    Transformation T2 = getBendTranslation(T1, TubeMidRadius, Utility.RadToDeg(angleOffset), m);
                    T1 *= T2;
                    onBend = true;
                    return T1;
                }
                else if (r.SteamSide_TubeEnd.TubeEndType == Row.BoilerTubeEndType.StraightTwoBend_Steam)
                {
                    double x = uBendLength * m + r.BoilerStraightTubeLength + Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleB) * TubeMidRadius +
                         r.SteamSide_TubeEnd.LengthBeforeBendB * m + Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleA) * TubeMidRadius;
                    double y = (location - x);
                    Transformation T1 = new Transformation(t.SteamBeforeBendAMatrix);
                    Transformation T2 = new Transformation();
                    T2.Translation(0, -(y - length / 2), 0);
                    return T1 * T2;
                }
                else
                {
                    double x = uBendLength * m + r.BoilerStraightTubeLength + Utility.DegToRad(180 - r.SteamSide_TubeEnd.AngleA) * TubeMidRadius;
                    double y = (location - x);

                    Transformation T1 = new Transformation(t.SteamBeforeBendAMatrix);
                    Transformation T2 = new Transformation();
                    T2.Translation(0, -y, 0);
                    return T1 * T2;
                }

            }
        }
        /// <summary>
        /// A single Surfaces instance builds every pipe, cylinder, cone, bend and symbol mesh for
        /// this object.
        /// </summary>
        Surfaces surfaces = new Surfaces();
        /// <summary>
        /// GetTubeEndPoints fills this from a cross-section of the steam drum. (x1, y1) is where
        /// the tube meets the drum's outer circle, (x2, y2) is the end of the first leg, and (x3,
        /// y3) is one bend radius to the side of that end. IntersectionAngle is in radians, from
        /// atan2.
        /// </summary>
        public class TubeEndPoints
        {
            public double x1, y1, x2, y2, x3, y3, x4, y4;
            internal double IntersectionAngle;
        }
    }
}
