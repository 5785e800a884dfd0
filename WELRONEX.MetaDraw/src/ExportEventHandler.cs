/*
 * Delegate signature for export progress notifications carrying an ExportEventArgs.
 */
namespace WELRONEX.MetaDraw
{
    public delegate void ExportEventHandler(object sender, ExportEventArgs e);
}
