using System;

namespace SelsaRen.Refactor
{
    /// <summary>
    /// System type ids of the native SQL Server types (sys.types.system_type_id). DataTypeInfo
    /// looks the fields up by name, so each field is named after its type.
    /// </summary>
    public static class NativeTypeId
    {
        public const int Image = 34;
        public const int Text = 35;
        public const int UniqueIdentifier = 36;
        public const int Date = 40;
        public const int Time = 41;
        public const int Datetime2 = 42;
        public const int DatetimeOffset = 43;
        public const int Tinyint = 48;
        public const int Smallint = 52;
        public const int Int = 56;
        public const int Smalldatetime = 58;
        public const int Real = 59;
        public const int Money = 60;
        public const int Datetime = 61;
        public const int Float = 62;
        public const int SqlVariant = 98;
        public const int NText = 99;
        public const int Bit = 104;
        public const int Decimal = 106;
        public const int Numeric = 108;
        public const int Smallmoney = 122;
        public const int Bigint = 127;
        public const int VarBinary = 165;
        public const int VarChar = 167;
        public const int Binary = 173;
        public const int Char = 175;
        public const int Timestamp = 189;
        public const int NVarChar = 231;
        public const int NChar = 239;
        public const int Udt = 240;
        public const int Xml = 241;
        public const int Table = 243;

        public static int ReturnIdForNativeTypeName(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
            {
                return -1;
            }

            string name = typeName.Replace(" ", "");
            foreach (var field in typeof(NativeTypeId).GetFields())
            {
                if (field.IsLiteral && string.Equals(field.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return (int)field.GetRawConstantValue();
                }
            }

            return -1;
        }
    }
}
