// Stand-in for DevExpress DevExpress.Spreadsheet.Functions (custom worksheet functions and their parameter values).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace DevExpress.Spreadsheet.Functions
{
    public enum ParameterType { Value, Reference, Array, Any }

    public enum ParameterAttributes { Required, Optional, OptionalUnlimited }

    public class ParameterInfo
    {
        public ParameterInfo(ParameterType _type)
            : this(_type, ParameterAttributes.Required)
        {
        }

        public ParameterInfo(ParameterType _type, ParameterAttributes _attributes)
        {
            Type = _type;
            Attributes = _attributes;
        }

        public ParameterInfo(ParameterType _type, int _attributes)
            : this(_type, (ParameterAttributes)_attributes)
        {
        }

        public ParameterType Type { get; }
        public ParameterAttributes Attributes { get; }
    }

    /// <summary>A function argument or result: a cell value.</summary>
    public class ParameterValue
    {
        /// <summary>
        /// Holds only empty, number, text, date or boolean. DevExpress's ParameterValue can also
        /// carry error and array values, so a custom function here cannot return an error such as
        /// #VALUE!.
        /// </summary>
        private readonly CellValue m_Value;

        public ParameterValue()
        {
            m_Value = CellValue.Empty;
        }

        private ParameterValue(CellValue _value)
        {
            m_Value = _value ?? CellValue.Empty;
        }

        public bool IsEmpty => m_Value.IsEmpty;
        public bool IsText => m_Value.IsText;
        public bool IsNumeric => m_Value.IsNumeric;
        public bool IsBoolean => m_Value.IsBoolean;
        public string TextValue => m_Value.IsText ? m_Value.TextValue : m_Value.ToString();
        public double NumericValue => m_Value.NumericValue;
        public bool BooleanValue => m_Value.BooleanValue;
        public DateTime DateTimeValue => m_Value.DateTimeValue;

        internal CellValue ToCellValue()
        {
            return m_Value;
        }

        public static implicit operator ParameterValue(string _value) { return new ParameterValue(CellValue.FromObject(_value)); }
        public static implicit operator ParameterValue(double _value) { return new ParameterValue(_value); }
        public static implicit operator ParameterValue(int _value) { return new ParameterValue(_value); }
        public static implicit operator ParameterValue(bool _value) { return new ParameterValue(_value); }
        public static implicit operator ParameterValue(DateTime _value) { return new ParameterValue(_value); }
        public static implicit operator ParameterValue(CellValue _value) { return new ParameterValue(_value); }

        public static explicit operator ParameterValue(DevExpress.Spreadsheet.CellValue[] _value) { return new ParameterValue(_value.Length > 0 ? _value[0] : CellValue.Empty); }

        public override string ToString()
        {
            return m_Value.ToString();
        }
    }

    public class EvaluationContext
    {
        internal EvaluationContext(Worksheet _sheet, int _row, int _column)
        {
            Sheet = _sheet;
            Row = _row;
            Column = _column;
        }

        public Worksheet Sheet { get; }
        public int Row { get; }
        public int Column { get; }
        public CultureInfo Culture => CultureInfo.CurrentCulture;
    }

    public interface IFunction
    {
        string Name { get; }
        ParameterInfo[] Parameters { get; }
        ParameterType ReturnType { get; }
        bool Volatile { get; }
        ParameterValue Evaluate(IList<ParameterValue> _parameters, EvaluationContext _context);
        string GetName(CultureInfo _culture);
    }

    public interface ICustomFunction : IFunction
    {
    }

    public class CustomFunctionCollection : IEnumerable<ICustomFunction>
    {
        private readonly List<ICustomFunction> m_Items = new List<ICustomFunction>();

        public int Count => m_Items.Count;

        public void Add(ICustomFunction _function)
        {
            m_Items.Add(_function);
        }

        public bool Contains(string _name)
        {
            return Find(_name) != null;
        }

        public ICustomFunction Find(string _name)
        {
            return m_Items.Find(f => string.Equals(f.Name, _name, StringComparison.OrdinalIgnoreCase));
        }

        public bool Remove(string _name)
        {
            return m_Items.RemoveAll(f => string.Equals(f.Name, _name, StringComparison.OrdinalIgnoreCase)) > 0;
        }

        public IEnumerator<ICustomFunction> GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
