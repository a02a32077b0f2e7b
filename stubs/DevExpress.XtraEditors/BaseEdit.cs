// Stand-in for the DevExpress base of the editors: the stand-in editors derive from the WinForms control that does their work, so the common base is a marker they all carry.
namespace DevExpress.XtraEditors
{
    public interface BaseEdit
    {
        object EditValue { get; set; }
    }
}
