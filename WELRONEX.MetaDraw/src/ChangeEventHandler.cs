/*
 * Delegate signature for change notifications carrying a ChangeEventArgs.
 */
namespace WELRONEX.MetaDraw
{
    public delegate void ChangeEventHandler(object sender, ChangeEventArgs e);
}
