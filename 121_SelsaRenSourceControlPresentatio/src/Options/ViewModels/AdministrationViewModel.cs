/*
 * Loads the database's shared edit policies into an AdministrationModel and writes them back as a
 * Policies record. The constructor loads first and then sets Optional when neither Permissive nor
 * Restrictive is on, so the three flags act as a single choice. A failed load is only logged and
 * keeps the model's current values. A failed save is logged and shown to the user in a message
 * box.
 */
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControl.Domain;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.DatabaseLayer;
using SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables;
using SelsaRen.SourceControl.Domain.Options.Models;
using SelsaRen.SourceControl.Presentation.Database;
using SelsaRen.SourceControl.Presentation.Options.Labels;
using SelsaRen.SourceControl.Presentation.Options.Utils;
using SelsaRen.SourceControl.Presentation.Properties;

namespace SelsaRen.SourceControl.Presentation.Options.ViewModels
{
    using DatabaseInfo = SelsaRen.SourceControl.Domain.DatabaseLayer.DatabaseInfo;

    internal class AdministrationViewModel : IManualUpdateOptions
    {
        private DatabaseInfo m_databaseInfo;

        public AdministrationModel Model { get; set; } = new AdministrationModel();

        public AdministrationViewModel(DatabaseInfo databaseInfo)
        {
            m_databaseInfo = databaseInfo;
            LoadDatabasePolicies();
            Model.Optional = !Model.Permissive && !Model.Restrictive;
        }

        public void Save()
        {
            try
            {
                // Permissive is stored as check-out-before-edit and Restrictive as
                // lock-before-edit; the database ID is read from the current session on every
                // save.
                Policies policies = new Policies
                {
                    DatabaseID = m_databaseInfo.CurrentSession.GetDatabaseID(),
                    CheckOutBeforeEdit = Model.Permissive,
                    LockBeforeEdit = Model.Restrictive,
                    LogChanges = Model.LogChanges,
                    CommitOtherChanges = Model.CommitingOtherUsersChanged
                };

                policies.Save(m_databaseInfo);
            }
            catch (System.Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                MetroMessage.Info(PresentationLayer.MainWindow, GUIStrings.POLICY_ERROR);
            }
        }

        private void LoadDatabasePolicies()
        {
            try
            {
                // If this call or a later assignment throws, the model keeps the values already
                // assigned, which can be a partial set.
                Policies policies = m_databaseInfo.GetSharedPolicy();
                Model.Permissive = policies.CheckOutBeforeEdit;
                Model.Restrictive = policies.LockBeforeEdit;
                Model.LogChanges = policies.LogChanges;
                Model.CommitingOtherUsersChanged = policies.CommitOtherChanges;
            }
            catch (System.Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
            }
        }
    }
}
