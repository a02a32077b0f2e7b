/*
 * Loads source-control command templates from CliCommands.xml in the settings folder, writes a git
 * default file when none can be read, and keeps the templates in static fields shared by the whole
 * process. The static constructor triggers the first load, so any use of the class reads or
 * creates the file. ClearPreviousConfig drops the cache, and the next PopulateCommandsAndGetType
 * call reloads it. GetCommand fills the $files$ and $message$ placeholders of a template with
 * values escaped for a batch script line. RunCommand writes the finished lines, each prefixed with
 * the executable name, into a batch file, runs it hidden in the repository folder and reduces the
 * outcome to one string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Diagnostics;
using System.Xml;
using System.IO;
using System.Xml.Serialization;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl.Helpers.Types;

namespace SelsaRen.Common.SourceControl.CLI
{
    /// <summary>
    /// Enumeration for different source control systems commands
    /// </summary>
    public enum CliCommands
    {
        Add,
        Modify,
        Remove,
        Commit,
        Push,
        Pull
    }

    /// <summary>
    /// CommandLineHelper class used for reading comands from config file
    /// </summary>
    public class CommandLineHelper
    {
        #region Fields and Onstants

        /// <summary>
        /// The file is looked up directly inside the folder returned by
        /// PathHelper.GetSettingsFolder, joined with a backslash.
        /// </summary>
        private const string CONFIG_FILE_NAME = "CliCommands.xml";
        /// <summary>
        /// Placeholders that GetCommand replaces; they must appear in the templates literally, with
        /// both dollar signs.
        /// </summary>
        private const string FILES_VAR = "$files$";
        private const string COMMIT_MESSAGE_VAR = "$message$";
                
        private static string s_addCommand;
        private static string s_modifyCommand;
        private static string s_removeCommand;
        private static string s_commitCommand;
        private static string s_pullCommand;
        private static string s_pushCommand;
        private static string s_executableName;
        private static string s_configFileName;
        private static string s_scType;
        /// <summary>
        /// Cached deserialized configuration. Null means not loaded yet, and
        /// PopulateCommandsAndGetType only reads the file while it is null.
        /// </summary>
        private static CliConfigFile s_cliConfigFile;
        #endregion

        #region Properties

        public static string AddCommand
        {
            get
            {
                return s_addCommand;
            }
            set
            {
                s_addCommand = value;
            }
        }

        public static string ModifyCommand
        {
            get
            {
                return s_modifyCommand;
            }
            set
            {
                s_modifyCommand = value;
            }
        }

        public static string RemoveCommand
        {
            get
            {
                return s_removeCommand;
            }
            set
            {
                s_removeCommand = value;
            }
        }

        public static string CommitCommand
        {
            get
            {
                return s_commitCommand;
            }
            set
            {
                s_commitCommand = value;
            }
        }

        public static string PullCommand
        {
            get
            {
                return s_pullCommand;
            }
            set
            {
                s_pullCommand = value;
            }
        }

        public static string PushCommand
        {
            get
            {
                return s_pushCommand;
            }
            set
            {
                s_pushCommand = value;
            }
        }

        public static string ExecutableName
        {
            get
            {
                return s_executableName;
            }
            set
            {
                s_executableName = value;
            }
        }
        
        public static string ConfigFileName
        {
            get
            {
                return s_configFileName;
            }
            set
            {
                s_configFileName = value; 
            }
        }

        public static string ScType
        {
            get
            {
                return s_scType;
            }
            set
            {
                s_scType = value;
            }
        }

        #endregion

        /// <summary>
        /// Constructor 
        /// </summary>
        static CommandLineHelper()
        {
            // The fields are set to empty first, so if loading fails below, the templates can stay
            // empty strings rather than null.
            s_addCommand = string.Empty;
            s_modifyCommand = string.Empty;
            s_removeCommand = string.Empty;
            s_commitCommand = string.Empty;
            s_pullCommand = string.Empty;
            s_pushCommand = string.Empty;
            s_executableName = string.Empty;
            s_configFileName = string.Empty;
            s_scType = string.Empty;
            // Runs on first use of the class; failures are logged and swallowed inside, so the
            // type initializer does not throw from this call.
            PopulateCommandsAndGetType();
        }        

        /// <summary>
        /// Nulls the cache, the templates and the executable name but leaves ScType unchanged.
        /// PopulateCommandsAndGetType must run again before GetCommand, because a null template
        /// makes GetCommand throw.
        /// </summary>
        public static void ClearPreviousConfig()
        {
            s_cliConfigFile = null;
            s_addCommand = null;
            s_modifyCommand = null;
            s_removeCommand = null;
            s_commitCommand = null;
            s_pushCommand = null;
            s_pullCommand = null;
            s_executableName = null;           
        }

        /// <summary>
        /// Method for populating command from config file
        /// </summary>        
        public static string PopulateCommandsAndGetType()
        {            
            try
            {
                // Loads only when nothing is cached, so repeated calls just return the current
                // ScType.
                if (s_cliConfigFile == null)
                {
                    string configFileDirectoryPath = PathHelper.GetSettingsFolder();
                    // ReadFromFile returns an empty string when the file is missing or unreadable,
                    // and that is the signal to write the git defaults.
                    if (string.IsNullOrEmpty(ReadFromFile(configFileDirectoryPath)))
                    {
                        GenerateDefaultConfigAndPopulateCommands();
                    }

                    // The file is read again so the fields match what is on disk. If the default
                    // file could not be written, this read is empty and deserialization gives
                    // null. AssignCliCommands then throws, the catch returns null, and the cache
                    // stays null so the next call retries.
                    s_cliConfigFile = DeserializeConfigFile(ReadFromFile(configFileDirectoryPath));

                    AssignCliCommands(s_cliConfigFile);
                }
                
                return ScType;
            }
            catch (Exception ex)
            {
                Logger.Error("PopulateCommandsAndGetType failed with exception {0}", ex.Message);
                // Null rather than ScType tells the caller that no configuration was loaded.
                return null;
            }
        }

        /// <summary>
        /// Method for generating cliconfig file if not present
        /// </summary>        
        public static string GenerateDefaultConfigAndPopulateCommands()
        {      
            try
            {
                s_cliConfigFile = new CliConfigFile();
                s_cliConfigFile.AddCommand = "add $files$";
                // An empty Modify template makes GetCommand return an empty string for Modify, and
                // RunCommand skips that line.
                s_cliConfigFile.ModifyCommand = string.Empty;                
                s_cliConfigFile.RemoveCommand = "rm $files$";
                s_cliConfigFile.CommitCommand = "commit -m \"$message$\"";
                // A push template of exactly "push" becomes null in IsRemoteConfigured, so with
                // these defaults no push is ever run.
                s_cliConfigFile.PushCommand = "push";
                s_cliConfigFile.PullCommand = "pull";
                s_cliConfigFile.ScSystem = "git";
                s_cliConfigFile.ExecutableFile = "Git.exe";

                // The fields are assigned before writing, so the defaults are in effect even if
                // the write fails.
                AssignCliCommands(s_cliConfigFile);
                
                WriteToFile(PathHelper.GetSettingsFolder(), SerializeConfigFile(s_cliConfigFile));

                return s_cliConfigFile.ScSystem;
            }
            catch (Exception ex)
            {
                Logger.Error("GenerateDefaultConfigAndPopulateCommands failed with exception {0}", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Method for getting the command from commands towards source control for execution
        /// </summary>
        public static string GetCommand(CliCommands commandType, string filesVariable=null, string commitMessageVariable=null)
        {          
            // Stays empty for any enum value not handled below.
            string commandString = string.Empty;
            switch(commandType)
            {
                case CliCommands.Add:
                    // A null or empty filesVariable passes through the escaper unchanged.
                    // String.Replace with a null replacement removes the placeholder, so "add
                    // $files$" becomes "add ". The template itself must not be null.
                    commandString = s_addCommand.Replace(FILES_VAR, EscapeFilesForBatch(filesVariable));
                    break;
                case CliCommands.Modify:
                    commandString = s_modifyCommand.Replace(FILES_VAR, EscapeFilesForBatch(filesVariable));
                    break;
                case CliCommands.Remove:
                    commandString = s_removeCommand.Replace(FILES_VAR, EscapeFilesForBatch(filesVariable));
                    break;
                case CliCommands.Commit:
                    // Example: with the default template, the message 50% "done" becomes commit -m
                    // "50%% ""done""".
                    commandString = s_commitCommand.Replace(COMMIT_MESSAGE_VAR, EscapeForBatch(commitMessageVariable));
                    break;
                case CliCommands.Pull:
                    commandString = s_pullCommand;
                    break;
                case CliCommands.Push:
                    // Push goes through IsRemoteConfigured rather than being returned as it
                    // stands.
                    commandString = IsRemoteConfigured(s_pushCommand);
                    break;                                 
            }
            return commandString;
        }

        /// <summary>
        /// Escapes a value placed inside a quoted argument of a batch script line
        /// </summary>
        private static string EscapeForBatch(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // Percent signs are doubled so the batch interpreter does not expand them as
            // variables. Quotes are doubled so they do not close the surrounding quoted argument.
            // Line breaks become spaces because each command must stay on one script line.
            return value.Replace("%", "%%").Replace("\"", "\"\"").Replace("\r", " ").Replace("\n", " ");
        }

        /// <summary>
        /// Escapes a list of file paths (quoted or unquoted) placed on a batch script line
        /// </summary>
        private static string EscapeFilesForBatch(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            StringBuilder escaped = new StringBuilder(value.Length);
            // Tracks whether the scan is inside a quoted path. It flips on each quote character,
            // which is still appended, so an unmatched quote makes the rest of the string count as
            // quoted.
            bool inQuotes = false;
            foreach (char c in value)
            {
                if (c == '"')
                {
                    inQuotes = !inQuotes;
                }

                // Percent signs are doubled both inside and outside quotes.
                if (c == '%')
                {
                    escaped.Append("%%");
                    continue;
                }

                if (c == '\r' || c == '\n')
                {
                    escaped.Append(' ');
                    continue;
                }

                // Batch metacharacters get a caret only outside quotes, since inside quotes they
                // are already literal. For example, a&b.txt becomes a^&b.txt, while "a&b.txt" is
                // kept as it is.
                if (!inQuotes && "&|<>^()".IndexOf(c) >= 0)
                {
                    escaped.Append('^');
                }

                escaped.Append(c);
            }

            return escaped.ToString();
        }

        #region ADDITIONAL CLI AND GIT BEHAVIOUR FIXES

        /// <summary>
        /// Compares case-sensitively with exactly "push", which yields null so that RunCommand
        /// skips it. Any other template, such as one naming a remote, is returned unchanged. A null
        /// template throws here.
        /// </summary>
        private static string IsRemoteConfigured(string pushCommand)
        {
            if (pushCommand.Equals("push"))
            {
                return null;
            }
            else
            {
                return pushCommand;
            }
        }

        #endregion        
        #region Execute

        /// <summary>
        /// Method for runnigng command towards source control
        /// </summary>
        public static string RunCommand(List<string> commandForExecution, string pathToRepo)
        {
            // The script always goes to the same test.bat under the local application data folder
            // and is overwritten on every call, so that folder must already exist.
            string pathOfScript = PathHelper.Combine(
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SelsaRen\\SelsaRenSourceControl"),
                "test.bat",
                PathNormalizeType.LocalDelimiter);

            // The script is written before the try block, so an I/O error here propagates to the
            // caller instead of being returned as text.
            StreamWriter file = new StreamWriter(pathOfScript);

            // The first script line changes into the repository, and the process working directory
            // is set to the same folder.
            file.WriteLine(String.Format("cd {0}", pathToRepo));
            foreach (string commandLine in commandForExecution)
            {
                // Null or empty commands, such as the default Modify and Push results, produce no
                // script lines.
                if (string.IsNullOrEmpty(commandLine)) continue;

                // Each line runs the configured executable, for example Git.exe add "a.txt".
                file.WriteLine(commandLine.Insert(0, s_executableName + " "));
                file.WriteLine("@echo pause");

                //After failed operation it runs in a loop towards it as it contains
                //the lock file, until the lock file was deleted from the repo. This will remove it after
                //each failed operation (if it exists)
                file.WriteLine("rm -f ./.git/index.lock");
            }
            file.Close();

            try
            {                
                // UseShellExecute must be false for output redirection; stdin is redirected but
                // nothing is written to it.
                Process process = new Process { StartInfo = new ProcessStartInfo
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    WorkingDirectory = pathToRepo,
                    FileName = pathOfScript,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    RedirectStandardError = true,
                    RedirectStandardOutput = true,
                    RedirectStandardInput = true
                }};
                
                StringBuilder output = new StringBuilder();
                StringBuilder error = new StringBuilder();

                // Each handle is set when its stream signals its end with null data, so the waits
                // below know that all output was collected.
                using (AutoResetEvent outputWaitHandle = new AutoResetEvent(false))
                using (AutoResetEvent errorWaitHandle = new AutoResetEvent(false))
                {
                    process.OutputDataReceived += (sender, e) =>
                    {
                        if (e.Data == null)
                        {
                            outputWaitHandle.Set();
                        }
                        else
                        {
                            output.AppendLine(e.Data);
                        }
                    };

                    process.ErrorDataReceived += (sender, e) =>
                    {
                        if (e.Data == null)
                        {
                            errorWaitHandle.Set();
                        }
                        else
                        {
                            error.AppendLine(e.Data);
                        }
                    };

                    process.Start();

                    process.BeginOutputReadLine();
                    process.BeginErrorReadLine();

                    // Waits up to one hour (3600000 ms) for exit, then without limit for stdout to
                    // end, then up to two minutes (120000 ms) for stderr. Because of the && order,
                    // a timed-out exit skips the stream waits.
                    if (process.WaitForExit(3600000) && outputWaitHandle.WaitOne() && errorWaitHandle.WaitOne(120000))
                    {
                        string errs = error.ToString();
                        
                        // Failure is returned only when the exit code is above 1 and stderr has
                        // text, and the result is that stderr text. Stderr text with exit code 0
                        // or 1 is only logged as a warning. An exit code above 1 with empty stderr
                        // still ends in an empty result.
                        if (process.ExitCode > 1 && !string.IsNullOrEmpty(errs))
                        {
                            Logger.Info(string.Format("Command failed with error: '{0}'", error));
                            process.Close();
                            return errs;
                        }
                        else if (!string.IsNullOrEmpty(errs))
                        {
                            Logger.Warning(string.Format("Command failed with error: '{0}'", error));
                        }                       
                    }
                    else
                    {
                        Logger.Error("CommanddLineHelper.RunCommand() method timed out on command {0}", commandForExecution);
                        process.Close();
                        // Callers get the literal text "Timeout" rather than an exception.
                        return "Timeout";
                    }

                    process.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Info("CommanddLineHelper.RunCommand() method failed with exception message : {0}", ex.Message);
                // Errors from starting or waiting on the process are returned as their message, so
                // an empty result means success.
                return ex.Message;
            }

            return string.Empty;
        }

        #region AUXILIARY METHODS

        /// <summary>
        /// Helper method for displaying path based on source control
        /// </summary>
        public static string FormatFilePathBasedOnScType(string fileName)
        {
            // Matching is case-insensitive, and ScType must not be null.
            switch (ScType.ToLower())
            {
                case "git":
                    // The first character is dropped, so fileName needs at least one character.
                    // For git, \src\a b.cs becomes "src\a b.cs", and the added quotes later stop
                    // EscapeFilesForBatch from caret-escaping characters inside it.
                    return String.Format("\"{0}\"", fileName.Substring(1));
                case "mercurial":
                    return fileName.Substring(1);
            }

            // Any other system gives null.
            return null;
        }

        /// <summary>
        /// Copies every configuration value into the static fields. A null argument throws, and
        /// PopulateCommandsAndGetType's catch turns that into a null result.
        /// </summary>
        private static void AssignCliCommands(CliConfigFile cli)
        {
            s_addCommand = cli.AddCommand;
            s_modifyCommand = cli.ModifyCommand;
            s_removeCommand = cli.RemoveCommand;
            s_commitCommand = cli.CommitCommand;
            s_pushCommand = cli.PushCommand;
            s_pullCommand = cli.PullCommand;
            ScType = cli.ScSystem;
            s_executableName = cli.ExecutableFile;
        }

        #region IO Methods

        private static string SerializeConfigFile(CliConfigFile configFile)
        {
            try
            {
                // A null configuration or any serialization error gives an empty string, which
                // WriteToFile still writes as a lone line break.
                if (null != configFile)
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(CliConfigFile));
                    XmlWriterSettings settings = new XmlWriterSettings();
                    // UTF-16 little-endian without a byte order mark, with no indentation and with
                    // the XML declaration kept.
                    settings.Encoding = new UnicodeEncoding(false, false);
                    settings.Indent = false;
                    settings.OmitXmlDeclaration = false;

                    using (StringWriter textWriter = new StringWriter())
                    {
                        using (XmlWriter xmlWriter = XmlWriter.Create(textWriter, settings))
                        {
                            serializer.Serialize(xmlWriter, configFile);
                        }
                        return textWriter.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
            return String.Empty;
        }

        private static CliConfigFile DeserializeConfigFile(string xml)
        {
            try
            {
                // Any failure, including empty or malformed text, is logged and gives null.
                // Elements missing from the XML leave their properties null.
                XmlSerializer serializer = new XmlSerializer(typeof(CliConfigFile));
                XmlReaderSettings settings = new XmlReaderSettings();
                // No settings need modifying here
                using (StringReader textReader = new StringReader(xml))
                {
                    using (XmlReader xmlReader = XmlReader.Create(textReader, settings))
                    {
                        return (CliConfigFile)serializer.Deserialize(xmlReader);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
            return null;
        }

        private static void WriteToFile(string path, string text)
        {
            try
            {                
                // Overwrites the file. Errors are only logged, so PopulateCommandsAndGetType
                // learns of a failed write only by reading the file back.
                using (StreamWriter sw = new StreamWriter(path + "\\" + CONFIG_FILE_NAME))
                {
                    sw.WriteLine(text);
                }
            }
            catch (Exception ex)
            {
                Logger.Info("Error while writing to cli config file : {0}", ex.Message);
            }
        }

        private static string  ReadFromFile(string path)
        {
            try
            {
                // A missing folder or file yields an empty string via the catch. A file holding
                // only a line break is returned as is and is not treated as missing.
                using (StreamReader sr = new StreamReader(path + "\\" + CONFIG_FILE_NAME))
                {                    
                    return sr.ReadToEnd(); 
                }
            }
            catch (Exception ex)
            {
                Logger.Info("Error while reading cli config file : {0}", ex.Message);
            }
            
            return string.Empty;
        }

        #endregion

        #endregion

        #endregion
    }
}
