/*
 * Declares the ole32 ProgIDFromCLSID import, which returns a COM class's ProgID for a CLSID.
 */
using System;
using System.Runtime.InteropServices;

namespace SelsaRen.Common.SsisLoader
{
  internal static class NativeMethods
  {
    [DllImport("ole32.dll")]
    internal static extern int ProgIDFromCLSID([In] ref Guid clsid, 
        [MarshalAs(UnmanagedType.LPWStr)] out string lplpszProgID);
  }
}
