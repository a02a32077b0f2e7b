/*
 * Shows the source-control history of a linked database project, or of one object when an
 * ObjectHistoryInfo is passed, and can apply a chosen version to the database. The static ShowForm
 * methods check the link and its driver, build the form, and show it only when HasHistory holds.
 * Focusing a changeset in the versions grid pushes its version into the view model, which refills
 * the details grid. Focus changes there call UpdateMergeDiffTool, which diffs the database or
 * another changeset against the repository script and keeps a temp copy in m_tmpScriptPath. Get
 * applies that copy and Get changeset applies every .sql file of the changeset, both through
 * ApplyToDatabase.
 */
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging.Logging;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Interfaces.NewImplementation;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Forms.Initializer;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControl.Domain;
using SelsaRen.SourceControl.Domain.ActionCenter;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.Core;
using SelsaRen.SourceControl.Domain.DatabaseLayer;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Presentation.Database;
using SelsaRen.SourceControl.Presentation.History.ViewModels;
using SelsaRen.SourceControl.Presentation.ObjectSyncForm;
using SelsaRen.SourceControl.Presentation.Properties;
using SelsaRen.SourceControl.Presentation.Sensors;
using DevExpress.Skins.XtraForm;
using DevExpress.Utils;
using DevExpress.Utils.MVVM;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telemetry = SelsaRen.Common.ReactiveTelemetry.Telemetry;

namespace SelsaRen.SourceControl.Presentation.History
{
    public partial class HistoryForm : XtraForm
    {
        /// <summary>
        /// Row handle of the last mouse click on a data row of the details grid, set by OnMouseDown
        /// and read by OnLeavingRow. It starts at int.MinValue, an invalid handle, so before any
        /// click OnLeavingRow finds no row and refuses to leave the focused row.
        /// </summary>
        private int RowHandleClicked { get; set; } = int.MinValue;
        /// <summary>
        /// Temp copy of the repository script last shown in the diff, made by PrepareScript.
        /// UpdateMergeDiffTool clears it on entry, so it stays null when the diff fails or no
        /// version is selected. OnGetButtonClicked then passes an empty list, and ApplyToDatabase
        /// reports nothing to sync.
        /// </summary>
        private string m_tmpScriptPath;

        /// <summary>
        /// Order matters here. The two properties set first decide project or object mode for every
        /// Set* call. SetBindings creates ViewModel, and InitControls uses ViewModel.Child, so it
        /// must run after SetBindings.
        /// </summary>
        public HistoryForm(LinkDatabaseInfo databaseInfo, ObjectHistoryInfo objectInfo = null)
        {
            InitializeComponent();

            DatabaseLinkInfo = databaseInfo;
            ObjectInfo = objectInfo;
            IsProjectHistory = ObjectInfo == null;

            SetLayout();
            SetLabelsAndTitles();
            SetEvents();
            FillDetailsViewIcons();
            infoTip.SetTooltip(GUIStrings.ALL_VERSIONS_OF_SELECTED_OBJECT);
            SetBindings();

            InitControls();

            BringToFront();
        }

        private SourceControlConnectionInfo ConnectionInfo => DatabaseLinkInfo?.SourceControlConnectionInfo;
        private string ConnectionString => DatabaseLinkInfo.DatabaseInfo.CurrentSession.ConnectionString;
        private LinkDatabaseInfo DatabaseLinkInfo { get; }
        private GridView HistoryView => versionsControl.GridExHistory;
        /// <summary>
        /// Project history needs at least two changesets to count as having history, and object
        /// history needs at least one. Example: a project with one changeset gives 1 &gt; 1, which
        /// is false, so ShowForm shows the empty-history message instead of the dialog.
        /// </summary>
        private bool HasHistory => ViewModel.Changesets.Count > (IsProjectHistory ? 1 : 0);
        private bool IsProjectHistory { get; }
        private ObjectHistoryInfo ObjectInfo { get; }
        private MsSQLConnectionInfo Session => DatabaseLinkInfo.DatabaseInfo.CurrentSession;
        private ChangeSetsViewModel ViewModel { get; set; }

        /// <summary>
        /// Opens project history. It returns with a message when no linked database is given, when
        /// the driver lacks the additional commands, or when the link is offline. Otherwise the
        /// form is built between Initializer.Start and Stop, a form-opening sensor is recorded, and
        /// the dialog is shown only when there is history. The using declaration disposes the form
        /// on every return path.
        /// </summary>
        public static void ShowForm(LinkDatabaseInfo linkDatabaseInfo)
        {
            if (linkDatabaseInfo == null)
            {
                MetroMessage.Info(PresentationLayer.MainWindow, GUIStrings.TO_OPEN_PH_CHOOSE_LINKED_DB);
                return;
            }

            bool additionalSCCommandsSupported =
                SourceControlDriver.Driver(linkDatabaseInfo.SourceControlConnectionInfo).AdditionalSCCommandsSupported;
            if (!additionalSCCommandsSupported)
            {
                MetroMessage.Info(
                    PresentationLayer.MainWindow,
                    GUIStrings.PROJECT_HISTORY_NOT_IMPLEMENTED_FOR_WORKING_FOLDER);

                return;
            }

            if (linkDatabaseInfo.IsLinkedInOffline)
            {
                MetroMessage.Info(PresentationLayer.MainWindow, GUIStrings.CANNOT_USE_OPTION_OFFLINE);

                return;
            }

            Initializer.Start("Initialize project history...\t\t\t\t");

            using var form = new HistoryForm(linkDatabaseInfo);

            Initializer.Stop();

            new FormOpeningSensor(form, new Dictionary<string, string>
            {
                {"IsHistoryShownForProjectOrObject", "ProjectHistory"}
            }).Finish();

            if (HasNoHistory(form))
            {
                return;
            }

            form.ShowDialog(PresentationLayer.MainWindow);
            // Stops the progress indicator if one is still running after the dialog closes.
            if (Initializer.Started)
            {
                Initializer.Stop();
            }
        }

        /// <summary>
        /// When the form has no history, shows EMPTY_HISTORY_INFO with "Project" or "Object" filled
        /// in and returns true; the caller then returns without showing the dialog.
        /// </summary>
        private static bool HasNoHistory(HistoryForm form, bool isProjectHistory = true)
        {
            if (form.HasHistory)
            {
                return false;
            }

            var what = isProjectHistory ? "Project" : "Object";
            var errorMessage = string.Format(GUIStrings.EMPTY_HISTORY_INFO, what);
            MetroMessage.Info(PresentationLayer.MainWindow, errorMessage);
            return true;
        }

        /// <summary>
        /// Object overload with the same checks as the project overload, except that a null link
        /// returns silently. It builds an ObjectHistoryInfo from the object's type, schema and name
        /// plus the current session's server, which puts the form into object mode. The dialog is
        /// shown without an explicit owner.
        /// </summary>
        public static void ShowForm(LinkDatabaseInfo linkDatabaseInfo, SQLObject sqlObject)
        {
            if (linkDatabaseInfo == null)
            {
                return;
            }

            bool additionalSCCommandsSupported =
                SourceControlDriver.Driver(linkDatabaseInfo.SourceControlConnectionInfo).AdditionalSCCommandsSupported;
            if (!additionalSCCommandsSupported)
            {
                MetroMessage.Info(
                    PresentationLayer.MainWindow,
                    GUIStrings.OBJECT_HISTORY_NOT_IMPLEMENTED_FOR_WORKING_FOLDER);

                return;
            }

            if (linkDatabaseInfo.IsLinkedInOffline)
            {
                MetroMessage.Info(PresentationLayer.MainWindow, GUIStrings.CANNOT_USE_OPTION_OFFLINE);

                return;
            }

            var history = new ObjectHistoryInfo
            {
                Type = sqlObject.Type,
                Schema = sqlObject.Schema,
                Name = sqlObject.Name,
                Server = linkDatabaseInfo.DatabaseInfo.CurrentSession.ServerName
            };

            Initializer.Start("Initialize object history...\t\t\t\t");

            using var form = new HistoryForm(linkDatabaseInfo, history);

            Initializer.Stop();

            // Object-history telemetry also records the object type.
            new FormOpeningSensor(form, new Dictionary<string, string>
            {
                {"IsHistoryShownForProjectOrObject", "ObjectHistory"},
                {"ObjectType", $"{history.Type}"}
            }).Finish();

            if (HasNoHistory(form, false))
            {
                return;
            }

            form.ShowDialog();
            if (Initializer.Started)
            {
                Initializer.Stop();
            }
        }

        /// <summary>
        /// The designer turns HelpButton on, and the border is painted by HelpButtonFormPainter
        /// with the active default look and feel; clicks reach ViewAllHistoryFormHelpButtonClicked.
        /// </summary>
        protected override FormPainter CreateFormBorderPainter()
        {
            return new HelpButtonFormPainter(this, DevExpress.LookAndFeel.UserLookAndFeel.Default.ActiveLookAndFeel);
        }

        /// <summary>
        /// Records "Success" or "Failed" on the sensor; the callers dispose the sensor afterwards.
        /// </summary>
        private static void AddStatusDataToSensor(bool succeed, FeatureSensor getChangesSensor)
        {
            var status = succeed ? "Success" : "Failed";
            getChangesSensor.AddData(new Dictionary<string, string> { { "Status", status } });
        }

        /// <summary>
        /// Reads the whole script to record its length in characters. Any exception, such as a null
        /// or missing path, records "Failed" with a length of 0 instead of propagating.
        /// </summary>
        private static void AddStatusToGetObjectScriptSensor(string scriptPath, FeatureSensor sensor)
        {
            try
            {
                var lengthInCharacters = IO.ReadFile(scriptPath).Length;
                sensor.AddData(new Dictionary<string, string>
                {
                    {"Status", "Succeed" },
                    {"ObjectScriptLengthInChars", $"{lengthInCharacters}"}
                });
            }
            catch
            {
                sensor.AddData(new Dictionary<string, string>
                {
                    {"Status", "Failed"},
                    {"ObjectScriptLengthInChars", "0"}
                });
            }
        }

        /// <summary>
        /// Builds a sync from repository scripts to the database and, after confirmation, runs it;
        /// returns true only when every part applied. The steps are: reject an empty list; build
        /// the scripter repository and stop on its errors; compute the schema sync; generate the
        /// static data script; show the combined script in ObjectSyncForm; on OK run the schema
        /// script, then regenerate and run the static data script. folderModel selects
        /// CreateSyncResultFromFolder and the folder-based static data filter.
        /// </summary>
        private bool ApplyToDatabase(IReadOnlyCollection<string> scripts, string changesetFolder, bool folderModel = false)
        {
            if (!scripts.Any())
            {
                MetroMessage.Info(this, GUIStrings.NOTHING_TO_SYNC);

                return false;
            }

            var repository = Domain.Common.DiffEngine.CreateScripter(scripts.ToList(), out var errors, changesetFolder);

            if (errors.Any())
            {
                ObjectSyncForm.ObjectSyncForm.ShowErrorsInForm(PresentationLayer.MainWindow, errors);

                return false;
            }

            // The sync result is computed on a background task shown by ProgressForm.ShowProgress,
            // and its Result is read once the progress form returns.
            var progress = new CreatingSyncScriptsProgressInfo<SyncResult>(
                folderModel
                    ? Task.Factory.StartNew(() => Session.CreateSyncResultFromFolder(scripts, repository))
                    : Task.Factory.StartNew(() => Session.CreateSyncResult(scripts, repository)));

            ProgressForm.ShowProgress(ActiveForm, progress);

            var syncResult = progress.Result;

            var staticDataObjects = StaticDataHandler
                .GetStaticDataObjects(FilterStaticDataObjects(scripts, folderModel));

            Initializer.Start(GUIStrings.GENERATING_DATA_SCRIPT);

            var staticDataScript =
                StaticDataHandler.GetStaticSyncScript(staticDataObjects, DatabaseLinkInfo, changesetFolder);

            if (!string.IsNullOrEmpty(staticDataScript))
            {
                DatabaseVersion.GetStaticDataSummary(staticDataScript, syncResult, staticDataObjects);
            }

            var scriptsToSync = new List<string>();
            var targetScript = syncResult.SynchronizationScript; // Used for execution since we merge scripts already.

            scriptsToSync.Add(syncResult.SynchronizationScript);

            if (StaticDataHandler.IsScriptForStaticDataValid(staticDataScript))
            {
                scriptsToSync.Add(staticDataScript);
            }

            // The merged schema and static data text is only what ObjectSyncForm shows. Execution
            // runs targetScript, and static data is regenerated and run separately after the
            // schema is applied.
            syncResult.SynchronizationScript = string.Join(Environment.NewLine, scriptsToSync.ToArray()).Trim();

            Initializer.Stop();

            // Wraps the scripter errors, already known to be empty here, as the single element of
            // Errors.
            syncResult.Errors = new[]{ errors };

            // Stops when the schema sync has no changes and no valid static data script exists.
            if (!syncResult.HasChanges && !StaticDataHandler.IsScriptForStaticDataValid(staticDataScript))
            {
                MetroMessage.Info(this, GUIStrings.NOTHING_TO_SYNC);

                return false;
            }

            // When static data objects were found but no valid script came out, one comment line
            // is appended per object. Example: an object "Colors [Data]" in schema dbo adds "--
            // Update script for the dbo.Colors --".
            if (staticDataObjects.Any() && !StaticDataHandler.IsScriptForStaticDataValid(staticDataScript))
            {
                syncResult.SynchronizationScript += Environment.NewLine;

                foreach (var staticDataObject in staticDataObjects)
                {
                    var objectName = staticDataObject.Name.Replace(" [Data]", "");
                    syncResult.SynchronizationScript += Environment.NewLine + "-- Update script for the "
                        + $"{staticDataObject.Schema}.{objectName} --";
                }
            }

            if (ObjectSyncForm.ObjectSyncForm.ShowForm(syncResult, GUIStrings.GET_CHANGES_FROM_REPO) == DialogResult.OK)
            {
                // Runs the schema script alone; a failure returns false before any static data is
                // executed.
                if (!DatabaseLinkInfo.DatabaseInfo.CurrentSession.ExecuteScript(targetScript, true, true))
                {
                    MetroMessage.Info(this, GUIStrings.APPLY_DIDNT_SUCCEED);

                    return false;
                }

                if (staticDataObjects.Any())
                {
                    // The static data script is generated again now that the schema script has
                    // run, rather than reusing the earlier text. Each statement from
                    // SplitScriptByGo is trimmed, empty ones are dropped, and the rest are joined
                    // with ";". Example: statements "A ", "" and " B" give "A;B".
                    Initializer.Start(GUIStrings.GENERATING_DATA_SCRIPT);

                    staticDataScript =
                        StaticDataHandler.GetStaticSyncScript(staticDataObjects,
                            DatabaseLinkInfo, changesetFolder);

                    staticDataScript = string.Join(";",
                        MsSQLConnection.SplitScriptByGo(staticDataScript)
                            .Select(o => o.Statement.Trim()).Where(a => !string.IsNullOrEmpty(a)));

                    var staticDataApplied =
                        DatabaseLinkInfo.DatabaseInfo.CurrentSession.ExecuteScript(staticDataScript, true, false);
                    Initializer.Stop();

                    if (!staticDataApplied)
                    {
                        MetroMessage.Info(this, GUIStrings.APPLY_DIDNT_SUCCEED);

                        return false;
                    }
                }

                MetroMessage.Info(this, GUIStrings.APPLY_SUCCEEDED);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Picks the scripts that carry static data. In folder mode, a script qualifies when its
        /// parent directory is named exactly StaticData. Otherwise, each details row of Type
        /// StaticData contributes the first script whose path contains the row's Path with "/"
        /// turned into "\". Example: row "Proj/StaticData/Colors.sql" matches
        /// "C:\Temp\Proj\StaticData\Colors.sql". Returns null when the details grid is not bound to
        /// a List&lt;ChangesetDetails&gt;.
        /// </summary>
        private List<string> FilterStaticDataObjects(IReadOnlyCollection<string> scripts, bool folderModel)
        {
            if (folderModel)
            {
                return scripts.Where(f => new DirectoryInfo(Path.GetDirectoryName(f) ?? string.Empty).Name
                    == "StaticData").ToList();
            }

            if (!(gridChangeSetDetailsView.DataSource is List<ChangesetDetails> settings))
            {
                return null;
            }

            var staticDataPath = settings.Where(o => o.Type == "StaticData").Select(p => p.Path).ToList();

            var staticDataScripts = new List<string>();

            foreach (var path in staticDataPath)
            {
                foreach (var script in scripts)
                {
                    if (!script.Contains(path.Replace("/", "\\")))
                    {
                        continue;
                    }

                    staticDataScripts.Add(script);
                    break;
                }
            }

            return staticDataScripts;
        }

        /// <summary>
        /// Maps a versions-grid row handle to its Version cell text, which is pushed to the view
        /// model as the selected version. Group, filter or invalid handles give an empty string.
        /// </summary>
        private string ConvertRowHandlerToVersion(int focusedRowHandle)
        {
            if (!HistoryView.IsDataRow(focusedRowHandle))
            {
                return string.Empty;
            }

            return HistoryView.Columns["Version"].ValueAt(focusedRowHandle);
        }

        /// <summary>
        /// Reverse of the mapping above, used when the view model sets a version: finds the
        /// version's index in the Changeset list and turns it into a row handle. A missing data
        /// source, an unknown version or an invalid handle all fall back to handle 0, the first
        /// row.
        /// </summary>
        private int ConvertVersionToRowHandler(string version)
        {
            var indexInDataSource = (HistoryView.DataSource as List<Changeset>)?
                .FindIndex(c => c.Version.Equals(version));

            if (indexInDataSource is null or < 0)
            {
                return 0;
            }

            var rowHandler = HistoryView.GetRowHandle(indexInDataSource.Value);

            return rowHandler == int.MinValue ? 0 : rowHandler;
        }

        /// <summary>
        /// Maps the names Added, Deleted and Modified to images 0, 1 and 2 of the action image
        /// list. A Status cell equal to one of these names shows the matching image in the Action
        /// column. Text editing is off and the glyph is centered.
        /// </summary>
        private void FillDetailsViewIcons()
        {
            repositoryItemImageComboBox1.Items.AddRange(new[]
            {
                new DevExpress.XtraEditors.Controls.ImageComboBoxItem(HistoryAction.Added.ToString(), 0),
                new DevExpress.XtraEditors.Controls.ImageComboBoxItem(HistoryAction.Deleted.ToString(), 1),
                new DevExpress.XtraEditors.Controls.ImageComboBoxItem(HistoryAction.Modified.ToString(), 2)
            });

            repositoryItemImageComboBox1.SmallImages = UIHelper.Instance.GetActionImages();

            repositoryItemImageComboBox1.TextEditStyle = TextEditStyles.DisableTextEditor;
            repositoryItemImageComboBox1.GlyphAlignment = HorzAlignment.Center;
        }

        /// <summary>
        /// Path cell of a details row, written into the view model's SelectedRelativePath by the
        /// details binding.
        /// </summary>
        private string FocusedRowHandlerToPath(int focusedRowHandle) => colPath.ValueAt(focusedRowHandle);

        /// <summary>
        /// Starts on the first version row and pushes its version into the view model directly,
        /// rather than relying on the focus binding.
        /// </summary>
        private void InitControls()
        {
            versionsControl.GridExHistory.FocusedRowHandle = 0;
            ViewModel.Child.SelectedVersionNumber = ConvertRowHandlerToVersion(0);
        }

        /// <summary>
        /// Counts the scripts once to record TotalItemsCount; the form name depends on project or
        /// object mode.
        /// </summary>
        private FeatureSensor InitGetChangeSetSensor(IEnumerable<string> scripts)
        {
            var form = IsProjectHistory ? "ProjectHistory" : "ObjectHistory";

            return new FeatureSensor($"Forms.{form}", "GetChangeSetFromRepo",
                new Dictionary<string, string> { { "TotalItemsCount", scripts.Count().ToString() } });
        }

        /// <summary>
        /// Version combo handler. The DATABASE_VERSION entry is a plain string, so the cast gives
        /// null and the diff compares the live database. A ChangesetsAsSource entry compares that
        /// changeset's script instead.
        /// </summary>
        private void OnChangeSetForObjectSelected(object sender, EventArgs e)
        {
            if (!(sender is ComboBoxEdit comboBox))
            {
                return;
            }

            var form = IsProjectHistory ? "ProjectHistory" : "ObjectHistory";
            Telemetry.Instance.FeatureClick($"Forms.{form}", "VersionComboUsed");
            var item = comboBox.SelectedItem as ChangesetsAsSource;

            UpdateMergeDiffTool(item);
        }

        /// <summary>
        /// Version of the first selected versions-grid row. Any exception, for example First on an
        /// empty selection, is swallowed and gives null.
        /// </summary>
        private string GetSelectedVersion()
        {
            try
            {
                var rowHandle = HistoryView.GetSelectedRows().First();

                if (HistoryView.GetRow(rowHandle) is Changeset curr)
                {
                    return curr.Version;
                }
            }
            catch { /* Ignore issues */ }

            return null;
        }

        /// <summary>
        /// Object mode always diffs the form's own object. Project mode uses the Path of the first
        /// selected details row, or null when none is selected or the lookup throws.
        /// </summary>
        private string GetRelativePathForSelectedObject()
        {
            if (!IsProjectHistory)
            {
                return ObjectInfo.RelativePath;
            }

            try
            {
                var rowHandle = gridChangeSetDetailsView.GetSelectedRows().First();

                if (gridChangeSetDetailsView.GetRow(rowHandle) is ChangesetDetails curr)
                {
                    return curr.Path;
                }
            }
            catch { /* Ignore issues */ }

            return null;
        }

        private void OnClosed(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Resolves the focused details object back to a row handle through the data controller,
        /// for the row checks in ValidateGetObject.
        /// </summary>
        private int GetObjectsGridCurrentRow()
        {
                var currentRow = gridChangeSetDetailsView.GetFocusedRow();

                var currentRowHandle = gridChangeSetDetailsView.DataController.FindRowByRowValue(currentRow, -1);

                return currentRowHandle;
        }

        /// <summary>
        /// Applies the single script shown on the repository side of the diff. The changeset folder
        /// is still fetched for the focused version because ApplyToDatabase passes it to the
        /// scripter and to static data generation. On success the diff is recomputed.
        /// </summary>
        private void OnGetButtonClicked(object sender, EventArgs e)
        {
            if (!ValidateGetObject(out var curr))
            {
                return;
            }
            
            var form = IsProjectHistory ? "ProjectHistory" : "ObjectHistory";
            var getChangesSensor = new FeatureSensor($"Forms.{form}", "GetChangeSetFromRepo");
            Initializer.Start("Getting history...");

            var scriptsFolder = SourceControlDriver.Driver(DatabaseLinkInfo.SourceControlConnectionInfo)
                .InvokeSafe(sc => sc.GetChangesetById(curr.Version));

            Initializer.Stop();

            // m_tmpScriptPath comes from the last UpdateMergeDiffTool run; when it is empty, the
            // empty array makes ApplyToDatabase show nothing to sync.
            var getSucceeded = ApplyToDatabase(
                string.IsNullOrEmpty(m_tmpScriptPath) ? new string[0] : new[] { m_tmpScriptPath }, scriptsFolder);

            if (getSucceeded)
            {
                RefreshMergeDiffTool();
            }

            AddStatusDataToSensor(getSucceeded, getChangesSensor);
            getChangesSensor.Dispose();
        }

        /// <summary>
        /// Checks, in order: a details row and a version are focused; the focused details object
        /// maps to a real row that is not the filter row; the diff tool found differences. Each
        /// failure shows its own message and returns false. currentVersionForDetails is null unless
        /// the version check passed.
        /// </summary>
        private bool ValidateGetObject(out Changeset currentVersionForDetails)
        {
            currentVersionForDetails = null;

            if (!(gridChangeSetDetailsView.GetFocusedRow() is ChangesetDetails))
            {
                MetroMessage.Info(this, GUIStrings.NOTHING_TO_SYNC);

                return false;
            }

            currentVersionForDetails = HistoryView.GetFocusedRow() as Changeset;

            if (currentVersionForDetails == null)
            {
                MetroMessage.Info(this, GUIStrings.PLEASE_SELECT_VERSION_BEFORE_GET_IT);

                return false;
            }

            int currentRowHandle = GetObjectsGridCurrentRow();

            if (gridChangeSetDetailsView.GetRow(currentRowHandle) == null || gridChangeSetDetailsView.IsFilterRow(currentRowHandle))
            {
                MetroMessage.Info(this, GUIStrings.SELECT_OBJECT_TO_GET_VERSION);
                return false;
            }

            if (mergeDiffTool1.MergedSessionUI1.NoDifferences) 
            {
                MetroMessage.Info(this, GUIStrings.NOTHING_TO_SYNC);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Project mode only, since SetLayout hides this item for objects. Applies the .sql files
        /// (extension compared case-insensitively) returned for the downloaded changeset folder, in
        /// folder mode.
        /// </summary>
        private void OnGetChangesetButtonClicked(object sender, ItemClickEventArgs e)
        {
            var focusedVersion = HistoryView.GetFocusedRow();

            if (!(focusedVersion is Changeset currentVersion))
            {
                MetroMessage.Info(this, GUIStrings.PLEASE_SELECT_VERSION_BEFORE_GET_IT);

                return;
            }

            var objectObject = gridChangeSetDetailsView.GetFocusedRow();

            if (!(objectObject is ChangesetDetails))
            {
                MetroMessage.Info(this, GUIStrings.NOTHING_TO_SYNC);

                return;
            }

            Initializer.Start("Getting history...");

            var scriptsFolder = SourceControlDriver.Driver(DatabaseLinkInfo.SourceControlConnectionInfo)
                .InvokeSafe(sc => sc.GetChangesetById(currentVersion.Version));

            var scripts = IO.GetAllFiles(scriptsFolder).Where(f => Path.GetExtension(f)
                .Equals(".sql", StringComparison.InvariantCultureIgnoreCase)).ToList();

            var getChangeSetSensor = InitGetChangeSetSensor(scripts);
            Initializer.Stop();

            var getSucceeded = ApplyToDatabase(scripts, scriptsFolder, true);

            if (getSucceeded)
            {
                RefreshMergeDiffTool();
            }

            AddStatusDataToSensor(getSucceeded, getChangeSetSensor);
            getChangeSetSensor.Dispose();
        }

        /// <summary>
        /// Copies the repository script, with overwrite, to the path built from TempFolder, "SC"
        /// and repoPath and passed through GetDenormalizedPath. Returns that path, or null when
        /// IO.Copy reports failure.
        /// </summary>
        private static string PrepareScript(string repoPath, string path)
        {
            var tmpPath = IO.GetDenormalizedPath(Path.Combine(FileUtility.TempFolder, "SC", repoPath));

            return IO.Copy(path, tmpPath, true) ? tmpPath : null;
        }

        /// <summary>
        /// Any property change on the innermost view model rebuilds the version combo from its
        /// ComboBoxEditSource.
        /// </summary>
        private void RefreshCombo(object sender, PropertyChangedEventArgs e)
        {
            if (sender is ChangesetsByObjectViewModel viewModel)
            {
                RefreshComboItems(viewModel.ComboBoxEditSource);
            }
        }

        /// <summary>
        /// The DATABASE_VERSION string is always added first and selected, so after every rebuild
        /// the left side of the diff defaults back to the live database.
        /// </summary>
        private void RefreshComboItems(List<ChangesetsAsSource> versions)
        {
            cmbSouce.Properties.Items.Clear();

            cmbSouce.Properties.Items.Add(GUIStrings.DATABASE_VERSION);
            cmbSouce.Properties.Items.AddRange(versions); 
            cmbSouce.SelectedItem = GUIStrings.DATABASE_VERSION;
        }

        /// <summary>
        /// Recomputes the diff with the combo's current choice; a string entry casts to null, which
        /// means the live database.
        /// </summary>
        private void RefreshMergeDiffTool()
        {
            var form = IsProjectHistory ? "ProjectHistory" : "ObjectHistory";
            var refreshDiffFilesSensor = new FeatureSensor($"Forms.{form}", "RefreshScriptsInDiffToolsControl");

            UpdateMergeDiffTool(cmbSouce.SelectedItem as ChangesetsAsSource);
            refreshDiffFilesSensor.Dispose();
        }

        /// <summary>
        /// ViewModel must exist before the binding helpers run. It is built from the link and, in
        /// object mode, the object's relative path; in project mode that path is null.
        /// </summary>
        private void SetBindings()
        {
            ViewModel = new ChangeSetsViewModel(DatabaseLinkInfo, ObjectInfo?.RelativePath);
            SetChangeSetsBindings();
            SetDetailsBinding();
            SetComboBinding();
        }

        /// <summary>
        /// Two-way link between the versions grid and ViewModel.Child.SelectedVersionNumber. Focus
        /// changes write the row's version, and a version set in the view model moves focus to its
        /// row. FocusedRowChanged also refreshes the diff directly.
        /// </summary>
        private void SetChangeSetsBindings()
        {
            var changesFluent = ViewModel.FluentApi(components);

            changesFluent
                .SetBinding(HistoryView.GridControl, c => c.DataSource, vm => vm.Changesets);
            changesFluent
                .WithEvent<ColumnView, FocusedRowObjectChangedEventArgs>(HistoryView, "FocusedRowObjectChanged")
                .SetBinding(x => x.Child.SelectedVersionNumber, args => ConvertRowHandlerToVersion(args.FocusedRowHandle),
                    (gridView, entity) => { HistoryView.FocusedRowHandle = ConvertVersionToRowHandler(entity); });

            HistoryView.FocusedRowChanged += OnDetailsSelectionChanged;
        }

        /// <summary>
        /// ViewModel holds the changesets, Child the details of the selected version, and
        /// Child.Child the state for the selected object path, whose changes rebuild the combo.
        /// </summary>
        private void SetComboBinding()
        {
            ViewModel.Child.Child.PropertyChanged += RefreshCombo;
        }

        /// <summary>
        /// The details grid shows ViewModel.Child.ChangeSetDetails. Focus writes the row's Path to
        /// the selected relative path in one direction only, since the reverse handler is empty.
        /// Focus changes refresh the diff, and a new data source triggers OnDetailsChanged.
        /// </summary>
        private void SetDetailsBinding()
        {
            var detailsFluent = ViewModel.Child.FluentApi(components);

            detailsFluent
                .SetBinding(gridChangeSetDetails, c => c.DataSource, vm => vm.ChangeSetDetails);
            detailsFluent
                .WithEvent<ColumnView, FocusedRowObjectChangedEventArgs>(gridChangeSetDetailsView, "FocusedRowObjectChanged")
                .SetBinding(x => x.Child.SelectedRelativePath,
                    args => FocusedRowHandlerToPath(args.FocusedRowHandle), (gridView, entity) => { });

            gridChangeSetDetailsView.FocusedRowChanged += OnDetailsSelectionChanged;
            gridChangeSetDetails.DataSourceChanged += OnDetailsChanged;
        }

        /// <summary>
        /// Object mode only: after the details are refilled, refocuses the row whose Path is the
        /// object's relative path. Nothing happens when that row is missing, is not a data row or
        /// is already focused.
        /// </summary>
        private void OnDetailsChanged(object sender, EventArgs e)
        {
            if (IsProjectHistory)
            {
                return;
            }

            var invalidRowHandle = GetDataOrInvalidRowHandle(GetCurrentRowHandle());

            if (!gridChangeSetDetailsView.IsDataRow(invalidRowHandle)
                || gridChangeSetDetailsView.FocusedRowHandle == invalidRowHandle)
            {
                return;
            }

            SetFocusOnSelectedObject(invalidRowHandle);
        }

        /// <summary>
        /// Detaches the focus handlers so that moving focus here neither recomputes the diff nor is
        /// vetoed by OnLeavingRow, whose last clicked row may forbid leaving. ForceInitialize
        /// readies the view for the new data source before it focuses and scrolls to the row.
        /// </summary>
        private void SetFocusOnSelectedObject(int rowHandle)
        {
            DisableFocusedRowEvents();

            gridChangeSetDetails.ForceInitialize();
            gridChangeSetDetailsView.FocusedRowHandle = rowHandle;
            gridChangeSetDetailsView.TopRowIndex = rowHandle;

            EnableFocusedRowEvents();
        }

        private void DisableFocusedRowEvents()
        {
            gridChangeSetDetailsView.FocusedRowChanged -= OnDetailsSelectionChanged;
            gridChangeSetDetailsView.BeforeLeaveRow -= OnLeavingRow;
        }

        /// <summary>
        /// Also re-adds BeforeLeaveRow, which fits because only object mode reaches
        /// SetFocusOnSelectedObject.
        /// </summary>
        private void EnableFocusedRowEvents()
        {
            gridChangeSetDetailsView.FocusedRowChanged += OnDetailsSelectionChanged;
            gridChangeSetDetailsView.BeforeLeaveRow += OnLeavingRow;
        }

        private void OnDetailsSelectionChanged(object sender, FocusedRowChangedEventArgs e)
        {
            UpdateMergeDiffTool();
        }

        /// <summary>
        /// Project mode keeps free navigation in the details grid; object mode records clicked rows
        /// and restricts leaving the focused row.
        /// </summary>
        private void SetEvents()
        {
            if (IsProjectHistory)
            {
                return;
            }

            gridChangeSetDetailsView.BeforeLeaveRow += OnLeavingRow;
            gridChangeSetDetailsView.MouseDown += OnMouseDown;
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            var hitInfo = gridChangeSetDetailsView.CalcHitInfo(new Point(e.X, e.Y));

            if (hitInfo.InDataRow)
            {
                RowHandleClicked = hitInfo.RowHandle;
            }
        }

        /// <summary>
        /// The row last clicked with the mouse decides: focus may move only when that row is the
        /// object's own row or one of its static data rows. Keyboard moves keep the last clicked
        /// handle, so they get the same verdict.
        /// </summary>
        private void OnLeavingRow(object sender, RowAllowEventArgs e)
        {
            e.Allow = IsStaticDataDetailsRow(RowHandleClicked) || IsSelectedObject(RowHandleClicked);
        }

        /// <summary>
        /// True only when the row's Path equals ObjectInfo.RelativePath exactly; a null row gives
        /// false.
        /// </summary>
        private bool IsSelectedObject(int rowHandleClicked)
        {
            return (gridChangeSetDetailsView.GetRow(rowHandleClicked) as ChangesetDetails)?.Path.Equals(ObjectInfo.RelativePath) == true;
        }

        /// <summary>
        /// Compares file names without extension. A StaticData row matches when its name contains
        /// the object's name: object "dbo.Colors.sql" matches a row ending in "dbo.Colors.sql", and
        /// also names such as "dbo.ColorsOld". A missing row, an empty name or an exception gives
        /// false.
        /// </summary>
        private bool IsStaticDataDetailsRow(int rowHandle)
        {
            var curr = gridChangeSetDetailsView.GetRow(rowHandle) as ChangesetDetails;

            try
            {
                var objectInfoFile = Path.GetFileNameWithoutExtension(ObjectInfo.RelativePath);
                var currFile = Path.GetFileNameWithoutExtension(curr?.Path);

                if (string.IsNullOrEmpty(objectInfoFile) ||  string.IsNullOrEmpty(currFile))
                {
                    return false;
                }

                return curr.Type == "StaticData" && currFile.Contains(objectInfoFile);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// int.MinValue is DevExpress's invalid row handle, which IsDataRow rejects in
        /// OnDetailsChanged.
        /// </summary>
        private int GetDataOrInvalidRowHandle(int rowHandle)
        {
            if (gridChangeSetDetailsView.IsDataRow(rowHandle))
            {
                return rowHandle;
            }

            return int.MinValue;
        }

        /// <summary>
        /// Finds the details row whose Path is the object's relative path through the Search
        /// helper. Object mode only, since ObjectInfo is null in project mode.
        /// </summary>
        private int GetCurrentRowHandle() =>
                gridChangeSetDetailsView.Search<ChangesetDetails>(s => s.Path, ObjectInfo.RelativePath);

        /// <summary>
        /// Project mode shows the formatted repository and project path in the status bar; object
        /// mode shows the object's name with its type icon.
        /// </summary>
        private void SetLabelsAndTitles()
        {
            if (IsProjectHistory)
            {
                Text = SelsaRen.SourceControl.Presentation.Properties.GUIStrings.PROJECT_HISTORY;

                axStatusBar.AddLabelItem(HistoryHelper.FormatRepo(DatabaseLinkInfo.SourceControlConnectionInfo.RepositoryPath, DatabaseLinkInfo.SourceControlConnectionInfo.RelativeProjectPath), SelsaRen.Common.UI.Icons.Project.Small(), GUIStrings.REPO_PATH);
            }
            else
            {
                Text = GUIStrings.VIEW_HISTORY_SINGLE_TEXT;
                axStatusBar.AddLabelItem(ObjectInfo.Name, UIHelper.Instance.GetTypeImage(ObjectInfo.Type),
                    GUIStrings.OBJECT_NAME);
            }
        }

        /// <summary>
        /// Object mode hides Get changeset, leaving only Get, which applies the diffed object.
        /// </summary>
        private void SetLayout()
        {
            this.mergeDiffTool1.RemoveBordersFromNextPrev();
            this.mergeDiffTool1.ShowSeparator(false);

            if (!IsProjectHistory)
            {
                btnGetChangesetItem.Visibility = BarItemVisibility.Never;
            }
        }

        /// <summary>
        /// The database script goes on the left and the repository script on the right; the
        /// captions get " (Database)" and " (Repository)" suffixes. Failures are logged and
        /// rethrown to UpdateMergeDiffTool, which shows them.
        /// </summary>
        private void ShowDifferencesInDiffTool(string dbScriptFile, string repoScriptFile, string leftHeader, string rightHeader)
        {
            try
            {
                this.mergeDiffTool1.CompareScripts(dbScriptFile, repoScriptFile, false, true);

                this.mergeDiffTool1.SetCaption(leftHeader + " (Database)", rightHeader + " (Repository)");
            }
            catch (Exception ex)
            {
                Domain.AddinLogger.Instance.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// Recomputes the diff for the selected version and object. The left side is the live
        /// database object scripted by Scripter when databaseItem is null, or that changeset's
        /// script otherwise; the right side is the selected version's repository script.
        /// m_tmpScriptPath is set only after the diff completes, so Get never applies a script from
        /// an earlier selection. Errors are logged and shown, not thrown, and Initializer is
        /// stopped on every path.
        /// </summary>
        private void UpdateMergeDiffTool(ChangesetsAsSource databaseItem = null)
        {
            try
            {
                m_tmpScriptPath = null;
                var getObjectSensor = new FeatureSensor("Repository", "GetObjectScript");
                var repoVersion = GetSelectedVersion();

                // No selected version, for example when the versions grid is empty, leaves nothing
                // to compare.
                if (string.IsNullOrEmpty(repoVersion))
                {
                    Initializer.Stop();
                    return;
                }

                var repoPath = GetRelativePathForSelectedObject();

                var repoScriptFile = SourceControlDriver.Driver(ConnectionInfo)
                    .InvokeSafe(sc => sc.GetObjectScript(repoVersion, repoPath));

                var dbScriptFile = databaseItem == null
                ? Scripter.ScriptDbObject(repoPath, DatabaseLinkInfo, ConnectionString)
                : SourceControlDriver.Driver(ConnectionInfo)
                    .InvokeSafe(sc => sc.GetObjectScript(databaseItem.Version, databaseItem.Path));

                // With an empty left script, the diff is shown without headers. The sensor is
                // skipped, and the temp copy is made from the repository script.
                if (string.IsNullOrEmpty(dbScriptFile))
                {
                    ShowDifferencesInDiffTool(dbScriptFile, repoScriptFile, string.Empty, string.Empty);
                    m_tmpScriptPath = PrepareScript(repoPath, repoScriptFile);

                    return;
                }

                AddStatusToGetObjectScriptSensor(repoScriptFile, getObjectSensor);

                var (left, right) = FormatHeaders(databaseItem, repoVersion, repoPath);

                ShowDifferencesInDiffTool(dbScriptFile, repoScriptFile, left, right);

                m_tmpScriptPath = PrepareScript(repoPath, repoScriptFile);
            }
            catch (Exception ex)
            {
                Domain.AddinLogger.Instance.Exception(ex);
                MetroMessage.Exception(this, ex);
            }
            finally
            {
                Initializer.Stop();
            }
        }

        /// <summary>
        /// Example: with databaseItem null and repoVersion "42", the headers are "Database version
        /// P" and "Changeset 42 P", where P is repoPath after StripProjectAndExtension. With a
        /// databaseItem of version "40", the left header becomes "Changeset 40" followed by that
        /// item's stripped path.
        /// </summary>
        private static (string, string) FormatHeaders(ChangesetsAsSource databaseItem, string repoVersion, string repoPath)
        {
            var left = databaseItem == null ? $"Database version {repoPath.StripProjectAndExtension()}" :
                $"Changeset {databaseItem.Version} {databaseItem.Path.StripProjectAndExtension()}";
            var right = $"Changeset {repoVersion} {repoPath.StripProjectAndExtension()}";

            return (left, right);
        }

        /// <summary>
        /// Records the click for the current mode, then opens the history help topic.
        /// </summary>
        private void ViewAllHistoryFormHelpButtonClicked(object sender, CancelEventArgs e)
        {
            string activeForm = IsProjectHistory ? "ProjectHistory" : "ObjectHistory";
            Telemetry.Instance.FeatureClick($"Forms.{activeForm}", "HelpButtonClicked");

            Help.ShowHelp(this, GUIStrings.HELP_HISTORY);
        }

        /// <summary>
        /// Gives the narrow Action column a text tooltip. Only RowCell hits on data rows of
        /// colAction qualify, and the text is the cell's Status value; any other position leaves
        /// e.Info unchanged.
        /// </summary>
        private void ToolTipController1_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl != gridChangeSetDetails)
            {
                return;
            }

            ToolTipControlInfo info = null;

            if (!(gridChangeSetDetails.GetViewAt(e.ControlMousePosition) is GridView view))
            {
                return;
            }

            var hitInfo = view.CalcHitInfo(e.ControlMousePosition);

            if (hitInfo.HitTest == GridHitTest.RowCell)
            {
                if (!hitInfo.InDataRow || hitInfo.Column.Name != "colAction")
                {
                    return;
                }

                var rowSummary = gridChangeSetDetailsView.GetRowCellValue(hitInfo.RowHandle, hitInfo.Column).ToString();
                info = new ToolTipControlInfo(hitInfo.Column, rowSummary);
            }

            if (info != null)
            {
                e.Info = info;
            }
        }

        /// <summary>
        /// Draws the placeholder text centered over the whole empty area when the view has no rows;
        /// a sender that is not a GridView is treated as empty.
        /// </summary>
        private void gridChangeSetDetailsView_CustomDrawEmptyForeground(object sender, CustomDrawEventArgs e)
        {
            if (sender is GridView view && view.RowCount != 0)
            {
                return;
            }

            var format = new StringFormat
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center
            };

            e.Graphics.DrawString(GUIStrings.NO_ITEMS_EXIST_IN_THIS_VIEW, e.Appearance.Font, SystemBrushes.ControlDark,
                new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height), format);
        }
    }
}
