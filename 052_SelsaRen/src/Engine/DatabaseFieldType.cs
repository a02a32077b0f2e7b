namespace SelsaRen.Engine
{
    /// <summary>
    /// The database field type.
    /// </summary>
    public enum DatabaseFieldType
    {
        /// <summary>
        /// NULL type
        /// </summary>
        Null = 0,

        /// <summary>
        /// BigInt type
        /// </summary>
        BigInt = 0x7F,

        /// <summary>
        /// Binary type
        /// </summary>
        Binary = 0xAD,

        /// <summary>
        /// Bit type
        /// </summary>
        Bit = 0x68,

        /// <summary>
        /// Char type
        /// </summary>
        Char = 0xAF,

        /// <summary>
        /// Date type
        /// </summary>
        Date = 40,

        /// <summary>
        /// DateTime type
        /// </summary>
        DateTime = 0x3D,

        /// <summary>
        /// DateTime2 type
        /// </summary>
        DateTime2 = 42,

        /// <summary>
        /// DateTimeOffset type
        /// </summary>
        DateTimeOffset = 43,

        /// <summary>
        /// Decimal type
        /// </summary>
        Decimal = 0x6A,

        /// <summary>
        /// Float type
        /// </summary>
        Float = 62,

        /// <summary>
        /// Geography type
        /// </summary>
        Geography = 0x82,

        /// <summary>
        /// Geometry type
        /// </summary>
        Geometry = 0x81,

        /// <summary>
        /// HierarchyId type
        /// </summary>
        HierarchyId = 0x80,

        /// <summary>
        /// Image type
        /// </summary>
        Image = 34,

        /// <summary>
        /// Int type
        /// </summary>
        Int = 0x38,

        /// <summary>
        /// Money type
        /// </summary>
        Money = 60,

        /// <summary>
        /// NChar type
        /// </summary>
        NChar = 0xEF,

        /// <summary>
        /// NText type
        /// </summary>
        NText = 0x63,

        /// <summary>
        /// Numeric type
        /// </summary>
        Numeric = 0x6C,

        /// <summary>
        /// NVarChar type
        /// </summary>
        NVarChar = 0xE7,

        /// <summary>
        /// Real type
        /// </summary>
        Real = 0x3B,

        /// <summary>
        /// SmallDateTime type
        /// </summary>
        SmallDateTime = 0x3A,

        /// <summary>
        /// SmallInt type
        /// </summary>
        SmallInt = 0x34,

        /// <summary>
        /// SmallMoney type
        /// </summary>
        SmallMoney = 0x7A,

        /// <summary>
        /// SqlVariant type
        /// </summary>
        SqlVariant = 0x62,

        /// <summary>
        /// SysName type
        /// </summary>
        SysName = 0x100,

        /// <summary>
        /// Text type
        /// </summary>
        Text = 0x23,

        /// <summary>
        /// Time type
        /// </summary>
        Time = 0x29,

        /// <summary>
        /// Timestamp type
        /// </summary>
        Timestamp = 0xBD,

        /// <summary>
        /// TinyInt type
        /// </summary>
        TinyInt = 0x30,

        /// <summary>
        /// UniqueIdentifier type
        /// </summary>
        UniqueIdentifier = 0x24,

        /// <summary>
        /// VarBinary type
        /// </summary>
        VarBinary = 0xA5,

        /// <summary>
        /// VarChar type
        /// </summary>
        VarChar = 0xA7,

        /// <summary>
        /// User-defined type
        /// </summary>
        UserDefined = 240,

        /// <summary>
        /// XML type
        /// </summary>
        Xml = 0xF1,
    }
}
