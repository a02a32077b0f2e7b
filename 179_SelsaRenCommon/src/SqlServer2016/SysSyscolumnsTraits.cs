/*
 * Constants identifying the [sys].[syscolumns] view (ID -106, type V, all flags false) and 1-based
 * ordinals for its 32 listed columns. Several columns come in look-alike pairs, so the ordinal
 * constant has to be chosen by its exact name.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysSyscolumnsTraits
    {
        public const string FULL_NAME="[sys].[syscolumns]";
        public const int ID=-106;
        public const string SCHEMA="sys";
        public const string NAME="syscolumns";
        public const string TYPE="V";
        public const bool IS_SYSTEM_TABLE=false;
        public const bool IS_TABLE=false;
        public const bool IS_FAKE_TABLE=false;
        public const bool IS_TABLE_FUNCTION=false;

        public const int NAME_COLUMN_ID=1;
        public const int ID_COLUMN_ID=2;
        /// <summary>
        /// XTYPE (3) and TYPE (23) are distinct ordinals, as are XUSERTYPE (5) and USERTYPE (24).
        /// </summary>
        public const int XTYPE_COLUMN_ID=3;
        public const int TYPESTAT_COLUMN_ID=4;
        public const int XUSERTYPE_COLUMN_ID=5;
        public const int LENGTH_COLUMN_ID=6;
        /// <summary>
        /// XPREC (7) and XSCALE (8) differ from PREC (26) and SCALE (27); likewise XOFFSET (10)
        /// differs from OFFSET (19).
        /// </summary>
        public const int XPREC_COLUMN_ID=7;
        public const int XSCALE_COLUMN_ID=8;
        public const int COLID_COLUMN_ID=9;
        public const int XOFFSET_COLUMN_ID=10;
        public const int BITPOS_COLUMN_ID=11;
        public const int RESERVED_COLUMN_ID=12;
        public const int COLSTAT_COLUMN_ID=13;
        public const int CDEFAULT_COLUMN_ID=14;
        public const int DOMAIN_COLUMN_ID=15;
        public const int NUMBER_COLUMN_ID=16;
        public const int COLORDER_COLUMN_ID=17;
        public const int AUTOVAL_COLUMN_ID=18;
        public const int OFFSET_COLUMN_ID=19;
        /// <summary>
        /// COLLATIONID (20), COLLATION (31) and TDSCOLLATION (32) are three separate columns.
        /// </summary>
        public const int COLLATIONID_COLUMN_ID=20;
        public const int LANGUAGE_COLUMN_ID=21;
        public const int STATUS_COLUMN_ID=22;
        public const int TYPE_COLUMN_ID=23;
        public const int USERTYPE_COLUMN_ID=24;
        public const int PRINTFMT_COLUMN_ID=25;
        public const int PREC_COLUMN_ID=26;
        public const int SCALE_COLUMN_ID=27;
        public const int ISCOMPUTED_COLUMN_ID=28;
        public const int ISOUTPARAM_COLUMN_ID=29;
        public const int ISNULLABLE_COLUMN_ID=30;
        public const int COLLATION_COLUMN_ID=31;
        /// <summary>
        /// TDSCOLLATION closes the list at 32, the highest ordinal in this class.
        /// </summary>
        public const int TDSCOLLATION_COLUMN_ID=32;
    }
}
