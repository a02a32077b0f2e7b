/*
 * Runs the main window's list of open tabs for a query-plan viewer: a query history tab plus SQL,
 * plan, deadlock and stored-procedure documents, and commands to create, open, save and rename
 * them. Files reach OpenFile from the open dialog, the recent-files dialog, the constructor, or a
 * FileSystemWatcher on a temp folder that another process can drop files into. OpenFile picks a
 * loader by extension, and the loaders add a new document to Documents. SelectedDocument records
 * the index of the chosen tab, and LastDbConnection reads that index, so new and newly visible
 * documents can inherit the last used connection. Saving writes query text, plan XML or an
 * XML-serialized document, chosen by the target file's extension.
 */
using SelsaRen.QueryExecutionPlan.DataModel.Enums;
using SelsaRen.QueryExecutionPlan.Deadlocks;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model;
using SelsaRen.QueryExecutionPlan.Helpers;
using SelsaRen.QueryExecutionPlan.ViewModel.Options;
using SelsaRen.QueryExecutionPlan.ViewModel.Properties;
using SelsaRen.QueryExecutionPlan.ViewModel.StoredProcedure;
using SelsaRen.Activation;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Updater;
using GalaSoft.MvvmLight.Command;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Xml;
using System.Xml.Serialization;
using static SelsaRen.QueryExecutionPlan.ViewModel.WindowHelper;
using Win = System.Windows.Forms;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    /// <summary>
    /// Adds no tab removal of its own: documents enter Documents here, and the CollectionChanged
    /// handler keeps visibility subscriptions in step with whatever the collection later loses or
    /// gains.
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        QueryHistoryViewModel _queryHistoryViewModel;
        DocumentViewModel _selectedDocument;
        /// <summary>
        /// Index of the last selected tab within Documents, or -1 when the selection was null or
        /// not in the collection; LastDbConnection depends on it.
        /// </summary>
        int m_lastSelectedDocumentIndex;
        /// <summary>
        /// Created once per view model and passed to the options dialog each time it opens, so the
        /// same options object is reused across openings.
        /// </summary>
        SelsaRen.QueryExecutionPlan.ViewModel.Options.OptionsViewModel m_optionsViewModel;
        /// <summary>
        /// Created by SetAddinFolderMonitoring and disposed by StopFolderMonitoring; it stays null
        /// until monitoring starts.
        /// </summary>
        FileSystemWatcher m_fileSystemWatcher;

        /// <summary>
        /// Constructor
        /// </summary>
        public MainViewModel() : this(null, null)
        {
        }

        /// <summary>
        /// Numbers the generated "SQL queryN.sql" titles; starts at 1 and only grows, so titles are
        /// not reused within one view model.
        /// </summary>
        int m_documentsCounter = 1;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="filePath">file name as string [default:null]</param>
        /// <param name="existingConnection">DbConnectionViewModel connection [default:null]</param>
        public MainViewModel(string filePath, DbConnectionViewModel existingConnection)
        {
            // The options object is built first so it exists before any document is opened below.
            m_optionsViewModel = new Options.OptionsViewModel();
            Documents = new ObservableCollection<DocumentViewModel>();
            // The handler is attached before any document is added, so the history tab and every
            // later document get an IsVisibleChanged subscription, and removed documents lose
            // theirs.
            Documents.CollectionChanged += (sender, args) =>
            {
                if (args.OldItems != null)
                {
                    foreach (DocumentViewModel documentViewModel in args.OldItems.OfType<DocumentViewModel>())
                    {
                        documentViewModel.IsVisibleChanged -= OnDocumentIsVisibleChanged;
                    }
                }

                if (args.NewItems != null)
                {
                    foreach (DocumentViewModel documentViewModel in args.NewItems.OfType<DocumentViewModel>())
                    {
                        documentViewModel.IsVisibleChanged += OnDocumentIsVisibleChanged;
                    }
                }
            };

            // The history tab is always the first entry in Documents, ahead of any file opened
            // below.
            QueryHistoryViewModel = new QueryHistoryViewModel();
            Documents.Add(QueryHistoryViewModel);

            if (!string.IsNullOrEmpty(filePath))
            {
                // Opened as if from the add-in, so the file does not enter the recent-files list
                // and a newly added document gets a generated title and an empty path.
                OpenFile(filePath, true);

                if (existingConnection != null && Documents.Count > 0)
                {
                    // The passed connection goes to the first SqlDocumentViewModel found in
                    // Documents; a deadlock file creates no such document, so the connection is
                    // then not applied.
                    var sqlDocument = Documents.OfType<SqlDocumentViewModel>().FirstOrDefault();
                    sqlDocument?.SetConnection(existingConnection);
                }
            }
        }

        /// <summary>
        /// Response to changes of the SelectedDocument property
        /// </summary>
        public event EventHandler SelectedDocumentChanged;

        /// <summary>
        /// Refocus main window after opening a file from SSMS
        /// </summary>
        public event EventHandler FocusMainWindow;

        /// <summary>
        /// Location for temp file data
        /// </summary>
        public static string FolderForAddinFiles =>
          Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SelsaRen",
              "SelsaRenPlan", "AddinTempFilesFolder");

        /// <summary>
        /// Opens the About form
        /// </summary>
        public ICommand CmdAbout { get; private set; }

        /// <summary>
        /// Checks for updates
        /// </summary>
        public ICommand CmdGetUpdates { get; private set; }

        /// <summary>
        /// Opens the contact page
        /// </summary>
        public ICommand CmdOpenContactUs { get; private set; }

        /// <summary>
        /// Opens the help page
        /// </summary>
        public ICommand CmdOpenHelpPage { get; private set; }

        /// <summary>
        /// Opens the product page
        /// </summary>
        public ICommand CmdOpenProductPage { get; private set; }

        /// <summary>
        /// Opens the support center page
        /// </summary>
        public ICommand CmdOpenSupportCenter { get; private set; }

        /// <summary>
        /// Opens the send logs dialog
        /// </summary>
        public ICommand CmdSendLogs { get; private set; }

        /// <summary>
        /// Contains all opened documents
        /// </summary>
        public ObservableCollection<DocumentViewModel> Documents { get; }

        /// <summary>
        /// Executes stored procedure
        /// </summary>
        public ICommand ExecuteStoredProcedureCommand { get; private set; }

        /// <summary>
        /// Command to create a new ExecutionPlan document
        /// </summary>
        public ICommand NewQueryCommand { get; private set; }

        /// <summary>
        /// Command to open a file dialog
        /// </summary>
        public ICommand OpenCommand { get; private set; }

        /// <summary>
        /// Open tools dialog option
        /// </summary>
        public ICommand OpenToolsCommand { get; private set; }

        /// <summary>
        /// Command to create open a recently used file
        /// </summary>
        public ICommand OpenRecentlyCommand { get; private set; }

        /// <summary>
        /// Property for connecting to the parent window (owner)
        /// </summary>
        public nint Parent { get; set; }

        /// <summary>
        /// Query history model
        /// </summary>
        [XmlIgnore]
        public QueryHistoryViewModel QueryHistoryViewModel
        {
            // Set only in the constructor; the same instance is also held in Documents.
            get { return _queryHistoryViewModel; }

            private set
            {
                _queryHistoryViewModel = value;
                RaisePropertyChanged(() => QueryHistoryViewModel);
            }
        }

        /// <summary>
        /// Rename tab with new file name
        /// </summary>
        public ICommand RenameTabCommand { get; private set; }

        /// <summary>
        /// Command to save the currently opened and selected document
        /// </summary>
        public ICommand SaveAsCommand { get; private set; }

        /// <summary>
        /// Command saving all opened documents
        /// </summary>
        public ICommand SaveAllCommand { get; private set; }

        /// <summary>
        /// Command to save the currently opened and selected document
        /// </summary>
        public ICommand SaveCommand { get; private set; }

        /// <summary>
        /// Property for setting the selected document
        /// </summary>
        public DocumentViewModel SelectedDocument
        {
            get { return _selectedDocument; }

            set
            {
                _selectedDocument = value;
                // IndexOf gives -1 for null or for a document not in the collection, which
                // LastDbConnection treats as no last connection.
                m_lastSelectedDocumentIndex = Documents.IndexOf(_selectedDocument);
                OnSelectedDocumentChanged();
                RaisePropertyChanged(() => SelectedDocument);
            }
        }

        /// <summary>
        /// Looks up the document by the stored index, not by reference, so after tabs are removed
        /// or reordered it may read a different document or fall out of range and give null.
        /// </summary>
        DbConnectionViewModel LastDbConnection
        {
            get
            {
                // The index must be within 0..Count-1; for example, with 3 documents an index of 3
                // or -1 yields null.
                var isValidIndex = m_lastSelectedDocumentIndex > -1 && Documents.Count > m_lastSelectedDocumentIndex;
                // Documents that are not DocumentWithConnectionViewModel, such as a tab without a
                // connection, also yield null.
                return !isValidIndex
                    ? null
                    : (Documents[m_lastSelectedDocumentIndex] as DocumentWithConnectionViewModel)
                    ?.DbConnectionViewModel;
            }
        }

        /// <summary>
        /// Focus main window
        /// </summary>
        protected virtual void OnFocusMainWindow()
        {
            // Raised after an add-in file has been handed to the dispatcher, so a listener can
            // bring the window forward.
            FocusMainWindow?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Starts monitoring for execution plan addin file folder
        /// </summary>
        public void SetAddinFolderMonitoring()
        {
            // The folder must exist before the watcher is created, because the FileSystemWatcher
            // constructor rejects a directory that does not exist.
            if (!Directory.Exists(FolderForAddinFiles))
            {
                Directory.CreateDirectory(FolderForAddinFiles);
            }

            // Watches only Created events with the default filter, so every new file in the folder
            // reaches AddinFileCreated, which then filters by extension.
            m_fileSystemWatcher = new FileSystemWatcher(FolderForAddinFiles);
            m_fileSystemWatcher.Created += AddinFileCreated;
            // Events start flowing only once this is true; they arrive on thread-pool threads, not
            // the UI thread.
            m_fileSystemWatcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Stops folder monitoring for execution plan addin file folder
        /// </summary>
        public void StopFolderMonitoring()
        {
            // Dispose errors are swallowed so shutdown can continue; the field keeps its reference
            // after disposal.
            try
            {
                m_fileSystemWatcher?.Dispose();
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Tries to open file at specified location.
        /// </summary>
        /// <returns>true, if file is not available</returns>
        private bool IsFileLocked(FileInfo file)
        {
            // Probes by opening for read with FileShare.None, which fails while any other handle
            // is still open on the file.
            FileStream stream = null;
            try
            {
                // Any failure counts as locked, including a missing file, so a file deleted before
                // the probe is seen as locked until attempts run out.
                stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch (Exception)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                return true;
            }
            finally
            {
                // The probe handle is closed at once so that the later real open does not find the
                // file locked by this probe.
                stream?.Close();
            }
            //file is not locked
            return false;
        }

        /// <summary>
        /// Fires when a new execution plan addin file is detected
        /// </summary>
        private async void AddinFileCreated(object sender, FileSystemEventArgs fileSystemEventArgs)
        {
            // At 50 ms per try this waits at most about 5 seconds for the writer to release the
            // file.
            const int maximumAttemptsToOpenFile = 100;
            var attempts = 0;
            var info = new FileInfo(fileSystemEventArgs.FullPath);
            // Stops at the first unlocked probe; if the file is still locked, attempts reaches 100
            // and the loop ends.
            while (IsFileLocked(info) && attempts < maximumAttemptsToOpenFile)
            {
                await Task.Delay(50);
                attempts++;
            }

            // Reaching the attempt limit means the file never became free, so it is logged and
            // skipped without opening.
            if (attempts >= maximumAttemptsToOpenFile)
            {
                Logger.Warning("Can't open file" + fileSystemEventArgs.FullPath + " because it's blocked by another process");
                return;
            }

            // Unlike OpenFile, the extension test below is case-sensitive and does not accept
            // .xml, so ".SQL" or ".xml" drops are ignored here.
            var extension = Path.GetExtension(fileSystemEventArgs.FullPath)?.TrimEnd();
            if (File.Exists(fileSystemEventArgs.FullPath) && !string.IsNullOrEmpty(extension))
            {
                //Extension file types: .sql for query text, .xdl for deadlock graph, .sqlplan for execution plan files and .axep for saved document files
                if (extension.Equals(".sql") || extension.Equals(".xdl") || extension.Equals(".sqlplan") || extension.Equals(".axep"))
                {
                    // The watcher callback runs off the UI thread, and OpenFile adds to an
                    // ObservableCollection bound to the view, so the call is marshalled through
                    // the dispatcher.
                    DispatcherWrapper.Invoke(() => OpenFile(fileSystemEventArgs.FullPath, true));
                    OnFocusMainWindow();
                }
            }
        }

        /// <summary>
        /// Initializes the RelayCommand objects
        /// </summary>
        protected override void InitializeCommands()
        {
            // The base commands are set up first, then this class's commands are bound to the
            // handlers in this file.
            base.InitializeCommands();
            // The bool parameter is passed through to CreateNewSqlDocument as
            // shouldCopyConnection.
            NewQueryCommand = new RelayCommand<bool>(ExecuteNewQueryCommand);
            OpenToolsCommand = new RelayCommand(ExecuteOpenTools);
            OpenCommand = new RelayCommand(Open);
            OpenRecentlyCommand = new RelayCommand(OpenRecentlyUsed);
            SaveCommand = new RelayCommand(Save);
            SaveAsCommand = new RelayCommand(SaveAs);
            SaveAllCommand = new RelayCommand(SaveAll);

            CmdOpenHelpPage = new RelayCommand(Help);
            CmdSendLogs = new RelayCommand(SendLogs);
            CmdOpenSupportCenter = new RelayCommand(SupportCenter);
            CmdOpenProductPage = new RelayCommand(ProductPage);
            CmdOpenContactUs = new RelayCommand(ContactUs);
            CmdAbout = new RelayCommand(ShowAboutForm);

            CmdGetUpdates = new RelayCommand(CheckForUpdates);

            RenameTabCommand = new RelayCommand(RenameTab);

            // The string parameter is turned into a bool by CreateProcedureDocument to choose lazy
            // or regular execution.
            ExecuteStoredProcedureCommand = new RelayCommand<string>(CreateProcedureDocument);
        }

        /// <summary>
        /// Execute for opening a new SQL document
        /// </summary>
        void ExecuteNewQueryCommand(bool b)
        {
            // Both text and path are empty, so CreateNewSqlDocument gives the document a generated
            // title.
            CreateNewSqlDocument(string.Empty, string.Empty, b);
        }

        void ExecuteOpenTools()
        {
            DialogInvocationHelper.Instance.ShowOptionsDialog(m_optionsViewModel);
        }

        /// <summary>
        /// Copies the last used connection to a document that becomes visible
        /// </summary>
        void OnDocumentIsVisibleChanged(object sender, EventArgs args)
        {
            // Only a document that has just become visible and asks for copying gets a connection,
            // and then only when its own connection is not valid and the last selected one is.
            DocumentViewModel document = sender as DocumentViewModel;
            if (document != null)
            {
                if (document.IsVisible)
                {
                    DocumentWithConnectionViewModel documentWithConnection = document as DocumentWithConnectionViewModel;
                    if (documentWithConnection != null &&
                        documentWithConnection.ShouldCopyConnection &&
                        documentWithConnection.DbConnectionViewModel != null &&
                        !documentWithConnection.DbConnectionViewModel.HasValidConnection &&
                        LastDbConnection != null &&
                        LastDbConnection.HasValidConnection)
                    {
                        // Goes through the document's command rather than assigning the property,
                        // so whatever that command does on a connection change also runs.
                        documentWithConnection.SetConnectionCommand.Execute(LastDbConnection);
                    }
                }
            }
        }

        /// <summary>
        /// Response to changes of the SelectedDocument property.
        /// </summary>
        void OnSelectedDocumentChanged()
        {
            SelectedDocumentChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Rename tab after comment edit dialog has opened
        /// </summary>
        void RenameTab()
        {
            // Renaming applies only to SQL documents; other tab types are left untouched.
            var sql = SelectedDocument as SqlDocumentViewModel;
            if (sql != null)
            {
                // The extension is split off so that only the base name is edited; for example
                // "report.sql" renamed to "sales" becomes "sales.sql".
                var extension = Path.GetExtension(SelectedDocument.Title);
                var name = Path.GetFileNameWithoutExtension(SelectedDocument.Title);
                var d = DialogInvocationHelper.Instance;
                var newName = d.ShowCommentEditDialog(name);
                // An empty result (cancel) or an unchanged name leaves the tab as it is.
                if (!String.IsNullOrEmpty(newName) && !string.Equals(newName, name))
                {
                    SelectedDocument.Title = newName + extension;
                    // Clearing the path makes the next Save open the save dialog with the new
                    // title, instead of writing over the old file.
                    SelectedDocument.FilePath = string.Empty;
                }
            }
        }

        void OpenSqlPlanFile(string filename)
        {
            // The whole file is read as text and handed on unparsed; any read error propagates to
            // OpenFile's catch.
            var plan = File.ReadAllText(filename);
            CreateNewSqlPlanDocument(plan, filename);
        }

        bool OpenXdlFile(string fileName)
        {
            List<SelsaRen.QueryExecutionPlan.Deadlocks.Model.Victim> deadlockXml = null;
            try
            {
                // Parse errors are caught here rather than in OpenFile, so they get
                // deadlock-specific messages and the method returns false.
                deadlockXml = DeadlocksParser.ParseFile(fileName);
            }
            catch (NullReferenceException e)
            {
                Logger.Exception(e);
                DialogInvocationHelper.Instance.ShowWarningMessage(string.Format(ViewModelStrings.ErrorOpeningDeadlock, fileName), true);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                // The inner exception message, when present, is put on its own line after the
                // outer message.
                var innerText = e.InnerException != null ? "\r\n" + e.InnerException.Message : "";
                DialogInvocationHelper.Instance.ShowWarningMessage(string.Format(ViewModelStrings.ErrorOpeningDeadlock2, fileName, e.Message, innerText), true);
            }

            // A null list means parsing failed, so no tab is added and false lets OpenFile skip
            // the recent-files entry.
            if (deadlockXml != null)
            {
                var deadlockDocumentViewModel = new DeadlockDocumentViewModel(deadlockXml);
                deadlockDocumentViewModel.FilePath = fileName;
                deadlockDocumentViewModel.Id = Guid.NewGuid().ToString();
                deadlockDocumentViewModel.IsVisible = true;
                Documents.Add(deadlockDocumentViewModel);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Opens a file dialog
        /// </summary>
        void Open()
        {
            // Starts with a null name; the dialog fills it through ref only when it returns true.
            var extensions = ViewModelStrings.OpenFileFilters;
            string fileName = null;
            if (DialogInvocationHelper.Instance.ShowOpenFileDialog(Parent, ref fileName, extensions, ViewModelStrings.Open))
            {
                OpenFile(fileName, false);
            }
        }

        void OpenRecentlyUsed()
        {
            // An empty or null result means the dialog was cancelled.
            var recent = DialogInvocationHelper.Instance.ShowRecentFilesDialog();

            if (!string.IsNullOrEmpty(recent))
            {
                OpenFile(recent, false);
            }
        }

        void OpenSelsaRenPlanFile(string fileName)
        {
            // Reads a document saved by SaveSelsaRenPlanFile, which writes the same type with the
            // same serializer.
            var serializer = new XmlSerializer(typeof(SqlDocumentViewModel));
            SqlDocumentViewModel selectedDocumentViewModel;
            using (XmlReader reader = XmlReader.Create(fileName))
            {
                // The as-cast leaves null when the root is not a SqlDocumentViewModel, and then
                // nothing is added; deserialization errors propagate to OpenFile.
                selectedDocumentViewModel = serializer.Deserialize(reader) as SqlDocumentViewModel;
            }

            if (selectedDocumentViewModel != null)
            {
                // A freshly loaded document matches its file, so it starts as not needing a save.
                selectedDocumentViewModel.NeedSave = false;
                foreach (var historyViewModel in selectedDocumentViewModel.HistoryViewModel)
                {
                    // Deserialization does not restore each statement's link to its history entry
                    // or its plan, so the back-reference is set and the plan rebuilt from the
                    // entry's options.
                    foreach (var statmentViewModel in historyViewModel.AllStatements)
                    {
                        statmentViewModel.HistoryViewModel = historyViewModel;
                        statmentViewModel.UpdatePlan(historyViewModel.Options, CancellationToken.None);
                        // Each replayed statement starts at the first live frame.
                        statmentViewModel.SelectedLiveFrameIndex = 0;
                    }

                    // Join diagrams are generated over StatmentsViewModel, a separate collection
                    // from the AllStatements loop above.
                    foreach (var statmentViewModel in historyViewModel.StatmentsViewModel)
                    {
                        historyViewModel.GenerateJoinDigramControl(statmentViewModel);
                    }

                    historyViewModel.SetUpSelectedStatement();
                }

                // The first history entry is selected when there is any; an empty history leaves
                // the selection as deserialized.
                if (selectedDocumentViewModel.HistoryViewModel.Count > 0)
                {
                    selectedDocumentViewModel.SelectedHistoryViewModel = selectedDocumentViewModel.HistoryViewModel[0];
                }

                selectedDocumentViewModel.FilePath = fileName;
                // A new Id is given on every open, so opening the same file twice yields two
                // distinct tabs.
                selectedDocumentViewModel.Id = Guid.NewGuid().ToString();
                selectedDocumentViewModel.IsVisible = true;
                // The saved file carries no connection here; the document takes the last selected
                // tab's connection, which may be null.
                selectedDocumentViewModel.DbConnectionViewModel = LastDbConnection;
                Documents.Add(selectedDocumentViewModel);
            }
        }

        /// <summary>
        /// Opens a file
        /// </summary>
        public void OpenFile(string path, bool fromAddin)
        {
            // Normalizing before the try means an invalid path throws to the caller instead of
            // being logged and shown in a warning.
            string fullPath = Path.GetFullPath(path);
            var extension = Path.GetExtension(fullPath);
            // The count before loading lets the add-in branch tell whether a document was really
            // added.
            var documentsCount = Documents.Count;
            try
            {
                // Deadlock files return early, so they never get the add-in title reset below, and
                // reach the recent list only when parsing succeeded.
                if (extension.Equals(".xdl", StringComparison.OrdinalIgnoreCase))
                {
                    if (OpenXdlFile(fullPath) && !fromAddin)
                    {
                        RecentFilesList.Instance.Add(fullPath);
                    }

                    return;
                }

                if (extension.Equals(".sql", StringComparison.OrdinalIgnoreCase))
                {
                    OpenSqlFile(fullPath);
                }
                else if (extension.Equals(".sqlplan", StringComparison.OrdinalIgnoreCase) ||
                         extension.Equals(".xml", StringComparison.OrdinalIgnoreCase))
                {
                    OpenSqlPlanFile(fullPath);
                }
                else if (extension.Equals(".axep", StringComparison.OrdinalIgnoreCase))
                {
                    OpenSelsaRenPlanFile(fullPath);
                }
                else
                {
                    // Unknown extensions are ignored without a message and without touching the
                    // recent-files list.
                    return;
                }

                // Reached whenever the loader threw nothing, whether or not it added a document.
                if (!fromAddin)
                {
                    RecentFilesList.Instance.Add(fullPath);
                }
                else
                {
                    // reset title and file path
                    var lastOrDefault = Documents.LastOrDefault();
                    // Only a document added by this call is renamed; if the loader added nothing,
                    // the last existing tab is left alone.
                    if (lastOrDefault != null && Documents.Count > documentsCount)
                    {
                        lastOrDefault.FilePath = string.Empty;
                        // Add-in files live in a temp folder, so the tab gets a generated title
                        // and no path, and saving it asks for a location.
                        lastOrDefault.Title = GetNewDocumentTitle();
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                // Add-in opens fail silently apart from the log entry, so no dialog appears for
                // files dropped by another process.
                if (!fromAddin)
                {
                    var innerText = e.InnerException != null ? "\r\n" + e.InnerException.Message : "";
                    DialogInvocationHelper.Instance.ShowWarningMessage(string.Format(ViewModelStrings.ErrorOpeningFile, fullPath, e.Message, innerText), true);
                }
            }
        }

        /// <summary>
        /// Opens a ExecutionPlan SQL file as a new document
        /// </summary>
        public void OpenSqlFile(string filename)
        {
            // Reads the whole file; with a non-empty name CreateNewSqlDocument keeps the path and
            // does not generate a title.
            var sqlText = File.ReadAllText(filename);
            CreateNewSqlDocument(sqlText, filename);
        }

        /// <summary>
        /// Creates a new ExecutionPlan SQL document
        /// </summary>
        public void CreateNewSqlDocument(string queryText, string fileName, bool shouldCopyConnection = true)
        {
            // Starts as not needing a save, since the text matches the file or is empty, and with
            // the history pane hidden.
            var newDocument = new SqlDocumentViewModel()
            {
                FilePath = fileName,
                CurrentDocumentText = queryText,
                NeedSave = false,
                Id = Guid.NewGuid().ToString(),
                IsVisible = true,
                IsHistoryVisible = false,
            };

            // Only an untitled document uses up a counter number; for example the first two new
            // queries become "SQL query1.sql" and "SQL query2.sql".
            if (string.IsNullOrEmpty(fileName))
            {
                newDocument.Title = GetNewDocumentTitle();
            }



            // LastDbConnection is read twice; the same stored index gives the same result both
            // times as long as Documents is unchanged in between.
            if (shouldCopyConnection && LastDbConnection != null)
            {
                newDocument.DbConnectionViewModel = LastDbConnection;
            }

            Documents.Add(newDocument);
        }

        /// <summary>
        /// Returns the current number and then advances it, so each call gives a different title.
        /// </summary>
        string GetNewDocumentTitle()
        {
            var title = $"SQL query{m_documentsCounter}.sql";
            m_documentsCounter++;
            return title;
        }

        /// <summary>
        /// Creates a new ExecutionPlan SQL document from SQL Plan file
        /// </summary>
        public void CreateNewSqlPlanDocument(string sqlPlan,
            string fileName,
            string queryText = null,
            bool shouldOpenExecutionPlanTab = false)
        {
            var newDocument = new SqlDocumentViewModel();
            newDocument.FilePath = fileName;

            // The title number is taken before the plan is validated, so a plan that fails to open
            // still uses up a number.
            if (string.IsNullOrEmpty(fileName))
            {
                newDocument.Title = GetNewDocumentTitle();
            }

            // Must run before OpenSqlPlanFile: it can set the connection and strips the trailing
            // comment out of the plan text passed by ref.
            TryExtractConnectionFromPlan(newDocument, ref sqlPlan);
            // A plan that the document rejects adds no tab.
            if (!newDocument.OpenSqlPlanFile(sqlPlan))
            {
                return;
            }

            newDocument.Id = Guid.NewGuid().ToString();
            // Replaces the text from the plan only when the caller's queryText is a longer version
            // of it; otherwise the plan's own text stays.
            var updatedQueryText = UpdateQueryText(newDocument.CurrentDocumentText, queryText);
            if (!string.IsNullOrEmpty(updatedQueryText))
            {
                newDocument.CurrentDocumentText = updatedQueryText;
            }

            // Only a caller asking for it gets the execution plan tab as the active one.
            if (shouldOpenExecutionPlanTab)
            {
                newDocument.ExecutionPlanIsActive = true;
            }

            newDocument.IsVisible = true;

            Documents.Add(newDocument);
        }

        /// <summary>
        /// Returns the text to use, or empty to keep the current text. It only steps in when the
        /// plan's text, at 3999 characters or more, looks cut at the attribute limit and the given
        /// text contains it.
        /// </summary>
        string UpdateQueryText(string currentText, string updatedText)
        {
            if (string.IsNullOrEmpty(updatedText))
            {
                return string.Empty;
            }

            //  4000 is maximum length that XML attribute can contain.
            if (currentText.Length < 3999)
            {
                return string.Empty;
            }

            if (!updatedText.Contains(currentText))
            {
                return string.Empty;
            }

            // A leading bracket group is taken as a parameter list and removed; for example "(@p
            // int)SELECT ..." returns "SELECT ...".
            if (updatedText.TrimStart().StartsWith("("))
            {
                return updatedText.Substring(GetCloseBrackedCoordinate(updatedText) + 1);
            }

            return updatedText;
        }

        int GetCloseBrackedCoordinate(string text)
        {
            var closeBrackedNumber = 1;
            var wasOpenBrackedFound = false;

            for (var i = 0; i < text.Length; i++)
            {
                var symbol = text[i];
                if (symbol.Equals('('))
                {
                    if (!wasOpenBrackedFound)
                    {
                        wasOpenBrackedFound = true;
                    }
                    else
                    {
                        closeBrackedNumber++;
                    }
                }

                if (symbol.Equals(')'))
                {
                    closeBrackedNumber--;
                }

                // The count starts at 1 rather than 0, which is what lets the first "(" be matched
                // without being counted.
                if (closeBrackedNumber == 0)
                {
                    return i;
                }
            }

            // Returns 0 when brackets never balance, so the caller's Substring(1) then drops only
            // the first character.
            return 0;
        }

        void TryExtractConnectionFromPlan(SqlDocumentViewModel documentViewModel,
            ref string plan)
        {
            // Only the last line is checked for a connection comment, so one placed anywhere else
            // is ignored.
            var lines = Regex.Split(plan, "\n");
            var lastLine = lines.LastOrDefault();
            if (string.IsNullOrEmpty(lastLine))
            {
                return;
            }

            // The lazy group takes the text between the first "<!--" and the next "-->" on that
            // line.
            var connectionStringMatch = Regex.Match(lastLine, "<!--(.*?)-->");
            if (!connectionStringMatch.Success)
            {
                return;
            }

            try
            {
                var connectionString = connectionStringMatch.Groups[1].Value;
                if (string.IsNullOrEmpty(connectionString))
                {
                    return;
                }

                var connectionStringBuilder = new SqlConnectionStringBuilder(connectionString);
                // A user id in the connection string selects both the SQL login and the directory
                // password flags; without one, both stay false.
                var dbConnection = new DbConnectionViewModel()
                {
                    InstanceName = connectionStringBuilder.DataSource,
                    DatabaseName = connectionStringBuilder.InitialCatalog,
                    IsSQLAuthSelected = !string.IsNullOrEmpty(connectionStringBuilder.UserID),
                    IsActiveDirectoryPassword = !string.IsNullOrEmpty(connectionStringBuilder.UserID),
                    Username = connectionStringBuilder.UserID,
                    Password = connectionStringBuilder.Password,
                };

                // A second comment on the same line, if present and naming a ServerInstanceType
                // value, sets the server type; otherwise the default type stays.
                var serverTypeMatch = connectionStringMatch.NextMatch();
                if (serverTypeMatch.Success && Enum.TryParse(serverTypeMatch.Groups[1].Value, out ServerInstanceType serverType))
                {
                    dbConnection.ServerType = serverType;
                }

                documentViewModel.SetConnection(dbConnection);
                // Every comment of this form in the whole plan is removed, not only the one on the
                // last line, before the plan is parsed.
                plan = Regex.Replace(plan, "<!--(.*?)-->", string.Empty);
            }
            catch { }
        }

        /// <summary>
        /// Convert.ToBoolean turns "True" or "False" in any letter case into a bool, and gives
        /// false for null.
        /// </summary>
        async void CreateProcedureDocument(string lazy)
        {
            var isLazy = Convert.ToBoolean(lazy);

            var procedureModel = new StoredProcedureViewModel()
            {
                Id = Guid.NewGuid().ToString(),
                IsVisible = true,
                IsLazy = isLazy,
                IsRegular = !isLazy
            };

            // The connection command runs before parameters are fetched, and connection changes
            // are then turned off for this document.
            procedureModel.SetConnectionCommand.Execute(null);
            procedureModel.SetConnectionEnabled = false;

            // A false result from fetching parameters ends here, and no tab is added.
            if (!await procedureModel.GetParametersAsync())
            {
                return;
            }

            // The tab is added only when the connection is valid, the parameter dialog is
            // confirmed and execution succeeds; the conditions run in that order and stop at the
            // first false.
            if (procedureModel.DbConnectionViewModel?.HasValidConnection == true &&
                DialogInvocationHelper.Instance.ShowStoredProcedureParametersDialog(procedureModel.Parameters) &&
                await procedureModel.ExecuteStoredProcedureAsync())
            {
                procedureModel.Title = procedureModel.DbConnectionViewModel.ProcedureName;
                // With IsRegular set to the opposite of IsLazy at construction, this opens the
                // lazy report tab for a lazy run.
                procedureModel.ActiveTabContent.LazyReportTabActive = procedureModel.IsLazy && !procedureModel.IsRegular;
                Documents.Add(procedureModel);
            }
        }

        /// <summary>
        /// Saves a currently opened Document
        /// </summary>
        public void SaveDocument(SqlDocumentViewModel document)
        {
            // Uses the stored path when there is one; only an unsaved document prompts, with its
            // title as the proposed name.
            string fileName;
            if (string.IsNullOrEmpty(document.FilePath))
            {
                var extensions = ViewModelStrings.SaveFileFilters;
                string name = document.Title;
                if (DialogInvocationHelper.Instance.ShowSaveFileDialog(
                        Parent, ref name, extensions, ViewModelStrings.Save))
                {
                    fileName = name;
                }
                else return;
            }

            else fileName = document.FilePath;

            // Path, save flag and recent list change only after a successful write, so a failed or
            // cancelled save leaves the document marked as unsaved.
            if (!string.IsNullOrEmpty(fileName) && SaveToFile(document, fileName))
            {
                document.FilePath = fileName;
                document.NeedSave = false;
                RecentFilesList.Instance.Add(fileName);
            }
        }

        void Save()
        {
            // The selected tab is used only when it is a SQL document; otherwise the null passes
            // through and nothing happens.
            var document = _selectedDocument as SqlDocumentViewModel;
            CheckAndSaveDocument(document);
        }

        void CheckAndSaveDocument(SqlDocumentViewModel document)
        {
            if (document != null)
            {
                // A document with no text and no history entries is refused with a message instead
                // of being written.
                if (string.IsNullOrEmpty(document.CurrentDocumentText) &&
                    document.HistoryViewModel.Count == 0)
                {
                    DialogInvocationHelper.Instance.ShowInformationMessage(ViewModelStrings.EmptyDocumentWarning);
                }
                else SaveDocument(document);
            }
        }

        bool SaveSelsaRenPlanFile(SqlDocumentViewModel selectedDocument, string fileName)
        {
            try
            {
                // Writes the whole document with the same serializer type that
                // OpenSelsaRenPlanFile reads back.
                var serializer = new XmlSerializer(typeof(SqlDocumentViewModel));
                using (XmlWriter writer = XmlWriter.Create(fileName))
                {
                    serializer.Serialize(writer, selectedDocument);
                }

                return true;
            }
            catch (Exception e)
            {
                // The trailing period is trimmed from the exception text before it is appended to
                // the error prefix.
                DialogInvocationHelper.Instance.ShowErrorMessage(ViewModelStrings.ErrorSavingFile +
                                                                 e.Message.TrimEnd('.'));
                return false;
            }
        }

        /// <summary>
        /// Saves current document with capability of overwriting filename
        /// </summary>
        void SaveAs()
        {
            var document = _selectedDocument as SqlDocumentViewModel;
            if (document == null)
            {
                return;
            }

            // Same emptiness rule as CheckAndSaveDocument: a document with text or with history
            // may be saved.
            if (!(string.IsNullOrEmpty(document.CurrentDocumentText) &&
                  document.HistoryViewModel.Count == 0))
            {
                var extensions = ViewModelStrings.SaveFileFilters;
                var selectedDocument = _selectedDocument;
                // Proposes only the file name of the current path, or the tab title when there is
                // no path.
                var fileName = !string.IsNullOrEmpty(selectedDocument.FilePath) ? Path.GetFileName(selectedDocument.FilePath)
                               : selectedDocument.Title;

                if (DialogInvocationHelper.Instance.ShowSaveFileDialog(
                        Parent, ref fileName, extensions, ViewModelStrings.SaveAs)
                    && SaveToFile(document, fileName))
                {
                    // The chosen name becomes the document's path, so later plain saves go to it
                    // without a dialog.
                    _selectedDocument.FilePath = fileName;
                    document.NeedSave = false;
                    RecentFilesList.Instance.Add(fileName);
                }
            }
            else
            {
                DialogInvocationHelper.Instance.ShowInformationMessage(ViewModelStrings.EmptyDocumentWarning);
            }
        }

        /// <summary>
        /// Saves all currently opened documents
        /// </summary>
        void SaveAll()
        {
            // Only visible SQL documents are saved; each one without a path opens its own save
            // dialog in turn.
            var sqlDocuments = Documents.OfType<SqlDocumentViewModel>().Where(t => t.IsVisible).ToArray();
            if (sqlDocuments.Length == 0)
            {
                return;
            }

            foreach (var document in sqlDocuments)
            {
                CheckAndSaveDocument(document);
            }
        }

        /// <summary>
        /// Saves a sql file to the specified location
        /// </summary> 
        bool SaveFileText(string fileName, string text)
        {
            bool result;
            // Empty or null text is refused with a warning, so a .sql or plan file is never
            // written empty.
            if (!string.IsNullOrEmpty(text))
            {
                try
                {
                    // StreamWriter overwrites an existing file at this path.
                    using (StreamWriter sw = new StreamWriter(fileName))
                    {
                        sw.Write(text);
                    }

                    result = true;
                }
                catch (Exception error)
                {
                    DialogInvocationHelper.Instance.ShowErrorMessage(ViewModelStrings.ErrorSavingFile + error.Message.TrimEnd('.'));
                    result = false;
                }
            }
            else
            {
                DialogInvocationHelper.Instance.ShowWarningMessage(ViewModelStrings.SavingValidationError, true);
                return false;
            }

            return result;
        }

        /// <summary>
        /// Saves a query or execution plan to a file
        /// </summary>
        bool SaveToFile(SqlDocumentViewModel selectedDocument, string fileName)
        {
            // The match is case-sensitive and any other extension returns false without a message,
            // leaving the document unsaved.
            switch (Path.GetExtension(fileName))
            {
                case ".sql":
                    return SaveFileText(fileName, selectedDocument?.CurrentDocumentText);
                case ".sqlplan":
                case ".xml":
                    // Only the plan XML of the selected statement in the selected history entry is
                    // written; if any link in that chain is null, the empty-text warning appears.
                    return SaveFileText(fileName, selectedDocument?.SelectedHistoryViewModel?.SelectedStatment?.SqlPlanXml);
                case ".axep":
                    return SaveSelsaRenPlanFile(selectedDocument, fileName);
                default:
                    {
                        return false;
                    }
            }
        }

        /// <summary>
        /// Opens the ExecutionPlan help webpage
        /// </summary>
        public void Help()
        {
            // Process.Start with a web address opens it in the system's default handler.
            Process.Start("https://knowledgebase.vendor.example/plan-knowledgebase-table-of-contents/");
        }

        /// <summary>
        /// Opens the ExecutionPlan updater dialog
        /// </summary>
        void CheckForUpdates()
        {
            try
            {
                // Any failure while checking for updates is logged and its message shown in an
                // error dialog.
                ProductUpdater.CheckForUpdates(null, new Plan2018ActivationManager());
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                DialogInvocationHelper.Instance.ShowErrorMessage(e.Message);
            }
        }

        /// <summary>
        /// Opens the ExecutionPlan contact us webpage
        /// </summary>
        void ContactUs()
        {
            Process.Start("https://www.vendor.example/contact/");
        }

        /// <summary>
        /// Opens the product webpage
        /// </summary>
        void ProductPage()
        {
            Process.Start("https://www.vendor.example/sql-tools-plan.aspx");
        }

        /// <summary>
        /// Opens the send logs dialog
        /// </summary>
        public void SendLogs()
        {
            try
            {
                // The dialog is owned by the window whose handle is in Parent; any failure is only
                // logged.
                SelsaRen.Common.UI.Forms.SendLogsForm.ShowSendLogsForm(new Wpf32Window(Parent), null, null);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }
        }

        /// <summary>
        /// Opens the log folder through the shell.
        /// </summary>
        public static void OpenFolderWithArchivedLogs()
        {
            Process.Start(Logger.LogFolder);
        }

        /// <summary>
        /// Packs every *.log* file in the log folder into a new zip there, replacing any earlier
        /// archive. Returns its path, or null when there are no logs. The pattern also matches the
        /// previous SelsaRenPlanLogs.zip, but that file is deleted before the archive is created.
        /// </summary>
        public static string GetClientLog()
        {
            var filesToZip = Directory.GetFiles(Logger.LogFolder, "*.log*");
            if (filesToZip.Length == 0)
            {
                return null;
            }

            var zipFilePath = Path.Combine(Logger.LogFolder, "SelsaRenPlanLogs.zip");
            if (File.Exists(zipFilePath))
            {
                File.Delete(zipFilePath);
            }

            using (ZipArchive archive = ZipFile.Open(zipFilePath, ZipArchiveMode.Create))
            {
                foreach (var fileToZip in filesToZip)
                {
                    // Entries are stored under the bare file name, so the archive has no folder
                    // structure.
                    archive.CreateEntryFromFile(fileToZip, Path.GetFileName(fileToZip));
                }
            }

            return zipFilePath;
        }

        /// <summary>
        /// Determine if default mail client installed
        /// </summary>
        /// <returns>true - default mail client is installed</returns>
        public static bool IsDefaultMailClientInstalled()
        {
            bool isInstalled = false;
            // Only the default value of the machine-wide mail clients key is checked; a missing
            // key or an empty default value both give false.
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Clients\\Mail");
            if (regKey != null && !string.IsNullOrEmpty(regKey.GetValue("")?.ToString()))
            {
                isInstalled = true;
            }

            return isInstalled;
        }

        void ShowAboutForm()
        {
            // Unlike the other dialogs, this one is owned by the application's main window handle
            // rather than by Parent.
            ActivationUI.ShowAboutFree(new Wpf32Window(new WindowInteropHelper(Application.Current.MainWindow).Handle),
                new PlanProductInfo());
        }

        void SupportCenter()
        {
            // Opens the support page in the system's default handler.
            Process.Start("https://support.vendor.example/");
        }
    }
}
