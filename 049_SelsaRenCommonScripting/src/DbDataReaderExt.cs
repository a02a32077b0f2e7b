/*
 * Extension methods that read a column by ordinal, returning false, null or zero when it holds
 * null or DBNull and otherwise unboxing it to the requested type.
 */
using System.Data.Common;

namespace SelsaRen.Common.Scripting
{
    internal static class DbDataReaderExt
    {
        public static bool SafeGetBool(this DbDataReader reader, int idx)
        {
            // Unboxing needs the exact stored type, so a value held as, for example, an int throws
            // InvalidCastException here instead of being converted.
            return reader[idx] == null || reader[idx] == System.DBNull.Value ? false : (bool)reader[idx];
        }

        public static string SafeGetString(this DbDataReader reader, int idx)
        {
            return reader[idx] == null || reader[idx] == System.DBNull.Value ? null : (string)reader[idx];
        }

        public static int SafeGetInt(this DbDataReader reader, int idx)
        {
            return reader[idx] == null || reader[idx] == System.DBNull.Value ? 0 : (int)reader[idx];
        }

        public static byte SafeGetByte(this DbDataReader reader, int idx)
        {
            // The byte cast is also an unboxing, so an int or short value is not narrowed and
            // throws instead.
            return reader[idx] == null || reader[idx] == System.DBNull.Value ? (byte)0 : (byte)reader[idx];
        }

        public static short SafeGetShort(this DbDataReader reader, int idx)
        {
            return reader[idx] == null || reader[idx] == System.DBNull.Value ? (short)0 : (short)reader[idx];
        }
    }
}
