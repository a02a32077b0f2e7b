// Stand-in for NGit (the Git library the Git driver was written against): transport settings (credentials, SSH session factory, push results) over LibGit2Sharp.
using System;
using System.Collections.Generic;
using NGit.Util;
using NSch;
using Lg = LibGit2Sharp;

namespace NGit.Transport
{
	public abstract class CredentialsProvider
	{
		private static CredentialsProvider s_default;

		public static void SetDefault(CredentialsProvider provider)
		{
			s_default = provider;
		}

		public static CredentialsProvider GetDefault()
		{
			return s_default;
		}

		internal abstract Lg.Credentials ToCredentials();

		/// <summary>
		/// The handler LibGit2Sharp asks when a remote wants credentials.
		/// </summary>
		internal static Lg.Handlers.CredentialsHandler Handler(CredentialsProvider provider)
		{
			return (url, usernameFromUrl, types) =>
			{
				var current = provider ?? s_default;
				return current == null ? new Lg.DefaultCredentials() : current.ToCredentials();
			};
		}
	}

	public class UsernamePasswordCredentialsProvider : CredentialsProvider
	{
		private readonly string m_username;
		private readonly string m_password;

		public UsernamePasswordCredentialsProvider(string username, string password)
		{
			m_username = username;
			m_password = password;
		}

		internal override Lg.Credentials ToCredentials()
		{
			if (string.IsNullOrEmpty(m_username))
			{
				return new Lg.DefaultCredentials();
			}
			return new Lg.UsernamePasswordCredentials { Username = m_username, Password = m_password };
		}
	}

	public class OpenSshConfig
	{
		public class Host
		{
			public string HostName { get; set; }
			public string User { get; set; }
			public int Port { get; set; }
		}
	}

	public abstract class SshSessionFactory
	{
		private static SshSessionFactory s_instance;

		public static void SetInstance(SshSessionFactory factory)
		{
			s_instance = factory;
		}

		public static SshSessionFactory GetInstance()
		{
			return s_instance;
		}
	}

	/// <summary>
	/// Keeps one identity store; a derived factory configures it (and the session) in Configure.
	/// </summary>
	public abstract class JschConfigSessionFactory : SshSessionFactory
	{
		private readonly JSch m_jsch = new JSch();

		protected abstract void Configure(OpenSshConfig.Host hc, Session session);

		protected virtual JSch GetJSch(OpenSshConfig.Host hc, FS fs)
		{
			return m_jsch;
		}

		protected virtual JSch CreateDefaultJSch(FS fs)
		{
			return m_jsch;
		}
	}

	public class RemoteRefUpdate
	{
		public enum Status
		{
			NOT_ATTEMPTED,
			UP_TO_DATE,
			REJECTED_NONFASTFORWARD,
			REJECTED_NODELETE,
			REJECTED_REMOTE_CHANGED,
			REJECTED_OTHER_REASON,
			NON_EXISTING,
			AWAITING_REPORT,
			OK
		}

		private readonly string m_remoteName;
		private readonly Status m_status;
		private readonly string m_message;

		internal RemoteRefUpdate(string remoteName, Status status, string message)
		{
			m_remoteName = remoteName;
			m_status = status;
			m_message = message;
		}

		public string GetRemoteName()
		{
			return m_remoteName;
		}

		public Status GetStatus()
		{
			return m_status;
		}

		public string GetMessage()
		{
			return m_message;
		}
	}

	public class PushResult
	{
		private readonly Dictionary<string, RemoteRefUpdate> m_updates = new Dictionary<string, RemoteRefUpdate>();

		internal void Add(RemoteRefUpdate update)
		{
			m_updates[update.GetRemoteName()] = update;
		}

		public RemoteRefUpdate GetRemoteUpdate(string refName)
		{
			RemoteRefUpdate update;
			return m_updates.TryGetValue(refName, out update) ? update : null;
		}

		public ICollection<RemoteRefUpdate> GetRemoteUpdates()
		{
			return m_updates.Values;
		}
	}
}
