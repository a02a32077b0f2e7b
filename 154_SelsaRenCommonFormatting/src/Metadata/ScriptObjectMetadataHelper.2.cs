/*
 * Answers metadata searches from objects declared in the current script. These are kept in a
 * sorted collection that SetObjects replaces and that AddObjects and RemoveObjects update. Each
 * access to the collection happens under one lock object, including the membership checks made
 * while filtering. A search runs the base lookup and then drops results that are marked dropped,
 * or that belong to another database and are no longer in the collection. ChangeDbDescription
 * stores a description and derives ServerVersion from its numeric version.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Metadata;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.Scripting;
using System.Collections.Generic;
using ObjectItem = SelsaRen.Common.Formatting.Refactoring.Types.ObjectItem;
using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Metadata
{
	internal class ScriptObjectMetadataHelper : MetadataHelper
	{
		private readonly object m_lockObjects;
		/// <summary>
		/// Matches items by their script object's UniqueId, so RemoveObjects can remove an entry
		/// using a freshly built wrapper.
		/// </summary>
		private static readonly IEqualityComparer<ObjectItem> s_equalityComparer = new ScriptObjectItemEqualityComparer();

		internal ScriptObjectMetadataHelper()
		{
			m_lockObjects = new object();
			Objects = new SortedCollection<ObjectItem>();
		}

		public override List<ObjectItem> FindObjects(ObjectName objectName, SqlTypes types)
		{
			List<ObjectItem> result;

			lock (m_lockObjects)
			{
				result = base.FindObjects(objectName, types);
			}

			// Filtering runs after the lock is released, and it takes the lock again for each
			// membership check.
			RemoveNotCurrentDatabaseObjects(result, objectName.DatabaseName);
			return result;
		}

		public override List<ObjectItem> FindObjects(SqlTypes types)
		{
			List<ObjectItem> result;

			lock (m_lockObjects)
			{
				result = base.FindObjects(types);
			}

			RemoveNotCurrentDatabaseObjects(result);
			return result;
		}

		internal void ChangeDbDescription(DbDescription description)
		{
			// The description is set first because DetermineServerVersion reads it. The name is
			// then added only if absent, so repeated calls do not duplicate it.
			SetDbDescription(description);
			DetermineServerVersion();
			if (!DatabaseNames.Contains(description.Name))
			{
				DatabaseNames.Add(description.Name);
			}
		}

		internal void SetObjects(IEnumerable<BaseScriptObject> scriptObjects)
		{
			lock (m_lockObjects)
			{
				Objects.Clear();
				foreach (BaseScriptObject scriptObject in scriptObjects)
				{
					ScriptObjectItem objectItem = new ScriptObjectItem(scriptObject);
					Objects.Add(objectItem);
				}
				// The collection is sorted once after all adds, whereas AddObjects inserts each
				// item in sorted position.
				Objects.Sort();
			}
		}

		internal void AddObjects(IEnumerable<BaseScriptObject> scriptObjects)
		{
			lock (m_lockObjects)
			{
				foreach (BaseScriptObject scriptObject in scriptObjects)
				{
					ScriptObjectItem objectItem = new ScriptObjectItem(scriptObject);
					Objects.AddWithSort(objectItem);
				}
			}
		}

		internal void RemoveObjects(IEnumerable<BaseScriptObject> scriptObjects)
		{
			lock (m_lockObjects)
			{
				foreach (BaseScriptObject scriptObject in scriptObjects)
				{
					ScriptObjectItem objectItem = new ScriptObjectItem(scriptObject);
					Objects.Remove(objectItem, s_equalityComparer);
				}
			}
		}

		protected void DetermineServerVersion()
		{
			if (Description != null)
			{
				// Thresholds are checked from highest down, so 135 gives Sql2016, 50 gives Azure11
				// and -115 gives Azure12. Values below -120, or a null Description, leave
				// ServerVersion unchanged.
				if (Description.ServerVersion >= 140)
				{
					ServerVersion = ServerVersion.Sql2017;
				}
				else if (Description.ServerVersion >= 130)
				{
					ServerVersion = ServerVersion.Sql2016;
				}
				else if (Description.ServerVersion >= 120)
				{
					ServerVersion = ServerVersion.Sql2014;
				}
				else if (Description.ServerVersion >= 110)
				{
					ServerVersion = ServerVersion.Sql2012;
				}
				else if (Description.ServerVersion >= 100)
				{
					ServerVersion = ServerVersion.Sql2008;
				}
				else if (Description.ServerVersion >= 90)
				{
					ServerVersion = ServerVersion.Sql2005;
				}
				else if (Description.ServerVersion >= 80)
				{
					ServerVersion = ServerVersion.Sql2000;
				}
				else if (Description.ServerVersion >= -110)
				{
					ServerVersion = ServerVersion.Azure11;
				}
				else if (Description.ServerVersion >= -120)
				{
					ServerVersion = ServerVersion.Azure12;
				}
			}
		}

		private void RemoveNotCurrentDatabaseObjects(IList<ObjectItem> result, string specifiedDatabase = null)
		{
			int i = 0;
			// The index advances only when an item is kept, because RemoveAt shifts the next item
			// into the current slot. Items that are not ScriptObjectItem are kept.
			while (i < result.Count)
			{
				ScriptObjectItem item = result[i] as ScriptObjectItem;
				if (item != null)
				{
					if (item.ScriptObject != null && item.ScriptObject.IsDropped)
					{
						result.RemoveAt(i);
						continue;
					}

					bool isInCurrentList;
					lock (m_lockObjects)
					{
						// An item still present in the collection is kept regardless of its
						// database.
						isInCurrentList = Objects != null && Objects.FindItem(item, new ObjectItemEqualityComparer()) != null;
					}

					if (isInCurrentList)
					{
						// Everything is ok, object is in current list
						i++;
						continue;
					}

					if (IsNotCurrentDatabase(item, specifiedDatabase))
					{
						result.RemoveAt(i);
						continue;
					}
				}
				i++;
			}
		}

		private bool IsNotCurrentDatabase(ScriptObjectItem item, string specifiedDatabase)
		{
			// *************************************
			// Exclude table variables from database checking.
			// This situation is occurred when an error found in declaration,
			// so there is no valid data for table definition.
			// *************************************
			if (!string.IsNullOrEmpty(specifiedDatabase) && ((item.ObjectType & SqlTypes.TableVariable) == 0))
			{
				// With a named database and an item that is not a table variable, the item is kept
				// only if its database matches case-insensitively, so Sales and sales match.
				return !StringHelper.CaseInsensitiveEqualsString(specifiedDatabase, item.ScriptObject.DatabaseName);
			}

			// Otherwise the description's name decides, and with no description the item counts as
			// current.
			return (Description != null) && !StringHelper.CaseInsensitiveEqualsString(Description.Name, item.ScriptObject.DatabaseName);
		}

		private class ScriptObjectItemEqualityComparer : IEqualityComparer<ObjectItem>
		{
			public bool Equals(ObjectItem x, ObjectItem y)
			{
				ScriptObjectItem item1 = x as ScriptObjectItem;
				ScriptObjectItem item2 = y as ScriptObjectItem;

				// Two items are equal only when both are ScriptObjectItem and their UniqueId
				// values compare as zero.
				return item1 != null && item2 != null && item1.ScriptObject.UniqueId.CompareTo(item2.ScriptObject.UniqueId) == 0;
			}

			public int GetHashCode(ObjectItem obj)
			{
				if (obj == null) throw new System.ArgumentNullException("obj");
				return obj.GetHashCode();
			}
		}
	}
}
