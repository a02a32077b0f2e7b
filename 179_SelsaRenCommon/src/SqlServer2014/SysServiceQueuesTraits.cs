/*
 * Fixed metadata for the [sys].[service_queues] view: a bracket-quoted FULL_NAME made of SCHEMA
 * and NAME, type code "V", four table-kind flags that are all false, and twenty one-based column
 * ordinals. Every value is a compile-time const, so code that references one embeds that value
 * when it is built.
 */
namespace SelsaRen.Common.SqlServer2014
{
    #region Usings


    #endregion
    public static class SysServiceQueuesTraits
    {
        /// <summary>
        /// FULL_NAME must stay equal to "[" + SCHEMA + "].[" + NAME + "]"; the three are separate
        /// constants and nothing keeps them in step.
        /// </summary>
        public const string FULL_NAME = "[sys].[service_queues]";
		public const int ID = -421;
		public const string SCHEMA = "sys";
		public const string NAME = "service_queues";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

        public const int NAME_COLUMN_ID = 1;
        public const int OBJECT_ID_COLUMN_ID = 2;
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
        public const int SCHEMA_ID_COLUMN_ID = 4;
        public const int PARENT_OBJECT_ID_COLUMN_ID = 5;
        /// <summary>
        /// TYPE_COLUMN_ID gives the position of a column named type, while the view's own type code
        /// is the TYPE constant above.
        /// </summary>
        public const int TYPE_COLUMN_ID = 6;
        public const int TYPE_DESC_COLUMN_ID = 7;
        public const int CREATE_DATE_COLUMN_ID = 8;
        public const int MODIFY_DATE_COLUMN_ID = 9;
        public const int IS_MS_SHIPPED_COLUMN_ID = 10;
        public const int IS_PUBLISHED_COLUMN_ID = 11;
        public const int IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;
        public const int MAX_READERS_COLUMN_ID = 13;
        public const int ACTIVATION_PROCEDURE_COLUMN_ID = 14;
        public const int EXECUTE_AS_PRINCIPAL_ID_COLUMN_ID = 15;
        public const int IS_ACTIVATION_ENABLED_COLUMN_ID = 16;
        public const int IS_RECEIVE_ENABLED_COLUMN_ID = 17;
        public const int IS_ENQUEUE_ENABLED_COLUMN_ID = 18;
        public const int IS_RETENTION_ENABLED_COLUMN_ID = 19;
        public const int IS_POISON_MESSAGE_HANDLING_ENABLED_COLUMN_ID = 20;
    }
}
