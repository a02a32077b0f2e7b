using System;
using System.Runtime.CompilerServices;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Formatting.Obfuscation;
using SelsaRen.Refactor.Options;
using System.IO;
using System.Text;


namespace SelsaRen.Refactor.Cli.Console
{
    /// <summary>
    /// Represents the command line formatting and obfuscation process
    /// </summary>
    internal class RefactorProcessor : CliProcessor
    {
        #region Fields

        private string[] m_dbsNames = new string[0];
        private bool m_IsForce;
        private bool m_IsVerbose;
        /// <summary>
        /// Holds the parsed switches. It is null until InitializeAndValidateOptions assigns it, and
        /// every other method here dereferences it directly.
        /// </summary>
        private RefactorSwitches m_switches;
        private ObfuscationOptions m_obfuscation = new ObfuscationOptions();
        private FormattingOptions m_profile = new FormattingOptions();

        #endregion Fields

        #region Properties

        /// <summary>
        /// Process copies ForceOverwrite into this field. The worker methods read
        /// m_switches.ForceOverwrite directly instead.
        /// </summary>
        internal bool IsForce
        {
            set { m_IsForce = value; }
        }

        /// <summary>
        /// Process copies the Verbose switch here, and m_IsVerbose then gates the progress lines
        /// Process writes.
        /// </summary>
        internal bool IsVerbose
        {
            set { m_IsVerbose = value; }
        }

        protected override string AppOptionsAsString
        {
            get { return string.Empty; }
        }

        protected override string ProductSupportForum
        {
            get { return "http://www.vendor.example/forum/forum_topics.asp?FID=6"; }
        }

        #endregion Properties

        #region Internal methods

        /// <summary>
        /// Formats one .sql file, or every .sql file under a folder, with the profile named by /pr
        /// or else the active profile. An existing output stops the run unless /f is set. A
        /// CliException passes with its own code; any other failure is rethrown as a CliException
        /// carrying ERROR_CLI_NO_SCRIPTS and only the original message.
        /// </summary>
        public void FormattScriptCli(string path)
        {
            try
            {
                /* foldet in location not exist */
                if (m_switches.IsOutputScriptLocation == true && !Directory.Exists(m_switches.OutputScriptLocation))
                {
                    // CreateDirectory also creates any missing parent folders, so a nested output
                    // path works. The folder branch later adds subfolders beneath this root.
                    Directory.CreateDirectory(m_switches.OutputScriptLocation);
                }

                // GetAttributes throws for a path that does not exist. That exception is rewrapped
                // at the end as ERROR_CLI_NO_SCRIPTS.
                FileAttributes attr = File.GetAttributes(path);
                string formatted = string.Empty;

                if (m_switches.IsOutputName == true)
                {
                    // The suffix keeps its leading space, so x.sql becomes "x formatted.sql".
                    // Without /on and /os, the single-file output path equals the input path, so
                    // the existence check below stops the run unless ForceOverwrite is set.
                    formatted = " formatted";
                }

                // A path counts as a single script only if it is not a directory and its extension
                // is exactly ".sql", compared case-sensitively. Any other file path falls to the
                // folder branch, where Directory.GetFiles throws on a file name and the error
                // becomes ERROR_CLI_NO_SCRIPTS.
                if (!attr.HasFlag(FileAttributes.Directory) && Path.GetExtension(path) == ".sql")
                {
                    string outputpath = string.Empty;
                    if (m_switches.IsOutputScriptLocation == false)
                    {
                        String inputfolder = Path.GetDirectoryName(m_switches.InputScriptLocation);
                        // Example: input C:\sql\x.sql with /on gives the folder C:\sql and the
                        // output C:\sql\x formatted.sql.
                        outputpath = inputfolder + "\\" + Path.GetFileNameWithoutExtension(path) + formatted + ".sql";
                    }
                    else
                    {
                        outputpath = m_switches.OutputScriptLocation + "\\" + Path.GetFileNameWithoutExtension(path) + formatted + ".sql";

                    }

                    // This check runs before anything is read or written, so in single-file mode
                    // nothing is touched when the output already exists.
                    if (m_switches.ForceOverwrite != true)
                    {
                        if (File.Exists(outputpath) == true)
                        {
                            throw new CliException(ErrorCode.ERROR_CLI_FILE_ALLREADY_EXIST, "File with this name already exist. Use /f switch to overwrite existing file");
                        }
                    }

                    if (outputpath.Contains(@"\\"))
                    {
                        outputpath.Replace(@"\\", "\\");
                    }

                    string formatSql;
                    Encoding encoding;
                    // The third argument makes the reader detect a byte-order mark, falling back
                    // to Encoding.Default when there is none. CurrentEncoding reflects that
                    // detection only after reading, which is why it is captured after ReadToEnd.
                    // The output is then written in the same encoding.
                    using (StreamReader sr = new StreamReader(path, Encoding.Default, true))
                    {
                        string text = sr.ReadToEnd();
                        encoding = sr.CurrentEncoding;
                        sr.Close();
                        if (m_switches.IsProfile == true)
                        {
                            // An unknown profile name raises ERROR_CLI_BAD_PROFILE from
                            // GetProfileByName. The CliException catch passes that code through
                            // unchanged.
                            formatSql = FormattingRules.FormatSql(text, GetProfileByName(m_switches.ProfileValue));
                            File.WriteAllText(outputpath, formatSql, encoding);
                        }
                        else
                        {
                            // Without /pr the active profile is used. Process has already returned
                            // ERROR_CLI_NO_ACTIVE_PROFILE if no active profile name is set.
                            formatSql = FormattingRules.FormatSql(text, ApplicationOptions.Instance.Public.GetActiveProfile());
                            File.WriteAllText(outputpath, formatSql, encoding);
                        }
                    }
                }
                else
                {
                    // The search covers the folder and all of its subfolders.
                    string[] filenames = Directory.GetFiles(path, "*.sql", SearchOption.AllDirectories);

                    // GetFiles returns an empty array, not null, when nothing matches, so the
                    // Length test is the one that fires.
                    if (filenames == null || filenames.Length == 0)
                    {
                        throw new CliException(ErrorCode.ERROR_CLI_NO_SCRIPTS, "There is no sql files for formatting on the given path");
                    }
                    else
                    {
                        foreach (string file in filenames)
                        {
                            string outputsubfoldel = string.Empty;

                            string full_path_to_file = Path.GetDirectoryName(file);
                            // Files directly in the root get no subfolder. Trailing separators are
                            // trimmed on both sides, so C:\sql\ and C:\sql compare equal.
                            if (full_path_to_file != null && path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) != full_path_to_file.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar))
                            {
                                // Example: path C:\sql and file C:\sql\a\b\x.sql give directory
                                // C:\sql\a\b. Replace leaves \a\b, TrimStart gives a\b, and the
                                // stored relative part is a\b\.
                                outputsubfoldel = full_path_to_file.Replace(path, "").TrimStart(new char[] { '\\' }) + "\\";
                                /* create subfolder*/
                                if (m_switches.IsOutputScriptLocation == true)
                                {
                                    // Only the output tree needs new folders. In the input tree
                                    // the subfolder already exists, because the file was found
                                    // there.
                                    Directory.CreateDirectory(m_switches.OutputScriptLocation + "\\" + outputsubfoldel);
                                }
                            }

                            string outputpath = string.Empty;

                            if (m_switches.IsOutputScriptLocation == true)
                            {
                                outputpath = m_switches.OutputScriptLocation + "\\"
                                                                             + outputsubfoldel
                                                                             + Path.GetFileNameWithoutExtension(file)
                                                                             + formatted
                                                                             + ".sql";
                            }
                            else
                            {
                                // Without /os each output goes beside its input inside the input
                                // tree, e.g. C:\sql\a\b\x formatted.sql with /on.
                                outputpath = m_switches.InputScriptLocation + "\\"
                                                                            + outputsubfoldel
                                                                            + Path.GetFileNameWithoutExtension(file)
                                                                            + formatted
                                                                            + ".sql";

                            }

                            // This check runs per file inside the loop, so files handled before
                            // the first existing output have already been written when the run
                            // stops.
                            if (m_switches.ForceOverwrite != true)
                            {
                                if (File.Exists(outputpath) == true)
                                {
                                    throw new CliException(ErrorCode.ERROR_CLI_FILE_ALLREADY_EXIST, "File with this name already exist. Use /f switch to overwrite existing file");
                                }
                            }

                            if (outputpath.Contains(@"\\"))
                            {
                                outputpath.Replace(@"\\", "\\");
                            }

                            string formatSql;
                            Encoding encoding;

                            // Uses the same BOM-aware read and same-encoding write as the
                            // single-file branch.
                            using (StreamReader sr = new StreamReader(file, Encoding.Default, true))
                            {
                                var text = sr.ReadToEnd();
                                encoding = sr.CurrentEncoding;
                                sr.Close();
                                if (m_switches.IsProfile == true)
                                {
                                    formatSql = FormattingRules.FormatSql(text, GetProfileByName(m_switches.ProfileValue));
                                    File.WriteAllText(outputpath, formatSql, encoding);
                                }
                                else
                                {
                                    formatSql = FormattingRules.FormatSql(text, ApplicationOptions.Instance.Public.GetActiveProfile());
                                    File.WriteAllText(outputpath, formatSql, encoding);
                                }
                            }
                        }
                    }
                }
            }
            catch (CliException)
            {
                // Rethrowing keeps specific codes such as ERROR_CLI_FILE_ALLREADY_EXIST and
                // ERROR_CLI_BAD_PROFILE, instead of collapsing them into the generic wrap below.
                throw;
            }
            catch (Exception e)
            {
                // Any other failure, such as a missing path, denied access or an exception from
                // the formatter, is reported with only its message text.
                throw new CliException(ErrorCode.ERROR_CLI_NO_SCRIPTS, e.Message);

            }
        }

        public void ObfuscateSqlCli(string path, ObfuscationOptions options)
        {
            try
            {
                if (m_switches.IsOutputScriptLocation == true && !Directory.Exists(m_switches.OutputScriptLocation))
                {
                    Directory.CreateDirectory(m_switches.OutputScriptLocation);
                }

                FileAttributes attr = File.GetAttributes(path);

                string formatted = string.Empty;
                if (m_switches.IsOutputName == true)
                {
                    formatted = " obfuscated";
                }

                //detect whether its a directory or file  
                if (!attr.HasFlag(FileAttributes.Directory) && Path.GetExtension(path) == ".sql")
                {
                    // The script is read before the existence check, so a read failure ends in the
                    // generic ERROR_CLI_NO_SCRIPTS wrap even when the output also exists.
                    string text = File.ReadAllText(path);

                    string outputpath = string.Empty;
                    if (m_switches.IsOutputScriptLocation == false)
                    {
                        String inputfolder = Path.GetDirectoryName(m_switches.InputScriptLocation);
                        outputpath = inputfolder + "\\" + Path.GetFileNameWithoutExtension(path) + formatted +".sql";
                    }
                    else
                    {
                        outputpath = m_switches.OutputScriptLocation + "\\" + Path.GetFileNameWithoutExtension(path) + formatted + ".sql";

                    }

                    if (m_switches.ForceOverwrite != true)
                    {
                        if (File.Exists(outputpath) == true)
                        {
                            throw new CliException(ErrorCode.ERROR_CLI_FILE_ALLREADY_EXIST, "File with this name already exist. Use /f switch to overwrite existing file");
                        }
                    }

                    if (outputpath.Contains(@"\\"))
                    {
                        outputpath.Replace(@"\\", "\\");
                    }

                    File.WriteAllText(outputpath, Obfuscator.Obfuscate(text,options));
                }
                else
                {
                    string[] filenames = Directory.GetFiles(path, "*.sql", SearchOption.AllDirectories);

                    if (filenames == null || filenames.Length == 0)
                    {
                        throw new CliException(ErrorCode.ERROR_CLI_NO_SCRIPTS, "There is no sql files for obfuscation on the given path");
                    }
                    else
                    {
                        foreach (string file in filenames)
                        {
                            string outputsubfoldel = string.Empty;

                            string full_path_to_file = Path.GetDirectoryName(file);
                            if (full_path_to_file != null && path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) != full_path_to_file.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar))
                            {
                                // Builds the same relative subfolder as in formatting, e.g. a\b\
                                // for C:\sql\a\b\x.sql under C:\sql.
                                outputsubfoldel = full_path_to_file.Replace(path, "").TrimStart(new char[] { '\\' }) + "\\";
                                /* create subfolder*/
                                if (m_switches.IsOutputScriptLocation == true)
                                {
                                    Directory.CreateDirectory(m_switches.OutputScriptLocation + "\\" + outputsubfoldel);
                                }
                            }

                            string text = File.ReadAllText(file);

                            string outputpath = string.Empty;
                            if (m_switches.IsOutputScriptLocation == false)
                            {
                                outputpath = m_switches.InputScriptLocation + "\\"
                                                                            + outputsubfoldel
                                                                            + Path.GetFileNameWithoutExtension(file)
                                                                            + formatted
                                                                            + ".sql";
                            }
                            else
                            {
                                outputpath = m_switches.OutputScriptLocation + "\\" + outputsubfoldel
                                                                                    + Path.GetFileNameWithoutExtension(file)
                                                                                    + formatted
                                                                                    + ".sql";
                            }

                            // As in formatting, earlier files in the loop are already written when
                            // an existing output stops the run.
                            if (m_switches.ForceOverwrite != true)
                            {
                                if (File.Exists(outputpath) == true)
                                {
                                    throw new CliException(ErrorCode.ERROR_CLI_FILE_ALLREADY_EXIST, "File with this name already exist. Use /f switch to overwrite existing file");
                                }
                            }

                            if (outputpath.Contains(@"\\"))
                            {
                                outputpath.Replace(@"\\", "\\");
                            }

                            File.WriteAllText(outputpath, Obfuscator.Obfuscate(text, options));
                        }
                    }
                }
            }
            catch (CliException)
            {
                // Keeps specific CLI codes intact, as in FormattScriptCli.
                throw;
            }
            catch (Exception e)
            {
                // Like formatting, every other failure surfaces as ERROR_CLI_NO_SCRIPTS with the
                // inner message.
                throw new CliException(ErrorCode.ERROR_CLI_NO_SCRIPTS, e.Message);

            }
        }        

        #endregion Internal methods

        #region Protected methods

        protected override CliSwitchCollection CreateSwitches()
        {
            // InitializeAndValidateOptions accepts only a RefactorSwitches instance, so this must
            // return one.
            return new RefactorSwitches();
        }

        protected override void InitializeAndValidateOptions(CliSwitchCollection cliSwitches)
        {
            // The as cast yields null for any other collection type, which ends in
            // ERROR_CLI_INTERNAL_ERROR below instead of an InvalidCastException.
            m_switches = cliSwitches as RefactorSwitches;

            if (m_switches != null)
            {
                // CheckArguments throws ERROR_CLI_WRONG_ARGUMENT_FORMAT or ERROR_CLI_SWITCH_ERROR
                // before any file work begins.
                m_switches.CheckArguments();
                return;
            }

            throw new CliException(ErrorCode.ERROR_CLI_INTERNAL_ERROR);
        }

        protected override int Process()
        {
            IsVerbose = m_switches.Verbose;
            IsForce = m_switches.ForceOverwrite;

            // Used only in the completion message: the output folder if /os was given, otherwise
            // the input location.
            string outputpath = string.Empty;
            if (m_switches.IsOutputScriptLocation == true)
            {
                outputpath = m_switches.OutputScriptLocation;
            }
            else
            {
                outputpath = m_switches.InputScriptLocation;
            }

            if(string.IsNullOrEmpty(ApplicationOptions.Instance.Public.ActiveProfile))
            {
                return (int)ErrorCode.ERROR_CLI_NO_ACTIVE_PROFILE;
            }

            // Formatting takes precedence: when both /frs and /obf are given, only formatting
            // runs.
            if (m_switches.IsFormattingScript)
            {
                if (m_IsVerbose)
                {
                    WriteVerboseLine("Formatting . . .\n");
                }
                FormattScriptCli(m_switches.InputScriptLocation);
                WriteVerboseLine(
                    $"The formatted script was generated successefully and saved to \"{outputpath}\"");
                
            }
            else if (m_switches.IsObfuscation)
            {
                if (m_IsVerbose)
                {
                    WriteVerboseLine("Obfuscating . . . \n");
                }
                // OutputScriptLocation is null when the /os value ends with a quote mark that
                // CheckArguments let through because the count was even. The run then stops with
                // ERROR_CLI_WRONG_ARGUMENT_FORMAT before any file is written.
                if(m_switches.OutputScriptLocation == null)
                {
                    WriteVerboseLine("Output folder is not specified or is not in proper format\n");
                   return (int)ErrorCode.ERROR_CLI_WRONG_ARGUMENT_FORMAT;
                }

                ObfuscateSqlCli(m_switches.InputScriptLocation, m_obfuscation);                
                WriteVerboseLine(
                    $"The obfuscated script/s was generated successefully and saved to \"{outputpath}\"");               
                
            }
            else 
            {
                // With neither /frs nor /obf, no file is processed, yet a success line is written
                // and SUCCESS_EXIT is returned.
                WriteVerboseLine(
                   $"The formatted script/s was generated successefully and saved to \"{outputpath}\"");                
            }                      

            // Failures inside the two modes do not reach this line; their CliException propagates
            // out of Process.
            return (int) ErrorCode.SUCCESS_EXIT;
        }

        /// <summary>
        /// Looks up a saved profile by name. An unknown name raises ERROR_CLI_BAD_PROFILE.
        /// </summary>
        private FormattingOptions GetProfileByName(string name)
        {
            FormattingOptions currentProfile = ApplicationOptions.Instance.Public.FormatColl.GetProfileByName(name);
            if (currentProfile == null)
            {
                throw new CliException(ErrorCode.ERROR_CLI_BAD_PROFILE, "Profile with specified name does not exist");
            }
            return currentProfile;
        }

        private void ProcessScript()
        {
           
        }

        #endregion Protected methods
    }
}
