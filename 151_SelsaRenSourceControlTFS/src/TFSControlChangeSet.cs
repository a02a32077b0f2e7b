/*
 * Gathers local file changes for one TFS workspace and checks them in as a single changeset. New
 * files are only queued in m_changesForAdd and pended at commit time, while edits and deletes are
 * pended at once. The two-path AddChangeForCommit overload first copies the source file over the
 * target. CommitChanges pends the queued adds and reads every pending change in the workspace. It
 * then turns "#R<id> " and "#A<id> " comment tags into work-item links, optionally evaluates
 * check-in policies, and checks in. Any failure calls RevertChanges, which undoes all pending
 * workspace changes and deletes the queued files.
 */
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControl.TFS.Properties;
using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.VersionControl.Client;
using Microsoft.TeamFoundation.WorkItemTracking.Client;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using SelsaRen.SourceControl.TFS.Internals;

namespace SelsaRen.SourceControl.TFS
{
    public class TFSControlChangeSet : ISourceControlChangeSet
    {
        private readonly TFSControlImplementor m_implementor;

        internal TFSControlImplementor Implementor
        {
            get
            {
                return m_implementor;
            }
        }

        /// <summary>
        /// Local paths waiting to be pended as adds. They are pended in CommitChanges, deleted by
        /// RevertChanges, and the list is cleared after a check-in or a revert.
        /// </summary>
        private List<string> m_changesForAdd = new List<string>();

        private List<string> m_changesForEdit = new List<string>();

        public TFSControlChangeSet(TFSControlImplementor implementor)
        {
            m_implementor = implementor;
        }

        public ISourceControlResponse CommitChanges(string repoPath, string comment,
            bool commitRemotely = false, int timeout = 10)
        {
            var response = new TFSControlResponse();
            var pendingChanges = new PendingChange[] { };

            try
            {
                if (m_changesForAdd.Any())
                {
                    // Adds are pended without recursion just before check-in, so an earlier
                    // failure leaves nothing to undo on the server for them.
                    Implementor.Workspace.PendAdd(m_changesForAdd.ToArray(), false);
                }

                // This returns every pending change in the workspace, including edits and deletes
                // already pended by AddChangeForCommit and any others present.
                pendingChanges = Implementor.Workspace.GetPendingChanges();

                var policyOverrideInfo = default(PolicyOverrideInfo);
                var workitems = new List<WorkItemCheckinInfo>();

                comment = comment.TrimStart();
                // The tag needs one whitespace character after the digits. In "#R123 Fix" the
                // match is "#R123 " and group 2 is "123 ", which int.TryParse accepts despite the
                // trailing space. A tag at the very end with no space after it is not matched.
                var regex = Regex.Match(comment, "#(R|A)(\\d+[\\s])", RegexOptions.IgnoreCase);
                var store = Implementor.VersionControl.TeamProjectCollection.GetService<WorkItemStore>();
                // NextMatch keeps scanning the original text, so removing a tag from comment does
                // not disturb the search. Replace removes every copy of that tag text.
                while (regex.Success)
                {
                    var workitemAction = this.GetCheckinAction(regex.Groups[1].Value);
                    var id = 0;
                    // With only digits and whitespace captured, parsing fails only when the number
                    // is too large for int; that tag is skipped and stays in the comment.
                    if (!int.TryParse(regex.Groups[2].Value, out id))
                    {
                        regex = regex.NextMatch();
                        continue;
                    }
                    var workitem = store.GetWorkItem(id);

                    // Only a work item that comes back is attached, and only then is its tag
                    // removed from the comment text.
                    if (workitem != null)
                    {
                        var checkinInfo = new WorkItemCheckinInfo(workitem, workitemAction);
                        workitems.Add(checkinInfo);
                        comment = comment.Replace(regex.Value, "");
                    }
                    regex = regex.NextMatch();
                }
                // One pass of Replace halves runs of spaces left by removed tags, so four spaces
                // become two rather than one.
                comment = comment.TrimStart().Replace("  ", " ");
                if (this.Implementor.IsPolicyCheckingEnabled)
                {
                    // The default comment counts as empty, so a check-in notes or comment policy
                    // judges it as if no comment were given.
                    if (comment == "Committed using the SelsaRen Source Control")
                    {
                        comment = string.Empty;
                    }

                    // evaluate the checkin for current changeset with its comment and workitems
                    var result = this.Implementor.Workspace.EvaluateCheckin2(CheckinEvaluationOptions.Notes | CheckinEvaluationOptions.Policies, pendingChanges, comment, null, workitems.ToArray());

                    // An exception thrown while evaluating policies becomes an error, and the
                    // commit stops at the check below.
                    if (result.PolicyEvaluationException != null)
                    {
                        response.AddError(result.PolicyEvaluationException.Message);
                    }

                    if (result.PolicyFailures != null)
                    {
                        foreach (var x in result.PolicyFailures)
                        {
                            response.AddWarning(string.Format(Resources.POLICY_WARNING, x.Message.TrimEnd('.')));
                        }

                        // After the warnings above, the response is empty only when PolicyFailures
                        // has no entries. In that case override info is built for the empty list;
                        // when there are failures, the response is flagged as a policy warning
                        // instead.
                        if (response.IsEmpty)
                        {
                            policyOverrideInfo = new PolicyOverrideInfo(comment, result.PolicyFailures);
                        }
                        else
                        {
                            response.SetPolicyWarning();
                        }
                    }

                    // if there is a policy failure then do not continue
                    if (response.IsWarning || response.IsError)
                    {
                        // The whole workspace is rolled back before returning, so nothing from
                        // this changeset stays pended after a policy stop.
                        this.RevertChanges(true);

                        return response;
                    }
                }

                // This block is added to support checkin in 2005 also
                if (this.Implementor.TFSServerVersion == TfsVersion.Tfs2008)
                {
                    // For Tfs2008 only the changes and the comment are passed, so the work items
                    // and policy override collected above are not sent.
                    var checkinArgs = new WorkspaceCheckInParameters(pendingChanges, comment);
                    Implementor.Workspace.CheckIn(checkinArgs);
                }
                else
                {
                    // Check-in notes are passed as null, while the work items and policy override
                    // info gathered above go with the changeset.
                    Implementor.Workspace.CheckIn(pendingChanges, comment, null, workitems.ToArray(), policyOverrideInfo);
                }

                // The response carries the pending changes read before check-in.
                response.Add(pendingChanges);

                // clear the list of added changes
                m_changesForAdd.Clear();
            }
            catch (Exception e)
            {
                // Any failure, including a rejected check-in, is reported with exception details
                // and rolls back every pending change in the workspace.
                response.AddError(Resources.CHECKINPENDINGCHANGES, ExceptionHelper.GetExceptionInfo(e));
                this.RevertChanges(true);
            }

            return response;
        }

        /// <summary>
        /// Add only queues the path, so the file must already exist locally. Modify and Delete pend
        /// at once against the ServerItem of the working-folder mapping found for the path. Other
        /// change types return an empty response, and resolutionType is not read.
        /// </summary>
        public ISourceControlResponse AddChangeForCommit(string targetFilePath, CommitChangeType changeType, string resolutionType = null)
        {
            var response = new TFSControlResponse();
            try
            {
                switch (changeType)
                {
                    case CommitChangeType.Add:
                        m_changesForAdd.Add(targetFilePath);
                        response.AddSuccess(Resources.FILES_ADDED_SUCCESSFULLY);
                        break;
                    case CommitChangeType.Modify:
                        var wfAdd = Implementor.Workspace.GetWorkingFolderForLocalItem(targetFilePath);
                        Implementor.Workspace.PendEdit(wfAdd.ServerItem);
                        response.AddSuccess(Resources.FILES_MODIFIED_SUCCESSFULLY);
                        break;
                    case CommitChangeType.Delete:
                        var wfDel = Implementor.Workspace.GetWorkingFolderForLocalItem(targetFilePath);
                        Implementor.Workspace.PendDelete(wfDel.ServerItem);
                        response.AddSuccess(Resources.FILES_DELETED_SUCCESSFULLY);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                response.AddError(ExceptionHelper.GetExceptionInfo(e));

                // A failure rolls back the whole workspace, including changes queued by earlier
                // calls.
                this.RevertChanges(true);
            }

            return response;
        }

        public ISourceControlResponse AddChangeForCommit(string sourceFilePath, string targetFilePath, CommitChangeType changeType, string resolutionType)
        {
            var response = new TFSControlResponse();
            try
            {
                switch (changeType)
                {
                    case CommitChangeType.Add:
                        // File.Copy without overwrite throws when the target exists, so any
                        // existing target is deleted first, even if read-only.
                        CheckExistanceAndRemoveReadOnlyAttribute(targetFilePath);

                        var dir = Path.GetDirectoryName(targetFilePath);
                        if (!Directory.Exists(dir))
                        {
                            Directory.CreateDirectory(dir);
                        }

                        // The copy is queued, not pended; the add reaches the server only in
                        // CommitChanges.
                        File.Copy(sourceFilePath, targetFilePath);

                        m_changesForAdd.Add(targetFilePath);
                        response.AddSuccess(Resources.FILES_ADDED_SUCCESSFULLY);
                        break;
                    case CommitChangeType.Modify:
                        // Checkout from source control. Put this file to edit state.
                        CheckExistanceAndRemoveReadOnlyAttribute(targetFilePath);
                        File.Copy(sourceFilePath, targetFilePath);
                        
                        var wfEdit = Implementor.Workspace.GetWorkingFolderForLocalItem(targetFilePath);
                        // The new content is copied in before the edit is pended, so the pending
                        // edit covers the copied file.
                        Implementor.Workspace.PendEdit(wfEdit.ServerItem);

                        response.AddSuccess(Resources.FILES_ADDED_SUCCESSFULLY);
                        break;
                    case CommitChangeType.Rename:
                        // Rename records success without touching the file or the workspace.
                        response.AddSuccess(Resources.FILES_RENAMED_SUCCESSFULLY);
                        break;
                    case CommitChangeType.Delete:
                        var wfDel = Implementor.Workspace.GetWorkingFolderForLocalItem(targetFilePath);
                        
                        Implementor.Workspace.PendDelete(wfDel.ServerItem);

                        // The server delete is pended first, then the local file is removed.
                        CheckExistanceAndRemoveReadOnlyAttribute(targetFilePath);

                        response.AddSuccess(Resources.FILES_DELETED_SUCCESSFULLY);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                response.AddError(ExceptionHelper.GetExceptionInfo(e));

                this.RevertChanges(true);
            }

            return response;
        }

        /// <summary>
        /// The offline argument is not read. Undo covers every pending change in the workspace, and
        /// queued adds that were never pended are removed from disk by DeleteCopiedFiles.
        /// </summary>
        public void RevertChanges(bool offline = true)
        {
            var pendingChanges = new PendingChange[] { };
            pendingChanges = Implementor.Workspace.GetPendingChanges();

            if (pendingChanges.Any())
            {
                RevertPendingChanges(pendingChanges);
            }

            // Delete copied file - only Add should be reverted
            DeleteCopiedFiles();

            m_changesForAdd.Clear();
        }

        /// <summary>
        /// The result of the policy evaluation is discarded. Conflicts are queried for the single
        /// path without recursion, and one is resolved only when exactly one is found. A
        /// resolutionType other than the two listed strings, including null, selects AcceptMerge.
        /// </summary>
        private void ResolvePossibleConflict(string targetFilePath, string resolutionType)
        {
            //Get all pending changes in this workspace (as evaluated)
            var changes = Implementor.Workspace.GetPendingChanges();

            Implementor.Workspace.EvaluateCheckin2(CheckinEvaluationOptions.Policies, changes, String.Empty, null, null);
            var conflicts = Implementor.Workspace.QueryConflicts(new[] { targetFilePath }, false);

            if (conflicts.Length == 1)
            {
                var conflict = conflicts[0];

                if (String.Equals(resolutionType, "Keep local"))
                {
                    conflict.Resolution = Resolution.AcceptTheirs;
                }
                else if (String.Equals(resolutionType, "Take remote"))
                {
                    conflict.Resolution = Resolution.AcceptYours;
                }
                else
                {
                    conflict.Resolution = Resolution.AcceptMerge;
                }

                Implementor.Workspace.ResolveConflict(conflicts[0]);
            }
        }

        /// <summary>
        /// File.Delete refuses read-only files, so the attribute is reset before deleting. A
        /// missing file is left alone.
        /// </summary>
        private void CheckExistanceAndRemoveReadOnlyAttribute(string targetFilePath)
        {
            if (File.Exists(targetFilePath))
            { 
                var file = new FileInfo(targetFilePath);

                if (file.IsReadOnly)
                {
                    File.SetAttributes(targetFilePath, FileAttributes.Normal);
                }

                File.Delete(targetFilePath);
            }
        }

        /// <summary>
        /// For "$/Root/Folder/a.sql" with rootNodeName "Root", Substring(2) starts with "Root".
        /// Cutting 4+3 characters skips "$/Root/", which gives "$/Folder/a.sql". The path must
        /// continue past the root name by a slash and at least one character. Other paths are
        /// returned unchanged.
        /// </summary>
        private string FixServerPath(string serverPath, string rootNodeName)
        {
            var path = new System.Text.StringBuilder();
            
            if (serverPath.StartsWith("$/") && serverPath.Substring(2).StartsWith(rootNodeName))
            {
                path.Append("$/");
                path.Append(serverPath.Substring(rootNodeName.Length + 3));
            }
            else
            {
                path.Append(serverPath);
            }

            return path.ToString();
        }

        private void RevertPendingChanges(PendingChange[] changes)
        {
            // If Add revert remove local item if file doen't exists 
            foreach (var change in changes)
            {
                // For adds, the local file is deleted, and then its folder if no files remain
                // there. Directory.Delete throws if subfolders remain, and that error is logged
                // like any other.
                if (change.IsAdd)
                {
                    try
                    {
                        if (File.Exists(change.LocalItem))
                        {
                            File.Delete(change.LocalItem);
                        }
                        var directory = Path.GetDirectoryName(change.LocalItem);
                        if (!string.IsNullOrEmpty(directory) && Directory.GetFiles(directory).Length == 0)
                        {
                            Directory.Delete(directory);
                        }
                    }
                    catch (Exception e)
                    {
                        Common.Logging.Logger.Error("RevertPendingChanges failed for reverting added files with exception {0}", e.Message);
                    }
                }
            }

            // Undo runs for all changes after the loop, even when deleting local files failed for
            // some of them.
            this.Implementor.Workspace.Undo(changes);
        }

        private void DeleteCopiedFiles()
        {
            //delete copied change for new file which was just added to source control and not yet commited
            //delete copied change for file which was edit on source control
            foreach (String item in m_changesForAdd)
            {
                CheckExistanceAndRemoveReadOnlyAttribute(item);
            }
        }
        
        /// <summary>
        /// Unlike the commit parsing, the tag must open the trimmed comment and needs no trailing
        /// space. "#A15 text" links changeset to work item 15 with Associate, and an unparsable id
        /// leaves 0. An empty comment or a missing tag returns false.
        /// </summary>
        private bool TryLinkChangesetToWorkitem(string comment, int changesetId)
        {
            if (string.IsNullOrEmpty(comment))
            {
                return false;
            }

            comment = comment.TrimStart();
            var match = Regex.Match(comment, "^#(R|A)(\\d+)", RegexOptions.IgnoreCase);
            if (!match.Success)
            {
                return false;
            }

            var option = this.GetCheckinAction(match.Groups[1].Value);
            var resolutionType = 0;
            int.TryParse(match.Groups[2].Value, out resolutionType);

            return this.LinkChangesetToWorkitem(changesetId, resolutionType, option);
        }

        private WorkItemCheckinAction GetCheckinAction(string value)
        {
            // Both callers capture only R or A, so from them the default branch is never reached.
            // The upper-casing makes "r" and "a" match too.
            switch (value.ToUpperInvariant())
            {
                case "A":
                    return WorkItemCheckinAction.Associate;
                case "R":
                    return WorkItemCheckinAction.Resolve;
                default:
                    return WorkItemCheckinAction.None;
            }
        }

        private bool LinkChangesetToWorkitem(int changesetId, int workitemId, WorkItemCheckinAction action)
        {
            try
            {
                var store = Implementor.VersionControl.TeamProjectCollection.GetService<WorkItemStore>();
                var workItem = store.GetWorkItem(workitemId);
                if (workItem == null)
                {
                    return false;
                }

                var changeset = Implementor.VersionControl.GetChangeset(changesetId);
                // The link uses the registered "Fixed in Changeset" type and points at the
                // changeset's artifact URI.
                var link = new ExternalLink(store.RegisteredLinkTypes["Fixed in Changeset"], changeset.ArtifactUri.AbsoluteUri);
                workItem.Links.Add(link);
                // If set to resolve, so this.
                if (action == WorkItemCheckinAction.Resolve)
                {
                    // Setting the state alone can make the work item invalid; in that case it is
                    // not saved and false is returned.
                    workItem.State = "Resolved";
                }

                if (workItem.IsValid())
                {
                    workItem.Save();
                    return true;
                }
            }
            catch (Exception e2)
            {
                // Any failure, such as an unknown changeset or link type, is logged and reported
                // as false.
                Common.Logging.Logger.Exception(e2);
            }

            return false;
        }
    }
}
