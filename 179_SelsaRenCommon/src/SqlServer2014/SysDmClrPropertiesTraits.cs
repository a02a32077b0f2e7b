/*
 * Holds constants for [sys].[dm_clr_properties]: its quoted name parts, a fixed ID, a type code
 * and flags, and ids for its two columns.
 */
namespace SelsaRen.Common.SqlServer2014;

public static class SysDmClrPropertiesTraits
{
    public const string FULL_NAME = "[sys].[dm_clr_properties]";    public const int ID = -828746209;
    public const string SCHEMA = "sys";                             public const string NAME = "dm_clr_properties";
    public const string TYPE = "V";                                 public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;                             public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;                    public const int NAME_COLUMN_ID = 1;
    /// <summary>
    /// VALUE is the second and last column, with id 2.
    /// </summary>
    public const int VALUE_COLUMN_ID = 2;
}
