/*
 * Provides an editor for a project's legends: a combo box lists the legends by name and a list
 * view shows the counter and macro items of the active legend. Setting Project fills the combo
 * box. Choosing a legend in it calls loadLegend, which first writes the list view back into the
 * legend that was active and then refills the list view from the new one. Reordering happens only
 * in the list view. ApplyLegendItems makes the list view the source of truth again by rebuilding
 * the legend's base items in list order. Most methods swallow every exception in an empty catch,
 * so a failure simply stops the current step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using RENREDOR.Classes.Objects;
using RENREDOR.Classes.Objects.StructureHandling;
using RENREDOR.Forms.Editors;
using GUI;
using RENREDOR.Classes.Objects.Static;
using ListView = System.Windows.Forms.ListView;
using ListViewItem = System.Windows.Forms.ListViewItem;
using TubeProForms;

namespace TubeProUI.Forms.Backstage
{
    /// <summary>
    /// UserControl which may be added to a Tabpage object and embedded into the backstaging interface
    /// of TubePro.
    /// </summary>
    public class LegendEditorControl : UserControl
    {
        /// <summary>
        /// The active legend. ApplyLegendItems writes the list view's rows into whatever legend
        /// this field holds at the time it runs, so the list view must show this legend's items
        /// before it is applied.
        /// </summary>
        private Legend _legend;
        private Project _project;
        /// <summary>
        /// Set to true by the button handlers and after successful edits, even when a dialog was
        /// cancelled. ApplyLegendItems clears it at its start, which is why callers set it again
        /// after applying.
        /// </summary>
        public bool PendingChanges;

        /// <summary>
        /// Owns the image lists and image collection created in InitializeComponent and is disposed
        /// in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraEditors.SimpleButton btnOpen;
        private System.Windows.Forms.ImageList imlAdd;
        /// <summary>
        /// Holds the symbol images shown in the list view, keyed by item Name; LoadBaseItems clears
        /// and refills it on every reload.
        /// </summary>
        private System.Windows.Forms.ImageList imlLegend;
        /// <summary>
        /// Its FileName is also read by btnSave_Click, so the export's "Filename" property starts
        /// out as the last import path, or the designer default when nothing was imported.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog cdlOpen;
        private System.Windows.Forms.SaveFileDialog cdlSave;
        private System.Windows.Forms.ImageList imlHidden;
        /// <summary>
        /// Each row's Tag is the Counter or Macro it shows, and every item action reads that Tag.
        /// MultiSelect is off, so SelectedItems[0] is the only selected row.
        /// </summary>
        private System.Windows.Forms.ListView lvLegend;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Panel panel3;
        private DevExpress.Utils.ImageCollection imcDropDown;
        /// <summary>
        /// Vertical button panel for item actions; wuiItems_ButtonClick dispatches on each button's
        /// Tag string.
        /// </summary>
        private DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel wuiItems;
        /// <summary>
        /// Holds the legend names in project order, as filled by LoadLegendList. The
        /// SelectedIndexChanged handler loads the legend by name.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cmbLegends;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.SimpleButton btnNew;
        private DevExpress.XtraEditors.SimpleButton btnDuplicate;
        private DevExpress.XtraEditors.SimpleButton btnDelete;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.SimpleButton btnRename;

        /// <summary>
        /// Assigning the active legend applies the list view to the previous legend, loads the new
        /// legend's items and selects its name in the combo box; assigning null only performs the
        /// apply step.
        /// </summary>
        public Legend Legend
        {
            get // Get the active legend.
            {
                return _legend;
            }
            set  // Set the active legend.
            {
                try
                {
                    // Apply any config to the previous active legend.
                    if (_legend != null)
                    {
                        // This must run before _legend is replaced, because the list view still
                        // shows the old legend's rows; afterwards they would be written into the
                        // new legend.
                        ApplyLegendItems();
                    }

                    // Set the external legend as active and update the UI.
                    _legend = value;
                    if (_legend != null)
                    {
                        // Adjust the UI based on the legend settings. Userful fro import legends which will
                        // want the 'Name' value to be grayed as we want to stop them renaming the Project Variables legend only.
                        if (_legend.Name == "T45ProjectVariableLegend")
                        {
                            this._legend.BaseProperties.CustomProperty("Name", true)
                                                         .Enabled = false;
                        }

                        // Load the items into thre legend item listing.
                        LoadBaseItems();
                        // If this changes the combo selection, cmbLegends_SelectedIndexChanged
                        // runs loadLegend for the same name, which applies the just-loaded rows
                        // back to this legend and reloads them.
                        setSelectedItem(_legend.Name);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Compares each combo entry's text to name exactly. When several match, the last one stays
        /// selected. When none match, the selection is left unchanged.
        /// </summary>
        private void setSelectedItem(string name)
        {
            try
            {
                // Find the item in the legend combo box
                foreach (var v in cmbLegends.Properties.Items)
                    if (v.ToString() == name)
                        cmbLegends.SelectedItem = v;
            }
            catch { }
        }

        private IO IO = new IO();

        #region Initialisation & Global Binding

        /// <summary>
        /// No project or legend is set here; until Project is assigned, legend actions hit a null
        /// _project and end in their catch blocks.
        /// </summary>
        public LegendEditorControl()
        {
            // Initialise the UI of the control.
            InitializeComponent();
        }

        /// <summary>
        /// Active TubePro project.
        /// </summary>
        public Project Project
        {
            get { return _project; }  // Get the active project.
            set
            {
                // Set the active project and update UI to show all of its Legends.
                _project = value;
                // Assigning null leaves the combo box with whatever list it already had.
                if (_project != null)
                    LoadLegendList();
            }
        }

        /// <summary>
        /// Show the project legends.
        /// </summary>
        public void LoadLegendList()
        {
            // The combo box is cleared before _project is read, so with a null project it ends up
            // empty and the exception is swallowed.
            try
            {
                cmbLegends.Properties.Items.Clear();
                if (_project.Legends != null)
                    // Add each Legend to the list.
                    foreach (var l in _project.Legends)
                        cmbLegends.Properties.Items.Add(l.Name);
            }
            catch { }
        }

        /// <summary>
        /// When the combo list is cleared, SelectedItem becomes null and ToString throws, so
        /// nothing is loaded.
        /// </summary>
        private void cmbLegends_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Load the selected legend.
                loadLegend(cmbLegends.SelectedItem.ToString());
            }
            catch { }
        }

        #endregion

        #region Legend Level

        /// <summary>
        /// Add a new legend to the project.
        /// </summary>
        /// <param name="name">Name for the new legend.</param>
        /// <returns></returns>
        private string addNewLegend(string name)
        {
            // Returns the name on success and null when the name is taken or an exception occurs.
            // A null or empty name creates nothing and is returned unchanged.
            try
            {
                if (!string.IsNullOrEmpty(name))
                {
                    // If a legend with the given name does not exist, then create the new 
                    // legend and set it as active.
                    if (_project.Legend(name) == null)
                    {
                        // Pass null as when implemented this will define the check positions, height and
                        // width for the symbols in the legend.
                        _legend = _project.AddLegend((DataSource)null, false);
                        _legend.Name = name;

                        // Load a list of the legends, select the new one and load its base items.
                        this.LoadLegendList();  
                        // Clearing the field means the selection change below does not apply the
                        // list view, which still shows the previous legend, to either legend;
                        // loadLegend then sets _legend from the selected name. If no selection
                        // event runs, _legend stays null and LoadBaseItems ends in its catch.
                        _legend = null;  // Set the new item as the active legend
                        // Selecting the last entry relies on the new legend being last in
                        // _project.Legends.
                        cmbLegends.SelectedIndex = cmbLegends.Properties.Items.Count - 1;
                        this.LoadBaseItems();
                    }
                    else
                    {
                        // A legend with the given name exists so prompt the user and return NULL.
                        MessageBox.Show("A Legend with that name exists!. Please select another" + " name.", "Legend Exists", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return null;
                    }
                }
                return name;
            }
            catch { return null; }
        }

        /// <summary>
        /// Loads a legend by name after writing the list view into the current one.
        /// </summary>
        private void loadLegend(string name)
        {
            // Load a legend from the project by its name.
            try
            {
                if (_legend != null)
                    // Apply the current config to the existing legend.
                    ApplyLegendItems();

                // An unknown name yields null; LoadBaseItems then clears the list view and fails
                // silently on the null legend.
                _legend = _project.Legend(name);
                LoadBaseItems();
            }
            catch { }
        }

        #endregion

        #region Item Level

        /// <summary>
        /// Throws on an empty selection before any prompt, so nothing happens. SubItems[1] is the
        /// Description column, which holds the item's Caption.
        /// </summary>
        private void removeItem()
        {
            // Remove a legend item from the legend.
            try
            {
                if (MessageBox.Show("Remove the selected item: " + lvLegend.SelectedItems[0].SubItems[1].Text + "?", "Remove Item?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                    DialogResult.Yes)
                {
                    // Remove the Counter from the legend and update the UI.
                    _legend.RemoveBaseVariable((BaseVariable)lvLegend.SelectedItems[0].Tag);
                    // The legend and the list view are both updated, so no ApplyLegendItems is
                    // needed to keep them in step.
                    lvLegend.Items.Remove(lvLegend.SelectedItems[0]);
                }
            }
            catch { }
        }

        /// <summary>
        /// Wired to the list view's DoubleClick in InitializeComponent.
        /// </summary>
        private void cmdEdit_Click(object sender, EventArgs e)
        {
            // Edit the currently selected Legend item.
            editItem();
        }

        /// <summary>
        /// Opens the editor that matches the selected row's Tag type. The editor is handed the
        /// existing Counter or Macro object through its property.
        /// </summary>
        private void editItem()
        {
            // Edit the selected legend item.
            try
            {
                ListView lv = lvLegend;
                // Determine type of legend item then launch the appropriate editor for it.
                if (lv.SelectedItems[0].Tag is Counter) 
                {
                    // Get the active lisitng range/section.
                    string rsName = _legend.BaseProperties.CustomProperties["DATA SOURCE"].Value;
                    DataSource ds = null;
                    // Data source rules: either special value takes the first tube's section data
                    // source when the project layout has tubes and null otherwise; any other
                    // non-empty value is looked up as a section name; an empty value gives null.
                    // The non-short-circuit | evaluates both comparisons with the same result as
                    // ||.
                    if (rsName == "[All Tubes In Project]" | rsName == "[All on the page]") 
                    {
                        // Work out whether there are any tubes in the project, if there are then take
                        // the first one as the source of the data source.
                        if (Globals.Project.Layout.TubeCount > 0)
                            ds = Globals.Project.Layout.GetAllTubes()[0].Row.Section.DataSource;
                    } 
                    else if (!string.IsNullOrEmpty(rsName))
                        ds = Globals.Project.Section(rsName).DataSource;

                    // Launch the Counter editor dialog, passing the data source as a parameter.
                    Counter Counter = (Counter)lv.SelectedItems[0].Tag;
                    RENREDOR.Forms.Editors.frmAddCounter f = new RENREDOR.Forms.Editors.frmAddCounter(ds) { Counter = Counter };

                    // If the counter editor returns an 'OK' result then update the legend.
                    if (f.ShowDialog(this) == DialogResult.OK)
                    {
                        // Applying first saves any reordering made in the list view, because
                        // LoadBaseItems then rebuilds the rows from the legend's own order.
                        ApplyLegendItems();
                        LoadBaseItems();
                        // Set after ApplyLegendItems, which clears the flag.
                        PendingChanges = true;
                    }
                }
                else if (lv.SelectedItems[0].Tag is Macro)
                {
                    // Load the macro editor for a macro legend item.
                    Macro Macro = (Macro)lv.SelectedItems[0].Tag;
                    RENREDOR.Forms.Editors.frmAddFormula f = new RENREDOR.Forms.Editors.frmAddFormula(_legend) { Macro = Macro };

                    // If the macro editor returns an 'OK' result then update the legend.
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        ApplyLegendItems();
                        LoadBaseItems();
                        PendingChanges = true;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Update the active legend items.
        /// </summary>
        public void ApplyLegendItems()
        {
            // Rebuilds the legend from the list view. It records each item's Count by name, resets
            // the base items and re-adds every row in list order with visibility from the item's
            // BaseItem. It then restores the counts, re-registers every item, marks the report
            // image stale and, when names match, makes this legend the project's classifying
            // legend.
            try
            {
                PendingChanges = false;

                // Keep the old counts
                Dictionary<string, int> oldCounts = new Dictionary<string, int>();
                foreach (Legend.BaseItem bi in _legend.BaseItems)
                {
                    try
                    {
                        // Add throws on a repeated name; the inner catch skips it, so the first
                        // item with a given name keeps its count.
                        oldCounts.Add(bi.Item.Name, bi.Item.Count);
                    }
                    catch { }
                }

                // Reset the legend and recreate it with the new base items.
                _legend.ResetBaseItems();
                foreach (ListViewItem lvi in lvLegend.Items)
                {
                    // Determine the item type and prepare it to be included in the legend based
                    // on its associated Legend Property settings.
                    if (lvi.Tag is Counter)
                    {
                        var cnt = (Counter)lvi.Tag;
                        // This only ever sets NonClassifying to true; a counter already flagged
                        // stays flagged when the property is not "Yes".
                        if (_legend.BaseProperties.CustomProperty("Is Non-Classifying?", true).Value == "Yes")
                            cnt.NonClassifying = true;
                        _legend.AddCounter(cnt, cnt.BaseItem.Visible);
                    }
                    else
                    {
                        // Every row that is not a Counter is cast to Macro; LoadBaseItems only
                        // creates rows of those two types.
                        var mac = (Macro)lvi.Tag;
                        // Macros in the project-variable legend are always made non-classifying.
                        if (_legend.Name == "T45ProjectVariableLegend")
                            mac.NonClassifying = true;
                        _legend.AddMacro(mac, mac.BaseItem.Visible);
                    }
                }

                // Restore counts after rebuilding
                foreach (Legend.BaseItem bi in _legend.BaseItems)
                {
                    // Counts are matched by item name. For example, a counter "N1" with Count 12
                    // before the reset gets 12 again, while an item new to the legend keeps its
                    // own count.
                    if (oldCounts.ContainsKey(bi.Item.Name))
                        bi.Item.Count = oldCounts[bi.Item.Name];

                    // Each item is unregistered and registered again through a new registry
                    // instance, so edits made by the editors are compiled back in.
                    if (bi.Item.BaseType == BaseVariable.BaseTypeEnum.Macro)
                    {
                        var m = (Macro)bi.Item;
                        // Recompile the Macro to update its parametric values. Also covers legacy code
                        // which converted FormulaXXX variables into Macro ones.
                        new MacroRegistry().UnregisterStructure(m);
                        new RENREDOR.Classes.Objects.StructureHandling.MacroRegistry().RegisterStructure(m);
                    }
                    else
                    {
                        var c = (Counter)bi.Item;
                        new CounterRegistry().UnregisterStructure(c);
                        new CounterRegistry().RegisterStructure(c);
                    }

                }

                _legend.ReportImageUpToDate = false;    // Mark the report image for regeneration.

                // If the legend being processed is defined as the projects classifying legend then
                // update it and apply any changes to it.
                if (_project.ClassifyingLegend.Name == "classify_" + _legend.Name)
                {
                    // The classifying legend is recognised by name prefix: a legend "Sites"
                    // matches a classifying legend named "classify_Sites". The project's
                    // classifying legend is then replaced by this legend object.
                    _project.ClassifyingLegend = _legend;
                }
            }
            catch {}
        }

        /// <summary>
        /// Load the legend items for the active legend.
        /// </summary>
        public void LoadBaseItems()
        {
            // Refills the list view from _legend.BaseItems in the legend's order. Any reordering
            // in the list view that was not applied first is discarded.
            try
            {
                // Clear the existing items and embedded image list.
                lvLegend.Items.Clear();
                imlLegend.Images.Clear();
                // Set after the image list is cleared and before any symbol image is added.
                imlLegend.ColorDepth = ColorDepth.Depth32Bit;
                lvLegend.SmallImageList = imlLegend;

                // Loop through each base item in the legend.
                foreach (Legend.BaseItem bi in _legend.BaseItems)
                {
                    // Determine type and render with based on what it is.
                    // Macros render differently to Counters in the legend.
                    bi.Item.Symbol.UpdateShape();
                    // UpdateShape runs first so that addItem reads a current Symbol.Image and
                    // Bitmap.
                    if (bi.Item is Counter)
                        addItem((Counter)bi.Item, lvLegend);
                    else if (bi.Item is Macro)
                        addItem((Macro)bi.Item, lvLegend);
                }
            }
            catch { }
        }

        /// <summary>
        /// Adds one row for a counter. Column 0 has empty text and shows the symbol image, column 1
        /// the caption and column 2 the type label.
        /// </summary>
        private void addItem(Counter Item, ListView lv)
        {
            // Add a Counter to the target legend.
            try
            {
                // The image is keyed by item Name; a second item with the same name reuses the
                // first image. Items without an image get a row with no image key.
                if (Item.Symbol.Image != null)
                {
                    // Define the symbol to be used for the item.
                    if (!imlLegend.Images.ContainsKey(Item.Name))
                        imlLegend.Images.Add(Item.Name, Item.Symbol.Bitmap);

                    // Add the item to the legend based on whether it has a live symbol or not.
                    var newItem = new ListViewItem(new[] {"", Item.Caption, "COUNTER"}, Item.Name) { Tag = Item };
                    lv.Items.Add(newItem);
                }
                else
                {
                    var newItem = new ListViewItem(new [] { "", Item.Caption, "COUNTER" }) { Tag = Item };
                    lv.Items.Add(newItem);
                }
            }
            catch { }
        }
        
        /// <summary>
        /// Append a Macro item to the Legend.
        /// </summary>
        private void addItem(Macro Item, ListView lv)
        {
            // Add a macro to the legend.
            if (Item.Symbol.Image != null)
            {
                // This overload has no catch of its own, so an exception here ends LoadBaseItems'
                // loop and the remaining items are not shown.
                if (!imlLegend.Images.ContainsKey(Item.Name))
                    imlLegend.Images.Add(Item.Name, Item.Symbol.Bitmap);
                var newItem = new ListViewItem(new [] { "", Item.Caption, "MACRO" }, Item.Name) { Tag = Item };
                lv.Items.Add(newItem);
            }
            else
            {
                var newItem = new ListViewItem(new [] { "", Item.Caption, "MACRO" }) { Tag = Item };
                lv.Items.Add(newItem);
            }

        }

        /// <summary>
        /// Copies the selected item under a new unique name and adds it to both the legend and the
        /// project.
        /// </summary>
        private void duplicateItem()
        {
            // Duplicate the selected item in the legend.
            try
            {
                if (lvLegend.SelectedItems[0].Tag is Counter)
                {
                    // Duplicate the counter of the legend item.
                    var dupe = ((Counter)lvLegend.SelectedItems[0].Tag).Duplicate;
                    string newName = dupe.Name;

                    // Find a unique name for the duplicate by incrementing N until we get a clean one named N# e.g. N1 or N256.
                    for (int i = 1; i < 1000; i++)
                    {
                        // Tries suffixes 1 to 999 in order. For example, "Depth" with "Depth1"
                        // already in the legend becomes "Depth2". If all are taken, the copy keeps
                        // the original name. Counter names are checked against the legend only.
                        if (_legend.GetBaseItem(newName + i.ToString()) == null)
                        {
                            dupe.Name = newName + i.ToString();
                            break;
                        }
                    }

                    // Add the duplicated item and reload the legend.
                    _legend.AddCounter(dupe, true);
                    // A counter is added to the legend first and then to the project.
                    Globals.Project.AddCounter(dupe, false);
                    LoadBaseItems();
                }
                // As above but for macros.
                else if (lvLegend.SelectedItems[0].Tag is Macro)
                {
                    var dupe = ((Macro)lvLegend.SelectedItems[0].Tag).Duplicate;
                    string newName = dupe.Name;

                    // Find a unique name for the duplicate by incrementing N until we get a clean one.
                    for (int i = 1; i < 1000; i++)
                    {
                        // Macro names are checked against the project's macros, not the legend.
                        if (Globals.Project.Macro(newName + i.ToString()) == null)
                        {
                            dupe.Name = newName + i.ToString();
                            break;
                        }
                    }
                    
                    Globals.Project.AddMacro(dupe, false);
                    _legend.AddMacro(dupe, true);
                    // The list view is rebuilt from the legend, so unapplied moves made in the
                    // list view are replaced by the legend's order.
                    LoadBaseItems();
                }
            }
            catch { }
        }

        /// <summary>
        /// Moves only the list view row; the legend's order changes when ApplyLegendItems next
        /// runs.
        /// </summary>
        private void itemUp()
        {
            // Move the selected item up one position in the listing.
            try
            {
                ListViewFunctions.MoveItems(lvLegend, ListViewFunctions.MoveDirection.Up);
                // The selected index is read after the move and reselected after Focus, so the
                // moved row stays highlighted.
                int selIndx = lvLegend.SelectedIndices[0];

                PendingChanges = true;
                lvLegend.Focus();
                lvLegend.Items[selIndx].Selected = true;
            }
            catch { }
        }

        /// <summary>
        /// Overwrites the second column, normally the caption, with each row's 1-based position;
        /// three rows become "1", "2" and "3".
        /// </summary>
        private void updateProprityIndex(ListView lv)
        {
            try
            {
                var cnt = 1;
                foreach (ListViewItem lvitem in lv.Items)
                {
                    lvitem.SubItems[1].Text = cnt.ToString();
                    cnt++;
                }
            }
            catch { }
        }

        /// <summary>
        /// Mirror of itemUp for the downward direction; again only the list view changes.
        /// </summary>
        private void itemDown()
        {
            // Move the item selected in listing down one position under those below it.
            try
            {
                ListViewFunctions.MoveItems(lvLegend, ListViewFunctions.MoveDirection.Down);
                int selIndx = lvLegend.SelectedIndices[0];

                PendingChanges = true;
                lvLegend.Focus();
                lvLegend.Items[selIndx].Selected = true;
            }
            catch { }
        }

        #endregion

        #region Action Event Handlers

        /// <summary>
        /// Imports a legend file into a new project legend. On a read failure, the new legend is
        /// removed and the first legend is selected.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            // Define the save type and report/settings extension accordingly, launching the
            // dialog to load the file from disk.
            try
            {
                // Load the import dialog and define the file type and extension
                cdlOpen.Filter = "Legend Files (*.RMSLEG)|*.RMSLEG";
                cdlOpen.DefaultExt = "RMSLEG";
                cdlOpen.FileName = "";
                if (cdlOpen.ShowDialog() == DialogResult.OK)
                {
                    // Create a new legend to popualte and set it as the active one.
                    Legend = _project.AddLegend((Legend)null, true);
                    // The assignment above went through the Legend property, which applied the
                    // list view to the previously active legend and loaded the new, empty one.
                    string name = Legend.Name;  // Cache its name to restore it post import.
                    try
                    {
                        Legend.ReadFromFile(cdlOpen.FileName);
                    }
                    catch (Exception ex)
                    {
                        // Drop the unfilled legend and return to the first legend in the project.
                        _project.Legends.Remove(_legend);
                        // Clearing the field keeps the selection change below from applying the
                        // list view into the legend that was just removed.
                        _legend = null;
                        LoadLegendList();
                        MessageBox.Show("The legend could not be imported.\n" + ex.Message, "Import Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        if (cmbLegends.Properties.Items.Count > 0)
                            cmbLegends.SelectedIndex = 0;
                        return;
                    }
                    Legend.Name = name;

                    // Reregister the legend and reload the items.
                    foreach (Legend.BaseItem bi in Legend.BaseItems)
                    {
                        // The read items are registered here, before the project reloads its
                        // counters and the list view is filled.
                        if (bi.Item.BaseType == BaseVariable.BaseTypeEnum.Counter)
                            new CounterRegistry().RegisterStructure((Counter)bi.Item);
                        else if (bi.Item.BaseType == BaseVariable.BaseTypeEnum.Macro)
                            new MacroRegistry().RegisterStructure((Macro)bi.Item);
                    }
                    Globals.Project.ReloadCounters();
                    LoadBaseItems();
                    
                    // Update the control UI with the newy imported legend.
                    RegistryFunctions.SetValue(_legend.StructureName + ":Legend", cdlOpen.FileName);
                    LoadLegendList();
                    // Selecting the last entry assumes the imported legend was appended; the
                    // selection change applies and reloads it once more.
                    cmbLegends.SelectedIndex = cmbLegends.Properties.Items.Count - 1;   // Select the last added item
                }
            }
            catch { }
        }

        /// <summary>
        /// Exports the active legend after applying the list view to it. Write errors are shown to
        /// the user, and other exceptions are swallowed.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Save the open legend to a file based on the filetype selected by the user.
            try
            {
                // Define the save type and report/settings extension accordingly, launching the
                // dialog to load the file from disk.
                cdlSave.Filter = "Legend Files (*.RMSLEG)|*.RMSLEG";
                cdlSave.DefaultExt = "RMSLEG";
                // Before any import, cdlOpen.FileName still holds its designer default. If the
                // save dialog is cancelled, this value remains on the legend.
                _legend.BaseProperties.CustomProperty("Filename", true).Value = cdlOpen.FileName;
                if (cdlSave.ShowDialog() == DialogResult.OK)
                {
                    // Save the file to disk.
                    _legend.BaseProperties.CustomProperty("Filename", true).Value = cdlSave.FileName;
                    // Applying before writing makes the file contain the list view's current rows
                    // and order.
                    ApplyLegendItems();
                    try
                    {
                        _legend.WriteToFile(cdlSave.FileName);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("The legend could not be exported.\n" + ex.Message, "Export Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Removes the active legend after confirmation and makes the first remaining legend
        /// active.
        /// </summary>
        private void deleteLegend()
        {
            // Remove the active legend from the project.
            try
            {
                if (MessageBox.Show("Are you sure you want to remove the Legend: [" + _legend.Name + "]\n" + 
                                                                    "from the project?", "Remove Active Legend",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Remove the legend and load a different one marked as active.
                    _project.Legends.Remove(_legend);
                    // The Legend setter first applies the list view into the legend just removed.
                    // When no legends remain, _legend is not changed here and still points at it.
                    if (_project.Legends.Count > 0)  // If there are legends set a new one active, else switch the last ones UI off.
                        Legend = (Legend)_project.Legends[0];
                    LoadLegendList();  // Reload the legend manager with the legend list and select the first item.
                    // With an empty combo list, this step can fail and is absorbed by the catch.
                    cmbLegends.SelectedIndex = 0;
                }
            }
            catch { }
        }

        /// <summary>
        /// A cancelled or empty input does nothing; the result of addNewLegend is not used.
        /// </summary>
        private void addLegend()
        {
            // Add a new legend to the project.
            InputBoxResult result = InputBox.Show("Name for new Legend:", "Add new Legend");
            if (!string.IsNullOrEmpty(result.Text))
                addNewLegend(result.Text);
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        #endregion

        #region Macro Manager

        private void showMacroManager()
        {
            // Show the Macro Manager dialog.
            try
            {
                var frm = new frmMacroManager();
                frm.ShowDialog();
                // Reloads from the legend after the manager closes, so unapplied list view moves
                // are discarded.
                LoadBaseItems();
            }
            catch { }
        }

        #endregion
        
        /// <summary>
        /// The add dialog's flags are checked in order (new counter, new macro, then selected
        /// items), and only the first set flag is acted on.
        /// </summary>
        private void addCounter()
        {
            // Add a Counter to the legend.
            try
            {
                frmAddLegendItem f = new frmAddLegendItem();
                f.Legend = this._legend;

                if (f.ShowDialog() == DialogResult.OK)
                {
                    // Create a new Counter to the project and legend.
                    if (f.AddNewCounter)
                        addNewCounter();
                    else if (f.AddNewMacro)
                        addNewMacro();
                    else if (f.AddNewSelected)
                        addNewSelected(f.SelectedItems);

                    PendingChanges = true;
                }
            }
            catch { }
        }

        /// <summary>
        /// Has no catch, so exceptions reach addCounter's catch. The data source is chosen by the
        /// same rules as in editItem.
        /// </summary>
        private void addNewCounter()
        {
            // Create a new Counter for the active project.
            string rsName = _legend.BaseProperties.CustomProperties["DATA SOURCE"].Value;
            DataSource ds = null;
            if (rsName == "[All Tubes In Project]" | rsName == "[All on the page]")
            {
                // Work out whether there are any tubes in the project, if there are then take
                // the first one as the source of the data source.
                if (Globals.Project.Layout.TubeCount > 0)
                    ds = Globals.Project.Layout.GetAllTubes()[0].Row.Section.DataSource;
            }
            else if (!string.IsNullOrEmpty(rsName))
                ds = Globals.Project.Section(rsName).DataSource;

            // Launch the Counter editor dialog, passing the data source as a parameter.
            var frm = new frmAddCounter(ds);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // If the Counter editor was OK'ed then add the new Counter to the project and legend.
                Globals.Project.AddCounter(frm.Counter, true);
                _legend.AddCounter(frm.Counter, true);
                LoadBaseItems();
            }
        }

        /// <summary>
        /// The new macro is added to the project with false and to the legend with true, the
        /// reverse of addNewCounter's project call.
        /// </summary>
        private void addNewMacro()
        {
            // Create a new macro item for the legend.
            try
            {
                var frm = new frmAddFormula();
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    Globals.Project.AddMacro(frm.Macro, false);
                    _legend.AddMacro(frm.Macro, true);
                    LoadBaseItems();
                }
            }
            catch { }
        }

        /// <summary>
        /// Syncs the legend with the dialog's selection in two passes. First it adds selected items
        /// missing from the list view. Then it removes list-view counters that are no longer
        /// selected. Macros are never removed. Example: rows A, B (counters) and M (macro) with
        /// selection B, C give C added, A removed, M kept.
        /// </summary>
        private void addNewSelected(List<BaseVariable> items)
        {
            try
            {
                // Add new legend items to the legend.
                foreach (BaseVariable bv in items)
                {
                    // Check into the selection items from the site manager to ensure that each one is
                    // not already added to the legend. If not present then add.
                    bool found = false;
                    foreach (ListViewItem lvi in lvLegend.Items)
                    {
                        // Presence is decided by Name against the list view rows, which still hold
                        // the pre-call items until LoadBaseItems runs.
                        if (((BaseVariable)lvi.Tag).Name == bv.Name)
                        {
                            found = true;
                            break;
                        }
                    }

                    // Add the item to the legend if not already present.
                    if (!found)
                    {
                        if (bv is Counter)
                            _legend.AddCounter((Counter)bv, true);
                        else if (bv is Macro)
                            _legend.AddMacro((Macro)bv, true);
                    }
                }

                // Update the legend.
                List<BaseVariable> itemsToBeRemoved = new List<BaseVariable>();
                // Because the list view has not been reloaded yet, items added in the first pass
                // are not considered here.
                foreach (ListViewItem lvi in lvLegend.Items)
                {
                    var command = (BaseVariable)lvi.Tag;
                    if (command is Counter)
                    {
                        // Check whether the item is in the selected list and flag it for removal if not.
                        // Basically this occurs when items are 'un checked' inside the site manager GUI.
                        bool found = true;
                        foreach (BaseVariable bv in items)
                        {
                            if (command.Name == bv.Name)
                            {
                                found = false; break;
                            }
                        }

                        // Here found is true when the counter was not in the selection, so those
                        // counters are the ones collected for removal.
                        if (found) 
                            itemsToBeRemoved.Add(command);
                    }
                }

                // Remove the selected items defined to be removed.
                foreach (BaseVariable bv in itemsToBeRemoved)
                    _legend.BaseItems.Remove(bv.BaseItem);

                // Reload the legend and its items.
                LoadBaseItems();
            }
            catch 
            {}
        }

        /// <summary>
        /// Copies the active legend under a new unique name and makes the copy active.
        /// </summary>
        private void duplicateLegend()
        {
            // Clone/duplicate the selected legend in the project.
            try
            {
                InputBoxResult result = InputBox.Show("Name for duplicate:", "Duplicate Legend", _legend.Name);
                if (!string.IsNullOrEmpty(result.Text))
                {
                    // If a legend with the given name does not exist, then create the new
                    // legend and set it as active.
                    if (_project.Legend(result.Text) == null)
                    {
                        // Create the new legend from the original.
                        var leg = _project.CloneLegend(_legend);
                        
                        // Add the new legend to the project and select it.
                        _legend = _project.AddLegend(leg, true);

                        _legend.Name = result.Text;
                        
                        // Load the list of legends and select the new one.
                        LoadLegendList();
                        // _legend already points at the copy, so the selection change applies the
                        // list view, which still shows the original's rows, to the copy rather
                        // than to the original.
                        cmbLegends.SelectedIndex = cmbLegends.Properties.Items.Count - 1;

                        LoadBaseItems();
                    }
                    else
                        MessageBox.Show("A Legend with that name exists!. Please select another name.", "Legend Exists", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch
            { }
        }

        private void renameLegend()
        {
            // Rename the active legend.
            try
            {
                InputBoxResult result = InputBox.Show("Name for legend:", "Rename Legend", _legend.Name);
                // The lookup also matches the legend's current name, so renaming to the same name
                // shows the "exists" message.
                if (!string.IsNullOrEmpty(result.Text))
                {
                    // If a legend with the name doesnt exist then rename the legend and update the UI accordingly,
                    // else inform the user that the key exits.
                    if (_project.Legend(result.Text) == null)
                    {
                        _legend.Name = result.Text;

                        // Reload the legend and its iems and refresh the UI to show the renamed legend.
                        LoadLegendList();

                        // Selecting the renamed entry triggers loadLegend, which applies the list
                        // view to this legend and reloads it.
                        cmbLegends.SelectedItem = _legend.Name;
                        LoadBaseItems();
                    }
                    else
                        MessageBox.Show("A Legend with that name exists!. Please select another name.", "Legend Exists", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch
            { }
        }

        private void cmbLegends_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
        }

        /// <summary>
        /// The Tag strings match those given to the buttons in InitializeComponent. An unknown tag
        /// does nothing, but the flag is still set.
        /// </summary>
        private void wuiItems_ButtonClick(object sender, ButtonEventArgs e)
        {
            // Perform the action associated with the button that was pressed in the wuiPanel
            // which defines the ordering and modification of legend items.
            try
            {
                switch (e.Button.Properties.Tag.ToString())
                {
                    case "add":
                        addCounter();
                        break;
                    case "remove":
                        removeItem();
                        break;
                    case "edit":
                        editItem();
                        break;
                    case "duplicate":
                        duplicateItem();
                        break;
                    case "up":
                        itemUp();
                        break;
                    case "down":
                        itemDown();
                        break;
                    case "manager":
                        showMacroManager();
                        break;
                }

                // Set after every button, even when the action was cancelled or failed inside its
                // catch.
                PendingChanges = true;
            }
            catch { }
        }

        #region Actions applied to the legend via the UI

        // The legend actions pass the call into another method as some of them
        // are actionable on their own.
        private void btnNew_Click(object sender, EventArgs e)
        {
            // The flag is set whether or not a legend was actually added.
            addLegend();
            PendingChanges = true;
        }

        private void btnDuplicate_Click(object sender, EventArgs e)
        {
            this.duplicateLegend();
            PendingChanges = true;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            this.deleteLegend();
            PendingChanges = true;
        }

        #endregion

        /// <summary>
        /// This button is hidden in InitializeComponent; the panel's "manager" button opens the
        /// same dialog.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            this.showMacroManager();
            PendingChanges = true;
        }

        private void btnRename_Click(object sender, EventArgs e)
        {
            this.renameLegend();
            PendingChanges = true;
        }

        /// <summary>
        /// Disposing the container also disposes the image lists and image collection it owns.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a two-column table with a 70-pixel button panel on the left and
        /// content on the right. Its rows are an 88-pixel toolbar of legend buttons, a 20-pixel
        /// label, a 30-pixel legend combo box, the list view filling the rest and a 64-pixel help
        /// label. It also wires the click, double-click and selection events to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LegendEditorControl));
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions3 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject12 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions windowsUIButtonImageOptions1 = new DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions();
            DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions windowsUIButtonImageOptions2 = new DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions();
            DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions windowsUIButtonImageOptions3 = new DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions();
            DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions windowsUIButtonImageOptions4 = new DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions();
            DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions windowsUIButtonImageOptions5 = new DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions();
            DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions windowsUIButtonImageOptions6 = new DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions();
            DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions windowsUIButtonImageOptions7 = new DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.lvLegend = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cmbLegends = new DevExpress.XtraEditors.ComboBoxEdit();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnRename = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.btnDelete = new DevExpress.XtraEditors.SimpleButton();
            this.btnDuplicate = new DevExpress.XtraEditors.SimpleButton();
            this.btnNew = new DevExpress.XtraEditors.SimpleButton();
            this.btnOpen = new DevExpress.XtraEditors.SimpleButton();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.wuiItems = new DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel();
            this.imcDropDown = new DevExpress.Utils.ImageCollection(this.components);
            this.imlAdd = new System.Windows.Forms.ImageList(this.components);
            this.imlLegend = new System.Windows.Forms.ImageList(this.components);
            this.cdlOpen = new System.Windows.Forms.OpenFileDialog();
            this.cdlSave = new System.Windows.Forms.SaveFileDialog();
            this.imlHidden = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLegends.Properties)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imcDropDown)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.groupControl1.Appearance.Options.UseBackColor = true;
            this.groupControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.groupControl1.Controls.Add(this.tableLayoutPanel2);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Padding = new System.Windows.Forms.Padding(8);
            this.groupControl1.Size = new System.Drawing.Size(865, 559);
            this.groupControl1.TabIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.labelControl2, 1, 4);
            this.tableLayoutPanel2.Controls.Add(this.labelControl1, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.lvLegend, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.panel2, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.panel3, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.wuiItems, 0, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(8, 8);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 5;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 88F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 64F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(849, 543);
            this.tableLayoutPanel2.TabIndex = 3;
            // 
            // labelControl2
            // 
            this.labelControl2.AllowHtmlString = true;
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl2.Location = new System.Drawing.Point(73, 482);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(670, 58);
            this.labelControl2.TabIndex = 1;
            this.labelControl2.Text = resources.GetString("labelControl2.Text");
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(73, 91);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(46, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Legends:";
            // 
            // lvLegend
            // 
            this.lvLegend.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.lvLegend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvLegend.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.lvLegend.FullRowSelect = true;
            this.lvLegend.GridLines = true;
            this.lvLegend.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvLegend.HideSelection = false;
            this.lvLegend.Location = new System.Drawing.Point(73, 141);
            this.lvLegend.MultiSelect = false;
            this.lvLegend.Name = "lvLegend";
            this.lvLegend.Size = new System.Drawing.Size(773, 335);
            this.lvLegend.TabIndex = 24;
            this.lvLegend.UseCompatibleStateImageBehavior = false;
            this.lvLegend.View = System.Windows.Forms.View.Details;
            this.lvLegend.DoubleClick += new System.EventHandler(this.cmdEdit_Click);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Symbol";
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Description";
            this.columnHeader2.Width = 200;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Type";
            this.columnHeader3.Width = 105;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cmbLegends);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(73, 111);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(773, 24);
            this.panel2.TabIndex = 23;
            // 
            // cmbLegends
            // 
            this.cmbLegends.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbLegends.Location = new System.Drawing.Point(0, 0);
            this.cmbLegends.Name = "cmbLegends";
            this.cmbLegends.Properties.Appearance.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.cmbLegends.Properties.Appearance.Options.UseForeColor = true;
            editorButtonImageOptions1.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            editorButtonImageOptions1.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("editorButtonImageOptions1.SvgImage")));
            editorButtonImageOptions1.SvgImageSize = new System.Drawing.Size(16, 16);
            editorButtonImageOptions2.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            editorButtonImageOptions2.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("editorButtonImageOptions2.SvgImage")));
            editorButtonImageOptions2.SvgImageSize = new System.Drawing.Size(16, 16);
            editorButtonImageOptions3.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            editorButtonImageOptions3.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("editorButtonImageOptions3.SvgImage")));
            editorButtonImageOptions3.SvgImageSize = new System.Drawing.Size(16, 16);
            this.cmbLegends.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "New", -1, true, false, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", "new", null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Duplicate", -1, true, false, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", "duplicate", null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Delete", -1, true, false, false, editorButtonImageOptions3, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, "", "delete", null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.cmbLegends.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbLegends.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cmbLegends_ButtonClick);
            this.cmbLegends.Size = new System.Drawing.Size(773, 20);
            this.cmbLegends.TabIndex = 16;
            this.cmbLegends.SelectedIndexChanged += new System.EventHandler(this.cmbLegends_SelectedIndexChanged);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnRename);
            this.panel3.Controls.Add(this.simpleButton1);
            this.panel3.Controls.Add(this.btnDelete);
            this.panel3.Controls.Add(this.btnDuplicate);
            this.panel3.Controls.Add(this.btnNew);
            this.panel3.Controls.Add(this.btnOpen);
            this.panel3.Controls.Add(this.btnSave);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(73, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(773, 82);
            this.panel3.TabIndex = 25;
            // 
            // btnRename
            // 
            this.btnRename.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.btnRename.Appearance.Options.UseBackColor = true;
            this.btnRename.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.btnRename.ImageOptions.SvgImage = global::TubeProUI.Properties.Resources.editnames5;
            this.btnRename.Location = new System.Drawing.Point(338, 3);
            this.btnRename.Name = "btnRename";
            this.btnRename.Size = new System.Drawing.Size(75, 75);
            this.btnRename.TabIndex = 16;
            this.btnRename.Text = "Rename";
            this.btnRename.ToolTip = "Rename the Current Legend";
            this.btnRename.Click += new System.EventHandler(this.btnRename_Click);
            // 
            // simpleButton1
            // 
            this.simpleButton1.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this.simpleButton1.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.simpleButton1.Appearance.Options.UseBackColor = true;
            this.simpleButton1.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.simpleButton1.ImageOptions.SvgImage = global::TubeProUI.Properties.Resources.managerules;
            this.simpleButton1.Location = new System.Drawing.Point(592, 3);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(75, 75);
            this.simpleButton1.TabIndex = 15;
            this.simpleButton1.Text = "Macro<p>Manager";
            this.simpleButton1.ToolTip = "Show the Macro Manager";
            this.simpleButton1.Visible = false;
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.btnDelete.Appearance.Options.UseBackColor = true;
            this.btnDelete.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.btnDelete.ImageOptions.SvgImage = global::TubeProUI.Properties.Resources.snapdeletelist3;
            this.btnDelete.Location = new System.Drawing.Point(450, 3);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 75);
            this.btnDelete.TabIndex = 14;
            this.btnDelete.Text = "Remove";
            this.btnDelete.ToolTip = "Remove the active legend from the project";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnDuplicate
            // 
            this.btnDuplicate.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.btnDuplicate.Appearance.Options.UseBackColor = true;
            this.btnDuplicate.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.btnDuplicate.ImageOptions.SvgImage = global::TubeProUI.Properties.Resources.multipledocuments;
            this.btnDuplicate.Location = new System.Drawing.Point(257, 3);
            this.btnDuplicate.Name = "btnDuplicate";
            this.btnDuplicate.Size = new System.Drawing.Size(75, 75);
            this.btnDuplicate.TabIndex = 13;
            this.btnDuplicate.Text = "&Duplicate";
            this.btnDuplicate.ToolTip = "Duplicate the active legend";
            this.btnDuplicate.Click += new System.EventHandler(this.btnDuplicate_Click);
            // 
            // btnNew
            // 
            this.btnNew.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.btnNew.Appearance.Options.UseBackColor = true;
            this.btnNew.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.btnNew.ImageOptions.SvgImage = global::TubeProUI.Properties.Resources.new3;
            this.btnNew.Location = new System.Drawing.Point(176, 3);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(75, 75);
            this.btnNew.TabIndex = 12;
            this.btnNew.Text = "&New";
            this.btnNew.ToolTip = "Add a new legend to the project";
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.btnOpen.Appearance.Options.UseBackColor = true;
            this.btnOpen.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.btnOpen.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("btnOpen.ImageOptions.SvgImage")));
            this.btnOpen.Location = new System.Drawing.Point(5, 3);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(75, 75);
            this.btnOpen.TabIndex = 10;
            this.btnOpen.Text = "&Import";
            this.btnOpen.ToolTip = "Import an existing legend from a file.";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnSave
            // 
            this.btnSave.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.btnSave.Appearance.Options.UseBackColor = true;
            this.btnSave.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.btnSave.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("btnSave.ImageOptions.SvgImage")));
            this.btnSave.Location = new System.Drawing.Point(86, 3);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 75);
            this.btnSave.TabIndex = 11;
            this.btnSave.Text = "E&xport";
            this.btnSave.ToolTip = "Export the active legend to a file.";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // wuiItems
            // 
            this.wuiItems.AllowGlyphSkinning = false;
            this.wuiItems.AllowHtmlDraw = true;
            this.wuiItems.AppearanceButton.Hovered.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.wuiItems.AppearanceButton.Hovered.Options.UseFont = true;
            this.wuiItems.AppearanceButton.Hovered.Options.UseTextOptions = true;
            this.wuiItems.AppearanceButton.Hovered.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.wuiItems.AppearanceButton.Normal.Options.UseTextOptions = true;
            this.wuiItems.AppearanceButton.Normal.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.wuiItems.AppearanceButton.Pressed.Options.UseTextOptions = true;
            this.wuiItems.AppearanceButton.Pressed.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            windowsUIButtonImageOptions1.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("windowsUIButtonImageOptions1.SvgImage")));
            windowsUIButtonImageOptions1.SvgImageSize = new System.Drawing.Size(24, 24);
            windowsUIButtonImageOptions2.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("windowsUIButtonImageOptions2.SvgImage")));
            windowsUIButtonImageOptions2.SvgImageSize = new System.Drawing.Size(24, 24);
            windowsUIButtonImageOptions3.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("windowsUIButtonImageOptions3.SvgImage")));
            windowsUIButtonImageOptions3.SvgImageSize = new System.Drawing.Size(24, 24);
            windowsUIButtonImageOptions4.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("windowsUIButtonImageOptions4.SvgImage")));
            windowsUIButtonImageOptions4.SvgImageSize = new System.Drawing.Size(24, 24);
            windowsUIButtonImageOptions5.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("windowsUIButtonImageOptions5.SvgImage")));
            windowsUIButtonImageOptions5.SvgImageSize = new System.Drawing.Size(24, 24);
            windowsUIButtonImageOptions6.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("windowsUIButtonImageOptions6.SvgImage")));
            windowsUIButtonImageOptions6.SvgImageSize = new System.Drawing.Size(24, 24);
            windowsUIButtonImageOptions7.SvgImage = global::TubeProUI.Properties.Resources.pivottable;
            windowsUIButtonImageOptions7.SvgImageSize = new System.Drawing.Size(24, 24);
            this.wuiItems.Buttons.AddRange(new DevExpress.XtraEditors.ButtonPanel.IBaseButton[] {
            new DevExpress.XtraBars.Docking2010.WindowsUIButton("Add", true, windowsUIButtonImageOptions1, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "Add a new legend item", -1, true, null, true, false, true, "add", -1, false),
            new DevExpress.XtraBars.Docking2010.WindowsUIButton("Duplicate", true, windowsUIButtonImageOptions2, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "Duplicate selected legend item", -1, true, null, true, false, true, "duplicate", -1, false),
            new DevExpress.XtraBars.Docking2010.WindowsUISeparator(),
            new DevExpress.XtraBars.Docking2010.WindowsUIButton("Move<p>Up", true, windowsUIButtonImageOptions3, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "Move selected item up", -1, true, null, true, false, true, "up", -1, false),
            new DevExpress.XtraBars.Docking2010.WindowsUIButton("Move<p>Down", true, windowsUIButtonImageOptions4, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "Move selected item down", -1, true, null, true, false, true, "down", -1, false),
            new DevExpress.XtraBars.Docking2010.WindowsUISeparator(),
            new DevExpress.XtraBars.Docking2010.WindowsUIButton("Edit", true, windowsUIButtonImageOptions5, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "Edit selected legend item", -1, true, null, true, false, true, "edit", -1, false),
            new DevExpress.XtraBars.Docking2010.WindowsUIButton("Delete", true, windowsUIButtonImageOptions6, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "Remove selected legend item", -1, true, null, true, false, true, "remove", -1, false),
            new DevExpress.XtraBars.Docking2010.WindowsUISeparator(((System.Drawing.Image)(null)), false, -1),
            new DevExpress.XtraBars.Docking2010.WindowsUIButton("Macro<p>Manager", true, windowsUIButtonImageOptions7, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "Launch the Macro Manager", -1, true, null, true, false, false, "manager", -1, false)});
            this.wuiItems.ContentAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.wuiItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wuiItems.Location = new System.Drawing.Point(3, 91);
            this.wuiItems.Name = "wuiItems";
            this.wuiItems.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.tableLayoutPanel2.SetRowSpan(this.wuiItems, 4);
            this.wuiItems.Size = new System.Drawing.Size(64, 449);
            this.wuiItems.TabIndex = 40;
            this.wuiItems.Text = "windowsUIButtonPanel1";
            this.wuiItems.UseButtonBackgroundImages = false;
            this.wuiItems.ButtonClick += new DevExpress.XtraBars.Docking2010.ButtonEventHandler(this.wuiItems_ButtonClick);
            // 
            // imcDropDown
            // 
            this.imcDropDown.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imcDropDown.ImageStream")));
            this.imcDropDown.Images.SetKeyName(0, "delete_16x16.png");
            // 
            // imlAdd
            // 
            this.imlAdd.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imlAdd.ImageSize = new System.Drawing.Size(24, 24);
            this.imlAdd.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // imlLegend
            // 
            this.imlLegend.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imlLegend.ImageSize = new System.Drawing.Size(16, 16);
            this.imlLegend.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // cdlOpen
            // 
            this.cdlOpen.FileName = "openFileDialog1";
            // 
            // imlHidden
            // 
            this.imlHidden.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imlHidden.ImageSize = new System.Drawing.Size(16, 16);
            this.imlHidden.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // LegendEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.groupControl1);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "LegendEditorControl";
            this.Size = new System.Drawing.Size(865, 559);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbLegends.Properties)).EndInit();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imcDropDown)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
