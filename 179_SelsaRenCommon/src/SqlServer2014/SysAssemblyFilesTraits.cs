/*
 * Gives the sys.assembly_files view a fixed name and numbers its four columns from 1 to 4, for
 * code that reads that view by column number.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysAssemblyFilesTraits
    {
        public const string FULL_NAME = "[sys].[assembly_files]";
        public const int ID = -431;
        public const string SCHEMA = "sys";
        public const string NAME = "assembly_files";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int ASSEMBLY_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int FILE_ID_COLUMN_ID = 3;
        /// <summary>
        /// CONTENT is the last column; its zero-based position would be 3.
        /// </summary>
        public const int CONTENT_COLUMN_ID = 4;
    }
}
