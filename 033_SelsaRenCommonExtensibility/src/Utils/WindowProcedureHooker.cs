/*
 * Subclasses native windows by replacing each hooked window's procedure with one shared static
 * managed procedure. HookData per handle keeps the previous procedure pointer and the registered
 * managed callbacks. The first HookWindow for a handle swaps in the shared procedure, later calls
 * only add callbacks, and removing the last callback restores the saved procedure. WindowProc
 * gives a callback the first chance to handle each message and otherwise forwards it to the saved
 * procedure. All three entry points lock the shared dictionary.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SelsaRen.Common.Extensibility.Utils
{
    internal static class WindowProcedureHooker
    {
        #region Delegate declaration
        internal delegate int WindowProcedureCallbackDelegate(IntPtr windowHandle, uint message, uint wParam, int lParam, ref bool handled);
        #endregion

        #region Class declaration
        /// <summary>
        /// Per-window record holding the procedure pointer replaced at hook time plus the callbacks
        /// registered for that window.
        /// </summary>
        private class HookData
        {
            #region Variable declaration
            private readonly IntPtr m_oldWindowProcedurePointer;
            private readonly List<WindowProcedureCallbackDelegate> m_windowProcedureCallbacks = new List<WindowProcedureCallbackDelegate>();
            #endregion

            #region Constructor(s)
            internal HookData(IntPtr oldWindowProcedurePointer)
            {
                m_oldWindowProcedurePointer = oldWindowProcedurePointer;
            }
            #endregion

            #region Properties
            internal IntPtr OldWindowProcedurePointer { get { return m_oldWindowProcedurePointer; } }
            internal List<WindowProcedureCallbackDelegate> WindowProcedureCallbacks { get { return m_windowProcedureCallbacks; } }
            #endregion

            #region Methods
            /// <summary>
            /// Only the callback at index 0 is invoked. Later callbacks for the same window are not
            /// called, but each still keeps the hook installed until removed. With no callbacks it
            /// returns 0 and leaves handled false.
            /// </summary>
            internal int Call(IntPtr windowHandle, uint message, uint wParam, int lParam, ref bool handled)
            {
                return m_windowProcedureCallbacks.Count > 0 ? m_windowProcedureCallbacks[0](windowHandle, message, wParam, lParam, ref handled) : 0;
            }
            #endregion
        }
        #endregion

        #region Variable declaration
        private static readonly Dictionary<IntPtr, HookData> s_hooksDataByHandle = new Dictionary<IntPtr, HookData>();
        /// <summary>
        /// Holding the delegate in a static field keeps it from being garbage-collected. The native
        /// function pointer derived from it therefore stays valid for as long as any window uses
        /// it.
        /// </summary>
        private static readonly NativeMethods.WindowProc s_windowProcedure = WindowProc;
        private static readonly IntPtr s_windowProcedurePointer = Marshal.GetFunctionPointerForDelegate(s_windowProcedure);
        #endregion

        #region Methods
        internal static bool HookWindow(IntPtr windowHandle, WindowProcedureCallbackDelegate windowProcedureCallback)
        {
            lock (s_hooksDataByHandle)
            {
                if (!s_hooksDataByHandle.ContainsKey(windowHandle))
                {
                    // SetWindowLong returns the previous procedure. Saving it only on the first
                    // hook for a handle ensures the shared procedure is never recorded as its own
                    // predecessor.
                    s_hooksDataByHandle[windowHandle] = new HookData(NativeMethods.SetWindowLong(windowHandle, NativeMethods.GWL_WNDPROC, s_windowProcedurePointer));
                }

                // The same callback can be added more than once, and each addition needs its own
                // UnhookWindow call.
                s_hooksDataByHandle[windowHandle].WindowProcedureCallbacks.Add(windowProcedureCallback);
            }

            return true;
        }
        internal static bool UnhookWindow(IntPtr windowHandle, WindowProcedureCallbackDelegate windowProcedureCallback)
        {
            lock (s_hooksDataByHandle)
            {
                // Returns false for a handle never hooked, or for a callback not registered on it.
                // Removal uses delegate equality.
                if (!s_hooksDataByHandle.ContainsKey(windowHandle))
                {
                    return false;
                }

                var hookData = s_hooksDataByHandle[windowHandle];
                var isRemoved = hookData.WindowProcedureCallbacks.Remove(windowProcedureCallback);

                // The original procedure is restored only when the last callback goes. The entry
                // is dropped after the restore so later messages for the handle take the
                // DefWindowProc path.
                if (isRemoved && hookData.WindowProcedureCallbacks.Count <= 0)
                {
                    NativeMethods.SetWindowLong(windowHandle, NativeMethods.GWL_WNDPROC, s_hooksDataByHandle[windowHandle].OldWindowProcedurePointer);
                    s_hooksDataByHandle.Remove(windowHandle);
                }

                return isRemoved;
            }
        }
        private static int WindowProc(IntPtr hwnd, uint uMsg, uint wParam, int lParam)
        {
            lock (s_hooksDataByHandle)
            {
                if (!s_hooksDataByHandle.ContainsKey(hwnd))
                {
                    // Messages for handles without an entry go to DefWindowProc, since no saved
                    // procedure exists for them.
                    return NativeMethods.DefWindowProc(hwnd, uMsg, wParam, lParam);
                }

                var hookData = s_hooksDataByHandle[hwnd];
                if (hookData.WindowProcedureCallbacks.Count > 0)
                {
                    var handled = false;
                    var retVal = hookData.Call(hwnd, uMsg, wParam, lParam, ref handled);

                    // handled set to true returns the callback's value and suppresses the original
                    // procedure. Otherwise the message continues to the saved procedure.
                    if (handled)
                    {
                        return retVal;
                    }
                }

                var res = 0;
                try
                {
                    // Exceptions from the original procedure are swallowed and the message result
                    // is 0.
                    res = NativeMethods.CallWindowProc(hookData.OldWindowProcedurePointer, hwnd, uMsg, wParam, lParam);

                }
                catch
                {
                }

                return res;
            }
        }
        #endregion
    }
}
