/*
 * Shows application message boxes through DevExpress XtraMessageBox. The Exception, Info, Question
 * and Warning wrappers fix the icon and the default buttons, and Message and the four-argument
 * Show use the product name as the caption. Every path ends in the five-argument Show, and the
 * overloads without an owner pass null. That Show moves the call onto the owner's UI thread when
 * needed and sends text holding "</href>" to a hyperlink box. Otherwise it builds a skin-tinted
 * icon handle, drops one trailing period, shows the box and logs the text with the user's answer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraEditors;

namespace SelsaRen.Common.UI.Forms
{
    public static class MetroMessage
    {
        #region Methods
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool DestroyIcon(IntPtr handle);

        /// <summary>
        /// Only ex.Message is shown, not the exception type or stack trace.
        /// </summary>
        public static DialogResult Exception(IWin32Window owner, Exception ex)
        {
            return Message(owner, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult Info(IWin32Window owner, string text)
        {
            return Message(owner, text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult Message(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(owner, text, ProductInfo.Instance.ProductName, buttons, icon);
        }

        public static DialogResult Question(IWin32Window owner, string text, MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel)
        {
            return Message(owner, text, buttons, MessageBoxIcon.Question);
        }

        public static DialogResult Show(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(owner, text, ProductInfo.Instance.ProductName, buttons, icon);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // A Control owner implements ISynchronizeInvoke, so a call from a worker thread
            // re-enters this method synchronously on the owner's thread and returns that result; a
            // null owner skips this step.
            ISynchronizeInvoke invoke = owner as ISynchronizeInvoke;
            if (invoke != null && invoke.InvokeRequired)
            {
                return (DialogResult)invoke.Invoke(new Func<DialogResult>(() => Show(owner, text, caption, buttons, icon)), null);
            }

            // This branch returns before the period trimming and logging below.
            if (text.Contains("</href>"))
            {
                return HyperlinkMessageBox.Show(owner, text, caption, buttons, icon);
            }

            XtraMessageBox.SmartTextWrap = true;
            DialogResult[] dialogResults = XtraMessageBox.MessageBoxButtonsToDialogResults(buttons);
            // GetImage gives null for None or for a failed load; then no custom icon is passed and
            // hIcon stays zero.
            Bitmap image = GetImage(icon);
            IntPtr hIcon = IntPtr.Zero;
            Icon devexpressIcon = null;
            if (image != null)
            {
                // The skin's version of the Control colour becomes the bitmap background, so the
                // icon blends with the skinned dialog.
                Color skinColor = CommonSkins.GetSkin(UserLookAndFeel.Default).TranslateColor(SystemColors.Control);
                hIcon = Image.FromHbitmap(image.GetHbitmap(Color.FromArgb(255, skinColor.B, skinColor.G, skinColor.R))).GetHicon();
                // Icon.FromHandle does not take ownership of hIcon, so the handle is released with
                // DestroyIcon after the box closes.
                devexpressIcon = Icon.FromHandle(hIcon);
            }

            // Only one period is removed: "Saved." becomes "Saved" and "Wait..." becomes "Wait..",
            // and the logged text is trimmed the same way.
            text = text.EndsWith(".") ? text.Remove(text.Length - 1) : text;
            DialogResult result = XtraMessageBox.Show(owner, text, caption, dialogResults, devexpressIcon, 0, icon);
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                DestroyIcon(hIcon);
            // Records the shown text together with the result name, for example "Yes".
            Logger.UiMessage(text, result.ToString());
            return result;
        }

        public static DialogResult Warning(IWin32Window owner, string text, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return Message(owner, text, buttons, MessageBoxIcon.Warning);
        }

        public static DialogResult Exception(Exception ex)
        {
            return Exception(null, ex);
        }

        public static DialogResult Info(string text)
        {
            return Info(null, text);
        }

        public static DialogResult Question(string text, MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel)
        {
            return Question(null, text, buttons);
        }

        public static DialogResult Warning(string text, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return Warning(null, text, buttons);
        }

        /// <summary>
        /// Error, Information and Warning share their values with Hand/Stop, Asterisk and
        /// Exclamation, so those aliases also get an image. Any exception yields null, and the box
        /// is then shown without an image instead of failing.
        /// </summary>
        private static Bitmap GetImage(MessageBoxIcon icon)
        {
            try
            {
                switch (icon)
                {
                    case MessageBoxIcon.Error:
                        return new Bitmap(Icons.Error.Large(BackColorType.Control));
                    case MessageBoxIcon.Information:
                        return new Bitmap(Icons.Information.Large(BackColorType.Control));
                    case MessageBoxIcon.Question:
                        return new Bitmap(Icons.Help.Large(BackColorType.Control));
                    case MessageBoxIcon.Warning:
                        return new Bitmap(Icons.Warning.Large(BackColorType.Control));
                    default:
                        return null;
                }
            }
            catch
            {
                return null;
            }
        }
        #endregion
    }
}
