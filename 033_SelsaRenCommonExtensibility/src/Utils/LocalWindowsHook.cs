/*
 * Wraps a Windows hook installed for the calling thread. A constructor fixes the hook type and the
 * callback. Install registers that callback through Win32Methods.SetWindowsHookEx and keeps the
 * returned handle; Uninstall releases it and resets the handle, which IsInstalled tests against
 * zero. With the default callback, CoreHookProc turns each call with a non-negative code into a
 * HookInvoked event and then passes the call on with CallNextHookEx.
 */
using System;

namespace SelsaRen.Common.Extensibility.Utils
{
    #region HookEventArgs

    public class HookEventArgs : System.EventArgs
    {
        /// <summary>
        /// Raw values from the hook call, not decoded; what they mean depends on the hook type.
        /// </summary>
        public int HookCode { get; set; } 
        public System.IntPtr LParam { get; set; }
        public System.IntPtr WParam { get; set; }
    }

    #endregion HookEventArgs

    #region LocalWindowsHook

    public class LocalWindowsHook
    {
        #region Enum/Delegate declaration

        public delegate void HookEventHandler(object sender, HookEventArgs e);
        public delegate int HookProc(int code, System.IntPtr wParam, System.IntPtr lParam);

        #endregion Enum/Delegate declaration

        #region Defines

        private System.IntPtr m_hHook = System.IntPtr.Zero;

        #endregion Defines

        #region Properties

        /// <summary>
        /// Held per instance, so each hook keeps its own delegate. Storing it also keeps
        /// the delegate referenced while native code may call it.
        /// </summary>
        protected HookProc FilterFunc { get; set; }

        protected System.IntPtr HHook
        {
            get { return m_hHook; }
            set { m_hHook = value; }
        }

        protected HookType HookType { get; set; }
        public bool IsInstalled => HHook != System.IntPtr.Zero;

        #endregion Properties

        #region Method Definitions

        public LocalWindowsHook(HookType hook)
        {
            this.HookType = hook;
            FilterFunc = new HookProc(this.CoreHookProc);
        }

        /// <summary>
        /// A supplied func replaces CoreHookProc, so HookInvoked is raised only if func itself
        /// arranges it.
        /// </summary>
        public LocalWindowsHook(HookType hook, HookProc func)
        {
            this.HookType = hook;
            FilterFunc = func;
        }

        public void Install()
        {
            // A zero module handle plus the current thread's id limit the hook to this thread, so
            // Install has to run on the thread whose activity is to be observed.
            HHook = Win32Methods.SetWindowsHookEx(this.HookType, FilterFunc, System.IntPtr.Zero, System.AppDomain.GetCurrentThreadId());
        }

        public void Uninstall()
        {
            Win32Methods.UnhookWindowsHookEx(HHook);
            HHook = IntPtr.Zero;
        }

        protected int CoreHookProc(int code, System.IntPtr wParam, System.IntPtr lParam)
        {
            // Negative codes are passed straight on without raising the event, as the hook
            // convention requires.
            if (code < 0)
            {
                return Win32Methods.CallNextHookEx(HHook, code, wParam, lParam);
            }

            HookEventArgs e = new HookEventArgs()
            {
                HookCode = code,
                WParam = wParam,
                LParam = lParam
            };

            OnHookInvoked(e);

            return Win32Methods.CallNextHookEx(HHook, code, wParam, lParam);
        }

        protected void OnHookInvoked(HookEventArgs e)
        {
            if (this.HookInvoked != null) { this.HookInvoked(this, e); }
        }

        #endregion Method Definitions

        #region Event Definitions

        public event HookEventHandler HookInvoked;

        #endregion Event Definitions
    }

    #endregion LocalWindowsHook
}
