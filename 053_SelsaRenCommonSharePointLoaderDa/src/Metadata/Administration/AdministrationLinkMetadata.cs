/*
 * Wraps a single administration link as metadata holding only its URL, created by code inside this
 * assembly.
 */
using SelsaRen.Common.SharePointLoader.Code.Core;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public class AdministrationLinkMetadata : BaseMetadata
    {
        internal AdministrationLinkMetadata(object spObject) : base(spObject) { }

        #region Properties

        public string Url { get; internal set; }


        #endregion
    }
}
