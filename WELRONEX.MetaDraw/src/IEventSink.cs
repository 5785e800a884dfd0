/*
 * Callbacks a host implements. The ref parameters let the host change the hot-spot or export state
 * passed in.
 */
namespace WELRONEX.MetaDraw
{
    public interface IEventSink
    {
        void _Scroll();
        void _Change(ChangeType type);
        void _HitObject(int X, int Y);
        void _HitObjectDouble(int X, int Y);
        void _OnHotSpot(int X, int Y, ref HotSpot state);
        void _Export(int Number, ref ExportState state);
    }
}
