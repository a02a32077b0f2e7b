using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SelsaRen.Search.Types
{
/// <summary>
/// Keyed by ObjectType, so adding a second item with the same object type throws; lookups by type
/// go through the key.
/// </summary>
public class ObjectTypeFilterItemCollection : KeyedCollection<string, ObjectTypeFilterItem>
{
	/// <summary>
	/// Returns the type of a particular object filter item
	/// </summary>
	/// <param name="item"></param>
	/// <returns>string - the object type of this object filter item</returns>
	protected override string GetKeyForItem(ObjectTypeFilterItem item)
	{
		return item.ObjectType;
	}

	/// <summary>
	/// Copies the elements of the <see cref="ObjectTypeFilterItemCollection"/> to a new array.
	/// </summary>
	/// <returns>An array containing copies of the elements of the <see cref="ObjectTypeFilterItemCollection"/></returns>
	public ObjectTypeFilterItem[] ToArray()
	{
		ObjectTypeFilterItem[] array = new ObjectTypeFilterItem[Count];
		CopyTo(array, 0);
		Array.Sort(array);
		return array;
	}

	/// <summary>
	/// Sorts all object filters alphabetically
	/// </summary>
	public void Sort()
	{
		// Items is only sorted in place when it is a List; otherwise the call does nothing.
		List<ObjectTypeFilterItem> list = Items as List<ObjectTypeFilterItem>;
		if (list != null)
			list.Sort();
	}
}
}
