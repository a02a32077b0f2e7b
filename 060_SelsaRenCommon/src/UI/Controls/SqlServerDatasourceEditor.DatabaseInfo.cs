using System.Data.SqlClient;
using System.Windows.Forms;
using SelsaRen.Common.Db;
using SelsaRen.Common.MsSQL.Db;

namespace SelsaRen.Common.UI.Controls
{
	/// <summary>
	/// 028's editor as the session it edits, in the members of a newer editor that 130's project wizard login step calls
	/// (Windows logon, login, stored password and timeout are the editor's own; the connection string is the session's).
	/// 028's editor offers no snapshot, backup or Azure sign-in source: those members only keep the values given to them.
	/// </summary>
	partial class SqlServerDatasourceEditor : IDatabaseInfo
	{
		public string SnapshotFilename { get; set; }

		public string[] BackupFiles { get; set; }

		public SqlAuthenticationMethod AuthenticationMethod { get; set; }

		public AzureInteractiveClient AzureInteractive { get; set; } = new AzureInteractiveClient();

		public DataSourceType SourceType
		{
			get { return DataSourceType.Database; }
			set { }
		}

		public bool TrustedConnection
		{
			get { return this.IntergratedSecurity; }
			set { this.IntergratedSecurity = value; }
		}

		public string Login
		{
			get { return this.UserName; }
			set { this.UserName = value; }
		}

		public bool StoreEncryptedPassword
		{
			get { return this.RememberPassword; }
			set { this.RememberPassword = value; }
		}

		public uint Timeout
		{
			get { return (uint)this.ConnectionTimeout; }
			set { this.ConnectionTimeout = (int)value; }
		}

		int IBaseDatabaseInfo.ExecutionTimeout
		{
			get { return this.ExecutionTimeout; }
			set { this.ExecutionTimeout = value; }
		}

		public string ConnectionString
		{
			get { return new CurrentSession( this ).ConnectionString; }
		}

		/// <summary>
		/// Shows the session: its server, logon and database through Initialize, then its connection options and the values
		/// the editor only keeps
		/// </summary>
		public void Clone( IDatabaseInfo dbInfo )
		{
			this.Initialize( dbInfo, true, true );
			this.Pooling = dbInfo.Pooling;
			this.Encrypt = dbInfo.Encrypt;
			this.Timeout = dbInfo.Timeout;
			this.ExecutionTimeout = dbInfo.ExecutionTimeout;
			this.SnapshotFilename = dbInfo.SnapshotFilename;
			this.BackupFiles = dbInfo.BackupFiles;
			this.AuthenticationMethod = dbInfo.AuthenticationMethod;
			this.AzureInteractive = dbInfo.AzureInteractive;
		}

		/// <summary>
		/// The server drop-down's design-time layout is not among the files (the resx is empty): its two columns that the
		/// editor loads, formats and sizes, Name (the server's full display name) and Remove (the recent entry's remove
		/// image), are added before the editor loads
		/// </summary>
		protected override void OnCreateControl()
		{
			DataGridView dropDown = this.cmbServers.DropDownList;
			if ( !dropDown.Columns.Contains( "Name" ) )
			{
				dropDown.Columns.Add( new DataGridViewTextBoxColumn { Name = "Name", DataPropertyName = "DisplayNameFull", ReadOnly = true } );
				dropDown.Columns.Add( new DataGridViewImageColumn { Name = "Remove", ToolTipText = "Remove from the list", Width = 24 } );
			}
			base.OnCreateControl();
		}
	}
}
