/*
 * Tests the writers and readers in FileImportExport.Types (LST tube lists, DXF circle output and
 * MAP files), each through a temporary file. The MAP tests read back with
 * DataSources.FileImport.MAPTubes, so the writer's output is checked against the importer rather
 * than against fixed bytes.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using FileImportExport.Types;
using Xunit;
using static TubeProUI.ShapeLayout;

namespace TubeProUI.Tests
{
    public class FileImportExportTests
    {
        [Fact]
        public void LST_WriteONDTThenReadONDT_FindsTheListedTubesByTheirOwnDirection()
        {
            // Each shape is identified by the index pair its RowDirection selects: row and tube
            // for Horizontal, column and column-tube for Vertical, assigned row and tube for
            // Assigned.
            Shape byRow = new Shape { RowDirection = RowDirectionEnum.Horizontal, RowIndex = 3, RowTubeIndex = 7 };
            Shape byColumn = new Shape { RowDirection = RowDirectionEnum.Vertical, ColIndex = 2, ColTubeIndex = 5 };
            Shape assigned = new Shape { RowDirection = RowDirectionEnum.Assigned, AssignedRowIndex = 4, AssignedTubeIndex = 1 };
            Shape notListed = new Shape { RowDirection = RowDirectionEnum.Horizontal, RowIndex = 3, RowTubeIndex = 8 };
            string file = Path.GetTempFileName();

            new LST().WriteONDT(file, new List<Shape> { byRow, byColumn, assigned }, true, false);
            List<Shape> found = new LST().ReadONDT(file, new List<Shape> { notListed, assigned, byColumn, byRow });

            // notListed shares row 3 with byRow but not its tube index, so it is not matched; the
            // result follows the file's order, not the order of the candidate list.
            Assert.Equal(new[] { byRow, byColumn, assigned }, found);
        }

        [Fact]
        public void DXF_Write_PlacesOneCirclePerShapeWithOffsetThenScale()
        {
            string file = Path.GetTempFileName();

            new DXF().Write(file, new List<Shape> { new Shape { X = 5, Y = 1, Radius = 1.5 } }, 2.0, 10, 20);

            string[] lines = File.ReadAllLines(file);
            // For X 5, Y 1 and radius 1.5 with scale 2 and offsets 10 and 20: x = (5 + 10) × 2 =
            // 30, y = −(1 + 20) × 2 = −42 and radius = 1.5 × 2 = 3; parsing with the current
            // culture expects the writer to format numbers that way.
            Assert.Equal("CIRCLE", lines[5]);
            Assert.Equal(30.0, double.Parse(lines[9], CultureInfo.CurrentCulture));
            Assert.Equal(-42.0, double.Parse(lines[11], CultureInfo.CurrentCulture));
            Assert.Equal(3.0, double.Parse(lines[15], CultureInfo.CurrentCulture));
            Assert.Equal("ENDSEC", lines[lines.Length - 1]);
        }

        [Fact]
        public void MAP_WrittenByTheWriter_ReadsBackTheSameTubes()
        {
            Project project = new Project(true);
            for (int r = 1; r <= 3; r++)
            {
                for (int t = 1; t <= 4; t++)
                {
                    project.ShapeLayout.Shapes.Add(new Shape { RowIndex = r, RowTubeIndex = t, ColIndex = t, X = t * 10, Y = r * 10, Radius = 2, SectionName = "" });
                }
            }
            string file = Path.GetTempFileName();

            new MAP().Write(file, project, "", false, 2);
            List<Shape> read = new DataSources.FileImport.MAPTubes().Read(file, new Project(true).ShapeLayout, 0, 0);

            // The key RowIndex × 100 + ColIndex (row 2, column 3 gives 203) compares all twelve
            // tubes and their order.
            Assert.Equal(project.ShapeLayout.Shapes.Select(s => s.RowIndex * 100 + s.ColIndex), read.Select(s => s.RowIndex * 100 + s.ColIndex));
        }

        [Fact]
        public void MAP_SectionWithoutTubes_WritesAMapWithNoTubes()
        {
            Project project = new Project(true);
            project.ShapeLayout.Shapes.Add(new Shape { RowIndex = 1, RowTubeIndex = 1, X = 10, Y = 10, Radius = 2, SectionName = "A" });
            string file = Path.GetTempFileName();

            // Write reports success for a section with no shapes, and the file still reads as a
            // MAP with no tubes.
            Assert.True(new MAP().Write(file, project, "B", false, 1));

            Assert.Empty(new DataSources.FileImport.MAPTubes().Read(file, new Project(true).ShapeLayout, 0, 0));
        }

        [Fact]
        public void LST_WriteCS_ListsEntrySectionRowAndTubeInFixedColumns()
        {
            string file = Path.GetTempFileName();

            new LST().WriteCS(file, new List<Shape>
            {
                new Shape { SectionName = "A", RowDirection = RowDirectionEnum.Horizontal, RowIndex = 3, RowTubeIndex = 7 },
                new Shape { SectionName = "B", RowDirection = RowDirectionEnum.Vertical, ColIndex = 12, ColTubeIndex = 4 }
            }, false);

            string[] lines = File.ReadAllLines(file);
            Assert.Equal("# ENTRY  SEC  ROW  COL", lines[3]);
            // Entry numbers start at 1 and are padded to seven characters, the other fields to
            // five, left-aligned; the Vertical shape lists its column and column-tube index.
            Assert.Equal("1      A    3    7    ", lines[4]);
            Assert.Equal("2      B    12   4    ", lines[5]);
        }
    }
}
