/*
 * Combines, deduplicates and searches the rows of DataSource tables, with optional phonetic
 * matching of string values through a single Metaphone3 instance. Appending or merging first
 * copies any missing columns from one source into the target and then copies rows over. It can
 * skip a row when every target column equals the incoming row exactly, or when each target column
 * matches phonetically. Duplicate finding and search-and-replace walk the rows of one table and
 * return the indexes of the rows that qualify. Replace operations change the table rows in place.
 * Any failure is returned as null or -1 rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using RENREDOR.Classes.Static;
using System.IO;
using TubeProUI;


namespace RENREDOR.Classes.Objects.DataSources
{
    public class Utility
    {
        /// <summary>
        /// Shared by every phonetic comparison in this class. Each use follows the order SetWord,
        /// Encode, GetMetaph, because the code comes from the word that was set last.
        /// </summary>
        Metaphone3 m3 = new Metaphone3();


        /// <summary>
        /// Changes primary in place: first the columns of secondary that it lacks are added, then
        /// the rows of secondary are appended. It returns primary, or null if either step throws,
        /// and in that case primary may already be partly changed.
        /// </summary>
        public DataSource AppendDataSources(DataSource primary, DataSource secondary, bool skipExactDuplicates, bool skipSimilarRows)
        {
            try
            {
                mergeColumns(primary, secondary);
                appendData(primary, secondary, skipExactDuplicates, skipSimilarRows);
                return primary;
            }
            catch
            {
                return null;
            }


        }
        /// <summary>
        /// Builds a new DataSource whose columns are the union of both sources, with primary's
        /// columns first. With addSecondaryRowsFromTop false the rows of primary are stacked above
        /// those of secondary. With true, row n of each source is written into row n of the result,
        /// so a primary row of 3 entries and a secondary row of 5 entries give 5 merged rows, and
        /// only the first 3 carry primary's values. Returns null on any exception.
        /// </summary>
        public DataSource MergeDataSources(string newName, bool addSecondaryRowsFromTop, DataSource primary, DataSource secondary, bool skipExactDuplicates, bool skipSimilarRows)
        {
            try
            {
                DataSource mergedDataSource = new DataSource(Globals.Project);
                mergedDataSource.Name = newName;
                mergeColumns(mergedDataSource, primary);
                mergeColumns(mergedDataSource, secondary);

                if (addSecondaryRowsFromTop == false)
                {
                    appendData(mergedDataSource, primary, skipExactDuplicates, skipSimilarRows);
                    appendData(mergedDataSource, secondary, skipExactDuplicates, skipSimilarRows);
                }
                else
                {
                    addSideBySide(mergedDataSource, primary, skipExactDuplicates, skipSimilarRows);
                    addSideBySide(mergedDataSource, secondary, skipExactDuplicates, skipSimilarRows);
                }
                return mergedDataSource;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Copies every column of d2 whose name d1 lacks, with its type, expression, auto-increment
        /// settings and caption, plus a clone of d2's custom property for that column. A column
        /// that already exists in d1 is left as it is, even if its type differs.
        /// </summary>
        private void mergeColumns(DataSource d1, DataSource d2)
        {
            try
            {
                foreach (DataColumn d in d2.dataTable.Columns)
                {
                    if (d1.dataTable.Columns.Contains(d.ColumnName) == false)
                    {
                        DataColumn newCol = d1.dataTable.Columns.Add(d.ColumnName, d.DataType, d.Expression);
                        newCol.AutoIncrement = d.AutoIncrement;
                        newCol.AutoIncrementSeed = d.AutoIncrementSeed;
                        newCol.AutoIncrementStep = d.AutoIncrementStep;
                        newCol.Caption = d.Caption;
                        d1.dataStructure.DataProperties.AddCustomProperty(d2.dataStructure.DataProperties.CustomProperty(d.ColumnName, false).Clone(), false);

                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Appends each row of d2 to d1 unless a duplicate check finds a match. skipExact is tested
        /// before skipSimilar, and with neither flag set every row is added. Rows added earlier in
        /// the loop count as candidates for later ones, so duplicates within d2 itself are skipped
        /// too.
        /// </summary>
        private void appendData(DataSource d1, DataSource d2, bool skipExact, bool skipSimilar)
        {
            try
            {
                bool rowExists = false;
                for (int n = 0; n < d2.dataTable.Rows.Count; n++)
                {
                    // When d1 is empty there is nothing to compare against, and rowExists keeps
                    // its value from the last pass, which is false until d1 holds a row.
                    if (d1.dataTable.Rows.Count > 0)
                    {
                        rowExists = false;
                        if (skipExact == true)
                        {
                            for (int m = 0; m < d1.dataTable.Rows.Count; m++)
                            {
                                rowExists = true;
                                DataRow row = d1.dataTable.Rows[m];
                                foreach (DataColumn dc in d1.dataTable.Columns)
                                {
                                    // A column of d1 that d2 lacks makes the candidate row a
                                    // non-match. So if d1 has columns A and B and d2 has only A,
                                    // no row is ever skipped.
                                    if (d2.dataTable.Columns.Contains(dc.ColumnName) == false)
                                    {
                                        rowExists = false;
                                        break;
                                    }
                                    // Auto-increment columns are left out of the comparison
                                    // because their values come from the table, not from the data.
                                    if (dc.AutoIncrement == false)
                                    {
                                        if (dc.DataType == typeof(string))
                                        {
                                            // Strings are compared through ToString, so a DBNull
                                            // value and an empty string count as equal here.
                                            if (row[dc.ColumnName].ToString() != d2.dataTable.Rows[n][dc.ColumnName].ToString())
                                            {

                                                rowExists = false;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            if (!Equals(row[dc.ColumnName], d2.dataTable.Rows[n][dc.ColumnName]))
                                            {
                                                rowExists = false;
                                                break;
                                            }
                                        }
                                    }
                                }
                                // The first matching row in d1 is enough to skip the incoming row.
                                if (rowExists == true)
                                {
                                    break;
                                }
                            }
                        }
                        else if (skipSimilar == true)
                        {
                            rowExists = true;
                            for (int i = 0; i < d1.dataTable.Rows.Count; i++)
                            {
                                rowExists = true;
                                DataRow row = d1.dataTable.Rows[i];
                                foreach (DataColumn dc in d1.dataTable.Columns)
                                {
                                    if (d2.dataTable.Columns.Contains(dc.ColumnName) == false)
                                    {
                                        rowExists = false;
                                        break;
                                    }
                                    if (dc.AutoIncrement == false)
                                    {
                                        if (dc.DataType == typeof(string))
                                        {
                                            string st1 = row[dc.ColumnName].ToString().Trim();
                                            string st2 = d2.dataTable.Rows[n][dc.ColumnName].ToString().Trim();
                                            // The null checks always hold because ToString does
                                            // not return null, so this test is true exactly when
                                            // one trimmed value is empty and the other is not. In
                                            // that case the column is accepted as matching. For
                                            // example, "" against "Ann" passes with no encoding,
                                            // while "Ann" against "Anne" goes on to the phonetic
                                            // check.
                                            if (((st1 == "" && st2 != "" || st1 != "" && st2 == "") && (st1 != null || st2 == null) && (st1 == null || st2 != null)) == false)
                                            {

                                                m3.SetWord(st1);
                                                m3.Encode();
                                                String res1 = m3.GetMetaph();
                                                String res1a = m3.GetAlternateMetaph();
                                                m3.SetWord(st2);
                                                m3.Encode();
                                                String res2 = m3.GetMetaph();
                                                String res2a = m3.GetAlternateMetaph();
                                                // Only the primary Metaphone codes decide the match.
                                                if (res1 != res2)
                                                {
                                                    rowExists = false;
                                                    break;
                                                }
                                            }

                                        }
                                        else
                                        {
                                            if (!Equals(row[dc.ColumnName], d2.dataTable.Rows[n][dc.ColumnName]))
                                            {
                                                rowExists = false;
                                                break;
                                            }
                                        }
                                    }
                                }
                                if (rowExists == true)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    if (rowExists == false)
                    {
                        // The new row is appended at the end. Only columns present in both tables
                        // are filled, auto-increment columns are left for d1 to generate, and
                        // every other column stays at its default.
                        DataRow newRow = d1.dataTable.Rows.Add();
                        foreach (DataColumn dc in d2.dataTable.Columns)
                        {
                            if (d1.dataTable.Columns.Contains(dc.ColumnName))
                            {
                                if (dc.AutoIncrement == false)
                                {

                                    newRow[dc.ColumnName] = d2.dataTable.Rows[n][dc.ColumnName];
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Works like appendData, except that row n of d2 goes into row n of d1 when that row
        /// exists and a new row is added only past the end of d1. Values from d2 then overwrite
        /// d1's values in the columns they share.
        /// </summary>
        private void addSideBySide(DataSource d1, DataSource d2, bool skipExact, bool skipSimilar)
        {
            try
            {
                bool rowExists = false;
                for (int n = 0; n < d2.dataTable.Rows.Count; n++)
                {
                    if (d1.dataTable.Rows.Count > 0)
                    {
                        rowExists = false;
                        if (skipExact == true)
                        {
                            for (int m = 0; m < d1.dataTable.Rows.Count; m++)
                            {
                                rowExists = true;
                                DataRow row = d1.dataTable.Rows[m];
                                foreach (DataColumn dc in d1.dataTable.Columns)
                                {
                                    if (d2.dataTable.Columns.Contains(dc.ColumnName) == false)
                                    {
                                        rowExists = false;
                                        break;
                                    }
                                    if (dc.AutoIncrement == false)
                                    {
                                        // Unlike appendData, this exact check uses Equals for
                                        // string columns as well, so DBNull and an empty string do
                                        // not match here.
                                        if (!Equals(row[dc.ColumnName], d2.dataTable.Rows[n][dc.ColumnName]))
                                        {
                                            rowExists = false;
                                            break;
                                        }
                                    }
                                }
                                if (rowExists == true)
                                {
                                    break;
                                }
                            }
                        }
                        else if (skipSimilar == true)
                        {
                            rowExists = true;
                            for (int i = 0; i < d1.dataTable.Rows.Count; i++)
                            {
                                rowExists = true;
                                DataRow row = d1.dataTable.Rows[i];
                                foreach (DataColumn dc in d1.dataTable.Columns)
                                {
                                    if (d2.dataTable.Columns.Contains(dc.ColumnName) == false)
                                    {
                                        rowExists = false;
                                        break;
                                    }
                                    if (dc.AutoIncrement == false)
                                    {
                                        if (dc.DataType == typeof(string))
                                        {
                                            string st1 = row[dc.ColumnName].ToString().Trim();
                                            string st2 = d2.dataTable.Rows[n][dc.ColumnName].ToString().Trim();
                                            if (((st1 == "" && st2 != "" || st1 != "" && st2 == "") && (st1 != null || st2 == null) && (st1 == null || st2 != null)) == false)
                                            {

                                                m3.SetWord(st1);
                                                m3.Encode();
                                                String res1 = m3.GetMetaph();
                                                String res1a = m3.GetAlternateMetaph();
                                                m3.SetWord(st2);
                                                m3.Encode();
                                                String res2 = m3.GetMetaph();
                                                String res2a = m3.GetAlternateMetaph();
                                                if (res1 != res2)
                                                {
                                                    rowExists = false;
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (!Equals(row[dc.ColumnName], d2.dataTable.Rows[n][dc.ColumnName]))
                                            {
                                                rowExists = false;
                                                break;
                                            }
                                        }
                                    }
                                }
                                if (rowExists == true)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    // A d2 row that is found to be a duplicate is skipped entirely, so row n of d1
                    // keeps only what earlier sources wrote into it.
                    if (rowExists == false)
                    {
                        DataRow newRow;
                        if (n >= d1.dataTable.Rows.Count)
                        {

                            newRow = d1.dataTable.Rows.Add();

                        }
                        else
                        {
                            // Reuses the row at the same index instead of adding one, which is
                            // what lines the two sources up side by side.
                            newRow = d1.dataTable.Rows[n];
                        }
                        foreach (DataColumn dc in d2.dataTable.Columns)
                        {
                            if (d1.dataTable.Columns.Contains(dc.ColumnName))
                            {
                                if (dc.AutoIncrement == false)
                                {
                                    newRow[dc.ColumnName] = d2.dataTable.Rows[n][dc.ColumnName];
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Returns the index of the first other row in dataTable that matches rowToCheck on every
        /// listed column, or -1. rowToCheck itself is skipped by reference. Auto-increment columns
        /// are ignored, so an empty list, or a list of only auto-increment columns, matches any
        /// other row. An unknown column name leads to an exception, which also gives -1.
        /// </summary>
        private int rowHasDuplicate(DataTable dataTable, List<string> columnNames, DataRow rowToCheck, bool doPhonetic)
        {
            try
            {
                bool row = true;
                for (int n = 0; n < dataTable.Rows.Count; n++)
                {
                    if (dataTable.Rows[n] != rowToCheck)
                    {
                        row = true;
                        foreach (string c in columnNames)
                        {
                            DataColumn dc = dataTable.Columns[c];
                            if (dc.AutoIncrement == false)
                            {

                                if (dc.DataType == typeof(string))
                                {
                                    if (doPhonetic == false)
                                    {
                                        // Without phonetics, strings are compared through
                                        // ToString, so DBNull matches an empty string.
                                        if (rowToCheck[dc.ColumnName].ToString() != dataTable.Rows[n][dc.ColumnName].ToString())
                                        {

                                            row = false;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        string st1 = rowToCheck[dc.ColumnName].ToString().Trim();
                                        string st2 = dataTable.Rows[n][dc.ColumnName].ToString().Trim();
                                        // As in appendData, this is true exactly when one trimmed
                                        // value is empty and the other is not, and such a column
                                        // counts as a match without any encoding.
                                        if (((st1 == "" && st2 != "" || st1 != "" && st2 == "") && (st1 != null || st2 == null) && (st1 == null || st2 != null)) == false)
                                        {

                                            m3.SetWord(st1);
                                            m3.Encode();
                                            String res1 = m3.GetMetaph();
                                            String res1a = m3.GetAlternateMetaph();
                                            m3.SetWord(st2);
                                            m3.Encode();
                                            String res2 = m3.GetMetaph();
                                            String res2a = m3.GetAlternateMetaph();
                                            if (res1 != res2)
                                            {
                                                row = false;
                                                break;
                                            }
                                        }

                                    }
                                }
                                else
                                {
                                    if (!Equals(rowToCheck[dc.ColumnName], dataTable.Rows[n][dc.ColumnName]))
                                    {
                                        row = false;
                                        break;
                                    }
                                }
                            }
                        }
                        if (row == true)
                        {
                            return n;
                        }
                    }
                }
                return -1;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Returns the index of every row that has at least one other matching row, so both members
        /// of a pair are listed. If rows 0 and 2 match and row 1 matches neither, the result is [0,
        /// 2]. Each row is compared with every other row.
        /// </summary>
        public List<int> ListDuplicateRecords(DataSource ds, List<string> columnNames, bool matchPhonetic)
        {
            try
            {
                List<int> output = new List<int>();
                for (int n = 0; n < ds.dataTable.Rows.Count; n++)
                {
                    DataRow row = ds.dataTable.Rows[n];
                    int x = rowHasDuplicate(ds.dataTable, columnNames, row, matchPhonetic);
                    if (x > -1)
                    {
                        output.Add(n);
                    }
                }
                return output;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Checks the listed non-binary columns of one row for searchString and can replace what it
        /// finds. Without replace it returns at the first hit. With replace it goes through every
        /// column and returns true if any column changed. An exception returns false, and columns
        /// changed before the exception stay changed.
        /// </summary>
        private bool rowContainsString(DataRow rowToCheck, string searchString, string replaceWith, List<string> columnNames, bool doPhonetic, bool replace)
        {
            try
            {
                bool ret = false;
                foreach (string c in columnNames)
                {

                    if (rowToCheck.Table.Columns[c].DataType != typeof(byte[]))
                    {
                        if (doPhonetic == false)
                        {
                            // Plain search is a case-insensitive substring test done by
                            // upper-casing both strings.
                            if (rowToCheck[c].ToString().ToUpper().Contains(searchString.ToUpper()))
                            {
                                if (replace == false)
                                {
                                    return true;
                                }
                                else
                                {
                                    // The search text is regex-escaped so that characters such as
                                    // "." or "(" match literally, and every occurrence is replaced
                                    // whatever its case.
                                    rowToCheck[c] = CaseInsenstiveReplace(rowToCheck[c].ToString(), System.Text.RegularExpressions.Regex.Escape(searchString), replaceWith);
                                    ret = true;
                                }
                            }
                        }
                        else
                        {
                            if (replace == false)
                            {

                                string t = rowToCheck[c].ToString().Trim();
                                String encd = "";
                                // The value is split on single spaces, and the Metaphone code of
                                // each word is joined into one string with a trailing space after
                                // each code.
                                string[] words = t.Split(' ');
                                foreach (string tt in words)
                                {

                                    m3.SetWord(tt);
                                    m3.Encode();
                                    String res1 = m3.GetMetaph();
                                    encd += res1 + " ";
                                }

                                string searchWord;
                                searchWord = searchString;
                                // The whole search string is encoded as one word, even if it
                                // contains spaces.
                                m3.SetWord(searchWord);
                                m3.Encode();
                                String res2 = m3.GetMetaph();

                                // This is a substring test on the joined codes, so it also
                                // succeeds when the search code is only part of one word's code.
                                if (encd.Contains(res2))
                                {
                                    return true;
                                }
                            }
                            else
                            {

                                string searchWord;
                                searchWord = searchString;
                                m3.SetWord(searchWord);
                                m3.Encode();
                                String res2 = m3.GetMetaph();
                                string s = rowToCheck[c].ToString().Trim();
                                string[] words = s.Split(' ');
                                bool found = false;
                                for (int w = 0; w < words.Length; w++)
                                {
                                    string tt = words[w];
                                    m3.SetWord(tt);
                                    m3.Encode();
                                    String res1 = m3.GetMetaph();
                                    // A phonetic replace swaps whole words whose code equals the
                                    // search code.
                                    if (res1 == res2)
                                    {
                                        words[w] = replaceWith;
                                        found = true;
                                        ret = true;
                                    }
                                }
                                if (found)
                                {
                                    // The rejoined text is written back only if some word changed;
                                    // it uses single spaces and has no leading or trailing spaces,
                                    // because the value was trimmed before the split.
                                    s = string.Join(" ", words);
                                    rowToCheck[c] = s;
                                }
                            }
                        }
                    }

                }

                return ret;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Returns the indexes of the rows where rowContainsString succeeds. With replace true, the
        /// matching rows of ds.dataTable are changed in place as they are found. Returns null if an
        /// exception escapes.
        /// </summary>
        public List<int> ListSearchRecords(DataSource ds, string searchString, string replaceWith, List<string> columnNames, bool matchPhonetic, bool replace)
        {
            try
            {

                List<int> output = new List<int>();
                for (int n = 0; n < ds.dataTable.Rows.Count; n++)
                {
                    DataRow row = ds.dataTable.Rows[n];
                    if (rowContainsString(row, searchString, replaceWith, columnNames, matchPhonetic, replace))
                    {
                        output.Add(n);
                    }
                }
                return output;
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// oldValue is treated as a regex pattern, so callers that want literal text must escape it
        /// first, as rowContainsString does. newValue is a .NET replacement pattern, so "$"
        /// sequences in it are read as substitutions. Multiline only changes how ^ and $ match.
        /// </summary>
        public static string CaseInsenstiveReplace(string originalString, string oldValue, string newValue)
        {
            System.Text.RegularExpressions.Regex regEx = new System.Text.RegularExpressions.Regex(oldValue, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline);
            return regEx.Replace(originalString, newValue);
        }
        public class StringHandling
        {
            /// <summary>
            /// Decodes a Base64 string into bytes, which is the reverse of GetString. Input that is
            /// not valid Base64 throws a FormatException.
            /// </summary>
            public static byte[] GetBytes(String str)
            {
                return Convert.FromBase64String(str);
            }
            /// <summary>
            /// Encodes the bytes as Base64, so GetBytes(GetString(b)) gives back the same bytes.
            /// </summary>
            public static String GetString(byte[] bytes)
            {
                return Convert.ToBase64String(bytes);
            }

            /// <summary>
            /// Path.GetTempFileName creates a unique empty file; deleting it leaves a path that no
            /// file currently uses. Returns an empty string if either step fails.
            /// </summary>
            public String GenerateTempFileName()
            {
                try
                {
                    string tempFile = Path.GetTempFileName();
                    File.Delete(tempFile);
                    return tempFile;
                }
                catch
                {
                    return "";
                }
            }

        }

    }
}
