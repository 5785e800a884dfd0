/*
 * Edits the steam-side and mud-side tube-end dimensions of each row in a boiler section through a
 * property grid, beside a list of rows and a sketch picture. Assigning Section must come first: it
 * saves the section to a temp file, builds the property set bp, fills the row list and shows the
 * first row. Picking a list row copies the grid back into the previous Row before showing the new
 * one. Focusing a grid row swaps in an editor and sketch for that property. Apply, OK and Enter
 * copy the grid into the selected Row and call editorForm.UpdateModels, while Cancel reads the
 * saved temp file back into the section.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.IO;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraSpellChecker;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;
using RENREDOR.Forms.Editors;
using System.Diagnostics;

using RENREDOR.TubePro.Classes;
using System.Collections.Generic;

namespace RENREDOR.Plugins.TubePro.Editors
{
    public partial class frmBoilerTubeManager : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Holds a GUI.BaseObject; nothing in this class reads or sets it.
        /// </summary>
        GUI.BaseObject _baseObject { get; set; }
        /// <summary>
        /// Host form whose UpdateModels is called after every apply, cancel restore or keyboard
        /// commit, so the section's changes reach it.
        /// </summary>
        private TubeProUI.frmMain editorForm;
        /// <summary>
        /// Section being edited; its Rows feed the list view and its temp file is the restore point
        /// for Cancel.
        /// </summary>
        private RENREDOR.TubePro.Classes.Section _section;
        /// <summary>
        /// Set only while pr_MainEditKeyDown runs applyChanges, so vgrMain_FocusedRowChanged
        /// ignores focus changes raised in that window.
        /// </summary>
        private bool _cancelEvents;
        private DataTable dataTable = new DataTable();
        /// <summary>
        /// Helper that moves values between bp and vgrMain in both directions and builds list
        /// editors for rows.
        /// </summary>
        private GUI.IO IO = new GUI.IO();
        /// <summary>
        /// The one property set for both tube ends. Every screen method looks up its entries by
        /// name, so those names must match loadScreenProperties exactly.
        /// </summary>
        private GUI.BaseProperties bp =  new GUI.BaseProperties(null);

        /// <summary>
        /// Grid row that last received a custom editor. The next focus change restores or clears
        /// its editor, and cbx_SelectedIndexChanged reads its Tag.
        /// </summary>
        private EditorRow pr_currentRow;
        /// <summary>
        /// Keeps the host form for later UpdateModels calls; no section is loaded until Section is
        /// assigned.
        /// </summary>
        public frmBoilerTubeManager(TubeProUI.frmMain editor)
        {
            this.editorForm = editor;
            InitializeComponent();
        }

        /// <summary>
        /// Adds a Steam Side category and a Mud Side category, each with one list property and nine
        /// number properties, then passes bp to vgrMain. GroupIndex 1 marks fields that
        /// showGroupFields shows only for two-bend types, and GroupIndex 2 marks swage fields shown
        /// only for swage types.
        /// </summary>
        private void loadScreenProperties()
        {
            //Steam Tube End Drawings
            bp.AddCustomProperty("Steam Side", GUI.CustomProperty.PropertyType.Category);
            // Choice list for the steam end; the two semicolon-separated entries are the only
            // choices it offers.
            var p = bp.AddCustomProperty("Steam Tube End Type", GUI.CustomProperty.PropertyType.List);
            p.Caption = "Tube End Type";
            p.ListValues = "Straight - One Bend;Straight - Two Bends";

            // The property name is the key used by setScreenValues, getScreenValues,
            // setSketchImage and showGroupFields; the caption is only the label shown in the grid.
            bp.AddCustomProperty("Steam Offset from Drum CL", GUI.CustomProperty.PropertyType.Number).Caption = "Offset from Drum CL";
            bp.AddCustomProperty("Steam Bend Radius", GUI.CustomProperty.PropertyType.Number).Caption = "Bend Radius";
            bp.AddCustomProperty("Steam Tube Inset", GUI.CustomProperty.PropertyType.Number).Caption = "Tube Inset - Drum";
            bp.AddCustomProperty("Steam Bend Angle A", GUI.CustomProperty.PropertyType.Number).Caption = "Bend Angle A";
            // Group 1: shown only when the steam end type is one of the two-bend values.
            var q = bp.AddCustomProperty("Steam Bend Angle B", GUI.CustomProperty.PropertyType.Number);
            q.Caption = "Bend Angle B";
            q.GroupIndex = 1;
            bp.AddCustomProperty("Steam Length Before A", GUI.CustomProperty.PropertyType.Number).Caption = "Length Before Bend A";
            var r = bp.AddCustomProperty("Steam Length Before B", GUI.CustomProperty.PropertyType.Number);
            r.Caption = "Length Between A-B";
            r.GroupIndex = 1;

            // Group 2 (three swage fields): shown only when the end type is one of the swage
            // values.
            var s = bp.AddCustomProperty("Steam Swage Conical Length", GUI.CustomProperty.PropertyType.Number);
            s.Caption = "Swage Conical Length";
            s.GroupIndex = 2;
            var t = bp.AddCustomProperty("Steam Swage Tube OD", GUI.CustomProperty.PropertyType.Number);
            t.Caption = "Swage Tube OD";
            t.GroupIndex = 2;
            var u = bp.AddCustomProperty("Steam Swage Tube Length", GUI.CustomProperty.PropertyType.Number);
            u.Caption = "Swage Tube Length";
            u.GroupIndex = 2;


            //Mud Side Boiler Tube End
            bp.AddCustomProperty("Mud Side", GUI.CustomProperty.PropertyType.Category);
            // Mud-end choice list with the same two entries as the steam side, so getScreenValues
            // and showGroupFields can match the same strings.
            var pp = bp.AddCustomProperty("Mud Tube End Type", GUI.CustomProperty.PropertyType.List);
            pp.Caption = "Tube End Type";
            pp.ListValues = "Straight - One Bend;Straight - Two Bends";

            bp.AddCustomProperty("Mud Offset from Drum CL", GUI.CustomProperty.PropertyType.Number).Caption = "Offset from Drum CL";
            bp.AddCustomProperty("Mud Bend Radius", GUI.CustomProperty.PropertyType.Number).Caption = "Bend Radius";
            bp.AddCustomProperty("Mud Tube Inset", GUI.CustomProperty.PropertyType.Number).Caption = "Tube Inset - Drum";
            // On the mud side the B angle is added before the A angle and labelled C, while A is
            // labelled D. showGroupFields relabels both according to the chosen end type.
            var pq = bp.AddCustomProperty("Mud Bend Angle B", GUI.CustomProperty.PropertyType.Number);
            pq.Caption = "Bend Angle C";
            pq.GroupIndex = 1;
            bp.AddCustomProperty("Mud Bend Angle A", GUI.CustomProperty.PropertyType.Number).Caption = "Bend Angle D";
            var pr = bp.AddCustomProperty("Mud Length Before B", GUI.CustomProperty.PropertyType.Number);
            pr.Caption = "Length Between C-D";
            pr.GroupIndex = 1;

            // Has no GroupIndex, so showGroupFields keeps it visible for every end type.
            bp.AddCustomProperty("Mud Length Before A", GUI.CustomProperty.PropertyType.Number).Caption = "Straight Length Between Drum and Angle D";

            var ps = bp.AddCustomProperty("Mud Swage Conical Length", GUI.CustomProperty.PropertyType.Number);
            ps.Caption = "Swage Conical Length";
            ps.GroupIndex = 2;
            var pt = bp.AddCustomProperty("Mud Swage Tube OD", GUI.CustomProperty.PropertyType.Number);
            pt.Caption = "Swage Tube OD";
            pt.GroupIndex = 2;
            var pu = bp.AddCustomProperty("Mud Swage Tube Length", GUI.CustomProperty.PropertyType.Number);
            pu.Caption = "Swage Tube Length";
            pu.GroupIndex = 2;

            // Loads the finished property set into the grid for record 0.
            IO.LoadActiveScreen(bp, vgrMain, 0, false);
        }

        /// <summary>
        /// Copies one Row's steam and mud tube-end data into bp, then refreshes visibility,
        /// captions and the grid. Rows are shown the same way on first load, after a file load,
        /// after a reset and on list selection.
        /// </summary>
        private void setScreenValues(Row r)
        {
            try
            {

                // Maps the enum to the display text that getScreenValues maps back. An enum value
                // with no case leaves the previous row's text in place.
                switch (r.SteamSide_TubeEnd.TubeEndType)
                {
                    case Row.BoilerTubeEndType.StraightOneBend_Steam:
                        bp.CustomProperty("Steam Tube End Type", true).Value = "Straight - One Bend";
                        break;
                    case Row.BoilerTubeEndType.StraightTwoBend_Steam:
                        bp.CustomProperty("Steam Tube End Type", true).Value = "Straight - Two Bends";
                        break;
                    case Row.BoilerTubeEndType.SwageOneBend_Steam:
                        bp.CustomProperty("Steam Tube End Type", true).Value = "Swage - One Bend";
                        break;
                    case Row.BoilerTubeEndType.SwageTwoBend_Steam:
                        bp.CustomProperty("Steam Tube End Type", true).Value = "Swage - Two Bend";
                        break;
                }
                // Numbers go through DValue. If a name lookup or a Row member throws, the catch
                // skips every later assignment, so part of the screen can still show the previous
                // row.
                bp.CustomProperty("Steam Offset from Drum CL", true).DValue = r.SteamSide_TubeEnd.Offset;
                bp.CustomProperty("Steam Bend Radius", true).DValue = r.SteamSide_TubeEnd.BendRadius;
                bp.CustomProperty("Steam Tube Inset", true).DValue = r.SteamSide_TubeEnd.TubeInsertFromId;
                bp.CustomProperty("Steam Bend Angle A", true).DValue = r.SteamSide_TubeEnd.AngleA;
                bp.CustomProperty("Steam Bend Angle B", true).DValue = r.SteamSide_TubeEnd.AngleB;
                bp.CustomProperty("Steam Length Before A", true).DValue = r.SteamSide_TubeEnd.LengthBeforeBendA;
                bp.CustomProperty("Steam Length Before B", true).DValue = r.SteamSide_TubeEnd.LengthBeforeBendB;
                bp.CustomProperty("Steam Swage Conical Length", true).DValue = r.SteamSide_TubeEnd.SwageConicalLength;
                bp.CustomProperty("Steam Swage Tube OD", true).DValue = r.SteamSide_TubeEnd.SwageTubeOd;
                bp.CustomProperty("Steam Swage Tube Length", true).DValue = r.SteamSide_TubeEnd.SwageStraightLength;

                // Same mapping for the mud end, using the _Mud enum values.
                switch (r.MudSide_TubeEnd.TubeEndType)
                {
                    case Row.BoilerTubeEndType.StraightOneBend_Mud:
                        bp.CustomProperty("Mud Tube End Type", true).Value = "Straight - One Bend";
                        break;
                    case Row.BoilerTubeEndType.StraightTwoBend_Mud:
                        bp.CustomProperty("Mud Tube End Type", true).Value = "Straight - Two Bends";
                        break;
                    case Row.BoilerTubeEndType.SwageOneBend_Mud:
                        bp.CustomProperty("Mud Tube End Type", true).Value = "Swage - One Bend";
                        break;
                    case Row.BoilerTubeEndType.SwageTwoBend_Mud:
                        bp.CustomProperty("Mud Tube End Type", true).Value = "Swage - Two Bend";
                        break;
                }
                bp.CustomProperty("Mud Offset from Drum CL", true).DValue = r.MudSide_TubeEnd.Offset;
                bp.CustomProperty("Mud Bend Radius", true).DValue = r.MudSide_TubeEnd.BendRadius;
                bp.CustomProperty("Mud Tube Inset", true).DValue = r.MudSide_TubeEnd.TubeInsertFromId;
                bp.CustomProperty("Mud Bend Angle A", true).DValue = r.MudSide_TubeEnd.AngleA;
                bp.CustomProperty("Mud Bend Angle B", true).DValue = r.MudSide_TubeEnd.AngleB;
                bp.CustomProperty("Mud Length Before A", true).DValue = r.MudSide_TubeEnd.LengthBeforeBendA;
                bp.CustomProperty("Mud Length Before B", true).DValue = r.MudSide_TubeEnd.LengthBeforeBendB;
                bp.CustomProperty("Mud Swage Conical Length", true).DValue = r.MudSide_TubeEnd.SwageConicalLength;
                bp.CustomProperty("Mud Swage Tube OD", true).DValue = r.MudSide_TubeEnd.SwageTubeOd;
                bp.CustomProperty("Mud Swage Tube Length", true).DValue = r.MudSide_TubeEnd.SwageStraightLength;

                // Run after the type texts are set, because visibility and captions depend on
                // them. Each call also reloads the grid, and the final LoadActiveScreen reloads it
                // once more with the numbers.
                showGroupFields("Steam Tube End Type");
                showGroupFields("Mud Tube End Type");
                IO.LoadActiveScreen(bp, vgrMain, 0, false);

            }
            catch { }
        }

        /// <summary>
        /// Reverse of setScreenValues: copies the grid into bp and then writes every field into the
        /// given Row. It is called for the row being left or applied, never for rows that are not
        /// on screen.
        /// </summary>
        private void getScreenValues(Row r)
        {
            // Must run before any bp value is read, so the reads below see what was gathered from
            // vgrMain rather than older values.
            IO.CollectActiveScreen(vgrMain, 0);
            // Text that matches no case, such as an empty value, leaves the Row's steam
            // TubeEndType as it was.
            switch (bp.CustomProperty("Steam Tube End Type", true).Value)
            {
                case "Straight - One Bend":
                    r.SteamSide_TubeEnd.TubeEndType = Row.BoilerTubeEndType.StraightOneBend_Steam;
                    break;
                case "Straight - Two Bends":
                    r.SteamSide_TubeEnd.TubeEndType = Row.BoilerTubeEndType.StraightTwoBend_Steam;
                    break;
                case "Swage - One Bend":
                    r.SteamSide_TubeEnd.TubeEndType = Row.BoilerTubeEndType.SwageOneBend_Steam;
                    break;
                case "Swage - Two Bend":
                    r.SteamSide_TubeEnd.TubeEndType = Row.BoilerTubeEndType.SwageTwoBend_Steam;
                    break;
            }
            // Number fields are copied without checks; whatever DValue holds, including zero,
            // becomes the Row's value.
            r.SteamSide_TubeEnd.Offset = bp.CustomProperty("Steam Offset from Drum CL", true).DValue;
            r.SteamSide_TubeEnd.BendRadius = bp.CustomProperty("Steam Bend Radius", true).DValue;
            r.SteamSide_TubeEnd.TubeInsertFromId = bp.CustomProperty("Steam Tube Inset", true).DValue;
            r.SteamSide_TubeEnd.AngleA = bp.CustomProperty("Steam Bend Angle A", true).DValue;
            r.SteamSide_TubeEnd.AngleB = bp.CustomProperty("Steam Bend Angle B", true).DValue;
            r.SteamSide_TubeEnd.LengthBeforeBendA = bp.CustomProperty("Steam Length Before A", true).DValue;
            r.SteamSide_TubeEnd.LengthBeforeBendB = bp.CustomProperty("Steam Length Before B", true).DValue;
            r.SteamSide_TubeEnd.SwageConicalLength = bp.CustomProperty("Steam Swage Conical Length", true).DValue;
            r.SteamSide_TubeEnd.SwageTubeOd = bp.CustomProperty("Steam Swage Tube OD", true).DValue;
            r.SteamSide_TubeEnd.SwageStraightLength = bp.CustomProperty("Steam Swage Tube Length", true).DValue;

            // Mud end mapping, matching the same display strings as setScreenValues.
            switch (bp.CustomProperty("Mud Tube End Type", true).Value)
            {
                case "Straight - One Bend":
                    r.MudSide_TubeEnd.TubeEndType = Row.BoilerTubeEndType.StraightOneBend_Mud;
                    break;
                case "Straight - Two Bends":
                    r.MudSide_TubeEnd.TubeEndType = Row.BoilerTubeEndType.StraightTwoBend_Mud;
                    break;
                case "Swage - One Bend":
                    r.MudSide_TubeEnd.TubeEndType = Row.BoilerTubeEndType.SwageOneBend_Mud;
                    break;
                case "Swage - Two Bend":
                    r.MudSide_TubeEnd.TubeEndType = Row.BoilerTubeEndType.SwageTwoBend_Mud;
                    break;
            }
            r.MudSide_TubeEnd.Offset = bp.CustomProperty("Mud Offset from Drum CL", true).DValue;
            r.MudSide_TubeEnd.BendRadius = bp.CustomProperty("Mud Bend Radius", true).DValue;
            r.MudSide_TubeEnd.TubeInsertFromId = bp.CustomProperty("Mud Tube Inset", true).DValue;
            r.MudSide_TubeEnd.AngleA = bp.CustomProperty("Mud Bend Angle A", true).DValue;
            r.MudSide_TubeEnd.AngleB = bp.CustomProperty("Mud Bend Angle B", true).DValue;
            r.MudSide_TubeEnd.LengthBeforeBendA = bp.CustomProperty("Mud Length Before A", true).DValue;
            r.MudSide_TubeEnd.LengthBeforeBendB = bp.CustomProperty("Mud Length Before B", true).DValue;
            r.MudSide_TubeEnd.SwageConicalLength = bp.CustomProperty("Mud Swage Conical Length", true).DValue;
            r.MudSide_TubeEnd.SwageTubeOd = bp.CustomProperty("Mud Swage Tube OD", true).DValue;
            r.MudSide_TubeEnd.SwageStraightLength = bp.CustomProperty("Mud Swage Tube Length", true).DValue;
        }

        /// <summary>
        /// Commits the selected row first, then setting DialogResult ends a modal ShowDialog with
        /// OK.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            applyChanges();
            // An exception in applyChanges is caught there, so the dialog still closes with OK.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Setting this starts the whole editing session, and every other handler relies on
        /// _section and _selectedRow being set here.
        /// </summary>
        public Section Section
        {
            get { return _section; }
            set
            {
                _section = value;
                // Path.GetTempFileName creates an empty temp file and returns its path. The
                // section then records that path for btnCancel_Click.
                _section.TempFileName = Path.GetTempFileName();
                // Snapshot of the section as received; Cancel reads it back to undo every change
                // made in the dialog.
                _section.WriteBoilerFile(_section.TempFileName);


                // Shows the first row by default. If Rows is empty this index throws, and no catch
                // in this setter stops it.
                _selectedRow = _section.Rows[0];
                // Properties must exist before setScreenValues looks them up by name, so this
                // order is needed.
                loadScreenProperties();
                loadRowList();
                setScreenValues(_selectedRow);
            }
        }

        /// <summary>
        /// Read only by the Measurement Units case in cbx_SelectedIndexChanged.
        /// </summary>
        private TubeProUI.Project _project;



        /// <summary>
        /// Row whose values are currently in the grid; getScreenValues writes to it before it is
        /// replaced.
        /// </summary>
        private Row _selectedRow;
        /// <summary>
        /// Rebuilds the list with one item per section row, in Rows order.
        /// </summary>
        private void loadRowList()
        {
            try
            {
                // Clear also removes any items the list already held, so rows never appear twice
                // across reloads.
                lv.Items.Clear();
                foreach (Row r in _section.Rows)
                {
                    // Text is "#" plus RowIndex. A row with RowIndex 3 and 92 tubes shows "#3"
                    // with "92" in the second column.
                    var lvItem = lv.Items.Add("#" + r.RowIndex);
                    lvItem.SubItems.Add(new ListViewItem.ListViewSubItem() { Text = r.Tubes.Count.ToString() });

                    // lv_SelectedIndexChanged reads the Row back from this Tag, so every item must
                    // carry it.
                    lvItem.Tag = r;
                }
            }
            catch { }

        }

        /// <summary>
        /// Prepares an editor for each newly focused grid row unless _cancelEvents is set.
        /// </summary>
        private void vgrMain_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            try
            {
                // Skips editor swapping while a keyboard commit is running.
                if (_cancelEvents == false)
                {
                    if (e.Row != null)
                    {
                        // A focused row that is not an EditorRow, such as a category row, makes
                        // this cast throw, and the catch drops it.
                        EditorRow pr = (EditorRow)e.Row;
                        pr_MainLoadVRow(pr);
                    }
                }
            }
            catch { }
        }

        private void setHelperSketch(string tag)
        {
        }

        /// <summary>
        /// Swaps editors when a grid row gains focus. The previous row gets its original editor
        /// back or loses its generated one, then the new row gets an editor built for its property
        /// type. Read-only rows change nothing, not even pr_currentRow or the sketch.
        /// </summary>
        private void pr_MainLoadVRow(EditorRow pr)
        {
            try
            {
                // reset the current row edit to what it was before we changed it
                if (pr.Properties.ReadOnly == false)
                {
                    // Editors whose Tag is a RepositoryItem are restored from it. List editors
                    // carry a CustomProperty in Tag, so they stay as they are, and untagged
                    // editors are removed.
                    if ((pr_currentRow != null) && (pr_currentRow.Properties.RowEdit != null))
                    {
                        if (pr_currentRow.Properties.RowEdit.Tag != null)
                        { // these are manually created items so keep the original reference around

                            if (pr_currentRow.Properties.RowEdit.Tag is RepositoryItem)
                            {
                                pr_currentRow.Properties.RowEdit = (RepositoryItem)pr_currentRow.Properties.RowEdit.Tag;
                            }
                        }
                        else
                        { // these are the items created in the custom property classes so destroy them
                            // Dropping the editor lets a new one be built when this row is focused
                            // again.
                            pr_currentRow.Properties.RowEdit = null;
                        }
                    }

                    // Recorded before the switch so the next focus change knows which row to
                    // restore.
                    pr_currentRow = pr;
                    var cp = (GUI.CustomProperty)pr.Tag;

                    // The sketch follows the focused property name; names with no image leave the
                    // picture as it was.
                    setSketchImage(cp.Name);

                    // loadScreenProperties adds only Category, List and Number properties, so the
                    // List and Number cases serve this form's own rows.
                    switch (cp.Type)
                    {
                        case GUI.CustomProperty.PropertyType.Text:
                        case GUI.CustomProperty.PropertyType.Hyperlink:
                        case GUI.CustomProperty.PropertyType.ButtonEdit:
                        case GUI.CustomProperty.PropertyType.Filename:

                            if (pr.Properties.ReadOnly == false)
                            {
                                var rep = new RepositoryItemButtonEdit();
                                rep.ButtonClick += pr_MainEditButtonClicked;
                                rep.KeyDown += pr_MainEditKeyDown;
                                rep.Mask.MaskType = MaskType.None;

                                pr.Properties.RowEdit = rep;

                                // Values holding RTF hide the inline text box, so they are edited
                                // through the button, which opens frmText.
                                if ((cp.Value != null) && (cp.Value.Contains(@"{\rtf")))
                                {
                                    rep.TextEditStyle = TextEditStyles.HideTextEditor;
                                }
                            }
                            break;

                        // A numeric mask limits the field to numbers before getScreenValues reads
                        // it as DValue.
                        case GUI.CustomProperty.PropertyType.Number:
                            if (pr.Properties.ReadOnly == false)
                            {
                                var rep = new RepositoryItemTextEdit();
                                rep.Mask.MaskType = MaskType.Numeric;
                                rep.KeyDown += pr_MainEditKeyDown;

                                pr.Properties.RowEdit = rep;
                            }
                            break;

                        // The list editor comes from IO.loadRowListItems. Its SelectedIndexChanged
                        // drives cbx_SelectedIndexChanged, which changes visibility when an end
                        // type changes.
                        case GUI.CustomProperty.PropertyType.List:
                            var repCbx = IO.loadRowListItems(cp, pr);

                            pr.Properties.RowEdit = repCbx;
                            repCbx.KeyDown += pr_MainEditKeyDown;
                            repCbx.SelectedIndexChanged += new EventHandler(cbx_SelectedIndexChanged);
                            // Putting the property in Tag lets the restore step above tell this
                            // editor apart from one whose Tag is a saved RepositoryItem.
                            repCbx.Tag = cp;
                            break;

                        // Only a key handler is added here; the row's editor is not replaced in
                        // this case.
                        case GUI.CustomProperty.PropertyType.YesNo:
                            IO.loadRowListItems(cp, pr).KeyDown += pr_MainEditKeyDown;
                            break;

                        case GUI.CustomProperty.PropertyType.Date:
                            if (pr.Properties.ReadOnly == false)
                            {
                                var rep = new RepositoryItemDateEdit();
                                rep.Mask.UseMaskAsDisplayFormat = true;
                                // The mask comes from NumberFormat only when it is non-empty;
                                // otherwise the editor's default is kept.
                                if (cp.NumberFormat != "" && cp.NumberFormat != null)
                                {
                                    rep.EditMask = cp.NumberFormat;
                                }
                                rep.CalendarTimeEditing = DefaultBoolean.False;
                                rep.Mask.UseMaskAsDisplayFormat = true;
                                rep.KeyDown += pr_MainEditKeyDown;

                                pr.Properties.RowEdit = rep;
                            }
                            break;

                        case GUI.CustomProperty.PropertyType.DateTime:

                            if (pr.Properties.ReadOnly == false)
                            {
                                var rep = new RepositoryItemDateEdit();
                                rep.Mask.UseMaskAsDisplayFormat = true;
                                if (cp.NumberFormat != "" && cp.NumberFormat != null)
                                {
                                    rep.EditMask = cp.NumberFormat;
                                }
                                // Unlike the Date case, time editing is turned on in the calendar
                                // here.
                                rep.CalendarTimeEditing = DefaultBoolean.True;
                                rep.KeyDown += pr_MainEditKeyDown;

                                pr.Properties.RowEdit = rep;
                            }
                            break;

                        case GUI.CustomProperty.PropertyType.Time:

                            if (pr.Properties.ReadOnly == false)
                            {
                                var rep = new RepositoryItemTimeEdit();
                                rep.Mask.UseMaskAsDisplayFormat = true;
                                rep.KeyDown += pr_MainEditKeyDown;

                                pr.Properties.RowEdit = rep;
                            }
                            break;

                        // Colors are shown as integers, and only the web color tab is enabled.
                        case GUI.CustomProperty.PropertyType.Color:
                            var repcol = new RepositoryItemColorPickEdit();
                            repcol.ShowWebColors = true;
                            repcol.ShowCustomColors = false;
                            repcol.ShowSystemColors = false;
                            repcol.KeyDown += pr_MainEditKeyDown;
                            repcol.ColorText = ColorText.Integer;

                            pr.Properties.RowEdit = repcol;
                            break;

                        case GUI.CustomProperty.PropertyType.UpDown:
                            if (pr.Properties.ReadOnly == false)
                            {
                                var rep = new RepositoryItemSpinEdit();
                                // The spin editor accepts values from 5 to 144 inclusive.
                                rep.MaxValue = 144;
                                rep.MinValue = 5;
                                pr.Properties.RowEdit = rep;
                            }
                            break;

                        case GUI.CustomProperty.PropertyType.Font:

                            if (pr.Properties.ReadOnly == false)
                            {
                                var rep = new RepositoryItemFontEdit();
                                rep.KeyDown += pr_MainEditKeyDown;
                                pr.Properties.RowEdit = rep;
                            }
                            break;
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Chooses the sketch for a property name. Names starting with "Steam" use the steam images
        /// and all other names use the mud images. The image for a name is the same in both
        /// branches of the bend-count test.
        /// </summary>
        private void setSketchImage(string name)
        {
            try
            {
                // "Steam Side" also starts with Steam but matches no case, so the image stays
                // unchanged.
                if (name.StartsWith("Steam"))
                {
                    // A null type value throws here, and the catch leaves the current picture in
                    // place.
                    if (bp.CustomProperty("Steam Tube End Type", true).Value.Contains("One Bend") == true)
                    {
                        switch (name)
                        {
                            case "Steam Offset from Drum CL":
                                pSketch.Image = TubeProUI.Properties.Resources.SteamOffsetfromDrumCL1;
                                break;
                            case "Steam Bend Radius":
                                pSketch.Image = TubeProUI.Properties.Resources.SteamBendRadius1;
                                break;
                            case "Steam Tube Inset":
                                pSketch.Image = TubeProUI.Properties.Resources.SteamTubeInset1;
                                break;
                            case "Steam Bend Angle A":
                                pSketch.Image = TubeProUI.Properties.Resources.SteambendAngleA1;
                                break;
                            case "Steam Bend Angle B":
                                pSketch.Image = TubeProUI.Properties.Resources.SteambendAngleB1;
                                break;
                            case "Steam Length Before A":
                                pSketch.Image = TubeProUI.Properties.Resources.SteamLengthBeforeA1;
                                break;
                            case "Steam Length Before B":
                                pSketch.Image = TubeProUI.Properties.Resources.SteamLengthBeforeB1;
                                break;
                        }
                    }
                    else
                    {
                        switch (name)
                        {
                            case "Steam Offset from Drum CL":
                                pSketch.Image = TubeProUI.Properties.Resources.SteamOffsetfromDrumCL1;
                                break;
                            case "Steam Bend Radius":
                                pSketch.Image = TubeProUI.Properties.Resources.SteamBendRadius1;
                                break;
                            case "Steam Tube Inset":
                                pSketch.Image = TubeProUI.Properties.Resources.SteamTubeInset1;
                                break;
                            case "Steam Bend Angle A":
                                pSketch.Image = TubeProUI.Properties.Resources.SteambendAngleA1;
                                break;
                            case "Steam Bend Angle B":
                                pSketch.Image = TubeProUI.Properties.Resources.SteambendAngleB1;
                                break;
                            case "Steam Length Before A":
                                pSketch.Image = TubeProUI.Properties.Resources.SteamLengthBeforeA1;
                                break;
                            case "Steam Length Before B":
                                pSketch.Image = TubeProUI.Properties.Resources.SteamLengthBeforeB1;
                                break;
                        }
                    }
                }
                else
                {
                    if (bp.CustomProperty("Mud Tube End Type", true).Value.Contains("One Bend") == true)
                    {
                        switch (name)
                        {
                            case "Mud Offset from Drum CL":
                                pSketch.Image = TubeProUI.Properties.Resources.MudOffsetfromDrumCL;
                                break;
                            case "Mud Bend Radius":
                                pSketch.Image = TubeProUI.Properties.Resources.MudBendRadius;
                                break;
                            case "Mud Tube Inset":
                                pSketch.Image = TubeProUI.Properties.Resources.MudTubeInset;
                                break;
                            case "Mud Bend Angle A":
                                pSketch.Image = TubeProUI.Properties.Resources.MudbendAngleA;
                                break;
                            case "Mud Bend Angle B":
                                pSketch.Image = TubeProUI.Properties.Resources.MudbendAngleB;
                                break;
                            case "Mud Length Before A":
                                pSketch.Image = TubeProUI.Properties.Resources.MudLengthBeforeA;
                                break;
                            case "Mud Length Before B":
                                pSketch.Image = TubeProUI.Properties.Resources.MudLengthBeforeB;
                                break;
                        }
                    }
                    else
                    {
                        switch (name)
                        {
                            case "Mud Offset from Drum CL":
                                pSketch.Image = TubeProUI.Properties.Resources.MudOffsetfromDrumCL;
                                break;
                            case "Mud Bend Radius":
                                pSketch.Image = TubeProUI.Properties.Resources.MudBendRadius;
                                break;
                            case "Mud Tube Inset":
                                pSketch.Image = TubeProUI.Properties.Resources.MudTubeInset;
                                break;
                            case "Mud Bend Angle A":
                                pSketch.Image = TubeProUI.Properties.Resources.MudbendAngleA;
                                break;
                            case "Mud Bend Angle B":
                                pSketch.Image = TubeProUI.Properties.Resources.MudbendAngleB;
                                break;
                            case "Mud Length Before A":
                                pSketch.Image = TubeProUI.Properties.Resources.MudLengthBeforeA;
                                break;
                            case "Mud Length Before B":
                                pSketch.Image = TubeProUI.Properties.Resources.MudLengthBeforeB;
                                break;
                        }
                    }
                }
            }
            catch
            { }

        }

        private void btn_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Pressing Return in any grid editor commits the screen to the selected row, just as Apply
        /// does.
        /// </summary>
        private void pr_MainEditKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Raised around applyChanges so focus events it causes do not rebuild editors.
                // applyChanges catches its own errors, so the flag is reset below.
                _cancelEvents = true;
                // Only Return does anything; every other key passes through unchanged.
                switch (e.KeyCode)
                {
                    case Keys.Return:
                        applyChanges();
                        break;
                }
                _cancelEvents = false;
            }
            catch { }
        }
        /// <summary>
        /// Handles the editor button. Text properties open frmText on the current value, and
        /// Hyperlink properties start the stored value through the shell.
        /// </summary>
        protected virtual void pr_MainEditButtonClicked(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                var pr = (EditorRow)vgrMain.FocusedRow;

                switch (((GUI.CustomProperty)pr.Tag).Type)
                {
                    case GUI.CustomProperty.PropertyType.Text:
                        var frm = new frmText();
                        // Posting first puts the text typed so far into pr.Properties.Value, so
                        // the dialog opens with it.
                        vgrMain.PostEditor();
                        if (pr.Properties.Value != null)
                        {
                            frm.EditText = pr.Properties.Value.ToString();
                        }
                        if (frm.ShowDialog() == DialogResult.OK)
                        {
                            ((TextEdit)sender).Text = frm.EditText;
                        }
                        break;

                    case GUI.CustomProperty.PropertyType.Hyperlink:
                        // A null value throws in ToString, and the catch drops it.
                        Process.Start(pr.Properties.Value.ToString());
                        break;
                }
            }
            catch { }
        }
        /// <summary>
        /// Runs when a list editor's choice changes: it commits the choice, stores its index and
        /// acts on the property's name.
        /// </summary>
        private void cbx_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Commits the combo's new value to the grid before the screen is collected below.
                vgrMain.PostEditor();
                var cp = (GUI.CustomProperty)pr_currentRow.Tag;
                var cbx = (ComboBoxEdit)sender;

                // The selected index is stored for every list, not only bound ones; a cleared
                // selection stores -1.
                cp.BoundRecordIndex = cbx.SelectedIndex;

                if (cp.Type == GUI.CustomProperty.PropertyType.BoundDataSourceSelector)
                {
                    IO.UpdateBoundScreenRows(vgrMain, cp);
                }
                else
                {
                    // This local bp is taken from vgrMain.Tag and hides the field of the same name
                    // inside this block; only the Measurement Units case uses it.
                    var bp = (GUI.BaseProperties)vgrMain.Tag;
                    // Gathers the grid into the property set so showGroupFields reads the new type
                    // text.
                    IO.CollectActiveScreen(vgrMain, 0);
                    switch (cp.Name)
                    {
                        case "Measurement Units":
                            if (cp.Value == "Inches")
                            {
                                _project.Layout.UnitSet = TubeLayout.UnitSetEnum.English;
                                _project.Layout.Component.ConvertUnits(_project.Layout.UnitSet);
                            }
                            else if (cp.Value == "Millimeters")
                            {
                                _project.Layout.UnitSet = TubeLayout.UnitSetEnum.SI;
                                _project.Layout.Component.ConvertUnits(_project.Layout.UnitSet);
                            }
                            IO.LoadActiveScreen(bp, vgrMain, 0, false);
                            break;
                        // Either end type change hides or shows that side's grouped fields right
                        // away.
                        case "Mud Tube End Type":
                        case "Steam Tube End Type":
                            showGroupFields(cp.Name);
                            break;
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Shows or hides one side's grouped fields from its end type text, sets the captions for
        /// that bend count and reloads the grid.
        /// </summary>
        private void showGroupFields(string field)
        {
            try
            {
                switch (field)
                {
                    case "Mud Tube End Type":
                        var s = bp.CustomProperty("Mud Tube End Type", true).Value;
                        // Runs over every property and changes only names starting with "Mud",
                        // apart from the "Mud Side" category.
                        foreach (KeyValuePair<string, GUI.CustomProperty> kb in bp.CustomProperties)
                        {
                            // The Steam properties are skipped, so changing one side never changes
                            // the other's visibility.
                            if (kb.Value.Name.StartsWith("Mud") && kb.Value.Name != "Mud Side")
                            {
                                if (kb.Value.GroupIndex == 1)
                                {
                                    // Example: "Straight - One Bend" hides groups 1 and 2,
                                    // "Straight - Two Bends" shows only group 1, and "Swage - Two
                                    // Bend" shows both.
                                    kb.Value.Visible = (s == "Straight - Two Bends" || s == "Swage - Two Bend");
                                }
                                else if (kb.Value.GroupIndex == 2)
                                {
                                    kb.Value.Visible = (s == "Swage - One Bend" || s == "Swage - Two Bend");
                                }
                                else
                                {
                                    kb.Value.Visible = true;
                                }
                            }
                        }

                        // For one bend the A angle is labelled B. For two bends the B and A angles
                        // are labelled C and D, with the lengths named to match.
                        if (s.Contains("One Bend"))
                        {
                            bp.CustomProperty("Mud Bend Angle A", true).Caption = "Bend Angle B";
                            bp.CustomProperty("Mud Length Before A", true).Caption = "Straight Length Between Drum and Angle B";
                        }
                        else
                        {
                            bp.CustomProperty("Mud Bend Angle B", true).Caption = "Bend Angle C";
                            bp.CustomProperty("Mud Length Before B", true).Caption = "Length Between Angle C and Angle D";

                            bp.CustomProperty("Mud Bend Angle A", true).Caption = "Bend Angle D";
                            bp.CustomProperty("Mud Length Before A", true).Caption = "Straight Length Between Drum and Angle D";
                        }
                        // Captions and visibility live in bp, so the grid only shows them after
                        // this reload.
                        IO.LoadActiveScreen(bp, vgrMain, 0, false);
                        break;
                    case "Steam Tube End Type":
                        var t = bp.CustomProperty("Steam Tube End Type", true).Value;
                        foreach (KeyValuePair<string, GUI.CustomProperty> kb in bp.CustomProperties)
                        {
                            if (kb.Value.Name.StartsWith("Steam") && kb.Value.Name != "Steam Side")
                            {
                                if (kb.Value.GroupIndex == 1)
                                {
                                    kb.Value.Visible = (t == "Straight - Two Bends" || t == "Swage - Two Bend");
                                }
                                else if (kb.Value.GroupIndex == 2)
                                {
                                    kb.Value.Visible = (t == "Swage - One Bend" || t == "Swage - Two Bend");
                                }
                                else
                                {
                                    kb.Value.Visible = true;
                                }
                            }
                        }

                        // Steam captions keep the A and B letters whichever branch runs; only the
                        // length wording changes.
                        if (t.Contains("One Bend"))
                        {
                            bp.CustomProperty("Steam Bend Angle A", true).Caption = "Bend Angle A";
                            bp.CustomProperty("Steam Length Before A", true).Caption = "Straight Length Between Drum and Angle A";
                        }
                        else
                        {
                            bp.CustomProperty("Steam Bend Angle B", true).Caption = "Bend Angle B";
                            bp.CustomProperty("Steam Length Before B", true).Caption = "Length Between Angle A and Angle B";

                            bp.CustomProperty("Steam Bend Angle A", true).Caption = "Bend Angle A";
                            bp.CustomProperty("Steam Length Before A", true).Caption = "Straight Length Between Drum and Angle A";
                        }
                        IO.LoadActiveScreen(bp, vgrMain, 0, false);
                        break;
                }
            }
            catch { }
        }
        /// <summary>
        /// Switching rows first saves the grid into the outgoing row, then shows the chosen one.
        /// </summary>
        private void lv_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Without this save, edits made to the previous row would be lost when the screen
                // is overwritten.
                getScreenValues(_selectedRow);
                // ListView raises this event with an empty selection during a switch. Index 0 then
                // throws after the save has run, the catch ends the handler, and the next event
                // loads the new row.
                _selectedRow = (Row)lv.SelectedItems[0].Tag;
                setScreenValues(_selectedRow);
            }
            catch { }
        }

        /// <summary>
        /// Replaces the section's content from a chosen .boiler file and rebuilds the screen in the
        /// same order as the Section setter.
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            try
            {
                if (cdlOpen.ShowDialog() == DialogResult.OK)
                {
                    // The temp snapshot is not rewritten, so Cancel afterwards goes back to the
                    // state from when Section was assigned, not to this file.
                    _section.ReadBoilerFile(cdlOpen.FileName);
                    // A file with no rows throws here, and the catch leaves the old screen
                    // showing.
                    _selectedRow = _section.Rows[0];
                    loadScreenProperties();
                    loadRowList();
                    setScreenValues(_selectedRow);
                }
            }
            catch { }
        }
        /// <summary>
        /// Writes the whole section to the chosen file.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (cdlSave.ShowDialog() == DialogResult.OK)
                {
                    // Writes _section as it stands. Values still only in the grid reach it through
                    // getScreenValues, which runs on Apply, OK, Enter or a row switch.
                    _section.WriteBoilerFile(cdlSave.FileName);
                }
            }
            catch { }
        }

        /// <summary>
        /// Undoes every change made in the dialog by reloading the snapshot taken when Section was
        /// set.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // throw changes and revert to original settings
            try
            {
                // Reads the temp file back into the same Section object, then has the host rebuild
                // from it.
                _section.ReadBoilerFile(_section.TempFileName);
                editorForm.UpdateModels();
            }
            catch { }
            // Placed outside the try so the dialog closes with Cancel even when the restore fails.
            DialogResult = DialogResult.Cancel;
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            applyChanges();
        }
        /// <summary>
        /// Commits only the row on screen; other rows got their values when the list selection left
        /// them.
        /// </summary>
        private void applyChanges()
        {
            try
            {
                // Grid values go into _selectedRow before UpdateModels, so the host sees the new
                // dimensions.
                getScreenValues(_selectedRow);
                editorForm.UpdateModels();
            }
            catch { }
        }

        /// <summary>
        /// After a Yes answer, reinitializes the section's boiler dimensions to defaults and shows
        /// them for the selected row.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("Do you want to reset all dimensions to default?", "Reset Dimensions", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // The key is upper-cased before lookup. The default mode is set only for the
                    // InitializeBoilerProperties call below.
                    _section.Layout.Component.BaseProperties.CustomProperties["Tube Bundle Geometry".ToUpper()].Value = "Use default dimensions";
                    // Runs while the geometry mode says to use default dimensions.
                    _section.Layout.Component.InitializeBoilerProperties(false);
                    // Puts the mode back right away so later edits in this dialog apply again.
                    _section.Layout.Component.BaseProperties.CustomProperties["Tube Bundle Geometry".ToUpper()].Value = "Specify in Boiler Editor";
                    // Reloads the screen from _selectedRow; unapplied grid edits to that row are
                    // overwritten here.
                    setScreenValues(_selectedRow);
                }
            }
            catch { }
        }
    }
}
