/*
 * Merges one depot path into another through two temporary workspaces. Merge records both depot
 * paths, syncs the source workspace and opens a server changelist on the target workspace. It then
 * integrates source into target and resolves with the ContentOnly flag. If nothing conflicts, the
 * changelist is submitted at once. Otherwise it stays in m_mergeChangeList, and callers must run
 * Resolve for each entry in ConflictFiles and then Commit. Logout deletes any open changelist and
 * both temporary clients, and it runs at the start of Merge and on every failure or completion
 * path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using File = System.IO.File;
using System.Linq;
using Perforce.P4;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.SourceControl.Helpers.Types;

namespace SelsaRen.SourceControl.Perforce
{
    public class PerforceControlMerge : SourceControlMerge
    {
        #region fields

        /// <summary>
        /// Holds the changelist opened by Merge. Resolve and Commit read it, and it is set to null
        /// after a submit so Logout does not delete a submitted changelist.
        /// </summary>
        private Changelist m_mergeChangeList;

        /// <summary>
        /// Takes the first 8 characters of a new GUID and appends them, together with "s" or "t",
        /// to the workspace name. This gives this instance's source and target clients separate
        /// names, such as "dev_&lt;8 chars&gt;s" and "dev_&lt;8 chars&gt;t".
        /// </summary>
        private string m_sufix = Guid.NewGuid().ToString().Substring(0, 8);

        #endregion

		#region .ctor

		public PerforceControlMerge(SourceControlImplementor implementor)
			: base(implementor)
		{
		}

		#endregion

        #region public methods

        public override ISourceControlResponse Merge(string source, string target, long sourceVersion,
            string comment, bool commitRemotely = false)
        {
            var response = new SourceControlResponse();
            //Check for path validity
            if (string.IsNullOrEmpty(source))
            {
                response.AddWarning(Properties.Resources.EMPTY_SOURCE_ERROR);
                return response;
            }
            if (string.IsNullOrEmpty(target))
            {
                response.AddWarning(Properties.Resources.EMPTY_TARGET_ERROR);
                return response;
            }
            try
            {
                string sourceRepoPath;
                if (!TryParsePath(source, out sourceRepoPath))
                {
                    response.AddWarning(Properties.Resources.PARSE_TARGET_PATH_ERROR, target);
                    return response;
                }
    
                string targetRepoPath;
                if (!TryParsePath(target, out targetRepoPath))
                {
                    response.AddWarning(Properties.Resources.PARSE_TARGET_PATH_ERROR, target);
                    return response;
                }
    
                // Clears any changelist and clients left over from an earlier merge on this
                // instance before starting.
                Logout();
    
                if (string.IsNullOrEmpty(comment))
                {
                    comment = string.Format(Properties.Resources.MERGE_BRANCH_COMMENT, source, target);
                }
    
                // These must be set before SourceRoot or TargetImplementor is first read, because
                // the lazy getters use them to build each client's depot mapping.
                m_sourceRepoPath = sourceRepoPath;
                m_targetRepoPath = targetRepoPath;
                var targetImplementor = TargetImplementor as PerforceControlImplementor;
    
                ISourceControlVersion sourceProjectVerion = null;
                // A sourceVersion of -1, or a version not found in SourceRoot.Versions, falls back
                // to syncing the latest source.
                if (sourceVersion != -1)
                {
    				sourceProjectVerion = SourceRoot.Versions.FirstOrDefault(v => v.VersionNumber == sourceVersion);
                }
    			if (sourceProjectVerion != null)
                {
    				SourceRoot.GetByVersion(
    					sourceProjectVerion
    					, SourceRoot.LocalPath, true, true);
                }
                else
                {
                    SourceRoot.GetLatestVersion(SourceRoot.LocalPath, true, true);
                }
    
                var targetFSpec = new FileSpec();
                targetFSpec.DepotPath = new DepotPath(targetRepoPath);
    
                var sourceFSpec = new FileSpec();
                sourceFSpec.DepotPath = new DepotPath(sourceRepoPath);
    
                // The changelist is created on the server so it gets an Id, which the integrate,
                // resolve and later submit steps all refer to.
                m_mergeChangeList = targetImplementor.ServerRepository.NewChangelist();
                m_mergeChangeList.Description = comment;
                m_mergeChangeList = targetImplementor.ServerRepository.CreateChangelist(m_mergeChangeList);
    
                var integrateOptions = new IntegrateFilesCmdOptions(IntegrateFilesCmdFlags.None, m_mergeChangeList.Id, -1, null, null,
                    null);
                var integrateResult =
                    targetImplementor.Workspace.IntegrateFiles(integrateOptions, new[] { sourceFSpec,targetFSpec });

                // A null integrate result is treated as nothing to merge and reported as success.
                if (integrateResult != null)
                {
                    var resolveOptions =
                        new ResolveCmdOptions(ResolveFilesCmdFlags.ContentOnly, m_mergeChangeList.Id);
    
                    var reslut = targetImplementor.Workspace.ResolveFiles(resolveOptions, integrateResult.ToArray());
                    var conflicts = GetConflicts(reslut.ToList());
    
                    if (conflicts == null)
                    {
                        response.AddWarning(Properties.Resources.MERGE_BRANCH_FAILED, source, target);
    
                        Logout();
    
                        return response;
                    }
                    else if (conflicts.Count > 0)
                    {
                        // Conflict paths are made relative by removing the TargetFolder prefix.
                        // For example, TargetFolder "C:\m\t" and "C:\m\t\src\a.cs" give
                        // "\src\a.cs", and Resolve strips the leading backslash before combining
                        // it back.
                        ConflictFiles = conflicts.Select(c => c.LocalFilePath.Path.Substring(TargetFolder.Length))
                            .ToList();

                        // Reloads the changelist from the server so the copy kept for Commit
                        // reflects the files now open in it.
                        m_mergeChangeList = targetImplementor.ServerRepository.GetChangelist(m_mergeChangeList.Id);

                        response.SetMergeConflict();
                    }
                    else
                    {
                        m_mergeChangeList.Submit(new Options());
                        // Cleared before Logout so the submitted changelist is not deleted.
                        m_mergeChangeList = null;
    
                        Logout();
    
                        response.AddSuccess(Properties.Resources.MERGE_WAS_SUCCESSFUL);
                    }
                }
                else
                {
                    Logout();
                    response.AddSuccess(Properties.Resources.MERGE_WAS_SUCCESSFUL);
                }
            }
            catch (Exception ex)
            {
                // The catch logs the exception, records an error and tears down the changelist and
                // clients through Logout.
                Logger.Exception(ex);
    
                response.AddError(Properties.Resources.CREATE_BRANCH_FAILED, ex.Message);
    
                Logout();
            }
            return response;
        }

        /// <summary>
        /// Returns records whose Action is None and whose source depot path appears in no record
        /// with another action. For example, A(None), A(Edit), B(None) yields only B. A null input
        /// gives an empty list.
        /// </summary>
        private List<FileResolveRecord> GetConflicts(List<FileResolveRecord> files)
        {
            var toReturn = new List<FileResolveRecord>();
            if (files != null)
            {
                var allSourceEdits = files.Where(f => f.Action == FileAction.None).ToList();
                var otherState = files.Where(f => f.Action != FileAction.None).ToList();
                
                var filesToRemove = allSourceEdits.Where(
                    f => !otherState.Any(o => o.FromFileSpec.DepotPath.Path == f.FromFileSpec.DepotPath.Path))
                    .ToList();


                toReturn.AddRange(filesToRemove);
            }
            return toReturn;
        }

        /// <summary>
        /// Requires a prior Merge that left m_mergeChangeList open; otherwise the null reference is
        /// caught, logged and returned as an error in the response.
        /// </summary>
        public override ISourceControlResponse Commit(string message = null, bool commitRemotely = false)
        {
            var response = new SourceControlResponse();
            try
            {
                var targetImplementor = TargetImplementor as PerforceControlImplementor;
                // A non-empty message replaces the changelist description on the server before
                // submitting.
                if (!string.IsNullOrEmpty(message))
                {
                    m_mergeChangeList.Description = message;
                    targetImplementor.ServerRepository.UpdateChangelist(m_mergeChangeList);
                }

                m_mergeChangeList.Submit(new Options());
                m_mergeChangeList = null;
                Logout();
                response.AddSuccess(Properties.Resources.MERGE_WAS_SUCCESSFUL);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                response.AddError("Commit failed: {0}", e.Message);
            }
            // Runs after both success and failure, so a failed commit still deletes the open
            // changelist and both temporary clients.
            Logout();
            return response;
        }

        /// <summary>
        /// Strips all leading "$" characters, normalizes delimiters, and ensures a leading "//" and
        /// a trailing "/...". For example, "$main/src" becomes "//main/src/...". Any exception is
        /// logged and returns false with output left null.
        /// </summary>
        protected override bool TryParsePath(string input, out string output)
        {
            output = null;
            try
            {
                if (input.StartsWith("$"))
                {
                    input = input.TrimStart("$".ToCharArray());
                }

                input = PathHelper.Normalize(input, PathNormalizeType.RemoteDelimiter);

				if (!input.StartsWith("//"))
				{
					input = "//" + input;
				}
				if (!input.EndsWith("/..."))
				{
					input = input + "/...";
				}

                output = input;
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates the local root directory if needed before building a workspace implementor for
        /// it.
        /// </summary>
        private ISourceControlImplementor CreateImplementor(string workspaceName, string path, string depot)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            var preparedDepot = PreparingDepoPath(workspaceName, depot, path);

            return (m_implementor as PerforceControlImplementor).CreateInstance(workspaceName, path, preparedDepot);
        }

        /// <summary>
        /// A non-stream path has every "/..." removed. A stream path keeps its form, and a client
        /// mapping it is created first.
        /// </summary>
        private string PreparingDepoPath(string workspaceName, string depotPath, string localPath)
        {
            if (!IsStream(depotPath))
            {
                depotPath = depotPath.Replace("/...", "");
            }
            else
            {
                CreateClient(workspaceName, depotPath, localPath);
            }
            return depotPath;
        }

        /// <summary>
        /// Copies the current workspace's client spec, then renames it and sets the owner, root and
        /// submit options. Its view is replaced with one line that maps depotPath onto the whole
        /// new workspace.
        /// </summary>
        private void CreateClient(string workspaceName, string depotPath, string localPath)
        {
            var pImplementor = m_implementor as PerforceControlImplementor;
            var client = pImplementor.ServerRepository.GetClient(pImplementor.Workspace.Name);

            client.Accessed = DateTime.Now;
            client.Updated = DateTime.Now;
            client.SubmitOptions = new ClientSubmitOptions();
            client.SubmitOptions.Reopen = false;
            client.SubmitOptions.SubmitType = SubmitType.UnchangedOnly;

            client.Name = workspaceName;
            client.OwnerName = pImplementor.LoginName;
            client.Root = localPath;

            client.ViewMap = new ViewMap();

            client.ViewMap.Add(depotPath, "//" + workspaceName + "/...", MapType.Include);

            pImplementor.ServerRepository.CreateClient(client);
        }

        /// <summary>
        /// Counts the segments after splitting on '/'. "//a" splits into "", "", "a" (3), which
        /// counts as a stream, so only inputs with at most one '/' after normalization count as
        /// non-stream.
        /// </summary>
        private bool IsStream(string input)
        {
            var localPath = PathHelper.Normalize(input, PathNormalizeType.RemoteDelimiter);
            var split = localPath.Split('/');
            var count = split.Count();
            if (count > 2)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The steps run in order: the open changelist, the target client, the source client, then
        /// the base logout. Each step logs its own failure and does not stop the next one. Clients
        /// are deleted even while files are still open in them.
        /// </summary>
        public override void Logout()
        {
            if (m_mergeChangeList != null)
            {
                try
                {
                    var currentImplementor = m_implementor as PerforceControlImplementor;
                    currentImplementor.ServerRepository.DeleteChangelist(m_mergeChangeList, new Options());
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }
                finally
                {
                    m_mergeChangeList = null;
                }
            }
            if (m_targetImplementor != null)
            {
                try
                {
                    var implementor = m_targetImplementor as PerforceControlImplementor;
                    var workspace = implementor.Workspace;

                    implementor.ServerRepository.DeleteClient(workspace,
                                                              new ClientCmdOptions(
                                                                  ClientCmdFlags.DeleteEvenWhenOpened));
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }
            }
            if (m_sourceImplementor != null)
            {
                try
                {
                    var implementor = m_sourceImplementor as PerforceControlImplementor;
                    var workspace = implementor.Workspace;

                    implementor.ServerRepository.DeleteClient(workspace,
                                                              new ClientCmdOptions(
                                                                  ClientCmdFlags.DeleteEvenWhenOpened));
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }
            }

            base.Logout();
        }

        /// <summary>
        /// TakeSource accepts theirs and KeepTarget accepts yours. Alternative reopens the file in
        /// the merge changelist, overwrites the working file with solutionPath, and then accepts
        /// theirs, so the supplied content is what gets resolved in. Failures are logged and
        /// returned as an error.
        /// </summary>
        public override ISourceControlResponse Resolve(string conflictFile, ResolveMergeConflictAction action,
            string solutionPath = null)
        {
            var response = new SourceControlResponse();
            try
            {
                var implemenetor = TargetImplementor as PerforceControlImplementor;
                if (conflictFile.StartsWith("\\"))
                {
                    conflictFile = conflictFile.Remove(0, 1);
                }

                var filePath = Path.Combine(TargetFolder, conflictFile);
                var fSpec = new FileSpec();
                fSpec.LocalPath = new LocalPath(filePath);

                ResolveCmdOptions options = null;
                switch (action)
                {
                    case ResolveMergeConflictAction.TakeSource:
                        options = new ResolveCmdOptions(ResolveFilesCmdFlags.AcceptTheirs, m_mergeChangeList.Id);
                        break;
                    case ResolveMergeConflictAction.KeepTarget:
                        options = new ResolveCmdOptions(ResolveFilesCmdFlags.AcceptYours, m_mergeChangeList.Id);
                        break;
                    case ResolveMergeConflictAction.Alternative:
                        options = new ResolveCmdOptions(ResolveFilesCmdFlags.AcceptTheirs, m_mergeChangeList.Id);
                        var editOptions = new ReopenCmdOptions(m_mergeChangeList.Id, null);
                        implemenetor.Workspace.EditFiles(editOptions, fSpec);
                        File.Copy(solutionPath, filePath, true);
                        break;
                }

                implemenetor.Workspace.ResolveFiles(options, fSpec);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                response.AddError("Resolve failed: {0} Message:{1}", conflictFile, e.Message);
            }
            
            return response;
        }

        #endregion

        #region properties

        public override ISourceControlFolder SourceRoot
        {
			get { return SourceImplementor.Root; }
        }

        public override ISourceControlFolder TargetRoot
        {
			get { return TargetImplementor.Root; }
		}

        /// <summary>
        /// Created on first access under the "s"-suffixed workspace name. It relies on
        /// m_sourceRepoPath having been set by Merge.
        /// </summary>
        protected override ISourceControlImplementor SourceImplementor
        {
            get
            {
                if (m_sourceImplementor == null)
                {
                    var pImplementor = m_implementor as PerforceControlImplementor;
                    m_sourceImplementor = CreateImplementor(pImplementor.WorkspaceName + "_" + m_sufix + "s", SourceFolder, m_sourceRepoPath);
                }

                return m_sourceImplementor;
            }
        }

        /// <summary>
        /// Created on first access under the "t"-suffixed workspace name. It relies on
        /// m_targetRepoPath having been set by Merge.
        /// </summary>
        protected override ISourceControlImplementor TargetImplementor
        {
            get
            {
                if (m_targetImplementor == null)
                {
                    var pImplementor = m_implementor as PerforceControlImplementor;
                    m_targetImplementor = CreateImplementor(pImplementor.WorkspaceName + "_" + m_sufix + "t", TargetFolder, m_targetRepoPath);
                }

                return m_targetImplementor;
            }
        }

        #endregion
    }
}
