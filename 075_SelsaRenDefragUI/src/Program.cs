/*
 * Sets up logging, product info, settings and telemetry, then runs in one of two modes. With the
 * "Control" switch set to DeleteRepository, it drops the repository database without showing any
 * UI, clears the stored connection string locally and in the agent, and returns an exit code.
 * Otherwise it installs global exception hooks, normalizes the skin, builds the service locator
 * and may exit early for an update. It then allows a single instance through a named mutex and
 * runs the main form. Unhandled exceptions go to the registered handlers, and settings changes
 * push new health-check intervals to them.
 */
using SelsaRen.Activation;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Defrag.Shared;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Exceptions;
using SelsaRen.Defrag.Shared.Services;
using SelsaRen.Defrag.UI.Extensions;
using SelsaRen.Defrag.UI.Properties;
using SelsaRen.Updater;
using DevExpress.Skins;
using DevExpress.UserSkins;
using System;
using System.Data.Entity.Core;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using IExceptionHandler = SelsaRen.Defrag.Shared.IExceptionHandler;

namespace SelsaRen.Defrag.UI
{
    static class Program
    {
        public static readonly string ProgramDataFolder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelsaRen", "SelsaRenDefrag");

        public static readonly string DocumentsFolder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SelsaRen", "SelsaRen Defrag");

        public static readonly string AgentSetupFileName = "SelsaRenDefragAgent.exe";

        /// <summary>
        /// Set at the start of Main from the entry assembly's location.
        /// </summary>
        public static string ProgramFolder;
        /// <summary>
        /// Owner for crash handling; it stays null until the single-instance check passes, so
        /// earlier crashes are reported without an owner.
        /// </summary>
        private static MainForm MainForm;
        /// <summary>
        /// Starts empty, so exceptions raised before Main fills it are never claimed and always
        /// take the crash path.
        /// </summary>
        private static IExceptionHandler[] m_exceptionHandlers = new IExceptionHandler[0];

        /// <summary>
        /// Assigned in Main in both modes; the exception and settings handlers read it.
        /// </summary>
        public static ServiceLocator Services { get; set; }

        /// <summary>
        /// When present in the arguments, the single-instance check lets a further instance start.
        /// </summary>
        public static readonly string RunSecondInstanceArg = "RunSecondInstance";

        /// <summary>
        /// Tha main entry point for the application.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            Logger.LogFolder = Path.Combine(ProgramDataFolder, "Logs");
            // The yyyyMMddHHmmss stamp is fourteen digits, so each launch gets its own log file
            // unless two launches start in the same second.
            Logger.LogFileName = string.Format("SelsaRenDefrag{0}.log", DateTime.Now.ToString("yyyyMMddHHmmss"));
            Logger.Level = LoggingLevel.Debug;

            ProgramFolder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            CommandLineHelper commandLineParams = new CommandLineHelper(args);
            // Only the value DeleteRepository is acted on, compared case-insensitively; any other
            // value, or none, starts the normal UI.
            string droppedCommand = commandLineParams["Control"];

            ProductInfo.Instance.Initialize(SelsaRenProductId.Defrag);
            Settings settingsOptions = Settings.Load();

            // Initialize the telemetry for UI
            Telemetry.Instance.Initialize(
                ActivationManager.Instance().State == ActivationState.Activated ? "Registered" : "Trial",
                settingsOptions);
            // Telemetry is started before the mode branch, so the delete-repository run is also
            // covered.
            Telemetry.Instance.Start();

            Application.ApplicationExit += (sender, arg) => { OnApplicationExit(); } ;

            // Loaded once and passed to whichever service locator the chosen mode builds.
            var configurationServiceConnectionParameters = RepositoryConnection.Load();

            // Delete mode installs no exception hooks and takes no mutex; failures outside the
            // inner try are logged and return -1.
            if (string.Equals(droppedCommand, "DeleteRepository", StringComparison.OrdinalIgnoreCase))
            {
                Logger.Info("Application launched to delete Repository");
                try
                {
                    Services = new ServiceLocator(settingsOptions, configurationServiceConnectionParameters);

                    // With no connection string there is nothing to drop, so the run returns 0
                    // without touching any settings.
                    if (!string.IsNullOrEmpty(configurationServiceConnectionParameters.ConnectionString))
                    {
                        using (var dataContext = Services.DataContextFactory.Create() as DataContext)
                        {
                            if (dataContext.Database.Exists())
                            {
                                Logger.Info("Deleting Repository...");
                                // Main is synchronous, so the drop is awaited with Wait; a failure
                                // there reaches the outer catch and yields -1.
                                dataContext.DropDatabaseAsync().Wait();
                                Logger.Info("Repository deleted.");
                            }
                        }

                        // A failure while resetting the connection strings is only logged as a
                        // warning and the exit code stays 0; the local copy is cleared first, so
                        // it stays reset even if the agent call fails.
                        try
                        {
                            configurationServiceConnectionParameters.ConnectionString = null;
                            configurationServiceConnectionParameters.Save();
                            Logger.Info("Repository connection string in UI settings has been reset.");

                            using (IConfigurationService configurationService = Services.ConfigurationServiceFactory.Create())
                            {
                                configurationService.SetRepositoryConnectionString(null);
                            }
                            Logger.Info("Repository connection string in Agent settings has been reset.");

                        }
                        catch (Exception e)
                        {
                            Logger.Warning(e.ToString());
                        }                        
                    }
                }
                catch (Exception exception)
                {
                    Logger.Exception(exception);
                    return -1;
                }
                return 0;
            }

            Application.ThreadException += ApplicationOnThreadException;
            // CatchException sends UI-thread exceptions to ThreadException instead of terminating
            // through the domain handler.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;
            // Every instance uses this name, which lets the mutex below detect a running copy.
            const string mutexLabel = "SelsaRenDefrag";

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            SkinManager.EnableFormSkins();

            // Registers the custom skins so ApplyThemes can resolve their names.
            SkinManager.Default.RegisterAssembly(typeof(DevExpressCustom).Assembly);

            Services = new ServiceLocator(settingsOptions, configurationServiceConnectionParameters);
            Services.Settings.Changed += SettingsOnChanged;
            // Order matters: Any stops at the first handler that claims an exception, so the agent
            // handler is asked before the repository handler.
            m_exceptionHandlers = new IExceptionHandler[]
            {
                Services.AgentHealthHandler,
                Services.RepositoryExceptionHandler
            };

            //check if skin is not set and fall back to the default one
            if (settingsOptions.Skin == null)
            {
                // A missing skin falls back to the default skin name and is persisted.
                settingsOptions.Skin = "Visual Studio 2013 Light";
                settingsOptions.SaveWithoutRefresh();
            }
            if (!string.IsNullOrEmpty(settingsOptions.Skin) && settingsOptions.Skin.Contains("Office"))
            {
                // Skin names containing "Office" are also replaced by the default.
                settingsOptions.Skin = "Visual Studio 2013 Light";
                settingsOptions.SaveWithoutRefresh();
            }

            // Runs after the skin has been normalized, so the saved value is the one applied.
            Theming.ApplyThemes(settingsOptions);

            // When the updater returns true, the program exits before the mutex is taken or any
            // form is created.
            if (ProductUpdater.CheckForUpdatesAndRenewalAtStartup(null, Services.Settings, ActivationManager.Instance()))
            {
                return 0;
            }

            // Start the application in only one instance
            using (Mutex mutex = new Mutex(false, mutexLabel))
            {
                // WaitOne(0) tests the mutex without blocking; with RunSecondInstance passed, the
                // run proceeds even if it does not own the mutex.
                if (!mutex.WaitOne(0, false) && !args.Contains(RunSecondInstanceArg))
                {
                    MetroMessage.Info(null, Properties.Resources.ProgrammAlreadyRunning);

                    return 0;
                }

                // Assigned before the trial notice, so crash handling from here on has an owner
                // form.
                MainForm = new MainForm();

                // The message loop runs only if the trial notice returns true; otherwise Main
                // falls through and returns 0.
                if (ActivationUI.ShowTrialNotice(MainForm, ActivationManager.Instance()))
                {
                    Application.Run(MainForm);
                }
            }
            return 0;
        }

        private static void OnApplicationExit()
        {
            Telemetry.Instance.Stop();
        }

        private static void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // An ExceptionObject that is not an Exception is ignored.
            var exception = e.ExceptionObject as Exception;
            if (exception != null)
            {
                OnUnhandledException(exception);
            }
        }

        private static void ApplicationOnThreadException(object sender, ThreadExceptionEventArgs args)
        {
            OnUnhandledException(args.Exception);
        }

        private static void OnUnhandledException(Exception e)
        {
            Exception exception = e.WrapFrameworkException();
            // Handlers are asked in order and the first that returns true stops the search; with
            // an empty array nothing is handled.
            bool handled = m_exceptionHandlers.Any(handler => handler.HandleException(exception));

            if (!handled)
            {
                // Unclaimed exceptions break into an attached debugger, are logged as fatal and go
                // to crash handling.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    System.Diagnostics.Debugger.Break();
                }
                Logger.Fatal(Properties.Resources.UnhandledExceptionOccured, exception);
                ErrorHandlingSupport.HandleCrash(MainForm, exception);
            }
            else
            {
                // A claimed exception is shown only as a warning, with its trailing dot removed.
                string message = exception.GetErrorMessage();
                MetroMessage.Warning(null, message.RemoveLastDot(), MessageBoxButtons.OK);
            }
        }

        private static void SettingsOnChanged(object sender, EventArgs eventArgs)
        {
            // The new intervals take effect without a restart; the handlers were first given the
            // intervals from the constructor.
            Services.AgentHealthHandler.Interval = Services.Settings.AgentHealthCheckInterval;
            Services.RepositoryExceptionHandler.Interval = Services.Settings.RepositoryHealthCheckInterval;
        }
    }
}
