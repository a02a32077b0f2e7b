/*
 * Wraps an object as BaseMetadata that carries a single file-extension string; the internal
 * constructor means only this assembly can create instances.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Excel;


namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications
{
    public class Extension : BaseMetadata
    {
        internal Extension( object spObject ) : base( spObject )
        {
            
        }

        #region Properties

        public string FileExtension { get; internal set; }

        #endregion
    }
}
