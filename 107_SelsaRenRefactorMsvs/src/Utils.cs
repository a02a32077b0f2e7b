using System;
using System.Diagnostics;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using Microsoft.Win32;
using System.Collections.Generic;
using EnvDTE;
using Microsoft.VisualStudio.CommandBars;
using MessageBox = System.Windows.Forms.MessageBox;
using Application = System.Windows.Forms.Application;

namespace SelsaRen.Refactor.Msvs
{
    public static class Utils
    {        
        /// <summary>
        /// Forum link for getting help, datails, and technological assistance
        /// </summary>
        const string FORUM_LINK = "http://www.forum.example/forum/default.asp";

        /// <summary>
        /// Generates error report on exception
        /// </summary>
        /// <param name="ex">Exception that need to be reported</param>
        public static void DisplayExceptionReporter(Exception ex)
        {
            // Both strings start empty, so the appended block below never fires and extraInfo ends
            // up as the product line alone.
            string options = string.Empty;
            string extraInfo = string.Empty;
            
            // The current options are serialized to XML and sent with the report so the failure
            // can be matched to the user's settings.
            options = SelsaRen.Common.Formatting.Helpers.ProfileHelper.Serialize(RefactorManager.Instance.CurrentOptions);

            extraInfo = "Microsoft SQL Server Management Studio " + Application.ProductVersion
                + (string.IsNullOrEmpty(extraInfo) ? string.Empty : Environment.NewLine + Environment.NewLine + extraInfo);

            LogHelper.LogException("Reported Exception;", ex);

            // Cleared before display, so the reporter dialog does not offer to terminate the host
            // environment.
            ErrorHandlingSupport.AllowTerminateApplication = false;
            ErrorHandlingSupport.DisplayException(ex, true, options, FORUM_LINK, extraInfo);
            
        }

        public static IWin32Window GetOwnerForm()
        {
            IWin32Window owner = null;
            // MainWindowHandle is the host's main window. Control.FromHandle returns null when
            // that handle is not a Windows Forms control, so callers may get a null owner.
            IntPtr process = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
            owner = Control.FromHandle(process);
            return owner;            
        }

        #region Check for Connection
        /// <summary>
        /// Passwords entered in this session, keyed by the full connection string. Two connections
        /// that differ only in the string text get separate entries.
        /// </summary>
        static Dictionary<string, string>
            m_connectionDictForSe = new System.Collections.Generic.Dictionary<string,string>();

        /// <summary>
        /// Checks if exist a password stored for the current connection
        /// </summary>
        /// <param name="force">Forces the function to ask for a password regardless</param>
        /// <param name="obj">Connection object</param>
        /// <returns>Bool value</returns>
        public static bool
            CheckConnectionForSelectedNode(bool force, MSVSObjectInformation obj)
        {
            // First it checks if the current connection needs integrated security, and 
            // if the object is applicable to enage with the add-in
            // if not then there is no need to go further
            if (obj.IsApplicable && !obj.IntegratedSecurity)
            {
                // Prompting only happens when forced or when the object carries no password yet.
                // If a password is already set, the method falls through and returns true.
                if (force || obj.Password == null)
                {
                    // Check the dictionary if there is a stored key that holds the password of the current connection
                    string pass = null;
                    
                    // Without force, a cached password for this connection string is reused and no
                    // dialog is shown.
                    if (!m_connectionDictForSe.TryGetValue(obj.ConnectionString, out pass) || force)
                    {
                        // First connection for this address or forcing connection with a new password
                        PasswordForm passForm = new PasswordForm(obj.Username);
                        // Cancelling the dialog leaves pass as whatever TryGetValue gave. Under
                        // force with a cached entry, that means the old password is still applied.
                        if (passForm.ShowDialog(Utils.GetOwnerForm()) == DialogResult.OK)
                        {
                            // If there is a previous connection remove it
                            m_connectionDictForSe.Remove(obj.ConnectionString);
                            // Store the new entry of the current connection
                            m_connectionDictForSe.Add(obj.ConnectionString, passForm.Passwrod);
                            // Store the value to pass it as a string to the Refactor Engine
                            pass = passForm.Passwrod;
                        }
                    }

                    // If there is a password for the current connection just store it, else return false
                    // and wont perform ane operation at all
                    if (pass != null)
                    {
                        // The chosen password is written back onto the connection object, so later
                        // calls skip the prompt branch.
                        obj.Password = pass;
                        return true;
                    }
                    else
                        return false;

                }
            }

            // Objects that are not applicable, and connections using integrated security, never
            // need a password and always pass.
            return true;
        }
        #endregion

    } // End class Utils
}
