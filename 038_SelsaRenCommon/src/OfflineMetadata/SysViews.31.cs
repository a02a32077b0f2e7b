/*
 * Builds derived metadata views by chaining JoinEvaluator steps over other system views. The
 * id-to-name helpers join one id column against SysObjects, SysDatabasePrincipals, SysSchemas2005
 * or SysFilegroups to add a name column. AddParentNameAndSchema2005 chains two left joins: the
 * first adds a parent name and a temporary schema id, and the second turns that id into a schema
 * name. A static helper maps a principal row to an authentication type code, and nested classes
 * hold sequence settings and constant names and column ordinals for three sys tables.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;

namespace SelsaRen.Common.OfflineMetadata
{
    public partial class SysViews<TDataSource> where TDataSource : IOfflineDataSource
    {
        #region Sequence info
        /// <summary>
        /// Structure for SequenceInfo
        /// </summary>
        private class SequenceInfo
        {
            /// <summary>
            /// Sequence start value
            /// </summary>
            private object m_startValue;
            /// <summary>
            /// Sequence increment value
            /// </summary>
            private object m_increment;
            /// <summary>
            /// Sequence minimum value
            /// </summary>
            private object m_minimumValue;
            /// <summary>
            /// Sequence maximum value
            /// </summary>
            private object m_maximumValue;
            /// <summary>
            /// Sequence current value
            /// </summary>
            private object m_currentValue;
            /// <summary>
            /// is sequence activated
            /// </summary>
            private bool m_isActivated;


            /// <summary>
            /// Sequence start value
            /// </summary>
            internal object StartValue
            {
                // Each SequenceInfo accessor passes straight through to its field with no type or
                // range check, so any boxed value or null can be stored. Nothing here keeps
                // CurrentValue between MinimumValue and MaximumValue.
                get
                {
                    return m_startValue;
                }

                set
                {
                    m_startValue = value;
                }
            }

            /// <summary>
            /// Sequence increment value
            /// </summary>
            internal object Increment
            {
                get
                {
                    return m_increment;
                }

                set
                {
                    m_increment = value;
                }
            }

            /// <summary>
            /// Sequence minimum value
            /// </summary>
            internal object MinimumValue
            {
                get
                {
                    return m_minimumValue;
                }

                set
                {
                    m_minimumValue = value;
                }
            }

            /// <summary>
            /// Sequence maximum value
            /// </summary>
            internal object MaximumValue
            {
                get
                {
                    return m_maximumValue;
                }

                set
                {
                    m_maximumValue = value;
                }
            }

            /// <summary>
            /// Sequence current value
            /// </summary>
            internal object CurrentValue
            {
                get
                {
                    return m_currentValue;
                }

                set
                {
                    m_currentValue = value;
                }
            }

            /// <summary>
            /// is sequence activated
            /// </summary>
            internal bool IsActivated
            {
                // Reads false until a caller sets it, because the backing bool field has no
                // initializer.
                get
                {
                    return m_isActivated;
                }

                set
                {
                    m_isActivated = value;
                }
            }
        }

        #endregion //Sequence info


        /// <summary>
        /// Type values in sys.sql_modules table
        /// </summary>
        private static readonly string[] sqlModulesTypes = new string[] { "FN", "IF", "IS", "P ", "RF", "TF", "TR",
            "V " };

        /// <summary>
        /// Add parent name for 2005
        /// </summary>
        /// <param name="source"></param>
        /// <param name="objectIdColumn"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        private Evaluator AddParentName2005(IEvaluate source, string objectIdColumn, string columnName)
        {
            // Passes SysObjects, its "object_id" and "name" columns, the caller's id column and
            // the output column name to AddJoinColumn.
            return AddJoinColumn(source, SysObjects, objectIdColumn, "object_id", "name", columnName);
        }

        /// <summary>
        /// Add principal name for 2005
        /// </summary>
        /// <param name="source"></param>
        /// <param name="principalIdColumn"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        private Evaluator AddPrincipalName2005(IEvaluate source, string principalIdColumn, string columnName)
        {
            // Same pattern as AddParentName2005, but the lookup source is SysDatabasePrincipals,
            // matched on "principal_id".
            return AddJoinColumn(source, SysDatabasePrincipals, principalIdColumn, "principal_id", "name", columnName);
        }

        /// <summary>
        /// Add schema name for 2005
        /// </summary>
        /// <param name="source"></param>
        /// <param name="schemaIdColumn"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        private Evaluator AddSchemaName2005(IEvaluate source, string schemaIdColumn, string columnName)
        {
            // Same pattern, with SysSchemas2005 matched on "schema_id".
            return AddJoinColumn(source, SysSchemas2005, schemaIdColumn, "schema_id", "name", columnName);
        }

        /// <summary>
        /// Add filegroup name for 2005
        /// </summary>
        /// <param name="source"></param>
        /// <param name="filegroupIdColumn"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        private Evaluator AddFilegroupName2005(IEvaluate source, string filegroupIdColumn, string columnName)
        {
            // Same pattern, with SysFilegroups matched on "data_space_id" instead of an id named
            // after filegroups.
            return AddJoinColumn(source, SysFilegroups, filegroupIdColumn, "data_space_id", "name", columnName);
        }
        
        /// <summary>
        /// Fixes the lookup to SysObjects keyed on "object_id" and passes true, so the schema
        /// column comes before the parent name column.
        /// </summary>
        private Evaluator AddParentNameAndSchema2005(IEvaluate source, string parentIdColumn, string columnSchemaName,
            string columnName)
        {
            return AddParentNameAndSchema2005(source, SysObjects, parentIdColumn, "object_id",
                columnSchemaName, columnName, true);
        }

        /// <summary>
        /// Add parent name and scheman name
        /// </summary>
        /// <param name="source">source data</param>
        /// <param name="objectSource">source for objects</param>
        /// <param name="parentIdColumn">parent column id</param>
        /// <param name="sourceIdColumn">source column id</param>
        /// <param name="columnSchemaName">name for schema column</param>
        /// <param name="columnName">name for parent column</param>
        /// <param name="firstSchemaName">flag to indicate wheather parent name or schema is first</param>
        /// <returns></returns>
        private Evaluator AddParentNameAndSchema2005(IEvaluate source, IEvaluate objectSource, string parentIdColumn,
            string sourceIdColumn, string columnSchemaName, string columnName, bool firstSchemaName)
        {
            // The source is materialized once here. The same table is the left side of the first
            // join and is enumerated again below to list its columns.
            OfflineDataTable sourceTable = source.GetResult();

            List<ColumnSelector> listColumns = new List<ColumnSelector>();
            // "t1.*" keeps every column of the source row in the first join's output.
            listColumns.Add(new ColumnSelector("t1.*"));
            // The right side's "name" becomes columnName. It is built through IsNullExpression
            // with string.Empty and a StringColumn type, which matters because the join is a left
            // join and a row may have no match.
            listColumns.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "name",
                columnName, string.Empty, ColumnType.StringColumn));
            // Carries the parent's schema_id under the temporary name internal_schema_id so that
            // the second join can key on it.
            listColumns.Add(new ColumnSelector("t2.schema_id", "internal_schema_id"));

            // The left join on parentIdColumn = sourceIdColumn keeps source rows that have no
            // matching parent.
            JoinConfigurator joinConfigurator = new JoinConfigurator(JoinType.Left, parentIdColumn,
                sourceIdColumn, "t1", "t2", listColumns);

            // The first join is not materialized here. It goes as an IEvaluate into the second
            // join, so in that join "t1" means this join's output.
            Evaluator newSource = new JoinEvaluator(sourceTable, objectSource, joinConfigurator);

            // A new selector list defines the final column set and order.
            listColumns = new List<ColumnSelector>();

            //Add all column excepts [schema] column and parent column
            foreach (SimpleDataColumn column in sourceTable.Columns)
            {
                // internal_schema_id is left out so that it is dropped from the final output.
                // columnName is left out because it is added again below in the chosen position.
                if (column.Name != "internal_schema_id" && column.Name != columnName)
                    listColumns.Add(new ColumnSelector(string.Format(CultureInfo.InvariantCulture, "t1.{0}",
                        column.Name), column.Name));
            }

            // Example: with firstSchemaName true, the output ends with columnSchemaName and then
            // columnName. With false, the two are swapped.
            if (firstSchemaName)
            {
                // In the second join "t2" is SysSchemas2005, so this "name" is the schema's name,
                // not the parent's.
                listColumns.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "name",
                    columnSchemaName, string.Empty, ColumnType.StringColumn));
                listColumns.Add(new ColumnSelector(string.Format(CultureInfo.InvariantCulture, "t1.{0}",
                    columnName), columnName));
            }
            else
            {
                listColumns.Add(new ColumnSelector(string.Format(CultureInfo.InvariantCulture, "t1.{0}",
                    columnName), columnName));
                listColumns.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "name",
                    columnSchemaName, string.Empty, ColumnType.StringColumn));
            }

            // The second join is also a left join, matching internal_schema_id from the first
            // result against schema_id. Rows whose parent or schema was not found are still kept.
            joinConfigurator = new JoinConfigurator(JoinType.Left, "internal_schema_id", "schema_id", "t1",
                "t2", listColumns);

            // The returned evaluator has not been run. Only the source was evaluated in this
            // method.
            newSource = new JoinEvaluator(newSource, SysSchemas2005, joinConfigurator);

            return newSource;
        }

        #region Any sys.service schema

        #region Static helpers

        /// <summary>
        /// Helper method that gets Authentication type of user 2012
        /// </summary>
        /// <param name="sourceRow"></param>
        /// <returns></returns>
        private static object GetAuthenticationTypeOfUser2012(SimpleDataRow sourceRow)
        {
            // The as-cast yields null when "type" is DBNull or not a string, so none of the tests
            // below match and the method returns 0.
            string type = sourceRow["type"] as string;

            // The (int) unboxing throws when "id" is not a boxed int. Because this test runs
            // first, type "S" with id 2 gives 0 before password or sid are checked.
            if (type == "S" && (int)sourceRow["id"] == 2)
                return 0;
            //this is special case of SID for windows user
            byte[] emptySid = new byte[] { 1, 5, 0, 0, 0, 0, 0, 9, 3 };
            // Gives 1 only for type "S" with a DBNull password and a sid that BytesHelper.Equals
            // finds different from emptySid.
            if (type == "S" && sourceRow["password"] is DBNull && !BytesHelper.Equals(sourceRow["sid"] as byte[],
                emptySid))
                return 1;
            // Any "S" row with a non-DBNull password gives 2. Example: type "S", id 5, DBNull
            // password and a sid equal to emptySid fails both this test and the previous one, then
            // falls through to 0.
            if (type == "S" && !(sourceRow["password"] is DBNull))
                return 2;
            // Types "U" and "G" give 3 whatever their password or sid values are.
            if (type == "U" || type == "G")
                return 3;

            // Covers every other type, and also an "S" row with a DBNull password whose sid
            // matches emptySid.
            return 0;//none
        }

        #endregion //Static helpers

        /// <summary>
        /// Sys.sysextfileformats table representation with column names but traits are used for mapping
        /// </summary>
        private static class SysSysextfileformatTraits
        {
            /// <summary>
            /// FULL_NAME is the bracketed form of SCHEMA and NAME, and TYPE is "S".
            /// </summary>
            public const string FULL_NAME = "[sys].[sysextfileformats]";
            public const string SCHEMA = "sys";
            public const string NAME = "sysextfileformats";
            public const string TYPE = "S";

            /// <summary>
            /// Ordinals run from 1 to 11, one for each of the eleven listed columns.
            /// </summary>
            public const int FILE_FORMAT_ID_COLUMN_ID = 1;
            public const int NAME_COLUMN_ID = 2;
            public const int FORMAT_TYPE_COLUMN_ID = 3;
            public const int FIELD_TERMINATOR_COLUMN_ID = 4;
            public const int STRING_DELIMITER_COLUMN_ID = 5;
            public const int DATE_FORMAT_COLUMN_ID = 6;
            public const int USE_TYPE_DEFAULT_COLUMN_ID = 7;
            public const int SERDE_METHOD_COLUMN_ID = 8;
            public const int ROW_TERMINATOR_COLUMN_ID = 9;
            public const int ENCODING_COLUMN_ID = 10;
            public const int DATA_COMPRESSION_COLUMN_ID = 11;
        }

        /// <summary>
        /// Sys.sysextsources table representation with column names but traits are used for mapping
        /// </summary>
        private static class SysSysextsourcesTraits
        {
            /// <summary>
            /// Same layout as the file format traits: bracketed full name, schema, name and type
            /// "S".
            /// </summary>
            public const string FULL_NAME = "[sys].[sysextsources]";
            public const string SCHEMA = "sys";
            public const string NAME = "sysextsources";
            public const string TYPE = "S";

            /// <summary>
            /// Ordinals run from 1 to 11, and TYPE_DESC comes before TYPE.
            /// </summary>
            public const int DATA_SOURCE_ID_COLUMN_ID = 1;
            public const int NAME_COLUMN_ID = 2;
            public const int TYPE_DESC_COLUMN_ID = 3;
            public const int TYPE_COLUMN_ID = 4;
            public const int LOCATION_COLUMN_ID = 5;
            public const int CREDENTIAL_ID_COLUMN_ID = 6;
            public const int JOB_TRACKER_LOCATION_COLUMN_ID = 7;
            public const int STORAGE_KEY_COLUMN_ID = 8;
            public const int USER_NAME_COLUMN_ID = 9;
            public const int SHARD_MAP_MANAGER_DB_COLUMN_ID = 10;
            public const int SHARD_MAP_NAME_COLUMN_ID = 11;
        }

        /// <summary>
        /// Sys.sysexttables table representation with column names but traits are used for mapping
        /// </summary>
        private static class SysSysexttablesTraits
        {
            /// <summary>
            /// Same name constants as the two classes above, for sysexttables.
            /// </summary>
            public const string FULL_NAME = "[sys].[sysexttables]";
            public const string SCHEMA = "sys";
            public const string NAME = "sysexttables";
            public const string TYPE = "S";

            /// <summary>
            /// These ordinals start at 0 with OBJECT_ID and run to 10, eleven columns in all.
            /// </summary>
            public const int OBJECT_ID_COLUMN_ID = 0;
            public const int DATA_SOURCE_ID_COLUMN_ID = 1;
            public const int FILE_FORMAT_ID_COLUMN_ID = 2;
            public const int LOCATION_COLUMN_ID = 3;
            public const int REJECT_TYPE_COLUMN_ID = 4;
            public const int REJECT_VALUE_COLUMN_ID = 5;
            public const int REJECT_SAMPLE_VALUE_COLUMN_ID = 6;
            public const int SHARDING_DIST_TYPE_COLUMN_ID = 7;
            public const int SHARDING_COL_ID_COLUMN_ID = 8;
            public const int SOURCE_SCHEMA_NAME_COLUMN_ID = 9;
            public const int SOURCE_TABLE_NAME_COLUMN_ID = 10;
        }
        #endregion //Any sys.service schema
    }
}
