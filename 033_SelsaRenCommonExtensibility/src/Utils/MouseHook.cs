/*
 * Turns a thread hook into MouseMove and MouseHover events for text-editor windows. The
 * constructor swaps the base callback for MouseProc, so HookInvoked is not raised. On HC_ACTION,
 * MouseProc reads lParam as a Win32Methods.Msg and RaiseMouseHookEventFromWndMsg dispatches on the
 * message. A mouse-move over a window whose class starts with "HwndWrapper" or contains
 * "VsTextEditPane" goes to MouseMoving, which re-arms hover tracking and raises MouseMove when the
 * point changed; the resulting hover message raises MouseHover once until the next real move.
 * Dispose, or the finalizer, removes the hook if it is installed.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace SelsaRen.Common.Extensibility.Utils
{
    #region MouseHook

    public class MouseHook : LocalWindowsHook, IDisposable
    {
        #region Defines

        private IntPtr m_hWndActiveDocument;
        /// <summary>
        /// Counts hover messages since the last position change, and only the first one raises
        /// MouseHover. Being a byte, it wraps from 255 to 0, so the 256th and 257th hovers without
        /// movement raise the event again.
        /// </summary>
        private byte m_mouseHoverTimesCalled = 0;
        /// <summary>
        /// Last screen point seen in a handled move. It starts at 0,0, so a first move landing
        /// exactly at 0,0 raises no MouseMove.
        /// </summary>
        private int m_oldX = 0;
        private int m_oldY = 0;
        private TRACKMOUSEEVENT m_trackMouseEvent;

        #endregion Defines

        #region Method Definitions

        /// <summary>
        /// The hook type passed on must be one whose lParam points at a message structure, because
        /// MouseProc marshals it as Win32Methods.Msg.
        /// </summary>
        public MouseHook(HookType type) : base(type)
        {
            this.FilterFunc = new HookProc(this.MouseProc);
            m_trackMouseEvent = new TRACKMOUSEEVENT();
        }

        // Summary
        //      Destructor (automatically calls Dispose)
        ~MouseHook()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Called with true from Dispose and with false from the finalizer. Both paths remove an
        /// installed hook; only Dispose suppresses finalization, since afterwards the finalizer has
        /// nothing left to do.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (IsInstalled)
            {
                //removes windows hook
                Uninstall();
            }
            if (disposing)
            {
                //supress finalization 
                GC.SuppressFinalize(this);
            }
        }

        protected int MouseProc(int code, IntPtr wParam, IntPtr lParam)
        {
            if (code < 0)
            {
                return Win32Methods.CallNextHookEx(HHook, code, wParam, lParam);
            }

            // Other non-negative codes are passed on without the message being read.
            if (code == Win32Methods.HC_ACTION)
            {
                Win32Methods.Msg msg = (Win32Methods.Msg)Marshal.PtrToStructure(lParam, typeof(Win32Methods.Msg));
                this.RaiseMouseHookEventFromWndMsg(msg);
            }

            return Win32Methods.CallNextHookEx(HHook, code, wParam, lParam);
        }

        /// <summary>
        /// Copying the delegate to a local first means a subscriber removed between the null check
        /// and the call cannot cause a null invocation.
        /// </summary>
        protected virtual void OnMouseHover(MouseEventArgs e)
        {
            MouseEventHandler mh = this.MouseHover;
            if (mh != null) { mh(this, e); }
        }

        protected void OnMouseMove(MouseEventArgs e)
        {
            if (this.MouseMove != null) { this.MouseMove(this, e); }
        }

        /// <summary>
        /// X is the signed low 16 bits of lParam. Y is the low 32 bits shifted right by 16, which
        /// is the high word, keeping its sign. Example: 0x00C80064 gives X 100 and Y 200; a low
        /// word of 0xFFF6 gives X -10.
        /// </summary>
        private static Win32Methods.POINT LParamToPoint(IntPtr value)
        {
            Win32Methods.POINT p = new Win32Methods.POINT();

            //Get X and Y from lParam
            p.X = unchecked((short)value.ToInt64());
            p.Y = unchecked((int)value.ToInt64()) >> 16;

            return p;
        }

        /// <summary>
        /// Called for every move over an editor window, even when the point has not changed, so
        /// tracking is re-armed each time. TME_HOVER with 1200 asks for a hover message once the
        /// pointer rests 1200 ms over that window.
        /// </summary>
        private void MouseMoving(IntPtr hwnd, Win32Methods.POINT pointTemp)
        {
            m_hWndActiveDocument = hwnd;

            Win32Methods.POINT cur;
            Win32Methods.GetCursorPos(out cur);

            //Set up the TRACKMOUSEEVENT
            m_trackMouseEvent = new TRACKMOUSEEVENT
            {
                hWnd = m_hWndActiveDocument,
                cbSize = Marshal.SizeOf(typeof(TRACKMOUSEEVENT)),
                dwFlags = TmeFlags.TME_HOVER,
                dwHoverTime = 1200
            };

            Win32Methods.TrackMouseEvent(ref m_trackMouseEvent);

            // The comparison uses the converted message point, but the event reports the cursor
            // position read above. The hover counter is reset only here, on an actual change.
            if (m_oldX != pointTemp.X || m_oldY != pointTemp.Y)
            {
                m_oldX = pointTemp.X;
                m_oldY = pointTemp.Y;

                this.OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, cur.X, cur.Y, 0));
                m_mouseHoverTimesCalled = 0;
            }
        }

        private void RaiseMouseHookEventFromWndMsg(Win32Methods.Msg msg)
        {
            Win32Methods.POINT pt;

            switch (msg.message)
            {
                case Win32Methods.WM_MOUSEHOVER:
                    Win32Methods.GetCursorPos(out pt);
                    m_mouseHoverTimesCalled++;

                    // Only the first hover since the last reset reaches subscribers, apart from
                    // the byte wrap at 255.
                    if (m_mouseHoverTimesCalled < 2)
                    {
                        this.OnMouseHover(new MouseEventArgs(MouseButtons.None, 0, pt.X, pt.Y, 0));
                    }
                    break;

                case Win32Methods.WM_MOUSELEAVE:
                    m_hWndActiveDocument = IntPtr.Zero;
                    break;

                case Win32Methods.WM_MOUSEMOVE:
                    Win32Methods.POINT newPosition = LParamToPoint(msg.lParameter);
                    // The move message carries client coordinates of msg.hwnd. Converting them to
                    // screen coordinates lets WindowFromPoint find the window under the pointer.
                    Win32Methods.ClientToScreen(msg.hwnd, ref newPosition);

                    //Check for which window was mouse on, before the movement has started
                    IntPtr hWndAtPosition = Win32Methods.WindowFromPoint(newPosition.X, newPosition.Y);
                    string className = string.Empty;

                    //Get window class name if window is found
                    if (hWndAtPosition != IntPtr.Zero)
                    {
                        // Class names longer than 99 characters are cut to fit the 100-character
                        // buffer; the checks below only need the start or a fragment.
                        StringBuilder sbClassName = new StringBuilder(100);
                        Win32Methods.GetClassName(hWndAtPosition, sbClassName, 100);
                        className = sbClassName.ToString();
                    }

                    //In SSMS, mouse was moving over texteditor, so mouse-hover event needs to be raised
                    if (className.StartsWith("HwndWrapper") || className.Contains("VsTextEditPane"))
                    {
                        this.MouseMoving(hWndAtPosition, newPosition);
                    }
                    break;
            }
        }

        #endregion Method Definitions

        #region Event Definitions

        public event MouseEventHandler MouseHover;
        public event MouseEventHandler MouseMove;

        #endregion Event Definitions


        #region Structures

        /// <summary>
        /// Field order and sizes follow the native TRACKMOUSEEVENT passed to TrackMouseEvent.
        /// cbSize must hold the struct's marshalled size, and dwFlags is marshalled as a 4-byte
        /// unsigned value.
        /// </summary>
        public struct TRACKMOUSEEVENT
        {
            public int cbSize;

            [MarshalAs(UnmanagedType.U4)]
            [CLSCompliant(false)]
            public TmeFlags dwFlags;
            
            public IntPtr hWnd;
            public int dwHoverTime;

            public TRACKMOUSEEVENT(int dwFlags, IntPtr hWnd, int dwHoverTime)
            {
                this.cbSize = Marshal.SizeOf(typeof(TRACKMOUSEEVENT));
                this.dwFlags = (TmeFlags)dwFlags;
                this.hWnd = hWnd;
                this.dwHoverTime = dwHoverTime;
            }
        }

        #endregion Structures
    }
    #endregion MouseHook
}
