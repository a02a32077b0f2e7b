using System;
using System.Windows.Forms;
using DevExpress.XtraWaitForm;

namespace SelsaRen.Audit.UI.Shared.Controls
{
    /// <summary>
    /// A wait indicator drawn over one control (a page or a form) while an action runs on the calling thread:
    /// the pages that load in the background start their work from the action and refresh themselves when it ends.
    /// Used by alert history, alert actions and alerts management.
    /// </summary>
    public class IntegratedWait
    {
        private readonly Control m_owner;

        public IntegratedWait(Control owner)
        {
            m_owner = owner;
        }

        public void ShowWait(Action action, string caption, string description)
        {
            ProgressPanel panel = null;
            if (m_owner != null && !m_owner.IsDisposed)
            {
                panel = new ProgressPanel { Caption = caption ?? string.Empty, Description = description ?? string.Empty, Dock = DockStyle.Fill };
                m_owner.Controls.Add(panel);
                panel.BringToFront();
                panel.Refresh();
            }

            try
            {
                action();
            }
            finally
            {
                if (panel != null)
                {
                    m_owner.Controls.Remove(panel);
                    panel.Dispose();
                }
            }
        }
    }
}
