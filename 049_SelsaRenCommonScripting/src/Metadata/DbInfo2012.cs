/*
 * Describes the shape of one database-information result set in two matching forms and supplies
 * the SQL that fills it. The constructor builds 21 MetadataColumn entries, each carrying an
 * ordinal, a name and a CLR type, and Columns exposes them read-only. The static CreateDataTable
 * builds an empty DataTable named DbInfo with the same names and types in the same order. The
 * static GetQuery loads the script text from a resource embedded in the assembly that holds
 * Scripting. The integer constants tie these together: each is both an array slot and a DataTable
 * column ordinal, so the two column lists must stay in step.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// Defines dataset schema for getting general database metadata
    /// </summary>
    public class DbInfo2012
    {
        #region Constants

        /// <summary>
        /// DbInfoAzure declares the same table and file names, so a DbInfo table from either class
        /// has the same name; FILE_NAME becomes the last segment of the resource name in GetQuery.
        /// </summary>
        public const string TABLE_NAME = "DbInfo";
        public const string FILE_NAME = "db_info.sql";
        /// <summary>
        /// Ordinal constants run contiguously from 0 to 20. Each value is the index into the
        /// columns array and also the position of that column in CreateDataTable. Inserting a
        /// column in the middle means renumbering every later constant and adding the entry at the
        /// same position in both lists.
        /// </summary>
        internal const int DATABASE_ID = 0;
        internal const int DATABASE_NAME = 1;
        internal const int DATABASE_COMPATIBILITY = 2;
        internal const int DATABASE_COLLATION = 3;
        internal const int DATABASE_CREATOR = 4;
        internal const int DATE_CREATED = 5;
        internal const int DATABASE_CREATOR_SID = 6;
        internal const int IS_CASE_INSENSITIVE = 7;
        internal const int IS_CDC_ENABLED = 8;
        internal const int DEFAULT_LANGUAGE_NAME = 9;
        internal const int DEFAULT_FULLTEXT_LANGUAGE_NAME = 10;
        internal const int IS_NESTED_TRIGGERS_ON = 11;
        internal const int IS_TRANSFORM_NOISE_WORDS_ON = 12;
        internal const int TWO_DIGIT_YEAR_CUTOFF = 13;
        internal const int CONTAINMENT = 14;
        internal const int FILESTREAM_NON_TRANSACTED_ACCESS_LEVEL = 15;
        internal const int FILESTREAM_DIRECTORY_NAME = 16;
        internal const int IS_AUTO_CLEANUP_ON = 17;
        internal const int RETENTION_PERIOD = 18;
        internal const int RETENTION_PERIOD_UNITS = 19;
        /// <summary>
        /// This is the highest ordinal, and the constructor sizes the array from it. A new last
        /// column needs a new highest constant, and the array size must follow it.
        /// </summary>
        internal const int IS_FULL_TEXT_SEARCH = 20;

        #endregion

        #region Members

        /// <summary>
        /// Filled only in the constructor and never replaced. Columns wraps it on each access in a
        /// new read-only view of the same array, so callers can't assign slots.
        /// </summary>
        private readonly MetadataColumn[] columns;

        #endregion

        #region Properties

        /// <summary>
        /// Returns read only list of dataset columns
        /// </summary>
        public ReadOnlyCollection<MetadataColumn> Columns => Array.AsReadOnly(columns);

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public DbInfo2012()
        {
            // IS_FULL_TEXT_SEARCH + 1 = 21, which gives slots 0 to 20, one for each constant
            // above.
            columns = new MetadataColumn[IS_FULL_TEXT_SEARCH + 1];
            // Every entry passes its own constant as the ordinal, which keeps slot, ordinal, name
            // and type together. The names and types here mirror CreateDataTable row by row.
            columns[DATABASE_ID] = new MetadataColumn(DATABASE_ID, "database_id", typeof(Int16));
            columns[DATABASE_NAME] = new MetadataColumn(DATABASE_NAME, "database_name", typeof(String));
            columns[DATABASE_COMPATIBILITY] = new MetadataColumn(DATABASE_COMPATIBILITY, "database_compatibility", typeof(Byte));
            // Collation is typed Object rather than String, matching System.Object in
            // CreateDataTable.
            columns[DATABASE_COLLATION] = new MetadataColumn(DATABASE_COLLATION, "database_collation", typeof(Object));       
            columns[DATABASE_CREATOR] = new MetadataColumn(DATABASE_CREATOR, "database_creator", typeof(String));
            columns[DATE_CREATED] = new MetadataColumn(DATE_CREATED, "date_created", typeof(DateTime));
            // The creator SID is kept as a raw byte array, matching System.Byte[] in the
            // DataTable.
            columns[DATABASE_CREATOR_SID] = new MetadataColumn(DATABASE_CREATOR_SID, "database_creator_sid", typeof(Byte[]));
            columns[IS_CASE_INSENSITIVE] = new MetadataColumn(IS_CASE_INSENSITIVE, "is_case_insensitive", typeof(Int32));
            columns[IS_CDC_ENABLED] = new MetadataColumn(IS_CDC_ENABLED, "is_cdc_enabled", typeof(Boolean));
            columns[DEFAULT_LANGUAGE_NAME] = new MetadataColumn(DEFAULT_LANGUAGE_NAME, "default_language_name", typeof(String));
            columns[DEFAULT_FULLTEXT_LANGUAGE_NAME] = new MetadataColumn(DEFAULT_FULLTEXT_LANGUAGE_NAME, "default_fulltext_language_name", typeof(String));
            columns[IS_NESTED_TRIGGERS_ON] = new MetadataColumn(IS_NESTED_TRIGGERS_ON, "is_nested_triggers_on", typeof(Boolean));
            columns[IS_TRANSFORM_NOISE_WORDS_ON] = new MetadataColumn(IS_TRANSFORM_NOISE_WORDS_ON, "is_transform_noise_words_on", typeof(Boolean));
            columns[TWO_DIGIT_YEAR_CUTOFF] = new MetadataColumn(TWO_DIGIT_YEAR_CUTOFF, "two_digit_year_cutoff", typeof(Int16));
            columns[CONTAINMENT] = new MetadataColumn(CONTAINMENT, "containment", typeof(String));
            columns[FILESTREAM_NON_TRANSACTED_ACCESS_LEVEL] = new MetadataColumn(FILESTREAM_NON_TRANSACTED_ACCESS_LEVEL, "filestream_non_transacted_access_level", typeof(Int16));
            columns[FILESTREAM_DIRECTORY_NAME] = new MetadataColumn(FILESTREAM_DIRECTORY_NAME, "filestream_directory_name", typeof(String));
            columns[IS_AUTO_CLEANUP_ON] = new MetadataColumn(IS_AUTO_CLEANUP_ON, "is_auto_cleanup_on", typeof(Byte));
            columns[RETENTION_PERIOD] = new MetadataColumn(RETENTION_PERIOD, "retention_period", typeof(Int32));
            columns[RETENTION_PERIOD_UNITS] = new MetadataColumn(RETENTION_PERIOD_UNITS, "retention_period_units", typeof(Byte));
            // The name string is "is_fulltext_search" while the constant is spelled
            // IS_FULL_TEXT_SEARCH. The string must match the CreateDataTable column name, not the
            // constant.
            columns[IS_FULL_TEXT_SEARCH] = new MetadataColumn(IS_FULL_TEXT_SEARCH, "is_fulltext_search", typeof(Boolean));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates DataTable with needed schema
        /// </summary>
        /// <returns>DataSet table</returns>
        public static DataTable CreateDataTable()
        {
            // This is static and independent of any instance. It returns an empty table whose 21
            // columns are added in ordinal order, so row[DATE_CREATED] on a filled row addresses
            // date_created. Type.GetType resolves these unqualified core type names, including
            // "System.Byte[]" for the array type.
            return new DataTable(TABLE_NAME)
            {
                Columns =
                {
                    {"database_id", Type.GetType("System.Int16")},
                    {"database_name", Type.GetType("System.String")},
                    {"database_compatibility", Type.GetType("System.Byte")},
                    {"database_collation", Type.GetType("System.Object")},
                    {"database_creator", Type.GetType("System.String")},
                    {"date_created", Type.GetType("System.DateTime")},
                    {"database_creator_sid", Type.GetType("System.Byte[]")},
                    {"is_case_insensitive", Type.GetType("System.Int32")},
                    {"is_cdc_enabled", Type.GetType("System.Boolean")},
                    {"default_language_name", Type.GetType("System.String")},
                    {"default_fulltext_language_name", Type.GetType("System.String")},
                    {"is_nested_triggers_on", Type.GetType("System.Boolean")},
                    {"is_transform_noise_words_on", Type.GetType("System.Boolean")},
                    {"two_digit_year_cutoff", Type.GetType("System.Int16")},
                    {"containment", Type.GetType("System.String")},
                    {"filestream_non_transacted_access_level", Type.GetType("System.Int16")},
                    {"filestream_directory_name", Type.GetType("System.String")},
                    {"is_auto_cleanup_on", Type.GetType("System.Byte")},
                    {"retention_period", Type.GetType("System.Int32")},
                    {"retention_period_units", Type.GetType("System.Byte")},
                    {"is_fulltext_search", Type.GetType("System.Boolean")}
                }
            };
        }

        /// <summary>
        /// Gets SQL query for db Info metadata
        /// </summary>
        /// <returns>SQL script</returns>
        public static string GetQuery()
        {
            // The resource name becomes "SelsaRen.Common.Scripting.Queries2012.db_info.sql".
            // GetManifestResourceStream returns null when no resource has that exact name, and the
            // StreamReader constructor then throws ArgumentNullException. The resource is read
            // again on every call.
            var reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2012." + FILE_NAME));
            var query = reader.ReadToEnd();
            // Closing the reader also closes the resource stream. The whole script has already
            // been copied into query.
            reader.Close();
            return query;
        }

        #endregion
    }
}
