/*
 * Models a range partition function with one parameter. Parsing supplies boundary values and the
 * parameter's type details, and SetSqlType copies native type facts, letting a column data type
 * override precision, scale and length. SaveData writes one function row. Its MetadataSource
 * overload adds one PartitionFunctionValue per boundary to the shared store. Boundary values
 * arrive as loose objects and are coerced to a CLR type chosen from the native type name, both in
 * CastTypes and when value rows are built; values that cannot be converted are kept as given.
 */
using System;
using System.Globalization;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	internal class PartitionFunction : DataObject, ITypeObject
	{
		internal enum ValueType
		{
			Unknown,
			Int,
			Decimal,
			Double,
			String,
			DateTime,
			Guid
		}

		#region Private fields
		/// <summary>
		/// Function type and parameter id are fixed at construction and never change.
		/// </summary>
		private readonly string m_functionType;
		private readonly int m_parameterId;
		private SqlDataType m_sqlDataType;
		private bool m_boundaryValueOnRight;

		private int m_systemTypeId;
		private string m_systemTypeName;
		private int m_maxLength;
		private int m_precision;
		private int m_scale;
		private string m_collationName;

		private object[] m_ranges;
		/// <summary>
		/// Taken once when the object is built and written unchanged into the function row.
		/// </summary>
		private readonly DateTime m_createDate = DateTime.Now;
		#endregion Private fields

		#region Ctors
		public PartitionFunction(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.PartitionFunction)
		{
			m_functionType = "R";
			m_parameterId = 1;
			m_boundaryValueOnRight = false;
		}
		#endregion Ctors

		#region Properties
		public SqlDataType SqlDataType
		{
			get { return m_sqlDataType; }
			// Passed through the base class's name-field processing for data-type references
			// instead of being stored directly.
			set { m_sqlDataType = ProcessObjectNameField(SqlTypes.DataType, m_sqlDataType, value) as SqlDataType; }
		}

		#region From Parsing
		internal int Fanout
		{
			get
			{
				// N boundaries cut the range into N+1 partitions; three ranges give 4, and no
				// ranges give 1.
				return m_ranges == null ? 1 : m_ranges.Length + 1;
			}
		}

		internal bool BoundaryValueOnRight
		{
			set { m_boundaryValueOnRight = value; }
			get { return m_boundaryValueOnRight; }
		}

		internal string SystemTypeName
		{
			get { return m_systemTypeName; }
		}

		internal string CollationName
		{
			get { return m_collationName; }
			set { m_collationName = value; }
		}

		internal object[] Ranges
		{
			set { m_ranges = value; }
			get { return m_ranges; }
		}
		#endregion From Parsing
		#endregion Properties

		#region Overrides
		#region SaveData(par)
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
				// Type facts are narrowed to the widths of the row's columns: byte for type id,
				// precision and scale, and short for length.
				values[6] = (byte)(m_systemTypeId);
				values[7] = m_systemTypeName;
				values[8] = (short)(m_maxLength);
				values[9] = (byte)(m_precision);
				values[10] = (byte)(m_scale);
				values[11] = m_collationName;
				values[12] = m_createDate;
				return true;
			}
			return false;
		}

		internal override void SaveData(MetadataSource source)
		{
			// A function with no boundaries produces no value rows.
			if (m_ranges == null)
				return;

			// Boundary ids count from 1 in the order of m_ranges, and every value row reuses this
			// function's Id, so the order of Ranges decides each value's boundary number.
			var boundaryNo = 1;
			var nativeType = GetNativeType(m_systemTypeName);
			foreach (object range in m_ranges)
			{
				var partitionFunctionValue = new PartitionFunctionValue(DataObjectsStore);
				partitionFunctionValue.Id = Id;
				partitionFunctionValue.BoundaryId = boundaryNo++;
				partitionFunctionValue.ParameterId = m_parameterId;
				partitionFunctionValue.Value = ConvertToType(nativeType, range);
				DataObjectsStore.AddDataObject(partitionFunctionValue);
			}
		}
		#endregion SaveData(par)
		#endregion Overrides

		#region Public & Internal methods
		public void SetSqlType(SqlType sqlType, SqlDataType dataType)
		{
			// With no native type the facts reset to zero or empty; in both branches a collation
			// already set by parsing is kept.
			if (sqlType != null)
			{
				m_systemTypeId = sqlType.NativeTypeId;
				m_systemTypeName = sqlType.NativeTypeName;
				m_precision = sqlType.Precision;
				m_scale = sqlType.Scale;
				m_maxLength = sqlType.MaxLength;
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

			// Runs after the native values are stored so the data type receives them as defaults
			// and may replace them.
			if (dataType != null)
			{
				m_precision = dataType.GetColumnPrecision(m_precision);
				m_scale = dataType.GetColumnScale(m_scale);
				m_maxLength = dataType.GetColumnMaxLength(m_maxLength);
			}
		}

		/// <summary>
		/// Matching is exact and case-sensitive; a name in another case or not listed yields
		/// Unknown, which leaves values unconverted.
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
		/// Returns the converted value, or the input unchanged when the category is Unknown or
		/// parsing fails with a format, overflow or argument error; exceptions of other kinds are
		/// not caught here.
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
						DateTime date;
						// The invariant culture is tried first; only if it fails are the other
						// cultures tried.
						Boolean conversion = DateTime.TryParse(value.ToString(), CultureInfo.InvariantCulture,
						                                             DateTimeStyles.None, out date);
						if (conversion)
						{
							return date;
						}
						else
						{
							// Every known culture is tried in turn and the first successful parse
							// wins; a culture that throws NotSupportedException counts as a failed
							// attempt.
							foreach (
								CultureInfo culture in CultureInfo.GetCultures(CultureTypes.AllCultures))
							{
								try
								{
									conversion = DateTime.TryParse(value.ToString(), culture, DateTimeStyles.None,
									                                     out date);
								}
								catch (NotSupportedException)
								{
									conversion = false;
								}

								if (conversion)
									return date;
							}
						}

						// No culture parsed the value, so control leaves the switch and the
						// original value is returned.
						break;

					case ValueType.String:
						return value.ToString();

					case ValueType.Decimal:
						// Both decimal and double parsing use the invariant culture, so a period
						// is the decimal separator.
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

		/// <summary>
		/// Replaces m_ranges with converted copies. It returns early when no type name is set, but
		/// otherwise reads m_ranges.Length unguarded, so Ranges must be assigned first.
		/// </summary>
		internal void CastTypes()
		{
			if (string.IsNullOrEmpty(m_systemTypeName))
				return;

			var nativeType = GetNativeType(m_systemTypeName);
			var newValues = new object[m_ranges.Length];
			for (int i = 0; i < m_ranges.Length; i++)
			{
				newValues[i] = ConvertToType(nativeType, m_ranges[i]);
			}
			m_ranges = newValues;
		}

		#endregion Public methods
	}
}
