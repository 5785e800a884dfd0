/*
 * Hosts a modal editor for a 2D section view. The editor splits the view's flat property set into
 * five dialog-side property sets: general settings, row start, row end, column start and column
 * end. Each set is shown in a vertical grid on its own tab. Every edit, combo change or font pick
 * runs applyProperties, which maps the dialog names back onto the view's own property keys,
 * reapplies them, recalculates the legend when needed, regenerates the page images and redraws the
 * preview. InitView must run before the form is shown: it snapshots the original properties and
 * first page image for Cancel, builds the property sets, and binds each grid to its tab.
 */
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GUI;
using GUI.Views;
using RENREDOR.TubePro.Classes;

namespace TubeProUI.Forms.ViewEditors
{
    /// <summary>
    /// Edits the View2D passed to InitView in place, so OK only closes the dialog and Cancel must
    /// restore the snapshot taken in InitView.
    /// </summary>
    public class frmSectionViewEditorEx : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Helper that loads property sets into the grids and collects them back; one instance
        /// serves all five grids.
        /// </summary>
        GUI.IO IO = new GUI.IO();

        public frmSectionViewEditorEx()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void frmSectionViewEditorEx_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns the grid on the selected tab, read from the tab page's Tag; the Tags are only
        /// set in InitView, so before that call this yields null.
        /// </summary>
        private DevExpress.XtraVerticalGrid.VGridControl vgrMain
        {
            get { return (DevExpress.XtraVerticalGrid.VGridControl)tbMain.SelectedTabPage.Tag; }
        }

        /// <summary>
        /// Row that most recently gained focus in any grid; the combo and button handlers read
        /// their CustomProperty from its Tag rather than from the sender.
        /// </summary>
        private DevExpress.XtraVerticalGrid.Rows.EditorRow pr_currentRow;
        /// <summary>
        /// First page image of the view as it was on opening, kept so Cancel can put it back as the
        /// only page image.
        /// </summary>
        private BaseObject.PageImage _pageImage;

        private View2D _sv;
        /// <summary>
        /// Set while the preview is redrawn after a font change so that focus changes fired
        /// meanwhile do not rebuild row editors.
        /// </summary>
        private bool _cancelEvents = false;
        /// <summary>
        /// Dialog-side property sets, each shown in one grid; their names differ from the view's
        /// keys and are translated by the map methods.
        /// </summary>
        private BaseProperties bpGeneral = new BaseProperties(null);
        private BaseProperties bpRowStart = new BaseProperties(null);
        private BaseProperties bpColStart = new BaseProperties(null);
        private BaseProperties bpRowEnd = new BaseProperties(null);
        private BaseProperties bpColEnd = new BaseProperties(null);
        /// <summary>
        /// Clone of the view's properties taken on opening; Cancel clones it again, so the snapshot
        /// stays untouched if Cancel runs more than once.
        /// </summary>
        private BaseProperties bpOrig = new BaseProperties(null);

        /// <summary>
        /// Prepares the dialog for one view and must be called before showing it; any exception
        /// ends setup silently, leaving later steps undone.
        /// </summary>
        public void InitView(View2D sv)
        {
            try
            {
                _sv = sv;
                // Snapshot is taken before anything is edited, so Cancel restores exactly the
                // state on entry.
                bpOrig = _sv.BaseProperties.Clone();
                _sv.TempFileName = System.IO.Path.GetTempFileName();
                _sv.WriteToFile(sv.TempFileName);

                // Guarantees that PageImages[0] exists, because both the Cancel snapshot and the
                // preview read index 0.
                if (_sv.PageImages.Count == 0)
                {
                    _sv.GeneratePageImages(false);
                }
                _pageImage = _sv.PageImages[0];

                // Builds all five property sets from the view's current values; only the General
                // set is loaded here, because the side sets go to grids that depend on the row
                // direction.
                createScreenProperties(sv);
                IO.LoadActiveScreen(bpGeneral, vgGeneral, 0);
                // Tab Tags link each tab to its grid, which is what vgrMain reads to find the
                // active grid.
                tbxGeneral.Tag = vgGeneral;
                tbxLeft.Tag = vgLeft;
                tbxTop.Tag = vgTop;
                tbxBottom.Tag = vgBottom;
                tbxRight.Tag = vgRight;

                //map the section types to tube row/column numbering:
                //  row starts is LEFT if HORZ section
                switch (_sv.Section.RowDirection)
                {
                    // For horizontal-style sections, column numbering is edited on the TOP and
                    // BOTTOM tabs and row numbering on LEFT and RIGHT. In both cases the row sets
                    // still map to the Left/Right keys and the column sets to the Top/Bottom keys;
                    // only the tab that shows each set changes.
                    case (Section.DirectionEnum.Horizontal):
                    case (Section.DirectionEnum.Assigned):
                    case (Section.DirectionEnum.ByDirection):
                    case (Section.DirectionEnum.Grid):
                        IO.LoadActiveScreen(bpColStart, vgTop, 0);
                        IO.LoadActiveScreen(bpColEnd, vgBottom, 0);
                        IO.LoadActiveScreen(bpRowEnd, vgRight, 0);
                        IO.LoadActiveScreen(bpRowStart, vgLeft, 0);
                        break;

                    // Vertical sections swap the tabs: column start and end appear on LEFT and
                    // RIGHT, row start and end on TOP and BOTTOM.
                    case (Section.DirectionEnum.Vertical):
                        IO.LoadActiveScreen(bpColStart, vgLeft, 0);
                        IO.LoadActiveScreen(bpColEnd, vgRight, 0);
                        IO.LoadActiveScreen(bpRowEnd, vgBottom, 0);
                        IO.LoadActiveScreen(bpRowStart, vgTop, 0);
                        break;
                    // For any other direction no side grid is loaded, so the four side tabs stay
                    // empty.
                    default:
                        break;
                }
                // The Update List button is only offered when the view already highlights selected
                // tubes; the combo handler toggles it later.
                btnLoadSelection.Visible = _sv.BaseProperties.CustomProperty("Highlight Selected Tubes").Value == "Yes";

                // Initial apply renders the preview from the freshly loaded sets.
                applyProperties();
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Pushes the whole dialog state into the view and refreshes the preview. All four maps run
        /// every time, whichever tab was edited, so every view key is rewritten from the current
        /// sets on each call.
        /// </summary>
        private void applyProperties()
        {
            // Runs first so the mappings below work from what the active tab's grid currently
            // holds.
            IO.CollectActiveScreen(vgrMain, 0);

            //map the dialogs names to ones used by the properites dialog:
            mapGeneralProperties(bpGeneral);
            mapRowProperties(bpRowStart, bpRowEnd);
            mapColumnProperties(bpColStart, bpColEnd);

            _sv.ApplyProperties();
            // Marks the section geometry as changed so the view does not reuse stale layout after
            // the property update.
            _sv.Section.GeometryWasUpdated = true;
            if (_sv.Legend != null)
            {
                // Creates the bookkeeping properties on first use so the comparison below never
                // reads a missing key.
                if (_sv.BaseProperties.CustomPropertyExists("Last Section Name") == false) { _sv.BaseProperties.AddCustomProperty("Last Section Name", CustomProperty.PropertyType.Text); }
                if (_sv.BaseProperties.CustomPropertyExists("Last Inspection Name") == false) { _sv.BaseProperties.AddCustomProperty("Last Inspection Name", CustomProperty.PropertyType.Text); }
                // The legend is recalculated only when the section or inspection differs from the
                // pair used last time. For example, switching Inspection Name from one inspection
                // to another forces a recalculation, while changing only a colour does not.
                if (_sv.BaseProperties.CustomProperty("Section Name").Value != _sv.BaseProperties.CustomProperty("Last Section Name").Value || _sv.BaseProperties.CustomProperty("Inspection Name").Value != _sv.BaseProperties.CustomProperty("Last Inspection Name").Value)
                {
                    // ForceCalculations is held true only around this Calculate call and reset
                    // immediately afterwards.
                    _sv.Legend.ForceCalculations = true;
                    _sv.Legend.Calculate(_sv.BaseProperties.CustomProperty("Section Name").Value, _sv.BaseProperties.CustomProperty("Inspection Name").Value);
                    _sv.Legend.ForceCalculations = false;
                    // Records the pair just used, so the next apply skips recalculation unless one
                    // of them changes again.
                    _sv.BaseProperties.CustomProperty("Last Inspection Name").Value = _sv.BaseProperties.CustomProperty("Inspection Name").Value;
                    _sv.BaseProperties.CustomProperty("Last Section Name").Value = _sv.BaseProperties.CustomProperty("Section Name").Value;
                }
            }

            // Regenerates the page images with the current legend (possibly null) and shows the
            // first one.
            _sv.GeneratePageImages(_sv.Legend);
            updatePicture(_sv.PageImages[0].Image);
        }

        /// <summary>
        /// Copies General tab values to the view's own keys; several names differ, e.g. Text Font
        /// to FontName, Database to Inspection Name, Tube Interval to Tube Number Interval.
        /// </summary>
        private void mapGeneralProperties(BaseProperties bpG)
        {
            BaseProperties b = _sv.BaseProperties;
            b.CustomProperty("View Name").Value = bpG.CustomProperty("View Name").Value;
            b.CustomProperty("View Direction").Value = bpG.CustomProperty("View Direction").Value;
            b.CustomProperty("FontName").Font = bpG.CustomProperty("Text Font").Font;
            b.CustomProperty("Text Color").Value = bpG.CustomProperty("Text Color").Value;
            b.CustomProperty("Draw Numbers In Tubes?").Value = bpG.CustomProperty("Numbering in Tubes").Value;
            b.CustomProperty("Legend").Value = bpG.CustomProperty("Legend").Value;
            // The dialog's Database entry holds the inspection name, which is what the legend
            // calculation in applyProperties keys on.
            b.CustomProperty("Inspection Name").Value = bpG.CustomProperty("Database").Value;

            b.CustomProperty("Section Name").Value = bpG.CustomProperty("Section Name").Value;
            // Changing the section name also swaps the view's Section object for the section of
            // that name in the project layout.
            _sv.Section = Globals.Project.Layout.Section(b.CustomProperty("Section Name").Value);
            b.CustomProperty("Hightlight Tubes?").Value = bpG.CustomProperty("Hightlight Tubes?").Value;
            b.CustomProperty("Tube Number Interval").Value = bpG.CustomProperty("Tube Interval").Value;
            b.CustomProperty("Row Number Interval").Value = bpG.CustomProperty("Row Interval").Value;
            b.CustomProperty("Hightlight Color").Color = bpG.CustomProperty("Tube Hightlight Color").Color;

            // The single Last Row Numbering choice drives both the last-row and the last-tube
            // numbering keys.
            b.CustomProperty("Add Number for Last Row?").Value = bpG.CustomProperty("Last Row Numbering").Value;
            b.CustomProperty("Add Number For Last Tube?").Value = bpG.CustomProperty("Last Row Numbering").Value;
            b.CustomProperty("Highlight Selected Tubes").Value = bpG.CustomProperty("Highlight Selected Tubes").Value;
        }

        /// <summary>
        /// Maps the row start set to the view's left-side keys and the row end set to right-side
        /// keys, whichever tab each set was shown on.
        /// </summary>
        private void mapRowProperties(BaseProperties rs, BaseProperties re)
        {
            BaseProperties b = _sv.BaseProperties;
            b.CustomProperty("Left Text Type").Value = rs.CustomProperty("Format").Value;
            b.CustomProperty("Left Text Prefix").Value = rs.CustomProperty("Prefix").Value;
            b.CustomProperty("Left Text Suffix").Value = rs.CustomProperty("Suffix").Value;
            // Aligned is the inverse of Draw Short Lines: Aligned Yes writes No, anything else
            // writes Yes.
            b.CustomProperty("Draw Short Lines").Value = rs.CustomProperty("Aligned").Value == "Yes" ? "No" : "Yes";
            b.CustomProperty("Row Line Length").Value = rs.CustomProperty("Length").Value;
            b.CustomProperty("Row Line Color").Color = rs.CustomProperty("Color").Color;

            b.CustomProperty("Right Text Type").Value = re.CustomProperty("Format").Value;
            b.CustomProperty("Draw Short Lines Right").Value = re.CustomProperty("Aligned").Value == "Yes" ? "No" : "Yes";
            b.CustomProperty("Row Line Color Right").Color = re.CustomProperty("Color").Color;
            b.CustomProperty("Row Line Length Right").Value = re.CustomProperty("Length").Value;
            //Both left and right params need to be combined to create the word left, right or none.
            if (rs.CustomProperty("Extension Line Display").Value == "Yes" && re.CustomProperty("Extension Line Display").Value == "Yes")
            {
                b.CustomProperty("Row Line Type").Value = "Left, Right";
            }
            else
            {
                if (rs.CustomProperty("Extension Line Display").Value == "Yes")
                {
                    b.CustomProperty("Row Line Type").Value = "Left";
                }
                else
                {
                    if (re.CustomProperty("Extension Line Display").Value == "Yes")
                    {
                        b.CustomProperty("Row Line Type").Value = "Right";
                    }
                    else
                    {
                        //its none
                        b.CustomProperty("Row Line Type").Value = "None";
                    }
                }
            }
            // Prefixes and suffixes for both sides are written here; the right side's are only set
            // in this block.
            b.CustomProperty("Left Text Prefix").Value = rs.CustomProperty("Prefix").Value;
            b.CustomProperty("Left Text Suffix").Value = rs.CustomProperty("Suffix").Value;
            b.CustomProperty("Right Text Prefix").Value = re.CustomProperty("Prefix").Value;
            b.CustomProperty("Right Text Suffix").Value = re.CustomProperty("Suffix").Value;
        }

        /// <summary>
        /// Column sets map to Top/Bottom keys; the line type is stored as "Top" or "Bottom" when
        /// displayed and "No" otherwise, and createScreenProperties reads it back by exact
        /// comparison.
        /// </summary>
        private void mapColumnProperties(BaseProperties cs, BaseProperties ce)
        {
            BaseProperties b = _sv.BaseProperties;
            b.CustomProperty("Top Text Type").Value = cs.CustomProperty("Format").Value;
            b.CustomProperty("Top Line Type").Value = cs.CustomProperty("Extension Line Display").Value == "Yes" ? "Top" : "No";
            b.CustomProperty("Top Line Color").Color = cs.CustomProperty("Color").Color;
            b.CustomProperty("Top Line Length").Value = cs.CustomProperty("Length").Value;

            b.CustomProperty("Bottom Text Type").Value = ce.CustomProperty("Format").Value;
            b.CustomProperty("Bottom Line Length").Value = ce.CustomProperty("Length").Value;
            b.CustomProperty("Bottom Line Color").Color = ce.CustomProperty("Color").Color;
            b.CustomProperty("Bottom Line Type").Value = ce.CustomProperty("Extension Line Display").Value == "Yes" ? "Bottom" : "No";
        }

        /// <summary>
        /// Builds the dialog-side property sets from the view's current values. Categories become
        /// group headers in the grids, and Captions replace the shown label where the internal name
        /// is spelled differently.
        /// </summary>
        private void createScreenProperties(View2D v)
        {
            BaseProperties b = v.BaseProperties;

            //create General tab:
            bpGeneral.AddCustomProperty("General", CustomProperty.PropertyType.Category);
            // View Name, Section Name, Legend and Database are List or Text properties whose
            // choices are filled later, when the row gains focus in pr_MainLoadVRow.
            bpGeneral.AddCustomProperty("View Name", CustomProperty.PropertyType.Text).Value = b.CustomProperty("View Name").Value;
            CustomProperty p = bpGeneral.AddCustomProperty("View Direction", CustomProperty.PropertyType.List);
            p.ListValues = "Front;Rear";
            p.Value = b.CustomProperty("View Direction").Value;


            bpGeneral.AddCustomProperty("Section Name", "Map Section", CustomProperty.PropertyType.List).Value = b.CustomProperty("Section Name").Value;
            bpGeneral.AddCustomProperty("Legend", CustomProperty.PropertyType.List).Value = b.CustomProperty("Legend").Value;
            CustomProperty p2 = bpGeneral.AddCustomProperty("Database", CustomProperty.PropertyType.List);
            // The property keeps the name Database, which mapGeneralProperties and pr_MainLoadVRow
            // match on, while the grid shows the Caption.
            p2.Caption = "Inspection Data"; //Database, Inspection Data
            p2.Value = b.CustomProperty("Inspection Name").Value;

            bpGeneral.AddCustomProperty("Inspection Planning", CustomProperty.PropertyType.Category);
            CustomProperty pHighlightYN = bpGeneral.AddCustomProperty("Highlight Selected Tubes", CustomProperty.PropertyType.YesNo);
            pHighlightYN.Value = b.CustomProperty("Highlight Selected Tubes").Value;
            pHighlightYN.Caption = "Highlight Selected Tubes?"; //Caption

            bpGeneral.AddCustomProperty("Text", CustomProperty.PropertyType.Category);
            bpGeneral.AddCustomProperty("Text Font", CustomProperty.PropertyType.Font).Font = b.CustomProperty("FontName").Font;
            bpGeneral.AddCustomProperty("Text Color", CustomProperty.PropertyType.Color).Color = b.CustomProperty("Text Color").Color;

            bpGeneral.AddCustomProperty("Numbering", CustomProperty.PropertyType.Category);
            // Only the last-row key is read back here, although mapGeneralProperties writes this
            // one value to both last-row and last-tube keys.
            bpGeneral.AddCustomProperty("Last Row Numbering", "Number Last Tubes", CustomProperty.PropertyType.YesNo).Value = b.CustomProperty("Add Number for Last Row?").Value;

            bpGeneral.AddCustomProperty("Hightlight", CustomProperty.PropertyType.Category).Caption = "Highlight";
            bpGeneral.AddCustomProperty("Numbering in Tubes", CustomProperty.PropertyType.YesNo).Value = b.CustomProperty("Draw Numbers In Tubes?").Value;

            CustomProperty pYN2 = bpGeneral.AddCustomProperty("Hightlight Tubes?", CustomProperty.PropertyType.YesNo);
            pYN2.Caption = "Highlight Intervals?"; //Caption
            pYN2.Value = b.CustomProperty("Hightlight Tubes?").Value;

            bpGeneral.AddCustomProperty("Tube Interval", CustomProperty.PropertyType.Number).Value = b.CustomProperty("Tube Number Interval").Value;
            bpGeneral.AddCustomProperty("Row Interval", CustomProperty.PropertyType.Number).Value = b.CustomProperty("Row Number Interval").Value;
            CustomProperty pC = bpGeneral.AddCustomProperty("Tube Hightlight Color", "Hightlight Color", CustomProperty.PropertyType.Color);
            pC.Caption = "Highlight Color"; //Caption
            pC.Color = b.CustomProperty("Hightlight Color").Color;


            //create Column Start:
            bpColStart.AddCustomProperty("Tube Numbering", CustomProperty.PropertyType.Category);
            // Column format choices come from the view's tubeTextType array, and the selected
            // value is the stored Top/Bottom Text Type string.
            CustomProperty p2Cs = bpColStart.AddCustomProperty("Format", CustomProperty.PropertyType.List); //Tube Numbers
            p2Cs.ListValues = SectionUtilities.ArrayToListString(_sv.tubeTextType);
            p2Cs.Value = b.CustomProperty("Top Text Type").Value;

            bpColStart.AddCustomProperty("Extension Lines", CustomProperty.PropertyType.Category);
            // Converts the stored line type to Yes/No: only the exact value "Top" counts as
            // displayed.
            bpColStart.AddCustomProperty("Extension Line Display", "Display", CustomProperty.PropertyType.YesNo).Value = b.CustomProperty("Top Line Type").Value == "Top" ? "Yes" : "No";
            bpColStart.AddCustomProperty("Length", CustomProperty.PropertyType.Number).Value = b.CustomProperty("Top Line Length").Value;
            bpColStart.AddCustomProperty("Color", CustomProperty.PropertyType.Color).Color = b.CustomProperty("Top Line Color").Color;
            //create Column End
            bpColEnd.AddCustomProperty("Tube Numbering", CustomProperty.PropertyType.Category);
            CustomProperty p2Ce = bpColEnd.AddCustomProperty("Format", CustomProperty.PropertyType.List); //Tube Numbers
            p2Ce.ListValues = SectionUtilities.ArrayToListString(_sv.tubeTextType);
            p2Ce.Value = b.CustomProperty("Bottom Text Type").Value;

            bpColEnd.AddCustomProperty("Extension Lines", CustomProperty.PropertyType.Category);
            bpColEnd.AddCustomProperty("Extension Line Display", "Display", CustomProperty.PropertyType.YesNo).Value = b.CustomProperty("Bottom Line Type").Value == "Bottom" ? "Yes" : "No";
            bpColEnd.AddCustomProperty("Length", CustomProperty.PropertyType.Number).Value = b.CustomProperty("Bottom Line Length").Value;
            bpColEnd.AddCustomProperty("Color", CustomProperty.PropertyType.Color).Color = b.CustomProperty("Bottom Line Color").Color;
            //END

            //create Row Start:
            bpRowStart.AddCustomProperty("Row Numbering", CustomProperty.PropertyType.Category);
            CustomProperty p2Rs = bpRowStart.AddCustomProperty("Format", CustomProperty.PropertyType.List);
            // Row format choices come from rowTextType, and the current choice is picked by
            // indexing that array with the view's RowLeftTextType enum value, so enum order and
            // array order must line up.
            p2Rs.ListValues = SectionUtilities.ArrayToListString(_sv.rowTextType);
            p2Rs.Value = (_sv.rowTextType[(int)_sv.RowLeftTextType]);
            bpRowStart.AddCustomProperty("Prefix", CustomProperty.PropertyType.Text).Value = b.CustomProperty("Left Text Prefix").Value;
            bpRowStart.AddCustomProperty("Suffix", CustomProperty.PropertyType.Text).Value = b.CustomProperty("Left Text Suffix").Value;
            // Stored Draw Short Lines is inverted into Aligned, matching the inversion in
            // mapRowProperties.
            bpRowStart.AddCustomProperty("Aligned", CustomProperty.PropertyType.YesNo).Value = b.CustomProperty("Draw Short Lines").Value == "Yes" ? "No" : "Yes";

            bpRowStart.AddCustomProperty("Extension Lines", CustomProperty.PropertyType.Category);
            bpRowStart.AddCustomProperty("Extension Line Display", "Display", CustomProperty.PropertyType.YesNo).Value = b.CustomProperty("Row Line Type").Value.Contains("Left") ? "Yes" : "No";
            bpRowStart.AddCustomProperty("Length", CustomProperty.PropertyType.Number).Value = b.CustomProperty("Row Line Length").Value;
            bpRowStart.AddCustomProperty("Color", CustomProperty.PropertyType.Color).Color = b.CustomProperty("Row Line Color").Color;
            //END
            //create Row  End:
            bpRowEnd.AddCustomProperty("Row Numbering", CustomProperty.PropertyType.Category);
            CustomProperty p2Re = bpRowEnd.AddCustomProperty("Format", CustomProperty.PropertyType.List);
            p2Re.ListValues = SectionUtilities.ArrayToListString(_sv.rowTextType);
            // The row end format is indexed by RowRightTextType, the right-side counterpart of the
            // row start lookup.
            p2Re.Value = (_sv.rowTextType[(int)_sv.RowRightTextType]);
            bpRowEnd.AddCustomProperty("Prefix", CustomProperty.PropertyType.Text).Value = b.CustomProperty("Right Text Prefix").Value;
            bpRowEnd.AddCustomProperty("Suffix", CustomProperty.PropertyType.Text).Value = b.CustomProperty("Right Text Suffix").Value;
            // A stored value of "No" means Aligned Yes; any other value shows Aligned No.
            bpRowEnd.AddCustomProperty("Aligned", CustomProperty.PropertyType.YesNo).Value = b.CustomProperty("Draw Short Lines Right").Value == "No" ? "Yes" : "No";

            bpRowEnd.AddCustomProperty("Extension Lines", CustomProperty.PropertyType.Category);
            // Contains rather than equality, so both "Right" and "Left, Right" show the end-side
            // lines as displayed.
            bpRowEnd.AddCustomProperty("Extension Line Display", "Display", CustomProperty.PropertyType.YesNo).Value = b.CustomProperty("Row Line Type").Value.Contains("Right") ? "Yes" : "No";
            bpRowEnd.AddCustomProperty("Length", CustomProperty.PropertyType.Number).Value = b.CustomProperty("Row Line Length Right").Value;
            bpRowEnd.AddCustomProperty("Color", CustomProperty.PropertyType.Color).Color = b.CustomProperty("Row Line Color Right").Color;
            //END
        }

        /// <summary>
        /// Shared by all five grids; row editors are only built for editor rows and not while
        /// _cancelEvents is set.
        /// </summary>
        private void vgrMain_FocusedRowChanged(object sender, DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventArgs e)
        {
            try
            {
                if (_cancelEvents == false)
                {
                    if (e.Row is DevExpress.XtraVerticalGrid.Rows.EditorRow)
                    {
                        DevExpress.XtraVerticalGrid.Rows.EditorRow er = (DevExpress.XtraVerticalGrid.Rows.EditorRow)e.Row;
                        pr_MainLoadVRow(er);
                    }
                }
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Attaches an editor to the focused row according to its CustomProperty type, read from
        /// the row's Tag. Editors are created fresh on every focus change, so list contents reflect
        /// the project at that moment. Any exception leaves the row with whatever editor it had.
        /// </summary>
        private void pr_MainLoadVRow(DevExpress.XtraVerticalGrid.Rows.EditorRow pr)
        {
            try
            {
                // Collects the active grid before the editor is swapped, so a value typed into the
                // previous row is kept.
                IO.CollectActiveScreen(vgrMain, 0);

                pr_currentRow = pr;
                CustomProperty c = (CustomProperty)pr.Tag;
                switch (c.Type)
                {
                    case (CustomProperty.PropertyType.Text):
                        if (pr.Properties.ReadOnly != true)
                        {
                            // Text rows get a button editor whose ellipsis click is routed to
                            // btn_Click; btn_Click acts only on font properties.
                            pr.Properties.RowEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
                            ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)pr.Properties.RowEdit).ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(btn_Click);
                        }
                        break;
                    case (CustomProperty.PropertyType.Filename):
                        if (pr.Properties.ReadOnly != true)
                        {
                            // Filename rows get the same button editor whether read-only or not.
                            pr.Properties.RowEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
                            ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)pr.Properties.RowEdit).ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(btn_Click);
                        }
                        else
                        {
                            pr.Properties.RowEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
                            ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)pr.Properties.RowEdit).ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(btn_Click);
                        }
                        break;
                    case (CustomProperty.PropertyType.Number):
                        if (pr.Properties.ReadOnly != true)
                        {
                            // Number rows accept only numeric input through the mask.
                            pr.Properties.RowEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
                            ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)pr.Properties.RowEdit).Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                        }
                        break;
                    case (CustomProperty.PropertyType.Boolean):
                    case (CustomProperty.PropertyType.YesNo):
                        {
                            // Yes/No and Boolean rows use the list from IO with typing disabled; a
                            // selection change triggers cbx_SelectedIndexChanged, which reapplies
                            // the properties.
                            DevExpress.XtraEditors.Repository.RepositoryItemComboBox YNCombo = IO.loadRowListItems(c, pr);
                            YNCombo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                            YNCombo.SelectedIndexChanged += new EventHandler(cbx_SelectedIndexChanged);
                        }
                        break;
                    case (CustomProperty.PropertyType.Image):
                        break;
                    // List rows with known names are filled from live project data; any other list
                    // row takes its items from IO.
                    case (CustomProperty.PropertyType.List):
                        {
                            DevExpress.XtraEditors.Repository.RepositoryItemComboBox cbx;
                            switch (c.Name)
                            {
                                case "Data Source":
                                // Both names list every inspection in the layout by name.
                                case "Database":
                                    cbx = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
                                    foreach (DataSources.Inspection i in Globals.Project.Layout.Inspections)
                                        cbx.Items.Add(i.InspectionName);
                                    break;
                                case "Legend":
                                    cbx = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
                                    // The fixed first entry lets the legend be drawn on the
                                    // drawing itself, ahead of the project's legend objects.
                                    cbx.Items.Add("Legend on drawing");
                                    cbx.Items.AddRange(Globals.Project.ListBaseObjects(Globals.Project.Legends));
                                    break;
                                case "Section Name":
                                    cbx = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
                                    foreach (string n in Globals.Project.Layout.SectionNames)
                                        cbx.Items.Add(n);
                                    break;
                                default:
                                    cbx = IO.loadRowListItems(c, pr);
                                    break;
                            }
                            // The combo carries its property in Tag, typing is disabled so only
                            // listed values can be chosen, and a selection reapplies the view.
                            cbx.Tag = c;
                            cbx.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                            cbx.SelectedIndexChanged += new EventHandler(cbx_SelectedIndexChanged);
                            pr.Properties.RowEdit = cbx;
                            cbx.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(btn_Click);

                        }
                        break;
                    case (CustomProperty.PropertyType.Category):
                        break;
                    case (CustomProperty.PropertyType.Date):
                        if (pr.Properties.ReadOnly != true)
                        {
                            DevExpress.XtraEditors.Repository.RepositoryItemDateEdit de = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
                            // A non-empty NumberFormat becomes the edit mask; null or empty falls
                            // back to the short date pattern "d".
                            if (c.NumberFormat != "" && c.NumberFormat != null) de.EditMask = c.NumberFormat;
                            else
                            {
                                de.EditFormat.FormatString = "d";
                                de.DisplayFormat.FormatString = "d";
                            }
                            de.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.False;
                            de.Mask.UseMaskAsDisplayFormat = true;
                            pr.Properties.Format.FormatString = "d";
                            pr.Properties.RowEdit = de;
                        }
                        break;
                    case (CustomProperty.PropertyType.Color):
                        if (pr.Properties.ReadOnly != true)
                        {
                            DevExpress.XtraEditors.Repository.RepositoryItemColorPickEdit cr = new DevExpress.XtraEditors.Repository.RepositoryItemColorPickEdit();
                            // Colours are shown as integer text rather than by name.
                            cr.ColorText = DevExpress.XtraEditors.Controls.ColorText.Integer;
                            pr.Properties.RowEdit = cr;
                        }
                        break;
                    case (CustomProperty.PropertyType.Formula):
                        break;
                    case (CustomProperty.PropertyType.Font):
                        if (pr.Properties.ReadOnly != true)
                        {
                            // The font text is read-only; the font can only be changed through the
                            // ellipsis, which opens the font dialog in btn_Click.
                            DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit fc = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
                            fc.ReadOnly = true;
                            fc.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(btn_Click);
                            pr.Properties.RowEdit = fc;
                        }
                        break;
                    case (CustomProperty.PropertyType.UpDown):
                        if (pr.Properties.ReadOnly != true)
                        {
                            DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit gc = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
                            // Spin values are limited to the range 5 to 144 inclusive.
                            gc.MaxValue = 144;
                            gc.MinValue = 5;
                            pr.Properties.RowEdit = gc;
                        }
                        break;
                    case (CustomProperty.PropertyType.MultiSelectList):
                        break;
                    case (CustomProperty.PropertyType.Filter):
                        break;
                    case (CustomProperty.PropertyType.Script):
                        break;
                    case (CustomProperty.PropertyType.UnboundColumn):
                        break;
                    case (CustomProperty.PropertyType.Calculator):
                        if (pr.Properties.ReadOnly != true)
                        {
                            DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit mc = new DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit();
                            mc.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                            pr.Properties.RowEdit = mc;
                        }
                        break;
                    case (CustomProperty.PropertyType.DataSourceSelector):
                        break;
                    case (CustomProperty.PropertyType.BoundDataSourceSelector):
                        break;
                    case (CustomProperty.PropertyType.AutoIncNumber):
                        break;
                    case (CustomProperty.PropertyType.Locator3D):
                        break;
                    case (CustomProperty.PropertyType.tempImageAndComment):
                        break;
                    case (CustomProperty.PropertyType.Attachment):
                        break;
                    case (CustomProperty.PropertyType.Checkbox):
                        if (pr.Properties.ReadOnly != true)
                        {
                            DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit re = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
                            pr.Properties.RowEdit = re;
                        }
                        break;
                    case (CustomProperty.PropertyType.DateTime):
                        if (pr.Properties.ReadOnly != true)
                        {
                            // DateTime rows, unlike Date rows, allow time editing in the calendar.
                            DevExpress.XtraEditors.Repository.RepositoryItemDateEdit gd = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
                            gd.Mask.UseMaskAsDisplayFormat = true;
                            gd.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
                            pr.Properties.RowEdit = gd;
                        }
                        break;
                    case (CustomProperty.PropertyType.Time):
                        if (pr.Properties.ReadOnly != true)
                        {
                            DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit te = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
                            te.Mask.UseMaskAsDisplayFormat = true;
                            pr.Properties.RowEdit = te;
                        }
                        break;
                    default:
                        break;
                }
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Reacts to a combo selection in the focused row; every path, except an exception, ends by
        /// reapplying the properties.
        /// </summary>
        private void cbx_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                CustomProperty c = (CustomProperty)pr_currentRow.Tag;
                DevExpress.XtraEditors.ComboBoxEdit v = (DevExpress.XtraEditors.ComboBoxEdit)sender;
                // Turning tube highlighting on shows Update List and pulls the current selection
                // from the view.
                if (c.Name == "Highlight Selected Tubes")
                {
                    {
                        if (v.Text == "Yes")
                        {
                            btnLoadSelection.Visible = true;
                            _sv.UpdateSelectionList();
                        }
                        else
                        {
                            //confirm with user if they want to reset selection list
                            btnLoadSelection.Visible = false;
                            // Turning it off asks for confirmation; on Yes the view's flag is set
                            // to No and its stored selection list is cleared, on No the combo is
                            // set back to index 0.
                            if (MessageBox.Show("The current selection list will be reset. Do you want to continue?", "Reset Selection List", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                            {
                                _sv.BaseProperties.CustomProperty("Highlight Selected Tubes").Value = "No";
                                _sv.BaseProperties.CustomProperty("Tube Selection List").BinaryData = null;
                            }
                            else v.SelectedIndex = 0;
                        }
                    }
                }
                applyProperties();
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Handles ellipsis clicks on button editors; other button kinds and property names other
        /// than the two font names do nothing.
        /// </summary>
        private void btn_Click(object sender, EventArgs e)
        {
            try
            {
                if (((DevExpress.XtraEditors.Controls.ButtonPressedEventArgs)e).Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
                {
                    CustomProperty c = (CustomProperty)pr_currentRow.Tag;
                    switch (c.Name)
                    {

                        case ("Legend"):
                            break;
                        case ("FontName"):
                        case ("Text Font"):
                            // The dialog opens on the view's current font. On OK the property
                            // takes the new font, and the cell shows "name, size", e.g. "Arial,
                            // 10".
                            cdlFont.Font = _sv.Font;
                            if (cdlFont.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                c.Font = cdlFont.Font;
                                ((DevExpress.XtraEditors.ButtonEdit)sender).Text = c.Font.Name + ", " + c.Font.Size;
                                // After the apply, the legend is recalculated over all tubes of
                                // the section and the preview is drawn again.
                                applyProperties();
                                _sv.Section.GeometryWasUpdated = true;
                                if (_sv.Legend != null)
                                {
                                    _sv.Legend.Calculate(_sv.Section.GetAllTubes());
                                }
                                _sv.GeneratePageImages(_sv.Legend);
                                _cancelEvents = true; //prevents drawing of underlying page images then having to redraw afterwards.
                                updatePicture(_sv.PageImages[0].Image);
                                _cancelEvents = false;
                            }
                            break;
                        default:
                            //ignore
                            break;
                    }
                }
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Shared by all five grids: every committed cell edit reapplies the full property set and
        /// redraws the preview.
        /// </summary>
        private void vgMain_CellValueChanged(object sender, DevExpress.XtraVerticalGrid.Events.CellValueChangedEventArgs e)
        {
            try
            {
                applyProperties();
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Loads an image into the preview as one image object sized to the image. Redraw is off
        /// while the sizes are set, and the scale mode is Custom during setup and Fit at the end,
        /// so the picture is scaled to the control. Errors are ignored.
        /// </summary>
        private void updatePicture(Image image)
        {
            try
            {
                md.Redraw = false;
                md.Clear();
                md.ResetPicture();
                md.AutoScale = WELRONEX.MetaDraw.AutoScaleMode.Custom;
                md.LoadPicture(image, WELRONEX.MetaDraw.PictureSource.Normal);
                md.ScaleUnits = WELRONEX.MetaDraw.ScaleUnits.Pixels;
                md.AddObject(WELRONEX.MetaDraw.ObjectTypes.Image, new Rectangle(0, 0, image.Width, image.Height));
                md.OrigWidth = image.Width;
                md.OrigHeight = image.Height;
                md.PicXSize = (int)md.OrigWidth;
                md.PicYSize = (int)md.OrigHeight;
                md.PicWidth = (int)md.OrigWidth;
                md.PicHeight = (int)md.OrigHeight;
                md.AutoScale = WELRONEX.MetaDraw.AutoScaleMode.Fit;

                md.Redraw = true;
            }
            catch { }
        }

        /// <summary>
        /// Restores the view to its state on opening: a fresh clone of the snapshot, reapplied, and
        /// a new page image list holding only the original first page image. The button's designer
        /// DialogResult is also Cancel.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                _sv.BaseProperties = bpOrig.Clone(); //revert to orig
                _sv.ApplyProperties();

                _sv.PageImages = new List<BaseObject.PageImage>();
                _sv.SetPageImage(_pageImage.Image);

                DialogResult = DialogResult.Cancel;
            }
            catch
            {
                return;
            }
        }

        string lastSectionName = "";
        string lastInspectionName = "";

        /// <summary>
        /// After confirmation, reloads the tube selection list into the view and reapplies, so the
        /// preview shows the new highlights.
        /// </summary>
        private void btnLoadSelection_Click(object sender, EventArgs e)
        {
            try
            {
                //verify the user wants to do this:
                if (MessageBox.Show("Do you want replace the current selection list with the current frm the MAP Editor?", "Replace Selection", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    _sv.UpdateSelectionList();
                    applyProperties();
                }
            }
            catch
            {
                return;
            }
        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Preview surface that updatePicture draws into.
        /// </summary>
        public WELRONEX.MetaDraw.MetaDraw md;
        private DevExpress.XtraTab.XtraTabControl tbMain;
        private DevExpress.XtraTab.XtraTabPage tbxGeneral;
        public DevExpress.XtraVerticalGrid.VGridControl vgGeneral;
        private DevExpress.XtraTab.XtraTabPage tbxTop;
        private DevExpress.XtraTab.XtraTabPage tbxBottom;
        private DevExpress.XtraTab.XtraTabPage tbxLeft;
        private DevExpress.XtraTab.XtraTabPage tbxRight;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        public DevExpress.XtraVerticalGrid.VGridControl vgTop;
        public DevExpress.XtraVerticalGrid.VGridControl vgBottom;
        public DevExpress.XtraVerticalGrid.VGridControl vgLeft;
        public DevExpress.XtraVerticalGrid.VGridControl vgRight;
        private System.Windows.Forms.FontDialog cdlFont;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.SimpleButton btnClearAll;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraEditors.SimpleButton btnLoadSelection;

        /// <summary>
        /// Disposes designer components when the form is disposed by code.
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
        /// Builds the layout: a four-column, four-row table with the tab control spanning the left
        /// column, the preview to its right, and OK/Cancel in the bottom row. Each of the five
        /// grids is wired to the same focus and cell-change handlers. Update List and Reset All
        /// start hidden; only Update List is shown later, by InitView or the combo handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.md = new WELRONEX.MetaDraw.MetaDraw();
            this.tbMain = new DevExpress.XtraTab.XtraTabControl();
            this.tbxGeneral = new DevExpress.XtraTab.XtraTabPage();
            this.vgGeneral = new DevExpress.XtraVerticalGrid.VGridControl();
            this.tbxLeft = new DevExpress.XtraTab.XtraTabPage();
            this.vgLeft = new DevExpress.XtraVerticalGrid.VGridControl();
            this.tbxRight = new DevExpress.XtraTab.XtraTabPage();
            this.vgRight = new DevExpress.XtraVerticalGrid.VGridControl();
            this.tbxTop = new DevExpress.XtraTab.XtraTabPage();
            this.vgTop = new DevExpress.XtraVerticalGrid.VGridControl();
            this.tbxBottom = new DevExpress.XtraTab.XtraTabPage();
            this.vgBottom = new DevExpress.XtraVerticalGrid.VGridControl();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.cdlFont = new System.Windows.Forms.FontDialog();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btnClearAll = new DevExpress.XtraEditors.SimpleButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnLoadSelection = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.md)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbMain)).BeginInit();
            this.tbMain.SuspendLayout();
            this.tbxGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vgGeneral)).BeginInit();
            this.tbxLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vgLeft)).BeginInit();
            this.tbxRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vgRight)).BeginInit();
            this.tbxTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vgTop)).BeginInit();
            this.tbxBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vgBottom)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // md
            // 
            this.md.AllowDrop = true;
            this.md.AutoScale = WELRONEX.MetaDraw.AutoScaleMode.Fit;
            this.md.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tableLayoutPanel1.SetColumnSpan(this.md, 3);
            this.md.Dock = System.Windows.Forms.DockStyle.Fill;
            this.md.Location = new System.Drawing.Point(303, 33);
            this.md.Name = "md";
            this.md.PicXSize = 6990F;
            this.md.PicYSize = 6990F;
            this.tableLayoutPanel1.SetRowSpan(this.md, 2);
            this.md.Size = new System.Drawing.Size(552, 468);
            this.md.TabIndex = 13;
            this.md.TextVAlign = WELRONEX.MetaDraw.TextVAlign.Bottom;
            this.md.WarningForUnsupportedOperatingSystem = false;
            // 
            // tbMain
            // 
            this.tbMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbMain.Location = new System.Drawing.Point(3, 3);
            this.tbMain.Name = "tbMain";
            this.tableLayoutPanel1.SetRowSpan(this.tbMain, 3);
            this.tbMain.SelectedTabPage = this.tbxGeneral;
            this.tbMain.Size = new System.Drawing.Size(294, 498);
            this.tbMain.TabIndex = 14;
            this.tbMain.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tbxGeneral,
            this.tbxLeft,
            this.tbxRight,
            this.tbxTop,
            this.tbxBottom});
            // 
            // tbxGeneral
            // 
            this.tbxGeneral.Controls.Add(this.vgGeneral);
            this.tbxGeneral.Name = "tbxGeneral";
            this.tbxGeneral.Size = new System.Drawing.Size(292, 473);
            this.tbxGeneral.Text = "General";
            // 
            // vgGeneral
            // 
            this.vgGeneral.Cursor = System.Windows.Forms.Cursors.Default;
            this.vgGeneral.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vgGeneral.LayoutStyle = DevExpress.XtraVerticalGrid.LayoutViewStyle.SingleRecordView;
            this.vgGeneral.Location = new System.Drawing.Point(0, 0);
            this.vgGeneral.Name = "vgGeneral";
            this.vgGeneral.Size = new System.Drawing.Size(292, 473);
            this.vgGeneral.TabIndex = 12;
            this.vgGeneral.FocusedRowChanged += new DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventHandler(this.vgrMain_FocusedRowChanged);
            this.vgGeneral.CellValueChanged += new DevExpress.XtraVerticalGrid.Events.CellValueChangedEventHandler(this.vgMain_CellValueChanged);
            // 
            // tbxLeft
            // 
            this.tbxLeft.Controls.Add(this.vgLeft);
            this.tbxLeft.Name = "tbxLeft";
            this.tbxLeft.Size = new System.Drawing.Size(292, 477);
            this.tbxLeft.Text = "LEFT";
            // 
            // vgLeft
            // 
            this.vgLeft.Cursor = System.Windows.Forms.Cursors.Default;
            this.vgLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vgLeft.LayoutStyle = DevExpress.XtraVerticalGrid.LayoutViewStyle.SingleRecordView;
            this.vgLeft.Location = new System.Drawing.Point(0, 0);
            this.vgLeft.Name = "vgLeft";
            this.vgLeft.Size = new System.Drawing.Size(292, 477);
            this.vgLeft.TabIndex = 13;
            this.vgLeft.FocusedRowChanged += new DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventHandler(this.vgrMain_FocusedRowChanged);
            this.vgLeft.CellValueChanged += new DevExpress.XtraVerticalGrid.Events.CellValueChangedEventHandler(this.vgMain_CellValueChanged);
            // 
            // tbxRight
            // 
            this.tbxRight.Controls.Add(this.vgRight);
            this.tbxRight.Name = "tbxRight";
            this.tbxRight.Size = new System.Drawing.Size(292, 477);
            this.tbxRight.Text = "RIGHT";
            // 
            // vgRight
            // 
            this.vgRight.Cursor = System.Windows.Forms.Cursors.Default;
            this.vgRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vgRight.LayoutStyle = DevExpress.XtraVerticalGrid.LayoutViewStyle.SingleRecordView;
            this.vgRight.Location = new System.Drawing.Point(0, 0);
            this.vgRight.Name = "vgRight";
            this.vgRight.Size = new System.Drawing.Size(292, 477);
            this.vgRight.TabIndex = 13;
            this.vgRight.FocusedRowChanged += new DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventHandler(this.vgrMain_FocusedRowChanged);
            this.vgRight.CellValueChanged += new DevExpress.XtraVerticalGrid.Events.CellValueChangedEventHandler(this.vgMain_CellValueChanged);
            // 
            // tbxTop
            // 
            this.tbxTop.Controls.Add(this.vgTop);
            this.tbxTop.Name = "tbxTop";
            this.tbxTop.Size = new System.Drawing.Size(292, 477);
            this.tbxTop.Text = "TOP";
            // 
            // vgTop
            // 
            this.vgTop.Cursor = System.Windows.Forms.Cursors.Default;
            this.vgTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vgTop.LayoutStyle = DevExpress.XtraVerticalGrid.LayoutViewStyle.SingleRecordView;
            this.vgTop.Location = new System.Drawing.Point(0, 0);
            this.vgTop.Name = "vgTop";
            this.vgTop.Size = new System.Drawing.Size(292, 477);
            this.vgTop.TabIndex = 13;
            this.vgTop.FocusedRowChanged += new DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventHandler(this.vgrMain_FocusedRowChanged);
            this.vgTop.CellValueChanged += new DevExpress.XtraVerticalGrid.Events.CellValueChangedEventHandler(this.vgMain_CellValueChanged);
            // 
            // tbxBottom
            // 
            this.tbxBottom.Controls.Add(this.vgBottom);
            this.tbxBottom.Name = "tbxBottom";
            this.tbxBottom.Size = new System.Drawing.Size(292, 477);
            this.tbxBottom.Text = "BOTTOM";
            // 
            // vgBottom
            // 
            this.vgBottom.Cursor = System.Windows.Forms.Cursors.Default;
            this.vgBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vgBottom.LayoutStyle = DevExpress.XtraVerticalGrid.LayoutViewStyle.SingleRecordView;
            this.vgBottom.Location = new System.Drawing.Point(0, 0);
            this.vgBottom.Name = "vgBottom";
            this.vgBottom.Size = new System.Drawing.Size(292, 477);
            this.vgBottom.TabIndex = 13;
            this.vgBottom.FocusedRowChanged += new DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventHandler(this.vgrMain_FocusedRowChanged);
            this.vgBottom.CellValueChanged += new DevExpress.XtraVerticalGrid.Events.CellValueChangedEventHandler(this.vgMain_CellValueChanged);
            // 
            // btnOK
            // 
            this.btnOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnOK.Location = new System.Drawing.Point(697, 507);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 24);
            this.btnOK.TabIndex = 16;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnCancel.Location = new System.Drawing.Point(780, 507);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 24);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl1.Location = new System.Drawing.Point(303, 8);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(39, 13);
            this.labelControl1.TabIndex = 17;
            this.labelControl1.Text = "Preview";
            // 
            // btnClearAll
            // 
            this.btnClearAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClearAll.Location = new System.Drawing.Point(786, 6);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.Size = new System.Drawing.Size(69, 21);
            this.btnClearAll.TabIndex = 18;
            this.btnClearAll.Text = "Reset All";
            this.btnClearAll.ToolTip = "Clear all formatting, lines, and numbers.";
            this.btnClearAll.Visible = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 300F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 83F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 83F));
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.btnClearAll, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnOK, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.md, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.tbMain, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelControl1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(858, 534);
            this.tableLayoutPanel1.TabIndex = 19;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnLoadSelection);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 507);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(294, 24);
            this.panel1.TabIndex = 19;
            // 
            // btnLoadSelection
            // 
            this.btnLoadSelection.Location = new System.Drawing.Point(0, 0);
            this.btnLoadSelection.Name = "btnLoadSelection";
            this.btnLoadSelection.Size = new System.Drawing.Size(75, 24);
            this.btnLoadSelection.TabIndex = 20;
            this.btnLoadSelection.Text = "Update List";
            this.btnLoadSelection.ToolTip = "Load the selected tubes from the 2D Map Editor into the drawing view.";
            this.btnLoadSelection.Visible = false;
            this.btnLoadSelection.Click += new System.EventHandler(this.btnLoadSelection_Click);
            // 
            // frmSectionViewEditorEx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(858, 534);
            this.Controls.Add(this.tableLayoutPanel1);
            this.IconOptions.ShowIcon = false;
            this.MinimizeBox = false;
            this.Name = "frmSectionViewEditorEx";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "View Editor";
            this.Load += new System.EventHandler(this.frmSectionViewEditorEx_Load);
            ((System.ComponentModel.ISupportInitialize)(this.md)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbMain)).EndInit();
            this.tbMain.ResumeLayout(false);
            this.tbxGeneral.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vgGeneral)).EndInit();
            this.tbxLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vgLeft)).EndInit();
            this.tbxRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vgRight)).EndInit();
            this.tbxTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vgTop)).EndInit();
            this.tbxBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vgBottom)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
