/*
 * Condition fields numbered 0 to 5, with Cookie first and the default, and UserId last.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Diagnostics
{
    public enum DiagnosticsConditionField
    {
        Cookie = 0, 
        Header, 
        Url, 
        UrlParam,
        MachineName,
        UserId
    }
}
