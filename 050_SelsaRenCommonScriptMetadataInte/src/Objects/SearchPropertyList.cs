/*
 * Holds a search property list and builds its set of properties, including those inherited from a
 * parent list named during parsing. ResolveParentPropertyListLink records the parent name and, if
 * that list is already in the store, copies its properties at once. In generate mode, ResolveLinks
 * pulls in the ancestor properties still missing through GetPropertiesInPostProcess. Then
 * PostProcessProperties drops repeated names, numbers the rest from 0 and registers each with the
 * store. The flags addedParentWords and addedAllParentsWords record how far inheritance has got.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	internal class SearchPropertyList :
		DataObject, IOwnerObject
	{
		private string parentSearchPropertyListName;
		private SearchPropertyList parentSearchPropertyList;
		/// <summary>
		/// Set once the direct parent's properties have been copied during parsing.
		/// addedAllParentsWords is set once nothing more is to be inherited.
		/// </summary>
		private bool addedParentWords;
		private bool addedAllParentsWords;
		/// <summary>
		/// Holds the parent's result from post-processing; it is handed back when a caller asks
		/// only for inherited properties after inheritance is complete.
		/// </summary>
		private List<SearchProperty> ancestorPropertiesInPostProcess = new List<SearchProperty>();
		private readonly DateTime createDate = DateTime.Now;
		private int principalId = 1;
		private string principalName = string.Empty;
		private int parentSearchPropertyListId = -1;
		private readonly List<SearchProperty> properties = new List<SearchProperty>();

		internal SearchPropertyList(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.SearchPropertyList)
		{
		}

		internal List<SearchProperty> SearchProperties
		{
			get { return properties; }
		}

		internal bool AddedAllParentsWords
		{
			get { return addedAllParentsWords; }
		}

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum == SaveDataEnum.search_property_list)
			{
				values[0] = Id;
				values[1] = Name;
				values[2] = createDate;
				values[3] = principalId;
				values[4] = principalName;
				return true;
			}
			return false;
		}

		internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
		{
			var linksResolved = base.ResolveLinks(generate, dependentObjects);
			// Outside generate mode, nothing is inherited, renumbered or added to the store.
			if (!generate)
			{
				return linksResolved;
			}
			if (!addedAllParentsWords)
			{
				// Whatever comes back is cloned and appended. Names that now appear twice are
				// dropped by PostProcessProperties.
				properties.AddRange(CloneProperties(GetPropertiesInPostProcess(addedParentWords)));
			}

			PostProcessProperties();

			return linksResolved;
		}

		public string PrincipalName
		{
			get { return principalName; }
			set { principalName = ProcessStringField(SqlTypes.Principal, principalName, value);}
		}

		public int PrincipalId
		{
			get { return principalId; }
			set { principalId = value; }
		}

		/// <summary>
		/// An empty name means there is no parent, so inheritance is marked complete. Otherwise the
		/// parent's properties are copied now, if that list is already in the store.
		/// </summary>
		internal void ResolveParentPropertyListLink(string stopListName)
		{
			parentSearchPropertyListName = stopListName;
			if (string.IsNullOrEmpty(parentSearchPropertyListName))
			{
				addedAllParentsWords = true;
			}
			else
			{
				LoadPropertiessInParsing();
			}
		}

		/// <summary>
		/// Returns without change once inheritance has started or finished, or when the parent is
		/// not yet in the store, which leaves the work to GetPropertiesInPostProcess. On success it
		/// appends clones of the parent's current properties. addedAllParentsWords then takes the
		/// parent's own flag, because the parent may not yet hold its ancestors' properties.
		/// </summary>
		internal void LoadPropertiessInParsing()
		{
			if (addedAllParentsWords || addedParentWords)
			{
				return;
			}
			if (parentSearchPropertyListId == 0)// a parent search property list is not defined
			{
				addedAllParentsWords = true;
				return;
			}
			parentSearchPropertyList =
				DataObjectsStore.FindObject(SqlTypes.SearchPropertyList, parentSearchPropertyListName) as
					SearchPropertyList;
			if (parentSearchPropertyList == null)
			{
				return;
			}
			parentSearchPropertyListId = parentSearchPropertyList.Id;
			properties.AddRange(CloneProperties(parentSearchPropertyList.SearchProperties));

			addedAllParentsWords = parentSearchPropertyList.AddedAllParentsWords;
			addedParentWords = true;
		}

		/// <summary>
		/// Walks up the parent chain by recursion: each list asks its parent, appends clones of
		/// what the parent returns, and marks itself complete. With requireOnlyParentWords set, the
		/// caller gets only the inherited properties; otherwise it gets the full list. Once a list
		/// is marked complete, later calls return its stored lists without asking the parent again.
		/// </summary>
		internal List<SearchProperty> GetPropertiesInPostProcess(bool requireOnlyParentWords)
		{
			if (addedAllParentsWords)
			{
				return requireOnlyParentWords ? ancestorPropertiesInPostProcess : properties;
			}
			if (string.IsNullOrEmpty(parentSearchPropertyListName)
				|| parentSearchPropertyListId == 0)// a parent search property list is not defined
			{
				addedAllParentsWords = true;
				return new List<SearchProperty>();
			}

			if (parentSearchPropertyList == null && parentSearchPropertyListId != 0)
			{
				parentSearchPropertyList =
					DataObjectsStore.FindObject(SqlTypes.SearchPropertyList, parentSearchPropertyListName) as
						SearchPropertyList;
			}
			if (parentSearchPropertyList != null)
			{
				var parentProperties = parentSearchPropertyList.GetPropertiesInPostProcess(addedParentWords);
				ancestorPropertiesInPostProcess = parentProperties;
				properties.AddRange(CloneProperties(parentProperties));
				
				addedAllParentsWords = true;
				return requireOnlyParentWords ? parentProperties : properties;
			}

			// A parent name that cannot be found ends inheritance with nothing added.
			addedAllParentsWords = true;
			return requireOnlyParentWords ? new List<SearchProperty>() : properties;
		}

		/// <summary>
		/// Removes every property whose name matches, using ordinal, case-sensitive comparison. The
		/// index advances only when nothing was removed, so adjacent matches are not skipped.
		/// </summary>
		internal void DropProperty(SearchProperty word)
		{
			for (var i = 0; i < properties.Count; )
			{
				if (properties[i].Name.Equals(word.Name))
				{
					properties.RemoveAt(i);
				}
				else
				{
					i++;
				}
			}
		}

		private static IEnumerable<SearchProperty> CloneProperties(IEnumerable<SearchProperty> words)
		{
			var clonnedList = new List<SearchProperty>();
			foreach (var property in words)
			{
				clonnedList.Add(property.Clone());
			}
			return clonnedList;
		}

		/// <summary>
		/// Keeps the first property seen for each name. Each survivor gets an Id counting up from 0
		/// in dictionary order and this list's Id as its ParentId, and is then added to the store.
		/// Example: three entries named a, b, a leave two properties with Ids 0 and 1.
		/// </summary>
		private void PostProcessProperties()
		{
			var newProperties = new Dictionary<string, SearchProperty>();
			foreach (var p in properties)
			{
				var name = p.Name;
				if (!newProperties.ContainsKey(name))
				{
					newProperties.Add(name, p);
				}
			}
			properties.Clear();

			var newId = 0;
			foreach (var x in newProperties.Values)
			{
				x.ParentId = Id;
				x.Name = x.Name;
				x.Id = newId++;
				properties.Add(x);
				DataObjectsStore.AddDataObject(x);
			}
		}
	}
}
