namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    /// <summary>
    /// The native SQL Server types by their system type id (sys.types.system_type_id).
    /// </summary>
    public enum SqlDataTypes
    {
        Image = 34,
        Text = 35,
        UniqueIdentifier = 36,
        Date = 40,
        Time = 41,
        DateTime2 = 42,
        DateTimeOffset = 43,
        TinyInt = 48,
        SmallInt = 52,
        Int = 56,
        SmallDateTime = 58,
        Real = 59,
        Money = 60,
        DateTime = 61,
        Float = 62,
        SqlVariant = 98,
        NText = 99,
        Bit = 104,
        Decimal = 106,
        Numeric = 108,
        SmallMoney = 122,
        BigInt = 127,
        VarBinary = 165,
        VarChar = 167,
        Binary = 173,
        Char = 175,
        TimeStamp = 189,
        NVarChar = 231,
        NChar = 239,
        Xml = 241
    }

    /// <summary>
    /// Which native types a column's data can be converted between when the column changes type.
    /// </summary>
    public static class CastableDataTypes
    {
        private enum Group { Numeric, String, LargeString, Binary, Image, DateTime, Date, Guid, Xml, Variant, Other }

        private static Group GroupOf(SqlDataTypes type)
        {
            switch (type)
            {
                case SqlDataTypes.TinyInt: case SqlDataTypes.SmallInt: case SqlDataTypes.Int: case SqlDataTypes.BigInt:
                case SqlDataTypes.Decimal: case SqlDataTypes.Numeric: case SqlDataTypes.SmallMoney: case SqlDataTypes.Money:
                case SqlDataTypes.Real: case SqlDataTypes.Float: case SqlDataTypes.Bit:
                    return Group.Numeric;
                case SqlDataTypes.Char: case SqlDataTypes.VarChar: case SqlDataTypes.NChar: case SqlDataTypes.NVarChar:
                    return Group.String;
                case SqlDataTypes.Text: case SqlDataTypes.NText:
                    return Group.LargeString;
                case SqlDataTypes.Binary: case SqlDataTypes.VarBinary: case SqlDataTypes.TimeStamp:
                    return Group.Binary;
                case SqlDataTypes.Image:
                    return Group.Image;
                case SqlDataTypes.DateTime: case SqlDataTypes.SmallDateTime:
                    return Group.DateTime;
                case SqlDataTypes.Date: case SqlDataTypes.Time: case SqlDataTypes.DateTime2: case SqlDataTypes.DateTimeOffset:
                    return Group.Date;
                case SqlDataTypes.UniqueIdentifier:
                    return Group.Guid;
                case SqlDataTypes.Xml:
                    return Group.Xml;
                case SqlDataTypes.SqlVariant:
                    return Group.Variant;
                default:
                    return Group.Other;
            }
        }

        /// <summary>
        /// Whether data of the first type can be converted to the second one (CAST or CONVERT).
        /// </summary>
        public static bool AreCastableDataTypes(SqlDataTypes from, SqlDataTypes to)
        {
            if (from == to)
                return true;
            Group f = GroupOf(from), t = GroupOf(to);
            if (f == Group.Other || t == Group.Other)
                return false;
            if (f == t)
                return true;
            switch (f)
            {
                case Group.String: return t != Group.Image;
                case Group.LargeString: return t == Group.String || t == Group.Xml;
                case Group.Image: return t == Group.Binary;
                case Group.Binary: return t != Group.LargeString && t != Group.Date;
                case Group.Numeric: return t == Group.String || t == Group.Binary || t == Group.DateTime || t == Group.Variant;
                case Group.DateTime: return t == Group.Date || t == Group.String || t == Group.Numeric || t == Group.Binary || t == Group.Variant;
                case Group.Date: return t == Group.DateTime || t == Group.String || t == Group.Variant;
                case Group.Guid: return t == Group.String || t == Group.Binary || t == Group.Variant;
                case Group.Xml: return t == Group.String || t == Group.Binary;
                case Group.Variant: return t != Group.LargeString && t != Group.Image && t != Group.Xml;
                default: return false;
            }
        }

        /// <summary>
        /// Whether data of the first type is converted to the second one without an explicit cast.
        /// </summary>
        public static bool AreImplicitDataTypes(SqlDataTypes from, SqlDataTypes to)
        {
            if (from == to)
                return true;
            Group f = GroupOf(from), t = GroupOf(to);
            if (f == Group.Other || t == Group.Other)
                return false;
            if (f == t || t == Group.Variant)
                return f != Group.Image || t != Group.Variant;
            switch (f)
            {
                case Group.Numeric: return t == Group.String;
                case Group.String: return t == Group.Numeric || t == Group.LargeString || t == Group.DateTime || t == Group.Date || t == Group.Guid || t == Group.Xml || t == Group.Binary;
                case Group.LargeString: return t == Group.String;
                case Group.Binary: return t == Group.Numeric || t == Group.String || t == Group.Image || t == Group.Guid || t == Group.Xml;
                case Group.Image: return t == Group.Binary;
                case Group.DateTime: return t == Group.Date || t == Group.String;
                case Group.Date: return t == Group.DateTime || t == Group.String;
                case Group.Guid: return t == Group.String || t == Group.Binary;
                default: return false;
            }
        }
    }
}
