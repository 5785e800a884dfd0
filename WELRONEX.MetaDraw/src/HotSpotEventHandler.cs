namespace WELRONEX.MetaDraw
{
    /// <summary>
    /// Delegate signature for hot-spot notifications carrying a HotSpotEventArgs.
    /// </summary>
    public delegate void HotSpotEventHandler(object sender, HotSpotEventArgs e);
}
