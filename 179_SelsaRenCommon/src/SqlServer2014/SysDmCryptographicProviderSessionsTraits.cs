/*
 * Holds const metadata, one member per line, for [sys].[dm_cryptographic_provider_sessions], with
 * TYPE "IF", and ids 1 to 4 for its columns.
 */
namespace SelsaRen.Common.SqlServer2014;

public static class SysDmCryptographicProviderSessionsTraits
{
    public const string FULL_NAME = "[sys].[dm_cryptographic_provider_sessions]";
    public const int ID = -493793556;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_cryptographic_provider_sessions";
    public const string TYPE = "IF";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    public const int PROVIDER_ID_COLUMN_ID = 1;
    public const int SESSION_HANDLE_COLUMN_ID = 2;
    public const int IDENTITY_COLUMN_ID = 3;
    /// <summary>
    /// SPID is last at 4 here, while it is first in SysDmBrokerActivatedTasksTraits.
    /// </summary>
    public const int SPID_COLUMN_ID = 4;
}
