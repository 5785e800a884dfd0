/*
 * Keeps data tables in a shared OLE DB database, where each table's rows sit in a table of its own
 * and its serialized structure sits in a RMSDS_STRUCTURE table, one row per table name. Every
 * public database method opens a fresh connection through Connect and closes it again in its
 * finally block, so no connection stays open between calls. The expected order is CreateAccessFile
 * to build the database and its structure table, then CreateSharedTable to add a data table and
 * register its name, then SaveTableData to write rows and the structure blob. LoadTableData
 * reverses the save: it reads the structure first, then the rows.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data;
using System.IO;

namespace RENREDOR.Classes.Objects.DataSources
{
    public class GlobalSharedData
    {

        /// <summary>
        /// Replaced with a new OleDbConnection on every Connect call and closed by each caller's
        /// finally block; the other methods issue their commands through whatever connection was
        /// opened last.
        /// </summary>
        OleDbConnection Connection;

        public enum ConnectionTypeEnum { Access, AccessSecure, SQLServer, Other };
        public string sharedDataName;
        public string dataBaseName;
        public string userName;
        public string password;
        public string serverAddress;
        public string otherConnectionString;
        /// <summary>
        /// Chooses the branch in Connect that builds the connection string, and so which of the
        /// fields above are used.
        /// </summary>
        public ConnectionTypeEnum connectionType;

        /// <summary>
        /// Builds a connection string from connectionType and the fields, then opens it. Any
        /// failure, including a bad path, a bad password or a missing provider, is swallowed and
        /// reported as false.
        /// </summary>
        public bool Connect()
        {
            try
            {
                String ConnectionString = "";
                switch (connectionType)
                {
                    case ConnectionTypeEnum.Access:
                        ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + dataBaseName + "; Persist Security Info=False;";
                        break;

                    case ConnectionTypeEnum.AccessSecure:
                        // Access files protected by a database password take only the password
                        // here; userName is ignored.
                        ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + dataBaseName + ";Jet OLEDB:Database Password=" + password + ";";
                        break;

                    case ConnectionTypeEnum.SQLServer:
                        ConnectionString = "Provider=sqloledb;" + "Server = " + serverAddress + "; Database = " + dataBaseName + " ; " + "Uid = " + userName + " ; " + "Pwd=" + password + ";";
                        break;

                    // The caller supplies the whole string, so the other fields have no effect in
                    // this case.
                    case ConnectionTypeEnum.Other:
                        ConnectionString = otherConnectionString;
                        break;
                }
                Connection = new OleDbConnection();
                Connection.ConnectionString = ConnectionString;
                Connection.Open();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Fills ds in two steps on one connection: its structure is read back from the blob saved
        /// for its table name, and then every row of the table of the same name is added to
        /// ds.dataTable. Any exception returns false, including the case where no structure row
        /// exists for the name.
        /// </summary>
        public bool LoadTableData(DataSource ds)
        {
            try
            {
                if (Connect())
                {
                    OleDbCommand comm = new OleDbCommand("SELECT * from [RMSDS_STRUCTURE] WHERE TABLENAME=?", Connection);
                    // OLE DB parameters are bound by position, so this value fills the single "?"
                    // in the query.
                    comm.Parameters.AddWithValue("TABLENAME", ds.dataTable.TableName);
                    comm.ExecuteNonQuery();
                    OleDbDataAdapter adap = new OleDbDataAdapter(comm);
                    DataTable dt = new DataTable();
                    adap.Fill(dt);
                    // The blob is taken from the second column of the first matching row, which
                    // matches the (TABLENAME, STRUCTURE) layout created in CreateAccessFile.
                    BinaryReader br = new BinaryReader(new MemoryStream((byte[])dt.Rows[0].ItemArray[1]));
                    br.BaseStream.Position = 0;
                    // The structure must be restored before the fill so that ds.dataTable already
                    // has the right columns when the rows arrive.
                    ds.ReadFromFile(br, true);
                    comm = new OleDbCommand("SELECT * from [" + ds.dataTable.TableName + "]", Connection);
                    comm.ExecuteNonQuery();
                    adap = new OleDbDataAdapter(comm);
                    // Fill adds rows to whatever ds.dataTable already holds; it does not clear it
                    // first.
                    adap.Fill(ds.dataTable);
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch
            {
                return false;
            }
            finally
            {
                Connection.Close();
            }

        }
        /// <summary>
        /// Opens a connection and hands it to createTable, which needs an open Connection.
        /// </summary>
        public bool CreateSharedTable(DataSource ds)
        {
            try
            {
                if (Connect())
                {
                    return createTable(ds);
                }
                else
                {
                    return false;
                }

            }
            catch
            {
                return false;
            }
            finally
            {
                Connection.Close();
            }

        }
        /// <summary>
        /// Writes every row of ds.dataTable into the database table of the same name, then stores
        /// the serialized structure of ds in RMSDS_STRUCTURE. With overWriteAll true the table is
        /// emptied first; with false the rows are added after the rows already there.
        /// </summary>
        public bool SaveTableData(DataSource ds, bool overWriteAll = true)
        {
            try
            {
                if (Connect())
                {
                    OleDbCommand comm = new OleDbCommand();
                    comm.Connection = Connection;
                    comm.CommandType = CommandType.Text;
                    String commTxt = "";

                    if (overWriteAll)
                    {
                        comm.CommandText = "DELETE FROM [" + ds.dataTable.TableName + "]";
                        comm.ExecuteNonQuery();
                    }

                    // Each row is inserted positionally, so the column order of ds.dataTable has
                    // to match the column order of the database table.
                    foreach (DataRow drow in ds.dataTable.Rows)
                    {
                        commTxt = "INSERT INTO [" + ds.dataTable.TableName + "] VALUES (";
                        // Parameters are cleared because the same command object is reused for
                        // every row.
                        comm.Parameters.Clear();
                        foreach (object o in drow.ItemArray)
                        {
                            commTxt += "?,";
                            comm.Parameters.AddWithValue("?", o);
                        }
                        // Drops the trailing comma; for a row of three values the text becomes
                        // "INSERT INTO [T] VALUES (?,?,?".
                        commTxt = commTxt.Remove(commTxt.Length - 1);

                        commTxt += ")";
                        comm.CommandText = commTxt;
                        comm.ExecuteNonQuery();
                    }

                    MemoryStream mem = new MemoryStream();
                    BinaryWriter wr = new BinaryWriter(mem);
                    // Serializes the structure of ds into memory so it can be sent as a byte
                    // array.
                    ds.WriteToFile(wr, true);
                    mem.Position = 0;
                    // The parameters are added in the same order as the "?" marks, STRUCTURE then
                    // TABLENAME, because OLE DB ignores the parameter names.
                    OleDbCommand comm2 = new OleDbCommand("UPDATE [RMSDS_STRUCTURE] SET STRUCTURE = ? WHERE TABLENAME = ?", Connection);
                    comm2.CommandType = CommandType.Text;
                    byte[] bts = mem.ToArray();
                    comm2.Parameters.AddWithValue("STRUCTURE", bts);
                    comm2.Parameters.AddWithValue("TABLENAME", ds.dataTable.TableName);
                    comm2.ExecuteNonQuery();

                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch
            {
                return false;
            }
            finally
            {
                Connection.Close();
            }

        }
        /// <summary>
        /// Replaces any existing file at filename with a new empty Access database, points
        /// dataBaseName at it and creates the RMSDS_STRUCTURE table inside it. It still returns
        /// true if Connect fails after the file is created.
        /// </summary>
        public bool CreateAccessFile(string filename)
        {
            try
            {
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }
                ADOX.Catalog cat = new ADOX.Catalog();
                string sConnectString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + filename;
                cat.Create(sConnectString);
                // After this, later calls use the new file whenever connectionType selects an
                // Access provider.
                dataBaseName = filename;
                if (Connect())
                {
                    OleDbCommand cm = new OleDbCommand();
                    cm.Connection = Connection;
                    cm.CommandType = CommandType.Text;
                    // One row per shared table: the table name and the structure blob that
                    // SaveTableData writes.
                    cm.CommandText = "CREATE TABLE RMSDS_STRUCTURE (TABLENAME VARCHAR, STRUCTURE IMAGE)";
                    cm.ExecuteNonQuery();
                }
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                // Connection can still be null here if the file could not be created before any
                // Connect call.
                if (Connection != null)
                {
                    Connection.Close();
                }
            }
        }

        /// <summary>
        /// Creates a database table whose columns mirror ds.dataTable, then registers its name in
        /// RMSDS_STRUCTURE. It expects Connection to be open already.
        /// </summary>
        private bool createTable(DataSource ds)
        {
            try
            {
                OleDbCommand comm = new OleDbCommand();
                comm.Connection = Connection;
                comm.CommandType = CommandType.Text;
                StructureHandling.DataStructureHandling st = new StructureHandling.DataStructureHandling();
                String field = "(";
                foreach (DataColumn dc in ds.dataTable.Columns)
                {
                    String colName = dc.ColumnName;
                    String colType = dc.DataType.Name;
                    // Maps the .NET type name (for example "String" or "Int32") to a column type
                    // for CREATE TABLE.
                    String colType2 = st.GetCREATETABLEDataTypeName(colType);
                    if (dc.AutoIncrement == false)
                    {
                        field += "[" + colName + "] " + colType2 + ",";
                    }
                    else
                    {
                        // Auto-increment columns get only an Identity(1,1) clause, with no mapped
                        // type.
                        field += "[" + colName + "] Identity(1,1),";
                    }
                }
                // Drops the trailing comma; two columns A and B give "([A] type,[B] type)".
                field = field.Remove(field.Length - 1);
                field += ")";

                comm.CommandText = "CREATE TABLE [" + ds.dataTable.TableName + "]" + field;
                comm.ExecuteNonQuery();
                // The structure blob starts out as an empty string and is filled in by a later
                // SaveTableData call.
                comm.CommandText = "INSERT INTO RMSDS_STRUCTURE  VALUES(?,'')";
                comm.Parameters.AddWithValue("TABLENAME", ds.dataTable.TableName);
                comm.ExecuteNonQuery();
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Closes the last opened connection and swallows any error, including the case where
        /// Connect was never called.
        /// </summary>
        public void CloseConnection()
        {
            try
            {
                Connection.Close();
            }
            catch
            {

            }
        }
        /// <summary>
        /// Lists the names of user tables only; the "TABLE" restriction leaves out views and system
        /// tables. RMSDS_STRUCTURE appears in the list as well. The result is an empty list if
        /// Connect fails and null if an exception is thrown.
        /// </summary>
        public List<String> GetTableList()
        {
            try
            {
                List<String> output = new List<string>();
                if (Connect())
                {
                    System.Data.DataTable schemaTable = Connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables,
                      new object[] { null, null, null, "TABLE" });

                    foreach (System.Data.DataRow row in schemaTable.Rows)
                    {
                        output.Add(row["TABLE_NAME"].ToString());
                    }
                }
                return output;


            }
            catch
            {
                return null;
            }
            finally
            {
                Connection.Close();
            }

        }

    }
}
