/*
 * Exports tubes to a Jet database file. CoreStarCompatible.Write creates a fresh database through
 * Generic, writes a sec_alias table of section names numbered from 1, then writes a tube table
 * with one row per shape. Generic.CreateDatabase deletes any existing file before it creates the
 * empty database. CreateAndWriteTable issues a CREATE TABLE built from a DataTable's columns,
 * followed by one parameterised INSERT per row. Both Generic methods report failure as false
 * rather than throwing, and Write stops at the first false.
 */
using System.Collections.Generic;
using TubeProUI;
using static TubeProUI.ShapeLayout;
using RENREDOR.Classes.Objects.StructureHandling;
using System;
using System.Data;
using System.Data.OleDb;
using System.Runtime.InteropServices;

namespace FileImportExport.Types
{
    public class MDB
    {

        public MDB() {
        
        
        }

        /// <summary>
        /// Write out a CoreStar / TubeMaster compatible MDB file.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="shapes"></param>
        /// <returns></returns>
        public class CoreStarCompatible
        {

            /// <summary>
            /// Offsets are added before scaling, so with xoffset 2, X 3 and scale 10 the stored X
            /// is 50. Y is not negated here, unlike the DXF export.
            /// </summary>
            public bool Write(string filename, Project project, List<Shape> shapes, string tableName, double scale, string exportUnit, double xoffset, double yoffset)
            {
                // write out a file compatible with the format used by CoreStar and TubeMaster
                // rows start at 1, base row is called TubeSheet (must check for this).
                // columns are restarted for each row so there is a field Col2

                //		[row]	[col2]	[sec]	[is_periph]	[is_marked]	[X]	[Y]	[Diameter]	[SymbolIndex]	[ColorARGB]	
                //1	1	0	 1	 FALSE	 1	-1	 - 2.71374	 - 4.27355	 2.00033	 1	 - 16776961
                //2	TubeSheet	 2	 1	 FALSE	 1	-1	 - 0.71342	 - 4.27355	 2.00033	 1	 - 16776961
                //3	TubeSheet	 3	 1	 FALSE	 1	-1	 1.28691	 - 4.27355	 2.00033	 1	 - 16776961
                //4	TubeSheet	 4	 1	 FALSE	 1	-1	 3.28724	 - 4.27355	 2.00033	 1	 - 16776961
                //5	TubeSheet	 5	 1	 FALSE	 1	-1	 5.29947	 - 4.27355	 2.00033	 1	 - 16776961
                //6	TubeSheet	 1	 1	 FALSE	 1	-1	 - 2.71374	 - 2.25989	 2.00033	 1	 - 16776961
                double dx = project.ShapeLayout.MinTubeX;
                double dy = project.ShapeLayout.MinTubeY;

                MDB.Generic mdb = new Generic();
                // CreateDatabase deletes any file already at this path, so each export starts from
                // an empty database.
                if (!mdb.CreateDatabase(filename))
                    return false;

                /// write out a "sec_alias" table that holds the names for each section
                DataTable s = new DataTable("sec_alias");
                // Section names get indexes 1, 2, 3 and so on, in SectionNames order. The tube
                // table's sec column is SectionID + 1, so a SectionID of 0 refers to index 1.
                s.Columns.Add("sec", typeof(string)).MaxLength = 50;
                s.Columns.Add("index", typeof(short));
                DataRow w;
                int i = 1;
                foreach (string se in project.ShapeLayout.SectionNames)
                {
                    w = s.Rows.Add();
                    w["sec"] = se;
                    w["index"] = (short)i;
                    i++;
                }
                if (!mdb.CreateAndWriteTable(filename, s))
                    return false;

                // The column order here is also the order of the INSERT parameters, because
                // CreateAndWriteTable fills VALUES by position from ItemArray.
                s = new DataTable(tableName);
                s.Columns.Add("row", typeof(short));
                s.Columns.Add("col", typeof(short));
                s.Columns.Add("sec", typeof(short));
                s.Columns.Add("is_periph", typeof(bool));
                s.Columns.Add("is_marked", typeof(short));
                s.Columns.Add("X", typeof(float));
                s.Columns.Add("Y", typeof(float));
                s.Columns.Add("Diameter", typeof(float));
                s.Columns.Add("SymbolIndex", typeof(short));
                s.Columns.Add("ColorARGB", typeof(Int32));
                s.Columns.Add("Section", typeof(string));
                s.Columns.Add("XML", typeof(string));
                s.Columns.Add("Unit of Measurement", typeof(string));

                foreach (Shape h in shapes)
                {
                    w = s.Rows.Add();
                    // Vertical layouts use column indices, Horizontal layouts use row indices, and
                    // every other RowDirection uses the assigned indices.
                    if (h.RowDirection == RowDirectionEnum.Vertical)
                    {
                        w["row"] = (short)h.ColIndex;
                        w["col"] = (short)h.ColTubeIndex;
                    }
                    else if (h.RowDirection == RowDirectionEnum.Horizontal)
                    {

                        w["row"] = (short)h.RowIndex;
                        w["col"] = (short)h.RowTubeIndex;
                    }
                    else
                    {
                        w["row"] = (short)h.AssignedRowIndex;
                        w["col"] = (short)h.AssignedTubeIndex;
                    }

                    w["sec"] = (short)h.SectionID + 1;
                    w["is_periph"] = false;
                    // is_marked is 0 for a plug and -1 for every other tube.
                    w["is_marked"] = h.IsPlug ? 0 : -1;
                    w["X"] = (float)((xoffset + h.X) * scale);
                    w["Y"] = (float)((yoffset + h.Y) * scale);
                    // Diameter is twice the radius times scale, so radius 1.5 at scale 10 stores
                    // 30.
                    w["Diameter"] = (float)h.Radius * 2f * scale;
                    w["SymbolIndex"] = ((short)h.SymbolIndex);
                    w["ColorARGB"] = h.ColorARGB;
                    w["Section"] = h.SectionName;
                    w["XML"] = h.XMLData;
                    w["Unit of Measurement"] = exportUnit;
                }

                if (!mdb.CreateAndWriteTable(filename, s))
                    return false;

                return true;
            }
        }

        public class Generic
        {

            public bool CreateDatabase(string filename)
            {

                try
                {
                    // An existing file is removed so that Create can make a new database at the
                    // same path.
                    if (System.IO.File.Exists(filename))
                    {
                        // delete 
                        System.IO.File.Delete(filename);
                    }


                    string connectionString = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filename;
                    // The COM type with this class ID is instantiated and cast to ADOX.Catalog,
                    // whose Create builds the empty Jet 4.0 database from the connection string.
                    Type t = Type.GetTypeFromCLSID(new Guid("00000602-0000-0010-8000-00AA006D2EA4"));
                    ADOX.Catalog cat = (ADOX.Catalog)Activator.CreateInstance(t);
                    
                    cat.Create(connectionString);
                    cat = null;

                    return true;
                }
                catch (Exception ex)
                {
                    // Any exception, whether from the delete or from the COM calls, ends as false
                    // and its details are dropped.
                    return false;
                }

            }
            public bool CreateAndWriteTable(string filename, DataTable dataTable)
            {
                try
                {
                    // Each call opens its own connection to the file, so CreateDatabase must
                    // already have created the database at this path.
                    OleDbConnection myConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filename);
                    OleDbCommand myCommand = new OleDbCommand();
                    myCommand.Connection = myConnection;
                    myCommand.CommandType = CommandType.Text;

                    myConnection.Open();

                    DataStructureHandling dsh = new DataStructureHandling();
                    // Builds the column list: for example, columns row and Section give "([row]
                    // T1,[Section] T2)", where each T is the type name mapped by
                    // GetCREATETABLEDataTypeName. The brackets let names with spaces, such as
                    // "Unit of Measurement", pass through.
                    string strCreateTableCommand = "(";
                    foreach (DataColumn dataColumn in dataTable.Columns)
                    {
                        string columnName = dataColumn.ColumnName;
                        string dataTypeName = dataColumn.DataType.Name;
                        string JETDataType = dsh.GetCREATETABLEDataTypeName(dataTypeName);

                        strCreateTableCommand += "[" + columnName + "] " + JETDataType + ",";
                    }
                    // Removes the trailing comma left by the loop.
                    strCreateTableCommand = strCreateTableCommand.Remove(strCreateTableCommand.Length - 1);
                    strCreateTableCommand += ")";

                    myCommand.CommandText = "CREATE TABLE " + dataTable.TableName + strCreateTableCommand;
                    myCommand.ExecuteNonQuery();

                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        // A row of three values becomes "INSERT INTO t VALUES (?,?,?)" with the
                        // values bound in the same order, since OleDb matches "?" parameters by
                        // position rather than by name.
                        string strValidInsertIntoCommand = "INSERT INTO " + dataTable.TableName + " VALUES (";
                        // Parameters from the previous row are cleared because the same command
                        // object is reused for every row.
                        myCommand.Parameters.Clear();
                        // adds a parameter placeholder for each value
                        foreach (object fieldValue in dataRow.ItemArray)
                        {
                            strValidInsertIntoCommand += "?,";
                            myCommand.Parameters.AddWithValue("?", fieldValue);
                        }
                        // removes the last comma
                        strValidInsertIntoCommand = strValidInsertIntoCommand.Remove(strValidInsertIntoCommand.Length - 1);
                        strValidInsertIntoCommand += ")";

                        myCommand.CommandText = strValidInsertIntoCommand;
                        myCommand.ExecuteNonQuery();
                    }
                    myConnection.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    // Any failure returns false, and rows inserted before the failure stay in the
                    // file.
                    return false;
                }
            }
        }

    }
}
