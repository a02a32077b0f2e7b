/*
 * Carries product, server, SKU name, status and version as plain strings; all setters are
 * internal, so outside code only reads them.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Server
{
    public class SharePointProductInfo
    {
        #region Properties

        public string Product { get; internal set; }
        public string Server { get; internal set; }
        public string SkuName { get; internal set; }
        public string Status { get; internal set; }
        public string Version { get; internal set; }

        #endregion
    }
}
