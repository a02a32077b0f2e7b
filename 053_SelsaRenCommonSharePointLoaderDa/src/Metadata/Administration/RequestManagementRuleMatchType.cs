/*
 * Four match kinds numbered 0 to 3, with Equals at zero as the default.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public enum RequestManagementRuleMatchType
    {
        Equals = 0,
        Regex = 1,
        StartsWith = 2,
        EndsWith = 3
    }
}
