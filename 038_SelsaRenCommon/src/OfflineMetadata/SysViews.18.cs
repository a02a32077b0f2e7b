/*
 * Builds in-memory tables that mirror catalog views for indexes, filegroups, partition schemes,
 * data spaces, XML schema collections, schemas, sub-objects and extended properties, using base
 * tables and readers that the rest of SysViews exposes. Most methods wrap a source table in a
 * chain of evaluators (where, select, union, join, order by) and turn that chain into a table with
 * GetResult. The index loaders build on one another: the 2016 version starts from the 2014 result,
 * which starts from the 2008 result, and each step adds columns through left joins. Extended
 * properties are read row by row from the data source instead.
 */
namespace SelsaRen.Common.OfflineMetadata
{
    using SelsaRen.Common.OfflineMetadata.Internal;
    using System;
    using System.Data.SqlTypes;
    using SelsaRen.Common.Scripting.Types;
    using Engine;
    using System.Collections.Generic;
    using OfflineMetadata.Helpers;
    using Evaluators;
    using Expressions;
    using Predicates;
    using Internal.Enums;

    public partial class SysViews<TDataSource> where TDataSource : IOfflineDataSource
    {
        /// <summary>
        /// Merges ordinary and spatial index rows into one set, then sorts it by parent_table_id
        /// and then by index_id, so rows for one table are grouped and ordered by index.
        /// </summary>
        private OfflineDataTable LoadIndexes2008()
        {
            var sysIndexes2008 = LoadSimpleIndexes2008();
            var sysIndexesSpatial = LoadSpatialIndexes2008_2012();
            Evaluator indexes = new UnionEvaluator(sysIndexes2008, sysIndexesSpatial);
            indexes = new OrderByEvaluator(indexes, new OrderByConfigurator(new OrderByExpression(true, "parent_table_id"), new OrderByExpression(true, "index_id")));
            return indexes.GetResult();
        }

        /// <summary>
        /// Adds bucket_count to the 2008 index rows. A left join against the hash-index rows keeps
        /// every index, whether or not it has a hash entry.
        /// </summary>
        private OfflineDataTable LoadIndexes2014()
        {
            IEvaluate indexes2014 = LoadIndexes2008();

            var syshashIndexes2014 = LoadSysHashIndexes2014();

            List<ColumnSelector> columns = new List<ColumnSelector>();
            columns.Add(new ColumnSelector("i.*"));
            // bucket_count comes from the hash-index side of the join and falls back to 0. Any
            // index without a matching hash row therefore reports 0 rather than null.
            columns.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "bucket_count", 0, ColumnType.IntColumn));

            // The key arrays pair up by position: parent_table_id is matched to object_id, and
            // index_id to index_id. Both must match for a hash row to attach.
            indexes2014 = new JoinEvaluator(indexes2014, syshashIndexes2014, new JoinConfigurator(JoinType.Left, new string[] { "parent_table_id", "index_id" }, new string[] { "object_id", "index_id" }, "i", "hi", columns));
            // Sorted again after the join, on the same two keys as the 2008 loader, so the output
            // order matches the 2008 result.
            indexes2014 = new OrderByEvaluator(indexes2014, new OrderByConfigurator(new OrderByExpression(true, "parent_table_id"), new OrderByExpression(true, "index_id")));

            return indexes2014.GetResult();
        }

        /// <summary>
        /// Extends the 2014 index rows with compression_delay and data_compression through two more
        /// left joins. Unlike the 2014 step, it does not sort again afterwards.
        /// </summary>
        private OfflineDataTable LoadIndexes2016()
        {
            IEvaluate indexes2016 = LoadIndexes2014();
            // Gets the string values that the object-values reader returns for the arguments 124
            // and 0. They are keyed by object_id and subobject_id.
            Evaluator xprops2005 = ReadSysObjValuesStringDefinition2005(124, 0);

            // subobject_id is matched to index_id, so each value attaches to one index of its
            // table. No default is supplied for compression_delay, unlike bucket_count.
            indexes2016 = new JoinEvaluator(indexes2016, xprops2005, new JoinConfigurator(JoinType.Left, new string[] { "parent_table_id", "index_id" }, new string[] { "object_id", "subobject_id" }, "i", "t4", new List<ColumnSelector>()
            {
                new ColumnSelector("i.*"),
                new ColumnSelector("t4.value", "compression_delay")
            }));

            var partitions2005 = LoadSysPartitions2008(1);
            IEnumerable<ColumnSelector> columns = new List<ColumnSelector>
            {
                new ColumnSelector("i.*"),
                new ColumnSelector("p2.data_compression", "data_compression")
            };

            // data_compression is copied from the partition rows (read with argument 1) that match
            // on table and index id.
            indexes2016 = new JoinEvaluator(indexes2016, partitions2005, new JoinConfigurator(JoinType.Left, new string[] { "parent_table_id", "index_id" }, new string[] { "object_id", "index_id" }, "i", "p2", columns));

            return indexes2016.GetResult();
        }

        /// <summary>
        /// Projects the filegroup table down to two renamed columns, file_group_id and
        /// file_group_name.
        /// </summary>
        private OfflineDataTable LoadFileGroups2005()
        {
            OfflineDataTable sysFileGroups2005 = SysFilegroups;

            List<ColumnSelector> columns = new List<ColumnSelector>();
            // data_space_id is converted to a short and declared as ShortColumn, so file_group_id
            // has that narrower type in the result.
            columns.Add(new ColumnSelector(new ConvertExpression(ColumnType.ShortColumn, new ColumnExpression("data_space_id")), "file_group_id", ColumnType.ShortColumn));
            columns.Add(new ColumnSelector("name", "file_group_name"));

            return new SelectEvaluator(sysFileGroups2005, columns).GetResult();
        }

        /// <summary>
        /// Lists partition schemes with one row per destination. It inner-joins each scheme to the
        /// object references read with the arguments 30, 0 and -1, matching data_space_id to depid.
        /// A scheme with no reference rows does not appear.
        /// </summary>
        private OfflineDataTable LoadPartitionSchemas2005()
        {
            Evaluator sysObjRefs = this.ReadSysSingleObjRefsTable(30, 0, -1);

            List<ColumnSelector> columns = new List<ColumnSelector>();
            columns.Add(new ColumnSelector("t1.data_space_id", "partition_scheme_id"));
            columns.Add(new ColumnSelector("t1.function_id", "function_id"));
            // depsubid becomes destination_id and indepid becomes id_of_filegroup, taken from the
            // reference side of the join.
            columns.Add(new ColumnSelector("t2.depsubid", "destination_id"));
            columns.Add(new ColumnSelector("t2.indepid", "id_of_filegroup"));
            // This column and the next two hold constant values in every row: an empty string for
            // both names and 0 for function_fanout.
            columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new ConstExpression(string.Empty)), "function_name", ColumnType.StringColumn));
            columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new ConstExpression(string.Empty)), "name_of_filegroup", ColumnType.StringColumn));
            columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new ConstExpression(0)), "function_fanout", ColumnType.IntColumn));

            Evaluator join = new JoinEvaluator(SysPartitionSchemas2005, sysObjRefs,
                new JoinConfigurator(JoinType.Inner, "data_space_id", "depid", "t1", "t2", columns));

            // Sorted by scheme, then by destination, so each scheme's filegroup mapping appears in
            // destination order.
            Evaluator orderJoin = new OrderByEvaluator(join, new OrderByConfigurator(new OrderByExpression(true, "partition_scheme_id"),
                new OrderByExpression(true, "destination_id")));
            return orderJoin.GetResult();

        }

        /// <summary>
        /// Lists data spaces with a read-only flag taken from the filegroup table. The left join
        /// keeps every data space, including those without a filegroup row.
        /// </summary>
        private OfflineDataTable LoadDataSpaces2005()
        {
            // Columns are renamed before the join, so t1.* passes data_space_name and
            // data_space_type on unchanged.
            SelectEvaluator selectSysDtSp = new SelectEvaluator(SysDataSpaces2005,
                new ColumnSelector("data_space_id", "data_space_id"),
                new ColumnSelector("name", "data_space_name"),
                new ColumnSelector("type", "data_space_type"),
                new ColumnSelector("is_default", "is_default"));

            List<ColumnSelector> columns = new List<ColumnSelector>();
            columns.Add(new ColumnSelector("t1.*"));
            // Reads is_read_only from the filegroup side and outputs it as is_readonly. It
            // defaults to false when no filegroup row matches.
            columns.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "is_read_only", "is_readonly", false, ColumnType.BoolColumn));
            Evaluator joinQuery =
                new JoinEvaluator(selectSysDtSp,
                    SysFilegroups,
                    new JoinConfigurator(JoinType.Left, "data_space_id", "data_space_id", "t1", "t2", columns));
            // The final order is by data_space_id alone.
            Evaluator orderedJoinQuery = new OrderByEvaluator(joinQuery, new OrderByConfigurator(new OrderByExpression(true, "data_space_id")));
            return orderedJoinQuery.GetResult();
        }

        /// <summary>
        /// Builds XML schema collection rows with their definition, schema name and principal name.
        /// The helper receives this instance so it can read the same data source.
        /// </summary>
        private OfflineDataTable LoadXmlSchemaCollections2005()
        {
            XmlCollectionHelper<TDataSource> xmlHelper = new XmlCollectionHelper<TDataSource>(this);
            OfflineDataTable sysXmlSchemaCollections2005 = SysXmlSchemaCollections2005;

            // Keeps only ids strictly greater than 65535, so a collection with id 65535 or lower
            // is excluded.
            Evaluator initQueryCols = new WhereEvaluator(
                sysXmlSchemaCollections2005,
                new ComparisonPredicate(
                    ComparisonOperator.Greater,
                    new ColumnExpression("xml_collection_id"),
                    new ConstExpression(65535)));

            List<ColumnSelector> columns = new List<ColumnSelector>();
            columns.Add(new ColumnSelector("t1.xml_collection_id", "xml_collection_id"));
            columns.Add(new ColumnSelector("t1.name", "xml_collection_name"));
            columns.Add(new ColumnSelector("t1.schema_id", "schema_id"));
            // principal_id is taken from the collection side and becomes -1 when it is null.
            columns.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Left, "principal_id", -1, ColumnType.IntColumn));
            // The definition comes from the helper's result. A collection with no matching
            // definition gets an empty string, because the left join keeps it.
            columns.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "definition", string.Empty, ColumnType.StringColumn));
            columns.Add(new ColumnSelector("t1.create_date", "create_date"));
            initQueryCols = new JoinEvaluator(initQueryCols,
                xmlHelper.GetXmlSchemaCollectionDefinition(),
                new JoinConfigurator(JoinType.Left, "xml_collection_id", "xml_collection_id", "t1", "t2", columns));

            //Schema Name
            initQueryCols = this.AddSchemaName2005(initQueryCols, "schema_id", "schema_name");

            //Principal Name
            initQueryCols = this.AddPrincipalName2005(initQueryCols, "principal_id", "principal_name");

            // The schema and principal lookups above wrap the join, so the result already includes
            // both name columns.
            return initQueryCols.GetResult();
        }

        /// <summary>
        /// Pairs each schema with the name of its owning database principal. Because the join is
        /// inner, a schema whose principal_id has no principal row is dropped.
        /// </summary>
        private OfflineDataTable LoadSchemas2005()
        {
            List<ColumnSelector> columns = new List<ColumnSelector>();
            columns.Add(new ColumnSelector("schema.schema_id", "schema_id"));
            columns.Add(new ColumnSelector("schema.name", "schema_name"));
            // principal_id is read from the schema side with 0 for null, and principal_name is
            // read from the principal side with an empty string for null.
            columns.Add(new ColumnSelector(
                new JoinExpression(
                    JoinDataSource.Left,
                    new IsNullExpression(new ColumnExpression("principal_id"), 0)),
                "principal_id", ColumnType.IntColumn));
            columns.Add(new ColumnSelector(
                new JoinExpression(
                    JoinDataSource.Right,
                    new IsNullExpression(new ColumnExpression("name"), string.Empty)),
                "principal_name", ColumnType.StringColumn));

            Evaluator joinQuery = new JoinEvaluator(SysSchemas2005, SysDatabasePrincipals,
                new JoinConfigurator(JoinType.Inner, "principal_id", "principal_id", "schema", "principal", columns));

            return joinQuery.GetResult();
        }

        /// <summary>
        /// Lists objects that have a parent, together with that parent's name and schema, which are
        /// found by looking parent_id up against object_id in the same object table.
        /// </summary>
        private OfflineDataTable LoadSubObjects2000For2005()
        {
            IEvaluate subNameObjs2000 = SysObjects;
            // A parent_object_id of 0 marks a top-level object, so those rows are filtered out
            // here.
            subNameObjs2000 = new WhereEvaluator(subNameObjs2000, new ComparisonPredicate(ComparisonOperator.NotEquals, new ColumnExpression("parent_object_id"), new ConstExpression(0)));

            List<ColumnSelector> columns = new List<ColumnSelector>();
            columns.Add(new ColumnSelector("object_id", "subobject_id"));
            columns.Add(new ColumnSelector("name", "subobject_name"));
            columns.Add(new ColumnSelector("type", "subobject_type"));
            columns.Add(new ColumnSelector("parent_object_id", "parent_id"));
            subNameObjs2000 = new SelectEvaluator(subNameObjs2000, columns);
            // Runs after the projection, so it must use the renamed parent_id column rather than
            // parent_object_id.
            subNameObjs2000 = this.AddParentNameAndSchema2005(subNameObjs2000, SysObjects, "parent_id", "object_id", "parent_schema_name", "parent_name", true);

            return subNameObjs2000.GetResult();

        }

        /// <summary>
        /// Reads the extended-properties table directly into a five-column table. If the table
        /// cannot be found, the result has the columns but no rows.
        /// </summary>
        private OfflineDataTable LoadSysExtendedProperties()
        {
            OfflineDataTable tbl = new OfflineDataTable();
            tbl.Columns.Add(new SimpleDataColumn("class", ColumnType.ByteColumn));
            tbl.Columns.Add(new SimpleDataColumn("major_id", ColumnType.IntColumn));
            tbl.Columns.Add(new SimpleDataColumn("minor_id", ColumnType.IntColumn));
            tbl.Columns.Add(new SimpleDataColumn("name", ColumnType.StringColumn));
            tbl.Columns.Add(new SimpleDataColumn("value", ColumnType.StringColumn));

            ITable sysXProperties = OfflineDataReaderHelper.GetTable(m_dataSource, "[sys].[sysxprops]");
            // A null lookup skips reading entirely, so callers still get a table with the full set
            // of columns.
            if (sysXProperties != null)
            {
                // The using block disposes of the reader after the last row, even if a cast inside
                // the loop throws.
                using (ITableDataReader reader = m_dataSource.GetTableReader(sysXProperties))
                {
                    while (reader.Read())
                    {
                        SimpleDataRow newRow = tbl.NewRow();
                        // The row is added before its fields are filled, so a field missing from
                        // the reader leaves that column unset in an added row.
                        tbl.Rows.Add(newRow);
                        foreach (IField field in reader.CurrentRow)
                        {
                            // Column ids 1 to 5 map to class, major_id, minor_id, name and value,
                            // and any other id is ignored. Ids 1 to 3 are unwrapped from SqlByte
                            // or SqlInt32, while name and value go through the helper's GetValue.
                            switch (field.ColumnId)
                            {
                                case 1:
                                    newRow["class"] = ((SqlByte)field.GetValue()).Value;
                                    break;
                                case 2:
                                    newRow["major_id"] = ((SqlInt32)field.GetValue()).Value;
                                    break;
                                case 3:
                                    newRow["minor_id"] = ((SqlInt32)field.GetValue()).Value;
                                    break;
                                case 4:
                                    newRow["name"] = OfflineDataReaderHelper.GetValue(field);
                                    break;
                                case 5:
                                    newRow["value"] = OfflineDataReaderHelper.GetValue(field);
                                    break;
                            }
                        }
                    }
                }
            }

            // The table is returned whether or not the system table was found.
            return tbl;
        }
    }
}
