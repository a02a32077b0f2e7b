/*
 * Wraps HTML transform settings and exposes the enabled switch, the server location, the timeout,
 * and maxima for cache size and file size.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using Microsoft.SharePoint.Administration;
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Administration
{
    public class HtmlTransformSettings : AutoSerializingBaseItem
    {
        public HtmlTransformSettings(object spObject) : base(spObject)
        {
        }

        #region Properties

        public bool Enabled { get; internal set; }

        /// <summary>
        /// No unit is recorded for either size maximum; both are plain ints.
        /// </summary>
        public int MaximumCacheSize { get; internal set; }

        public int MaximumFileSize { get; internal set; }

        public string ServerLocation { get; internal set; }

        public TimeSpan Timeout { get; internal set; }

        #endregion
    }
}
