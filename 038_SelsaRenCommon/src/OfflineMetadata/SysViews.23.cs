/*
 * Builds in-memory versions of catalog views for the offline data source by composing evaluators:
 * where-filters, selects that pick and rename columns, group-bys and joins over base tables such
 * as SysObjects, SysIndexes and the single-object reference table. Each Load method assembles a
 * pipeline and calls GetResult once at the end to produce an OfflineDataTable. The 2012 index and
 * fulltext loaders start from the matching 2008 result and add columns. The search-property list
 * and property loaders reshape the registered search-property tables. Left joins paired with
 * IsNull selectors keep every left-side row and give a fixed default where the right side has no
 * match.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Engine;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata
{
	public partial class SysViews<TDataSource> where TDataSource : IOfflineDataSource
	{
		#region SQL Server 2005 Methods

		/// <summary>
		/// Projects the twelve base asymmetric-key columns. It adds a provider column only for the
		/// 2008 and 2008 R2 versions, so the output shape depends on m_dataSource.Version. Then it
		/// appends principal_name looked up from principal_id.
		/// </summary>
		private OfflineDataTable LoadAsymmetricKeys2005()
		{
			var selectors = new List<ColumnSelector>();
			selectors.AddRange(new[] {
				new ColumnSelector("name"),
				new ColumnSelector("principal_id"),
				new ColumnSelector("asymmetric_key_id"),
				new ColumnSelector("pvt_key_encryption_type"),
				new ColumnSelector("pvt_key_encryption_type_desc"),
				new ColumnSelector("thumbprint"),
				new ColumnSelector("algorithm"),
				new ColumnSelector("algorithm_desc"),
				new ColumnSelector("key_length"),
				new ColumnSelector("sid"),
				new ColumnSelector("string_sid"),
				new ColumnSelector("public_key"),
			});

			// Any other version, earlier or later, skips this branch and produces no provider
			// column at all.
			if (m_dataSource.Version == SqlServerVersion.Sql2008
				|| m_dataSource.Version == SqlServerVersion.Sql2008R2)
			{
				// The IsNull selector turns a missing provider value into string.Empty rather than
				// null.
				selectors.Add(IsNullExpression.CreateColumnSelector("provider_type", "provider_name", string.Empty, ColumnType.StringColumn));
			}

			var te = new SelectEvaluator(SysAsymmetricKeys2005, selectors);

			// AddPrincipalName2005 wraps the select, so the principal name is resolved after the
			// column projection and reads the principal_id column kept above.
			return AddPrincipalName2005(te, "principal_id", "principal_name").GetResult();
		}

		/// <summary>
		/// Returns one row per view that has a heap or clustered index entry and partition rows,
		/// with the view's data space and total row count. Both joins are inner joins, so a view
		/// missing either match is dropped from the result.
		/// </summary>
		private OfflineDataTable LoadViews2005()
		{
			// Filters on the exact two-character constant, trailing space included.
			var views = new WhereEvaluator(SysObjects,
				new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("type"),
					new ConstExpression("V ")));

			// Keeps index rows of type 0 or 1, which bounds the match to at most one index row per
			// object when the base data holds one such row.
			var indexes = new WhereEvaluator(SysIndexes,
				new LogicalBinaryOperator(LogicalOperation.And,
					new ComparisonPredicate(ComparisonOperator.GreaterOrEquals, new ColumnExpression("type"),
						new ConstExpression(0)),
					new ComparisonPredicate(ComparisonOperator.LessOrEquals, new ColumnExpression("type"),
						new ConstExpression(1))));

			// Partitions are limited to index_id 0 or 1 so the row sum covers the base data only
			// once, not once per nonclustered index.
			var partitions = new WhereEvaluator(SysPartitions,
				new LogicalBinaryOperator(LogicalOperation.Or,
					new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("index_id"),
						new ConstExpression(0)),
					new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("index_id"),
						new ConstExpression(1))));

			// Sums rows per object_id; a view whose partitions hold 10 and 5 rows gets 15.
			var ae = new AggregateExpression(AggregateExpression.AggregateType.Sum, "rows", "rows");

			var ge = new GroupByEvaluator(partitions, "object_id", new[] { ae });

			// The view's object_id is renamed view_id here because the next join's right side also
			// has an object_id column.
			var viewIndexes = new JoinEvaluator(views, indexes,
				new JoinConfigurator(JoinType.Inner,
					"object_id",
					"object_id",
					"t1",
					"t2",
					new[] {
						new ColumnSelector("t1.object_id", "view_id"),
						new ColumnSelector("t2.data_space_id", "data_space_id")
					})
			);

			var join = new JoinEvaluator(viewIndexes, ge,
				new JoinConfigurator(JoinType.Inner,
					"view_id",
					"object_id",
					"t1",
					"t3",
					new[] {
						new ColumnSelector("t1.*"),
						IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "rows", 0, ColumnType.LongColumn)
					})
			);

			return join.GetResult();
		}

		#endregion

		#region SQL Server 2008 Methodss

		/// <summary>
		/// Returns the four credential columns directly from the credentials table with name
		/// renamed to credential_name. Unlike the 2008 loader, it has no modify_date or
		/// provider_name.
		/// </summary>
		private OfflineDataTable LoadCredentials2005()
		{
			var sel = new SelectEvaluator(SysCredentials2005, new[] {
				new ColumnSelector("credential_id"),
				new ColumnSelector("name", "credential_name"),
				new ColumnSelector("credential_identity"),
				new ColumnSelector("create_date")
			});

			return sel.GetResult();
		}

		//                SELECT
		//    c.credential_id,
		//    c.name as credential_name,
		//    c.credential_identity,
		//    c.create_date,
		//    c.modify_date,
		//    isnull(p.name,'') as provider_name
		//FROM
		//    sys.credentials c
		//    LEFT OUTER JOIN sys.cryptographic_providers p ON c.target_id = p.provider_id
		private OfflineDataTable LoadCredentials2008()
		{
			// The left join keeps every credential; one with no cryptographic provider match gets
			// an empty provider_name instead of null.
			var join = new JoinEvaluator(SysCredentials2005, SysCryptographicProviders2008,
				new JoinConfigurator(JoinType.Left,
					"target_id",
					"provider_id",
					"t1",
					"t2",
					new[] {
						new ColumnSelector("t1.credential_id", "credential_id"),
						new ColumnSelector("t1.name", "credential_name"),
						new ColumnSelector("t1.credential_identity", "credential_identity"),
						new ColumnSelector("t1.create_date", "create_date"),
						new ColumnSelector("t1.modify_date", "modify_date"),
						IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "name", "provider_name", string.Empty, ColumnType.StringColumn)
					}));

			return join.GetResult();
		}
		#endregion




		#region SQL Server 2012 Methods

		/// <summary>
		/// Reads the raw full-text properties table by name through LoadTable and renames its
		/// identifier and description columns to the registered-property column names.
		/// Property_list_id, property_name and property_id pass through unchanged.
		/// </summary>
		private OfflineDataTable LoadSysRegisteredSearchProperties2012()
		{
			var selectors = new List<ColumnSelector>();

			selectors.Add(new ColumnSelector("property_list_id"));
			selectors.Add(new ColumnSelector("guid_identifier", "property_set_guid"));
			selectors.Add(new ColumnSelector("int_identifier", "property_int_id"));

			selectors.Add(new ColumnSelector("property_name"));
			selectors.Add(new ColumnSelector("string_description", "property_description"));
			selectors.Add(new ColumnSelector("property_id"));

			// Unlike most loaders here, this one goes to the data source by table name rather than
			// through a cached table property.
			var prList = LoadTable(m_dataSource, "[sys].[sysftproperties]");
			var join = new SelectEvaluator(prList, selectors);

			return join.GetResult();
		}


		/// <summary>
		/// Takes class 66 rows from SysClsObjs as property lists and renames their columns. It then
		/// left joins class 102 single-object references on list id = depid to get the owning
		/// principal. A list with no reference row keeps a null principal_id.
		/// </summary>
		private OfflineDataTable LoadSysRegisteredSearchPropertyLists2012()
		{
			var clsObj = new SelectEvaluator(new WhereEvaluator(SysClsObjs,
									 new ComparisonPredicate(ComparisonOperator.Equals,
									 new ColumnExpression("class"), new ConstExpression(66))),
						 new[] {
							 new ColumnSelector("id", "property_list_id"),
							 new ColumnSelector("name"),
							 new ColumnSelector("created", "create_date"),
							 new ColumnSelector("modified", "modify_date")
						 });

			IEvaluate prList = new WhereEvaluator(SysSingleObjRefs2005,
				new ComparisonPredicate(ComparisonOperator.Equals,
				new ColumnExpression("class"), new ConstExpression(102)));

			var selectors = new List<ColumnSelector>();

			// o.* carries all four renamed list columns through, so only the principal column has
			// to be named from the right side.
			selectors.Add(new ColumnSelector("o.*"));
			selectors.Add(new ColumnSelector("p.indepid", "principal_id"));


			var join = new JoinEvaluator(clsObj, prList,
				new JoinConfigurator(JoinType.Left,
				"property_list_id",
				"depid",
				"o",
				"p",
				selectors));

			return join.GetResult();
		}

		/// <summary>
		/// Projects registered search property lists under short column names, with
		/// property_list_id renamed to id. It then appends principal_name resolved from
		/// principal_id. modify_date is left out.
		/// </summary>
		private OfflineDataTable LoadSearchPropertyList2012()
		{
			var sel = new List<ColumnSelector>();

			sel.Add(new ColumnSelector("property_list_id", "id"));
			sel.Add(new ColumnSelector("name"));
			sel.Add(new ColumnSelector("create_date"));

			sel.Add(new ColumnSelector("principal_id"));

			Evaluator ev = new SelectEvaluator(SysRegisteredSearchPropertyLists2012, sel);

			// The select result is passed in as the source, so principal_id must stay in sel for
			// the lookup to find it.
			ev = AddPrincipalName2005(ev,
						"principal_id",
						"principal_name");

			return ev.GetResult();
		}

		/// <summary>
		/// Renames each registered search property's columns. property_list_id becomes parent_id,
		/// which ties each property row to the id column of its property list.
		/// </summary>
		private OfflineDataTable LoadSearchProperties2012()
		{
			var columns = new List<ColumnSelector>();
			columns.Add(new ColumnSelector("property_list_id", "parent_id"));
			columns.Add(new ColumnSelector("property_id", "id"));
			columns.Add(new ColumnSelector("property_name", "name"));
			columns.Add(new ColumnSelector("property_set_guid", "guid"));
			columns.Add(new ColumnSelector("property_int_id", "int_id"));
			columns.Add(new ColumnSelector("property_description", "description"));

			return new SelectEvaluator(SysRegisteredSearchProperties2012, columns).GetResult();
		}

		/// <summary>
		/// Extends the 2008 fulltext index result with property_list_id taken from class 103
		/// single-object references joined on object_id = depid. The left join keeps indexes that
		/// have no property list; their property_list_id is null.
		/// </summary>
		private OfflineDataTable LoadSysFulltextIndexes2012()
		{
			Evaluator ev = LoadSysFulltextIndexes2008();// 2008 fulltext_index.

			var selects = new List<ColumnSelector>();

			selects.Add(new ColumnSelector("fti.*"));
			selects.Add(new ColumnSelector("ftp.indepid", "property_list_id"));



			return new JoinEvaluator(ev, ReadSysSingleObjRefsTable(103, -1, 0),
				new JoinConfigurator(JoinType.Left,
									 "object_id",
									 "depid",
									 "fti",
									 "ftp",
					selects
					)).GetResult();
		}

		/// <summary>
		/// Builds the 2012 index rows in two passes. The first left joins the 2008 indexes to class
		/// 7 references on both object_id = depid and index_id = depsubid to get data_space_id from
		/// indepid. The second fills a missing data_space_id from the status bits and drops status.
		/// intprop passes through both passes only when keepIntProp is true.
		/// </summary>
		private OfflineDataTable LoadSysIndexes2012(bool keepIntProp)
		{
			var indexes = LoadSysIndexes2008(true, keepIntProp);

			var selectors = new List<ColumnSelector>();
			selectors.Add(new ColumnSelector("i.object_id", "object_id"));
			selectors.Add(new ColumnSelector("i.name", "name"));
			selectors.Add(new ColumnSelector("i.index_id", "index_id"));
			selectors.Add(new ColumnSelector("i.type", "type"));
			selectors.Add(new ColumnSelector("i.is_unique", "is_unique"));
			selectors.Add(new ColumnSelector("ds.indepid", "data_space_id"));
			selectors.Add(new ColumnSelector("i.ignore_dup_key", "ignore_dup_key"));
			selectors.Add(new ColumnSelector("i.is_primary_key", "is_primary_key"));
			selectors.Add(new ColumnSelector("i.is_unique_constraint", "is_unique_constraint"));
			selectors.Add(new ColumnSelector("i.fill_factor", "fill_factor"));
			selectors.Add(new ColumnSelector("i.is_padded", "is_padded"));
			selectors.Add(new ColumnSelector("i.is_disabled", "is_disabled"));
			selectors.Add(new ColumnSelector("i.is_hypothetical", "is_hypothetical"));
			selectors.Add(new ColumnSelector("i.allow_row_locks", "allow_row_locks"));
			selectors.Add(new ColumnSelector("i.allow_page_locks", "allow_page_locks"));
			selectors.Add(new ColumnSelector("i.filter_definition", "filter_definition"));
			// status is selected here only to feed the data_space_id fallback in the second pass;
			// it is not in the final column list.
			selectors.Add(new ColumnSelector("i.status", "status"));

			if(keepIntProp)
			{
				selectors.Add(new ColumnSelector("i.intprop", "intprop"));
			}

			var ce = new JoinEvaluator(indexes, ReadSysSingleObjRefsTable(7,
					-1, -1),//since this contains spatial index meta data, we are using here
					new JoinConfigurator(JoinType.Left,
					new[] {
					 "object_id",
					 "index_id" },
					 new[] {
						"depid",
						"depsubid",
						},
					"i",
					"ds",
				selectors
					));



			// This second list defines the final output columns, applied to the join result rather
			// than to the raw indexes.
			selectors = new List<ColumnSelector>();
			selectors.Add(new ColumnSelector("object_id"));
			selectors.Add(new ColumnSelector("name"));
			selectors.Add(new ColumnSelector("index_id"));
			selectors.Add(new ColumnSelector("type"));
			selectors.Add(new ColumnSelector("is_unique"));
			// When no reference row matched, data_space_id = 1 - ((status & 256) / 256). Status
			// 257 gives 256/256 = 1, so 0; status 1 gives 0/256 = 0, so 1.
			selectors.Add(
				new ColumnSelector(new IsNullExpression(
											new ColumnExpression("data_space_id"),
											new ArithmeticBinaryExpression(ArithmeticBinaryOperation.Subtraction, new ConstExpression(1),
												new ArithmeticBinaryExpression(ArithmeticBinaryOperation.Division, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(256), ColumnType.IntColumn), new ConstExpression(256)))),
					 "data_space_id",
					 ColumnType.IntColumn));

			selectors.Add(new ColumnSelector("ignore_dup_key"));
			selectors.Add(new ColumnSelector("is_primary_key"));
			selectors.Add(new ColumnSelector("is_unique_constraint"));
			selectors.Add(new ColumnSelector("fill_factor"));
			selectors.Add(new ColumnSelector("is_padded"));
			selectors.Add(new ColumnSelector("is_disabled"));
			selectors.Add(new ColumnSelector("is_hypothetical"));
			selectors.Add(new ColumnSelector("allow_row_locks"));
			selectors.Add(new ColumnSelector("allow_page_locks"));
			selectors.Add(new ColumnSelector("filter_definition"));
			// The intprop column exists on the join output only if it was added in the first pass,
			// so both checks must use the same flag.
			if(keepIntProp)
			{
				selectors.Add(new ColumnSelector("intprop", "intprop"));
			}
			var se = new SelectEvaluator(ce, selectors);

			return se.GetResult();
		}

		/// <summary>
		/// Left joins the 2008 spatial indexes to class 7 references on object_id and index_id,
		/// just as the index loader does. Here a missing match always gives data_space_id 1, with
		/// no status-based fallback. The result keeps spatial_index_type_desc and has no status or
		/// intprop column.
		/// </summary>
		private OfflineDataTable LoadSysSpatialIndexes2012()
		{
			var ev = LoadSysSpatialIndexes2008();

			var selectors = new List<ColumnSelector>();
			selectors.Add(new ColumnSelector("i.object_id", "object_id"));
			selectors.Add(new ColumnSelector("i.name", "name"));
			selectors.Add(new ColumnSelector("i.index_id", "index_id"));
			selectors.Add(new ColumnSelector("i.type", "type"));
			selectors.Add(new ColumnSelector("i.is_unique", "is_unique"));

			//e.g. for xml index: convert(int,case when ds.indepid IS NULL then 1 else ds.indepid end)
			selectors.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "indepid", "data_space_id", 1, ColumnType.IntColumn));

			selectors.Add(new ColumnSelector("i.ignore_dup_key", "ignore_dup_key"));
			selectors.Add(new ColumnSelector("i.is_primary_key", "is_primary_key"));
			selectors.Add(new ColumnSelector("i.is_unique_constraint", "is_unique_constraint"));
			selectors.Add(new ColumnSelector("i.fill_factor", "fill_factor"));
			selectors.Add(new ColumnSelector("i.is_padded", "is_padded"));
			selectors.Add(new ColumnSelector("i.is_disabled", "is_disabled"));
			selectors.Add(new ColumnSelector("i.is_hypothetical", "is_hypothetical"));
			selectors.Add(new ColumnSelector("i.allow_row_locks", "allow_row_locks"));
			selectors.Add(new ColumnSelector("i.allow_page_locks", "allow_page_locks"));
			selectors.Add(new ColumnSelector("i.spatial_index_type_desc", "spatial_index_type_desc"));
			selectors.Add(new ColumnSelector("i.filter_definition", "filter_definition"));

			// Both key pairs must match, so a reference row for the same object but another
			// index_id does not supply a data space.
			var ce = new JoinEvaluator(ev, ReadSysSingleObjRefsTable(7,
										-1, -1),//since this contains spatial index meta data, we are using here
										new JoinConfigurator(JoinType.Left,
										new[] {
											"object_id",
											"index_id" },
										 new[] {
											"depid",
											"depsubid",
										 },
										"i",
										"ds",
										selectors));

			return ce.GetResult();
		}
		#endregion

	}
}
