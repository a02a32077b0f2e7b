/*
 * Carries the product id, version, license data, state and update flag, sent as JSON to the
 * messaging service.
 */
using System;

namespace SelsaRen.Common.WebMessaging
{
    public class WebMessagingRequest
    {
        public DateTime LicenceExpiration { get; set; }
        public int NumberOfLicences { get; set; }
        public long ProductAppId { get; set; }
        public string ProductAppVersion { get; set; }
        public ProductState State { get; set; }
        public bool Updated { get; set; }

        public WebMessagingRequest()
        {
        }
    }
}
