/*
 * A serializable pair of a column name and a ParameterValue, both starting from an empty string.
 */
using System;
using DevExpress.Spreadsheet.Functions;
using RENREDOR.Classes.Static;
namespace RENREDOR.Classes.Objects
{
    [Serializable()]
    public class ColumnPair
    {
        
        public string colName = "";
        public ParameterValue colValue = "";
        public ColumnPair()
        {

        }
    }

}
