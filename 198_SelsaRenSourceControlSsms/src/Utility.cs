/*
 * Static helpers for an SSMS source control add-in that hold shared state and compare a database
 * with its working folders. CompareObjectsForCommitPage first fills the exclusion lists. It then
 * runs one of two comparisons: the shared model compares the database with the source control
 * folder, and the dedicated model compares the database, the LastChanges folder and the source
 * control folder. Either way, relative file paths are sorted into the category lists of a
 * DatabaseMappingInfo. FillCommitPageDatasource later turns those lists into CommitPageObject
 * rows, rebuilding type, schema and name from each path through ReturnSchemaTypeAndNameFromPath
 * and GetSqlObjType. Other members handle logon retries, Object Explorer traversal, tool window
 * creation, read-only file writes and the connection cache, all through static fields shared by
 * every caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.Common.Db;
using SelsaRen.Common.SC;
using SelsaRen.Common.SC.Events;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.UI.Core;
using SelsaRen.Common.UI;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControl.Ssms.Initializer;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.Options;
using SelsaRen.SourceControlTool.Options.Internal;
using SelsaRen.SourceControlTool.Utility;
using SelsaRen.SourceControlUI;
using SelsaRen.SourceControlUI.UI.Controls;
using SelsaRen.SourceControlUI.UI.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SelsaRen.Common.ScriptMetadata;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Metadata;
using EnvDTE;
using EnvDTE80;
using GuiStrings = SelsaRen.SourceControl.Ssms.Properties.GuiStrings;
using Resource = SelsaRen.SourceControl.Ssms.Properties.Resource;
using ScResource = SelsaRen.Common.SC.Properties.Resource;

namespace SelsaRen.SourceControl.Ssms
{
	/// <summary>
	/// Utility class
	/// </summary>
	internal static class Utility
	{
		#region Fields

		/// <summary>
		/// Compile-time constant, so code that uses it embeds the value at compile time.
		/// </summary>
		internal const string addin_name = "SelsaRen Source Control";
		/// <summary>
		/// Starts as DoNothing and is read and written only through ScOperation, without locking.
		/// </summary>
		private static MappedAction s_scOperation = MappedAction.DoNothing;
		/// <summary>
		/// Contains a cached set of recently mapped objects. It is used as storage for detecting if the date has been modified by a user.
		/// </summary>
		public static Dictionary<string, int> RecentlyMappedObjects = new Dictionary<string, int>();
		/// <summary>
		/// Lock held by OpenControl while it creates a tool window, so two calls never build
		/// windows at the same time through that method.
		/// </summary>
		private static readonly object s_padLock = new object();
		/// <summary>
		/// Backing list for SelectedObjects; the setter swaps the whole list reference rather than
		/// copying items into it.
		/// </summary>
		private static List<IMappedObject> s_selectedObjects = new List<IMappedObject>();
		/// <summary>
		/// Keys are NamedObject instances whose Server and Database are read, and values are
		/// NativeSCControl connections, as DisposeCurrentSCCache expects when it looks up and
		/// removes an entry.
		/// </summary>
		private static Hashtable s_scConnectionsCache = new Hashtable();
		/// <summary>
		/// The three exclusion lists stay null until FillListsOfExcludedItems runs.
		/// IsObjectExcluded dereferences them, so it may only be called after a comparison has
		/// filled them.
		/// </summary>
		private static List<SqlObjClass> s_listOfExcludedTypes;
		private static List<String> s_listOfExcludedSchemas;
		private static List<String> s_listOfExcludedObjects;
		/// <summary>
		/// Set to true by either comparison when an object has no computable path. Reset at the
		/// start of each CompareObjectsForCommitPage.
		/// </summary>
		private static bool s_errorsComparingObjects;
		#endregion

		#region Properties

		/// <summary>
		/// Gets/sets a flag if the add-in is performing a native source control operation
		/// </summary>
		public static MappedAction ScOperation
		{
			get
			{
				return s_scOperation;
			}
			set
			{
				s_scOperation = value;
			}
		}

		/// <summary>
		/// Gets/sets current selected objects
		/// </summary>
		public static List<IMappedObject> SelectedObjects
		{
			get
			{
				return s_selectedObjects;
			}
			set
			{
				s_selectedObjects = value;
			}
		}

		/// <summary>
		/// Gets/sets a flag if the commit page is currently inside ProcessCheckedObjectsAsync.
		/// If this flag is set, any HBA related calls need to be disabled because it interferes with insert scripts thread
		/// </summary>
		public static bool IsProcessingCheckedObjects { get; set; }

		/// <summary>
		/// Gets/sets custom cache for SQL owner/last date modified objects
		/// </summary>
		public static MonitorObjects.CacheWrapper CacheCore { get; set; }


		/// <summary>
		/// Gets/sets instance counter of the connections active in VER
		/// </summary>
		public static Hashtable SCConnectionsCache
		{
			get
			{
				return s_scConnectionsCache;
			}
			set
			{
				s_scConnectionsCache = value;
			}
		}

		/// <summary>
		/// Gets error state while comparing objects
		/// </summary>
		public static bool ErrorsComparingObjects
		{
			get
			{
				return s_errorsComparingObjects;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Displays exception reporter with custom log file
		/// </summary>
		/// <param name="ex">Exception to report</param>
		public static void DisplayExceptionReporter(Exception ex)
		{
			//Global error handler does not have DTE version, so we have to extract it directly
			string exParent = "Microsoft SQL Server Management Studio " + Application.ProductVersion;
			string serverCollation = string.Empty;

			try
			{
				serverCollation = string.Empty;

				if (!String.IsNullOrEmpty(serverCollation))
					serverCollation = SqlCommon.GetCollationInfo(new SqlConnection(serverCollation));
			}
			catch (Exception scl)
			{
				LogHelper.LogException("Error obtaining server collation information for exception reporter; ", scl);
			}

			// When collation text is present, it is appended after a blank line so it appears as a
			// separate block under the product line.
			exParent = exParent +
					   (String.IsNullOrEmpty(serverCollation)
							? String.Empty
							: Environment.NewLine + Environment.NewLine + serverCollation);

			// The exception is written to the log before the reporter dialog opens, so the log
			// holds it even if the dialog throws.
			LogHelper.LogException("Reported Exception;", ex);
			ErrorHandlingSupport.DisplayException(ex, false, string.Empty, exParent);
		}

		/// <summary>
		/// Returns true when the failure is not about credentials, or when the user cancels the
		/// logon form. A non-credential failure is logged and treated like a database without
		/// source control mappings. Returns false after CallLogonForm has written credentials back
		/// into connInfo.
		/// </summary>
		public static bool OnLoginFailedEventHandler(Exception ex, ScConnectionInfo connInfo, string username, string password)
		{
			if (SourceControlExtHelper.SCErrorIsCausedByInvalidCredentials(ex))
			{
				if (CallLogonForm(ex, connInfo, username, password))
				{
					return true;
				}
			}
			else
			{
				LogHelper.LogException("(Native.cs): Error opening Native SC driver; ", ex);
				return true; //Attempting to load database with SC connection who doesn't have SC mappings and/or driver (e.g. master)
			}

			return false;
		}

		/// <summary>
		/// Called only when external driver operation was invoked from Wizard
		/// </summary>
		/// <param name="scinfo">Active instance</param>
		public static void SavePasswordForSccInfo(ScConnectionInfo scinfo, string password, string oldUserName)
		{
			// Finds the first recent wizard connection with the same server and repository whose
			// user name equals oldUserName and whose password differs. It copies the new password
			// and user name onto that entry. Matching on the old user name lets an entry be
			// updated even when the login name changed. Nothing happens when the list is null or
			// no entry matches, and exceptions are logged and swallowed.
			try
			{
				//Update cached password if user has entered a new one
				SourceControlOptions opts = ApplicationOptions.Instance.Internal.SourceControlInternal;
				if (opts.RecentWizardConnections != null)
				{
					foreach (ScConnectionInfo sinfo in opts.RecentWizardConnections)
					{
						if ((StringUtility.Compare(sinfo.Server, scinfo.Server, true) == 0) && 
							(StringUtility.Compare(sinfo.UserName, oldUserName, true) == 0) && 
							(StringUtility.Compare(sinfo.Repository, scinfo.Repository, true) == 0) && 
							(StringUtility.Compare(sinfo.Password, scinfo.Password, true) != 0))
						{
							sinfo.Password = scinfo.Password;
							sinfo.UserName = scinfo.UserName;
							break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				LogHelper.LogException("(Start.cs) SavePasswordForSCCInfo(): ", ex);
			}
		}

		/// <summary>
		/// Gets all objects represented as MappedObject
		/// </summary>
		/// <param name="parent">parent</param>
		/// <param name="lst">Result parameter</param>
		public static void GetObjects(INavigableItem parent, List<IMappedObject> lst)
		{
			// Depth-first walk of an Object Explorer subtree that appends each node carrying a
			// non-zero object type to lst. The list accumulates across recursive calls, so the
			// caller supplies and owns it. A null child list ends that branch, and children
			// without an INodeInformation service are skipped.
			IList<INavigableItem> children = parent.GetChildren();
			if (children == null)
			{
				return;
			}

			foreach (INavigableItem child in children)
			{
				var node = GetService<INodeInformation>(child);
				if (node != null)
				{
					SsmsNodeContext context = new SsmsNodeContext(node);
					// A non-zero ObjectType marks a database object, which is collected but not
					// descended into.
					if (context.ObjectType != 0)
					{
						lst.Add(context);
					}
					else if (context.NodeType == "Folder" && context.IsSystemObjectsFolder) { }
					else
					{
						// Other folders, except the system objects folder, are descended into only
						// when they can contain object types or group objects. Leaf nodes are
						// never expanded, so unrelated branches are not walked.
						SqlObjClass[] types = context.GetContainedTypes();
						if (types.Length > 0 || context.IsObjectGroupFolder)
						{
							if (!child.IsLeaf)
								GetObjects(child, lst);
						}
					}
				}
			}
		}

		/// <summary>
		/// Compares schema/data objects locally to determine which objects are suitable for insert and are object difference
		/// </summary>
		/// <param name="cp">Action Center form</param>
		/// <param name="ct">Cancel token</param>
		public static void CompareObjectsForCommitPage(ActionCenter cp, CancellationToken ct)
		{
			// Reset first so the flag reflects only this comparison run.
			s_errorsComparingObjects = false;

			DatabaseMappingInfo dmi = (DatabaseMappingInfo)cp.Dmi;

			// Must run before either comparison, because IsObjectExcluded reads the static lists
			// that this call fills from the current mapping's filters.
			FillListsOfExcludedItems(dmi);

			// The shared model compares the database straight with the source control folder.
			// Every other model goes through the three-way comparison that includes the
			// LastChanges folder.
			if (dmi.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.Shared)
				CompareObjectsForCommitPageShared(cp, ct);
			else
				CompareObjectsForCommitPageDedicated(cp, ct);
		}

		/// <summary>
		/// Deletes obsolete files from LastChanges folder
		/// </summary>
		/// <param name="dmi">DatabaseMappingInfo</param>
		public static void DeleteObsoleteLastChangesFiles(DatabaseMappingInfo dmi)
		{
			// Paths in the list are relative to LastChangesPath, and missing files are skipped.
			// One try wraps the whole loop, so the first failing delete is logged and the
			// remaining files stay in place.
			try
			{
				foreach (var fileForDeletion in dmi.FilesForDeletionFromLastChanges)
				{
					var lastChangesFilePath = dmi.LastChangesPath + "\\" + fileForDeletion;
					if (File.Exists(lastChangesFilePath))
					{
						File.Delete(lastChangesFilePath);
					}
				}
			}
			catch (Exception ex)
			{
				LogHelper.LogException("Unable to delete file from LastChanges folder.", ex);
			}
		}

		/// <summary>
		/// Adds files that are the same in Source Control and LastChanges folder to LastChanges folder
		/// </summary>
		/// <param name="dmi">DatabaseMappingInfo</param>
		public static void AddSameFilesToLastChangesFolder(DatabaseMappingInfo dmi)
		{
			// Copies each file that matched the database from the source control folder into
			// LastChanges under the same relative path, creating folders as needed. Existing
			// LastChanges files are never overwritten. As with deletion, the first failure stops
			// the rest of the loop.
			try
			{
				foreach (var file in dmi.FilesForAddingToLastChanges)
				{
					var sourceControlFilePath = dmi.SourceControlPath + "\\" + file;
					var lastChangesFilePath = dmi.LastChangesPath + "\\" + file;
					var lastChangesFolderPath = System.IO.Path.GetDirectoryName(lastChangesFilePath);

					if (!Directory.Exists(lastChangesFolderPath))
					{
						Directory.CreateDirectory(lastChangesFolderPath);
					}

					if (!File.Exists(lastChangesFilePath))
					{
						System.IO.File.Copy(sourceControlFilePath, lastChangesFilePath);
					}
				}
			}
			catch (Exception ex)
			{
				LogHelper.LogException("Unable to copy file from SourceControl to LastChanges folder.", ex);
			}
		}

		/// <summary>
		/// Creates CommitPageObject
		/// </summary>
		/// <param name="path">relative path of the file</param>
		/// <param name="changeType">type of change</param>
		/// <param name="markForProcessing">mark objects on Action Center as checked (true) or not checked (false)</param>
		/// <param name="databaseModel">type of the database that is in this pair database-source control folder</param>
		/// <param name="sourceControlPath">the absolute path to the source control folder of this pair </param>
		/// <returns>CommitPageObject or null in case it's a file with .?_ or .?s</returns>
		public static CommitPageObject CreateCommitPageObject(string path, DedicatedModelChangeType changeType, bool markForProcessing, DatabaseModel databaseModel, string sourceControlPath)
		{
			// Example: Tables\dbo.Orders.sql parses to type Table, schema dbo and name Orders,
			// giving a Table row. Any path containing StaticData gets type StaticData and is
			// flagged as having an insert script. An unparsable path yields null, and callers drop
			// it.
			try
			{
				string name;
				string schema;
				string type;
				ReturnSchemaTypeAndNameFromPath(path, out type, out schema, out name);

				if ((name != null) && (schema != null) && (type != null))
				{
					bool hasInsertScript = (type == "StaticData");

					// Rows belong to the shared model when databaseModel is Shared; GetSqlObjType
					// turns the parsed folder text into the object class.
					return new CommitPageObject(markForProcessing, path, name, schema, GetSqlObjType(type), changeType, databaseModel == DatabaseModel.Shared, hasInsertScript);
				}

				return null;
			}
			catch (Exception ex)
			{
				LogHelper.LogException("Error in CreatCommitPageObject.", ex);
				return null;
			}
		}

		/// <summary>
		/// Gets type, schema and name from path
		/// </summary>
		/// <param name="path">path</param>
		/// <param name="type">type</param>
		/// <param name="schema">schema</param>
		/// <param name="name">name</param>
		public static void ReturnSchemaTypeAndNameFromPath(string path, out string type, out string schema, out string name)
		{
			// Parses a relative path of the form Folder\schema.name.ext. Any exception is caught
			// and all three outputs are set to null, which is how callers detect an unparsable
			// path. One example is a path with no backslash, which gives Substring a negative
			// length.
			try
			{
				// Normalizing to backslashes lets paths written with either separator use the same
				// index arithmetic.
				path = path.Replace("/", "\\");

				// remove backslash on beginning if exists
				if (path.StartsWith("\\"))
				{
					path = path.Substring(path.IndexOf("\\") + 1);
				}

				// Worked example for Tables\dbo.Orders.sql: the first backslash is at 6, the first
				// dot at 10 and the last dot at 17.
				int indexFirstBackslash = path.IndexOf("\\");
				int indexFirstDot = path.IndexOf(".");
				int indexLastDot = path.LastIndexOf(".");

				if (path.Contains("StaticData"))
				{
					type = "StaticData";
				}
				else
				{
					// Dropping the folder's last character turns the plural folder name into the
					// type text. Tables gives Table, and Assemblies gives Assemblie, which is why
					// GetSqlObjType accepts that spelling.
					type = path.Substring(0, indexFirstBackslash - 1);
				}

				// For services and message types the name runs from the backslash to the last dot,
				// so inner dots are kept, and each ampersand becomes a slash. Example:
				// Services\a&b.sql gives type Service, an empty schema and name a/b.
				if (type.Equals("Service") || (type.Equals("MessageType")))
				{
					schema = string.Empty;
					name = path.Substring(indexFirstBackslash + 1, indexLastDot - indexFirstBackslash - 1);

					name = name.Replace("&&", "//");
					name = name.Replace("&", "/");

					return;
				}

				// A single dot means the file name has no schema part. Schemas\dbo.sql gives an
				// empty schema and name dbo.
				if (indexFirstDot == indexLastDot)
				{
					schema = string.Empty;
					name = path.Substring(indexFirstBackslash + 1, indexFirstDot - indexFirstBackslash - 1);
				}
				else if (path.Contains("StaticData"))
				{
					// Example: StaticData\dbo.Orders.sql gives the text dbo before the first dot.
					// It has no inner backslash, so IndexOf returns -1 and Substring(0) keeps it
					// whole as the schema. The name is everything after the first dot with .sql
					// cut off, which is Orders.
					var nameSchema = path.Substring(indexFirstBackslash + 1, indexFirstDot - indexFirstBackslash - 1);
					int indexBackSlash = nameSchema.IndexOf("\\");
					schema = nameSchema.Substring(indexBackSlash + 1);
					name = path.Substring(indexFirstDot + 1);
					int indexSql = name.IndexOf(".sql");
					if (indexSql > 0)
					{
						name = name.Remove(indexSql);
					}
				}
				else
				{
					// Using the example indexes, the schema is Substring(7, 3) = dbo and the name
					// is Substring(11, 6) = Orders. A name containing dots keeps them because it
					// runs to the last dot.
					schema = path.Substring(indexFirstBackslash + 1, indexFirstDot - indexFirstBackslash - 1);
					name = path.Substring(indexFirstDot + 1, indexLastDot - indexFirstDot - 1);
				}
			}
			catch (Exception ex)
			{
				LogHelper.LogException("Error in ReturnSchemaTypeAndNameFromPath.", ex);
				
				type = null;
				schema = null;
				name = null;
			}
		}

		/// <summary>
		/// Converts string to sql object
		/// </summary>
		/// <param name="objType">Object type as string</param>
		/// <returns>Object Type as integer value</returns>
		public static SqlObjClass GetSqlObjType(string objType)
		{
			// Returns Unknown for any text not listed. Matching ignores case and surrounding
			// spaces, but a null objType throws.
			SqlObjClass t = SqlObjClass.Unknown;

			// Both application role spellings are first rewritten to a single key so they reach
			// AppRole, while the plain text role still maps to DbRole.
			if (objType.Equals("applicationrole", StringComparison.OrdinalIgnoreCase) || objType.Equals("approle", StringComparison.OrdinalIgnoreCase))
				objType = "uniuqeapprole";

			switch (objType.ToLower().Trim())
			{
				case "uniuqeapprole":
					t = SqlObjClass.AppRole;
					break;
				// Matches the text produced by dropping the last character of the Assemblies
				// folder name.
				case "assemblie":
					t = SqlObjClass.Assembly;
					break;
				case "asymmetrickey":
					t = SqlObjClass.AsymmetricKey;
					break;
				case "certificate":
					t = SqlObjClass.Certificate;
					break;
				case "contract":
					t = SqlObjClass.Contract;
					break;
				case "credential":
					t = SqlObjClass.Credential;
					break;
				// Both datatype and type map to Type. The reverse overload emits DATATYPE for this
				// class.
				case "datatype":
				case "type":
					t = SqlObjClass.Type;
					break;
				case "trigger":
					t = SqlObjClass.Trigger;
					break;
				case "ddltrigger":
					t = SqlObjClass.DdlTrigger;
					break;
				case "default":
					t = SqlObjClass.Default;
					break;
				case "eventnotification":
					t = SqlObjClass.EventNotification;
					break;
				case "fulltextcatalog":
					t = SqlObjClass.FullTextCatalog;
					break;
				case "fulltextstoplist":
					t = SqlObjClass.FulltextStoplist;
					break;
				case "function":
					t = SqlObjClass.Function;
					break;
				case "messagetype":
					t = SqlObjClass.MessageType;
					break;
				case "partitionfunction":
					t = SqlObjClass.PartitionFunction;
					break;
				case "partitionscheme":
					t = SqlObjClass.PartitionScheme;
					break;
				case "procedure":
					t = SqlObjClass.DbProcedure;
					break;
				case "queue":
					t = SqlObjClass.Queue;
					break;
				case "remoteservicebinding":
					t = SqlObjClass.RemoteServiceBinding;
					break;
				case "role":
					t = SqlObjClass.DbRole;
					break;
				case "route":
					t = SqlObjClass.Route;
					break;
				case "rule":
					t = SqlObjClass.Rule;
					break;
				case "schema":
					t = SqlObjClass.DbSchema;
					break;
				case "searchpropertylist":
					t = SqlObjClass.SearchpropertyList;
					break;
				case "sequence":
					t = SqlObjClass.Sequence;
					break;
				case "service":
					t = SqlObjClass.Service;
					break;
				case "symmetrickey":
					t = SqlObjClass.SymmetricKey;
					break;
				case "synonym":
					t = SqlObjClass.Synonym;
					break;
				case "table":
					t = SqlObjClass.Table;
					break;
				case "user":
					t = SqlObjClass.DbUser;
					break;
				case "view":
					t = SqlObjClass.View;
					break;
				case "xmlschemacollection":
					t = SqlObjClass.XmlSchemaCollection;
					break;
				// Only this overload knows staticdata; the reverse overload returns an empty
				// string for StaticData.
				case "staticdata":
					t = SqlObjClass.StaticData;
					break;
			}

			return t;
		}

		/// <summary>
		/// Converts sql object to string
		/// </summary>
		/// <param name="objType">SqlObjClass</param>
		/// <returns>Type of an object as string</returns>
		public static String GetSqlObjType(SqlObjClass objType)
		{
			// Reverse of the string overload, returning the uppercase form of the same key words.
			// For example, DbProcedure gives PROCEDURE and AppRole gives APPLICATIONROLE.
			// StaticData, Unknown and any other unlisted value give an empty string.
			string objectType;

			switch (objType)
			{
				case SqlObjClass.AppRole:
					objectType = "applicationrole".ToUpper(CultureInfo.CurrentUICulture);
					break;
				case SqlObjClass.Assembly:
					objectType = "assemblie".ToUpper(CultureInfo.CurrentUICulture);
					break;
				case SqlObjClass.AsymmetricKey:
					objectType = "asymmetrickey".ToUpper(CultureInfo.CurrentUICulture);
					break;
				case SqlObjClass.Certificate:
					objectType = "certificate".ToUpper(CultureInfo.CurrentUICulture);
					break;
				case SqlObjClass.Contract:
					objectType = "contract".ToUpper(CultureInfo.CurrentUICulture);
					break;
				case SqlObjClass.Type:
					objectType = "datatype".ToUpper(CultureInfo.CurrentUICulture);
					break;
				case SqlObjClass.Trigger:
					objectType = "trigger".ToUpper(CultureInfo.CurrentUICulture);
					break;
				case SqlObjClass.DdlTrigger:
					objectType = "ddltrigger".ToUpper(CultureInfo.CurrentUICulture);
					break;
				case SqlObjClass.Default:
					objectType = "default".ToUpper(CultureInfo.CurrentUICulture);
					break;
				case SqlObjClass.EventNotification:
					objectType = "eventnotification".ToUpper(CultureInfo.CurrentUICulture);
					break;
				case SqlObjClass.FullTextCatalog:
					objectType = "fulltextcatalog".ToUpper(CultureInfo.CurrentUICulture);
					break;
				case SqlObjClass.FulltextStoplist:
					objectType = "fulltextstoplist".ToUpper(CultureInfo.CurrentUICulture);
					break;
				case SqlObjClass.Function:
					objectType = "function".ToUpper(CultureInfo.CurrentUICulture);
					break;
				case SqlObjClass.MessageType:
					objectType = "messagetype".ToUpper(CultureInfo.CurrentUICulture);
					break;
				case SqlObjClass.PartitionFunction:
					objectType = "partitionfunction".ToUpper(CultureInfo.CurrentUICulture);
					break;
				case SqlObjClass.PartitionScheme:
					objectType = "partitionscheme".ToUpper(CultureInfo.CurrentUICulture);
					break;
				case SqlObjClass.DbProcedure:
					objectType = "procedure".ToUpper(CultureInfo.CurrentUICulture);
					break;
				case SqlObjClass.Queue:
					objectType = "queue".ToUpper(CultureInfo.CurrentUICulture);
					break;
				case SqlObjClass.RemoteServiceBinding:
					objectType = "remoteservicebinding".ToUpper(CultureInfo.CurrentUICulture);
					break;
				case SqlObjClass.DbRole:
					objectType = "role".ToUpper(CultureInfo.CurrentUICulture);
					break;
				case SqlObjClass.Route:
					objectType = "route".ToUpper(CultureInfo.CurrentUICulture);
					break;
				case SqlObjClass.Rule:
					objectType = "rule".ToUpper(CultureInfo.CurrentUICulture);
					break;
				case SqlObjClass.DbSchema:
					objectType = "schema".ToUpper(CultureInfo.CurrentUICulture);
					break;
				case SqlObjClass.SearchpropertyList:
					objectType = "searchpropertylist".ToUpper(CultureInfo.CurrentUICulture);
					break;
				case SqlObjClass.Sequence:
					objectType = "sequence".ToUpper(CultureInfo.CurrentUICulture);
					break;
				case SqlObjClass.Service:
					objectType = "service".ToUpper(CultureInfo.CurrentUICulture);
					break;
				case SqlObjClass.SymmetricKey:
					objectType = "symmetrickey".ToUpper(CultureInfo.CurrentUICulture);
					break;
				case SqlObjClass.Synonym:
					objectType = "synonym".ToUpper(CultureInfo.CurrentUICulture);
					break;
				case SqlObjClass.Table:
					objectType = "table".ToUpper(CultureInfo.CurrentUICulture);
					break;
				case SqlObjClass.DbUser:
					objectType = "user".ToUpper(CultureInfo.CurrentUICulture);
					break;
				case SqlObjClass.View:
					objectType = "view".ToUpper(CultureInfo.CurrentUICulture);
					break;
				case SqlObjClass.XmlSchemaCollection:
					objectType = "xmlschemacollection".ToUpper(CultureInfo.CurrentUICulture);
					break;
				default:
					objectType = string.Empty;
					break;
			}
			return objectType;
		}

		/// <summary>
		/// Clear comparison results
		/// </summary>
		/// <param name="dmi">Mapping Info to refresh</param>
		public static void ClearComparisonResults(DatabaseMappingInfo dmi)
		{
			// Empties all thirteen result lists in place, so the list objects themselves stay the
			// same. Both comparisons call this first, so results never accumulate across runs. A
			// null dmi is ignored.
			if (dmi != null)
			{
				dmi.ChangedFilesDatabaseLastChanges.Clear();
				dmi.ChangedFilesLastChangesSourceControl.Clear();
				dmi.ConflictedFiles.Clear();
				dmi.OnlyInDatabaseDatabaseLastChanges.Clear();
				dmi.OnlyInDatabaseDatabaseSourceControl.Clear();
				dmi.OnlyInLastChangesDatabaseLastChanges.Clear();
				dmi.OnlyInLastChangesLastChangesSourceControl.Clear();
				dmi.OnlyInSourceControlDatabaseSourceControl.Clear();
				dmi.OnlyInSourceControlLastChangesSourceControl.Clear();
				dmi.DifferentFilesDatabaseSourceControl.Clear();
				dmi.FilesForDeletionFromLastChanges.Clear();
				dmi.FilesForAddingToLastChanges.Clear();
				dmi.CommitPageDatasource.Clear();
			}
		}

		/// <summary>
		/// Fills Datasource for Commit Page
		/// </summary>
		/// <param name="markAsChecked">mark objects on Action Center as checked or not checked</param>
		/// <param name="dmi">Mapping info to refresh</param>
		public static void FillCommitPageDatasource(bool markAsChecked, DatabaseMappingInfo dmi)
		{
			// Rebuilds the rows from scratch in a fixed category order, and each path-based
			// category carries its own change type. Database-only objects are built straight from
			// their ObjectMappingInfo with change type None and keep their HasInsertScript flag.
			if (dmi != null)
			{
				// A new list replaces the old one, so anything still holding the previous list
				// keeps the old rows.
				dmi.CommitPageDatasource = new List<CommitPageObject>();

				foreach (ObjectMappingInfo omi in dmi.OnlyInDatabaseDatabaseSourceControl)
				{
					CommitPageObject cpo = new CommitPageObject(markAsChecked, omi.RelativePath, omi.ObjectName,
																omi.Schema, omi.ObjectType, DedicatedModelChangeType.None, dmi.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.Shared, omi.HasInsertScript);
					dmi.CommitPageDatasource.Add(cpo);
				}

				// Path-based categories are parsed back into type, schema and name. An unparsable
				// path gives null, DetermineType passes null through, and the row is skipped.
				foreach (string path in dmi.OnlyInSourceControlDatabaseSourceControl)
				{
					CommitPageObject cpo = CreateCommitPageObject(path, DedicatedModelChangeType.ExtraFileDatabaseSourceControl, markAsChecked, dmi.DatabaseSCConnectionInfo.DatabaseModel, dmi.SourceControlPath);

					// Role rows are checked against the source control file for an application
					// role definition, and the row is replaced when one is found.
					cpo = DetermineType(cpo, path, dmi);

					if (cpo != null)
					{
						dmi.CommitPageDatasource.Add(cpo);
					}
				}

				foreach (string path in dmi.DifferentFilesDatabaseSourceControl)
				{
					CommitPageObject cpo = CreateCommitPageObject(path, DedicatedModelChangeType.DifferenceDatabaseSourceControl, markAsChecked,
																  dmi.DatabaseSCConnectionInfo.DatabaseModel, dmi.SourceControlPath);

					cpo = DetermineType(cpo, path, dmi);

					if (cpo != null)
					{
						dmi.CommitPageDatasource.Add(cpo);
					}
				}

				foreach (string path in dmi.OnlyInDatabaseDatabaseLastChanges)
				{
					CommitPageObject cpo = CreateCommitPageObject(path, DedicatedModelChangeType.None, markAsChecked, dmi.DatabaseSCConnectionInfo.DatabaseModel, dmi.SourceControlPath);

					cpo = DetermineType(cpo, path, dmi);

					if (cpo != null)
					{
						dmi.CommitPageDatasource.Add(cpo);
					}
				}

				foreach (string path in dmi.OnlyInLastChangesDatabaseLastChanges)
				{
					CommitPageObject cpo = CreateCommitPageObject(path, DedicatedModelChangeType.ExtraFileNoLastUpdateCommit, markAsChecked, dmi.DatabaseSCConnectionInfo.DatabaseModel, dmi.SourceControlPath);

					cpo = DetermineType(cpo, path, dmi);

					if (cpo != null)
					{
						dmi.CommitPageDatasource.Add(cpo);
					}
				}

				foreach (string path in dmi.OnlyInSourceControlLastChangesSourceControl)
				{
					CommitPageObject cpo = CreateCommitPageObject(path, DedicatedModelChangeType.ExtraFileDatabaseSourceControl, markAsChecked, dmi.DatabaseSCConnectionInfo.DatabaseModel, dmi.SourceControlPath);

					cpo = DetermineType(cpo, path, dmi);

					if (cpo != null)
					{
						dmi.CommitPageDatasource.Add(cpo);
					}
				}

				foreach (string path in dmi.OnlyInLastChangesLastChangesSourceControl)
				{
					CommitPageObject cpo = CreateCommitPageObject(path, DedicatedModelChangeType.LastUpdateIsObsolete, markAsChecked, dmi.DatabaseSCConnectionInfo.DatabaseModel, dmi.SourceControlPath);

					cpo = DetermineType(cpo, path, dmi);

					if (cpo != null)
					{
						dmi.CommitPageDatasource.Add(cpo);
					}
				}

				foreach (string path in dmi.ChangedFilesDatabaseLastChanges)
				{
					CommitPageObject cpo = CreateCommitPageObject(path, DedicatedModelChangeType.DifferenceNoLastUpdateCommit, markAsChecked, dmi.DatabaseSCConnectionInfo.DatabaseModel, dmi.SourceControlPath);

					cpo = DetermineType(cpo, path, dmi);

					if (cpo != null)
					{
						dmi.CommitPageDatasource.Add(cpo);
					}
				}

				foreach (string path in dmi.ChangedFilesLastChangesSourceControl)
				{
					CommitPageObject cpo = CreateCommitPageObject(path, DedicatedModelChangeType.DifferenceLastUpdateSourceControl, markAsChecked, dmi.DatabaseSCConnectionInfo.DatabaseModel, dmi.SourceControlPath);

					cpo = DetermineType(cpo, path, dmi);

					if (cpo != null)
					{
						dmi.CommitPageDatasource.Add(cpo);
					}
				}

				// Conflicts are paths that changed both between the database and LastChanges and
				// between LastChanges and source control, as the dedicated comparison collects
				// them.
				foreach (string path in dmi.ConflictedFiles)
				{
					CommitPageObject cpo = CreateCommitPageObject(path, DedicatedModelChangeType.Conflict, markAsChecked, dmi.DatabaseSCConnectionInfo.DatabaseModel, dmi.SourceControlPath);

					cpo = DetermineType(cpo, path, dmi);

					if (cpo != null)
					{
						dmi.CommitPageDatasource.Add(cpo);
					}
				}
			}
		}

		/// <summary>
		/// Refreshes connection information for database mapping item
		/// </summary>
		/// <param name="args">DmiEventArgs</param>
		/// <param name="sender">Database mapping item</param>
		public static void SetDbMapItemWithNewValus(SourceControlOptionsInternal.DmiEventArgs args, object sender)
		{
			// Looks up the mapping for the server and database named in args; nothing happens when
			// none is registered. sender becomes the type-to-file map only when it is a
			// DbTypeToFileNameMap; otherwise null is passed on.
			var dmi = WrapperContainer.GetDatabaseMapping(args.ServerName, args.DatabaseName);
			if (dmi != null)
			{
				//Get fresh connection info from VER
				ScConnectionInfoEx ci = new ScConnectionInfoEx(dmi.DatabaseSCConnectionInfo, sender as DbTypeToFileNameMap);

				//Update change to cache and settings
				dmi.ScConnectionInfo = ci;
				// Pushes the helper's connection set into the application options after the
				// mapping has taken the new connection info.
				ApplicationOptions.Instance.ScConnections = SourceControlExtHelper.ScConnections;
			}
		}

		/// <summary>
		/// Gets script for external change
		/// </summary>
		/// <param name="cpo">Commit page object</param>
		/// <param name="dmi">Database mapping info</param>
		/// <param name="oom">If script is too large out of memory exception would be thrown</param>
		/// <returns>Schema or data script, depends of object type</returns>
		public static string GetLocalSCScriptForObject(CommitPageObject cpo, DatabaseMappingInfo dmi, out bool oom)
		{
			// Reads the object's file under SourceControlPath line by line. AppendLine rewrites
			// every line ending as Environment.NewLine and adds one after the last line even when
			// the file had none. On OutOfMemoryException, oom is set to true and null is returned.
			// Any other failure, such as a missing file, also returns null with oom left false.
			oom = false;

			try
			{
				using (Stream readFileStream = new FileStream(dmi.SourceControlPath + "\\" + cpo.ObjectPath, FileMode.Open, FileAccess.Read))
				{
					using (StreamReader streamReader = new StreamReader(readFileStream))
					{
						StringBuilder sb = new StringBuilder();
						while (streamReader.Peek() >= 0)
						{
							sb.AppendLine(streamReader.ReadLine());
						}
						streamReader.Dispose();

						return sb.ToString();
					}
				}
			}
			catch (OutOfMemoryException outOfMemoryException)
			{
				LogHelper.LogException("Error in Utility :: GLSCSFO: " + cpo.Name, outOfMemoryException);
				oom = true;
			}
			catch (Exception ex)
			{
				LogHelper.LogException("Error in GLSCSFO", ex);
			}

			return null;
		}

		/// <summary>
		/// Returns true when the source control type text contains Git or Mercurial, matched
		/// case-sensitively. A null dmi gives false.
		/// </summary>
		public static bool IsCurrentSCSystemDistributed(DatabaseMappingInfo dmi)
		{
			if (dmi == null) return false;

			String currentSourceControlType = dmi.ScConnectionInfo.ScConnectionInfo.SourceControlType;

			if (currentSourceControlType.Contains("Git") || currentSourceControlType.Contains("Mercurial"))
				return true;

			return false;
		}

		/// <summary>
		/// Creates only create/alter object in case of GO preatyfication by extension
		/// </summary>
		/// <param name="sql">Script to process</param>
		/// <returns>sql</returns>
		public static string ExtractCreateObjectFromScript(string sql)
		{
			// Lines holding only GO, in any case, become a NUL character so the script can be
			// split into batches. A GO on the very first line has no preceding newline, so it is
			// not treated as a separator.
			string goPattern = "\\r?\\n\\s*go\\s*\\r?\\n+";

			sql = Regex.Replace(sql, goPattern, new string('\0', 1), RegexOptions.IgnoreCase);

			string[] batches = sql.Split('\0');
			// \s* allows zero whitespace, and the pattern may match anywhere in a batch, including
			// inside comments or other text.
			string objectDefinitionPattern =
				"(create|alter)\\s*(table|procedure|proc|view|index|function|trigger|synonym)";

			// Returns the first matching batch. Example: SET ANSI_NULLS ON, GO, CREATE PROCEDURE p
			// AS SELECT 1 and GO on separate lines split into SET ANSI_NULLS ON, CREATE PROCEDURE
			// p AS SELECT 1 and an empty batch, and the second is returned.
			foreach (string batch in batches)
			{
				if (Regex.IsMatch(batch, objectDefinitionPattern, RegexOptions.IgnoreCase))
				{
					return batch;
				}
			}

			return sql;
		}

		/// <summary>
		/// Writes file to given file location
		/// </summary>
		/// <param name="fileLoc">Location of file</param>
		/// <param name="fileContent">Content of file</param>
		public static void WriteFileToStream(string fileLoc, string fileContent)
		{
			// Overwrites fileLoc with fileContent, creating the file when it is missing. A
			// read-only attribute is cleared first because StreamWriter cannot open a read-only
			// file for writing.
			bool fileIsReadOnly = false;

			FileAttributes attributes;
			if (File.Exists(fileLoc))
			{
				attributes = File.GetAttributes(fileLoc);
				fileIsReadOnly = (attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
				if (fileIsReadOnly)
				{
					File.SetAttributes(fileLoc, attributes & ~FileAttributes.ReadOnly);
				}
			}

			using (StreamWriter sw = new StreamWriter(fileLoc, false))
			{
				sw.Write(fileContent);
				sw.Close();
			}

			// Whatever the file's earlier attributes, it ends up read-only, because SetAttributes
			// replaces the whole attribute set with ReadOnly alone.
			File.SetAttributes(fileLoc, FileAttributes.ReadOnly);
			if (fileIsReadOnly)
			{
				attributes = File.GetAttributes(fileLoc);
				File.SetAttributes(fileLoc, attributes | FileAttributes.ReadOnly);
			}
		}

		/// <summary>
		/// Deletes directory with read-only files
		/// </summary>
		/// <param name="fileSystemInfo">FileSystemInfo</param>
		public static void DeleteDirectoryWithReadOnlyFiles(FileSystemInfo fileSystemInfo)
		{
			// Deletes depth-first, children first, because a directory's own Delete fails while it
			// still has entries. Each item is set to Normal before deletion so read-only entries
			// can be removed.
			var directory = fileSystemInfo as DirectoryInfo;
			try
			{
				if (directory != null)
				{
					foreach (FileSystemInfo childInfo in directory.GetFileSystemInfos())
						DeleteDirectoryWithReadOnlyFiles(childInfo);
				}

				fileSystemInfo.Attributes = FileAttributes.Normal;
				fileSystemInfo.Delete();
			}
			catch (Exception ex)
			{
				// Failures are logged per item and not rethrown. A failed child leaves its parent
				// non-empty, so the parent's delete fails and is logged too.
				LogHelper.LogException("DelDirWithROF: Problem deleting file '" + fileSystemInfo.FullName + "'.", ex);
			}
		}

		/// <summary>
		/// Opens Source Control window inside Visual Studio
		/// </summary>
		/// <param name="dte">DTE object</param>
		/// <param name="addIn">Add-in</param>
		/// <param name="assemblyPath">Assembly path</param>
		/// <param name="className">Class name</param>
		/// <param name="windowCaption">Window caption</param>
		/// <param name="controlObject">COntrol object to open</param>
		/// <param name="visible">Visibility state</param>
		/// <returns>Window2</returns>
		public static Window2 OpenControl(DTE2 dte, AddIn addIn, string assemblyPath, string className, string windowCaption, ref object controlObject, bool visible)
		{
			// Creates an add-in tool window under s_padLock with a fresh braces-format GUID, so
			// each call gets a separate window. Returns null when dte.Windows is not a Windows2.
			// Any exception is logged and rethrown.
			try
			{
				lock (s_padLock)
				{
					Windows2 windows2 = dte.Windows as Windows2;
					if (windows2 != null)
					{
						Window2 window = (Window2)windows2.CreateToolWindow2(addIn, assemblyPath, className, windowCaption, Guid.NewGuid().ToString("B"), ref controlObject);
						// The window floats while its state or kind is changed and is docked again
						// afterwards. On SSMS 2012 or newer it is maximized; on older hosts it
						// becomes a document window.
						window.IsFloating = true;

						if (IsSsms2012OrNewer(dte))
						{
							window.WindowState = vsWindowState.vsWindowStateMaximize;
						}
						else
						{
							window.SetKind(vsWindowType.vsWindowTypeDocument);
						}

						window.IsFloating = false;
						window.Linkable = false;
						window.Visible = visible;

						return window;
					}
				}
			}
			catch (Exception ex)
			{
				LogHelper.LogException("Exc in OC", ex);
				throw;
			}

			return null;
		}

		/// <summary>
		/// Returns the first shared object whose name, schema and type match a pending change and
		/// whose user is not the current user, or null. Changes are scanned in order. The type is
		/// compared through the uppercase text from GetSqlObjType(SqlObjClass), so a StaticData
		/// change maps to an empty string.
		/// </summary>
		public static SharedObject CheckIfOtherUsersChangesAreAffected(IEnumerable<CommitPageObject> changes, DatabaseMappingInfo dmi)
		{
			List<SharedObject> sharedObjects = SsmsHelper.GetEditedObjects(dmi);

			foreach (CommitPageObject commitPageObject in changes)
			{
				foreach (SharedObject sharedObject in sharedObjects)
				{
					if (sharedObject.Name == commitPageObject.Name && sharedObject.Schema == commitPageObject.Schema && sharedObject.ObjectType == GetSqlObjType(commitPageObject.ObjectType) && sharedObject.User != SsmsHelper.CurrentUser)
					{
						return sharedObject;
					}
				}
			}

			return null;
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// Turns rows of change events into NamedObject entries. An entry is added only when the
		/// list does not already contain an equal NamedObject, so a repeated event for the same
		/// object is recorded once. Errors are logged and rethrown.
		/// </summary>
		internal static void GetListOfModifiedObjects(DataTable dt, List<NamedObject> listOfModifiedObjects)
		{
			try
			{
				DataColumn nameColumn = dt.Columns[ScResource.COL_OBJNAME];
				DataColumn columnIdColumn = dt.Columns[ScResource.COL_OBJECTID];
				DataColumn objTypeColumn = dt.Columns[ScResource.COL_OBJTYPE];
				DataColumn eventColumn = dt.Columns[ScResource.COL_EVENT];
				DataColumn parentNameColumn = dt.Columns[ScResource.COL_PARENTOBJNAME];
				DataColumn parentObjTypeColumn = dt.Columns[ScResource.COL_PARENTOBJTYPE];
				DataColumn databaseNameColumn = dt.Columns[ScResource.COL_DATABASENAME];
				DataColumn schemaNameColumn = dt.Columns[ScResource.COL_SCHEMANAME];
				DataColumn newNameColumn = dt.Columns[ScResource.COL_NEWOBJNAME];

				foreach (DataRow r in dt.Rows)
				{
					var schemaName = r[schemaNameColumn];
					// as int? yields null when the cell holds DBNull or a non-int value, so the
					// column id is optional.
					var columnId = r[columnIdColumn] as int?;
					var parentName = r[parentNameColumn];
					var databaseName = r[databaseNameColumn];
					var objName = r[nameColumn];
					var objType = r[objTypeColumn];
					var parentObjType = r[parentObjTypeColumn];
					var newObjName = r[newNameColumn];

					if (string.Equals(r[eventColumn].ToString(), "RENAME"))
					{
						// Renaming a top-level table records the table under its new name.
						if (string.IsNullOrEmpty(parentName.ToString()) && string.Equals(objType.ToString(), "TABLE"))
						{

							var rename = new NamedObject(string.Empty,
														 databaseName.ToString(),
														 GetSqlObjType(objType.ToString()), schemaName.ToString(),
														 newObjName.ToString(),
														 columnId);
							if (!listOfModifiedObjects.Contains(rename))
							{
								listOfModifiedObjects.Add(rename);
							}
						}
						// A column rename records the parent object, typed by the parent's type,
						// so the owning table counts as modified.
						if (string.Equals(objType.ToString(), "COLUMN"))
						{
							var rename = new NamedObject(string.Empty,
														 databaseName.ToString(),
														 GetSqlObjType(parentObjType.ToString()), schemaName.ToString(),
														 parentName.ToString(),
														 columnId);
							if (!listOfModifiedObjects.Contains(rename))
							{
								listOfModifiedObjects.Add(rename);
							}
						}
					}
					else
					{

						// Spaces are stripped from the type text, so DDL TRIGGER becomes
						// DDLTRIGGER and matches ddltrigger in GetSqlObjType. Text that is not
						// listed gives Unknown.
						var namedObject = new NamedObject(string.Empty, 
														  databaseName.ToString(),
														  GetSqlObjType(objType.ToString().Replace(" ", string.Empty)), 
														  schemaName.ToString(),
														  objName.ToString(),
														  columnId);
						if (!listOfModifiedObjects.Contains(namedObject))
						{
							listOfModifiedObjects.Add(namedObject);
						}
					}
				}
			}
			catch (Exception ex)
			{
				LogHelper.LogException("Utility::GetListOfModifiedObjects ", ex);
				throw;
			}
		}

		/// <summary>
		/// A plain prefix test: any DTE version string starting with 201 counts as SSMS 2012 or
		/// newer.
		/// </summary>
		internal static bool IsSsms2012OrNewer(DTE2 dte)
		{
			return dte.Version.StartsWith("201", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Returns null when obj is not an IServiceProvider, or when the provider has no service of
		/// type T or returns another type.
		/// </summary>
		internal static T GetService<T>(object obj) where T : class
		{
			T t = default(T);
			IServiceProvider provider = obj as IServiceProvider;
			if (provider != null)
			{
				t = provider.GetService(typeof(T)) as T;
			}
			return t;
		}

		/// <summary>
		/// Close the opened connection to the server
		/// </summary>
		/// <param name="server">server</param>
		/// <param name="database">database</param>
		/// <returns>success</returns>
		internal static bool DisposeCurrentSCCache(string server, string database)
		{
			// Empty server or database text returns false before CacheCore is touched; otherwise
			// CacheCore must already be set.
			if (string.IsNullOrEmpty(server) || string.IsNullOrEmpty(database))
				return false;

			string n_server = server;
			string n_database = database;

			// The internal cache for the pair is cleared even when no connection entry matches.
			CacheCore.ClearInternalCache(n_server, n_database);

			string c_server;
			string c_database;

			foreach (NamedObject key in SCConnectionsCache.Keys)
			{
				c_server = key.Server;
				c_database = key.Database;

				// Keys match on server and database ignoring case, and only the first matching key
				// is handled.
				if ((StringUtility.Compare(n_server, c_server, true) == 0) &&
					(StringUtility.Compare(n_database, c_database, true) == 0))
				{
					NativeSCControl nscc = SCConnectionsCache[key] as NativeSCControl;
					var sci = SourceControlExtHelper.MappingAllUsedConnectionsInfo[c_server, c_database];

					// If either the connection object or its registered connection info is
					// missing, the loop stops and false is returned with the entry left in place.
					if (sci == null || nscc == null)
						break;

					nscc.Disconnect(sci.ScConnectionInfo);
					// Removing from the Hashtable invalidates the Keys enumeration; this works
					// only because the method returns right after.
					SCConnectionsCache.Remove(key);

					return true;
				}
			}

			return false;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// For a DbRole row, rereads the source control file. When the file defines an application
		/// role of that name, the row is replaced by one built from the role's name, owner and
		/// class. The replacement is always unchecked and tagged ExtraFileDatabaseSourceControl,
		/// whatever the row's original category. Null rows and non-role rows pass through
		/// unchanged.
		/// </summary>
		private static CommitPageObject DetermineType(CommitPageObject cpo, string onlyInSC, DatabaseMappingInfo dmi)
		{
			if (cpo != null && cpo.ObjectType == SqlObjClass.DbRole)
			{
				ISqlObject objToUse = GetAppRoleSqlObject("Role", onlyInSC, cpo.Name, dmi.ScConnectionInfo.ScConnectionInfo.SourceControlFolder);
				if (objToUse != null)
				{
					Sql2005Role tempObj = objToUse as Sql2005Role;
					cpo = new CommitPageObject(false, onlyInSC, tempObj.Name, tempObj.Owner, tempObj.ObjectClass,
											   DedicatedModelChangeType.ExtraFileDatabaseSourceControl,
											   dmi.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.Shared, false);
				}
			}
			return cpo;
		}

		/// <summary>
		/// Acts only when type is exactly Role; any other type returns null without reading a file.
		/// The file under sourceControlFolder is loaded as script metadata, and the application
		/// role lookup uses the script's own case sensitivity.
		/// </summary>
		private static ISqlObject GetAppRoleSqlObject(string type, string sourceControlFilePath, string name, string sourceControlFolder)
		{
			ISqlObject retVal = null;

			if (type.Equals("Role"))
			{
				var fileInfo = new FileInfo(sourceControlFolder + "\\" + sourceControlFilePath);
				var fileName = string.Format("{0}\\{1}", fileInfo.DirectoryName, fileInfo.Name);
				var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				var metadataSource = new MetadataSource(stream);
				var scripting = new Scripting();
				scripting.Init(metadataSource);
				scripting.Reload();
				retVal = scripting.GetObject(SqlObjClass.AppRole, name, scripting.Description.IsCaseInsensitive);
			}
			return retVal;
		}

		private static void CompareObjectsForCommitPageShared(ActionCenter cp, CancellationToken ct)
		{
			try
			{
				DatabaseMappingInfo dmi = (DatabaseMappingInfo)cp.Dmi;

				// A null object set returns before clearing, leaving earlier results in place.
				if (dmi.Objects == null)
					return;

				ClearComparisonResults(dmi);

				/*
				 *	Find files that are suitable for commit.
				 */
				int lengthOfSourceControlPath = dmi.ScConnectionInfo.ScConnectionInfo.SourceControlFolder.Length + 1;
				if (ct.IsCancellationRequested)
				{
					ct.ThrowIfCancellationRequested();
				}

				List<string> onlySourceControlElementsLocal;
				LogHelper.LogInformation("TEST BUILD - EnumerateFiles started");
				// Each path is made relative by removing the folder length plus one for the
				// separator. With folder C:\sc (5 characters), C:\sc\Tables\dbo.A.sql becomes
				// Tables\dbo.A.sql. The list starts as every file and shrinks as database objects
				// claim their files.
				onlySourceControlElementsLocal = FastDirectoryEnumerator.EnumerateFiles(dmi.ScConnectionInfo.ScConnectionInfo.SourceControlFolder, "*", SearchOption.AllDirectories).Select(f => f.Path.Remove(0, lengthOfSourceControlPath)).ToList();
				LogHelper.LogInformation("TEST BUILD - EnumerateFiles completed");


				if (ct.IsCancellationRequested)
				{
					ct.ThrowIfCancellationRequested();
				}

				cp.SetLoadingMessage(GuiStrings.COMMIT_PAGE_LOADING_DB_ITEMS);
				// Metadata is invalidated and then polled. The loop spins without sleeping until
				// IsObjectsLoaded turns true, and cancellation is the only way out before that.
				dmi.InvalidateMetadata();

				while (!dmi.IsObjectsLoaded)
				{
					if (ct.IsCancellationRequested)
					{
						ct.ThrowIfCancellationRequested();
					}
				}

				// The progress total counts every database object plus every file, but only
				// non-excluded items with a usable path advance the bar.
				int numberOfFilesFromSourceControl = dmi.Objects.Count + onlySourceControlElementsLocal.Count;

				cp.SetLoadingMessage(string.Format(GuiStrings.COMMIT_PAGE_COMPARING_OBJECTS, 0, numberOfFilesFromSourceControl));
				cp.SetProgressBarMaximum(numberOfFilesFromSourceControl);

				int numberOfCompared = 0;

				foreach (var s in dmi.Objects)
				{
					if (ct.IsCancellationRequested)
					{
						ct.ThrowIfCancellationRequested();
					}

					ObjectMappingInfo omi = s.Value as ObjectMappingInfo;
					// An object whose name matches a filtered item with an insert script is
					// flagged for static data. The match is by name only, so same-named objects in
					// other schemas are flagged too.
					var staticDataItem = dmi.Map.FilteredObjectsCollection.FirstOrDefault(objectItem => objectItem.Name == omi.ObjectName && objectItem.HasInsertScript);
					if (staticDataItem != null)
						omi.HasInsertScript = true;

					if (!IsObjectExcluded(omi.ObjectType, omi.Schema, omi.ObjectName))
					{
						string strSchema = string.Empty;

						String objectPath = omi.SourceControlPath;

						// An object whose path cannot be computed sets the error flag and is
						// skipped without advancing progress.
						if (string.IsNullOrEmpty(objectPath))
						{
							s_errorsComparingObjects = true;
						}
						else
						{
							// With no file, the object is new to source control. Otherwise its
							// create script is compared with the file, and a null SqlObject
							// compares an empty script.
							if (!File.Exists(objectPath))
							{
								dmi.OnlyInDatabaseDatabaseSourceControl.Add(omi);
								
							}
							else
							{
								//Compare

								var t = omi.ObjectType;

								var sqlObj = dmi.GetSqlObject(t, omi.Schema, omi.ObjectName, OptionalAction.Create);
								if (sqlObj != null)
								{
									sqlObj.ScriptCreate(out strSchema);
								}
								// Removing the claimed path leaves only source-control-only
								// candidates in the list for the second pass.
								onlySourceControlElementsLocal.Remove(omi.RelativePath);

								FileInfo f = new FileInfo(objectPath);
								if (!Comparer.CheckEqualStringToFile(strSchema, f))
								{
									dmi.DifferentFilesDatabaseSourceControl.Add(omi.RelativePath);
								}
							}

							ObjectMappingInfo dataOmi = null;

							// Tables with insert scripts get a second entry named name [Data] with
							// type StaticData, which is compared against the generated data
							// script.
							if (omi.ObjectType == SqlObjClass.Table && omi.HasInsertScript)
							{
								dataOmi = new ObjectMappingInfo(dmi, omi.Schema, omi.ObjectName + " [Data]", SqlObjClass.StaticData, true);
							}

							if (dataOmi != null)
							{
								string objectDataPath = dataOmi.SourceControlPath;
								
								if (!File.Exists(objectDataPath))
								{
									dmi.OnlyInDatabaseDatabaseSourceControl.Add(dataOmi);
									
								}
								else
								{
									bool oom;
									var fileContent = WrapperContainer.GetStaticDataScript(dataOmi.Schema,
																						   dataOmi.ObjectName,
																						   dataOmi.Database,
																						  out oom);

									onlySourceControlElementsLocal.Remove(dataOmi.RelativePath);
									var fi = new FileInfo(objectDataPath);
									// On out-of-memory the data path is already claimed, but
									// continue skips the comparison and this object's progress
									// step.
									if (oom)
									{
										continue;
									}
									if (!Comparer.CheckEqualStringToFile(fileContent, fi))
									{
										dmi.DifferentFilesDatabaseSourceControl.Add(dataOmi.RelativePath);
									}
								}
							}

							// Update progress bar for this file.
							numberOfCompared++;
							cp.FillProgressBar(numberOfCompared);
							cp.SetLoadingMessage(string.Format(GuiStrings.COMMIT_PAGE_COMPARING_OBJECTS, numberOfCompared,
															   numberOfFilesFromSourceControl));
						}
					}
				}
				
				/*
				 *	It has the left only files that exists in Local Folder, but not in dmi.Objects ~ OnlyInSourceControl
				 */

				foreach (string f in onlySourceControlElementsLocal)
				{
					if (ct.IsCancellationRequested)
					{
						ct.ThrowIfCancellationRequested();
					}

					// [Data] files and paths starting with a dot, such as entries under .git, are
					// never reported as source-control-only.
					if (!f.Contains("[Data]") && !f.StartsWith("."))
					{
						String type, schema, name;
						bool isRole = false;
						ReturnSchemaTypeAndNameFromPath(f, out type, out schema, out name);
						if ((name == null) || (schema == null) || (type == null))
						{
							LogHelper.LogWarning("Unable to create object elements from path:" + f);
						}
						else if (!IsObjectExcluded(GetSqlObjType(type), schema, name))
						{
							// A Role file that defines an application role is looked up by the
							// role's class, owner and name instead of the parsed path parts.
							ISqlObject obj1 = GetAppRoleSqlObject(type, f, name, dmi.ScConnectionInfo.ScConnectionInfo.SourceControlFolder);

							if (obj1 != null)
							{
								isRole = true;
							}

							ISqlObject obj;
							if (isRole)
							{
								obj = dmi.GetSqlObject(obj1.ObjectClass, obj1.Owner, obj1.Name, OptionalAction.Create);
							}
							else
							{
								obj = dmi.GetSqlObject(GetSqlObjType(type), schema, name, OptionalAction.Create);
							}


							// A file is reported as source-control-only only when GetSqlObject
							// finds no database object for it.
							if (obj == null)
							{
								dmi.OnlyInSourceControlDatabaseSourceControl.Add(f);
							}

							// Update progress bar for this file.
							numberOfCompared++;
							cp.FillProgressBar(numberOfCompared);
							cp.SetLoadingMessage(string.Format(GuiStrings.COMMIT_PAGE_COMPARING_OBJECTS, numberOfCompared,
															   numberOfFilesFromSourceControl));
						}
					}
				}
			}

			catch (OperationCanceledException)
			{
				// Cancellation passes through unlogged. Other errors are logged and rethrown,
				// leaving the result lists partly filled.
				throw;
			}

			catch (Exception ex)
			{
				LogHelper.LogException(ex);
				throw;
			}
		}

		private static void CompareObjectsForCommitPageDedicated(ActionCenter cp, CancellationToken ct)
		{
			// Cast outside the try so the LastChanges maintenance after the try block can use dmi.
			DatabaseMappingInfo dmi = (DatabaseMappingInfo)cp.Dmi;

			try
			{
				// A null object set returns before clearing anything or touching the LastChanges
				// folder.
				if (dmi.Objects == null)
					return;

				ClearComparisonResults(dmi);

				// Put all files from Source Control and LastChanges folder in lists
				int lengthOfLastChangesPath = dmi.ScConnectionInfo.ScConnectionInfo.LastChangesFolder.Length + 1;

				int lengthOfSourceControlPath = dmi.ScConnectionInfo.ScConnectionInfo.SourceControlFolder.Length + 1;

				if (ct.IsCancellationRequested)
				{
					ct.ThrowIfCancellationRequested();
				}

				LogHelper.LogInformation("TEST BUILD - EnumerateFiles started");
				// Both folders are listed with paths relative to their own root, so one relative
				// path names the same object in each.
				var allLastChangesFiles = FastDirectoryEnumerator.EnumerateFiles(dmi.ScConnectionInfo.ScConnectionInfo.LastChangesFolder, "*", SearchOption.AllDirectories).Select(f => f.Path.Remove(0, lengthOfLastChangesPath)).ToList();

				var allSourceControlFiles = FastDirectoryEnumerator.EnumerateFiles(dmi.ScConnectionInfo.ScConnectionInfo.SourceControlFolder, "*", SearchOption.AllDirectories).Select(f => f.Path.Remove(0, lengthOfSourceControlPath)).ToList();
				LogHelper.LogInformation("TEST BUILD - EnumerateFiles completed");

				if (ct.IsCancellationRequested)
				{
					ct.ThrowIfCancellationRequested();
				}

				cp.SetLoadingMessage(GuiStrings.COMMIT_PAGE_LOADING_DB_ITEMS);
				dmi.InvalidateMetadata();

				while (!dmi.IsObjectsLoaded)
				{
					if (ct.IsCancellationRequested)
					{
						ct.ThrowIfCancellationRequested();
					}
				}

				int numberOfFilesFromLastChanges = dmi.Objects.Count + allSourceControlFiles.Count + dmi.ChangedFilesDatabaseLastChanges.Count;

				cp.SetLoadingMessage(string.Format(GuiStrings.COMMIT_PAGE_COMPARING_OBJECTS, 0, numberOfFilesFromLastChanges));
				cp.SetProgressBarMaximum(numberOfFilesFromLastChanges);

				int numberOfCompared = 0;

				/*
				 *	1.
				 *	Filter out that have been saved\renamed in Visual Studio manually
				 */

				foreach (string path in allLastChangesFiles)
				{
					// Step 1: every parsable, non-excluded LastChanges file starts out as having
					// no database object. Step 2 removes the files that an object claims, so what
					// remains are files whose object no longer exists under that path.
					string type;
					string schema;
					string name;
					ReturnSchemaTypeAndNameFromPath(path, out type, out schema, out name);

					if ((name == null) || (schema == null) || (type == null))
					{
						LogHelper.LogWarning("Unable to create object elements from path:" + path);
						continue;
					}
					if (!IsObjectExcluded(GetSqlObjType(type), schema, name))
					{
						dmi.OnlyInLastChangesDatabaseLastChanges.Add(path);
					}
				}

				/*
				 *	2. 2.1
				 *	Filter 
				 *  first find all objects on the database which have relevant files in the LastChanges folder and compare them - ChangedFilesLocalFolderLastChanges,
				 *	second objects from the database that don't have relevant files in either Last Changes or Source Control folder - NoLastUpdateCommit
				 */

				foreach (var s in dmi.Objects)
				{
					if (ct.IsCancellationRequested)
					{
						ct.ThrowIfCancellationRequested();
					}

					var omi = s.Value as ObjectMappingInfo;

					// Entries that are not ObjectMappingInfo are skipped without advancing
					// progress.
					if (omi == null)
					{
						continue;
					}

					var staticDataItem = dmi.Map.FilteredObjectsCollection.FirstOrDefault(objectItem => objectItem.Name == omi.ObjectName && objectItem.HasInsertScript);
					if (staticDataItem != null)
						omi.HasInsertScript = true;

					if (!IsObjectExcluded(omi.ObjectType, omi.Schema, omi.ObjectName))
					{
						string strSchema = string.Empty;

						String lastChangesPath = omi.LastChangesPath;

						if (string.IsNullOrEmpty(lastChangesPath))
						{
							s_errorsComparingObjects = true;
						}
						else
						{
							// With no LastChanges file, the database is compared straight with
							// source control. An equal file is queued for copying into
							// LastChanges; a different one is a database-to-source-control
							// difference.
							if (!File.Exists(lastChangesPath))
							{
								#region section for changes in Source Control folder

								string sourceControlPath = omi.SourceControlPath;

								if (string.IsNullOrEmpty(sourceControlPath))
								{
									s_errorsComparingObjects = true;
									// continue here also skips the static data check and the
									// progress step for this object.
									continue;
								}
								if (!File.Exists(sourceControlPath))
								{
									dmi.OnlyInDatabaseDatabaseSourceControl.Add(omi);
								}
								else
								{
									var t = omi.ObjectType;

									var sqlObj = dmi.GetSqlObject(t, omi.Schema, omi.ObjectName, OptionalAction.Create);
									if (sqlObj != null)
									{
										sqlObj.ScriptCreate(out strSchema);
									}
									// Only this branch claims the source control path. Objects
									// with a LastChanges file leave their source control file for
									// step 2.2, which compares it with the LastChanges copy.
									allSourceControlFiles.Remove(omi.RelativePath);

									FileInfo f = new FileInfo(sourceControlPath);
									if (!Comparer.CheckEqualStringToFile(strSchema, f))
									{
										dmi.DifferentFilesDatabaseSourceControl.Add(omi.RelativePath);
									}
									else
									{
										dmi.FilesForAddingToLastChanges.Add(omi.RelativePath);
									}
								}

								#endregion
							}
							else
							{
								//Compare

								var t = omi.ObjectType;

								// When the LastChanges file exists, the database script is
								// compared with it, and a mismatch goes to
								// ChangedFilesDatabaseLastChanges.
								var sqlObj = dmi.GetSqlObject(t, omi.Schema, omi.ObjectName, OptionalAction.Create);
								if (sqlObj != null)
								{
									sqlObj.ScriptCreate(out strSchema);
								}
								// The object claims its LastChanges file, so the file is no longer
								// counted as LastChanges-only.
								dmi.OnlyInLastChangesDatabaseLastChanges.Remove(omi.RelativePath);

								FileInfo f = new FileInfo(lastChangesPath);
								if (!Comparer.CheckEqualStringToFile(strSchema, f))
								{
									dmi.ChangedFilesDatabaseLastChanges.Add(omi.RelativePath);
								}
							}

							ObjectMappingInfo dataOmi = null;

							if (omi.ObjectType == SqlObjClass.Table && omi.HasInsertScript)
							{
								// Static data for tables with insert scripts goes through the same
								// two branches, using the [Data] entry's paths.
								dataOmi = new ObjectMappingInfo(dmi, omi.Schema, omi.ObjectName + " [Data]", SqlObjClass.StaticData, true);
							}

							if (dataOmi != null)
							{
								string objectDataPath = dataOmi.LastChangesPath;

								if (string.IsNullOrEmpty(objectDataPath))
								{
									s_errorsComparingObjects = true;
									continue;
								}

								if (!File.Exists(objectDataPath))
								{
									#region section for changes in Source Control folder

									string sourceControlPath = dataOmi.SourceControlPath;

									if (string.IsNullOrEmpty(sourceControlPath))
									{
										s_errorsComparingObjects = true;
										continue;
									}
									if (!File.Exists(sourceControlPath))
									{
										dmi.OnlyInDatabaseDatabaseSourceControl.Add(dataOmi);
									}
									else
									{
										bool oom;
										var fileContent = WrapperContainer.GetStaticDataScript(dataOmi.Schema,
																							   dataOmi.ObjectName,
																							   dataOmi.Database,
																							   out oom);

										allSourceControlFiles.Remove(dataOmi.RelativePath);
										if (oom)
										{
											// Out of memory skips the comparison and progress step
											// after the source control path has already been
											// claimed.
											continue;
										}
										var fi = new FileInfo(sourceControlPath);
										if (!Comparer.CheckEqualStringToFile(fileContent, fi))
										{
											dmi.DifferentFilesDatabaseSourceControl.Add(dataOmi.RelativePath);
										}
										else
										{
											dmi.FilesForAddingToLastChanges.Add(dataOmi.RelativePath);
										}
									}

									#endregion
								}
								else
								{
									//Compare
									bool oom;
									var fileContent = WrapperContainer.GetStaticDataScript(dataOmi.Schema, dataOmi.ObjectName, dataOmi.Database, out oom);


									dmi.OnlyInLastChangesDatabaseLastChanges.Remove(dataOmi.RelativePath);

									if (oom)
									{
										// As above, the LastChanges path is already claimed before
										// the out-of-memory skip.
										continue;
									}

									var f = new FileInfo(objectDataPath);
									if (!Comparer.CheckEqualStringToFile(fileContent, f))
									{
										dmi.ChangedFilesDatabaseLastChanges.Add(dataOmi.RelativePath);
									}
								}
							}
							//Update progress bar for this file.
							numberOfCompared++;
							cp.FillProgressBar(numberOfCompared);
							cp.SetLoadingMessage(string.Format(GuiStrings.COMMIT_PAGE_COMPARING_OBJECTS, numberOfCompared,
															   numberOfFilesFromLastChanges));
						}
					}
				}

				/*
				 *	finally at the and 2.2
				 *	Filter objects that are located in Source Control folder, have no relevant files in LastChanges folders and files from Last Changes folder that have no relevant file at database anymore for deletion
				 */

				foreach (string f in allSourceControlFiles)
				{
					if (ct.IsCancellationRequested)
					{
						ct.ThrowIfCancellationRequested();
					}

					// [Data] files in source control are not compared here; their path is only
					// removed from the LastChanges-only list.
					if (f.Contains("[Data]"))
					{
						dmi.OnlyInLastChangesDatabaseLastChanges.Remove(f);
					}
					else if (!f.StartsWith(".")) // file ".git\FETCH_HEAD" path starts with letter dot
					{
						String type, schema, name;
						ReturnSchemaTypeAndNameFromPath(f, out type, out schema, out name);
						if ((name == null) || (schema == null) || (type == null))
						{
							LogHelper.LogWarning("Unable to create object elements from path:" + f);
						}
						else if (!IsObjectExcluded(GetSqlObjType(type), schema, name))
						{
							// When the same relative path exists in LastChanges, the two files are
							// compared byte by byte, and a difference goes to
							// ChangedFilesLastChangesSourceControl.
							int index = allLastChangesFiles.IndexOf(f);

							if (index > -1)
							{
								//Comparing
								FileInfo fiSC = new FileInfo(dmi.ScConnectionInfo.ScConnectionInfo.SourceControlFolder + "\\" + f);
								FileInfo fiLC = new FileInfo(dmi.ScConnectionInfo.ScConnectionInfo.LastChangesFolder + "\\" + allLastChangesFiles.ElementAt(index));

								if (!Comparer.CheckEqualFileArrayByte(fiSC, fiLC))
								{
									dmi.ChangedFilesLastChangesSourceControl.Add(f);
								}
							}
							else
							{
								// With no LastChanges copy, the database object is looked up,
								// through the application role definition for Role files. Its
								// script is compared with the source control file, and equal files
								// are queued for copying into LastChanges. A missing object makes
								// the file source-control-only.
								bool isRole = false;
								ISqlObject obj1 = GetAppRoleSqlObject(type, f, name, dmi.ScConnectionInfo.ScConnectionInfo.SourceControlFolder);

								if (obj1 != null)
								{
									isRole = true;
								}

								ISqlObject obj;
								if (isRole)
								{
									obj = dmi.GetSqlObject(obj1.ObjectClass, obj1.Owner, obj1.Name, OptionalAction.Create);
								}
								else
								{
									obj = dmi.GetSqlObject(GetSqlObjType(type), schema, name, OptionalAction.Create);
								}

								if (obj == null)
								{
									dmi.OnlyInSourceControlDatabaseSourceControl.Add(f);
								}
								else
								{
									string strScript;
									obj.ScriptCreate(out strScript);

									FileInfo fiSC = new FileInfo(dmi.ScConnectionInfo.ScConnectionInfo.SourceControlFolder + "\\" + f);
									if (!Comparer.CheckEqualStringToFile(strScript, fiSC))
									{
										dmi.DifferentFilesDatabaseSourceControl.Add(f);
									}
									else
									{
										dmi.FilesForAddingToLastChanges.Add(f);
									}
								}
							}

							// Update progress bar for this file.
							numberOfCompared++;
							cp.FillProgressBar(numberOfCompared);
							cp.SetLoadingMessage(string.Format(GuiStrings.COMMIT_PAGE_COMPARING_OBJECTS, numberOfCompared,
															   numberOfFilesFromLastChanges));
						}
					}
				}

				// Takes the LastChanges files with no path left in allSourceControlFiles; Except
				// also drops duplicate paths.
				dmi.OnlyInLastChangesLastChangesSourceControl = allLastChangesFiles.Except(allSourceControlFiles).ToList();

				// A path that changed both between the database and LastChanges and between
				// LastChanges and source control is a conflict, and it leaves the
				// LastChanges-to-source-control list at once.
				foreach (string f in dmi.ChangedFilesDatabaseLastChanges)
				{
					if (ct.IsCancellationRequested)
					{
						ct.ThrowIfCancellationRequested();
					}

					if (dmi.ChangedFilesLastChangesSourceControl.Contains(f))
					{
						dmi.ConflictedFiles.Add(f);
						dmi.ChangedFilesLastChangesSourceControl.Remove(f);
					}
					if (dmi.OnlyInLastChangesLastChangesSourceControl.Contains(f))
					{
						dmi.OnlyInLastChangesLastChangesSourceControl.Remove(f);
					}

					// Update progress bar for this file.
					numberOfCompared++;
					cp.FillProgressBar(numberOfCompared);
					cp.SetLoadingMessage(string.Format(GuiStrings.COMMIT_PAGE_COMPARING_OBJECTS, numberOfCompared,
													   numberOfFilesFromLastChanges));
				}

				// Conflict paths are removed from ChangedFilesDatabaseLastChanges in a separate
				// loop because that list was being enumerated above and cannot change during the
				// foreach.
				foreach (String f in dmi.ConflictedFiles)
				{
					dmi.ChangedFilesDatabaseLastChanges.Remove(f);
				}

				// For LastChanges files without a database object, any source control difference
				// is dropped. A file that is also missing from source control is queued for
				// deletion from LastChanges.
				foreach (string f in dmi.OnlyInLastChangesDatabaseLastChanges)
				{
					if (dmi.ChangedFilesLastChangesSourceControl.Contains(f))
					{
						dmi.ChangedFilesLastChangesSourceControl.Remove(f);
					}

					if (dmi.OnlyInLastChangesLastChangesSourceControl.Contains(f))
					{
						dmi.OnlyInLastChangesLastChangesSourceControl.Remove(f);
						dmi.FilesForDeletionFromLastChanges.Add(f);
					}
				}

				// Queued deletions leave the LastChanges-only list afterwards, again because that
				// list was being enumerated when they were queued.
				foreach (string f in dmi.FilesForDeletionFromLastChanges)
				{
					dmi.OnlyInLastChangesDatabaseLastChanges.Remove(f);
				}
			}

			catch (OperationCanceledException)
			{
				throw;
			}

			catch (Exception ex)
			{
				LogHelper.LogException(ex);
				throw;
			}

			// Runs only after a full comparison, because the early return and the rethrown
			// exceptions skip it. Obsolete files are deleted before matching files are copied in.
			DeleteObsoleteLastChangesFiles(dmi);
			AddSameFilesToLastChangesFolder(dmi);
		}

		private static void FillListsOfExcludedItems(DatabaseMappingInfo dmi)
		{
			// Excluded types come from map items that are not included, schemas from unchecked
			// entries with a non-empty owner, and objects from unchecked entries by name alone.
			// Each call replaces the previous lists.
			s_listOfExcludedTypes = dmi.Map.Items.Where(dbTypeToFileNameMapItem => !dbTypeToFileNameMapItem.IsIncluded).Select(dbTypeToFileNameMapItem => dbTypeToFileNameMapItem.Type).ToList();

			s_listOfExcludedSchemas = dmi.Map.FilteredSchemaCollection.Where(schemaItem => !schemaItem.IsChecked && !string.IsNullOrEmpty(schemaItem.Owner)).Select(schemaItem => schemaItem.Owner).ToList();

			s_listOfExcludedObjects = dmi.Map.FilteredObjectsCollection.Where(objectItem => !objectItem.IsChecked).Select(objectItem => objectItem.Name).ToList();
		}

		/// <summary>
		/// An object is excluded when its type, its non-empty schema or its bare name is in a list.
		/// Names carry no schema, so an unchecked Orders excludes Orders in every schema.
		/// </summary>
		private static bool IsObjectExcluded(SqlObjClass type, string schema, string name)
		{
			if (s_listOfExcludedTypes.Contains(type))
			{
				return true;
			}

			// An empty schema, such as one parsed for services and message types, never matches
			// the schema list.
			if (s_listOfExcludedSchemas.Contains(schema) && (!String.IsNullOrEmpty(schema)))
			{
				return true;
			}

			if (s_listOfExcludedObjects.Contains(name))
			{
				return true;
			}

			return false;
		}

		private static bool CallLogonForm(Exception ex, ScConnectionInfo connInfo, string username, string password)
		{
			// Shows the logon form prefilled with username, modal over the SSMS main window.
			using (var lc = new NativeLogonForm(username))
			{
				lc.HelpTopicLink = HelpStrings.SC_LOGON_FORM;
				lc.Icon = Resource.SourceControl;
				lc.ShowIcon = true;
				lc.ShowInTaskbar = false;
				// stop initializer, so DTE would be available and help would operate properly inside SC dialog
				bool initializerNotStartedBefore = false;
				if (Initializer.Initializer.Started)
				{
					Initializer.Initializer.Stop();
					// The flag records that Stop was called, so the initializer is restarted only
					// when it had been running.
					initializerNotStartedBefore = true;
				}
				DialogResult dr = lc.ShowDialog(Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache.MainShellWindow);

				// OK replaces the credentials with what the user typed. Cancel logs the original
				// error, restarts the initializer if needed and returns true without changing
				// connInfo.
				if (dr == DialogResult.OK)
				{
					username = lc.Username;
					password = lc.Password;
					SourceControlExtHelper.SCfaultlogon = false;
				}
				else if (dr == DialogResult.Cancel)
				{
					LogHelper.LogException("(Native.cs): Error opening Native SC driver; ", ex);
					SourceControlExtHelper.SCfaultlogon = false;
					if (initializerNotStartedBefore)
					{
						Initializer.Initializer.Start();
					}
					return true;
				}

				if (initializerNotStartedBefore)
				{
					// we need to restart initializer
					Initializer.Initializer.Start();
				}
			}

			// Every result except Cancel reaches this point; for results other than OK, the
			// credentials passed in are written back unchanged. The original user name is kept so
			// SavePasswordForSccInfo can find the cached wizard entry under it.
			string origUserName = connInfo.UserName;

			connInfo.UserName = username;
			connInfo.Password = password;

			SavePasswordForSccInfo(connInfo, password, origUserName);
			// false tells OnLoginFailedEventHandler that connInfo now holds the credentials from
			// the form.
			return false;
		}

		#endregion

	}
}
