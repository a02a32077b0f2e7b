/*
 * This is the standalone reports window. The reports view stays hidden while the communication
 * control sets up a central connection. Its callbacks then do one of three things: initialize and
 * show the reports, keep the connection control on screen after a failure, or write a downloaded
 * setup to the temp folder, start it silently and close the form.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Controls;
using SelsaRen.Common.Logging;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.UI.Shared;
using SelsaRen.Audit.UI.Shared.Classes;
using SelsaRen.Audit.UI.Shared.Controls;
using SelsaRen.Audit.UI.Shared.Forms;
using SelsaRen.Audit.UI.Shared.Reports;

namespace SelsaRen.Audit.UI.Reports
{
    public partial class ReportsForm : RibbonForm
    {
        #region local variables
        private ResourcesTab m_resourcesTab = null;
        #endregion

        #region constructor

        public ReportsForm()
        {
            ImagesComparer.CryptoServiceProvider = CryptoServiceProvider.SHA1CryptoServiceProvider;

            InitializeComponent();
            // Removes a setup left by an earlier update. File.Delete does not fail on a missing
            // file, and any other error is only logged, so the constructor goes on.
            DeleteOldTempFiles();

            // The resources tab must exist before ShowConnecting, which calls SetConnected on it.
            m_resourcesTab = new ResourcesTab(rbnMain, this);
            m_resourcesTab.GenerateResourcesTab();

            // ShowConnecting makes the ribbon visible, so the ribbon is hidden again right after
            // this call. It reappears on the next ShowConnecting call, from a connection result or
            // the Connection button.
            ShowConnecting(false);

            //hide ribbon until the connection is established
            rbnMain.Visible = false;

            // Handlers are attached before InitCentralConnection, so a result raised during that
            // call still reaches them.
            initializeCommunicationControl.OnConnected += InitializeCommunicationControl_OnConnected;
            initializeCommunicationControl.OnUpdateNeeded += InitializeCommunicationControl_OnUpdateNeeded;
            initializeCommunicationControl.InitCentralConnection(AuditApplicationType.Reports);

            Shared.Reports.Reports.IsStandaloneApplication = true;
        }
        #endregion

        #region private methods
        private string UpdateSetupPath
        {
            get
            {
                return Path.Combine(Path.GetTempPath(), "SelsaRenAuditReports.exe");
            }
        }

        private void bbiCrdConnections_ItemClick(object sender, ItemClickEventArgs e)
        {
            initializeCommunicationControl.ChangeCentralConnection();
            // After the connection is changed, the form goes back to the disconnected layout:
            // connection control shown, reports and Home page hidden.
            ShowConnecting(false);
        }

        private void bbiOptions_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (var dialog = new OptionsForm())
            {
                dialog.ShowDialog(this);
            }
        }

        private void DeleteOldTempFiles()
        {
            try
            {
                //Delete setup file if present
                File.Delete(UpdateSetupPath);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }
        }

        private void Initialize()
        {
            // Invoke reruns this method on the UI thread; the return keeps the work from also
            // running on the calling thread.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(Initialize));
                return; //be sure not to preceed with the first if check
            }

            reports.Initialize();
            bbiCrdConnections.Caption = CentralConfig.Instance.CentralHostName;
        }

        
        private void InitializeCommunicationControl_OnConnected(bool success)
        {
            // On failure only the layout changes. On success, reports are initialized before they
            // are made visible.
            if (!success)
            {
                ShowConnecting(success);
                return;
            }

            Initialize();
            ShowConnecting(success);
        }
      
        private void InitializeCommunicationControl_OnUpdateNeeded(byte[] updateData)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<byte[]>(InitializeCommunicationControl_OnUpdateNeeded), new object[] { updateData });
                return; //be sure not to preceed with the first if check
            }

            // This is the same path as UpdateSetupPath, so the next start of this form deletes the
            // written file.
            string setupPath = Path.Combine(Path.GetTempPath(), "SelsaRenAuditReports.exe");
            File.WriteAllBytes(setupPath, updateData);

            // Process.Start does not wait for the setup, so the form closes while the setup runs.
            Process.Start(setupPath, "/SILENT");
            Close();
        }

        private void ReportsForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Marking the request handled stops further help processing, so the topic opens only
            // once.
            if (!hlpevent.Handled)
            {
                HelpHandling.ShowHelpTopic(this);
                hlpevent.Handled = true;
            }
        }

        /// <summary>
        /// True shows the reports and the Home page and selects that page. False shows the
        /// connection control and hides both. The ribbon ends up visible in either case.
        /// </summary>
        private void ShowConnecting(bool connected)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => ShowConnecting(connected)));
                return; //be sure not to preceed with the first if check
            }

            //display ribbon after connection has been sucessfull
            rbnMain.Visible = true;

            m_resourcesTab.SetConnected(connected);

            initializeCommunicationControl.Visible = !connected;
            reports.Visible = connected;

            rpHome.Visible = connected;

            if (!connected)
                return;

            rbnMain.SelectedPage = rpHome;            
        }
        #endregion
    }
}
