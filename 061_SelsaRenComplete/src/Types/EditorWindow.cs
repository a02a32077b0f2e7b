/*
 * Attaches to an existing native editor window through NativeWindow subclassing and tracks which
 * editor has focus in the static ActiveHwnd, where -1 means none. Focus changes arrive either as
 * Win32 messages in WndProc or, after AssignBaseWindow, as WPF keyboard focus events. Both paths
 * end in ProcessActivation or ProcessDeactivation, which update the shared handle and raise the
 * static Activated event. After the window paints itself, WndProc draws a translucent overlay over
 * up to two pixel rectangles added through AddHighlightRectangle, painting each one once. A second
 * list of text rectangles and the stored visible range are only kept here for callers to read or
 * compare.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using SelsaRen.Common.Formatting.SyntaxHighlighting;

namespace SelsaRen.Complete.Types
{
    /// <summary>
    /// Represents active IDE editor window
    /// </summary>
    public class EditorWindow : NativeWindow
    {
        #region ctor
        /// <summary>
        /// Initialize a newly created EditorWindow
        /// </summary>
        /// <param name="handle">Window handle</param>
        public EditorWindow(IntPtr handle)
        {
            // The static handle is shared by all instances, so constructing any EditorWindow marks
            // it active without raising Activated.
            s_activeHwnd = handle;
            m_visibleBeginLocation = new Location(0,0,0);
            m_visibleEndLocation = new Location(0,0,0);
            // From here on, Windows messages for the handle are routed through WndProc below.
            AssignHandle(handle);
        }

        /// <summary>
        /// Initialize a newly created EditorWindow
        /// </summary>
        /// <param name="handle">Window handle</param>
        /// <param name="getActiveWindowHandleHandler">Method for getting active window handle ( used in Code Window regitter window messages )</param>
        public EditorWindow(IntPtr handle, GetActiveWindowHandleHandler getActiveWindowHandleHandler)
            : this(handle)
        {
            // Used only when WPF keyboard focus arrives, to learn which native handle should
            // become active.
            m_getActiveWindowHandleHandler = getActiveWindowHandleHandler;
        }
        #endregion

        #region event
        /// <summary>
        /// Occurs when active window is changed
        /// </summary>
        public static event EventHandler Activated;
        #endregion

        #region Properties
        /// <summary>
        /// Gets active window handle
        /// </summary>
        public static IntPtr ActiveHwnd
        {
            get { return s_activeHwnd; }
        }

        /// <summary>
        /// Gets list of Rectangles wich should be highlited
        /// </summary>
        [CLSCompliant(false)]
        public List<NativeMethods.RECT> HighlightTextRectangles
        {
            get
            {
                return m_highlightTextRectangles;
            }
        }
        #endregion

        #region method

        /// <summary>
        /// Redraws the entire window
        /// </summary>
        /// <returns>If the function succeeds, the return value is nonzero</returns>
        public bool RedrawWindow()
        {
            // Only an internal paint is requested, so WM_PAINT is delivered even when nothing has
            // been invalidated.
            return NativeMethods.RedrawWindow(this.Handle, IntPtr.Zero, IntPtr.Zero,
                NativeMethods.RedrawWindowFlags.InternalPaint);
        }

        /// <summary>
        /// Invalidates the whole window and repaints it immediately
        /// </summary>
        public void Invalidate()
        {
            NativeMethods.RECT windowRectangle;
            NativeMethods.GetWindowRect(new HandleRef(this, Handle), out windowRectangle);
            // A null rectangle invalidates the whole client area and erases the background;
            // UpdateWindow then sends WM_PAINT at once instead of waiting for the queue.
            NativeMethods.InvalidateRect(Handle, IntPtr.Zero, true);
            NativeMethods.UpdateWindow(Handle);
        }

        /// <summary>
        /// Adds highlight rectangle
        /// </summary>
        /// <param name="left">X coordinate of Rectangle's left edge</param>
        /// <param name="top">Y coordinate of Rectangle's top edge</param>
        /// <param name="right">X coordinate of Rectangle's right edge</param>
        /// <param name="bottom">Y coordinate of Rectangle's bottom edge</param>
        public void AddHighlightRectangle(int left, int top, int right, int bottom)
        {
            // The list keeps at most two rectangles: adding a third clears both first, so after
            // three calls only the third remains.
            if (m_highlightPixelsRectangles.Count == 2)
            {
                m_highlightPixelsRectangles.Clear();
            }
            NativeMethods.RECT rectangle = new NativeMethods.RECT();
            rectangle.Left = left;
            rectangle.Top = top;
            rectangle.Right = right;
            rectangle.Bottom = bottom;
            // Wrapped with Draw false, so the next WM_PAINT will paint it.
            m_highlightPixelsRectangles.Add(new RectanglePaint(rectangle));
        }

        /// <summary>
        /// Adds highlight rectangle
        /// </summary>
        /// <param name="left">X coordinate of Rectangle's left edge</param>
        /// <param name="top">Y coordinate of Rectangle's top edge</param>
        /// <param name="right">X coordinate of Rectangle's right edge</param>
        /// <param name="bottom">Y coordinate of Rectangle's bottom edge</param>
        public void AddHighlightTextRectangle(int left, int top, int right, int bottom)
        {
            // Same two-entry limit as the pixel list; these rectangles are only stored and are
            // never painted by this class.
            if (m_highlightTextRectangles.Count == 2)
            {
                m_highlightTextRectangles.Clear();
            }
            NativeMethods.RECT rectangle = new NativeMethods.RECT();
            rectangle.Left = left;
            rectangle.Top = top;
            rectangle.Right = right;
            rectangle.Bottom = bottom;
            m_highlightTextRectangles.Add(rectangle);
        }

        /// <summary>
        /// Clear pixels highlight 
        /// </summary>
        public void ClearHighLighting()
        {
            // Only forgets the overlay rectangles; whatever is already on screen stays until the
            // window repaints.
            m_highlightPixelsRectangles.Clear();
        }

        /// <summary>
        /// Clear all added highlight
        /// </summary>
        public void FullClearHighLighting()
        {
            m_highlightPixelsRectangles.Clear();
            m_highlightTextRectangles.Clear();
            // Repaints immediately, so the editor's own drawing covers any overlay already shown.
            Invalidate();
        }

        /// <summary>
        /// Changes scintilla visible range locations and sets scope to discover
        /// </summary>
        /// <param name="beginLocation">The begin location</param>
        /// <param name="endLocation">The end location</param>
        /// <returns>true if there is a change in visible range</returns>
        [CLSCompliant(false)]
        public bool ChangeVisibleRange(Location beginLocation, Location endLocation)
        {
            // Stores the new pair and returns true only when either end differs; an unchanged
            // range leaves the fields as they are and returns false.
            if (m_visibleBeginLocation != beginLocation || m_visibleEndLocation != endLocation)
            {
                m_visibleBeginLocation = beginLocation;
                m_visibleEndLocation = endLocation;
                return true;
            }

            return false;
        }

        #endregion

        ///<summary>
        /// Assigns base window
        ///</summary>
        ///<param name="baseWindow">Base Window</param>
        public void AssignBaseWindow(object baseWindow)
        {
            // Detaching from the previous element first keeps repeated calls from leaving handlers
            // attached to several elements.
            if (m_baseWindow != null)
            {
                m_baseWindow.GotKeyboardFocus -= GotKeyboardFocus;
                m_baseWindow.LostKeyboardFocus -= LostKeyboardFocus;
            }
            // Anything that is not a WPF FrameworkElement becomes null, which leaves no focus
            // handlers attached.
            m_baseWindow = baseWindow as FrameworkElement;
            if (m_baseWindow != null)
            {
                m_baseWindow.GotKeyboardFocus += GotKeyboardFocus;
                m_baseWindow.LostKeyboardFocus += LostKeyboardFocus;
            }
        }

        public void Activate()
        {
            // Marks this window active and raises Activated without waiting for a focus message.
            ProcessActivation(Handle);
        }

        #region Hiden methods
        /// <summary>
        /// Window may process or override a message
        /// </summary>
        /// <param name="m">Window's messages processed in WndProc </param>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Exceptions are logged and swallowed here, so none escapes from the window procedure.
            try
            {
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

                // The message is passed on first, so on WM_PAINT the editor has already drawn its
                // text and the overlay lands on top.
                base.WndProc(ref m);
                if (m.Msg == WM_PAINT)
                {
                    // The overlay is drawn only if at least one rectangle has not yet been
                    // painted; once all are flagged, later paints skip it.
                    bool draw = false;
                    foreach (RectanglePaint rectan in m_highlightPixelsRectangles)
                    {
                        if (!rectan.Draw)
                        {
                            draw = true;
                            break;
                        }
                    }
                    if (draw)
                    {
                        DrawTextHighLighting();
                    }
                }
            }
            catch (System.Exception exception)
            {
                CompleteLogger.Instance.Exception(exception);
            }
        }

        private void DrawTextHighLighting()
        {
            // GetWindowDC covers the whole window, including the non-client area, so rectangle
            // coordinates are taken relative to the window's top-left corner.
            IntPtr hdc = NativeMethods.GetWindowDC(Handle);
            try
            {
            // Black at alpha 70 out of 255 darkens the text underneath while leaving it visible;
            // both GDI+ objects are disposed before the DC is released.
            using (Graphics gToDraw = Graphics.FromHdc(hdc))
            using (SolidBrush drawBrush = new SolidBrush(Color.FromArgb(70, 0, 0, 0)))
            {

            foreach (RectanglePaint rectan in m_highlightPixelsRectangles)
            {
                if (!rectan.Draw)
                {
                    NativeMethods.RECT rectImplicit = rectan.Rectangle;
                    // A rectangle with any negative coordinate is not painted but is still flagged
                    // as drawn, so it is never tried again.
                    if (rectImplicit.Left >= 0 && rectImplicit.Top >= 0 && rectImplicit.Right >= 0 && rectImplicit.Bottom >= 0)
                    {
                        // For example, Left 10, Right 110, Top 20 and Bottom 40 fill an area 100
                        // wide and 20 high.
                        int width = rectImplicit.Right - rectImplicit.Left;
                        int height = rectImplicit.Bottom - rectImplicit.Top;
                        gToDraw.FillRectangle(drawBrush, rectImplicit.Left, rectImplicit.Top, width, height);
                    }
                    rectan.Draw = true;
                }

            }
            }
            }
            finally
            {
                // The window DC is released in finally so it is freed even when drawing throws.
                NativeMethods.ReleaseDC(Handle, hdc);
            }
        }

        private void ProcessActivateMessage(System.Windows.Forms.Message m)
        {
            //cast the WParam from Message
            IntPtr value = m.WParam;
            // States 1 and 2 activate and 3 deactivates; any other value falls through the switch
            // with no change.
            int state = value.ToInt32();
            switch (state)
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

        private void ProcessDeactivation()
        {
            // -1 is the value for no active editor; Activated is raised for deactivation too, so
            // handlers read ActiveHwnd to tell which change happened.
            s_activeHwnd = new IntPtr(-1);
            if (Activated != null)
            {
                Activated(this, new EventArgs());
            }
        }

        /// <summary>
        /// Stores whatever handle the caller passes; for WPF focus this comes from the supplied
        /// handler rather than this window's own handle.
        /// </summary>
        private void ProcessActivation(IntPtr handle)
        {
            s_activeHwnd = handle;
            if (Activated != null)
            {
                Activated(this, new EventArgs());
            }
        }

        private void LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            ProcessDeactivation();
        }

        private void GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // The handle comes from the supplied handler because WPF focus events carry no native
            // window handle.
            ProcessActivation(GetActiveWindowHandle());
        }

        /// <summary>
        /// Falls back to -1 when no handler was given or the handler returns zero, so a zero handle
        /// is never recorded as active.
        /// </summary>
        private IntPtr GetActiveWindowHandle()
        {
            IntPtr defaultValue = new IntPtr(-1);

            if (m_getActiveWindowHandleHandler == null)
            {
                return defaultValue;
            }

            IntPtr pointer = m_getActiveWindowHandleHandler();

            if (pointer == IntPtr.Zero)
            {
                return defaultValue;
            }
            return pointer;
        }
        #endregion

        /// <summary>
        /// Pairs an overlay rectangle with a flag recording that it has been painted, so WndProc
        /// paints each rectangle once.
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
                set
                {
                    m_draw = value;
                }
            }

            internal NativeMethods.RECT Rectangle
            {
                get { return m_rectangle; }
            }
        }

        /// <summary>
        /// Standard Win32 message identifiers for activation, focus gain, focus loss and paint.
        /// </summary>
        private const int WM_ACTIVATE = 6;
        private const int WM_SETFOCUS = 7;
        private const int WM_KILLFOCUS = 8;
        /// <summary>
        /// Activation states compared against the WM_ACTIVATE wParam in ProcessActivateMessage.
        /// </summary>
        private const int WA_ACTIVE = 1;
        private const int WA_CLICKACTIVE = 2;
        private const int WA_INACTIVE = 3;
        private const int WM_PAINT = 0x000F;
        private const int WM_ERASEBKGND = 0x0014;

        readonly GetActiveWindowHandleHandler m_getActiveWindowHandleHandler;
        /// <summary>
        /// Overlay rectangles painted by DrawTextHighLighting, at most two at a time.
        /// </summary>
        private readonly List<RectanglePaint> m_highlightPixelsRectangles = new List<RectanglePaint>();
        /// <summary>
        /// Text rectangles exposed through HighlightTextRectangles, at most two at a time.
        /// </summary>
        private readonly List<NativeMethods.RECT> m_highlightTextRectangles = new List<NativeMethods.RECT>();
        private Location m_visibleBeginLocation;
        private Location m_visibleEndLocation;
        private FrameworkElement m_baseWindow = null;
        /// <summary>
        /// Static and initialised to -1, so ActiveHwnd reads -1 until some window is constructed or
        /// activated.
        /// </summary>
        private static IntPtr s_activeHwnd = new IntPtr(-1);
    }
}
