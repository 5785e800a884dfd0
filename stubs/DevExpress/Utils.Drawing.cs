// Stand-in for DevExpress DevExpress.Utils.Drawing (image layout names).
namespace DevExpress.Utils.Drawing
{
    public enum ImageLayoutMode { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight, Stretch, ZoomInside, ZoomOutside, Squeeze }

    /// <summary>Drawing helpers over a Graphics.</summary>
    public class GraphicsCache : System.IDisposable
    {
        public GraphicsCache(System.Drawing.Graphics _graphics)
        {
            Graphics = _graphics;
        }

        public System.Drawing.Graphics Graphics { get; }

        public void FillRectangle(System.Drawing.Brush _brush, System.Drawing.Rectangle _rect)
        {
            Graphics?.FillRectangle(_brush, _rect);
        }

        public void DrawString(string _text, System.Drawing.Font _font, System.Drawing.Brush _brush, System.Drawing.Rectangle _rect, System.Drawing.StringFormat _format)
        {
            Graphics?.DrawString(_text, _font, _brush, _rect, _format);
        }

        /// <summary>
        /// Does nothing in this stub; the real GraphicsCache frees the pens and brushes it caches.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
