/*
 * Recalculates derived values in a tube-inspection data row after one cell changes, and sets up
 * how grid views show, caption and highlight columns. CalculateActiveRow first keeps Code,
 * Percent, Nominal Wall, Actual Wall Loss and Remaining Wall consistent with each other. It then
 * rebuilds every formula column by substituting row values, values from other data sources and
 * project variables into the formula text, and evaluating the result in the spreadsheet control's
 * document. Without a row argument it works on the active record, runs the max-tube evaluator and
 * may recalculate the tube's other rows. The remaining members turn custom-property settings into
 * grid format conditions, display formats and captions, and nearly all of them swallow exceptions.
 */
using DevExpress.XtraGrid.Columns;
using GUI;
using RENREDOR.Classes.Objects.Static;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace RENREDOR.Classes.Objects
{
    public partial class DataSource : ChartSource
    {
        #region application specific properties / variables

        /// <summary>
        /// For performance reasons, calculated columns should only be calculated in the row where the value has changed.
        /// This routine takes a data row (r) and a column name (c) that should be calculated in that data row.
        /// </summary>
        /// <param name="columnName"></param>
        /// <param name="r"></param>
        public void CalculateActiveRow(string columnName, System.Data.DataRow r = null, DevExpress.XtraSpreadsheet.SpreadsheetControl sc = null)
        {
            // Any exception, such as a failed number conversion or a missing column, ends the
            // calculation silently, and cells already written by then keep their new values.
            try
            {
                // Formula evaluation below calls sc.Document.Evaluate, so either the caller's
                // control or the instance's _sc must be set.
                if (sc == null)
                    sc = _sc;
                
                // We need to setup reference to the Spreadsheet control
                // to allow for all formulas to be evaluated there for - easy maintenance of formula functionality in general.
                DevExpress.Spreadsheet.Functions.ParameterValue retValue = new DevExpress.Spreadsheet.Functions.ParameterValue();

                // Spreadsheet control should already be set-up at time of submit when value should be checked for validity.
                // We need a worksheet to do this on anyways
                Parsing parser = new Parsing();
                // This property dictionary is walked twice: once to spot max-defect formulas, and
                // once to evaluate every formula column.
                System.Collections.Generic.IDictionary<string, CustomProperty> customProperties = this.dataStructure.DataProperties.CustomProperties;

                // Only a call without a row can set this flag. The recursive calls at the end pass
                // a row, so the sibling-row pass goes at most one level deep.
                bool needsMaxDefectRecalculation = false;
                // A null row means the active record. This is the only path that runs the tube
                // evaluator and can trigger the sibling-row pass.
                if (r == null)
                {
                    // ActiveRecordIndex indexes dataTable.Rows directly, so an out-of-range index
                    // throws and the whole call does nothing.
                    r = dataTable.Rows[ActiveRecordIndex];
                    // Perform Maxtube evaluation for the active Row
                    RENREDOR.Plugins.TubePro.Classes.TubeEvaluator calculator = new RENREDOR.Plugins.TubePro.Classes.TubeEvaluator(_project.CriticalDefectCodes, _project.ClassifyingLegend, dataTable);
                    // The evaluator runs for the tube named by the row's Row and Tube cells,
                    // before any cell of the row is recalculated below.
                    calculator.SetMaxTubeDefect(Section.GetTube(Convert.ToInt32(r["Row"]), Convert.ToInt32(r["Tube"])), this, false);
                    // if set to use max evaluator - calculate every single row in the table
                    foreach (System.Collections.Generic.KeyValuePair<string, CustomProperty> p in customProperties)
                    {
                        // Only formula properties can request max-defect handling.
                        if (p.Value.Type == CustomProperty.PropertyType.Formula)
                        {
                            if (p.Value.EvaluationStatement != null)
                            {
                                // The statement is compared upper-cased, so "use_max_defect" also
                                // matches; the null check above keeps ToUpper from being called on
                                // null.
                                if (p.Value.EvaluationStatement.ToUpper() == "USE_MAX_DEFECT") needsMaxDefectRecalculation = true;
                            }
                        }
                    }
                }

                // Data model
                string txt = r[columnName].ToString();
                // txt was read before upper-casing, so the code-type and comment lookups below
                // receive the code as it was typed.
                if (columnName == "Code")
                {
                    r[columnName] = txt.ToUpper();
                    // A critical code clears all three measurement cells.
                    if (_project.GetDefectCodeType(txt) == TubeProUI.Project.CodeTypeEnum.Critical)
                    {
                        r["Percent"] = DBNull.Value;
                        r["Remaining Wall"] = DBNull.Value;
                        r["Actual Wall Loss"] = DBNull.Value;
                    }
                    // A no-damage code means full wall: Remaining Wall copies Nominal Wall and the
                    // loss is 0. If Nominal Wall is empty, that conversion throws after Percent
                    // has already been cleared.
                    if (_project.GetDefectCodeType(txt) == TubeProUI.Project.CodeTypeEnum.NoDamage)
                    {
                        r["Percent"] = DBNull.Value;
                        r["Remaining Wall"] = Convert.ToDouble(r["Nominal Wall"]);
                        // Formatting 0 with "0.000" and parsing it back yields 0 under any
                        // culture, since both steps use the current culture.
                        r["Actual Wall Loss"] = Convert.ToDouble((0).ToString("0.000"));
                    }

                    // The comment lookup has its own try, so a failure leaves Comment unchanged
                    // and still lets the formula pass below run.
                    try
                    {
                        r["Comment"] = _project.GetCodeComment(txt);
                    }
                    catch { };
                }
                else if (columnName == "Percent")
                {
                    // An empty Percent changes nothing here; the row only reaches the formula
                    // pass.
                    if (!string.IsNullOrEmpty(txt))
                    {
                        // Values above 100 are clamped in both the text and the cell. For example,
                        // 120 becomes 100, so the loss equals the whole nominal wall.
                        if (Convert.ToDouble(txt) > 100)
                        {
                            txt = "100";
                            r["Percent"] = 100;
                        }
                        if (txt != "")
                        {
                            // Without a nominal wall, the percent is kept but the loss and
                            // remaining wall are left as they were.
                            if (r["Nominal Wall"] != DBNull.Value)
                            {
                                // Worked example: nominal 0.25 and percent 40 give a loss of 0.25
                                // * 0.4 = 0.1 and a remaining wall of 0.15. The "0.0##" format
                                // keeps one to three decimals, so 0.1234 is stored as 0.123.
                                r["Actual Wall Loss"] = Convert.ToDouble((Convert.ToDouble(r["Nominal Wall"]) * (Convert.ToDouble(txt) / 100)).ToString("0.0##"));
                                r["Remaining Wall"] = Convert.ToDouble((Convert.ToDouble(r["Nominal Wall"]) - Convert.ToDouble(r["Actual Wall Loss"])).ToString("0.0##"));
                            }
                        }
                        else
                        {
                            r["Code"] = DBNull.Value;
                            r["Actual Wall Loss"] = DBNull.Value;
                            r["Remaining Wall"] = DBNull.Value;
                        }
                    }
                }
                else if (columnName == "Nominal Wall")
                {
                    // An empty nominal wall clears the whole measurement group, including Code
                    // (see the else branch).
                    if (txt != "")
                    {
                        // When Percent is missing but a loss exists, Percent is first derived from
                        // it. For example, a loss of 0.05 on a nominal of 0.2 gives 25.
                        if (r["Percent"] == DBNull.Value)
                        {
                            if (r["Actual Wall Loss"] != DBNull.Value)
                                r["Percent"] = Convert.ToDouble((Convert.ToDouble(r["Actual Wall Loss"]) / Convert.ToDouble(r["Nominal Wall"]) * 100).ToString("0.0##"));
                            else
                                r["Percent"] = DBNull.Value;
                        }
                        // Percent is held fixed while the nominal wall changes. For example, at 25
                        // percent, a nominal going from 0.2 to 0.4 gives a loss of 0.1 and a
                        // remaining wall of 0.3.
                        if (r["Percent"] != DBNull.Value)
                        {
                            r["Actual Wall Loss"] = Convert.ToDouble((Convert.ToDouble(txt) * (Convert.ToDouble(r["Percent"]) / 100)).ToString("0.0##"));
                            r["Remaining Wall"] = Convert.ToDouble((Convert.ToDouble(r["Nominal Wall"]) - Convert.ToDouble(r["Actual Wall Loss"])).ToString("0.0##"));
                        }
                        else
                        {
                            // With neither a percent nor a loss, there is nothing to derive from,
                            // so both derived cells are cleared.
                            r["Actual Wall Loss"] = DBNull.Value;
                            r["Remaining Wall"] = DBNull.Value;
                        }
                    }
                    else
                    {
                        r["Code"] = DBNull.Value;
                        r["Percent"] = DBNull.Value;
                        r["Actual Wall Loss"] = DBNull.Value;
                        r["Remaining Wall"] = DBNull.Value;
                    }
                }
                else if (columnName == "Actual Wall Loss")
                {
                    // Editing the loss makes it the driver: both the remaining wall and the
                    // percent are recomputed from it.
                    if (txt != "")
                    {
                        // Janky
                        if (r["Nominal Wall"] == DBNull.Value)
                            r["Nominal Wall"] = 0;


                        // Example: nominal 0.3 and loss 0.075 give a remaining wall of 0.225 and a
                        // percent of 25.
                        r["Remaining Wall"] = Convert.ToDouble((Convert.ToDouble(r["Nominal Wall"]) - Convert.ToDouble(txt)).ToString("0.0##"));
                        // Unlike the other branches, Percent is assigned the formatted string
                        // itself here, which leaves the conversion to the column's data type.
                        r["Percent"] = (Convert.ToDouble(txt) / Convert.ToDouble(r["Nominal Wall"]) * 100).ToString("0.0##");
                    }
                    else
                    {
                        r["Code"] = DBNull.Value;
                        r["Percent"] = DBNull.Value;
                        r["Actual Wall Loss"] = DBNull.Value;
                        r["Remaining Wall"] = DBNull.Value;
                    }
                }
                else if (columnName == "Remaining Wall")
                {
                    // Editing the remaining wall makes it the driver: the loss is nominal minus
                    // remaining, and the percent is derived from that loss.
                    if (txt != "")
                    {
                        // Janky
                        if (r["Nominal Wall"] == DBNull.Value)
                            r["Nominal Wall"] = 0;

                        // Example: nominal 0.25 and remaining 0.2 give a loss of 0.05 and a
                        // percent of 20.
                        r["Actual Wall Loss"] = Convert.ToDouble((Convert.ToDouble(r["Nominal Wall"]) - Convert.ToDouble(txt)).ToString("0.0##"));
                        r["Percent"] = Convert.ToDouble((Convert.ToDouble(r["Actual Wall Loss"]) / Convert.ToDouble(r["Nominal Wall"]) * 100).ToString("0.0##"));
                    }
                    else
                    {
                        // Clearing the remaining wall clears the code and every other measurement
                        // cell in the row.
                        r["Code"] = DBNull.Value;
                        r["Percent"] = DBNull.Value;
                        r["Actual Wall Loss"] = DBNull.Value;
                        r["Remaining Wall"] = DBNull.Value;
                    }
                }
                // handle the formula columns...
                foreach (System.Collections.Generic.KeyValuePair<string, CustomProperty> p in customProperties)
                {
                    // Every formula column is re-evaluated whichever column changed, in dictionary
                    // order. A formula that reads another formula column therefore sees that
                    // column's value as it stands when its own turn comes.
                    if (p.Value.Type == CustomProperty.PropertyType.Formula)
                    {
                        // Substitute 
                        string formula = p.Value.Formula;
                        // A formula written with a leading "=" is cancelled as soon as a
                        // referenced row column is empty, and its cell then becomes DBNull.
                        bool emptyCandidate = formula.StartsWith("=");
                        // Names come back without brackets; the Replace calls below add "[" and
                        // "]" back around the name as extracted.
                        var ColumnNames = parser.ExtractColumnNames(formula);
                        foreach (string cn in ColumnNames)
                        {
                            // The upper-cased name is used for the existence check and the row
                            // lookup, while the text replaced is the name exactly as written in
                            // the formula.
                            string cnn = cn.ToUpper();

                            //Check general column names first
                            if (dataStructure.DataProperties.NameExists(cnn))
                            {
                                string txt2 = r[cnn].ToString();
                                bool cancelOperation = false;
                                if (emptyCandidate && String.IsNullOrEmpty(txt2))
                                {
                                    cancelOperation = true;
                                    formula = null;
                                    // break leaves only the loop over column names. The null
                                    // formula then takes the DBNull branch of the evaluation step.
                                    break;
                                }
                                if (!cancelOperation)
                                {
                                    // An empty value becomes the two-character literal "". That
                                    // literal is neither numeric nor "=", so the branch below
                                    // wraps it as '""'.
                                    if (string.IsNullOrEmpty(txt2))
                                        txt2 = "\"\"";
                                    // Numbers and values that start with "=" go in bare; anything
                                    // else is single-quoted. For example, [Depth] holding 3.5
                                    // becomes 3.5, and [Code] holding ABC becomes 'ABC'.
                                    if (HelperFunctions.IsNumeric(txt2) || txt2.StartsWith("="))
                                    {
                                        formula = formula.Replace("[" + cn + "]", txt2);
                                    }
                                    else
                                    {
                                        formula = formula.Replace("[" + cn + "]", "'" + txt2 + "'");
                                    }
                                }
                            }
                            // Find specific data sources and their columns
                            else
                            {
                                // A name of the form Source!Column reads a column of another
                                // inspection data source in the same section.
                                if (cn.Contains("!"))
                                {
                                    string sourceName = cn.Substring(0, cn.IndexOf("!"));
                                    int si = Section.Layout.InspectionIndex(sourceName);
                                    DataSource otherDS = Section.DataSources[si];
                                    // The text after the first "!" is used as-is as the column
                                    // name in the other table.
                                    string originColumnName = cn.Substring(cn.IndexOf("!") + 1);

                                    // need to find the corresponding calculated column data that matches the substituted record.
                                    int rowRef = dataTable.Rows.IndexOf(r);
                                    bool useMaxDefect = false;
                                    if (!string.IsNullOrEmpty(p.Value.EvaluationStatement))
                                    {
                                        // Each formula decides separately whether it wants the
                                        // positional value or the tube's max-defect value.
                                        useMaxDefect = p.Value.EvaluationStatement.ToUpper() == "USE_MAX_DEFECT";
                                    }

                                    string v = null;

                                    if (!useMaxDefect)
                                    {
                                        v = otherDS.dataTable.Rows[rowRef][originColumnName].ToString();
                                    }
                                    else
                                    {
                                        // In max-defect mode, a value is taken only when this row
                                        // is itself flagged "Yes". Otherwise v stays null and
                                        // becomes 0 below.
                                        if (r["IsMaxDefect"].ToString() == "Yes")
                                        {
                                            // The first row of the other table with the same ROW
                                            // and TUBE that is also flagged "Yes" supplies the
                                            // value. ROW and TUBE are inserted unquoted into the
                                            // filter, so they must be numeric.
                                            System.Data.DataRow[] candidates = otherDS.dataTable.Select("[ROW]=" + r["ROW"] + " AND [TUBE]=" + r["TUBE"] + " AND [IsMaxDefect]= \'Yes\'");
                                            if (candidates.Length > 0) v = candidates[0][originColumnName].ToString();
                                        }
                                    }
                                    // Missing values become 0 and are inserted without quotes,
                                    // even when the other column holds text.
                                    if(string.IsNullOrEmpty(v)) v = "0";
                                    formula = formula.Replace("[" + cn + "]", v);
                                }
                                else
                                {
                                    // Any other name is looked up as a project variable. If none
                                    // is found, the bracketed name stays in the formula text.
                                    CustomProperty pp = parser.parseProjectVariable(_project, cnn, this);
                                    if (pp != null)
                                    {
                                        string txt2 = pp.Value;
                                        // Project variables follow the same quoting as row values,
                                        // except that a value starting with "=" is quoted here.
                                        if (txt2 == "")
                                            txt2 = "\"\"";
                                        if (HelperFunctions.IsNumeric(txt2))
                                        {
                                            formula = formula.Replace("[" + cn + "]", txt2);
                                        }
                                        else
                                        {
                                            formula = formula.Replace("[" + cn + "]", "'" + txt2 + "'");
                                        }
                                    }
                                }
                            }
                        }

                        // Evaluate and set. A quoted value with no function call is stored as
                        // plain text, with the quotes stripped, only in string columns and only
                        // where it gives no text, number or boolean (it cannot be evaluated).
                        // Typed columns get DBNull instead.
                        if (string.IsNullOrEmpty(formula))
                        {
                            r[p.Value.Name] = DBNull.Value;
                        }
                        else if (formula.Contains("\"") & !formula.Contains("(") && (dataTable.Columns[p.Value.Name].DataType != typeof(string) || !(retValue = sc.Document.Evaluate(formula)).IsText && !retValue.IsNumeric && !retValue.IsBoolean))
                        {
                            // Every double quote is stripped before storing. For example, a
                            // reduced formula '""' would be stored as two single quotes.
                            if (dataTable.Columns[p.Value.Name].DataType == typeof(string)) r[p.Value.Name] = formula.Replace("\"", "");
                            else r[p.Value.Name] = DBNull.Value;
                        }
                        else
                        {
                            // Commas in the number format become dots, so "0,00" is used as "0.00"
                            // both for text formatting and for rounding numbers.
                            string nf = p.Value.NumberFormat;
                            nf = nf.Replace(",", ".");
                            // Dots are turned into the current culture's decimal separator before
                            // evaluation, and commas too when that separator is not a dot, so
                            // argument separators such as in SUM(1,2) are kept. For example, "1.5"
                            // becomes "1,5" under a comma-decimal culture.
                            if (System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator != ".")
                            {
                                formula = formula.Replace(",", System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                            }
                            formula = formula.Replace(".", System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);

                            // The substituted formula is evaluated against the spreadsheet
                            // document, and each result kind is stored differently. Error results
                            // match none of the branches below and leave the cell unchanged.
                            retValue = sc.Document.Evaluate(formula);
                            if (retValue.IsText)
                            {
                                // Text results are passed through the parser's FormatNumber with
                                // the same format.
                                r[p.Value.Name] = parser.FormatNumber(nf, retValue.TextValue);
                            }
                            else if (retValue.IsNumeric)
                            {
                                // Numbers are rounded through the format and parsed back. For
                                // example, 12.3456 with "0.00" is stored as 12.35.
                                r[p.Value.Name] = Convert.ToDouble(retValue.NumericValue.ToString(nf));
                            }
                            else if (retValue.IsBoolean)
                            {
                                // Booleans are stored as "Yes" or "No", the same spelling the
                                // IsMaxDefect check above compares with.
                                if (retValue.BooleanValue) r[p.Value.Name] = "Yes";
                                else r[p.Value.Name] = "No";
                            }
                        }
                    }
                }
                // When any formula uses max-defect values, every other row of the same tube is
                // recalculated with the same column name, because its max-defect lookups may now
                // read different values.
                if (needsMaxDefectRecalculation)
                {
                    // AcceptChanges commits pending edits on the whole table, and every row's
                    // state becomes Unchanged, before the rows are selected.
                    dataTable.AcceptChanges();
                    System.Data.DataRow[] cRows = dataTable.Select("[ROW]=" + r["ROW"] + " AND [TUBE]=" + r["TUBE"]);
                    for (int j = 0; j < cRows.Length; j++)
                    {
                        // The current row was already calculated in this call, so it is skipped.
                        if (cRows[j] != r)
                        {
                            // No control is passed here, so each recursive call falls back to _sc
                            // rather than to this call's sc.
                            CalculateActiveRow(columnName, cRows[j]);
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Calls CalculateActiveRow once per formula column, passing that column's name. Such a
        /// name matches none of the fixed branches, so each call just re-runs the full formula
        /// pass. With n formula columns, formulas are evaluated n times, which lets a formula see
        /// later updates to columns it reads. A null row makes each call run the tube evaluator as
        /// well.
        /// </summary>
        private void calculateDependentFormulaColumns(string columnNameDataRow, System.Data.DataRow r = null)
        {
            try
            {
                Parsing parser = new Parsing();
                // handle the formula columns...
                System.Collections.Generic.IDictionary<string, CustomProperty> customProperties = this.dataStructure.DataProperties.CustomProperties;

                foreach (System.Collections.Generic.KeyValuePair<string, CustomProperty> p in customProperties)
                {
                    if (p.Value.Type == CustomProperty.PropertyType.Formula)
                    {
                        CalculateActiveRow(p.Value.Name, r, null);
                    }
                }
            }
            catch { }
        }
        #endregion application specific properties / variables

        /// <summary>
        /// Returns the classified table only for that exact REPORT TYPE text, and the raw table
        /// otherwise. A missing REPORT TYPE property lands in the catch and returns null.
        /// </summary>
        public System.Data.DataTable ReportedTable()
        {
            try
            {
                if (BaseProperties.CustomProperties["REPORT TYPE"].Value == "Max Tube Indications (by Legend)") return _classifiedTable;
                else return _dataTable;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Tracks, for each sub-report, whether its rendered image is current. Unsaved data changes
        /// always read as out of date.
        /// </summary>
        public override bool ReportImageUpToDate
        {
            get
            {
                if (this.DataChanged) return false;
                // Even the getter writes state: an empty ActiveSubReport is replaced by "Default",
                // and unknown sub-reports are registered as out of date.
                if (string.IsNullOrEmpty(ActiveSubReport)) ActiveSubReport = "Default";
                if (!mReportImageUpToDate.ContainsKey(ActiveSubReport)) mReportImageUpToDate.Add(ActiveSubReport, false);
                return mReportImageUpToDate[ActiveSubReport];
            }
            set
            {
                if (string.IsNullOrEmpty(ActiveSubReport)) ActiveSubReport = "Default";
                if (!mReportImageUpToDate.ContainsKey(ActiveSubReport)) mReportImageUpToDate.Add(ActiveSubReport, false);
                mReportImageUpToDate[ActiveSubReport] = value;
            }
        }

        /// <summary>
        /// Rebuilds the grid's format conditions from the given properties. Each active format
        /// evaluator becomes one expression condition on its property's column.
        /// </summary>
        public void ApplyFormatStyleConditions(DevExpress.XtraGrid.Views.Grid.GridView gridView, BaseProperties bp)
        {
            try
            {
                // Existing conditions are cleared first, so repeated calls replace the set rather
                // than adding to it.
                gridView.FormatConditions.Clear();
                System.Collections.Generic.IDictionary<string, CustomProperty> customProperties = bp.CustomProperties;
                foreach (KeyValuePair<string, CustomProperty> customProperty in customProperties)
                {
                    if (customProperty.Value.FormatEvaluators != null)
                    {
                        foreach (FormatEvaluator fe in customProperty.Value.FormatEvaluators)
                        {
                            if (fe.Active)
                            {
                                // rename "value" to the formula
                                string s = customProperty.Value.Name;
                                string ss = fe.Condition.ToString();
                                // The placeholder VALUE in the condition is replaced by the column
                                // reference. For example, "VALUE > 50" on Percent becomes
                                // "[Percent] > 50".
                                ss = HelperFunctions.ReplaceCaseInsensitive(ss, "VALUE", "[" + s + "]");

                                // update other formulas

                                foreach (KeyValuePair<string, CustomProperty> customProperty2 in customProperties)
                                {
                                    ss = HelperFunctions.ReplaceCaseInsensitive(ss, "[" + customProperty2.Value.Name + "]", "[" + customProperty2.Value.Name + "]");
                                }
                                DevExpress.XtraGrid.StyleFormatCondition StyleFormatCondition = new DevExpress.XtraGrid.StyleFormatCondition();
                                StyleFormatCondition.Expression = ss;
                                // These appearance options start enabled; the flags below only set
                                // the matching values.
                                StyleFormatCondition.Appearance.Options.UseBackColor = true;
                                StyleFormatCondition.Appearance.Options.UseFont = true;
                                StyleFormatCondition.Appearance.Options.UseTextOptions = true;
                                StyleFormatCondition.Appearance.Options.UseForeColor = true;
                                StyleFormatCondition.Appearance.Options.HighPriority = true;
                                StyleFormatCondition.ApplyToRow = false;
                                if (fe.SetBold)
                                {
                                    // The font copies the grid row font's name and size, and only
                                    // bold is toggled.
                                    StyleFormatCondition.Appearance.Font = new Font(gridView.Appearance.Row.Font.Name, gridView.Appearance.Row.Font.Size, FontStyle.Bold);
                                }
                                else
                                {
                                    StyleFormatCondition.Appearance.Font = new Font(gridView.Appearance.Row.Font.Name, gridView.Appearance.Row.Font.Size);
                                }
                                // With SetAllInRow, a match styles the whole row instead of just
                                // the cell.
                                if (fe.SetAllInRow)
                                {
                                    StyleFormatCondition.ApplyToRow = true;
                                }
                                else
                                {
                                    StyleFormatCondition.ApplyToRow = false;
                                }
                                if (fe.SetBackColor)
                                {
                                    StyleFormatCondition.Appearance.BackColor = fe.BackColor;
                                    StyleFormatCondition.Appearance.Options.UseBackColor = true;
                                }
                                if (fe.SetTextColor)
                                {
                                    StyleFormatCondition.Appearance.ForeColor = fe.TextColor;
                                    StyleFormatCondition.Appearance.Options.UseForeColor = true;
                                }
                                StyleFormatCondition.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
                                // The column is found by property name. If the grid lacks it,
                                // Column is null, the alignment line below throws, and the
                                // remaining conditions are not added.
                                StyleFormatCondition.Column = gridView.Columns[customProperty.Value.Name];
                                StyleFormatCondition.ColumnName = customProperty.Value.Name;
                                StyleFormatCondition.Name = fe.Name;

                                // Text options are enabled on the condition, so the column's own
                                // horizontal alignment is copied in to keep matching cells aligned
                                // like the rest.
                                StyleFormatCondition.Appearance.TextOptions.HAlignment = StyleFormatCondition.Column.AppearanceCell.TextOptions.HAlignment;

                                gridView.FormatConditions.Add(StyleFormatCondition);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same construction as the overload above, but it uses this source's own properties, sets
        /// neither ColumnName nor alignment, and still adds a condition whose column is missing
        /// from the grid.
        /// </summary>
        public void ApplyFormatStyleConditions(DevExpress.XtraGrid.Views.Grid.GridView gridView)
        {
            try
            {
                gridView.FormatConditions.Clear();
                System.Collections.Generic.IDictionary<string, CustomProperty> customProperties = this.dataStructure.DataProperties.CustomProperties;
                foreach (KeyValuePair<string, CustomProperty> customProperty in customProperties)
                {
                    if (customProperty.Value.FormatEvaluators != null)
                    {
                        foreach (FormatEvaluator fe in customProperty.Value.FormatEvaluators)
                        {
                            if (fe.Active)
                            {
                                // rename "value" to the formula
                                string s = customProperty.Value.Name;
                                string ss = fe.Condition.ToString();
                                ss = HelperFunctions.ReplaceCaseInsensitive(ss, "VALUE", "[" + s + "]");

                                // update other formulas

                                foreach (KeyValuePair<string, CustomProperty> customProperty2 in customProperties)
                                {
                                    ss = HelperFunctions.ReplaceCaseInsensitive(ss, "[" + customProperty2.Value.Name + "]", "[" + customProperty2.Value.Name + "]");
                                }
                                DevExpress.XtraGrid.StyleFormatCondition StyleFormatCondition = new DevExpress.XtraGrid.StyleFormatCondition();
                                StyleFormatCondition.Expression = ss;
                                StyleFormatCondition.Appearance.Options.UseBackColor = true;
                                StyleFormatCondition.Appearance.Options.UseFont = true;
                                StyleFormatCondition.Appearance.Options.UseTextOptions = true;
                                StyleFormatCondition.Appearance.Options.UseForeColor = true;
                                StyleFormatCondition.Appearance.Options.HighPriority = true;
                                StyleFormatCondition.ApplyToRow = false;
                                if (fe.SetBold)
                                {
                                    StyleFormatCondition.Appearance.Font = new Font(gridView.Appearance.Row.Font.Name, gridView.Appearance.Row.Font.Size, FontStyle.Bold);
                                }
                                else
                                {
                                    StyleFormatCondition.Appearance.Font = new Font(gridView.Appearance.Row.Font.Name, gridView.Appearance.Row.Font.Size);
                                }
                                if (fe.SetAllInRow)
                                {
                                    StyleFormatCondition.ApplyToRow = true;
                                }
                                else
                                {
                                    StyleFormatCondition.ApplyToRow = false;
                                }
                                if (fe.SetBackColor)
                                {
                                    StyleFormatCondition.Appearance.BackColor = fe.BackColor;
                                    StyleFormatCondition.Appearance.Options.UseBackColor = true;
                                }
                                if (fe.SetTextColor)
                                {
                                    StyleFormatCondition.Appearance.ForeColor = fe.TextColor;
                                    StyleFormatCondition.Appearance.Options.UseForeColor = true;
                                }
                                StyleFormatCondition.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
                                StyleFormatCondition.Column = gridView.Columns[customProperty.Value.Name];
                                StyleFormatCondition.Name = fe.Name;
                                gridView.FormatConditions.Add(StyleFormatCondition);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// For every evaluator with SetText, writes its replacement text into each cell whose row
        /// satisfies the evaluator's grid condition.
        /// </summary>
        protected void checkGridValues()
        {
            try
            {
                // CancelEvents is raised for the whole pass and lowered again on both the normal
                // path and the exception path.
                CancelEvents = true;
                DevExpress.XtraGrid.Views.Grid.GridView gridView = this.GridView(ActiveSubReport);
                foreach (KeyValuePair<string, CustomProperty> customProperty in this.dataStructure.DataProperties.CustomProperties)
                {
                    if (customProperty.Value.FormatEvaluators != null && customProperty.Value.FormatEvaluators.Count > 0)
                    {
                        foreach (FormatEvaluator fe in customProperty.Value.FormatEvaluators)
                        {
                            if (fe.SetText)
                            {
                                for (int i = 0; i < this.dataTable.Rows.Count; i++)
                                {
                                    // The condition is looked up by evaluator name, so
                                    // ApplyFormatStyleConditions must have added it first;
                                    // inactive evaluators get no condition there. The loop index
                                    // serves both as a table row index and as a grid row handle.
                                    bool checkresult = gridView.FormatConditions[fe.Name].CheckValue(null, null, i);
                                    if (checkresult)
                                    {
                                        gridView.SetRowCellValue(i, customProperty.Value.Name, fe.SetToText);
                                    }
                                }
                            }
                        }
                    }
                }
                CancelEvents = false;
            }
            catch
            {
                CancelEvents = false;
            }
        }

        /// <summary>
        /// Copies each property's number format to the first grid view only. A property with no
        /// matching column throws and stops the remaining columns.
        /// </summary>
        public void ApplyFormats()
        {
            try
            {
                foreach (KeyValuePair<string, CustomProperty> cm in this.dataStructure.DataProperties.CustomProperties)
                {
                    GridViews[0].Columns[cm.Value.Name].DisplayFormat.FormatString = cm.Value.NumberFormat;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes only the data structure, not the rows, to the file.
        /// </summary>
        public void SaveAsTemplate(string filename)
        {
            this.dataStructure.SaveStructureToFile(filename);
        }

        /// <summary>
        /// The structure loader receives this data source along with the file name.
        /// </summary>
        public void LoadFromTemplate(string filename)
        {
            this.dataStructure.LoadStructureFromFile(this, filename);
        }

        /// <summary>
        /// Sets captions, print visibility and display formats for the grid's columns from the data
        /// properties. Lookups use the upper-cased field name.
        /// </summary>
        public void LoadColumnFormat(DevExpress.XtraGrid.Views.Grid.GridView gv)
        {
            try
            {
                if (!ReferenceEquals(gv, null))
                {
                    foreach (GridColumn c in gv.Columns)
                    {
                        if (this.dataStructure.DataProperties.CustomProperties.ContainsKey(c.FieldName.ToUpper()))
                        {
                            CustomProperty cm = this.dataStructure.DataProperties.CustomProperties[c.FieldName.ToUpper()];
                            // The view named "Editor" always uses the data caption; other views
                            // prefer a caption stored for that view.
                            if (gv.Name == "Editor")
                            {
                                c.Caption = cm.Caption;
                            }
                            else
                            {
                                if (GridViewProperty(gv.Name).CustomPropertyExists(cm.Name))
                                {
                                    c.Caption = GridViewProperty(gv.Name).CustomProperty(cm.Name, true).Caption;
                                }
                                else
                                {
                                    c.Caption = cm.Caption;
                                }
                            }
                            // Visible columns marked as not printable are hidden.
                            if (c.Visible)
                            {
                                if (c.OptionsColumn.Printable == DevExpress.Utils.DefaultBoolean.False) c.Visible = false;
                            }
                            // Formula columns fall through to the default case here and get no
                            // display format, unlike in the overload below.
                            switch (cm.Type)
                            {
                                case CustomProperty.PropertyType.Date:
                                    {
                                        c.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                                        c.DisplayFormat.FormatString = "d";
                                        break;
                                    }
                                case CustomProperty.PropertyType.DateTime:
                                    {
                                        c.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                                        c.DisplayFormat.FormatString = "g";
                                        break;
                                    }
                                case CustomProperty.PropertyType.Time:
                                    {
                                        c.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                                        c.DisplayFormat.FormatString = "t";
                                        break;
                                    }
                                case CustomProperty.PropertyType.DataSourceSelector:
                                    {
                                        c.DisplayFormat.FormatType = DevExpress.Utils.FormatType.None;
                                        c.DisplayFormat.FormatString = "";
                                        break;
                                    }
                                case CustomProperty.PropertyType.Number:
                                    {
                                        // The "%" setting is special-cased; any other format has
                                        // its commas turned into dots.
                                        if (cm.NumberFormat == "%")
                                        {
                                            c.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                                            c.DisplayFormat.FormatString = "{d4:0} %";
                                        }
                                        else
                                        {
                                            c.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                                            c.DisplayFormat.FormatString = cm.NumberFormat.Replace(",", ".");
                                        }
                                        break;
                                    }
                                default:
                                    {
                                        c.DisplayFormat.FormatType = DevExpress.Utils.FormatType.None;
                                        c.DisplayFormat.FormatString = "";
                                        break;
                                    }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applies display formats only, without captions or visibility, from the given dictionary
        /// or from this source's properties. A call with only a grid view binds to the overload
        /// above, since C# prefers a candidate that omits no optional parameters.
        /// </summary>
        public void LoadColumnFormat(DevExpress.XtraGrid.Views.Grid.GridView gv, System.Collections.Generic.Dictionary<string, CustomProperty> customProperties = null)
        {
            try
            {
                if (customProperties == null) customProperties = this.dataStructure.DataProperties.CustomProperties;
                foreach (GridColumn c in gv.Columns)
                {
                    if (customProperties.ContainsKey(c.FieldName.ToUpper()))
                    {
                        CustomProperty cm = customProperties[c.FieldName.ToUpper()];
                        switch (cm.Type)
                        {
                            case CustomProperty.PropertyType.Date:
                                {
                                    c.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                                    c.DisplayFormat.FormatString = "d";
                                    break;
                                }
                            case CustomProperty.PropertyType.DateTime:
                                {
                                    c.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                                    c.DisplayFormat.FormatString = "g";
                                    break;
                                }
                            case CustomProperty.PropertyType.Time:
                                {
                                    c.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                                    c.DisplayFormat.FormatString = "t";
                                    break;
                                }
                            case CustomProperty.PropertyType.DataSourceSelector:
                                {
                                    c.DisplayFormat.FormatType = DevExpress.Utils.FormatType.None;
                                    c.DisplayFormat.FormatString = "";
                                    break;
                                }
                            case CustomProperty.PropertyType.Number:
                                {
                                    if (cm.NumberFormat == "%")
                                    {
                                        c.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                                        c.DisplayFormat.FormatString = "{d4:0} %";
                                    }
                                    else
                                    {
                                        c.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                                        // Unlike the overload above, the number format is used
                                        // unchanged, with commas kept.
                                        c.DisplayFormat.FormatString = cm.NumberFormat;
                                    }
                                    break;
                                }
                            case CustomProperty.PropertyType.Formula:
                                {
                                    // An empty format or the "[No Formatting]" entry means the
                                    // formula column is shown without formatting.
                                    if (string.IsNullOrEmpty(cm.NumberFormat) || cm.NumberFormat == "[No Formatting]")
                                    {
                                        c.DisplayFormat.FormatType = DevExpress.Utils.FormatType.None;
                                        c.DisplayFormat.FormatString = "";
                                    }
                                    else
                                    {
                                        if (cm.NumberFormat == "%")
                                        {
                                            c.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                                            c.DisplayFormat.FormatString = "{d4:0} %";
                                        }
                                        else
                                        {
                                            c.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                                            c.DisplayFormat.FormatString = cm.NumberFormat;
                                        }
                                    }
                                    break;
                                }
                            default:
                                {
                                    c.DisplayFormat.FormatType = DevExpress.Utils.FormatType.None;
                                    c.DisplayFormat.FormatString = "";
                                    break;
                                }
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
