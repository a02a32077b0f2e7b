/*
 * Starts the desktop application: it sets up logging, crash handling, visual styles and skins,
 * loads settings, starts telemetry and applies the theme, then uses a named mutex to allow only
 * one running copy before it shows the main form. The order matters: logging comes first so later
 * steps can log, and the exception mode and rendering defaults are set before any form exists.
 * Settings are loaded before telemetry, theming and the updater check, because all three take
 * Settings.Instance. Both exception paths end in OnUnhandledException, which logs the error and
 * passes the stored main form to the crash handler.
 */
using System.Reflection;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using SelsaRen.Activation;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Discover.UI.Helpers;
using SelsaRen.Discover.UI.Properties;
using SelsaRen.Updater;
using DevExpress.Skins;
using Application = System.Windows.Forms.Application;
using IWin32Window = System.Windows.Forms.IWin32Window;
using UnhandledExceptionMode = System.Windows.Forms.UnhandledExceptionMode;

namespace SelsaRen.Discover.UI
{
    internal static class Program
    {
        /// <summary>
        /// Machine-wide data folder under CommonApplicationData; SchedulerList and ServerList build
        /// the same path for their data files.
        /// </summary>
        public static readonly string ProgramDataFolder =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "SelsaRen", "SelsaRenDiscover");

        public static readonly string DocumentsFolder =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SelsaRen",
                "SelsaRen Discover");

        /// <summary>
        /// Per-user local data folder; logs go in its Logs subfolder, and Settings keeps its option
        /// files here.
        /// </summary>
        public static readonly string AppDataFolder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SelsaRen",
            "SelsaRen Discover");

        public static readonly string AppName = "SelsaRen Discover";
        /// <summary>
        /// Name of the system-wide mutex that Main uses to detect a second running copy.
        /// </summary>
        public static string AppMutex = "SelsaRenDiscover";
        /// <summary>
        /// Set in Main from the entry assembly's location, so it is null until Main has run that
        /// step.
        /// </summary>
        public static string ProgramFolder;

        /// <summary>
        /// Owner window for crash reports; it stays null if a crash happens before Main creates the
        /// form.
        /// </summary>
        private static IWin32Window MainForm;

        private static void ApplicationOnThreadException(object sender, ThreadExceptionEventArgs args)
        {
            OnUnhandledException(args.Exception);
        }

        private static void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception; anything else is ignored and not logged.
            var ex = e.ExceptionObject as Exception;
            if (ex != null)
                OnUnhandledException(ex);
        }

        /// <summary>
        /// Points the logger at the Logs folder under AppDataFolder, at Debug level with a 10 MB
        /// size cap. The file name carries the start time to the second, so each start writes a new
        /// file.
        /// </summary>
        private static void InitializeLogging()
        {
            Logger.LogFolder = Path.Combine(AppDataFolder, "Logs");
            Logger.LogFileName = $"SelsaRenDiscover{DateTime.Now.ToString("yyyyMMddhhmmss")}.log";
            Logger.Level = LoggingLevel.Debug;
            Logger.MessageLogged += Logger_MessageLogged;
            Logger.MaxLogSize = 1024 * 1024 * 10; //10 mb

            // A failure to change folder permissions is swallowed, so logging setup never stops
            // startup.
            try
            {
                FileSecurityHelper.SetAllAccess(Logger.LogFolder);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs for every logged message. If anything has pointed Logger.LogFolder elsewhere (the
        /// check is ordinal, so a change of case counts), it re-runs InitializeLogging, which also
        /// resets the file name, level and size cap.
        /// </summary>
        private static void Logger_MessageLogged(LoggingLevel level, string message)
        {
            var logFolder = Path.Combine(AppDataFolder, "Logs");
            if (!string.Equals(Logger.LogFolder, logFolder, StringComparison.Ordinal))
                InitializeLogging();
        }

        [STAThread]
        private static int Main()
        {
            InitializeLogging();

            ProgramFolder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

            ProductInfo.Instance.Initialize(SelsaRenProductId.Discover, null);

            Application.ThreadException += ApplicationOnThreadException;
            // CatchException sends UI-thread exceptions to ThreadException rather than the
            // AppDomain event; WinForms only allows this before the first window is created.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;

            // Both calls must run before any window is created; SetCompatibleTextRenderingDefault
            // throws if called later.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            SkinManager.EnableFormSkins();

            Settings.Instance.Load();

            // Telemetry is tagged "Registered" only when the activation state is Activated; every
            // other state is reported as "Trial".
            Telemetry.Instance.Initialize(
                ActivationManager.Instance().State == ActivationState.Activated ? "Registered" : "Trial",
                Settings.Instance
            );
            Telemetry.Instance.Start();

            Theming.ApplyThemes(Settings.Instance);

            // The mutex is created unowned; disposing it at the end of the block releases the
            // handle after the message loop has ended.
            using (var m = new Mutex(false, AppMutex))
            {
                // The form is built before the mutex check so that the already-running notice has
                // an owner window.
                var mainForm = new MainForm();
                MainForm = mainForm;

                // WaitOne(0, false) tries to take the mutex without waiting and returns false if
                // another process holds it.
                if (!m.WaitOne(0, false))
                {
                    MetroMessage.Info(mainForm,
                        SelsaRen.Discover.UI.Properties.Resources.ProgramAlreadyRunning);
                    // A second copy exits with the same code 0 as a normal run.
                    return 0;
                }

                Logger.Info(
                    $"SelsaRen Discover {Assembly.GetExecutingAssembly().GetName().Version.Major}.{Assembly.GetExecutingAssembly().GetName().Version.Minor}.{Assembly.GetExecutingAssembly().GetName().Version.Build}");

                BaseDatabase.MvoGlobalCheck = false;

                // If the updater check returns true, the message loop never starts and Main
                // returns. Otherwise Application.Run blocks until the main form closes, and the
                // mutex stays held the whole time.
                if (!ProductUpdater.CheckForUpdatesAndRenewalAtStartup(mainForm, Settings.Instance, ActivationManager.Instance()))
                    Application.Run(mainForm);
            }

            return 0;
        }

        /// <summary>
        /// Shared end point of both exception handlers: it logs at Fatal level, then hands the
        /// exception to the crash handler with the main form as owner, which is null before the
        /// form exists.
        /// </summary>
        private static void OnUnhandledException(Exception ex)
        {
            Logger.Fatal(SelsaRen.Discover.UI.Properties.Resources.UnhandledExceptionOccured, ex);
            ErrorHandlingSupport.HandleCrash(MainForm, ex, true);
        }
    }
}
