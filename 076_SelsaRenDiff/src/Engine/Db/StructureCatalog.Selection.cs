/*
 * Marks catalog objects as checked from an XML selection profile and, when needed, works out
 * dependencies across both databases before building the sorted object arrays used for
 * synchronization. UpdateSelection passes each child element of the profile to every per-class
 * collection, while an OptionGroup element stores the profile text as load options.
 * InvestigateOrderAndDependencies saves the check state with PushChecked, parses and orders
 * Database1 then Database2, investigates dependencies and fills ObjectsCheckedForSync,
 * AllObjectsForSync and DependentObjects. When needInvestigateOrderAndDependencies is false, it
 * skips parsing and only re-checks the dependent objects from the last full run.
 */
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

		public void UpdateSelection(string checkedAsXml, bool ignoreNewObjects, long bitwise = 0L)
		{
			// A null or empty profile leaves the current selection unchanged.
			if (string.IsNullOrEmpty(checkedAsXml))
			{
				return;
			}
			try
			{
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.XmlResolver = null;
				xmlDocument.LoadXml(checkedAsXml);
				{
					foreach (XmlElement childNode in xmlDocument.DocumentElement.ChildNodes)
					{
						if (childNode.Name == "OptionGroup")
						{
							// The whole profile text is assigned, not just this element.
							CurrentProject.Options.Load.AsXml = checkedAsXml;
							continue;
						}
						foreach (SqlObjClass key in CollectionsByObjectClass.Keys)
						{
							// Every collection gets the same fragment, each for its own object
							// class.
							this[key].UpdateSelection(childNode.OuterXml, ignoreNewObjects);
						}
					}
					return;
				}
			}
			catch
			{
				// Any failure while loading or applying the profile becomes this one exception,
				// and the original exception is not kept.
				throw new DiffApplicationException(strings.CouldNotReadSelectionProfile);
			}
		}

		public bool InvestigateOrderAndDependencies()
		{
			if (!needInvestigateOrderAndDependencies)
			{
				if (CurrentProject.Options.IncludeDependentObjects)
				{
					// A saved state is popped before a new push whenever HasPushed is true.
					if (HasPushed)
					{
						PopChecked();
					}
					PushChecked();
					foreach (CatalogObject catalogObject in DependentObjects)
					{
						catalogObject.CheckedForSynchronize = true;
					}
				}
				// The sync arrays keep their values from the last full run.
				return true;
			}
			CurrentProject.StageStart(ProgressStage.Parsing, -1L);
			bool result = true;
			try
			{
				UnbindSchemaBindingActions.List.Clear();
				if (HasPushed)
				{
					PopChecked();
				}
				PushChecked();
				// Saved here and written back before returning, so the option ends as it started
				// whatever the parsing steps do to it.
				bool manageOwners = CurrentProject.Options.ManageOwners;
				int orderedObjectCount = 0;
				int objectCount = 0;
				List<CatalogObject> checkedObjects = new List<CatalogObject>();
				foreach (CatalogObject @object in objects)
				{
					@object.EnforceCreate = false;
					@object.EnforceDrop = false;
					if (@object.IncludeInSyncScript)
					{
						checkedObjects.Add(@object);
						objectCount++;
					}
					// Users are left out of this count only when IgnoreInvalidObjects is set.
					// Example: two checked tables give 2, so parsing runs; a single checked table
					// with neither option set gives 1, and parsing is skipped.
					if (@object.IncludeInSyncScript && (@object.ObjectClass != SqlObjClass.User || !CurrentProject.Options.IgnoreInvalidObjects) && @object.ObjectClass != SqlObjClass.Unknown && @object.ObjectClass != SqlObjClass.PartitionScheme && @object.ObjectClass != SqlObjClass.PartitionFunction && @object.ObjectClass != SqlObjClass.Service && @object.ObjectClass != SqlObjClass.Assembly && @object.ObjectClass != SqlObjClass.Assembly)
					{
						orderedObjectCount++;
					}
				}
				if (orderedObjectCount > 1 || CurrentProject.Options.IncludeDependentObjects || CurrentProject.Options.ManageOwners)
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
					// Database1 is parsed before Database2. Outside GUI mode and rollback, a
					// separator and heading are written first.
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
				List<CatalogObject> allObjects = new List<CatalogObject>();
				objectCount = 0;
				{
					foreach (CatalogObject @object in Objects)
					{
						if (@object.IncludeInSyncScript)
						{
							allObjects.Add(@object);
							objectCount++;
						}
					}
					// Example: 3 objects checked before and 5 included now gives 2, the objects
					// added by the dependency investigation.
					int addedCount = allObjects.Count - checkedObjects.Count;
					List<CatalogObject> dependentObjects = new List<CatalogObject>();
					if (addedCount > 0)
					{
						objectCount = 0;
						foreach (CatalogObject includedObject in allObjects)
						{
							bool wasChecked = false;
							// Every included object is compared with every checked object, so the
							// cost grows with the product of the two counts.
							foreach (CatalogObject checkedObject in checkedObjects)
							{
								if (includedObject == checkedObject)
								{
									wasChecked = true;
									break;
								}
							}
							if (!wasChecked)
							{
								dependentObjects.Add(includedObject);
								objectCount++;
							}
						}
					}
					// The three lists are sorted separately, so each array keeps its own order.
					SortCatalogObjectsArray(ref checkedObjects);
					SortCatalogObjectsArray(ref allObjects);
					SortCatalogObjectsArray(ref dependentObjects);
					ObjectsCheckedForSync = new CatalogObject[checkedObjects.Count];
					checkedObjects.CopyTo(ObjectsCheckedForSync);
					AllObjectsForSync = new CatalogObject[allObjects.Count];
					allObjects.CopyTo(AllObjectsForSync);
					DependentObjects = new CatalogObject[dependentObjects.Count];
					dependentObjects.CopyTo(DependentObjects);
					CurrentProject.Options.ManageOwners = manageOwners;
					// The next call takes the short path at the top.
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
	}
}
