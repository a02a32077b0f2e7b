/*
 * A web's theme description and background image URI; only code in this assembly can create it.
 */
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Web
{
    public class ThemeInfo : BaseMetadata
    {
        internal ThemeInfo(object spObject) : base(spObject)
        {
        }

        public string AccessibleDescription { get; internal set; }
        public Uri ThemeBackgroundImageUri { get; internal set; }
    }
}
