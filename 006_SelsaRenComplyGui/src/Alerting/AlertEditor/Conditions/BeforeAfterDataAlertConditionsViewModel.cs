/*
 * Edits the condition tree of a before/after audit event monitor. RootCondition is built lazily
 * from the monitor's AlertConditions, and every change event on the tree goes to
 * RootConditionSomethingChanged. That handler writes the converted top-level conditions back to
 * the monitor and signals that the alert description and the case-sensitivity box visibility may
 * have changed. Setting MainModel refills the Properties list that the tree shares, and IsValid
 * runs two checks that record errors in the validation base and highlight conditions without
 * values.
 */
namespace SelsaRen.Comply.Gui.Alerting.AlertEditor.Conditions
{
    #region

    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using SelsaRen.Comply.Gui.Alerting.Models;
    using SelsaRen.Comply.Gui.Alerting.Shared;
    using SelsaRen.Comply.Gui.Resources;
    using SelsaRen.Comply.Shared.Alerts;
    using SelsaRen.Comply.Shared.DotNet;
    using SelsaRen.Comply.Shared.Packages;
    using Condition = SelsaRen.Comply.Shared.Alerts.Condition;
    using EventArgs = System.EventArgs;

    #endregion

    public class BeforeAfterDataAlertConditionsViewModel : AlertEditorBaseViewModel
    {
        #region Constructors

        /// <summary>
        /// Only stores the alert model; the condition tree is not built until RootCondition is
        /// first read.
        /// </summary>
        public BeforeAfterDataAlertConditionsViewModel(AlertViewModel alertModel)
        {
            AlertModel = alertModel;
        }

        #endregion

        #region Properties - Public

        public AlertViewModel AlertModel { get; set; }


        /// <summary>
        /// Yields null unless the alert is a BeforeAfterAuditEventMonitor; RootCondition and the
        /// change handler dereference it, so this model requires that alert type.
        /// </summary>
        public BeforeAfterAuditEventMonitor BeforeAfterDataAlert
        {
            get { return AlertModel.Alert as BeforeAfterAuditEventMonitor; }
        }

        public bool IsCaseSensitive
        {
            get
            {
                // The first read is cached: with no top-level conditions it is false, otherwise it
                // copies the first top-level condition's flag. For example, children flagged true
                // then false give true. Later tree edits do not refresh the cache; only the setter
                // changes it.
                if (!m_isCaseSensitive.HasValue)
                {
                    ObservableCollection<ItemCondition> childConditions = RootCondition.ChildConditions;
                    if (!childConditions.Any())
                    {
                        m_isCaseSensitive = false;
                    }
                    else
                    {
                        m_isCaseSensitive = childConditions[0].IsCaseSensitive;
                    }
                }

                return m_isCaseSensitive.Value;
            }
            set
            {
                m_isCaseSensitive = value;
                // The flag is pushed through the whole tree, and the monitor is then synced as it
                // would be after any tree change, before the binding is notified.
                SetCaseSensitivity(RootCondition.ChildConditions, value);
                RootConditionSomethingChanged(this, new EventArgs());
                OnPropertyChanged("IsCaseSensitive");
            }
        }

        public override bool IsValid
        {
            // Because of &&, the value check runs only when at least one condition exists, so an
            // empty tree records only the "at least one" error.
            get { return ValidateAtLeastOneConditionSet() && ValidateAllHaveValues(); }
        }

        public MainViewModel MainModel
        {
            get { return m_mainModel; }
            set
            {
                m_mainModel = value;
                // The existing collection is cleared and refilled rather than replaced, so the
                // root condition and the controls that hold this same instance see the new
                // properties.
                Properties.Clear();
                IEnumerable<ItemConditionProperty> itemConditionProperties = AlertingGuiHelper
                    .BuildItemConditionPropertiesBA(m_mainModel, AlertModel);
                foreach (ItemConditionProperty itemConditionProperty in itemConditionProperties)
                {
                    Properties.Add(itemConditionProperty);
                }
            }
        }

        public ObservableCollection<ItemConditionProperty> Properties
        {
            get { return m_properties; }
            set
            {
                // A new collection is also handed to the root condition, which keeps the tree and
                // this model on one list.
                if (m_properties != value)
                {
                    m_properties = value;
                    RootCondition.Properties = m_properties;
                    OnPropertyChanged("Properties");
                }
            }
        }

        public ItemCondition RootCondition
        {
            get
            {
                // Built once, on first read: each monitor condition becomes a child, the shared
                // Properties list is attached, and all six tree events are routed to one handler.
                if (m_rootCondition == null)
                {
                    m_rootCondition = new ItemCondition();
                    foreach (Condition condition in BeforeAfterDataAlert.AlertConditions)
                    {
                        m_rootCondition.ChildConditions.Add(condition.ToItemCondition());
                    }

                    m_rootCondition.Properties = Properties;
                    m_rootCondition.ChildAdded += RootConditionSomethingChanged;
                    m_rootCondition.ChildRemoved += RootConditionSomethingChanged;
                    m_rootCondition.ChainCurrentPropertyChanged += RootConditionSomethingChanged;
                    m_rootCondition.ChainLogicalOperatorChanged += RootConditionSomethingChanged;
                    m_rootCondition.ChainMatchingOperationChanged += RootConditionSomethingChanged;
                    m_rootCondition.ChainValuesChanged += RootConditionSomethingChanged;
                }

                return m_rootCondition;
            }
        }

        public Visibility VisibilityCaseSensitiveBox
        {
            get
            {
                // The case-sensitivity box is shown only when some condition targets a
                // string-typed audit event property.
                if (IsAnyConditionString(RootCondition.ChildConditions))
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }


        #endregion

        #region Properties - Private

        /// <summary>
        /// Names of seven AuditEvent properties, taken through expressions so they follow the
        /// property names in code.
        /// </summary>
        private IEnumerable<string> GetExposedProperties
        {
            get
            {
                return new List<string>
                {
                    _<AuditEvent>.GetName(p => p.ApplicationName),
                    _<AuditEvent>.GetName(p => p.DatabaseName),
                    _<AuditEvent>.GetName(p => p.LoginName),
                    _<AuditEvent>.GetName(p => p.ObjectName),
                    _<AuditEvent>.GetName(p => p.SchemaName),
                    _<AuditEvent>.GetName(p => p.TextData),
                    _<AuditEvent>.GetName(p => p.Operation)
                };
            }
        }

        #endregion

        #region Events - Private

        private void RootConditionSomethingChanged(object sender, EventArgs eventArgs)
        {
            // Each tree change replaces the monitor's conditions with the converted top-level
            // children.
            BeforeAfterDataAlert.AlertConditions = RootCondition.ChildConditions
                .Select(c => AlertingGuiHelper.ToCondition(c));

            AlertModel.OnPropertyChanged(_<AlertViewModel>.GetName(p => p.Description));
            OnPropertyChanged(() => VisibilityCaseSensitiveBox);
        }

        #endregion

        #region Methods - Private

        /// <summary>
        /// Sets the flag on every condition at every depth by recursing through ChildConditions.
        /// </summary>
        private void SetCaseSensitivity(IEnumerable<ItemCondition> conditions, bool value)
        {
            foreach (ItemCondition condition in conditions)
            {
                condition.IsCaseSensitive = value;
                SetCaseSensitivity(condition.ChildConditions, value);
            }
        }



        /// <summary>
        /// Depth-first search for a condition on a string property. A child list is searched only
        /// when its parent resolves to a condition with both a property name and an audit event
        /// property. A parent lacking either is skipped along with its children. Example: a parent
        /// on an int property with a string child returns true through the recursion.
        /// </summary>
        private bool IsAnyConditionString(IEnumerable<ItemCondition> itemConditions)
        {
            foreach(ItemCondition itemCondition in itemConditions)
            {
                Condition condition = itemCondition.ToCondition();

                if ((condition != null) && (condition.PropertyName != null)
                    && (condition.AuditEventProperty != null))
                {
                    if (condition.AuditEventProperty.PropertyType == typeof(string))
                    {
                        return true;
                    }
                    else if (IsAnyConditionString(itemCondition.ChildConditions))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        #endregion

        #region Validations

        /// <summary>
        /// The error is stored under the HasErrors name, so it is reported for the model as a whole
        /// rather than for one field.
        /// </summary>
        private bool ValidateAtLeastOneConditionSet()
        {
            string error = AlertingGuiStrings.AlertingWizard_Conditions_Data_You_should_set_at_least_one_condition_for_this_alert;

            if (!RootCondition.ChildConditions.Any())
            {
                AddError(_<BeforeAfterDataAlertConditionsViewModel>.GetName(p => p.HasErrors), error);

                return false;
            }

            RemoveError(_<BeforeAfterDataAlertConditionsViewModel>.GetName(p => p.HasErrors), error);

            return true;
        }

        public bool ValidateAllHaveValues()
        {
            string error = "Values should be set for all conditions";
            bool isValid = true;
            IEnumerable<ItemCondition> childrenFlattened = RootCondition.GetChildrenFlattened();
            foreach (ItemCondition itemCondition in childrenFlattened)
            {
                // The call comes before &&, so every condition is visited and its highlight
                // updated even after an earlier failure.
                isValid = ValidateHasValues(itemCondition) && isValid;
            }

            if (!isValid)
            {
                AddError(_<BeforeAfterDataAlertConditionsViewModel>.GetName(p => p.HasErrors), error);

                return false;
            }
            RemoveError(_<BeforeAfterDataAlertConditionsViewModel>.GetName(p => p.HasErrors), error);

            return true;
        }

        private bool ValidateHasValues(ItemCondition itemCondition)
        {
            // A condition whose converted Values is null fails and is highlighted; a passing
            // condition has its highlight cleared.
            bool isValid = itemCondition.ToCondition().Values != null;
            itemCondition.HighlightValue = !isValid;

            return isValid;
        }

        #endregion

        #region  Helpers

        /// <summary>
        /// Null until the getter first computes it or the setter assigns it.
        /// </summary>
        private bool? m_isCaseSensitive;
        private MainViewModel m_mainModel;
        private ObservableCollection<ItemConditionProperty> m_properties = new ObservableCollection<ItemConditionProperty>();
        /// <summary>
        /// Created on the first read of RootCondition and kept for the model's lifetime.
        /// </summary>
        private ItemCondition m_rootCondition;

        #endregion
    }
}
