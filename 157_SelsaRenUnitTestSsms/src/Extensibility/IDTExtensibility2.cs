/*
 * Declares the COM add-in lifecycle interface through which the host calls for connection,
 * disconnection, add-in list updates, completed startup and the start of shutdown. ComImport, the
 * fixed Guid and the DispId values tie it to the existing COM definition, so they must stay as
 * written.
 */
using System;
using System.Runtime.InteropServices;

namespace Extensibility
{

    [ComImport, Guid("B65AD801-ABAF-11D0-BB8B-00A0C90F2744")]
    public interface IDTExtensibility2
    {
        [DispId(1)]
        void OnConnection([In, MarshalAs(UnmanagedType.IDispatch)] object Application, [In] ext_ConnectMode ConnectMode, [In, MarshalAs(UnmanagedType.IDispatch)] object AddInInst, [In] ref Array custom);
        [DispId(2)]
        void OnDisconnection([In] ext_DisconnectMode RemoveMode, [In] ref Array custom);
        [DispId(3)]
        void OnAddInsUpdate([In] ref Array custom);
        [DispId(4)]
        void OnStartupComplete([In] ref Array custom);
        [DispId(5)]
        void OnBeginShutdown([In] ref Array custom);
    }
}
