namespace WELRONEX.MetaDraw
{
    /// <summary>
    /// Delegate signature for hit notifications carrying a HitObjectEventArgs.
    /// </summary>
    public delegate void HitObjectEventHandler(object sender, HitObjectEventArgs e);
}
