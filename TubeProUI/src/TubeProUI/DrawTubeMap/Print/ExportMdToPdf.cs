/*
 * Prints a drawing's render control to a PDF file through the "Microsoft Print to PDF" printer.
 * ExportToPdf raises a global exporting flag, switches the system default printer, calls printMd,
 * then restores the previous default and clears the flag. printMd stores the render control in md,
 * sizes the page to the drawing and starts printing. Doc_PrintPage then reads md to draw the whole
 * drawing onto one page. Both methods swallow every exception, so the caller gets no failure
 * signal.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using WELRONEX.MetaDraw;

using System.Windows.Forms;
using GUI;

namespace TubeProUI.DrawTubeMap.Print
{
    public class ExportMdToPdf
    {
        /// <summary>
        /// Set by printMd before Print is called, so that Doc_PrintPage can draw from it.
        /// </summary>
        private MetaDraw md;

        public void ExportToPdf(String filename, DWG dwg)
        {
            try
            {
                Globals.EXPORTING_TO_PDF = true;

                // Captured before the switch so the user's default printer can be restored
                // afterwards.
                var defPrinter = new PrinterSettings().PrinterName;
                PrinterClass.SetDefaultPrinter("Microsoft Print to PDF");

                printMd(dwg, filename);

                PrinterClass.SetDefaultPrinter(defPrinter);

                Globals.EXPORTING_TO_PDF = false;
            }
            catch { }
        }

        private void printMd(DWG _DWG, String filename)
        {
            try
            {

                md = _DWG.RenderControl;

                PrintDocument Doc = new PrintDocument();
                PrinterSettings ps = new PrinterSettings();
                ps.PrinterName = "Microsoft Print to PDF";
                ps.PrintToFile = true;
                ps.PrintFileName = filename;
                ps.DefaultPageSettings.PrinterResolution.Kind = System.Drawing.Printing.PrinterResolutionKind.High;

                Doc.PrinterSettings = ps;

                //Determine the paper size.
                if (md.OrigWidth > md.OrigHeight)
                {
                    Doc.DefaultPageSettings.Landscape = true;
                    // PaperSize takes hundredths of an inch, so an OrigHeight of 15840 becomes
                    // 1100. The shorter side is passed first, and Landscape turns the page for
                    // wide drawings.
                    Doc.DefaultPageSettings.PaperSize = new PaperSize("md", Convert.ToInt32((md.OrigHeight / 1440.0f) * 100.0f), Convert.ToInt32((md.OrigWidth / 1440.0f) * 100.0f));
                }
                else
                {
                    Doc.DefaultPageSettings.PaperSize = new PaperSize("md", Convert.ToInt32((md.OrigWidth / 1440.0f) * 100.0f), Convert.ToInt32((md.OrigHeight / 1440.0f) * 100.0f));
                }

                Doc.DocumentName = "Drawing: " + _DWG.Name;

                Doc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(Doc_PrintPage);

                Doc.Print();
            }
            catch { }
        }

        private void Doc_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            md.ExportOptions = WELRONEX.MetaDraw.ExportFlags.Wmf_HighResolution;
            md.ClipWidth = md.OrigWidth;
            md.ClipHeight = md.OrigHeight;
            md.ClipTop = 0;
            md.ClipLeft = 0;
            md.ExportLeft = 0;
            md.ExportTop = 0;
            md.ExportWidth = (int)md.OrigWidth;
            md.ExportHeight = 0;
            md.Current = ObjHandle.First;

            md.ExportDC(e.Graphics);

            // Only one page is printed, with the whole drawing on it.
            e.HasMorePages = false;
        }
    }
}
