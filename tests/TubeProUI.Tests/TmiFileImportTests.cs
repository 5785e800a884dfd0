/*
 * Builds TMI project and report files byte by byte in memory and checks what TMIProjectFile,
 * Legend, ProjectReport and ProjectFile make of them. The nested Writer fixes the format the tests
 * produce: little-endian floats, ints and shorts, fixed 256-byte ASCII text fields, and
 * length-prefixed name/value variables. MakeFile composes a whole file with one section, one row
 * of two tubes and one job variable; WriteTube writes each tube record, and Read passes the bytes
 * to ReadBinaryFile_Num. Later tests append a bundle block or write a category text file, an RTF
 * template or a packed workbook, then assert on the parsed objects or the files written.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using TmiFileImport;
using Xunit;

namespace TubeProUI.Tests
{
    /// <summary>
    /// Reads TMI project files that the tests write in the layout TMIProjectFile reads.
    /// </summary>
    public class TmiFileImportTests
    {
        private class Writer
        {
            public readonly MemoryStream Stream = new MemoryStream();
            private readonly BinaryWriter bw;

            public Writer() { bw = new BinaryWriter(Stream); }

            public void F(float v) { bw.Write(v); }
            public void I(params int[] values) { foreach (int v in values) bw.Write(v); }
            public void H(short v) { bw.Write(v); }
            /// <summary>
            /// Text fields are a fixed 256 bytes padded on the right with spaces, so "Job 17"
            /// becomes 6 letters followed by 250 spaces.
            /// </summary>
            public void S(string s) { bw.Write(Encoding.ASCII.GetBytes(s.PadRight(256))); }
            public void Var(string name, string value)
            {
                // Each variable is written as an int length and a zero int followed by the raw
                // ASCII bytes, first for the name and then for the value.
                I(name.Length, 0); bw.Write(Encoding.ASCII.GetBytes(name));
                I(value.Length, 0); bw.Write(Encoding.ASCII.GetBytes(value));
            }
        }

        /// <summary>
        /// Writes one tube record. Variables come in name/value pairs, and their count is written
        /// as half the array's length.
        /// </summary>
        private static void WriteTube(Writer w, int index, int row, int tube, float x, float y, bool visible, string code, params string[] variables)
        {
            // Visibility is written as a short, 1 or 0. The row is written twice after the index.
            w.F(0); w.I(index, row, row, tube, 0); w.F(x); w.F(y); w.I(0); w.H((short)(visible ? 1 : 0));
            // The code occupies one 256-byte field; the first test writes it in double quotes and
            // expects them gone on reading.
            w.F(0.75f); w.I(0); w.S(code); w.S("a comment"); w.S("North");
            w.F(42f); w.F(0.065f); w.F(0); w.F(0); w.I(0, 0, 0, 0); w.H(0);
            w.I(variables.Length / 2);
            for (int i = 0; i < variables.Length; i += 2)
            {
                w.Var(variables[i], variables[i + 1]);
            }
            // The 7 in this trailing block is what the first test reads back as the tube's
            // ColTubeIndex.
            w.I(0, 0, 7, 0, 0, 0, 0, 0, 0, 0);
        }

        /// <summary>
        /// Produces a complete file with one section named sectionName. The version decides whether
        /// an extra short follows the header, and rowNumberOrder is written into the section
        /// record.
        /// </summary>
        private static byte[] MakeFile(float version, int rowNumberOrder, string sectionName = "North")
        {
            Writer w = new Writer();
            w.F(version);
            w.I(1);
            // Thirteen header strings in order. The first is read back as JobTitle, and the second
            // float after them as WallRedHighRange.
            foreach (string s in new[] { "Job 17", "Client", "Location", "Area", "E-101", "Steel", "Size", "ET", "Analyst", "2020-01-01", "Company", "Address", "Phone" })
            {
                w.S(s);
            }
            w.F(10f); w.F(20f); w.S("");
            // Only version 1.4755 carries this short, which the second test reads back as
            // UseConnectionString being set.
            if (version == 1.4755f)
            {
                w.H(1);
            }
            w.I(1);
            // one section
            w.F(0); w.S("description"); w.F(15f); w.S("#" + sectionName); w.I(0);
            for (int i = 0; i < 7; i++) w.F(0);
            // The 3 here is read back as the section's Index.
            w.I(3); w.F(1f); w.F(2f); w.F(0.75f); w.F(60f); w.F(1f); w.F(0.9f);
            w.I(0, 0, 0); w.H(0);
            w.I(0, 0, 0, 0, 0, 0, 0);
            w.I(0, 1, 1, 0);
            // rowNumberOrder is the first value of this block; the first test passes 1 and expects
            // it on the section.
            w.I(rowNumberOrder, 0, 1, 1, 0);
            w.H(0); w.H(0); w.I(0); w.F(0); w.F(0.065f);
            w.I((int)T45Layout.TubefieldType.Regular); w.S(""); w.F(0); w.H(0); w.H(1); w.I(2); w.H(0);
            w.I(1);
            // one row of two tubes
            w.F(0); w.I(0, 5, 0, 0); w.F(1f); w.F(2f); w.F(0); w.F(0); w.I(0); w.I(2);
            // Tube 1 is visible and has two variable pairs; tube 2 is hidden and has none.
            WriteTube(w, 0, 5, 1, 1f, 2f, true, "\"DNT\"", "Volts", "2.5", "OD", "X");
            WriteTube(w, 1, 5, 2, 2f, 2f, false, "NDD");
            w.I(0); w.I(0);
            // job variables
            w.I(1);
            // The single job variable "Unit" is read back under the key "Job Information.Unit".
            w.Var("Unit", "Unit 4");
            return w.Stream.ToArray();
        }

        private static TMIProjectFile Read(byte[] data, out bool ok)
        {
            TMIProjectFile tmi = new TMIProjectFile();
            using (BinaryReader br = new BinaryReader(new MemoryStream(data)))
            {
                // ok holds ReadBinaryFile_Num's result; the reader is disposed before the parsed
                // object is returned.
                ok = tmi.ReadBinaryFile_Num(br);
            }
            return tmi;
        }

        [Fact]
        public void ReadBinaryFile_Num_ReadsJobLayoutTubesAndVariables()
        {
            TMIProjectFile tmi = Read(MakeFile(1.3f, 1), out bool ok);

            Assert.True(ok);
            Assert.Equal("Job 17", tmi.JobTitle);
            Assert.Equal(20f, tmi.WallRedHighRange);
            T45Layout.Section section = Assert.Single(tmi.Layout.Sections);
            Assert.Equal("North", section.Name);
            Assert.Equal(3, section.Index);
            Assert.Equal(1, section.RowNumberOrder);
            Assert.True(section.RowsAreVertical);
            T45Layout.Row row = Assert.Single(section.Rows);
            Assert.Equal(5, row.RowIndex);
            Assert.Equal(2, row.Tubes.Count);
            T45Layout.Tube tube = row.Tubes[0];
            Assert.True(tube.Visible);
            Assert.False(row.Tubes[1].Visible);
            Assert.Equal("DNT", tube.Code);
            Assert.Equal(7, tube.ColTubeIndex);
            T45Layout.Defect defect = Assert.Single(tube.Defects);
            // The first tube's variables yield a single defect, with volts 2.5 taken from "Volts"
            // and its side, row and column matching tube 1 of row 5.
            Assert.Equal(2.5f, defect.Volts);
            Assert.Equal(1, defect.Side);
            Assert.Equal(5, defect.Row);
            Assert.Equal(1, defect.Col);
            Assert.Equal("Unit 4", tmi.Variables["Job Information.Unit"].Value);
            // Header fields are also exposed as variables under upper-case keys.
            Assert.Equal("Job 17", tmi.Variables["JOB INFORMATION.JOB TITLE"].Value);
        }

        [Fact]
        public void ReadBinaryFile_Num_Version14755_ReadsTheConnectionFlag()
        {
            TMIProjectFile tmi = Read(MakeFile(1.4755f, 0), out bool ok);

            Assert.True(ok);
            Assert.True(tmi.UseConnectionString);
            Assert.Equal("North", Assert.Single(tmi.Layout.Sections).Name);
        }

        [Fact]
        public void ReadBinaryFile_Num_TruncatedFile_ReturnsFalse()
        {
            byte[] data = MakeFile(1.3f, 0);
            // Keeps only the first half of the bytes, so the reader runs out partway through; the
            // test expects false back rather than an exception.
            Array.Resize(ref data, data.Length / 2);

            Read(data, out bool ok);

            Assert.False(ok);
        }

        [Fact]
        public void LoadCategoryFile_MakesCountersForCodesAndPercentBandsAndTheTotals()
        {
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, new[]
            {
                "2", "", "3", "1", "", "2",
                "1", "", "PLG", "clrred", "Plugged", "0", "0", "P", "1", "1", "",
                "2", "", "", "255", "20-40%", "20", "40", "", "0", "0", "",
                "", "", "", "", "Tube Count", "Total Tested", ""
            });

            // These lines build a legend of 3 rows and 4 base items. Item 1 is a macro subtracting
            // Plugged from INSPECTED, item 2 a condition on code PLG, and item 3 a percent band
            // from 20 up to but not including 40.
            GUI.Legend legend = new Legend().LoadCategoryFile(file, new Project(true));

            Assert.NotNull(legend);
            Assert.Equal(3, legend.NumRows);
            Assert.Equal(4, legend.BaseItems.Count);
            Assert.Equal("[INSPECTED]-[Plugged]", ((RENREDOR.Classes.Objects.Macro)legend.BaseItems[1].Item).Script);
            Assert.Equal("[Code] ='PLG'", legend.BaseItems[2].Item.Conditions);
            Assert.StartsWith("([Percent] >= 20 And [Percent] < 40)", legend.BaseItems[3].Item.Conditions);
        }

        [Fact]
        public void ProcessDocxProjectReport_TurnsBracketedNamesIntoProjectOrLegendFields()
        {
            Project project = new Project(true);
            Globals.Project = project;
            // The legend is renamed so its fields are addressed by that name, which appears
            // upper-cased in the output field codes.
            GUI.Legend legend = project.AddLegend((GUI.Legend)null, true);
            legend.Name = "T45ProjectVariableLegend";
            legend.AddCodeCounter("Hot Tubes", "PLG");
            string rtf = Path.GetTempFileName();
            // The RTF holds a job variable, a legend counter name and a name with a leading #;
            // ProcessDocxProjectReport rewrites the file in place.
            File.WriteAllText(rtf, @"{\rtf1 Unit: [Job Information.Unit Name]\par Hot: [Hot Tubes]\par Kept: [#Note]\par}");

            Assert.True(new ProjectReport().ProcessDocxProjectReport("", rtf));

            string text = File.ReadAllText(rtf);
            // Job Information.Unit Name becomes a PRJ field on Project with the space turned into
            // an underscore; Hot Tubes matches the legend's counter and becomes a LEGENDBASEITEM
            // field.
            Assert.Contains("DOCVARIABLE CALC PRJ Project!Unit_Name", text);
            Assert.Contains("DOCVARIABLE CALC LEGENDBASEITEM T45PROJECTVARIABLELEGEND!Hot_Tubes", text);
            // After escaped brackets are removed, no [ may remain, so every bracketed name, the #
            // one included, has been replaced.
            Assert.DoesNotContain("[", text.Replace("\\[", ""));
        }

        [Fact]
        public void ReadBinaryFile_Num2_Version14751_ReadsTheBundleAndItsWholeBlock()
        {
            byte[] head = MakeFile(1.4751f, 0);
            Writer w = new Writer();
            w.Stream.Write(head, 0, head.Length);
            // Four shorts follow the header before the bundle block.
            w.H(0); w.H(0); w.H(0); w.H(0);
            // bundle: U-tube flag, shell, tube length, tubesheet, baffles, nozzles, view
            w.F(0); w.H(1); w.F(30f); w.F(240f); w.F(2f); w.F(32f);
            w.I(1, 6); w.F(0.5f); w.F(10f); w.F(36f); w.F(10f); w.F(29f);
            w.I(1, 0); w.F(0.25f); w.F(0.25f);
            w.I(2, 1); w.F(8f); w.F(6f); w.I(0, 0, 1); w.F(5f); w.F(5f);
            w.F(0); w.F(0); w.F(0); w.F(0);
            w.I(2); w.F(1f); w.F(2f);
            w.I(0);
            TMIProjectFile tmi = new TMIProjectFile();
            using (BinaryReader br = new BinaryReader(new MemoryStream(w.Stream.ToArray())))
            {
                Assert.True(tmi.ReadBinaryFile_Num(br));
                // Num2 continues on the same reader from where Num stopped, so the two calls must
                // be made in this order.
                tmi.ReadBinaryFile_Num2(br);

                // Position equal to length shows that Num2 consumed the appended bytes exactly,
                // neither stopping short nor reading past them.
                Assert.Equal(br.BaseStream.Length, br.BaseStream.Position);
            }
            // U-tube from the short 1, tube length 240 and 6 baffles are the values written in the
            // bundle block above.
            Assert.True(tmi.Layout.TubeBundle.IsUtube);
            Assert.Equal(240f, tmi.Layout.TubeBundle.TubeLength);
            Assert.Equal(6, tmi.Layout.TubeBundle.BaffleNumBaffles);
            Assert.Equal(-1, tmi.CustomerIndex);
        }

        [Fact]
        public void PopulateProject_CaseFileWithoutReportTemplate_LoadsLayoutAndData()
        {
            TMIProjectFile tmi = Read(MakeFile(1.3f, 1), out _);
            string outPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            using (frmMain main = new frmMain())
            {
                // populateProject is non-public, so it is reached by reflection. It is invoked on
                // Globals.Project as it stands once frmMain has been constructed.
                MethodInfo populateProject = typeof(ProjectFile).GetMethod("populateProject", BindingFlags.NonPublic | BindingFlags.Instance);
                populateProject.Invoke(new ProjectFile(), new object[] { Globals.Project, tmi, outPath });

                RENREDOR.TubePro.Classes.Section section = Globals.Project.Layout.Section("North");
                // Two tubes were written but only the first is visible, so the section counts 1
                // tube while its data rows still hold both codes.
                Assert.Equal(1, section.TubeCount);
                Assert.Equal(new[] { "DNT", "NDD" }, section.DataSource.dataTable.Rows.Cast<System.Data.DataRow>().Select(r => r["Code"].ToString()));

                // A section without a name is not found for its data rows: the import fails, so
                // ReadCaseFile reports it, instead of dropping the rows.
                TMIProjectFile nameless = Read(MakeFile(1.3f, 1, ""), out _);
                // Reflection wraps any exception thrown inside populateProject in a
                // TargetInvocationException.
                Assert.Throws<TargetInvocationException>(() => populateProject.Invoke(new ProjectFile(), new object[] { Globals.Project, nameless, outPath }));
            }
        }

        [Fact]
        public void ProcessXlsProjectReport_CompressesTheImagesOfTheSavedReport()
        {
            Project project = new Project(true);
            Globals.Project = project;
            GUI.Legend legend = project.AddLegend((GUI.Legend)null, true);
            string outPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            string xls = Path.Combine(outPath, "template.xls");
            // Saves an empty workbook in the Excel 8 format to act as the report template.
            SpreadsheetGear.Factory.GetWorkbookSet().Workbooks.Add().SaveAs(xls, SpreadsheetGear.FileFormat.Excel8);
            byte[] workbook = File.ReadAllBytes(xls);
            Writer w = new Writer();
            // The .prt file holds a float, a zero int and the workbook's byte length, followed by
            // the workbook bytes themselves.
            w.F(1f); w.I(0, workbook.Length); w.Stream.Write(workbook, 0, workbook.Length);
            string prt = Path.Combine(outPath, "ImportedProjectReport.prt");
            File.WriteAllBytes(prt, w.Stream.ToArray());
            TMIProjectFile tmi = new TMIProjectFile();

            Assert.True(new ProjectReport().ProcessXlsProjectReport(outPath, prt, ref tmi, ref tmi.Variables, ref legend));

            // compressXlsImages writes the workbook back as XLSX (a zip package, "PK")
            byte[] saved = File.ReadAllBytes(Path.Combine(outPath, "projectreport.xls"));
            Assert.Equal("PK", Encoding.ASCII.GetString(saved, 0, 2));
            // An .xlsx file is also left in the output folder alongside the rewritten
            // projectreport.xls.
            Assert.True(File.Exists(Path.Combine(outPath, "projectreport.xlsx")));
        }
    }
}
