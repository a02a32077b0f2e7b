/*
 * Handles the action center's buttons and grid: it applies checked changes to source control and
 * the database, resolves conflicts, undoes database-side changes, refreshes, and switches the
 * direction of each checked difference. Apply runs in a fixed order: readiness and credential
 * checks, then committing, then building the static data and migration scripts, then applying to
 * the database, then updating the custom script and migration folders, and finally clearing
 * modified flags and refreshing. All handlers share CheckedObjectsForActionCenter,
 * LinkDatabaseInfo and the gridViewDifferences grid, which is both read and written. The static
 * data helpers generate a script file and read it back as text.
 */
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.Enums;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.NewImplementation;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Forms.Initializer;
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControl.Domain;
using SelsaRen.SourceControl.Domain.ActionCenter;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.Core;
using SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Service;
using SelsaRen.SourceControl.Domain.DatabaseLayer.SQLObject.Service;
using SelsaRen.SourceControl.Domain.Interface;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Domain.ProjectLayer.Framework.Service;
using SelsaRen.SourceControl.Presentation.Database;
using SelsaRen.SourceControl.Presentation.Database.UserFeedback.DbObjectNode;
using SelsaRen.SourceControl.Presentation.Database.UserFeedback.Service;
using SelsaRen.SourceControl.Presentation.MergeDiffTool;
using SelsaRen.SourceControl.Presentation.ObjectSyncForm;
using SelsaRen.SourceControl.Presentation.Properties;
using SelsaRen.SourceControl.Presentation.Service;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraRichEdit;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SelsaRen.SourceControl.Presentation.ActionCenter.View
{
    public partial class ActionCenter : XtraUserControl
    {
        /// <summary>
        /// Builds the static data sync script for checked static data entries whose action is
        /// CommitToDatabase or NoAction. It returns an empty string when there are none, so
        /// ApplyToDatabase always receives a string.
        /// </summary>
        private string ApplyStaticData()
        {
            // Only type, schema and name are carried into each SQLObject; the other
            // ActionCenterObject fields are dropped.
            var filteredStaticDataActions = CheckedObjectsForActionCenter
                .Where(o => o.Type == SqlObjClass.StaticData &&
                            (o.ActionType == ActionType.CommitToDatabase || o.ActionType == ActionType.NoAction))
                .Select(a => new SQLObject(a.Type, a.Schema, a.Name)).ToList();

            if (!filteredStaticDataActions.Any())
                return string.Empty;

            // StaticDataHandler writes the script to a file and returns its path, and the text is
            // then read back from that path.
            var staticDataScriptPath =
                StaticDataHandler.GenerateScript(LinkDatabaseInfo, filteredStaticDataActions);
            return IO.ReadFile(staticDataScriptPath);
        }

        /// <summary>
        /// Each later step depends on results from earlier ones: the commit result gates the folder
        /// update and flag reset, the migration list feeds both script steps, and isApplied gates
        /// the migrations folder update. Because the finally block runs on every exit, the comment
        /// box is cleared even when IsApplyProcessReady refuses or the credentials are invalid.
        /// </summary>
        private void BtnApplyClick(object sender, EventArgs eventArgs)
        {
            try
            {
                if (!IsApplyProcessReady())
                    return;

                Initializer.Start(GUIStrings.APPLYING);

                // Credentials are validated only when the driver reports SupportsProjectType;
                // otherwise apply continues without any credential check.
                if (SelsaRen.Common.SC.SourceControlDriver.Driver(LinkDatabaseInfo.SourceControlConnectionInfo)
                    .InvokeSafe(sc => sc.SupportsProjectType))
                {
                    if (!SelsaRen.Common.SC.SourceControlDriver.Driver(LinkDatabaseInfo.SourceControlConnectionInfo)
                        .InvokeSafe(sc => sc.AreCredentialsValid()))
                    {
                        // The progress indicator started above must be stopped here, because the
                        // early return skips the Stop call further down.
                        Initializer.Stop();
                        return;
                    }
                }

                ActionCenterEventHelper.CopyFilesToScFolder(LinkDatabaseInfo, CheckedObjectsForActionCenter);

                var migrationScriptsToCopy = new List<string>();
                var commitList = new List<CommitObject>();
                // Fills commitList and migrationScriptsToCopy in place from the checked objects,
                // and both lists drive the commit and apply steps below.
                ActionCenterEventHelper.GetObjectsBasedOnActionType(commitList, migrationScriptsToCopy,
                    CheckedObjectsForActionCenter);

                bool commited;
                using (new FeatureSensor("Forms.ActionCenter", "CommitToRepository"))
                {
                    commited = CommitToSourceControl(commitList, Comment);

                    // The database folder is updated for source control only when the commit
                    // actually succeeded.
                    if (commited)
                        ActionCenterEventHelper.UpdateDatabaseFolderAfterCommitToSourceControl(
                            CheckedObjectsForActionCenter);
                }

                var staticDataSyncScript = ApplyStaticData();

                // The full migration list is passed here, while ApplyToDatabase below receives
                // only what ExcludeSpecialScripts lets through. The returned DDL and oldAlias are
                // passed on unchanged.
                var dependentObjectsDdl = ApplyMigrationScripts(migrationScriptsToCopy, out var oldAlias);

                // These sensors are not in using blocks and are disposed explicitly at the end of
                // the try block, so they span the apply, folder update and refresh steps.
                var applyToDatabaseFeature = new FeatureSensor("Forms.ActionCenter", "ApplyToDatabase");
                var isApplied = ApplyToDatabase(ExcludeSpecialScripts(migrationScriptsToCopy).ToList(),
                    staticDataSyncScript, dependentObjectsDdl, oldAlias);

                var refreshAfterApplyFeature =
                    new FeatureSensor("Forms.ActionCenter", "Refresh_after_apply_to_database");
                // Custom scripts are checked objects of type All, and migration scripts are
                // objects of type Unknown, in both cases only with action CommitToDatabase.
                var updatedCustomScripts = CustomScriptsHandler.UpdateCustomScriptsLinkedFolder(
                    CheckedObjectsForActionCenter.Where(o =>
                        o.Type == SqlObjClass.All && o.ActionType == ActionType.CommitToDatabase), LinkDatabaseInfo);

                var updatedMigrationsFolder = MigrationScriptsHandler.UpdateMigrationScriptsFolder(
                    CheckedObjectsForActionCenter.Where(o =>
                        o.Type == SqlObjClass.Unknown && o.ActionType == ActionType.CommitToDatabase),
                    LinkDatabaseInfo, isApplied);

                if (isApplied || updatedCustomScripts || updatedMigrationsFolder)
                    ActionCenterEventHelper.UpdateDatabaseFolderAfterApplyToDatabase(CheckedObjectsForActionCenter);

                // Flags are cleared per action type only for the step that succeeded. For example,
                // if the commit succeeds but the apply fails, only CommitToSourceControl objects
                // are reset, and CommitToDatabase and NoAction objects keep their modified state.
                RestartObjectFlags(commited, ActionType.CommitToSourceControl);
                RestartObjectFlags(isApplied, ActionType.CommitToDatabase);
                RestartObjectFlags(isApplied, ActionType.NoAction);
                Initializer.Stop();

                // The refresh is skipped when nothing was committed, applied or updated, so the
                // grid keeps its current rows.
                if (commited || isApplied || updatedCustomScripts || updatedMigrationsFolder)
                    RefreshActionCenter();

                applyToDatabaseFeature.Dispose();
                refreshAfterApplyFeature.Dispose();
            }
            catch (Exception exception)
            {
                AddinLogger.Instance.Exception(exception);
                // After any failure the grid is rebuilt so that it reflects whatever partial work
                // was completed.
                RefreshActionCenter();
            }
            finally
            {
                txtComment.Text = string.Empty;
            }
        }

        /// <summary>
        /// Marks checked objects of the given action type as no longer modified by passing false to
        /// ModifyManager. It does nothing when condition is false.
        /// </summary>
        private void RestartObjectFlags(bool condition, ActionType actionType)
        {
            if (!condition)
                return;

            // Migration scripts (Unknown), static data and custom scripts (All) are excluded, so
            // only real database objects have their flags reset.
            foreach (var o in CheckedObjectsForActionCenter.Where(x =>
                x.ActionType == actionType && x.Type != SqlObjClass.Unknown &&
                x.Type != SqlObjClass.StaticData &&
                x.Type != SqlObjClass.All))
            {
                ModifyManager.Instance.CommitedObjects(LinkDatabaseInfo.DatabaseInfo, new SQLObject(o.Type, o.Schema, o.Name), false);
            }
        }

        private void BtnConfirmClick(object sender, EventArgs e)
        {
            try
            {
                // An index of -1 means no resolution option has been chosen in the combo box.
                if (cmbConflict.SelectedIndex == -1)
                {
                    MetroMessage.Info(this, GUIStrings.CHOOSE_SOLUTION_TO_RESOLVE_CONFLICT);
                    return;
                }

                // Index 0 keeps one side and index 1 the other through ChooseObjectFrom. Index 2
                // takes the script built in the merge tool. Any other index resolves nothing but
                // still re-enables the buttons.
                switch (cmbConflict.SelectedIndex)
                {
                    case 0:
                        ChooseObjectFrom(true);
                        break;
                    case 1:
                        ChooseObjectFrom(false);
                        break;
                    case 2:
                        var resolveScript = MergeDiffTool.MergedSessionUI1.GetMergeScript();
                        ResolveConflict(resolveScript);
                        break;
                }

                EnableButtonsAndComment();
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
            }
        }

        private void BtnRefreshClick(object sender, EventArgs e)
        {
            try
            {
                // If RefreshActionCenter throws, FeatureExit is skipped and the exception is
                // logged and rethrown to the caller.
                var featureInstance = Telemetry.Instance.FeatureEnter("Forms.ActionCenter", "Refresh_Manual");
                RefreshActionCenter();
                Telemetry.Instance.FeatureExit(featureInstance);
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// The guards run in order: an initial commit must exist, no checked static data may be
        /// unmapped, related schema tables must be checked, and at least one object must be
        /// checked. Only items changed on the database side are then undone.
        /// </summary>
        private void BtnUndoClick(object sender, EventArgs e)
        {
            try
            {
                var btnUndoFeature = new FeatureSensor("Forms.ActionCenter", "Undo_button");
                if (!HasInitialCommit(LinkDatabaseInfo))
                {
                    MetroMessage.Info(this, GUIStrings.NO_INIT_COMMIT_FOR_UNDO);
                    return;
                }

                // Static data counts as unmapped when its DatabaseColumn is empty or holds the
                // not-linked placeholder that ChangeActionClick writes.
                if (CheckedObjectsForActionCenter.Where(o =>
                    o.Type == SqlObjClass.StaticData &&
                    (o.DatabaseColumn == string.Empty || o.DatabaseColumn == GUIStrings.STATIC_DATA_TABLE_NOT_LINKED)).Any())
                {
                    MetroMessage.Info(PresentationLayer.MainWindow, GUIStrings.STATIC_DATA_NOT_MAPPED_INFO);
                    return;
                }

                // Passing true makes the helper show the undo-specific warning.
                if (!IsRelatedStaticDataTableChecked(true))
                    return;

                if (!CheckedObjectsForActionCenter.Any())
                {
                    MetroMessage.Info(this, GUIStrings.NO_CHECKED_OBJECT_UNDO_BUTTON);
                    return;
                }

                // These are the LocalScriptPath values of checked items whose ChangeType is
                // DifferentFile, RemovedFromRepository or RemovedFromDatabase.
                var filesToSync = CheckedObjectsForActionCenter.Where(ChangedOnDatabaseSide)
                    .Select(i => i.LocalScriptPath).ToList();

                // This is a nullable bool because of the ?. operator; "is true" treats null as
                // false. It is true when any checked object has no database content.
                var resetDbContent = CheckedObjectsForActionCenter?.Any(o => string.IsNullOrEmpty(o.DatabaseColumn));
                if (filesToSync.Any())
                {
                    if (resetDbContent is true)
                    {
                        MetroMessage.Info(this, GUIStrings.NO_CHANGES_FOR_UNDO);
                        return;
                    }

                    // DatabaseVersion receives a callback that shows the sync form titled for
                    // undoing database changes.
                    var dba = new DatabaseVersion(LinkDatabaseInfo, t =>
                        ObjectSyncForm.ObjectSyncForm.ShowForm(t, GUIStrings.UNDO_CHANGES_TO_DATABASE));

                    btnUndoFeature.Dispose();
                    Initializer.Start(GUIStrings.SYNC_SC_DATABASE_COMPILE_DATABASE);

                    // Unlike ApplyStaticData, this includes every checked static data entry,
                    // whatever its action type.
                    string staticDataSyncScript = GetStaticDataSyncScript();

                    if (dba.Undo(filesToSync, staticDataSyncScript))
                    {
                        // A successful undo resets only the CommitToDatabase objects and then
                        // reloads the grid.
                        RestartObjectFlags(true, ActionType.CommitToDatabase);
                        RefreshActionCenter();
                    }
                    else
                    {
                        MetroMessage.Warning(this, GUIStrings.UNDO_DIDNT_SUCCEED);
                    }
                }
                else if (!MessageDisplayedInActionCenter)
                {
                    // The message is skipped when the action center is already showing one.
                    MetroMessage.Info(this, GUIStrings.NO_CHANGES_FOR_UNDO);
                }
            }
            catch (Exception exception)
            {
                AddinLogger.Instance.Exception(exception);
                // Any exception during undo is reported to the user as a failed undo, in addition
                // to being logged.
                MetroMessage.Warning(this, GUIStrings.UNDO_DIDNT_SUCCEED);
            }
        }

        private string GetStaticDataSyncScript()
        {
            var filteredStaticDataActions = CheckedObjectsForActionCenter
                .Where(o => o.Type == SqlObjClass.StaticData)
                .Select(a => new SQLObject(a.Type, a.Schema, a.Name)).ToList();

            string staticDataSyncScript = string.Empty;
            if (filteredStaticDataActions.Any())
            {
                var staticDataScriptPath = StaticDataHandler.GenerateScript(LinkDatabaseInfo, filteredStaticDataActions);
                staticDataSyncScript = IO.ReadFile(staticDataScriptPath);
            }

            return staticDataSyncScript;
        }

        /// <summary>
        /// Returns false after showing a warning when a checked static data entry has a related
        /// table that is unchecked in the data source. The warning depends on the mode: undo,
        /// commit to database, or commit to source control. For any other action type it returns
        /// true at once, without examining the remaining static data entries.
        /// </summary>
        private bool IsRelatedStaticDataTableChecked(bool isUndoBtnClicked)
        {
            if (CheckedObjectsForActionCenter.Any(o => o.Type == SqlObjClass.StaticData))
            {
                var staticDataActions = CheckedObjectsForActionCenter.Where(o => o.Type == SqlObjClass.StaticData);

                foreach (var staticData in staticDataActions)
                {
                    if (GetActionCenterDataSource().Any(t =>
                        t.Type == SqlObjClass.Table && t.CheckedForProcessing == false && IsTableRelated(staticData, t)))
                    {
                        if (isUndoBtnClicked)
                            MetroMessage.Warning(this, GUIStrings.UNDO_SCHEMA_CHANGES_FIRST);
                        else if (staticData.ActionType == ActionType.CommitToDatabase)
                            MetroMessage.Warning(this, string.Format(GUIStrings.APPLY_COMMIT_SCHEMA_CHANGES));
                        else if (staticData.ActionType == ActionType.CommitToSourceControl)
                            MetroMessage.Warning(this, GUIStrings.COMMIT_SCHEMA_CHANGES);
                        else
                            return true;

                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// True only for the three ChangeTypes listed; Equal and every other change type count as
        /// not changed on the database side.
        /// </summary>
        private bool ChangedOnDatabaseSide(ActionCenterObject item)
        {
            var changesOnDatabaseSide = new List<ChangeType>()
            {
                ChangeType.DifferentFile,
                ChangeType.RemovedFromRepository,
                ChangeType.RemovedFromDatabase
            };

            return changesOnDatabaseSide.Contains(item.ChangeType);
        }


        /// <summary>
        /// Switches all eligible checked rows to a single direction. With 5 checked objects, 1
        /// conflict and m_commitCount 2, the test 2 &lt; 4 holds and every row becomes
        /// CommitToSourceControl. With m_commitCount 4, the test 4 &lt; 4 fails and every row
        /// becomes CommitToDatabase.
        /// </summary>
        private void ChangeActionClick()
        {
            var selectedActionToCheck = m_commitCount < CheckedObjectsForActionCenter.Count() - m_conflictsCount
                ? ActionType.CommitToSourceControl : ActionType.CommitToDatabase;

            // Batching the cell edits between BeginUpdate and EndUpdate avoids a grid repaint for
            // each cell change.
            gridViewDifferences.BeginUpdate();

            for (var i = 0; i < gridViewDifferences.RowCount; i++)
            {
                var differenceObject = gridViewDifferences.GetRow(i) as ActionCenterObject;
                var displayDifferenceObject = differenceObject != null && differenceObject.ChangeType != ChangeType.Equal;
                var isValidStaticData = differenceObject?.Type != SqlObjClass.StaticData ||
                                        differenceObject.SourceControlColumn != null;
                var isCheckedAndDifferent = CheckedObjectsForActionCenter.Contains(differenceObject);

                // Rows are skipped when they are null or Equal, when they are static data without
                // a source control side, or when they are not checked.
                if (!displayDifferenceObject || !isValidStaticData || !isCheckedAndDifferent)
                    continue;

                SetCellValue(i, GridColumns.ActionType.ToString(), selectedActionToCheck);
                if (selectedActionToCheck == ActionType.CommitToDatabase)
                {
                    if (differenceObject.Type == SqlObjClass.StaticData &&
                        string.IsNullOrEmpty(differenceObject.DatabaseColumn))
                    {
                        // Static data with no database side gets the not-linked placeholder when
                        // it is targeted at the database, and Undo later refuses such rows.
                        SetCellValue(i, GridColumns.DatabaseColumn.ToString(), GUIStrings.STATIC_DATA_TABLE_NOT_LINKED);
                    }
                }
                else if (selectedActionToCheck == ActionType.CommitToSourceControl)
                {
                    if (differenceObject.Type == SqlObjClass.StaticData &&
                        differenceObject.DatabaseColumn == GUIStrings.STATIC_DATA_TABLE_NOT_LINKED)
                    {
                        // The placeholder is removed again when the row goes back to source
                        // control, so it does not linger as real content.
                        SetCellValue(i, GridColumns.DatabaseColumn.ToString(), string.Empty);
                    }
                }
            }

            ApplyButtonActionArrowChange();
            gridViewDifferences.EndUpdate();
            // CheckForProcessing runs after EndUpdate, so the count label and buttons reflect the
            // updated rows.
            CheckForProcessing();
        }

        /// <summary>
        /// Writes the chosen side of a conflict into the current grid row and to disk. When static
        /// data arrives without a script, it loads the script first: from the local static data
        /// folder if isLocal is true, otherwise from RemoteScriptPath.
        /// </summary>
        private void ChangeObjectDataAfterMerge(ActionCenterObject aco, bool isLocal)
        {
            try
            {
                var gridRow = GetGridCurrentRow();
                var fileName = Path.GetFileName(aco.LocalScriptPath);

                if (aco.Type == SqlObjClass.StaticData && string.IsNullOrEmpty(aco.Script) && isLocal)
                {
                    // The path is LocalStaticDataPath\Tables\StaticData\ followed by the
                    // normalized file name of LocalScriptPath, and it is used for both reading and
                    // writing.
                    string pathToStaticData = Path.Combine(LinkDatabaseInfo.DatabaseInfo.LocalStaticDataPath,
                        "Tables\\StaticData",
                        IO.GetNormalizedPath(fileName));
                    aco.Script = IO.ReadFile(pathToStaticData);
                }
                else if (aco.Type == SqlObjClass.StaticData && string.IsNullOrEmpty(aco.Script) && !isLocal)
                {
                    aco.Script = IO.ReadFile(aco.RemoteScriptPath);
                }

                SetCellValue(gridRow, GridColumns.ChangeType.ToString(), aco.ChangeType);
                SetCellValue(gridRow, GridColumns.ActionType.ToString(), aco.ActionType);
                SetCellValue(gridRow, GridColumns.ResolveScript.ToString(), aco.Script);

                if (aco.Type == SqlObjClass.StaticData)
                {
                    // Static data is written twice: to the static data folder and, below, to
                    // LocalScriptPath.
                    IOHelper.CreateFile(Path.Combine(LinkDatabaseInfo.DatabaseInfo.LocalStaticDataPath,
                            "Tables\\StaticData",
                            IO.GetNormalizedPath(fileName)),
                        aco.Script);
                }

                // The directory is created first so that writing the file cannot fail because the
                // folder is missing.
                Directory.CreateDirectory(Path.GetDirectoryName(aco.LocalScriptPath));
                IOHelper.CreateFile(aco.LocalScriptPath, aco.Script);

                gridDifferences.Refresh();

                // The conflict controls are hidden only after the row and files are updated; on an
                // exception they stay visible and the error is rethrown.
                HideConflictControls();
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                throw;
            }
        }

        private void CheckAllDifferencesForCommit(object sender, EventArgs e)
        {
            try
            {
                // Passing true checks only the rows currently visible in the grid, so filtered-out
                // rows keep their state.
                CheckObjects(true);
                ApplyButtonActionArrowChange();
                EnableButtonsAndComment();
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                throw;
            }
        }

        private void CheckForProcessing()
        {
            try
            {
                // The label is computed from the total row count and the number of checked
                // objects.
                lblChangesCount.Text = ActionCenterEventHelper.CountChanges(gridViewDifferences.RowCount,
                    CheckedObjectsForActionCenter.Count());

                EnableButtonsAndComment();
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// Applies only when the link is offline: it blocks going online while the refresh label
        /// contains "detected" or any differences remain. An online link always passes.
        /// </summary>
        private bool CheckIfEverythingIsCommitted()
        {
            if (LinkDatabaseInfo.IsLinkedInOffline)
            {
                if (lblRefreshInfo.Text.Contains("detected") || GetActionCenterDataSource().Count != 0)
                {
                    MetroMessage.Info(this, GUIStrings.CHANGES_MUST_BE_COMMITTED_BEFORE_GOING_ONLINE);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// With applyToVisible, it walks the visible rows and skips negative row handles, which
        /// DevExpress uses for group rows. Otherwise it takes every ActionCenterObject in the
        /// binding source. It then sets CheckedForProcessing to checkedObject on each one.
        /// </summary>
        private void CheckObjects(bool applyToVisible, bool checkedObject = true)
        {
            var list = new List<ActionCenterObject>();
            if (applyToVisible)
                for (var i = 0; i < gridViewDifferences.RowCount; i++)
                {
                    var rowHandle = gridViewDifferences.GetVisibleRowHandle(i);
                    if (rowHandle > -1)
                        list.Add(gridViewDifferences.GetRow(rowHandle) as ActionCenterObject);
                }
            else
                list.AddRange(m_bindingSource.OfType<ActionCenterObject>());

            list.ForEach(aco => aco.CheckedForProcessing = checkedObject);

            lblChangesCount.Text = ActionCenterEventHelper.CountChanges(gridViewDifferences.RowCount,
                CheckedObjectsForActionCenter.Count());
            // RefreshData makes the grid's check boxes show the new CheckedForProcessing values.
            gridViewDifferences.RefreshData();
        }
    }
}
