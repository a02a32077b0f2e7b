/*
 * Data a client sends to web messaging: product id and version, licence tier, count and expiry,
 * the event being reported, and a version number.
 */
using System;

namespace Quest.WebMessaging.Shared.Common
{
    public class WebMessagingRequest
    {
        public string ProductAppId { get; set; }

        public int ProductAppVersion { get; set; }

        public ProductLicenceType LicenceType { get; set; }

        public int NumberOfLicences { get; set; }

        public DateTimeOffset LicenceExpiration { get; set; }

        public AppEventType EventType { get; set; }

        public int Version { get; set; }
    }
}
