/*
 * P/Invoke declaration of ole32's ProgIDFromCLSID, which returns the ProgID string registered for
 * a COM class GUID.
 */
using System;
using System.Runtime.InteropServices;

namespace SelsaRen.Common.SsisLoader
{
    internal static class NativeMethods
    {
        [DllImport("ole32.dll")]
        internal static extern int ProgIDFromCLSID([In]ref Guid clsid,
                                                   [MarshalAs(UnmanagedType.LPWStr)] out string lplpszProgID);
    }
}
