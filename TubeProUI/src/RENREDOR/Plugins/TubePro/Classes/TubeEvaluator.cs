/*
 * Keeps a DataSource table of inspection rows in step with a Section's tubes and rates those rows
 * against the items of a Legend. The two EnsureAllTubesHasDataRow methods add one row per tube,
 * keyed by Row and Tube. They also refresh the geometry columns, drop rows with no matching tube
 * and re-sort the table. SetMaxTubeDefect and CategorizeTubeItem pick each tube's governing row
 * and copy its values onto the Tube, and CategorizeDataRow tests single rows against legend
 * expressions in a private cloned table. ClassifyTubeSectionTable writes a Classification column
 * for the whole table, and Dispose releases the clone.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using RENREDOR.Classes.Objects;
using RENREDOR.Classes.Objects.Static;
using static RENREDOR.Plugins.TubePro.Classes.TubingComponent.Parts;
using GUI;
using RENREDOR.TubePro.Classes;
using TubeProUI;

namespace RENREDOR.Plugins.TubePro.Classes
{
	public class TubeEvaluator : IDisposable
	{
		/// <summary>
		/// Codes come from the comma-separated constructor argument and are not trimmed, so "A, B"
		/// yields " B", which never equals "B". The field is null when no codes were given.
		/// </summary>
		private string[] _criticalCodes;

		/// <summary>
		/// Its BaseItems are scanned by ClassifyTubeSectionTable and CategorizeDataRow. The legend
		/// parameter of ClassifyTubeSectionTable is used only for its Inspection counters.
		/// </summary>
		private Legend _legend;

		/// <summary>
		/// Empty copy of the caller's schema. CategorizeDataRow imports one row at a time into it
		/// so that DataTable.Select can evaluate a legend expression against that single row.
		/// </summary>
		private DataTable _dataTable;

		/// <summary>
		/// Clone copies only columns and constraints, not rows. With a null table the clone stays
		/// null, and CategorizeDataRow then returns -1 through its catch.
		/// </summary>
		public TubeEvaluator(string criticalDefectCodes, Legend legend, DataTable table)
		{
			if (criticalDefectCodes != null)
			{
				_criticalCodes = criticalDefectCodes.Split(',');
			}
			this._legend = legend;
			if (table != null)
			{
				_dataTable = table.Clone();
			}
		}

		/// <summary>
		/// Matching is exact and case-sensitive. Callers upper-case the code first, so a critical
		/// code configured in lower case never matches. Returns false when no codes were
		/// configured.
		/// </summary>
		public bool IsCriticalCode(string code)
		{
			string[] criticalCodes = _criticalCodes ?? new string[0];
			foreach (string text in criticalCodes)
			{
				if (code == text)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Row keys add the section's RowIndexOffset and ColIndexOffset to the tube indexes for
		/// Horizontal, ByDirection, Vertical and Grid. Assigned uses the raw assigned indexes.
		/// CancelEvents is held true from the start of the pass and reset at its end.
		/// </summary>
		public void EnsureAllTubesHasDataRow(Section section, DataSource dataSource, bool doFullReset)
		{
			dataSource.CancelEvents = true;
			// 25.4 converts tube OD from inches to millimetres for SI layouts. SetMaxTubeDefect
			// multiplies by 1/25.4 to convert back.
			double odFactor = 1.0;
			if (section.Layout.UnitSet == TubeLayout.UnitSetEnum.SI)
			{
				odFactor = 25.4;
			}
			bool tableChanged = false;
			// New rows are held aside and only added after the orphan scan, so they are never
			// checked against GetTube.
			List<DataRow> newRows = new List<DataRow>();
			foreach (Tube allTube in section.GetAllTubes())
			{
				DataRow[] existingRows = null;
				int rowNumber = 0;
				int tubeNumber = 0;
				// Example: a Horizontal tube with RowIndex 3 and TubeIndex 7, in a section with
				// offsets 10 and 0, is looked up as Row='13' AND Tube='7'.
				switch (section.RowDirection)
				{
				case Section.DirectionEnum.Horizontal:
				case Section.DirectionEnum.ByDirection:
					existingRows = dataSource.dataTable.Select("Row='" + (allTube.RowIndex + allTube.Row.Section.RowIndexOffset) + "' AND Tube='" + (allTube.TubeIndex + allTube.Row.Section.ColIndexOffset) + "'");
					rowNumber = allTube.RowIndex + allTube.Row.Section.RowIndexOffset;
					tubeNumber = allTube.TubeIndex + allTube.Row.Section.ColIndexOffset;
					break;
				case Section.DirectionEnum.Vertical:
					existingRows = dataSource.dataTable.Select("Row='" + (allTube.ColRowIndex + allTube.Row.Section.RowIndexOffset) + "' AND Tube='" + (allTube.ColTubeIndex + allTube.Row.Section.ColIndexOffset) + "'");
					rowNumber = allTube.ColRowIndex + allTube.Row.Section.RowIndexOffset;
					tubeNumber = allTube.ColTubeIndex + allTube.Row.Section.ColIndexOffset;
					break;
				case Section.DirectionEnum.Grid:
					existingRows = dataSource.dataTable.Select("Row='" + (allTube.AssignedRowIndex + allTube.Row.Section.RowIndexOffset) + "' AND Tube='" + (allTube.AssignedTubeIndex + allTube.Row.Section.ColIndexOffset) + "'");
					rowNumber = allTube.AssignedRowIndex + allTube.Row.Section.RowIndexOffset;
					tubeNumber = allTube.AssignedTubeIndex + allTube.Row.Section.ColIndexOffset;
					break;
				case Section.DirectionEnum.Assigned:
					existingRows = dataSource.dataTable.Select("Row='" + allTube.AssignedRowIndex + "' AND Tube='" + allTube.AssignedTubeIndex + "'");
					rowNumber = allTube.AssignedRowIndex;
					tubeNumber = allTube.AssignedTubeIndex;
					break;
				}
				// Non-short-circuit OR: with doFullReset a new row is queued even when rows
				// already exist for the tube, and the new row replaces them.
				if (existingRows.Length == 0 | doFullReset)
				{
					tableChanged = true;
					foreach (DataRow existingRow in existingRows)
					{
						dataSource.dataTable.Rows.Remove(existingRow);
					}
					// NewRow gives a detached row with the table's schema. It joins Rows only in
					// the add loop after orphan removal.
					DataRow dataRow = dataSource.dataTable.NewRow();
					dataRow.BeginEdit();
					dataRow["Row"] = rowNumber;
					dataRow["Tube"] = tubeNumber;
					// Each optional column is written in its own try, so a table missing Percent,
					// Tube O.D. or Nominal Wall still gets the others. Row and Tube are not
					// guarded, so those columns must exist.
					try
					{
						dataRow["Percent"] = DBNull.Value;
					}
					catch
					{
					}
					try
					{
						dataRow["Tube O.D."] = allTube.OD * odFactor;
					}
					catch
					{
					}
					try
					{
						dataRow["Nominal Wall"] = allTube.Thickness;
					}
					catch
					{
					}
					newRows.Add(dataRow);
					dataRow.EndEdit();
				}
				else
				{
					// Existing rows are rewritten only when the tube's geometry flag is set.
					// Clearing the flag makes later calls skip the tube until its geometry changes
					// again. Every matching row gets the same OD and wall.
					if (!allTube.GeometryUpdatedFlag)
					{
						continue;
					}
					allTube.GeometryUpdatedFlag = false;
					DataRow[] rowsToUpdate = existingRows;
					foreach (DataRow existingRow in rowsToUpdate)
					{
						existingRow.BeginEdit();
						existingRow["Tube O.D."] = allTube.OD * odFactor;
						existingRow["Nominal Wall"] = allTube.Thickness;
						existingRow.EndEdit();
					}
				}
			}
			// Each row's Row and Tube values are passed to section.GetTube, and a null result
			// marks the row as orphaned.
			List<DataRow> orphanedRows = new List<DataRow>();
			for (int j = 0; j < dataSource.dataTable.Rows.Count; j++)
			{
				DataRow tableRow = dataSource.dataTable.Rows[j];
				if (section.GetTube(Convert.ToInt32(tableRow["Row"]), Convert.ToInt32(tableRow["Tube"])) == null)
				{
					orphanedRows.Add(tableRow);
				}
			}
			// When every row is orphaned, which includes an empty table where 0 equals 0, all rows
			// are cleared in one call. This branch does not set tableChanged.
			if (orphanedRows.Count == dataSource.dataTable.Rows.Count)
			{
				dataSource.dataTable.Rows.Clear();
			}
			else
			{
				for (int k = 0; k < orphanedRows.Count; k++)
				{
					tableChanged = true;
					dataSource.dataTable.Rows.Remove(orphanedRows[k]);
				}
			}
			foreach (DataRow item in newRows)
			{
				dataSource.dataTable.Rows.Add(item);
			}
			// Sorting through DataView.ToTable assigns a new table object to dataSource.dataTable.
			// Anything still holding the old table or its DataRows stops seeing later edits.
			if (tableChanged)
			{
				DataView sortedView = new DataView(dataSource.dataTable);
				sortedView.Sort = "Row,Tube";
				dataSource.dataTable = sortedView.ToTable();
			}
			dataSource.CancelEvents = false;
		}

		/// <summary>
		/// Same steps as EnsureAllTubesHasDataRow, with three differences. Keys use tube indexes
		/// without section offsets, and Grid shares the Assigned case. Orphans are always removed
		/// one at a time, so a fully orphaned table sets tableChanged and is re-sorted.
		/// </summary>
		public void EnsureAllTubesHasDataRow_NoOffset(Section section, DataSource dataSource, bool doFullReset)
		{
			dataSource.CancelEvents = true;
			double odFactor = 1.0;
			if (section.Layout.UnitSet == TubeLayout.UnitSetEnum.SI)
			{
				odFactor = 25.4;
			}
			bool tableChanged = false;
			List<DataRow> newRows = new List<DataRow>();
			foreach (Tube allTube in section.GetAllTubes())
			{
				DataRow[] existingRows = null;
				int rowNumber = 0;
				int tubeNumber = 0;
				switch (section.RowDirection)
				{
				case Section.DirectionEnum.Horizontal:
				case Section.DirectionEnum.ByDirection:
					existingRows = dataSource.dataTable.Select("Row='" + allTube.RowIndex + "' AND Tube='" + allTube.TubeIndex + "'");
					rowNumber = allTube.RowIndex;
					tubeNumber = allTube.TubeIndex;
					break;
				case Section.DirectionEnum.Vertical:
					existingRows = dataSource.dataTable.Select("Row='" + allTube.ColRowIndex + "' AND Tube='" + allTube.ColTubeIndex + "'");
					rowNumber = allTube.ColRowIndex;
					tubeNumber = allTube.ColTubeIndex;
					break;
				case Section.DirectionEnum.Grid:
				case Section.DirectionEnum.Assigned:
					existingRows = dataSource.dataTable.Select("Row='" + allTube.AssignedRowIndex + "' AND Tube='" + allTube.AssignedTubeIndex + "'");
					rowNumber = allTube.AssignedRowIndex;
					tubeNumber = allTube.AssignedTubeIndex;
					break;
				}
				if (existingRows.Length == 0 | doFullReset)
				{
					tableChanged = true;
					foreach (DataRow existingRow in existingRows)
					{
						dataSource.dataTable.Rows.Remove(existingRow);
					}
					DataRow dataRow = dataSource.dataTable.NewRow();
					dataRow.BeginEdit();
					dataRow["Row"] = rowNumber;
					dataRow["Tube"] = tubeNumber;
					try
					{
						dataRow["Percent"] = DBNull.Value;
					}
					catch
					{
					}
					try
					{
						dataRow["Tube O.D."] = allTube.OD * odFactor;
					}
					catch
					{
					}
					try
					{
						dataRow["Nominal Wall"] = allTube.Thickness;
					}
					catch
					{
					}
					newRows.Add(dataRow);
					dataRow.EndEdit();
				}
				else
				{
					if (!allTube.GeometryUpdatedFlag)
					{
						continue;
					}
					allTube.GeometryUpdatedFlag = false;
					DataRow[] rowsToUpdate = existingRows;
					foreach (DataRow existingRow in rowsToUpdate)
					{
						existingRow.BeginEdit();
						existingRow["Tube O.D."] = allTube.OD * odFactor;
						existingRow["Nominal Wall"] = allTube.Thickness;
						existingRow.EndEdit();
					}
				}
			}
			List<DataRow> orphanedRows = new List<DataRow>();
			for (int j = 0; j < dataSource.dataTable.Rows.Count; j++)
			{
				DataRow tableRow = dataSource.dataTable.Rows[j];
				if (section.GetTube(Convert.ToInt32(tableRow["Row"]), Convert.ToInt32(tableRow["Tube"])) == null)
				{
					orphanedRows.Add(tableRow);
				}
			}
			for (int k = 0; k < orphanedRows.Count; k++)
			{
				tableChanged = true;
				dataSource.dataTable.Rows.Remove(orphanedRows[k]);
			}
			foreach (DataRow item in newRows)
			{
				dataSource.dataTable.Rows.Add(item);
			}
			if (tableChanged)
			{
				DataView sortedView = new DataView(dataSource.dataTable);
				sortedView.Sort = "Row,Tube";
				dataSource.dataTable = sortedView.ToTable();
			}
			dataSource.CancelEvents = false;
		}

		public void SetSectionMaxTubeDefects(Section section, DataSource dataSource, bool BypassEnyityBaseProperties = false)
		{
			// PopulateGetAllTubes is called before enumerating so that GetAllTubes reflects the
			// section's current tubes. Each tube is then evaluated on its own.
			section.PopulateGetAllTubes();
			foreach (Tube allTube in section.GetAllTubes())
			{
				SetMaxTubeDefect(allTube, dataSource, BypassEnyityBaseProperties);
			}
		}

		/// <summary>
		/// Walks the tube's rows in list order, sets each IsMaxDefect to "No" and picks one row as
		/// the max. A critical code, or NDD, NDI, G or 1, takes priority. Any other row competes on
		/// Percent, where the highest wins and a tie keeps the earlier row. Any exception is
		/// swallowed, which leaves the tube partly updated.
		/// </summary>
		public void SetMaxTubeDefect(Tube t, DataSource dataSource, bool BypassEnyityBaseProperties = false)
		{
			try
			{
				// 1/25.4 turns millimetre ODs read from SI rows back into inches.
				double odFactor = 1.0;
				if (t.Row.Section.Layout.UnitSet == TubeLayout.UnitSetEnum.SI)
				{
					odFactor = 0.03937007874015748;
				}
				// Inspected is set true again only when a row has a priority code or a non-empty
				// Percent.
				t.Inspected = false;
				List<DataRow> list = null;
				switch (t.Row.Section.RowDirection)
				{
				case Section.DirectionEnum.Horizontal:
				case Section.DirectionEnum.ByDirection:
					list = dataSource.GetTubeDefects(t.RowIndex, t.TubeIndex);
					break;
				case Section.DirectionEnum.Vertical:
					list = dataSource.GetTubeDefects(t.ColRowIndex, t.ColTubeIndex);
					break;
				case Section.DirectionEnum.Grid:
					list = dataSource.GetTubeDefects(t.AssignedRowIndex, t.AssignedTubeIndex);
					break;
				case Section.DirectionEnum.Assigned:
					list = dataSource.GetTubeDefects(t.AssignedRowIndex, t.AssignedTubeIndex);
					break;
				}
				// Starting at -1 lets any non-negative Percent win the first comparison. Example:
				// Percents 20, 45 and 30 leave maxDefect at index 1 and maxPercent at 45.
				double maxPercent = -1.0;
				if (list.Count > 0)
				{
					int defectIndex = 0;
					using (List<DataRow>.Enumerator enumerator = list.GetEnumerator())
					{
						for (; enumerator.MoveNext(); defectIndex++)
						{
							DataRow current = enumerator.Current;
							current["IsMaxDefect"] = "No";
							if (IsCriticalCode(current["Code"].ToString().ToUpper()) || current["Code"].ToString().ToUpper() == "NDD" || current["Code"].ToString().ToUpper() == "NDI" || current["Code"].ToString().ToUpper() == "G" || current["Code"].ToString().ToUpper() == "1")
							{
								t.Inspected = true;
								// For codes other than NDD, NDI, G and 1 this check returns false,
								// so such a critical row always becomes the max. An NDD row is
								// skipped when an earlier row of the tube is already marked "Yes".
								if (!moreSevereDefectExists(dataSource, t, current))
								{
									// Clears "Yes" from every row of the tube first, so only the
									// chosen row stays marked.
									resetMaxDefects(dataSource, t);
									t.maxDefect = defectIndex;
									list[t.maxDefect]["IsMaxDefect"] = "Yes";
									// Geometry is overwritten unless the bypass is set. A missing
									// OD falls back to the section's TubeOD, scaled by the same
									// factor.
									if (!BypassEnyityBaseProperties)
									{
										if (current["Nominal Wall"] != DBNull.Value)
										{
											t.Thickness = Convert.ToDouble(current["Nominal Wall"]);
										}
										if (current["Tube O.D."] != DBNull.Value)
										{
											t.OD = Convert.ToDouble(current["Tube O.D."]) * odFactor;
										}
										else
										{
											t.OD = t.Row.Section.TubeOD * odFactor;
										}
									}
									t.Code = current["Code"].ToString();
									if (current["Nominal Wall"] != DBNull.Value)
									{
										t.ThicknessWallLoss = Convert.ToDouble(current["Nominal Wall"]);
									}
									else
									{
										t.ThicknessWallLoss = 0.0;
									}
									// -1 is the value kept when the row has no Percent.
									if (current["Percent"] != DBNull.Value)
									{
										t.PercentWallLoss = Convert.ToDouble(current["Percent"]);
									}
									else
									{
										t.PercentWallLoss = -1.0;
									}
									// "ID" or "I.D." maps to 1 and "OD" or "O.D." to 2. Other text
									// is parsed as an integer, so "3" gives 3, while non-numeric
									// text throws and ends the whole evaluation through the outer
									// catch. DBNull gives 0, and an empty string leaves Side
									// unchanged.
									if (current["Side"] != DBNull.Value)
									{
										if (!string.IsNullOrEmpty(current["Side"].ToString()))
										{
											if (current["Side"].ToString() == "ID" || current["Side"].ToString() == "I.D.")
											{
												t.Side = 1;
											}
											else if (current["Side"].ToString() == "OD" || current["Side"].ToString() == "O.D.")
											{
												t.Side = 2;
											}
											else
											{
												t.Side = Convert.ToInt32(current["Side"]);
											}
										}
									}
									else
									{
										t.Side = 0;
									}
								}
								// A critical code stops the scan. Later rows are not visited, and
								// resetMaxDefects has already set them to "No".
								if (IsCriticalCode(current["Code"].ToString().ToUpper()))
								{
									break;
								}
							}
							else
							{
								// Geometry is copied from every non-priority row in turn, so the
								// last such row visited decides the tube's Thickness and OD.
								if (!BypassEnyityBaseProperties)
								{
									if (current["Nominal Wall"] != DBNull.Value)
									{
										t.Thickness = Convert.ToDouble(current["Nominal Wall"]);
									}
									if (current["Tube O.D."] != DBNull.Value)
									{
										t.OD = Convert.ToDouble(current["Tube O.D."]) * odFactor;
									}
									else
									{
										t.OD = t.Row.Section.TubeOD * odFactor;
									}
								}
								// A row with an empty Percent is skipped entirely: it neither
								// marks the tube inspected nor competes for max.
								if (!(list[defectIndex]["Percent"].ToString() != ""))
								{
									continue;
								}
								// Parsing uses the current culture, so under a comma-decimal
								// culture "12,5" reads as 12.5.
								double percent = Convert.ToDouble(list[defectIndex]["Percent"], CultureInfo.CurrentCulture);
								// A 0 percent row with a blank code marks the tube inspected. It
								// sets the row at t.maxDefect to "No" without choosing a new max.
								if (percent == 0.0 && string.IsNullOrWhiteSpace(list[defectIndex]["Code"].ToString()))
								{
									list[t.maxDefect]["IsMaxDefect"] = "No";
									t.Inspected = true;
								}
								else if (percent > maxPercent)
								{
									resetMaxDefects(dataSource, t);
									maxPercent = percent;
									t.Inspected = true;
									t.maxDefect = defectIndex;
									list[t.maxDefect]["IsMaxDefect"] = "Yes";
								}
							}
						}
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Returns true only when dr carries NDD, NDI, G or 1 and some row of the same tube is
		/// already marked "Yes". Any exception yields false.
		/// </summary>
		private bool moreSevereDefectExists(DataSource dataSource, Tube t, DataRow dr)
		{
			try
			{
				if (dr["Code"].ToString().ToUpper() == "NDD" || dr["Code"].ToString().ToUpper() == "NDI" || dr["Code"].ToString().ToUpper() == "G" || dr["Code"].ToString().ToUpper() == "1")
				{
					List<DataRow> defects = getDefects(dataSource, t);
					foreach (DataRow item in defects)
					{
						if (item["IsMaxDefect"].ToString() == "Yes")
						{
							return true;
						}
					}
					return false;
				}
				return false;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// These are the same DataRow objects the caller is iterating, so the "No" marks are
		/// visible in its list.
		/// </summary>
		private void resetMaxDefects(DataSource dataSource, Tube t)
		{
			List<DataRow> defects = getDefects(dataSource, t);
			foreach (DataRow item in defects)
			{
				item["IsMaxDefect"] = "No";
			}
		}

		/// <summary>
		/// Uses the same direction switch as the other lookups: Horizontal and ByDirection use
		/// RowIndex and TubeIndex, and Vertical uses the column indexes. Grid and Assigned use
		/// assigned indexes. No section offsets are added, and an unlisted direction returns null.
		/// </summary>
		private List<DataRow> getDefects(DataSource dataSource, Tube t)
		{
			List<DataRow> result = null;
			switch (t.Row.Section.RowDirection)
			{
			case Section.DirectionEnum.Horizontal:
			case Section.DirectionEnum.ByDirection:
				result = dataSource.GetTubeDefects(t.RowIndex, t.TubeIndex);
				break;
			case Section.DirectionEnum.Vertical:
				result = dataSource.GetTubeDefects(t.ColRowIndex, t.ColTubeIndex);
				break;
			case Section.DirectionEnum.Grid:
				result = dataSource.GetTubeDefects(t.AssignedRowIndex, t.AssignedTubeIndex);
				break;
			case Section.DirectionEnum.Assigned:
				result = dataSource.GetTubeDefects(t.AssignedRowIndex, t.AssignedTubeIndex);
				break;
			}
			return result;
		}

		/// <summary>
		/// Maps a Defect back to its source row by DataRowIndex, which CategorizeTubeItem set to
		/// the row's position in the tube's list. The result is right only while that list keeps
		/// the same order. Any failure, such as an out-of-range index, returns null.
		/// </summary>
		public DataRow DefectDataRow(Tube.Defect d)
		{
			try
			{
				List<DataRow> list = null;
				DataSource dataSource = d.Tube.Row.Section.DataSource;
				switch (d.Tube.Row.Section.RowDirection)
				{
				case Section.DirectionEnum.Horizontal:
				case Section.DirectionEnum.ByDirection:
					list = dataSource.GetTubeDefects(d.Tube.RowIndex, d.Tube.TubeIndex);
					break;
				case Section.DirectionEnum.Vertical:
					list = dataSource.GetTubeDefects(d.Tube.ColRowIndex, d.Tube.ColTubeIndex);
					break;
				case Section.DirectionEnum.Grid:
					list = dataSource.GetTubeDefects(d.Tube.AssignedRowIndex, d.Tube.AssignedTubeIndex);
					break;
				case Section.DirectionEnum.Assigned:
					list = dataSource.GetTubeDefects(d.Tube.AssignedRowIndex, d.Tube.AssignedTubeIndex);
					break;
				}
				return list[d.DataRowIndex];
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Rebuilds t.Defects with one Defect per row and returns the legend category of the
		/// governing row, or -1. maxDefect is set by a critical-coded row, or by a row whose
		/// Percent beats the best so far, whichever comes later. Rows [critical, 10%] and [10%,
		/// critical] both end with maxDefect 1.
		/// </summary>
		public int CategorizeTubeItem(Tube t, DataSource dataSource)
		{
			try
			{
				List<DataRow> list = null;
				switch (t.Row.Section.RowDirection)
				{
				case Section.DirectionEnum.Horizontal:
				case Section.DirectionEnum.ByDirection:
					list = dataSource.GetTubeDefects(t.RowIndex, t.TubeIndex);
					break;
				case Section.DirectionEnum.Vertical:
					list = dataSource.GetTubeDefects(t.ColRowIndex, t.ColTubeIndex);
					break;
				case Section.DirectionEnum.Grid:
					list = dataSource.GetTubeDefects(t.AssignedRowIndex, t.AssignedTubeIndex);
					break;
				case Section.DirectionEnum.Assigned:
					list = dataSource.GetTubeDefects(t.AssignedRowIndex, t.AssignedTubeIndex);
					break;
				}
				// Reset to 0 so the first row governs when no row is critical or has a Percent.
				t.maxDefect = 0;
				t.Defects = new List<Tube.Defect>();
				if (list.Count > 0)
				{
					double maxPercent = -1.0;
					int defectIndex = 0;
					foreach (DataRow item in list)
					{
						if (IsCriticalCode(item["Code"].ToString().ToUpper()))
						{
							t.maxDefect = defectIndex;
						}
						else if (!string.IsNullOrEmpty(item["Percent"].ToString()))
						{
							double percent = Convert.ToDouble(item["Percent"].ToString(), CultureInfo.CurrentCulture);
							if (percent > maxPercent)
							{
								maxPercent = percent;
								t.maxDefect = defectIndex;
							}
						}
						Tube.Defect defect = new Tube.Defect();
						defect.DataRowIndex = defectIndex;
						try
						{
							// With a Landmark value, Location is measured from that support's
							// position. With landmark at 100 and Location 12, the result is 112
							// when TestFrom is 0 and 88 otherwise. Without a landmark and TestFrom
							// non-zero, the parsed location is taken from the far end. A tube of
							// length 240 with location 40 gives 200.
							if (item.Table.Columns.Contains("Landmark"))
							{
								if (!string.IsNullOrEmpty(item["Landmark"].ToString()))
								{
									double landmarkLocation = t.Row.Section.Layout.Component.Shell.SupportLocation3D(item["Landmark"].ToString());
									if (t.Row.Section.Layout.Component.TestFrom == 0)
									{
										defect.Location = Convert.ToDouble(item["Location"]) + landmarkLocation;
									}
									else
									{
										defect.Location = landmarkLocation - Convert.ToDouble(item["Location"]);
									}
								}
								else if (t.Row.Section.Layout.Component.TestFrom == 0)
								{
									defect.Location = DefectLocation(item["Location"].ToString());
								}
								else
								{
									defect.Location = t.Row.Section.Layout.Component.TubeLength - DefectLocation(item["Location"].ToString());
								}
							}
							else if (t.Row.Section.Layout.Component.TestFrom == 0)
							{
								defect.Location = DefectLocation(item["Location"].ToString());
							}
							else
							{
								defect.Location = t.Row.Section.Layout.Component.TubeLength - DefectLocation(item["Location"].ToString());
							}
							// Length comes from Extent, or from a "Cursor Length:" part embedded
							// in Location.
							defect.Length = DefectLength(item["Location"].ToString(), item["Extent"].ToString());
							defect.Code = item["Code"].ToString();
							if (item["Tube O.D."] != DBNull.Value)
							{
								defect.Diameter = Convert.ToDouble(item["Tube O.D."]);
							}
							else
							{
								defect.Diameter = 0.0;
							}
							if (item["Nominal Wall"] != DBNull.Value)
							{
								defect.Thickness = Convert.ToDouble(item["Nominal Wall"]);
							}
							else
							{
								defect.Thickness = 0.0;
							}
						}
						catch
						{
						}
						t.Defects.Add(defect);
						defect.Tube = t;
						defectIndex++;
					}
					{
						foreach (Tube.Defect defect2 in t.Defects)
						{
							// Each defect is rated on its own source row through
							// CategorizeDataRow's single-row table.
							defect2.LegendCategory = CategorizeDataRow(list[defect2.DataRowIndex], t.Row.Section);
						}
						if (t.Defects.Count <= 0)
						{
							return -1;
						}
						// A lone defect returns its category directly; otherwise the max defect's
						// category is returned only if it is not -1.
						if (t.Defects.Count == 1)
						{
							return t.Defects[0].LegendCategory;
						}
						if (t.Defects[t.maxDefect].LegendCategory > -1)
						{
							return t.Defects[t.maxDefect].LegendCategory;
						}
						return -1;
					}
				}
				return -1;
			}
			catch
			{
				return -1;
			}
		}

		/// <summary>
		/// Number-inspected is recalculated with the returned flag off, then the flag is turned on
		/// for the classification pass and off again at the end. Every row's Classification is
		/// reset to -1. Counters are walked from last to first, so a lower index overwrites a
		/// higher one. A row matching items 2 and 5 ends with 2.
		/// </summary>
		public void ClassifyTubeSectionTable(Legend legend, Section section, DataSource dataSource)
		{
			legend.Inspection.ReturnCalculatedNumberInspected = false;
			legend.Inspection.CalculateNumberInspected();
			legend.Inspection.ReturnCalculatedNumberInspected = true;
			if (!dataSource.dataTable.Columns.Contains("Classification"))
			{
				dataSource.dataTable.Columns.Add("Classification", typeof(int));
			}
			foreach (DataRow row in dataSource.dataTable.Rows)
			{
				row.BeginEdit();
				row["Classification"] = -1;
				row.EndEdit();
			}
			for (int itemIndex = _legend.BaseItems.Count - 1; itemIndex >= 0; itemIndex--)
			{
				Legend.BaseItem baseItem = _legend.BaseItems[itemIndex];
				// Only counters with conditions are used. "Percentloss" becomes the column name
				// "Percent". A trailing ")" is dropped when the text does not start with "(", so
				// "Percent > 40)" becomes "Percent > 40".
				if (baseItem.Item.BaseType == BaseVariable.BaseTypeEnum.Counter && !string.IsNullOrEmpty(baseItem.Item.Conditions))
				{
					string text = baseItem.Item.Expression;
					text = text.Replace("Percentloss", "Percent");
					if (text.EndsWith(")") && !text.StartsWith("("))
					{
						text = text.Remove(text.Length - 1, 1);
					}
					if (string.IsNullOrEmpty(text))
					{
						continue;
					}
					// These names are aggregate counters rather than row filters, so they classify
					// nothing.
					switch (text)
					{
					case "TUBECOUNT":
					case "TOTAL":
					case "COUNT":
					case "TUBEID":
					case "NUMBERINSPECTED":
					case "NUMINSP":
					case "INSPECTED":
					case "LEGEND_INSPECTED":
						break;
					default:
						try
						{
							bool countsAllTubeDefects = false;
							if (baseItem.Item.BaseType == BaseVariable.BaseTypeEnum.Counter)
							{
								countsAllTubeDefects = ((Counter)baseItem.Item).ReturnType == Counter.ReturnTypeConstants.COUNTALLTUBEDEFECTS;
							}
							// Non-classifying items only add the number of distinct Row and Tube
							// pairs that match the filter to Count. They write no Classification.
							if (baseItem.Item.NonClassifying)
							{
								DataView matchView = new DataView(dataSource.dataTable, text, null, DataViewRowState.CurrentRows);
								DataTable matchingTubes = matchView.ToTable(true, new string[2] { "Row", "Tube" });
								if (matchingTubes.Rows.Count > 0)
								{
									baseItem.Item.Count += matchingTubes.Rows.Count;
								}
							}
							else if (countsAllTubeDefects)
							{
								// Splitting is case-sensitive on "And", so "AND" is not split.
								// Each part, stripped of parentheses, must match at least one row
								// of the tube. Example: "(Code='A') And (Percent>20)" is met by a
								// tube with rows A at 10% and B at 30%, and all its rows get
								// itemIndex.
								string[] conditionParts = text.Split(new string[1] { "And" }, StringSplitOptions.RemoveEmptyEntries);
								DataView allRowsView = new DataView(dataSource.dataTable, "", null, DataViewRowState.CurrentRows);
								DataTable tubeKeys = allRowsView.ToTable(true, new string[2] { "Row", "Tube" });
								foreach (DataRow item in tubeKeys.Rows)
								{
									DataRow[] tubeRows = dataSource.dataTable.Select("Row=" + item["Row"] + " AND [Tube]=" + item["Tube"]);
									int matchedParts = 0;
									// A tube with fewer rows than condition parts is skipped
									// without testing.
									if (tubeRows.Length < conditionParts.Length)
									{
										continue;
									}
									DataTable tubeTable = System.Data.DataTableExtensions.CopyToDataTable<DataRow>(tubeRows);
									foreach (string filterExpression in conditionParts)
									{
										if (tubeTable.Select(filterExpression.Replace('(', ' ').Replace(')', ' ').Trim()).Length == 0)
										{
											break;
										}
										matchedParts++;
									}
									if (matchedParts >= conditionParts.Length)
									{
										DataRow[] rowsToClassify = tubeRows;
										foreach (DataRow tubeRow in rowsToClassify)
										{
											tubeRow.BeginEdit();
											tubeRow["Classification"] = itemIndex;
											tubeRow.EndEdit();
										}
									}
								}
							}
							else
							{
								// Plain items classify exactly the rows the filter selects.
								DataRow[] matchingRows = dataSource.dataTable.Select(text);
								if (matchingRows.Length != 0)
								{
									DataRow[] rowsToClassify = matchingRows;
									foreach (DataRow matchingRow in rowsToClassify)
									{
										matchingRow.BeginEdit();
										matchingRow["Classification"] = itemIndex;
										matchingRow.EndEdit();
									}
								}
							}
						}
						catch
						{
						}
						break;
					}
				}
			}
			// Macro values are refreshed after the counter pass. A failing macro keeps its
			// previous value.
			for (int itemIndex = _legend.BaseItems.Count - 1; itemIndex >= 0; itemIndex--)
			{
				Legend.BaseItem baseItem2 = _legend.BaseItems[itemIndex];
				if (baseItem2.Item.BaseType == BaseVariable.BaseTypeEnum.Macro)
				{
					try
					{
						((Macro)baseItem2.Item).Value = _legend.GetMacroValue(baseItem2.Item.Name);
					}
					catch
					{
					}
				}
			}
			legend.Inspection.ReturnCalculatedNumberInspected = false;
		}

		/// <summary>
		/// Clears the scratch table, imports r, then scans legend items from index 0 upward. It
		/// returns the first classifying item whose expression selects the row. Counters whose
		/// ReturnColumnName names a different section are skipped. No match, or any exception,
		/// returns -1.
		/// </summary>
		public int CategorizeDataRow(DataRow r, Section section)
		{
			try
			{
				this._dataTable.Rows.Clear();
				this._dataTable.ImportRow(r);
				for (int itemIndex = 0; itemIndex < _legend.BaseItems.Count; itemIndex++)
				{
					Legend.BaseItem baseItem = _legend.BaseItems[itemIndex];
					bool appliesToSection = true;
					if (baseItem.Item is Counter)
					{
						// The text is lower-cased and its quotes are turned into spaces.
						// "row.section.name = 'A1'" then yields "a1" after the '=' once trimmed.
						string text = ((Counter)baseItem.Item).ReturnColumnName;
						if (!string.IsNullOrEmpty(text))
						{
							text = text.ToLower().Replace("\"", " ").Replace("'", " ");
							if (text.StartsWith("row.layout.index") || text.StartsWith("row.section.index"))
							{
								// A ReturnColumnName like row.section.index = N limits the item to
								// the section with that index; the name form compares the text to
								// section.Name ignoring case.
								if (section.Index != Convert.ToInt32(text.Substring(text.IndexOf('=') + 1).Trim()))
								{
									appliesToSection = false;
								}
							}
							else if ((text.StartsWith("row.layout.name") || text.StartsWith("row.section.name")) && !string.Equals(section.Name, text.Substring(text.IndexOf('=') + 1).Trim(), StringComparison.OrdinalIgnoreCase))
							{
								appliesToSection = false;
							}
						}
					}
					// The non-short-circuit & evaluates both sides, and a null Conditions counts
					// as non-empty here.
					if ((baseItem.Item.Conditions != "") & appliesToSection)
					{
						string expression = baseItem.Item.Expression;
						if (!string.IsNullOrEmpty(expression))
						{
							// The expression is used as stored, without the Percentloss rewrite
							// applied in ClassifyTubeSectionTable.
							switch (expression)
							{
							case "TUBECOUNT":
							case "TOTAL":
							case "COUNT":
							case "NUMBERINSPECTED":
							case "TUBEID":
							case "NUMINSP":
							case "INSPECTED":
							case "LEGEND_INSPECTED":
								break;
							default:
								// The lowest-index matching classifying item wins; matching
								// non-classifying items increment their count and scanning goes
								// on.
								if (_dataTable.Select(expression).Length != 0)
								{
									if (baseItem.Item.NonClassifying)
									{
										baseItem.Item.Count++;
										break;
									}
									return itemIndex;
								}
								break;
							}
						}
					}
				}
				return -1;
			}
			catch
			{
				return -1;
			}
		}

		/// <summary>
		/// Returns 0 when parsing throws.
		/// </summary>
		public double DefectLocation(string Location)
		{
			try
			{
				return getONDTLocation(Location);
			}
			catch
			{
				return 0.0;
			}
		}

		/// <summary>
		/// Returns 0 when parsing throws.
		/// </summary>
		public double DefectLength(string Location, string Extent)
		{
			try
			{
				return getONDTExtent(Location, Extent);
			}
			catch
			{
				return 0.0;
			}
		}

		/// <summary>
		/// Empty text gives 0. "Position:" text takes the value between the first ':' and "Cursor
		/// Length:" and strips "in." and "in". "TS1+5.5" gives 5.5 and "TE-3" gives -3. "B2+4"
		/// gives support B2's location plus 4, and an unknown support gives 0. Plain numbers go
		/// straight to sdbl.
		/// </summary>
		private double getONDTLocation(string sLocation)
		{
			try
			{
				double result = 0.0;
				if (sLocation == "")
				{
					return 0.0;
				}
				if (sLocation.Contains("Position:"))
				{
					string text = sLocation;
					int valueStart = text.IndexOf(":") + 1;
					int valueEnd = text.IndexOf("Cursor Length:");
					if (valueEnd > valueStart)
					{
						sLocation = sLocation.Substring(valueStart, valueEnd - valueStart).Trim();
						sLocation = sLocation.Replace("in.", "");
						sLocation = sLocation.Replace("in", "");
						// 14 is the length of "Cursor Length:", so valueStart lands just after
						// that label.
						valueStart = text.IndexOf("Cursor Length:") + 14;
						valueEnd = text.IndexOf("Cursor Length:", valueStart + 1);
						if (valueEnd <= 0)
						{
							valueEnd = text.Length;
						}
						text.Substring(valueStart, valueEnd - valueStart).Replace("in.", "").Replace("in", "");
					}
					else
					{
						sLocation = sLocation.Substring(valueStart);
					}
					// Substring(3) drops a leading "x: ", so "x: 12" becomes "12".
					if (sLocation.Contains("x:"))
					{
						sLocation = sLocation.Substring(3);
					}
					if (sLocation.Contains("+"))
					{
						result = HelperFunctions.sdbl(sLocation.Substring(sLocation.IndexOf("+") + 1));
					}
					else
					{
						result = HelperFunctions.sdbl(sLocation);
					}
				}
				else if (sLocation.Contains("+") || sLocation.Contains("-"))
				{
					// For TS1 or TE references the signed offset is returned directly; other
					// names are looked up as supports and the offset is added or subtracted.
					if (sLocation.StartsWith("TS1") || sLocation.StartsWith("TE"))
					{
						if (sLocation.Contains("+"))
						{
							result = HelperFunctions.sdbl(sLocation.Substring(sLocation.IndexOf("+") + 1));
						}
						else
						{
							result = -HelperFunctions.sdbl(sLocation.Substring(sLocation.IndexOf("-") + 1));
						}
					}
					else
					{
						// Supports are looked up in Globals.Project's layout, not the layout of
						// the tube's section. "B2+4" splits into "B2" and "4".
						if (sLocation.Contains('+'))
						{
							string[] plusParts = sLocation.Split(new char[1] { '+' });
							TubingComponent.Parts.Support support = Globals.Project.Layout.Component.Shell.Support(plusParts[0].Trim());
							if (support != null)
							{
								return support.Location + HelperFunctions.sdbl(plusParts[1]);
							}
						}
						else if (sLocation.Contains('-'))
						{
							string[] minusParts = sLocation.Split(new char[1] { '-' });
							TubingComponent.Parts.Support support2 = Globals.Project.Layout.Component.Shell.Support(minusParts[0].Trim());
							if (support2 != null)
							{
								return support2.Location - HelperFunctions.sdbl(minusParts[1]);
							}
						}
						return 0.0;
					}
				}
				else
				{
					result = HelperFunctions.sdbl(sLocation);
				}
				return result;
			}
			catch
			{
				return 0.0;
			}
		}

		/// <summary>
		/// Returns Extent parsed by sdbl. When Location holds "Position:" with "Cursor Length:"
		/// after the first ':', the text after that label up to its next occurrence or the end is
		/// used instead, with units stripped. An empty Location or Extent gives 0.
		/// </summary>
		private double getONDTExtent(string sLocation, string sExtent)
		{
			try
			{
				if (sLocation == "" || sExtent == "")
				{
					return 0.0;
				}
				if (sLocation.Contains("Position:"))
				{
					string text = sLocation;
					int valueStart = text.IndexOf(":") + 1;
					int valueEnd = text.IndexOf("Cursor Length:");
					if (valueEnd > valueStart)
					{
						sLocation = sLocation.Substring(valueStart, valueEnd - valueStart).Trim();
						sLocation = sLocation.Replace("in.", "");
						sLocation = sLocation.Replace("in", "");
						valueStart = text.IndexOf("Cursor Length:") + 14;
						valueEnd = text.IndexOf("Cursor Length:", valueStart + 1);
						if (valueEnd <= 0)
						{
							valueEnd = text.Length;
						}
						sExtent = text.Substring(valueStart, valueEnd - valueStart);
						sExtent = sExtent.Replace("in.", "");
						sExtent = sExtent.Replace("in", "");
					}
				}
				return HelperFunctions.sdbl(sExtent);
			}
			catch
			{
				return 0.0;
			}
		}

		/// <summary>
		/// Releases the scratch table. Exceptions are swallowed, including the one raised when no
		/// clone was made.
		/// </summary>
		public void Dispose()
		{
			try
			{
				_dataTable.Dispose();
			}
			catch
			{
			}
		}
	}
}
