/*
 * Carries one action link's type, prompt text and URL; only code in this assembly can construct
 * it, since the constructor is internal.
 */
using SelsaRen.Common.SharePointLoader.Code.Core;
using Microsoft.SharePoint;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public class ActionLink : BaseMetadata
    {
        internal ActionLink(object spObject) : base(spObject) { }

        #region Properties
        public ActionLinkType LinkType { get; internal set; }


        public string PromptMessage { get; internal set; }


        public string Url { get; internal set; }
        #endregion


    }
}
