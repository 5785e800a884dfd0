/*
 * Shows the project's counters and macros in one checkable list and lets the user add, edit,
 * duplicate, remove, reorder and activate them. listAllCounters rebuilds the whole list from
 * Globals.Project and is called after nearly every change to the project's lists. Each row keeps
 * its Counter or Macro in Tag, so the handlers find the model object by type-testing the selected
 * row. Most handlers wrap their work in an empty catch, so any exception simply ends that action
 * without a message.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using RENREDOR.Classes.Objects;
using RENREDOR.Classes;
using TubeProForms;
using DevExpress.XtraEditors;
using TubeProUI;

namespace RENREDOR.Forms.Editors
{
    public class frmMacroManager : XtraForm
    {
        // Add Sorting
        private ListViewColumnSorter lvwColumnSorter;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ListView lvCounters;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colStructure;
        private System.Windows.Forms.OpenFileDialog cdlOpen;
        private System.Windows.Forms.ContextMenuStrip cmsAdd;
        private System.Windows.Forms.ToolStripMenuItem mnuAddNew;
        private System.Windows.Forms.ToolStripMenuItem mnuLoadFile;
        private System.Windows.Forms.ColumnHeader colFormula;
        private System.Windows.Forms.ImageList imlIcons;
        private System.Windows.Forms.CheckBox chkAll;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.SimpleButton btnMoveDown;
        private DevExpress.XtraEditors.SimpleButton btnMoveUp;
        private DevExpress.XtraEditors.SimpleButton btnAdd;
        private DevExpress.XtraEditors.SimpleButton btnRemove;
        private DevExpress.XtraEditors.SimpleButton btnEdit;
        private DevExpress.XtraEditors.SimpleButton btnDuplicate;
        private DevExpress.XtraEditors.SimpleButton btnClose;

        /// <summary>
        /// The sorter is attached only after InitializeComponent, because lvCounters does not exist
        /// before that call.
        /// </summary>
        public frmMacroManager()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Create an instance of a ListView column sorter and assign it 
            // to the ListView control.
            lvwColumnSorter = new ListViewColumnSorter();
            lvCounters.ListViewItemSorter = lvwColumnSorter;
        }

        /// <summary>
        /// Runs when the form loads and replaces the two designer placeholder rows ("Test", "Test
        /// 2") with the project's real items.
        /// </summary>
        private void frmCounterManager_Load(object sender, System.EventArgs e)
        {
            listAllCounters();
        }

        /// <summary>
        /// Clears and refills the list, keeping only counters and macros whose dataStructureName is
        /// in the chosen set of data structures. Counters are added first and macros after them.
        /// </summary>
        private void listAllCounters()
        {
            try
            {
                // When the box is unchecked only active data structures are listed; checked lists
                // every structure. Items are then filtered by this list.
                bool bActiveOnly = !chkAll.Checked;
                // This empty list is always replaced by one of the two project calls below.
                List<string> dataStructures = new List<string>();

                if (bActiveOnly == true)
                    dataStructures = Globals.Project.ListActiveDataStructures();
                else
                    dataStructures = Globals.Project.ListAllDataStructures();

                lvCounters.Items.Clear();
                // A new image list is built on every refresh. The generic counter icon is added
                // first, so it sits at index 0 and can stand in for counters that have no symbol
                // image.
                ImageList list = new ImageList();
                list.Images.Add("counter", imlIcons.Images["counter"]);
                lvCounters.SmallImageList = list;

                foreach (Counter Counter in Globals.Project.Counters)
                {
                    if (dataStructures.Contains(Counter.dataStructureName))
                    {            
                        // The symbol image is copied into a new Bitmap before it goes into the
                        // image list.
                        Bitmap temp = Counter.Symbol.Image == null ? null : new Bitmap(Counter.Symbol.Image);
                        // Each image is stored under the counter's name, and the row added below
                        // uses that same name as its image key.
                        list.Images.Add(Counter.Name, Counter.Symbol.Image == null ? list.Images[0] : temp);

                        // The three columns are name, data structure and conditions, matching the
                        // Name / Data Structure / Formula headers.
                        ListViewItem item = lvCounters.Items.Add(new ListViewItem(new string[]{Counter.Name, Counter.dataStructureName, Counter.Conditions},Counter.Name));
                        // The row is already in the list at this point, so setting Checked can
                        // raise ItemChecked. Tag is still null then, so lvCounters_ItemChecked
                        // matches neither type and does nothing.
                        item.Checked = Counter.Active;
                        item.Tag = Counter;
                    }
                }

                foreach (Macro Macro in Globals.Project.Macros)
                {
                    if (dataStructures.Contains(Macro.dataStructureName))
                    {
                        // For macros the third column shows the script text, and the row uses the
                        // "calc" image key.
                        ListViewItem item = lvCounters.Items.Add(new ListViewItem(new string[] { Macro.Name, Macro.dataStructureName, Macro.Script }, "calc"));
                        item.Checked = Macro.Active;
                        item.Tag = Macro;
                    }
                }
            }
            catch 
            {
            }
        }

        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            // Opens the Counter/Macro menu just below the Add button's bottom-left corner.
            cmsAdd.Show(btnAdd,0,btnAdd.Height);
        }

        private void btnRemove_Click(object sender, System.EventArgs e)
        {
            try
            {
                // When several rows are selected, one confirmation covers all of them, and each
                // row is removed according to the type of its Tag.
                if (lvCounters.SelectedItems.Count > 1)
                {
                    if (MessageBox.Show("Are you sure you want to delete all the selected items?", "Delete selected?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Items are removed only from the project's lists, never from the
                        // ListView, so this loop over SelectedItems stays valid. The view is
                        // rebuilt once, after the loop.
                        foreach (ListViewItem item in lvCounters.SelectedItems)
                        {
                            if(item.Tag is Counter)
                                Globals.Project.RemoveCounter((Counter)item.Tag);
                            else if(item.Tag is Macro)
                                Globals.Project.RemoveMacro((Macro)item.Tag);
                        }
                        listAllCounters();
                    }
                }
                else
                {
                    // Handles exactly one selected row. With no selection, SelectedItems[0]
                    // throws, the empty catch absorbs it, and nothing is removed.
                    if (lvCounters.SelectedItems[0].Tag is Counter)
                    {
                        Counter counter = (Counter)lvCounters.SelectedItems[0].Tag;
                        if (MessageBox.Show("Are you sure you want to delete the selected counter: " + counter.Name + "?", "Delete Counter?", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            Globals.Project.RemoveCounter(counter);
                            listAllCounters();
                        }
                    }
                    else if (lvCounters.SelectedItems[0].Tag is Macro)
                    {
                        Macro macro = (Macro)lvCounters.SelectedItems[0].Tag;
                        if (MessageBox.Show("Are you sure you want to delete the selected macro: " + macro.Name + "?", "Delete Macro?", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            Globals.Project.RemoveMacro(macro);
                            listAllCounters();
                        }
                    }
                }
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Also wired to the list's DoubleClick. It hands the existing object to the matching
        /// editor dialog, and on OK it refreshes the list and calls UpdateAllReports(false).
        /// </summary>
        private void btnEdit_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (lvCounters.SelectedItems[0].Tag is Counter)
                {
                    Counter counter = (Counter)lvCounters.SelectedItems[0].Tag;
                    frmAddCounter frmCounter = new frmAddCounter();
                    frmCounter.Counter = counter;
                    if (frmCounter.ShowDialog() == DialogResult.OK)
                    {
                        listAllCounters();
                        Globals.Project.UpdateAllReports(false);
                    }
                }
                else if (lvCounters.SelectedItems[0].Tag is Macro)
                {
                    Macro macro = (Macro)lvCounters.SelectedItems[0].Tag;
                    frmAddFormula frmCounter = new frmAddFormula();
                    frmCounter.Macro = macro;
                    if (frmCounter.ShowDialog() == DialogResult.OK)
                    {
                        listAllCounters();
                        Globals.Project.UpdateAllReports(false);
                    }
                }
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Adds a copy of the selected item with " Duplicate" appended to its name, so "Total"
        /// becomes "Total Duplicate". Duplicating the same item twice gives two items with the same
        /// name.
        /// </summary>
        private void btnDuplicate_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (lvCounters.SelectedItems[0].Tag is Counter)
                {
                    Counter counter = (Counter)lvCounters.SelectedItems[0].Tag;
                    Counter duplicate = counter.Duplicate;
                    duplicate.Name = counter.Name + " Duplicate";
                    Globals.Project.AddCounter(duplicate, false);
                    listAllCounters();
                }
                else if (lvCounters.SelectedItems[0].Tag is Macro)
                {
                    Macro macro = (Macro)lvCounters.SelectedItems[0].Tag;
                    Macro duplicate = macro.Duplicate;
                    duplicate.Name = macro.Name + " Duplicate";
                    Globals.Project.AddMacro(duplicate, false);
                    listAllCounters();
                }
            }
            catch 
            {
            }
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Wired to the "&amp;Counter" entry of the Add menu. The counter is added to the project
        /// only if the dialog returns OK.
        /// </summary>
        private void tsmCounter_Click(object sender, EventArgs e)
        {
            try
            {
                frmAddCounter Form = new frmAddCounter();
                if (Form.ShowDialog() == DialogResult.OK)
                {
                    Globals.Project.AddCounter(Form.Counter, false);
                    listAllCounters();
                }
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Wired to the "&amp;Macro" entry of the Add menu. It takes the Macro built by
        /// frmAddFormula and adds it to the project on OK.
        /// </summary>
        private void tsmCalcField_Click(object sender, EventArgs e)
        {
            try
            {
                frmAddFormula Form = new frmAddFormula();
                if (Form.ShowDialog() == DialogResult.OK)
                {
                    Globals.Project.AddMacro(Form.Macro, false);
                    listAllCounters();
                }
            }
            catch 
            {
            }
        }

        private void cmsAdd_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        /// <summary>
        /// Copies the row's check state to the Active flag of the object in its Tag. Because of
        /// this, ticking a box changes the project directly, without any save step.
        /// </summary>
        private void lvCounters_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            try
            {
                if (e.Item.Tag is Counter)
                {
                    ((Counter)e.Item.Tag).Active = e.Item.Checked;
                }

                else if (e.Item.Tag is Macro)
                {
                    ((Macro)e.Item.Tag).Active = e.Item.Checked;
                }
            }
            catch
            {
            }
        }

        private void dataRecordGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// After confirmation, replaces both project lists with new empty lists and passes each one
        /// to a new registry through RegisterAllStructures, then refreshes the list.
        /// </summary>
        private void btnRemoveAll_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("Are you sure you want to delete the ALL Counters and Macros?", "Delete ALL?", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    //removing everything from the counter and macro manager
                    Globals.Project.Counters = new List<Counter>();
                    Globals.Project.Macros = new List<Macro>();
                    RENREDOR.Classes.Objects.StructureHandling.CounterRegistry cReg = new RENREDOR.Classes.Objects.StructureHandling.CounterRegistry();
                    cReg.RegisterAllStructures(Globals.Project.Counters);
                    RENREDOR.Classes.Objects.StructureHandling.MacroRegistry mReg = new RENREDOR.Classes.Objects.StructureHandling.MacroRegistry();
                    mReg.RegisterAllStructures(Globals.Project.Macros);
                    listAllCounters();
                }
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Clicking the sorted column again reverses the order, and clicking another column sorts
        /// it ascending. For example, Name, Name, Structure gives Name ascending, then Name
        /// descending, then Structure ascending.
        /// </summary>
        private void lvCounters_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Determine if clicked column is already the column that is being sorted.
            if (e.Column == lvwColumnSorter.SortColumn)
            {
                // Reverse the current sort direction for this column.
                if (lvwColumnSorter.Order == SortOrder.Ascending)
                {
                    lvwColumnSorter.Order = SortOrder.Descending;
                }
                else
                {
                    lvwColumnSorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                // Set the column number that is to be sorted; default to ascending.
                lvwColumnSorter.SortColumn = e.Column;
                lvwColumnSorter.Order = SortOrder.Ascending;
            }

            // Perform the sort with these new sort options.
            this.lvCounters.Sort();
        }

        /// <summary>
        /// Toggling Show All switches the filter between active and all data structures and
        /// rebuilds the list.
        /// </summary>
        private void chkAll_CheckedChanged(object sender, EventArgs e)
        {
            listAllCounters();
        }

        /// <summary>
        /// Swaps the Index values of the selected object and the object just before it in its
        /// project list, then moves the row up by one. The order of the project list itself is
        /// unchanged; only the Index values are exchanged.
        /// </summary>
        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            try
            {
                if (lvCounters.SelectedItems[0].Tag is Counter)
                {
                    Counter counter = (Counter)lvCounters.SelectedItems[0].Tag;

                    int index = Globals.Project.Counters.IndexOf(counter);
                    // Example: the selected counter is at list position 2 with Index 5, and
                    // position 1 has Index 3. Afterwards the selected counter has Index 3 and the
                    // other has Index 5. At position 0, index - 1 is -1, the indexer throws, and
                    // the catch stops the whole move, including the row move.
                    int SwitchFactor = Globals.Project.Counters[index - 1].Index;
                    Globals.Project.Counters[index - 1].Index = counter.Index;
                    counter.Index = SwitchFactor;
                }
                else if (lvCounters.SelectedItems[0].Tag is Macro)
                {
                    Macro macro = (Macro)lvCounters.SelectedItems[0].Tag;
                    int index = Globals.Project.Macros.IndexOf(macro);
                    int SwitchFactor = Globals.Project.Macros[index - 1].Index;
                    Globals.Project.Macros[index - 1].Index = macro.Index;
                    macro.Index = SwitchFactor;
                }

                // The row position comes from the ListView, not the project list. The view mixes
                // counters and macros and is filtered, so the two positions can differ.
                int indexTemp = lvCounters.SelectedItems[0].Index;
                ListViewItem currentItem = lvCounters.Items[indexTemp];
                // The top row has nowhere to move, so it is left in place.
                if (indexTemp > 0)
                {
                    lvCounters.Items.RemoveAt(indexTemp);
                    lvCounters.Items.Insert(indexTemp - 1, currentItem);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Mirror of btnMoveUp_Click: it swaps Index values with the next object in the project
        /// list and moves the row down by one. On the last list position, index + 1 is out of
        /// range, and the catch ends the move.
        /// </summary>
        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            try
            {
                if (lvCounters.SelectedItems[0].Tag is Counter)
                {
                    Counter counter = (Counter)lvCounters.SelectedItems[0].Tag;

                    int index = Globals.Project.Counters.IndexOf(counter);
                    // Example: the selected macro at position 0 has Index 2 and position 1 has
                    // Index 4. After the swap they hold 4 and 2.
                    int SwitchFactor = Globals.Project.Counters[index + 1].Index;
                    Globals.Project.Counters[index + 1].Index = counter.Index;
                    counter.Index = SwitchFactor;
                }
                else if (lvCounters.SelectedItems[0].Tag is Macro)
                {
                    Macro macro = (Macro)lvCounters.SelectedItems[0].Tag;
                    int index = Globals.Project.Macros.IndexOf(macro);
                    int SwitchFactor = Globals.Project.Macros[index + 1].Index;
                    Globals.Project.Macros[index + 1].Index = macro.Index;
                    macro.Index = SwitchFactor;
                }

                int indexTemp = lvCounters.SelectedItems[0].Index;
                ListViewItem currentItem = lvCounters.Items[indexTemp];
                // The bottom row stays where it is.
                if (indexTemp < lvCounters.Items.Count - 1)
                {
                    lvCounters.Items.RemoveAt(indexTemp);
                    lvCounters.Items.Insert(indexTemp + 1, currentItem);
                }

                // Selects the moved row again so that a further click continues moving the same
                // item.
                currentItem.Selected = true;
            }
            catch
            {
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The components container owns imlIcons, toolTip1 and cmsAdd, because they were
            // created with it. Disposing it releases all three.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            // The base class's Dispose runs on both the disposing and the finalizer path.
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("Test");
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem(new string[] {
            "Test 2",
            "Test"}, -1);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMacroManager));
            this.chkAll = new System.Windows.Forms.CheckBox();
            this.lvCounters = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colStructure = new System.Windows.Forms.ColumnHeader();
            this.colFormula = new System.Windows.Forms.ColumnHeader();
            this.imlIcons = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cdlOpen = new System.Windows.Forms.OpenFileDialog();
            this.cmsAdd = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuAddNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLoadFile = new System.Windows.Forms.ToolStripMenuItem();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.btnMoveDown = new DevExpress.XtraEditors.SimpleButton();
            this.btnMoveUp = new DevExpress.XtraEditors.SimpleButton();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.btnRemove = new DevExpress.XtraEditors.SimpleButton();
            this.btnEdit = new DevExpress.XtraEditors.SimpleButton();
            this.btnDuplicate = new DevExpress.XtraEditors.SimpleButton();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.cmsAdd.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkAll
            // 
            this.chkAll.AutoSize = true;
            this.chkAll.Location = new System.Drawing.Point(643, 229);
            this.chkAll.Name = "chkAll";
            this.chkAll.Size = new System.Drawing.Size(66, 17);
            this.chkAll.TabIndex = 9;
            this.chkAll.Text = "Show All";
            this.toolTip1.SetToolTip(this.chkAll, "Show macros from all registered data sources");
            this.chkAll.UseVisualStyleBackColor = true;
            this.chkAll.CheckedChanged += new System.EventHandler(this.chkAll_CheckedChanged);
            // 
            // lvCounters
            // 
            this.lvCounters.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colStructure,
            this.colFormula});
            this.lvCounters.FullRowSelect = true;
            this.lvCounters.HideSelection = false;
            listViewItem1.Checked = true;
            listViewItem1.StateImageIndex = 1;
            listViewItem2.Checked = true;
            listViewItem2.StateImageIndex = 1;
            this.lvCounters.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2});
            this.lvCounters.LabelWrap = false;
            this.lvCounters.Location = new System.Drawing.Point(5, 25);
            this.lvCounters.Name = "lvCounters";
            this.lvCounters.Size = new System.Drawing.Size(632, 342);
            this.lvCounters.SmallImageList = this.imlIcons;
            this.lvCounters.TabIndex = 0;
            this.lvCounters.UseCompatibleStateImageBehavior = false;
            this.lvCounters.View = System.Windows.Forms.View.Details;
            this.lvCounters.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvCounters_ColumnClick);
            this.lvCounters.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvCounters_ItemChecked);
            this.lvCounters.DoubleClick += new System.EventHandler(this.btnEdit_Click);
            // 
            // colName
            // 
            this.colName.Text = "Name";
            this.colName.Width = 100;
            // 
            // colStructure
            // 
            this.colStructure.Text = "Data Structure";
            this.colStructure.Width = 150;
            // 
            // colFormula
            // 
            this.colFormula.Text = "Formula";
            this.colFormula.Width = 400;
            // 
            // imlIcons
            // 
            this.imlIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlIcons.ImageStream")));
            this.imlIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imlIcons.Images.SetKeyName(0, "counter");
            this.imlIcons.Images.SetKeyName(1, "calc");
            this.imlIcons.Images.SetKeyName(2, "drg");
            // 
            // cdlOpen
            // 
            this.cdlOpen.FileName = "openFileDialog1";
            // 
            // cmsAdd
            // 
            this.cmsAdd.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.cmsAdd.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAddNew,
            this.mnuLoadFile});
            this.cmsAdd.Name = "cmsAdd";
            this.cmsAdd.Size = new System.Drawing.Size(118, 48);
            this.cmsAdd.Opening += new System.ComponentModel.CancelEventHandler(this.cmsAdd_Opening);
            // 
            // mnuAddNew
            // 
            this.mnuAddNew.Name = "mnuAddNew";
            this.mnuAddNew.Size = new System.Drawing.Size(117, 22);
            this.mnuAddNew.Text = "&Counter";
            this.mnuAddNew.Click += new System.EventHandler(this.tsmCounter_Click);
            // 
            // mnuLoadFile
            // 
            this.mnuLoadFile.Name = "mnuLoadFile";
            this.mnuLoadFile.Size = new System.Drawing.Size(117, 22);
            this.mnuLoadFile.Text = "&Macro";
            this.mnuLoadFile.Click += new System.EventHandler(this.tsmCalcField_Click);
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.chkAll);
            this.groupControl1.Controls.Add(this.btnMoveDown);
            this.groupControl1.Controls.Add(this.lvCounters);
            this.groupControl1.Controls.Add(this.btnMoveUp);
            this.groupControl1.Controls.Add(this.btnAdd);
            this.groupControl1.Controls.Add(this.btnRemove);
            this.groupControl1.Controls.Add(this.btnEdit);
            this.groupControl1.Controls.Add(this.btnDuplicate);
            this.groupControl1.Location = new System.Drawing.Point(2, 2);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(732, 376);
            this.groupControl1.TabIndex = 8;
            this.groupControl1.Text = "Macros and Counters";
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Location = new System.Drawing.Point(643, 186);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size(75, 23);
            this.btnMoveDown.TabIndex = 14;
            this.btnMoveDown.Text = "&Move Down";
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Location = new System.Drawing.Point(643, 157);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(75, 23);
            this.btnMoveUp.TabIndex = 13;
            this.btnMoveUp.Text = "&Move Up";
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(643, 25);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 9;
            this.btnAdd.Text = "&Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(643, 109);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 12;
            this.btnRemove.Text = "&Remove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(643, 53);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(75, 23);
            this.btnEdit.TabIndex = 10;
            this.btnEdit.Text = "&Edit";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnDuplicate
            // 
            this.btnDuplicate.Location = new System.Drawing.Point(643, 81);
            this.btnDuplicate.Name = "btnDuplicate";
            this.btnDuplicate.Size = new System.Drawing.Size(75, 23);
            this.btnDuplicate.TabIndex = 11;
            this.btnDuplicate.Text = "&Duplicate";
            this.btnDuplicate.Click += new System.EventHandler(this.btnDuplicate_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(645, 384);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 15;
            this.btnClose.Text = "&Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmMacroManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(737, 411);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.groupControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMacroManager";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Macro Manager";
            this.Load += new System.EventHandler(this.frmCounterManager_Load);
            this.cmsAdd.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
