using System;
using System.Windows.Forms;
using SelsaRen.Common.SourceControl.UI.Core;
using SelsaRen.Common.SourceControl.UI.Properties;


namespace SelsaRen.Common.SourceControl.UI
{
    /// <summary>
    /// Represents the ProcessingPermission class.
    /// </summary>
    class ProcessingPermission
    {
        /// <summary>
        /// The control server.
        /// </summary>
        private const string CONTROL_SERVER = "Control server";
        /// <summary>
        /// The view any definition.
        /// </summary>
        private const string VIEW_ANY_DEFINITION = "View any definition";

        /// <summary>
        /// The on notify permission.
        /// </summary>
        public event EventHandler<PermissionEventArgs> OnNotifyPermission;

        /// <summary>
        /// The arguments.
        /// </summary>
        private readonly PermissionEventArgs m_args;
        /// <summary>
        /// The login.
        /// </summary>
        private readonly string m_login;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelsaRen.Common.SourceControl.UI.ProcessingPermission"/> class.
        /// </summary>
        /// <param name="login">The login.</param>
        public ProcessingPermission(string login)
        {
            m_login = login;
            m_args = new PermissionEventArgs();
        }

        /// <summary>
        /// Processeds the dedicated.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="isDedicatedModel">if set to <c>true</c> [is dedicated model].</param>
        /// <returns><c>true</c> if a missing permission message was shown, <c>false</c> otherwise.</returns>
        public bool ProcessedDedicated(IWin32Window page, bool isDedicatedModel)
        {
            // Returns false straight away for the shared model, so for a given flag only one of
            // the two methods can show a message.
            if (!isDedicatedModel)
            {
                return false;
            }

            // The handler is expected to fill m_args.Permission. The sender true marks the
            // dedicated model, and ProcessedShared passes false. m_args is created once and
            // reused, so a value from an earlier call stays if the handler leaves it untouched.
            OnNotifyPermission?.Invoke(true, m_args);

            // A null or empty permission passes through unchanged, and ProcessPermission then
            // shows nothing. Otherwise the login fills {0} and the permission fills {1}.
            var message = string.IsNullOrEmpty(m_args.Permission)
                ? m_args.Permission
                : string.Format(GuiStrings.DEDICATED_PERMISSIONS_DB,
                            m_login, m_args.Permission);

            return ProcessPermission(message, page);
        }

        /// <summary>
        /// Processeds the shared.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="isDedicatedModel">if set to <c>true</c> [is dedicated model].</param>
        /// <param name="foDatabase"></param>
        /// <returns><c>true</c> if a missing permission message was shown, <c>false</c> otherwise.</returns>
        public bool ProcessedShared(IWin32Window page, bool isDedicatedModel, string foDatabase)
        {
            // Returns false straight away for the dedicated model.
            if (isDedicatedModel)
            {
                return false;
            }

            OnNotifyPermission?.Invoke(false, m_args);

            string message;
            // The order of checks matters. Text containing "Control server" gets the server-wide
            // message even if it also contains "View any definition". Both checks use
            // case-sensitive Contains.
            if (string.IsNullOrEmpty(m_args.Permission))
            {
                message = m_args.Permission;
            }
            else if (m_args.Permission.Contains(CONTROL_SERVER)) // Missing permission for entire server
            {
                message = string.Format(GuiStrings.SHARED_PERMISSIONS_SERVER,
                                m_login, m_args.Permission);
            }
            else if (m_args.Permission.Contains(VIEW_ANY_DEFINITION)) // Missing server level permission in combination with one database level permission
            {
                // Here and below, the login fills {0}, foDatabase fills {1} and the permission
                // fills {2}.
                message = string.Format(GuiStrings.SHARED_PERMISSIONS_SERVER_DB,
                                    m_login, foDatabase, m_args.Permission);
            }
            else
            {
                message = string.Format(GuiStrings.SHARED_PERMISSIONS_DB,
                                    m_login, foDatabase, m_args.Permission);
            }

            return ProcessPermission(message, page);
        }

        /// <summary>
        /// Processes the permission.
        /// </summary>
        /// <param name="permission">The permission.</param>
        /// <param name="page">The page.</param>
        /// <returns><c>true</c> if the message was shown, <c>false</c> otherwise.</returns>
        private bool ProcessPermission(string permission, IWin32Window page)
        {
            // A null or empty text means nothing is missing, so no message is shown and false is
            // returned.
            if (string.IsNullOrEmpty(permission))
            {
                return false;
            }

            MetroMessageSC.Info(page, permission);
            return true;
        }
    }
}
