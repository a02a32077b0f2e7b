/*
 * Provides the base for wrappers around an IDE window: a lazily created frame, cached position,
 * size, docking and visibility, and static lifecycle events. Show creates the frame on first use
 * through the overridable CreateWindow and then calls SubscribeToEvents. That attaches a nested
 * frame listener, through Advise for query windows in VS or by swapping the frame's view-helper
 * property otherwise, and it may start a timer that turns IntelliSense off. The listener copies
 * frame moves and resizes into the cached fields and turns close and show notifications into the
 * RaiseOn methods that fire the static events, and RaiseOnClose undoes the subscription.
 * getActiveServerVersion queries the connected SQL Server and records whether it falls within the
 * supported version range.
 */
using SelsaRen.Common.Callbacks;
using SelsaRen.Common.Db;
using SelsaRen.Common.Extensibility.Enums;
using SelsaRen.Common.Extensibility.Query.Interfaces;
using SelsaRen.Common.Extensibility.Utils;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Shared.Attributes;
using SelsaRen.Common.Shared.Constants;
using SelsaRen.Common.Shared.Utils;
using EnvDTE;


using Microsoft.Data.SqlClient;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.Data.Services;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Extensibility.Windows
{
    /// <summary>
    /// Arguments used when raising the before exit event
    /// </summary>
    public class BeforeExitEventArgs : EventArgs
    {
        /// <summary>
        /// Determines whether to cancel the exit operation
        /// </summary>
        public bool IsCancel
        {
            set;
            get;
        }
    }

    /// <summary>
    /// Class with default members for Window wrappers
    /// </summary>
    public abstract class Window
    {
        /// <summary>
        /// Frame listener created by SubscribeToEvents and cleared by RaiseOnClose; while it is
        /// set, Size and Position return cached values instead of asking the frame.
        /// </summary>
        private WinListener m_winListener;
        /// <summary>
        /// View-helper value saved before the listener replaces it, so RaiseOnClose can put it
        /// back.
        /// </summary>
        private object m_oldWinListener;
        /// <summary>
        /// Limit compared with the product major version times ten, or with the compatibility level
        /// for Azure; major version 15 becomes 150 and passes.
        /// </summary>
        protected const int MAX_SUPPORTED_SQL_SERVER_VERSION = 150;
        private const int MAX_SUPPORTED_SQL_SERVER_VERSION_CTP = 150;

        protected WindowDocking m_docking;
        protected DTE m_dte;
        protected string m_guid;
        /// <summary>
        /// Created only for query windows with IntelliSense disabled; set to null once stopped, so
        /// RaiseOnClose knows whether to dispose it.
        /// </summary>
        protected System.Windows.Forms.Timer m_intelliSenseTimer;
        protected bool m_linkable;
        protected Point m_position;
        protected bool m_promptSaveBeforeExit;
        protected ILocalServiceProvider m_serviceProvider;
        protected Size m_size;
        protected bool m_visible;
        protected EnvDTE.Window m_window;
        protected IVsWindowFrame m_windowFrame;
        protected string m_windowTooltip;
        protected Wrapper m_wrapper;
        protected string m_name = string.Empty;
        /// <summary>
        /// Starts as supported, not Azure, with compatibility level -1 until getActiveServerVersion
        /// runs.
        /// </summary>
        protected Tuple<bool, bool, int> m_isActiveServerSupported = new Tuple<bool, bool, int>(true, false, -1);

        #region pubic members
        /// <summary>
        /// -1 marks that no handle has been assigned; only code inside this assembly can change it.
        /// </summary>
        protected IntPtr m_handle = new IntPtr(-1);
        /// <summary>
        /// Window handle
        /// </summary>
        public IntPtr Handle
        {
            get
            {
                return m_handle;
            }
            internal set
            {
                m_handle = value;
            }
        }

        /// <summary>
        /// Docking settings
        /// </summary>
        public WindowDocking Docking
        {
            get
            {
                return m_docking;
            }
            set
            {
                m_docking = value;
                // Applied at once, so a value set before the frame and DTE window exist is stored
                // but takes effect only when UpdateDocking runs again, for example through
                // Show(true).
                UpdateDocking();
            }
        }

        /// <summary>
        /// File path for the window opened.
        /// </summary>
        public string FullName
        {
            get
            {
                if (m_window != null)
                {
                    return m_window.Document.FullName;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Determines whether window is visible or not
        /// </summary>
        public bool Visible
        {
            get
            {
                // IsVisible returns S_OK only when the frame is shown. A window that was never
                // created reports false.
                if (m_windowFrame != null && m_windowFrame.IsVisible() == VSConstants.S_OK)
                {
                    return true;
                }
                return false;
            }
            set
            {
                // The getter asks the frame, but the setter compares with the m_visible flag,
                // which RaiseOnShow, RaiseOnHide and RaiseOnClose also update; Show or Hide runs
                // only when that flag changes, and the flag is then overwritten with the new
                // value.
                if (value)
                {
                    //Show window if hidden
                    if (!m_visible) Show();
                }
                else
                {
                    //Hide window if visible
                    if (m_visible == true) Hide();
                }
                //Set visible flag
                m_visible = value;
            }
        }

        /// <summary>
        /// Sets or returns size of window.
        /// </summary>
        public Size Size
        {
            get
            {
                // Once a listener is attached, the cached size is kept current by frame
                // notifications, so the frame is queried only before subscription. Before the
                // frame exists, the cached size is returned.
                if (m_winListener == null && m_windowFrame != null)
                {
                    var guid = System.Guid.Empty;
                    var arrsets = new VSSETFRAMEPOS[1];
                    int x;
                    int y;
                    int w;
                    int h;
                    // GetFramePos fills all four outputs in one call; only width and height are
                    // kept here.
                    m_windowFrame.GetFramePos(arrsets, out guid, out x, out y, out w, out h);
                    m_size.Width = w;
                    m_size.Height = h;
                }
                return m_size;
            }
            set
            {
                m_size = value;
                UpdateSize();
            }
        }

        /// <summary>
        /// Sets or returns position of window.
        /// </summary>
        public Point Position
        {
            get
            {
                // Same rule as Size: the frame is read only while no listener keeps the cache
                // current.
                if (m_winListener == null && m_windowFrame != null)
                {
                    var guid = System.Guid.Empty;
                    var arrsets = new VSSETFRAMEPOS[1];
                    int x;
                    int y;
                    int w;
                    int h;
                    m_windowFrame.GetFramePos(arrsets, out guid, out x, out y, out w, out h);
                    m_position.X = x;
                    m_position.Y = y;
                }
                return m_position;
            }
            set
            {
                // Stores the value first, then UpdatePosition moves the frame to it and reads back
                // the position the frame reports.
                m_position = value;
                UpdatePosition();
            }
        }

        /// <summary>
        /// Determines whether to ask and prompt to save results before exiting
        /// </summary>
        public bool PromptSaveBeforeExit
        {
            set
            {
                m_promptSaveBeforeExit = value;
            }
            get
            {
                return m_promptSaveBeforeExit;
            }
        }

        /// <summary>
        /// Get or sets the window name
        /// </summary>
        public virtual string Name
        {
            get
            {
                if (m_window != null)
                {
                    // The DTE window's caption, trimmed of surrounding whitespace, takes priority;
                    // the stored name is returned only while no DTE window is attached.
                    return m_window.Caption.Trim();
                }
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        /// <summary>
        /// Window GUID (hidden).
        /// </summary>
        public string WindowGuid
        {
            set
            {
                m_guid = value;
            }
            get
            {
                return m_guid;
            }
        }

        /// <summary>
        /// Service provider
        /// </summary>
        internal ILocalServiceProvider ServiceProvider
        {
            set
            {
                m_serviceProvider = value;
            }
            get
            {
                return m_serviceProvider;
            }
        }

        /// <summary>
        /// Environment.DTE2 owner object
        /// </summary>
        internal DTE DteOwner
        {
            set
            {
                m_dte = value;
            }
            get
            {
                return m_dte;
            }
        }

        /// <summary>
        /// Wrapper owner object
        /// </summary>
        internal Wrapper WrapperOwner
        {
            set
            {
                m_wrapper = value;
            }
            get
            {
                return m_wrapper;
            }
        }

        /// <summary>
        /// Main environment window frame.
        /// </summary>
        internal IVsWindowFrame WindowFrame
        {
            get
            {
                return m_windowFrame;
            }
        }

        /// <summary>
        /// Sets tooltip for this window
        /// </summary>
        public string Tooltip
        {
            set
            {
                m_windowTooltip = value;
                // Pushed to the frame at once if one exists; otherwise Show applies it when the
                // frame appears.
                SetTooltip();
            }
            get
            {
                return m_windowTooltip;
            }
        }

        /// <summary>
        /// Determines the current SQL Server version and compatibility level of the current database
        /// </summary>
        /// <value>
        /// Item 1 - True if the current server is Supported otherwise false
        /// Item 2 - Is Azure DB connection
        /// Item 3 - Current database compatibility level
        /// </value>
        public Tuple<bool, bool, int> IsActiveServerSupported
        {
            get
            {
                return m_isActiveServerSupported;
            }
            set
            {
                m_isActiveServerSupported = value;
            }
        }


        #endregion

        #region public methods
        /// <summary>
        /// Shows window
        /// </summary>
        /// <param name="updateDocking"> true to update docking when the window is created </param>
        public virtual void Show(bool updateDocking = false)
        {
            // The first Show builds the frame and wires up the listener; later calls only show the
            // existing frame again.
            if (m_windowFrame == null)
            {
                CreateWindow();
                if (m_windowFrame == null)
                {
                    // Fails here when CreateWindow left the frame null, before any member of the
                    // frame is used.
                    throw new Exception("Lumen Window.Show() - incorrect window state");
                }
                SubscribeToEvents();
                // Docking is applied only to a newly created frame, and only when the caller asks.
                if (updateDocking == true) UpdateDocking();
            }
            m_windowFrame.Show();
            // The tooltip is applied again on every show, since the frame may not have existed
            // when the tooltip was set.
            SetTooltip();
        }

        /// <summary>
        /// Hides window
        /// </summary>
        public virtual void Hide()
        {
            if (m_windowFrame != null)
            {
                m_windowFrame.Hide();
            }
            // OnHide fires and the visible flag clears even when no frame exists.
            RaiseOnHide();
        }

        /// <summary>
        /// Focuses window
        /// </summary>
        public virtual void Focus()
        {
            // Shows the window only; OnFocus is not raised here.
            Show();
        }

        /// <summary>
        /// Closes window.
        /// </summary>
        public virtual void Close()
        {
            // Does nothing when the frame was never created.
            if (m_windowFrame != null)
            {
                m_windowFrame.CloseFrame(0x10100u);
            }
        }

        /// <summary>
        /// Convertes the Window row to a string.
        /// </summary>
        /// <returns></returns>
        public new string ToString()
        {
            // Hides object.ToString rather than overriding it, so calls made through an object
            // reference do not use this format.
            return string.Format("Name: {0}, Docking:{1}, GUID: {2}", Name, Docking, WindowGuid);
        }
        #endregion

        #region events
        /// <summary>
        /// Event raised after window startup
        /// </summary>
        public static event Action<Window> OnInit;

        /// <summary>
        /// Event raised before closing window.
        /// In order to cancel closing, IsCancel = true should be set.
        /// </summary>
        public static event Action<Window, BeforeExitEventArgs> OnBeforeClose;

        /// <summary>
        /// Event raised after closing window.
        /// </summary>
        public static event Action<Window> OnClose;

        /// <summary>
        /// Event raised after showing window.
        /// </summary>
        public static event Action<Window> OnShow;

        /// <summary>
        /// Event raised after hiding window.
        /// </summary>
        public static event Action<Window> OnHide;

        /// <summary>
        /// Event raised after focus on window.
        /// </summary>
        public static event Action<Window> OnFocus;
        #endregion


        /// <summary>
        /// Raises the OnStartup event
        /// </summary>
        internal virtual void OnStartup() { }

        /// <summary>
        /// Raises the OnShutdown event
        /// </summary>
        internal virtual void OnShutdown() { }

        #region internal methods
        /// <summary>
        /// Subscribe to events
        /// </summary>
        internal void SubscribeToEvents(int defaultShowIdx = -1)
        {
            // Guarded so repeated calls subscribe once; RaiseOnClose clears the listener, which
            // lets a later call subscribe again.
            if (m_winListener == null)
            {
                m_winListener = new WinListener(this);
                // showidx counts WinShown notifications from this value; OnShow increments before
                // testing, so with -1 the first show makes it 0 and the second makes it 1.
                m_winListener.showidx = defaultShowIdx;

                //Get window frame for SSMS
                if (m_wrapper.IDE == IDE.SSMS)
                {
                    // In SSMS the counter starts at 1, so for non-query windows the first show
                    // gives 2 and raises nothing, and the second gives 3 and raises OnShow.
                    if (m_winListener != null) m_winListener.showidx = 1;
                }
                else if (WindowFrame == null)
                {
                    //Place window frame for VS
                    string path = System.IO.Path.Combine(m_window.Document.Path, m_window.Document.Name);
                    IVsUIHierarchy uiHierarchy;
                    uint itemID;
                    IVsWindowFrame vsWindowFrame;
                    // Looks up the frame of an already open document by its full path and stores
                    // whatever frame the lookup returns.
                    Microsoft.VisualStudio.Shell.VsShellUtilities.IsDocumentOpen(
                        ServiceProvider.GetSystemServiceProvider(),
                        path,
                        Guid.Empty,
                        out uiHierarchy,
                        out itemID,
                        out vsWindowFrame);
                    m_windowFrame = vsWindowFrame;
                }

                if (null != m_winListener)
                {
                    // VS query windows register as a notification sink through Advise; every other
                    // case replaces the frame's view-helper property after saving the previous
                    // value for RaiseOnClose.
                    if (this is QueryWindow windowData && windowData != null && m_wrapper.IDE == IDE.VS)
                    {
                        m_winListener.SubscribeToEvents(m_windowFrame);
                    }
                    else
                    {
                        //Subscribe window listener
                        m_windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_ViewHelper, out m_oldWinListener);
                        m_windowFrame.SetProperty((int)__VSFPROPID.VSFPROPID_ViewHelper, m_winListener);
                    }
                }


                //Create timer to disable intellisense
                if (this is QueryWindow && !m_wrapper.IntellisenseEnabled)
                {
                    m_intelliSenseTimer = new System.Windows.Forms.Timer();
                    m_intelliSenseTimer.Interval = 200;
                    m_intelliSenseTimer.Tick += (s, e) => DisableIntelliSense();
                    m_intelliSenseTimer.Start();
                }
            }
        }
        #endregion

        #region support methods
        /// <summary>
        /// Subclasses override this to create the frame and set m_windowFrame; the base does
        /// nothing, so Show throws for a type that does not override it.
        /// </summary>
        protected virtual void CreateWindow()
        {
            //ignored
        }

        private void DisableIntelliSense()
        {
            // Any failure is swallowed; if it happens before the timer is torn down, the next tick
            // tries again.
            try
            {
                // When disabling is not needed, the else branch only tears the timer down so
                // ticking stops.
                if (m_wrapper.NeedToDisableIntellisense)
                {
                    //Find command
                    string strCmd = null;
                    int iCmd = 0;
                    // The command group and id differ by IDE.
                    if (m_wrapper.IDE == IDE.VS)
                    {
                        strCmd = "{B371C497-6D81-4B13-9DB8-8E3E6ABAD0C3}";
                        iCmd = 775; //Toggle light bulb intellisense
                    }
                    if (m_wrapper.IDE == IDE.SSMS)
                    {
                        strCmd = "{52692960-56BC-4989-B5D3-94C47A513E8D}"; //Toggle intellisense
                        iCmd = 71;
                    }
                    var cmd = m_dte.Commands.Item(strCmd, iCmd);
                    // The timer is torn down before the command runs, so the toggle is attempted
                    // only once even if running it throws.
                    if (cmd.IsAvailable)
                    {
                        //Stop timer
                        m_intelliSenseTimer.Stop();
                        m_intelliSenseTimer.Dispose();
                        m_intelliSenseTimer = null;
                        //Execute command
                        m_dte.ExecuteCommand(cmd.Name);
                    }
                }
                else
                {
                    //Stop timer
                    m_intelliSenseTimer.Stop();
                    m_intelliSenseTimer.Dispose();
                    m_intelliSenseTimer = null;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Raises window closing events
        /// </summary>
        internal bool RaiseOnBeforeClose()
        {
            // Without the prompt flag, or with no subscriber, closing is never cancelled;
            // otherwise the IsCancel value left after all handlers have run decides.
            if (PromptSaveBeforeExit)
            {
                BeforeExitEventArgs args = new BeforeExitEventArgs { IsCancel = false };
                if (OnBeforeClose != null)
                {
                    OnBeforeClose(this, args);
                    return args.IsCancel;
                }
            }
            return false;
        }

        /// <summary>
        /// Raises window closing events
        /// </summary>
        internal void RaiseOnClose()
        {
            //Handle subclassing
            if (m_winListener != null)
            {
                // Mirrors SubscribeToEvents: Unadvise for VS query windows, otherwise restore the
                // saved view helper.
                if (this is QueryWindow && m_wrapper.IDE == IDE.VS)
                {
                    m_winListener.UnsubscribeToEvents(m_windowFrame);
                }
                else
                {
                    m_windowFrame.SetProperty((int)__VSFPROPID.VSFPROPID_ViewHelper, m_oldWinListener);
                }
                // Clearing the listener lets Size and Position query the frame again and lets
                // SubscribeToEvents subscribe once more.
                m_winListener = null;
            }

            //Stop timer
            if (null != m_intelliSenseTimer)
            {
                m_intelliSenseTimer.Stop();
                m_intelliSenseTimer.Dispose();
                m_intelliSenseTimer = null;
            }

            if (OnClose != null)
            {
                OnClose(this);
            }

            // Leaving the flag false means a later Visible = true calls Show again.
            m_visible = false;
        }

        /// <summary>
        /// Raises window init events
        /// </summary>
        internal void RaiseOnInit()
        {
            if (OnInit != null)
            {
                OnInit(this);
            }
        }

        /// <summary>
        /// Raises window showing events
        /// </summary>
        internal virtual void RaiseOnShow()
        {
            if (OnShow != null)
            {
                OnShow(this);
            }
            // The flag is set after subscribers run; a later Visible = false then goes through
            // Hide.
            m_visible = true;
        }

        /// <summary>
        /// Raises window hiding events
        /// </summary>
        internal void RaiseOnHide()
        {
            if (OnHide != null)
            {
                OnHide(this);
            }
            m_visible = false;
        }

        /// <summary>
        /// Raises window focus events
        /// </summary>
        internal void RaiseOnFocus()
        {
            if (OnFocus != null)
            {
                OnFocus(this);
            }
        }

        /// <summary>
        /// Resolves named window handle using text manager
        /// </summary>
        protected Rectangle GetWindowBounds(IntPtr handle, bool absolute)
        {
            IVsTextView result = null;
            // Bounds come from whichever text view the text manager reports as active.
            IVsTextManager mgr = m_serviceProvider.GetServiceLocal(typeof(VsTextManagerClass)) as IVsTextManager;
            mgr.GetActiveView(Convert.ToInt32(true), null, out result);

            NativeMethods.RECT rect;
            NativeMethods.RECT rectMain;
            NativeMethods.GetWindowRectWrapper(new System.Runtime.InteropServices.HandleRef(this, result.GetWindowHandle()), out rect);
            // Turns edge coordinates into a position and size: left 100, top 50, right 500, bottom
            // 350 gives a 400x300 rectangle at (100,50).
            Rectangle result1 = new Rectangle(rect.Left, rect.Top, rect.Right - rect.Left, rect.Bottom - rect.Top);
            if (!absolute)
            {
                // Relative mode subtracts the main window's top-left corner; with the main window
                // at (20,10), the example above moves to (80,40).
                NativeMethods.GetWindowRect(new System.Runtime.InteropServices.HandleRef(this, m_wrapper.MainWindowHandle), out rectMain);
                result1.X -= rectMain.Left;
                result1.Y -= rectMain.Top;
            }
            return result1;
        }
        #endregion

        #region protected methods
        /// <summary>
        /// Updates the docking state
        /// </summary>
        protected virtual void UpdateDocking()
        {
            // Skipped until both the frame and the DTE window exist, so a docking value set
            // earlier waits for a later call.
            if (m_windowFrame == null) return;
            if (m_window == null) return;

            switch (Docking)
            {
                case WindowDocking.Floating:
                    // Floating is set through the frame's mode property, while tabbed and linked
                    // are set through the DTE window's flags.
                    m_windowFrame.SetProperty((int)__VSFPROPID.VSFPROPID_FrameMode, VSFRAMEMODE.VSFM_Float);
                    break;
                case WindowDocking.Tabbed:
                    m_window.IsFloating = false;
                    m_window.Linkable = false;
                    break;
                case WindowDocking.Linked:
                    m_window.IsFloating = false;
                    m_window.Linkable = true;
                    break;
            }
        }

        /// <summary>
        /// Updates the window position
        /// </summary>
        protected virtual void UpdatePosition()
        {
            if (m_windowFrame == null) return;
            var guid = System.Guid.Empty;
            var arrsets = new VSSETFRAMEPOS[1];
            // Moves the frame to the cached position with the current size; the Size getter may
            // query the frame itself when no listener is attached.
            m_windowFrame.SetFramePos(
                VSSETFRAMEPOS.SFP_fMove,
                ref guid, Position.X, Position.Y, Size.Width, Size.Height);
            //Set position property
            int x;
            int y;
            int w;
            int h;
            // Reads the position back so the cache holds what the frame reports rather than what
            // was requested.
            m_windowFrame.GetFramePos(arrsets, out guid, out x, out y, out w, out h);
            m_position.X = x;
            m_position.Y = y;
        }

        /// <summary>
        /// Updates the window size
        /// </summary>
        protected virtual void UpdateSize()
        {
            if (m_windowFrame == null) return;
            var guid = System.Guid.Empty;
            var arrsets = new VSSETFRAMEPOS[1];
            // Resizes using the cached size with the current position, then reads the size back
            // into the cache the same way.
            m_windowFrame.SetFramePos(
                VSSETFRAMEPOS.SFP_fSize,
                ref guid, Position.X, Position.Y, Size.Width, Size.Height);
            //Set size property
            int x;
            int y;
            int w;
            int h;
            m_windowFrame.GetFramePos(arrsets, out guid, out x, out y, out w, out h);
            m_size.Width = w;
            m_size.Height = h;
        }

        /// <summary>
        /// Should update the docking post sub-classing.
        /// </summary>
        protected virtual void DockingChanged()
        {
        }
        #endregion

        #region support class
        /// <summary>
        /// Window events listener
        /// </summary>
        private class WinListener : IVsWindowFrameNotify3, IVsWindowFrameNotify, IVsWindowFrameNotify2
        {
            /// <summary>
            /// Advise cookie; zero means not advised, which UnsubscribeToEvents checks before
            /// undoing anything.
            /// </summary>
            private uint cookie;
            /// <summary>
            /// Count of WinShown notifications, used to raise OnShow only on alternate shows for
            /// non-query windows.
            /// </summary>
            public int showidx = -1;
            private Window m_owner = null;

            public WinListener(Window owner)
            {
                m_owner = owner;
            }

            #region IVsWindowFrameNotify Members

            public int OnDockableChange(int fDockable)
            {
                return VSConstants.S_OK;
            }

            public int OnMove()
            {
                return VSConstants.S_OK;
            }

            public int OnSize()
            {
                return VSConstants.S_OK;
            }

            /// <summary>
            /// Returns OLE_E_PROMPTSAVECANCELLED when a before-close handler cancels, keeping the
            /// frame open; otherwise cleanup and OnClose run first.
            /// </summary>
            public int OnClose(ref uint pgrfSaveOptions)
            {
                if (!m_owner.RaiseOnBeforeClose())
                {
                    m_owner.RaiseOnClose();
                    return VSConstants.S_OK;
                }
                else
                {
                    return VSConstants.OLE_E_PROMPTSAVECANCELLED;
                }
            }

            #endregion

            #region IVsWindowFrameNotify2 Members

            /// <summary>
            /// fDockable of zero sets floating by writing the field directly, so UpdateDocking is
            /// not triggered; no branch here sets any other docking mode.
            /// </summary>
            public int OnDockableChange(int fDockable, int x, int y, int w, int h)
            {
                //Handle floating indicator
                if (fDockable == 0) //Floating changed
                {
                    if (m_owner.m_docking != WindowDocking.Floating)
                    {
                        m_owner.m_docking = WindowDocking.Floating;
                    }
                }
                //Handle position
                UpdatePosSize(x, y, w, h);
                //Notify owner
                m_owner.DockingChanged();
                return VSConstants.S_OK;
            }

            /// <summary>
            /// Move and size notifications both refresh the cached position and size from the
            /// reported values.
            /// </summary>
            public int OnMove(int x, int y, int w, int h)
            {
                UpdatePosSize(x, y, w, h);
                return VSConstants.S_OK;
            }

            public int OnShow(int fShow)
            {
                if (fShow == (int)__FRAMESHOW.FRAMESHOW_WinClosed
                    || fShow == (int)__FRAMESHOW.FRAMESHOW_WinHidden)
                {
                    OnClose();
                }
                if (fShow == (int)__FRAMESHOW.FRAMESHOW_WinShown)
                {
                    //Raise only in first appearance and in floating mode
                    showidx++;
                    // Query windows raise OnShow on every show; other windows only when the
                    // counter is odd, which from a start of -1 means the second, fourth, sixth
                    // show and so on.
                    if (m_owner.WrapperOwner.IDE == IDE.SSMS)
                    {
                        if (m_owner is Windows.QueryWindow || (showidx % 2) == 1)
                        {
                            m_owner.RaiseOnShow();
                        }
                    }
                    if (m_owner.WrapperOwner.IDE == IDE.VS)
                    {
                        if ((showidx % 2) == 1 || (m_owner is Windows.QueryWindow))
                        {
                            m_owner.RaiseOnShow();
                        }
                    }
                }
                return VSConstants.S_OK;
            }

            public int OnSize(int x, int y, int w, int h)
            {
                UpdatePosSize(x, y, w, h);
                return VSConstants.S_OK;
            }
            #endregion

            #region support methods
            public void SubscribeToEvents(IVsWindowFrame vsWindowFrame)
            {
                // Frames that do not implement IVsWindowFrame2 are skipped and the cookie stays
                // zero; a failing Advise throws.
                if (!(vsWindowFrame is IVsWindowFrame2 vsWindowFrame2)) return;

                ErrorHandler.ThrowOnFailure(vsWindowFrame2.Advise(this, out cookie));
            }

            public void UnsubscribeToEvents(IVsWindowFrame vsWindowFrame)
            {
                // A zero cookie means Advise never succeeded, so there is nothing to undo.
                if (this.cookie == 0) return;

                if (!(vsWindowFrame is IVsWindowFrame2 vsWindowFrame2)) return;

                vsWindowFrame2.Unadvise(this.cookie);
                this.cookie = 0;
            }

            private void OnClose()
            {
                //Ignored
            }

            private void UpdatePosSize(int x, int y, int w, int h)
            {
                // Compares with the owner's Position and Size properties, which return the cache
                // while this listener is set, so only fields that changed are written.
                if (m_owner.Position.X != x || m_owner.Position.Y != y)
                {
                    m_owner.m_position.X = x;
                    m_owner.m_position.Y = y;
                }
                if (m_owner.Size.Width != w || m_owner.Size.Height != h)
                {
                    m_owner.m_size.Width = w;
                    m_owner.m_size.Height = h;
                }
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// Updates the window tooltip
        /// </summary>
        private void SetTooltip()
        {
            if (m_windowFrame != null && m_windowTooltip != null)
            {
                // Found by reflection on the frame's runtime type; a frame without a public
                // writable ToolTip property is left alone.
                PropertyInfo prop = m_windowFrame.GetType().GetProperty("ToolTip", BindingFlags.Instance | BindingFlags.Public);
                if (prop != null && prop.CanWrite)
                {
                    // The setter is applied once when the read-back text differs; the frame may
                    // normalize or ignore the value.
                    if (prop.GetValue(m_windowFrame)?.ToString() != m_windowTooltip)
                    {
                        prop.SetValue(m_windowFrame, m_windowTooltip, null);
                    }
                }
            }
        }

        /// <summary>
        /// Get and check active server version
        /// </summary>
        /// <returns> Whether the active server is supported, whether it is an Azure connection and the database compatibility level </returns>
        protected Tuple<bool, bool, int> getActiveServerVersion(EFCurrentSession cs)
        {
            // The -1 and empty defaults remain whenever a query fails, because the catch below
            // swallows every error, so the checks further down use whatever was read before the
            // failure.
            int nProductMajorVersion = -1;
            string productLevel = string.Empty;
            string edition = string.Empty;
            int nCompatibilityLevel = -1;

            // The connection is closed on both the success and the failure path; the one command
            // is reused for all four queries by changing its text.
            SqlConnection conn = new SqlConnection(cs.Session.ConnectionString);
            try
            {
                SqlCommand command = new SqlCommand
                {
                    CommandText = "SELECT SERVERPROPERTY('ProductMajorVersion')",
                    CommandType = CommandType.Text,
                };
                command.Connection = conn;

                conn.Open();
                try
                {
                    // A constructor failure for an unsupported server is logged, and the version
                    // checks continue.
                    MsSQLConnection msSQLConnection = new MsSQLConnection(cs.Session);
                }
                catch (UnsupportedSqlServerException exception)
                {
                    Logger.Exception(exception);
                }
                // The major version is multiplied by ten before comparing with the limit: "15"
                // becomes 150, which equals the limit and is supported.
                nProductMajorVersion = short.Parse(command.ExecuteScalar().ToString()) * 10;

                command.CommandText = "SELECT SERVERPROPERTY ('productlevel')";
                productLevel = command.ExecuteScalar().ToString();

                // The edition text selects the Azure branch below; if this query fails it stays
                // empty and the server is treated as not Azure.
                command.CommandText = "SELECT ServerProperty('Edition')";
                edition = command.ExecuteScalar().ToString();

                // An empty database name falls back to master; the parameter is added either way
                // but is used only by the second query text.
                command.CommandText = cs.Session.DatabaseName == "" ? "SELECT compatibility_level FROM sys.databases WHERE name = 'master'" : "SELECT compatibility_level FROM sys.databases WHERE name = @databaseName";
                command.Parameters.AddWithValue("@databaseName", cs.Session.DatabaseName ?? string.Empty);
                nCompatibilityLevel = short.Parse(command.ExecuteScalar().ToString());
                conn.Close();
            }
            catch
            {
                conn.Close();
                //ignore Azure exceptions
            }

            // Azure connections are judged by compatibility level and others by product version;
            // an Azure database at level 160 exceeds 150 and is marked unsupported.
            if (edition == "SQL Azure")
            {
                if (nCompatibilityLevel <= MAX_SUPPORTED_SQL_SERVER_VERSION)
                {
                    IsActiveServerSupported = new Tuple<bool, bool, int>(true, true, nCompatibilityLevel);
                }
                else
                {
                    IsActiveServerSupported = new Tuple<bool, bool, int>(false, true, nCompatibilityLevel);
                }
            }
            else
            {
                if (nProductMajorVersion <= MAX_SUPPORTED_SQL_SERVER_VERSION)
                {
                    IsActiveServerSupported = new Tuple<bool, bool, int>(true, false, nCompatibilityLevel);
                }
                else
                {
                    if (nProductMajorVersion <= MAX_SUPPORTED_SQL_SERVER_VERSION_CTP)
                    {
                        //Check product level
                        if (!string.IsNullOrEmpty(productLevel) && (productLevel.StartsWith("CTP") || productLevel.StartsWith("RC")))
                        {
                            IsActiveServerSupported = new Tuple<bool, bool, int>(true, false, nCompatibilityLevel);
                        }
                        else
                        {
                            IsActiveServerSupported = new Tuple<bool, bool, int>(false, false, nCompatibilityLevel);
                        }
                    }
                    else
                    {
                        IsActiveServerSupported = new Tuple<bool, bool, int>(false, false, nCompatibilityLevel);
                    }
                }
            }
            // Returns the tuple just stored, so the caller and the property see the same value.
            return IsActiveServerSupported;
        }
    }
}
