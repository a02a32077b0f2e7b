// Stand-in for Visual Studio's data connections service (Microsoft.VisualStudio.Data.Interop, not served): the Server Explorer's list of data connections, by index; the host serves it.
using System;

namespace Microsoft.VisualStudio.Data.Interop
{
    public interface IVsDataConnectionsService
    {
        int Count { get; }

        string GetConnectionName(int connectionIndex);

        Guid GetProvider(int connectionIndex);

        string GetConnectionString(int connectionIndex);
    }
}
