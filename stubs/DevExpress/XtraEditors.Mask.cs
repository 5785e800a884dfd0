// Stand-in for DevExpress DevExpress.XtraEditors.Mask (edit mask settings, kept as set).
using System;
using System.Collections.Generic;

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, Numeric, DateTime, RegEx, Simple, Regular, Custom }

    public class MaskProperties
    {
        public MaskType MaskType { get; set; }
        public string EditMask { get; set; } = "";
        public bool UseMaskAsDisplayFormat { get; set; }
    }

    public class MaskSettings
    {
        private readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();

        public void Set(string _name, object _value)
        {
            m_Values[_name] = _value;
        }

        public object Get(string _name)
        {
            object value;
            return m_Values.TryGetValue(_name, out value) ? value : null;
        }
    }
}
