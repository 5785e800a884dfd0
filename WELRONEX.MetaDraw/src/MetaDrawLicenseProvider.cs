using System;
using System.ComponentModel;

namespace WELRONEX.MetaDraw
{
    /// <summary>
    /// The licence provider named by the control. No licence key exists here, so it grants none.
    /// </summary>
    public class MetaDrawLicenseProvider : LicenseProvider
    {
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            if (allowExceptions)
            {
                throw new LicenseException(type, instance, "No MetaDraw licence is installed.");
            }
            return null;
        }
    }
}
