/*
 * Models a parameter of a parent object together with its type details. SetSqlType copies native
 * type facts from a SqlType and lets a SqlDataType refine them; SaveData then writes them with the
 * direction flags as a fifteen-value row. The type fields have no setters, so SetSqlType is the
 * only way to fill them.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	class Parameter : DataObject, ISubObject, ITypeObject
	{
		int parent_id;
		SqlDataType sqlDataType;

		int systemTypeId;
		int precision;
		int scale;
		int userTypeId;
		int maxLength;
		bool isXmlDocument;
		int xmlCollectionId;
		bool isOutput;
		bool isReadonly;
		string native_type_name;

		public Parameter(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, Enums.SqlTypes.Parameter)
		{
		}

		public int ParentId
		{
			get { return parent_id; }
			set { parent_id = value; }
		}

		public SqlDataType SqlDataType
		{
			get { return sqlDataType; }
			set
			{
				// The helper's result is cast with as, so a result that is not a SqlDataType
				// leaves the field null.
				sqlDataType = ProcessObjectNameField(SqlTypes.DataType, sqlDataType, value) as SqlDataType;
			}
		}

		internal int SystemTypeId
		{
			get { return systemTypeId; }
		}

		internal int Precision
		{
			get { return precision; }
		}

		internal int Scale
		{
			get { return scale; }
		}

		internal int UserTypeId
		{
			get { return userTypeId; }
		}

		internal int MaxLength
		{
			get { return maxLength; }
		}

		internal bool IsXmlDocument
		{
			get { return isXmlDocument; }
		}

		internal int XmlCollectionId
		{
			get { return xmlCollectionId; }
		}
		
		public bool IsOutput
		{
			get { return isOutput; }
			set { isOutput = value; }
		}

		public bool IsReadonly
		{
			get { return isReadonly; }
			set { isReadonly = value; }
		}

		public void SetSqlType(SqlType sqlType, SqlDataType dataType)
		{
			if (sqlType != null)
			{
				userTypeId = sqlType.Id;
				systemTypeId = sqlType.NativeTypeId;
				precision = sqlType.Precision;
				scale = sqlType.Scale;
				maxLength = sqlType.MaxLength;
				native_type_name = sqlType.NativeTypeName;
			}
			else
			{
				// Without a SqlType every type fact is reset to zero and the native name to empty,
				// so values from an earlier call do not linger.
				userTypeId = 0;
				systemTypeId = 0;
				precision = 0;
				scale = 0;
				maxLength = 0;
				native_type_name = string.Empty;

			}
			// The data type's getters receive the current values, for example the SqlType's
			// precision, and their results replace them. The XML settings come only from here and
			// keep their previous values when dataType is null.
			if (dataType != null)
			{
				precision = dataType.GetColumnPrecision(precision);
				scale = dataType.GetColumnScale(scale);
				maxLength = dataType.GetColumnMaxLength(maxLength);
				isXmlDocument = dataType.IsXmlDocument;
				xmlCollectionId = dataType.XmlCollectionSchemaId;
			}
		}
		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum == SaveDataEnum.parameters)
			{
				values[0] = parent_id;
				values[1] = Id;
				values[2] = Name;
				// These narrowing casts box byte and short values, so code reading the row must
				// unbox with those exact types.
				values[3] = (byte)systemTypeId;
				values[4] = (byte)precision;
				values[5] = (byte)scale;
				values[6] = userTypeId;
				values[7] = (short)maxLength;
				values[8] = isXmlDocument;
				values[9] = xmlCollectionId;
				values[10] = isOutput;
				values[11] = isReadonly;
				values[12] = native_type_name;
				// Expects SqlDataType to be set, since its schema and name are read directly.
				values[13] = this.SqlDataType.SchemaName;
				values[14] = this.SqlDataType.Name;
				return true;
			}
			return false;
		}
	}
}
