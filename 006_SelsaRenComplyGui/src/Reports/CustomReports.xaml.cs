/*
 * WPF code-behind for a custom report editor. The user picks a saved report definition, edits its
 * filter in a condition control, and saves or deletes it through asynchronous messages. Before a
 * preview or report is generated, the filter is turned into a SQL WHERE expression plus
 * parameters. Init must run after DataContext holds a ReportsModel and MainModel is set, because
 * it builds the filter's property list from MainModel and subscribes to definition changes on the
 * model. CustomCombobox is an editable ComboBox usable as a condition value control, with optional
 * autocomplete lookup values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using SelsaRen.Comply.Gui.AdvancedFilter;
using SelsaRen.Comply.Gui.Filter;
using SelsaRen.Comply.Gui.Reports.Classes;
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Reports.Shared;
using SelsaRen.Comply.Reports.Shared.Columns;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Packages;
using SelsaRen.Comply.Shared.Types.Entities;
using Telerik.Windows.Controls;
using InstanceName = SelsaRen.Comply.InstanceName;
using Condition = SelsaRen.Comply.Shared.Alerts.Condition;

namespace SelsaRen.Comply.Gui.Reports
{
    /// <summary>
    /// Interaction logic for CustomReports.xaml
    /// </summary>
    public partial class CustomReports
    {
        /// <summary>
        /// The preview text box shows the generated WHERE expression, and it is made visible only
        /// when debug helpers are enabled.
        /// </summary>
        public CustomReports()
        {
            InitializeComponent();
            eventsView.PreviewOrGenerateClicked += eventsView_PreviewOrGenerateClicked;
            if (Program.ShowDebugHelpers)
            {
                preview.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Must be assigned before Init, since GetConditionPropertiesForFilter reads
        /// AuditingServers from it to fill the Server and Data source lists.
        /// </summary>
        public MainViewModel MainModel { get; set; }

        public Guid CurrentExportedReportId
        {
            get { return eventsView.CurrentExportedReportId; }
        }

        /// <summary>
        /// The "as" cast yields null when DataContext is not a ReportsModel, so every member that
        /// dereferences Model would then throw.
        /// </summary>
        private ReportsModel  Model
        {
            get { return DataContext as ReportsModel; }
        }        

        public void OpenReportClick(object sender, RoutedEventArgs e)
        {
            // Each row button carries its ReportDefinitionEntity as DataContext; the direct casts
            // throw if the sender or its DataContext has another type.
            var reportDefinitionEntity = (ReportDefinitionEntity)((Button) sender).DataContext;

            Model.SelectCustomDefinition(reportDefinitionEntity);
        }

        private void LoadFilter()
        {
            // Clearing first keeps conditions of the previous definition from mixing in; when no
            // definition is selected the filter stays empty.
            conditionControl.RootCondition.ChildConditions.Clear();

            if (Model.CustomDefinition != null)
            {            
                conditionControl.RootCondition.ChildConditions.AddRange(AdvancedFilterViewModel.ConvertConditions(Model.CustomDefinition.FilterProxy),false);
            }
        }

        private void saveButton_Click(object sender, RoutedEventArgs e)
        {
            // Both checks run before anything on the model is changed, so a rejected save leaves
            // the definition untouched.
            if (string.IsNullOrWhiteSpace(Model.SelectedCustomDefinitionEntity.DefinitionName))
            {
                Home.ShowError(GuiStrings.ReportNameCantBeEmpty);
                return;
            }

            // Validate also highlights the conditions that lack values, so the user can see which
            // ones to fix.
            if(!Validate(conditionControl.RootCondition))
            {
                Home.ShowError(GuiStrings.SomeFilterExpressionsDontHaveAValue);
                return;
            }

            // FilterProxy is assigned before DefinitionData is computed from CustomDefinition, so
            // the stored data is produced after the filter update.
            Model.CustomDefinition.FilterProxy = GetFilterProxy();
            Model.SelectedCustomDefinitionEntity.DefinitionData = Model.CustomDefinition.GetDefinitionDataBinary();

            // The first lambda builds and sends the request, receiving Model as parameters[0]; the
            // second one handles the reply. The entity is sent serialized to XML with a timeout
            // value of 30000.
            Home.CallAsyncWithReturnValue(
                GuiStrings.SavingReport,
                parameters =>
                {
                    var model = parameters[0] as ReportsModel;

                    return model.SendMessage<CommReportCustomDefinitionSaveMessage>(new CommReportCustomDefinitionSaveMessage(model.CurrentUser, Serialization.ToXmlString(model.SelectedCustomDefinitionEntity)), 30000);
                },
                replyMessage =>
                {
                    var reply = (ReplyMessage<CommReportCustomDefinitionSaveMessage>) replyMessage;
                    // An error is shown only when the reply failed and carries error text; a
                    // failed reply with a blank error goes on to reload the definitions like a
                    // successful save.
                    if (!reply.Success && !string.IsNullOrWhiteSpace(reply.Error))
                    {
                        Home.ShowError(reply.Error);
                        return;
                    }

                    // The preview is regenerated only in the callback, i.e. after the definition
                    // list has been reloaded.
                    Home.MainInstance.LoadCustomReportDefinitions(()=>
                        {
                            eventsView.GeneratePreview();
                        });
                 }, Model);
        }

        /// <summary>
        /// Raised by eventsView before it previews or generates; setting e.Cancel stops that action
        /// when any condition has no usable value.
        /// </summary>
        private void eventsView_PreviewOrGenerateClicked(object sender, PreviewOrGenerateClickedEventArgs e)
        {
            if (!Validate(conditionControl.RootCondition))
            {
                Home.ShowError(GuiStrings.SomeFilterExpressionsDontHaveAValue);
                e.Cancel = true;
                return;
            }

            // GetSqlExpression fills this list as a side effect, so the expression and its
            // parameters are stored on the definition as a matching pair.
            var parameters = new List<SqlParameterProxy>();

            Model.CustomDefinition.SqlWhereExpression = GetSqlExpression(parameters);
            Model.CustomDefinition.Parameters = parameters;

            preview.Text = Model.CustomDefinition.SqlWhereExpression;
        }

        private string GetSqlExpression(List<SqlParameterProxy> parameters)
        {
            // The control's top-level conditions become the NextConditions of a new empty root
            // Condition, which is what ToSql receives.
            var cond = new Condition() { NextConditions = AdvancedFilterViewModel.ConvertItemConditions(conditionControl.RootCondition.ChildConditions).ToList() };
            return SelsaRen.Comply.Reports.Shared.ConditionToSql.ToSql(cond, parameters, true, false);
        }

        private List<Condition> GetFilterProxy()
        {
            // Returns a new list of the converted conditions, which saveButton_Click stores as the
            // definition's FilterProxy.
            return new List<Condition>(AdvancedFilterViewModel.ConvertItemConditions(conditionControl.RootCondition.ChildConditions));
        }

        public void Init()
        {
            // Order: the filter's property list is set first, then eventsView is initialised, then
            // the listener is added, and finally the current definition's filter is loaded.
            conditionControl.RootCondition.Properties = GetConditionPropertiesForFilter();
            eventsView.Init();

            //Add listener for when a new filter is bound
            Model.Property(p => p.CustomDefinition).WhenChangedExecute((d, p) => LoadFilter());

            // Loads the definition that is already selected, and the listener above reloads the
            // filter whenever CustomDefinition is replaced later.
            LoadFilter();
        }
        
        private void deleteButton_Click(object sender, RoutedEventArgs e)
        {
            Home.CallAsyncWithReturnValue(
                GuiStrings.DeletingReport,
                parameters =>
                {
                    // Only the selected entity's Id is sent; the same reply rule as in saving
                    // applies.
                    var model = parameters[0] as ReportsModel;

                    return model.SendMessage<CommReportCustomDefinitionDeleteMessage>(new CommReportCustomDefinitionDeleteMessage(model.SelectedCustomDefinitionEntity.Id), 30000);
                },
                replyMessage =>
                    {
                        var reply = (ReplyMessage<CommReportCustomDefinitionDeleteMessage>) replyMessage;
                        if (!reply.Success && !string.IsNullOrWhiteSpace(reply.Error))
                        {
                            Home.ShowError(reply.Error);
                            return;
                        }

                        // The list is reloaded with a null callback, so unlike saving no preview
                        // is regenerated.
                        Home.MainInstance.LoadCustomReportDefinitions(null);
                    }, Model);
        }

        #region [Filter]

        /// <summary>
        /// Validates the condition by checking whether all the condition values are valid
        /// </summary>
        /// <param name="rootCondition">The condition that should get validated (along with all its child conditions).</param>
        /// <returns>True if all the conditions are valid, and otherwise false</returns>
        public bool Validate(ItemCondition rootCondition)
        {
            // The loop never stops early, so every condition's highlight is refreshed even after
            // the first invalid one is found.
            bool allValid = true;

            foreach (var condition in rootCondition.GetChildrenFlattened())
            {
                bool valid = true;

                if(condition.Values == null)
                {
                    valid = false;
                }
                else
                {
                    // Rules: null or empty values are invalid. If the first value is a string, the
                    // set is invalid only when every value is blank; for example ["", "abc"]
                    // passes while ["  "] fails. Non-string values pass whenever at least one
                    // exists.
                    IEnumerable<object> values = condition.Values.CastToBase<object>();

                    if (values.Count() == 0)
                    {
                        valid = false;
                    }
                    else if (values.FirstOrDefault() is string)
                    {
                        valid = !values.All(s => (s as string).IsNullOrWhiteSpace());
                    }
                }

                if (!valid)
                    allValid = false;

                // Setting the flag on valid conditions too clears highlights left over from an
                // earlier failed validation.
                condition.HighlightValue = !valid;
            }

            return allValid;
        }

        /// <summary>
        /// Returns the properties that the filter control will use. If you have defined your own custom controls to use for the filter
        /// you can add them here
        /// </summary>
        /// <returns></returns>
        private IEnumerable<ItemConditionProperty> GetConditionPropertiesForFilter()
        {
            // The list is sorted by Description. Server and Data source both list the names of
            // MainModel.AuditingServers, and two entries target the Operation field with separate
            // server and database operation value sets.
            return new List<ItemConditionProperty>()
                       {
                         new ItemConditionProperty(_<AuditEvent>.GetName(c => c.ServerName), typeof(ConditionValueListBox), name: "Server",
                            values: MainModel.AuditingServers.Select(s => s.ServerId.Name), key: _<InstanceName>.GetName(p => p.FullName), hasPreview: true, matchingOperations: new[] { MatchingOperation.Equals, MatchingOperation.REGEX_LIKE }),
                         new ItemConditionProperty(_<AuditEvent>.GetName(c => c.DatabaseName), typeof(AdvancedObjectNameValueControl), mainModel: MainModel, name: "Database name", values: ParameterValue.GetLookup(ColumnType.DatabaseName),autoComplete: true,matchingOperations:ItemConditionPropertyFactory.GetMatchingOperationsFromPropertyType(typeof(string))),
                         new ItemConditionProperty(_<AuditEvent>.GetName(c => c.SchemaName), typeof(AdvancedObjectNameValueControl), mainModel: MainModel, name: "Schema name", values: ParameterValue.GetLookup(ColumnType.SchemaName),autoComplete: true,matchingOperations:ItemConditionPropertyFactory.GetMatchingOperationsFromPropertyType(typeof(string))),
                         new ItemConditionProperty(_<AuditEvent>.GetName(c => c.ObjectName), typeof(AdvancedObjectNameValueControl), mainModel: MainModel, name: "Object name", values: ParameterValue.GetLookup(ColumnType.ObjectName),autoComplete: true,matchingOperations:ItemConditionPropertyFactory.GetMatchingOperationsFromPropertyType(typeof(string))),
                         new ItemConditionProperty(_<AuditEvent>.GetName(c => c.LoginName), typeof(AdvancedObjectNameValueControl), mainModel: MainModel, name: "Login name", values: ParameterValue.GetLookup(ColumnType.LoginName), autoComplete: true,matchingOperations:ItemConditionPropertyFactory.GetMatchingOperationsFromPropertyType(typeof(string))),
                         new ItemConditionProperty(_<AuditEvent>.GetName(c=>c.ApplicationName),typeof(AdvancedObjectNameValueControl),mainModel: MainModel,name:Column.Columns[ColumnType.ApplicationName].NameForReport,values:ParameterValue.GetLookup(ColumnType.ApplicationName),autoComplete: true,matchingOperations:ItemConditionPropertyFactory.GetMatchingOperationsFromPropertyType(typeof(string))),
                         new ItemConditionProperty(_<AuditEvent>.GetName(c => c.ClientHostName), typeof(AdvancedObjectNameValueControl), mainModel: MainModel, name: "Client host", values: ParameterValue.GetLookup(ColumnType.ClientHostName),autoComplete: true,matchingOperations:ItemConditionPropertyFactory.GetMatchingOperationsFromPropertyType(typeof(string))),
                         new ItemConditionProperty(_<AuditEvent>.GetName(c => c.TextData), typeof(ConditionValueTextBox), name: "Text data", matchingOperations:ItemConditionPropertyFactory.GetMatchingOperationsFromPropertyType(typeof(string))), 
                         new ItemConditionProperty(_<AuditEvent>.GetName(c => c.StartTime), typeof(ConditionValueDateTimePicker), name: "Date",matchingOperations:ItemConditionPropertyFactory.GetMatchingOperationsFromPropertyType(typeof(DateTime))),
                         new ItemConditionProperty(_<AuditEvent>.GetName(c => c.DataSourceName), typeof(ConditionValueListBox), name: "Data source",
                            values: MainModel.AuditingServers.Select(s => s.ServerId.Name), key:_<InstanceName>.GetName(p=>p.FullName), hasPreview: true, matchingOperations: new[]{MatchingOperation.Equals}),
                         new ItemConditionProperty(_<AuditEvent>.GetName(a=>a.EventSource), typeof(ConditionValueListBox), name: "Event source", values: new EventSourceParameterValue(true).EventSourceItems.Select(esi=>esi.EventSourceName).ToList(),hasPreview: true, matchingOperations: new[]{MatchingOperation.Equals}),
                         new ItemConditionProperty(_<AuditEvent>.GetName(a=>a.Operation), typeof(OperationFilterValueControl), name: "Server operation", values: Mappings.ServerOperationTypes, hasPreview:false, matchingOperations:ItemConditionPropertyFactory.GetMatchingOperationsFromPropertyType(typeof(OperationType)), keyLambda: p=>p.Operation), 
                         new ItemConditionProperty(_<AuditEvent>.GetName(a=>a.Operation), typeof(OperationFilterValueControl), name: "Database operation", values: Mappings.DatabaseOperationTypes, hasPreview:false, matchingOperations:ItemConditionPropertyFactory.GetMatchingOperationsFromPropertyType(typeof(OperationType)), keyLambda: p=>p.Operation), 
                       }.OrderBy(p=>p.Description).ToList();
        }

        #endregion
        
    }
    /// <summary>
    /// Editable ComboBox used as a condition value control; its items come from the supplied values
    /// or, for autocomplete columns, from the column's lookup.
    /// </summary>
    public class CustomCombobox: System.Windows.Controls.ComboBox, IConditionValueControl
    {
        public event EventHandler PreviewContentChanged;
        public event EventHandler<ValuesChangedEventArgs> ValuesChanged;

        /// <summary>
        /// Gets a string representation of the current selected value
        /// </summary>
        public string PreviewContent
        {
            // Always null, so this control supplies no preview text.
            get { return null; }
        }

        /// <summary>
        /// Always true.
        /// </summary>
        public bool SupportsInlineEditing
        {
            get { return true; }
        }

        /// <summary>
        /// Sets up layout and editing, then uses the supplied values as items. It finds the column
        /// whose SourceExpressionAsString equals the property name, throwing for an unknown name,
        /// and for autocomplete columns replaces the items with that column's lookup values.
        /// </summary>
        public void ControlLoaded(ItemConditionProperty conditionProperty, IEnumerable values)
        {
            this.MinWidth = 100;
            this.VerticalAlignment = VerticalAlignment.Center;
            IsEditable = true;

            this.ItemsSource = values;

            //Check if we should get the autocomplete values
            var col = Column.Columns.Values.FirstOrDefault(c => c.SourceExpressionAsString == conditionProperty.Name);
            if(col == null)
            {
                throw new Exception("Unknown column:" + conditionProperty.Name);
            }

            if (col.IsAutocomplete)
            {
                this.ItemsSource = ParameterValue.GetLookup(col.Type);
            }
        }
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            // ValuesChanged is raised with the new SelectedValue before the base class handles the
            // change, so condition listeners are told first.
            if (ValuesChanged != null)
                ValuesChanged(this, new ValuesChangedEventArgs(this.SelectedValue));
            base.OnSelectionChanged(e);
        }
    }
}
