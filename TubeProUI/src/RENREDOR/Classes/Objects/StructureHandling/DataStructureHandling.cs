/*
 * Converts between the column-type vocabularies the program uses and exports an in-memory DataSet
 * into a new Access database file. Four switch methods map Access type names to Jet CREATE TABLE
 * keywords, property types to display strings and back, and property types to the CLR types a
 * DataColumn would hold; each falls back to a text type for anything unlisted. TableExists looks
 * up a table name in an open OleDb connection's schema. ExportDatasetToMDB creates the file with
 * ADOX, then issues one CREATE TABLE per DataTable and one parameterized INSERT per row over a
 * single connection that it closes at the end. The methods hold no state and don't call one
 * another.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Data;

namespace RENREDOR.Classes.Objects.StructureHandling
{
    public class DataStructureHandling
    {
        /// <summary>
        /// Maps an Access field-type name, matched case-insensitively, to the keyword Jet expects
        /// in CREATE TABLE. For example, "Date/Time" becomes DATETIME and "Number (FieldSize= Long
        /// Integer)" becomes LONG. The spacing must match exactly, including the space after '=';
        /// any unmatched name, such as "Hyperlink", yields VARCHAR, and a null name throws.
        /// </summary>
        public string GetCREATETABLEDataTypeName(string dataName)
        {
            switch (dataName.ToUpper())
            {
                case "BIGBINARY[1]":
                    return "LONGBINARY";
                case "BINARY":
                    return "BINARY";
                case "BIT":
                    return "BIT";
                case "COUNTER":
                    return "COUNTER";
                case "CURRENCY":
                    return "CURRENCY";
                case "DATE/TIME":
                    return "DATETIME";
                case "GUID":
                    return "GUID";
                case "LONG BINARY":
                    return "LONGBINARY";
                case "LONG TEXT":
                    return "LONGTEXT";
                // Memo and Long Text are one Jet type, so both map to LONGTEXT; OLE and both
                // long-binary spellings likewise share LONGBINARY.
                case "MEMO":
                    return "LONGTEXT";
                case "NUMBER (FIELDSIZE= SINGLE)":
                    return "SINGLE";
                case "NUMBER (FIELDSIZE= DOUBLE)":
                    return "DOUBLE";
                case "NUMBER (FIELDSIZE= BYTE)":
                    // A Jet byte is unsigned and a Jet Integer is 16-bit, so these two map to
                    // UNSIGNED BYTE and SHORT rather than to the names the Access designer shows.
                    return "UNSIGNED BYTE";
                case "NUMBER (FIELDSIZE= INTEGER)":
                    return "SHORT";
                case "NUMBER (FIELDSIZE= LONG INTEGER)":
                    return "LONG";
                case "NUMERIC":
                    return "NUMERIC";
                case "OLE":
                    return "LONGBINARY";
                case "TEXT":
                case "STRING":
                    return "VARCHAR";
                case "VARBINARY":
                    return "VARBINARY";
            }
            return "VARCHAR";
        }

        /// <summary>
        /// Gives the stored display name for a property type. It mirrors GetColumnType except that
        /// AutoList gets a space ("Auto List"). Types without a case, such as AutoIncNumber and
        /// BoundDataSourceSelector, come out as "Text", so they don't survive a round trip through
        /// GetColumnType.
        /// </summary>
        public string GetColumnTypeString(GUI.CustomProperty.PropertyType type)
        {
            switch (type)
            {
                case GUI.CustomProperty.PropertyType.Point:
                    return "Point";
                case GUI.CustomProperty.PropertyType.Text:
                    return "Text";
                case GUI.CustomProperty.PropertyType.Number:
                    return "Number";
                case GUI.CustomProperty.PropertyType.List:
                    return "List";
                case GUI.CustomProperty.PropertyType.AutoList:
                    return "Auto List";
                case GUI.CustomProperty.PropertyType.Category:
                    return "Category";
                case GUI.CustomProperty.PropertyType.Date:
                    return "Date";
                case GUI.CustomProperty.PropertyType.DateTime:
                    return "DateTime";
                case GUI.CustomProperty.PropertyType.Time:
                    return "Time";
                case GUI.CustomProperty.PropertyType.Image:
                    return "Image";
                case GUI.CustomProperty.PropertyType.Color:
                    return "Color";
                case GUI.CustomProperty.PropertyType.Hyperlink:
                    return "Hyperlink";
                case GUI.CustomProperty.PropertyType.YesNo:
                    return "YesNo";
                case GUI.CustomProperty.PropertyType.Formula:
                    return "Formula";
                case GUI.CustomProperty.PropertyType.Boolean:
                    return "Boolean";
                case GUI.CustomProperty.PropertyType.DataSourceSelector:
                    return "DataSourceSelector";
                case GUI.CustomProperty.PropertyType.DataSourceColumnList:
                    return "DataSourceColumnList";
                case GUI.CustomProperty.PropertyType.Attachment:
                    return "Attachment";
                case GUI.CustomProperty.PropertyType.Parameter:
                    return "Parameter";
                case GUI.CustomProperty.PropertyType.Feet:
                    return "Feet";
                case GUI.CustomProperty.PropertyType.Meters:
                    return "Meters";
            }
            return "Text";
        }

        /// <summary>
        /// Parses a stored type name back into a PropertyType, case-sensitively. Several aliases
        /// collapse onto one type: "AutoIncNumber" gives Number, "Heading" gives Category,
        /// "Picture" gives Image and "Calculated" gives Formula, so GetColumnTypeString writes them
        /// back under the canonical name. Anything unrecognised, including lower-case "text", falls
        /// to Text.
        /// </summary>
        public GUI.CustomProperty.PropertyType GetColumnType(string typeName)
        {
            switch (typeName)
            {
                case "Text":
                    return GUI.CustomProperty.PropertyType.Text;
                case "Number":
                case "AutoIncNumber":
                    return GUI.CustomProperty.PropertyType.Number;
                case "List":
                    return GUI.CustomProperty.PropertyType.List;
                case "Auto List":
                    return GUI.CustomProperty.PropertyType.AutoList;
                case "Category":
                case "Heading":
                    return GUI.CustomProperty.PropertyType.Category;
                case "Date":
                    return GUI.CustomProperty.PropertyType.Date;
                case "DateTime":
                    return GUI.CustomProperty.PropertyType.DateTime;
                case "Time":
                    return GUI.CustomProperty.PropertyType.Time;
                case "Picture":
                case "Image":
                    return GUI.CustomProperty.PropertyType.Image;
                case "Color":
                    return GUI.CustomProperty.PropertyType.Color;
                case "Hyperlink":
                    return GUI.CustomProperty.PropertyType.Hyperlink;
                case "YesNo":
                    return GUI.CustomProperty.PropertyType.YesNo;
                case "Boolean":
                    return GUI.CustomProperty.PropertyType.Boolean;
                case "Calculated":
                    return GUI.CustomProperty.PropertyType.Formula;
                case "DataSourceSelector":
                    return GUI.CustomProperty.PropertyType.DataSourceSelector;
                case "BoundDataSourceSelector":
                    return GUI.CustomProperty.PropertyType.BoundDataSourceSelector;
                case "DataSourceColumnList":
                    return GUI.CustomProperty.PropertyType.DataSourceColumnList;
                case "Formula":
                    return GUI.CustomProperty.PropertyType.Formula;
                case "Attachment":
                    return GUI.CustomProperty.PropertyType.Attachment;
                case "Parameter":
                    return GUI.CustomProperty.PropertyType.Parameter;
                case "Point":
                    return GUI.CustomProperty.PropertyType.Point;
                case "Feet":
                    return GUI.CustomProperty.PropertyType.Feet;
                case "Meters":
                    return GUI.CustomProperty.PropertyType.Meters;
                default:
                    return GUI.CustomProperty.PropertyType.Text;
            }
        }

        /// <summary>
        /// Chooses the CLR type for a DataColumn holding a property of this type. Only
        /// AutoIncNumber (Int32), Number (Double), Image and Attachment (byte arrays) and Color get
        /// non-string types. Dates, yes/no values, formulas, points and every type without a case
        /// are held as strings.
        /// </summary>
        public Type GetColumnDBTypeOf(GUI.CustomProperty.PropertyType type)
        {
            switch (type)
            {
                case GUI.CustomProperty.PropertyType.AutoIncNumber:
                    return typeof(Int32);
                case GUI.CustomProperty.PropertyType.Text:
                    return typeof(String);
                case GUI.CustomProperty.PropertyType.Number:
                    return typeof(Double);
                case GUI.CustomProperty.PropertyType.List:
                case GUI.CustomProperty.PropertyType.AutoList:
                    return typeof(String);
                case GUI.CustomProperty.PropertyType.Category:
                    return typeof(String);
                case GUI.CustomProperty.PropertyType.Date:
                    return typeof(String);
                case GUI.CustomProperty.PropertyType.Image:
                    return typeof(System.Byte[]);
                case GUI.CustomProperty.PropertyType.Attachment:
                    return typeof(System.Byte[]);
                case GUI.CustomProperty.PropertyType.Color:
                    return typeof(System.Drawing.Color);
                case GUI.CustomProperty.PropertyType.Hyperlink:
                    return typeof(String);
                case GUI.CustomProperty.PropertyType.YesNo:
                    return typeof(String);
                case GUI.CustomProperty.PropertyType.Formula:
                    return typeof(string);
                case GUI.CustomProperty.PropertyType.Point:
                    return typeof(string);
            }
            return typeof(String);
        }

        /// <summary>
        /// Looks for an exact, case-sensitive match in the third column of the connection's Tables
        /// schema, which for OleDb is TABLE_NAME. The connection must already be open; any
        /// exception, such as one from a closed or null connection, returns false just as a missing
        /// table does.
        /// </summary>
        public bool TableExists(string TableName, System.Data.OleDb.OleDbConnection _cnn)
        {
            bool FoundIt = false;
            try
            {
                DataTable dt = _cnn.GetSchema("Tables");
                foreach (DataRow row in dt.Rows)
                {
                    if (row.ItemArray[2].ToString() == TableName)
                    {
                        FoundIt = true;
                        break;
                    }
                }
                return FoundIt;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Exports a DataSet to a Microsoft Access MDB file. This method creates the
        /// MDB file and creates every DataTable of the DataSet as a table under the 
        /// MDB file, then inserts all of its rows.
        /// The column data-types are determined by the data type of each DataColumn.
        /// 
        /// This method requires ADOX to be referenced from your app.
        /// </summary>
        /// <param name="strDirectory">The file path for where you want the Access MDB</param>
        /// <param name="dtt">The tables to write into the MDB</param>
        public void ExportDatasetToMDB(string strDirectory, DataSet dtt)
        {
            // tabname is declared outside the try so that the error message can name the table
            // being written when the failure happened.
            string tabname = "";
            System.Data.OleDb.OleDbCommand cmdd1;
            string ColName, ColType, ColNamec, ColTypem;
            System.Data.OleDb.OleDbConnection _cnn = null;
            try
            {
                #region Create the MDB file
                // Catalog.Create makes the new database file; if a file already exists at the
                // path, the call fails and nothing is exported.
                ADOX.Catalog cat = new ADOX.Catalog();
                string dataSource = "provider=Microsoft.Jet.OleDb.4.0;Data Source=" + strDirectory;
                cat.Create(dataSource);
                #endregion

                // A separate OleDb connection runs the DDL and all inserts. It is opened once for
                // every table and closed in finally.
                _cnn = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + strDirectory);
                _cnn.Open();
                foreach (DataTable dt in dtt.Tables)
                {

                    #region CREATE TABLE VARIABLES
                    
                    tabname = dt.TableName;
                    System.Text.StringBuilder sqlCreate = new System.Text.StringBuilder();
                    #endregion

                    #region INSERT INTO VARIABLES
                    // ival counts the columns already added to the CREATE statement, so a comma
                    // goes before every column except the first.
                    int ival = 0;
                    System.Text.StringBuilder sqlInsertInto = new System.Text.StringBuilder();
                    System.Text.StringBuilder sqlInsertIntoStart = new System.Text.StringBuilder();
                    System.Text.StringBuilder sqlInsertIntoEnd = new System.Text.StringBuilder();
                    #endregion

                    #region Build the CREATE... the INSERT INTOs. Create the Table in the MDB.
                    // Only ']' is replaced in the table name, because it would end the bracketed
                    // identifier early; other characters are kept inside the brackets.
                    sqlCreate.Append("create table [" + tabname.Replace("]", "_") + "] (");//so it can accept odd column names.
                    // For each column, a sanitized name and a Jet type are appended to the CREATE
                    // statement, and the name is appended to both halves of the INSERT. For
                    // example, a DateTime column "Start Date (UTC)" adds [Start_Date__UTC_]
                    // datetime.
                    foreach (DataColumn dc in dt.Columns)
                    {
                        if (ival != 0)
                        {
                            sqlCreate.Append(", ");    //For successive columns...
                        }
                        #region Data type greater mapping for Access
                        //I didn't copiously research this. Google Access DataTypes to be sure.

                        //////////////////////////////////////////////////////////
                        /////// The real meat in the work for type conversion...
                        ColNamec = dc.ColumnName.Replace("/", "_").Replace("\\", "_").Replace("(", "_").Replace(")", "_").Replace(" ", "_").Replace("#", "_").Replace("+", "_").Replace("-", "_").Replace("@", "_").Replace(".", "_").Replace("]", "_");
                        // The lower-cased CLR type name, such as int32 or string, is rewritten
                        // below into a Jet type name.
                        ColTypem = dc.DataType.Name.ToString().Trim().ToLower(); 
                        if (ColTypem.Equals(""))
                        {
                            throw (new System.ArgumentException("DataType Empty"));
                        }
                        else
                        {
                            
                            // The checks run one after another on the same variable, and each new
                            // value matches no later check, so at most one applies. Types not
                            // listed, such as guid or byte, keep their lower-cased CLR name as the
                            // Jet type, and decimal loses its exactness by becoming Double.
                            if (ColTypem.Equals("int32"))
                            { ColTypem = "Number"; }
                            if (ColTypem.Equals("int64"))
                            { ColTypem = "Number"; }
                            if (ColTypem.Equals("int16"))
                            { ColTypem = "Number"; }
                            if (ColTypem.Equals("float"))
                            { ColTypem = "float"; }
                            if (ColTypem.Equals("single"))
                            { ColTypem = "float"; }
                            if (ColTypem.Equals("double"))
                            { ColTypem = "Double"; }
                            if (ColTypem.Equals("decimal"))
                            { ColTypem = "Double"; }
                            // Strings become memo (long text), so string values aren't held to
                            // Jet's 255-character TEXT limit.
                            if (ColTypem.Equals("string"))
                            { ColTypem = "memo"; }
                            if (ColTypem.Equals("boolean"))
                            { ColTypem = "Bit"; }
                            if (ColTypem.Equals("datetime"))
                            { ColTypem = "datetime"; }
                            // Byte arrays become Image, which Jet treats as its long binary type.
                            if (ColTypem.Equals("byte[]"))
                            { ColTypem = "Image"; }

                        }
                        /////// The real meat in the work for type conversion...,
                        #endregion
                        sqlCreate.Append("[" + ColNamec + "] " + ColTypem);//THIS help for my mapping and what not...
                        ival++;
                        
                        // The column list uses the bracketed name and the values list uses @ plus
                        // the lower-cased name, for example [Start_Date__UTC_] and
                        // @start_date__utc_. Jet's OleDb provider binds parameters by position,
                        // not by name, so only the order of the Parameters.Add calls below has to
                        // follow the column order.
                        sqlInsertIntoStart.Append("[" + ColNamec + "]");
                        sqlInsertIntoEnd.Append("@" + ColNamec.ToLower());//@date1...
                        // Comparing against the last column object puts a separator after every
                        // column except the last.
                        if (dc != dt.Columns[dt.Columns.Count - 1])//Not for the last  one... in the list, coming up.
                        {
                            sqlInsertIntoStart.Append(", ");//for successive columns.
                            sqlInsertIntoEnd.Append(", ");
                        }

                    }//End of column loop

                    sqlCreate.Append(")");//last bracket
                    System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(sqlCreate.ToString(), _cnn);
                    // The table is created before any of its rows are inserted; a CREATE failure
                    // ends the export for this table and all later ones.
                    cmd.ExecuteNonQuery();//Execute the CREATE TABLE.
                    #endregion

                    #region Create the Beginning of the Insert Statements.
                    // The INSERT text is built once per table and reused for every row, in the
                    // form insert into [T] ([A], [B]) values (@a, @b).
                    sqlInsertInto.Append("insert into [" + tabname.Replace("]", "_") + "] (");
                    sqlInsertInto.Append(sqlInsertIntoStart.ToString() + ") ");
                    sqlInsertInto.Append("values (");
                    sqlInsertInto.Append(sqlInsertIntoEnd.ToString() + ") ");//@date1
                    #endregion

                    foreach (System.Data.DataRow dr in dt.Rows)//For every row, run the insert statement with its values...
                    {

                        // Each row gets a new command, so its parameter list starts empty and is
                        // filled in column order to line up with the placeholders.
                        cmdd1 = new System.Data.OleDb.OleDbCommand(sqlInsertInto.ToString(), _cnn);
                        foreach (DataColumn dc in dt.Columns)
                        {
                            ColName = dc.ColumnName;
                            // This name is lower-cased and keeps ']', so it can differ from the
                            // placeholder text; it only labels the parameter, since binding is by
                            // position.
                            ColNamec = dc.ColumnName.ToLower().Replace("/", "_").Replace("\\", "_").Replace("(", "_").Replace(")", "_").Replace(" ", "_").Replace("#", "_").Replace("-", "_").Replace("+", "_").Replace("@", "_").Replace(".", "_");//rename...
                            
                            ColType = dc.DataType.Name.ToString().Trim().ToLower(); 
                            // Substring(0, 3) needs type names of at least 3 characters, and every
                            // CLR type name qualifies. A type matching no prefix, such as "guid"
                            // or "uint32", gets a parameter typed from its value.
                            if (ColType.Substring(0, 3) == "str")
                            {
                                // DBNull.ToString() is empty, so null cells become DBNull.Value.
                                // An empty string takes the same path, so empty text is stored as
                                // NULL.
                                if (dr[ColName].ToString() != "")
                                {
                                    cmdd1.Parameters.Add("@" + ColNamec.Trim(), System.Data.OleDb.OleDbType.LongVarWChar).Value = dr[ColName];
                                }
                                else
                                {
                                    cmdd1.Parameters.Add("@" + ColNamec.Trim(), System.Data.OleDb.OleDbType.LongVarWChar).Value = System.DBNull.Value;
                                }
                            }
                            else if (ColType.Substring(0, 3) == "dat")
                            {
                                if (dr[ColName].ToString() != "")
                                {
                                    cmdd1.Parameters.Add("@" + ColNamec.Trim(), System.Data.OleDb.OleDbType.Date).Value = dr[ColName];
                                }
                                else
                                {
                                    cmdd1.Parameters.Add("@" + ColNamec.Trim(), System.Data.OleDb.OleDbType.Date).Value = System.DBNull.Value;
                                }
                            }
                            else if (ColType.Substring(0, 3) == "byt")
                            {
                                // A byte array's ToString is its type name, which is never empty,
                                // so a non-null binary value is always bound as given.
                                if (dr[ColName].ToString() != "")
                                {
                                    cmdd1.Parameters.Add("@" + ColNamec.Trim(), System.Data.OleDb.OleDbType.LongVarBinary).Value = dr[ColName];
                                }
                                else
                                {
                                    cmdd1.Parameters.Add("@" + ColNamec.Trim(), System.Data.OleDb.OleDbType.LongVarBinary).Value = System.DBNull.Value;
                                }
                            }
                            else if (ColType.Substring(0, 3) == "int")
                            {
                                // Every integer width from int16 to int64 is bound as a Double
                                // parameter; unsigned types start with "uin" and so fall to the
                                // last branch.
                                if (dr[ColName].ToString() != "")
                                {
                                    cmdd1.Parameters.Add("@" + ColNamec.Trim(), System.Data.OleDb.OleDbType.Double).Value = dr[ColName];
                                }
                                else
                                {
                                    cmdd1.Parameters.Add("@" + ColNamec.Trim(), System.Data.OleDb.OleDbType.Double).Value = System.DBNull.Value;
                                }
                            }
                            else if (ColType.Substring(0, 3) == "boo")
                            {
                                if (dr[ColName].ToString() != "")
                                {
                                    cmdd1.Parameters.Add("@" + ColNamec.Trim(), System.Data.OleDb.OleDbType.Boolean).Value = dr[ColName];
                                }
                                else
                                {
                                    cmdd1.Parameters.Add("@" + ColNamec.Trim(), System.Data.OleDb.OleDbType.Boolean).Value = System.DBNull.Value;
                                }
                            }
                            else if ((ColType.Substring(0, 3) == "flo") || (ColType.Substring(0, 3) == "sin"))
                            {
                                // Single values are bound as Double, which widens them without
                                // loss.
                                if (dr[ColName].ToString() != "")
                                {
                                    cmdd1.Parameters.Add("@" + ColNamec.Trim(), System.Data.OleDb.OleDbType.Double).Value = dr[ColName];
                                }
                                else
                                {
                                    cmdd1.Parameters.Add("@" + ColNamec.Trim(), System.Data.OleDb.OleDbType.Double).Value = System.DBNull.Value;
                                }
                            }
                            else if (ColType.Substring(0, 3) == "dou")
                            {
                                if (dr[ColName].ToString() != "")
                                {
                                    cmdd1.Parameters.Add("@" + ColNamec.Trim(), System.Data.OleDb.OleDbType.Double).Value = dr[ColName];
                                }
                                else
                                {
                                    cmdd1.Parameters.Add("@" + ColNamec.Trim(), System.Data.OleDb.OleDbType.Double).Value = System.DBNull.Value;
                                }
                            }
                            else if (ColType.Substring(0, 3) == "dec")
                            {
                                if (dr[ColName].ToString() != "")
                                {
                                    // Decimal values go in as Decimal parameters even though the
                                    // column was created as Double.
                                    cmdd1.Parameters.Add("@" + ColNamec.Trim(), System.Data.OleDb.OleDbType.Decimal).Value = dr[ColName];
                                }
                                else
                                {
                                    cmdd1.Parameters.Add("@" + ColNamec.Trim(), System.Data.OleDb.OleDbType.Decimal).Value = System.DBNull.Value;
                                }
                            }
                            else
                            {
                                // Any other type, such as guid or char, gets a parameter whose
                                // OleDb type is inferred from the value; DBNull is passed through
                                // as it is.
                                cmdd1.Parameters.AddWithValue("@" + ColNamec.Trim(), dr[ColName]);
                            }

                        }

                        // Each row is its own statement with no transaction, so rows already
                        // inserted stay in the file if a later row fails.
                        cmdd1.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure stops the whole export and is shown to the user as the current table
                // name plus the exception message instead of being thrown. Tables and rows written
                // before the failure remain in the file.
                System.Windows.Forms.MessageBox.Show(tabname + ":" + ex.Message);
            }
            finally
            {
                // Closing in finally releases the file even after a failure; _cnn is still null if
                // Catalog.Create threw first.
                if (_cnn != null)
                    _cnn.Close();
            }
        }

    }
}
