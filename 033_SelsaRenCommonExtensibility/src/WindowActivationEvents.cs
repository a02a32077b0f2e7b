using System;
namespace SelsaRen.Common.Extensibility
{
    /// <summary>
    /// Provides access to the WindowActivation system event
    /// </summary>
    public class WindowActivationEvents : BaseEvents
    {
        /// <summary>
        /// Windows message: window activate
        /// </summary>
        private const int WM_ACTIVATE = 0x6;
        
        /// <summary>
        /// Window is active
        /// </summary>
        private const int WA_ACTIVE = 1;
        
        /// <summary>
        /// Window activates from user interaction
        /// </summary>
        private const int WA_CLICKACTIVE = 2;
        
        /// <summary>
        /// Window is inactive window
        /// </summary>
        private const int WA_INACTIVE = 0;

        /// <summary>
        /// Holds IntPtr(-1) after a deactivation. Otherwise it holds the window last activated,
        /// starting with the thread's active window at construction.
        /// </summary>
        private IntPtr m_activeHwnd;

        /// <summary>
        /// Creates global instance of the class
        /// Listens for the window activation client notifications
        /// </summary>
        public WindowActivationEvents()
        {
            // The callback sees messages sent to windows and only observes them here; nothing is
            // written back.
            SystemEventTrapper =
                        new SystemEventTrapper(
                        HookType.CallWindowProcedure, false);
            SystemEventTrapper.Callback +=
                        CallWindowProcHookCallback;
            m_activeHwnd = NativeMethods.GetActiveWindow();
        }

        /// <summary>
        /// Occurs when the user moves between tool windows in some way.
        /// For example, switching between the auto-hide and fixed modes with a window
        /// </summary>
        public event EventHandler Activated;

        /// <summary>
        /// Current hwnd that represents the active window
        /// </summary>
        public IntPtr ActiveHwnd
        {
            get { return m_activeHwnd; }
        }

        /// <summary>
        /// Callback to manage Window activation events
        /// </summary>
        private void CallWindowProcHookCallback(object sender, CallbackEventArgs e)
        {
            if (!Enabled)
            {
                return;
            }

            NativeMethods.CWPSTRUCT message =
               (NativeMethods.CWPSTRUCT)System.Runtime.InteropServices.Marshal.PtrToStructure(
               e.LongParameter, typeof(NativeMethods.CWPSTRUCT));

            if (message.message == WM_ACTIVATE)
            {
                // The low word of wParam holds the WA_ state. The ushort cast discards the high
                // word.
                switch ((ushort)(int)message.wParameter)
                {
                    case WA_ACTIVE:
                    case WA_CLICKACTIVE:
                        {
                            m_activeHwnd = message.hwnd;
                            if (Activated != null)
                            {
                                Activated(this, new EventArgs());
                            }
                            break;
                        }
                    // Activated is raised on deactivation too. Handlers tell the cases apart by
                    // ActiveHwnd being -1.
                    case WA_INACTIVE:
                        {
                            m_activeHwnd = new System.IntPtr(-1);
                            if (Activated != null)
                            {
                                Activated(this, new EventArgs());
                            }
                            break;
                        }
                }
            }
        }
    }
}
