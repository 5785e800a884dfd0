/*
 * Flattens a project into a one-row table and writes it to a new database file for mail merge.
 * Columns are built first, from the non-reserved custom properties, then one per drawing and one
 * per 3D model view. The row is then filled by walking the same collections with the same checks,
 * so each cell's column already exists when it is set. Images are stored as byte arrays, and the
 * finished table goes to the MDB handler.
 */
using System;
using System.Collections.Generic;
using System.Data;


namespace TubeProUI.DataSources.Export
{
    class MailMergeDataBase
    {
        public void ExportProjectToDataBase(Project p, String filename)
        {
            DataTable dataTable = new DataTable();
            dataTable.TableName = "TubeProProject";

            //Columns
            foreach (KeyValuePair<String, GUI.CustomProperty> pair in p.BaseProperties.CustomProperties)
            {
                // Reserved properties get neither a column nor a value, and the fill loop below
                // repeats this check so the two passes stay in step.
                if (pair.Value.Reserved == false)
                {
                    DataColumn col = dataTable.Columns.Add();
                    col.ColumnName = pair.Value.Name;
                    // Image properties become binary columns, Number becomes double, and every
                    // other type falls back to text.
                    if (pair.Value.Type == GUI.CustomProperty.PropertyType.Image)
                    {
                        col.DataType = typeof(byte[]);
                    }
                    else
                    if (pair.Value.Type == GUI.CustomProperty.PropertyType.Number)
                    {
                        col.DataType = typeof(double);
                    }
                    else
                    {
                        col.DataType = typeof(String);
                    }
                }
            }
            //Drawings
            foreach (GUI.DWG drw in p.Drawings)
            {
                DataColumn col = dataTable.Columns.Add();
                // The prefix keeps a drawing and a 3D view with the same name in separate columns;
                // DataTable rejects two columns with the same name.
                col.ColumnName = "Drawing" + drw.Name;
                col.DataType = typeof(byte[]);
            }
            //3dModels
            foreach (GUI.Views.ModelView3D m3d in p.ModelView3Ds)
            {
                DataColumn col = dataTable.Columns.Add();
                col.ColumnName = "Model3D" + m3d.Name;
                col.DataType = typeof(byte[]);
            }
            DataRow dataRow = dataTable.NewRow();
            foreach (KeyValuePair<String, GUI.CustomProperty> pair in p.BaseProperties.CustomProperties)
            {
                if (pair.Value.Reserved == false)
                {
                    if (pair.Value.Type == GUI.CustomProperty.PropertyType.Image)
                    {
                        // Image properties supply their BinaryData, and all others supply Value,
                        // which must convert to the column type chosen above.
                        dataRow[pair.Value.Name] = pair.Value.BinaryData;
                    }
                    else
                    {
                        dataRow[pair.Value.Name] = pair.Value.Value;
                    }
                }
            }
            //Drawings
            foreach (GUI.DWG drw in p.Drawings)
            {
                // Only the first page image of each drawing is exported, so PageImages must hold
                // at least one entry.
                dataRow["Drawing" + drw.Name] = RENREDOR.Classes.Static.FileHandlingFunctions.ImageToByteArray(drw.PageImages[0].Image);
            }
            //3dModels
            foreach (GUI.Views.ModelView3D m3d in p.ModelView3Ds)
            {
                dataRow["Model3D" + m3d.Name] = RENREDOR.Classes.Static.FileHandlingFunctions.ImageToByteArray(m3d.PageImages[0].Image);
            }
            dataTable.Rows.Add(dataRow);
            //Export
            FileImportExport.Types.MDB.Generic	dbHandler = new FileImportExport.Types.MDB.Generic();

            // The database file has to exist before the table can be written into it, so these two
            // calls keep this order.
            dbHandler.CreateDatabase(filename);

            dbHandler.CreateAndWriteTable(filename, dataTable);
        }
    }
}
