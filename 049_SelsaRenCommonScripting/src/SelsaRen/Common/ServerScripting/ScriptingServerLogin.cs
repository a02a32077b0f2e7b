/*
 * Reads SQL Server login metadata into Login objects and writes a creation script for each login.
 * LoginCollection.Fill picks a catalog query by server version and reload mode and loads its rows
 * into a DataTable. On a full reload it also loads a table that maps logins to database users, and
 * looks up each login's language alias through a cache that lasts one call. For each row it
 * creates a Login, calls Init with a running id, sets the login's Formater and adds it under its
 * key. Init copies the columns into fields, and ScriptCreate then chooses between CREATE LOGIN and
 * the older system-procedure form from those fields, so Init and the Formater must both be in
 * place before scripting.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using SelsaRen.Common.Scripting;
using System.Data.SqlClient;

namespace SelsaRen.Common.ServerScripting
{
	#region login

	/// <summary>

	/// Class that describes server login object.

	/// </summary>

	public class Login : SqlObject
	{
		#region Fields

        /// <summary>
        /// Init sets this when the row has a certificate_name column, and the internal setter can
        /// also change it; ScriptCreate uses it to choose CREATE LOGIN over the sp_ procedure
        /// script.
        /// </summary>
        private bool isSql2005                          = false;
		/// <summary>
		/// Holds "0x" followed by the SID bytes in hex with no separators; for example, bytes 01 05
		/// become "0x0105".
		/// </summary>
		private string sid                              = string.Empty;
		private bool isNtGroup                          = false;
		private bool isNtUser                           = false;
		private bool denyLogin                          = false;
		private bool hasAccess                          = false;
		private string defDatabase                      = string.Empty;
		private string languageAlias                    = string.Empty;
		private string language                         = string.Empty;
	    /// <summary>
	    /// True only for a non-Windows login named sa or one of the four ## certificate names that
	    /// Init checks; it is set only on a full reload.
	    /// </summary>
	    private bool isSystemLogin                      = false;
	    /// <summary>
	    /// The server role flags keep false, or their earlier value, when Init finds the column
	    /// absent or cannot convert it.
	    /// </summary>
	    private bool securityadmin                      = false;
	    private bool dbcreator                          = false;
	    private bool bulkadmin                          = false;
	    private bool diskadmin                          = false;
	    private bool processadmin                       = false;
	    private bool serveradmin                        = false;
	    private bool setupadmin                         = false;
	    private bool sysadmin                           = false;

        /// <summary>
        /// The policy and expiration flags stay false when the result set has no is_policy_checked
        /// or is_expiration_checked column.
        /// </summary>
        private bool isPolicyChecked                    = false;
        private bool isExpirationChecked                = false;
        /// <summary>
        /// This can become null, because Init reads it with 'as string' and a DBNull gives null;
        /// ScriptCreate tests it with IsNullOrEmpty, which covers both null and empty.
        /// </summary>
        private string certificateName                  = string.Empty;

        /// <summary>
        /// Stays null until a full-reload Init runs; after that it is an array sized to the number
        /// of matching mapping rows, which may be zero.
        /// </summary>
        UserMapping[] users;

		#endregion Fields

		#region .ctor

		/// <summary>

		/// Default .ctor

		/// </summary>

		public Login()
		{
			this.objectClass = SqlObjClass.Login;
			this.InitOrder();
		}

		#endregion .ctor

		#region SqlObject overrides

		/// <summary>

		/// Gets object class name

		/// </summary>

		public override string ObjectClassName
		{
			get { return "Login"; }
		}

		/// <summary>

		/// Gets ojbect class

		/// </summary>

		public override SqlObjClass ObjectClass
		{
			get
			{
				return SqlObjClass.Login;
			}
		}

		/// <summary>

		/// Get object ExistsStatement

		/// </summary>

		public override string ExistsStatement
		{
			get
			{
				// Logins supply no existence check here; the SQL 2000 branch of ScriptCreate
				// writes its own 'if not exists' guard against syslogins.
				return string.Empty;
			}
		}

		/// <summary>

		/// Script create

		/// </summary>

		/// <param name="script">Stream writer</param>

		public override bool ScriptCreate(StreamWriter script)
		{
			// Falls back to an empty string so that the Replace calls below do not fail when
			// DefaultDatabase is null.
			string defaultDatabase = string.Empty;

		    if (this.DefaultDatabase != null) defaultDatabase = this.DefaultDatabase;
		    // Quotes are doubled because this value is embedded in N'...' literals in the older
		    // script; the bracketed branches below double its ] instead.
		    string dbName = defaultDatabase.Replace("'", "''");

            // Init sets IsSql2005 from the columns of the row, so the dialect follows the shape of
            // the catalog query that loaded the login, not the target server.
            if (this.IsSql2005)
            {
                // Windows logins get no password or SID; only the default database, and the
                // language when one is set, go after WITH.
                if (this.IsNtName)
                {
                    // Language is trimmed only for this test, so a value made only of spaces
                    // leaves out DEFAULT_LANGUAGE, while any other value is written as it stands.
                    if (!string.IsNullOrEmpty(this.Language.Trim()))
                    {
                        script.Write(
                            "CREATE LOGIN [{0}] FROM WINDOWS WITH \n\tDEFAULT_DATABASE=[{1}],\n\tDEFAULT_LANGUAGE=[{2}]\n"
                            , Name
                            , defaultDatabase.Replace("]", "]]")
                            , Language
                        );
                    }
                    else
                    {
                        script.Write(
                            "CREATE LOGIN [{0}] FROM WINDOWS WITH \n\tDEFAULT_DATABASE=[{1}]\n"
                            , Name
                            , defaultDatabase.Replace("]", "]]")
                        );
                    }
                }
                else if (!string.IsNullOrEmpty(this.certificateName))
                {
                    script.Write(
                            "CREATE LOGIN [{0}] FROM CERTIFICATE [{1}]\n"
                            , Name.Replace("]", "]]")
                            , this.certificateName.Replace("]", "]]")
                        );
                }
                else
                {
                    // Writes the SID as a binary literal; Sid already has the form "0x0A1B", and
                    // the Replace removes any dashes that remain.
                    if (!string.IsNullOrEmpty(Language.Trim()))
                    {
                        script.Write(
                            @"CREATE LOGIN [{0}] WITH        
                            PASSWORD = 'p@ssw0rd',
                            SID = {1},
                            DEFAULT_DATABASE = [{2}],
                            DEFAULT_LANGUAGE = [{3}],
                            CHECK_EXPIRATION = {4},
                            CHECK_POLICY = {5}
                        "
                            , Name.Replace("]", "]]")
                            , Sid.Replace("-", string.Empty)
                            , defaultDatabase.Replace("]", "]]")
                            , Language
                            , this.IsExpirationChecked ? "ON" : "OFF"
                            , this.IsPolicyChecked ? "ON" : "OFF"
                        );
                    }
                    else
                    {
                        script.Write(
                            @"CREATE LOGIN [{0}] WITH        
                                PASSWORD = 'p@ssw0rd',
                                SID = {1},
                                DEFAULT_DATABASE = [{2}],                                            
                                CHECK_EXPIRATION = {3},
                                CHECK_POLICY = {4}
                            "
                            , Name.Replace("]", "]]")
                            , Sid.Replace("-", string.Empty)
                            , defaultDatabase.Replace("]", "]]")
                            , this.IsExpirationChecked ? "ON" : "OFF"
                            , this.IsPolicyChecked ? "ON" : "OFF"
                        );
                    }
                }
            }
            else // SQL2000
            {
                // Under T-SQL rules the 'if not exists' governs only the next statement,
                // sp_grantlogin, because no begin/end block is written; the sp_defaultdb and
                // sp_defaultlanguage lines that follow run regardless of it.
                if (this.IsNtName)
                {
                    script.Write(
                        "if not exists (select * from master..syslogins where loginname = N'{0}')\n"
                        , Name.Replace("'", "''")
                    );

                    script.Write(
                        "\texec sp_grantlogin N'{0}'\n"
                        , Name.Replace("'", "''")
                    );
                    // A default database that is empty or made only of spaces writes no
                    // sp_defaultdb call.
                    if (defaultDatabase.Trim().Length > 0)
                    {
                        script.Write(
                            "\texec sp_defaultdb N'{0}', N'{1}'\n"
                            , Name.Replace("'", "''")
                            , dbName
                        );
                    }

                    if (this.Language.Trim().Length > 0)
                    {
                        script.Write(
                            "\texec sp_defaultlanguage N'{0}', N'{1}'\n"
                            , Name.Replace("'", "''")
                            , Language.Replace("'", "''")
                        );
                    }
                }
                else
                {
                    // Adds the SQL login with a null password inside a begin/end block. At run
                    // time it falls back to master when the database does not exist on the target,
                    // and to @@language when the language is unknown and is not us_english.
                    script.Write(
                        @"if not exists (select * from master..syslogins where loginname = N'{0}')
                        begin   
                            declare @logindb nvarchar(132), @loginlang nvarchar(132) select @logindb = N'{1}', @loginlang = N'{2}'   
                            if @logindb is null or not exists (select * from master..sysdatabases where name = @logindb)      
                                select @logindb = N'master'   
                            if @loginlang is null or (not exists (select * from master..syslanguages where name = @loginlang) and @loginlang <> N'us_english')      
                                select @loginlang = @@language   
                            exec sp_addlogin N'{0}', null, @logindb, @loginlang 
                        end 
                        "
                        ,Name.Replace("'", "''")
                        , dbName
                        , Language.Replace("'", "''")
                    );
                }
            }

		    // Formater must already be set, which Fill does after Init; the delimiter ends the
		    // batch for this login.
		    script.Write(Formater.Delimiter);
			script.Flush();

			return true;
		}

		/// <summary>

		/// Script drop

		/// </summary>

		/// <param name="script">Stream writer</param>

		public override bool ScriptDrop(StreamWriter script)
        {
		    // Writes nothing and still reports success.
		    return true;
		}
        /// <summary>

        /// Gets if login is need to respect network policies

        /// </summary>

        public bool IsPolicyChecked
        {
            get { return this.isPolicyChecked; }
        }

        /// <summary>

        /// Gets if login is need to respect network expiration

        /// </summary>

        public bool IsExpirationChecked
        {
            get { return this.isExpirationChecked; }
        }

        /// <summary>

        /// Gets login Sid

        /// </summary>

        public string Sid
		{
			get { return this.sid; }
		}

		/// <summary>

		/// Gets login default database

		/// </summary>

		public string DefaultDatabase
		{
			get { return this.defDatabase; }
		}

		/// <summary>

		/// Gets login language alias

		/// </summary>

		public string LanguageAlias
		{
			get { return this.languageAlias; }
		}

		/// <summary>

		/// Gets login language

		/// </summary>

		public string Language
		{
			get { return this.language; }
		}

		/// <summary>

		/// Gets if login is system login

		/// </summary>

		public bool IsSystemLogin
		{
			get { return this.isSystemLogin; }
		}

		/// <summary>

		/// Gets if login has sec admin rights

		/// </summary>

		public bool Securityadmin
		{
			get { return this.securityadmin; }
		}

		/// <summary>

		/// Gets if login has dbcreator rights

		/// </summary>

		public bool Dbcreator
		{
			get { return this.dbcreator; }
		}

		/// <summary>

		/// Gets if login has bulkadmin rights

		/// </summary>

		public bool Bulkadmin
		{
			get { return this.bulkadmin; }
		}

		/// <summary>

		/// Gets if login has diskadmin rigths

		/// </summary>

		public bool Diskadmin
		{
			get { return this.diskadmin; }
		}

		/// <summary>

		/// Gets if login has process admin rights

		/// </summary>

		public bool Processadmin
		{
			get { return this.processadmin; }
		}

		/// <summary>

		/// Gets if login has server admin rights

		/// </summary>

		public bool Serveradmin
		{
			get { return this.serveradmin; }
		}

		/// <summary>

		/// Gets if login has setup admin rights

		/// </summary>

		public bool Setupadmin
		{
			get { return this.setupadmin; }
		}

		/// <summary>

		/// Gets if login has sys admin rights

		/// </summary>

		public bool Sysadmin
		{
			get { return this.sysadmin; }
		}

	    /// <summary>

		/// Gets login type

		/// </summary>

		public string LoginType
		{
			get
			{
				string loginType = string.Empty;

				// When both Windows flags are set, the group label wins, because isNtGroup is
				// tested before the user case.
				if (!this.isNtUser && !this.isNtGroup)
					loginType = "SQL Server standard login";
				else if (this.isNtGroup)
					loginType = "Windows security group";
				else
					loginType = "Windows user";

				return loginType;
			}
		}

		/// <summary>

		/// Gets if login is denied access
		
        /// </summary>

		public bool DenyLogin
		{
			get { return this.denyLogin; }
		}

		/// <summary>

		/// Gets if login is on the login list

		/// </summary>

		public bool HasAccess
		{
			get { return this.hasAccess; }
		}

		/// <summary>

		/// Gets if login is Windows based login

		/// </summary>

		public bool IsNtName
		{
			// True for a Windows user or a Windows group; ScriptCreate and LoginAccessType both
			// branch on it.
			get { return (this.isNtGroup || this.isNtUser); }
		}

		/// <summary>

		/// Gets if login is Windows security group

		/// </summary>

		public bool IsNtGroup
		{
			get { return this.isNtGroup; }
		}

		/// <summary>

		/// Gets if login is Windows user

		/// </summary>

		public bool IsNtUser
		{
			get { return this.isNtUser; }
		}

		/// <summary>

		/// Gets login database mappings

		/// </summary>

		public UserMapping[] Users
		{
			get { return this.users; }
		}

		/// <summary>

		/// Gets login access type for connect permission statements

        /// </summary>

		public string LoginAccessType
		{
			get
			{
				string login;

				// SQL logins always give "N/A"; for Windows logins the result reflects only
				// denyLogin.
				if (IsNtName)
				{
					if (this.denyLogin)
						login = "Explicit deny";
					else
						login = "Explicit grant";
				}
				else
					login = "N/A";

				return login;
			}
		}

	    /// <summary>

		/// Gets login certificate name

		/// </summary>

		public string CertificateName
		{
			get { return this.certificateName; }
		}

		#endregion SqlObject overrides

		#region Public methods
		
		/// <summary>
		/// Unlike the other properties this has a setter, so a caller can override the value that
		/// Init detected.
		/// </summary>
		internal bool IsSql2005
		{
			get { return isSql2005; }
			set { isSql2005 = value; }
		}

		/// <summary>

		/// Rebuild object key

		/// </summary>

		public override void RebuildKey()
		{
			// Gives keys such as "Login.sa.1"; the Id that Fill assigns keeps keys distinct even
			// when two rows share a name.
			this.objectKey = string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", this.ObjectClass, this.Name, this.Id);
		}
		#endregion Public methods

		#region Private methods

		/// <summary>

		/// Initialize login with column values from login table

		/// </summary>

		internal bool Init(DataRow row, string languageAlias, DataTable tableUsers, int id, bool fullReload)
		{
			// Init catches cast, null-reference and argument errors and returns false instead of
			// throwing; any fields assigned before the failure keep their new values.
			Exception ex = null;

			try
			{
				// Name, Id and the key are always set; every other field is filled only when
				// fullReload is true.
				this.Name = row["name"].ToString();
				this.Id  = id;

				if (fullReload)
				{
					bool isntuser = Convert.ToBoolean(row["isntuser"], CultureInfo.InvariantCulture);
					bool isSystemLogin = false;
					// Only SQL logins (non-Windows) can be marked as system logins.
					if (!isntuser)
					{
						if (this.Name == "sa") isSystemLogin = true;

						if (this.Name == "##MS_SQLResourceSigningCertificate##" ||
							this.Name == "##MS_SQLReplicationSigningCertificate##" ||
							this.Name == "##MS_SQLAuthenticatorCertificate##" ||
							this.Name == "##MS_AgentSigningCertificate##")
							isSystemLogin = true;
					}
					this.isSystemLogin = isSystemLogin;

					string sid=String.Empty;
					// A DBNull sid makes this cast throw InvalidCastException, so Init returns
					// false and the fields assigned later are not loaded.
					Byte[] binsid = (Byte[])row["sid"];
					sid = "0x" + BitConverter.ToString(binsid).Replace("-", String.Empty);
					this.sid = sid;

					this.language = string.Empty;
					// Language is cleared before it is read, but defDatabase keeps its earlier
					// value when dbname is DBNull.
					if (row["language"] != DBNull.Value) this.language = row["language"].ToString();
					if (row["dbname"] != DBNull.Value) this.defDatabase = row["dbname"].ToString();
					
					this.isNtUser    = isntuser;
					// Convert.ToBoolean throws InvalidCastException on DBNull, so a null in these
					// four columns ends Init through the outer catch.
					this.isNtGroup   = Convert.ToBoolean(row["isntgroup"]);
					this.denyLogin     = Convert.ToBoolean(row["denylogin"]);
					this.hasAccess     = Convert.ToBoolean(row["hasaccess"]);
					this.languageAlias = languageAlias;

					#region Server roles
					// Only bulkadmin and the two policy columns catch ArgumentException, which the
					// DataRow indexer throws for a missing column; a missing column among the
					// other roles ends Init through the outer catch.
					try { bulkadmin = Convert.ToBoolean(row["bulkadmin"]); }
					catch (System.FormatException) { bulkadmin = false; }//not null
					catch (System.InvalidCastException) { bulkadmin = false; }
					catch (System.ArgumentException) {  }// SQL 7 has not bulkadmin - column exists allways
					try { securityadmin = Convert.ToBoolean(row["securityadmin"]); }
					catch (System.FormatException) {  }//not null
					catch (System.InvalidCastException) {  }
					try { dbcreator = Convert.ToBoolean(row["dbcreator"]); }
					catch (System.FormatException) {  }//not null
					catch (System.InvalidCastException) {  }
					try { diskadmin = Convert.ToBoolean(row["diskadmin"]); }
					catch (System.FormatException) {  }//not null
					catch (System.InvalidCastException) {  }
					try { processadmin = Convert.ToBoolean(row["processadmin"]); }
					catch (System.FormatException) {  }//not null
					catch (System.InvalidCastException) {  }
					try { serveradmin = Convert.ToBoolean(row["serveradmin"]); }
					catch (System.FormatException) {  }//not null
					catch (System.InvalidCastException) {  }
					try { setupadmin = Convert.ToBoolean(row["setupadmin"]); }
					catch (System.FormatException) {  }//not null
					catch (System.InvalidCastException) {  }
					try { sysadmin = Convert.ToBoolean(row["sysadmin"]); }
					catch (System.FormatException) {  }//not null
					catch (System.InvalidCastException) {  }
                    //login security policy and expiration
                    try { this.isExpirationChecked = Convert.ToBoolean(row["is_expiration_checked"]); }
                    catch (System.FormatException) { }//not null
                    catch (System.InvalidCastException) { }
                    catch (System.ArgumentException) { } // not available on SQL 2000
                    // On a row without this column the flag keeps its earlier value, which is
                    // false for a new Login.
                    try { this.isPolicyChecked = Convert.ToBoolean(row["is_policy_checked"]); }
                    catch (System.FormatException) { }//not null
                    catch (System.InvalidCastException) { }
                    catch (System.ArgumentException) { } // not available on SQL 2000
					#endregion Server roles
                    // The presence of this column is what marks the login as SQL 2005 style for
                    // ScriptCreate.
                    if (row.Table.Columns.Contains("certificate_name"))
                    {
                        this.isSql2005 = true;
                        this.certificateName = row["certificate_name"] as string;
                    }

					//get user mappings
					string unitCodeLine = string.Format(
						CultureInfo.InvariantCulture,
						"dbLogin = '{0}'",
						this.Name.Replace("'", "''")
					);
					// Defaults to an empty array so that the mapping code below still runs if
					// Select throws one of the two caught exceptions.
					DataRow[] users = new DataRow[] {};
					// The filter uses DataTable expression syntax, so quotes in the name are
					// doubled; for example, O'Brien gives dbLogin = 'O''Brien'.
					try { users = tableUsers.Select(unitCodeLine); }
					catch (System.FormatException) {  }//not null
					catch (System.InvalidCastException) {  }
					//init mappings
					this.users = new UserMapping[users.Length];
					if (users.Length != 0)
					{
						int i = 0;
						foreach (DataRow rowDB in users)
						{
							this.users[i] = new UserMapping();
							this.users[i].Database = rowDB["dbName"].ToString();
							this.users[i].User = rowDB["dbUser"].ToString();
							++i;
						}
					}
				}
				//rebuild object key
				this.RebuildKey();
			}
			catch (InvalidCastException exception){ex = exception;}
			catch (NullReferenceException exception){ex = exception;}
			catch (ArgumentException exception){ex = exception;}

			// Success means only that no caught exception happened; it does not mean that every
			// column was present.
			return (ex == null);
		}
		#endregion Private methods
		public class UserMapping
		{
			private string user;
			private string database;

			/// <summary>The database user name</summary>
			public string User
			{
				get { return user; }
				set { user = value; }
			}

			/// <summary>Database name</summary>
			public string Database
			{
				get { return database; }
				set { database = value; }
			}

            /// <summary>
            /// A null value is written as "name: null" instead of an empty text.
            /// </summary>
            private static void AddToString(StringBuilder builder, string name, object value)
            {
                if (value == null)
                    builder.AppendFormat(CultureInfo.InvariantCulture, "{0}: null", name);
                else
                    builder.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1}", name, value);
            }

			/// <summary>A human readable version of the UserMapping</summary>
			public override string ToString()
			{
				// The two parts are joined with no separator, so User "dbo" and Database "pubs"
				// give "User: dboDatabase: pubs".
				StringBuilder builder = new StringBuilder();
				AddToString(builder, "User", User);
				AddToString(builder, "Database", Database);
				return builder.ToString();
			}
		}
	}
	#endregion login

	#region login collection

	public class LoginCollection : SqlObjectsCollection
	{
		#region .ctor

		/// <summary>

		/// Default .ctor

		/// </summary>

		public LoginCollection() : base("ServerLogins") {}

		#endregion .ctor

		#region Public methods
		
		/// <summary>

		/// Re(load) object definition

		/// </summary>

		/// <param name="metadataSource">Metadata source</param>

		/// <param name="fullReload">If full reload obejct is reloaded fully. Otherwise only basic (list) data is loaded</param>

		/// <param name="list">Object full names to be loaded. NULL loads all objects</param>

		/// <param name="formatProvider">Script format provider</param>

		internal bool Fill(SqlMetadataSource metadataSource, bool fullReload, StringCollection list, IScriptFormatProvider formatProvider)
		{
			// The command comes from the metadata source's open connection and is disposed after
			// the adapter has filled the table.
			SqlCommand cmd = metadataSource.Connection.CreateCommand();
			// The timeout is in seconds, here two hours, to allow for slow catalog queries.
			cmd.CommandTimeout = 7200;
			cmd.CommandType = CommandType.Text;

			
			if (fullReload)
			{
				StringBuilder filterObject = new StringBuilder();
				// A null list loads every login, while an empty list filters to the empty name
				// instead of loading everything.
				if (list == null) //do all
					filterObject.Append(string.Empty);
				else if (list.Count == 0)
					if (metadataSource.ServerVersion <= 80)
						filterObject.Append("WHERE name in ('')");
					else
						filterObject.Append("WHERE t1.name in ('')");
				else
				{
					if (metadataSource.ServerVersion <= 80)
						filterObject.Append("WHERE name in (");
					else
						filterObject.Append("WHERE t1.name in (");
					// Names are quoted with their apostrophes doubled; a list of a and O'B gives
					// WHERE name in ('a','O''B').
					for (int i = 0; i < list.Count; i++)
					{
						filterObject.AppendFormat("'{0}'", list[i].Replace("'", "''"));
						if (i != list.Count - 1)
							filterObject.Append(",");
					}
					filterObject.Append(")");
				}
				//bulk list info
				if (metadataSource.ServerVersion <= 70)
					cmd.CommandText = string.Format(CultureInfo.InvariantCulture, QueryConstants.ReloadMetadataLogin70, filterObject);
				else if (metadataSource.ServerVersion == 80)
					cmd.CommandText = string.Format(CultureInfo.InvariantCulture, QueryConstants.ReloadMetadataLogin80, filterObject);
				else if (metadataSource.ServerVersion > 80)
					cmd.CommandText = string.Format(CultureInfo.InvariantCulture, QueryConstants.ReloadMetadataLogin90, filterObject);
			}
			else
				cmd.CommandText = QueryConstants.ReloadListLogin;

			DataTable table = new DataTable();
            
            // Fill runs the command and loads all rows into the table before any Login is built.
            SqlDataAdapter logins = new SqlDataAdapter(cmd);
            logins.Fill(table);
            logins.Dispose();
			
			cmd.Dispose();
			
			// On a list-only reload this table stays empty with no columns, which is enough
			// because Init does not use it then.
			DataTable loginUsers = new DataTable();
			if (fullReload)
			{
				try 
				{	//user mapping
					//do as normal method but disable exception because column length can span over system catalog
					//columns limits
					int loginUserColumnsWidth = 80;//max login/user length up to SQL2005 sysname ( aprox )
					foreach(DbDescription database in metadataSource.Databases)
					{
						if (database.Name.Length > loginUserColumnsWidth)
							loginUserColumnsWidth = database.Name.Length;
					}
					loginUserColumnsWidth = loginUserColumnsWidth + 200; //security labels

					if (metadataSource.ServerVersion <= 80)
						loginUsers = metadataSource.ExecuteQuery(
							string.Format(CultureInfo.InvariantCulture, 
							QueryConstants.ReloadLoginUsers,
							loginUserColumnsWidth)
							);
					else
						loginUsers = metadataSource.ExecuteQuery(
							string.Format(CultureInfo.InvariantCulture, 
							QueryConstants.ReloadLoginUsers90,
							loginUserColumnsWidth)
							);
				}
				catch(SqlException)
                {
                    // When the mapping query fails, loginUsers is replaced by the result of the
                    // empty-set query, so Init still has a table to Select from.
                    loginUsers = metadataSource.ExecuteQuery(QueryConstants.CreateLoginUsersEmptyResultSet);
                }
                catch(System.InvalidOperationException)
				{
				    loginUsers = metadataSource.ExecuteQuery(QueryConstants.CreateLoginUsersEmptyResultSet);
				}
			}

			// Ids start at 1 and rise by one for each row, whether or not Init succeeds.
			int id = 1;
			// The cache lasts one call and is keyed by the language exactly as returned, so each
			// distinct language is queried at most once.
			Dictionary<string, string> aliasCache = new Dictionary<string, string>();
			//now create all logins
			foreach(DataRow login in table.Rows)
			{
				Login sqlObject = new Login();
				string loginAlias = String.Empty;
				if (fullReload)
				{
					//find alias
					string language = string.Empty;
					if (login["language"] != DBNull.Value) 
						language = login["language"].ToString();
					//language information is reaload always
					try
					{
						// Blank languages are never looked up and keep an empty alias.
						if (language.Trim().Length > 0)
						{
							if (!aliasCache.TryGetValue(language, out loginAlias))
							{
								DataTable result = metadataSource.ExecuteQuery(
								string.Format(CultureInfo.InvariantCulture, QueryConstants.ReloadLanguageAlias, language.Replace("'", "''"))
								);
								// The alias stays empty when there is no result, no rows, no alias
								// column, or a DBNull alias.
								if (result != null && result.Rows.Count > 0)
									if (result.Columns.Contains("alias"))
										if (result.Rows[0]["alias"] != DBNull.Value)
											loginAlias = result.Rows[0]["alias"].ToString();
								// Empty aliases are cached as well, so a language that has no
								// alias is not queried again.
								aliasCache[language] = loginAlias;
							}
						}
                    }
                    catch(System.InvalidOperationException)
					{
						//swallow - nothing to safe check
					}
				}
				// Init's return value is ignored, so a login whose columns failed to load is still
				// added with its name and key.
				sqlObject.Init(login, loginAlias, loginUsers, id++, fullReload);
				//formater
				sqlObject.Formater = formatProvider;
				//add
				this.Add(sqlObject.Key, sqlObject);
			}

			return true;
		}
		#endregion Public methods
	}
	#endregion login collection

}
