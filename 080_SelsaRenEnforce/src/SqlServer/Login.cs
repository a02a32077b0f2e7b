/*
 * Wraps one SMO server login as a rule object. The SMO login is stored once at construction, and
 * every property forwards to it without version checks. Script delegates to the shared SMO
 * scripting helper in RuledObjectBase. EnumDatabaseMappings converts SMO's login-to-database
 * mappings into this library's DatabaseMapping type.
 */
using System;
using Microsoft.SqlServer.Management.Smo;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Enforce.SqlServer
{
	public sealed class Login : SqlServerSubObject, SelsaRen.Enforce.SqlMetaData.IScriptable
	{
		internal Login(Microsoft.SqlServer.Management.Smo.Login aSmoLogin, Server aServer) :
			base (aServer, aSmoLogin)
		{
			// Parent and SmoLogin are set here, after the base constructor, and never change.
			Parent = aServer;
			SmoLogin = aSmoLogin;
		}

		public string AsymmetricKey
		{
			get
			{
				return SmoLogin.AsymmetricKey;
			}
		}
		public string Certificate
		{
			get
			{
				return SmoLogin.Certificate;
			}
		}
		public DateTime CreateDate
		{
			get
			{
				return SmoLogin.CreateDate;
			}
		}

		public string Credential
		{
			get
			{
				return SmoLogin.Credential;
			}
		}
		public DateTime DateLastModified
		{
			get
			{
				return SmoLogin.DateLastModified;
			}
		}
		public string DefaultDatabase
		{
			get
			{
				return SmoLogin.DefaultDatabase;
			}
		}
		public bool DenyWindowsLogin
		{
			get
			{
				return SmoLogin.DenyWindowsLogin;
			}
		}
		public bool HasAccess
		{
			get
			{
				return SmoLogin.HasAccess;
			}
		}
		public int ID
		{
			get
			{
				return SmoLogin.ID;
			}
		}
		public bool IsDisabled
		{
			get
			{
				return SmoLogin.IsDisabled;
			}
		}
		public bool IsLocked
		{
			get
			{
				return SmoLogin.IsLocked;
			}
		}
		public bool IsPasswordExpired
		{
			get
			{
				return SmoLogin.IsPasswordExpired;
			}
		}
		public bool IsSystemObject
		{
			get
			{
				return SmoLogin.IsSystemObject;
			}
		}
		public string Language
		{
			get
			{
				return SmoLogin.Language;
			}
		}
		public string LanguageAlias
		{
			get
			{
				return SmoLogin.LanguageAlias;
			}
		}
		public Microsoft.SqlServer.Management.Smo.LoginType LoginType
		{
			get
			{
				return SmoLogin.LoginType;
			}
		}
		public bool MustChangePassword
		{
			get
			{
				return SmoLogin.MustChangePassword;
			}
		}
		public Server Parent
		{
			get;
		}
		protected override SqlMetaData.RuledObjectBase ParentSqlObject
		{
			get
			{
				return Parent;
			}
		}
		public bool PasswordExpirationEnabled
		{
			get
			{
				return SmoLogin.PasswordExpirationEnabled;
			}
		}
		public bool PasswordPolicyEnforced
		{
			get
			{
				return SmoLogin.PasswordPolicyEnforced;
			}
		}
		public Byte[] Sid
		{
			get
			{
				return SmoLogin.Sid;
			}
		}
		internal Microsoft.SqlServer.Management.Smo.Login SmoLogin
		{
			get;
		}
		public override SqlMetaData.SqlObjectTypeScope SqlObjectType
		{
			get
			{
				return SqlMetaData.SqlObjectTypeScope.Login;
			}
		}
		public SqlMetaData.WindowsLoginAccessType WindowsLoginAccessType
		{
			get
			{
				// Converted by underlying enum value into SqlMetaData.WindowsLoginAccessType, so
				// the two enums must keep matching values.
				return (SqlMetaData.WindowsLoginAccessType)SmoLogin.WindowsLoginAccessType;
			}
		}
		public string Script()
		{
			// Unlike Index.Script, which goes through the scripting layer, the script is produced
			// from the SMO login object itself.
			return SqlMetaData.RuledObjectBase.GetSqlScript(SmoLogin);
		}
		public DatabaseMapping[] EnumDatabaseMappings ()
		{
			// Not cached here: each call runs SMO's EnumDatabaseMappings again.
			return DatabaseMapping.CreatesFromSmo(SmoLogin.EnumDatabaseMappings());
		}
	}
}
