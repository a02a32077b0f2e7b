using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.SC;
using SelsaRen.SourceControl.SC.Cache;

namespace SelsaRen.SourceControl.SC.Interfaces
{
    /// <summary>
    /// Interface for dealing with source controlled files 
    /// </summary>
    public interface ISourceControlSystem
    {
        /// <summary>
        /// These credentials are used when Open connects, so set them before calling Open.
        /// </summary>
        string Name { get;set;}
        string UserName { get;set;}
        string Password { get;set;}     
        /// <summary>
        /// Untyped Hashtable; keys and value types depend on the implementation.
        /// </summary>
        Hashtable Properties { get;}

        /// <summary>
        /// Opens the source control database connection
        /// </summary>
        void Open();

        /// <summary>
        /// Closes the open source control database connection
        /// </summary>
        void Close();
               
        /// <summary>
        /// Retrieves the latest revision from the source control system
        /// </summary>
        /// <param name="path">The path to where to save the retrieved file</param>
        /// <returns>A localized string indicating the result</returns>
	    ISCItem GetItem(string path);

        /// <summary>
        /// Add File to the list for commiting
        /// </summary>
        /// <param name="sourceFilePath">File that is added to target</param>
        /// <param name="targetFilePath">File that is added to repo</param>
        /// <param name="changeType">Change type is on of the defined CommitChangeType</param>
        /// <param name="resolutionType">File resolution in cpo is defined before commit</param>
        ISourceControlResponse AddChangeForCommitting(string sourceFilePath, string targetFilePath, CommitChangeType changeType, string resolutionType);

        /// <summary>
        /// Single-path overload of the method above for changes that have no separate source file.
        /// </summary>
        ISourceControlResponse AddChangeForCommitting(string omiSourceControlPath, CommitChangeType add, string cpoResolutionType);

        /// <summary>
        /// Commits local changes to the source control system
        /// </summary>
        /// <param name="repositoryPath"></param>
        /// <param name="comment"></param>
        /// <param name="commitRemotely">
        /// The default value is <code>false</code>.
        /// Setting this value to <code>true</code> will commit changes directly to source control 
        /// bypassing the pending changes and set option 'DisableSourceControlOnCheckout' to
        /// <code>true</code> as well
        /// <remarks>
        /// This value will be ignored if the target source control is Subversion.
        /// </remarks>        
        /// </param>
        /// <param name="checkTfsPolicies">
        /// The default value is false.        
        /// This value will be ignored if the target source control is not Team Foundation Server.
        /// </param>
        /// <returns>A localized string indicating the result</returns>
        ISourceControlResponse CommitChanges(string repositoryPath, string comment, bool commitRemotely = false, bool checkTfsPolicies = false);

        /// <summary>
        /// Gets the latest version from the source control system
        /// </summary>
        /// <param name="isRemoteAvailable">Specifies whether the remote repository is accessible</param>
        /// <param name="mainShellWindow">Owner window</param>
        bool GetLatestFromSourceControl(bool isRemoteAvailable, IWin32Window mainShellWindow);

        /// <summary>
        /// Changes the local path of the workspace
        /// </summary>
        /// <param name="scConnectionInfo">Connection info of the linked database</param>
        /// <param name="path">New local path</param>
        void ChangeWorkspaceLocalPath(ISCConnectionInfo scConnectionInfo, string path);

        /// <summary>
        /// Reverts all changes 
        /// </summary>
        /// <param name="repoConnectionAvailable">Specifies whether the connection for the repo is accessible. 
        /// If false it is assumed the repositoryPath points to a server that is not accessible</param>
        void RevertChanges(bool repoConnectionAvailable);
        
        /// <summary>
        /// Removes the checkout items from the list of items for committing
        /// </summary>
        void ResetChangeset();
        
        /// <summary>
        /// Creates a branch of this source control object and the specified target.
        /// </summary>
        /// <param name="target"></param>
        /// <param name="version"></param>
        /// <param name="commitRemotely"></param>
        /// <returns>A localized string indicating the result</returns>
        ISourceControlResponse CreateBranch(string target, ISCVersion version, bool commitRemotely = false);
        
        /// <summary>
        /// Returns Conflict when files clash; the conflicting files are added to conflictFiles.
        /// After a conflict, either call ResolveMergeConflict for each file and then
        /// CommitBranchMerge, or call CancelMerge. The out folders give the working copies of each
        /// side, and errorMessage is set on Error.
        /// </summary>
        SourceControlMergeResult BranchMerge(string source, string target, ISCVersion version, bool commitRemotely, List<string> conflictFiles, out string sourceFolder, out string targetFolder, out string errorMessage);
        
        /// <summary>
        /// The entity is one of the names collected in conflictFiles. Alternative uses the content
        /// found at solutionPath.
        /// </summary>
        SourceControlMergeResult ResolveMergeConflict(string entity, ResolveMergeConflictActionType action, string solutionPath);
        
        List<ISCVersion> GetBranchVersion(string sourceBranch);
        
        /// <summary>
        /// Abandons a merge started by BranchMerge without committing it.
        /// </summary>
        void CancelMerge();

        /// <summary>
        /// Commits pending changes to source control
        /// </summary>
        /// <param name="commitRemotely">
        /// Specify whether to commit mappings remotely to source control without leaving checked out files 
        /// in offline clone workspace or commit changes to local tfsdb tables and leave checked out files in workspace.
        /// </param>
        SourceControlMergeResult CommitBranchMerge(bool commitRemotely = false);        
        
        /// <summary>
        /// Declared as properties, so each read may query the repository again; cache the result
        /// when it is used more than once.
        /// </summary>
        List<string> GetBranches { get; }

        string GetRootRepoPath { get; }
    }

    public enum ResolveMergeConflictActionType
    {
        KeepTarget,
        TakeSource,
        Alternative,
    }
}

namespace SelsaRen.SourceControl.SC
{
    public enum SourceControlMergeResult
    {
        /// <summary>
        /// This value is the success outcome; compare against it by name.
        /// </summary>
        Successsuccessfully,
        Conflict,
        Error
    }
}
