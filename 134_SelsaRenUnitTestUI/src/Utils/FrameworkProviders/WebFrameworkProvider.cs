/*
 * Offers tSQLt versions fetched through a web data provider and downloads the script for the
 * version the user picks. Init loads the version list into the panel, Verify captures the panel's
 * current selection, and LoadFrameworkSql downloads that version, so the three must run in that
 * order. The panel's details request fetches release details in the background and reports the
 * busy state through InternalBusyListener while it waits. Panel updates go through Invoke when
 * they are made off the panel's thread.
 */
using SelsaRen.UnitTest.Data.Generic;
using SelsaRen.UnitTest.Data.Result;
using SelsaRen.UnitTest.Data.Web;
using SelsaRen.UnitTest.Interfaces.Providers;
using SelsaRen.UnitTest.UI.Controls.FrameworkProvider;
using SelsaRen.UnitTest.UI.Interfaces;
using SelsaRen.UnitTest.UI.Mtms;
using SelsaRen.UnitTest.UI.Properties;
using SelsaRen.UnitTest.Utility;
using System;
using System.Linq;
using System.Windows.Forms;

namespace SelsaRen.UnitTest.UI.Utils.FrameworkProviders
{
    public class WebFrameworkProvider : IFrameworkProvider, IControlsContainer
    {
        private readonly IUIDialogsProvider m_dialogsProvider;

        private readonly IWebDataProvider m_dataProvider;

        private readonly WebFrameworkProviderPanel m_panel;

        private string[] m_frameworkVersions;

        /// <summary>
        /// Set only by Verify. LoadFrameworkSql downloads this version, so it is null if Verify has
        /// not run first.
        /// </summary>
        private string m_currentVersion;

        public Control Control { get; private set; }

        public string Description => Resources.INSTALL_FROM_WEB;

        public string FrameworkSql { get; private set; }

        public Action<bool> InternalBusyListener { get; set; }

        public WebFrameworkProvider(IUIDialogsProvider dialogsProvider, IWebDataProvider dataProvider)
        {
            m_dialogsProvider = dialogsProvider;
            m_dataProvider = dataProvider;
            // The panel is built eagerly here, and its details event is subscribed once, for the
            // life of the provider.
            Control = m_panel = new WebFrameworkProviderPanel();
            m_panel.DetailsHandler += PanelOnDetailsHandler;
        }

        public ExecResult Init()
        {
            m_frameworkVersions = m_dataProvider.GetAvailableVersions();
            // Null and empty lists both fail here, which also ensures that UpdateVersions can call
            // First() without throwing.
            if (m_frameworkVersions == null || !m_frameworkVersions.Any())
                return new ExecResult(false, Resources.Unable_to_get_versions_info);

            // The versions come newest first; the first entry becomes the default selection.
            UpdateVersions();
            return ExecResult.TRUE;
        }

        public ExecResult Verify()
        {
            // Takes a snapshot of the selection, so later changes in the panel do not change which
            // version LoadFrameworkSql downloads.
            m_currentVersion = m_panel.FrameworkVersion;
            return ExecResult.TRUE;
        }

        public ExecResult LoadFrameworkSql()
        {
            FrameworkData data = m_dataProvider.GetVersionData(m_currentVersion);
            // On a null download, FrameworkSql keeps whatever value it held before.
            if (data == null)
            {
                LogHelper.LogWarning("Framework data is empty");
                return new ExecResult(false, "Failed to download framework data");
            }
            FrameworkSql = data.Framework;

            return ExecResult.TRUE;
        }

        public void SetAllowInstall(bool allowInstall)
        {
            // Calls itself again on the panel's thread through Invoke, which waits until the panel
            // has been updated.
            if (m_panel.InvokeRequired)
            {
                m_panel.Invoke((new Action(() => SetAllowInstall(allowInstall))));
                return;
            }
            m_panel.SetEnabled(allowInstall);
        }

        private void UpdateVersions()
        {
            if (m_panel.InvokeRequired)
            {
                m_panel.Invoke(new Action(UpdateVersions));
                return;
            }
            m_panel.SetVersions(m_frameworkVersions);
            m_panel.FrameworkVersion = m_frameworkVersions.First();
        }

        private void PanelOnDetailsHandler(object sender, EventArgs eventArgs)
        {
            // The version is read once, before the background work starts, so the messages name
            // the version that was requested even if the selection changes in the meantime.
            var version = m_panel.FrameworkVersion;
            SetBusy(true);
            // The fetch runs through the Async helper. Both the success callback and the error
            // callback clear the busy state first, so the listener is not left showing busy.
            this.Async(() => m_dataProvider.GetVersionDetails(version), (details) =>
             {
                 SetBusy(false);
                 if (details == null)
                 {
                     LogHelper.LogWarning($"'{version}' version details is empty");
                     MetroMessagesUnitTest.Warning($"Failed to get '{version}' version details", MessageBoxButtons.OK);
                     return;
                 }
                 // Invoke runs the details dialog on the panel's thread.
                 m_panel.Invoke((Action)(() => m_dialogsProvider.ShowUpdateDetails(details)));
             }, exception =>
             {
                 SetBusy(false);
                 LogHelper.LogException($"Version details exception for '{version}'.", exception);
                 MetroMessagesUnitTest.Warning($"Error loading '{version}' version details", MessageBoxButtons.OK);
             });
        }

        private void SetBusy(bool busy)
        {
            // With no listener attached, busy changes are silently dropped.
            if (InternalBusyListener != null)
                InternalBusyListener(busy);
        }
    }
}
