// Stand-in for NSch (the SSH library NGit uses): the session and the identity store the SSH session factories configure.
using System.Collections.Generic;

namespace NSch
{
	public class Session
	{
		private readonly Dictionary<string, string> m_config = new Dictionary<string, string>();

		public string UserName { get; set; }

		public void SetPassword(string password)
		{
			Password = password;
		}

		public string Password { get; private set; }

		public void SetConfig(string key, string value)
		{
			m_config[key] = value;
		}

		public string GetConfig(string key)
		{
			string value;
			return m_config.TryGetValue(key, out value) ? value : null;
		}
	}

	public class JSch
	{
		private readonly List<KeyValuePair<string, string>> m_identities = new List<KeyValuePair<string, string>>();

		/// <summary>
		/// Private key files with their passphrases.
		/// </summary>
		public IList<KeyValuePair<string, string>> Identities
		{
			get { return m_identities; }
		}

		public void AddIdentity(string privateKeyPath)
		{
			AddIdentity(privateKeyPath, null);
		}

		public void AddIdentity(string privateKeyPath, string passphrase)
		{
			m_identities.Add(new KeyValuePair<string, string>(privateKeyPath, passphrase));
		}

		public void RemoveAllIdentity()
		{
			m_identities.Clear();
		}
	}
}
