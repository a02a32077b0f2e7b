namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
	/// <summary>
	/// Provides getter and setter for every property related to linked server
	/// </summary>
	public class LinkedServerObject
	{
		/// <summary>
		/// Server alias
		/// </summary>
		private string m_serverAlias;

		/// <summary>
		/// Server name
		/// </summary>
		private string m_serverName;

		/// <summary>
		/// Is integrated security enabled or not
		/// </summary>
		private bool m_integratedSecurity;

		/// <summary>
		/// User name
		/// </summary>
		private string m_userName;

		/// <summary>
		/// Password
		/// </summary>
		private string m_password;

		/// <summary>
		/// Gets or sets the server alias
		/// </summary>
		public string ServerAlias
		{
			get { return m_serverAlias; }
			set { m_serverAlias = value; }
		}

		/// <summary>
		/// Gets or sets the server name
		/// </summary>
		public string ServerName
		{
			get { return m_serverName; }
			set { m_serverName = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether integrated security is enabled
		/// </summary>
		public bool IntegratedSecurity
		{
			// The parameterless constructor leaves this false and all strings null until set.
			get { return m_integratedSecurity; }
			set { m_integratedSecurity = value; }
		}

		/// <summary>
		/// Gets or sets the user name
		/// </summary>
		public string UserName
		{
			get { return m_userName; }
			set { m_userName = value; }
		}

		/// <summary>
		/// Gets or sets the password
		/// </summary>
		public string Password
		{
			get { return m_password; }
			set { m_password = value; }
		}

		/// <summary>
		/// Initialize instance of <see cref="LinkedServerObject"/>
		/// </summary>
		public LinkedServerObject()
		{
		}

		/// <summary>
		/// Initialize instance of <see cref="LinkedServerObject"/>
		/// </summary>
		public LinkedServerObject(string serverDS, string serverName)
		{
			// The alias-and-name form implies integrated security; UserName and Password stay
			// null.
			m_serverAlias = serverDS;
			m_serverName = serverName;
			m_integratedSecurity = true;
		}

		/// <summary>
		/// Initialize instance of <see cref="LinkedServerObject"/>
		/// </summary>
		public LinkedServerObject(string serverDS, string serverName, string userName, string password)
		{
			// Supplying credentials always turns integrated security off.
			m_serverAlias = serverDS;
			m_serverName = serverName;
			m_integratedSecurity = false;
			m_userName = userName;
			m_password = password;
		}
	}
}
