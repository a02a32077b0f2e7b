using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.UI.Core;
using SelsaRen.Common.SourceControl.UI.Properties;

namespace SelsaRen.Common.SourceControl.UI.Controls
{
    /// <summary>
    /// The wizard step that picks the development model: one shared database (with the database that keeps the
    /// shared framework) or a dedicated database per developer. A database already in a model keeps it.
    /// </summary>
    internal class DevelopmentModelPage : SCWizardPage
    {
        private readonly RadioGroup m_models = new RadioGroup();
        private readonly ComboBoxEdit m_sharedDatabase = new ComboBoxEdit();

        public DevelopmentModelPage(Forms.Model model, KeyValuePair<string, DatabaseModel> dbInDevelopmentModel, List<string> allDatabases)
            : base(model)
        {
            m_models.Properties.Items.Add(new RadioGroupItem(DatabaseModel.SharedDatabaseModel, "Shared database"));
            m_models.Properties.Items.Add(new RadioGroupItem(DatabaseModel.DedicatedDatabaseModel, "Dedicated database"));
            m_models.Location = new Point(10, 10);
            m_models.Size = new Size(400, 50);
            m_sharedDatabase.Location = new Point(30, 70);
            m_sharedDatabase.Size = new Size(380, 20);
            m_sharedDatabase.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            if (allDatabases != null)
                foreach (var database in allDatabases)
                    m_sharedDatabase.Properties.Items.Add(database);
            Controls.Add(m_models);
            Controls.Add(m_sharedDatabase);

            bool dedicated = dbInDevelopmentModel.Value == DatabaseModel.DedicatedDatabaseModel;
            m_models.SelectedIndex = dedicated ? 1 : 0;
            if (!string.IsNullOrEmpty(dbInDevelopmentModel.Key))
            {
                // the database is already in a development model: it keeps that model
                m_models.Enabled = false;
                if (!dedicated)
                    m_sharedDatabase.SelectedItem = dbInDevelopmentModel.Key;
            }
            m_sharedDatabase.Enabled = !dedicated && m_models.Enabled;
            m_models.SelectedIndexChanged += (s, e) =>
            {
                m_sharedDatabase.Enabled = !IsDedicated;
                DatabaseModelChanged?.Invoke(this, EventArgs.Empty);
            };
        }

        /// <summary>
        /// Asks for the permissions the chosen model lacks; the sender is whether the model is dedicated.
        /// </summary>
        public event EventHandler<PermissionEventArgs> NotifyPermission;

        public event EventHandler DatabaseModelChanged;

        private bool IsDedicated => m_models.SelectedIndex == 1;

        public void ClickDedicated()
        {
            m_models.SelectedIndex = 1;
        }

        public void ClickShared()
        {
            m_models.SelectedIndex = 0;
        }

        public void SetSharedDatabase(string database)
        {
            m_sharedDatabase.SelectedItem = database;
        }

        public override string Caption => GuiStrings.DevelopmentModelPage;

        public override string Description => GuiStrings.DevelopmentModelPageDesc;

        public override PageType PageType => PageType.DevelopmentModel;

        public override bool ValidateAndSaveUserInput()
        {
            var permission = new PermissionEventArgs();
            NotifyPermission?.Invoke(IsDedicated, permission);
            if (!string.IsNullOrEmpty(permission.Permission))
            {
                ShowMessage(permission.Permission);
                return false;
            }
            if (!IsDedicated)
            {
                if (m_sharedDatabase.SelectedItem == null)
                {
                    ShowMessage(GuiStrings.DevelopmentModelPageDesc);
                    return false;
                }
                Model.ConnectionInfo.DatabaseForSysObjects = m_sharedDatabase.SelectedItem.ToString();
            }
            Model.ConnectionInfo.DatabaseModel = IsDedicated ? DatabaseModel.DedicatedDatabaseModel : DatabaseModel.SharedDatabaseModel;
            return true;
        }
    }
}
