/*
 * Reads and writes tube lists as text. WriteONDT writes a comma-separated header and then one "i,"
 * line per tube. WriteCS writes a fixed-width entry table. ReadONDT maps the row/column pairs in a
 * tube list back onto existing shapes. For every shape, the row and column come from the index
 * pair that belongs to its RowDirection, and Grid uses the assigned indices just as Assigned does.
 * A file read back therefore matches tubes only when each shape's current RowDirection picks the
 * same pair that was written.
 */
using System.Collections.Generic;

using System.IO;
using TubeProUI;
using System;
using static TubeProUI.ShapeLayout;

namespace FileImportExport.Types
{
    public class LST
    {
        /// <summary>
        /// Returns the shapes from the given list whose row/column pair appears in the file, in
        /// file order. A shape is added once for each matching line, so a pair listed twice adds it
        /// twice. A pair that no shape has adds nothing.
        /// </summary>
        public List<Shape> ReadONDT(string filename, List<Shape> shapes)
        {
            List<Shape> s = new List<Shape>();
            TextReader f = new StreamReader(filename);

            /// skip file name, date and other headers - forget about these lines for now 
            String line = f.ReadLine();
            line = f.ReadLine();
            line = f.ReadLine();
            line = f.ReadLine();
            line = f.ReadLine();
            line = f.ReadLine();
            line = f.ReadLine();
            line = f.ReadLine();
            line = f.ReadLine();
            line = f.ReadLine();
            line = f.ReadLine();
            line = f.ReadLine();
            line = f.ReadLine();
            line = f.ReadLine();
            line = f.ReadLine();
            // This sixteenth read lands on the first tube line, because WriteONDT writes fifteen
            // header lines, from "file" through "begin, Tubes". The loop below ends only on the
            // exact text "end, tubes", with case and spacing as written, which WriteONDT writes as
            // its last line.
            line = f.ReadLine();
            //
            while (line != "end, tubes")
            {
                int r = 0; int c = 0;
                string[] values = line.Split(',');
                // A line from WriteONDT such as i,"A",3,7,"",0,-1,"" splits into 8 fields, which
                // puts the row at field 2 and the column at field 3. Any other field count is read
                // with the row at field 1 and the column at field 2.
                if (values.Length == 8)
                {
                    r = Convert.ToInt32(values[2]);
                    c = Convert.ToInt32(values[3]);
                }
                else
                {
                    r = Convert.ToInt32(values[1]);
                    c = Convert.ToInt32(values[2]);
                }

                // Each shape is tested against the pair using the indices of its own RowDirection.
                // Grid and Assigned both compare the assigned indices.
                foreach (Shape ss in shapes)
                {
                    switch (ss.RowDirection)
                    {
                        case RowDirectionEnum.ByDirection:
                            {
                                if (ss.DirectedRowIndex == r && ss.DirectedTubeIndex == c)
                                {
                                    s.Add(ss);
                                }
                            }
                            break;
                        case RowDirectionEnum.Circular:
                            {
                                if (ss.CircRowIndex == r && ss.CircShapeIndex == c)
                                {
                                    s.Add(ss);
                                }
                            }
                            break;
                        case RowDirectionEnum.Ordered:
                            {
                                if (ss.OrderedRowIndex == r && ss.OrderedShapeIndex == c)
                                {
                                    s.Add(ss);
                                }
                            }
                            break;
                        case RowDirectionEnum.Grid:
                        case RowDirectionEnum.Assigned:
                            {
                                if (ss.AssignedRowIndex == r && ss.AssignedTubeIndex == c)
                                {
                                    s.Add(ss);
                                }
                            }
                            break;
                        case RowDirectionEnum.Horizontal:
                            {
                                if (ss.RowIndex == r && ss.RowTubeIndex == c)
                                {
                                    s.Add(ss);
                                }
                            }
                            break;
                        case RowDirectionEnum.Vertical:
                            {
                                if (ss.ColIndex == r && ss.ColTubeIndex == c)
                                {
                                    s.Add(ss);
                                }
                            }
                            break;

                    }

                }

                line = f.ReadLine();
            }
            f.Close();


            return s;

        }

        /// <summary>
        /// Writes the header, then one tube line per shape in list order, then the "end, tubes"
        /// line that ReadONDT stops at.
        /// </summary>
        public void WriteONDT(string filename, List<Shape> shapes, bool writeZoneData, bool useStartNumber)
        {
            TextWriter f = new StreamWriter(filename);

            /// file header - again this is just guess work, we can't find any exhaustive documentation 
            /// on the overall structure of these files.

            f.WriteLine("file ,\"" + Path.GetFileName(filename) + "\"");
            // These header values are the same fixed text in every file; only the file name and
            // the editmode line vary.
            f.WriteLine("Date , 39736.58191");
            f.WriteLine("Contents , mvinspection");
            f.WriteLine("Version , 3");
            f.WriteLine("begin , header");
            f.WriteLine("client , \"Client1\"");
            f.WriteLine("site , \"Site1\"");
            f.WriteLine("exchanger , \"Exchanger1\"");
            f.WriteLine("Section , \"Section1\"");
            f.WriteLine("campaign , \"Campaign1\"");
            f.WriteLine("start , 39984.000000");
            f.WriteLine("stop, 39736.581910");
            
            // It was edit mode switch modified to create zone and section name to array correctly
            if(writeZoneData)
            {
                    f.WriteLine("editmode,\"EditModeZoneRowCol\"");
            }
            else
            {
                    f.WriteLine("editmode,\"EditModeRowCol\"");
            }
            f.WriteLine("end, header");
            f.WriteLine("begin, Tubes");

            // Both offsets stay 0, so each written index equals the shape's own index.
            int inc_r = 0;
            int inc_c = 0;

            /// body of file ... tube list
            foreach (Shape s in shapes)
            {
                int r = 0; int c = 0;
                // Grid shares the assigned row and tube indices with Assigned, which is the same
                // pairing ReadONDT uses for it.
                switch (s.RowDirection)
                {
                    case RowDirectionEnum.ByDirection:
                        {
                            r = s.DirectedRowIndex;
                            c = s.DirectedTubeIndex;
                        }
                        break;
                    case RowDirectionEnum.Circular:
                        {
                            r = s.CircRowIndex;
                            c = s.CircShapeIndex;
                        }
                        break;
                    case RowDirectionEnum.Ordered:
                        {
                            r = s.OrderedRowIndex;
                            c = s.OrderedShapeIndex;
                        }
                        break;
                    case RowDirectionEnum.Assigned:
                        {
                            r = s.AssignedRowIndex;
                            c = s.AssignedTubeIndex;
                        }
                        break;
                    case RowDirectionEnum.Horizontal:
                        {
                            r = s.RowIndex ;
                            c = s.RowTubeIndex ;
                        }
                        break;
                    case RowDirectionEnum.Vertical:
                        {
                            r = s.ColIndex ;
                            c = s.ColTubeIndex;
                        }
                        break;
                    case RowDirectionEnum.Grid:
                        {
                            r = s.AssignedRowIndex;
                            c = s.AssignedTubeIndex;
                        }
                        break;

                }
                // For section "A", row 3, tube 7 with zone data, this gives i,"A",3,7,"",0,-1,"".
                // Without zone data the section is written as "", so the line still has 8 fields.
                string strLine = "i,\"" + ((writeZoneData) ? s.SectionName : "") + "\"," + (r + inc_r).ToString() + "," + (c + inc_c).ToString() + ",\"\",0,-1,\"\"";
                f.WriteLine(strLine);

            }

            /// tail 
            f.WriteLine("end, tubes");



            f.Close();
        }

        /// <summary>
        /// Writes a plain table: a comment header with the path and the current local time, a "!"
        /// line, a column title, then one entry per shape, numbered from 1 in list order.
        /// </summary>
        public void WriteCS(string filename, List<Shape> shapes, bool useStartNumber)
        {
            TextWriter f = new StreamWriter(filename);
            f.WriteLine("# File " + filename);
            f.WriteLine("# Date " + System.DateTime.Now);
            f.WriteLine("!");
            f.WriteLine("# ENTRY  SEC  ROW  COL");
            int inc_r = 0;
            int inc_c = 0;
            // Entry counter; it starts at 1 and rises by one per shape, whatever the shape's row
            // or column.
            int n = 1;
            foreach (Shape s in shapes)
            {
                int r = 0; int c = 0;
                // Uses the same index choice per RowDirection as WriteONDT, Grid included.
                switch (s.RowDirection)
                {
                    case RowDirectionEnum.ByDirection:
                        {
                            r = s.DirectedRowIndex ;
                            c = s.DirectedTubeIndex ;
                        }
                        break;
                    case RowDirectionEnum.Circular:
                        {
                            r = s.CircRowIndex;
                            c = s.CircShapeIndex ;
                        }
                        break;
                    case RowDirectionEnum.Ordered:
                        {
                            r = s.OrderedRowIndex ;
                            c = s.OrderedShapeIndex ;
                        }
                        break;
                    case RowDirectionEnum.Assigned:
                        {
                            r = s.AssignedRowIndex ;
                            c = s.AssignedTubeIndex ;
                        }
                        break;
                    case RowDirectionEnum.Horizontal:
                        {
                            r = s.RowIndex ;
                            c = s.RowTubeIndex ;
                        }
                        break;
                    case RowDirectionEnum.Vertical:
                        {
                            r = s.ColIndex;
                            c = s.ColTubeIndex ;
                        }
                        break;
                    case RowDirectionEnum.Grid:
                        {
                            r = s.AssignedRowIndex;
                            c = s.AssignedTubeIndex;
                        }
                        break;

                }
                // Columns are padded to 7, 5, 5 and 5 characters, so entry 1 in section "A" at row
                // 3, tube 12 becomes "1      A    3    12   ". PadRight never truncates, so a
                // value as wide as its column or wider runs straight into the next one.
                // SectionName is written for every shape.
                string strLine = n.ToString().PadRight(7) + s.SectionName.PadRight(5) + (r + inc_r).ToString().PadRight(5) + (c + inc_c).ToString().PadRight(5);
                f.WriteLine(strLine);
                n++;
            }



            f.Close();
        }

    }
}
