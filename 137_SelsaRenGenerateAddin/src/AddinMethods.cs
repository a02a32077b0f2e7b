/*
 * Carries out the add-in's menu actions against a parent window that owns its dialogs. These cover
 * the activation, about and update dialogs, sending logs, opening web pages, and starting the
 * generator executable found next to the add-in assembly. LaunchApp turns a SqlNode into a command
 * line and quotes each field with QuoteArgument. The activation, about and update calls log any
 * exception and show it in a message box.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Activation;
using SelsaRen.Common.Db;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Updater;
using SelsaRen.Generate.Addin.Properties;

namespace SelsaRen.Generate.Addin
{
    class AddinMethods
    {
        public AddinMethods(IWin32Window parent)
        {
            m_parent = parent;
        }

        /// <summary>
        /// Owner window for every dialog and message box, set once by the constructor.
        /// </summary>
        private IWin32Window m_parent;

        public void Activate()
        {
            try
            {
                // A Trial version in Normal state gets only an information message; any other
                // combination opens the activation dialog.
                if (ActivationManager.Instance().Version == ActivationVersion.Trial &&
                    ActivationManager.Instance().State == ActivationState.Normal)
                {
                    MetroMessage.Info(
                        m_parent,
                        "SelsaRen Generate has already been activated");
                }
                else
                {
                    ActivationUI.ShowActivation(
                            m_parent,
                            ActivationManager.Instance(),
                            false
                            );
                }
            }
            catch (Exception ex)
            {
                GenerateAddInLogger.Instance.Exception(ex);
                MetroMessage.Exception(m_parent, ex);
            }
        }

        public void ContactUs()
        {
            Process.Start("http://www.vendor.example/contact");
        }

        public void GetHelp()
        {
            Process.Start("http://kb.vendor.example/category/generate/");
        }

        public void GetUpdates()
        {
            try
            {
                ProductUpdater.CheckForUpdates(
                   m_parent,
                   ActivationManager.Instance());
            }
            catch (Exception ex)
            {
                GenerateAddInLogger.Instance.Exception(ex);
                MetroMessage.Exception(m_parent, ex);
            }
        }

        public void GetUpdatesAtStartup()
        {
            try
            {
                // A new GeneralOptions instance is created on each call and passed, together with
                // the activation manager, to the startup check.
                ProductUpdater.CheckForUpdatesAndRenewalAtStartup(m_parent, new SelsaRen.DataGenerator.GeneralOptions(), ActivationManager.Instance());
            }
            catch (Exception ex)
            {
                GenerateAddInLogger.Instance.Exception(ex);
                MetroMessage.Exception(m_parent, ex);
            }
        }

        public void LaunchApp(SqlNode node)
        {
            // CodeBase is a file URI, so its directory name carries a file: prefix. When that text
            // is present, the first six characters (the prefix plus one separator) are dropped to
            // leave a disk path.
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            if (path != null)
            {
                if (path.IndexOf("file:", StringComparison.Ordinal) >= 0)
                {
                    path = path.Substring(6);
                }
                
                // The executable must sit in the same directory as this assembly. If it is
                // missing, a message names the directory and nothing is started.
                string app = Path.Combine(path, "SelsaRenGenerate.exe");
                if (!File.Exists(app))
                {
                    MessageBox.Show("SelsaRen Generate application could not be found at " + path + ".");
                    return;
                }

                // Every command line starts with the addin token, followed by quoted fields that
                // each end in a space.
                string args = "addin ";

                if (node == null)
                {
                    Process.Start(app);
                    return;
                }

                // Example: server srv, database db, no login and a class other than User give
                // addin "srv" "db" followed by a trailing space.
                args += QuoteArgument(node.Server ?? string.Empty) + " ";
                args += QuoteArgument(node.Database ?? string.Empty) + " ";
                // The password is only passed after a login slot, so a password never takes the
                // login's place. An object name that follows keeps both slots, empty if need be.
                if (!string.IsNullOrEmpty(node.UserName) || node.SqlObjectClass == SelsaRen.Common.Scripting.SqlObjClass.User)
                {
                    args += QuoteArgument(node.UserName ?? string.Empty) + " ";
                    // When a login is given with no password and no object name follows, the
                    // generator receives only the login.
                    if (!string.IsNullOrEmpty(node.Password) || node.SqlObjectClass == SelsaRen.Common.Scripting.SqlObjClass.User)
                    {
                        args += QuoteArgument(node.Password ?? string.Empty) + " ";
                    }
                }
                // The object name is appended only for the User class and may be an empty
                // quoted string.
                if (node.SqlObjectClass == SelsaRen.Common.Scripting.SqlObjClass.User)
                {
                    args += QuoteArgument(node.ObjectName ?? string.Empty) + " ";
                }
                Process.Start(app, args);
            }
        }

        /// <summary>
        /// Quotes one argument for the standard Windows command-line parser. A run of backslashes
        /// is counted and written only once the next character is known. Before a double quote the
        /// run is doubled plus one so the quote stays literal, before any other character it is
        /// copied unchanged, and at the end it is doubled so the closing quote is not escaped.
        /// Example: C:\dir\ yields "C:\dir\\" and a"b yields "a\"b".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            StringBuilder sb = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in value)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (c == '"')
                {
                    sb.Append('\\', backslashes * 2 + 1);
                }
                else
                {
                    sb.Append('\\', backslashes);
                }
                backslashes = 0;
                sb.Append(c);
            }
            // An empty value gives just two quote characters, which keeps an empty field in its
            // slot.
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }
       
        public void ManageUpdates()
        {
            ProductUpdater.ManageUpdates();
        }

        public void ProductPage()
        {
            Process.Start("http://www.vendor.example/generate");
        }

        public void SendLogs()
        {
            SendLogsForm.ShowSendLogsForm(m_parent);
        }

        public void ShowAbout()
        {
            try
            {
                ActivationUI.ShowAbout(
                    m_parent,
                    ActivationManager.Instance());
            }
            catch (Exception ex)
            {
                GenerateAddInLogger.Instance.Exception(ex);
                MetroMessage.Exception(m_parent, ex);
            }
        }

        public void Support()
        {
            Process.Start("https://support.vendor.example/");
        }
    }
}
