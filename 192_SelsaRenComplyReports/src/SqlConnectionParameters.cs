using System;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using SelsaRen.Comply.Shared;

namespace SelsaRen.Comply.Reports
{
	/// <summary>
	/// Keeps the editable fields and a SqlConnectionStringBuilder in step, so ConnectionString
	/// always reflects the latest edit and any edit clears the last test result.
	/// </summary>
	public class SqlConnectionParameters : NotifyPropertyChanged<SqlConnectionParameters>
	{
		private string m_server;
		private string m_database;
		private bool m_windowsAuthentication;
		private string m_username;
		private string m_password;
		private bool m_isTestSuccess;
		private string m_testStatus;

		public SqlConnectionParameters(string connectionString)
		{
			SqlBuilder = new SqlConnectionStringBuilder(connectionString);
			Server = SqlBuilder.DataSource;
			Database = SqlBuilder.InitialCatalog;
			WindowsAuthentication = SqlBuilder.IntegratedSecurity;

			// Credentials are read only for SQL authentication, so a Windows-auth string leaves
			// Username and Password null.
			if (!WindowsAuthentication)
			{
				Username = SqlBuilder.UserID;
				Password = SqlBuilder.Password;
			}

			// Each setter above already raised this, but the constructor raises it once more after
			// all fields are copied from the builder.
			OnPropertyChanged(p => p.ConnectionString);
		}

		private void ResetTestStatus()
		{
			TestStatus = "";
			IsTestSuccess = false;
		}

		public string Server
		{
			get { return m_server; }
			set
			{
				m_server = value;
				OnConnectionParameterChanged(p => p.Server);
			}
		}

		public string Database
		{
			get { return m_database; }
			set
			{
				m_database = value;
				OnConnectionParameterChanged(p => p.Database);
			}
		}

		public bool WindowsAuthentication
		{
			get { return m_windowsAuthentication; }
			set
			{
				m_windowsAuthentication = value;
				OnConnectionParameterChanged(p => p.WindowsAuthentication);
			}
		}

		public string Username
		{
			get { return m_username; }
			set
			{
				m_username = value;
				OnConnectionParameterChanged(p => p.Username);
			}
		}

		public string Password
		{
			get { return m_password; }
			set
			{
				m_password = value;
				OnConnectionParameterChanged(p => p.Password);
			}
		}

		/// <summary>
		/// Every parameter setter routes here, so any change resets the test status before the new
		/// value is pushed into the builder.
		/// </summary>
		private void OnConnectionParameterChanged(Expression<Func<SqlConnectionParameters, object>> expression)
		{
			ResetTestStatus();
			OnPropertyChanged(expression);

			// Username and Password reach the builder only while SQL authentication is on; edits
			// made under Windows auth stay in the fields only.
			if (WindowsAuthentication == false)
			{
				if (Meta.GetName<SqlConnectionParameters>(expression) == Meta.GetName<SqlConnectionParameters>(p => p.Password))
					SqlBuilder.Password = Password;

				if (Meta.GetName<SqlConnectionParameters>(expression) == Meta.GetName<SqlConnectionParameters>(p => p.Username))
					SqlBuilder.UserID = Username;
			}

			if (Meta.GetName<SqlConnectionParameters>(expression) == Meta.GetName<SqlConnectionParameters>(p => p.WindowsAuthentication))
			{
				SqlBuilder.IntegratedSecurity = WindowsAuthentication;

				// Switching to Windows auth blanks the credential fields, which re-enters this
				// method for each, then removes the keys so the string carries no stale login.
				if (WindowsAuthentication)
				{
					Username = string.Empty;
					Password = string.Empty;

					SqlBuilder.Remove("User ID");
					SqlBuilder.Remove("Password");
				}
			}

			if (Meta.GetName<SqlConnectionParameters>(expression) == Meta.GetName<SqlConnectionParameters>(p => p.Server))
				SqlBuilder.DataSource = Server;

			if (Meta.GetName<SqlConnectionParameters>(expression) == Meta.GetName<SqlConnectionParameters>(p => p.Database))
				SqlBuilder.InitialCatalog = Database;

			// Raised last so listeners read a connection string that already holds the new value.
			OnPropertyChanged(p => p.ConnectionString);
		}

		public SqlConnectionStringBuilder SqlBuilder { get; set; }

		public string ConnectionString
		{
			get
			{
				return SqlBuilder.ConnectionString;
			}
		}

		public bool IsTestSuccess
		{
			get { return m_isTestSuccess; }
			set
			{
				m_isTestSuccess = value;
				OnPropertyChanged(p => p.IsTestSuccess);
			}
		}

		public string TestStatus
		{
			get { return m_testStatus; }
			set
			{
				m_testStatus = value;
				OnPropertyChanged(p => p.TestStatus);
			}
		}

		/// <summary>
		/// Checks if connection can be fully established to the CRD, and if there is an actual CRD on the specified server and database.
		/// If server is successfully connected to, but no CRD is found, the database is reported as invalid.
		/// If a CRD is found, the connection parameters are reported as valid.
		/// If server returns a connection failed exception, it is not running or the connection string (in this case server name) is invalid.
		/// </summary>
		/// <returns>Returns Tuple: item1 is status, item2 is message</returns>
		public async Task<Tuple<bool, string>> Check()
		{
			// Cleared up front so a rerun never shows an earlier success while the check is in
			// flight.
			IsTestSuccess = false;

			// Runs on a worker task so the form stays responsive; any exception becomes a failed
			// tuple instead of escaping the await.
			return await Task.Factory.StartNew(() =>
			{
				try
				{
					return ConnectToCrd();
				}
				catch (Exception ex)
				{
					return new Tuple<bool, string>(false, "Failed to open a connection to the data source: " + ex.Message);
				}
			});
		}

		private Tuple<bool, string> ConnectToCrd()
		{
			// Uses SqlSettings' manager, not SqlBuilder, so the check relies on those settings
			// already holding these parameters.
			var manager = SqlSettings.GetNewDbManager();
			// Loads every repository row and keeps the first; a reachable database with no row
			// counts as invalid.
			var crd = manager.CentralRepositories.ToList().FirstOrDefault();
			if (crd == null)
			{
				//if cannot fetch CRD from selected db it means it is an invalid database.
				return new Tuple<bool, string>(false, "Database is invalid");
			}
			// Set from the worker thread, so PropertyChanged fires off the UI thread.
			IsTestSuccess = true;
			return new Tuple<bool, string>(true, "Connection parameters are valid");
		}
	}
}
