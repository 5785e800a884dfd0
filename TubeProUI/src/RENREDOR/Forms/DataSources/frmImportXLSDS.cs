/*
 * Asks where the data lies in a spreadsheet and builds the import structure from it. The user
 * enters the sheet, rows and columns counted from 1. On OK, range turns them into 0-based page,
 * row and column indexes, while its Columns list keeps the 1-based column numbers. After the
 * checks pass, HeadingRange and DataRange are built, XLSImportHandling creates istruc from the
 * file, and the result is set to OK.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using RENREDOR.Classes.Objects;
using RENREDOR.Classes.Objects.StructureHandling;
using ColumnRange = RENREDOR.Classes.Objects.StructureHandling.ImportStructureHandling.ColumnRange;

namespace RENREDOR.Forms.DataSources
{
    /// <summary>
    /// Asks where the data stands in a spreadsheet file: the sheet, the heading row, the first
    /// data row and the first and last column (all counted from 1), and the data source name. On
    /// OK, HeadingRange and DataRange hold the ranges (rows and sheet counted from 0) and istruc
    /// the import structure made from the file's headings.
    /// </summary>
    public class frmImportXLSDS : Form
    {
        private TextBox txtName = new TextBox();
        private NumericUpDown numSheet = new NumericUpDown { Minimum = 1, Maximum = 255, Value = 1 };
        private NumericUpDown numHeadingRow = new NumericUpDown { Minimum = 1, Maximum = 1048576, Value = 1 };
        private NumericUpDown numDataRow = new NumericUpDown { Minimum = 1, Maximum = 1048576, Value = 2 };
        private NumericUpDown numFirstCol = new NumericUpDown { Minimum = 1, Maximum = 16384, Value = 1 };
        private NumericUpDown numLastCol = new NumericUpDown { Minimum = 1, Maximum = 16384, Value = 10 };

        public string FileName;
        public string DSName = "";
        public ColumnRange HeadingRange;
        public ColumnRange DataRange;
        public ImportStructure istruc;

        public frmImportXLSDS(string fileName)
        {
            FileName = fileName;
            Text = "Import " + Path.GetFileName(fileName);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new System.Drawing.Size(360, 250);
            // The default name is the file name without its folder or extension.
            txtName.Text = Path.GetFileNameWithoutExtension(fileName);
            Control[] fields = { txtName, numSheet, numHeadingRow, numDataRow, numFirstCol, numLastCol };
            string[] captions = { "Data source name", "Sheet", "Heading row", "First data row", "First column", "Last column" };
            TableLayoutPanel tbl = DialogLayout.FieldTable(130, fields, captions);
            Controls.Add(tbl);
            DialogLayout.AddOkCancel(this, btnOK_Click);
        }

        /// <summary>
        /// The sheet and columns are shared by the heading range and the data range; only the row
        /// differs. Sheet 1, row 2 and columns 1 to 3 give Page 0, TopRowIndex 1, LeftColIndex 0,
        /// RightColIndex 2 and Columns [1, 2, 3].
        /// </summary>
        private ColumnRange range(NumericUpDown row)
        {
            ColumnRange r = new ColumnRange();
            r.Page = (int)numSheet.Value - 1;
            r.TopRowIndex = (int)row.Value - 1;
            r.LeftColIndex = (int)numFirstCol.Value - 1;
            r.RightColIndex = (int)numLastCol.Value - 1;
            r.Columns = new List<int>();
            for (int c = (int)numFirstCol.Value; c <= (int)numLastCol.Value; c++)
            {
                r.Columns.Add(c);
            }
            return r;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Data must start strictly below the heading row, so equal rows are refused. A single
            // column, where first equals last, is allowed.
            if (numLastCol.Value < numFirstCol.Value || numDataRow.Value <= numHeadingRow.Value)
            {
                MessageBox.Show("The data must start below the heading row, and the last column must not come before the first.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            DSName = txtName.Text.Trim();
            HeadingRange = range(numHeadingRow);
            DataRange = range(numDataRow);
            // A blank name falls back to FileName, the full path as given. The path is also passed
            // as the last argument.
            istruc = new XLSImportHandling().CreateImportStructure(FileName, HeadingRange, DataRange, DSName == "" ? FileName : DSName, FileName);
            DialogResult = DialogResult.OK;
        }
    }
}
