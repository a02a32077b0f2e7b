/*
 * Hosts an SQL Server Management Studio extension as a Visual Studio package: it creates one menu
 * command per ID and sends both status queries and clicks to a shared SsmsCommandTarget, looking
 * up each command's name by ID. The constructor builds the ID-to-name map, hooks assembly
 * resolution and starts a one-second timer. Initialize then fetches the menu service and creates
 * the commands, which also sets the toolbar command. Once the timer sees a DTE with a main window,
 * the target is initialised with the DTE, that toolbar command and the tool-window callback. A
 * SkipLoading registry value is written at several points: at startup, on unhandled exceptions and
 * on close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SelsaRen.SourceControl.Ssms;
using SelsaRen.SourceControl.Ssms.VSPackagesFiles;
using SelsaRen.SourceControl.SC;
using axSC.Common.Ssms;
using DevExpress.XtraEditors;
using EnvDTE;
using EnvDTE80;
using Microsoft.Win32;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Extensibility;
using Utility = SelsaRen.SourceControl.SC.Utility;

namespace SelsaRen.SourceControl.VSPackagesLoader
{
    /// <summary>
    /// This is the class that implements the package exposed by this assembly.
    ///
    /// The minimum requirement for a class to be considered a valid package for Visual Studio
    /// is to implement the IVsPackage interface and register itself with the shell.
    /// This package uses the helper classes defined inside the Managed Package Framework (MPF)
    /// to do it: it derives from the Package class that provides the implementation of the 
    /// IVsPackage interface and uses the registration attributes defined in the framework to
    /// register itself and its components with the shell. These attributes tell the pkgdef creation
    /// utility what data to put into .pkgdef file.
    /// </summary>
    [Microsoft.VisualStudio.Shell.PackageRegistration(UseManagedResourcesOnly = true)]
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]
    [ProvideMenuResource("Menus.ctmenu", 1)]
    [ProvideAutoLoad("{ADFC4E64-0397-11D1-9F4E-00A0C911004F}")]
    [Guid("1F591E4E-2D76-4885-A38B-D5059578AFF0")]
    [ProvideToolWindow(typeof(ActionCenterWindow), Style = VsDockStyle.MDI)]
    public sealed class Ssms2016VSPackage : Package
    {
        /// <summary>
        /// Prefix that ManageActivateItem combines with ".Activate" to recognise the activation
        /// command by the name stored in m_cmdIdToDTECmdName.
        /// </summary>
        const string SSMS_COMMAND_TARGET_NAMESPACE = "SelsaRen.SourceControl.Ssms.SsmsCommandTarget";
        /// <summary>
        /// Resolved on first use of Value. The first such use is in InitEnvDTEAddin, which runs
        /// only after the timer has seen a DTE with a main window.
        /// </summary>
        readonly Lazy<DTE2> m_dte;
        /// <summary>
        /// Null until Initialize; when it is null, ImplementMenuCommands registers nothing.
        /// </summary>
        OleMenuCommandService m_oleMenuCmdService;
        /// <summary>
        /// Maps each command ID to the name passed to SsmsCommandTarget. It is filled in
        /// InitVsPackage and read by both menu handlers and GetCommand, and its indexer throws for
        /// an ID that was never added.
        /// </summary>
        Dictionary<int, string> m_cmdIdToDTECmdName = new Dictionary<int, string>();
        /// <summary>
        /// File names (not paths) of the .dll files under the package folder, collected on the
        /// first assembly resolve.
        /// </summary>
        readonly List<string> m_assemblyNames = new List<string>();
        /// <summary>
        /// Created in InitVsPackage; both menu handlers return at once while it is null.
        /// </summary>
        SsmsCommandTarget m_ssmsCommandTarget;
        /// <summary>
        /// Set by ImplementMenuCommands for cmdToolbarActionCenter and passed on in
        /// InitEnvDTEAddin, so it holds whatever was assigned before that point.
        /// </summary>
        OleMenuCommand m_addinToolbar;

        public Ssms2016VSPackage()
        {

            LogHelper.LogInformation("Ssms2016VSPackage started");
            // Any unhandled exception in the AppDomain, not only one from this package, writes the
            // SkipLoading value.
            AppDomain.CurrentDomain.UnhandledException += (s, e) =>
            {
                AddSkipLoadingReg();
            };

            // Registered before InitVsPackage creates the SsmsCommandTarget, so assembly loads
            // triggered from that point already go through this handler.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomainAssemblyResolve;

            InitVsPackage();
            // Lazy because the DTE may not be available while the shell is still building the
            // package; it is first read once the timer tick has found the main window.
            m_dte = new Lazy<DTE2>(() =>
            {
                return ServiceProvider.GlobalProvider.GetService(typeof(DTE)) as DTE2;
            });
            // A Windows Forms timer, so Tick runs on the UI thread's message loop and can touch
            // DTE and show a message box there.
            var t = new Timer();
            t.Tick += (o, e) =>
            {
                // Polls once per tick. Stop comes before DTEStartupSC, so startup runs once, and
                // an exception thrown by it is shown without a retry. If the DTE lookup itself
                // throws, the timer keeps running and tries again.
                try
                {
                    ////wait until SSMS completes init and kick-via DTEStartupSC();
                    var dte = ServiceProvider.GlobalProvider.GetService(typeof(DTE)) as DTE2;
                    if (dte != null && dte.MainWindow != null)
                    {
                        t.Stop();
                        DTEStartupSC();
                    }
                }
                catch (Exception ex)
                {
                    XtraMessageBox.Show(ex.Message);
                }
            };
            // Checks once per second, 1000 ms, until SSMS has a main window.
            t.Interval = 1000;
            t.Start();

            LogHelper.LogInformation("Ssms2016VSPackage finished");
        }

        Assembly CurrentDomainAssemblyResolve(object sender, ResolveEventArgs args)
        {
            var asmName = args.Name.Split(new[] { ',' })[0] + ".dll";

            var callingAssm = Assembly.GetCallingAssembly().FullName;
            try
            {
                var path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                if (path == null)
                {
                    return null;
                }

                // The scan runs only while the list is empty, so a folder with no .dll files is
                // rescanned on every resolve. EndsWith here is case-sensitive, so a name ending
                // ".DLL" is not recorded.
                if (!m_assemblyNames.Any())
                {
                    var assemblies = Directory.GetFiles(path, "*", SearchOption.AllDirectories);
                    foreach (var file in assemblies)
                    {
                        if (file.EndsWith(".dll"))
                        {
                            m_assemblyNames.Add(Path.GetFileName(file));
                        }
                    }
                }
                // The empty entry makes Path.Combine target the package folder itself. The order
                // sets precedence when a name exists in more than one folder.
                var subFolders = new[] { "", "Addins", @"Addins\TFS" };
                for (var i = 0; i < subFolders.Length; i++)
                {
                    var fullName = Path.Combine(path, subFolders[i], asmName);
                    if (File.Exists(fullName))
                    {
                        var assembly = Assembly.LoadFrom(fullName);
                        if (assembly != null)
                        {
                            return assembly;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("AssmResolve:: ", ex);
                LogHelper.LogInformation(String.Format("Calling assm is: {0}", callingAssm));
            }

            // The list is only used for logging: it reports a name that exists somewhere under the
            // folder (possibly a deeper subfolder) but was not returned above.
            if (m_assemblyNames.Contains(asmName))
            {
                LogHelper.LogInformation("Error in CDAR:: asmName not loaded");
            }

            return null;

        }
        void DTEStartupSC()
        {
           
            // Runs once from the timer tick, once the DTE main window exists.
            AddSkipLoadingReg();
            InitEnvDTEAddin();            
        }

        /// <summary>
        /// Called from the constructor. It fills the name map for the same IDs that
        /// ImplementMenuCommands registers. Dictionary.Add throws on a repeated key, so calling it
        /// twice with the map already filled would end in the catch block, and entries after a
        /// failing Add are not added.
        /// </summary>
        void InitVsPackage()
        {
        LogHelper.LogInformation("InitVsPackage started");

            try
            {
                if (m_cmdIdToDTECmdName == null)
                {
                    m_cmdIdToDTECmdName = new Dictionary<int, string>();
                }

                ////Init SsmsCommandTarget            
                m_ssmsCommandTarget = new SsmsCommandTarget();

                ////Define and attach commands in Options dropdown menu in Package.cs
                m_cmdIdToDTECmdName.Add(PkgCmdIDList.cmdAbout, ((ISsms)m_ssmsCommandTarget).AddNamespaceToName("AboutMenu"));        
                m_cmdIdToDTECmdName.Add(PkgCmdIDList.cmdActivate, ((ISsms)m_ssmsCommandTarget).AddNamespaceToName("ActivateMenu"));
                m_cmdIdToDTECmdName.Add(PkgCmdIDList.cmdCheckForUpdates, ((ISsms)m_ssmsCommandTarget).AddNamespaceToName("CheckForUpdatesMenu"));                
                m_cmdIdToDTECmdName.Add(PkgCmdIDList.cmdContactUs, ((ISsms)m_ssmsCommandTarget).AddNamespaceToName("ContactUsMenu"));
                m_cmdIdToDTECmdName.Add(PkgCmdIDList.cmdHelp, ((ISsms)m_ssmsCommandTarget).AddNamespaceToName("HelpMenu"));
                m_cmdIdToDTECmdName.Add(PkgCmdIDList.cmdOptions, ((ISsms)m_ssmsCommandTarget).AddNamespaceToName("OptionsMenu"));
                m_cmdIdToDTECmdName.Add(PkgCmdIDList.cmdProductPage, ((ISsms)m_ssmsCommandTarget).AddNamespaceToName("ProductPageMenu"));
                m_cmdIdToDTECmdName.Add(PkgCmdIDList.cmdSendLogs, ((ISsms)m_ssmsCommandTarget).AddNamespaceToName("SendLogsMenu"));
                m_cmdIdToDTECmdName.Add(PkgCmdIDList.cmdSupportCenter, ((ISsms)m_ssmsCommandTarget).AddNamespaceToName("SupportCenterMenu"));

                // The literal 12 equals PkgCmdIDList.cmdToolbarActionCenter, which is what
                // ImplementMenuCommands registers.
                m_cmdIdToDTECmdName.Add(12, ((ISsms)m_ssmsCommandTarget).AddNamespaceToName("ActionCenterMenu"));
                m_cmdIdToDTECmdName.Add(PkgCmdIDList.cmdProjectHistory, ((ISsms)m_ssmsCommandTarget).AddNamespaceToName("ProjectHistoryMenu"));
                m_cmdIdToDTECmdName.Add(PkgCmdIDList.cmdObjectStatus, ((ISsms)m_ssmsCommandTarget).AddNamespaceToName("ObjectStatusMenu"));
                m_cmdIdToDTECmdName.Add(PkgCmdIDList.cmdStaticData, ((ISsms)m_ssmsCommandTarget).AddNamespaceToName("StaticDataMenu"));
            }
            catch (Exception ex)
            {
            LogHelper.LogException("InitVsPackage:: ", ex);
            }
        LogHelper.LogInformation("InitVsPackage finished");
        }

        /// <summary>
        /// Hands the DTE, the toolbar command, the ShowActionCenterWindow callback and the package
        /// itself to the command target, then logs host and OS details. The first read of
        /// m_dte.Value happens here.
        /// </summary>
        void InitEnvDTEAddin()
        {
            m_ssmsCommandTarget.VSPackageInit(m_dte.Value, m_addinToolbar, ShowActionCenterWindow, this);
            LogHelper.LogInformation("============================================");
            LogHelper.LogInformation(Utility.StringUtility.Format("Version: {0}", m_dte.Value.Version));
            LogHelper.LogInformation(Utility.StringUtility.Format("Edition: {0}", m_dte.Value.Edition));
            LogHelper.LogInformation(Utility.StringUtility.Format("OSVersion: {0}", Environment.OSVersion.ToString()));
            LogHelper.LogInformation(Utility.StringUtility.Format("Edition: {0}", OSVersionInfo.Edition));
            LogHelper.LogInformation(Utility.StringUtility.Format("Name: {0}", OSVersionInfo.Name));
            LogHelper.LogInformation(Utility.StringUtility.Format("ServicePack: {0}", OSVersionInfo.ServicePack));
            LogHelper.LogInformation(Utility.StringUtility.Format("OSBits: {0}", OSVersionInfo.OSBits.ToString()));
            LogHelper.LogInformation(Utility.StringUtility.Format("ProcessorBits: {0}", OSVersionInfo.ProcessorBits.ToString()));
            LogHelper.LogInformation("============================================");
        }

        #region Add Menu Commands

        /// <summary>
        /// Creates 13 commands under one command-set GUID, all sharing the same two handlers, which
        /// tell them apart by CommandID.ID. If the menu service was not obtained in Initialize, no
        /// command is created and the toolbar field stays null.
        /// </summary>
        private void ImplementMenuCommands()
        {
            LogHelper.LogInformation("ImplementMenuCommands started");
            var cmdIdList = new List<int>()
            {
                PkgCmdIDList.cmdAbout, PkgCmdIDList.cmdActivate, PkgCmdIDList.cmdCheckForUpdates, PkgCmdIDList.cmdContactUs,
                PkgCmdIDList.cmdHelp, PkgCmdIDList.cmdOptions, PkgCmdIDList.cmdProductPage, PkgCmdIDList.cmdSendLogs, 
                PkgCmdIDList.cmdSupportCenter, PkgCmdIDList.cmdToolbarActionCenter, PkgCmdIDList.cmdProjectHistory,
                PkgCmdIDList.cmdObjectStatus, PkgCmdIDList.cmdStaticData                
            };

            try
            {
                if (m_oleMenuCmdService != null)
                    foreach (var cmdId in cmdIdList)
                    {
                        var commandId = new CommandID(GuidList.guidSelsaRen_SourceControl_Ssms2016_VSPackageCmdSet, cmdId);
                        var menuItem = new OleMenuCommand(MenuItemCallback, commandId);
                        menuItem.BeforeQueryStatus += MenuItemBeforeQueryStatus;
                        m_oleMenuCmdService.AddCommand(menuItem);
                        if (cmdId == PkgCmdIDList.cmdToolbarActionCenter)
                        {
                            m_addinToolbar = menuItem;
                        }
                    }

            }
            catch (Exception ex)
            {
                LogHelper.LogException("ImplementMenuCommands:: ", ex);
            }
        LogHelper.LogInformation("ImplementMenuCommands finished");
        }

        /// <summary>
        /// Removes the activate option from the menu after product is activated
        /// </summary>
        /// <param name="menuCommandName">DTE name used for checking what menu item was clicked</param>
        /// <param name="menuItem">The menu item to be removed if needed</param>
        private void ManageActivateItem(string menuCommandName, OleMenuCommand menuItem)
        {
            ////remove "Activate" menu item if active            
            if (menuCommandName == Utility.StringUtility.Format("{0}{1}", SSMS_COMMAND_TARGET_NAMESPACE, ".Activate"))
            {
                // Only hides the item and never makes it visible again, so the activation check is
                // skipped once the item is hidden.
                if (menuItem.Visible)
                {
                    try
                    {
                        if (ActivationManagerInstance.IsProductActivated())
                        {
                            LogHelper.LogInformation("Removing menu item");
                            menuItem.Visible = false;
                            LogHelper.LogInformation("Menu item removed");
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogException("Error removing activation menu", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Updates the command state when SSMS raises QueryStatus command event
        /// </summary>        
        private void MenuItemBeforeQueryStatus(object sender, EventArgs e)
        {
            // Status queries can arrive before the command target exists; the item then keeps
            // whatever state it has.
            if (m_ssmsCommandTarget == null)
            {
                return;
            }

            try
            {
                var menuCommand = sender as OleMenuCommand;

                if (menuCommand == null)
                {
                    return;
                }

                // Throws KeyNotFoundException for an ID missing from the map; the catch below logs
                // it.
                var menuCommandName = m_cmdIdToDTECmdName[menuCommand.CommandID.ID];
            
                ManageActivateItem(menuCommandName, menuCommand);

                object text = menuCommand.Text;
                // Starts as Supported; QueryStatus may replace it through the ref, along with the
                // text.
                var result = vsCommandStatus.vsCommandStatusSupported;

                m_ssmsCommandTarget.QueryStatus(menuCommandName, vsCommandStatusTextWanted.vsCommandStatusTextWantedNone, ref result, ref text);

                // The text is assigned only when QueryStatus returned a different string.
                if (!menuCommand.Text.Equals(text.ToString()))
                {
                    menuCommand.Text = text as string;
                }

                // The Latched bit from the target becomes the item's check mark; any other result
                // unchecks it.
                if ((result & vsCommandStatus.vsCommandStatusLatched) == vsCommandStatus.vsCommandStatusLatched)
                {
                    menuCommand.Checked = true;
                }
                else
                {
                    menuCommand.Checked = false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("BeforeQueryStatus:: ", ex);
            }

        }

        /// <summary>
        /// Runs a clicked command through SsmsCommandTarget.Exec by its mapped name. The handled
        /// flag and output value are not read afterwards.
        /// </summary>
        private void MenuItemCallback(object sender, EventArgs e)
        {
            if (m_ssmsCommandTarget == null)
            {
                return;
            }

            var menuCommand = sender as OleMenuCommand;
            if (menuCommand == null)
            {
                return;
            }

            var menuCommandName = m_cmdIdToDTECmdName[menuCommand.CommandID.ID];
            object vOut = new object();
            object vIn = new object();
            bool handled = false;
            if (!String.IsNullOrEmpty(menuCommandName))
            {
                m_ssmsCommandTarget.Exec(menuCommandName, vsCommandExecOption.vsCommandExecOptionDoDefault, ref vIn, ref vOut, ref handled);
            }

            // Runs after Exec, so an activation completed by this click hides the Activate item
            // straight away rather than waiting for the next status query.
            ManageActivateItem(menuCommandName, menuCommand);
        }

        /// <summary>
        /// Matches on the last dot-separated segment only. For example, "A.B.HelpMenu" matches a
        /// map value that ends in ".HelpMenu". The DTE command is then looked up by a fixed GUID
        /// string and that entry's ID. It returns null when nothing matches or the lookup throws,
        /// and the first match wins.
        /// </summary>
        public Command GetCommand(string cmdName)
        {
            Command cmd = null;
            try
            {
                foreach (var key in m_cmdIdToDTECmdName)
                {
                    var cmd1 = key.Value.Split(new[] { '.' }).Last();
                    var cmd2 = cmdName.Split(new[] { '.' }).Last();
                    if (cmd1.Equals(cmd2))
                    {
                        cmd = m_dte.Value.Commands.Item("C3EAEEC2-9123-4B22-A894-A3266C6B30B9", key.Key);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("GetCommand:: ", ex);
            }

            return cmd;
        }

        #endregion

        /// <summary>
        /// This function creates the ActionCenterWindow ToolWindow if it doesn't exist
        /// </summary>
        public Dictionary<object, Control> ShowActionCenterWindow(Control c, bool toShow)
        {
            try
            {                
                // Passing true lets FindToolWindow create instance 0 when it does not yet exist,
                // so repeated calls reuse one window.
                var window = FindToolWindow(typeof (ActionCenterWindow), 0, true);
                window.Caption = m_ssmsCommandTarget.ActionCenterTitle;

                var win = window.Window as Control;
                if (win != null)
                {
                    // Replaces any control placed in the window by an earlier call with the new
                    // one, filling the whole window.
                    win.Controls.Clear();
                    c.Dock = DockStyle.Fill;
                    win.Controls.Add(c);
                }               

                if (window?.Frame == null)
                {
                    throw new NotSupportedException("Cannot create ActionCenterWindow");
                }

                var windowFrame = (IVsWindowFrame)window.Frame;

                if (toShow)
                {
                    // The window is docked as a document (MDI child) only when it is about to be
                    // shown.
                    windowFrame.SetProperty((int)__VSFPROPID.VSFPROPID_FrameMode, VSFRAMEMODE.VSFM_MdiChild);
                }

                // Returns the frame as the key, paired with the hosted control, so the caller can
                // later act on the frame. The method returns null if any step throws.
                var dControl = new Dictionary<object, Control>() { { windowFrame, c } };

                // With toShow false, the window is created and filled but left hidden.
                if (!toShow)
                {
                    return dControl;
                }

                ErrorHandler.ThrowOnFailure(windowFrame.Show());
                return dControl;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("ShowActionCenterWindow:: ", ex);
                return null;
            }            
        }

        /// <summary>
        /// Same steps as ShowActionCenterWindow, but for ConflictResolveWindow, with the caption
        /// taken from the caller. Each call replaces the window's previous control.
        /// </summary>
        public Dictionary<object, Control> ShowConflictResolveWindow(Control c, bool toShow, string title)
        {
            try
            {            
                var window = FindToolWindow(typeof (ConflictResolveWindow), 0, true);
                window.Caption = title;

                var win = window.Window as Control;
                if (win != null)
                {
                    win.Controls.Clear();
                    c.Dock = DockStyle.Fill;
                    win.Controls.Add(c);
                }

                if (window == null || window.Frame == null)
                {
                    throw new NotSupportedException("Cannot create ActionCenterWindow");
                }

                var windowFrame = (IVsWindowFrame)window.Frame;

                if (toShow)
                {
                    windowFrame.SetProperty((int)__VSFPROPID.VSFPROPID_FrameMode, VSFRAMEMODE.VSFM_MdiChild);
                }

                var dControl = new Dictionary<object, Control>();
                dControl.Add(windowFrame, c);

                if (!toShow)
                {
                    return dControl;
                }

                ErrorHandler.ThrowOnFailure(windowFrame.Show());
                return dControl;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("ShowActionCenterWindow:: ", ex);
                return null;
            }        
        }

        /// <summary>
        /// Opens the 32-bit view of HKEY_CURRENT_USER and sets SkipLoading = 1 (DWORD) on the SSMS
        /// 13.0 package key named by this class's GUID. Nothing is written if that key does not
        /// exist, and the key is opened writable.
        /// </summary>
        void AddSkipLoadingReg()
        {
            var localKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32);
            if (localKey != null)
            {
                var autoLoadpath = @"SOFTWARE\Microsoft\SQL Server Management Studio\13.0\Packages\{1F591E4E-2D76-4885-A38B-D5059578AFF0}";
                var subKey = localKey.OpenSubKey(autoLoadpath, true);
                subKey?.SetValue("SkipLoading", 1, RegistryValueKind.DWord);
                subKey?.Close();
                localKey.Close();
            }
        }

        #region ImplementSSMS_Methods

        /// <summary>
        /// The shell calls this after construction. base.Initialize runs first so that GetService
        /// can supply the menu command service, and the commands can only be created after that.
        /// </summary>
        protected override void Initialize()
        {
            LogHelper.LogInformation("Initialize started");
            base.Initialize();
            AddSkipLoadingReg();
            m_oleMenuCmdService = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
            ImplementMenuCommands();
            LogHelper.LogInformation("Initialize finished");
        }

        /// <summary>
        /// Before the base close check, it writes SkipLoading and tells the command target the host
        /// is shutting down, passing a null custom array.
        /// </summary>
        protected override int QueryClose(out bool canClose)
        {                        
            AddSkipLoadingReg();
            if (m_ssmsCommandTarget != null)
            {
                Array zero = null;
                m_ssmsCommandTarget.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref zero);
            }
            return base.QueryClose(out canClose);
        }
        #endregion
    }
}
