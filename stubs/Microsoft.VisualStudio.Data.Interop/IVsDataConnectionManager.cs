// Stand-in for Visual Studio's data connection manager (Data.Interop), which only the running IDE provides: opens a data connection for a provider and connection string.
using System;

namespace Microsoft.VisualStudio.Data.Interop
{
    public interface IVsDataConnectionManager
    {
        IVsDataConnection GetDataConnection(ref Guid provider, string connectionString, bool encryptedString);
    }
}
