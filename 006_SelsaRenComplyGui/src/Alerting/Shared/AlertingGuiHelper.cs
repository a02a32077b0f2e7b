/*
 * Builds the lists of properties the alert condition editor can filter on: one for plain audit
 * events and one for before/after data-change events. Each list entry pairs a property with an
 * editor control type and its allowed matching operations, and each list is returned sorted by its
 * display description. ToCondition and ToItemCondition convert between the editor's ItemCondition
 * tree and the Condition tree, recursing into child conditions so the whole tree is carried over.
 * ToCondition stores the catalog entry's Name in Tag, and ToItemCondition reads it back through
 * GetPropertyName to choose the editor entry. When a condition has no Tag, GetPropertyName falls
 * back to the property name, or to the operation values.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Comply.Gui.AdvancedFilter;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Packages;

namespace SelsaRen.Comply.Gui.Alerting.Shared
{
    public static class AlertingGuiHelper
    {
        /// <summary>
        /// Catalog for AuditEvent conditions. alertModel is optional and is passed as affectedModel
        /// to every entry built by the constructor. mainModel reaches only the entries that are
        /// given it explicitly: the name-value controls here and none of the text, enum or
        /// operation entries.
        /// </summary>
        public static IEnumerable<ItemConditionProperty> BuildItemConditionProperties(MainViewModel mainModel,
            Models.AlertViewModel alertModel = null)
        {
            // Name-like properties use the object-name control and get mainModel. They share the
            // four string matching operations from GetStringOperations.
            var itemConditionPropertyDatabase = new ItemConditionProperty(_<AuditEvent>.GetName(c => c.DatabaseName),
                typeof (AdvancedObjectNameValueControl), mainModel, description: "Database name",
                matchingOperations: GetStringOperations(), affectedModel: alertModel, parentType: typeof (AuditEvent).Name);

            var itemConditionPropertySchemaName = new ItemConditionProperty(_<AuditEvent>.GetName(c => c.SchemaName),
                typeof (AdvancedObjectNameValueControl), mainModel, description: "Schema name",
                matchingOperations: GetStringOperations(), affectedModel: alertModel, parentType: typeof (AuditEvent).Name);

            var itemConditionPropertyObjectName = new ItemConditionProperty(_<AuditEvent>.GetName(c => c.ObjectName),
                typeof (AdvancedObjectNameValueControl), mainModel, description: "Object name", matchingOperations: GetStringOperations(), affectedModel: alertModel, parentType: typeof (AuditEvent).Name);

            var itemConditionPropertyLoginName = new ItemConditionProperty(_<AuditEvent>.GetName(c => c.LoginName),
                typeof (AdvancedObjectNameValueControl), mainModel, description: "Login name", matchingOperations: GetStringOperations(), affectedModel: alertModel, parentType: typeof (AuditEvent).Name);

            var itemConditionPropertyApplication = new ItemConditionProperty(
                _<AuditEvent>.GetName(c => c.ApplicationName), typeof (AdvancedObjectNameValueControl), mainModel,
                description: "Application name", matchingOperations: GetStringOperations(), affectedModel: alertModel, parentType: typeof (AuditEvent).Name);

            // Text data and client host are free-text entries. They use a plain text box and are
            // built without mainModel.
            var itemConditionPropertyTextData = new ItemConditionProperty(_<AuditEvent>.GetName(p => p.TextData), typeof (ConditionValueTextBox),
                description: "Text data", matchingOperations: GetStringOperations(), affectedModel: alertModel, parentType: typeof (AuditEvent).Name);

            var itemConditionPropertyClientHost = new ItemConditionProperty(_<AuditEvent>.GetName(p => p.ClientHostName),
                typeof (ConditionValueTextBox), description: "Client host",
                matchingOperations: GetStringOperations(), affectedModel: alertModel, parentType: typeof (AuditEvent).Name);

            // The enum factory call takes no parent type, so ParentType is set afterwards to match
            // the other entries. ToCondition copies this value into Condition.ParentType.
            var itemConditionPropertyObjectType = ItemConditionPropertyFactory.CreateFromEnum(typeof (SqlObjectType),
                _<AuditEvent>.GetName(c => c.ObjectType), "Object type");
            itemConditionPropertyObjectType.ParentType = typeof (AuditEvent).Name;

            // The server and database operation entries both target AuditEvent.Operation through
            // propertyName. They differ in their first argument and their item sets, so the editor
            // offers them as two separate choices. Their matching operations are derived from the
            // OperationType type, not the string set.
            var itemConditionPropertyServerOperation = new ItemConditionProperty("ServerOperation", typeof (OperationFilterValueControl),
                    description: "Server operation",
                    items: Mappings.ServerOperationTypes,
                    matchingOperations: ItemConditionPropertyFactory.GetMatchingOperationsFromPropertyType(typeof (OperationType)), propertyName: _<AuditEvent>.GetName(p => p.Operation), parentType: typeof (AuditEvent).Name);

            var itemConditionPropertyDatabaseOperation = new ItemConditionProperty("DatabaseOperation", typeof(OperationFilterValueControl),
                    description: "Database operation",
                    items: Mappings.DatabaseOperationTypes,
                    matchingOperations: ItemConditionPropertyFactory.GetMatchingOperationsFromPropertyType(typeof(OperationType)), propertyName: _<AuditEvent>.GetName(p => p.Operation), parentType: typeof (AuditEvent).Name);

            var items = new List<ItemConditionProperty>
            {
                itemConditionPropertyDatabase,
                itemConditionPropertySchemaName,
                itemConditionPropertyObjectName,
                itemConditionPropertyLoginName,
                itemConditionPropertyApplication,
                itemConditionPropertyObjectType,
                itemConditionPropertyServerOperation,
                itemConditionPropertyDatabaseOperation,
                itemConditionPropertyTextData,
                itemConditionPropertyClientHost
            };

            // Sorting makes the order of the list literal irrelevant. For example, "Application
            // name" comes first and "Text data" last, with "Server operation" just before it.
            return items.OrderBy(p => p.Description).ToList();
        }

        /// <summary>
        /// Catalog for BeforeAfterAuditEvent conditions. It swaps schema and object for table name
        /// and adds column, old value and new value from BeforeAfterValue. It offers only database
        /// operations, taken from DatabaseOperationTypesBA, and has no object type, server
        /// operation or text data entries.
        /// </summary>
        public static IEnumerable<ItemConditionProperty> BuildItemConditionPropertiesBA(MainViewModel mainModel,
            Models.AlertViewModel alertModel = null)
        {
            var itemConditionPropertyDatabase = new ItemConditionProperty(
                _<BeforeAfterAuditEvent>.GetName(c => c.DatabaseName),
                typeof (AdvancedObjectNameValueControl), mainModel, description: "Database name",
                matchingOperations: GetStringOperations(), affectedModel: alertModel,
                parentType: typeof (BeforeAfterAuditEvent).Name);

            var itemConditionPropertyTableName = new ItemConditionProperty(
                _<BeforeAfterAuditEvent>.GetName(c => c.TableName), typeof (AdvancedObjectNameValueControl),
                mainModel, description: "Table name", matchingOperations: GetStringOperations(), affectedModel: alertModel,
                parentType: typeof (BeforeAfterAuditEvent).Name);

            var itemConditionPropertyLoginName = new ItemConditionProperty(
                _<BeforeAfterAuditEvent>.GetName(c => c.LoginName), typeof (AdvancedObjectNameValueControl),
                mainModel, description: "Login name", matchingOperations: GetStringOperations(), affectedModel: alertModel,
                parentType: typeof (BeforeAfterAuditEvent).Name);

            var itemConditionPropertyApplication = new ItemConditionProperty(
                _<BeforeAfterAuditEvent>.GetName(c => c.ApplicationName),
                typeof (AdvancedObjectNameValueControl), mainModel,
                description: "Application name", matchingOperations: GetStringOperations(), affectedModel: alertModel,
                parentType: typeof (BeforeAfterAuditEvent).Name);

            // Unlike the neighbouring entries, client host is keyed on AuditEvent's ClientHostName
            // with AuditEvent as its parent type.
            var itemConditionPropertyClientHost = new ItemConditionProperty(_<AuditEvent>.GetName(p => p.ClientHostName),
                typeof (ConditionValueTextBox), description: "Client host",
                matchingOperations: GetStringOperations(), affectedModel: alertModel, parentType: typeof(AuditEvent).Name);

            // Column, old value and new value carry BeforeAfterValue as parent type, so their
            // conditions address per-column values rather than the event. Old and new values
            // filter on the string forms of the values.
            var itemConditionPropertyColumnName = new ItemConditionProperty(
                _<BeforeAfterValue>.GetName(c => c.Column), typeof (ConditionValueTextBox), mainModel,
                description: "Column name", matchingOperations: GetStringOperations(), affectedModel: alertModel,
                parentType: typeof (BeforeAfterValue).Name);

            var itemConditionPropertyOldValue = new ItemConditionProperty(
                _<BeforeAfterValue>.GetName(c => c.BeforeValueString), typeof (ConditionValueTextBox), mainModel,
                description: "Old value", matchingOperations: GetStringOperations(), affectedModel: alertModel,
                parentType: typeof (BeforeAfterValue).Name);

            var itemConditionPropertyNewValue = new ItemConditionProperty(
                _<BeforeAfterValue>.GetName(c => c.AfterValueString), typeof (ConditionValueTextBox), mainModel,
                description: "New value", matchingOperations: GetStringOperations(), affectedModel: alertModel,
                parentType: typeof (BeforeAfterValue).Name);

            // Database operation here also names AuditEvent.Operation and the AuditEvent parent
            // type, with the BA operation item set.
            var itemConditionPropertyDatabaseOperation = new ItemConditionProperty("DatabaseOperation",
                typeof (OperationFilterValueControl),
                description: "Database operation",
                items: Mappings.DatabaseOperationTypesBA,
                matchingOperations: ItemConditionPropertyFactory.GetMatchingOperationsFromPropertyType(typeof (OperationType)), propertyName: _<AuditEvent>.GetName(p => p.Operation), parentType: typeof (AuditEvent).Name);

            var items = new List<ItemConditionProperty>
            {
                itemConditionPropertyDatabase,
                itemConditionPropertyClientHost,
                itemConditionPropertyTableName,
                itemConditionPropertyDatabaseOperation,
                itemConditionPropertyLoginName,
                itemConditionPropertyApplication,
                itemConditionPropertyColumnName,
                itemConditionPropertyOldValue,
                itemConditionPropertyNewValue
            };

            // The resulting order runs Application name, Client host, Column name, Database name,
            // Database operation, Login name, New value, Old value, Table name.
            return items.OrderBy(p => p.Description).ToList();
        }

        /// <summary>
        /// Converts an editor condition and its subtree into a Condition. Children are converted
        /// first, depth-first, and a child whose conversion yields null is dropped. Values are
        /// normalised so that "no value" is always stored as null.
        /// </summary>
        public static Condition ToCondition(this ItemCondition itemCondition)
        {
            if (itemCondition == null) return null;

            var condition = new Condition();

            foreach (ItemCondition childCondition in itemCondition.ChildConditions)
            {
                var conditionChild = ToCondition(childCondition);

                if (conditionChild != null)
                {
                    condition.NextConditions.Add(conditionChild);
                }
            }

            condition.MatchingOperation = itemCondition.MatchingOperation;
            condition.LogicalOperator = itemCondition.LogicalOperator;
            // ParentType and both names come from the catalog entry that GetPropertyItem returns.
            condition.ParentType = itemCondition.GetPropertyItem().ParentType;
            // PropertyName takes the entry's Tag when it is set, otherwise its Name. Tag always
            // gets the Name, so two entries that map to the same property stay distinguishable
            // when the condition is reloaded.
            condition.PropertyName = (string) itemCondition.GetPropertyItem().Tag ?? itemCondition.GetPropertyItem().Name;
            condition.Tag = itemCondition.GetPropertyItem().Name;
            condition.IsCaseSensitive = itemCondition.IsCaseSensitive;

            var values = itemCondition.Values;

            // Null values stay null.
            if (values == null)
            {
                condition.Values = null;

                return condition;
            }

            var valuesList = values.ToList<object>();

            // An empty value list is also stored as null, so consumers see a single "no value"
            // form.
            if (!valuesList.Any())
            {
                condition.Values = null;

                return condition;
            }

            // convert single string values to List<string>
            if (condition.PropertyName == _<BeforeAfterValue>.GetName(p => p.Column)
                || condition.PropertyName == _<BeforeAfterValue>.GetName(p => p.BeforeValue)
                || condition.PropertyName == _<BeforeAfterValue>.GetName(p => p.Value)
                || condition.PropertyName == _<BeforeAfterValue>.GetName(p => p.BeforeValueString)
                || condition.PropertyName == _<BeforeAfterValue>.GetName(p => p.AfterValueString)
                || condition.PropertyName == _<BeforeAfterAuditEvent>.GetName(p => p.TableName) ||
                _<AuditEvent>.Property(condition.PropertyName).PropertyType != typeof (string))
            {
                // Column, value and table properties keep their values untouched, as does any
                // AuditEvent property whose type is not string (for example Operation or
                // ObjectType). The AuditEvent property lookup is evaluated only when none of the
                // name comparisons match.
                condition.Values = valuesList;

                return condition;
            }

            // For AuditEvent string properties, entries that are not strings, null or empty are
            // removed. For example, ["dbo", "", null] becomes ["dbo"].
            var stringList =
                valuesList.Select(v => v as string)
                    .Where(sv => !string.IsNullOrEmpty(sv))
                    .ToList();

            // If filtering leaves nothing, the result is null, just as for an empty input.
            if (!stringList.Any())
            {
                condition.Values = null;

                return condition;
            }

            // The strings are cast back to object because Condition.Values holds objects.
            condition.Values = stringList.Cast<object>().ToList();

            return condition;
        }

        /// <summary>
        /// Inverse of ToCondition. It rebuilds the editor tree recursively and keeps child order.
        /// CurrentPropertyPath receives the editor key from GetPropertyName rather than the raw
        /// property name, and Values is assigned as it stands.
        /// </summary>
        public static ItemCondition ToItemCondition(this Condition condition)
        {
            if (condition == null) return null;

            var tag = GetPropertyName(condition);

            var itemCondition = new ItemCondition
            {
                MatchingOperation = condition.MatchingOperation,
                LogicalOperator = condition.LogicalOperator,
                CurrentPropertyPath = tag,
                ParentType = condition.ParentType,
                Values = condition.Values,
                IsCaseSensitive = condition.IsCaseSensitive
            };

            foreach (Condition childCondition in condition.NextConditions)
                itemCondition.ChildConditions.Add(ToItemCondition(childCondition));

            return itemCondition;
        }

        private static string GetPropertyName(Condition condition)
        {
            // A Tag written by ToCondition wins, because it already names the exact catalog entry.
            if (condition.Tag != null)
            {
                return condition.Tag.ToString();
            }

            // Untagged Operation conditions choose their editor entry from the first value. An
            // empty list, or a first value that is a database operation, gives
            // "DatabaseOperation", and anything else gives "ServerOperation". Values must be a
            // List<object> of OperationType items for this cast.
            if (condition.PropertyName == _<AuditEvent>.GetName(c => c.Operation))
            {
                var operations = ((List<object>)condition.Values).Cast<OperationType>().ToList();

                return !operations.Any() || Mappings.IsDatabaseOperation(operations[0]) ? "DatabaseOperation" : "ServerOperation";
            }

            // Every other untagged condition uses its property name as the editor key.
            return condition.PropertyName;
        }

        /// <summary>
        /// The four text operations offered by every string entry in both catalogs. A new array is
        /// built on each call.
        /// </summary>
        private static IEnumerable<MatchingOperation> GetStringOperations()
        {
            return new[]
            {
                MatchingOperation.Equals,
                MatchingOperation.StartsWith,
                MatchingOperation.EndsWith,
                MatchingOperation.Contains,
            };
        }
    }
}
