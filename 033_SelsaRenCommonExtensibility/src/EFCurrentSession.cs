/*
 * Holds the SQL Server connection settings for one session as an MsSQLConnectionInfo plus server
 * type, credentials, server version and an MFA flag. Instances are built from explicit arguments,
 * by copying another session, by wrapping an existing connection info, or by reading a host
 * object's properties through reflection. The constructors that open a connection or read by
 * reflection log failures through ExtensibilityLogger instead of throwing, so a caller can get a
 * partly filled object.
 */
using SelsaRen.Common.Extensibility.Utils;
using SelsaRen.Common.MsSQL.Db;
using Microsoft.Data.SqlClient;
using System;
using System.Reflection;

namespace SelsaRen.Common.Extensibility
{
	public class EFCurrentSession
	{
		public MsSQLConnectionInfo Session { get; }

		public string ConnectionStringOriginal { get; set; }

		public Guid ServerType { get; set; } = Guid.Empty;

		public string UserName { get; }

		public string Password { get; }
        
		public string ServerVersion { get; }

		public bool CanUseMfa { get; set; }
        
        /// <summary>
        /// Keeps the reflected source object reachable for as long as something else holds it,
        /// without extending its lifetime.
        /// </summary>
        private WeakReference m_olapObject = new WeakReference(null);

		public EFCurrentSession()
		{
			Session = new MsSQLConnectionInfo();
		}

		public EFCurrentSession(EFCurrentSession session)
		{
			Session = new MsSQLConnectionInfo();
			// Settings are copied into a new info object, so later changes to one session's
			// connection info do not affect the other.
			Session.CopyFrom(session.Session);
			ServerType = session.ServerType;
			UserName = session.UserName;
			Password = session.Password;
			ServerVersion = session.ServerVersion;
			ConnectionStringOriginal = session.ConnectionStringOriginal;
		}

		public EFCurrentSession(string serverName, string dbName, bool trusted, string userName, string password, 
            SqlAuthenticationMethod authentication, bool useProvider)
		{
			Session = new MsSQLConnectionInfo(serverName, dbName, trusted, userName, password, authentication, false, useProvider);

			try
			{
				// The new connection is discarded; it is created so that any exception its
				// constructor raises, including UnsupportedSqlServerException, is logged instead
				// of reaching the caller.
				new MsSQLConnection(Session);
			}
			catch (SelsaRen.Common.Db.UnsupportedSqlServerException e)
			{ 
				ExtensibilityLogger.Instance.Exception(e);
			}
			catch (Exception e)
			{
				ExtensibilityLogger.Instance.Exception(e);
			}
		}

		public EFCurrentSession(MsSQLConnectionInfo session, Guid serverTpe)
		{
			// The given info object is stored as is, so changes made through this session are seen
			// by anyone else holding it.
			Session = session;
			ServerType = serverTpe;
		}

		/// <summary>
		/// Settings are read by property name through reflection. A missing property or a value of
		/// the wrong type is logged and swallowed, which can leave Session null and the other members at their
		/// defaults.
		/// </summary>
		internal EFCurrentSession(object olap, bool needProviderMfa)
		{
			try
			{
				PropertyInfo serverName = olap.GetType().GetProperty("ServerName");
				PropertyInfo databaseName = olap.GetType().GetProperty("DatabaseName");
				PropertyInfo useIntegratedSecurity = olap.GetType().GetProperty("UseIntegratedSecurity");
				PropertyInfo userName = olap.GetType().GetProperty("UserName");
				PropertyInfo password = olap.GetType().GetProperty("Password");
				PropertyInfo authentication = olap.GetType().GetProperty("Authentication");
				// Unboxing to bool throws when the property is missing or not a bool, and the
				// catch below then leaves Session null.
				bool isIntegrated = (bool)useIntegratedSecurity.GetValue(olap, null);
				var version = ReflectionHelper.GetProperty(olap, "ServerVersion", null, null);
				ServerVersion = version?.ToString();
				PropertyInfo timeout = olap.GetType().GetProperty("ConnectionTimeout");
				PropertyInfo encrypt = olap.GetType().GetProperty("EncryptConnection");
				PropertyInfo trustServerCertificate = olap.GetType().GetProperty("TrustServerCertificate");
                // UserName and Password are read even for integrated security, while the
                // connection info below gets null credentials in that case.
                UserName = userName.GetValue(olap, null).ToString();
				Password = password.GetValue(olap, null).ToString();
				SqlAuthenticationMethod auth = SqlAuthenticationMethod.NotSpecified; 

				// Authentication is optional: without it, or with any value other than the three
				// names handled, auth stays NotSpecified.
				if (authentication != null)
				{
					switch (authentication.GetValue(olap, null).ToString())
					{
						case "ActiveDirectoryPassword":
							auth = SqlAuthenticationMethod.ActiveDirectoryPassword;
							break;

						case "ActiveDirectoryIntegrated":
							auth = SqlAuthenticationMethod.ActiveDirectoryIntegrated;
							break;

						case "ActiveDirectoryInteractive":
							auth = SqlAuthenticationMethod.ActiveDirectoryInteractive;
							break;
					} 
				}
                
                Session = new MsSQLConnectionInfo(serverName.GetValue(olap, null).ToString(), databaseName.GetValue(olap, null).ToString(),
                 isIntegrated, isIntegrated ? null : userName.GetValue(olap, null).ToString(), isIntegrated 
                 ? null : password.GetValue(olap, null).ToString(), auth, false, needProviderMfa);

                // The value must be boxed as int; it is unboxed first and then converted to uint.
                Session.Timeout = (uint)(int)timeout.GetValue(olap, null);
				Session.Encrypt = (bool)encrypt.GetValue(olap, null);
				Session.TrustServerCertificate = (bool)trustServerCertificate.GetValue(olap, null); 
				m_olapObject.Target = olap;

				// CanUseMfa is set only for interactive Active Directory sign-in, and is true only
				// when the caller did not ask for provider MFA.
				if (auth == SqlAuthenticationMethod.ActiveDirectoryInteractive)
				{
					CanUseMfa = !needProviderMfa;
					SqlAuthenticationProvider.GetProvider(SqlAuthenticationMethod.ActiveDirectoryInteractive);
				}
			}
			catch (Exception e)
			{
				ExtensibilityLogger.Instance.Exception(e);
			}
		}
	}
}
