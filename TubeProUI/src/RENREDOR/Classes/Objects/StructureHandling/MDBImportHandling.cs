/*
 * Builds a Jet OLE DB connection string for the database file named by an ImportStructure and has
 * the DataSource import and merge one table from it. The predefined type uses a fixed password and
 * the table "indication". Other types read the password and table name from custom properties. Any
 * exception yields false.
 */
using RENREDOR.Classes;

namespace RENREDOR.Classes.Objects.StructureHandling
{
    public class MDBImportHandling
    {
        public bool LoadData(DataSource ds, ImportStructure istruc, DataSource.DataImportActionEnum action)
        {
            try
            {
                string connectionString;
                string filename = istruc.DataFilename;
                string sqlStrDataFilter, tableName;
                if (istruc.IsSelrodexPredefinedType)
                {
                    sqlStrDataFilter = "<MDB_PASSWORD>";
                    tableName = "indication";
                }
                else
                {
                    sqlStrDataFilter = istruc.BaseProperties.CustomProperty("MDB Password", true).Value;
                    tableName = istruc.BaseProperties.CustomProperty("MDB Table Name", true).Value;
                }

                // An empty password leaves out the Database Password clause, so the connection
                // string only names the provider and file.
                if (sqlStrDataFilter != "")
                {
                    connectionString = "Provider=Microsoft.JET.OLEDB.4.0;data source=" + filename + ";Jet OLEDB:Database Password=" + sqlStrDataFilter;
                }
                else
                {
                    connectionString = "Provider =Microsoft.JET.OLEDB.4.0;data source=" + filename + ";";
                }
                // The finished connection string is written back into the structure's "Connection
                // String" property before the import runs.
                istruc.BaseProperties.CustomProperty("Connection String", true).Value = connectionString;

                // The alias-columns property and the structure itself go along to the merge; the
                // filter argument is always empty here.
                ds.ImportAndMergeDataTable(connectionString, tableName, string.Empty, action, istruc.BaseProperties.CustomProperty("MDB Alias Columns", true).Value, istruc);
                return true;
            }
            catch { return false; }
        }
    }
}
