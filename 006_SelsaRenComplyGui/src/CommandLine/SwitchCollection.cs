/*
 * Declares the CLI's switches in two help categories: the main commands and the options for
 * exporting a report. The commands are also kept in CommandsList, which ValidateSwitches counts to
 * allow at most one. Process tests the typed command properties in its own fixed order.
 */
using System.Collections.Generic;
using SelsaRen.Comply.Reports;
using SelsaRen.Common.Cli;

namespace SelsaRen.Comply.Gui.CommandLine
{
    public class SwitchCollection : CliSwitchCollection
    {
        public SwitchCollection() 
        {
            Commands = AddCategory("MainCommands", "Main SelsaRen Audit CLI commands");

            // A new command must be added both to this list and to the dispatch in Process. If it
            // is added here alone, it is counted during validation but never run.
            CommandsList = new List<CliSwitch>();

            // Each switch has a short name, a long name and help text. String switches carry the
            // instance name or the file path as their value.
            StartInstanceCommand = new CliStringSwitch("sta", "start_instance", "Starts an auditing instance (arg is instance name)");

            StopInstanceCommand = new CliStringSwitch("sto", "stop_instance", "Stops an auditing instance (arg is instance name)");

            // Boolean switches take no argument; only IsApplied is read.
            ArchiveRepositoryCommand = new CliBooleanSwitch("ar", "archive_repository", "Archives the central repository database");

            VerifyRepositoryIntegrityCommand = new CliBooleanSwitch("vr", "verify_repository_integrity", "Verifies the repository integrity");

            ExportReportCommand = new CliStringSwitch("er", "export_report", "Exports a report (arg is path of a report definition XML file)");

            CommandsList.AddRange(new CliSwitch[]
                {
                    StartInstanceCommand, StopInstanceCommand, ArchiveRepositoryCommand, VerifyRepositoryIntegrityCommand, ExportReportCommand
                });

            Commands.AddRange(CommandsList);

            ExportReportOptions = AddCategory("ExportReportOptions", "Options for export report command");

            // Defaults to PDF, but GetFileFormat reads it only when the option is applied.
            ExportFormatOption = new CliEnumSwitch("ef", "export_format", "Format of exported report", typeof(ExportFormatType), ExportFormatType.PDF);
            ExportReportOptions.Add(ExportFormatOption);

            // ExportReportCli turns its value into a full path.
            OutputFilenameOption = new CliStringSwitch("of", "output_filename", "Filename of exported report (including path)");
            ExportReportOptions.Add(OutputFilenameOption);
        }

        #region Command

        internal CliCategory Commands { get; private set; }
        internal List<CliSwitch> CommandsList { get; private set; }
        internal CliStringSwitch StartInstanceCommand { get; private set; }
        internal CliStringSwitch StopInstanceCommand { get; private set; }
        internal CliBooleanSwitch ArchiveRepositoryCommand { get; private set; }
        internal CliBooleanSwitch VerifyRepositoryIntegrityCommand { get; private set; }
        internal CliStringSwitch ExportReportCommand { get; private set; }
        #endregion

        #region Export report options

        internal CliCategory ExportReportOptions { get; private set; }

        internal CliEnumSwitch ExportFormatOption { get; private set; }
        internal CliStringSwitch OutputFilenameOption { get; private set; }

        #endregion
    }
}
