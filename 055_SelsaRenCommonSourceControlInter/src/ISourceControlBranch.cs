/*
 * Declares branching for a provider: creating a branch from a source version, with an optional
 * comment and remote commit, plus listing the branches and the current one.
 */
using System.Collections.Generic;
using SelsaRen.Common.SourceControl.Interfaces.Types;

namespace SelsaRen.Common.SourceControl.Interfaces
{
    /// <summary>
    /// Implementation of branch functionality
    /// </summary>
    public interface ISourceControlBranch
    {
        ISourceControlResponse CreateBranch(string target, long sourceVersion, string comment = null, bool commitRemotely = false);
        List<string> BranchesList { get; }
        string CurrentBranch { get; }
    }
}
