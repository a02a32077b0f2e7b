/*
 * Serves as the installer's console entry point. Main first runs Initialize, which fixes the
 * culture, starts a timestamped trace log, prepares Windows Forms and hooks unhandled UI-thread
 * exceptions; only then does it parse the arguments. Install, Uninstall, Update and Upgrade
 * without the silent flag go through the wizard and then the progress dialog in RunWizard, and
 * every other command goes to ProcessNonUICommands. The result returns as an exit code, -1 for
 * failure, and RunWizard reads the static InstallerWithProgress.HasError flag that the progress
 * run sets.
 */
using SelsaRen.Comply.Installer.CommandLineInterface.Options;
using SelsaRen.Comply.Installer.Installation;
using SelsaRen.Comply.Installer.Installation.Enums;
using SelsaRen.Comply.Installer.Installation.RemoteInstallation;
using SelsaRen.Comply.Installer.Wizardry;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI;
using CommandLine.Text;
using RemEx;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
namespace SelsaRen.Comply.Installer.CommandLineInterface
{
    public class ProductInstallerConsole
    {
        /// <summary>
        /// The verb commands in MainOptions that will show a UI. If the command is one of these and IsSilent is not true, the UI will be used.
        /// </summary>
        public static readonly SelsaRen.Comply.Installer.Installation.Enums.InstallerCommands[] CommandsWithUI = 
        {
            SelsaRen.Comply.Installer.Installation.Enums.InstallerCommands.Install,
            SelsaRen.Comply.Installer.Installation.Enums.InstallerCommands.Uninstall,
            SelsaRen.Comply.Installer.Installation.Enums.InstallerCommands.Update,
            SelsaRen.Comply.Installer.Installation.Enums.InstallerCommands.Upgrade
        };

        public const int DefaultExitCodeSuccess = 0;

        public const int DefaultExitCodeFail = -1;

        /// <summary>
        /// Process-wide guard for SetCompatibleTextRenderingDefaultToFalse; once true, later calls
        /// do nothing.
        /// </summary>
        private static bool s_calledSetCompatibleTextRenderingDefault = false;

        /// <summary>
        /// Passed to MainOptions.GetOptions as the parse-error callback; it ends the whole process
        /// with -1 through Environment.Exit, so Main never gets a parsed result back in that case.
        /// </summary>
        private static void HandleErrorInParsingArguments()
        {
            LogHelper.Error("Error parsing arguments.");
            FailFriendly();
            Environment.Exit(DefaultExitCodeFail);
        }

        /// <summary>
        /// Set after the first ConfigureLogging run, so repeated calls keep the same log folder and
        /// file name instead of starting a new log.
        /// </summary>
        public static bool LoggingConfigured
        {
            get;
            set;
        }

        /// <summary>
        /// Configures logging and log file names.
        /// </summary>
        public static void ConfigureLogging(string[] args)
        {
            if (!LoggingConfigured)
            {
                string folder = ComplyFileSystem.ComplyGuiProgramDataFolder;
                // The raw first argument is checked before any parsing, case-sensitively, so only
                // a literal UpdateRemote moves the log to Constants.DefaultFolder.
                if (args.Length > 0 && args[0].Equals("UpdateRemote"))
                {
                    folder = Constants.DefaultFolder;
                }

                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                Logger.LogFolder = folder;
                Logger.Level = Common.Logging.LoggingLevel.Trace;
                // The fourteen-digit local timestamp uses the invariant culture; runs started in
                // different seconds get separate files, while two runs in the same second share
                // one name.
                Logger.LogFileName = String.Format("SelsaRen.Audit.Installer.{0}.log", (DateTime.Now).ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture));
                LoggingConfigured = true;
            }
        }

        /// <summary>
        /// As shown this returns false, so Main goes on to dispatch the parsed command.
        /// </summary>
        private static bool RedirectForTestingInNonReleaseBuild(MainOptions options)
        {
            return false;
        }

        public static int Main(string[] args)
        {
            // Initialize runs outside the try block; its own failures end the process there
            // instead of reaching the catch below.
            Initialize(args);

            try
            {
                LogHelper.Log("Parsing command line options.");
                MainOptions parsedArguments = MainOptions.GetOptions(args, HandleErrorInParsingArguments);
                LogHelper.Log("Parsed input arguments.");

                if (!RedirectForTestingInNonReleaseBuild(parsedArguments))
                {
                    // Commands that have UI
                    // For the command line to use an early UI, IsSilent must be false. If it is true, we will follow the silent (non-UI) path.
                    if (CommandsWithUI.Contains(parsedArguments.Command) && !parsedArguments.SelectedOptions.IsSilent)
                    {
                        LogHelper.Log("Converting input arguments to InstallerOptions and validating.");

                        // A null result means conversion or validation failed; that case ends with
                        // -1 and no wizard.
                        Installation.Model.InstallerOptions options = parsedArguments.GetInstallerOptions();

                        if (options != null)
                        {
                            LogHelper.Log("Arguments are validated. Running installation wizard.");
                            return RunWizard(options);
                        }
                        else
                        {
                            LogHelper.Error("Error in arguments. Exiting installer.");
                            FailFriendly();
                            return DefaultExitCodeFail;
                        }
                    }

                    // Commands that don't have a UI.
                    ProcessNonUICommands(parsedArguments);
                }

                // Reached after non-UI commands; ProcessNonUICommands sets -1 on failure, and
                // otherwise this is whatever was set during the run, 0 if nothing set it.
                return Environment.ExitCode;
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex, "Error in installer:");
                FailFriendly();

                return DefaultExitCodeFail;
            }
        }

        private static void ProcessNonUICommands(MainOptions options)
        {
            // Only Install, UpdateRemote and InstallRemote are handled; a silent Uninstall, Update
            // or Upgrade, like any unlisted command, reaches the default branch and sets -1.
            switch (options.Command)
            {
                case Installation.Enums.InstallerCommands.Install:
                case Installation.Enums.InstallerCommands.UpdateRemote:
                    // Not an early UI dialog, so there's no point in converting and validating here.
                    ProductInstaller productInstaller = new ProductInstaller();
                    Installation.Model.InstallerOptions installOptions = options.GetInstallerOptions();

                    if (installOptions != null)
                    {
                        LogHelper.Log("Arguments are validated. Running installation wizard.");
                        productInstaller.InstallUninstallComponents(options.GetInstallerOptions());
                    }
                    else
                    {
                        LogHelper.Error("Error in arguments. Exiting installer.");
                        FailFriendly();
                        Environment.ExitCode = DefaultExitCodeFail;
                    }
                    break;
                case Installation.Enums.InstallerCommands.InstallRemote:
                    RemoteInstaller.InstallRemote(options.InstallRemoteVerb);
                    break;
                default:
                    LogHelper.Error("Unhandled command: ", options.Command);
                    Environment.ExitCode = DefaultExitCodeFail;
                    break;
            }
        }

        private static void FailFriendly()
        {
            // Not currently used, it can be used to perform a failure action that is friendlier than just calling Environment.Exit.
        }

        private static int RunWizard(Installation.Model.InstallerOptions options)
        {
            // Only OK continues to the installation; Cancel or any other result skips straight to
            // the exit code.
            DialogResult installResult = InstallationWizard.ShowWizard(options);

            if (installResult == DialogResult.OK)
            {
                // copy files, install, uninstall
                var productInstaller = new ProductInstaller();
                // The boolean result of Start is not used; success is judged below from the static
                // InstallerWithProgress.HasError.
                InstallerWithProgress.Start(productInstaller, null, options);

                LogHelper.Log("Installer process has finished. Number of warnings:", options.Warnings.Count);

                // If we got any warnings, show results.
                if (options.Warnings.Count > 0)
                {
                    SelsaRen.Common.UI.Forms.MetroMessage.Warning(string.Join(Environment.NewLine, options.Warnings.ToArray()), MessageBoxButtons.OK);
                }
            }

            LogHelper.Log("Finished running installation wizard.");

            // Example: wizard OK and the progress run throws, so HasError is true and the code is
            // -1; wizard Cancel gives -1 without installing; a result that is neither OK nor
            // Cancel gives 0 unless HasError was already set.
            int exitCode = (InstallerWithProgress.HasError || installResult == DialogResult.Cancel) ? -1 : 0;

            if (exitCode != 0)
            {
                LogHelper.Log("User either pressed Cancel in wizard or an error occurred.");
                FailFriendly();
            }

            Environment.ExitCode = exitCode;
            return exitCode;
        }

        private static void Initialize(string[] args)
        {
            try
            {
                // Set before logging starts, so formatting during the run uses en-US whatever the
                // machine's settings are.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                ConfigureLogging(args);

                LogHelper.Log("Starting installation wizard.");

                //Enabling UI elements
                Application.EnableVisualStyles();
                // Causes the UI to look funky if set to true.
                SetCompatibleTextRenderingDefaultToFalse();

                //Handling exceptions
                Application.ThreadException += (sender, e) =>
                {
                    // Exceptions thrown on the Windows Forms UI thread are logged and shown to the
                    // user instead of ending the process.
                    LogHelper.Log(e.Exception, "Unhandled error in installer:");
                    ErrorHandlingSupport.DisplayException(e.Exception, true, string.Empty, ProductInfo.Instance);
                };
            }
            catch (Exception ex)
            {
                if (Environment.UserInteractive)
                {
                    Console.WriteLine(ex.ToString());
                }

                // Logging may be what failed, for example if ConfigureLogging threw, so an error
                // from logging here is swallowed before exiting.
                try
                {
                    LogHelper.Log(ex, "Error initializing installer:");
                }
                catch { }

                FailFriendly();
                Environment.Exit(DefaultExitCodeFail);
            }
        }

        private static void SetCompatibleTextRenderingDefaultToFalse()
        {
            // It cannot be called more than once
            if (!s_calledSetCompatibleTextRenderingDefault)
            {
                s_calledSetCompatibleTextRenderingDefault = true;
                // Windows Forms accepts this call only before the first window is created and
                // throws afterwards, which is why Initialize runs it before any wizard or dialog.
                Application.SetCompatibleTextRenderingDefault(false);
            }
        }
    }
}
