/*
 * Holds one partitioning column of an index and writes it as a four-value row (owning table id,
 * index id, column id, partition ordinal) when the partition-columns set is requested. The owning
 * table id is set through ParentId. When links are resolved with generation on, a parsed column
 * name is looked up among that table's columns to fill the column id. If the lookup misses, the
 * error is logged and resolution reports failure.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	internal class PartitionColumn : DataObject, ISubObject
	{
		#region Private fields
		/// <summary>
		/// Owning table id, reached through ParentId from the sub-object interface; it is also the
		/// parent key when the column is looked up by name.
		/// </summary>
		private int object_id; //table id
		private int index_id;
		private int column_id;
		private byte partition_ordinal;
		private string columnName;
		#endregion Private fields

		#region Ctors
		public PartitionColumn(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.PartitionColumn)
		{
			Name = string.Empty;
		}
		#endregion Ctors

		#region Properties
		#region From Parsing
		internal int IndexId
		{
			set { index_id = value; }
			get { return index_id; }
		}

		internal int ColumnId
		{
			set { column_id = value; }
			get { return column_id; }
		}

		internal byte PartitionOrdinal
		{
			get { return partition_ordinal; }
			set { partition_ordinal = value; }
		}

		internal string ColumnName
		{
			get { return columnName; }
			set { columnName = value; }
		}
		#endregion From Parsing
		#endregion Properties

		#region Overrides
		#region SaveData(par)
		/// <summary>
		/// Only the partition-columns set produces a row, filling the first four slots and
		/// returning true; any other set leaves values untouched and returns false, which tells the
		/// caller no row was written.
		/// </summary>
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
		#endregion SaveData(par)

		#region ResolvedLinks(par)
		internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
		{
			bool ret = base.ResolveLinks(generate, dependentObjects);
			// Without generation the column name is never resolved, so column_id keeps whatever
			// value was assigned directly.
			if (!generate)
				return ret;

			#region Index Column
			// A null name means the column id was supplied directly and no lookup is needed.
			if (columnName != null)
			{
				// The search is among sub-objects of the table whose id is in object_id, so
				// ParentId must be set before this runs.
				DataObject parentObject = DataObjectsStore.FindSubObject(SqlTypes.TableColumn, object_id, columnName);

				if (parentObject != null)
				{
					column_id = parentObject.Id;
				}
				else
				{
					DataObjectsStore.SaveError(string.Format("Ignored index column of index {0}. Table column {1} of table with id = {2} not found.", this, columnName, object_id));
					ret = false;
				}
			}
			#endregion Index Column
			return ret;
		}
		#endregion ResolvedLinks(par)
		#endregion Overrides

		#region ISubObject Members

		public int ParentId
		{
			set { object_id = value; }
			get { return object_id; }
		}

		#endregion ISubObject Members
	}
}
