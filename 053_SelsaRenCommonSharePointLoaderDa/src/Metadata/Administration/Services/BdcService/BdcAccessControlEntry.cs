/*
 * One access control entry wrapped through BaseMetadata, exposing a display name, an identity name
 * and the Bdc rights it grants.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.BdcService
{
    public class BdcAccessControlEntry : BaseMetadata
    {
        #region Properties

        public string DisplayName { get; internal set; }
        public string IdentityName { get; internal set; }
        public BdcRights Rights { get; internal set; }

        #endregion

        #region Constructor

        public BdcAccessControlEntry(object spObject) : base(spObject)
        {
        }

        #endregion
    }
}
