/*
 * Wraps an IRepoInfo for display. The repository properties are forwarded to the wrapped object on
 * every read, so they reflect its current values. The active branch and branch list are fixed at
 * construction.
 */
using System.Collections.Generic;
using SelsaRen.SourceControl.SC;

namespace SelsaRen.SourceControlUI.UI
{
    public class RepoInfo
    {
        private readonly string m_activeBranch;
        private readonly List<string> m_branchesList;
        private readonly IRepoInfo m_repoInfo;

        /// <summary>
        /// repoInfo is not checked, so a null one makes every forwarded property throw. The
        /// optional branch values default to null.
        /// </summary>
        public RepoInfo (IRepoInfo repoInfo, string activeBranch = null, List<string> branchesList = null)
        {
            m_repoInfo = repoInfo;
            m_activeBranch = activeBranch;
            m_branchesList = branchesList;
        }

        public string ServerName => m_repoInfo.ServerName;

        public string DatabaseName => m_repoInfo.DatabaseName;

        public string Model => m_repoInfo.Model;

        public string SCType => m_repoInfo.SourceControlType;

        public string ServerUrl => m_repoInfo.ServerUrl;

        public string ProjectPath => m_repoInfo.ProjectPath;

        public string Depot => m_repoInfo.Depot;

        public bool IsNative => m_repoInfo.IsNative;

        public string ActiveBranch => m_activeBranch;

        /// <summary>
        /// Returns the same list instance passed to the constructor, or null.
        /// </summary>
        public List<string> BranchesList => m_branchesList;

        public string Repository
        {
            get => m_repoInfo.Repo;
            // Writes through to the wrapped IRepoInfo, so the new value is seen by anyone sharing
            // it.
            set => m_repoInfo.Repo = value;
        }

    }
}
