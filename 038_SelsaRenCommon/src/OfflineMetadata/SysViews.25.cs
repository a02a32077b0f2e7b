/*
 * Builds emulated system catalog tables from offline metadata by chaining evaluators:
 * WhereEvaluator filters rows, JoinEvaluator left-joins two sources under aliases, SelectEvaluator
 * projects or computes columns, and OrderByEvaluator sorts, with each chain producing a table only
 * when GetResult is called. Some loaders are pure evaluator pipelines. Others read raw catalog
 * rows, build a table whose columns come from the requested IMetadataObject, and unpack integer
 * status fields into separate columns. The data source version decides which extra columns are
 * appended to the tables view.
 */
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.Scripting.Metadata;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace SelsaRen.Common.OfflineMetadata
{
	/// <summary>
	/// SysViews class that emulates Transact SQL system views.
	/// </summary>
	/// <typeparam name="TDataSource">The data source type.</typeparam>
	public partial class SysViews<TDataSource>
		where TDataSource : IOfflineDataSource
	{
		#region Helper methods

		/// <summary>
		/// Loads the SQL Server 2012/2014/2016 sys tables.
		/// </summary>
		/// <returns></returns>
		private OfflineDataTable LoadSysTables2012_2014_2016()
		{
			// The 2005 tables result is the left side of the join below, so every row it returns
			// appears once in the output even when no reference row matches.
			OfflineDataTable sys_tables_2005 = LoadSysTables2005();
			// Keeps only reference rows with class 8 and depsubid of 0 or 1; these become the
			// right side joined on depid.
			Evaluator where_clasification =
				new WhereEvaluator(
					SysSingleObjRefs2005,
					new LogicalBinaryOperator(
						LogicalOperation.And,
						new ComparisonPredicate(
							ComparisonOperator.Equals,
							new ColumnExpression("class"),
							new ConstExpression(8)),
						new ComparisonPredicate(
							ComparisonOperator.LessOrEquals,
							new ColumnExpression("depsubid"),
							new ConstExpression(1))));

			// Output columns appear in the order they are added, so later-version columns always
			// follow the base set.
			List<ColumnSelector> column_selectors = new List<ColumnSelector>();
			column_selectors.Add(new ColumnSelector("o.name", "name"));
			column_selectors.Add(new ColumnSelector("o.object_id", "object_id"));
			column_selectors.Add(new ColumnSelector("o.principal_id", "principal_id"));
			column_selectors.Add(new ColumnSelector("o.schema_id", "schema_id"));
			column_selectors.Add(new ColumnSelector("o.parent_object_id", "parent_object_id"));
			column_selectors.Add(new ColumnSelector("o.type", "type"));
			column_selectors.Add(new ColumnSelector("o.create_date", "create_date"));
			column_selectors.Add(new ColumnSelector("o.modify_date", "modify_date"));
			column_selectors.Add(new ColumnSelector("o.is_ms_shipped", "is_ms_shipped"));
			column_selectors.Add(new ColumnSelector("o.is_published", "is_published"));
			column_selectors.Add(new ColumnSelector("o.is_schema_published", "is_schema_published"));
			// lob_data_space_id comes from the joined reference row's indepid, built by
			// IsNullExpression with 0 as its fallback for tables that have no matching reference
			// row.
			column_selectors.Add(
				IsNullExpression.CreateJoinColumnSelector(
					JoinDataSource.Right,
					"indepid", "lob_data_space_id",
					0,
					ColumnType.IntColumn));
			column_selectors.Add(new ColumnSelector("o.filestream_data_space_id", "filestream_data_space_id"));
			column_selectors.Add(new ColumnSelector("o.lock_on_bulk_load", "lock_on_bulk_load"));
			column_selectors.Add(new ColumnSelector("o.uses_ansi_nulls", "uses_ansi_nulls"));
			column_selectors.Add(new ColumnSelector("o.is_replicated", "is_replicated"));
			column_selectors.Add(new ColumnSelector("o.has_replication_filter", "has_replication_filter"));
			column_selectors.Add(new ColumnSelector("o.is_merge_published", "is_merge_published"));
			column_selectors.Add(new ColumnSelector("o.is_sync_tran_subscribed", "is_sync_tran_subscribed"));
			column_selectors.Add(new ColumnSelector("o.text_in_row_limit", "text_in_row_limit"));
			column_selectors.Add(new ColumnSelector("o.large_value_types_out_of_row", "large_value_types_out_of_row"));
			column_selectors.Add(new ColumnSelector("o.is_tracked_by_cdc", "is_tracked_by_cdc"));
			column_selectors.Add(new ColumnSelector("o.lock_escalation_desc", "lock_escalation_desc"));
			column_selectors.Add(new ColumnSelector("o.is_filetable", "is_filetable"));

			//2014.
			if (m_dataSource.Version >= SqlServerVersion.Sql2014)
			{
				column_selectors.Add(new ColumnSelector("o.is_memory_optimized", "is_memory_optimized"));
				column_selectors.Add(new ColumnSelector("o.durability", "durability"));
			}

			//2016.
			if (m_dataSource.Version >= SqlServerVersion.Sql2016)
			{
				column_selectors.Add(new ColumnSelector("o.temporal_type", "temporal_type"));
				column_selectors.Add(new ColumnSelector("o.temporal_type_desc", "temporal_type_desc"));
				column_selectors.Add(new ColumnSelector("o.history_table_id", "history_table_id"));
				column_selectors.Add(new ColumnSelector("o.is_remote_data_archive_enabled", "is_remote_data_archive_enabled"));
				column_selectors.Add(new ColumnSelector("o.migration_direction", "migration_direction"));
				column_selectors.Add(new ColumnSelector("o.is_migration_paused", "is_migration_paused"));
				column_selectors.Add(new ColumnSelector("o.filter_predicate", "filter_predicate"));
				column_selectors.Add(new ColumnSelector("o.is_external", "is_external"));
			}

			//2017.
			if (m_dataSource.Version >= SqlServerVersion.Sql2017)
			{
				column_selectors.Add(new ColumnSelector("o.is_node", "is_node"));
				column_selectors.Add(new ColumnSelector("o.is_edge", "is_edge"));
			}

			// Left join on o.object_id = ds.depid; a table with more than one qualifying reference
			// row would produce one output row per match.
			JoinEvaluator join =
				new JoinEvaluator(
					sys_tables_2005,
					where_clasification,
					new JoinConfigurator(
						JoinType.Left,
						"object_id", "depid", "o", "ds",
						column_selectors));

			return join.GetResult();
		}

		/// <summary>
		/// Loads the sys file tables.
		/// </summary>
		/// <returns></returns>
		private OfflineDataTable LoadSysFileTables()
		{
			// First join attaches, to each table flagged is_filetable, the collation of its column
			// whose name is "name"; filetables without such a column keep a null
			// filename_collation_name.
			JoinEvaluator join1 =
				new JoinEvaluator(
					new WhereEvaluator(
						SysTables2005,
						new ComparisonPredicate(
							ComparisonOperator.Equals,
							new ColumnExpression("is_filetable"),
							new ConstExpression(true))),
					new WhereEvaluator(
						SysColumns,
						new ComparisonPredicate(
							ComparisonOperator.Equals,
							new ColumnExpression("name"),
							new ConstExpression("name"))),
					new JoinConfigurator(
						JoinType.Left,
						"object_id", "object_id", "t", "c",
						new[]
						{
							new ColumnSelector("t.object_id", "object_id"),
							new ColumnSelector("c.collation_name", "filename_collation_name")
						}));

			// Definition bytes for class 98 at subobject_id 0 feed the two computed columns in the
			// final select.
			Evaluator where_clasification =
				ReadSysObjValuesByteDefinition2005(
					new LogicalBinaryOperator(
						LogicalOperation.And,
						new ComparisonPredicate(
							ComparisonOperator.Equals,
							new ColumnExpression("class"),
							new ConstExpression(98)),
						new ComparisonPredicate(
							ComparisonOperator.Equals,
							new ColumnExpression("subobject_id"),
							new ConstExpression(0))));

			// Second left join carries object_id and collation forward and adds the raw definition
			// bytes, which are null when a filetable has no matching value row.
			JoinEvaluator join2 =
				new JoinEvaluator(
					join1,
					where_clasification,
					new JoinConfigurator(
						JoinType.Left,
						"object_id", "object_id", "c", "v",
						new[]
						{
							new ColumnSelector("c.object_id", "object_id"),
							new ColumnSelector("v.definition", "definition"),
							new ColumnSelector("c.filename_collation_name", "filename_collation_name")
						}));

			// is_enabled and directory_name are computed per row from the definition column by the
			// two static delegates, so both depend on the join above having kept that column.
			SelectEvaluator select =
				new SelectEvaluator(
					join2,
					new ColumnSelector("object_id"),
					new ColumnSelector(
						new DelegateExpression(GetFileTableIsEnabled, ColumnType.BoolColumn), "is_enabled",
						ColumnType.BoolColumn),
					new ColumnSelector(
						new DelegateExpression(GetFileTableDirectoryName, ColumnType.BytesColumn), "directory_name",
						ColumnType.BytesColumn),
					new ColumnSelector("filename_collation_name"));

			return select.GetResult();
		}

		/// <summary>
		/// Gets the file table is enabled.
		/// </summary>
		/// <param name="sourceRow">The sourceRow.</param>
		/// <returns></returns>
		private static object GetFileTableIsEnabled(SimpleDataRow sourceRow)
		{
			// Reads the raw definition bytes brought in by the second join in LoadSysFileTables.
			object v = sourceRow["definition"];

			// A missing definition stays null in the output instead of turning into false.
			if (v is DBNull)
				return DBNull.Value;

			byte[] b = v as byte[];
			// True only when a byte array has at least three bytes and the byte at index 2 is
			// non-zero, e.g. {0, 0, 1} gives true and {0, 0} gives false; a non-array value also
			// gives false.
			return b != null && b.Length > 2 && b[2] != 0;
		}

		/// <summary>
		/// Gets the name of the file table directory.
		/// </summary>
		/// <param name="sourceRow">The sourceRow.</param>
		/// <returns></returns>
		private static object GetFileTableDirectoryName(SimpleDataRow sourceRow)
		{
			object v = sourceRow["definition"];

			if (v is DBNull)
				return DBNull.Value;

			// As with is_enabled, a null definition was already passed through as null above.
			byte[] b = v as byte[];
			// Decodes everything after the first 27 bytes as UTF-16 little-endian text: a 31-byte
			// array yields 4 bytes, i.e. two characters; arrays of 27 bytes or fewer give an empty
			// string.
			return b != null && b.Length > 27 ? Encoding.Unicode.GetString(b, 27, b.Length - 27) : string.Empty;
		}

		/// <summary>
		/// Loads the encrypted objects SQL Server 2000.
		/// </summary>
		/// <returns></returns>
		private OfflineDataTable LoadEncryptedObjects2000()
		{
			// Returns just the object_id column of the BodiesEncrypted rows, with no filtering.
			SelectEvaluator select =
				new SelectEvaluator(
					BodiesEncrypted,
					new ColumnSelector("object_id"));

			return select.GetResult();
		}

		/// <summary>
		/// Loads the encrypted objects SQL Server 2005.
		/// </summary>
		/// <returns></returns>
		private OfflineDataTable LoadEncryptedObjects2005()
		{
			// Keeps body rows whose is_encrypted is not 0 and renames id_of_object to object_id,
			// so the result has the same shape as the 2000 variant.
			SelectEvaluator select =
				new SelectEvaluator(
					new WhereEvaluator(
						Bodies,
						new ComparisonPredicate(
							ComparisonOperator.NotEquals,
							new ColumnExpression("is_encrypted"),
							new ConstExpression(0))),
					new ColumnSelector("id_of_object", "object_id"));

			return select.GetResult();
		}
		#region SQL Server 2012+ specific

		/// <summary>
		/// Loads the file table list.
		/// </summary>
		/// <returns>Tables that are file tables.</returns>
		private OfflineDataTable LoadFileTableList2012()
		{
			// Filters with "not equal to false" on is_filetable and returns only object_id.
			var select =
				new SelectEvaluator(
					new WhereEvaluator(
						SysTables2005,
						new ComparisonPredicate(
							ComparisonOperator.NotEquals,
							new ColumnExpression("is_filetable"),
							new ConstExpression(false))),
					new ColumnSelector("object_id"));

			return select.GetResult();
		}
		#endregion
		#region SQL Server 2014+ specific

		/// <summary>
		/// Loads the memory optimized table list.
		/// </summary>
		/// <returns></returns>
		private OfflineDataTable LoadMemoryOptimizedTableList2014()
		{
			// Same pattern as the filetable list, applied to is_memory_optimized.
			var select =
				new SelectEvaluator(
					new WhereEvaluator(
						SysTables2005,
						new ComparisonPredicate(
							ComparisonOperator.NotEquals,
							new ColumnExpression("is_memory_optimized"),
							new ConstExpression(false))),
					new ColumnSelector("object_id"));

			return select.GetResult();
		}
		#endregion
		#region SQL Server 2016+ specific

		/// <summary>
		/// Loads the external data sources SQL Server 2016.
		/// </summary>
		/// <returns></returns>
		private OfflineDataTable LoadExternalDataSources2016()
		{
			// Unlike its neighbours, LoadSysExternalDataSources2016 returns an evaluator, so
			// GetResult is called here to materialize it.
			return LoadSysExternalDataSources2016().GetResult();
		}

		/// <summary>
		/// Loads the external file formats SQL Server 2016.
		/// </summary>
		/// <returns></returns>
		private OfflineDataTable LoadExternalFileFormats2016()
		{
			// Reads the stored catalog table as it is, with no filtering or projection.
			return LoadTable(m_dataSource, "[sys].[sysextfileformats]");
		}

		/// <summary>
		/// Loads the external tables SQL Server 2016.
		/// </summary>
		/// <returns></returns>
		private OfflineDataTable LoadExternalTables2016()
		{
			return LoadSysExternalTables2016();
		}

		/// <summary>
		/// Loads the 2016 security policy predicates tables.
		/// </summary>
		/// <param name="obj">The object.</param>
		/// <returns></returns>
		private OfflineDataTable Load2016SecurityPolicyPredicatesTables(IMetadataObject obj)
		{
			OfflineDataTable dt = new OfflineDataTable();
			// Reference rows with class 11 are the source of the predicate rows built below.
			Predicate condition =
				new ComparisonPredicate(
					ComparisonOperator.Equals,
					new ColumnExpression("class"),
					new ConstExpression(11));

			Evaluator where01 = ReadSysMultiObjRefs2005(condition);

			// The result table takes its name from the metadata object being emulated.
			dt.Name = obj.SysTableName;

			// Maps each (depid, depsubid) pair to its output row so the later definition pass can
			// update rows in place; pairs must be unique, since Dictionary.Add throws on a
			// duplicate key.
			var row_indexer = new Dictionary<Tuple<int, int>, SimpleDataRow>();
			OfflineDataTable sysmultiobjref_results = where01.GetResult();

			if (sysmultiobjref_results != null)
			{
				// Columns are created only when the reference query returns a table; with a null
				// result the table has no columns and no rows.
				foreach (MetadataColumn column in obj.Columns)
				{
					SimpleDataColumn newcolumn = new SimpleDataColumn(column.Name, TypeHelper.GetColumnType(column.DataType));
					dt.Columns.Add(newcolumn);
				}
				foreach (SimpleDataRow r in sysmultiobjref_results.Rows)
				{
					SimpleDataRow row = dt.NewRow();
					row["object_id"] = (int)r["depid"];
					row["security_predicate_id"] = (int)r["depsubid"];
					row["target_object_id"] = (int)r["indepid"];
					// Default text kept when the definition pass below finds no matching value
					// row.
					row["predicate_definition"] = "PREDSRCEV:";

					int status = (int)r["status"];
					
					// The low four bits of status give predicate_type and the next four give
					// operation, e.g. status 35 (0x23) gives predicate_type 3 and operation 2.
					row["predicate_type"] = status % 16;
					row["operation"] = (status / 16) % 16;

					var t = new Tuple<int, int>((int)r["depid"], (int)r["depsubid"]);
					row_indexer.Add(t, row);

					dt.Rows.Add(row);
				}
			}

			//read predicate_definition
			OfflineDataTable predefinitions = ReadSysObjValuesStringDefinition2005(112).GetResult();

			// Definitions are matched on (object_id, subobject_id), which mirrors the (depid,
			// depsubid) key used when the rows were built.
			if (predefinitions != null)
			{	
				foreach (SimpleDataRow predefinition in predefinitions.Rows)
				{
					var t = new Tuple<int, int>((int)predefinition["object_id"], (int)predefinition["subobject_id"]);
					if (row_indexer.ContainsKey(t))
						row_indexer[t]["predicate_definition"] = predefinition["definition"] as string;
				}
			}

			// Rows are ordered by object_id only after the definitions are filled in, because the
			// indexer refers to rows in the unsorted table.
			dt = new OrderByEvaluator(
				dt,
				new OrderByConfigurator(new OrderByExpression(true, "object_id"))).GetResult();

			return dt;
		}

		/// <summary>
		/// Loads the 2016 security policies tables.
		/// </summary>
		/// <param name="obj">The object.</param>
		/// <returns></returns>
		private OfflineDataTable Load2016SecurityPoliciesTables(IMetadataObject obj)
		{
			OfflineDataTable dt = new OfflineDataTable();
			OfflineDataTable full_data = ReadSysSchObjsTableForObjects();
			var predicate = new ComparisonPredicate(
						ComparisonOperator.Equals,
						new ColumnExpression("type"),
						new ConstExpression("SP"));

			// Class 97 single-object references supply each policy's owner through indepid.
			var joinEvaluator = ReadSysSingleObjRefsTable(97, 0, 0);

			// Left join of rows with type "SP" to their reference rows on id = depid; t1.* keeps
			// every source column and adds principal_id, which is null when no reference exists.
			OfflineDataTable sysschobjs_results =
				new JoinEvaluator(
					new WhereEvaluator(full_data, predicate),
					joinEvaluator,
					new JoinConfigurator(
						JoinType.Left,
						"id", "depid", 
						"t1", "t2",
						new[]
						{
							new ColumnSelector("t1.*"),
							new ColumnSelector("t2.indepid", "principal_id")
						}
					)).GetResult();

			if (sysschobjs_results != null)
			{
				foreach (MetadataColumn column in obj.Columns)
				{
					SimpleDataColumn newcolumn = new SimpleDataColumn(column.Name, TypeHelper.GetColumnType(column.DataType));
					dt.Columns.Add(newcolumn);
				}
				foreach (SimpleDataRow r in sysschobjs_results.Rows)
				{
					SimpleDataRow row = dt.NewRow();
					row["name"] = r["name"] as string;
					row["object_id"] = (int)r["id"];
					// Copied without a cast so a null principal_id from the left join passes
					// through.
					row["principal_id"] = r["principal_id"];
					row["schema_id"] = (int)r["nsid"];

					int status = (int)r["status"];

					// Status bits: 256 sets is_enabled and 512 sets is_not_for_replication, while
					// is_schemabinding_enabled is true when bit 1024 is clear, e.g. status 256
					// gives enabled, not for replication false, schemabinding true.
					row["is_enabled"] = (status & 256) != 0;
					row["is_not_for_replication"] = (status & 512) != 0;
					row["is_schemabinding_enabled"] = (status & 1024) == 0;
					dt.Rows.Add(row);
				}
			}

			dt = new OrderByEvaluator(
				dt,
				new OrderByConfigurator(new OrderByExpression(true, "object_id"))).GetResult();

			return dt;
		}

		/// <summary>
		/// Loads the 2016 external resource pools tables.
		/// </summary>
		/// <param name="obj">The object.</param>
		/// <returns></returns>
		private OfflineDataTable Load2016ExternalResTables(IMetadataObject obj)
		{
			OfflineDataTable dt = new OfflineDataTable();
			
			// Class 104 rows from SysClsObjs are the pool entries that drive the output rows.
			WhereEvaluator where01 =
					new WhereEvaluator(
						SysClsObjs,
						new ComparisonPredicate(
							ComparisonOperator.Equals,
							new ColumnExpression("class"),
							new ConstExpression(104)));

			var condition1 =
				new ComparisonPredicate(
					ComparisonOperator.Equals,
					new ColumnExpression("class"),
					new ConstExpression(125));
			var condition2 =
				new ComparisonPredicate(
					ComparisonOperator.Equals,
					new ColumnExpression("subobject_id"),
					new ConstExpression(0));
			var condition3 =
				new ComparisonPredicate(
					ComparisonOperator.Equals,
					new ColumnExpression("value_number"),
					new ConstExpression(1));

			// All three conditions must hold: class 125, subobject_id 0 and value_number 1.
			var where_condition =
				new LogicalBinaryOperator(
					LogicalOperation.And,
				new List<Predicate> { condition1, condition2, condition3 }
				);

			var where02 = ReadSysObjValuesStringDefinition2005(where_condition);

			var column_selectors = new List<ColumnSelector>();

			column_selectors.Add(new ColumnSelector("t1.*"));
			column_selectors.Add(new ColumnSelector("ov.value", "ovvalue"));

			// Left join on id = object_id keeps every pool row and adds the matching value as
			// ovvalue.
			var join =
				new JoinEvaluator(
					where01,
					where02,
					new JoinConfigurator(
						JoinType.Left,
						"id", "object_id",
						"t1", "ov",
						column_selectors)
						);

			OfflineDataTable syspsrconfigurations_results = join.GetResult();
			
			if (syspsrconfigurations_results != null)
			{
				foreach (MetadataColumn column in obj.Columns)
				{
					SimpleDataColumn newcolumn = new SimpleDataColumn(column.Name, TypeHelper.GetColumnType(column.DataType));
					dt.Columns.Add(newcolumn);
				}
				foreach (SimpleDataRow r in syspsrconfigurations_results.Rows)
				{
					SimpleDataRow row = dt.NewRow();
					row["external_pool_id"] = (int)r["id"];
					row["name"] = r["name"] as string;

					int bit_value = (int)r["status"];

					// max_cpu_percent is the second-lowest byte of status and max_memory_percent
					// the highest byte, e.g. 0x32146400 gives 0x64 = 100 and 0x32 = 50.
					row["max_cpu_percent"] = (bit_value / 0x100) % 0x100;
					row["max_memory_percent"] = (bit_value / 0x1000000) % 0x100;
					row["max_processes"] = (int)r["intprop"];
					
					dt.Rows.Add(row);
				}
			}
			// Sorted by external_pool_id so the pools come out in id order.
			dt = new OrderByEvaluator(
				dt,
				new OrderByConfigurator(new OrderByExpression(true, "external_pool_id"))).GetResult();

			return dt;
		}

		/// <summary>
		/// Loads the 2016 external resource pool affinity tables.
		/// </summary>
		/// <param name="obj">The object.</param>
		/// <returns></returns>
		private OfflineDataTable Load2016ExternalResAffinityTables(IMetadataObject obj)
		{
			OfflineDataTable dt = new OfflineDataTable();

			// Reads class 125 values at subobject_id 0 directly, without the value_number filter
			// used for the pool table.
			var where02 = ReadSysObjValuesStringDefinition2005(125,0).GetResult();
			
			if (where02 != null)
			{
				foreach (MetadataColumn column in obj.Columns)
				{
					SimpleDataColumn newcolumn = new SimpleDataColumn(column.Name, TypeHelper.GetColumnType(column.DataType));
					dt.Columns.Add(newcolumn);
				}
				foreach (SimpleDataRow r in where02.Rows)
				{
					var val2 = r["value"];

					// Add entry only if the CPU_AFFINITY value exists 
					if (val2 != System.DBNull.Value)
					{
						SimpleDataRow row = dt.NewRow();
						row["external_pool_id"] = (int)r["object_id"];
						// processor_group is always 0; it is stored as short to match a smallint
						// column type.
						row["processor_group"] = (short)0;

						// Data is returned as byte[], but affinity mask value is stored as number
						var val3 = val2 as byte[];

						if (val3 != null)
						{
							// Takes the first eight bytes in the machine's byte order; an array
							// shorter than eight bytes makes BitConverter throw, and a value that
							// is not a byte array leaves cpu_mask unset.
							row["cpu_mask"] = System.BitConverter.ToInt64(val3, 0);
						}

						dt.Rows.Add(row);
					}
				}
			}

			// Unlike the other 2016 loaders, this result is returned in source order without
			// sorting.
			return dt;
		}
		#endregion
		#endregion
	}
}
