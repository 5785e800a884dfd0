using System;

namespace WELRONEX.MetaDraw
{
    /// <summary>
    /// Marks a property of the control that SaveData writes and LoadData reads back.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class MDSerializableAttribute : Attribute
    {
    }
}
