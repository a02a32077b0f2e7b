/*
 * Resolves catalog comparison entries from names, dependency records and role membership, and
 * moves newly found dependencies into a list of objects to test for synchronization. Lookups first
 * try the keyed Objects collection and fall back to a linear name scan. The boolean
 * HandleNewDependencies decides whether one object joins the list, and the SortedList overload
 * applies it to every pending dependency before clearing the pending set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using Microsoft.Data.SqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SelsaRen.Diff.Engine.Db
{
	/// <summary>
	/// Represents the structure comparison catalog.
	/// </summary>
	/// <remarks>The StructureCatalog is a collection of objects that hold comparison results for database objects during comparison process. </remarks>
	public partial class StructureCatalog : IStructureCatalog, ICatalog, IMatchedObjectsCollection, ICollection, IEnumerable, IDisposable
	{
		#region Methods
			#region check
			#endregion check
					#region SqlObjClass.SqlDataType
					#endregion SqlObjClass.SqlDataType
					#region SqlObjClass.SqlFunction
					#endregion SqlObjClass.SqlFunction
					#region SqlObjClass.SqlDefault
					#endregion SqlObjClass.SqlDefault
					#region SqlObjClass.SqlRule
					#endregion SqlObjClass.SqlRule
					#region SqlObjClass.SqlXmlSchemaCollection
					#endregion SqlObjClass.SqlXmlSchemaCollection
					#region SqlObjClass.SqlDefault
					#endregion SqlObjClass.SqlDefault
					#region SqlObjClass.SqlRule
					#endregion SqlObjClass.SqlRule

		private CatalogObject GetCatalogObject(SqlObjClass objClass, string owner, string name)
		{
			CatalogObject obj = null;
			// Without a known class no key can be built, so only the name scan below is used. The
			// owner is part of the key only when the destination database treats the class as
			// schema-scoped.
			if (objClass != SqlObjClass.Unknown)
			{
				string key = MatchedObjectsCollection.BuildCollectionKey(objClass,
				  this.CurrentProject.DestinationDatabase.IsSchemaScoped(objClass) ? owner : string.Empty, name);
				obj = Objects[key] as CatalogObject;
			}
			// The fallback compares the name alone against either side's name and ignores class
			// and owner, so the first entry with that name wins.
			if (obj == null)
				foreach (CatalogObject catObj in Objects)
				{
					if (string.Compare(catObj.Name1, name, this.CurrentProject.Options.IgnoreCaseInNames ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) == 0
						|| string.Compare(catObj.Name2, name, this.CurrentProject.Options.IgnoreCaseInNames ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) == 0)
					{
						obj = catObj;
						break;
					}
				}
			return obj;
		}

		private CatalogObject GetCatalogObjectFromDependency(Dependency dep)
		{
			CatalogObject obj = null;
			SqlObjClass objClass = DatabaseMetadataCatalog.ItemClassToSqlObjClass(dep.ObjectType);

			if (objClass != SqlObjClass.Unknown)
			{
				string key = MatchedObjectsCollection.BuildCollectionKey(objClass,
				  this.CurrentProject.DestinationDatabase.IsSchemaScoped(objClass) ? dep.SchemaName : string.Empty,
				  dep.ObjectName);

				obj = Objects[key] as CatalogObject;
			}
			if (obj == null)
				foreach (CatalogObject catObj in Objects)
				{
					// Each side uses its own database's case rule: Name1 is compared by
					// Database1's setting and Name2 by Database2's.
					if (string.Compare(catObj.Name1, dep.ObjectName, this.CurrentProject.Database1.Catalog.Description.IsCaseInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) == 0
						|| string.Compare(catObj.Name2, dep.ObjectName, this.CurrentProject.Database2.Catalog.Description.IsCaseInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) == 0)
					{
						obj = catObj;
						break;
					}
				}

			return obj;
		}

		private CatalogObject[] GetMembers(SqlRole role)
		{
			List<CatalogObject> memberList = new List<CatalogObject>();
			try
			{
				foreach (string name in role.Members.Keys)
				{
					// Member names are looked up as roles first, then as users; names found as
					// neither are left out.
					string key = MatchedObjectsCollection.BuildCollectionKey(SqlObjClass.Role, string.Empty, name);
					CatalogObject obj = Objects[key] as CatalogObject;
					if (obj == null)
					{
						key = MatchedObjectsCollection.BuildCollectionKey(SqlObjClass.User, string.Empty, name);
						obj = Objects[key] as CatalogObject;
					}
					if (obj != null)
						memberList.Add(obj);
				}
			}
			catch (Exception)
			{
			}
			return memberList.ToArray();
		}

		private bool HandleNewDependencies(CatalogObject obj,
		  CatalogObject objParent,
		  ArrayList listForTest)
		{
			// Only compared, sync-allowed objects that are not already in the script are
			// considered.
			if (obj != null
				&& AllowSync(obj)
				&& obj.Compared
				&& !obj.IncludeInSyncScript)
			{
				if (this.IncludeDifferentObjects(obj, objParent) || obj.InSourceOnly)
				{
					// The flag is set to the opposite of TreatSyncListAsExclude.
					obj.CheckedForSynchronize = !this.CurrentProject.Options.CommonGeneral.TreatSyncListAsExclude;
					listForTest.Add(obj);
					return true;
				}
			}
			return false;
		}

		private void HandleNewDependencies(ArrayList listForTest,
		  SortedList<string, ParentDep> newDependencies)
		{
			if (newDependencies.Count > 0)
			{
				foreach (ParentDep dependency in newDependencies.Values)
				{
					// If the dependent object was not added and both sides are tables, the parent
					// is tried instead, with the roles swapped.
					if (!this.HandleNewDependencies(dependency.Obj,
							dependency.Parent,
							listForTest) &&
						dependency.Obj.ObjectClass == SqlObjClass.Table &&
						dependency.Parent.ObjectClass == SqlObjClass.Table)
					{
						HandleNewDependencies(dependency.Parent,
							dependency.Obj,
							listForTest);
					}
				}
				// Clearing prevents the same pending dependencies from being handled again on a
				// later call.
				newDependencies.Clear();
			}
		}
		#endregion methods

	}
}
