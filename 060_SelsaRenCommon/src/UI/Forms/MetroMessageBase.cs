/*
 * Shows skinned message boxes captioned with the product name from a held IProductInfo. Exception,
 * Info, Question and Warning each pick an icon and go through Message into the caption-taking
 * Show. That Show first moves onto the owner's thread if needed and sends text containing a
 * closing href tag to HyperlinkMessageBox. Otherwise it builds an icon from GetImage, strips one
 * trailing period, shows an XtraMessageBox, frees the icon handle and logs the text and result.
 * SetProductInfo swaps the product info used for later captions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SelsaRen.Common.Misc;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.UI.Forms
{
    public class MetroMessageBase
    {
        #region Fields

        /// <summary>
        /// Supplies the caption through ProductName for Message and the four-argument Show; if it
        /// is null, those calls throw when reading ProductName.
        /// </summary>
        private IProductInfo m_productInfo;

        #endregion

        #region External

        /// <summary>
        /// Frees the handle made by GetHicon in Show, since Icon.FromHandle does not take ownership
        /// of it.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern bool DestroyIcon(IntPtr handle);

        #endregion

        #region Constructors

        public MetroMessageBase(IProductInfo productInfo)
        {
            m_productInfo = productInfo;
        }

        #endregion

        #region Methods

        public DialogResult Exception(IWin32Window owner, Exception ex)
        {
            // Only the exception's Message text is shown, not its stack trace or inner exceptions.
            return Message(owner, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public DialogResult Info(IWin32Window owner, string text)
        {
            // Asterisk has the same value as Information, so GetImage's Information case supplies
            // its bitmap.
            return Message(owner, text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        public DialogResult Message(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(owner, text, m_productInfo.ProductName, buttons, icon);
        }

        public DialogResult Question(IWin32Window owner, string text, MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel)
        {
            return Message(owner, text, buttons, MessageBoxIcon.Question);
        }

        public void SetProductInfo(IProductInfo productInfo)
        {
            m_productInfo = productInfo;
        }
        
        public DialogResult Show(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(owner, text, m_productInfo.ProductName, buttons, icon);
        }

        public DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons,
            MessageBoxIcon icon)
        {
            // Owners that are not ISynchronizeInvoke, including null, skip marshalling and show on
            // the calling thread.
            ISynchronizeInvoke invoker = (owner as ISynchronizeInvoke);

            if (null != invoker && invoker.InvokeRequired)
            {
                // Re-enters this overload on the owner's thread and blocks until the dialog
                // closes, returning its result.
                return  (DialogResult)invoker.Invoke(new Func<DialogResult>(() => Show(owner, text, caption, buttons, icon)), null);
            }
            
            // Hyperlink text is handed off whole, so it skips the period trimming and logging
            // below.
            if (text.Contains("</href>"))
            {
                return HyperlinkMessageBox.Show(owner, text, caption, buttons, icon);
            }
            
            XtraMessageBox.SmartTextWrap = true;
            // Expands the button set into the DialogResult array that this XtraMessageBox overload
            // takes.
            DialogResult[] messageBoxButtonsToDialogResult = XtraMessageBox.MessageBoxButtonsToDialogResults(buttons);
            var bitmap = GetImage(icon);
            var hIcon = IntPtr.Zero;
            Icon themedIcon = null;
            DialogResult result;

            if (bitmap != null)
            {
                var globalContolColor = DevExpress.Skins.CommonSkins.GetSkin(UserLookAndFeel.Default).TranslateColor(SystemColors.Control);
                // GetHbitmap fills transparent pixels with the given colour, built here from the
                // skin's control colour with its red and blue channels passed swapped.
                hIcon = Image.FromHbitmap(bitmap.GetHbitmap(Color.FromArgb(255, globalContolColor.B, globalContolColor.G, globalContolColor.R))).GetHicon();
                themedIcon = Icon.FromHandle(hIcon);
            }

            // Drops at most one trailing period: "Saved." becomes "Saved" and "Done.." becomes
            // "Done.".
            text = text.EndsWith(".") ? text.Remove(text.Length - 1) : text;
            result =  XtraMessageBox.Show(owner, text, caption, messageBoxButtonsToDialogResult, themedIcon, 0, icon);

            // When GetImage returned null, hIcon is still IntPtr.Zero here.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                DestroyIcon(hIcon);
            
            Logger.UiMessage(text, result.ToString());
            return result;
        }

        public DialogResult Warning(IWin32Window owner, string text, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return Message(owner, text, buttons, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Hand, Stop, Exclamation and Asterisk share values with Error, Warning and Information,
        /// so they match those cases. None, or a failure to load the image, yields null, which
        /// leaves the box with no custom icon.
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
