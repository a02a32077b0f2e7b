/*
 * Exposes a collection of DataObject sequences as a forward-only DbDataReader. The constructor
 * keeps the sequences in a list and positions on the first one. Read walks each sequence in turn,
 * asking the current DataObject to write its values into a shared row buffer sized to the column
 * count, and skips objects whose SaveData returns false. Typed getters then convert buffer slots
 * through TypeHelper, using each column's metadata type.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.Scripting.Metadata;
using SelsaRen.Common.Scripting.Types;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace SelsaRen.Common.ScriptMetadata.Internal
{

	internal class DataObjectReader : DbDataReader
	{
		/// <summary>
		/// Holds the given sequences in their original order, so the reader walks a fixed list of
		/// groups.
		/// </summary>
		private readonly List<IEnumerable<DataObject>> data = new List<IEnumerable<DataObject>>();
		private readonly SimpleDataColumnCollection columns;
		/// <summary>
		/// The current row has one slot per column and is overwritten by each accepted DataObject;
		/// Close sets it to null, which is what IsClosed tests.
		/// </summary>
		private object[] buffer;
		/// <summary>
		/// Passed unchanged to every SaveData call.
		/// </summary>
		private readonly SaveDataEnum saveDataEnum;
		/// <summary>
		/// The outer enumerator moves over the groups, while the inner enumerator moves over the
		/// objects of the current group.
		/// </summary>
		private readonly IEnumerator<IEnumerable<DataObject>> mainEnumerator;
		private IEnumerator<DataObject> enumerator;

		public DataObjectReader(IEnumerable<MetadataColumn> columns, IEnumerable<IEnumerable<DataObject>> data, SaveDataEnum saveDataEnum)
		{
			this.columns = new SimpleDataColumnCollection(null, columns);
			this.saveDataEnum = saveDataEnum;
			foreach (IEnumerable<DataObject> item in data)
				this.data.Add(item);

			buffer = new object[this.columns.Count];
			mainEnumerator = this.data.GetEnumerator();
			mainEnumerator.Reset();
			// Steps onto the first group so the inner enumerator starts before that group's first
			// object, and the first Read can then yield it.
			mainEnumerator.MoveNext();
			enumerator = mainEnumerator.Current.GetEnumerator();
			enumerator.Reset();
		}

		public override void Close()
		{
			buffer = null;
			enumerator.Dispose();
		}

		public override DataTable GetSchemaTable()
		{
			throw new NotImplementedException();
		}

		public override bool NextResult()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Advances until a DataObject's SaveData returns true, moving to the next group whenever
		/// the current one runs out, and returns false only after the last group ends. For example,
		/// with groups [a, b] and [c], where b's SaveData returns false, Read yields a, then c,
		/// then false.
		/// </summary>
		public override bool Read()
		{
			while (true)
			{
				if (!enumerator.MoveNext())
				{
					if (!mainEnumerator.MoveNext())
					{
						return false;
					}

					enumerator = mainEnumerator.Current.GetEnumerator();
					enumerator.Reset();
				}
				else if (enumerator.Current.SaveData(buffer, saveDataEnum))
				{
					return true;
				}
			}
		}

		public override int Depth => throw new NotImplementedException();

		public override bool IsClosed => buffer == null;

		public override int RecordsAffected => throw new NotImplementedException();

		public override int FieldCount => columns.Count;

		/// <summary>
		/// The ordinal indexes the buffer directly, so values come from the most recent successful
		/// Read.
		/// </summary>
		public override object this[int ordinal] => buffer[ordinal];

		/// <summary>
		/// The name is resolved to an index through the column collection, the same lookup that
		/// GetOrdinal uses.
		/// </summary>
		public override object this[string name] => buffer[columns.GetColumnIndexByName(name)];

		public override bool HasRows => true;

		public override bool GetBoolean(int ordinal)
		{
			// Each typed getter passes the column's metadata type and the raw buffer value to
			// TypeHelper, which does the conversion.
			return TypeHelper.GetBoolValue(columns[ordinal].Type, buffer[ordinal]);
		}

		public override byte GetByte(int ordinal)
		{
			return TypeHelper.GetByteValue(columns[ordinal].Type, buffer[ordinal]);
		}

		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
		{
			// Copies length bytes of the converted value, starting at dataOffset, into the
			// caller's array at bufferOffset.
			Array.Copy(TypeHelper.GetBytesValue(columns[ordinal].Type, this.buffer[ordinal]), dataOffset, buffer, bufferOffset, length);
			return length;
		}

		public override char GetChar(int ordinal)
		{
			return TypeHelper.GetCharValue(columns[ordinal].Type, buffer[ordinal]);
		}

		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
		{
			throw new NotImplementedException();
		}

		public override Guid GetGuid(int ordinal)
		{
			return TypeHelper.GetGuidValue(columns[ordinal].Type, buffer[ordinal]);
		}

		public override short GetInt16(int ordinal)
		{
			return TypeHelper.GetInt16Value(columns[ordinal].Type, buffer[ordinal]);
		}

		public override int GetInt32(int ordinal)
		{
			return TypeHelper.GetIntValue(columns[ordinal].Type, buffer[ordinal]);
		}

		public override long GetInt64(int ordinal)
		{
			return TypeHelper.GetInt64Value(columns[ordinal].Type, buffer[ordinal]);
		}

		public override DateTime GetDateTime(int ordinal)
		{
			return TypeHelper.GetDateTimeValue(columns[ordinal].Type, buffer[ordinal]);
		}

		public override string GetString(int ordinal)
		{
			return TypeHelper.GetStringValue(columns[ordinal].Type, buffer[ordinal]);
		}

		public override object GetValue(int ordinal)
		{
			return buffer[ordinal];
		}

		public override int GetValues(object[] values)
		{
			throw new NotImplementedException();
		}

		public override bool IsDBNull(int ordinal)
		{
			// A value counts as null only when the buffer slot holds a DBNull instance.
			return buffer[ordinal] is DBNull;
		}

		public override decimal GetDecimal(int ordinal)
		{
			return TypeHelper.GetDecimalValue(columns[ordinal].Type, buffer[ordinal]);
		}

		public override double GetDouble(int ordinal)
		{
			return TypeHelper.GetDoubleValue(columns[ordinal].Type, buffer[ordinal]);
		}

		public override float GetFloat(int ordinal)
		{
			return TypeHelper.GetFloatValue(columns[ordinal].Type, buffer[ordinal]);
		}

		public override string GetName(int ordinal)
		{
			return columns[ordinal].Name;
		}

		public override int GetOrdinal(string name)
		{
			return columns.GetColumnIndexByName(name);
		}

		public override string GetDataTypeName(int ordinal)
		{
			// Reports the name of the same system type that GetFieldType returns.
			return TypeHelper.GetSystemType(columns[ordinal].Type).ToString();
		}

		public override Type GetFieldType(int ordinal)
		{
			return TypeHelper.GetSystemType(columns[ordinal].Type);
		}

		public override IEnumerator GetEnumerator()
		{
			throw new NotImplementedException();
		}
	}
}
