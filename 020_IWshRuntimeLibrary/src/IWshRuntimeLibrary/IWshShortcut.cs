using System;
using System.Reflection;
using System.Runtime.InteropServices;
namespace IWshRuntimeLibrary
{
    /// <summary>
    /// Only the members used here are declared, with vtable gap placeholders for the rest; each DispId
    /// must match the COM interface, and the declaration order must follow its vtable order.
    /// </summary>
    [TypeIdentifier]
    [Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
    [DefaultMember("FullName")]
    [ComImport]
    public interface IWshShortcut
    {
        void _VtblGap1_10();
        [DispId(1005)]
        string TargetPath { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        void _VtblGap2_2();
        [DispId(1007)]
        string WorkingDirectory { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] [param: In] set; }
        void _VtblGap3_1();
        [DispId(2001)]
        void Save();
    }
}
