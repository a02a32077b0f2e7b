using SelsaRen.Common.MsSQL;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;

namespace SelsaRen.Diff.Engine.Db
{
	public partial class StructureCatalog : IStructureCatalog, ICatalog, IMatchedObjectsCollection, ICollection, IEnumerable, IDisposable
	{
		public void CopyTo(Array array, int index)
		{
			Objects.CopyTo(array, index);
		}

		public int Count => Objects.Count;

		public bool IsSynchronized => Objects.IsSynchronized;

		public object SyncRoot => Objects.SyncRoot;

		public void Dispose()
		{
			// This follows the standard dispose pattern. Finalization is suppressed once managed
			// cleanup has run.
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}

		public IEnumerator GetEnumerator()
		{
			return Objects.GetEnumerator();
		}

		public bool Add(IMatchedObject obj)
		{
			return Objects.Add(obj);
		}

		public ICollection AsICollection => Objects.AsICollection;

		public IDictionary AsIDictionary => Objects.AsIDictionary;

		public string Caption
		{
			get
			{
				return "StructureObjects";
			}
			set
			{
			}
		}

		public string CheckedAsXml
		{
			get
			{
				StringBuilder stringBuilder = new StringBuilder("");
				stringBuilder.AppendFormat("<SelectionProfile CatalogType=\"{0}\">\r\n", GetType().Name);
				stringBuilder.Append(CurrentProject.Options.Load.AsXml);
				foreach (SqlObjClass key in CollectionsByObjectClass.Keys)
				{
					stringBuilder.Append(this[key].CheckedAsXml);
				}
				stringBuilder.AppendFormat("</SelectionProfile>\r\n");
				return stringBuilder.ToString();
			}
		}

		public void Clear()
		{
			foreach (object value in CollectionsByObjectClass.Values)
			{
				((IMatchedObjectsCollection)value).Clear();
			}
			Objects.Clear();
			MixedRoles.Clear();
			Compared.Clear();
			// The arrays are reset to empty rather than null, so readers can enumerate them
			// without a null check.
			ObjectsCheckedForSync = new CatalogObject[0];
			DependentObjects = new CatalogObject[0];
			AllObjectsForSync = new CatalogObject[0];
			dependentObjectsChecks = new Hashtable();
			UnbindSchemaBindingActions.List.Clear();
		}

		public bool Compare()
		{
			AppLog.Info(strings.ComparingObjects + ":");
			CurrentProject.StageStart(ProgressStage.Comparing, CountCheckedForComparison);
			bool result = true;
			// Ignoring file groups also forces data compression to be ignored.
			if (CurrentProject.Options.IgnoreFileGroups)
			{
				CurrentProject.Options.IgnoreDataCompression = true;
			}
			if (CurrentProject.Options.IgnoreNewObjects)
			{
				CompareAll = false;
			}
			ScriptCompatibilityLevel scriptCompatibility = CurrentProject.Options.ScriptCompatibility;
			// Comparison runs under the comparison compatibility level. The user's scripting level
			// is restored in the finally block, even after a cancel.
			CurrentProject.Options.ScriptCompatibility = CurrentProject.ComparisonCompatibilityLevel;
			BodiesHelper.PrepareOptions(CurrentProject.Options);
			int num = 0;
			if (!CoreProject.IsGuiMode && !IsRecompare)
			{
				CurrentProject.Message("-------------------------------------------------------------------------------");
				CurrentProject.Message("Comparing objects:");
				CurrentProject.Message("-------------------------------------------------------------------------------");
			}
			try
			{
				Compared.Clear();
				foreach (MatchedObjectsCollection value in CollectionsByObjectClass.Values)
				{
					if (value.Count > 0 && ((value.CompareAll || value.CountCheckedForComparison > 0) && !IsRecompare))
					{
						CurrentProject.Message("\t" + value.Caption + ":");
					}
					foreach (CatalogObject item in value)
					{
						// Without CompareAll, an object is compared when its check state agrees
						// with the list mode. In include mode that means checked, and in exclude
						// mode it means unchecked.
						if (value.CompareAll || (item.CheckedForComparison && !CurrentProject.Options.CommonGeneral.TreatListAsExclude) || (!item.CheckedForComparison && CurrentProject.Options.CommonGeneral.TreatListAsExclude))
						{
							if (CoreProject.IsGuiMode)
							{
								CurrentProject.UpdateProgress(string.Format(strings.Comparing, (item.ObjectClass == SqlObjClass.DatabaseAuditSpecification) ? CurrentProject.GetQualifiedName(string.Empty, item.Name) : CurrentProject.GetQualifiedName(item.Owner, item.Name)));
							}
							else if (!IsRecompare)
							{
								CurrentProject.Message("\t\t" + ((item.ObjectClass == SqlObjClass.DatabaseAuditSpecification) ? CurrentProject.GetQualifiedName(string.Empty, item.Name) : CurrentProject.GetQualifiedName(item.Owner, item.Name)));
							}
							item.Compare();
							if (item.Compared)
							{
								num++;
								Compared.Add(item);
							}
						}
					}
					if (value.Count > 0 && ((value.CompareAll || value.CountCheckedForComparison > 0) && !IsRecompare))
					{
						CurrentProject.Message(" ");
					}
				}
				if (!IsRecompare)
				{
					CurrentProject.Message("\t" + num.ToString("n0") + " objects are successfully compared");
					CurrentProject.Message(" ");
					CurrentProject.Message("-------------------------------------------------------------------------------");
					CurrentProject.Message(" ");
				}
				// Difference counts are copied only after a full pass. A cancel keeps the previous
				// counts and empties Compared.
				CountMasterOnly = Objects.CountMasterOnly;
				CountNotEqual = Objects.CountNotEqual;
				CountEqual = Objects.CountEqual;
				CountTargetOnly = Objects.CountTargetOnly;
				CountDiffer = Objects.CountDiffer;
			}
			catch (ECancelException ex)
			{
				Compared.Clear();
				CurrentProject.HandleCancel(ex);
				result = false;
			}
			finally
			{
				CurrentProject.Options.ScriptCompatibility = scriptCompatibility;
			}
			return result;
		}

		public bool CompareAll
		{
			get
			{
				// Reading this property always throws. Only assignment is supported, and it passes
				// the value on to every per-class collection.
				throw new DiffApplicationException(strings.PropertyCheckAllBeforeCompareNotSupported);
			}
			set
			{
				foreach (object value2 in CollectionsByObjectClass.Values)
				{
					((IMatchedObjectsCollection)value2).CompareAll = value;
				}
			}
		}

		public bool Contains(string key)
		{
			return Objects.Contains(key);
		}

		public bool Contains(string type, string owner, string name)
		{
			return Objects.Contains(type, owner, name);
		}

		public bool Contains(string owner, string name)
		{
			return Objects.Contains(owner, name);
		}

		public int CountCheckedAndDiffer => Objects.CountCheckedAndDiffer;

		public int CountCheckedForComparison => Objects.CountCheckedForComparison;

		public int CountCheckedForSynchronize => Objects.CountCheckedForSynchronize;

		public int CountDiffer { get; private set; }

		public int CountEqual { get; private set; }

		public int CountMasterOnly { get; private set; }

		public int CountNotEqual { get; private set; }

		public int CountTargetOnly { get; private set; }

		public void Exclude(string[] regExps)
		{
			Objects.Exclude(regExps);
		}

		public bool HasObjectsToCompare => Objects.HasObjectsToCompare;

		public bool HasObjectsToSynchronize
		{
			get
			{
				foreach (ComparedObject @object in Objects)
				{
					if (@object.IncludeInSyncScript)
					{
						return true;
					}
				}
				return false;
			}
		}

		public void Include(string[] regExps)
		{
			Objects.Include(regExps);
		}

		public IMatchedObject this[string key]
		{
			get
			{
				return Objects[key];
			}
			set
			{
				Objects[key] = value;
			}
		}

		public IMatchedObject this[int key]
		{
			get
			{
				return Objects[key];
			}
			set
			{
				Objects[key] = value;
			}
		}

		public bool Loaded { get; private set; }

		public SqlObjClass ObjectClass
		{
			get
			{
				return SqlObjClass.Unknown;
			}
			set
			{
			}
		}

		public bool Reload()
		{
			return Reload(null, forceRefresh: true, ignoreLoadingScriptFolder: false);
		}

		public bool Reload(bool forceRefresh, bool ignoreLoadingScriptFolder)
		{
			return Reload(null, forceRefresh, ignoreLoadingScriptFolder);
		}

		public bool ResetCheckedForComparison()
		{
			return Objects.ResetCheckedForComparison();
		}

		public bool SetCheck(bool check)
		{
			return Objects.SetCheck(check);
		}

		public bool SetCheck(string owner, string name, bool check)
		{
			return Objects.SetCheck(owner, name, check);
		}

		public bool SetCheckForSynchronize(bool check)
		{
			foreach (IMatchedObject @object in Objects)
			{
				// Only objects that were compared and found different have their sync check
				// changed.
				if (@object.Compared && !@object.Equal)
				{
					@object.CheckedForSynchronize = check;
				}
			}
			return true;
		}

		public void UpdateSelection(string checkedAsXml, bool ignoreNewObjects, long bitwise = 0L)
		{
			if (string.IsNullOrEmpty(checkedAsXml))
			{
				return;
			}
			try
			{
				XmlDocument xmlDocument = new XmlDocument();
				// A null resolver stops the XML loader from fetching external resources.
				xmlDocument.XmlResolver = null;
				xmlDocument.LoadXml(checkedAsXml);
				{
					foreach (XmlElement childNode in xmlDocument.DocumentElement.ChildNodes)
					{
						// An OptionGroup element restores the load options from the whole profile.
						// Every other element is offered to each per-class collection, which picks
						// what applies to it.
						if (childNode.Name == "OptionGroup")
						{
							CurrentProject.Options.Load.AsXml = checkedAsXml;
							continue;
						}
						foreach (SqlObjClass key in CollectionsByObjectClass.Keys)
						{
							this[key].UpdateSelection(childNode.OuterXml, ignoreNewObjects);
						}
					}
					return;
				}
			}
			catch
			{
				// Any failure here, including malformed XML, is reported as an unreadable
				// selection profile.
				throw new DiffApplicationException(strings.CouldNotReadSelectionProfile);
			}
		}

		public string DifferencesFilterAsXml
		{
			get
			{
				StringBuilder stringBuilder = new StringBuilder("<DiffFilterByCollection>\r\n");
				foreach (IStructureCollection value in CollectionsByObjectClass.Values)
				{
					stringBuilder.Append(value.DifferencesFilterAsXml);
				}
				stringBuilder.Append("</DiffFilterByCollection>");
				return stringBuilder.ToString();
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					return;
				}
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.XmlResolver = null;
				xmlDocument.LoadXml(value);
				foreach (XmlElement childNode in xmlDocument.DocumentElement.ChildNodes)
				{
					if (childNode.HasAttribute("ObjectClass"))
					{
						// ObjectClass is stored as the numeric enum value. A non-numeric attribute
						// throws here, and classes without a matching structure collection are
						// skipped.
						SqlObjClass key = (SqlObjClass)ulong.Parse(childNode.GetAttribute("ObjectClass"));
						if (CollectionByType(key) is IStructureCollection structureCollection)
						{
							structureCollection.DifferencesFilterAsXml = childNode.OuterXml;
						}
					}
				}
			}
		}

		public void DisconnectAll()
		{
			CurrentProject.Database1.CloseConnection();
			CurrentProject.Database2.CloseConnection();
		}

		/// <summary>
		/// A snapshot exists only between PushChecked and PopChecked.
		/// </summary>
		public bool HasPushed => checkedObjectList != null;

		public bool InvestigateOrderAndDependencies()
		{
			// When no new investigation is needed, the dependent list from the last run is reused.
			// The selection is re-snapshotted first and those dependents are checked again.
			if (!needInvestigateOrderAndDependencies)
			{
				if (CurrentProject.Options.IncludeDependentObjects)
				{
					if (HasPushed)
					{
						PopChecked();
					}
					PushChecked();
					CatalogObject[] dependentObjects = DependentObjects;
					foreach (CatalogObject catalogObject in dependentObjects)
					{
						catalogObject.CheckedForSynchronize = true;
					}
				}
				return true;
			}
			CurrentProject.StageStart(ProgressStage.Parsing, -1L);
			bool result = true;
			try
			{
				UnbindSchemaBindingActions.List.Clear();
				// Any earlier snapshot is restored before a new one is taken, so the saved state
				// always reflects the user's own selection and not dependents added by an earlier
				// run.
				if (HasPushed)
				{
					PopChecked();
				}
				PushChecked();
				bool manageOwners = CurrentProject.Options.ManageOwners;
				int num = 0;
				int num2 = 0;
				List<CatalogObject> list = new List<CatalogObject>();
				foreach (CatalogObject @object in objects)
				{
					@object.EnforceCreate = false;
					@object.EnforceDrop = false;
					if (@object.IncludeInSyncScript)
					{
						list.Add(@object);
						num2++;
					}
					// This count leaves out users (when invalid objects are ignored) and several
					// storage and assembly classes. Parsing both databases runs only when more
					// than one remaining object needs ordering, or when dependents or owner
					// management are requested.
					if (@object.IncludeInSyncScript && (@object.ObjectClass != SqlObjClass.User || !CurrentProject.Options.IgnoreInvalidObjects) && @object.ObjectClass != SqlObjClass.FullTextIndex && @object.ObjectClass != SqlObjClass.PartitionScheme && @object.ObjectClass != SqlObjClass.PartitionFunction && @object.ObjectClass != SqlObjClass.Service && @object.ObjectClass != SqlObjClass.Assembly && @object.ObjectClass != SqlObjClass.AssemblyFile)
					{
						num++;
					}
				}
				if (num > 1 || CurrentProject.Options.IncludeDependentObjects || CurrentProject.Options.ManageOwners)
				{
					if (CoreProject.IsGuiMode)
					{
						CurrentProject.UpdateProgress(string.Format(CultureInfo.CurrentCulture, strings.ParsingDependenciesIn, CurrentProject.Database1.DatabaseInfo.DatasourceDisplayName));
					}
					else if (!m_isRollback)
					{
						CurrentProject.WriteLine("-------------------------------------------------------------------------------");
						CurrentProject.WriteLine("Parsing dependencies in:");
						CurrentProject.UpdateProgress(string.Format(CultureInfo.CurrentCulture, strings.ParsingDependenciesIn, CurrentProject.Database1.DatabaseInfo.DatasourceDisplayName));
					}
					CurrentProject.Database1.ParseAndOrderDatabase();
					if (CoreProject.IsGuiMode)
					{
						CurrentProject.UpdateProgress(string.Format(CultureInfo.CurrentCulture, strings.ParsingDependenciesIn, CurrentProject.Database2.DatabaseInfo.DatasourceDisplayName));
					}
					else if (!m_isRollback)
					{
						CurrentProject.UpdateProgress(string.Format(CultureInfo.CurrentCulture, strings.ParsingDependenciesIn, CurrentProject.Database2.DatabaseInfo.DatasourceDisplayName));
						CurrentProject.WriteLine("-------------------------------------------------------------------------------");
					}
					CurrentProject.Database2.ParseAndOrderDatabase();
					AppLog.Info(strings.SearchingAndCheckingDependentObjects);
					CurrentProject.UpdateProgress(strings.InvestigationDependencies);
					InvestigateDependencies();
					AppLog.Info(strings.DependentObjectsChecked);
				}
				CurrentProject.UpdateProgress(strings.SortingDependencies);
				List<CatalogObject> list2 = new List<CatalogObject>();
				num2 = 0;
				{
					foreach (CatalogObject object2 in Objects)
					{
						if (object2.IncludeInSyncScript)
						{
							list2.Add(object2);
							num2++;
						}
					}
					// The first list holds the objects the user checked before dependency
					// investigation, and the second holds everything included afterwards. The
					// difference between them is the set of dependents that were added. For
					// example, 3 checked plus 5 included gives 2 dependents in the third list.
					int num3 = list2.Count - list.Count;
					List<CatalogObject> list3 = new List<CatalogObject>();
					if (num3 > 0)
					{
						num2 = 0;
						foreach (CatalogObject item in list2)
						{
							bool flag = false;
							foreach (CatalogObject item2 in list)
							{
								if (item == item2)
								{
									flag = true;
									break;
								}
							}
							if (!flag)
							{
								list3.Add(item);
								num2++;
							}
						}
					}
					SortCatalogObjectsArray(ref list);
					SortCatalogObjectsArray(ref list2);
					SortCatalogObjectsArray(ref list3);
					ObjectsCheckedForSync = new CatalogObject[list.Count];
					list.CopyTo(ObjectsCheckedForSync);
					AllObjectsForSync = new CatalogObject[list2.Count];
					list2.CopyTo(AllObjectsForSync);
					DependentObjects = new CatalogObject[list3.Count];
					list3.CopyTo(DependentObjects);
					// ManageOwners is put back to the value it had on entry, in case investigation
					// changed it.
					CurrentProject.Options.ManageOwners = manageOwners;
					NeedInvestigateOrderAndDependencies = false;
					return result;
				}
			}
			catch (ECancelException ex)
			{
				CurrentProject.HandleCancel(ex);
				result = false;
			}
			return result;
		}

		public bool Match()
		{
			foreach (SqlObjClass key in CollectionsByObjectClass.Keys)
			{
				CurrentProject.UpdateProgress(string.Format(CultureInfo.CurrentCulture, strings.Matching, key.ToString()));
				if (!Match(key))
				{
					// One failed type clears the whole catalog, so a half-matched state is never
					// kept.
					Clear();
					return false;
				}
			}
			return true;
		}

		public bool Match(SqlObjClass objectType)
		{
			bool result = true;
			// Database properties are not loaded as a collection. They are built from the extended
			// properties of both catalogs, and only when at least one side has any, so both counts
			// being zero adds nothing.
			if (objectType == SqlObjClass.DatabaseProperties)
			{
				Clear(objectType);
				if (!CurrentProject.Options.IgnoreDatabaseProperties && (CurrentProject.Database1.Catalog.ExProperties.Count > 0 || CurrentProject.Database2.Catalog.ExProperties.Count > 0))
				{
					SqlDatabaseProperties sqlDatabaseProperties = new SqlDatabaseProperties(CurrentProject.Database1.Catalog.ExProperties);
					sqlDatabaseProperties.Formater = CurrentProject.Database1.Catalog.FormatProvider;
					SqlDatabaseProperties sqlDatabaseProperties2 = new SqlDatabaseProperties(CurrentProject.Database2.Catalog.ExProperties);
					sqlDatabaseProperties2.Formater = CurrentProject.Database2.Catalog.FormatProvider;
					CreateCatalogObjectInstance(SqlObjClass.DatabaseProperties, sqlDatabaseProperties, sqlDatabaseProperties2);
				}
				return true;
			}
			// Object types that are not selected for loading are skipped but still count as
			// success, so the caller's loop carries on.
			if (!CurrentProject.Options.Load[objectType])
			{
				return true;
			}
			result = true;
			Clear(objectType);
			IObjectsCollection collectionByObjectClass = CurrentProject.Database1.Catalog.GetCollectionByObjectClass(objectType);
			IObjectsCollection collectionByObjectClass2 = CurrentProject.Database2.Catalog.GetCollectionByObjectClass(objectType);
			// Server versions map to three levels: 100 or higher gives Sql2008, 90 to 99 gives
			// Sql2005, and anything lower gives Sql2000. For example, 95 maps to Sql2005.
			ScriptCompatibilityLevel m_sourceVersion = (CurrentProject.Database1.Catalog.Description.ServerVersion >= 100) ? ScriptCompatibilityLevel.Sql2008 : ((CurrentProject.Database1.Catalog.Description.ServerVersion >= 90) ? ScriptCompatibilityLevel.Sql2005 : ScriptCompatibilityLevel.Sql2000);
			ScriptCompatibilityLevel m_targetVersion = (CurrentProject.Database2.Catalog.Description.ServerVersion >= 100) ? ScriptCompatibilityLevel.Sql2008 : ((CurrentProject.Database2.Catalog.Description.ServerVersion >= 90) ? ScriptCompatibilityLevel.Sql2005 : ScriptCompatibilityLevel.Sql2000);
			try
			{
				// Matching runs in four passes, and their order matters. Source objects are paired
				// first, then any target object still unmatched is looked up back in the source,
				// then leftovers on each side become one-sided entries. The Matched flag makes
				// sure no object joins more than one pair.
				foreach (SqlObject item in collectionByObjectClass)
				{
					if (IgnoreObjectFromMatch(item, ConnectionIndex.Master, m_sourceVersion))
					{
						continue;
					}
					SqlObject sqlObject = MatchTargetObject(item, CurrentProject.Database2.Catalog);
					// A pairing is dropped when the target object sits under a different owner and
					// the source also has an object with the target's owner and name. That source
					// object keeps the target for its own exact-name pairing, so the target is not
					// claimed twice under two owners.
					if (sqlObject != null && CurrentProject.Database1.IsSchemaScoped(item.ObjectClass) && item.Owner != sqlObject.Owner && CurrentProject.Database1.Catalog.GetObject(sqlObject.ObjectClass, sqlObject.Owner, sqlObject.Name) is SqlObject)
					{
						sqlObject = null;
					}
					if (sqlObject != null && !sqlObject.Matched && CheckOwner(sqlObject.Owner, ConnectionIndex.Target))
					{
						sqlObject.Matched = true;
						item.Matched = true;
						CreateCatalogObjectInstance(objectType, item, sqlObject);
					}
				}
				foreach (SqlObject item2 in collectionByObjectClass2)
				{
					if (!IgnoreObjectFromMatch(item2, ConnectionIndex.Target, m_targetVersion) && !item2.Matched)
					{
						SqlObject sqlObject2 = MatchSourceObject(item2, CurrentProject.Database1.Catalog);
						if (sqlObject2 != null && !sqlObject2.Matched && CheckOwner(sqlObject2.Owner, ConnectionIndex.Master))
						{
							sqlObject2.Matched = true;
							item2.Matched = true;
							CreateCatalogObjectInstance(objectType, sqlObject2, item2);
						}
					}
				}
				// Whatever is still unmatched at this point exists only in the source, so it is
				// added with a null target.
				foreach (SqlObject item3 in collectionByObjectClass)
				{
					if (!IgnoreObjectFromMatch(item3, ConnectionIndex.Master, m_sourceVersion) && !item3.Matched)
					{
						item3.Matched = true;
						CreateCatalogObjectInstance(objectType, item3, null);
					}
				}
				// Target-only objects are added last, with a null source.
				foreach (SqlObject item4 in collectionByObjectClass2)
				{
					if (!IgnoreObjectFromMatch(item4, ConnectionIndex.Target, m_targetVersion) && !item4.Matched)
					{
						item4.Matched = true;
						CreateCatalogObjectInstance(objectType, null, item4);
					}
				}
				return result;
			}
			catch (ECancelException ex)
			{
				CurrentProject.HandleCancel(ex);
				result = false;
				return result;
			}
		}

		public void PopChecked()
		{
			if (checkedObjectList != null)
			{
				foreach (string key in checkedObjectList.Keys)
				{
					// Keys whose objects have since been removed are skipped. The snapshot is
					// discarded in every case.
					if (objects.Contains(key) && objects[key] is CatalogObject catalogObject)
					{
						catalogObject.CheckedForSynchronize = (bool)checkedObjectList[key];
					}
				}
			}
			checkedObjectList = null;
		}

		public void PushChecked()
		{
			// The snapshot is keyed by CollectionKey. Hashtable.Add throws on a duplicate key, so
			// collection keys must be unique.
			checkedObjectList = new Hashtable(objects.Count);
			foreach (CatalogObject @object in objects)
			{
				checkedObjectList.Add(@object.CollectionKey, @object.CheckedForSynchronize);
			}
		}

		public void ReloadAndParseScriptFolder(bool refresh, bool doRetrievingFromSC, out string errors)
		{
			// This always reports no errors and loads nothing.
			errors = "";
		}

		public bool ReloadLight(SqlObjClass objectClass)
		{
			bool flag = true;
			Clear(objectClass);
			CurrentProject.StageStart(ProgressStage.Reloading, -1L);
			try
			{
				// If either side is version 90 or higher, or is a script folder or source control,
				// the 2005-style objects are always created.
				if (CurrentProject.Database1.ServerVersion >= 90 || CurrentProject.Database2.ServerVersion >= 90 || CurrentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder || CurrentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl || CurrentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder || CurrentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
				{
					CurrentProject.Options.AlwaysCreate2005Objects = true;
				}
				if (CurrentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database)
				{
					CurrentProject.UpdateProgress(string.Format(CultureInfo.CurrentCulture, strings.Reloading, CurrentProject.Database1.DatabaseInfo.DatasourceDisplayName));
					CurrentProject.Database1.InitCatalog();
					// Assemblies and assembly files are reloaded together. The load options are
					// narrowed to those two classes for the reload and then restored from the
					// saved XML.
					if (objectClass == SqlObjClass.Assembly || objectClass == SqlObjClass.AssemblyFile)
					{
						string asXml = CurrentProject.Options.Load.AsXml;
						CurrentProject.Options.Load.UncheckAll();
						CurrentProject.Options.Load[SqlObjClass.Assembly] = true;
						CurrentProject.Options.Load[SqlObjClass.AssemblyFile] = true;
						flag = CurrentProject.Database1.Catalog.ReloadObjectsList();
						CurrentProject.Options.Load.AsXml = asXml;
					}
					else
					{
						flag = CurrentProject.Database1.Catalog.ReloadObjectsList(objectClass);
					}
				}
				else if (CurrentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.Snapshot)
				{
					ClearMatched(CurrentProject.Database1.Catalog.GetCollectionByObjectClass(objectClass));
				}
				// The second database is reloaded only when the first one succeeded.
				if (flag)
				{
					if (CurrentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database)
					{
						CurrentProject.UpdateProgress(string.Format(CultureInfo.CurrentCulture, strings.Reloading, CurrentProject.Database2.DatabaseInfo.DatasourceDisplayName));
						CurrentProject.Database2.InitCatalog();
						if (objectClass == SqlObjClass.Assembly || objectClass == SqlObjClass.AssemblyFile)
						{
							string asXml2 = CurrentProject.Options.Load.AsXml;
							CurrentProject.Options.Load.UncheckAll();
							CurrentProject.Options.Load[SqlObjClass.Assembly] = true;
							CurrentProject.Options.Load[SqlObjClass.AssemblyFile] = true;
							flag = CurrentProject.Database2.Catalog.ReloadObjectsList();
							CurrentProject.Options.Load.AsXml = asXml2;
						}
						else
						{
							flag = CurrentProject.Database2.Catalog.ReloadObjectsList(objectClass);
						}
					}
					else if (CurrentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.Snapshot)
					{
						ClearMatched(CurrentProject.Database2.Catalog.GetCollectionByObjectClass(objectClass));
					}
					CurrentProject.StageStart(ProgressStage.Matching, -1L);
					if (flag)
					{
						Match(objectClass);
					}
					// After a partial reload both databases must be parsed again before
					// dependencies are used.
					CurrentProject.Database1.NeedReparsing = true;
					CurrentProject.Database2.NeedReparsing = true;
					SetCompatibilityLevel();
				}
			}
			catch (ECancelException ex)
			{
				CurrentProject.HandleCancel(ex);
				flag = false;
			}
			return flag;
		}

		public bool ReloadUsers()
		{
			AppLog.Info(strings.ReloadingUsersSchemas);
			bool result = true;
			CurrentProject.StageStart(ProgressStage.Reloading, -1L);
			try
			{
				OwnersFilter.Clear();
				// Indexes 1 and 2 are the two connections. Owners from both databases go into one
				// filter, each one added already checked.
				for (int i = 1; i < 3; i++)
				{
					string[] usersList = CurrentProject.Databases((ConnectionIndex)i).GetUsersList();
					if (usersList != null)
					{
						string[] array = usersList;
						foreach (string item in array)
						{
							OwnersFilter.AddNew(true, item);
						}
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

		public static bool AllowSync(CatalogObject obj)
		{
			// System objects are excluded from sync, except assemblies and roles.
			return !obj.IsSystemObject || obj.ObjectClass == SqlObjClass.Assembly || obj.ObjectClass == SqlObjClass.Role;
		}

		public bool CheckFilter(CatalogObject obj)
		{
			// An object passes when any difference flag it has is also enabled in the filter.
			for (int i = 0; i < DifferencesFilter.Length; i++)
			{
				if (DifferencesFilter[i] && obj.Diff[i])
				{
					return true;
				}
			}
			return false;
		}

		public bool CheckOwner(string owner, ConnectionIndex dbIndex)
		{
			if (string.IsNullOrEmpty(owner))
			{
				return true;
			}
			// With Sql2005 compatibility or an empty owner, owner filtering never applies.
			if (CurrentProject.IsSql2005Compatible)
			{
				return true;
			}
			switch (CurrentProject.Options.CompareObjectsOwnedBy)
			{
			case FilteringOwners.AllOwners:
				return true;
			case FilteringOwners.CurrentOwner:
				// Under the current-owner filter, an offline database accepts any owner.
				if (!(owner == CurrentProject.Databases(dbIndex).CurrentUser))
				{
					return CurrentProject.Databases(dbIndex).IsOffline;
				}
				return true;
			case FilteringOwners.SelectedOwners:
				return OwnersFilter.Contains(owner);
			default:
				return false;
			}
		}

		/// <summary>
		/// A matched pair passes only when the owners on both sides pass the filter.
		/// </summary>
		public bool CheckOwner(IMatchedObject obj)
		{
			if (obj.Owner.Length <= 0)
			{
				return true;
			}
			if (CurrentProject.IsSql2005Compatible)
			{
				return true;
			}
			switch (CurrentProject.Options.CompareObjectsOwnedBy)
			{
			case FilteringOwners.AllOwners:
				return true;
			case FilteringOwners.CurrentOwner:
				if (obj.Owner1 == CurrentProject.Database1.CurrentUser || CurrentProject.Database1.IsOffline)
				{
					if (!(obj.Owner2 == CurrentProject.Database2.CurrentUser))
					{
						return CurrentProject.Database2.IsOffline;
					}
					return true;
				}
				return false;
			case FilteringOwners.SelectedOwners:
				if (OwnersFilter.Contains(obj.Owner1))
				{
					return OwnersFilter.Contains(obj.Owner2);
				}
				return false;
			default:
				return false;
			}
		}

		public void Clear(SqlObjClass objectClass)
		{
			// Entries are removed from the flat index first, while the per-class collection can
			// still list them, and the per-class collection is cleared after that.
			IMatchedObjectsCollection matchedObjectsCollection = this[objectClass];
			foreach (ComparedObject item in matchedObjectsCollection)
			{
				Objects.Remove(item.CollectionKey);
			}
			matchedObjectsCollection.Clear();
		}
	}
}
