/*
 * Captures content deployment settings: whether incoming jobs are accepted, the default report
 * count per job, export and import server names, the secure-connection requirement and the
 * temporary folder.
 */
using SelsaRen.Common.SharePointLoader.Code.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public class ContentDeploymentSettings : BaseMetadata
    {
        #region Constructor
        internal ContentDeploymentSettings(Object spObject) : base(spObject) { }
        #endregion



        #region Properties
        public bool AcceptIncomingJobs { get; internal set; }


        /// <summary>
        /// Unsigned, so the value is never negative.
        /// </summary>
        public uint DefaultReportsPerJob { get; internal set; }


        public string ExportWebServer { get; internal set; }


        public string ImportWebServer { get; internal set; }


        public bool RequiresSecureConnection { get; internal set; }


        public string TemporaryFolder { get; internal set; }
        #endregion


    }
}
