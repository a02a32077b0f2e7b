/*
 * Runs the audit client's main ribbon window. Once the central connection succeeds, it shows a
 * navigation frame whose pages are switched by check-style ribbon buttons: status overview,
 * auditing configuration, before-after, alert history, alert management, reports and integrity
 * verification. Every page-switch handler follows the same order: return early if its page is
 * already shown, let CanMoveToOtherPage settle unsaved edits, suspend drawing and layout, set the
 * servers dock panel, select the page, leave exactly one button pressed, switch the servers tree
 * mode and load the page for m_selectedServerNode. The tree's click handler updates that shared
 * selection and reloads whichever server-bound page is current. Several helpers marshal onto the
 * UI thread because the connection callback may be raised on another thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Audit.UI.Shared.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit;
using SelsaRen.Audit.UI.Shared.Controls;
using SelsaRen.Audit.UI.Shared.Properties;
using static SelsaRen.Audit.UI.Shared.Controls.ServersTree.ServersTree;
using SelsaRen.Audit.UI.Shared.Controls.Configure;
using SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertsManagement;
using SelsaRen.Audit.UI.Shared.Classes.ViewModel;
using SelsaRen.Audit.UI.Shared.Controls.ServersTree;
using SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertsHistory;
using SelsaRen.Audit.UI.Shared.Classes;
using SelsaRen.Audit.UI.Shared.Controls.VerifyIntegrity;
using SelsaRen.Audit.UI.Shared.Controls.ServerOverview;
using SelsaRen.Audit.UI.Shared.Reports;
using DevExpress.XtraBars.Docking;
using SelsaRen.Common.Win32;
using System.Threading.Tasks;
using SelsaRen.Common.UI;
using SelsaRen.Common.Misc;
using SelsaRen.Activation;
using SelsaRen.Updater;

namespace SelsaRen.Audit.UI.Shared
{
    public class MainForm : RibbonForm
    {
        /// <summary>
        /// Builds an extra ribbon tab in the constructor; ShowConnecting tells it whether the
        /// central connection is up.
        /// </summary>
        private ResourcesTab m_resourcesTab;
        /// <summary>
        /// Node most recently passed by the servers tree ItemClick event. It stays null until a
        /// node is clicked, and the page handlers pass it on unchanged, so the page controls
        /// receive null when nothing has been selected yet.
        /// </summary>
        private ServersTreeItemWrapper m_selectedServerNode;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Hidden by the constructor and shown by the first ShowConnecting call made from the
        /// connection callback.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl rbnMain;
        private DevExpress.XtraBars.Ribbon.RibbonPage rpHome;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgTools;
        private DevExpress.XtraBars.BarButtonItem btnApplicationOptions;
        /// <summary>
        /// Hosts nfMain and is visible only while connected; initializeCommunicationControl fills
        /// the same area otherwise.
        /// </summary>
        private System.Windows.Forms.Panel pnlMainContainer;
        /// <summary>
        /// Its SelectedPage is the state that the tree click handler and the Options handler test
        /// to decide which page to reload.
        /// </summary>
        private DevExpress.XtraBars.Navigation.NavigationFrame nfMain;
        private DevExpress.XtraBars.Navigation.NavigationPage npStatus;
        private DevExpress.XtraBars.BarButtonItem btnConfigureAuditing;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgAuditing;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgAlerting;
        private DevExpress.XtraBars.BarButtonItem btnAlertsManagement;
        private DevExpress.XtraBars.BarButtonItem btnHistoryAlerting;
        private DevExpress.XtraBars.BarButtonItem btnReports;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgReporting;
        private DevExpress.XtraBars.BarButtonItem btnVerifyIntegrity;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgCentralRepository;
        private DevExpress.XtraBars.BarButtonItem btnArchiveDatabase;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageEdit repositoryItemImageEdit1;
        /// <summary>
        /// Check-style button for the status page; SetStatus swaps its large image between the tick
        /// and the warning icon.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnStatus;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgOverview;
        private DevExpress.XtraBars.Navigation.NavigationPage npAlertsManagement;
        private DevExpress.XtraBars.Navigation.NavigationPage npAuditingConfigure;
        private DevExpress.XtraBars.Navigation.NavigationPage npReports;
        /// <summary>
        /// No control is placed on this page and no ribbon handler in this class selects it.
        /// </summary>
        private DevExpress.XtraBars.Navigation.NavigationPage npWebReports;
        private DevExpress.XtraBars.Navigation.NavigationPage npVerifyIntegrity;
        /// <summary>
        /// Has no control; the Archive button opens a modal dialog instead of navigating here.
        /// </summary>
        private DevExpress.XtraBars.Navigation.NavigationPage npArchiveDatabase;
        private SelsaRen.Audit.UI.Shared.Controls.Configure.AuditingFilter auditingConfigure;
        private SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertsManagement.AlertsManagement alertsManagement;
        private DevExpress.XtraBars.BarButtonItem btnBeforeAfter;
        private DevExpress.XtraBars.Navigation.NavigationPage npBeforeAfter;
        private SelsaRen.Audit.UI.Shared.Reports.Reports reports;
        private DevExpress.XtraBars.Docking.DockManager dmMain;
        /// <summary>
        /// Left dock panel holding the servers tree. Its custom header button at index 1 is the pin
        /// toggle that is stored in the application options.
        /// </summary>
        private DevExpress.XtraBars.Docking.DockPanel dpServers;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        /// <summary>
        /// Servers tree; its ControlMode is switched to match the page currently shown.
        /// </summary>
        private SelsaRen.Audit.UI.Shared.Controls.ServersTree.ServersTree tlServers;
        /// <summary>
        /// Fills the client area until the connection succeeds, then is hidden by ShowConnecting.
        /// </summary>
        private SelsaRen.Audit.UI.Shared.Controls.InitializeCommunicationControl initializeCommunicationControl;
        private DevExpress.XtraBars.Navigation.NavigationPage npAlertingHistory;
        private SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertsHistory.AlertsHistory alertHistory;
        private SelsaRen.Audit.UI.Shared.Controls.ServerOverview.ServerOverview serverOverview;
        private SelsaRen.Audit.UI.Shared.Controls.Configure.BeforeAfter beforeAfter;
        /// <summary>
        /// Its view model's WorkInProgress flag keeps the form from closing.
        /// </summary>
        private SelsaRen.Audit.UI.Shared.Controls.VerifyIntegrity.verifyIntegrity verifyIntegrity;

        /// <summary>
        /// The ribbon stays hidden and the connecting control stays visible until the connection
        /// callback reports its result.
        /// </summary>
        public MainForm()
        {
            // Sets DevExpress's static image comparer hashing before InitializeComponent creates
            // any control, so every control built afterwards uses it.
            DevExpress.XtraEditors.Controls.ImagesComparer.CryptoServiceProvider = DevExpress.XtraEditors.Controls.CryptoServiceProvider.SHA1;

			InitializeComponent();

            m_resourcesTab = new ResourcesTab(rbnMain, this);
            m_resourcesTab.GenerateResourcesTab();

            ShowConnecting(false);
            // ShowConnecting(false) has just made the ribbon visible; hiding it again here keeps
            // it hidden until the callback calls ShowConnecting.
            rbnMain.Visible = false;

            // Subscribed before InitCentralConnection starts, so a result reported during or right
            // after that call reaches the handler.
            initializeCommunicationControl.OnConnected += InitializeCommunicationControl_OnConnected;
            initializeCommunicationControl.InitCentralConnection(SelsaRen.Audit.Shared.AuditApplicationType.MainGui);
            // A fix request from the Configure page goes straight to the tree's editor, because
            // that page is already shown.
            auditingConfigure.OnFixServer += tlServers.ServerEdit;
            // A fix request from the overview goes through OnFixServer, which first switches to
            // the Configure page.
            serverOverview.OnFixServer += OnFixServer;
            // Depends on the header button order: index 1 must be the pin toggle, or another
            // button would control PinServers.
            dpServers.CustomHeaderButtons.Owner.Buttons[1].CheckedChanged += dpServersPin_CheckedChanged;
            // Pressing Alt alone does not activate the ribbon menu.
            rbnMain.Manager.UseAltKeyForMenu = false;
         }

        #region Subscriptions Event Handlers

        /// <summary>
        /// Relays the highest alert severity icon computed by the history page to the matching node
        /// in the servers tree.
        /// </summary>
        private void AlertHistory_HighestSeverityChanged(ServersTreeItemWrapper server, System.Drawing.Image icon)
        {
            tlServers.ChangeSeverityIcon(server, icon);
        }

        /// <summary>
        /// Called from Load. It overwrites the captions set in InitializeComponent with localized
        /// strings; each SetButtonTooltip call replaces the button caption as well as its tooltip.
        /// </summary>
        private void ApplyUILanguage()
        {
            //Main form
            Text = GuiStrings.MainCaption;

            // Home tab, Tools group items
            rpgTools.Text = GuiStrings.Tools;
            SetButtonTooltip(btnStatus, GuiStrings.OverviewStatus, GuiStrings.OverviewStatusTooltip);
            SetButtonTooltip(btnConfigureAuditing, GuiStrings.ConfigureAuditing, GuiStrings.ConfigureAuditingTooltip);
            SetButtonTooltip(btnBeforeAfter, GuiStrings.BeforeAfterAuditing, GuiStrings.BeforeAfterAuditingTooltip);
            SetButtonTooltip(btnAlertsManagement, GuiStrings.AlertsManagement, GuiStrings.AlertsManagementTooltip);
            SetButtonTooltip(btnHistoryAlerting, GuiStrings.AlertsHistory, GuiStrings.AlertsHistoryTooltip);
            SetButtonTooltip(btnReports, GuiStrings.Reports, GuiStrings.ReportsTooltip);
            SetButtonTooltip(btnVerifyIntegrity, GuiStrings.VerifyIntegrity, GuiStrings.VerifyIntegrityTooltip);
            SetButtonTooltip(btnArchiveDatabase, GuiStrings.DatabaseArchiving, GuiStrings.DatabaseArchivingTooltip);
            SetButtonTooltip(btnApplicationOptions, GuiStrings.ApplicationOptions, GuiStrings.OptionsTooltip);

            //Home tab
            rpHome.Text = GuiStrings.Home;
        }

        /// <summary>
        /// Shows the before-after page. Check-style buttons flip their Down state on every click,
        /// so both early exits put it back explicitly. For example, if the configure page is dirty
        /// and the user answers Cancel, CanMoveToOtherPage returns false, the button is released
        /// and the current page stays.
        /// </summary>
        private void barBeforeAfter_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (beforeAfter.Visible)
            {
                //user double clicked on already selected ribbon item
                //no need for checking availability (server can be edited)
                //no need to change the layout (it is already selected)
                //only check selected ribbon item
                //non allowed change of ribbon item selection
                btnBeforeAfter.Down = true;
                return;
            }

            //cannot move from to other page if data in problematic
            if (!CanMoveToOtherPage())
            {
                //non allowed change of ribbon item selection
                btnBeforeAfter.Down = false;
                return;
            }

            // Only layout is suspended here; nfMain drawing is not suspended on this path.
            this.SuspendLayout();
            //show panel with servers
            UpdateServersPanelVisibility(true);
            // The page is selected before the tree mode changes and before the data source is set,
            // so the control is loaded while it is the visible page.
            nfMain.SelectedPage = npBeforeAfter;
            UncheckButtons(btnBeforeAfter);
            //change mode for servers tree control
            tlServers.ControlMode = ServersMode.BeforeAfter;
            // m_selectedServerNode may still be null if no tree node has been clicked.
            beforeAfter.SetDataSource(m_selectedServerNode);
            this.ResumeLayout();
        }

        /// <summary>
        /// Alert management does not depend on the selected server, so the servers panel is fully
        /// hidden rather than auto-hidden.
        /// </summary>
        private void btnAlertsManagement_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (alertsManagement.Visible)
            {
                //user double clicked on already selected ribbon item
                //no need for checking availability (server can be edited)
                //no need to change the layout (it is already selected)
                //only check selected ribbon item
                //non allowed change of ribbon item selection
                btnAlertsManagement.Down = true;
                return;
            }

            //cannot move from to other page if data in problematic
            if (!CanMoveToOtherPage())
            {
                //non allowed change of ribbon item selection
                btnAlertsManagement.Down = false;
                return;
            }

            // Drawing suspension wraps the layout suspension and is resumed last, so the page
            // switch and its Initialize call are painted once.
            DrawingControl.SuspendDrawing(nfMain);
            this.SuspendLayout();
            //hide panel with servers
            ShowHideDockPanel(false);
            nfMain.SelectedPage = npAlertsManagement;
            // Initialize runs on every entry to the page, so its content is reloaded each time.
            alertsManagement.Initialize();
            UncheckButtons(btnAlertsManagement);
            this.ResumeLayout();
            DrawingControl.ResumeDrawing(nfMain);
        }

        /// <summary>
        /// Opens the options dialog modally. While it is open, recipient list changes refresh alert
        /// management. After it closes, the reports or alert management page is reinitialized if it
        /// is current, so it reflects any option changed in the dialog.
        /// </summary>
        private void btnApplicationOptions_ItemClick(object sender, ItemClickEventArgs e)
        {
            using(OptionsForm optionsForm = new OptionsForm())
            {
                // The handler is added to the dialog's own Options object, which is disposed with
                // the dialog when the using block ends.
                optionsForm.Options.EmailRecipientListUpdated += EmailRecipientList_Refreshed;
                optionsForm.ShowDialog(this);
            }

            if(nfMain.SelectedPage == npReports)
            {
                reports.Initialize();
            }
            else if(nfMain.SelectedPage == npAlertsManagement)
            {
                alertsManagement.Initialize();
            }
        }

        /// <summary>
        /// Archiving runs in its own modal dialog, so the current page and the pressed button are
        /// left as they are.
        /// </summary>
        private void btnArchiveDatabase_ItemClick(object sender, ItemClickEventArgs e)
        {
            using(DatabaseArchivingForm archivingForm = new DatabaseArchivingForm())
            {
                archivingForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Shows the auditing configuration page and sets the tree to Configure mode. OnFixServer
        /// also calls it with null arguments, which are never read.
        /// </summary>
        private void btnConfigureAuditing_ItemClick(object sender, ItemClickEventArgs e)
        {
            if(auditingConfigure.Visible)
            {
                //user double clicked on already selected ribbon item
                //no need for checking availability (server can be edited)
                //no need to change the layout (it is already selected)
                //only check selected ribbon item
                //non allowed change of ribbon item selection
                btnConfigureAuditing.Down = true;
                return;
            }

            //cannot move from to other page if data in problematic
            if(!CanMoveToOtherPage())
            {
                //non allowed change of ribbon item selection
                btnConfigureAuditing.Down = false;
                return;
            }

            DrawingControl.SuspendDrawing(nfMain);
            this.SuspendLayout();
            //show panel with servers
            UpdateServersPanelVisibility(true);
            nfMain.SelectedPage = npAuditingConfigure;
            UncheckButtons(btnConfigureAuditing);
            //change mode for servers tree control
            tlServers.ControlMode = ServersMode.Configure;
            // Loads the configuration for the selected server or database node, which may be null.
            auditingConfigure.ServerDatabaseSelected(m_selectedServerNode);
            this.ResumeLayout();
            DrawingControl.ResumeDrawing(nfMain);
        }

        /// <summary>
        /// Shows the alert history for the selected node and sets the tree to History mode.
        /// </summary>
        private void btnHistoryAlerting_ItemClick(object sender, ItemClickEventArgs e)
        {
            if(alertHistory.Visible)
            {
                //user double clicked on already selected ribbon item
                //no need for checking availability (server can be edited)
                //no need to change the layout (it is already selected)
                //only check selected ribbon item
                //non allowed change of ribbon item selection
                btnHistoryAlerting.Down = true;
                return;
            }

            //cannot move from to other page if data in problematic
            if(!CanMoveToOtherPage())
            {
                //non allowed change of ribbon item selection
                btnHistoryAlerting.Down = false;
                return;
            }

            DrawingControl.SuspendDrawing(nfMain);
            this.SuspendLayout();
            //show panel with servers
            UpdateServersPanelVisibility(true);
            nfMain.SelectedPage = npAlertingHistory;
            UncheckButtons(btnHistoryAlerting);
            //change mode for servers tree control
            tlServers.ControlMode = ServersMode.History;

            // The history page raises HighestSeverityChanged, which is wired in Load to update the
            // tree icon.
            alertHistory.ShowAlertHistory(m_selectedServerNode);
            this.ResumeLayout();
            DrawingControl.ResumeDrawing(nfMain);
        }

        /// <summary>
        /// Shows the server status overview, the page selected at start-up. It follows the same
        /// guard and load order as the other server-bound pages.
        /// </summary>
        private void btnOverview_ItemClick(object sender, ItemClickEventArgs e)
        {
            if(serverOverview.Visible)
            {
                btnStatus.Down = true;
                return;
            }

            //cannot move from to other page if data in problematic
            if(!CanMoveToOtherPage())
            {
                btnStatus.Down = false;
                return;
            }

            DrawingControl.SuspendDrawing(nfMain);
            this.SuspendLayout();
            //show panel with servers
            UpdateServersPanelVisibility(true);
            nfMain.SelectedPage = npStatus;
            UncheckButtons(btnStatus);
            //change mode for servers tree control
            tlServers.ControlMode = ServersMode.Status;

            serverOverview.LoadData(m_selectedServerNode);
            this.ResumeLayout();
            DrawingControl.ResumeDrawing(nfMain);
        }

        /// <summary>
        /// Shows the reports page, hiding the servers panel because reports do not use the tree
        /// selection.
        /// </summary>
        private void btnReports_ItemClick(object sender, ItemClickEventArgs e)
        {
            if(reports.Visible)
            {
                btnReports.Down = true;
                return;
            }

            if(!CanMoveToOtherPage())
            {
                btnReports.Down = false;
                return;
            }

            DrawingControl.SuspendDrawing(nfMain);
            this.SuspendLayout();
            //hide panel with servers
            ShowHideDockPanel(false);
            nfMain.SelectedPage = npReports;
            reports.Initialize();
            UncheckButtons(btnReports);
            this.ResumeLayout();
            DrawingControl.ResumeDrawing(nfMain);
        }

        /// <summary>
        /// Shows the integrity verification page, hiding the servers panel; Initialize runs on
        /// every entry.
        /// </summary>
        private void btnVerifyIntegrity_ItemClick(object sender, ItemClickEventArgs e)
        {
            if(verifyIntegrity.Visible)
            {
                btnVerifyIntegrity.Down = true;
                return;
            }

            if(!CanMoveToOtherPage())
            {
                btnVerifyIntegrity.Down = false;
                return;
            }

            DrawingControl.SuspendDrawing(nfMain);
            this.SuspendLayout();
            //hide panel with servers
            ShowHideDockPanel(false);
            nfMain.SelectedPage = npVerifyIntegrity;
            verifyIntegrity.Initialize();
            UncheckButtons(btnVerifyIntegrity);
            this.ResumeLayout();
            DrawingControl.ResumeDrawing(nfMain);
        }

        //check if cursor of servers tree is set in the editing servers mode
        //ask if user want to apply the settings and if yes apply it and move to an other page
        //or move to the other page without applying the settings
        private bool CanMoveToOtherPage()
        {
            // Both tree handlers run first, so IsServerEditing is read only after they have
            // updated the tree state.
            tlServers.AddServerControl_ServerAddFinished(null);
            tlServers.DatabasesDeactivate(this, EventArgs.Empty);
            //check if the server is currently being edited
            if(tlServers.IsServerEditing)
            {
                // While a server is being edited, every page switch is refused and the caller
                // releases its button.
                SelsaRen.Common.UI.Forms.MetroMessage.Info(FindForm(), GuiStrings.MovingToOtherPageIsNotPossible);
                return false;
            }

            // Only the visible page among before-after and configure can hold unsaved settings.
            // Any other page falls through to the final return true.
            if(beforeAfter.Visible)
            {
                if(!beforeAfter.IsDirty)
                {
                    //no data has been changed
                    return true;
                }
                //data is changed about server auditing settings
                DialogResult result = SelsaRen.Common.UI.Forms.MetroMessage.Question(FindForm(), GuiStrings.SettingsNotSaved, MessageBoxButtons.YesNoCancel);

                // Yes allows the move only if Apply returns true. No discards the changes by
                // reloading, and the reload result decides. Cancel or closing the prompt refuses
                // the move.
                switch(result)
                {
                    case DialogResult.Yes:
                        return beforeAfter.Apply();
                    case DialogResult.No:
                        return beforeAfter.RefreshBeforeAfter();
                    default:
                        return false;
                }
            }
            if(auditingConfigure.Visible)
            {
                if(!auditingConfigure.IsDirty)
                {
                    //no data has been changed
                    return true;
                }
                //data is changed about server auditing settings
                DialogResult result = SelsaRen.Common.UI.Forms.MetroMessage.Question(FindForm(), GuiStrings.SettingsNotSaved, MessageBoxButtons.YesNoCancel);

                switch(result)
                {
                    case DialogResult.Yes:
                        return auditingConfigure.Apply();
                    case DialogResult.No:
                        return auditingConfigure.RefreshAuditingFilter();
                    default:
                        return false;
                }
            }
            //no need for saving of settings
            return true;
        }

        /// <summary>
        /// Marshals itself onto the UI thread with BeginInvoke, then reads the activation state on
        /// a thread-pool task. A warning is shown only for an activated product that audits more
        /// instances than it has licences; for example, 12 audited instances against 10 licences
        /// formats the message with 2.
        /// </summary>
        private void CheckForExcededLicence()
        {
            if(InvokeRequired)
            {
                BeginInvoke((Action)CheckForExcededLicence);
                return;
            }

            Task.Run(() =>
            {
                AuditActivation aActivation = new AuditActivation();
                if(aActivation.State == ActivationState.Activated && aActivation.NumberOfAuditedInstances > aActivation.NumberOfLicenses)
                {
                    SelsaRen.Common.UI.Forms.MetroMessage.Warning(this,
                        string.Format(GuiStrings.ExpandLicence,
                           aActivation.NumberOfAuditedInstances - aActivation.NumberOfLicenses),
                           MessageBoxButtons.OK);
                }
            });
       }

        /// <summary>
        /// Cancelling every docking start keeps the servers panel fixed on the left; dpServers also
        /// disables floating and the other dock sides.
        /// </summary>
        private void dmMain_StartDocking(object sender, DockPanelCancelEventArgs e)
        {
            //prevent undocking of servers panel
            e.Cancel = true;
        }

        private void dpServersPin_CheckedChanged(object sender, EventArgs e)
        {
            // A checked header button stores PinServers as false. The value is saved at once, so
            // it persists across sessions.
            ApplicationOptions.Instance.PinServers = !dpServers.CustomHeaderButtons.Owner.Buttons[1].IsChecked.Value;
            ApplicationOptions.Instance.Save();
        }

        /// <summary>
        /// Raised by the options dialog when its recipient list changes.
        /// </summary>
        private void EmailRecipientList_Refreshed()
        {
            alertsManagement.RefreshEmailRecipientList();
        }

        #endregion

        #region Other Subscriptions

        /// <summary>
        /// Uses synchronous Invoke, so CentralConnected has finished before the connection handler
        /// goes on to ShowConnecting.
        /// </summary>
        private void Initialize()
        {
            if(InvokeRequired)
            {
                Invoke((System.Action)Initialize);
                return;
            }

            tlServers.CentralConnected();
        }

        #endregion

        #region UI Event Handlers

        /// <summary>
        /// On failure the connecting control stays visible, and the main container, home page and
        /// servers panel stay hidden. On success the tree is initialized first, then the UI is
        /// revealed.
        /// </summary>
        private void InitializeCommunicationControl_OnConnected(bool success)
        {
            if(!success)
            {
                //failed to init, abort
                ShowConnecting(success);
                return;
            }

            //connection initialized - preceed
            Initialize();
            ShowConnecting(success);
            // ShowConnecting(true) has already called ShowHideDockPanel(true), which hides the
            // panel when unpinned; this call auto-hides it instead, so it can still be opened from
            // its tab.
            UpdateServersPanelVisibility(true);
        }

        /// <summary>
        /// Cancel is only ever set to true in this handler. A verification in progress therefore
        /// keeps the form open whatever the user answers to the unsaved-settings prompt below.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if(verifyIntegrity.VerifyViewModel.WorkInProgress)
            {
                e.Cancel = true;
            }

            //check if current view is before after auditing
            if(beforeAfter.Visible)
            {
                if(!beforeAfter.IsDirty)
                {
                    //no data has been changed, no need to ask for closing
                    return;
                }

                // Yes applies the settings and lets closing continue; No closes without saving;
                // Cancel or closing the prompt keeps the form open.
                DialogResult result = SelsaRen.Common.UI.Forms.MetroMessage.Question(FindForm(), GuiStrings.SettingsNotSaved, MessageBoxButtons.YesNoCancel);

                switch(result)
                {
                    case DialogResult.Yes:
                        beforeAfter.Apply();
                        break;
                    case DialogResult.No:
                        break;
                    default:
                        e.Cancel = true;
                        break;
                }
            }
            else if(auditingConfigure.Visible)
            {
                if(!auditingConfigure.IsDirty)
                {
                    //no data has been changed, no need to ask for closing
                    return;
                }

                // Same prompt for the configure page. It is reached only when before-after is not
                // visible, because the two are else-if branches.
                DialogResult result = SelsaRen.Common.UI.Forms.MetroMessage.Question(FindForm(), GuiStrings.SettingsNotSaved, MessageBoxButtons.YesNoCancel);

                switch(result)
                {
                    case DialogResult.Yes:
                        auditingConfigure.Apply();
                        break;
                    case DialogResult.No:
                        break;
                    default:
                        e.Cancel = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Handles the help request once and marks it handled so it is not handled a second time.
        /// </summary>
        private void MainForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            if(!hlpevent.Handled)
            {
                HelpHandling.ShowHelpTopic(this);
                hlpevent.Handled = true;
            }
        }

        /// <summary>
        /// Runs after the constructor has started the connection. It localizes captions, then wires
        /// the tree and page events that depend on the controls already created.
        /// </summary>
        private void MainForm_Load(object sender, System.EventArgs e)
        {
            ApplyUILanguage();

            // Stores the clicked node as the shared selection, then reloads only the server-bound
            // page that is current. Alert management, reports and verification ignore the
            // selection, so clicking a node while they are shown only updates
            // m_selectedServerNode.
            tlServers.ItemClick += new Action<ServersTreeItemWrapper>((ServersTreeItemWrapper s) =>
                                                                    {
                                                                        DrawingControl.SuspendDrawing(nfMain);
                                                                        this.SuspendLayout();

                                                                        m_selectedServerNode = s;
                                                                        if(nfMain.SelectedPage == npAuditingConfigure)
                                                                            auditingConfigure.ServerDatabaseSelected(m_selectedServerNode);
                                                                        else if(nfMain.SelectedPage == npBeforeAfter)
                                                                            beforeAfter.SetDataSource(m_selectedServerNode);
                                                                        else if(nfMain.SelectedPage == npAlertingHistory)
                                                                            alertHistory.ShowAlertHistory(m_selectedServerNode);
                                                                        else if(nfMain.SelectedPage == npStatus)
                                                                            serverOverview.LoadData(m_selectedServerNode);

                                                                        this.ResumeLayout();
                                                                        DrawingControl.ResumeDrawing(nfMain);
                                                                    });

            // The tree reports its title text, which becomes the servers dock panel caption.
            tlServers.TitleChange += new Action<string>(TlServers_TitleChange);
            // The overview's problem events switch the Status button icon between warning and
            // tick.
            serverOverview.ProblemOccured += ServerOverview_ProblemOccured;
            serverOverview.ProblemResolved += ServerOverview_ProblemResolved;
            alertHistory.HighestSeverityChanged += AlertHistory_HighestSeverityChanged;
            // Databases added through the configure page's import or export are pushed into the
            // tree.
            auditingConfigure.AddedDatabasesFromImportExport += tlServers.AddDatabasesFromConfigureImportExport;
        }

        /// <summary>
        /// Runs after the window is first displayed, passing the shared options instance to the
        /// updater's start-up check.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            ProductUpdater.CheckForUpdatesAndRenewalAtStartup(this, ApplicationOptions.Instance, null);
        }

        /// <summary>
        /// Reuses the Configure button path, so the unsaved-settings and editing checks apply, and
        /// then starts editing the server in the tree.
        /// </summary>
        private void OnFixServer()
        {
            btnConfigureAuditing_ItemClick(null, null);
            tlServers.ServerEdit();
        }

        /// <summary>
        /// Opens the MAPI mail popup with the given subject, an empty body and null for the third
        /// argument, and returns the value the popup call gives back.
        /// </summary>
        private ulong SendMailPopup(SelsaRen.Common.Win32.Mapi2.Mapi2 mapi, string subject)
        {
            return mapi.SendMailPopup(subject, string.Empty, null);
        }

        private void ServerOverview_ProblemOccured()
        {
            SetStatus(false);
        }

        private void ServerOverview_ProblemResolved()
        {
            SetStatus(true);
        }

        /// <summary>
        /// Builds a SuperToolTip whose contents are only the tooltip text, and sets the button
        /// caption in the same call.
        /// </summary>
        private void SetButtonTooltip(BarButtonItem button, string caption, string tooltipText)
        {
            //create contents
            DevExpress.Utils.SuperToolTip toolTip = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.SuperToolTipSetupArgs toolTipArgs = new DevExpress.Utils.SuperToolTipSetupArgs();
            toolTipArgs.Contents.Text = tooltipText;

            toolTip.Setup(toolTipArgs);

            button.Caption = caption;
            button.SuperTip = toolTip;
        }

        /// <summary>
        /// true shows the tick icon and false shows the warning icon on the Status button.
        /// </summary>
        private void SetStatus(bool statusOk)
        {
            btnStatus.ImageOptions.LargeImage = statusOk ? Properties.Resources.Tick_32 : Properties.Resources.Warning_32;
        }

        /// <summary>
        /// Marshals with Invoke, then toggles the connected and disconnected layouts. The ribbon
        /// becomes visible in both states, but the home page, main container and servers panel
        /// appear only when connected. Only on connect is the home page selected and the licence
        /// check started.
        /// </summary>
        private void ShowConnecting(bool connected)
        {
            if(InvokeRequired)
            {
                Invoke((Action<bool>)ShowConnecting, connected);
                return;
            }

            rbnMain.Visible = true;
            m_resourcesTab.SetConnected(connected);
            initializeCommunicationControl.Visible = !connected;

            pnlMainContainer.Visible = connected;
            ShowHideDockPanel(connected);
            rpHome.Visible = connected;

            if(connected)
            {
                rbnMain.SelectedPage = rpHome;
                CheckForExcededLicence();
            }
        }

        /// <summary>
        /// Uses Hidden, so the panel disappears entirely. It is visible only when show is true and
        /// the panel is pinned. With bool operands, &amp; evaluates both sides and gives the same
        /// result as &amp;&amp;.
        /// </summary>
        private void ShowHideDockPanel(bool show)
        {
            if(InvokeRequired)
            {
                Invoke((Action<bool>)ShowHideDockPanel, show);
                return;
            }

            if(ApplicationOptions.Instance.PinServers & show)
                dpServers.Visibility = DockVisibility.Visible;
            else
                dpServers.Visibility = DockVisibility.Hidden;
        }

        /// <summary>
        /// Passes the tree's editing state to both settings pages, so their edit mode follows the
        /// tree.
        /// </summary>
        private void tlServers_ServerIsEditing(bool isEditing)
        {
            auditingConfigure.EditMode = isEditing;
            beforeAfter.EditMode = isEditing;
        }

        private void TlServers_TitleChange(string title)
        {
            dpServers.Text = title;
        }

        /// <summary>
        /// Releases every BarButtonItem on the ribbon, including non-check items such as Options
        /// and Archive, then presses the given one, leaving exactly one button down. The argument
        /// must not be null, because it is dereferenced at the end.
        /// </summary>
        private void UncheckButtons(BarButtonItem exception)
        {
            //uncheck all items in ribbon control
            foreach(var item in rbnMain.Items)
            {
                if(item is BarButtonItem)
                {
                    var barItem = (BarButtonItem)item;
                    if(barItem != exception)
                        barItem.Down = false;
                }
            }
            exception.Down = true;
        }

        /// <summary>
        /// Unlike ShowHideDockPanel, the fallback is AutoHide, so on server-bound pages an unpinned
        /// panel collapses to a tab instead of vanishing.
        /// </summary>
        private void UpdateServersPanelVisibility(bool visible)
        {
            if(InvokeRequired)
            {
                Invoke((Action<bool>)UpdateServersPanelVisibility, visible);
                return;
            }

            if(ApplicationOptions.Instance.PinServers && visible)
                dpServers.Visibility = DockVisibility.Visible;
            else
                dpServers.Visibility = DockVisibility.AutoHide;
        }

        #endregion

        /// <summary>
        /// Disposes the components container, which owns dmMain because the dock manager was
        /// created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the ribbon, navigation frame, dock panel and pages. The starting state agrees:
        /// npStatus is selected, btnStatus is down and the tree is in Status mode, matching what
        /// btnOverview_ItemClick would set. ServerIsEditing, the form events and every button click
        /// handler are wired here, while the constructor and Load add the remaining subscriptions.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(SelsaRen.Audit.UI.Shared.Forms.SplashScreen), true, true, true);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.rbnMain = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.btnApplicationOptions = new DevExpress.XtraBars.BarButtonItem();
            this.btnConfigureAuditing = new DevExpress.XtraBars.BarButtonItem();
            this.btnAlertsManagement = new DevExpress.XtraBars.BarButtonItem();
            this.btnHistoryAlerting = new DevExpress.XtraBars.BarButtonItem();
            this.btnReports = new DevExpress.XtraBars.BarButtonItem();
            this.btnVerifyIntegrity = new DevExpress.XtraBars.BarButtonItem();
            this.btnArchiveDatabase = new DevExpress.XtraBars.BarButtonItem();
            this.btnStatus = new DevExpress.XtraBars.BarButtonItem();
            this.btnBeforeAfter = new DevExpress.XtraBars.BarButtonItem();
            this.rpHome = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rpgOverview = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgAuditing = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgReporting = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgAlerting = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgCentralRepository = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgTools = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.repositoryItemImageEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
            this.pnlMainContainer = new System.Windows.Forms.Panel();
            this.nfMain = new DevExpress.XtraBars.Navigation.NavigationFrame();
            this.npStatus = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.serverOverview = new SelsaRen.Audit.UI.Shared.Controls.ServerOverview.ServerOverview();
            this.npAlertsManagement = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.alertsManagement = new SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertsManagement.AlertsManagement();
            this.npAuditingConfigure = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.auditingConfigure = new SelsaRen.Audit.UI.Shared.Controls.Configure.AuditingFilter();
            this.npReports = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.reports = new SelsaRen.Audit.UI.Shared.Reports.Reports();
            this.npWebReports = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.npVerifyIntegrity = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.verifyIntegrity = new SelsaRen.Audit.UI.Shared.Controls.VerifyIntegrity.verifyIntegrity();
            this.npArchiveDatabase = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.npBeforeAfter = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.beforeAfter = new SelsaRen.Audit.UI.Shared.Controls.Configure.BeforeAfter();
            this.npAlertingHistory = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.alertHistory = new SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertsHistory.AlertsHistory();
            this.dmMain = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.dpServers = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.tlServers = new SelsaRen.Audit.UI.Shared.Controls.ServersTree.ServersTree();
            this.initializeCommunicationControl = new SelsaRen.Audit.UI.Shared.Controls.InitializeCommunicationControl();
            ((System.ComponentModel.ISupportInitialize)(this.rbnMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageEdit1)).BeginInit();
            this.pnlMainContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nfMain)).BeginInit();
            this.nfMain.SuspendLayout();
            this.npStatus.SuspendLayout();
            this.npAlertsManagement.SuspendLayout();
            this.npAuditingConfigure.SuspendLayout();
            this.npReports.SuspendLayout();
            this.npVerifyIntegrity.SuspendLayout();
            this.npBeforeAfter.SuspendLayout();
            this.npAlertingHistory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dmMain)).BeginInit();
            this.dpServers.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbnMain
            // 
            this.rbnMain.AllowMinimizeRibbon = false;
            this.rbnMain.AutoSizeItems = true;
            this.rbnMain.ExpandCollapseItem.Id = 0;
            this.rbnMain.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.rbnMain.ExpandCollapseItem,
            this.btnApplicationOptions,
            this.btnConfigureAuditing,
            this.btnAlertsManagement,
            this.btnHistoryAlerting,
            this.btnReports,
            this.btnVerifyIntegrity,
            this.btnArchiveDatabase,
            this.btnStatus,
            this.btnBeforeAfter});
            this.rbnMain.Location = new System.Drawing.Point(0, 0);
            this.rbnMain.MaxItemId = 13;
            this.rbnMain.Name = "rbnMain";
            this.rbnMain.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.rpHome});
            this.rbnMain.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageEdit1});
            this.rbnMain.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2013;
            this.rbnMain.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.rbnMain.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            this.rbnMain.ShowToolbarCustomizeItem = false;
            this.rbnMain.Size = new System.Drawing.Size(1354, 143);
            this.rbnMain.Toolbar.ShowCustomizeItem = false;
            this.rbnMain.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            // 
            // btnApplicationOptions
            // 
            this.btnApplicationOptions.Caption = "Options";
            this.btnApplicationOptions.Id = 12;
            this.btnApplicationOptions.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnApplicationOptions.ImageOptions.Image")));
            this.btnApplicationOptions.Name = "btnApplicationOptions";
            this.btnApplicationOptions.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnApplicationOptions.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnApplicationOptions_ItemClick);
            // 
            // btnConfigureAuditing
            // 
            this.btnConfigureAuditing.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnConfigureAuditing.Caption = "Configure";
            this.btnConfigureAuditing.Id = 16;
            this.btnConfigureAuditing.ImageOptions.LargeImage = SelsaRen.Audit.UI.Shared.Properties.Resources.Server_configure_32;
            this.btnConfigureAuditing.Name = "btnConfigureAuditing";
            this.btnConfigureAuditing.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnConfigureAuditing_ItemClick);
            // 
            // btnAlertsManagement
            // 
            this.btnAlertsManagement.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnAlertsManagement.Caption = "Manage";
            this.btnAlertsManagement.Id = 1;
            this.btnAlertsManagement.ImageOptions.LargeImage = SelsaRen.Audit.UI.Shared.Properties.Resources.Alarm_Settings_32;
            this.btnAlertsManagement.Name = "btnAlertsManagement";
            this.btnAlertsManagement.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAlertsManagement_ItemClick);
            // 
            // btnHistoryAlerting
            // 
            this.btnHistoryAlerting.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnHistoryAlerting.Caption = "History";
            this.btnHistoryAlerting.Id = 18;
            this.btnHistoryAlerting.ImageOptions.LargeImage = SelsaRen.Audit.UI.Shared.Properties.Resources.History_32;
            this.btnHistoryAlerting.Name = "btnHistoryAlerting";
            this.btnHistoryAlerting.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnHistoryAlerting_ItemClick);
            // 
            // btnReports
            // 
            this.btnReports.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnReports.Caption = "Reports";
            this.btnReports.Id = 19;
            this.btnReports.ImageOptions.LargeImage = SelsaRen.Audit.UI.Shared.Properties.Resources.Reports_32;
            this.btnReports.Name = "btnReports";
            this.btnReports.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnReports_ItemClick);
            // 
            // btnVerifyIntegrity
            // 
            this.btnVerifyIntegrity.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnVerifyIntegrity.Caption = "Verify";
            this.btnVerifyIntegrity.Id = 21;
            this.btnVerifyIntegrity.ImageOptions.LargeImage = SelsaRen.Audit.UI.Shared.Properties.Resources.Database_Tick_32;
            this.btnVerifyIntegrity.Name = "btnVerifyIntegrity";
            this.btnVerifyIntegrity.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnVerifyIntegrity_ItemClick);
            // 
            // btnArchiveDatabase
            // 
            this.btnArchiveDatabase.Caption = "Archive";
            this.btnArchiveDatabase.Id = 22;
            this.btnArchiveDatabase.ImageOptions.LargeImage = SelsaRen.Audit.UI.Shared.Properties.Resources.Database_Backup_32;
            this.btnArchiveDatabase.Name = "btnArchiveDatabase";
            this.btnArchiveDatabase.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnArchiveDatabase_ItemClick);
            // 
            // btnStatus
            // 
            this.btnStatus.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnStatus.Caption = "Status";
            this.btnStatus.Down = true;
            this.btnStatus.Id = 24;
            this.btnStatus.ImageOptions.LargeImage = SelsaRen.Audit.UI.Shared.Properties.Resources.Tick_32;
            this.btnStatus.Name = "btnStatus";
            this.btnStatus.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnOverview_ItemClick);
            // 
            // btnBeforeAfter
            // 
            this.btnBeforeAfter.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnBeforeAfter.Caption = "Before-after";
            this.btnBeforeAfter.Id = 2;
            this.btnBeforeAfter.ImageOptions.Image = SelsaRen.Audit.UI.Shared.Properties.Resources.Before_After_32;
            this.btnBeforeAfter.Name = "btnBeforeAfter";
            this.btnBeforeAfter.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnBeforeAfter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBeforeAfter_ItemClick);
            // 
            // rpHome
            // 
            this.rpHome.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgOverview,
            this.rpgAuditing,
            this.rpgReporting,
            this.rpgAlerting,
            this.rpgCentralRepository,
            this.rpgTools});
            this.rpHome.Name = "rpHome";
            this.rpHome.Text = "Home";
            // 
            // rpgOverview
            // 
            this.rpgOverview.AllowTextClipping = false;
            this.rpgOverview.ItemLinks.Add(this.btnStatus);
            this.rpgOverview.Name = "rpgOverview";
            this.rpgOverview.ShowCaptionButton = false;
            this.rpgOverview.Text = "Overview";
            // 
            // rpgAuditing
            // 
            this.rpgAuditing.ItemLinks.Add(this.btnConfigureAuditing);
            this.rpgAuditing.ItemLinks.Add(this.btnBeforeAfter);
            this.rpgAuditing.Name = "rpgAuditing";
            this.rpgAuditing.ShowCaptionButton = false;
            this.rpgAuditing.Text = "Auditing";
            // 
            // rpgReporting
            // 
            this.rpgReporting.AllowTextClipping = false;
            this.rpgReporting.ItemLinks.Add(this.btnReports);
            this.rpgReporting.Name = "rpgReporting";
            this.rpgReporting.ShowCaptionButton = false;
            this.rpgReporting.Text = "Reporting";
            // 
            // rpgAlerting
            // 
            this.rpgAlerting.ItemLinks.Add(this.btnHistoryAlerting);
            this.rpgAlerting.ItemLinks.Add(this.btnAlertsManagement);
            this.rpgAlerting.Name = "rpgAlerting";
            this.rpgAlerting.ShowCaptionButton = false;
            this.rpgAlerting.Text = "Alerting";
            // 
            // rpgCentralRepository
            // 
            this.rpgCentralRepository.AllowTextClipping = false;
            this.rpgCentralRepository.ItemLinks.Add(this.btnVerifyIntegrity);
            this.rpgCentralRepository.ItemLinks.Add(this.btnArchiveDatabase);
            this.rpgCentralRepository.Name = "rpgCentralRepository";
            this.rpgCentralRepository.ShowCaptionButton = false;
            this.rpgCentralRepository.Text = "Central repository";
            // 
            // rpgTools
            // 
            this.rpgTools.ItemLinks.Add(this.btnApplicationOptions, true);
            this.rpgTools.Name = "rpgTools";
            this.rpgTools.ShowCaptionButton = false;
            this.rpgTools.Text = "Tools";
            // 
            // repositoryItemImageEdit1
            // 
            this.repositoryItemImageEdit1.AutoHeight = false;
            this.repositoryItemImageEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageEdit1.Name = "repositoryItemImageEdit1";
            this.repositoryItemImageEdit1.PictureAlignment = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pnlMainContainer
            // 
            this.pnlMainContainer.Controls.Add(this.nfMain);
            this.pnlMainContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMainContainer.Location = new System.Drawing.Point(311, 143);
            this.pnlMainContainer.Name = "pnlMainContainer";
            this.pnlMainContainer.Size = new System.Drawing.Size(1043, 578);
            this.pnlMainContainer.TabIndex = 2;
            // 
            // nfMain
            // 
            this.nfMain.Controls.Add(this.npStatus);
            this.nfMain.Controls.Add(this.npAlertsManagement);
            this.nfMain.Controls.Add(this.npAuditingConfigure);
            this.nfMain.Controls.Add(this.npReports);
            this.nfMain.Controls.Add(this.npWebReports);
            this.nfMain.Controls.Add(this.npVerifyIntegrity);
            this.nfMain.Controls.Add(this.npArchiveDatabase);
            this.nfMain.Controls.Add(this.npBeforeAfter);
            this.nfMain.Controls.Add(this.npAlertingHistory);
            this.nfMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nfMain.Location = new System.Drawing.Point(0, 0);
            this.nfMain.Name = "nfMain";
            this.nfMain.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.npStatus,
            this.npAlertsManagement,
            this.npAuditingConfigure,
            this.npBeforeAfter,
            this.npReports,
            this.npWebReports,
            this.npVerifyIntegrity,
            this.npArchiveDatabase,
            this.npAlertingHistory});
            this.nfMain.SelectedPage = this.npStatus;
            this.nfMain.Size = new System.Drawing.Size(1043, 578);
            this.nfMain.TabIndex = 0;
            this.nfMain.TransitionAnimationProperties.FrameCount = 0;
            this.nfMain.TransitionType = DevExpress.Utils.Animation.Transitions.Dissolve;
            // 
            // npStatus
            // 
            this.npStatus.Controls.Add(this.serverOverview);
            this.npStatus.Name = "npStatus";
            this.npStatus.Size = new System.Drawing.Size(1043, 578);
            // 
            // serverOverview
            // 
            this.serverOverview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.serverOverview.Location = new System.Drawing.Point(0, 0);
            this.serverOverview.Name = "serverOverview";
            this.serverOverview.Size = new System.Drawing.Size(1043, 578);
            this.serverOverview.TabIndex = 0;
            // 
            // npAlertsManagement
            // 
            this.npAlertsManagement.Controls.Add(this.alertsManagement);
            this.npAlertsManagement.Name = "npAlertsManagement";
            this.npAlertsManagement.Size = new System.Drawing.Size(1043, 578);
            // 
            // alertsManagement
            // 
            this.alertsManagement.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alertsManagement.Location = new System.Drawing.Point(0, 0);
            this.alertsManagement.Name = "alertsManagement";
            this.alertsManagement.Size = new System.Drawing.Size(1043, 578);
            this.alertsManagement.TabIndex = 0;
            // 
            // npAuditingConfigure
            // 
            this.npAuditingConfigure.Controls.Add(this.auditingConfigure);
            this.npAuditingConfigure.Name = "npAuditingConfigure";
            this.npAuditingConfigure.Size = new System.Drawing.Size(1043, 578);
            // 
            // auditingConfigure
            // 
            this.auditingConfigure.AutoSize = true;
            this.auditingConfigure.Dock = System.Windows.Forms.DockStyle.Fill;
            this.auditingConfigure.EditMode = false;
            this.auditingConfigure.Location = new System.Drawing.Point(0, 0);
            this.auditingConfigure.Name = "auditingConfigure";
            this.auditingConfigure.Size = new System.Drawing.Size(1043, 578);
            this.auditingConfigure.TabIndex = 0;
            // 
            // npReports
            // 
            this.npReports.Controls.Add(this.reports);
            this.npReports.Name = "npReports";
            this.npReports.Size = new System.Drawing.Size(1043, 578);
            // 
            // reports
            // 
            this.reports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reports.Location = new System.Drawing.Point(0, 0);
            this.reports.Name = "reports";
            this.reports.ProgressUpdate = null;
            this.reports.Size = new System.Drawing.Size(1043, 578);
            this.reports.TabIndex = 0;
            // 
            // npWebReports
            // 
            this.npWebReports.Name = "npWebReports";
            this.npWebReports.Size = new System.Drawing.Size(1043, 578);
            // 
            // npVerifyIntegrity
            // 
            this.npVerifyIntegrity.Controls.Add(this.verifyIntegrity);
            this.npVerifyIntegrity.Name = "npVerifyIntegrity";
            this.npVerifyIntegrity.Size = new System.Drawing.Size(1043, 578);
            // 
            // verifyIntegrity
            // 
            this.verifyIntegrity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.verifyIntegrity.Location = new System.Drawing.Point(0, 0);
            this.verifyIntegrity.Name = "verifyIntegrity";
            this.verifyIntegrity.Size = new System.Drawing.Size(1043, 578);
            this.verifyIntegrity.TabIndex = 0;
            // 
            // npArchiveDatabase
            // 
            this.npArchiveDatabase.Name = "npArchiveDatabase";
            this.npArchiveDatabase.Size = new System.Drawing.Size(1043, 578);
            // 
            // npBeforeAfter
            // 
            this.npBeforeAfter.Controls.Add(this.beforeAfter);
            this.npBeforeAfter.Name = "npBeforeAfter";
            this.npBeforeAfter.Size = new System.Drawing.Size(1043, 578);
            // 
            // beforeAfter
            // 
            this.beforeAfter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.beforeAfter.EditMode = false;
            this.beforeAfter.Location = new System.Drawing.Point(0, 0);
            this.beforeAfter.Name = "beforeAfter";
            this.beforeAfter.Size = new System.Drawing.Size(1043, 578);
            this.beforeAfter.TabIndex = 0;
            // 
            // npAlertingHistory
            // 
            this.npAlertingHistory.Controls.Add(this.alertHistory);
            this.npAlertingHistory.Name = "npAlertingHistory";
            this.npAlertingHistory.Size = new System.Drawing.Size(1043, 578);
            // 
            // alertHistory
            // 
            this.alertHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alertHistory.Location = new System.Drawing.Point(0, 0);
            this.alertHistory.Name = "alertHistory";
            this.alertHistory.Size = new System.Drawing.Size(1043, 578);
            this.alertHistory.TabIndex = 0;
            // 
            // dmMain
            // 
            this.dmMain.Form = this;
            this.dmMain.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.dpServers});
            this.dmMain.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "System.Windows.Forms.MenuStrip",
            "System.Windows.Forms.StatusStrip",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl",
            "DevExpress.XtraBars.Navigation.OfficeNavigationBar",
            "DevExpress.XtraBars.Navigation.TileNavPane",
            "DevExpress.XtraBars.TabFormControl"});
            this.dmMain.StartDocking += new DevExpress.XtraBars.Docking.DockPanelCancelEventHandler(this.dmMain_StartDocking);
            // 
            // dpServers
            // 
            this.dpServers.Controls.Add(this.dockPanel1_Container);
            this.dpServers.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dpServers.ID = new System.Guid("bef0835c-d089-4bfa-be8c-56ad763406b4");
            this.dpServers.Location = new System.Drawing.Point(0, 143);
            this.dpServers.Name = "dpServers";
            this.dpServers.Options.AllowDockAsTabbedDocument = false;
            this.dpServers.Options.AllowDockBottom = false;
            this.dpServers.Options.AllowDockFill = false;
            this.dpServers.Options.AllowDockRight = false;
            this.dpServers.Options.AllowDockTop = false;
            this.dpServers.Options.AllowFloating = false;
            this.dpServers.Options.FloatOnDblClick = false;
            this.dpServers.Options.ResizeDirection = DevExpress.XtraBars.Docking.Helpers.ResizeDirection.Right;
            this.dpServers.Options.ShowCloseButton = false;
            this.dpServers.Options.ShowMaximizeButton = false;
            this.dpServers.OriginalSize = new System.Drawing.Size(311, 200);
            this.dpServers.Size = new System.Drawing.Size(311, 578);
            this.dpServers.Text = "Servers";
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.tlServers);
            this.dockPanel1_Container.Location = new System.Drawing.Point(4, 23);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.dockPanel1_Container.Size = new System.Drawing.Size(302, 551);
            this.dockPanel1_Container.TabIndex = 0;
            // 
            // tlServers
            // 
            this.tlServers.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tlServers.ControlMode = SelsaRen.Audit.UI.Shared.Controls.ServersTree.ServersTree.ServersMode.Status;
            this.tlServers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlServers.Location = new System.Drawing.Point(0, 0);
            this.tlServers.Name = "tlServers";
            this.tlServers.ShowAddDatabase = false;
            this.tlServers.ShowAddServer = false;
            this.tlServers.ShowAllServers = false;
            this.tlServers.ShowCentralInstance = true;
            this.tlServers.ShowControlButtons = false;
            this.tlServers.ShowDatabases = false;
            this.tlServers.ShowServerStatus = false;
            this.tlServers.ShowToolbar = false;
            this.tlServers.Size = new System.Drawing.Size(302, 551);
            this.tlServers.TabIndex = 0;
            this.tlServers.ServerIsEditing += new System.Action<bool>(this.tlServers_ServerIsEditing);
            // 
            // initializeCommunicationControl
            // 
            this.initializeCommunicationControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.initializeCommunicationControl.Location = new System.Drawing.Point(311, 143);
            this.initializeCommunicationControl.Name = "initializeCommunicationControl";
            this.initializeCommunicationControl.Size = new System.Drawing.Size(1043, 578);
            this.initializeCommunicationControl.TabIndex = 6;
            // 
            // MainForm
            // 
            this.AllowFormGlass = DevExpress.Utils.DefaultBoolean.True;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1354, 721);
            this.Controls.Add(this.initializeCommunicationControl);
            this.Controls.Add(this.pnlMainContainer);
            this.Controls.Add(this.dpServers);
            this.Controls.Add(this.rbnMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(1356, 722);
            this.Name = "MainForm";
            this.Ribbon = this.rbnMain;
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SelsaRen Audit";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.MainForm_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.rbnMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageEdit1)).EndInit();
            this.pnlMainContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nfMain)).EndInit();
            this.nfMain.ResumeLayout(false);
            this.npStatus.ResumeLayout(false);
            this.npAlertsManagement.ResumeLayout(false);
            this.npAuditingConfigure.ResumeLayout(false);
            this.npAuditingConfigure.PerformLayout();
            this.npReports.ResumeLayout(false);
            this.npVerifyIntegrity.ResumeLayout(false);
            this.npBeforeAfter.ResumeLayout(false);
            this.npAlertingHistory.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dmMain)).EndInit();
            this.dpServers.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
