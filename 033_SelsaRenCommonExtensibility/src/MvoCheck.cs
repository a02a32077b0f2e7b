/*
 * Decides whether the server behind a query window, session or connection info is supported, and
 * remembers the answer in a per-instance dictionary. Each overload reduces its input to
 * MsSQLConnectionInfo and treats null at any level as supported. The core overload checks the
 * cache; otherwise it connects once and records success or the product message of
 * UnsupportedSqlServerException, and can show that message as a warning.
 */
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.UI.Forms;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelsaRen.Common.Extensibility
{
	public class MvoCheck
	{
		/// <summary>
		/// Maps a server name or "server-database" key to an empty string when supported, or to the
		/// warning text when not.
		/// </summary>
		private Dictionary<string , string> m_mvoCheck = new Dictionary<string , string>();

		public static MvoCheck Instance => s_instance.Value;

		public bool IsSeverSupported(Windows.QueryWindow window, bool throwException = false)
		{
			if (window == null || window.Session == null)
			{
				return true;
			}

			return IsSeverSupported(window.Session.Session, throwException);
		}

		public bool IsSeverSupported(EFCurrentSession session, bool throwException = false)
		{
			if (session == null)
			{
				return true;
			}

			return IsSeverSupported(session.Session, throwException);
		}

		public bool IsSeverSupported(SelsaRen.Common.Db.CurrentSession session, bool throwException = false)
		{
			if (session == null)
			{
				return true;
			}

			return IsSeverSupported(new MsSQLConnectionInfo(session.ServerName, session.DatabaseName, session.TrustedConnection, session.Login,
				session.Password, (Microsoft.Data.SqlClient.SqlAuthenticationMethod)session.AuthenticationMethod), throwException);
		}

		public bool IsSeverSupported(MsSQLConnectionInfo bc, bool throwException)
		{
			if (bc == null)
			{
				return true;
			}

			string key = bc.ServerName;

			// The server-wide entry is checked before the per-database one, so a cached server
			// failure answers for every database on that server.
			if (m_mvoCheck.TryGetValue(key, out string result))
			{
				if (throwException && !string.IsNullOrEmpty(result))
				{
					MetroMessage.Warning(null, result, MessageBoxButtons.OK);
				}

				return string.IsNullOrEmpty(result);
			}
			else if (m_mvoCheck.TryGetValue($"{key}-{bc.DatabaseName}", out result))
			{
				if (throwException && !string.IsNullOrEmpty(result))
				{
					MetroMessage.Warning(null, result, MessageBoxButtons.OK);
				}

				return string.IsNullOrEmpty(result);
			}

			try
			{
				MsSQLConnection connection = new MsSQLConnection(bc);
				connection.Connect();

				// Success is cached per database under "server-database", e.g. "srv-db", so a
				// server-wide entry never answers for a database not yet checked.
				m_mvoCheck[$"{key}-{bc.DatabaseName}"] = string.Empty;
				return true;
			}
			catch (SelsaRen.Common.Db.UnsupportedSqlServerException ex)
			{
				if (throwException)
				{
                    MetroMessage.Warning(null, ex.ConstructProductMessage(), MessageBoxButtons.OK);
                }

				// Compatibility-level failures are cached per database; other unsupported results
				// are cached for the whole server.
				if (ex.ConstructProductMessage().Contains("Database compatibility level"))
				{
					key = $"{key}-{bc.DatabaseName}";
				}
              
                m_mvoCheck[key] = ex.ConstructProductMessage();

				return false;
			}
			catch (Exception)
			{
				return true;
			}
		}

		public MvoCheck()
		{
		}

		private static Lazy<MvoCheck> s_instance = new Lazy<MvoCheck>();
	}
}
