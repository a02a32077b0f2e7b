/*
 * Runs the command-line mode. It declares its switches through SwitchCollection and checks that at
 * most one command is given. Process then opens a ClientCommunicationManager, sends the message
 * for the chosen command and maps the reply to an exit code. SendMessage and IsSuccess serve every
 * command branch, and ExportReportCli reaches them through SubCli. Switches must be assigned by
 * CreateSwitches before validation or Process run, and CommunicationManager is set only inside
 * Process. Exceptions inside Process are logged, shown on the console and turned into exit code 1.
 */
using SelsaRen.Comply.Shared.Helpers;
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using SelsaRen.Comply;
using SelsaRen.Common.Cli;
using SelsaRen.Comply.Shared.Communication;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Audit.Shared.Ui;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Common.Logging;

namespace SelsaRen.Comply.Gui.CommandLine
{
    public partial class CommandLineInterface : CliProcessor
    {
        /// <summary>
        /// Log format for CLI errors: {0} is the numeric error code and {1} the message. Process
        /// logs with code 1, and ThrowCliException logs with the code it is given.
        /// </summary>
        const string CLI_ERROR_LOG_TRACE = "CLI error occurred ({0}): {1}";

        /// <summary>
        /// All switches of the command line interface
        /// </summary>
        public SwitchCollection Switches { get; set; }

        /// <summary>
        /// Set only inside Process. SendMessage dereferences it, and ExportReportCli also calls
        /// SendMessage, so no message can be sent before Process has created and started it.
        /// </summary>
        public ClientCommunicationManager CommunicationManager { get; private set; }

        public ExportReportCli ExportReportCli { get; set; }

        public CommandLineInterface()
        {
            // Passes this instance so the export helper can reach Switches, SendMessage and
            // console output through SubCli.
            ExportReportCli = new ExportReportCli(this);
        }

        protected override string AppOptionsAsString
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// Get a help link for the support forum
        /// </summary>
        protected override string ProductSupportForum
        {
            get { return ProductUrl.GetHelpLink(HelpLinks.SupportForumLink, null); }
        }

        /// <summary>
        /// Keeps the new collection in Switches so its typed command and option properties can be
        /// read later. The same object is handed back to the base class.
        /// </summary>
        protected override CliSwitchCollection CreateSwitches()
        {
            Switches = new SwitchCollection();
            return Switches;
        }

        protected override void InitializeAndValidateOptions(CliSwitchCollection switchesCollection)
        {
            // The cast relies on this being the SwitchCollection built in CreateSwitches.
            SwitchCollection switches = (SwitchCollection)switchesCollection;

            // Validation runs before the verbose output, so an invalid command line throws a
            // CliException before anything is echoed.
            ValidateSwitches(switches);

            OutputVerboseInfo(switches);
        }

        private void ValidateSwitches(SwitchCollection switches)
        {
            //Make sure there is at most one command
            if(switches.CommandsList.Where(c => c.IsApplied).Count() > 1)
            {
                // Error code 2 marks conflicting commands. For example, applying both
                // start_instance and archive_repository gives a count of 2 and throws here.
                ThrowCliException(2, "Please specify a single command.");
            }

            if (switches.ExportReportCommand.IsApplied)
            {
                // Export-specific checks are delegated only when the export command is applied.
                ExportReportCli.ValidateSwitches(switches);
            }
        }

        public static string GetRunWithHelpMessage()
        {
            // Points the user at the console (.com) build of the same executable, for example
            // SelsaRen.Audit.Gui.com.
            return MiscFormatting.FormatWith("\nRun {0} /help for more information.", "SelsaRen.Audit.Gui.exe".Replace(".exe", ".com"));
        }

        protected override int Process()
        {
            int rc = 0;
            try
            {
                // Connection settings come from configuration, combined with the local CLI
                // communication id.
                CommunicationManager = ClientCommunicationManager.CreateFromConfig(CliCommunicatonId.GetLocal());
                CommunicationManager.Start();

                // Commands are tested in this fixed order. Validation allows at most one, and if
                // none is applied no message is sent and rc stays 0.
                if (Switches.StartInstanceCommand.IsApplied)
                {
                    WriteLine(CliStrings.StartingInstance + " " + Switches.StartInstanceCommand.StringValue);
                    // The instance name is wrapped first as an InstanceName and then as an
                    // InstanceId. The last constructor argument is false here and true in the stop
                    // branch; that is the only difference between the two requests.
                    var reply = SendMessage(new CommInstanceStartStopMessage(new InstanceId(new InstanceName(Switches.StartInstanceCommand.StringValue, false, null), false), false));
                    if (IsSuccess(reply))
                    {
                        WriteLine(CliStrings.InstanceStarted);
                    }
                    else
                    {
                        // SendMessage has already reported a failed or missing reply, so this
                        // branch only sets the exit code.
                        rc = 1;
                    }
                }
                else if (Switches.StopInstanceCommand.IsApplied)
                {
                    WriteLine(CliStrings.StoppingInstance + " " + Switches.StopInstanceCommand.StringValue);
                    var reply = SendMessage(new CommInstanceStartStopMessage(new InstanceId(new InstanceName(Switches.StopInstanceCommand.StringValue, false, null), false), true));
                    if (IsSuccess(reply))
                    {
                        WriteLine(CliStrings.InstanceStopped);
                    }
                    else
                    {
                        rc = 1;
                    }
                }
                else if (Switches.ArchiveRepositoryCommand.IsApplied)
                {
                    WriteLine(CliStrings.StartedArchivingTheRepositoryThisMayTakeSomeTime);
                    var reply = SendMessage(new CommStartArchiving());
                    if (IsSuccess(reply))
                    {
                        WriteLine(CliStrings.RepositoryArchivedSuccessfully);
                    }
                    else
                    {
                        rc = 1;
                    }
                }
                else if (Switches.VerifyRepositoryIntegrityCommand.IsApplied)
                {
                    WriteLine(CliStrings.IntegrityCheckStarting);
                    var reply = SendMessage(new CommStartIntegrityCheckMessage());
                    if (reply != null && IsSuccess(reply))
                    {
                        var finished = false;
                        // Polls every two seconds and leaves the loop only when a successful
                        // progress reply reports Finished. Null or failed progress replies do not
                        // end the loop.
                        while (!finished)
                        {
                            var progressReply = SendMessage(new CommIntegrityProgressMessage());
                            if (progressReply != null && IsSuccess(progressReply))
                            {
                                if (!progressReply.Message.Finished)
                                {
                                    WriteLine(MiscFormatting.FormatAuto(CliStrings.Processed0, progressReply.Message.ProcessedObjects));
                                }
                                else
                                {
                                    finished = true;
                                    WriteLine(CliStrings.IntegrityCheckCompleted);
                                    // The totals come from the final progress reply:
                                    // ProcessedObjects, and the count of TamperedEntities on the
                                    // next line.
                                    WriteLine(CliStrings.TotalProcessedRows + progressReply.Message.ProcessedObjects);
                                    WriteLine(CliStrings.TotalTamperedRows + progressReply.Message.TamperedEntities.Count());
                                }
                            }
                            // The pause also runs after the final reply, so the command returns
                            // about two seconds after the check completes.
                            Thread.Sleep(2 * 1000);//2 seconds
                        }
                    }
                    else
                    {
                        // This branch returns -1, unlike the other commands, which return 1.
                        rc = -1;
                    }
                }
                else if (Switches.ExportReportCommand.IsApplied)
                {
                    WriteLine("Exporting report...");
                    // ExportReport builds the request from the definition file before sending. An
                    // error while reading that file therefore reaches the catch below, not the
                    // handling inside SendMessage.
                    var reply = ExportReportCli.ExportReport();
                    if (IsSuccess(reply))
                    {
                        WriteLine("Report successfuly exported");
                    }
                    else
                    {
                        rc = 1;
                    }
                }

                // Shutdown on the normal path. The short pause after it matches the one on the
                // error path.
                CommunicationManager.Stop();
                Thread.Sleep(100);
            }
            catch (Exception exception)
            {
                try
                {
                    // CommunicationManager is still null if CreateFromConfig threw. A failure
                    // while stopping is only logged, so the original exception is still reported
                    // below.
                    if (CommunicationManager != null)
                    {
                        CommunicationManager.Stop();
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log(ex, "Error stopping communication.");
                }

                Logger.Error(CLI_ERROR_LOG_TRACE, 1, exception.ToString());
                // With the verbose switch the full exception text is shown; otherwise only its
                // message is shown.
                WriteLine(MiscFormatting.FormatAuto("Error occurred:", Switches.Verbose ? exception.ToString() : exception.Message));

                // Write last messages to console
                Thread.Sleep(100);
                rc = 1;
            }

            return rc;
        }

        /// <summary>
        /// Send a (reply) message and handle exceptions
        /// </summary>
        public ReplyMessage<T> SendMessage<T>(T message, int timeoutMiliseconds = 30000) where T : CommMessageBase
        {
            try
            {
                var reply = CommunicationManager.SendMessage(message, timeoutMiliseconds);
                // A reply that reports failure is still returned. The checks below only print
                // diagnostics, and callers decide success with IsSuccess.
                if (reply == null)
                {
                    WriteLine(CliStrings.CommandDidNotExecuteSuccessfully);
                    return null;
                }

                if (!reply.Success)
                {
                    WriteLine(CliStrings.CommandDidNotExecuteSuccessfully);
                }

                // A finish state other than Normal is printed even when Success is true.
                if (reply.FinishState != ProcessingFinishState.Normal)
                {
                    WriteLine(MiscFormatting.FormatAuto(CliStrings.State, reply.FinishState));
                }

                if (!string.IsNullOrWhiteSpace(reply.Error))
                {
                    WriteLine(MiscFormatting.FormatAuto(CliStrings.Error, reply.Error));
                    if (!string.IsNullOrWhiteSpace(reply.StackTrace))
                    {
                        WriteLine(reply.StackTrace);
                    }
                }

                return reply;
            }
            catch (Exception ex)
            {
                // Any exception is written to the console and turned into a null return, which
                // IsSuccess treats as failure.
                WriteLine(MiscFormatting.FormatAuto(CliStrings.ErrorExecutingCommand, ex.ToString()));
                if (Switches.Verbose)
                {
                    WriteLine(ex.ToString());
                }
            }
            return null;
        }

        /// <summary>
        /// Returns true if the reply has been executed successfully
        /// </summary>
        public bool IsSuccess<T>(ReplyMessage<T> reply) where T : CommMessageBase
        {
            // All four conditions must hold: the reply exists, its Error is empty or whitespace,
            // Success is true and FinishState is Normal. For example, a reply with Success true
            // but a non-empty Error counts as failure.
            return reply != null &&
                   String.IsNullOrWhiteSpace(reply.Error) &&
                   reply.Success &&
                   reply.FinishState == ProcessingFinishState.Normal;
        }

        public void ThrowCliException(int errorCode, string format, params object[] arguments)
        {
            // The help hint is appended to the format before formatting, so every message built
            // here ends with it.
            string message = CreateCliExceptionMessage(format + GetRunWithHelpMessage(), arguments);

            // Logged with the same error code that the thrown CliException carries.
            Logger.Error(CLI_ERROR_LOG_TRACE, errorCode, message);

            throw new CliException(errorCode, message);
        }

        /// <summary>
        /// Returning end user-compatible exception message
        /// </summary>
        private static string CreateCliExceptionMessage(string format, params object[] arguments)
        {
            // Without arguments the text is returned as it is, so braces in a plain message are
            // never parsed as format items. For example, the single-command error in
            // ValidateSwitches passes through unchanged.
            if (arguments.Length == 0)
            {
                return format;
            }

            // With arguments, the placeholders are filled using the current culture.
            return string.Format(CultureInfo.CurrentCulture, format, arguments);
        }
    }
}
