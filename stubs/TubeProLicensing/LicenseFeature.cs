// Stand-in for the program's licensing module: the features a licence could unlock.
namespace TubeProLicensing
{
    public enum LicenseFeature
    {
        Full = 0,
        Full55,
        Boiler
    }
}
