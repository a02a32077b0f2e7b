/*
 * Writes run trace entries to a log file whose name comes from a FileNameTemplate filled with the
 * controller's server name, first selected database and project name. Initialize must run first.
 * It fixes the folder, operation type and file name, and for Append or Overwrite it prepares the
 * file on disk. AppendInfo then appends entries to FolderName plus that name plus the options
 * extension. All settings are read from the controller's Options running values.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Xml.Serialization;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.Engine.Model
{
    /// <summary>
    /// Summary description for Logger.
    /// </summary>
    public sealed class Logger
    {
        #region Members

        private readonly Controller dc;

        private string fileName = string.Empty;
        private LoggerOperationType operationType;

        /// <summary>
        /// FolderName
        /// </summary>
        public string FolderName
        {
            get;
            private set;
        } = string.Empty;

        #endregion Members

        #region construction

        internal Logger(Controller aDC)
        {
            this.dc = aDC;
        }

        #endregion construction

        #region Properties

        /// <summary>
        /// Null when the controller has no server; otherwise the active database is read from
        /// SqlMetaData.Enforce.Server rather than from the controller's server.
        /// </summary>
        internal SqlServer.Database Database
        {
            get
            {
                if (this.Server != null)
                {
                    return SqlMetaData.Enforce.Server.Databases.ActiveDatabase;
                }

                return null;
            }
        }

        /// <summary>
        /// Example: FolderName C:\Logs, fileName SRV_Sales_Checks and extension .log give
        /// C:\Logs\SRV_Sales_Checks.log.
        /// </summary>
        private string FullFilename
        {
            get
            {
                return this.FolderName + @"\" + this.fileName + this.dc.Options.LogFileExtension.RunningValue;
            }
        }

        internal bool IsEnabled
        {
            get
            {
                return this.operationType != LoggerOperationType.DoNotLog;
            }
        }

        internal SqlServer.Server Server
        {
            get
            {
                return this.dc.Server;
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Matches on the options folder and extension; Directory.GetFiles throws if the folder is
        /// missing, and File.Delete errors are not caught.
        /// </summary>
        public void DeleteLogFiles()
        {
            string[] files = Directory.GetFiles(this.dc.Options.LogFolder.RunningValue, "*" + this.dc.Options.LogFileExtension.RunningValue);
            foreach (string file in files)
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Uses the options folder and template, not the Initialize arguments. Backslashes in the
        /// template become '-', so the name cannot add subfolders. The call also overwrites
        /// fileName through the private overload.
        /// </summary>
        public string GetFilename()
        {
            return this.dc.Options.LogFolder.RunningValue + @"\" +
                GetFilename(this.dc.Options.LogFilenameTemplate.RunningValue.Replace(@"\", "-")) +
                this.dc.Options.LogFileExtension.RunningValue;
        }

       
        public void Initialize(string aLoggerFolder, string aFilenameTemplate)
        {

            this.FolderName = aLoggerFolder;
            this.operationType = this.dc.Options.LogOperationType.RunningValue;
                        

            aFilenameTemplate = aFilenameTemplate.Replace(@"\", "-");
            this.fileName = GetFilename(aFilenameTemplate);

            switch (this.operationType)
            {
                case LoggerOperationType.DoNotLog:
                    {
                        break;
                    }

                case LoggerOperationType.Append:
                case LoggerOperationType.Overwrite:
                    {
                        // This call recomputes fileName from the options template, replacing the
                        // value just built from aFilenameTemplate.
                        FileInfo file = new FileInfo(this.GetFilename());
                        if (!file.Directory.Exists)
                        {
                            file.Directory.Create();
                        }

                        // A read-only existing file stops initialization before any write.
                        if ((file.Exists) && (file.IsReadOnly))
                        {
                            throw new ViolationException("Trace file is read-only:\n" + this.GetFilename());
                        }

                        // Writing a blank line checks write access and separates runs. Overwrite
                        // mode truncates the existing file first.
                        using (StreamWriter sw = this.operationType == LoggerOperationType.Overwrite ? file.CreateText() : file.AppendText())
                        {
                            sw.WriteLine();
                            sw.Close();
                        }
                        break;
                    }
            }
            if (this.dc.Options.LogDeleteLogsBeforeRun.RunningValue)
                DeleteLogFiles();
        }
        #endregion Methods

        /// <summary>
        /// Returns the path written to, or empty when logging is disabled. The path is still
        /// returned when writing fails, because it is assigned before the write and exceptions are
        /// swallowed.
        /// </summary>
        internal string AppendInfo(StringCollection theEntries)
        {
            string fullFileName = string.Empty;

            if (!this.IsEnabled)
            {
                return fullFileName;
            }

            try
            {
                fullFileName = this.FullFilename;
                using (StreamWriter sw = File.AppendText(this.FullFilename))
                {
                    foreach (string entry in theEntries)
                    {
                        sw.Write(entry);
                        sw.Write(sw.NewLine);
                    }

                    sw.Close();
                }
            }
            catch
            {
                // Do not log any errors in the log file
            }

            return fullFileName;
        }

        /// <summary>
        /// At least one database must be selected. Every .axrb is removed from the project name,
        /// and an empty or invalid template is ignored by Value, leaving the default. Example:
        /// %server%_%database%_%rulebase% with SRV, Sales and Checks.axrb gives SRV_Sales_Checks.
        /// </summary>
        private string GetFilename(string aTemplate)
        {
            string aFilename = new FileNameTemplate() { Value = aTemplate }
            .GetValue(this.dc.Server.Name, this.dc.Server.Databases.Selected[0].Name, this.dc.Project.ProjectName.Replace(".axrb", ""));

            this.fileName = aFilename;
            return aFilename;
        }
    }
}
