using System;
using System.Collections;
using System.Data;
using System.Data.Common;
namespace SelsaRen.Common.Scripting.Types
{
    /// <summary>
    /// Exposes a SimpleDataTable as a forward-only DbDataReader over its rows. A cursor that starts
    /// at -1 is advanced by Read, and every value accessor indexes the current row, so Read must
    /// return true before values are read. Typed getters pass the column's ColumnType and the raw
    /// row value to TypeHelper for conversion. Close drops the table reference, after which
    /// IsClosed is true and members that touch the table throw. Schema, multiple results, depth,
    /// GetChars, GetValues, RecordsAffected and enumeration throw NotImplementedException.
    /// </summary>
    public class SimpleDataTableReader : DbDataReader
    {
        #region fields
        /// <summary>
        /// This is set to null by Close, and IsClosed tests it.
        /// </summary>
        SimpleDataTable data;
        /// <summary>
        /// The value -1 means before the first row, and the first Read moves the cursor to 0.
        /// </summary>
        int index = -1;
        #endregion

        #region constructors
        public SimpleDataTableReader(SimpleDataTable table)
        {
            data = table;
        }
        #endregion

        #region implements reader
        public override void Close()
        {
            data = null;
        }

        public override DataTable GetSchemaTable()
        {
            throw new NotImplementedException();
        }

        public override bool NextResult()
        {
            throw new NotImplementedException();
        }

        public override bool Read()
        {
            ++index;
            // With 2 rows, Read returns true at index 0 and 1 and false at 2; the index keeps
            // growing on later calls, so they keep returning false.
            return index < data.Rows.Count;
        }

        public override int Depth
        {
            get { throw new NotImplementedException(); }
        }

        public override bool IsClosed
        {
            get { return data == null; }
        }

        public override int RecordsAffected
        {
            get { throw new NotImplementedException(); }
        }

        public override int FieldCount
        {
            get { return data.Columns.Count; }
        }

        public override object this[int ordinal]
        {
            // This goes through the row's indexer, so SqlString comes back as string; calling it
            // before the first Read or past the end throws from the row list.
            get { return data.Rows[index][ordinal]; }
        }

        public override object this[string name]
        {
            // An unknown column name throws ArgumentException from the row.
            get { return data.Rows[index][name]; }
        }

        public override bool HasRows
        {
            // This reflects the table rather than the cursor, so it stays true after all rows have
            // been read.
            get { return data.Rows.Count > 0; }
        }
        #region get something
        public override bool GetBoolean(int ordinal)
        {
            // The conversion rules for each column type live in TypeHelper.
            return TypeHelper.GetBoolValue(data.Columns[ordinal].Type, data.Rows[index][ordinal]);
        }

        public override byte GetByte(int ordinal)
        {
            return TypeHelper.GetByteValue(data.Columns[ordinal].Type, data.Rows[index][ordinal]);
        }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            // Returns the data length when buffer is null; otherwise copies up to length bytes
            // from dataOffset and returns the number of bytes actually copied.
            byte[] bytes = TypeHelper.GetBytesValue(data.Columns[ordinal].Type, data.Rows[index][ordinal]);
            if (buffer == null)
                return bytes.Length;
            // For example, with 10 bytes, dataOffset 8 and length 5, min(5, 2) gives 2 bytes
            // copied; dataOffset 12 gives -2, which is clamped to 0, so nothing is copied.
            int count = (int)Math.Max(0, Math.Min(length, bytes.Length - dataOffset));
            if (count > 0)
                Array.Copy(bytes, dataOffset, buffer, bufferOffset, count);
            return count;
        }

        public override char GetChar(int ordinal)
        {
            return TypeHelper.GetCharValue(data.Columns[ordinal].Type, data.Rows[index][ordinal]);
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            throw new NotImplementedException();
        }

        public override Guid GetGuid(int ordinal)
        {
            return TypeHelper.GetGuidValue(data.Columns[ordinal].Type, data.Rows[index][ordinal]);
        }

        public override short GetInt16(int ordinal)
        {
            return TypeHelper.GetInt16Value(data.Columns[ordinal].Type, data.Rows[index][ordinal]);
        }

        public override int GetInt32(int ordinal)
        {
            return TypeHelper.GetIntValue(data.Columns[ordinal].Type, data.Rows[index][ordinal]);
        }

        public override long GetInt64(int ordinal)
        {
            return TypeHelper.GetInt64Value(data.Columns[ordinal].Type, data.Rows[index][ordinal]);
        }

        public override DateTime GetDateTime(int ordinal)
        {
            return TypeHelper.GetDateTimeValue(data.Columns[ordinal].Type, data.Rows[index][ordinal]);
        }

        public override string GetString(int ordinal)
        {
            return TypeHelper.GetStringValue(data.Columns[ordinal].Type, data.Rows[index][ordinal]);
        }
        public override object GetValue(int ordinal)
        {
            // The value is returned without TypeHelper conversion, apart from the row's own
            // SqlString unwrapping.
            return data.Rows[index][ordinal];
        }
        
        public override int GetValues(object[] values)
        {
            throw new NotImplementedException();
        }


        public override bool IsDBNull(int ordinal)
        {
            // Only DBNull counts here, so a null reference stored in the row returns false.
            return data.Rows[index][ordinal] is DBNull;
        }


        public override decimal GetDecimal(int ordinal)
        {
            return TypeHelper.GetDecimalValue(data.Columns[ordinal].Type, data.Rows[index][ordinal]);
        }

        public override double GetDouble(int ordinal)
        {
            return TypeHelper.GetDoubleValue(data.Columns[ordinal].Type, data.Rows[index][ordinal]);
        }

        public override float GetFloat(int ordinal)
        {
            return TypeHelper.GetFloatValue(data.Columns[ordinal].Type, data.Rows[index][ordinal]);
        }

        public override string GetName(int ordinal)
        {
            return data.Columns[ordinal].Name;
        }

        public override int GetOrdinal(string name)
        {
            // An unknown name returns -1 rather than throwing.
            return data.Columns.GetColumnIndexByName(name);
        }

        public override string GetDataTypeName(int ordinal)
        {
            // This is the .NET type's name from Type.ToString, not a SQL type name.
            return TypeHelper.GetSystemType( data.Columns[ordinal].Type).ToString();
        }

        public override Type GetFieldType(int ordinal)
        {
            // The ColumnType is mapped to a .NET Type the same way ConvertToDataTable does.
            return TypeHelper.GetSystemType(data.Columns[ordinal].Type);
        }
        #endregion    
        
        public override IEnumerator GetEnumerator()
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
