/*
 * Runs a branch merge for a linked database: it checks that the driver supports merging, fetches
 * the latest changes, and opens a MergeForm listing the branches. When that form raises its merge
 * event, the target branch is mapped into a temporary app-data folder and the target driver merges
 * the chosen source branch and version into it. A clean merge is pushed. On conflicts, the source
 * branch is mapped into a sibling folder and a modal ResolveConflictsForm opens; its commit event
 * writes the chosen resolutions into the target copy and commits them. Branch names, folders and
 * the target connection are shared through instance state, so MergeInvoke must run before any of
 * the form handlers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.NewImplementation;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Extensions;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Forms.Initializer;
using SelsaRen.Common.SourceControl;
using SelsaRen.SourceControl.Domain;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Presentation.Database;
using SelsaRen.SourceControl.Presentation.Properties;
using SelsaRen.SourceControl.Presentation.ResolveConflicts;

namespace SelsaRen.SourceControl.Presentation.Branches
{
    using ResolveConflictsForm = SelsaRen.SourceControlUI.UI.Forms.ResolveConflictsForm;
    using ResolveConflictObject = SelsaRen.SourceControlUI.ResolveConflictObject;
    using DedicatedModelConflictActionType = SelsaRen.SourceControlUI.DedicatedModelConflictActionType;
    using CreateBranchValidationEventArgs = SelsaRen.SourceControlUI.UI.Forms.CreateBranchValidationEventArgs;

    /// <summary>
    /// One instance holds one merge session, and the form event handlers read its state. Mapping
    /// the target sets TargetConnectionInfo and TargetFolder, which the later merge, conflict view
    /// and commit rely on.
    /// </summary>
    public class MergeBranchesFunctionality
    {
        /// <summary>
        /// Holds the branch picked in MergeForm; it is empty until MergeBranchOnExec reads the
        /// form.
        /// </summary>
        private string SourceBranch { get; set; } = string.Empty;
        /// <summary>
        /// Set only by MapSourceRepository, which runs only when the merge reports conflicts.
        /// </summary>
        private string SourceFolder { get; set; } = string.Empty;
        private string TargetBranch { get; set; } = string.Empty;
        /// <summary>
        /// Set by MapTargetRepository from the LocalRootPath of the target connection.
        /// </summary>
        private string TargetFolder { get; set; } = string.Empty;

        /// <summary>
        /// Assigned in MergeInvoke; every later member dereferences it.
        /// </summary>
        private LinkDatabaseInfo m_dbInfo;

        /// <summary>
        /// Connection to the database's own working copy, used only to get the latest changes and
        /// to list branches.
        /// </summary>
        private ISourceControlImplementor Implementor { get; set; }
        /// <summary>
        /// Points at the merging\target copy; the merge, push and commit all go through this
        /// connection.
        /// </summary>
        private SourceControlConnectionInfo TargetConnectionInfo { get; set; }
        private SourceControlConnectionInfo ConnectionInfo => m_dbInfo.SourceControlConnectionInfo;

        /// <summary>
        /// Parent of the merging\source and merging\target folders; it is wiped before and after
        /// each merge attempt.
        /// </summary>
        private static string MergeFolder => Path.Combine(FileUtility.ApplicationAppDataFolder, "merging");

        /// <summary>
        /// The version picked in MergeForm, passed to MergeBranch as the point to merge from.
        /// </summary>
        private string Version { get; set; }

        /// <summary>
        /// Builds one grid row per conflicted path, parsing schema and name from the path minus its
        /// first segment and the object type from the full path.
        /// </summary>
        public static List<ResolveConflictObject> FillConflictPageDatasource(IEnumerable<string> conflictFiles)
        {
            var resolveConflictObjects = new List<ResolveConflictObject>();
            foreach (var file in conflictFiles)
            {
                // remove project part from path

                var newStartIndex = file.IndexOf("/", StringComparison.Ordinal);
                // Everything up to and including the first "/" is dropped, so "proj/dbo/T.sql" is
                // parsed as "dbo/T.sql". With no "/", IndexOf gives -1 and the whole path is kept.
                Domain.Common.IO.GetObjectFromPath(file.Substring(newStartIndex + 1), out var type, out var name, out var schema);
                SqlObjNameHelper.ReturnSchemaTypeAndNameFromPath(file, out var objType, out var sch, out var fileName);

                // Every row starts in the Conflict state; the user changes it in the form to
                // choose a resolution.
                var conflictObject = new ResolveConflictObject(file, schema, name, objType, DedicatedModelConflictActionType.Conflict);
                resolveConflictObjects.Add(conflictObject);
            }
            return resolveConflictObjects;
        }

        public void MergeInvoke(LinkDatabaseInfo databaseInfo)
        {
            try
            {
                m_dbInfo = databaseInfo;

                // Working-folder connections do not support the extra commands, so the user is
                // told and no form opens.
                if (!SourceControlDriver.Driver(m_dbInfo.SourceControlConnectionInfo).AdditionalSCCommandsSupported)
                {
                    MetroMessage.Info(PresentationLayer.MainWindow, GUIStrings.MERGE_BRANCH_NOT_IMPLEMENTED_FOR_WORKING_FOLDER);

                    return;
                }

                // InvokeSafe wraps the capability query; a false answer sends the user to the
                // repository to merge there.
                if (!SourceControlDriver.Driver(m_dbInfo.SourceControlConnectionInfo).InvokeSafe(implementor => implementor.SupportsMergeBranches()))
                {
                    MetroMessage.Info(PresentationLayer.MainWindow, GUIStrings.TO_MERGE_BRANCHES_GO_TO_SC_REPO);

                    return;
                }

                // From here on, unhandled exceptions anywhere in the app domain are logged through
                // CurrentDomainUnhandledException.
                AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;

                Implementor = SourceControlDriver.Driver(ConnectionInfo);

                InitAndOpenMergeForm();
            }
            catch (Exception ex)
            {
                // Any failure while opening is logged and its message shown, so it never escapes
                // to the caller.
                AddinLogger.Instance.Exception(ex);

                MetroMessage.Warning(PresentationLayer.MainWindow, ex.Message);
            }
        }

        /// <summary>
        /// Handles CommitMerge from the conflict form. Resolutions are written into the target copy
        /// before committing, because CommitAfterMerge commits the files as they stand in that
        /// copy.
        /// </summary>
        private void ConflictResolveCommitMerge(object sender, List<ResolveConflictObject> conflicts)
        {
            var sensor = new FeatureSensor("ObjectExplorer.MergeBranch", "Merge");
            // The sender may not be a ResolveConflictsForm; the cast then gives null, and
            // ManualResolveConflicts and the OK branch both allow for that.
            var resolveConflictsForm = sender as ResolveConflictsForm;

            // first manual resolve conflicts
            var commitObjects = ManualResolveConflicts(conflicts, resolveConflictsForm);

            // commit
            if (SourceControlDriver.Driver(TargetConnectionInfo).InvokeSafe(sc => sc.CommitAfterMerge(commitObjects, "Branches merged")))
            {
                MetroMessage.Info(resolveConflictsForm, GUIStrings.MERGE_WAS_SUCCESSFUL);

                // Setting DialogResult closes the modal conflict form. On failure it is left open
                // so the user can retry.
                if (resolveConflictsForm != null)
                    resolveConflictsForm.DialogResult = DialogResult.OK;

                sensor.AddData(new Dictionary<string, string> {{"Status", "Success"}});
                // The sensor is disposed on both paths after its Status entry is recorded.
                sensor.Dispose();
            }
            else
            {
                MetroMessage.Info(PresentationLayer.MainWindow, GUIStrings.BRANCHES_NOT_MERGED);

                sensor.AddData(new Dictionary<string, string> {{"Status", "Fail"}});
                sensor.Dispose();
            }
        }

        /// <summary>
        /// Starts from Clone of the database's connection info and overrides only the local root
        /// and the branch. This lets one repository be mapped into different folders on different
        /// branches.
        /// </summary>
        private SourceControlConnectionInfo CreateScConnectionInfo(string branch, string localRootPath)
        {
            var connectionInfo = m_dbInfo.SourceControlConnectionInfo.Clone();
            connectionInfo.LocalRootPath = localRootPath;
            connectionInfo.ActiveBranch = branch;

            return connectionInfo;
        }

        private void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            AddinLogger.Instance.Exception((Exception) e.ExceptionObject);
        }

        private string GetObjectScriptFromPath(string path)
        {
            // Empty is the fallback when the read fails, so the compare view shows blank text
            // instead of throwing.
            var script = string.Empty;
            try
            {
                script = Domain.Common.IO.ReadFile(path);
            }
            catch (Exception e)
            {
                AddinLogger.Instance.Exception(e);
            }
            return script;
        }

        /// <summary>
        /// Turns a repository-relative path into matching paths under the source and target copies.
        /// For example, "/proj/dbo/T.sql" becomes SourceFolder\proj\dbo\T.sql and
        /// TargetFolder\proj\dbo\T.sql.
        /// </summary>
        private void GetScriptsPaths(string relativePath, out string targetScriptPath, out string sourceScriptPath)
        {
            // remove leading '\' or '/' if exists

            if (relativePath.StartsWith(@"\") || relativePath.StartsWith("/"))
                relativePath = relativePath.Remove(0, 1);

            if (relativePath.Contains("/"))
            {
                var targetPath = relativePath.Replace("/", @"\");
                sourceScriptPath = Path.Combine(SourceFolder, targetPath);
                targetScriptPath = Path.Combine(TargetFolder, targetPath);
            }
            else
            {
                sourceScriptPath = Path.Combine(SourceFolder, relativePath);
                targetScriptPath = Path.Combine(TargetFolder, relativePath);
            }
        }

        private string GetTempPathInAppData(string pathPart)
        {
            return Path.Combine(FileUtility.ApplicationAppDataFolder, pathPart);
        }

        private void InitAndOpenMergeForm()
        {
            // The progress window stays up through get-latest and branch listing, and is stopped
            // on both exit paths.
            Initializer.Start("Initializing...\t\t\t\t");
            // If get-latest fails, the merge form is never shown.
            if (!Implementor.InvokeSafe(sc => sc.GetLatest(true)))
            {
                Initializer.Stop();
                return;
            }

            using (var frm = new MergeForm(Implementor.InvokeSafe(sc => sc.GetAllBranches(false)).ToList()))
            {
                // Handlers are attached before ShowDialog because the form raises these events
                // only while it is modal.
                frm.OnMergeBranch += MergeBranchOnExec;
                frm.OnValidationFail += MergeForm_onValidationFail;
                frm.SourceWasChanged += MergeFormSourceWasChanged;
                Initializer.Stop();
                frm.ShowDialog();
            }
        }

        private void LoadResolveConflictsOptions(ResolveConflictsForm rcf)
        {
            // Copies the Action Center display settings so the compare view matches the user's
            // options.
            rcf.ShowDiffsOnly = NewApplicationOptions.Instance.ActionCenter.ShowDifferentRowsOnly;
            rcf.ShowDiffAs = NewApplicationOptions.Instance.ActionCenter.ShowDifferencesAs.ToString();
        }

        /// <summary>
        /// Applies each conflict's chosen status to the files in the target copy and returns one
        /// commit entry per conflict. The Conflict and KeepTarget cases leave the target file
        /// unchanged, but every conflict is still added as a Modify entry.
        /// </summary>
        private List<CommitObject> ManualResolveConflicts(IEnumerable<ResolveConflictObject> conflicts, ResolveConflictsForm rcf)
        {
            var commitObjects = new List<CommitObject>();
            // Entity paths are relative to the project folder, so this segment is inserted between
            // each working-copy root and the entity.
            var folder = m_dbInfo.SourceControlConnectionInfo.RelativeProjectPath;
            foreach (var conflictObject in conflicts)
            {
                switch (conflictObject.Status)
                {
                    case DedicatedModelConflictActionType.TakeSource:
                        // Forward slashes are replaced so that the combined path uses Windows
                        // separators throughout. The final true allows the target file to be
                        // overwritten.
                        Domain.Common.IO.CopyFile(Path.Combine(SourceFolder, folder, conflictObject.Entity).Replace("/", "\\"),
                            Path.Combine(TargetFolder, folder, conflictObject.Entity).Replace("/", "\\"), true);

                        rcf?.ChangeObjectDataAfterMerge();

                        break;
                    case DedicatedModelConflictActionType.Merged:
                        // The resolved script goes to a single shared temp file, so it is copied
                        // out before the next conflict overwrites it.
                        var sourcePath = WriteResolvedConflictScript(conflictObject, true);

                        // The split is at the first "/", despite the variable's name.
                        // "dbo/Tables/T.sql" gives the directory "dbo" and the file name
                        // "Tables/T.sql", which recombine to the same relative path.
                        var lastIndexOfSlash = conflictObject.Entity.IndexOf("/", StringComparison.Ordinal);
                        var fileName = conflictObject.Entity.Substring(lastIndexOfSlash + 1);
                        var path = conflictObject.Entity.Substring(0, lastIndexOfSlash);

                        var directoryPath = Path.Combine(TargetFolder, folder, path);

                        // The temp file is removed only after a successful copy.
                        if (IOHelper.CopyFile(sourcePath, Path.Combine(directoryPath, fileName), true))
                        {
                            if (File.Exists(sourcePath))
                                File.Delete(sourcePath);
                        }

                        break;
                    case DedicatedModelConflictActionType.Conflict:
                        break;
                    case DedicatedModelConflictActionType.KeepTarget:
                        break;
                }

                // Path and RelativePath together locate the file inside the target working copy
                // for CommitAfterMerge.
                commitObjects.Add(new CommitObject
                {
                    CommitChangeType = CommitChangeType.Modify,
                    Path = TargetFolder,
                    RelativePath = conflictObject.Entity
                });
            }

            return commitObjects;
        }

        private void MapSourceRepository()
        {
            // SourceFolder is set before mapping, because CreateScConnectionInfo reads the path
            // passed here.
            SourceFolder = GetTempPathInAppData(@"merging\source");

            var connectionInfo = CreateScConnectionInfo(SourceBranch, SourceFolder);

            SourceControlDriver.Driver(connectionInfo).InvokeSafe(sc => sc.MapRepository());
        }

        private void MapTargetRepository()
        {
            // TargetFolder and TargetBranch are read back from the connection object, so later
            // code uses exactly what the driver was given.
            TargetConnectionInfo = CreateScConnectionInfo(TargetBranch, GetTempPathInAppData(@"merging\target"));
            TargetFolder = TargetConnectionInfo.LocalRootPath;
            TargetBranch = TargetConnectionInfo.ActiveBranch;

            SourceControlDriver.Driver(TargetConnectionInfo).InvokeSafe(sc => sc.MapRepository());
        }

        /// <summary>
        /// Handles OnMergeBranch. It wipes the merging folder, maps the target, and merges the
        /// source into it. The outcome is then a push, the conflict dialog, or a failure message.
        /// </summary>
        private void MergeBranchOnExec(object sender, EventArgs e)
        {
            try
            {
                var mergeForm = sender as MergeForm;

                if (mergeForm == null)
                    return;

                Initializer.Start("Initializing...\t\t\t\t\t\t");

                SourceBranch = mergeForm.Source;
                TargetBranch = mergeForm.Target;
                Version = mergeForm.SelectedVersion;

                // Clearing leftovers from an earlier attempt lets mapping start in an empty
                // folder.
                IOHelper.DeleteDirectory(MergeFolder, true);

                Initializer.SetCaption("Mapping target branch...");

                MapTargetRepository();

                var sensor = new FeatureSensor("ObjectExplorer.MergeBranch", "Merge");

                // The merge runs in the target copy and pulls SourceBranch at Version into it.
                var mergeResult = SourceControlDriver.Driver(TargetConnectionInfo).InvokeSafe(sc => sc.MergeBranch(SourceBranch, Version, false));

                var conflictedFilesList = new List<string>();

                if (mergeResult.Status)
                {
                    Initializer.Stop();

                    // OK closes the merge form once the merge succeeds, whether or not anything
                    // changed.
                    mergeForm.DialogResult = DialogResult.OK;

                    // An up-to-date result pushes nothing and records no sensor data.
                    if (mergeResult.IsUpToDate)
                    {
                        MetroMessage.Info(PresentationLayer.MainWindow, GUIStrings.NOTHING_TO_MERGE);
                    }
                    else
                    {
                        MetroMessage.Info(PresentationLayer.MainWindow, GUIStrings.MERGE_WAS_SUCCESSFUL);
                        SourceControlDriver.Driver(TargetConnectionInfo).InvokeSafe(sc => sc.PushChanges());

                        sensor.AddData(new Dictionary<string, string> { { "Status", "Success" } });
                        sensor.Dispose();
                    }
                }
                else if (mergeResult.ConflictedFiles.Any())
                {
                    // Each conflict is identified by its Ancestor path, which the conflict grid
                    // and GetScriptsPaths later resolve against both copies.
                    conflictedFilesList.AddRange(mergeResult.ConflictedFiles.Select(c => c.Ancestor).ToList());

                    Initializer.SetCaption("Mapping source branch...");

                    // The source copy is needed only so the conflict view can show the source side
                    // of each file.
                    MapSourceRepository();

                    Initializer.SetCaption("Preparing found conflicts...");

                    // This call is modal, so the finally block below runs only after the conflict
                    // dialog closes; the working copies stay on disk while it is open.
                    ShowResolveConflicts(conflictedFilesList);
                }
                else
                {
                    MetroMessage.Warning(PresentationLayer.MainWindow, GUIStrings.BRANCHES_NOT_MERGED);
                    // None keeps the merge form open so the user can change the selection and try
                    // again.
                    mergeForm.DialogResult = DialogResult.None;

                    sensor.AddData(new Dictionary<string, string> { { "Status", "Fail" } });
                    sensor.Dispose();
                }

            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
            }
            finally
            {
                // Removes both working copies whatever the outcome, including after an exception.
                if (Directory.Exists(MergeFolder))
                {
                    IOHelper.DeleteDirectory(MergeFolder, true);
                }

                AddinLogger.Instance.Info("MergeBranch_onExec finished;");
                Initializer.Stop();
            }
        }

        /// <summary>
        /// Shows the validation message and, when the sender is the MergeForm, keeps it open by
        /// resetting DialogResult.
        /// </summary>
        private static void MergeForm_onValidationFail(object sender, EventArgs e)
        {
            if (!(e is CreateBranchValidationEventArgs args))
                return;

            MetroMessage.Info(PresentationLayer.MainWindow, args.Message);

            if (!(sender is MergeForm form))
                return;

            form.DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Fills the form's version picker from the changesets of the newly selected source branch,
        /// with 100 passed to GetChangesets.
        /// </summary>
        private void MergeFormSourceWasChanged(object sender, EventArgs e)
        {
            try
            {
                var mergeForm = sender as MergeForm;
                if (mergeForm == null)
                    return;

                // Only ActiveBranch is changed, so the query runs against the database's own local
                // root.
                var sourceConnectionInfo = m_dbInfo.SourceControlConnectionInfo.Clone();
                sourceConnectionInfo.ActiveBranch = mergeForm.Source;

                var commits = SourceControlDriver.Driver(sourceConnectionInfo).InvokeSafe(sc => sc.GetChangesets(100));
                mergeForm.SetVersion(commits);
            }
            catch (Exception exception)
            {
                AddinLogger.Instance.Exception(exception);
            }
        }

        private static void PrepareAndShowConflictPage(ResolveConflictsForm rcf, List<string> conflictFiles)
        {
            // Converts paths into rows and hands them to the form's grid.
            var resolveConflictObjects = FillConflictPageDatasource(conflictFiles);

            rcf.FillConflictPageDataSource(resolveConflictObjects);
        }

        private static void PrepareControlForLoadingData(ResolveConflictsForm rcf)
        {
            rcf.PrepareControlForLoadingData();
        }


        /// <summary>
        /// Handles grid selection. It loads the source and target scripts for the selected object
        /// into the compare view, with headers such as "dbo.T (feature)".
        /// </summary>
        private void ResolveConflictsGridDifferencesSelection(object sender, ResolveConflictObject resolveConflictObject, object dmi)
        {
            if (resolveConflictObject == null) return;
            var folder = m_dbInfo.SourceControlConnectionInfo.RelativeProjectPath;

            // The project folder is prefixed so the path matches how files sit inside each working
            // copy.
            GetScriptsPaths(folder + "/" + resolveConflictObject.Entity, out var targetScriptPath, out var sourceScriptPath);

            var sourceHeader = $"{resolveConflictObject.Schema}.{resolveConflictObject.Name} ({SourceBranch})";
            var targetHeader = $"{resolveConflictObject.Schema}.{resolveConflictObject.Name} ({TargetBranch})";

            // For a Merged row, the right side shows the user's resolved script instead of the
            // target file.
            if (resolveConflictObject.Status == DedicatedModelConflictActionType.Merged)
                targetScriptPath = WriteResolvedConflictScript(resolveConflictObject, true);

            if (!(sender is ResolveConflictsForm resolveConflictsForm))
                return;

            resolveConflictsForm.SetTextToCompare(GetObjectScriptFromPath(sourceScriptPath), GetObjectScriptFromPath(targetScriptPath), resolveConflictObject.ObjectType);
            resolveConflictsForm.SetHeaders(sourceHeader, targetHeader);
        }

        private void ResolveConflictsSubscribe(ResolveConflictsForm resolveConflictsForm)
        {
            try
            {
                // Dmi gets the database info before the form loads any data.
                resolveConflictsForm.Dmi = m_dbInfo;
                resolveConflictsForm.GridExDifferencesSelection += ResolveConflictsGridDifferencesSelection;
                resolveConflictsForm.CommitMerge += ConflictResolveCommitMerge;
            }
            catch (Exception e)
            {
                AddinLogger.Instance.Exception(e);
            }
        }

        private void ShowResolveConflicts(List<string> conflictFiles)
        {
            try
            {
                // Order matters: handlers are attached, the grid is prepared, and options are
                // loaded before rows are filled. Progress is stopped just before the modal dialog
                // opens.
                using (var rcf = new ResolveConflictsForm())
                {
                    ResolveConflictsSubscribe(rcf);
                    PrepareControlForLoadingData(rcf);

                    LoadResolveConflictsOptions(rcf);
                    PrepareAndShowConflictPage(rcf, conflictFiles);

                    Initializer.Stop();

                    rcf.ShowDialog();
                }
            }
            catch (Exception e)
            {
                AddinLogger.Instance.Exception(e);
            }
        }

        /// <summary>
        /// Writes the resolve script to a fixed temp file name. When the file already exists, clear
        /// deletes and rewrites it, and false returns the old file unchanged. Both calls here pass
        /// true, so each call replaces the previous content.
        /// </summary>
        private static string WriteResolvedConflictScript(ResolveConflictObject conflictObject, bool clear)
        {
            var filePath = FileUtility.GetTempPath("resolvedScript.sql");

            if (File.Exists(filePath))
            {
                if (clear)
                    File.Delete(filePath);
                else
                    return filePath;
            }

            Domain.Common.IO.WriteToFile(filePath, conflictObject.ResolveScript);

            return filePath;
        }
    }
}
