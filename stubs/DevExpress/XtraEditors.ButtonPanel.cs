// Stand-in for DevExpress DevExpress.XtraEditors.ButtonPanel (the buttons of a button panel).
namespace DevExpress.XtraEditors.ButtonPanel
{
    public interface IButtonProperties
    {
        string Caption { get; set; }
        object Tag { get; set; }
        bool Checked { get; set; }
        bool Enabled { get; set; }
        bool Visible { get; set; }
    }

    public interface IBaseButton
    {
        IButtonProperties Properties { get; }
        string Caption { get; set; }
        object Tag { get; set; }
        bool Enabled { get; set; }
        bool Visible { get; set; }
    }
}
