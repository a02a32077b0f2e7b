/*
 * Maps a column's native SQL type id to the .NET type used for its values; a set of integer tags
 * numbered 1000 to 1009 is kept alongside. GetDataType returns true with a type for CLR, date,
 * binary, character, XML and decimal columns, and false with a null type for all others; typeCode
 * is Object in every case.
 */
using SelsaRen.Common.Scripting;
using System;

namespace SelsaRen.DataDiff.Engine.Data.DataStores
{
    internal static class SerializationMap
    {
        public const int BYTE_ARRAY = 1000;
        public const int DATE = 1001;
        public const int DATE_TIME_OFFSET = 1002;
        public const int TIME_SPAN = 1003;
        public const int CLR = 1004;
        public const int SPATIAL = 1005;
        public const int BLOB = 1006;
        public const int BIG_STRING = 1007;
        public const int SQL_DECIMAL = 1008;
        public const int GUID = 1009;

        public static bool GetDataType(ISqlTabledObjectColumn column, out Type type, out TypeCode typeCode)
        {
            typeCode = TypeCode.Object;
            int typeId = column.NativeTypeId;
            switch (typeId)
            {
                // CLR columns are split by user type: geometry and geography get the spatial type,
                // and any other user type gets the generic CLR type.
                case NativeTypeId.Clr:
                    int udattr = column.UserTypeId;
                    if (udattr == UserTypeId.Geometry || udattr == UserTypeId.Geography)
                    {
                        type = typeof(SpatialCLRType);
                        return true;
                    }
                    type = typeof(CLR);
                    return true;
                case NativeTypeId.Date:
                    type = typeof(SqlDate);
                    return true;
                // Image and varbinary share one binary type, and the text, character and XML kinds
                // share one string type, whatever the declared length.
                case NativeTypeId.Image:
                case NativeTypeId.Varbinary:
                    type = typeof(BigBinaryData);
                    return true;
                case NativeTypeId.Text:
                case NativeTypeId.Ntext:
                case NativeTypeId.Varchar:
                case NativeTypeId.Nvarchar:
                case NativeTypeId.Xml:
                    type = typeof(BigString);
                    return true;
                case NativeTypeId.Decimal:
                case NativeTypeId.Numeric:
                    typeCode = TypeCode.Object;
                    type = typeof(System.Data.SqlTypes.SqlDecimal);
                    return true;
                default:
                    type = null;
                    return false;
            }
        }
    }
}
