/*
 * Declares the shell32 SHGetFileInfo import and the SHFILEINFO struct it fills by reference; per
 * the Win32 API, cbFileInfo carries the struct's marshaled size.
 */
using System;
using System.Runtime.InteropServices;

namespace SelsaRen.Refactor.Msvs
{
    internal static class NativeMethods
    {
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr SHGetFileInfo(string pszPath, int dwFileAttributes, ref SHFILEINFO psfi, int cbFileInfo, int uFlags);
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct SHFILEINFO
    {
        public IntPtr hIcon;
        public int iIcon;
        public int dwAttributes;
        /// <summary>
        /// Arrays of a fixed 260 and 80 chars are marshaled inline, so the struct matches the
        /// native layout of fixed buffers.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 260)]
        public char[] szDisplayName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 80)]
        public char[] szTypeName;
    }
}
