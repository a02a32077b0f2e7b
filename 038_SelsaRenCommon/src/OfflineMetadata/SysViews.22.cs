/*
 * Builds offline metadata tables for triggers, message types, partition functions and their
 * parameters, and check and default constraints from the 2005-layout system tables. Most loaders
 * chain evaluators: a select or where over a source table, then joins that pull names from related
 * tables, then GetResult to produce an OfflineDataTable. The trigger loader also folds its
 * one-row-per-event join output into one row per trigger, with flags for each event. The partition
 * parameter loader reads a raw table field by field through m_dataSource's reader. Source tables
 * such as SysTriggers2005, SysObjects and SysTypes are members of the shared partial class.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Globalization;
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
	public partial class SysViews<TDataSource> where TDataSource : IOfflineDataSource
	{
		/// <summary>
		/// Returns one row per trigger and parent, with insert, update and delete flags and first
		/// or last flags taken from its event rows, selected down to fifteen columns and ordered by
		/// trigger_id.
		/// </summary>
		private OfflineDataTable LoadTriggers2005()
		{
			List<ColumnSelector> columns = new List<ColumnSelector>();
			columns.Add(new ColumnSelector("t.object_id", "trigger_id"));
			columns.Add(new ColumnSelector("t.parent_id", "parent_id"));
			columns.Add(new ColumnSelector("t.parent_class", "parent_class"));
			// is_disabled comes from the left (trigger) side and is converted to int, so the later
			// assignment of 0 for non-object parents matches the column type.
			columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new ConvertExpression(ColumnType.IntColumn, new ColumnExpression("is_disabled"))), "is_disabled", ColumnType.IntColumn));
			columns.Add(new ColumnSelector("t.is_instead_of_trigger", "is_instead_of_trigger"));
			columns.Add(new ColumnSelector("e.event_type", "type"));
			columns.Add(new ColumnSelector("e.is_first", "is_first"));
			columns.Add(new ColumnSelector("e.is_last", "is_last"));
			// These columns start as constants so every joined row carries them:
			// parent_qualified_name starts as DATABASE and every flag starts at 0. The fold loop
			// below only overwrites them.
			columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new ConstExpression("DATABASE")), "parent_qualified_name", ColumnType.StringColumn));
			columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new ConstExpression(0)), "is_insert_trigger", ColumnType.IntColumn));
			columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new ConstExpression(0)), "is_update_trigger", ColumnType.IntColumn));
			columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new ConstExpression(0)), "is_delete_trigger", ColumnType.IntColumn));
			columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new ConstExpression(0)), "is_first_insert", ColumnType.IntColumn));
			columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new ConstExpression(0)), "is_first_update", ColumnType.IntColumn));
			columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new ConstExpression(0)), "is_first_delete", ColumnType.IntColumn));
			columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new ConstExpression(0)), "is_last_insert", ColumnType.IntColumn));
			columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new ConstExpression(0)), "is_last_update", ColumnType.IntColumn));
			columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new ConstExpression(0)), "is_last_delete", ColumnType.IntColumn));
			columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new ConstExpression(0)), "is_not_for_replication", ColumnType.IntColumn));
			// A left join keyed on object_id = trigger_id gives one row per trigger event, and
			// keeps a trigger that has no event rows.
			JoinEvaluator Triggers = new JoinEvaluator(SysTriggers2005, TriggerEvents, new JoinConfigurator(JoinType.Left, "object_id", "trigger_id", "t", "e", columns));
			columns = new List<ColumnSelector>();
			columns.Add(new ColumnSelector("t.*"));
			columns.Add(new ColumnSelector("o.name", "object_name"));
			columns.Add(new ColumnSelector("o.schema_id", "schema_id"));
			// Left joins so a trigger whose parent has no match in SysObjects or SysSchemas2005
			// still appears, with null names.
			JoinEvaluator TriggersAndObjects = new JoinEvaluator(Triggers, SysObjects, new JoinConfigurator(JoinType.Left, "parent_id", "object_id", "t", "o", columns));
			columns = new List<ColumnSelector>();
			columns.Add(new ColumnSelector("t.*"));
			columns.Add(new ColumnSelector("s.name", "schema_name"));
			OfflineDataTable triggers = new JoinEvaluator(TriggersAndObjects, SysSchemas2005, new JoinConfigurator(JoinType.Left, "schema_id", "schema_id", "t", "s", columns)).GetResult();
			OfflineDataTable result = new OfflineDataTable();
			result.Columns.AddRange(triggers.Columns);
			SimpleDataRow previousRow = null;
			SimpleDataRow triggerRow = null;
			// Folds consecutive rows with the same trigger_id and parent_id into the first such
			// row, which is the one added to result. Rows of one trigger must be adjacent in the
			// join output, or the trigger produces more than one result row.
			foreach (SimpleDataRow row in triggers.Rows)
			{
				if ((previousRow == null) || !object.Equals(previousRow["trigger_id"], row["trigger_id"]) || !object.Equals(previousRow["parent_id"], row["parent_id"]))
				{
					// triggerRow is the joined row object itself, added to result below, so flags
					// set by later event rows of the same trigger update the row already in
					// result.
					triggerRow = row;

					// Only parent_class 1 gets a schema-qualified name. For schema dbo and object
					// Orders, each part is quoted with square brackets and the two are joined by a
					// dot. Any other class keeps the DATABASE constant and has is_disabled forced
					// to 0.
					if ((byte)triggerRow["parent_class"] == (byte)1)
					{
						triggerRow["parent_qualified_name"] = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", 
							StringHelper.QuoteString(triggerRow["schema_name"] as string, StringHelper.QuoteType.SquareBracket), 
							StringHelper.QuoteString(triggerRow["object_name"] as string, StringHelper.QuoteType.SquareBracket));
					}
					else
					{
						triggerRow["is_disabled"] = 0;
					}

					result.Rows.Add(triggerRow);
				}

				// Each event row, including the first one of a trigger, sets flags on the current
				// triggerRow. For example, trigger 100 with event rows of type 1 (is_first true)
				// and type 2 ends up with is_insert_trigger, is_first_insert and is_update_trigger
				// set to 1. Other type values set no flag.
				int type = (int)row["type"];
				bool isFirst = (bool)row["is_first"];
				bool isLast = (bool)row["is_last"];
				switch (type)
				{
					case 1:
						triggerRow["is_insert_trigger"] = 1;
						if (isFirst)
						{
							triggerRow["is_first_insert"] = 1;
						}
						if (isLast)
						{
							triggerRow["is_last_insert"] = 1;
						}
						break;
					case 2:
						triggerRow["is_update_trigger"] = 1;
						if (isFirst)
						{
							triggerRow["is_first_update"] = 1;
						}
						if (isLast)
						{
							triggerRow["is_last_update"] = 1;
						}
						break;
					case 3:
						triggerRow["is_delete_trigger"] = 1;
						if (isFirst)
						{
							triggerRow["is_first_delete"] = 1;
						}
						if (isLast)
						{
							triggerRow["is_last_delete"] = 1;
						}
						break;
				}
				previousRow = row;
			}

			// The projection drops the helper columns type, is_first, is_last, parent_class,
			// object_name, schema_id and schema_name, which were only needed for folding and
			// naming.
			ColumnSelector[] columnsToSelect = new ColumnSelector[] { new ColumnSelector("trigger_id"), new ColumnSelector("parent_id"), 
																			new ColumnSelector("is_insert_trigger"), new ColumnSelector("is_update_trigger"), new ColumnSelector("is_delete_trigger"),
																			new ColumnSelector("is_disabled"), new ColumnSelector("is_instead_of_trigger"), new ColumnSelector("parent_qualified_name"),
																			new ColumnSelector("is_first_delete"), new ColumnSelector("is_first_insert"), new ColumnSelector("is_first_update"), 
																			new ColumnSelector("is_last_delete"), new ColumnSelector("is_last_insert"), new ColumnSelector("is_last_update"), 
																			new ColumnSelector("is_not_for_replication") };
			return new OrderByEvaluator(new SelectEvaluator(result, columnsToSelect), new OrderByConfigurator(new OrderByExpression[] { new OrderByExpression(true, "trigger_id") })).GetResult();
		}
		/// <summary>
		/// Projects message types and replaces a null principal_id with -1 and a null
		/// xml_collection_id with 0. Rows without a principal or collection therefore carry those
		/// values, not null, into the two name lookups that follow.
		/// </summary>
		private OfflineDataTable LoadMessageTypes2005()
		{
			List<ColumnSelector> columns = new List<ColumnSelector>();
			columns.Add(new ColumnSelector("message_type_id"));
			columns.Add(new ColumnSelector("name", "message_type_name"));
			columns.Add(IsNullExpression.CreateColumnSelector("principal_id", -1, ColumnType.IntColumn));
			columns.Add(new ColumnSelector("validation"));
			columns.Add(IsNullExpression.CreateColumnSelector("xml_collection_id", 0, ColumnType.IntColumn));

			Evaluator messageTypes = new SelectEvaluator(SysMessageTypes2005, columns);
			// Each helper wraps the previous evaluator, so the principal name columns are added
			// first. The XML schema collection schema and name are then added by matching
			// xml_collection_id against SysXmlSchemaCollections2005.
			messageTypes = AddPrincipalName2005(messageTypes, "principal_id", "principal_name");
			messageTypes = AddParentNameAndSchema2005(messageTypes, SysXmlSchemaCollections2005, "xml_collection_id", "xml_collection_id", "xml_collection_schema_name", "xml_collection_name", true);

			return messageTypes.GetResult();
		}
		/// <summary>
		/// Keeps only SysClsObjs rows whose class equals 30 and renames their columns to the
		/// partition function shape.
		/// </summary>
		private OfflineDataTable LoadSysPartitionFunction2005()
		{
			const int PARTITION_FUNCTION_CLASS = 30;

			IEvaluate waitFor = new WhereEvaluator(SysClsObjs, new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("class"), new ConstExpression(PARTITION_FUNCTION_CLASS)));

			List<ColumnSelector> columns = new List<ColumnSelector>();
			columns.Add(new ColumnSelector("name"));
			columns.Add(new ColumnSelector("id", "function_id"));
			columns.Add(new ColumnSelector("type"));
			columns.Add(new ColumnSelector("intprop", "fanout"));
			// boundary_value_on_right is bit 0 of status as a bool. For example, status 5 gives 5
			// & 1 = 1, which is true, and status 4 gives 0, which is false.
			columns.Add(new ColumnSelector(new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(1), ColumnType.BoolColumn), "boundary_value_on_right", ColumnType.BoolColumn));
			columns.Add(new ColumnSelector("created", "create_date"));
			columns.Add(new ColumnSelector("modified", "modify_date"));
			SelectEvaluator select = new SelectEvaluator(waitFor, columns);
			return select.GetResult();
		}
		/// <summary>
		/// Builds sys.partition_parameters directly from the raw systypedsubobjs table. If that
		/// table is not found, it returns the empty table with its columns already defined.
		/// </summary>
		private OfflineDataTable LoadSysPartitionParameters2005()
		{
			OfflineDataTable dataTable = new OfflineDataTable();
			dataTable.Name = "sys.partition_parameters";
			dataTable.Columns.Add(new SimpleDataColumn("function_id", ColumnType.IntColumn));
			dataTable.Columns.Add(new SimpleDataColumn("parameter_id", ColumnType.IntColumn));
			dataTable.Columns.Add(new SimpleDataColumn("system_type_id", ColumnType.ByteColumn));
			dataTable.Columns.Add(new SimpleDataColumn("max_length", ColumnType.ShortColumn));
			dataTable.Columns.Add(new SimpleDataColumn("precision", ColumnType.ByteColumn));
			dataTable.Columns.Add(new SimpleDataColumn("scale", ColumnType.ByteColumn));
			dataTable.Columns.Add(new SimpleDataColumn("collation_name", ColumnType.StringColumn));

            ITable sysTypedSubObjs = OfflineDataReaderHelper.GetTable(m_dataSource, "[sys].[systypedsubobjs]");
		
			if (sysTypedSubObjs != null)
			{
				TDataSource dataSource = m_dataSource;
				// The using block disposes the reader even if a field cast throws partway through
				// a row.
				using (ITableDataReader reader = dataSource.GetTableReader(sysTypedSubObjs))
				{
					while (reader.Read())
					{
						SimpleDataRow dataRow = dataTable.NewRow();
						// A row is kept unless column 1 is present and differs from 30, the same
						// value as the class filter in the partition function loader. If column 1
						// is absent, the row passes.
						bool pass = true;

						foreach (IField field in reader.CurrentRow)
						{
							// Fields are matched by ColumnId, not by name. Column ids not listed
							// are ignored, and columns never set keep whatever value NewRow gives
							// them.
							switch (field.ColumnId)
							{
								case 1:
									pass = ((SqlByte)field.GetValue()).Value == 30;
									break;
								case 2:
									dataRow["function_id"] = ((SqlInt32)field.GetValue()).Value;
									break;
								case 3:
									dataRow["parameter_id"] = ((SqlInt32)field.GetValue()).Value;
									break;
								case 5:
									dataRow["system_type_id"] = ((SqlByte)field.GetValue()).Value;
									break;
								case 7:
									dataRow["max_length"] = ((SqlInt16)field.GetValue()).Value;
									break;
								case 8:
									dataRow["precision"] = ((SqlByte)field.GetValue()).Value;
                                    break;
                                case 9:
                                    dataRow["scale"] = ((SqlByte)field.GetValue()).Value;
									break;
								case 10:
									// Only this field is checked for null. A null field or an id
									// of 0 gives DBNull, and any other id is turned into a name by
									// the data source's collation lookup.
									if (!field.IsNull)
									{
										int id = ((SqlInt32)field.GetValue()).Value;
                                        dataRow["collation_name"] = (id != 0) ? (object)m_dataSource.SystemProperties.GetCollationName(id) : DBNull.Value;
									}
									else
									{
										dataRow["collation_name"] = DBNull.Value;
									}
									break;
							}
						}

						if (pass)
						{
							dataTable.Rows.Add(dataRow);
						}
					}
				}
			}

			return dataTable;
		}

		/// <summary>
		/// Returns one row per partition function parameter, carrying the function's attributes and
		/// the parameter's type name. For example, a function with two parameters yields two rows.
		/// </summary>
		private OfflineDataTable LoadPartitionFunctions2005()
		{
			// join functions on parameters
			List<ColumnSelector> columns = new List<ColumnSelector>();
			columns.Add(new ColumnSelector("t1.function_id", "function_id"));
			columns.Add(new ColumnSelector("t1.name", "function_name"));
			columns.Add(new ColumnSelector("t1.type", "function_type"));
			columns.Add(new ColumnSelector("t1.fanout", "fanout"));
			columns.Add(new ColumnSelector("t1.boundary_value_on_right", "boundary_value_on_right"));
			columns.Add(new ColumnSelector("t2.parameter_id", "parameter_id"));
			columns.Add(new ColumnSelector("t2.system_type_id", "system_type_id"));
			columns.Add(new ColumnSelector("t2.max_length", "max_length"));
			columns.Add(new ColumnSelector("t2.precision", "precision"));
			columns.Add(new ColumnSelector("t2.scale", "scale"));
			// A null collation from the parameter side becomes an empty string.
			columns.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "collation_name", string.Empty, ColumnType.StringColumn));
			columns.Add(new ColumnSelector("t1.create_date", "create_date"));
			// The inner join drops any partition function that has no parameter rows.
			JoinEvaluator partitionFunctionsAndParameters = new JoinEvaluator(SysPartitionFunctions2005, SysPartitionParameters2005, new JoinConfigurator(JoinType.Inner, "function_id", "function_id", "t1", "t2", columns));

			// join systypes on types
			columns = new List<ColumnSelector>();
			columns.Add(new ColumnSelector("t1.function_id", "function_id"));
			columns.Add(new ColumnSelector("t1.function_name", "function_name"));
			columns.Add(new ColumnSelector("t1.function_type", "function_type"));
			columns.Add(new ColumnSelector("t1.fanout", "fanout"));
			columns.Add(new ColumnSelector("t1.boundary_value_on_right", "boundary_value_on_right"));
			columns.Add(new ColumnSelector("t1.parameter_id", "parameter_id"));
			columns.Add(new ColumnSelector("t1.system_type_id", "system_type_id"));
			// The type name comes from SysTypes and defaults to an empty string when null.
			columns.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "name", "system_type_name", string.Empty, ColumnType.StringColumn));
			columns.Add(new ColumnSelector("t1.max_length", "max_length"));
			columns.Add(new ColumnSelector("t1.precision", "precision"));
			columns.Add(new ColumnSelector("t1.scale", "scale"));
			columns.Add(new ColumnSelector("t1.collation_name", "collation_name"));
			columns.Add(new ColumnSelector("t1.create_date", "create_date"));
			// The join key is system_type_id on the parameter side and user_type_id on the type
			// side. Because it is an inner join, parameters whose type id has no match in SysTypes
			// are dropped.
			return new JoinEvaluator(partitionFunctionsAndParameters, SysTypes, new JoinConfigurator(JoinType.Inner, "system_type_id", "user_type_id", "t1", "t2", columns)).GetResult();
		}
		/// <summary>
		/// A straight projection of SysCheckConstraints2005 that renames object_id, name and
		/// parent_object_id and keeps the flag columns unchanged.
		/// </summary>
		private OfflineDataTable LoadCheckConstraints2005()
		{
			ColumnSelector[] columnsToSelect = new ColumnSelector[] { new ColumnSelector("object_id", "check_constraint_id"),
																		new ColumnSelector("name", "check_constraint_name"),
																		new ColumnSelector("parent_object_id", "parent_table_id"),
																		new ColumnSelector("parent_column_id"),
																		new ColumnSelector("definition"),
																		new ColumnSelector("is_disabled"),
																		new ColumnSelector("is_not_for_replication"),
																		new ColumnSelector("is_not_trusted"),
																		new ColumnSelector("uses_database_collation"),
																		new ColumnSelector("is_system_named")};
			return new SelectEvaluator(SysCheckConstraints2005, columnsToSelect).GetResult();
		}
		/// <summary>
		/// Projects SysDefaultConstraints2005 into check_constraint_id, check_constraint_name and
		/// parent_table_id plus three pass-through columns. It keeps none of the disabled,
		/// replication or trust flags.
		/// </summary>
		private OfflineDataTable LoadDefaultConstraints2005()
		{
			ColumnSelector[] columnsToSelect = new ColumnSelector[] { new ColumnSelector("object_id", "check_constraint_id"),
																		new ColumnSelector("name", "check_constraint_name"),
																		new ColumnSelector("parent_object_id", "parent_table_id"),
																		new ColumnSelector("parent_column_id"),
																		new ColumnSelector("definition"),
																		new ColumnSelector("is_system_named")};
			return new SelectEvaluator(SysDefaultConstraints2005, columnsToSelect).GetResult();
		}
	}
}
