namespace UtilitiesCS
{
    /// <summary>
    /// States of the style panels, compared with the MetaDraw current handle: handles up to
    /// ObjHandle.Valid (10) are the control's own selections, so an image or any other drawn object
    /// starts at 11.
    /// </summary>
    public enum IDCPStateNames
    {
        stStyleImage = 11
    }
}
