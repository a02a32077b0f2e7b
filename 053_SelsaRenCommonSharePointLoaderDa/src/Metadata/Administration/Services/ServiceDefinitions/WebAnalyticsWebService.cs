/*
 * Adds a string-to-string Settings dictionary to IisWebService and inherits its LoadTopology, so
 * Applications gets IisWebServiceApplication entries.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.WebApplication;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions
{
    public class WebAnalyticsWebService : IisWebService
    {
        #region Constructors

        public WebAnalyticsWebService(object spObject) : base(spObject)
        {

        }

        #endregion

        #region Properties

        public Dictionary<string, string> Settings { get; internal set; }

        #endregion

    }
}
