/*
 * Carries one statistics entry: its parent object, one column and its ordinal, and the recompute,
 * filter and incremental settings. These are filled through settable properties and written as a
 * nine-value row when statistics rows are requested.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	class InternalStatistic : DataObject
	{
		string parent_name;
		int parent_id;
		string column_name;
		int column_ordinal;
		bool no_recompute;
		string filter;
		bool incremental;

		public InternalStatistic(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.Statistics)
		{
		}

		public string ParentName
		{
			get { return parent_name; }
			set { parent_name = value; }
		}

		public int ParentId
		{
			get { return parent_id; }
			set { parent_id = value; }
		}

		public string ColumnName
		{
			get { return column_name; }
			set { column_name = value; }
		}

		public int ColumnOrdinal
		{
			get { return column_ordinal; }
			set { column_ordinal = value; }
		}

		public bool NoRecompute
		{
			get { return no_recompute; }
			set { no_recompute = value; }
		}

		public string Filter
		{
			get { return filter; }
			set { filter = value; }
		}

		public bool Incremental
		{
			get { return incremental; }
			set { incremental = value; }
		}
		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum == SaveDataEnum.statistics)
			{
				// Slot order is the row layout: parent id and name first, then the statistic's own
				// Name and Id from the base object, then column and flags. Null strings are stored
				// as null here, with no empty-string substitution.
				values[0] = parent_id;
				values[1] = parent_name;
				values[2] = Name;
				values[3] = Id;
				values[4] = ColumnName;
				values[5] = column_ordinal;
				values[6] = NoRecompute;
				values[7] = Filter;
				values[8] = incremental;
				return true;
			}
			return false;
		}
	}
}
