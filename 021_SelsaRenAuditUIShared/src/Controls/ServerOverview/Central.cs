/*
 * Fills the labels of a server overview panel from a ServerOverviewViewModel. SetModel must run
 * before LoadUI, since both LoadUI and PopulateActivationText read the model without a null check.
 * LoadUI sets most labels synchronously on the calling thread. The activation label starts as
 * "loading..." and is filled later by a background task that switches back to the UI thread.
 */
using SelsaRen.Activation;
using SelsaRen.Audit.UI.Shared.Properties;
using System;
using System.Threading.Tasks;

namespace SelsaRen.Audit.UI.Shared.Controls.ServerOverview
{
    public partial class Central : BaseControl
    {
        ServerOverviewViewModel m_model;

        public Central()
        {
            InitializeComponent();
        }

        public void LoadUI()
        {
            // The nullable flag is read only when it has a value; a null flag shows "n/a".
            bool guiStringMetchTrue = true;

            lblVersionText.Text = m_model.ApplicationVersion;
            if (m_model.IsApplicationConfigurationStopped != null)
            {
                bool isApplicationConfigurationStopped = (bool)m_model.IsApplicationConfigurationStopped;
                if (isApplicationConfigurationStopped == guiStringMetchTrue)
                {
                    lblConfigurationText.Text = GuiStrings.CentralConfigurationStopped;
                }
                else
                {
                    lblConfigurationText.Text = GuiStrings.CentralConfigurationRunning;
                }
            }
            else
            {
                lblConfigurationText.Text = "n/a";
            }           

            // Creating AuditActivation runs off the UI thread, so LoadUI returns without waiting
            // for the activation text.
            Task.Run(() =>
            {
                AuditActivation centralInstanceActivation = new AuditActivation();
                PopulateActivationText(centralInstanceActivation);
            });

            // Tab characters are removed from the SQL version string before it is shown.
            lblVersionStringText.Text = string.IsNullOrEmpty(m_model.SQLVersionString) ? "n/a"
                : m_model.SQLVersionString.Replace('\t'.ToString(), "");
            lblTemporaryFolderText.Text = m_model.DiskTemporaryFolder;
            lblAvaiableFreeSpaceText.Text = m_model.DiskAvaiableFreeSpace;
            lblCapacityText.Text = m_model.DiskCapacity;
            // Remove(0, 3) drops the first three characters, so "abcdef" shows as "def". A
            // non-empty value shorter than three characters throws ArgumentOutOfRangeException.
            lblCRDSize.Text = string.IsNullOrEmpty(m_model.DatabaseSize) ? "n/a" : m_model.DatabaseSize.Remove(0, 3);
        }


        public void SetModel(ServerOverviewViewModel model)
        {
            m_model = model;
        }

        private void PopulateActivationText(AuditActivation manager)
        {
            // The background task reaches this point off the UI thread. Invoke reruns the method
            // on the UI thread and blocks the task until it finishes, so labels are only written
            // from the UI thread.
            if (InvokeRequired)
            {
                Invoke(new Action<AuditActivation>(PopulateActivationText), manager);
                return;
            }

            if (m_model.ApplicationActivation != null)
            {
                switch (m_model.ApplicationActivation.Value)
                {
                    case ActivationState.Activated:
                        // The format arguments are, in order, the audited instance count and the
                        // licence count.
                        lblActivationText.Text = string.Format(GuiStrings.ApplicationActivated, manager.NumberOfAuditedInstances,
                            manager.NumberOfLicenses);
                        break;
                    case ActivationState.Evaluation:
                        lblActivationText.Text = GuiStrings.EvaluationPeriodActive;
                        break;
                    case ActivationState.EvaluationEnded:
                        lblActivationText.Text = GuiStrings.EvaluationPeriodEnded;
                        break;
                    case ActivationState.ExtendedEvaluation:
                        lblActivationText.Text = GuiStrings.EvaluationPeriodExtendedActive;
                        break;
                    default:
                        lblActivationText.Text = "n/a";
                        break;
                }
            }
            else
            {
                lblActivationText.Text = "n/a";
            }

        }
    }
}
