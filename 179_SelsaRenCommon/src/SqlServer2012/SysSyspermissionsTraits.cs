/*
 * Constants for sys.syspermissions: its quoted name, object ID, type code "V" with every
 * classification flag false, and the 1-based position of each of its eleven columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
   public static class SysSyspermissionsTraits
   {
       public const string FULL_NAME = "[sys].[syspermissions]";
       public const int ID = -136;
       public const string SCHEMA = "sys";
       public const string NAME = "syspermissions";
       public const string TYPE = "V";
       public const bool IS_SYSTEM_TABLE = false;
       public const bool IS_TABLE = false;
       public const bool IS_FAKE_TABLE = false;
       public const bool IS_TABLE_FUNCTION = false;

       /// <summary>
       /// Column positions run from 1 to 11 without gaps; because they are const, callers copy the
       /// values at compile time and must be rebuilt if any number here changes.
       /// </summary>
       public const int ID_COLUMN_ID = 1;

       public const int GRANTEE_COLUMN_ID = 2;

       public const int GRANTOR_COLUMN_ID = 3;

       public const int ACTADD_COLUMN_ID = 4;

       public const int ACTMOD_COLUMN_ID = 5;

       public const int SELADD_COLUMN_ID = 6;

       public const int SELMOD_COLUMN_ID = 7;

       public const int UPDADD_COLUMN_ID = 8;

       public const int UPDMOD_COLUMN_ID = 9;

       public const int REFADD_COLUMN_ID = 10;

       public const int REFMOD_COLUMN_ID = 11;
   }
}
