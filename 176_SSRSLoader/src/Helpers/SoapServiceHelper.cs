/*
 * File names of the 2005, 2006 and 2010 report service endpoints, listed oldest first in ALL, plus
 * the two URL scheme names.
 */
namespace SSRSLoader.Helpers
{
    internal static class SoapServiceHelper
    {
        public static class Endpoint
        {
            public const string V2005 = "ReportService2005.asmx",
                                V2006 = "ReportService2006.asmx",
                                V2010 = "ReportService2010.asmx";

            public static readonly string[] ALL = {
            V2005,
            V2006,
            V2010
            };
        }

        public static class Schema
        {
            /// <summary>
            /// Bare lower-case scheme names, without "://".
            /// </summary>
            public const string HTTP = "http",
                                HTTPS = "https";
        }
    }
}
