/*
 * Writes the layout as a little-endian binary MAP file. The file holds a fixed header that mixes
 * layout dimensions with constant fields, then one record per row with its tube records after it,
 * a column table, per-row float fields, a numbering flag and finally tube/row index pairs. Write
 * drives this order and hands each row to writeRowData, which calls writeTubeData for every tube.
 * Positions are shifted by the negated minimum tube X and Y, then multiplied by the project's
 * ImageScale.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using TubeProUI;
using static TubeProUI.ShapeLayout;

namespace FileImportExport.Types
{
    public class MAP
    {
        /// <summary>
        /// write a MAP file, scale / dx / dy converts from TubeProDrawing coords to real mm coords 
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="project"></param>
        /// <param name="sectionName"></param>
        /// <param name="selectedOnly"></param>
        /// <param name="selectionType"> 0 is selected tube(s), 1 is a section /  </param>
        /// <returns></returns>
        public bool Write(string filename, Project project, string sectionName, bool selectedOnly, int selectionType)
        {

            using (BinaryWriter bw = new BinaryWriter(File.Open(filename, FileMode.Create)))
            {
                // Negating the minimum moves the leftmost and lowest tube to 0. For example, with
                // MinTubeX = -12.5, a tube at X = -10 is written at (-10 + 12.5) × scale = 2.5 ×
                // scale.
                double dx = project.ShapeLayout.MinTubeX * -1;
                double dy = project.ShapeLayout.MinTubeY * -1;
                double scale = project.ImageScale;

                short si_temp = 0;
                int i_temp = 0;
                float f_temp = 0.0f;
                char[] a = new char[256];


                // version 
                bw.Write(FileVersion);
                // Each 256-element array of '\0' goes through BinaryWriter's default UTF-8
                // encoding, so it takes 256 bytes.
                a = new char[256];
                bw.Write(a);
                f_temp = 222.0f;
                bw.Write(f_temp);
                a = new char[256];
                bw.Write(a);
                i_temp = 1;
                bw.Write(i_temp);
                bw.Write(f_temp);
                bw.Write(f_temp);
                bw.Write(f_temp);
                bw.Write(f_temp);
                bw.Write(f_temp);
                bw.Write(f_temp);
                f_temp = 123.0f;
                bw.Write(f_temp);
                i_temp = 2;
                bw.Write(i_temp);
                bw.Write(f_temp);
                bw.Write(f_temp);

                f_temp = Convert.ToSingle(project.ShapeLayout.OD);
                bw.Write(f_temp);
                f_temp = Convert.ToSingle(project.ShapeLayout.TubePattern);
                bw.Write(f_temp);
                f_temp = Convert.ToSingle(project.ShapeLayout.TubePitch);
                bw.Write(f_temp);
                f_temp = Convert.ToSingle(project.ShapeLayout.HorzPitch);
                bw.Write(f_temp);

                // i_temp holds 2 here and for every int written up to the 234 below. The two
                // floats written after the two shorts still carry HorzPitch from f_temp.
                bw.Write(i_temp);


                // Rows.Count and Shapes.Count describe the whole layout, even when the row data
                // further down covers only a selection or a section.
                bw.Write(project.ShapeLayout.Rows.Count);
                bw.Write(project.ShapeLayout.Shapes.Count);
                bw.Write(si_temp);

                bw.Write(i_temp);
                bw.Write(i_temp);
                bw.Write(i_temp);
                bw.Write(i_temp);
                bw.Write(i_temp);
                bw.Write(i_temp);
                bw.Write(i_temp);
                bw.Write(i_temp);
                bw.Write(i_temp);
                bw.Write(i_temp);
                bw.Write(i_temp);
                bw.Write(i_temp);
                bw.Write(i_temp);
                bw.Write(i_temp);
                bw.Write(i_temp);
                bw.Write(si_temp);
                bw.Write(si_temp);
                bw.Write(i_temp);
                bw.Write(f_temp);
                bw.Write(f_temp);
                // From here on the temporaries keep their last values: i_temp is 234, f_temp is
                // 123 and si_temp ends at 3. The tail of the file reuses these values, including
                // one 123 float per exported row.
                i_temp = 234;
                bw.Write(i_temp);
                a = new char[256];
                bw.Write(a);
                f_temp = 123.0f;
                bw.Write(f_temp);
                si_temp = 1;
                bw.Write(si_temp);
                si_temp = 2;
                bw.Write(si_temp);
                bw.Write(i_temp);
                si_temp = 3;
                bw.Write(si_temp);


                /// write row/ tube data, which rows / tubes we write depend on the current selection 
                /// if there is no selection, write out everything, otherwise write out the selected tube rows.
                /// 
                List<ShapeRow> shapeRows;
                // 0 takes the selected tubes grouped by row (every row when none is selected), 1
                // takes the rows of sectionName, and
                // any other value takes every row.
                if (selectionType == 0 && project.ShapeLayout.GetSelectedShapes(project.ShapeLayout.Shapes).Count > 0)
                {
                    shapeRows = project.ShapeLayout.SelectedTubesInRows();
                }
                else if (selectionType == 1)
                {
                    shapeRows = project.ShapeLayout.SectionRows(sectionName);
                }
                else
                {
                    shapeRows = project.ShapeLayout.Rows;
                }

                // The row count comes before the row records, which are numbered from 1 in list
                // order.
                int i = shapeRows.Count;
                bw.Write(i);

                for (i = 0; i < shapeRows.Count; i++)
                {
                    writeRowData(i + 1, bw, shapeRows[i], scale, dx, dy);
                }

                // The column table lists every layout column whatever the selection: the number is
                // written twice for each column from 1 to Count, followed by a 0.
                i = project.ShapeLayout.Columns.Count;
                bw.Write(i);
                for (i = 1; i <= project.ShapeLayout.Columns.Count; i++)
                {
                    bw.Write(i);
                    bw.Write(i);
                }

                i = 0;
                bw.Write(i);

                bw.Write(si_temp);
                bw.Write(si_temp);
                bw.Write(si_temp);
                bw.Write(si_temp);

                bw.Write(f_temp);
                bw.Write(f_temp);
                bw.Write(f_temp);
                bw.Write(f_temp);

                bw.Write(shapeRows.Count);

                for (i = 0; i < shapeRows.Count; i++)
                {
                    bw.Write(f_temp);
                }

                // With no rows the flag is written as 0. Only the first shape's RowDirection sets
                // this flag for the whole file.
                if (shapeRows.Count > 0 && shapeRows[0].Shapes[0].RowDirection == RowDirectionEnum.Assigned)
                {
                    // next two shorts are type flags for Num and S/O.
                    // -1 means [Row:Col].
                    // 0 Means rows and columns.

                    si_temp = -1;
                    bw.Write(si_temp);
                }
                else
                {
                    // next two shorts are type flags for Num and S/O.
                    // -1 means [Row:Col].
                    // 0 Means rows and columns.

                    si_temp = 0;
                    bw.Write(si_temp);
                }

                // Each tube is written as a (tube index, row index) pair of ints taken from its
                // assigned indices, whatever its RowDirection. With selectedOnly set, unselected
                // tubes are left out, so the pair count can be smaller than the tube counts in the
                // row records.
                foreach (ShapeRow r in shapeRows)
                {

                    foreach (Shape s in r.Shapes)
                    {
                        if (selectedOnly)
                        {
                            if (s.Selected)
                            {
                                bw.Write(s.AssignedTubeIndex);
                                bw.Write(s.AssignedRowIndex);
                            }
                        }
                        else
                        {
                            bw.Write(s.AssignedTubeIndex);
                            bw.Write(s.AssignedRowIndex);
                        }
                    }
                }
            }
            // Returns true whenever writing finishes; a failure to open or write the file throws
            // instead of returning false.
            return true;
        }


        /// <summary>
        /// write a row / col data structure to the output file.
        /// </summary>
        private void writeRowData(int index, BinaryWriter t, ShapeRow r, double scale, double dx, double dy)
        {
            // Requires a non-empty row. The row's index and position are taken from its first
            // shape, and its tube count is written twice before the tube records that follow.
            float g = 0.0f; int i = 0;
            /// write shape row info 
            t.Write(FileVersion);
            t.Write(index);
            t.Write(r.Shapes[0].RowIndex);
            t.Write(i);
            t.Write(i);
            t.Write((float)((r.Shapes[0].X + dx) * scale));
            t.Write((float)((r.Shapes[0].Y + dy) * scale ));
            t.Write(g);
            t.Write(g);
            t.Write(r.Shapes.Count);
            t.Write(r.Shapes.Count);
            for (int u = 0; u < r.Shapes.Count; u++)
            {
                writeTubeData(t, r.Shapes[u], scale, dx, dy);
            }
        }

        /// <summary>
        /// write a tube to the output file using the structure above
        /// </summary>
        private void writeTubeData(BinaryWriter tr, Shape t, double scale, double dx, double dy)
        {
            // Every tube record has the same byte size as long as the section name is ASCII. The
            // record is made of fixed ints, shorts and floats plus three 256-char blocks, and only
            // the last block carries the name.
            float g = 0.0f; int i = 0;
            short si = 0; 
            char[] a = new char[256];
            /// write tube info 
            tr.Write(FileVersion);

            // Indices are written in the order tube-in-row, row, row, tube-in-row, column; this
            // order is part of the record layout.
            tr.Write(t.RowTubeIndex);
            tr.Write(t.RowIndex);
            tr.Write(t.RowIndex );
            tr.Write(t.RowTubeIndex );
            tr.Write(t.ColIndex );

            tr.Write((float)((t.X + dx) * scale ));
            tr.Write((float)((t.Y + dy) * scale ));
            tr.Write(i);
            // si stays -1 from here, so the short written after the four zero ints is -1 as well.
            si = -1;
            tr.Write(si);

            // Writes the diameter in output units; for example, radius 1.5 at scale 10 writes 30.
            tr.Write((float)((t.Radius * 2.0) * scale));
            tr.Write(i);

            tr.Write(a);
            tr.Write(a);
            // The name is copied into the zeroed block after two empty blocks have been written. A
            // name longer than 256 characters makes CopyTo throw.
            t.SectionName.CopyTo(0, a, 0, t.SectionName.Length);
            tr.Write(a);


            tr.Write(g);
            tr.Write(g);
            tr.Write(g);
            tr.Write(g);

            tr.Write(i);
            tr.Write(i);
            tr.Write(i);
            tr.Write(i);
            tr.Write(si);

            i = 0;
            tr.Write(i);

            // The record ends with column, tube-in-column, column, then seven zero ints.
            tr.Write(t.ColIndex );
            tr.Write(t.ColTubeIndex );
            tr.Write(t.ColIndex );
            tr.Write(i);

            tr.Write(i); 
            tr.Write(i);
            tr.Write(i);
            tr.Write(i);
            tr.Write(i);
            tr.Write(i);
        }

        /// <summary>
        /// Written first in the file header and again at the start of every row record and every
        /// tube record, so changing it alters all three.
        /// </summary>
        public float FileVersion = 1.6f;

    }
}
