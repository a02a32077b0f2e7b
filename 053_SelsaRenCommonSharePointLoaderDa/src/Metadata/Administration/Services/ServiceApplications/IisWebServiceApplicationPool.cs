/*
 * Records an IIS application pool as a persisted item whose only added data is the process
 * account, set through an internal setter.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Security;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications
{
    public class IisWebServiceApplicationPool : PersistedBaseItem
    {
        public ProcessAccount ProcessAccount { get; internal set; }

        public IisWebServiceApplicationPool(object spObject) : base(spObject)
        {
        }
    }
}
