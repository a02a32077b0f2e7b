/*
 * Edits the before/after settings for one server: a database selection plus a tree of filter
 * conditions over audit-event fields. The constructor fills the database list, turns the
 * configured filter conditions into children of a root condition, takes a baseline with SaveState,
 * and starts an asynchronous check for legacy databases. Edits in the database model, or in the
 * condition tree once HookOnEvents is called, set IsDirty. SaveState and RollbackState move deep
 * copies between the live tree and TempConditions. Save sends the built configuration and only
 * re-baselines on success. UpgradeBeforeAfter switches the upgrade indicators around a single
 * service request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using _ = SelsaRen.Comply._<SelsaRen.Comply.Shared.Packages.AuditEvent>;
using SelsaRen.Comply.Gui.AdvancedFilter;
using SelsaRen.Comply.Gui.Filter.DatabasesContainer;
using SelsaRen.Comply.Gui;
using SelsaRen.Comply.Gui.Manage;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.DotNet;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Packages;

namespace SelsaRen.Comply.Gui.Filter.BeforeAfter
{
    /// <summary>
    /// The parent supplies the shared configuration and the main filter model, and all requests go
    /// to the service for ServerId.
    /// </summary>
    public class BeforeAfterControlViewModel : BaseViewModel<BeforeAfterControlViewModel, ManageContainerViewModel>
    {
        #region Fields

        /// <summary>
        /// Set from the legacy-database check and cleared when an upgrade starts.
        /// </summary>
        private bool _isUpgradeVisible;
        /// <summary>
        /// True only while an upgrade request is waiting for its reply.
        /// </summary>
        private bool _isUpgradeProgressVisible;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="BeforeAfterControlViewModel"/> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="serverId">The server identifier.</param>
        /// <param name="beforeAfterConfiguration">The before after configuration.</param>
        public BeforeAfterControlViewModel(ManageContainerViewModel parent, InstanceId serverId,
            BeforeAfterConfiguration beforeAfterConfiguration)
            : base(parent)
        {
            DatabasesModel = new DatabasesFilterViewModel(serverId);
            // The handler sets IsDirty to true whenever the database model's flag changes,
            // whatever the new value, so SaveState and RollbackState clear this flag only as their
            // last step, after the database model's own call.
            DatabasesModel.Property(p => p.IsDirty).WhenChangedExecute((model, propertyName) => { this.IsDirty = true; });
            ServerId = serverId;
            // The database list comes from the parent's stored configuration, while the conditions
            // below come from the beforeAfterConfiguration argument.
            DatabasesModel.Databases.AddRange(BeforeAfterHelper.ToDatabasesModelList(parent.Configuration.BeforeAfterConfiguration, serverId));
            // Must exist before SaveState below, which clears and refills it.
            this.TempConditions = new BindingListEx<ItemCondition>();
            this.ConfigurationSource = beforeAfterConfiguration;
            // Reads the parent model through MainFilterModel, so the base constructor must already
            // have stored the parent.
            this.Properties = GetConditionPropertiesForFilter();
            this.RootCondition = new ItemCondition();
            // With no configuration the root condition stays empty, and the baseline taken below
            // is an empty condition list.
            if (this.ConfigurationSource != null)
            {
                this.RootCondition.ChildConditions.AddRange(AdvancedFilterViewModel.ConvertConditions(this.ConfigurationSource.FilterConditions), false);
            }

           // Makes the loaded conditions the rollback baseline and starts the model clean.
           this.SaveState();

            this.IsUpgradeVisible = false;
            this.IsUpgradeProgressVisible = false;

            // Not awaited: the constructor returns before the reply, and IsUpgradeVisible may turn
            // true later.
            CheckForUpgrade();
        }

        /// <summary>
        /// Gets the server identifier.
        /// </summary>
        /// <value>
        /// The server identifier.
        /// </value>
        public InstanceId ServerId { get; private set; }

        /// <summary>
        /// Gets the databases model.
        /// </summary>
        /// <value>
        /// The databases model.
        /// </value>
        public DatabasesFilterViewModel DatabasesModel { get; private set; }

        public bool IsUpgradeVisible
        {
            get
            {
                return _isUpgradeVisible;
            }
            set
            {
                // SetProperty stores the value in the backing field and goes through the base
                // class's change notification, so bound controls follow it.
                SetProperty(p => p.IsUpgradeVisible, ref this._isUpgradeVisible, value);
            }
        }

        public bool IsUpgradeProgressVisible
        {
            get
            {
                return _isUpgradeProgressVisible;
            }
            set
            {
                SetProperty(p => p.IsUpgradeProgressVisible, ref this._isUpgradeProgressVisible, value);
            }
        }

        /// <summary>
        /// Saves the state.
        /// </summary>
        public virtual void SaveState()
        {
            // The database model snapshots its own state. The conditions are snapshotted
            // separately below.
            this.DatabasesModel.SaveState();
            this.TempConditions.Clear();
            // Stores copies, so later edits to the live conditions cannot change the snapshot.
            this.TempConditions.AddRange(this.RootCondition.ChildConditions.Select(p => p.Copy()));
            this.IsDirty = false;
        }

        /// <summary>
        /// Rollbacks the state.
        /// </summary>
        public virtual void RollbackState()
        {
            // The database model restores its own state. The condition tree is restored separately
            // below.
            this.DatabasesModel.RollbackState();
            this.RootCondition.ChildConditions.Clear();
            // Copies again, so the snapshot stays intact for any later rollback.
            this.RootCondition.ChildConditions.AddRange(this.TempConditions.Select(p => p.Copy()));
            this.IsDirty = false;
        }

        /// <summary>
        /// Gets or sets the root condition.
        /// </summary>
        /// <value>
        /// The root condition.
        /// </value>
        public ItemCondition RootCondition
        {
            get
            {
                return this.m_rootCondition;
            }
            set
            {
                this.SetProperty(p => p.RootCondition, ref this.m_rootCondition, value);
            }
        }
        /// <summary>
        /// Backing field for RootCondition. The constructor replaces it with a new condition on
        /// every construction.
        /// </summary>
        private ItemCondition m_rootCondition;

        /// <summary>
        /// Gets or sets the configuration source.
        /// </summary>
        /// <value>
        /// The configuration source.
        /// </value>
        public BeforeAfterConfiguration ConfigurationSource { get; set; }

        /// <summary>
        /// Gets or sets the temp conditions.
        /// </summary>
        /// <value>
        /// The temp conditions.
        /// </value>
        private BindingListEx<ItemCondition> TempConditions { get; set; }

        /// <summary>
        /// Gets or sets the properties.
        /// </summary>
        /// <value>
        /// The properties.
        /// </value>
        public IEnumerable<ItemConditionProperty> Properties
        {
            get
            {
                return this.m_properties;
            }
            set
            {
                this.SetProperty(p => p.Properties, ref this.m_properties, value);
            }
        }
        private IEnumerable<ItemConditionProperty> m_properties;

        /// <summary>
        /// Gets the main filter model.
        /// </summary>
        /// <value>
        /// The main filter model.
        /// </value>
        public MainFilterViewModel MainFilterModel
        {
            get
            {
                // Not cached; each read goes to the parent, so it follows whatever filter model
                // the parent currently has.
                return ParentModel.MainFilterModel;
            }
        }

        /// <summary>
        /// Hooks on the root condition events.
        /// </summary>
        public void HookOnEvents()
        {
            // Not called by the constructor. Callers must hook, and later unhook, themselves. Each
            // call adds another subscription, so calls must pair one-to-one. Both methods act on
            // the current RootCondition, so swap the root only while unhooked.
            this.RootCondition.ChildAdded += this.RootCondition_ChildAdded;
            // Removal reuses the add handler, because both only need to mark the model dirty.
            this.RootCondition.ChildRemoved += this.RootCondition_ChildAdded;
            this.RootCondition.ChainValuesChanged += this.SetDirty;
            this.RootCondition.ChainLogicalOperatorChanged += this.SetDirty;
            this.RootCondition.ChainMatchingOperationChanged += this.SetDirty;
            this.RootCondition.ChainCurrentPropertyChanged += this.SetDirty;
        }

        /// <summary>
        /// Unhooks from the root condition events.
        /// </summary>
        public void UnhookFromEvents()
        {
            this.RootCondition.ChildAdded -= this.RootCondition_ChildAdded;
            this.RootCondition.ChildRemoved -= this.RootCondition_ChildAdded;
            this.RootCondition.ChainValuesChanged -= this.SetDirty;
            this.RootCondition.ChainLogicalOperatorChanged -= this.SetDirty;
            this.RootCondition.ChainMatchingOperationChanged -= this.SetDirty;
            this.RootCondition.ChainCurrentPropertyChanged -= this.SetDirty;
        }

        #region Event handlers

        /// <summary>
        /// Sets the dirty.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void SetDirty(object sender, EventArgs e)
        {
            var itemCondition = sender as ItemCondition;
            // Clears any highlight that Validate set on the edited condition, so a corrected value
            // stops looking invalid.
            itemCondition.HighlightValue = false;
            this.IsDirty = true;
        }

        /// <summary>
        /// Marks the model dirty when a child condition is added or removed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs&lt;ItemCondition&gt;"/> instance containing the event data.</param>
        private void RootCondition_ChildAdded(object sender, EventArgs<ItemCondition> e)
        {
            this.IsDirty = true;
        }

        #endregion

        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <returns></returns>
        public bool Validate()
        {
            bool check = true;
            // Checks every condition in the tree, not only the root's direct children.
            foreach (var c in RootCondition.GetChildrenFlattened())
            {
                bool conditionCheck = true;
                // A condition fails if it has no value list, an empty list, or string values that
                // are all null or whitespace. For example, {"", " "} fails, {"", "dbo"} passes,
                // and {0} passes, because non-string values only need to be present.
                if (c.Values == null)
                {
                    conditionCheck = false;
                }
                else
                {
                    var values = c.Values.CastToBase<object>();
                    if (values.Count() == 0)
                    {
                        conditionCheck = false;
                    }
                    else if (values.FirstOrDefault() is string)
                    {
                        conditionCheck = !values.All(s => StringHelper.IsNullOrWhiteSpace(s as string));
                    }
                }

                if (!conditionCheck)
                {
                    // The loop does not stop at the first failure, so every invalid condition gets
                    // highlighted in one pass.
                    check = false;
                }

                // Also clears the highlight on conditions that now pass.
                c.HighlightValue = !conditionCheck;
            }

            return check;
        }

        /// <summary>
        /// Gets the condition properties for filter.
        /// </summary>
        /// <returns></returns>
        private IEnumerable<ItemConditionProperty> GetConditionPropertiesForFilter()
        {
            // The five name properties share the AdvancedObjectNameValueControl editor, the main
            // model and string matching operations. They differ only in the audit-event field and
            // the label.
            ItemConditionProperty databaseNameProperty = new ItemConditionProperty(
                _.GetName((AuditEvent c) => c.DatabaseName),
                typeof(AdvancedObjectNameValueControl),
                MainFilterModel.ManageContainerModel.MainModel, "Database name",
                null, null, null, true,
                ItemConditionPropertyFactory.GetMatchingOperationsFromPropertyType(typeof(string)));

            ItemConditionProperty schemaNameProperty = new ItemConditionProperty(
                _.GetName((AuditEvent c) => c.SchemaName),
                typeof(AdvancedObjectNameValueControl),
                MainFilterModel.ManageContainerModel.MainModel, "Schema name",
                null, null, null, true,
                ItemConditionPropertyFactory.GetMatchingOperationsFromPropertyType(typeof(string)));

            ItemConditionProperty objectNameProperty = new ItemConditionProperty(
                _.GetName((AuditEvent c) => c.ObjectName),
                typeof(AdvancedObjectNameValueControl),
                MainFilterModel.ManageContainerModel.MainModel, "Object name",
                null, null, null, true,
                ItemConditionPropertyFactory.GetMatchingOperationsFromPropertyType(typeof(string)));

            ItemConditionProperty loginNameProperty = new ItemConditionProperty(
                _.GetName((AuditEvent c) => c.LoginName),
                typeof(AdvancedObjectNameValueControl),
                MainFilterModel.ManageContainerModel.MainModel, "Login name",
                null, null, null, true,
                ItemConditionPropertyFactory.GetMatchingOperationsFromPropertyType(typeof(string)));


            ItemConditionProperty applicationNameProperty = new ItemConditionProperty(
                _.GetName((AuditEvent c) => c.ApplicationName),
                typeof(AdvancedObjectNameValueControl),
                MainFilterModel.ManageContainerModel.MainModel, "Application name",
                null, null, null, true,
                ItemConditionPropertyFactory.GetMatchingOperationsFromPropertyType(typeof(string)));

            // Uses a literal property name. The Operation field name and the before/after
            // operation mapping are passed as separate arguments, and matching operations come
            // from OperationType rather than string.
            ItemConditionProperty databaseOperationsProperty = new ItemConditionProperty(
                "DatabaseOperation", typeof(OperationFilterValueControl),
                null, "Database operation",
                SelsaRen.Comply.Shared.Event.Mappings.DatabaseOperationTypesBA, null, null, false,
                ItemConditionPropertyFactory.GetMatchingOperationsFromPropertyType(typeof(OperationType)),
                _.GetName((AuditEvent c) => c.Operation), null, null);

            // Client host uses a plain text box and no model, unlike the other string properties.
            ItemConditionProperty clientHostNameProperty = new ItemConditionProperty(
                _.GetName((AuditEvent p) => p.ClientHostName),
                typeof(ConditionValueTextBox), null, "Client host",
                null, null, null, false,
                ItemConditionPropertyFactory.GetMatchingOperationsFromPropertyType(typeof(string)));

            var formats = new List<ItemConditionProperty>
            {
                databaseNameProperty,
                schemaNameProperty,
                objectNameProperty,
                loginNameProperty,
                applicationNameProperty,
                databaseOperationsProperty,
                clientHostNameProperty
            };

            // Sorted by label, so the list reads Application name, Client host, Database name,
            // Database operation, Login name, Object name, Schema name.
            return formats.OrderBy(p => p.Description).ToList();
        }

        /// <summary>
        /// Saves internal and database configuration.
        /// </summary>
        /// <returns>The success of the save operation.</returns>
        internal async Task<Tuple<bool, string>> Save()
        {
            // The message carries the configuration built from the current edits, addressed to
            // ServerId.
            CommBeforeAfterSendConfiguration commSendBeforeAfterConfiguration = new CommBeforeAfterSendConfiguration();
            BeforeAfterConfiguration beforeAfterConfiguration = this.ToBeforeAfterConfiguration();

            commSendBeforeAfterConfiguration.Configuration = beforeAfterConfiguration;
            commSendBeforeAfterConfiguration.InstanceId = ServerId;

            // Uses the same 30000 argument as the other requests in this model.
            var reply = await SendMessageAsync<CommBeforeAfterSendConfiguration>(commSendBeforeAfterConfiguration, 30000);

            // Save were successful
            if (reply.Success)
            {
                // The parent configuration and the new baseline are taken only after the service
                // confirms, so a rejected save can still be rolled back to the last accepted state.
                ParentModel.Configuration.BeforeAfterConfiguration = beforeAfterConfiguration;
                // The sent configuration becomes the new baseline, and IsDirty is cleared.
                SaveState();
                // Success carries an empty message.
                return Tuple.Create(true, "");
            }

            // On failure the model keeps its edits and dirty flag, and the service's reason goes
            // back to the caller.
            return Tuple.Create(false, reply.FailureReason);
        }

        /// <summary>
        /// async void, so the constructor cannot observe its completion or failure.
        /// </summary>
        private async void CheckForUpgrade()
        {
            CommAreThereLegacyBeforeAfterDatabases message = new CommAreThereLegacyBeforeAfterDatabases();
            message.Id = this.ServerId;

            ReplyMessage<CommAreThereLegacyBeforeAfterDatabases> reply = await SendMessageAsync<CommAreThereLegacyBeforeAfterDatabases>(message, 30000);

            // If the reply fails, IsUpgradeVisible keeps the false value set in the constructor.
            if (reply.Success)
            {
                IsUpgradeVisible = reply.Message.AreThereLegacyDatabases;
            }

        }

        /// <summary>
        /// async void, so callers cannot await the upgrade's completion.
        /// </summary>
        internal async void UpgradeBeforeAfter()
        {

            // Hides the upgrade button before sending, so it cannot be pressed again while the
            // request is pending.
            IsUpgradeVisible = false;
            IsUpgradeProgressVisible = true;

            CommUpgradeBeforeAfter commUpgradeBeforeAfter = new CommUpgradeBeforeAfter();
            commUpgradeBeforeAfter.Id = ServerId;

            // The reply is not inspected here.
            ReplyMessage<CommUpgradeBeforeAfter> reply = await SendMessageAsync<CommUpgradeBeforeAfter>(commUpgradeBeforeAfter, 30000);
            
            // Progress is hidden whatever the reply says. IsUpgradeVisible stays false afterwards.
            IsUpgradeProgressVisible = false;
            

        }
    }
}
