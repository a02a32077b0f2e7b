using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;

namespace SelsaRen.Common.Extensibility
{
    /// <summary>
    /// The user32/kernel32 calls the window, hook and editor classes make.
    /// </summary>
    public static class NativeMethods
    {
        internal const int GWL_WNDPROC = -4;

        internal delegate int WindowProc(IntPtr hwnd, uint uMsg, uint wParam, int lParam);
        internal delegate bool EnumWindowProc(IntPtr handle, IntPtr pointer);
        internal delegate IntPtr InternalCallbackHandler(int code, IntPtr wParam, IntPtr lParam);

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct POINT
        {
            public int X;
            public int Y;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct Msg
        {
            public IntPtr hwnd;
            public int message;
            public IntPtr wParameter;
            public IntPtr lParameter;
            public int time;
            public POINT pt;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct CWPSTRUCT
        {
            public IntPtr lParameter;
            public IntPtr wParameter;
            public int message;
            public IntPtr hwnd;
        }

        [DllImport("user32.dll")]
        internal static extern IntPtr SetWindowLong(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        [DllImport("user32.dll")]
        internal static extern int DefWindowProc(IntPtr hWnd, uint uMsg, uint wParam, int lParam);

        [DllImport("user32.dll")]
        internal static extern int CallWindowProc(IntPtr lpPrevWndFunc, IntPtr hWnd, uint uMsg, uint wParam, int lParam);

        [DllImport("user32.dll")]
        internal static extern bool GetWindowRect(IntPtr hWnd, ref RECT rect);

        [DllImport("user32.dll")]
        internal static extern bool GetWindowRect(HandleRef hWnd, out RECT rect);

        internal static bool GetWindowRectWrapper(HandleRef hWnd, out RECT rect)
        {
            return GetWindowRect(hWnd, out rect);
        }

        internal static Rectangle GetWindowRectWrapper(HandleRef hWnd)
        {
            RECT rect;
            GetWindowRect(hWnd, out rect);
            return new Rectangle(rect.Left, rect.Top, rect.Right - rect.Left, rect.Bottom - rect.Top);
        }

        [DllImport("user32.dll")]
        internal static extern bool RedrawWindow(IntPtr hWnd, IntPtr lprcUpdate, IntPtr hrgnUpdate, RedrawWindowFlags flags);

        [DllImport("user32.dll")]
        internal static extern bool InvalidateRect(IntPtr hWnd, IntPtr lpRect, bool bErase);

        [DllImport("user32.dll")]
        internal static extern bool UpdateWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        internal static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        internal static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.dll")]
        internal static extern bool EnumChildWindows(IntPtr hWndParent, EnumWindowProc lpEnumFunc, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern int GetWindowTextLength(IntPtr hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("user32.dll")]
        internal static extern bool ClientToScreen(IntPtr hWnd, ref POINT point);

        [DllImport("user32.dll")]
        internal static extern int GetKeyboardState(byte[] keyState);

        [DllImport("user32.dll")]
        internal static extern short GetKeyState(int nVirtKey);

        [DllImport("user32.dll")]
        internal static extern int ToAscii(int uVirtKey, int uScanCode, byte[] lpKeyState, byte[] lpChar, int uFlags);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern int ToUnicode(uint wVirtKey, uint wScanCode, byte[] lpKeyState, StringBuilder pwszBuff, int cchBuff, uint wFlags);

        [DllImport("user32.dll")]
        internal static extern IntPtr GetActiveWindow();

        [DllImport("user32.dll", EntryPoint = "SetWindowsHookEx")]
        private static extern IntPtr SetWindowsHookEx(HookType hookType, InternalCallbackHandler callback, IntPtr hMod, uint dwThreadId);

        [DllImport("user32.dll", EntryPoint = "UnhookWindowsHookEx")]
        private static extern bool UnhookWindowsHookEx(IntPtr hhk);

        [DllImport("user32.dll", EntryPoint = "CallNextHookEx")]
        private static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "GetModuleHandle")]
        private static extern IntPtr GetModuleHandle(string moduleName);

        internal static IntPtr SetWindowsHookExWrapper(HookType hookType, InternalCallbackHandler callback, IntPtr hMod, uint dwThreadId)
        {
            return SetWindowsHookEx(hookType, callback, hMod, dwThreadId);
        }

        internal static bool UnhookWindowsHookExWrapper(IntPtr hhk)
        {
            return UnhookWindowsHookEx(hhk);
        }

        internal static IntPtr CallNextHookExWrapper(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam)
        {
            return CallNextHookEx(hhk, nCode, wParam, lParam);
        }

        internal static IntPtr GetModuleHandleWrapper(string moduleName)
        {
            return GetModuleHandle(moduleName);
        }
    }

    /// <summary>
    /// RedrawWindow flags.
    /// </summary>
    [Flags]
    internal enum RedrawWindowFlags : uint
    {
        Invalidate = 0x1,
        InternalPaint = 0x2,
        Erase = 0x4,
        Validate = 0x8,
        NoInternalPaint = 0x10,
        NoErase = 0x20,
        NoChildren = 0x40,
        AllChildren = 0x80,
        UpdateNow = 0x100,
        EraseNow = 0x200,
        Frame = 0x400,
        NoFrame = 0x800
    }
}

namespace SelsaRen.Common.Extensibility.Utils
{
    /// <summary>
    /// The user32 calls the mouse and thread hooks make.
    /// </summary>
    internal static class Win32Methods
    {
        internal const int HC_ACTION = 0;
        internal const int WM_MOUSEMOVE = 0x0200;
        internal const int WM_MOUSEHOVER = 0x02A1;
        internal const int WM_MOUSELEAVE = 0x02A3;

        [StructLayout(LayoutKind.Sequential)]
        internal struct POINT
        {
            public int X;
            public int Y;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct Msg
        {
            public IntPtr hwnd;
            public int message;
            public IntPtr wParameter;
            public IntPtr lParameter;
            public int time;
            public POINT pt;
        }

        [DllImport("user32.dll")]
        internal static extern IntPtr SetWindowsHookEx(HookType hookType, LocalWindowsHook.HookProc callback, IntPtr hMod, int dwThreadId);

        [DllImport("user32.dll")]
        internal static extern bool UnhookWindowsHookEx(IntPtr hhk);

        [DllImport("user32.dll")]
        internal static extern int CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        internal static extern bool GetCursorPos(out POINT point);

        [DllImport("user32.dll")]
        internal static extern bool ClientToScreen(IntPtr hWnd, ref POINT point);

        [DllImport("user32.dll")]
        internal static extern IntPtr WindowFromPoint(int x, int y);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        [DllImport("user32.dll")]
        internal static extern bool TrackMouseEvent(ref MouseHook.TRACKMOUSEEVENT lpEventTrack);
    }
}

namespace SelsaRen.Common.Extensibility
{
    /// <summary>
    /// The window messages the main window hook follows.
    /// </summary>
    internal enum WindowMessageId : uint
    {
        WM_SIZE = 0x0005,
        WM_WINDOWPOSCHANGED = 0x0047
    }
}

namespace SelsaRen.Common.Extensibility.Utils
{
    /// <summary>
    /// Windows hook ids of the thread hooks.
    /// </summary>
    public enum HookType
    {
        WH_GETMESSAGE = 3
    }
}
