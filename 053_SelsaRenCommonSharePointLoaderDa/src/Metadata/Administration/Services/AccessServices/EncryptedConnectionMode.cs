/*
 * Two modes: None at zero and Connection at one.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.AccessServices
{
    public enum EncryptedConnectionMode
    {
        None = 0,
        Connection = 1
    }
}
