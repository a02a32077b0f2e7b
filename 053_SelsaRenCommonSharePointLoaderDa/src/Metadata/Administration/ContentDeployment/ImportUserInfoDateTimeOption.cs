/*
 * Three import options numbered 0 to 2, with None as the default value.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.ContentDeployment
{
    public enum ImportUserInfoDateTimeOption
    {
        None = 0,
        ReplaceUserWithSystemAccount = 1,
        ImportAll = 2
    }
}
