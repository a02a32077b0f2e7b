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

		/// <summary>
		/// Adds the extra drop, create, alter or unbind steps needed because dep.Parent depends on
		/// dep.Obj. Returns false when the parent is fully recreated or when a function or
		/// procedure parent is recreated over a user data type, and true otherwise; a null dep, or
		/// a dep with no Obj or Parent, returns false and adds nothing.
		/// </summary>
		private bool GetAppropriateScriptActionForParentDep(ParentDep dep)
		{
			#region check

			if (dep == null)
				return false;
			if (dep.Obj == null || dep.Parent == null)
				return false;

			#endregion check

			CatalogTable parentTable = dep.Parent as CatalogTable;
			if (parentTable != null)
			{
				SqlTable parentTableSource = null;
				if (parentTable.InDestination)
					parentTableSource = parentTable.TableDestination;

				switch (dep.Obj.ObjectClass)
				{
					#region SqlObjClass.SqlDataType

					case SqlObjClass.SqlDataType:
						SqlDataType columnDataType = dep.Obj.InDestination ? dep.Obj.SqlObjectDestination as SqlDataType : null;

						if (parentTableSource != null && columnDataType != null && !dep.Parent.EnforceDrop)
						{
							foreach (SqlColumn parentColumnSource in parentTableSource.Columns)
							{
								if (parentColumnSource.UserTypeId == columnDataType.Id)
								{
									if (parentColumnSource.TypeStatement.Length == 0)
									{
										// A column whose type statement is empty cannot be altered
										// in place, so the whole parent table is forced to drop
										// and recreate. Clearing its queued actions stops partial
										// alters from running against a table that is rebuilt
										// anyway.
										dep.Parent.CheckedForSynchronize = !this.CurrentProject.Options.CommonGeneral.TreatSyncListAsExclude;
										dep.Parent.EnforceDrop = true;
										if (dep.Parent.InSource && dep.Parent.SqlObjectSource != null)
											dep.Parent.EnforceCreate = true;
										dep.Parent.DependentActions.List.Clear();
										return false;
									}

									dep.Parent.DependentActions.AddScriptAction(
										new ScriptAction(
										 dep.Parent,
										 parentTableSource,
										 parentColumnSource,
										 ScriptActionType.Alter,
										 false));
								}
							}
						}

						break;

					#endregion SqlObjClass.SqlDataType

					#region SqlObjClass.SqlFunction

					case SqlObjClass.SqlFunction:
						SqlFunction function = null;
						if (dep.Obj.InDestination)
							function = dep.Obj.SqlObjectDestination as SqlFunction;
						if (parentTableSource == null || function == null)
							break;

						foreach (SqlColumn parentColumnSource in parentTableSource.Columns)
						{
							if (parentColumnSource.IsComputed && DatabaseMetadataCatalog.ContainsFunctionCall(function, parentColumnSource.ComputedText))
							{
								// When the table is fully recreated and the function body itself
								// differs, the function is recreated as well, so no per-column
								// drop and create is queued.
								if (parentTable.NeedFullRecreate && dep.Obj.IncludeInSyncScript && dep.Obj.Different &&
									dep.Obj.Diff.Get(DiffCode.Body))
								{
									dep.Obj.EnforceDrop = true;
									if (dep.Obj.InSource && dep.Obj.SqlObjectSource != null)
										dep.Obj.EnforceCreate = true;
								}
								else
								{
									dep.Obj.DependentActions.AddScriptAction(
										new ScriptAction(
										 dep.Parent,
										 parentTableSource,
										 parentColumnSource,
										 ScriptActionType.Drop,
										 false));

									// The computed column is recreated only if the table exists in
									// the source; otherwise it is just dropped.
									if (dep.Parent.InSource && dep.Parent.SqlObjectSource != null)
										dep.Obj.DependentActions.AddScriptAction(
										 new ScriptAction(
										  dep.Parent,
										  dep.Parent.SqlObjectSource,
										  parentColumnSource,
										  ScriptActionType.Create,
										  true));
								}
							}
						}

						// Matched defaults and checks must be filled in before the loops below
						// look up each constraint's source counterpart.
						parentTable.MatchMembers();

						foreach (SqlDefaultConstraint parentColumnDefaultSource in parentTableSource.Defaults)
						{
							if (DatabaseMetadataCatalog.ContainsFunctionCall(function, parentColumnDefaultSource.Body))
							{
								// Defaults and checks that call the function go into
								// UnbindSchemaBindingActions, not the parent's own list, so they
								// are handled with the schema-binding unbind steps.
								UnbindSchemaBindingActions.AddScriptAction(
									new ScriptAction(
									 dep.Parent,
									 parentTableSource,
									 parentColumnDefaultSource,
									 ScriptActionType.Drop,
									 false));

								if (parentTable.InSource)
								{
									MatchedTablesSubobjects parentColumnDefaultDest =
										CatalogTable.GetMatchedSubObjectBySqlSubObject(parentColumnDefaultSource,
											parentTable.MatchedDefaults, false);
									// The constraint is recreated only if a matched counterpart
									// exists in the source. A constraint that is only in the
									// destination is dropped and not recreated.
									if (parentColumnDefaultDest != null && parentColumnDefaultDest.InSource)
										UnbindSchemaBindingActions.AddScriptAction(
										 new ScriptAction(
										  dep.Parent,
										  parentTable.SqlObjectSource,
										  parentColumnDefaultDest.SubObjSource,
										  ScriptActionType.Create,
										  true));
								}
							}
						}

						foreach (SqlCheckConstraint parentColumnCheckSource in parentTableSource.Checks)
						{
							if (DatabaseMetadataCatalog.ContainsFunctionCall(function, parentColumnCheckSource.Body))
							{
								UnbindSchemaBindingActions.AddScriptAction(
									new ScriptAction(
									 dep.Parent,
									 parentTableSource,
									 parentColumnCheckSource,
									 ScriptActionType.Drop,
									 false));

								if (parentTable.InSource)
								{
									MatchedTablesSubobjects parentColumnCheckDest =
										CatalogTable.GetMatchedSubObjectBySqlSubObject(parentColumnCheckSource,
											parentTable.MatchedChecks, false);
									if (parentColumnCheckDest != null && parentColumnCheckDest.InSource)
										UnbindSchemaBindingActions.AddScriptAction(
										 new ScriptAction(
										  dep.Parent,
										  parentTable.SqlObjectSource,
										  parentColumnCheckDest.SubObjSource,
										  ScriptActionType.Create,
										  true));
								}
							}
						}

						break;


					#endregion SqlObjClass.SqlFunction

					#region SqlObjClass.SqlDefault

					case SqlObjClass.SqlDefault:
						SqlDefault parentTableDefaultSource = null;
						if (dep.Obj.InDestination)
							parentTableDefaultSource = dep.Obj.SqlObjectDestination as SqlDefault;

						if (parentTableSource != null && parentTableDefaultSource != null)
						{
							// Bound defaults are matched on both name and owner, so a default with
							// the same name under another owner is not unbound.
							foreach (SqlBoundDefault defaultBoundToDatatype in parentTableSource.BoundDefaults)
								if (defaultBoundToDatatype.Name == parentTableDefaultSource.Name &&
									defaultBoundToDatatype.OwnerName == parentTableDefaultSource.Owner)
								{
									dep.Parent.DependentActions.AddScriptAction(
										new ScriptAction(
										 dep.Parent,
										 parentTableSource,
										 defaultBoundToDatatype,
										 ScriptActionType.Unbind,
										 false));
								}
						}

						break;

					#endregion SqlObjClass.SqlDefault

					#region SqlObjClass.SqlRule

					case SqlObjClass.SqlRule:
						SqlRule parentTableRuleSource = null;
						if (dep.Obj.InDestination)
							parentTableRuleSource = dep.Obj.SqlObjectDestination as SqlRule;

						if (parentTableSource != null && parentTableRuleSource != null)
						{
							foreach (SqlBoundRule ruleBoundToDatatype in parentTableSource.BoundRules)
								if (ruleBoundToDatatype.Name == parentTableRuleSource.Name &&
									ruleBoundToDatatype.OwnerName == parentTableRuleSource.Owner)
								{
									dep.Parent.DependentActions.AddScriptAction(
										new ScriptAction(
										 dep.Parent,
										 parentTableSource,
										 ruleBoundToDatatype,
										 ScriptActionType.Unbind,
										 false));
								}
						}

						break;

					#endregion SqlObjClass.SqlRule

					#region SqlObjClass.SqlXmlSchemaCollection

					case SqlObjClass.SqlXmlSchemaCollection:
						// A table column is unbound from the XML schema collection only when the
						// collection differs and the table exists on both sides.
						if (dep.Obj.Different && dep.Parent.InBoth)
						{
							dep.Obj.DependentActions.AddScriptAction(
								new ScriptAction(
								 dep.Parent,
								 dep.Parent.SqlObjectDestination,
								 null,
								 ScriptActionType.Unbind,
								 false));
						}

						break;

					#endregion SqlObjClass.SqlXmlSchemaCollection
				}
			}

			// A schema-bound function or view blocks changes to the tables, functions or views it
			// references. It is unbound whenever the referenced object differs, is forced to drop
			// or has a different name.
			if (dep.Parent.ObjectClass == SqlObjClass.SqlFunction || dep.Parent.ObjectClass == SqlObjClass.SqlView)
			{
				if (dep.Obj.ObjectClass == SqlObjClass.SqlTable || dep.Obj.ObjectClass == SqlObjClass.SqlFunction || dep.Obj.ObjectClass == SqlObjClass.SqlView)
				{
					if (dep.Parent.InDestination && dep.Obj.InDestination)
					{
						// This is skipped only for a destination-only parent that is already in
						// the sync script, because that parent is dropped anyway.
						if (!dep.Parent.InDestinationOnly || !dep.Parent.IncludeInSyncScript)
						{
							if (!dep.Obj.Equal || dep.Obj.EnforceDrop || dep.Obj.DiffNames)
							{
								ISql2005ModuleObject module2005 = dep.Parent.SqlObjectDestination as ISql2005ModuleObject;
								// Only modules that expose ISql2005ModuleObject and are schema
								// bound need the unbind step.
								if (module2005 != null && module2005.IsSchemaBound)
								{
									UnbindSchemaBindingActions.AddScriptAction(
										new ScriptAction(
										 dep.Parent,
										 dep.Parent.SqlObjectDestination,
										 null,
										 ScriptActionType.Unbind, false));
								}
							}
						}
					}
				}
			}
			if (dep.Parent.ObjectClass == SqlObjClass.SqlFunction && dep.Parent.InDestination)
			{
				SqlFunction parentFunction = dep.Parent.SqlObjectDestination as SqlFunction;
				if (parentFunction != null && dep.Obj.ObjectClass == SqlObjClass.SqlDataType)
				{
					SqlDataType parentDataType = dep.Obj.InDestination ? dep.Obj.SqlObjectDestination as SqlDataType : null;
					if (parentDataType != null)
					{
						bool dependsOnDataType = false;
						// The function depends on the data type if any parameter or the return
						// parameter uses it. The first match ends the search.
						foreach (SqlParameter parameter in parentFunction.Parameters)
							if (parameter.UserTypeId == parentDataType.Id)
							{
								dependsOnDataType = true;
								break;
							}
						if (!dependsOnDataType && parentFunction.ReturnParameter != null && parentFunction.ReturnParameter.UserTypeId == parentDataType.Id)
							dependsOnDataType = true;

						if (dependsOnDataType)
						{
							// The function is dropped before the data type changes and recreated
							// from the source if it exists there. Returning false skips the
							// remaining checks for this dependency.
							dep.Parent.DependentActions.AddScriptAction(
										 new ScriptAction(
										  dep.Parent,
										  parentFunction,
										  null,
										  ScriptActionType.Drop,
										  false));

							if (dep.Parent.InSource && dep.Parent.SqlObjectSource != null)
								dep.Parent.DependentActions.AddScriptAction(
								 new ScriptAction(
								  dep.Parent,
								  dep.Parent.SqlObjectSource,
								  null,
								  ScriptActionType.Create,
								  false));
							return false;
						}
					}
				}
			}

			if (dep.Parent.ObjectClass == SqlObjClass.SqlProcedure && dep.Parent.InDestination)
			{
				SqlProcedure parentProcedure = dep.Parent.SqlObjectDestination as SqlProcedure;
				if (parentProcedure != null && dep.Obj.ObjectClass == SqlObjClass.SqlDataType)
				{
					SqlDataType parentDataType = dep.Obj.InDestination ? dep.Obj.SqlObjectDestination as SqlDataType : null;
					if (parentDataType != null)
					{
						bool dependsOnDataType = false;
						// Only procedure parameters are checked. Unlike the function branch above,
						// this does not return early, so the XML schema collection check below
						// still runs.
						foreach (SqlParameter parameter in parentProcedure.Parameters)
							if (parameter.UserTypeId == parentDataType.Id)
							{
								dependsOnDataType = true;
								break;
							}
						if (dependsOnDataType)
						{
							dep.Parent.DependentActions.AddScriptAction(
										 new ScriptAction(
										  dep.Parent,
										  parentProcedure,
										  null,
										  ScriptActionType.Drop,
										  false));

							if (dep.Parent.InSource && dep.Parent.SqlObjectSource != null)
								dep.Parent.DependentActions.AddScriptAction(
								 new ScriptAction(
								  dep.Parent,
								  dep.Parent.SqlObjectSource,
								  null,
								  ScriptActionType.Create,
								  false));
						}
					}
				}
			}

			if (dep.Parent.ObjectClass == SqlObjClass.SqlDataType && dep.Parent.InDestination)
			{
				SqlDataType parentDataType = dep.Parent.SqlObjectDestination as SqlDataType;

				switch (dep.Obj.ObjectClass)
				{
					#region SqlObjClass.SqlDefault

					case SqlObjClass.SqlDefault:
						SqlDefault bindingDefault = dep.Obj.InDestination ? dep.Obj.SqlObjectDestination as SqlDefault : null;

						if (parentDataType != null && bindingDefault != null)
						{
							// A data type has at most one bound default and one bound rule. An
							// unbind is queued only when that binding matches dep.Obj by name and
							// owner, and then the method returns at once.
							SqlBoundDefault defaultBoundToDatatype = parentDataType.BoundDefault;
							if (defaultBoundToDatatype != null &&
								defaultBoundToDatatype.Name == bindingDefault.Name &&
								defaultBoundToDatatype.OwnerName == bindingDefault.Owner)
							{
								dep.Parent.DependentActions.AddScriptAction(
									new ScriptAction(
									 dep.Parent,
									 parentDataType,
									 defaultBoundToDatatype,
									 ScriptActionType.Unbind,
									 false));
								return true;
							}
						}

						break;

					#endregion SqlObjClass.SqlDefault

					#region SqlObjClass.SqlRule

					case SqlObjClass.SqlRule:
						SqlRule boundRule = dep.Obj.InDestination ? dep.Obj.SqlObjectDestination as SqlRule : null;

						if (parentDataType != null && boundRule != null)
						{
							SqlBoundRule ruleBoundToDatatype = parentDataType.BoundRule;
							if (ruleBoundToDatatype != null
								&& ruleBoundToDatatype.Name == boundRule.Name
								&& ruleBoundToDatatype.OwnerName == boundRule.Owner)
							{
								dep.Parent.DependentActions.AddScriptAction(
									new ScriptAction(
									 dep.Parent,
									 parentDataType,
									 ruleBoundToDatatype,
									 ScriptActionType.Unbind,
									 false));
								return true;
							}
						}

						break;

					#endregion SqlObjClass.SqlRule

				}
			}

			// Non-table objects that use an XML schema collection are dropped and recreated from
			// their destination definition around the collection change.
			if (dep.Obj.ObjectClass == SqlObjClass.SqlXmlSchemaCollection && dep.Parent.ObjectClass != SqlObjClass.SqlTable)
			{
				dep.Parent.DependentActions.AddScriptAction(
					new ScriptAction(
					 dep.Parent,
					 dep.Parent.SqlObjectDestination,
					 null,
					 ScriptActionType.Drop,
					 false));

				dep.Parent.DependentActions.AddScriptAction(
				 new ScriptAction(
				  dep.Parent,
				  dep.Parent.SqlObjectDestination,
				  null,
				  ScriptActionType.Create,
				  false));
			}

			return true;

		}

		/// <summary>
		/// Looks up a catalog entry by class, owner and name. The owner is part of the key only for
		/// schema-scoped classes. If the key misses, or the class is SqlNone, the first entry whose
		/// Name1 or Name2 matches the name is used. Returns null if nothing matches.
		/// </summary>
		private CatalogObject GetCatalogObject(SqlObjClass objClass, string owner, string name)
		{
			CatalogObject obj = null;
			if (objClass != SqlObjClass.SqlNone)
			{
				string key = MatchedObjectsCollection.BuildCollectionKey(objClass,
				  this.CurrentProject.DestinationDatabase.IsSchemaScoped(objClass) ? owner : string.Empty, name);
				obj = Objects[key] as CatalogObject;
			}
			if (obj == null)
				foreach (CatalogObject catObj in Objects)
				{
					// The fallback ignores class and owner, so with duplicate names across classes
					// the first entry in enumeration order wins. Case handling follows the
					// IgnoreCaseInNames option.
					if (string.Compare(catObj.Name1, name, this.CurrentProject.Options.IgnoreCaseInNames ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) == 0
						|| string.Compare(catObj.Name2, name, this.CurrentProject.Options.IgnoreCaseInNames ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) == 0)
					{
						obj = catObj;
						break;
					}
				}
			return obj;
		}

		/// <summary>
		/// Same lookup as GetCatalogObject, but for a dependency record. The fallback compares
		/// Name1 and Name2 using the case sensitivity of database 1 and database 2 respectively,
		/// not the project option.
		/// </summary>
		private CatalogObject GetCatalogObjectFromDependency(Dependency dep)
		{
			CatalogObject obj = null;
			SqlObjClass objClass = DatabaseMetadataCatalog.ItemClassToSqlObjClass(dep.ObjectType);

			if (objClass != SqlObjClass.SqlNone)
			{
				string key = MatchedObjectsCollection.BuildCollectionKey(objClass,
				  this.CurrentProject.DestinationDatabase.IsSchemaScoped(objClass) ? dep.SchemaName : string.Empty,
				  dep.ObjectName);

				obj = Objects[key] as CatalogObject;
			}
			if (obj == null)
				foreach (CatalogObject catObj in Objects)
				{
					if (string.Compare(catObj.Name1, dep.ObjectName, this.CurrentProject.Database1.Catalog.Description.IsCaseInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) == 0
						|| string.Compare(catObj.Name2, dep.ObjectName, this.CurrentProject.Database2.Catalog.Description.IsCaseInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) == 0)
					{
						obj = catObj;
						break;
					}
				}

			return obj;
		}

		/// <summary>
		/// Resolves role member names to catalog entries. A role entry is tried first, then a user
		/// entry, and unresolved names are skipped. If an exception is thrown, the members gathered
		/// up to that point are returned.
		/// </summary>
		private CatalogObject[] GetMembers(SqlRole role)
		{
			List<CatalogObject> memberList = new List<CatalogObject>();
			try
			{
				foreach (string name in role.Members.Keys)
				{
					string key = MatchedObjectsCollection.BuildCollectionKey(SqlObjClass.SqlRole, string.Empty, name);
					CatalogObject obj = Objects[key] as CatalogObject;
					if (obj == null)
					{
						key = MatchedObjectsCollection.BuildCollectionKey(SqlObjClass.SqlUser, string.Empty, name);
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

		/// <summary>
		/// Total size in bytes of all files under the folder, including subfolders. For example,
		/// files of 100 and 50 bytes plus a subfolder holding 30 bytes gives 180. Exceptions from
		/// file system access are not caught here.
		/// </summary>
		private long GetScriptFolderSize(DirectoryInfo directoryInfo)
		{
			long result = 0;

			FileInfo[] fileInfos = directoryInfo.GetFiles();
			foreach (FileInfo fileInfo in fileInfos)
			{
				result += fileInfo.Length;
			}

			DirectoryInfo[] dirInfos = directoryInfo.GetDirectories();
			foreach (DirectoryInfo dirInfo in dirInfos)
			{
				result += GetScriptFolderSize(dirInfo);
			}
			return result;
		}

		/// <summary>
		/// Adds a compared object to the sync selection when sync is allowed and the object is not
		/// already included, but only if it differs (as IncludeDifferentObjects decides) or exists
		/// only in the source. Returns true if the object was added to listForTest.
		/// </summary>
		private bool HandleNewDependencies(CatalogObject obj,
		  CatalogObject objParent,
		  ArrayList listForTest)
		{
			if (obj != null
				&& this.AllowSync(obj)
				&& obj.Compared
				&& !obj.IncludeInSyncScript)
			{
				if (this.IncludeDifferentObjects(obj, objParent) || obj.InSourceOnly)
				{
					// The checked flag is inverted when the sync list is treated as an exclude
					// list, so the object ends up included either way.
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
					// For a table-to-table dependency where the dependent object was not added,
					// the parent table is tried instead, with the roles swapped.
					if (!this.HandleNewDependencies(dependency.Obj,
							dependency.Parent,
							listForTest) &&
						dependency.Obj.ObjectClass == SqlObjClass.SqlTable &&
						dependency.Parent.ObjectClass == SqlObjClass.SqlTable)
					{
						HandleNewDependencies(dependency.Parent,
							dependency.Obj,
							listForTest);
					}
				}
				// The queue is cleared after processing so the same dependencies are not handled
				// again on the next pass.
				newDependencies.Clear();
			}
		}
		#endregion methods

	}
}
