/*
 * Defines a serializable base for chart data sources whose lookups are all virtual and return
 * neutral defaults: empty strings, empty lists or null. A derived type overrides only the lookups
 * it supports, and callers get harmless empty results from the rest rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SpreadsheetGear;
using GUI;
using AForge.Video.DirectShow;
using DevExpress.Spreadsheet;
using RENREDOR.Classes.Objects;

namespace GUI
{
    [Serializable]
    public class ChartSource : BaseObject
    {
        /// <summary>
        /// Stays false unless set; nothing in this class reads or writes it.
        /// </summary>
        public virtual bool DataChanged { get; set; }

        public virtual string GetCounterValue(string name, bool excludeMacros = false)
        {
            return "";
        }
        public virtual string GetMacroValue(string name)
        {
            return "";
        }
        /// <summary>
        /// Returns null, unlike the empty-string lookups above, so callers must check the result
        /// before use.
        /// </summary>
        public virtual Counter GetCounter(string name)
        {
            return null;
        }
        public virtual Macro GetMacro(string name)
        {
            return null;
        }
        public virtual string GetColumnValue(string columnName)
        {
            return "";
        }
        /// <summary>
        /// Each call builds a new empty list, so a caller adding to the result changes no shared
        /// state.
        /// </summary>
        public virtual List<string> GetColumnValues(string[] a)
        {
            return new List<string>();
        }
        public virtual List<string> GetColumnValues(string a)
        {
            return new List<string>();
        }
        public virtual List<string> GetColumnValues(string columnName, List<string> values)
        {
            return new List<string>();
        }
        public virtual List<string> GetColumnValues(string columnName, string filter, string BoundSortFilter = "")
        {
            return new List<string>();
        }
        public virtual List<string> GetColumnValues(string columnName, List<string> values, string filter)
        {
            return new List<string>();
        }
        public virtual List<string> GetWaveFormValues(string columnName)
        {
            return new List<string>();
        }
        public virtual List<double> GetWaveFormValuesD(string columnName)
        {
            return new List<double>();
        }

        /// <summary>
        /// Adds nothing to the base cleanup; derived types can override again to release their own
        /// resources.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
