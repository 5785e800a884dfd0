/*
 * Pairs an XLS owner with one of its spreadsheet defined names.
 */
namespace GUI
{
    public class DefinedNameItem
    {
        public GUI.XLS Owner;
        public DevExpress.Spreadsheet.DefinedName DefinedName;
    }
}
