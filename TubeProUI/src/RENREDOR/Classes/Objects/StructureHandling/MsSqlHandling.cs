/*
 * Mirrors in-memory DataTables as SQL Server tables and keeps a registry table,
 * DMSSYSDATASTRUCTURES, that stores one row of binary structure data per logical table name in
 * TABLENAME. Logical names become SQL names through getDMSName, which adds "Dms" unless the name
 * already starts with DMSSYS. Column names pass through dbColumnName and are often bracketed by
 * quoteName. Creating, dropping and renaming a table touch both the data table and its registry
 * row, so the two stay keyed by the same unprefixed name. Most methods catch exceptions, record
 * the message in LastError and return false or null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace RENREDOR.Classes.Objects.StructureHandling
{
    public class MsSqlHandling
    {
        /// <summary>
        /// Message of the last caught exception. It is never cleared on success, so it is only
        /// meaningful right after a call has reported failure. ListSqlDataTables and GetSqlRecord
        /// do not set it.
        /// </summary>
        public string LastError = "";

        /// <summary>
        /// Builds one CREATE TABLE statement. It starts with an identity ID primary key and adds
        /// one column per DataColumn, typed from the lowercased .NET type name. Type names not in
        /// the list pass through unchanged as the SQL type. Example: table "Tubes" with string
        /// column "Part No." gives CREATE TABLE [DmsTubes] (ID INT NOT NULL IDENTITY(1,1) PRIMARY
        /// KEY, [Part_No_] NVARCHAR(500)).
        /// </summary>
        public bool CreateSqlTable(SqlConnection connection, DataTable dataTable)
        {
            try
            {
                var SqlCreateCmdString = "ID INT NOT NULL IDENTITY(1,1) PRIMARY KEY, ";

                foreach (DataColumn col in dataTable.Columns)
                {
                    // This check is case-insensitive on the raw name. The checks below are
                    // case-sensitive and apply to the sanitized name.
                    if (col.ColumnName.ToUpper() == "ID") continue; //already added
                    col.DataType.Name.ToString().Trim().ToLower();
                    string columnName = dbColumnName(col.ColumnName);

                    if (columnName == "Index") continue;
                    if (columnName == "ID") continue;

                    var datatype = col.DataType.Name.ToString().Trim().ToLower();
                    // An empty type name throws on purpose, so the catch reports it through
                    // LastError.
                    if (datatype.Equals("")) throw new ArgumentException("DataType Empty");
                    if (datatype.Equals("int32")) datatype = "INTEGER";
                    if (datatype.Equals("int64")) datatype = "INTEGER";
                    if (datatype.Equals("int16")) datatype = "INTEGER";
                    if (datatype.Equals("float")) datatype = "FLOAT";
                    if (datatype.Equals("single")) datatype = "FLOAT";
                    if (datatype.Equals("double")) datatype = "FLOAT";
                    if (datatype.Equals("decimal")) datatype = "FLOAT";
                    if (datatype.Equals("string")) datatype = "NVARCHAR(500)";
                    if (datatype.Equals("boolean")) datatype = "TINYINT";
                    if (datatype.Equals("datetime")) datatype = "DATETIME";
                    if (datatype.Equals("byte[]")) datatype = "IMAGE";
                    SqlCreateCmdString = SqlCreateCmdString + quoteName(columnName) + " " + datatype;
                    SqlCreateCmdString += ", ";
                }
                // Each column adds a trailing ", ". Trim removes the space and the next step drops
                // the comma. With no extra columns, only the ID definition remains.
                SqlCreateCmdString = SqlCreateCmdString.Trim();
                if (SqlCreateCmdString.EndsWith(","))
                {
                    SqlCreateCmdString = SqlCreateCmdString.Remove(SqlCreateCmdString.Length - 1);
                }

                // The identity ID defined above is what the update and delete commands built by
                // SqlCommandBuilder rely on as the key.
                new SqlCommand("CREATE TABLE " + quoteName(getDMSName(dataTable.TableName)) + " (" + SqlCreateCmdString + ")", connection).ExecuteNonQuery();


                return true;
            }
            catch (Exception e) { LastError = e.Message; return false; }
        }


        /// <summary>
        /// Adds a single column to an existing table with the same type mapping as CreateSqlTable.
        /// If the sanitized name is Index or ID, no column definition is appended after ADD.
        /// </summary>
        public bool AddSqlColumn(SqlConnection connection, DataColumn col)
        {
            try
            {
                col.DataType.Name.ToString().Trim().ToLower();
                string colCreateCmdString = "";
                string ColName = dbColumnName(col.ColumnName);

                if (ColName != "Index" && ColName != "ID")
                {
                    var datatype = col.DataType.Name.ToString().Trim().ToLower();
                    if (datatype.Equals("")) throw new ArgumentException("DataType Empty");
                    if (datatype.Equals("int32")) datatype = "INTEGER";
                    if (datatype.Equals("int64")) datatype = "INTEGER";
                    if (datatype.Equals("int16")) datatype = "INTEGER";
                    if (datatype.Equals("float")) datatype = "FLOAT";
                    if (datatype.Equals("single")) datatype = "FLOAT";
                    if (datatype.Equals("double")) datatype = "FLOAT";
                    if (datatype.Equals("decimal")) datatype = "FLOAT";
                    if (datatype.Equals("string")) datatype = "NVARCHAR(500)";
                    if (datatype.Equals("boolean")) datatype = "TINYINT";
                    if (datatype.Equals("datetime")) datatype = "DATETIME";
                    if (datatype.Equals("byte[]")) datatype = "IMAGE";
                    colCreateCmdString = colCreateCmdString + quoteName(ColName) + " " + datatype;
                }


                colCreateCmdString = colCreateCmdString.Trim();
                if (colCreateCmdString.EndsWith(","))
                {
                    colCreateCmdString = colCreateCmdString.Remove(colCreateCmdString.Length - 1);
                }

                // The table is located through the DataColumn's owning DataTable, so the column
                // must already belong to a table.
                new SqlCommand("ALTER TABLE " + quoteName(getDMSName(col.Table.TableName)) + " ADD " + colCreateCmdString, connection).ExecuteNonQuery();

                return true;
            }
            catch (Exception e) { LastError = e.Message; return false; }
        }

        public bool RenameSqlColumn(SqlConnection connection, string tableName, string currentColumnName, string newColumnName)
        {
            try
            {
                SqlCommand cmd = new SqlCommand("sp_rename", connection);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@objname", getDMSName(tableName) + "." + dbColumnName(currentColumnName));
                cmd.Parameters.AddWithValue("@newname", dbColumnName(newColumnName));
                cmd.Parameters.AddWithValue("@objtype", "COLUMN");
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception e) { LastError = e.Message; return false; }
        }

        public bool DeleteSqlColumn(SqlConnection connection, string tableName, string columnName)
        {
            try
            {
                // Here only the column name is bracketed; the table name is used exactly as
                // getDMSName returns it.
                new SqlCommand("ALTER TABLE " + getDMSName(tableName) + " DROP COLUMN " + quoteName(dbColumnName(columnName)), connection).ExecuteNonQuery();
                return true;
            }
            catch (Exception e)
            {
                LastError = e.Message;
                return false;
            }
        }

        /// <summary>
        /// The prefix check is case-insensitive. Example: "dmssysX" is returned unchanged, "Tubes"
        /// becomes "DmsTubes", and "DmsTubes" becomes "DmsDmsTubes".
        /// </summary>
        private string getDMSName(string tableName)
        {
            if (tableName.ToUpper().StartsWith("DMSSYS")) return tableName;
            else return "Dms" + tableName;
        }

        /// <summary>
        /// Doubles any closing bracket so the name stays one identifier: "a]b" becomes "[a]]b]".
        /// </summary>
        private static string quoteName(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// The name a column gets in its SQL Server table: / \ ( ) space # + - @ and . become _.
        /// </summary>
        private static string dbColumnName(string name)
        {
            // The mapping cannot be reversed and can merge names. "A-B", "A B" and "A_B" all
            // become "A_B", so such DataTable columns collide in SQL.
            return name
                .Replace("/", "_")
                .Replace("\\", "_")
                .Replace("(", "_")
                .Replace(")", "_")
                .Replace(" ", "_")
                .Replace("#", "_")
                .Replace("+", "_")
                .Replace("-", "_")
                .Replace("@", "_")
                .Replace(".", "_");
        }

        /// <summary>
        /// Writes the pending changes of the caller's DataTable to its Dms table. The optional
        /// selectStatement is appended after the table name, for example a WHERE clause.
        /// </summary>
        public bool UpdateSqlDataTable(SqlConnection cn, DataTable dataTable, string selectStatement, bool excludeDuplicates = false)
        {
            try
            {
                DataSet ds = new DataSet();
                SqlDataAdapter sqlda;
                if (string.IsNullOrEmpty(selectStatement))
                {
                    sqlda = new SqlDataAdapter("select * from " + getDMSName(dataTable.TableName), cn);
                }
                else
                {
                    sqlda = new SqlDataAdapter("select * from " + getDMSName(dataTable.TableName) + " " + selectStatement, cn);
                }
                // This fill only gives the adapter a schema to derive commands from. The filled
                // rows are not what gets saved.
                sqlda.Fill(ds, getDMSName(dataTable.TableName));

                // SqlCommandBuilder can build update and delete commands only when the selected
                // columns include a primary key or unique column.
                SqlCommandBuilder cb = new SqlCommandBuilder(sqlda);
                sqlda.UpdateCommand = cb.GetUpdateCommand();
                sqlda.InsertCommand = cb.GetInsertCommand();
                sqlda.DeleteCommand = cb.GetDeleteCommand();
                // Each row's RowState in the caller's table decides which rows are inserted,
                // updated or deleted.
                sqlda.Update(dataTable);

                return true;
            }
            catch (Exception e) { LastError = e.Message; return false; }
        }

        /// <summary>
        /// Upserts the registry row for the given logical (unprefixed) name. A new row is added
        /// when none exists, so the builder emits INSERT for it and UPDATE for an existing row.
        /// </summary>
        public bool UpdateSqlStructureTable(SqlConnection cn, string tableName, byte[] data)
        {
            try
            {
                SqlCommand cmd = new SqlCommand("SELECT * FROM DMSSYSDATASTRUCTURES WHERE TABLENAME = @tname", cn);
                cmd.Parameters.AddWithValue("@tname", tableName);
                cmd.ExecuteScalar();
                SqlDataAdapter sqlda = new SqlDataAdapter(cmd);
                DataTable dataTable = new DataTable();
                dataTable.TableName = "DMSSYSDATASTRUCTURES";

                sqlda.Fill(dataTable);

                if (dataTable.Rows.Count == 0)
                { DataRow dr = dataTable.NewRow(); dataTable.Rows.Add(dr); }
                // Only the first returned row is changed, so at most one row per name is
                // maintained.
                dataTable.Rows[0]["TABLENAME"] = tableName;
                dataTable.Rows[0]["StructureData"] = data;

                SqlCommandBuilder cb = new SqlCommandBuilder(sqlda);
                sqlda.UpdateCommand = cb.GetUpdateCommand();
                sqlda.InsertCommand = cb.GetInsertCommand();
                sqlda.DeleteCommand = cb.GetDeleteCommand();
                sqlda.Update(dataTable);

                return true;
            }
            catch (Exception e) { LastError = e.Message; return false; }
        }

        /// <summary>
        /// Runs selectText exactly as given; no prefix is added. It returns the rows of a new
        /// DataTable named tableName, or null on error.
        /// </summary>
        public DataRowCollection GetRecords(SqlConnection cn, string tableName, string selectText)
        {
            try
            {
                var adp = new SqlCommand(selectText, cn);

                adp.ExecuteScalar();
                SqlDataAdapter sqlda = new SqlDataAdapter(adp);
                DataTable dataTable = new DataTable();
                dataTable.TableName = tableName;

                sqlda.Fill(dataTable);

                return dataTable.Rows;
            }
            catch (Exception e) { LastError = e.Message; return null; }
        }

        /// <summary>
        /// Unlike the other methods, this one has no catch, so errors reach the caller.
        /// </summary>
        public byte[] GetBinaryStructureTable(SqlConnection cn, string tableName)
        {
            SqlCommand cmd = new SqlCommand("SELECT StructureData FROM DMSSYSDATASTRUCTURES WHERE TABLENAME = @tname", cn);
            cmd.Parameters.AddWithValue("@tname", tableName);
            cmd.ExecuteScalar();
            SqlDataAdapter sqlda = new SqlDataAdapter(cmd);
            DataTable dataTable = new DataTable();
            dataTable.TableName = "DMSSYSDATASTRUCTURES";
            sqlda.Fill(dataTable);
            // With no registry row for the name, Rows[0] throws. A DBNull StructureData fails the
            // cast.
            return (byte[])dataTable.Rows[0]["StructureData"];
        }


        /// <summary>
        /// Drops the Dms table first and deletes its registry row second, in separate commands. If
        /// the drop fails, the registry row is left alone. If the delete fails, the table is
        /// already gone.
        /// </summary>
        public bool DropSqlDataTable(SqlConnection cn, string tableName)
        {
            try
            {
                new SqlCommand("DROP TABLE " + quoteName(getDMSName(tableName)), cn).ExecuteNonQuery();

                SqlCommand cmd = new SqlCommand("DELETE FROM DMSSYSDATASTRUCTURES WHERE TABLENAME = @tname", cn);
                cmd.Parameters.AddWithValue("@tname", tableName);
                cmd.ExecuteScalar();
                return true;
            }
            catch (Exception e) { LastError = e.Message; return false; }
        }

        /// <summary>
        /// Renames the Dms table, then rewrites TABLENAME in its registry row. The rename has
        /// already run when the registry step starts, so a missing registry row makes Rows[0] throw
        /// and the method returns false with the table renamed.
        /// </summary>
        public bool RenameSqlDataTable(SqlConnection cn, string tableName, string newName)
        {
            try
            {
                SqlCommand renameCmd = new SqlCommand("sp_rename", cn);
                renameCmd.CommandType = CommandType.StoredProcedure;
                renameCmd.Parameters.AddWithValue("@objname", getDMSName(tableName));
                renameCmd.Parameters.AddWithValue("@newname", getDMSName(newName));
                renameCmd.ExecuteNonQuery();


                SqlCommand cmd = new SqlCommand("SELECT * FROM DMSSYSDATASTRUCTURES WHERE TABLENAME = @tname", cn);
                cmd.Parameters.AddWithValue("@tname", tableName);
                cmd.ExecuteScalar();
                SqlDataAdapter sqlda = new SqlDataAdapter(cmd);
                DataTable dataTable = new DataTable();
                sqlda.Fill(dataTable);
                dataTable.Rows[0]["TABLENAME"] = newName;

                SqlCommandBuilder cb = new SqlCommandBuilder(sqlda);
                sqlda.UpdateCommand = cb.GetUpdateCommand();
                sqlda.InsertCommand = cb.GetInsertCommand();
                sqlda.DeleteCommand = cb.GetDeleteCommand();
                sqlda.Update(dataTable);

                return true;
            }
            catch (Exception e) { LastError = e.Message; return false; }
        }

        /// <summary>
        /// Returns the logical names stored in the registry, not the Dms-prefixed SQL names.
        /// </summary>
        public string[] ListSqlDataTables(SqlConnection cn, bool excludeProjectTables)
        {
            try
            {
                SqlDataAdapter da = new SqlDataAdapter(new SqlCommand("SELECT * FROM DMSSYSDATASTRUCTURES", cn));
                DataTable dataTable = new DataTable();
                da.Fill(dataTable);
                List<string> names = new List<string>();
                foreach (DataRow row in dataTable.Rows)
                {
                    if (excludeProjectTables)
                    {
                        // The DMSSYS test is case-insensitive, matching getDMSName.
                        if (!row["TABLENAME"].ToString().ToUpper().StartsWith("DMSSYS"))
                        {
                            names.Add(row["TABLENAME"].ToString());
                        }
                    }
                    else
                    {
                        names.Add(row["TABLENAME"].ToString());
                    }
                }
                return names.ToArray();
            }
            catch { return null; }
        }

        /// <summary>
        /// Fills the caller's table in place and returns that same instance. A null selectStatement
        /// concatenates as empty. If the table has a primary key, Fill updates matching rows;
        /// otherwise it appends them.
        /// </summary>
        public DataTable UpdateLocalTableFromSql(SqlConnection cn, DataTable dataTable, string selectStatement = null)
        {
            try
            {
                SqlDataAdapter sqlda = new SqlDataAdapter(new SqlCommand("SELECT * FROM " + getDMSName(dataTable.TableName) + " " + selectStatement, cn));
                sqlda.Fill(dataTable);
                return dataTable;
            }
            catch (Exception e) { LastError = e.Message; return null; }
        }

        public DataRow GetSqlRecord(SqlConnection cn, string tableName, string recordID)
        {
            try
            {
                // tableName is used without getDMSName, so the caller passes the full SQL name.
                SqlCommand cmd = new SqlCommand("SELECT * FROM " + tableName + " where ID=@id", cn);
                // A null id becomes DBNull, and ID = NULL matches no row.
                cmd.Parameters.AddWithValue("@id", (object)recordID ?? DBNull.Value);
                SqlDataAdapter sqlda = new SqlDataAdapter(cmd);
                DataTable dataTable = new DataTable();
                sqlda.Fill(dataTable);
                // No matching row makes Rows[0] throw, and the catch turns that into null.
                return dataTable.Rows[0];
            }
            catch
            {
                return null;
            }
        }

        public bool UpdateSqlRecord(SqlConnection cn, DataRow row, string selectStatement = null)
        {
            try
            {
                string sqlUpdateCmdString = "UPDATE " + getDMSName(row.Table.TableName) + " SET ";

                foreach (DataColumn column in row.Table.Columns)
                {
                    if (column.ColumnName.ToUpper() == "ID") continue;
                    sqlUpdateCmdString = sqlUpdateCmdString + quoteName(dbColumnName(column.ColumnName)) + " = @" + dbColumnName(column.ColumnName) + ",";
                }

                if (sqlUpdateCmdString.EndsWith(","))
                {
                    sqlUpdateCmdString = sqlUpdateCmdString.Remove(sqlUpdateCmdString.Length - 1);
                }

                sqlUpdateCmdString = sqlUpdateCmdString + " " + selectStatement;

                SqlCommand sqlUpdateCmd = new SqlCommand(sqlUpdateCmdString, cn);
                SqlDataAdapter sqlda = new SqlDataAdapter(sqlUpdateCmd);

                // A parameter is added for every column, ID included. Since dbColumnName("ID") is
                // "ID", a selectStatement can refer to @ID.
                foreach (DataColumn column in row.Table.Columns)
                {
                    if (row[column.ColumnName] == null)
                    {
                        sqlUpdateCmd.Parameters.AddWithValue("@" + dbColumnName(column.ColumnName), DBNull.Value);
                    }
                    else
                    {
                        if (column.DataType.Name.ToLower() == "byte[]")
                        {
                            // DBNull in a binary column is replaced by an empty array in the
                            // caller's row itself, so the change stays visible after the call.
                            if (row[column.ColumnName] == DBNull.Value)
                            {
                                row[column.ColumnName] = new byte[0];
                            }

                            sqlUpdateCmd.Parameters.AddWithValue("@" + dbColumnName(column.ColumnName), row[column.ColumnName]);
                        }
                        else { sqlUpdateCmd.Parameters.AddWithValue("@" + dbColumnName(column.ColumnName), row[column.ColumnName]); }
                    }
                }
                // Zero affected rows turns this into an upsert. The insert's own success or
                // failure becomes the result.
                if(sqlUpdateCmd.ExecuteNonQuery() == 0)
                    return InsertSqlRecord(cn, row, null);

                return true;
            }
            catch (Exception e) { LastError = e.Message; return false; }
        }

        /// <summary>
        /// Returns the current MAX(ID), not the next value. Example: IDs 1, 2, 7 return 7. An empty
        /// table gives MAX = NULL, the conversion throws, and the catch returns 0, the same as any
        /// error.
        /// </summary>
        public int GetSqlNextID(SqlConnection cn, string tableName)
        {
            try
            {

                var idCmd = new SqlCommand("SELECT MAX(ID) AS LastID FROM " + getDMSName(tableName), cn);
                return Convert.ToInt32(idCmd.ExecuteScalar());

            }
            catch (Exception e) { LastError = e.Message; return 0; }
        }

        public bool InsertSqlRecord(SqlConnection cn, DataRow row, string selectStatement = null)
        {
            try
            {
                string sqlInsertCmdString = "INSERT INTO " + getDMSName(row.Table.TableName) + " VALUES (";

                foreach (DataColumn column in row.Table.Columns)
                {
                    // This ID check is case-sensitive, unlike the one in UpdateSqlRecord.
                    if (column.ColumnName != "ID")
                        sqlInsertCmdString = sqlInsertCmdString + "@" + dbColumnName(column.ColumnName) + ",";
                }

                if (sqlInsertCmdString.EndsWith(","))
                {
                    sqlInsertCmdString = sqlInsertCmdString.Remove(sqlInsertCmdString.Length - 1);
                }
                sqlInsertCmdString += ")";
                SqlCommand sqlInsertCmd = new SqlCommand(sqlInsertCmdString, cn);
                SqlDataAdapter sqlda = new SqlDataAdapter(sqlInsertCmd);

                // Parameters are added for all columns, including ID, which the VALUES list does
                // not use.
                foreach (DataColumn column in row.Table.Columns)
                {
                    if (row[column.ColumnName] == null)
                    {
                        sqlInsertCmd.Parameters.AddWithValue("@" + dbColumnName(column.ColumnName), DBNull.Value);
                    }
                    else
                    {
                        if (column.DataType.Name.ToLower() == "byte[]")
                        {
                            if (row[column.ColumnName] == DBNull.Value)
                            {
                                row[column.ColumnName] = new byte[0];
                            }

                            sqlInsertCmd.Parameters.AddWithValue("@" + dbColumnName(column.ColumnName), row[column.ColumnName]);
                        }
                        else
                        {
                            sqlInsertCmd.Parameters.AddWithValue("@" + dbColumnName(column.ColumnName), row[column.ColumnName]);
                        }
                    }
                }

                sqlInsertCmd.ExecuteScalar();

                return true;
            }
            catch (Exception e) { LastError = e.Message; return false; }
        }

        /// <summary>
        /// Lists column names of the Dms table from INFORMATION_SCHEMA.COLUMNS, matched by table
        /// name in any schema. The results are the sanitized SQL names, including the identity ID.
        /// </summary>
        public List<string> ListTableColumns(SqlConnection cn, string tableName, bool excludeBinary)
        {
            try
            {
                List<string> columns = new List<string>();
                SqlCommand cmd = new SqlCommand("SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @tname", cn);
                cmd.Parameters.AddWithValue("@tname", getDMSName(tableName));
                SqlDataAdapter sqlda = new SqlDataAdapter(cmd);
                DataTable dataTable = new DataTable();
                sqlda.Fill(dataTable);
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    if (excludeBinary)
                    {
                        // Columns are read by position: 7 is DATA_TYPE and 3 is COLUMN_NAME. With
                        // excludeBinary set, a column is skipped only when DATA_TYPE equals one of
                        // the two listed names.
                        if (dataTable.Rows[i][7].ToString().ToUpper() != "IMAGE" && dataTable.Rows[i][7].ToString().ToUpper() != "VARBINARY(MAX)")
                        {
                            columns.Add(dataTable.Rows[i][3].ToString());
                        }
                    }
                    else
                    {
                        columns.Add(dataTable.Rows[i][3].ToString());
                    }
                }
                return columns;
            }
            catch (Exception e)
            {
                LastError = e.Message;
                return null;
            }
        }

    }
}
