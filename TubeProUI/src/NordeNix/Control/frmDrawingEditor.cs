using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraToolbox;
using TubeProUI;
using WELRONEX.MetaDraw;

namespace NordeNix.Control
{
    /// <summary>
    /// Hosts a drawing's MetaDraw between the shape toolbox and the style properties panel: a
    /// toolbox item dropped on the drawing is added there, and each drawing change updates the
    /// panel. The drawing's control is handed back to its owner when the editor closes.
    /// </summary>
    public class frmDrawingEditor : XtraForm
    {
        // the side of a dropped shape, in device units, when no selected shape of its kind gives one
        private const int newShapeSize = 100;
        private readonly MetaDraw md;
        private readonly LorleVoToolbox toolbox = new LorleVoToolbox();
        private readonly LorleVoProperties properties = new LorleVoProperties();

        public frmDrawingEditor(MetaDraw drawing, bool showAllShapes)
        {
            md = drawing;
            Text = "Drawing Editor";
            Size = new Size(1200, 800);
            toolbox.Dock = DockStyle.Left;
            toolbox.Width = 240;
            properties.Dock = DockStyle.Right;
            properties.Width = 300;
            md.Dock = DockStyle.Fill;
            md.AllowDrop = true;
            toolbox.MD = md;
            properties.MD = md;
            toolbox.DrawingProperties = properties;
            toolbox.LimitShapesAvailable(showAllShapes);
            // The drawing's objects are picked and moved while the editor is open.
            EditMode mode = md.EditMode;
            md.EditMode = EditMode.Selecting;
            md.Change += md_Change;
            md.DragEnter += md_DragEnter;
            md.DragDrop += md_DragDrop;
            Controls.Add(md);
            Controls.Add(properties);
            Controls.Add(toolbox);
            FormClosed += (s, e) =>
            {
                md.Change -= md_Change;
                md.DragEnter -= md_DragEnter;
                md.DragDrop -= md_DragDrop;
                md.EditMode = mode;
                Controls.Remove(md);
            };
        }

        private void md_Change(object sender, ChangeEventArgs e) => properties.NotifyChange(e);

        private void md_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(typeof(ToolboxItem)) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void md_DragDrop(object sender, DragEventArgs e)
        {
            Globals.DRAG_DROP_IN_PROGRESS = false;
            ToolboxItem item = (ToolboxItem)e.Data.GetData(typeof(ToolboxItem));
            Point p = md.PointToClient(new Point(e.X, e.Y));
            toolbox.AddDefaultShape((LorleVoToolbox.ObjTypeEnum)int.Parse((string)item.Tag), p.X, p.Y, newShapeSize);
        }
    }
}
