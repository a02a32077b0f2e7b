/*
 * Describes [sys].[dm_xe_object_columns] as constants: its names, ID, type code "V", four false
 * flags and column ids 1 through 11.
 */
namespace SelsaRen.Common.SqlServer2008
{
  public static class SysDmXeObjectColumnsTraits
  {
    public const string FULL_NAME = "[sys].[dm_xe_object_columns]";
    public const int ID = -15626663;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_xe_object_columns";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    public const int NAME_COLUMN_ID = 1;
    /// <summary>
    /// This constant has the value 2 here, while the constant of the same name in
    /// SysDmXeSessionObjectColumnsTraits is 3.
    /// </summary>
    public const int COLUMN_ID_COLUMN_ID = 2;
    public const int OBJECT_NAME_COLUMN_ID = 3;
    /// <summary>
    /// OBJECT_PACKAGE_GUID is column 4 here, column 2 in SysDmXeMapValuesTraits and column 7 in
    /// SysDmXeSessionObjectColumnsTraits.
    /// </summary>
    public const int OBJECT_PACKAGE_GUID_COLUMN_ID = 4;
    public const int TYPE_NAME_COLUMN_ID = 5;
    public const int TYPE_PACKAGE_GUID_COLUMN_ID = 6;
    public const int COLUMN_TYPE_COLUMN_ID = 7;
    public const int COLUMN_VALUE_COLUMN_ID = 8;
    public const int CAPABILITIES_COLUMN_ID = 9;
    public const int CAPABILITIES_DESC_COLUMN_ID = 10;
    public const int DESCRIPTION_COLUMN_ID = 11;
  }
}
