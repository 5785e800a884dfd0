/*
 * A picker dialog lists the counters and macros of a legend's data structure as checkable rows,
 * with rows already shown in the legend ticked. The caller assigns Legend, which fills and ticks
 * the list, then shows the form modally. After an OK close, the caller checks which flag is set:
 * it either opens a new counter or macro editor, or reads SelectedItems to get every ticked
 * counter or macro. Loading runs in three steps: counters, then macros, then ticks. Each step
 * catches its own exceptions, so a failure in one step does not stop the next.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using RENREDOR.Classes.Objects;

namespace TubeProUI.Forms.Backstage
{
    public class frmAddLegendItem : XtraForm
    {
        private class LegendListItem
        {
            public object Item;

            public bool Checked;
        }

        /// <summary>
        /// Backing field for Legend. It is read by the loaders for StructureName and by the ticking
        /// step for BaseItems, so it must be set before any of them runs.
        /// </summary>
        private GUI.Legend _legend;

        /// <summary>
        /// Set by the "Add New Counter" link just before the form closes with OK. A new form
        /// instance starts with all three flags false.
        /// </summary>
        public bool AddNewCounter;

        public bool AddNewMacro;

        public bool AddNewSelected;

        private System.ComponentModel.IContainer components = null;

        private LinkLabel lMacroManager;

        private LinkLabel llInsertNewMacro;

        private ListView lvAdd;

        private ColumnHeader columnHeader5;

        private ColumnHeader columnHeader7;

        private ColumnHeader columnHeader8;

        private Label label1;

        private LinkLabel llInsertNewCounter;

        private SimpleButton btnCancel;

        private SimpleButton btnAdd;

        private ImageList imlAdd;

        public GUI.Legend Legend
        {
            get
            {
                return _legend;
            }
            set
            {
                _legend = value;
                // Assigning the legend rebuilds the whole list at once, so set it before the
                // dialog is shown. Any exception during loading is swallowed and leaves the list
                // partly filled.
                loadItemList();
            }
        }

        public List<BaseVariable> SelectedItems
        {
            get
            {
                List<BaseVariable> list = new List<BaseVariable>();
                // Read this only after OK. Every checked row's Tag is cast to BaseVariable, so
                // each row must carry a counter or macro.
                foreach (ListViewItem item in lvAdd.CheckedItems)
                {
                    list.Add((BaseVariable)item.Tag);
                }
                return list;
            }
        }

        public frmAddLegendItem()
        {
            InitializeComponent();
            // The macro manager link is hidden here even though its handler is wired up in the
            // designer.
            lMacroManager.Visible = false;
        }

        /// <summary>
        /// Not reachable while the link stays hidden. Reloading after the manager closes recreates
        /// every row and re-ticks it from the legend, so any ticks the user changed but has not
        /// confirmed are lost.
        /// </summary>
        private void lMacroManager_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                RENREDOR.Forms.Editors.frmMacroManager frmMacroManager = new RENREDOR.Forms.Editors.frmMacroManager();
                frmMacroManager.ShowDialog();
                loadItemList();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Left empty because the list is filled by the Legend setter, not when the form loads.
        /// </summary>
        private void frmAddLegendItem_Load(object sender, EventArgs e)
        {
        }

        private void loadItemList()
        {
            try
            {
                List<LegendListItem> list = new List<LegendListItem>();
                // Clearing the items also drops the blank placeholder row added by the designer,
                // so only counters and macros remain, and every Tag can be cast to BaseVariable.
                lvAdd.Items.Clear();
                // Images are cleared together with the items because each item's image key is a
                // counter or macro name from the previous load.
                imlAdd.Images.Clear();
                // In Details view, row icons come from SmallImageList, so the image keys passed to
                // each ListViewItem are resolved against imlAdd.
                lvAdd.SmallImageList = imlAdd;
                // Counters load before macros, so when a macro's caption matches a counter's, only
                // the counter is listed.
                loadCounterList(_legend.StructureName);
                loadMacroList(_legend.StructureName);
                // Ticking has to run after both lists are filled, since it only visits rows that
                // already exist.
                setCheckedItems();
            }
            catch
            {
            }
        }

        private void setCheckedItems()
        {
            try
            {
                foreach (ListViewItem item in lvAdd.Items)
                {
                    foreach (GUI.Legend.BaseItem baseItem in _legend.BaseItems)
                    {
                        // A Tag that is not a BaseVariable makes this cast throw. The catch then
                        // ends ticking for every remaining row.
                        BaseVariable baseVariable = (BaseVariable)item.Tag;
                        // Items are matched by Name, while rows are deduplicated by Caption. A
                        // legend entry with no listed row leaves nothing ticked, and rows with no
                        // legend entry stay unticked.
                        if (baseItem.Item.Name == baseVariable.Name)
                        {
                            // If several legend entries share a name, the last one decides the
                            // tick.
                            item.Checked = baseItem.Visible;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void loadCounterList(string dataStructure)
        {
            try
            {
                // Each counter is compared against every row added so far, including earlier
                // counters from this same list, so duplicates within the counter list are also
                // collapsed.
                foreach (Counter counter in Globals.Project.GetCounterList(dataStructure))
                {
                    bool captionIsNew = true;
                    foreach (ListViewItem item in lvAdd.Items)
                    {
                        // Captions are compared without regard to case, so "Flow" and "FLOW" give
                        // one row. The first item with a caption wins and later ones are skipped.
                        if (item.SubItems[1].Text.ToUpper() == counter.Caption.ToUpper())
                        {
                            captionIsNew = false;
                            break;
                        }
                    }
                    if (captionIsNew)
                    {
                        // If Symbol itself is null, this throws and the remaining counters are
                        // skipped. Macros still load, because they run in a separate try block.
                        if (counter.Symbol.Image != null)
                        {
                            // The symbol image is copied into a new Bitmap before it goes into the
                            // image list. Items without a symbol are still listed, just with no
                            // image key.
                            Bitmap bitmap = new Bitmap(counter.Symbol.Image);
                            imlAdd.Images.Add(counter.Name, bitmap);
                            // The second constructor argument is the image key, which is
                            // counter.Name, the same key used for the image just added. The row's
                            // Tag holds the counter itself, which SelectedItems returns later.
                            lvAdd.Items.Add(new ListViewItem(new string[3] { "", counter.Caption, "COUNTER" }, counter.Name)).Tag = counter;
                        }
                        else
                        {
                            lvAdd.Items.Add(new ListViewItem(new string[3] { "", counter.Caption, "COUNTER" })).Tag = counter;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Mirrors loadCounterList, but tags rows with "MACRO" and is always called after the
        /// counters are in the list.
        /// </summary>
        private void loadMacroList(string dataStructure)
        {
            try
            {
                foreach (Macro macro in Globals.Project.GetMacroList(dataStructure))
                {
                    bool captionIsNew = true;
                    foreach (ListViewItem item in lvAdd.Items)
                    {
                        // Column 1 is the Description column holding the caption. Example: counter
                        // "Flow" is already listed, so macro "flow" matches here and is not added.
                        if (item.SubItems[1].Text.ToUpper() == macro.Caption.ToUpper())
                        {
                            captionIsNew = false;
                            break;
                        }
                    }
                    if (captionIsNew)
                    {
                        if (macro.Symbol.Image != null)
                        {
                            Bitmap bitmap = new Bitmap(macro.Symbol.Image);
                            imlAdd.Images.Add(macro.Name, bitmap);
                            lvAdd.Items.Add(new ListViewItem(new string[3] { "", macro.Caption, "MACRO" }, macro.Name)).Tag = macro;
                        }
                        else
                        {
                            lvAdd.Items.Add(new ListViewItem(new string[3] { "", macro.Caption, "MACRO" })).Tag = macro;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The three flags share one OK result. The caller tells the choices apart by which flag is
        /// set, and only one is set per close.
        /// </summary>
        private void llInsertNew_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            AddNewCounter = true;
            // Setting DialogResult on a form shown modally closes it, so no explicit Close call is
            // needed.
            base.DialogResult = DialogResult.OK;
        }

        private void llInsertNewMacro_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            AddNewMacro = true;
            base.DialogResult = DialogResult.OK;
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            AddNewSelected = true;
            // btnAdd has no DialogResult set in the designer, so this handler alone closes the
            // form with OK. Cancel closes through its own DialogResult.Cancel and sets no flag.
            base.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The components container owns imlAdd, since the image list is constructed with it, so
        /// disposing the container releases the image list as well.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout code. It wires the two insert links and the OK button to the handlers
        /// above, and places the form as a fixed tool window centred on its parent.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem = new System.Windows.Forms.ListViewItem("");
            lMacroManager = new System.Windows.Forms.LinkLabel();
            llInsertNewMacro = new System.Windows.Forms.LinkLabel();
            lvAdd = new System.Windows.Forms.ListView();
            columnHeader5 = new System.Windows.Forms.ColumnHeader();
            columnHeader7 = new System.Windows.Forms.ColumnHeader();
            columnHeader8 = new System.Windows.Forms.ColumnHeader();
            label1 = new System.Windows.Forms.Label();
            llInsertNewCounter = new System.Windows.Forms.LinkLabel();
            btnCancel = new DevExpress.XtraEditors.SimpleButton();
            btnAdd = new DevExpress.XtraEditors.SimpleButton();
            imlAdd = new System.Windows.Forms.ImageList(components);
            SuspendLayout();
            lMacroManager.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lMacroManager.LinkColor = System.Drawing.Color.Black;
            lMacroManager.Location = new System.Drawing.Point(248, 4);
            lMacroManager.Name = "lMacroManager";
            lMacroManager.Size = new System.Drawing.Size(101, 22);
            lMacroManager.TabIndex = 45;
            lMacroManager.TabStop = true;
            lMacroManager.Text = "Macro Manager";
            lMacroManager.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            lMacroManager.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(lMacroManager_LinkClicked);
            llInsertNewMacro.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            llInsertNewMacro.LinkColor = System.Drawing.Color.Black;
            llInsertNewMacro.Location = new System.Drawing.Point(114, 9);
            llInsertNewMacro.Name = "llInsertNewMacro";
            llInsertNewMacro.Size = new System.Drawing.Size(96, 22);
            llInsertNewMacro.TabIndex = 44;
            llInsertNewMacro.TabStop = true;
            llInsertNewMacro.Text = "Add New Macro";
            llInsertNewMacro.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(llInsertNewMacro_LinkClicked);
            lvAdd.CheckBoxes = true;
            lvAdd.Columns.AddRange(new System.Windows.Forms.ColumnHeader[3] { columnHeader5, columnHeader7, columnHeader8 });
            lvAdd.FullRowSelect = true;
            lvAdd.HideSelection = false;
            listViewItem.StateImageIndex = 0;
            lvAdd.Items.AddRange(new System.Windows.Forms.ListViewItem[1] { listViewItem });
            lvAdd.Location = new System.Drawing.Point(9, 55);
            lvAdd.Name = "lvAdd";
            lvAdd.Size = new System.Drawing.Size(343, 270);
            lvAdd.TabIndex = 43;
            lvAdd.UseCompatibleStateImageBehavior = false;
            lvAdd.View = System.Windows.Forms.View.Details;
            columnHeader5.Text = "Include";
            columnHeader5.Width = 58;
            columnHeader7.Text = "Description";
            columnHeader7.Width = 200;
            columnHeader8.Text = "Type";
            columnHeader8.Width = 72;
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(6, 39);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(220, 13);
            label1.TabIndex = 41;
            label1.Text = "Select existing items to include in legend:";
            llInsertNewCounter.ForeColor = System.Drawing.Color.Black;
            llInsertNewCounter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            llInsertNewCounter.LinkColor = System.Drawing.Color.Black;
            llInsertNewCounter.Location = new System.Drawing.Point(6, 9);
            llInsertNewCounter.Name = "llInsertNewCounter";
            llInsertNewCounter.Size = new System.Drawing.Size(102, 22);
            llInsertNewCounter.TabIndex = 40;
            llInsertNewCounter.TabStop = true;
            llInsertNewCounter.Text = "Add New Counter";
            llInsertNewCounter.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(llInsertNew_LinkClicked);
            btnCancel.Appearance.BackColor = System.Drawing.SystemColors.Control;
            btnCancel.Appearance.Options.UseBackColor = true;
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(277, 331);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 47;
            btnCancel.Text = "Cancel";
            btnCancel.ToolTip = "Close";
            btnAdd.Appearance.BackColor = System.Drawing.SystemColors.Control;
            btnAdd.Appearance.Options.UseBackColor = true;
            btnAdd.Location = new System.Drawing.Point(169, 331);
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new System.Drawing.Size(75, 23);
            btnAdd.TabIndex = 46;
            btnAdd.Text = "OK";
            btnAdd.ToolTip = "Add the selected counters and macros to the active legend.";
            btnAdd.Click += new System.EventHandler(btnOpen_Click);
            imlAdd.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            imlAdd.ImageSize = new System.Drawing.Size(24, 24);
            imlAdd.TransparentColor = System.Drawing.Color.Transparent;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(361, 359);
            base.Controls.Add(btnCancel);
            base.Controls.Add(btnAdd);
            base.Controls.Add(lMacroManager);
            base.Controls.Add(llInsertNewMacro);
            base.Controls.Add(lvAdd);
            base.Controls.Add(label1);
            base.Controls.Add(llInsertNewCounter);
            base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            base.Name = "frmAddLegendItem";
            base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Select Legend Items";
            base.Load += new System.EventHandler(frmAddLegendItem_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
