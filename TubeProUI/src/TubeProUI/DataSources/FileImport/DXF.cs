/*
 * Loads an Autodesk drawing into the main form's scratch viewport and turns each circle in it into
 * a ShapeLayout.Shape, converted to inches, scaled and offset, and appended to the caller's list.
 * The first circle also sets the tube diameter if the caller passed 0. Returns the unit the file
 * declared, or LightYears after an error message.
 */
using System;
using devDept.Eyeshot.Translators;
using devDept.Eyeshot.Entities;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TubeProUI.DataSources.FileImport
{
    public class DXF
    {
        public devDept.Geometry.linearUnitsType Read(string filename, ShapeLayout layout, double scale, double xOffset, double yOffset, ref List<ShapeLayout.Shape> shapes, ref double tubeOD, bool flipVert)
        {
            try
            {
                var tmpDraw = frmMain.self.vptTemp;

                // The scratch viewport is shared with the main form, so its layers, entities and
                // labels are emptied first; otherwise entities from an earlier import would be
                // converted again.
                tmpDraw.Units = devDept.Geometry.linearUnitsType.Meters;
                tmpDraw.Layers.Clear();
                tmpDraw.Entities.Clear();
                tmpDraw.Labels.Clear();

                ReadAutodesk rfa = new ReadAutodesk(filename);


                rfa.DoWork();
                rfa.AddToScene(tmpDraw);

                     tmpDraw.Units = devDept.Geometry.linearUnitsType.Inches;
                // The factor converts the file's own units to inches (25.4 mm to the inch). Files
                // in any unit other than millimeters or meters keep a factor of 1.
                double mult = 1;
               
                    if (rfa.Units == devDept.Geometry.linearUnitsType.Millimeters)
                    {
                        mult = 1 / 25.4;
                       
                    }
                    else if (rfa.Units == devDept.Geometry.linearUnitsType.Meters)
                    {
                        mult = 1000 / 25.4;
                      
                    }


                foreach (Entity ent in tmpDraw.Entities)
                    {
                        if (ent is Circle)
                        {
                            // tubeOD is passed by reference and set only while it is still 0, so
                            // the first circle decides it; it is the converted diameter in inches
                            // and is not multiplied by scale.
                            if (tubeOD == 0)
                            {
                                tubeOD = ((Circle)ent).Radius * 2 * mult;
                            }

                            ShapeLayout.Shape s = new ShapeLayout.Shape();
                            // X adds the scaled offset while Y subtracts it. Example: xOffset 1,
                            // scale 2 and a first vertex at X 50.8 mm give 1×2 + 2×2 = 6. With
                            // flipVert the whole Y, offset included, changes sign.
                            s.X = xOffset * scale + ((Circle)ent).Vertices[0].X * mult * scale;
                            s.Y = -yOffset * scale + ((Circle)ent).Vertices[0].Y * mult * scale;
                            if (flipVert)
                            {
                                s.Y = -s.Y;
                            }

                            s.Radius = ((Circle)ent).Radius * mult * scale;

                            shapes.Add(s);
                        }
                    }

                return rfa.Units;
            }
            catch (System.Exception XE)
            {
                MessageBox.Show("Error Reading DXF:" + XE.Message + Environment.NewLine + XE.InnerException);
                return devDept.Geometry.linearUnitsType.LightYears;
            }
        }

    }



}
