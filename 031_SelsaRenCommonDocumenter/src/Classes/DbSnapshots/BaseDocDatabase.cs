/*
 * Holds an abstract snapshot of one SQL Server database for documenting. The constructor registers
 * one metadata collection per object type in a list keyed by ObjectType, builds the object
 * selection from the options, and forwards progress events from the scripting instance.
 * Database-level properties look up the matching entry in DbScripting.Databases by the
 * connection's database name, falling back to empty values on any failure; many others are virtual
 * defaults for derived classes to override. Derived classes implement the reload methods and can
 * call ProcessReloadItems per type, which skips unselected or too-new types, reports progress and
 * reloads metadata. Data type helpers turn a type name or id into a link to a user-defined type or
 * a short built-in name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Documenter.Classes.Objects;
using SelsaRen.Common.Documenter.Classes.Objects.Analysis;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI.Forms;
using SqlObject = SelsaRen.Common.Documenter.Classes.Objects.SqlObject;

namespace SelsaRen.Common.Documenter.Classes.DbSnapshots
{
	/// <summary>
	/// Snapshot of database and its objects in SQL Server.
	/// </summary>
	public abstract class BaseDocDatabase
	{
		//Other
		protected readonly DocOptions m_commonOptions;

		/// <summary>
		/// Created in the constructor from every object type and the options' type selection; its
		/// IsAnalyzableType map decides which collections ProcessReloadItems reloads.
		/// </summary>
		protected readonly Options.ObjectSelection m_dbObjectSelection;

		/// <summary>
		/// Not assigned in this class. DatabaseInfo dereferences it, so that property throws until
		/// it is set, while the Databases-based getters catch the error and return their fallback.
		/// </summary>
		protected MsSQLConnection m_dbInfo;

		/// <summary>
		/// ProcessReloadItems uses this without a null check, so it must be set before reloading;
		/// the two protected scripting progress handlers treat null as a no-op.
		/// </summary>
		protected StatusReporting m_statusReporting; //Contains info about which part of the process is analysed;

		#region Object Metadata

		/// <summary>
		/// Current scripting instance of the snapshot.
		/// </summary>
		protected readonly Scripting.Scripting m_dbScripting = new Scripting.Scripting();

		/// <summary>
		/// SortedList keeps the collections ordered by the ObjectType value, not by insertion
		/// order, so AllObjects enumerates in enum order. Add throws ArgumentException on a
		/// duplicate key, so each type can be registered only once.
		/// </summary>
		protected readonly SortedList<ObjectType, IBaseCollection> m_objectCollections =
			new SortedList<ObjectType, IBaseCollection>();

		#endregion Object Metadata

		/// <summary>
		/// Each collection receives this snapshot when it is created. Every type added here is a
		/// valid key for the indexers used in DataTypeString, IsPartitionScheme and
		/// ProcessReloadItems.
		/// </summary>
		public BaseDocDatabase(DocOptions commonOptions)
		{
			m_commonOptions = commonOptions;

			//Scripting
			m_objectCollections.Add(ObjectType.Assembly, new AssemblyCollection(this));
			m_objectCollections.Add(ObjectType.Contract, new ContractCollection(this));
			m_objectCollections.Add(ObjectType.Datatype, new DataTypeCollection(this));
			m_objectCollections.Add(ObjectType.DDLTrigger, new DdlTriggerCollection(this));
			m_objectCollections.Add(ObjectType.Default, new DefaultCollection(this));
			m_objectCollections.Add(ObjectType.EventNotification, new EventNotificationCollection(this));
			m_objectCollections.Add(ObjectType.FullTextCatalog, new FullTextCatalogCollection(this));
			m_objectCollections.Add(ObjectType.FullTextStopList, new FullTextStopListCollection(this));
			m_objectCollections.Add(ObjectType.Function, new FunctionCollection(this));
			m_objectCollections.Add(ObjectType.MessageType, new MessageTypeCollection(this));
			m_objectCollections.Add(ObjectType.PartitionFunction, new PartitionFunctionCollection(this));
			m_objectCollections.Add(ObjectType.PartitionScheme, new PartitionSchemeCollection(this));
			m_objectCollections.Add(ObjectType.Procedure, new ProcedureCollection(this));
			m_objectCollections.Add(ObjectType.Queue, new QueueCollection(this));
			m_objectCollections.Add(ObjectType.RemoteServiceBinding, new RemoteServiceBindingCollection(this));
			m_objectCollections.Add(ObjectType.Role, new RoleCollection(this));
			m_objectCollections.Add(ObjectType.Route, new RouteCollection(this));
			m_objectCollections.Add(ObjectType.Rule, new RuleCollection(this));
			m_objectCollections.Add(ObjectType.Schema, new SchemaCollection(this));
			m_objectCollections.Add(ObjectType.SearchPropertyList, new SearchPropertyListCollection(this));
			m_objectCollections.Add(ObjectType.Sequence, new SequenceCollection(this));
			m_objectCollections.Add(ObjectType.Service, new ServiceCollection(this));
			m_objectCollections.Add(ObjectType.Synonym, new SynonymCollection(this));
			m_objectCollections.Add(ObjectType.Table, new TableCollection(this));
			m_objectCollections.Add(ObjectType.Trigger, new TriggerCollection(this));
			m_objectCollections.Add(ObjectType.User, new UserCollection(this));
			m_objectCollections.Add(ObjectType.View, new ViewCollection(this));
			m_objectCollections.Add(ObjectType.XMLSchemaCollection, new XmlSchemaCollectionCollection(this));
			m_objectCollections.Add(ObjectType.AsymmetricKey, new AsymmetricKeyCollection(this));
			m_objectCollections.Add(ObjectType.Certificate, new CertificateCollection(this));
			m_objectCollections.Add(ObjectType.SymmetricKey, new SymmetricKeyCollection(this));
			//End

			m_dbObjectSelection = new ObjectSelection(SqlObjectUtil.AllObjectTypes, commonOptions.DbObjectTypeSelection);

			// DbScripting is already non-null here because field initializers run before the
			// constructor body. These subscriptions wire the public Signaling handlers, which only
			// re-raise this object's events; the protected ScriptingOn handlers that drive
			// m_statusReporting are not subscribed here.
			DbScripting.OnInitProgress += ScriptingOnInitProgressSignaling;
			DbScripting.OnIncrementProgress += ScriptingOnIncrementProgressSignaling;
		}

		/// <summary>
		/// Gets all objects in snapshot excluding sub-objects
		/// </summary>
		/// <value>
		/// All objects
		/// </value>
		public IEnumerable<SqlDatabaseObject> AllObjects => this.m_objectCollections.SelectMany(key => key.Value.Cast<SqlDatabaseObject>());

		/// <summary>
		/// Default is empty; CollationInfo is the variant that reads the collation from the
		/// scripting data.
		/// </summary>
		public virtual string Collation => string.Empty;

		public virtual string CollationInfo
		{
			get
			{
				try
				{
					// FirstOrDefault yields null when no database has the connection's name, so
					// the member access throws and the catch returns an empty string; the same
					// pattern applies to Containment, CreationDate, Id and Owner below.
					return this.DbScripting.Databases.FirstOrDefault(db => db.Name == this.DatabaseInfo.DatabaseName).Collation;
				}
				catch
				{
					return string.Empty;
				}
			}
		}

		/// <summary>
		/// Common options regarding documenting database objects
		/// </summary>
		public DocOptions CommonOptions => m_commonOptions;

		public virtual string Containment
		{
			get
			{
				try
				{
					return this.DbScripting.Databases.FirstOrDefault(db => db.Name == this.DatabaseInfo.DatabaseName).Containment;
				}
				catch
				{
					return string.Empty;
				}
			}
		}

		public virtual DateTime CreationDate
		{
			get
			{
				try
				{
					return this.DbScripting.Databases.FirstOrDefault(db => db.Name == this.DatabaseInfo.DatabaseName).DateCreated;
				}
				catch
				{
					// DateTime.MinValue marks a date that could not be read, for example when no
					// database name matches.
					return DateTime.MinValue;
				}
			}
		}

		/// <summary>
		/// Compatibility level of the database.
		/// </summary>
		public virtual SqlVersion DatabaseCompatibilityLevel { get; protected set; }

		public MsSQLConnectionInfo DatabaseInfo => m_dbInfo.DatabaseInfo;

		public virtual MsSQLConnection DatabaseObject => m_dbInfo;

		/// <summary>
		/// A new empty list is built on every read, so entries added to the result are not kept.
		/// </summary>
		public virtual SortedList<string, DatabaseFile> DataFiles => new SortedList<string, DatabaseFile>();

		/// <summary>
		/// Scripting database instance
		/// </summary>
		public Scripting.Scripting DbScripting => m_dbScripting;

		/// <summary>
		/// Default file group name used unless a derived class overrides it.
		/// </summary>
		public virtual string DefaultFileGroup => "PRIMARY";

		/// <summary>
		/// Compatibility level of database which will be documented
		/// </summary>
		public virtual SqlVersion DocumentingCompatibilityLevel { get; protected set; }

		/// <summary>
		/// Like the other default collections, a fresh empty list on each call.
		/// </summary>
		public virtual SortedList ExtendedPropertiesCollection => new SortedList();

		public virtual string FileStreamNonTransactedAccess => string.Empty;

		public virtual string Id
		{
			get
			{
				try
				{
					return this.DbScripting.Databases.FirstOrDefault(db => db.Name == this.DatabaseInfo.DatabaseName).Id.ToString();
				}
				catch
				{
					return string.Empty;
				}
			}
		}

		public virtual string IndexSize => string.Empty;

		public virtual bool IsFullTextEnabled => false;

		public virtual SortedList<string, DatabaseFile> LogFiles => new SortedList<string, DatabaseFile>();

		/// <summary>
		/// Metadata component for database object
		/// </summary>
		public SortedList<ObjectType, IBaseCollection> ObjectCollections => m_objectCollections;

		public Options.ObjectSelection Objects => m_dbObjectSelection;

		public virtual string OnDiskStructureVersion => String.Empty;

		public virtual SortedList<string, bool> Options => new SortedList<string, bool>();

		public virtual string Owner
		{
			get
			{
				try
				{
					return this.DbScripting.Databases.FirstOrDefault(db => db.Name == this.DatabaseInfo.DatabaseName).Owner;
				}
				catch
				{
					return string.Empty;
				}
			}
		}

		/// <summary>
		/// Settable from outside; this class only stores it.
		/// </summary>
		public DepParser Parser { get; set; }

		public virtual string PrimaryFilePath => String.Empty;

		public virtual string RecoveryModel => String.Empty;

		/// <summary>
		/// Compatibility level of the server to which the database belongs
		/// </summary>
		public virtual SqlVersion ServerCompatibilityLevel { get; protected set; }

		public virtual string Status => string.Empty;

		public virtual string TotalSize => string.Empty;

		public virtual string UnusedSize => string.Empty;

		public virtual bool UseSchema { get; set; }

		public virtual string UsesSize => string.Empty;

		/// <summary>
		/// Raised by ScriptingOnIncrementProgressSignaling with EventArgs.Empty; the progress text
		/// is not passed on.
		/// </summary>
		public event EventHandler IncrementProgress;
		public event InitProgressEventHandler InitProgress;
		/// <summary>
		/// Built-in names return unchanged; otherwise a user-defined type whose Name matches
		/// exactly becomes a link. For example, "[sys].[geography]" with no matching user type
		/// becomes "geography". Name comparison ignores case, but the EndsWith checks here are
		/// case-sensitive. A null dataType throws inside IsSystemDataType.
		/// </summary>
		public string DataTypeString(string dataType)
		{
			string s = dataType;
			if (IsSystemDataType(dataType))
				return dataType;


			// The Datatype key is always registered by the constructor, so this indexer does not
			// throw.
			SqlDatabaseObject sqlDatabaseObject = m_objectCollections[ObjectType.Datatype].Cast<SqlDatabaseObject>()
				.FirstOrDefault(dtype => dtype.Name == dataType);

			if (sqlDatabaseObject != null)
			{
				s = HtmlHelper.MakeObjectHref(sqlDatabaseObject, m_commonOptions.DbOptions.OptionalItems.ShowDefaultOwner);
			}
			else if (String.Compare(s, "[sys].[geometry]", StringComparison.OrdinalIgnoreCase) == 0 ||
					 s.EndsWith("sys.geometry", StringComparison.Ordinal))
			{
				s = "geometry";
			}
			else if (String.Compare(s, "[sys].[geography]", StringComparison.OrdinalIgnoreCase) == 0 ||
					 s.EndsWith("sys.geography", StringComparison.Ordinal))
			{
				s = "geography";
			}
			else if (String.Compare(s, "[sys].[hierarchyid]", StringComparison.OrdinalIgnoreCase) == 0 ||
					 s.EndsWith("sys.hierarchyid", StringComparison.Ordinal))
			{
				s = "hierarchyid";
			}

			return s;
		}

		/// <summary>
		/// Looks up a user-defined type by Id instead of by name and has no built-in shortcut, so
		/// defaultName is returned as is unless it matches one of the sys names below. Unlike the
		/// string overload, these EndsWith checks ignore case, and sysname is also mapped.
		/// </summary>
		public string DataTypeString(int id, string defaultName)
		{
			string s = defaultName;
			SqlDatabaseObject sqlDatabaseObject = m_objectCollections[ObjectType.Datatype].Cast<SqlDatabaseObject>()
				.FirstOrDefault(dtype => dtype.Id == id);

			if (sqlDatabaseObject != null)
			{
				s = HtmlHelper.MakeObjectHref(sqlDatabaseObject, m_commonOptions.DbOptions.OptionalItems.ShowDefaultOwner);
			}
			else if (String.Compare(s, "[sys].[geometry]", StringComparison.OrdinalIgnoreCase) == 0 ||
					 s.EndsWith("sys.geometry", StringComparison.OrdinalIgnoreCase))
			{
				s = "geometry";
			}
			else if (String.Compare(s, "[sys].[geography]", StringComparison.OrdinalIgnoreCase) == 0 ||
					 s.EndsWith("sys.geography", StringComparison.OrdinalIgnoreCase))
			{
				s = "geography";
			}
			else if (String.Compare(s, "[sys].[hierarchyid]", StringComparison.OrdinalIgnoreCase) == 0 ||
					 s.EndsWith("sys.hierarchyid", StringComparison.OrdinalIgnoreCase))
			{
				s = "hierarchyid";
			}
			else if (s.Equals("[sys].[sysname]", StringComparison.OrdinalIgnoreCase) ||
					 s.Equals("[sysname]", StringComparison.OrdinalIgnoreCase) ||
					 s.EndsWith("sys.sysname", StringComparison.CurrentCulture))
			{
				s = "sysname";
			}

			return s;
		}

		/// <summary>
		/// Example: "msdb" matches a system name, so the result is DATABASE_SYSTEM.png; "Sales"
		/// yields DATABASE.gif.
		/// </summary>
		public static string GetDatabaseImage(string name)
		{
			if (!IsSystemDatabase(name))
				return "DATABASE.gif";
			return "DATABASE_SYSTEM.png";
		}

		public virtual string GetExtProp(string extProp)
		{
			return string.Empty;
		}

		internal abstract void Reload(StatusReporting statusReporting);
		internal abstract void ReloadDatabaseObjectsList(ObjectType ot);
		/// <summary>
		/// Searches all collections under the current selection. Null is returned both when nothing
		/// is found and when the found object is not a SqlDatabaseObject, because the as cast
		/// yields null.
		/// </summary>
		public SqlDatabaseObject GetObject(string name, string owner)
		{
			SqlObject sqlObject = Classes.Objects.Utilities.GetObject(name, owner, this.Objects, this.ObjectCollections);
			if (sqlObject == null)
			{
				return null;
			}

			return sqlObject as SqlDatabaseObject;
		}

		/// <summary>
		/// The Index branch separates indexed constraints, which follow the ExplicitIndexes option,
		/// from other index-type sub-objects, which follow ExplicitStatistics. Each then picks the
		/// table or the view options by the parent's type. Keys follow ExplicitRelationships,
		/// permissions are always included, and any other type throws ArgumentException.
		/// </summary>
		public bool IsObjectOptionSet(ISqlSubObject obj)
		{
			bool isOptionSet;
			switch (SqlObjectUtil.GetObjectTypeByScriptingSubObject(obj))
			{
				case ObjectType.Index:
					if (obj is SqlIndexedConstraint sqlIndexedConstraint)
					{
						isOptionSet = sqlIndexedConstraint.Parent is SqlTable ?
										m_commonOptions.DbOptions.TableOptions.ExplicitIndexes :
										m_commonOptions.DbOptions.ViewOptions.ExplicitIndexes;
					}
					else
					{
						isOptionSet = obj.Parent is SqlTable ?
										m_commonOptions.DbOptions.TableOptions.ExplicitStatistics :
										m_commonOptions.DbOptions.ViewOptions.ExplicitStatistics;
					}
					break;
				case ObjectType.Key:
					isOptionSet = m_commonOptions.DbOptions.TableOptions.ExplicitRelationships;
					break;
				case ObjectType.Permission:
					isOptionSet = true;
					break;
				default:
					throw new ArgumentException("Object type '" + obj.ObjectClassName + "' is unknown");
			}
			return isOptionSet;
		}

		/// <summary>
		/// Exact, case-sensitive comparison against the names of loaded partition schemes.
		/// </summary>
		public bool IsPartitionScheme(string partScheme)
		{
			return this.ObjectCollections[ObjectType.PartitionScheme].Cast<SqlDatabaseObject>()
				.Any(ps => ps.Name == partScheme);
		}

		/// <summary>
		/// Any exception from the lookup, including an unresolved name, is treated as "not a
		/// regular role".
		/// </summary>
		public bool IsRegularRole(string name)
		{
			try
			{
				return Classes.Objects.Utilities.GetObject(name, ObjectType.Role, this.Objects,
							  this.ObjectCollections[ObjectType.Role]) != null;
			}
			catch
			{
				return false;
			}
		}

		public bool IsRegularUser(string name)
		{
			try
			{
				return Classes.Objects.Utilities.GetObject(name, ObjectType.User, this.Objects,
							  this.ObjectCollections[ObjectType.User]) != null;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Comparison ignores case through ToUpperInvariant, so "TempDB" counts as a system
		/// database; a null name throws.
		/// </summary>
		public static bool IsSystemDatabase(string name)
		{
			string uppName = name.ToUpperInvariant();
			if (uppName == "MASTER" || uppName == "MODEL" || uppName == "MSDB" || uppName == "TEMPDB" ||
				uppName == "RESOURCE") //Added after 2005
				return true;
			return false;
		}

		/// <summary>
		///     Determines if the specified data type is system data type.
		/// </summary>
		/// <param name="dataType">The data type to evaluate.</param>
		/// <returns>True if data type is system data type</returns>
		public bool IsSystemDataType(string dataType)
		{
			// The match is on the upper-cased name, so "nvarchar" returns true. Names not listed,
			// such as date or datetime2, return false and fall through to the user-type lookup in
			// DataTypeString.
			var isType = false;

			switch (dataType.ToUpperInvariant())
			{
				case "IMAGE":
					isType = true;
					break;

				case "TEXT":
					isType = true;
					break;

				case "UNIQUEIDENTIFIER":
					isType = true;
					break;

				case "TINYINT":
					isType = true;
					break;

				case "SMALLINT":
					isType = true;
					break;

				case "INT":
					isType = true;
					break;

				case "SMALLDATETIME":
					isType = true;
					break;

				case "REAL":
					isType = true;
					break;

				case "MONEY":
					isType = true;
					break;

				case "DATETIME":
					isType = true;
					break;

				case "FLOAT":
					isType = true;
					break;

				case "SQL_VARIANT":
					isType = true;
					break;

				case "NTEXT":
					isType = true;
					break;

				case "BIT":
					isType = true;
					break;

				case "DECIMAL":
					isType = true;
					break;

				case "NUMERIC":
					isType = true;
					break;

				case "SMALLMONEY":
					isType = true;
					break;

				case "BIGINT":
					isType = true;
					break;

				case "VARBINARY":
					isType = true;
					break;

				case "VARCHAR":
					isType = true;
					break;

				case "BINARY":
					isType = true;
					break;

				case "CHAR":
					isType = true;
					break;

				case "TIMESTAMP":
					isType = true;
					break;

				case "NVARCHAR":
					isType = true;
					break;

				case "NCHAR":
					isType = true;
					break;

				case "SYSNAME":
					isType = true;
					break;

				case "XML":
					isType = true;
					break;
			}

			return isType;
		}

		public void ScriptingOnIncrementProgressSignaling(string text)
		{
			// The null check skips the call when there are no subscribers; the text argument is
			// ignored.
			if (IncrementProgress != null)
			{
				IncrementProgress(this, EventArgs.Empty);
			}
		}

		public void ScriptingOnInitProgressSignaling(string text, int step, int max, bool useLoop)
		{
			// Passes the scripting arguments through unchanged to InitProgress subscribers.
			if (InitProgress != null)
			{
				InitProgress(text, step, max, useLoop);
			}
		}

		/// <summary>
		/// Types that are not selected, or whose StartCompatibility is above
		/// DocumentingCompatibilityLevel, are skipped silently. For example, a collection starting
		/// at a newer version than the documenting level is never reloaded. The stop flag is
		/// checked after NextOverall so a cancel is seen before the reload starts. Neither
		/// exception is rethrown, so the method returns normally.
		/// </summary>
		protected void ProcessReloadItems(ObjectType item)
		{
			try
			{
				// Every registered type is a valid key; any other ObjectType throws
				// KeyNotFoundException, which the general catch reports.
				IBaseCollection bc = m_objectCollections[item];

				if (!m_dbObjectSelection.IsAnalyzableType[item] ||
					DocumentingCompatibilityLevel < bc.StartCompatibility)
				{
					return;
				}

				m_statusReporting.NextOverall(bc.ReloadingString);

				if (m_statusReporting.StopProcess)
				{
					throw new UserBrokenProcessException();
				}

				bc.ReloadMetadata(m_dbInfo, m_dbObjectSelection, m_statusReporting);
			}
			catch (UserBrokenProcessException ex)
			{
				// A user cancel is logged at info level only and ends processing of this item.
				Logger.Info(ex.Message);
			}
			catch (Exception ex)
			{
				MetroMessage.Exception(null, ex);
			}
		}

		protected void ScriptingOnIncrementProgress(string text)
		{
			// With no status reporting set, progress from scripting is ignored.
			if (m_statusReporting == null)
			{
				return;
			}

			if (m_statusReporting.StopProcess)
			{
				// Throwing here, from inside a scripting callback, is how a user stop interrupts
				// scripting midway.
				throw new UserBrokenProcessException();
			}

			m_statusReporting.NextPartial(true, text);
		}

		protected void ScriptingOnInitProgress(string text, int step, int max, bool useLoop)
		{
			// Only max is used to size the partial progress; step and useLoop are ignored.
			if (m_statusReporting != null)
			{
				m_statusReporting.InitPartial(max);
			}
		}
	}
}
