namespace SelsaRen.DataDiff.Engine
{
    /// <summary>
    /// Native type ids of SQL Server column types (system_type_id), as the catalog's columns
    /// report them in NativeTypeId.
    /// </summary>
    internal static class TypeIDs
    {
        public const int image = 34;
        public const int text = 35;
        public const int uniqueidentifier = 36;
        public const int date = 40;
        public const int time = 41;
        public const int datetime2 = 42;
        public const int datetimeoffset = 43;
        public const int tinyint = 48;
        public const int smallint = 52;
        public const int INT = 56;
        public const int smalldatetime = 58;
        public const int real = 59;
        public const int money = 60;
        public const int datetime = 61;
        public const int FLOAT = 62;
        public const int ntext = 99;
        public const int bit = 104;
        public const int DECIMAL = 106;
        public const int numeric = 108;
        public const int smallmoney = 122;
        public const int bigint = 127;
        public const int hierarchyid = 240;
        public const int varbinary = 165;
        public const int varchar = 167;
        public const int binary = 173;
        public const int CHAR = 175;
        public const int nvarchar = 231;
        public const int nchar = 239;
    }
}
