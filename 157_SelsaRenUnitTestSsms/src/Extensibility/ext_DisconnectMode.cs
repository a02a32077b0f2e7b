/*
 * Lists the disconnection modes passed to OnDisconnection. Their values are numbered from zero in
 * order, so the member order matters.
 */
using System.Runtime.InteropServices;

namespace Extensibility
{
    [Guid("289E9AF2-4973-11D1-AE81-00A0C90F26F4")]
    public enum ext_DisconnectMode
    {
        ext_dm_HostShutdown,
        ext_dm_UserClosed,
        ext_dm_UISetupComplete,
        ext_dm_SolutionClosed
    }
}
