/*
 * Edits one import structure: vgrSettings is handed with fs.BaseProperties to IO.LoadActiveScreen,
 * and vgrColumns is bound to the table from fs.GetStructureEditTable. On a focus change the grid
 * is passed to IO.CollectActiveScreen, the new row may get an editor picked by its index or by the
 * CustomProperty in its Tag, and the row is kept in pr_currentRow for the Enter-key, list and
 * remove-parameter handlers. New, Open and loading from a database table replace or reload fs and
 * rebind both grids. Save and Save As pass both grids to IO.CollectActiveScreen, update
 * fs.TemplateProperties, write the file and register it. Most handlers swallow exceptions, while
 * the save and load paths show the message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;
using RENREDOR.Classes;
using GUI;
using RENREDOR.Classes.Objects;
using RENREDOR.Classes.Objects.StructureHandling;
using TubeProUI;
using TubeProForms;
using CustomProperty = GUI.CustomProperty;

namespace RENREDOR.Forms
{
   /// <summary>
   /// Editor form for one import structure. The current structure is held in fs, settings are
   /// edited in vgrSettings and data columns in vgrColumns, and both grids are rebuilt from fs
   /// whenever fs is replaced or reloaded.
   /// </summary>
   public class frmDataImportStructureEditor : XtraForm
   {
       /// <summary>
       /// Every load, collect and list-building call in the form, for both grids, goes through this
       /// one instance.
       /// </summary>
       private GUI.IO IO = new GUI.IO();
       /// <summary>
       /// Replaced as a whole by New, Open and LoadStructureFile, so nothing may keep a reference
       /// to an earlier instance.
       /// </summary>
       private RENREDOR.Classes.Objects.ImportStructure fs = new RENREDOR.Classes.Objects.ImportStructure(true);
       /// <summary>
       /// Holds the last row focused in either grid. The key and selection handlers write into it,
       /// so it can point at a row of the other grid, or be null before any row has been focused.
       /// </summary>
       private EditorRow pr_currentRow = null;
       /// <summary>
       /// Designer container for components; Dispose releases it only when it is not null.
       /// </summary>
       private System.ComponentModel.IContainer components = null;

       /// <summary>
       /// Only builds the controls; both grids stay empty until the Load event runs
       /// frmDataImportStructureEditor_Load.
       /// </summary>
       public frmDataImportStructureEditor()
       {
           InitializeComponent();

       }

       /// <summary>
       /// Attached to the toolbar New button in InitializeComponent. It replaces fs, so unsaved
       /// edits in the old structure are dropped, and then rebinds both grids from the new one.
       /// </summary>
       private void btnNew_Click(object sender, EventArgs e)
       {
           fs = new RENREDOR.Classes.Objects.ImportStructure(true);
           IO.LoadActiveScreen(fs.BaseProperties, vgrSettings, 0, false);

           // A new edit table is bound, so the columns grid drops the old structure's columns and
           // shows the new one's.
           vgrColumns.DataSource = fs.GetStructureEditTable();
       }


       /// <summary>
       /// Rebinds from whatever fs holds when the form first loads, so a structure passed to
       /// LoadStructureFile before the form is shown stays in place.
       /// </summary>
       private void frmDataImportStructureEditor_Load(object sender, EventArgs e)
       {
           IO.LoadActiveScreen(fs.BaseProperties, vgrSettings, 0, false);
           vgrColumns.DataSource = fs.GetStructureEditTable();
       }

       #region Columns Grid Events
       /// <summary>
       /// Focus is the main place where a column row gets its special editor, so a row keeps its
       /// default editor until it has been focused once.
       /// </summary>
       void vgrColumns_FocusedRowChanged(object sender, DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventArgs e)
       {
           try
           {
               // A row that is not an EditorRow makes this cast throw, and the catch then skips
               // both the collect and the editor change.
               DevExpress.XtraVerticalGrid.Rows.EditorRow erow = (DevExpress.XtraVerticalGrid.Rows.EditorRow)e.Row;
               // Collect the grid into the structure before the focused row gets a new editor, so
               // the value typed in the row just left is kept.
               IO.CollectActiveScreen(vgrColumns, 0);
               pr_ColumnsLoadVRow(erow, 0);
           }
           catch
           {
           }
       }

       /// <summary>
       /// Assigns the editor for a column-grid row by its index: 2 is the mapping, 3 is Visible and
       /// 4 is the data type. Reordering the rows of the edit table changes which row gets which
       /// editor. Other indexes keep their default editor. Exceptions are swallowed, so a failed
       /// lookup leaves the row unchanged.
       /// </summary>
       void pr_ColumnsLoadVRow(DevExpress.XtraVerticalGrid.Rows.EditorRow pr, Int32 GroupIndex)
       {
           try
           {
               // Set before the switch, so the row becomes current for the Enter-key handlers even
               // when building its editor throws below.
               pr_currentRow = pr;
               // For example, the third row in the grid has Index 2 and gets the mapping list,
               // while rows at Index 0 and 1 match no case.
               int editorrow_id = pr.Properties.Row.Index;
               switch (editorrow_id)
               {
                   //REQUIRED
                   case 3: //Visible
                       {
                           // Typing is disabled, so the stored value is always one of the listed
                           // items.
                           RepositoryItemComboBox r1 = new RepositoryItemComboBox();
                           r1.TextEditStyle = TextEditStyles.DisableTextEditor;
                           r1.Items.Add("Yes");
                           r1.Items.Add("No");

                           // A new repository item is created on every focus, so the Yes and No
                           // items are never added twice to the same editor.
                           pr.Properties.RowEdit = r1;
                       }
                       break;
                   case 4: //Data type
                       {
                           // These strings are stored as the column's data type and have to match
                           // the names the structure reads back. Renaming an item breaks files
                           // that were saved with the old name.
                           RepositoryItemComboBox r1 = new RepositoryItemComboBox();
                           r1.TextEditStyle = TextEditStyles.DisableTextEditor;
                           r1.Items.Add("Text");
                           r1.Items.Add("Number");
                           r1.Items.Add("List");
                           r1.Items.Add("Auto List");
                           r1.Items.Add("Heading");
                           r1.Items.Add("Date");
                           r1.Items.Add("DateTime");
                           r1.Items.Add("Time");
                           r1.Items.Add("Picture");
                           r1.Items.Add("Color");
                           r1.Items.Add("Hyperlink");
                           r1.Items.Add("Yes/No");
                           r1.Items.Add("Calculated");
                           r1.Items.Add("Point");
                           r1.Items.Add("Feet");
                           r1.Items.Add("Meters");

                           // Assigning RowEdit replaces whatever editor the row had, including one
                           // set when it was focused earlier.
                           pr.Properties.RowEdit = r1;
                       }
                       break;
                   // Unlike the Visible and data type lists, this combo keeps the default text
                   // style, so a name that is not in the list can still be typed.
                   case 2: //Mapped to ODT Table Column Name
                       {
                           RepositoryItemComboBox o1 = new RepositoryItemComboBox();
                           // Built anew on each focus from the project's current layout, so
                           // columns added to the project later appear the next time the row is
                           // focused. For example, target columns Tube and Depth give the items
                           // [NO MAPPING], [NO MAPPING - HIDE], Col and Depth.
                           List<string> o1list = new List<string>();
                           // The two mapping sentinels come first, ahead of the real column names.
                           o1list.Add("[NO MAPPING]");
                           o1list.Add("[NO MAPPING - HIDE]");
                           // Only the first section of the current project layout supplies the
                           // target columns. If no project or section is loaded, this throws, the
                           // catch swallows it and the row keeps its previous editor.
                           foreach (System.Data.DataColumn c in Globals.Project.Layout.Sections[0].DataSource.dataTable.Columns)
                           {
                               // A target column named "Tube" is offered as "Col", so a mapping to
                               // it is stored as "Col" and not as "Tube".
                               if (c.ColumnName == "Tube")
                               {
                                   o1list.Add("Col");
                               }
                               else
                               {
                                   o1list.Add(c.ColumnName);
                               }
                           }
                           o1.Items.AddRange(o1list);
                           pr.Properties.RowEdit = o1;
                       }
                       break;

               }
           }
           catch
           {
           }
       }
       /// <summary>
       /// Works on vgrColumns.FocusedRow, not on the sender, and expects the row Tag to be a
       /// CustomProperty.PropertyType value. A Tag of another type fails the cast and the click is
       /// ignored.
       /// </summary>
       protected virtual void pr_ColumnsEditButtonClicked(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
       {
           try
           {
               DevExpress.XtraVerticalGrid.Rows.EditorRow erow = (DevExpress.XtraVerticalGrid.Rows.EditorRow)vgrColumns.FocusedRow;
               // Rows without a Tag have no property type and get no button action.
               if (erow.Tag == null)
               {
                   return;
               }
               CustomProperty.PropertyType pt = (CustomProperty.PropertyType)erow.Tag;
               switch (pt)
               {
                   // Hyperlink is the only type with an action here. A null row Value throws at
                   // ToString and the catch ignores the click.
                   case CustomProperty.PropertyType.Hyperlink:
                       {
                           // The row value is handed to the shell, which opens it with whatever
                           // the system associates with it.
                           System.Diagnostics.Process.Start(erow.Properties.Value.ToString());
                       }
                       break;
               }
           }
           catch
           {
           }

       }
       /// <summary>
       /// Enter arrives here as character 13 ('\r'). The typed text goes into pr_currentRow, the
       /// last row focused in either grid, and is not looked up from the sender.
       /// </summary>
       protected virtual void pr_ColumnsEditKeyPressed(object sender, System.Windows.Forms.KeyPressEventArgs e)
       {
           try
           {
               char kc = e.KeyChar;
               // Only Enter commits. Other keys pass through to the editor.
               if (kc == (char)(Int32)'\r')
               {
                   // The cast assumes the sender is a TextBox. Any other sender throws and the key
                   // is ignored.
                   TextBox r1 = (TextBox)sender;
                   pr_currentRow.Properties.Value = r1.Text;
                   // Marking the key as handled keeps the Enter character out of the editor text.
                   e.Handled = true;
               }
           }
           catch
           {
           }
       }
       /// <summary>
       /// Handles Enter at KeyDown for button editors, where the sender is a ButtonEdit. Any other
       /// sender type fails the cast and the key is left to the grid.
       /// </summary>
       private void pr_ColumnsEditKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
       {
           try
           {
               var kc = e.KeyCode;
               if (kc == System.Windows.Forms.Keys.Return)
               {
                   DevExpress.XtraEditors.ButtonEdit r1 = (DevExpress.XtraEditors.ButtonEdit)sender;
                   pr_currentRow.Properties.Value = r1.Text;
                   // Rebuild the row's editor after the commit so that its list reflects the new
                   // value.
                   pr_ColumnsLoadVRow(pr_currentRow, 0);
                   e.Handled = true;
               }
           }
           catch
           {
           }
       }
       private void pr_ColumnsEditValueChanged(object sender, System.EventArgs e)
       {
       }


       #endregion

       #region Settings Grid Events
       /// <summary>
       /// Assigns the settings-grid editor from the CustomProperty stored in the row Tag. A row
       /// whose Tag is not a CustomProperty throws in the cast and is left unchanged.
       /// </summary>
       void pr_SettingsLoadVRow(DevExpress.XtraVerticalGrid.Rows.EditorRow pr)
       {
           try
           {
               // A null row does nothing here, so pr_currentRow keeps the previous row and no
               // collect takes place.
               if (pr != null)
               {
                   // Collect first so the previous row's edit reaches fs.BaseProperties before any
                   // list is rebuilt from it.
                   IO.CollectActiveScreen(vgrSettings, 0);
                   pr_currentRow = pr;
                   CustomProperty param = (CustomProperty)pr.Tag;
                   if (param.Type != null)
                   {                       
                       switch (param.Type)
                       {
                           // A calculator dropdown with a numeric mask, so the result is stored as
                           // a number.
                           case CustomProperty.PropertyType.Calculator:
                               {
                                   RepositoryItemCalcEdit r1 = new RepositoryItemCalcEdit();
                                   r1.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                                   pr.Properties.RowEdit = r1;
                               }
                               break;
                           // Number and Feet share a plain text box with a numeric mask, so only
                           // numeric input is accepted.
                           case CustomProperty.PropertyType.Number:
                           case CustomProperty.PropertyType.Feet:
                               RepositoryItemTextEdit r1b = new RepositoryItemTextEdit();
                               r1b.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                               pr.Properties.RowEdit = r1b;
                               break;

                           // These three types share a button editor wired to all four settings
                           // handlers. On a click, Hyperlink opens its value, Filename acts only
                           // for "MDB Structure File", and ButtonEdit has no case in
                           // pr_SettingsEditButtonClicked, so its button does nothing.
                           case CustomProperty.PropertyType.Hyperlink:
                           case CustomProperty.PropertyType.Filename:
                           case CustomProperty.PropertyType.ButtonEdit:
                               {
                                   RepositoryItemButtonEdit r1 = new RepositoryItemButtonEdit();
                                   // The handlers attach to a repository item created on this
                                   // focus, so each focus adds them once, to that new item.
                                   r1.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(pr_SettingsEditButtonClicked);
                                   r1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(pr_SettingsEditKeyPressed);
                                   r1.EditValueChanged += new System.EventHandler(pr_SettingsEditValueChanged);
                                   r1.KeyDown += new System.Windows.Forms.KeyEventHandler(pr_SettingsEditKeyDown);
                                   // No mask is applied, so file paths and links can be typed
                                   // without restriction.
                                   r1.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
                                   pr.Properties.RowEdit = r1;


                               }
                               break;

                           case CustomProperty.PropertyType.DataSourceColumnList:
                           case CustomProperty.PropertyType.List:
                               {
                                   // The list items come from the structure's own properties.
                                   // loadRowListItems is relied on to attach the combo to the row
                                   // itself, because this branch never assigns RowEdit.
                                   RepositoryItemComboBox r1 = IO.loadRowListItems(fs.BaseProperties, pr);
                                   if (param.Name == "Predefined Type")
                                   {
                                       // The Contains check keeps the extra predefined type from
                                       // being added again each time the row regains focus.
                                       if (!r1.Items.Contains("Selrodex Magnifi TXT"))
                                       {
                                           r1.Items.Add("Selrodex Magnifi TXT");
                                       }
                                   }
                                   // Choosing an item runs pr_SettingsSelectedValueChanged, which
                                   // writes the choice to pr_currentRow and reloads the whole
                                   // settings grid.
                                   r1.SelectedValueChanged += new System.EventHandler(pr_SettingsSelectedValueChanged);
                               }
                               break;

                           // Date rows get a calendar without time editing, so only the date part
                           // is picked.
                           case CustomProperty.PropertyType.Date:
                               {
                                   RepositoryItemDateEdit r1 = new RepositoryItemDateEdit();
                                   r1.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.False;
                                   pr.Properties.RowEdit = r1;
                               }
                               break;

                           case CustomProperty.PropertyType.DateTime:
                               // Read-only DateTime and Time rows keep their default editor, so
                               // they stay non-editable.
                               if (pr.Properties.ReadOnly != true)
                               {
                                   RepositoryItemDateEdit r1 = new RepositoryItemDateEdit();
                                   // The edit mask is also used for display, so the value looks
                                   // the same whether or not the editor is open.
                                   r1.Mask.UseMaskAsDisplayFormat = true;
                                   r1.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
                                   pr.Properties.RowEdit = r1;
                               }
                               break;

                           case CustomProperty.PropertyType.Time:
                               if (pr.Properties.ReadOnly != true)
                               {
                                   // Time rows get a time editor under the same read-only rule as
                                   // DateTime rows.
                                   RepositoryItemTimeEdit r1 = new RepositoryItemTimeEdit();
                                   r1.Mask.UseMaskAsDisplayFormat = true;
                                   pr.Properties.RowEdit = r1;
                               }
                               break;

                           // The list comes from loadRowListItems, but no SelectedValueChanged
                           // handler is attached here, so a Yes/No choice does not trigger the
                           // whole-grid reload that List rows get.
                           case CustomProperty.PropertyType.YesNo:
                               IO.loadRowListItems(fs.BaseProperties, pr);
                               break;

                           case CustomProperty.PropertyType.Color:
                               RepositoryItemColorPickEdit r2 = new RepositoryItemColorPickEdit();
                               // Integer mode stores the colour as a number, not as a name.
                               r2.ColorText = DevExpress.XtraEditors.Controls.ColorText.Integer;
                               pr.Properties.RowEdit = r2;
                               break;
                           case CustomProperty.PropertyType.Font:
                               RepositoryItemFontEdit r3 = new RepositoryItemFontEdit();
                               pr.Properties.RowEdit = r3;
                               break;
                           case CustomProperty.PropertyType.UpDown:
                               {
                                   RepositoryItemSpinEdit r1 = new RepositoryItemSpinEdit();
                                   // The spin editor is limited to values from 5 to 144.
                                   r1.MaxValue = 144;
                                   r1.MinValue = 5;
                                   pr.Properties.RowEdit = r1;
                               }
                               break;
                           case CustomProperty.PropertyType.Text:
                           case CustomProperty.PropertyType.Parameter:
                               {
                                   // These names get a glyph button. Its click is routed through
                                   // pr_SettingsEditButtonClicked, which handles only the "MDB
                                   // Table Name" name specially.
                                   if (param.Name == "Socrata Endpoint" || param.Name=="Socrata Resource")
                                   {
                                       RepositoryItemButtonEdit rie = new RepositoryItemButtonEdit();
                                       // Buttons[0] is the single button a new
                                       // RepositoryItemButtonEdit starts with; it is turned into a
                                       // glyph with a tooltip.
                                       rie.Buttons[0].ToolTip = "Load structure from Endpoint";
                                       rie.Buttons[0].Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph;
                                       rie.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(pr_SettingsEditButtonClicked);
                                       rie.KeyPress += new System.Windows.Forms.KeyPressEventHandler(pr_SettingsEditKeyPressed);
                                       pr.Properties.RowEdit = rie;
                                   }
                                   else if (param.Name == "MDB Table Name")
                                   {
                                       // The button on this row reads the column layout from the
                                       // database table.
                                       RepositoryItemButtonEdit rie = new RepositoryItemButtonEdit();
                                       rie.Buttons[0].ToolTip = "Load structure from Data Table";
                                       rie.Buttons[0].Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph;
                                       rie.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(pr_SettingsEditButtonClicked);
                                       rie.KeyPress += new System.Windows.Forms.KeyPressEventHandler(pr_SettingsEditKeyPressed);
                                       pr.Properties.RowEdit = rie;
                                   }
                                   else
                                   {
                                       // Any other Text or Parameter row, including parameters
                                       // added with tsbAddParam, gets a plain button that opens
                                       // the frmText dialog through the else branch of
                                       // pr_SettingsEditButtonClicked.
                                       RepositoryItemButtonEdit r1 = new RepositoryItemButtonEdit();
                                       r1.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(pr_SettingsEditButtonClicked);
                                       pr.Properties.RowEdit = r1;

                                   }
                               }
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
       /// A category row, or any other row that is not an EditorRow, fails the cast and is ignored.
       /// For an editor row the grid is collected here and again inside pr_SettingsLoadVRow.
       /// </summary>
       void vgrSettings_FocusedRowChanged(object sender, DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventArgs e)
       {
           try
           {
               DevExpress.XtraVerticalGrid.Rows.EditorRow erow = (DevExpress.XtraVerticalGrid.Rows.EditorRow)e.Row;
               IO.CollectActiveScreen(vgrSettings, 0);
               pr_SettingsLoadVRow(erow);

           }
           catch
           {
           }


       }
       /// <summary>
       /// Acts on vgrSettings.FocusedRow and its CustomProperty Tag, not on the sender's row.
       /// Hyperlink opens the value through the shell, Filename opens the file dialog for one
       /// setting, and Text or Parameter rows either load the table layout or open a text dialog.
       /// </summary>
       protected virtual void pr_SettingsEditButtonClicked(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
       {
           try
           {

               DevExpress.XtraVerticalGrid.Rows.EditorRow erow = (DevExpress.XtraVerticalGrid.Rows.EditorRow)vgrSettings.FocusedRow;
               GUI.CustomProperty p = (GUI.CustomProperty)erow.Tag;
               switch (p.Type)
               {
                   case GUI.CustomProperty.PropertyType.Hyperlink:
                       {
                           System.Diagnostics.Process.Start(erow.Properties.Value.ToString());
                       }
                       break;
                   case GUI.CustomProperty.PropertyType.Filename:
                       {
                           // Only this filename setting opens the file dialog. Other Filename rows
                           // do nothing on click.
                           if (p.Name == "MDB Structure File")
                           {
                               cdlOpen.Filter = "MDB Files (*.MDB|*.MDB";
                               if (cdlOpen.ShowDialog() == DialogResult.OK)
                               {
                                   erow.Properties.Value = cdlOpen.FileName;
                                   // EditingValue is set as well, so the open editor shows the
                                   // chosen path and the collect below does not overwrite it with
                                   // the old text.
                                   vgrSettings.EditingValue = cdlOpen.FileName;
                                   IO.CollectActiveScreen(vgrSettings, 0);
                                   // The grid is reloaded from the structure so that every row
                                   // shows the collected values.
                                   IO.LoadActiveScreen(fs.BaseProperties, vgrSettings, 0, false);
                               }
                           }
                       }
                       break;
                   case GUI.CustomProperty.PropertyType.Text:
                   case GUI.CustomProperty.PropertyType.Parameter:
                       {
                           // The inner try gives this path its own message box, so a failed table
                           // load is reported to the user, while other failures in this handler
                           // are swallowed.
                           if (p.Name == "MDB Table Name")
                           {
                               // Collect first so the table name, file and password typed in the
                               // grid are the values the load reads.
                               IO.CollectActiveScreen(vgrSettings, 0);
                               try
                               {
                                   loadStructureFromMDB();
                               }
                               catch (Exception ex)
                               {
                                   MessageBox.Show(ex.Message, "Error Loading Structure");
                               }
                           }
                           else
                           {
                               // Every other Text or Parameter row edits its text in frmText;
                               // Cancel leaves the editor text as it was.
                               Forms.Editors.frmText f = new Forms.Editors.frmText();
                               // Post the editor before reading the sender's text so the dialog
                               // starts from the latest input.
                               vgrSettings.PostEditor();
                               // ButtonEdit derives from TextEdit, so the button editors assigned
                               // in pr_SettingsLoadVRow pass this cast.
                               DevExpress.XtraEditors.TextEdit t = (DevExpress.XtraEditors.TextEdit)sender;
                               f.EditText = t.Text;
                               if (f.ShowDialog() == DialogResult.OK)
                               {
                                   // Only the editor text is changed here; this handler writes
                                   // nothing to the row Value and makes no collect call.
                                   t.Text = f.EditText;
                               }
                           }
                       }
                       break;
               }
           }
           catch
           {
           }
       }
       /// <summary>
       /// Same Enter handling as in the columns grid: character 13 writes the sender's text into
       /// pr_currentRow, which may be a row of either grid.
       /// </summary>
       protected virtual void pr_SettingsEditKeyPressed(object sender, System.Windows.Forms.KeyPressEventArgs e)
       {
           try
           {
               char kc = e.KeyChar;
               if (kc == (char)(Int32)'\r')
               {
                   TextBox r1 = (TextBox)sender;
                   pr_currentRow.Properties.Value = r1.Text;
                   e.Handled = true;
               }
           }
           catch
           {
           }
       }
       /// <summary>
       /// After the text is written, the row is passed back to pr_SettingsLoadVRow, which calls
       /// IO.CollectActiveScreen first and then builds a new editor for the row.
       /// </summary>
       private void pr_SettingsEditKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
       {
           try
           {
               var kc = e.KeyCode;
               if (kc == System.Windows.Forms.Keys.Return)
               {
                   DevExpress.XtraEditors.ButtonEdit r1 = (DevExpress.XtraEditors.ButtonEdit)sender;
                   pr_currentRow.Properties.Value = r1.Text;
                   pr_SettingsLoadVRow(pr_currentRow);
                   e.Handled = true;
               }
           }
           catch
           {
           }
       }
       private void pr_SettingsEditValueChanged(object sender, System.EventArgs e)
       {
       }


       #endregion

       private void vgrSettings_Click(object sender, EventArgs e)
       {

       }
       /// <summary>
       /// Each list choice is written, collected and then reloaded into the whole grid, because a
       /// choice can change other rows of the settings.
       /// </summary>
       void pr_SettingsSelectedValueChanged(object sender, System.EventArgs e)
       {
           // This handler has no try block, so a failed cast or a null SelectedItem raises out of
           // the event instead of being ignored.
           DevExpress.XtraEditors.ComboBoxEdit r1 = (DevExpress.XtraEditors.ComboBoxEdit)sender;
           pr_currentRow.Properties.Value = r1.SelectedItem.ToString();
           IO.CollectActiveScreen(vgrSettings, 0);
           IO.LoadActiveScreen(fs.BaseProperties, vgrSettings, 0, false);
       }
       private void vgrSettings_Resize(object sender, EventArgs e)
       {
       }

       /// <summary>
       /// TabPages[1] is tbActive, the Data Columns page. Opening it enables Add and Delete Column,
       /// and going back to Import Settings at index 0 disables them, which matches the disabled
       /// state InitializeComponent sets while tbMain is selected.
       /// </summary>
       private void tcMain_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
       {
           //Enable/Disable Columns Toolbar Buttons as necessary
           if (tcMain.SelectedTabPage == tcMain.TabPages[1])
           {
               btnAddColumn.Enabled = true;
               btnDeleteColumn.Enabled = true;
           }
           else
           {
               btnAddColumn.Enabled = false;
               btnDeleteColumn.Enabled = false;
           }
       }

       private void comboBoxEdit1_SelectedValueChanged(object sender, EventArgs e)
       {

       }

       /// <summary>
       /// AutoFocusNewRecord is set in InitializeComponent, so the added record becomes the focused
       /// one.
       /// </summary>
       private void btnAddColumn_Click(object sender, EventArgs e)
       {
           try
           {
               // Post the pending edit first so it is not lost when the grid moves to the new
               // record.
               vgrColumns.PostEditor();
               vgrColumns.AddNewRecord();
           }
           catch
           {
           }
       }

       /// <summary>
       /// Deletes the focused record without asking for confirmation; any exception from the grid
       /// is swallowed.
       /// </summary>
       private void btnDeleteColumn_Click(object sender, EventArgs e)
       {
           try
           {
               vgrColumns.DeleteRecord(vgrColumns.FocusedRecord);
           }
           catch
           {
           }
       }

       private void mnuSaveAs_Click(object sender, EventArgs e)
       {
           saveFileAs();
       }

       /// <summary>
       /// Writes only when the first filter is chosen. Any other filter index skips the write but
       /// still registers the structure and retitles the form with the chosen name.
       /// </summary>
       private void saveFileAs()
       {
           try
           {
               // FilterIndex is 1-based, so case 1 below is the first entry of this registry
               // filter string.
               cdlSave.Filter = new TemplateRegistry().FilterString(TemplateRegistry.TemplateTypes.ImportStructure);

               cdlSave.Title = "Save Import Structure";
               cdlSave.FileName = fs.Filename;
               if (cdlSave.ShowDialog() == DialogResult.OK)
               {
                   // The filename is taken before saving, so it is also copied into the template
                   // properties below.
                   fs.Filename = cdlSave.FileName;
                   switch (cdlSave.FilterIndex)
                   {
                       case 1:
                           {                               
                               // Post and collect both grids before copying, so the template and
                               // the file get the values on screen.
                               vgrColumns.PostEditor();
                               vgrSettings.PostEditor();
                               IO.CollectActiveScreen(vgrSettings, 0);
                               IO.CollectActiveScreen(vgrColumns, 0);

                               // The template's name, description and filename are refreshed from
                               // the structure just before the write, so they match the saved
                               // file.
                               fs.TemplateProperties.CustomProperties["NAME"].Value = fs.Name;
                               fs.TemplateProperties.CustomProperty("Description", true).Value = fs.BaseProperties.CustomProperty("Description", true).Value; //desc
                               fs.TemplateProperties.CustomProperty("Filename", true).Value = fs.Filename;

                               fs.SaveStructureToFile(fs.Filename);

                           }
                           break;

                   }
                    // Registering after the save makes the registry point at the file just
                    // written.
                    fs.RegisterStructure();
                    this.Text = "Import Structure Editor - " + cdlSave.FileName;
               }
           }
           catch (Exception ex)
           {
               // Failures from the dialog, the collects or the write are shown here. fs.Filename
               // keeps the chosen name even when the write fails, because it is set before the
               // write.
               MessageBox.Show(ex.Message, "Error Saving Structure");
           }
       }
       /// <summary>
       /// Errors are swallowed here. LoadStructureFile shows its own message and returns false, and
       /// this method does not use that result.
       /// </summary>
       private void openFile()
       {
           try
           {
               // The same registry filter as Save As, so case 1 is its first entry.
               cdlOpen.Filter = new TemplateRegistry().FilterString(TemplateRegistry.TemplateTypes.ImportStructure);

               cdlOpen.Title = "Open Import Structure";
               cdlOpen.FileName = fs.Filename;
               if (cdlOpen.ShowDialog() == DialogResult.OK)
               {
                   // Only the first filter loads. Other filter indexes close the dialog without
                   // loading anything.
                   switch (cdlOpen.FilterIndex)
                   {
                       case 1:
                           {
                               LoadStructureFile(cdlOpen.FileName);                               
                           }
                           break;
                   }
               }
           }
           catch
           {
           }
       }

       /// <summary>
       /// Shared by the Save menu item and the toolbar Save button. It follows the same post,
       /// collect, copy and write steps as case 1 of saveFileAs, without the dialog, so the two
       /// sequences match.
       /// </summary>
       private void mnuSave_Click(object sender, EventArgs e)
       {
           try
           {
               // A new structure has no filename yet and goes through Save As.
               if(string.IsNullOrEmpty(fs.Filename))
               {
                   saveFileAs();
               }
               else
               {
                   vgrColumns.PostEditor();
                   vgrSettings.PostEditor();

                   
                   IO.CollectActiveScreen(vgrSettings, 0);
                   // Both grids are collected, because changes to either of them must reach the
                   // file.
                   IO.CollectActiveScreen(vgrColumns, 0);

                   fs.TemplateProperties.CustomProperties["NAME"].Value = fs.Name;
                   fs.TemplateProperties.CustomProperty("Description", true).Value = fs.BaseProperties.CustomProperty("Description", true).Value; //desc
                   fs.TemplateProperties.CustomProperty("Filename", true).Value = fs.Filename;
                   // Unlike saveFileAs, the form title is not changed here, because the filename
                   // stays the same.
                   fs.SaveStructureToFile(fs.Filename);


                   //Register Structure
                   fs.RegisterStructure();
               }
           }
           catch(Exception ex)
           {
               MessageBox.Show(ex.Message, "Error Saving Structure");
           }
       }

       private void mnuOpen_Click(object sender, EventArgs e)
       {
           openFile();
       }

       /// <summary>
       /// Closes the form without checking for unsaved changes.
       /// </summary>
       private void mnuExit_Click(object sender, EventArgs e)
       {
           this.Close();
       }

       /// <summary>
       /// Returns false and shows the message if the load fails. fs has already been replaced by
       /// then, so the grids may still show the previous structure.
       /// </summary>
       public bool LoadStructureFile(string Filename)
       {
           try
           {
               fs = new ImportStructure(false);
               fs.LoadStructureFromFile(Filename);
               // Hide the fields before filling the grid, so the hidden settings never appear for
               // a predefined type.
               hideMdbFields(fs);
               // Both grids are rebound only after the file read and the hide step have both
               // succeeded.
               IO.LoadActiveScreen(fs.BaseProperties, vgrSettings, 0, false);
               vgrColumns.DataSource = fs.GetStructureEditTable();
               // The filename is set after the load, so it always matches the path that was
               // chosen.
               fs.Filename = Filename;
               // The title shows the full path as it was passed in.
               this.Text = "Import Structure Editor - " + Filename;
               return true;
           }
           catch(Exception ex)
           {
               MessageBox.Show(ex.Message);
               return false;
           }
       }

       /// <summary>
       /// Acts only on the predefined type and hides the listed settings. Nothing here makes them
       /// visible again, so switching back to another type keeps them hidden until the structure is
       /// reloaded.
       /// </summary>
       private void hideMdbFields(ImportStructure struc)
       {
           // The flag is read from the structure itself, so the same check applies after a file
           // load and after a database-table load.
           if(struc.IsSelrodexPredefinedType)
           {
               // Matching is by each property's Name, not by its key. Eleven names are hidden, and
               // every other property keeps its current Visible value.
               foreach (var item in struc.BaseProperties.CustomProperties)
               {
                   
                   switch (item.Value.Name)
                   {
                       case "Settings":
                       case "Predefined Type":
                       case "File Extension":
                       case "Structure Type":
                       case "MDB Structure File":
                       case "MDB Connection String":
                       case "MDB User":
                       case "MDB Password":
                       case "MDB Table Name":
                       case "MDB Alias Columns":
                       case "MDB SQL Instructions":
                           item.Value.Visible = false;

                           break;
                   }
               }
           }
       }

       private void vgrColumns_Click(object sender, EventArgs e)
       {

       }

       private void statusStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
       {

       }

       private void tsbAddParam_Click(object sender, EventArgs e)
       {
           try
           {

               // Cancel adds nothing. An OK result passes the entered text unchecked to
               // AddCustomProperty, so empty or duplicate names are left to that method.
               InputBoxResult result = InputBox.Show("Enter name for new parameter:", "New Parameter");
               if (result.ReturnCode == DialogResult.OK)
               {
                   // New entries are always created as Parameter type, which is the only type
                   // Remove accepts.
                   fs.BaseProperties.AddCustomProperty(result.Text, CustomProperty.PropertyType.Parameter);
                   IO.LoadActiveScreen(fs.BaseProperties, vgrSettings, 0, false);

               }
           }
           catch
           {
           }
       }

       private void tsbRemoveParam_Click(object sender, EventArgs e)
       {
           try
           {
               // Uses the last focused row. If no row has been focused, or the row belongs to the
               // columns grid, the cast fails and nothing is removed.
               CustomProperty cp = (CustomProperty)pr_currentRow.Tag;
               // Built-in settings are never removed. Only user parameters are.
               if(cp.Type == CustomProperty.PropertyType.Parameter)
               {
                   if(MessageBox.Show("Remove the parameter:" + cp.Name, "Remove Parameter", MessageBoxButtons.YesNo) == DialogResult.Yes)
                   {
                       fs.BaseProperties.RemoveCustomProperty(cp.Name);
                       // pr_currentRow still refers to the removed row until another row is
                       // focused.
                       IO.LoadActiveScreen(fs.BaseProperties, vgrSettings, 0, false);
                   }
               }
               
               
           }
           catch
           {
           }
       }

       /// <summary>
       /// Rebuilds the column layout from an Access table. For the predefined type, the password
       /// and the table name "indication" are fixed and the grid settings are ignored. Otherwise
       /// both come from the settings, and an empty table name is passed on as it is.
       /// </summary>
       private void loadStructureFromMDB()
       {
           string pass = "";
           string table = "";

            if(fs.IsSelrodexPredefinedType)
            {
                pass = "MDB_PASSWORD_PLACEHOLDER";
                table = "indication";
            }
            else
            {
                // Both values are read from fs.BaseProperties, so they are the values present
                // after the caller's IO.CollectActiveScreen call.
                pass = fs.BaseProperties.CustomProperty("MDB Password", true).Value;
                table = fs.BaseProperties.CustomProperty("MDB Table Name", true).Value;
            }




           // The database path always comes from the "MDB Structure File" setting. Errors
           // propagate to the caller's catch.
           fs.LoadStructureFromDatabaseTable(fs.BaseProperties.CustomProperty("MDB Structure File", true).Value, pass, table);
           // hideMdbFields runs before the reload, so visibility is already set when
           // IO.LoadActiveScreen reads the properties.
           hideMdbFields(fs);
           IO.LoadActiveScreen(fs.BaseProperties, vgrSettings, 0, false);
           // A new edit table is bound, so any columns edited before the load are discarded.
           vgrColumns.DataSource = fs.GetStructureEditTable();
       }

       private void btnCopy_Click(object sender, EventArgs e)
       {
       }

       private void mnuCut_Click(object sender, EventArgs e)
       {
       }

       /// <summary>
       /// Standard designer dispose: releases the components container when disposing, then the
       /// base form.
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
       /// Builds the window: File, Edit and Help menus on menuStrip2, a toolbar whose Open and Save
       /// buttons share the menu handlers, a tab control with vgrSettings on tbMain and vgrColumns
       /// on tbActive, and the two file dialogs. The Add and Delete Column buttons start disabled
       /// because tbMain is the first selected page.
       /// </summary>
       private void InitializeComponent()
       {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menuStrip2 = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddColumn = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteColumn = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnNew = new System.Windows.Forms.ToolStripButton();
            this.btnOpen = new System.Windows.Forms.ToolStripButton();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnAddColumn = new System.Windows.Forms.ToolStripButton();
            this.btnDeleteColumn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbAddParam = new System.Windows.Forms.ToolStripButton();
            this.tsbRemoveParam = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tcMain = new DevExpress.XtraTab.XtraTabControl();
            this.tbMain = new DevExpress.XtraTab.XtraTabPage();
            this.vgrSettings = new DevExpress.XtraVerticalGrid.VGridControl();
            this.tbActive = new DevExpress.XtraTab.XtraTabPage();
            this.vgrColumns = new DevExpress.XtraVerticalGrid.VGridControl();
            this.cdlSave = new System.Windows.Forms.SaveFileDialog();
            this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cdlOpen = new System.Windows.Forms.OpenFileDialog();
            this.menuStrip2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tcMain)).BeginInit();
            this.tcMain.SuspendLayout();
            this.tbMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vgrSettings)).BeginInit();
            this.tbActive.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vgrColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStrip1.Location = new System.Drawing.Point(1, 23);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(580, 24);
            this.menuStrip1.TabIndex = 2;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // menuStrip2
            // 
            this.menuStrip2.BackColor = System.Drawing.Color.DarkGray;
            this.menuStrip2.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuEdit,
            this.mnuHelp});
            this.menuStrip2.Location = new System.Drawing.Point(0, 0);
            this.menuStrip2.Name = "menuStrip2";
            this.menuStrip2.Size = new System.Drawing.Size(582, 24);
            this.menuStrip2.TabIndex = 9;
            this.menuStrip2.Text = "menuStrip2";
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuNew,
            this.mnuOpen,
            this.mnuSave,
            this.mnuSaveAs,
            this.toolStripMenuItem1,
            this.mnuExit});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Size = new System.Drawing.Size(37, 20);
            this.mnuFile.Text = "&File";
            // 
            // mnuNew
            // 
            this.mnuNew.Name = "mnuNew";
            this.mnuNew.Size = new System.Drawing.Size(123, 22);
            this.mnuNew.Text = "&New";
            // 
            // mnuOpen
            // 
            this.mnuOpen.Name = "mnuOpen";
            this.mnuOpen.Size = new System.Drawing.Size(123, 22);
            this.mnuOpen.Text = "&Open";
            this.mnuOpen.Click += new System.EventHandler(this.mnuOpen_Click);
            // 
            // mnuSave
            // 
            this.mnuSave.Name = "mnuSave";
            this.mnuSave.Size = new System.Drawing.Size(123, 22);
            this.mnuSave.Text = "&Save";
            this.mnuSave.Click += new System.EventHandler(this.mnuSave_Click);
            // 
            // mnuSaveAs
            // 
            this.mnuSaveAs.Name = "mnuSaveAs";
            this.mnuSaveAs.Size = new System.Drawing.Size(123, 22);
            this.mnuSaveAs.Text = "Save &As...";
            this.mnuSaveAs.Click += new System.EventHandler(this.mnuSaveAs_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(120, 6);
            // 
            // mnuExit
            // 
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Size = new System.Drawing.Size(123, 22);
            this.mnuExit.Text = "E&xit";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // mnuEdit
            // 
            this.mnuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAddColumn,
            this.mnuDeleteColumn});
            this.mnuEdit.Name = "mnuEdit";
            this.mnuEdit.Size = new System.Drawing.Size(39, 20);
            this.mnuEdit.Text = "&Edit";
            // 
            // mnuAddColumn
            // 
            this.mnuAddColumn.Name = "mnuAddColumn";
            this.mnuAddColumn.Size = new System.Drawing.Size(153, 22);
            this.mnuAddColumn.Text = "&Add Column";
            // 
            // mnuDeleteColumn
            // 
            this.mnuDeleteColumn.Name = "mnuDeleteColumn";
            this.mnuDeleteColumn.Size = new System.Drawing.Size(153, 22);
            this.mnuDeleteColumn.Text = "&Delete Column";
            // 
            // mnuHelp
            // 
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAbout});
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(44, 20);
            this.mnuHelp.Text = "&Help";
            // 
            // mnuAbout
            // 
            this.mnuAbout.Name = "mnuAbout";
            this.mnuAbout.Size = new System.Drawing.Size(173, 22);
            this.mnuAbout.Text = "&File && Version Info.";
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.DarkGray;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnNew,
            this.btnOpen,
            this.btnSave,
            this.toolStripSeparator1,
            this.btnAddColumn,
            this.btnDeleteColumn,
            this.toolStripSeparator3,
            this.tsbAddParam,
            this.tsbRemoveParam});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(582, 27);
            this.toolStrip1.TabIndex = 10;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnNew
            // 
            this.btnNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnNew.Image = global::TubeProUI.Properties.Resources.btnTubeMapAddView;
            this.btnNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(24, 24);
            this.btnNew.Text = "New";
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnOpen.Image = global::TubeProUI.Properties.Resources.Open_16x16;
            this.btnOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(24, 24);
            this.btnOpen.Text = "Open";
            this.btnOpen.Click += new System.EventHandler(this.mnuOpen_Click);
            // 
            // btnSave
            // 
            this.btnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSave.Image = global::TubeProUI.Properties.Resources.SaveAndNew_16x16;
            this.btnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(24, 24);
            this.btnSave.Text = "toolStripButton1";
            this.btnSave.ToolTipText = "Save file";
            this.btnSave.Click += new System.EventHandler(this.mnuSave_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // btnAddColumn
            // 
            this.btnAddColumn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddColumn.Enabled = false;
            this.btnAddColumn.Image = global::TubeProUI.Properties.Resources.InsertColumn_56261;
            this.btnAddColumn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddColumn.Name = "btnAddColumn";
            this.btnAddColumn.Size = new System.Drawing.Size(24, 24);
            this.btnAddColumn.Text = "Insert Column";
            this.btnAddColumn.ToolTipText = "Add Column";
            this.btnAddColumn.Click += new System.EventHandler(this.btnAddColumn_Click);
            // 
            // btnDeleteColumn
            // 
            this.btnDeleteColumn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDeleteColumn.Enabled = false;
            this.btnDeleteColumn.Image = global::TubeProUI.Properties.Resources.DeleteColumn_56271;
            this.btnDeleteColumn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDeleteColumn.Name = "btnDeleteColumn";
            this.btnDeleteColumn.Size = new System.Drawing.Size(24, 24);
            this.btnDeleteColumn.Text = "Delete column";
            this.btnDeleteColumn.ToolTipText = "Delete Column";
            this.btnDeleteColumn.Click += new System.EventHandler(this.btnDeleteColumn_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 27);
            // 
            // tsbAddParam
            // 
            this.tsbAddParam.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAddParam.Image = global::TubeProUI.Properties.Resources.AddNewItem_6273;
            this.tsbAddParam.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddParam.Name = "tsbAddParam";
            this.tsbAddParam.Size = new System.Drawing.Size(24, 24);
            this.tsbAddParam.Text = "Add Parameter";
            this.tsbAddParam.Click += new System.EventHandler(this.tsbAddParam_Click);
            // 
            // tsbRemoveParam
            // 
            this.tsbRemoveParam.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRemoveParam.Image = global::TubeProUI.Properties.Resources.RemoveParameters_6781;
            this.tsbRemoveParam.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRemoveParam.Name = "tsbRemoveParam";
            this.tsbRemoveParam.Size = new System.Drawing.Size(24, 24);
            this.tsbRemoveParam.Text = "Remove parameter";
            this.tsbRemoveParam.Click += new System.EventHandler(this.tsbRemoveParam_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Location = new System.Drawing.Point(0, 349);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(582, 22);
            this.statusStrip1.TabIndex = 12;
            this.statusStrip1.Text = "statusStrip1";
            this.statusStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.statusStrip1_ItemClicked);
            // 
            // tcMain
            // 
            this.tcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcMain.Location = new System.Drawing.Point(0, 51);
            this.tcMain.Name = "tcMain";
            this.tcMain.SelectedTabPage = this.tbMain;
            this.tcMain.Size = new System.Drawing.Size(582, 298);
            this.tcMain.TabIndex = 13;
            this.tcMain.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tbMain,
            this.tbActive});
            this.tcMain.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.tcMain_SelectedPageChanged);
            // 
            // tbMain
            // 
            this.tbMain.Controls.Add(this.vgrSettings);
            this.tbMain.Name = "tbMain";
            this.tbMain.Size = new System.Drawing.Size(580, 273);
            this.tbMain.Text = "Import Settings";
            // 
            // vgrSettings
            // 
            this.vgrSettings.BandsInterval = 1;
            this.vgrSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vgrSettings.LayoutStyle = DevExpress.XtraVerticalGrid.LayoutViewStyle.SingleRecordView;
            this.vgrSettings.Location = new System.Drawing.Point(0, 0);
            this.vgrSettings.Name = "vgrSettings";
            this.vgrSettings.OptionsView.FixedLineWidth = 1;
            this.vgrSettings.RecordWidth = 122;
            this.vgrSettings.RowHeaderWidth = 78;
            this.vgrSettings.Size = new System.Drawing.Size(580, 273);
            this.vgrSettings.TabIndex = 49;
            this.vgrSettings.FocusedRowChanged += new DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventHandler(this.vgrSettings_FocusedRowChanged);
            this.vgrSettings.Click += new System.EventHandler(this.vgrSettings_Click);
            // 
            // tbActive
            // 
            this.tbActive.Controls.Add(this.vgrColumns);
            this.tbActive.Name = "tbActive";
            this.tbActive.Size = new System.Drawing.Size(580, 273);
            this.tbActive.Text = "Data Columns";
            // 
            // vgrColumns
            // 
            this.vgrColumns.BandsInterval = 1;
            this.vgrColumns.Cursor = System.Windows.Forms.Cursors.Default;
            this.vgrColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vgrColumns.Location = new System.Drawing.Point(0, 0);
            this.vgrColumns.Name = "vgrColumns";
            this.vgrColumns.OptionsBehavior.AutoFocusNewRecord = true;
            this.vgrColumns.OptionsBehavior.DragRowHeaders = true;
            this.vgrColumns.OptionsBehavior.UseEnterAsTab = true;
            this.vgrColumns.OptionsView.FixedLineWidth = 1;
            this.vgrColumns.RowHeaderWidth = 200;
            this.vgrColumns.Size = new System.Drawing.Size(580, 273);
            this.vgrColumns.TabIndex = 8;
            this.vgrColumns.FocusedRowChanged += new DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventHandler(this.vgrColumns_FocusedRowChanged);
            this.vgrColumns.Click += new System.EventHandler(this.vgrColumns_Click);
            // 
            // cdlSave
            // 
            this.cdlSave.Title = "Save Data Structure";
            // 
            // comboBoxEdit1
            // 
            this.comboBoxEdit1.Location = new System.Drawing.Point(312, 286);
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit1.Size = new System.Drawing.Size(100, 20);
            this.comboBoxEdit1.TabIndex = 2;
            this.comboBoxEdit1.SelectedValueChanged += new System.EventHandler(this.comboBoxEdit1_SelectedValueChanged);
            // 
            // cdlOpen
            // 
            this.cdlOpen.Title = "Open Data Structure";
            // 
            // frmDataImportStructureEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(582, 371);
            this.Controls.Add(this.tcMain);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip2);
            
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmDataImportStructureEditor";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import Structure Editor";
            this.Load += new System.EventHandler(this.frmDataImportStructureEditor_Load);
            this.menuStrip2.ResumeLayout(false);
            this.menuStrip2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tcMain)).EndInit();
            this.tcMain.ResumeLayout(false);
            this.tbMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vgrSettings)).EndInit();
            this.tbActive.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vgrColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Designer-created controls; their layout and event wiring are set in InitializeComponent.
        /// </summary>
        private ToolStripMenuItem mnuFile;
        private ToolStripMenuItem mnuNew;
        private ToolStripMenuItem mnuOpen;
        private ToolStripMenuItem mnuSave;
        private ToolStripMenuItem mnuSaveAs;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem mnuExit;
        private ToolStripMenuItem mnuEdit;
        private ToolStripMenuItem mnuDeleteColumn;
        private ToolStripMenuItem mnuHelp;
        private ToolStripMenuItem mnuAbout;
        private MenuStrip menuStrip1;
        private MenuStrip menuStrip2;
        private ToolStrip toolStrip1;
        private ToolStripButton btnNew;
        private ToolStripButton btnOpen;
        private ToolStripButton btnSave;
        private StatusStrip statusStrip1;
        private SaveFileDialog cdlSave;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnAddColumn;
        private ToolStripButton btnDeleteColumn;
        private ComboBoxEdit comboBoxEdit1;
        /// <summary>
        /// The tab control and its pages are internal, so other code in the same assembly can reach
        /// them, while the grids on those pages stay private.
        /// </summary>
        internal XtraTabControl tcMain;
        internal XtraTabPage tbMain;
        private VGridControl vgrSettings;
        internal XtraTabPage tbActive;
        private VGridControl vgrColumns;
        private ToolStripMenuItem mnuAddColumn;
        private OpenFileDialog cdlOpen;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton tsbAddParam;
        private ToolStripButton tsbRemoveParam;
   }
}
