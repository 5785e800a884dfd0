/*
 * Wraps a spreadsheet control as a project object and turns its workbook into metafile page images
 * for reports. GeneratePageImages first fills the workbook through XLS_ReportGenerator. If the
 * active sheet has a print-area name, each worksheet is sized from its printable range and
 * exported through a custom-size XtraReport; otherwise a printable link exports the whole control
 * page by page. The workbook is stored inside the project's binary file as compressed OpenXml
 * bytes. The export methods catch their own exceptions, so a failure leaves PageImages with
 * whatever pages were added before it.
 */
namespace GUI;

using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using DevExpress.Spreadsheet;
using DevExpress.XtraPrinting;
using DevExpress.XtraSpreadsheet;
using System.Drawing.Printing;
using TubeProUI;
using RENREDOR.Classes.Reporting;

/// <summary>
/// A project object that owns one spreadsheet control, its reserved custom properties and the page
/// images built from its worksheets.
/// </summary>
public class XLS : BaseObject
{
  public bool ControlInitialized = false;

  /// <summary>
  /// The fields are set to null inside a try so that base.Dispose still runs if clearing them
  /// throws.
  /// </summary>
  public override void Dispose()
  {
    try
    {
      this._project = null;
      this.RenderControl = null!;
      this.ActiveCell = null!;
      this.DataCells = null!;
    }
    catch
    {
      ; // do nothing here
    }
    base.Dispose();
  }
  public DevExpress.Spreadsheet.Cell ActiveCell;
  /// <summary>
  /// Created with each instance. Every save, load, measure and export method in this class works on
  /// the workbook held by this control.
  /// </summary>
  public DevExpress.XtraSpreadsheet.SpreadsheetControl RenderControl = new DevExpress.XtraSpreadsheet.SpreadsheetControl();
  public PageSetup PageSetup = new PageSetup();
  public string CurrentCellValue = "";
  private TubeProUI.Project _project;
  public List<EvaluationCell> DataCells;
  public bool ExcludeNamesFromList;
  /// <summary>
  /// The project must not be null, because its idxSpreadsheetKey builds the default name. The
  /// reserved properties are TYPE (a category captioned "Spreadsheet"), the hidden "Protected by
  /// Admin?", Name, Description, the hidden Filename and _Folder, and the hidden "Is Main Report",
  /// which starts false.
  /// </summary>
  public XLS(TubeProUI.Project project)
  {
    this._project = project;
    this.BaseProperties.Owner = this;
    CustomProperty customPropertyTYPE = this.BaseProperties.AddCustomProperty("TYPE", CustomProperty.PropertyType.Category);
    customPropertyTYPE.Reserved = true;
    customPropertyTYPE.Value = "Spreadsheet";
    customPropertyTYPE.Caption = customPropertyTYPE.Value;
    CustomProperty customPropertyIsProtected = this.BaseProperties.AddCustomProperty("Protected by Admin?", CustomProperty.PropertyType.YesNo);
    customPropertyIsProtected.Reserved = true;
    customPropertyIsProtected.Hidden = true;
    CustomProperty customPropertyNAME = this.BaseProperties.AddCustomProperty("Name", CustomProperty.PropertyType.Text);
    customPropertyNAME.Reserved = true;
    // The Name getter and setter read and write this same NAME entry. With idxSpreadsheetKey 3,
    // the name starts as "Spreadsheet #3".
    this.BaseProperties.CustomProperties["NAME"].Value = ("Spreadsheet #" + this._project.idxSpreadsheetKey);

    CustomProperty customPropertyDESCRIPTION = this.BaseProperties.AddCustomProperty("Description", CustomProperty.PropertyType.Text);
    customPropertyDESCRIPTION.Reserved = true;

    CustomProperty customPropertyFILE = this.BaseProperties.AddCustomProperty("Filename", CustomProperty.PropertyType.Text);
    customPropertyFILE.Reserved = true;
    customPropertyFILE.Hidden = true;
    CustomProperty customPropertyFOLDER = this.BaseProperties.AddCustomProperty("_Folder", CustomProperty.PropertyType.Text);
    customPropertyFOLDER.Reserved = true;
    customPropertyFOLDER.Hidden = true;

    CustomProperty customPropertyIsMainRpt = this.BaseProperties.AddCustomProperty("Is Main Report", CustomProperty.PropertyType.Boolean);
    customPropertyIsMainRpt.Reserved = true;
    customPropertyIsMainRpt.Hidden = true;
    customPropertyIsMainRpt.BoolValue = false;
    // This runs last, after the control and its workbook exist and all properties are registered.
    LoadActions();
  }
  public override string Type
  {
    get
    {
      return "Spreadsheet";
    }
  }
  public override string Name
  {
    get
    {
      return this.BaseProperties.CustomProperties["NAME"].Value;
    }
    set
    {
      this.BaseProperties.CustomProperties["NAME"].Value = value;
    }
  }
  /// <summary>
  /// If any project-level change flag is set (the layout image is stale or was updated, a data
  /// source changed, or project properties have new values), the result is ReportImageWasUpdated.
  /// So after such a change the sheet counts as current only if it regenerated its images in this
  /// round. Otherwise the stored base flag is returned.
  /// </summary>
  public override bool ReportImageUpToDate
  {
    get
    {
      if (!this._project.Layout.ReportImageUpToDate ||
        this._project.Layout.ReportImageWasUpdated ||
        this._project.AnyDataSourceWasChanged ||
        this._project.BaseProperties.HasNewValue)
        return this.ReportImageWasUpdated;
      return base.ReportImageUpToDate;
    }
    set
    {
      base.ReportImageUpToDate = value;
    }
  }
  /// <summary>
  /// Copies the crop settings and a cloned property set from the argument into this instance. The
  /// argument's own properties are not shared.
  /// </summary>
  public void CloneProperties(XLS clone)
  {
    this.CropMode = clone.CropMode;
    this.CropWidth = clone.CropWidth;
    this.CropHeight = clone.CropHeight;
    this.CropLeft = clone.CropLeft;
    this.CropTop = clone.CropTop;
    this.BaseProperties = clone.BaseProperties.Clone();
  }
  /// <summary>
  /// Writes the PDF as a 4-byte length followed by exactly that many bytes, so a reader can read
  /// the count first and then the payload.
  /// </summary>
  public void WritePdfFile(BinaryWriter t)
  {
    System.IO.MemoryStream s = new System.IO.MemoryStream();
    this.RenderControl.ExportToPdf(s);
    var buffer = s.ToArray();
    t.Write(buffer.Length);
    t.Write(buffer);
  }
  /// <summary>
  /// The method returns at once when the images count as up to date. After rendering, it picks the
  /// fit-to-print-area export or the printable-link export. It sets the up-to-date and updated
  /// flags even when the chosen export swallowed an error.
  /// </summary>
  public override void GeneratePageImages(bool skipGraphics = false)
  {

    if (this.ReportImageUpToDate)
      return;
    XLS_ReportGenerator rg = new XLS_ReportGenerator();
    rg.Render(this, this._project, -1,skipGraphics);

    // Both spellings of the print-area name are checked, but only on the active worksheet. The fit
    // path that follows still exports every worksheet in the workbook.
    if (this.RenderControl.ActiveWorksheet.DefinedNames.Contains("xlnm.Print_Area") ||
      this.RenderControl.ActiveWorksheet.DefinedNames.Contains("_xlnm.Print_Area"))
    {
      // Inches are set before measuring, because UsedWidthIn and UsedHeightIn sum widths and
      // heights that CreateReport then multiplies by 100.
      this.RenderControl.Unit = DevExpress.Office.DocumentUnit.Inch;
      this.GeneratePageImagesFitPrintArea();
    }
    else
    {
      this.GeneratePageImagesPLINK();
    }
    this.ReportImageUpToDate = true;
    this.ReportImageWasUpdated = true;
    this.CurrentInMainReport = false;
  }
  /// <summary>
  /// Renders the whole project as the other overload does, but exports only the worksheet at
  /// pageIndex. Without a print-area name, this overload leaves PageImages as they are and still
  /// marks the images up to date.
  /// </summary>
  public void GeneratePageImages(bool skipGraphics,int pageIndex)
  {

    if (this.ReportImageUpToDate)
      return;
    XLS_ReportGenerator rg = new XLS_ReportGenerator();
    rg.Render(this, this._project, -1, skipGraphics);
    if (this.RenderControl.ActiveWorksheet.DefinedNames.Contains("xlnm.Print_Area") ||
      this.RenderControl.ActiveWorksheet.DefinedNames.Contains("_xlnm.Print_Area"))
    {
      this.RenderControl.Unit = DevExpress.Office.DocumentUnit.Inch;
      this.GeneratePageImagesFitPrintArea(pageIndex);
    }
    this.ReportImageUpToDate = true;
    this.ReportImageWasUpdated = true;
    this.CurrentInMainReport = false;
  }
  /// <summary>
  /// Appends one image for each defined name whose comment is PAGE_AREA, and captions the image
  /// with that name. When resetPageCollection is true, the existing images are disposed first.
  /// Numbering continues from the current count: with 2 existing images and three such names, the
  /// new images are numbered 3, 4 and 5.
  /// </summary>
  private void GeneratePageImagesDefinedNames(bool resetPageCollection = false)
  {
    System.Drawing.Imaging.Metafile? m = null;
    if (resetPageCollection)
      DisposePageImages();
    try
    {
      string t = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "temp.emf");
      this.RenderControl.Document.Unit = DevExpress.Office.DocumentUnit.Inch;
      float defaultLeftMargin = this.RenderControl.ActiveWorksheet.ActiveView.Margins.Left;
      float defaultRightMargin = this.RenderControl.ActiveWorksheet.ActiveView.Margins.Right;
      float defaultTopMargin = this.RenderControl.ActiveWorksheet.ActiveView.Margins.Top;
      float defaultBottomMargin = this.RenderControl.ActiveWorksheet.ActiveView.Margins.Bottom;

      DevExpress.XtraPrinting.ImageExportOptions imageOpts = new ImageExportOptions();
      imageOpts.PageBorderWidth = 0;
      imageOpts.Format = System.Drawing.Imaging.ImageFormat.Wmf;
      imageOpts.PageRange = "1-1000";

      // Only the active worksheet gets automatic page breaks turned off, even though the ranges
      // may lie on other sheets.
      this.RenderControl.ActiveWorksheet.PrintOptions.AutoPageBreaks = false;
      MemoryStream stream = new System.IO.MemoryStream();

      int i = this.PageImages.Count;
      foreach (var dn in DefinedNames())
      {
        if (dn.DefinedName.Comment == "PAGE_AREA")
        {
          try
          {
            // Paper kind, print range, margins and zoom are changed on the range's own worksheet.
            // Afterwards only the active worksheet's margins are restored.
            DevExpress.Spreadsheet.CellRange rngPA = dn.DefinedName.Range;
            float uwIN = UsedWidthIn(rngPA);
            float uhIN = UsedHeightIn(rngPA);
            rngPA.Worksheet.ActiveView.PaperKind = System.Drawing.Printing.PaperKind.ESheet;
            rngPA.Worksheet.SetPrintRange(rngPA);
            rngPA.Worksheet.ActiveView.Margins.Left = 0;
            rngPA.Worksheet.ActiveView.Margins.Right = 0;
            rngPA.Worksheet.ActiveView.Margins.Top = 0;
            rngPA.Worksheet.ActiveView.Margins.Bottom = 0;
            rngPA.Worksheet.ActiveView.Zoom = 100;
            DevExpress.XtraReports.UI.XtraReport rpt = CreateReport(rngPA.Worksheet, uwIN, uhIN);
            rpt.CreateDocument();
            stream = new System.IO.MemoryStream();
            // Each range is exported into a fresh memory stream and read back as a metafile, so no
            // temporary file is used on this path.
            rpt.ExportToImage(stream, imageOpts);
            stream.Position = 0;
            // The metafile is read from the memory stream and cloned into the page image, then
            // disposed right after being added.
            m = new System.Drawing.Imaging.Metafile(stream);
            BaseObject.PageImage pi = new PageImage(i + 1, this);
            pi.Image = (System.Drawing.Imaging.Metafile)m.Clone();
            stream.Close();
            this.PageImages.Add(pi);
            pi.Description = dn.DefinedName.Name;
            m.Dispose();
            i++;

            rpt.Dispose();
          }
          catch
          {
            ; // do nothing here
          }
        }
      }
      this.RenderControl.ActiveWorksheet.ActiveView.Margins.Left = defaultLeftMargin;
      this.RenderControl.ActiveWorksheet.ActiveView.Margins.Right = defaultRightMargin;
      this.RenderControl.ActiveWorksheet.ActiveView.Margins.Top = defaultTopMargin;
      this.RenderControl.ActiveWorksheet.ActiveView.Margins.Bottom = defaultBottomMargin;
    }
    catch
    {
      // do nothing here
    }
    finally
    {
      if (m != null)
        m.Dispose();
    }

  }
  /// <summary>
  /// Clears the images and exports the control itself through a printable link with zero page
  /// margins. One image is made per printed page, not per worksheet.
  /// </summary>
  private void GeneratePageImagesPLINK()
  {
    System.Drawing.Imaging.Metafile? m = null;
    this.DisposePageImages();
    try
    {
      DevExpress.XtraPrinting.PrintableComponentLink link = new PrintableComponentLink();
      link.PrintingSystem = new DevExpress.XtraPrinting.PrintingSystem();
      float defaultLeftMargin = this.RenderControl.ActiveWorksheet.ActiveView.Margins.Left;
      float defaultRightMargin = this.RenderControl.ActiveWorksheet.ActiveView.Margins.Right;
      float defaultTopMargin = this.RenderControl.ActiveWorksheet.ActiveView.Margins.Top;
      float defaultBottomMargin = this.RenderControl.ActiveWorksheet.ActiveView.Margins.Bottom;
      // The active sheet's margins are set to 1 in its current unit during the export. They are
      // restored only if the whole export succeeds; after an exception they remain at 1.
      this.RenderControl.ActiveWorksheet.ActiveView.Margins.Left = 1;
      this.RenderControl.ActiveWorksheet.ActiveView.Margins.Right = 1;
      this.RenderControl.ActiveWorksheet.ActiveView.Margins.Top = 1;
      this.RenderControl.ActiveWorksheet.ActiveView.Margins.Bottom = 1;
      link.Component = this.RenderControl;
      string t = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "temp.emf");
      DevExpress.XtraPrinting.ImageExportOptions imageOpts = new ImageExportOptions();
      imageOpts.PageBorderWidth = 0;
      link.PrintingSystem.PageSettings.PaperKind = this.RenderControl.ActiveWorksheet.ActiveView.PaperKind;
      link.PrintingSystem.PageSettings.LeftMargin = 0;
      link.PrintingSystem.PageSettings.RightMargin = 0;
      link.PrintingSystem.PageSettings.TopMargin = 0;
      link.PrintingSystem.PageSettings.BottomMargin = 0;
      link.Margins.Left = 0;
      link.Margins.Right = 0;
      link.Margins.Top = 0;
      link.Margins.Bottom = 0;
      imageOpts.Format = System.Drawing.Imaging.ImageFormat.Wmf;
      imageOpts.ExportMode = DevExpress.XtraPrinting.ImageExportMode.DifferentFiles;
      imageOpts.PageRange = "1-1000";
      // The loop expects one file per page beside the requested path, named temp1.emf, temp2.emf
      // and so on. Each is loaded, cloned into a page image and deleted.
      link.ExportToImage(t, imageOpts);
      for (int i = 1; i <= link.PrintingSystem.PageCount; i++)
      {
        t = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "temp" + i + ".emf");
        m = new System.Drawing.Imaging.Metafile(t);
        PageImage pi = new PageImage(i, this);
        pi.Image = (System.Drawing.Imaging.Metafile)m.Clone();
        try
        {
          // Page i is captioned with the name of sheet i-1. When there are more pages than sheets,
          // for example page 3 of a two-sheet workbook, the lookup throws and the caption becomes
          // "Page:3".
          pi.Text = this.RenderControl.Document.Sheets[i - 1].Name;
        }
        catch
        {
          pi.Text = "Page:" + i;
        }
        this.PageImages.Add(pi);
        m.Dispose();
        System.IO.File.Delete(t);
      }
      link.Dispose();
      this.RenderControl.ActiveWorksheet.ActiveView.Margins.Left = defaultLeftMargin;
      this.RenderControl.ActiveWorksheet.ActiveView.Margins.Right = defaultRightMargin;
      this.RenderControl.ActiveWorksheet.ActiveView.Margins.Top = defaultTopMargin;
      this.RenderControl.ActiveWorksheet.ActiveView.Margins.Bottom = defaultBottomMargin;

    }
    catch
    {
      ; // do nothing here
    }
    finally
    {
      if (m != null)
        m.Dispose();
    }
  }
  /// <summary>
  /// Clears the images and makes one image per worksheet, sized from its used columns and rows. The
  /// sizes are passed to CreateReport as hundredths of an inch.
  /// </summary>
  private void GeneratePageImagesCrop()
  {
    System.Drawing.Imaging.Metafile? m = null;
    this.DisposePageImages();
    try
    {
      string t = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "temp.emf");
      float defaultLeftMargin = this.RenderControl.ActiveWorksheet.ActiveView.Margins.Left;
      float defaultRightMargin = this.RenderControl.ActiveWorksheet.ActiveView.Margins.Right;
      float defaultTopMargin = this.RenderControl.ActiveWorksheet.ActiveView.Margins.Top;
      float defaultBottomMargin = this.RenderControl.ActiveWorksheet.ActiveView.Margins.Bottom;

      DevExpress.XtraPrinting.ImageExportOptions imageOpts = new ImageExportOptions();
      imageOpts.PageBorderWidth = 0;
      imageOpts.Format = System.Drawing.Imaging.ImageFormat.Wmf;
      imageOpts.PageRange = "1-1000";

      for (int i = 0; i < this.RenderControl.Document.Worksheets.Count; i++)
      {
        // UsedHeightPxl and UsedWidthPxl return hundredths of an inch from summed row heights and
        // column widths, which match the report unit used by the Size overload of CreateReport.
        int h = UsedHeightPxl(150, i);
        int w = UsedWidthPxl(150, i);
        DevExpress.XtraReports.UI.XtraReport rpt = CreateReport(this.RenderControl.Document.Worksheets[i], new System.Drawing.Size(w, h));
        rpt.CreateDocument();
        // Every sheet reuses the same temp.emf path. The file is deleted after its metafile is
        // cloned, before the next sheet writes it.
        rpt.ExportToImage(t, imageOpts);
        m = new System.Drawing.Imaging.Metafile(t);
        PageImage pi = new PageImage(i + 1, this);
        pi.Image = (System.Drawing.Imaging.Metafile)m.Clone();
        this.PageImages.Add(pi);
        m.Dispose();
        System.IO.File.Delete(t);
      }
      this.RenderControl.ActiveWorksheet.ActiveView.Margins.Left = defaultLeftMargin;
      this.RenderControl.ActiveWorksheet.ActiveView.Margins.Right = defaultRightMargin;
      this.RenderControl.ActiveWorksheet.ActiveView.Margins.Top = defaultTopMargin;
      this.RenderControl.ActiveWorksheet.ActiveView.Margins.Bottom = defaultBottomMargin;
    }
    catch
    {
      ; // do nothing here
    }
    finally
    {
      if (m != null)
        m.Dispose();
    }
  }
  /// <summary>
  /// Rebuilds PageImages with a single image for the worksheet at pageIndex. If pageIndex is out of
  /// range, the outer catch swallows the exception and PageImages stays empty, because it was
  /// already cleared. Unlike the all-sheets overload, this one does not zero the target sheet's
  /// margins.
  /// </summary>
  private void GeneratePageImagesFitPrintArea(int pageIndex)
  {
    System.Drawing.Imaging.Metafile? m = null;
    DisposePageImages();

    try
    {
      string t = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "temp.emf");
      this.RenderControl.Document.Unit = DevExpress.Office.DocumentUnit.Inch;
      float defaultLeftMargin = this.RenderControl.ActiveWorksheet.ActiveView.Margins.Left;
      float defaultRightMargin = this.RenderControl.ActiveWorksheet.ActiveView.Margins.Right;
      float defaultTopMargin = this.RenderControl.ActiveWorksheet.ActiveView.Margins.Top;
      float defaultBottomMargin = this.RenderControl.ActiveWorksheet.ActiveView.Margins.Bottom;

      DevExpress.XtraPrinting.ImageExportOptions imageOpts = new ImageExportOptions();
      imageOpts.PageBorderWidth = 0;
      imageOpts.Format = System.Drawing.Imaging.ImageFormat.Wmf;
      // The report holds only the requested worksheet, so its pages are exported from the first.
      // The index selects the worksheet, and the image is numbered pageIndex + 1.
      imageOpts.PageRange = "1-1000";

      this.RenderControl.ActiveWorksheet.PrintOptions.AutoPageBreaks = false;
      bool ignoreHidden = true;

      var paperKind = this.RenderControl.Document.Worksheets[pageIndex].ActiveView.PaperKind;
      // Change PaperKind to ESheet
      this.RenderControl.Document.Worksheets[pageIndex].ActiveView.PaperKind = System.Drawing.Printing.PaperKind.ESheet;
      // Measure combined widths of all columns
      CellRange rngPA = this.RenderControl.Document.Worksheets[pageIndex].GetPrintableRange(ignoreHidden);
      float uwIN = UsedWidthIn(rngPA);
      float uhIN = UsedHeightIn(rngPA);
        
      // Create Report using PrintableComponentContainer object
      try
      {
        DevExpress.XtraReports.UI.XtraReport rpt = CreateReport(this.RenderControl.Document.Worksheets[pageIndex], uwIN, uhIN);
          System.GC.Collect();
          System.GC.WaitForFullGCComplete();
        rpt.CreateDocument(false);
        rpt.ExportToImage(t, imageOpts);
        m = new System.Drawing.Imaging.Metafile(t);
        PageImage pi = new PageImage(pageIndex + 1, this);
        pi.Image = (System.Drawing.Imaging.Metafile)m.Clone();
        try
        {
          pi.Text = this.RenderControl.Document.Sheets[pageIndex].Name;
        }
        catch
        {
          ;// do nothing here
        }
        this.PageImages.Add(pi);
        m.Dispose();
        System.IO.File.Delete(t);
      }
      catch
      {
        ; // do nothing here
      }
      // The paper kind is restored only on the normal path. An exception thrown before this point
      // leaves the sheet on ESheet.
      this.RenderControl.Document.Worksheets[pageIndex].ActiveView.PaperKind = paperKind;
      this.RenderControl.ActiveWorksheet.ActiveView.Margins.Left = defaultLeftMargin;
      this.RenderControl.ActiveWorksheet.ActiveView.Margins.Right = defaultRightMargin;
      this.RenderControl.ActiveWorksheet.ActiveView.Margins.Top = defaultTopMargin;
      this.RenderControl.ActiveWorksheet.ActiveView.Margins.Bottom = defaultBottomMargin;
    }
    catch
    {
      ; // do nothing here
    }
    finally
    {
      if (m != null)
        m.Dispose();
    }
  }
  /// <summary>
  /// Makes one image per worksheet, numbered by sheet position. A sheet that fails is skipped but
  /// keeps its number: if sheet 2 of three fails, the images are numbered 1 and 3. Each sheet gets
  /// its own temp{i}.emf file, and a failed delete is ignored.
  /// </summary>
  private void GeneratePageImagesFitPrintArea()
  {
    System.Drawing.Imaging.Metafile? m = null;
    DisposePageImages();

    try
    {
      string t = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "temp.emf");
      this.RenderControl.Document.Unit = DevExpress.Office.DocumentUnit.Inch;
      float defaultLeftMargin = this.RenderControl.ActiveWorksheet.ActiveView.Margins.Left;
      float defaultRightMargin = this.RenderControl.ActiveWorksheet.ActiveView.Margins.Right;
      float defaultTopMargin = this.RenderControl.ActiveWorksheet.ActiveView.Margins.Top;
      float defaultBottomMargin = this.RenderControl.ActiveWorksheet.ActiveView.Margins.Bottom;

      DevExpress.XtraPrinting.ImageExportOptions imageOpts = new ImageExportOptions();
      imageOpts.PageBorderWidth = 0;
      imageOpts.Format = System.Drawing.Imaging.ImageFormat.Wmf;
      imageOpts.PageRange = "1-1000";

      this.RenderControl.ActiveWorksheet.PrintOptions.AutoPageBreaks = false;
      bool ignoreHidden = true;
      for (int i = 0; i < this.RenderControl.Document.Worksheets.Count; i++)
      {
        // This overload saves and later restores the paper kind but does not change it.
        var paperKind = this.RenderControl.Document.Worksheets[i].ActiveView.PaperKind;
        // Measure combined widths of all columns
        CellRange rngPA = this.RenderControl.Document.Worksheets[i].GetPrintableRange(ignoreHidden);
        float uwIN = UsedWidthIn(rngPA);
        float uhIN = UsedHeightIn(rngPA);
        // Margins are zeroed on each sheet and restored with its paper kind after the export.
        float sheetLeftMargin = this.RenderControl.Document.Worksheets[i].ActiveView.Margins.Left;
        float sheetRightMargin = this.RenderControl.Document.Worksheets[i].ActiveView.Margins.Right;
        float sheetTopMargin = this.RenderControl.Document.Worksheets[i].ActiveView.Margins.Top;
        float sheetBottomMargin = this.RenderControl.Document.Worksheets[i].ActiveView.Margins.Bottom;
        this.RenderControl.Document.Worksheets[i].ActiveView.Margins.Left = 0;
        this.RenderControl.Document.Worksheets[i].ActiveView.Margins.Right = 0;
        this.RenderControl.Document.Worksheets[i].ActiveView.Margins.Top = 0;
        this.RenderControl.Document.Worksheets[i].ActiveView.Margins.Bottom = 0;

        // Create Report using PrintableComponentContainer object
        try
        {
          DevExpress.XtraReports.UI.XtraReport rpt = CreateReport(this.RenderControl.Document.Worksheets[i], uwIN, uhIN);
          System.GC.Collect();
          System.GC.WaitForFullGCComplete();

                    rpt.CreateDocument(false);
          t = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "temp" + i + ".emf");
          rpt.ExportToImage(t, imageOpts);
          m = new System.Drawing.Imaging.Metafile(t);
          PageImage pi = new PageImage(i + 1, this);
          pi.Image = (System.Drawing.Imaging.Metafile)m.Clone();
          try
          {
            pi.Text = this.RenderControl.Document.Sheets[i].Name;
          }
          catch
          {
            ;// do nothing here
          }
          this.PageImages.Add(pi);
          m.Dispose();
          try
          {
            System.IO.File.Delete(t);
          }
          catch
          {
            ; // do nothing here
          }
        }
        catch
        {
          ; // do nothing here
        }
        // Restore PaperKind
        this.RenderControl.Document.Worksheets[i].ActiveView.PaperKind = paperKind;
        this.RenderControl.Document.Worksheets[i].ActiveView.Margins.Left = sheetLeftMargin;
        this.RenderControl.Document.Worksheets[i].ActiveView.Margins.Right = sheetRightMargin;
        this.RenderControl.Document.Worksheets[i].ActiveView.Margins.Top = sheetTopMargin;
        this.RenderControl.Document.Worksheets[i].ActiveView.Margins.Bottom = sheetBottomMargin;
      }
      this.RenderControl.ActiveWorksheet.ActiveView.Margins.Left = defaultLeftMargin;
      this.RenderControl.ActiveWorksheet.ActiveView.Margins.Right = defaultRightMargin;
      this.RenderControl.ActiveWorksheet.ActiveView.Margins.Top = defaultTopMargin;
      this.RenderControl.ActiveWorksheet.ActiveView.Margins.Bottom = defaultBottomMargin;
    }
    catch
    {
    }
    finally
    {
      if (m != null)
        m.Dispose();
    }
  }
  /// <summary>
  /// The scale factor compares a sample string's width measured by the report's printing graphics
  /// with its width measured on the control's screen graphics in the report font. Only the width is
  /// scaled. For example, w = 6.5 in with factor 0.96 gives 6.24 in, so the page is 624 by 900
  /// hundredths when h = 9.0 in. The container fills the page and clips whatever exceeds it.
  /// </summary>
  private DevExpress.XtraReports.UI.XtraReport CreateReport(DevExpress.Spreadsheet.Worksheet sheet, float w, float h)
  {
    DevExpress.XtraReports.UI.XtraReport rpt = new DevExpress.XtraReports.UI.XtraReport();
    string sampleStr = "ABCDEDFGIJKLMNOPQRSTUVXYZ123456789abcdefghijklmnopqrstuwxyz";
    var strSize1 = rpt.PrintingSystem.Graph.MeasureString(sampleStr);
    var strSize2 = this.RenderControl.CreateGraphics().MeasureString(sampleStr, rpt.Font);
    var scaleFactor = strSize1.Width / strSize2.Width;

    w *= scaleFactor;
    rpt.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.HundredthsOfAnInch;
    rpt.PaperKind = System.Drawing.Printing.PaperKind.Custom;
    int width = System.Convert.ToInt32(w * 100.0F);
    int height = System.Convert.ToInt32(h * 100.0F);
    rpt.PageWidth = width;
    rpt.PageHeight = height;
    DevExpress.XtraReports.UI.DetailBand band = new DevExpress.XtraReports.UI.DetailBand();
    rpt.Bands.Add(band);
    DevExpress.XtraReports.UI.PrintableComponentContainer pcc = new DevExpress.XtraReports.UI.PrintableComponentContainer();
    band.Controls.Add(pcc);
    rpt.Margins.Left = 0F;
    rpt.Margins.Right = 0F;
    rpt.Margins.Top = 0F;
    rpt.Margins.Bottom = 0F;
    pcc.WidthF = width;
    pcc.HeightF = height;
    pcc.ClipContent = true;
    pcc.PrintableComponent = sheet;
    return rpt;
  }
  /// <summary>
  /// Sizes the page the same way as the worksheet overload, but the report margins are left at
  /// their defaults rather than zeroed. The container holds the PDF viewer.
  /// </summary>
  private DevExpress.XtraReports.UI.XtraReport CreateReport(DevExpress.XtraPdfViewer.PdfViewer pdf, float w, float h)
  {
    DevExpress.XtraReports.UI.XtraReport rpt = new DevExpress.XtraReports.UI.XtraReport();
    string sampleStr = "ABCDEDFGIJKLMNOPQRSTUVXYZ123456789abcdefghijklmnopqrstuwxyz";
    var strSize1 = rpt.PrintingSystem.Graph.MeasureString(sampleStr);
    var strSize2 = this.RenderControl.CreateGraphics().MeasureString(sampleStr, rpt.Font);
    var scaleFactor = strSize1.Width / strSize2.Width;

    w *= scaleFactor;
    rpt.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.HundredthsOfAnInch;
    rpt.PaperKind = System.Drawing.Printing.PaperKind.Custom;
    int width = System.Convert.ToInt32(w * 100.0F);
    int height = System.Convert.ToInt32(h * 100.0F);
    rpt.PageWidth = width;
    rpt.PageHeight = height;
    DevExpress.XtraReports.UI.DetailBand band = new DevExpress.XtraReports.UI.DetailBand();
    rpt.Bands.Add(band);
    DevExpress.XtraReports.UI.PrintableComponentContainer pcc = new DevExpress.XtraReports.UI.PrintableComponentContainer();
    band.Controls.Add(pcc);
    pcc.WidthF = width;
    pcc.HeightF = height;
    pcc.ClipContent = true;
    pcc.PrintableComponent = pdf;
    return rpt;
  }
  /// <summary>
  /// The width and height are used as-is, in hundredths of an inch, with no string-measurement
  /// scaling. Margins and padding are zero, so the container covers the whole page.
  /// </summary>
  private DevExpress.XtraReports.UI.XtraReport CreateReport(DevExpress.Spreadsheet.Worksheet sheet, System.Drawing.Size paperSize)
  {
    DevExpress.XtraReports.UI.XtraReport rpt = new DevExpress.XtraReports.UI.XtraReport();
    rpt.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.HundredthsOfAnInch;
    rpt.PaperKind = System.Drawing.Printing.PaperKind.Custom;
    rpt.PageWidth = paperSize.Width;
    rpt.PageHeight = paperSize.Height;
    DevExpress.XtraReports.UI.DetailBand band = new DevExpress.XtraReports.UI.DetailBand();
    rpt.Bands.Add(band);
    DevExpress.XtraReports.UI.PrintableComponentContainer pcc = new DevExpress.XtraReports.UI.PrintableComponentContainer();
    band.Controls.Add(pcc);
    rpt.Margins.Left = 0F;
    rpt.Margins.Right = 0F;
    rpt.Margins.Top = 0F;
    rpt.Margins.Bottom = 0F;
    rpt.Padding = 0;
    pcc.WidthF = rpt.PageWidth;
    pcc.HeightF = rpt.PageHeight;
    pcc.ClipContent = true;
    pcc.PrintableComponent = sheet;
    return rpt;
  }
  /// <summary>
  /// Builds a print document from the control, writes it to temp.rtf, loads that file into an
  /// off-screen rich edit control and copies all of its content to the clipboard. Any failure is
  /// ignored and the clipboard is not updated.
  /// </summary>
  public void CopyAll()
  {
    try
    {
      this.RenderControl.Refresh();
      PrintableComponentLink link = new PrintableComponentLink();
      link.PrintingSystem = new DevExpress.XtraPrinting.PrintingSystem();
      link.Component = this.RenderControl;
      link.CreateDocument();
      DevExpress.XtraPrinting.RtfExportOptions r = new RtfExportOptions();
      r.ExportMode = DevExpress.XtraPrinting.RtfExportMode.SingleFilePageByPage;
      string t = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "temp.rtf");
      link.ExportToRtf(t);
      DevExpress.XtraRichEdit.RichEditControl doc = new DevExpress.XtraRichEdit.RichEditControl();
      doc.CreateNewDocument(false);
      doc.LoadDocument(t);
      doc.SelectAll();
      doc.Copy();
    }
    catch
    {
      ; // do nothing here.
    }
  }
  /// <summary>
  /// Sums the widths of row-0 cells from the used range's left column through the last used column,
  /// in inches. It returns hundredths plus 5: columns B to D at 1.0, 0.75 and 1.25 inches give 305.
  /// </summary>
  private int UsedWidthPxl(int dpi, int pageIndex)
  {
    this.RenderControl.Unit = DevExpress.Office.DocumentUnit.Inch;
    int maxColumnId = this.RenderControl.ActiveWorksheet.Workbook.Worksheets[pageIndex].Columns.LastUsedIndex;
    int leftColumnId = this.RenderControl.ActiveWorksheet.Workbook.Worksheets[pageIndex].GetUsedRange().LeftColumnIndex;
    double retVal = 0;
    for (int i = leftColumnId; i <= maxColumnId; i++)
    {
      retVal += this.RenderControl.ActiveWorksheet.Workbook.Worksheets[pageIndex].Cells[0, i].ColumnWidth;
    }
    return ((int)(retVal * 100)) + 5;
  }
  /// <summary>
  /// Sums the widths of the columns to the left of the used range, giving the range's left offset
  /// in hundredths of an inch. If the used range starts at column C and A and B are 0.5 and 0.8
  /// inches wide, the result is 130.
  /// </summary>
  private int UsedLeftPxl(int dpi, int pageIndex)
  {
    this.RenderControl.Unit = DevExpress.Office.DocumentUnit.Inch;
    int maxColumnId = this.RenderControl.ActiveWorksheet.Workbook.Worksheets[pageIndex].Columns.LastUsedIndex;
    int leftColumnId = this.RenderControl.ActiveWorksheet.Workbook.Worksheets[pageIndex].GetUsedRange().LeftColumnIndex;
    double retVal = 0;
    for (int i = 0; i < leftColumnId; i++)
    {
      retVal += this.RenderControl.ActiveWorksheet.Workbook.Worksheets[pageIndex].Cells[0, i].ColumnWidth;
    }
    return (int)(retVal * 100);
  }

  /// <summary>
  /// Sums the height of the first cell in each row of the range, in inches. For rows of 0.2, 0 and
  /// 0.25 inches, the result is 0.45.
  /// </summary>
  private float UsedHeightIn(DevExpress.Spreadsheet.CellRange rngPA)
  {
    // Check to see if any rows in the range are hidden
    this.RenderControl.Unit = DevExpress.Office.DocumentUnit.Inch;
    for (int k = 0; k < rngPA.RowCount; k++)
    {
      // Rows with zero height keep their value; they add nothing to the heights summed below.
      if ((rngPA[k, 0].RowHeight == 0))
      {
        ; // do nothing here

      }
    }

    // Get height to the range
    float returnValue = 0;
    for (int i = 0; i < rngPA.RowCount; i++)
    {
      returnValue += (float)rngPA[i, 0].RowHeight;
    }
    return returnValue;
  }

  /// <summary>
  /// Uses the same row sum as UsedHeightIn, then multiplies it by 102. A 2.5 inch range gives 255.
  /// </summary>
  private float UsedHeightPxl(DevExpress.Spreadsheet.CellRange rngPA)
  {
    // Check to see if any rows in the range are hidden
    this.RenderControl.Unit = DevExpress.Office.DocumentUnit.Inch;
    for (int k = 0; k < rngPA.RowCount; k++)
    {
      if ((rngPA[k, 0].RowHeight == 0))
      {
        ; // do nothing here

      }
    }

    // Get pixel height to the range bottom  
    float returnValue = 0;
    for (int i = 0; i < rngPA.RowCount; i++)
    {
      returnValue += (float)rngPA[i, 0].RowHeight;
    }
    return returnValue * 102; // there are 102 pixels per inch
  }
  /// <summary>
  /// Sums the first-row column widths in inches. The returned width is the column-width sum alone;
  /// the per-character ratio accumulated in tmp is not added to it.
  /// </summary>
  private float UsedWidthIn(DevExpress.Spreadsheet.CellRange rngPA)
  {
    this.RenderControl.Unit = DevExpress.Office.DocumentUnit.Inch;
    double returnValue = 0;
    double tmp = 0;
    for (int i = 0; i < rngPA.ColumnCount; i++)
    {
      returnValue += rngPA[0, i].ColumnWidth;
      tmp += rngPA[0, i].ColumnWidth / rngPA[0, i].ColumnWidthInCharacters;
    }
    return (float)returnValue;
  }
  /// <summary>
  /// Adds the summed column widths to the summed width-per-character ratios, then multiplies by
  /// 100. Two columns of 1.0 inch at 10 characters each give (2.0 + 0.2) × 100 = 220.
  /// </summary>
  private float UsedWidthPxl(DevExpress.Spreadsheet.CellRange rngPA)
  {
    this.RenderControl.Unit = DevExpress.Office.DocumentUnit.Inch;
    double returnValue = 0;
    double tmp = 0;
    for (int i = 0; i < rngPA.ColumnCount; i++)
    {
      returnValue += rngPA[0, i].ColumnWidth;
      tmp += rngPA[0, i].ColumnWidth / rngPA[0, i].ColumnWidthInCharacters;
    }
    return (float)((returnValue + tmp) * 100);
  }
  /// <summary>
  /// maxRowId is one past the last used row index, and the summing loop runs through it
  /// inclusively. If the last used index is 9, rows 0 to 10 are summed, which is eleven rows. The
  /// result is in hundredths of an inch and is truncated by the cast.
  /// </summary>
  private int UsedHeightPxl(int dpi, int pageIndex)
  {
    this.RenderControl.Unit = DevExpress.Office.DocumentUnit.Inch;
    int maxRowId = this.RenderControl.ActiveWorksheet.Workbook.Worksheets[pageIndex].Rows.LastUsedIndex + 1;
    double retVal = 0;
    // Rows with zero height keep their value; they add nothing to the heights summed below.
    for (int i = 0; i < maxRowId; i++)
    {
      if ((this.RenderControl.ActiveWorksheet.Workbook.Worksheets[pageIndex].Cells[i, 0].RowHeight == 0) && (i < maxRowId))
      {
        ; // do nothing here
      }
    }
    for (int i = 0; i <= maxRowId; i++)
    {
      retVal += this.RenderControl.ActiveWorksheet.Workbook.Worksheets[pageIndex].Cells[i, 0].RowHeight;
    }
    return (int)(retVal * 100);
  }
  /// <summary>
  /// Sums the heights of the rows above the used range's top row and multiplies by dpi. This
  /// changes the workbook, because it empties column A of zero-height rows it passes. Rows of 0.2,
  /// 0 and 0.25 inches at dpi 150 give 67.5, which truncates to 67.
  /// </summary>
  private int UsedTopPxl(int dpi, int pageIndex)
  {
    this.RenderControl.Unit = DevExpress.Office.DocumentUnit.Inch;
    int topRow = this.RenderControl.ActiveWorksheet.Workbook.Worksheets[pageIndex].GetUsedRange().TopRowIndex;
    double retVal = 0;
    // Need to clear value in cell that have zero height due to autofit
    for (int i = 0; i < topRow; i++)
    {
      if ((this.RenderControl.ActiveWorksheet.Workbook.Worksheets[pageIndex].Cells[i, 0].RowHeight == 0) && (i <= topRow))
        this.RenderControl.ActiveWorksheet.Workbook.Worksheets[pageIndex].Cells[i, 0].Value = "";
      retVal += this.RenderControl.ActiveWorksheet.Workbook.Worksheets[pageIndex].Cells[i, 0].RowHeight;
    }
    return (int)(retVal * dpi);
  }
  /// <summary>
  /// Saves as OpenXml to a fixed temp.dat in the temp folder, then compresses the file's bytes and
  /// converts them to a string. It returns null on any failure. ReadDocFromString reverses these
  /// steps through the same path.
  /// </summary>
  private string WriteDocToString()
  {
    try
    {
      string t = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "temp.dat");
      this.RenderControl.SaveDocument(t, DevExpress.Spreadsheet.DocumentFormat.OpenXml);
      return RENREDOR.Classes.Objects.DataSources.Utility.StringHandling.GetString(
              RENREDOR.Classes.Static.FileHandlingFunctions.Compress(System.IO.File.ReadAllBytes(t)));
    }
    catch
    {
      return null!;
    }
  }
  /// <summary>
  /// Does the same as WriteDocToString but in memory, returning compressed OpenXml bytes, or null
  /// if saving or compressing throws.
  /// </summary>
  private byte[] WriteDocToBytes()
  {
    try
    {
      var ms = new MemoryStream();
      this.RenderControl.SaveDocument(ms, DevExpress.Spreadsheet.DocumentFormat.OpenXml);
      var data = ms.ToArray();
      return RENREDOR.Classes.Static.FileHandlingFunctions.Compress(data);
    }
    catch
    {
      return null!;
    }
  }
  /// <summary>
  /// Hands the workbook and this object to an external property action. If that delegate is null or
  /// throws, the exception is swallowed.
  /// </summary>
  private void LoadActions()
  {
    try
    {
      SpreadsheetControl_API.CustomFunctionActions.PropertyAction.Invoke(this.RenderControl.ActiveWorksheet.Workbook, this);
    }
    catch
    {
      ; // do nothing here
    }
  }
  /// <summary>
  /// Decompresses the string's bytes into temp.dat and loads that file as OpenXml. On failure, the
  /// control keeps the document it already had.
  /// </summary>
  private void ReadDocFromString(string docString)
  {
    try
    {
      string t = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "temp.dat");
      using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(System.IO.File.Open(t, System.IO.FileMode.Create)))
      {
        bw.Write(RENREDOR.Classes.Static.FileHandlingFunctions.Decompress(RENREDOR.Classes.Objects.DataSources.Utility.StringHandling.GetBytes(docString)));
      }
      this.RenderControl.LoadDocument(t, DevExpress.Spreadsheet.DocumentFormat.OpenXml);
    }
    catch
    {
      ; // do nothing here
    }
  }
  /// <summary>
  /// The decompressed bytes are written into a memory stream and rewound to position 0 before
  /// loading. The loader reads from the stream's current position, so this step is needed. Errors
  /// leave the current document in place.
  /// </summary>
  private void ReadDocFromBytes(byte[] compressedData)
  {
    try
    {
      byte[] dataFuncs = RENREDOR.Classes.Static.FileHandlingFunctions.Decompress(compressedData);
      MemoryStream ms = new MemoryStream();
      ms.Write(dataFuncs, 0, dataFuncs.Length);
      ms.Position = 0;
      this.RenderControl.LoadDocument(ms, DevExpress.Spreadsheet.DocumentFormat.OpenXml);
    }
    catch
    {
      ; // do nothing here
    }
  }
  /// <summary>
  /// Writes this to file.
  /// </summary>
  /// <param name="file">The file.</param>
  public override void WriteToFile(BinaryWriter file)
  {
    // The write order is properties, base members, a 4-byte length, then the compressed document.
    // ReadFromFile must read back in exactly this order.
    this.BaseProperties.WriteToFile(file, false, false);
    this.WriteBaseMembers(file);
    byte[] byteArray = this.WriteDocToBytes();
    file.Write(byteArray.Length);
    file.Write(byteArray, 0, byteArray.Length);
  }
  /// <summary>
  /// Reads the sections in the same order as WriteToFile. If the stream ends early, ReadBytes
  /// returns fewer bytes, decompression fails, and that failure is swallowed inside
  /// ReadDocFromBytes.
  /// </summary>
  public override void ReadFromFile(BinaryReader file)
  {
    this.BaseProperties.ReadFromFile(file);
    this.ReadBaseMembers(file);
    Int32 cnt = file.ReadInt32();
    byte[] byteBuffer = file.ReadBytes(cnt);
    this.ReadDocFromBytes(byteBuffer);
  }
  /// <summary>
  /// Lists the names in Document.DefinedNames in collection order. It returns null if enumeration
  /// throws.
  /// </summary>
  public List<string> GetDefinedNameList()
  {
    try
    {
      List<string> list = new List<string>();
      foreach (DevExpress.Spreadsheet.DefinedName item in this.RenderControl.Document.DefinedNames)
      {
        list.Add(item.Name);
      }
      return list;
    }
    catch
    {
      return null!;
    }
  }
  /// <summary>
  /// Wraps each defined name with this object as its owner. GeneratePageImagesDefinedNames iterates
  /// this list.
  /// </summary>
  public List<DefinedNameItem> DefinedNames()
  {
    try
    {
      List<DefinedNameItem> list = new List<DefinedNameItem>();
      foreach (DevExpress.Spreadsheet.DefinedName item in this.RenderControl.Document.DefinedNames)
      {
        DefinedNameItem di = new DefinedNameItem();
        di.Owner = this;
        di.DefinedName = item;
        list.Add(di);
      }
      return list;
    }
    catch
    {
      return null!;
    }
  }
  /// <summary>
  /// Keeps only the names whose comment is exactly PAGE_AREA, compared case-sensitively. This is
  /// the same marker GeneratePageImagesDefinedNames exports.
  /// </summary>
  public List<DefinedNameItem> DefinedPrintAreas()
  {
    try
    {
      List<DefinedNameItem> list = new List<DefinedNameItem>();
      foreach (DevExpress.Spreadsheet.DefinedName item in this.RenderControl.Document.DefinedNames)
      {
        if (item.Comment == "PAGE_AREA")
        {
          DefinedNameItem di = new DefinedNameItem();
          di.Owner = this;
          di.DefinedName = item;
          list.Add(di);
        }
      }
      return list;
    }
    catch
    {
      return null!;
    }
  }
  /// <summary>
  /// Matches names case-insensitively by upper-casing both sides and returns the first match. It
  /// returns null when nothing matches or when the lookup throws, for example on a null name.
  /// </summary>
  public DevExpress.Spreadsheet.DefinedName DefinedName(string name)
  {
    try
    {
      foreach (DevExpress.Spreadsheet.DefinedName item in this.RenderControl.Document.DefinedNames)
      {
        if (item.Name.ToUpper() == name.ToUpper())
        {
          return item;
        }
      }
      return null!;
    }
    catch
    {
      return null!;
    }
  }
  /// <summary>
  /// Booleans become "Yes" or "No", and numbers and dates use their default ToString, so TRUE gives
  /// "Yes" and 2.5 gives "2.5". An unknown name throws on dn.Range and returns "", while a known
  /// name holding an empty or error value returns null.
  /// </summary>
  public string GetDefinedNameValue(string name)
  {
    try
    {
      DevExpress.Spreadsheet.DefinedName dn = DefinedName(name);
      if (dn.Range.Value.IsBoolean)
      {
        if (dn.Range.Value.BooleanValue)
          return "Yes";
        else
          return "No";
      }
      if (dn.Range.Value.IsNumeric)
        return dn.Range.Value.NumericValue.ToString();
      if (dn.Range.Value.IsText)
        return dn.Range.Value.TextValue.ToString();
      if (dn.Range.Value.IsDateTime)
        return dn.Range.Value.DateTimeValue.ToString();
      return null!;

    }
    catch
    {
      return "";
    }
  }
  /// <summary>
  /// Always writes the legacy Xls format, whatever extension fname has. It returns fname on success
  /// and null on failure.
  /// </summary>
  public string SaveXLSFile(string fname)
  {
    try
    {
      this.RenderControl.SaveDocument(fname, DevExpress.Spreadsheet.DocumentFormat.Xls);
      return fname;

    }
    catch
    {
      return null!;
    }
  }
  /// <summary>
  /// Unlike the other loaders, this one does not catch exceptions, so load errors reach the caller.
  /// </summary>
  public void LoadXlsxFile(string fileName)
  {
    this.RenderControl.LoadDocument(fileName);
  }
  /// <summary>
  /// Saves the workbook to a temp Xls file, opens it in SpreadsheetGear and deletes the file. It
  /// then writes the producer text, an output path and a BypassSaveAs flag under the driver's
  /// registry key. Each sheet is printed to that driver, and the resulting PDF is loaded into a
  /// viewer and exported through an 8 by 10 inch report as one image per sheet.
  /// </summary>
  public void GeneratePageImagesPdfDriver(bool skipGraphics = false)
  {
    System.Drawing.Imaging.Metafile? m = null;
    DisposePageImages();
    try
    {
      string fn = System.IO.Path.GetTempFileName();
      this.RenderControl.SaveDocument(fn, DevExpress.Spreadsheet.DocumentFormat.Xls);

      SpreadsheetGear.IWorkbookSet xlWB = SpreadsheetGear.Factory.GetWorkbookSet();
      xlWB.Workbooks.Add();
      SpreadsheetGear.IWorkbook wb = xlWB.Workbooks.Open(fn);
      System.IO.File.Delete(fn);

      RENREDOR.Classes.Objects.Static.RegistryFunctions.SetValue("HKEY_CURRENT_USER\\Software\\MELREMEX PDF Printer Driver", "Producer", TubeProUI.Program.VersionTitle != null ? TubeProUI.Program.VersionTitle : "");
      // The output path is a fresh temp file name with ".PDF" appended. Every sheet prints to this
      // same path, and it is reloaded after each print.
      fn = System.IO.Path.GetTempFileName() + ".PDF";
      RENREDOR.Classes.Objects.Static.RegistryFunctions.SetValue("HKEY_CURRENT_USER\\Software\\MELREMEX PDF Printer Driver", "OutputFile", fn);
      RENREDOR.Classes.Objects.Static.RegistryFunctions.SetValue("HKEY_CURRENT_USER\\Software\\MELREMEX PDF Printer Driver", "BypassSaveAs", "-1");
      DevExpress.XtraPdfViewer.PdfViewer pdf = new DevExpress.XtraPdfViewer.PdfViewer();
      pdf.CreateControl();
      DevExpress.XtraPrinting.ImageExportOptions imageOpts = new ImageExportOptions();
      imageOpts.PageBorderWidth = 0;
      imageOpts.Format = System.Drawing.Imaging.ImageFormat.Wmf;
      imageOpts.PageRange = "1-1000";
      string t = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "temp.emf");
      int i = 0;
      foreach (SpreadsheetGear.ISheet ws in wb.Sheets)
      {
        System.Drawing.Printing.PrintDocument doc = new SpreadsheetGear.Drawing.Printing.WorkbookPrintDocument(ws, SpreadsheetGear.Printing.PrintWhat.Sheet);
        doc.PrinterSettings.PrinterName = "MELREMEX PDF Printer Driver";
        doc.Print();
        pdf.LoadDocument(fn);
        // The PDF view is laid out on a fixed 8 by 10 inch page before the measured-string
        // scale factor is applied.
        DevExpress.XtraReports.UI.XtraReport rpt = CreateReport(pdf, 8, 10);
        rpt.ExportToImage(t, imageOpts);
        m = new System.Drawing.Imaging.Metafile(t);
        PageImage pi = new PageImage(i + 1, this);
        pi.Image = (System.Drawing.Imaging.Metafile)m.Clone();
        this.PageImages.Add(pi);
        m.Dispose();
        System.IO.File.Delete(t);
        i++;
      }
    }
    catch
    {
      ; // do nothing here
    }
    finally
    {
      if (m != null)
        m.Dispose();
    }
  }
  /// <summary>
  /// Converts pictures on every worksheet inside a BeginUpdate and EndUpdate pair, then refreshes
  /// the control.
  /// </summary>
  public void ConvertAllImagesTo24Bit()
  {
    try
    {
      this.RenderControl.BeginUpdate();
      foreach (var ws in this.RenderControl.ActiveWorksheet.Workbook.Worksheets)
      {
        ConvertImagesInSheetTo24Bit(ws);
      }
      this.RenderControl.EndUpdate();
      this.RenderControl.Refresh();
    }
    catch
    {
      // do nothing here.
    }
  }

  /// <summary>
  /// Only Bmp and Jpeg pictures are examined. An exception, for example from a native image that is
  /// not a Bitmap, stops the loop for the rest of this sheet. It is swallowed, and EndUpdate is
  /// then not reached.
  /// </summary>
  public void ConvertImagesInSheetTo24Bit(DevExpress.Spreadsheet.Worksheet ws)
  {
    try
    {
      ws.Workbook.BeginUpdate();
      ws.Workbook.Unit = DevExpress.Office.DocumentUnit.Document;
      var numPictures = ws.Pictures.Count;
      for (int i = 0; i < numPictures; i++)
      {
        var picture = ws.Pictures[i];
        if ((picture.ImageFormat == DevExpress.Office.Utils.OfficeImageFormat.Bmp) ||
          (picture.ImageFormat == DevExpress.Office.Utils.OfficeImageFormat.Jpeg))
        {
          System.Drawing.Image im = (System.Drawing.Bitmap)(object)picture.Image.NativeImage;
          // Only pictures not already in 24 bpp RGB are converted and replaced, so pictures that
          // already match stay untouched.
          if (picture.Image.PixelFormat != System.Drawing.Imaging.PixelFormat.Format24bppRgb)
          {
            im = SectionUtilities.ConvertBitmapFormat((System.Drawing.Bitmap)(object)picture.Image.NativeImage, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            // Passing default(ImageReplacementMode) uses the enum's zero value as the replacement
            // mode.
            picture.ChangeImage(im, default(DevExpress.Spreadsheet.ImageReplacementMode));
          }
        }
      }
      ws.Workbook.EndUpdate();
    }
    catch { }
  }

}
