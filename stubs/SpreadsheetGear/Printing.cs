// Stand-in for SpreadsheetGear's printing and view (SpreadsheetGear.Printing, SpreadsheetGear.Drawing.Printing, SpreadsheetGear.Windows.Forms): prints a sheet's cell texts as a plain grid.
using System.Drawing;
using System.Drawing.Printing;
using System.Threading;
using System.Windows.Forms;
using NPOI.SS.UserModel;

namespace SpreadsheetGear.Printing
{
    public enum PrintWhat
    {
        Sheet
    }
}

namespace SpreadsheetGear.Drawing.Printing
{
    /// <summary>
    /// Prints the used rows of one sheet, each cell's formatted text in a column of fixed width,
    /// as many rows a page as fit.
    /// </summary>
    public class WorkbookPrintDocument : PrintDocument
    {
        private readonly NPOI.SS.UserModel.ISheet sheet;
        private readonly DataFormatter formatter = new DataFormatter();
        private int nextRow;

        public WorkbookPrintDocument(SpreadsheetGear.ISheet sheet, SpreadsheetGear.Printing.PrintWhat printWhat)
        {
            this.sheet = ((Worksheet)sheet).Sheet;
            DocumentName = sheet.Name;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            nextRow = sheet.FirstRowNum;
            base.OnBeginPrint(e);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            using (System.Drawing.Font font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9))
            {
                float lineHeight = font.GetHeight(e.Graphics);
                const float columnWidth = 90;
                float y = e.MarginBounds.Top;
                for (; nextRow <= sheet.LastRowNum && y + lineHeight <= e.MarginBounds.Bottom; nextRow++, y += lineHeight)
                {
                    IRow row = sheet.GetRow(nextRow);
                    if (row == null)
                    {
                        continue;
                    }
                    foreach (ICell cell in row)
                    {
                        RectangleF box = new RectangleF(e.MarginBounds.Left + cell.ColumnIndex * columnWidth, y, columnWidth, lineHeight);
                        e.Graphics.DrawString(formatter.FormatCellValue(cell), font, Brushes.Black, box);
                    }
                }
            }
            e.HasMorePages = nextRow <= sheet.LastRowNum;
        }
    }
}

namespace SpreadsheetGear.Windows.Forms
{
    /// <summary>
    /// Shows a workbook; GetLock and ReleaseLock guard changes to it.
    /// </summary>
    public class WorkbookView : UserControl
    {
        private readonly object workbookLock = new object();

        public IWorkbook ActiveWorkbook { get; set; }

        public void GetLock()
        {
            Monitor.Enter(workbookLock);
        }

        public void ReleaseLock()
        {
            Monitor.Exit(workbookLock);
        }
    }
}
