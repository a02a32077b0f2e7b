using System;
using System.Reflection;
using System.Runtime.InteropServices;
namespace IWshRuntimeLibrary
{
    /// <summary>
    /// Only the members used here are declared; each DispId must match the COM interface, not the
    /// declaration order.
    /// </summary>
    [TypeIdentifier]
    [Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
    [DefaultMember("FullName")]
    [ComImport]
    public interface IWshShortcut
    {
        [DispId(1005)]
        string TargetPath { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1007)]
        string WorkingDirectory { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] [param: In] set; }
        [DispId(2001)]
        void Save();
    }
}
