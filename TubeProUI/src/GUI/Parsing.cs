/*
 * Collects string helpers for reporting and mail-merge tags. They convert between
 * spreadsheet-style column letters and numbers, and pull a number out of mixed text. They resolve
 * backslash-separated tag strings into CustomProperty objects from the project, its layout,
 * drawings, charts, legends and data sources. They also format numbers as fixed decimals,
 * percentages, mixed fractions, letters or Roman numerals. The class holds no instance state, and
 * its constants are shared by the column and letter routines. Most methods catch every exception
 * and fall back to -1, 0, null, empty strings or the unformatted input, so callers see failures as
 * missing values rather than errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using TubeProUI;
using System.Windows.Forms;
using RENREDOR.Classes.Objects;
using RENREDOR.Classes.Objects.Static;
using GUI.Reporting;

namespace GUI
{
    class Parsing
    {

        /// <summary>
        /// Converts alphabetical based column numbers to numerical.
        /// ("A" => 1)
        /// ("AA" => 27)
        /// </summary>
        /// <param name="colAdress">Column Letter to covert to a column number.</param>
        /// <returns>int equivilent to a number value of a alphabetical column letter.</returns>
        public int ColumnNumber(string colAdress)
        {
            // Each character maps to its code minus 64, so 'A' to 'Z' give 1 to 26, and these are
            // read as base-26 digits from the right: "AB" gives 2 + 1 × 26 = 28. Only uppercase
            // letters give digits in that range; other characters are not rejected and shift the
            // result. An empty string returns 0 and a null one returns -1.
            try
            {
                int[] digits = new int[colAdress.Length];
                for (int i = 0; i < colAdress.Length; i++)
                {
                    digits[i] = Convert.ToInt32(colAdress[i]) - 64;
                }

                int mul = 1; 
                int res = 0;
                for (int pos = digits.Length - 1; pos >= 0; pos--)
                {
                    res += digits[pos] * mul;
                    mul *= ColumnBase;
                }

                return res;
            }
            catch { return -1; }
        }

        public double Val(string p_Val)
        {
            try
            {
                // Whitespace-only input counts as zero before any scan.
                if (p_Val.Trim() == "")
                    return 0;
                char[] chars = p_Val.ToCharArray();
                string digits = "";
                // Only the current culture's decimal separator is accepted. So "12.5" reads as
                // 12.5 where the separator is '.', but stops at the '.' and reads as 12 where it
                // is ','.
                string dlmtr = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;

                // The scan keeps digits and separators up to the first other character and
                // converts them, so "12.5mm" gives 12.5. A sign, space or any other character
                // before the first digit leaves nothing to convert. The conversion of the empty
                // text then throws, so "-5" and " 12" both return 0 from the outer catch.
                for (int i = 0; i < chars.Length; i++)
                {
                    if (char.IsNumber(chars[i]) || chars[i].ToString() == dlmtr)
                    {
                        digits = digits + chars[i].ToString();
                    }
                    else
                    {
                        if (digits != String.Empty)
                        {
                            try
                            {
                                return Convert.ToDouble(digits);
                            }
                            catch { return 0; }
                        }
                        return Convert.ToDouble(digits);
                    }
                }
                // Reached when the whole string is digits and separators; two separators, as in
                // "1.2.3", make the conversion throw and the result 0.
                return Convert.ToDouble(digits);
            }
            catch { return 0; }
        }
        
        /// <summary>
        /// Interprents the name string from the passed treeNode.
        /// serves to seperate the dragged object, and its properties of
        /// a CustomProperty relationship.
        /// </summary>
        /// <param name="dragNode">TreeNode to split the string belonging to.</param>
        /// <returns>Returns a CustomProperty of the property splitting the passed 
        /// TreeNode string for custom properties.</returns>
        public CustomProperty parseTreeNode(TreeNode dragNode)
        {
            // The node's parent decides the source. A parent tagged with a DataSource looks the
            // upper-cased node name up in that source's data properties and prefixes it
            // "DATASOURCE#<source NAME>@". Any other parent uses the global project's properties
            // with "PROJECT@". The prefix is set on the object the lookup returns. Any exception,
            // such as from a node with no parent, returns null.
            try
            {
                CustomProperty p_cProperty = null;
                if (dragNode.Parent.Tag is DataSource)
                {
                    DataSource p_dSource = (DataSource)dragNode.Parent.Tag;
                    p_cProperty = p_dSource.dataStructure.DataProperties.CustomProperties[dragNode.Name.ToUpper()];
                    p_cProperty.Prefix = "DATASOURCE#" + p_dSource.BaseProperties.CustomProperties["NAME"].Value + "@";
                }
                else
                {
                    p_cProperty = Globals.Project.BaseProperties.CustomProperties[dragNode.Name.ToUpper()];
                    p_cProperty.Prefix = "PROJECT@";
                }
                return p_cProperty;
            }
            catch { return null; }
        }

        /// <summary>
        /// Parse TubePRO Mail Merge formulas "{DS\(DataSourceName)\[Filter]\(SortFilter)\PROPERTY}"
        /// </summary>
        /// <param name="variableString">String to be parsed in the planned Mail Merge format.</param>
        /// <param name="dataSourceName">The specified DataSource name from the supplied string.</param>
        /// <param name="dataSourceFilter">The specified <see cref="DataSource"/> filter. [1==1] for no filter.</param>
        /// <param name="sortFilter">The specified <see cref="DataSource"/> filter. // for no Sort.</param>
        /// <param name="cellFormula">The specified <see cref="DataSource"/> </param>
        public void parseDataSourceDocVariable(string variableString, out string dataSourceName, out string dataSourceFilter, out string sortFilter, out string cellFormula)
        {
            try
            {
                // Segment 0 is skipped and segments 1 to 4 fill the outputs in order. With fewer
                // than five segments the index throws, and the catch sets all four outputs to
                // empty strings, so every out parameter is assigned on each path.
                string[] sp = variableString.Split('\\');
                dataSourceName = sp[1];
                dataSourceFilter = sp[2];
                sortFilter = sp[3];
                cellFormula = sp[4];
            }
            catch
            {
                dataSourceName = "";
                dataSourceFilter = "";
                sortFilter = "";
                cellFormula = "";
            }
        }

        public string  parseDataSourceCounter(Project project, string variableString)
        {
            try
            {
                // Segment 2 names the data source and segment 3 the counter, with underscores
                // turned into spaces; segment 1 is not read. Any failure, including too few
                // segments, returns null.
                string[] sp = variableString.Split('\\');
                return project.DataSource(sp[2]).GetCounterValue(sp[3].Replace('_', ' '), false).ToString();
            }
            catch
            {
                return null;
            }

        }
        public string parseDataSourceMacro(Project project, string variableString)
        {
            try
            {
                // Same segment layout as parseDataSourceCounter, but reads a macro value instead
                // of a counter.
                string[] sp = variableString.Split('\\');
                return project.DataSource(sp[2]).GetMacroValue(sp[3].Replace('_', ' ')).ToString();
            }
            catch
            {
                return null;
            }
        }
        public CustomProperty parseProjectVariable(Project project, string variableString, BaseObject self)
        {
            try
            {
                // Braces are stripped first, so a tag parses the same with or without them.
                variableString = variableString.Replace("{", "");
                variableString = variableString.Replace("}", "");

                string[] sp = variableString.Split('\\');
                // A string with at least one backslash is a typed tag whose type code is segment
                // 1. A string without one goes to the PRLX formula path further down.
                if (sp.Length > 1)
                {
                    string cType = sp[1].Trim();
                    // Outside DCL, segments 2 and 3 turn underscores into spaces and then tildes
                    // into underscores. This order lets '~' stand for a literal underscore, so
                    // "Tube~Id_A" becomes "Tube_Id A". Because both segments are rewritten here,
                    // every non-DCL tag needs at least four segments or the method returns null
                    // from the catch.
                    if(cType!= "DCL")
                    {
                        sp[2] = sp[2].Replace('_', ' ');
                        sp[2] = sp[2].Replace('~', '_');
                        sp[3] = sp[3].Replace('_', ' ');
                        sp[3] = sp[3].Replace('~', '_');
                    }
                    
                    switch(sp[1].Trim())
                    {
                        case "REPORT":
                            // Page number and page count come from the global counters as new,
                            // unattached properties; any other report item returns null.
                            if (sp[3] == "PAGE")
                            {
                                CustomProperty p = new CustomProperty();
                                p.Value = Globals.CURRENT_PAGE.ToString();
                                return p;
                            }
                            if (sp[3] == "PAGECOUNT")
                            {
                                CustomProperty p = new CustomProperty();
                                p.Value = Globals.CURRENT_PAGECOUNT.ToString();
                                return p;
                            }
                            return null;
                        //  {LEGENDBASEITEM\[InspectionName]\[LegendName]\[BaseItemName]\COUNTER} or
                        //                  {LEGENDBASEITEM\[LegendName]\[BaseItemName]\COUNTER}
                        case "LEGENDBASEITEM":
                            CustomProperty cp_item = new CustomProperty();
                            cp_item.Type = CustomProperty.PropertyType.Number;

                            // In the five-segment form the legend is segment 3 and the item
                            // segment 4. Segment 4 was not decoded above, so its underscores are
                            // replaced here. If no legend is found, the Number-typed result is
                            // returned with its value left as constructed.
                            if (sp.Length == 5)
                            {
                                // InspectionName is contained in path.
                                if (project.Legend(sp[3]) != null)
                                {
                                    cp_item.Value = project.Legend(sp[3]).GetTubeCounterValue(sp[4].Replace("_", " "), false).ToString();
                                }
                            }
                            else
                            {
                                // InspectionName is not contained in path.
                                if (project.Legend(sp[2]) != null)
                                {
                                    cp_item.Value = project.Legend(sp[2]).GetTubeCounterValue(sp[3].Replace("_", " "), false).ToString();
                                }
                            }
                            
                            return cp_item;
                        case "_SELF":
                        case " SELF":
                            // Looks the upper-cased segment 3 up among the properties of the
                            // object passed as self; segment 2 is not read.
                            return self.BaseProperties.CustomProperties[sp[3].ToUpper()];
                        case "TLA":
                            return project.Layout.BaseProperties.CustomProperties[sp[3].ToUpper()];
                        // For this and the following object types, segment 2 names the object and
                        // segment 3 the property, looked up upper-cased. Any lookup failure ends
                        // in the catch and returns null.
                        case "DWG":
                            return project.Drawing(sp[2]).BaseProperties.CustomProperties[sp[3].ToUpper()];
                        case "DOC":
                            return project.Document(sp[2]).BaseProperties.CustomProperties[sp[3].ToUpper()];
                        case "XLS":
                            return project.XLS(sp[2]).BaseProperties.CustomProperties[sp[3].ToUpper()];
                        case "INS":
                            return project.Layout.Inspection(sp[2]).BaseProperties.CustomProperties[sp[3].ToUpper()];
                        case "CRT":
                            return project.Chart(sp[2]).BaseProperties.CustomProperties[sp[3].ToUpper()];
                        case "LEG":
                            return project.Legend(sp[2]).BaseProperties.CustomProperties[sp[3].ToUpper()];
                        case "DA":
                            return project.DataSource(sp[2]).BaseProperties.CustomProperties[sp[3].ToUpper()];
                        case "DCL":
                        case "DAS":
                            string ar_variable = sp[3];
                            string ar_dataSourceName = sp[2];
                            CustomProperty cp_result = new CustomProperty();

                            // A bracketed suffix picks a record: "Depth[3]" reads column "Depth"
                            // at index 3, and "Depth[MAX]" passes -2 as the index. The data
                            // source's active record index is saved first.
                            if (ar_variable.Contains('[') && ar_variable.Contains(']'))
                            {
                                int startIndex = ar_variable.IndexOf('[');
                                int endIndex = ar_variable.IndexOf(']');
                                int index = project.DataSource(ar_dataSourceName).ActiveRecordIndex;
                                int reseatIndex = index;

                                if (ar_variable.Substring(startIndex + 1, endIndex - startIndex - 1) == "MAX")
                                {
                                    index = -2;
                                }
                                else
                                {
                                    index = Convert.ToInt32(ar_variable.Substring(startIndex + 1, endIndex - startIndex - 1));
                                    reseatIndex = index;
                                }
                                ar_variable = ar_variable.Substring(0, startIndex);
                                cp_result.Value = project.DataSource(ar_dataSourceName).GetColumnValue(ar_variable, index);

                                // A byte-array column shows up as "System.Byte[]", the text .NET
                                // gives for a byte[]. The raw bytes are then fetched and the
                                // result is typed as an image.
                                if(cp_result.Value == "System.Byte[]")
                                {
                                    cp_result.Type = CustomProperty.PropertyType.Image;
                                    cp_result.BValue = (byte[]) project.DataSource(ar_dataSourceName).GetColumnValueB(ar_variable, index);
                                }
                                // For MAX the saved active index is restored. For an explicit
                                // index, reseatIndex was overwritten, so that record stays active
                                // afterwards.
                                project.DataSource(ar_dataSourceName).ActiveRecordIndex = reseatIndex;
                            }
                            else
                            {
                                // Without brackets, DAS reads the column from the active record,
                                // while DCL returns a property with no value assigned.
                                if(sp[1].Trim() != "DCL")
                                {
                                    cp_result.Value = project.DataSource(ar_dataSourceName).GetColumnValue(ar_variable);

                                    if (cp_result.Value == "System.Byte[]")
                                    {
                                        cp_result.Type = CustomProperty.PropertyType.Image;
                                        cp_result.BValue = project.DataSource(ar_dataSourceName).GetColumnValueB(ar_variable);
                                    }
                                }
                            }
                            return cp_result;
                        case "DS":
                            return project.DataSource(sp[2]).dataStructure.DataProperties.CustomProperties[sp[3].ToUpper()];
                        case "SEC":
                            return project.Layout.Section(sp[2]).BaseProperties.CustomProperties[sp[3].ToUpper()];
                        case "CMP":
                            return project.Layout.Component.BaseProperties.CustomProperties[sp[3].ToUpper()];
                        case "PRJ":
                            // PRJ checks the key first, so an unknown project property returns
                            // null here rather than through the catch.
                            if (project.BaseProperties.CustomProperties.ContainsKey(sp[3].ToUpper()))
                                return project.BaseProperties.CustomProperties[sp[3].ToUpper()];
                            else
                                return null;
                        // COUNTER and MACRO return null when no chart source has the given name;
                        // otherwise the value is wrapped in a new property.
                        case "COUNTER":
                            ChartSource p_chart = project.ChartSource(sp[2]);
                            if (p_chart != null)
                            {
                                return new CustomProperty { Value = p_chart.GetCounterValue(sp[3], false) };
                            }
                            else
                            {
                                return null;
                            }
                        case "MACRO":
                            ChartSource p_macro = project.ChartSource(sp[2]);
                            if (p_macro != null)
                            {
                                return new CustomProperty { Value = p_macro.GetMacroValue(sp[3]) };
                            }
                            else
                            {
                                return null;
                            }
                        case "DEFNAME":
                            XLS p_xls = project.XLS(sp[2]);
                            return new CustomProperty { Value = p_xls.GetDefinedNameValue(sp[3]) };
                        default: return null;
                    }                      
                }

                // On the formula path, double quotes become spaces, the last character is dropped,
                // the rest is trimmed and then split on commas. For example,
                // =PRLX("PRJ,Project!Serial_No") becomes =PRLX( PRJ,Project!Serial_No. That gives
                // funcType "=PRLX( PRJ" and args[1] "Project!Serial_No".
                variableString = variableString.Replace('"',' ');
                variableString = variableString.Remove(variableString.Length - 1, 1).Trim();

                string[] args = variableString.Split(',');
                string funcType = args[0];

                if (funcType.Contains("PRLX("))
                {
                    // The part before '!' names the database, and the part after it up to any ';'
                    // is the column, with underscores as spaces. An args[1] without '!' throws
                    // here and the method returns null.
                    string[] temp = args[1].Split('!');
                    string db = temp[0];
                    temp[1] = temp[1].Split(';')[0];
                    string column = temp[1].Replace('_', ' ');

                    // Only these three exact function types are resolved; any other PRLX formula
                    // returns null.
                    if (funcType == "=PRLX( PRJ" || funcType == "=PRLX( XLS" || funcType == "=PRLX( DCL")
                    {
                        CustomProperty prlxCP = new CustomProperty();

                        switch (funcType)
                        {
                            case "=PRLX( XLS":
                                prlxCP = self.BaseProperties.CustomProperty(column, false);
                                // An XLS or PRJ property that is not a column list is returned as
                                // it is. A column list falls through to have its values loaded
                                // below.
                                if(prlxCP.Type != CustomProperty.PropertyType.DataSourceColumnList)
                                {
                                    return prlxCP;
                                }
                                break;
                            //Report-Level DataSource parameter {=PRLX( PRJ PARAMETER!DS Name=Value )}
                            //=PRLX(PRJ\BOUND-SERIAL!Model=UT-99_Transducer)={=PRLX(PRJ\BOUND-SERIAL!Serial=146954388)
                            case "=PRLX( PRJ":
                                prlxCP = project.BaseProperties.CustomProperty(column, false);

                                if (prlxCP != null)
                                { 
                                    if (prlxCP.Type != CustomProperty.PropertyType.DataSourceColumnList)
                                    {
                                        return prlxCP;
                                    }
                                }
                                break;
                            case "=PRLX( DCL":
                                if (db == "Project")
                                {
                                    prlxCP = project.BaseProperties.CustomProperty(column, false);
                                }
                                else
                                {
                                    // A data source column is bound to that source and column and
                                    // renamed to the column, which the value loading below reads
                                    // back.
                                    prlxCP = project.DataSource(db).dataStructure.DataProperties.CustomProperty(column, false);
                                    prlxCP.BoundDataSourceName = db;
                                    prlxCP.BoundColumnName = column;
                                    prlxCP.Name = column;
                                    

                                }
                                break;
                        }
                        
                        // A non-empty bound filter is resolved first: each [Column] in it is
                        // replaced by the SQL-formatted value of that column's property. The value
                        // comes from the property's own set when its owner is a DataSource, and
                        // from the owner's set otherwise. This branch reaches the data source
                        // through Globals.Project rather than the project argument. It queries
                        // only the column name before any ';'.
                        if(prlxCP.BoundFilter != "" && prlxCP.BoundFilter != null)
                        {
                            DataSource ds = Globals.Project.DataSource(prlxCP.BoundDataSourceName);
                            Parsing p = new Parsing();
                            string columnFilter = prlxCP.BoundFilter;
                            // Fix the SQLFormat for existing filters on data connected values.
                            foreach (string localColumn in p.ExtractColumnNames(prlxCP.BoundFilter))
                            {
                                string col = localColumn.ToUpper();
                                string value = "";
                                if (prlxCP.BaseProperties.Owner is DataSource)
                                {
                                    value = prlxCP.BaseProperties.CustomProperty(col, false).Value;
                                }
                                else
                                {
                                    value = prlxCP.BaseProperties.Owner.BaseProperties.CustomProperty(col, false).Value;
                                }

                                columnFilter = columnFilter.Replace("[" + localColumn + "]", HelperFunctions.SQLFormat(value));
                            }
                            prlxCP.DataSourceColumnValues = Globals.Project.DataSource(prlxCP.BoundDataSourceName).GetColumnValues(prlxCP.BoundColumnName.Split(';')[0], columnFilter, prlxCP.BoundSortFilter);

                        }
                        else
                        {
                            // Without a filter, all values of the bound column are loaded and the
                            // property is typed as a column list.
                            prlxCP.DataSourceColumnValues = project.DataSource(prlxCP.BoundDataSourceName).GetColumnValues(prlxCP.BoundColumnName, true, "");
                            prlxCP.Type = CustomProperty.PropertyType.DataSourceColumnList;
                        }
                        return prlxCP;
                    }
                }
                return null;
            }
            catch { return null; }
        }
        /// <summary>
        /// Interprets script within the parameters of a project.
        /// </summary>
        /// <param name="project">The project that needs to be parsed.</param>
        /// <param name="script">parameter of the project to parse.</param>
        /// <returns>String result of the parsed script given the passed project.</returns>
        public string parseScript(Project project, string script)
        {
            // Returns the script unchanged; no interpretation takes place.
            return script;
        }

        #region MS Office Inspired 

        private const int ColumnBase = 26;
        /// <summary>
        /// Width of the buffer IndexToColumn fills from the right. Seven letters cover every
        /// positive int, since 26^7 is above int.MaxValue.
        /// </summary>
        private const int DigitMax = 7;
        private const string Digits = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        /// <summary>
        /// Valid will returning a AA
        /// </summary>
        public string numOrAA(bool aa, int n)
        {
            // Chooses between the decimal text of n and its column letters from IndexToColumn.
            if (!aa)
                return n.ToString();
            else
                return IndexToColumn(n);
        }

        /// <summary>
        /// Valid for starting columns, does not auto truncate to 7 letters.
        /// </summary>
        public string IndexToColumn(int index)
        {
            // Zero and negative indexes throw rather than return a fallback, unlike most methods
            // here.
            if (index <= 0)
                throw new IndexOutOfRangeException("index must be a positive number");

            if (index <= ColumnBase)
                return Digits[index - 1].ToString();

            // This is bijective base 26: decrementing before each modulo maps remainders 0 to 25
            // onto 'A' to 'Z' with no zero digit. For 28, 27 % 26 = 1 gives 'B' and 27 / 26 = 1,
            // then 0 % 26 = 0 gives 'A', so the result is "AB".
            var sb = new StringBuilder().Append(' ', DigitMax);
            var current = index;
            var offset = DigitMax;

            while (current > 0)
            {
                sb[--offset] = Digits[--current % ColumnBase];
                current /= ColumnBase;
            }
            return sb.ToString(offset, DigitMax - offset);
        }

        #endregion

        #region "Excel Inspired Numbering Systems"

        public string getLetterFromNumberAABBCC(int n)
        {
            try
            {

                // Repeated-letter style: n is made zero-based, the remainder picks the letter and
                // the quotient plus one sets the repeat count. So 27 gives "AA", 28 gives "BB" and
                // 53 gives "AAA". Only values of 1 and above yield letters.
                n--;
                int rem = n % ColumnBase;
                int mod;

                mod = n / ColumnBase + 1;

                return new String((char)(65 + rem), mod);
            }
            catch { return n.ToString(); }
        }

        public string getLetterFromNumberAAABAC(int n)
        {
            try
            {
                // Up to 26 gives one letter. Above that there are two letters, the first from (n -
                // 1) / 26 and the second from (n - 1) % 26, so 28 gives "AB". Two letters end at
                // 702, "ZZ"; larger values move the first character past 'Z'.
                if (n <= 26)
                {
                    char r = (char)(n + 64);
                    return r.ToString();
                }
                else
                {
                    return String.Format("{0}{1}", ((char)((n - 1) / 26 + 64)), ((char)(((n - 1) % 26) + 65)));
                }
            }
            catch { return n.ToString(); }
        }

        public string getLetterFromNumberIVX(int convertThis)
        {
            try
            {
                // The pairs are listed from largest to smallest value, including subtractive ones
                // such as CM and IV, and are taken greedily: 1994 takes M, CM, XC and IV to give
                // "MCMXCIV". Zero or negative input returns an empty string.
                var romanNumeralDict = new Dictionary<string, int>() 
                {
                    {"M",1000}, {"CM",900}, {"D",500}, {"CD",400},
                    {"C",100},{"XC",90}, {"L",50},{"XL",40},{"X",10},
                    {"IX",9},{"V",5},{"IV",4},{"I",1}
                };
                int temp;
                string RetVal = "";

                foreach (KeyValuePair<string, int> romanNumeral in romanNumeralDict)
                {
                    if (convertThis >= romanNumeral.Value)
                    {
                        // n counts how often this numeral fits; the remainder is carried on to the
                        // smaller numerals.
                        temp = convertThis % romanNumeral.Value;
                        int n = (convertThis - temp) / romanNumeral.Value;
                        convertThis = temp;
                        for (int i = n; i > 0; i--)
                            RetVal += romanNumeral.Key;
                    }
                }

                return RetVal;
            }
            catch { return convertThis.ToString(); }
        }

        public string RoundToMixedFraction(double input, int accuracy, bool returnSingleFraction)
        {
            try
            {
                double dblAccuracy = accuracy;
                // Truncation keeps the sign on the whole part only, because the fraction is taken
                // as an absolute value. So -1.5 shows as "-1 ½". When the whole part is zero the
                // sign is put in front, so -0.5 shows as "-0 ½".
                int intWhole = (int)Math.Truncate(input);
                double fraction = Math.Abs(input - intWhole);

                // An exact whole number skips rounding and gets a 0/1 fraction, so 2.0 gives "2
                // 0/1".
                if (fraction == 0)
                {
                    int numerator = 0;
                    int denominator = 1;

                    return fracReturnString(intWhole, numerator, denominator);
                }

                // Finds the first step e / accuracy at or above the fraction; one exists because
                // the fraction lies between 0 and 1. The nearer of that step and the one below is
                // kept, with ties going up. For 2.3 in quarters, e is 2 (0.5) and the step below
                // is 0.25; 0.05 is closer than 0.2, so one quarter wins.
                int clstFrac = Enumerable.Range(0, accuracy + 1).SkipWhile(e => ((e / dblAccuracy) < fraction)).First();
                double up = clstFrac / dblAccuracy;
                double down = ((double)clstFrac - 1) / dblAccuracy;
                if ((fraction - down) < (up - fraction))
                {
                    clstFrac = clstFrac - 1;
                }

                // Rounding up to a full unit carries one into the whole part, away from zero, so
                // 2.97 in quarters gives "3 0/1".
                if (clstFrac == accuracy)
                {
                    intWhole = intWhole + (input < 0 ? -1 : 1);
                    int trueNum = 0;
                    int trueDenom = 1;
                    return fracReturnString(intWhole, trueNum, trueDenom);
                }
                else
                {
                    // Numerator and accuracy are reduced by their greatest common divisor, so 8/16
                    // shows as ½. A fraction rounded down to zero keeps numerator 0 and gets no
                    // sign, so -0.01 gives "0 0/1".
                    int gcd = GCD(clstFrac, accuracy);
                    int trueNum = clstFrac / gcd;
                    int trueDenom = accuracy / gcd;
                    string sign = (input < 0 && intWhole == 0 && clstFrac > 0) ? "-" : "";

                    return sign + fracReturnString(intWhole, trueNum, trueDenom);
                }
            }
            catch { return String.Format("{0}", input); }

        }
        private string fracReturnString(int whole, int numerator, int denominator)
        {
            // The whole part is always written, even when 0. Halves, quarters and three quarters
            // use single-character glyphs; everything else is written as numerator/denominator.
            if (numerator == 1)
            {
                if (denominator == 2)
                {
                    return String.Format("{0} {1}", whole, "½");
                }
                else if (denominator == 4)
                {
                    return String.Format("{0} {1}", whole, "¼");
                }
                else
                {
                    return String.Format("{0} {1}/{2}", whole, numerator, denominator);
                }
            }
            else if (numerator == 3)
            {
                if (denominator == 4)
                {
                    return String.Format("{0} {1}", whole, "¾");
                }
                else
                {
                    return String.Format("{0} {1}/{2}", whole, numerator, denominator);
                }
            }
            else
            {
                return String.Format("{0} {1}/{2}", whole, numerator, denominator);
            }
        }
        private int GCD(int a, int b)
        {
            // Euclid's algorithm; GCD(0, b) reduces to b, so a zero numerator always ends as 0/1.
            return b == 0 ? a : GCD(b, a % b);
        }

        #endregion

        /// <summary>
        /// Formats the value of the tag given the value and formatString.
        /// especially useful for use inside documents to display Fractions and Percentages.
        /// </summary>
        /// <param name="formatString">SDF Format of the string, 
        /// or TubePRO addition.
        /// (No Formatting), (No Format), (None), and ""
        /// "1/16" "1/X..." "X/X..." SDF addition to display fractions.
        /// "IVX (Roman)", "AA, AA, AC..." to display the matching letter or value,
        /// (Similar to Excel ColumnName Rendering)
        /// Used in conjunction with the Value of the current tag,
        /// and its Value... Used only when those properties correspond to a
        /// valid format in the FormatString property. Overrides the Value or
        /// DisplayText to be rendered as a percentage.</param>
        /// <param name="value">The string formatted to the FormatString.</param>
        /// <returns></returns>
        public string FormatNumber(string formatString, string value)
        {
            try
            {
                // Unknown format strings, and any failure while formatting, return the value
                // unchanged.
                switch (formatString)
                {
                    case "(No Formatting)":
                    case "(No Format)":
                    case "(None)":
                    case "":
                        {
                            return value;
                        }
                    case "0":
                        {
                            // Math.Round here rounds midpoints to even by default, so 2.5 with "0"
                            // shows "2".
                            return String.Format("{0:" + formatString + "}", Math.Round(HelperFunctions.sdbl(value), 0));
                        }
                    case "0.0":
                    case "0.0#":
                    case "0.0##":
                    case "0.0###":
                    case "0.0####":
                    case "0.00":
                    case "0.000":
                    case "0.0000":
                    case "0.00000":
                    case "0.000000":
                        {
                            // The number of decimals is the format length minus the "0." prefix,
                            // so "0.0##" rounds to 3 places before the pattern is applied.
                            return String.Format("{0:" + formatString + "}", Math.Round(HelperFunctions.sdbl(value), formatString.Length - 2));
                        }
                    case "1/2":
                        {
                            // Each fraction format passes its denominator as the accuracy;
                            // "1/X..." uses 1024.
                            return RoundToMixedFraction(HelperFunctions.sdbl(value), 2, true);
                        }
                    case "1/4":
                        {
                            return RoundToMixedFraction(HelperFunctions.sdbl(value), 4, true);
                        }
                    case "1/8":
                        {
                            return RoundToMixedFraction(HelperFunctions.sdbl(value), 8, true);
                        }
                    case "1/16":
                        {
                            return RoundToMixedFraction(HelperFunctions.sdbl(value), 16, true);
                        }
                    case "1/32":
                        {
                            return RoundToMixedFraction(HelperFunctions.sdbl(value), 32, true);
                        }
                    case "1/64":
                        {
                            return RoundToMixedFraction(HelperFunctions.sdbl(value), 64, true);
                        }
                    case "1/128":
                        {
                            return RoundToMixedFraction(HelperFunctions.sdbl(value), 128, true);
                        }
                    case "1/256":
                        {
                            return RoundToMixedFraction(HelperFunctions.sdbl(value), 256, true);
                        }
                    case "1/512":
                        {
                            return RoundToMixedFraction(HelperFunctions.sdbl(value), 512, true);
                        }
                    case "1/X...":
                        {
                            return RoundToMixedFraction(HelperFunctions.sdbl(value), 1024, true);
                        }
                    case "1%":
                        {
                            // The value is read as a ratio and multiplied by 100, so 0.125 with
                            // "1.0%" shows "12.5%".
                            return String.Format("{0:0}%", HelperFunctions.sdbl(value) * 100);
                        }
                    case "1.0%":
                        {
                            return String.Format("{0:0.0}%", HelperFunctions.sdbl(value) * 100);
                        }
                    case "1.00%":
                        {
                            return String.Format("{0:0.00}%", HelperFunctions.sdbl(value) * 100);
                        }
                    case "1.000%":
                        {
                            return String.Format("{0:0.000}%", HelperFunctions.sdbl(value) * 100);
                        }
                    case "AA, AB, AC...":
                        {
                            // A value with a separator converts its integer part and the first
                            // five characters of its fractional part separately, joined by the
                            // same separator. A fractional part shorter than five characters
                            // throws, and the unformatted value is returned. The other two letter
                            // formats follow the same rule.
                            if (value.Contains("."))
                            {
                                string[] p_val = value.Split('.');
                                return getLetterFromNumberAAABAC(Convert.ToInt32(p_val[0])) + "." + getLetterFromNumberAAABAC(Convert.ToInt32(p_val[1].Substring(0,5)));
                            }
                            else if (value.Contains(","))
                            {
                                string[] p_val = value.Split(',');
                                return getLetterFromNumberAAABAC(Convert.ToInt32(p_val[0])) + "," + getLetterFromNumberAAABAC(Convert.ToInt32(p_val[1].Substring(0, 5)));
                            }
                            else
                            {
                                return getLetterFromNumberAAABAC(Convert.ToInt32(value));
                            }
                        }
                    case "AA, BB, CC...":
                        {
                            if (value.Contains("."))
                            {
                                string[] p_val = value.Split('.');
                                return getLetterFromNumberAABBCC(Convert.ToInt32(p_val[0])) + "." + getLetterFromNumberAABBCC(Convert.ToInt32(p_val[1].Substring(0,5)));
                            }
                            else if (value.Contains(","))
                            {
                                string[] p_val = value.Split(',');
                                return getLetterFromNumberAABBCC(Convert.ToInt32(p_val[0])) + "," + getLetterFromNumberAABBCC(Convert.ToInt32(p_val[1].Substring(0, 5)));
                            }
                            else
                            {
                                return getLetterFromNumberAABBCC(Convert.ToInt32(value));
                            }
                        }
                    case "IVX (Roman)":
                        {
                            if (value.Contains("."))
                            {
                                string[] p_val = value.Split('.');
                                return getLetterFromNumberIVX(Convert.ToInt32(p_val[0])) + "." + getLetterFromNumberIVX(Convert.ToInt32(p_val[1].Substring(0, 5)));
                            }
                            else if (value.Contains(","))
                            {
                                string[] p_val = value.Split(',');
                                return getLetterFromNumberIVX(Convert.ToInt32(p_val[0])) + "," + getLetterFromNumberIVX(Convert.ToInt32(p_val[1].Substring(0, 5)));
                            }
                            else
                            {
                                return getLetterFromNumberIVX(Convert.ToInt32(value));
                            }
                        }
                    default:
                        {
                            return value;
                        }
                }
            }
            catch { return value; }
        }

        /// <summary>
        /// Determines whether the value contains any non-numeric characters.
        /// </summary>
        /// <param name="s">value to test for non-numeric characters</param>
        /// <returns>True if value contains numbers only.</returns>
        public bool IsNumber(string s)
        {
            try
            {
                // The pattern needs at least one digit after an optional sign and point. So "-3",
                // "+0.5" and ".5" match, while "5.", "1e3" and "1,000" do not. A null string makes
                // the regex throw and gives false.
                Regex hasNumbers = new Regex(@"^[-+]?[0-9]*\.?[0-9]+$");
                return hasNumbers.IsMatch(s);
            }
            catch { return false; }
        }

        public List<string> ExtractColumnNames(string formula)
        {
            try
            {
                List<string> cols = new List<string>();

                // Line breaks are removed first, so a name split across lines is joined. Splitting
                // on '[' and keeping each piece up to its first ']' gives the names in order: "[A]
                // > [B]" yields A and B. Text before the first '[' that holds a ']' also yields an
                // entry.
                formula = formula.Replace(Environment.NewLine, "");
                string[] tokens = formula.Split('[');

                foreach (string s in tokens)
                {
                    if (s.Contains(']'))
                    {
                        cols.Add(s.Substring(0, s.IndexOf(']')));
                    }
                }
                return cols;
            }
            catch { return null; }
        }
    }
    //DataSource parameter {=PRLX( DCL\Tubes!\AAE150 )}
}
