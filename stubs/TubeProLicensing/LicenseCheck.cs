// Stand-in for the program's licensing module: it holds no licence and makes or accepts no key, so every check refuses.
namespace TubeProLicensing.API
{
    public static class LicenseCheck
    {
        /// <summary>
        /// Whether the installed licence unlocks the feature. Nothing here can install one, so the
        /// answer is always no and the program runs as an unlicensed copy.
        /// </summary>
        public static bool IsLicensed(LicenseFeature feature)
        {
            return false;
        }
    }
}
