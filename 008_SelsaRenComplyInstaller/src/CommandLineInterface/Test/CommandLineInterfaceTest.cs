/*
 * Runs the installer's entry point once for each command-line template, covering every component
 * combination in both interactive and silent form. RunAll resets the machine and fills each
 * template's {Name} placeholders from an anonymous object, and ExecuteInstaller runs the result.
 * After a silent run, the product is uninstalled and cleaned, so every command starts from the
 * same state.
 */
using SelsaRen.Comply.Installer.CommandLineInterface.Options;
using SelsaRen.Comply.Shared.Formatting;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace SelsaRen.Comply.Installer.CommandLineInterface.Test
{
    public class CommandLineInterfaceTest
    {
        public static void RunAll()
        {
            ProductInstallerConsole.ConfigureLogging();
            // Removes any existing installation and cleans up, then copies files to program data.
            // ExecuteInstaller repeats the same reset after each silent run.
            TestSetupHelper.UninstallBySetupAndClean();
            TestSetupHelper.CopyToProgramData(false);

            // The property names match the {Name} placeholders in the command templates below, and
            // HaackFormat reads the values from this object.
            var tuple = new
            {
                ServicePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Service"),
                FullInstanceNameCrd = @"dbhost.example\SQL2008R2",
                CentralInstanceAddress = "dbhost.example",
                ServiceCredentialsUsername = "testuser",
                ServiceCredentialsPassword = "<password>",
                WebConsoleCredentialsUsername = "testuser",
                WebConsoleCredentialsPassword = "<password>"
            };

            // Each component set appears twice. The first form is interactive and only parses. The
            // second adds --IsSilent plus the credentials and addresses that the component needs.
            // Multiple components are joined with a colon, e.g. Central:WebConsole.
            var commands = new List<string>
            {
                "Install --Components=Central --ServicePath={ServicePath}",
                "Install --Components=Central --ServicePath={ServicePath} --IsSilent --FullInstanceNameCrd={FullInstanceNameCrd} --ServiceCredentialsUsername={ServiceCredentialsUsername} --ServiceCredentialsPassword={ServiceCredentialsPassword}",
                "Install --Components=WebConsole",
                "Install --Components=WebConsole --IsSilent --FullInstanceNameCrd={FullInstanceNameCrd} --WebConsoleCredentialsUsername={WebConsoleCredentialsUsername} --WebConsoleCredentialsPassword={WebConsoleCredentialsPassword}",
                "Install --Components=Auditing --ServicePath={ServicePath}",
                "Install --Components=Auditing --ServicePath={ServicePath} --IsSilent --CentralInstanceAddress={CentralInstanceAddress} --ServiceCredentialsUsername={ServiceCredentialsUsername} --ServiceCredentialsPassword={ServiceCredentialsPassword}",
                "Install --Components=Central:WebConsole --ServicePath={ServicePath}",
                "Install --Components=Central:WebConsole --ServicePath={ServicePath} --IsSilent --FullInstanceNameCrd={FullInstanceNameCrd} --ServiceCredentialsUsername={ServiceCredentialsUsername} --ServiceCredentialsPassword={ServiceCredentialsPassword} --WebConsoleCredentialsUsername={WebConsoleCredentialsUsername} --WebConsoleCredentialsPassword={WebConsoleCredentialsPassword}",
                "Install --Components=Auditing:WebConsole --ServicePath={ServicePath}",
                "Install --Components=Auditing:WebConsole --ServicePath={ServicePath} --IsSilent --CentralInstanceAddress={CentralInstanceAddress} --FullInstanceNameCrd={FullInstanceNameCrd} --ServiceCredentialsUsername={ServiceCredentialsUsername} --ServiceCredentialsPassword={ServiceCredentialsPassword} --WebConsoleCredentialsUsername={WebConsoleCredentialsUsername} --WebConsoleCredentialsPassword={WebConsoleCredentialsPassword}"
            };

            foreach (var command in commands)
            {
                ExecuteInstaller(command, tuple);
            }
        }

        private static void ExecuteInstaller(string commandLineArguments, object source)
        {
            commandLineArguments = HaackFormatter.HaackFormat(commandLineArguments, source);

            var args = StringHelper.CommandLineToArgs(commandLineArguments).ToList();

            // Non-silent runs get --DontRunWizard. The silent check is a substring test on the
            // formatted command line.
            if (!commandLineArguments.Contains("--IsSilent"))
                args.Add("--DontRunWizard");

            ProductInstallerConsole.Main(args.ToArray());

            // After a silent run, the log file is preserved, and the product is then uninstalled
            // through the installer and cleaned. Program data is copied again, which restores the
            // state RunAll starts from.
            if (commandLineArguments.Contains("--IsSilent"))
            {
                TestSetupHelper.PreserveLogFile();
                TestSetupHelper.UninstallbyInstaller();
                TestSetupHelper.Clean();
                TestSetupHelper.CopyToProgramData(false);
            }
        }
    }
}
