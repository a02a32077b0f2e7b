/*
 * Service instance metadata that adds a ManageLink action link; its internal constructor only
 * passes the source object to ServiceInstanceMetadata.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Instances
{
    public class OutboundMailServiceInstance : ServiceInstanceMetadata
    {
        #region Properties

        public ActionLink ManageLink { get; internal set; }

        #endregion

        #region Constructor

        internal OutboundMailServiceInstance(object spObject) : base(spObject)
        { }

        #endregion
    }
}
