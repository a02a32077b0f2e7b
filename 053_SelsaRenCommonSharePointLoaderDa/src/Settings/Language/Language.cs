/*
 * Wraps one language and exposes its display name, its language tag and its LCID; only this
 * assembly can construct one.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata;
using Microsoft.SharePoint.Administration;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Language
{
    public class Language : BaseMetadata
    {
        #region Constructor

        internal Language(object spObject) : base (spObject)
        {
        }

        #endregion

        #region Properties

        public string DisplayName { get; internal set; }

        public string LanguageTag { get; internal set; }

        public int LCID { get; internal set; }

        #endregion
    }
}
