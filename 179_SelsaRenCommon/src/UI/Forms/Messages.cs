using System;
using System.Windows.Forms;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Win32;
using System.Drawing;
using SelsaRen.Common.UpdaterService;


namespace SelsaRen.Common.UI.Forms
{
    /// <summary>
    /// The class provides the methods to extend 
    /// the MessageBox by functionality
    /// </summary>
    public static class Messages
    {
        /// <summary>
        /// The function displays the specified message with 
        /// the "OK" button and "Asterisk" icon.
        /// </summary>
        /// <param name="text">The text to display</param>
        /// <returns>The DialogResult value</returns>
        static public DialogResult Show(string text)
        {
            // The window title is always ProductInfo.ProductName in the overloads without an
            // owner.
            return MessageBox.Show(text, ProductInfo.Instance.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// The function displays the specified message with 
        /// the "OK" button and "Exclamation" icon.
        /// </summary>
        /// <param name="text">The text to display</param>
        /// <returns>The DialogResult value</returns>
        static public DialogResult ShowWarning(string text)
        {
            return MessageBox.Show(text, ProductInfo.Instance.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// The function displays the specified message with 
        /// the "Yes/No" buttons and "Question" icon.
        /// </summary>
        /// <param name="text">The text to display</param>
        /// <returns>The DialogResult value</returns>
        static public DialogResult ShowQuestion(string text)
        {
            return MessageBox.Show(text, ProductInfo.Instance.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        /// <summary>
        /// The function displays the specified message, title and buttons
        /// with the "Question" icon.
        /// </summary>
        /// <param name="text">The text to display</param>
        /// <param name="caption">The text to display in the title bar</param>
        /// <param name="buttons">MessageBoxButtons value that specifies which buttons to display in the message box</param>
        /// <returns>The DialogResult value</returns>
        static public DialogResult ShowQuestion(string text, string caption, MessageBoxButtons buttons)
        {
            return ShowMessageWithCustomCaption(text, caption, buttons, MessageBoxIcon.Question);
        }

        /// <summary>
        /// The function displays the specified message, title
        /// with the "Yes/No/Cancel" buttons and with the "Question" icon.
        /// </summary>
        /// <param name="text">The text to display</param>
        /// <param name="caption">The text to display in the title bar</param>
        /// <returns>The DialogResult value</returns>
        static public DialogResult ShowQuestion(string text, string caption)
        {
            return ShowMessageWithCustomCaption(text, caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }

        /// <summary>
        /// Show the message box with a specific caption
        /// </summary>
        /// <param name="text">The message text</param>
        /// <param name="caption">The message caption</param>
        /// <param name="buttons">Specifies which buttons to display in the message box</param>
        /// <param name="icon">Specifies the icon to display in the message box</param>
        /// <returns>The DialogResult value</returns>
        static private DialogResult ShowMessageWithCustomCaption(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // The caption does not become the window title. It is prepended as the first line of
            // the body: caption "Update" and text "Done" give the body "Update" + NewLine + "Done"
            // under the ProductName title. A null or empty caption leaves the text alone.
            string msg;
            if (!string.IsNullOrEmpty(caption))
            {
                msg = caption + Environment.NewLine + text;
            }
            else
            {
                msg = text;
            }
            return MessageBox.Show(msg, ProductInfo.Instance.ProductName, buttons, icon);
        }


        /// <summary>
        /// The function displays the specified message with specified caption
        /// and with the specified buttons and "Asterisk" icon.
        /// </summary>
        /// <param name="text">The text to display</param>
        /// <param name="caption">The title of the message box</param>
        /// <param name="buttons">MessageBoxButtons value that specifies which buttons to display in the message box </param>
        /// <returns>The DialogResult value</returns>
        static public DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons)
        {
            return ShowMessageWithCustomCaption(text, caption, buttons, MessageBoxIcon.Asterisk);
        }
        
        /// <summary>
        /// The function displays the specified message with specified caption
        /// and with the specified buttons and "Asterisk" icon.
        /// </summary>
        /// <param name="owner">The parent window</param>
        /// <param name="text">The text to display</param>
        /// <param name="caption">The title of the message box</param>
        /// <param name="buttons">MessageBoxButtons value that specifies which buttons to display in the message box </param>
        /// <returns>The DialogResult value</returns>
        static public DialogResult ShowMessage(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            // Unlike the overloads without an owner, this one uses caption as the real window
            // title and does not change the text.
            return MessageBox.Show(owner, text, caption, buttons, MessageBoxIcon.Asterisk);
        }
        
        /// <summary>
        /// The function displays the specified message with specified caption
        /// and with the "OK" button and "Asterisk" icon.
        /// </summary>
        /// <param name="text">The text to display</param>
        /// <param name="caption">The title of the message box</param>
        /// <returns>The DialogResult value</returns>
        static public DialogResult ShowMessage(string text, string caption)
        {
            return ShowMessageWithCustomCaption(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// The function displays the specified warning message with specified caption
        /// and with specified buttons and exclamation icon.
        /// </summary>
        /// <param name="text">The text to display</param>
        /// <param name="caption">The title of the message box</param>
        /// <param name="buttons">MessageBoxButtons value that specifies which buttons to display in the message box</param>
        /// <returns>The DialogResult value</returns>
        static public DialogResult ShowWarning(string text, string caption, MessageBoxButtons buttons)
        {
            return ShowMessageWithCustomCaption(text, caption, buttons, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// The function displays the specified warning message with specified caption
        /// and with specified buttons and exclamation icon.
        /// </summary>
        /// <param name="owner">The parent window</param>
        /// <param name="text">The text to display</param>
        /// <param name="caption">The title of the message box</param>
        /// <param name="buttons">MessageBoxButtons value that specifies which buttons to display in the message box</param>
        /// <returns>The DialogResult value</returns>
        static public DialogResult ShowWarning(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            // Same as above: caption is the window title here, not a first body line.
            return MessageBox.Show(owner, text, caption, buttons, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// The function displays the specified warning message with specified caption
        /// with "OK" button and exclamation icon.
        /// </summary>
        /// <param name="text">The text to display</param>
        /// <param name="caption">The title of the message box</param>
        /// <returns>The DialogResult value</returns>
        static public DialogResult ShowWarning(string text, string caption)
        {
            return ShowMessageWithCustomCaption(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// The function displays the specified exception message with specified caption
        /// and with "OK" button and exclamation icon.
        /// </summary>
        /// <param name="e">The exception to display</param>
        /// <param name="caption">The title of the message box</param>
        /// <returns>The DialogResult value</returns>
        static public DialogResult ShowException(Exception e, string caption)
        {
            return ShowException(e, caption, MessageBoxButtons.OK);
        }

        /// <summary>
        /// The function displays the specified exception message
        /// and with "OK" button and exclamation icon.
        /// </summary>
        /// <param name="e">The exception to display</param>
        /// <returns>The DialogResult value</returns>
        static public DialogResult ShowException(Exception e)
        {
            // An empty caption means only the exception message is shown.
            return ShowException(e, "", MessageBoxButtons.OK);
        }

        /// <summary>
        /// The function displays the specified exception message with specified caption
        /// and with specified buttons and exclamation icon.
        /// </summary>
        /// <param name="e">The exception to display</param>
        /// <param name="caption">The title of the message box</param>
        /// <param name="buttons">MessageBoxButtons value that specifies which buttons to display in the message box</param>
        /// <returns>The DialogResult value</returns>
        static public DialogResult ShowException(Exception e, string caption, MessageBoxButtons buttons)
        {
            // e must not be null, because its Message is read directly.
            return ShowWarning(e.Message, caption, buttons);
        }

        /// <summary>
        /// The function displays the specified exception message with specified caption
        /// and with "OK" button and exclamation icon.
        /// </summary>
        /// <param name="e">The exception to display</param>
        /// <param name="caption">The title of the message box</param>
        /// <returns>The DialogResult value</returns>
        static public DialogResult ShowException(SystemException e, string caption)
        {
            return ShowException(e, caption, MessageBoxButtons.OK);
        }

        /// <summary>
        /// The function displays the specified exception message and description with specified caption
        /// and with specified buttons and exclamation icon.
        /// </summary>
        /// <param name="e">The exception to display</param>
        /// <param name="caption">The title of the message box</param>
        /// <param name="buttons">MessageBoxButtons value that specifies which buttons to display in the message box</param>
        /// <returns>The DialogResult value</returns>
        static public DialogResult ShowExceptionDetail(Exception e, string caption, MessageBoxButtons buttons)
        {
            // StackTrace is null for an exception that was never thrown, and the text then ends
            // with an empty line.
            return ShowWarning(e.Message + Environment.NewLine + e.StackTrace, caption, buttons);
        }

        /// <summary>
        /// The function displays the specified message
        /// with "Yes/No/Cancel" buttons and "Question" icon.
        /// </summary>
        /// <param name="owner">The parent window</param>
        /// <param name="text">The text to display</param>
        /// <returns>The DialogResult value</returns>
        static public DialogResult ShowQuestion(IWin32Window owner, string text)
        {
            // The title is always ProductName. No caption can be given with an owner here.
            return MessageBox.Show(owner, text, ProductInfo.Instance.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }

        /// <summary>
        /// The function displays the specified message
        /// with specified buttons and "Question" icon.
        /// </summary>
        /// <param name="owner">The parent window</param>
        /// <param name="text">The text to display</param>
        /// <param name="buttons">MessageBoxButtons value that specifies which buttons to display in the message box</param>
        /// <returns>The DialogResult value</returns>
        static public DialogResult ShowQuestion(IWin32Window owner, string text, MessageBoxButtons buttons)
        {
            return MessageBox.Show(owner, text, ProductInfo.Instance.ProductName, buttons, MessageBoxIcon.Question);
        }

        /// <summary>
        /// The function displays the specified message
        /// with specified buttons and "Question" icon.
        /// </summary>
        /// <param name="text">The text to display</param>
        /// <param name="buttons">MessageBoxButtons value that specifies which buttons to display in the message box</param>
        /// <returns>The DialogResult value</returns>
        static public DialogResult ShowQuestion(string text, MessageBoxButtons buttons)
        {
            return MessageBox.Show(text, ProductInfo.Instance.ProductName, buttons, MessageBoxIcon.Question);
        }

        /// <summary>
        /// The function displays the specified message
        /// with specified buttons and "Question" icon. If checkUACNeeded environmental parameter is 
        /// applicable it will add shield icon to the acceptance button
        /// </summary>
        /// <param name="text">The text to display</param>
        /// <param name="buttons">MessageBoxButtons value that specifies which buttons to display in the message box</param>
        /// <param name="checkUACNeeded">Check if environment parameter UACNeeded is applicable</param>
        /// <returns>The DialogResult value</returns>
        static public DialogResult ShowQuestion(string text, MessageBoxButtons buttons, bool checkUACNeeded)
        {
            // The shield is shown whenever checkUACNeeded is false. UAC.UACShieldNeeded is asked
            // only when checkUACNeeded is true, and then its answer decides.
            bool UACShield = ((checkUACNeeded && UAC.UACShieldNeeded()) || !checkUACNeeded);
           
            // The hook must be installed before MessageBox.Show, because the dialog is created and
            // activated inside that call.
            if (UACShield)
                AddShieldToButton(text, ProductInfo.Instance.ProductName);

            DialogResult dr = MessageBox.Show(text, ProductInfo.Instance.ProductName, buttons, MessageBoxIcon.Question);

             // This runs whether or not the hook procedure has already removed itself, so the
             // thread hook never outlives this call.
             if (UACShield)
                DeActivateButtonShield();
                
            return dr;
        }

        /// <summary>
        /// The function displays the specified message
        /// with "Yes/No/Cancel" buttons and "Question" icon. If checkUACNeeded environmental parameter is 
        /// applicable it will add shield icon to the acceptance button
        /// </summary>
        /// <param name="owner">The parent window</param>
        /// <param name="text">The text to display</param>
        /// <param name="checkUACNeeded">Check if environment parameter UACNeeded is applicable</param>
        /// <returns>The DialogResult value</returns>
        static public DialogResult ShowQuestion(IWin32Window owner, string text, bool checkUACNeeded)
        {
            // Same rule as above: passing false always requests the shield.
            bool UACShield = ((checkUACNeeded && UAC.UACShieldNeeded()) || !checkUACNeeded);

            if (UACShield)
                AddShieldToButton(text, ProductInfo.Instance.ProductName);

            // The text and ProductName title must match what AddShieldToButton stored, or the hook
            // leaves the dialog untouched.
            DialogResult dr = MessageBox.Show(owner, text,ProductInfo.Instance.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            
            if (UACShield)
                DeActivateButtonShield();

            return dr;
        }

        
        #region custom message box with support for Windows 7 user elevation
        
        /// <summary>
        /// Shield icon will be added to a messagebox with question icon and yes/no/cancel -> yes button
        /// </summary>
        /// <param name="message">Text message</param>
        /// <param name="caption">Caption</param>
        private static void AddShieldToButton(String message, String caption)
        {
            // The delegate is kept in a static field so it stays alive while native code holds a
            // pointer to it. All hook state is static, so only one shielded message box can be
            // pending at a time.
            hookProc = new WinDialog.WindowsHookProc(MessageBoxHookProc);
            messageCaption = caption;
            messageText = message;
            // The CBT hook covers only the calling thread. The hook id is an OS thread id, which
            // is what AppDomain.GetCurrentThreadId returns.
            hHook = WinDialog.SetWindowsHookEx(WinDialog.WH_CBT, hookProc, IntPtr.Zero, AppDomain.GetCurrentThreadId());
        }

        /// <summary>
        /// This clears every piece of hook state so the next AddShieldToButton starts fresh.
        /// </summary>
        private static void DeActivateButtonShield()
        {
            WinDialog.UnhookWindowsHookEx(hHook);
            hHook = 0;
            hookProc = null;
            messageText = null;
            messageCaption = null;
        }

        private static int MessageBoxHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            // The handle is copied before DeActivateButtonShield below sets hHook to 0, so
            // CallNextHookEx still gets the original value.
            int hookHandle = hHook;
            // For HCBT_ACTIVATE, wParam is the handle of the window about to be activated.
            if (nCode == WinDialog.HCBT_ACTIVATE)
            {
                String className = WinDialog.GetClassName(wParam);

                // Message boxes use the standard dialog class "#32770". Other windows activated on
                // this thread are ignored.
                if (className == "#32770")
                {
                    string title = WinDialog.GetWindowText(wParam);
                    String message = WinDialog.GetDlgItemText(wParam, 0xffff);

                    // Title and body are compared with the stored values so that only the intended
                    // message box is changed and other dialogs are left alone.
                    if (title == messageCaption && message == messageText)
                    {
                        // Only a Yes button gets the shield. With OK or OK/Cancel buttons nothing
                        // is found and the dialog is shown unchanged.
                        IntPtr yesButton = WinDialog.GetDlgItem(wParam, WinDialog.ID_YES);

                        if (yesButton != IntPtr.Zero)
                        {
                            Icon shieldIco = UAC.GetShieldIcon();
 
                            // Without an icon the button stays as it is. An lParam of 1 turns the
                            // shield on.
                            if (shieldIco != null)
                            WinDialog.SendMessage(yesButton, WinDialog.BCM_SETSHIELD, shieldIco.Handle, (IntPtr)1);
                        }
                      
                        // The hook is removed on the first matching activation, whether or not a
                        // shield was set, so reactivating the dialog later does not run this
                        // again.
                        DeActivateButtonShield();
                    }
                }
            }
            
            // Every notification is passed on so that other hooks on the thread still run.
            return WinDialog.CallNextHookEx(hookHandle, nCode, wParam, lParam);
        }

        //
        // Private Containers
        //
        private static WinDialog.WindowsHookProc hookProc;
        private static int hHook = 0;
        private static String messageCaption;
        private static String messageText;
        #endregion
    }
}
