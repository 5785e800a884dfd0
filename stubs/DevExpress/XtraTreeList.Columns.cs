// Stand-in for DevExpress DevExpress.XtraTreeList.Columns (tree list columns).
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowMove { get; set; } = true;
    }

    public class TreeListColumn
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public int Width { get; set; } = 75;
        public int MinWidth { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public RepositoryItem ColumnEdit { get; set; }
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public FormatInfo Format { get; } = new FormatInfo();
        public Data.ColumnSortOrder SortOrder { get; set; }
        public int AbsoluteIndex { get; internal set; }
        public TreeList TreeList { get; internal set; }

        /// <summary>
        /// BestFit does nothing in this stub, unlike DevExpress, which resizes the column to fit
        /// its content.
        /// </summary>
        public void BestFit()
        {
        }
    }
}
