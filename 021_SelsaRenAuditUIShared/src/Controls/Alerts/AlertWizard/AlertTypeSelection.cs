/*
 * Shows a one-column gallery of three alert kinds. Clicking an item maps its value to the shared
 * AlertType, raises AlertTypeSelected, then checks the auditing state held by the view model and
 * raises AlertTypeValidated with the result. The click handler reads m_alertViewModel, so
 * InitializeModel must run before the first item click.
 */
using System.Windows.Forms;
using SelsaRen.Activation.UI.Controls;
using SelsaRen.Common.UI.Extensions;
using SelsaRen.Audit.UI.Shared.Properties;
using DevExpress.XtraEditors;

using System;
using DevExpress.XtraBars.Ribbon;
using SelsaRen.Crd.UI.Controls.Subscriptions.Alerts;
using SelsaRen.Common.UI.Forms;


namespace SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertWizard
{
    public partial class AlertTypeSelection : DevExpress.XtraEditors.XtraUserControl
    {
        private AlertSetupViewModel m_alertViewModel; 

        public AlertTypeSelection()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each gallery item's Value is set to one of these in the designer code, and the click
        /// handler casts it back.
        /// </summary>
        public enum SelectedAlertType
        {
            Data,
            BeforeAfterData,
            CustomSQL
        }

        private SelectedAlertType CurrentlySelectedAlertType { get; set; }

        public event Action<SelsaRen.Audit.Shared.Alerts.AlertType> AlertTypeSelected;

        public event Action<bool> AlertTypeValidated;
        
        public void InitializeModel(AlertSetupViewModel alertViewModel)
        {
            m_alertViewModel = alertViewModel;
        }

        private void gcMain_Gallery_ItemClick(object sender, GalleryItemClickEventArgs e)
        {
            var success = false;
            CurrentlySelectedAlertType = (SelectedAlertType)e.Item.Value;
            
            switch (CurrentlySelectedAlertType)
            {
                case SelectedAlertType.Data:
                // Data and CustomSQL share the same IsBeingAudited check; only the reported
                // AlertType differs.
                case SelectedAlertType.CustomSQL:
                    if (CurrentlySelectedAlertType == SelectedAlertType.Data)
                    {
                        // AlertTypeSelected fires before validation, so subscribers get the type
                        // even when a warning follows.
                        AlertTypeSelected?.Invoke(SelsaRen.Audit.Shared.Alerts.AlertType.Data);
                    }
                    else
                    {
                        AlertTypeSelected?.Invoke(SelsaRen.Audit.Shared.Alerts.AlertType.CustomSql);
                    }

                    // Auditing not started is checked first, so at most one warning is shown per
                    // click.
                    if (!m_alertViewModel.IsAuditingStarted)
                    {
                         MetroMessage.Warning(this.FindForm(), GuiStrings.AuditingNotStarted,
                            MessageBoxButtons.OK);
                    }
                    else if (!m_alertViewModel.IsBeingAudited)
                    {
                        // Environment.NewLine is passed as the format argument.
                        MetroMessage.Warning(this.FindForm(), string.Format(GuiStrings.SQLServersNotBeingAudited, Environment.NewLine),
                           MessageBoxButtons.OK);
                    }
                    else
                    {
                        success = true;
                    }
                    break;
                case SelectedAlertType.BeforeAfterData:
                    AlertTypeSelected?.Invoke(SelsaRen.Audit.Shared.Alerts.AlertType.BeforeAfterData);

                    // Before-after alerts check IsBeingBeforeAfterAudited instead of
                    // IsBeingAudited.
                    if (!m_alertViewModel.IsAuditingStarted)
                    {
                        MetroMessage.Warning(this.FindForm(), GuiStrings.AuditingNotStarted,
                            MessageBoxButtons.OK);
                    }
                    else if (!m_alertViewModel.IsBeingBeforeAfterAudited)
                    {
                        MetroMessage.Warning(this.FindForm(), string.Format(GuiStrings.SQLServersNotBeingBeforeAfterAudited, Environment.NewLine),
                           MessageBoxButtons.OK);
                    }
                    else
                    {
                        success = true;
                    }
                    break;
            }
            
            // Raised once per click; it is true only when both checks pass, and false after any
            // warning.
            AlertTypeValidated?.Invoke(success);
        }
    }
}
