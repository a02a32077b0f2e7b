/*
 * Plain data holder for one health report entry: category, failing server and service, severity,
 * title and last-modified time. Unlike most types here, it does not derive from BaseMetadata.
 */
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Diagnostics
{
    public class HealthReport
    {
        public HealthReport() { }

        #region Properties
        public String Category { get; internal set; }


        public String FailingServer { get; internal set; }


        public String FailingService { get; internal set; }


        public DateTime LastModified { get; internal set; }


        public String Severity { get; internal set; }


        public String Title { get; internal set; }


        #endregion

    }
}
