/*
 * Edits one CustomProperty in a two-tab dialog. The CustomProperty setter copies the property into
 * the controls, and btnOK_Click checks the input and writes the controls back into the same
 * object. The type combo holds display names: typeOf turns a name into a PropertyType, through
 * typeNames or by parsing the name, and selectType goes the other way. Callers can narrow the
 * dialog before showing it with SetTypeList, LimitDataTypeChange, LoadFieldList and SetTabIndex.
 * The constructor installs a new empty property, so OK always has an object to write into.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using GUI;
using RENREDOR.Classes.Objects;

namespace RENREDOR.Forms.DataSources
{
    /// <summary>
    /// Adds or edits one property (a data column or a document/project field): its name, caption,
    /// type, value, list values and the column it is bound to. CustomProperty holds the property
    /// edited (a new one unless set) and gets the edits on OK.
    /// </summary>
    public class frmCustomProperty : Form
    {
        // Type names offered by the callers that are not spelled as their PropertyType.
        private static readonly Dictionary<string, CustomProperty.PropertyType> typeNames = new Dictionary<string, CustomProperty.PropertyType>(StringComparer.OrdinalIgnoreCase)
        {
            { "Picture", CustomProperty.PropertyType.Image },
            { "Category Heading", CustomProperty.PropertyType.Category },
            { "Auto Increment Number", CustomProperty.PropertyType.AutoIncNumber },
            { "File Attachment", CustomProperty.PropertyType.Attachment },
            { "Project Legend", CustomProperty.PropertyType.ProjectLegendProperty },
            { "Data Source Column Value List", CustomProperty.PropertyType.DataSourceColumnList },
            { "Data Source Group", CustomProperty.PropertyType.DataSourceSelector },
            { "Data Source Group (5.x)", CustomProperty.PropertyType.DataSourceSelector }
        };

        /// <summary>
        /// The object OK writes into. It is never null, because the setter replaces null with a new
        /// CustomProperty.
        /// </summary>
        private CustomProperty _customProperty;
        private TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        private TextBox txtName = new TextBox();
        private TextBox txtCaption = new TextBox();
        private ComboBox cboType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private TextBox txtValue = new TextBox();
        private TextBox txtListValues = new TextBox { Multiline = true, Height = 60 };
        private ComboBox cboBoundColumn = new ComboBox();
        private CheckBox chkAddFileName = new CheckBox { Text = "Add a column for the file name" };

        public DataSource DataSource;
        /// <summary>
        /// When true, OK rejects a non-empty Number value that does not parse as an
        /// invariant-culture float. For example "1.5" passes, but "1,5" fails because
        /// NumberStyles.Float does not allow thousands separators.
        /// </summary>
        public bool LimitStrictNumberFormat;

        public frmCustomProperty()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new System.Drawing.Size(420, 280);
            // The list starts with the enum names themselves, and each of them parses back to its
            // own type in typeOf.
            SetTypeList(Enum.GetNames(typeof(CustomProperty.PropertyType)));
            tabs.TabPages.Add(page("Property", new Control[] { txtName, txtCaption, cboType, txtValue, txtListValues }, new[] { "Name", "Caption", "Type", "Value", "List values" }));
            tabs.TabPages.Add(page("Binding", new Control[] { cboBoundColumn, chkAddFileName }, new[] { "Bound column", "" }));
            Controls.Add(tabs);
            DialogLayout.AddOkCancel(this, btnOK_Click);
            // This runs after the type list exists, so selectType in the setter can find or add
            // the new property's type.
            CustomProperty = new CustomProperty();
        }

        private static TabPage page(string caption, Control[] fields, string[] captions)
        {
            TableLayoutPanel tbl = DialogLayout.FieldTable(100, fields, captions);
            TabPage p = new TabPage(caption);
            p.Controls.Add(tbl);
            return p;
        }

        public string DialogCaption
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>Offers these type names; each is a PropertyType name or one of typeNames.</summary>
        public void SetTypeList(string[] names)
        {
            // Keeps the chosen name selected when the new list still contains it.
            object current = cboType.SelectedItem;
            cboType.Items.Clear();
            cboType.Items.AddRange(names);
            cboType.SelectedItem = current;
        }

        public CustomProperty.PropertyType PropertyType
        {
            // When nothing is selected, the type reads as Text, because typeOf(null) returns Text.
            get { return typeOf((string)cboType.SelectedItem); }
            set { selectType(value); }
        }

        /// <summary>
        /// typeNames is looked up first, case-blind, so "picture" gives Image. Any other name is
        /// parsed as an enum name, ignoring case, after spaces and "/" are removed. A name that
        /// matches neither makes Enum.Parse throw.
        /// </summary>
        private static CustomProperty.PropertyType typeOf(string name)
        {
            CustomProperty.PropertyType t;
            if (name == null)
            {
                return CustomProperty.PropertyType.Text;
            }
            if (typeNames.TryGetValue(name, out t))
            {
                return t;
            }
            return (CustomProperty.PropertyType)Enum.Parse(typeof(CustomProperty.PropertyType), name.Replace(" ", "").Replace("/", ""), true);
        }

        /// <summary>
        /// Selects the first offered name that maps to the type. With both "Data Source Group"
        /// entries listed, the one earlier in the list wins for DataSourceSelector.
        /// </summary>
        private void selectType(CustomProperty.PropertyType type)
        {
            foreach (string name in cboType.Items)
            {
                if (typeOf(name) == type)
                {
                    cboType.SelectedItem = name;
                    return;
                }
            }
            // When no offered name maps to the type, its enum name is added, so the property's
            // type can still be shown.
            cboType.Items.Add(type.ToString());
            cboType.SelectedItem = type.ToString();
        }

        /// <summary>
        /// Without allowChange, a property already typed keeps its type (the type list is
        /// locked). allowFileName offers the file name column; typeList, when given, replaces the
        /// type names offered.
        /// </summary>
        public void LimitDataTypeChange(bool allowChange, CustomProperty.PropertyType type, bool allowFileName = false, string[] typeList = null)
        {
            if (typeList != null)
            {
                SetTypeList(typeList);
            }
            if (type != CustomProperty.PropertyType.None)
            {
                selectType(type);
            }
            // The type list is locked only when changes are not allowed and a real type was given;
            // None leaves it enabled.
            cboType.Enabled = allowChange || type == CustomProperty.PropertyType.None;
            chkAddFileName.Visible = allowFileName;
        }

        /// <summary>The columns the property can be bound to.</summary>
        public void LoadFieldList(List<string> fields)
        {
            cboBoundColumn.Items.Clear();
            cboBoundColumn.Items.AddRange(fields.ToArray());
        }

        /// <summary>
        /// ProjectMacro and ProjectProperty both only set the bound-column text. That text need not
        /// be one of the loaded fields.
        /// </summary>
        public string ProjectMacro
        {
            set { cboBoundColumn.Text = value; }
        }

        public string ProjectProperty
        {
            set { cboBoundColumn.Text = value; }
        }

        public void SetTabIndex(int index)
        {
            // Clamps into the tabs that exist: with two tabs, 5 becomes 1 and -1 becomes 0.
            tabs.SelectedIndex = Math.Max(0, Math.Min(index, tabs.TabCount - 1));
        }

        public bool PropertyAddFileName
        {
            get { return chkAddFileName.Visible && chkAddFileName.Checked; }
        }

        public CustomProperty CustomProperty
        {
            get { return _customProperty; }
            set
            {
                _customProperty = value ?? new CustomProperty();
                txtName.Text = _customProperty.Name;
                txtCaption.Text = _customProperty.Caption;
                // A Formula-typed property shows its Formula in the value box; every other type
                // shows its Value.
                txtValue.Text = _customProperty.Type == CustomProperty.PropertyType.Formula ? _customProperty.Formula : _customProperty.Value;
                // Stored list values "a;b" show as two lines; OK joins the lines back with ";".
                txtListValues.Text = (_customProperty.ListValues ?? "").Replace(";", Environment.NewLine);
                // A null bound column leaves the combo's current text, such as a name set earlier
                // through ProjectMacro.
                if (_customProperty.BoundColumnName != null)
                {
                    cboBoundColumn.Text = _customProperty.BoundColumnName;
                }
                selectType(_customProperty.Type);
            }
        }

        /// <summary>
        /// When a check fails, nothing is written and the dialog stays open. Otherwise every field
        /// is written back and the result is set to OK.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            double d;
            if (txtName.Text.Trim() == "")
            {
                MessageBox.Show("Please enter a name.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // An empty value passes, and the number check applies only to Number properties when
            // LimitStrictNumberFormat is set.
            if (LimitStrictNumberFormat && PropertyType == CustomProperty.PropertyType.Number && txtValue.Text != "" && !double.TryParse(txtValue.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            {
                MessageBox.Show("The value must be a number.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            _customProperty.Name = txtName.Text.Trim();
            // A blank caption falls back to the trimmed name.
            _customProperty.Caption = txtCaption.Text.Trim() == "" ? _customProperty.Name : txtCaption.Text.Trim();
            _customProperty.Type = PropertyType;
            // Value always gets the text, even for formulas, where Formula gets the same text as
            // well.
            _customProperty.Value = txtValue.Text;
            if (PropertyType == CustomProperty.PropertyType.Formula)
            {
                _customProperty.Formula = txtValue.Text;
            }
            _customProperty.ListValues = string.Join(";", txtListValues.Lines);
            // An empty bound column keeps the property's earlier BoundColumnName rather than
            // clearing it.
            if (cboBoundColumn.Text != "")
            {
                _customProperty.BoundColumnName = cboBoundColumn.Text;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
