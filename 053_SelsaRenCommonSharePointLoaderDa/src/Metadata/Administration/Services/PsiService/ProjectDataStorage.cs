/*
 * Metadata wrapper that links a project data store to its server and its content database. The
 * constructor only calls the base, and both links are assigned later through internal setters.
 */
using SelsaRen.Common.SharePointLoader.Code.Helper;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.PsiService
{
    public class ProjectDataStorage : BaseMetadata
    {
        public ProjectDataStorage(object spObject)
            : base(spObject)
        {
        }

        public ServerMetadata Server { get; internal set; }

        public ContentDatabase SPDatabase { get; internal set; }
    }
}
