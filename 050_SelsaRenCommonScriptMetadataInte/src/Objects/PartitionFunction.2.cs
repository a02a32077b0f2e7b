/*
 * Models a range partition function: its parameter type, boundary side, collation and list of
 * boundary values. SetSqlType fills the type facts, and CastTypes and ConvertToType coerce the
 * boundaries into the CLR kind matching the type name. The two SaveData overloads write the
 * function row and then one PartitionFunctionValue per boundary. Fanout is derived from the
 * boundary count and is read by partition schemes.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using System;
using System.Globalization;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	class PartitionFunction : DataObject, ITypeObject
	{
		internal enum ValueType { Unknown, Int, Decimal, Double, String, DateTime, Guid }

		readonly string m_functionType;
		readonly int m_parameterId;
		SqlDataType m_sqlDataType;
		bool m_boundaryValueOnRight;
		int m_systemTypeId;
		string m_systemTypeName;
		int m_maxLength;
		int m_precision;
		int m_scale;
		DateTime m_createDate = DateTime.Now;
		string m_collationName;
		object[] m_ranges;

		public PartitionFunction(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.PartitionFunction)
		{
			// The function type and parameter id are fixed here; each boundary value row reuses
			// this parameter id.
			m_functionType = "R";
			m_parameterId = 1;
			m_boundaryValueOnRight = false;
		}

		public SqlDataType SqlDataType { get { return m_sqlDataType; } set { m_sqlDataType = ProcessObjectNameField(SqlTypes.DataType, m_sqlDataType, value) as SqlDataType; } }
		/// <summary>
		/// There is one more partition than boundaries: three boundary values give a fanout of 4,
		/// and no ranges gives 1.
		/// </summary>
		internal int Fanout { get { if (m_ranges == null) return 1; else return (m_ranges.Length + 1); } }
		internal bool BoundaryValueOnRight { get { return m_boundaryValueOnRight; } set { m_boundaryValueOnRight = value; } }
		internal string SystemTypeName { get { return m_systemTypeName; } }
		internal string CollationName { get { return m_collationName; } set { m_collationName = value; } }
		internal object[] Ranges { get { return m_ranges; } set { m_ranges = value; } }

		public void SetSqlType(SqlType sqlType, SqlDataType dataType)
		{
			if (sqlType != null)
			{
				m_systemTypeId = sqlType.NativeTypeId;
				m_systemTypeName = sqlType.NativeTypeName;
				m_precision = sqlType.Precision;
				m_scale = sqlType.Scale;
				m_maxLength = sqlType.MaxLength;
				// An explicit CollationName wins; the type's collation only fills an unset one.
				if (m_collationName == null)
					m_collationName = sqlType.CollationName;
			}
			else
			{
				m_systemTypeId = 0;
				m_systemTypeName = string.Empty;
				m_precision = 0;
				m_scale = 0;
				m_maxLength = 0;
				if (m_collationName == null)
					m_collationName = string.Empty;
			}
			if (dataType != null)
			{
				m_precision = dataType.GetColumnPrecision(m_precision);
				m_scale = dataType.GetColumnScale(m_scale);
				m_maxLength = dataType.GetColumnMaxLength(m_maxLength);
			}
		}

		/// <summary>
		/// Matches exact lower-case names only; anything else, such as varbinary or INT, is
		/// Unknown.
		/// </summary>
		internal static ValueType GetNativeType(string sqlType)
		{
			switch (sqlType)
			{
				case "bit":
				case "int":
				case "tinyint":
				case "smallint":
				case "bigint":
					return ValueType.Int;
				case "decimal":
					return ValueType.Decimal;
				case "numeric":
				case "money":
				case "smallmoney":
				case "float":
				case "real":
					return ValueType.Double;
				case "char":
				case "nchar":
				case "sysname":
				case "varchar":
					return ValueType.String;
				case "datetime":
				case "smalldatetime":
				case "date":
				case "time":
				case "datetime2":
				case "datetimeoffset":
					return ValueType.DateTime;
				case "uniqueidentifier":
					return ValueType.Guid;
				default:
					return ValueType.Unknown;
			}
		}
		/// <summary>
		/// Returns the converted value, or the input unchanged when the kind is Unknown or parsing
		/// fails. For example, Double with "abc" throws FormatException, which is caught, and "abc"
		/// comes back as a string.
		/// </summary>
		internal static object ConvertToType(ValueType type, object value)
		{
			try
			{
				switch (type)
				{
					case ValueType.Int:
						return Convert.ToInt32(value);
					case ValueType.DateTime:

						{
							DateTime result;
							// Invariant culture is tried first. Only if that fails is every
							// culture reported by .NET tried in turn, and the first success wins.
							if (DateTime.TryParse(value.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
								return result;
							foreach (CultureInfo c in CultureInfo.GetCultures(CultureTypes.AllCultures))
							{
								bool success;
								try
								{
									success = DateTime.TryParse(value.ToString(), c, DateTimeStyles.None, out result);
								}
								catch (NotSupportedException)
								{
									success = false;
								}
								if (success)
									return result;
							}
						}
						// No culture parsed the text, so control falls through to return the
						// original value.
						break;
					case ValueType.String:
						return value.ToString();
					case ValueType.Decimal:
						return decimal.Parse(value.ToString(), CultureInfo.InvariantCulture);
					case ValueType.Double:
						return double.Parse(value.ToString(), CultureInfo.InvariantCulture);
					case ValueType.Guid:
						return new Guid(value.ToString());
				}
			}
			catch (FormatException)
			{
			}
			catch (OverflowException)
			{
			}
			catch (ArgumentException)
			{
			}
			return value;
		}

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum == SaveDataEnum.partitionFunctions)
			{
				values[0] = Id;
				values[1] = Name;
				values[2] = m_functionType;
				values[3] = Fanout;
				values[4] = m_boundaryValueOnRight;
				values[5] = m_parameterId;
				values[6] = (byte)m_systemTypeId;
				values[7] = m_systemTypeName;
				values[8] = (short)m_maxLength;
				values[9] = (byte)m_precision;
				values[10] = (byte)m_scale;
				values[11] = m_collationName;
				values[12] = m_createDate;
				return true;
			}
			return false;
		}
		internal override void SaveData(MetadataSource source)
		{
			if (m_ranges == null)
				return;
			// Boundary ids start at 1 and follow range order: ranges {10, 20} yield values with
			// boundary ids 1 and 2, both carrying this function's Id.
			int nid = 1;
			ValueType type = GetNativeType(m_systemTypeName);
			foreach (object r in m_ranges)
			{
				PartitionFunctionValue partition = new PartitionFunctionValue(DataObjectsStore);
				partition.Id = Id;
				partition.BoundaryId = nid++;
				partition.ParameterId = m_parameterId;
				// Each range is converted here from the type name, independently of CastTypes.
				partition.Value = ConvertToType(type, r);
				DataObjectsStore.AddDataObject(partition);
			}
		}

		internal void CastTypes()
		{
			// Without a type name from SetSqlType there is nothing to convert to, so the ranges
			// are left as they are.
			if (string.IsNullOrEmpty(m_systemTypeName))
				return;
			ValueType type = GetNativeType(m_systemTypeName);
			// A new array replaces m_ranges, so the array a caller assigned through Ranges is not
			// modified.
			object[] objects = new object[m_ranges.Length];
			for (int i = 0; i < m_ranges.Length; i++)
				objects[i] = ConvertToType(type, m_ranges[i]);
			m_ranges = objects;
		}
	}
}
