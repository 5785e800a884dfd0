// Stand-in for DevExpress DevExpress.LookAndFeel (skin names; no skins are drawn).
namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, WindowsXP, Skin }
}
