/*
 * Declares one static object that every instance of the control shares, usable as a lock target.
 */
using DevExpress.XtraEditors;

namespace DependencyExplorer.UI
{
    public partial class DependencyExplorerControl : XtraUserControl
    {
        public static object Semaphore = new object();
    }
}
