/*
 * Builds the property-editing surface around project objects: repository editors for vertical-grid
 * rows, WinForms tree views of project objects and their properties, gallery groups of document
 * thumbnails, and row lookups in bound data-source tables. loadActiveScreenNest tags each grid row
 * with its CustomProperty, and CollectActiveScreen, UpdateScreenValues and
 * SyncScreenWithBaseObject later walk those tags to move values between rows and properties. Bound
 * record groups link a selector property to one data-source row through BoundRecordIndex. The
 * ValueMatch loaders and the ParentID lookups choose which child rows belong to the parent's
 * active record. Project data is read from Globals.Project, and the instance itself holds only the
 * last search-lookup property and a colour. Every tree loader records the names of expanded nodes
 * before clearing the tree and restores them through SetVisibleNodes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Svg;
using TubeProUI;
using RENREDOR.Classes.Static;
using RENREDOR.Classes.Objects;
using DevExpress.XtraPrintingLinks;
using RENREDOR.Classes.Objects.Static;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using RENREDOR.TubePro.Classes;
using RENREDOR;
using GUI.DocumentObjects.Reporting;
using System.Diagnostics;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Gallery;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraLayout;
using GUI.Views;
using DevExpress.XtraSpreadsheet;


namespace GUI {
	/// <summary>
	/// Builds editors, tree nodes and gallery items for property grids and keeps bound record
	/// groups in step with the screen. Nearly every public method swallows exceptions and returns
	/// null, -1, an empty list or nothing, so callers must check the result rather than expect an
	/// exception.
	/// </summary>
	public class IO {
		/// <summary>
		/// Holds the property most recently passed to loadSearchGridRowListItems. Each call
		/// overwrites it, so when several search editors exist, the add-new handler's fallback
		/// reaches only the one built last.
		/// </summary>
		CustomProperty activeDgCustomProperty;
		/// <summary>
		/// Fore colour that HighlightDataRecordListItems puts back on property rows when it is
		/// called without a row to highlight.
		/// </summary>
		Color origGridColor;
		/// <summary>
		/// Renders the printable control through a new printing system into a PDF at the given
		/// path, then opens that file. Any failure while creating, exporting or launching ends the
		/// method with no report, so the caller cannot tell whether the file was written or opened.
		/// </summary>
		public void ExportControlToPDF(DevExpress.XtraPrinting.IPrintable control, string filename) {
			try {

				var link = new DevExpress.XtraPrinting.PrintableComponentLink(new DevExpress.XtraPrinting.PrintingSystem()) {
					Component = control
				};
				// The link's pages are generated here, before the export reads them.
				link.CreateDocument();
				string fileName = filename;
				link.PrintingSystem.ExportToPdf(fileName);
				// UseShellExecute makes the shell open the PDF with the application registered for
				// that file type, instead of treating the path as a program to run.
				System.Diagnostics.Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = true });
			}
			catch { }
		}

		/// <summary>
		/// Appends each string to the combo box the caller passes in and makes the box pick-only.
		/// Items already in the box are kept, so calling this twice on the same box lists every
		/// string twice. A null list ends in the catch, which returns null after the text style has
		/// already been changed.
		/// </summary>
		public DevExpress.XtraEditors.Repository.RepositoryItemComboBox loadRowListItems(List<string> list, DevExpress.XtraEditors.Repository.RepositoryItemComboBox cmb) {
			try {
				cmb.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
				foreach (string lst in list) {
					cmb.Items.Add(lst);
				}
				return cmb;
			}
			catch {
				return null;
			}
		}

		/// <summary>
		/// Builds a detached pick-only combo from the property's ';'-separated ListValues. No row
		/// receives it. The entries are not trimmed, so "A;B;" gives the items "A", "B" and one
		/// empty item.
		/// </summary>
		public DevExpress.XtraEditors.Repository.RepositoryItemComboBox loadRowListItems(CustomProperty c) {
			try {
				DevExpress.XtraEditors.Repository.RepositoryItemComboBox cmb = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
				cmb.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
				foreach (string lst in c.ListValues.Split(';')) {
					cmb.Items.Add(lst);
				}
				return cmb;
			}
			catch {
				return null;
			}
		}

		/// <summary>
		/// Creates a new combo and attaches it to the row before filling it. The row therefore
		/// keeps the editor even if adding items fails and null is returned.
		/// </summary>
		public DevExpress.XtraEditors.Repository.RepositoryItemComboBox loadRowListItems(List<string> list, DevExpress.XtraVerticalGrid.Rows.EditorRow pr) {
			try {
				DevExpress.XtraEditors.Repository.RepositoryItemComboBox cmb = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
				pr.Properties.RowEdit = cmb;
				cmb.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
				foreach (string lst in list) {
					cmb.Items.Add(lst);
				}
				return cmb;
			}
			catch {
				return null;
			}
		}

		/// <summary>
		/// Offers one item per row of the data source named after the property, reading each item
		/// from that row's cell in the column named by the full property name. The text style is
		/// left unchanged, so unlike the list overloads this editor does not force pick-only entry.
		/// </summary>
		public DevExpress.XtraEditors.Repository.RepositoryItemComboBox loadDataRecordListItems(CustomProperty c, DevExpress.XtraVerticalGrid.Rows.BaseRow pr) {
			try {
				DevExpress.XtraEditors.Repository.RepositoryItemComboBox cmb = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
				pr.Properties.RowEdit = cmb;
				// The data source is looked up by the property name with its spaces removed, while
				// the column is read by the full name; for "Tube Type" that is source "TubeType"
				// and column "Tube Type".
				foreach (DataRow dr in Globals.Project.DataSource(c.Name.Replace(" ", "")).dataTable.Rows) {
					cmb.Items.Add(dr[c.Name]);
				}
				return cmb;
			}
			catch {
				return null;
			}
		}

		/// <summary>
		/// Finds the property behind a row and hands over to the type-based overload, which builds
		/// the editor and attaches it to the row. A field name with no matching upper-case key ends
		/// in the catch and returns null.
		/// </summary>
		public DevExpress.XtraEditors.Repository.RepositoryItemComboBox loadRowListItems(GUI.BaseProperties BaseProperties, DevExpress.XtraVerticalGrid.Rows.EditorRow pr) {
			try {
				// Custom properties are keyed in upper case, so the row's field name is
				// upper-cased before the lookup.
				CustomProperty c = BaseProperties.CustomProperties[pr.Properties.FieldName.ToUpper()];
				return this.loadRowListItems(c, pr);
			}
			catch {
				return null;
			}
		}

		/// <summary>
		/// Builds the drop-down for one property according to its type. Any type not listed here
		/// gets null, which the caller must handle.
		/// </summary>
		public DevExpress.XtraEditors.Repository.RepositoryItemComboBox loadRowListItems(CustomProperty c, DevExpress.XtraVerticalGrid.Rows.BaseRow pr) {
			try {
				// The editor is attached to the row before the type is examined. For the
				// unsupported types that reach the default branch, the row keeps this empty editor
				// even though the caller receives null.
				DevExpress.XtraEditors.Repository.RepositoryItemComboBox cmb = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
				pr.Properties.RowEdit = cmb;
				// Standard allows typing. Only the Boolean and YesNo branches switch to pick-only,
				// so List, XLS-linked and data-source lists still accept free text.
				cmb.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;

				switch (c.Type) {
					case CustomProperty.PropertyType.Boolean:
						// A Boolean with no list values falls back to Yes/No. Otherwise its
						// semicolon list is offered, with typing disabled in both cases.
						if (c.ListValues == "") {
							cmb.Items.Add("Yes");
							cmb.Items.Add("No");
							cmb.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
							return cmb;
						}
						else {
							foreach (string lst in c.ListValues.Split(';')) {
								cmb.Items.Add(lst);
							}
							cmb.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
							return cmb;
						}

					case CustomProperty.PropertyType.YesNo:
						cmb.Items.Add("Yes");
						cmb.Items.Add("No");
						cmb.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
						return cmb;

					// An XLS-linked list takes its items from a spreadsheet range when one can be
					// resolved, and from ListValues otherwise. Formula has the form
					// "workbook:sheet!cell", and the part after the colon is the range formula.
					case CustomProperty.PropertyType.XlsLinkedList:
						if (c.BoundColumns != null) {
							if (c.BoundColumns.Count > 0) {
								// When the first bound column is set, ListValues is first rebuilt
								// from the spreadsheet to hold only the rows that match that
								// column's value, and is then split. The trailing ';' added by the
								// rebuild yields one empty item at the end.
								if (c.BoundColumns[0] != null) {
									// Only the workbook name before the first ':' is used to find
									// the spreadsheet. If no spreadsheet has that name, ListValues
									// is not rebuilt and is split as it already stands.
									var xls = Globals.Project.XLS(c.Formula.Split(':')[0]);
									if (xls != null) {
										PopulateXlsLinkedListItems(xls.RenderControl, c);
									}
									foreach (string lst in c.ListValues.Split(';')) {
										cmb.Items.Add(lst.Trim());
									}
								}
								else {
									// When the first bound column is unset, the list comes from
									// the whole linked range, or from ListValues when no formula
									// is given.
									if (!string.IsNullOrEmpty(c.Formula)) {
										XLS xls = Globals.Project.XLS(c.Formula.Split(':')[0]);
										// Index 1 is the text between the first and second colons.
										// A formula with no colon throws here, and the catch makes
										// the whole method return null.
										string formula = c.Formula.Split(':')[1];
										if (xls != null) {
											foreach (string lst in XlsProjectProperties.GetLinkedCellValues(xls.RenderControl, formula).Split(';').ToList<string>()) {
												// The duplicate check compares the untrimmed value
												// while the trimmed value is what gets added, so
												// entries that differ only in spaces can still
												// appear twice.
												if (!cmb.Items.Contains(lst)) {
													cmb.Items.Add(lst.Trim());
												}
											}
										}
										else {
											foreach (string lst2 in c.ListValues.Split(';')) {
												cmb.Items.Add(lst2.Trim());
											}
										}
									}
									else {
										foreach (string lst2 in c.ListValues.Split(';')) {
											cmb.Items.Add(lst2.Trim());
										}
									}
								}
							}
							else {
								// In this branch the workbook lookup result is used without a null
								// test. A name that matches no spreadsheet throws when
								// RenderControl is read, and the method returns null instead of
								// using ListValues.
								if (!string.IsNullOrEmpty(c.Formula)) {
									XLS xls = Globals.Project.XLS(c.Formula.Split(':')[0]);
									string formula = c.Formula.Split(':')[1];
									foreach (string lst in XlsProjectProperties.GetLinkedCellValues(xls.RenderControl, formula).Split(';').ToList<string>()) {
										if (!cmb.Items.Contains(lst)) {
											cmb.Items.Add(lst.Trim());
										}
									}
								}
								else {
									foreach (string lst2 in c.ListValues.Split(';')) {
										cmb.Items.Add(lst2.Trim());
									}
								}
							}
						}
						else {
							if (!string.IsNullOrEmpty(c.Formula)) {
								var xls = Globals.Project.XLS(c.Formula.Split(':')[0]);
								string formula = c.Formula.Split(':')[1];
								if (xls != null) {
									// The linked values come back as one ';'-joined string, which
									// is split back into entries. The trimmed form of each entry
									// becomes a combo item.
									foreach (string lst in XlsProjectProperties.GetLinkedCellValues(xls.RenderControl, formula).Split(';').ToList<string>()) {
										if (!cmb.Items.Contains(lst)) {
											cmb.Items.Add(lst.Trim());
										}
									}
								}
								else {
									foreach (string lst2 in c.ListValues.Split(';')) {
										cmb.Items.Add(lst2.Trim());
									}
								}
							}
							else {
								foreach (string lst2 in c.ListValues.Split(';')) {
									cmb.Items.Add(lst2.Trim());
								}
							}
						}
						return cmb;

					// Plain list entries are trimmed, so "A; B" gives the items "A" and "B". The
					// trimming differs from the checked-list overloads, which add entries
					// untrimmed.
					case CustomProperty.PropertyType.List:
						foreach (string lst in c.ListValues.Split(';')) {
							cmb.Items.Add(lst.Trim());
						}
						return cmb;

					case CustomProperty.PropertyType.DataSourceColumnList:
						// Each [column] in the bound filter is replaced with the owner's current
						// value, formatted for SQL, before the bound source is queried. Values
						// come from the property set itself when its owner is a data source, and
						// otherwise from the owner's own properties.
						if (!string.IsNullOrEmpty(c.BoundFilter)) {
							RENREDOR.Classes.Objects.DataSource dataSource = Globals.Project.DataSource(c.BoundDataSourceName);
							Parsing projectParsing = new Parsing();
							string filter = c.BoundFilter;
							// For a filter such as "[Grade] = [Size]", each bracketed name is
							// upper-cased to find a property. The name, brackets included, is then
							// replaced with that property's SQL-formatted current value. A name
							// whose property cannot be found throws, and the method returns null.
							foreach (string matchcolumn in projectParsing.ExtractColumnNames(c.BoundFilter)) {
								string matchcolumnUpper = matchcolumn.ToUpper();
								string filterReplacement = "";
								if (c.BaseProperties.Owner is RENREDOR.Classes.Objects.DataSource) {
									filterReplacement = c.BaseProperties.CustomProperty(matchcolumnUpper, false).Value;
								}
								else {
									filterReplacement = c.BaseProperties.Owner.BaseProperties.CustomProperty(matchcolumnUpper, false).Value;
								}
								filter = filter.Replace("[" + matchcolumn + "]", HelperFunctions.SQLFormat(filterReplacement));
							}
							// Only the first name in a semicolon list of bound columns supplies
							// the displayed values.
							foreach (string s in Globals.Project.DataSource(c.BoundDataSourceName).GetColumnValues(c.BoundColumnName.Split(';')[0], filter, c.BoundSortFilter)) {
								cmb.Items.Add(s);
							}
						}
						else {
							// Without a filter, the overload that takes a flag instead of a filter
							// string is used, together with the same sort filter.
							foreach (string s in Globals.Project.DataSource(c.BoundDataSourceName).GetColumnValues(c.BoundColumnName.Split(';')[0], true, c.BoundSortFilter)) {
								cmb.Items.Add(s);
							}
						}
						return cmb;

					default:
						return null;
				}
			}
			catch {
				return null;
			}
		}

		/// <summary>
		/// Offers the Name of each given object after a fixed "[None]" entry, with typing disabled.
		/// Duplicate names are listed as many times as they occur.
		/// </summary>
		public DevExpress.XtraEditors.Repository.RepositoryItemComboBox loadRowListItems(List<GUI.BaseObject> itemsToList, CustomProperty c, DevExpress.XtraVerticalGrid.Rows.BaseRow pr) {
			try {
				DevExpress.XtraEditors.Repository.RepositoryItemComboBox cmb = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
				pr.Properties.RowEdit = cmb;
				cmb.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
				// "[None]" is always the first item, so a selection index is one more than the
				// index in itemsToList.
				cmb.Items.Add("[None]");
				foreach (BaseObject s in itemsToList) {
					cmb.Items.Add(s.Name);
				}
				return cmb;
			}
			catch {
				return null;
			}
		}

		/// <summary>
		/// Builds a checked, multi-select editor on the row. Only List and YesNo properties are
		/// filled. For any other type, the empty editor stays attached to the row and null is
		/// returned.
		/// </summary>
		public DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit loadRowMultiListItems(CustomProperty c, DevExpress.XtraVerticalGrid.Rows.BaseRow pr) {
			try {
				DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit cmb = new DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit();
				pr.Properties.RowEdit = cmb;
				cmb.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;

				switch (c.Type) {
					case CustomProperty.PropertyType.List:
						foreach (string lst in c.ListValues.Split(';')) {
							cmb.Items.Add(lst);
						}
						return cmb;

					case CustomProperty.PropertyType.YesNo:
						cmb.Items.Add("Yes");
						cmb.Items.Add("No");
						return cmb;

					default:
						return null;
				}
			}
			catch {
				return null;
			}
		}

		/// <summary>
		/// This overload fills a combo box supplied by the caller and never clears it, so calling
		/// it twice on the same box repeats the items.
		/// </summary>
		public DevExpress.XtraEditors.Repository.RepositoryItemComboBox loadRowListItems(CustomProperty c, DevExpress.XtraEditors.Repository.RepositoryItemComboBox cmb) {
			try {
				// Typing is allowed here, unlike in the pick-only overloads, and this setting
				// replaces whatever style the caller's box had.
				cmb.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;

				switch (c.Type) {
					case CustomProperty.PropertyType.YesNo:
						cmb.Items.Add("Yes");
						cmb.Items.Add("No");
						return cmb;

					case CustomProperty.PropertyType.List:
						foreach (string lst in c.ListValues.Split(';')) {
							cmb.Items.Add(lst);
						}
						return cmb;

					case CustomProperty.PropertyType.DataSourceColumnList:
						// BoundFilter is compared with the empty string rather than with
						// IsNullOrEmpty, so a null filter counts as set and takes this branch.
						if (c.BoundFilter != "") {
							string filter = c.BoundFilter;

							// Filter values come from the current record of the data source named
							// after the owner, not from the property set.
							RENREDOR.Classes.Objects.DataSource myDataSource = Globals.Project.DataSource(c.BaseProperties.Owner.Name);
							Parsing projectParsing = new Parsing();
							foreach (string matchcolumn in projectParsing.ExtractColumnNames(c.BoundFilter)) {
								string matchcolumnUpper = matchcolumn.ToUpper();
								// The column is read from the current record of the owner's data
								// source. If GetColumnValue returns null, ToString throws and the
								// method returns null, leaving the box with whatever items were
								// added so far.
								string filterValue = myDataSource.GetColumnValue(matchcolumnUpper).ToString();
								filter = filter.Replace("[" + matchcolumn + "]", HelperFunctions.SQLFormat(filterValue));
							}
							// An empty sort string is passed here, so this overload never applies
							// BoundSortFilter, unlike the row overload.
							foreach (string s in Globals.Project.DataSource(c.BoundDataSourceName).GetColumnValues(c.BoundColumnName.Split(';')[0], filter, "")) {
								cmb.Items.Add(s);
							}
						}
						else if (c.FilterDataSourceName != "") {
							// With no bound filter but a filter source, the filter is rebuilt as
							// "[match column] = value" from the owner's current record; the
							// BoundFilter assigned just before is replaced.
							string filter = c.BoundFilter;
							RENREDOR.Classes.Objects.DataSource filterDataSource = Globals.Project.DataSource(c.BaseProperties.Owner.Name);
							// For match column "Size" and a current value of 10, the filter
							// becomes "[Size] =" followed by the SQL-formatted 10. The bound
							// source then returns only the rows that carry that size.
							filter = "[" + c.FilterMatchColumnName + "] =" + HelperFunctions.SQLFormat(filterDataSource.GetColumnValue(c.FilterMatchColumnName.ToUpper()));
							foreach (string s in Globals.Project.DataSource(c.BoundDataSourceName).GetColumnValues(c.BoundColumnName.Split(';')[0], filter, "")) {
								cmb.Items.Add(s);
							}
						}
						else {
							foreach (string s in Globals.Project.DataSource(c.BoundDataSourceName).GetColumnValues(c.BoundColumnName.Split(';')[0], true, "")) {
								cmb.Items.Add(s);
							}
						}
						return cmb;

					default:
						return null;
				}
			}
			catch {
				return null;
			}
		}

		/// <summary>
		/// Fills a checked combo that the caller supplies and returns nothing. Properties of other
		/// types add no items, any existing items are kept, and errors are ignored.
		/// </summary>
		public void loadRowListItems(CustomProperty c, DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit cmb) {
			try {
				cmb.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;

				switch (c.Type) {
					case CustomProperty.PropertyType.List:
						foreach (string lst in c.ListValues.Split(';')) {
							cmb.Items.Add(lst);
						}
						break;

					case CustomProperty.PropertyType.YesNo:
						cmb.Items.Add("Yes");
						cmb.Items.Add("No");
						break;


					default:
						break;
				}
			}
			catch { }
		}

		/// <summary>
		/// Builds a grid lookup whose drop-down shows a filtered copy of the bound data source, cut
		/// down to the bound columns. All deletions and column removals act on the copy, so the
		/// project's table keeps its rows and columns. HideTextEditor leaves the drop-down as the
		/// only way to pick a value.
		/// </summary>
		public DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit loadGridRowListItems(CustomProperty c, string searchFor = "") {
			try {
				DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit clcProject = new DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit();
				clcProject.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
				RENREDOR.Classes.Objects.DataSource myDataSource = Globals.Project.DataSource(c.BoundDataSourceName);
				DataTable myTable = new DataTable();
				myTable = myDataSource.dataTable.Copy();
				// Each row's position in the copied table is recorded in a hidden column before
				// any rows are deleted or columns dropped. After filtering, the editor's rows can
				// still be mapped back to their index in the source table; with three rows the
				// values are 0, 1, 2.
				myTable.Columns.Add("prlx_original_index", typeof(int)).ColumnMapping = System.Data.MappingType.Hidden;
				int counter = 0;
				foreach (DataRow dr in myTable.Rows) {
					dr["prlx_original_index"] = counter;
					counter++;
				}
				// The parent filter applies only when no search text is given. Rows whose match
				// column differs from the bound parent value are marked deleted, so a parent value
				// of 'A' keeps only the 'A' rows.
				if (searchFor == "") {
					if (c.FilterDataSourceName != "") {
						// The parent value is read through GetBoundProperty, from the filter
						// source's column named by FilterColumnName, as the owner currently sees
						// it.
						string filterValue = c.BaseProperties.GetBoundProperty(c.FilterDataSourceName, c.FilterColumnName).Value;
						DataView dv = new DataView(myTable);
						// The filter selects the rows to throw away. With match column "Unit", the
						// expression is "Unit<>" followed by the SQL-formatted parent value. Every
						// row the view yields is then deleted, so only rows for that parent
						// remain.
						dv.RowFilter = c.FilterMatchColumnName + "<>" + HelperFunctions.SQLFormat(filterValue);
						foreach (System.Data.DataRowView drDelete in dv) {
							drDelete.Delete();
						}
					}
				}
				// The loop runs over the source table's columns, not the copy's, so removing
				// columns from the copy cannot disturb it. The hidden index column exists only in
				// the copy and is never removed.
				foreach (DataColumn dc in myDataSource.dataTable.Columns) {
					bool columnOk = false;
					// RemoveEmptyEntries ignores blanks, so "Name;;Size;" keeps the columns Name
					// and Size and drops every other source column from the copy.
					foreach (string boundColumnName in c.BoundColumnName.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries)) {
						if (boundColumnName == dc.ColumnName) {
							columnOk = true;
							break;
						}
					}
					if (!columnOk && myTable.Columns.Contains(dc.ColumnName)) {
						myTable.Columns.Remove(dc.ColumnName);
					}
				}
				clcProject.DataSource = myTable;
				clcProject.NullText = "";
				// Column widths are fitted to the contents of the trimmed copy, not of the full
				// table.
				clcProject.View.BestFitColumns();
				return clcProject;
			}
			catch {
				return null;
			}
		}

		/// <summary>
		/// Prepares the table in the same way as loadGridRowListItems, including the hidden index
		/// column, the parent filter and the column trimming. The result is a searchable lookup
		/// that has an add-new button wired to cmbDataGroup_AddNewValue and no clear button.
		/// </summary>
		public DevExpress.XtraEditors.Repository.RepositoryItemSearchLookUpEdit loadSearchGridRowListItems(CustomProperty c, string searchFor = "") {
			try {
				DevExpress.XtraEditors.Repository.RepositoryItemSearchLookUpEdit cmbDataGroup = new DevExpress.XtraEditors.Repository.RepositoryItemSearchLookUpEdit();
				cmbDataGroup.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
				cmbDataGroup.ShowAddNewButton = true;
				cmbDataGroup.ShowClearButton = false;
				// The handler is attached to this newly created repository item, so each editor
				// built here carries its own subscription.
				cmbDataGroup.AddNewValue += cmbDataGroup_AddNewValue;
				// The selected property is stored in the editor's Tag, which the add-new handler
				// reads, and in a single field that the handler falls back to when no Tag is found.
				activeDgCustomProperty = c;
				cmbDataGroup.Tag = c;
				DataTable myTable = new DataTable();
				RENREDOR.Classes.Objects.DataSource myDataSource = null;
				myDataSource = Globals.Project.DataSource(c.BoundDataSourceName);
				// A data source marked as a DMS table has its connection loaded before its table
				// is copied, so the copy holds loaded rows.
				if (myDataSource.BaseProperties.CustomProperty("DMS Table", true).Value == "Yes") {
					Globals.Project.LoadDataSourceConnection(myDataSource);
				}

				myTable = myDataSource.dataTable.Copy();

				myTable.Columns.Add("prlx_original_index", typeof(int)).ColumnMapping = System.Data.MappingType.Hidden;
				int counter = 0;
				foreach (DataRow dr in myTable.Rows) {
					dr["prlx_original_index"] = counter;
					counter++;
				}
				if (searchFor == "") {
					if (c.FilterDataSourceName != "") {
						string filterValue = c.BaseProperties.GetBoundProperty(c.FilterDataSourceName, c.FilterColumnName).Value;
						DataView dv = new DataView(myTable);
						dv.RowFilter = c.FilterMatchColumnName + "<>" + HelperFunctions.SQLFormat(filterValue);
						foreach (System.Data.DataRowView drDelete in dv) {
							drDelete.Delete();
						}
					}
				}
				foreach (DataColumn dc in myDataSource.dataTable.Columns) {
					bool columnOk = false;
					foreach (string boundColumnName in c.BoundColumnName.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries)) {
						if (boundColumnName == dc.ColumnName) {
							columnOk = true;
							break;
						}
					}
					if (!columnOk && myTable.Columns.Contains(dc.ColumnName)) {
						myTable.Columns.Remove(dc.ColumnName);
					}
				}
				cmbDataGroup.DataSource = myTable;
				// This text is shown while no row is selected, in place of the empty string used
				// by the grid lookup.
				cmbDataGroup.NullText = "[Nothing Selected]";
				cmbDataGroup.View.BestFitColumns();
				return cmbDataGroup;
			}
			catch {
				return null;
			}
		}

		/// <summary>
		/// The empty row is appended at the end, so its index is Count - 1; with 4 rows, the new
		/// row is index 4. The bound index is set before the screen refresh so the linked rows show
		/// the new, empty record.
		/// </summary>
		void cmbDataGroup_AddNewValue(object sender, DevExpress.XtraEditors.Controls.AddNewValueEventArgs e) {
			try {
				// If the sender is not a TextEdit, or its Tag is not a CustomProperty, the
				// null-conditional chain gives null and the shared field is used instead.
				CustomProperty selector = ((sender as DevExpress.XtraEditors.TextEdit)?.Properties.Tag as CustomProperty) ?? activeDgCustomProperty;
				RENREDOR.Classes.Objects.DataSource ds = Globals.Project.DataSource(selector.BoundDataSourceName);
				DataRow dr = ds.dataTable.NewRow();
				ds.dataTable.Rows.Add(dr);
				selector.BoundRecordIndex = ds.dataTable.Rows.Count - 1;
				// The refresh uses the grid that loadActiveScreenNest stored on the property set.
				// A property set that has never been loaded into a grid has no grid here, and the
				// refresh fails silently.
				UpdateBoundScreenRows(selector.BaseProperties.GridControl, selector);
			}
			catch { }
		}

		/// <summary>
		/// Lists "[index]" when includeIndex is set, followed by the name of every project data
		/// source in the order the project holds them. The list does not change with the property
		/// or the argument flag.
		/// </summary>
		public DevExpress.XtraEditors.Repository.RepositoryItemComboBox loadRowDataSourceListItems(CustomProperty c, DevExpress.XtraVerticalGrid.Rows.BaseRow pr, bool isArgument, bool includeIndex = true) {
			try {
				DevExpress.XtraEditors.Repository.RepositoryItemComboBox cmb = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
				pr.Properties.RowEdit = cmb;
				cmb.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
				if (includeIndex) {
					cmb.Items.Add("[index]");
				}
				foreach (RENREDOR.Classes.Objects.DataSource ds in Globals.Project.DataSources) {
					cmb.Items.Add(ds.Name);
				}
				return cmb;
			}
			catch {
				return null;
			}
		}

		/// <summary>
		/// Same shape as the data-source list, but it names the project's chart base objects.
		/// </summary>
		public DevExpress.XtraEditors.Repository.RepositoryItemComboBox loadRowChartBaseListItems(CustomProperty c, DevExpress.XtraVerticalGrid.Rows.BaseRow pr, bool isArgument, bool includeIndex = true) {
			try {
				DevExpress.XtraEditors.Repository.RepositoryItemComboBox cmb = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
				pr.Properties.RowEdit = cmb;
				cmb.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
				if (includeIndex) {
					cmb.Items.Add("[index]");
				}
				foreach (GUI.BaseObject bob in Globals.Project.ChartBaseObjects()) {
					cmb.Items.Add(bob.Name);
				}
				return cmb;
			}
			catch {
				return null;
			}
		}

		public DevExpress.XtraEditors.Repository.RepositoryItemComboBox loadRowDataSourceListItems(CustomProperty c, DevExpress.XtraVerticalGrid.Rows.BaseRow pr, string dataStructureName) {
			try {
				DevExpress.XtraEditors.Repository.RepositoryItemComboBox cmb = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
				pr.Properties.RowEdit = cmb;
				cmb.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
				// A null or empty structure name, or the tube-section structure, offers section
				// targets. Because of this, the later test for an empty structure name in the else
				// branch can never be true.
				if (dataStructureName == "TubePro5TubeSection" || string.IsNullOrEmpty(dataStructureName)) {
					cmb.Items.Add("[All on the page]");
					cmb.Items.Add("[All Tubes In Project]");
					foreach (RENREDOR.TubePro.Classes.Section s in Globals.Project.Layout.Sections) {
						cmb.Items.Add(s.Name);
					}
				}
				else {
					cmb.Items.Add("[None]");
					// Only data sources built on the named structure are added after "[None]", so
					// a structure with no sources yields just "[None]".
					foreach (RENREDOR.Classes.Objects.DataSource ds in Globals.Project.DataSources) {
						if (dataStructureName == "") {
							cmb.Items.Add(ds.Name);
						}
						else if (ds.dataStructure.Name == dataStructureName) {
							cmb.Items.Add(ds.Name);
						}
					}
				}
				return cmb;
			}
			catch {
				return null;
			}
		}

		/// <summary>
		/// Lists the names returned by ListActiveDataStructures, in that order, with typing
		/// disabled.
		/// </summary>
		public DevExpress.XtraEditors.Repository.RepositoryItemComboBox loadRowDataStructureListItems(CustomProperty c, DevExpress.XtraVerticalGrid.Rows.BaseRow pr, bool isArgument) {
			try {
				DevExpress.XtraEditors.Repository.RepositoryItemComboBox cmb = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
				pr.Properties.RowEdit = cmb;
				cmb.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
				foreach (string ds in Globals.Project.ListActiveDataStructures()) {
					cmb.Items.Add(ds);
				}
				return cmb;
			}
			catch {
				return null;
			}
		}

		/// <summary>
		/// Offers the source's macros and then its counters. Each is labelled " - [macro]" or " -
		/// [counter]", so a macro and a counter that share a name remain distinct items.
		/// </summary>
		public DevExpress.XtraEditors.Repository.RepositoryItemComboBox loadRowMacroListItems(string dataSourceName, DevExpress.XtraVerticalGrid.Rows.BaseRow pr, bool includeIndex = true) {
			try {
				DevExpress.XtraEditors.Repository.RepositoryItemComboBox cmb = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
				pr.Properties.RowEdit = cmb;
				cmb.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
				if (includeIndex) {
					cmb.Items.Add("[index]");
				}
				foreach (RENREDOR.Classes.Objects.Macro m in Globals.Project.GetMacroList(dataSourceName)) {
					cmb.Items.Add(m.Name + " - [macro]");
				}
				foreach (RENREDOR.Classes.Objects.Counter cnt in Globals.Project.GetCounterList(dataSourceName)) {
					cmb.Items.Add(cnt.Name + " - [counter]");
				}
				return cmb;
			}
			catch {
				return null;
			}
		}

		/// <summary>
		/// Items carry a " - [macro]", " - [counter]" or " - [column]" suffix, and '|' separates
		/// checked items. Any reader of the stored text must split on '|' and strip these suffixes.
		/// </summary>
		public DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit loadRowMacroColumnListItems(string dataSourceName, DevExpress.XtraVerticalGrid.Rows.BaseRow pr, bool isArgument, bool addUserSpecString = true) {
			try {
				DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit cmbCheck = new DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit();
				pr.Properties.RowEdit = cmbCheck;
				cmbCheck.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
				cmbCheck.AllowMultiSelect = true;
				cmbCheck.SelectAllItemVisible = false;
				cmbCheck.SeparatorChar = '|';
				// Data sources list macros, counters and columns. Legends list only the macro and
				// counter items they hold. Any other object gets only the optional leading
				// entries.
				BaseObject b = Globals.Project.ChartSource(dataSourceName);
				if (addUserSpecString) {
					cmbCheck.Items.Add("[index]");
					cmbCheck.Items.Add("[User Specified Values]");
				}
				if (b is DataSource) {
					foreach (RENREDOR.Classes.Objects.Macro m in Globals.Project.GetMacroList(dataSourceName)) {
						cmbCheck.Items.Add(m.Name + " - [macro]");
					}
					foreach (RENREDOR.Classes.Objects.Counter cnt in Globals.Project.GetCounterList(dataSourceName)) {
						cmbCheck.Items.Add(cnt.Name + " - [counter]");
					}
					if (b is DataSource) {
						foreach (string c in Globals.Project.GetColumnList(dataSourceName)) {
							cmbCheck.Items.Add(c + " - [column]");
						}
					}
				}
				else if (b is Legend) {
					// Legend items that are neither macros nor counters are left out of the list.
					foreach (Legend.BaseItem bi in ((Legend)b).BaseItems) {
						if (bi.Item is RENREDOR.Classes.Objects.Macro) {
							cmbCheck.Items.Add(bi.Item.Name + " - [macro]");
						}
						else if (bi.Item is RENREDOR.Classes.Objects.Counter) {
							cmbCheck.Items.Add(bi.Item.Name + " - [counter]");
						}
					}
				}
				return cmbCheck;
			}
			catch {
				return null;
			}
		}

		/// <summary>
		/// Checked list of the source's plain column names, separated by '|', with no leading
		/// entries and no suffixes.
		/// </summary>
		public DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit loadRowColumnListItems(string dataSourceName, DevExpress.XtraVerticalGrid.Rows.BaseRow pr) {
			try {
				DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit cmbCheck = new DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit();
				pr.Properties.RowEdit = cmbCheck;
				cmbCheck.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
				cmbCheck.AllowMultiSelect = true;
				cmbCheck.SelectAllItemVisible = false;
				cmbCheck.SeparatorChar = '|';
				foreach (string c in Globals.Project.GetColumnList(dataSourceName)) {
					cmbCheck.Items.Add(c);
				}
				return cmbCheck;
			}
			catch {
				return null;
			}
		}

		/// <summary>
		/// Single-choice column list, optionally led by "[User Specified Values]". Unlike the
		/// checked variant, it has no "[index]" entry.
		/// </summary>
		public DevExpress.XtraEditors.Repository.RepositoryItemComboBox loadRowColumnListItems(string dataSourceName, DevExpress.XtraVerticalGrid.Rows.BaseRow pr, bool addUserSpecString = true) {
			try {
				DevExpress.XtraEditors.Repository.RepositoryItemComboBox cmb = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
				pr.Properties.RowEdit = cmb;
				cmb.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
				if (addUserSpecString) {
					cmb.Items.Add("[User Specified Values]");
				}
				foreach (string c in Globals.Project.GetColumnList(dataSourceName)) {
					cmb.Items.Add(c);
				}
				return cmb;
			}
			catch {
				return null;
			}
		}

		/// <summary>
		/// Rebuilds the whole grid from the property set. Each row's Tag holds its CustomProperty,
		/// and CollectActiveScreen and UpdateScreenValues read that Tag later. A groupIndex of 0 or
		/// less shows every group.
		/// </summary>
		public void loadActiveScreenNest(BaseProperties BaseProperties, DevExpress.XtraVerticalGrid.VGridControl vgrActive, int groupIndex, bool bypassDataSourceTypeCheck = false) {
			try {
				// Clearing first means that every call rebuilds the grid from scratch. Editors
				// attached to the old rows are dropped together with the rows.
				vgrActive.Rows.Clear();
				// The grid's Tag keeps the property set so that RefreshScreen and
				// HighlightDataRecordListItems can find it later. The property set gets the grid
				// back so that handlers such as cmbDataGroup_AddNewValue can refresh it.
				vgrActive.Tag = BaseProperties;
				BaseProperties.GridControl = vgrActive;
				// Closes any in-place editor still open, so no stale editor is left over from a
				// removed row.
				vgrActive.HideEditor();
				DevExpress.XtraVerticalGrid.Rows.CategoryRow pr = null;
				bool hasParameters = false;
				// Properties are reindexed and data-source column order is set before the list is
				// taken, so rows follow the current order.
				BaseProperties.ReIndexRealOrder();
				if (BaseProperties.Owner is RENREDOR.Classes.Objects.DataSource && !bypassDataSourceTypeCheck) {
					((RENREDOR.Classes.Objects.DataSource)BaseProperties.Owner).SetPropertyColumnOrder();
				}
				Dictionary<string, CustomProperty> cpList = new Dictionary<string, CustomProperty>();
				// Normally bound column properties are left out because they appear under their
				// selector or group. The bypass lists every property in index order instead.
				if (!bypassDataSourceTypeCheck) {
					cpList = BaseProperties.CustomPropertiesNoBound();
				}
				else {
					cpList = BaseProperties.CustomPropertiesSortedByIndex();
				}
				foreach (KeyValuePair<string, CustomProperty> kvp in cpList) {

					bool groupOk = true;
					if (groupIndex > 0) {
						groupOk = kvp.Value.GroupIndex == groupIndex;
					}
					// Hidden and list-only properties never get a row. A property with Visible set
					// to false still gets a row, and that row is simply not shown.
					if (!kvp.Value.Hidden && groupOk && kvp.Value.Type != CustomProperty.PropertyType.VisibleInListOnly) {
						switch (kvp.Value.Type) {
							case CustomProperty.PropertyType.Category:
								bool catVisible = true;
								// Visibility rule: a category is shown if the evaluated property's
								// value equals any ';'-separated entry, or, for an entry of the
								// form "!X", if the value differs from X. For example, "A;!B"
								// shows the category when the value is A or anything other than B.
								if (kvp.Value.VisibleEvaluationProperty != null && kvp.Value.VisibleEvaluationProperty != "") {
									catVisible = false;
									// The evaluated property is looked up by name within this same
									// property set, and its current Value is compared with each
									// entry.
									string visibleCompareValue = BaseProperties.CustomProperty(kvp.Value.VisibleEvaluationProperty, true).Value;
									foreach (string visibleString in kvp.Value.VisibleEvaluationValue.Split(';')) {
										if (visibleString == visibleCompareValue) {
											catVisible = true;
											break;
										}
										else {
											if (visibleString.StartsWith("!")) {
												if (visibleCompareValue != visibleString.Substring(1)) {
													catVisible = true;
													break;
												}
											}
										}
									}
								}
								pr = new DevExpress.XtraVerticalGrid.Rows.CategoryRow();
								pr.Name = kvp.Value.Name;
								pr.Tag = kvp.Value;
								pr.Properties.Caption = kvp.Value.Caption;
								// Expanded is set to false before the stored state is applied. A
								// category row that is never set this way takes the grid's default
								// state.
								pr.Expanded = false;
								pr.Expanded = kvp.Value.Expanded;
								pr.Properties.FieldName = kvp.Value.Name;
								pr.Visible = (catVisible && kvp.Value.Visible);
								vgrActive.Rows.Add(pr);
								break;

							case CustomProperty.PropertyType.DataGroup:
								RENREDOR.Classes.Objects.DataSource bdsGroup = Globals.Project.DataSource(kvp.Value.BoundDataSourceName);
								long curIndex = kvp.Value.BoundRecordIndex;
								if (bdsGroup != null) {
									int ct = bdsGroup.dataTable.Rows.Count;
								}
								// A data group's children are display-only, except for its
								// selector row, which is the only one enabled and editable.
								DevExpress.XtraVerticalGrid.Rows.CategoryRow prG = new DevExpress.XtraVerticalGrid.Rows.CategoryRow();

								prG.Properties.Caption = kvp.Value.Caption;
								prG.Tag = kvp.Value;
								vgrActive.Rows.Add(prG);
								// Children follow index order. Each child keeps a link to its
								// editor row in LinkedEditorRow, which UpdateBoundScreenRows later
								// uses to push a newly selected record's values into the row.
								foreach (CustomProperty c in kvp.Value.BoundColumnsSortByIndex) {
									DevExpress.XtraVerticalGrid.Rows.EditorRow prGE = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
									prGE.Name = c.Name;
									prGE.Properties.FieldName = c.Name;
									prGE.Tag = c;
									c.LinkedEditorRow = prGE;
									// The selector row carries the group's caption instead of its
									// own, so the group's name appears next to the record chooser.
									if (c.Type == CustomProperty.PropertyType.DataGroupSelector) {
										prGE.Properties.Caption = kvp.Value.Caption;
									}
									else {
										// For captions in the form "Group:Field", only the part
										// after the first colon is shown; "Tube:Length" shows as
										// "Length".
										if (c.Caption.Contains(":")) {
											prGE.Properties.Caption = c.Caption.Substring(c.Caption.IndexOf(":") + 1);
										}
										else {
											prGE.Properties.Caption = c.Caption;
										}
										// Whether a unit suffix is added is decided by the group's
										// UnitString, but the suffix text comes from the child's
										// own UnitString.
										if (kvp.Value.UnitString != "") {
											prGE.Properties.Caption = prGE.Properties.Caption + " [" + getUnitSubString(c.UnitString) + "]";
										}
									}
									// "d", "t" and "g" are the standard .NET short date, short
									// time, and short date plus short time formats.
									// CollectActiveScreen stores the text that these formats
									// display.
									if (c.Type == CustomProperty.PropertyType.Date) {
										prGE.Properties.Format.FormatType = DevExpress.Utils.FormatType.Custom;
										prGE.Properties.Format.FormatString = "d";
										prGE.Properties.Value = c.Value;
									}
									else if (c.Type == CustomProperty.PropertyType.Time) {
										prGE.Properties.Format.FormatType = DevExpress.Utils.FormatType.Custom;
										prGE.Properties.Format.FormatString = "t";
										prGE.Properties.Value = c.Value;
									}
									else if (c.Type == CustomProperty.PropertyType.DateTime) {
										prGE.Properties.Format.FormatType = DevExpress.Utils.FormatType.Custom;
										prGE.Properties.Format.FormatString = "g";
										prGE.Properties.Value = c.Value;
									}
									else if (c.Type == CustomProperty.PropertyType.Color) {
										// The colour editor shows only web colours and keeps a
										// Color rather than an integer. In a data group, the row
										// starts from the property's Value text.
										DevExpress.XtraEditors.Repository.RepositoryItemColorPickEdit cmbColor = new DevExpress.XtraEditors.Repository.RepositoryItemColorPickEdit();
										cmbColor.ShowWebColors = true;
										cmbColor.ShowCustomColors = false;
										cmbColor.ShowSystemColors = false;
										cmbColor.ColorText = DevExpress.XtraEditors.Controls.ColorText.Web;
										cmbColor.StoreColorAsInteger = false;
										prGE.Properties.RowEdit = cmbColor;
										prGE.Properties.Value = c.Value;
									}
									else if (c.Type == CustomProperty.PropertyType.Image) {
										DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit cmbImage = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
										cmbImage.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
										prGE.Properties.RowEdit = cmbImage;
										// Stored bytes are decoded into an Image for display.
										// CollectActiveScreen writes an image back only when the
										// row holds a byte array, so an untouched image row leaves
										// BValue as it was.
										prGE.Properties.Value = RENREDOR.Classes.Static.FileHandlingFunctions.ByteArrayToImage(c.BValue);
									}
									else if (c.Type == CustomProperty.PropertyType.Font) {
										// Grouped font rows show only the font's name, while
										// ungrouped font rows also show the size.
										prGE.Properties.Value = c.Font.Name;
									}
									else {
										prGE.Properties.Value = c.Value;
									}
									prGE.Properties.ReadOnly = c.Type != CustomProperty.PropertyType.DataGroupSelector;
									prGE.Enabled = c.Type == CustomProperty.PropertyType.DataGroupSelector;
									prG.ChildRows.Add(prGE);
								}
								break;

							case CustomProperty.PropertyType.BoundDataSourceSelector:
								// Only a top-level selector, one without a BoundSelector, builds
								// its own category. Nested selectors appear as child rows of their
								// parent.
								if (kvp.Value.BoundSelector == null) {
									// The "Lock in Project Properties" property is hidden each
									// time a top-level selector is drawn in this set.
									if (BaseProperties.CustomPropertyExists("Lock in Project Properties")) {
										BaseProperties.CustomProperty("Lock in Project Properties", true).Visible = false;
									}
									bool editable = true;
									DevExpress.XtraVerticalGrid.Rows.CategoryRow prCat = new DevExpress.XtraVerticalGrid.Rows.CategoryRow();
									prCat.Properties.Caption = kvp.Value.Caption;
									prCat.Expanded = kvp.Value.Expanded;
									prCat.Tag = kvp.Value;
									prCat.Name = kvp.Value.Name;
									prCat.Properties.FieldName = kvp.Value.Name;
									vgrActive.Rows.Add(prCat);
									DevExpress.XtraVerticalGrid.Rows.EditorRow prSelector;
									bool selectorVisible = true;
									// The selector row uses the same ';' and '!' visibility rule
									// as categories. The result also governs nested selector rows
									// below it.
									if (kvp.Value.VisibleEvaluationProperty != null && kvp.Value.VisibleEvaluationProperty != "") {
										selectorVisible = false;
										string visibleCompareValue = BaseProperties.CustomProperty(kvp.Value.VisibleEvaluationProperty, true).Value;
										foreach (string visibleString in kvp.Value.VisibleEvaluationValue.Split(';')) {
											if (visibleString == visibleCompareValue) {
												selectorVisible = true;
												break;
											}
											else {
												if (visibleString.StartsWith("!")) {
													if (visibleCompareValue != visibleString.Substring(1)) {
														selectorVisible = true;
														break;
													}
												}
											}
										}
									}
									// The selector's own row comes first under the category, is
									// read-only while the property is disabled, and shows the
									// selected value.
									prSelector = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
									prSelector.Name = kvp.Value.Name;
									prSelector.Properties.FieldName = kvp.Value.Name;
									prSelector.Tag = kvp.Value;
									prSelector.HeaderInfo.Style.BorderColor = Color.AliceBlue;
									prSelector.Properties.Caption = "Select: " + kvp.Value.Caption;
									prSelector.Properties.Value = kvp.Value.Value;
									prSelector.Properties.ReadOnly = !kvp.Value.Enabled;
									prCat.ChildRows.Add(prSelector);
									prSelector.Visible = selectorVisible;
									prSelector.Enabled = kvp.Value.Enabled;
									List<CustomProperty> toRemove = new List<CustomProperty>();
									// prSelector is reused for every bound child, so after this
									// loop it refers only to the last child row added.
									foreach (CustomProperty c in kvp.Value.BoundColumnsSortByIndex) {
										prSelector = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
										prSelector.Name = c.Name;
										prSelector.Properties.FieldName = c.Name;
										prSelector.Tag = c;
										c.LinkedEditorRow = prSelector;
										if (c.Caption.Contains(":")) {
											prSelector.Properties.Caption = c.Caption.Substring(c.Caption.IndexOf(":") + 1);
										}
										else {
											prSelector.Properties.Caption = c.Caption;
										}
										if (kvp.Value.UnitString != "") {
											prSelector.Properties.Caption = prSelector.Properties.Caption + " [" + getUnitSubString(c.UnitString) + "]";
										}
										if (c.Type == CustomProperty.PropertyType.Date) {
											prSelector.Properties.Format.FormatType = DevExpress.Utils.FormatType.Custom;
											prSelector.Properties.Format.FormatString = "d";
											prSelector.Properties.Value = c.Value;
										}
										else if (c.Type == CustomProperty.PropertyType.Time) {
											prSelector.Properties.Format.FormatType = DevExpress.Utils.FormatType.Custom;
											prSelector.Properties.Format.FormatString = "t";
											prSelector.Properties.Value = c.Value;
										}
										else if (c.Type == CustomProperty.PropertyType.DateTime) {
											prSelector.Properties.Format.FormatType = DevExpress.Utils.FormatType.Custom;
											prSelector.Properties.Format.FormatString = "g";
											prSelector.Properties.Value = c.Value;
										}
										else if (c.Type == CustomProperty.PropertyType.Color) {
											DevExpress.XtraEditors.Repository.RepositoryItemColorPickEdit cmbColor = new DevExpress.XtraEditors.Repository.RepositoryItemColorPickEdit();
											cmbColor.ShowWebColors = true;
											cmbColor.ShowCustomColors = false;
											cmbColor.ShowSystemColors = false;
											cmbColor.ColorText = DevExpress.XtraEditors.Controls.ColorText.Web;
											cmbColor.StoreColorAsInteger = false;
											prSelector.Properties.RowEdit = cmbColor;
											prSelector.Properties.Value = c.Value;
										}
										else if (c.Type == CustomProperty.PropertyType.Image) {
											DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit cmbImage = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
											cmbImage.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
											prSelector.Properties.RowEdit = cmbImage;
											prSelector.Properties.Value = RENREDOR.Classes.Static.FileHandlingFunctions.ByteArrayToImage(c.BValue);
										}
										else if (c.Type == CustomProperty.PropertyType.Font) {
											prSelector.Properties.Value = c.Font.Name;
										}
										else if (c.Type == CustomProperty.PropertyType.BoundDataSourceSelector) {
											prSelector.HeaderInfo.Style.BorderColor = Color.AliceBlue;
											prSelector.Properties.Caption = c.Caption;
											prSelector.Properties.Value = c.Value;
											prSelector.Properties.ReadOnly = false;
											prSelector.Visible = selectorVisible;
											prSelector.Enabled = true;
										}
										else {
											prSelector.Properties.Value = c.Value;
										}
										// editable is never changed from true, so every bound
										// child row here ends up editable, overriding the
										// read-only setting made above.
										if (editable) {
											prSelector.Properties.ReadOnly = false;
										}
										else {
											prSelector.Properties.ReadOnly = true;
										}
										prCat.ChildRows.Add(prSelector);
									}
									// toRemove is never added to, so this loop removes nothing.
									foreach (CustomProperty c in toRemove) {
										kvp.Value.BoundColumns.Remove(c);
									}
								}
								break;

							// Parameters are only noted at this point. Their rows are built after
							// the loop, in a category of their own.
							case CustomProperty.PropertyType.Parameter:
								hasParameters = true;
								break;

							default:
								// This test applies under the bypass too, so a bound column value
								// never gets a row of its own at the top level.
								if (!kvp.Value.IsBoundDataColumnValue) {
									bool propVisible = true;
									if (kvp.Value.VisibleEvaluationProperty != null && kvp.Value.VisibleEvaluationProperty != "") {
										propVisible = false;
										string visibleCompareValue = BaseProperties.CustomProperty(kvp.Value.VisibleEvaluationProperty, true).Value;
										foreach (string visibleString in kvp.Value.VisibleEvaluationValue.Split(';')) {
											if (visibleString == visibleCompareValue) {
												propVisible = true;
												break;
											}
											else {
												if (visibleString.StartsWith("!")) {
													if (visibleCompareValue != visibleString.Substring(1)) {
														propVisible = true;
														break;
													}
												}
											}
										}
									}
									// Ungrouped properties met before any category go under a
									// "Project Variables" category, which is created on first use.
									// After that, later ungrouped properties join whatever
									// category row pr holds at that point.
									if (pr == null)
									{
										pr = new DevExpress.XtraVerticalGrid.Rows.CategoryRow();
										pr.Name = "Project Variables";
										pr.Properties.FieldName = "";
										// The placeholder property tagged on this row has the
										// Category type, which lets CollectActiveScreen and
										// UpdateScreenValues walk the row's children like those of
										// any other category.
										CustomProperty cin = new CustomProperty();
										cin.Type = CustomProperty.PropertyType.Category;
										pr.Tag = cin;
										pr.Properties.Caption = pr.Name;
										pr.Expanded = false;
										// The category's expanded state is taken from the first
										// property placed in it.
										pr.Expanded = kvp.Value.Expanded;
										vgrActive.Rows.Add(pr);
									}
									DevExpress.XtraVerticalGrid.Rows.EditorRow ret = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
									ret.Name = kvp.Value.Name;
									ret.Properties.FieldName = kvp.Value.Name;
									ret.Tag = kvp.Value;
									ret.Properties.Caption = kvp.Value.Caption;
									if (kvp.Value.UnitString != "") {
										// No space is put between caption and unit here, so
										// "Length" with unit "in" shows as "Length[in]". Grouped
										// rows show "Length [in]".
										ret.Properties.Caption = ret.Properties.Caption + "[" + getUnitSubString(kvp.Value.UnitString) + "]";
									}
									if (kvp.Value.Type == CustomProperty.PropertyType.Date) {
										ret.Properties.Format.FormatType = DevExpress.Utils.FormatType.Custom;
										ret.Properties.Format.FormatString = "d";
										ret.Properties.Value = kvp.Value.Value;
									}
									else if (kvp.Value.Type == CustomProperty.PropertyType.Time) {
										ret.Properties.Format.FormatType = DevExpress.Utils.FormatType.Custom;
										ret.Properties.Format.FormatString = "t";
										ret.Properties.Value = kvp.Value.Value;
									}
									else if (kvp.Value.Type == CustomProperty.PropertyType.DateTime) {
										ret.Properties.Format.FormatType = DevExpress.Utils.FormatType.Custom;
										ret.Properties.Format.FormatString = "g";
										ret.Properties.Value = kvp.Value.Value;
									}
									else if (kvp.Value.Type == CustomProperty.PropertyType.Color) {
										DevExpress.XtraEditors.Repository.RepositoryItemColorPickEdit cmbColor = new DevExpress.XtraEditors.Repository.RepositoryItemColorPickEdit();
										cmbColor.ShowWebColors = true;
										cmbColor.ShowCustomColors = false;
										cmbColor.ShowSystemColors = false;
										cmbColor.ColorText = DevExpress.XtraEditors.Controls.ColorText.Web;
										cmbColor.StoreColorAsInteger = false;
										ret.Properties.RowEdit = cmbColor;
										// Ungrouped colour rows hold the property's Color object
										// rather than its text. UpdateScreenValues refreshes them
										// the same way.
										ret.Properties.Value = kvp.Value.Color;
									}
									else if (kvp.Value.Type == CustomProperty.PropertyType.Image) {
										DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit cmbImage = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
										cmbImage.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
										ret.Properties.RowEdit = cmbImage;
										ret.Properties.Value = RENREDOR.Classes.Static.FileHandlingFunctions.ByteArrayToImage(kvp.Value.BinaryData);
									}
									else if (kvp.Value.Type == CustomProperty.PropertyType.Font) {
										// Font rows show "name, size". The ReadOnly flag set here
										// is replaced by the Enabled-based setting a few lines
										// below.
										ret.Properties.Value = kvp.Value.Font.Name + ", " + kvp.Value.Font.Size;
										ret.Properties.ReadOnly = true;
									}
									else if (kvp.Value.Type == CustomProperty.PropertyType.Number) {
										// Number rows show FormattedValue. CollectActiveScreen
										// later stores the row's text back into Value, so the
										// formatted text is what gets saved.
										ret.Properties.Value = kvp.Value.FormattedValue;
									}
									else {
										ret.Properties.Value = kvp.Value.Value;
									}
									ret.Properties.ReadOnly = kvp.Value.Enabled ? false : true;
									pr.ChildRows.Add(ret);
									// Visibility is applied after the row joins its category,
									// combining the evaluation rule with the property's Visible
									// flag.
									ret.Visible = propVisible && kvp.Value.Visible;
									ret.Enabled = kvp.Value.Enabled;
								}
								break;
						}


					}
				}
				// Parameters are gathered into a "_Parameters" category after all other rows, so
				// they always appear last. They are read again from the non-bound list, even when
				// the bypass was used.
				if (hasParameters) {
					pr = new DevExpress.XtraVerticalGrid.Rows.CategoryRow();
					pr.Name = "_Parameters";
					pr.Properties.FieldName = "_Parameters";
					pr.Properties.Caption = "Parameters";
					CustomProperty cin = new CustomProperty();
					cin.Type = CustomProperty.PropertyType.Category;
					pr.Tag = cin;
					vgrActive.Rows.Add(pr);
					foreach (KeyValuePair<string, CustomProperty> kvp in BaseProperties.CustomPropertiesNoBound()) {
						if (kvp.Value.Type == CustomProperty.PropertyType.Parameter) {
							bool propVisible = true;
							if (kvp.Value.VisibleEvaluationProperty != null && kvp.Value.VisibleEvaluationProperty != "") {
								propVisible = false;
								string visibleCompareValue = BaseProperties.CustomProperty(kvp.Value.VisibleEvaluationProperty, true).Value;
								foreach (string visibleString in kvp.Value.VisibleEvaluationValue.Split(';')) {
									if (visibleString == visibleCompareValue) {
										propVisible = true;
										break;
									}
									else {
										if (visibleString.StartsWith("!")) {
											if (visibleCompareValue != visibleString.Substring(1)) {
												propVisible = true;
												break;
											}
										}
									}
								}
							}
							DevExpress.XtraVerticalGrid.Rows.EditorRow ret = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
							ret.Name = kvp.Value.Name;
							ret.Properties.FieldName = kvp.Value.Name;
							ret.Tag = kvp.Value;
							ret.Properties.Caption = kvp.Value.Caption;
							if (kvp.Value.UnitString != "") {
								// Parameter captions append the whole unit string, not the
								// unit-set part that getUnitSubString picks for other rows.
								ret.Properties.Caption = ret.Properties.Caption + " [" + kvp.Value.UnitString + "]";
							}
							// Parameter rows get no type-specific editor. Their visibility follows
							// only the evaluation rule, because the property's Visible flag is not
							// applied to them.
							ret.Properties.Value = kvp.Value.Value;
							ret.Visible = propVisible;
							pr.ChildRows.Add(ret);
						}
					}
				}
			}
			catch {
			}
		}

		/// <summary>
		/// Builds a button editor with glyph buttons for Add New, Save, Save New and Delete,
		/// followed by a drop-down button, and hides the text box. Each glyph button carries a Tag
		/// string ("new", "Save", "saveas", "delete") that identifies it to whatever handles the
		/// button clicks. No handler is attached here.
		/// </summary>
		DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit getVariableGroupEditor() {
			try {
				DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit txtVariableCaption = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
				txtVariableCaption.AutoHeight = false;
				txtVariableCaption.Buttons.Clear();
				DevExpress.XtraEditors.Controls.EditorButton bt = new DevExpress.XtraEditors.Controls.EditorButton();
				bt.Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph;
				bt.Tag = "new";
				bt.Caption = "Add New";
				bt.ToolTip = "Add a new record to the group";
				// Each glyph is drawn from an SVG resource at 22 by 22 pixels.
				bt.ImageOptions.SvgImageSize = new Size(22, 22);
				bt.ImageOptions.SvgImage = TubeProUI.Properties.Resources.NewBtn;
				txtVariableCaption.Buttons.Add(bt);

				bt = new DevExpress.XtraEditors.Controls.EditorButton();
				bt.Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph;
				bt.Tag = "Save";
				bt.Caption = "Save";
				bt.ToolTip = "Save current record to group";
				bt.ImageOptions.SvgImageSize = new Size(22, 22);
				bt.ImageOptions.SvgImage = TubeProUI.Properties.Resources.SaveBtn;
				txtVariableCaption.Buttons.Add(bt);

				bt = new DevExpress.XtraEditors.Controls.EditorButton();
				bt.Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph;
				bt.Tag = "saveas";
				bt.Caption = "Save New";
				bt.ToolTip = "Save current fields to a new record in the group";
				bt.ImageOptions.SvgImageSize = new Size(22, 22);
				bt.ImageOptions.SvgImage = TubeProUI.Properties.Resources.saveasBtn;
				txtVariableCaption.Buttons.Add(bt);

				bt = new DevExpress.XtraEditors.Controls.EditorButton();
				bt.Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph;
				bt.Tag = "delete";
				bt.Caption = "Delete";
				bt.ToolTip = "Delete current record from the group";
				bt.ImageOptions.SvgImageSize = new Size(22, 22);
				bt.ImageOptions.SvgImage = TubeProUI.Properties.Resources.DeleteBtn;
				txtVariableCaption.Buttons.Add(bt);

				bt = new DevExpress.XtraEditors.Controls.EditorButton();
				bt.Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Combo;
				txtVariableCaption.Buttons.Add(bt);
				txtVariableCaption.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
				return txtVariableCaption;
			}
			catch {
				return null;
			}
		}

		/// <summary>
		/// Only a column named exactly by BoundColumnName counts; a semicolon list of names does
		/// not match. Any lookup failure is reported as false.
		/// </summary>
		bool boundColumnExistsInDS(CustomProperty c) {
			try {
				// The lookup uses BoundColumnName exactly as stored. A missing data source throws,
				// and the catch reports false.
				if (Globals.Project.DataSource(c.BoundDataSourceName).dataTable.Columns.Contains(c.BoundColumnName)) {
					return true;
				}
				else {
					return false;
				}
			}
			catch {
				return false;
			}
		}

		public void UpdateBoundScreenRows(DevExpress.XtraVerticalGrid.VGridControl vgrActive, CustomProperty selector) {
			try {
				// Every bound column takes the selector's record index before its value is read,
				// so Value and BValue reflect the newly selected record. LinkedEditorRow must
				// already have been set when the screen was loaded.
				foreach (CustomProperty c in selector.BoundColumnsSortByIndex) {
					c.BoundRecordIndex = selector.BoundRecordIndex;
					if (c.Type == CustomProperty.PropertyType.Image) {
						// Image rows receive the raw bytes here, whereas the screen loaders show a
						// decoded Image.
						c.LinkedEditorRow.Properties.Value = c.BValue;
					}
					else {
						c.LinkedEditorRow.Properties.Value = c.Value;
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// Copies the selector's current record into its bound properties without touching any
		/// grid. UpdateBoundScreenRows is what then shows the new values.
		/// </summary>
		public void UpdateBoundFields(CustomProperty selector) {
			try {
				// Reads straight from the bound row. Byte-array cells fill BValue, and all other
				// cells fill Value as text. A row index out of range ends the update silently.
				DataRow dr = Globals.Project.DataSource(selector.BoundDataSourceName).dataTable.Rows[selector.BoundRecordIndex];
				// BoundColumns is walked in stored order, not in index order. Each column's
				// BoundColumnName names the cell to read, and a missing column stops the update at
				// that point.
				foreach (CustomProperty c in selector.BoundColumns) {
					if (dr[c.BoundColumnName] is byte[]) {
						c.BValue = (byte[])(dr[c.BoundColumnName]);
					}
					else {
						c.Value = dr[c.BoundColumnName].ToString();
					}
				}
			}
			catch { }
		}

		public void RefreshScreen(DevExpress.XtraVerticalGrid.VGridControl vgrActive, int groupIndex) {
			try {
				// The property set comes from the grid's Tag. If the grid was never loaded, null
				// is passed on, and the load fails only after the grid's rows have been cleared.
				this.LoadActiveScreen((BaseProperties)vgrActive.Tag, vgrActive, groupIndex);
			}
			catch { }
		}

		public void LoadActiveScreen(BaseProperties BaseProperties, DevExpress.XtraVerticalGrid.VGridControl vgrActive, int groupIndex = 0, bool bypassDataSourceTypeCheck = false) {
			try {
				// Wrapper whose defaults show every group and apply the data-source column
				// ordering.
				this.loadActiveScreenNest(BaseProperties, vgrActive, groupIndex, bypassDataSourceTypeCheck);
			}
			catch { }
		}

		/// <summary>
		/// Only rows whose Tag is a Category are refreshed. Data-group and selector categories, as
		/// well as top-level rows, keep the values they were loaded with.
		/// </summary>
		public void UpdateScreenValues(DevExpress.XtraVerticalGrid.VGridControl vgrActive, int groupIndex) {
			try {
				for (int i = 0; i < vgrActive.Rows.Count; i++) {
					DevExpress.XtraVerticalGrid.Rows.BaseRow pr = vgrActive.Rows[i];
					// A Tag that is not a CustomProperty makes this cast throw, which ends the
					// refresh for all later rows.
					CustomProperty c = (CustomProperty)pr.Tag;

					if ((c != null) && c.Type == CustomProperty.PropertyType.Category) {
						for (int j = 0; j < pr.ChildRows.Count; j++) {
							DevExpress.XtraVerticalGrid.Rows.BaseRow ipr = pr.ChildRows[j];
							// A child row with no Tag throws when its Type is read, which ends the
							// refresh for the remaining rows.
							CustomProperty ic = (CustomProperty)ipr.Tag;
							// Nested categories, selectors and parameters are skipped, so their
							// rows keep the values they were loaded with.
							switch (ic.Type) {
								case CustomProperty.PropertyType.Category:
									continue;


								case CustomProperty.PropertyType.BoundDataSourceSelector:
									continue;

								case CustomProperty.PropertyType.Parameter:
									continue;


								default:
									break;
							}
							// Colour rows get the Color object and image rows a decoded Image,
							// which matches the ungrouped loader. Every other type gets the Value
							// text.
							if (ic.Type == CustomProperty.PropertyType.Color) {
								ipr.Properties.Value = ic.Color;
							}
							else if (ic.Type == CustomProperty.PropertyType.Image) {
								ipr.Properties.Value = RENREDOR.Classes.Static.FileHandlingFunctions.ByteArrayToImage(ic.BinaryData);
							}
							else {
								ipr.Properties.Value = ic.Value;
							}
						}
					}
				}
			}
			catch { }
		}

		

		/// <summary>
		/// Renames a key value in child data sources. Every row in a data source filtered by this
		/// one whose match column equals currentValue is set to newValue, so renaming parent "A" to
		/// "B" re-points its children.
		/// </summary>
		public void UpdateFilterDataSourceProperty(CustomProperty c, string currentValue, string newValue) {
			try {
				foreach (KeyValuePair<string, CustomProperty> kvp in c.BaseProperties.CustomProperties) {
					// A property whose filter source is this property's bound source is one of its
					// children. The child's own bound source holds the rows to re-point.
					if (kvp.Value.FilterDataSourceName == c.BoundDataSourceName) {
						foreach (DataRow dr in Globals.Project.DataSource(kvp.Value.BoundDataSourceName).dataTable.Rows) {
							// Cells are compared as text, so a numeric cell holding 1 matches a
							// currentValue of "1".
							if (dr[kvp.Value.FilterMatchColumnName].ToString() == currentValue) {
								dr[kvp.Value.FilterMatchColumnName] = newValue;
							}
						}
					}
				}
			}
			catch {
			}
		}

		/// <summary>
		/// Reads each row back into the property in its Tag, so it only works on a grid built by
		/// loadActiveScreenNest. Values flow only from the screen into the properties, and into
		/// data sources for EditSource bound columns.
		/// </summary>
		public void CollectActiveScreen(DevExpress.XtraVerticalGrid.VGridControl vgrActive, int groupIndex = 0) {
			try {
				// The open editor is posted first, so a value still being edited is included in
				// what is collected.
				vgrActive.PostEditor();
				for (int i = 0; i < vgrActive.Rows.Count; i++) {
					DevExpress.XtraVerticalGrid.Rows.BaseRow pr = vgrActive.Rows[i];
					// A Tag of any other type makes the cast throw, and collection stops for every
					// row after it.
					CustomProperty c = (CustomProperty)pr.Tag;
					if (c != null) {
						switch (c.Type) {
							case CustomProperty.PropertyType.DataGroup:
								try {
									// Before the children are read, the bound record's match
									// column is copied from the filter source's active record.
									// This links the group record to its parent; any failure is
									// ignored so the children are still collected.
									if (!string.IsNullOrEmpty(c.FilterDataSourceName)) {
										RENREDOR.Classes.Objects.DataSource filterDs = Globals.Project.DataSource(c.FilterDataSourceName);
										RENREDOR.Classes.Objects.DataSource boundDs = Globals.Project.DataSource(c.BoundDataSourceName);
										// For example, if the filter source's active row has "A"
										// in FilterColumnName, then the bound table's active row
										// receives "A" in FilterMatchColumnName.
										boundDs.dataTable.Rows[boundDs.ActiveRecordIndex][c.FilterMatchColumnName] = filterDs.dataTable.Rows[filterDs.ActiveRecordIndex][c.FilterColumnName];
									}
								}
								catch { }
								for (int j = 0; j < pr.ChildRows.Count; j++) {
									DevExpress.XtraVerticalGrid.Rows.BaseRow ipr = pr.ChildRows[j];
									CustomProperty ic = (CustomProperty)ipr.Tag;
									if (ic != null) {
										// Bound children marked ReadOnly are skipped, so screen
										// values never overwrite them.
										if (ic.BoundType != CustomProperty.BoundTypeConstants.ReadOnly) {
											switch (ic.Type) {
												case CustomProperty.PropertyType.Image:
													if (ipr.Properties.Value != null) {
														// Only byte arrays are accepted. A row that still
														// holds the decoded Image shown at load time leaves
														// BValue unchanged.
														if (ipr.Properties.Value is byte[]) {
															ic.BValue = (byte[])ipr.Properties.Value;
														}
													}
													break;

												case CustomProperty.PropertyType.DataGroupSelector:
													// The group's value is copied from the selector
													// property, not from the selector row, so the group
													// takes the selector's stored value.
													c.Value = ic.Value;
													break;

												default:
													if (ipr.Properties.Value != null) {
														// Date and time values are stored as their display
														// text when the row has an editor, so the stored
														// value follows the display format ("d", "t" or "g")
														// rather than DateTime.ToString.
														if (ic.Type == CustomProperty.PropertyType.Date || ic.Type == CustomProperty.PropertyType.DateTime || ic.Type == CustomProperty.PropertyType.Time) {
															if (!string.IsNullOrEmpty(ipr.Properties.Value.ToString())) {
																if (ipr.Properties.RowEdit != null) {
																	ic.Value = ipr.Properties.RowEdit.GetDisplayText(ipr.Properties.Value);
																}
																else {
																	ic.Value = ipr.Properties.Value.ToString();
																}

															}
															else {
																ic.Value = "";
															}
														}
														else {
															ic.Value = ipr.Properties.Value.ToString();
														}
													}
													else {
														// A cleared row sets Value to null, not to an empty
														// string, unless it is a date or time row.
														ic.Value = null;
													}
													break;
											}
										}
									}
								}
								break;

							case CustomProperty.PropertyType.Category:
							// Category and top-level selector children are read the same way as
							// data-group children, but without the parent-link step and without
							// special handling of selectors.
							case CustomProperty.PropertyType.BoundDataSourceSelector:
								for (int j = 0; j < pr.ChildRows.Count; j++) {
									DevExpress.XtraVerticalGrid.Rows.BaseRow ipr = pr.ChildRows[j];
									CustomProperty ic = (CustomProperty)ipr.Tag;
									if (ic != null) {
										if (ic.BoundType != CustomProperty.BoundTypeConstants.ReadOnly) {
											switch (ic.Type) {
												case CustomProperty.PropertyType.Image:
													if (ipr.Properties.Value != null) {
														if (ipr.Properties.Value is byte[]) {
															ic.BValue = (byte[])ipr.Properties.Value;
														}
													}
													break;
												default:
													if (ipr.Properties.Value != null) {
														if (ic.Type == CustomProperty.PropertyType.Date || ic.Type == CustomProperty.PropertyType.DateTime || ic.Type == CustomProperty.PropertyType.Time) {
															if (!string.IsNullOrEmpty(ipr.Properties.Value.ToString())) {
																if (ipr.Properties.RowEdit != null) {
																	ic.Value = ipr.Properties.RowEdit.GetDisplayText(ipr.Properties.Value);
																}
																else {
																	ic.Value = ipr.Properties.Value.ToString();
																}

															}
															else {
																ic.Value = "";
															}
														}
														else {
															ic.Value = ipr.Properties.Value.ToString();
														}
													}
													else {
														ic.Value = null;
													}
													break;
											}
										}
									}
								}
								break;

							case CustomProperty.PropertyType.Image:
								if (pr.Properties.Value != null) {
									if (pr.Properties.Value is byte[]) {
										c.BValue = (byte[])pr.Properties.Value;
									}
								}
								break;

							case CustomProperty.PropertyType.Font:
								// The row value is cast straight to Font. Any other kind of value
								// throws here, which ends collection of the remaining rows.
								c.Font = (Font)pr.Properties.Value;
								break;

							default:
								if (pr.Properties.Value != null) {
									if (pr.Properties.Value != null) {
										c.Value = pr.Properties.Value.ToString();
									}
									else {
										c.Value = null;
									}
									// Only bound columns marked EditSource write back to their
									// data source. Other bound values change only the property.
									if (c.IsBoundDataColumnValue && c.BoundType == CustomProperty.BoundTypeConstants.EditSource) {
										Globals.Project.DataSource(c.BoundDataSourceName).SetColumnValue(c.BoundColumnName, c.Value);
									}
								}
								break;
						}
					}
				}
			}
			catch (Exception) { }
		}

		public void SyncScreenWithBaseObject(BaseProperties b, DevExpress.XtraVerticalGrid.VGridControl vgrActive) {
			try {
				for (int i = 0; i < vgrActive.Rows.Count; i++) {
					DevExpress.XtraVerticalGrid.Rows.BaseRow pr = vgrActive.Rows[i];
					// Assumes row i matches the property at position i + 1. Category rows are
					// replaced in place, so the row count does not change while the loop runs.
					CustomProperty c = b.CustomProperty(i + 1);
					pr.Tag = c;
					if (c.Type == CustomProperty.PropertyType.Category) {
						DevExpress.XtraVerticalGrid.Rows.CategoryRow prCat = new DevExpress.XtraVerticalGrid.Rows.CategoryRow();
						prCat.Name = c.Name;
						prCat.Properties.Caption = c.Caption;
						prCat.Expanded = false;
						// Inserting at i pushes the old row to i + 1, and the Remove then takes it
						// out, so the new category ends up at position i. The new category row
						// carries no Tag.
						vgrActive.Rows.Insert(prCat, i);
						vgrActive.Rows.Remove(pr);
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// Expanded node names are captured before the tree is cleared and reapplied after it is
		/// rebuilt, so the user's expanded branches survive a reload. Expansion is restored by node
		/// Name, which is why every node that can be expanded is given a stable key.
		/// </summary>
		public void pr_loadTreeNodes(TreeView tvFields, bool loadDSFields = false, bool loadProjectOnly = false) {
			try {
				List<string> expandedNodes = new List<string>();
				expandedNodes = CollectExpandedNodes(tvFields.Nodes);
				tvFields.Nodes.Clear();
				// Each root has a fixed key so that its expanded state can be found again by name
				// after the reload.
				TreeNode tnProject = tvFields.Nodes.Add("projectroot", "Project Properties");
				TreeNode tn = null;
				// Project properties and the three standard macros both hang directly under the
				// project root.
				loadBaseProperties(Globals.Project, tnProject);
				loadStandardProjectMacros(Globals.Project, tnProject);
				if (!loadProjectOnly) {
					TreeNode tnIns = tvFields.Nodes.Add("inspectionroot", "Inspections");
					// The active inspection appears under its own node, and its property captions
					// carry the suffix " (Active)". The list of all inspections follows it.
					TubeProUI.DataSources.Inspection i = Globals.Project.Layout.ActiveInspection;
					// Node keys combine the object's TYPE with its key, followed by a suffix such
					// as "PROPERTIES", "COUNTERS" or "MACROS", so that sibling branches of the
					// same object get distinct names.
					tn = tnIns.Nodes.Add(i.BaseProperties.CustomProperty("TYPE", true).Value + i.BaseProperties.Key, "Active Inspection", i.BaseProperties.CustomProperty("TYPE", true).Value);
					tn.Tag = i;
					tnProject = tn.Nodes.Add(i.BaseProperties.CustomProperty("TYPE", true).Value + i.BaseProperties.Key + "PROPERTIES", "Properties", i.BaseProperties.CustomProperty("TYPE", true).Value);
					loadBaseProperties(i, tnProject, " (Active)");
					foreach (BaseObject b in Globals.Project.Layout.Inspections) {
						tn = tnIns.Nodes.Add(b.BaseProperties.CustomProperty("TYPE", true).Value + b.BaseProperties.Key, b.BaseProperties.CustomProperties["INSPECTION NAME"].Value, b.BaseProperties.CustomProperty("TYPE", true).Value);
						tn.Tag = b;
						tnProject = tn.Nodes.Add(b.BaseProperties.CustomProperty("TYPE", true).Value + b.BaseProperties.Key + "PROPERTIES", "Properties", b.BaseProperties.CustomProperty("TYPE", true).Value);
						loadBaseProperties(b, tnProject);
					}
					foreach (RENREDOR.Classes.Objects.DataSource ds in Globals.Project.DataSources) {
						tn = tnIns.Nodes.Add(ds.BaseProperties.CustomProperty("TYPE", true).Value + ds.BaseProperties.Key, ds.BaseProperties.CustomProperties["NAME"].Value, ds.BaseProperties.CustomProperty("TYPE", true).Value);
						tn.Tag = ds;
						tnProject = tn.Nodes.Add(ds.BaseProperties.CustomProperty("TYPE", true).Value + ds.BaseProperties.Key + "PROPERTIES", "Properties", ds.BaseProperties.CustomProperty("TYPE", true).Value);
						loadBaseProperties(ds, tnProject);
						tnProject = tn.Nodes.Add(ds.BaseProperties.CustomProperty("TYPE", true).Value + ds.BaseProperties.Key + "COUNTERS", "Counters", ds.BaseProperties.CustomProperty("TYPE", true).Value);
						tnProject.Tag = ds;
						foreach (RENREDOR.Classes.Objects.Counter cnt in Globals.Project.Counters) {
							// Counters and macros are matched to a data source through its
							// structure name, so several sources that share a structure list the
							// same items.
							if (cnt.dataStructureName == ds.dataStructure.Name) {
								TreeNode tnI = tnProject.Nodes.Add(cnt.Name, cnt.Caption);
								tnI.Name = cnt.Name;
								RENREDOR.Classes.Objects.CounterItem counteritem = new RENREDOR.Classes.Objects.CounterItem();
								counteritem.dataSource = ds;
								counteritem.counter = cnt;
								// The tag pairs the counter with this data source, so a counter
								// listed under several sources has a distinct tag under each.
								tnI.Tag = counteritem;
							}
						}
						tnProject = tn.Nodes.Add(ds.BaseProperties.CustomProperty("TYPE", true).Value + ds.BaseProperties.Key + "MACROS", "Macros", ds.BaseProperties.CustomProperty("TYPE", true).Value);
						tnProject.Tag = ds;
						foreach (RENREDOR.Classes.Objects.Macro m in Globals.Project.Macros) {
							if (m.dataStructureName == ds.dataStructure.Name) {
								TreeNode tnI = tnProject.Nodes.Add(m.Name, m.Caption);
								tnI.Name = m.Name;
								RENREDOR.Classes.Objects.MacroItem mp = new RENREDOR.Classes.Objects.MacroItem();
								mp.dataSource = ds;
								mp.macro = m;
								tnI.Tag = mp;

							}
						}
					}
					// Keys may repeat in a TreeNodeCollection. Because expansion is restored by
					// name through a first-match search, only the first root named
					// "inspectionroot" gets its state back.
					tnIns = tvFields.Nodes.Add("inspectionroot", "Tube Sections (" + Globals.Project.Layout.Sections.Count.ToString() + ")");
					loadBaseProperties(Globals.Project.Layout, tnIns);
					foreach (RENREDOR.TubePro.Classes.Section s in Globals.Project.Layout.Sections) {
						tn = tnIns.Nodes.Add(s.BaseProperties.CustomProperty("TYPE", true).Value + s.BaseProperties.Key, "Section: " + s.BaseProperties.CustomProperties["NAME"].Value, s.BaseProperties.CustomProperty("TYPE", true).Value);
						tn.Tag = s;
						tnProject = tn.Nodes.Add(s.BaseProperties.CustomProperty("TYPE", true).Value + s.BaseProperties.Key + "PROPERTIES", "Properties", s.BaseProperties.CustomProperty("TYPE", true).Value);
						loadBaseProperties(s, tnProject);
					}

					tnIns = tvFields.Nodes.Add("componenroot", "Component Dimensions");
					loadBaseProperties(Globals.Project.Layout.Component, tnIns);
					tnIns = tvFields.Nodes.Add("inspectionroot", "Result Tables (" + Globals.Project.Legends.Count.ToString() + ")");
					foreach (Legend l in Globals.Project.Legends) {
						tn = tnIns.Nodes.Add(l.BaseProperties.CustomProperty("TYPE", true).Value + l.BaseProperties.Key, l.BaseProperties.CustomProperties["NAME"].Value, l.BaseProperties.CustomProperty("TYPE", true).Value);
						tn.Tag = l;
						TreeNode tnL = tn.Nodes.Add(l.BaseProperties.CustomProperty("TYPE", true).Value + l.BaseProperties.Key + "ITEMS", "Table Items", l.BaseProperties.CustomProperty("TYPE", true).Value);
						tnL.Tag = l;
						foreach (Legend.BaseItem li in l.BaseItems) {
							// Legend item nodes are keyed and named after the item itself, so two
							// legends that hold the same macro share a node name.
							TreeNode tnLI = tnL.Nodes.Add(li.Item.Name, li.Item.Caption);
							tnLI.Tag = li;
						}
						// The legend's "Defect Table" property is forced to the RtfDataGrid type
						// and hidden each time the tree loads. It is then reachable only through
						// this node.
						CustomProperty bp = l.BaseProperties.CustomProperty("Defect Table", true);
						bp.Type = CustomProperty.PropertyType.RtfDataGrid;
						TreeNode tnLP = tn.Nodes.Add(bp.Name, bp.Name);
						tnLP.Tag = bp;
						bp.Hidden = true;
						bp.Visible = false;
					}
				}
				this.SetVisibleNodes(tvFields.Nodes, expandedNodes);
			}
			catch { }
		}

		/// <summary>
		/// The three standard macros are added to the classifying legend the first time they are
		/// missing, and are not shown in the legend. After that the existing items are reused, so
		/// repeated loads do not duplicate them.
		/// </summary>
		void loadStandardProjectMacros(TubeProUI.Project project, TreeNode tn) {
			try {
				TreeNode tnMac = null;
				tnMac = tn.Nodes.Add("PRJMACROS", "Macros", "");
				Legend l = Globals.Project.ClassifyingLegend;
				if (l != null) {
					Legend.BaseItem bi = l.GetBaseItem("LENGTH_INSPECTED");
					if (bi == null) {
						bi = l.AddMacro(new RENREDOR.Classes.Objects.Macro("LENGTH_INSPECTED", "Total Inspected Length"), false);
						bi.VisibleInLegend = false;
					}
					// The node's tag is the legend item, not the macro, so consumers of the node
					// receive the legend entry.
					tnMac.Nodes.Add(bi.Item.Name, bi.Item.Caption).Tag = bi;

					bi = l.GetBaseItem("NUMBERINSPECTED");
					if (bi == null) {
						bi = l.AddMacro(new RENREDOR.Classes.Objects.Macro("NUMBERINSPECTED", "Total Tubes Tested"), false);
						bi.VisibleInLegend = false;
						((Macro)bi.Item).Script = "NUMBERINSPECTED";
					}
					tnMac.Nodes.Add(bi.Item.Name, bi.Item.Caption).Tag = bi;

					bi = l.GetBaseItem("TUBECOUNT");
					if (bi == null) {
						bi = l.AddMacro(new RENREDOR.Classes.Objects.Macro("TUBECOUNT", "Total Tube Count"), false);
						bi.VisibleInLegend = false;
					}
					tnMac.Nodes.Add(bi.Item.Name, bi.Item.Caption).Tag = bi;
				}
			}
			catch { }
		}

		/// <summary>
		/// Creates a detached macro with the given name and caption. It is not added to any legend
		/// or to the project here.
		/// </summary>
		RENREDOR.Classes.Objects.Macro addProjectMacro(string name, string caption) {
			try {
				return new Macro() { Name = name, Caption = caption };
			}
			catch {
				return null;
			}
		}

		/// <summary>
		/// Scans the images of the rich-edit document and adds a gallery item for each image whose
		/// Uri names a known element kind, all in one group. Existing groups are cleared first, so
		/// each call replaces the gallery's contents.
		/// </summary>
		public void LoadReportBrowser(TubeProUI.Project project, DevExpress.XtraRichEdit.RichEditControl re, DevExpress.XtraBars.Ribbon.GalleryControl gc) {
			try {
				ReadOnlyDocumentImageCollection imgList = re.Document.Images.Get(re.Document.Range);
				gc.Gallery.Groups.Clear();
				gc.Gallery.ShowItemText = true;
				gc.Gallery.ItemAutoSizeMode = GalleryItemAutoSizeMode.None;
				gc.Gallery.ImageSize = new Size(48, 48);
				gc.Gallery.ItemImageLayout = ImageLayoutMode.TopCenter;
				gc.Gallery.ItemImageLocation = Locations.Top;
				GalleryItemGroup gg = new GalleryItemGroup();
				gg.Caption = "Active Report  Elements";
				for (int i = 0; i < imgList.Count; i++) {
					DocumentImage di = imgList[i];
					// Images without a Uri are not report elements and are passed over.
					if (di.Uri != "" && di.Uri != null) {
						// The first three characters of an image URI select its kind. The rest is
						// split on '|' into kind, source and field; for IMG, the field part is
						// further split on '!' into document and property.
						string uriReferenceType = di.Uri.Substring(0, 3);
						switch (uriReferenceType) {
							case "DFA":
							case "DAI":
								// For example, the Uri "DAI|Inspections|Photo" gives the kind DAI,
								// the data source Inspections and the column Photo.
								string[] uriarrimg = di.Uri.Split('|');
								System.Drawing.Image rimg = null;
								switch (uriarrimg[0]) {
									case "DAI":
										rimg = FileHandlingFunctions.ByteArrayToImage(Globals.Project.DataSource(uriarrimg[1]).GetColumnValueB(uriarrimg[2]));
										break;
									case "DFA":
										FileAttachment dfa = new FileAttachment(null);
										// The stored bytes of a file attachment are read as page
										// images, and the first page becomes the item's picture.
										dfa.ReadPageImagesFromByteArray(Globals.Project.DataSource(uriarrimg[1]).GetColumnValueB(uriarrimg[2]));
										rimg = dfa.PageImages.Count > 0 ? dfa.PageImages[0].Image : null;
										break;
								}
								// Images that cannot be decoded are skipped, so they add no
								// gallery item.
								if (rimg == null) {
									continue;
								}
								GalleryItem Iitem = new GalleryItem();
								Iitem.Image = rimg;
								Iitem.Caption = Globals.Project.DataSource(uriarrimg[1]).Name;
								Iitem.Description = Iitem.Description + uriarrimg[1] + " - " + uriarrimg[2];
								gg.Items.Add(Iitem);
								break;
							case "IMG":
								// BaseDocument receives the part before '!' and the second '|'
								// field. The part after '!' names the property whose bytes are
								// decoded into the picture.
								string[] uriip = di.Uri.Split('|');
								string[] uriarr = uriip[2].Split(('!'));
								BaseObject b = Globals.Project.BaseDocument(uriarr[0], uriip[1]);
								System.Drawing.Image img = FileHandlingFunctions.ByteArrayToImage(b.BaseProperties.CustomProperty(uriarr[1], false).BValue);
								if (img == null) {
									continue;
								}
								GalleryItem item = new GalleryItem();
								item.Tag = b;
								item.Image = img;
								item.Caption = Globals.Project.DataSource(uriip[1]).Name;
								item.Description = item.Description + uriip[1] + " - " + uriip[2];
								gg.Items.Add(item);
								break;
							case "DAS":
							case "LEG":
							case "TLA":
							case "TSV":
							case "SCN":
							case "CRT":
							case "CRE":
							case "PGR":
							case "XLS":
							case "DOC":
							case "DWG":
							case "PRJ":
							case "FAT":
								// For these kinds the Uri reads "KIND|name|detail". The name and
								// kind locate the document, and the detail goes into the
								// description.
								string[] arr = di.Uri.Split('|');
								string doctype = arr[0];
								string dsname = arr[1];
								BaseObject btc = project.BaseDocument(dsname, doctype);
								GalleryItem itemB = new GalleryItem();
								itemB.Tag = btc;
								// A document with page images shows its first page at thumbnail
								// size 96. Any other document uses the main form's stock image
								// registered under its IconName.
								itemB.Image = btc.PageImages.Count > 0 ? btc.PageImages[0].Thumbnail(96) : TubeProUI.frmMain.self.imlStock32.Images[btc.IconName];
								itemB.Caption = btc.Name;
								itemB.Description = itemB.Description + arr[1] + " - " + arr[2];
								gg.Items.Add(itemB);
								break;
							default:
								// Unrecognised kinds add nothing to the gallery.
								continue;
						}
					}
				}
				// The group is added even if no image produced an item.
				gc.Gallery.Groups.Add(gg);
			}
			catch {
			}
		}

		/// <summary>
		/// Reserved, non-hidden properties appear only under "Main". That node is created when NAME
		/// is reached, so reserved properties that come before NAME in index order are dropped.
		/// Non-reserved properties go under the most recent category, or directly under tn if no
		/// category has been seen yet.
		/// </summary>
		void loadBaseProperties(BaseObject ba, TreeNode tn, string suffix = null) {
			try {
				System.Collections.Generic.Dictionary<string, CustomProperty> list = ba.BaseProperties.CustomPropertiesSortedByIndex();
				TreeNode tnMain = null;
				foreach (KeyValuePair<string, CustomProperty> kvp in list) {
					// TYPE is never listed, whatever its flags are.
					if (kvp.Value.Name != "TYPE") {
						if (kvp.Value.Reserved && !kvp.Value.Hidden) {
							// Reserved list-only properties go under Main with no caption suffix,
							// and only after Main exists.
							if (kvp.Value.Type == CustomProperty.PropertyType.VisibleInListOnly) {
								if (tnMain != null) {
									TreeNode tnProp = tnMain.Nodes.Add(kvp.Value.Name, kvp.Value.Caption);
									tnProp.Name = kvp.Value.Name;
									tnProp.Tag = kvp.Value;
								}
							}
							else {
								if (tnMain != null) {
									// Reserved properties with names other than these four are not
									// shown in the tree.
									switch (kvp.Value.Name.ToUpper()) {
										case "INSPECTION NAME":
											TreeNode tnProp = tnMain.Nodes.Add(kvp.Value.Name, kvp.Value.Caption + suffix);
											tnProp.Name = kvp.Value.Name;
											tnProp.Tag = kvp.Value;
											break;
										case "INSPECTION DATE":
											tnProp = tnMain.Nodes.Add(kvp.Value.Name, kvp.Value.Caption + suffix);
											tnProp.Name = kvp.Value.Name;
											tnProp.Tag = kvp.Value;
											break;
										case "NAME":
											tnMain = tn.Nodes.Add(kvp.Value.Name + "#Main_properties", "Main");
											tnMain.Name = kvp.Value.Name + "#Main_properties";
											tnMain.Tag = ba;
											tnProp = tnMain.Nodes.Add(kvp.Value.Name, kvp.Value.Caption + suffix);
											tnProp.Name = kvp.Value.Name;
											tnProp.Tag = kvp.Value;
											break;
										case "DESCRIPTION":
											tnProp = tnMain.Nodes.Add(kvp.Value.Name, kvp.Value.Caption + suffix);
											tnProp.Name = kvp.Value.Name;
											tnProp.Tag = kvp.Value;
											break;
									}
								}
							}
						}
						else if (!kvp.Value.Hidden) {
							switch (kvp.Value.Type) {
								case CustomProperty.PropertyType.Category:
									tnMain = tn.Nodes.Add(kvp.Value.Name, kvp.Value.Caption + suffix);
									tnMain.Name = kvp.Value.Name;
									tnMain.Tag = ba;
									break;
								case CustomProperty.PropertyType.BoundDataSourceSelector:
									// A top-level selector gets a node keyed by its data source
									// name, with every bound column beneath it. Later properties
									// in index order also go under this node until the next
									// category or selector.
									if (kvp.Value.BoundSelector == null) {
										tnMain = tn.Nodes.Add(kvp.Value.BoundDataSourceName, kvp.Value.Caption + suffix);
										tnMain.Name = kvp.Value.BoundDataSourceName;
										tnMain.Tag = ba;
										foreach (CustomProperty c in kvp.Value.BoundColumns) {
											TreeNode tnProp = tnMain.Nodes.Add(c.Name, c.Caption + suffix);
											tnProp.Name = c.Name;
											tnProp.Tag = c;
										}
									}
									break;
								default:
									if (tnMain == null) {
										TreeNode tnProp = tn.Nodes.Add(kvp.Value.Name, kvp.Value.Caption + suffix);
										tnProp.Name = kvp.Value.Name;
										tnProp.Tag = kvp.Value;
									}
									else {
										TreeNode tnProp = tnMain.Nodes.Add(kvp.Value.Name, kvp.Value.Caption + suffix);
										tnProp.Name = kvp.Value.Name;
										tnProp.Tag = kvp.Value;
									}
									break;
							}
						}
					}
				}
			}
			catch {
			}
		}

		/// <summary>
		/// Lists a single property set. The root is captioned with its NAME value. Categories and
		/// data groups open branches, and each later visible, non-hidden property goes under the
		/// most recent branch.
		/// </summary>
		public void pr_loadTreeNodes(TreeView tvFields, BaseProperties bp, bool limitToTextOnly = false) {
			try {
				List<string> expandedNodes = new List<string>();
				expandedNodes = CollectExpandedNodes(tvFields.Nodes);
				tvFields.Nodes.Clear();
				TreeNode tnProject = tvFields.Nodes.Add("", bp.CustomProperties["NAME"].Value);
				TreeNode tnMain = null;

				foreach (KeyValuePair<string, CustomProperty> kvp in bp.CustomPropertiesSortedByIndex()) {
					if (kvp.Value.Name != "TYPE") {
						switch (kvp.Value.Type) {
							case CustomProperty.PropertyType.Category:
							case CustomProperty.PropertyType.DataGroup:
								tnMain = tnProject.Nodes.Add(kvp.Value.Name, kvp.Value.Caption);
								tnMain.Name = kvp.Value.Name;
								tnMain.Tag = kvp.Value;
								break;

							default:
								// Unlike the project tree, this one checks Visible as well as
								// Hidden.
								if (kvp.Value.Visible && !kvp.Value.Hidden) {
									bool itemOk = true;
									// limitToTextOnly removes only Image properties. Colours,
									// fonts and other non-text types remain.
									if (limitToTextOnly && kvp.Value.Type == CustomProperty.PropertyType.Image) {
										itemOk = false;
									}
									if (itemOk) {
										if (tnMain == null) {
											TreeNode tnProp = tnProject.Nodes.Add(kvp.Value.Name, kvp.Value.Caption);
											tnProp.Name = kvp.Value.Name;
											tnProp.Tag = kvp.Value;
										}
										else {
											TreeNode tnProp = tnMain.Nodes.Add(kvp.Value.Name, kvp.Value.Caption);
											tnProp.Name = kvp.Value.Name;
											tnProp.Tag = kvp.Value;
										}
									}
								}
								break;
						}
					}
				}
				this.SetVisibleNodes(tvFields.Nodes, expandedNodes);
			}
			catch { }
		}

		/// <summary>
		/// Builds two roots. The first holds, per data source, its structure's columns, counters
		/// and macros; the second holds each spreadsheet's defined names.
		/// </summary>
		public void pr_loadTreeNodesMacros(TreeView tvFields) {
			try {
				List<string> expandedNodes = new List<string>();
				expandedNodes = CollectExpandedNodes(tvFields.Nodes);
				tvFields.Nodes.Clear();
				TreeNode tncm = null;
				TreeNode tn = null;
				TreeNode tnccm = null;
				TreeNode tnMacs = tvFields.Nodes.Add("inspectionroot", "Counters & Macros");
				tnccm = null;
				if (Globals.Project.DataSources.Count == 0) {
					// A placeholder node with no key and no tag stands in for an empty list of
					// data sources.
					tn = tnMacs.Nodes.Add("[No Data Sources Added]");
				}
				foreach (RENREDOR.Classes.Objects.DataSource ds in Globals.Project.DataSources) {
					tn = tnMacs.Nodes.Add(ds.BaseProperties.CustomProperty("TYPE", true).Value + ds.BaseProperties.Key, ds.BaseProperties.CustomProperties["NAME"].Value, ds.BaseProperties.CustomProperty("TYPE", true).Value);
					tn.Tag = ds;
					tncm = tn.Nodes.Add(ds.BaseProperties.CustomProperty("TYPE", true).Value + ds.BaseProperties.Key + "PROPERTIES", "Columns", ds.BaseProperties.CustomProperty("TYPE", true).Value);
					tncm.Tag = ds;
					// Columns come from the data source's structure definition in index order.
					// Categories open sub-branches for the columns that follow them.
					foreach (KeyValuePair<string, CustomProperty> kvp in ds.dataStructure.DataProperties.CustomPropertiesSortedByIndex()) {
						switch (kvp.Value.Type) {
							case CustomProperty.PropertyType.Category:
								tnccm = tncm.Nodes.Add(kvp.Value.Name, kvp.Value.Caption);
								tnccm.Name = kvp.Value.Name;
								tnccm.Tag = kvp.Value;
								break;

							default:
								if (tnccm == null) {
									TreeNode tnMac = tncm.Nodes.Add(kvp.Value.Name, kvp.Value.Caption);
									tnMac.Name = kvp.Value.Name;
									tnMac.Tag = kvp.Value;
								}
								else {
									TreeNode tnMac = tnccm.Nodes.Add(kvp.Value.Name, kvp.Value.Caption);
									tnMac.Name = kvp.Value.Name;
									tnMac.Tag = kvp.Value;
								}
								break;
						}
					}

					tncm = tn.Nodes.Add(ds.BaseProperties.CustomProperty("TYPE", true).Value + ds.BaseProperties.Key + "COUNTERS", "Counters", ds.BaseProperties.CustomProperty("TYPE", true).Value);
					tncm.Tag = ds;
					foreach (RENREDOR.Classes.Objects.Counter c in Globals.Project.Counters) {
						if (c.dataStructureName == ds.dataStructure.Name) {
							TreeNode tnMac = tncm.Nodes.Add(c.Name, c.Caption);
							tnMac.Name = c.Name;
							RENREDOR.Classes.Objects.CounterItem mp = new RENREDOR.Classes.Objects.CounterItem();
							mp.dataSource = ds;
							mp.counter = c;
							tnMac.Tag = mp;

						}
					}
					tncm = tn.Nodes.Add(ds.BaseProperties.CustomProperty("TYPE", true).Value + ds.BaseProperties.Key + "MACROS", "Macros", ds.BaseProperties.CustomProperty("TYPE", true).Value);
					tncm.Tag = ds;
					foreach (RENREDOR.Classes.Objects.Macro m in Globals.Project.Macros) {
						if (m.dataStructureName == ds.dataStructure.Name) {
							TreeNode tnMac = tncm.Nodes.Add(m.Name, m.Caption);
							tnMac.Name = m.Name;
							RENREDOR.Classes.Objects.MacroItem mp = new RENREDOR.Classes.Objects.MacroItem();
							mp.dataSource = ds;
							mp.macro = m;
							tnMac.Tag = mp;

						}
					}
				}

				tnMacs = tvFields.Nodes.Add("inspectionroot", "Spreadsheets");
				tnccm = null;
				if (Globals.Project.Spreadsheets.Count == 0) {
					tn = tnMacs.Nodes.Add("[No Spreadsheets Added]");
				}
				foreach (XLS x in Globals.Project.Spreadsheets) {
					// Spreadsheets flagged ExcludeNamesFromList get no node at all.
					if (!x.ExcludeNamesFromList) {
						tn = tnMacs.Nodes.Add(x.BaseProperties.CustomProperty("TYPE", true).Value + x.BaseProperties.Key, x.BaseProperties.CustomProperties["NAME"].Value, x.BaseProperties.CustomProperty("TYPE", true).Value);
						tncm = tn.Nodes.Add(x.BaseProperties.CustomProperty("TYPE", true).Value + x.BaseProperties.Key + "NAMES", "Defined Names", x.BaseProperties.CustomProperty("TYPE", true).Value);
						tncm.Tag = x;
						foreach (DefinedNameItem xm in x.DefinedNames()) {
							// Defined-name node keys are "sheetName@definedName", while node Name
							// is only the defined name, so expansion is restored by the short
							// name.
							TreeNode tnMac = tncm.Nodes.Add(x.Name + "@" + xm.DefinedName.Name, xm.DefinedName.Name);
							tnMac.Name = xm.DefinedName.Name;
							tnMac.Tag = xm;
						}
					}
				}

				this.SetVisibleNodes(tvFields.Nodes, expandedNodes);
			}

			catch {
			}
		}

		/// <summary>
		/// Shows six folders with item counts under a Project root. Each item's ImageKey is its
		/// NAME value, so a tree image list must hold an image under that name for the item to get
		/// an icon.
		/// </summary>
		public void pe_loadProjectBrowser(TreeView tvProject) {
			try {
				List<string> expandedNodes = new List<string>();
				expandedNodes = CollectExpandedNodes(tvProject.Nodes);
				tvProject.Nodes.Clear();
				// The root uses image index 0, while the folders use the "Folder" key for both
				// normal and selected states.
				TreeNode tnProject = tvProject.Nodes.Add("projectroot", "Project", 0, 0);
				TreeNode tn;

				tn = tnProject.Nodes.Add("dwgroot", "Drawings (" + Globals.Project.Drawings.Count.ToString() + ")", "Folder", "Folder");
				foreach (BaseObject b in Globals.Project.Drawings) {
					TreeNode tni = new TreeNode(b.BaseProperties.CustomProperties["NAME"].Value);
					tni.ImageKey = b.BaseProperties.CustomProperties["NAME"].Value;
					tni.SelectedImageKey = tni.ImageKey;
					tni.Tag = b;
					tn.Nodes.Add(tni);
				}

				tn = tnProject.Nodes.Add("docroot", "Documents (" + Globals.Project.Documents.Count.ToString() + ")", "Folder", "Folder");
				foreach (BaseObject b in Globals.Project.Documents) {
					TreeNode tni = new TreeNode(b.BaseProperties.CustomProperties["NAME"].Value);
					tni.ImageKey = b.BaseProperties.CustomProperties["NAME"].Value;
					tni.SelectedImageKey = tni.ImageKey;
					tni.Tag = b;
					tn.Nodes.Add(tni);
				}

				tn = tnProject.Nodes.Add("xlsroot", "Spreadsheets  (" + Globals.Project.Spreadsheets.Count.ToString() + ")", "Folder", "Folder");
				foreach (BaseObject b in Globals.Project.Spreadsheets) {
					TreeNode tni = new TreeNode(b.BaseProperties.CustomProperties["NAME"].Value);
					tni.ImageKey = b.BaseProperties.CustomProperties["NAME"].Value;
					tni.SelectedImageKey = tni.ImageKey;
					tni.Tag = b;
					tn.Nodes.Add(tni);
				}
				tn = tnProject.Nodes.Add("insroot", "Data Sources (" + Globals.Project.DataSources.Count.ToString() + ")", "Folder", "Folder");
				foreach (BaseObject b in Globals.Project.DataSources) {
					TreeNode tni = new TreeNode(b.BaseProperties.CustomProperties["NAME"].Value);
					tni.ImageKey = b.BaseProperties.CustomProperties["NAME"].Value;
					tni.SelectedImageKey = tni.ImageKey;
					tni.Tag = b;
					tn.Nodes.Add(tni);
				}
				tn = tnProject.Nodes.Add("chartroot", "Charts (" + Globals.Project.Charts.Count.ToString() + ")", "Folder", "Folder");
				foreach (BaseObject b in Globals.Project.Charts) {
					TreeNode tni = new TreeNode(b.BaseProperties.CustomProperties["NAME"].Value);
					tni.ImageKey = b.BaseProperties.CustomProperties["NAME"].Value;
					tni.SelectedImageKey = tni.ImageKey;
					tni.Tag = b;
					tn.Nodes.Add(tni);
				}

				tn = tnProject.Nodes.Add("customreportroot", "Tile Reports (" + Globals.Project.CustomReports.Count.ToString() + ")", "Folder", "Folder");
				foreach (BaseObject b in Globals.Project.CustomReports) {
					TreeNode tni = new TreeNode(b.BaseProperties.CustomProperties["NAME"].Value);
					tni.ImageKey = b.BaseProperties.CustomProperties["NAME"].Value;
					tni.SelectedImageKey = tni.ImageKey;
					tni.Tag = b;
					tn.Nodes.Add(tni);
				}

				SetVisibleNodes(tvProject.Nodes, expandedNodes);
			}
			catch { }
		}

		public void PopulateXlsLinkedFields(DevExpress.XtraVerticalGrid.VGridControl vgrActive, CustomProperty c) {
			try {
				// Finds the linked workbook by the name before the first ':' and passes its render
				// control on. Nothing happens if no workbook has that name.
				XLS xls = Globals.Project.XLS(c.Formula.Split(':')[0]);
				if (xls != null) {
					this.PopulateXlsLinkedFields(xls.RenderControl, vgrActive, c);
				}
			}
			catch {
			}
		}

		public void PopulateXlsLinkedFields(DevExpress.XtraSpreadsheet.SpreadsheetControl w, DevExpress.XtraVerticalGrid.VGridControl vgrActive, CustomProperty c) {
			try {
				XLS xls = Globals.Project.XLS(c.Formula.Split(':')[0]);
				if (xls != null) {
					string formula = c.Formula.Split(':')[1];
					// Finds the row of the property's value within the linked range, then sets
					// every property bound to it from the same row in that property's own column.
					// Linked lists that are themselves bound are repopulated recursively.
					DevExpress.Spreadsheet.Worksheet sheet = w.ActiveWorksheet.Workbook.Worksheets[formula.Split('!')[0]];
					DevExpress.Spreadsheet.Cell cell = sheet.Cells[formula.Split('!')[1]];
					int lastCellRow = cell.RowIndex;
					bool match = false;
					// Values are compared exactly, spaces included. A value not in the range
					// leaves match false, and no dependent is changed.
					foreach (string lst in XlsProjectProperties.GetLinkedCellValues(w, formula).Split(';')) {
						if (lst == c.Value) {
							match = true;
							break;
						}
						// lastCellRow is advanced once for each value before a match, so it ends
						// at the start row plus the match position; a start row of 5 with a match
						// at the third value gives 7.
						lastCellRow++;
					}
					if (match) {
						foreach (KeyValuePair<string, CustomProperty> kvp in c.BaseProperties.CustomProperties) {
							if (kvp.Value.BoundColumns != null) {
								if (kvp.Value.BoundColumns.Contains(c)) {
									formula = kvp.Value.Formula.Split(':')[1];
									cell = sheet.Cells[formula.Split('!')[1]];
									// For example, if the list starts at B5 (row index 4) and the
									// value matches the third entry, the row index is 6, so a
									// dependent whose formula points at D5 reads the display text
									// of D7.
									kvp.Value.Value = sheet.Cells[lastCellRow, cell.ColumnIndex].DisplayText;
									// A dependent that is itself a linked list then fills its own
									// dependents in the same way.
									if (kvp.Value.Type == CustomProperty.PropertyType.XlsLinkedList) {
										this.PopulateXlsLinkedFields(vgrActive, kvp.Value);
									}
								}
							}
						}
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// Rebuilds c.ListValues from two parallel ranges: the range of the first bound column and
		/// c's own range. Both are read through the given control. The workbook lookup by name
		/// serves only as a guard.
		/// </summary>
		public void PopulateXlsLinkedListItems(DevExpress.XtraSpreadsheet.SpreadsheetControl w, CustomProperty c) {
			try {
				XLS xls = Globals.Project.XLS(c.Formula.Split(':')[0]);
				if (xls != null) {
					// Entries are paired by position i. If the bound range has more values than
					// c's range, the index throws, and ListValues keeps whatever was built before
					// that point.
					CustomProperty boundCl = c.BoundColumns[0];
					string formula = boundCl.Formula.Split(':')[1];
					DevExpress.Spreadsheet.Worksheet sheet = w.ActiveWorksheet.Workbook.Worksheets[formula.Split('!')[0]];
					DevExpress.Spreadsheet.Cell cell = sheet.Cells[formula.Split('!')[1]];
					List<string> boundFields = XlsProjectProperties.GetLinkedCellValues(w, formula).Split(';').ToList<string>();

					formula = c.Formula.Split(':')[1];
					cell = w.ActiveWorksheet.Workbook.Worksheets[formula.Split('!')[0]].Cells[formula.Split('!')[1]];
					List<string> lstFields = XlsProjectProperties.GetLinkedCellValues(w, formula).Split(';').ToList<string>();

					int startCellRow = cell.RowIndex;
					c.ListValues = "";
					// Keeps the list entries whose bound cell on the same row equals the bound
					// column's current value, and appends ';' after each one. The result always
					// ends with a separator.
					for (int i = 0; i < boundFields.Count; i++) {
						if (boundFields[i] == boundCl.Value) {
							// For example, bound values "X;Y;X" and list values "1;2;3", with the
							// bound column's value X, give "1;3;".
							c.ListValues += lstFields[i] + ";";
						}
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// Appends rows for the data source's structure without clearing the grid, and reads each
		/// value from the active record. Editor rows are named "DS_" plus the property name, which
		/// SetActiveDSRecord falls back on.
		/// </summary>
		public void LoadActiveDSRecord(RENREDOR.Classes.Objects.DataSource ds, DevExpress.XtraVerticalGrid.VGridControl vgrActive) {
			try {
				foreach (KeyValuePair<string, CustomProperty> kvp in ds.dataStructure.DataProperties.CustomPropertiesSortedByIndex()) {
					switch (kvp.Value.Type) {
						case CustomProperty.PropertyType.Category:
							DevExpress.XtraVerticalGrid.Rows.CategoryRow pr = new DevExpress.XtraVerticalGrid.Rows.CategoryRow();
							pr = new DevExpress.XtraVerticalGrid.Rows.CategoryRow();
							pr.Name = kvp.Value.Name;
							pr.Tag = kvp.Value;
							pr.Properties.Caption = kvp.Value.Caption;
							pr.Expanded = false;
							vgrActive.Rows.Add(pr);
							break;

						default:
							if (kvp.Value.Type == CustomProperty.PropertyType.BoundDataSourceSelector) {
								// A selector gets an extra category row titled with its bound
								// source name. Its own editor row is then added at the top level,
								// after that category rather than inside it.
								DevExpress.XtraVerticalGrid.Rows.CategoryRow prS = new DevExpress.XtraVerticalGrid.Rows.CategoryRow();
								prS.Properties.Caption = kvp.Value.BoundDataSourceName;
								vgrActive.Rows.Add(prS);
							}
							DevExpress.XtraVerticalGrid.Rows.EditorRow pre = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
							pre.Name = "DS_" + kvp.Value.Name;
							pre.Tag = kvp.Value;
							pre.Properties.Caption = kvp.Value.Caption;
							if (kvp.Value.Type == CustomProperty.PropertyType.Image) {
								DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit cmbImage = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
								cmbImage.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
								pre.Properties.RowEdit = cmbImage;
								pre.Properties.Value = RENREDOR.Classes.Static.FileHandlingFunctions.ByteArrayToImage(ds.GetColumnValueB(kvp.Value.Name));
							}
							else {
								pre.Properties.Value = ds.GetColumnValue(kvp.Value.Name);
							}
							// Selectors stay editable. Any other row is read-only when it is bound
							// as ReadOnly, or otherwise when it is disabled.
							pre.Properties.ReadOnly = false;
							if (kvp.Value.Type != CustomProperty.PropertyType.BoundDataSourceSelector) {
								if (kvp.Value.BoundType == CustomProperty.BoundTypeConstants.ReadOnly) {
									pre.Properties.ReadOnly = true;
								}
								else {
									pre.Properties.ReadOnly = !kvp.Value.Enabled;
								}
							}
							pre.Enabled = kvp.Value.Enabled;
							vgrActive.Rows.Add(pre);
							pre.Visible = true;
							break;
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// Refreshes rows named after the structure's properties, or rows with the "DS_" prefix,
		/// from the data source's current record. Rows are found by name, so a grid loaded by
		/// another method is also updated when its row names match.
		/// </summary>
		public void SetActiveDSRecord(RENREDOR.Classes.Objects.DataSource ds, DevExpress.XtraVerticalGrid.VGridControl vgrActive) {
			try {
				// A row named "SELECTED RECORD", if there is one, shows the value of the selection
				// column.
				if (vgrActive.Rows["SELECTED RECORD"] != null) {
					vgrActive.Rows["SELECTED RECORD"].Properties.Value = ds.GetColumnValue(ds.SelectionColumnName);
				}
				foreach (KeyValuePair<string, CustomProperty> kvp in ds.dataStructure.DataProperties.CustomPropertiesSortedByIndex()) {
					switch (kvp.Value.Type) {
						case CustomProperty.PropertyType.Category:
							break;

						default:
							// A row found under this name that is not an EditorRow makes the cast
							// throw, which stops the refresh.
							DevExpress.XtraVerticalGrid.Rows.EditorRow prT = (DevExpress.XtraVerticalGrid.Rows.EditorRow)vgrActive.Rows[kvp.Value.Name];
							bool booleanParameter = false;
							// A row not found under the property name is looked up with the "DS_"
							// prefix that LoadActiveDSRecord uses, and its tag and caption are
							// refreshed.
							if (prT == null) {
								prT = (DevExpress.XtraVerticalGrid.Rows.EditorRow)vgrActive.Rows["DS_" + kvp.Value.Name];
								booleanParameter = true;
							}
							if (prT != null) {
								if (booleanParameter) {
									prT.Tag = kvp.Value;
									prT.Properties.Caption = kvp.Value.Caption;
								}
								if (kvp.Value.Type == CustomProperty.PropertyType.Image) {
									// Image rows receive raw bytes here, while LoadActiveDSRecord
									// showed a decoded Image.
									prT.Properties.Value = ds.GetColumnValueB(kvp.Value.Name);
								}
								else {
									prT.Properties.Value = ds.GetColumnValue(kvp.Value.Name);
								}
								if (kvp.Value.BoundType == CustomProperty.BoundTypeConstants.ReadOnly) {
									prT.Properties.ReadOnly = true;
								}
								else {
									prT.Properties.ReadOnly = !kvp.Value.Enabled;
								}
							}
							break;
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// There is no try block here, so a missing selector row or a row that is not a category
		/// row throws to the caller.
		/// </summary>
		public void LoadBoundFields(RENREDOR.Classes.Objects.DataSource ds, CustomProperty selector, DevExpress.XtraVerticalGrid.VGridControl vgrActive) {

			((DevExpress.XtraVerticalGrid.Rows.CategoryRow)vgrActive.Rows[selector.Name]).Properties.Value = selector.Value;
			foreach (CustomProperty c in selector.BoundColumns) {
				if (c.Type != CustomProperty.PropertyType.Category) {

					c.BoundRecordIndex = selector.BoundRecordIndex;
					// Rows are found by property name, and bound columns without a row are
					// skipped.
					DevExpress.XtraVerticalGrid.Rows.EditorRow pr = (DevExpress.XtraVerticalGrid.Rows.EditorRow)vgrActive.Rows[c.Name];
					if (pr != null) {
						pr.Tag = c;
						if (c.Caption.Contains(":")) {
							pr.Properties.Caption = c.Caption.Substring(c.Caption.IndexOf(":") + 1);
						}
						else {
							pr.Properties.Caption = c.Caption;
						}
						if (c.UnitString != "") {
							pr.Properties.Caption = pr.Properties.Caption + " [" + getUnitSubString(c.UnitString) + "]";
						}
						if (c.Type == CustomProperty.PropertyType.Image) {
							pr.Properties.Value = c.BinaryData;
						}
						else {
							pr.Properties.Value = c.Value;
						}

						// Read-only follows only the bound type here. A disabled property is still
						// editable unless it is bound as ReadOnly.
						pr.Properties.ReadOnly = c.BoundType == CustomProperty.BoundTypeConstants.ReadOnly;
					}
				}
			}
		}

		/// <summary>
		/// Copies the selector's chosen record into one record of another data source. The column
		/// named after the selector receives the index, and each bound property's column receives
		/// the source cell. A missing column stops the copy partway through.
		/// </summary>
		public void LoadBoundFields(RENREDOR.Classes.Objects.DataSource ds, CustomProperty selector, int dataSourceRecordIndex, DevExpress.XtraGrid.Views.Grid.GridView GridView) {
			try {
				DataRow drSelector = Globals.Project.DataSource(selector.BoundDataSourceName).dataTable.Rows[selector.BoundRecordIndex];
				DataRow drDS = ds.dataTable.Rows[dataSourceRecordIndex];
				// The selector's bound index is stored in the data-source record under the
				// selector's name, and each bound column is copied in under its own name.
				drDS[selector.Name] = selector.BoundRecordIndex;
				foreach (CustomProperty c in selector.BoundColumns) {
					if (c.Type != CustomProperty.PropertyType.Category) {
						// This sets RecordIndex, whereas the grid refresh methods set
						// BoundRecordIndex.
						c.RecordIndex = selector.BoundRecordIndex;
						drDS[c.Name] = drSelector[c.BoundColumnName];
					}
				}
			}
			catch {

			}
		}

		/// <summary>
		/// Grid-free variant that reads the selector's record into the bound properties. Unlike
		/// UpdateBoundFields, it skips categories and also sets each property's RecordIndex.
		/// </summary>
		public void LoadBoundFields(CustomProperty selector) {
			try {
				DataRow drSelector = Globals.Project.DataSource(selector.BoundDataSourceName).dataTable.Rows[selector.BoundRecordIndex];
				foreach (CustomProperty c in selector.BoundColumns) {
					if (c.Type != CustomProperty.PropertyType.Category) {
						c.RecordIndex = selector.BoundRecordIndex;
						if (drSelector[c.BoundColumnName] is byte[]) {
							c.BValue = (byte[])(drSelector[c.BoundColumnName]);
						}
						else {
							c.Value = drSelector[c.BoundColumnName].ToString();
						}
					}
				}
			}
			catch { }
		}

		public GalleryItem GetBaseDocumentGalleryItem(GalleryControl gcIMG, BaseObject bo) {
			try {
				foreach (GalleryItemGroup gr in gcIMG.Gallery.Groups) {
					foreach (GalleryItem gi in gr.Items) {
						// Tags are compared by reference, so only the very same object matches.
						// Null is returned when no item carries it.
						if (gi.Tag == bo) {
							return gi;
						}
					}
				}
				return null;
			}
			catch {
				return null;
			}
		}

		/// <summary>
		/// Adds one group, captioned according to the type of the first object, and one item for
		/// each object that is not hidden. An empty list adds nothing. The first object's type
		/// decides the caption for the whole group, and an unlisted type leaves the caption empty.
		/// </summary>
		public void loadBaseDocumentMainList(GalleryControl gcIMG, List<BaseObject> baseList, bool limitListParameter1 = false, bool limitListParameter2 = false) {
			try {
				if (baseList.Count > 0) {
					GalleryItemGroup gg = new GalleryItemGroup();
					if (baseList[0] is DWG) {
						gg.Caption = "Drawings";
					}
					else if (baseList[0] is Chart) {
						gg.Caption = "Charts";
					}
					else if (baseList[0] is HealthDiagram) {
						gg.Caption = "Tube Ratio Diagrams";
						// Health diagrams regenerate their page images here, before thumbnails are
						// taken. Only the first list item is regenerated.
						baseList[0].GeneratePageImages(false);
					}
					else if (baseList[0] is CustomReport) {
						gg.Caption = "Custom Reports";
					}
					else if (baseList[0] is TubeProUI.DataSources.PhotoGroup) {
						gg.Caption = "Photo Groups";
					}
					else if (baseList[0] is RENREDOR.Classes.Objects.DataSource) {
						gg.Caption = "Data Sources";
					}
					else if (baseList[0] is XLS) {
						gg.Caption = "Spreadsheets";
					}
					else if (baseList[0] is DOCX) {
						gg.Caption = "Documents";
					}
					else if (baseList[0] is FileAttachment) {
						gg.Caption = "File Attachments";
					}
					else if (baseList[0] is Legend) {
						gg.Caption = "Legends";
					}
					else if (baseList[0] is ResultTable) {
						gg.Caption = "Result Tables";
					}
					gcIMG.Gallery.Groups.Add(gg);
					foreach (BaseObject b in baseList) {
						if (!b.Hidden) {
							GalleryItem gi = new GalleryItem();
							string displayCaption = b.Name;
							// Captions longer than 36 characters are cut to 32 characters plus
							// "...", so a 40-character name becomes 35 characters.
							if (displayCaption.Length > 36) {
								displayCaption = displayCaption.Substring(0, 32) + "...";
							}
							if (b is FileAttachment) {
								gi.Caption = displayCaption;
								if (b.PageImages.Count > 0) {
									// A null thumbnail leaves the attachment item without an
									// image. The stock icon is used only when there are no page
									// images at all.
									System.Drawing.Image thumbnail = b.PageImages[0].Thumbnail(32);
									if (thumbnail != null) {
										gi.Image = thumbnail;
									}
								}
								else {
									gi.Image = TubeProUI.frmMain.self.imlStock32.Images[b.IconName];
								}
								gi.Description = gi.Description + System.Environment.NewLine + "Original Created: " + b.BaseProperties.CustomProperty("Created", true).Value;
								gi.Description = gi.Description + System.Environment.NewLine + "Size: " + string.Format(b.BaseProperties.CustomProperty("_file size", true).Value, "###,###,###") + " bytes";
								gi.Hint = b.BaseProperties.CustomProperty("Description", true).Value;
								gi.Tag = b;
								gg.Items.Add(gi);
							}
							else {
								// For example, "Plan" with 3 page images shows as "Plan - 3
								// Pages". An object without page images shows only its name.
								gi.Caption = displayCaption + (b.PageImages.Count > 0 ? " - " + b.PageImages.Count + " Pages" : "");
								gi.Description = b.BaseProperties.CustomProperty("Description", true).Value;
								if (b.PageImages.Count > 0) {
									gi.Image = b.PageImages[0].Thumbnail(32);
								}
								else {
									gi.Image = TubeProUI.frmMain.self.imlStock32.Images[b.IconName];
								}
								gi.Hint = b.BaseProperties.CustomProperty("Description", true).Value + " [Double click to edit. Drag/Drop to add to drawing or report]";
								gi.Tag = b;
								gg.Items.Add(gi);
							}
						}
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// Adds a single toolbox-style item tagged with the toolbox type, instead of one item per
		/// object. The first object supplies only the group caption and the item's image.
		/// </summary>
		public void loadBaseDocumentMainList(GalleryControl gcIMG, List<BaseObject> baseList, NordeNix.Control.LorleVoToolbox.ObjTypeEnum tbxType, string caption, string description) {
			try {
				if (baseList.Count > 0) {
					GalleryItemGroup gg = new GalleryItemGroup();
					if (baseList[0] is DWG) {
						gg.Caption = "Drawings";
					}
					else if (baseList[0] is Chart) {
						gg.Caption = "Charts";
					}
					else if (baseList[0] is HealthDiagram) {
						gg.Caption = "Plugged Tube Ratio Diagrams";
						baseList[0].GeneratePageImages(false);
					}
					else if (baseList[0] is CustomReport) {
						gg.Caption = "Custom Reports";
					}
					else if (baseList[0] is TubeProUI.DataSources.PhotoGroup) {
						gg.Caption = "Photo Groups";
					}
					else if (baseList[0] is RENREDOR.Classes.Objects.DataSource) {
						gg.Caption = "Data Sources";
					}
					else if (baseList[0] is XLS) {
						gg.Caption = "Spreadsheets";
					}
					else if (baseList[0] is GUI.DOCX) {
						gg.Caption = "Documents";
					}
					else if (baseList[0] is FileAttachment) {
						gg.Caption = "File Attachments";
					}
					else if (baseList[0] is Legend) {
						// In this overload, legends are captioned "Result Tables".
						gg.Caption = "Result Tables";
					}
					gcIMG.Gallery.Groups.Add(gg);
					GalleryItem gi = new GalleryItem();
					if (baseList[0].PageImages.Count > 0) {
						gi.Image = baseList[0].PageImages[0].Thumbnail(32);
					}
					else {
						gi.Image = TubeProUI.frmMain.self.imlStock32.Images[baseList[0].IconName];
					}
					gi.Caption = caption;
					gi.Description = description;
					gi.Hint = "Drag and drop to add to a drawing or document";
					gi.Tag = tbxType;
					gg.Items.Add(gi);
				}
			}
			catch { }
		}

		/// <summary>
		/// Adds a group for one object with an item per page image. There is no try block, so a
		/// null object or a missing 3D snapshot throws to the caller.
		/// </summary>
		public void loadBaseDocumentPagelist(GalleryControl gcIMG, BaseObject b) {
			GalleryItemGroup gg = new GalleryItemGroup();
			string displayCaption = b.Name;
			if (displayCaption.Length > 36) {
				gg.Caption = displayCaption.Substring(0, 32) + "...";
			}
			else {
				gg.Caption = displayCaption;
			}
			gcIMG.Gallery.Groups.Add(gg);
			int counter = 0;
			foreach (BaseObject.PageImage p in b.PageImages) {
				GalleryItem gi = new GalleryItem();
				gi.Image = p.Thumbnail(32);
				int pageNum = p.Index;
				// An index of 0 is shown as page 1, so the first two pages can both read "1" if
				// page indexes begin at 0.
				if (pageNum == 0) {
					pageNum = 1;
				}
				if (b.PageImages.Count > 0) {
					// For example, with 12 page images, a page whose index is 5 reads " Page: 5 of
					// 12".
					gi.Description = " Page: " + pageNum + " of " + b.PageImages.Count;
				}


				if (b is ModelView3D) {
					// 3D views caption and tag each page with the snapshot at the same position,
					// so the snapshots must line up one for one with the page images.
					gi.Caption = ((ModelView3D)b).Snapshots[counter].Name;
					gi.Tag = ((ModelView3D)b).Snapshots[counter];
				}
				else {
					gi.Caption = displayCaption;
					gi.Tag = p;
				}

				gg.Items.Add(gi);
				// The loop stops after adding the first page numbered above 50, so at most about
				// 51 pages are listed.
				if (pageNum > 50) {
					return;
				}
				counter++;
			}
		}

		/// <summary>
		/// The unit string holds "english, metric". The first part is used for the English unit set
		/// and the second for any other set; a string with no comma falls back to the whole string.
		/// </summary>
		public string getUnitSubString(string unitString) {
			try {
				string[] ret = unitString.Split(',');
				if (Globals.Project.Layout.UnitSet == TubeLayout.UnitSetEnum.English) {
					// For example, "in, mm" gives "in" for the English set and "mm" for any other
					// set.
					return ret[0].Trim();
				}
				return ret[1].Trim();
			}
			catch {
				return unitString;
			}
		}

		/// <summary>
		/// Collects the Names of expanded nodes depth-first, including nodes under collapsed
		/// parents, because the recursion always descends.
		/// </summary>
		public List<string> CollectExpandedNodes(TreeNodeCollection Nodes) {
			List<string> list = new List<string>();
			foreach (TreeNode n in Nodes) {
				if (n.IsExpanded) {
					list.Add(n.Name);
				}
				if (n.Nodes.Count > 0) {
					list.AddRange(CollectExpandedNodes(n.Nodes));
				}
			}
			return list;
		}

		/// <summary>
		/// Expands the node and then every ancestor up to its root, so a restored deep node ends up
		/// visible.
		/// </summary>
		public void ExpandNodePath(TreeNode node) {
			if (node == null)
				return;
			if (node.Level != 0) {
				node.Expand();
				ExpandNodePath(node.Parent);
			}
			else
				node.Expand();
		}

		/// <summary>
		/// Names are compared without regard to case, the search goes depth-first, and the first
		/// match wins. With duplicate names, only the earliest node is found.
		/// </summary>
		public TreeNode FindNodeByName(TreeNodeCollection NodesCollection, string Name) {
			TreeNode returnVal = null;
			foreach (TreeNode n in NodesCollection) {
				if (n.Name.ToUpper() == Name.ToUpper())
					returnVal = n;
				else if (n.Nodes.Count > 0)
					returnVal = FindNodeByName(n.Nodes, Name);
				if (returnVal != null)
					break;
			}
			return returnVal;
		}

		/// <summary>
		/// Same depth-first, first-match search, but it compares Tag by reference.
		/// </summary>
		public TreeNode FindNodeByTag(TreeNodeCollection NodesCollection, object tag) {
			TreeNode returnVal = null;
			foreach (TreeNode n in NodesCollection) {
				if (n.Tag == tag)
					returnVal = n;
				else if (n.Nodes.Count > 0)
					returnVal = FindNodeByTag(n.Nodes, tag);
				if (returnVal != null)
					break;
			}
			return returnVal;
		}

		public class nodeState {
			public int index;
			public string key;
			public bool visible;
		}

		/// <summary>
		/// Each saved name is expanded together with all of its ancestors. Names no longer found
		/// are ignored because ExpandNodePath accepts null.
		/// </summary>
		public void SetVisibleNodes(TreeNodeCollection Nodes, List<string> ExpandedNodes) {
			if (ExpandedNodes.Count > 0) {
				for (int i = 0; i < ExpandedNodes.Count; i++) {
					TreeNode n = FindNodeByName(Nodes, ExpandedNodes[i]);
					ExpandNodePath(n);
				}
			}
		}

		/// <summary>
		/// Collects the Names of unchecked nodes depth-first and skips nodes with an empty Name.
		/// </summary>
		public List<string> CollectUnCheckedNodes(TreeNodeCollection Nodes) {
			List<string> list = new List<string>();
			foreach (TreeNode n in Nodes) {
				if (!n.Checked) {
					if (!string.IsNullOrEmpty(n.Name)) {
						list.Add(n.Name);
					}
				}
				if (n.Nodes.Count > 0) {
					list.AddRange(CollectUnCheckedNodes(n.Nodes));
				}
			}
			return list;
		}

		/// <summary>
		/// Clears the check mark on the node and on every ancestor up to the root.
		/// </summary>
		public void CheckNodePath(TreeNode node) {
			if (node == null)
				return;
			if (node.Level != 0) {
				node.Checked = false;
				CheckNodePath(node.Parent);
			}
			else
				node.Checked = false;
		}

		/// <summary>
		/// Unchecks the first node found for each saved name. Unlike CheckNodePath, it leaves the
		/// node's ancestors alone.
		/// </summary>
		public void SetUnCheckedNodes(TreeNodeCollection Nodes, List<string> UnCheckedNodes) {
			if (UnCheckedNodes.Count > 0) {
				for (int i = 0; i < UnCheckedNodes.Count; i++) {
					TreeNode n = FindNodeByName(Nodes, UnCheckedNodes[i]);
					if (n != null) {
						n.Checked = false;
					}
				}
			}
		}

		/// <summary>
		/// Colours the cell text of every row that belongs to the data source named after the
		/// tagged property, with spaces removed. When no row is given, it resets the rows of all
		/// visible, non-hidden properties instead.
		/// </summary>
		internal void HighlightDataRecordListItems(DevExpress.XtraVerticalGrid.VGridControlBase grid, DevExpress.XtraVerticalGrid.Rows.EditorRow pr, Color color) {
			try {
				if (pr == null) {
					foreach (KeyValuePair<string, CustomProperty> kvp in ((BaseProperties)grid.Tag).CustomProperties) {
						if (!kvp.Value.Hidden && kvp.Value.Visible) {
							// With no row given, the highlight is removed by restoring
							// origGridColor. That field is never set here, so it keeps its default
							// value.
							grid.Rows[kvp.Value.Name].AppearanceCell.ForeColor = origGridColor;
						}
					}
				}
				else {
					try {
						CustomProperty c = (CustomProperty)pr.Tag;
						foreach (KeyValuePair<string, CustomProperty> kvp in Globals.Project.DataSource(c.Name.Replace(" ", "")).dataStructure.DataProperties.CustomProperties) {
							// A structure property without a row makes the indexer return null and
							// throw, which stops colouring at that point.
							grid.Rows[kvp.Value.Name].AppearanceCell.ForeColor = color;
						}
					}
					catch { }
				}
			}
			catch { }
		}

		/// <summary>
		/// Refills the combo with one ValueMatch per row of the bound source, taking its text from
		/// the column named after the source itself. There is no try block, so lookup failures
		/// throw to the caller.
		/// </summary>
		internal void LoadDataGroupSelectorItems(DevExpress.XtraEditors.ComboBoxEdit cmb, CustomProperty c) {
			RENREDOR.Classes.Objects.DataSource bds = Globals.Project.DataSource(c.BoundDataSourceName);
			RENREDOR.Classes.Objects.DataSource pds;
			string bValueToMatch = null;
			if (!string.IsNullOrEmpty(c.BoundParentProperty.FilterDataSourceName)) {
				pds = Globals.Project.DataSource(c.BoundParentProperty.FilterDataSourceName);
				bValueToMatch = pds.dataTable.Rows[pds.ActiveRecordIndex][c.BoundParentProperty.FilterColumnName].ToString();
			}
			int rowIndex = 0;
			cmb.Properties.Items.Clear();
			foreach (DataRow dr in bds.dataTable.Rows) {
				if (!string.IsNullOrEmpty(bValueToMatch)) {
					if (dr[c.BoundParentProperty.FilterMatchColumnName].ToString() == bValueToMatch) {
						var valueMatch = new ValueMatch();
						valueMatch.RowIndex = rowIndex;
						// For example, rows 0 to 3 with match values A, B, A, B and a parent value
						// of A add items with RowIndex 0 and 2.
						valueMatch.Value = dr[bds.Name].ToString();
						cmb.Properties.Items.Add(valueMatch);
					}
				}
				else {
					ValueMatch valueMatch = new ValueMatch();
					valueMatch.RowIndex = rowIndex;
					valueMatch.Value = dr[bds.Name].ToString();
					cmb.Properties.Items.Add(valueMatch);
				}
				rowIndex++;
			}
		}

		/// <summary>
		/// Pairs a display value with the row's position in the full table. ToString returns Value,
		/// so combo boxes show the value while RowIndex points back to the row.
		/// </summary>
		internal class ValueMatch {
			public int RowIndex;
			public string Value { get; set; }
			public override string ToString() {
				return this.Value;
			}

			/// <summary>
			/// DataRow is filled only by the LoadDataGroupMatchingRecords overloads.
			/// </summary>
			internal System.Data.DataRow DataRow;

			internal CustomProperty Property;
		}

		/// <summary>
		/// Applies the same parent filter as the ComboBoxEdit overload but returns the matches as a
		/// list, without filling any combo.
		/// </summary>
		internal List<ValueMatch> LoadDataGroupSelectorValueMatchItems(CustomProperty c) {
			DevExpress.XtraEditors.Repository.RepositoryItemComboBox cmb = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			RENREDOR.Classes.Objects.DataSource bds = Globals.Project.DataSource(c.BoundDataSourceName);
			RENREDOR.Classes.Objects.DataSource pds;
			List<ValueMatch> valueMatches = new List<ValueMatch>();
			string bValueToMatch = null;
			if (!string.IsNullOrEmpty(c.BoundParentProperty.FilterDataSourceName)) {
				pds = Globals.Project.DataSource(c.BoundParentProperty.FilterDataSourceName);
				bValueToMatch = pds.dataTable.Rows[pds.ActiveRecordIndex][c.BoundParentProperty.FilterColumnName].ToString();
			}
			int rowIndex = 0;
			cmb.Items.Clear();
			foreach (DataRow dr in bds.dataTable.Rows) {
				if (!string.IsNullOrEmpty(bValueToMatch)) {
					if (dr[c.BoundParentProperty.FilterMatchColumnName].ToString() == bValueToMatch) {
						var valueMatch = new ValueMatch();
						valueMatch.RowIndex = rowIndex;
						valueMatch.Value = dr[bds.Name].ToString();
						valueMatches.Add(valueMatch);
					}
				}
				else {
					ValueMatch valueMatch = new ValueMatch();
					valueMatch.RowIndex = rowIndex;
					valueMatch.Value = dr[bds.Name].ToString();
					valueMatches.Add(valueMatch);
				}
				rowIndex++;
			}
			return valueMatches;
		}

		/// <summary>
		/// Filters on the property's own filter settings rather than on its parent's, and keeps
		/// each row's DataRow in the result.
		/// </summary>
		internal List<ValueMatch> LoadDataGroupMatchingRecords(CustomProperty c) {
			RENREDOR.Classes.Objects.DataSource bds = Globals.Project.DataSource(c.BoundDataSourceName);
			RENREDOR.Classes.Objects.DataSource pds;
			List<ValueMatch> valueMatches = new List<ValueMatch>();
			string bValueToMatch = null;
			if (!string.IsNullOrEmpty(c.FilterDataSourceName)) {
				pds = Globals.Project.DataSource(c.FilterDataSourceName);
				bValueToMatch = pds.dataTable.Rows[pds.ActiveRecordIndex][c.FilterColumnName].ToString();
			}
			int rowIndex = 0;
			foreach (DataRow dr in bds.dataTable.Rows) {
				if (!string.IsNullOrEmpty(bValueToMatch)) {
					if (dr[c.FilterMatchColumnName].ToString() == bValueToMatch) {
						var valueMatch = new ValueMatch();
						valueMatch.RowIndex = rowIndex;
						valueMatch.DataRow = dr;
						valueMatch.Value = dr[bds.Name].ToString();
						valueMatches.Add(valueMatch);
					}
				}
				else {
					ValueMatch valueMatch = new ValueMatch();
					valueMatch.RowIndex = rowIndex;
					valueMatch.DataRow = dr;
					valueMatch.Value = dr[bds.Name].ToString();
					valueMatches.Add(valueMatch);
				}
				rowIndex++;
			}
			return valueMatches;
		}

		/// <summary>
		/// For example, a valueToMatch of "A" returns only the rows whose match column reads "A",
		/// each carrying its position in the table.
		/// </summary>
		internal List<ValueMatch> LoadDataGroupMatchingRecords(CustomProperty c, string valueToMatch, bool emptyValuesOk) {
			RENREDOR.Classes.Objects.DataSource bds = Globals.Project.DataSource(c.BoundDataSourceName);
			List<ValueMatch> valueMatches = new List<ValueMatch>();
			int rowIndex = 0;
			foreach (DataRow dr in bds.dataTable.Rows) {
				// With no value or no match column, rows are included only when emptyValuesOk is
				// true; otherwise the result is empty.
				if (!string.IsNullOrEmpty(valueToMatch) && !string.IsNullOrEmpty(c.FilterMatchColumnName)) {
					if (dr[c.FilterMatchColumnName].ToString() == valueToMatch) {
						var valueMatch = new ValueMatch();
						valueMatch.RowIndex = rowIndex;
						valueMatch.DataRow = dr;
						valueMatch.Value = dr[bds.Name].ToString();
						valueMatches.Add(valueMatch);
					}
				}
				else if (emptyValuesOk) {
					ValueMatch valueMatch = new ValueMatch();
					valueMatch.RowIndex = rowIndex;
					valueMatch.DataRow = dr;
					valueMatch.Value = dr[bds.Name].ToString();
					valueMatches.Add(valueMatch);
				}
				rowIndex++;
			}
			return valueMatches;
		}

		/// <summary>
		/// Convert.ToInt32 throws on a DBNull ParentID, so a row without a ParentID ends the call
		/// with an exception, since there is no try block.
		/// </summary>
		internal List<ValueMatch> LoadDataGroupMatchingRecords(CustomProperty c, int parentId, bool emptyValuesOk) {
			RENREDOR.Classes.Objects.DataSource bds = Globals.Project.DataSource(c.BoundDataSourceName);
			List<ValueMatch> valueMatches = new List<ValueMatch>();
			int rowIndex = 0;
			foreach (DataRow dr in bds.dataTable.Rows) {
				if (parentId > -1) {
					// Rows are matched on the ParentID column, and a parentId of -1 or less
					// selects every row. RowIndex is always the row's position in the whole table,
					// not in the matches.
					if (System.Convert.ToInt32(dr["ParentID"]) == parentId) {
						var valueMatch = new ValueMatch();
						valueMatch.RowIndex = rowIndex;
						valueMatch.DataRow = dr;
						valueMatch.Value = dr[bds.Name].ToString();
						valueMatches.Add(valueMatch);
					}
				}
				else {
					ValueMatch valueMatch = new ValueMatch();
					valueMatch.RowIndex = rowIndex;
					valueMatch.DataRow = dr;
					valueMatch.Value = dr[bds.Name].ToString();
					valueMatches.Add(valueMatch);
				}
				rowIndex++;
			}
			return valueMatches;
		}

		internal void LoadDataGroupSelectorItems(DevExpress.XtraEditors.Repository.RepositoryItemComboBox cmb, CustomProperty c) {
			RENREDOR.Classes.Objects.DataSource bds = Globals.Project.DataSource(c.BoundDataSourceName);
			RENREDOR.Classes.Objects.DataSource pds;
			int bValueToMatch = -1;
			if (!string.IsNullOrEmpty(c.BoundParentProperty.FilterDataSourceName)) {
				pds = Globals.Project.DataSource(c.BoundParentProperty.FilterDataSourceName);
				// The value matched is the parent record's ParentID, not the parent's index; -1
				// means no filter is applied.
				bValueToMatch = System.Convert.ToInt32(pds.dataTable.Rows[pds.ActiveRecordIndex]["ParentID"]);
			}
			int rowIndex = 0;
			cmb.Items.Clear();
			foreach (DataRow dr in bds.dataTable.Rows) {
				if (bValueToMatch > -1) {
					// The match column is converted to an integer on every row, so each of those
					// cells must hold a number.
					if (System.Convert.ToInt32(dr[c.BoundParentProperty.FilterMatchColumnName]) == bValueToMatch) {
						var valueMatch = new ValueMatch();
						valueMatch.RowIndex = rowIndex;
						valueMatch.Value = dr[bds.Name].ToString();
						cmb.Items.Add(valueMatch);
					}
				}
				else {
					ValueMatch valueMatch = new ValueMatch();
					valueMatch.RowIndex = rowIndex;
					valueMatch.Value = dr[bds.Name].ToString();
					cmb.Items.Add(valueMatch);
				}
				rowIndex++;
			}
		}

		/// <summary>
		/// Builds a combo that allows typing, filled with ValueMatch items from the bound source.
		/// When the parent selector has a filter source, only rows whose ParentId equals the
		/// parent's bound record index are listed.
		/// </summary>
		internal DevExpress.XtraEditors.Repository.RepositoryItemComboBox LoadDataGroupSelectorItems(CustomProperty c, DevExpress.XtraVerticalGrid.Rows.EditorRow pr) {
			CustomProperty selector = c.BoundParentProperty;
			DevExpress.XtraEditors.Repository.RepositoryItemComboBox cmb = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			cmb.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			ValueMatch comboItem = new ValueMatch();
			RENREDOR.Classes.Objects.DataSource ds = Globals.Project.DataSource(c.BoundDataSourceName);
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem();
			if (!string.IsNullOrEmpty(selector.FilterDataSourceName)) {
				// The parent record index serves as the ParentId value that children must match.
				int parentId = selector.BaseProperties.GetBoundProperty(selector.FilterDataSourceName, selector.FilterColumnName).BoundRecordIndex;

				int rowIndex = 0;
				foreach (DataRow dr in ds.dataTable.Rows) {
					// "ParentId" finds the same column as "ParentID" elsewhere because DataTable
					// column lookup falls back to a case-insensitive match when no exact-case
					// column exists.
					if (System.Convert.ToInt32(dr["ParentId"]) == parentId) {
						comboItem = new ValueMatch();
						comboItem.RowIndex = rowIndex;
						comboItem.Value = dr[ds.Name].ToString();
						cmb.Items.Add(comboItem);
					}
					rowIndex++;
				}
			}
			else {
				int rowIndex = 0;
				foreach (DataRow dr in ds.dataTable.Rows) {
					comboItem = new ValueMatch();
					comboItem.RowIndex = rowIndex;
					comboItem.Value = dr[ds.Name].ToString();
					cmb.Items.Add(comboItem);
					rowIndex++;
				}
			}
			return cmb;
		}

		public int RecordIndexOfFirstParentId(string dsName, int parentId) {
			try {
				RENREDOR.Classes.Objects.DataSource ds = Globals.Project.DataSource(dsName);
				// Returns the table position of the first row whose ParentID equals the given id,
				// or -1 if there is none or the lookup fails.
				DataRow[] drrslt = ds.dataTable.Select("ParentID=" + parentId);
				if (drrslt.Length > 0) {
					return ds.dataTable.Rows.IndexOf(drrslt[0]);
				}
				else {
					return -1;
				}
			}
			catch {
				return -1;
			}
		}

		/// <summary>
		/// Reads ParentID from the active record of the property's bound source. It returns -1 when
		/// no source is set or the read fails.
		/// </summary>
		public int CurrentParentID(CustomProperty c) {
			try {
				if (!string.IsNullOrEmpty(c.BoundDataSourceName)) {
					RENREDOR.Classes.Objects.DataSource ds = Globals.Project.DataSource(c.BoundDataSourceName);
					return System.Convert.ToInt32(ds.dataTable.Rows[ds.ActiveRecordIndex]["ParentID"]);
				}
				else {
					return -1;
				}
			}
			catch {
				return -1;
			}
		}

		public string GetBoundSelectorCaption(CustomProperty selector) {
			try {
				// Returns the parent property's caption, or an empty string if any lookup fails
				// first.
				RENREDOR.Classes.Objects.DataSource fds = Globals.Project.DataSource(selector.BoundParentProperty.BoundDataSourceName);

				if (!string.IsNullOrEmpty(selector.BoundParentProperty.FilterDataSourceName)) {
					string valueToMatch = fds.dataTable.Rows[fds.ActiveRecordIndex][selector.BoundParentProperty.FilterMatchColumnName].ToString();
					List<DataRow> bs = this.BoundMatchingRecords(selector.BoundParentProperty.BoundDataSourceName, selector.BoundParentProperty.FilterMatchColumnName, valueToMatch);
					int recordIndex = 1;
					foreach (DataRow dr in bs) {
						if (dr[fds.Name].ToString() == selector.Value) {
							break;
						}
						else {
							recordIndex++;
						}
					}
					// Both branches return the parent's caption. The computed record position is
					// not used.
					return selector.BoundParentProperty.Caption;
				}
				else {
					int ri = selector.BoundParentProperty.BoundRecordIndex;
					return selector.BoundParentProperty.Caption;
				}
			}
			catch {
				return "";
			}
		}

		/// <summary>
		/// Returns a position among the matches, not in the table. For example, if rows 2, 5 and 8
		/// have Size "A" and row 5 has Grade "X", then looking in Size for "A" and counting Grade
		/// "X" gives 1.
		/// </summary>
		public int LocalRecordIndexOfFirstMatchValue(string dsName, string columnToLookIn, string valuetoLookFor, string columnToCount, string valueToCount) {
			try {
				List<DataRow> drList = this.BoundMatchingRecords(dsName, columnToLookIn, valuetoLookFor);
				int rowIndex = 0;
				foreach (DataRow dr in drList) {
					if (dr[columnToCount].ToString() == valueToCount) {
						return rowIndex;
					}
					else {
						rowIndex++;
					}
				}
				return -1;
			}
			catch {
				return -1;
			}
		}

		public List<DataRow> BoundMatchingRecords(string dsName, string columnToLookIn, string valuetoLookFor) {
			try {

				RENREDOR.Classes.Objects.DataSource ds = Globals.Project.DataSource(dsName);
				List<string> values = new List<string>();
				// Single quotes in the value are doubled so it can sit inside the quoted Select
				// filter; O'Neil becomes 'O''Neil'.
				DataRow[] drs = ds.dataTable.Select(columnToLookIn + "='" + (valuetoLookFor ?? "").Replace("'", "''") + "'");
				if (drs.Length > 0) {
					foreach (DataRow dr in drs) {
						values.Add(dr[columnToLookIn].ToString());
					}
				}
				// An invalid column name or expression makes Select throw, and an empty list is
				// returned.
				return drs.ToList();
			}
			catch {
				return new List<DataRow>();
			}
		}

		internal void UpdateBoundFilterDataSources(DevExpress.XtraVerticalGrid.VGridControl vgrMain, TubeProUI.Project p, CustomProperty c) {
		}

		/// <summary>
		/// For each group selector whose parent is filtered by this property's source, makes the
		/// first child row whose ParentID equals this property's BoundRecordIndex the active
		/// record.
		/// </summary>
		internal void ResetBoundFilterDataGroups(DevExpress.XtraVerticalGrid.VGridControl vgrMain, TubeProUI.Project p, CustomProperty c) {
			try {
				foreach (KeyValuePair<string, CustomProperty> kvp in c.BaseProperties.CustomProperties) {
					if (kvp.Value.Type == CustomProperty.PropertyType.DataGroupSelector) {
						if (kvp.Value.BoundParentProperty.FilterDataSourceName == c.BoundDataSourceName) {
							// When no child record has this parent's index, a new bound row is
							// added, linked to the parent value, and shown. Otherwise the first
							// matching child becomes active.
							int recordIndex = RecordIndexOfFirstParentId(kvp.Value.BoundDataSourceName, c.BoundRecordIndex);
							RENREDOR.Classes.Objects.DataSource selectorDS = p.DataSource(kvp.Value.BoundDataSourceName);
							if (recordIndex == -1) {
								selectorDS.AddNewBoundRow();
								kvp.Value.BoundParentProperty.BoundRecordIndex = selectorDS.ActiveRecordIndex;
								// The new row's match column receives this property's Value text,
								// which links it to the parent.
								selectorDS.dataTable.Rows[selectorDS.ActiveRecordIndex][kvp.Value.BoundParentProperty.FilterMatchColumnName] = c.Value;
								this.UpdateBoundScreenRows(vgrMain, kvp.Value.BoundParentProperty);
							}
							else {
								selectorDS.ActiveRecordIndex = recordIndex;
								kvp.Value.BoundParentProperty.BoundRecordIndex = recordIndex;
							}
						}
					}
				}
			}
			catch {
			}
		}

		/// <summary>
		/// Writes a property's value into one column of a tree-list node. Colours are written as
		/// "[Color:name]", images are decoded, fonts are written by name, and everything else as
		/// text.
		/// </summary>
		internal void SetColumnNodeValue(DevExpress.XtraTreeList.Nodes.TreeListNode pr, int colIndex, CustomProperty c) {
			try {
				if (c.Type == CustomProperty.PropertyType.Color) {
					// For example, Color.Red is written as "[Color:Red]".
					pr.SetValue(colIndex, "[Color:" + c.Color.Name + "]");
				}
				else if (c.Type == CustomProperty.PropertyType.Image) {
					System.Drawing.Image rimg = RENREDOR.Classes.Static.FileHandlingFunctions.ByteArrayToImage(c.BValue);
					pr.SetValue(colIndex, rimg);
				}
				else if (c.Type == CustomProperty.PropertyType.Font) {
					pr.SetValue(colIndex, c.Font.Name);
				}
				else {
					pr.SetValue(colIndex, c.Value);
				}

			}
			catch {
			}
		}

		/// <summary>
		/// Tree-list counterpart of ResetBoundFilterDataGroups. It looks for the first child row
		/// whose ParentID equals the selector's RecordIndex, adds a row when there is none, and
		/// then always refreshes the linked tree nodes.
		/// </summary>
		internal void UpdateBoundTreeviewFilterDataSources(DevExpress.XtraTreeList.TreeList tvl, TubeProUI.Project p, CustomProperty c) {
			try {
				foreach (KeyValuePair<string, CustomProperty> kvp in c.BaseProperties.CustomProperties) {
					if (kvp.Value.Type == CustomProperty.PropertyType.DataGroupSelector && kvp.Value.BoundParentProperty.FilterDataSourceName == c.BoundDataSourceName) {
						kvp.Value.BoundParentProperty.BoundRecordIndex = this.RecordIndexOfFirstParentId(kvp.Value.BoundParentProperty.BoundDataSourceName, kvp.Value.RecordIndex);
						RENREDOR.Classes.Objects.DataSource dataGroupDS = p.DataSource(kvp.Value.BoundParentProperty.BoundDataSourceName);
						if (kvp.Value.BoundParentProperty.BoundRecordIndex == -1) {
							dataGroupDS.AddNewBoundRow();
							// The new row's match column receives this property's Value, and the
							// group then points at that row.
							dataGroupDS.dataTable.Rows[dataGroupDS.ActiveRecordIndex][kvp.Value.BoundParentProperty.FilterMatchColumnName] = c.Value;
							kvp.Value.BoundParentProperty.BoundRecordIndex = dataGroupDS.ActiveRecordIndex;
						}
						else {
							dataGroupDS.ActiveRecordIndex = kvp.Value.BoundParentProperty.BoundRecordIndex;
						}
						this.UpdateBoundTreeviewRows(tvl, kvp.Value.BoundParentProperty);
					}
				}
			}
			catch {
			}
		}

		public void UpdateBoundTreeviewRows(DevExpress.XtraTreeList.TreeList tvl, CustomProperty dataGroupProperty) {
			if (dataGroupProperty.BoundColumns != null) {
				foreach (CustomProperty c in dataGroupProperty.BoundColumns) {
					if (c.TreeNode != null) {
						// Bound values are written to column 1 of each linked tree node;
						// properties without a node are skipped.
						this.SetColumnNodeValue(c.TreeNode, 1, c);
					}
				}
			}
		}

		/// <summary>
		/// Same reset, but it takes the parent id from the ParentID of this property's active
		/// record rather than from a record index.
		/// </summary>
		internal void ResetBoundTreeviewFilterDataGroups(DevExpress.XtraTreeList.TreeList tvl, TubeProUI.Project p, CustomProperty c) {
			try {
				foreach (KeyValuePair<string, CustomProperty> kvp in c.BaseProperties.CustomProperties) {
					if (kvp.Value.Type == CustomProperty.PropertyType.DataGroupSelector && kvp.Value.BoundParentProperty.FilterDataSourceName == c.BoundDataSourceName) {
						int parentId = this.CurrentParentID(c);
						int recordIndex = parentId == -1 ? -1 : this.RecordIndexOfFirstParentId(kvp.Value.BoundDataSourceName, parentId);
						RENREDOR.Classes.Objects.DataSource selectorDS = p.DataSource(kvp.Value.BoundDataSourceName);
						// A parent id of -1 means none could be read. In that case, or when no row
						// carries the id, a new row is added and given that ParentID; otherwise the
						// first row with that ParentID becomes the active record.
						if (recordIndex == -1) {
							selectorDS.AddNewBoundRow();
							kvp.Value.BoundParentProperty.BoundRecordIndex = selectorDS.ActiveRecordIndex;
							selectorDS.dataTable.Rows[selectorDS.ActiveRecordIndex]["ParentID"] = parentId;
							this.UpdateBoundTreeviewRows(tvl, kvp.Value.BoundParentProperty);
						}
						else {
							selectorDS.ActiveRecordIndex = recordIndex;
							kvp.Value.BoundParentProperty.BoundRecordIndex = recordIndex;
						}
					}
				}
			}
			catch {
			}
		}
	}
}
