// Stand-in for DevExpress DevExpress.XtraGrid.Views.Grid (the table view: options, row clicks, hit tests).
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowFooter { get; set; }
        public bool ShowIndicator { get; set; } = true;
        public bool ShowViewCaption { get; set; }
        public bool ColumnAutoWidth { get; set; } = true;
        public DefaultBoolean ColumnHeaderAutoHeight { get; set; }
        public bool EnableAppearanceEvenRow { get; set; }
    }

    public enum NewItemRowPosition { None, Top, Bottom }

    public enum ShowInHeaderSearchResultsMode { Default, None, HideUntilFilterMenuClick, Show }

    /// <summary>One cell of a grid view: a row and a column.</summary>
    public class GridCell
    {
        public GridCell(int _rowHandle, GridColumn _column)
        {
            RowHandle = _rowHandle;
            Column = _column;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
    }

    public class GridOptionsBehavior : ColumnViewOptionsBehavior
    {
    }

    public class GridOptionsSelection : ColumnViewOptionsSelection
    {
    }

    public class GridOptionsPrint
    {
        public bool AllowMultilineHeaders { get; set; }
        public bool UsePrintStyles { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
    }

    public class GridOptionsCustomization
    {
    }

    public class GridOptionsFind
    {
        public bool AlwaysVisible { get; set; }
    }

    public class RowClickEventArgs : MouseEventArgs
    {
        public RowClickEventArgs(MouseEventArgs _e, int _rowHandle)
            : base(_e.Button, _e.Clicks, _e.X, _e.Y, _e.Delta)
        {
            RowHandle = _rowHandle;
        }

        public int RowHandle { get; }
        public bool Handled { get; set; }
    }

    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);

    public class ColumnHeaderCustomDrawEventArgs : EventArgs
    {
        public ColumnHeaderCustomDrawEventArgs(Graphics _graphics, GridColumn _column, Rectangle _bounds)
        {
            Graphics = _graphics;
            Column = _column;
            Bounds = _bounds;
            Cache = new DevExpress.Utils.Drawing.GraphicsCache(_graphics);
        }

        public Graphics Graphics { get; }
        public GridColumn Column { get; }
        public Rectangle Bounds { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DevExpress.Utils.Drawing.GraphicsCache Cache { get; }
        public bool Handled { get; set; }
    }

    public delegate void ColumnHeaderCustomDrawEventHandler(object sender, ColumnHeaderCustomDrawEventArgs e);

    public class FilterControlEventArgs : EventArgs
    {
        public FilterControlEventArgs(DevExpress.XtraEditors.FilterControl _filterControl)
        {
            FilterControl = _filterControl;
        }

        public DevExpress.XtraEditors.FilterControl FilterControl { get; }
        public bool ShowFilterEditor { get; set; } = true;
    }

    public delegate void FilterControlEventHandler(object sender, FilterControlEventArgs e);

    public class GridView : ColumnView
    {
        public GridView()
        {
        }

        public GridView(GridControl _grid)
        {
            GridControl = _grid;
        }

        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsPrint OptionsPrint { get; } = new GridOptionsPrint();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsFind OptionsFind { get; } = new GridOptionsFind();
        public ColumnViewOptionsFilter OptionsFilter { get; } = new ColumnViewOptionsFilter();
        public int ColumnPanelRowHeight { get; set; } = -1;
        public int DetailHeight { get; set; }
        public int RowHeight { get; set; } = -1;
        public Rectangle CustomizationFormBounds { get; set; }

        public event RowClickEventHandler RowClick;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;
        public event FilterControlEventHandler FilterEditorCreated;

        internal void RaiseRowClick(int _rowHandle, int _clicks, MouseButtons _button, Point _location)
        {
            RowClick?.Invoke(this, new RowClickEventArgs(new MouseEventArgs(_button, _clicks, _location.X, _location.Y, 0), _rowHandle));
        }

        public void BestFitColumns()
        {
            GridControl?.AutoResizeColumns();
        }

        /// <summary>
        /// Empty in this stub, so no find panel appears, unlike DevExpress, where this call shows
        /// the view's find panel.
        /// </summary>
        public void ShowFindPanel()
        {
        }

        /// <summary>Shows the view's columns in a dialog list, checked while shown; a check shows or hides its column.</summary>
        public void ShowCustomization()
        {
            var list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            foreach (GridColumn column in Columns)
                list.Items.Add(column, column.Visible);
            list.ItemCheck += (s, e) => ((GridColumn)list.Items[e.Index]).Visible = e.NewValue == CheckState.Checked;
            using (var form = new Form { Text = "Customization", FormBorderStyle = FormBorderStyle.SizableToolWindow, ShowInTaskbar = false, StartPosition = FormStartPosition.CenterParent, Size = new Size(266, 300) })
            {
                form.Controls.Add(list);
                form.ShowDialog(GridControl?.FindForm());
            }
        }

        public void ShowFilterEditor(GridColumn _column)
        {
            // The column argument is ignored and no filter dialog opens; only FilterEditorCreated
            // fires, whereas DevExpress opens the filter editor for that column.
            FilterEditorCreated?.Invoke(this, new FilterControlEventArgs(new DevExpress.XtraEditors.FilterControl()));
        }

        /// <summary>The selected cells: the selected rows' cells in the focused column.</summary>
        public GridCell[] GetSelectedCells()
        {
            // DevExpress returns the individually selected cells when cell selection is on; here
            // no column plays a part except the focused one.
            var cells = new System.Collections.Generic.List<GridCell>();
            foreach (int row in GetSelectedRows())
                cells.Add(new GridCell(row, FocusedColumn));
            return cells.ToArray();
        }

        public void UnSelectCells(GridCell _start, GridCell _end)
        {
            // Whole rows in the span are unselected and both columns are ignored, unlike
            // DevExpress, which clears only the block of cells between the two.
            for (int row = Math.Min(_start.RowHandle, _end.RowHandle); row <= Math.Max(_start.RowHandle, _end.RowHandle); row++)
                UnselectRow(row);
        }

        public void SelectCell(int _rowHandle, GridColumn _column)
        {
            // Selects the entire row, unlike DevExpress, where SelectCell selects just that cell.
            SelectRow(_rowHandle);
            FocusedRowHandle = _rowHandle;
            FocusedColumn = _column;
        }

        public ViewInfo.GridHitInfo CalcHitInfo(Point _point)
        {
            var info = new ViewInfo.GridHitInfo();
            if (GridControl != null)
            {
                var hit = GridControl.HitTest(_point.X, _point.Y);
                info.RowHandle = hit.RowIndex;
                info.Column = hit.ColumnIndex >= 0 ? GridControl.Columns[hit.ColumnIndex].Tag as GridColumn : null;
                info.InRow = hit.Type == System.Windows.Forms.DataGridViewHitTestType.Cell;
                info.InColumn = hit.Type == System.Windows.Forms.DataGridViewHitTestType.ColumnHeader;
                info.HitTest = info.InRow ? ViewInfo.GridHitTest.RowCell : info.InColumn ? ViewInfo.GridHitTest.Column : hit.Type == System.Windows.Forms.DataGridViewHitTestType.RowHeader ? ViewInfo.GridHitTest.RowIndicator : ViewInfo.GridHitTest.None;
            }
            return info;
        }

        public ViewInfo.GridHitInfo CalcHitInfo(int _x, int _y)
        {
            return CalcHitInfo(new Point(_x, _y));
        }
    }
}
