using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Text;
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;

namespace SelsaRen.Common.OfflineMetadata
{
    // The loaders of SysViews that its other files call and no version of them declares, written
    // from their callers: the object values and references read from the stored system tables,
    // and the 2005 views built on them.
    public partial class SysViews<TDataSource> where TDataSource : IOfflineDataSource
    {
        private OfflineDataTable m_sysObjValuesString2005;
        private OfflineDataTable m_sysObjValuesByte2005;

        /// <summary>
        /// Column positions of the stored full-text stopword table.
        /// </summary>
        private enum SysFulltextStopwords2008
        {
            stoplist_id = 1,
            stopword = 2,
            language_id = 3,
        }

        /// <summary>
        /// Column positions of the stored server principals ([sys].[sysxlgns]).
        /// </summary>
        private enum SysServerPrincipalsColumn2005
        {
            id = 1,
            name = 2,
            sid = 3,
            type = 5,
        }

        /// <summary>
        /// Column names of the full-text index columns read from the object values.
        /// </summary>
        private sealed class SysFulltextIndexColumns2005
        {
            public object value;
            public object value_number;
            public object language_id;
        }

        private sealed class SysFulltextIndexColumns2008_2012
        {
            public object value;
            public object value_number;
            public object language_id;
            public object type_column_id;
            public object statistical_semantics;
        }

        /// <summary>
        /// Column names of sys.parameters.
        /// </summary>
        private sealed class SysParameters2012
        {
            public object object_id;
            public object parameter_id;
            public object system_type_id;
            public object user_type_id;
            public object max_length;
            public object precision;
        }

        /// <summary>
        /// temporal_type of sys.tables.
        /// </summary>
        private enum TableTemporalType : byte
        {
            None = 0,
            HistoryTable = 1,
            SystemVersionedTemporalTable = 2,
        }

        /// <summary>
        /// migration_direction of a stretched table.
        /// </summary>
        private enum RetentionPredicateMigrationDirection : byte
        {
            Inbound = 0,
            Outbound = 1,
        }

        private Evaluator ReadSysSingleObjRefsTable(int classFilter)
        {
            return ReadSysSingleObjRefsTable(classFilter, -1, -1);
        }

        private Evaluator ReadSysSingleObjRefsTable(int classFilter, int valuean)
        {
            return ReadSysSingleObjRefsTable(classFilter, valuean, -1);
        }

        /// <summary>
        /// The multi-object references ([sys].[sysmultiobjrefs]) of one class.
        /// </summary>
        private Evaluator ReadSysMultiObjRefs2005(int classFilter)
        {
            return new WhereEvaluator(LoadTable(m_dataSource, "[sys].[sysmultiobjrefs]") ?? EmptyTable("class", "depid", "depsubid", "indepid", "indepsubid", "status"),
                new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("class"), new ConstExpression(classFilter)));
        }

        private Evaluator ReadSysMultiObjRefs2005(Predicate predicate)
        {
            return new WhereEvaluator(LoadTable(m_dataSource, "[sys].[sysmultiobjrefs]") ?? EmptyTable("class", "depid", "depsubid", "indepid", "indepsubid", "status"), predicate);
        }

        /// <summary>
        /// The schema-scoped objects that pass the predicate.
        /// </summary>
        private Evaluator ReadSysSchObjsTable(Predicate predicate)
        {
            return new WhereEvaluator(SysSchOjs2005, predicate);
        }

        /// <summary>
        /// The object values ([sys].[sysobjvalues]) with their image value read as Unicode text:
        /// class, object_id, subobject_id, value_number, value, definition.
        /// </summary>
        private Evaluator ReadSysObjValuesStringDefinition2005(Predicate predicate)
        {
            if (m_sysObjValuesString2005 == null)
            {
                m_sysObjValuesString2005 = ReadSysObjValues(true);
            }
            return predicate == null ? (Evaluator)m_sysObjValuesString2005 : new WhereEvaluator(m_sysObjValuesString2005, predicate);
        }

        private Evaluator ReadSysObjValuesStringDefinition2005(int classFilter)
        {
            return ReadSysObjValuesStringDefinition2005(new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("class"), new ConstExpression(classFilter)));
        }

        private Evaluator ReadSysObjValuesStringDefinition2005(int classFilter, int valueNumber)
        {
            return ReadSysObjValuesStringDefinition2005(new LogicalBinaryOperator(LogicalOperation.And,
                new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("class"), new ConstExpression(classFilter)),
                new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("value_number"), new ConstExpression(valueNumber))));
        }

        /// <summary>
        /// The object values with their image value as bytes.
        /// </summary>
        private Evaluator ReadSysObjValuesByteDefinition2005(Predicate predicate)
        {
            if (m_sysObjValuesByte2005 == null)
            {
                m_sysObjValuesByte2005 = ReadSysObjValues(false);
            }
            return predicate == null ? (Evaluator)m_sysObjValuesByte2005 : new WhereEvaluator(m_sysObjValuesByte2005, predicate);
        }

        private OfflineDataTable ReadSysObjValues(bool asText)
        {
            var result = new OfflineDataTable { Name = "sys.sysobjvalues" };
            result.Columns.Add(new SimpleDataColumn("class", ColumnType.ByteColumn));
            result.Columns.Add(new SimpleDataColumn("object_id", ColumnType.IntColumn));
            result.Columns.Add(new SimpleDataColumn("subobject_id", ColumnType.IntColumn));
            result.Columns.Add(new SimpleDataColumn("value_number", ColumnType.IntColumn));
            result.Columns.Add(new SimpleDataColumn("value", ColumnType.VariantColumn));
            result.Columns.Add(new SimpleDataColumn("definition", asText ? ColumnType.StringColumn : ColumnType.BytesColumn));

            ITable table = OfflineDataReaderHelper.GetTable(m_dataSource, "[sys].[sysobjvalues]");
            if (table == null)
            {
                return result;
            }

            using (ITableDataReader reader = m_dataSource.GetTableReader(table))
            {
                while (reader.Read())
                {
                    SimpleDataRow row = result.NewRow();
                    foreach (IField field in reader.CurrentRow)
                    {
                        // valclass, objid, subobjid, valnum, value, imageval
                        if (field.ColumnId >= 1 && field.ColumnId <= 5)
                        {
                            row[field.ColumnId - 1] = OfflineDataReaderHelper.GetValue(field);
                        }
                        else if (field.ColumnId == 6)
                        {
                            byte[] bytes = field.IsNull ? null : OfflineDataReaderHelper.ReadSqlBytes(field);
                            row[5] = bytes == null ? DBNull.Value : asText ? (object)Encoding.Unicode.GetString(bytes) : bytes;
                        }
                    }
                    result.Rows.Add(row);
                }
            }

            return result;
        }

        /// <summary>
        /// sys.types of 2005 and later: the scalar and table types.
        /// </summary>
        private OfflineDataTable LoadSysTypes2005()
        {
            return LoadTable(m_dataSource, "[sys].[sysscalartypes]") ?? EmptyTable("id", "schid", "name", "xtype", "len", "prec", "scale", "collationid", "status");
        }

        /// <summary>
        /// sys.database_permissions: the database-level privileges (classes below 100), without the
        /// revoked rows of the object itself.
        /// </summary>
        private OfflineDataTable LoadSysPermissions2005()
        {
            return ReadSysPrivs("R", 0, 100);
        }

        /// <summary>
        /// The permissions with the name of their grantee, in the shape of the 2000 loader.
        /// </summary>
        private OfflineDataTable LoadPermissions2005()
        {
            var columns = new List<ColumnSelector>
            {
                new ColumnSelector("t1.id", "id_of_object"),
                new ColumnSelector("t1.grantee", "id_of_user"),
                IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "name", "name_of_user", string.Empty, ColumnType.StringColumn),
                new ColumnSelector("t1.permission_name", "permission_type"),
                new ColumnSelector("t1.state", "permission_state"),
                new ColumnSelector("t1.subid", "column_id")
            };

            return new JoinEvaluator(SysPermissions, SysDatabasePrincipals, new JoinConfigurator(JoinType.Left, "grantee", "principal_id", "t1", "t2", columns)).GetResult();
        }

        /// <summary>
        /// The extended properties in the shape of the 2000 loader.
        /// </summary>
        private OfflineDataTable LoadExtendedProperties2005()
        {
            return new SelectEvaluator(SysExtendedProperties,
                new ColumnSelector("major_id", "parent_id"),
                new ColumnSelector("minor_id", "parent_smallid"),
                new ColumnSelector("class", "property_type"),
                new ColumnSelector("name", "property_name"),
                new ColumnSelector("value", "property_value")).GetResult();
        }

        /// <summary>
        /// sys.partitions of 2005: the rowsets owned by tables and indexes.
        /// </summary>
        private OfflineDataTable LoadSysPartitions2005()
        {
            return LoadSysPartitions2008();
        }

        // The external data of 2016 and the XML schema components are kept in stored tables this
        // part does not read; their views are empty with the columns their callers read.

        private OfflineDataTable LoadSysExternalDataSources2016()
        {
            return EmptyTable("data_source_id", "name", "location", "type_desc", "type", "resource_manager_location", "credential_id", "database_name", "shard_map_name");
        }

        private OfflineDataTable LoadSysExternalFileFormats2016()
        {
            return EmptyTable("file_format_id", "name", "format_type", "field_terminator", "string_delimiter", "date_format", "use_type_default", "serde_method", "row_terminator", "encoding", "data_compression");
        }

        private OfflineDataTable LoadSysExternalTables2016()
        {
            return EmptyTable("object_id", "data_source_id", "file_format_id", "location", "reject_type", "reject_value", "reject_sample_value");
        }

        private OfflineDataTable LoadSysXmlComponents()
        {
            return EmptyTable("xml_component_id", "xml_collection_id", "xml_namespace_id", "is_qualified", "name", "symbol_space", "kind", "derivation", "base_xml_component_id", "scoping_xml_component_id", "status", "enum");
        }

        private OfflineDataTable LoadSysXmlSchemaComponentPlacements()
        {
            return EmptyTable("xml_component_id", "placement_id", "placed_xml_component_id", "is_default_fixed", "min_occurences", "max_occurences", "default_value");
        }

        private OfflineDataTable LoadSysXmlSchemaFacets()
        {
            return EmptyTable("xml_component_id", "facet_id", "kind", "is_fixed", "value");
        }

        private OfflineDataTable LoadSysXmlSchemaWildcardNamespaces()
        {
            return EmptyTable("xml_component_id", "namespace");
        }

        private static OfflineDataTable EmptyTable(params string[] columns)
        {
            var table = new OfflineDataTable();
            foreach (string column in columns)
            {
                table.Columns.Add(new SimpleDataColumn(column, ColumnType.VariantColumn));
            }
            return table;
        }
    }
}
