/*
 * Builds offline versions of SQL Server catalog views for symmetric keys, event notifications,
 * events and event notification event types, using raw system tables from m_dataSource. Most
 * loaders build a tree of evaluators: WhereEvaluator filters, JoinEvaluator left joins shaped by a
 * JoinConfigurator (join keys, aliases, column selectors) and SelectEvaluator projections. No
 * table is produced until GetResult is called on the outermost evaluator. The event loaders also
 * read tab-separated embedded resources, and the 2008/2012 events loader expands event groups into
 * their individual events. m_dataSource.Version decides whether an extra join runs and which
 * resource is read.
 */
using System;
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
using ColumnType = SelsaRen.Common.Scripting.Types.ColumnType;
using DataColumn = SelsaRen.Common.Scripting.Types.SimpleDataColumn;
using DataRow = SelsaRen.Common.Scripting.Types.SimpleDataRow;
using DataTable = SelsaRen.Common.OfflineMetadata.Internal.OfflineDataTable;

// ReSharper disable SuggestVarOrType_BuiltInTypes
// ReSharper disable SuggestVarOrType_Elsewhere
// ReSharper disable SuggestVarOrType_SimpleTypes
namespace SelsaRen.Common.OfflineMetadata
{
	public partial class SysViews<TDataSource> where TDataSource : IOfflineDataSource
	{
		/// <summary>
		/// Starts from the class-filtered object rows, then left-joins object references to get
		/// principal_id and decodes the algorithm code. A second left join adds key_guid from guid
		/// references. On 2008 and 2008 R2 only, a third left join adds provider_type.
		/// </summary>
		private DataTable LoadSysSymmetricKeys2005()
		{
			// Codes are matched as exact two-character constants, so "D " needs its trailing
			// space. For example, a type of "D3" yields "TRIPLE_DES", and a code not in this list
			// falls to the CASE default of an empty string.
			var subexp = new List<WhenThenPair>
			{
				new WhenThenPair(new ConstExpression("R2"), new ConstExpression("RC2")),
				new WhenThenPair(new ConstExpression("R4"), new ConstExpression("RC4")),
				new WhenThenPair(new ConstExpression("D "), new ConstExpression("DES")),
				new WhenThenPair(new ConstExpression("D3"), new ConstExpression("TRIPLE_DES")),
				new WhenThenPair(new ConstExpression("DX"), new ConstExpression("DESX")),
				new WhenThenPair(new ConstExpression("A1"), new ConstExpression("AES_128")),
				new WhenThenPair(new ConstExpression("A2"), new ConstExpression("AES_192")),
				new WhenThenPair(new ConstExpression("A3"), new ConstExpression("AES_256"))
			};

			// Alias "s" is the left input and "r" the right input of the join below.
			// JoinDataSource.Left makes the CASE read the "type" column from the left row.
			var selectors = new List<ColumnSelector>
			{
				new ColumnSelector("s.name", "name"),
				new ColumnSelector("r.indepid", "principal_id"),
				new ColumnSelector("s.id", "symmetric_key_id"),
				new ColumnSelector("s.intprop", "key_length"),
				new ColumnSelector("s.type", "key_algorithm"),
				new ColumnSelector(
					new JoinExpression(JoinDataSource.Left,
						new CaseExpression(new ColumnExpression("type"), subexp, new ConstExpression(string.Empty))), 
					"algorithm_desc", ColumnType.StringColumn),
				new ColumnSelector("s.created", "create_date"),
				new ColumnSelector("s.modified", "modify_date"),
			};
			// Joins s.id to r.depid as a left join, so keys that have no reference row are still
			// kept.
			var configurator = new JoinConfigurator(JoinType.Left, "id", "depid", "s", "r", selectors);

			var jsoe = new JoinEvaluator(
				ReadSysClsObjsTable(0x38),
				ReadSysSingleObjRefsTable(0x2F),
				configurator);

			// Only guid reference rows whose class equals 2 reach the key_guid join.
			var wee = new WhereEvaluator(LoadTable(m_dataSource, "[sys].[sysguidrefs]"),
					new ComparisonPredicate(
						ComparisonOperator.Equals,
						new ColumnExpression("class"),
						new ConstExpression(2)));

			// The left key is symmetric_key_id, not id, because the first join already renamed
			// s.id to that. "s.*" carries every column of the first join forward, and the
			// right-side guid is converted to a Guid column.
			configurator = new JoinConfigurator(JoinType.Left, "symmetric_key_id", "id", "s", "g",
				new[]
				{
					new ColumnSelector("s.*"),
					new ColumnSelector(new JoinExpression(JoinDataSource.Right, new ConvertExpression(ColumnType.GuidColumn, new ColumnExpression("guid"))), "key_guid", ColumnType.GuidColumn),
				});

			var sjsoe = new JoinEvaluator(jsoe, wee, configurator);

			// Other versions return without a provider_type column, so the result schema depends
			// on the version.
			if (m_dataSource.Version == SqlServerVersion.Sql2008 || m_dataSource.Version == SqlServerVersion.Sql2008R2)
			{
				// A value row is used only when all three conditions hold together.
				var preds = new List<Predicate>
				{
					new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("class"), new ConstExpression(0x23)),
					new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("subobject_id"), new ConstExpression(0)),
					new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("value_number"), new ConstExpression(1))
				};

				var pred = new LogicalBinaryOperator(LogicalOperation.And, preds);

				// provider_type is the constant provider string when the matched value is not
				// DBNull, and DBNull otherwise.
				var select = new List<ColumnSelector>
				{
					new ColumnSelector("a.*"),
					new ColumnSelector(new JoinExpression(
						JoinDataSource.Right,
						new SimpleCaseUnaryExpression(
							new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("value"), new ConstExpression(DBNull.Value)), 
							new ConstExpression(DBNull.Value),
							new ConstExpression("CRYPTOGRAPHIC PROVIDER"))),
						"provider_type", ColumnType.StringColumn)
				};

				return new JoinEvaluator(
						sjsoe,
						ReadSysObjValuesStringDefinition2005(pred),
						new JoinConfigurator(JoinType.Left, "symmetric_key_id", "object_id", "a", "vpt", select))
				.GetResult();
			}

			return sjsoe.GetResult();
		}

		/// <summary>
		/// Keeps schema objects of type "EN" whose pclass is not 100, and adds principal_id through
		/// a reference join. Three successive left joins on object_id then add service_name,
		/// broker_instance and creator_sid. Each join's "o.*" keeps the columns added earlier, so
		/// the three appear in that order.
		/// </summary>
		private DataTable LoadSysEventNotifications2005()
		{
			var wee = new WhereEvaluator(LoadTable(m_dataSource, "[sys].[sysschobjs]"),
						new LogicalBinaryOperator(LogicalOperation.And,
							new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("type"), new ConstExpression("EN")),
							new ComparisonPredicate(ComparisonOperator.NotEquals, new ColumnExpression("pclass"), new ConstExpression(100))));

			// A pclass of 0 maps to "DATABASE" and 1 maps to "OBJECT_OR_COLUMN". Any other pclass
			// gets an empty string.
			var subexp = new List<WhenThenPair> {
				new WhenThenPair(new ConstExpression(0), new ConstExpression("DATABASE")),
				new WhenThenPair(new ConstExpression(1), new ConstExpression("OBJECT_OR_COLUMN"))
			};

			var selectors = new List<ColumnSelector>
			{
				new ColumnSelector("o.id", "object_id"),
				new ColumnSelector("o.name", "name"),
				new ColumnSelector("o.pclass", "parent_class"),
				new ColumnSelector(new JoinExpression(JoinDataSource.Left, 
					new CaseExpression(new ColumnExpression("pclass"), subexp, new ConstExpression(string.Empty))), "parent_class_desc", ColumnType.StringColumn),
				new ColumnSelector("o.pid", "parent_id"),
				new ColumnSelector("o.created", "create_date"),
				new ColumnSelector("o.modified", "modify_date"),
				new ColumnSelector("r.indepid", "principal_id")
			};
			var configurator = new JoinConfigurator(JoinType.Left, "id", "depid", "o", "r", selectors);

			var jsoe = new JoinEvaluator(wee, ReadSysSingleObjRefsTable(0x61), configurator);

			configurator = new JoinConfigurator(JoinType.Left, "object_id", "object_id", "o", "v",
				new[]
				{
					new ColumnSelector("o.*"),
					new ColumnSelector("v.value", "service_name")
				});
			
			var jsoe2 = new JoinEvaluator(jsoe, ReadSysObjValuesStringDefinition2005(0x48), configurator);

			configurator = new JoinConfigurator(JoinType.Left, "object_id", "object_id", "o", "v",
				new[]
				{
					new ColumnSelector("o.*"),
					new ColumnSelector("v.value", "broker_instance")
				});

			var jsoe3 = new JoinEvaluator(jsoe2, ReadSysObjValuesStringDefinition2005(0x4A), configurator);

			configurator = new JoinConfigurator(JoinType.Left, "object_id", "object_id", "o", "v",
				new[]
				{
					new ColumnSelector("o.*"),
					new ColumnSelector("v.value", "creator_sid")
				});

			return new JoinEvaluator(jsoe3, ReadSysObjValuesStringDefinition2005(0x4B), configurator).GetResult();
		}

		/// <summary>
		/// Selects object value rows for the two event classes and returns object_id, the event
		/// type taken from subobject_id, and a trigger flag. Events are not expanded here, unlike
		/// the 2008/2012 loader.
		/// </summary>
		private DataTable LoadSysEvents2005()
		{
			var preds = new List<Predicate>
			{
				new InPredicate(new ColumnExpression("class"), new []{ new ConstExpression(0x46), new ConstExpression(0x47) }, false),
				new ComparisonPredicate(ComparisonOperator.NotEquals, new ColumnExpression("value_number"), new ConstExpression(100))
			};

			var pred = new LogicalBinaryOperator(LogicalOperation.And, preds);

			Evaluator evaluator = ReadSysObjValuesStringDefinition2005(pred);

			var selectors = new List<ColumnSelector>
			{
				new ColumnSelector("object_id"),
				new ColumnSelector("subobject_id", "type"),
				new ColumnSelector(new ConvertExpression(
					ColumnType.BoolColumn,
					new ArithmeticBinaryExpression(
						ArithmeticBinaryOperation.Subtraction, 
						new ConstExpression(0x47), 
						new ColumnExpression("class"))), "is_trigger_event", ColumnType.BoolColumn)
			};

			return new SelectEvaluator(evaluator, selectors).GetResult();
		}

		/// <summary>
		/// Recursively flattens a group into its leaf events. A member that is itself a group key
		/// is expanded; any other member is added to result. For example, with 10 → [20, 5] and 20
		/// → [6, 7], group 10 yields 6, 7, 5. eventGroupId must be a key, or the dictionary indexer
		/// throws KeyNotFoundException. A leaf reachable through two groups is added twice.
		/// </summary>
		private static void GetEventListFromGroup(int eventGroupId, IDictionary<int, List<int>> eventGroups, ICollection<int> result)
		{
			if (result == null) return;

			foreach (var eventId in eventGroups[eventGroupId])
			{
				if (eventGroups.ContainsKey(eventId))
					GetEventListFromGroup(eventId, eventGroups, result);
				else 
					result.Add(eventId);
			}
		}

		/// <summary>
		/// Reads the group membership resource, loads the same filtered value rows as the 2005
		/// loader, and builds the result by hand. Each row that names a group becomes one row per
		/// leaf event.
		/// </summary>
		private DataTable LoadSysEvents2008_2012()
		{
			var eventGroups = new Dictionary<int, List<int>>();

			var assembly = Assembly.GetAssembly(typeof(SysViews<TDataSource>));
			// Relies on the enum ordering: any version from Sql2012 up reads the 2012 resource,
			// and any earlier version reads the 2008 one.
			var stream = assembly.GetManifestResourceStream(m_dataSource.Version >= SqlServerVersion.Sql2012
									? "SelsaRen.Common.OfflineMetadata.SystemObjects.DDLEventsGroups2012"
									: "SelsaRen.Common.OfflineMetadata.SystemObjects.DDLEventsGroups2008");

			// If the resource is missing, eventGroups stays empty and every event row passes
			// through without expansion.
			if (stream != null)
			{
				var sr = new StreamReader(stream);

				while (!sr.EndOfStream)
				{
					// Each line is "groupId<TAB>eventType", and fields after the second are
					// ignored. A line with fewer than two fields throws IndexOutOfRangeException,
					// and a non-integer field throws FormatException.
					var info = sr.ReadLine()?.Split('\t');
					if (info == null) continue;

					var groupId = int.Parse(info[0], NumberStyles.Integer, CultureInfo.InvariantCulture);
					var eventType = int.Parse(info[1], NumberStyles.Integer, CultureInfo.InvariantCulture);

					// A group's members accumulate in file order, and repeated lines add duplicate
					// members.
					if (!eventGroups.ContainsKey(groupId)) 
						eventGroups.Add(groupId, new List<int>(new[] { eventType }));
					else eventGroups[groupId].Add(eventType);
				}

				sr.Close();
			}

			var preds = new List<Predicate>
			{
				new InPredicate(new ColumnExpression("class"), new []
				{
					new ConstExpression(0x46), 
					new ConstExpression(0x47) 
				}, false),

				new ComparisonPredicate(ComparisonOperator.NotEquals, new ColumnExpression("value_number"), new ConstExpression(100))
			};

			// The rows are materialized here because one input row can become many output rows,
			// which the evaluator pipeline does not do.
			var sorted = ReadSysObjValuesStringDefinition2005(new LogicalBinaryOperator(LogicalOperation.And, preds)).GetResult(); 

			// Uses the same three-column schema as the 2005 loader's output.
			var end = new OfflineDataTable();
			end.Columns.Add(new DataColumn("object_id", ColumnType.IntColumn));
			end.Columns.Add(new DataColumn("type", ColumnType.IntColumn));
			end.Columns.Add(new DataColumn("is_trigger_event", ColumnType.BoolColumn));

			// One list is reused for every row and is cleared before each expansion.
			var evList = new List<int>();

			foreach (DataRow row in sorted.Rows)
			{
				int objectId = (int)row["object_id"];
				bool isTrigger = (int)row["class"] == 0x46;
				int eventId = (int)row["subobject_id"];

				// An event id that is not a group key is copied through as a single row.
				if (!eventGroups.ContainsKey(eventId))
				{
					end.Rows.Add(
						(int)row["object_id"],
						eventId,
						isTrigger);
					continue;
				}

				evList.Clear();
				GetEventListFromGroup(eventId, eventGroups, evList);

				// Each leaf event inherits the object id and trigger flag of the group row it came
				// from.
				foreach (var subEventId in evList)
					end.Rows.Add(objectId, subEventId, isTrigger);
			}
			
			return end;
		}

		/// <summary>
		/// These three wrappers differ only in the embedded resource name they pass on.
		/// </summary>
		private static DataTable LoadSysEventNotificationEventTypes2005() => LoadSysEventNotificationEventType("SelsaRen.Common.OfflineMetadata.SystemObjects.EventNotificationEventTypes2005");
		private static DataTable LoadSysEventNotificationEventTypes2008() => LoadSysEventNotificationEventType("SelsaRen.Common.OfflineMetadata.SystemObjects.EventNotificationEventTypes2008");
		private static DataTable LoadSysEventNotificationEventTypes2012() => LoadSysEventNotificationEventType("SelsaRen.Common.OfflineMetadata.SystemObjects.EventNotificationEventTypes2012");

		/// <summary>
		/// Returns a table of type and type_name parsed from tab-separated resource lines. If the
		/// resource is missing, the table has both columns but no rows.
		/// </summary>
		private static DataTable LoadSysEventNotificationEventType(string resource)
		{
			var assembly = Assembly.GetAssembly(typeof (SysViews<TDataSource>));
			var output = new DataTable();

			output.Columns.Add(new DataColumn("type", ColumnType.IntColumn));
			output.Columns.Add(new DataColumn("type_name", ColumnType.StringColumn));

			var stream = assembly.GetManifestResourceStream(resource);
			if (stream == null) return output;

			var sr = new StreamReader(stream);

			while (!sr.EndOfStream)
			{
				var info = sr.ReadLine()?.Split('\t');
				if (info == null) continue;

				// The first field is parsed with the invariant culture, and the second is stored
				// as it is. A line without a tab throws IndexOutOfRangeException.
				output.Rows.Add(
					int.Parse(info[0], NumberStyles.Integer, CultureInfo.InvariantCulture),
					info[1]
					);
			}

			// Closing the reader also closes the resource stream under it.
			sr.Close();

			return output;
		}
	}
}
