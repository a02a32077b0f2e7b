/*
 * Constants describing [sys].[syscolpars], a type "S" object whose four kind flags are all true,
 * with ids for its sixteen columns numbered 1 to 16 in order.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSyscolparsTraits
    {
        /// <summary>
        /// FULL_NAME is SCHEMA and NAME, each wrapped in square brackets and joined by a dot. If
        /// any of the three changes, keep the others in step.
        /// </summary>
        public const string FULL_NAME = "[sys].[syscolpars]";
        public const int ID = 41;
        public const string SCHEMA = "sys";
        public const string NAME = "syscolpars";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        
        public const int ID_COLUMN_ID = 1;
        public const int NUMBER_COLUMN_ID = 2;
        public const int COLID_COLUMN_ID = 3;
        public const int NAME_COLUMN_ID = 4;
        public const int XTYPE_COLUMN_ID = 5;
        public const int UTYPE_COLUMN_ID = 6;
        public const int LENGTH_COLUMN_ID = 7;
        public const int PREC_COLUMN_ID = 8;
        public const int SCALE_COLUMN_ID = 9;
        public const int COLLATIONID_COLUMN_ID = 10;
        public const int STATUS_COLUMN_ID = 11;
        public const int MAXINROW_COLUMN_ID = 12;
        public const int XMLNS_COLUMN_ID = 13;
        public const int DFLT_COLUMN_ID = 14;
        public const int CHK_COLUMN_ID = 15;
        /// <summary>
        /// The highest id, 16, equals the column count.
        /// </summary>
        public const int IDTVAL_COLUMN_ID = 16;
    }
}
