// Written from the forms that derive from it: the console's base dialog.
using DevExpress.XtraEditors;

namespace SelsaRen.Manage.UI
{
    public class axBaseForm : XtraForm
    {
    }
}
