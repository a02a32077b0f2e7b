/*
 * Subclasses a native editor window so it can track which editor window is active and paint
 * highlight rectangles over it. The constructor stores the handle in the static active-handle
 * field and hooks the window's messages. Focus and activation messages go to ProcessActivation or
 * ProcessDeactivation. So do keyboard focus events from an optional WPF element attached through
 * AssignBaseWindow. Both methods update that shared handle and raise the static Activated event.
 * Callers queue pixel rectangles with AddHighlightRectangle, and after the default WM_PAINT
 * handling WndProc fills each queued rectangle onto the window's device context once, then marks
 * it as drawn.
 */
using SelsaRen.Common.Callbacks;
using SelsaRen.Common.Logging;

using System;
using System.Collections.Generic;
using System.Drawing;

using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Input;


namespace SelsaRen.Common.Extensibility.Utils
{
    public class EditorWindow : NativeWindow
    {
        /// <summary>
        /// Pairs a pixel rectangle with a flag recording whether it has been painted; the flag
        /// starts false and DrawTextHighLighting sets it true after its pass, so later WM_PAINT
        /// messages skip it.
        /// </summary>
        private class RectanglePaint
        {
            private readonly NativeMethods.RECT m_rectangle;
            private bool m_draw;
            internal RectanglePaint(NativeMethods.RECT rectangle)
            {
                m_rectangle = rectangle;
                m_draw = false;
            }

            internal bool Draw
            {
                get { return m_draw; }
                set { m_draw = value; }
            }
            internal NativeMethods.RECT Rectangle
            {
                get { return m_rectangle; }
            }
        }

        /// <summary>
        /// Last range given to ChangeVisibleRange; starts at (0,0) and is only compared and stored
        /// in this class.
        /// </summary>
        private System.Drawing.Point m_visibleBeginLocation;

        private System.Drawing.Point m_visibleEndLocation;

        /// <summary>
        /// WPF element whose keyboard focus events drive activation; set through AssignBaseWindow
        /// and null when none is attached.
        /// </summary>
        private FrameworkElement m_baseWindow;
        private const int WA_ACTIVE = 1;
        private const int WA_CLICKACTIVE = 2;
        private const int WA_INACTIVE = 0;
        private const int WM_ACTIVATE = 0x6;
        private const int WM_ERASEBKGND = 0x14;
        private const int WM_KILLFOCUS = 0x8;
        private const int WM_PAINT = 0xF;
        private const int WM_SETFOCUS = 0x7;

        /// <summary>
        /// Pixel rectangles waiting to be painted or already painted; AddHighlightRectangle keeps
        /// at most two, and both clear methods empty it.
        /// </summary>
        private readonly List<RectanglePaint> m_highlightPixelsRectangles = new List<RectanglePaint>();

        /// <summary>
        /// Text rectangles exposed through HighlightTextRectangles; this class fills and clears
        /// them but does not paint them itself.
        /// </summary>
        private readonly List<NativeMethods.RECT> m_highlightTextRectangles = new List<NativeMethods.RECT>();

        [CLSCompliant(false)]
        public List<NativeMethods.RECT> HighlightTextRectangles
        {
            get { return m_highlightTextRectangles; }
        }

        /// <summary>
        /// Handle of the most recently activated window, shared by every instance; -1 means no
        /// editor window is active, the value ProcessDeactivation restores.
        /// </summary>
        private static IntPtr s_activeHwnd = new IntPtr(-1);
        public static IntPtr ActiveHwnd
        {
            get { return s_activeHwnd; }
        }

        /// <summary>
        /// Static, so subscribers hear activation and deactivation from every instance alike; the
        /// event args carry nothing, so they read ActiveHwnd to learn which happened.
        /// </summary>
        public static event EventHandler Activated;

        /// <summary>
        /// Optional callback asked for the handle on WPF keyboard focus; stays null when the
        /// single-argument constructor is used.
        /// </summary>
        private readonly GetActiveWindowHandleHandler m_getActiveWindowHandleHandler;

        public System.Windows.Media.Color HighlightColor { get; set; }

        /// <summary>
        /// Assigning the handle subclasses the native window so WndProc receives its messages; the
        /// new window also becomes the active handle at once, without raising Activated.
        /// </summary>
        public EditorWindow(IntPtr handle)
        {
            m_visibleBeginLocation = new System.Drawing.Point(0, 0);
            m_visibleEndLocation = new System.Drawing.Point(0, 0);
            s_activeHwnd = handle;
            AssignHandle(handle);
        }

        public EditorWindow(IntPtr handle, GetActiveWindowHandleHandler getActiveWindowHandleHandler) : this(handle)
        {
            m_getActiveWindowHandleHandler = getActiveWindowHandleHandler;
        }

        /// <summary>
        /// Asks Windows for an internal paint of the whole window and returns the native call's
        /// success flag.
        /// </summary>
        public bool RedrawWindow()
        {
            return NativeMethods.RedrawWindow(Handle, IntPtr.Zero, IntPtr.Zero,
                RedrawWindowFlags.InternalPaint);
        }

        /// <summary>
        /// Invalidates the whole client area with background erase, then UpdateWindow forces the
        /// paint right away, so WndProc's highlight pass runs before this method returns.
        /// </summary>
        public void Invalidate()
        {
            NativeMethods.RECT oRect;
            NativeMethods.GetWindowRect(new HandleRef(this, Handle), out oRect);
            NativeMethods.InvalidateRect(Handle, IntPtr.Zero, true);
            NativeMethods.UpdateWindow(Handle);
        }
        [CLSCompliant(false)]
        public bool ChangeVisibleRange(System.Drawing.Point beginLocation, System.Drawing.Point endLocation)
        {
            // Returns true only when either endpoint differs, so callers can skip work for an
            // unchanged range; on a fresh instance, passing (0,0) and (0,0) returns false.
            if (m_visibleBeginLocation != beginLocation || m_visibleEndLocation != endLocation)
            {
                m_visibleBeginLocation = beginLocation;
                m_visibleEndLocation = endLocation;
                return true;
            }
            return false;
        }

        public void AssignBaseWindow(object baseWindow)
        {
            // Detaches from the previous element first, so a replaced element stops driving
            // activation and reassigning the same element does not double its handlers.
            if (m_baseWindow != null)
            {
                m_baseWindow.GotKeyboardFocus -= GotKeyboardFocus;
                m_baseWindow.LostKeyboardFocus -= LostKeyboardFocus;
            }
            // Any argument that is not a FrameworkElement becomes null here, leaving no element
            // attached.
            m_baseWindow = baseWindow as FrameworkElement;
            if (m_baseWindow != null)
            {
                m_baseWindow.GotKeyboardFocus += GotKeyboardFocus;
                m_baseWindow.LostKeyboardFocus += LostKeyboardFocus;
            }
        }

        /// <summary>
        /// Only forgets pixel rectangles; it neither repaints nor touches the text rectangles.
        /// </summary>
        public void ClearHighLighting()
        {
            m_highlightPixelsRectangles.Clear();
        }

        /// <summary>
        /// Empties both lists and repaints the window, so the highlighted pixels disappear from the
        /// screen.
        /// </summary>
        public void FullClearHighLighting()
        {
            m_highlightPixelsRectangles.Clear();
            m_highlightTextRectangles.Clear();
            Invalidate();
        }

        public void AddHighlightRectangle(int left, int top, int right, int bottom)
        {
            // Keeps at most two rectangles: a third add discards both earlier ones first, so after
            // adding A, B and C only C remains.
            if (m_highlightPixelsRectangles.Count == 2)
            {
                m_highlightPixelsRectangles.Clear();
            }
            NativeMethods.RECT p = default(NativeMethods.RECT);
            p.Left = left;
            p.Top = top;
            p.Right = right;
            p.Bottom = bottom;
            m_highlightPixelsRectangles.Add(new RectanglePaint(p));
        }

        public void AddHighlightTextRectangle(int left, int top, int right, int bottom)
        {
            // Same two-entry rule as the pixel list: a third text rectangle replaces both earlier
            // ones.
            if (m_highlightTextRectangles.Count == 2)
            {
                m_highlightTextRectangles.Clear();
            }
            NativeMethods.RECT p = default(NativeMethods.RECT);
            p.Left = left;
            p.Top = top;
            p.Right = right;
            p.Bottom = bottom;
            m_highlightTextRectangles.Add(p);
        }

        /// <summary>
        /// Marks this window's own handle as active and raises Activated.
        /// </summary>
        public void Activate()
        {
            ProcessActivation(Handle);
        }

        /// <summary>
        /// Returns the callback's handle, or -1 when there is no callback or it returns zero, which
        /// matches the "no active window" value used elsewhere.
        /// </summary>
        private IntPtr GetActiveWindowHandle()
        {
            IntPtr hwnd = new IntPtr(-1);
            if (m_getActiveWindowHandleHandler == null) return hwnd;
            var ptr = m_getActiveWindowHandleHandler();
            return ptr == IntPtr.Zero ? hwnd : ptr;
        }

        private void GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            ProcessActivation(GetActiveWindowHandle());
        }

        private void LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            ProcessDeactivation();
        }

        protected override void WndProc(ref Message m)
        {
            try
            {
                // Focus and activation handling runs before the default procedure, so Activated
                // subscribers see the new active handle before the window handles the message.
                if (m.Msg == WM_SETFOCUS)
                {
                    ProcessActivation(m.HWnd);
                }
                else if (m.Msg == WM_KILLFOCUS)
                {
                    ProcessDeactivation();
                }
                else if (m.Msg == WM_ACTIVATE)
                {
                    ProcessActivateMessage(m);
                }
                // The default paint must run first; painting the highlights afterwards leaves them
                // on top of the window's own drawing.
                base.WndProc(ref m);
                if (m.Msg == WM_PAINT)
                {
                    // Looks for any rectangle not yet painted, so a device context is taken only
                    // when there is work to do.
                    bool somethingToRepaint = false;
                    foreach (RectanglePaint rectanglePaint in m_highlightPixelsRectangles)
                    {
                        if (!rectanglePaint.Draw)
                        {
                            somethingToRepaint = true;
                            break;
                        }
                    }
                    if (somethingToRepaint)
                    {
                        DrawTextHighLighting();
                    }
                }
            }
            catch (Exception exception)
            {
                // Exceptions are logged and swallowed, so failures inside this block do not leave
                // the window procedure.
                ExtensibilityLogger.Instance.Exception(exception);
            }
        }

        private void DrawTextHighLighting()
        {
            // The window DC covers the whole window, non-client area included, so rectangle
            // coordinates are measured from the window's top-left corner.
            IntPtr hdc = NativeMethods.GetWindowDC(Handle);
            try
            {
                // Converts the WPF highlight color, alpha included, into a GDI+ brush; a partly
                // transparent alpha blends the fill over the existing text.
                using (Graphics graphics = Graphics.FromHdc(hdc))
                using (SolidBrush brush1 = new SolidBrush(System.Drawing.Color.FromArgb(HighlightColor.A, HighlightColor.R, HighlightColor.G,HighlightColor.B)))
                {
             
                    foreach (RectanglePaint rectanglePaint in m_highlightPixelsRectangles)
                    {
                        if (rectanglePaint.Draw) continue;

                        NativeMethods.RECT r = rectanglePaint.Rectangle;
                        // A rectangle with any negative coordinate is not filled but is still
                        // marked drawn; for example (10,5,110,25) fills a 100x20 area at (10,5).
                        if (r.Left >= 0 && r.Top >= 0 && r.Right >= 0 && r.Bottom >= 0)
                        {
                            int width = r.Right - r.Left;
                            int height = r.Bottom - r.Top;
                            graphics.FillRectangle(brush1 , r.Left, r.Top, width, height);
                        }
                        rectanglePaint.Draw = true;
                    }
                }
            }
            finally
            {
                // Releases the DC even when painting throws, because each GetWindowDC needs a
                // matching ReleaseDC.
                NativeMethods.ReleaseDC(Handle, hdc);
            }
        }

        private void ProcessActivateMessage(Message m)
        {
            // Compares the whole wParam; any value other than these three states leaves the active
            // handle unchanged.
            int wparam = m.WParam.ToInt32();
            switch (wparam)
            {
                case WA_ACTIVE:
                case WA_CLICKACTIVE:
                    ProcessActivation(m.HWnd);
                    break;
                case WA_INACTIVE:
                    ProcessDeactivation();
                    break;
            }
        }

        /// <summary>
        /// Records the given handle as active for all instances and notifies subscribers; the
        /// handle may be this window's own or one supplied by the callback.
        /// </summary>
        private void ProcessActivation(IntPtr handle)
        {
            s_activeHwnd = handle;
            if (Activated != null)
            {
                Activated(this, new EventArgs());
            }
        }

        /// <summary>
        /// Resets the handle to -1 and raises the same Activated event; subscribers tell this apart
        /// from activation by the handle value.
        /// </summary>
        private void ProcessDeactivation()
        {
            s_activeHwnd = new IntPtr(-1);
            if (Activated != null)
            {
                Activated(this, new EventArgs());
            }
        }
    }
}
