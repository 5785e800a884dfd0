using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace RENREDOR.Classes.Objects.Static
{
    /// <summary>
    /// Number and text conversions shared by the data sources, reports and forms.
    /// </summary>
    public static class HelperFunctions
    {
        /// <summary>
        /// The number in the text, read with the current culture and then the invariant one;
        /// 0 for empty or unreadable text.
        /// </summary>
        public static double sdbl(this string value)
        {
            double result;
            if (string.IsNullOrWhiteSpace(value))
            {
                return 0;
            }
            if (double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out result)
                || double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            return 0;
        }

        /// <summary>
        /// The number at the start of the text, as Visual Basic's Val reads it ("12.5 mm" gives 12.5).
        /// </summary>
        public static double Val(string value)
        {
            return Microsoft.VisualBasic.Conversion.Val(value ?? "");
        }

        public static bool IsNumeric(string value)
        {
            return Microsoft.VisualBasic.Information.IsNumeric(value);
        }

        /// <summary>
        /// True when the whole text reads as a double in the current culture.
        /// </summary>
        public static bool IsNumericD(string value)
        {
            double result;
            return double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out result);
        }

        /// <summary>
        /// The value written as a literal of a DataView filter or SQL text: numbers as they
        /// stand, dates between #, NULL for no value, any other text in single quotes (with its
        /// quotes doubled).
        /// </summary>
        public static string SQLFormat(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return "NULL";
            }
            if (value is DateTime)
            {
                return "#" + ((DateTime)value).ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "#";
            }
            if (value is IConvertible && !(value is string) && !(value is char) && !(value is bool))
            {
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            string text = value.ToString();
            double number;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return text;
            }
            return "'" + text.Replace("'", "''") + "'";
        }

        /// <summary>
        /// The text with every occurrence of oldValue, in any letter case, replaced by newValue.
        /// </summary>
        public static string ReplaceCaseInsensitive(string text, string oldValue, string newValue)
        {
            return Regex.Replace(text, Regex.Escape(oldValue), m => newValue, RegexOptions.IgnoreCase);
        }

        public static double DegreeToRadian(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }
    }
}
