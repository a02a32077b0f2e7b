/*
 * Builds offline equivalents of the catalog views for foreign keys, foreign key columns, full-text
 * catalogs, full-text indexes and full-text languages. All but the languages table are assembled
 * from raw system tables by chaining evaluators. A WhereEvaluator filters rows, and a
 * JoinEvaluator combines two inputs using a JoinConfigurator that names the key columns, the two
 * aliases and the output column list. Derived flags and codes come from bitwise masks over a
 * status column, sometimes fed through case expressions. Most loaders materialize their result
 * with GetResult; the 2008 full-text index loader hands back the final evaluator instead.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;
using DataColumn = System.Data.DataColumn;
using DataTable = System.Data.DataTable;


namespace SelsaRen.Common.OfflineMetadata
{
	public partial class SysViews<TDataSource> where TDataSource : IOfflineDataSource
	{
		/// <summary>
		/// Keeps SysObjects rows whose type equals the two-character value "F " (trailing space
		/// included), then left-joins them on object_id = depid to the refs read with (27, -1, 0).
		/// Being a left join, a key without a ref row still appears.
		/// </summary>
		private OfflineDataTable LoadSysForeignKeys2005()
		{
			// 49152 is 0xC000, so only bits 14 and 15 of status survive. For example, status
			// 0x8005 masks to 32768, which the case below maps to 2.
			Expression expr = new BitwiseBinaryExpression(BitwiseBinaryOperation.And,
				new ColumnExpression("status"), new ConstExpression(49152), ColumnType.IntColumn);

			List<WhenThenPair> cases = new List<WhenThenPair>();
			cases.Add(new WhenThenPair(new ConstExpression(0), new ConstExpression(0)));
			cases.Add(new WhenThenPair(new ConstExpression(16384), new ConstExpression(1)));
			cases.Add(new WhenThenPair(new ConstExpression(32768), new ConstExpression(2)));
			cases.Add(new WhenThenPair(new ConstExpression(49152), new ConstExpression(3)));
			
			// The mask can only leave 0, 16384, 32768 or 49152, so one of the four cases always
			// matches.
			Expression deleteRefActionExpr = new CaseExpression(expr, cases);

			// 12288 is 0x3000, bits 12 and 13. For example, status 0x1000 masks to 4096 and maps
			// to 1 in the cases below.
			Expression expr2 = new BitwiseBinaryExpression(BitwiseBinaryOperation.And,
				new ColumnExpression("status"), new ConstExpression(12288), ColumnType.IntColumn);

			List<WhenThenPair> cases2 = new List<WhenThenPair>();
			cases2.Add(new WhenThenPair(new ConstExpression(0), new ConstExpression(0)));
			cases2.Add(new WhenThenPair(new ConstExpression(4096), new ConstExpression(1)));
			cases2.Add(new WhenThenPair(new ConstExpression(8192), new ConstExpression(2)));
			cases2.Add(new WhenThenPair(new ConstExpression(12288), new ConstExpression(3)));
			Expression updateRefActionExpr = new CaseExpression(expr2, cases2);

			WhereEvaluator whereEval = new WhereEvaluator(this.SysObjects, new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("type"), new ConstExpression("F ")));


			List<ColumnSelector> columns = new List<ColumnSelector>();
			columns.Add(new ColumnSelector("o.object_id", "object_id"));
			columns.Add(new ColumnSelector("o.name", "name"));
			columns.Add(new ColumnSelector("o.parent_object_id", "parent_object_id"));
			columns.Add(new ColumnSelector("f.indepid", "referenced_object_id"));
			columns.Add(new ColumnSelector("f.indepsubid", "key_index_id"));
			// JoinDataSource.Left evaluates the masked status against the left (o) row, and the
			// BoolColumn typing turns the single bit into a flag.
			columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(512), ColumnType.BoolColumn)), "is_not_for_replication", ColumnType.BoolColumn));
			columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(1024), ColumnType.BoolColumn)), "is_not_trusted", ColumnType.BoolColumn));
			// ConvertExpression narrows the integer case result to ByteColumn to match the
			// declared output type of the column.
			columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new ConvertExpression(ColumnType.ByteColumn, deleteRefActionExpr)), "delete_referential_action", ColumnType.ByteColumn));
			columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new ConvertExpression(ColumnType.ByteColumn, updateRefActionExpr)), "update_referential_action", ColumnType.ByteColumn));
			columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(256), ColumnType.BoolColumn)), "is_disabled", ColumnType.BoolColumn));
			columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(4), ColumnType.BoolColumn)), "is_system_named", ColumnType.BoolColumn));

			// Join keys are o.object_id and f.depid; the aliases "o" and "f" are the prefixes used
			// in the column selectors above.
			JoinEvaluator joinEval = new JoinEvaluator(whereEval, this.ReadSysSingleObjRefsTable(27, -1, 0), new JoinConfigurator(JoinType.Left, "object_id", "depid", "o", "f", columns));

			return joinEval.GetResult();
		}

		/// <summary>
		/// Pairs the parent-side refs (28) with the referenced-side refs (29) on the composite key
		/// depid plus depsubid. Because the join is inner, a constraint column appears only when
		/// both reads hold a row with the same constraint id and column id.
		/// </summary>
		private OfflineDataTable LoadSysForeignKeyColumns2005()
		{
			string[] keyColumns = new string[]{"depid", "depsubid"};

			List<ColumnSelector> columns = new List<ColumnSelector>();
			columns.Add(new ColumnSelector("p.depid", "constraint_object_id"));
			columns.Add(new ColumnSelector("p.depsubid", "constraint_column_id"));
			columns.Add(new ColumnSelector("p.indepid", "parent_object_id"));
			columns.Add(new ColumnSelector("p.indepsubid", "parent_column_id"));
			columns.Add(new ColumnSelector("r.indepid", "referenced_object_id"));
			columns.Add(new ColumnSelector("r.indepsubid", "referenced_column_id"));

			JoinEvaluator joinEval = new JoinEvaluator(
				ReadSysSingleObjRefsTable(28, -1, -1),
				ReadSysSingleObjRefsTable(29, -1, -1),
				new JoinConfigurator(JoinType.Inner, keyColumns, keyColumns, "p", "r", columns));

			return joinEval.GetResult();
		}

		/// <summary>
		/// Starts from SysClsObjs rows with class 32 and then runs four left joins in sequence,
		/// each adding one lookup column. Left joins keep a catalog even when a lookup finds no
		/// row.
		/// </summary>
		private OfflineDataTable LoadSysFulltextCatalogs2005()
		{
			ComparisonPredicate pred = new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("class"), new ConstExpression(32));
			WhereEvaluator whereEval = new WhereEvaluator(this.SysClsObjs, pred);

			List<ColumnSelector> columns = new List<ColumnSelector>();
			columns.Add(new ColumnSelector("o.id", "fulltext_catalog_id"));
			columns.Add(new ColumnSelector("o.name", "name"));
			columns.Add(new ColumnSelector("v.value", "path"));
			columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(1), ColumnType.BoolColumn)), "is_default", ColumnType.BoolColumn));
			columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(2), ColumnType.BoolColumn)), "is_accent_sensitivity_on", ColumnType.BoolColumn));
			// Path comes from the string-definition values read with 41, matched on o.id =
			// object_id.
			JoinEvaluator joinEval0 = new JoinEvaluator(whereEval, this.ReadSysObjValuesStringDefinition2005(41), new JoinConfigurator(JoinType.Left, "id", "object_id", "o", "v", columns));

			// Each later stage selects "o.*" to carry every column of the previous stage forward.
			// Each joins on fulltext_catalog_id, the name given to o.id in the first stage, so
			// renaming that column would break these joins.
			columns = new List<ColumnSelector>();
			columns.Add(new ColumnSelector("o.*"));
			columns.Add(new ColumnSelector("r.indepid", "data_space_id"));
			JoinEvaluator joinEval1 = new JoinEvaluator(joinEval0, this.ReadSysSingleObjRefsTable(45, -1, 0), new JoinConfigurator(JoinType.Left, "fulltext_catalog_id", "depid", "o", "r", columns));

			columns = new List<ColumnSelector>();
			columns.Add(new ColumnSelector("o.*"));
			columns.Add(new ColumnSelector("p.indepid", "principal_id"));
			JoinEvaluator joinEval2 = new JoinEvaluator(joinEval1, this.ReadSysSingleObjRefsTable(46, -1, 0), new JoinConfigurator(JoinType.Left, "fulltext_catalog_id", "depid", "o", "p", columns));

			columns = new List<ColumnSelector>();
			columns.Add(new ColumnSelector("o.*"));
			columns.Add(new ColumnSelector("f.indepid", "file_id"));
			JoinEvaluator joinEval = new JoinEvaluator(joinEval2, this.ReadSysSingleObjRefsTable(16, -1, 0), new JoinConfigurator(JoinType.Left, "fulltext_catalog_id", "depid", "o", "f", columns));
			return joinEval.GetResult();
		}

		private OfflineDataTable LoadSysFulltextIndexes2005()
		{
			// status & 3 maps 0 to "O", 1 to "M", 2 to DBNull and 3 to "A". Because the mask
			// leaves only those four values, every row gets one of these results.
			Expression idxStatValExpr = new CaseExpression(new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(3), ColumnType.IntColumn), new WhenThenPair[] { new WhenThenPair(new ConstExpression(0), new ConstExpression("O")), new WhenThenPair(new ConstExpression(1), new ConstExpression("M")), new WhenThenPair(new ConstExpression(2), new ConstExpression(DBNull.Value)), new WhenThenPair(new ConstExpression(3), new ConstExpression("A")) });

			List<ColumnSelector> columns = new List<ColumnSelector>();
			columns.Add(new ColumnSelector("fti.id", "object_id"));
			columns.Add(new ColumnSelector("fti.indid", "unique_index_id"));
			columns.Add(new ColumnSelector("ftc.indepid", "fulltext_catalog_id"));
			columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(8), ColumnType.BoolColumn)), "is_enabled", ColumnType.BoolColumn));
			columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, idxStatValExpr), "change_tracking_state", ColumnType.StringColumn));
			columns.Add(new ColumnSelector("fti.crtype", "crawl_type"));

			// Reads sysftinds directly through LoadTable. The left join on id = depid keeps
			// full-text indexes that have no catalog ref.
			JoinEvaluator joinEval = new JoinEvaluator(LoadTable(m_dataSource, "[sys].[sysftinds]"), ReadSysSingleObjRefsTable(39, -1, 0), new JoinConfigurator(JoinType.Left, "id", "depid", "fti", "ftc", columns));

			return joinEval.GetResult();
		}
		
		/// <summary>
		/// Produces the same columns as the 2005 form, plus data_space_id from fti.fgid and
		/// stoplist_id. The first join is materialized here, but the second is returned
		/// unevaluated, so the caller decides when to evaluate it.
		/// </summary>
		private Evaluator LoadSysFulltextIndexes2008()
		{
			Expression idxStatValExpr = new CaseExpression(new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(3), ColumnType.IntColumn), new WhenThenPair[] { new WhenThenPair(new ConstExpression(0), new ConstExpression("O")), new WhenThenPair(new ConstExpression(1), new ConstExpression("M")), new WhenThenPair(new ConstExpression(2), new ConstExpression(DBNull.Value)), new WhenThenPair(new ConstExpression(3), new ConstExpression("A")) });

			List<ColumnSelector> columns = new List<ColumnSelector>();
			columns.Add(new ColumnSelector("fti.id", "object_id"));
			columns.Add(new ColumnSelector("fti.indid", "unique_index_id"));
			columns.Add(new ColumnSelector("ftc.indepid", "fulltext_catalog_id"));
			columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(8), ColumnType.BoolColumn)), "is_enabled", ColumnType.BoolColumn));
			columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, idxStatValExpr), "change_tracking_state", ColumnType.StringColumn));
			columns.Add(new ColumnSelector("fti.crtype", "crawl_type"));
			columns.Add(new ColumnSelector("fti.fgid", "data_space_id"));

			OfflineDataTable joinEval0 = new JoinEvaluator(LoadTable(m_dataSource, "[sys].[sysftinds]"), ReadSysSingleObjRefsTable(39, -1, 0), new JoinConfigurator(JoinType.Left, "id", "depid", "fti", "ftc", columns)).GetResult();

			// IsNullExpression turns a missing indepid, as happens when the left join finds no
			// stoplist ref, into 0. The case below then maps -2 to DBNull and leaves other values
			// as they are. Examples: no row gives 0, indepid -2 gives null, and indepid 5 gives 5.
			Expression stoplistRightExpr = new IsNullExpression(new ColumnExpression("indepid"), 0);
			Expression stoplistExpr = new SimpleCaseUnaryExpression(new ComparisonPredicate(ComparisonOperator.Equals, stoplistRightExpr, new ConstExpression(-2)), new ConstExpression(DBNull.Value), stoplistRightExpr);

			columns = new List<ColumnSelector>();
			columns.Add(new ColumnSelector("fti.*"));
			// JoinDataSource.Right is used because indepid belongs to the joined fts rows, not to
			// fti.
			columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Right, stoplistExpr), "stoplist_id", ColumnType.IntColumn));

			// Joins on object_id, the name the previous stage gave to fti.id.
			JoinEvaluator joinEval1 = new JoinEvaluator(joinEval0, ReadSysSingleObjRefsTable(41, -1, 0), new JoinConfigurator(JoinType.Left, "object_id", "depid", "fti", "fts", columns));

			return joinEval1;
		}

		/// <summary>
		/// Returns a two-column table of language id and name filled from an embedded resource.
		/// </summary>
		private OfflineDataTable LoadFulltextLanguages2008_2012()
		{
			OfflineDataTable table = new OfflineDataTable();
			table.Columns.Add(new SimpleDataColumn("language_id", ColumnType.IntColumn));
			table.Columns.Add(new SimpleDataColumn("name", ColumnType.StringColumn));

			// The resource suffix is "2012" when the source version is Sql2012 or later, and
			// "2008" otherwise.
			string resourceName = "SelsaRen.Common.OfflineMetadata.SystemObjects.FulltextLanguages" + (m_dataSource.Version>=SqlServerVersion.Sql2012 ?"2012":"2008");

			Stream strm = Assembly.GetAssembly(typeof(SysViews<TDataSource>)).GetManifestResourceStream(resourceName);

			// When the resource is absent, the method returns the table with its columns but no
			// rows, instead of throwing.
			if (strm != null)
			{
				StreamReader reader = new StreamReader(strm);
				while (!reader.EndOfStream)
				{
					// Each line is split on tabs: field 0 is parsed as an invariant-culture int
					// and field 1 is taken as the name. A line without a tab, or with a
					// non-numeric first field, throws.
					string[] columns = reader.ReadLine().Split(new char[]{'\t'});
					table.Rows.Add(new object[]{int.Parse(columns[0], CultureInfo.InvariantCulture), columns[1]});
				}
				reader.Close();
			}
			return table;
		}
	}
}
