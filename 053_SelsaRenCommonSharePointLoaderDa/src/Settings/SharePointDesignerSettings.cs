/*
 * Wraps SharePoint Designer settings without adding any members; it only passes the source object
 * to BaseMetadata, and only this assembly can create one.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using Microsoft.SharePoint.Administration;

namespace SelsaRen.Common.SharePointLoader.Data.Settings
{
    public class SharePointDesignerSettings : BaseMetadata
    {
        #region Constructor

        internal SharePointDesignerSettings(object spObject) : base(spObject)
        {
        }

        #endregion        
    }
}
