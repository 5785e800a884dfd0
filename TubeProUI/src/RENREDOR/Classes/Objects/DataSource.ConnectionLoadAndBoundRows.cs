/*
 * Loads a table's structure and rows from SQL Server, adds and deletes the bound row at
 * ActiveRecordIndex, re-hides grid columns, and finds a tube's defect rows.
 * LoadStructureFromConnection fetches the stored binary structure for the table named Name and
 * reads it through a temporary file. LoadDataFromConnection then builds dataTable from
 * dataStructure, fills it from SQL, seeds its ID counter and recalculates. SetHiddenColumnTags and
 * RestoreHiddenColumnTags work as a pair, with column Tag values carrying the hidden state between
 * the two calls. Most methods swallow exceptions and report failure by returning false, an empty
 * list or nothing.
 */
using RENREDOR.Classes.Objects.StructureHandling;
using RENREDOR.Classes.Static;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Data.SqlClient;
using DevExpress.Data.Filtering;

namespace RENREDOR.Classes.Objects
{
    public partial class DataSource : GUI.ChartSource
    {
        public enum DataSourceTypeConstants
        {
            Normal,
            ONDT38DLP45MG,
            Outside,
            Scan,
            ImportStructure
        }

        public enum DataImportActionEnum
        {
            Append,
            Replace,
            Rescan
        }

        public bool LoadStructureFromConnection(SqlConnection openConn)
        {
            try
            {
                // Name is saved here and restored after reading, so whatever the loaded file holds
                // cannot rename this source.
                string _origName = Name;
                MsSqlHandling _mssqlHandling = new MsSqlHandling();
                byte[] _binaryStructTable;
                _binaryStructTable = _mssqlHandling.GetBinaryStructureTable(openConn, Name);

                // ReadFromFileConnection takes a path, so the bytes pass through a temporary file
                // first.
                string _fileName = Path.GetTempFileName();
                BinaryWriter _file = new BinaryWriter(File.Open(_fileName, FileMode.Create));
                _file.Write(_binaryStructTable);
                _file.Close();
                ReadFromFileConnection(_fileName, openConn);
                Name = _origName;
                BaseProperties.CustomProperty("DMS Table", true).Value = "Yes";
                return true;
            }
            catch
            {
                return false;
            }
        }

        public void LoadTableStructureFromConnection(SqlConnection cn)
        {
            try
            {
                // The bool result is ignored, so the structure table is built even when loading
                // failed.
                LoadStructureFromConnection(cn);
                dataStructure.Name = Name;
                dataStructure.LoadStructureTable();
                dataStructure.BaseProperties.Owner = this;
                dataStructure.DataProperties.Owner = this;
                dataStructure.DataProperties.BelongsToDataStructure = true;
                // Replaces any previous dataTable, so rows it held are no longer reached through
                // this field.
                dataTable = dataStructure.GetDataSourceStructureTable(false);
                dataTable.TableName = Name;
            }
            catch
            {

            }
        }

        public bool LoadDataFromConnection(SqlConnection openConn, string selectStatement = null)
        {
            try
            {
                dataStructure.Name = Name;
                dataStructure.LoadStructureTable();
                dataStructure.BaseProperties.Owner = this;
                dataStructure.DataProperties.Owner = this;
                dataStructure.DataProperties.BelongsToDataStructure = true;
                dataTable = dataStructure.GetDataSourceStructureTable(false);
                dataTable.TableName = Name;

                MsSqlHandling _sqlHandling = new MsSqlHandling();
                // A null result leaves LAST_DMS_ID and the ID seed untouched, but the method still
                // recalculates and returns true.
                if (_sqlHandling.UpdateLocalTableFromSql(openConn, dataTable, selectStatement) != null)
                {
                    BaseProperties.CustomProperty("LAST_DMS_ID", true).Value = _sqlHandling.GetSqlNextID(openConn, Name).ToString();
                    // Seeds local numbering from the server's next ID. Example: a next ID of 101
                    // gives the first locally added row ID 101.
                    dataTable.Columns["ID"].AutoIncrementSeed = BaseProperties.CustomProperty("LAST_DMS_ID", true).IValue;

                }
                Calculate();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public string DmsConnectionString
        {
            get
            {
                return BaseProperties.CustomProperty("DMS Connection String", true).Value;
            }
            set
            {
                BaseProperties.CustomProperty("DMS Connection String", true).Value = value;
            }
        }

        internal void AddNewBoundRow()
        {
            try
            {
                DataRow row = dataTable.NewRow();
                dataTable.Rows.Add(row);
                // Moves the active record to the new last row. Example: 3 rows become 4, and the
                // index becomes 3.
                ActiveRecordIndex = dataTable.Rows.Count - 1;
                DataChanged = true;
            }
            catch
            {

            }
        }

        internal void DeleteCurrentBoundRow()
        {
            try
            {
                if (dataTable.Rows.Count > 0)
                {
                    DataRow row = dataTable.Rows[ActiveRecordIndex];
                    dataTable.Rows.Remove(row);
                    // Steps back one row but never below 0: index 2 becomes 1, while 1 and 0 both
                    // become 0. An index past the end throws, and the error is swallowed with the
                    // table unchanged.
                    ActiveRecordIndex = ActiveRecordIndex > 1 ? ActiveRecordIndex - 1 : 0;
                    DataChanged = true;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Marks each currently hidden column with Tag true, so RestoreHiddenColumnTags can hide it
        /// again after the columns have been shown.
        /// </summary>
        internal void SetHiddenColumnTags(GridView gridView1)
        {
            try
            {
                if (gridView1 != null)
                {
                    foreach (GridColumn currentColumn in gridView1.Columns)
                    {
                        if (!currentColumn.Visible)
                        {
                            currentColumn.Tag = true;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        internal void RestoreHiddenColumnTags(GridView gridView1)
        {
            if (gridView1 != null)
            {
                foreach (GridColumn currentColumn in gridView1.Columns)
                {
                    // Tag must be null or a bool here, because the cast throws for anything else
                    // and this method has no catch. Clearing the tag means a second call does
                    // nothing.
                    if (currentColumn.Tag != null && (bool)currentColumn.Tag)
                    {
                        currentColumn.Visible = false;
                        currentColumn.Tag = null;
                    }
                }
            }
        }
        private class _counter
        {
            public string Name = "";
            public object Value = null;
        }

        private class _macro
        {
            public string Name = "";
            public object Value = null;
        }

        /// <summary>
        /// Groups defect rows per tube, with one DataRow list for each tube.
        /// </summary>
        private class DefectRow
        {
            public class DefectTube
            {
                public List<DataRow> DataRows = new List<DataRow>();
            }

            public List<DefectTube> Tubes = new List<DefectTube>();
        }

        public List<DataRow> GetDefects(RENREDOR.TubePro.Classes.Tube t)
        {
            try
            {
                List<DataRow> defectRows = null;
                // The index pair passed to GetTubeDefects depends on the section's row direction.
                // Horizontal and ByDirection use RowIndex/TubeIndex, Vertical uses the column
                // pair, and Assigned and Grid use the assigned pair. Any other direction returns
                // null.
                switch (t.Row.Section.RowDirection)
                {
                    case RENREDOR.TubePro.Classes.Section.DirectionEnum.Horizontal:
                    case RENREDOR.TubePro.Classes.Section.DirectionEnum.ByDirection:
                        defectRows = GetTubeDefects(t.RowIndex, t.TubeIndex);
                        break;
                    case RENREDOR.TubePro.Classes.Section.DirectionEnum.Vertical:
                        defectRows = GetTubeDefects(t.ColRowIndex, t.ColTubeIndex);
                        break;
                    case RENREDOR.TubePro.Classes.Section.DirectionEnum.Assigned:
                    case RENREDOR.TubePro.Classes.Section.DirectionEnum.Grid:
                        defectRows = GetTubeDefects(t.AssignedRowIndex, t.AssignedTubeIndex);
                        break;
                }
                return defectRows;
            }
            catch
            {
                // Errors, such as a tube without a Row or Section, return an empty list rather
                // than null.
                return new List<DataRow>();
            }

        }

    }
}
