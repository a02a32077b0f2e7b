using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Globalization;

namespace SelsaRen.Common.Extensibility
{
    /// <summary>
    /// Provides access to the Keyboard and Mouse system events
    /// </summary>
    /// 
    [SuppressMessage(
        "Microsoft.Maintainability",
        "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage(
       "Microsoft.Maintainability",
       "CA1502:AvoidExcessiveComplexity")]
    public class KeyboardAndMouseEvents : BaseEvents
    {
        /// <summary>
        /// The get-message hook passes PM_NOREMOVE in wParam when a message is only peeked. Such
        /// messages are skipped, so each input is handled once, when it is actually taken from the
        /// queue.
        /// </summary>
        private const int PM_NOREMOVE = 0x0000;

        /// <summary>
        /// This flag is static, so every instance shares it. GetString sets it when ToAscii reports
        /// a dead key. It is cleared only when a later key yields one of the accented letters in
        /// AccentFormatter.Combination.
        /// </summary>
        private static bool m_previousWasDeadChar;

        /// <summary>
        /// Occurs when a key is pressed down
        /// </summary>
        public event KeyEventHandler KeyDown;

        /// <summary>
        /// Occurs when a key is pressed
        /// </summary>
        public event KeyPressEventHandler KeyPress;

        /// <summary>
        /// Occurs when a key is released
        /// </summary>
        public event KeyEventHandler KeyUp;

        /// <summary>
        /// Occurs when a mouse button is pressed down
        /// </summary>
        public event MouseEventHandler MouseDown;

        /// <summary>
        /// Occurs when a mouse button is released
        /// </summary>
        public event MouseEventHandler MouseUp;

        /// <summary>
        /// Occurs when a mouse wheel rotates
        /// </summary>
        public event MouseEventHandler MouseWheel;

        /// <summary>
        /// Occurs when a mouse moves
        /// </summary>
        public event MouseEventHandler MouseMove;
                

        /// <summary>
        /// Windows message: keyup
        /// </summary>
        private const int WM_KEYUP = 0x101;
        
        /// <summary>
        /// Windows message: keydown
        /// </summary>
        private const int WM_KEYDOWN = 0x100;
        
        /// <summary>
        /// Windows message: keyboard system keyup
        /// </summary>
        private const int WM_SYSKEYUP = 0x105;
        
        /// <summary>
        /// Windows message: keyboard system keydown
        /// </summary>
        private const int WM_SYSKEYDOWN = 0x104;

        /// <summary>
        /// Windows message: mouse move
        /// </summary>
        private const int WM_MOUSEMOVE = 0x0200;

        private const byte VK_SHIFT = 0x10;
        private const byte VK_CONTROL = 0x11;
        private const byte VK_ALT = 0x12;
        private const byte VK_CAPSLOCK = 0x14;

        /// <summary>
        /// Windows message: mouse leftbutton down
        /// </summary>
        private const int WM_LBUTTONDOWN = 0x0201;

        /// <summary>
        /// Windows message: mouse leftbutton up
        /// </summary>
        private const int WM_LBUTTONUP = 0x0202;

        /// <summary>
        /// Windows message: mouse rightbutton down
        /// </summary>
        private const int WM_RBUTTONDOWN = 0x0204;

        /// <summary>
        /// Windows message: mouse rightbutton up
        /// </summary>
        private const int WM_RBUTTONUP = 0x0205;
        
        /// <summary>
        /// Windows message: mouse wheel was moved
        /// </summary>
        private const int WM_MOUSEWHEEL = 0x20a;

        /// <summary>
        /// Creates global instance of the class
        /// Listens for the system keyboard and mouse events
        /// </summary>
        public KeyboardAndMouseEvents()
        {
            SystemEventTrapper =
                        new SystemEventTrapper(HookType.GetMessage, false);
            // The callback gets each retrieved message. It can rewrite the message in place, which
            // is how handlers swallow input.
            SystemEventTrapper.Callback += GetMessageHookCallback;
        }

        /// <summary>
        /// Callback to manage Keyboard and Mouse events
        /// </summary>
        private void GetMessageHookCallback(object sender, CallbackEventArgs e)
        {
            if (!Enabled)
            {
                return;
            }

            // Peeked messages are ignored, so handlers are not raised twice for the same input.
            if (e.WordParameter.ToInt32() == PM_NOREMOVE)
            {
                return;
            }

            // This is a copy of the MSG that LongParameter points at. Changes take effect only
            // after StructureToPtr writes the copy back.
            NativeMethods.Msg message =
               (NativeMethods.Msg)Marshal.PtrToStructure(
               e.LongParameter, typeof(NativeMethods.Msg));

            switch (message.message)
            {
                case WM_MOUSEMOVE:
                    {
                        if (MouseMove != null)
                        {
                            NativeMethods.POINT p =
                                LParamToPoint(message.lParameter);
                            // Mouse message coordinates are relative to the client area of
                            // message.hwnd. Handlers receive screen coordinates.
                            NativeMethods.ClientToScreen(message.hwnd, ref p);
                            MouseEventArgs args = new MouseEventArgs(
                                MouseButtons.None, 0, p.X, p.Y, 0);
                            MouseMove(this, args);
                        }
                        break;
                    }

                case WM_KEYDOWN:
                case WM_SYSKEYDOWN:
                    {
                        if (KeyDown != null || KeyPress != null)
                        {
                            // The key code is combined with the modifier state read when the hook
                            // runs. For example, A with Ctrl held gives Keys.A | Keys.Control.
                            KeyEventArgs args = new KeyEventArgs(
                                (Keys)(int)message.wParameter | ModifierKeys);

                            if (KeyDown != null)
                            {
                                KeyDown(this, args);
                                if (args.Handled)
                                {
                                    e.Handled = true;
                                    // Message 0 is WM_NULL, so the target window ignores it.
                                    // KeyPress below may still be raised unless the handler also
                                    // set SuppressKeyPress.
                                    message.message = 0;
                                    // This writes the changed copy back into the hook buffer;
                                    // without it the window still receives the key. The false
                                    // argument means the old contents are not freed first.
                                    Marshal.StructureToPtr(
                                        message, e.LongParameter, false);
                                }
                            }

                            // No KeyPress is raised while Ctrl or Alt is down, or after a KeyDown
                            // handler set SuppressKeyPress.
                            if (KeyPress != null && !args.SuppressKeyPress
                                && !IsControlKeyDown() && !IsAltKeyDown())
                            {
                                // WM_KEYDOWN is 0x100, so this is the 256-byte table that
                                // GetKeyboardState fills, one byte per virtual key.
                                byte[] keyboardState = new byte[WM_KEYDOWN];
                                // If the keyboard state cannot be read, KeyPress is skipped for
                                // this key.
                                if (NativeMethods.GetKeyboardState(keyboardState) == 0)
                                {
                                    break;
                                }

                                // This gives 256 characters of room, matching the buffer size
                                // passed to ToUnicode.
                                StringBuilder stringBuilder
                                    = new StringBuilder(WM_KEYDOWN);

                                bool previousWasDeadChar = false;

                                // This call must run before the dead-key check below, because it
                                // sets m_previousWasDeadChar for the current key.
                                string symbol = GetString(
                                    message.wParameter, message.lParameter.ToInt32(),
                                    ref previousWasDeadChar);

                                char symbolCaptured = '\0';
                                // An empty symbol leaves '\0'. That is not an accented value, so
                                // the dead-key branch is not taken.
                                if (symbol.Any()) { symbolCaptured = symbol.First(); }
                                        
                                // A dead key came earlier and this key produced an accented
                                // letter. A backspace character and that letter are sent as new
                                // input, and KeyPress is not raised for this key.
                                if (m_previousWasDeadChar
                                    && AccentFormatter.Combination.Values.Contains(symbolCaptured))
                                {
                                    m_previousWasDeadChar = false;
                                    SendKeys.Send("\b" + symbol);
                                    break;
                                
                                }
                                else
                                {									
                                    // Bits 16 to 23 of a key message's lParam hold the scan code.
                                    // ToUnicode returns 1 only when exactly one character was
                                    // produced. Dead keys (-1), untranslated keys (0) and
                                    // multi-character results raise no KeyPress.
                                    if (NativeMethods.ToUnicode(
                                        (uint)(int)message.wParameter,
                                        (uint)(message.lParameter.ToInt32() >> 16 & 255),
                                        keyboardState, stringBuilder, WM_KEYDOWN, 0) == 1)
                                    {    
                                        char ch = '\0';
                                        if (stringBuilder.Length > 0)
                                        {
                                            ch = stringBuilder[0];
                                        }
                                        // Letters are upper-cased when exactly one of Caps Lock
                                        // and Shift is active. For example, Shift with Caps Lock
                                        // on gives lower case.
                                        if (IsCapsLockDown() ^ IsShiftKeyDown()
                                            && Char.IsLetter(ch)) 
                                        {
                                            ch = char.ToUpper(ch, CultureInfo.InvariantCulture);
                                        }
                                    
                                        KeyPressEventArgs keyPressArgs =
                                            new KeyPressEventArgs(ch);
                                        KeyPress(this, keyPressArgs);
                                        if (keyPressArgs.Handled)
                                        {
                                            e.Handled = true;
                                            message.message = 0;
                                            Marshal.StructureToPtr(
                                                message, e.LongParameter, false);
                                        }
                                    }    
                                }
                            }
                        }
                    }
                    break;

                case WM_KEYUP:
                case WM_SYSKEYUP:
                    {
                        if (KeyUp != null)
                        {
                            KeyEventArgs args = new KeyEventArgs(
                                (Keys)(int)message.wParameter | ModifierKeys);

                            KeyUp(this, args);

                            if (args.Handled)
                            {
                                e.Handled = true;
                                message.message = 0;
                                Marshal.StructureToPtr(
                                  message, e.LongParameter, false);
                            }
                        }
                    }
                    break;

                case WM_LBUTTONDOWN:
                    {
                        // Button events use plain MouseEventArgs and are never written back, so
                        // handlers cannot swallow them.
                        if (MouseDown != null)
                        {
                            NativeMethods.POINT p =
                                LParamToPoint(message.lParameter);
                            NativeMethods.ClientToScreen(message.hwnd, ref p);
                            MouseEventArgs args = new MouseEventArgs(
                                MouseButtons.Left, 0, p.X, p.Y, 0);
                            MouseDown(this, args);
                            break;
                        }
                    }
                    break;

                case WM_RBUTTONDOWN:
                    {
                        if (MouseDown != null)
                        {
                            NativeMethods.POINT p =
                                LParamToPoint(message.lParameter);
                            NativeMethods.ClientToScreen(message.hwnd, ref p);
                            MouseEventArgs args = new MouseEventArgs(
                                MouseButtons.Right, 0, p.X, p.Y, 0);
                            MouseDown(this, args);
                            break;
                        }
                    }
                    break;

                case WM_LBUTTONUP:
                    {
                        if (MouseUp != null)
                        {
                            NativeMethods.POINT p =
                                LParamToPoint(message.lParameter);
                            NativeMethods.ClientToScreen(message.hwnd, ref p);
                            MouseEventArgs args = new MouseEventArgs(
                                MouseButtons.Left, 0, p.X, p.Y, 0);
                            MouseUp(this, args);
                            break;
                        }
                    }
                    break;

                case WM_RBUTTONUP:
                    {
                        if (MouseUp != null)
                        {
                            NativeMethods.POINT p =
                                LParamToPoint(message.lParameter);
                            NativeMethods.ClientToScreen(message.hwnd, ref p);
                            MouseEventArgs args = new MouseEventArgs(
                                MouseButtons.Right, 0, p.X, p.Y, 0);
                            MouseUp(this, args);
                            break;
                        }
                    }
                    break;

                case WM_MOUSEWHEEL:
                    {
                        if (MouseWheel != null)
                        {
                            NativeMethods.POINT p =
                                LParamToPoint(message.lParameter);
                            NativeMethods.ClientToScreen(message.hwnd, ref p);
                            // The high word of wParam is the signed wheel delta, and the
                            // arithmetic shift keeps the sign. For example, wParam 0xFF880000
                            // gives -120.
                            int delta = message.wParameter.ToInt32() >> 16;
                            // HandledMouseEventArgs lets a wheel handler set Handled, and the
                            // message is then swallowed like a key.
                            MouseEventArgs args = new HandledMouseEventArgs(
                                MouseButtons.None, 0, p.X, p.Y, delta);
                            MouseWheel(this, args);

                            if (((HandledMouseEventArgs)args).Handled)
                            {
                                e.Handled = true;
                                message.message = 0;
                                Marshal.StructureToPtr(
                                    message, e.LongParameter, false);
                            }
                            break;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns current symbol value
        /// </summary>
        /// <param name="lParam">Represents key press</param>
        /// <param name="vCode">Represents virtual key code</param>
        /// <param name="handled">Represents corrected state</param>
        /// <returns>Represents character that corresponds to pressed character</returns>
        public static string GetString(IntPtr lParam, int vCode, ref bool handled)
        {
            // lParam carries the virtual-key code and vCode the raw key-message lParam; they reach
            // ToAscii as key and scan code. The result is the typed character, or the accented
            // letter when this key completes a sequence from AccentFormatter.Combination.
            bool upperCase = ((NativeMethods.GetKeyState(VK_SHIFT) & 0x80) == 0x80);
            // This is the same toggle-or-held test as IsCapsLockDown.
            bool capsLockBeingOn = NativeMethods.GetKeyState(VK_CAPSLOCK) != 0;        

            byte[] keyboardState = new byte[WM_KEYDOWN];
            NativeMethods.GetKeyboardState(keyboardState);
            byte[] outputBuilder = new byte[2];
            string symbolCaptured = string.Empty;

            // ToAscii returns -1 for a dead key. This is the only place that sets the flag.
            if ((NativeMethods.ToAscii(lParam.ToInt32(), vCode, keyboardState, outputBuilder, 0) == -1))
            {
                m_previousWasDeadChar = true;
            }

            char ch = (char)outputBuilder[0];

            if ((capsLockBeingOn ^ upperCase) && Char.IsLetter(ch))
            {
                ch = char.ToUpper(ch);
            }

            KeyPressEventArgs keyPressArgs = new KeyPressEventArgs(ch);
            symbolCaptured = new string(keyPressArgs.KeyChar, 1);
                    
            // Every typed character is fed to the sequence matcher, and each sequence keeps its
            // progress between calls. An accent key followed by a candidate letter completes a
            // sequence.
            KeySequence sequence = KeySequence.Captured(keyPressArgs.KeyChar);
            if (sequence != null)
            { 
                // Formatting through AccentFormatter turns the matched sequence into its accented
                // letter.
                symbolCaptured = sequence.ToString(AccentFormatter.Default);
            }            
            return symbolCaptured;
        }

        /// <summary>
        /// Returns key state
        /// </summary>
        private static Keys ModifierKeys
        {
            get
            {
                Keys modifiers = Keys.None;
                if (IsShiftKeyDown())
                {
                    modifiers |= Keys.Shift;
                }
                if (IsControlKeyDown())
                {
                    modifiers |= Keys.Control;
                }
                if (IsAltKeyDown())
                {
                    modifiers |= Keys.Alt;
                }
                return modifiers;
            }
        }

        /// <summary>
        /// Returns if shift key state
        /// is pressed or not
        /// </summary>
        /// <returns>True - if state is pressed</returns>
        private static bool IsShiftKeyDown()
        {
            return (NativeMethods.GetKeyState(VK_SHIFT) & 0x80) == 0x80;
        }

        /// <summary>
        /// Returns if alt key state
        /// is pressed or not
        /// </summary>
        /// <returns>True - if state is pressed</returns>
        private static bool IsAltKeyDown()
        {
            return (NativeMethods.GetKeyState(VK_ALT) & 0x80) == 0x80;
        }

        /// <summary>
        /// Returns if control key state
        /// is pressed or not
        /// </summary>
        /// <returns>True - if state is pressed</returns>
        private static bool IsControlKeyDown()
        {
            return (NativeMethods.GetKeyState(VK_CONTROL) & 0x80) == 0x80;
        }

        /// <summary>
        /// Returns if caps lock key state
        /// is pressed or not
        /// </summary>
        /// <returns>True - if state is pressed</returns>
        private static bool IsCapsLockDown()
        {
            // Returns true while Caps Lock is toggled on, not only while it is held, since
            // GetKeyState's low bit reports the toggle.
            return NativeMethods.GetKeyState(VK_CAPSLOCK) != 0;
        }

        /// <summary>
        /// Returns a converted mouse point
        /// </summary>
        private static NativeMethods.POINT LParamToPoint(IntPtr value)
        {
            // The low word is cast to short, and the high word is taken with an arithmetic shift,
            // so negative coordinates keep their sign. For example, 0xFFFB000A gives X = 10 and Y
            // = -5.
            return new NativeMethods.POINT
            {
                X = (short)value.ToInt32(),
                Y = value.ToInt32() >> 16
            };
        }
    }
}
