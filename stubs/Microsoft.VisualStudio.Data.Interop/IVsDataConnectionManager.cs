// Stand-in for Visual Studio's data connection manager (Microsoft.VisualStudio.Data.Interop, not served): opens the data connection of a provider and connection string; the host serves it.
using System;

namespace Microsoft.VisualStudio.Data.Interop
{
    public interface IVsDataConnectionManager
    {
        IVsDataConnection GetDataConnection(ref Guid provider, string connectionString, bool encryptedString);
    }
}
