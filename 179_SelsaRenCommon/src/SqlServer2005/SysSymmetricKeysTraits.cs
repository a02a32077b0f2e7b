/*
 * Holds compile-time constants for the sys.symmetric_keys view: its full and split names, an
 * object ID, type code "V" with the four kind flags, and nine 1-based column positions.
 */
namespace SelsaRen.Common.SqlServer2005
{
   public static class SysSymmetricKeysTraits
   {
      public const string FULL_NAME = "[sys].[symmetric_keys]";
      public const int ID = -464;
      public const string SCHEMA = "sys";
      public const string NAME = "symmetric_keys";
      /// <summary>
      /// TYPE is "V" while IS_SYSTEM_TABLE, IS_TABLE, IS_FAKE_TABLE and IS_TABLE_FUNCTION are all
      /// false, the same pairing used by every class in this set.
      /// </summary>
      public const string TYPE = "V";
      public const bool IS_SYSTEM_TABLE = false;
      public const bool IS_TABLE = false;
      public const bool IS_FAKE_TABLE = false;
      public const bool IS_TABLE_FUNCTION = false;
      public const int NAME_COLUMN_ID = 1;
      public const int PRINCIPAL_ID_COLUMN_ID = 2;
      public const int SYMMETRIC_KEY_ID_COLUMN_ID = 3;
      public const int KEY_LENGTH_COLUMN_ID = 4;
      public const int KEY_ALGORITHM_COLUMN_ID = 5;
      public const int ALGORITHM_DESC_COLUMN_ID = 6;
      public const int CREATE_DATE_COLUMN_ID = 7;
      public const int MODIFY_DATE_COLUMN_ID = 8;
      public const int KEY_GUID_COLUMN_ID = 9;
   }
}
