/*
 * Edits one legend, shown to the user as a "Result Table", in a dialog. The vertical grid holds
 * the legend's base properties, and lvLegend and lvHidden hold its counters and macros, split by
 * each item's NonClassifying flag. Assigning the Legend property fills the grid, both lists and
 * the add popup. Edits made in the lists stay there until applyLegendItems rebuilds the legend's
 * base items from the checked rows; OK, Save, the preview and the add and edit dialogs each call
 * it. The selected tab decides which list Up, Down, Remove, Edit and the add popup act on.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;
using GUI;
using GUI.Reporting;
using RENREDOR.Classes.Objects;
using RENREDOR.Classes.Objects.Static;
using RENREDOR.Classes.Objects.StructureHandling;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TubeProUI.DataSources;
using TubeProUI.DataSources.Forms.LegendEditor;
using TubeProUI;
using RENREDOR.TubePro.Classes;

namespace RENREDOR.Forms.Editors {
    public partial class frmLegendEditor : XtraForm {
        /// <summary>
        /// Null until the Legend property is set. Almost every handler reads it inside a try block
        /// with an empty catch, so before then those handlers quietly do nothing.
        /// </summary>
        private Legend _legend;

        /// <summary>
        /// The CustomProperty of the grid row that last took focus, set in pr_MainLoadVRow.
        /// txtButton_Click and vgrMain_CellValueChanged switch on its Name, so they rely on the row
        /// having been focused before its editor fires.
        /// </summary>
        private CustomProperty activeProp;

        /// <summary>
        /// Set only by btnNew_Click and never cleared afterwards. While it is true, Cancel removes
        /// the current Legend from the project's legend list.
        /// </summary>
        private bool newLegendAdded;

        /// <summary>
        /// One instance lives as long as the form and serves every grid load and collect call
        /// below, all of which pass 0 as the index.
        /// </summary>
        private IO IO = new IO();
        /// <summary>
        /// Only builds the controls. The form stays empty until Legend is assigned, because
        /// frmLegendEditor_Load does nothing.
        /// </summary>
        public frmLegendEditor() => InitializeComponent();

        /// <summary>
        /// Only EditorRow rows get an editor. Any other row type is skipped.
        /// </summary>
        private void vgrMain_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e) {
            try {
                if (e.Row is EditorRow) {
                    EditorRow row = (EditorRow)e.Row;
                    pr_MainLoadVRow(row);
                }
            } catch { }
        }

        /// <summary>
        /// Calls IO.CollectActiveScreen on the grid first, then stores the row's Tag as activeProp
        /// and picks a RowEdit repository item by the property's Type. List properties are further
        /// split by Name. If the Tag is not a CustomProperty, the cast throws and the catch leaves
        /// the row's editor unchanged.
        /// </summary>
        private void pr_MainLoadVRow(EditorRow pr) {
            try {
                IO.CollectActiveScreen(vgrMain, 0);
                CustomProperty tag = (CustomProperty)pr.Tag;
                activeProp = tag;
                switch (tag.Type) {
                    case CustomProperty.PropertyType.List: {
                            switch (tag.Name) {
                                // Lists the project's active data structures. The next two cases
                                // read this property's current value from the legend, so their
                                // choices follow whichever structure is selected.
                                case "Data Structure": {
                                        var repositoryItemComboBox = new RepositoryItemComboBox();
                                        repositoryItemComboBox.Items.AddRange(Globals.Project.ListActiveDataStructures());
                                        repositoryItemComboBox.Tag = tag;
                                        pr.Properties.RowEdit = repositoryItemComboBox;
                                        break;
                                    }
                                // Offers the columns of the structure named in the legend's "Data
                                // Structure" property. For example, if that property names
                                // structure X, only X's columns appear.
                                case "Max Defect Sorting Column": {
                                        var repositoryItemComboBox = new RepositoryItemComboBox();
                                        repositoryItemComboBox.Items.AddRange(Globals.Project.ListDataStructureColumns(_legend.BaseProperties.CustomProperty("Data Structure").Value));
                                        repositoryItemComboBox.Tag = tag;
                                        pr.Properties.RowEdit = repositoryItemComboBox;
                                        break;
                                    }
                                // The item list comes from IO.loadRowDataSourceListItems, which
                                // receives the legend's selected data structure.
                                case "Data Source": {
                                        RepositoryItemComboBox repositoryItemComboBox = IO.loadRowDataSourceListItems(tag, pr, _legend.BaseProperties.CustomProperty("Data Structure").Value);
                                        repositoryItemComboBox.Tag = tag;
                                        pr.Properties.RowEdit = repositoryItemComboBox;
                                        break;
                                    }
                                case "Inspection": {
                                        var repositoryItemComboBox = new RepositoryItemComboBox();
                                        // "[Active]" is always the first choice, followed by each
                                        // inspection name in the layout's order.
                                        repositoryItemComboBox.Items.Add("[Active]");
                                        foreach (Inspection inspection in Globals.Project.Layout.Inspections)
                                            repositoryItemComboBox.Items.Add(inspection.InspectionName);
                                        repositoryItemComboBox.Tag = tag;
                                        pr.Properties.RowEdit = repositoryItemComboBox;
                                        break;
                                    }
                                // Any other list property gets its items from IO.loadRowListItems.
                                default: {
                                        RepositoryItemComboBox repositoryItemComboBox = IO.loadRowListItems(tag, pr);
                                        repositoryItemComboBox.Tag = tag;
                                        pr.Properties.RowEdit = repositoryItemComboBox;
                                        break;
                                    }
                            }
                            break;
                        }
                    case CustomProperty.PropertyType.Color: {
                            // The test below is true only when ReadOnly is exactly true. If
                            // ReadOnly is false or null, the row gets an editor. The Number, Font
                            // and Text cases repeat the same test.
                            bool? readOnly = pr.Properties.ReadOnly;
                            bool trueValue = true;
                            if (!(readOnly.GetValueOrDefault() == trueValue & readOnly.HasValue)) {
                                // The colour picker shows and accepts its value as hex text.
                                pr.Properties.RowEdit = new RepositoryItemColorPickEdit() { ColorText = DevExpress.XtraEditors.Controls.ColorText.Hex };
                                break;
                            }

                            break;
                        }
                    case CustomProperty.PropertyType.Number: {
                            bool? readOnly = pr.Properties.ReadOnly;
                            bool trueValue = true;
                            if (!(readOnly.GetValueOrDefault() == trueValue & readOnly.HasValue)) {
                                RepositoryItemTextEdit repositoryItemTextEdit1 = new RepositoryItemTextEdit();
                                // A numeric mask limits typing to numbers.
                                repositoryItemTextEdit1.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                                pr.Properties.RowEdit = repositoryItemTextEdit1;
                                break;
                            }
                            break;
                        }
                    case CustomProperty.PropertyType.Font: {
                            bool? readOnly = pr.Properties.ReadOnly;
                            bool trueValue = true;
                            if (!(readOnly.GetValueOrDefault() == trueValue & readOnly.HasValue)) {
                                pr.Properties.RowEdit = new RepositoryItemFontEdit();

                                break;
                            }

                            break;
                        }
                    // Hyperlink and Text rows share a button editor. Its button runs
                    // txtButton_Click, which picks a dialog by activeProp's Name.
                    case CustomProperty.PropertyType.Hyperlink:
                    case CustomProperty.PropertyType.Text: {
                            bool? readOnly = pr.Properties.ReadOnly;
                            bool trueValue = true;
                            if (!(readOnly.GetValueOrDefault() == trueValue & readOnly.HasValue)) {
                                var repositoryItemButtonEdit = new RepositoryItemButtonEdit();
                                repositoryItemButtonEdit.ButtonClick += txtButton_Click;
                                repositoryItemButtonEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
                                pr.Properties.RowEdit = repositoryItemButtonEdit;
                                repositoryItemButtonEdit.Buttons[0].ToolTip = "Click to open editor";
                            }
                            break;
                        }
                    case CustomProperty.PropertyType.YesNo: {
                            RepositoryItemComboBox repositoryItemComboBox = IO.loadRowListItems(tag, pr);
                            break;
                        }
                    // Other property types keep whatever editor the row already has.
                    default: {
                            break;
                        }
                }
            } catch { }
        }

        /// <summary>
        /// PostEditor writes the in-place editor's text to the grid before the dialog opens. The
        /// dialog starts from that text, and its result replaces the text only when the dialog
        /// returns OK. "Rtf Table Columns" opens the table column editor; every other property
        /// opens the plain text dialog.
        /// </summary>
        private void txtButton_Click(object sender, EventArgs e) {
            try {
                switch (activeProp.Name) {
                    case "Rtf Table Columns": {
                            vgrMain.PostEditor();
                            ButtonEdit buttonEdit = (ButtonEdit)sender;
                            frmLegendTableEditor frmLcmdtableEditor = new frmLegendTableEditor();
                            frmLcmdtableEditor.ColumnText = buttonEdit.Text;
                            if (frmLcmdtableEditor.ShowDialog() == DialogResult.OK)
                                buttonEdit.Text = frmLcmdtableEditor.ColumnText;
                            break;
                        }
                    default: {
                            frmText frmText = new frmText();
                            vgrMain.PostEditor();
                            // In DevExpress, ButtonEdit derives from TextEdit, so the same sender
                            // cast works here too.
                            TextEdit textEdit = (TextEdit)sender;
                            frmText.EditText = textEdit.Text;
                            if (frmText.ShowDialog() == DialogResult.OK)
                                textEdit.Text = frmText.EditText;
                            break;
                        }
                }
            } catch { }
        }

        /// <summary>
        /// Intentionally empty. All loading happens in the Legend setter.
        /// </summary>
        private void frmLegendEditor_Load(object sender, EventArgs e) {
        }

        /// <summary>
        /// The setter disables the Name property of "T45ProjectVariableLegend" before the grid
        /// loads, so that row is loaded already disabled. It then fills the grid, the two item
        /// lists and the add popup. If value is null, reading its Name throws and the catch stops
        /// the load.
        /// </summary>
        public Legend Legend {
            get {
                return _legend;
            }
            set {
                try {
                    _legend = value;
                    if (_legend.Name == "T45ProjectVariableLegend") _legend.BaseProperties.CustomProperty("Name").Enabled = false;
                    IO.LoadActiveScreen(_legend.BaseProperties, vgrMain, 0, false);
                    loadBaseItems();
                    loadItemList();
                } catch { }
            }
        }

        /// <summary>
        /// Steps run in order: collect the grid, apply the properties, rebuild the items, then set
        /// DialogResult, which closes the modal form. If any step throws, DialogResult is never set
        /// and the dialog stays open.
        /// </summary>
        private void btnOK_Click_1(object sender, EventArgs e) {
            try {
                IO.CollectActiveScreen(vgrMain, 0);
                _legend.ApplyProperties();
                applyLegendItems();
                this.DialogResult = DialogResult.OK;
            } catch { }
        }

        /// <summary>
        /// Only a legend created by New in this dialog is taken back out of the project. Changes to
        /// an existing legend that were already applied are left in place.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e) {
            if (newLegendAdded)
                Globals.Project.Legends.Remove(Legend);
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// For each popup row, scans every base item of the legend and copies Visible to the row
        /// when their Names match. Rows with no matching base item keep their current tick.
        /// Changing Checked raises lvAdd.ItemChecked, so a change here also runs lvAdd_ItemChecked
        /// against the list of the selected tab.
        /// </summary>
        private void setCheckedItems() {
            try {
                foreach (ListViewItem lvi in lvAdd.Items) {
                    foreach (Legend.BaseItem item in _legend.BaseItems) {
                        BaseVariable v = (BaseVariable)lvi.Tag;
                        if (item.Item.Name == v.Name) {
                            lvi.Checked = item.Visible;
                        }
                    }
                }
            } catch { }
        }

        /// <summary>
        /// Clears both lists and imlLegend, then puts each base item into lvHidden when its
        /// NonClassifying is true, or into lvLegend otherwise. Items that are neither Counter nor
        /// Macro are skipped. Only lvLegend is given imlLegend as its SmallImageList.
        /// </summary>
        private void loadBaseItems() {
            try {
                lvLegend.Items.Clear();
                lvHidden.Items.Clear();
                imlLegend.Images.Clear();
                lvLegend.SmallImageList = imlLegend;

                foreach (Legend.BaseItem item in _legend.BaseItems) {
                    if (item.Item is Counter) {
                        addItem((Counter)item.Item, item.Item.NonClassifying ? lvHidden : lvLegend);
                    } else if (item.Item is Macro) {
                        addItem((Macro)item.Item, item.Item.NonClassifying ? lvHidden : lvLegend);
                    }
                }
            } catch { }
        }

        /// <summary>
        /// Each symbol image is stored in imlLegend once, keyed by the item's Name, and the row
        /// refers to it by that key. The second column is Items.Count + 1, computed before the row
        /// is added, so the first row shows "1". Tag holds the counter object itself, and the
        /// checkbox starts from its Active flag.
        /// </summary>
        private void addItem(Counter Item, ListView lv) {
            try {
                if (Item.Symbol.Image != null) {
                    if (!imlLegend.Images.ContainsKey(Item.Name)) {
                        Bitmap img = new Bitmap(Item.Symbol.Image);
                        imlLegend.Images.Add(Item.Name, img);
                    }

                    ListViewItem lvi = lv.Items.Add(new ListViewItem(new string[] { "", (lv.Items.Count + 1).ToString(), Item.Caption, "COUNTER" }, Item.Name));
                    lvi.Tag = Item;
                    lvi.Checked = Item.Active;
                } else {
                    ListViewItem lvi = lv.Items.Add(new ListViewItem(new string[] { "", (lv.Items.Count + 1).ToString(), Item.Caption, "COUNTER" }));
                    lvi.Tag = Item;
                    lvi.Checked = Item.Active;
                }
            } catch { }
        }

        /// <summary>
        /// Same layout as the Counter overload, but with no try block, so any exception reaches the
        /// caller's catch.
        /// </summary>
        private void addItem(Macro Item, ListView lv) {
            if (Item.Symbol.Image != null) {
                if (!imlLegend.Images.ContainsKey(Item.Name)) {
                    Bitmap img = new Bitmap(Item.Symbol.Image);
                    imlLegend.Images.Add(Item.Name, img);
                }


                ListViewItem lvi = lv.Items.Add(new ListViewItem(new string[] { "", (lv.Items.Count + 1).ToString(), Item.Caption, "MACRO" }, Item.Name));
                lvi.Tag = Item;
                lvi.Checked = Item.Active;
            } else {
                ListViewItem lvi = lv.Items.Add(new ListViewItem(new string[] { "", (lv.Items.Count + 1).ToString(), Item.Caption, "MACRO" }));
                lvi.Tag = Item;
                lvi.Checked = Item.Active;
            }
        }


        /// <summary>
        /// Rebuilds the popup from the project's counters and macros for the legend's
        /// StructureName. Counters come before macros. Rows are then ticked to match the legend.
        /// </summary>
        private void loadItemList() {
            try {
                lvAdd.Items.Clear();
                imlAdd.Images.Clear();
                lvAdd.SmallImageList = imlAdd;
                loadCounterList(_legend.StructureName);
                loadMacroList(_legend.StructureName);
                setCheckedItems();
            } catch { }
        }

        /// <summary>
        /// Each row holds an empty Include cell for the checkbox, the caption and the type label.
        /// Tag keeps the project's Counter object.
        /// </summary>
        private void loadCounterList(String dataStructure) {
            try {
                List<Counter> counterList = Globals.Project.GetCounterList(dataStructure);
                foreach (Counter v in counterList) {
                    if (v.Symbol.Image != null) {
                        Bitmap img = new Bitmap(v.Symbol.Image);
                        imlAdd.Images.Add(v.Name, img);
                        ListViewItem lvi = lvAdd.Items.Add(new ListViewItem(new string[] { "", v.Caption, "COUNTER" }, v.Name));
                        lvi.Tag = v;
                    } else {
                        ListViewItem lvi = lvAdd.Items.Add(new ListViewItem(new string[] { "", v.Caption, "COUNTER" }));
                        lvi.Tag = v;
                    }
                }
            } catch { }
        }

        /// <summary>
        /// Same as loadCounterList, but for the project's macros, labelled "MACRO".
        /// </summary>
        private void loadMacroList(String dataStructure) {
            try {
                List<Macro> macroList = Globals.Project.GetMacroList(dataStructure);
                foreach (Macro v in macroList) {
                    if (v.Symbol.Image != null) {
                        Bitmap img = new Bitmap(v.Symbol.Image);
                        imlAdd.Images.Add(v.Name, img);
                        ListViewItem lvi = lvAdd.Items.Add(new ListViewItem(new string[] { "", v.Caption, "MACRO" }, v.Name));
                        lvi.Tag = v;
                    } else {
                        ListViewItem lvi = lvAdd.Items.Add(new ListViewItem(new string[] { "", v.Caption, "MACRO" }));
                        lvi.Tag = v;
                    }
                }
            } catch { }
        }

        /// <summary>
        /// Every cell edit collects the grid and applies the properties at once. A change to "Data
        /// Structure" also rebuilds the popup, because its counters and macros are listed per
        /// structure.
        /// </summary>
        private void vgrMain_CellValueChanged(object sender, CellValueChangedEventArgs e) {
            try {
                IO.CollectActiveScreen(vgrMain, 0);
                _legend.ApplyProperties();
                switch (activeProp.Name) {
                    case "Data Structure": {
                            loadItemList();
                            break;
                        }
                }
            } catch { }
        }

        /// <summary>
        /// Rebuilds the legend's base items from the two lists while keeping each item's Count.
        /// First, Count is saved by Name; a duplicate Name throws on Add, and the catch keeps the
        /// first value. The items are reset, and only checked rows are added back, lvLegend first
        /// and then lvHidden, each in display order. For example, if A has Count 5 and B is
        /// unticked, the result holds only A, with its Count restored to 5. Each item is then
        /// registered again and the legend is recalculated.
        /// </summary>
        private void applyLegendItems() {
            Dictionary<string, int> itemCounts = new Dictionary<string, int>();

            foreach (Legend.BaseItem li in _legend.BaseItems) {
                try {
                    itemCounts.Add(li.Item.Name, li.Item.Count);
                } catch { }
            }

            _legend.ResetBaseItems();
            foreach (ListViewItem lvi in lvLegend.Items) {
                if (lvi.Checked) {
                    if (lvi.Tag is Counter) {
                        Counter c = (Counter)lvi.Tag;
                        // Sets NonClassifying to true when the legend's "Is Non-Classifying?"
                        // property is "Yes". This method never sets it back to false.
                        if (_legend.BaseProperties.CustomProperty("Is Non-Classifying?").Value == "Yes") c.NonClassifying = true;
                        _legend.AddCounter(c, lvi.Checked);
                    } else {
                        // Any Tag that is not a Counter is treated as a Macro.
                        Macro m = (Macro)lvi.Tag;
                        //  hardcoded to set the version 45 project variable to maintain legacy functionality - the GUI editor was formally a T45 editor
                        if (_legend.Name == "T45ProjectVariableLegend") m.NonClassifying = true;
                        _legend.AddMacro(m, lvi.Checked);
                    }
                }
            }

            // Checked rows on the hidden tab are re-added under the same rules as the visible
            // list.
            foreach (ListViewItem lvi in lvHidden.Items) {
                if (lvi.Checked) {
                    if (lvi.Tag is Counter) {
                        Counter c = (Counter)lvi.Tag;
                        if (_legend.BaseProperties.CustomProperty("Is Non-Classifying?").Value == "Yes") c.NonClassifying = true;
                        _legend.AddCounter(c, lvi.Checked);
                    } else {
                        Macro m = (Macro)lvi.Tag;
                        //  hardcoded to set the version 45 project variable to maintain legacy functionality - the GUI editor was formally a T45 editor
                        if (_legend.Name == "T45ProjectVariableLegend") m.NonClassifying = true;
                        _legend.AddMacro(m, lvi.Checked);
                    }
                }
            }

            // Restores the saved Count only for names that existed before the reset. Items new to
            // the legend keep their own Count.
            foreach (Legend.BaseItem li in _legend.BaseItems) {
                if (itemCounts.ContainsKey(li.Item.Name)) {
                    li.Item.Count = itemCounts[li.Item.Name];
                }

                if (li.Item.BaseType == BaseVariable.BaseTypeEnum.Macro) {
                    Macro macroItem = (Macro)li.Item;
                    // Unregisters, then registers each item with its registry, so the registry
                    // entry matches the item as it now stands.
                    new MacroRegistry().UnregisterStructure(macroItem);
                    new MacroRegistry().RegisterStructure(macroItem);
                } else {
                    Counter counterItem = (Counter)li.Item;
                    new CounterRegistry().UnregisterStructure(counterItem);
                    new CounterRegistry().RegisterStructure(counterItem);
                }
            }

            // Recalculates after every item is back in place and registered.
            _legend.Calculate();
        }

        /// <summary>
        /// Moves the selection in the list of the selected tab. The preview tab counts as the
        /// hidden list. Afterwards it renumbers the priority column and gives the list focus back.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e) {
            try {
                if (inLegendFocus) {
                    GUI.ListViewFunctions.MoveItems(lvLegend, GUI.ListViewFunctions.MoveDirection.Up);
                    updateProprityIndex(lvLegend);
                    lvLegend.Focus();
                } else {
                    GUI.ListViewFunctions.MoveItems(lvHidden, GUI.ListViewFunctions.MoveDirection.Up);
                    updateProprityIndex(lvHidden);
                    lvHidden.Focus();
                }

            } catch { }
        }

        /// <summary>
        /// Mirror of btnUp_Click for the downward direction.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e) {
            try {
                if (inLegendFocus) {
                    GUI.ListViewFunctions.MoveItems(lvLegend, GUI.ListViewFunctions.MoveDirection.Down);
                    updateProprityIndex(lvLegend);
                    lvLegend.Focus();
                } else {
                    GUI.ListViewFunctions.MoveItems(lvHidden, GUI.ListViewFunctions.MoveDirection.Down);
                    updateProprityIndex(lvHidden);
                    lvHidden.Focus();
                }

            } catch { }
        }

        /// <summary>
        /// Rewrites only the displayed priority column as 1, 2, 3… in current row order. For
        /// example, after the third row moves up, rows read 1, 2, 3 again in their new order. The
        /// legend's own order changes only when applyLegendItems runs.
        /// </summary>
        private void updateProprityIndex(ListView lv) {
            try {
                int i = 1;
                foreach (ListViewItem item in lv.Items) {
                    item.SubItems[1].Text = i.ToString();
                    i++;
                }
            } catch { }
        }

        /// <summary>
        /// The flag is set before the legend is created so that Cancel can remove it. Assigning
        /// Legend then reloads the whole form for the new legend. The previously shown legend is
        /// left in the project.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e) {
            try {
                newLegendAdded = true;
                Legend = Globals.Project.AddLegend((GUI.Legend)null);
            } catch { }
        }

        /// <summary>
        /// The file dialog starts at the legend's "Filename" property. After a file is read, each
        /// loaded counter and macro is registered, the project reloads its counters, and both the
        /// lists and the popup are rebuilt.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e) {
            try {
                cdlOpen.Filter = "Result Table Files (*.RMSLEG)|*.RMSLEG";
                cdlOpen.DefaultExt = "RMSLEG";
                cdlOpen.FileName = _legend.BaseProperties.CustomProperty("Filename").Value;
                if (cdlOpen.ShowDialog() == DialogResult.OK) {
                    // The legend's current Name is restored in finally, so it survives the read
                    // even when ReadFromFile throws.
                    string originalLegend = this.Legend.Name;
                    try {
                        Legend.ReadFromFile(cdlOpen.FileName);
                    } finally {
                        Legend.Name = originalLegend;
                    }

                    foreach (Legend.BaseItem li in Legend.BaseItems) {
                        if (li.Item.BaseType == BaseVariable.BaseTypeEnum.Counter) {
                            new CounterRegistry().RegisterStructure((Counter)li.Item);
                        } else if (li.Item.BaseType == BaseVariable.BaseTypeEnum.Macro) {
                            new MacroRegistry().RegisterStructure((Macro)li.Item);
                        }
                    }

                    Globals.Project.ReloadCounters();
                    loadBaseItems();
                    loadItemList();
                    //  last used legend per structure
                    RegistryFunctions.SetValue(_legend.StructureName + ":Legend", cdlOpen.FileName);
                }
            } catch {
            }
            // Stores the path under "<StructureName>:Legend". For example, structure "S1" writes
            // key "S1:Legend".
            ;
        }

        /// <summary>
        /// Unlike the other handlers, errors here are shown in a message box instead of being
        /// swallowed. On OK, the chosen path is written to "Filename" and the lists are applied, so
        /// the file matches what the dialog shows.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e) {
            try {
                cdlSave.Filter = "Result Table Files (*.RMSLEG)|*.RMSLEG";
                cdlSave.DefaultExt = "RMSLEG";
                _legend.BaseProperties.CustomProperty("Filename").Value = cdlOpen.FileName;
                if (cdlSave.ShowDialog() == DialogResult.OK) {
                    _legend.BaseProperties.CustomProperty("Filename").Value = cdlSave.FileName;
                    applyLegendItems();
                    _legend.WriteToFile(cdlSave.FileName);
                }
            } catch (Exception ex) {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void galleryControlGallery8_ItemDoubleClick(object sender, DevExpress.XtraBars.Ribbon.GalleryItemClickEventArgs e) {
        }

        /// <summary>
        /// Keeps lvAdd's left margin on both sides and lets it reach the popup's bottom edge. With
        /// a 339-pixel popup and Left 6, the width is 327. It also keeps the Close link flush
        /// right: 339 − 39 = 300.
        /// </summary>
        private void popInsert_Resize(object sender, EventArgs e) {
            try {
                lvAdd.Width = popInsert.Width - lvAdd.Left * 2;
                lvAdd.Height = popInsert.Height - lvAdd.Top;
                llClose.Left = popInsert.Width - llClose.Width;
            } catch { }
        }

        /// <summary>
        /// Ticking a popup row adds its item to the selected tab's list, unless an item with the
        /// same Name is already in either list. That check keeps a name from appearing twice across
        /// the two lists. Unticking removes only the first match from the selected tab's list.
        /// </summary>
        private void lvAdd_ItemChecked(object sender, ItemCheckedEventArgs e) {
            try {
                if (e.Item.Checked) {
                    BaseVariable v = (BaseVariable)e.Item.Tag;
                    bool bAlreadyAdded = false;
                    foreach (ListViewItem lvi in lvLegend.Items) {
                        if (((BaseVariable)lvi.Tag).Name == v.Name) {
                            bAlreadyAdded = true;
                            break;
                        }
                    }

                    foreach (ListViewItem lvi in lvHidden.Items) {
                        if (((BaseVariable)lvi.Tag).Name == v.Name) {
                            bAlreadyAdded = true;
                            break;
                        }
                    }

                    if (!bAlreadyAdded) {
                        if (e.Item.Tag is Counter) {
                            addItem((Counter)e.Item.Tag, inLegendFocus ? lvLegend : lvHidden);
                        } else if (e.Item.Tag is Macro) {
                            addItem((Macro)e.Item.Tag, inLegendFocus ? lvLegend : lvHidden);
                        }
                    }
                } else {
                    if (inLegendFocus) {
                        foreach (ListViewItem lvi in lvLegend.Items) {
                            // This compares against the variable name stored in the unticked
                            // entry's Tag.
                            if (((BaseVariable)lvi.Tag).Name == ((BaseVariable)e.Item.Tag).Name) {
                                lvLegend.Items.Remove(lvi);
                                break;
                            }
                        }
                    } else {
                        foreach (ListViewItem lvi in lvHidden.Items) {
                            if (((BaseVariable)lvi.Tag).Name == ((BaseVariable)e.Item.Tag).Name) {
                                lvHidden.Items.Remove(lvi);
                                break;
                            }
                        }
                    }
                }
            } catch { }
        }

        /// <summary>
        /// True only while "Items In Result Table" is selected. Both other tabs, the preview
        /// included, count as the hidden list.
        /// </summary>
        private bool inLegendFocus {
            get {
                try {
                    return xtraTabControl1.SelectedTabPage == xtbInLegend;
                } catch { }

                return false;
            }
        }

        /// <summary>
        /// Removes the first selected row of the selected tab's list. With nothing selected,
        /// SelectedItems[0] throws and the catch ignores it. The legend itself changes only at the
        /// next applyLegendItems.
        /// </summary>
        private void cmdRemove_Click(object sender, EventArgs e) {
            try {
                if (inLegendFocus) {
                    lvLegend.Items.Remove(lvLegend.SelectedItems[0]);
                } else {
                    lvHidden.Items.Remove(lvHidden.SelectedItems[0]);
                }
                ;
            } catch { }
        }

        /// <summary>
        /// Picks the data source for the counter dialog from the legend's "DATA SOURCE" property.
        /// The two all-tubes choices take the first tube's section, but only when the layout has
        /// tubes. An empty value leaves it null. Any other value is looked up as a section name.
        /// </summary>
        private void llInsertNew_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            try {
                popInsert.HidePopup();

                IO.CollectActiveScreen(vgrMain, 0);
                string dataSourceType = _legend.BaseProperties.CustomProperties["DATA SOURCE"].Value;
                DataSource dataSource = null;
                if (dataSourceType == "[All Tubes In Project]" || dataSourceType == "[All on the page]") {
                    //  you have selected to use all tubes in the project or this but this is superseded by all on the page
                    if (Globals.Project.Layout.TubeCount > 0) {
                        //  use the first tube to get the iMeasurements
                        Tube t = Globals.Project.Layout.GetAllTubes()[0];
                        dataSource = t.Row.Section.DataSource;
                    }
                } else if (!String.IsNullOrEmpty(dataSourceType)) {
                    dataSource = Globals.Project.Section(dataSourceType).DataSource;
                }
                frmAddCounter frm = new frmAddCounter(dataSource);
                // The order matters. The counter is added to the project, applyLegendItems saves
                // the pending list edits into the legend, and the counter is then added to the
                // legend. The reload then shows both the pending edits and the new counter.
                if (frm.ShowDialog() == DialogResult.OK) {
                    Globals.Project.AddCounter(frm.Counter, true);
                    applyLegendItems();
                    _legend.AddCounter(frm.Counter, true);
                    loadBaseItems();
                    loadItemList();
                }
            } catch { }
        }

        /// <summary>
        /// Follows the same steps as llInsertNew for a new macro: project first, then apply the
        /// lists, then add to the legend, then reload.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            try {
                popInsert.HidePopup();
                frmAddFormula frm = new frmAddFormula();
                if (frm.ShowDialog() == DialogResult.OK) {
                    Globals.Project.AddMacro(frm.Macro);
                    applyLegendItems();
                    Legend.AddMacro(frm.Macro, true);
                    loadBaseItems();
                    loadItemList();
                }
            } catch { }
        }

        private void llClose_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            popInsert.HidePopup();
        }

        /// <summary>
        /// Works on the first selected row of the selected tab's list. The counter editor gets a
        /// data source chosen by the same rule as llInsertNew. The macro editor gets the legend.
        /// After OK, the lists are applied and rebuilt.
        /// </summary>
        private void cmdEdit_Click(object sender, EventArgs e) {
            try {
                ListView lv = inLegendFocus ? lvLegend : lvHidden;
                if (lv.SelectedItems[0].Tag is Counter) {
                    IO.CollectActiveScreen(vgrMain, 0);
                    string dataSourceType = _legend.BaseProperties.CustomProperties["DATA SOURCE"].Value;
                    DataSource dataSource = null;
                    if (dataSourceType == "[All Tubes In Project]" || dataSourceType == "[All on the page]") {
                        //  you have selected to use all tubes in the project or this but this is superseded by all on the page
                        if (Globals.Project.Layout.TubeCount > 0) {
                            //  use the first tube to get the iMeasurements
                            Tube t = Globals.Project.Layout.GetAllTubes()[0];
                            dataSource = t.Row.Section.DataSource;
                        }
                    } else if (!String.IsNullOrEmpty(dataSourceType)) {
                        dataSource = Globals.Project.Section(dataSourceType).DataSource;
                    }
                    Counter c = (Counter)lv.SelectedItems[0].Tag;
                    frmAddCounter frm = new frmAddCounter(dataSource) { Counter = c };
                    if (frm.ShowDialog(this) == DialogResult.OK) {
                        applyLegendItems();
                        loadBaseItems();
                        loadItemList();
                    }
                } else if (lv.SelectedItems[0].Tag is Macro) {
                    Macro m = (Macro)lv.SelectedItems[0].Tag;
                    frmAddFormula frm = new frmAddFormula(_legend) { Macro = m };
                    if (frm.ShowDialog() == DialogResult.OK) {
                        applyLegendItems();
                        loadBaseItems();
                        loadItemList();
                    }
                }
            } catch { }
        }

        /// <summary>
        /// Shows the popup just below the button, in screen coordinates. Its ticks are refreshed
        /// from the legend's base items before it opens.
        /// </summary>
        private void btnAdd_Click_1(object sender, EventArgs e) {
            try {
                Point pp = btnAdd.PointToScreen(new Point());
                pp.Y += btnAdd.Height;
                setCheckedItems();
                popInsert.ShowPopup(pp);
            } catch { }
        }

        /// <summary>
        /// The popup list is rebuilt after the manager closes, so it shows the project's current
        /// macros.
        /// </summary>
        private void lMacroManager_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            try {
                popInsert.HidePopup();
                RENREDOR.Forms.Editors.frmMacroManager frm = new RENREDOR.Forms.Editors.frmMacroManager();
                frm.ShowDialog();
                loadItemList();
            } catch { }
        }

        private void btnPreview_Click(object sender, EventArgs e) {
            showPreview();
        }

        /// <summary>
        /// Applies the lists and sets GeometryWasUpdated on the first section before calculating,
        /// then loads the generated image into md as a metafile. A layout with no sections makes
        /// Sections[0] throw, and the catch leaves the old picture in place.
        /// </summary>
        private void showPreview() {
            try {
                applyLegendItems();
                Globals.Project.Layout.Sections[0].GeometryWasUpdated = true;
                _legend.Calculate();
                md.LoadPicture(new LegendReportGenerator().GetImage(_legend), WELRONEX.MetaDraw.PictureSource.Metafile);
            } catch { }
        }

        private void btnApply_Click(object sender, EventArgs e) {
        }

        /// <summary>
        /// Empties and disposes imlAdd and imlLegend, clears lvAdd and lvLegend, then forces a
        /// garbage collection.
        /// </summary>
        private void frmLegendEditor_FormClosing(object sender, FormClosingEventArgs e) {
            try {
                imlAdd.Images.Clear();
                imlLegend.Images.Clear();

                imlAdd.Dispose();
                imlLegend.Dispose();

                lvAdd.Items.Clear();
                lvLegend.Items.Clear();
                System.GC.Collect();
            } catch { }
        }

        /// <summary>
        /// Always copies the selected row of lvLegend, whichever tab is open. The name gets the
        /// first free suffix from 1 to 999; for example, "Dent" becomes "Dent1", or "Dent2" if
        /// "Dent1" is taken. If all 999 are taken, the copy keeps the original name. The reload
        /// reads the legend's base items without calling applyLegendItems, so list edits not yet
        /// applied are replaced.
        /// </summary>
        private void btnDuplicate_Click(object sender, EventArgs e) {
            try {
                if (lvLegend.SelectedItems[0].Tag is Counter) {
                    Counter orig = ((Counter)lvLegend.SelectedItems[0].Tag).Duplicate;
                    string toBeAddedName = orig.Name;
                    for (int i = 1; i < 1000; i++) {
                        // Counter names are checked only against this legend's base items.
                        if (_legend.GetBaseItem($"{toBeAddedName}{i}") == null) {
                            orig.Name = $"{toBeAddedName}{i}";
                            break;
                        }
                    }

                    _legend.AddCounter(orig, true);
                    Globals.Project.AddCounter(orig);
                    loadBaseItems();
                    loadItemList();
                } else if (lvLegend.SelectedItems[0].Tag is Macro) {
                    Macro orig = ((Macro)lvLegend.SelectedItems[0].Tag).Duplicate;
                    string toBeAddedName = orig.Name;
                    for (int i = 1; i < 1000; i++) {
                        // Macro names are checked against the project's macros instead.
                        if (Globals.Project.Macro($"{toBeAddedName}{i}") == null) {
                            orig.Name = $"{toBeAddedName}{i}";
                            break;
                        }
                    }

                    Globals.Project.AddMacro(orig);
                    _legend.AddMacro(orig, true);
                    loadBaseItems();
                    loadItemList();
                }

                ;
            } catch { }
        }

        private void vgrMain_KeyPress(object sender, KeyPressEventArgs e) {
        }

        /// <summary>
        /// Pressing Enter in the grid refreshes the preview even while another tab is shown.
        /// </summary>
        private void vgrMain_KeyDown(object sender, KeyEventArgs e) {
            try {
                if (e.KeyCode == Keys.Return) {
                    showPreview();
                }
            } catch { }
        }

        /// <summary>
        /// The preview button is visible only on the preview tab, and switching to that tab renders
        /// the preview at once.
        /// </summary>
        private void xtraTabControl1_SelectedPageChanged(object sender, TabPageChangedEventArgs e) {
            try {
                btnPreview.Visible = xtraTabControl1.SelectedTabPage == xtbPreview;
                if (xtraTabControl1.SelectedTabPage == xtbPreview) {
                    showPreview();
                }
                ;
            } catch { }
        }

        #region NestedClasses

        /// <summary>
        /// Pairs an item object with a checked flag.
        /// </summary>
        private class LegendListItem {
            public object Item;
            public bool Checked;
        }

        #endregion NestedClasses
    }
}
