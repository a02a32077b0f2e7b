/*
 * Subclasses native windows by swapping each hooked window's procedure pointer for one shared
 * static procedure. The previous pointer and the registered managed callbacks are kept per handle.
 * The shared procedure hands each message to a callback and, unless it is marked handled, passes
 * it on to the saved procedure. A handle's original procedure is restored when its last callback
 * is unhooked. One lock around the dictionary guards hooking, unhooking and message dispatch.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SelsaRen.Common.Extensibility.Utils
{
    internal static class WindowProcedureHooker
    {
        internal delegate int WindowProcedureCallbackDelegate(IntPtr windowHandle, uint message, uint wParam, int lParam,
                                                              ref bool handled);

        private static readonly Dictionary<IntPtr, HookData> s_hooksDataByHandle;
        /// <summary>
        /// The delegate is held in a static field for the life of the type, so it is not garbage
        /// collected while native code still calls it through the pointer made from it.
        /// </summary>
        private static readonly NativeMethods.WindowProc s_windowProcedure;
        private static readonly IntPtr s_windowProcedurePointer;

        static WindowProcedureHooker()
        {
            s_hooksDataByHandle = new Dictionary<IntPtr, HookData>();
            s_windowProcedure = WindowProc;
            s_windowProcedurePointer = Marshal.GetFunctionPointerForDelegate(s_windowProcedure);
        }

        internal static bool HookWindow(IntPtr windowHandle, WindowProcedureCallbackDelegate windowProcedureCallback)
        {
            lock (s_hooksDataByHandle)
            {
                // The window procedure is replaced only for the first hook on a handle, and the
                // pointer that SetWindowLong returns is saved for chaining. The same callback can
                // be added more than once, and the method always returns true.
                if (!(s_hooksDataByHandle.ContainsKey(windowHandle)))
                {
                    s_hooksDataByHandle[windowHandle] = new HookData(
                        NativeMethods.SetWindowLong(windowHandle, NativeMethods.GWL_WNDPROC, s_windowProcedurePointer));
                }

                s_hooksDataByHandle[windowHandle].WindowProcedureCallbacks.Add(windowProcedureCallback);
                return true;
            }
        }

        internal static bool UnhookWindow(IntPtr windowHandle, WindowProcedureCallbackDelegate windowProcedureCallback)
        {
            lock (s_hooksDataByHandle)
            {
                if (!(s_hooksDataByHandle.ContainsKey(windowHandle)))
                    return false;

                HookData hookData = s_hooksDataByHandle[windowHandle];
                bool removed = hookData.WindowProcedureCallbacks.Remove(windowProcedureCallback);
                // List.Remove takes out one occurrence. The original procedure is put back, and
                // the handle forgotten, only when that removal empties the list.
                if (removed && hookData.WindowProcedureCallbacks.Count <= 0)
                {
                    NativeMethods.SetWindowLong(windowHandle, NativeMethods.GWL_WNDPROC,
                                                s_hooksDataByHandle[windowHandle].OldWindowProcedurePointer);
                    s_hooksDataByHandle.Remove(windowHandle);
                }
                return removed;
            }
        }

        private static int WindowProc(IntPtr hwnd, uint uMsg, uint wParam, int lParam)
        {
            lock (s_hooksDataByHandle)
            {
                // A handle with no hook data has no saved procedure to chain to, so the message
                // goes to DefWindowProc.
                if (!(s_hooksDataByHandle.ContainsKey(hwnd)))
                    return NativeMethods.DefWindowProc(hwnd, uMsg, wParam, lParam);

                HookData hookData = s_hooksDataByHandle[hwnd];

                if (hookData.WindowProcedureCallbacks.Count > 0)
                {
                    bool handled = false;
                    // Only the first registered callback sees the message (see HookData.Call). If
                    // it sets handled, its result is returned and the saved procedure is not
                    // called.
                    int result = hookData.Call(hwnd, uMsg, wParam, lParam, ref handled);
                    if (handled)
                        return result;
                }

                int returnValue = 0;
                try
                {
                    // An exception from the chained procedure is swallowed, and 0 is returned
                    // instead. The lock is still held during this call, and Monitor locks can be
                    // re-entered by the same thread, so a nested message on this thread can run
                    // this procedure again.
                    returnValue = NativeMethods.CallWindowProc(hookData.OldWindowProcedurePointer, hwnd, uMsg, wParam,
                                                               lParam);
                }
                catch
                {
                }
                return returnValue;
            }
        }

        private class HookData
        {
            private readonly IntPtr m_oldWindowProcedurePointer;
            private readonly List<WindowProcedureCallbackDelegate> m_windowProcedureCallbacks;

            internal HookData(IntPtr oldWindowProcedurePointer)
            {
                m_oldWindowProcedurePointer = oldWindowProcedurePointer;
                m_windowProcedureCallbacks = new List<WindowProcedureCallbackDelegate>();
            }

            internal IntPtr OldWindowProcedurePointer
            {
                get { return m_oldWindowProcedurePointer; }
            }

            internal List<WindowProcedureCallbackDelegate> WindowProcedureCallbacks
            {
                get { return m_windowProcedureCallbacks; }
            }

            internal int Call(IntPtr windowHandle, uint message, uint wParam, int lParam, ref bool handled)
            {
                if (m_windowProcedureCallbacks.Count <= 0)
                    return 0;
                return m_windowProcedureCallbacks[0](windowHandle, message, wParam, lParam, ref handled);
            }
        }
    }
}
