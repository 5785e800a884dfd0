/*
 * Lets the user change how many tubes each row of a shape section holds, then rewrites the
 * section's layout to match. Setting Section fills a two-column table, one line per section row
 * with its tube count, and binds it to the grid. The Apply button lengthens or shortens that table
 * to the number in tRows. On OK, applyChanges walks the table against the section rows and, by the
 * alignment index, clones shapes onto the row ends or removes them from Layout.Shapes; only a pass
 * without exceptions closes the dialog with OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RENREDOR.Classes.Objects.Static;
using System.Data;

namespace TubeProUI.Forms
{
    public partial class frmTubesPerRow : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Backs the grid: column "row" holds a 1-based number and "count" a tube count, both as
        /// strings; table row i stands for section row i, and rows past the section's last row
        /// stand for new rows.
        /// </summary>
        private DataTable _dataTable = new DataTable();
        private ShapeLayout.ShapeSection _section;

        /// <summary>
        /// Assigning rebuilds the grid, so it has to be set before the dialog is used; applyChanges
        /// reads _section without a null check.
        /// </summary>
        public ShapeLayout.ShapeSection Section
        {
            get { return _section; }
            set
            {
                _section = value;
                loadRows();
            }
        }

        /// <summary>
        /// Any exception is swallowed; a null section throws at the row count, after the alignment
        /// is reset, and the grid keeps whatever it was bound to before.
        /// </summary>
        private void loadRows()
        {
            try
            {
                // Alignment goes back to index 0 each time a section is assigned.
                this.cmbAlign.SelectedIndex = 0;
                // Starts at the current row count, so pressing Apply without editing it leaves the
                // table as it is.
                this.tRows.Text = _section.Rows.Count.ToString();
                _dataTable = new DataTable();
                _dataTable.TableName = "main";
                _dataTable.Columns.Add("row").Caption = "Row";
                _dataTable.Columns.Add("count").Caption = "Number of Tubes";
                loadSectionRows();
                // Bound only after the rows are filled.
                this.gvRows.DataSource = _dataTable;
            }
            catch { }
        }

        /// <summary>
        /// Rows are numbered from 1 in section order; rows with 5, 4 and 5 shapes give the lines
        /// (1,5), (2,4), (3,5).
        /// </summary>
        private void loadSectionRows()
        {
            int i = 1;

            foreach (ShapeLayout.ShapeRow row in _section.Rows)
            {
                DataRow r = _dataTable.NewRow();
                r["row"] = i;
                r["count"] = row.Shapes.Count;
                _dataTable.Rows.Add(r);
                i++;
            }
        }

        /// <summary>
        /// Turns the grid counts into added or removed shapes in the section layout. The section's
        /// rows are read before any change, so each grid row is compared with the row count it had
        /// on entry. Any exception stops the work partway; the shapes are then put back as they were
        /// on entry, the user is told, and false is returned.
        /// </summary>
        private bool applyChanges()
        {
            List<ShapeLayout.Shape> kept = new List<ShapeLayout.Shape>(_section.Layout.Shapes);
            try
            {
                // Fallbacks from the first shape's radius: with radius 10, tubes sit 30 apart and
                // rows 20 apart. A section with no shapes or rows throws here, which the catch
                // turns into a restore and a message.
                double MMPerRow = this._section.Shapes[0].Radius * 3;
                double rowDifMM = this._section.Shapes[0].Radius * 2;
                // Y of the last row's first shape; each new row is placed one row step past it.
                double rowY = this._section.Rows[this._section.Rows.Count - 1].Shapes[0].Y;
                
                // get first shape and determine the width for a row
                foreach (ShapeLayout.ShapeRow row in _section.Rows)
                {
                    // The loop runs at most once, so this always takes the gap between the
                    // section's first two shapes. With fewer than two shapes the radius fallback
                    // stays.
                    if (_section.Shapes.Count > 1)
                    {
                        MMPerRow = Math.Abs(_section.Shapes[0].X - _section.Shapes[1].X);
                    }
                    break;
                }

                if (this._section.Rows.Count > 1)
                {
                    // The row step is the Y distance between the first shapes of rows 0 and 1; Y
                    // values 0 and 17.3 give 17.3.
                    rowDifMM = Math.Abs(this._section.Rows[1].Shapes[0].Y - this._section.Rows[0].Shapes[0].Y);
                }

                // Never reset: once a table row has no section row, every later one has none
                // either, since i only grows.
                bool isNewRow = false;

                for (int i = 0; i < this._dataTable.Rows.Count; i++)
                {
                    // The column holds strings; empty or non-numeric text throws, and the whole
                    // layout is restored.
                    int intRowCount = Convert.ToInt32(this._dataTable.Rows[i]["count"]);
                    double dblShapeSeparation = MMPerRow;
                    ShapeLayout.ShapeRow sectionRow = null;
                    int sectionRowCount = 0;

                    // An existing row uses its own first-to-second spacing; a new row keeps
                    // sectionRowCount at 0, so its full count is added.
                    if (i < _section.Rows.Count)
                    {
                        sectionRowCount = _section.Rows[i].Shapes.Count;
                        sectionRow = _section.Rows[i];

                        if (sectionRow.Shapes.Count > 1)
                        {
                            dblShapeSeparation = Math.Abs(sectionRow.Shapes[0].X - sectionRow.Shapes[1].X);
                        }
                    }
                    else
                    {
                        isNewRow = true;
                        // Each new row moves one row step further: last row at Y 40 with step 20
                        // puts new rows at 60, then 80.
                        rowY += rowDifMM;
                    }

                    // New shapes are gathered here and added to the layout only after the switch;
                    // shapes at lower X are inserted at the front of leftShapes, so both holders
                    // stay in ascending X.
                    ShapeLayout.ShapeRow leftShapes = new ShapeLayout.ShapeRow();
                    ShapeLayout.ShapeRow rightShapes = new ShapeLayout.ShapeRow();

                    // An index outside 0 to 2, such as -1 when nothing is selected, matches no
                    // case and leaves the row unchanged.
                    switch (this.cmbAlign.SelectedIndex)
                    {
                        // Additions alternate sides, starting at the high-X end: a row at X 0 to
                        // 40 with spacing 10 that gains 3 tubes gets 50, then -10, then 60.
                        case 0:
                            if (intRowCount > sectionRowCount)
                            {
                                int addCount = intRowCount - sectionRowCount;
                                bool toggle = false;

                                for (int j = 0; j < addCount; j++)
                                {
                                    ShapeLayout.Shape shape = new ShapeLayout.Shape();

                                    if (!isNewRow)
                                    {
                                        // The clone carries the template shape's Y and other
                                        // properties; only X, and Y for a new row, is set
                                        // afterwards.
                                        shape = sectionRow.Shapes[0].Clone;
                                    }
                                    else
                                    {
                                        shape = this._section.Shapes[0].Clone;
                                        shape.Y = rowY;
                                    }

                                    if (!toggle)
                                    {
                                        if (rightShapes.Shapes.Count == 0)
                                        {
                                            // For a grid row with no section row, the tubes are
                                            // centred under the section's last row.
                                            if (!isNewRow)
                                            {
                                                shape.X = sectionRow.Shapes[sectionRow.Shapes.Count - 1].X + dblShapeSeparation;
                                            }
                                            else
                                            {
                                                ShapeLayout.ShapeRow lastRow = this._section.Rows[this._section.Rows.Count - 1];
                                                // A new row is centred on the midpoint of the last
                                                // row's ends, shifted half a spacing when the count
                                                // is even. Midpoint 20, spacing 10, 4 tubes: 25, 15,
                                                // 35, 5. With 3 tubes: 20, 10, 30.
                                                shape.X = (lastRow.Shapes[0].X + lastRow.Shapes[lastRow.Shapes.Count - 1].X) / 2 + (addCount % 2 == 0 ? dblShapeSeparation / 2 : 0);
                                            }
                                        }
                                        else
                                        {
                                            shape.X = rightShapes.Shapes[rightShapes.Shapes.Count - 1].X + dblShapeSeparation;
                                        }
                                        rightShapes.Shapes.Add(shape);
                                    }
                                    else
                                    {
                                        if (leftShapes.Shapes.Count == 0)
                                        {
                                            if (!isNewRow)
                                            {
                                                shape.X = sectionRow.Shapes[0].X - dblShapeSeparation;
                                            }
                                            else
                                            {
                                                // On a new row, the first left tube goes one spacing
                                                // left of the first right tube.
                                                shape.X = rightShapes.Shapes[0].X - dblShapeSeparation;
                                            }
                                        }
                                        else
                                        {
                                            shape.X = leftShapes.Shapes[0].X - dblShapeSeparation;
                                        }
                                        leftShapes.Shapes.Insert(0, shape);
                                    }
                                    toggle = !toggle;
                                }
                            }
                            else if (intRowCount < sectionRowCount)
                            {
                                // Removal also alternates, first from the end of the row's shape
                                // list and then from its start, moving inward: 6 shapes losing 3
                                // lose indexes 5, 0 and 4.
                                int removeCount = sectionRowCount - intRowCount;
                                bool toggle = false;
                                int start = 0;
                                int end = 0;

                                for (int j = 0; j < removeCount; j++)
                                {
                                    if (!toggle)
                                    {
                                        this._section.Layout.Shapes.Remove(sectionRow.Shapes[(sectionRow.Shapes.Count - 1) - start]);
                                        ++start;
                                    }
                                    else
                                    {
                                        this._section.Layout.Shapes.Remove(sectionRow.Shapes[end]);
                                        ++end;
                                    }
                                    toggle = !toggle;
                                }
                            }
                            break;
                        // Additions go before the row's first shape at decreasing X. A new row
                        // clones the last row's last shape, and the first clone keeps its X: last
                        // X 40, spacing 10, 3 tubes gives 40, 30, 20.
                        case 2:
                            if (intRowCount > sectionRowCount)
                            {
                                int addCount = intRowCount - sectionRowCount;

                                for (int j = 0; j < addCount; j++)
                                {
                                    ShapeLayout.Shape shape;

                                    if (!isNewRow)
                                    {
                                        shape = sectionRow.Shapes[0].Clone;
                                    }
                                    else
                                    {
                                        ShapeLayout.ShapeRow lastRow = this._section.Rows[this._section.Rows.Count - 1];
                                        shape = lastRow.Shapes[lastRow.Shapes.Count - 1].Clone;
                                        shape.Y = rowY;
                                    }

                                    if (leftShapes.Shapes.Count == 0)
                                    {
                                        if (!isNewRow)
                                        {
                                            shape.X = sectionRow.Shapes[0].X - dblShapeSeparation;
                                        }
                                    }
                                    else
                                    {
                                        shape.X = leftShapes.Shapes[0].X - dblShapeSeparation;
                                    }
                                    leftShapes.Shapes.Insert(0, shape);
                                }
                            }
                            else if (intRowCount < sectionRowCount)
                            {
                                int removeCount = sectionRowCount - intRowCount;
                                int start = 0;

                                for (int j = 0; j < removeCount; j++)
                                {
                                    // Takes shapes from the start of the row's list: indexes 0 up
                                    // to removeCount - 1.
                                    this._section.Layout.Shapes.Remove(sectionRow.Shapes[start]);
                                    ++start;
                                }
                            }
                            break;
                        // Additions go after the row's last shape at increasing X. A new row
                        // starts at the X of the last row's first shape and steps up from there.
                        case 1:
                            if (intRowCount > sectionRowCount)
                            {
                                int addCount = intRowCount - sectionRowCount;

                                for (int j = 0; j < addCount; j++)
                                {
                                    ShapeLayout.Shape shape;

                                    if (!isNewRow)
                                    {
                                        shape = sectionRow.Shapes[0].Clone;
                                    }
                                    else
                                    {
                                        shape = this._section.Rows[this._section.Rows.Count - 1].Shapes[0].Clone;
                                        shape.Y = rowY;
                                    }

                                    if (rightShapes.Shapes.Count == 0)
                                    {
                                        if (!isNewRow)
                                        {
                                            shape.X = sectionRow.Shapes[sectionRow.Shapes.Count - 1].X + dblShapeSeparation;
                                        }
                                    }
                                    else
                                    {
                                        shape.X = rightShapes.Shapes[rightShapes.Shapes.Count - 1].X + dblShapeSeparation;
                                    }
                                    rightShapes.Shapes.Add(shape);
                                }
                            }
                            else if (intRowCount < sectionRowCount)
                            {
                                int removeCount = sectionRowCount - intRowCount;
                                int end = 0;

                                for (int j = 0; j < removeCount; j++)
                                {
                                    // Takes shapes from the end of the row's list.
                                    this._section.Layout.Shapes.Remove(sectionRow.Shapes[(sectionRow.Shapes.Count - 1) - end]);
                                    ++end;
                                }
                            }
                            break;
                    }

                    // Both holders are empty when a row only shrank or kept its count, so nothing
                    // is added for it.
                    _section.Layout.Shapes.AddRange(rightShapes.Shapes);
                    _section.Layout.Shapes.AddRange(leftShapes.Shapes);
                }
                return true;
            }
            catch (Exception ex)
            {
                // The layout is refilled from the list copied on entry, undoing any removals and
                // additions made before the exception.
                _section.Layout.Shapes.Clear();
                _section.Layout.Shapes.AddRange(kept);
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        public frmTubesPerRow()
        {
            InitializeComponent();
        }

        private void frmTubesPerRow_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Resizes the table to the number in tRows. Extra rows continue the numbering and copy the
        /// last row's count: 3 rows, last count 4, target 5 gives rows 4 and 5 with 4 each. Surplus
        /// rows come off the end. Dropping a table row does not delete a section row, because
        /// applyChanges only visits the rows still in the table. Errors such as non-numeric text
        /// are ignored.
        /// </summary>
        private void btnApplyRows_Click(object sender, EventArgs e)
        {
            try
            {
                int intRowChange = Convert.ToInt32(this.tRows.Text);

                if (intRowChange > _dataTable.Rows.Count)
                {
                    int addRows = intRowChange - _dataTable.Rows.Count;
                    int intTubeCount = Convert.ToInt32(_dataTable.Rows[_dataTable.Rows.Count - 1]["count"]);
                    for (int i = 0; i < addRows; i++)
                    {
                        DataRow r = _dataTable.NewRow();
                        r["row"] = _dataTable.Rows.Count + 1;
                        r["count"] = intTubeCount;
                        _dataTable.Rows.Add(r);
                    }
                }
                else if (intRowChange < _dataTable.Rows.Count)
                {
                    int removeRows = _dataTable.Rows.Count - intRowChange;

                    for (int i = 0; i < removeRows; i++)
                    {
                        _dataTable.Rows.RemoveAt(_dataTable.Rows.Count - 1);
                    }
                }

                // The table was changed in place, so the grid is told to reload it.
                this.gvRows.RefreshDataSource();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The changes are applied before the result is set; the dialog stays open when
        /// applyChanges fails.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (this.applyChanges()) this.DialogResult = DialogResult.OK;
        }
    }
}
