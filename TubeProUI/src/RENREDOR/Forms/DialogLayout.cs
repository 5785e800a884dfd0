using System;
using System.Windows.Forms;

namespace RENREDOR.Forms
{
    /// <summary>
    /// The layout the plain data source and counter dialogs share: a two-column table of
    /// captioned fields, and an OK/Cancel bar at the bottom.
    /// </summary>
    internal static class DialogLayout
    {
        /// <summary>
        /// An empty fill-docked table whose first column, captionWidth pixels wide, holds the
        /// captions.
        /// </summary>
        public static TableLayoutPanel FieldTable(int captionWidth)
        {
            TableLayoutPanel tbl = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            tbl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, captionWidth));
            tbl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            return tbl;
        }

        /// <summary>
        /// The table with one row per field, each under the caption of the same index.
        /// </summary>
        public static TableLayoutPanel FieldTable(int captionWidth, Control[] fields, string[] captions)
        {
            TableLayoutPanel tbl = FieldTable(captionWidth);
            for (int i = 0; i < fields.Length; i++)
            {
                AddField(tbl, captions[i], fields[i]);
            }
            return tbl;
        }

        public static void AddField(TableLayoutPanel tbl, string caption, Control field)
        {
            field.Dock = DockStyle.Fill;
            tbl.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            tbl.Controls.Add(field);
        }

        /// <summary>
        /// Adds the OK/Cancel bar after what the form already holds: OK runs okClick, Cancel
        /// closes the form, and Enter and Escape press them.
        /// </summary>
        public static void AddOkCancel(Form form, EventHandler okClick)
        {
            Button btnOK = new Button { Text = "OK" };
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            btnOK.Click += okClick;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOK);
            form.Controls.Add(buttons);
            form.AcceptButton = btnOK;
            form.CancelButton = btnCancel;
        }
    }
}
