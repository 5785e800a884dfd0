/*
 * Collects the parameters for a new circular tube section: a section name, tube OD and wall
 * thickness, a centre X/Y position, row and tube numbering orders, and a grid of rings, each with
 * a tube count, diameter and angle offset. A private DataTable backs the grid. loadRows rebuilds
 * it from scratch from NumRows, while applyRows grows or trims it in place when the user presses
 * Apply or Enter in the ring-count box. btnOK_Click sets DialogResult.OK only when the name is
 * non-empty and unused, after which callers read Rows, TubeOD, Thickness, Xpos, Ypos and the order
 * properties. Most parse failures fall back to default values instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using RENREDOR.Classes.Objects.Static;
using static TubeProUI.ShapeLayout;

namespace TubeProUI.Forms
{
    public partial class frmAddCircularSectionPerRow : DevExpress.XtraEditors.XtraForm
    {
        private ShapeSection _section;
        private bool _SIUnits;

        /// <summary>
        /// Assigning a section rebuilds the grid through loadRows and discards any rows the user
        /// edited. The rows are regenerated from NumRows, not read from the assigned section.
        /// </summary>
        public ShapeSection Section {
            get { return _section; }
            set { 
                _section = value;
                loadRows();
            }
        }

        public double Xpos {
            get { 
                try {
                    return Convert.ToDouble(tX.Text);
                } catch {
                    return 0.0;
                }
            }
            set {
                tX.Text = value.ToString();
            }
        }

        public double Ypos {
            get { 
                try {
                    return Convert.ToDouble(tY.Text);
                } catch {
                    return 0.0;
                }
            }
            set {
                tY.Text = value.ToString();
            }
        }

        public string SectionName {
            get { return cmbName.Text; }
            set { cmbName.Text = value; }
        }

        /// <summary>
        /// Saves the typed name, refills the list from the project's section names, then puts the
        /// text back. If the list is empty, setting index 0 throws, and the catch skips restoring
        /// the text.
        /// </summary>
        private void loadSectionList()
        {
            try {
                string cs = cmbName.Text;
                cmbName.Items.Clear();
                cmbName.Items.AddRange(Globals.Project.Layout.SectionNames.ToArray());
                cmbName.SelectedIndex = 0;
                cmbName.Text = cs;
            } catch { }
        }

        public enum RowOrder
        {
            CenterOut,
            OutCenter
        }

        public enum TubeOrder
        {
            CW,
            CCW
        }

        private System.Globalization.NumberFormatInfo provider = new System.Globalization.NumberFormatInfo();
        private DataTable _dataTable = new DataTable();
      
        /// <summary>
        /// NumRows is set to 2 before loadRows, so the grid starts with two rings instead of the
        /// designer's 5. In SI mode the OD and thickness become 19 and 2, replacing the inch
        /// defaults of 0.75 and 0.0625. Any exception during construction, including one from
        /// InitializeComponent, is swallowed.
        /// </summary>
        public frmAddCircularSectionPerRow()
        {
           
            try
            {
                InitializeComponent();
                provider.NumberDecimalSeparator = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;

                NumRows = 2;
                if (Globals.Project.Layout.UnitSet == RENREDOR.TubePro.Classes.TubeLayout.UnitSetEnum.SI) {
                    tOD.Text = 19.ToString();
                    tThk.Text = 2.ToString();
                }
                loadRows();
                cmbRow.SelectedIndex = 0;
                cmbTube.SelectedIndex = 0;
            }
            catch {}
        }

        /// <summary>
        /// Index 0 maps to the first enum value. Any other index, including -1 for no selection,
        /// maps to the second; TubeNumberOrder works the same way.
        /// </summary>
        public RowOrder RowNumberOrder {
            get {
                if (cmbRow.SelectedIndex == 0) 
                    return RowOrder.CenterOut;
                else
                    return RowOrder.OutCenter;
            }
        }

        public TubeOrder TubeNumberOrder
        {
            get
            {
                if (cmbTube.SelectedIndex == 0)
                    return TubeOrder.CW;
                else
                    return TubeOrder.CCW;
            }
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The form stays open when the name is empty or already belongs to a section in
                // ShapeLayout; both checks focus the name box for correction.
                if (SectionName == "")
                {
                    MessageBox.Show("Please enter the name of the section the new tubes belong to.", "Section Name Missing!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    cmbName.Focus();
                    return;
                }
                if (Globals.Project.ShapeLayout.Section(cmbName.Text) != null)
                {
                    MessageBox.Show("A section with that name already exists!\n Circular tubes must be placed in separate sections.", "Section Exists", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    cmbName.Focus();
                    return;
                }
                this.DialogResult = DialogResult.OK;
            } catch{}
        }

        /// <summary>
        /// Columns.Add with only a name creates string columns, so the cells hold text and Rows
        /// converts them when read. The table is replaced rather than cleared, and then rebound to
        /// the grid.
        /// </summary>
        private void loadRows()
        {
            try
            {
                _dataTable = new DataTable();
                _dataTable.TableName = "main";

                _dataTable.Columns.Add("row");
                _dataTable.Columns["row"].Caption = "Row";

                _dataTable.Columns.Add("count");
                _dataTable.Columns["count"].Caption = "# Tubes";

                _dataTable.Columns.Add("dia");
                _dataTable.Columns["dia"].Caption = "Dia.";

                _dataTable.Columns.Add("offset");
                _dataTable.Columns["offset"].Caption = "Offset";

                loadSectionRows();
                gvRows.DataSource = _dataTable;
            }
            catch { }
        }

        /// <summary>
        /// The text goes through HelperFunctions.sdbl and then Convert.ToInt32, which rounds a
        /// fractional value to the nearest integer. Falls back to 1 if either step throws.
        /// </summary>
        public int NumRows
        {
            get
            {
                try
                {
                    return Convert.ToInt32(HelperFunctions.sdbl(tRows.Text));
                } catch
                {
                    return 1;
                }
            }
            set { tRows.Text = value.ToString(); }
        }

        /// <summary>
        /// The first ring is a single centre tube at diameter 0. Every later ring gets 5 tubes at
        /// the same fixed diameter, 2 in inches or 50 in SI. For example, NumRows 3 in inches gives
        /// (1,1,0), (2,5,2), (3,5,2).
        /// </summary>
        private void loadSectionRows() {
            for (int i = 0; i < NumRows; i++) {
                DataRow r = _dataTable.NewRow();
                r["row"] = i + 1;
                if (i > 0) {
                    r["count"] = 5;
                    if (Globals.Project.Layout.UnitSet == RENREDOR.TubePro.Classes.TubeLayout.UnitSetEnum.SI)
                        r["dia"] = 50;
                    else
                        r["dia"] = 2;
                } else {
                r["count"] = 1;
                r["dia"] = 0;
                }
                r["offset"] = 0;
                _dataTable.Rows.Add(r);
            }
        }


        /// <summary>
        /// Unparsable OD text falls back to 1.0, and Thickness does the same.
        /// </summary>
        public double TubeOD {
            get {
                try {
                    return Convert.ToDouble(tOD.Text);
                } catch {
                    return 1.0;
                }
            }
        }

        public double Thickness {
            get {
                try {
                    return Convert.ToDouble(tThk.Text);
                } catch {
                    return 1.0;
                }
            }
        }

        private void btnApplyRows_Click(object sender, System.EventArgs e)
        {
            applyRows();
        }

        /// <summary>
        /// New rings get a diameter proportional to their zero-based position, cSpace. With 2
        /// existing rows and NumRows 4 in inches, rows 3 and 4 get diameters 4 and 6. A negative
        /// difference removes rows from the end, a zero difference changes nothing, and NumRows 0
        /// empties the table.
        /// </summary>
        private void applyRows()
        {
            try
            {
                int iChange = NumRows - _dataTable.Rows.Count;
                if (iChange > 0)
                {
                    int cSpace = _dataTable.Rows.Count;
                    for (int i = 0; i < iChange; i++)
                    {
                        DataRow r = _dataTable.NewRow();
                        r["row"] = _dataTable.Rows.Count + 1;
                        r["count"] = 5;
                        if (Globals.Project.Layout.UnitSet == RENREDOR.TubePro.Classes.TubeLayout.UnitSetEnum.SI)
                            r["dia"] = 50 * cSpace;
                        else
                            r["dia"] = 2 * cSpace;
                        r["offset"] = 0;
                        _dataTable.Rows.Add(r);
                        cSpace += 1;
                        
                    }
                }
                else
                {
                    for (int i = 0; i < Math.Abs(iChange); i++)
                    {
                        _dataTable.Rows.RemoveAt(_dataTable.Rows.Count - 1);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Labels tagged "in" switch between "mm" and "in.". Tagged text edits are converted only
        /// when the value actually changes, multiplying by 25.4 to two decimals or dividing to
        /// four; for example, 0.75 in becomes "19.05". Only controls in the General group are
        /// visited, so grid diameters stay unconverted.
        /// </summary>
        public bool SIUnits
        {
            get { return _SIUnits; }
            set
            {
                bool bUpdate = false;

                if (value != this._SIUnits) bUpdate = true;

                this._SIUnits = value;

                foreach (Control c in groupControl1.Controls)
                {
                    if (c is Label)
                    {
                        if ((c.Tag != null) && (c.Tag.ToString() == "in"))
                        {

                            c.Text = _SIUnits ? "mm" : "in.";
                        }
                    }
                    else if (c is DevExpress.XtraEditors.TextEdit)
                    {
                        if (bUpdate)
                        {
                            if ((c.Tag != null) && (c.Tag.ToString() == "in"))
                            {
                                
                                if (_SIUnits)
                                {
                                    c.Text = (HelperFunctions.sdbl(c.Text) * 25.4).ToString("0.00");
                                }
                                else
                                {
                                    c.Text = (HelperFunctions.sdbl(c.Text) / 25.4).ToString("0.0000");
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a CircularRow from each grid row in table order. There is no fallback here, so an
        /// empty or non-numeric cell makes the getter throw.
        /// </summary>
        public List<CircularRow> Rows {
            get {
                var rows = new List<CircularRow>();
                foreach (DataRow r in _dataTable.Rows) {
                    var row = new CircularRow();
                    row.Index = Convert.ToInt32(r["row"]);
                    row.NumTubes = Convert.ToInt32(r["count"]);
                    row.Diameter = Convert.ToDouble(r["dia"]);
                    row.AngleDegOffset = Convert.ToDouble(r["offset"]);
                    rows.Add(row);
                }

                return rows;
            }
        }

        private void tRows_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Pressing Enter in the ring-count box applies the count just as the Apply button does.
        /// </summary>
        private void tRows_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) {
                applyRows();
            }
        }

        /// <summary>
        /// The section name list is filled on Load, after construction, using the project's current
        /// section names.
        /// </summary>
        private void frmAddCircularSectionPerRow_Load(object sender, System.EventArgs e)
        {
            try
            {
                loadSectionList();
            } catch { }
        }
    }
}
