// Stand-in for DevExpress DevExpress.Data (sort orders and unbound column kinds).
namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
}
