/*
 * Keeps the comparison catalog that pairs objects from the source database (Database1, the master
 * side) with objects from the target database (Database2) and groups the pairs by SQL object
 * class. The constructor builds one collection per object class and wires the collection's reload,
 * compare and cancel events back into this class and the project. ReloadLight reloads one class on
 * both sides and then calls Match for it. Match pairs objects in four passes, using a shared
 * Matched flag on each SqlObject so that no object joins more than one pair. Owner mapping, the
 * owner filter and the ignore rules decide which objects take part.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Collections;
using System.Windows.Forms;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff;
using System.Linq;

namespace SelsaRen.Diff.Engine.Db
{
	/// <summary>
	/// contains all collections and information about differences
	/// </summary>
	public partial class StructureCatalog : IStructureCatalog, ICatalog, IMatchedObjectsCollection, ICollection, IEnumerable, IDisposable
	{
		#region Internal members

		/// <summary>
		/// initialize new unchanged instance of type StructureCatalog
		/// </summary>
		internal StructureCatalog(CoreProject aProject)
		{
			currentProject = aProject;

			objects = new MatchedObjectsCollection ();
			comparedObjects  = new MatchedObjectsCollection ();
			
			// One delegate instance is shared by every collection, so any collection's reload
			// request goes to ReloadLight with that collection's class.
			DelegateOnReloadDictionary reloader = 
				new DelegateOnReloadDictionary(ReloadLight);
			
			// The keys come from another Hashtable, so each class appears once and the Add below
			// cannot hit a duplicate key.
			foreach (SqlObjClass sqlObjClass in 
				currentProject.Database1.Catalog.CollectionsByObjectClass.Keys)
			{ 
				if (NeedLoadObjectClass(sqlObjClass)
                    || sqlObjClass == SqlObjClass.Unknown)
				{
					StructureCollection coll	= new StructureCollection(
						SqlHelper.SqlObjClassFullNameMultiple(sqlObjClass));
					coll.ObjectClass = sqlObjClass;
					// These two classes get fixed captions in place of the name that SqlHelper
					// produces.
					if (sqlObjClass == SqlObjClass.FulltextStopList)
						coll.Caption = "Fulltext stoplists";
                    else if (sqlObjClass == SqlObjClass.Unknown)
                        coll.Caption = "Database extended properties";
                    coll.CurrentProject	= currentProject;
					coll.CanCompareObject += new DelegateCanCompareObject(CanCompare);
					coll.OnReload += reloader;
					coll.OnCheckCancel += new DelegateOnCollectionCheckCancel(CurrentProject.CheckCancel);
					CollectionsByObjectClass.Add(sqlObjClass, coll);
					currentProject.Options.Load[sqlObjClass] = true;
					coll.CompareAll = true;
				}
			}
		}

		/// <summary>
		/// Returns false for the four server-level classes (logins, server roles, credentials and
		/// linked servers) and true for every other class, Unknown included. The constructor uses
		/// it to choose which classes get a collection.
		/// </summary>
		internal static bool NeedLoadObjectClass(SqlObjClass objClass)
		{
			switch (objClass)
			{
				case SqlObjClass.Login:
				case SqlObjClass.ServerRole:
				case SqlObjClass.Credential:
				case SqlObjClass.LinkedServer:
					return false;
				default:
					return true;
			}
		}
		#endregion

		#region Private Members

		private readonly OwnerMapping ownersMap = new OwnerMapping();

		private readonly OwnerFilter ownersFilter = new OwnerFilter();

		/// <summary>
		/// Mask of difference kinds that CheckFilter tests each object's Diff flags against.
		/// </summary>
		private readonly DiffItem differencesFilter = new DiffItem(true);
		/// <summary>
		/// Maps each SqlObjClass to its StructureCollection; the indexer and the typed properties
		/// below read from it.
		/// </summary>
		private readonly Hashtable collectionsByObjectClass = new Hashtable(29);
		/// <summary>
		/// Flat list of every catalog object that is created, kept alongside the per-class
		/// collections (see CreateCatalogTable).
		/// </summary>
		private readonly MatchedObjectsCollection objects;
        private readonly MatchedObjectsCollection comparedObjects;

		private CoreProject currentProject;

        private bool needInvestigateOrderAndDependencies = true;
		private ScriptActionsList unbindSchemaBindingActions = new ScriptActionsList();
        
        private int m_countMasterOnly;
        private int m_countTargetOnly;
        private int m_countNotEqual;
        private int m_countEqual;
        private int m_countDiffer;
		private bool m_isRollback = false;
        private bool reloaded = false;
		private bool sourceReloadResult = true;
		private bool destinationReloadResult = true;
        private Exception sourceReloadException = null;
        private Exception destinationReloadException = null;

        /// <summary>
        /// These three arrays start empty rather than null.
        /// </summary>
        private SelsaRen.Diff.Engine.Db.CatalogObjects.CatalogObject[] objectsCheckedForSync = 
            new SelsaRen.Diff.Engine.Db.CatalogObjects.CatalogObject[0];
        
        private SelsaRen.Diff.Engine.Db.CatalogObjects.CatalogObject[] dependentObjects =
            new SelsaRen.Diff.Engine.Db.CatalogObjects.CatalogObject[0];
        
        private SelsaRen.Diff.Engine.Db.CatalogObjects.CatalogObject[] allObjectsForSync =
            new SelsaRen.Diff.Engine.Db.CatalogObjects.CatalogObject[0];

        private Hashtable dependentObjectsChecks = new Hashtable();

		private Hashtable checkedObjectList;
		private string syncMessage = strings.Synchronizing2;
        private DelegateAddModificationScript addModificationScript;

        // this one is used when adding modification script at start of every object
        private DelegateAddModificationScript addModificationScriptOnStart;
		#endregion

		#region Internal Members
		
        internal CoreProject CurrentProject
        {
            get { return currentProject; }
        }

        /// <summary>
        /// Write-only. The flag starts as true and changes only in GUI mode; outside GUI mode any
        /// value assigned here is ignored.
        /// </summary>
        internal bool NeedInvestigateOrderAndDependencies
        {
            set
            {
                if (CoreProject.IsGuiMode)
                    needInvestigateOrderAndDependencies = value;
            }
        }
		internal ScriptActionsList UnbindSchemaBindingActions
		{
			get
			{
				return unbindSchemaBindingActions;
			}
		}
		#endregion


		/// <summary>
		/// Delegate handed to each collection as CanCompareObject, so whether an object may be
		/// compared depends only on the owner filter.
		/// </summary>
		private bool CanCompare(IMatchedObject obj)
		{
			return CheckOwner(obj);
		}

		#region Public Members
		public DiffItem DifferencesFilter
		{
			get
			{
				return differencesFilter;
			}
		}
		/// <summary>
		/// Returns true as soon as some index is set in both the filter and the object's Diff
		/// flags. For example, filter [false, true] with Diff [true, true] gives true at index 1.
		/// Filter [true, false] with Diff [false, true] gives false, and so does a filter of length
		/// 0.
		/// </summary>
		public bool CheckFilter(CatalogObject obj)
		{
			for (int i = 0; i < DifferencesFilter.Length; ++i)
			{
				if (DifferencesFilter[i])
					if (obj.Diff[i])
						return true;
			}
			return false;
		}

		public Hashtable CollectionsByObjectClass
		{
			get
			{
				return collectionsByObjectClass;
			}
		}

		public OwnerMapping OwnersMap
		{
			get
			{
				return ownersMap;
			}
		}
		public OwnerFilter OwnersFilter
		{
			get
			{
				return ownersFilter;
			}
		}

		public bool IsRecompare { get; set; }

		public IMatchedObjectsCollection CollectionByType(SqlObjClass objectType)
		{
			return this[objectType];
		}

		/// <summary>
		/// Resets Matched on every object in the collection, so Match can pair those objects again
		/// without reloading them.
		/// </summary>
		private static void ClearMatched(IObjectsCollection coll)
		{
			foreach (IScriptableObject obj in coll)
				obj.Matched = false;
		}

		/// <summary>
		/// Reloads one object class on both sides and matches it again, reporting progress across
		/// five total steps. The target side is reloaded only if the source reload returned true,
		/// and matching runs only if both reloads did. A cancel during any step is handed to the
		/// project and the method returns false.
		/// </summary>
		public bool ReloadLight(SqlObjClass objectClass)
		{
			bool result = true;
			// Drops the old pairs for this class first, so Match does not add them a second time.
			Clear(objectClass);

			currentProject.InitTotalProgress(strings.FillingCatalog, 0, 5);

			currentProject.StageStart(ProgressStage.Reloading);
			try
			{
				// If either server is at version 90 or later, or either side is a script folder or
				// source control, the 2005-style objects are forced on. This flag is only ever set
				// here, never cleared.
				if (currentProject.Database1.ServerVersion >= 90 ||
					currentProject.Database2.ServerVersion >= 90 ||
					currentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder ||
					currentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl ||
					currentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder ||
					currentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
					currentProject.Options.AlwaysCreate2005Objects = true;
				if (currentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database)
				{
					currentProject.UpdateTotalProgress(string.Format(strings.Reloading, currentProject.Database1.DatabaseInfo.DatasourceDisplayName));
					currentProject.UpdateProgress(string.Format(CultureInfo.CurrentCulture, strings.Reloading, 
                        currentProject.Database1.DatabaseInfo.DatasourceDisplayName));
					currentProject.Database1.InitCatalog();
					// For roles, the Load options are saved as XML, narrowed to the role class,
					// used for a full ReloadObjectsList, and then restored from the XML. Other
					// classes use the per-class reload.
					if (objectClass == SqlObjClass.Role || objectClass == SqlObjClass.Role)
					{
						string opts = currentProject.Options.Load.AsXml;
						currentProject.Options.Load.UncheckAll();
						currentProject.Options.Load[SqlObjClass.Role] = true;
						currentProject.Options.Load[SqlObjClass.Role] = true;
						result = currentProject.Database1.Catalog.ReloadObjectsList();	
						currentProject.Options.Load.AsXml = opts;
					}
					else
						result = currentProject.Database1.Catalog.ReloadObjectsList(objectClass);
				}
				else if (currentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.Snapshot)
					ClearMatched(currentProject.Database1.Catalog.GetCollectionByObjectClass(objectClass));
				if (result)
				{
					if (currentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database)
					{
						currentProject.UpdateTotalProgress(string.Format(strings.Reloading, currentProject.Database2.DatabaseInfo.DatasourceDisplayName));
						currentProject.UpdateProgress(string.Format(CultureInfo.CurrentCulture, strings.Reloading, 
                            currentProject.Database2.DatabaseInfo.DatasourceDisplayName));
						currentProject.Database2.InitCatalog();
						if (objectClass == SqlObjClass.Role || objectClass == SqlObjClass.Role)
						{
							string opts = currentProject.Options.Load.AsXml;
							currentProject.Options.Load.UncheckAll();
							currentProject.Options.Load[SqlObjClass.Role] = true;
							currentProject.Options.Load[SqlObjClass.Role] = true;
							result = currentProject.Database2.Catalog.ReloadObjectsList();	
							currentProject.Options.Load.AsXml = opts;
						}
						else
							result = currentProject.Database2.Catalog.ReloadObjectsList(objectClass);

					}
					else if (currentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.Snapshot)
						ClearMatched(currentProject.Database2.Catalog.GetCollectionByObjectClass(objectClass));
					currentProject.UpdateTotalProgress(strings.MatchingObjectsDotted);
					currentProject.StageStart(ProgressStage.Matching);
					if (result)
					{
						Match(objectClass);
						currentProject.UpdateTotalProgress();
					}
					// Both sides are marked for reparsing, and the script compatibility level is
					// reset from the destination version, even when matching was skipped.
					currentProject.Database1.NeedReparsing = true;
					currentProject.Database2.NeedReparsing = true;
					SetCompatibilityLevel();
				}
			}
			catch (ECancelException ex)
			{
				CurrentProject.HandleCancel(ex);
				result = false;
			}

			return result;
		}

		/// <summary>
		/// Maps the destination catalog's version number to a script compatibility level. For
		/// example, 110 gives Sql2012 and 130 gives Sql2016. Any version not listed falls back to
		/// Sql70.
		/// </summary>
		internal void SetCompatibilityLevel()
		{
			switch (currentProject.DestinationDatabase.Catalog.Description.Version)
			{
				case 70:
					currentProject.Options.ScriptCompatibility = ScriptCompatibilityLevel.Sql70;
					break;
				case 80:
					currentProject.Options.ScriptCompatibility = ScriptCompatibilityLevel.Sql2000;
					break;
				case 90:
					currentProject.Options.ScriptCompatibility = ScriptCompatibilityLevel.Sql2005;
					break;
				case 100: case 105: // SQL Server 2008R2 also is 105 compatibility
					currentProject.Options.ScriptCompatibility = ScriptCompatibilityLevel.Sql2008;
					break;
				case 110:
					currentProject.Options.ScriptCompatibility = ScriptCompatibilityLevel.Sql2012;
					break;
                case 120:
                    currentProject.Options.ScriptCompatibility = ScriptCompatibilityLevel.Sql2014;
                    break;
                case 130:
                    currentProject.Options.ScriptCompatibility = ScriptCompatibilityLevel.Sql2016;
                    break;
				default:
					currentProject.Options.ScriptCompatibility = ScriptCompatibilityLevel.Sql70;
					break;
			}
		}
        #endregion

		#region Implementation of IStructureCatalog
		/// <summary>
		/// Returns null when no collection exists for the class, and also when the stored value is
		/// not a MatchedObjectsCollection. The typed properties below inherit this null result.
		/// </summary>
		public IMatchedObjectsCollection this[SqlObjClass objectClass]
		{
			get
			{
				if (CollectionsByObjectClass.ContainsKey(objectClass))
					return CollectionsByObjectClass[objectClass] as MatchedObjectsCollection;
				else return null;
			}
		}

		public IMatchedObjectsCollection MixedRoles { get { return this[SqlObjClass.Role]; } }
		public IMatchedObjectsCollection Tables { get { return this[SqlObjClass.Table]; } }
		public IMatchedObjectsCollection Procedures { get { return this[SqlObjClass.Procedure]; } }
		public IMatchedObjectsCollection Views { get { return this[SqlObjClass.View]; } }
		public IMatchedObjectsCollection Functions { get { return this[SqlObjClass.Function]; } }
		public IMatchedObjectsCollection Triggers { get { return this[SqlObjClass.Trigger]; } }
		public IMatchedObjectsCollection Rules { get { return this[SqlObjClass.Rule]; } }
		public IMatchedObjectsCollection Defaults { get { return this[SqlObjClass.Default]; } }
		public IMatchedObjectsCollection Roles { get { return this[SqlObjClass.Role]; } }
		public IMatchedObjectsCollection AppRoles { get { return this[SqlObjClass.Role]; } }
		public IMatchedObjectsCollection Users { get { return this[SqlObjClass.User]; } }
		public IMatchedObjectsCollection DataTypes { get { return this[SqlObjClass.DataType]; } }
		#endregion

		/// <summary>
		/// True only for a non-null string that matches the shared isGuid pattern; null gives false
		/// without running the pattern.
		/// </summary>
		internal static bool IsGuid(string candidate)
		{
			bool isValid = false;

			if (candidate != null)
			{
				if (isGuid.IsMatch(candidate))
				{
					isValid = true;
				}
			}

			return isValid;
		}

        /// <summary>
        /// Recognises replication trigger names as a fixed prefix followed by 32 characters that
        /// must pass IsGuid. Below Sql2005 the prefix is 4 characters (del_, upd_ or ins_), so the
        /// name must be exactly 36 characters long. From Sql2005 on the prefix is 12 characters
        /// (MSmerge_del_, MSmerge_upd_ or MSmerge_ins_), so the length must be 44. The prefix
        /// comparison is case-sensitive.
        /// </summary>
        private static bool IsReplicationTrigger(string name, ScriptCompatibilityLevel version)
        {
            int offset = version < ScriptCompatibilityLevel.Sql2005 ? 4 : 12;
            int guidLen = 32; // guid has 32 xdigits
            string trigName;

            // A length check first means Substring below never goes out of range.
            if (name.Length != (offset + guidLen))
                return false;

            if (version < ScriptCompatibilityLevel.Sql2005)
            {
                trigName = name.Substring(0, offset);
                if (trigName != "del_" && trigName != "upd_" && trigName != "ins_")
                    return false;
            }
            else
            {
                offset = 12;
                trigName = name.Substring(0, offset);
                if (trigName != "MSmerge_del_" && trigName != "MSmerge_upd_" && trigName != "MSmerge_ins_")
                    return false;
            }

            trigName = name.Substring(offset);
            return IsGuid(trigName);
        }

        /// <summary>
        /// Case-insensitive match against a fixed list of eight DDL trigger names.
        /// </summary>
        private static bool IsDDLReplicationTrigger(string name)
        {
            return (string.Compare(name, "tr_MStran_altertable", System.StringComparison.OrdinalIgnoreCase) == 0
            || string.Compare(name, "tr_MStran_alterview", System.StringComparison.OrdinalIgnoreCase) == 0
            || string.Compare(name, "tr_MStran_altertrigger", System.StringComparison.OrdinalIgnoreCase) == 0
            || string.Compare(name, "tr_MStran_alterschemaonly", System.StringComparison.OrdinalIgnoreCase) == 0
            || string.Compare(name, "MSmerge_tr_altertable", System.StringComparison.OrdinalIgnoreCase) == 0
            || string.Compare(name, "MSmerge_tr_alterview", System.StringComparison.OrdinalIgnoreCase) == 0
            || string.Compare(name, "MSmerge_tr_altertrigger", System.StringComparison.OrdinalIgnoreCase) == 0
            || string.Compare(name, "MSmerge_tr_alterschemaonly", System.StringComparison.OrdinalIgnoreCase) == 0);
        }

        /// <summary>
        /// Matches every class in turn. On the first class that fails, which happens on cancel, all
        /// collections are cleared and false is returned, so no partial result is left behind.
        /// </summary>
        public bool Match()
        {
            foreach (SqlObjClass objetClass in CollectionsByObjectClass.Keys)
            {
                currentProject.UpdateProgress(string.Format(CultureInfo.CurrentCulture, strings.Matching, objetClass.ToString()));
				if (!Match(objetClass))
				{
					Clear();
					return false;
				}
            }
            return true;
        }

		/// <summary>
		/// Returns true when an object must stay out of matching. The checks run in this order:
		/// owner filter for that side, object type compatibility with the project's matching level,
		/// the replication trigger rules when IgnoreReplicationTriggers is on, name prefixes that
		/// mark system objects, and the Microsoft.SqlServer.Types assembly. Objects with the
		/// SelsaRen_SC_ prefix, or the change data capture prefixes at Sql2008 and later, are
		/// flagged IsSystemObject even when they are kept.
		/// </summary>
		private bool IgnoreObjectFromMatch(ISqlObject obj, ConnectionIndex index, ScriptCompatibilityLevel lvl)
		{
			if (!CheckOwner(obj.Owner, index))
				return true;
			if (!IsObjectTypeCompatible(obj.ObjectClass, currentProject.MatchingCompatibilityLevel))
				return true;

            if (obj.ObjectClass == SqlObjClass.Trigger && currentProject.Options.IgnoreReplicationTriggers)
            {
                if (IsReplicationTrigger(obj.Name, lvl))
                    return true;
            }

            if (obj.ObjectClass == SqlObjClass.DDLTrigger && currentProject.Options.IgnoreReplicationTriggers)
            {
                if (IsDDLReplicationTrigger(obj.Name))
                    return true;
            }

            if (obj.Name.StartsWith("SelsaRen_SC_", System.StringComparison.OrdinalIgnoreCase))
            {
                obj.IsSystemObject = true;
                if (!currentProject.Options.LoadSystemObjects)
                    return true;
            }

            if (lvl >= ScriptCompatibilityLevel.Sql2008)
            {
                if (obj.Name.StartsWith("fn_cdc_get_", StringComparison.OrdinalIgnoreCase)
                    || obj.Name.StartsWith("tr_MScdc_ddl_event", StringComparison.OrdinalIgnoreCase))
                {
                    obj.IsSystemObject = true;
                    if (!currentProject.Options.LoadSystemObjects)
                        return true;
                }
            }

            if ((obj.ObjectClass == SqlObjClass.Assembly)
              && (string.Equals(obj.Name, "Microsoft.SqlServer.Types", StringComparison.OrdinalIgnoreCase)))
            {
                // The assembly stays in only when system objects are loaded and the side's level
                // is Sql2008 or later.
                if ((false == currentProject.Options.LoadSystemObjects) || lvl < ScriptCompatibilityLevel.Sql2008)
                    return true;
            }
			return false;
		}

		/// <summary>
		/// Rebuilds the pairs for one class in four passes over both sides. Pass 1 finds a target
		/// for each source object and pass 2 finds a source for each target that is still
		/// unmatched. Pass 3 adds the leftover source objects as source-only entries and pass 4
		/// adds the leftover target objects as target-only entries. Because every pairing sets
		/// Matched on both objects, each object ends up in exactly one entry unless it was ignored.
		/// </summary>
		public bool Match(SqlObjClass objectType)
		{
			bool result = true;
            int cnt = 0;

            // options 
            if (objectType == SqlObjClass.Unknown)
            {
                Clear(objectType);
                if (false == currentProject.Options.IgnoreDatabaseProperties)
                {
                    if (0 < currentProject.Database1.Catalog.ExProperties.Count || 0 < currentProject.Database2.Catalog.ExProperties.Count)
                    {
                        SqlDatabaseProperties src = new SqlDatabaseProperties(currentProject.Database1.Catalog.ExProperties);
                        src.Formater = currentProject.Database1.Catalog.FormatProvider;
                        SqlDatabaseProperties dst = new SqlDatabaseProperties(currentProject.Database2.Catalog.ExProperties);
                        dst.Formater = currentProject.Database2.Catalog.FormatProvider;
                        CreateCatalogObjectInstance(SqlObjClass.Unknown, src, dst);
                    }
                }
                return true;
            }

            if (currentProject.Options.Load[objectType] == false)
			{
				return true;
			}
			Clear(objectType);
			IObjectsCollection c1 = currentProject.Database1.Catalog.GetCollectionByObjectClass(objectType);
			IObjectsCollection c2 = currentProject.Database2.Catalog.GetCollectionByObjectClass(objectType);

            // Each side's level comes from its own server version: 100 or higher gives Sql2008, 90
            // to 99 gives Sql2005, and anything lower gives Sql2000. For example, 110 gives
            // Sql2008.
            ScriptCompatibilityLevel cl1 = currentProject.Database1.Catalog.Description.ServerVersion >= 100 ?
                ScriptCompatibilityLevel.Sql2008 :
                (currentProject.Database1.Catalog.Description.ServerVersion >= 90 ?
                    ScriptCompatibilityLevel.Sql2005 :
                    ScriptCompatibilityLevel.Sql2000);

            ScriptCompatibilityLevel cl2 = currentProject.Database2.Catalog.Description.ServerVersion >= 100 ?
                ScriptCompatibilityLevel.Sql2008 :
                (currentProject.Database2.Catalog.Description.ServerVersion >= 90 ?
                    ScriptCompatibilityLevel.Sql2005 :
                    ScriptCompatibilityLevel.Sql2000);

			try 
			{
				foreach (SqlObject obj1 in c1)
				{
                    // The counter is shared across all four passes, so cancel is checked at the
                    // 1st, 101st, 201st and so on item overall.
                    if (cnt++ % 100 == 0)
					    CurrentProject.CheckCancel();
					if (!IgnoreObjectFromMatch(obj1, ConnectionIndex.Master, cl1))
					{
						SqlObject obj2 = MatchTargetObject(obj1, currentProject.Database2.Catalog);
						// If the target found has a different owner, but the source also holds an
						// object with that target's owner and name, the pair is dropped. That
						// leaves the target free for the source object with the same owner.
						if (obj2 != null && obj1.Owner != obj2.Owner && currentProject.Database1.Catalog.GetObject(obj2.ObjectClass, 
                            obj2.Owner, obj2.Name) is SqlObject)
							obj2 = null;

                        // A target that is already paired, or whose owner is filtered out on the
                        // target side, is skipped. The source object then stays unmatched for the
                        // later passes.
                        if (obj2 != null && obj2.Matched == false && CheckOwner(obj2.Owner, ConnectionIndex.Target))
						{
							obj2.Matched = true;
							obj1.Matched = true;
							CreateCatalogObjectInstance(objectType, obj1, obj2);
						}
					}
				}
				foreach (SqlObject obj2 in c2)
				{
                    if (cnt++ % 100 == 0)
					    CurrentProject.CheckCancel();
					if (!IgnoreObjectFromMatch(obj2, ConnectionIndex.Target, cl2) && obj2.Matched == false)
					{
						// MatchSourceObject only searches in MapOwners mode; otherwise it returns
						// null and this target falls through to the target-only pass.
						SqlObject obj1 = MatchSourceObject(obj2, currentProject.Database1.Catalog);
						if (obj1 != null && !obj1.Matched && CheckOwner(obj1.Owner, ConnectionIndex.Master))
						{
							obj1.Matched = true;
							obj2.Matched = true;
							CreateCatalogObjectInstance(objectType, obj1, obj2);
						}
					}
				}
				// Whatever is still unmatched here has no partner, so it is added with a null
				// target.
				foreach (SqlObject obj in c1)
				{
                    if (cnt++ % 100 == 0)
					    CurrentProject.CheckCancel();
					if (false == IgnoreObjectFromMatch(obj, ConnectionIndex.Master, cl1) && false == obj.Matched)
					{
						obj.Matched = true;
						CreateCatalogObjectInstance(objectType, obj, null);
					}
				}
				foreach (SqlObject obj in c2)
				{
                    if (cnt++ % 100 == 0)
					    CurrentProject.CheckCancel();
					if (false == IgnoreObjectFromMatch(obj, ConnectionIndex.Target, cl2) && false == obj.Matched)
					{
						obj.Matched = true;
						CreateCatalogObjectInstance(objectType, null, obj);
					}
				}
			}
			catch (ECancelException ex)
			{
				CurrentProject.HandleCancel(ex);
				result = false;
			}

			return result;
		}

		/// <summary>
		/// Adds 24 for each side that is a script folder or source control, giving 0, 24 or 48.
		/// </summary>
		public int CountScriptFolderItems
		{
			get
			{
				int count = 0;
				DiffDataSourceType diffSourceType = currentProject.Database1.DatabaseInfo.DiffSourceType;
				if (diffSourceType == DiffDataSourceType.SourceControl ||
					diffSourceType == DiffDataSourceType.ScriptFolder)
				{
					count += 24;
				}
				diffSourceType = currentProject.Database2.DatabaseInfo.DiffSourceType;
				if (diffSourceType == DiffDataSourceType.SourceControl ||
					diffSourceType == DiffDataSourceType.ScriptFolder)
				{
					count += 24;
				}
				return count;
			}
		}

		public void ReloadAndParseScriptFolder(bool refresh, bool doRetrievingFromSC, out string errors)
		{
			errors = "";
		}
        /// <summary>
        /// Rebuilds the owner filter from the user lists of ConnectionIndex 1 and 2, adding every
        /// user as checked. A null list is skipped, and cancel is checked before each user is
        /// added. The finally block writes the completion log line even on cancel.
        /// </summary>
        public bool ReloadUsers()
        {
            AppLog.Info(strings.ReloadingUsersSchemas);
            bool result = true;
            CurrentProject.StageStart(ProgressStage.Reloading);
            try
            {
                ownersFilter.Clear();
                for (int i = 1; i < 3; ++i)
                {
                    string[] users = currentProject.Databases((ConnectionIndex)i).GetUsersList();
                    if (users != null)
                        foreach (string usr in users)
                        {
                            CurrentProject.CheckCancel();
                            ownersFilter.AddNew(true, usr);
                        }
                }
            }
            catch (ECancelException ex)
            {
                CurrentProject.HandleCancel(ex);
                result = false;
            }
            finally
            {
                AppLog.Info(strings.UsersSchemasListReloaded);
            }
            return result;
        }
        /// <summary>
        /// Finds the target partner for a source object. Application roles, stoplists,
        /// server-scoped objects, principals, schemas, roles, and data types when either server is
        /// below 90 are looked up by owner and name, then by name alone, whatever the owner mode.
        /// Otherwise EqualOwners needs the same owner, MapOwners tries the object's own owner first
        /// and then each mapped owner, and any other mode falls back to a lookup by name alone.
        /// </summary>
        private SqlObject MatchTargetObject(SqlObject objMaster, IScripting targetCatalog)
		{
			SqlObject resultObject = null;
			if (   objMaster.ObjectClass == SqlObjClass.AppRole
                || objMaster.ObjectClass == SqlObjClass.FulltextStopList
                || (objMaster is ISql2005ServerScopedObject)
                || (objMaster is ISql2005DatabasePrincipal)
                || (objMaster is Sql2005Schema)
                || (objMaster.ObjectClass == SqlObjClass.DataType 
                    && (currentProject.Database1.ServerVersion < 90
                    || currentProject.Database2.ServerVersion < 90))
                || (objMaster is SqlRole)
                )
			{
				resultObject = targetCatalog.GetObject(objMaster.ObjectClass, objMaster.Owner, objMaster.Name, 
					currentProject.Options.IgnoreCaseInNames) as SqlObject;
				if (resultObject == null)
					resultObject = targetCatalog.GetObject(objMaster.ObjectClass, objMaster.Name, currentProject.Options.IgnoreCaseInNames) as SqlObject;
				return resultObject;
			}
			switch(currentProject.Options.MatchingObjOwners)
			{
				case MatchingOwners.EqualOwners:
					resultObject = targetCatalog.GetObject(objMaster.ObjectClass, objMaster.Owner, objMaster.Name,
						currentProject.Options.IgnoreCaseInNames) as SqlObject;
					break;
				case MatchingOwners.MapOwners:
					// For example, owner dbo mapped to sales gives the list dbo, sales. The search
					// stops at the first object found that is not yet matched.
					string[] owners = ownersMap.GetMappedOwners(objMaster.Owner);
					if (owners == null)
					{
						owners = new string[1];
						owners[0] = objMaster.Owner;
					}
					else
					{
						string[] tmp = new string[owners.Length + 1];
						owners.CopyTo(tmp, 1);
						tmp[0] = objMaster.Owner;
						owners = tmp;
					}
					foreach (string owner in owners)
					{
						resultObject = targetCatalog.GetObject(objMaster.ObjectClass, owner, objMaster.Name,
							currentProject.Options.IgnoreCaseInNames) as SqlObject;
						// If every candidate is missing or already matched, the result of the last
						// lookup is returned. The caller's Matched check then rejects it.
						if (resultObject != null && !resultObject.Matched)
							break;
					}
					break;
				default:
					resultObject = targetCatalog.GetObject(objMaster.ObjectClass, objMaster.Owner, objMaster.Name, 
						currentProject.Options.IgnoreCaseInNames) as SqlObject;
					if (resultObject == null)
						resultObject = targetCatalog.GetObject(objMaster.ObjectClass, objMaster.Name, 
							currentProject.Options.IgnoreCaseInNames) as SqlObject;
					break;
			}
			return resultObject;
		}
		/// <summary>
		/// Reverse lookup used in pass 2. It returns null for the same server-scoped, principal,
		/// schema and old data type cases, and in every mode other than MapOwners. The target's own
		/// owner is tried before owners mapped from target to source.
		/// </summary>
		private SqlObject MatchSourceObject(SqlObject objTarget, IScripting masterCatalog)
		{
			if ( (objTarget is ISql2005ServerScopedObject)
                || (objTarget is ISql2005DatabasePrincipal)
				|| (objTarget is Sql2005Schema)
				|| ((objTarget.ObjectClass == SqlObjClass.DataType) 
				&& (currentProject.Database1.ServerVersion < 90 || currentProject.Database2.ServerVersion < 90)) 
				)
				return null;
			SqlObject resultObject = null;
			if (currentProject.Options.MatchingObjOwners == MatchingOwners.MapOwners)
			{
				string[] owners = ownersMap.GetMappedOwnersTargetToSource(objTarget.Owner);
				if (owners == null)
				{
					owners = new string[1];
					owners[0] = objTarget.Owner;
				}
				else
				{
					string[] tmp = new string[owners.Length + 1];
					owners.CopyTo(tmp, 1);
					tmp[0] = objTarget.Owner;
					owners = tmp;
				}
				foreach (string owner in owners)
				{
					resultObject = masterCatalog.GetObject(objTarget.ObjectClass, owner, objTarget.Name,
						currentProject.Options.IgnoreCaseInNames) as SqlObject;
					if (resultObject != null && !resultObject.Matched)
						break;
				}
			}
			return resultObject;
		}

        /// <summary>
        /// Creates a table pair, records each side's owner on the other when the owners differ, and
        /// adds the pair to the table collection and to the flat object list. The table collection
        /// must exist, because the indexer returns null for a class with no collection.
        /// </summary>
        public CatalogTable CreateCatalogTable(SqlTable sqlobj1, SqlTable sqlobj2)
		{
			CatalogTable t = new CatalogTable(sqlobj1, sqlobj2, currentProject);
			if (sqlobj1 != null && sqlobj2 != null && sqlobj1.Owner != sqlobj2.Owner)
			{
				sqlobj1.MappedOwner = sqlobj2.Owner;
				sqlobj2.MappedOwner = sqlobj1.Owner;
			}
			this[SqlObjClass.Table].Add(t);
			objects.Add(t);
			return t;
		}
    }
}
