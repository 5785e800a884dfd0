/*
 * Imports a compressed case file into a Project. The file is decompressed to a temporary file and
 * read as one sequential binary stream; which blocks it holds depends on the file version, and
 * TMIProjectFile's ReadBinaryFile_Num* readers take turns with inline blocks on the same
 * BinaryReader. Embedded legends, report templates, attachments, drawings and RTF/DOCX documents
 * are written into the output folder, and names taken from the file go through CombineInside
 * before they become paths. Drawing, legend and report paths gathered while reading stay in
 * instance lists that populateProject uses afterwards. A mode flag then copies only the tube
 * layout, only the defect rows, or the whole project.
 */
using RENREDOR.TubePro.Classes;
using DevExpress.XtraEditors;
using GUI;
using RENREDOR;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TubeProUI;
using static TubeProUI.ShapeLayout;
using DevExpress.XtraReports.UI;

namespace TmiFileImport
{
    /// <summary>
    /// Carries state from ReadCaseFile into the population step through its three lists. The lists
    /// are only ever added to, so on a reused instance the entries from earlier imports stay in
    /// them.
    /// </summary>
    public class ProjectFile
    {
        /// <summary>
        /// Drawing templates in the order they appear in the file; populateProject passes each
        /// one's position to ProcessDrawing as its index.
        /// </summary>
        private List<template> drawings = new List<template>();

        /// <summary>
        /// Paths of the per-drawing legend files, one per drawing, in the same order as drawings;
        /// populateProject loads each as a project legend.
        /// </summary>
        private List<string> legends = new List<string>();

        /// <summary>
        /// RTF report paths, added only in full-import mode; the first one becomes the Main
        /// document and the others become extra DocX documents.
        /// </summary>
        private List<string> reports = new List<string>();

        /// <summary>
        /// Pairs the display name read from the file with the path of the .mdr file written for
        /// that drawing.
        /// </summary>
        private class template
        {
            public string filename;

            public string name;
        }

        /// <summary>
        /// Joins a file-supplied name to basePath, but throws IOException if the resolved result
        /// would fall outside basePath. This keeps names containing ".." or absolute paths from
        /// writing elsewhere.
        /// </summary>
        private static string CombineInside(string basePath, string name)
        {
            // A null or empty base is taken as the current directory.
            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath);
            string full = Path.GetFullPath(Path.Combine(baseFull, name));
            // The trailing separator stops a sibling folder from passing the check, for example
            // C:\out2\a against base C:\out. A name that resolves to the base directory itself
            // also fails, unless the base already ends in a separator.
            string prefix = baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()) ? baseFull : baseFull + Path.DirectorySeparatorChar;
            // The comparison ignores case. For example, base C:\out with "sub\a.dat" resolves to
            // C:\out\sub\a.dat and passes, while "..\a.dat" resolves to C:\a.dat and throws.
            if (!full.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException("Invalid file name in case file: " + name);
            }
            // The returned path is built from the original basePath and name, not the resolved
            // full path, so it stays relative when basePath is relative.
            return Path.Combine(basePath, name);
        }

        /// <summary>
        /// Reports end of data when the position has reached the length. If either value cannot be
        /// read, the exception counts as end of data, so callers skip the block instead of failing.
        /// </summary>
        private bool EOF(BinaryReader tr)
        {
            bool result;
            try
            {
                result = (tr.BaseStream.Position >= tr.BaseStream.Length);
            }
            catch
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Decompresses infile into outfile. Any exception is shown in a WPF message box and not
        /// rethrown, so the caller cannot tell from this method whether it worked.
        /// </summary>
        public void ExtractTMI(string infile, string outfile)
        {
            try
            {
                Compression compression = new Compression();
                compression.DecompressFile(infile, outfile);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Error importing:" + ex.Message, "TMI Decompression Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Reads the case file block by block in a fixed order and then fills project. It returns
        /// false if the geometry reader rejects the data and true once population has run. Any
        /// exception is caught, shown in a message box, and turned into false. txtMsg, when given,
        /// collects a progress log. populateMapOnly and populateDataOnly narrow which files are
        /// written and which population step runs.
        /// </summary>
        public bool ReadCaseFile(string filename, string outPath, Project project, TextBox txtMsg = null, bool populateMapOnly = false, bool populateDataOnly = false)
        {
            bool result;
            try
            {
                if (txtMsg != null)
                {
                    txtMsg.Text = "Translation started!" + Environment.NewLine;
                }
                int length = 0;
                int blockCount = 0;
                Path.GetTempPath();
                // GetTempFileName creates an empty file, and ExtractTMI overwrites it with the
                // decompressed stream.
                string tempFileName = Path.GetTempFileName();
                ExtractTMI(filename, tempFileName);
                TMIProjectFile tmiFile = new TMIProjectFile();
                using (BinaryReader br = new BinaryReader(File.Open(tempFileName, FileMode.Open)))
                {
                    if (txtMsg != null)
                    {
                        txtMsg.Text = txtMsg.Text + "Extracting geometry!" + Environment.NewLine;
                    }
                    // This must be the first read because it sets Layout and FileVersion, and
                    // every later version check depends on them.
                    if (!tmiFile.ReadBinaryFile_Num(br))
                    {
                        if (txtMsg != null)
                        {
                            txtMsg.Text += "Could not translate the specified file!";
                        }
                        return false;
                    }
                    else
                    {
                        T45Layout layout = tmiFile.Layout;
                        float fileVersion = tmiFile.FileVersion;
                        char[] trash;
                        // From 1.47 on, a count is read, then one length-prefixed blob for each
                        // itl_hx section of the layout. The blobs are read past so that the stream
                        // lines up with the next block.
                        if (fileVersion >= 1.47f)
                        {
                            blockCount = br.ReadInt32();
                            for (int i = 0; i < layout.Sections.Count; i++)
                            {
                                if (layout.Sections[i].LayoutType == T45Layout.TubefieldType.itl_hx)
                                {
                                    length = br.ReadInt32();
                                    byte[] hxData = new byte[length];
                                    br.ReadBytes(length);
                                }
                            }
                        }
                        // Each optional block starts with an Int32 byte length. The main drawing
                        // blob is consumed but not written anywhere.
                        if (!EOF(br))
                        {
                            TubeProUI.frmMain.self.UpdateStatusLabel("Extracting main drawing...");
                            length = br.ReadInt32();
                            br.ReadBytes(length);
                        }
                        if (!EOF(br))
                        {
                            TubeProUI.frmMain.self.UpdateStatusLabel("Extracting Legend...");
                            if (txtMsg != null)
                            {
                                txtMsg.Text = txtMsg.Text + "Extracting legend!" + Environment.NewLine;
                            }
                            // The legend goes to the fixed name current.leg in outPath and
                            // overwrites any earlier file with that name.
                            length = br.ReadInt32();
                            byte[] legendData = new byte[length];
                            legendData = br.ReadBytes(length);
                            using (BinaryWriter legendWriter = new BinaryWriter(File.Create(Path.Combine(outPath, "current.leg"))))
                            {
                                legendWriter.Write(legendData);
                            }
                        }
                        // The tube report template exists only from 1.28 on and is written as
                        // current.irt.
                        if (fileVersion >= 1.28f && !EOF(br))
                        {
                            if (txtMsg != null)
                            {
                                txtMsg.Text = txtMsg.Text + "Extracting tube report template!" + Environment.NewLine;
                            }
                            length = br.ReadInt32();
                            byte[] tubeReportData = new byte[length];
                            tubeReportData = br.ReadBytes(length);
                            using (BinaryWriter tubeReportWriter = new BinaryWriter(File.Create(Path.Combine(outPath, "current.irt"))))
                            {
                                tubeReportWriter.Write(tubeReportData);
                            }
                        }
                        trash = new char[1056];
                        if (fileVersion >= 1.44f)
                        {
                            if (txtMsg != null)
                            {
                                txtMsg.Text = txtMsg.Text + "Extracting file attachments!" + Environment.NewLine;
                            }
                            TubeProUI.frmMain.self.UpdateStatusLabel("Extracting file attachements...");
                            // From 1.44 on, an attachment count follows. Each attachment is a
                            // 256-character name field and then a length-prefixed body.
                            int attachmentCount = br.ReadInt32();
                            if (attachmentCount > 0)
                            {
                                for (int j = 0; j < attachmentCount; j++)
                                {
                                    trash = new char[1056];
                                    // Reads 256 characters through the reader's encoding. Null
                                    // padding is removed before trimming, so a name like "a.pdf"
                                    // followed by nulls becomes "a.pdf".
                                    br.Read(trash, 0, 256);
                                    string attachmentName = new string(trash).Replace("\0", "").Trim();
                                    // The path is checked against outPath before use, so a bad
                                    // name throws here and the whole import returns false.
                                    string attachmentPath = CombineInside(outPath, attachmentName);
                                    // The path is recorded in every mode and even for an empty
                                    // body, so populateProject may attach a path whose file was
                                    // not written.
                                    tmiFile.FileAttachments.Add(attachmentPath);
                                    if (txtMsg != null)
                                    {
                                        txtMsg.Text = txtMsg.Text + "Extracting: " + attachmentName + Environment.NewLine;
                                    }
                                    TubeProUI.frmMain.self.UpdateStatusLabel("Extracting: " + attachmentName);
                                    length = br.ReadInt32();
                                    // A zero length means no data bytes follow, so nothing is read
                                    // or written for this attachment.
                                    if (length > 0)
                                    {
                                        byte[] attachmentData = new byte[length];
                                        attachmentData = br.ReadBytes(length);
                                        // The bytes are always consumed to keep the stream
                                        // aligned, but the file is written only in full-import
                                        // mode.
                                        if (!populateMapOnly && !populateDataOnly)
                                        {
                                            using (BinaryWriter attachmentWriter = new BinaryWriter(File.Create(attachmentPath)))
                                            {
                                                attachmentWriter.Write(attachmentData);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // From 1.473 on, tube comments are written to current.cmt when the block
                        // has data.
                        if (fileVersion >= 1.473f)
                        {
                            TubeProUI.frmMain.self.UpdateStatusLabel("Extracting comment file...");
                            if (!EOF(br))
                            {
                                length = br.ReadInt32();
                                if (txtMsg != null)
                                {
                                    txtMsg.Text = txtMsg.Text + "Extracting tube comments!" + Environment.NewLine;
                                }
                                if (length > 0)
                                {
                                    byte[] commentData = new byte[length];
                                    commentData = br.ReadBytes(length);
                                    using (BinaryWriter commentWriter = new BinaryWriter(File.Create(Path.Combine(outPath, "current.cmt"))))
                                    {
                                        commentWriter.Write(commentData);
                                    }
                                }
                            }
                        }
                        // The project report template exists from 1.474 on. It is written and
                        // converted only in full-import mode, and read past otherwise.
                        if (fileVersion >= 1.474f && !EOF(br))
                        {
                            TubeProUI.frmMain.self.UpdateStatusLabel("Extracting project report template...");
                            if (txtMsg != null)
                            {
                                txtMsg.Text = txtMsg.Text + "Extracting project report template!" + Environment.NewLine;
                                txtMsg.Refresh();
                            }
                            if (!EOF(br))
                            {
                                length = br.ReadInt32();
                                if (length > 0)
                                {
                                    byte[] projectReportData = new byte[length];
                                    projectReportData = br.ReadBytes(length);
                                    if (!populateMapOnly && !populateDataOnly)
                                    {
                                        using (BinaryWriter projectReportWriter = new BinaryWriter(File.Create(Path.Combine(outPath, "ImportedProjectReport.prt"))))
                                        {
                                            projectReportWriter.Write(projectReportData);
                                        }
                                        if (txtMsg != null)
                                        {
                                            txtMsg.Text = txtMsg.Text + "Converting project template!" + Environment.NewLine;
                                        }
                                        TubeProUI.frmMain.self.UpdateStatusLabel("Converting project template...");
                                        // Creates a new legend to receive the report variables.
                                        // Its Inspection, Data Source and non-classifying
                                        // properties are preset before the conversion fills it.
                                        GUI.Legend variableLegend = project.AddLegend((GUI.Legend)null, true);
                                        variableLegend.Name = "T45ProjectVariableLegend";
                                        variableLegend.BaseItems = new List<GUI.Legend.BaseItem>();
                                        variableLegend.DataChanged = true;
                                        GUI.CustomProperty inspectionProperty = variableLegend.BaseProperties.CustomProperty("Inspection", true);
                                        inspectionProperty.Value = "[Active]";
                                        GUI.CustomProperty dataSourceProperty = variableLegend.BaseProperties.CustomProperty("Data Source", true);
                                        dataSourceProperty.Value = "[All Tubes In Project]";
                                        GUI.CustomProperty nonClassifyingProperty = variableLegend.BaseProperties.CustomProperty("Is Non-Classifying?", true);
                                        nonClassifyingProperty.Value = "Yes";
                                        // tmiFile, its Variables and the legend are passed by ref,
                                        // so the conversion can replace them. Later steps read
                                        // whatever tmiFile and Variables hold after this call.
                                        new ProjectReport().ProcessXlsProjectReport(outPath, Path.Combine(outPath, "ImportedProjectReport.prt"), ref tmiFile, ref tmiFile.Variables, ref variableLegend);
                                    }
                                }
                            }
                        }
                        // This reader runs for every version at this point. It has to come after
                        // the attachment, comment and report blocks, or it would read their bytes.
                        tmiFile.ReadBinaryFile_Num2(br);
                        if (fileVersion >= 1.54f)
                        {
                            // From 1.54 on, a length-prefixed blob is read past before the third
                            // reader runs.
                            length = br.ReadInt32();
                            byte[] skippedData = new byte[length];
                            br.ReadBytes(length);
                            tmiFile.ReadBinaryFile_Num3(br);
                        }
                        // The gates below are cumulative. A file at version 1.5773 runs drawings
                        // and readers 4 through 8 but not the RTF block, and a file at 1.57778
                        // runs every step.
                        if (fileVersion >= 1.571f)
                        {
                            TubeProUI.frmMain.self.UpdateStatusLabel("Extracting drawings...");
                            if (txtMsg != null)
                            {
                                txtMsg.Text = txtMsg.Text + "Extracting project drawings!" + Environment.NewLine;
                            }
                            // Each drawing is stored as a name, drawing bytes, an id, and legend
                            // bytes, in that order. Each part starts with an Int32 length, and for
                            // the two text parts that length counts characters.
                            int drawingCount = br.ReadInt32();
                            for (int k = 0; k < drawingCount; k++)
                            {
                                trash = new char[1024];
                                length = br.ReadInt32();
                                br.Read(trash, 0, length);
                                // Trim runs before nulls are removed. A name stored as "Plan "
                                // followed by nulls therefore keeps its trailing space, because
                                // nulls are not whitespace.
                                string drawingName = new string(trash).Trim().Replace("\0", "");
                                length = br.ReadInt32();
                                byte[] drawingData = new byte[length];
                                drawingData = br.ReadBytes(length);
                                trash = new char[1024];
                                length = br.ReadInt32();
                                br.Read(trash, 0, length);
                                string drawingId = new string(trash).Trim().Replace("\0", "");
                                length = br.ReadInt32();
                                byte[] drawingLegendData = new byte[length];
                                drawingLegendData = br.ReadBytes(length);
                                // Files are named by id, such as template7.mdr and template7.leg.
                                // Both are checked against outPath, and two drawings with the same
                                // id write to the same files.
                                string drawingFile = CombineInside(outPath, "template" + drawingId + ".mdr");
                                string drawingLegendFile = CombineInside(outPath, "template" + drawingId + ".leg");
                                using (BinaryWriter drawingWriter = new BinaryWriter(File.Create(drawingFile)))
                                {
                                    drawingWriter.Write(drawingData);
                                }
                                drawingData = null;
                                template drawing = new template();
                                drawing.name = drawingName;
                                drawing.filename = drawingFile;
                                // The drawing is recorded only after its file is written, so a
                                // write failure leaves the lists without it.
                                drawings.Add(drawing);
                                using (BinaryWriter drawingLegendWriter = new BinaryWriter(File.Create(drawingLegendFile)))
                                {
                                    drawingLegendWriter.Write(drawingLegendData);
                                }
                                drawingLegendData = null;
                                legends.Add(drawingLegendFile);
                                // A full collection runs after each drawing, once both of its byte
                                // arrays have been dropped.
                                GC.Collect();
                            }
                            if (fileVersion >= 1.574f)
                            {
                                tmiFile.ReadBinaryFile_Num4(br);
                            }
                            if (fileVersion >= 1.575f)
                            {
                                tmiFile.ReadBinaryFile_Num5(br);
                            }
                            if (fileVersion >= 1.576f)
                            {
                                tmiFile.ReadBinaryFile_Num6(br);
                            }
                            if (fileVersion >= 1.577f)
                            {
                                tmiFile.ReadBinaryFile_Num7(br);
                            }
                            if (fileVersion >= 1.5773f)
                            {
                                tmiFile.ReadBinaryFile_Num8(br);
                            }
                            if (fileVersion >= 1.5774f)
                            {
                                TubeProUI.frmMain.self.UpdateStatusLabel("Extracting RTF reports...");
                                if (txtMsg != null)
                                {
                                    txtMsg.Text = txtMsg.Text + "Extracting RTF reports!" + Environment.NewLine;
                                }
                                int rtfCount = br.ReadInt32();
                                for (int l = 0; l < rtfCount; l++)
                                {
                                    // Each RTF entry starts with three 256-character fields. Only
                                    // the second is used, as the report name; the first and third
                                    // are read past.
                                    br.Read(trash, 0, 256);
                                    br.Read(trash, 0, 256);
                                    string reportName = new string(trash).Replace("\0", "").Trim();
                                    br.Read(trash, 0, 256);
                                    // The report name becomes outPath\name.rtf, checked against
                                    // outPath.
                                    string rtfFile = CombineInside(outPath, reportName + ".rtf");
                                    length = br.ReadInt32();
                                    if (length > 0)
                                    {
                                        byte[] rtfData = new byte[length];
                                        rtfData = br.ReadBytes(length);
                                        // Unlike attachments, the RTF bytes are written in every
                                        // mode.
                                        using (BinaryWriter rtfWriter = new BinaryWriter(File.Create(rtfFile)))
                                        {
                                            rtfWriter.Write(rtfData);
                                        }
                                    }
                                    // Converting and listing the report happens only in
                                    // full-import mode; the list feeds the document setup in
                                    // populateProject.
                                    if (!populateMapOnly && !populateDataOnly)
                                    {
                                        new ProjectReport().ProcessDocxProjectReport(outPath, rtfFile);
                                        reports.Add(rtfFile);
                                    }
                                }
                            }
                            if (fileVersion >= 1.5775f)
                            {
                                tmiFile.ReadBinaryFile_Num9(br);
                            }
                            if (fileVersion >= 1.57761f)
                            {
                                tmiFile.ReadBinaryFile_Num10(br);
                            }
                            if (fileVersion >= 1.57762f)
                            {
                                tmiFile.ReadBinaryFile_Num11(br);
                            }
                            if (fileVersion >= 1.57763f)
                            {
                                tmiFile.ReadBinaryFile_Num12(br);
                            }
                            if (fileVersion >= 1.57764f)
                            {
                                tmiFile.ReadBinaryFile_Num13(br);
                            }
                            if (fileVersion >= 1.5777f)
                            {
                                tmiFile.ReadBinaryFile_Num14(br);
                            }
                            if (fileVersion >= 1.57771f)
                            {
                                tmiFile.ReadBinaryFile_Num15(br);
                            }
                            if (fileVersion >= 1.57772f)
                            {
                                tmiFile.ReadBinaryFile_Num16(br);
                            }
                            if (fileVersion >= 1.57773f)
                            {
                                tmiFile.ReadBinaryFile_Num17(br);
                            }
                            if (fileVersion >= 1.57774f)
                            {
                                tmiFile.ReadBinaryFile_Num18(br);
                            }
                            if (fileVersion >= 1.57777f)
                            {
                                TubeProUI.frmMain.self.UpdateStatusLabel("Extracting main DOCX report templates...");
                                if (txtMsg != null)
                                {
                                    txtMsg.Text = txtMsg.Text + "Extracting DOCX report templates!" + Environment.NewLine;
                                }
                                // DOCX templates are numbered from 1 in file order, giving
                                // document1.docx, document2.docx and so on. An entry with zero
                                // length leaves a gap in that numbering.
                                int docxCount = br.ReadInt32();
                                for (int m = 1; m <= docxCount; m++)
                                {
                                    length = br.ReadInt32();
                                    if (length > 0)
                                    {
                                        byte[] docxData = new byte[length];
                                        docxData = br.ReadBytes(length);
                                        using (BinaryWriter docxWriter = new BinaryWriter(File.Create(Path.Combine(outPath, "document" + m + ".docx"))))
                                        {
                                            docxWriter.Write(docxData);
                                        }
                                    }
                                }
                            }
                            if (fileVersion >= 1.57778f)
                            {
                                tmiFile.ReadBinaryFile_Num19(br);
                            }
                        }
                    }
                }
                // This step is reached only when reading finished without an exception or an early
                // return.
                File.Delete(tempFileName);
                if (txtMsg != null)
                {
                    txtMsg.Text += "Translation complete!";
                }
                TubeProUI.frmMain.self.UpdateStatusLabel("Processing extracted files...");
                // If both flags are set, map-only wins because it is checked first.
                if (populateMapOnly)
                {
                    populateMap(ref project, ref tmiFile, outPath);
                }
                else if (populateDataOnly)
                {
                    populateData(ref project, ref tmiFile, outPath);
                }
                else
                {
                    populateProject(ref project, ref tmiFile, outPath);
                }
                result = true;
            }
            catch (Exception ex)
            {
                // This box comes from Windows Forms. A null InnerException adds nothing after the
                // colon.
                MessageBox.Show("Failed translation: " + ex.Message + ":" + ex.InnerException);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Map-only mode copies the sections, rows and tubes, plus their shapes, without defect
        /// data.
        /// </summary>
        private void populateMap(ref Project project, ref TMIProjectFile tmi, string outPath)
        {
            loadSections(tmi, project);
        }

        /// <summary>
        /// Data-only mode adds defect rows. The project must already hold sections with the same
        /// names, such as those made by loadSections, or the lookup inside fails.
        /// </summary>
        private void populateData(ref Project project, ref TMIProjectFile tmi, string outPath)
        {
            loadDefectData(tmi, project);
        }

        /// <summary>
        /// Full import. The order matters: sections must exist before defect rows are added, and
        /// the legends and drawings gathered by ReadCaseFile are added after the layout.
        /// </summary>
        private void populateProject(ref Project project, ref TMIProjectFile tmi, string outPath)
        {
            TubeProUI.frmMain.self.UpdateStatusLabel("Loading sections...");
            loadSections(tmi, project);
            TubeProUI.frmMain.self.UpdateStatusLabel("Loading defects...");
            loadDefectData(tmi, project);
            int legendNumber = 1;
            TubeProUI.frmMain.self.UpdateStatusLabel("Loading legends...");
            // A legend that fails to load is skipped without notice. The counter advances only on
            // success, so the names stay consecutive, for example Legend 1 and Legend 2 even if
            // the second file failed.
            foreach (string legendFile in legends)
            {
                try
                {
                    GUI.Legend legend = new Legend().LoadCategoryFile(legendFile, project);
                    project.AddLegend(legend, false);
                    legend.Name = "TubePro 4.5 Drawing Legend " + legendNumber;
                    legendNumber++;
                }
                catch
                {
                }
            }
            TubeProUI.frmMain.self.UpdateStatusLabel("Adding 3D Model View..");
            project.AddModelView3D(null);
            project.Layout.AddViewMulti2D(true);
            // This reads the first section of Globals.Project, so if that layout has no sections
            // it throws and ReadCaseFile reports failure.
            int rowCount = Globals.Project.Layout.Sections[0].DataSource.dataTable.Rows.Count;
            int drawingIndex = 0;
            TubeProUI.frmMain.self.UpdateStatusLabel("Adding drawings...");
            foreach (template drawing in drawings)
            {
                // The drawing's position in the list is passed as its index, and the project
                // drawing takes the name read from the file.
                new ProjectReport().ProcessDrawing(drawing.filename, project, drawingIndex);
                project.AddDrawing(drawing.filename, null).Name = drawing.name;
                drawingIndex++;
            }
            // Every recorded attachment path is added here, including those whose body was empty.
            foreach (string fileAttachment in tmi.FileAttachments)
            {
                project.AddAttachment(fileAttachment, null, false);
            }
            // Replaces any base properties the project had, so everything below starts from an
            // empty set.
            project.BaseProperties = new BaseProperties(null);
            foreach (KeyValuePair<string, TMIProjectFile.VARIABLEDATA> variable in tmi.Variables)
            {
                try
                {
                    if (variable.Value.tableName.ToUpper() == "Job Information".ToUpper())
                    {
                        // These count-type job fields are hidden and never become properties.
                        if (variable.Value.Name == "No. Plugged" || variable.Value.Name == "No. Obstructed" || variable.Value.Name == "No. Restricted" || variable.Value.Name == "No. Inspected" || variable.Value.Name == "No. No Relevant Indications" || variable.Value.Name == "Tube Count" || variable.Value.Name == "No. Indications")
                        {
                            variable.Value.Visible = false;
                        }
                        // Any job field tied to a tube variable is hidden, unless that variable is
                        // "[HEADING]" in any letter case.
                        if (!string.IsNullOrEmpty(variable.Value.tubeVariableName) && variable.Value.tubeVariableName.ToUpper() != "" && variable.Value.tubeVariableName.ToUpper() != "[HEADING]")
                        {
                            variable.Value.Visible = false;
                        }
                        if (variable.Value.Visible)
                        {
                            if (!string.IsNullOrEmpty(variable.Value.tubeVariableName))
                            {
                                // The comparison is case-sensitive. "[HEADING]" becomes a category
                                // header, while a field that survived the check above as
                                // "[Heading]" falls through to a hidden text property.
                                if (variable.Value.tubeVariableName == "[HEADING]")
                                {
                                    project.BaseProperties.AddCustomProperty(variable.Value.Name, CustomProperty.PropertyType.Category);
                                    continue;
                                }
                                GUI.CustomProperty hiddenProperty = project.BaseProperties.AddCustomProperty(variable.Value.Name, CustomProperty.PropertyType.Text);
                                hiddenProperty.Value = variable.Value.Value;
                                hiddenProperty.Visible = false;
                            }
                            else
                            {
                                // A field with no tube variable becomes a text property carrying
                                // its stored value.
                                GUI.CustomProperty visibleProperty = project.BaseProperties.AddCustomProperty(variable.Value.Name, CustomProperty.PropertyType.Text);
                                visibleProperty.Value = variable.Value.Value;
                                visibleProperty.Visible = variable.Value.Visible;
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            // This category header groups the company fields that follow, because they are added
            // after it.
            project.BaseProperties.AddCustomProperty("Inspection Company Information", CustomProperty.PropertyType.Category);
            foreach (KeyValuePair<string, TMIProjectFile.VARIABLEDATA> companyVariable in tmi.Variables)
            {
                try
                {
                    // The table name is matched without regard to case. The property's Hidden flag
                    // is the inverse of the variable's Visible flag.
                    if (companyVariable.Value.tableName.ToUpper() == "INSPECTION COMPANY INFORMATION")
                    {
                        GUI.CustomProperty companyProperty = project.BaseProperties.AddCustomProperty(companyVariable.Value.Name, CustomProperty.PropertyType.Text);
                        companyProperty.Value = companyVariable.Value.Value;
                        companyProperty.Hidden = !companyVariable.Value.Visible;
                    }
                }
                catch
                {
                }
            }
            // A TUBE COUNT property is added only if the variables did not already create one. It
            // is hidden and takes the tube count of Globals.Project's layout.
            if (!project.BaseProperties.CustomPropertyExists("TUBE COUNT"))
            {
                GUI.CustomProperty tubeCountProperty = project.BaseProperties.AddCustomProperty("TUBE COUNT", CustomProperty.PropertyType.Number);
                tubeCountProperty.Hidden = true;
                tubeCountProperty.Visible = false;
                tubeCountProperty.DValue = Globals.Project.Layout.TubeCount;
            }
            // Adds projectreport.xlsx from outPath. When that succeeds, two reserved, hidden
            // yes/no flags mark it as the imported main report.
            XLS xls = project.AddXLS(Path.Combine(outPath, "projectreport.xlsx"), null, null);
            if (xls != null)
            {
                xls.Name = "Imported - TubePro 4.5";
                GUI.CustomProperty importedProperty = xls.BaseProperties.AddCustomProperty("Imported from TubePro 4.5", CustomProperty.PropertyType.YesNo);
                importedProperty.Reserved = true;
                importedProperty.Hidden = true;
                importedProperty.BoolValue = true;
                GUI.CustomProperty mainReportProperty = xls.BaseProperties.AddCustomProperty("Is Main Report", CustomProperty.PropertyType.YesNo);
                mainReportProperty.Reserved = true;
                mainReportProperty.Hidden = true;
                mainReportProperty.BoolValue = true;
            }
            try
            {
                if (reports.Count > 0)
                {
                    // The first RTF report is loaded into the existing Main document and named
                    // after its file. Each later report becomes a separate DocX document. Any
                    // failure here is swallowed, so the import still succeeds.
                    project.Document("Main").RenderControl.LoadDocument(reports[0]);
                    project.Document("Main").TempFileName = reports[0];
                    project.Document("Main").Name = Path.GetFileNameWithoutExtension(reports[0]);
                    for (int j = 1; j < reports.Count; j++)
                    {
                        project.AddDocX(reports[j], null, null).Name = Path.GetFileNameWithoutExtension(reports[j]);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies each section with its rows and tubes into project.Layout, and for each visible
        /// tube adds a matching shape to the project's ShapeLayout. All of these shapes use symbol
        /// index 0, which refers to the circle symbol created first.
        /// </summary>
        private void loadSections(TMIProjectFile tmi, Project project)
        {
            GUI.Elements.Symbol symbol = project.AddSymbol(GUI.Elements.Symbol.SymbolShape.Circle);
            symbol.Name = "Holes and Circles";
            symbol.Color = project.DefaultShapeColor;
            foreach (T45Layout.Section section in tmi.Layout.Sections)
            {
                RENREDOR.TubePro.Classes.Section newSection = project.Layout.AddSection(new RENREDOR.TubePro.Classes.Section(project.Layout));
                newSection.Name = section.Name;
                // For circular sections, UseAssignedRowIndex is set on the source section. This
                // makes the row-direction choice below pick Assigned for them.
                if (section.LayoutType == T45Layout.TubefieldType.Circular)
                {
                    section.UseAssignedRowIndex = true;
                    newSection.LayoutType = RENREDOR.TubePro.Classes.Section.LayoutTypeEnum.Circular;
                }
                newSection.TubeOD = section.TubeOD;
                newSection.TubePattern = (int)section.TubePattern;
                newSection.TubePitch = section.TubePitch;
                newSection.TubePitchLong = section.TubePitchLong;
                newSection.Index = section.Index;
                newSection.NominalWallThickness = section.NominalWallThickness;
                if (section.UseAssignedRowIndex)
                {
                    newSection.RowDirection = RENREDOR.TubePro.Classes.Section.DirectionEnum.Assigned;
                }
                else if (section.RowsAreVertical)
                {
                    newSection.RowDirection = RENREDOR.TubePro.Classes.Section.DirectionEnum.Vertical;
                }
                else
                {
                    newSection.RowDirection = RENREDOR.TubePro.Classes.Section.DirectionEnum.Horizontal;
                }
                // A value of 0 keeps the normal order, and any other value means reversed. The
                // same mapping applies to row numbering below.
                if (section.TubeNumberOrder == 0)
                {
                    newSection.TubeNumberOrder = RENREDOR.TubePro.Classes.Section.TubeNumberOrderEnum.LeftToRight;
                }
                else
                {
                    newSection.TubeNumberOrder = RENREDOR.TubePro.Classes.Section.TubeNumberOrderEnum.RightToLeft;
                }
                if (section.RowNumberOrder == 0)
                {
                    newSection.RowNumberOrder = RENREDOR.TubePro.Classes.Section.RowNumberOrderEnum.TopToBottom;
                }
                else
                {
                    newSection.RowNumberOrder = RENREDOR.TubePro.Classes.Section.RowNumberOrderEnum.BottomToTop;
                }
                foreach (T45Layout.Row row in section.Rows)
                {
                    // Every row is copied, even one with no visible tubes. Hidden tubes are left
                    // out of both the layout and the shapes.
                    RENREDOR.TubePro.Classes.Row newRow = new RENREDOR.TubePro.Classes.Row();
                    newSection.Rows.Add(newRow);
                    newRow.Section = newSection;
                    newRow.RowIndex = row.RowIndex;
                    newRow.X = row.X;
                    newRow.Y = row.Y;
                    foreach (T45Layout.Tube tube in row.Tubes)
                    {
                        if (tube.Visible)
                        {
                            RENREDOR.TubePro.Classes.Tube newTube = new RENREDOR.TubePro.Classes.Tube();
                            newRow.Tubes.Add(newTube);
                            newTube.Row = newRow;
                            newTube.OD = tube.Diameter;
                            newTube.X = tube.X;
                            newTube.Y = tube.Y;
                            newTube.TubeIndex = tube.TubeIndex;
                            newTube.RowIndex = tube.RowIndex;
                            newTube.Thickness = tube.NominalWall;
                            if (newSection.LayoutType == RENREDOR.TubePro.Classes.Section.LayoutTypeEnum.Circular)
                            {
                                // In both layout types, an assigned index of 0 means none was set,
                                // so the tube's own index is used. For example, tube 5 with
                                // AssignedTubeIndex 0 gets 5.
                                if (tube.AssignedTubeIndex == 0)
                                {
                                    newTube.AssignedTubeIndex = tube.TubeIndex;
                                }
                                else
                                {
                                    newTube.AssignedTubeIndex = tube.AssignedTubeIndex;
                                }
                                if (tube.AssignedRowIndex == 0)
                                {
                                    newTube.AssignedRowIndex = tube.RowIndex;
                                }
                                else
                                {
                                    newTube.AssignedRowIndex = tube.AssignedRowIndex;
                                }
                            }
                            else
                            {
                                if (tube.AssignedTubeIndex == 0)
                                {
                                    newTube.AssignedTubeIndex = tube.TubeIndex;
                                }
                                else
                                {
                                    newTube.AssignedTubeIndex = tube.AssignedTubeIndex;
                                }
                                if (tube.AssignedRowIndex == 0)
                                {
                                    newTube.AssignedRowIndex = tube.RowIndex;
                                }
                                else
                                {
                                    newTube.AssignedRowIndex = tube.AssignedRowIndex;
                                }
                            }
                            TubeProUI.ShapeLayout.Shape shape = new TubeProUI.ShapeLayout.Shape();
                            project.ShapeLayout.Shapes.Add(shape);
                            // Coordinates and radius are divided by ImageScale to turn layout
                            // units into image units. For example, diameter 0.75 at scale 0.01
                            // gives radius 37.5.
                            shape.X = newTube.X / project.ImageScale;
                            shape.Y = newTube.Y / project.ImageScale;
                            shape.Z = 0.0;
                            shape.Radius = (double)(tube.Diameter / 2f) / project.ImageScale;
                            shape.Radius2 = shape.Radius;
                            shape.Similarity = 1.0;
                            shape.Visible = true;
                            shape.RowTubeIndex = newTube.TubeIndex;
                            shape.ColTubeIndex = newTube.ColRowIndex;
                            shape.RowIndex = newTube.RowIndex;
                            shape.ColIndex = newTube.ColRowIndex;
                            shape.SectionName = newSection.Name;
                            shape.SectionID = newSection.Index;
                            shape.AssignedRowIndex = newTube.AssignedRowIndex;
                            shape.AssignedTubeIndex = newTube.AssignedTubeIndex;
                            shape.SymbolIndex = 0;
                            // Because the section direction is set above to Assigned, Vertical or
                            // Horizontal, only those three cases can occur for sections made here.
                            switch (newSection.RowDirection)
                            {
                                case RENREDOR.TubePro.Classes.Section.DirectionEnum.ByDirection:
                                    shape.RowDirection = RowDirectionEnum.ByDirection;
                                    break;
                                case RENREDOR.TubePro.Classes.Section.DirectionEnum.Horizontal:
                                    shape.RowDirection = RowDirectionEnum.Horizontal;
                                    break;
                                case RENREDOR.TubePro.Classes.Section.DirectionEnum.Vertical:
                                    shape.RowDirection = RowDirectionEnum.Vertical;
                                    break;
                                case RENREDOR.TubePro.Classes.Section.DirectionEnum.Grid:
                                    shape.RowDirection = RowDirectionEnum.Grid;
                                    break;
                                case RENREDOR.TubePro.Classes.Section.DirectionEnum.Assigned:
                                    shape.RowDirection = RowDirectionEnum.Assigned;
                                    break;
                            }
                            // TopToBottom and LeftToRight map to Normal, and everything else maps
                            // to Reversed.
                            if (newSection.RowNumberOrder == RENREDOR.TubePro.Classes.Section.RowNumberOrderEnum.TopToBottom)
                            {
                                shape.RowNumberOrder = RowShapeOrderEnum.Normal;
                            }
                            else
                            {
                                shape.RowNumberOrder = RowShapeOrderEnum.Reversed;
                            }
                            if (newSection.TubeNumberOrder == RENREDOR.TubePro.Classes.Section.TubeNumberOrderEnum.LeftToRight)
                            {
                                shape.ShapeNumberOrder = RowShapeOrderEnum.Normal;
                            }
                            else
                            {
                                shape.ShapeNumberOrder = RowShapeOrderEnum.Reversed;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills each matching section's data table. A tube with no defects gets one summary row,
        /// and a tube with defects gets one row per defect, using the defect's own row and column
        /// and no summary row.
        /// </summary>
        private void loadDefectData(TMIProjectFile tmi, Project project)
        {
            try
            {
                foreach (T45Layout.Section section in tmi.Layout.Sections)
                {
                    // The section is looked up by name. If no project section has that name, the
                    // lookups below throw, and the catch passes the exception on unchanged.
                    RENREDOR.TubePro.Classes.Section targetSection = project.Layout.Section(section.Name);
                    foreach (T45Layout.Row row in section.Rows)
                    {
                        foreach (T45Layout.Tube tube in row.Tubes)
                        {
                            if (tube.Defects.Count == 0)
                            {
                                DataRow tubeRow = targetSection.DataSource.dataTable.NewRow();
                                tubeRow["Section"] = targetSection.Name;
                                tubeRow["Row"] = tube.RowIndex;
                                tubeRow["Tube"] = tube.TubeIndex;
                                // A percent of -1 or less leaves Percent as DBNull, so the wall
                                // loss columns stay empty as well.
                                if (tube.PercentLoss > -1.0)
                                {
                                    tubeRow["Percent"] = tube.PercentLoss;
                                }
                                // Double quotes are removed from codes before they are stored.
                                tubeRow["Code"] = tube.Code.Replace("\"", "");
                                tubeRow["Tube O.D."] = tube.Diameter;
                                tubeRow["Nominal Wall"] = tube.NominalWall;
                                if (tubeRow["Percent"] != DBNull.Value)
                                {
                                    // Loss is nominal wall times percent over 100, formatted to at
                                    // most three decimals. Remaining wall is computed from that
                                    // rounded text. For example, 0.049 at 20% gives 0.0098, stored
                                    // as 0.01, which leaves 0.039.
                                    tubeRow["Actual Wall Loss"] = (Convert.ToDouble(tubeRow["Nominal Wall"], CultureInfo.InvariantCulture) * (Convert.ToDouble(tubeRow["Percent"], CultureInfo.InvariantCulture) / 100.0)).ToString("0.0##");
                                    tubeRow["Remaining Wall"] = (Convert.ToDouble(tubeRow["Nominal Wall"], CultureInfo.InvariantCulture) - Convert.ToDouble(tubeRow["Actual Wall Loss"])).ToString("0.0##");
                                }
                                tubeRow["Comment"] = tube.Comment;
                                targetSection.DataSource.dataTable.Rows.Add(tubeRow);
                                continue;
                            }
                            foreach (T45Layout.Defect defect in tube.Defects)
                            {
                                DataRow defectRow = targetSection.DataSource.dataTable.NewRow();
                                // Defect rows carry an Entry id and the columns for side, volts,
                                // degrees, channel, location, extent and source file, none of
                                // which the summary rows set.
                                defectRow["Entry"] = defect.id;
                                defectRow["Section"] = targetSection.Name;
                                defectRow["Row"] = defect.Row;
                                defectRow["Tube"] = defect.Col;
                                if (defect.Percent > -1.0)
                                {
                                    defectRow["Percent"] = defect.Percent;
                                }
                                defectRow["Code"] = defect.code.Replace("\"", "");
                                defectRow["Tube O.D."] = tube.Diameter;
                                defectRow["Nominal Wall"] = tube.NominalWall;
                                if (defectRow["Percent"] != DBNull.Value)
                                {
                                    defectRow["Actual Wall Loss"] = (Convert.ToDouble(defectRow["Nominal Wall"], CultureInfo.InvariantCulture) * (Convert.ToDouble(defectRow["Percent"], CultureInfo.InvariantCulture) / 100.0)).ToString("0.0##");
                                    defectRow["Remaining Wall"] = (Convert.ToDouble(defectRow["Nominal Wall"], CultureInfo.InvariantCulture) - Convert.ToDouble(defectRow["Actual Wall Loss"])).ToString("0.0##");
                                }
                                defectRow["Side"] = defect.Side;
                                defectRow["Volts"] = defect.Volts;
                                defectRow["Deg"] = defect.Deg;
                                defectRow["Channel"] = defect.Channel;
                                defectRow["Location"] = defect.Location;
                                defectRow["Extent"] = defect.Extent;
                                defectRow["Comment"] = defect.Comment;
                                defectRow["Filename"] = defect.filename;
                                targetSection.DataSource.dataTable.Rows.Add(defectRow);
                            }
                        }
                    }
                }
            }
            catch
            {
                // The exception is rethrown with its stack trace intact, so the caller's catch (in
                // ReadCaseFile, the failure message) handles it.
                throw;
            }
        }
    }
}
