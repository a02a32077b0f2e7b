using System;
using System.IO;

namespace SelsaRen.Common.Scripting
{
    #region SqlUser
	/// <summary>
	/// Represents a user, a database user.
	/// </summary>
	public class SqlUser : SqlObject
	{
		#region Constructor

		internal SqlUser()
		{
			objectClass = SqlObjClass.User;
			InitOrder();
		}
		#endregion

		#region Public properties

		/// <summary>
		/// Gets/sets login name of the user.
		/// </summary>
		[XmlSerializableAttributeAttribute]
		public string Login
		{
			get{return login;}
			set{login = value;}
		}

		/// <summary>
		/// Gets/sets a value indicating whether the user is a windows user.
		/// </summary>
		[XmlSerializableAttributeAttribute]
		public virtual bool IsWindowsUser
		{
			get{return isWindowsUser;}
			set{isWindowsUser = value;}
		}

		/// <summary>
		/// Gets/sets a value indicating whether a user is a group of windows users.
		/// </summary>
		[XmlSerializableAttributeAttribute]
		public virtual bool IsWindowsGroup
		{
			get{return isWindowsGroup;}
			set{isWindowsGroup = value;}
		}

		/// <summary>
		/// Gets an object class name - "User".
		/// </summary>
		public override string ObjectClassName
		{
			get{return "User";}
		}

		#endregion

		#region Overrided Script Methods

		/// <summary>
		/// Creates a script for creating this user.
		/// </summary>
		/// <param name="script">A <see cref="StreamWriter"/> to write the script to.</param>
		public override bool ScriptCreate(StreamWriter script)
		{
			// On SQL Azure the sp_grantdbaccess block is skipped entirely and only the base create
			// script is written.
			if (Formater.Options.ScriptCompatibility == ScriptCompatibilityLevel.SqlAzure)
				return base.ScriptCreate(script);

			// dbo and INFORMATION_SCHEMA are never granted or revoked here; for them only the base
			// script part is emitted.
			if (Name != "dbo" && Name != "INFORMATION_SCHEMA")
			{
				script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));

				ScriptCheckBeforeCreate(script);

				// With no login set, the user name doubles as the login name, so both parameters
				// carry Name.
				if( Login != null && Login != string.Empty )
					script.Write(String.Format(System.Globalization.CultureInfo.InvariantCulture, "EXEC sp_grantdbaccess @loginame=N{0}, @name_in_db=N{1}{2}",
						Formater.SqlQuoted(Login),
						Formater.SqlQuoted(Name),
						Formater.Delimiter));
				else
					script.Write(String.Format(System.Globalization.CultureInfo.InvariantCulture, "EXEC sp_grantdbaccess @loginame=N{0}, @name_in_db=N{1}{2}",
						Formater.SqlQuoted(Name),
						Formater.SqlQuoted(Name),
						Formater.Delimiter));

				script.Flush();
			}
			// The base part runs for every user, dbo and INFORMATION_SCHEMA included, and its
			// result is ignored; the method always returns true.
			base.ScriptCreate (script);
			return true;
		}

		/// <summary>
		/// Gets an EXISTS statement text to determine if the user 
		/// already exists in the database.
		/// </summary>
		public override string ExistsStatement
		{
			// Matches only plain users: rows flagged as SQL roles or application roles with the
			// same name do not count as existing.
			get{return string.Format("EXISTS(SELECT * FROM dbo.sysusers WHERE [name] = N{0} AND issqlrole = 0 AND isapprole = 0)", Formater.SqlQuoted(Name));}
		}

		/// <summary>
		/// Creates a script for dropping this user.
		/// </summary>
		/// <param name="script">A <see cref="StreamWriter"/> to write the script to.</param>
		public override bool ScriptDrop(StreamWriter script)
		{
			// The base drop part is written before the revoke statement, and for dbo and
			// INFORMATION_SCHEMA it is the only output.
			base.ScriptDrop (script);

			if (Name != "dbo" && Name != "INFORMATION_SCHEMA")
			{
				script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));

				// Drop User if it exists
				ScriptCheckBeforeDrop(script);

				script.Write(String.Format(System.Globalization.CultureInfo.InvariantCulture, "EXEC sp_revokedbaccess N{0}{1}",
					Formater.SqlQuoted(Name),
					Formater.Delimiter));
				script.Flush();
			}

			return true;
		}

		#endregion

		#region Private fields
		private string login;
		private bool isWindowsUser;
		private bool isWindowsGroup;
		#endregion
    }
    #endregion //SqlUser
}
