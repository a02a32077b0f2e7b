// The console's base dialog, which its forms derive from.
using DevExpress.XtraEditors;

namespace SelsaRen.Manage.UI
{
    public class axBaseForm : XtraForm
    {
    }
}
