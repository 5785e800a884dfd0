// Stand-in for DevExpress DevExpress.XtraSpreadsheet (the spreadsheet control: a grid showing its workbook's active sheet).
using System;
using System.IO;
using System.Windows.Forms;
using DevExpress.Spreadsheet;

namespace DevExpress.XtraSpreadsheet
{
    public class SpreadsheetControl : DataGridView, DevExpress.XtraPrinting.IPrintable
    {
        private Workbook m_Document = new Workbook();

        public SpreadsheetControl()
        {
            AllowUserToAddRows = false;
            // The grid is read-only here, unlike DevExpress, where cells can be edited in place.
            ReadOnly = true;
        }

        public IWorkbook Document => m_Document;
        public Worksheet ActiveWorksheet
        {
            get { return m_Document.Worksheets.ActiveWorksheet; }
            set { m_Document.Worksheets.ActiveWorksheet = value; ShowSheet(); }
        }

        public bool Modified { get { return m_Document.Modified; } set { m_Document.Modified = value; } }
        public DevExpress.Office.DocumentUnit Unit { get { return m_Document.Unit; } set { m_Document.Unit = value; } }
        public Cell SelectedCell => CurrentCell != null && ActiveWorksheet != null ? ActiveWorksheet.Cells[CurrentCell.RowIndex, CurrentCell.ColumnIndex] : ActiveWorksheet?.Cells[0, 0];

        public float DpiX
        {
            get { using (var graphics = CreateGraphics()) return graphics.DpiX; }
        }

        public float DpiY
        {
            get { using (var graphics = CreateGraphics()) return graphics.DpiY; }
        }
        public XtraEditors.LookAndFeelSettings LookAndFeel { get; } = new XtraEditors.LookAndFeelSettings();
        public object MenuManager { get; set; }

        public void CreateNewDocument()
        {
            m_Document.CreateNewDocument();
            ShowSheet();
        }

        public bool LoadDocument(string _path)
        {
            m_Document.LoadDocument(_path);
            ShowSheet();
            return true;
        }

        public bool LoadDocument(string _path, DevExpress.Spreadsheet.DocumentFormat _format)
        {
            m_Document.LoadDocument(_path, _format);
            ShowSheet();
            return true;
        }

        public bool LoadDocument(Stream _stream, DevExpress.Spreadsheet.DocumentFormat _format)
        {
            m_Document.LoadDocument(_stream, _format);
            ShowSheet();
            return true;
        }

        public void SaveDocument(string _path, DevExpress.Spreadsheet.DocumentFormat _format)
        {
            m_Document.SaveDocument(_path, _format);
        }

        public void SaveDocument(Stream _stream, DevExpress.Spreadsheet.DocumentFormat _format)
        {
            m_Document.SaveDocument(_stream, _format);
        }

        /// <summary>
        /// Does nothing in this stub, unlike DevExpress, where it suspends redrawing until
        /// EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
            // Here EndUpdate only rebuilds the grid from the active sheet.
            ShowSheet();
        }

        public void ExportToPdf(string _path)
        {
            using (var stream = File.Create(_path))
                ExportToPdf(stream);
        }

        /// <summary>Writes the active sheet's used cells as a PDF.</summary>
        public void ExportToPdf(Stream _stream)
        {
            // Writes only the cells' display text as plain lines, unlike DevExpress, whose PDF
            // export keeps the sheet's formatting and layout.
            DevExpress.XtraPrinting.PrintText.WritePdf(_stream, new System.Collections.Generic.List<string>(DevExpress.XtraPrinting.PrintText.LinesOf(ActiveWorksheet)), false);
        }

        /// <summary>Shows the active sheet's used cells as text.</summary>
        private void ShowSheet()
        {
            Columns.Clear();
            var sheet = ActiveWorksheet;
            if (sheet == null)
                return;
            var used = sheet.GetUsedRange();
            for (int c = 0; c <= used.RightColumnIndex; c++)
                Columns.Add("C" + c, Cell.ReferenceOf(0, c).TrimEnd('1'));
            for (int r = 0; r <= used.BottomRowIndex && Columns.Count > 0; r++)
            {
                var values = new object[Columns.Count];
                for (int c = 0; c < values.Length; c++)
                    values[c] = sheet.Cells[r, c].DisplayText;
                Rows.Add(values);
            }
        }
    }
}
