/*
 * A shared, stateless comparer that defers both equality and hashing to the DataObject's own
 * Equals and GetHashCode. Collections using it therefore match objects exactly as DataObject
 * defines.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	class PermissionComparer : IEqualityComparer<DataObject>
	{
		static readonly PermissionComparer instance = new PermissionComparer();

		internal static PermissionComparer Instance
		{
			get { return instance; }
		}

		public bool Equals(DataObject x, DataObject y)
		{
			return x.Equals(y);
		}

		public int GetHashCode(DataObject obj)
		{
			return obj.GetHashCode();
		}
	}
}
