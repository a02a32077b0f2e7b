/*
 * Entry point of the installer executable. Main first sets up culture, product info, logging and
 * WinForms, then parses the arguments into MainOptions. Install, Uninstall, Update and Upgrade run
 * without the silent flag open the installation wizard, which runs the product installer with a
 * progress display. Every other case goes to ProcessNonUICommands, which reports its result
 * through Environment.ExitCode. Logging has to be configured before anything logs, and any failure
 * becomes exit code -1 after being logged.
 */
using SelsaRen.Comply.Installer.CommandLineInterface.Options;
using SelsaRen.Comply.Installer.Installation;
using SelsaRen.Comply.Installer.Installation.Enums;
using SelsaRen.Comply.Installer.Installation.Model;
using SelsaRen.Comply.Installer.Installation.RemoteInstallation;
using SelsaRen.Comply.Installer.Installation.Upgrade;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI;
using SelsaRen.Comply.Installer.Wizardry;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Messages = SelsaRen.Common.UI.Forms.Messages;

namespace SelsaRen.Comply.Installer.CommandLineInterface
{
    public class ProductInstallerConsole
    {
        /// <summary>
        /// These commands open the wizard unless silent. Silent runs of them go to
        /// ProcessNonUICommands, where Uninstall, Update and Upgrade reach the default case, which
        /// logs them as unhandled and sets exit code -1.
        /// </summary>
        public static readonly InstallerCommands[] CommandsWithUI = new[] { InstallerCommands.Install, InstallerCommands.Uninstall, InstallerCommands.Update, InstallerCommands.Upgrade };

        /// <summary>
        /// Guards SetCompatibleTextRenderingDefault so that it is called at most once in this
        /// process.
        /// </summary>
        private static bool s_calledSetCompatibleTextRenderingDefault = false;

        /// <summary>
        /// this gets set to true when command line produces logfile functionality.
        /// </summary>
        public static bool LoggingConfigured { get; set; }


        /// <summary>
        /// Every failure path returns or exits with DefaultExitCodeFail; only a completed run
        /// returns 0.
        /// </summary>
        public const int DefaultExitCodeSuccess = 0;
        public const int DefaultExitCodeFail = -1;

        /// <summary>
        /// Returns the process exit code, either directly or taken from Environment.ExitCode after
        /// a console command.
        /// </summary>
        public static int Main(string[] args)
        {
            // Initialize sits outside the try because it handles its own failures by ending the
            // process with -1.
            Initialize(args);

            try
            {
                LogHelper.Log("Parsing command line options.");
                // Parse errors go to HandleErrorInParsingArguments, which ends the process rather
                // than returning here.
                var options = MainOptions.GetOptions(args, HandleErrorInParsingArguments);
                LogHelper.Log("Parsed input arguments.");
                if (RedirectForTestingInNonReleaseBuild(options))
                {
                    return DefaultExitCodeSuccess;
                }

                // if command is of Type Install, Upgrade, Uninstall
                if (CommandsWithUI.Contains(options.Command) && !options.SelectedOptions.IsSilent)
                {
                    LogHelper.Log("Converting input arguments to InstallerOptions and validating.");
                    // A null result is treated as invalid arguments.
                    var installOptions = options.GetInstallerOptions();
                    if (installOptions != null)
                    {
                        LogHelper.Log("Arguments are validated. Running installation wizard.");
                        // With DontRunWizard the arguments are only converted and validated, and
                        // the run succeeds without showing the wizard.
                        return options.SelectedOptions.DontRunWizard ? DefaultExitCodeSuccess : RunWizard(installOptions);
                    }
                    LogHelper.Error("Error in arguments. Exiting installer.");
                    FailFriendly();
                    return DefaultExitCodeFail;
                }
                else //console commands
                {
                    ProcessNonUICommands(options);
                    // Console commands return nothing; they report failure by setting
                    // Environment.ExitCode, which stays 0 if they never set it.
                    return Environment.ExitCode;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex, "Error in installer:");
                FailFriendly();
                return DefaultExitCodeFail;
            }
        }

        /// <summary>
        /// Process non UI commands:  Install, InstallRemote, UpdateRemote
        /// </summary>
        /// <param name="options"></param>
        private static void ProcessNonUICommands(MainOptions options)
        {
            switch (options.Command)
            {
                case InstallerCommands.Install:
                    var productInstaller = new ProductInstaller();
                    var installOptions = options.GetInstallerOptions();
                    if (installOptions != null)
                    {
                        LogHelper.Log("Arguments are validated. Running installation wizard.");
                        // Runs the install or uninstall on the calling thread, with no wizard or
                        // progress display.
                        productInstaller.InstallUninstallComponents(options.GetInstallerOptions());
                    }
                    else
                    {
                        LogHelper.Error("Error in arguments. Exiting installer.");
                        FailFriendly();
                        Environment.ExitCode = DefaultExitCodeFail;
                    }
                    break;
                case InstallerCommands.InstallRemote:
                    RemoteInstaller.InstallRemote(options.InstallRemoteVerb);
                    break;
                case InstallerCommands.UpdateRemote:
                    UpdateProcess.UpdateRemote();
                    break;
                default:
                    LogHelper.Error("Unhandled command: ", options.Command);
                    Environment.ExitCode = DefaultExitCodeFail;
                    break;
            }
        }

        private static void FailFriendly()
        {
        }

        private static int RunWizard(InstallerOptions options)
        {
            // The callback holds the installation work. It runs the installer through
            // InstallerWithProgress and then shows all accumulated warnings, one per line, in a
            // single dialog.
            var result = InstallationWizard.ShowWizard(options, () =>
                                   {
                                       var installer = new ProductInstaller();
                                       InstallerWithProgress.Start(installer, null, options);
                                       LogHelper.Log("Installer process has finished. Number of warnings:", options.Warnings.Count);
                                       if (options.Warnings.Count > 0)
                                       {
                                           Messages.ShowWarning(string.Join(Environment.NewLine, options.Warnings.ToArray()));
                                       }
                                   }, new Icon(SharedResources.GetComplyIcon()));
            LogHelper.Log("Finished running installation wizard.");
            // An error flagged by InstallerWithProgress or a Cancel result gives -1. A wizard that
            // ends with any other result and no error gives 0.
            var exitCode = InstallerWithProgress.HasError || result == DialogResult.Cancel ? DefaultExitCodeFail : DefaultExitCodeSuccess;
            if (exitCode != DefaultExitCodeSuccess)
            {
                LogHelper.Log("User either pressed Cancel in wizard or an error occurred.");
                FailFriendly();
            }
            // Stored in Environment.ExitCode as well as returned, matching how the console
            // commands report their result.
            Environment.ExitCode = exitCode;
            return exitCode;
        }

        private static void Initialize(string[] args)
        {
            try
            {
                // A fixed en-US culture makes formatting and parsing on this thread the same on
                // every machine locale.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                ProductUrl.InitializeProductInfo(typeof(ProductInstallerConsole).Assembly);
                // Must come before the first LogHelper.Log call on the next line, so that the
                // message goes to the configured log file.
                ConfigureLogging(args);
                LogHelper.Log("Starting installation wizard.");
                Application.EnableVisualStyles();
                SetCompatibleTextRenderingDefaultToFalse();
                // Catches exceptions left unhandled on WinForms UI threads, logs them and passes
                // them to the crash handler.
                Application.ThreadException += (sender, e) =>
                {
                    LogHelper.Log(e.Exception, "Unhandled error in installer:");
                    ErrorHandlingSupport.HandleCrash(null, e.Exception, true);
                };
            }
            catch (Exception ex)
            {
                // Writes to the console only in an interactive session, because logging may be the
                // step that failed.
                if (Environment.UserInteractive)
                    Console.WriteLine(ex.ToString());
                // Errors from logging are swallowed here so that the process still reaches
                // Environment.Exit.
                try
                {
                    LogHelper.Log(ex, "Error initializing installer:");
                }
                catch { }
                FailFriendly();
                // Environment.Exit ends the process at once, so Main never runs after a failed
                // initialization.
                Environment.Exit(DefaultExitCodeFail);
            }
        }

        private static void SetCompatibleTextRenderingDefaultToFalse()
        {
            if (!s_calledSetCompatibleTextRenderingDefault)
            {
                s_calledSetCompatibleTextRenderingDefault = true;
                Application.SetCompatibleTextRenderingDefault(false);
            }
        }

        /// <summary>
        /// When we are using the command line, we should be a child process to an UAC launched process,
        /// but this doesn't initialize the logging.  Here, we do that.  We also change the log location if we're in an update.
        /// </summary>
        /// <param name="args"></param>
        public static void ConfigureLogging(string[] args)
        {
            // Only the first call takes effect, so later calls keep writing to the first log file.
            if (!LoggingConfigured)
            {
                string programData = ComplyFileSystem.ComplyGuiProgramDataFolder;
                // when updating remote installations, that folder may not be installed yet.
                if (args.Length > 0 && args[0].Equals("UpdateRemote"))
                {
                    programData = Constants.DefaultFolder;
                }
                // The log folder is created here because the logger writes into it and it may not
                // exist yet.
                if (!Directory.Exists(programData))
                    Directory.CreateDirectory(programData);
                Logger.LogFolder = programData;
                Logger.Level = Common.Logging.LoggingLevel.Debug;
                // The timestamp uses an invariant culture and has one-second resolution. Each run
                // normally gets its own file, but two runs started in the same second share a
                // name.
                Logger.LogFileName = string.Format("SelsaRen.Comply.Installer.{0}.log", DateTime.Now.ToString("yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture));
                LoggingConfigured = true;
            }
        }

        /// <summary>
        /// Redirect to other process for testing, not normally used.
        /// </summary>
        /// <param name="options"></param>
        /// <returns></returns>
        private static bool RedirectForTestingInNonReleaseBuild(MainOptions options)
        {
            return false;
        }

        /// <summary>
        /// Callback for argument parse errors; it ends the process with -1.
        /// </summary>
        private static void HandleErrorInParsingArguments()
        {
            LogHelper.Error("Error parsing arguments.");
            FailFriendly();
            Environment.Exit(DefaultExitCodeFail);
        }
    }
}
