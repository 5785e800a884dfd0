/*
 * Spreadsheet formula function that turns a text reference into a project variable's value and
 * writes it into the cell. Evaluate splits the first argument into a type word and item parts,
 * builds a DOCVARIABLE query string, and resolves it with Parsing.parseProjectVariable against
 * Globals.Project. Values bound to a data column are read from the named project data source,
 * unless the variable's owner type is PRJ. The static XLS field is the only shared state, read
 * when a reference names _SELF, and any exception during evaluation leaves an empty result.
 */
using RENREDOR.Classes.Objects;
using RENREDOR.Classes.Objects.Static;
using System;
using System.Linq;
using Globals = TubeProUI.Globals;

namespace GUI
{
    /// <summary>
    /// Derives from SpreadsheetGear's Function, so the engine calls Evaluate with the formula's
    /// arguments each time the cell is recalculated.
    /// </summary>
    public class PRLX : SpreadsheetGear.CustomFunctions.Function
    {
        /// <summary>
        /// The constructor is private, so the only instance is MyAddSingleton. Volatile volatility
        /// tells the engine to recalculate, since the result depends on project data as well.
        /// </summary>
        private PRLX() : base("PRLX", SpreadsheetGear.CustomFunctions.Volatility.Volatile,
            SpreadsheetGear.CustomFunctions.ValueType.Number) { }

        /// <summary>
        /// Only the first argument is read and any further ones are ignored; every branch sets the
        /// result as text.
        /// </summary>
        public override void Evaluate(SpreadsheetGear.CustomFunctions.IArguments arguments,
         SpreadsheetGear.CustomFunctions.IValue result)
        {
            try
            {
                // Everything after the first semicolon is dropped, then the rest is split on
                // commas, e.g. "PRJ,Name!Field;x" gives ["PRJ", "Name!Field"].
                string[] varParts = arguments.GetText(0).Split(new char[] { ';' })[0].Split(new char[] { ',' });
                // Only this switch key is uppercased; the other parts keep the case they were
                // typed in.
                string typeString = varParts[0].ToUpper();
                switch (typeString)
                {
                    case "DCL":
                        // Without both brackets in the second part, this branch sets no result.
                        if (varParts[1].Contains('[') && varParts[1].Contains(']'))
                        {
                            // The second part needs a '!' so prjVAR has two pieces; otherwise the
                            // index error falls into the catch and the cell shows empty.
                            string[] prjVAR = varParts[1].Split(new char[] { '!' });

                            // "DCL,[A]!B" builds the query DOCVARIABLE \DAS\[A]\B, with single
                            // backslashes once the escapes are read.
                            string query = "DOCVARIABLE \\DAS\\" + prjVAR[0] + "\\" + prjVAR[1];
                            Parsing parsing = new Parsing();
                            CustomProperty temp = parsing.parseProjectVariable(Globals.Project, query, null);
                            result.Text = temp.Value;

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

                        CustomProperty var = null;
                        string itemName;
                        string item;
                        // The three-part form drops the type word, so "DAS,Src,Row!Col" queries
                        // \Src\Row\Col; the two-part form uses the type word as typed, so
                        // "prj,Name!F" queries \prj\Name\F.
                        if (varParts.Length == 3)
                        {
                            itemName = varParts[1];
                            item = varParts[2];
                        }
                        else
                        {
                            itemName = varParts[0];
                            item = varParts[1];
                        }
                        string[] prjVar;

                        string q;
                        // BASEITEM references go under the LEGENDBASEITEM path, with the item name
                        // as an extra segment ahead of the two '!' pieces.
                        if (varParts[0].ToUpper() == "BASEITEM")
                        {
                            prjVar = item.Split(new char[] { '!' });
                            q = "DOCVARIABLE \\LEGENDBASEITEM\\" + itemName + "\\" + prjVar[0] + "\\" + prjVar[1];

                        }
                        else
                        {
                            prjVar = item.Split(new char[] { '!' });
                            q = "DOCVARIABLE \\" + itemName + "\\" + prjVar[0] + "\\" + prjVar[1];

                        }
                        Parsing t = new Parsing();
                        var = t.parseProjectVariable(Globals.Project, q, null);

                        // A failed lookup gives empty text here instead of throwing, unlike the
                        // default branch.
                        if (var != null)
                        {
                            if (var.IsBoundDataColumnValue)
                            {
                                // PRJ-owned bound values are read from Value directly, without a
                                // data source lookup.
                                if(var.BaseProperties.OwnerType() == "PRJ")
                                {
                                    result.Text = var.Value;
                                }
                                else
                                {
                                    DataSource _ds = Globals.Project.DataSource(var.BoundDataSourceName);
                                    // A record index of -1 selects the GetColumnValue overload
                                    // that takes no index.
                                    if (var.BoundRecordIndex == -1)
                                    {
                                        result.Text = _ds.GetColumnValue(var.BoundColumnName);
                                    }
                                    else
                                    {
                                        result.Text = _ds.GetColumnValue(var.BoundColumnName, var.BoundRecordIndex);
                                    }
                                }
                            }
                            else
                            {
                                result.Text = var.Value;
                            }
                        }
                        else
                        {
                            result.Text = "";
                        }

                        break;
                    // Any other first word is itself the variable name, and its second part is
                    // split on '!' into two query segments.
                    default:
                        CustomProperty val = null;
                        string varname = varParts[0];
                        string[] pj = varParts[1].Split(new char[] { '!' });
                        // _SELF is replaced with the current XLS name; if XLS is null this throws
                        // and the catch leaves the cell empty.
                        if (pj[0] == "_SELF")
                        {
                            pj[0] = XLS.Name;
                        }
                        string query1 = "DOCVARIABLE \\" + varname + "\\" + pj[0] + "\\" + pj[1];
                        Parsing tt = new Parsing();
                        val = tt.parseProjectVariable(Globals.Project, query1, null);

                        // There is no null check on val, so a lookup that returns null throws here
                        // and ends in the catch.
                        if (val.IsBoundDataColumnValue)
                        {
                            if (val.BaseProperties.OwnerType() == "PRJ")
                            {
                                string text = val.Value;
                                // Numeric text is parsed with the invariant culture and written
                                // back with the current culture, so "1.50" becomes 1.5 and shows
                                // as "1.5", or as "1,5" under a comma-decimal culture.
                                if (HelperFunctions.IsNumeric(text))
                                {
                                    result.Text = double.Parse(text, System.Globalization.CultureInfo.InvariantCulture).ToString();
                                }
                                else
                                {
                                    result.Text = text;
                                }
                            }
                            else
                            {
                                DataSource _ds = Globals.Project.DataSource(val.BoundDataSourceName);
                                if (val.BoundRecordIndex == -1)
                                {
                                    string text = _ds.GetColumnValue(val.BoundColumnName);
                                    if (HelperFunctions.IsNumeric(text))
                                    {
                                        result.Text = double.Parse(text, System.Globalization.CultureInfo.InvariantCulture).ToString();
                                    }
                                    else
                                    {
                                        result.Text = text;
                                    }
                                }
                                else
                                {
                                    string text = _ds.GetColumnValue(val.BoundColumnName, val.BoundRecordIndex);
                                    if (HelperFunctions.IsNumeric(text))
                                    {
                                        result.Text = double.Parse(text, System.Globalization.CultureInfo.InvariantCulture).ToString();
                                    }
                                    else
                                    {
                                        result.Text = text;
                                    }
                                }
                            }
                        }
                        else
                        {
                            string text = val.Value;
                            if (HelperFunctions.IsNumeric(text))
                            {
                                result.Text = double.Parse(text, System.Globalization.CultureInfo.InvariantCulture).ToString();
                            }
                            else
                            {
                                result.Text = text;
                            }
                        }

                        break;
                }
            }
            catch
            {
                // Every failure, whether missing parts, a bad '!' split or a lookup error, is
                // swallowed and the cell shows empty text.
                result.Text = "";
            }

        }

        public static readonly PRLX MyAddSingleton = new PRLX();

        /// <summary>
        /// Starts null and is shared by every evaluation; it is read only by the _SELF
        /// substitution, so it must be assigned before such a reference can resolve.
        /// </summary>
        public static XLS XLS = null;
    }
}
