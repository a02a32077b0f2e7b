using System;

namespace SelsaRen.Comply.Installer.Installation.Model
{
    /// <summary>
    /// Class that contains information about web console credentials
    /// </summary>
    public class WebCredentials : DomainCredentials
    {      
        #region Constructor

        /// <summary>
        /// Sets the web console credentials
        /// </summary>
        /// <param name="username">Web console user name</param>
        /// <param name="domain">Credentials domain</param>
        /// <param name="password">Credentials password</param>
        public WebCredentials(string username, string domain, string password)
        {
            // These assignments go to the inherited properties after the base parameterless
            // constructor has run.
            Username = username;
            Domain = domain;
            Password = password;
        }
        /// <summary>
        /// Instantiate a class - constructor
        /// </summary>
        public WebCredentials()
            : base()
        {
        }
        #endregion

        #region Static

        /// <summary>
        /// Init domain credentials for current user
        /// </summary>
        /// <returns>Return class with initialized credentials</returns>
        public static WebCredentials GetCurrentUserCredentialsWeb()
        {
            // Only the current user name and domain are filled in, and Password is left unset.
            return new WebCredentials
            {
                Username = Environment.UserName,
                Domain = GetDomainName()
            };
        }
        #endregion
    }
}
