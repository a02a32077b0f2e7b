/*
 * Declares merging between branches: Merge applies a source to a target from a source version,
 * ConflictFiles lists the files in conflict, Resolve settles each one with a
 * ResolveMergeConflictAction and an optional solution path, and Commit records the result.
 */
using System.Collections.Generic;
using SelsaRen.Common.SourceControl.Interfaces.Types;

namespace SelsaRen.Common.SourceControl.Interfaces
{
    /// <summary>
    /// Implementation of merge functionality
    /// </summary>
    public interface ISourceControlMerge
    {
        ISourceControlResponse Merge(string source, string target, long sourceVersion, string comment, bool commitRemotely = false);        
        ISourceControlFolder TargetRoot { get; } 
        ISourceControlFolder SourceRoot { get; }
        ISourceControlResponse Commit(string message = default(string), bool commitRemotely = false);
        ISourceControlResponse Resolve(string conflictFile, ResolveMergeConflictAction action, string solutionPath = null);
        ISourceControlResponse SetSource(string sourceBranch);
        void Logout();
        List<string> ConflictFiles { get; }
    }
}
