/*
 * Tracks SQL objects by name, along with the names they depend on and their modified flags, and
 * orders them so that each object comes after the modified dependencies it relies on. Callers
 * register objects through AddParent, may add dependencies or change flags later, and then read
 * results through GetObjectsForCompare or GetOriginallyModifiedObjects. Each entry point that
 * takes a name initialises it before lookup, and the shared dictionary is read and written under a
 * lock on itself.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject
{
	internal class OrderHelper
	{
		private readonly MetadataHelper m_metadataHelper;
		private readonly Dictionary<ObjectName, OrderInfo> m_items;
		
		internal OrderHelper(MetadataHelper metadataHelper)
		{
			m_metadataHelper = metadataHelper;
			m_items = new Dictionary<ObjectName, OrderInfo>(metadataHelper);
		}

		internal void AddParent(ObjectName name, SqlObject sqlObject)
		{
			AddParent(name, sqlObject, new ObjectName[0]);
		}

		internal void AddParent(ObjectName name, SqlObject sqlObject, IEnumerable<ObjectName> dependencies)
		{
			AddParent(name, sqlObject, false, dependencies);
		}

		internal void AddParent(ObjectName name, SqlObject sqlObject, bool isModified, IEnumerable<ObjectName> dependencies)
		{
			RefactorHelper.InitializeObjectName(name, m_metadataHelper);
			// Clearing the cached hash after initialisation keeps the key lookup consistent with
			// the initialised name.
			name.ResetHash();

			OrderInfo objectInfo;
			lock(m_items)
			{
				// A repeated name merges its new dependencies into the existing entry instead of
				// replacing it.
				if (!m_items.TryGetValue(name, out objectInfo))
				{
					objectInfo = new OrderInfo(sqlObject, dependencies, m_metadataHelper);
					lock(m_items)
						m_items.Add(name, objectInfo);
				}
				else
				{
					objectInfo.AddDependencies(dependencies, m_metadataHelper);
				}
			}
			// The flag is OR-ed, so a later call passing false never clears an earlier true;
			// SetModified overwrites it instead.
			objectInfo.IsOriginallyModified |= isModified;
		}

		internal void AddDependency(ObjectName parent, ObjectName dependency)
		{
			RefactorHelper.InitializeObjectName(parent, m_metadataHelper);
			parent.ResetHash();
			lock(m_items)
			{
				OrderInfo objectInfo;
				// A dependency for a name that was never registered through AddParent is dropped
				// without notice.
				if (m_items.TryGetValue(parent, out objectInfo))
				{
					objectInfo.AddDependency(dependency, m_metadataHelper);
				}
			}
		}

		internal void SetModified(ObjectName name, bool isModified)
		{
			RefactorHelper.InitializeObjectName(name, m_metadataHelper);
			name.ResetHash();
			lock(m_items)
			{
				OrderInfo objectInfo;
				if (m_items.TryGetValue(name, out objectInfo))
				{
					objectInfo.IsOriginallyModified = isModified;
				}
			}
		}

		private OrderInfo GetParentInfo(ObjectName name)
		{
			lock(m_items)
			{
				OrderInfo objectInfo;
				
				if (m_items.TryGetValue(name, out objectInfo))
				{
					return objectInfo;
				}
			}
			return null;
		}

		internal List<ISqlObject> GetOriginallyModifiedObjects()
		{
			List<ISqlObject> list = new List<ISqlObject>();
			lock(m_items)
			{
				foreach (KeyValuePair<ObjectName, OrderInfo> valuePair in m_items)
				{
					OrderInfo objectInfo = valuePair.Value;
					if (objectInfo.IsOriginallyModified)
					{
						list.Add(objectInfo.SqlObject);
					}
				}
			}
			return list;
		}


		internal List<ISqlObject> GetObjectsForCompare()
		{
			SortedCollection<OrderItem> items = Sort();
			List<ISqlObject> list = new List<ISqlObject>();
			foreach (OrderItem orderItem in items)
			{
				list.Add(orderItem.ObjectInfo.SqlObject);
			}
			// The bound is re-read on each pass, so foreign-key tables appended here are scanned
			// too, pulling in their referenced tables transitively, each added once.
			for(int i = 0; i < list.Count; i++)
			{
				SqlTable table = list[i] as SqlTable;
				if (table != null)
				{
					foreach (SqlReference reference in table.References)
					{
						if (list.IndexOf(reference.FKTable) < 0)
						{
							list.Add(reference.FKTable);
						}
					}
				}
			}
			return list;
		}
	
		private SortedCollection<OrderItem> Sort()
		{
			lock(m_items)
			{
				foreach (KeyValuePair<ObjectName, OrderInfo> valuePair in m_items)
				{
					OrderInfo orderInfo = valuePair.Value;
					// Setting -1 marks every entry unvisited, so RecursiveSort computes each level
					// once per sort.
					orderInfo.OrderLevel = -1;
				}

				SortedCollection<OrderItem> orderedItems = new SortedCollection<OrderItem>();
				foreach (KeyValuePair<ObjectName, OrderInfo> valuePair in m_items)
				{
					RecursiveSort(valuePair.Value);
					// Only entries that are modified, directly or through a dependency, are
					// returned.
					if (valuePair.Value.IsModified)
					{
						orderedItems.AddWithSort(new OrderItem(valuePair.Value,
                        valuePair.Value.OrderLevel));
					}
				}
				return orderedItems;
			}
		}

		/// <summary>
		/// Returns whether the object is modified. Level 0 is set before dependencies are visited,
		/// so a cycle leading back here stops the recursion and returns the current flag. Example:
		/// A depends on B, which is modified and has no dependencies; B gets level 0, and A becomes
		/// modified with level 1.
		/// </summary>
		private bool RecursiveSort(OrderInfo orderInfo)
		{
			int pi = 0;
			if (orderInfo.OrderLevel < 0)
			{
				orderInfo.OrderLevel = 0;
				foreach (ObjectName dependency in orderInfo.Dependencies)
				{
					OrderInfo depInfo = GetParentInfo(dependency);
					// Self-references and names missing from the dictionary are skipped, and
					// unmodified dependencies do not raise the level.
					if (orderInfo != depInfo && depInfo != null && RecursiveSort(depInfo))
					{
						orderInfo.IsModified = true;
						pi = System.Math.Max(pi, depInfo.OrderLevel + 1);
					}
				}
				orderInfo.OrderLevel = pi;
			}
			return orderInfo.IsModified;
		}
		
	}

}
