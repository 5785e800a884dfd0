/*
 * Each listing asks a fresh TemplateRegistry for the import structure entries and shows them by
 * name. Edit, also reached by double-clicking, loads the entry's file into the structure editor
 * and shows the editor only if loading succeeded. Remove asks for confirmation before
 * unregistering. Both rebuild the list afterwards so it follows the register.
 */
using System;
using System.Windows.Forms;
using RENREDOR.Classes.Objects.StructureHandling;

namespace RENREDOR.Forms.Editors
{
    /// <summary>
    /// Lists the registered import structure templates; Edit opens the selected one in the import
    /// structure editor and Remove takes it off the register (the file stays).
    /// </summary>
    public class frmImportStructureManager : Form
    {
        private ListBox lstStructures = new ListBox { Dock = DockStyle.Fill };

        public frmImportStructureManager()
        {
            Text = "Import Structures";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new System.Drawing.Size(420, 320);
            Button btnEdit = new Button { Text = "Edit" };
            Button btnRemove = new Button { Text = "Remove" };
            // Close and Escape both end the dialog with OK; there is nothing to apply, as removals
            // take effect at once.
            Button btnClose = new Button { Text = "Close", DialogResult = DialogResult.OK };
            btnEdit.Click += btnEdit_Click;
            btnRemove.Click += btnRemove_Click;
            lstStructures.DoubleClick += btnEdit_Click;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            buttons.Controls.Add(btnClose);
            buttons.Controls.Add(btnRemove);
            buttons.Controls.Add(btnEdit);
            Controls.Add(lstStructures);
            Controls.Add(buttons);
            CancelButton = btnClose;
            listStructures();
        }

        private void listStructures()
        {
            lstStructures.Items.Clear();
            // A null result from the registry is treated as an empty list.
            foreach (TemplateRegistry.RegTemplateEntry entry in new TemplateRegistry().ListAllTemplates(TemplateRegistry.TemplateTypes.ImportStructure) ?? new System.Collections.Generic.List<TemplateRegistry.RegTemplateEntry>())
            {
                lstStructures.Items.Add(entry);
            }
            // The items are the registry entries themselves, so the handlers get them back from
            // SelectedItem; the list shows their Name.
            lstStructures.DisplayMember = "Name";
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // With nothing selected this is null and the click does nothing.
            TemplateRegistry.RegTemplateEntry entry = lstStructures.SelectedItem as TemplateRegistry.RegTemplateEntry;
            if (entry != null)
            {
                frmDataImportStructureEditor editor = new frmDataImportStructureEditor();
                if (editor.LoadStructureFile(entry.Filename))
                {
                    editor.ShowDialog(this);
                }
                // Refreshed whether or not the file loaded or the editor was shown.
                listStructures();
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            TemplateRegistry.RegTemplateEntry entry = lstStructures.SelectedItem as TemplateRegistry.RegTemplateEntry;
            // The confirmation is asked only when an entry is selected, since the null check comes
            // first.
            if (entry != null && MessageBox.Show("Remove " + entry.Name + " from the list?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                new TemplateRegistry().UnregisterStructure(entry);
                listStructures();
            }
        }
    }
}
