/*
 * Lists the connection modes passed to OnConnection. Their values are numbered from zero in
 * declaration order, so reordering the members changes them.
 */
using System.Runtime.InteropServices;

namespace Extensibility
{
    [Guid("289E9AF1-4973-11D1-AE81-00A0C90F26F4")]
    public enum ext_ConnectMode
    {
        ext_cm_AfterStartup,
        ext_cm_Startup,
        ext_cm_External,
        ext_cm_CommandLine,
        ext_cm_Solution,
        ext_cm_UISetup
    }
}
