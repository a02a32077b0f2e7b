/*
 * Lists three login types, 0 to 2; both extra names alias SqlServerAuthentication's 1.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.Service
{
    public enum AuthenticationType
    {
        NtAuthentication,

        SqlServerAuthentication,

        AzureAdPassword,
        SQLServerAuthentication = SqlServerAuthentication,
        SqlServerAccount = SqlServerAuthentication
    }
}
