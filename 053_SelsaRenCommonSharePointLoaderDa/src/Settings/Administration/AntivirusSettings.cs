/*
 * Wraps an antivirus settings object, passed in as spObject and handed to the base type, and
 * exposes its options as typed properties: scan switches for upload and download, cleaning,
 * quarantined file download, search crawl skipping, thread count, timeout and vendor details.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Administration
{
    public class AntivirusSettings : AutoSerializingBaseItem
    {
        public AntivirusSettings(object spObject) : base(spObject)
        {
        }

        #region Properties

        public bool AllowDownload { get; internal set; }

        public bool AllowQuarantinedFileDownload { get; internal set; }

        public string AutomaticUpdateSchedule { get; internal set; }

        public bool CleaningEnabled { get; internal set; }

        public bool DownloadScanEnabled { get; internal set; }

        /// <summary>
        /// NumberOfThreads, VendorId and VendorUpdateCount are plain ints with no range check in
        /// this type.
        /// </summary>
        public int NumberOfThreads { get; internal set; }
        
        public bool SkipSearchCrawl { get; internal set; }

        public TimeSpan Timeout { get; internal set; }
                
        public bool UploadScanEnabled { get; internal set; }
        
        public int VendorId { get; internal set; }

        public int VendorUpdateCount { get; internal set; }
        
        #endregion
    }
}
