/*
 * Two authentication choices: Integrated at zero and SqlAuth at one.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database
{
    public enum DatabaseServiceInstanceAuth
    {
        Integrated = 0,
        SqlAuth = 1
    }
}
