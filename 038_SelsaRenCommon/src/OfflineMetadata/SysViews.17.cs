/*
 * Builds index metadata for SysViews by chaining evaluators over SysIndexes, SysObjects,
 * SysStatistics and the spatial index tables, with filters and columns picked from
 * m_dataSource.Version. LoadIndexes2005 filters, joins and sorts the base index rows and
 * materializes them as a table. LoadSimpleIndexes2008 widens that table with placeholder spatial
 * columns and a filter column. LoadSpatialIndexes2008_2012 builds spatial index rows from their
 * own tables. The two 2008 methods return evaluators rather than tables, and their final selectors
 * produce the same column names in the same order, so rows from either path share one shape.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;

namespace SelsaRen.Common.OfflineMetadata
{
	public partial class SysViews<TDataSource>
		where TDataSource : IOfflineDataSource
	{
		/// <summary>
		/// Returns non-hypothetical index rows whose owning object has an allowed type, sorted by
		/// parent_table_id then index_id. Indexes without a matching statistics row are dropped by
		/// the final inner join. Unlike the 2008 methods, this one calls GetResult itself, so every
		/// call runs the whole chain.
		/// </summary>
		OfflineDataTable LoadIndexes2005()

		{
			// The allowed index type codes grow with the version: 1 and 2 always, 6 from Sql2012,
			// and 5 and 7 from Sql2014. On Sql2014 the list becomes 1, 2, 6, 5, 7.
			var typeName = new List<Expression> { new ConstExpression(1), new ConstExpression(2) };

			if (m_dataSource.Version >= SqlServerVersion.Sql2012)
			{
				typeName.Add(new ConstExpression(6));
			}

			if (m_dataSource.Version >= SqlServerVersion.Sql2014)
			{
				typeName.Add(new ConstExpression(5));
				typeName.Add(new ConstExpression(7));
			}

			// Both conditions must hold: is_hypothetical equals false and type is one of typeName.
			Evaluator ie = new WhereEvaluator(SysIndexes,
				new LogicalBinaryOperator(
				LogicalOperation.And,
					new ComparisonPredicate(
						ComparisonOperator.Equals,
						new ColumnExpression("is_hypothetical"),
						new ConstExpression(false)),
					new InPredicate(
						new ColumnExpression("type"),
						typeName)
				)
			);

			// Single-letter codes are written with a trailing space, so every code is two
			// characters like IT and TT; removing the space changes what the InPredicate compares
			// against.
			var objectType = new List<Expression>();
			objectType.AddRange(
				new[]{
					new ConstExpression("S "),
					new ConstExpression("U "),
					new ConstExpression("V ")
				}
			);

			// Every version except Sql2005 also accepts IT and TT, so Sql2005 filters on three
			// codes and the rest on five.
			if (m_dataSource.Version != SqlServerVersion.Sql2005)
			{
				objectType.Add(new ConstExpression("IT"));
				objectType.Add(new ConstExpression("TT"));
			}

			Evaluator ox = new WhereEvaluator(
				SysObjects,
				new InPredicate(
					new ColumnExpression("type"),
						objectType
					)
				);

			// The inner join keeps only indexes whose object_id appears among the filtered objects
			// and passes on the index columns alone, so later steps see no objects columns.
			var jce = new JoinEvaluator(
				ie,
				ox,
				new JoinConfigurator(
					JoinType.Inner,
					"object_id", "object_id",
					"indexes", "objects",
					new[] { new ColumnSelector("indexes.*") }
				)
			);

			#region [ Stats ]
			// These selectors rename index columns to the output names; parent_table_id and
			// index_id are what the ordering below and LoadSimpleIndexes2008 refer to.
			var columns = new List<ColumnSelector>();
			columns.Add(new ColumnSelector("indexes.object_id", "parent_table_id"));
			columns.Add(new ColumnSelector("indexes.index_id", "index_id"));
			columns.Add(new ColumnSelector("indexes.name", "index_name"));
			columns.Add(new ColumnSelector("indexes.is_unique", "is_unique"));
			columns.Add(new ColumnSelector("indexes.type", "index_type"));
			columns.Add(new ColumnSelector("indexes.fill_factor", "fill_factor"));
			columns.Add(new ColumnSelector("indexes.is_padded", "is_padded"));
			columns.Add(new ColumnSelector("indexes.ignore_dup_key", "ignore_dup_key"));
			// no_recompute is the only column read from the statistics side of this join.
			columns.Add(new ColumnSelector("stats.no_recompute", "no_recompute"));
			columns.Add(new ColumnSelector("indexes.allow_row_locks", "allow_row_locks"));
			columns.Add(new ColumnSelector("indexes.allow_page_locks", "allow_page_locks"));
			columns.Add(new ColumnSelector("indexes.data_space_id", "data_space_id"));
			columns.Add(new ColumnSelector("indexes.is_disabled", "is_disabled"));
			columns.Add(new ColumnSelector("indexes.is_primary_key", "is_primary_key"));
			// is_clustered is computed from the left (index) row as 1 when its type equals 1 and 0
			// otherwise, typed as int rather than bool.
			columns.Add(
				new ColumnSelector(
				new JoinExpression(
					JoinDataSource.Left,
					new SimpleCaseUnaryExpression(
						new ComparisonPredicate(
							ComparisonOperator.Equals,
							new ColumnExpression("type"),
							new ConstExpression(1)
						),
						new ConstExpression(1),
						new ConstExpression(0))
					),
					"is_clustered",
					ColumnType.IntColumn
				)
			);
			columns.Add(new ColumnSelector("indexes.is_unique_constraint", "is_unique_constraint"));
			// Only Sql2005 gets an empty data_space_name here; for other versions this list has no
			// such column, and LoadSimpleIndexes2008 supplies one.
			if (m_dataSource.Version == SqlServerVersion.Sql2005)
			{
				columns.Add(new ColumnSelector(
					new JoinExpression(JoinDataSource.Left, new ConstExpression(string.Empty)),
					"data_space_name", ColumnType.StringColumn));
			}

			// Statistics rows match on two key pairs: object_id with object_id, and index_id with
			// stats_id.
			var jce1 = new JoinEvaluator(
				jce,
				SysStatistics,
				new JoinConfigurator(
					JoinType.Inner,
					new[] { "object_id", "index_id" },
					new[] { "object_id", "stats_id" },
					"indexes",
					"stats",
					columns
				)
			);
			#endregion

			// The sort uses the renamed columns because object_id no longer exists after the
			// projection above.
			var oe = new OrderByEvaluator(
						jce1,
						new OrderByConfigurator(
							new OrderByExpression(true, "parent_table_id"),
							new OrderByExpression(true, "index_id")
							)
				);

			// GetResult evaluates the whole chain here and returns the materialized table.
			return oe.GetResult();
		}


		/// <summary>
		/// Returns an evaluator over the LoadIndexes2005 rows, widened with spatial placeholder
		/// columns and the filter definition. LoadIndexes2005 runs at once when this is called, and
		/// the joins built here run only when the caller evaluates the result.
		/// </summary>
		Evaluator LoadSimpleIndexes2008()
		{
			var columns1 = new List<ColumnSelector>();
			columns1.Add(new ColumnSelector("*"));
			// 0d makes each bounding-box constant a double, in step with FloatColumn, while
			// cells_per_object below uses int 0 for IntColumn.
			columns1.Add(new ColumnSelector(
								new ConstExpression(0d),
								"bounding_box_xmin",
								ColumnType.FloatColumn));
			columns1.Add(new ColumnSelector(
								new ConstExpression(0d),
								"bounding_box_ymin",
								ColumnType.FloatColumn));
			columns1.Add(new ColumnSelector(
								new ConstExpression(0d),
								"bounding_box_xmax",
								ColumnType.FloatColumn));
			columns1.Add(new ColumnSelector(
								new ConstExpression(0d),
								"bounding_box_ymax",
								ColumnType.FloatColumn));
			columns1.Add(new ColumnSelector(
								new ConstExpression(string.Empty),
								"level1_grid",
								ColumnType.StringColumn));
			columns1.Add(new ColumnSelector(
								new ConstExpression(string.Empty),
								"level2_grid",
								ColumnType.StringColumn));
			columns1.Add(new ColumnSelector(
								new ConstExpression(string.Empty),
								"level3_grid",
								ColumnType.StringColumn));
			columns1.Add(new ColumnSelector(
								new ConstExpression(string.Empty),
								"level4_grid",
								ColumnType.StringColumn));
			columns1.Add(new ColumnSelector(
								new ConstExpression(0),
								"cells_per_object",
								ColumnType.IntColumn));
			// is_spatial_index is false on this path and true in LoadSpatialIndexes2008_2012,
			// which tells rows from the two paths apart.
			columns1.Add(new ColumnSelector(
								new ConstExpression(false),
								"is_spatial_index",
								ColumnType.BoolColumn));
			columns1.Add(new ColumnSelector(
								new ConstExpression(string.Empty),
								"spatial_index_type",
								ColumnType.StringColumn
								));

			var se = new SelectEvaluator(
				LoadIndexes2005(),
				columns1);

			// The second pass keeps every column of the widened rows and takes only
			// filter_definition from SysIndexes.
			var columns2 = new List<ColumnSelector>();
			columns2.Add(new ColumnSelector("i.*"));
			// filter comes from the right-hand SysIndexes row, and a null filter_definition
			// becomes an empty string.
			columns2.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "filter_definition", "filter", string.Empty, ColumnType.StringColumn));
			// data_space_name and data_space_is_default are constants, empty string and false,
			// evaluated against the left row.
			columns2.Add(new ColumnSelector(
				new JoinExpression(
				JoinDataSource.Left,
				new ConstExpression(string.Empty)
				),
				"data_space_name",
				ColumnType.StringColumn
				));
			columns2.Add(new ColumnSelector(
				new JoinExpression(
				JoinDataSource.Left,
				new ConstExpression(false)),
				"data_space_is_default",
				ColumnType.BoolColumn
				));

			// Rows join back to SysIndexes on parent_table_id to object_id and index_id to
			// index_id, the pair LoadIndexes2005 renamed from.
			var je = new JoinEvaluator(
				se,
				SysIndexes,
				new JoinConfigurator(
					JoinType.Inner,
					new[] { "parent_table_id", "index_id" },
					new[] { "object_id", "index_id" },
					"i",
					"si",
					columns2
				)
			);

			return je;
		}
		
		/// <summary>
		/// Builds spatial index rows from SysSpatialIndexes2008 and its tessellation table, with
		/// real spatial values and is_spatial_index set true. No version test runs here, and no
		/// type or is_hypothetical filter is applied to the index rows.
		/// </summary>
		Evaluator LoadSpatialIndexes2008_2012()
		{
			// All five object type codes are used unconditionally, the same list LoadIndexes2005
			// uses for versions other than Sql2005.
			var typeName = new List<Expression>();
			typeName.AddRange(
				new[]{
					new ConstExpression("S "),
					new ConstExpression("U "),
					new ConstExpression("V "),
					new ConstExpression("IT"),
					new ConstExpression("TT")
				}
			);
			var ox = new WhereEvaluator(
				SysObjects,
				new InPredicate(
					new ColumnExpression("type"),
						typeName
					)
				);

			// The inner join keeps spatial indexes whose object passed the type filter and
			// forwards only their columns.
			var jce = new JoinEvaluator(
				SysSpatialIndexes2008,
				ox,
				new JoinConfigurator(
					JoinType.Inner,
					"object_id", "object_id",
					"indexes", "objects",
					new[] { new ColumnSelector("indexes.*") }
				)
			);

			#region [ Stats ]
			var columns = new List<ColumnSelector>();
			columns.Add(new ColumnSelector("indexes.object_id", "parent_table_id"));
			columns.Add(new ColumnSelector("indexes.index_id", "index_id"));
			columns.Add(new ColumnSelector("indexes.name", "index_name"));
			columns.Add(new ColumnSelector("indexes.is_unique", "is_unique"));
			columns.Add(new ColumnSelector("indexes.type", "index_type"));
			columns.Add(new ColumnSelector("indexes.fill_factor", "fill_factor"));
			columns.Add(new ColumnSelector("indexes.is_padded", "is_padded"));
			columns.Add(new ColumnSelector("indexes.ignore_dup_key", "ignore_dup_key"));
			// no_recompute goes through IsNull with default false because the statistics join
			// below is a left join, so an index with no statistics row would otherwise carry null.
			columns.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "no_recompute", false, ColumnType.BoolColumn));
			columns.Add(new ColumnSelector("indexes.allow_row_locks", "allow_row_locks"));
			columns.Add(new ColumnSelector("indexes.allow_page_locks", "allow_page_locks"));
			columns.Add(new ColumnSelector("indexes.data_space_id", "data_space_id"));
			columns.Add(new ColumnSelector("indexes.is_disabled", "is_disabled"));
			columns.Add(new ColumnSelector("indexes.is_primary_key", "is_primary_key"));
			columns.Add(
				new ColumnSelector(
				new JoinExpression(
					JoinDataSource.Left,
					new SimpleCaseUnaryExpression(
						new ComparisonPredicate(
							ComparisonOperator.Equals,
							new ColumnExpression("type"),
							new ConstExpression(1)
						),
						new ConstExpression(1),
						new ConstExpression(0))
					),
					"is_clustered",
					ColumnType.IntColumn
				)
			);
			columns.Add(new ColumnSelector("indexes.is_unique_constraint", "is_unique_constraint"));

			// spatial_index_type_desc is carried forward so the tessellation join can read it as
			// si.spatial_index_type_desc; the final projection drops this name.
			columns.Add(new ColumnSelector("indexes.spatial_index_type_desc", "spatial_index_type_desc"));
			// filter is read from the index (Left) side with an empty-string default, whereas
			// LoadSimpleIndexes2008 reads it from the right-hand SysIndexes row.
			columns.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Left,"filter_definition", "filter", string.Empty, ColumnType.StringColumn));


			// This is a left join, unlike the inner join in LoadIndexes2005, so spatial indexes
			// with no statistics row are kept.
			var jce1 = new JoinEvaluator(
				jce,
				SysStatistics,
				new JoinConfigurator(
					JoinType.Left,
					new[] { "object_id", "index_id" },
					new[] { "object_id", "stats_id" },
					"indexes",
					"stats",
					columns
				)
			);
			#endregion

			#region [ Spatial Index Tesellations ]
			// Null bounding boxes default to 0d and null grid descriptions to an empty string, and
			// level_N_grid_desc is renamed levelN_grid; cells_per_object gets no default.
			columns = new List<ColumnSelector>();
			columns.Add(new ColumnSelector("si.*"));
			columns.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "bounding_box_xmin", 0d, ColumnType.FloatColumn));
			columns.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "bounding_box_ymin", 0d, ColumnType.FloatColumn));
			columns.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "bounding_box_xmax", 0d, ColumnType.FloatColumn));
			columns.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "bounding_box_ymax", 0d, ColumnType.FloatColumn));
			columns.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "level_1_grid_desc", "level1_grid", string.Empty, ColumnType.StringColumn));
			columns.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "level_2_grid_desc", "level2_grid", string.Empty, ColumnType.StringColumn));
			columns.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "level_3_grid_desc", "level3_grid", string.Empty, ColumnType.StringColumn));
			columns.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "level_4_grid_desc", "level4_grid", string.Empty, ColumnType.StringColumn));
			columns.Add(new ColumnSelector("sit.cells_per_object", "cells_per_object"));
			columns.Add(
					new ColumnSelector(
						new JoinExpression(
							JoinDataSource.Left,
							new ConstExpression(true)),
							"is_spatial_index",
							ColumnType.BoolColumn)
			);
			columns.Add(new ColumnSelector("si.spatial_index_type_desc", "spatial_index_type"));
			// The inner join drops any spatial index with no tessellation row matching on
			// parent_table_id and index_id.
			var jce2 = new JoinEvaluator(
				jce1,
				SysSpatialIndexTesellations2008,
				new JoinConfigurator(
					JoinType.Inner,
					new[] { "parent_table_id", "index_id" },
					new[] { "object_id", "index_id" },
					"si",
					"sit",
					columns
				)
			);
			#endregion

			#region [ Select only needed columns]
			// The final projection fixes the same names and order that LoadSimpleIndexes2008
			// yields, and adds data_space_name as an empty string and data_space_is_default as
			// false.
			columns = new List<ColumnSelector>();
			columns.Add(new ColumnSelector("parent_table_id"));
			columns.Add(new ColumnSelector("index_id"));
			columns.Add(new ColumnSelector("index_name"));
			columns.Add(new ColumnSelector("is_unique"));
			columns.Add(new ColumnSelector("index_type"));
			columns.Add(new ColumnSelector("fill_factor"));
			columns.Add(new ColumnSelector("is_padded"));
			columns.Add(new ColumnSelector("ignore_dup_key"));
			columns.Add(new ColumnSelector("no_recompute"));
			columns.Add(new ColumnSelector("allow_row_locks"));
			columns.Add(new ColumnSelector("allow_page_locks"));
			columns.Add(new ColumnSelector("data_space_id"));
			columns.Add(new ColumnSelector("is_disabled"));
			columns.Add(new ColumnSelector("is_primary_key"));
			columns.Add(new ColumnSelector("is_clustered"));
			columns.Add(new ColumnSelector("is_unique_constraint"));
			columns.Add(new ColumnSelector("bounding_box_xmin"));
			columns.Add(new ColumnSelector("bounding_box_ymin"));
			columns.Add(new ColumnSelector("bounding_box_xmax"));
			columns.Add(new ColumnSelector("bounding_box_ymax"));
			columns.Add(new ColumnSelector("level1_grid"));
			columns.Add(new ColumnSelector("level2_grid"));
			columns.Add(new ColumnSelector("level3_grid"));
			columns.Add(new ColumnSelector("level4_grid"));
			columns.Add(new ColumnSelector("cells_per_object"));
			columns.Add(new ColumnSelector("is_spatial_index"));
			columns.Add(new ColumnSelector("spatial_index_type"));
			columns.Add(new ColumnSelector("filter"));
			columns.Add(new ColumnSelector(
				new ConstExpression(string.Empty),
				"data_space_name",
				ColumnType.StringColumn
				));
			columns.Add(new ColumnSelector(
				new ConstExpression(false),
				"data_space_is_default",
				ColumnType.BoolColumn
				));
			var se = new SelectEvaluator(jce2, columns);
			#endregion
			// This is returned as an evaluator; unlike LoadIndexes2005, no GetResult is called
			// here.
			return se;
		}
	}
}
