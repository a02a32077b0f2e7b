/*
 * Request properties that a rule can test, numbered 0 to 7 from Url to CustomHeader, with Url as
 * the default.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public enum RequestManagementRulePropertyType
    {
        Url = 0,
        UrlReferrer = 1,
        UserAgent = 2,
        Host = 3,
        IP = 4,
        HttpMethod = 5,
        SoapAction = 6,
        CustomHeader = 7
    }
}
