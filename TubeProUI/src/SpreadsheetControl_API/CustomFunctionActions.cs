/*
 * Supplies a volatile spreadsheet function named PRLX and registers it on a workbook through
 * PropertyAction. Registration stores the GUI.XLS on a new PropertyFunction and adds it when no
 * function of that name exists. It then runs a full recalculation and clears
 * xls.ReportImageUpToDate if that recalculation changed the workbook. Each evaluation reads only
 * the first argument, cuts it at the first ';', splits the rest on ',' and branches on the
 * upper-cased first token: calling-cell text, project variables resolved through GUI.Parsing, or
 * filtered data-source lookups. An exception during evaluation yields an empty string.
 */
using System;
using DevExpress.Spreadsheet;
using DevExpress.Spreadsheet.Functions;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using TubeProUI;

namespace SpreadsheetControl_API
{
    /// <summary>
    /// Holds the registration step as a static delegate so callers can run it against a workbook
    /// and its GUI.XLS.
    /// </summary>
    public static class CustomFunctionActions
    {
        /// <summary>
        /// Registers PRLX and recalculates; because the function is volatile, the full
        /// recalculation re-runs every PRLX cell against the current project data.
        /// </summary>
        private static void PropertyValue(IWorkbook workbook, GUI.XLS xls)
        {

            PropertyFunction func = new PropertyFunction();
            func.XLS = xls;

            // When a function with this name is already registered, the new instance is not added,
            // and the registered one keeps the XLS it was given before.
            if (!workbook.CustomFunctions.Contains(func.Name))
                workbook.CustomFunctions.Add(func);
            // Hacks to make sure that this statement does not influence pre-existing formulas, in the presence of volatile formulas.
            workbook.Modified = false;
            // Modified is cleared just before this, so afterwards it is true only when this
            // recalculation itself changed the workbook.
            workbook.CalculateFull();
            if (workbook.Modified)
            {
                // A changed workbook means the report image no longer matches the sheet.
                xls.ReportImageUpToDate = false;
            }
        }
        public static Action<IWorkbook, GUI.XLS> PropertyAction = PropertyValue;
    }

    /// <summary>
    /// Implements the PRLX worksheet function; Evaluate turns the first text argument into a lookup
    /// and returns a number, text or null.
    /// </summary>
    public class PropertyFunction : ICustomFunction
    {

        const string functionName = "PRLX";
        /// <summary>
        /// Set by PropertyValue before evaluation; the default branch replaces an owner token of
        /// "_SELF" with XLS.Name.
        /// </summary>
        public GUI.XLS XLS;
        readonly ParameterInfo[] functionParameters;

        public PropertyFunction()
        {
            // The first parameter is required and the second optional; Evaluate reads only
            // parameters[0], as text.
            functionParameters = new ParameterInfo[] { new ParameterInfo(ParameterType.Value, 0), new ParameterInfo(ParameterType.Value, ParameterAttributes.Optional) }; // PRLX("DIC,TestDataFolderImages!filename"  or PRLX("DAS,DasColumnOrProperyName!filename"
        }

        #region ICustomFunction Members

        string IFunction.GetName(CultureInfo culture) { return functionName; }
        public string Name { get { return functionName; } }


        ParameterInfo[] IFunction.Parameters { get { return functionParameters; } }
        ParameterType IFunction.ReturnType { get { return ParameterType.Value; } }
        /// <summary>
        /// Volatile functions are recomputed on every recalculation, not only when their arguments
        /// change.
        /// </summary>
        bool IFunction.Volatile { get { return true; } }
        /// <summary>
        /// Finds a cell's comment by comparing each comment's Reference with the cell's absolute A1
        /// reference, such as "$B$3", and returns the first match.
        /// </summary>
        private Comment GetCommentByCell(Worksheet someWorksheet, Cell someCell)
        {
            string cellReferenceA1 = someCell.GetReferenceA1(ReferenceElement.ColumnAbsolute | ReferenceElement.RowAbsolute); //Obtain the reference in the A1 format that is compatible with the Comment.Reference property
            for (int i = 0; i < someWorksheet.Comments.Count; i++)
            {
                if (someWorksheet.Comments[i].Reference == cellReferenceA1)
                    return someWorksheet.Comments[i];
            }
            return null; //If no comment is associated with someCell
        }
        /// <summary>
        /// Every branch writes resultFunction; an exception from any branch, such as a missing
        /// token, is caught and turns the result into an empty string.
        /// </summary>
        ParameterValue IFunction.Evaluate(IList<ParameterValue> parameters, EvaluationContext context)
        {
            ParameterValue resultFunction = new ParameterValue();
            try
            {
                // Only the text before the first ';' is used. Example: "DCL,A!B;ignored" gives
                // args ["DCL", "A!B"].
                string[] args = parameters[0].TextValue.Split(';')[0].Split(',');
                // Upper-casing makes the command match case-insensitively; args[0] keeps its
                // original case where it is reused below as a source id.
                string command = args[0].ToUpper();
                switch (command)
                {
                    case "DCL":
                        // A second token containing both brackets is resolved as a DAS variable:
                        // "DCL,[x]!y" becomes "DOCVARIABLE \DAS\[x]\y".
                        if (args[1].Contains("[") && args[1].Contains("]"))
                        {
                            var idStrings = args[1].Split('!');
                            string docVarName = "DOCVARIABLE \\DAS\\" + idStrings[0] + "\\" + idStrings[1];
                            GUI.Parsing parser = new GUI.Parsing();
                            resultFunction = (ParameterValue)parser.parseProjectVariable(Globals.Project, docVarName, null).Value;
                        }
                        else
                        {
                            // Without brackets the result is the calling cell's own Tag text, or
                            // its displayed text when Tag is null.
                            Cell cell = context.Sheet.Cells[context.Row, context.Column];
                            if (cell.Tag != null)
                                resultFunction = cell.Tag.ToString();
                            else resultFunction = cell.DisplayText;
                        }
                        break;
                    case "PRJ":
                    case "CALC":
                    case "COUNTER":
                    case "MACRO":
                    case "DEFNAME":
                    case "DAS":
                    case "BASEITEM":
                    case "DA":
                        GUI.CustomProperty prop = null;
                        string sourceId, sourceVar;
                        // With three tokens the second is the source id; with two, the command
                        // token itself is the id. Example: "DAS,Var!Prop" gives sourceId "DAS" and
                        // docVar "DOCVARIABLE \DAS\Var\Prop", while "PRJ,Id,Var!Prop" gives
                        // sourceId "Id".
                        if(args.Length == 3)
                        {
                            sourceId = args[1];
                            sourceVar = args[2];
                        }
                        else
                        {
                            sourceId = args[0];
                            sourceVar = args[1];
                        }
                        string docVar = "";
                        // The variable token must contain '!'; otherwise varparts[1] throws and
                        // the catch returns an empty string.
                        var varparts = sourceVar.Split('!');
                        
                        // BASEITEM paths get a LEGENDBASEITEM prefix, so "BASEITEM,Id,V!P" becomes
                        // "DOCVARIABLE \LEGENDBASEITEM\Id\V\P".
                        if(args[0].ToUpper() == "BASEITEM")
                        docVar = "DOCVARIABLE \\LEGENDBASEITEM\\" + sourceId + "\\" + varparts[0] + "\\" + varparts[1];
                        else
                            docVar = "DOCVARIABLE \\" + sourceId + "\\" + varparts[0] + "\\" + varparts[1];
                        GUI.Parsing parser2 = new GUI.Parsing();
                        prop = parser2.parseProjectVariable(Globals.Project, docVar, null);
                        // A variable that does not resolve gives an empty string rather than an
                        // error.
                        if (prop != null)
                        {
                            if (prop.IsBoundDataColumnValue)
                            {
                                // Properties bound to a data column but owned by the project are
                                // read from the property itself. All others come from the bound
                                // data source's bound column, using a specific record when
                                // BoundRecordIndex is not -1.
                                if (prop.BaseProperties.OwnerType() == "PRJ")
                                {
                                    if (prop.Type == GUI.CustomProperty.PropertyType.Number)
                                        resultFunction = prop.DValue;
                                    else resultFunction = prop.Value;
                                }
                                else
                                {
                                    {
                                        var ds = Globals.Project.DataSource(prop.BoundDataSourceName);
                                        // A BoundRecordIndex of -1 reads the column without a
                                        // record index; any other value reads that record.
                                        if (prop.BoundRecordIndex == -1)
                                        {
                                            // Number-typed properties are converted to double so
                                            // the cell receives a numeric value rather than text.
                                            if (prop.Type == GUI.CustomProperty.PropertyType.Number)
                                                resultFunction = Convert.ToDouble(ds.GetColumnValue(prop.BoundColumnName));
                                            else resultFunction = ds.GetColumnValue(prop.BoundColumnName);
                                        }
                                        else
                                        {
                                            if (prop.Type == GUI.CustomProperty.PropertyType.Number)
                                                resultFunction = Convert.ToDouble(ds.GetColumnValue(prop.BoundColumnName, prop.BoundRecordIndex));
                                            else resultFunction = ds.GetColumnValue(prop.BoundColumnName, prop.BoundRecordIndex);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (prop.Type == GUI.CustomProperty.PropertyType.Number)
                                    resultFunction = prop.DValue;
                                else
                                {
                                    // For unbound text properties, the calling cell's number
                                    // format decides whether a date is expected.
                                    var format = context.Sheet.Cells[context.Row, context.Column].NumberFormat;
                                    if (!string.IsNullOrEmpty(format))
                                    {
                                        // Any 'y', 'd' or 'm' in the format, in either case,
                                        // counts as a date format. Example: with "dd/mm/yyyy" and
                                        // a value of "n/a", TryParse fails and the result is null;
                                        // with "0.00" the text is returned unchanged.
                                        if(format.ToLower().Contains("y") || format.ToLower().Contains("d") || format.ToLower().Contains("m"))
                                        {
                                            DateTime dt;
                                            if (!DateTime.TryParse(prop.Value, out dt))
                                            {
                                                resultFunction = null;
                                                // This break leaves the switch, so the assignment of
                                                // prop.Value below is skipped and the null stays.
                                                break;
                                            }
                                        }
                                    }
                                    
                                    resultFunction = prop.Value;
                                }
                            }
                        }
                        else resultFunction = "";
                        break;

                    case "DS":
                    case "DATA":
                    case "DATASOURCE":
                        // Expected tokens: command, data source name, column name (upper-cased),
                        // key value, then optional column/value pairs. Example:
                        // "DS,Src,Col,'7,ColA,$B2" has 6 tokens, giving one pair of ColA and the
                        // value of B2.
                        string dsName = args[1].Trim();
                        string columnName = args[2].ToUpper().Trim();
                        string filterValue = args[3].Trim();
                        // A leading quote marks a literal: all quotes are removed, so "'7" becomes
                        // "7". Otherwise non-integer text containing '$' loses its first character
                        // and is evaluated as a workbook formula, so "$B2" evaluates "B2".
                        if (filterValue.ToString().StartsWith("'"))
                        {
                            filterValue = filterValue.ToString().Replace("'", "");
                        }else if(!int.TryParse(filterValue.ToString().Trim(), out int test) && filterValue.ToString().Contains('$'))
                        {
                            filterValue = context.Sheet.Workbook.Evaluate(filterValue.Substring(1)).ToString();
                        }
                        // Integer division: with 7 tokens (7-4)/2 = 1, so a trailing unpaired
                        // token is ignored.
                        int filterCount = (args.Length - 4) / 2;
                        List<RENREDOR.Classes.Objects.ColumnPair> filterPairs = new List<RENREDOR.Classes.Objects.ColumnPair>();
                        // Pairs start at args[4]; each pass reads args[filterArgStart+1] and
                        // args[filterArgStart+2], then advances by two.
                        int filterArgStart = 3;
                        for (int i = 0; i < filterCount; i++)
                        {
                            var pair = new RENREDOR.Classes.Objects.ColumnPair();
                            pair.colName = args[filterArgStart + 1].Trim();
                            pair.colValue = args[filterArgStart + 2].Trim();
                            if (pair.colValue.ToString().StartsWith("'"))
                            {
                                pair.colValue = pair.colValue.ToString().Replace("'", "");
                            }
                            else if(!int.TryParse(pair.colValue.ToString().Trim(), out int test2))
                            {
                                if(pair.colValue.ToString().Contains('$'))
                                {
                                    string val = context.Sheet.Workbook.Evaluate(pair.colValue.ToString().Substring(1)).ToString();
                                    pair.colValue = val;
                                } else
                                {
                                    string val = context.Sheet.Workbook.Evaluate(pair.colValue.ToString()).ToString();
                                    pair.colValue = val;
                                }
                            }else
                                pair.colValue = Convert.ToSingle(pair.colValue.ToString());
                            filterPairs.Add(pair);
                            filterArgStart += 2;
                        }
                        // The key value, the upper-cased column name and the filter pairs go to
                        // the named data source's lookup.
                        resultFunction = Globals.Project.DataSource(dsName).GetColumnValue(filterValue, columnName, filterPairs);
                        break;
                    // Any other first token is used directly as the property id, with the second
                    // token in "owner!property" form.
                    default:
                        GUI.CustomProperty filterProp = null;
                        string customPropId = args[0];
                        string[] propTokens = args[1].Split('!');
                        // "_SELF" as owner stands for the registered XLS, through its Name.
                        if (propTokens[0] == "_SELF")
                        {
                            propTokens[0] = XLS.Name;
                        }
                        string customPropDoc = "DOCVARIABLE \\" + customPropId + "\\" + propTokens[0] + "\\" + propTokens[1];
                        GUI.Parsing parser3 = new GUI.Parsing();
                        filterProp = parser3.parseProjectVariable(Globals.Project, customPropDoc, null);
                        // A null lookup result throws here and ends as the catch's empty string.
                        if (filterProp.IsBoundDataColumnValue)
                        {
                            if (filterProp.BaseProperties.OwnerType() == "PRJ")
                            {
                                var val = filterProp.Value;
                                // Numeric-looking values become doubles parsed with the invariant
                                // culture, so "1.5" reads as 1.5 whatever the current locale;
                                // other values pass through as text.
                                if(RENREDOR.Classes.Objects.Static.HelperFunctions.IsNumeric(val))
                                    resultFunction = Convert.ToDouble(val, System.Globalization.CultureInfo.InvariantCulture);
                                else resultFunction = val;
                            }
                            else
                            {
                                {
                                    var ds = Globals.Project.DataSource(filterProp.BoundDataSourceName);
                                    if (filterProp.BoundRecordIndex == -1)
                                    {
                                        var val = ds.GetColumnValue(filterProp.BoundColumnName);
                                        if (RENREDOR.Classes.Objects.Static.HelperFunctions.IsNumeric(val))
                                            resultFunction = Convert.ToDouble(val, System.Globalization.CultureInfo.InvariantCulture);
                                        else resultFunction = val;
                                    }
                                    else
                                    {
                                        var val =ds.GetColumnValue(filterProp.BoundColumnName, filterProp.BoundRecordIndex);
                                        if (RENREDOR.Classes.Objects.Static.HelperFunctions.IsNumeric(val))
                                            resultFunction = Convert.ToDouble(val, System.Globalization.CultureInfo.InvariantCulture);
                                        else resultFunction = val;
                                    }
                                }
                            }
                        }
                        else
                        {
                            var val = filterProp.Value;
                            if (RENREDOR.Classes.Objects.Static.HelperFunctions.IsNumeric(val))
                                resultFunction = Convert.ToDouble(val, System.Globalization.CultureInfo.InvariantCulture);
                            else resultFunction = val;
                        }

                        break;
                }
            }
            catch
            {
                // Every exception, including parse and index errors, leaves the cell with an empty
                // value.
                resultFunction = "";
            }

            return resultFunction;
        }

        #endregion
    }
}
