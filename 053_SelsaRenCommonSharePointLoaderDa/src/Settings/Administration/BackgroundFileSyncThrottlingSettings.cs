/*
 * Wraps a background file sync throttling settings object and exposes its two transfer limits plus
 * a window count and window size.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using Microsoft.SharePoint.Administration;
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Administration
{
    public class BackgroundFileSyncThrottlingSettings : AutoSerializingBaseItem
    {
        public BackgroundFileSyncThrottlingSettings(object spObject) : base(spObject)
        {
        }

        #region Properties

        public int BackgroundTransferLimit { get; internal set; }

        public int GlobalBackgroundTransferLimit { get; internal set; }

        /// <summary>
        /// WindowCount and WindowSize have public setters, unlike the two limits, so code outside
        /// this assembly can change them.
        /// </summary>
        public int WindowCount { get; set; }

        public TimeSpan WindowSize { get; set; }

        #endregion
    }
}
