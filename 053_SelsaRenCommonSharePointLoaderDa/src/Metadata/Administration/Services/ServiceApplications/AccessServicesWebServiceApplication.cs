/*
 * Holds Access Services settings for a service application: its host, the minimum, best and server
 * versions of both protocol and system schema, and integer limits for caching, queries, memory,
 * request duration and sessions. The constructor only passes the source object to the base class.
 * Every property has an internal setter, so values are filled in from within this assembly after
 * construction.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.AccessServices;
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications
{
    public class AccessServicesWebServiceApplication : IisWebServiceApplication
    {
        public AccessServicesHost AccessServicesHost { get; internal set; }

        public Version BestProtocolVersion { get; internal set; }

        public Version BestSystemSchemaVersion { get; internal set; }

        public int CacheTimeout { get; internal set; }

        public Version MinProtocolVersion { get; internal set; }

        public Version MinSystemSchemaVersion { get; internal set; }

        public int PrivateBytesMax { get; internal set; }

        public int QueryTimeout { get; internal set; }

        public int RequestDurationMax { get; internal set; }

        public Version ServerProtocolVersion { get; internal set; }

        public Version ServerSystemSchemaVersion { get; internal set; }

        public int SessionsPerAnonymousUserMax { get; internal set; }
        
        public int SessionsPerUserMax { get; internal set; }

        public AccessServicesWebServiceApplication(object spObject) : base(spObject)
        {
        }
    }
}
