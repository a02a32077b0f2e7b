using Microsoft.SharePoint.Administration;

using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Features;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Server
{
    /// <summary>
    /// Describes one installed update as read for the farm; every property is a plain string copied
    /// from the source.
    /// </summary>
    public class UpdateMetadata
    {
        //
        // Summary:
        //     Gets the caption of your update.
        //
        // Returns:
        //     System.String
        public string Caption { get; internal set; }
        //
        // Summary:
        //     Gets the description of your update.
        //
        // Returns:
        //     System.String
        public string Description { get; internal set; }
        //
        // Summary:
        //     Gets the hot fix ID of your update.
        //
        // Returns:
        //     System.String
        public string HotFixID { get; internal set; }
        //
        // Summary:
        //     Gets the link to your update hot fix.
        //
        // Returns:
        //     System.String
        [Data.Ignore]
        public string HotFixLink
        {
            // Computed on each read and marked Ignore, so it is never stored alongside the other
            // fields.
            get
            {
                // An empty or null HotFixID yields an empty string rather than a link.
                if (!string.IsNullOrEmpty(this.HotFixID))
                {
                    // Substring(2) drops the first two characters of the ID, e.g. "KB2553919"
                    // becomes "2553919". An ID shorter than two characters throws
                    // ArgumentOutOfRangeException here.
                    return string.Format("http://support.microsoft.com/?kbid={0}", this.HotFixID.Substring(2));
                }
                return string.Empty;
            }
        }
        //
        // Summary:
        //     Gets the name of the user who installed your update.
        //
        // Returns:
        //     System.String
        public string InstalledBy  { get; set; }
        //
        // Summary:
        //     Gets the index of the farm where your update is installed.
        //
        // Returns:
        //     System.String
        public string InstalledOn { get; set; }
    }
}
