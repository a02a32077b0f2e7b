/*
 * Static factories that build Filter objects and Node trees for the report queries. GetFilter
 * makes a single condition. A multi-value condition is one Filter holding several Equal
 * expressions, which Filter.ToString joins with OR. Node helpers nest filters into groups.
 * GetObjectFilter combines a custom accessed-objects filter with object and schema name filters,
 * choosing LIKE or equality for each value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SelsaRen.Comply.Reports.Custom.Filtering;
using SelsaRen.Comply.Reports.Custom.Filtering.Expressions;
using SelsaRen.Comply.Reports.Shared.Columns;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;

namespace SelsaRen.Comply.Reports.Shared.Filtering
{
    public class Filters
    {
        #region Filter Constructors
        public static Filter GetFilter(ColumnType columnType, OperatorTypes operatorType, object value)
        {
            // value.ToString() fixes the stored text, so a null value throws and a bool becomes
            // "True" or "False".
            return new Filter() { ColumnType = columnType, Expressions = new FilterExpression[] { new FilterExpression() { OperatorType = operatorType, Value = value.ToString() } } };
        }

        public static Filter GetFilter(ColumnType columnType, params FilterExpression[] expressions)
        {
            return new Filter() { ColumnType = columnType, Expressions = expressions };
        }

        public static FilterExpression GetFilterExpression(OperatorTypes operatorType, object value)
        {
            // Enum arguments are stored by member name, since Enum.ToString yields the name;
            // GetFilterValueIn stores the integer instead.
            return new FilterExpression() { OperatorType = operatorType, Value = value.ToString() };
        }

        public static Filter IsInternalEvent(bool isInternalEvent = false)
        {
            // With the default argument, the stored value is "False".
            return GetFilter(ColumnType.IsInternalEvent, OperatorTypes.Equal, isInternalEvent);
        }

        internal static Filter StartTime_Yesterday()
        {
            // The range runs from midnight yesterday to midnight today in local time, packed as
            // start%end, and each call reads the current clock.
            return GetFilter(
                ColumnType.StartTime,
                OperatorTypes.Between,
                FilterExpression.FormatDateTimePairAsExpressionValue(DateTime.Now.Date.AddDays(-1), DateTime.Now.Date)
                );
        }

        internal static Filter GetFilterValueIn(ColumnType columnType, IEnumerable<OperationType> values)
        {
            // Makes one Equal expression per value, holding the enum's numeric value, so a member
            // with value 3 gives "3"; ORed together, these act as an IN list, and an empty
            // sequence yields no expressions.
            return new Filter() { ColumnType = columnType, Expressions = values.Select(v => new FilterExpression() { OperatorType = OperatorTypes.Equal, Value = ((Int32)v).ToString() }).ToArray() };
        }

        internal static Filter GetFilterValueIn(ColumnType columnType, IEnumerable<AuditEventType> values)
        {
            return new Filter() { ColumnType = columnType, Expressions = values.Select(v => new FilterExpression() { OperatorType = OperatorTypes.Equal, Value = ((Int32)v).ToString() }).ToArray() };
        }

        internal static Filter GetFilterOperationInCategory(OperationCategory category)
        {
            // Looks the category up in Common.SqlOperation.List and flattens the SqlStatementType
            // of every entry into one list of values.
            return GetFilterValueIn(ColumnType.Operation, Common.SqlOperation.List[category].SelectMany(operations => operations.SqlStatementType));
        }

        internal static Filter GetFilterWhereOperationIsSelectOrExecute()
        {
            return GetFilter(ColumnType.Operation, GetFilterExpression(OperatorTypes.Equal, OperationType.Select), GetFilterExpression(OperatorTypes.Equal, OperationType.Exec));
        }

        internal static Filter GetFilterWhereOperationIsDmlOrDdl()
        {
            // Union compares FilterExpression objects by reference, since the class defines no
            // equality, so a value found in both categories yields two expressions in the one OR
            // list.
            return GetFilter(ColumnType.Operation, GetFilterOperationInCategory(OperationCategory.Ddl).Expressions.Union(GetFilterOperationInCategory(OperationCategory.Dml).Expressions).ToArray());
        }

        internal static Filter GetFilterAuditConfigurationChanges()
        {
            return GetFilter(ColumnType.EventType, GetFilterExpression(OperatorTypes.Equal, AuditEventType.ConfigurationUpdatedByUserSuccess), GetFilterExpression(OperatorTypes.Equal, AuditEventType.ConfigurationUpdatedByUserFailure));
        }

        internal static Filter GetFilterIntegrityChecks()
        {
            // Builds the same numeric IN-style list as the overloads above, over the three
            // integrity-check event types.
            return GetFilterValueIn(ColumnType.EventType, new AuditEventType[] { AuditEventType.IntegrityCheckStarted, AuditEventType.IntegrityCheckFinished, AuditEventType.IntegrityCheckCancel });
        }

        internal static Node GetFilterLoginHistory()
        {
            // The three login-related operations become numeric Equal expressions, and the filter
            // is returned as a leaf Node.
            return GetFilterValueIn(ColumnType.Operation, new OperationType[] 
            {
                OperationType.AuditLoginFailed,
                OperationType.AuditLogin,
                OperationType.AuditLogout
            }).WrapAsNode();
        }

        internal static IEnumerable<TraceEventId> GetGdrRelatedTraceEventIds()
        {
            // Only returns the ids; no Filter is built here.
            return new TraceEventId[]
            {
                TraceEventId.SchemaObjectAccessCheck,
                TraceEventId.DatabaseObjectAccessCheck,
                TraceEventId.Security_Audit_Server_Starts_And_Stops,
                TraceEventId.SelectPermissionsOnObject,
                TraceEventId.Security_Audit_Database_Principal_Management,
                TraceEventId.UpdatePermissionsOnObject,
            };
        }

        #endregion

        #region Node Constructors
        internal static Node GetGroup(params Filter[] filters)
        {
            // Produces one parent node with a leaf child per filter; Children is assigned directly
            // and UpdateParents is not called, unlike the Node overload.
            return new Node()
            {
                Children = filters.Select(filter => new Node()
                {
                    Filter = filter
                }).ToList()
            };
        }

        internal static Node GetGroup(params Node[] filters)
        {
            // Children are added one at a time with AddChild, and UpdateParents runs once after
            // all of them are in place.
            var returnValue = new Node();
            foreach (var item in filters)
            {
                var node = item;
                returnValue.AddChild(node);
            }
            returnValue.UpdateParents();
            return returnValue;
        }

        internal static Node GetOrGroup(params Filter[] filters)
        {
            // Adds a level: the returned node has a single child, the group from GetGroup, and
            // that group's children are the filter leaves.
            return new Node()
            {
                Children = new List<Node>() { GetGroup(filters) }
            };
        }

        internal static Node GetObjectFilter(string objectFilter, string schemaFilter)
        {
            var accessedObjectsListFilter = new FilterExpression();
            // Both names travel in CustomValue as a schema-then-object array, with null replaced
            // by an empty string, while Value stays null.
            accessedObjectsListFilter.CustomValue = new string[]
            {
                schemaFilter ?? String.Empty,
                objectFilter ?? String.Empty
            };
            var accessedObjectsList = new Filter() { ColumnType = ColumnType.AccessedObjectsList, Expressions = new FilterExpression[] { accessedObjectsListFilter } };

            // Every branch returns a root, then one intermediate node, then the accessed-objects
            // leaf beside the name filters; a value containing % uses Like, so "dbo%" matches by
            // pattern and "dbo" by equality.
            if (!String.IsNullOrEmpty(schemaFilter) && !String.IsNullOrEmpty(objectFilter))
            {
                // When both names are given, GetGroup combines their two filters into a nested
                // group next to the accessed-objects leaf.
                var objectNameFilter = GetFilter(ColumnType.ObjectName, objectFilter.Contains("%") ? OperatorTypes.Like : OperatorTypes.Equal, objectFilter);
                var schemaNameFilter = GetFilter(ColumnType.SchemaName, schemaFilter.Contains("%") ? OperatorTypes.Like : OperatorTypes.Equal, schemaFilter);

                return new Node()
                {
                    Children = new List<Node>() { new Node() { Children = new List<Node>() { accessedObjectsList.WrapAsNode(), GetGroup(objectNameFilter, schemaNameFilter) } } }
                };
            }
            else if (!String.IsNullOrEmpty(objectFilter))
            {
                var objectNameFilter = GetFilter(ColumnType.ObjectName, objectFilter.Contains("%") ? OperatorTypes.Like : OperatorTypes.Equal, objectFilter);

                return new Node()
                {
                    Children = new List<Node>() { new Node() { Children = new List<Node>() { accessedObjectsList.WrapAsNode(), objectNameFilter.WrapAsNode() } } }
                };
            }
            else
            {
                // This branch is also reached when both filters are null or empty; an empty schema
                // gives an Equal filter on "", and a null one throws at Contains.
                var schemaNameFilter = GetFilter(ColumnType.SchemaName, schemaFilter.Contains("%") ? OperatorTypes.Like : OperatorTypes.Equal, schemaFilter);

                return new Node()
                {
                    Children = new List<Node>() { new Node() { Children = new List<Node>() { accessedObjectsList.WrapAsNode(), schemaNameFilter.WrapAsNode() } } }
                };
            }
        }
        #endregion
    }
}
