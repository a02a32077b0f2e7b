/*
 * Three proxy choices: Default is 0, Direct is 1 and Proxy is 2.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
    public enum ProxyType
    {
        Default,
        Direct,
        Proxy
    }
}
