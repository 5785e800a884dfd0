// Stand-in for devDept Eyeshot (OpenGL): the OpenGL calls the viewport overlays make; with no OpenGL context here they draw nothing.
using devDept.Geometry;

namespace OpenGL
{
    public static class gl
    {
        public const uint LINES = 0x0001;
        public const uint LINE_STRIP = 0x0003;
        public const uint QUADS = 0x0007;
        public const uint LINE_STIPPLE = 0x0B24;
        public const uint DEPTH_TEST = 0x0B71;
        public const uint COLOR_LOGIC_OP = 0x0BF2;

        public static void Begin(uint mode)
        {
        }

        public static void End()
        {
        }

        public static void Enable(uint cap)
        {
        }

        public static void Disable(uint cap)
        {
        }

        public static void Color3f(float r, float g, float b)
        {
        }

        public static void Color4f(float r, float g, float b, float a)
        {
        }

        public static void LineWidth(float width)
        {
        }

        public static void PointSize(float size)
        {
        }

        public static void LineStipple(int factor, ushort pattern)
        {
        }

        public static void Vertex3d(double x, double y, double z)
        {
        }

        public static void DrawGL(Point2D p)
        {
            Vertex3d(p.X, p.Y, p is Point3D q ? q.Z : 0);
        }
    }
}
