using System;

using Microsoft.SharePoint.Administration;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Apps
{
    /// <summary>
    /// Has no constructor of its own, so it needs BaseMetadata to provide a parameterless one.
    /// </summary>
    public class AppUrlsMetadata : BaseMetadata
    {
        //
        // Summary:
        //     Gets the application domain.
        //
        // Returns:
        //     System.String
        public string AppDomain { get; internal set; }

        //
        // Summary:
        //     Gets the application prefix.
        //
        // Returns:
        //     System.String
        public string AppPrefix { get; internal set; }
    }
}
