/*
 * SOAP formats numbered 0 to 2, with None at zero as the default.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.MobileMessage
{
    public enum MobileSoapFormat
    {
        None = 0,
        Document = 1,
        Rpc = 2
    }
}
