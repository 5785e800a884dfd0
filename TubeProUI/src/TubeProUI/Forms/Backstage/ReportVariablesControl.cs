/*
 * Edits a project's report variables in a DevExpress TreeList named tvl. Headers carry their
 * properties, and data groups show records read from project data sources, with groups nested
 * under the records of the group they are filtered by. Assigning BaseProperties saves the current
 * data positions and then calls loadBaseProperties. That method rebuilds every node, adds the
 * "Add" entries, renumbers Index from tree order and restores the data positions afterwards. Each
 * node's Tag holds a CustomProperty, an IO.ValueMatch that pairs a property with a data row, a
 * string for an "Add" entry, or null. Most handlers turn the focused node's Tag into a property
 * and point its BoundRecordIndex at the node's row before reading or writing a value. Editors are
 * chosen per focused cell and edits are written back in tvl_CellValueChanged, while adds, deletes,
 * moves, imports and resets end by rebuilding the tree.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using GUI;
using RENREDOR.Classes.Objects;
using RENREDOR.Classes.Static;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TubeProUI.DataSources;
using TubeProUI.Forms.Backstage.ReportVariables;
using static GUI.CustomProperty;

namespace TubeProUI.Forms.Backstage
{
    public partial class ReportVariablesControl : UserControl
    {
        /// <summary>
        /// Backing field for Project. It is filled from Globals.Project the first time the Project
        /// getter runs. cmbImage_ButtonClick reads this field directly rather than going through
        /// the property.
        /// </summary>
        private Project _project;
        /// <summary>
        /// The property set shown in the tree, assigned through the BaseProperties setter. Some
        /// methods read this field and others read the BaseProperties getter, and the getter
        /// returns this same field.
        /// </summary>
        private GUI.BaseProperties bp;

        /// <summary>
        /// IO helper instance used for record matching, parent ID lookups, selector loading and
        /// refreshing bound rows. The field has the same name as its type, so IO.ValueMatch still
        /// names the nested type.
        /// </summary>
        private IO IO = new IO();
        /// <summary>
        /// Bold font used by tvl_CustomDrawNodeCell for header and data group captions in the first
        /// column.
        /// </summary>
        private Font groupFont = new Font("Segoe UI", 8.25f, FontStyle.Bold);
        /// <summary>
        /// Regular font used by tvl_CustomDrawNodeCell for ordinary entries, "Add" entries and the
        /// "Unclassified" node.
        /// </summary>
        private Font itemFont = new Font("Segoe UI", 8.25f);
        public ReportVariablesControl()
        {
            // Creates the designer controls this class uses (tvl, wuiRight, the repository editors
            // and the file dialogs). The tree stays empty until BaseProperties is assigned.
            InitializeComponent();
        }

        private void treeList1_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {

        }

        /// <summary>
        /// Keeps the data source's active record in step with the focused node, then opens the
        /// editor at once so one click starts editing. Any exception is swallowed and leaves focus
        /// unchanged.
        /// </summary>
        private void tvl_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            try
            {
                if (e.Node != null)
                {
                    if (e.Node.Tag is CustomProperty)
                    {
                        CustomProperty c = (CustomProperty)e.Node.Tag;
                        // Records the node that currently shows this property. Later code reaches
                        // the tree through TreeNode, for example when a bound field's caption is
                        // renamed.
                        c.TreeNode = e.Node;
                        if (!String.IsNullOrEmpty(c.BoundDataSourceName))
                        {
                            // Focusing a bound entry makes its row the data source's active
                            // record, so reads and edits go to that row.
                            Globals.Project.DataSource(c.BoundDataSourceName).ActiveRecordIndex = c.BoundRecordIndex;
                        }
                        // ShowEditor raises tvl_ShowingEditor, which can cancel for headers and
                        // groups. It also raises tvl_CustomNodeCellEdit, which picks the editor
                        // for the cell.
                        tvl.ShowEditor();
                    }
                    else if (e.Node.Tag is IO.ValueMatch)
                    {
                        // Record and field nodes carry a ValueMatch. Its RowIndex becomes the
                        // active record of the property's bound data source, so the editor reads
                        // that row.
                        IO.ValueMatch isv = (IO.ValueMatch)e.Node.Tag;
                        Globals.Project.DataSource(isv.Property.BoundDataSourceName).ActiveRecordIndex = isv.RowIndex;
                        // Filter data sources further up the chain are moved to the matching
                        // parent record.
                        updateParentActiveRecordIndex(isv.Property);
                        // TreeNode is set after the data source moves. Many nodes share one
                        // property, so TreeNode always points at the node that was focused last.
                        isv.Property.TreeNode = e.Node;
                        tvl.ShowEditor();
                    }
                }

            }
            catch
            {
            }

        }

        /// <summary>
        /// Walks up the bound-parent chain. Each filtered parent's filter data source is set to the
        /// current parent ID.
        /// </summary>
        private void updateParentActiveRecordIndex(CustomProperty c)
        {
            // The recursion stops at the first property that has no bound parent. Each call climbs
            // one level, so every ancestor group is visited once.
            if (c.BoundParentProperty != null)
            {
                if (!string.IsNullOrEmpty(c.BoundParentProperty.FilterDataSourceName))
                {
                    DataSource thisBoundDataSource = Globals.Project.DataSource(c.BoundDataSourceName);
                    string filterDatasourceName = c.BoundParentProperty.FilterDataSourceName;
                    string filterColumnName = c.BoundParentProperty.FilterColumnName;
                    string filterMatchColumnName = c.BoundParentProperty.FilterMatchColumnName;

                    // The parent ID is used directly as a row index of the filter data source.
                    // This matches addNewRecord, which stores the parent's row index in ParentID.
                    int parentId = IO.CurrentParentID(c);
                    Globals.Project.DataSource(filterDatasourceName).ActiveRecordIndex = parentId;
                }
                // The walk continues even when this parent has no filter, so filtered groups
                // further up the chain are still updated.
                updateParentActiveRecordIndex(c.BoundParentProperty);
            }
        }

        /// <summary>
        /// Finds a side-panel button by its Tag string, or returns null when none matches.
        /// </summary>
        private DevExpress.XtraBars.Docking2010.WindowsUIButton wuiRightButton(string tag)
        {
            // An exception also returns null. Callers use the result without a null check and rely
            // on their own try/catch to end the handler.
            try
            {
                foreach (var v in wuiRight.Buttons)
                {
                    if (v is DevExpress.XtraBars.Docking2010.WindowsUIButton)
                    {
                        DevExpress.XtraBars.Docking2010.WindowsUIButton b = (DevExpress.XtraBars.Docking2010.WindowsUIButton)v;
                        // Tags are compared as text with an exact, case-sensitive match, so
                        // "addsubgroup" and "delete" must match the designer tags exactly.
                        if (b.Tag != null && b.Tag.ToString() == tag)
                        {
                            return b;
                        }
                    }
                }

                return null;
            }
            catch { return null; }
        }

        /// <summary>
        /// Runs when the tree selection changes and updates the side-panel buttons for the newly
        /// focused node.
        /// </summary>
        private void tvl_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // "Add Sub Group" is enabled only while a data group is focused. Delete is always
                // re-enabled.
                wuiRightButton("addsubgroup").Enabled = false;
                wuiRightButton("delete").Enabled = true;

                // Record and field nodes have ValueMatch tags, so "Add Sub Group" stays disabled
                // on them even inside a group.
                if (tvl.FocusedNode.Tag != null && tvl.FocusedNode.Tag is CustomProperty &&
                    ((CustomProperty)tvl.FocusedNode.Tag).Type == CustomProperty.PropertyType.DataGroup)
                {
                    wuiRightButton("addsubgroup").Enabled = true;
                }
            }
            catch
            {
            }
        }

        private void tvl_RowClick(object sender, DevExpress.XtraTreeList.RowClickEventArgs e)
        {
        }

        /// <summary>
        /// The tree asks for an editor cell by cell. Here the editor is chosen from the focused
        /// node's property type: text for names, a list for List and YesNo, an image editor, or a
        /// date editor. For example, a YesNo value cell gets cmbList with the items "Yes" and "No".
        /// </summary>
        private void tvl_CustomNodeCellEdit(object sender, DevExpress.XtraTreeList.GetCustomNodeCellEditEventArgs e)
        {
            try
            {
                // Only the focused node gets a type-specific editor; other nodes have their column
                // editor cleared.
                if (e.Node == tvl.FocusedNode)
                {

                    CustomProperty c = null;
                    IO.ValueMatch isv = null;
                    if (e.Node.Tag is CustomProperty)
                    {
                        c = (CustomProperty)e.Node.Tag;
                    }
                    else if (e.Node.Tag is IO.ValueMatch)
                    {
                        isv = (IO.ValueMatch)e.Node.Tag;
                        c = isv.Property;
                        // The shared property is pointed at this node's row so that the editor
                        // reads and writes that record's value.
                        c.BoundRecordIndex = isv.RowIndex;
                    }

                    // The colEdit column keeps its own designer editor and is never replaced here.
                    if (c != null && e.Column.Name != "colEdit")
                    {
                        if (e.Column.Name == "colName")
                        {
                            // Both branches assign the same text editor, so the name column is
                            // always edited as plain text whatever the type.
                            if (c.Type == CustomProperty.PropertyType.DataGroup)
                            {
                                e.RepositoryItem = txtEdit;
                                txtEdit.Tag = c;
                            }
                            else
                            {
                                e.RepositoryItem = txtEdit;
                                txtEdit.Tag = c;
                            }
                        }
                        else if (e.Column.Name == "colValue")
                        {
                            if (c.Type == CustomProperty.PropertyType.List)
                            {
                                // cmbList is shared by every List and YesNo cell, so its items are
                                // cleared before each refill. Otherwise choices from another
                                // property would remain.
                                cmbList.Items.Clear();
                                // List choices are stored separated by semicolons. For example,
                                // "Good;Fair;Poor" gives three items.
                                cmbList.Items.AddRange(c.ListValues.Split(new[] { ';' }).ToList());
                                // DisableTextEditor stops free typing, so the stored value is
                                // always one of the listed choices.
                                cmbList.TextEditStyle = TextEditStyles.DisableTextEditor;
                                // The Tag records which property the shared editor currently
                                // serves.
                                cmbList.Tag = c;
                                e.RepositoryItem = cmbList;
                            }
                            else if (c.Type == CustomProperty.PropertyType.YesNo)
                            {
                                cmbList.Items.Clear();
                                cmbList.Items.Add("Yes");
                                cmbList.Items.Add("No");
                                cmbList.TextEditStyle = TextEditStyles.DisableTextEditor;
                                cmbList.Tag = c;
                                e.RepositoryItem = cmbList;
                            }
                            else if (c.Type == CustomProperty.PropertyType.Image)
                            {
                                // cmbImage is a single repository item shared by every image cell.
                                e.RepositoryItem = cmbImage;
                                cmbImage.Tag = c;
                                cmbImage.ShowMenu = false;
                                cmbImage.PopupSizeable = true;
                                cmbImage.AutoHeight = true;
                                // Squeeze shrinks large images to fit the popup but does not
                                // enlarge small ones.
                                cmbImage.SizeMode = PictureSizeMode.Squeeze;
                                // The same editor instance is shared by all rows, so its image is
                                // reloaded from the focused property each time.
                                cmbImage.ContextImageOptions.Image = FileHandlingFunctions.ByteArrayToImage(c.BValue);
                                cmbImage.Images = FileHandlingFunctions.ByteArrayToImage(c.BValue);
                            }
                            else if (c.Type == CustomProperty.PropertyType.Date || c.Type == CustomProperty.PropertyType.DateTime)
                            {
                                // Display and edit formats are both custom "g", so the cell shows
                                // the same text while idle and while editing.
                                cmbDate.DisplayFormat.FormatType = FormatType.Custom;
                                // "g" shows date and short time, while the calendar mask "d" picks
                                // only the date.
                                cmbDate.DisplayFormat.FormatString = "g";
                                cmbDate.EditFormat.FormatType = FormatType.Custom;
                                cmbDate.EditFormat.FormatString = "g";
                                // EditMask "d" limits the calendar popup's time part to the date
                                // pattern.
                                cmbDate.CalendarTimeProperties.EditMask = "d";
                                e.RepositoryItem = cmbDate;
                                cmbDate.Tag = c;
                            }
                            else if (c.Type != CustomProperty.PropertyType.DataGroup)
                            {
                                e.RepositoryItem = txtEdit;
                                txtEdit.Tag = c;
                            }
                        }
                    }
                }
                else
                {
                    // For any cell outside the focused row, the column-level editor is cleared, so
                    // those cells are drawn with the default editor.
                    e.Column.ColumnEdit = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs when the image editor's picture changes. It stores the picture as bytes in the
        /// property that cmbImage.Tag names. If the Tag is not a property, the null dereference is
        /// swallowed.
        /// </summary>
        private void CmbImage_ImageChanged(object sender, EventArgs e)
        {
            try
            {
                ImageEdit img = sender as ImageEdit;
                CustomProperty c = cmbImage.Tag as CustomProperty;
                c.BValue = FileHandlingFunctions.ImageToByteArray(img.Image);
            }
            catch { }
        }

        /// <summary>
        /// The tree calls this before any editor opens. Setting e.Cancel keeps the cell read-only.
        /// </summary>
        private void tvl_ShowingEditor(object sender, CancelEventArgs e)
        {
            try
            {
                CustomProperty c = null;
                IO.ValueMatch isv = null;
                if (tvl.FocusedNode.Tag is CustomProperty)
                {
                    c = (CustomProperty)tvl.FocusedNode.Tag;
                }
                else if (tvl.FocusedNode.Tag is IO.ValueMatch)
                {
                    isv = (IO.ValueMatch)tvl.FocusedNode.Tag;
                    c = isv.Property;
                    c.BoundRecordIndex = isv.RowIndex;
                }

                if (c != null)
                {
                    // The name column can be edited for every node that carries a property,
                    // including headers and groups.
                    if (tvl.FocusedColumn.Name == "colName")
                    {
                    }
                    else if (tvl.FocusedColumn.Name == "colValue")
                    {
                        // Headers, groups and selectors have no editable value.
                        if (c.Type == CustomProperty.PropertyType.Category || c.Type == CustomProperty.PropertyType.DataGroup || c.Type == CustomProperty.PropertyType.DataGroupSelector)
                        {
                            e.Cancel = true;
                        }
                    }
                }
                else
                {
                    // Nodes with no property, such as placeholders and "Unclassified", are never
                    // edited.
                    e.Cancel = true;
                }
            }
            catch
            {
            }

        }

        private void tvl_HiddenEditor(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Adds a record to c's bound data source, or reuses the active row when its first column
        /// is blank, and builds that record's nodes. The return value is the node to focus: the new
        /// focus after an add, or otherwise the entry before the last child of the focused node.
        /// </summary>
        private TreeListNode addNewRecord(CustomProperty c)
        {
            int currentParentRecordIndex = 0;

            TreeListNode focusedNode = tvl.FocusedNode;
            if (tvl.FocusedNode.ParentNode != null)
            {
                if (tvl.FocusedNode.ParentNode.Tag is IO.ValueMatch)
                {
                    currentParentRecordIndex = ((IO.ValueMatch)tvl.FocusedNode.ParentNode.Tag).RowIndex;
                }
                else
                {
                    currentParentRecordIndex = ((CustomProperty)tvl.FocusedNode.ParentNode.Tag).BoundRecordIndex;            
                }

                // When the focused node has a parent, new nodes are built under that parent. This
                // is the group that owns the clicked entry.
                focusedNode = tvl.FocusedNode.ParentNode;
            }

            DataSource boundDataSource = Globals.Project.DataSource(c.BoundDataSourceName);


            // The active row is moved to c's BoundRecordIndex so that the check below reads that
            // record's first column.
            boundDataSource.ActiveRecordIndex = c.BoundRecordIndex;
            // A new row is added when the table has no rows, when the active row's first column
            // already holds text, or when reading that cell throws. An active row whose first
            // column is blank is reused instead of adding another.
            bool isEmptyBoundDataSource = boundDataSource.dataTable.Rows.Count == 0;
            if (boundDataSource.dataTable.Rows.Count > 0)
            {
                try
                {
                    // Despite its name, the flag ends up true when a row must be added. For
                    // example, a first cell of "Pipe A" gives true and a row is added, while ""
                    // gives false and the existing row is reused.
                    isEmptyBoundDataSource = !String.IsNullOrEmpty(boundDataSource.dataTable.Rows[boundDataSource.ActiveRecordIndex][0].ToString());
                }
                catch
                {
                    isEmptyBoundDataSource = true;
                }
            }
            if (isEmptyBoundDataSource)
            {
                // The lines below write through ActiveRecordIndex. They rely on AddNewBoundRow
                // making the new row the active record.
                boundDataSource.AddNewBoundRow();
                // -1 marks a record with no parent record. A filtered group overwrites it below
                // with the parent's row index.
                boundDataSource.dataTable.Rows[boundDataSource.ActiveRecordIndex]["ParentID"] = -1;
                // c now points at the new row, so the nodes loaded next show it.
                c.BoundRecordIndex = boundDataSource.ActiveRecordIndex;
                string filterValue = null;
                if (!String.IsNullOrEmpty(c.FilterDataSourceName))
                {
                    DataSource dsf = Globals.Project.DataSource(c.FilterDataSourceName);
                    // For a filtered group the focused node's grandparent must be the parent
                    // record's node (record, then group, then this entry). Its row index becomes
                    // the new record's ParentID, and its filter column value is copied into the
                    // match column.
                    currentParentRecordIndex = ((IO.ValueMatch)tvl.FocusedNode.ParentNode.ParentNode.Tag).RowIndex;
                    dsf.ActiveRecordIndex = currentParentRecordIndex;
                    filterValue = dsf.dataTable.Rows[dsf.ActiveRecordIndex][c.FilterColumnName].ToString();
                    // Example: the parent record is row 2 and its filter column holds "P-100". The
                    // new row gets "P-100" in its match column and 2 in ParentID.
                    boundDataSource.dataTable.Rows[boundDataSource.ActiveRecordIndex][c.FilterMatchColumnName] = filterValue;
                    boundDataSource.dataTable.Rows[boundDataSource.ActiveRecordIndex]["ParentID"] = currentParentRecordIndex;
                    // The filtered record is loaded under focusedNode using the copied filter
                    // value to pick matching rows.
                    loadNewestRecordToDataGroupNode(c, focusedNode, filterValue);
                    // Focus moves to the node before the focused one, not to the node just loaded.
                    tvl.FocusedNode = tvl.FocusedNode.PrevNode;
                }
                else
                {
                    // Without a filter, no match value is passed and focus moves to the node
                    // returned for the new record.
                    TreeListNode newNode = loadNewestRecordToDataGroupNode(c, focusedNode, filterValue);
                    tvl.FocusedNode = newNode;
                }



                validateParentGroupRecords();

                // After an add, the caller receives the node that now has focus.
                return tvl.FocusedNode;
            }

            // When no row was added, this is the entry before the focused node's last child. The
            // last child is the trailing "Add" placeholder.
            return tvl.FocusedNode.Nodes.LastNode.PrevNode;
        }

        private void validateParentGroupRecords()
        {
            try
            {
                foreach (var v in BaseProperties.CustomProperties)
                {
                    CustomProperty cp = v.Value;
                    switch (cp.Type)
                    {
                        case CustomProperty.PropertyType.DataGroup:
                            break;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Handles the selector editor's buttons. A button tagged "new" adds a record to the group,
        /// and one tagged "delete" removes the current record after asking. Buttons without a Tag
        /// are ignored.
        /// </summary>
        private void txtDataSelector_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                if (e.Button.Tag != null)
                {
                    // The focused node must carry a CustomProperty. A ValueMatch tag makes this
                    // cast throw, and the handler ends in the catch without doing anything.
                    CustomProperty c = (CustomProperty)tvl.FocusedNode.Tag;
                    int currentParentRecordIndex = 0;
                    if (tvl.FocusedNode.ParentNode != null)
                    {
                        if (tvl.FocusedNode.ParentNode.Tag is IO.ValueMatch)
                        {
                            currentParentRecordIndex = ((IO.ValueMatch)tvl.FocusedNode.ParentNode.Tag).RowIndex;
                        }
                        else
                        {
                            currentParentRecordIndex = ((CustomProperty)tvl.FocusedNode.ParentNode.Tag).BoundRecordIndex;
                        }
                    }
                    if (e.Button.Tag.ToString() == "new")
                    {
                        // A new record is added, and its node takes focus. The editor text is then
                        // cleared and the editor reopened so the user can type the new value.
                        TreeListNode n = addNewRecord(c);
                        if (n != null)
                        {
                            tvl.FocusedNode = n;
                            (sender as ButtonEdit).Text = "";
                            tvl.ShowEditor();
                        }
                    }
                    else if (e.Button.Tag.ToString() == "delete")
                    {
                        if (MessageBox.Show("Do you want to remove the current item from the list?", "Remove Current?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            // Deletion happens in the parent group's data source, at whatever row
                            // is active there.
                            DataSource boundDataSource = Globals.Project.DataSource(c.BoundParentProperty.BoundDataSourceName);

                            if (!String.IsNullOrEmpty(c.FilterDataSourceName))
                            {
                                boundDataSource.DeleteCurrentBoundRow();

                                // After a filtered record is deleted, the first remaining record
                                // with the same parent becomes active. If there is none, a blank
                                // row is added with that ParentID, so the group is never left
                                // empty.
                                int parentId = Convert.ToInt32(boundDataSource.dataTable.Rows[boundDataSource.ActiveRecordIndex]["ParentID"]);
                                // A result of -1 means no remaining record has this parent ID, so
                                // a fresh row is added for it below.
                                int recordIndex = IO.RecordIndexOfFirstParentId(c.FilterDataSourceName, parentId);

                                if (recordIndex == -1)
                                {
                                    boundDataSource.AddNewBoundRow();
                                    boundDataSource.dataTable.Rows[boundDataSource.ActiveRecordIndex]["ParentID"] = parentId;
                                }
                                else
                                {
                                    boundDataSource.ActiveRecordIndex = recordIndex;
                                }



                            }
                            else
                            {
                                boundDataSource.DeleteCurrentBoundRow();
                                // An unfiltered group also keeps at least one row.
                                if (boundDataSource.dataTable.Rows.Count == 0)
                                {
                                    boundDataSource.AddNewBoundRow();
                                }
                            }


                            // The parent group's BoundRecordIndex follows the data source's active
                            // row, so the refresh below shows the record that is now current.
                            c.BoundParentProperty.BoundRecordIndex = boundDataSource.ActiveRecordIndex;

                            // Rewrites the bound group's visible rows so that the deleted record
                            // disappears.
                            IO.UpdateBoundTreeviewRows(tvl, c.BoundParentProperty);

                            var combo = sender as DevExpress.XtraEditors.ComboBoxEdit;
                            string currentSelectedItem = combo.Text;
                            combo.Properties.Items.Clear();

                            // The selector's items are reloaded from the data after the current
                            // list was cleared.
                            IO.LoadDataGroupSelectorItems(combo, c);

                            // The selector list is rebuilt after the delete and shows the value of
                            // the now-active record.
                            combo.Text = c.Value;
                            combo.Refresh();
                        }


                    }
                }
            }
            catch { }

        }

        /// <summary>
        /// Returns the record node of c at c's current BoundRecordIndex. The search descends only
        /// into the first non-matching record node that has children and returns that branch's
        /// result.
        /// </summary>
        private TreeListNode findAndSelectValueMatchNode(TreeListNode root, CustomProperty c)
        {
            foreach (TreeListNode n in root.Nodes)
            {
                if (n.Tag is IO.ValueMatch)
                {
                    IO.ValueMatch isv = (IO.ValueMatch)n.Tag;
                    // A node matches only when both the property and the row agree. For example, a
                    // property with BoundRecordIndex 3 matches only the record node for row 3.
                    if (isv.Property == c && isv.RowIndex == c.BoundRecordIndex)
                    {
                        return n;
                    }
                    else
                    {
                        if (n.HasChildren)
                        {
                            return findAndSelectValueMatchNode(n, c);
                        }
                    }
                }

            }

            return null;
        }

        /// <summary>
        /// Runs when another record is picked in a data group selector. It moves the parent group
        /// to the chosen row, or adds a row for the "add new" entry, and refreshes the tree.
        /// </summary>
        private void cmbDataSelector_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                CustomProperty c = (CustomProperty)tvl.FocusedNode.Tag;
                DevExpress.XtraEditors.ComboBoxEdit combo = (DevExpress.XtraEditors.ComboBoxEdit)sender;
                // The combo position is stored first. For a selector item that is a ValueMatch, it
                // is replaced below by the item's own RowIndex.
                c.BoundRecordIndex = combo.SelectedIndex;
                if (c.Type == PropertyType.DataGroupSelector)
                {
                    if (combo.SelectedItem is IO.ValueMatch)
                    {
                        IO.ValueMatch isv = (IO.ValueMatch)combo.SelectedItem;
                        if (isv != null)
                        {
                            DataSource boundDataSource = Globals.Project.DataSource(c.BoundParentProperty.BoundDataSourceName);
                            // A RowIndex of -1 is the selector's "add new" entry, which creates a
                            // row instead of choosing one.
                            if (isv.RowIndex == -1)
                            {
                                boundDataSource.AddNewBoundRow();
                                // The parent group follows the newly added row, which
                                // AddNewBoundRow makes active.
                                c.BoundParentProperty.BoundRecordIndex = boundDataSource.ActiveRecordIndex;
                                IO.UpdateBoundTreeviewRows(tvl, c.BoundParentProperty);
                            }
                            else
                            {
                                c.BoundRecordIndex = isv.RowIndex;
                                c.BoundParentProperty.BoundRecordIndex = isv.RowIndex;
                                boundDataSource.ActiveRecordIndex = c.BoundParentProperty.BoundRecordIndex;
                                // The selector shows the chosen record's value.
                                c.Value = isv.Value;
                                IO.UpdateBoundTreeviewRows(tvl, c.BoundParentProperty);
                            }

                            // Filtered child groups are refreshed to follow the newly selected
                            // parent record.
                            IO.UpdateBoundTreeviewFilterDataSources(tvl, Globals.Project, c);
                        }
                    }
                }


            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the property just before the next header after c, or the last property when no
        /// header follows.
        /// </summary>
        private CustomProperty nextCategory(CustomProperty c)
        {
            // The position comes from IndexOf on a list of the dictionary's values. ElementAt
            // walks the dictionary in the same enumeration order, so the two positions line up.
            // Example: for [H1, a, b, H2, c] with c = a, the loop checks b and then H2 and returns
            // b.
            for (int i = c.BaseProperties.CustomProperties.Values.ToList().IndexOf(c) + 1; i < c.BaseProperties.CustomProperties.Count; i++)
            {

                if (c.BaseProperties.CustomProperties.ElementAt(i).Value.Type == CustomProperty.PropertyType.Category)
                {
                    return c.BaseProperties.CustomProperties.ElementAt(i - 1).Value;
                }

            }

            // With no later header, the last property is returned, whatever its type.
            return c.BaseProperties.CustomProperties.Values.ToList().Last();
        }
        /// <summary>
        /// Asks for a header name and adds a header after all existing properties, then rebuilds
        /// the tree and focuses the new header.
        /// </summary>
        private void addHeader(TreeListNode tn, CustomProperty c)
        {

            // A new header is always inserted after the last existing property.
            if (c != null && c.BaseProperties.CustomProperties.Count > 0)
            {
                c = c.BaseProperties.CustomProperties.Values.ToList().Last();
            }

            // frmAddSimple supplies the name in GroupName, which becomes the header's caption.
            frmAddSimple f = new frmAddSimple();
            f.Text = "Add Header";
            
            if (f.ShowDialog() == DialogResult.OK)
            {
                // The anchor c has already been replaced by the last property (or is null), and
                // the control itself is passed to AddHeader as well.
                CustomProperty newProperty = new PropertiesFunctions().AddHeader(c, f.GroupName, BaseProperties, this);
                // A new header gets Index equal to the property count, which places it after all
                // existing entries.
                newProperty.Index = BaseProperties.CustomProperties.Count;
                if (newProperty != null)
                {
                    // The tree is rebuilt so the header appears, and its node is found by
                    // reference and focused.
                    loadBaseProperties(BaseProperties);
                    tn = findAndSelectNode(tvl.Nodes, newProperty);
                    tvl.FocusedNode = tn;
                }
            }
        }

        /// <summary>
        /// Adds a user property next to tn/c and works out which data group, if any, the new
        /// property is bound to. Then it rebuilds the tree and focuses the new node.
        /// </summary>
        private void addProperty(TreeListNode tn, CustomProperty c)
        {
            CustomProperty boundParentProperty = null;
            if (tn != null && c != null)
            {
                if (tn.ParentNode != null)
                {
                    // When the anchor is itself a data group, the new property goes into that
                    // group.
                    if (c.Type == PropertyType.DataGroup)
                    {
                        boundParentProperty = c;
                    }
                    else if (tn.ParentNode.Tag != null)
                    {
                        // A property added under a data group is bound to that group. Under a
                        // selector it is bound to the selector's parent group.
                        CustomProperty tp = getPropertyFromNode(tn.ParentNode);
                        bp.ReindexProperties(tp, false);
                        if (tp.Type == PropertyType.DataGroup)
                        {
                            boundParentProperty = tp;
                        }
                        else if (tp.Type == PropertyType.DataGroupSelector)
                        {
                            // A selector's node sits under its group's node, so the group is found
                            // one level higher.
                            boundParentProperty = getPropertyFromNode(tn.ParentNode.ParentNode);
                        }
                    }
                }
                else
                {
                    // At the root, only a group or a bound data source selector becomes the
                    // parent. Other root nodes give an unbound property.
                    if (c.Type == PropertyType.BoundDataSourceSelector || c.Type == PropertyType.DataGroup)
                    {
                        boundParentProperty = c;
                    }
                }

            }

            // c is the anchor for placing the new property and boundParentProperty is its binding.
            // Both may be null when nothing usable is selected.
            CustomProperty newProperty = new PropertiesFunctions().AddUserProperty(c, boundParentProperty, BaseProperties, this);
            BaseProperties.ReindexProperties(newProperty, false);
            if (newProperty != null)
            {
                loadBaseProperties(BaseProperties);
                if (boundParentProperty != null)
                {                   
                    // Both branches find and focus the new node. The bound branch also expands it
                    // so that its fields are visible.
                    tn = findAndSelectNode(tvl.Nodes, newProperty);
                    tn.Expanded = true;
                    tvl.FocusedNode = tn;
                }
                else
                {
                    tn = findAndSelectNode(tvl.Nodes, newProperty);
                    tvl.FocusedNode = tn;
                }
            }
        }

        /// <summary>
        /// Opens the property editor dialog for the focused node's property, then refreshes that
        /// node's caption, value and icon to match the edited property.
        /// </summary>
        private void editUserProperty()
        {
            try
            {
                CustomProperty c = null;
                IO.ValueMatch isv = null;
                if (tvl.FocusedNode.Tag is CustomProperty)
                {
                    c = (CustomProperty)tvl.FocusedNode.Tag;
                }
                else if (tvl.FocusedNode.Tag is IO.ValueMatch)
                {
                    isv = (IO.ValueMatch)tvl.FocusedNode.Tag;
                    c = isv.Property;
                    c.BoundRecordIndex = isv.RowIndex;
                }

                PropertiesFunctions pf = new PropertiesFunctions();
                pf.EditUserProperty(c, this);
                string Caption = "";
                if (c.Caption.Contains(":"))
                {
                    // Only the text after the first colon is shown. For example, "Pipe:Diameter"
                    // shows as "Diameter".
                    Caption = c.Caption.Substring(c.Caption.IndexOf(":") + 1);                    
                }
                else
                {
                    Caption = c.Caption;
                }

                // Column 0 holds the caption and column 1 the value, the same layout that
                // loadBaseProperties builds.
                tvl.FocusedNode.SetValue(0, Caption);
                tvl.FocusedNode.SetValue(1, c.Value);

                // The icon is recomputed because the dialog may have changed the property's type.
                tvl.FocusedNode.ImageIndex = getStateImageIndex(c);
                tvl.FocusedNode.SelectImageIndex = getStateImageIndex(c);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Handles the row edit button, routing each action by the button's Tag to edit, delete,
        /// add text, add group or move.
        /// </summary>
        private void btnEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                TreeListNode n = tvl.FocusedNode;
                CustomProperty c = null;
                IO.ValueMatch isv = null;
                if (tvl.FocusedNode.Tag is CustomProperty)
                {
                    c = (CustomProperty)tvl.FocusedNode.Tag;
                }
                else if (tvl.FocusedNode.Tag is IO.ValueMatch)
                {
                    isv = (IO.ValueMatch)tvl.FocusedNode.Tag;
                    c = isv.Property;
                    c.BoundRecordIndex = isv.RowIndex;
                }

                // The switch is on an object Tag, so each case matches only when the Tag is a
                // string with exactly that text.
                switch (e.Button.Tag)
                {
                    case "edit":
                        editUserProperty();
                        break;
                    case "delete":
                        // A record or field node removes its data row. A property node removes the
                        // variable definition itself.
                        if (isv != null)
                        {
                            deleteActiveRecord(isv);
                        }
                        else
                        {
                            deleteUserProperty(c);
                        }
                        break;
                    case "addtext":
                        addProperty(n, c);
                        break;
                    case "addgroup":
                        if (n.ParentNode != null)
                        {
                            // The new group is anchored on the parent node's property. The cast
                            // needs a CustomProperty tag on that parent.
                            c = (CustomProperty)n.ParentNode.Tag;
                        }
                        addGroup(n, c);
                        break;
                    case "moveup":
                        moveNode(n, n.PrevNode);
                        // After the swap, every root is renumbered in turn with one shared
                        // counter, so indices stay unique across headers.
                        int k = 0;
                        foreach (TreeListNode root in tvl.Nodes)
                        {
                            reindexPropertiesBasedOnNodePosition(bp, root, ref k);
                        }
                        break;
                    case "movedown":
                        moveNode(n, n.NextNode);
                        int m = 0;
                        foreach (TreeListNode root in tvl.Nodes)
                        {
                            reindexPropertiesBasedOnNodePosition(bp, root, ref m);
                        }
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Asks the user, then removes the record's DataRow from its bound table and rebuilds the
        /// tree.
        /// </summary>
        private void deleteActiveRecord(IO.ValueMatch mr)
        {
            try
            {
                if (MessageBox.Show("Are you sure you want to delete record: [" + mr.Value + "]?", "Delete Record?", MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Removal is by DataRow object, not by RowIndex. Rows after it move up one
                    // place, and the rebuild reloads the nodes with the new indices.
                    Globals.Project.DataSource(mr.Property.BoundDataSourceName).dataTable.Rows.Remove(mr.DataRow);



                    loadBaseProperties(BaseProperties);
                }
            }
            catch { }
        }

        /// <summary>
        /// Asks for a group name, adds a data group anchored at c, then rebuilds the tree and
        /// focuses inside the new group.
        /// </summary>
        private void addGroup(TreeListNode tn, CustomProperty c)
        {
            frmAddSimple f = new frmAddSimple();
            if (f.ShowDialog() == DialogResult.OK)
            {
                // c may be null, as when the side panel's "addgroup" button calls this with no
                // anchor.
                CustomProperty newProperty = new PropertiesFunctions().AddDataGroup(c, f.GroupName, BaseProperties);
                bp.ReindexProperties(newProperty, false);
                if (newProperty != null)
                {
                    loadBaseProperties(BaseProperties);
                    tn = findAndSelectNode(tvl.Nodes, newProperty);
                    // Focus goes to the new group's first child.
                    tvl.FocusedNode = tn.FirstNode;
                }
            }
        }

        /// <summary>
        /// Swaps a node with a neighbour by exchanging indices and then re-sorts the siblings.
        /// Ordinary entries swap only with ordinary entries. Headers and groups swap only with
        /// other headers or groups.
        /// </summary>
        private void moveNode(TreeListNode n, TreeListNode next)
        {
            // Placeholder nodes have no property, so moving onto or past an "Add" entry does
            // nothing.
            CustomProperty moveNode = getPropertyFromNode(n);
            CustomProperty nextNode = getPropertyFromNode(next);

            if (moveNode != null && nextNode != null)
            {
                // Only nextNode's type is tested here. Any node whose neighbour is an ordinary
                // entry takes this branch and swaps Index values.
                if (nextNode.Type != PropertyType.Category && nextNode.Type != PropertyType.DataSourceSelector && nextNode.Type != PropertyType.DataGroup)
                {
                    // Entries inside a bound selector are ordered by BoundIndexInGroup, so that
                    // index is swapped as well.
                    if (moveNode.BoundSelector != null)
                    {
                        int idx = moveNode.Index;
                        moveNode.Index = nextNode.Index;
                        // Example: a node at Index 5 moving onto a neighbour at 6 leaves the node
                        // at 6 and the neighbour at 5.
                        nextNode.Index = idx;

                        idx = moveNode.BoundIndexInGroup;
                        moveNode.BoundIndexInGroup = nextNode.BoundIndexInGroup;
                        nextNode.BoundIndexInGroup = idx;
                    }
                    else
                    {
                        int idx = moveNode.Index;
                        moveNode.Index = nextNode.Index;
                        nextNode.Index = idx;
                    }

                }
                else if (moveNode.Type == PropertyType.Category || moveNode.Type == PropertyType.BoundDataSourceSelector || moveNode.Type == PropertyType.DataGroup)
                {
                    if (nextNode.Type == PropertyType.Category || nextNode.Type == PropertyType.BoundDataSourceSelector || nextNode.Type == PropertyType.DataGroup)
                    {
                        moveCategoryNodes(n, next);
                    }
                }
                // Built-in sorting is cleared first; siblings are then re-sorted with NodeSorter
                // by the updated indices.
                tvl.ClearSorting();


                // NodeSorter orders the siblings under n's parent by the swapped indices.
                tvl.Sort(n.ParentNode, new NodeSorter(), false);

            }

        }

        /// <summary>
        /// Returns the property behind a node: directly from a CustomProperty tag, or from a
        /// ValueMatch's Property. String and null tags give null. A null node throws when its Tag
        /// is read.
        /// </summary>
        private CustomProperty getPropertyFromNode(TreeListNode n)
        {
            if (n.Tag is IO.ValueMatch)
            {
                return ((IO.ValueMatch)n.Tag).Property;
            }
            else if (n.Tag is CustomProperty)
            {
                return (CustomProperty)n.Tag;
            }

            return null;
        }
        /// <summary>
        /// Swaps two headers or groups along with their children. Example: cat1 at Index 10 and
        /// cat2 at Index 20. cat1's children become 21, 22, ..., cat2's children become 11, 12,
        /// ..., and the two headers swap to 20 and 10.
        /// </summary>
        private void moveCategoryNodes(TreeListNode cat1, TreeListNode cat2)
        {
            int cat1Index = -1;
            int cat2Index = -1;
            CustomProperty c1 = getPropertyFromNode(cat1);
            CustomProperty c2 = getPropertyFromNode(cat2);
            cat1Index = c1.Index;
            cat2Index = c2.Index;

            // The counter starts at 1, so the first child is numbered one more than its header's
            // new index.
            int cnt = 1;
            foreach (TreeListNode n in cat1.Nodes)
            {
                CustomProperty v = getPropertyFromNode(n);
                if (v != null)
                {
                    v.Index = cat2Index + cnt;
                }
                // The counter also counts placeholder children, so numbers stay in step with child
                // position.
                cnt++;
            }
            cnt = 1;
            foreach (TreeListNode n in cat2.Nodes)
            {
                CustomProperty v = getPropertyFromNode(n);
                if (v != null)
                {
                    v.Index = cat1Index + cnt;
                }
                cnt++;
            }
            // The headers take each other's old index only after their children are renumbered,
            // because the loops above read the original values.
            c1.Index = cat2Index;
            c2.Index = cat1Index;
        }


        /// <summary>
        /// Asks the user, deletes the variable by name, rebuilds the tree and then focuses a nearby
        /// property.
        /// </summary>
        private void deleteUserProperty(CustomProperty c)
        {
            try
            {
                if (MessageBox.Show("Are you sure you want to delete variable: [" + c.Caption + "]?", "Delete Variable?", MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // After a delete, focus moves to the property that held the previous index.
                    int currentIndex = c.Index - 1;

                    BaseProperties.RemoveCustomProperty(c.Name);
                    loadBaseProperties(BaseProperties);
                    // The node is searched for in the rebuilt tree. If the lookup gives null, the
                    // following lines throw and focus is left unchanged.
                    TreeListNode t = findAndSelectNode(tvl.Nodes, BaseProperties.CustomProperty(currentIndex));
                    // A root-level result has no ParentNode, so this line throws and the selection
                    // step is skipped.
                    t.ParentNode.ExpandAll();

                    tvl.SelectNode(t);
                    tvl.FocusedNode = t;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Depth-first search for the first node of c. Record nodes match on their property only,
        /// whatever their row.
        /// </summary>
        private TreeListNode findAndSelectNode(TreeListNodes tn, CustomProperty c)
        {
            TreeListNode n = null;
            try
            {
                foreach (TreeListNode node in tn)
                {

                    if (node.Tag is CustomProperty)
                    {
                        // The Tag is typed as object, so this is a reference comparison: only the
                        // very same instance matches.
                        if (node.Tag == c)
                        {
                            n = node;
                            break;
                        }
                        else
                        {
                            if (node.HasChildren)
                            {
                                TreeListNode nn = findAndSelectNode(node.Nodes, c);
                                if (nn != null)
                                {
                                    n = nn;
                                    break;
                                }
                            }
                        }

                    }
                    else if (node.Tag is IO.ValueMatch)
                    {
                        // Record and field nodes match on any row, so the first record of the
                        // property in depth-first order is returned.
                        if (((IO.ValueMatch)node.Tag).Property == c)
                        {
                            n = node;
                            break;
                        }
                        else
                        {
                            if (node.HasChildren)
                            {
                                TreeListNode nn = findAndSelectNode(node.Nodes, c);
                                if (nn != null)
                                {
                                    n = nn;
                                    break;
                                }
                            }
                        }
                    }
                }

            }
            catch
            {
                // Any exception during the search is reported as not found.
                n = null;
            }

            return n;
        }

        /// <summary>
        /// The project whose data sources and settings this control uses.
        /// </summary>
        public Project Project
        {
            get
            {
                try
                {
                    // Falls back to the global project on first read when none was assigned.
                    if (_project == null)
                    {
                        _project = Globals.Project;
                    }

                }
                catch { }
                return _project;
            }
            set
            {
                _project = value;
            }
        }
        /// <summary>
        /// Sets and gets the property list base properties
        /// </summary>
        public BaseProperties BaseProperties
        {
            get { return bp; }
            set
            {
                try
                {
                    bp = value;
                    // Building the tree moves BoundRecordIndex and ActiveRecordIndex to each
                    // record in turn. Current values are saved before the load and restored after
                    // it.
                    bp.SaveCurrentDataValues();
                    loadBaseProperties(bp);
                    bp.RestoreCurrentDataValues();
                    // Loading into the view does not count as a user change.
                    bp.HasNewValue = false;
                }
                catch { }
            }
        }
        /// <summary>
        /// Rebuilds the whole tree from the property set: headers and their properties, top-level
        /// groups with their records and nested groups, and the "Add" entries. It ends by
        /// renumbering Index.
        /// </summary>
        private void loadBaseProperties(BaseProperties bp)
        {
            try
            {
                // Paired with EndUnboundLoad in finally, so the tree leaves update mode even when
                // building fails.
                tvl.BeginUnboundLoad();

                bp.ReIndexRealOrder();

                // The list comes from the control's BaseProperties rather than from the bp
                // argument. The argument is used for ReIndexRealOrder and for the renumbering.
                Dictionary<string, CustomProperty> lst = BaseProperties.CustomPropertiesNoBound(); // custom properties no bound          

                // currentNode is never reassigned, so headers and top-level groups are always
                // appended at the root.
                TreeListNode currentNode = null;

                // All nodes are cleared, so any node reference held from before the rebuild no
                // longer belongs to the tree.
                tvl.ClearNodes();


                // Keeps the value column at least 50 pixels wide after a rebuild.
                if (tvl.Columns[1].Width < 50)
                {
                    tvl.Columns[1].Width = 50;
                }
                // Node icons come from svgImageCollection1 and are looked up by
                // getStateImageIndex.
                tvl.SelectImageList = svgImageCollection1;
                TreeListNode currentCategory = null;

                // Flags are reset first so each property is placed in the tree at most once per
                // rebuild. Nested group loading also sets them.
                foreach (var v in lst)
                {
                    v.Value.AddedToTree = false;
                }

                foreach (var v in lst)
                {
                    // Reserved, hidden and invisible properties never appear in the tree.
                    if (!v.Value.Reserved && !v.Value.Hidden && v.Value.Visible)
                    {
                        // Nested group loading marks bound columns as added, so those columns are
                        // not shown a second time at the top level.
                        if (!v.Value.AddedToTree)
                        {
                            v.Value.AddedToTree = true;
                            switch (v.Value.Type)
                            {
                                case PropertyType.Category:
                                    // A header node opens a new section, and the properties after
                                    // it are appended under it until the next header.
                                    currentCategory = tvl.AppendNode(new object[] { v.Value.Caption }, currentNode);
                                    currentCategory.Tag = v.Value;
                                    currentCategory.ImageIndex = getStateImageIndex(v.Value);
                                    currentCategory.SelectImageIndex = currentCategory.ImageIndex;
                                    v.Value.TreeNode = currentCategory;
                                    continue;
                                case PropertyType.BoundDataSourceSelector:
                                case PropertyType.DataGroup:
                                    // Groups filtered by another data source are skipped at the
                                    // top level. They are built under each record of their parent
                                    // group in loadNestedDataGroup instead.
                                    if (String.IsNullOrEmpty(v.Value.FilterDataSourceName))
                                    {
                                        loadNestedDataGroup(v.Value, currentNode, -1);
                                    }

                                    continue;
                            }

                            // Only properties that come before the first header reach this block,
                            // since currentCategory is set once a header or this node exists.
                            if (currentCategory == null)
                            {
                                // Properties that come before any header go under a shared
                                // "Unclassified" node. Its Tag is null, so it is never edited or
                                // reindexed, and it is drawn by matching its text.
                                currentCategory = tvl.AppendNode(new object[] { "Unclassified", null }, currentNode);
                                currentCategory.ImageIndex = -1;
                                currentCategory.Tag = null;
                            }

                            TreeListNode n = tvl.AppendNode(new object[] { v.Value.Caption }, currentCategory);
                            // SetColumnNodeValue writes the property's value into column 1 of the
                            // new node.
                            IO.SetColumnNodeValue(n, 1, v.Value);
                            n.ImageIndex = getStateImageIndex(v.Value);
                            n.SelectImageIndex = n.ImageIndex;

                            n.Tag = v.Value;
                            v.Value.TreeNode = n;
                        }
                    }
                }


                // Only root-level headers are scanned here, so data groups get their "Add" entries
                // from the group loaders instead.
                foreach (TreeListNode node in tvl.Nodes)
                {
                    if (node.Tag is CustomProperty && ((CustomProperty)node.Tag).Type == PropertyType.Category)
                    {
                        // Every header gets a trailing placeholder tagged with the string "new
                        // variable". Mouse clicks, move-down and NodeSorter all recognise
                        // placeholders by that string tag.
                        TreeListNode addNew = node.Nodes.Add(new object[] { "Add Report Variable." });
                        // Icon 14 of svgImageCollection1 marks "Add" entries.
                        addNew.ImageIndex = 14;
                        addNew.SelectImageIndex = 14;
                        addNew.Tag = "new variable";
                    }
                }

                // Index is renumbered from the rebuilt tree in depth-first order. For example,
                // header 0 with children 1 and 2, then the next header 3. Tree order is the source
                // of truth after every rebuild.
                int pcnt = 0;
                foreach (TreeListNode node in tvl.Nodes)
                {
                    reindexPropertiesBasedOnNodePosition(bp, node, ref pcnt);
                }

                // BestFit sizes the caption column to its widest visible text.
                tvl.Columns[0].BestFit();
            }
            catch { }
            finally
            {
                tvl.EndUnboundLoad();
            }
        }

        /// <summary>
        /// Loads the newest record of a data group, meaning the last matching record, under
        /// parentNode. It builds that record's field nodes and its filtered child groups, and
        /// returns a node for addNewRecord to use.
        /// </summary>
        private TreeListNode loadNewestRecordToDataGroupNode(CustomProperty dataGroupProperty, TreeListNode parentNode, string matchValue)
        {
            // Returns the last field node built, or the record node itself when the group has only
            // one bound column. Placing a nested group replaces it with that group's last node.
            TreeListNode lastNodeWithValues = new TreeListNode();
            TreeListNode gnode = parentNode;
            DataSource dataGroupDataSource = Globals.Project.DataSource(dataGroupProperty.BoundDataSourceName);
            // Records are chosen by matchValue, the filter value copied into the new row, or by
            // null when the group has no filter.
            List<IO.ValueMatch> records = IO.LoadDataGroupMatchingRecords(dataGroupProperty, matchValue, true);

            // Loading with the third argument true is relied on to return at least one record. The
            // newest record is the last in the list, and an empty list throws here.
            IO.ValueMatch lastMatch = records[records.Count - 1];
            dataGroupDataSource.ActiveRecordIndex = lastMatch.RowIndex;
            // The first bound column by index is the record's title field, and its value becomes
            // the record node's caption.
            List<CustomProperty> bcp = dataGroupProperty.BoundColumnsSortByIndex;
            CustomProperty c = bcp[0];
            c.BoundRecordIndex = lastMatch.RowIndex;
            TreeListNode n = tvl.AppendNode(new object[] { c.Value }, gnode);

            int currentNodeIndex = tvl.GetNodeIndex(n);
            // The record node is appended after the group's trailing "Add new record" entry, so it
            // is moved up one place to sit just before that entry.
            tvl.SetNodeIndex(n, currentNodeIndex - 1);

            c.TreeNode = n;
            c.AddedToTree = true;
            n.ImageIndex = getStateImageIndex(c);
            n.SelectImageIndex = n.ImageIndex;
            // The record node's ValueMatch is tied to the title column, so editing the record node
            // edits that field.
            lastMatch.Property = c;
            n.Tag = lastMatch;
            lastNodeWithValues = n;
            // Every other bound column becomes a child field node of the record, showing this
            // record's value.
            foreach (CustomProperty c1 in bcp)
            {
                if (c1 != c)
                {
                    string Caption = "";
                    IO.ValueMatch isv = new IO.ValueMatch();
                    // Each field node gets its own ValueMatch for the same row, so field edits
                    // find the right record.
                    isv.RowIndex = lastMatch.RowIndex;
                    isv.DataRow = lastMatch.DataRow;
                    if (c1.Caption.Contains(":"))
                    {
                        Caption = c1.Caption.Substring(c1.Caption.IndexOf(":") + 1);
                    }
                    else
                    {
                        Caption = c1.Caption;
                    }
                    TreeListNode n1 = tvl.AppendNode(new object[] { Caption }, n);

                    // The field property points at this row before SetColumnNodeValue reads its
                    // value.
                    c1.BoundRecordIndex = isv.RowIndex;
                    IO.SetColumnNodeValue(n1, 1, c1);
                    n1.ImageIndex = getStateImageIndex(c1);
                    n1.SelectImageIndex = n1.ImageIndex;

                    isv.Value = c1.Value;
                    isv.Property = c1;
                    n1.Tag = isv;
                }
            }

            // Each record ends with its own "Add Report Variable." entry for adding fields to the
            // group.
            TreeListNode addNew = n.Nodes.Add(new object[] { "Add Report Variable." });
            addNew.ImageIndex = 14;
            addNew.SelectImageIndex = 14;
            addNew.Tag = "new variable";
            // Every data group filtered by this group's data source is loaded under the new record
            // node.
            foreach (var v in BaseProperties.CustomPropertiesNoBound())
            {
                if (v.Value.Type == CustomProperty.PropertyType.DataGroup)
                {                   
                    if (v.Value.FilterDataSourceName == dataGroupProperty.BoundDataSourceName)
                    {
                        int parentRecordIndex = lastMatch.RowIndex;
                        // A child group filtered by this group's data source gets a seed row when
                        // no record matches this parent row. The nested group therefore always
                        // shows at least one record, with ParentID and match column taken from
                        // this record.
                        if (IO.LoadDataGroupMatchingRecords(v.Value, parentRecordIndex, false).Count == 0)
                        {                          
                            DataSource filterDataSource = Globals.Project.DataSource(v.Value.BoundDataSourceName);
                            filterDataSource.AddNewBoundRow();
                            filterDataSource.dataTable.Rows[filterDataSource.ActiveRecordIndex]["ParentID"] = parentRecordIndex;
                            filterDataSource.dataTable.Rows[filterDataSource.ActiveRecordIndex][v.Value.FilterMatchColumnName] = lastMatch.Property.Value;
                        }
                        // lastNodeWithValues becomes whatever the nested group returns, which
                        // replaces the field node found earlier.
                        lastNodeWithValues = loadNestedDataGroup(v.Value, n, parentRecordIndex);

                    }
                }
            }
            return lastNodeWithValues;
        }

        /// <summary>
        /// This takes a custom property group and creates a nested tree structure that is scanned recursively for project variable values
        /// </summary>
        private TreeListNode loadNestedDataGroup(CustomProperty dataGroupProperty, TreeListNode root, int parentRecordId)
        {
            // When the group has no records this stays a detached empty node and is returned as
            // is.
            TreeListNode lastNodeWithValues = new TreeListNode();
            TreeListNode gnode = new TreeListNode();
            // The group node is appended under root, and root is null for top-level groups, so
            // those appear at the root.
            gnode = tvl.AppendNode(new object[] { dataGroupProperty.Caption }, root);
            gnode.Tag = dataGroupProperty;
            dataGroupProperty.TreeNode = gnode;
            dataGroupProperty.AddedToTree = true;
            gnode.ImageIndex = getStateImageIndex(dataGroupProperty);
            gnode.SelectImageIndex = gnode.ImageIndex;


            DataSource boundDataSource = Globals.Project.DataSource(dataGroupProperty.BoundDataSourceName);


            // Top-level groups are loaded with -1 from loadBaseProperties. Nested groups pass the
            // parent record's row index.
            List<IO.ValueMatch> records = IO.LoadDataGroupMatchingRecords(dataGroupProperty, parentRecordId, true);

            foreach (IO.ValueMatch r in records)
            {
                // The active record and BoundRecordIndex are set before reading Value, so each
                // node shows the values of its own row.
                boundDataSource.ActiveRecordIndex = r.RowIndex;
                // BoundColumnsSortByIndex is read again for each record, and the first entry
                // titles the record node.
                List<CustomProperty> bcp = dataGroupProperty.BoundColumnsSortByIndex;
                CustomProperty c = bcp[0];
                c.BoundRecordIndex = r.RowIndex;
                // The record node's caption is the title column's value for this row.
                TreeListNode n1 = tvl.AppendNode(new object[] { c.Value }, gnode);
                c.TreeNode = n1;
                c.AddedToTree = true;
                n1.ImageIndex = getStateImageIndex(c);
                n1.SelectImageIndex = n1.ImageIndex;
                // The shared ValueMatch from the record list is tied to the title property and
                // stored on the node.
                r.Property = c;
                n1.Tag = r;
                foreach (CustomProperty c1 in bcp)
                {
                    if (c1 != c)
                    {
                        // Display type, number format and unit come from the owner's property for
                        // the same bound column, so a field edits and shows like its definition.
                        CustomProperty cp = dataGroupProperty.BaseProperties.Owner.BaseProperties.CustomPropertyFromBoundColumn(c1.BoundColumnName);
                        // Type, NumberFormat and UnitString are overwritten on the bound column
                        // property each time a record is loaded.
                        c1.Type = cp.Type;
                        c1.NumberFormat = cp.NumberFormat;
                        c1.UnitString = cp.UnitString;

                        string Caption = "";
                        IO.ValueMatch isv = new IO.ValueMatch();
                        isv.RowIndex = r.RowIndex;
                        isv.DataRow = r.DataRow;
                        if (c1.Caption.Contains(":"))
                        {
                            Caption = c1.Caption.Substring(c1.Caption.IndexOf(":") + 1);
                        }
                        else
                        {
                            Caption = c1.Caption;
                        }
                        TreeListNode n = tvl.AppendNode(new object[] { Caption }, n1);

                        c1.BoundRecordIndex = isv.RowIndex;
                        IO.SetColumnNodeValue(n, 1, c1);
                        n.ImageIndex = getStateImageIndex(c1);
                        n.SelectImageIndex = n.ImageIndex;

                        isv.Value = c1.Value;
                        isv.Property = c1;

                        n.Tag = isv;
                        // After the loop, this holds the last field node built across all records.
                        lastNodeWithValues = n;
                    }
                }

                // Each record node ends with its own "Add Report Variable." entry.
                TreeListNode addNew = n1.Nodes.Add(new object[] { "Add Report Variable." });
                addNew.ImageIndex = 14;
                addNew.SelectImageIndex = 14;
                addNew.Tag = "new variable";

                foreach (var v in BaseProperties.CustomPropertiesNoBound())
                {
                    if (v.Value.Type == CustomProperty.PropertyType.DataGroup)
                    {
                        if (v.Value.FilterDataSourceName == dataGroupProperty.BoundDataSourceName)
                        {
                            int parentRecordIndex = r.RowIndex;
                            // Same seeding as in loadNewestRecordToDataGroupNode: every parent
                            // record gets at least one child record, linked by ParentId and the
                            // match column value.
                            if (IO.LoadDataGroupMatchingRecords(v.Value, parentRecordIndex, false).Count == 0)
                            {
                                DataSource filterDataSource = Globals.Project.DataSource(v.Value.BoundDataSourceName);
                                filterDataSource.AddNewBoundRow();
                                // This column is written as "ParentId" while the rest of the file
                                // uses "ParentID". DataTable column lookup falls back to a
                                // case-insensitive match when there is no exact one.
                                filterDataSource.dataTable.Rows[filterDataSource.ActiveRecordIndex]["ParentId"] = parentRecordIndex;
                                filterDataSource.dataTable.Rows[filterDataSource.ActiveRecordIndex][v.Value.FilterMatchColumnName] = r.Property.Value;
                            }

                            // Nesting follows the filter chain. For example, if Welds is filtered
                            // by Pipes and Pipes has records P1 and P2, a Welds group node is
                            // built under P1 and again under P2, each listing the rows that match
                            // its parent.
                            lastNodeWithValues = loadNestedDataGroup(v.Value, n1, parentRecordIndex);

                        }
                    }
                }
            }

            // Each group ends with an "Add new record" placeholder tagged "new record";
            // tvl_MouseClick looks for that tag.
            TreeListNode addrec = gnode.Nodes.Add(new object[] { "Add new record" });
            // Icon 17 of svgImageCollection1 marks "Add new record" entries.
            addrec.ImageIndex = 17;
            addrec.SelectImageIndex = 17;
            addrec.Tag = "new record";

            return lastNodeWithValues;
        }
        /// <summary>
        /// Numbers properties in depth-first tree order through the shared counter idx. Nodes
        /// without a property take no number. A property shown in several record nodes is numbered
        /// at each one and keeps its last number, and BoundRecordIndex ends at the row of the last
        /// node visited.
        /// </summary>
        private void reindexPropertiesBasedOnNodePosition(BaseProperties bp, TreeListNode node, ref int idx)
        {
            if (node != null)
            {
                CustomProperty tc = null;
                IO.ValueMatch isv = null;
                if (node.Tag is CustomProperty)
                {
                    tc = (CustomProperty)node.Tag;
                }
                else if (node.Tag is IO.ValueMatch)
                {
                    isv = (IO.ValueMatch)node.Tag;
                    tc = isv.Property;
                    tc.BoundRecordIndex = isv.RowIndex;
                }

                if (tc != null)
                {

                    // idx is passed by ref, so numbering carries on across sibling roots and
                    // recursive calls.
                    tc.Index = idx;

                    idx = idx + 1;
                }

            }
            if (node.HasChildren)
            {


                foreach (TreeListNode n1 in node.Nodes)
                {
                    CustomProperty c = null;
                    IO.ValueMatch isv1 = null;
                    if (n1.Tag is CustomProperty)
                    {
                        c = (CustomProperty)n1.Tag;
                    }
                    else if (n1.Tag is IO.ValueMatch)
                    {
                        isv1 = (IO.ValueMatch)n1.Tag;
                        c = isv1.Property;
                        c.BoundRecordIndex = isv1.RowIndex;
                    }

                    if (c != null)
                    {
                        // A child is numbered before its own subtree is visited.
                        c.Index = idx;
                        idx = idx + 1;
                    }

                    if (n1.HasChildren)
                    {
                        reindexPropertiesBasedOnNodePosition(bp, n1, ref idx);
                    }
                }
            }
        }
        /// <summary>
        /// Indexes into svgImageCollection1 in the order items are added there. -1 shows no image
        /// for headers.
        /// </summary>
        private int getStateImageIndex(CustomProperty c)
        {
            switch (c.Type)
            {
                case CustomProperty.PropertyType.Category:                   
                    return -1;
                case CustomProperty.PropertyType.Text:                
                    return 2;
                case CustomProperty.PropertyType.Number:                    
                    return 3;
                case CustomProperty.PropertyType.Image:                 
                    return 4;
                case CustomProperty.PropertyType.BoundDataSourceSelector:                
                case CustomProperty.PropertyType.DataGroup:
                return 15;
                case CustomProperty.PropertyType.DataGroupSelector:
                    return 18;               
                case CustomProperty.PropertyType.List:
                    return 5;                    
                // All other types, such as YesNo, Date and DateTime, use the same icon as Text.
                default:

                    return 2;
            }
        }




        /// <summary>
        /// Handles the side-panel buttons. n and c come from the first selected node and stay null
        /// when nothing is selected. Actions that need them then throw and end quietly in the
        /// catch.
        /// </summary>
        private void wuiRight_ButtonClick(object sender, DevExpress.XtraBars.Docking2010.ButtonEventArgs e)
        {
            try
            {
                TreeListNode n = null;
                CustomProperty c = null;
                if (tvl.Selection.Count > 0)
                {
                    n = tvl.Selection[0];
                    IO.ValueMatch isv = null;
                    if (n.Tag is CustomProperty)
                    {
                        c = (CustomProperty)n.Tag;
                    }
                    else if (n.Tag is IO.ValueMatch)
                    {
                        isv = (IO.ValueMatch)n.Tag;
                        c = isv.Property;
                        c.BoundRecordIndex = isv.RowIndex;
                    }

                }

                // Buttons are matched by their Properties.Tag text, the same tags that
                // wuiRightButton searches for.
                switch (e.Button.Properties.Tag)
                {
                    case "edit":
                        PropertiesFunctions pf = new PropertiesFunctions();
                        pf.EditUserProperty(c, this);
                        // The caption goes through the same colon rule as editUserProperty, so
                        // only the text after the first colon is shown.
                        string Caption = c.Caption;
                        if (c.Caption.Contains(":"))
                        {
                            Caption = c.Caption.Substring(c.Caption.IndexOf(":") + 1);
                        }
                        else
                        {
                            Caption = c.Caption;
                        }

                        // Only the caption cell is refreshed here. editUserProperty also refreshes
                        // the value and the icon.
                        n.SetValue(0, Caption);
                        break;
                    case "delete":

                        // Delete works on the focused node, not on the selection used for n and c
                        // above.
                        if (tvl.FocusedNode.Tag is IO.ValueMatch)
                        {
                            IO.ValueMatch ns = (IO.ValueMatch)tvl.FocusedNode.Tag;
                            // A selector's record node deletes its data row. Any other field node
                            // deletes the variable definition.
                            if (ns.Property.Type == CustomProperty.PropertyType.DataGroupSelector)
                            {
                                deleteActiveRecord(ns);
                            }
                            else
                            { 
                                deleteUserProperty(((IO.ValueMatch)tvl.FocusedNode.Tag).Property);
                            }
                        }
                        else if (tvl.FocusedNode.Tag is CustomProperty)
                        {
                            deleteUserProperty(c);
                        }
                        break;
                    case "addgroup":
                        // With no anchor property, the new group is added as a top-level group.
                        addGroup(n, null);
                        break;
                    case "addheader":
                        addHeader(n, c);
                        break;
                    case "addsubgroup":
                        // The selected property is the anchor. tvl_SelectionChanged enables this
                        // button only while a data group is focused.
                        addGroup(n, c);
                        break;                               
                    case "addtext":
                        addProperty(n, c);
                        break;                  
                    case "moveup":
                        // At the top of its siblings, a non-bound property swaps Index with the
                        // neighbouring non-bound property, possibly under another header. The tree
                        // is rebuilt, and the moved node is found and focused again.
                        if (n.PrevNode == null)
                        {
                            // Bound data columns are not moved beyond their first or last sibling.
                            if (!c.IsBoundDataColumnValue)
                            {
                                // This overload rebuilds the tree, so n is out of date and is
                                // looked up again by its property before focusing.
                                moveNode(c, true);
                                n = findAndSelectNode(tvl.Nodes, c);
                                n.ParentNode.Expand();
                                tvl.FocusedNode = n;
                            }
                            
                        }
                        else
                        {

                            // After a swap every index is renumbered from tree order, so the
                            // stored order matches what is shown.
                            moveNode(n, n.PrevNode);
                            int k = 0;
                            foreach (TreeListNode root in tvl.Nodes)
                            {
                                reindexPropertiesBasedOnNodePosition(bp, root, ref k);
                            }
                        }
                        break;
                    case "movedown":
                        // A following "new variable" placeholder counts as the end of the list.
                        if (n.NextNode == null || n.NextNode.Tag.ToString() == "new variable")
                        {
                            if (!c.IsBoundDataColumnValue)
                            {
                                // Moves past the last sibling by swapping with the next non-bound
                                // property below. The rebuild then places it.
                                moveNode(c, false);
                                n = findAndSelectNode(tvl.Nodes, c);
                                n.ParentNode.Expand();
                                tvl.FocusedNode = n;
                            }
                        }
                        else
                        {
                            // An ordinary move swaps with the next sibling and renumbers every
                            // root with one counter.
                            moveNode(n, n.NextNode);
                            int m = 0;
                            foreach (TreeListNode root in tvl.Nodes)
                            {
                                reindexPropertiesBasedOnNodePosition(bp, root, ref m);
                            }
                        }
                        break;
                    case "undo":
                        undo();
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Swaps Index with the nearest non-bound property above or below, then rebuilds the tree.
        /// </summary>
        private void moveNode(CustomProperty c, bool moveUp)
        {
            // Swaps c's Index with the nearest non-bound property above when moveUp is true, or
            // below when it is false, then rebuilds the tree from the property set. Example: c at
            // 4 with the neighbour above at 3 ends with c at 3 and the neighbour at 4.
            int idx = 0;
            if (moveUp)
            {
                CustomProperty nextNode = c.BaseProperties.NextPropertyNotBound(c, true);

                idx = c.Index;
                c.Index = nextNode.Index;
                nextNode.Index = idx;
            }
            else
            {
                CustomProperty nextNode = c.BaseProperties.NextPropertyNotBound(c, false);

                idx = c.Index;
                c.Index = nextNode.Index;
                nextNode.Index = idx;
            }

            loadBaseProperties(BaseProperties);
        }

        private void storeUndo()
        {
        }

        private void undo()
        {
        }


        /// <summary>
        /// After confirmation, removes every report variable data group and every user property,
        /// then rebuilds the tree.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("Are you sure you want to REMOVE ALL Project Variables?", "Remove ALL?", MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // Data groups are removed before the user properties they belong to.
                    Project.RemoveAllReportVariableDataGroups(BaseProperties);
                    BaseProperties.RemoveAllUserCustomProperties();
                    loadBaseProperties(BaseProperties);
                }
            }
            catch { }
        }

        /// <summary>
        /// Writes the property set to a file chosen by the user. The chosen filter decides which
        /// WriteToFile overload runs.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // FileName is cleared so the dialog does not suggest the previous file.
                cdlSave.FileName = "";
                cdlSave.Filter = "Report Variable Files (*.T6RVF)|*.T6RVF|T5 Property Reference Files (*.T5PRF)|*.T5PRF";
                cdlSave.Title = "Export Report Variables";
                if (cdlSave.ShowDialog() == DialogResult.OK)
                {
                    // FilterIndex is 1-based. The first filter (*.T6RVF) passes true, the second
                    // uses the default format.
                    if (cdlSave.FilterIndex == 1)
                    {
                        BaseProperties.WriteToFile(cdlSave.FileName, true);
                    }
                    else
                    {
                        BaseProperties.WriteToFile(cdlSave.FileName);
                    }
                }
            }
            catch (Exception ex)
            {
                // Export errors are reported to the user. btnOpen_Click swallows its errors
                // instead.
                MessageBox.Show(ex.Message, "Export Report Variables", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reads a property set from a file chosen by the user. The chosen filter decides which
        /// ReadFromFile overload runs, and the tree is rebuilt afterwards.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            try
            {
                cdlOpen.FileName = "";
                cdlOpen.Filter = "Report Variable Files (*.T6RVF)|*.T6RVF|T5 Property Reference Files (*.T5PRF)|*.T5PRF";
                cdlOpen.Title = "Import Report Variables";
                if (cdlOpen.ShowDialog() == DialogResult.OK)
                {
                    if (cdlOpen.FilterIndex == 1)
                    {
                        // The same 1-based filter rule applies when reading: *.T6RVF passes true.
                        BaseProperties.ReadFromFile(cdlOpen.FileName, true);
                    }
                    else
                    {
                        BaseProperties.ReadFromFile(cdlOpen.FileName);
                    }
                    // The tree is rebuilt only after a successful read, so the view matches the
                    // loaded properties.
                    loadBaseProperties(BaseProperties);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies a user's cell edit back into the property behind the node: a caption or selector
        /// value from the name column, or a value from the value column, converted by type.
        /// </summary>
        private void tvl_CellValueChanged(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
            try
            {
                // Only edits made by the user are written back. Values set from code through
                // SetValue are not copied into properties here.
                if(e.ChangedByUser)
                { 
                TreeListNode selNode = e.Node;
                CustomProperty c = null;
                IO.ValueMatch isv = null;
                if (selNode.Tag is CustomProperty)
                {
                    c = (CustomProperty)selNode.Tag;
                }
                else if (selNode.Tag is IO.ValueMatch)
                {
                    isv = (IO.ValueMatch)selNode.Tag;
                    c = isv.Property;
                    c.BoundRecordIndex = isv.RowIndex;
                }

                // The name column is detected from e.Column, while the value branch below checks
                // tvl.FocusedColumn.
                if (e.Column.Name == "colName")
                {
                    if (c.Type == CustomProperty.PropertyType.DataGroupSelector)
                    {                       
                        // For a data group selector, the name column holds the record value rather
                        // than a caption, and the record node's value is updated as well.
                        c.Value = selNode.GetValue(0).ToString();
                        if (isv != null)
                        {
                            isv.Value = c.Value;
                        }
                    }
                    else
                    {
                        // Renaming a bound field changes one shared property, so every record's
                        // copy of that field is relabelled below.
                        c.Caption = selNode.GetValue(0).ToString();
                        if (!string.IsNullOrEmpty(c.BoundDataSourceName))
                        {
                            
                            if (c.BoundParentProperty != null)
                            {
                                // Field nodes sit two levels under the group node (group, record,
                                // field). Every record's copy of this field gets the new caption.
                                foreach (TreeListNode t in c.BoundParentProperty.TreeNode.Nodes)
                                {
                                    foreach (TreeListNode t1 in t.Nodes)
                                    {
                                        if (t1.Tag is IO.ValueMatch && ((IO.ValueMatch)t1.Tag).Property == c)
                                        {
                                            t1.SetValue(0, c.Caption);
                                        }
                                    }
                                }
                            }
                            else if (c.Type == CustomProperty.PropertyType.DataGroup)
                            {
                                // Renaming a data group refreshes the whole tree from the
                                // properties.
                                updateAllNodeValues(tvl.Nodes);
                            }
                        }
                    }
                }
                else if (tvl.FocusedColumn.Name == "colValue")
                {
                    switch (c.Type)
                    {
                        // List values are saved by cmbList_SelectedIndexChanged, and selector
                        // changes by cmbDataSelector_SelectedIndexChanged, so nothing is stored
                        // here.
                        case CustomProperty.PropertyType.List:
                            break;
                        case CustomProperty.PropertyType.DataGroupSelector:
                            break;
                        case CustomProperty.PropertyType.Image:
                             // Image bytes come from the editor's context image, not from the cell
                             // value.
                             c.BinaryData = FileHandlingFunctions.ImageToByteArray(cmbImage.ContextImageOptions.Image); 
                            break;
                        case CustomProperty.PropertyType.YesNo:
                            // YesNo stores the chosen "Yes" or "No" text.
                            c.Value = selNode.GetValue(1).ToString();
                            break;
                        case CustomProperty.PropertyType.Date:
                         // Dates are stored as short-date text, and the time part is dropped.
                         c.Value = ((DateTime)selNode.GetValue(1)).Date.ToShortDateString();       
                     break;
                        case CustomProperty.PropertyType.Category:
                        default:
                            // DateTime values and all other types store the cell value's ToString,
                            // so a DateTime keeps its time part.
                            c.Value = selNode.GetValue(1).ToString();
                            break;
                    }
                }
            }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Walks the given nodes and all their descendants, rewriting each node's caption and value
        /// from its property. Nodes with null or string tags are passed over, but their children
        /// are still visited.
        /// </summary>
        private void updateAllNodeValues(TreeListNodes nl)
        {
            foreach (TreeListNode root in nl)
            {
                if (root.Tag != null)
                {
                    if (root.Tag is CustomProperty)
                    {
                        CustomProperty cp = (CustomProperty)root.Tag;
                        if (cp.Type != PropertyType.DataGroup)
                        {
                            root.SetValue(0, cp.Caption);
                            root.SetValue(1, cp.Value);
                                
                        }
                        else
                        {
                            root.SetValue(0, cp.Caption);
                        }
                    }
                    else if (root.Tag is IO.ValueMatch)
                    {
                        IO.ValueMatch isv = (IO.ValueMatch)root.Tag;
                        // The row is activated and BoundRecordIndex set before Value is read, so
                        // each node shows its own record's value.
                        Project.DataSource(isv.Property.BoundDataSourceName).ActiveRecordIndex = isv.RowIndex;
                        isv.Property.BoundRecordIndex = isv.RowIndex;
                        if (isv.Property.Type == CustomProperty.PropertyType.DataGroupSelector)
                        {
                            // Selector records show their value in the name column and leave the
                            // value column as it is.
                            root.SetValue(0, isv.Property.Value);
                        }
                        else
                        {
                            root.SetValue((0), isv.Property.Caption);
                            root.SetValue(1, isv.Property.Value);
                        }
                    }
                }

                if (root.HasChildren)
                {
                    updateAllNodeValues(root.Nodes);
                }

            }
        }

        /// <summary>
        /// Opens the data source editor for the project, then rebuilds the tree because the data
        /// may have changed.
        /// </summary>
        private void btnDbManager_Click(object sender, EventArgs e)
        {
            try
            {
                // The editor is opened through the project's first data source, so at least one
                // must exist.
                RENREDOR.Classes.Objects.DataSource ds1 = (DataSource)Project.DataSources[0];
                // The editor form is created on demand by SetupView the first time it is needed.
                if (ds1.RenderForm == null) { ds1.SetupView(); }
                RENREDOR.Forms.Editors.frmDataSourceEditorMT f = (RENREDOR.Forms.Editors.frmDataSourceEditorMT)ds1.RenderForm;
                // The editor receives the whole project, then opens on the first data source,
                // shown modally over this control.
                f.InitializeDataSources(Project);
                f.DataSource = ds1;
                f.ShowDialog(this);
                loadBaseProperties(BaseProperties);
            }
            catch { }
        }

        private void tvl_CellValueChanging(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
        }

        private void tvl_StartSorting(object sender, EventArgs e)
        {
        }

        private void tvl_EndSorting(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Saves the combo's text into the focused node's property on every selection. This covers
        /// both List and YesNo cells.
        /// </summary>
        private void cmbList_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                IO.ValueMatch isv = null;
                CustomProperty c = null;
                if (tvl.FocusedNode.Tag is CustomProperty)
                {
                    c = (CustomProperty)tvl.FocusedNode.Tag;
                }
                else if (tvl.FocusedNode.Tag is IO.ValueMatch)
                {
                    isv = (IO.ValueMatch)tvl.FocusedNode.Tag;
                    c = isv.Property;
                    // For a record or field node, the property is pointed at that row so the value
                    // goes into the right record.
                    c.BoundRecordIndex = isv.RowIndex;
                }
                c.Value = ((DevExpress.XtraEditors.ComboBoxEdit)sender).Text;
            }
            catch { }
        }

        /// <summary>
        /// Turns clicks on "Add" entries into actions: "new variable" adds a property, and "new
        /// record" adds a data group record.
        /// </summary>
        private void tvl_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // The hit test finds the node under the mouse at the click point.
                TreeListHitInfo hi = tvl.CalcHitInfo(new Point(e.X, e.Y));
                if (hi.Node != null)
                {
                    // A node with a null Tag, such as "Unclassified", throws on ToString, and the
                    // click is ignored in the catch.
                    if (hi.Node.Tag.ToString() == "new variable")
                    {
                        CustomProperty c = null;
                        // A placeholder that is the first child adds into its parent. Otherwise
                        // the variable is added after the node before the placeholder.
                        if (hi.Node == hi.Node.ParentNode.Nodes[0])
                        {
                            c = getPropertyFromNode(hi.Node.ParentNode);
                            addProperty(hi.Node.ParentNode, c);
                        }
                        else
                        {
                            c = getPropertyFromNode(hi.Node.PrevNode);
                            addProperty(hi.Node.PrevNode, c);
                        }
                    }
                    else if (hi.Node.Tag.ToString() == "new record")
                    {
                        // A "new record" placeholder's parent is the group node whose data source
                        // receives the row.
                        CustomProperty c = getPropertyFromNode(hi.Node.ParentNode);
                        // The group's property is passed to addNewRecord, and the returned node is
                        // focused when one is returned.
                        TreeListNode tn = addNewRecord(c);
                        if (tn != null)
                        {
                            tvl.FocusedNode = tn;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Custom-draws the first column only. Headers and data groups use the bold font, other
        /// property nodes, "Add" entries and "Unclassified" use the regular font, and all other
        /// cells are drawn by default.
        /// </summary>
        private void tvl_CustomDrawNodeCell(object sender, DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs e)
        {
            try
            {
                if (e.Column.AbsoluteIndex == 0)
                {
                    if (e.Node.Tag != null)
                    {
                        if (e.Node.Tag is CustomProperty)
                        {
                            CustomProperty c = (CustomProperty)e.Node.Tag;
                            if (c != null)
                            {
                                if (c.Type == CustomProperty.PropertyType.Category)
                                {
                                    e.Cache.DrawString(e.CellText, groupFont, Brushes.Black, e.Bounds, e.Appearance.GetStringFormat());
                                    // Setting Handled stops the tree from drawing the text a
                                    // second time over the custom drawing.
                                    e.Handled = true;
                                }
                                else
                                if (c.Type == CustomProperty.PropertyType.DataGroup)
                                {
                                    e.Cache.DrawString(e.CellText, groupFont, Brushes.Black, e.Bounds, e.Appearance.GetStringFormat());
                                    e.Handled = true;
                                }
                                else
                                {
                                    {
                                        e.Cache.DrawString(e.CellText, itemFont, Brushes.Black, e.Bounds, e.Appearance.GetStringFormat());
                                        e.Handled = true;
                                    }
                                }
                            }
                        }
                        else if (e.CellText.StartsWith("Add"))
                        {
                            e.Cache.DrawString(e.CellText, itemFont, Brushes.Black, e.Bounds, e.Appearance.GetStringFormat());
                            e.Handled = true;
                        }
                    }
                    else if (e.CellText == "Unclassified")
                    {
                        e.Cache.DrawString(e.CellText, itemFont, Brushes.Black, e.Bounds, e.Appearance.GetStringFormat());
                        e.Handled = true;
                    }

                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handles the image editor's buttons. The ellipsis loads a picture from disk into the
        /// focused property, and Delete clears it after asking.
        /// </summary>
        private void cmbImage_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                if (e.Button.Kind == ButtonPredefines.Ellipsis)
                {
                    // The filter admits only PNG and JPEG files.
                    cdlOpen.Filter = "All Images|*.png;*.jpeg;*.jpg";
                    cdlOpen.FileName = "";
                    if (cdlOpen.ShowDialog() == DialogResult.OK)
                    {
                        CustomProperty c = null;
                        IO.ValueMatch isv = null;
                        if (tvl.FocusedNode.Tag is CustomProperty)
                        {
                            c = (CustomProperty)tvl.FocusedNode.Tag;
                        }
                        else if (tvl.FocusedNode.Tag is IO.ValueMatch)
                        {
                            isv = (IO.ValueMatch)tvl.FocusedNode.Tag;
                            c = isv.Property;
                        }

                        Image img = new Bitmap(cdlOpen.FileName);
                        // The clone is kept in case no resize is needed. If a resize happens, the
                        // clone is simply replaced.
                        Image img1 = (Bitmap)img.Clone();

                        // Images wider or taller than 600 pixels are resized to 600 before being
                        // stored. Smaller images are stored as a clone.
                        if(img.Width > 600 || img.Height > 600)
                        {
                            ImageHandling ih = new ImageHandling();
                            // ResizeImage is given 600 as its size limit for images larger than
                            // that.
                            img1 = ih.ResizeImage(img, 600);
                        }

                        // A Bitmap built from a file keeps the file locked until it is disposed.
                        // Only the clone or resized copy is kept.
                        img.Dispose();
                        // The image is stored as bytes in BValue, and the working copy is disposed
                        // once converted.
                        c.BValue = FileHandlingFunctions.ImageToByteArray(img1);
                        img1.Dispose();
                        // The stored bytes are decoded back, so the cell shows exactly what was
                        // saved.
                        img = FileHandlingFunctions.ByteArrayToImage(c.BValue);
                        tvl.FocusedNode.SetValue(1, img);
                        // The property and the project are both marked changed. The report image
                        // is flagged as out of date because a picture it uses has changed.
                        c.HasNewValue = true;
                        _project.ReportImageUpToDate = false;
                        _project.ContentsChanged = true;
                    }
                }
                else if (e.Button.Kind == ButtonPredefines.Delete)
                {
                    if (MessageBox.Show("Are you sure you want to clear the image?", "Cleear Image?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        CustomProperty c = null;
                        IO.ValueMatch isv = null;
                        if (tvl.FocusedNode.Tag is CustomProperty)
                        {
                            c = (CustomProperty)tvl.FocusedNode.Tag;
                        }
                        else if (tvl.FocusedNode.Tag is IO.ValueMatch)
                        {
                            isv = (IO.ValueMatch)tvl.FocusedNode.Tag;
                            c = isv.Property;
                        }
                        // Clearing removes both the image bytes and the binary data, and marks the
                        // value as changed.
                        c.BValue = null;
                        c.BinaryData = null;
                        tvl.FocusedNode.SetValue(1, null);
                        // Marking the value as changed records the clear in the same way as
                        // loading a new picture.
                        c.HasNewValue = true;
                    }
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// After confirmation, replaces all variables with the defaults: the data groups are
        /// removed, the default properties are loaded and the tree is rebuilt.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("Are you sure you want to remove all the current variables and load the default variables?", "Reset Variables?", MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Project.RemoveAllReportVariableDataGroups(BaseProperties);
                    // Defaults are loaded only after the existing data groups are removed.
                    Project.LoadDefaultBaseProperties(BaseProperties);
                    loadBaseProperties(BaseProperties);
                }
            }
            catch { }

        }

        private void tvl_CustomDrawRow(object sender, DevExpress.XtraTreeList.CustomDrawRowEventArgs e)
        {
        }

        /// <summary>
        /// Removes the current record of the group named by the button's Tag property, keeps at
        /// least one record in the group, refreshes the bound rows and deletes the focused node.
        /// </summary>
        private void btnRemoveRecord_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            
            try
            {
                // The property to act on comes from the button's Tag, not from the focused node.
                CustomProperty c = (CustomProperty)btnRemoveRecord.Tag;
                if (MessageBox.Show("Do you want to remove the current item?", "Remove Current?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    DataSource boundDataSource = Globals.Project.DataSource(c.BoundParentProperty.BoundDataSourceName);

                    if (!String.IsNullOrEmpty(c.FilterDataSourceName))
                    {
                        boundDataSource.DeleteCurrentBoundRow();

                        // CurrentParentID gives -1 when there is no parent. Otherwise its value is
                        // used as a row index below.
                        int parentId = IO.CurrentParentID(c);

                        // When there is no current parent ID, a blank row with ParentID -1 is
                        // added so the group keeps a record.
                        if (parentId == -1)
                        {
                            boundDataSource.AddNewBoundRow();
                            boundDataSource.dataTable.Rows[boundDataSource.ActiveRecordIndex]["ParentID"] = parentId;
                        }
                        else
                        {
                            // The parent ID is taken as the row to make active in the bound data
                            // source.
                            boundDataSource.ActiveRecordIndex = parentId;
                        }
                    }
                    else
                    {
                        boundDataSource.DeleteCurrentBoundRow();
                        // Like the unfiltered delete in txtDataSelector_ButtonClick, this keeps at
                        // least one row in the group.
                        if (boundDataSource.dataTable.Rows.Count == 0)
                        {
                            boundDataSource.AddNewBoundRow();
                        }
                    }

                    c.BoundParentProperty.BoundRecordIndex = boundDataSource.ActiveRecordIndex;

                    IO.UpdateBoundTreeviewRows(tvl, c.BoundParentProperty);
                    // The focused node is removed after the bound rows are refreshed.
                    tvl.DeleteNode(tvl.FocusedNode);
                }
            }
            catch { }
        }

        /// <summary>
        /// Converts the project's XLS-linked variables into data groups, rebuilds the tree from the
        /// project's own property set, and confirms to the user.
        /// </summary>
        private void btnConvertXlsToMdb_Click(object sender, EventArgs e)
        {
            try
            {
                ConvertXlsLinkedList cls = new ConvertXlsLinkedList();

                cls.ConvertProject(Project);
                // The rebuild uses Project.BaseProperties, which may differ from the set assigned
                // to this control.
                loadBaseProperties(Project.BaseProperties);
                MessageBox.Show("All XLS linked variables was converted to data groups!", "XLS to MDB");
            }
            catch { }
            
        }

        private void tvl_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Ctrl+F11 reveals the database manager button, which is hidden by default.
                if (e.Control && e.KeyCode == Keys.F11)
                {
                    btnDbManager.Visible = true;
                }
            }
            catch
            {
            }
        }

    /// <summary>
    /// Comparer used by moveNode to re-sort siblings after indices are swapped. It holds no state.
    /// </summary>
    private class NodeSorter : IComparer<TreeListNode>
    {
        public NodeSorter()
        {
        }

        /// <summary>
        /// Orders sibling nodes by Index, or by BoundIndexInGroup when both belong to a bound
        /// selector. Placeholder nodes (string tags) compare equal to everything.
        /// </summary>
        public int Compare(TreeListNode x, TreeListNode y)
        {
            try
            {
                // An "Add" entry compares equal to every node, so the sort gives it no fixed place
                // relative to property nodes.
                if (x.Tag is string || y.Tag is string)
                {
                    return 0;
                }
                CustomProperty xCustomProperty;
                CustomProperty yCustomProperty;

                if (x.Tag is IO.ValueMatch)
                {
                    xCustomProperty = ((IO.ValueMatch)x.Tag).Property;
                }
                else
                {
                    // A null Tag casts to null, the property reads below then throw, and the catch
                    // returns 0, the same result as for "Add" entries.
                    xCustomProperty = (CustomProperty)x.Tag;
                }

                if (y.Tag is IO.ValueMatch)
                {
                    yCustomProperty = ((IO.ValueMatch)y.Tag).Property;
                }
                else
                {
                    yCustomProperty = (CustomProperty)y.Tag;
                }

                if (xCustomProperty.BoundSelector != null && yCustomProperty.BoundSelector != null)
                {
                    // Never returns 0 for two property nodes. Equal indices give -1, so their
                    // relative order depends on which one the sort passes as x.
                    return xCustomProperty.BoundIndexInGroup > yCustomProperty.BoundIndexInGroup ? 1 : -1;
                }
                else
                {
                    // Example: nodes at Index 3 and 5 give -1, so the node at 3 sorts first.
                    return xCustomProperty.Index > yCustomProperty.Index ? 1 : -1;
                }
            }
            catch
            {
                return 0;
            }
        }
    }
    }

}
