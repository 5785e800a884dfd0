/*
 * Builds the entries of a report-variable property list from UI actions, and returns null when the
 * user cancels or any step throws. AddDataGroup creates a project data source for each new group
 * and links a child group to its parent. It does this through link columns, a filter on the group
 * property and a seeded first row. AddHeader and AddUserProperty place a new property next to an
 * existing one, or at an index based on the property count. EditUserProperty and addUserProperty
 * open the shared custom-property dialog to edit or create a property.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TubeProUI.Forms.Backstage.ReportVariables
{
	public class PropertiesFunctions
	{
		#region PropertyDialog

		/// <summary>
		/// Creates a data source named from groupName in the project that owns bp, adds its link
		/// and ParentID columns, and registers a DataGroup property with a DataGroupSelector child
		/// bound to that source.
		/// </summary>
		public GUI.CustomProperty AddDataGroup(GUI.CustomProperty parentGroup, string groupName, GUI.BaseProperties bp)
		{
			try
			{
				// bp.Owner must be a Project; any other owner makes the cast throw and the method
				// return null.
				Project project = (Project)bp.Owner;

				//create the datasource for this group
				RENREDOR.Classes.Objects.DataSource ds = project.AddDataSource(null, true, true);
				// ProperName turns groupName into the data source name, while the group property
				// below keeps the raw groupName in its Name and Caption.
				string name = ds.ProperName(groupName);
				ds.Name = name;
				ds.LoadDataStructureFromFile("");

				// pcol stays empty for a top-level group, which selects the branch that puts
				// ParentID at column 1 with no link column.
				string pcol = "";
				if (parentGroup != null)
				{
					pcol = parentGroup.BoundDataSourceName + parentGroup.BoundDataSourceName;
				}

				//add the link columns to the child data source
				if (!string.IsNullOrEmpty(pcol))
				{
					// For a child group, the link column goes at position 1 and ParentID at
					// position 2; the link column is a column list bound to the parent's data
					// source.
					GUI.CustomProperty dscv = new();
					dscv.Name = pcol;
					dscv.Type = GUI.CustomProperty.PropertyType.DataSourceColumnList;
					dscv.BoundDataSourceName = parentGroup.BoundDataSourceName;
					dscv.BoundColumnName = parentGroup.BoundColumnName + ";";
					dscv.BoundSortFilter = "";
					dscv.BoundFilter = "";
					ds.InsertColumn(dscv, 1, true);

					GUI.CustomProperty propp = new();
					propp.Name = "ParentID";
					propp.Type = GUI.CustomProperty.PropertyType.Number;
					propp.BoundDataSourceName = parentGroup.BoundDataSourceName;
					propp.Hidden = false;
					propp.Visible = false;
					ds.InsertColumn(propp, 2, true);
				}
				else
				{
					GUI.CustomProperty propp = new();
					propp.Name = "ParentID";
					propp.Type = GUI.CustomProperty.PropertyType.Number;
					propp.Hidden = false;
					propp.Visible = false;
					ds.InsertColumn(propp, 1, true);
				}

				//add the data group property
				GUI.CustomProperty cp = new();
				cp.Type = GUI.CustomProperty.PropertyType.DataGroup;
				cp.Name = "Group:" + groupName;
				cp.Caption = groupName;
				cp.BoundDataSourceName = ds.Name;
				if (parentGroup != null)
				{
					cp.BoundColumnName = parentGroup.BoundColumnName + ";";
				}
				cp.BoundColumnNames = "";
				cp.BoundRecordIndex = ds.ActiveRecordIndex;
				cp.BoundColumns = new();
				cp.BoundDataSourceName = ds.Name;

				if (parentGroup != null)
				{
					cp.FilterDataSourceName = parentGroup.BoundDataSourceName;
					cp.FilterColumnName = parentGroup.BoundDataSourceName;
				}
				//filter by parent column. this links the child to the parent
				cp.FilterMatchColumnName = pcol;

				bp.AddCustomProperty(cp, false);

				// A child is placed right after its parent, so a parent at Index 4 gives 5; a
				// top-level group takes the count read after cp was added.
				int index = 0;
				if (parentGroup != null)
				{
					index = parentGroup.Index + 1;
				}
				else
				{
					index = bp.CustomProperties.Count;
				}
				cp.Index = index;

				//add the selector property
				GUI.CustomProperty cps = new();
				cps.Name = ds.Name;
				cps.Caption = ds.Name;
				cps.Type = GUI.CustomProperty.PropertyType.DataGroupSelector;
				cps.BoundParentProperty = cp;

				ds.SetupView();

				bp.AddCustomPropertyToGroup(cp, cps);

				ds.AddNewBoundRow();
				if (parentGroup != null)
				{
					//set the bound parent value
					ds.dataTable.Rows[0]["ParentID"] = parentGroup.BoundRecordIndex;
					var pds = project.DataSource(parentGroup.BoundDataSourceName);
					ds.dataTable.Rows[0][pcol] = pds.dataTable.Rows[parentGroup.BoundRecordIndex][parentGroup.BoundDataSourceName];
				}
				else
				{
					ds.dataTable.Rows[0]["ParentID"] = -1;
				}

				cps.Value = "";

				cp.DataGroupSelector.Value = cps.Value;
				// Read again after AddNewBoundRow so the group points at the row just added.
				cp.BoundRecordIndex = ds.ActiveRecordIndex;

				return cp;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Adds a Category property captioned headerName, one slot after nextTo, or at index 0 when
		/// nextTo is null.
		/// </summary>
		public GUI.CustomProperty AddHeader(GUI.CustomProperty nextTo, string headerName, GUI.BaseProperties bp, ReportVariablesControl owner)
		{
			try
			{
				//new category property
				GUI.CustomProperty cp = bp.AddCustomProperty(GUI.CustomProperty.PropertyType.Category);
				cp.Caption = headerName;

				if (nextTo != null)
				{
					cp.Index = nextTo.Index + 1;
				}
				else
				{
					cp.Index = 0;
				}

				return cp;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Asks for a name and type; type Other goes through the full property dialog, and other
		/// types create the property directly, either top-level or inside group.
		/// </summary>
		public GUI.CustomProperty AddUserProperty(GUI.CustomProperty nextTo, GUI.CustomProperty group, GUI.BaseProperties bp, ReportVariablesControl owner)
		{
			try
			{

				frmAddVariable vname = new();
				if (bp.CustomProperties.Count == 2) vname.EnableGroupOnly = false;

				if (vname.ShowDialog() == DialogResult.OK)
				{
					if (vname.PropertyType == GUI.CustomProperty.PropertyType.Other)
					{
						// If that dialog is cancelled it returns null, the Caption assignment
						// throws, and the catch returns null.
						var cp = addUserProperty(bp, owner);
						cp.Caption = vname.Caption;
						int index = 0;
						if (nextTo != null)
						{
							index = nextTo.Index + 1;
						}
						else
						{
							index = bp.CustomProperties.Count;
						}

						cp.Index = index;
						return cp;
					}

					GUI.CustomProperty property;
					if (group == null)
					{
						property = new();
						property.Name = vname.Caption;
						property.Type = vname.PropertyType;

						bp.AddCustomProperty(property, false);

						property.Caption = vname.Caption;
						property.ListValues = vname.ListValues;

						int index = 0;
						if (nextTo != null)
						{
							index = nextTo.Index;
						}
						else
						{
							index = bp.CustomProperties.Count;
						}

						property.Index = index;
					}
					else
					{
						property = new();
						property.Name = vname.Caption;
						property.Type = vname.PropertyType;
						property.ListValues = vname.ListValues;

						// The returned instance replaces the local one, so Caption and Index are
						// set on the property the group actually holds.
						property = group.BaseProperties.AddCustomPropertyToGroup(group, property);
						property.Caption = vname.Caption;

						int index = 0;
						if (nextTo != null)
						{
							index = nextTo.Index + 1;
						}
						else
						{
							index = bp.CustomProperties.Count;
						}
						property.Index = index;

					}

					return property;
				}
				else
				{
					return null;
				}
			}
			catch
			{
				return null;
			}
		}

		public void EditUserProperty(GUI.CustomProperty c, ReportVariablesControl owner)
		{
			try
			{
				RENREDOR.Forms.DataSources.frmCustomProperty cps = new();
				cps.SetTypeList(new string[] { "Text", "List", "Number", "Formula", "Date", "Category Heading", "Picture", "Data Group", "Data Group Selector", "Yes/No", "DateTime", "Color", "Data Source Column Value List", "Data Source Group (5.x)", "XLS Linked List", "XLS Linked Text", "XLS Linked Field" });


				// Position and bound order are captured before the dialog and reapplied after OK,
				// so editing keeps the property in place.
				int index = c.Index;
				int[] bolist = c.BaseProperties.GetBoundOrderList(c);

				cps.CustomProperty = c;
				cps.DialogCaption = "Edit Variable";
				cps.LimitStrictNumberFormat = true;

				var dr = cps.ShowDialog(owner);

				if (dr == DialogResult.OK)
				{
					c = cps.CustomProperty;
					if (c != null)
					{
						c.Index = index;
						c.BaseProperties.SetBoundOrderList(c, bolist);
						// For a column-bound property the trailing ';' is stripped (e.g.
						// "Diameter;" becomes "Diameter"), and the type and number format are
						// copied to that column's definition in the data source structure.
						if (c.IsBoundDataColumnValue)
						{
							var ds = ((Project)c.BaseProperties.Owner).DataSource(c.BoundDataSourceName);
							c.BoundColumnName = c.BoundColumnName.Replace(";", "");
							var cv = ds.dataStructure.DataProperties.CustomProperty(c.BoundColumnName, true);
							cv.Type = c.Type;
							cv.NumberFormat = c.NumberFormat;
						}
					}
				}

			}
			catch (Exception)
			{
			}
		}

		#endregion
		#region Custom Property Control Logic

		/// <summary>
		/// Opens the property dialog defaulting to Text; on OK it adds the property at index 0
		/// unless the name already exists, in which case it shows a message and returns the
		/// property without adding it.
		/// </summary>
		private GUI.CustomProperty addUserProperty(GUI.BaseProperties bp, ReportVariablesControl owner)
		{
			try
			{
				RENREDOR.Forms.DataSources.frmCustomProperty cps = new();
				cps.PropertyType = GUI.CustomProperty.PropertyType.Text;

				cps.SetTypeList(new string[] { "Text", "List", "Number", "Formula", "Date", "Auto Increment Number", "Category Heading", "Picture", "Data Source Column Value List", "Data Source Group", "Yes/No", "DateTime", "Time", "File Attachment", "Hyperlink", "Checkbox", "Color", "Parameter", "Point", "Project Macro", "Project Property", "Project Legend", "XLS Linked List", "XLS Linked Text", "XLS Linked Field" });


				cps.DialogCaption = "Add Property";

				if (cps.ShowDialog(owner) == DialogResult.OK)
				{
					GUI.CustomProperty cp = cps.CustomProperty;

					if (bp.NameExists(cp.Name))
					{
						MessageBox.Show("A property with with name already exists! Please choose another name.", "Name Exists", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					else if (cp != null)
					{
						int index = 0;
						cp.Index = index;
						bp.AddCustomProperty(cp, false);
					}
					return cp;
				}
				else
				{
					return null;
				}
			}

			catch
			{
				return null;
			}
		}
		#endregion


	}
}
