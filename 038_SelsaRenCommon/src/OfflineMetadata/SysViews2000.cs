using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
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
	#region Class SysViews

	public partial class SysViews<TDataSource> where TDataSource : IOfflineDataSource
	{
		#region Methods

		#region Private Methods

		#region LoadTables2000()

		private OfflineDataTable LoadTables2000()
		{
			//SELECT
			//	t1.id AS [table_id],
			//	CONVERT(bit, t3.status & 536870912) AS [is_ansi_nulls_on],
			//	CONVERT(bit, 0) AS [is_ansi_padding_on],
			//	CASE t3.rowcnt WHEN null THEN 0 ELSE t3.rowcnt END AS [table_rows],
			//	CASE t3.groupid WHEN null THEN 0 ELSE t3.groupid END AS [file_group_id]
			//FROM sysobjects AS t1
			//INNER JOIN sysindexes AS t3 ON t1.id = t3.id
			//WHERE
			//	t1.xtype = 'U' AND
			//	t1.name <> 'dtproperties' AND
			//	t3.indid IN (0, 1)

			var table1Criteria = new List<Predicate>();
			// xtype is compared as a two-character value, hence the trailing space in "U ".
			table1Criteria.Add(new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("xtype"), new ConstExpression("U ")));
			table1Criteria.Add(new ComparisonPredicate(ComparisonOperator.NotEquals, new ColumnExpression("name"), new ConstExpression("dtproperties")));
			Evaluator table1 = new WhereEvaluator(SysObjects, new LogicalBinaryOperator(LogicalOperation.And, table1Criteria));
			// indid 0 and 1 select one sysindexes row per table, which carries its row count and
			// filegroup.
			Evaluator table3 = new WhereEvaluator(SysIndexes, new InPredicate(new ColumnExpression("indid"), new ConstExpression(0), new ConstExpression(1)));

			var joinColumns = new List<ColumnSelector>();
			joinColumns.Add(new ColumnSelector("t1.id", "table_id"));
			// 0x20000000 is 536870912, the status bit tested in the query above.
			joinColumns.Add(BitwiseBinaryExpression.CreateSimpleBitwiseExpressionForJoin(JoinDataSource.Left, "status", 0x20000000, "is_ansi_nulls_on", ColumnType.IntColumn));
			joinColumns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new ConstExpression(0)), "is_ansi_padding_on", ColumnType.IntColumn));
			// A NULL rowcnt becomes 0 after conversion to Int32.
			joinColumns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Right, (new IsNullExpression(new ConvertExpression(ColumnType.IntColumn, new ColumnExpression("rowcnt")), 0))), "table_rows", ColumnType.IntColumn));
			// A NULL groupid becomes the Int16 0 so the column is never null.
			joinColumns.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "groupid", "file_group_id", (short)0, ColumnType.ShortColumn));

			// This inner join drops any user table that has no sysindexes row with indid 0 or 1.
			Evaluator resultTable = new JoinEvaluator(table1, table3, new JoinConfigurator(JoinType.Inner, "id", "id", "t1", "t3", joinColumns));

			//SELECT
			//	t1.table_id AS [table_id],
			//	t1.table_rows AS [table_rows],
			//	t1.file_group_id AS [file_group_id],
			//	CASE t3.groupid WHEN null THEN 0 ELSE t3.groupid END AS [text_image_file_group_id],
			//	t1.is_ansi_nulls_on AS [is_ansi_nulls_on],
			//	t1.is_ansi_padding_on AS [is_ansi_padding_on]
			//FROM #2 AS t1
			//LEFT OUTER JOIN sysindexes AS t3 ON t1.table_id = t3.id
			//WHERE t3.indid = 255

			table3 = new WhereEvaluator(SysIndexes, new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("indid"), new ConstExpression(255)));

			joinColumns = new List<ColumnSelector>();
			joinColumns.Add(new ColumnSelector("t1.table_id", "table_id"));
			joinColumns.Add(new ColumnSelector("t1.table_rows", "table_rows"));
			joinColumns.Add(new ColumnSelector("t1.file_group_id", "file_group_id"));
			joinColumns.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "groupid", "text_image_file_group_id", (short)0, ColumnType.ShortColumn));
			joinColumns.Add(new ColumnSelector("t1.is_ansi_nulls_on", "is_ansi_nulls_on"));
			joinColumns.Add(new ColumnSelector("t1.is_ansi_padding_on", "is_ansi_padding_on"));

			// This left join keeps tables without an indid 255 row. Their text_image_file_group_id
			// falls back to 0.
			resultTable = new JoinEvaluator(resultTable, table3, new JoinConfigurator(JoinType.Left, "table_id", "id", "t1", "t5", joinColumns));

			//SELECT
			//	t1.*,
			//	CASE t2.identity_seed WHEN null THEN 0 ELSE t2.identity_seed END AS [identity_seed],
			//	CASE t2.identity_incr WHEN null THEN 0 ELSE t2.identity_incr END AS [identity_increment]
			//FROM #3 AS t1
			//LEFT OUTER JOIN syscolumns AS t2 ON t1.table_id = t2.id
			//WHERE t2.identity_seed <> CONVERT(sql_variant, NULL)

			Evaluator table2 = new WhereEvaluator(SysColumns, new ComparisonPredicate(ComparisonOperator.NotEquals, new ColumnExpression("identity_seed"), new ConstExpression(DBNull.Value)));

			joinColumns = new List<ColumnSelector>();
			joinColumns.Add(new ColumnSelector("t1.*"));
			joinColumns.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "identity_seed", Decimal.Zero, ColumnType.DecimalColumn));
			joinColumns.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "identity_increment", Decimal.Zero, ColumnType.DecimalColumn));

			// This left join keeps tables with no identity column. Their seed and increment become
			// 0.
			resultTable = new JoinEvaluator(resultTable, table2, new JoinConfigurator(JoinType.Left, "table_id", "id", "t1", "t2", joinColumns));

			//SELECT
			//	t1.*,
			//	CONVERT(sysname, '') AS [file_group_name],
			//	CONVERT(sysname, '') AS [text_image_file_group_name]
			//FROM #4 AS t1			
			joinColumns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new ConstExpression(string.Empty)), "file_group_name", ColumnType.StringColumn));
			joinColumns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new ConstExpression(string.Empty)), "text_image_file_group_name", ColumnType.StringColumn));

			return resultTable.GetResult();
		}

		#endregion

		#region LoadObjectCount2000()

		private OfflineDataTable LoadObjectCount2000()
		{
			//SELECT CONVERT(int, COUNT(*)) AS [count]
			//FROM(
			//    SELECT CONVERT(bit, 0) AS [is_system_object]
			//    FROM sysobjects
			//    WHERE name <> 'dtproperties' AND status >= 0 AND(xtype <> 'D' OR parent_obj=0) AND
			//        type IN ('U', 'P', 'V', 'IF', 'FN', 'TF', 'D', 'R', 'TR')
			//    UNION ALL
			//    SELECT CONVERT(bit, 0) AS [is_system_object]
			//	FROM sysusers
			//	UNION ALL
			//    SELECT CONVERT(bit, (CASE xusertype WHEN 256 THEN 1 ELSE 0 END)) AS [is_system_object]
			//	FROM systypes
			//	WHERE xusertype <> xtype AND name <> 'sysname'
			//) #t

			OfflineDataTable result = new OfflineDataTable();
			// This is a single unnamed Int32 column that holds one row with the total.
			result.Columns.Add(new SimpleDataColumn("", ColumnType.IntColumn));

			int count = 0;

			List<Predicate> criteria = new List<Predicate>();
			criteria.Add(new ComparisonPredicate(ComparisonOperator.NotEquals, new ColumnExpression("name"), new ConstExpression("dtproperties")));
			criteria.Add(new ComparisonPredicate(ComparisonOperator.GreaterOrEquals, new ColumnExpression("status"), new ConstExpression(0)));
			// Objects with xtype "D " only count when parent_obj is 0. All other xtypes pass this
			// term.
			criteria.Add(new LogicalBinaryOperator(LogicalOperation.Or, 
				new ComparisonPredicate(ComparisonOperator.NotEquals, new ColumnExpression("xtype"), new ConstExpression("D ")),
				new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("parent_obj"), new ConstExpression(0))));
			// Type codes are compared padded to two characters. One-letter codes therefore carry a
			// trailing space, like "U " and "D ".
			criteria.Add(new InPredicate(new ColumnExpression("type"), new ConstExpression("U "), new ConstExpression("P "), new ConstExpression("V "), new ConstExpression("IF"), new ConstExpression("FN"), new ConstExpression("TF"), new ConstExpression("D "), new ConstExpression("R "), new ConstExpression("TR")));
			Evaluator sql1 = new WhereEvaluator(SysObjects, new LogicalBinaryOperator(LogicalOperation.And, criteria));
			// The query's UNION ALL is reproduced by adding up the row counts of each branch, so
			// no combined table is built.
			count += sql1.GetResult().Rows.Count;
			// The sysusers branch has no filter, so every principal row counts.
			count += this.SysDatabasePrincipals.Rows.Count;

			//SELECT CONVERT(bit, (CASE xusertype WHEN 256 THEN 1 ELSE 0 END)) AS [is_system_object]
			//FROM systypes
			//WHERE xusertype <> xtype AND name <> 'sysname'
			criteria = new List<Predicate>();
			// This is a column-to-column comparison: types whose xusertype equals their xtype are
			// left out.
			criteria.Add(new ComparisonPredicate(ComparisonOperator.NotEquals, new ColumnExpression("xusertype"), new ColumnExpression("xtype")));
			criteria.Add(new ComparisonPredicate(ComparisonOperator.NotEquals, new ColumnExpression("name"), new ConstExpression("sysname")));
			Evaluator sql2 = new WhereEvaluator(SysTypes, new LogicalBinaryOperator(LogicalOperation.And, criteria));
			count += sql2.GetResult().Rows.Count;

			result.Rows.Add(count);

			return result;
		}

		#endregion

		#region LoadSysProtects2000()

		private OfflineDataTable LoadSysProtects2000()
		{
			//SELECT      
			//CAST(id AS int) AS id,
			//CAST(uid AS smallint) AS uid,
			//CAST(action AS tinyint) AS action, 
			//CAST(action AS tinyint) AS protecttype,
			//CAST(null AS varbinary(128)) AS columns,
			//CAST(grantor AS smallint) AS grantor
			//FROM syspermissions
			//WHERE 
			//(action = 193 AND (XDBTYPE = 0x01))          --Select        Object
			//OR (action = 193 AND (XDBTYPE = 0x04))       --Select        Database
			//OR (action = 193 AND (XDBTYPE = 0x08))       --Select        User
			//OR (action = 193 AND (XDBTYPE = 0x10))       --Select        Role
			//OR (action = 193 AND (XDBTYPE = 0x20))       --Select        Application
			//OR (action = 197 AND (XDBTYPE = 0x01))       --Update        Object
			//OR (action = 197 AND (XDBTYPE = 0x04))       --Update        Database
			//OR (action = 197 AND (XDBTYPE = 0x08))       --Update        User
			//OR (action = 197 AND (XDBTYPE = 0x10))       --Update        Role
			//OR (action = 26 AND (XDBTYPE = 0x01))        --Insert        Object
			//OR (action = 26 AND (XDBTYPE = 0x04))        --Insert        Database
			//OR (action = 26 AND (XDBTYPE = 0x08))        --Insert        User
			//OR (action = 26 AND (XDBTYPE = 0x10))        --Insert        Role
			//OR (action = 26 AND (XDBTYPE = 0x20))        --Insert        Application
			//OR (action = 195 AND (XDBTYPE = 0x01))       --References    Object
			//OR (action = 195 AND (XDBTYPE = 0x04))       --References    Database
			//OR (action = 195 AND (XDBTYPE = 0x08))       --References    User
			//OR (action = 195 AND (XDBTYPE = 0x10))       --References    Role
			//OR (action = 196 AND (XDBTYPE = 0x02))       --Create        Database
			//OR (action = 196 AND (XDBTYPE = 0x04))       --Create        Database
			//OR (action = 196 AND (XDBTYPE = 0x08))       --Create        Database
			//OR (action = 196 AND (XDBTYPE = 0x10))       --Create        Database
			//OR (action = 196 AND (XDBTYPE = 0x20))       --Create        Database
			//OR (action = 136 AND (XDBTYPE = 0x04))       --Grant All     Database
			//OR (action = 136 AND (XDBTYPE = 0x08))       --Grant All     User
			//OR (action = 136 AND (XDBTYPE = 0x10))       --Grant All     Role
			//OR (action = 136 AND (XDBTYPE = 0x20))       --Grant All     Application
			//OR (action = 224 AND (XDBTYPE = 0x01))       --Proxy         Object
			//OR (action = 224 AND (XDBTYPE = 0x04))       --Proxy         Database
			//OR (action = 224 AND (XDBTYPE = 0x08))       --Proxy         User
			//OR (action = 224 AND (XDBTYPE = 0x10))       --Proxy         Role
			//OR (action = 224 AND (XDBTYPE = 0x20))       --Proxy         Application

			//UNION

			//SELECT      
			//id,
			//uid, 
			//action, 
			//CONVERT(tinyint, 207 - CASE WHEN (ISNULL(columns, CONVERT(varbinary(128), 0x00)) & CONVERT(varbinary(128), 0x02)) = CONVERT(varbinary(128), 0x02) THEN 2 ELSE 0 END - CASE WHEN (ISNULL(columns, CONVERT(varbinary(128), 0x00)) & CONVERT(varbinary(128), 0x01)) = CONVERT(varbinary(128), 0x01) THEN 1 ELSE 0 END) AS protecttype,
			//CAST(null AS varbinary(128)) AS columns,
			//grantor
			//FROM syspermissions
			//WHERE 
			//(action = 193 AND ISNULL(columns, 0x00)!=0x00 AND id !=0)            --Select columns            
			//OR (action = 197 AND ISNULL(columns, 0x00)!=0x00 AND id !=0)         --Update columns
			//OR (action = 26  AND ISNULL(columns, 0x00)!=0x00 AND id !=0)         --Insert columns

			//UNION

			//SELECT
			//id,
			//uid, 
			//action, 
			//CAST(208 as tinyint) AS protecttype , 
			//CONVERT(varbinary(128), ~CONVERT(int, CONVERT(varbinary(100), substring(columns,1,13)))  ) AS columns,
			//grantor
			//FROM syspermissions
			//WHERE 
			//(action = 193 AND id = 0)            --Select columnless
			//OR (action = 197 AND id = 0)        --Update columnless
			//OR (action = 26 AND id = 0)			--Insert columnless
			//OR (action = 193 AND id !=0 AND ISNULL(columns, 0x00)=0x00)            --Select columnless
			//OR (action = 197 AND id !=0 AND ISNULL(columns, 0x00)=0x00)         --Update columnless
			//OR (action = 26 AND id !=0  AND ISNULL(columns, 0x00)=0x00)         --Insert columnless
			//OR (action = 195 AND (XDBTYPE = 0x01))       --References        Object
			//OR (action = 195 AND (XDBTYPE = 0x04))       --References        Database
			//OR (action = 195 AND (XDBTYPE = 0x08))       --References        User
			//OR (action = 195 AND (XDBTYPE = 0x10))       --References        Role
			//OR (action = 224 AND (XDBTYPE = 0x01))       --Update columnless
			//OR (action = 224 AND (XDBTYPE = 0x04))        --Insert columnless
			//OR (action = 224 AND (XDBTYPE = 0x08))         --Insert columnless
			//OR (action = 224 AND (XDBTYPE = 0x10))        --Proxy columnless
			//OR (action = 224 AND (XDBTYPE = 0x20))         --Update columnless

			var result = new OfflineDataTable();
			result.Columns.Add(new SimpleDataColumn("id", ColumnType.IntColumn));
			result.Columns.Add(new SimpleDataColumn("uid", ColumnType.ShortColumn));
			result.Columns.Add(new SimpleDataColumn("action", ColumnType.ByteColumn));
			result.Columns.Add(new SimpleDataColumn("protecttype", ColumnType.ByteColumn));
			result.Columns.Add(new SimpleDataColumn("columns", ColumnType.BytesColumn));
			result.Columns.Add(new SimpleDataColumn("grantor", ColumnType.ShortColumn));

			// If the table is absent, the method still returns the typed, empty schema built
			// above.
			ITable syspermissions = OfflineDataReaderHelper.GetTable(m_dataSource, "[dbo].[syspermissions]");
			if (syspermissions != null)
			{
				var actionPermission1 = new Dictionary<int, byte>()
				{
					{0x01, 193},
					{0x02, 197},
					{0x04, 26},
					{0x08, 195},
					{0x10, 196},
					{0x20, 224}
				};
				var actionPermission2 = new Dictionary<int, byte>()
				{
					{0x01, 203},
					{0x02, 198},
					{0x04, 222},
					{0x08, 207},
					{0x10, 236},
					{0x20, 233},
					{0x40, 228},
					{0x80, 235},
					{0x200, 178}
				};

				using (ITableDataReader reader = m_dataSource.GetTableReader(syspermissions))
				{
					while (reader.Read())
					{
						// Column positions are fixed ordinals in the stored syspermissions row. A
						// NULL in any of these typed fields makes .Value throw
						// SqlNullValueException.
						int id = ((SqlInt32)reader.CurrentRow[1].GetValue()).Value;
						short uid = ((SqlInt16)reader.CurrentRow[2].GetValue()).Value;
						short grantor = ((SqlInt16)reader.CurrentRow[3].GetValue()).Value;
						short protectMask = ((SqlInt16)reader.CurrentRow[4].GetValue()).Value;
						short modifyMask = ((SqlInt16)reader.CurrentRow[5].GetValue()).Value;
						// NULL bitmaps are passed on as null, so AddColumnPermissions can tell "no
						// bitmap" from "empty bitmap".
						byte[] addColumns = reader.CurrentRow[6].IsNull ? null : OfflineDataReaderHelper.ReadSqlBytes(reader.CurrentRow[6]);
						byte[] modColumns = reader.CurrentRow[7].IsNull ? null : OfflineDataReaderHelper.ReadSqlBytes(reader.CurrentRow[7]);
						byte[] selColumns = reader.CurrentRow[8].IsNull ? null : OfflineDataReaderHelper.ReadSqlBytes(reader.CurrentRow[8]);
						byte[] addColumnsPlus = reader.CurrentRow[9].IsNull ? null : OfflineDataReaderHelper.ReadSqlBytes(reader.CurrentRow[9]);
						byte[] modColumnsPlus = reader.CurrentRow[10].IsNull ? null : OfflineDataReaderHelper.ReadSqlBytes(reader.CurrentRow[10]);
						byte[] selColumnsPlus = reader.CurrentRow[11].IsNull ? null : OfflineDataReaderHelper.ReadSqlBytes(reader.CurrentRow[11]);

						// Rows with id 0 are tested against the second action table and all other
						// rows against the first. The dictionary key is the bit looked for in the
						// two masks.
						foreach (KeyValuePair<int, byte> actionValue in (id == 0 ? actionPermission2 : actionPermission1))
						{
							// This starts from 0xcf (207) and subtracts 2 for a protect bit and 1
							// for a modify bit, mirroring the 207 - 2 - 1 expression in the query.
							// Example: both bits set gives 204, protect only gives 205, modify
							// only gives 206. With neither bit set the value stays 207 and no row
							// is written.
							byte protectType = 0xcf;
							if ((actionValue.Key & protectMask) > 0)
							{
								protectType -= 2;
							}
							if ((actionValue.Key & modifyMask) > 0)
							{
								protectType -= 1;
							}
							if (protectType != 0xcf)
							{
								SimpleDataRow newRow = result.NewRow();
								newRow["id"] = id;
								newRow["uid"] = uid;
								newRow["action"] = actionValue.Value;
								newRow["protecttype"] = protectType;
								newRow["grantor"] = grantor;
								// Actions 193, 197 and 26 get a one-byte 0x01 column marker. Every
								// other action gets NULL columns.
								if (actionValue.Value == 193 || actionValue.Value == 197 || actionValue.Value == 26)
								{
									newRow["columns"] = new byte[] { 0x01 };
								}
								else
								{
									newRow["columns"] = DBNull.Value;
								}
								result.Rows.Add(newRow);
							}
						}

						// Each call pairs two of the column bitmaps read above with one action.
						// The pairing and the order of the arguments decide which rows become
						// grant, deny or revoke.
						AddColumnPermissions(result, id, uid, grantor, 193, addColumns, modColumns);
						AddColumnPermissions(result, id, uid, grantor, 197, selColumns, addColumnsPlus);
						AddColumnPermissions(result, id, uid, grantor, 26, modColumnsPlus, selColumnsPlus);
					}
				}
			}

			// Rows are emitted per source row and per action. This sort by id, uid, action and
			// protecttype gives callers a stable order.
			var orderedResult = new List<OrderByExpression>();
			orderedResult.Add(new OrderByExpression(true, "id"));
			orderedResult.Add(new OrderByExpression(true, "uid"));
			orderedResult.Add(new OrderByExpression(true, "action"));
			orderedResult.Add(new OrderByExpression(true, "protecttype"));

			return new OrderByEvaluator(result, new OrderByConfigurator(orderedResult)).GetResult();
		}

		/// <summary>
		/// This writes at most three rows for one action. Protecttype 204 is for columns set in
		/// both bitmaps, 205 for columns only in addColumns, and 206 for columns only in
		/// modColumns. Example: add 0x06 and mod 0x03 give both 0x02, add-only 0x04 and mod-only
		/// 0x01. The bitmaps go through BytesHelper.Shl before storing. Nothing is written when
		/// both inputs are null.
		/// </summary>
		private static void AddColumnPermissions(OfflineDataTable result, int id, short grantee, short grantor, byte action, byte[] addColumns, byte[] modColumns)
		{
			if (addColumns != null || modColumns != null)
			{
				// The intersection is computed first because both difference sets below are taken
				// against it.
				byte[] permColumns = BytesHelper.BitwiseAnd(addColumns, modColumns);
				if (!BytesHelper.IsZero(permColumns))
				{
					var newPerm = result.NewRow();
					newPerm["id"] = id;
					newPerm["uid"] = grantee;
					newPerm["grantor"] = grantor;
					newPerm["action"] = action;
					newPerm["protecttype"] = (byte)204;
					newPerm["columns"] = BytesHelper.Shl(permColumns);
					result.Rows.Add(newPerm);
				}

				// This keeps the bits of addColumns that are not in the intersection.
				byte[] denyColumns = BytesHelper.BitwiseAndNot(addColumns, permColumns);
				if (!BytesHelper.IsZero(denyColumns))
				{
					var newPerm = result.NewRow();
					newPerm["id"] = id;
					newPerm["uid"] = grantee;
					newPerm["grantor"] = grantor;
					newPerm["action"] = action;
					newPerm["protecttype"] = (byte)205;
					newPerm["columns"] = BytesHelper.Shl(denyColumns);
					result.Rows.Add(newPerm);
				}

				// This keeps the bits of modColumns that are not in the intersection.
				byte[] revokeColumns = BytesHelper.BitwiseAndNot(modColumns, permColumns);
				if (!BytesHelper.IsZero(revokeColumns))
				{
					var newPerm = result.NewRow();
					newPerm["id"] = id;
					newPerm["uid"] = grantee;
					newPerm["grantor"] = grantor;
					newPerm["action"] = action;
					newPerm["protecttype"] = (byte)206;
					newPerm["columns"] = BytesHelper.Shl(revokeColumns);
					result.Rows.Add(newPerm);
				}
			}
		}

		#endregion

		#region LoadSysRoleMember2000()

		private OfflineDataTable LoadSysRoleMember2000()
		{
			//SELECT
			//	CAST(memberuid AS int) AS [memberuid],
			//	CAST(groupuid AS int) AS [groupuid]
			//FROM
			//	( SELECT
			//		CAST(su2.uid AS smallint) AS groupuid,
			//		CAST(su1.uid AS smallint) AS memberuid
			//		FROM
			//		sysmembers sm
			//		, sysusers su1
			//		, sysusers su2
			//		WHERE sm.memberuid = su1.uid AND sm.groupuid = su2.uid
			//	) as r

			var result = new OfflineDataTable();
			result.Columns.Add(new SimpleDataColumn("memberuid", ColumnType.ShortColumn));
			result.Columns.Add(new SimpleDataColumn("groupuid", ColumnType.ShortColumn));

			ITable sysusers = OfflineDataReaderHelper.GetTable(m_dataSource, "[dbo].[sysusers]");
			if (sysusers != null)
			{
				using (ITableDataReader reader = m_dataSource.GetTableReader(sysusers))
				{
					while (reader.Read())
					{
						// Users with a NULL groups value belong to no role and add no rows.
						IField groups = reader.CurrentRow[5];
						if (!groups.IsNull)
						{
							short uid = ((SqlInt16)reader.CurrentRow[1].GetValue()).Value;
							byte[] bytes = OfflineDataReaderHelper.ReadSqlBytes(groups);

							// This adds one membership row for every group id that the helper
							// reports from the groups bitmap.
							foreach (int groupId in BytesHelper.GetListCheckedBit(bytes, 0x4000))
							{
								SimpleDataRow row = result.NewRow();
								// Rows are filled by position: memberuid first, then groupuid,
								// matching the column order above.
								row[0] = uid;
								row[1] = (short)groupId;
								result.Rows.Add(row);
							}
						}
					}
				}
			}

			return result;
		}

		#endregion

		#region LoadSysIndexKeys2000()

		private OfflineDataTable LoadSysIndexKeys2000()
		{
			//SELECT
			//	CONVERT(int, t4.id) AS id, 
			//	CONVERT(smallint, t4.indid) AS indid, 
			//	CONVERT(smallint, colid) AS colid,  
			//	CONVERT(smallint, 1) AS keyno, 
			//	CONVERT(bit, CONVERT(tinyint, SUBSTRING(CONVERT(binary(4), t4.status), 2, 1)) & 4) AS is_descending
			//FROM sysindexes t4
			//CROSS APPLY ( 
			//	SELECT CONVERT(smallint, SUBSTRING(t4.keys, (1+1) , 2)) AS colid, CONVERT(tinyint, SUBSTRING(t4.keys, (1+14) , 1)) & 1 AS is_included_column  
			//	WHERE SUBSTRING(t4.keys, (1+1) , 2)!=0 AND CONVERT(tinyint, SUBSTRING(t4.keys, (1+14) , 1)) & 1 !=1
			//	UNION ALL
			//		SELECT CONVERT(smallint, SUBSTRING(t4.keys, (1+ 1+ 1* 32) , 2)) AS colid, CONVERT(tinyint, SUBSTRING(t4.keys, (1+14+  1*32) , 1)) & 1 AS is_included_column  
			//		WHERE SUBSTRING(t4.keys, (1+1+1*32) , 2)!=0 AND CONVERT(tinyint, SUBSTRING(t4.keys, (1+14+1*32) , 1)) & 1 !=1
			//	UNION ALL
			//		SELECT CONVERT(smallint, SUBSTRING(t4.keys, (1+1+2* 32) , 2)) AS colid, CONVERT(tinyint, SUBSTRING(t4.keys, (1+14+2*32) , 1)) & 1 AS is_included_column  
			//		WHERE SUBSTRING(t4.keys, (1+1+2*32) , 2)!=0 AND CONVERT(tinyint, SUBSTRING(t4.keys, (1+14+2*32) , 1)) & 1 !=1
			//	UNION ALL
			//		SELECT CONVERT(smallint, SUBSTRING(t4.keys, (1+1+3* 32) , 2)) AS colid, CONVERT(tinyint, SUBSTRING(t4.keys, (1+14+3*32) , 1)) & 1 AS is_included_column  
			//		WHERE SUBSTRING(t4.keys, (1+1+3*32) , 2)!=0 AND CONVERT(tinyint, SUBSTRING(t4.keys, (1+14+3*32) , 1)) & 1 !=1
			//	UNION ALL
			//		SELECT CONVERT(smallint, SUBSTRING(t4.keys, (1+1+4* 32) , 2)) AS colid, CONVERT(tinyint, SUBSTRING(t4.keys, (1+14+4*32) , 1)) & 1 AS is_included_column  			
			//		WHERE SUBSTRING(t4.keys, (1+1+4*32) , 2)!=0 AND CONVERT(tinyint, SUBSTRING(t4.keys, (1+14+4*32) , 1)) & 1 !=1
			//	UNION ALL
			//		SELECT CONVERT(smallint, SUBSTRING(t4.keys, (1+1+5* 32) , 2)) AS colid, CONVERT(tinyint, SUBSTRING(t4.keys, (1+14+5*32) , 1)) & 1 AS is_included_column  			
			//		WHERE SUBSTRING(t4.keys, (1+1+5*32) , 2)!=0 AND CONVERT(tinyint, SUBSTRING(t4.keys, (1+14+5*32) , 1)) & 1 !=1
			//	UNION ALL
			//		SELECT CONVERT(smallint, SUBSTRING(t4.keys, (1+1+6* 32) , 2)) AS colid, CONVERT(tinyint, SUBSTRING(t4.keys, (1+14+6*32) , 1)) & 1 AS is_included_column  			
			//		WHERE SUBSTRING(t4.keys, (1+1+6*32) , 2)!=0 AND CONVERT(tinyint, SUBSTRING(t4.keys, (1+14+6*32) , 1)) & 1 !=1
			//	UNION ALL
			//		SELECT CONVERT(smallint, SUBSTRING(t4.keys, (1+1+7* 32) , 2)) AS colid, CONVERT(tinyint, SUBSTRING(t4.keys, (1+14+7*32) , 1)) & 1 AS is_included_column  			
			//		WHERE SUBSTRING(t4.keys, (1+1+7*32) , 2)!=0 AND CONVERT(tinyint, SUBSTRING(t4.keys, (1+14+7*32) , 1)) & 1 !=1
			//	UNION ALL
			//		SELECT CONVERT(smallint, SUBSTRING(t4.keys, (1+1+8* 32) , 2)) AS colid, CONVERT(tinyint, SUBSTRING(t4.keys, (1+14+8*32) , 1)) & 1 AS is_included_column  			
			//		WHERE SUBSTRING(t4.keys, (1+1+8*32) , 2)!=0 AND CONVERT(tinyint, SUBSTRING(t4.keys, (1+14+8*32) , 1)) & 1 !=1
			//	UNION ALL
			//		SELECT CONVERT(smallint, SUBSTRING(t4.keys, (1+1+9* 32) , 2)) AS colid, CONVERT(tinyint, SUBSTRING(t4.keys, (1+14+9*32) , 1)) & 1 AS is_included_column  			
			//		WHERE SUBSTRING(t4.keys, (1+1+9*32) , 2)!=0 AND CONVERT(tinyint, SUBSTRING(t4.keys, (1+14+9*32) , 1)) & 1 !=1
			//	UNION ALL
			//		SELECT CONVERT(smallint, SUBSTRING(t4.keys, (1+1+10* 32) , 2)) AS colid, CONVERT(tinyint, SUBSTRING(t4.keys, (1+14+10*32) , 1)) & 1 AS is_included_column  			
			//		WHERE SUBSTRING(t4.keys, (1+1+10*32) , 2)!=0 AND CONVERT(tinyint, SUBSTRING(t4.keys, (1+14+10*32) , 1)) & 1 !=1
			//	UNION ALL
			//		SELECT CONVERT(smallint, SUBSTRING(t4.keys, (1+1+11* 32) , 2)) AS colid, CONVERT(tinyint, SUBSTRING(t4.keys, (1+14+11*32) , 1)) & 1 AS is_included_column  			
			//		WHERE SUBSTRING(t4.keys, (1+1+11*32) , 2)!=0 AND CONVERT(tinyint, SUBSTRING(t4.keys, (1+14+11*32) , 1)) & 1 !=1
			//	UNION ALL
			//		SELECT CONVERT(smallint, SUBSTRING(t4.keys, (1+1+12* 32) , 2)) AS colid, CONVERT(tinyint, SUBSTRING(t4.keys, (1+14+12*32) , 1)) & 1 AS is_included_column  			
			//		WHERE SUBSTRING(t4.keys, (1+1+12*32) , 2)!=0 AND CONVERT(tinyint, SUBSTRING(t4.keys, (1+14+12*32) , 1)) & 1 !=1
			//	UNION ALL
			//		SELECT CONVERT(smallint, SUBSTRING(t4.keys, (1+1+13* 32) , 2)) AS colid, CONVERT(tinyint, SUBSTRING(t4.keys, (1+14+13*32) , 1)) & 1 AS is_included_column  			
			//		WHERE SUBSTRING(t4.keys, (1+1+13*32) , 2)!=0 AND CONVERT(tinyint, SUBSTRING(t4.keys, (1+14+13*32) , 1)) & 1 !=1
			//	UNION ALL
			//		SELECT CONVERT(smallint, SUBSTRING(t4.keys, (1+1+14* 32) , 2)) AS colid, CONVERT(tinyint, SUBSTRING(t4.keys, (1+14+14*32) , 1)) & 1 AS is_included_column  			
			//		WHERE SUBSTRING(t4.keys, (1+1+14*32) , 2)!=0 AND CONVERT(tinyint, SUBSTRING(t4.keys, (1+14+14*32) , 1)) & 1 !=1
			//	UNION ALL
			//		SELECT CONVERT(smallint, SUBSTRING(t4.keys, (1+1+15* 32) , 2)) AS colid, CONVERT(tinyint, SUBSTRING(t4.keys, (1+14+15*32) , 1)) & 1 AS is_included_column  
			//		WHERE SUBSTRING(t4.keys, (1+1+15*32) , 2)!=0 AND CONVERT(tinyint, SUBSTRING(t4.keys, (1+14+15*32) , 1)) & 1 !=1
			//) subtable			

			var result = new OfflineDataTable();
			result.Columns.Add(new SimpleDataColumn("id", ColumnType.IntColumn));
			result.Columns.Add(new SimpleDataColumn("indid", ColumnType.ShortColumn));
			result.Columns.Add(new SimpleDataColumn("colid", ColumnType.ShortColumn));
			result.Columns.Add(new SimpleDataColumn("keyno", ColumnType.ShortColumn));
			result.Columns.Add(new SimpleDataColumn("is_descending", ColumnType.IntColumn));

			ITable sysindexes = OfflineDataReaderHelper.GetTable(m_dataSource, "[dbo].[sysindexes]");
			if (sysindexes != null)
			{
				using (ITableDataReader reader = m_dataSource.GetTableReader(sysindexes))
				{
					while (reader.Read())
					{
						int id = ((SqlInt32)reader.CurrentRow[1].GetValue()).Value;
						short indid = ((SqlInt16)reader.CurrentRow[4].GetValue()).Value;
						// Indexes without a keys value produce no rows.
						byte[] bytes = reader.CurrentRow[25].IsNull ? null : OfflineDataReaderHelper.ReadSqlBytes(reader.CurrentRow[25]);
						if (bytes != null)
						{
							short keyno = 1;
							// Key entries in the keys blob start at byte 16 and are 32 bytes
							// apart. keyno counts slots, not emitted rows, so it still advances
							// past a skipped slot. Example: a 80-byte blob gives slots at offsets
							// 16 and 48 with keyno 1 and 2.
							for (int count = 16; count < bytes.Length; count += 32, keyno++)
							{
								// The column id is the first two bytes of the slot, read with the
								// machine byte order of BitConverter.
								short colid = BitConverter.ToInt16(bytes, count);
								byte flag = bytes[count + 14];

								// A zero colid marks an unused slot. A set bit 1 in the flag byte
								// excludes the entry, matching the is_included_column filter in
								// the query above.
								if (colid != 0 && (flag & 1) == 0)
								{
									SimpleDataRow newRow = result.NewRow();
									newRow["id"] = id;
									newRow["indid"] = indid;
									newRow["colid"] = colid;
									newRow["keyno"] = keyno;
									// Bit 4 of the slot flag byte becomes is_descending, stored as
									// 1 or 0 rather than a bit.
									newRow["is_descending"] = (flag & 4) > 0 ? 1 : 0;
									result.Rows.Add(newRow);
								}
							}
						}
					}
				}
			}

			return result;
		}

		#endregion

		#region AddJoin

		/// <summary>
		/// This left-joins one name column onto every source row. A missing match yields an empty
		/// string rather than NULL.
		/// </summary>
		private static Evaluator AddJoinColumn(IEvaluate source, IEvaluate addition, string sourceColumnId, string additionColumnId, string additionColumnName, string addedColumnName)
		{
			//SELECT
			//	t1.*,
			//	CONVERT($2, t2.$3) AS [$1]
			//FROM #x AS t1
			//LEFT OUTER JOIN sysobjects AS t2 ON t1.$4 = CONVERT($5, t2.id)
			var joinColumns = new List<ColumnSelector>();
			joinColumns.Add(new ColumnSelector("t1.*"));
			joinColumns.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, additionColumnName, addedColumnName, string.Empty, ColumnType.StringColumn));

			JoinConfigurator join = new JoinConfigurator(JoinType.Left, sourceColumnId, additionColumnId, "t1", "t2", joinColumns);
			return new JoinEvaluator(source, addition, join);
		}

		/// <summary>
		/// This looks up the sysobjects name whose id equals objectIdColumn and adds it as
		/// columnName.
		/// </summary>
		private Evaluator AddParentName2000(IEvaluate source, string objectIdColumn, string columnName)
		{
			return AddJoinColumn(source, SysObjects, objectIdColumn, "id", "name", columnName);
		}

		#endregion

		#endregion

		#endregion
	}

	#endregion
}
