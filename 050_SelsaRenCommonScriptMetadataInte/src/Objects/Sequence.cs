using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	/// <summary>
	/// Sequence object, written as one row of the objects list and one of the sequences list.
	/// </summary>
	internal class Sequence : SqlObject
	{
		private SqlType m_sqlType;
		private SqlDataType m_sqlDataType;

		public Sequence(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.Sequence)
		{
			object_type = "SO";
		}

		public string StartValue { get; set; }

		public string Increment { get; set; }

		public string MinimumValue { get; set; }

		public string MaximumValue { get; set; }

		public bool IsCycled { get; set; }

		public bool IsCached { get; set; }

		public int CacheSize { get; set; }

		public void SetSqlType(SqlType sqlType, SqlDataType dataType)
		{
			m_sqlType = sqlType;
			m_sqlDataType = ProcessObjectNameField(SqlTypes.DataType, m_sqlDataType, dataType) as SqlDataType;
		}

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum != SaveDataEnum.sequences)
				return base.SaveData(values, saveDataEnum);

			SqlType type = m_sqlType;
			if (type == null && m_sqlDataType != null)
				type = DataObjectsStore.FindObject(SqlTypes.DataType, m_sqlDataType.SchemaName, m_sqlDataType.Name) as SqlType;

			values[0] = Id;
			values[1] = StartValue;
			values[2] = Increment;
			values[3] = MinimumValue;
			values[4] = MaximumValue;
			values[5] = IsCycled;
			values[6] = IsCached;
			values[7] = CacheSize;
			values[8] = (byte)(type?.NativeTypeId ?? 0);
			values[9] = type?.Id ?? 0;
			values[10] = (byte)(type?.Precision ?? 0);
			values[11] = (byte)(type?.Scale ?? 0);
			values[12] = StartValue;
			values[13] = false;
			values[14] = type?.NativeTypeName;
			values[15] = m_sqlDataType?.SchemaName;
			values[16] = m_sqlDataType?.Name;
			return true;
		}
	}
}
