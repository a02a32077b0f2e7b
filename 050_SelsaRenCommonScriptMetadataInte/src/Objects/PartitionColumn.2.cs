/*
 * Links a partitioning column to an object and index by ordinal. When generating, ResolveLinks
 * finds the table column by name under the parent object and stores its id. SaveData later writes
 * that id in a four-value partitionColumns row; the name itself is not saved.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	class PartitionColumn : DataObject, ISubObject
	{
		int object_id;
		int index_id;
		int column_id;
		byte partition_ordinal;
		string columnName;

		public PartitionColumn(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.PartitionColumn)
		{
			this.Name = string.Empty;
		}

		internal int IndexId { get { return index_id; } set { index_id = value; } }
		internal int ColumnId { get { return column_id; } set { column_id = value; } }
		internal byte PartitionOrdinal { get { return partition_ordinal; } set { partition_ordinal = value; } }
		internal string ColumnName { get { return columnName; } set { columnName = value; } }

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum == SaveDataEnum.partitionColumns)
			{
				values[0] = object_id;
				values[1] = index_id;
				values[2] = column_id;
				values[3] = partition_ordinal;
				return true;
			}
			return false;
		}

		internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
		{
			bool result = base.ResolveLinks(generate, dependentObjects);
			// Outside generation the column lookup is skipped and the base result is returned as
			// is.
			if (!generate)
				return result;
			// A null name skips the lookup, leaving any column id already set.
			if (columnName != null)
			{
				DataObject column = DataObjectsStore.FindSubObject(SqlTypes.TableColumn, object_id, columnName);
				if (column != null)
				{
					column_id = column.Id;
				}
				else
				{
					// A missing column is logged and makes the result false, while column_id keeps
					// its previous value.
					DataObjectsStore.SaveError(Properties.Resources.IgnoreIndexColumnTableColumnNotFound, this, columnName, object_id);
					result = false;
				}
			}
			return result;
		}

		public int ParentId
		{
			get { return object_id; }
			set { object_id = value; }
		}
	}
}
