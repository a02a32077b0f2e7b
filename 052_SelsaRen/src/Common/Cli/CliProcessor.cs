/*
 * Runs a command-line tool in two stages. Process(args) first calls PreProcess, which builds the
 * subclass's switch set and groups the raw arguments into switches with their values. PreProcess
 * then applies the beep, silent, output-file and log-level switches, and it may fully answer help,
 * test or return-code requests, which ends the run. Otherwise a non-free product must pass
 * activation before the subclass's own Process() runs. Every exception is turned into a numeric
 * return code. A redirected output file is closed, and console output restored, in the finally
 * block.
 */
using System;
using System.IO;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Properties;

namespace SelsaRen.Common.Cli
{

    /// <summary>
    /// Base class that contains common functions related to processing the command line for different tool type. 
    /// </summary>
    public abstract class CliProcessor
    {
        /// <summary>
        /// Set only by the beep switch; the beep is reached only when no exception escapes the run.
        /// </summary>
        private bool m_beepSound;
        /// <summary>
        /// Silent mode mutes the Write helpers, the header and the general-error message, but a
        /// CliException's message is still printed in Process.
        /// </summary>
        private bool m_isSilentMode;
        /// <summary>
        /// Non-null only while the output switch has redirected Misc.Console to a file; Process's
        /// finally block flushes, closes and clears it.
        /// </summary>
        private StreamWriter m_writer;
        private string m_outputFileName = string.Empty;
        protected bool Verbose { get; private set; }

        protected CliProcessor()
        {
            // Makes lines written through Misc.Console.Out end with a line feed rather than the
            // platform's default line ending.
            Misc.Console.Out.NewLine = "\n";
        }

        /// <summary>
        /// Processes the specified args.
        /// </summary>
        /// <param name="args">The args.</param>
        public int Process(string[] args)
        {
            int retCode = 0;
            try
            {
                // A true result means the request was already served by help, test mode or the
                // return-code listing, so activation, the subclass's work and the beep are all
                // skipped.
                if (PreProcess(args))
                {
                    //nothing to do
                    return ErrorCodes.Success;
                }
                 
                // Only non-free products are checked; a failed activation returns
                // USER_CANCELLED_OPERATION and the subclass's Process() never runs.
                if (!ProductInfo.Instance.IsFreeProduct && 
                    !ActivationCli.Instance.Initialize())
                {
                    retCode = (int)CliSwitchCollection.StandardReturnCodesEnum.USER_CANCELLED_OPERATION;
                }
                else
                {
                    retCode = this.Process();
                }
            
                if (m_beepSound)
                {
                    System.Console.Beep();
                }
            }
            catch (CliException ex)
            {
                // The exception carries its own return code; the inner message is printed only
                // when it differs, so the same text is not shown twice.
                retCode = ex.CliErrorCode;
                Misc.Console.WriteLine(ex.Message);
                Logger.Exception(ex);
                if (ex.InnerException != null &&
                    ex.Message != ex.InnerException.Message)
                {
                    Misc.Console.WriteLine(ex.InnerException.Message);
                }
            }
            catch (Exception ex)
            {
                // Any other failure, including errors thrown while parsing switches, maps to
                // GeneralError.
                Logger.Exception(ex);
                retCode = ErrorCodes.GeneralError;
                if (!m_isSilentMode)
                {
                    Misc.Console.WriteLine(CliStrings.UnexpectedError);
                    Misc.Console.WriteLine(ex.Message);
                }
            }
            finally
            {
                // The file writer is closed before standard output is restored, so the success
                // notice below reaches the real console and not the file; the notice is printed
                // whenever the file exists, even after a failure.
                if (m_writer != null)
                {
                    m_writer.Flush();
                    m_writer.Close();
                    m_writer = null;
                    RestoreStandardConsoleOutput();
                    if (!string.IsNullOrEmpty(m_outputFileName) &&
                        File.Exists(m_outputFileName))
                    {
                        Misc.Console.WriteLine(CliStrings.TheOutputFileWasSuccessfullyGeneratedAndSavedTo,
                                                  m_outputFileName);
                    }
                }
            }
            return retCode;
        }

        public void Write(string text)
        {
            if (!m_isSilentMode)
            {
                Misc.Console.Write(text);
            }
        }

        public void WriteLine(string text)
        {
            if (!m_isSilentMode)
            {
                Misc.Console.WriteLine(text);
            }
        }

        /// <summary>
        /// Verbose output needs the verbose switch and must not be in silent mode; PreProcess
        /// rejects runs that ask for both.
        /// </summary>
        public void WriteVerbose(string text)
        {
            if (Verbose &&
                ! m_isSilentMode)
            {
                Misc.Console.Write(text);
            }
        }

        public void WriteVerboseLine(string text)
        {
            if (Verbose &&
                !m_isSilentMode)
            {
                Misc.Console.WriteLine(text);
            }
        }

        /// <summary>
        /// Prints the parsed switches in verbose mode
        /// </summary>
        protected void OutputVerboseInfo(CliSwitchCollection switches)
        {
            if (Verbose &&
                !m_isSilentMode)
            {
                // OnWriteReturnCodes is passed as a callback so a subclass can append its own
                // return codes to the listing.
                switches.ShowParsedSwitches(Misc.Console.Out, OnWriteReturnCodes);
            }
        }

        protected abstract CliSwitchCollection CreateSwitches();

        protected virtual void OnPrintHeader(){}

        protected virtual void OnWriteReturnCodes(){}

        protected virtual string AppOptionsAsString => string.Empty;

        protected virtual string ProductSupportForum => string.Empty;

        /// <summary>
        /// Prints the header.
        /// </summary>
        protected void PrintHeader()
        {
            if (!m_isSilentMode)
            {
                Misc.Console.WriteLine(ProductInfo.Instance.ProductName + " " + ProductInfo.Instance.FormatVersion + ", " +
                            ProductInfo.Instance.CopyrightInfo.Replace("©", "(c)"));
                OnPrintHeader();
                Misc.Console.WriteLine(string.Empty);
            }
        }

        /// <summary>
        /// Preprocesses the command line args passed to a tool.
        /// </summary>
        /// <param name="args">The args.</param>
        /// <returns>True if we should exit, i.e. return from Process() function, otherwise False.</returns>
        private bool PreProcess(string[] args)
        {
            // The order below matters. Output is redirected before help is handled, so help text
            // also goes to the file. The verbose/silent conflict is checked only after help, so
            // asking for help with both switches still prints it.
            var switches = CreateSwitches();
            switches.Initialize(RebuildCommandLineArguments(args));
            
            if (switches.Beep.IsApplied)
            {
                m_beepSound = (bool) switches.Beep.Value;
            }
        
            if (switches.IsSilentMode.IsApplied)
            {
                m_isSilentMode = (bool)switches.IsSilentMode.Value;
            }
        
            if (switches.OutputSwitch.IsApplied)
            {
                m_outputFileName = (string) switches.OutputSwitch.Value;
                // An existing file is refused unless overwrite is forced; this is checked before
                // the writer is created with append set to false, which truncates the file.
                if (File.Exists(m_outputFileName) &&
                    !switches.ForceOverwrite)
                {
                    string msg = string.Format(CliStrings.FileAlreadyExistsFmt, m_outputFileName);
                    throw new CliException((int)CliSwitchCollection.StandardReturnCodesEnum.FILE_WITH_TYPE_ALREADY_EXIST, msg);
                }
                try
                {
                    m_writer = new StreamWriter(m_outputFileName, false);
                    // AutoFlush writes each piece of output straight to the file instead of
                    // holding it in the buffer.
                    m_writer.AutoFlush = true;
                    Misc.Console.SetOut(m_writer);
                }
                catch (IOException ioe)
                {
                    string msg = string.Format(CliStrings.FileAlreadyExistsFmt, m_outputFileName);
                    throw new CliException((int)CliSwitchCollection.StandardReturnCodesEnum.FILE_WITH_TYPE_ALREADY_EXIST, msg, ioe);
                }
                catch (SystemException se)
                {
                    // A SecurityException maps to the insufficient-permissions code, and any other
                    // system error maps to UNEXPECTED_ERROR.
                    int errCode = (int)CliSwitchCollection.StandardReturnCodesEnum.UNEXPECTED_ERROR;
                    if (se is IOException)
                    {
                        errCode = (int)CliSwitchCollection.StandardReturnCodesEnum.FILE_WITH_TYPE_ALREADY_EXIST;
                    }
                    else if (se is System.Security.SecurityException)
                    {
                        errCode = (int)CliSwitchCollection.StandardReturnCodesEnum.INSUFFICIENT_PERMISSIONS_TO_OVERWRITE_FILE;
                    }

                    string msg = string.Format(CliStrings.CannotOpenOutputFileFmt, m_outputFileName);
                    throw new CliException(errCode, msg, se);
                }
            }

            if (switches.LogSwitch.IsApplied)
            {
                // Matching ignores case and surrounding spaces and accepts full or one-letter
                // names, so " V " selects LoggingLevel.All; an unknown value leaves the logger
                // level unchanged.
                switch (switches.LogSwitch.StringValue.ToLower().Trim())
                {
                    case "none":
                    case "n":
                        Logger.Level = LoggingLevel.NoLogging;
                        break;
                    case "error":
                    case "e":
                        Logger.Level = LoggingLevel.Error;
                        break;
                    case "warning":
                    case "w":
                        Logger.Level = LoggingLevel.Warning;
                        break;
                    case "verbose":
                    case "v":
                        Logger.Level = LoggingLevel.All;
                        break;
                    default:
                        break;
                }
            }

            Verbose = switches.Verbose;
            // Running with no arguments at all also prints the header and help, then ends the run.
            if (switches.IsHelpNeeded ||
                args.Length == 0)
            {
                PrintHeader();
                switches.WriteHelpText(Misc.Console.Out, OnWriteReturnCodes);
                Misc.Console.Out.Flush();
                return true;
            }

            if (m_isSilentMode && Verbose)
            {
                string msg = string.Format(CliStrings.SwitchesCannotBeUsedTogether, "verbose", "silent", ProductInfo.Instance.ProductName);
                throw new CliException((int)CliSwitchCollection.StandardReturnCodesEnum.ILLEGAL_OPTIONS_COMBINATIONS, msg);
            }

            PrintHeader();

            // After the HTML help file is written, the run does not stop; options are still
            // validated and the tool goes on with its work.
            if (switches.HelpToHtmlSwitch.IsApplied)
            {
                CliHtmlHelpGenerator htmlGenerator = new CliHtmlHelpGenerator();

                var categories = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<CliSwitch>>();
                foreach (CliCategory cat in switches.DoSortCategory())
                {
                    var key = cat.Key;
                    var desc = cat.Description;
                    // Keys are category descriptions, so two categories with the same description,
                    // or one described as "Return codes", make Add throw.
                    categories.Add(desc, switches.ExtractCliSwitchesByCategory(key));
                }

                var returnCodes = switches.ExtractReturnCodes();
                var list = new System.Collections.Generic.List<CliSwitch>();
                foreach (var returnCode in returnCodes)
                {
                    // Each return code is shown as a pseudo-switch with no short name; for
                    // example, code 3 named X becomes "3 - X", and angle brackets are stripped
                    // from its description.
                    var cliStringSwitch = new CliStringSwitch("", $"{returnCode.Code} - {returnCode.Name}", returnCode.Description.Replace("<", "").Replace(">", ""))
                    {
                        Category = "Return codes",
                        Hidden = false
                    };
                    list.Add(cliStringSwitch);
                }
                categories.Add("Return codes", list);

                htmlGenerator.GenerateHtmlHelpDocument(switches.HelpToHtmlSwitch.StringValue, categories);

                Misc.Console.WriteLine(CliStrings.TheCLIHelpFileWasGeneratedSuccessfullyAndSavedToPath, switches.HelpToHtmlSwitch.StringValue);
            }

            // The subclass validates options before test mode, so the test listing shows switches
            // that passed validation.
            InitializeAndValidateOptions(switches);
        
            if (switches.Test)
            {
                switches.ShowParsedSwitches(Misc.Console.Out, OnWriteReturnCodes);
                Misc.Console.Out.Flush();
                return true;
            }

            if (switches.ReturnCodes.IsApplied &&
                (bool)switches.ReturnCodes.Value)
            {
                switches.WriteHelpForReturnCodes(Misc.Console.Out, OnWriteReturnCodes);
                Misc.Console.Out.Flush();
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Groups arguments by switch. Each argument that starts with a single "/" opens a new
        /// ParsedArgument, and every other argument becomes a value of the most recent one. A
        /// leading "//" escapes a value that has to begin with a slash. For example, ["/out",
        /// "a.txt", "//x"] gives one switch "/out" with values "a.txt" and "/x".
        /// </summary>
        private static System.Collections.Generic.List<ParsedArgument> RebuildCommandLineArguments(string[] commandLineArgs)
        {
            System.Collections.Generic.List<ParsedArgument> outData = new System.Collections.Generic.List<ParsedArgument>();
            foreach (string commandLineArg in commandLineArgs)
            {
                bool startsWith2slashes = commandLineArg.StartsWith("//");


                if (!startsWith2slashes &&
                    commandLineArg.StartsWith("/"))
                {
                    outData.Add(new ParsedArgument(commandLineArg));                
                }
                else
                {
                    // A value that comes before any switch has no owner, so it is rejected as
                    // BAD_SWITCH_FORMAT.
                    if (outData.Count == 0)
                    {
                        string msg = string.Format(CliStrings.BadSwitchFromatFmt, commandLineArg);
                        throw new CliException((int)CliSwitchCollection.StandardReturnCodesEnum.BAD_SWITCH_FORMAT, msg);
                    }

                    string val;
                    if (startsWith2slashes)
                    {
                        // Only the first slash is removed, so "//x" becomes the value "/x".
                        val = commandLineArg.Substring(1);
                    }
                    else
                    {
                        val = commandLineArg;
                    }
                    
                    int lastPos = outData.Count - 1;
                    outData[lastPos].Values.Add(val);
                }
            }

            return outData;
        }

       
        /// <summary>
        /// Initializes and validates the user options.
        /// </summary>
        /// <param name="switches"></param>
        protected abstract void InitializeAndValidateOptions(CliSwitchCollection switches);
        protected abstract int Process();

        /// <summary>
        /// Called from Process's finally block. It points Misc.Console at a new auto-flushing
        /// writer over standard output, and any error is swallowed so it cannot replace the return
        /// code already chosen.
        /// </summary>
        private static void RestoreStandardConsoleOutput()
        {
            try
            {
                StreamWriter standardOutput = new StreamWriter(Misc.Console.OpenStandardOutput());
                standardOutput.AutoFlush = true;
                Misc.Console.SetOut(standardOutput);
            }
            catch (Exception)
            {
                //ignore any errors
            }




        }
    }
}
