/*
 * Describes [sys].[dm_xe_map_values] as constants: its names, ID, type code "V", four false flags
 * and column ids 1 through 4.
 */
namespace SelsaRen.Common.SqlServer2008
{
  public static class SysDmXeMapValuesTraits
  {
    public const string FULL_NAME = "[sys].[dm_xe_map_values]";
    public const int ID = -917034300;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_xe_map_values";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    public const int NAME_COLUMN_ID = 1;
    public const int OBJECT_PACKAGE_GUID_COLUMN_ID = 2;
    /// <summary>
    /// MAP_KEY at 3 and MAP_VALUE at 4 sit next to each other, after NAME and OBJECT_PACKAGE_GUID.
    /// </summary>
    public const int MAP_KEY_COLUMN_ID = 3;
    public const int MAP_VALUE_COLUMN_ID = 4;
  }
}
