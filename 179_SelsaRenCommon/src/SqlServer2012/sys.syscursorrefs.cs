/*
 * Constants for [sys].[syscursorrefs], a type "V" object with a negative id, all kind flags false
 * and three columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSyscursorrefsTraits
    {
        public const string FULL_NAME = "[sys].[syscursorrefs]";
        public const int ID = -199;
        public const string SCHEMA = "sys";
        public const string NAME = "syscursorrefs";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        
        public const int REFERENCE_NAME_COLUMN_ID = 1;
        public const int CURSOR_SCOPE_COLUMN_ID = 2;
        /// <summary>
        /// This is the third and last column id, after REFERENCE_NAME at 1 and CURSOR_SCOPE at 2.
        /// </summary>
        public const int CURSOR_HANDL_COLUMN_ID = 3;
    }
}
