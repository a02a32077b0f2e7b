/*
 * Unknown is zero, so the two real modes take the values 1 and 2.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database
{
    public enum DatabaseAuthenticationMode
    {
        Unknown = 0,
        WindowsAuthentication,
        SQLAuthentication
    }
}
