namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
    /// <summary>
    /// Represent linked server object
    /// </summary>
    public class LinkedServerObject
    {
        /// <summary>
        /// Initialize new instance of <see cref="LinkedServerObject"/> class.
        /// </summary>
		public LinkedServerObject()
        {
        }

        /// <summary>
        /// Initialize new instance of <see cref="LinkedServerObject"/> class.
        /// </summary>
        /// <param name="serverName">the server name</param>
        public LinkedServerObject(string serverName)
        {
            // Giving only a server name means integrated security; user name and password stay
            // null.
            this.ServerName = serverName;
            this.IntegratedSecurity = true;
        }

        /// <summary>
        /// Initialize new instance of <see cref="LinkedServerObject"/> class.
        /// </summary>
        /// <param name="serverName">the server name</param>
        /// <param name="userName">the user name</param>
        /// <param name="password">the password</param>
        public LinkedServerObject(string serverName, string userName, string password)
        {
            // SQL login: integrated security is off and the credentials are kept as given.
            this.ServerName = serverName;
            this.IntegratedSecurity = false;
            this.UserName = userName;
            this.Password = password;
        }

        /// <summary>
        /// Gets and sets the integrated security
        /// </summary>
		public bool IntegratedSecurity
        {
            // The parameterless constructor leaves this false and all strings null.
            get;
            set;
        }

		/// <summary>
		/// Gets and sets the password
		/// </summary>
		public string Password
        {
            get;
            set;
        }

		/// <summary>
		/// Gets and sets the server name
		/// </summary>
		public string ServerName
        {
            get;
            set;
        }

		/// <summary>
		/// Gets and sets the user name
		/// </summary>
		public string UserName
        {
            get; 
            set;
        }
    }
}
