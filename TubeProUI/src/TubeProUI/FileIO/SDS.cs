/*
 * Saves and restores a Project in a versioned binary format, and also takes and restores undo
 * snapshots. Write and Read handle whole files: settings, the original image and the shape
 * geometry are buffered, compressed, and stored behind a length prefix, led by the FileVersion
 * number. The readers compare that number against the version each field was added in, so older
 * files still load. WriteUndo and ReadUndo reuse the same settings and geometry routines on an
 * uncompressed stream with no version header, and add per-section, per-shape and viewport grid
 * data. Each reader must consume values in exactly the order and types its writer produced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using RENREDOR.TubePro.Classes;
using GUI.Elements;
using GUI;
using System.Drawing.Imaging;
using RENREDOR.Classes.Static;

namespace TubeProUI.FileIO
{
    public class SDS
    {
        /// <summary>
        /// Written as the first value of every saved file, and used as the assumed version when
        /// reading undo snapshots and in the two-argument ReadGeometry, because those streams carry
        /// no version of their own. A field added to a writer needs a matching read gated on this
        /// new value in the reader.
        /// </summary>
        public double FileVersion = 1.12;
        /// <summary>
        /// The file body is the byte length of the compressed block, then the block itself;
        /// uncompressed it holds the version, settings, PNG image bytes and geometry, in the order
        /// Read expects.
        /// </summary>
        public bool Write(BinaryWriter t, Project p) 
        {
            MemoryStream ms = new MemoryStream();
            using (BinaryWriter w = new BinaryWriter(ms))
            {
                w.Write(FileVersion);
                WriteSettings(w, p);
                w.WriteBytes(p.originalImage.ImageToByteArrayPNG()); 
                WriteGeometry(w, p.ShapeLayout);
                ms.Position = 0;
                // The whole in-memory buffer is compressed at once, and its length is written
                // first so Read knows how many bytes to pull back from the outer stream.
                byte[] mCompressed = SectionUtilities.Compress(ms.ToArray());
                t.Write(mCompressed.Length);
                t.Write(mCompressed);
                ms.Dispose();
            }
            return true;
        }
        /// <summary>
        /// Snapshot layout: settings, geometry, per-ShapeSection original grid sizes, per-shape
        /// grid alignment, per-Section tube data, per-shape diameter and thickness, then viewport
        /// grid state. Any exception ends writing silently, leaving whatever was already written in
        /// the stream.
        /// </summary>
        public void WriteUndo(BinaryWriter bw, Project p, TubeEditorViewport vpt)
        {
            try
            {
                WriteSettings(bw, p);
                WriteGeometry(bw, p.ShapeLayout);
                // The count lets ReadUndo loop over exactly as many entries as were written.
                bw.Write(p.ShapeLayout.Sections.Count);
                foreach (ShapeLayout.ShapeSection s in p.ShapeLayout.Sections)
                {
                    bw.Write(s.OriginalGridXSize);
                    bw.Write(s.OriginalGridYSize);
                }
                WriteGeometryExtra(bw, p.ShapeLayout, 1);
                // No count is stored for this block, so on restore p.Layout.Sections must hold the
                // same number of sections, in the same order, as when the snapshot was taken.
                foreach (Section s in p.Layout.Sections)
                {
                    bw.Write(s.TubeOD);
                    bw.Write(s.NominalWallThickness);
                    bw.Write(s.TubePattern);
                    bw.Write(s.TubePitch);
                    bw.Write(s.TubePitchLong);
                    bw.Write(s.GridXOffset);
                    bw.Write(s.GridYOffset);
                    bw.Write(s.GridXSpacing);
                    bw.Write(s.GridYSpacing);
                    bw.Write(s.IsAligned);
                }
                WriteGeometryExtra(bw, p.ShapeLayout, 2);
                // Viewport grid settings come last and are read back in this same order by
                // ReadUndo.
                bw.Write(vpt.GridIsUsed);
                bw.Write(vpt.ShowGridOnScreen);
                bw.Write(vpt.GridXSize);
                bw.Write(vpt.GridYSize);
                bw.Write(vpt.GridTubeOD);
                bw.Write(vpt.GridTubeThk);
                bw.Write(vpt.GridPattern);
                bw.Write(vpt.GridPitch);
                bw.Write(vpt.GridPitchLong);
                bw.Write(p.GridModeAllowed);
            } catch { }
        }

        /// <summary>
        /// Mirrors WriteUndo step for step. Any exception stops the restore silently, so the
        /// project and viewport may be left partly restored.
        /// </summary>
        public void ReadUndo(BinaryReader br, Project p, TubeEditorViewport vpt)
        {
            try 
            {
                // Undo streams have no version header, so the current FileVersion decides which
                // gated fields are read; this matches WriteUndo, which always writes every field.
                ReadSettings(br, p, FileVersion);
                ReadGeometry(br, p.ShapeLayout, FileVersion);
                // Called after the shapes are loaded and before the Sections list is indexed below
                // by position.
                p.ShapeLayout.CollectSections();
                int c = br.ReadInt32();
                for (int i = 0; i < c; i++)
                {
                    // Values are assigned to sections by index, so the section list must be in the
                    // same order as when the snapshot was written.
                    p.ShapeLayout.Sections[i].OriginalGridXSize = br.ReadDouble();
                    p.ShapeLayout.Sections[i].OriginalGridYSize = br.ReadDouble();
                }
                ReadGeometryExtra(br, p.ShapeLayout, 1);
                foreach (Section s in p.Layout.Sections)
                {
                    s.TubeOD = br.ReadDouble();
                    s.NominalWallThickness = br.ReadDouble();
                    s.TubePattern = br.ReadInt32();
                    s.TubePitch = br.ReadDouble();
                    s.TubePitchLong = br.ReadDouble();
                    s.GridXOffset = br.ReadDouble();
                    s.GridYOffset = br.ReadDouble();
                    s.GridXSpacing = br.ReadDouble();
                    s.GridYSpacing = br.ReadDouble();
                    s.IsAligned = br.ReadBoolean();
                }
                ReadGeometryExtra(br, p.ShapeLayout, 2);
                vpt.GridIsUsed = br.ReadBoolean();
                vpt.ShowGridOnScreen = br.ReadBoolean();
                vpt.GridXSize = br.ReadDouble();
                vpt.GridYSize = br.ReadDouble();
                vpt.GridTubeOD = br.ReadDouble();
                vpt.GridTubeThk = br.ReadDouble();
                vpt.GridPattern = br.ReadDouble();
                vpt.GridPitch = br.ReadDouble();
                vpt.GridPitchLong = br.ReadDouble();
                p.GridModeAllowed = br.ReadBoolean();
            }
            catch { }
        }
        /// <summary>
        /// Writes every project setting unconditionally; ReadSettings skips the newer ones when
        /// reading older files. The symbol list is written last, as a count followed by each
        /// symbol.
        /// </summary>
        public bool WriteSettings(BinaryWriter t, Project p)
        {
            t.WriteString(p.FileName);
            t.Write(p.circleReductionFactor);
            t.Write(p.lastRadius);
            t.Write(p.lastAssignedRowNumber);
            t.Write(p.showShapeNumbering);
            t.Write(p.showTubes);
            t.Write(p.rowDivisionFactor);
            t.Write(p.colDivisionFactor);
            t.Write(p.rotation);
            t.Write(p.similarityThreshold);
            t.Write(p.boundarySize);
            t.Write(p.analysisGrayValue);
            t.Write(p.analysisSize);
            t.Write(p.selectedFilter);
            t.Write(p.TopWidth);
            t.Write(p.BottomWidth);
            t.Write(p.showRowNumbering);
            t.Write(p.ImageScale);
            // A fixed string occupies the slot that ReadSettings reads and discards for files of
            // version 1.06 and later.
            t.WriteString("in.");
            t.Write(p.LeftHeight);
            t.Write(p.RightHeight);
            t.Write(p.showColNumbering);
            t.Write(p.Symbols.Count);
            foreach (Symbol sym in p.Symbols)
            {
                sym.WriteToFile(t);
            }
            return true;
        }
        /// <summary>
        /// Writes the layout-wide values, then a shape count and each shape, which ReadGeometry
        /// uses to rebuild the Shapes list.
        /// </summary>
        public bool WriteGeometry(BinaryWriter w, ShapeLayout l) 
        {
            w.Write(l.OD);
            w.Write(l.gapDistFactor);
            // Enums are stored as their int values and cast back on read.
            w.Write((int)l.CurrentRowDirection);
            w.Write(l.Shapes.Count);
            foreach (ShapeLayout.Shape s in l.Shapes)
            {
                writeShape(w, s);
            }
            return true;
        }
        /// <summary>
        /// Writes one optional per-shape block, led by the shape count. Block 1 holds grid
        /// alignment, block 2 holds tube diameter and thickness; any other number writes nothing.
        /// </summary>
        public bool WriteGeometryExtra(BinaryWriter w, ShapeLayout l, int version)
        {
            switch (version)
            {
                case 1:
                    w.Write(l.Shapes.Count);
                    foreach (ShapeLayout.Shape s in l.Shapes)
                    {
                        writeShapeExtra(w, s, version);
                    }
                    break;
                case 2:
                    w.Write(l.Shapes.Count);
                    foreach (ShapeLayout.Shape s in l.Shapes)
                    {
                        writeShapeExtra(w, s, version);
                    }
                    break;
            }
           
            return true;
        }
        private void writeShapeExtra(BinaryWriter w, ShapeLayout.Shape t, int version)
        {
            switch (version)
            {
                case 1:
                    w.Write(t.AlignedtoGrid);
                    break;
                case 2:
                    w.Write(t.TubeDiameter);
                    w.Write(t.Thickness);
                    break;
            }
            
        }
        /// <summary>
        /// Field order must stay in step with readShape; fields added later sit at the end so older
        /// files can stop reading early.
        /// </summary>
        private void writeShape(BinaryWriter w, ShapeLayout.Shape t)
        {
            w.Write(t.X);
            w.Write(t.Y);
            w.Write(t.Z);
            w.Write(t.Radius);
            w.Write(t.Similarity);
            w.Write(t.Visible);
            w.Write((int)t.RowDirection);
            w.Write(t.RowTubeIndex);
            w.Write(t.ColTubeIndex);
            w.Write(t.RowIndex);
            w.Write(t.ColIndex);
            w.WriteString(t.SectionName);
            w.Write(t.SectionID);
            w.Write(t.AssignedRowIndex);
            w.Write(t.AssignedTubeIndex);
            w.Write(t.Selected);
            w.Write(t.GridXIndex);
            w.Write(t.GridYIndex);
            w.WriteString(t.XMLData);
            w.Write(t.IsPlug);
            w.Write((int)t.RowNumberOrder);
            w.Write((int)t.ShapeNumberOrder);
            w.Write(t.SymbolIndex);
            w.Write(t.ReferencePoint.X);
            w.Write(t.ReferencePoint.Y);
            w.Write(t.Radius2);
            w.Write(t.RowAngle);
            w.Write(t.CircRowIndex);
            w.Write(t.CircShapeIndex);
            w.Write(t.DirectedRowIndex);
            w.Write(t.DirectedTubeIndex);
            w.Write(t.OrderedRowIndex);
            w.Write(t.OrderedShapeIndex);
        }
        /// <summary>
        /// Reverses Write: reads the length prefix, decompresses the block, and reads version,
        /// settings, image and geometry from an in-memory stream.
        /// </summary>
        public bool Read(BinaryReader t, Project p) {
            int c = t.ReadInt32();
            byte[] mCompressed = new byte[c];
            t.Read(mCompressed, 0, c);
            byte[] mDecompressed = SectionUtilities.Decompress(mCompressed);
            MemoryStream ms = new MemoryStream();
            ms.Write(mDecompressed, 0, mDecompressed.Length);
            ms.Position = 0;
            BinaryReader r = new BinaryReader(ms);
            // The stored version, not FileVersion, drives every gated read for this file.
            double ver = r.ReadDouble();
            ReadSettings(r, p, ver);
            // Images are decoded as PNG for files of version 1.11 or later, and with the older
            // decoder for files before that.
            Image stored = ver >= 1.11 ? r.ReadBytes().ByteArrayToImagePNG() : r.ReadBytes().ByteArrayToImage();
            // A decoded image is converted to 24-bit RGB; a null image stays null.
            p.originalImage = stored == null ? null : GUI.SectionUtilities.ConvertBitmapFormat(stored, PixelFormat.Format24bppRgb);
            ReadGeometry(r, p.ShapeLayout, ver);
            ms.Dispose();
            r.Close();
            mCompressed = null;
            mDecompressed = null;
            return true;
        }
        /// <summary>
        /// Reads fields in WriteSettings order, skipping those newer than fileVersion. Example: for
        /// version 1.05, TopWidth, BottomWidth and showRowNumbering are read, the 1.06 and 1.07
        /// blocks are skipped, and the next value is taken as the symbol count. Skipped fields keep
        /// their current values in p.
        /// </summary>
        public bool ReadSettings(BinaryReader t, Project p, double fileVersion)
        {
            p.FileName = t.ReadString();
            p.circleReductionFactor = t.ReadDouble();
            p.lastRadius = t.ReadDouble();
            p.lastAssignedRowNumber = t.ReadInt32();
            p.showShapeNumbering = t.ReadBoolean();
            p.showTubes = t.ReadBoolean();
            p.rowDivisionFactor = t.ReadDouble();
            p.colDivisionFactor = t.ReadDouble();
            p.rotation = t.ReadDouble();
            p.similarityThreshold = t.ReadSingle();
            p.boundarySize = t.ReadInt32();
            p.analysisGrayValue = t.ReadDouble();
            p.analysisSize = t.ReadInt32();
            p.selectedFilter = t.ReadInt32();
            if (fileVersion >= 1.01)
            {
                p.TopWidth = t.ReadInt32();
                p.BottomWidth = t.ReadInt32();
            }
            if (fileVersion >= 1.05)
            {
                p.showRowNumbering = t.ReadBoolean();
            }
            if (fileVersion >= 1.06)
            {
                p.ImageScale = t.ReadDouble();
                // The string written here is read and discarded, which keeps the stream aligned.
                t.ReadString();
                p.LeftHeight = t.ReadInt32();
                p.RightHeight = t.ReadInt32();
            }
            if (fileVersion >= 1.07)
            {
                p.showColNumbering = t.ReadBoolean();
            }
            int count = t.ReadInt32();
            // The symbol list is replaced, not appended to, so symbols already in p are dropped.
            p.Symbols = new List<Symbol>();
            for (int i = 0; i < count; i++)
            {
                Symbol sym = new Symbol();
                sym.ReadFromFile(t);
                p.Symbols.Add(sym);
            }
            return true;
        }
        /// <summary>
        /// Reads geometry as if it were written in the current FileVersion format.
        /// </summary>
        public bool ReadGeometry(BinaryReader r, ShapeLayout l)
        {
            return ReadGeometry(r, l, this.FileVersion);
        }
        /// <summary>
        /// Shapes are matched by position: the i-th stored entry goes to l.Shapes[i]. ReadGeometry
        /// must therefore have loaded the shapes first, in their stored order.
        /// </summary>
        public bool ReadGeometryExtra(BinaryReader r, ShapeLayout l, int version) 
        {
            switch (version)
            {
                case 1:
                    int count = r.ReadInt32();
                    for (int i = 0; i < count; i++)
                    {
                        ShapeLayout.Shape s = l.Shapes[i];
                        readShapeExtra(r, s, version);
                    }
                    break;
                case 2:
                    count = r.ReadInt32();
                    for (int i = 0; i < count; i++)
                    {
                        ShapeLayout.Shape s = l.Shapes[i];
                        readShapeExtra(r, s, version);
                    }
                    break;
            }
            return true;
        }
        /// <summary>
        /// Replaces l.Shapes with a new list built from the stored count; the layout-wide values
        /// are read first, in WriteGeometry order.
        /// </summary>
        public bool ReadGeometry(BinaryReader r, ShapeLayout l, double fileVersion)
        {
            l.OD = r.ReadDouble();
            l.gapDistFactor = r.ReadDouble();
            l.CurrentRowDirection = (ShapeLayout.RowDirectionEnum)r.ReadInt32();
            int count = r.ReadInt32();
            l.Shapes = new List<ShapeLayout.Shape>();
            for (int i = 0; i < count; i++)
            {                
                ShapeLayout.Shape s = new ShapeLayout.Shape();
                readShape(r, s, fileVersion);
                l.Shapes.Add(s);
            }
            return true;
        }
        private void readShapeExtra(BinaryReader r, ShapeLayout.Shape t, int version)
        {
            switch (version)
            {
                case 1:
                    t.AlignedtoGrid = r.ReadBoolean();
                    break;
                case 2:
                    t.TubeDiameter = r.ReadDouble();
                    t.Thickness = r.ReadDouble();
                    break;
            }
            
        }

        /// <summary>
        /// The base fields are always present. Radius2 exists from version 1.04, RowAngle from
        /// 1.09, and the six circular, directed and ordered indices from 1.12. For older files
        /// those fields keep whatever value a new Shape starts with.
        /// </summary>
        private void readShape(BinaryReader r, ShapeLayout.Shape t, double fileVersion)
        {
            t.X = r.ReadDouble();
            t.Y = r.ReadDouble();
            t.Z = r.ReadDouble();
            t.Radius = r.ReadDouble();
            t.Similarity = r.ReadDouble();
            t.Visible = r.ReadBoolean();
            t.RowDirection = (ShapeLayout.RowDirectionEnum)r.ReadInt32();
            t.RowTubeIndex = r.ReadInt32();
            t.ColTubeIndex = r.ReadInt32();
            t.RowIndex = r.ReadInt32();
            t.ColIndex = r.ReadInt32();
            t.SectionName = r.ReadString();
            t.SectionID = r.ReadInt32();
            t.AssignedRowIndex = r.ReadInt32();
            t.AssignedTubeIndex = r.ReadInt32();
            t.Selected = r.ReadBoolean();
            t.GridXIndex = r.ReadInt32();
            t.GridYIndex = r.ReadInt32();
            t.XMLData = r.ReadString();
            t.IsPlug = r.ReadBoolean();
            t.RowNumberOrder = (ShapeLayout.RowShapeOrderEnum)r.ReadInt32();
            t.ShapeNumberOrder = (ShapeLayout.RowShapeOrderEnum)r.ReadInt32();
            t.SymbolIndex = r.ReadInt32();
            t.ReferencePoint.X = r.ReadDouble();
            t.ReferencePoint.Y = r.ReadDouble();
            if (fileVersion >= 1.04)
            {
                t.Radius2 = r.ReadDouble();
            }
            if (fileVersion >= 1.09)
            {
                t.RowAngle = r.ReadDouble();
            }
            if (fileVersion >= 1.12)
            {
                t.CircRowIndex = r.ReadInt32();
                t.CircShapeIndex = r.ReadInt32();
                t.DirectedRowIndex = r.ReadInt32();
                t.DirectedTubeIndex = r.ReadInt32();
                t.OrderedRowIndex = r.ReadInt32();
                t.OrderedShapeIndex = r.ReadInt32();
            }
        }
    }

}
