// Stand-in for devDept Eyeshot (devDept.Eyeshot.Labels): screen labels anchored at world points, kept by the viewport.
using System;
using System.Collections.Generic;
using System.Drawing;
using devDept.Geometry;

namespace devDept.Eyeshot.Labels
{
    public abstract class Label : IDisposable
    {
        protected Label(Point3D anchorPoint)
        {
            AnchorPoint = anchorPoint;
        }

        public Point3D AnchorPoint { get; set; }

        public bool Visible { get; set; } = true;

        public virtual void Dispose()
        {
        }
    }

    public class TextOnly : Label
    {
        public TextOnly(Point3D anchorPoint, string text, Font font, Color color, ContentAlignment alignment) : base(anchorPoint)
        {
            Text = text;
            Font = font;
            Color = color;
            Alignment = alignment;
        }

        public string Text { get; set; }

        public Font Font { get; set; }

        public Color Color { get; set; }

        public ContentAlignment Alignment { get; set; }
    }

    public class LeaderAndText : Label
    {
        public LeaderAndText(Point3D anchorPoint, string text, Font font, Color color, Vector2D offset) : base(anchorPoint)
        {
            Text = text;
            Font = font;
            Color = color;
            Offset = offset;
        }

        public string Text { get; set; }

        public Font Font { get; set; }

        public Color Color { get; set; }

        public Vector2D Offset { get; set; }
    }

    public class ImageOnly : Label
    {
        public ImageOnly(Point3D anchorPoint, Bitmap image) : base(anchorPoint)
        {
            Image = image;
        }

        public Bitmap Image { get; set; }
    }

    public class LeaderAndImage : ImageOnly
    {
        public LeaderAndImage(Point3D anchorPoint, Bitmap image, Color color, Vector2D offset) : base(anchorPoint, image)
        {
            Color = color;
            Offset = offset;
        }

        public Color Color { get; set; }

        public Vector2D Offset { get; set; }
    }

    public class LabelList : List<Label>
    {
    }
}
