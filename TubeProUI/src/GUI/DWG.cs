/*
 * Wraps one drawing page held in a MetaDraw surface as a project object: it keeps the drawing's
 * properties, renders the page through MD_ReportGenerator into a single page image, and saves or
 * loads it together with its linked views. RenderControl is the shared state that every method
 * reads or changes. Tags on its objects (TSV, VM2, VM3, SNP) name the project section views,
 * multiviews, 3D views and snapshots shown on the page. On save, the compressed drawing bytes are
 * followed by each referenced view's data. On load, those views are matched to or added into the
 * owning project, and the tags are then renamed to follow them. Other helpers import raster or
 * metafile pictures, duplicate or remove the views a drawing points at, and shift legacy template
 * objects by their stored margins.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Imaging;
using RENREDOR.TubePro.Classes;
using TubeProUI.FileExport;
using SpreadsheetGear;
using DevExpress.XtraRichEdit;
using RENREDOR.Classes;
using Size = System.Drawing.Size;
using RENREDOR.Classes.Objects.Static;
using static RENREDOR.Classes.Objects.DataSources.Utility;
using GUI.Views;
using GUI.Reporting;
using System.Linq;
using System.Text;
using DevExpress.XtraReports.UI;
using DevExpress.XtraCharts;
using DevExpress.XtraPdfViewer;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraPrintingLinks;
using DevExpress.XtraPrinting;
using WELRONEX.MetaDraw;

namespace GUI {
    /// <summary>
    /// A drawing object owned by a project. The project reference set in the constructor is used
    /// for rendering, view lookup and loading, and is dropped on Dispose.
    /// </summary>
    public class DWG : BaseObject {
        public bool InitializedEvents = false;
        public bool prfShowFieldNames = false;
        public bool prfHighlightFieldNames = false;
        public bool wasJustAdded = false;
        public bool IsTemp = false;
        TubeProUI.Project _project;
        /// <summary>
        /// The MetaDraw surface holding all drawing content. Rendering, export, serialization, tag
        /// searches and picture loading all act on this one instance, and its Current handle
        /// selects which object ObjTags reads and writes.
        /// </summary>
        public MetaDraw RenderControl = new MetaDraw();
        public bool keepInProject = true;
        /// <summary>
        /// Backing value for ReportImageUpToDate. It is returned only after every staleness check
        /// in the getter has passed.
        /// </summary>
        bool _reportImageUpToDate = false;
        /// <summary>
        /// Registers the reserved properties every drawing carries: a TYPE category whose value and
        /// caption are Drawing, visible Name and Description text entries, and hidden Filename and
        /// _Folder text entries.
        /// </summary>
        public DWG(TubeProUI.Project owner) {
            _project = owner;
            BaseProperties.Owner = this;
            CustomProperty addCustomProperty = BaseProperties.AddCustomProperty("TYPE", CustomProperty.PropertyType.Category);
            addCustomProperty.Reserved = true;
            addCustomProperty.Value = "Drawing";
            addCustomProperty.Caption = addCustomProperty.Value;
            BaseProperties.AddCustomProperty("Name", CustomProperty.PropertyType.Text).Reserved = true;
            BaseProperties.AddCustomProperty("Description", CustomProperty.PropertyType.Text).Reserved = true;
            CustomProperty addCustomProperty2 = BaseProperties.AddCustomProperty("Filename", CustomProperty.PropertyType.Text);
            addCustomProperty2.Reserved = true;
            addCustomProperty2.Hidden = true;
            CustomProperty addCustomProperty3 = BaseProperties.AddCustomProperty("_Folder", CustomProperty.PropertyType.Text);
            addCustomProperty3.Reserved = true;
            addCustomProperty3.Hidden = true;
        }

        /// <summary>
        /// Teardown of the surface runs inside its own try blocks, so a failure while clearing or
        /// disposing the MetaDraw control still lets base.Dispose run.
        /// </summary>
        public override void Dispose() {
            try {
                _project = null;
                try {
                    RenderControl.Current = ObjHandle.None;
                    RenderControl.PicWidth = 0;
                    RenderControl.PicHeight = 0;
                    RenderControl.Clear();
                    RenderControl.Dispose();
                }
                catch {
                }
            } catch {
            }
            base.Dispose();
        }

        /// <summary>
        /// The stored page image counts as stale in several cases: project properties have new
        /// values; any single 2D view, multiview or 3D model view placed on the drawing is stale;
        /// the drawing holds a health diagram and a project data source changed; or the drawing's
        /// own contents changed. Only when none of these apply does the stored flag decide.
        /// </summary>
        public override bool ReportImageUpToDate {
            get {
                if (_project.BaseProperties.HasNewValue) { return false; }
                List<GUI.Views.View2D> l1 = new MD_ReportGenerator().GetSingleView2DList(RenderControl);
                foreach (GUI.Views.View2D v in l1) {
                    if (!v.ReportImageUpToDate) { return false; };
                }
                List<GUI.Views.MultiView2D> l2 = new MD_ReportGenerator().GetMultiView2DList(RenderControl);
                foreach (GUI.Views.MultiView2D v in l2) {
                    if (!v.ReportImageUpToDate) { return false; };
                }
                List<GUI.Views.ModelView3D> l3 = new MD_ReportGenerator().GetMultiView3DList(RenderControl);
                foreach (ModelView3D v in l3) {
                    if (!v.ReportImageUpToDate) { return false; };
                }
                // Health diagrams have no flag of their own. One or more of them makes the drawing
                // depend on project data sources, while with zero diagrams the data-source check
                // never runs.
                List<HealthDiagram> l4 = new MD_ReportGenerator().GetHealthDiagramList(RenderControl);
                foreach (HealthDiagram v in l4) {
                    if (_project.AnyDataSourceWasChanged) { return false; };
                }
                if(this.ContentsChanged) { return false; };
                return _reportImageUpToDate;
            }
            // Setting only stores the flag. A later get can still return false if any of the
            // checks above fail.
            set {
                _reportImageUpToDate = value;
            }
        }
        public bool PerformLegacyScaling = false;
        /// <summary>
        /// Sets the picture to US Letter in twips: 8.5 x 1440 = 12240 wide and 11 x 1440 = 15840
        /// high, with the aspect ratio kept when scaling.
        /// </summary>
        public void InitLetterSize() {
            RenderControl.OrigWidth = 8.5f * 1440f;
            RenderControl.OrigHeight = 11 * 1440f;
            RenderControl.AutoScale = WELRONEX.MetaDraw.AutoScaleMode.KeepAspectRatio;
            RenderControl.PicXSize = RenderControl.OrigWidth;
            RenderControl.PicYSize = RenderControl.OrigHeight;
            RenderControl.ScaleUnits = ScaleUnits.Twips;

            // Picture width and height reuse the twip numbers, 12240 and 15840.
            RenderControl.PicWidth = (int)RenderControl.OrigWidth;   // pixels
            RenderControl.PicHeight = (int)RenderControl.OrigHeight;
        }
        public override string Type {
            get {
                return "Drawing";
            }
        }
        /// <summary>
        /// Backed by the NAME entry of the custom property collection rather than a field, so it is
        /// saved and loaded with BaseProperties.
        /// </summary>
        public override string Name {
            get { return base.BaseProperties.CustomProperties["NAME"].Value; }
            set {
                base.BaseProperties.CustomProperties["NAME"].Value = value;
            }
        }
        /// <summary>
        /// Rebuilds the page image only when the drawing is stale or no page image exists yet. The
        /// report generator first renders views and tags into RenderControl. The old images are
        /// then disposed, and a single page 1 image exported from the surface is added with the
        /// description as its text. Exceptions are swallowed, so a failed render leaves the flags
        /// and old images as they were.
        /// </summary>
        public override void GeneratePageImages(bool skipGraphics = false) {
            try {
                if (!ReportImageUpToDate || PageImages.Count == 0) {
                    MD_ReportGenerator R = new MD_ReportGenerator();
                    R.Render(this, _project, RenderControl, skipGraphics);
                    this.DisposePageImages();
                    PageImages.Add(new BaseObject.PageImage(1, this, this.getImage()));
                    PageImages[0].Text = this.Description;
                    ReportImageWasUpdated = true;
                    // Marks the drawing current and clears ContentsChanged, so the next
                    // ReportImageUpToDate call can return true unless project data changed in the
                    // meantime.
                    ReportImageUpToDate = true;
                    ContentsChanged = false;
                }
            } catch   {
            }
        }
        /// <summary>
        /// Public access to the exported picture; returns null when the export fails.
        /// </summary>
        public System.Drawing.Image GetImage() {
            return getImage();
        }
        /// <summary>
        /// Exports the drawing area as a JPEG with the Black export option at 1.5 times the
        /// original size, writes it to a temporary path, and loads it back as a Bitmap. For a
        /// Letter page set by InitLetterSize that gives 18360 x 23760. Any failure returns null.
        /// </summary>
        System.Drawing.Image getImage() {
            try {
                MD_ReportGenerator R = new MD_ReportGenerator();
                int c3 = R.GetMultiView3DList(RenderControl).Count;
                if (R.GetSingleView2DList(RenderControl).Count == 0) {
                    int c2 = R.GetMultiView2DList(RenderControl).Count;
                }

                RenderControl.ExportHeight = (int)(RenderControl.OrigHeight * 1.5);
                RenderControl.ExportWidth = (int)(RenderControl.OrigWidth * 1.5);
                RenderControl.ScaleUnits = ScaleUnits.Twips;
                RenderControl.ExportOptions = ExportFlags.Black;
                // GetTempFileName creates an empty file; appending .JPG gives a separate path for
                // the exported picture.
                string ss = System.IO.Path.GetTempFileName() + ".JPG";
                RenderControl.SavePicture(ss, PictureSource.ExportArea, PictureType.JPEG);
                return new Bitmap(ss);
            } catch {
                return null;
            }
        }

        #region Read and Write
        /// <summary>
        /// Serializes the surface through MetaDrawFileCompression and converts the bytes to a
        /// string; returns null on failure.
        /// </summary>
        string WriteDocToString() {
            try {
                return StringHandling.GetString(new MetaDrawFileCompression().Write(this.RenderControl, false));
            }
            catch {
                return null;
            }
        }
        /// <summary>
        /// The same serialization returned as raw bytes, or null on failure.
        /// </summary>
        byte[] WriteDocToBytes() {
            try {
                return new MetaDrawFileCompression().Write(this.RenderControl, false);
            }
            catch {
                return null;
            }
        }
        /// <summary>
        /// Writes the serialized surface into the caller's buffer. On failure the buffer is left as
        /// passed in, and WriteToFile then saves it as it is.
        /// </summary>
        void WriteDocToBytes(ref byte[] data) {
            try {
                new MetaDrawFileCompression().Write(this.RenderControl, ref data);

            } catch {
            }
        }
        /// <summary>
        /// Loads the surface from a string produced by WriteDocToString; errors are ignored.
        /// </summary>
        void ReadDocFromString(string docString) {
            try {
               new MetaDrawFileCompression().Read(this.RenderControl, StringHandling.GetBytes(docString), false);
            }
            catch {
            }
        }
        /// <summary>
        /// Reads uncompressed surface bytes; used for files older than format revision 1.26.
        /// </summary>
        void ReadDocFromBytes(byte[] data) {
            try {
                new MetaDrawFileCompression().Read(this.RenderControl, data, false);
            } catch {
            }
        }
        /// <summary>
        /// Reads surface bytes through the by-reference overload; used after
        /// ByteArrayCompressionUtility.Decompress for revision 1.26 and later.
        /// </summary>
        void ReadDocFromBytes(ref byte[] data) {
            try {
                new MetaDrawFileCompression().Read(this.RenderControl, ref data, false);
            } catch {
            }
        }

        /// <summary>
        /// A standalone drawing file is not read as a project file. Loaded views therefore keep the
        /// names the project gives them, the drawing's tags are renamed to match, and the surface
        /// is re-rendered.
        /// </summary>
        public override void ReadFromFile(string fileName) {
            using(BinaryReader t = new BinaryReader(File.Open(fileName, FileMode.Open))) {
                ReadFromFile(t, true, false, false);
            }
        }
        /// <summary>
        /// Writes the full format, including the linked view blocks.
        /// </summary>
        public override void WriteToFile(string fileName) {
            using (BinaryWriter t = new BinaryWriter(File.Open(fileName, FileMode.Create))) {
                WriteToFile(t, false);
            }
        }
        /// <summary>
        /// The RMSDWG variant reads and writes only properties, base members and the drawing bytes,
        /// with no view blocks.
        /// </summary>
        public void ReadFromRMSDWGFile(string fileName) {
            using (BinaryReader t = new BinaryReader(File.Open(fileName, FileMode.Open))) {
                ReadFromFile(t, true, true, false);
            }
        }
        public void WriteToRMSDWGFile(string fileName) {
            using (BinaryWriter t = new BinaryWriter(File.Open(fileName, FileMode.Create))) {
                WriteToFile(t, true);
            }
        }
        public override void WriteToFile(BinaryWriter file) {
            WriteToFile(file, false);
        }
        /// <summary>
        /// File layout: BaseProperties, base members, an Int32 byte count and the compressed
        /// drawing bytes. Unless writeAsRMSDWG is set, three blocks follow, each an Int32 count and
        /// then its entries. ReadFromFile reads in the same order, so any change here must be
        /// mirrored there.
        /// </summary>
        public void WriteToFile(BinaryWriter file, bool writeAsRMSDWG=false) {
            BaseProperties.WriteToFile(file, false, false);
            WriteBaseMembers(file);

            byte[] data = new byte[0];
            WriteDocToBytes(ref data);
            // Readers decompress these bytes only for format revision 1.26 and later; older files
            // hold raw bytes.
            ByteArrayCompressionUtility.Compress(ref data);
            file.Write(data.Length);
            file.Write(data);

            if (!writeAsRMSDWG) {
                MD_ReportGenerator r = new MD_ReportGenerator();

                // Single 2D views carry the section name as well as the view name, so the reader
                // can find the view inside its section.
                List<GUI.Views.View2D> viewList = r.GetSingleView2DList(RenderControl);
                if (viewList != null) {
                    file.Write(viewList.Count);
                    foreach (View2D v in viewList) {
                        SectionUtilities.WriteString(file, v.Section.Name);
                        SectionUtilities.WriteString(file, v.Name);
                        v.WriteToFile(file);
                    }
                }
                else {
                    // A null list still writes a zero count, which keeps the reader's fixed
                    // sequence of three counts aligned.
                    file.Write(0);
                }

                List<GUI.Views.MultiView2D> multiViewList = r.GetMultiView2DList(RenderControl);
                if (multiViewList != null) {
                    file.Write(multiViewList.Count);
                    foreach (MultiView2D v in multiViewList) {
                        SectionUtilities.WriteString(file, v.Name);
                        v.WriteToFile(file);
                    }
                }
                else {
                    file.Write(0);
                }

                // 3D model views are written as their name followed by their own data.
                List<GUI.Views.ModelView3D> multiView3DList = r.GetMultiView3DList(RenderControl);
                if (multiView3DList != null) {
                    file.Write(multiView3DList.Count);
                    foreach (ModelView3D v in multiView3DList) {
                        SectionUtilities.WriteString(file, v.Name);
                        v.WriteToFile(file);
                    }
                }
                else {
                    file.Write(0);
                }
            }
        }
        public override void ReadFromFile(BinaryReader file) {
            ReadFromFile(file, false, false);
        }
        /// <summary>
        /// Mirrors WriteToFile. The format revision read from BaseProperties decides two things:
        /// decompression (1.26 and later) and whether view blocks follow (1.21 and later, and not
        /// an RMSDWG read). With readingProjectFile, views keep their stored names; otherwise views
        /// get project-given names and the drawing's tags are renamed to follow them. updateCurrent
        /// re-renders the surface at the end, but only when view blocks were read.
        /// </summary>
        public void ReadFromFile(BinaryReader file, bool updateCurrent=false, bool readAsRMSDWG=false, bool readingProjectFile=false) {
            double formatRev = BaseProperties.ReadFromFile(file);
            ReadBaseMembers(file);
            // Unhides NAME after loading, whatever hidden flag was read from the file.
            BaseProperties.CustomProperties["NAME"].Hidden = false;
            // The Int32 count lets the reader take exactly the drawing bytes and leaves the stream
            // at the first view block.
            int nBytes = file.ReadInt32();
            byte [] data = file.ReadBytes(nBytes);
            // Example: a revision 1.25 file holds raw bytes and goes through
            // ReadDocFromBytes(data), while a 1.26 file is decompressed first.
            if(formatRev >= 1.26) {
                ByteArrayCompressionUtility.Decompress(ref data);
                ReadDocFromBytes(ref data);
            }
            else {
                ReadDocFromBytes(data);
            }
            // Both conditions are required; RMSDWG reads and revisions below 1.21 stop after the
            // drawing bytes.
            if (!readAsRMSDWG & formatRev >= 1.21) {
                MD_ReportGenerator r = new MD_ReportGenerator();

                int nViews = 0;
                // single views 
                nViews=file.ReadInt32();
                for (int i=0;i<nViews;i++) {
                    string secName = SectionUtilities.ReadString(file);
                    string viewName = SectionUtilities.ReadString(file);

                    // A section found by name is reused. If the view lookup throws or finds
                    // nothing, a new view is added to that section. An unknown section falls back
                    // to the first section in the layout, which must exist.
                    RENREDOR.TubePro.Classes.Section s = _project.Layout.Section(secName);
                    View2D v = null;
                    if (s != null) {
                        try {
                            v = s.View(viewName);
                        }
                        catch {
                        }
                        if (v == null) {
                            v = s.AddView();
                        }
                    }
                    else {
                        s = _project.Layout.Sections[0];
                        v = s.AddView();
                    }
                    // Captured before ReadFromFile, which overwrites the name with the stored one.
                    string givenName = v.Name;
                    v.ReadFromFile(file);
                    // For a standalone drawing, the view keeps its project-given name. Tags using
                    // the stored section and view names are renamed first, because
                    // RenameSectionViewTags needs the old names still held in SECTION NAME and
                    // VIEW NAME; only then are those properties updated.
                    if (!readingProjectFile) {
                        v.Name = givenName;
                        r.RenameSectionViewTags(this, v.BaseProperties.CustomProperties["SECTION NAME"].Value, v.BaseProperties.CustomProperties["VIEW NAME"].Value, s.Name, v.Name);
                        v.ReportImageWasUpdated = true;
                        v.BaseProperties.CustomProperties["SECTION NAME"].Value = s.Name;
                        v.BaseProperties.CustomProperties["VIEW NAME"].Value = v.Name;
                    }


                }
                // Multiviews
                nViews = file.ReadInt32();
                for (int i = 0; i < nViews; i++) {
                    string viewName = SectionUtilities.ReadString(file);
                    if (!readingProjectFile) {
                        // Outside a project file, each stored multiview becomes a new one even if
                        // a multiview of that name exists, and its VM2 tags are renamed from the
                        // stored name to the given one.
                        MultiView2D v = _project.Layout.AddViewMulti2D(true);

                        string givenName = v.Name;
                        v.ReadFromFile(file, true);
                        string sOrigName= viewName;
                        v.Name = givenName;
                        r.RenameViewTags(this, "VM2", sOrigName, v.Name);
                        v.ReportImageWasUpdated = true;
                    }
                    else {
                        // Inside a project file, the multiview is matched by name and added only
                        // when absent, keeping its stored data and name.
                        MultiView2D v = _project.Layout.MultiView2D(viewName);
                        if(v == null) {
                            v = _project.Layout.AddViewMulti2D(true);
                        }

                        string givenName = v.Name;
                        v.ReadFromFile(file, true, true);
                    }
                }
                // 3D Views 
                nViews = file.ReadInt32();
                for (int i = 0; i < nViews; i++) {
                    string viewName = SectionUtilities.ReadString(file);
                    // 3D views are reused by name in both cases and added only when absent.
                    ModelView3D v = _project.ModelView3D(viewName); ;
                    if (v == null) {
                        v = _project.AddModelView3D(null);
                    }
                    string givenName = v.Name;
                    v.ReadFromFile(file);
                    if(!readingProjectFile) { 
                        v.Name = givenName;
                        r.RenameViewTags(this, "VM3", viewName, v.Name);
                        // Snapshot tags hold view|snapshot, so renaming swaps the view prefix
                        // including its bar, for example Old| becomes New|.
                        r.RenameSnapshotTags(this, "SNP", viewName +"|", v.Name+"|");
                        v.ReportImageWasUpdated = true;
                    }
                }
                if (updateCurrent) { 
                    r.Render(this, _project, RenderControl);
                }
            }
        }
        #endregion

        /// <summary>
        /// Forces the control handle and its graphics to be created; failures are ignored.
        /// </summary>
        public override void SetupView() {
            try {
                RenderControl.CreateControl();
                RenderControl.CreateGraphics();
            }
            catch {
            }
        }

        #region Helper PAdF Routines

        /// <summary>
        /// Inserts an image into the drawing and returns the handle of the new object, or
        /// NullHandle on failure. The picture is built in a temporary MetaDraw sized to the image
        /// in pixels, optionally tagged with owner data, and copied into RenderControl. The passed
        /// image is disposed here, so callers must not use it afterwards.
        /// </summary>
        public ObjHandle LoadRasterImage(Image image, bool convertToRasterifNeeded = false, string ownerURI="") {
            try {
                if (convertToRasterifNeeded) {
                    if (image is System.Drawing.Imaging.Metafile) { 
                        // Metafiles are rasterized by placing them in a rich-edit document,
                        // exporting that document to a PNG file through a printing link, and
                        // reloading the file as a Bitmap.
                        using (DevExpress.XtraRichEdit.RichEditControl d = new DevExpress.XtraRichEdit.RichEditControl()) {
                            var pos = d.Document.Range.Start;
                            d.Document.Images.Insert(d.Document.Range.Start, image);

                            var options = new ImageExportOptions();
                            PrintableComponentLink link = new PrintableComponentLink() { PrintingSystem = new PrintingSystem() };
                            options.Format = System.Drawing.Imaging.ImageFormat.Png;
                            options.PageRange = "1-1000"; // make it arbitrarily long
                            link.Component = d;
                            string ss = System.IO.Path.GetTempFileName();
                            link.ExportToImage(ss, options);
                            image = new Bitmap(ss);
                        }
                    }
                }
                // A temporary surface lets the picture and its tags be set up before ImageHandling
                // duplicates its contents into RenderControl.
                using (MetaDraw temp = new MetaDraw()) {
                    temp.CreateControl();
                    temp.CreateGraphics();
                    temp.Clear();
                    RenderControl.ResetPicture();
                    temp.ResetPicture();
                    temp.AutoScale = WELRONEX.MetaDraw.AutoScaleMode.KeepAspectRatio;
                    temp.LoadPicture(image, PictureSource.EnhancedMetafile);
                    temp.ScaleUnits = ScaleUnits.Pixels;   //  use pixels for consistency with other dimensions
                    // The bitmap object spans the whole image, and the original and picture sizes
                    // match it; for example, a 640 x 480 image gives a rectangle at 0,0 of 640 by
                    // 480.
                    temp.AddObject(ObjectTypes.Bitmap, new Rectangle(0, 0, image.Width, image.Height));
                    temp.OrigWidth = image.Width;
                    temp.OrigHeight = image.Height;
                    temp.PicXSize = (int)temp.OrigWidth;
                    temp.PicYSize = (int)temp.OrigHeight;
                    temp.PicWidth = (int)temp.OrigWidth;
                    temp.PicHeight = (int)temp.OrigHeight;

                    // ownerURI has the form type|name|variable. With fewer than three parts no
                    // tags are set, so A|B is ignored, while A|B|C sets OWNERTYPE A, OWNERNAME B
                    // and DOCVARIABLE C.
                    if(ownerURI !="") {
                        string[] s = ownerURI.Split('|');
                        if(s.Length > 2 ) {
                            temp.ObjTags["OWNERTYPE"] = s[0];
                            temp.ObjTags["OWNERNAME"] = s[1];
                            temp.ObjTags["DOCVARIABLE"] = s[2];
                        }
                    }

                    new RENREDOR.Classes.Static.ImageHandling().duplicateMDContents(temp, RenderControl);
                    // After the copy, the surface is deselected and moved with
                    // ObjMove.MetaDrawest, and the object current at that point is returned as the
                    // handle.
                    RenderControl.Current = ObjHandle.None;
                    RenderControl.ObjMove(ObjMove.MetaDrawest);
                    image.Dispose();
                    return RenderControl.Current;
                }
            }
            catch {
                return ObjHandle.NullHandle;
            }
        }
        /// <summary>
        /// Loads a raster file and places it without conversion or owner tags. The returned handle
        /// is discarded, and errors such as a missing file are ignored.
        /// </summary>
        public void LoadRasterFile(string filename) {
            try {
                using (Bitmap bmp = new Bitmap(filename)) {
                    LoadRasterImage(bmp);
                }
            }
            catch {
            }
        }
        /// <summary>
        /// Loads a drawing file into RenderControl and, separately, into an offscreen control that
        /// is used only for tag processing with legend index -1.
        /// </summary>
        public void LoadPicture(string filename) {
            try {
                // odd MBT code. We must MetaDraw.Clear() the rendering control and then load the
                // picture into the offscreen MetaDraw control to inspect and get the objects we need for manipulation. Otherwise,
                // it fails to find the tags we are looking for.
                // perhaps it shouldn't be necessary to call MetaDraw.Clear() with a file, but does erase the objects in the original??
                using (MetaDraw m1 = new MetaDraw()) {
                    m1.CreateControl();
                    m1.CreateGraphics();
                    m1.LoadPicture(filename, PictureSource.FileDefault);
                    RenderControl.LoadPicture(filename, PictureSource.FileDefault);
                    MD_ReportGenerator R = new MD_ReportGenerator();
                    R.ProcessT45DrawingTags(_project, m1, -1);
                    RenderControl.Current = ObjHandle.None;
                }
            }
            catch {
            }
        }
        /// <summary>
        /// Same as LoadPicture(string), but passes the caller's legend index to
        /// ProcessT45DrawingTags.
        /// </summary>
        public void LoadPicture(string filename, int legendIndex) {
            // odd MBT code. We must MetaDraw.Clear() the rendering control and then load the
            // picture into the offscreen MetaDraw control to inspect and get the objects we need for manipulation. Otherwise,
            // it fails to find the tags we are looking for.
            // perhaps it shouldn't be necessary to call MetaDraw.Clear() with a file, but does erase the objects in the original??
            try {
                using (MetaDraw m1 = new MetaDraw()) {
                    m1.CreateControl();
                    m1.CreateGraphics();
                    m1.LoadPicture(filename, PictureSource.FileDefault);
                    RenderControl.LoadPicture(filename, PictureSource.FileDefault);
                    MD_ReportGenerator R = new MD_ReportGenerator();
                    R.ProcessT45DrawingTags(_project, m1, legendIndex);
                    RenderControl.Current = ObjHandle.None;
                }
            }
            catch {
            }
        }

        public void WriteWmfFile(System.IO.BinaryWriter t) {
            // write the picture meta-file for the current drawing to the 
            // output stream
            try {
                // Exports the drawing area to an enhanced metafile in a temporary file, then
                // writes an Int32 length followed by those bytes so a reader can take the count
                // first. The temporary file is deleted afterwards, and failures are ignored.
                string path = System.IO.Path.GetTempFileName();
                RenderControl.SavePicture(path, PictureSource.ExportArea, PictureType.EnhancedMetafile);
                byte[] c;
                using (FileStream stream = File.OpenRead(path)) {
                    // Alocate the size of the array equal to the size of the stream
                    c = new byte[stream.Length];
                    // Read the stream into the array
                    stream.Read(c, 0, c.Length);
                }
                t.Write(c.Length);
                t.Write(c);
                File.Delete(path);
            }
            catch {
            }
        }

        public bool SaveAsPdf(string fileName) {
            try {
                return false;
            }
            catch {
                return false;
            }
        }

        internal void ReplaceViewsWithCopies(DWG orig) {
            // pass this a copy of a drawing view.
            // It duplicates any Tubesheet view and uses the newly-duplicated objects 
            // to update the tags in this drawing so that they point to these new objects.
            // The intended use is for the PublishWithData feature, so the substitutions 
            // are completed when the file is opened.
            try {
                // Each of the three passes first gathers matching handles and then revisits them
                // with safeSetCurrent, so tags are rewritten only after the search over them has
                // finished.
                MetaDraw m = this.RenderControl;
                m.Current = ObjHandle.None;
                List<ObjHandle> objList = new List<ObjHandle>();
                // The first search starts from the current selection; later ones use
                // NotFromCurrent to step past the last match. The loop stops once no further
                // object matches and Current becomes NullHandle.
                m.FindObjectTags("TSV", "", FindTagsFlags.PartialCompare | FindTagsFlags.FromEnd
                                  | FindTagsFlags.FromCurrent | FindTagsFlags.BackToStart);
                while (m.Current != ObjHandle.NullHandle) {
                    objList.Add(m.Current);
                    m.FindObjectTags("TSV", "", FindTagsFlags.PartialCompare | FindTagsFlags.FromEnd
                                      | FindTagsFlags.NotFromCurrent | FindTagsFlags.BackToStart);
                }
                // now update that list
                for (int i = 0; i < objList.Count; i++) {
                    var h = objList[i];
                    if (safeSetCurrent(m, h)) {
                        // The SECTION_NAME and VIEW_NAME tags on the object locate the view. Only
                        // when both resolve is a copy made, added to the same section and given
                        // page images, with its name written back into VIEW_NAME.
                        var s = _project.Section(m.ObjTags["SECTION_NAME"].ToString());
                        View2D v = null;
                        if (s != null) {
                            v = s.View(m.ObjTags["VIEW_NAME"].ToString());
                        }
                        if(v != null ) { 
                            View2D v1 = (View2D)_project.Duplicate(v);
                            s.AddView(v1);
                            v1.GeneratePageImages();
                            m.ObjTags["VIEW_NAME"] = v1.Name;
                        }
                    }
                }
                objList = new List<ObjHandle>();
                m.Current = ObjHandle.None;
                m.FindObjectTags("VM2", "", FindTagsFlags.PartialCompare | FindTagsFlags.FromEnd
                                  | FindTagsFlags.FromCurrent | FindTagsFlags.BackToStart);
                while (m.Current != ObjHandle.NullHandle) {
                    objList.Add(m.Current);
                    m.FindObjectTags("VM2", "", FindTagsFlags.PartialCompare | FindTagsFlags.FromEnd
                                      | FindTagsFlags.NotFromCurrent | FindTagsFlags.BackToStart);
                }
                // now update that list
                for (int i = 0; i < objList.Count; i++) {
                    var h = objList[i];
                    if (safeSetCurrent(m, h)) {
                        // VM2 objects name a project multiview in VIEW_NAME; the copy is added to
                        // the layout and the tag is retargeted to it.
                        var s = _project.MultiView2D(m.ObjTags["VIEW_NAME"].ToString());
                        if (s != null) {
                            MultiView2D v1 = (MultiView2D)_project.Duplicate(s);
                            _project.Layout.AddViewMulti2D(v1, false);
                            v1.GeneratePageImages();
                            m.ObjTags["VIEW_NAME"] = v1.Name;
                        }
                    }
                }
                // Snapshots run in their own try, so a failure there still leaves the view and
                // multiview retargeting in place.
                try { 
                    // Update the snapshot
                    objList = new List<ObjHandle>();
                    m.Current = ObjHandle.None;
                    m.FindObjectTags("SNP", "", FindTagsFlags.PartialCompare | FindTagsFlags.FromEnd
                                      | FindTagsFlags.FromCurrent | FindTagsFlags.BackToStart);
                    while (m.Current != ObjHandle.NullHandle) {
                        objList.Add(m.Current);
                        m.FindObjectTags("SNP", "", FindTagsFlags.PartialCompare | FindTagsFlags.FromEnd
                                          | FindTagsFlags.NotFromCurrent | FindTagsFlags.BackToStart);
                    }
                    // now update that list
                    for (int i = 0; i < objList.Count; i++) {
                        var h = objList[i];
                        if (safeSetCurrent(m, h)) {

                            // The SNP tag has the form view|snapshot; for example, A|S1 looks up
                            // snapshot S1 in 3D view A. The duplicate's owner name and its own
                            // name replace the tag.
                            var t = m.ObjTags["SNP"].ToString().Split('|');
                            ModelView3D V1 = _project.ModelView3D(t[0]);
                            ModelView3D.Snapshot v2 = V1.GetSnapshot(t[1]);

                            if (v2 != null) {
                                ModelView3D.Snapshot v1 = V1.DuplicateSnapshot(v2);
                                m.ObjTags["SNP"] = v1.Owner.Name + "|" + v1.Name;
                            }
                        }
                    }
                }
                catch {
                    // Debug.Assert(false) stops execution in debug builds and does nothing in
                    // release builds.
                    System.Diagnostics.Debug.Assert(false);
                }
            }
            catch {
                System.Diagnostics.Debug.Assert(false);
            }
        }

        /// <summary>
        /// Runs the same three passes as the overload that takes a drawing, on this drawing's own
        /// tags.
        /// </summary>
        internal void ReplaceViewsWithCopies() {
            // duplicates any Tubesheet view and uses the newly-duplicated objects 
            // to update the tags in the drawing so that they point to these new objects.
           
            try {
                MetaDraw m = this.RenderControl;
                m.Current = ObjHandle.None;
                // Tube Sheet Views duplicate
                List<ObjHandle> objList = new List<ObjHandle>();
                m.FindObjectTags("TSV", "", FindTagsFlags.PartialCompare | FindTagsFlags.FromEnd
                                  | FindTagsFlags.FromCurrent | FindTagsFlags.BackToStart);
                while (m.Current != ObjHandle.NullHandle) {
                    objList.Add(m.Current);
                    m.FindObjectTags("TSV", "", FindTagsFlags.PartialCompare | FindTagsFlags.FromEnd
                                      | FindTagsFlags.NotFromCurrent | FindTagsFlags.BackToStart);
                }
                // now update that list
                for (int i = 0; i < objList.Count; i++) {
                    var h = objList[i];
                    if (safeSetCurrent(m, h)) {
                        var s = _project.Section(m.ObjTags["SECTION_NAME"].ToString());
                        View2D v = null;
                        if (s != null) {
                            v = s.View(m.ObjTags["VIEW_NAME"].ToString());
                        }
                        if (v != null) {
                            View2D v1 = (View2D)_project.Duplicate(v);
                            s.AddView(v1);
                            v1.GeneratePageImages();
                            m.ObjTags["VIEW_NAME"] = v1.Name;
                        }
                    }
                }

                // Multiviews
                objList = new List<ObjHandle>();
                m.Current = ObjHandle.None;
                m.FindObjectTags("VM2", "", FindTagsFlags.PartialCompare | FindTagsFlags.FromEnd
                                  | FindTagsFlags.FromCurrent | FindTagsFlags.BackToStart);
                while (m.Current != ObjHandle.NullHandle) {
                    objList.Add(m.Current);
                    m.FindObjectTags("VM2", "", FindTagsFlags.PartialCompare | FindTagsFlags.FromEnd
                                      | FindTagsFlags.NotFromCurrent | FindTagsFlags.BackToStart);
                }
                // now update that list
                for (int i = 0; i < objList.Count; i++) {
                    var h = objList[i];
                    if (safeSetCurrent(m, h)) {
                        var s = _project.MultiView2D(m.ObjTags["VIEW_NAME"].ToString());
                        if (s != null) {
                            MultiView2D v1 = (MultiView2D)_project.Duplicate(s);
                            _project.Layout.AddViewMulti2D(v1, false);
                            v1.GeneratePageImages();
                            m.ObjTags["VIEW_NAME"] = v1.Name;
                        }
                    }
                }
                try {
                    // Update the snapshot
                    objList = new List<ObjHandle>();
                    m.Current = ObjHandle.None;
                    m.FindObjectTags("SNP", "", FindTagsFlags.PartialCompare | FindTagsFlags.FromEnd
                                      | FindTagsFlags.FromCurrent | FindTagsFlags.BackToStart);
                    while (m.Current != ObjHandle.NullHandle) {
                        objList.Add(m.Current);
                        m.FindObjectTags("SNP", "", FindTagsFlags.PartialCompare | FindTagsFlags.FromEnd
                                          | FindTagsFlags.NotFromCurrent | FindTagsFlags.BackToStart);
                    }
                    // now update that list
                    for (int i = 0; i < objList.Count; i++) {
                        var h = objList[i];
                        if (safeSetCurrent(m, h)) {

                            var t = m.ObjTags["SNP"].ToString().Split('|');
                            ModelView3D V1 = _project.ModelView3D(t[0]);
                            ModelView3D.Snapshot v2 = V1.GetSnapshot(t[1]);

                            if (v2 != null) {
                                ModelView3D.Snapshot v1 = V1.DuplicateSnapshot(v2);
                                m.ObjTags["SNP"] = v1.Owner.Name + "|" + v1.Name;
                            }
                        }
                    }
                }
                catch {
                    System.Diagnostics.Debug.Assert(false);
                }
            }
            catch {
                System.Diagnostics.Debug.Assert(false);
            }
        }
        /// <summary>
        /// Removes from the project the section views and multiviews named by this drawing's TSV
        /// and VM2 tags. The tags themselves, 3D views and snapshots are left untouched.
        /// </summary>
        public void RemoveAllDrawingViewsFromProject() {
            try {
                MetaDraw m = this.RenderControl;
                m.Current = ObjHandle.None;
                List<ObjHandle> objList = new List<ObjHandle>();
                m.FindObjectTags("TSV", "", FindTagsFlags.PartialCompare | FindTagsFlags.FromEnd
                                  | FindTagsFlags.FromCurrent | FindTagsFlags.BackToStart);
                while (m.Current != ObjHandle.NullHandle) {
                    objList.Add(m.Current);
                    m.FindObjectTags("TSV", "", FindTagsFlags.PartialCompare | FindTagsFlags.FromEnd
                                      | FindTagsFlags.NotFromCurrent | FindTagsFlags.BackToStart);
                }
                // now update that list
                for (int i = 0; i < objList.Count; i++) {
                    var h = objList[i];
                    if (safeSetCurrent(m, h)) {
                        var s = _project.Section(m.ObjTags["SECTION_NAME"].ToString());
                        View2D v = null;
                        if (s != null) {
                            v = s.View(m.ObjTags["VIEW_NAME"].ToString());
                            if (v != null) {
                                // A tag whose section or view no longer exists is skipped.
                                s.Views.Remove(v);
                            }
                        }
                    }
                }

                // Multiviews
                objList = new List<ObjHandle>();
                m.Current = ObjHandle.None;
                m.FindObjectTags("VM2", "", FindTagsFlags.PartialCompare | FindTagsFlags.FromEnd
                                  | FindTagsFlags.FromCurrent | FindTagsFlags.BackToStart);
                while (m.Current != ObjHandle.NullHandle) {
                    objList.Add(m.Current);
                    m.FindObjectTags("VM2", "", FindTagsFlags.PartialCompare | FindTagsFlags.FromEnd
                                      | FindTagsFlags.NotFromCurrent | FindTagsFlags.BackToStart);
                }
                // now update that list
                for (int i = 0; i < objList.Count; i++) {
                    var h = objList[i];
                    if (safeSetCurrent(m, h)) {
                        var s = _project.MultiView2D(m.ObjTags["VIEW_NAME"].ToString());
                        if (s != null) {
                            _project.Layout.MultiView2Ds.Remove(s);
                        }
                    }
                }
            }
            catch {
                System.Diagnostics.Debug.Assert(false);
            }
        }

        /// <summary>
        /// Returns false instead of throwing when a handle can no longer be made current, so the
        /// callers skip stale handles.
        /// </summary>
        bool safeSetCurrent(MetaDraw md, ObjHandle h) {
            try{
                md.Current = h; 
                return true;   
            }
            catch {
                return false;
            }
        }
        internal void AdjustT5LegacyTemplate() {
            /* We're loading the old T5 template, that has the old, random, very non-standard, coordinates.
             * We're attempting to adjust them by the amount of resistricted margin of 1/2 inch left and top
             * This is only applied to T5.0 template files with margin values in thei tags. 
             */
            try {
                // Get the margins
                int xl = 0, yt = 0;
                RenderControl.Current = ObjHandle.None; // select the metafile
                if (RenderControl.ObjTags["mgl"]!=null ) {
                    // Margin tags hold inches and are converted to twips by multiplying by 1440,
                    // so 0.5 becomes 720.
                    xl = System.Convert.ToInt32(RENREDOR.Classes.Objects.Static.HelperFunctions.sdbl(RenderControl.ObjTags["mgl"].ToString()) * 1440);
                }
                if (RenderControl.ObjTags["mgr"] != null) {
                    int xr = System.Convert.ToInt32(RENREDOR.Classes.Objects.Static.HelperFunctions.sdbl(RenderControl.ObjTags["mgr"].ToString()) * 1440);
                }
                if (RenderControl.ObjTags["mgt"] != null) {
                    yt = System.Convert.ToInt32(RENREDOR.Classes.Objects.Static.HelperFunctions.sdbl(RenderControl.ObjTags["mgt"].ToString()) * 1440);
                }
                if (RenderControl.ObjTags["mgb"] != null) {
                    int yb = System.Convert.ToInt32(RENREDOR.Classes.Objects.Static.HelperFunctions.sdbl(RenderControl.ObjTags["mgb"].ToString()) * 1440);
                }

                // Move all the other object by the margins
                MetaDraw md = RenderControl;
                // Walks every object from the MetaDrawest position forward until NullHandle,
                // shifting each by the left and top margins in world coordinates. For example, an
                // object at 1000,2000 with half-inch margins moves to 1720,2720.
                md.ObjMove(ObjMove.MetaDrawest);
                while (md.Current != ObjHandle.NullHandle) {
                    Rectangle b = md.ObjGetBounds(CoordType.World);
                    md.ObjSetBounds(new Rectangle(b.X + xl, b.Y + yt, b.Width, b.Height), CoordType.World);
                    md.ObjMove(ObjMove.Forward);
                }
                // clear the margins tags
                RenderControl.ObjTags["mgl"]= null;
                RenderControl.ObjTags["mgr"] = null;
                RenderControl.ObjTags["mgt"] = null;
                RenderControl.ObjTags["mgb"] = null;
                RenderControl.Current = ObjHandle.None;// deselct
            }
            catch {
            }
        }
        #endregion
    }
}
