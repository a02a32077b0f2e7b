// Stand-in for Visual Studio's Server Explorer data connections service (Data.Interop), which only the running IDE provides: the connections listed by index.
using System;

namespace Microsoft.VisualStudio.Data.Interop
{
    public interface IVsDataConnectionsService
    {
        int Count { get; }

        string GetConnectionName(int index);

        Guid GetProvider(int index);

        string GetConnectionString(int index);
    }
}
