/*
 * Compile-time constants describing the sys.dm_repl_schemas view: its bracketed full name, schema,
 * name, a numeric object id, a one-letter type code, four classification flags and the 1-based
 * position of each of its 47 columns. The class has no state and no methods, so callers only read
 * these values. Because every value is a const, it is copied into calling assemblies when they
 * compile, and a changed value reaches them only after they are rebuilt.
 */
using SelsaRen.Common;
using System.Data.Common;
using System.Linq.Expressions;
using System.Security.Permissions;
using SelsaRen.Common.SqlServer2005;

namespace SelsaRen.Common.SqlServer2005 {
    /// <summary>
    /// Static, so it cannot be instantiated; every member is a const, which also makes each one
    /// implicitly static.
    /// </summary>
    public static class SysDmReplSchemasTraits {
        
        /// <summary>
        /// Must stay equal to "[" + SCHEMA + "].[" + NAME + "]"; nothing here enforces that, so
        /// editing one without the others lets them drift apart.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_repl_schemas]";
        public const int ID = -508495221;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_repl_schemas";
        /// <summary>
        /// V is the SQL Server object type code for a view, which fits all four flags below being
        /// false.
        /// </summary>
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Column ids run from 1 to 47 without gaps, in declaration order; a zero-based reader
        /// ordinal would be one less, e.g. TABID_COLUMN_ID 2 is ordinal 1.
        /// </summary>
        public const int ARTCACHE_SCHEMA_ADDRESS_COLUMN_ID = 1;
        public const int TABID_COLUMN_ID = 2;
        public const int INDEXID_COLUMN_ID = 3;
        public const int IDSCH_COLUMN_ID = 4;
        public const int TABSCHEMA_COLUMN_ID = 5;
        public const int CCTABSCHEMA_COLUMN_ID = 6;
        public const int TABNAME_COLUMN_ID = 7;
        public const int CCTABNAME_COLUMN_ID = 8;
        public const int ROWSETID_DELETE_COLUMN_ID = 9;
        public const int ROWSETID_INSERT_COLUMN_ID = 10;
        public const int NUM_PK_COLS_COLUMN_ID = 11;
        public const int PCITEE_COLUMN_ID = 12;
        public const int RE_NUMTEXTCOLS_COLUMN_ID = 13;
        public const int RE_SCHEMA_LSN_BEGIN_COLUMN_ID = 14;
        public const int RE_SCHEMA_LSN_END_COLUMN_ID = 15;
        public const int RE_NUMCOLS_COLUMN_ID = 16;
        public const int RE_COLID_COLUMN_ID = 17;
        public const int RE_AWCNAME_COLUMN_ID = 18;
        public const int RE_CCNAME_COLUMN_ID = 19;
        public const int RE_PK_COLUMN_ID = 20;
        public const int RE_UNIQUE_COLUMN_ID = 21;
        public const int RE_MAXLEN_COLUMN_ID = 22;
        public const int RE_PREC_COLUMN_ID = 23;
        public const int RE_SCALE_COLUMN_ID = 24;
        public const int RE_COLLATID_COLUMN_ID = 25;
        public const int RE_XVTYPE_COLUMN_ID = 26;
        public const int RE_OFFSET_COLUMN_ID = 27;
        public const int RE_BITPOS_COLUMN_ID = 28;
        public const int RE_FNULLABLE_COLUMN_ID = 29;
        public const int RE_FANSITRIM_COLUMN_ID = 30;
        public const int RE_COMPUTED_COLUMN_ID = 31;
        public const int SE_ROWSETID_COLUMN_ID = 32;
        public const int SE_SCHEMA_LSN_BEGIN_COLUMN_ID = 33;
        public const int SE_SCHEMA_LSN_END_COLUMN_ID = 34;
        public const int SE_NUMCOLS_COLUMN_ID = 35;
        public const int SE_COLID_COLUMN_ID = 36;
        public const int SE_MAXLEN_COLUMN_ID = 37;
        public const int SE_PREC_COLUMN_ID = 38;
        public const int SE_SCALE_COLUMN_ID = 39;
        public const int SE_COLLATID_COLUMN_ID = 40;
        public const int SE_XVTYPE_COLUMN_ID = 41;
        public const int SE_OFFSET_COLUMN_ID = 42;
        public const int SE_BITPOS_COLUMN_ID = 43;
        public const int SE_FNULLABLE_COLUMN_ID = 44;
        public const int SE_FANSITRIM_COLUMN_ID = 45;
        public const int SE_COMPUTED_COLUMN_ID = 46;
        public const int SE_NULLBITINLEAFROWS_COLUMN_ID = 47;
    }
}
