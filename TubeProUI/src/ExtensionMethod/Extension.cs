using System;

namespace ExtensionMethod
{
    /// <summary>
    /// Extension method for getting descriptions from Enum values that are Attributed with 'Description'
    /// </summary>
    public static class Extension
    {
        public static string GetEnumDescription(this Enum enumValue)
        {
            // GetField looks up the member named by ToString, so a value that matches no single
            // member, such as a flags combination, finds no field.
            System.ComponentModel.DescriptionAttribute attribute = System.Attribute.GetCustomAttribute(enumValue.GetType().GetField(enumValue.ToString()),
                                                                                                        typeof(System.ComponentModel.DescriptionAttribute)) as System.ComponentModel.DescriptionAttribute;
            // A value without a Description attribute yields an empty string rather than null.
            return attribute == null ? "" : attribute.Description;
        }
    }
}
