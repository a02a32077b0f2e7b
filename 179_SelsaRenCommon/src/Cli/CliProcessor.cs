/*
 * Base run loop for command-line tools. Process(args) regroups the raw arguments into switches and
 * applies the common switches: beep, silent, output file, log level and verbose. It then prints
 * help or the header before calling the subclass's InitializeAndValidateOptions and Process. A
 * CliException ends the run with its own code and message; any other exception yields 1 and
 * appends a crash log. Output redirected to a file is flushed and closed in the finally block, and
 * standard output is then restored. The beep and silent flags are static, so they persist across
 * instances in the process.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Media;
using System.Security;
using System.Text;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Properties;



namespace SelsaRen.Common.Cli
{
    /// <summary>
    ///<para> Base class for command line utilities.</para>
    /// </summary>
	public abstract class CliProcessor
	{
		#region Constants

		/// <summary>
		/// Contact values written at the end of every crash log.
		/// </summary>
		private const string EMAIL = "bugs@vendor.example";
		/// <summary>
		/// Serves both as a section divider and as the placeholder for a missing message, source or
		/// stack trace.
		/// </summary>
		private const string SEPARATOR = "-----------------------------";
		private const string WEB_SITE = "http://www.vendor.example";

		#endregion

		#region Data Members

		/// <summary>
		/// Static, so a value set by one run stays for later runs; PreProcess only assigns it when
		/// the switch is applied.
		/// </summary>
		private static bool m_beepSound;
		private static bool m_isSilentMode;
		private bool m_verbose;
		/// <summary>
		/// Non-null only while output is redirected to the output-switch file; Process flushes,
		/// closes and clears it.
		/// </summary>
		private StreamWriter m_writer;

        #endregion
        
        #region Public properties

        /// <summary>
        /// <para>Creates list of switches.</para>
        /// </summary>
        /// <returns>The list of switches</returns>
        protected abstract CliSwitchCollection CreateSwitches();

        /// <summary>
        /// <para>Initializes commandline options using switches.</para>
        /// </summary>
        /// <param name="switches">The list of switches.</param>
        protected abstract void InitializeAndValidateOptions(CliSwitchCollection switches);

        /// <summary>
        /// <para>Method to run the main processing.</para>
        /// </summary>
        /// <returns>The result code of the processing.</returns>
        protected abstract int Process();

        /// <summary>
        /// <para>Gets app options as string.</para>
        /// </summary>
        /// <returns>App options as string.</returns>
        protected abstract string AppOptionsAsString { get; }

		protected CliProcessor()
		{
			// Sets "\n" as the terminator on the writer current at construction; writers installed
			// later by SetOut are not touched here.
			SelsaRen.Common.Misc.Console.Out.NewLine = "\n";
		}

		#endregion

		#region Properties


		/// <summary>
		///<para> Verbose mode property.</para>
		/// </summary>
		/// <value>
		/// True, if verbose mode is nonzero and false otherwise.
		/// </value>
		protected bool Verbose
		{
			get
			{
				return m_verbose;
			}
		}

		protected abstract string ProductSupportForum { get; }

		#endregion

		#region Methods

		/// <summary>
		///<para> Method to process command line arguments.</para>
		/// </summary>
		/// <param name="args">The arguments.</param>
		/// <returns>The result value.</returns>
		public int Process(string[] args)
		{
			var retValue = 0;

			try
			{
				// PreProcess returns true when the run is already complete (help, test listing or
				// return-code table). Process() is then skipped and 0 returned, while the finally
				// block still runs.
				if (PreProcess(args))
				{
					return 0;
				}

				// The subclass's result becomes the exit code.
				retValue = Process();

                // The beep only follows a completed Process(), never an early return or an
                // exception.
                if (m_beepSound)
                {
                    SystemSounds.Beep.Play();
                }
			}
			catch (CliException cliException)
			{
				// The inner message is printed as well only when it differs from the outer one, so
				// the same text does not appear twice.
				retValue = cliException.CliErrorCode;
				SelsaRen.Common.Misc.Console.WriteLine(cliException.Message);
				Logger.Exception(cliException);

				if (cliException.InnerException != null &&
				    cliException.Message != cliException.InnerException.Message)
				{
					SelsaRen.Common.Misc.Console.WriteLine(cliException.InnerException.Message);
				}
			}
			catch (Exception ex)
			{
				// Every non-CLI exception maps to 1 and takes the crash-log path.
				Logger.Exception(ex);
				retValue = 1;
				ProcessUnhandledException(ex);
			}
			finally
			{
				// The file writer is closed before standard output is restored, so all redirected
				// text reaches the file; the restore happens only if a redirect was made.
				if (m_writer != null)
				{
					m_writer.Flush();
					m_writer.Close();
					m_writer = null;
					RestoreStandardConsoleOutput();
				}
			}

			return retValue;
		}

		/// <summary>
		/// <para>Outputs text to console.</para>
		/// </summary>
		/// <param name="text">The text.</param>
		public void Write(string text)
		{
			// Silent mode suppresses every write through these helpers; the CliException message
			// printed in Process bypasses them.
			if (!m_isSilentMode)
			{
				SelsaRen.Common.Misc.Console.Write(text);
			}
		}

		/// <summary>
		/// <para>Outputs a text line to console.</para>
		/// </summary>
		/// <param name="text">The text.</param>
		public void WriteLine(string text)
		{
			if (!m_isSilentMode)
			{
				SelsaRen.Common.Misc.Console.WriteLine(text);
			}
		}

		/// <summary>
		/// <para>Outputs string text to console if m_verbose is true.</para>
		/// </summary>
		/// <param name="text">The text.</param>
		public void WriteVerbose(string text)
		{
			// Needs verbose on and silent off; PreProcess rejects the two together.
			if (m_verbose && !m_isSilentMode)
			{
				SelsaRen.Common.Misc.Console.Write(text);
			}
		}
		
		/// <summary>
		/// <para>Outputs string text line to console if m_verbose is true.</para>
		/// </summary>
		/// <param name="text">The text.</param>
		public void WriteVerboseLine(string text)
		{
			if (m_verbose && !m_isSilentMode)
			{
				SelsaRen.Common.Misc.Console.WriteLine(text);
			}
		}

		/// <summary>
		/// Walks the InnerException chain and writes type, message, source and trimmed stack trace
		/// for each level. For example, an exception wrapping one inner exception writes "Top Level
		/// Exception" and then "Inner Exception 1".
		/// </summary>
		protected static void WriteExceptionDetails(StreamWriter writer, Exception exception)
		{
			int exceptionIndex = 0;
			Exception innerException = exception;
			while (innerException != null)
			{
				if (exceptionIndex == 0)
				{
					writer.WriteLine("Top Level Exception");
				}
				else
				{
					writer.WriteLine("Inner Exception {0}", exceptionIndex);
				}
				writer.WriteLine("Type:        {0}", innerException.GetType());
				if (innerException.Message != null)
					writer.WriteLine("Message:     {0}", innerException.Message);
				else
				{
					writer.Write("Message: ");
					writer.WriteLine(SEPARATOR);
				}
				if (innerException.Source != null)
					writer.WriteLine("Source:      {0}", innerException.Source);
				else
				{
					writer.Write("Source: ");
					writer.WriteLine(SEPARATOR);
				}
				writer.Write("Stack Trace: ");
				if (innerException.StackTrace != null)
					writer.WriteLine(" {0}", innerException.StackTrace.Trim());
				else
				writer.WriteLine(SEPARATOR);
				innerException = innerException.InnerException;
				exceptionIndex++;
			}
		}

        /// <summary>
        /// <para>Gets the specyfic, application's logged in session.</para>
        /// </summary>
        /// <returns>CurrentSession</returns>
        protected virtual CurrentSession GetDBSession()
        {
            // With no session, GetCollationInfo writes an empty line to the crash log.
            return null;
        }

        /// <summary>
        /// <para>Handles (or not) additional output after the header is printed.</para>
        /// </summary>
        protected virtual void OnPrintHeader()
        {
        }

        /// <summary>
        /// <para>Handles (or not) additional output when return codes are written.</para>
        /// </summary>
        protected virtual void OnWriteReturnCodes()
        {
        }

        /// <summary>
        /// <para>Handles printing header in output.</para>
        /// </summary>
        protected void PrintHeader()
		{
			// Silent mode skips the whole header, including the OnPrintHeader hook and the blank
			// line.
			if (!m_isSilentMode)
			{
				SelsaRen.Common.Misc.Console.WriteLine(String.Format("{0} {1}, {2}",
					ProductInfo.Instance.ProductName, ProductInfo.Instance.FormatVersion,
					ProductInfo.Instance.CopyrightInfo));
                OnPrintHeader();
			    SelsaRen.Common.Misc.Console.WriteLine(string.Empty);
			}
		}


		/// <summary>
		/// A token starting with a single '/' opens a new ParsedArgument, and any other token
		/// becomes a value of the latest switch. A leading "//" escapes a value that starts with
		/// '/' by dropping one slash. For example, ["/out:a.txt", "b", "//c"] gives switch out with
		/// values a.txt, b and /c. A value before any switch raises error 2.
		/// </summary>
		private static System.Collections.Generic.List<ParsedArgument> RebuildCommandLineArguments(string[] commandLineArgs)
		{
			var sl = new System.Collections.Generic.List<ParsedArgument>();
			foreach (var str in commandLineArgs)
			{
				bool isStartWithDoubleSlashes = str.StartsWith("//");
				if (!isStartWithDoubleSlashes && str.StartsWith("/"))
				{
					var pa = new ParsedArgument(str);
					sl.Add(pa);
				}
				else
				{
					if (sl.Count == 0)
					{
						var msg = String.Format(CliStrings.BadSwitchFromatFmt, str);
						throw new CliException(2, msg);
					}

					string value;

					if (isStartWithDoubleSlashes)
					{
						value = str.Substring(1);
					}
					else
					{
						value = str;
					}

					var lastIndex = sl.Count - 1;
					sl[lastIndex].Values.Add(value);
				}
			}

			return sl;
		}

		/// <summary>
		/// Reopens standard output with AutoFlush on; any failure is swallowed so that the finally
		/// block in Process cannot throw from here.
		/// </summary>
		private static void RestoreStandardConsoleOutput()
		{
			try
			{
				SelsaRen.Common.Misc.Console.SetOut(new StreamWriter(SelsaRen.Common.Misc.Console.OpenStandardOutput()) {AutoFlush = true});
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Best effort: returns collation text for the subclass's database session, or an empty
		/// string when there is no session or anything throws.
		/// </summary>
		private string GetCollationInfo()
		{
			var connectionInfo = string.Empty;
			try
			{
				CurrentSession sqlServerConnectionInfo = GetDBSession();

                if (sqlServerConnectionInfo != null)
				{
					using (var cn = new System.Data.SqlClient.SqlConnection(sqlServerConnectionInfo.ConnectionString))
					{
						connectionInfo = SqlCommon.GetCollationInfo(cn);
					}
				}
			}
			catch (Exception)
			{
			}

			return connectionInfo;
		}

		/// <summary>
		/// The collection is initialized from the regrouped arguments before any switch is read.
		/// Redirection happens before help or header output, so that text goes to the file too.
		/// </summary>
		private bool PreProcess(string[] args)
		{
			//Collects All Switches
			CliSwitchCollection switches = CreateSwitches();

			//Runs Common Processing
			switches.Initialize(RebuildCommandLineArguments(args));

			// Static flags are overwritten only by applied switches.
			if (switches.Beep.IsApplied)
			{
				m_beepSound = (bool)switches.Beep.Value;
			}

			if (switches.IsSilentMode.IsApplied)
			{
				m_isSilentMode = (bool)switches.IsSilentMode.Value;
			}

			if (switches.OutputSwitch.IsApplied)
			{
				var fileName = (string)switches.OutputSwitch.Value;

				// An existing file is refused with code 16 unless ForceOverwrite is set; the false
				// append flag then truncates it.
				if (File.Exists(fileName) && !switches.ForceOverwrite)
				{
					var message = String.Format(CliStrings.FileAlreadyExistsFmt, fileName);
					throw new CliException(16, message);
				}

				try
				{
					m_writer = new StreamWriter(fileName, false) {AutoFlush = true};
					SelsaRen.Common.Misc.Console.SetOut(m_writer);
				}
				catch (IOException ioex)
				{
					var message = String.Format(CliStrings.FileAlreadyExistsFmt, fileName);
					throw new CliException(16, message, ioex);
				}
				catch (SystemException sysex)
				{
					// A SecurityException maps to 17 and any other system exception to 1.
					int result = 1;
					if (sysex is IOException)
					{
						result = 16;
					}
					else if (sysex is SecurityException)
					{
						result = 17;
					}

					var message = String.Format(CliStrings.CannotOpenOutputFileFmt, fileName);
					throw new CliException(result, message, sysex);
				}
			}

			if (switches.LogSwitch.IsApplied)
			{
				// Logging level accepts full level names or their first letter
				switch (switches.LogSwitch.StringValue.ToLower().Trim())
				{
					// Values not listed leave Logger.Level unchanged; "verbose" maps to
					// VeryVerbose.
					case "none":
					case "n":
						Logger.Level = LoggingLevel.None;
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
						Logger.Level = LoggingLevel.VeryVerbose;
						break;
				}
			}

			m_verbose = switches.Verbose;

			// With no arguments at all, help is printed and the run ends with 0, before the
			// verbose/silent conflict check.
			if (switches.IsHelpNeeded || args.Length == 0)
			{
				PrintHeader();
				switches.WriteHelpText(SelsaRen.Common.Misc.Console.Out, OnWriteReturnCodes);
				SelsaRen.Common.Misc.Console.Out.Flush();
				return true;
			}

			if (m_isSilentMode && m_verbose)
			{
				var message = String.Format(CliStrings.SwitchesCannotBeUsedTogether, "verbose", "silent", ProductInfo.Instance.ProductName);
				throw new CliException(4, message);
			}

			// The header is printed only after every check that can end the run early.
			PrintHeader();

			/////////////////////////////////////////////////////////////
			// generate HTML help
			if (switches.HelpToHtmlSwitch.IsApplied)
			{
				var generator = new CliHtmlHelpGenerator();
				var dict = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<CliSwitch>>();
				// Builds one section per sorted category, keyed by its description, and then a
				// final "Return codes" section. A duplicate description makes Dictionary.Add
				// throw. Generating HTML does not end the run; processing continues.
				foreach (CliCategory category in switches.DoSortCategory())
				{
					var shortName = category.Key;
					var fullName = category.Description;
					dict.Add(fullName, switches.ExtractCliSwitchesByCategory(shortName));
				}

				var dictReturnCodes = CliSwitchCollection.ExtractReturnCodes();
				int i = 0;
				var lstReturnCodes = new System.Collections.Generic.List<CliSwitch>();
				foreach (var returnCode in dictReturnCodes)
				{
					// Pseudo-switches are named "index - key", with the index counted from 0 in
					// dictionary order, and angle brackets are stripped from the text.
					var rCode = new CliStringSwitch("", string.Format("{0} - {1}", i, returnCode.Key), returnCode.Value.Replace("<", "").Replace(">", ""));
					rCode.Category = "Return codes";
					rCode.Hidden = false;
					lstReturnCodes.Add(rCode);
					i++;
				}
				dict.Add("Return codes", lstReturnCodes);
				generator.GenerateHtmlHelpDocument(switches.HelpToHtmlSwitch.StringValue, dict);

                SelsaRen.Common.Misc.Console.WriteLine(CliStrings.TheCLIHelpFileWasGeneratedSuccessfullyAndSavedToPath, 
                    switches.HelpToHtmlSwitch.StringValue);
			}

			//////////////////////////////////////////
			// check switches

			InitializeAndValidateOptions(switches);
            
			// Both the test listing and the return-code table come after
			// InitializeAndValidateOptions, so invalid options still fail first.
			if (switches.Test)
			{
				switches.ShowParsedSwitches(SelsaRen.Common.Misc.Console.Out, OnWriteReturnCodes);
				SelsaRen.Common.Misc.Console.Out.Flush();
				return true;
			}
			else if (switches.ReturnCodes.IsApplied && (bool)switches.ReturnCodes.Value)
			{
				CliSwitchCollection.WriteHelpForReturnCodes(SelsaRen.Common.Misc.Console.Out, OnWriteReturnCodes);
				SelsaRen.Common.Misc.Console.Out.Flush();
				return true;
			}

			return false;
		}

		private void ProcessUnhandledException(Exception exception)
		{
			// Silent mode writes neither the crash log nor the console message.
			if (m_isSilentMode)
				return;

			try
			{
				// The time is captured once so the date and time lines match.
				DateTime dt = DateTime.Now;
				// Appends in Unicode to "<DefaultDirectory>\<ProductName>.<version>.log", so
				// repeated failures build up in one file per version.
				using (
					StreamWriter writer =
						new StreamWriter(
							String.Format("{0}\\{1}.{2}.log", ProductInfo.Instance.DefaultDirectory, ProductInfo.Instance.ProductName,
							              ProductInfo.Instance.FormatVersion), true, Encoding.Unicode))
				{
					writer.WriteLine("OS version:  {0}", Environment.OSVersion);
					writer.WriteLine("NET Framework version:  {0}", Environment.Version);
					writer.WriteLine(GetCollationInfo());
					writer.WriteLine();
					writer.WriteLine(SEPARATOR);
					writer.WriteLine("General");
					writer.WriteLine("Application: {0}", ProductInfo.Instance.ProductName);
					writer.WriteLine("Version:     {0}", ProductInfo.Instance.FormatVersion);
					writer.WriteLine("Region:      {0}", System.Threading.Thread.CurrentThread.CurrentCulture.DisplayName);
					writer.WriteLine(SEPARATOR);
					writer.WriteLine("Date: {0}", dt.ToShortDateString());
					writer.WriteLine("Time: {0}", dt.ToLongTimeString());
					writer.WriteLine(SEPARATOR);
					WriteExceptionDetails(writer, exception);
					writer.WriteLine(SEPARATOR);
					writer.Write(AppOptionsAsString);
					writer.WriteLine(SEPARATOR);
					writer.WriteLine("Contact");
					writer.WriteLine("E-Mail: {0}", EMAIL);
					writer.WriteLine("Web:    {0}", WEB_SITE);
					writer.Flush();
					writer.Close();
				}
			}
			catch (Exception errex)
			{
				// A failure while writing the log is only logged; the console message below is
				// still attempted.
				Logger.Exception(errex);
			}

			try
			{
				SelsaRen.Common.Misc.Console.WriteLine(CliStrings.UnexpectedError);

				if (exception != null)
				{
					SelsaRen.Common.Misc.Console.WriteLine(exception.Message);
				}
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
		}

        #endregion
    }
}
