/*
 * Lets the user edit how a multi-section 2D drawing and each of its section views are labelled,
 * then previews the result live on the MetaDraw control. InitView snapshots the multi-view and
 * every view to temporary files, builds the "All Sections" property set and fills the section
 * combo; picking an entry loads either that shared set or the chosen view's five property sets
 * (General plus four sides) into the vertical grids. Any cell edit runs applyProperties, which
 * collects the active grid, copies editor values under the view's own property names and
 * regenerates the preview. OK keeps the already-applied changes; Cancel reloads the snapshots.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WELRONEX.MetaDraw;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;
using GUI;
using GUI.Views;
using RENREDOR.TubePro.Classes;
using TubeProUI.DataSources;

namespace TubeProUI.Forms.ViewEditors
{
    public partial class frmSectionMultiViewEditorEx : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// MetaDraw handle of the dotted rectangle drawn around the active view; zero means none
        /// has been drawn yet, and drawSelectionBox removes the old one before drawing a new one.
        /// </summary>
        private ObjHandle hSel;
        /// <summary>
        /// Multi-view being edited, set by InitView; its Views dictionary is iterated in most
        /// handlers.
        /// </summary>
        private MultiView2D _vm;
        /// <summary>
        /// Section view whose properties the side tabs show; starts as the first entry of _vm.Views
        /// and changes when another entry is picked in cmbSection.
        /// </summary>
        private View2D _sv;
        private Legend _legend;
        /// <summary>
        /// Last grid row that received focus; cbx_SelectedIndexChanged and btn_Click read its Tag
        /// to learn which property is being edited.
        /// </summary>
        private EditorRow pr_currentRow;
        /// <summary>
        /// Moves values between a BaseProperties set and a vertical grid (LoadActiveScreen) and
        /// back (CollectActiveScreen).
        /// </summary>
        private GUI.IO IO = new GUI.IO();
        /// <summary>
        /// Page image of the multi-view as it was when InitView ran; btnCancel_Click puts it back.
        /// </summary>
        private BaseObject.PageImage _pageImage;
        /// <summary>
        /// While true, focus changes in the grids do not rebuild row editors; set during InitView
        /// and around the preview refresh after a font change.
        /// </summary>
        private bool _cancelEvents = false;
        /// <summary>
        /// Editor-side property sets: bpAll feeds the "All Sections" tab and the others feed the
        /// section tabs; they use editor names that the map methods translate to the view's names.
        /// </summary>
        private BaseProperties bpAll = new BaseProperties();
        private BaseProperties bpGeneral = new BaseProperties();
        private BaseProperties bpRowStart = new BaseProperties();
        private BaseProperties bpColStart = new BaseProperties();
        private BaseProperties bpRowEnd = new BaseProperties();
        private BaseProperties bpColEnd = new BaseProperties();
       
        private BaseProperties bpOrig = new BaseProperties();

        /// <summary>
        /// The designer wires the grid events for the five section grids but not for vgrAll, so its
        /// two handlers are attached here.
        /// </summary>
        public frmSectionMultiViewEditorEx()
        {
            this.InitializeComponent();

            // Events
            this.vgrAll.FocusedRowChanged += new FocusedRowChangedEventHandler(this.vgrMain_FocusedRowChanged);
            this.vgrAll.CellValueChanged += new CellValueChangedEventHandler(this.vgMain_CellValueChanged);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Edits were already written into the views as they were made, so OK only closes the
            // dialog with an OK result; the temporary snapshot files are left untouched.
            this.DialogResult = DialogResult.OK;
        }

        private void frmSectionViewEditorEx_Load(object sender, EventArgs e)
        {
        }

        private VGridControl vgrActive
        {
            get
            {
                // Each tab page's Tag holds its grid: tbxAll's is set in InitView and the section
                // tabs' in initSectionView, so before a section is first shown those pages have no
                // grid here.
                return (VGridControl)tbMain.SelectedTabPage.Tag;
            }
        }

        // Loads View Items
        public void InitView(MultiView2D multiView, Legend legend)
        {
            // Must be called before the form is shown. If anything throws (for example an empty
            // Views collection makes ElementAt(0) fail), the catch ends the method and
            // _cancelEvents stays true, so grid focus changes then build no editors.
            try
            {
                // Selecting the first combo item below raises selection events; this flag keeps
                // the focus handler from building editors while the grids are being filled.
                _cancelEvents = true;
                //
                // Get Parameters
                //
                _legend = legend;
                _vm = multiView;
                // The first view in dictionary order becomes the active view until the user picks
                // another section.
                _sv = _vm.Views.ElementAt(0).Value.View; // KeyValuePair<string, MultiView2D.ViewItem>

                // Save Original Settings
                _vm.TempFileName = System.IO.Path.GetTempFileName();
                // GetTempFileName creates an empty, uniquely named file; the multi-view's current
                // state is written into it so Cancel can read it back.
                _vm.WriteToFile(_vm.TempFileName);
                _pageImage = _vm.PageImages[0];

                // Every section view gets its own snapshot file, stored in the view's
                // TempFileName, for the same restore on Cancel.
                foreach (KeyValuePair<string, MultiView2D.ViewItem> kvp in _vm.Views)
                {
                    kvp.Value.View.TempFileName = System.IO.Path.GetTempFileName();
                    kvp.Value.View.WriteToFile(kvp.Value.View.TempFileName);
                }

                //
                // Create Properties
                //
                createAllScreenProperties();
                // Set before the combo is filled so vgrActive can resolve the "All Sections" grid
                // as soon as selection events fire.
                this.tbxAll.Tag = this.vgrAll;

                //
                // Load Screens
                //
                this.loadViews();
               
                // Selecting entry 0 raises cmbSection_SelectedIndexChanged, which shows only the
                // "All Sections" tab and loads bpAll into vgrAll.
                cmbSection.SelectedItem = cmbSection.Properties.Items[0];
                // Builds the section property sets for the first view without loading them into
                // the grids; initSectionView does that once a section is picked.
                createScreenProperties(_sv);

                // The Update List button is offered only when the multi-view already highlights
                // selected tubes; cbx_SelectedIndexChanged toggles it later.
                btnLoadSelection.Visible = _vm.BaseProperties.CustomProperty("Highlight Selected Tubes", true).Value == "Yes";
                updateDrawing();
                _cancelEvents = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Combo entry 0 is the string "All Sections" and every later entry is a
        /// MultiView2D.ViewItem in Views order; showProperties relies on that layout when it casts
        /// the selected item.
        /// </summary>
        private void loadViews()
        {
            //
            // Load Combo
            //
            cmbSection.Properties.Items.Clear();
            cmbSection.Properties.Items.Add("All Sections");
            foreach (KeyValuePair<string, MultiView2D.ViewItem> kvp in _vm.Views)
            {
                cmbSection.Properties.Items.Add(kvp.Value);
            }
        }

        /// <summary>
        /// Makes sv the active view, rebuilds its five property sets and loads them into the
        /// General and side grids. The tab Tags are assigned here because vgrActive and
        /// CollectActiveScreen need them once section tabs are visible.
        /// </summary>
        private void initSectionView(View2D sv)
        {
            try
            {
                _sv = sv;

                createScreenProperties(sv);
                IO.LoadActiveScreen(this.bpGeneral, this.vgGeneral);

                this.tbxGeneral.Tag = this.vgGeneral;
                this.tbxLeft.Tag = this.vgLeft;
                this.tbxTop.Tag = this.vgTop;
                this.tbxBottom.Tag = this.vgBottom;
                this.tbxRight.Tag = this.vgRight;

                // Chooses which tab shows column-start, column-end, row-start and row-end
                // settings. For Grid, ByDirection, Assigned and Horizontal, columns run top to
                // bottom and rows left to right; for any other direction value none of the four
                // side grids is reloaded.
                switch (_sv.Section.RowDirection)
                {
                    case Section.DirectionEnum.Grid:
                    case Section.DirectionEnum.ByDirection:
                    case Section.DirectionEnum.Assigned:
                    case Section.DirectionEnum.Horizontal:

                        IO.LoadActiveScreen(this.bpColStart, this.vgTop);
                        IO.LoadActiveScreen(this.bpColEnd, this.vgBottom);
                        IO.LoadActiveScreen(this.bpRowEnd, this.vgRight);
                        IO.LoadActiveScreen(this.bpRowStart, this.vgLeft);
                        break;

                    // In vertical sections the axes swap: the TOP tab edits bpRowStart and LEFT
                    // edits bpColStart. The map methods still write bpRowStart to the view's "Left
                    // ..." keys, so the tab a value is edited on differs from the key name it
                    // lands in.
                    case Section.DirectionEnum.Vertical:
                        IO.LoadActiveScreen(this.bpColStart, this.vgLeft);
                        IO.LoadActiveScreen(this.bpColEnd, this.vgRight);
                        IO.LoadActiveScreen(this.bpRowEnd, this.vgBottom);
                        IO.LoadActiveScreen(this.bpRowStart, this.vgTop);
                        break;
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs after every edit. Only the visible grid is collected here; the other sets still
        /// hold the values collected earlier or read from the view, so mapping all of them rewrites
        /// unchanged settings with the same values.
        /// </summary>
        private void applyProperties()
        {
            IO.CollectActiveScreen(this.vgrActive);
            // Shared settings go to the multi-view itself, whichever tab is active.
            mapAllProperties(bpAll);
            if (_sv != null)
            {
                mapGeneralProperties(this.bpGeneral);
                mapRowProperties(this.bpRowStart, this.bpRowEnd);
                mapColumnProperties(this.bpColStart, this.bpColEnd);
                // The view rebuilds itself from its BaseProperties, and the geometry flag makes it
                // recalculate positions before its next image is generated.
                _sv.ApplyProperties();
                _sv.Section.GeometryWasUpdated = true;
            }

            // Regenerates the combined image and outlines the active view in it.
            updateDrawing();
            // The preview then shows the active section's own page image, which replaces the
            // combined image and its outline drawn by updateDrawing.
            updatePicture(_sv.PageImages[0].Image);
        }

        /// <summary>
        /// Editor names differ from the view's names (for example "Tube Interval" becomes "Tube
        /// Number Interval"); the mapping here must stay the inverse of the General block in
        /// createScreenProperties.
        /// </summary>
        private void mapGeneralProperties(BaseProperties bpG)
        {
            // Map Properties
            BaseProperties p = _sv.BaseProperties;
            p.CustomProperty("View Direction", true).Value = bpG.CustomProperty("View Direction", true).Value;        // General
            
            // Text
            p.CustomProperty("FontName", true).Font = bpG.CustomProperty("Text Font", true).Font;
            p.CustomProperty("Text Color", true).Value = bpG.CustomProperty("Text Color", true).Value;
                                       
            // Numbering
            p.CustomProperty("Draw Numbers In Tubes?", true).Value = bpG.CustomProperty("Numbering in Tubes", true).Value;
            p.CustomProperty("Hightlight Tubes?", true).Value = bpG.CustomProperty("Hightlight Tubes?", true).Value;
            p.CustomProperty("Tube Number Interval", true).Value = bpG.CustomProperty("Tube Interval", true).Value;
            p.CustomProperty("Row Number Interval", true).Value = bpG.CustomProperty("Row Interval", true).Value;

            // Colors
            p.CustomProperty("Hightlight Color", true).Color = bpG.CustomProperty("Tube Hightlight Color", true).Color;
            
            // Last Tube
            p.CustomProperty("Add Number for Last Row?", true).Value = bpG.CustomProperty("Last Row Numbering", true).Value;
            // Both last-row and last-tube numbering are driven by the single "Last Row Numbering"
            // editor value.
            p.CustomProperty("Add Number For Last Tube?", true).Value = bpG.CustomProperty("Last Row Numbering", true).Value;
        }

        /// <summary>
        /// Writes the row-start set to the view's Left keys and the row-end set to its Right keys,
        /// whichever screen side their tabs appear on.
        /// </summary>
        private void mapRowProperties(BaseProperties rs, BaseProperties re)
        {
            // Map Properties
            BaseProperties p = _sv.BaseProperties;

            // Left Row Start
            p.CustomProperty("Left Text Type", true).Value = rs.CustomProperty("Format", true).Value;
            p.CustomProperty("Left Text Prefix", true).Value = rs.CustomProperty("Prefix", true).Value;
            p.CustomProperty("Left Text Suffix", true).Value = rs.CustomProperty("Suffix", true).Value;
            // "Aligned" is stored inverted: Aligned "Yes" writes "Draw Short Lines" = "No", and
            // any other value, including an empty one, writes "Yes".
            p.CustomProperty("Draw Short Lines", true).Value = rs.CustomProperty("Aligned", true).Value == "Yes" ? "No" : "Yes";

            // One "AA:BB Format" choice sets both the row and the tube letter flag for that side.
            p.CustomProperty("Left Row Numbers as Letters?", true).Value = rs.CustomProperty("AA:BB Format", true).Value;
            p.CustomProperty("Left Tube Numbers as Letters?", true).Value = rs.CustomProperty("AA:BB Format", true).Value;
            p.CustomProperty("Row Line Length", true).Value = rs.CustomProperty("Length", true).Value;
            p.CustomProperty("Row Line Color", true).Color = rs.CustomProperty("Color", true).Color;

            // Right Row End
            p.CustomProperty("Right Text Type", true).Value = re.CustomProperty("Format", true).Value;
          
            p.CustomProperty("Right Row Numbers as Letters?", true).Value = re.CustomProperty("AA:BB Format", true).Value;
            p.CustomProperty("Right Tube Numbers as Letters?", true).Value = re.CustomProperty("AA:BB Format", true).Value;

            p.CustomProperty("Draw Short Lines Right", true).Value = re.CustomProperty("Aligned", true).Value == "Yes" ? "No" : "Yes";
            p.CustomProperty("Row Line Color Right", true).Color = re.CustomProperty("Color", true).Color;
            p.CustomProperty("Row Line Length Right", true).Value = re.CustomProperty("Length", true).Value;

            // Combine extension lines
            if (rs.CustomProperty("Extension Line Display", true).Value == "Yes" && re.CustomProperty("Extension Line Display", true).Value == "Yes")
            {
                // The two Display flags are folded into one "Row Line Type" value: start Yes and
                // end Yes give "Left, Right", start only "Left", end only "Right", neither "None".
                // createScreenProperties splits it back with Contains("Left") and
                // Contains("Right").
                p.CustomProperty("Row Line Type", true).Value = "Left, Right";
            }
            else if (rs.CustomProperty("Extension Line Display", true).Value == "Yes")
            {
                p.CustomProperty("Row Line Type", true).Value = "Left";
            }
            else if (re.CustomProperty("Extension Line Display", true).Value == "Yes")
            {
                p.CustomProperty("Row Line Type", true).Value = "Right";
            }
            else
            {
                p.CustomProperty("Row Line Type", true).Value = "None";
            }

            // Prefix/Suffix
            p.CustomProperty("Left Text Prefix", true).Value = rs.CustomProperty("Prefix", true).Value;
            // The left prefix and suffix are written a second time here with the same values; this
            // block is where the right-side prefix and suffix are set.
            p.CustomProperty("Left Text Suffix", true).Value = rs.CustomProperty("Suffix", true).Value;
            p.CustomProperty("Right Text Prefix", true).Value = re.CustomProperty("Prefix", true).Value;
            p.CustomProperty("Right Text Suffix", true).Value = re.CustomProperty("Suffix", true).Value;
        }

        /// <summary>
        /// Column ends each keep their own line type: Display "Yes" writes "Top" or "Bottom",
        /// anything else writes "No", matching the equality tests in createScreenProperties.
        /// </summary>
        private void mapColumnProperties(BaseProperties cs, BaseProperties ce)
        {
            // Map Properties
            BaseProperties p = _sv.BaseProperties;

            // Top Column Start
            p.CustomProperty("Top Text Type", true).Value = cs.CustomProperty("Format", true).Value;

            p.CustomProperty("Top Row Numbers as Letters?", true).Value = cs.CustomProperty("AA:BB Format", true).Value;
            p.CustomProperty("Top Tube Numbers as Letters?", true).Value = cs.CustomProperty("AA:BB Format", true).Value;

            p.CustomProperty("Top Line Type", true).Value = cs.CustomProperty("Extension Line Display", true).Value == "Yes" ? "Top" : "No";
            p.CustomProperty("Top Line Color", true).Color = cs.CustomProperty("Color", true).Color;

            p.CustomProperty("Top Line Length", true).Value = cs.CustomProperty("Length", true).Value;

            // Bottom Column End
            p.CustomProperty("Bottom Text Type", true).Value = ce.CustomProperty("Format", true).Value;
            p.CustomProperty("Bottom Row Numbers as Letters?", true).Value = ce.CustomProperty("AA:BB Format", true).Value;
            p.CustomProperty("Bottom Tube Numbers as Letters?", true).Value = ce.CustomProperty("AA:BB Format", true).Value;

            p.CustomProperty("Bottom Line Length", true).Value = ce.CustomProperty("Length", true).Value;
            p.CustomProperty("Bottom Line Color", true).Color = ce.CustomProperty("Color", true).Color;
            p.CustomProperty("Bottom Line Type", true).Value = ce.CustomProperty("Extension Line Display", true).Value == "Yes" ? "Bottom" : "No";
        }

        private void mapAllProperties(BaseProperties bm)
        {
            // These settings go to the multi-view only; the "Highlight Selected Tubes" value is
            // pushed into each view by cbx_SelectedIndexChanged instead.
            BaseProperties p = _vm.BaseProperties;
            p.CustomProperty("Legend", true).Value = bm.CustomProperty("All Legend", true).Value;
            p.CustomProperty("Data Source", true).Value = bm.CustomProperty("All Database", true).Value;
            p.CustomProperty("Match Defects/Section Names", true).Value = bm.CustomProperty("Match Defects/Section Names", true).Value;
            p.CustomProperty("Section Column Name", true).Value = bm.CustomProperty("Section Column Name", true).Value;
            p.CustomProperty("Highlight Selected Tubes", true).Value = bm.CustomProperty("Highlight Selected Tubes", true).Value;
        }
       
        // Creates the properties common to all sections
        private void createAllScreenProperties()
        {
            // Replaces bpAll with a fresh set read from the multi-view, so earlier unsaved grid
            // values are discarded; the names used here are the ones mapAllProperties,
            // pr_MainLoadVRow and cbx_SelectedIndexChanged switch on.
            this.bpAll = new BaseProperties();
            BaseProperties bSource = _vm.BaseProperties;

             //General
            bpAll.AddCustomProperty("Common Settings", CustomProperty.PropertyType.Category);  // General
            // "All Legend" is its own property name so pr_MainLoadVRow lists only project legends
            // for it, without the "Legend on drawing" entry that "Legend" rows get.
            bpAll.AddCustomProperty("All Legend", "Legend", CustomProperty.PropertyType.List).Value = bSource.CustomProperty("Legend", true).Value;

            // Data Source
            CustomProperty dataSource = bpAll.AddCustomProperty("All Database", "Inspection Data", CustomProperty.PropertyType.List);
            dataSource.Value = bSource.CustomProperty("Data Source", true).Value;
            
            // Match Section Name
            bpAll.AddCustomProperty("Match Defects/Section Names", CustomProperty.PropertyType.YesNo).Value = bSource.CustomProperty("Match Defects/Section Names", true).Value;
            bpAll.AddCustomProperty("Section Column Name", CustomProperty.PropertyType.Text).Value = bSource.CustomProperty("Section Column Name", true).Value;
           
            // Tube Planner
            bpAll.AddCustomProperty("Inspection Planning", CustomProperty.PropertyType.Category);
            CustomProperty col = bpAll.AddCustomProperty("Highlight Selected Tubes", CustomProperty.PropertyType.YesNo);
            col.Value = bSource.CustomProperty("Highlight Selected Tubes", true).Value;
            // Only the caption gets the question mark; the property name stays without it because
            // handlers match on the name.
            col.Caption = "Highlight Selected Tubes?";
        }

        // Create Standard Screen Properties
        private void createScreenProperties(View2D v)
        {
            // General -----------------------------------------------------------------------------------
            this.bpGeneral = new BaseProperties();
            // Reads from v, but the format lists and row formats below read _sv; both call sites
            // set _sv to v first, so they refer to the same view.
            BaseProperties p = v.BaseProperties;

            // Basic Properties - General
            bpGeneral.AddCustomProperty("General", CustomProperty.PropertyType.Category);            // General
            CustomProperty viewDirection = bpGeneral.AddCustomProperty("View Direction", CustomProperty.PropertyType.List);
            // List entries are separated by semicolons, giving the two choices Front and Rear.
            viewDirection.ListValues = "Front;Rear";
            viewDirection.Value = p.CustomProperty("View Direction", true).Value;
            
            CustomProperty sectionName = bpGeneral.AddCustomProperty("Section Name", "Map Section", CustomProperty.PropertyType.List);
            sectionName.Value = v.Section.Name;
            // The section name is shown for reference only; a disabled row cannot be changed.
            sectionName.Enabled = false;

            // Text
            bpGeneral.AddCustomProperty("Text", CustomProperty.PropertyType.Category);
            bpGeneral.AddCustomProperty("Text Font", CustomProperty.PropertyType.Font).Font = p.CustomProperty("FontName", true).Font;
            bpGeneral.AddCustomProperty("Text Color", CustomProperty.PropertyType.Color).Color = p.CustomProperty("Text Color", true).Color;

            // Numbering
            bpGeneral.AddCustomProperty("Numbering", CustomProperty.PropertyType.Category);
            // Read from the last-row flag only; mapGeneralProperties writes this one value to both
            // last-row and last-tube flags.
            bpGeneral.AddCustomProperty("Last Row Numbering", "Number Last Tubes", CustomProperty.PropertyType.YesNo).Value = p.CustomProperty("Add Number for Last Row?", true).Value;

            // Hightlight
            bpGeneral.AddCustomProperty("Hightlight", CustomProperty.PropertyType.Category).Caption="Highlight";       // Hightlight
            // The category's name keeps the spelling the code uses, while its Caption shows
            // "Highlight"; the same applies to the rows below.
            bpGeneral.AddCustomProperty("Numbering in Tubes", CustomProperty.PropertyType.YesNo).Value = p.CustomProperty("Draw Numbers In Tubes?", true).Value;
            CustomProperty hightLight = bpGeneral.AddCustomProperty("Hightlight Tubes?", CustomProperty.PropertyType.YesNo);
            hightLight.Caption = "Highlight Tubes";
            hightLight.Value = p.CustomProperty("Hightlight Tubes?", true).Value;
            bpGeneral.AddCustomProperty("Tube Interval", CustomProperty.PropertyType.Number).Value = p.CustomProperty("Tube Number Interval", true).Value;
            bpGeneral.AddCustomProperty("Row Interval", CustomProperty.PropertyType.Number).Value = p.CustomProperty("Row Number Interval", true).Value;
            CustomProperty hightLightColor = bpGeneral.AddCustomProperty("Tube Hightlight Color", "Hightlight Color", CustomProperty.PropertyType.Color);
            hightLightColor.Caption = "Highlight Color";
            hightLightColor.Color = p.CustomProperty("Hightlight Color", true).Color;
            // Column (Top) Start--------------------------------------------------------------------------------
            bpColStart = new BaseProperties();

            // Tubes
            bpColStart.AddCustomProperty("Tube Numbering", CustomProperty.PropertyType.Category);
            CustomProperty topFormat = bpColStart.AddCustomProperty("Format", CustomProperty.PropertyType.List);
            // The allowed formats come from the view's tube text type array, joined into the list
            // string form the grid expects.
            topFormat.ListValues = SectionUtilities.ArrayToListString(_sv.tubeTextType);
            topFormat.Value = p.CustomProperty("Top Text Type", true).Value;

            // Extension Lines
            bpColStart.AddCustomProperty("Extension Lines", CustomProperty.PropertyType.Category);
            // The view stores one line type per column end; exactly "Top" shows as Display "Yes",
            // any other value as "No".
            bpColStart.AddCustomProperty("Extension Line Display", "Display", CustomProperty.PropertyType.YesNo).Value = p.CustomProperty("Top Line Type", true).Value == "Top" ? "Yes" : "No";
            bpColStart.AddCustomProperty("Length", CustomProperty.PropertyType.Number).Value = p.CustomProperty("Top Line Length", true).Value;
            bpColStart.AddCustomProperty("Color", CustomProperty.PropertyType.Color).Color = p.CustomProperty("Top Line Color", true).Color;

            // Column (Bottom) End-------------------------------------------------------------------------------------
            bpColEnd = new BaseProperties();
            // Tubes
           
            bpColEnd.AddCustomProperty("Tube Numbering", CustomProperty.PropertyType.Category);
            CustomProperty bottomFormat = bpColEnd.AddCustomProperty("Format", CustomProperty.PropertyType.List);
            bottomFormat.ListValues = SectionUtilities.ArrayToListString(_sv.tubeTextType);
            bottomFormat.Value = p.CustomProperty("Bottom Text Type", true).Value;

            // Extension Lines
            bpColEnd.AddCustomProperty("Extension Lines", CustomProperty.PropertyType.Category);
            bpColEnd.AddCustomProperty("Extension Line Display", "Display", CustomProperty.PropertyType.YesNo).Value = p.CustomProperty("Bottom Line Type", true).Value == "Bottom" ? "Yes" : "No";
            bpColEnd.AddCustomProperty("Length", CustomProperty.PropertyType.Number).Value = p.CustomProperty("Bottom Line Length", true).Value;
            bpColEnd.AddCustomProperty("Color", CustomProperty.PropertyType.Color).Color = p.CustomProperty("Bottom Line Color", true).Color;

            // Row (start) ---------------------------------------------------------------------------------
            bpRowStart = new BaseProperties();
            // Rows
            bpRowStart.AddCustomProperty("Row Numbering", CustomProperty.PropertyType.Category);
            CustomProperty rowFormat = bpRowStart.AddCustomProperty("Format", CustomProperty.PropertyType.List);
            rowFormat.ListValues = SectionUtilities.ArrayToListString(_sv.rowTextType);
            // Row formats are read from the view's enum value used as an index into rowTextType,
            // unlike column formats which come from stored property strings.
            rowFormat.Value = _sv.rowTextType[(int)_sv.RowLeftTextType];
            bpRowStart.AddCustomProperty("Prefix", CustomProperty.PropertyType.Text).Value = p.CustomProperty("Left Text Prefix", true).Value;
            bpRowStart.AddCustomProperty("Suffix", CustomProperty.PropertyType.Text).Value = p.CustomProperty("Left Text Suffix", true).Value;
            // Shown inverted: a stored "Draw Short Lines" of "Yes" appears as Aligned "No", any
            // other value as "Yes".
            bpRowStart.AddCustomProperty("Aligned", CustomProperty.PropertyType.YesNo).Value = p.CustomProperty("Draw Short Lines", true).Value == "Yes" ? "No" : "Yes";

            // Extension Lines
            bpRowStart.AddCustomProperty("Extension Lines", CustomProperty.PropertyType.Category);
            // A "Left" substring in the combined row line type ("Left" or "Left, Right") turns the
            // row-start Display on.
            bpRowStart.AddCustomProperty("Extension Line Display", "Display", CustomProperty.PropertyType.YesNo).Value = p.CustomProperty("Row Line Type", true).Value.Contains("Left") ? "Yes" : "No";
            bpRowStart.AddCustomProperty("Length", CustomProperty.PropertyType.Number).Value = p.CustomProperty("Row Line Length", true).Value;
            bpRowStart.AddCustomProperty("Color", CustomProperty.PropertyType.Color).Color = p.CustomProperty("Row Line Color", true).Color;

            // Row (end) -------------------------------------------------------------------------------
            bpRowEnd = new BaseProperties();
            // Rows
            bpRowEnd.AddCustomProperty("Row Numbering", CustomProperty.PropertyType.Category);
            CustomProperty rowEndFormat = bpRowEnd.AddCustomProperty("Format", CustomProperty.PropertyType.List);
            rowEndFormat.ListValues = SectionUtilities.ArrayToListString(_sv.rowTextType);
            // Same index lookup as the row-start format, using the right-side enum.
            rowEndFormat.Value = _sv.rowTextType[(int)_sv.RowRightTextType];
            bpRowEnd.AddCustomProperty("Prefix", CustomProperty.PropertyType.Text).Value = p.CustomProperty("Right Text Prefix", true).Value;
            bpRowEnd.AddCustomProperty("Suffix", CustomProperty.PropertyType.Text).Value = p.CustomProperty("Right Text Suffix", true).Value;
            // Tested against "No" rather than "Yes": for "Yes" or "No" the result matches the
            // row-start rule, but an empty or other stored value gives Aligned "No" here and "Yes"
            // on the start side.
            bpRowEnd.AddCustomProperty("Aligned", CustomProperty.PropertyType.YesNo).Value = p.CustomProperty("Draw Short Lines Right", true).Value == "No" ? "Yes" : "No";

            // Extension Lines
            bpRowEnd.AddCustomProperty("Extension Lines", CustomProperty.PropertyType.Category);
            // Any "Right" substring in the combined row line type turns the row-end Display on.
            bpRowEnd.AddCustomProperty("Extension Line Display", "Display", CustomProperty.PropertyType.YesNo).Value = p.CustomProperty("Row Line Type", true).Value.Contains("Right") ? "Yes" : "No";
            bpRowEnd.AddCustomProperty("Length", CustomProperty.PropertyType.Number).Value = p.CustomProperty("Row Line Length Right", true).Value;
            bpRowEnd.AddCustomProperty("Color", CustomProperty.PropertyType.Color).Color = p.CustomProperty("Row Line Color Right", true).Color;
        }
        
        // Change Report Items
        private void vgrMain_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            try
            {
                // Editors are built per row on focus, so every grid gets its editors lazily as the
                // user moves through rows.
                if (!_cancelEvents)
                {
                    DevExpress.XtraVerticalGrid.Rows.EditorRow pr = e.Row as DevExpress.XtraVerticalGrid.Rows.EditorRow;
                    if (pr != null)
                    {
                        pr_MainLoadVRow(pr);
                    }
                }
            }
            catch
            { }
        }

        // set prop item based on selected prop type
        private void pr_MainLoadVRow(DevExpress.XtraVerticalGrid.Rows.EditorRow pr)
        {
            try
            {
                if (pr != null)
                {
                    // Collecting first stores what was typed in the previously focused row before
                    // that row's editor is replaced.
                    this.IO.CollectActiveScreen(this.vgrActive);
                    this.pr_currentRow = pr;
                    // The row's Tag is expected to hold its CustomProperty; the property type
                    // picks the editor below.
                    GUI.CustomProperty p = (GUI.CustomProperty)pr.Tag;

                    switch (p.Type)
                    {
                        case GUI.CustomProperty.PropertyType.Text:
                        case GUI.CustomProperty.PropertyType.Hyperlink:
                        case GUI.CustomProperty.PropertyType.Filename:
                        case GUI.CustomProperty.PropertyType.ButtonEdit:
                            // Read-only rows keep their current editor for this and every type
                            // below except YesNo, Boolean and List, which always get a combo.
                            if (pr.Properties.ReadOnly != true)
                            {
                                RepositoryItemButtonEdit be = new RepositoryItemButtonEdit();
                                pr.Properties.RowEdit = be;
                            }
                            break;
                        case GUI.CustomProperty.PropertyType.Number:
                            if (pr.Properties.ReadOnly != true)
                            {
                                RepositoryItemTextEdit te = new RepositoryItemTextEdit();
                                te.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                                pr.Properties.RowEdit = te;
                            }
                            break;
                        case GUI.CustomProperty.PropertyType.Boolean:
                        case GUI.CustomProperty.PropertyType.YesNo:
                            {
                                // The combo comes from IO.loadRowListItems; typing is disabled so
                                // only listed values can be chosen, and selection changes go to
                                // cbx_SelectedIndexChanged.
                                RepositoryItemComboBox yn = IO.loadRowListItems(p, pr);
                                yn.TextEditStyle = TextEditStyles.DisableTextEditor;
                                yn.SelectedIndexChanged += new EventHandler(this.cbx_SelectedIndexChanged);
                            }
                            break;
                        case GUI.CustomProperty.PropertyType.List:
                            {
                                RepositoryItemComboBox cmb;
                                switch (p.Name)
                                {
                                    // Every inspection-data row lists the names of the project's
                                    // inspections instead of the property's own list.
                                    case "Data Source":
                                    case "Database":
                                    case "All Database":
                                        cmb = new RepositoryItemComboBox();
                                        foreach (Inspection insp in Globals.Project.Layout.Inspections)
                                        {
                                            cmb.Items.Add(insp.InspectionName);
                                        }
                                        break;
                                    // Per-view legend rows offer "Legend on drawing" followed by
                                    // the project's legends.
                                    case "Legend":
                                        cmb = new RepositoryItemComboBox();
                                        cmb.Items.Add("Legend on drawing");
                                        cmb.Items.AddRange(Globals.Project.ListBaseObjects(Globals.Project.Legends));
                                        break;
                                    case "All Legend":
                                        cmb = new RepositoryItemComboBox();
                                        cmb.Items.AddRange(Globals.Project.ListBaseObjects(Globals.Project.Legends));
                                        break;
                                    // Lists the layout's section names; in this form the "Section
                                    // Name" row is disabled.
                                    case "Section Name":
                                        cmb = new RepositoryItemComboBox();
                                        foreach (string name in Globals.Project.Layout.SectionNames)
                                        {
                                            cmb.Items.Add(name);
                                        }
                                        break;
                                    // Any other list uses the semicolon list stored in the
                                    // property, such as "Front;Rear" for View Direction.
                                    default:
                                        cmb = IO.loadRowListItems(p, pr);
                                        break;
                                }
                                // The combo's ButtonClick is routed to btn_Click, which reacts
                                // only to ellipsis buttons and does nothing for list names other
                                // than the font names.
                                cmb.Tag = p;
                                cmb.TextEditStyle = TextEditStyles.DisableTextEditor;
                                cmb.SelectedIndexChanged += new EventHandler(this.cbx_SelectedIndexChanged);
                                pr.Properties.RowEdit = cmb;
                                cmb.ButtonClick += new ButtonPressedEventHandler(this.btn_Click);
                            }
                            break;
                        case GUI.CustomProperty.PropertyType.Date:
                            if (pr.Properties.ReadOnly != true)
                            {
                                RepositoryItemDateEdit de = new RepositoryItemDateEdit();
                                // A property's NumberFormat, when set, becomes the edit mask;
                                // otherwise dates use the short date pattern "d".
                                if (p.NumberFormat != "" && p.NumberFormat != null)
                                {
                                    de.EditMask = p.NumberFormat;
                                }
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
                        case GUI.CustomProperty.PropertyType.Color:
                            if (pr.Properties.ReadOnly != true)
                            {
                                RepositoryItemColorPickEdit ce = new RepositoryItemColorPickEdit();
                                // Colors are shown as their integer value text.
                                ce.ColorText = ColorText.Integer;
                                pr.Properties.RowEdit = ce;
                            }
                            break;
                        case GUI.CustomProperty.PropertyType.Font:
                            if (pr.Properties.ReadOnly != true)
                            {
                                // The font row cannot be typed into; its ellipsis button opens the
                                // font dialog through btn_Click, which writes the chosen font into
                                // the property.
                                DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit b = new RepositoryItemButtonEdit();
                                b.ReadOnly = true;
                                b.ButtonClick += new ButtonPressedEventHandler(this.btn_Click);
                                pr.Properties.RowEdit = b;
                            }
                            break;
                        case GUI.CustomProperty.PropertyType.UpDown:
                            if (pr.Properties.ReadOnly != true)
                            {
                                RepositoryItemSpinEdit se = new RepositoryItemSpinEdit();
                                // Spin values are limited to the range 5 to 144.
                                se.MaxValue = 144;
                                se.MinValue = 5;
                                pr.Properties.RowEdit = se;
                            }
                            break;
                        case GUI.CustomProperty.PropertyType.Calculator:
                            if (pr.Properties.ReadOnly != true)
                            {
                                RepositoryItemCalcEdit calc = new RepositoryItemCalcEdit();
                                calc.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                                pr.Properties.RowEdit = calc;
                            }
                            break;
                        // No editor is assigned for this type, so the row keeps the editor it
                        // already has.
                        case GUI.CustomProperty.PropertyType.BoundDataSourceSelector:
                            break;
                        case GUI.CustomProperty.PropertyType.Checkbox:
                            if (pr.Properties.ReadOnly != true)
                            {
                                pr.Properties.RowEdit = new RepositoryItemCheckEdit();
                            }
                            break;
                        case GUI.CustomProperty.PropertyType.DateTime:
                            if (pr.Properties.ReadOnly != true)
                            {
                                RepositoryItemDateEdit dte = new RepositoryItemDateEdit();
                                dte.Mask.UseMaskAsDisplayFormat = true;
                                dte.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
                                pr.Properties.RowEdit = dte;
                            }
                            break;
                        case GUI.CustomProperty.PropertyType.Time:
                            if (pr.Properties.ReadOnly != true)
                            {
                                RepositoryItemTimeEdit tme = new RepositoryItemTimeEdit();
                                tme.Mask.UseMaskAsDisplayFormat = true;
                                pr.Properties.RowEdit = tme;
                            }
                            break;
                    }
                }
            }
            catch
            {
            }

        }

        // Combo Box Changed
        private void cbx_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The property is taken from the last focused row, not from the sender, so this
                // relies on pr_MainLoadVRow having run for the row that owns this combo.
                CustomProperty cp = (CustomProperty)pr_currentRow.Tag;
                ComboBoxEdit cbx = (ComboBoxEdit)sender;
                switch (cp.Name)
                {
                    case "Highlight Selected Tubes":
                        // Turning highlighting on pushes "Yes" into every view and refreshes each
                        // view's selection list.
                        if (cbx.Text == "Yes")
                        {
                            btnLoadSelection.Visible = true;
                                foreach (KeyValuePair<string, MultiView2D.ViewItem> kvp in _vm.Views)
                                {
                                    kvp.Value.View.BaseProperties.CustomProperty("Highlight Selected Tubes", true).Value = "Yes";
                                    kvp.Value.View.ApplyProperties();
                                    kvp.Value.View.UpdateSelectionList();
                                }
                        }
                        else
                        {
                            btnLoadSelection.Visible = false;
                            // Turning it off asks first; on confirmation every view's highlighting
                            // is switched off and its stored tube selection is cleared.
                            if (MessageBox.Show("The current selection list will be reset. Do you want to continue?", "Reset Selection List", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                foreach (KeyValuePair<string, MultiView2D.ViewItem> kvp in _vm.Views)
                                {
                                    kvp.Value.View.BaseProperties.CustomProperty("Highlight Selected Tubes", true).Value = "No";
                                    kvp.Value.View.BaseProperties.CustomProperty("Tube Selection List", true).BinaryData = null;
                                    kvp.Value.View.ApplyProperties();
                                }
                            }
                            else
                            {
                                // When the user declines, the combo goes back to its first entry;
                                // the Update List button stays hidden.
                                cbx.SelectedIndex = 0;
                            }                      
                        }
                        // Both branches end by applying all editor sets and regenerating the
                        // preview.
                        this.applyProperties();
                        break;
                    case "All Legend":
                        {
                            IO.CollectActiveScreen(this.vgrActive);
                            // The chosen name is looked up among the project legends and the
                            // result, possibly null, is assigned to the multi-view and every view.
                            _vm.Legend = Globals.Project.Legend(this.bpAll.CustomProperty("All Legend", true).Value);
                            if (_vm.Legend != null)
                                bpGeneral.CustomProperty("Legend", true).Value = _vm.Legend.Name;
                            else
                                bpGeneral.CustomProperty("Legend", true).Value = "";
                            // All views share the one legend, so a per-view legend choice is
                            // overwritten here.
                            foreach (KeyValuePair<string, MultiView2D.ViewItem> kvp in _vm.Views)
                            {
                                kvp.Value.View.Legend = _vm.Legend;
                            }
                            
                        }
                        break;
                    case "All Database":
                        {
                            IO.CollectActiveScreen(this.vgrActive);
                            // Value is read after the collect above so the grid's new choice is in
                            // bpAll.
                            string dbs = this.bpAll.CustomProperty("All Database", true).Value;
                            bpGeneral.CustomProperty("Database", true).Value = dbs;
                            foreach (KeyValuePair<string, MultiView2D.ViewItem> kvp in _vm.Views)
                            {
                                // Each view takes the chosen inspection as its "Inspection Name".
                                kvp.Value.View.BaseProperties.CustomProperty("Inspection Name", true).Value = dbs;
                            }
                        }
                        break;
                }

            }
            catch
            { }
        }

        // Editor Button Clicked
        private void btn_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the ellipsis button acts; the combos' dropdown buttons also raise this
                // event and are ignored.
                if (((ButtonPressedEventArgs)e).Button.Kind == ButtonPredefines.Ellipsis)
                {
                    CustomProperty p = (CustomProperty)pr_currentRow.Tag;
                    switch (p.Name)
                    {    
                        // Default shares the "Legend" label, so every property other than the two
                        // font names does nothing.
                        default:
                        case "Legend":
                            break;
                        case "Text Font":
                        case "FontName":
                            {
                                // The dialog starts from the active view's current font.
                                this.cdlFont.Font = _sv.Font;
                                if (cdlFont.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                {
                                    // The editor text shows name and size, for example "Arial, 9"
                                    // for a 9-point Arial font.
                                    p.Font = cdlFont.Font;
                                    ((ButtonEdit)sender).Text = p.Font.Name + ", " + p.Font.Size;
                                    // After applying, the view's page images are regenerated; with
                                    // a legend set it is first recalculated over all tubes of the
                                    // section.
                                    this.applyProperties();
                                    _sv.Section.GeometryWasUpdated = true;
                                    if (_sv.Legend != null)
                                    {
                                        _sv.Legend.Calculate(_sv.Section.GetAllTubes());
                                        _sv.GeneratePageImages(_sv.Legend);
                                    }
                                    else
                                    {
                                        _sv.GeneratePageImages(_sv.Legend);
                                    }
                                    // Suppresses grid focus handling while the preview is reloaded
                                    // with the view's new image.
                                    this._cancelEvents = true;
                                    this.updatePicture(_sv.PageImages[0].Image);
                                    this._cancelEvents = false;
                                }
                            }
                            break;
                    }
                }
            }
            catch
            { }
        }

        // Data Changed
        private void vgMain_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                // Any committed cell edit in any grid applies every editor set at once and
                // refreshes the preview.
                this.applyProperties();
            }
            catch
            {
            }
        }

        // Update Drawing
        private void updateDrawing()
        {
            try
            {
                // Every view takes the active view's View Direction, so all sections in the
                // combined image face the same way.
                foreach (KeyValuePair<string, MultiView2D.ViewItem> kvp in _vm.Views)
                {
                    if (_sv != null)
                        kvp.Value.View.BaseProperties.CustomProperty("View Direction", true).Value = _sv.BaseProperties.CustomProperty("View Direction", true).Value;  // At least call this for the _vm to get updated first
                }
               
                // Marks the report image stale and recomputes the drawing scale before the
                // combined image is regenerated.
                _vm.ReportImageUpToDate = false;
                _vm.CalculateDScale();
                // Null is passed for the legend, so no legend is calculated for the multi-view image.
                _vm.GeneratePageImages(null);  // did not import the legend, which is ok.
                // The combined image is loaded first so the view outline can be found by its tags
                // in the freshly loaded picture.
                this.updatePicture(_vm.PageImages[0].Image);
                if (_sv != null)
                    drawSelectionBox(_sv.Section.Name, _sv.Name);
            }
            catch
            {
            }

        }

        // Draw a box around the active section view
        private void drawSelectionBox(string s, string sv)
        {
            try
            {
                // Zero means no outline has been drawn yet, so there is nothing to remove.
                if (hSel != 0)
                {
                    md.RemoveObject(hSel);
                }
                md.Current = ObjHandle.MainContainer;
                // Starting from the main container, searches for objects carrying a SECTION tag,
                // descending into nested objects; md.Current then points at the hit.
                md.FindObjectTags("SECTION", "", (FindTagsFlags)(771 + 1024));

                // Loop runs while the search leaves a valid object handle current.
                while (md.Current > ObjHandle.Valid)
                {
                    string v = md.get_ObjTags("VIEW").ToString();
                    string sec = md.get_ObjTags("SECTION").ToString();
                    // An object matches when its VIEW tag equals the view name and its SECTION tag
                    // equals the section name.
                    if (sv == v && s == sec)
                    {
                        // The outline is a transparent, dotted blue rectangle over the matched
                        // object's bounds; only the first match is outlined.
                        Rectangle r = md.ObjGetBounds(0);
                        md.AddObject(ObjectTypes.SimpleRectangle, r);
                        md.LineStyle = LineStyle.lsDot;
                        md.FillStyle = FillStyle.fsTransparent;
                        md.LineColor = Color.Blue;
                        // Kept so the next call can remove this rectangle before drawing another.
                        hSel = md.Current;
                        return;
                    }
                    md.FindObjectTags("SECTION", "", FindTagsFlags.Recurse | FindTagsFlags.Next);
                }
            }
            catch
            {
            }
        }

        // Draw Picture
        private void updatePicture(Image image)
        {
            try
            {
                // Redraw is turned off while the picture is replaced so the control paints once at
                // the end.
                md.Redraw = false;
                md.Clear();
                md.ResetPicture();
                // Scale-down-only is used while the image loads; zoom-to-fit is restored
                // afterwards so the whole image fits the control.
                md.AutoScale = WELRONEX.MetaDraw.AutoScaleMode.asScaleDownOnly;
                md.LoadPicture(image, PictureSource.PictureImage);
                md.ScaleUnits = WELRONEX.MetaDraw.ScaleUnits.Pixels;
                // Picture sizes are set in pixels to the image's size, so a 1200×800 image gives
                // PicXSize 1200 and PicYSize 800.
                md.AddObject(ObjectTypes.Image, new Rectangle(0, 0, image.Width, image.Height));
                md.OrigWidth = image.Width;
                md.OrigHeight = image.Height;
                md.PicXSize = (int)md.OrigWidth;
                md.PicYSize = (int)md.OrigHeight;
                md.PicWidth = (int)md.OrigWidth;
                md.PicHeight = (int)md.OrigHeight;
                md.AutoScale = WELRONEX.MetaDraw.AutoScaleMode.asZoomToFit;
                md.Redraw = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Restores the state saved by InitView: the multi-view from its temporary file, then each
        /// view from its own, each followed by ApplyProperties so the in-memory objects rebuild
        /// from the reloaded values.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Retrieve Original Settings
                _vm.ReadFromFile(_vm.TempFileName);
                _vm.ApplyProperties();

                foreach (KeyValuePair<string, MultiView2D.ViewItem> kvp in _vm.Views)
                {
                 
                    // Each file was written by this application in InitView, so the read is told
                    // the file version is the current application version.
                    Globals.Project.VersionOfFileBeingRead = Globals.Project.AppFileVersion;
                    kvp.Value.View.ReadFromFile(kvp.Value.View.TempFileName);
                    kvp.Value.View.ApplyProperties();
                }

                // The multi-view's page image is put back to the one saved before editing began.
                _vm.SetPageImage(_pageImage.Image);

                DialogResult = DialogResult.Cancel;
            }
            catch
            { }
        }

        private void cmbSection_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Selecting "All Sections" (index 0) or a view switches the visible tabs and loads
                // their properties.
                showProperties(cmbSection.SelectedIndex);
            }
            catch
            {

            }
        }

        private void showProperties(int index)
        {
            try
            {
                // Index 0 shows only the "All Sections" tab; any other index hides it and shows
                // the five section tabs.
                tbxBottom.PageVisible = index != 0;
                tbxTop.PageVisible = index != 0;
                tbxLeft.PageVisible = index != 0;
                tbxRight.PageVisible = index != 0;
                tbxGeneral.PageVisible = index != 0;
                tbxAll.PageVisible = index == 0;

                if (index == 0)  // All Index == 0
                {
                    IO.LoadActiveScreen(this.bpAll, this.vgrAll);
                }
                else
                {
                    // Entries after 0 are ViewItems, so the cast yields the chosen view, which
                    // becomes the active view; the preview and its outline are refreshed only by
                    // the next applyProperties or updateDrawing.
                    MultiView2D.ViewItem vi = (MultiView2D.ViewItem)cmbSection.SelectedItem;
                    this.initSectionView(vi.View);
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Shown only while highlighting of selected tubes is on; after confirmation every view
        /// reapplies its properties and reloads its tube selection list, then the preview is
        /// regenerated.
        /// </summary>
        private void btnLoadSelection_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("Do you want replace the current selection list with the current frm the MAP Editor?", "Replace Selection",  MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    foreach (KeyValuePair<string, MultiView2D.ViewItem> kvp in _vm.Views)
                    {
                        kvp.Value.View.ApplyProperties();
                        kvp.Value.View.UpdateSelectionList();
                    }
                    this.applyProperties();
                }
            }
            catch
            {
            }
        }
    }
}
