/*
 * Service instance metadata with a virtual ProvisionAutoStart flag; the internal constructor
 * forwards its source object to ServiceInstanceMetadata and adds nothing else.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Instances
{
    public class WindowsServiceInstance : ServiceInstanceMetadata
    {
        #region Properties

        public virtual bool ProvisionAutoStart { get; internal set; }

        #endregion

        #region Constructor

        internal WindowsServiceInstance(object spObject) : base(spObject)
        { }

        #endregion
    }
}
