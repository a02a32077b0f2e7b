/*
 * Tracks one SQL object for dependency ordering: the names it depends on, kept sorted and without
 * duplicates, an order level that starts at -1, and two modified flags. Each added name is
 * initialized against the metadata helper before it is looked up. Setting IsOriginallyModified
 * also sets IsModified, while IsModified can later be changed on its own.
 */
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.Scripting;
using System.Collections.Generic;


namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject
{
	internal class OrderInfo
	{
		private bool m_isOriginallyModified;

		internal int OrderLevel { get; set; } = -1;

		private OrderInfo(SqlObject sqlObject)
		{
			Dependencies = new SortedCollection<ObjectName>();
			this.SqlObject = sqlObject;
			this.OrderLevel = -1;
		}

		internal OrderInfo(SqlObject sqlObject, IEnumerable<ObjectName> names, MetadataHelper metadataHelper) : this(sqlObject)
		{
			AddDependencies(names, metadataHelper);
		}

        internal SortedCollection<ObjectName> Dependencies { get; }

		internal bool IsModified { get; set; }

		internal bool IsOriginallyModified
		{
			get { return m_isOriginallyModified; }
			set
			{
				m_isOriginallyModified = value;
				IsModified = value;
			}
		}

        internal SqlObject SqlObject { get; }

		internal void AddDependencies(IEnumerable<ObjectName> names, MetadataHelper metadataHelper)
		{
			// A null sequence adds nothing and is not an error.
			if (names == null)
				return;
			foreach (ObjectName name in names)
				AddDependency(name, metadataHelper);
		}

		internal void AddDependency(ObjectName name, MetadataHelper metadataHelper)
		{
			RefactorHelper.InitializeObjectName(name, metadataHelper);
			// The hash is reset after InitializeObjectName and before FindItem, so the lookup sees
			// the name in its initialized form.
			name.ResetHash();
			// The lookup and the insert run under one lock on the collection, so two threads
			// adding the same name cannot both pass the FindItem check; a name already found is
			// skipped.
			lock (Dependencies)
			{
				if (Dependencies.FindItem(name, metadataHelper) == null)
					Dependencies.AddWithSort(name);
			}
		}
	}
}
