/*
 * Holds const metadata, one member per line, for [sys].[dm_clr_loaded_assemblies] and its three
 * columns.
 */
namespace SelsaRen.Common.SqlServer2014;

public static class SysDmClrLoadedAssembliesTraits
{
    public const string FULL_NAME = "[sys].[dm_clr_loaded_assemblies]";
    public const int ID = -4281319;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_clr_loaded_assemblies";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    public const int ASSEMBLY_ID_COLUMN_ID = 1;
    /// <summary>
    /// APPDOMAIN_ADDRESS is 2 here, 1 in SysDmClrAppdomainsTraits and 3 in SysDmClrTasksTraits.
    /// </summary>
    public const int APPDOMAIN_ADDRESS_COLUMN_ID = 2;
    public const int LOAD_TIME_COLUMN_ID = 3;
}
