/*
 * Static factory helpers that build the Filter objects and Node trees used by predefined reports.
 * Single-column filters hold a list of Equal, Like or Between expressions that Filter.ToString ORs
 * together. Values are stored as strings, and enum values are converted to their integer codes
 * first where numbers are needed. GetGroup and GetOrGroup combine filters into Node trees.
 * GetObjectFilter builds object and schema name filters from free text, choosing Like or Equal by
 * whether a '%' wildcard is present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Reports.Custom.Filtering.Expressions;
using SelsaRen.Comply.Reports.Shared.Columns;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Reports.Custom.Filtering;
using SelsaRen.Comply.Shared.Event;

namespace SelsaRen.Comply.Reports.Shared.Filtering
{
	public class Filters
	{
		/// <summary>
		/// value.ToString() throws NullReferenceException on null. An enum value passed as object
		/// becomes its member name, so helpers that need numeric codes cast to int before calling.
		/// </summary>
		public static Filter GetFilter(ColumnType columnType, OperatorTypes operatorType, object value)
		{
			return new Filter
				{
					ColumnType = columnType,
					Expressions = new[] {new FilterExpression { OperatorType = operatorType, Value = value.ToString() }}
				};
		}
		/// <summary>
		/// The params array is stored as is, so later changes to an array the caller passed in show
		/// up in the filter.
		/// </summary>
		public static Filter GetFilter(ColumnType columnType, params FilterExpression[] expressions)
		{
			return new Filter
				{
					ColumnType = columnType,
					Expressions = expressions
				};
		}
		public static FilterExpression GetFilterExpression(OperatorTypes operatorType, object value)
		{
			return new FilterExpression()
				{
					OperatorType = operatorType,
					Value = value.ToString()
				};
		}

		/// <summary>
		/// True gives one Equal expression; false gives two Equal expressions, so either source
		/// matches.
		/// </summary>
		public static Filter IsInternalEvent(bool isInternalEvent = false)
		{
			if (isInternalEvent) return GetFilter(ColumnType.EventSource, OperatorTypes.Equal, EventSources.Sql2000);
			return GetFilter(ColumnType.EventSource,
				GetFilterExpression(OperatorTypes.Equal, EventSources.Sql2005),
				GetFilterExpression(OperatorTypes.Equal, EventSources.Sql2012));
		}

		internal static Filter StartTime_Yesterday()
		{
			// The bounds are local midnight at the start of the previous day and local midnight
			// today, packed into one Between value.
			var dateTimePairs = FilterExpression.FormatDateTimePairAsExpressionValue(DateTime.Now.Date.AddDays(-1), DateTime.Now.Date);
			return GetFilter(ColumnType.StartTime, OperatorTypes.Between, dateTimePairs);
		}

		internal static Filter GetFilterValueIn(ColumnType columnType,
			IEnumerable<OperationType> values)
		{
			// Each value becomes an Equal expression on its integer code, so the filter matches
			// any of them; an empty sequence yields no expressions.
			return new Filter
				{
					ColumnType = columnType,
					Expressions = values.Select(v => new FilterExpression
						{
							OperatorType = OperatorTypes.Equal,
							Value = ((int)v).ToString()
						}).ToArray()
				};
		}

		internal static Filter GetFilterValueIn(ColumnType columnType,
			IEnumerable<AuditEventType> values)
		{
			// Same as the OperationType overload, but for audit event types.
			return new Filter
				{
					ColumnType = columnType,
					Expressions = values.Select(v => new FilterExpression
						{
							OperatorType = OperatorTypes.Equal,
							Value = ((int)v).ToString()
						}).ToArray()
				};
		}

		internal static Filter GetFilterOperationInCategory(OperationCategory category)
		{
			// Flattens the SqlStatementType sequences of every operation in the category into one
			// sequence of operation types, then reuses GetFilterValueIn.
			var ops = SqlOperation.List[category];
			var set = ops.SelectMany(operations => operations.SqlStatementType);
			return GetFilterValueIn(ColumnType.Operation, set);
		}

		internal static Filter GetFilterWhereOperationIsSelectOrExecute()
		{
			// Values are cast to int before ToString, so the stored text is the numeric code,
			// matching GetFilterValueIn.
			return GetFilter(ColumnType.Operation,
				GetFilterExpression(OperatorTypes.Equal, (int)OperationType.ExecSelect),
				GetFilterExpression(OperatorTypes.Equal, (int)OperationType.ExecuteQuery));
		}

		internal static Filter GetFilterWhereOperationIsDmlOrDdl()
		{
			var dml = GetFilterOperationInCategory(OperationCategory.DML);
			var ddl = GetFilterOperationInCategory(OperationCategory.DDL);
			// FilterExpression doesn't override Equals, so Union compares by reference and keeps
			// every expression from both categories.
			return GetFilter(ColumnType.Operation, dml.Expressions.Union(ddl.Expressions).ToArray());
		}

		internal static Filter GetFilterAuditConfigurationChanges()
		{
			return GetFilter(ColumnType.EventType,
				GetFilterExpression(OperatorTypes.Equal, (int)AuditEventType.DatabaseAuditSpecificationStop),
				GetFilterExpression(OperatorTypes.Equal, (int)AuditEventType.TableAuditSpecificationStop));
		}

		internal static Filter GetFilterIntegrityChecks()
		{
			// Three event types, each turned into an Equal expression on its integer code.
			return GetFilterValueIn(ColumnType.EventType,
				new[] { AuditEventType.VerifyLogFile, AuditEventType.VerifyLogFileCredentials, AuditEventType.VerifyRcrd });
		}

		internal static Node GetFilterLoginHistory()
		{
			return GetFilterValueIn(ColumnType.Operation, new[] { OperationType.LogIn, OperationType.LogOut, OperationType.LogInFailed }).WrapAsNode();
		}

		internal static IEnumerable<TraceEventId> GetGdrRelatedTraceEventIds()
		{
			// Returns a fixed array of six trace event ids.
			return new[]
			{
				TraceEventId.TDE_PRIVATE_KEY_GENERATED,
				TraceEventId.GDR_ENABLED,
				TraceEventId.GDR_DEFINITION_CHANGED,
				TraceEventId.GDR_DISABLED,
				TraceEventId.TDE_PRIVATE_KEY_DELETED,
				TraceEventId.FIELD_LEVEL_ACCESS_PERMITED,
			};
		}

		internal static Node GetGroup(params Filter[] filters)
		{
			// Wraps each filter in its own child node and sets Children directly, without the
			// AddChild and UpdateParents calls of the Node overload.
			return new Node
				{
					Children = filters.Select(filter => new Node { Filter = filter }).ToList()
				};
		}

		internal static Node GetGroup(params Node[] filters)
		{
			// Children are added one at a time, and UpdateParents runs once after all of them are
			// attached.
			var node = new Node();
			foreach (var t in filters) node.AddChild(t);
			node.UpdateParents();
			return node;
		}

		internal static Node GetOrGroup(params Filter[] filters)
		{
			// Adds one more node level above GetGroup's result, so the filters sit two levels
			// below the returned node.
			return new Node
				{
					Children = new List<Node> { GetGroup(filters)}
				};
		}

		/// <summary>
		/// Returns a node whose single child holds two nodes: a Like match on the accessed objects
		/// list and a name filter. Each name operator is Like when the text has '%', else Equal.
		/// For example, schema dbo with object Orders gives AccessedObjectsList Like %dbo.Orders%
		/// plus ObjectName = Orders and SchemaName = dbo. Object Ord% alone gives Like %Ord%% plus
		/// ObjectName Like Ord%.
		/// </summary>
		internal static Node GetObjectFilter(string objectFilter, string schemaFilter)
		{
			//--prepare dynamic sql-filter here
			var schemaNamePlusObjectName = new FilterExpression { OperatorType = OperatorTypes.Like };
			// This filter shares the same expression instance, so setting its Value in each branch
			// below still reaches the filter.
			var accessedObjectsListColumnFilter = new Filter
			{
				ColumnType = ColumnType.AccessedObjectsList,
				Expressions = new[] { schemaNamePlusObjectName }
			};

			//--composite filter case (schema name + object name):
			if (!string.IsNullOrWhiteSpace(schemaFilter) && !string.IsNullOrWhiteSpace(objectFilter))
			{
				var objectNameFormat = objectFilter.Contains("%") ? OperatorTypes.Like : OperatorTypes.Equal;
				var objectNameFilter = GetFilter(ColumnType.ObjectName, objectNameFormat, objectFilter);

				var schemaNameFormat = schemaFilter.Contains("%") ? OperatorTypes.Like : OperatorTypes.Equal;
				var schemaNameFilter = GetFilter(ColumnType.SchemaName, schemaNameFormat, schemaFilter);

				// Joins schema and object with a dot, so only list entries containing
				// schema.object match.
				schemaNamePlusObjectName.Value = string.Format("%{0}.{1}%", schemaFilter, objectFilter);
				return new Node //--AND (shortcuts for only one node per path level)
				{
					Children = new List<Node>
            		    {
							new Node
							{
								Children = new List<Node>
            		    		{
									accessedObjectsListColumnFilter.WrapAsNode(),
									GetGroup(objectNameFilter, schemaNameFilter) //--where object names matches AND schema names match
								}
							}
						}
				};
			}

			//--object filter case:
			if (!string.IsNullOrWhiteSpace(objectFilter))
			{
				var objectNameFormat = objectFilter.Contains("%") ? OperatorTypes.Like : OperatorTypes.Equal;
				var objectNameFilter = GetFilter(ColumnType.ObjectName, objectNameFormat, objectFilter);
				schemaNamePlusObjectName.Value = string.Format("%{0}%", objectFilter);
				return new Node //--AND (shortcuts for only one node per path level)
				{
					Children = new List<Node>
					    {
							new Node
							{
								Children = new List<Node>
            		    		{
									accessedObjectsListColumnFilter.WrapAsNode(),
									objectNameFilter.WrapAsNode() //--where object names matches
								}
							}
						}
				};
			}

			//--schema filter case:
			var schemaNameOperatorType = schemaFilter.Contains("%") ? OperatorTypes.Like : OperatorTypes.Equal;
			// Reached when the object filter is blank. A null schema filter throws
			// NullReferenceException on Contains above. An empty or blank one still yields an
			// Equal filter on that text, with Like %% on the list.
			var schemaNameFilter1 = GetFilter(ColumnType.SchemaName, schemaNameOperatorType, schemaFilter);
			schemaNamePlusObjectName.Value = string.Format("%{0}%", schemaFilter);
			return new Node //--AND (shortcuts for only one node per path level)
			{
				Children = new List<Node>
                    {
						new Node
						{
							Children = new List<Node>
            		    	{
								accessedObjectsListColumnFilter.WrapAsNode(),
								schemaNameFilter1.WrapAsNode() //--where schema names match
							}
						}
					}
			};
		}
	}
}
