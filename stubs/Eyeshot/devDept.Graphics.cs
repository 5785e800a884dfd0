// Stand-in for devDept Eyeshot (devDept.Graphics): the render context a viewport draws its overlays through; it draws nothing.
using System;
using System.Collections.Generic;
using devDept.Geometry;

namespace devDept.Graphics
{
    public enum projectionType
    {
        Perspective,
        Orthographic
    }

    public class RenderContextBase
    {
        public void SetLineSize(float size, bool antialiasing = true, bool smooth = true)
        {
        }

        public void SetPointSize(float size, bool antialiasing = true, bool smooth = true)
        {
        }

        public void EnableXOR(bool enable)
        {
        }

        public void DrawLine(Point2D start, Point2D end)
        {
        }

        public void DrawLineLoop(IList<Point3D> points)
        {
        }

        public void DrawPoints(IList<Point3D> points)
        {
        }
    }
}
