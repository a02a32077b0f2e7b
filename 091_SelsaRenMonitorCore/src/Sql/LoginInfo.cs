namespace SelsaRen.Monitor.Core.Sql
{
    /// <summary>
    /// Represents a username, domain and password required for impersonation
    /// </summary>
    public class LoginInfo
    {
        #region Constructors

        /// <summary>
        /// Creates an instance of a LoginInfo. Username can consists of either <b>Domain\Username</b> or only <b>Username</b>
        /// </summary>
        /// <param name="username">Username</param>
        /// <param name="password">Password</param>
        public LoginInfo(string username, string password)
        {
            if (!string.IsNullOrEmpty(username))
            {
                // Only the first two parts are used; for example a\b\c yields domain a and user b.
                string[] split = username.Split(new char[] { '\\' });

                // Split never returns null, so this check always passes.
                if (split != null)
                {
                    switch (split.Length)
                    {
                        case 1://username
                            Username = split[0];
                            break;
                        default://domain\username
                            Domain = split[0];
                            Username = split[1];
                            break;
                    }
                }
            }

            // The password is stored even when the username is empty.
            Password = password;
        }

        /// <summary>
        /// Creates an instance of a LoginInfo.
        /// </summary>
        /// <param name="username">Username</param>
        /// <param name="password">Password</param>
        public LoginInfo(string username, string domain, string password)
        {
            Domain = domain;
            Username = username;
            Password = password;
        }

        /// <summary>
        /// Creates an instance from another instance
        /// </summary>
        public LoginInfo(LoginInfo info)
        {
            Domain = info.Domain;
            Username = info.Username;
            Password = info.Password;
        }
        #endregion

        #region Properties

        public string Domain { get; private set; }

        public string Password { get; private set; }

        public string Username { get; private set; }

        /// <summary>
        /// Gets the username used for impersonation that contains both username and domain if exists
        /// </summary>
        public string UsernameWithDomain
        {
            get
            {
                if (!string.IsNullOrEmpty(Domain))
                    return string.Format("{0}\\{1}", Domain, Username);

                return Username;
            }
        }


        #endregion
    }
}
