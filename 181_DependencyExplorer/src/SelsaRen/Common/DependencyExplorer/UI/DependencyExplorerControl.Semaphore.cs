/*
 * Provides one static object shared by every instance of this control.
 */
namespace SelsaRen.Common.DependencyExplorer.UI
{
    public partial class DependencyExplorerControl : DevExpress.XtraEditors.XtraUserControl
    {
        public static object Semaphore = new object();
    }
}
