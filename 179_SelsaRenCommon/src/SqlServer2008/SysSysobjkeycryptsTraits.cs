/*
 * Defines the system table [sys].[sysobjkeycrypts] as constants: naming parts, id, type S, kind
 * flags that are all true, and ordinals for six columns numbered 1 through 6.
 */
namespace SelsaRen.Common.SqlServer2008
{
    #region System.Object Name Constants
    public static partial class SysSysobjkeycryptsTraits
    {
        public const string FULL_NAME = "[sys].[sysobjkeycrypts]";
        public const int ID = 94;

        public const string SCHEMA = "sys";
        public const string NAME = "sysobjkeycrypts";

        public const string TYPE = "S";

        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
    }
    #endregion

    #region Object Column Index Constants
    public static partial class SysSysobjkeycryptsTraits
    {
        public const int CLASS_COLUMN_ID = 1;
        public const int ID_COLUMN_ID = 2;
        public const int THUMBPRINT_COLUMN_ID = 3;
        /// <summary>
        /// Ordinal 4 for the TYPE column; the class-level TYPE constant is a different value, the
        /// object's own type code.
        /// </summary>
        public const int TYPE_COLUMN_ID = 4;
        public const int CRYPTO_COLUMN_ID = 5;
        public const int STATUS_COLUMN_ID = 6;
    }
    #endregion

} // SelsaRen.Common.SqlServer2008
