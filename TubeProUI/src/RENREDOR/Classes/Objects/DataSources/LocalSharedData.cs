/*
 * Keeps named DataTables in an Access database file through the ACE OLE DB provider, with one
 * RMSDS_STRUCTURE row per table holding its name, the data source's structure bytes and the
 * serialized table. The constructor creates the file and that table when the file is missing.
 * Saving deletes any row with the same name, inserts a fresh one and stores a copy of the table in
 * the DataTables cache. Loading reads the structure back into the DataSource and hands it the
 * cached table, deserializing the table from the row only the first time a name is seen. Each
 * operation opens its own connection through connect and closes it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data;
using System.IO;

namespace RENREDOR.Classes.Objects.DataSources
{
    public class LocalSharedData
    {
        /// <summary>
        /// Path of the Access file; connect builds its connection string from this field, so
        /// CreateAccessFile sets it before connecting.
        /// </summary>
        public String DataBaseName = "";
        /// <summary>
        /// Cache keyed by table name; once a name is present LoadDataSourceFromShared reuses the
        /// entry instead of decoding the stored bytes again, and every DataSource loaded under that
        /// name gets the same DataTable instance.
        /// </summary>
        public Dictionary<String, DataTable> DataTables = new Dictionary<string, DataTable>();

        public LocalSharedData(String localFileName)
        {
            DataBaseName = localFileName;
            // An existing file is opened as it is, and an empty name skips creation entirely.
            if (File.Exists(localFileName) == false && localFileName != "")
            {
                CreateAccessFile(localFileName);
            }
        }

        /// <summary>
        /// Opens a new connection to DataBaseName and returns it already open; any failure, such as
        /// a missing file or provider, yields null instead of an exception, which is why callers
        /// test for null before closing.
        /// </summary>
        private OleDbConnection connect()
        {
            try
            {
                String ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + DataBaseName + "; Persist Security Info=False;";
                OleDbConnection conn = new OleDbConnection() { ConnectionString = ConnectionString };
                conn.Open();
                return conn;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Deletes any file already at the path, so every table stored there is lost, then creates
        /// an empty Access database with ADOX and adds the RMSDS_STRUCTURE table. Returns false on
        /// any error; if connect returns null, ExecuteNonQuery throws and that is caught here too.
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
                // Set before connect, which reads this field to find the file just created.
                DataBaseName = filename;
                OleDbCommand cm = new OleDbCommand();
                cm.Connection = connect();
                cm.CommandType = CommandType.Text;
                cm.CommandText = "CREATE TABLE RMSDS_STRUCTURE (TABLENAME VARCHAR, STRUCTURE IMAGE, SERALIZED_DATATABLE IMAGE)";
                cm.ExecuteNonQuery();
                cm.Connection.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true after loading an existing row, and also after saving ds when the row is
        /// missing and loadFromDSIfTableIsMissing is true; returns false when the row is missing
        /// and the flag is false, or on any error.
        /// </summary>
        public bool LoadDataSourceFromShared(DataSource ds, String tableName, Boolean loadFromDSIfTableIsMissing)
        {
            OleDbConnection Connection = connect();
            try
            {


                OleDbCommand comm = new OleDbCommand("SELECT * from [RMSDS_STRUCTURE] WHERE TABLENAME=?", Connection);
                comm.Parameters.AddWithValue("TABLENAME", tableName);
                comm.ExecuteNonQuery();
                OleDbDataAdapter adap = new OleDbDataAdapter(comm);
                DataTable dt = new DataTable();
                adap.Fill(dt);
                if (dt.Rows.Count == 0)
                {
                    if (loadFromDSIfTableIsMissing == false)
                    {
                        return false;
                    }
                    // Stores ds under its own table's name, which is not compared with tableName.
                    SaveDataSourceToSharedData(ds);
                }
                else
                {
                    // With SELECT * the columns come back in creation order, so index 1 is
                    // STRUCTURE and index 2 is SERALIZED_DATATABLE. The structure is reapplied to
                    // ds on every load, even when the table itself comes from the cache.
                    BinaryReader br = new BinaryReader(new MemoryStream((byte[])dt.Rows[0].ItemArray[1]));
                    br.BaseStream.Position = 0;
                    ds.ReadFromFile(br, true);
                    if (DataTables.ContainsKey(tableName) == false)
                    {
                        byte[] dtb = (byte[])dt.Rows[0].ItemArray[2];
                        MemoryStream ms = new MemoryStream();
                        byte[] nn = RENREDOR.Classes.Static.FileHandlingFunctions.Decompress(dtb);
                        ms.Write(nn, 0, nn.Length);
                        ms.Position = 0L;
                        // Deserialization goes through DataTableBinder as the formatter's binder;
                        // the name is then forced to tableName so the cache key and the table's
                        // own name agree.
                        DataTable d = (DataTable)(new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new RENREDOR.Classes.Static.DataTableBinder() }.Deserialize(ms));
                        d.TableName = tableName;
                        DataTables.Add(tableName, d);
                    }
                    // Hands out the cached instance, not a copy, so edits made through ds change
                    // the cache.
                    ds.dataTable = DataTables[tableName];
                }

                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (Connection != null)
                {
                    Connection.Close();
                }
            }

        }
        /// <summary>
        /// Replaces the row for ds.dataTable.TableName by deleting and then inserting, and
        /// refreshes the cache with a copy, so later edits to ds do not reach the cache until the
        /// next save. Returns false if any step throws.
        /// </summary>
        public bool SaveDataSourceToSharedData(DataSource ds)
        {
            try
            {
                // A failed lookup reports false here, and the code goes straight to inserting.
                if (recordDSExists(ds) == true)
                {
                    OleDbConnection Connection = connect();
                    OleDbCommand commTxt = new OleDbCommand("DELETE FROM [RMSDS_STRUCTURE]  WHERE TABLENAME = ?", Connection);
                    commTxt.Parameters.AddWithValue("TABLENAME", ds.dataTable.TableName);
                    commTxt.ExecuteNonQuery();
                    Connection.Close();
                }

                addDSRecord(ds);
                if (DataTables.ContainsKey(ds.dataTable.TableName) == false)
                {
                    DataTable dt = ds.dataTable.Copy();
                    DataTables.Add(dt.TableName, dt);
                }
                else
                {
                    DataTables[ds.dataTable.TableName] = ds.dataTable.Copy();
                }

                return true;
            }
            catch
            {
                return false;
            }

        }
        /// <summary>
        /// Returns the name from every stored row in the order the query yields them, or null if
        /// the query fails.
        /// </summary>
        public List<String> GetTableList()
        {
            OleDbConnection Connection = connect();
            try
            {
                List<String> output = new List<string>();
                
                OleDbCommand comm = new OleDbCommand("SELECT * from [RMSDS_STRUCTURE]", Connection);
                comm.ExecuteNonQuery();
                OleDbDataAdapter adap = new OleDbDataAdapter(comm);
                System.Data.DataTable dt = new DataTable();
                adap.Fill(dt);
                foreach (DataRow dr in dt.Rows)
                {
                    output.Add(dr["TABLENAME"].ToString());
                }
                return output;
            }
            catch
            {
                return null;
            }
            finally
            {
                if (Connection != null)
                {
                    Connection.Close();
                }
            }
        }


        /// <summary>
        /// True when at least one row has ds's table name; any error, including a failed
        /// connection, counts as not found.
        /// </summary>
        private bool recordDSExists(DataSource ds)
        {
            OleDbConnection Connection = connect();
            try
            {
                OleDbCommand comm = new OleDbCommand("SELECT * from [RMSDS_STRUCTURE] WHERE TABLENAME=?", Connection);
                comm.Parameters.AddWithValue("TABLENAME", ds.dataTable.TableName);
                comm.ExecuteNonQuery();
                OleDbDataAdapter adap = new OleDbDataAdapter(comm);
                DataTable dt = new DataTable();
                adap.Fill(dt);
                return dt.Rows.Count > 0;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (Connection != null)
                {
                    Connection.Close();
                }
            }
        }

        /// <summary>
        /// Inserts one row for ds; OLE DB binds these parameters by position, so they must be added
        /// in the column order of the INSERT, and their names play no part in matching.
        /// </summary>
        private void addDSRecord(DataSource ds)
        {
            OleDbConnection Connection = connect();
            try
            {
                OleDbCommand commTxt = new OleDbCommand("INSERT INTO [RMSDS_STRUCTURE] (TABLENAME, STRUCTURE, SERALIZED_DATATABLE) VALUES(@TABLENAME, @STRUCTURE, @SERALIZED_DATATABLE)", Connection);
                commTxt.CommandType = CommandType.Text;
                commTxt.Parameters.AddWithValue("@TABLENAME", ds.dataTable.TableName);
                
                MemoryStream mem = new MemoryStream();
                BinaryWriter wr = new BinaryWriter(mem);
                // The structure is written into memory through the DataSource's own writer;
                // ToArray copies the whole buffer regardless of Position.
                ds.WriteToFile(wr, true);
                mem.Position = 0;
                byte[] bts = mem.ToArray();
                commTxt.Parameters.AddWithValue("@STRUCTURE", bts);

                bts = ds.WriteDatatableToBytes();
                commTxt.Parameters.AddWithValue("@SERALIZED_DATATABLE", bts);

                commTxt.ExecuteNonQuery();

                return;
            }
            catch
            {
                // Rethrows so SaveDataSourceToSharedData returns false and leaves the cache as it
                // was.
                throw;
            }
            finally
            {
                if (Connection != null)
                {
                    Connection.Close();
                }
            }

        }

    }
}
