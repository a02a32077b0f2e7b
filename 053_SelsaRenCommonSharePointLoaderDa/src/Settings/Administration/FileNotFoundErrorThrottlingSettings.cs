/*
 * Wraps throttling settings for file-not-found errors: the switch, the error code and the error
 * limit, the throttled build number and client ID, and the window count and size.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using Microsoft.SharePoint.Administration;
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Administration
{
    public class FileNotFoundErrorThrottlingSettings : AutoSerializingBaseItem
    {
        public FileNotFoundErrorThrottlingSettings(object spObject) : base(spObject)
        {
        }

        #region Properties

        public int ErrorCode { get; internal set; }

        public int FileNotFoundErrorLimit { get; internal set; }

        public string ThrottledBuildNumber { get; internal set; }

        public string ThrottledClientID { get; internal set; }

        public bool ThrottlingEnabled { get; internal set; }

        /// <summary>
        /// Unlike the background file sync wrapper, both window properties here can be set only
        /// inside this assembly.
        /// </summary>
        public int WindowCount { get; internal set; }

        public TimeSpan WindowSize { get; internal set; }
        
        #endregion
    }
}
