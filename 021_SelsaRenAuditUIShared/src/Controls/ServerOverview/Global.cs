/*
 * Fills the designer-built overview labels from a ServerOverviewViewModel. SetModel only stores
 * the model, and LoadUI reads it without a null check, so SetModel must run before LoadUI. LoadUI
 * picks the status icon from the model's Image value and copies its texts and counts into the
 * matching labels.
 */
using System.Windows.Forms;
using SelsaRen.Audit.UI.Shared.Properties;

namespace SelsaRen.Audit.UI.Shared.Controls.ServerOverview
{
    /// <summary>
    /// Global control used in Server overview.
    /// </summary>
    public partial class Global : BaseControl
    {
        #region Private properties

        /// <summary>
        /// Set only by SetModel and read by LoadUI; null until SetModel is called.
        /// </summary>
        private ServerOverviewViewModel m_model;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Global()
        {
            InitializeComponent();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Loads data into global control.
        /// </summary>
        public void LoadUI()
        {
            // Only AllOk and Problems change the icon. Any other value leaves the current image,
            // which starts as the designer's Tick_24.
            switch (m_model.Image)
            {
                case ServerOverviewViewModel.Images.AllOk:
                    {
                        lciStatus.Image = Resources.Tick_24;
                        break;
                    }
                case ServerOverviewViewModel.Images.Problems:
                    {
                        lciStatus.Image = Resources.Warning_24;
                        break;
                    }
            }

            lblStatus.Text = m_model.Status;
            lblCentralInstanceText.Text = m_model.CentralStatus;
            lblAuditingInstancesText.Text = m_model.AuditingInstances;
            // The running, stopped, unresponsive and total-operation values are converted with
            // ToString.
            lblRunningText.Text = m_model.Running.ToString();
            lblStoppedText.Text = m_model.Stopped.ToString();
            lblUnresponsiveText.Text = m_model.Unresponsive.ToString();
            lblTotalOperationsText.Text = m_model.TotalOperations.ToString();
            lblLastOperationRecText.Text = m_model.LastOperationRecieved;
            lblLastOperationText.Text = m_model.LastOperation;
        }

        /// <summary>
        /// Sets global control model.
        /// </summary>
        /// <param name="model">Model that will be used to populate global control.</param>
        public void SetModel(ServerOverviewViewModel model)
        {
            // Storing the model does not refresh the labels; they change only on the next LoadUI
            // call.
            m_model = model;
        }

        #endregion
    }
}
