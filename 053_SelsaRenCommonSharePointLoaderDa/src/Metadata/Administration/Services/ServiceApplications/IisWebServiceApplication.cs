/*
 * Adds the web-hosting details shared by the IIS-based service applications: the application pool,
 * the default endpoint and full endpoint list, the terms-of-service address and the base Uri. The
 * constructor only forwards the source object to ServiceApplication.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications
{
    public class IisWebServiceApplication : ServiceApplication
    {
        public IisWebServiceApplicationPool ApplicationPool { get; internal set; }
        public IisWebServiceEndpoint DefaultEndpoint { get; internal set; }
        public List<IisWebServiceEndpoint> Endpoints { get; internal set; }
        public Uri TermsOfServiceUri { get; internal set; }
        public Uri Uri { get; internal set; }

        public IisWebServiceApplication(object spObject) : base(spObject)
        {
        }
    }
}
