// Stand-in for the DevExpress time span editor settings (XtraEditors, not served by NuGet): a button editor's settings whose value is a TimeSpan shown as text
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTimeSpanEdit : RepositoryItemButtonEdit
    {
    }
}
