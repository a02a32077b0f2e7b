/*
 * Parses the installer's command line into one verb-specific options object and turns that into
 * InstallerOptions. GetOptions finds the verb types by reflection: they are this class's
 * properties whose types derive from BaseOptions. It replaces the matching property with the
 * parsed instance and records the verb name. Command and SelectedOptions map that name back to the
 * property. GetInstallerOptions validates it and builds the result, or logs the errors and returns
 * null.
 */
using SelsaRen.Comply.Installer.Installation.Enums;
using SelsaRen.Comply.Installer.Installation.Model;
using SelsaRen.Comply.Shared;
using CommandLine;
using CommandLine.Text;
using System;
using System.Linq;

namespace SelsaRen.Comply.Installer.CommandLineInterface.Options
{
    public class MainOptions
    {
        /// <summary>
        /// Holds the verb name taken from the parsed type's VerbAttribute, e.g. "UpdateRemote". It
        /// stays null until a parse succeeds.
        /// </summary>
        private string m_verb;

        public InstallOptions InstallVerb { get; set; }

        public UninstallOptions UninstallVerb { get; set; }

        public UpgradeOptions UpgradeVerb { get; set; }

        public UpdateOptions UpdateVerb { get; set; }

        public UpdateRemoteOptions UpdateRemoteVerb { get; set; }

        public InstallRemoteOptions InstallRemoteVerb { get; set; }

        /// <summary>
        /// Every verb property starts with a default instance, so none is null even if parsing
        /// never replaces it.
        /// </summary>
        public MainOptions()
        {
            InstallVerb = new InstallOptions();
            UninstallVerb = new UninstallOptions();
            UpgradeVerb = new UpgradeOptions();
            UpdateVerb = new UpdateOptions();
            InstallRemoteVerb = new InstallRemoteOptions();
            UpdateRemoteVerb = new UpdateRemoteOptions();
        }

        public string GetUsage(string verb)
        {
            // Builds help for a single verb by parsing the verb followed by "--help" against the
            // same reflected verb types that GetOptions uses.
            return HelpText.AutoBuild(new Parser().ParseArguments(new[] { verb, "--help" }, typeof(MainOptions).GetProperties().Select(p => p.PropertyType).Where(t => typeof(BaseOptions).IsAssignableFrom(t)).ToArray()));
        }

        public void SetVerb(string verb)
        {
            m_verb = verb;
        }

        public InstallerCommands Command
        {
            get { return EnumHelper.ToEnum<InstallerCommands>(m_verb); }
        }

        public BaseOptions SelectedOptions
        {
            get
            {
                // Any value without a case here throws. A new verb therefore needs both a property
                // and a case in this switch.
                switch (Command)
                {
                    case InstallerCommands.Install:
                        return InstallVerb;
                    case InstallerCommands.Update:
                        return UpdateVerb;
                    case InstallerCommands.Upgrade:
                        return UpgradeVerb;
                    case InstallerCommands.Uninstall:
                        return UninstallVerb;
                    case InstallerCommands.InstallRemote:
                        return InstallRemoteVerb;
                    case InstallerCommands.UpdateRemote:
                        return UpdateRemoteVerb;
                    default:
                        throw new Exception("Unknown command.");
                }
            }
        }

        public static MainOptions GetOptions(string[] args, Action failedDelegate)
        {
            MainOptions options = new MainOptions();
            // Option names match regardless of case, unrecognized switches are skipped instead of
            // failing the parse, and help or error text goes to standard error.
            var cmdParser = new CommandLine.Parser((settings) =>
            {
                settings.CaseSensitive = false;
                settings.IgnoreUnknownArguments = true;
                settings.HelpWriter = Console.Error;
            });

            // On success, the property whose type equals the parsed type receives the instance. On
            // failure, failedDelegate runs, and the returned object keeps its default instances
            // and has no verb name.
            cmdParser.ParseArguments(args, typeof(MainOptions).GetProperties().Select(p => p.PropertyType).Where(t => typeof(BaseOptions).IsAssignableFrom(t)).ToArray())
              .WithParsed(subOptions =>
              {
                  // if parsing succeeds the verb name and correct instance
                  // will be passed to onVerbCommand delegate (string,object)
                  typeof(MainOptions).GetProperties().First(p => p.PropertyType == subOptions.GetType()).SetValue(options, subOptions);
                  options.SetVerb(((VerbAttribute)Attribute.GetCustomAttribute(subOptions.GetType(), typeof(VerbAttribute))).Name);
              })
              .WithNotParsed(errors => failedDelegate());

            return options;
        }

        public InstallerOptions GetInstallerOptions()
        {
            if (SelectedOptions.Validate())
            {
                InstallerOptions installerOptions = SelectedOptions.GetInstallerOptions();

                // Upgrades also need the bin folder of the installed version, which is derived
                // from InstalledVersion.
                if (installerOptions.IsUpgrade)
                {
                    installerOptions.PreviousVersionBinPath =
                        Constants.GetVersionSpecificBinPath(installerOptions.InstalledVersion);
                }

                // Interactive runs return here without the view-model check. Silent runs must also
                // pass ValidateBaseViewModel.
                if (!SelectedOptions.IsSilent || SelectedOptions.ValidateBaseViewModel(new BaseViewModel(installerOptions)))
                {
                    return installerOptions;
                }
            }

            // Reached when either check fails. The errors always go to the log, and also to the
            // console in an interactive session. The caller then gets null.
            LogHelper.Error(SelectedOptions.GetErrors());

            if(Environment.UserInteractive)
            {
                Console.WriteLine(SelectedOptions.GetErrors());
            }

            return null;
        }
    }
}
