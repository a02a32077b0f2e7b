/*
 * Declares the entry point for one concrete source control system. Login takes a connection string
 * and an optional local repository path, Root exposes the folder tree, and ChangeSet, Branch and
 * Merge expose the other feature interfaces. Logout ends the session, and RefreshMode selects how
 * item data is refreshed.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.SourceControl.Interfaces.Types;

namespace SelsaRen.Common.SourceControl.Interfaces
{
    /// <summary>
    /// Implements one concrete source control system
    /// </summary>
    public interface ISourceControlImplementor
    {
        ISourceControlFolder Root { get; }
        ISourceControlChangeSet ChangeSet { get; set; }
        ISourceControlBranch Branch { get; set; }
        ISourceControlMerge Merge { get; set; }
        string Version { get; }
        string LoginName { get; }
        string LocalPath { get; set; }
        bool IsLabelsSupported { get; }
        bool IsPolicyCheckingEnabled { get; set; }
        RefreshMode RefreshMode { get; set; }
        int CommentMaxLength { get; }
        string Activebranch { get; set; }
        List<string> BranchesList { get; }

        /// <summary>
        /// By default it connects to the remote with a ten-second timeout, and the browse, file and
        /// ssh flags are off.
        /// </summary>
        void Login(string connectionString, string localRepositoryPath = null, bool connectToRemote = true,
            int timeout = 10, bool browse = false, bool file = false, bool ssh = false);

        void Logout();
        void Invalidate();
        bool RemoveMapping(string localPath);
        bool SetClientLocalPath(string localRepositoryPath, string connectionString);
    }
}
