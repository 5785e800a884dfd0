/*
 * Builds tube shapes from an Access (JET 4.0) database over OLE DB. The "sec_alias" table lists
 * the sections. LoadSectionList stores its names and indexes in the public lists, and
 * GetSectionNames returns just the names on a connection the caller has opened. Read opens the
 * file and selects rows from the chosen table, either all of them or one section's. It turns each
 * row into a ShapeLayout.Shape with scaled, offset coordinates and creates a first section in the
 * project's layout if the layout has none.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;

namespace TubeProUI.DataSources.FileImport
{
	public class MDBImport
	{
		/// <summary>
		/// SectionNames and SectionIndexes are filled in step, so the same position in each
		/// describes one "sec_alias" row.
		/// </summary>
		public List<string> SectionNames = new List<string>();
		public List<int> SectionIndexes = new List<int>();

		/// <summary>
		/// Appends to both lists without clearing them first, so calling it twice repeats the
		/// entries. Returns false on any failure, and rows added before that failure stay in the
		/// lists.
		/// </summary>
		public bool LoadSectionList(string filename)
		{
			try
			{
				List<string> sect = new List<string>();
				using (OleDbConnection connection = new OleDbConnection("Provider=Microsoft.JET.OLEDB.4.0;data source=" + filename + ";"))
				{
				connection.Open();
				OleDbCommand cmd = new OleDbCommand("SELECT * from sec_alias", connection);
				OleDbDataAdapter adapter = new OleDbDataAdapter(cmd);
				System.Data.DataTable dt = new System.Data.DataTable();
				adapter.Fill(dt);
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					SectionNames.Add(dt.Rows[i]["sec"].ToString());
					SectionIndexes.Add(Convert.ToInt32(dt.Rows[i]["index"]));
				}

				return true;
				}
			}
			catch
			{
				return false;
			}

		}
		/// <summary>
		/// Returns null instead of throwing when the query fails, for example when the table is
		/// missing.
		/// </summary>
		public List<string> GetSectionNames(OleDbConnection conn)
		{
			try
			{
				List<string> sect = new List<string>();
				OleDbCommand cmd = new OleDbCommand("SELECT * from sec_alias", conn);
				OleDbDataAdapter adapter = new OleDbDataAdapter(cmd);
				System.Data.DataTable dt = new System.Data.DataTable();
				adapter.Fill(dt);
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					sect.Add(dt.Rows[i]["sec"].ToString());
				}
				return sect;
			}
			catch
			{
				return null;
			}
		}
		/// <summary>
		/// Removes all leading and trailing brackets, doubles any inner "]", then wraps the name in
		/// brackets: "Tubes]x" becomes "[Tubes]]x]".
		/// </summary>
		private static string QuoteIdentifier(string name)
		{
			return "[" + name.Trim('[', ']').Replace("]", "]]") + "]";
		}
		public List<ShapeLayout.Shape> Read(
			string filename,
			int sectionIndex,
			TubeProUI.Project project,
			string tableName,
			double scale,
			double xOffset,
			double yOffset
			)
		{
			try
			{
				List<ShapeLayout.Shape> list = new List<ShapeLayout.Shape>();
				using (OleDbConnection connection = new OleDbConnection("Provider=Microsoft.JET.OLEDB.4.0;data source=" + filename + ";"))
				{
				connection.Open();
				List<string> sectionNames = GetSectionNames(connection);
				OleDbCommand cmd;
				// A sectionIndex of -1 selects every row in the table, whatever its section.
				if (sectionIndex == -1)
				{
					cmd = new OleDbCommand("SELECT * from " + QuoteIdentifier(tableName), connection);
				}
				else
				{
					cmd = new OleDbCommand("SELECT * from " + QuoteIdentifier(tableName) + " where sec= " + sectionIndex, connection);
				}
				OleDbDataAdapter adapter = new OleDbDataAdapter(cmd);
				System.Data.DataTable dt = new System.Data.DataTable();
				adapter.Fill(dt);
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					System.Data.DataRow r = dt.Rows[i];
					ShapeLayout.Shape shp = new ShapeLayout.Shape();
					shp.SectionName = r["sec"].ToString();
					// A new section is created only when the layout has none at all. A row whose
					// section is unknown while other sections exist keeps its name but gets no
					// section.
					if (project.Section(shp.SectionName) == null)
					{
						if (project.Layout.Sections.Count == 0)
						{
							RENREDOR.TubePro.Classes.Section s = new RENREDOR.TubePro.Classes.Section(project.Layout);
							s.Name = shp.SectionName;
							project.Layout.AddSection(s);
						}
					}
					{
						// X adds the offset and Y subtracts it, each before scaling: with X=10,
						// xOffset=5 and scale=2 this gives 30; with Y=10, yOffset=5 and scale=2 it
						// gives 10.
						shp.X = (((xOffset + ((Convert.ToDouble(r["X"])))) * scale));
						shp.Y = ((-yOffset + (Convert.ToDouble(r["Y"]))) * scale);
						// Every tube gets the first section's outside diameter, whatever its own
						// section, so the layout needs at least one section here.
						shp.Radius = (((project.Layout.Sections[0].TubeOD / 2)) * scale);
						shp.Radius2 = shp.Radius;
						shp.RowDirection = ShapeLayout.RowDirectionEnum.Assigned;
						shp.AssignedRowIndex = Convert.ToInt32(r["row"]);
						shp.AssignedTubeIndex = Convert.ToInt32(r["col"]);
					}

					list.Add(shp);
				}

				return list;
				}
			}
			catch
			{
				// Any failure, including a bad file, a bad table name or a bad value, discards the
				// partial list and returns null.
				return null;
			}

		}
	}
}
