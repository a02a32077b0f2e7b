using System.Collections.Generic;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	/// <summary>
	/// Statistics created on a table or view column list; one row of the statistics list per column.
	/// </summary>
	internal class Statistics : DataObject
	{
		private ObjectName parent_name;
		private int parent_id;

		public Statistics(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.Statistics)
		{
		}

		public ObjectName ParentName
		{
			get { return parent_name; }
			set { parent_name = ProcessObjectNameField(SqlTypes.Table, parent_name, value); }
		}

		public string Filter { get; set; }

		public string[] ColumnNames { get; set; } = new string[0];

		public bool NoRecompute { get; set; }

		public bool Incremental { get; set; }

		internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
		{
			bool ret = base.ResolveLinks(generate, dependentObjects);
			if (parent_name == null)
				return ret;

			DataObject parent = DataObjectsStore.FindObject(SqlTypes.Table, parent_name.SchemaName, parent_name.Name)
				?? DataObjectsStore.FindObject(SqlTypes.View, parent_name.SchemaName, parent_name.Name);
			if (parent != null)
			{
				parent_id = parent.Id;
				if (generate)
				{
					// The statistics list holds one row per column.
					for (int i = 0; i < ColumnNames.Length; i++)
					{
						DataObjectsStore.AddDataObject(new InternalStatistic(DataObjectsStore)
						{
							Id = Id,
							Name = Name,
							ParentId = parent_id,
							ParentName = parent_name.Name,
							ColumnName = ColumnNames[i],
							ColumnOrdinal = i + 1,
							NoRecompute = NoRecompute,
							Filter = Filter,
							Incremental = Incremental
						});
					}
				}
				return ret;
			}

			if (generate)
			{
				DataObjectsStore.SaveError(string.Format("{0} {1} ignored. Table {2} not found.", ObjectClass, this, parent_name));
			}
			AddDependentObject(dependentObjects, SqlTypes.Table, parent_name);
			return false;
		}

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			return false;
		}
	}
}
