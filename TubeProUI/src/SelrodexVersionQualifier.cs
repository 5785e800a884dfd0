namespace Selrodex.Core
{
    /// <summary>
    /// Qualifies a version number: which kind of build carries it.
    /// </summary>
    public enum SelrodexVersionQualifier
    {
        DemoPrivate
    }
}
