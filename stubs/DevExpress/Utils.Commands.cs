// Stand-in for DevExpress DevExpress.Utils.Commands (UI commands).
namespace DevExpress.Utils.Commands
{
    public abstract class Command
    {
        public abstract void Execute();
    }
}
