// Whether a login page's repository must be mapped again (its settings differ from those last tested or picked).
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard
{
    public static class ProjectRefreshHelper
    {
        /// <summary>
        /// The settings a mapping depends on, as one text.
        /// </summary>
        public static string GetRefreshHash(SourceControlConnectionInfo model)
        {
            return string.Join("|", model.SourceControlType, model.Protocol, model.RepositoryPath, model.ActiveBranch, model.Username, model.Host, model.Depot, model.Workspace);
        }

        public static bool NeedToRefresh(SourceControlConnectionInfo model, string refreshHash)
        {
            return GetRefreshHash(model) != refreshHash;
        }
    }
}
