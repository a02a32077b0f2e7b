/*
 * Defines the command-line options the installer parses with the CommandLine library. BaseOptions
 * holds the flags every verb shares and has a Validate hook that passes by default. It also turns
 * the parsed flags into an InstallerOptions instance. UninstallOptions is bound to the "Uninstall"
 * verb, starts from the base InstallerOptions and marks it as an uninstall.
 */
using System.Collections.Generic;
using SelsaRen.Comply.Installer.Installation.Model;
using System;
using SelsaRen.Comply.Shared.Service;

namespace SelsaRen.Comply.Installer.CommandLineInterface.Options
{
    public class BaseOptions
    {
        [CommandLine.OptionAttribute("DontRunWizard", HelpText = "Used for testing. Doesn't run installation wizard. Only parses the arguments and constructs InstallerOptions instance.", Required = false)]
        public bool DontRunWizard { get; set; }

        [CommandLine.OptionAttribute(HelpText = "Silent mode. Target SQL Server must be specified.", Required = false)]
        public bool IsSilent { get; set; }

        /// <summary>
        /// Gets or sets the validation errors.
        /// </summary>
        /// <value>
        /// The validation errors.
        /// </value>
        public List<string> ValidationErrors { get; set; }
        /// <summary>
        /// Subclasses override this to add their own checks and are expected to fill
        /// ValidationErrors when they fail.
        /// </summary>
        public virtual bool Validate()
        {
            // Unless we override it somewhere it will just pass

            return true;
        }
        public virtual string GetErrors()
        {
            // ValidationErrors must be set before this call, since nothing in this class creates
            // the list; ["a", "b"] gives "a" and "b" on separate lines.
            return String.Join(Environment.NewLine, ValidationErrors.ToArray());
        }

        public virtual InstallerOptions GetInstallerOptions()
        {
            return new InstallerOptions
               {
                   IsSilent = this.IsSilent,
               };
        }

        /// <summary>
        /// The default accepts any view model.
        /// </summary>
        public virtual bool ValidateBaseViewModel(BaseViewModel baseViewModel)
        {
            return true;
        }
    }

    [CommandLine.Verb("Uninstall", HelpText = "Uninstall components.")]
    public class UninstallOptions : BaseOptions
    {
        public override InstallerOptions GetInstallerOptions()
        {
            // Starting from the base result keeps IsSilent, so only InstallType needs setting
            // here.
            InstallerOptions options = base.GetInstallerOptions();

            options.InstallType = Installation.Enums.InstallType.Uninstall;

            return options;
        }
    }
}
