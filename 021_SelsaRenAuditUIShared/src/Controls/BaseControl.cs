using DevExpress.XtraEditors;

namespace SelsaRen.Audit.UI.Shared.Controls
{
    /// <summary>
    /// Base of the main window's pages: the window calls Initialize when it shows a page and
    /// Reinitialize to reload one; each page fills itself in InitializeInternal and
    /// ReinitializeInternal.
    /// </summary>
    public class BaseControl : XtraUserControl
    {
        public void Initialize()
        {
            InitializeInternal();
        }

        public void Reinitialize()
        {
            ReinitializeInternal();
        }

        protected virtual void InitializeInternal()
        {
        }

        protected virtual void ReinitializeInternal()
        {
        }
    }
}
