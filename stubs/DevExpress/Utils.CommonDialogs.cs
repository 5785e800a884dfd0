// Stand-in for DevExpress DevExpress.Utils.CommonDialogs (dialog style names).
namespace DevExpress.Utils.CommonDialogs
{
    public enum FolderBrowserDialogStyle { Default, Compact, Wide }
}
