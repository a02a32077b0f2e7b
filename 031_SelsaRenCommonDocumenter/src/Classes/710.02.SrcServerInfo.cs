/*
 * Describes documentation data sources and maps each SourceType to display names, icons, image
 * file names and lookup keys. SourceTypeUtils is a static helper whose key methods join a main
 * name (server name, or package path for package files) with the singular type name and lowercase
 * the result. DocConnectionInfo extends the SQL connection info with fields for each kind of
 * source. It checks those fields per type, compares two sources for reconnection, and round-trips
 * itself through an XML element that holds the password encrypted. CryptPassword and
 * DecryptPassword change Password in place, so each encryption must be matched by exactly one
 * decryption.
 */
using SelsaRen.Common.MsSQL.Db;
using System;
using System.Drawing;
using System.Text;
using System.Xml.Serialization;
using SelsaRen.Common.Db;
using SelsaRen.Common.SsisLoader;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Misc;
using System.IO;
using System.Xml;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Classes
{
	/// <summary>
	/// Only static members; the private constructor keeps instances from being created.
	/// </summary>
	public sealed class SourceTypeUtils
	{
		#region ·Constructor·

		private SourceTypeUtils()
		{
		}

		#endregion

		/// <summary>
		/// Builds the main name followed by the singular type name in parentheses, lowercased with
		/// the current thread's culture. For example, server "SRV01" of type DbEngine gives
		/// "srv01(sql server)", and a Package source uses its package path instead. For a type
		/// where both lookups return empty, such as SsrsServer, the key is just "()".
		/// </summary>
		public static string GetDatabaseInfoKey(DocConnectionInfo dbInfo)
		{
			return (GetMainName(dbInfo) + "(" + GetSourceTypeName(dbInfo.Type) + ")").ToLower(System.Threading.Thread.CurrentThread.CurrentCulture);
		}

		/// <summary>
		/// Uses the same format fixed to DbEngine, so under the same culture it matches
		/// GetDatabaseInfoKey for a DbEngine source with this server name.
		/// </summary>
		public static string GetDatabaseInfoKeyDbEngine(MsSQLConnectionInfo dbInfo)
		{
			return (dbInfo.ServerName + "(" + GetSourceTypeName(SourceType.DbEngine) + ")").ToLower(System.Threading.Thread.CurrentThread.CurrentCulture);
		}

		public static string GetDatabaseInfoKeyDbEngine(string server)
		{
			return (server + "(" + GetSourceTypeName(SourceType.DbEngine) + ")").ToLower(System.Threading.Thread.CurrentThread.CurrentCulture);
		}

		/// <summary>
		/// Key for SQL Server package sources, e.g. "srv01(sql server packages)" for server
		/// "SRV01".
		/// </summary>
		public static string GetDatabaseInfoKeySqlServerForPackages(string server)
		{
			return (server + "(" + GetSourceTypeName(SourceType.SQLServerPackage) + ")").ToLower(System.Threading.Thread.CurrentThread.CurrentCulture);
		}

		public static string GetDatabaseInfoKeySsis(string server)
		{
			return (server + "(" + GetSourceTypeName(SourceType.SSIS) + ")").ToLower(System.Threading.Thread.CurrentThread.CurrentCulture);
		}

		/// <summary>
		/// Takes the type apart from dbInfo, so a caller can get the name as if the source had
		/// another type; the mapping matches the single-argument overload.
		/// </summary>
		public static string GetMainName(SourceType type, DocConnectionInfo dbInfo)
		{
			switch (type)
			{
				case SourceType.DbEngine:
					return dbInfo.ServerName;
				case SourceType.SSIS:
					return dbInfo.ServerName;
				case SourceType.Package:
					return dbInfo.PackagePath;
				case SourceType.SQLServerPackage:
				case SourceType.SSISDBCatalog:
				case SourceType.SsisProjectFile:
					return dbInfo.ServerName;
				case SourceType.Ssas:
					return dbInfo.ServerName;
				case SourceType.SsrsLocal:
					return dbInfo.ServerName;
				case SourceType.Tableau:
					return dbInfo.ServerName;
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Package sources are identified by file path and the other listed types by server name.
		/// Any unlisted type, such as SsrsServer or the SSAS and Tableau subtypes, gives an empty
		/// string.
		/// </summary>
		public static string GetMainName(DocConnectionInfo dbInfo)
		{
			switch (dbInfo.Type)
			{
				case SourceType.DbEngine:
					return dbInfo.ServerName;
				case SourceType.SSIS:
					return dbInfo.ServerName;
				case SourceType.Package:
					return dbInfo.PackagePath;
				case SourceType.SQLServerPackage:
				case SourceType.SSISDBCatalog:
				case SourceType.SsisProjectFile:
					return dbInfo.ServerName;
				case SourceType.Ssas:
					return dbInfo.ServerName;
				case SourceType.SsrsLocal:
					return dbInfo.ServerName;
				case SourceType.Tableau:
					return dbInfo.ServerName;
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Reverses GetSourceTypeName for the types listed here. Matching is exact and
		/// case-sensitive, and unknown text, null included, falls back to DbEngine instead of
		/// failing.
		/// </summary>
		public static SourceType GetSourceTypeByName(string type)
		{
			switch (type)
			{
				case "SQL Server":
					return SourceType.DbEngine;
				case "Integration Service":
					return SourceType.SSIS;
				case "Package Files":
					return SourceType.Package;
				case "SQL Server Packages":
					return SourceType.SQLServerPackage;
				case "Analysis service":
					return SourceType.Ssas;
				case "Reporting service":
					return SourceType.SsrsLocal;
				case "Tableau server":
					return SourceType.Tableau;
				default:
					return SourceType.DbEngine;
			}
		}

		/// <summary>
		/// Unlike the singular lookup, "Reporting services" maps to Ssrs, not SsrsLocal. Unmatched
		/// text falls back to DbEngine, which is also where "Database Engines" from
		/// GetSourceTypeNamePlural ends up.
		/// </summary>
		public static SourceType GetSourceTypeByNamePlural(string type)
		{
			switch (type)
			{
				case "SQL Servers":
					return SourceType.DbEngine;
				case "Integration Services":
					return SourceType.SSIS;
				case "Package Files":
					return SourceType.Package;
				case "SQL Server Packages":
					return SourceType.SQLServerPackage;
				case "Analysis services":
					return SourceType.Ssas;
				case "Reporting services":
					return SourceType.Ssrs;
				case "Tableau servers":
					return SourceType.Tableau;
				default:
					return SourceType.DbEngine;
			}
		}

		/// <summary>
		/// packageFiles matters only for SQLServerPackage: true picks the catalog icon and false
		/// the server icon. Package and SSIS share one icon, and every other type returns null, so
		/// callers must handle a missing image.
		/// </summary>
		public static Image GetSourceTypeImage(SourceType type, bool packageFiles)
		{
			switch (type)
			{
				case SourceType.DbEngine:
					return IconsExtensions.RibbonSmall(Icons.SQLServerServer_16);
				case SourceType.SSIS:
					return IconsExtensions.RibbonSmall(Icons.SSIS_Integration_Services_Server_16);
				case SourceType.Package:
					return IconsExtensions.RibbonSmall(Icons.SSIS_Integration_Services_Server_16);
				case SourceType.SQLServerPackage:
					if (!packageFiles)
					{
						return IconsExtensions.RibbonSmall(Icons.SQLServerServer_16);
					}

					return IconsExtensions.RibbonSmall(Icons.SSIS_Integration_Services_Catalog_16);
				default:
					return null;
			}
		}

		/// <summary>
		/// Each group of related types shares one image (SQL Server package sources, SSAS subtypes,
		/// Tableau subtypes). Unlisted types such as SsrsLocal give an empty string.
		/// </summary>
		public static string GetSourceTypeImageString(SourceType type)
		{
			switch (type)
			{
				case SourceType.DbEngine:
					return "SERVER.gif";
				case SourceType.SSIS:
					return "SSIS.gif";
				case SourceType.Package:
					return "PACKAGE.gif";
				case SourceType.SQLServerPackage:
				case SourceType.SSISDBCatalog:
				case SourceType.SsisProjectFile:
					return "SQL_SERVER_PACKAGES.gif";
				case SourceType.SsasMultidimensional:
					return "MULTIDIMENSIONAL_SERVER.png";
				case SourceType.SsasTabular:
					return "TABULAR_SERVER.png";
				case SourceType.Ssas:
					return "ANALYSIS_SERVICES.png";
				case SourceType.TableauServer:
				case SourceType.TableauOnline:
				case SourceType.Tableau:
					return "TABLEAU_SERVER.png";
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// These strings are part of the keys built above and are what GetSourceTypeByName parses
		/// back, so changing one changes both. DbSnapshot has a name here but no reverse mapping.
		/// </summary>
		public static string GetSourceTypeName(SourceType type)
		{
			switch (type)
			{
				case SourceType.DbEngine:
					return "SQL Server";
				case SourceType.SSIS:
					return "Integration Service";
				case SourceType.Package:
					return "Package Files";
				case SourceType.SQLServerPackage:
					return "SQL Server Packages";
				case SourceType.Ssas:
					return "Analysis service";
				case SourceType.SsrsLocal:
					return "Reporting service";
				case SourceType.SSISDBCatalog:
					return "SSISDB Catalog packages";
				case SourceType.SsisProjectFile:
					return "SSIS Project packages";
				case SourceType.DbSnapshot:
					return "Database snapshots";
				case SourceType.Tableau:
					return "Tableau server";
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Tableau keeps the singular "Tableau server", and DbSnapshot, which has a singular name,
		/// gives an empty string here.
		/// </summary>
		public static string GetSourceTypeNamePlural(SourceType type)
		{
			switch (type)
			{
				case SourceType.DbEngine:
					return "Database Engines";
				case SourceType.SSIS:
					return "Integration Services";
				case SourceType.Package:
					return "Package Files";
				case SourceType.SQLServerPackage:
					return "SQL Server Packages";
				case SourceType.Ssas:
					return "Analysis services";
				case SourceType.SsrsLocal:
					return "Reporting services";
				case SourceType.SSISDBCatalog:
					return "SSISDB Catalog packages";
				case SourceType.SsisProjectFile:
					return "SSIS Project packages";
				case SourceType.Tableau:
					return "Tableau server";
				default:
					return string.Empty;
			}
		}
	}

	/// <summary>
	/// XmlSerializer writes this as a DataSource element with Type as an attribute. Members marked
	/// XmlIgnore and the read-only MachineName are left out.
	/// </summary>
	[Serializable]
	[XmlType("DataSource")]
	public class DocConnectionInfo : MsSQLConnectionInfo
	{
		#region Constructors

		/// <summary>
		/// this() runs first, so MachineName is the local machine's and AzureInteractive is a new
		/// client; CopyFrom then fills the copied fields.
		/// </summary>
		public DocConnectionInfo(DocConnectionInfo info) : this()
		{
			CopyFrom(info);
		}

		public DocConnectionInfo()
		{
			// MachineName has no setter, so it can be set only here and records the machine the
			// object was created on.
			MachineName = Environment.MachineName;
			AzureInteractive = new AzureInteractiveClient();
		}

		public DocConnectionInfo(string serverName, string dbName, bool trusted, string userName,
			string password, bool storeEncryptedPassword, Microsoft.Data.SqlClient.SqlAuthenticationMethod method) : this()
		{
			ServerName = serverName;
			DatabaseName = dbName;
			TrustedConnection = trusted;
			Login = userName;
			Password = password;
			StoreEncryptedPassword = storeEncryptedPassword;
			AuthenticationMethod = method;
		}

		#endregion

		/// <summary>
		/// The getter writes one self-closing Database element ending in CRLF, with booleans as "1"
		/// or "0". The password is written only when StoreEncryptedPassword is set, and then
		/// encrypted. Type, package path and the URL fields are not part of this element.
		/// </summary>
		[XmlIgnore]
		public string AsXml
		{
			get
			{
				var result = new StringBuilder();
				result.Append("<Database ");
				result.AppendFormat("ServerName=\"{0}\" ", StrUtils.XmlEncode(ServerName));
				result.AppendFormat("Login=\"{0}\" ", StrUtils.XmlEncode(Login));
				result.AppendFormat("DatabaseName=\"{0}\" ", StrUtils.XmlEncode(DatabaseName));
				result.AppendFormat("SnapshotName=\"{0}\" ", StrUtils.XmlEncode(SnapshotFilename));
				result.AppendFormat("TrustedConnection=\"{0}\" ", TrustedConnection ? "1" : "0");
				result.AppendFormat("StoreEncryptedPassword=\"{0}\" ", StoreEncryptedPassword ? "1" : "0");
				if(StoreEncryptedPassword)
				{
					result.AppendFormat("Password=\"{0}\" ", Crypto.Encrypt(Password));
				}
				result.Append("/>\r\n");
				return result.ToString();
			}
			set
			{
				var doc = new XmlDocument();
				// With no resolver, LoadXml does not fetch external DTDs or entities.
				doc.XmlResolver = null;
				doc.LoadXml(value);
				// GetAttribute returns an empty string for a missing attribute, so absent fields
				// become empty strings, not null.
				XmlElement root = doc.DocumentElement;
				ServerName = root.GetAttribute("ServerName");
				Login = root.GetAttribute("Login");
				DatabaseName = root.GetAttribute("DatabaseName");
				SnapshotFilename = root.GetAttribute("SnapshotName");
				StoreEncryptedPassword = root.GetAttribute("StoreEncryptedPassword") == "1";
				if (root.HasAttribute("TrustedConnection"))
				{
					TrustedConnection = root.GetAttribute("TrustedConnection") == "1";
				}
				else
				{
					// Without this attribute, the connection counts as trusted exactly when Login
					// is empty.
					TrustedConnection = string.IsNullOrEmpty(Login);
				}
				// With no Password attribute, the current Password is kept, not cleared.
				if (root.HasAttribute("Password"))
				{
					Password = Crypto.Decrypt(root.GetAttribute("Password"));
				}
			}
		}

		/// <summary>
		/// Runtime-only state, not written by XmlSerializer, though CopyFrom still copies it.
		/// </summary>
		[XmlIgnore]
		public bool Connected
		{
			get;
			set;
		}

		public string ContentUrl
		{
			get;
			set;
		}

		public string FolderUrl
		{
			get;
			set;
		}

		public string MachineName
		{
			get;
		}

		public string PackagePath
		{
			get;
			set;
		}

		public string ServerUrl
		{
			get;
			set;
		}

		public string SnapshotFilename
		{
			get;
			set;
		}

		public SsisVersion SsisVersion
		{
			get;
			set;
		}

		public string SsrsItemPath
		{
			get;
			set;
		}

		public string SsrsServerFolderName
		{
			get;
			set;
		}

		public string SsrsServerName
		{
			get;
			set;
		}

		[XmlAttribute("Type")]
		public SourceType Type
		{
			get;
			set;
		}

		/// <summary>
		/// Checks only the fields each listed type needs: a server name, plus a login for DbEngine
		/// when the connection is not trusted, or an existing file for Package and SsrsLocal.
		/// Unlisted types pass. With silentMode set, no dialog appears and only the return value
		/// reports the failure.
		/// </summary>
		public bool CheckCorrectness(bool silentMode)
		{
			switch (Type)
			{
				case SourceType.SSIS:
					if (string.IsNullOrEmpty(ServerName))
					{
						if (!silentMode)
						{
							MetroMessage.Warning(null, "Choose server please", System.Windows.Forms.MessageBoxButtons.OK);
						}
						return false;
					}
					break;
				case SourceType.DbEngine:
					if (string.IsNullOrEmpty(ServerName))
					{
						if(!silentMode)
						{
							MetroMessage.Warning(null, "Choose server please", System.Windows.Forms.MessageBoxButtons.OK);
						}
						return false;
					}
					if (!TrustedConnection)
					{
						if (string.IsNullOrEmpty(Login))
						{
							if(!silentMode)
							{
								MetroMessage.Warning(null, "Input user name please", System.Windows.Forms.MessageBoxButtons.OK);
							}
							return false;
						}
					}
					break;
				case SourceType.Package:
					// File.Exists returns false for a null or empty path, so an unset path fails
					// here instead of throwing.
					if (!File.Exists(PackagePath))
					{
						if(!silentMode)
						{
							MetroMessage.Info(null, string.Format(CultureInfo.CurrentCulture, "File {0} not found.", PackagePath));
						}
						return false;
					}
					break;
				case SourceType.Ssas:
					if (string.IsNullOrEmpty(ServerName))
					{
						if(!silentMode)
						{
							MetroMessage.Warning(null, "Choose server please", System.Windows.Forms.MessageBoxButtons.OK);
						}
						return false;
					}
					break;
				case SourceType.SsrsLocal:
					if (!File.Exists(SsrsItemPath))
					{
						if(!silentMode)
						{
							MetroMessage.Warning(null, string.Format(CultureInfo.CurrentCulture, "File {0} not found.", SsrsItemPath), System.Windows.Forms.MessageBoxButtons.OK);
						}
						return false;
					}
					break;
				case SourceType.SsrsServer:
					// Fails only when both the server name and the folder name are empty; either
					// one alone is enough.
					if (string.IsNullOrEmpty(SsrsServerName) && string.IsNullOrEmpty(SsrsServerFolderName))
					{
						if(!silentMode)
						{
							MetroMessage.Warning(null, "Choose server and folder please", System.Windows.Forms.MessageBoxButtons.OK);
						}
						return false;
					}
					break;
				case SourceType.Tableau:
					if(string.IsNullOrEmpty(ServerName))
					{
						if(!silentMode)
						{
							MetroMessage.Warning(null, "Choose server please", System.Windows.Forms.MessageBoxButtons.OK);
						}
						return false;
					}
					break;
			}

			return true;
		}

		/// <summary>
		/// Base fields are copied first, and a source that is not a DocConnectionInfo contributes
		/// only those. MachineName cannot be copied and keeps this object's value.
		/// </summary>
		public override void CopyFrom(BaseConnectionInfo dbInfo)
		{
			base.CopyFrom(dbInfo);
			var info = dbInfo as DocConnectionInfo;
			if (info == null)
				return;
			SnapshotFilename = info.SnapshotFilename;
			Type = info.Type;
			Connected = info.Connected;
			PackagePath = info.PackagePath;
			SsisVersion = info.SsisVersion;
		}

		/// <summary>
		/// Replaces Password with its encrypted form, and a second call encrypts it again. If
		/// encryption throws, the password is dropped and the flag cleared, which makes later calls
		/// to either method do nothing.
		/// </summary>
		public void CryptPassword()
		{
			if (StoreEncryptedPassword)
			{
				try
				{
					Password = Crypto.Encrypt(Password);
				}
				catch (Exception)
				{
					StoreEncryptedPassword = false;
					Password = string.Empty;
				}
			}
		}

		/// <summary>
		/// Works like CryptPassword in reverse: a password that fails to decrypt is dropped and the
		/// flag cleared, and the exception does not reach the caller.
		/// </summary>
		public void DecryptPassword()
		{
			if (StoreEncryptedPassword)
			{
				try
				{
					Password = Crypto.Decrypt(Password);
				}
				catch (Exception)
				{
					StoreEncryptedPassword = false;
					Password = string.Empty;
				}
			}
		}

		/// <summary>
		/// The fields compared depend only on dbInfo1.Type, and dbInfo2's type is never checked.
		/// onlyForReconnect ignores differences in StoreEncryptedPassword, and unlisted types
		/// always compare equal. For example, two trusted DbEngine sources on the same server are
		/// equal whatever their logins.
		/// </summary>
		public static bool IsEqual(DocConnectionInfo dbInfo1, DocConnectionInfo dbInfo2, bool onlyForReconnect)
		{
			switch (dbInfo1.Type)
			{
				case SourceType.DbEngine:
				case SourceType.SQLServerPackage:
					if (dbInfo1.ServerName == dbInfo2.ServerName && dbInfo1.TrustedConnection == dbInfo2.TrustedConnection)
					{
						return dbInfo1.TrustedConnection || (dbInfo1.Login == dbInfo2.Login && dbInfo1.Password == dbInfo2.Password && (onlyForReconnect || dbInfo1.StoreEncryptedPassword == dbInfo2.StoreEncryptedPassword));
					}

					return false;
				case SourceType.Package:
					return dbInfo1.PackagePath == dbInfo2.PackagePath && dbInfo1.Password == dbInfo2.Password && (onlyForReconnect || dbInfo1.StoreEncryptedPassword == dbInfo2.StoreEncryptedPassword);
				case SourceType.SSIS:
					return dbInfo1.ServerName == dbInfo2.ServerName && dbInfo1.SsisVersion == dbInfo2.SsisVersion;
			}

			return true;
		}

		public bool IsEqual(DocConnectionInfo dbInfo, bool onlyForReconnect)
		{
			return IsEqual(this, dbInfo, onlyForReconnect);
		}

		private static string EncodeConn(string str)
		{
			var sb = new StringBuilder(str);
			sb.Replace("\"", "\"\"");
			return sb.ToString();
		}
	}
}
