/*
 * Runs the update wizard dialog. A static entry point takes a lock keyed by product name, then
 * builds the form either from the entry assembly's Title and the product settings or from a
 * supplied add-in product description, and shows it. On load the form fetches the update manifest
 * on a worker thread through CheckForUpdates. The completion callback is marshalled back to the UI
 * thread, compares the manifest version with the installed one, and swaps a new-version,
 * no-updates or error page into pnlMain. Upgrade starts an asynchronous installer download; when
 * it ends, the form stores ApplyDownloadedInstaller in m_applyUpdate and closes, so OnClosing
 * launches the installer. Updater options are read on load and written back when the form closes.
 */
#region Apex using statements

using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Settings;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.UpdaterService.Properties;

#endregion

#region BCL using statements

using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using System.Windows.Forms;

#endregion

namespace SelsaRen.Common.UpdaterService.UI
{
    /// <summary>
    ///   A form that provides UI experience for auto-updating this application.
    /// </summary>
    public class AutoUpdateWizard : DevExpress.XtraEditors.XtraForm
    {
        #region Fields

        /// <summary>
        /// When set, replaces the assembly returned by EntryAssembly; it is static, so every wizard
        /// instance shares it.
        /// </summary>
        private static Assembly s_entryAssembly;
        private readonly string m_displayName;
        private readonly bool m_forAddin;
        /// <summary>
        /// Deferred step that OnClosing runs once. It is set only after the installer finishes
        /// downloading, and it is cleared before it runs so a repeated close does not run it again.
        /// </summary>
        private MethodInvoker m_applyUpdate;
        /// <summary>
        /// Page currently hosted in pnlMain. The form owns it, and RemoveCurrentPage disposes it
        /// when it is replaced.
        /// </summary>
        private UserControl m_currentPage;
        private string m_displayVersion;
        private string m_downloadPath;
        private string m_eulaFile;
        private string m_manifestLocation;
        /// <summary>
        /// Non-null while a manifest or installer download runs on a worker thread; OnClosing uses
        /// it to decide whether closing must first cancel that work.
        /// </summary>
        private IAsyncResult m_pendingOperation;
        /// <summary>
        /// If this is already set when the form loads, either CheckUpdateAtStartup has fetched the
        /// manifest or the form serves an add-in; AutoUpdateWizard_Load branches on this.
        /// </summary>
        private AppUpdaterEx m_updater;
        /// <summary>
        /// Loaded by LoadUpdaterSettings, edited by the Options dialog and the startup checkbox,
        /// and saved in OnClosed.
        /// </summary>
        private UpdaterOptions m_updaterOptions;
        /// <summary>
        /// Installed version; the manifest's AvailableVersion must be strictly greater for an
        /// update to be offered.
        /// </summary>
        private System.Version m_version;

        #endregion

        #region Constructors

        /// <summary>
        /// With readAssemblyAttributes true, the display name comes from the entry assembly's
        /// AssemblyTitleAttribute, and construction fails with ApplicationException when none is
        /// present; with false, the caller supplies the name.
        /// </summary>
        private AutoUpdateWizard(bool readAssemblyAttributes)
        {
            InitializeComponent();
            StartPosition = FormStartPosition.CenterParent;

            m_currentPage = null;
            m_pendingOperation = null;
            Text = string.Format("{0} update", ProductInfo.Instance.ProductName);

            if (readAssemblyAttributes)
            {
                #region Try to read assembly name, display name and version attributes

                object[] nameAttributes = EntryAssembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                foreach (Attribute a in nameAttributes)
                    if (a is AssemblyTitleAttribute)
                        m_displayName = ((AssemblyTitleAttribute)a).Title;

                // check if we found desired attributes
                if (m_displayName == null)
                    throw new ApplicationException("Cannot determine assembly Title.");

                #endregion
            }
        }
        /// <summary>
        /// Add-in variant: takes name, version and manifest location from productInfo instead of
        /// from the entry assembly and application settings. It creates the updater up front so
        /// that AutoUpdateWizard_Load takes its add-in branch.
        /// </summary>
        private AutoUpdateWizard(Misc.IProductInfo productInfo)
            : this(false)
        {
            m_displayName = productInfo.ProductName;
            m_version = productInfo.Version;
            // Here the display version is the plain Version string, whereas LoadAppConfigSettings
            // uses the product's FormatVersion.
            m_displayVersion = m_version.ToString();
            m_updater = new AppUpdaterEx();

            m_manifestLocation = productInfo.UpdateManifestLocation;

            m_forAddin = true;

            Text = string.Format("{0} update", m_displayName);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the entry assembly.
        /// Used for location, name and version number retrieval.
        /// </summary>
        /// <value>The entry assembly.</value>
        public static Assembly EntryAssembly
        {
            get
            {
                if (s_entryAssembly != null)
                    return s_entryAssembly;
                
                // Falls back to the process entry assembly, which is null when the process was
                // started from unmanaged code.
                return Assembly.GetEntryAssembly();
            }
            set { s_entryAssembly = value; }
        }

        /// <summary>
        ///   Gets the name of the application options file.
        /// </summary>
        /// <value>The name of the application options file.</value>
        private static string ApplicationOptionsFile
        {
            // Per-product file kept next to the shared updater settings file. It holds only the
            // CheckAtStart flag, so each application keeps its own startup choice while the other
            // options are shared.
            get { return Path.Combine(CommonSettings.UpdaterSettingsDirectory, ProductInfo.Instance.ProductName + ".options"); }
        }

        private static string MutexName
        {
            get
            {
                // Upper-casing maps product names that differ only in case to the same lock; for
                // example, a product named 'App' gives 'Update APP'.
                return string.Format("Update {0}", ProductInfo.Instance.ProductName.ToUpper());
            }
        }

        #endregion

        #region Public members

        /// <summary>
        ///   Checks for updates.
        /// </summary>
        public static void CheckForUpdates(IWin32Window parentForm)
        {
            // The lock stops two update checks for the same product name from running at once; it
            // is released when the using block ends, after the dialog closes.
            using (var mutex = new MutexLock(MutexName))
            {
                bool locked = false;
                try
                {
                    locked = mutex.Lock();
                }
                catch (Exception e)
                {
                    // When Lock throws, locked stays false, so this detailed warning is followed
                    // by the generic one below.
                    MetroMessage.Warning(parentForm, string.Format("Check for updates failed: {0}", e.Message), MessageBoxButtons.OK);
                }

                if (!locked)
                {
                    MetroMessage.Warning(parentForm, "Check for updates failed", MessageBoxButtons.OK);
                    return;
                }

                // Leftover downloads from earlier runs are removed before a new check starts.
                FileUtility.DeleteDirectoryFull(AppUpdaterEx.DefaultDownloadDirectory);
                using (var dlg = new AutoUpdateWizard(true))
                {
                    dlg.ShowInTaskbar = parentForm == null;
                    // OK is set only by ApplyDownloadedInstaller after the installer starts, so
                    // the application then asks all its forms to close.
                    if (dlg.ShowDialog(parentForm) == DialogResult.OK)
                    {
                        var exitArgs = new CancelEventArgs(false);
                        Application.Exit(exitArgs);
                        // If some form cancelled the exit, the current thread's message loop is
                        // still ended.
                        if (exitArgs.Cancel)
                            Application.ExitThread();
                    }
                }
            }
        }

        /// <summary>
        ///   Checks for updates at start.
        /// </summary>
        public static void CheckForUpdatesAtStart()
        {
            using (var mutex = new MutexLock(MutexName))
            {
                try
                {
                    // At startup, a busy lock or a throwing lock skips the check quietly instead
                    // of showing a message.
                    if (!mutex.Lock())
                        return;
                }
                catch
                {
                    return;
                }

                FileUtility.DeleteDirectoryFull(AppUpdaterEx.DefaultDownloadDirectory);
                using (var dlg = new AutoUpdateWizard(true))
                {
                    dlg.ShowInTaskbar = true;
                    // The manifest is checked before the dialog appears, and the dialog is shown
                    // only when that check finds an update. AutoUpdateWizard_Load then goes
                    // straight to the new-version page because m_updater is already set.
                    if (dlg.CheckUpdateAtStartup() && dlg.ShowDialog() == DialogResult.OK)
                    {
                        // Ends the process at once after the installer has been launched.
                        Environment.Exit(0);
                    }
                }
            }
        }

        /// <summary>
        /// Add-in startup check: no download-directory cleanup and no exit afterwards. If
        /// CheckUpdateAtStartup reports an update, the dialog's add-in load branch fetches the
        /// manifest again.
        /// </summary>
        public static void CheckForUpdatesForAddinsAtStart(IWin32Window parent, Icon icon, Misc.IProductInfo productInfo)
        {
            using (var mutex = new MutexLock(MutexName))
            {
                try
                {
                    if (!mutex.Lock())
                        return;
                }
                catch
                {
                    return;
                }

                using (var dlg = new AutoUpdateWizard(productInfo))
                {
                    dlg.Icon = icon;
                    dlg.ShowInTaskbar = parent == null;
                    dlg.StartPosition = FormStartPosition.CenterScreen;
                    if (dlg.CheckUpdateAtStartup())
                        dlg.ShowDialog(parent);
                }
            }
        }

        /// <summary>
        /// Manual add-in check: a failure to take the lock is reported, and otherwise the dialog is
        /// always shown and fetches the manifest itself on load.
        /// </summary>
        public static void CheckUpdatesForAddin(IWin32Window parent, Icon icon, Misc.IProductInfo productInfo)
        {
            using (MutexLock mutex = new MutexLock(MutexName))
            {
                bool locked = false;
                try
                {
                    locked = mutex.Lock();
                }
                catch (Exception e)
                {
                    MetroMessage.Warning(parent, string.Format("Check for updates failed: {0}", e.Message), MessageBoxButtons.OK);
                }

                if (!locked)
                {
                    MetroMessage.Warning(parent, "Check for updates failed.", MessageBoxButtons.OK);
                    return;
                }

                using (AutoUpdateWizard dlg = new AutoUpdateWizard(productInfo))
                {
                    dlg.Icon = icon;
                    dlg.ShowInTaskbar = parent == null;
                    dlg.StartPosition = FormStartPosition.CenterScreen;

                    dlg.ShowDialog(parent);
                }
            }
        }

        #endregion

        #region Protected overrides

        /// <summary>
        /// Options are saved after the form has closed, whatever the dialog result; write failures
        /// are ignored so they cannot make closing fail.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            if (m_updaterOptions != null)
            {
                try
                {
                    TypeToXmlSerializer.Serialize(m_updaterOptions, CommonSettings.UpdaterSettingsFile);
                }
                catch
                {
                }
                if (!m_forAddin)
                {
                    try
                    {
                        // Only the CheckAtStart flag goes to the per-product file, which
                        // LoadUpdaterSettings lays over the shared settings on the next load.
                        TypeToXmlSerializer.Serialize(new UpdaterAppOptions { CheckAtStart = m_updaterOptions.CheckAtStart }, ApplicationOptionsFile);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Closing takes one of three paths: with work in flight it asks whether to cancel and
        /// postpones the close; with m_applyUpdate set it runs the installer step; otherwise it
        /// simply closes.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            bool forceClose = false;
            if (m_pendingOperation != null)
            {
                // Any answer except Yes keeps the form open and the download running.
                if (MetroMessage.Question(this, GuiStrings.CancelDownload, MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
                {
                    e.Cancel = true;
                    return;
                }

                if (!m_pendingOperation.IsCompleted)
                    m_updater.CancelDownload();

                var progressPage = m_currentPage as ProgressPage;
                if (progressPage != null)
                    progressPage.CancelDownload();

                btnCancel.Enabled = false;
                btnOptions.Enabled = false;

                forceClose = true;

                // The close is postponed here. WaitForCancel, queued on a pool thread, returns to
                // the UI thread and closes the form once the operation has ended or the wait times
                // out.
                e.Cancel = true;
                ThreadPool.QueueUserWorkItem(state => WaitForCancel());
            }

            if (forceClose)
            {
                // On the cancel path the deferred installer step is cleared, so the later close
                // from WaitForCancel finds nothing to run.
                m_applyUpdate = null;
                return;
            }

            if (m_applyUpdate == null)
                return;

            try
            {
                // The field is cleared before the call, so closing again after a failure does not
                // rerun the step.
                MethodInvoker func = m_applyUpdate;
                m_applyUpdate = null;
                func.Invoke();
            }
            catch(Exception ex)
            {
                // A failed launch keeps the form open and shows the error page in place of the
                // current one.
                e.Cancel = true;

                ShowError(ex);
            }
        }
        #endregion

        #region Private members

        /// <summary>
        /// Starts the downloaded installer with the /autoupdate argument and marks the dialog OK.
        /// On failure it marks the dialog Cancel, shows a warning and rethrows, so OnClosing keeps
        /// the form open.
        /// </summary>
        private void ApplyDownloadedInstaller()
        {
            try
            {
                Process.Start(m_downloadPath, "/autoupdate");
                DialogResult = DialogResult.OK;
            }
            catch(Exception ex)
            {
                DialogResult = DialogResult.Cancel;
                var s = String.Format("Can't start file '{0}'\r\n\r\n{1}", m_downloadPath, ex.Message);
                MetroMessage.Warning(this, s, MessageBoxButtons.OK); 
                throw;
            }
        }

        /// <summary>
        /// With no updater yet (a manual application check), it loads options and settings and then
        /// fetches the manifest. An add-in form also fetches the manifest. A form that already
        /// passed CheckUpdateAtStartup shows the new version at once.
        /// </summary>
        private void AutoUpdateWizard_Load(object sender, EventArgs e)
        {
            if (m_updater == null)
            {
                LoadUpdaterSettings();
                try
                {
                    LoadAppConfigSettings();
                }
                catch (Exception ex)
                {
                    // A missing manifest location is reported, and the form closes before any
                    // download starts.
                    MetroMessage.Exception(this, ex);
                    Close();
                    return;
                }

                DownloadManifest();
            }
            else
            {
                if (m_forAddin)
                {
                    LoadUpdaterSettings();
                    DownloadManifest();
                }
                else
                {
                    ShowNewVersionPage();
                }
            }

            btnNext.Select();
            // Every branch that reaches this line has loaded m_updaterOptions, which
            // chkCheckForUpdatesAtStartup_CheckedChanged writes into when Checked changes.
            chkCheckForUpdatesAtStartup.Checked = m_updaterOptions.CheckAtStart;
        }

        /// <summary>
        /// Undocking the page, removing it and adding it back, then docking it again makes the
        /// panel lay it out afresh at the new size.
        /// </summary>
        private void AutoUpdateWizard_Resize(object sender, EventArgs e)
        {
            if (m_currentPage == null)
                return;

            m_currentPage.Dock = DockStyle.None;
            pnlMain.Controls.Remove(m_currentPage);
            pnlMain.Controls.Add(m_currentPage);

            m_currentPage.Dock = DockStyle.Fill;
            m_currentPage.Location = new Point(0, 0);
            m_currentPage.TabIndex = 1;
        }

        /// <summary>
        /// Upgrade is also the form's AcceptButton, so this guard makes Enter do nothing unless the
        /// new-version page is showing.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            NewVersionPage newVersionPage = m_currentPage as NewVersionPage;
            if (newVersionPage == null)
                return;

            DownloadUpdate();
        }

        private void btnOptions_Click(object sender, EventArgs e)
        {
            using (UpdaterOptionsForm dlg = new UpdaterOptionsForm(this,
                                                                   m_forAddin))
            {
                dlg.Icon = Icon;
                dlg.CurrentOptions = m_updaterOptions;
                dlg.StartPosition = FormStartPosition.CenterParent;
                if (DialogResult.OK == dlg.ShowDialog(this))
                {
                    m_updaterOptions = dlg.CurrentOptions;
                    chkCheckForUpdatesAtStartup.Checked = m_updaterOptions.CheckAtStart;
                    
                    // The existing updater holds the earlier options, and a new updater is built
                    // from the current options on the next check, so the user is told the proxy
                    // change applies then.
                    if (m_updater != null && dlg.IsProxyModified)
                    {
                        MetroMessage.Info(this, "Proxy settings were modified and will be used during the next update");
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a worker thread through BeginInvoke. It builds a fresh updater with the current
        /// options and leaves the manifest in ManifestDetails for OnManifestDownloaded, where
        /// EndInvoke rethrows any exception raised here.
        /// </summary>
        private void CheckForUpdates()
        {
            m_updater = new AppUpdaterEx();
            m_updater.Options = m_updaterOptions;
            m_updater.CheckForUpdates(m_manifestLocation, 
                                      m_version.ToString());
        }

        /// <summary>
        /// Synchronous check on the calling thread. Returns false when startup checks are off or on
        /// any error, which is logged; otherwise it returns the updater's answer. It leaves
        /// m_updater set, which changes how AutoUpdateWizard_Load proceeds.
        /// </summary>
        private bool CheckUpdateAtStartup()
        {
            try
            {
                LoadUpdaterSettings();

                if (!m_updaterOptions.CheckAtStart)
                    return false;

                LoadAppConfigSettings();

                m_updater = new AppUpdaterEx();
                m_updater.Options = m_updaterOptions;

                return m_updater.CheckForUpdates(m_manifestLocation, 
                                                 m_version.ToString());            
            }
            catch(Exception ex)
            {
                Logger.Info("Error checking for updates. {0}", ex);
            }

            return false;
        }

        private void DownloadManifest()
        {
            try
            {
                // Upgrade stays hidden until a newer version is confirmed.
                layoutControlButtonNext.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                ShowManifestLoadingPage();

                MethodInvoker start = CheckForUpdates;
                // The async result is kept so that OnClosing can tell a check is in flight.
                m_pendingOperation =
                    start.BeginInvoke(OnManifestDownloaded, null);
            }
            catch (Exception e)
            {
                ShowError(e);
            }
        }

        private void DownloadUpdate()
        {
            // The installer is saved in the temp directory under the file name of the first
            // manifest entry; for example, 'files/Setup.exe' becomes '<temp>\Setup.exe'. Indexing
            // the first entry fails on an empty list.
            m_downloadPath = Path.Combine(Path.GetTempPath(),
                Path.GetFileName(m_updater.ManifestDetails.InstallerFilesList[0].Name));
            // A file with the same name left from an earlier run is removed first.
            if (File.Exists(m_downloadPath))
                File.Delete(m_downloadPath);

            layoutControlButtonNext.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // This progress page is given the updater, unlike the manifest-loading page, which
            // gets only a caption.
            ProgressPage page = new ProgressPage(m_updater);
            ShowPage(page);

            try
            {
                Func<string, string> start = m_updater.DownloadInstaller;
                // DownloadInstaller runs on a worker thread and returns the path it finally used,
                // which OnInstallerDownloaded stores.
                m_pendingOperation = start.BeginInvoke(m_downloadPath, OnInstallerDownloaded, null);
            }
            catch (Exception e)
            {
                ShowError(e);
            }
        }

        private void LoadAppConfigSettings()
        {
            // Add-in forms keep the name, version and manifest location taken from their product
            // description.
            if (m_forAddin)
                return;

            m_manifestLocation = ProductInfo.Instance.UpdateManifestLocation;
            if (string.IsNullOrEmpty(m_manifestLocation))
                throw new ApplicationException("Unable to determine manifest file location.\nPleace check '.config' file settings.");

            m_version = ProductInfo.Instance.Version;

            m_displayVersion = ProductInfo.Instance.FormatVersion;
        }

        /// <summary>
        /// The shared settings file supplies all options, and for an application the per-product
        /// file then overrides CheckAtStart. Missing or unreadable files fall back to defaults, so
        /// m_updaterOptions is non-null afterwards.
        /// </summary>
        private void LoadUpdaterSettings()
        {
            if (File.Exists(CommonSettings.UpdaterSettingsFile))
            {
                try
                {
                    m_updaterOptions = TypeToXmlSerializer.Deserialize<UpdaterOptions>(CommonSettings.UpdaterSettingsFile);
                }
                catch (Exception)
                {

                }
            }
            if (m_updaterOptions == null)
                m_updaterOptions = new UpdaterOptions();

            if (!m_forAddin)
            {
                if (File.Exists(ApplicationOptionsFile))
                {
                    try
                    {
                        var appOptions = TypeToXmlSerializer.Deserialize<UpdaterAppOptions>(ApplicationOptionsFile);
                        m_updaterOptions.CheckAtStart = appOptions.CheckAtStart;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Completion callback for the installer download. It is called on a worker thread and
        /// first re-posts itself to the UI thread.
        /// </summary>
        private void OnInstallerDownloaded(IAsyncResult ar)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new AsyncCallback(OnInstallerDownloaded),
                            new object[] { ar });
                return;
            }

            try
            {
                Func<string, string> func =
                    (Func<string, string>)((AsyncResult)ar).AsyncDelegate;
                // EndInvoke rethrows any download exception. An AbortByUserException from a user
                // cancel is ignored, because WaitForCancel closes the form in that case.
                m_downloadPath = func.EndInvoke(ar);

                // The pending operation is cleared before Close; otherwise OnClosing would treat
                // the download as still running and ask to cancel it instead of running
                // ApplyDownloadedInstaller.
                m_pendingOperation = null;
                m_applyUpdate = ApplyDownloadedInstaller;
                Close();
            }
            catch(AbortByUserException)
            {
            }
            catch (Exception e)
            {
                ShowError(e);
            }
            finally
            {
                m_pendingOperation = null;
            }
        }

        /// <summary>
        /// Completion callback for the manifest check. If the form's handle no longer exists, the
        /// result is dropped because there is nothing to marshal to.
        /// </summary>
        private void OnManifestDownloaded(IAsyncResult ar)
        {
            if (InvokeRequired)
            {
                if (IsHandleCreated)
                    BeginInvoke(new AsyncCallback(OnManifestDownloaded),
                                new object[] { ar });
                return;
            }

            try
            {
                MethodInvoker meth = 
                    (MethodInvoker)((AsyncResult)ar).AsyncDelegate;
                meth.EndInvoke(ar);

                System.Version remoteVer = 
                    new System.Version(m_updater.ManifestDetails.AvailableVersion);
                // Only a strictly newer version is offered. A remote 2.1.0 against an installed
                // 2.0.5 gives a positive CompareTo and the new-version page; an equal version
                // gives 0 and the no-updates page. A malformed version string throws and ends on
                // the error page.
                if (remoteVer.CompareTo(m_version) > 0)
                    ShowNewVersionPage();
                else
                    ShowNoUpdatesPage();
            }
            catch(Exception ex)
            {
                WebException webEx = ex as WebException;
                if (webEx != null)
                {
                    var httpResp = webEx.Response as HttpWebResponse;
                    // A 404 for the manifest is treated as no updates rather than as an error;
                    // other web failures show the error page.
                    if (httpResp != null && httpResp.StatusCode == HttpStatusCode.NotFound)
                        ShowNoUpdatesPage();
                    else
                        ShowError(ex);
                }
                else
                {
                    ShowError(ex);
                }
            }
            finally
            {
                // Cleared whatever the outcome, so a later close does not ask to cancel.
                m_pendingOperation = null;
            }
        }

        /// <summary>
        /// Disposes the page it removes, so a page cannot be shown again after being replaced.
        /// </summary>
        private void RemoveCurrentPage()
        {
            if (m_currentPage == null)
                return;

            pnlMain.Controls.Remove(m_currentPage);
            m_currentPage.Dispose();
            m_currentPage = null;
        }

        /// <summary>
        /// Logs the exception and leaves the form on an error page where only Options and Close
        /// remain as buttons.
        /// </summary>
        private void ShowError(Exception ex)
        {
            Logger.Exception(ex);

            RemoveCurrentPage();
            layoutControlButtonNext.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            btnCancel.Text = "Close";
            ShowPage(new ErrorPage(ex));
        }

        private void ShowManifestLoadingPage()
        {
            ShowPage(new ProgressPage(GuiStrings.CheckingForANewVersion));
        }

        private void ShowNewVersionPage()
        {
            RemoveCurrentPage();

            var page = new NewVersionPage(m_displayName, m_displayVersion, m_updater.ManifestDetails, m_forAddin);
            
            ShowPage(page);
            layoutControlButtonNext.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
        }

        private void ShowNoUpdatesPage()
        {
            RemoveCurrentPage();
            
            btnCancel.Text = "Close";
            layoutControlButtonNext.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            ShowPage(new InfoPage());
        }

        /// <summary>
        /// Every page change goes through here, and the previous page is removed and disposed
        /// first.
        /// </summary>
        private void ShowPage(UserControl p)
        {
            RemoveCurrentPage();

            m_currentPage = p;
            pnlMain.Controls.Add(p);
            p.Dock = DockStyle.Fill;
            p.Location = new Point(0, 0);
            p.TabIndex = 1;
        }

        /// <summary>
        /// OnClosing starts this on a pool thread, and it marshals itself to the UI thread with
        /// Invoke. There it waits up to 3000 ms for the cancelled operation and then closes the
        /// form.
        /// </summary>
        private void WaitForCancel()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(WaitForCancel));
            }
            else
            {
                if (m_pendingOperation != null)
                    m_pendingOperation.AsyncWaitHandle.WaitOne(3000);
                // With both the pending operation and m_applyUpdate now null, the following Close
                // passes straight through OnClosing.
                m_pendingOperation = null;
                Close();
            }
        }

        #endregion

        #region UI event handlers

        private void chkCheckForUpdatesAtStartup_CheckedChanged(object sender, EventArgs e)
        {
            // Writes directly into the options object that OnClosed saves.
            m_updaterOptions.CheckAtStart = chkCheckForUpdatesAtStartup.Checked;
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Besides disposing the designer components, deletes the temporary file named by
        /// m_eulaFile when one is set, ignoring failures.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                // remove temporary file
                if (!String.IsNullOrEmpty(m_eulaFile))
                {
                    try
                    {
                        File.Delete(m_eulaFile);
                    }
                    catch (SystemException)
                    {
                    }
                }
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Designer Stuff

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl mainLayoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnNext;
        private DevExpress.XtraEditors.SimpleButton btnOptions;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlButtonOptions;
        /// <summary>
        /// Layout item whose Visibility shows or hides the Upgrade button as pages change.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutControlButtonNext;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlButtonCancel;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        /// <summary>
        /// Hosts the single current wizard page.
        /// </summary>
        private DevExpress.XtraEditors.PanelControl pnlMain;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.CheckEdit chkCheckForUpdatesAtStartup;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            mainLayoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.chkCheckForUpdatesAtStartup = new DevExpress.XtraEditors.CheckEdit();
            this.pnlMain = new DevExpress.XtraEditors.PanelControl();
            btnCancel = new DevExpress.XtraEditors.SimpleButton();
            btnNext = new DevExpress.XtraEditors.SimpleButton();
            btnOptions = new DevExpress.XtraEditors.SimpleButton();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlButtonOptions = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlButtonNext = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlButtonCancel = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(mainLayoutControl)).BeginInit();
            mainLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkCheckForUpdatesAtStartup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlButtonOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlButtonNext)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlButtonCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            this.SuspendLayout();
            // 
            // mainLayoutControl
            // 
            mainLayoutControl.AllowCustomization = false;
            mainLayoutControl.Controls.Add(this.chkCheckForUpdatesAtStartup);
            mainLayoutControl.Controls.Add(this.pnlMain);
            mainLayoutControl.Controls.Add(btnCancel);
            mainLayoutControl.Controls.Add(btnNext);
            mainLayoutControl.Controls.Add(btnOptions);
            mainLayoutControl.Dock = DockStyle.Fill;
            mainLayoutControl.Location = new System.Drawing.Point(0, 0);
            mainLayoutControl.Name = "mainLayoutControl";
            mainLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(703, 99, 565, 579);
            mainLayoutControl.Root = layoutControlGroup1;
            mainLayoutControl.Size = new System.Drawing.Size(504, 302);
            mainLayoutControl.TabIndex = 0;
            mainLayoutControl.Text = "layoutControl1";
            // 
            // chkCheckForUpdatesAtStartup
            // 
            this.chkCheckForUpdatesAtStartup.Location = new System.Drawing.Point(12, 235);
            this.chkCheckForUpdatesAtStartup.Name = "chkCheckForUpdatesAtStartup";
            this.chkCheckForUpdatesAtStartup.Properties.Caption = "Automatically check for updates on application startup";
            this.chkCheckForUpdatesAtStartup.Size = new System.Drawing.Size(480, 19);
            this.chkCheckForUpdatesAtStartup.StyleController = mainLayoutControl;
            this.chkCheckForUpdatesAtStartup.TabIndex = 8;
            this.chkCheckForUpdatesAtStartup.CheckedChanged += new System.EventHandler(this.chkCheckForUpdatesAtStartup_CheckedChanged);
            // 
            // pnlMain
            // 
            this.pnlMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlMain.Location = new System.Drawing.Point(12, 12);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(480, 209);
            this.pnlMain.TabIndex = 7;
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(414, 268);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(78, 22);
            btnCancel.StyleController = mainLayoutControl;
            btnCancel.TabIndex = 6;
            btnCancel.Text = "Cancel";
            // 
            // btnNext
            // 
            btnNext.Location = new System.Drawing.Point(332, 268);
            btnNext.Name = "btnNext";
            btnNext.Size = new System.Drawing.Size(78, 22);
            btnNext.StyleController = mainLayoutControl;
            btnNext.TabIndex = 5;
            btnNext.Text = "Upgrade";
            btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnOptions
            // 
            btnOptions.Location = new System.Drawing.Point(12, 268);
            btnOptions.Name = "btnOptions";
            btnOptions.Size = new System.Drawing.Size(78, 22);
            btnOptions.StyleController = mainLayoutControl;
            btnOptions.TabIndex = 4;
            btnOptions.Text = "Options";
            btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            layoutControlButtonOptions,
            layoutControlButtonNext,
            layoutControlButtonCancel,
            layoutControlItem4,
            emptySpaceItem2,
            this.emptySpaceItem1,
            this.layoutControlItem1,
            this.emptySpaceItem3});
            layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Size = new System.Drawing.Size(504, 302);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlButtonOptions
            // 
            layoutControlButtonOptions.Control = btnOptions;
            layoutControlButtonOptions.Location = new System.Drawing.Point(0, 256);
            layoutControlButtonOptions.MaxSize = new System.Drawing.Size(82, 26);
            layoutControlButtonOptions.MinSize = new System.Drawing.Size(82, 26);
            layoutControlButtonOptions.Name = "layoutControlButtonOptions";
            layoutControlButtonOptions.Size = new System.Drawing.Size(82, 26);
            layoutControlButtonOptions.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlButtonOptions.TextSize = new System.Drawing.Size(0, 0);
            layoutControlButtonOptions.TextVisible = false;
            // 
            // layoutControlButtonNext
            // 
            layoutControlButtonNext.Control = btnNext;
            layoutControlButtonNext.Location = new System.Drawing.Point(320, 256);
            layoutControlButtonNext.MaxSize = new System.Drawing.Size(82, 26);
            layoutControlButtonNext.MinSize = new System.Drawing.Size(82, 26);
            layoutControlButtonNext.Name = "layoutControlButtonNext";
            layoutControlButtonNext.Size = new System.Drawing.Size(82, 26);
            layoutControlButtonNext.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlButtonNext.TextSize = new System.Drawing.Size(0, 0);
            layoutControlButtonNext.TextVisible = false;
            // 
            // layoutControlButtonCancel
            // 
            layoutControlButtonCancel.Control = btnCancel;
            layoutControlButtonCancel.Location = new System.Drawing.Point(402, 256);
            layoutControlButtonCancel.MaxSize = new System.Drawing.Size(82, 26);
            layoutControlButtonCancel.MinSize = new System.Drawing.Size(82, 26);
            layoutControlButtonCancel.Name = "layoutControlButtonCancel";
            layoutControlButtonCancel.Size = new System.Drawing.Size(82, 26);
            layoutControlButtonCancel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlButtonCancel.TextSize = new System.Drawing.Size(0, 0);
            layoutControlButtonCancel.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = this.pnlMain;
            layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new System.Drawing.Size(484, 213);
            layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new System.Drawing.Point(82, 256);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new System.Drawing.Size(238, 26);
            emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 246);
            this.emptySpaceItem1.MaxSize = new System.Drawing.Size(0, 10);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(10, 10);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(484, 10);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.chkCheckForUpdatesAtStartup;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 223);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(484, 23);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 213);
            this.emptySpaceItem3.MaxSize = new System.Drawing.Size(0, 10);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(10, 10);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(484, 10);
            this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // AutoUpdateWizard
            // 
            this.AcceptButton = btnNext;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = btnCancel;
            this.ClientSize = new System.Drawing.Size(504, 302);
            this.Controls.Add(mainLayoutControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(520, 340);
            this.Name = "AutoUpdateWizard";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SelsaRen automatic update service";
            this.Load += new System.EventHandler(this.AutoUpdateWizard_Load);
            ((System.ComponentModel.ISupportInitialize)(mainLayoutControl)).EndInit();
            mainLayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkCheckForUpdatesAtStartup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlButtonOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlButtonNext)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlButtonCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Nested type: UpdateStatus

        private enum UpdateStatus
        {
            NewVersionIsAvailable = 0,
            Cancelled             = 1,
            Completed             = 2,
        }

        #endregion
    }
}
