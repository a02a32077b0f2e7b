/*
 * Shared base for the options of every installer verb. It holds the switches that all verbs accept
 * and turns them into an InstallerOptions object. MainOptions calls Validate, then
 * GetInstallerOptions, then ValidateBaseViewModel for silent runs only. If a check fails it
 * reports GetErrors. The defaults here let every check pass.
 */
using SelsaRen.Comply.Installer.Installation.Model;
using CommandLine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Comply.Installer.CommandLineInterface.Options
{
    public class BaseOptions
    {
        [Option(HelpText = "Silent mode. Target SQL Server must be specified.")]
        public bool IsSilent { get; set; }

        [Option("DontRunWizard",
            Required = false,
            HelpText = "Used for testing. Doesn't run installation wizard. Only parses the arguments and constructs InstallerOptions instance.")]
        public bool DontRunWizard { get; set; }

        /// <summary>
        /// Read by GetErrors, which puts each entry on its own line of the message.
        /// </summary>
        public List<string> ValidationErrors { get; set; }

        public virtual bool Validate()
        {
            return true;
        }

        public virtual string GetErrors()
        {
            return string.Join(Environment.NewLine, ValidationErrors.ToArray());
        }

        public virtual InstallerOptions GetInstallerOptions()
        {
            // Subclasses call this first and then set the install type on the result. The session
            // uses Windows authentication against the master database under a fixed application
            // name.
            InstallerOptions installerOptions = new InstallerOptions();
            installerOptions.IsSilent = IsSilent;
            installerOptions.Session.TrustedConnection = true;
            installerOptions.Session.ApplicationName = "SelsaRenAudit installer";
            installerOptions.Session.DatabaseName = "master";

            return installerOptions;
        }

        public virtual bool ValidateBaseViewModel(BaseViewModel baseViewModel)
        {
            return true;
        }
    }
}
