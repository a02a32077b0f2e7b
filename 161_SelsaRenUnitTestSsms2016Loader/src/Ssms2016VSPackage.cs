/*
 * Implements a package that loads a unit-test add-in into the host IDE and routes IDE menu
 * commands and tool windows to an SsmsCommandTarget object. The constructor hooks assembly
 * resolution, fills the table of command IDs to namespaced command names, and starts a one-second
 * timer. The host calls Initialize, which registers the menu commands. When the timer sees the DTE
 * main window, it creates the command target and signals startup complete. After that, menu status
 * queries and clicks are forwarded to the target by name, and the target calls back into the
 * window and GetCommand methods. Several points (startup, Initialize, unhandled exceptions,
 * QueryClose) write a SkipLoading registry value.
 */
using System;
using System.Linq;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using SelsaRen.UnitTest.Ssms;
using SelsaRen.UnitTest.UI;
using SelsaRen.UnitTest.Utility;
using StringUtility = SelsaRen.UnitTest.Utility.StringUtility;
using Microsoft.Win32;

namespace SelsaRen.UnitTest.Ssms2016Loader
{
    /// <summary>
    /// This is the class that implements the package exposed by this assembly.
    /// 
    /// The minimum requirement for a class to be considered a valid package for Visual Studio
    /// is to implement the IVsPackage interface and register itself with the shell.
    /// This package uses the helper classes defined inside the Managed Package Framework (MPF)
    /// to do it: it derives from the Microsoft.VisualStudio.Shell.Package class
    /// that provides the implementation of the IVsPackage interface and uses the
    /// registration attributes defined in the framework to register itself and its
    /// basic components with the shell.
    /// 
    /// This package exposes two tool windows:
    /// UnitTestExplorerWindow and ProgressBarHolderWindow.
    /// It uses a resource to register its menus and toolbar items.
    /// </summary>
    // This attribute registers the information needed to show this package
    // in the Help/About dialog of Visual Studio.
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]
    // This attribute is needed to let the shell know that this package exposes some menus.
    [ProvideMenuResource("Menus.ctmenu", 1)]
    [ProvideAutoLoad(UIContextGuids80.NoSolution)]
    [Guid("C1C335B1-B211-42CD-BCCE-36ABAE688586")]
    // These attributes register the tool windows exposed by this package.
    [ProvideToolWindow(typeof(UnitTestExplorerWindow), Style = VsDockStyle.MDI)]
    [ProvideToolWindow(typeof(ProgressBarHolderWindow), Style = VsDockStyle.Linked, Orientation = ToolWindowOrientation.Bottom)]
    

    public sealed class Ssms2016VSPackage : Package
    {
        #region Fields
        /// <summary>
        /// Maps each menu command ID to the namespaced name passed to the command target's
        /// QueryStatus and Exec, and is scanned by GetCommand in the reverse direction. IDs
        /// registered as menu commands but absent here make the lookups in the status and click
        /// handlers throw.
        /// </summary>
        private Dictionary<int, string> m_cmdIdToDTECmdName = new Dictionary<int, string>();
        /// <summary>
        /// Lazily filled list of every .dll file name found under the package folder and its
        /// subfolders. It is used only to log when a known assembly name could not be resolved.
        /// </summary>
        private readonly List<string> m_assemblyNames = new List<string>();
        /// <summary>
        /// Prefix that ManageActivateItem joins with ".Activate" to recognise the activation
        /// command by its mapped name.
        /// </summary>
        private const string SSMS_COMMAND_TARGET_NAMESPACE = "SelsaRen.UnitTest.Ssms.SsmsCommandTarget";
        private const int TOOLBAR_ITEM_19_CMD_ID = 19;
        /// <summary>
        /// Resolves DTE2 from the global service provider the first time Value is read and caches
        /// the result. The "as" cast leaves it null if the service is missing, which
        /// InitEnvDTEAddin checks before logging host details.
        /// </summary>
        private readonly Lazy<DTE2> m_dte;
        private OleMenuCommandService m_oleMenuCmdService;
        private SsmsCommandTarget m_ssmsCommandTarget;
        /// <summary>
        /// The activate toolbar command, captured during ImplementMenuCommands and handed to the
        /// command target in InitEnvDTEAddin. Initialize must run before the startup timer fires,
        /// or the target receives null.
        /// </summary>
        private OleMenuCommand m_addinToolbar;
        #endregion


        /// <summary>
        /// Default constructor of the package.
        /// Inside this method you can place any initialization code that does not require
        /// any Visual Studio service because at this point the package object is created but
        /// not sited yet inside Visual Studio environment. The place to do all the other
        /// initialization is the Initialize method.
        /// </summary>
        public Ssms2016VSPackage()
        {
            // Runs before the package is sited, so only work that needs no IDE service happens
            // here. Anything needing services is deferred to Initialize or to the timer.
            LogHelper.LogInformation("Ssms2016VSPackage started");
            // Any unhandled exception in the app domain writes the SkipLoading registry value
            // before the process goes down.
            AppDomain.CurrentDomain.UnhandledException += (s, e) =>
            {
                AddSkipLoadingReg();
            };

            // Hooked before anything touches the add-in assemblies, so dependencies in the package
            // folder or its Addins subfolders can be found.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomainAssemblyResolve;
            InitVsPackage();
            m_dte = new Lazy<DTE2>(() => ServiceProvider.GlobalProvider.GetService(typeof(DTE)) as DTE2);
            // A Windows Forms timer raises Tick on the UI thread, so the startup calls below run
            // on the thread that owns the IDE objects.
            var t = new Timer();
            t.Tick += (o, e) =>
            {
                try
                {
                    // check if the IDE is fully loaded, before initializing the addin
                    var dte = ServiceProvider.GlobalProvider.GetService(typeof(DTE)) as DTE2;
                    // Polls once per second until both the DTE service and its main window exist.
                    // Before then the tick does nothing and the timer keeps running.
                    if (dte != null && dte.MainWindow != null)
                    {
                        // Stopped before the startup calls, so startup runs at most once, even if
                        // one of those calls throws.
                        t.Stop();
                        // DTEStartupSC must come first because it creates m_ssmsCommandTarget,
                        // which DTEStartupComplete dereferences.
                        DTEStartupSC();
                        DTEStartupComplete();
                    }
                }
                catch (Exception ex)
                {
                    // Failures in startup are shown to the user rather than logged. Because the
                    // timer is already stopped, startup is not retried.
                    MessageBox.Show(ex.Message);
                }
            };

            t.Interval = 1000;
            t.Start();

            LogHelper.LogInformation("Ssms2016VSPackage finished");
        }

        /// <summary>
        /// Tells the command target that the host finished loading, passing a null custom array by
        /// reference. It requires InitEnvDTEAddin to have created the target.
        /// </summary>
        private void DTEStartupComplete()
        {
            Array temp = null;
            m_ssmsCommandTarget.OnStartupComplete(ref temp);
        }

        private Assembly CurrentDomainAssemblyResolve(object sender, ResolveEventArgs args)
        {
            var asmNameForSearch = args.Name.Split(',')[0] + ".dll";

            try
            {
                var executionFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // GetDirectoryName returns null for a root path, in which case no search is
                // attempted.
                if (executionFolder == null)
                {
                    return null;
                }

                // The recursive scan runs only while the list is empty. A folder with no .dll
                // files therefore gets rescanned on every resolve. EndsWith here is
                // case-sensitive, so ".DLL" files are not listed.
                if (!m_assemblyNames.Any())
                {
                    var filesList = Directory.GetFiles(executionFolder, "*", SearchOption.AllDirectories);
                    foreach (var file in filesList)
                    {
                        if (file.EndsWith(".dll"))
                        {
                            m_assemblyNames.Add(Path.GetFileName(file));
                        }
                    }
                }

                // Search order is the package folder, then Addins, then Addins\Json4.0. The first
                // folder containing the file wins, so a copy in the root shadows copies in the
                // subfolders.
                var folders = new[] { "", @"Addins", @"Addins\Json4.0" };

                for (var i = 0; i < folders.Length; i++)
                {
                    if (File.Exists(Path.Combine(executionFolder, folders[i], asmNameForSearch)))
                    {
                        var result = Assembly.LoadFrom(Path.Combine(executionFolder, folders[i], asmNameForSearch));
                        if (result != null)
                        {
                            return result;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any load or I/O failure is logged and falls through to the null return rather
                // than propagating into the runtime's resolve call.
                LogHelper.LogException("AssmResolve:: ", e);
            }


            // Reaching here means nothing was loaded. The message is logged only when the name was
            // seen somewhere under the package folder but not in the three searched locations.
            if (m_assemblyNames.Contains(asmNameForSearch))
            {
                LogHelper.LogInformation("Error in CDAR:: asmName not loaded");
            }
            return null;
        }

        /// <summary>
        /// First startup step after the IDE is ready: it writes the registry value, then builds and
        /// initialises the command target.
        /// </summary>
        private void DTEStartupSC()
        {
            AddSkipLoadingReg();
            InitEnvDTEAddin();
        }

        #region Initialization  functions
        /// <summary>
        /// Populates the ID-to-name table once, from the constructor. Dictionary.Add throws on a
        /// duplicate ID; the catch would then log it, and every entry after the duplicate would be
        /// missing.
        /// </summary>
        private void InitVsPackage()
        {
            LogHelper.LogInformation("InitVsPackage started");
            try
            {
                if (m_cmdIdToDTECmdName == null)
                {
                    m_cmdIdToDTECmdName = new Dictionary<int, string>();
                }
                m_cmdIdToDTECmdName.Add((int)PkgCmdIdList.about, SsmsCommandTarget.AddNamespaceToName("UnitTestAbout"));
                m_cmdIdToDTECmdName.Add((int)PkgCmdIdList.activate, SsmsCommandTarget.AddNamespaceToName("Activate"));
                m_cmdIdToDTECmdName.Add((int)PkgCmdIdList.checkForUpdates, SsmsCommandTarget.AddNamespaceToName("CheckForUpdates"));
                m_cmdIdToDTECmdName.Add((int)PkgCmdIdList.contactUs, SsmsCommandTarget.AddNamespaceToName("ContactUs"));
                m_cmdIdToDTECmdName.Add((int)PkgCmdIdList.help, SsmsCommandTarget.AddNamespaceToName("Help"));
                m_cmdIdToDTECmdName.Add((int)PkgCmdIdList.options, SsmsCommandTarget.AddNamespaceToName("Options"));
                m_cmdIdToDTECmdName.Add((int)PkgCmdIdList.productPage, SsmsCommandTarget.AddNamespaceToName("ProductPage"));
                m_cmdIdToDTECmdName.Add((int)PkgCmdIdList.sendLogs, SsmsCommandTarget.AddNamespaceToName("SendLogs"));
                m_cmdIdToDTECmdName.Add((int)PkgCmdIdList.supportCenter, SsmsCommandTarget.AddNamespaceToName("SupportCenter"));
                m_cmdIdToDTECmdName.Add((int)PkgCmdIdList.unitTestExplorerToolbarItem, SsmsCommandTarget.AddNamespaceToName("UnitTestExplorerToolbarItem"));
                m_cmdIdToDTECmdName.Add((int)PkgCmdIdList.EditorContextMenuRunHighlightedTests, SsmsCommandTarget.AddNamespaceToName("EditorContextMenuRunHighlightedTests"));
                m_cmdIdToDTECmdName.Add((int)PkgCmdIdList.quickNewTestToolbarItem, SsmsCommandTarget.AddNamespaceToName("QuickNewTestToolbarItem"));
                m_cmdIdToDTECmdName.Add((int)PkgCmdIdList.runLastTestToolbarItem, SsmsCommandTarget.AddNamespaceToName("RunLastTestToolbarItem"));
                m_cmdIdToDTECmdName.Add((int)PkgCmdIdList.runHighlightedTestsToolbarItem, SsmsCommandTarget.AddNamespaceToName("RunSelectedUTETestsToolbarItem"));
                m_cmdIdToDTECmdName.Add((int)PkgCmdIdList.runSelectedTestsToolbarItem, SsmsCommandTarget.AddNamespaceToName("RunHighlightedTestsToolbarItem"));
                m_cmdIdToDTECmdName.Add((int)PkgCmdIdList.stopTestToolbarItem, SsmsCommandTarget.AddNamespaceToName("StopTestToolbarItem"));
            }
            catch (Exception e)
            {
                LogHelper.LogException("InitVsPackage:: ", e);
            }

            LogHelper.LogInformation("InitVsPackage finished");
        }

        /// <summary>
        /// Creates the command target and passes it the DTE, the activate toolbar command, both
        /// window-showing delegates and the package itself, which the target can use for
        /// GetCommand. Host and OS details are logged only when the DTE was resolved.
        /// </summary>
        private void InitEnvDTEAddin()
        {
            m_ssmsCommandTarget = new SsmsCommandTarget();
            m_ssmsCommandTarget.VSPackageInit(m_dte.Value, m_addinToolbar, ShowUnitTestExplorerWindow, ShowProgressBarWindow, this);

            LogHelper.LogInformation("============================================");
            if (m_dte.Value != null)
            {
                LogHelper.LogInformation(StringUtility.Format("Host Version: {0}", m_dte.Value.Version));
                LogHelper.LogInformation(StringUtility.Format("Host Edition: {0}", m_dte.Value.Edition));
                LogHelper.LogInformation(StringUtility.Format("Operating System Version: {0}", OSVersionInfo.VersionString));
                LogHelper.LogInformation(StringUtility.Format("Operating System Edition: {0}", OSVersionInfo.Edition));
                LogHelper.LogInformation(StringUtility.Format("Operating System Name: {0}", OSVersionInfo.Name));
                // ServicePack is logged only when present, so its absence leaves no empty line in
                // the log.
                if (OSVersionInfo.ServicePack != null)
                {
                    LogHelper.LogInformation(StringUtility.Format("Operating System ServicePack: {0}", OSVersionInfo.ServicePack));
                }
                LogHelper.LogInformation(StringUtility.Format("Operating System Bits: {0}", OSVersionInfo.OSBits.ToString()));
                LogHelper.LogInformation(StringUtility.Format("Processor Bits: {0}", OSVersionInfo.ProcessorBits.ToString()));
            }

            LogHelper.LogInformation("============================================");
        }
        #endregion

        #region Menu commands
        /// <summary>
        /// Registers one OleMenuCommand per command ID. Every command shares MenuItemCallback for
        /// execution and menuItem_BeforeQueryStatus for state. If the menu command service was not
        /// obtained in Initialize, nothing is registered and only the log lines appear.
        /// </summary>
        private void ImplementMenuCommands()
        {
            LogHelper.LogInformation("ImplementMenuCommands started");
            try
            {
                if (m_oleMenuCmdService != null)
                {
                    // Create the open new ute window command for the menu item.

                    //About menu item
                    var menuCommandID = new CommandID(GuidList.GuidaxUnitTestSsms2016LoaderCmdSet, (int)PkgCmdIdList.about);
                    var menuItem = new OleMenuCommand(MenuItemCallback, menuCommandID);
                    menuItem.BeforeQueryStatus += menuItem_BeforeQueryStatus;
                    m_oleMenuCmdService.AddCommand(menuItem);

                    //Activate menu item
                    menuCommandID = new CommandID(GuidList.GuidaxUnitTestSsms2016LoaderCmdSet, (int)PkgCmdIdList.activate);
                    menuItem = new OleMenuCommand(MenuItemCallback, menuCommandID);
                    menuItem.BeforeQueryStatus += menuItem_BeforeQueryStatus;
                    m_oleMenuCmdService.AddCommand(menuItem);

                    //check for updates menu item
                    menuCommandID = new CommandID(GuidList.GuidaxUnitTestSsms2016LoaderCmdSet, (int)PkgCmdIdList.checkForUpdates);
                    menuItem = new OleMenuCommand(MenuItemCallback, menuCommandID);
                    menuItem.BeforeQueryStatus += menuItem_BeforeQueryStatus;
                    m_oleMenuCmdService.AddCommand(menuItem);

                    //Contact us menu item
                    menuCommandID = new CommandID(GuidList.GuidaxUnitTestSsms2016LoaderCmdSet, (int)PkgCmdIdList.contactUs);
                    menuItem = new OleMenuCommand(MenuItemCallback, menuCommandID);
                    menuItem.BeforeQueryStatus += menuItem_BeforeQueryStatus;
                    m_oleMenuCmdService.AddCommand(menuItem);

                    //Help center menu item
                    menuCommandID = new CommandID(GuidList.GuidaxUnitTestSsms2016LoaderCmdSet, (int)PkgCmdIdList.help);
                    menuItem = new OleMenuCommand(MenuItemCallback, menuCommandID);
                    menuItem.BeforeQueryStatus += menuItem_BeforeQueryStatus;
                    m_oleMenuCmdService.AddCommand(menuItem);

                    //Options menu item
                    menuCommandID = new CommandID(GuidList.GuidaxUnitTestSsms2016LoaderCmdSet, (int)PkgCmdIdList.options);
                    menuItem = new OleMenuCommand(MenuItemCallback, menuCommandID);
                    menuItem.BeforeQueryStatus += menuItem_BeforeQueryStatus;
                    m_oleMenuCmdService.AddCommand(menuItem);

                    //Product page menu item
                    menuCommandID = new CommandID(GuidList.GuidaxUnitTestSsms2016LoaderCmdSet, (int)PkgCmdIdList.productPage);
                    menuItem = new OleMenuCommand(MenuItemCallback, menuCommandID);
                    menuItem.BeforeQueryStatus += menuItem_BeforeQueryStatus;
                    m_oleMenuCmdService.AddCommand(menuItem);

                    //Send logs menu item
                    menuCommandID = new CommandID(GuidList.GuidaxUnitTestSsms2016LoaderCmdSet, (int)PkgCmdIdList.sendLogs);
                    menuItem = new OleMenuCommand(MenuItemCallback, menuCommandID);
                    menuItem.BeforeQueryStatus += menuItem_BeforeQueryStatus;
                    m_oleMenuCmdService.AddCommand(menuItem);

                    //Support Center menu item
                    menuCommandID = new CommandID(GuidList.GuidaxUnitTestSsms2016LoaderCmdSet, (int)PkgCmdIdList.supportCenter);
                    menuItem = new OleMenuCommand(MenuItemCallback, menuCommandID);
                    menuItem.BeforeQueryStatus += menuItem_BeforeQueryStatus;
                    m_oleMenuCmdService.AddCommand(menuItem);

                    //UTE menu item
                    menuCommandID = new CommandID(GuidList.GuidaxUnitTestSsms2016LoaderCmdSet, (int)PkgCmdIdList.unitTestExplorerToolbarItem);
                    menuItem = new OleMenuCommand(MenuItemCallback, menuCommandID);
                    menuItem.BeforeQueryStatus += menuItem_BeforeQueryStatus;
                    m_oleMenuCmdService.AddCommand(menuItem);

                    //Right click code editor run highlighted tests
                    menuCommandID = new CommandID(GuidList.GuidaxUnitTestSsms2016LoaderCmdSet, (int) PkgCmdIdList.EditorContextMenuRunHighlightedTests);
                    menuItem = new OleMenuCommand(MenuItemCallback, menuCommandID);
                    menuItem.BeforeQueryStatus += menuItem_BeforeQueryStatus;
                    m_oleMenuCmdService.AddCommand(menuItem);

                    //Activate toolbar item
                    menuCommandID = new CommandID(GuidList.GuidaxUnitTestSsms2016LoaderCmdSet, (int)PkgCmdIdList.activate_toolbar);
                    menuItem = new OleMenuCommand(MenuItemCallback, menuCommandID);
                    menuItem.BeforeQueryStatus += menuItem_BeforeQueryStatus;
                    m_oleMenuCmdService.AddCommand(menuItem);
                    // Keeps this particular command so the target can change the toolbar button
                    // later. Because this happens in Initialize, it is normally set before
                    // InitEnvDTEAddin reads it.
                    m_addinToolbar = menuItem;

                    //Quick new test menu item
                    menuCommandID = new CommandID(GuidList.GuidaxUnitTestSsms2016LoaderCmdSet, (int)PkgCmdIdList.quickNewTestToolbarItem);
                    menuItem = new OleMenuCommand(MenuItemCallback, menuCommandID);
                    menuItem.BeforeQueryStatus += menuItem_BeforeQueryStatus;
                    m_oleMenuCmdService.AddCommand(menuItem);

                    //Record query menu item
                    menuCommandID = new CommandID(GuidList.GuidaxUnitTestSsms2016LoaderCmdSet, (int)PkgCmdIdList.recordQueryToolbarItem);
                    menuItem = new OleMenuCommand(MenuItemCallback, menuCommandID);
                    menuItem.BeforeQueryStatus += menuItem_BeforeQueryStatus;
                    m_oleMenuCmdService.AddCommand(menuItem);

                    //Run selected tests menu item
                    menuCommandID = new CommandID(GuidList.GuidaxUnitTestSsms2016LoaderCmdSet, (int)PkgCmdIdList.runSelectedTestsToolbarItem);
                    menuItem = new OleMenuCommand(MenuItemCallback, menuCommandID);
                    menuItem.BeforeQueryStatus += menuItem_BeforeQueryStatus;
                    m_oleMenuCmdService.AddCommand(menuItem);

                    //Run last test menu item
                    menuCommandID = new CommandID(GuidList.GuidaxUnitTestSsms2016LoaderCmdSet, (int)PkgCmdIdList.runLastTestToolbarItem);
                    menuItem = new OleMenuCommand(MenuItemCallback, menuCommandID);
                    menuItem.BeforeQueryStatus += menuItem_BeforeQueryStatus;
                    m_oleMenuCmdService.AddCommand(menuItem);

                    //Toolbar item 19
                    menuCommandID = new CommandID(GuidList.GuidaxUnitTestSsms2016LoaderCmdSet, TOOLBAR_ITEM_19_CMD_ID);
                    menuItem = new OleMenuCommand(MenuItemCallback, menuCommandID);
                    menuItem.BeforeQueryStatus += menuItem_BeforeQueryStatus;
                    m_oleMenuCmdService.AddCommand(menuItem);

                    //Run highlighted tests menu item
                    menuCommandID = new CommandID(GuidList.GuidaxUnitTestSsms2016LoaderCmdSet, (int)PkgCmdIdList.runHighlightedTestsToolbarItem);
                    menuItem = new OleMenuCommand(MenuItemCallback, menuCommandID);
                    menuItem.BeforeQueryStatus += menuItem_BeforeQueryStatus;
                    m_oleMenuCmdService.AddCommand(menuItem);

                    //Stop test item
                    menuCommandID = new CommandID(GuidList.GuidaxUnitTestSsms2016LoaderCmdSet, (int)PkgCmdIdList.stopTestToolbarItem);
                    menuItem = new OleMenuCommand(MenuItemCallback, menuCommandID);
                    menuItem.BeforeQueryStatus += menuItem_BeforeQueryStatus;
                    m_oleMenuCmdService.AddCommand(menuItem);
                }
            }
            catch (Exception e)
            {
                // A failure partway through leaves the commands added so far registered and the
                // remaining ones missing.
                LogHelper.LogException("ImplementMenuCommands:: ", e);
            }

            LogHelper.LogInformation("ImplementMenuCommands finished");
        }

        /// <summary>
        /// Hides the activation command once the product reports as activated. It acts only when
        /// the mapped name equals the namespace constant plus ".Activate" and the item is still
        /// visible. Nothing here ever makes the item visible again.
        /// </summary>
        private void ManageActivateItem(string menuCommandName, OleMenuCommand menuItem)
        {
            if (menuCommandName == StringUtility.Format("{0}{1}", SSMS_COMMAND_TARGET_NAMESPACE, ".Activate") && menuItem.Visible)
            {
                try
                {
                    if (ActivationHelper.IsProductActivated())
                    {
                        LogHelper.LogInformation("Removing menu item");
                        menuItem.Visible = false;
                        LogHelper.LogInformation("Menu item removed");
                    }
                }
                catch (Exception e)
                {
                    // Errors from the activation check are logged, and the item stays visible.
                    LogHelper.LogException("Error removing activation menu", e);
                }
            }
        }

        /// <summary>
        /// Called by the shell before showing a command. It asks the command target for the status
        /// and text of the mapped name and copies both onto the menu item. Until the target exists,
        /// the item keeps its default state.
        /// </summary>
        private void menuItem_BeforeQueryStatus(object sender, EventArgs e)
        {
            if (m_ssmsCommandTarget == null)
            {
                return;
            }
            try
            {
                // get the menu that fired the event
                if (sender is OleMenuCommand menuItem)
                {
                    // Throws KeyNotFoundException for an ID with no table entry; the catch below
                    // logs it and leaves the item unchanged.
                    string name = m_cmdIdToDTECmdName[menuItem.CommandID.ID];
                    ManageActivateItem(name, menuItem);

                    // The current text is passed in by reference, so the target can return a
                    // replacement caption.
                    object text = menuItem.Text;
                    // Starts as Supported only; the target ORs in or replaces flags through the
                    // ref parameter.
                    vsCommandStatus stas = vsCommandStatus.vsCommandStatusSupported;
                    m_ssmsCommandTarget.QueryStatus(name, vsCommandStatusTextWanted.vsCommandStatusTextWantedNone,
                        ref stas, ref text);
                    // The caption is assigned only when it actually changed, which avoids needless
                    // updates on every query.
                    if (!menuItem.Text.Equals(text.ToString()))
                    {
                        menuItem.Text = text as string;
                    }

                    // reflect the checked status of the menu
                    menuItem.Checked = (vsCommandStatus.vsCommandStatusLatched == (vsCommandStatus.vsCommandStatusLatched & stas));
                }
            }
            catch(Exception ex)
            {
                LogHelper.LogException("BeforeQueryStatus:: ", ex);
            }
        }

        /// <summary>
        /// Runs a clicked command by passing its mapped name to the target's Exec with default
        /// options and fresh placeholder in/out objects. Clicks before the target exists are
        /// ignored.
        /// </summary>
        private void MenuItemCallback(object sender, EventArgs e)
        {
            if (m_ssmsCommandTarget == null)
            {
                return;
            }

            // get the menu that fired the event
            if (sender is OleMenuCommand menuItem)
            {
                // start the Exec
                string name = m_cmdIdToDTECmdName[menuItem.CommandID.ID];
                object customIn = new object();
                object customOut = new object();
                bool handled = false;
                // An empty or null mapped name skips Exec, but the activation check below still
                // runs.
                if (!string.IsNullOrEmpty(name))
                {
                    m_ssmsCommandTarget.Exec(name, vsCommandExecOption.vsCommandExecOptionDoDefault, ref customIn,
                        ref customOut, ref handled);
                }

                // Rechecked after Exec, so the activation command disappears as soon as an
                // activation run succeeds, without waiting for the next status query.
                ManageActivateItem(name, menuItem);
            }

        }
        #endregion

        #region Tool windows

        /// <summary>
        /// Places the caller's control alone inside the single explorer tool window instance,
        /// created on first use. It returns a one-entry map from the window frame to that control,
        /// or null if any step throws.
        /// </summary>
        public Dictionary<object, Control> ShowUnitTestExplorerWindow(Control c, bool toShow)
        {
            try
            {
                // Get the instance number 0 of this tool window. This window is single instance so this instance
                // is actually the only one.
                // The last flag is set to true so that if the tool window does not exists it will be created.

                ToolWindowPane window = FindToolWindow(typeof(UnitTestExplorerWindow), 0, true);
                window.Caption = m_ssmsCommandTarget.UnitTestExplorerTitle;
                if (window.Window is Control toolWindowControl)
                {
                    // Existing children are removed, so each call replaces the hosted control
                    // rather than stacking controls.
                    toolWindowControl.Controls.Clear();
                    c.Dock = DockStyle.Fill;
                    toolWindowControl.Controls.Add(c);
                }

                if ((window == null) || (window.Frame == null))
                {
                    throw new NotSupportedException("Cannot create UnitTestExplorerWindow");
                }

                IVsWindowFrame frame = (IVsWindowFrame)window.Frame;
                // MDI child mode is set only when showing. With toShow false, the frame is created
                // and returned but neither re-moded nor shown.
                if (toShow)
                {
                    frame.SetProperty((int)__VSFPROPID.VSFPROPID_FrameMode, VSFRAMEMODE.VSFM_MdiChild);
                }
                Dictionary<object, Control> result = new Dictionary<object, Control>();
                result.Add(frame, c);

                if (!toShow)
                {
                    return result;
                }
                ErrorHandler.ThrowOnFailure(frame.Show());
                return result;
            }
            catch (Exception e)
            {
                LogHelper.LogException("ShowUnitTestExplorerWindow:: ", e);
                return null;
            }
        }
        /// <summary>
        /// Same pattern as the explorer window, but the control docks to the bottom, and the frame
        /// is always set to docked mode and shown. It returns a frame-to-control map, or null on
        /// failure.
        /// </summary>
        public Dictionary<object, Control> ShowProgressBarWindow(Control c)
        {
            try
            {
                // Get the instance number 0 of this tool window. This window is single instance so this instance
                // is actually the only one.
                // The last flag is set to true so that if the tool window does not exists it will be created.

                ToolWindowPane window = FindToolWindow(typeof(ProgressBarHolderWindow), 0, true);
                window.Caption = m_ssmsCommandTarget.ProgressBarWindowTitle;
                if (window.Window is Control toolWindowControl)
                {
                    toolWindowControl.Controls.Clear();
                    c.Dock = DockStyle.Bottom;
                    toolWindowControl.Controls.Add(c);
                }

                if ((window == null) || (window.Frame == null))
                {
                    throw new NotSupportedException("Cannot create ProgressBarWindow");
                }

                IVsWindowFrame frame = (IVsWindowFrame)window.Frame;
                // Forces docked mode on every call, overriding a floating or MDI state the user
                // may have chosen.
                frame.SetProperty((int)__VSFPROPID.VSFPROPID_FrameMode, VSFRAMEMODE.VSFM_Dock);

                Dictionary<object, Control> result = new Dictionary<object, Control>();
                result.Add(frame, c);
                ErrorHandler.ThrowOnFailure(frame.Show());

                return result;
                
            }
            catch (Exception e)
            {
                LogHelper.LogException("ShowProgressBarWindow:: ", e);
                return null;
            }
        }

        /// <summary>
        /// Finds the DTE Command for a name by comparing only the text after the last dot. For
        /// example, "Any.Prefix.Help" matches the entry whose name ends in ".Help". The first match
        /// in dictionary enumeration order is fetched by the command set GUID and its numeric ID.
        /// </summary>
        public Command GetCommand(string cmdName)
        {
            Command result = null;
            try
            {
                foreach (var kvPair in m_cmdIdToDTECmdName)
                {
                    var dteCmd = kvPair.Value.Split('.').Last();
                    var s = cmdName.Split('.').Last();
                    if (dteCmd.Equals(s))
                    {
                        result = m_dte.Value.Commands.Item(GuidList.GuidaxUnitTestSsms2016LoaderCmdSet, kvPair.Key);
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // A null cmdName or a failed DTE lookup ends up here, and the method returns null,
                // as it also does when nothing matched.
                LogHelper.LogException("GetCommand:: ", e);
            }
            return result;
        }
        /// <summary>
        /// Writes SkipLoading = 1 (DWORD) under the package's key, named by the same GUID as the
        /// class attribute, in the 32-bit view of HKEY_CURRENT_USER. The key is opened for writing
        /// but never created, so nothing is written when it does not exist.
        /// </summary>
        private void AddSkipLoadingReg()
        {
            var baseKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.CurrentUser, Microsoft.Win32.RegistryView.Registry32);
            if (baseKey != null)
            {
                // ReSharper disable once StringLiteralTypo
                var skipLoadingKeyPath = @"SOFTWARE\Microsoft\SQL Server Management Studio\13.0\Packages\{C1C335B1-B211-42CD-BCCE-36ABAE688586}";
                var skipLoadingKey = baseKey.OpenSubKey(skipLoadingKeyPath, true);
                if (skipLoadingKey != null)
                {
                    skipLoadingKey.SetValue("SkipLoading", 1, RegistryValueKind.DWord);
                }

                // The null-conditional guards the case where the subkey was absent; the base key
                // is always closed.
                skipLoadingKey?.Close();
                baseKey.Close();
            }
        }
        #endregion





        /////////////////////////////////////////////////////////////////////////////
        // Overriden Package Implementation
        #region Package Members

        /// <summary>
        /// Initialization of the package; this method is called right after the package is sited, so this is the place
        /// where you can put all the initialization code that rely on services provided by VisualStudio.
        /// </summary>
        protected override void Initialize()
        {
            // Called once the package is sited, so services such as the menu command service are
            // available from here on.
            LogHelper.LogInformation("Initialize started");
            base.Initialize();
            // One of four places that write the SkipLoading value, along with the
            // unhandled-exception handler, timer startup and QueryClose.
            AddSkipLoadingReg();
            // The "as" cast yields null if the service is missing or of another type, in which
            // case ImplementMenuCommands registers nothing.
            m_oleMenuCmdService = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
            // Add our command handlers for menu (commands must exist in the .vsct file)
            ImplementMenuCommands();
            LogHelper.LogInformation("Initialize finished");
        }
        /// <summary>
        /// Runs when the host asks whether the package may close. It writes the registry value and
        /// notifies the command target of host shutdown. The close decision is left to the base
        /// implementation.
        /// </summary>
        protected override int QueryClose(out bool canClose)
        {
            AddSkipLoadingReg();
            // The target is null if the startup timer never saw the main window, so no
            // disconnection notice is sent then.
            if (m_ssmsCommandTarget != null)
            {
                Array temp = null;
                m_ssmsCommandTarget.OnDisconnection(Extensibility.ext_DisconnectMode.ext_dm_HostShutdown, ref temp);
            }
            return base.QueryClose(out canClose);

        }
        #endregion

    }
}
