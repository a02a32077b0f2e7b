/*
 * Constants for sys.assembly_files: the bracketed full name and its parts, the view type code,
 * four false flags and 1-based ids for four columns.
 */
namespace SelsaRen.Common.SqlServer2017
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

       /// <summary>
       /// ASSEMBLY_ID leads at 1 and CONTENT closes at 4, so the last id equals the column count.
       /// </summary>
       public const int ASSEMBLY_ID_COLUMN_ID = 1;
       public const int NAME_COLUMN_ID = 2;
       public const int FILE_ID_COLUMN_ID = 3;
       public const int CONTENT_COLUMN_ID = 4;
    }
}
