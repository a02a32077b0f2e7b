/*
 * Federation authentication kinds numbered 0 to 16 without gaps, with Anonymous at zero. The
 * single-account and per-user variants are interleaved rather than grouped, for example
 * SingleAccountNTLM at 10 and PerUserNTLM at 11.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
    public enum FederationAuthType
    {
        Anonymous = 0,
        LocalNTAuth = 1,
        SingleAccountBasicAuth = 2,
        SingleAccountFormsAuthentication = 3,
        SingleAccountCookie = 4,
        ApplicationPoolIdentity = 5,
        Kerberos = 6,
        PerUserFormsAuthentication = 7,
        PerUserCookie = 8,
        SSO = 9,
        SingleAccountNTLM = 10,
        PerUserNTLM = 11,
        SingleAccountDigest = 12,
        PerUserDigest = 13,
        PerUserBasicAuth = 14,
        Custom = 15,
        PerUserCustom = 16
    }
}
