/*
 * Builds the text of a Windows batch file that runs the console documenter with switches taken
 * from the current DocProject's sources and options, and offers dialogs for choosing where output
 * and console logs go. Each read of BatchCommand rebuilds the whole text: GetBatchCommand appends
 * one fragment per source kind and option group, each produced by a private Get* helper that
 * returns an empty string when its source kind is absent. When UseProjectFile is set, all of those
 * fragments are replaced by a single project-file switch, and only the console switches are kept.
 * Bindable settings raise PropertyChanged only when a value really changes. The constructor seeds
 * the documentation, project and console paths from the project and the application options.
 */
namespace SelsaRen.Common.Documenter.Classes.Batch
{
    using DataSource = SelsaRen.Common.Documenter.Classes.DataSources.DataSource;
    using SelsaRen.Common.DependencyExplorer.Model.Types;
    using SelsaRen.Common.Documenter.Classes.DataSources;
    using SelsaRen.Common.Documenter.Classes.DbSnapshots;
    using SelsaRen.Common.Documenter.Classes.Objects;
    using SelsaRen.Common.Documenter.Classes.Objects.Ssas;
    using SelsaRen.Common.Documenter.Classes.Objects.SqlServer;
    using SelsaRen.Common.Documenter.Classes.Objects.Ssrs;
    using SelsaRen.Common.Documenter.Classes.Objects.TableauServer;
    using SelsaRen.Common.Documenter.Controls.Classes;
    using SelsaRen.Common.Documenter.Globalization;
    using SelsaRen.Common.SsisLoader;
    using SelsaRen.Common.TableauLoader.DataModels;
    using SelsaRen.Common.UI.Forms;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Provides structure for Batch file and methods for setting options via GUI
    /// </summary>
    public class ProjectAsBatchModel : INotifyPropertyChanged
    {
        private bool m_disableEcho = false;
        private DocProject m_docProject;
        private bool m_redirectConsoleOutput = false;
        private bool m_useProjectFile = false;
        /// <summary>
        /// Read from the application options when the instance is created; SetConsoleRedirectPath
        /// later replaces it with the folder of the chosen file, so the next dialog opens in the
        /// same place.
        /// </summary>
        private string m_consoleOutputDirectory = DocAppOptions.Instance.OutputDir;
        /// <summary>
        /// Suggested file name for the redirect dialog; it is replaced by the name of the last file
        /// the user picked.
        /// </summary>
        private string m_consoleOutputFileName = "Output.txt";
        private string m_consoleOutputFilePath = string.Empty;
        /// <summary>
        /// File name and folder of the generated documentation. UpdateOutputPath joins them into
        /// OutputPath, and SetDocumentationOutputLocation passes both by ref to DocCommon dialogs
        /// that may rewrite them.
        /// </summary>
        private string m_documentationFileName = string.Empty;
        private string m_documentationOutputDirectory = string.Empty;
        /// <summary>
        /// Force, ReturnErrorCode and Verbose start as true, so a freshly built model emits
        /// /verbose, /force and the trailing error-code echo line.
        /// </summary>
        private bool m_force = true;
        private string m_outputPath = string.Empty;
        private string m_projectFilePath = string.Empty;
        private bool m_returnErrorCode = true;
        private bool m_verbose = true;

        //  Static field containing the SelsaRenDoc.com file versioned by path
        public static readonly string EXECUTABLE_PATH_WITH_COM_FILE =
            string.Format(CultureInfo.CurrentCulture, "{0}",
                          Path.ChangeExtension(Application.ExecutablePath, "com"));

        /// <summary>
        /// currentProject must not be null, because SetInitialOutputPath reads its Options
        /// directly. The initialisers run in this order, and the setters they call raise
        /// PropertyChanged before any handler can have subscribed.
        /// </summary>
        public ProjectAsBatchModel(DocProject currentProject)
        {
            m_docProject = currentProject;
            SetInitialOutputPath();
            SetInitialProjectPath();
            SetInitialConsoleOutputLocation();
        }

        /// <summary>
        /// Complete string for batch file
        /// </summary>
        public string BatchCommand
        {
            // Nothing is cached. Each read calls GetBatchCommand, which also reloads database,
            // SSAS, Tableau and server-object lists on the project, so every read repeats that
            // work.
            get { return GetBatchCommand(); }
        }

        public string ConsoleOutputPath
        {
            get { return m_consoleOutputFilePath; }
            set
            {
                // Every settable property here follows this pattern: an equal value returns early,
                // so PropertyChanged fires only on a real change.
                if (m_consoleOutputFilePath == value)
                {
                    return;
                }
                m_consoleOutputFilePath = value;
                OnPropertyChanged("ConsoleOutputPath");
            }
        }

        /// <summary>
        /// When true ECHO to the command console indoes turned Off
        /// </summary>
        public bool DisableEcho
        {
            get { return m_disableEcho; }
            set
            {
                if (m_disableEcho == value)
                {
                    return;
                }
                // GetEcho reads this to choose between '@echo off' and '@echo on' for the first
                // line of the batch text.
                m_disableEcho = value;
                OnPropertyChanged("DisableEcho");
            }
        }

        /// <summary>
        /// When true conversion force is selected
        /// </summary>
        public bool Force
        {
            get { return m_force; }
            set
            {
                if (m_force == value)
                {
                    return;
                }
                // When true, GetConsoleOptions appends ' /force' after the optional ' /verbose'.
                m_force = value;
                OnPropertyChanged("Force");
            }
        }

        /// <summary>
        /// Gets if there are any DB snapshot or server sources
        /// </summary>
        private bool HasDbSources
        {
            get
            {
                // A null project or null Servers counts as having no DB sources. Snapshots is
                // consulted only when Servers is empty, because || stops at the first true
                // operand.
                if (m_docProject?.Servers == null)	
                {	
                    return false;	
                }	
                return m_docProject.Servers.Any() || m_docProject.Snapshots.Any();	
            }
        }

        /// <summary>
        /// Gets if there are any File System packages
        /// </summary>
        private bool HasFileSystemPackages
        {
            get
            {
                if (m_docProject == null)
                {
                    return false;
                }
                if (m_docProject.Packages == null)
                {
                    return false;
                }

                // Counts only file-system packages, which are held as the values of
                // Packages.Databases; the result feeds HasSsisSources.
                return m_docProject.Packages.Databases.Values.Any();
            }
        }

        /// <summary>
        /// Gets if there are any Package Store packages
        /// </summary>
        private bool HasPackageStorePackages
        {
            get
            {
                if (m_docProject == null)
                {
                    return false;
                }
                if (m_docProject.SsisServices == null)
                {
                    return false;
                }

                return m_docProject.SsisServices.Any();
            }
        }

        /// <summary>
        /// Gets if there are any SQL-Server instances
        /// </summary>
        private bool HasServerEngineSources
        {
            get
            {
                if (m_docProject?.SqlServers == null)
                {	
                    return false;	
                }	
                return m_docProject.SqlServers.Any();
            }
        }

        /// <summary>
        /// Gets if there are any SharePoint sources
        /// </summary>
        private bool HasSharePointSources
        {
            get
            {
                if (m_docProject == null)
                {
                    return false;
                }
                if (m_docProject.SharePoint == null)
                {
                    return false;
                }

                return m_docProject.SharePoint.Any();
            }
        }

        /// <summary>
        /// Gets if there are any SQL-Server packages
        /// </summary>
        private bool HasSqlServerPackages
        {
            get
            {
                if (m_docProject == null)
                {
                    return false;
                }
                if (m_docProject.SqlServerForPackages == null)
                {
                    return false;
                }

                return m_docProject.SqlServerForPackages.Any();
            }
        }

        /// <summary>
        /// Gets if there are any Analysis Services sources
        /// </summary>
        private bool HasSsasSources
        {
            get
            {
                if (m_docProject == null)
                {
                    return false;
                }
                if (m_docProject.SsasServers == null)
                {
                    return false;
                }

                return m_docProject.SsasServers.Any();
            }
        }

        /// <summary>
        /// Gets if there are any Integration Services sources
        /// </summary>
        private bool HasSsisSources
        {
            get
            {
                // True when any of the three project-held SSIS source kinds has entries. SSISDB
                // catalogs and project files from DataSourceManager are not checked here, so a
                // project whose only SSIS sources are those gets their source switches but no /isd
                // details.
                return HasFileSystemPackages || HasPackageStorePackages || HasSqlServerPackages;
            }
        }

        /// <summary>
        /// Gets if there are any Reporting Services sources
        /// </summary>
        private bool HasSsrsSources
        {
            get
            {
                if (m_docProject == null)
                {
                    return false;
                }
                if (m_docProject.SsrsInstances == null)
                {
                    return false;
                }

                return m_docProject.SsrsInstances.Any();
            }
        }

        /// <summary>
        /// Gets if there are any Tableau sources
        /// </summary>
        private bool HasTableauSources
        {
            get
            {
                if (m_docProject == null)
                {
                    return false;
                }
                if (m_docProject.TableauServers == null)
                {
                    return false;
                }

                return m_docProject.TableauServers.Any();
            }
        }

        /// <summary>
        /// Gets if output format is HTML
        /// </summary>
        private bool IsHtmlOutput
        {
            // The format is read from the project options on each access; no copy is kept in this
            // model.
            get { return OutputFormat == Classes.Options.OutputFormatEnum.Html; }
        }

        /// <summary>
        /// Gets if output format is markdown
        /// </summary>
        private bool IsMarkdownOutput
        {
            get { return OutputFormat == Classes.Options.OutputFormatEnum.Markdown; }
        }

        /// <summary>
        /// Gets if the sections are collapsed
        /// </summary>
        private bool IsSectionsCollapsed
        {
            // Reads the project options directly; GetSectionCollapseInfo adds ' /sc' only when
            // this is true.
            get { return m_docProject.Options.IsSectionsCollapsed; }
        }

        /// <summary>
        /// Gets the output format
        /// </summary>
        private Classes.Options.OutputFormatEnum OutputFormat
        {
            get { return m_docProject.Options.OutputOptions.Options; }
        }

        /// <summary>
        /// Gets or sets the output file path
        /// </summary>
        public string OutputPath
        {
            get { return m_outputPath; }
            set
            {
                if (m_outputPath == value)
                {
                    return;
                }
                // Normally set through UpdateOutputPath so bound views see the combined folder and
                // file name. Assigning it directly does not change the folder and name fields that
                // /od and /on are built from.
                m_outputPath = value;
                OnPropertyChanged("OutputPath");
            }
        }

        /// <summary>
        /// Gets or sets the project file path
        /// </summary>
        public string ProjectPath
        {
            get { return m_projectFilePath; }
            set
            {
                if (m_projectFilePath == value)
                {
                    return;
                }
                // GetProjectFile quotes this value into the /pr switch, and SaveProjectFile sets
                // it from the project's FileSave event.
                m_projectFilePath = value;
                OnPropertyChanged("ProjectPath");
            }
        }

        /// <summary>
        /// When true the console output is redirected
        /// </summary>
        public bool RedirectConsoleOutput
        {
            get { return m_redirectConsoleOutput; }
            set
            {
                if (m_redirectConsoleOutput == value)
                {
                    return;
                }
                // Only when this is true does GetConsoleOptions add ' /out:' with
                // ConsoleOutputPath in double quotes.
                m_redirectConsoleOutput = value;
                OnPropertyChanged("RedirectConsoleOutput");
            }
        }

        /// <summary>
        /// When true the error code is set to be returned
        /// </summary>
        public bool ReturnErrorCode
        {
            get { return m_returnErrorCode; }
            set
            {
                if (m_returnErrorCode == value)
                {
                    return;
                }
                // When true, the batch text ends with two line breaks and an echo line that prints
                // %errorlevel%, the exit code the tool left behind.
                m_returnErrorCode = value;
                OnPropertyChanged("ReturnErrorCode");
            }
        }

        /// <summary>
        /// When true the USE project file option is chosen
        /// </summary>
        public bool UseProjectFile
        {
            get { return m_useProjectFile; }
            set
            {
                if (m_useProjectFile == value)
                {
                    return;
                }
                // Switches GetBatchCommand between emitting every source and option switch and
                // emitting only /pr plus the console switches.
                m_useProjectFile = value;
                OnPropertyChanged("UseProjectFile");
            }
        }

        /// <summary>
        /// When true verbose information is returned
        /// </summary>
        public bool Verbose
        {
            get { return m_verbose; }
            set
            {
                if (m_verbose == value)
                {
                    return;
                }
                // When true, ' /verbose' is the first console switch written.
                m_verbose = value;
                OnPropertyChanged("Verbose");
            }
        }

        /// <summary>
        /// General purpose Property changed event handler
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies batch command to clipboard
        /// </summary>
        public void CopyBatchCommandToClipboard()
        {
            // BatchCommand always begins with an '@echo' line, so the text is never empty.
            // Clipboard.SetText rejects null or empty strings and must be called on a
            // single-threaded-apartment thread.
            Clipboard.SetText(BatchCommand);
        }

        /// <summary>
        /// PropertyChanged event emitter
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The setters pass the property name explicitly; [CallerMemberName] supplies the
            // caller's name only when the argument is left out.
            if (PropertyChanged != null)
                PropertyChanged(this,
                                              new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Gives user the manual save file option for the static command 
        /// </summary>
        public void SaveBatchFile()
        {
            // The filter shows only .bat files and the dialog suggests SelsaRenDoc.bat; any result
            // other than OK writes nothing.
            using(SaveFileDialog fileDialog = new SaveFileDialog())
            { 
                fileDialog.Filter = "Batch files | *.bat";
                fileDialog.FileName = "SelsaRenDoc.bat";
                fileDialog.Title = Properties.GuiStrings.SaveAs;
                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // StreamWriter on a path creates or overwrites the file and writes UTF-8
                        // without a byte-order mark. Any exception from opening or writing is
                        // shown as a warning instead of being thrown.
                        using (StreamWriter BatchFile = new StreamWriter(fileDialog.FileName))
                        {
                            BatchFile.Write(BatchCommand);
                        }
                    }
                    catch (Exception ex)
                    {
                        MetroMessage.Warning(null, "Error writing batch file:" + "\r\n" + "\r\n" +
                                             ex.Message, MessageBoxButtons.OK);
                    }
                }
            }
        }

        /// <summary>
        /// Saves project file
        /// </summary>
        /// <returns>True if successful, otherwise false</returns>
        public bool SaveProjectFile()
        {
            // The lambda copies the saved path into ProjectPath, which raises PropertyChanged for
            // bound views. It is attached before SaveAs so that it is already in place when the
            // save raises FileSave.
            m_docProject.FileSave += 
                filePath =>
                    {
                        ProjectPath = filePath;
                    };
            
            // Returns whatever SaveAs reports; ProjectPath changes only if FileSave is raised.
            return m_docProject.SaveAs();
        }

        /// <summary>
        /// Setting the destination console output redirect path
        /// </summary>
        public void SetConsoleRedirectPath()
        {
            try
            {
                using (SaveFileDialog fileDialog = new SaveFileDialog())
                {
                    fileDialog.Title = Properties.GuiStrings.SaveAsBatchRedirectConsoleOutputTitle;
                    fileDialog.InitialDirectory = m_consoleOutputDirectory;
                    fileDialog.FileName = m_consoleOutputFileName;
                    fileDialog.RestoreDirectory = true;
                    fileDialog.DefaultExt = "txt";
                    fileDialog.Filter = "Text file (*.txt)|*.txt|All files (*.*)|*.*";
                    // Cancel leaves ConsoleOutputPath and the remembered folder and name
                    // untouched; any other dialog result is treated as acceptance.
                    if (fileDialog.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }

                    // The folder and name are split back out of the chosen path so that the next
                    // call opens the dialog in the same folder with the same name preselected.
                    ConsoleOutputPath = fileDialog.FileName;
                    m_consoleOutputDirectory = Path.GetDirectoryName(ConsoleOutputPath);
                    m_consoleOutputFileName = Path.GetFileName(ConsoleOutputPath);
                }
            }
            catch (Exception exc)
            {
                // Exceptions from the dialog or the path parsing are reported through
                // StatusReporting as a warning and do not reach the caller.
                StatusReporting.ShowMessage(exc.Message, Classes.MessageType.Warning);
            }
        }

        /// <summary>
        /// Setting the destination output file
        /// </summary>
        public void SetDocumentationOutputLocation()
        {
            // HTML and Markdown output go to a folder, so only a directory is asked for; every
            // other format goes to a single file and uses the branch below.
            if (IsHtmlOutput || IsMarkdownOutput)
            {
                // The dialog writes the chosen folder straight into m_documentationOutputDirectory
                // through ref. When it returns false, the checks below are skipped and
                // UpdateOutputPath still runs.
                if (DocCommon.AskUserForHtmlDir(ref m_documentationOutputDirectory))
                {
                    // HtmlPath becomes the chosen folder, a backslash, and a subfolder name that
                    // the options build from the project's first and last server names. This value
                    // is written into the project options, not only into this model.
                    m_docProject.Options.HtmlPath = string.Format(CultureInfo.InvariantCulture, "{0}\\{1}",
                            m_documentationOutputDirectory, m_docProject.Options.BuildDocHtmlDirectory(m_docProject.FirstLastServerNames));
                    if (Directory.Exists(m_docProject.Options.HtmlPath))
                    {
                        string sMessage = string.Format(CultureInfo.InvariantCulture, Properties.strings.DestDirExist,
                            m_docProject.Options.HtmlPath);

                        // Any answer other than Yes returns before UpdateOutputPath, so OutputPath
                        // keeps its earlier value even though the folder field and HtmlPath have
                        // already changed.
                        if (MetroMessage.Question(null, sMessage, MessageBoxButtons.YesNoCancel) !=
                            DialogResult.Yes)
                        {
                            return;
                        }
                    }
                    
                    // When DocFiles.GuessFilePathLengthCorrectness returns false for HtmlPath, the
                    // OutputDirectoryTooLong question is shown. No or Cancel again returns without
                    // refreshing OutputPath.
                    if (!DocFiles.GuessFilePathLengthCorrectness(m_docProject.Options.HtmlPath) &&
                        (OutputFormat == Classes.Options.OutputFormatEnum.Html ||
                        OutputFormat == Classes.Options.OutputFormatEnum.Markdown))
                    {
                        string sMessage = string.Format(CultureInfo.InvariantCulture,
                            Properties.GuiStrings.OutputDirectoryTooLong, m_docProject.Options.HtmlPath);

                        if (MetroMessage.Question(null, sMessage, MessageBoxButtons.YesNoCancel) !=
                            DialogResult.Yes)
                        {
                            return;
                        }
                    }
                }
            }
            else
            {
                // GetOutputPath may change both the folder and the file through ref. Only the
                // file-name part of the returned file is kept, because the folder is already held
                // in m_documentationOutputDirectory.
                string outputFile = m_documentationFileName;
                DocCommon.GetOutputPath(ref m_documentationOutputDirectory, ref outputFile, OutputFormat);
                m_documentationFileName = Path.GetFileName(outputFile);
            }
            // Refreshes the bindable OutputPath from the folder and file name fields, which may
            // have changed.
            UpdateOutputPath();
        }

        /// <summary>
        /// Puts a space before every code except the first. The builder holds exactly ' /sso:'
        /// until the first code is added, so its length shows whether a code is already present;
        /// Information followed by Settings gives ' /sso:i s'. This works only on a builder that
        /// starts with that exact prefix.
        /// </summary>
        private void AddInfoSwitch(StringBuilder sb, string info)
        {
            if (sb.Length != " /sso:".Length)
            {
                sb.Append(" ");
            }
            sb.Append(info);
        }

        private string GetAdditionalGroupings()
        {

            StringBuilder sb = new StringBuilder();
            // Default mode emits nothing, None emits 'n', and any other mode lists the code of
            // each enabled grouping followed by a space. For example, owner and filegroup give '
            // /gr:o f '. Most detail helpers below use this same three-way pattern.
            if (m_docProject.Options.DbOptions.AdditionalGroupings.Options != Classes.Options.AdditionalGroupingsOptions.Default)
            {
                sb.Append(" /gr:");
                switch (m_docProject.Options.DbOptions.AdditionalGroupings.Options)
                {
                    case Classes.Options.AdditionalGroupingsOptions.None:
                        sb.Append("n");
                        break;
                    default:
                        if (m_docProject.Options.DbOptions.AdditionalGroupings.GroupOwner)
                            sb.Append("o ");
                        if (m_docProject.Options.DbOptions.AdditionalGroupings.GroupFilegroup)
                            sb.Append("f ");
                        if (m_docProject.Options.DbOptions.AdditionalGroupings.GroupPartitionScheme)
                            sb.Append("p ");
                        if (m_docProject.Options.DbOptions.AdditionalGroupings.ShowWordToc)
                            sb.Append("t ");
                        break;
                }
            }

            return sb.ToString();
        }

        private string GetAnalysisServicesDetails()
        {
            // SSAS detail switches are written only when at least one SSAS server exists.
            if (!HasSsasSources)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();
            // Cubes and Dimensions alone, for example, give ' /asd:cub dim '.
            if (m_docProject.Options.SsasOptions.Options != Classes.Options.SsasOptionTypes.Default)
            {
                sb.Append(" /asd:");
                switch (m_docProject.Options.SsasOptions.Options)
                {
                    case Classes.Options.SsasOptionTypes.None:
                        sb.Append("n");
                        break;
                    default:
                        if (m_docProject.Options.SsasOptions.DataSources)
                            sb.Append("das ");
                        if (m_docProject.Options.SsasOptions.DataSourceViews)
                            sb.Append("dsv ");
                        if (m_docProject.Options.SsasOptions.Cubes)
                            sb.Append("cub ");
                        if (m_docProject.Options.SsasOptions.Dimensions)
                            sb.Append("dim ");
                        if (m_docProject.Options.SsasOptions.MiningStructures)
                            sb.Append("ms ");
                        if (m_docProject.Options.SsasOptions.Connections)
                            sb.Append("con ");
                        if (m_docProject.Options.SsasOptions.Tables)
                            sb.Append("tb ");
                        if (m_docProject.Options.SsasOptions.Perspectives)
                            sb.Append("per ");
                        if (m_docProject.Options.SsasOptions.Roles)
                            sb.Append("rol ");
                        if (m_docProject.Options.SsasOptions.MultidimensionalRoles)
                            sb.Append("mrol ");
                        break;
                }
            }

            return sb.ToString();
        }

        private string GetBatchCommand()
        {
            StringBuilder sb = new StringBuilder();

            // With a project file, the /pr switch replaces every source and option switch
            // below. The console tool then reads those settings from the project file.
            if (!UseProjectFile)
            {
                //  Order is by GUI dialog layout

                //  DB Sources
                sb.Append(GetDbSources());
                //  DB Details
                sb.Append(GetDbOptions());
                //  Empty
                sb.Append(GetEmptyItems());
                //  Server details
                sb.Append(GetServerDetails());
                //  Numerous server sources
                sb.Append(GetServerEngineSources());
                // SSIS sources come from both the project and DataSourceManager, in the order that
                // GetIntegrationServicesSources fixes.
                sb.Append(GetIntegrationServicesSources());
                //  ISDetail options
                sb.Append(GetIntegrationServicesDetails());
                //  Analysis Servers
                sb.Append(GetSsasSources());
                //  ASDetails options
                sb.Append(GetAnalysisServicesDetails());
                //  Tableause servers
                sb.Append(GetTableauSources());
                //  Tableau Server Details
                sb.Append(GetTableauServerDetails());
                //  SharePoint sources
                sb.Append(GetSharePointSources());
                //  SharePoint objects
                sb.Append(GetSharePointServerObjects());
                //  SharePoint details
                sb.Append(GetSharePointServerOptions());
                //  Reporting services
                sb.Append(GetReportingServicesSources());

                //  Documentation options
                sb.Append(GetOutputOptions());
            }
            else
            {
                //  Use project file settings
                sb.Append(GetProjectFile());
            }

            //  Console options
            sb.Append(GetConsoleOptions());

            // Every fragment starts with a space to separate it from the previous switch, and the
            // first space is removed here. The builder is never empty at this point, because
            // GetOutputOptions or GetProjectFile always adds text.
            if (sb.Length > 0 & sb[0] == ' ')
            {
                sb.Remove(0,1);
            }

            // The echo command is inserted after the trimming, so the text is '@echo on' or '@echo
            // off' on the first line and every switch on the next line, followed by the error-code
            // echo if it is enabled.
            sb.Insert(0, GetEcho() + Environment.NewLine);
            return sb.ToString();
        }

        private string GetConsoleOptions()
        {
            StringBuilder sb = new StringBuilder();
            // Console switches are written in a fixed order: /verbose, /force, then /out.
            if (Verbose)
            {
                sb.Append(" /verbose");
            }
            if (Force)
            {
                sb.Append(" /force");
            }
            if (RedirectConsoleOutput)
            {
                // The path is wrapped in double quotes so that a folder containing spaces stays a
                // single argument for cmd.
                string outputPath = "\"" + ConsoleOutputPath + "\"";
                sb.AppendFormat(" /out:{0}", outputPath);
            }
            if (ReturnErrorCode)
            {
                // The two line breaks end the command line and leave a blank line, so the echo
                // runs as a separate command after the tool returns.
                sb.AppendLine();
                sb.AppendLine();
                sb.Append("@echo SelsaRen Doc return error code is %errorlevel%");
            }
            return sb.ToString();
        }

        private string GetDbDetails()
        {
            StringBuilder sb = new StringBuilder();

            // DatabaseSummaryInfo is the mode that emits nothing, and None gives ' /dbd:n'. Any
            // other mode gives ' /dbd:ds' when the summary flag is set, and the bare ' /dbd:' when
            // it is not.
            if (m_docProject.Options.DbOptions.DbDetails.Options != Classes.Options.DatabaseDetailsOptionTypes.DatabaseSummaryInfo)
            {
                sb.Append(" /dbd:");
                switch (m_docProject.Options.DbOptions.DbDetails.Options)
                {
                    case Classes.Options.DatabaseDetailsOptionTypes.None:
                        sb.Append("n");
                        break;
                    default:
                        if (m_docProject.Options.DbOptions.DbDetails.DatabaseSummaryInfo)
                            sb.Append("ds");
                        break;
                }
            }
            return sb.ToString();
        }

        private string GetDbOptions()
        {
            // The whole group is skipped when there are no DB sources. The order of these calls
            // fixes the order of /dbd, /pi, the graphical switches, /oi, /gr and /sinc in the
            // batch line.
            if (!HasDbSources)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            sb.Append(GetDbDetails());
            sb.Append(GetPerformanceIntensiveItems());
            sb.Append(GetGraphicalDependencyOptions());
            sb.Append(GetOptionalItems());
            sb.Append(GetAdditionalGroupings());
            sb.Append(GetServerObjects());
            return sb.ToString();
        }

        private string GetDbSources()
        {
            ICollection<Instance> sources = m_docProject.Servers;

            if (!HasDbSources)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            foreach (Instance instance in sources)
            {
                // ReloadMainDatabaseList runs with DbSelection.Databases before the Databases keys
                // are read, so the names written reflect that selection.
                instance.ReloadMainDatabaseList(instance.DbSelection.Databases);
                StringBuilder s = new StringBuilder();
                s.Append("[");
                s.Append(instance.ServerInfo.ServerName);
                s.Append("]");
                foreach (string db in instance.Databases.Keys)
                {
                    s.Append(".[");
                    s.Append(db);
                    s.Append("]");
                }
                //  If SQL Server security then set user name & password switches
                if (instance.ServerInfo.TrustedConnection == false)
                {
                    // With SQL Server authentication, the login and password follow a colon,
                    // separated by a dot, giving '[srv].[db1].[db2]:login.password' inside the
                    // quotes.
                    s.AppendFormat(":{0}.{1}", instance.ServerInfo.Login, instance.ServerInfo.Password);
                }

                // The whole server expression is quoted once, so bracketed names that contain
                // spaces stay one argument.
                string CmdToAppend = string.Format(@"""{0}""", s);
                sb.AppendFormat(" /dbes:{0}", CmdToAppend);
            }

            StringBuilder sbSnapShot = new StringBuilder();
            // Each snapshot file becomes its own ' /dbsnp:"path"', and all of them come after the
            // /dbes switches.
            foreach (var snapshot in m_docProject.Snapshots)
            {
                string CmdToAppend = "\"" + snapshot.SnapshotPath + "\"";
                sbSnapShot.AppendFormat(" /dbsnp:{0}", CmdToAppend);
            }

            return sb?.ToString() + sbSnapShot;
        }

        private string GetEcho()
        {
            return "@echo " + ((DisableEcho) ? "off" : "on");
        }

        private string GetEmptyItems()
        {
            StringBuilder sb = new StringBuilder();
            // The ShowSrvNode mode emits nothing; in any other mode except None, the codes s, nd,
            // ssn and exp follow the matching flags.
            if (m_docProject.Options.EmptySections.Options != Classes.Options.EmptySectionsOptions.ShowSrvNode)
            {
                sb.Append(" /em:");
                switch (m_docProject.Options.EmptySections.Options)
                {
                    case Classes.Options.EmptySectionsOptions.None:
                        sb.Append("n");
                        break;
                    default:
                        if (m_docProject.Options.EmptySections.ShowEmptySections)
                            sb.Append("s ");
                        if (m_docProject.Options.EmptySections.ShowEmptyNodes)
                            sb.Append("nd ");
                        if (m_docProject.Options.EmptySections.ShowSrvNode)
                            sb.Append("ssn ");
                        if (m_docProject.Options.EmptySections.ShowExternalProperties)
                            sb.Append("exp ");
                        break;
                }
            }
            return sb.ToString();
        }

        private string GetFileSystemPackages()
        {
            // This runs whenever the batch is built without a project file, whatever
            // HasFileSystemPackages says; an empty list gives an empty string.
            IList<Package> packages = m_docProject.Packages.Databases.Values;

            if (packages.Count == 0)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            foreach (Package pkg in packages)
            {
                string CmdToAppend = "\"" + pkg.ServerInfo.PackagePath + "\"";
                // Each package path is quoted in its own /pfs switch, in the order of the
                // dictionary's values.
                sb.AppendFormat(" /pfs:{0}", CmdToAppend);
            }
            return sb.ToString();
        }

        private string GetFileSystemProjects()
        {
            StringBuilder sb = new StringBuilder();
            //  DB Sources
            foreach (DataSource source in DataSourceManager.Instance.SsisDataSources.Where(x => x.SourceType == SourceType.SsisProjectFile).ToList())
            {
                // Takes the ShortName of each item selected for analysis. The branches below
                // compare this count with the count of all items to choose between a full and a
                // partial project.
                List<string> packages = source.Selection.ItemsForAnalyze.Select(x => x.ShortName).ToList();
                // A partial selection writes the path, a colon and the names joined by dots. For
                // items A, B and C with A and C chosen, this gives ' /ispf:"path":A.C'. The loop
                // writes every name but the last with a trailing dot, and the last name is
                // appended alone.
                if (packages.Count != 0 && source.Selection.Items.Count !=
                    source.Selection.ItemsForAnalyze.Count)
                {
                    sb.AppendFormat(" /ispf:\"{0}\"", source.DbInfo.PackagePath);
                    sb.Append(":");
                    for (int i = 0; i < packages.Count - 1; i++)
                    {
                        sb.AppendFormat("{0}.", packages[i]);
                    }
                    sb.Append(packages[packages.Count - 1]);
                }
                else if(packages.Count != 0 && source.Selection.Items.Count ==
                        source.Selection.ItemsForAnalyze.Count)
                {
                    // When every item is selected, only the quoted path is written; a source with
                    // nothing selected writes nothing at all.
                    sb.AppendFormat(" /ispf:\"{0}\"", source.DbInfo.PackagePath);
                }
            }

            return sb.ToString();
        }

        private string GetGraphicalDependencyOptions()
        {
            if (!HasDbSources)
            {
                return string.Empty;
            }
            // The graphical dependency switches need the GrDeps performance option as well as DB
            // sources. GetPerformanceIntensiveItems reports the same flag separately as 'dp'.
            if (!m_docProject.Options.DbOptions.PerformanceIntensive.GrDeps)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();

            //  DependencyMapLayout
            var dependencyMapLayout = m_docProject.Options.DbOptions.GdDependencyLayout;
            // Only Circular maps to "c". Organic and any other layout map to "f".
            string selectedLayout = "f";
            if (dependencyMapLayout == LayoutType.Circular)
            {
                selectedLayout = "c";
            }
            else if (dependencyMapLayout == LayoutType.Organic)
            {
                selectedLayout = "f";
            }
            else if (dependencyMapLayout == LayoutType.Organic)
            {
                selectedLayout = "f";
            }
            sb.AppendFormat(" /gdl:{0}", selectedLayout);

            //  DependencyDisplayType
            var dependencyDisplayType = m_docProject.Options.DbOptions.GdDependencyType;
            // Any display type other than ChildrenOnly, Descendents and ParentsAndChildrenOnly maps to "pd".
            string selectedDependencyDisplay = "pd";
            if (dependencyDisplayType == DependencyDisplayType.ChildrenOnly)
            {
                selectedDependencyDisplay = "co";
            }
            else if (dependencyDisplayType == DependencyDisplayType.Descendents)
            {
                selectedDependencyDisplay = "ds";
            }
            else if (dependencyDisplayType == DependencyDisplayType.ParentsAndChildrenOnly)
            {
                selectedDependencyDisplay = "pc";
            }
            sb.AppendFormat(" /gdt:{0}", selectedDependencyDisplay);
            
            //  Scale
            sb.AppendFormat(" /gds:{0}", m_docProject.Options.DbOptions.GdScale);


            //  Max children depth level
            sb.AppendFormat(" /mcl:{0}", m_docProject.Options.DbOptions.MaxChildrenDepthLevel);


            // /dusn takes no value and is added only when DependencyUseShortName is set.
            if (m_docProject.Options.DbOptions.DependencyUseShortName)
            {
                sb.Append(" /dusn");
            }
            return sb.ToString();
        }

        private string GetIntegrationServicesDetails()
        {
            if (!HasSsisSources)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();
            // Codes follow the /gr pattern; for example, connection managers plus variables give '
            // /isd:cm vr '.
            if (m_docProject.Options.SsisOptions.Options != Classes.Options.SsisOptionTypes.Default)
            {
                sb.Append(" /isd:");
                switch (m_docProject.Options.SsisOptions.Options)
                {
                    case Classes.Options.SsisOptionTypes.None:
                        sb.Append("n");
                        break;
                    default:
                        if (m_docProject.Options.SsisOptions.ConnectionManagers)
                            sb.Append("cm ");
                        if (m_docProject.Options.SsisOptions.ControlFlowDiagrams)
                            sb.Append("cfd ");
                        if (m_docProject.Options.SsisOptions.DataFlowDiagrams)
                            sb.Append("dfd ");
                        if (m_docProject.Options.SsisOptions.EventHandlers)
                            sb.Append("eh ");
                        if (m_docProject.Options.SsisOptions.Executables)
                            sb.Append("ex ");
                        if (m_docProject.Options.SsisOptions.LogProviders)
                            sb.Append("lp ");
                        if (m_docProject.Options.SsisOptions.PrecedenceConstraints)
                            sb.Append("pc ");
                        if (m_docProject.Options.SsisOptions.Variables)
                            sb.Append("vr ");
                        if (m_docProject.Options.SsisOptions.SystemVariables)
                            sb.Append("sysvr ");
                        if (m_docProject.Options.SsisOptions.IncludePackageSource)
                            sb.Append("ps ");
                        break;

                }
                
            }
            return sb.ToString();
        }

        private string GetIntegrationServicesSources()
        {
            StringBuilder sb = new StringBuilder();

            // Order of SSIS switches: SSISDB catalogs, project files, file-system packages,
            // package-store servers, then SQL Server package stores. The first two come from
            // DataSourceManager.Instance, the rest from the project.
            sb.Append(GetSsisdbCatalog());
            sb.Append(GetFileSystemProjects());
            sb.Append(GetFileSystemPackages());
            sb.Append(GetPackageStorePackages());
            sb.Append(GetSqlServerPackages());

            return sb.ToString();
        }

        private string GetLocalSsrsItems()
        {
            // Only LocalInstance entries count. Every checked item across them becomes '
            // /rsff:"uri"', in instance order.
            var dbs = m_docProject.SsrsInstances
                .Where(i => i is LocalInstance)
                .SelectMany(i => i.ItemSelection.CheckedDatabases.Values);

            StringBuilder sb = new StringBuilder();
            foreach (var db in dbs)
            {
                string CmdToAppend = "\"" + db.ItemUri + "\"";
                sb.AppendFormat(" /rsff:{0}", CmdToAppend);
            }
            return sb.ToString();
        }

        private string GetNativeSsrsItems()
        {
            // NativeWebInstance items give ' /rsfn:[url].[folder]', one switch per checked item.
            // The value is bracketed but not quoted.
            var dbs = m_docProject.SsrsInstances
                .Where(i => i is NativeWebInstance)
                .SelectMany(i => i.ItemSelection.CheckedDatabases.Values);

            StringBuilder sb = new StringBuilder();
            foreach (var db in dbs)
            {
                string CmdToAppend = "[" + db.ServerUrl + "]";
                string FolderCmdToAppend = "[" + db.ServerFolder + "]";

                sb.AppendFormat(" /rsfn:{0}.{1}", CmdToAppend, FolderCmdToAppend);
            }
            return sb.ToString();
        }

        private string GetOptionalItems()
        {
            StringBuilder sb = new StringBuilder();
            // The codes e, s, g, do, dd and dm follow the optional-item flags, each with a
            // trailing space.
            if (m_docProject.Options.DbOptions.OptionalItems.Options != Classes.Options.OptionalItemsOptions.Default)
            {
                sb.Append(" /oi:");
                switch (m_docProject.Options.DbOptions.OptionalItems.Options)
                {
                    case Classes.Options.OptionalItemsOptions.None:
                        sb.Append("n");
                        break;
                    default:
                        if (m_docProject.Options.DbOptions.OptionalItems.ExtProperties)
                            sb.Append("e ");
                        if (m_docProject.Options.DbOptions.OptionalItems.ResultSet)
                            sb.Append("s ");
                        if (m_docProject.Options.DbOptions.OptionalItems.Glossary)
                            sb.Append("g ");
                        if (m_docProject.Options.DbOptions.OptionalItems.ShowDefaultOwner)
                            sb.Append("do ");
                        if (m_docProject.Options.DbOptions.OptionalItems.Ddl)
                            sb.Append("dd ");
                        if (m_docProject.Options.DbOptions.OptionalItems.DataModels)
                            sb.Append("dm ");
                        break;
                }
            }
            return sb.ToString();
        }

        private string GetOutputDirectory()
        {
            // Built from the folder field rather than OutputPath, so /od reflects the last folder
            // chosen through the dialogs or the initial option value.
            string sCmd = "\"" + m_documentationOutputDirectory + "\"";
            return @" /od:" + sCmd;
        }

        private string GetOutputFormat()
        {
            // chm is the fallback for any OutputFormat value not matched below.
            string sCmd = "chm";
            if (OutputFormat == Classes.Options.OutputFormatEnum.Html)
            {
                sCmd = "html";
            }
            else if (OutputFormat == Classes.Options.OutputFormatEnum.Markdown)
            {
                sCmd = "markdown";
            }
            else if (OutputFormat == Classes.Options.OutputFormatEnum.Doc)
            {
                sCmd = "doc";
            }
            else if (OutputFormat == Classes.Options.OutputFormatEnum.Docx)
            {
                sCmd = "docx";
            }
            else if (OutputFormat == Classes.Options.OutputFormatEnum.Pdf)
            {
                sCmd = "pdf";
            }
            return @" /ot:" + sCmd;
        }

        private string GetOutputName()
        {
            // Only the base name is quoted and the extension stays outside the quotes, so 'My
            // Doc.pdf' becomes ' /on:"My Doc".pdf'.
            string sCmd = "\"" + Path.GetFileNameWithoutExtension(m_documentationFileName) + "\"" + Path.GetExtension(m_documentationFileName);
            return @" /on:" + sCmd;
        }

        private string GetOutputOptions()
        {
            StringBuilder sb = new StringBuilder();

            // Output switches are written in the order /ot, optional /sc, /od, /on.
            sb.Append(GetOutputFormat());
            sb.Append(GetSectionCollapseInfo());
            sb.Append(GetOutputDirectory());
            sb.Append(GetOutputName());

            return sb.ToString();
        }

        private string GetPackageStorePackages()
        {
            ICollection<PackageContainer> servers = m_docProject.SsisServices;

            StringBuilder sb = new StringBuilder();
            foreach (var source in servers)
            {
                string sArgument;
                // Any SsisVersion value without its own case is written as SQL2019.
                switch (source.ServerInfo.SsisVersion)
                {
                    case SsisVersion.MsSql2005:
                        sArgument = "SQL2005";
                        break;
                    case SsisVersion.MsSql2008:
                        sArgument = "SQL2008";
                        break;
                    case SsisVersion.MsSql2012:
                        sArgument = "SQL2012";
                        break;
                    case SsisVersion.MsSql2014:
                        sArgument = "SQL2014";
                        break;
                    case SsisVersion.MsSql2016:
                        sArgument = "SQL2016";
                        break;
                    case SsisVersion.MsSql2017:
                        sArgument = "SQL2017";
                        break;
                    default:
                        sArgument = "SQL2019";
                        break;
                }

                // The server and version come first, then each checked package key is appended as
                // '."key"', for example ' /isps:srv:SQL2016."p1"."p2"'. A server with no checked
                // packages still emits the server and version part.
                sb.AppendFormat(" /isps:{0}:{1}", source.ServerInfo.ServerName, sArgument);
                foreach (string db in source.Packages.CheckedDatabases.Keys)
                {
                    string CmdToAppend = "\"" + db + "\"";
                    sb.AppendFormat(".{0}", CmdToAppend);
                }
            }
            return sb.ToString();
        }

        private string GetPerformanceIntensiveItems()
        {
            StringBuilder sb = new StringBuilder();
            // Codes follow the performance flags in the order listed. SyntaxHighlighting with
            // Dependencies, for example, gives ' /pi:h de '.
            if (m_docProject.Options.DbOptions.PerformanceIntensive.Options != Classes.Options.PerfomanceIntensiveOptions.Default)
            {
                sb.Append(" /pi:");
                switch (m_docProject.Options.DbOptions.PerformanceIntensive.Options)
                {
                    case Classes.Options.PerfomanceIntensiveOptions.None:
                        sb.Append("n");
                        break;
                    default:
                        if (m_docProject.Options.DbOptions.PerformanceIntensive.SyntaxHighlighting)
                            sb.Append("h ");
                        if (m_docProject.Options.DbOptions.PerformanceIntensive.GrDeps)
                            sb.Append("dp ");
                        if (m_docProject.Options.DbOptions.PerformanceIntensive.Dependencies)
                            sb.Append("de ");
                        if (m_docProject.Options.DbOptions.PerformanceIntensive.ExplicitlyParse)
                            sb.Append("ep ");
                        if (m_docProject.Options.DbOptions.PerformanceIntensive.StatisticalDataAnalysis)
                            sb.Append("sd ");
                        if (m_docProject.Options.DbOptions.PerformanceIntensive.IncludeSystemObjects)
                            sb.Append("is ");
                        if (m_docProject.Options.DbOptions.PerformanceIntensive.Ddl)
                            sb.Append("dd ");
                        if (m_docProject.Options.DbOptions.PerformanceIntensive.ResultSet)
                            sb.Append("s ");
                        if (m_docProject.Options.DbOptions.PerformanceIntensive.Bookmarks)
                            sb.Append("b ");
                        if (m_docProject.Options.DbOptions.PerformanceIntensive.ExtraAttributes)
                            sb.Append("ea ");
                        break;
                }
            }
            return sb.ToString();
        }

        private string GetProjectFile()
        {
            // ProjectPath is quoted exactly as stored; GetBatchCommand uses this instead of all
            // source and option switches.
            string sCmd = "\"" + ProjectPath + "\"";
            return @" /pr:" + sCmd;
        }

        private string GetReportingServicesSources()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(GetLocalSsrsItems());
            sb.Append(GetNativeSsrsItems());

            return sb.ToString();
        }

        private string GetSectionCollapseInfo()
        {
            if (!IsSectionsCollapsed)
            {
                return string.Empty;
            }
            return " /sc";
        }

        private string GetServerDetails()
        {
            StringBuilder sb = new StringBuilder();
            // Properties mode emits nothing. In any other mode except None, 'p ' is written when
            // either the properties flag or DocumentServerObjects is set.
            if (m_docProject.Options.SvrOptions.Options != Classes.Options.ServerOptionsInfos.Properties)
            {
                sb.Append(" /srd:");
                switch (m_docProject.Options.SvrOptions.Options)
                {
                    case Classes.Options.ServerOptionsInfos.None:
                        sb.Append("n");
                        break;
                    default:
                        if (m_docProject.Options.SvrOptions.Properties || m_docProject.Options.DocumentServerObjects)
                            sb.Append("p ");
                        break;
                }
            }
            return sb.ToString();
        }

        private string GetServerEngineSources()
        {
            ICollection<SqlServerInstance> sources = m_docProject.SqlServers;

            if (!HasServerEngineSources)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            foreach (SqlServerInstance instance in sources)
            {
                // The builder starts with the bare server name; DB and SSAS sources put their
                // server name in brackets instead.
                StringBuilder s = new StringBuilder(instance.ServerInfo.ServerName);
                //  If SQL Server security then set user name & password switches
                if (instance.ServerInfo.TrustedConnection == false)
                {
                    s.AppendFormat(":{0}.{1}", instance.ServerInfo.Login, instance.ServerInfo.Password);
                }

                string CmdToAppend = string.Format(@"""{0}""", s);
                sb.AppendFormat(" /sees:{0}", CmdToAppend);


                // Candidate types come from the SQL 2005 server object list. They are filtered to
                // server-engine types marked analyzable in SrvEngineObjectTypeSelection, and
                // Collation and SystemMessage are excluded.
                IEnumerable<ObjectType> srvObjTypes =
                    SqlObjectUtil.GetServerObjectTypes(SqlVersion.Sql2005).Where(
                        x =>
                        SqlObjectUtil.IsServerEngineObjectType(x) &&
                        m_docProject.Options.SrvEngineObjectTypeSelection.IsAnalyzableType[x] &&
                        x != ObjectType.Collation && x != ObjectType.SystemMessage);

                foreach (var type in srvObjTypes.ToList())
                {
                    // The object list for each type is reloaded before it is read, and only
                    // objects whose selection value is true are named.
                    instance.ReloadServerObjectsList(type);
                    var l = instance.Objects.ObjectsByType[type].Objects.Where(x => x.Value).Select(x => x.Key.Name)
                    .ToList();
                    if (l.Count > 0)
                    {
                        string list = "(" + string.Join("|", l) + ")";
                        // Two selected objects a and b give ' /sei:srv.X:"(a|b)"', where X is
                        // whatever GetBitSetForServerObjectType returns for the type.
                        sb.Append(string.Format(@" /sei:{0}.{1}:""{2}""", instance.ServerInfo.ServerName, SqlObjectUtil.GetBitSetForServerObjectType(type), list));
                    }
                }
            }

            
            
            //  General server engine options
            
            var sbInfo = new StringBuilder();
            sbInfo.Append(" /sso:");
            // This is reached only when at least one SQL Server exists, so First() has an element.
            // The /sso codes are taken from the first instance alone.
            var infos = sources.First().InstanceInfos;
            foreach (var info in infos)
            {
                // Info names are matched as exact strings and unrecognised names add nothing. If
                // none match, the bare ' /sso:' is still appended.
                switch (info.Name)
                {
                    case "Information":
                        AddInfoSwitch(sbInfo, "i");
                        break;
                    case "Settings":
                        AddInfoSwitch(sbInfo, "s");
                        break;
                    case "Configuration":
                        AddInfoSwitch(sbInfo, "c");
                        break;
                        case "User options":
                        AddInfoSwitch(sbInfo, "u");
                        break;
                }
            }
            
            return sb?.ToString() + sbInfo;
        }

        private string GetServerObjects()
        {
            if (!HasDbSources)
            {
                return string.Empty;
            }

            StringBuilder cmdCollector = new StringBuilder();

            ICollection<Instance> sources = m_docProject.Servers;
            // UploadRestObjectList runs once on the project before any instance's object lists are
            // read.
            m_docProject.UploadRestObjectList();
            foreach (var instance in sources)
            {
                // Types here are the analyzable ones per SrvObjectTypeSelection that are neither
                // server-engine types nor their sub-types. Unlike GetServerEngineSources, nothing
                // is reloaded per type.
                IEnumerable<ObjectType> objTypes =
                    SqlObjectUtil.GetServerObjectTypes(SqlVersion.Sql2005).Where(
                        x =>
                        !SqlObjectUtil.IsServerEngineObjectType(x) & !SqlObjectUtil.IsServerEngineSubObjectType(x) &&
                        m_docProject.Options.SrvObjectTypeSelection.IsAnalyzableType[x]);
                foreach (var type in objTypes.ToList())
                {
                    var list = instance.Objects.ObjectsByType[type].Objects.Where(x => x.Value).Select(x => x.Key.Name)
                        .ToList();
                    if (list.Count > 0)
                    {
                        string l = "(" + string.Join("|", list) + ")";
                        // Uses the same '(a|b)' list format as /sei, under the /sinc switch, for
                        // each instance and type with at least one selected object.
                        cmdCollector.Append(string.Format(@" /sinc:{0}.{1}:""{2}""", instance.ServerInfo.ServerName, SqlObjectUtil.GetBitSetForServerObjectType(type), l));
                    }
                }
            }

            return cmdCollector?.ToString();
        }

        private string GetSharePointServerObjects()
        {
            if (!HasSharePointSources)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            // Codes follow the SharePoint object flags, each with a trailing space; Default writes
            // nothing and None writes 'n'.
            if (m_docProject.Options.SharePointObjects.Objects != Classes.Options.SharePointObjectTypes.Default)
            {
                sb.Append(" /spobj:");
                switch (m_docProject.Options.SharePointObjects.Objects)
                {
                    case Classes.Options.SharePointObjectTypes.None:
                        sb.Append("n");
                        break;
                    default:
                        if (m_docProject.Options.SharePointObjects.ApplicationManagement)
                            sb.Append("appm ");
                        if (m_docProject.Options.SharePointObjects.Applications)
                            sb.Append("app ");
                        if (m_docProject.Options.SharePointObjects.BackupAndRestore)
                            sb.Append("bnr ");
                        if (m_docProject.Options.SharePointObjects.FarmOverview)
                            sb.Append("frmo ");
                        if (m_docProject.Options.SharePointObjects.GeneralApplicationSettings)
                            sb.Append("gas ");
                        if (m_docProject.Options.SharePointObjects.Monitoring)
                            sb.Append("mon ");
                        if (m_docProject.Options.SharePointObjects.Security)
                            sb.Append("secu ");
                        if (m_docProject.Options.SharePointObjects.ServersInFarmObject)
                            sb.Append("sif ");
                        if (m_docProject.Options.SharePointObjects.ServicesOnServer)
                            sb.Append("sos ");
                        if (m_docProject.Options.SharePointObjects.SystemSettings)
                            sb.Append("syss ");
                        if (m_docProject.Options.SharePointObjects.UpgradeAndMigration)
                            sb.Append("upam ");
                        if (m_docProject.Options.SharePointObjects.UserLicensing)
                            sb.Append("usrl ");

                        break;
                }

            }
            return sb.ToString();
        }

        private string GetSharePointServerOptions()
        {
            if (!HasSharePointSources)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();
            // The same three-way rule applies to SharePoint report options, with one code per
            // enabled option in the order listed.
            if (m_docProject.Options.SharePointOptions.Options != Classes.Options.SharePointOptionTypes.Default)
            {
                sb.Append(" /spopt:");
                switch (m_docProject.Options.SharePointOptions.Options)
                {
                    case Classes.Options.SharePointOptionTypes.None:
                        sb.Append("n");
                        break;
                    default:
                        if (m_docProject.Options.SharePointOptions.Databases)
                            sb.Append("spdb ");
                        if (m_docProject.Options.SharePointOptions.ServiceApplications)
                            sb.Append("ssa ");
                        if (m_docProject.Options.SharePointOptions.SiteCollections)
                            sb.Append("scol ");
                        if (m_docProject.Options.SharePointOptions.WebApplications)
                            sb.Append("wapp ");
                        if (m_docProject.Options.SharePointOptions.ApplicationUrls)
                            sb.Append("appu ");
                        if (m_docProject.Options.SharePointOptions.ApplicationsLicenses)
                            sb.Append("appl ");
                        if (m_docProject.Options.SharePointOptions.MonitoredApplications)
                            sb.Append("mapp ");
                        if (m_docProject.Options.SharePointOptions.BackupHistory)
                            sb.Append("bh ");
                        if (m_docProject.Options.SharePointOptions.BackupSettings)
                            sb.Append("bs ");
                        if (m_docProject.Options.SharePointOptions.ContentDatabases)
                            sb.Append("cdbs ");
                        if (m_docProject.Options.SharePointOptions.ServersInFarm)
                            sb.Append("sif ");
                        if (m_docProject.Options.SharePointOptions.WebApplicationsAndSiteCollections)
                            sb.Append("wasc ");
                        if (m_docProject.Options.SharePointOptions.ContentDeployment)
                            sb.Append("cd ");
                        if (m_docProject.Options.SharePointOptions.ExternalServiceConnections)
                            sb.Append("esc ");
                        if (m_docProject.Options.SharePointOptions.InfoPathServices)
                            sb.Append("ips ");
                        if (m_docProject.Options.SharePointOptions.SharePointDesignerSettings)
                            sb.Append("dset ");
                        if (m_docProject.Options.SharePointOptions.HealthAnalyzer)
                            sb.Append("ha ");
                        if (m_docProject.Options.SharePointOptions.Reporting)
                            sb.Append("rep ");
                        if (m_docProject.Options.SharePointOptions.TimerJobs)
                            sb.Append("tjob ");
                        if (m_docProject.Options.SharePointOptions.GeneralSecurity)
                            sb.Append("gsec ");
                        if (m_docProject.Options.SharePointOptions.Users)
                            sb.Append("usrs ");
                        if (m_docProject.Options.SharePointOptions.DisksInfo)
                            sb.Append("di ");
                        if (m_docProject.Options.SharePointOptions.LocalAdmins)
                            sb.Append("loca ");
                        if (m_docProject.Options.SharePointOptions.ProcessorsInfo)
                            sb.Append("prin ");
                        if (m_docProject.Options.SharePointOptions.ProgramsList)
                            sb.Append("pl ");
                        if (m_docProject.Options.SharePointOptions.Services)
                            sb.Append("srvc ");
                        if (m_docProject.Options.SharePointOptions.EmailAndTextMessagesSms)
                            sb.Append("esms ");
                        if (m_docProject.Options.SharePointOptions.FarmManagement)
                            sb.Append("fman ");
                        if (m_docProject.Options.SharePointOptions.InstalledProducts)
                            sb.Append("ip ");
                        if (m_docProject.Options.SharePointOptions.PatchStatus)
                            sb.Append("ps ");
                        if (m_docProject.Options.SharePointOptions.GeneralSettings)
                            sb.Append("gs ");
                        break;
                }

            }
            return sb.ToString();
        }

        private string GetSharePointSources()
        {
            if (!HasSharePointSources)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            // Only a fixed ' /sp:connect' marker is written; no SharePoint server names or
            // credentials appear in the command.
            sb.AppendFormat(" /sp:connect");
            return sb.ToString();
        }

        private string GetSqlServerPackages()
        {
            ICollection<PackageContainer> servers = m_docProject.SqlServerForPackages;

            StringBuilder sb = new StringBuilder();
            foreach (var source in servers)
            {
                int i = 0;
                int count = source.Packages.CheckedDatabases.Count;
                // Servers with no checked packages are skipped entirely, so no empty /ssp switch
                // is written.
                if (count != 0)
                {
                    sb.AppendFormat(" /ssp:{0}:", source.ServerInfo.ServerName);

                    foreach (var db in source.Packages.CheckedDatabases)
                    {
                        string CmdToAppend = "\"" + db.Key + "\"";
                        sb.AppendFormat("{0}", CmdToAppend);

                        // The post-increment compares the old index, so a dot follows every key
                        // except the last: three keys give '"a"."b"."c"'.
                        if (i++ < count - 1)
                        {
                            sb.Append(".");
                        }
                    }
                }
            }
            return sb.ToString();
        }

        private string GetSsasSources()
        {
            ICollection<SsasInstance> sources = m_docProject.SsasServers;
            if (!HasSsasSources)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();
            foreach (SsasInstance instance in sources)
            {
                // CheckedDatabases is refreshed before it is read. The output uses the DB-source
                // format, giving '"[srv].[db1].[db2]"' after /asdb.
                instance.ReloadCheckedDatabases();
                StringBuilder s = new StringBuilder();
                s.Append("[");
                s.Append(instance.ServerInfo.ServerName);
                s.Append("]");
                foreach (var db in instance.CheckedDatabases)
                {
                    s.Append(".[");
                    s.Append(db.Name);
                    s.Append("]");
                }

                string CmdToAppend = string.Format(@"""{0}""", s);
                sb.AppendFormat(" /asdb:{0}", CmdToAppend);
            }
            return sb.ToString();
        }

        private string GetSsisdbCatalog()
        {
            StringBuilder sb = new StringBuilder();

            //  DB Sources
            foreach (DataSource source in DataSourceManager.Instance.SsisDataSources.Where(x => x.SourceType == SourceType.SSISDBCatalog).ToList())
            {
                List<string> packages = source.Selection.ItemsForAnalyze.Select(x => x.ShortName).ToList();
                // Uses the same full-or-partial rule as GetFileSystemProjects, keyed by the
                // catalog server name instead of a package path.
                if (packages.Count != 0 && source.Selection.Items.Count !=
                    source.Selection.ItemsForAnalyze.Count)
                {
                    sb.AppendFormat(" /isdbc:\"{0}\"", source.DbInfo.ServerName);
                    sb.Append(":");
                    for (int i = 0; i < packages.Count - 1; i++)
                    {
                        sb.AppendFormat("{0}.", packages[i]);
                    }
                    sb.Append(packages[packages.Count - 1]);
                }
                else if (packages.Count != 0 && source.Selection.Items.Count ==
                         source.Selection.ItemsForAnalyze.Count)
                {
                    sb.AppendFormat(" /isdbc:\"{0}\"", source.DbInfo.ServerName);
                }
            }

            return sb.ToString();
        }

        private string GetTableauServerDetails()
        {
            if (!HasTableauSources)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();
            // The codes tp through tsb follow the Tableau flags with trailing spaces; Default
            // writes nothing and None writes 'n'.
            if (m_docProject.Options.TableauOptions.Options != Classes.Options.TableauOptionTypes.Default)
            {
                sb.Append(" /tsd:");
                switch (m_docProject.Options.TableauOptions.Options)
                {
                    case Classes.Options.TableauOptionTypes.None:
                        sb.Append("n");
                        break;
                    default:
                        if (m_docProject.Options.TableauOptions.Projects)
                            sb.Append("tp ");
                        if (m_docProject.Options.TableauOptions.DataSources)
                            sb.Append("tds ");
                        if (m_docProject.Options.TableauOptions.DataSourceTables)
                            sb.Append("tdst ");
                        if (m_docProject.Options.TableauOptions.DataSourceTableColumns)
                            sb.Append("tdsc ");
                        if (m_docProject.Options.TableauOptions.Workbooks)
                            sb.Append("tw ");
                        if (m_docProject.Options.TableauOptions.Views)
                            sb.Append("twv ");
                        if (m_docProject.Options.TableauOptions.Users)
                            sb.Append("tu ");
                        if (m_docProject.Options.TableauOptions.Groups)
                            sb.Append("tg ");
                        if (m_docProject.Options.TableauOptions.Schedules)
                            sb.Append("ts ");
                        if (m_docProject.Options.TableauOptions.Subscriptions)
                            sb.Append("tsb ");
                        break;
                }
            }
            return sb.ToString();
        }

        private string GetTableauSources()
        {
            ICollection<TableauInstance> sources = m_docProject.TableauServers;
            if (!HasTableauSources)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();
            foreach (TableauInstance instance in sources)
            {
                // ReloadSubTree is called with the server's type before the site or content data
                // is read.
                instance.ReloadSubTree(instance.ServerInfo.Type);
                StringBuilder s = new StringBuilder();
                s.Append("[");
                s.Append(instance.ServerInfo.ServerName);
                s.Append("]");
                // Tableau Online writes its single content URL; a server writes each checked site
                // key instead.
                if (instance.ServerInfo.Type == SourceType.TableauOnline)
                {
                    s.Append(".[");
                    s.Append(instance.ContentUrl);
                    s.Append("]");
                }
                else
                {
                    foreach (var db in instance.SiteSelection.CheckedDatabases)
                    {
                        s.Append(".[");
                        s.Append(db.Key);
                        s.Append("]");
                    }
                }
                // Credentials are added only when both the user name and the password are
                // non-empty. The brackets in '[:user[.pass]]' are literal characters written into
                // the argument.
                if (!string.IsNullOrEmpty(instance.Username) & !string.IsNullOrEmpty(instance.Password))
                {
                    s.AppendFormat("[:{0}[.{1}]]", instance.Username, instance.Password);
                }

                string CmdToAppend = string.Format(@"""{0}""", s);
                // Online sources use /tos and servers use /tss; both share the same quoted bracket
                // format.
                if (instance.ServerInfo.Type == SourceType.TableauOnline)
                {
                    sb.AppendFormat(" /tos:{0}", CmdToAppend);
                }
                else
                {
                    sb.AppendFormat(" /tss:{0}", CmdToAppend);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Sets the initial Console output path to the last selected output folder or the 
        /// application's executing path
        /// </summary>
        private void SetInitialConsoleOutputLocation()
        {
            // Joins the remembered folder and the default file name. The result is what /out uses
            // until the user picks another file.
            ConsoleOutputPath = Path.Combine(
                m_consoleOutputDirectory, m_consoleOutputFileName);
        }

        /// <summary>
        /// Sets the initial output path to the last selected output folder or the 
        /// application's executing path
        /// </summary>
        private void SetInitialOutputPath()
        {
            // The file name is built from DocCommon.FirstLastServerNames and the current format,
            // and the folder comes from the application options. OutputPath is then derived from
            // both.
            m_documentationFileName = m_docProject.Options.BuildDocFileName(DocCommon.FirstLastServerNames(), OutputFormat);
            m_documentationOutputDirectory = DocAppOptions.Instance.OutputDir;
            UpdateOutputPath();
        }

        /// <summary>
        /// Sets the initial project path when the project is saved and unchanged
        /// </summary>
        private void SetInitialProjectPath()
        {
            // Only a project that exists and has no unsaved changes gets a path at construction;
            // otherwise ProjectPath keeps its initial value. The field is set directly, so no
            // PropertyChanged is raised.
            if (m_docProject.IsExists && !m_docProject.IsDirty)
            {
                m_projectFilePath = Path.Combine(m_docProject.ProjectFolder, m_docProject.ProjectName);
            }
        }

        /// <summary>
        /// Sets output path with the template:
        /// m_documentationOutputDirectory + \ + m_documentationFileName
        /// </summary>
        private void UpdateOutputPath()
        {
            // Path.Combine adds a separator only when one is needed, and discards the folder if
            // m_documentationFileName is itself rooted.
            OutputPath = Path.Combine(m_documentationOutputDirectory, m_documentationFileName);
        }

    }
}
