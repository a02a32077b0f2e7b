using System;
using System.Runtime.InteropServices;

namespace SelsaRen.Refactor.Ssms
{
    internal static class NativeMethods
    {
        /// <summary>
        /// Shell call that fills SHFILEINFO for a path; cbFileInfo must be the marshalled size of
        /// the struct.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr SHGetFileInfo(string pszPath, int dwFileAttributes, ref SHFILEINFO psfi, int cbFileInfo, int uFlags);
    }

    /// <summary>
    /// Field order and fixed array sizes must match the native layout: 260 chars for the display
    /// name, 80 for the type name.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct SHFILEINFO
    {
        public IntPtr hIcon;   
        public int iIcon;  
        public int dwAttributes;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 260)]
        public char[] szDisplayName; 
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 80)]
        public char[] szTypeName; 
    };
}
