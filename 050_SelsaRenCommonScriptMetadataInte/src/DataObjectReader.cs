/*
 * Exposes a sequence of DataObject groups as a forward-only DbDataReader over one fixed set of
 * metadata columns. The constructor keeps the groups in a list and positions itself on the first
 * group. Read then walks every item across all groups in order, asking each one to write its
 * values into the single shared row buffer using the chosen save mode. Items that decline are
 * skipped. Typed getters read from that buffer and convert each value according to the column's
 * metadata type through TypeHelper. Close drops the buffer, which is also how IsClosed reports its
 * state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using SelsaRen.Common.Scripting.Metadata;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal
{
    class DataObjectReader : DbDataReader
    {
        private readonly SimpleDataColumnCollection columns;
        /// <summary>
        /// Holds the current row, with one slot per column. Each accepted item overwrites it, and
        /// it is null after Close.
        /// </summary>
        private object[] buffer;
        /// <summary>
        /// Keeps the groups in a list so the outer enumerator walks a fixed collection of group
        /// references.
        /// </summary>
        private readonly List<IEnumerable<DataObject>> data = new List<IEnumerable<DataObject>>();
        private readonly SaveDataEnum saveDataEnum;
        /// <summary>
        /// Walks the groups, while enumerator below walks the items of the group it currently
        /// points at.
        /// </summary>
        private readonly IEnumerator<IEnumerable<DataObject>> mainEnumerator;
        private IEnumerator<DataObject> enumerator;

        public DataObjectReader(IEnumerable<MetadataColumn> columns, IEnumerable<IEnumerable<DataObject>> data, SaveDataEnum saveDataEnum)
        {
            this.columns = new SimpleDataColumnCollection((SimpleDataTable)null, columns);
            this.saveDataEnum = saveDataEnum;
            foreach (IEnumerable<DataObject> item in data)
            {
                this.data.Add(item);
            }
            buffer = new object[this.columns.Count];
            mainEnumerator = this.data.GetEnumerator();
            // Moves onto the first group before any Read, so that Read can start straight away
            // with that group's items.
            mainEnumerator.Reset();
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
        /// Worked example: for groups [a, b], [] and [c], where b's SaveData returns false, the
        /// first call accepts a. The second call skips b, finds the empty group exhausted and
        /// accepts c. The third call finds both enumerators exhausted and returns false.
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

                    // Switches to the next group and loops again without reading, because the new
                    // group may itself be empty.
                    enumerator = mainEnumerator.Current.GetEnumerator();
                    enumerator.Reset();
                    continue;
                }
                // SaveData fills buffer for the current item. A false result means the row is not
                // reported and the loop moves on to the next item.
                if (enumerator.Current.SaveData(buffer, saveDataEnum))
                {
                    break;
                }
            }
            return true;
        }

        public override int Depth { get { throw new NotImplementedException(); } }

        public override bool IsClosed { get { return buffer == null; } }

        public override int RecordsAffected { get { throw new NotImplementedException(); } }

        public override int FieldCount { get { return columns.Count; } }

        public override object this[int ordinal] { get { return buffer[ordinal]; } }

        public override object this[string name] { get { return buffer[columns.GetColumnIndexByName(name)]; } }

        public override bool HasRows { get { return true; } }

        public override bool GetBoolean(int ordinal)
        {
            // Conversion is driven by the column's declared metadata type, not by the runtime type
            // of the buffered value.
            return TypeHelper.GetBoolValue(columns[ordinal].Type, buffer[ordinal]);
        }

        public override byte GetByte(int ordinal)
        {
            return TypeHelper.GetByteValue(columns[ordinal].Type, buffer[ordinal]);
        }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            // Converts the whole column value to a byte array, then copies length bytes starting
            // at dataOffset into the caller's array. The requested length is returned as the
            // count.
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
            // Only a DBNull.Value entry counts as null here, so a plain null in the buffer reports
            // false.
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
            // Type.ToString gives the full CLR type name, for example "System.Int32" for a column
            // that maps to int.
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
