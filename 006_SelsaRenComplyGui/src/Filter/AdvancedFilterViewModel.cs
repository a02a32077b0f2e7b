/*
 * Edits the audit filter as a tree of ItemCondition objects under a RootCondition whose children
 * hold the filter, converting to and from the Condition lists stored in an AuditingConfiguration.
 * The constructor loads ConfigurationSource.FilterConditions into that tree and builds the
 * selectable properties. Save writes the tree back, while SaveState and RollbackState keep and
 * restore copies in TempConditions. HookOnEvents attaches handlers that set IsDirty on edits and
 * is paired with UnhookFromEvents so they are attached once. Validate marks conditions without
 * usable values through HighlightValue, and SetDirty clears that mark on the edited condition.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using SelsaRen.Comply.Gui.AdvancedFilter;
using SelsaRen.Comply.Gui.Manage;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;
using Condition = SelsaRen.Comply.Shared.Alerts.Condition;
using SelsaRen.Comply.Shared.DotNet;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Packages;

namespace SelsaRen.Comply.Gui.Filter
{
    public class AdvancedFilterViewModel : BaseViewModel<AdvancedFilterViewModel, MainFilterViewModel>
    {
        /// <summary>
        /// excludeServerFilter leaves the Server property out of Properties, both here and on each
        /// rebuild after the server list changes. Dirty tracking starts only after HookOnEvents is
        /// called, which AdvancedFilter does.
        /// </summary>
        public AdvancedFilterViewModel(MainFilterViewModel mainFilterModel, AuditingConfiguration auditingConfiguration, bool excludeServerFilter)
            : base(mainFilterModel)
        {
            TempConditions = new BindingListEx<ItemCondition>();
            ConfigurationSource = auditingConfiguration;
            Properties = GetConditionPropertiesForFilter(excludeServerFilter);
            RootCondition = new ItemCondition();
            RootCondition.ChildConditions.AddRange(ConvertConditions(ConfigurationSource.FilterConditions), false);
            // Adding, deleting or moving a server rebuilds Properties so the Server choices are
            // created again; other change types such as ItemChanged or Reset leave the list as it
            // is.
            MainFilterModel.ManageContainerModel.MainModel.AuditingServers.ListChanged += (sender, e) =>
                {
                    if(e.ListChangedType == ListChangedType.ItemAdded
                        || e.ListChangedType == ListChangedType.ItemDeleted
                        || e.ListChangedType == ListChangedType.ItemMoved)
                    {
                        // Handlers are detached around the replacement so RootCondition events
                        // raised while Properties changes do not reach SetDirty, then attached
                        // again once.
                        UnhookFromEvents();
                        Properties = GetConditionPropertiesForFilter(excludeServerFilter);
                        HookOnEvents();
                    }
                };
        }

        /*START Backup data*/
        private BindingListEx<ItemCondition> TempConditions { get; set; }
        /*END*/

        private IEnumerable<ItemConditionProperty> m_properties;
        /// <summary>
        /// AdvancedFilter watches this property and forwards each new value to its condition
        /// control.
        /// </summary>
        public IEnumerable<ItemConditionProperty> Properties
        {
            get { return m_properties; }
            set { SetProperty(p => p.Properties, ref m_properties, value); }
        }

        public MainFilterViewModel MainFilterModel
        {
            get { return ParentModel; }
        }

        private ItemCondition m_rootCondition;
        /// <summary>
        /// HookOnEvents and UnhookFromEvents act on whichever instance is current when they run, so
        /// replacing this object calls for unhooking before the assignment and hooking after it.
        /// </summary>
        public ItemCondition RootCondition
        {
            get { return m_rootCondition; }
            set { SetProperty(p => p.RootCondition, ref m_rootCondition, value); }
        }

        /// <summary>
        /// The configuration whose FilterConditions are loaded in the constructor and overwritten
        /// by Save.
        /// </summary>
        public AuditingConfiguration ConfigurationSource { get; set; }

        /// <summary>
        /// Handles both ChildAdded and ChildRemoved, so adding or removing a child marks the model
        /// dirty.
        /// </summary>
        private void RootCondition_ChildAdded(object sender, EventArgs<ItemCondition> e)
        {
            IsDirty = true;
        }


        /// <summary>
        /// AdvancedFilter calls UnhookFromEvents just before this, so each handler ends up attached
        /// once.
        /// </summary>
        public void HookOnEvents()
        {
            RootCondition.ChildAdded += RootCondition_ChildAdded;
            RootCondition.ChildRemoved += RootCondition_ChildAdded;
            RootCondition.ChainValuesChanged += SetDirty;
            RootCondition.ChainLogicalOperatorChanged += SetDirty;
            RootCondition.ChainMatchingOperationChanged += SetDirty;
            RootCondition.ChainCurrentPropertyChanged += SetDirty;
        }

        public void UnhookFromEvents()
        {
            RootCondition.ChildAdded -= RootCondition_ChildAdded;
            RootCondition.ChildRemoved -= RootCondition_ChildAdded;
            RootCondition.ChainValuesChanged -= SetDirty;
            RootCondition.ChainLogicalOperatorChanged -= SetDirty;
            RootCondition.ChainMatchingOperationChanged -= SetDirty;
            RootCondition.ChainCurrentPropertyChanged -= SetDirty;
        }

        /// <summary>
        /// A value, logical operator, matching operation or property change anywhere in the chain
        /// clears HighlightValue on the sender, which removes a mark left by Validate, and flags
        /// unsaved edits.
        /// </summary>
        private void SetDirty(object sender, EventArgs e)
        {
            ItemCondition condition = sender as ItemCondition;
            condition.HighlightValue = false;

            IsDirty = true;
        }

        /// <summary>
        /// Replaces the configuration's previous filter with the converted tree. It does not call
        /// Validate or reset IsDirty.
        /// </summary>
        public void Save()
        {
            ConfigurationSource.FilterConditions.Clear();
            ConfigurationSource.FilterConditions.AddRange(ConvertItemConditions(RootCondition.ChildConditions));
        }

        /// <summary>
        /// Walks every condition in the flattened tree, not only the top-level ones, and keeps
        /// going after a failure so each invalid condition is highlighted. It returns true only
        /// when none fail.
        /// </summary>
        public bool Validate()
        {
            bool allConditionsAreValid = true;
            foreach (ItemCondition p in RootCondition.GetChildrenFlattened())
            {
                bool isConditionValid = true;
                if (p.Values == null)
                {
                    isConditionValid = false;
                }
                else
                {
                    IEnumerable<object> newValues = p.Values.CastToBase<object>();
                    // An empty value list fails for any type, while a non-empty list of non-string
                    // values, such as {3}, passes.
                    if (newValues.Count() == 0)
                    {
                        isConditionValid = false;
                    }
                    else if (newValues.FirstOrDefault() is string)
                    {
                        // The type check looks only at the first value. Strings fail only when all
                        // of them are blank: {"", "  "} fails, while {"", "abc"} passes.
                        isConditionValid = !newValues.All(s => (s as string).IsNullOrWhiteSpace());
                    }
                }

                if (!isConditionValid)
                {
                    allConditionsAreValid = false;
                }

                // Conditions that pass get their highlight cleared, so corrected entries lose an
                // earlier mark.
                p.HighlightValue = !isConditionValid;
            }

            return allConditionsAreValid;
        }

        /// <summary>
        /// Fills the children with fresh copies from TempConditions, so the same snapshot serves a
        /// later rollback too. If SaveState was never called the snapshot is empty and the root is
        /// left with no children.
        /// </summary>
        public void RollbackState()
        {
            RootCondition.ChildConditions.Clear();
            RootCondition.ChildConditions.AddRange(TempConditions.Select(p => p.Copy()), false);
            IsDirty = false;
        }

        /// <summary>
        /// Keeps copies of the current top-level children for RollbackState. IsDirty is reset
        /// because the tree now matches the snapshot.
        /// </summary>
        public void SaveState()
        {
            TempConditions.Clear();
            TempConditions.AddRange(RootCondition.ChildConditions.Select(p => p.Copy()), false);
            IsDirty = false;
        }

        /// <summary>
        /// Maps the editor tree to stored Conditions, recursively: ChildConditions become
        /// NextConditions at every depth. A null input gives an empty list.
        /// </summary>
        public static IEnumerable<Condition> ConvertItemConditions(IEnumerable<ItemCondition> items)
        {
            List<Condition> conditions = new List<Condition>();
            if (items == null)
            {
                return conditions;
            }

            foreach (ItemCondition p in items)
            {
                Condition r = new Condition();
                r.MatchingOperation = p.MatchingOperation;
                r.LogicalOperator = p.LogicalOperator;
                // PropertyName prefers the property item's Tag and falls back to its Name, while
                // Tag always stores the Name. ConvertConditions reads Tag first, so reloading
                // selects the same property item even when the stored PropertyName differs from
                // it.
                r.PropertyName = (string)p.GetPropertyItem().Tag ?? p.GetPropertyItem().Name;
                r.Tag = p.GetPropertyItem().Name;
                r.Values = p.Values.ToList<object>();
                r.NextConditions.AddRange(ConvertItemConditions(p.ChildConditions));
                conditions.Add(r);
            }

            return conditions;
        }

        /// <summary>
        /// Inverse of ConvertItemConditions: NextConditions become ChildConditions at every depth,
        /// and a null list gives an empty result.
        /// </summary>
        public static IEnumerable<ItemCondition> ConvertConditions(IEnumerable<Condition> conditions)
        {
            List<ItemCondition> items = new List<ItemCondition>();
            if (conditions == null)
            {
                return items;
            }

            foreach (Condition c in conditions)
            {
                ItemCondition p = new ItemCondition();
                p.MatchingOperation = c.MatchingOperation;
                p.LogicalOperator = c.LogicalOperator;
                p.CurrentPropertyPath = (string)c.Tag ?? c.PropertyName;
                // The cast requires Values to be a List<object> at runtime, which is the type
                // ConvertItemConditions stores.
                p.Values = (List<object>)c.Values;
                p.ChildConditions.AddRange(ConvertConditions(c.NextConditions), false);
                items.Add(p);
            }

            return items;
        }

        private IEnumerable<ItemConditionProperty> GetConditionPropertiesForFilter(bool excludeServerFilter)
        {
            IEnumerable<InstanceName> servers = MainFilterModel.ManageContainerModel.MainModel.AuditingServers.Select(s => s.ServerId.Name);
            // Offers each auditing server's InstanceName, showing FullName in the list and storing
            // AccessName as the condition value, with only Equals and NotEquals allowed.
            var serverFilter = new ItemConditionProperty(
                    name: _<AuditEvent>.GetName(c => c.ServerName),
                    controlType: typeof(ConditionValueListBox),
                    control: null,
                    description: "Server",
                    items: servers,
                    displayMemberPath: _<InstanceName>.GetName(p => p.FullName),
                    valueMemberPath: _<InstanceName>.GetName(p => p.AccessName),
                    singleSelectOnly: true,
                    matchingOperations: new MatchingOperation[] { MatchingOperation.Equals, MatchingOperation.NotEquals, }
                    );
            var databaseFilter = new ItemConditionProperty(
                        name: _<AuditEvent>.GetName(c => c.DatabaseName),
                        controlType: typeof(AdvancedObjectNameValueControl),
                        control: MainFilterModel.ManageContainerModel.MainModel,
                        description: "Database name",
                        singleSelectOnly: true,
                        matchingOperations: ItemConditionPropertyFactory.GetMatchingOperationsFromPropertyType(typeof(string)));

            var schemaFilter = new ItemConditionProperty(
                        name: _<AuditEvent>.GetName(c => c.SchemaName),
                        controlType: typeof(AdvancedObjectNameValueControl),
                        control: MainFilterModel.ManageContainerModel.MainModel,
                        description: "Schema name",
                        singleSelectOnly: true,
                        matchingOperations: ItemConditionPropertyFactory.GetMatchingOperationsFromPropertyType(typeof(string)));

            var objectNameFilter = new ItemConditionProperty(
                        name: _<AuditEvent>.GetName(c => c.ObjectName),
                        controlType: typeof(AdvancedObjectNameValueControl),
                        control: MainFilterModel.ManageContainerModel.MainModel,
                        description: "Object name",
                        singleSelectOnly: true,
                        matchingOperations: ItemConditionPropertyFactory.GetMatchingOperationsFromPropertyType(typeof(string)));

            var loginFilter = new ItemConditionProperty(
                        name: _<AuditEvent>.GetName(c => c.LoginName),
                        controlType: typeof(AdvancedObjectNameValueControl),
                        control: MainFilterModel.ManageContainerModel.MainModel,
                        description: "Login name",
                        singleSelectOnly: true,
                        matchingOperations: ItemConditionPropertyFactory.GetMatchingOperationsFromPropertyType(typeof(string)));

            var applicationFilter = new ItemConditionProperty(
                        name: _<AuditEvent>.GetName(c => c.ApplicationName),
                        controlType: typeof(AdvancedObjectNameValueControl),
                        control: MainFilterModel.ManageContainerModel.MainModel,
                        description: "Application name",
                        singleSelectOnly: true,
                        matchingOperations: ItemConditionPropertyFactory.GetMatchingOperationsFromPropertyType(typeof(string)));

            // Object types come from the SqlObjectType enum through the factory instead of a
            // hand-built property.
            var objectTypeFilter = ItemConditionPropertyFactory.CreateFromEnum(typeof(SqlObjectType),
                        propertyName: _<AuditEvent>.GetName(c => c.ObjectType),
                        description: "Object type");

            // Server and database operations are two properties with different names that both
            // target AuditEvent.Operation, each with its own choice list from Mappings.
            var operationFilter = new ItemConditionProperty(
                        name: "ServerOperation",
                        controlType: typeof(OperationFilterValueControl),
                        description: "Server operation",
                        items: Mappings.ServerOperationTypes,
                        matchingOperations: ItemConditionPropertyFactory.GetMatchingOperationsFromPropertyType(typeof(OperationType)),
                        propertyName: _<AuditEvent>.GetName(p => p.Operation));

            var operationXFilter = new ItemConditionProperty(
                        name: "DatabaseOperation",
                        controlType: typeof(OperationFilterValueControl),
                        description: "Database operation",
                        items: Mappings.DatabaseOperationTypes,
                        matchingOperations: ItemConditionPropertyFactory.GetMatchingOperationsFromPropertyType(typeof(OperationType)),
                        propertyName: _<AuditEvent>.GetName(p => p.Operation));

            var clientHostFilter = new ItemConditionProperty(
                        name: _<AuditEvent>.GetName(p => p.ClientHostName),
                        controlType: typeof(ConditionValueTextBox),
                        description: "Client host",
                        matchingOperations: ItemConditionPropertyFactory.GetMatchingOperationsFromPropertyType(typeof(string)));

            var textDataFilter = new ItemConditionProperty(
                        name: _<AuditEvent>.GetName(p => p.TextData),
                        controlType: typeof(ConditionValueTextBox),
                        description: "Text data",
                        matchingOperations: ItemConditionPropertyFactory.GetMatchingOperationsFromPropertyType(typeof(string)));

            // The order written here does not matter, because the result is sorted below.
            List<ItemConditionProperty> r = new List<ItemConditionProperty>()
            {
                databaseFilter,
                schemaFilter,
                objectNameFilter,
                loginFilter,
                applicationFilter,
                objectTypeFilter,
                operationXFilter,
                clientHostFilter,
                textDataFilter,
                operationFilter,
            };

            // The server entry is appended last, and the sort then places it with the others.
            if(!excludeServerFilter)
            {
                r.Add(serverFilter);
            }

            // Sorted by Description for display. With the server entry included, "Server" falls
            // between "Schema name" and "Server operation".
            return r.OrderBy(p => p.Description).ToList();
        }
    }
}
