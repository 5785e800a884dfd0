/*
 * Provides a page-shaped editor for a report's header, footer and data table, plus a Preview tab
 * that shows a PDF. A CustomProperty dropped on the header or footer is inserted at the caret in
 * one of three forms: plain caption text, a static picture, or a DOCVARIABLE field.
 * CalculateDocumentVariable resolves those fields against Globals.Project each time they update.
 * The host passes page and margin values through SizeUI, SetMargins or SetPageSize, and
 * UpdateDimensions turns them into the sizes and positions of the editors and white margin panels,
 * running again on every resize. Focus and tab changes are reported to the host through events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.Office.Utils;
using GUI;
using GUI.Reporting;
using System.Drawing.Printing;
using System.Linq;
using System.Collections.Generic;
using DevExpress.XtraGrid;
using DevExpress.Utils;
using Control = System.Windows.Forms.Control;
using UserControl = DevExpress.XtraEditors.XtraUserControl;

namespace TubeProUI.DataSources.Forms.DataReportEditor
{
    /// <summary>
    /// The header and footer editors share the drag, drop and document-variable handlers, so each
    /// of those handlers works on its sender or on both editors rather than on one fixed editor.
    /// </summary>
    public class DataReportEditorControl : XtraUserControl
    {
        Parsing p = new Parsing();
        bool headerFocus = false;
        /// <summary>
        /// Cached Graphics used to draw the drop marker. DragOver creates it on first use and
        /// DragEnter disposes it, so when a drag moves from one editor to the other, drawing uses a
        /// Graphics for the new control and not the old one.
        /// </summary>
        private Graphics richEditGraphics;
        /// <summary>
        /// Written by SizeUI and SetPageSize. The PaperKind property reads and writes the editor
        /// documents, not this field.
        /// </summary>
        PaperKind paperKind = PaperKind.Letter;
        public DataReportEditorControl()
        {
            InitializeComponent();
            
        }
        /// <summary>
        /// ShowPreview and HidePreview fire on tab changes. HeaderGotFocus and FooterGotFocus fire
        /// from the Enter handlers before the labels are recoloured.
        /// </summary>
        public event EventHandler ShowPreview;
        public event EventHandler HidePreview;
        public event EventHandler HeaderGotFocus;
        public event EventHandler FooterGotFocus;
        public event EventHandler ReportGotFocus;
        
        /// <summary>
        /// AssignDataGrid parents the grid into this panel, and UpdateDimensions gives the panel
        /// the same width and left edge as the two editors.
        /// </summary>
        public Panel ReportPanel
        {
            get { return pnlReport; }
        }
        public RichEditControl Header
        {
            get { return reHeader; }
        }
        public RichEditControl Footer
        {
            get { return reFooter; }
        }
        /// <summary>
        /// The getter reads the header only. The setter writes both editors so the header and
        /// footer stay on the same paper.
        /// </summary>
        public PaperKind PaperKind
        {
            get { return reHeader.Document.Sections[0].Page.PaperKind; }
            set
            {
                reHeader.Document.Sections[0].Page.PaperKind = value;
                reFooter.Document.Sections[0].Page.PaperKind = value;
            }
        }
        /// <summary>
        /// This is true when the header was the last editor entered and false after the footer. It
        /// starts false.
        /// </summary>
        public bool HeaderFocus
        {
            get { return headerFocus; }
        }
        /// <summary>
        /// Each Enter handler raises its event first inside the try, so a subscriber that throws
        /// leaves the label colours and headerFocus unchanged.
        /// </summary>
        private void reHeader_Enter(object sender, EventArgs e)
        {
            try
            {
                HeaderGotFocus?.Invoke(this, new EventArgs());
                lblHeader.ForeColor = Color.DodgerBlue;
                lblFooter.ForeColor = Color.Black;
                headerFocus = true;
            }
            catch { }
        }
        private void reFooter_Enter(object sender, EventArgs e)
        {
            try
            {
                FooterGotFocus?.Invoke(this, new EventArgs());
                lblFooter.ForeColor = Color.DodgerBlue;
                lblHeader.ForeColor = Color.Black;
                headerFocus = false;
            }
            catch { }
        }
        /// <summary>
        /// Shared by the header and footer. The target editor is focused first, so the Enter
        /// handler updates the labels and headerFocus before insertion.
        /// </summary>
        private void reHeader_DragDrop(object sender, DragEventArgs e)
        {
            RichEditControl re = (RichEditControl)sender;
            if (re == reHeader)
                reHeader.Focus();
            else
                reFooter.Focus();

            // Only items carried as "GUI.CustomProperty" are accepted. Other drag data is ignored.
            if (e.Data.GetData("GUI.CustomProperty") != null)
            {
                GUI.CustomProperty cp = (GUI.CustomProperty)e.Data.GetData("GUI.CustomProperty");

                var key = e.KeyState;
                // Bit 8 of KeyState is the Ctrl key in Windows Forms drag events.
                bool CtrlKeyDown = (((e.KeyState) & 8) == 8);
                InsertNode(re, cp, CtrlKeyDown);
            }
        }
        /// <summary>
        /// Inserts one dropped property at the caret, which DragOver has already moved to the drop
        /// point. Holding Ctrl inserts plain caption text. Otherwise, a project image or checkbox
        /// becomes a picture, and any other non-category type becomes a DOCVARIABLE field that is
        /// computed on update. Exceptions are swallowed, so a failed insert simply stops at the
        /// failing step.
        /// </summary>
        private void InsertNode(RichEditControl re, CustomProperty c, bool ctrlDown)
        {
            try
            {
                // The Ctrl test comes before the Category check, so a category's caption can still
                // be inserted as text.
                if (ctrlDown)
                {
                    // With Ctrl held, only the caption text is inserted, minus everything up to
                    // and including the first ':'. For example, "Site: Name" becomes " Name".
                    string cap = c.Caption;
                    if (c.Caption.Contains(":"))
                        cap = c.Caption.Substring(c.Caption.IndexOf(":") + 1);
                    re.Document.InsertText(re.Document.CaretPosition, cap);
                }
                else if (c.Type != CustomProperty.PropertyType.Category)
                {
                    string sOwnerName = c.BaseProperties.OwnerName();
                    string sOwnerType = c.BaseProperties.OwnerType();

                    // Image and checkbox properties are inserted as a picture of their byte value,
                    // not as a field, so Fields.Update does not refresh them later. Only owners of
                    // type "PRJ" are handled; for any other owner type nothing is inserted.
                    if (c.Type == CustomProperty.PropertyType.Image || c.Type == CustomProperty.PropertyType.Checkbox)
                    {
                        if (c.BaseProperties.OwnerType() == "PRJ")
                        {
                            var i = RENREDOR.Classes.Static.FileHandlingFunctions.ByteArrayToImage(c.BValue);
                            var pi = new BaseObject.PageImage(0, c.BaseProperties.Owner, i);


                            DocumentImage img = re.Document.Images.Insert(re.Document.CaretPosition, pi.Image);
                            // The Uri tags the image with owner type, owner name, property name
                            // and index, so the image can be matched back to its project property
                            // later.
                            img.Uri = "PRJ|" + pi.BaseObject.Name + "|" + c.Name + "|" + c.Index;
                        }
                    }
                    else if (c.Type == CustomProperty.PropertyType.Attachment)
                    {
                        
                    }
                    else
                    {
                        // Spaces in the owner name become underscores. In the property name,
                        // underscores become '~' and then spaces become underscores. This keeps
                        // each part free of spaces, so the field code splits into exactly two
                        // arguments after CALC.
                        string sVariable = "DOCVARIABLE CALC " + sOwnerType + " " + sOwnerName.Replace(' ', '_') + "!" + c.Name.Replace('_', '~').Replace(' ', '_') ?? "";
                        // Example: owner type "PRJ", owner "Site A" and property "Flow_Rate 2"
                        // give "DOCVARIABLE CALC PRJ Site_A!Flow~Rate_2". Update computes the new
                        // field at once through the CalculateDocumentVariable handler, where
                        // "CALC" falls to the default branch.
                        re.Document.Fields.Create(re.Document.CaretPosition, sVariable).Update();
                    }


                }
                

            }
            catch { }
        }
       
        /// <summary>
        /// Every drag is offered Copy whatever it carries, and DragDrop is where data other than a
        /// CustomProperty is filtered out. The cached Graphics is disposed because the same handler
        /// serves both editors, and the cache may belong to the other one.
        /// </summary>
        private void reHeader_DragEnter(object sender, DragEventArgs e)
        {
            RichEditControl re = (RichEditControl)sender;

            try
            {
                e.Effect = DragDropEffects.Copy;
                richEditGraphics?.Dispose();
                richEditGraphics = null;
            }
            catch { }
        }

        /// <summary>
        /// Moves the caret to the document position under the mouse and draws a blue insertion bar
        /// there. If the point maps to no document position, the handler returns early and the
        /// caret stays where it was.
        /// </summary>
        private void reHeader_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                RichEditControl re = (RichEditControl)sender;
                
                if (e.Effect == DragDropEffects.Copy)
                {
                    // The mouse position is converted from screen pixels to document units,
                    // because GetPositionFromPoint expects document coordinates.
                    Point pt = Units.PixelsToDocuments(re.PointToClient(MousePosition), re.DpiX, re.DpiY);

                    DocumentPosition pos = re.GetPositionFromPoint(pt);
                    if (pos == null) return;

                    Rectangle r = Units.DocumentsToPixels(re.GetBoundsFromPosition(pos), re.DpiX, re.DpiY);

                    // The caret follows the mouse during the drag, so the drop inserts at the
                    // caret position.
                    re.Document.CaretPosition = pos;

                    if (richEditGraphics == null)
                        richEditGraphics = re.CreateGraphics();

                    // The bar keeps the position and height of the character bounds and is
                    // narrowed to two pixels.
                    r.Width = 2;

                    // Refresh repaints the control first, which erases the previous marker before
                    // the 2-pixel blue insertion bar is drawn.
                    re.Refresh();
                    richEditGraphics.FillRectangle(Brushes.Blue, r);
                    // Scrolling to the caret keeps a drop point near the edge of the editor in
                    // view while dragging.
                    re.ScrollToCaret();
                }
            }
            catch { }
        }
        /// <summary>
        /// Field values are refreshed first, and then charts are rendered into each editor.
        /// </summary>
        public void UpdateCalculatedValues()
        {
            try
            {
                // Fields.Update re-evaluates every field in the editor, so each DOCVARIABLE is
                // recomputed through the CalculateDocumentVariable handler with current project
                // values.
                reHeader.Document.Fields.Update();
                reFooter.Document.Fields.Update();
                using (DOCX_ReportGenerator rptGen = new DOCX_ReportGenerator())
                {
                    // CurrentInMainReport is forced to false while charts render into the header
                    // and footer, then restored. This holds even though the caught exception path
                    // skips the restore.
                    bool b = Globals.Project.CurrentInMainReport;
                    Globals.Project.CurrentInMainReport = false;
                    rptGen.RenderCharts(null, Globals.Project, reHeader, false, null, null);
                    Globals.Project.CurrentInMainReport = false;
                    rptGen.RenderCharts(null, Globals.Project, reFooter, false, null, null);
                    Globals.Project.CurrentInMainReport = b;
                }
            }
            catch { }
        }
        /// <summary>
        /// Handles document variables for both the header and the footer. "DRG" is left unhandled,
        /// "MACRO" resolves a project macro, and every other name is treated as a project property
        /// field.
        /// </summary>
        private void reHeader_CalculateDocumentVariable(object sender, CalculateDocumentVariableEventArgs e)
        {
            try
            {
                // Example: the field "DOCVARIABLE CALC PRJ Site_A!Logo;width:200" arrives with
                // VariableName "CALC", Arguments[0] "PRJ" and Arguments[1]
                // "Site_A!Logo;width:200".
                switch (e.VariableName)
                {
                    case "DRG":

                        break;
                    case "MACRO":
                        // Argument 1 has the form "owner!name", and the macro is looked up by the
                        // part after '!' with underscores turned back into spaces. Only "PRJ"
                        // owners produce a value, but the field is marked handled either way.
                        string var1 = e.Arguments[0].Value;
                        // Example: "PRJ" with "X!Total_Cost" looks up the macro "Total Cost". A
                        // second argument with no '!' makes s1[1] throw, and the catch then leaves
                        // e.Handled false.
                        string[] s1 = e.Arguments[1].Value.Split('!');
                        if (var1 == "PRJ")
                        {
                            e.Value = Globals.Project.Macro(s1[1].Replace("_", " ")).Value;
                        }
                        e.Handled = true;
                        // The dimension suffix is split off so that s[1] holds only the property
                        // name before the lookup. Only the first "key:value" after the semicolon
                        // is read, so width and height cannot both be given.
                        break;
                    default:

                        // Marking the variable handled up front means a failed lookup leaves the
                        // field without a value instead of passing it on to further processing.
                        e.Handled = true;
                        string var = e.Arguments[0].Value;
                        string fld = e.Arguments[1].Value;

                        string[] s = fld.Split('!');

                        // look for image dimensions, width and height share the same space, so if width is found ignore height
                        float width = 0;
                        float height = 0;
                        // Example: "Logo;width:200" leaves s[1] as "Logo" and sets width to 200.
                        // "Logo;" matches no key, so both sizes stay zero. A value
                        // Convert.ToSingle cannot read throws into the outer catch, which leaves
                        // the field handled and with no value.
                        if (s.Length > 1 && s[1].Contains(";"))
                        {
                            string[] split;
                            string[] s3 = s[1].Split(';');

                            s[1] = s3[0];
                            split = s3[1].Split(':');

                            if (split[0].ToLower() == "width")
                            {
                                width = Convert.ToSingle(split[1]);
                            }
                            else if (split[0].ToLower() == "height")
                            {
                                height = Convert.ToSingle(split[1]);
                            }
                        }

                        // The field arguments are rebuilt with backslash separators into the form
                        // parseProjectVariable takes, such as "DOCVARIABLE \PRJ\Site\Logo". A
                        // third '!' part, when present, is appended the same way.
                        string s2 = "DOCVARIABLE \\" + var + "\\" + s[0] + "\\" + s[1];
                        if (s.Length > 2)
                            s2 += "\\" + s[2];

                        GUI.CustomProperty p = this.p.parseProjectVariable(Globals.Project, s2, null);
                        // An unknown property leaves e.Value unset.
                        if (p != null)
                        {
                            if (p.Type == CustomProperty.PropertyType.Image || p.Type == CustomProperty.PropertyType.Checkbox)
                            {
                                // The image is built in a throwaway RichEditControl, and that
                                // control's Document becomes the field result. Returning a
                                // Document lets the field show rich content instead of plain text.
                                RichEditControl x = new RichEditControl();
                                // Inserting at position 0 of the empty throwaway document makes
                                // the picture its only content.
                                DocumentImage img = x.Document.Images.Insert(x.Document.CreatePosition(0), RENREDOR.Classes.Static.FileHandlingFunctions.ByteArrayToImage(p.BValue));

                                // One ratio is applied to both axes, so the aspect ratio is kept.
                                // For example, an image 400 wide with width:200 gets ScaleX =
                                // ScaleY = 0.5.
                                if (width > 0)
                                {
                                    img.ScaleX = width / img.Size.Width;
                                    img.ScaleY = img.ScaleX;
                                }
                                else if (height > 0)
                                {
                                    img.ScaleY = height / img.Size.Height;
                                    img.ScaleX = img.ScaleY;
                                }
                                else
                                {
                                    // Get the section width and make sure the image doesn't go past the page
                                    float pageW = x.Document.Sections[0].Page.Width;
                                    // With no requested size, an image is only ever shrunk, never
                                    // enlarged, and only when it is wider than the page.
                                    if (img.OriginalSize.Width > pageW)
                                    {
                                        // Example: an image 1200 wide on a page 900 wide gets
                                        // ScaleX = ScaleY = 0.75. An image 800 wide keeps its
                                        // size.
                                        img.ScaleX = pageW / img.OriginalSize.Width;
                                        img.ScaleY = img.ScaleX;
                                    }
                                }

                                Document doc = x.Document;

                                e.Value = doc;
                            }
                            else if (p.Type == CustomProperty.PropertyType.RtfDataGrid)
                            {
                                // The owner must be a Legend. Any other owner makes the cast
                                // throw, and the catch leaves the field handled but without a
                                // value.
                                fld = ((Legend)p.BaseProperties.Owner).GetGridRtf(); ;

                                RichEditControl re = new RichEditControl();
                                re.Document.AppendRtfText(fld);
                                Document doc = re.Document;
                                e.Value = doc;
                            }
                            else
                            {
                                // Only a value that begins exactly with "{\rtf1\" is loaded as
                                // RTF. Any other string, including an empty one, is shown as plain
                                // text.
                                fld = p.FormattedValue;
                                if (fld != null)
                                {
                                    // This is an rtf, so we insert it here
                                    if (fld.StartsWith(@"{\rtf1\"))
                                    {
                                        RichEditControl re = new RichEditControl();
                                        re.Document.AppendRtfText(fld);
                                        Document doc = re.Document;
                                        e.Value = doc;

                                    }
                                    else
                                        e.Value = fld;
                                }
                                else
                                    e.Value = null;
                            }
                        }
                        break;
                }
            }
            catch (Exception)
            {

            }


        }

        private void pnlReport_Enter(object sender, EventArgs e)
        {

        }

        private void xtbMain_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            try
            {
                // Moving to the Preview tab raises ShowPreview, and any other tab raises
                // HidePreview. The PDF itself is supplied through LoadPreviewFile.
                if (e.Page == tbPreview)
                {
                    ShowPreview?.Invoke(this, new EventArgs());
                }
                else
                {
                    HidePreview?.Invoke(this, new EventArgs());
                }
            }
            catch { }
        }
        /// <summary>
        /// A file that cannot be loaded leaves the viewer unchanged, because the error is
        /// swallowed.
        /// </summary>
        public void LoadPreviewFile(string pdfFilename)
        {
            try
            {
                pdfViewer.LoadDocument(pdfFilename);
            }
            catch { }
        }

        private void pictureEdit3_EditValueChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Page and margin values kept between calls. SizeUI, SetMargins and SetPageSize write
        /// them, and UpdateDimensions divides each by 15 before using it as a control size. They
        /// start at zero, so a resize before any of those calls lays out zero-width editors.
        /// </summary>
        float mgl;
        float mgt;
        float mgr;
        float mgb;
        float ph, pw;
        /// <summary>
        /// gt and gb are set only by SizeUI. gt adds height to row 1 and to the top margin panel,
        /// and the header editor sits that far below the panel's top. gb adds height to the bottom
        /// margin panel.
        /// </summary>
        float gb;
        float gt;

        /// <summary>
        /// Stores every page and margin value, then recomputes the whole layout once.
        /// </summary>
        internal void SizeUI(float mgL, float mgR, float mgT, float mgB, PaperKind pk, float pW, float pH, float gT, float gB)
        {
            ph = pH;
            pw = pW;
            mgl = mgL;
            mgr = mgR;
            mgt = mgT;
            mgb = mgB;
            paperKind = pk;
            gt = gT;
            gb = gB;

            UpdateDimensions();

            Invalidate();
        }

        private void DataReportEditorControl_Resize(object sender, EventArgs e)
        {
            try
            {
                // The editors and panels are centred on tblMain's width, which changes with this
                // control, so every resize recomputes the layout.
                UpdateDimensions();
            }
            catch { }
        }

        /// <summary>
        /// Reparents the given grid into the report detail panel.
        /// </summary>
        internal void AssignDataGrid(DevExpress.XtraGrid.GridControl gcRptData)
        {
            try
            {
                // Only Parent changes, so the grid keeps its own size, location and dock settings
                // inside pnlReport.
                gcRptData.Parent = pnlReport;
            }
            catch { }
        }

        private void tblMain_Resize(object sender, EventArgs e)
        {
            
        }
        /// <summary>
        /// Lays out the page from the stored values in a fixed order: widths first, then left edges
        /// centred on tblMain, then heights, and last the tops that depend on those heights.
        /// Example with pw 12240, mgl 1440, mgr 720 and a 17-pixel scroll bar: w = 816, ml = 96, mr
        /// = 48, and the editor width = 816 - 144 + 34 = 706.
        /// </summary>
        public void UpdateDimensions()
        {
            try
            {
                // Page Width
                double w = pw / 15;

                // Margin Left
                double ml = mgl / 15;
                // Margin Right
                double mr = mgr / 15;

                // vertical scroll bar width
                int i = SystemInformation.VerticalScrollBarWidth;
                // With no left margin, the scroll bar allowance is dropped from the editor width.
                if (mgl == 0)
                    i = 0;

                // This value is the width of the Details Section and the Header/Footer
                int width = (int)(w - (ml + mr) + i * 2);

                // Row 0 is the header title bar and is reset to 28 each time. In the next line the
                // cast applies to mgt before the division, so the margin part is whole pixels
                // while gt / 15f keeps its fraction.
                tblMain.RowStyles[0].Height = 28f;
                // The header row is sized to the top margin plus gt, matching pnlMarginTop's
                // height.
                tblMain.RowStyles[1].Height = (int)mgt / 15 + gt / 15f;

                // Header/Footer
                reHeader.Width = width;
                reFooter.Width = width;
                pnlReport.Width = width;

                // Center of the available width
                int hw = tblMain.Width / 2;

                // Get the left margin for the details area, 
                // the center plus half the margin width
                int left = hw - width / 2;

                // Margins
                // Adjust for the scrolling bar located on the left
                left = (int)(left - ((ml + mr) / 2) + ml);

                // The shift above equals (ml - mr) / 2, so unequal margins move the editors toward
                // the side with the smaller margin. Example: with tblMain 1000 wide, hw is 500 and
                // a 706-wide editor starts at 147; with ml 96 and mr 48 it moves to 171.
                reHeader.Left = left;
                reFooter.Left = left;
                pnlReport.Left = left;

                // The white margin panels and the title bars use the full page width, while the
                // editors use only the width inside the margins.
                width = (int)w;
                // Continuing the example, the margin panels and title bars get width 816 and left
                // 500 - 408 = 92, so the 706-wide editors sit inside them.
                pnlMarginTop.Width = width;
                pnlMarginMiddle.Width = width;
                pnlMarginBottom.Width = width;

                left = hw - width / 2;
                pnlMarginTop.Left = left;
                pnlMarginMiddle.Left = left;
                pnlMarginBottom.Left = left;


                pnlHeader.Left = left;
                pnlFooter.Left = left;
                pnlTable.Left = left;

                pnlHeader.Width = width;
                pnlFooter.Width = width;
                pnlTable.Width = width;

                // All three title bars have the same width, so pnlHeader.Width centres every
                // label. Each icon then sits 5 pixels left of its label.
                lblHeader.Left = pnlHeader.Width / 2 - lblHeader.Width / 2;
                lblFooter.Left = pnlHeader.Width / 2 - lblFooter.Width / 2;
                lblTable.Left = pnlHeader.Width / 2 - lblTable.Width / 2;

                picTable.Left = lblTable.Left - picTable.Width - 5;
                picFooter.Left = lblFooter.Left - picFooter.Width - 5;
                picHeader.Left = lblHeader.Left - picHeader.Width - 5;

                // TOP GRID
                pnlMarginTop.Height = (int)mgt / 15 + (int)gt / 15;

                // BOTTOM GRID
                pnlMarginBottom.Height = (int)mgb / 15 + (int)gb / 15;

                // Top

                // Details
                pnlMarginMiddle.Height = pnlReport.Height;

                // The top margin panel sits on the bottom edge of pnlTop, and the header editor is
                // placed gt/15 below its top.
                pnlMarginTop.Top = pnlTop.Height - pnlMarginTop.Height;
                // The middle and bottom margin panels sit at the top of their rows. The footer
                // editor's Top is not changed here.
                pnlMarginMiddle.Top = 0;
                pnlMarginBottom.Top = 0;

                // This must run after pnlMarginTop.Top is set, because the header's position is
                // taken from it.
                reHeader.Top = pnlMarginTop.Top + (int)gt / 15;
                reHeader.Height = (int)mgt / 15;

                // Bottom
                // Details
                reFooter.Height = (int)mgb / 15;

                // The detail area and its margin panel fill whatever height the middle row has
                // after layout.
                pnlReport.Height = pnlMiddle.Height;
                pnlMarginMiddle.Height = pnlMiddle.Height;

                Refresh();
                Invalidate();
            }
            catch { }
        }

        // Separate Methods for more flexibility
        internal void SetMargins(float l, float r, float t, float b)
        {
            // Changes only the four margins and recomputes the layout. gt and gb keep the values
            // from the last SizeUI call.
            mgl = l;
            mgr = r;
            mgt = t;
            mgb = b;

            UpdateDimensions();
        }
        internal void SetPageSize(PaperKind pk, float w, float h)
        {
            // Recomputes the layout with the new page width and the margins already stored.
            ph = h;
            pw = w;
            paperKind = pk;

            UpdateDimensions();
        }
        /// <summary>
        /// Disposes the component container when disposing, then lets the base class release the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataReportEditorControl));
            this.tblMain = new System.Windows.Forms.TableLayoutPanel();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.reHeader = new DevExpress.XtraRichEdit.RichEditControl();
            this.pnlMarginTop = new System.Windows.Forms.Panel();
            this.pnlMiddle = new System.Windows.Forms.Panel();
            this.pnlReport = new System.Windows.Forms.Panel();
            this.pnlMarginMiddle = new System.Windows.Forms.Panel();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.reFooter = new DevExpress.XtraRichEdit.RichEditControl();
            this.pnlMarginBottom = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlTable = new System.Windows.Forms.Panel();
            this.picTable = new DevExpress.XtraEditors.PictureEdit();
            this.lblTable = new DevExpress.XtraEditors.LabelControl();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.picFooter = new DevExpress.XtraEditors.PictureEdit();
            this.lblFooter = new DevExpress.XtraEditors.LabelControl();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.picHeader = new DevExpress.XtraEditors.PictureEdit();
            this.lblHeader = new DevExpress.XtraEditors.LabelControl();
            this.xtbMain = new DevExpress.XtraTab.XtraTabControl();
            this.tbDesign = new DevExpress.XtraTab.XtraTabPage();
            this.tbPreview = new DevExpress.XtraTab.XtraTabPage();
            this.pdfViewer = new DevExpress.XtraPdfViewer.PdfViewer();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.tblMain.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.pnlMiddle.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnlTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picTable.Properties)).BeginInit();
            this.panel2.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picFooter.Properties)).BeginInit();
            this.panel3.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHeader.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtbMain)).BeginInit();
            this.xtbMain.SuspendLayout();
            this.tbDesign.SuspendLayout();
            this.tbPreview.SuspendLayout();
            this.SuspendLayout();
            // 
            // tblMain
            // 
            this.tblMain.AutoSize = true;
            this.tblMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tblMain.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tblMain.ColumnCount = 1;
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblMain.Controls.Add(this.pnlTop, 0, 1);
            this.tblMain.Controls.Add(this.pnlMiddle, 0, 3);
            this.tblMain.Controls.Add(this.pnlBottom, 0, 5);
            this.tblMain.Controls.Add(this.panel1, 0, 2);
            this.tblMain.Controls.Add(this.panel2, 0, 4);
            this.tblMain.Controls.Add(this.panel3, 0, 0);
            this.tblMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblMain.Location = new System.Drawing.Point(0, 0);
            this.tblMain.Margin = new System.Windows.Forms.Padding(0);
            this.tblMain.Name = "tblMain";
            this.tblMain.RowCount = 6;
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tblMain.Size = new System.Drawing.Size(1175, 807);
            this.tblMain.TabIndex = 2;
            this.tblMain.Resize += new System.EventHandler(this.tblMain_Resize);
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pnlTop.Controls.Add(this.reHeader);
            this.pnlTop.Controls.Add(this.pnlMarginTop);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTop.Location = new System.Drawing.Point(0, 28);
            this.pnlTop.Margin = new System.Windows.Forms.Padding(0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(1175, 150);
            this.pnlTop.TabIndex = 0;
            // 
            // reHeader
            // 
            this.reHeader.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            this.reHeader.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.reHeader.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
            this.reHeader.Location = new System.Drawing.Point(123, 46);
            this.reHeader.Margin = new System.Windows.Forms.Padding(0);
            this.reHeader.Name = "reHeader";
            this.reHeader.Size = new System.Drawing.Size(718, 103);
            this.reHeader.TabIndex = 2;
            this.reHeader.CalculateDocumentVariable += reHeader_CalculateDocumentVariable;
            this.reHeader.DragDrop += reHeader_DragDrop;
            this.reHeader.DragEnter += reHeader_DragEnter;
            this.reHeader.DragOver += reHeader_DragOver;
            this.reHeader.Enter += reHeader_Enter;

            // 
            // pnlMarginTop
            // 
            this.pnlMarginTop.BackColor = System.Drawing.Color.White;
            this.pnlMarginTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlMarginTop.Location = new System.Drawing.Point(65, 24);
            this.pnlMarginTop.Margin = new System.Windows.Forms.Padding(0);
            this.pnlMarginTop.Name = "pnlMarginTop";
            this.pnlMarginTop.Size = new System.Drawing.Size(825, 126);
            this.pnlMarginTop.TabIndex = 3;
            // 
            // pnlMiddle
            // 
            this.pnlMiddle.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pnlMiddle.Controls.Add(this.pnlReport);
            this.pnlMiddle.Controls.Add(this.pnlMarginMiddle);
            this.pnlMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMiddle.Location = new System.Drawing.Point(0, 206);
            this.pnlMiddle.Margin = new System.Windows.Forms.Padding(0);
            this.pnlMiddle.Name = "pnlMiddle";
            this.pnlMiddle.Size = new System.Drawing.Size(1175, 423);
            this.pnlMiddle.TabIndex = 4;
            // 
            // pnlReport
            // 
            this.pnlReport.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pnlReport.Location = new System.Drawing.Point(126, 0);
            this.pnlReport.Margin = new System.Windows.Forms.Padding(0);
            this.pnlReport.Name = "pnlReport";
            this.pnlReport.Size = new System.Drawing.Size(718, 417);
            this.pnlReport.TabIndex = 4;
            this.pnlReport.Enter += new System.EventHandler(this.pnlReport_Enter);
            // 
            // pnlMarginMiddle
            // 
            this.pnlMarginMiddle.BackColor = System.Drawing.Color.White;
            this.pnlMarginMiddle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlMarginMiddle.Location = new System.Drawing.Point(65, 0);
            this.pnlMarginMiddle.Margin = new System.Windows.Forms.Padding(0);
            this.pnlMarginMiddle.Name = "pnlMarginMiddle";
            this.pnlMarginMiddle.Size = new System.Drawing.Size(825, 422);
            this.pnlMarginMiddle.TabIndex = 5;
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pnlBottom.Controls.Add(this.reFooter);
            this.pnlBottom.Controls.Add(this.pnlMarginBottom);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBottom.Location = new System.Drawing.Point(0, 657);
            this.pnlBottom.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(1175, 150);
            this.pnlBottom.TabIndex = 1;
            // 
            // reFooter
            // 
            this.reFooter.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            this.reFooter.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.reFooter.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
            this.reFooter.Location = new System.Drawing.Point(126, 0);
            this.reFooter.Margin = new System.Windows.Forms.Padding(0);
            this.reFooter.Name = "reFooter";

            this.reFooter.Options.Printing.PrintPreviewFormKind = PrintPreviewFormKind.Bars;
            this.reFooter.Size = new System.Drawing.Size(718, 103);
            this.reFooter.TabIndex = 2;
            this.reFooter.CalculateDocumentVariable += reHeader_CalculateDocumentVariable;
            this.reFooter.DragDrop += reHeader_DragDrop;
            this.reFooter.DragEnter += reHeader_DragEnter;
            this.reFooter.DragOver += reHeader_DragOver;
            this.reFooter.Enter += reFooter_Enter;

            // 
            // pnlMarginBottom
            // 
            this.pnlMarginBottom.BackColor = System.Drawing.Color.White;
            this.pnlMarginBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlMarginBottom.Location = new System.Drawing.Point(65, 0);
            this.pnlMarginBottom.Margin = new System.Windows.Forms.Padding(0);
            this.pnlMarginBottom.Name = "pnlMarginBottom";
            this.pnlMarginBottom.Size = new System.Drawing.Size(825, 123);
            this.pnlMarginBottom.TabIndex = 4;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pnlTable);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 178);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1175, 28);
            this.panel1.TabIndex = 5;
            // 
            // pnlTable
            // 
            this.pnlTable.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlTable.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTable.Controls.Add(this.picTable);
            this.pnlTable.Controls.Add(this.lblTable);
            this.pnlTable.Location = new System.Drawing.Point(65, 0);
            this.pnlTable.Name = "pnlTable";
            this.pnlTable.Size = new System.Drawing.Size(825, 28);
            this.pnlTable.TabIndex = 4;
            // 
            // picTable
            // 
            this.picTable.EditValue = ((object)(resources.GetObject("picTable.EditValue")));
            this.picTable.Location = new System.Drawing.Point(418, 3);
            this.picTable.Name = "picTable";
            this.picTable.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picTable.Properties.Appearance.Options.UseBackColor = true;
            this.picTable.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picTable.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.picTable.Properties.SvgImageSize = new System.Drawing.Size(16, 16);
            this.picTable.Size = new System.Drawing.Size(20, 22);
            this.picTable.TabIndex = 1;
            // 
            // lblTable
            // 
            this.lblTable.Appearance.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblTable.Appearance.Options.UseForeColor = true;
            this.lblTable.Location = new System.Drawing.Point(444, 7);
            this.lblTable.Name = "lblTable";
            this.lblTable.Size = new System.Drawing.Size(55, 13);
            this.lblTable.TabIndex = 0;
            this.lblTable.Text = "Data Table";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pnlFooter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 629);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1175, 28);
            this.panel2.TabIndex = 6;
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlFooter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlFooter.Controls.Add(this.picFooter);
            this.pnlFooter.Controls.Add(this.lblFooter);
            this.pnlFooter.Location = new System.Drawing.Point(65, 0);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(825, 28);
            this.pnlFooter.TabIndex = 1;
            // 
            // picFooter
            // 
            this.picFooter.EditValue = ((object)(resources.GetObject("picFooter.EditValue")));
            this.picFooter.Location = new System.Drawing.Point(418, 3);
            this.picFooter.Name = "picFooter";
            this.picFooter.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picFooter.Properties.Appearance.Options.UseBackColor = true;
            this.picFooter.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picFooter.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.picFooter.Properties.SvgImageSize = new System.Drawing.Size(16, 16);
            this.picFooter.Size = new System.Drawing.Size(20, 22);
            this.picFooter.TabIndex = 2;
            // 
            // lblFooter
            // 
            this.lblFooter.Location = new System.Drawing.Point(444, 7);
            this.lblFooter.Name = "lblFooter";
            this.lblFooter.Size = new System.Drawing.Size(34, 13);
            this.lblFooter.TabIndex = 0;
            this.lblFooter.Text = "Footer";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.pnlHeader);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1175, 28);
            this.panel3.TabIndex = 7;
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlHeader.Controls.Add(this.picHeader);
            this.pnlHeader.Controls.Add(this.lblHeader);
            this.pnlHeader.Location = new System.Drawing.Point(65, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(825, 28);
            this.pnlHeader.TabIndex = 1;
            // 
            // picHeader
            // 
            this.picHeader.EditValue = ((object)(resources.GetObject("picHeader.EditValue")));
            this.picHeader.Location = new System.Drawing.Point(418, 2);
            this.picHeader.Name = "picHeader";
            this.picHeader.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picHeader.Properties.Appearance.Options.UseBackColor = true;
            this.picHeader.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picHeader.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.picHeader.Properties.SvgImageSize = new System.Drawing.Size(16, 16);
            this.picHeader.Size = new System.Drawing.Size(20, 22);
            this.picHeader.TabIndex = 1;
            // 
            // lblHeader
            // 
            this.lblHeader.Location = new System.Drawing.Point(444, 7);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(37, 13);
            this.lblHeader.TabIndex = 0;
            this.lblHeader.Text = "Header";
            // 
            // xtbMain
            // 
            this.xtbMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtbMain.Location = new System.Drawing.Point(0, 0);
            this.xtbMain.Name = "xtbMain";
            this.xtbMain.SelectedTabPage = this.tbDesign;
            this.xtbMain.Size = new System.Drawing.Size(1177, 836);
            this.xtbMain.TabIndex = 3;
            this.xtbMain.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tbDesign,
            this.tbPreview});
            this.xtbMain.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtbMain_SelectedPageChanged);
            // 
            // tbDesign
            // 
            this.tbDesign.Controls.Add(this.tblMain);
            this.tbDesign.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("tbDesign.ImageOptions.SvgImage")));
            this.tbDesign.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 17);
            this.tbDesign.Name = "tbDesign";
            this.tbDesign.Size = new System.Drawing.Size(1175, 807);
            this.tbDesign.Text = "Design";
            // 
            // tbPreview
            // 
            this.tbPreview.Controls.Add(this.pdfViewer);
            this.tbPreview.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("tbPreview.ImageOptions.SvgImage")));
            this.tbPreview.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.tbPreview.Name = "tbPreview";
            this.tbPreview.Size = new System.Drawing.Size(1175, 807);
            this.tbPreview.Text = "Preview";
            // 
            // pdfViewer
            // 
            this.pdfViewer.AllowCommentReplies = false;
            this.pdfViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pdfViewer.Location = new System.Drawing.Point(0, 0);
            this.pdfViewer.Name = "pdfViewer";
            this.pdfViewer.NavigationPaneInitialVisibility = DevExpress.XtraPdfViewer.PdfNavigationPaneVisibility.Minimized;
            this.pdfViewer.NavigationPanePageVisibility = DevExpress.XtraPdfViewer.PdfNavigationPanePageVisibility.Pages;
            this.pdfViewer.Size = new System.Drawing.Size(1175, 807);
            this.pdfViewer.TabIndex = 2;
            // 
            // DataReportEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtbMain);
            this.Name = "DataReportEditorControl";
            this.Size = new System.Drawing.Size(1177, 836);
            this.Resize += new System.EventHandler(this.DataReportEditorControl_Resize);
            this.tblMain.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlMiddle.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.pnlTable.ResumeLayout(false);
            this.pnlTable.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picTable.Properties)).EndInit();
            this.panel2.ResumeLayout(false);
            this.pnlFooter.ResumeLayout(false);
            this.pnlFooter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picFooter.Properties)).EndInit();
            this.panel3.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHeader.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtbMain)).EndInit();
            this.xtbMain.ResumeLayout(false);
            this.tbDesign.ResumeLayout(false);
            this.tbDesign.PerformLayout();
            this.tbPreview.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Wired in InitializeComponent to the shared drag, drop and document-variable handlers and
        /// to its own Enter handler. reFooter uses the same handlers except for Enter.
        /// </summary>
        private DevExpress.XtraRichEdit.RichEditControl reHeader;
        /// <summary>
        /// Six rows from top to bottom: header title bar, pnlTop, data table title bar, pnlMiddle,
        /// footer title bar, pnlBottom. Row 3 takes the percentage height. UpdateDimensions resizes
        /// only rows 0 and 1, so row 5 keeps its designer height of 150.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tblMain;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Panel pnlBottom;
        private DevExpress.XtraRichEdit.RichEditControl reFooter;
        private System.Windows.Forms.Panel pnlReport;
        private DevExpress.XtraTab.XtraTabControl xtbMain;
        private DevExpress.XtraTab.XtraTabPage tbDesign;
        private DevExpress.XtraTab.XtraTabPage tbPreview;
        private System.Drawing.Printing.PrintDocument printDocument1;
        /// <summary>
        /// Shown on the Preview tab and loaded only through LoadPreviewFile.
        /// </summary>
        private DevExpress.XtraPdfViewer.PdfViewer pdfViewer;
        private System.Windows.Forms.Panel pnlMiddle;
        /// <summary>
        /// Each white margin panel is added to its row after the editor, so the editor sits in
        /// front of it in z-order.
        /// </summary>
        private System.Windows.Forms.Panel pnlMarginTop;
        private System.Windows.Forms.Panel pnlMarginBottom;
        private System.Windows.Forms.Panel pnlMarginMiddle;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnlTable;
        private DevExpress.XtraEditors.PictureEdit picTable;
        private DevExpress.XtraEditors.LabelControl lblTable;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel pnlFooter;
        private DevExpress.XtraEditors.PictureEdit picFooter;
        private DevExpress.XtraEditors.LabelControl lblFooter;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel pnlHeader;
        private DevExpress.XtraEditors.PictureEdit picHeader;
        private DevExpress.XtraEditors.LabelControl lblHeader;
	}
}
