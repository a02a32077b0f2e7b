/*
 * Hosts a server and database picker above a panel that shows one administration editor for the
 * selected shared linked database. When the database changes, the editor for that LinkDatabaseInfo
 * is looked up in a cache or created and cached, so its edits are kept when the user switches away
 * and back. A server change only empties the panel. Checking a policy box in an editor sends a
 * telemetry feature-change event, Save calls Save on every cached editor, and ValidateOnTabOpen
 * decides whether the tab may open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SelsaRen.SourceControl.Domain;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Domain.Options.Models;
using SelsaRen.SourceControl.Presentation.Properties;
using SelsaRen.SourceControlUI.UI.Forms;
using DevExpress.Utils.Extensions;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace SelsaRen.SourceControl.Presentation.Options.Views
{
    /// <summary>
    /// Administration control for new database and existing shadow - shared linked database in current session
    /// </summary>
    public class AdministrationsControl : DevExpress.XtraEditors.XtraUserControl, Options.Utils.IManualUpdateOptions, IValidateOnTabOpen
    {
        private IContainer components;
        private ServerAndDatabaseControl serverAndDatabaseControl1;
        private PanelControl panelControl1;

        /// <summary>
        /// Editors are keyed by LinkDatabaseInfo, so lookups depend on that type's equality.
        /// Entries are never removed, which lets Save reach editors that are no longer displayed.
        /// </summary>
        private Dictionary<LinkDatabaseInfo, AdministrationControl> m_controls =
            new Dictionary<LinkDatabaseInfo, AdministrationControl>();

        public AdministrationsControl()
        {
            InitializeComponent();

            serverAndDatabaseControl1.DatabaseChanged += new EventHandler(ServerAndDatabaseControl1_DatabaseChanged);
            serverAndDatabaseControl1.ServerChanged += new EventHandler(ServerAndDatabaseControl1_ServerChanged);
        }

        #region [ PRIVATE METHODS ]        
        /// <summary>
        /// Only the panel is emptied; editors made for the previous server stay cached and are
        /// still saved.
        /// </summary>
        private void ServerAndDatabaseControl1_ServerChanged(object sender, EventArgs e)
        {
            panelControl1.Controls.Clear();
        }
        
        private void ServerAndDatabaseControl1_DatabaseChanged(object sender, EventArgs e)
        {
            LinkDatabaseInfo info = serverAndDatabaseControl1.LinkDatabaseInfo;

            // A DatabaseId of -1 means the id has not been fetched yet, so it is read from the
            // session once, before any editor is built for it.
            if(info.DatabaseInfo.DatabaseId == -1)
                info.DatabaseInfo.DatabaseId = info.DatabaseInfo.CurrentSession.GetDatabaseID();

            AdministrationControl control;
            // TryGetValue leaves control null when the key is absent, so the null check below
            // covers both a missing entry and a stored null.
            m_controls.TryGetValue(info, out control);
            if (control == null)
            {
                AdministrationControl newControl = new AdministrationControl(info.DatabaseInfo);
                // Handlers are attached only when an editor is created, so each editor raises one
                // event per check box change.
                newControl.ceOptional.CheckedChanged += OnPolicyChanged;
                newControl.cePermissive.CheckedChanged += OnPolicyChanged;
                newControl.ceRestrictive.CheckedChanged += OnPolicyChanged;
                
                m_controls.Add(info, newControl);
                RefreshPanel(newControl);
            }
            else
            {
                RefreshPanel(control);
            }
        }
        
        /// <summary>
        /// Reads the value each policy box had before the current edit on the displayed editor,
        /// testing Optional, Permissive and Restrictive in that order. Returns null if the child is
        /// not an AdministrationControl or no box was set.
        /// </summary>
        private string GetOldPolicy()
        {
            AdministrationControl control = panelControl1.Controls[0] as AdministrationControl;
            if (control == null)
                return null;
            if((bool)control.ceOptional.OldEditValue)
                return "Optional";
            if ((bool)control.cePermissive.OldEditValue)
                return "Permissive";
            if ((bool)control.ceRestrictive.OldEditValue)
                return "Restrictive";
            return null;
        }

        private void OnPolicyChanged(object sender, EventArgs e)
        {
            CheckEdit item = sender as CheckEdit;
            if (item == null)
                return;
            // Unchecking the old box also raises CheckedChanged, so only the newly checked box
            // reports.
            if (item.Checked == false)
                return;

            string oldPolicy = GetOldPolicy();
            if (string.IsNullOrEmpty(oldPolicy))
                return;

            try
            {
                // Drops the two-letter prefix of the box name, so "ceRestrictive" becomes
                // "Restrictive", which matches the strings from GetOldPolicy.
                string newPolicy = item.Name.Substring(2);
                // Any model other than Dedicated is reported as Shared.
                string dbModel = serverAndDatabaseControl1.LinkDatabaseInfo.DatabaseInfo.DatabaseModel == Common.SC.Enums.DatabaseModel.Dedicated ? "Dedicated" : "Shared";

                SelsaRen.Common.ReactiveTelemetry.Telemetry.Instance.FeatureChange("Options.Administration", "Policies", oldPolicy, newPolicy, new Dictionary<string, string> { { "DatabaseModel", dbModel }, { "Policy", newPolicy } });

            }
            catch (Exception ex)
            {
                // Telemetry errors are logged and swallowed, so the policy change in the UI still
                // goes ahead.
                AddinLogger.Instance.Exception(ex);

            }
        }

        /// <summary>
        /// Refresh panel for Administration content 
        /// </summary>
        private void RefreshPanel(Control administrationControl)
        {
            panelControl1.Controls.Clear();
            panelControl1.Controls.Add(administrationControl);
        }
        #endregion

        #region[PUBLIC METHODS]
        /// <summary>
        /// Save options in current tab
        /// </summary>
        public void Save()
        {
            m_controls.ForEach(v => v.Value.Save());
        }

        /// <summary>
        /// Returns false after an info message when the session is not shared-linked. Otherwise it
        /// opens at once if the admin message is turned off, or opens only when the user answers
        /// Yes in the dialog.
        /// </summary>
        public bool ValidateOnTabOpen()
        {
            if (!CurrentSessionHelper.Instance.IsSharedLinked)
            {
                Common.UI.Forms.MetroMessage.Info(ParentForm, string.Format(GUIStrings.UNAVAILABLE_SHARED_TAB, "Administration"));
                return false;
            }
            if(!NewApplicationOptions.Instance.General.AdminTabMessageShow)
                return true;

            using (DontShowAgainForm form = new DontShowAgainForm(GUIStrings.INFO_MESSAGE_ADMIN_TAB, true, true, MessageBoxIcon.Information))
            {
                DialogResult result = form.ShowDialog(ParentForm);
                NewApplicationOptions.Instance.General.AdminTabMessageShow = form.ShowAgain;
                // Keeps the General tab's warning setting in step with the choice made in the
                // dialog.
                GeneralOptions.cbWarnAdminTab.EditValue = form.ShowAgain ? "Yes" : "No";
                return result == DialogResult.Yes;
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.panelControl1 = new PanelControl();
            this.serverAndDatabaseControl1 = new ServerAndDatabaseControl();
            ((ISupportInitialize)(this.panelControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = BorderStyles.NoBorder;
            this.panelControl1.Dock = DockStyle.Fill;
            this.panelControl1.Location = new System.Drawing.Point(0, 56);
            this.panelControl1.Margin = new Padding(0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(396, 237);
            this.panelControl1.TabIndex = 3;
            // 
            // serverAndDatabaseControl1
            // 
            this.serverAndDatabaseControl1.Dock = DockStyle.Top;
            this.serverAndDatabaseControl1.Location = new System.Drawing.Point(0, 0);
            this.serverAndDatabaseControl1.Margin = new Padding(0);
            this.serverAndDatabaseControl1.Name = "serverAndDatabaseControl1";
            this.serverAndDatabaseControl1.ShowOnlyShared = true;
            this.serverAndDatabaseControl1.ShowOnlyTFS = false;
            this.serverAndDatabaseControl1.Size = new System.Drawing.Size(396, 56);
            this.serverAndDatabaseControl1.TabIndex = 1;
            // 
            // AdministrationsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.serverAndDatabaseControl1);
            this.Name = "AdministrationsControl";
            this.Size = new System.Drawing.Size(396, 293);
            ((ISupportInitialize)(this.panelControl1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
