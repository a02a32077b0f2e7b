/*
 * A modal wizard that checks a product's update manifest on a worker thread, offers a newer
 * version, downloads its installer to the temp folder and launches it as the form closes. Static
 * entry points first take a named mutex so only one check for the product runs at a time, then
 * build the form either from the entry assembly's title and app settings or from a supplied
 * IProductInfo. Each step swaps a single page into pnlMain, and the asynchronous delegate
 * callbacks move back to the UI thread before changing pages. m_pendingOperation tracks the
 * running background call so closing can offer cancellation, and m_applyUpdate carries the
 * installer launch into OnClosing. Updater options are loaded on load or during the start-up check
 * and written back in OnClosed.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Metro;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Properties;
using SelsaRen.Common.Settings;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.UpdaterService.UI
{
    /// <summary>
    /// A wizard to check if a new version is available and do the update process interactively.
    /// </summary>
    public partial class AutoUpdateWizard : MetroForm
    {
        private enum UpdateStatus
        {
            NewVersionIsAvailable,
            Cancelled,
            Completed
        }

        /// <summary>
        /// Matches the signature of DownloadInstaller, which takes the target path and returns the
        /// final path, so the download can run through BeginInvoke and its result be read in
        /// OnInstallerDownloaded.
        /// </summary>
        private delegate string AsyncMethodCaller(string text);

        /// <summary>
        /// Wraps a named system mutex so that a using block holds it for the length of one update
        /// check. A second process using the same name gets false from Lock instead of waiting.
        /// </summary>
        private class MutexLock : IDisposable
        {
            private readonly string m_mutexName;
            private bool m_locked;
            /// <summary>
            /// Null until Lock runs, and null again after Dispose.
            /// </summary>
            private Mutex m_mutex;

            public MutexLock(string mutexName)
            {
                m_mutexName = mutexName;
            }

            /// <summary>
            /// Releases the mutex only when this instance actually became its owner, because
            /// releasing a mutex the thread does not own would throw. The handle is disposed either
            /// way.
            /// </summary>
            public void Dispose()
            {
                if (m_mutex != null)
                {
                    if (m_locked)
                    {
                        m_mutex.ReleaseMutex();
                    }

                    m_mutex.Dispose();
                    m_mutex = null;
                }
            }

            /// <summary>
            /// Each instance may lock only once; a second call while the mutex object exists
            /// throws.
            /// </summary>
            public bool Lock()
            {
                if (m_mutex != null)
                {
                    throw new InvalidOperationException();
                }

                bool createdNew;
                // Asks for initial ownership, but ownership is granted only when this call created
                // the mutex. If it already existed, for example because another check is open,
                // createdNew is false and the lock counts as failed without waiting.
                m_mutex = new Mutex(true, m_mutexName, out createdNew);
                m_locked = createdNew;
                return m_locked;
            }
        }

        internal const string DownloadPageUrl = "http://www.updates.example/downloads.asp";
        /// <summary>
        /// Optional override for EntryAssembly; it stays null unless a host sets it.
        /// </summary>
        private static Assembly s_entryAssembly;
        private readonly string m_displayName;
        private readonly bool m_forAddin;
        /// <summary>
        /// Set by OnCompletedPageSelection when the user chooses to update. OnClosing runs it and
        /// clears it, so the installer starts as part of closing the form.
        /// </summary>
        private MethodInvoker m_applyUpdate;
        private UserControl m_currentPage;
        private string m_displayVersion;
        private string m_downloadPath;
        private string m_eulaFile;
        private string m_manifestLocation;
        /// <summary>
        /// Non-null while a manifest check or an installer download runs on a worker thread.
        /// OnClosing uses it to decide whether to ask about cancelling.
        /// </summary>
        private IAsyncResult m_pendingOperation;
        private AppUpdaterEx m_updater;
        private UpdaterOptions m_updaterOptions;
        private Version m_version;

        /// <summary>
        /// Used by the main-application entry points. When readAssemblyAttributes is true the title
        /// comes from the entry assembly, and the remaining settings are read later in OnLoad or
        /// CheckUpdateAtStartup.
        /// </summary>
        private AutoUpdateWizard(bool readAssemblyAttributes)
        {
            InitializeComponent();

            StartPosition = FormStartPosition.CenterParent;
            m_currentPage = null;
            m_pendingOperation = null;

            // Determine our display name from our assembly.
            if (readAssemblyAttributes)
            {
                object[] attributes = EntryAssembly.GetCustomAttributes(typeof (AssemblyTitleAttribute), false);
                // If several title attributes are returned, the last one wins.
                foreach (object attrib in attributes)
                {
                    if (attrib is AssemblyTitleAttribute)
                    {
                        m_displayName = ((AssemblyTitleAttribute) attrib).Title;
                    }
                }
                // Without a title there is nothing to name the product or the window with, so
                // construction fails.
                if (m_displayName == null)
                {
                    throw new ApplicationException("Cannot determine assembly Title.");
                }
                Text = string.Format("{0} update", m_displayName);
            }
        }

        /// <summary>
        /// Chains to the false overload so no assembly attributes are read; everything comes from
        /// productInfo instead. Because m_updater is already set here, OnLoad takes its add-in
        /// branch, and LoadAppConfigSettings returns early for this form.
        /// </summary>
        private AutoUpdateWizard(IProductInfo productInfo) : this(false)
        {
            m_displayName = productInfo.ProductName;
            m_version = productInfo.Version;
            m_displayVersion = m_version.ToString();
            m_updater = new AppUpdaterEx();
            m_manifestLocation = productInfo.UpdateManifestLocation;

            m_forAddin = true;
            Text = string.Format("{0} update", m_displayName);
        }

        /// <summary>
        /// Falls back to Assembly.GetEntryAssembly when no host has set an override.
        /// </summary>
        public static Assembly EntryAssembly
        {
            get
            {
                if (s_entryAssembly != null)
                {
                    return s_entryAssembly;
                }

                return Assembly.GetEntryAssembly();
            }
            set { s_entryAssembly = value; }
        }

        /// <summary>
        /// Add-in forms keep their start-up choice in a file named after their own display name,
        /// and the main application in one named after the product. Both files sit in the shared
        /// updater settings directory, for example "Foo.options".
        /// </summary>
        private string ApplicationOptionsFile
        {
            get
            {
                if (m_forAddin)
                {
                    return Path.Combine(CommonSettings.UpdaterSettingsDirectory, m_displayName + ".options");
                }

                return Path.Combine(CommonSettings.UpdaterSettingsDirectory, ProductInfo.Instance.ProductName + ".options");
            }
        }

        /// <summary>
        /// Built from the host product name in upper case, not from an add-in's IProductInfo. Every
        /// entry point in this class, and every process of the same product, therefore competes for
        /// the same mutex.
        /// </summary>
        private static string MutexName
        {
            get { return string.Format("Update {0}", ProductInfo.Instance.ProductName.ToUpper()); }
        }

        /// <summary>
        /// Seeds CheckAtStart when the options are loaded, and reports the user's choice back
        /// through the ref overloads.
        /// </summary>
        public bool ShowOnStartup { get; set; }

        /// <summary>
        /// Checks if a new version is available by looking at the update manifest file 
        /// pointed to by the config file.
        /// </summary>
        public static void CheckForUpdates(IWin32Window parentForm)
        {
            // Interactive check started by the user. If Lock throws, its message is shown and then
            // the generic failure message as well, because locked stays false.
            using (var singleAppInstance = new MutexLock(MutexName))
            {
                bool locked = false;

                try
                {
                    locked = singleAppInstance.Lock();
                }
                catch (Exception exception)
                {
                    MetroMessage.Warning(string.Format("Check for updates failed: {0}", exception.Message), MessageBoxButtons.OK);
                }

                if (!locked)
                {
                    MetroMessage.Warning("Check for updates failed.", MessageBoxButtons.OK);
                    return;
                }

                // Always cleanup download folder to remove previously downloaded files.
                FileUtility.DeleteDirectoryFull(AppUpdaterEx.DefaultDownloadDirectory);

                // Stale installers from earlier downloads were removed just above, before the form
                // opens. The form reads its settings and starts the manifest check in OnLoad.
                using (var auw = new AutoUpdateWizard(true))
                {
                    auw.ShowInTaskbar = parentForm == null;

                    // An OK result means the installer has been started, so the host application
                    // is asked to exit.
                    if (auw.ShowDialog(parentForm) == DialogResult.OK)
                    {
                        // Close closing application

                        CancelEventArgs e = new CancelEventArgs();
                        e.Cancel = false;
                        
                        // Application.Exit sets e.Cancel when a form refuses to close. In that
                        // case only the current thread's message loop is ended, through
                        // ExitThread.
                        Application.Exit(e);

                        // If application do not closed before return it means
                        // application hangs somewhere and we close it

                        if (e.Cancel)
                        {
                            Application.ExitThread();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Auto update wizard checks if a new version is available by looking at the update 
        /// manifest file pointed to by the config file.  It only opens the wizard form if 
        /// a new version exist and close itself if anything else is encountered.
        /// </summary>
        public static void CheckForUpdatesAtStart()
        {
            // Only one instance of the app can run, if we can't determine the state 
            // of the mutex object for any reason, abort.
            using (var singleAppInstance = new MutexLock(MutexName))
            {
                bool locked = false;
                try
                {
                    locked = singleAppInstance.Lock();
                }
                catch
                {
                }
                // Silent variant: a failed or throwing lock simply skips the check, with no
                // message.
                if (!locked)
                {
                    return;
                }

                // Always cleanup download folder to remove previously downloaded files.
                FileUtility.DeleteDirectoryFull(AppUpdaterEx.DefaultDownloadDirectory);

                using (AutoUpdateWizard auw = new AutoUpdateWizard(true))
                {
                    auw.ShowInTaskbar = true;
                    // CheckUpdateAtStartup runs the manifest check synchronously before the form
                    // is shown. The wizard therefore appears only when start-up checks are enabled
                    // and a newer version exists. OnLoad then finds m_updater set and goes
                    // straight to the new-version page.
                    if (auw.CheckUpdateAtStartup() && auw.ShowDialog() == DialogResult.OK)
                    {
                        // Ends the process immediately once the installer has been launched,
                        // without running the normal application exit path.
                        Environment.Exit(0);
                    }
                }
            }
        }

        /// <summary>
        /// Auto update wizard checks if a new version is available by looking at the update 
        /// manifest file pointed to by the config file.  It only opens the wizard form if 
        /// a new version exist and close itself if anything else is encountered.
        /// </summary>
        public static void CheckForUpdatesForAddinsAtStart(IWin32Window parent, Icon icon, IProductInfo productInfo)
        {
            // Only one instance of the app can run, if we can't determine the state 
            // of the mutex object for any reason, abort.
            using (var singleAppInstance = new MutexLock(MutexName))
            {
                bool locked = false;
                try
                {
                    locked = singleAppInstance.Lock();
                }
                catch
                {
                }
                if (!locked)
                {
                    return;
                }

                // The add-in variants neither clear the shared download folder nor read app
                // settings; the product information comes from the caller.
                using (AutoUpdateWizard auw = new AutoUpdateWizard(productInfo))
                {
                    auw.Icon = icon;
                    auw.ShowInTaskbar = parent == null;
                    auw.StartPosition = FormStartPosition.CenterScreen;
                    // If the start-up check finds a newer version the form opens. Its OnLoad then
                    // reloads the settings and checks the manifest again through the add-in
                    // branch.
                    if (auw.CheckUpdateAtStartup())
                    {
                        auw.ShowDialog(parent);
                    }
                }
            }
        }

        public static void CheckForUpdatesForAddinsAtStart(IWin32Window parent, Icon icon, IProductInfo productInfo, ref bool showOnStartup)
        {
            // Only one instance of the app can run, if we can't determine the state 
            // of the mutex object for any reason, abort.
            using (var singleAppInstance = new MutexLock(MutexName))
            {
                bool locked = false;
                try
                {
                    locked = singleAppInstance.Lock();
                }
                catch
                {
                }

                // Returns before creating the form when the caller has disabled start-up checks,
                // leaving showOnStartup unchanged. The mutex is still released by the using block.
                if (!locked || !showOnStartup)
                {
                    return;
                }

                using (AutoUpdateWizard auw = new AutoUpdateWizard(productInfo))
                {
                    auw.Icon = icon;
                    auw.ShowInTaskbar = parent == null;
                    auw.StartPosition = FormStartPosition.CenterScreen;
                    // ShowOnStartup becomes CheckAtStart in LoadUpdaterSettings, unless the
                    // per-product options file overrides it.
                    auw.ShowOnStartup = showOnStartup;
                    if (auw.CheckUpdateAtStartup())
                    {
                        auw.ShowDialog(parent);
                    }
                    // Copies back any change the user made, even when no new version was found and
                    // the form never opened.
                    showOnStartup = auw.ShowOnStartup;
                }
            }
        }

        /// <summary>
        /// Interactive add-in check: the form always opens, and lock failures are reported in a
        /// plain message box captioned with the product name.
        /// </summary>
        public static void CheckUpdatesForAddin(IWin32Window parent, Icon icon, IProductInfo productInfo)
        {
            using (var singleAppInstance = new MutexLock(MutexName))
            {
                bool locked = false;

                try
                {
                    locked = singleAppInstance.Lock();
                }
                catch (Exception exception)
                {
                    MessageBox.Show(string.Format("Check for updates failed: {0}", exception.Message),
                                    productInfo.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                if (!locked)
                {
                    MessageBox.Show("Check for updates failed.", productInfo.ProductName, MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                    return;
                }

                using (AutoUpdateWizard auw = new AutoUpdateWizard(productInfo))
                {
                    auw.Icon = icon;
                    auw.ShowInTaskbar = parent == null;
                    auw.StartPosition = FormStartPosition.CenterScreen;
                    auw.ShowDialog(parent);
                }
            }
        }

        public static void CheckUpdatesForAddin(IWin32Window parent, Icon icon, IProductInfo productInfo, ref bool showOnStartup)
        {
            using (var singleAppInstance = new MutexLock(MutexName))
            {
                bool locked = false;

                try
                {
                    locked = singleAppInstance.Lock();
                }
                catch (Exception exception)
                {
                    MessageBox.Show(string.Format("Check for updates failed: {0}", exception.Message),
                                    productInfo.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                if (!locked)
                {
                    MessageBox.Show("Check for updates failed.", productInfo.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                using (AutoUpdateWizard auw = new AutoUpdateWizard(productInfo))
                {
                    auw.Icon = icon;
                    auw.ShowInTaskbar = parent == null;
                    auw.StartPosition = FormStartPosition.CenterScreen;
                    auw.ShowOnStartup = showOnStartup;
                    auw.ShowDialog(parent);
                    // Written back after the dialog closes, so the caller can persist any start-up
                    // choice changed in the options dialog.
                    showOnStartup = auw.ShowOnStartup;
                }
            }
        }

        /// <summary>
        /// Persists the options after the form has closed. The full options go to the shared
        /// updater settings file, and only CheckAtStart goes to the per-product file. Write
        /// failures are swallowed so closing never fails on them, and nothing is written if the
        /// options were never loaded.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            if (m_updaterOptions != null)
            {
                try
                {
                    // Store current application configuration
                    TypeToXmlSerializer.Serialize(m_updaterOptions, CommonSettings.UpdaterSettingsFile);
                }
                catch
                {
                }

                try
                {
                    // Store current application configuration
                    UpdaterAppOptions updaterAppOptions = new UpdaterAppOptions();
                    updaterAppOptions.CheckAtStart = m_updaterOptions.CheckAtStart;

                    TypeToXmlSerializer.Serialize(updaterAppOptions, ApplicationOptionsFile);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Has two jobs: while a background operation runs, ask whether to abandon it; otherwise,
        /// run the installer launch queued in m_applyUpdate.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            bool closeIssued = false;

            if (m_pendingOperation != null)
            {
                // Any answer other than Yes, including Cancel, keeps the form open and the
                // operation running.
                if (MetroMessage.Question(GuiStrings.CancelDownload, 
                    MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
                {
                    e.Cancel = true;
                    return;
                }

                // Cancels only a download that is still in progress. CancelForm is shown with the
                // pending result in either case.
                if (!m_pendingOperation.IsCompleted)
                {
                    m_updater.CancelDownload();
                }

                CancelForm.ShowDialog(this, m_pendingOperation);
                closeIssued = true;
            }

            // When an operation was abandoned, the queued installer launch is dropped, so closing
            // after a cancel never runs an installer.
            if (closeIssued)
            {
                m_applyUpdate = null;
                return;
            }

            if (m_applyUpdate != null)
            {
                // The field is cleared before the call. If the launch throws and closing is
                // cancelled, a later close does not try the launch again.
                MethodInvoker appUpdate = m_applyUpdate;
                m_applyUpdate = null;
                try
                {
                    appUpdate();
                }
                catch (Exception ex)
                {
                    // ApplyDownloadedInstaller has already warned the user and rethrown. Keeping
                    // the form open lets it show the error page instead of closing.
                    e.Cancel = true;
                    ShowError(ex);
                }
            }
        }

        /// <summary>
        /// Replaces the caption help button's default help-cursor mode with the product help topic.
        /// Setting Cancel stops Windows Forms from entering that mode.
        /// </summary>
        protected override void OnHelpButtonClicked(CancelEventArgs e)
        {
            if (!e.Cancel)
            {
                ShowHelpTopic();
                e.Cancel = true;
            }
            base.OnHelpButtonClicked(e);
        }

        /// <summary>
        /// F1 shows the same topic, and marking the event handled stops the request from going to
        /// the parent.
        /// </summary>
        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            ShowHelpTopic();
            hevent.Handled = true;
            base.OnHelpRequested(hevent);
        }

        /// <summary>
        /// Picks the start path by how the form was built. A null m_updater means the
        /// main-application constructor with no prior check, so settings are loaded and the
        /// manifest is downloaded. Add-in forms always reload settings and download again.
        /// Otherwise a start-up check has already run, and the new-version page is shown directly.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (m_updater == null)
            {
                LoadUpdaterSettings();

                // Load .config settings
                try
                {
                    LoadAppConfigSettings();
                }
                catch (Exception ex)
                {
                    // For example, a missing manifest location ends the wizard after the exception
                    // is reported.
                    MetroMessage.Exception(ex);
                    Close();
                    return;
                }

                DownloadManifest();
            }
            else if (m_forAddin)
            {
                LoadUpdaterSettings();
                DownloadManifest();
            }
            else
            {
                ShowNewVersionPage();
            }

            btnNext.Select();

            // Setting Checked raises chkCheckForUpdatesAtStartup_CheckedChanged, which writes back
            // into m_updaterOptions, so the options must be loaded before this line.
            chkCheckForUpdatesAtStartup.Checked = m_updaterOptions.CheckAtStart;
        }
        
        /// <summary>
        /// Runs the downloaded installer
        /// </summary>
        private void ApplyDownloadedInstaller()
        {
            try
            {
                // Passes "/autoupdate" to the downloaded installer. The OK dialog result tells the
                // static entry points that the host should exit.
                Process.Start(m_downloadPath, "/autoupdate");
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                DialogResult = DialogResult.Cancel;
                MetroMessage.Warning(string.Format("Can't start file '{0}'\r\n\r\n{1}", m_downloadPath, ex.Message),
                    MessageBoxButtons.OK);
                // Rethrown so that OnClosing cancels the close and shows the error page.
                throw;
            }
        }
        
        /// <summary>
        /// Removes and re-adds the current page in pnlMain, then reapplies docking, colour,
        /// position and theme so the page lays out at the new size. With no page there is nothing
        /// to do.
        /// </summary>
        private void AutoUpdateWizard_Resize(object sender, EventArgs e)
        {
            if (m_currentPage == null) return;
            m_currentPage.Dock = DockStyle.None;

            pnlMain.Controls.Remove(m_currentPage);
            pnlMain.Controls.Add(m_currentPage);

            m_currentPage.BackColor = Color.White;
            m_currentPage.Dock = DockStyle.Fill;
            m_currentPage.Location = new Point(0, 0);
            m_currentPage.TabIndex = 1;
            MetroBase.SetTheme(m_currentPage);
        }

        #region User Controls Events
        
        /// <summary>
        /// Acts only while the new-version page is shown, so a click on any other page does
        /// nothing.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            var nvp = m_currentPage as NewVersionPage;
            if (nvp == null) return;

            DownloadUpdate();
        }

        /// <summary>
        /// On OK, the dialog's options replace the current ones, and both the start-up flag and the
        /// check box are synced to them. When an updater exists and the proxy changed, the user is
        /// told the new proxy applies to the next update.
        /// </summary>
        private void btnOptions_Click(object sender, EventArgs e)
        {
            using (UpdaterOptionsForm updaterOptionsForm = new UpdaterOptionsForm(this, m_forAddin))
            {
                updaterOptionsForm.Icon = Icon;
                updaterOptionsForm.CurrentOptions = m_updaterOptions;
                if (DialogResult.OK == updaterOptionsForm.ShowDialog(this))
                {
                    m_updaterOptions = updaterOptionsForm.CurrentOptions;
                    ShowOnStartup = m_updaterOptions.CheckAtStart;
                    chkCheckForUpdatesAtStartup.Checked = m_updaterOptions.CheckAtStart;

                    if (m_updater != null && updaterOptionsForm.IsProxyModified)
                    {
                        MetroMessage.Info("Proxy settings were modified and will be used during the next update");
                    }
                }
            }
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Runs on a thread-pool thread through BeginInvoke in DownloadManifest. It builds a fresh
        /// updater with the current options, and any exception it throws is rethrown by EndInvoke
        /// in OnManifestDownloaded.
        /// </summary>
        private void CheckForUpdates()
        {
            m_updater = new AppUpdaterEx();
            m_updater.Options = m_updaterOptions;

            m_updater.CheckForUpdates(m_manifestLocation, m_version.ToString());
        }

        /// <summary>
        /// Synchronous, silent check used before the form is shown. It returns false without
        /// contacting the manifest when start-up checks are off. Any error is logged at info level
        /// and also yields false, so failures never open the wizard.
        /// </summary>
        private bool CheckUpdateAtStartup()
        {
            try
            {
                LoadUpdaterSettings();
                if (!m_updaterOptions.CheckAtStart)
                {
                    return false;
                }

                LoadAppConfigSettings();
                
                m_updater = new AppUpdaterEx();
                m_updater.Options = m_updaterOptions;
                return m_updater.CheckForUpdates(m_manifestLocation, m_version.ToString());
            }
            catch (Exception exception)
            {
                Logger.Info("Error checking for updates. {0}", exception);
            }

            return false;
        }

        /// <summary>
        /// Starts checking for updates using the wizard's background worker thread
        /// </summary>
        private void DownloadManifest()
        {
            try
            {
                btnNext.Visible = false;
                ShowManifestLoadingPage();

                // Check for updates in a new thread
                var checkInvoker = new MethodInvoker(CheckForUpdates);
                // BeginInvoke returns at once. OnManifestDownloaded runs on the worker thread when
                // the check ends, and meanwhile m_pendingOperation lets OnClosing offer
                // cancellation.
                m_pendingOperation = checkInvoker.BeginInvoke(OnManifestDownloaded, null);
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        /// <summary>
        /// Starts downloading the installer response package using background worker thread
        /// </summary>
        private void DownloadUpdate()
        {
            // Show the download progress
            string installerFileName = Path.GetFileName(m_updater.ManifestDetails.InstallerFilesList[0].Name);
            // Only the first installer entry is used, and only its file name. A manifest entry
            // such as "dir/setup.exe" is therefore saved as "setup.exe" in the user's temp folder.
            if (string.IsNullOrEmpty(installerFileName))
            {
                ShowError(new InvalidDataException("The update manifest does not specify a valid installer file name."));
                return;
            }

            m_downloadPath = Path.Combine(Path.GetTempPath(), installerFileName);
            // A leftover file with the same name is removed before the download writes over it.
            if (File.Exists(m_downloadPath))
            {
                File.Delete(m_downloadPath);
            }

            btnNext.Visible = false;
            var progressPage = new ProgressPage(m_updater);
            ShowPage(progressPage);

            try
            {
                // Download the update
                var download = new AsyncMethodCaller(m_updater.DownloadInstaller);
                // The callback receives the path returned by DownloadInstaller, which replaces
                // m_downloadPath.
                m_pendingOperation = download.BeginInvoke(m_downloadPath, OnInstallerDownloaded, null);
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        /// <summary>
        /// Loads the app.config application
        /// </summary>
        private void LoadAppConfigSettings()
        {
            // Add-in forms get their manifest location and version from IProductInfo in the
            // constructor, so nothing is read here.
            if (m_forAddin)
            {
                return;
            }

            // Load manifest location from app.config settings
            m_manifestLocation = ProductInfo.Instance.UpdateManifestLocation;
            if (string.IsNullOrEmpty(m_manifestLocation))
            {
                throw new ApplicationException("Unable to determine manifest file location.\nPleace check '.config' file settings.");
            }

            // Fetch current version and set in the label
            m_version = ProductInfo.Instance.Version;
            // m_version is used for the version comparison, and m_displayVersion only for display.
            m_displayVersion = ProductInfo.Instance.FormatVersion;
        }

        /// <summary>
        /// Loads the updater options
        /// </summary>
        private void LoadUpdaterSettings()
        {
            // Load application settings
            if (File.Exists(CommonSettings.UpdaterSettingsFile))
            {
                // Precedence for CheckAtStart, from lowest to highest: defaults, the shared
                // settings file, ShowOnStartup, then the per-product options file. For example,
                // with ShowOnStartup false and a product file holding true, the result is true.
                try
                {
                    m_updaterOptions = TypeToXmlSerializer.Deserialize<UpdaterOptions>(CommonSettings.UpdaterSettingsFile);
                    // Deserialized options take ShowOnStartup as their start-up flag, overriding
                    // the value stored in the shared file.
                    m_updaterOptions.CheckAtStart = ShowOnStartup;
                }
                catch (Exception)
                {
                    // Ignore bad file
                }
            }

            // Intialize to defaults
            if (m_updaterOptions == null)
            {
                // Reached when the shared file is missing or unreadable.
                m_updaterOptions = new UpdaterOptions();
                m_updaterOptions.CheckAtStart = ShowOnStartup;
            }

            if (File.Exists(ApplicationOptionsFile))
            {
                try
                {
                    UpdaterAppOptions updaterAppOptions = TypeToXmlSerializer.Deserialize<UpdaterAppOptions>(ApplicationOptionsFile);
                    // The per-product file has the last word on CheckAtStart; if it is unreadable,
                    // the earlier value stays.
                    m_updaterOptions.CheckAtStart = updaterAppOptions.CheckAtStart;
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Callback from CompletedPage. Queueing the launch and then closing lets OnClosing run the
        /// installer as the form shuts.
        /// </summary>
        private void OnCompletedPageSelection(bool doUpdate)
        {
            if (doUpdate)
            {
                m_applyUpdate = ApplyDownloadedInstaller;
            }
            else
            {
                m_applyUpdate = null;
            }

            Close();
        }

        //
        // Async operation callbacks
        //

        private void OnInstallerDownloaded(IAsyncResult ar)
        {
            // Check for cross-thread invoke
            if (InvokeRequired)
            {
                // The callback arrives on the worker thread, so it reposts itself to the UI thread
                // before touching any controls.
                BeginInvoke(new AsyncCallback(OnInstallerDownloaded), new object[] {ar});
                return;
            }

            try
            {
                // Get original delegate and retrieve results
                var ac = (AsyncMethodCaller) ((AsyncResult) ar).AsyncDelegate;
                // EndInvoke rethrows here any exception raised by DownloadInstaller.
                m_downloadPath = ac.EndInvoke(ar);

                // Cleared before closing so that OnClosing does not treat the finished download as
                // pending and ask to cancel it.
                m_pendingOperation = null;
                OnCompletedPageSelection(true);
            }
            catch (AbortByUserException)
            {
                // Aborted by user
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
            finally
            {
                // Cleared on every outcome, including a user abort, which leaves the current page
                // as it is.
                m_pendingOperation = null;
            }
        }

        private void OnManifestDownloaded(IAsyncResult ar)
        {
            // Check for cross-thread invoke
            if (InvokeRequired)
            {
                // If the form's handle does not exist, for example after the form has closed,
                // BeginInvoke cannot be used and the result is dropped.
                if (IsHandleCreated)
                {
                    BeginInvoke(new AsyncCallback(OnManifestDownloaded), new object[] {ar});
                }
                return;
            }

            try
            {
                var invoker = (MethodInvoker) ((AsyncResult) ar).AsyncDelegate;
                // Rethrows any exception raised by CheckForUpdates on the worker thread.
                invoker.EndInvoke(ar);

                // Is new version available?
                var serverDetails = new Version(m_updater.ManifestDetails.AvailableVersion );
                if (serverDetails.CompareTo(m_version) > 0)
                {
                    ShowNewVersionPage();
                }
                else
                {
                    ShowNoUpdatesPage();
                }
            }
            catch (Exception ex)
            {
                // Do not display 404 error
                var we = ex as WebException;
                // A 404 from the manifest request is shown as the no-updates page instead of an
                // error. Every other failure goes to the error page.
                if (we != null && we.Response is HttpWebResponse)
                {
                    if (((HttpWebResponse) we.Response).StatusCode == HttpStatusCode.NotFound)
                    {
                        ShowNoUpdatesPage();
                        return;
                    }
                }

                ShowError(ex);
            }
            finally
            {
                m_pendingOperation = null;
            }
        }

        /// <summary>
        /// The form owns its pages, so removing one also disposes it.
        /// </summary>
        private void RemoveCurrentPage()
        {
            if (m_currentPage != null)
            {
                pnlMain.Controls.Remove(m_currentPage);
                m_currentPage.Dispose();
                m_currentPage = null;
            }
        }

        /// <summary>
        /// Updates its UI to show update has been completed successfully.  It shows a summary of 
        /// new version's updated features.
        /// </summary>
        private void ShowCompletedPage()
        {
            // Only the options button stays visible; the page's own choices drive
            // OnCompletedPageSelection.
            btnCancel.Visible = false;
            btnNext.Visible = false;
            btnOptions.Visible = true;
            
            string path = m_downloadPath;
            // Long paths keep their last 51 characters behind "...". For example, a 60-character
            // path becomes "..." followed by characters 9 to 59.
            if (path.Length > 50)
            {
                path = string.Format("...{0}", path.Substring(path.Length - 50 - 1));
            }

            ShowPage(new CompletedPage(OnCompletedPageSelection,
                string.Format(GuiStrings.ExitAndStartUpdate, m_displayName), 
                string.Format(GuiStrings.CloseUpdater, path)));
        }

        /// <summary>
        /// Logs the exception, hides Next and relabels Cancel as Close, so closing the wizard is
        /// the only way on.
        /// </summary>
        private void ShowError(Exception ex)
        {
            Logger.Exception(ex);

            RemoveCurrentPage();
            btnNext.Visible = false;
            btnCancel.Text = "Close";

            ShowPage(new ErrorPage(ex));
        }

        /// <summary>
        /// Shown while the manifest check runs; DownloadManifest hides Next beforehand.
        /// </summary>
        private void ShowManifestLoadingPage()
        {
            ShowPage(new InfoPage(GuiStrings.CheckingForANewVersion, Resources.Progress_medium));
        }

        /// <summary>
        /// Updates its UI to show a new version is available.  It shows basic update
        /// package information along with a summary of the features that will be updated.
        /// </summary>
        private void ShowNewVersionPage()
        {
            // Reads m_updater.ManifestDetails, so it relies on a manifest check having completed.
            RemoveCurrentPage();
            var p = new NewVersionPage(m_displayName, m_displayVersion, m_updater.ManifestDetails, m_forAddin);
            ShowPage(p);
            btnNext.Visible = true;
        }

        /// <summary>
        /// Updates its UI to show this is the latest version
        /// </summary>
        private void ShowNoUpdatesPage()
        {
            RemoveCurrentPage();
            btnCancel.Text = "Close";
            btnNext.Visible = false;
            ShowPage(new InfoPage(GuiStrings.YouAreRunningTheLatestVersion, Resources.Tick_medium));
        }

        /// <summary>
        /// Every page goes through here, so pnlMain holds at most one page and the previous one is
        /// disposed first.
        /// </summary>
        private void ShowPage(UserControl p)
        {
            RemoveCurrentPage();
            m_currentPage = p;
            pnlMain.Controls.Add(p);

            p.BackColor = Color.White;
            p.Dock = DockStyle.Fill;
            p.Location = new Point(0, 0);
            p.TabIndex = 1;
            MetroBase.SetTheme(p);
        }
        #endregion

        /// <summary>
        /// Keeps the options in step with the check box; they are written to disk in OnClosed.
        /// </summary>
        private void chkCheckForUpdatesAtStartup_CheckedChanged(object sender, EventArgs e)
        {
            m_updaterOptions.CheckAtStart = chkCheckForUpdatesAtStartup.Checked;
        }

        /// <summary>
        /// Besides the designer components, deletes m_eulaFile when one is set. File-system errors
        /// during that delete are ignored so disposal still completes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (!string.IsNullOrEmpty(m_eulaFile))
                {
                    try
                    {
                        File.Delete(m_eulaFile);
                    }
                    catch (SystemException)
                    {
                        // Ignore
                    }
                }
            }
            base.Dispose(disposing);
        }
    }
}
