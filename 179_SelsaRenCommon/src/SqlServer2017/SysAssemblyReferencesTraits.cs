/*
 * Constants for sys.assembly_references: the bracketed full name and its parts, the view type
 * code, four false flags and ids for its two columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysAssemblyReferencesTraits
    {
       public const string FULL_NAME = "[sys].[assembly_references]";
       public const int ID = -432;

       public const string SCHEMA = "sys";
       public const string NAME = "assembly_references";
       public const string TYPE = "V";

       public const bool IS_SYSTEM_TABLE = false;
       public const bool IS_TABLE = false;
       public const bool IS_FAKE_TABLE = false;
       public const bool IS_TABLE_FUNCTION = false;

       /// <summary>
       /// Only ids 1 and 2 exist, the shortest column list among these classes.
       /// </summary>
       public const int ASSEMBLY_ID_COLUMN_ID = 1;
       public const int REFERENCED_ASSEMBLY_ID_COLUMN_ID = 2;
    }
}
