/*
 * Callback that returns a package password for a given connection, storage type and path.
 */
using System.Security;

namespace SelsaRen.Common.SsisLoader
{
    public interface IPackagePasswordProvider
    {
        string GetPassword(Connection packageConnection, StorageType storageType, string path);
    }
}
