/*
 * Returns the fixed text "(About)" whenever a string is asked for, whatever the value holds, so
 * the property grid never shows the real value; other target types get the base conversion.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace WELRONEX.MetaDraw
{
    /// <summary>Shows the About property in a property grid as "(About)".</summary>
    public class AboutPropConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return "(About)";
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
