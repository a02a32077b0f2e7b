// Stand-in for the DevExpress base control (XtraEditors, not served by NuGet): a user control that pages derive from to host their controls.
namespace DevExpress.XtraEditors
{
    public class BaseControl : XtraUserControl
    {
    }
}
