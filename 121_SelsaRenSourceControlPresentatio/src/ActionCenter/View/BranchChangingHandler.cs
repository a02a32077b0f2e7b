// The action center's branch switch (the link's active branch set and its latest version taken through the link's
// driver; the options saved, or the old branch kept when that fails).
using System;
using SelsaRen.Common.SC;
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.SourceControl.Presentation.ActionCenter.View
{
    public class BranchChangingHandler
    {
        private readonly LinkDatabaseInfo m_linkDatabaseInfo;

        public BranchChangingHandler(LinkDatabaseInfo linkDatabaseInfo)
        {
            m_linkDatabaseInfo = linkDatabaseInfo;
        }

        public bool ChangeActiveBranch(string newBranchName, Action branchChanged)
        {
            var connectionInfo = m_linkDatabaseInfo.SourceControlConnectionInfo;
            var oldBranchName = connectionInfo.ActiveBranch;
            connectionInfo.ActiveBranch = newBranchName;
            if (!connectionInfo.Driver().InvokeSafe(sc => sc.GetLatest(true)))
            {
                connectionInfo.ActiveBranch = oldBranchName;
                return false;
            }

            NewApplicationOptions.Instance.Save();
            branchChanged();
            return true;
        }
    }
}
