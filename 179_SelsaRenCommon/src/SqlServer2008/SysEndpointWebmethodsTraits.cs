/*
 * Describes [sys].[endpoint_webmethods] as constants: its names, ID, type code "V", four false
 * flags and column ids 1 through 8.
 */
namespace SelsaRen.Common.SqlServer2008
{
  public static class SysEndpointWebmethodsTraits
  {
    public const string FULL_NAME = "[sys].[endpoint_webmethods]";
    /// <summary>
    /// The value -232 is small beside the large negative IDs of the dm_ classes, and it sits six
    /// below SysEndpointsTraits.ID of -226.
    /// </summary>
    public const int ID = -232;
    public const string SCHEMA = "sys";
    public const string NAME = "endpoint_webmethods";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    public const int ENDPOINT_ID_COLUMN_ID = 1;
    public const int NAMESPACE_COLUMN_ID = 2;
    public const int METHOD_ALIAS_COLUMN_ID = 3;
    public const int OBJECT_NAME_COLUMN_ID = 4;
    public const int RESULT_SCHEMA_COLUMN_ID = 5;
    public const int RESULT_SCHEMA_DESC_COLUMN_ID = 6;
    public const int RESULT_FORMAT_COLUMN_ID = 7;
    public const int RESULT_FORMAT_DESC_COLUMN_ID = 8;
  }
}
