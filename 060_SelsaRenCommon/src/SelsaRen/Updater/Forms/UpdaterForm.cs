/*
 * Shows a dialog that checks for product updates, offers a release update, a patch update or both,
 * downloads the chosen one and launches its installer. Loading the form starts a background check
 * on the spinner page. On success PopulateAvailableUpdates fills the two info controls and
 * UpdateVisibleUpdates picks the page and the choices shown; on failure ShowError switches to the
 * error page. A download click runs DownloadUpdate on a worker task and feeds progress through the
 * updater's event, then StartUpdate applies the installer on the UI thread and closes the form.
 * Methods called from worker threads first marshal themselves to the UI thread with Invoke before
 * touching controls.
 */
using SelsaRen.Activation;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.UI.Properties;
using SelsaRen.Updater.Controls;
using DevExpress.Utils;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using System;
using System.Diagnostics;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SelsaRen.Updater.Forms
{
    internal class UpdaterForm : XtraForm
    {
        /// <summary>
        /// The lock object is static, so every UpdaterForm instance shares it; it guards
        /// m_downloadInProgress and the installer step in StartUpdate.
        /// </summary>
        static object s_lock = new object();

        /// <summary>
        /// True from the moment a download is started until DownloadUpdate returns or throws;
        /// FormClosing reads it to decide whether to prompt.
        /// </summary>
        bool m_downloadInProgress;

        ActivationManager m_manager;

        /// <summary>
        /// The background check sets this to false before it runs and to true if it threw;
        /// UpdateVisibleUpdates reads it to retry the check instead of showing the latest-version
        /// page.
        /// </summary>
        bool m_updateCheckError;

        ProductUpdater m_updater;

        /// <summary>
        /// manager may be null, in which case all support-expiry handling is skipped. The update
        /// check starts only when the form loads, not here.
        /// </summary>
        public UpdaterForm(ProductUpdater updater, ActivationManager manager)
        {
            InitializeComponent();
            SetIcons();

            m_manager = manager;
            m_updater = updater;
            // Progress events arrive on the download thread, which is why DownloadProgress
            // marshals itself to the UI thread.
            m_updater.OnDownloadProgress += DownloadProgress;
            // Both info controls share one handler, and the bool they pass selects a patch or a
            // release download.
            uicRelease.DownloadClick += OnDownloadClick;
            uicPatch.DownloadClick += OnDownloadClick;
            Text = $"{ProductInfo.Instance.ProductName} update";
            UpdateSupport();
        }

        /// <summary>
        /// Downloads the patch when the patch radio is checked and the release otherwise; both
        /// radios share RadioGroupIndex 1, so they are exclusive.
        /// </summary>
        void btnUpdate_Click(object sender, EventArgs e) => OnDownloadClick(chkPatch.Checked);

        void CheckForUpdates()
        {
            // Switches to the spinner page on the UI thread before the work moves off it.
            nfMain.SelectedPage = npCheck;

            // Runs on a pool thread so the network request does not block the dialog; any
            // exception is logged and turned into the error page.
            Task.Run(() => {
                try
                {
                    m_updateCheckError = false;
                    m_updater.DownloadUpdateInfo();
                    // PopulateAvailableUpdates marshals itself to the UI thread, so it can be
                    // called directly from the task.
                    PopulateAvailableUpdates();
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    m_updateCheckError = true;
                    ShowError(GetCheckForUpdateMessage(ex));
                }
            });
        }

        void DownloadProgress( int progress)
        {
            if (InvokeRequired)
            {
                // Events that arrive while no window handle exists are dropped, because Invoke
                // needs a handle.
                if (!IsHandleCreated) return;

                Invoke(new Action<int>(DownloadProgress), progress);
                return;
            }

            // Clamps the value to the bar's 0..100 range; for example, -5 shows as 0 and 130 shows
            // as 100.
            if (progress < 0)
                progress = 0;
            else if (progress > 100)
                progress = 100;

            progressBar.EditValue = progress;
        }

        static string GetCheckForUpdateMessage(Exception ex)
        {
            var message = GuiStrings.UpdateCheckFailed;
            // A WebException yields the base message, a CRLF, then the web-error text; any other
            // exception yields only the base message.
            if (ex is WebException)
                message += "\r\n" + GuiStrings.UpdaterWebErrorMessage;
            return message;
        }

        /// <summary>
        /// True keeps the layout item shown; false removes it from the layout entirely.
        /// </summary>
        LayoutVisibility GetVisibilityValue(bool visible)
        {
            if (visible)
                return LayoutVisibility.Always;
            else
                return LayoutVisibility.Never;
        }

        void hyperlinkLabelControl_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            try
            {
                // If the browser cannot be launched, the error is logged and shown to the user
                // instead of escaping the click handler.
                Process.Start("https://www.vendor.example/download.aspx");
            }
            catch (SystemException systemException)
            {
                Logger.Exception(systemException);
                MetroMessage.Exception(this, systemException);
            }
        }

        void lblSupport_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            try
            {
                // Opens the link embedded in the label's HTML text; any exception from the launch
                // is discarded.
                Process.Start(e.Link);
            }
            catch
            { ;}
        }

        void OnDownloadClick(bool isPatch)
        {
            nfMain.SelectedPage = npDownloading;
            progressBar.EditValue = 0;

            // The flag is raised before the task starts, so a close request made right after the
            // click already counts as a running download.
            lock (s_lock)
                m_downloadInProgress = true;

            Task.Run(() =>
            {
                try
                {
                    m_updater.DownloadUpdate(isPatch);
                    // Cleared before StartUpdate so that the Close call inside StartUpdate does
                    // not raise the cancel prompt in FormClosing.
                    lock (s_lock)
                        m_downloadInProgress = false;
                    StartUpdate();
                }
                catch (Exception ex)
                {
                    lock (s_lock)
                        m_downloadInProgress = false;
                    // Download errors reuse the check-failure message builder, so the error page
                    // shows the same wording as a failed check.
                    ShowError(GetCheckForUpdateMessage(ex));
                }
            });
        }

        void PopulateAvailableUpdates()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(PopulateAvailableUpdates));
                return;
            }

            // If the updater produced no info, nothing changes and the form stays on the check
            // page.
            if (m_updater.UpdateInfo == null) return;

            uicRelease.SetData(m_updater.UpdateInfo.Release, m_updater.ReleaseUpdateType);
            // The patch control always receives UpdateType.Patch, while the release control
            // receives the type computed by the updater.
            uicPatch.SetData(m_updater.UpdateInfo.Patch, UpdateType.Patch);
            UpdateVisibleUpdates();
        }

        void SetIcons()
        {
            // Default support icon; UpdateSupport replaces it depending on how long ago support
            // expired.
            gtError.Image = Icons.Error.Medium(BackColorType.Control);
            lcSupport.Image = Icons.Information.Small(BackColorType.Control);
        }

        void ShowError(string error)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<string>(ShowError), error);
                return;
            }

            nfMain.SelectedPage = npError;
            // Each call replaces the title with a literal "Error: " prefix followed by the
            // message.
            gtError.Title = "Error: " + error;
        }

        void StartUpdate()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(StartUpdate));
                return;
            }

            try
            {
                lock (s_lock)
                {
                    // DialogResult becomes OK only when ApplyDownloadedInstaller returns true;
                    // otherwise it keeps its previous value.
                    if (m_updater.ApplyDownloadedInstaller())
                        DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex)
            {
                MetroMessage.Exception(this, ex);
            }

            // The form closes in every case: on success, on a false result and after an exception
            // has been shown.
            Close();
        }

        void UpdaterForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            lock (s_lock)
            {
                // If a download is running, the user is asked whether to cancel it. A Yes cancels
                // the download and closes the form; any other answer keeps both.
                if (m_downloadInProgress)
                {
                    if (MetroMessage.Question(this, GuiStrings.CancelDownload, MessageBoxButtons.YesNo) == DialogResult.Yes)
                        m_updater.CancelDownload();
                    else
                        e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// The check starts on Load rather than in the constructor, so the window handle exists
        /// before the worker calls Invoke.
        /// </summary>
        void UpdaterForm_Load(object sender, EventArgs e) => CheckForUpdates();
        
        void UpdateSupport()
        {
            // Hidden first, so a free product, a null manager or a non-activated state all leave
            // the support row hidden.
            lcSupport.Visibility = LayoutVisibility.Never;

            if (ProductInfo.Instance.IsFreeProduct || m_manager is null || m_manager.State != ActivationState.Activated)
                return;

            var supportExpireDate = ActivationUI.GetSupportExpireDate(m_manager);

            lcSupport.Visibility = LayoutVisibility.Always;

            // There are three bands: an expiry still in the future gets an info icon, one within
            // the past year gets a warning, and anything older gets an error. For example, an
            // expiry three months ago is a warning and one eighteen months ago is an error.
            if (supportExpireDate > DateTime.Now)
            {
                lcSupport.Image = Icons.Information.Small(BackColorType.Control);
                lblSupport.Text = GuiStrings.SupportExpireEarly + supportExpireDate.ToShortDateString() + ". " + GuiStrings.ContactRenewEarly;
            }
            else if (supportExpireDate > DateTime.Now.AddYears(-1))
            {
                lcSupport.Image = Icons.Warning.Small(BackColorType.Control);
                lblSupport.Text = GuiStrings.SupportExpired + supportExpireDate.ToShortDateString() + ". " + GuiStrings.ContactRenewExpired;
            }
            else
            {
                lcSupport.Image = Icons.Error.Small(BackColorType.Control);
                lblSupport.Text = GuiStrings.SupportExpiredLate + supportExpireDate.ToShortDateString() + ". " + GuiStrings.ContactRenewLate;
            }
        }

        void UpdateVisibleUpdates()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(UpdateVisibleUpdates));
                return;
            }

            bool releaseUpdate = m_updater.ReleaseUpdateAvailable;
            bool patchUpdate = m_updater.PatchUpdateAvailable;

            if (releaseUpdate || patchUpdate)
            {
                lciBtnUpdate.Visibility = GetVisibilityValue(true);
                nfMain.SelectedPage = npUpdateAvailable;
                // Radios appear only when both kinds of update are available; with a single kind
                // there is nothing to choose.
                bool multipleChoise = releaseUpdate && patchUpdate;

                lciRelease.Visibility = GetVisibilityValue(releaseUpdate);
                lciChkRelease.Visibility = GetVisibilityValue(multipleChoise);
                chkRelease.Checked = true;

                lciPatch.Visibility = GetVisibilityValue(patchUpdate);
                lciChkPatch.Visibility = GetVisibilityValue(multipleChoise);

                lblCurrentVersion.Text = "Current version: " + ProductInfo.Instance.FormatVersion;

                // With only a patch available, its hidden radio is checked so that btnUpdate_Click
                // downloads the patch rather than the release.
                if (!releaseUpdate)
                    chkPatch.Checked = true;
                else if (!patchUpdate)
                    chkRelease.Checked = true;


                if (!ProductInfo.Instance.IsFreeProduct && !(m_manager is null) && m_manager.State == ActivationState.Activated)
                {
                    var supportExpireDate = ActivationUI.GetSupportExpireDate(m_manager);

                    // After support has expired, any update classed as Major is not installable:
                    // its panel is disabled, its radio is hidden, and the Update button stays only
                    // if something remains. For example, a Major release plus a minor patch leaves
                    // only the patch selectable.
                    if (supportExpireDate < DateTime.Now)
                    {
                        var releaseCanBeInstalled = releaseUpdate && m_updater.ReleaseUpdateType != UpdateType.Major;
                        var patchCanBeInstalled = patchUpdate && m_updater.PatchUpdateTypeVsCurrentVersion != UpdateType.Major;

                        lciChkRelease.Visibility = GetVisibilityValue(multipleChoise && releaseCanBeInstalled);
                        lciChkPatch.Visibility = GetVisibilityValue(multipleChoise && patchCanBeInstalled);

                        // When both updates are installable, the patch check below is applied last
                        // and wins, because the radios are exclusive.
                        if (releaseCanBeInstalled)
                            chkRelease.Checked = true;
                        else
                            lciRelease.Enabled = false;

                        if (patchCanBeInstalled)
                            chkPatch.Checked = true;
                        else
                            lciPatch.Enabled = false;

                        lciBtnUpdate.Visibility = GetVisibilityValue(releaseCanBeInstalled || patchCanBeInstalled);
                    }
                }
            }
            else
            {
                // Finding no updates after a failed check triggers a new check instead of
                // reporting the current version as latest.
                if (m_updateCheckError)
                {
                    CheckForUpdates();
                    return;
                }
                lciBtnUpdate.Visibility = GetVisibilityValue(false);
                nfMain.SelectedPage = npLatestVersion;
            }
        }

        /// <summary>
        /// Releases the component container together with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        System.ComponentModel.IContainer components;
        LayoutControl lcMain;
        LayoutControlGroup layoutControlGroup1;
        NavigationFrame nfMain;
        NavigationPage npCheck;
        NavigationPage npUpdateAvailable;
        LayoutControlItem layoutControlItem1;
        SimpleButton btnCancel;
        LayoutControlItem layoutControlItem4;
        EmptySpaceItem emptySpaceItem1;
        DevExpress.XtraWaitForm.ProgressPanel ppDownloadingManifest;
        NavigationPage npError;
        NavigationPage npDownloading;
        LayoutControl lcError;
        HyperlinkLabelControl hyperlinkLabelControl;
        LayoutControlGroup mainLayoutControlGroup;
        LayoutControlItem layoutControlItem7;
        LayoutControl lcDownloading;
        ProgressBarControl progressBar;
        DevExpress.XtraWaitForm.ProgressPanel progressPanel;
        LayoutControlGroup layoutControlGroup2;
        EmptySpaceItem emptySpaceItem6;
        EmptySpaceItem emptySpaceItem7;
        EmptySpaceItem emptySpaceItem8;
        LayoutControlItem layoutProgress;
        LayoutControlItem layoutControlItem8;
        UpdateInfoControl uicPatch;
        UpdateInfoControl uicRelease;
        NavigationPage npLatestVersion;
        LayoutControl lcNoUpdatesAvailable;
        LayoutControlGroup lcgUpdateInfo;
        SimpleLabelItem lblHeader;
        EmptySpaceItem emptySpaceItem2;
        EmptySpaceItem emptySpaceItem3;
        SelsaRen.Common.UI.Controls.GroupTitle gtError;
        LayoutControlItem layoutControlItem3;
        EmptySpaceItem emptySpaceItem4;
        LayoutControl layoutControl1;
        CheckEdit chkPatch;
        CheckEdit chkRelease;
        LayoutControlGroup layoutControlGroup3;
        SimpleButton btnUpdate;
        /// <summary>
        /// Hidden in the layout from the start, and shown only once UpdateVisibleUpdates finds an
        /// installable update.
        /// </summary>
        LayoutControlItem lciBtnUpdate;
        LabelControl lblCurrentVersion;
        EmptySpaceItem emptySpaceItem5;
        LayoutControlItem layoutControlItem2;
        LayoutControlItem lciChkRelease;
        LayoutControlItem lciRelease;
        LayoutControlItem lciChkPatch;
        LayoutControlItem lciPatch;
        LabelControl lblSupport;
        LayoutControlItem lcSupport;

        /// <summary>
        /// Builds the five navigation pages and their layouts, with nfMain starting on the check
        /// page. The Close button is the form's CancelButton and returns DialogResult.Cancel, and
        /// the Update button is the AcceptButton.
        /// </summary>
        void InitializeComponent()
        {
            lcMain = new LayoutControl();
            lblSupport = new LabelControl();
            btnUpdate = new SimpleButton();
            btnCancel = new SimpleButton();
            nfMain = new NavigationFrame();
            npCheck = new NavigationPage();
            ppDownloadingManifest = new DevExpress.XtraWaitForm.ProgressPanel();
            npUpdateAvailable = new NavigationPage();
            layoutControl1 = new LayoutControl();
            lblCurrentVersion = new LabelControl();
            chkPatch = new CheckEdit();
            chkRelease = new CheckEdit();
            uicRelease = new UpdateInfoControl();
            uicPatch = new UpdateInfoControl();
            layoutControlGroup3 = new LayoutControlGroup();
            emptySpaceItem5 = new EmptySpaceItem();
            layoutControlItem2 = new LayoutControlItem();
            lciChkRelease = new LayoutControlItem();
            lciRelease = new LayoutControlItem();
            lciChkPatch = new LayoutControlItem();
            lciPatch = new LayoutControlItem();
            npError = new NavigationPage();
            lcError = new LayoutControl();
            gtError = new SelsaRen.Common.UI.Controls.GroupTitle();
            hyperlinkLabelControl = new HyperlinkLabelControl();
            mainLayoutControlGroup = new LayoutControlGroup();
            layoutControlItem7 = new LayoutControlItem();
            layoutControlItem3 = new LayoutControlItem();
            emptySpaceItem4 = new EmptySpaceItem();
            npDownloading = new NavigationPage();
            lcDownloading = new LayoutControl();
            progressBar = new ProgressBarControl();
            progressPanel = new DevExpress.XtraWaitForm.ProgressPanel();
            layoutControlGroup2 = new LayoutControlGroup();
            emptySpaceItem6 = new EmptySpaceItem();
            emptySpaceItem7 = new EmptySpaceItem();
            emptySpaceItem8 = new EmptySpaceItem();
            layoutProgress = new LayoutControlItem();
            layoutControlItem8 = new LayoutControlItem();
            npLatestVersion = new NavigationPage();
            lcNoUpdatesAvailable = new LayoutControl();
            lcgUpdateInfo = new LayoutControlGroup();
            lblHeader = new SimpleLabelItem();
            emptySpaceItem2 = new EmptySpaceItem();
            emptySpaceItem3 = new EmptySpaceItem();
            layoutControlGroup1 = new LayoutControlGroup();
            layoutControlItem1 = new LayoutControlItem();
            layoutControlItem4 = new LayoutControlItem();
            emptySpaceItem1 = new EmptySpaceItem();
            lciBtnUpdate = new LayoutControlItem();
            lcSupport = new LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)lcMain).BeginInit();
            lcMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)nfMain).BeginInit();
            nfMain.SuspendLayout();
            npCheck.SuspendLayout();
            npUpdateAvailable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)chkPatch.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkRelease.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciChkRelease).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciRelease).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciChkPatch).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciPatch).BeginInit();
            npError.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)lcError).BeginInit();
            lcError.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)mainLayoutControlGroup).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem4).BeginInit();
            npDownloading.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)lcDownloading).BeginInit();
            lcDownloading.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)progressBar.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem8).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutProgress).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem8).BeginInit();
            npLatestVersion.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)lcNoUpdatesAvailable).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lcgUpdateInfo).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lblHeader).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciBtnUpdate).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lcSupport).BeginInit();
            SuspendLayout();
            // 
            // lcMain
            // 
            lcMain.AllowCustomization = false;
            lcMain.BackColor = System.Drawing.Color.Transparent;
            lcMain.Controls.Add(lblSupport);
            lcMain.Controls.Add(btnUpdate);
            lcMain.Controls.Add(btnCancel);
            lcMain.Controls.Add(nfMain);
            lcMain.Dock = DockStyle.Fill;
            lcMain.Location = new System.Drawing.Point(0, 0);
            lcMain.Name = "lcMain";
            lcMain.OptionsView.UseParentAutoScaleFactor = true;
            lcMain.Root = layoutControlGroup1;
            lcMain.Size = new System.Drawing.Size(458, 288);
            lcMain.TabIndex = 0;
            lcMain.Text = "layoutControl1";
            // 
            // lblSupport
            // 
            lblSupport.AllowHtmlString = true;
            lblSupport.Cursor = Cursors.Hand;
            lblSupport.Location = new System.Drawing.Point(38, 227);
            lblSupport.Name = "lblSupport";
            lblSupport.Size = new System.Drawing.Size(273, 13);
            lblSupport.StyleController = lcMain;
            lblSupport.TabIndex = 13;
            lblSupport.Text = "<href=https://www.vendor.example/support_plans.aspx>Support</href> will expire on [date]\r\n<href=https://www.vendor.example/contact/>Contact us</href> for early renewal";
            lblSupport.HyperlinkClick += new HyperlinkClickEventHandler(lblSupport_HyperlinkClick);
            // 
            // btnUpdate
            // 
            btnUpdate.Location = new System.Drawing.Point(291, 254);
            btnUpdate.Name = "btnUpdate";
            btnUpdate.Size = new System.Drawing.Size(76, 22);
            btnUpdate.StyleController = lcMain;
            btnUpdate.TabIndex = 8;
            btnUpdate.Text = "Update";
            btnUpdate.Click += new EventHandler(btnUpdate_Click);
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(371, 254);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 22);
            btnCancel.StyleController = lcMain;
            btnCancel.TabIndex = 7;
            btnCancel.Text = "Close";
            // 
            // nfMain
            // 
            nfMain.AllowTransitionAnimation = DefaultBoolean.False;
            nfMain.Controls.Add(npCheck);
            nfMain.Controls.Add(npUpdateAvailable);
            nfMain.Controls.Add(npError);
            nfMain.Controls.Add(npDownloading);
            nfMain.Controls.Add(npLatestVersion);
            nfMain.Location = new System.Drawing.Point(12, 12);
            nfMain.Name = "nfMain";
            nfMain.Pages.AddRange(new NavigationPageBase[] {
                npCheck,
                npUpdateAvailable,
                npError,
                npDownloading,
                npLatestVersion});
            nfMain.SelectedPage = npCheck;
            nfMain.Size = new System.Drawing.Size(434, 201);
            nfMain.TabIndex = 4;
            nfMain.Text = "navigationFrame1";
            nfMain.TransitionAnimationProperties.FrameCount = 500;
            // 
            // npCheck
            // 
            npCheck.Caption = "npCheck";
            npCheck.Controls.Add(ppDownloadingManifest);
            npCheck.Name = "npCheck";
            npCheck.Size = new System.Drawing.Size(434, 201);
            // 
            // ppDownloadingManifest
            // 
            ppDownloadingManifest.Appearance.BackColor = System.Drawing.Color.Transparent;
            ppDownloadingManifest.Appearance.Options.UseBackColor = true;
            ppDownloadingManifest.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            ppDownloadingManifest.Caption = "Checking for updates";
            ppDownloadingManifest.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            ppDownloadingManifest.Description = "";
            ppDownloadingManifest.Dock = DockStyle.Fill;
            ppDownloadingManifest.Location = new System.Drawing.Point(0, 0);
            ppDownloadingManifest.Name = "ppDownloadingManifest";
            ppDownloadingManifest.ShowDescription = false;
            ppDownloadingManifest.Size = new System.Drawing.Size(434, 201);
            ppDownloadingManifest.TabIndex = 0;
            // 
            // npUpdateAvailable
            // 
            npUpdateAvailable.Caption = "npUpdateAvailable";
            npUpdateAvailable.Controls.Add(layoutControl1);
            npUpdateAvailable.Name = "npUpdateAvailable";
            npUpdateAvailable.Size = new System.Drawing.Size(434, 201);
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomization = false;
            layoutControl1.Controls.Add(lblCurrentVersion);
            layoutControl1.Controls.Add(chkPatch);
            layoutControl1.Controls.Add(chkRelease);
            layoutControl1.Controls.Add(uicRelease);
            layoutControl1.Controls.Add(uicPatch);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Margin = new System.Windows.Forms.Padding(0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(984, 364, 450, 400);
            layoutControl1.Root = layoutControlGroup3;
            layoutControl1.Size = new System.Drawing.Size(434, 201);
            layoutControl1.TabIndex = 4;
            layoutControl1.Text = "layoutControl1";
            // 
            // lblCurrentVersion
            // 
            lblCurrentVersion.Location = new System.Drawing.Point(2, 2);
            lblCurrentVersion.Name = "lblCurrentVersion";
            lblCurrentVersion.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
            lblCurrentVersion.Size = new System.Drawing.Size(75, 18);
            lblCurrentVersion.StyleController = layoutControl1;
            lblCurrentVersion.TabIndex = 6;
            lblCurrentVersion.Text = "Current version";
            // 
            // chkPatch
            // 
            chkPatch.Location = new System.Drawing.Point(2, 110);
            chkPatch.Name = "chkPatch";
            chkPatch.Properties.Caption = "";
            chkPatch.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            chkPatch.Properties.RadioGroupIndex = 1;
            chkPatch.RightToLeft = RightToLeft.Yes;
            chkPatch.Size = new System.Drawing.Size(20, 20);
            chkPatch.StyleController = layoutControl1;
            chkPatch.TabIndex = 5;
            chkPatch.TabStop = false;
            // 
            // chkRelease
            // 
            chkRelease.Location = new System.Drawing.Point(2, 32);
            chkRelease.Name = "chkRelease";
            chkRelease.Properties.Caption = "";
            chkRelease.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            chkRelease.Properties.RadioGroupIndex = 1;
            chkRelease.RightToLeft = RightToLeft.Yes;
            chkRelease.Size = new System.Drawing.Size(20, 20);
            chkRelease.StyleController = layoutControl1;
            chkRelease.TabIndex = 4;
            chkRelease.TabStop = false;
            // 
            // uicRelease
            // 
            uicRelease.Location = new System.Drawing.Point(26, 29);
            uicRelease.Name = "uicRelease";
            uicRelease.Size = new System.Drawing.Size(406, 74);
            uicRelease.TabIndex = 2;
            // 
            // uicPatch
            // 
            uicPatch.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            uicPatch.Location = new System.Drawing.Point(26, 107);
            uicPatch.Name = "uicPatch";
            uicPatch.Size = new System.Drawing.Size(406, 92);
            uicPatch.TabIndex = 3;
            // 
            // layoutControlGroup3
            // 
            layoutControlGroup3.EnableIndentsWithoutBorders = DefaultBoolean.True;
            layoutControlGroup3.GroupBordersVisible = false;
            layoutControlGroup3.Items.AddRange(new BaseLayoutItem[] {
                emptySpaceItem5,
                layoutControlItem2,
                lciChkRelease,
                lciRelease,
                lciChkPatch,
                lciPatch});
            layoutControlGroup3.Name = "Root";
            layoutControlGroup3.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup3.Size = new System.Drawing.Size(434, 201);
            layoutControlGroup3.TextVisible = false;
            // 
            // emptySpaceItem5
            // 
            emptySpaceItem5.AllowHotTrack = false;
            emptySpaceItem5.Location = new System.Drawing.Point(79, 0);
            emptySpaceItem5.Name = "emptySpaceItem5";
            emptySpaceItem5.Size = new System.Drawing.Size(355, 27);
            emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = lblCurrentVersion;
            layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 7);
            layoutControlItem2.Size = new System.Drawing.Size(79, 27);
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // lciChkRelease
            // 
            lciChkRelease.Control = chkRelease;
            lciChkRelease.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            lciChkRelease.Location = new System.Drawing.Point(0, 27);
            lciChkRelease.Name = "lciChkRelease";
            lciChkRelease.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 5, 2);
            lciChkRelease.Size = new System.Drawing.Size(24, 78);
            lciChkRelease.TextSize = new System.Drawing.Size(0, 0);
            lciChkRelease.TextVisible = false;
            // 
            // lciRelease
            // 
            lciRelease.Control = uicRelease;
            lciRelease.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            lciRelease.Location = new System.Drawing.Point(24, 27);
            lciRelease.Name = "lciRelease";
            lciRelease.OptionsTableLayoutItem.ColumnIndex = 1;
            lciRelease.Size = new System.Drawing.Size(410, 78);
            lciRelease.TextSize = new System.Drawing.Size(0, 0);
            lciRelease.TextVisible = false;
            // 
            // lciChkPatch
            // 
            lciChkPatch.Control = chkPatch;
            lciChkPatch.Location = new System.Drawing.Point(0, 105);
            lciChkPatch.Name = "lciChkPatch";
            lciChkPatch.OptionsTableLayoutItem.RowIndex = 1;
            lciChkPatch.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 5, 2);
            lciChkPatch.Size = new System.Drawing.Size(24, 96);
            lciChkPatch.TextSize = new System.Drawing.Size(0, 0);
            lciChkPatch.TextVisible = false;
            // 
            // lciPatch
            // 
            lciPatch.Control = uicPatch;
            lciPatch.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            lciPatch.FillControlToClientArea = false;
            lciPatch.Location = new System.Drawing.Point(24, 105);
            lciPatch.Name = "lciPatch";
            lciPatch.OptionsTableLayoutItem.ColumnIndex = 1;
            lciPatch.OptionsTableLayoutItem.RowIndex = 1;
            lciPatch.Size = new System.Drawing.Size(410, 96);
            lciPatch.TextSize = new System.Drawing.Size(0, 0);
            lciPatch.TextVisible = false;
            lciPatch.TrimClientAreaToControl = false;
            // 
            // npError
            // 
            npError.Caption = "npError";
            npError.Controls.Add(lcError);
            npError.Name = "npError";
            npError.Size = new System.Drawing.Size(434, 201);
            // 
            // lcError
            // 
            lcError.AllowCustomization = false;
            lcError.Controls.Add(gtError);
            lcError.Controls.Add(hyperlinkLabelControl);
            lcError.Dock = DockStyle.Fill;
            lcError.Location = new System.Drawing.Point(0, 0);
            lcError.Margin = new System.Windows.Forms.Padding(0);
            lcError.Name = "lcError";
            lcError.Root = mainLayoutControlGroup;
            lcError.Size = new System.Drawing.Size(434, 201);
            lcError.TabIndex = 1;
            lcError.Text = "layoutControl1";
            // 
            // gtError
            // 
            gtError.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            gtError.BottomSpacing = false;
            gtError.Image = null;
            gtError.Location = new System.Drawing.Point(2, 2);
            gtError.Name = "gtError";
            gtError.Size = new System.Drawing.Size(430, 37);
            gtError.TabIndex = 8;
            gtError.Title = "Error:";
            gtError.TopSpacing = false;
            // 
            // hyperlinkLabelControl
            // 
            hyperlinkLabelControl.Cursor = Cursors.Hand;
            hyperlinkLabelControl.Location = new System.Drawing.Point(2, 43);
            hyperlinkLabelControl.Name = "hyperlinkLabelControl";
            hyperlinkLabelControl.Padding = new System.Windows.Forms.Padding(32, 20, 0, 0);
            hyperlinkLabelControl.Size = new System.Drawing.Size(161, 33);
            hyperlinkLabelControl.StyleController = lcError;
            hyperlinkLabelControl.TabIndex = 6;
            hyperlinkLabelControl.Text = "Download update manually";
            hyperlinkLabelControl.HyperlinkClick += new HyperlinkClickEventHandler(hyperlinkLabelControl_HyperlinkClick);
            // 
            // mainLayoutControlGroup
            // 
            mainLayoutControlGroup.EnableIndentsWithoutBorders = DefaultBoolean.True;
            mainLayoutControlGroup.GroupBordersVisible = false;
            mainLayoutControlGroup.Items.AddRange(new BaseLayoutItem[] {
                layoutControlItem7,
                layoutControlItem3,
                emptySpaceItem4});
            mainLayoutControlGroup.Name = "Root";
            mainLayoutControlGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            mainLayoutControlGroup.Size = new System.Drawing.Size(434, 201);
            mainLayoutControlGroup.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.Control = hyperlinkLabelControl;
            layoutControlItem7.Location = new System.Drawing.Point(0, 41);
            layoutControlItem7.Name = "layoutControlItem2";
            layoutControlItem7.Size = new System.Drawing.Size(434, 37);
            layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = gtError;
            layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(434, 41);
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // emptySpaceItem4
            // 
            emptySpaceItem4.AllowHotTrack = false;
            emptySpaceItem4.Location = new System.Drawing.Point(0, 78);
            emptySpaceItem4.Name = "emptySpaceItem4";
            emptySpaceItem4.Size = new System.Drawing.Size(434, 123);
            emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // npDownloading
            // 
            npDownloading.Caption = "npDownloading";
            npDownloading.Controls.Add(lcDownloading);
            npDownloading.Name = "npDownloading";
            npDownloading.Size = new System.Drawing.Size(434, 201);
            // 
            // lcDownloading
            // 
            lcDownloading.AllowCustomization = false;
            lcDownloading.Controls.Add(progressBar);
            lcDownloading.Controls.Add(progressPanel);
            lcDownloading.Dock = DockStyle.Fill;
            lcDownloading.Location = new System.Drawing.Point(0, 0);
            lcDownloading.Margin = new System.Windows.Forms.Padding(0);
            lcDownloading.Name = "lcDownloading";
            lcDownloading.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1250, 568, 250, 350);
            lcDownloading.Root = layoutControlGroup2;
            lcDownloading.Size = new System.Drawing.Size(434, 201);
            lcDownloading.TabIndex = 1;
            lcDownloading.Text = "layoutControl2";
            // 
            // progressBar
            // 
            progressBar.Location = new System.Drawing.Point(2, 121);
            progressBar.Name = "progressBar";
            progressBar.Properties.ShowTitle = true;
            progressBar.ShowProgressInTaskBar = true;
            progressBar.ShowToolTips = false;
            progressBar.Size = new System.Drawing.Size(430, 16);
            progressBar.StyleController = lcDownloading;
            progressBar.TabIndex = 6;
            // 
            // progressPanel
            // 
            progressPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            progressPanel.Appearance.Options.UseBackColor = true;
            progressPanel.Caption = "Downloading update";
            progressPanel.Description = "";
            progressPanel.Location = new System.Drawing.Point(2, 52);
            progressPanel.Name = "progressPanel";
            progressPanel.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            progressPanel.ShowToolTips = false;
            progressPanel.Size = new System.Drawing.Size(430, 45);
            progressPanel.StyleController = lcDownloading;
            progressPanel.TabIndex = 6;
            // 
            // layoutControlGroup2
            // 
            layoutControlGroup2.EnableIndentsWithoutBorders = DefaultBoolean.True;
            layoutControlGroup2.GroupBordersVisible = false;
            layoutControlGroup2.Items.AddRange(new BaseLayoutItem[] {
                emptySpaceItem6,
                emptySpaceItem7,
                emptySpaceItem8,
                layoutProgress,
                layoutControlItem8});
            layoutControlGroup2.Name = "Root";
            layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup2.Size = new System.Drawing.Size(434, 201);
            layoutControlGroup2.TextVisible = false;
            // 
            // emptySpaceItem6
            // 
            emptySpaceItem6.AllowHotTrack = false;
            emptySpaceItem6.Location = new System.Drawing.Point(0, 0);
            emptySpaceItem6.Name = "emptySpaceItem1";
            emptySpaceItem6.Size = new System.Drawing.Size(434, 50);
            emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem7
            // 
            emptySpaceItem7.AllowHotTrack = false;
            emptySpaceItem7.Location = new System.Drawing.Point(0, 99);
            emptySpaceItem7.MaxSize = new System.Drawing.Size(0, 20);
            emptySpaceItem7.MinSize = new System.Drawing.Size(10, 20);
            emptySpaceItem7.Name = "emptySpaceItem3";
            emptySpaceItem7.Size = new System.Drawing.Size(434, 20);
            emptySpaceItem7.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem8
            // 
            emptySpaceItem8.AllowHotTrack = false;
            emptySpaceItem8.Location = new System.Drawing.Point(0, 139);
            emptySpaceItem8.Name = "emptySpaceItem4";
            emptySpaceItem8.Size = new System.Drawing.Size(434, 62);
            emptySpaceItem8.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutProgress
            // 
            layoutProgress.Control = progressBar;
            layoutProgress.Location = new System.Drawing.Point(0, 119);
            layoutProgress.MaxSize = new System.Drawing.Size(0, 20);
            layoutProgress.MinSize = new System.Drawing.Size(54, 20);
            layoutProgress.Name = "layoutProgress";
            layoutProgress.Size = new System.Drawing.Size(434, 20);
            layoutProgress.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutProgress.TextSize = new System.Drawing.Size(0, 0);
            layoutProgress.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            layoutControlItem8.Control = progressPanel;
            layoutControlItem8.CustomizationFormText = "layoutControlItem1";
            layoutControlItem8.Location = new System.Drawing.Point(0, 50);
            layoutControlItem8.MaxSize = new System.Drawing.Size(0, 49);
            layoutControlItem8.MinSize = new System.Drawing.Size(54, 49);
            layoutControlItem8.Name = "layoutControlItem3";
            layoutControlItem8.Size = new System.Drawing.Size(434, 49);
            layoutControlItem8.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem8.Text = "layoutControlItem1";
            layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem8.TextVisible = false;
            // 
            // npLatestVersion
            // 
            npLatestVersion.Caption = "npLatestVersion";
            npLatestVersion.Controls.Add(lcNoUpdatesAvailable);
            npLatestVersion.Name = "npLatestVersion";
            npLatestVersion.Size = new System.Drawing.Size(434, 201);
            // 
            // lcNoUpdatesAvailable
            // 
            lcNoUpdatesAvailable.AllowCustomization = false;
            lcNoUpdatesAvailable.Dock = DockStyle.Fill;
            lcNoUpdatesAvailable.Location = new System.Drawing.Point(0, 0);
            lcNoUpdatesAvailable.Margin = new System.Windows.Forms.Padding(0);
            lcNoUpdatesAvailable.Name = "lcNoUpdatesAvailable";
            lcNoUpdatesAvailable.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(892, 295, 250, 350);
            lcNoUpdatesAvailable.OptionsView.UseParentAutoScaleFactor = true;
            lcNoUpdatesAvailable.Root = lcgUpdateInfo;
            lcNoUpdatesAvailable.Size = new System.Drawing.Size(434, 201);
            lcNoUpdatesAvailable.TabIndex = 2;
            lcNoUpdatesAvailable.Text = "layoutControl1";
            // 
            // lcgUpdateInfo
            // 
            lcgUpdateInfo.EnableIndentsWithoutBorders = DefaultBoolean.True;
            lcgUpdateInfo.GroupBordersVisible = false;
            lcgUpdateInfo.Items.AddRange(new BaseLayoutItem[] {
                lblHeader,
                emptySpaceItem2,
                emptySpaceItem3});
            lcgUpdateInfo.Name = "lcgUpdateInfo";
            lcgUpdateInfo.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            lcgUpdateInfo.Size = new System.Drawing.Size(434, 201);
            lcgUpdateInfo.TextVisible = false;
            // 
            // lblHeader
            // 
            lblHeader.AllowHotTrack = false;
            lblHeader.AppearanceItemCaption.FontSizeDelta = 4;
            lblHeader.AppearanceItemCaption.Options.UseFont = true;
            lblHeader.Location = new System.Drawing.Point(0, 81);
            lblHeader.MaxSize = new System.Drawing.Size(0, 36);
            lblHeader.MinSize = new System.Drawing.Size(54, 36);
            lblHeader.Name = "lblHeader";
            lblHeader.Size = new System.Drawing.Size(434, 36);
            lblHeader.SizeConstraintsType = SizeConstraintsType.Custom;
            lblHeader.Text = "You are running the latest version";
            lblHeader.TextSize = new System.Drawing.Size(240, 19);
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new System.Drawing.Point(0, 117);
            emptySpaceItem2.Name = "emptySpaceItem1";
            emptySpaceItem2.Size = new System.Drawing.Size(434, 84);
            emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            emptySpaceItem3.AllowHotTrack = false;
            emptySpaceItem3.Location = new System.Drawing.Point(0, 0);
            emptySpaceItem3.Name = "emptySpaceItem2";
            emptySpaceItem3.Size = new System.Drawing.Size(434, 81);
            emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
                layoutControlItem1,
                layoutControlItem4,
                emptySpaceItem1,
                lciBtnUpdate,
                lcSupport});
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Size = new System.Drawing.Size(458, 288);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = nfMain;
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(438, 205);
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = btnCancel;
            layoutControlItem4.Location = new System.Drawing.Point(359, 242);
            layoutControlItem4.MaxSize = new System.Drawing.Size(79, 26);
            layoutControlItem4.MinSize = new System.Drawing.Size(79, 26);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new System.Drawing.Size(79, 26);
            layoutControlItem4.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(0, 242);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(279, 26);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciBtnUpdate
            // 
            lciBtnUpdate.Control = btnUpdate;
            lciBtnUpdate.Location = new System.Drawing.Point(279, 242);
            lciBtnUpdate.MaxSize = new System.Drawing.Size(80, 26);
            lciBtnUpdate.MinSize = new System.Drawing.Size(80, 26);
            lciBtnUpdate.Name = "lciBtnUpdate";
            lciBtnUpdate.Size = new System.Drawing.Size(80, 26);
            lciBtnUpdate.SizeConstraintsType = SizeConstraintsType.Custom;
            lciBtnUpdate.TextSize = new System.Drawing.Size(0, 0);
            lciBtnUpdate.TextVisible = false;
            lciBtnUpdate.Visibility = LayoutVisibility.Never;
            // 
            // lcSupport
            // 
            lcSupport.Control = lblSupport;
            lcSupport.Location = new System.Drawing.Point(0, 205);
            lcSupport.Name = "lcSupport";
            lcSupport.Padding = new DevExpress.XtraLayout.Utils.Padding(22, 2, 12, 12);
            lcSupport.Size = new System.Drawing.Size(438, 37);
            lcSupport.Text = " ";
            lcSupport.TextSize = new System.Drawing.Size(3, 13);
            lcSupport.Visibility = LayoutVisibility.Never;
            // 
            // UpdaterForm
            // 
            AcceptButton = btnUpdate;
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(458, 288);
            Controls.Add(lcMain);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            IconOptions.ShowIcon = false;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "UpdaterForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Manage updates";
            FormClosing += new FormClosingEventHandler(UpdaterForm_FormClosing);
            Load += new EventHandler(UpdaterForm_Load);
            ((System.ComponentModel.ISupportInitialize)lcMain).EndInit();
            lcMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)nfMain).EndInit();
            nfMain.ResumeLayout(false);
            npCheck.ResumeLayout(false);
            npUpdateAvailable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)chkPatch.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkRelease.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup3).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem5).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciChkRelease).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciRelease).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciChkPatch).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciPatch).EndInit();
            npError.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)lcError).EndInit();
            lcError.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)mainLayoutControlGroup).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem7).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem4).EndInit();
            npDownloading.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)lcDownloading).EndInit();
            lcDownloading.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)progressBar.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem6).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem7).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem8).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutProgress).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem8).EndInit();
            npLatestVersion.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)lcNoUpdatesAvailable).EndInit();
            ((System.ComponentModel.ISupportInitialize)lcgUpdateInfo).EndInit();
            ((System.ComponentModel.ISupportInitialize)lblHeader).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciBtnUpdate).EndInit();
            ((System.ComponentModel.ISupportInitialize)lcSupport).EndInit();
            ResumeLayout(false);
        }
    }
}
