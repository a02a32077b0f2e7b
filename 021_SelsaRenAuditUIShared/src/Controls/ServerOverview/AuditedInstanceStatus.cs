/*
 * Fills a status panel's labels from a ServerOverviewViewModel. SetModel only stores the model,
 * and LoadUI copies its values into the labels, so SetModel must run before LoadUI or the first
 * model access throws NullReferenceException. Nullable flags show "n/a" when null.
 */
using System;
using SelsaRen.Audit.UI.Shared.Properties;
using DevExpress.XtraLayout.Utils;

namespace SelsaRen.Audit.UI.Shared.Controls.ServerOverview
{
    public partial class AuditedInstanceStatus : BaseControl
    {
        ServerOverviewViewModel m_model;

        public AuditedInstanceStatus()
        {
            InitializeComponent();
        }

        public void LoadUI()
        {
            const bool TRUE = true;

            lblVersionText.Text = m_model.Version;

            // A null flag gives "n/a"; true means stopped and false means running.
            if (m_model.IsAuditingInstanceStopped == null)
                lblAuditedInstanceText.Text = "n/a";
            else if (m_model.IsAuditingInstanceStopped == TRUE)
                lblAuditedInstanceText.Text = GuiStrings.AuditedInstanceStopped;
            else
                lblAuditedInstanceText.Text = GuiStrings.AuditedInstanceRunning;

            // This check runs first, so when before-after is not configured its validation flag is
            // ignored.
            if (!m_model.IsBAConfigured)
                lblBeforeAfterText.Text = "Not configured";
            else if (m_model.IsBeforeAfterValidated == null)
                lblBeforeAfterText.Text = "n/a";
            else if (m_model.IsBeforeAfterValidated == TRUE)
                lblBeforeAfterText.Text = GuiStrings.BeforeAfterNormal;
            else
                lblBeforeAfterText.Text = GuiStrings.BeforeAfterError;

            // A null or empty version shows "n/a"; otherwise every tab character is removed.
            lblSQLVersionText.Text = string.IsNullOrEmpty(m_model.SQLServerVersion) ? "n/a" : m_model.SQLServerVersion.Replace('\t'.ToString(), "");

            // For a non-clustered server the whole cluster row is hidden, and its label keeps
            // whatever text it had before.
            if (m_model.SQLServerCluster)
            {
                lciClusterName.Visibility = LayoutVisibility.Always;
                lblSQLClusterText.Text = m_model.SQLServerClusterName;
            }
            else
                lciClusterName.Visibility = LayoutVisibility.Never;

            lblTemporaryFolderText.Text = m_model.TemporaryFolder;
            lblAvaiableFreeSpaceText.Text = m_model.AvaiableFreeSpace;
            lblCapacityText.Text = m_model.Capacity;
        }

        public void SetModel(ServerOverviewViewModel model)
        {
            m_model = model;
        }
    }
}
