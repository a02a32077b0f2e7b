/*
 * Exposes an object's system table name and read-only columns, and accepts row values for saving.
 */
using System.Collections.ObjectModel;

namespace SelsaRen.Common.Scripting.Metadata
{
	public interface IMetadataObject
	{
		string SysTableName { get; }

		ReadOnlyCollection<MetadataColumn> Columns { get; }

		bool SaveData(object[] values, object data);
	}
}
