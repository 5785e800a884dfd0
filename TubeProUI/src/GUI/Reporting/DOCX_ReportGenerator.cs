/*
 * Fills report documents held in DevExpress rich-edit controls. It answers DOCVARIABLE fields
 * through one CalculateDocumentVariable handler, and it replaces placeholder images whose Uri
 * names a project object with freshly generated pictures. Render handles each section's headers,
 * then its footers, then the body; each pass updates fields first and then calls RenderCharts on
 * the same range. RenderCharts reads each image's Uri ("TAG|name|..."), removes stale extra pages,
 * regenerates images and inserts them where the placeholder stood. Per-object flags
 * (ReportImageUpToDate, CurrentInMainReport) decide what gets redrawn. GetGeneratedRtf and
 * ParseRTF run the same handler over a bare RTF string in a separate control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using GUI.Views;
using RENREDOR.Classes.Objects;
using RENREDOR.Classes.Static;
using FileAttachment = GUI.FileAttachment;
using Globals = TubeProUI.Globals;
namespace GUI.Reporting
{
    /// <summary>
    /// Holds the report being rendered, an optional data source and a parser shared by the variable
    /// handler. Dispose disposes the DOCX last given to Render, so the generator ends up owning
    /// that document.
    /// </summary>
    public class DOCX_ReportGenerator : IDisposable
    {
        #region Storage

        /// <summary>
        /// The report last passed to Render. The handler reads its Name for "_SELF" sources, and
        /// UpdateDRGFields passes it to the parser. It is null until Render runs, so an earlier
        /// "_SELF" field throws inside the handler, and the handler's catch swallows that.
        /// </summary>
        private DOCX _DOCX;

        /// <summary>
        /// When this is non-null, the handler replaces the source part of every default-case field
        /// with this data source's Name, so the same field text reads from this source.
        /// </summary>
        private DataSource _DS;

        /// <summary>
        /// While true, the handler returns at once without setting Handled or Value for any
        /// variable.
        /// </summary>
        private bool _cancelEvents = false;

        /// <summary>
        /// Parser used by the handler's default case. UpdateDRGFields creates its own instance
        /// instead.
        /// </summary>
        private Parsing p = new Parsing(); 
        #endregion

        #region Constructor
        /// <summary>
        /// Does nothing. All working state is set later by Render.
        /// </summary>
        public DOCX_ReportGenerator()
        {
            
        } 
        #endregion

        /// <summary>
        /// Loads the RTF into a new control, attaches the variable handler and updates every field,
        /// so each DOCVARIABLE raises the event and gets its value. It then returns the control's
        /// RTF with those results in place. Any exception returns null, not the input, so callers
        /// must check for null.
        /// </summary>
        public string GetGeneratedRtf(string s)
        {
            try
            {
                RichEditControl c = new RichEditControl();
                c.RtfText = s;
                c.CalculateDocumentVariable += rc_CalculateDocumentVariable;

                // Updating the fields is what raises CalculateDocumentVariable; without this call
                // the returned RTF would hold the fields' old results.
                c.Document.Fields.Update();
                return c.RtfText;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Order of work: attach the handler once per DOCX, suspend redraw, then for each section
        /// the four header kinds and the four footer kinds, then the body. skipGraphics reaches
        /// GeneratePageImages only for objects that are not data sources. Any exception ends the
        /// call silently.
        /// </summary>
        public void Render(DOCX docx, TubeProUI.Project project, bool skipGraphics = false)
        {
            try
            {
                List<string> newBaseObjects = new List<string>();
                _DOCX = docx;

                // The flag stored on the DOCX keeps the handler from being attached twice to the
                // same control across renders, which would run it twice for every variable.
                if (!_DOCX.CalculateDocumentVariable_Initalized)
                {
                    _DOCX.RenderControl.CalculateDocumentVariable += rc_CalculateDocumentVariable;
                    _DOCX.CalculateDocumentVariable_Initalized = true;
                }

                // RenderCharts marks the objects it renders in the main body as
                // CurrentInMainReport, and later renders then skip them. These two flags are
                // snapshotted here so that each header or footer pass and the main body start from
                // the same state.
                bool CurrentInMainReport = docx.CurrentInMainReport;
                bool ReportImageUpToDate = project.ReportImageUpToDate;

                // Redraw is suspended while many deletes and inserts are made, and resumed by
                // EndUpdate once the body pass is done.
                docx.RenderControl.BeginUpdate();
                //render sections headers and footers. 
                foreach (Section s in docx.RenderControl.Document.Sections)
                {
                    // Each header kind is edited between BeginUpdateHeader and EndUpdateHeader.
                    // Its fields are updated before RenderCharts, so images are processed after
                    // the field results are in place.
                    if (s.HasHeader(HeaderFooterType.First))
                    {
                        SubDocument headerDocument = s.BeginUpdateHeader(HeaderFooterType.First);
                        headerDocument.Fields.Update();
                        // Passing the header's own Range limits the image scan to this header. re
                        // stays null, so RenderCharts falls back to docx.RenderControl, while
                        // subdoc sends every delete and insert to the header.
                        RenderCharts(docx, project, null, skipGraphics, headerDocument, headerDocument.Range);
                        s.EndUpdateHeader(headerDocument);
                    }
                    if (s.HasHeader(HeaderFooterType.Primary))
                    {
                        SubDocument headerDocument = s.BeginUpdateHeader(HeaderFooterType.Primary);
                        headerDocument.Fields.Update();
                        RenderCharts(docx, project, null, skipGraphics, headerDocument, headerDocument.Range);
                        s.EndUpdateHeader(headerDocument);
                    }
                    if (s.HasHeader(HeaderFooterType.Even))
                    {
                        SubDocument headerDocument = s.BeginUpdateHeader(HeaderFooterType.Even);
                        headerDocument.Fields.Update();
                        RenderCharts(docx, project, null, skipGraphics, headerDocument, headerDocument.Range);
                        s.EndUpdateHeader(headerDocument);
                    }
                    if (s.HasHeader(HeaderFooterType.Odd))
                    {
                        SubDocument headerDocument = s.BeginUpdateHeader(HeaderFooterType.Odd);
                        headerDocument.Fields.Update();
                        RenderCharts(docx, project, null, skipGraphics, headerDocument, headerDocument.Range);
                        s.EndUpdateHeader(headerDocument);
                    }

                    // Undoes any change the header passes made to the two flags, so the footers
                    // start from the same state.
                    docx.CurrentInMainReport = CurrentInMainReport;
                    project.ReportImageUpToDate = ReportImageUpToDate;

                    // Footers get the same treatment as headers: update the fields, then replace
                    // the images inside the footer's own subdocument range.
                    if (s.HasFooter(HeaderFooterType.First))
                    {
                        SubDocument footerDocument = s.BeginUpdateFooter(HeaderFooterType.First);
                        footerDocument.Fields.Update();
                        RenderCharts(docx, project, null, skipGraphics, footerDocument, footerDocument.Range);
                        s.EndUpdateFooter(footerDocument);
                    }
                    if (s.HasFooter(HeaderFooterType.Primary))
                    {
                        SubDocument footerDocument = s.BeginUpdateFooter(HeaderFooterType.Primary);
                        footerDocument.Fields.Update();
                        RenderCharts(docx, project, null, skipGraphics, footerDocument, footerDocument.Range);
                        s.EndUpdateFooter(footerDocument);
                    }
                    if (s.HasFooter(HeaderFooterType.Even))
                    {
                        SubDocument footerDocument = s.BeginUpdateFooter(HeaderFooterType.Even);
                        footerDocument.Fields.Update();
                        RenderCharts(docx, project, null, skipGraphics, footerDocument, footerDocument.Range);
                        s.EndUpdateFooter(footerDocument);
                    }
                    if (s.HasFooter(HeaderFooterType.Odd))
                    {
                        SubDocument footerDocument = s.BeginUpdateFooter(HeaderFooterType.Odd);
                        footerDocument.Fields.Update();
                        RenderCharts(docx, project, null, skipGraphics, footerDocument, footerDocument.Range);
                        s.EndUpdateFooter(footerDocument);
                    }
                }

                // Restores the two flags again so the main body pass starts from the same state.
                docx.CurrentInMainReport = CurrentInMainReport;
                project.ReportImageUpToDate = ReportImageUpToDate;
                // The body's fields are updated only after all headers and footers, just before
                // its images are replaced.
                _DOCX.RenderControl.Document.Fields.Update();
                // With no subdoc this is the only pass whose rendered objects are marked
                // CurrentInMainReport at the end of RenderCharts.
                RenderCharts(docx, project, null, skipGraphics, null);
                // Resumes redraw so that all changes from the header, footer and body passes
                // appear together.
                docx.RenderControl.EndUpdate();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Works in two phases over the images of one range. First it deletes extra pages ("TMP"
        /// Uris) whose object no longer counts as current. Then it replaces each tagged placeholder
        /// image with newly built ones. re defaults to docx.RenderControl and range defaults to
        /// that control's whole document. Any exception ends the pass silently, and the objects
        /// rendered so far are not marked.
        /// </summary>
        public void RenderCharts(DOCX docx, TubeProUI.Project project, RichEditControl re = null, bool skipGraphics = false,
            SubDocument subdoc = null, DocumentRange range = null)
        {
            try
            {
                // Objects rendered in this pass. In the main report's body they are marked
                // CurrentInMainReport only after the loop, so every image of the same object in
                // this range is still regenerated.
                List<BaseObject> BaseObjectsToReset = new List<BaseObject>();
                // Callers such as Render pass no control, so the report's own RenderControl is
                // used; a separate editor can be passed instead.
                if (re == null)
                    re = docx.RenderControl;

                // Without an explicit range the whole main document is scanned.
                if (range == null)
                    range = re.Document.Range;

                ReadOnlyDocumentImageCollection imgs;
                // Images are read from the subdocument when one is given, so header and footer
                // images come from the subdocument that owns them.
                if (subdoc == null)
                {
                    imgs = re.Document.Images.Get(range);
                }
                else
                {
                    imgs = subdoc.Images.Get(range);
                }

                //Remove Temporary items that are
                // no longer currentInMainReport
                List<DocumentImage> imagesToRemove = new List<DocumentImage>();
                // A "TMP" Uri marks an extra page inserted by an earlier pass (see the "TMP:"
                // prefix set below). For "TMP:DAS|Report|1|1000", Substring(4) gives
                // "DAS|Report|1|1000", so the type is DAS and the name is Report. The page is kept
                // only while that object is still CurrentInMainReport, because then its
                // placeholder is skipped below and these pages must stay. Otherwise all its pages
                // are inserted again and the old ones would be duplicates.
                foreach (DocumentImage img in imgs)
                {

                    if (img.Uri.StartsWith("TMP"))
                    {
                        if (img.Uri != "TMP")
                        {
                            string[] spli = img.Uri.Substring(4).Split('|');
                            string type = spli[0];
                            string name = spli[1];
                            BaseObject b = project.BaseDocument(name, type);
                            if (b != null)
                            {
                                if (b.CurrentInMainReport != true)
                                    imagesToRemove.Add(img);
                            }
                            else
                            {
                                imagesToRemove.Add(img);
                            }
                        }
                        else
                        {
                            imagesToRemove.Add(img);
                        }

                    }
                }

                // Deleting happens after the scan, so the collection being enumerated above is not
                // changed while it is walked.
                foreach (DocumentImage img in imagesToRemove)
                {
                    if (subdoc == null)
                    {
                        re.Document.Delete(img.Range);
                    }
                    else
                    {
                        subdoc.Delete(img.Range);
                    }
                }

                //Refresh the Image Collection
                if (subdoc == null)
                {
                    imgs = re.Document.Images.Get(range);
                }
                else
                {
                    imgs = subdoc.Images.Get(range);
                }
                // The collection is read again because the deletions above changed the document.
                // Images with an empty or null Uri are left as they are.
                for (int index = 0; index < imgs.Count; index++)
                {
                    DocumentImage docImage = imgs[index];
                    if ((docImage.Uri != "") && (docImage.Uri != null))
                    {
                        // The first three characters pick the handler. DFA and DAI take a picture
                        // from a data source column, IMG takes one from an object's custom
                        // property, and the long list of tags regenerates an object's page images.
                        // Any other tag, including the TMP pages kept above, is left untouched.
                        string tag = docImage.Uri.Substring(0, 3);

                        switch (tag)
                        {
                            // Uri form "TAG|source|column[;width:N or ;height:N]|extra", and all
                            // four parts must be present. For "DAI|Survey|Photo;width:200|x", the
                            // column becomes Photo and img_w becomes 200.
                            case "DFA":
                            case "DAI":
                                string[] imgsplit = docImage.Uri.Split('|');
                                float img_w = 0, img_h = 0;
                                // Only the first option after ';' is read, and its key is matched
                                // without regard to case, so at most one of img_w and img_h is
                                // set.
                                if (imgsplit[2].Contains(";"))
                                {
                                    string[] splits = imgsplit[2].Split(';');
                                    imgsplit[2] = splits[0];
                                    string[] optionsplit = splits[1].Split(':');
                                    if (optionsplit[0].ToLower() == "width")
                                    {
                                        img_w = Convert.ToSingle(optionsplit[1]);
                                    }
                                    else if (optionsplit[0].ToLower() == "height")
                                    {
                                        img_h = Convert.ToSingle(optionsplit[1]);
                                    }
                                }

                                // The current scale factors are kept, so with no size option the
                                // new picture gets the same zoom as the one it replaces.
                                float nscx = docImage.ScaleX;
                                float nscy = docImage.ScaleY;

                                // The previous image is deleted once the new one is read, and the
                                // new image is inserted at its start position.
                                DocumentPosition imgStart = docImage.Range.Start;
                                Image attachedImage = null;

                                if (imgsplit[0] == "DAI")
                                {
                                    // DAI stores the image bytes directly in the data source
                                    // column.
                                    attachedImage = FileHandlingFunctions.ByteArrayToImage(Globals.Project.DataSource(imgsplit[1]).GetColumnValueB(imgsplit[2]));
                                }
                                else if (imgsplit[0] == "DFA")
                                {
                                    // DFA stores a file attachment in the column. Its page images
                                    // are read and only the first page is used, copied into a new
                                    // Bitmap.
                                    FileAttachment f = new FileAttachment(null);
                                    f.ReadPageImagesFromByteArray(Globals.Project.DataSource(imgsplit[1]).GetColumnValueB(imgsplit[2]));
                                    attachedImage = new Bitmap(f.PageImages[0].Image);
                                }

                                // The old image is deleted only after the new picture has been
                                // read, and the new one goes in at the saved start position.
                                if (subdoc == null)
                                {
                                    re.Document.Delete(docImage.Range);
                                }
                                else
                                {
                                    subdoc.Delete(docImage.Range);
                                }

                                DocumentImage docImgNew;
                                if (subdoc == null)
                                {
                                    docImgNew = re.Document.Images.Insert(imgStart, attachedImage);
                                }
                                else
                                {
                                    docImgNew = subdoc.Images.Insert(imgStart, attachedImage);
                                }

                                // A requested size overrides the old scale and keeps the aspect
                                // ratio. For example, img_w 200 over a new image 400 wide gives a
                                // scale of 0.5 on both axes.
                                if (img_w > 0)
                                {
                                    nscx = img_w / docImgNew.Size.Width;
                                    nscy = nscx;
                                }
                                else if (img_h > 0)
                                {
                                    nscy = img_h / docImgNew.Size.Height;
                                    nscx = nscy;
                                }

                                docImgNew.ScaleX = nscx;
                                docImgNew.ScaleY = nscy;
                                // imgsplit[2] now holds only the column name, so the size option
                                // is not written back. On the next render the size is kept through
                                // the copied ScaleX and ScaleY instead.
                                docImgNew.Uri = imgsplit[0] + "|" + imgsplit[1] + "|" + imgsplit[2] + "|" + imgsplit[3];
                                break;
                            // Uri form "IMG|type|name!property". The picture comes from that
                            // object's custom property, and its displayed width is kept.
                            case "IMG":
                                string spli = docImage.Uri;
                                string[] split = spli.Split('|');
                                //UPdate the scale of teh image to the page width
                                float objectWidth = docImage.Size.Width;

                                //Get the Start of the Document Position
                                DocumentPosition d = docImage.Range.Start;
                                //Remove Existing Ojbect

                                if (subdoc == null)
                                {
                                    re.Document.Delete(docImage.Range);
                                }
                                else
                                {
                                    subdoc.Delete(docImage.Range);
                                }

                                //Create the Document Image

                                //Generate the new image now
                                DocumentPosition imgPos;
                                DocumentImage newImg;
                                imgPos = d;
                                // s[0] is the object name and s[1] the property name, which is
                                // upper-cased to index CustomProperties.
                                string[] s = split[2].Split('!');
                                Bitmap m =
                                    new Bitmap(
                                        FileHandlingFunctions.ByteArrayToImage(
                                            Globals.Project.BaseDocument(s[0], split[1])
                                                .BaseProperties.CustomProperties[s[1].ToUpper()].BValue));
                                if (subdoc == null)
                                {
                                    newImg = re.Document.Images.Insert(imgPos, m);

                                }
                                else
                                {
                                    newImg = subdoc.Images.Insert(imgPos, m);
                                }
                                if (newImg != null)
                                {

                                    //For images the Scale factor signifies the Multiplier from original image. 
                                    //The uri therefore always store the width of the object. 
                                    newImg.ScaleX = objectWidth / newImg.Size.Width;
                                    newImg.ScaleY = newImg.ScaleX;
                                    //Copy the URI of the Old items to the new
                                    newImg.Uri = spli;
                                    //Update the Document position to the new end location for the next object. 
                                    imgPos = newImg.Range.End;
                                }

                                break;
                            // Uri form "TYPE|name|start|end[|x|y|w|h]". PRJ instead carries
                            // "PRJ|name|property|item", and SNP and VM3 carry
                            // "TYPE|name|property".
                            case "INS":
                            case "TSV":
                            case "LEG":
                            case "DAS":
                            case "SCN":
                            case "CRT":
                            case "PGR":
                            case "XLS":
                            case "DOC":
                            case "DWG":
                            case "PRJ":
                            case "FAT":
                            case "VM3":
                            case "VM2":
                            case "HLT":
                            case "SNP":

                                string imageUri = docImage.Uri;
                                string[] uriParts = imageUri.Split('|');
                                //The Type of docImage it is. 
                                string type = uriParts[0];
                                string name = uriParts[1];
                                int start = 0;
                                int end = 0;
                                string property = "";

                                // PRJ, SNP and VM3 leave start and end at 0, and the range rules
                                // below turn that into the single page 1.
                                if (type == "PRJ")
                                {
                                    property = uriParts[2];
                                    string item = uriParts[3];
                                }
                                else if (type == "SNP")
                                {
                                    property = uriParts[2];
                                }
                                else if (type == "VM3")
                                {
                                    property = uriParts[2];
                                }
                                else
                                {
                                    start = Convert.ToInt32(uriParts[2]);
                                    end = Convert.ToInt32(uriParts[3]);

                                }

                                string optionalPageItem = null;
                                //If the Name looks like Name@Page
                                if ((type == "DAS") && (name.Contains("@")))
                                {
                                    string[] sp = name.Split('@');
                                    name = sp[0];
                                    optionalPageItem = sp[1];
                                }

                                bool cropImage = false;
                                int xCrop = 0;
                                int yCrop = 0;
                                int wCrop = 0;
                                int hCrop = 0;

                                //Create a new part of the image
                                if (uriParts.Length > 4)
                                {
                                    xCrop = Convert.ToInt32(uriParts[4]);
                                    yCrop = Convert.ToInt32(uriParts[5]);
                                    wCrop = Convert.ToInt32(uriParts[6]);
                                    hCrop = Convert.ToInt32(uriParts[7]);
                                    cropImage = true;
                                }

                                BaseObject b = project.BaseDocument(name, type);

                                bool activeDataSource = false;
                                // A data source renders its ActiveSubReport, set to the page item
                                // or "Default". "#ACTIVE" swaps in the section's data source at
                                // the layout's active inspection index and renders its Default
                                // page. That swapped object is never marked CurrentInMainReport,
                                // so it is redrawn on every render.
                                if (b is DataSource)
                                {
                                    if (String.IsNullOrEmpty(optionalPageItem))
                                        optionalPageItem = "Default";

                                    ((DataSource)b).ActiveSubReport = optionalPageItem;
                                    if (optionalPageItem == "#ACTIVE")
                                    {
                                        DataSource ds = ((DataSource)b);
                                        b = ds.Section.DataSources[ds.Section.Layout.ActiveInspectionIndex];
                                        optionalPageItem = "Default";
                                        activeDataSource = true;
                                    }
                                }
                                //If there is no image to add , then remove temporary item
                                // from the report
                                if (b == null)
                                {
                                    if (subdoc == null)
                                    {
                                        re.Document.Delete(docImage.Range);
                                        continue;
                                    }
                                    else
                                    {
                                        subdoc.Delete(docImage.Range);
                                        continue;
                                    }
                                }

                                // An out-of-date object loses its CurrentInMainReport mark, so it
                                // is redrawn. An up-to-date object already drawn in the main body
                                // is skipped here, which leaves its existing images and TMP pages
                                // in place.
                                if (!b.ReportImageUpToDate)
                                    b.CurrentInMainReport = false; //update the image
                                //if it is currentinmain report, do not update the image
                                if (b.CurrentInMainReport == true)
                                    continue;

                                //If it is not up to date regenerate the image - DataSources require extra steps 
                                //before you can call GeneratePageImages
                                if (b.ReportImageUpToDate == false)
                                {
                                    if (b is DataSource)
                                    {
                                        ((DataSource)b).GeneratePageImages(optionalPageItem);
                                    }
                                    else
                                    {
                                        b.GeneratePageImages(skipGraphics);
                                    }

                                }

                                //For DataSources as they are built Localy they require regenaration after the render 
                                if (!(activeDataSource) && !(BaseObjectsToReset.Contains(b)))
                                    BaseObjectsToReset.Add(b);



                                // Range rules: a start of -1 means every page, 1 to
                                // PageImages.Count; a start of 0 means 1; an end of 0 means 1; an
                                // end of 1000 means the last page. For example, "INS|Pipe|1|1000"
                                // with 3 page images renders pages 1 to 3.
                                if (start == -1)
                                {
                                    start = 1;
                                    end = b.PageImages.Count;
                                }
                                else if (start == 0)
                                {
                                    start = 1;
                                }

                                if (end == 0)
                                {
                                    end = 1;
                                }
                                else if (end == 1000)
                                {
                                    end = b.PageImages.Count;
                                }

                                //Get the bounds of the document to inject the image
                                float dpi = re.CreateGraphics().DpiX / (float)300.0;
                                if (type == "PRJ") //Masters are NOT displayed at the Project Resolution - they are in screen resolution. 
                                    dpi = (float)1.0;
                                int width = (int)(docImage.Size.Width * dpi);
                                int height = (int)(docImage.Size.Height * dpi);

                                // New pages inherit the placeholder's zoom. Charts reset it to 1
                                // because they are drawn at the computed size.
                                float zoomx = docImage.ScaleX;
                                float zoomy = docImage.ScaleY;

                                DocumentPosition myNewImagePos;
                                //Get the Start of the Document Position
                                DocumentPosition myRemovePos = docImage.Range.Start;

                                //Remove the Image
                                try
                                {
                                    // The old picture is released before its range is deleted. A
                                    // failure here is ignored so that the deletion still happens.
                                    docImage.Image.Dispose();
                                }
                                catch{}
                                if (subdoc == null)
                                {
                                    re.Document.Delete(docImage.Range);
                                }
                                else
                                {
                                    subdoc.Delete(docImage.Range);
                                }

                                // count decides the Uri: the first inserted page keeps the
                                // original Uri so it is found again next time, and every later
                                // page gets "TMP:" so the cleanup above can remove it.
                                int count = 0;
                                //start insert at the end of the image that has been deleted
                                myNewImagePos = myRemovePos;

                                // i is the zero-based page index, so start 1 and end 3 visit pages
                                // 0, 1 and 2.
                                for (int i = start - 1; i < end; i++)
                                {
                                    DocumentImage di = null;
                                    // This switch uses the object's own Type, not the Uri tag read
                                    // earlier.
                                    switch (b.Type)
                                    {
                                        // Each pass draws the whole chart at width by height
                                        // pixels; a copy of that bitmap is inserted.
                                        case "Chart":
                                            Chart c = (Chart)b;
                                            zoomx = 1;
                                            zoomy = 1;
                                            if (subdoc == null)
                                            {
                                                di = re.Document.Images.Insert(myNewImagePos,
                                                    new Bitmap(c.GetImage(width, height)));
                                            }
                                            else
                                            {
                                                di = subdoc.Images.Insert(myNewImagePos,
                                                    new Bitmap(c.GetImage(width, height)));
                                            }
                                            break;
                                        case "VM3":
                                        case "SNP":
                                            // The snapshot is selected by the property name taken
                                            // from the Uri.
                                            var snapshot = ((ModelView3D)b).GetSnapshot(property);
                                            if (subdoc == null)
                                            {
                                                di = re.Document.Images.Insert(
                                                    myNewImagePos, new Bitmap(snapshot.Bitmap));
                                            }
                                            else
                                            {
                                                di = subdoc.Images.Insert(
                                                    myNewImagePos, new Bitmap(snapshot.Bitmap));
                                            }
                                            break;

                                        // The picture comes from the global project's custom
                                        // property named in the Uri, not from the page images of
                                        // b.
                                        case "PRJ":
                                            if (subdoc == null)
                                            {
                                                di = re.Document.Images.Insert(myNewImagePos,
                                                    new Bitmap(
                                                        FileHandlingFunctions.ByteArrayToImage(
                                                            Globals.Project.BaseProperties.CustomProperties[property.ToUpper()]
                                                                .BValue)));
                                            }
                                            else
                                            {
                                                di = subdoc.Images.Insert(myNewImagePos,
                                                    new Bitmap(
                                                        FileHandlingFunctions.ByteArrayToImage(
                                                            Globals.Project.BaseProperties.CustomProperties[property.ToUpper()]
                                                                .BValue)));
                                            }
                                            if (di != null)
                                            {
                                                di.ScaleX = zoomx;
                                                di.ScaleY = zoomx;
                                            }
                                            break;

                                        default:
                                            // Legacy drawings are shrunk once by 1.5, so a zoom of
                                            // 0.9 becomes 0.6. The flag is then cleared so later
                                            // renders don't shrink them again.
                                            if (b.Type == "Drawing" && ((DWG)b).PerformLegacyScaling)
                                            {
                                                zoomx = zoomx / 1.5f;
                                                zoomy = zoomy / 1.5f;
                                                ((DWG)b).PerformLegacyScaling = false;
                                            }
                                            // Page i is inserted only if the object has that many
                                            // pages; otherwise di stays null and nothing is
                                            // inserted.
                                            if (cropImage == false)
                                            {
                                                if (b.PageImages.Count > i)
                                                {
                                                    if (subdoc == null)
                                                    {
                                                        di = re.Document.Images.Insert(myNewImagePos,
                                                            b.PageImages[i].Image);
                                                    }

                                                    else
                                                    {
                                                        di = subdoc.Images.Insert(myNewImagePos,
                                                            b.PageImages[i].Image);
                                                    }
                                                }

                                            }
                                            else
                                            {
                                                //Cut down the image for the user.
                                                if (b.PageImages.Count > i)
                                                {
                                                    // The cut-out is copied once more for insertion, and
                                                    // the intermediate bitmap is disposed when the using
                                                    // block ends.
                                                    using (var gi =
                                                        new Bitmap(new ImageHandling().CutImage(b.PageImages[i].Image,
                                                            xCrop, yCrop, wCrop, hCrop)))
                                                    {
                                                        if (subdoc == null)
                                                        {
                                                            di = re.Document.Images.Insert(myNewImagePos,
                                                                new Bitmap(gi));
                                                        }
                                                        else
                                                        {
                                                            di = subdoc.Images.Insert(myNewImagePos,
                                                                new Bitmap(gi));
                                                        }

                                                    }
                                                }
                                            }


                                            break;

                                    }
                                    //For images the Scale factor signifies the Multiplier from original image. 
                                    //The uri therefore always store the width of the object. 
                                    if (di != null)
                                    {
                                        di.ScaleX = zoomx;
                                        di.ScaleY = zoomy;

                                        if (count == 0)
                                        {
                                            di.Uri = imageUri;
                                        }
                                        else
                                        {
                                            di.Uri = "TMP:" + imageUri;
                                        }
                                        count++;
                                        //Update the Document position to the new end location for the next object. 
                                        myNewImagePos = di.Range.End;
                                    }
                                    else
                                    {
                                        // When nothing was inserted, the next position is taken
                                        // from the deleted placeholder's range.
                                        myNewImagePos = docImage.Range.End;
                                    }
                                }

                                break;
                        }
                    }
                }

                // Marking happens last, and only in the main report's body (docx given, no subdoc),
                // so every header, footer, data report editor and body pass draws its images
                // afresh; later renders skip the marked objects until their images change.
                if (subdoc == null && docx != null)
                {
                    foreach (BaseObject bo in BaseObjectsToReset)
                    {
                        bo.CurrentInMainReport = true;
                    }
                }
            }
            catch { }
        }



        /// <summary>
        /// Runs the variable handler over an RTF string by loading it into a throwaway control and
        /// updating its fields, which raises the variable events.
        /// </summary>
        public string ParseRTF(TubeProUI.Project p, string rtfString)
        {
            // The handler is attached before the text is loaded, then the fields are updated so
            // each DOCVARIABLE is calculated. The RTF is read out before the control is disposed.
            var re = new RichEditControl();
            re.CalculateDocumentVariable += rc_CalculateDocumentVariable;
            re.RtfText = rtfString;
            re.Document.Fields.Update();
            List<string> customersList = new List<string>();
            re.Options.MailMerge.DataSource = customersList;
            var temp = re.RtfText;
            re.Dispose();
            return temp;
        }


        /// <summary>
        /// Replaces every field with the RTF of its current result, turning fields into plain
        /// content. The walk goes from the last field to the first, so deleting field i leaves the
        /// indexes of the fields not yet visited unchanged.
        /// </summary>
        private void FieldsToValues(Document document)
        {
            int i;
            FieldCollection fields = document.Fields;

            for (i = fields.Count - 1; i >= 0; i--)
            {
                Field field = fields[i];
                field.ShowCodes = true;
                document.GetText(field.CodeRange);
                var x = document.GetRtfText(field.ResultRange);
                DocumentPosition dp = field.Range.Start;
                document.Delete(field.Range);
                document.InsertRtfText(dp, x);
            }
        }

        /// <summary>
        /// Refreshes only the DOCVARIABLE fields whose data changed. The code text is split on
        /// spaces as "DOCVARIABLE type kind source!property[!extra]". DRG fields update when their
        /// data source reports DataChanged. Other fields update when the parsed property has
        /// HasNewValue, and that flag is cleared afterwards.
        /// </summary>
        private void UpdateDRGFields(Document document)
        {
            List<CustomProperty> ResetList = new List<CustomProperty>();

            try
            {

                FieldCollection fields = document.Fields;

                for (int i = fields.Count - 1; i >= 0; i--)
                {
                    Field field = fields[i];
                    // The field code, not its result, is read here, so the split below sees the
                    // variable's arguments.
                    string fieldText = document.GetText(field.CodeRange);
                    string[] fT = fieldText.Split(' ');
                    if (fT[0] == "DOCVARIABLE")
                    {
                        string type = fT[1];
                        string[] variables;
                        if (type == "DRG")
                        {
                            // For DRG, underscores in the source name stand for spaces, so "Run_1"
                            // names the data source "Run 1".
                            variables = fT[3].Split('!');
                            string datasource = variables[0].Replace("_", " ");
                            string property = variables[1].Replace("_", " ");
                            if (Globals.Project.DataSource(datasource).DataChanged)
                                field.Update();
                        }
                        else
                        {
                            // Other types keep underscores. With kind INS and "Pipe!Length", vari
                            // becomes "DOCVARIABLE \INS\Pipe\Length"; BASEITEM adds
                            // "\LEGENDBASEITEM" in front of the kind.
                            variables = fT[3].Split('!');
                            string vari;

                            if (type == "BASEITEM")
                                vari = "DOCVARIABLE " + "\\LEGENDBASEITEM\\" + fT[2] + "\\" + variables[0] + "\\" + variables[1];
                            else
                                vari = "DOCVARIABLE " + "\\" + fT[2] + "\\" + variables[0] + "\\" + variables[1];

                            if (variables.Length > 2)
                            {
                                vari = vari + "\\" + variables[2];
                            }
                            Parsing p = new Parsing();
                            CustomProperty prop = p.parseProjectVariable(Globals.Project, vari, this._DOCX);
                            if (prop != null)
                            {
                                // Only properties with a new value cause a field update. Each one
                                // is collected so its flag can be cleared.
                                if (prop.HasNewValue)
                                {
                                    ResetList.Add(prop);
                                    field.Update();
                                }
                            }

                        }
                    }
                }
            }
            finally
            {
                // The flags are cleared even if an update throws, so each new value triggers at
                // most one refresh per call.
                foreach (CustomProperty c in ResetList)
                {
                    c.HasNewValue = false;
                }
            }
        }



        /// <summary>
        /// Supplies field values by variable name. Argument 0 is a type and argument 1 is
        /// "source!property" text. Any exception is swallowed, leaving whatever Handled and Value
        /// were already set.
        /// </summary>
        void rc_CalculateDocumentVariable(object sender, CalculateDocumentVariableEventArgs e)
        {
            try
            {
                if (_cancelEvents)
                    return;

                string varName = e.VariableName;
                switch (varName)
                {
                    // Only the PRJ type yields a value: the project macro named by the part after
                    // '!', with underscores read as spaces. Other types are marked handled with no
                    // value.
                    case "MACRO":
                        {
                            string type = ((e.Arguments[0].Value));
                            string[] variable = e.Arguments[1].Value.Split('!');
                            if (type == "PRJ")
                            {
                                e.Value = Globals.Project.Macro(variable[1].Replace("_", " ")).Value;


                            }

                            e.Handled = true;
                            break;
                        }

                    // DRG is left unhandled, so this handler supplies no value for it.
                    case "DRG":
                        break;

                    // Looks up the legend named by the first part and returns its tube counter for
                    // the second part, both with underscores read as spaces. An unknown legend
                    // gives a null value.
                    case "BASEITEM":
                        e.Handled = true;
                        var docName = ((e.Arguments[0].Value));
                        var variable1 = e.Arguments[1].Value.Split('!');
                        {
                            var l = Globals.Project.Legend(variable1[0].Replace("_", " "));
                            if (l != null)
                            {
                                e.Value = l.GetTubeCounterValue(variable1[1].Replace("_", " "), false).ToString();
                            }
                            else
                            {
                                e.Value = null;
                            }
                        }
                        break;
                    // Default case: argument 0 is the field type and argument 1 has the form
                    // "source!property[;width:N or ;height:N][!extra]".
                    default:
                        {
                            e.Handled = true;
                            var fieldType = ((e.Arguments[0].Value));

                            var fieldText = ((e.Arguments[1].Value));
                            var split = fieldText.Split('!');

                            if (_DS != null)
                            {
                                split[0] = _DS.Name;
                            }
                            else
                            {
                                // "_SELF", matched without regard to case, refers to the report
                                // being rendered.
                                if (split[0].ToUpper() == "_SELF")
                                {
                                    split[0] = _DOCX.Name;
                                }
                            }


                            //width and height items 
                            float img_w =0, img_h=0;
                            // As with DFA and DAI images, only the first option after ';' is read,
                            // and it is cut off the property name.
                            if (split.Length > 1)
                            {
                                if (split[1].Contains(";"))
                                {
                                    string[] splits = split[1].Split(';');
                                    split[1] = splits[0];
                                    string[] optionsplit = splits[1].Split(':');
                                    if (optionsplit[0].ToLower() == "width")
                                    {
                                        img_w = Convert.ToSingle(optionsplit[1]);
                                    }
                                    else if (optionsplit[0].ToLower() == "height")
                                    {
                                        img_h = Convert.ToSingle(optionsplit[1]);
                                    }
                                }
                            }

                            //Support preset widths and heights for images.

                            string vari = "DOCVARIABLE " + "\\" + fieldType + "\\" + split[0] + "\\" + split[1];
                            if (split.Length > 2)
                            {
                                vari = vari + "\\" + split[2];
                            }
                            // Builds the same "DOCVARIABLE \type\source\property" path as
                            // UpdateDRGFields. A null property leaves Value unset.
                            CustomProperty prop = p.parseProjectVariable(Globals.Project, vari, null);
                            if (prop != null)
                            {
                                // Image and checkbox properties are returned as a whole Document
                                // holding one picture, so the field result is that image, not
                                // text.
                                if ((prop.Type == CustomProperty.PropertyType.Image) ||
                                    (prop.Type == CustomProperty.PropertyType.Checkbox))
                                {
                                    RichEditControl rc = new RichEditControl();
                                    DocumentImage img = rc.Document.Images.Insert(rc.Document.CreatePosition(0),
                                        FileHandlingFunctions.ByteArrayToImage(prop.BValue));
                                    // A requested width or height scales both axes equally. A
                                    // width of 150 on an image 300 wide gives 0.5.
                                    if (img_w > 0)
                                    {
                                        img.ScaleX = img_w / img.Size.Width;
                                        img.ScaleY = img.ScaleX;
                                    } else if (img_h > 0)
                                    {
                                        img.ScaleY = img_h / img.Size.Height;
                                        img.ScaleX = img.ScaleY;
                                    }

                                    else
                                    {
                                        //If an image is oversized, then automatically size it to the page.  
                                         float rcWidth = rc.Document.Sections[0].Page.Width;
                                        //The actual width property adjusts to stay proportional on change, so check the Original size
                                        if (img.OriginalSize.Width > rcWidth)
                                        {
                                            img.ScaleX = rcWidth / img.OriginalSize.Width;
                                            img.ScaleY = img.ScaleX; 
                                        }
                                    }
                                    Document d = rc.Document; 
                                    e.Value = d;
                                }
                                else if (prop.Type == CustomProperty.PropertyType.RtfDataGrid)
                                {
                                    // RtfDataGrid properties belong to a legend. Its grid RTF is
                                    // returned as a Document so the table is placed in the field
                                    // result.
                                    var l = (Legend)prop.BaseProperties.Owner; 
                                    string rtf = l.GetGridRtf();
                                    RichEditControl rc = new RichEditControl();
                                    rc.Document.AppendRtfText(rtf); 
                                    Document d = rc.Document;
                                    e.Value = d; 
                                }
                                else
                                {
                                    // A formatted value starting with the RTF header is inserted
                                    // as formatted content; any other value is inserted as plain
                                    // text.
                                    string val = prop.FormattedValue;
                                    if (val != null)
                                    {
                                        if (val.StartsWith(@"{\rtf1\"))
                                        {
                                            RichEditControl rc = new RichEditControl();
                                            rc.Document.AppendRtfText(val);
                                            Document d = rc.Document;
                                            e.Value = d;
                                        }
                                        else
                                        {
                                            e.Value = val;
                                        }
                                    }
                                    else
                                    {
                                        e.Value = null;
                                    }
                                }
                            }

                            break;
                        }
                }




            }
            catch (Exception ex)
            {
            }
        }

        #region IDisposable functions

        /// <summary>
        /// Disposes the report last passed to Render and then the data source in one try block. If
        /// the first call throws, the second is skipped, and no exception escapes.
        /// </summary>
        public void Dispose()
        {
            try
            {
                _DOCX.Dispose();
                _DS.Dispose();
            }
            catch{}
        } 
        #endregion


    }
}
