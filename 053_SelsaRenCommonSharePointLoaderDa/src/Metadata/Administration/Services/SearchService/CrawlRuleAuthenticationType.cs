/*
 * Authentication kinds for crawl rules, numbered 0 to 6, with DefaultRuleAccess at zero and
 * AnonymousAccess last.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
    public enum CrawlRuleAuthenticationType
    {
        DefaultRuleAccess = 0,
        NTLMAccountRuleAccess = 1,
        BasicAccountRuleAccess = 2,
        CertificateRuleAccess = 3,
        FormRuleAccess = 4,
        CookieRuleAccess = 5,
        AnonymousAccess = 6
    }
}
