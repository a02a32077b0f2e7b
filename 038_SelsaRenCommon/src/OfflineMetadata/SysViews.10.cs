/*
 * Builds offline copies of SQL Server catalog views from the raw system base tables of an offline
 * data source. LoadSysObjects2005 gets object rows from ReadSysSchObjsTableForObjects and
 * left-joins them with reference rows selected by ReadSysSingleObjRefsTable and other readers. It
 * then decodes status bits into sys.objects-style columns, and which columns it adds depends on
 * m_dataSource.Version. LoadSysQNames, ReadSysClsObjsTable and ReadSysPrivs each read or filter a
 * single base table on their own. Filters are built as WhereEvaluator objects and joins as chained
 * JoinEvaluator objects, and GetResult turns such a chain into a table.
 */
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Globalization;

namespace SelsaRen.Common.OfflineMetadata
{
	public partial class SysViews<TDataSource> where TDataSource : IOfflineDataSource
	{
		#region Constants


		// All currently supported values for the OType of objects.
		private static readonly string[] objectTypes = new string[]
		{
			"S",   // System Table
			"U",   // User Table
			"V",   // View
			"SQ",  // Service Queue
			"IT",  // Internal Table
			"TA",  // Assembly (CLR) DML Trigger
			"TR",  // SQL DML Trigger
			"P",   // SQL Stored Procedure
			"PC",  // Assembly (CLR) Stored Procedure

			"FN",  // SQL Scalar function
			"FS",  // Assembly (CLR) Scalar function
			"FT",  // Assembly (CLR) Table-valued function
			"TF",  // SQL Table-valued function
			"IF",   // SQL Inline Table-valued function
			
			"SN",  // Synonym
		};
		#endregion


		#region SysViewMethods
		/// <summary>
		/// Produces a sys.objects-shaped table with one row per kept object and a positive id. When
		/// sysschobjs cannot be found it returns an empty table that has no columns at all, not
		/// just no rows.
		/// </summary>
		private OfflineDataTable LoadSysObjects2005()
		{
			OfflineDataTable ret = new OfflineDataTable();

			OfflineDataTable sysschobjs = ReadSysSchObjsTableForObjects();
			// Class 97 reference rows with both sub-ids 0 supply the owner. Because the join below
			// is a left join, every object row survives, and an object with no such reference gets
			// a DBNull principal_id.
			Evaluator singleRefs = ReadSysSingleObjRefsTable(97, 0, 0);
			if (sysschobjs != null && singleRefs != null)
			{
				var joinSingleToSchobjs = new JoinEvaluator(
					sysschobjs, singleRefs,
					new JoinConfigurator(JoinType.Left, "id", "depid", "t1", "t2",
						new ColumnSelector("t1.*"),
						new ColumnSelector("t2.indepid", "principal_id")
					)
				);

				// Each join wraps the previous evaluator and selects "t1.*", so every column
				// gathered so far is carried forward and the next join can key on it.
				if (m_dataSource.Version >= SqlServerVersion.Sql2016)
				{
					// An object that is the independent side of a class 112 reference is treated
					// as the current temporal table, and the dependent id of that reference
					// (ctdepid) becomes its history_table_id.
					joinSingleToSchobjs = new JoinEvaluator(
					joinSingleToSchobjs, ReadSysSingleObjRefsTable(112, 0, 0),
						new JoinConfigurator(JoinType.Left, "id", "indepid", "t1", "ct",
							new ColumnSelector("t1.*"),
							new ColumnSelector("ct.indepid", "ctindepid"),
							new ColumnSelector("ct.depid", "ctdepid")
						)
					);

					// The same class 112 references are matched the other way round here: an
					// object on the dependent side shows up with a non-null htdepid and is later
					// marked as a history table.
					joinSingleToSchobjs = new JoinEvaluator(
						joinSingleToSchobjs, ReadSysSingleObjRefsTable(112, 0, 0),
						new JoinConfigurator(JoinType.Left, "id", "depid", "t1", "ht",
							new ColumnSelector("t1.*"),
							new ColumnSelector("ht.depid", "htdepid")
						)
					);

					// This join must stay ahead of the two below, because they key on mrdepid,
					// which only exists once this join has run.
					joinSingleToSchobjs = new JoinEvaluator(
						joinSingleToSchobjs, ReadSysMultiObjRefs2005(27),
						new JoinConfigurator(JoinType.Left, "id", "depid", "t1", "mr",
							new ColumnSelector("t1.*"),
							new ColumnSelector("mr.depid", "mrdepid")
						)
					);

					// val1 carries the retention flags decoded in the row loop. Where no value row
					// matches, val1 is DBNull and the row loop takes the "archive disabled"
					// branch.
					joinSingleToSchobjs = new JoinEvaluator(
						joinSingleToSchobjs, ReadSysObjValuesStringDefinition2005(116, 2),
						new JoinConfigurator(JoinType.Left, "mrdepid", "object_id", "t1", "v1",
							new ColumnSelector("t1.*"),
							new ColumnSelector("v1.value", "val1"),
							new ColumnSelector("v1.definition", "def1")
						)
					);

					joinSingleToSchobjs = new JoinEvaluator(
						joinSingleToSchobjs, ReadSysObjValuesStringDefinition2005(117, 0),
						new JoinConfigurator(JoinType.Left, "mrdepid", "object_id", "t1", "v2",
							new ColumnSelector("t1.*"),
							new ColumnSelector("v2.definition", "val2")
						)
					);
				}

				// Runs the whole chain of joins and produces the joined table.
				var join = joinSingleToSchobjs.GetResult();

				if (join != null)
				{
					// Declares the output schema; the row loop fills these columns by name, so a
					// name changed here must also change there.
					ret.Columns.Add(new SimpleDataColumn("name", ColumnType.StringColumn));
					ret.Columns.Add(new SimpleDataColumn("object_id", ColumnType.IntColumn));
					ret.Columns.Add(new SimpleDataColumn("principal_id", ColumnType.IntColumn));
					ret.Columns.Add(new SimpleDataColumn("schema_id", ColumnType.IntColumn));
					ret.Columns.Add(new SimpleDataColumn("parent_object_id", ColumnType.IntColumn));
					ret.Columns.Add(new SimpleDataColumn("type", ColumnType.StringColumn));
					ret.Columns.Add(new SimpleDataColumn("create_date", ColumnType.DateTimeColumn));
					ret.Columns.Add(new SimpleDataColumn("modify_date", ColumnType.DateTimeColumn));
					ret.Columns.Add(new SimpleDataColumn("is_published", ColumnType.BoolColumn));
					ret.Columns.Add(new SimpleDataColumn("is_schema_published", ColumnType.BoolColumn));
					ret.Columns.Add(new SimpleDataColumn("is_system_object", ColumnType.IntColumn));
					ret.Columns.Add(new SimpleDataColumn("is_ansi_nulls_on", ColumnType.IntColumn));
					ret.Columns.Add(new SimpleDataColumn("is_quoted_identifiers_on", ColumnType.IntColumn));
					ret.Columns.Add(new SimpleDataColumn("is_trigger_disabled", ColumnType.IntColumn));
					ret.Columns.Add(new SimpleDataColumn("status", ColumnType.IntColumn));
					ret.Columns.Add(new SimpleDataColumn("intprop", ColumnType.IntColumn));

					if (m_dataSource.Version >= SqlServerVersion.Sql2012)
					{
						ret.Columns.Add(new SimpleDataColumn("status2", ColumnType.IntColumn));
					}
					if (m_dataSource.Version >= SqlServerVersion.Sql2012)
					{
						ret.Columns.Add(new SimpleDataColumn("temporal_type", ColumnType.ByteColumn));
						ret.Columns.Add(new SimpleDataColumn("temporal_type_desc", ColumnType.StringColumn));
						ret.Columns.Add(new SimpleDataColumn("history_table_id", ColumnType.IntColumn));
						ret.Columns.Add(new SimpleDataColumn("migration_direction", ColumnType.ByteColumn));
						ret.Columns.Add(new SimpleDataColumn("filter_predicate", ColumnType.StringColumn));
						ret.Columns.Add(new SimpleDataColumn("is_migration_paused", ColumnType.BoolColumn));
						ret.Columns.Add(new SimpleDataColumn("is_remote_data_archive_enabled", ColumnType.BoolColumn));
					}
					if (m_dataSource.Version >= SqlServerVersion.Sql2017)
					{
						ret.Columns.Add(new SimpleDataColumn("is_node", ColumnType.BoolColumn));
						ret.Columns.Add(new SimpleDataColumn("is_edge", ColumnType.BoolColumn));
					}

					// Maps each joined row onto the output schema, turning raw status words and
					// reference matches into flag and enum columns.
					foreach (SimpleDataRow row in join.Rows)
					{
						SimpleDataRow newRow = ret.NewRow();

						string type = row["type"] as string;
						// The status word is read once and tested against several bits. For
						// example, status 0x40001 gives is_system_object 1 and is_ansi_nulls_on 1
						// (when the type is not "IT").
						int status = (int)OfflineDataReaderHelper.GetValue(row["status"], ColumnType.IntColumn);

						newRow["name"] = row["name"] as string;
						int id = (int)OfflineDataReaderHelper.GetValue(row["id"], ColumnType.IntColumn);
						newRow["object_id"] = id;
						newRow["principal_id"] = row["principal_id"];
						newRow["schema_id"] = (int)OfflineDataReaderHelper.GetValue(row["nsid"], ColumnType.IntColumn);
						newRow["parent_object_id"] = (int)OfflineDataReaderHelper.GetValue(row["pid"], ColumnType.IntColumn);
						newRow["type"] = type;
						newRow["create_date"] = (DateTime)OfflineDataReaderHelper.GetValue(row["created"], ColumnType.DateTimeColumn);
						newRow["modify_date"] = (DateTime)OfflineDataReaderHelper.GetValue(row["modified"], ColumnType.DateTimeColumn);

						newRow["is_published"] = false;
						newRow["is_schema_published"] = false;
						newRow["is_system_object"] = ((status & 0x1) > 0) ? 1 : 0;

						// Internal tables always report both SET options as 0, whatever their
						// status bits hold.
						if (type == "IT")
						{
							newRow["is_ansi_nulls_on"] = 0;
							newRow["is_quoted_identifiers_on"] = 0;
						}
						else
						{
							newRow["is_ansi_nulls_on"] = ((status & 0x40000) > 0) ? 1 : 0;
							newRow["is_quoted_identifiers_on"] = ((status & 0x80000) > 0) ? 1 : 0;
						}

						// Bit 0x100 is read as "disabled" only for the two trigger types; every
						// other type reports 0, even if that bit is set.
						if (type == "TR" || type == "TA")
						{
							newRow["is_trigger_disabled"] = ((status & 0x100) > 0) ? 1 : 0;
						}
						else
						{
							newRow["is_trigger_disabled"] = 0;
						}

						newRow["status"] = status;
						newRow["intprop"] = row["intprop"];

						if (m_dataSource.Version >= SqlServerVersion.Sql2012)
						{
							newRow["status2"] = row["status2"];
						}

						// The order of the checks gives precedence: a non-null ctindepid wins, so
						// an object that matches both the ct and ht joins becomes
						// SystemVersionedTemporalTable.
						if (m_dataSource.Version >= SqlServerVersion.Sql2016)
						{
							object ctIndepId = row["ctindepid"];
							object htDepId = row["htdepid"];
							object ctDepId = row["ctdepid"];
							if (ctIndepId != DBNull.Value)
							{
								newRow["temporal_type"] = (byte)TableTemporalType.SystemVersionedTemporalTable;
							}
							else if (htDepId != DBNull.Value)
							{
								newRow["temporal_type"] = (byte)TableTemporalType.HistoryTable;
							}
							else
							{
								newRow["temporal_type"] = (byte)TableTemporalType.None;
							}

							newRow["temporal_type_desc"] = string.Empty;
							newRow["history_table_id"] = ctDepId;

							// Get retention predicate info
							if (row["val1"] != DBNull.Value)
							{
								// Example: propVal 3 has bit 0x2 set, giving Outbound, and bit 0x1
								// set, giving is_migration_paused false. propVal 0 gives Inbound
								// and paused true.
								long propVal = (long)row["val1"];
								newRow["migration_direction"] = ((propVal & 0x2) == 0)
									? (byte)RetentionPredicateMigrationDirection.Inbound
									: (byte)RetentionPredicateMigrationDirection.Outbound;
								newRow["filter_predicate"] = row["val2"] as string;
								newRow["is_migration_paused"] = ((propVal & 0x1) == 0);
								newRow["is_remote_data_archive_enabled"] = true;
							}
							else
							{
								newRow["is_remote_data_archive_enabled"] = false;
							}
						}

						if (m_dataSource.Version >= SqlServerVersion.Sql2017)
						{
							// Node and edge flags come from status2. For example, 0x300 sets both,
							// and 0x100 alone gives is_node true and is_edge false.
							int status2 = (int)row["status2"];
							newRow["is_node"] = ((status2 & 0x100) != 0);
							newRow["is_edge"] = ((status2 & 0x200) != 0);
						}

						// Rows with an id of zero or less are built but never added, so they do
						// not appear in the result.
						if (id > 0)
						{
							ret.Rows.Add(newRow);
						}
					}
				}

				// Sort the results according to the [object_id]
				ret = new OrderByEvaluator(
					ret,
					new OrderByConfigurator(new[] {
						new OrderByExpression(true, "object_id")
					})
				).GetResult();
			}

			// On the path where the joins ran, the returned table is the sorted copy made by
			// OrderByEvaluator, not the table filled in the loop.
			return ret;
		}


		/// <summary>
		/// Reads sysschobjs and keeps only rows whose type appears in objectTypes. Trigger rows are
		/// also dropped when their status is 0. Returns null when the table is not found, which
		/// makes LoadSysObjects2005 skip its joins.
		/// </summary>
		private OfflineDataTable ReadSysSchObjsTableForObjects()
		{
			ITable table = OfflineDataReaderHelper.GetTable(m_dataSource, "[sys].[sysschobjs]");
			
			if (table != null)
			{
				OfflineDataTable ret = new OfflineDataTable();

				// The output columns are converted from the source columns in the same order, so
				// the positional copy below puts each field into the column with the same index.
				ret.Columns.AddRange(OfflineDataReaderHelper.ConvertColumns(table.Columns));

				using (ITableDataReader reader = m_dataSource.GetTableReader(table))
				{
					while (reader.Read())
					{
						IRow row = reader.CurrentRow;
						// Type and status are read by position (ordinals 6 and 7), not by name.
						string objectType = ((SqlString)row[6].GetValue()).Value;
						int status = (int)OfflineDataReaderHelper.GetValue(row[7].GetValue(), ColumnType.IntColumn);

						if (System.Array.IndexOf<string>(objectTypes, objectType) >= 0)
						{
							// Example: type "P" with status 0 is kept, while type "TR" or "TA"
							// with status 0 is dropped. Any trigger with a non-zero status is
							// kept.
							if (status != 0 || (objectType != "TA" && objectType != "TR"))
							{
								SimpleDataRow newRow = ret.NewRow();
								int index = 0;
								foreach (IField field in row)
								{
									newRow[index] = OfflineDataReaderHelper.GetValue(field);
									++index;
								}

								ret.Rows.Add(newRow);
							}
						}
					}
				}

				return ret;
			}

			return null;
		}

		/// <summary>
		/// Builds the filter class == classFilter, adding indepsubid and depsubid equality terms
		/// joined with And. Passing -1 for either sub-id drops that term, so (97, 0, 0) tests all
		/// three columns and (97, -1, -1) tests only class.
		/// </summary>
		private Evaluator ReadSysSingleObjRefsTable(int classFilter, int validIndepsubid, int validDepsubid)
		{
			// the query also has to filter out invalid rows
			OfflineDataTable dt = this.SysSingleObjRefs2005;

			Predicate whereClause = new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("class"),
				new ConstExpression(classFilter));

			if (validIndepsubid != -1)
			{
				whereClause = new LogicalBinaryOperator(
					LogicalOperation.And,
					whereClause,
					new ComparisonPredicate(
						ComparisonOperator.Equals,
						new ColumnExpression("indepsubid"),
						new ConstExpression(validIndepsubid)
					)
				);
			}

			if (validDepsubid != -1)
			{
				whereClause = new LogicalBinaryOperator(
					LogicalOperation.And,
					whereClause,
					new ComparisonPredicate(
						ComparisonOperator.Equals,
						new ColumnExpression("depsubid"),
						new ConstExpression(validDepsubid)
					)
				);
			}

			// Returns an Evaluator rather than a table, so the result can be passed straight into
			// a JoinEvaluator. Each call builds a new evaluator, which lets LoadSysObjects2005 use
			// class 112 twice in separate joins.
			return new WhereEvaluator(dt, whereClause);
		}

		/// <summary>
		/// Produces a qid/nid/name table from sysqnames. When that table is missing, the result
		/// keeps its three columns but has no rows, unlike ReadSysSchObjsTableForObjects, which
		/// returns null.
		/// </summary>
		private OfflineDataTable LoadSysQNames()
		{
			OfflineDataTable ret = new OfflineDataTable();

			ret.Columns.Add(new SimpleDataColumn("qid", ColumnType.IntColumn));
			ret.Columns.Add(new SimpleDataColumn("nid", ColumnType.IntColumn));
			ret.Columns.Add(new SimpleDataColumn("name", ColumnType.StringColumn));

			ITable table =
				OfflineDataReaderHelper.GetTable(m_dataSource, "[sys].[sysqnames]");

			if (table != null)
			{
				using (ITableDataReader reader = m_dataSource.GetTableReader(table))
				{
					while (reader.Read())
					{
						SimpleDataRow row = ret.NewRow();
						ret.Rows.Add(row);
						foreach (IField field in reader.CurrentRow)
						{
							// Only column ids 1, 3 and 4 are copied. Fields with any other id are
							// ignored, and a column whose field never appears in a row is left
							// unset.
							switch (field.ColumnId)
							{
								case 1:
									row["qid"] = ((SqlInt32)field.GetValue()).Value;
									break;

								case 3:
									row["nid"] = ((SqlInt32)field.GetValue()).Value;
									break;

								case 4:
									row["name"] = OfflineDataReaderHelper.GetValue(field);
									break;
							}
						}
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Selects the rows of the instance's SysClsObjs table whose class equals classFilter,
		/// returned as an Evaluator for further composition.
		/// </summary>
		private Evaluator ReadSysClsObjsTable(int classFilter)
		{
			return new WhereEvaluator(
				this.SysClsObjs,
				new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("class"),
				new ConstExpression(classFilter))
			);
		}

		/// <summary>
		/// Reads sysprivs into a permission table and adds a readable permission_name for each
		/// known type code. A row is kept unless both its state equals invalidState and its subid
		/// equals invalidSubId, and its class must also be strictly below upperClass.
		/// </summary>
		private OfflineDataTable ReadSysPrivs(string invalidState, int invalidSubId, int upperClass)
		{
			// Every key is four characters long, so two-letter codes are stored padded with two
			// trailing spaces. Incoming two-letter types are padded the same way before the
			// lookup.
			Dictionary<string, string> registeredPrivs = new Dictionary<string, string>();
			registeredPrivs["AL  "] = "ALTER";
			registeredPrivs["ALAK"] = "ALTER ANY ASYMMETRIC KEY";
			registeredPrivs["ALAR"] = "ALTER ANY APPLICATION ROLE";
			registeredPrivs["ALAS"] = "ALTER ANY ASSEMBLY";
			registeredPrivs["ALCF"] = "ALTER ANY CERTIFICATE";
			registeredPrivs["ALDA"] = "ALTER ANY DATABASE AUDIT";
			registeredPrivs["ALDS"] = "ALTER ANY DATASPACE";
			registeredPrivs["ALED"] = "ALTER ANY DATABASE EVENT NOTIFICATION";
			registeredPrivs["ALFT"] = "ALTER ANY FULLTEXT CATALOG";
			registeredPrivs["ALMT"] = "ALTER ANY MESSAGE TYPE";
			registeredPrivs["ALRL"] = "ALTER ANY ROLE";
			registeredPrivs["ALRT"] = "ALTER ANY ROUTE";
			registeredPrivs["ALSB"] = "ALTER ANY REMOTE SERVICE BINDING";
			registeredPrivs["ALSC"] = "ALTER ANY CONTRACT";
			registeredPrivs["ALSK"] = "ALTER ANY SYMMETRIC KEY";
			registeredPrivs["ALSM"] = "ALTER ANY SCHEMA";
			registeredPrivs["ALSV"] = "ALTER ANY SERVICE";
			registeredPrivs["ALTG"] = "ALTER ANY DATABASE DDL TRIGGER";
			registeredPrivs["ALUS"] = "ALTER ANY USER";
			registeredPrivs["AUTH"] = "AUTHENTICATE";
			registeredPrivs["BADB"] = "BACKUP DATABASE";
			registeredPrivs["BALO"] = "BACKUP LOG";
			registeredPrivs["CL  "] = "CONTROL";
			registeredPrivs["CO  "] = "CONNECT";
			registeredPrivs["CORP"] = "CONNECT REPLICATION";
			registeredPrivs["CP  "] = "CHECKPOINT";
			registeredPrivs["CRAG"] = "CREATE AGGREGATE";
			registeredPrivs["CRAK"] = "CREATE ASYMMETRIC KEY";
			registeredPrivs["CRAS"] = "CREATE ASSEMBLY";
			registeredPrivs["CRCF"] = "CREATE CERTIFICATE";
			registeredPrivs["CRDB"] = "CREATE DATABASE";
			registeredPrivs["CRDF"] = "CREATE DEFAULT";
			registeredPrivs["CRED"] = "CREATE DATABASE DDL EVENT NOTIFICATION";
			registeredPrivs["CRFN"] = "CREATE FUNCTION";
			registeredPrivs["CRFT"] = "CREATE FULLTEXT CATALOG";
			registeredPrivs["CRMT"] = "CREATE MESSAGE TYPE";
			registeredPrivs["CRPR"] = "CREATE PROCEDURE";
			registeredPrivs["CRQU"] = "CREATE QUEUE";
			registeredPrivs["CRRL"] = "CREATE ROLE";
			registeredPrivs["CRRT"] = "CREATE ROUTE";
			registeredPrivs["CRRU"] = "CREATE RULE";
			registeredPrivs["CRSB"] = "CREATE REMOTE SERVICE BINDING";
			registeredPrivs["CRSC"] = "CREATE CONTRACT";
			registeredPrivs["CRSK"] = "CREATE SYMMETRIC KEY";
			registeredPrivs["CRSM"] = "CREATE SCHEMA";
			registeredPrivs["CRSN"] = "CREATE SYNONYM";
			registeredPrivs["CRSO"] = "CREATE SEQUENCE";
			registeredPrivs["CRSV"] = "CREATE SERVICE";
			registeredPrivs["CRTB"] = "CREATE TABLE";
			registeredPrivs["CRTY"] = "CREATE TYPE";
			registeredPrivs["CRVW"] = "CREATE VIEW";
			registeredPrivs["CRXS"] = "CREATE XML SCHEMA COLLECTION";
			registeredPrivs["DL  "] = "DELETE";
			registeredPrivs["EX  "] = "EXECUTE";
			registeredPrivs["IM  "] = "IMPERSONATE";
			registeredPrivs["IN  "] = "INSERT";
			registeredPrivs["RC  "] = "RECEIVE";
			registeredPrivs["RF  "] = "REFERENCES";
			registeredPrivs["SL  "] = "SELECT";
			registeredPrivs["SN  "] = "SEND";
			registeredPrivs["SPLN"] = "SHOWPLAN";
			registeredPrivs["SUQN"] = "SUBSCRIBE QUERY NOTIFICATIONS";
			registeredPrivs["TO  "] = "TAKE OWNERSHIP";
			registeredPrivs["UP  "] = "UPDATE";
			registeredPrivs["VW  "] = "VIEW DEFINITION";
			registeredPrivs["VWCT"] = "VIEW CHANGE TRACKING";
			registeredPrivs["VWDS"] = "VIEW DATABASE STATE";

			OfflineDataTable ret = new OfflineDataTable();
			ret.Columns.Add(new SimpleDataColumn("class", ColumnType.ByteColumn));
			ret.Columns.Add(new SimpleDataColumn("id", ColumnType.IntColumn));
			ret.Columns.Add(new SimpleDataColumn("subid", ColumnType.IntColumn));
			ret.Columns.Add(new SimpleDataColumn("grantee", ColumnType.IntColumn));
			ret.Columns.Add(new SimpleDataColumn("grantor", ColumnType.IntColumn));
			ret.Columns.Add(new SimpleDataColumn("type", ColumnType.StringColumn));
			ret.Columns.Add(new SimpleDataColumn("state", ColumnType.StringColumn));
			ret.Columns.Add(new SimpleDataColumn("permission_name", ColumnType.StringColumn));

			ITable table = OfflineDataReaderHelper.GetTable(m_dataSource, "[sys].[sysprivs]");
			if (table != null)
			{
				using (ITableDataReader reader = m_dataSource.GetTableReader(table))
				{
					while (reader.Read())
					{
						SimpleDataRow newRow = ret.NewRow();
						foreach (IField field in reader.CurrentRow)
						{
							switch (field.ColumnId)
							{
								case 1:
									newRow["class"] = ((SqlByte)field.GetValue()).Value;
									break;

								case 2:
									newRow["id"] = ((SqlInt32)field.GetValue()).Value;
									break;

								case 3:
									newRow["subid"] = ((SqlInt32)field.GetValue()).Value;
									break;

								case 4:
									newRow["grantee"] = ((SqlInt32)field.GetValue()).Value;
									break;

								case 5:
									newRow["grantor"] = ((SqlInt32)field.GetValue()).Value;
									break;

								case 6:
									if (field.IsNull)
									{
										newRow["type"] = DBNull.Value;
										newRow["permission_name"] = DBNull.Value;
									}
									else
									{
										string type = ((SqlString)field.GetValue()).Value;
										// Example: "SL" becomes "SL  " and maps to SELECT, while
										// "CRTB" is looked up unchanged. A code missing from the
										// dictionary gets a DBNull permission_name.
										if (type.Length == 2)
										{
											type = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}  ", type);
										}

										newRow["type"] = type;
										if (registeredPrivs.ContainsKey(type))
										{
											newRow["permission_name"] = registeredPrivs[type];
										}
										else
										{
											newRow["permission_name"] = DBNull.Value;
										}
									}

									break;

								case 7:
									newRow["state"] = field.IsNull ? DBNull.Value : (object)((SqlString)field.GetValue()).Value;
									break;
							}
						}

						// Example: with invalidState "G" and invalidSubId 0, a row with state "G"
						// and subid 0 is dropped, but state "G" with subid 3 is kept if its class
						// passes the next test.
						if ((string)newRow["state"] != invalidState ||
							(int)newRow["subid"] != invalidSubId)
						{
							// The bound is exclusive: with upperClass 4, a row of class 3 is kept
							// and a row of class 4 is dropped.
							if ((byte)newRow["class"] < upperClass)
							{
								ret.Rows.Add(newRow);
							}
						}
					}
				}
			}

			return ret;
		}
		#endregion
	}
}
