/*
 * Packs a project into one compressed report file for cloud viewing, and exports one inspection's
 * 3D model as a WebGL payload. SaveCloudReport first writes a version number and the project XML
 * to a temporary file, then ten tagged sections in fixed order. Each section holds an enum tag, an
 * item count and, per item, an XML string, a PNG thumbnail and a content payload. An item joins a
 * section only when its "Include in Report?" property reads "Yes". The 3D section and
 * SaveWebGLFile both switch the layout's active inspection, recalculate the classifying legend,
 * call writeModelWebGL and then set the previous active inspection back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using RENREDOR.Classes.Objects;
using System.Drawing;
using RENREDOR.TubePro.Classes;
using RENREDOR.Classes.Static;
using System.Windows.Forms;
using GUI;

namespace TubeProUI
{
    public class CloudReport
    {
        /// <summary>
        /// Section tags are written as the members' int values, which follow declaration order
        /// (MODEL3D is 6, DATATABLE 7, FILEATTACHMENT 10, PDFDATAREPORT 14). Inserting or
        /// reordering members changes the numbers a reader of the report expects.
        /// </summary>
        private enum CloudFileType
        {
            PDF,
            DOCX,
            XLS,
            BINARY,
            IMAGE,
            VIDEO,
            MODEL3D,
            DATATABLE,
            DATARELATION,
            LEGEND,
            FILEATTACHMENT,
            DRAWING,
            MAP,
            PDFDOCUMENT,
            PDFDATAREPORT,
            PDFSPREADSHEET,
            PDFPHOTOS,
            XMLLEGEND,
            XMLPALETTE,
            PDFVIEWGROUP
        }
        /// <summary>
        /// Returns true only when every section was written and the temporary file was compressed
        /// into fileName; any exception in between is swallowed and yields false. Any earlier file
        /// at fileName is deleted before writing starts, whether or not the save then succeeds.
        /// </summary>
        public bool SaveCloudReport(string fileName, Project project)
        {
            try
            {
                if (System.IO.File.Exists(fileName))
                    System.IO.File.Delete(fileName);
                // GetTempFileName creates an empty file, which FileMode.Create below truncates and
                // reuses.
                string tempFile = System.IO.Path.GetTempFileName();
                using (BinaryWriter t = new BinaryWriter(File.Open(tempFile, FileMode.Create)))
                {
                    // Format version, written as an 8-byte double at the very start of the stream.
                    double version = 11;
                    t.Write(version);
                    // The whole project's XML comes before any section, written through
                    // SectionUtilities.WriteString, the same helper each item's XML uses.
                    string xml = project.GetCloudXMLString();
                    GUI.SectionUtilities.WriteString(t, xml);
                    // Write FileAttachments
                    int cnt = 0;
                    // The count must be written before the items, so the same "Include in Report?"
                    // test runs twice. The counting loop and the writing loop must keep the
                    // identical condition, or the count will not match the records that follow.
                    foreach (GUI.FileAttachment fa in project.Attachments)
                        if (fa.BaseProperties.CustomProperty("Include in Report?", true).Value == "Yes")
                            cnt++;
                    // Each section starts with its tag as a 4-byte int, followed by the record
                    // count as a 4-byte int.
                    t.Write((int)CloudFileType.FILEATTACHMENT);
                    t.Write(cnt);
                    foreach (GUI.FileAttachment fa in project.Attachments)
                    {
                        if (fa.BaseProperties.CustomProperty("Include in Report?", true).Value == "Yes")
                        {
                            // Record layout is the XML string, then the thumbnail (its length as a
                            // long plus the PNG bytes), then the attachment contents.
                            GUI.SectionUtilities.WriteString(t, fa.GetCloudXMLString());
                            writeThumbNailImage(t, fa);
                            fa.WriteContentsToFile(t);
                        }
                    }
                    // Write Standalone Drawings
                    cnt = 0;
                    foreach (GUI.DWG d in project.Drawings)
                        if (d.BaseProperties.CustomProperty("Include in Report?", true).Value == "Yes")
                            cnt++;
                    t.Write((int)CloudFileType.DRAWING);
                    t.Write(cnt);
                    foreach (GUI.DWG d in project.Drawings)
                    {
                        if (d.BaseProperties.CustomProperty("Include in Report?", true).Value == "Yes")
                        {
                            GUI.SectionUtilities.WriteString(t, d.GetCloudXMLString());
                            writeThumbNailImage(t, d);
                            // A drawing's content is the WMF payload that the drawing writes
                            // itself.
                            d.WriteWmfFile(t);
                        }
                    }

                    // Write Documents
                    cnt = 0;
                    // The first document is forced into the report before counting, so the
                    // PDFDOCUMENT section contains it whatever its stored setting was. The "Yes"
                    // also stays set on the project's document afterwards.
                    project.Documents[0].BaseProperties.CustomProperty("Include in Report?", true).Value = "Yes";
                    foreach (GUI.DOCX d in project.Documents)
                        if (d.BaseProperties.CustomProperty("Include in Report?", true).Value == "Yes")
                            cnt++;
                    t.Write((int)CloudFileType.PDFDOCUMENT);
                    t.Write(cnt);
                    foreach (GUI.DOCX d in project.Documents)
                    {
                        if (d.BaseProperties.CustomProperty("Include in Report?", true).Value == "Yes")
                        {
                            GUI.SectionUtilities.WriteString(t, d.GetCloudXMLString());
                            writeThumbNailImage(t, d);
                            d.WriteToPdfFile(t, null);
                        }
                    }
                    // Write Spreadsheets
                    cnt = 0;
                    foreach (GUI.XLS d in project.Spreadsheets)
                        if (d.BaseProperties.CustomProperty("Include in Report?", true).Value == "Yes")
                            cnt++;
                    t.Write((int)CloudFileType.PDFSPREADSHEET);
                    t.Write(cnt);
                    foreach (GUI.XLS d in project.Spreadsheets)
                    {
                        if (d.BaseProperties.CustomProperty("Include in Report?", true).Value == "Yes")
                        {
                            GUI.SectionUtilities.WriteString(t, d.GetCloudXMLString());
                            writeThumbNailImage(t, d);
                            d.WritePdfFile(t);
                        }
                    }
                    // Write Photogroups
                    cnt = 0;
                    // Photo groups follow the same count-then-write pattern, each rendered to PDF.
                    foreach (TubeProUI.DataSources.PhotoGroup d in project.PhotoGroups)
                        if (d.BaseProperties.CustomProperty("Include in Report?", true).Value == "Yes")
                            cnt++;
                    t.Write((int)CloudFileType.PDFPHOTOS);
                    t.Write(cnt);
                    foreach (TubeProUI.DataSources.PhotoGroup d in project.PhotoGroups)
                    {
                        if (d.BaseProperties.CustomProperty("Include in Report?", true).Value == "Yes")
                        {
                            GUI.SectionUtilities.WriteString(t, d.GetCloudXMLString());
                            writeThumbNailImage(t, d);
                            d.WritePdfFile(t);
                        }
                    }

                    // Write DataSources
                    cnt = 0;
                    foreach (RENREDOR.Classes.Objects.DataSource d in project.DataSources)
                        if (d.BaseProperties.CustomProperty("Include in Report?", true).Value == "Yes")
                            cnt++;
                    // Project-level data sources are written here as data tables, and again in the
                    // next section as PDF reports using the same selection, so a selected data
                    // source appears in both sections.
                    t.Write((int)CloudFileType.DATATABLE);
                    t.Write(cnt);
                    foreach (RENREDOR.Classes.Objects.DataSource d in project.DataSources)
                    {
                        if (d.BaseProperties.CustomProperty("Include in Report?", true).Value == "Yes")
                        {
                            GUI.SectionUtilities.WriteString(t, d.GetCloudXMLString());
                            writeThumbNailImage(t, d);
                            d.WriteDatatable(t);
                        }
                    }
                    
                    // Write Static Report Images
                    cnt = 0;
                    foreach (RENREDOR.Classes.Objects.DataSource d in project.DataSources)
                        if (d.BaseProperties.CustomProperty("Include in Report?", true).Value == "Yes")
                            cnt++;
                    t.Write((int)CloudFileType.PDFDATAREPORT);
                    t.Write(cnt);
                    foreach (RENREDOR.Classes.Objects.DataSource d in project.DataSources)
                    {
                        if (d.BaseProperties.CustomProperty("Include in Report?", true).Value == "Yes")
                        {
                            GUI.SectionUtilities.WriteString(t, d.GetCloudXMLString());
                            writeThumbNailImage(t, d);
                            d.WritePdfFile(t);
                        }
                    }
                    // Write view port report view groups
                    cnt = 0;
                    // Section-level data sources are counted with a nested loop. The write loop
                    // below uses an index instead, because that index also picks the inspection.
                    foreach (RENREDOR.TubePro.Classes.Section s in project.Layout.Sections)
                        foreach (RENREDOR.Classes.Objects.DataSource d in s.DataSources)
                            if (d.BaseProperties.CustomProperty("Include in Report?", true).Value == "Yes")
                                cnt++;
                    t.Write((int)CloudFileType.PDFDATAREPORT);
                    t.Write(cnt);
                    foreach (RENREDOR.TubePro.Classes.Section s in project.Layout.Sections)
                    {
                        // i is both the position in s.DataSources and the index into
                        // project.Layout.Inspections, so each section's data source i is labelled
                        // with inspection i.
                        for (int i = 0; i < s.DataSources.Count; i++)
                        {
                            RENREDOR.Classes.Objects.DataSource d = s.DataSources[i];
                            if (d.BaseProperties.CustomProperty("Include in Report?", true).Value == "Yes")
                            {
                                // Capture the default report on the static view, with the defect grid filtered to coded entries
                                d.RenderControl.BeginUpdate();
                                // GridViews[1] is the grid whose filter is swapped. Its current
                                // filter, the active subreport and the description are saved so
                                // the finally block can put them back even if PDF rendering
                                // throws.
                                string currentFilter = d.GridViews[1].ActiveFilterString;
                                string currentReport = d.ActiveSubReport;
                                string description = d.Description;
                                try
                                {
                                // Keeps only rows with a non-empty Code or a non-null Percent, so
                                // the PDF lists just the coded entries.
                                d.GridViews[1].ActiveFilterString = "Not IsNullOrEmpty([Code]) Or [Percent] Is Not Null";
                                // Both up-to-date flags are cleared so the report image is
                                // regenerated with the new filter and subreport instead of reusing
                                // a cached one.
                                s.ReportImageUpToDate = false;
                                d.ActiveSubReport = "Default";
                                d.ReportImageUpToDate = false;
                                // For example, section "A1" with an inspection named "Baseline"
                                // gives "Section:A1 - Baseline".
                                d.Description = "Section:" + s.Name + " - " + project.Layout.Inspections[i].InspectionName;
                                // The record's XML is the section's, not the data source's; the
                                // thumbnail and PDF still come from the data source.
                                GUI.SectionUtilities.WriteString(t, s.GetCloudXMLString());
                                writeThumbNailImage(t, d);
                                d.WritePdfFile(t);
                                }
                                finally
                                {
                                // Puts back the description, filter and subreport and closes the
                                // BeginUpdate, so the on-screen view returns to its previous
                                // state.
                                d.Description = description;
                                d.GridViews[1].ActiveFilterString = currentFilter;
                                d.ActiveSubReport = currentReport;
                                d.RenderControl.EndUpdate();
                                }
                            }
                                
                        }
                    }
                    // Write view port report balloon tables
                    cnt = 0;
                    // Balloon tables use the same selection as the view group PDFs, so each
                    // selected section data source appears once as a PDF and once as a data table.
                    foreach (RENREDOR.TubePro.Classes.Section s in project.Layout.Sections)
                        foreach (RENREDOR.Classes.Objects.DataSource d in s.DataSources)
                            if (d.BaseProperties.CustomProperty("Include in Report?", true).Value == "Yes")
                                cnt++;
                    t.Write((int)CloudFileType.DATATABLE);
                    t.Write(cnt);
                    foreach (RENREDOR.TubePro.Classes.Section s in project.Layout.Sections)
                    {
                        for (int i = 0; i < s.DataSources.Count; i++)
                        {
                            RENREDOR.Classes.Objects.DataSource d = s.DataSources[i];
                            if (d.BaseProperties.CustomProperty("Include in Report?", true).Value == "Yes")
                            {
                                string description = d.Description;
                                // Uses the same label and section XML as the PDF loop, but the
                                // data table is written with the filter and subreport left as they
                                // are.
                                d.Description = "Section:" + s.Name + " - " + project.Layout.Inspections[i].InspectionName;
                                GUI.SectionUtilities.WriteString(t, s.GetCloudXMLString());
                                writeThumbNailImage(t, d);
                                d.WriteDatatable(t);
                                d.Description = description;
                            }
                        }
                    }
                    // Write 3D Models
                    t.Write((int)CloudFileType.MODEL3D);
                    // One model is written per inspection with no inclusion check, so the count is
                    // simply the number of inspections.
                    t.Write(project.Layout.Inspections.Count);
                    int activeindex = project.Layout.ActiveInspectionIndex;
                    for (int i = 0; i < project.Layout.Inspections.Count; i++)
                    {
                        project.Layout.ActiveInspectionIndex = i;
                        // The legend is recalculated after each switch, so Render3D inside
                        // writeModelWebGL uses the classification computed for inspection i.
                        project.ClassifyingLegend.Calculate(project.Layout.GetAllTubes());
                        GUI.SectionUtilities.WriteString(t, project.Layout.Component.GetCloudXMLString());
                        writeThumbNailImage(t, project.Layout.Component);
                        // On failure the previously active inspection is restored before throwing,
                        // and the outer catch turns the exception into a false return.
                        if (!writeModelWebGL(t, i, project))
                        {
                            project.Layout.ActiveInspectionIndex = activeindex;
                            throw new InvalidOperationException();
                        }
                    }
                    // Restores the inspection that was active before the loop.
                    project.Layout.ActiveInspectionIndex = activeindex;
                }
                // The uncompressed temporary file is the source, and only the compressed copy
                // lands at fileName.
                if (!FileHandlingFunctions.CompressFile(tempFile, fileName))
                {
                    try
                    {
                        // A failed cleanup is ignored, so the caller sees only the false result
                        // from compression.
                        System.IO.File.Delete(tempFile);
                    }
                    catch { }
                    return false;
                }
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Takes the thumbnail from the first available of three sources: a 128-pixel thumbnail of
        /// the first page image, else the stock image list's icon keyed by IconName, else the
        /// list's first image. The PNG bytes are written after their length, which is an 8-byte
        /// long, the same framing the WebGL payload uses.
        /// </summary>
        private void writeThumbNailImage(BinaryWriter t, GUI.BaseObject b)
        {
            Image im = null;
            if (b.PageImages.Count > 0)
                im = b.PageImages[0].Thumbnail(128);
            else
                im = frmMain.self.imlStock32.Images[b.IconName];
            // An ImageList lookup by a missing key returns null, which triggers this fallback.
            if (im == null)
                im = frmMain.self.imlStock32.Images[0];
            MemoryStream m = new MemoryStream();
            im.Save(m, System.Drawing.Imaging.ImageFormat.Png);
            // ToArray copies the whole buffer regardless of Position, so the rewind does not
            // change what is written.
            m.Position = 0;
            t.Write(m.Length);
            t.Write(m.ToArray());
        }

        /// <summary>
        /// Writes only one inspection's WebGL payload (length prefix and bytes) to filename,
        /// without the report's version, XML or section tags.
        /// </summary>
        public bool SaveWebGLFile(string filename, Project project, int inspectionIndex)
        {
            int activeindex = project.Layout.ActiveInspectionIndex;
            project.Layout.ActiveInspectionIndex = inspectionIndex;
            // Recalculates the legend for the requested inspection before rendering, as the
            // report's model loop does.
            project.ClassifyingLegend.Calculate(project.Layout.GetAllTubes());
            using (BinaryWriter t = new BinaryWriter(File.Open(filename, FileMode.Create)))
            {
                writeModelWebGL(t, inspectionIndex, project);
            }
            // This restore runs only when the file write finishes without throwing.
            project.Layout.ActiveInspectionIndex = activeindex;
            return true;
        }

        /// <summary>
        /// Builds an off-screen Eyeshot viewport holding the layout's 3D entities and tube blocks
        /// and serializes it to a compressed Eyeshot stream with the custom serializer. It then
        /// clears the viewport, reloads it from that stream and exports the reloaded scene as
        /// WebGL. The output is an 8-byte length followed by the bytes. An exception before those
        /// final writes returns false and leaves t untouched.
        /// </summary>
        public bool writeModelWebGL(BinaryWriter t, int index, Project project)
        {
            try
            {
                TubeEditorViewport vp = new TubeEditorViewport();
                vp.Unlock("EYESHOT-LICENSE-KEY-PLACEHOLDER");
                // Layer 0 gets green lines of weight 1 before any entities are added.
                vp.Layers[0].Color = Color.Green;
                vp.Layers[0].LineWeight = 1;
                // Entities come from the component rendered against the classifying legend, so
                // callers recalculate the legend before calling this method.
                vp.Entities.AddRange(project.Layout.Component.Render3D(project.Layout.Component.LayerIndex, project.ClassifyingLegend, false, false, false,false,false,false));
                // Adding the block definitions lets block references among the rendered entities
                // resolve when the scene is serialized.
                vp.Blocks.AddRange(project.Layout.Component.TubeBlocks3D);
                vp.Blocks.AddRange(project.Layout.Component.TubeEndCircleBlock3D);
                MemoryStream ms = new MemoryStream();

                devDept.Eyeshot.Translators.WriteFileParams param = new devDept.Eyeshot.Translators.WriteFileParams(
               vp,
               devDept.Serialization.contentType.GeometryAndTessellation,
               devDept.Serialization.serializationType.Compressed);
                param.SelectedOnly = false;
                param.Tag = EyeshotExtensions.MyFileSerializer.CustomTag;
                devDept.Eyeshot.Translators.WriteFile wbJson = new devDept.Eyeshot.Translators.WriteFile(param, ms, new EyeshotExtensions.MyFileSerializer());
                wbJson.DoWork();

                // Rewound so ReadFile starts at the beginning of what WriteFile produced.
                ms.Position = 0;
                // Clearing the viewport makes the scene rebuilt from the stream its only content.
                vp.Clear();
                devDept.Eyeshot.Translators.ReadFile json = new devDept.Eyeshot.Translators.ReadFile(ms, false, devDept.Serialization.contentType.GeometryAndTessellation);
                json.DoWork();

                devDept.Eyeshot.RegenOptions opts = new devDept.Eyeshot.RegenOptions();
                // Synchronous regeneration ensures the scene is complete before WriteWebGL runs.
                opts.Async = false;
                json.AddToScene(vp, opts, false, null);

                // A fresh stream receives the WebGL output, since the serialized stream has
                // already been read back.
                ms = new MemoryStream();
                devDept.Eyeshot.Translators.WriteWebGL wb = new devDept.Eyeshot.Translators.WriteWebGL(vp, ms, false);
                vp.DoWork(wb);
                ms.Position = 0;
                // The length goes first as an 8-byte long, matching the thumbnail framing.
                t.Write(ms.Length);
                t.Write(ms.ToArray());
                return true;
            }
            catch { return false; }
        }
    }
}
