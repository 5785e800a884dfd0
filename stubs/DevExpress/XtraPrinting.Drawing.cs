// Stand-in for DevExpress DevExpress.XtraPrinting.Drawing (page watermarks).
using System.Drawing;

namespace DevExpress.XtraPrinting.Drawing
{
    public enum DirectionMode { Horizontal, ForwardDiagonal, BackwardDiagonal, Vertical }

    /// <summary>A page watermark: text or picture with its look.</summary>
    public class Watermark
    {
        public string Text { get; set; } = "";
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public int TextTransparency { get; set; }
        public DirectionMode TextDirection { get; set; }
        public Image Image { get; set; }
        public bool ShowBehind { get; set; }
        public string PageRange { get; set; } = "";

        public void CopyFrom(Watermark _source)
        {
            Text = _source.Text;
            Font = _source.Font;
            ForeColor = _source.ForeColor;
            TextTransparency = _source.TextTransparency;
            TextDirection = _source.TextDirection;
            Image = _source.Image;
            ShowBehind = _source.ShowBehind;
            PageRange = _source.PageRange;
        }
    }
}
