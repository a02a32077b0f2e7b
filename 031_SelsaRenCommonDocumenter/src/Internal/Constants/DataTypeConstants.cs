/*
 * Names SQL Server data types and schemas as text and keeps a few integer limits and markers, as
 * public const members of an internal class, so they are visible only within this assembly.
 */
namespace SelsaRen.Common.Documenter.Internal.Constants
{
    internal static class DataTypeConstants
    {
        public const int CHAR_MAX = int.MaxValue;
        public const string DATA_TYPE = "Datatype";
        public const int DB_CHAR_MAX = -1;
        public const string DEFAULT_SCHEMA = "dbo";
        /// <summary>
        /// DEFAULT_SCHEMA bracketed and followed by a dot, ready to prefix a name: "[dbo]." +
        /// "Orders" gives "[dbo].Orders".
        /// </summary>
        public const string DEFAULT_SCHEMA_QUALIFIER = "[dbo].";
        public const string IMAGE = "image";
        public const string NCHAR = "nchar";
        /// <summary>
        /// Integer division gives 1073741823, half of CHAR_MAX rounded down.
        /// </summary>
        public const int NCHAR_MAX = (int.MaxValue / 2);
        public const string NTEXT = "ntext";
        public const string NVARCHAR = "nvarchar";
        public const int SYSNAME_ID = 256;
        public const string SYSTEM_SCHEMA = "sys";
        public const int TABLE_MAX = 0;
        public const string TEXT = "text";
        public const string VARBINARY = "varbinary";
        public const string VARCHAR = "varchar";
        public const string XML = "xml";
    }
}
