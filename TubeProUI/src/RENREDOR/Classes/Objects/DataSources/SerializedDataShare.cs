/*
 * Keeps named DataTables in a dictionary held in memory and persists the whole dictionary as one
 * BinaryFormatter blob in a file. The constructor loads the file if it exists and registers a
 * process-exit handler that writes it back, and the finalizer tries the same write. Loading and
 * saving data sources only read or add dictionary entries by reference, so nothing reaches disk
 * until one of those writes runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace RENREDOR.Classes.Objects.DataSources
{
    public class SerializedDataShare
    {
        /// <summary>
        /// Read at construction and again by the exit handler and finalizer, so changing it later
        /// redirects where the data is written.
        /// </summary>
        public String FileName;
        public Dictionary<String,DataTable> DataTables = new Dictionary<string, DataTable>();
        

        public SerializedDataShare(String readFromFile)
        {
            FileName = readFromFile;
            // The handler captures this, so the instance stays reachable for the life of the
            // application domain and is written once more when the process exits.
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => writeDataSetFile(FileName);
            if (File.Exists(FileName))
            {
                readDataSetFile(FileName);
            }
        }


        ~SerializedDataShare()
        {
            try
            {
                writeDataSetFile(FileName);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Expects a 4-byte length followed by that many bytes of the serialized dictionary; read
        /// errors end the method without an exception.
        /// </summary>
        private void readDataSetFile(String filename)
        {
            try
            {
                BinaryReader r = new BinaryReader(File.Open(filename, FileMode.Open));
                int byteAmt = r.ReadInt32();

                DataTables = readDataSetFromBytes(r.ReadBytes(byteAmt));

                r.Close();
                return;
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Writes the same layout: a 1200-byte payload gives a 1204-byte file whose first four
        /// bytes hold 1200. When serialization yields null the old file stays in place; otherwise
        /// it is deleted and recreated.
        /// </summary>
        private void writeDataSetFile(String filename)
        {
            try
            {
                byte[] bytes = writeDataSetToBytes();
                if (bytes == null)
                {
                    return;
                }
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }
                BinaryWriter r = new BinaryWriter(File.Open(filename, FileMode.CreateNew));

                r.Write(bytes.Length);
                r.Write(bytes);

                r.Close();
                return;
            }
            catch
            {
                return;
            }
        }


        /// <summary>
        /// Gives ds the stored table instance itself, so the data source and the dictionary share
        /// one object; when the name is missing and the flag is set, ds's table is added under its
        /// own name instead.
        /// </summary>
        public void LoadDataSourceFromShared(DataSource ds, String tableName, Boolean loadFromDSIfTableIsMissing)
        {
            try
            {
                if (DataTables.ContainsKey(tableName))
                {
                    ds.dataTable = DataTables[tableName];
                }
                else
                {
                    if (loadFromDSIfTableIsMissing)
                    {
                        SaveDataSourceToSharedData(ds);
                    }
                }
            }
            catch
            {

            }

        }
        /// <summary>
        /// Adds by reference and only for a new name; an existing entry with the same name is left
        /// unchanged, so saving again does not replace it.
        /// </summary>
        public void SaveDataSourceToSharedData(DataSource ds)
        {
            try
            {

                
                if (DataTables.ContainsKey(ds.dataTable.TableName) == false)
                {
                    DataTables.Add(ds.dataTable.TableName, ds.dataTable);
                }
                
            }
            catch
            {
               
            }

        }
        public List<String> GetTableList()
        {
            try
            {
                List<String> output = new List<string>();
                foreach (KeyValuePair<string, System.Data.DataTable> kvp in DataTables)
                {
                    output.Add(kvp.Key);
                }
                return output;
            }
            catch
            {
                return new List<string>();
                
            }
        }

        private Dictionary<String, System.Data.DataTable> readDataTableFromBytes(byte[] data)
        {
            try
            {
                MemoryStream ms = new MemoryStream();
                ms.Write(data, 0, data.Length);
                ms.Position = 0;
                return (Dictionary<String, System.Data.DataTable>)(new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new RENREDOR.Classes.Static.DataTableBinder() }.Deserialize(ms));
            }
            catch
            {
                return null;
            }
        }
        private Dictionary<String, System.Data.DataTable> readDataSetFromBytes(byte[] data)
        {
            try
            {
                
                MemoryStream ms = new MemoryStream();
                ms.Write(data, 0, data.Length);
                ms.Position = 0;
                return (Dictionary<String, System.Data.DataTable>)(new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new RENREDOR.Classes.Static.DataTableBinder() }.Deserialize(ms));
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Serializes the entire dictionary with no binder; returns null on failure so
        /// writeDataSetFile keeps the previous file.
        /// </summary>
        private byte[] writeDataSetToBytes()
        {
            try
            {
                MemoryStream ms = new MemoryStream();

                (new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter()).Serialize(ms, DataTables);

                return ms.ToArray();
            }
            catch
            {
                return null;
            }

        }

    }
}
