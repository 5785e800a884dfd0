// Stand-in for DevExpress DevExpress.Data.Filtering (criteria kept as their text).
namespace DevExpress.Data.Filtering
{
    public static class CriteriaToWhereClauseHelper
    {
        /// <summary>The criteria as a DataSet filter expression (the criteria text, whose simple comparisons read the same).</summary>
        public static string GetDataSetWhere(CriteriaOperator _criteria)
        {
            return CriteriaOperator.ToString(_criteria);
        }
    }

    public class CriteriaOperator
    {
        protected CriteriaOperator(string _text)
        {
            Text = _text;
        }

        public string Text { get; }

        public static CriteriaOperator Parse(string _text, params object[] _parameters)
        {
            return string.IsNullOrWhiteSpace(_text) ? null : new CriteriaOperator(_text);
        }

        public static CriteriaOperator TryParse(string _text, params object[] _parameters)
        {
            return Parse(_text, _parameters);
        }

        public static string ToString(CriteriaOperator _criteria)
        {
            return _criteria?.Text ?? "";
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
