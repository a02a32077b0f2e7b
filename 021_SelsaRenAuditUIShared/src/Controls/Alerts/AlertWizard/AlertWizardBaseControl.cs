using System;
using DevExpress.XtraEditors;
using DevExpress.XtraWizard;

namespace SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertWizard
{
    /// <summary>
    /// Base of the alert wizard and of its pages: a page takes the wizard's view model, fills its controls, and
    /// validates itself when the wizard page that holds it is left forward (or the wizard is finished on it).
    /// </summary>
    public class AlertWizardBaseControl : XtraUserControl
    {
        private BaseWizardPage m_page;

        public virtual void InitializeViewModel(AlertSetupViewModel alertSetupViewModel)
        {
        }

        protected virtual void InitializeControls()
        {
        }

        protected virtual void PerformValidating(ref bool isValid)
        {
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (m_page != null)
                m_page.PageValidating -= Page_PageValidating;
            m_page = Parent as BaseWizardPage;
            if (m_page != null)
                m_page.PageValidating += Page_PageValidating;
        }

        private void Page_PageValidating(object sender, WizardPageValidatingEventArgs e)
        {
            if (e.Direction != Direction.Forward)
                return;
            bool isValid = true;
            PerformValidating(ref isValid);
            e.Valid = isValid;
        }
    }
}
