/*
 * Service error codes numbered 0 to 17 without gaps, with Success at zero as the default.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.MobileMessage
{
    public enum MobileMessageServiceErrorCode
    {
        Success = 0,
        /// <summary>
        /// Web transport failures occupy 1 to 11, and SOAP faults occupy 12 to 15.
        /// </summary>
        WebConnectFailure = 1,
        WebMessageLengthLimitExceeded = 2,
        WebNameResolutionFailure = 3,
        WebProtocolError = 4,
        WebProxyNameResolutionFailure = 5,
        WebReceiveFailure = 6,
        WebRequestProhibitedByProxy = 7,
        WebSecureChannelFailure = 8,
        WebSendFailure = 9,
        WebTimeout = 10,
        WebTrustFailure = 11,
        SoapVersionMismatchFault = 12,
        SoapMustUnderstandFault = 13,
        SoapClientFault = 14,
        SoapServerFault = 15,
        /// <summary>
        /// InvalidResponse (17) comes after UnknownError (16), so UnknownError is not the highest
        /// code.
        /// </summary>
        UnknownError = 16,
        InvalidResponse = 17
    }
}
