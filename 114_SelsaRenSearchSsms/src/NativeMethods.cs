using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace SelsaRen.Search.Ssms
{
    /// <summary>
    /// Contains information about a file object.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct SHFILEINFO
    {
        /// <summary>Handle to the icon that represents the file.</summary>
        public IntPtr hIcon;

        /// <summary>Index of the icon image within the system image list.</summary>
        public int iIcon;

        /// <summary>Value that indicates the attributes of the file object.</summary>
        public int dwAttributes;

        /// <summary>Display name of the file.</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 260)]
        public char[] szDisplayName;

        /// <summary>Type name of the file.</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 80)]
        public char[] szTypeName;
    }

    /// <summary>
    /// Access SHGetFileInfo of Shell32.dll
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Using "SHGetFileInfo", finds the icon associated with the item
        /// </summary>
        /// <param name="pszPath">Path to the file whose information is to be retrieved.</param>
        /// <param name="dwFileAttributes">Combination of one or more file attribute flags.</param>
        /// <param name="psfi">Pointer to a <see cref="SHFILEINFO"/>structure to receive the file information.</param>
        /// <param name="cbFileInfo">Size, in bytes, of the <see cref="SHFILEINFO"/> structure pointed to by the <paramref name="psfi"/> parameter.</param>
        /// <param name="uFlags">A variation of SHGetFileInfo is SHGetFileInfoW and is dependent on whether UNICODE is defined. A flag of type SHGFI_PIDL requires the use of the SHGetFileInfoW function. This parameter can be one of the following values.</param>

        /// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/shellcc/platform/Shell/reference/functions/shgetfileinfo.asp
        /// SHSTDAPI_(DWORD_PTR) SHGetFileInfo(LPCTSTR pszPath, DWORD dwFileAttributes,SHFILEINFO FAR *psfi, UINT cbSizeFileInfo, UINT uFlags);
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr SHGetFileInfo(string pszPath, int dwFileAttributes, ref SHFILEINFO psfi, int cbFileInfo, int uFlags);
    }
}
