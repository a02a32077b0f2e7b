/*
 * Stores script objects in a SortedCollection of wrappers that carry the case-insensitive hash of
 * the object's name. GetObject builds a probe wrapper from an action's name and finds candidates
 * by hash. It then checks type, database, schema and name to pick the target. ResetHistory and
 * RevertHistory pass a location down to each stored object, and ResetHistory also removes objects
 * located after it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects
{
	internal class ScriptObjectCollection : IEnumerable<BaseScriptObject>
	{
		#region Item class
		private class Item
		{
			private readonly ScriptObject m_object;
			/// <summary>
			/// Items compare by this value alone. It is computed once, so a later name change is
			/// not reflected.
			/// </summary>
			private readonly int m_hash;

			internal Item(ScriptObject scriptObject)
			{
				m_object = scriptObject;
				m_hash = StringComparer.OrdinalIgnoreCase.GetHashCode(scriptObject.Name);
			}
			/// <summary>
			/// Probe item for lookups. It holds no object, so its ScriptObject is null.
			/// </summary>
			internal Item(ScriptAction action)
			{
				m_hash = StringComparer.OrdinalIgnoreCase.GetHashCode(action.Name);
			}

			internal ScriptObject ScriptObject {
				get { return m_object; }
			}

			public override int GetHashCode()
			{
				return m_hash;
			}
		}
		#endregion
		#region ItemEqualityComparer class
		private class ItemEqualityComparer : IEqualityComparer<Item>
		{

			public bool Equals(Item x, Item y)
			{
				if (x == null)
					throw new ArgumentNullException("x");
				if (y == null)
					throw new ArgumentNullException("y");
				// Different names with equal hashes also count as equal here, which is why
				// GetObject compares the names again.
				return x.GetHashCode() == y.GetHashCode();
			}

			public int GetHashCode(Item obj)
			{
				if (obj == null)
					throw new ArgumentNullException("obj");
				return obj.GetHashCode();
			}
		}
		#endregion
		#region Member variables
		private readonly SortedCollection<Item> m_data = new SortedCollection<Item>();
		#endregion
		#region IEnumerable<ScriptObject> Members

		public IEnumerator<BaseScriptObject> GetEnumerator()
		{
			// Copies the objects into a list, so callers enumerate a fixed set even if the
			// collection changes.
			List<BaseScriptObject> result = new List<BaseScriptObject>();
			foreach (Item item in m_data)
			{
				result.Add(item.ScriptObject);
			}
			return result.GetEnumerator();
		}
		#endregion
		#region IEnumerable Members
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		#endregion

		internal void ResetHistory(Location location)
		{
			// The index advances only when nothing is removed. An object at exactly the location
			// is kept and trimmed, since only a comparison greater than zero removes it.
			for (int index = 0; index < m_data.Count; )
				if (m_data[index].ScriptObject.Location.CompareTo(location) > 0)
					m_data.RemoveAt(index);
				else
				{
					m_data[index].ScriptObject.ResetHistory(location);
					index++;
				}

		}
		internal void RevertHistory(Location location)
		{
			foreach (Item item in m_data)
				item.ScriptObject.RevertHistoryTo(location);
		}


		internal void Clear()
		{
			m_data.Clear();
		}

		internal void Add(ScriptObject scriptObject)
		{
			m_data.AddWithSort(new Item(scriptObject));
		}

		internal ScriptObject GetObject(ScriptAction action, DbDescription actionDbDescription)
		{
			List<Item> objects = m_data.FindAll(new Item(action), new ItemEqualityComparer());
			Item result = null;
			// Schema and name follow the database's case rule, while the database name is always
			// compared without case.
			StringComparer comparer = actionDbDescription.IsCaseInsensitive ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal;
			string actionDatabase = action.Database;
			// An action with no database is matched against the description's own database.
			if (string.IsNullOrEmpty(actionDatabase))
				actionDatabase = actionDbDescription.Name;
			foreach (Item item in objects)
			{
				// The first object matching all four checks wins; later ones are not examined.
				if (
					item.ScriptObject.SqlType == action.ObjectType &&
					StringComparer.OrdinalIgnoreCase.Equals(actionDatabase, item.ScriptObject.DatabaseName) &&
					comparer.Equals(action.Schema, item.ScriptObject.SchemaName) &&
					comparer.Equals(action.Name, item.ScriptObject.Name))
				{
					result = item;
					break;
				}
			}
			if (result == null)
				return null;
			return result.ScriptObject;
		}
	}
}
