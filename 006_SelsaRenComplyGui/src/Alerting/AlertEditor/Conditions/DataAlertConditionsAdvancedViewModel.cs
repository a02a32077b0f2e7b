/*
 * Edits the condition tree of a plain audit event monitor in the advanced data alert view. The
 * tree is built on first use from the monitor's Conditions, and any change anywhere in it funnels
 * into one handler. That handler rewrites the monitor's conditions from the top-level items and
 * raises change notices for the alert description and the case-sensitivity box. Setting MainModel
 * fills the Properties list shared with the tree from BuildItemConditionProperties. IsValid
 * combines a non-empty check with a per-condition value check, and both store errors under the
 * HasErrors name.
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

    public class DataAlertConditionsAdvancedViewModel : AlertEditorBaseViewModel
    {
        #region Constructors

        /// <summary>
        /// Keeps only the alert model; nothing is read from the monitor until RootCondition is
        /// first accessed.
        /// </summary>
        public DataAlertConditionsAdvancedViewModel(AlertViewModel alertModel)
        {
            AlertModel = alertModel;
        }

        #endregion

        #region Properties - Public

        public AlertViewModel AlertModel { get; set; }


        /// <summary>
        /// This is null when the alert is not an AuditEventMonitor; RootCondition and the change
        /// handler dereference it, so the alert must be of that type.
        /// </summary>
        public AuditEventMonitor DataAlert
        {
            get { return AlertModel.Alert as AuditEventMonitor; }
        }

        #region [IsCaseSensitive]

        /// <summary>
        ///     Determines whether is case sensitive comparison for the conditions
        /// </summary>
        public bool IsCaseSensitive
        {
            // Computed once and cached: false for an empty top-level list, otherwise the first
            // top-level condition's flag. For example, a single child with IsCaseSensitive true
            // yields true. Edits made through the tree afterwards leave the cached value as it is.
            get
            {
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
                // Stores the value, applies it to the conditions at every depth, then reuses the
                // tree-change handler so the monitor's conditions pick up the new flag.
                m_isCaseSensitive = value;
                SetCaseSensitivity(RootCondition.ChildConditions, value);
                RootConditionSomethingChanged(this, new EventArgs());
                OnPropertyChanged("IsCaseSensitive");
            }
        }

        #endregion

        #region [IsValid]

        public override bool IsValid
        {
            // The value check is skipped by && when no condition exists, so an empty tree reports
            // only the missing-condition error.
            get { return ValidateAtLeastOneConditionSet() && ValidateAllHaveValues(); }
        }

        #endregion

        #region [MainModel]

        public MainViewModel MainModel
        {
            get { return m_mainModel; }
            set
            {
                // Fills the same collection instance in place, keeping the reference held by the
                // root condition and by bindings valid.
                m_mainModel = value;
                Properties.Clear();
                IEnumerable<ItemConditionProperty> itemConditionProperties = AlertingGuiHelper
                    .BuildItemConditionProperties(m_mainModel, AlertModel);
                foreach (ItemConditionProperty itemConditionProperty in itemConditionProperties)
                {
                    Properties.Add(itemConditionProperty);
                }
            }
        }

        #endregion

        #region [Properties]

        public ObservableCollection<ItemConditionProperty> Properties
        {
            get { return m_properties; }
            set
            {
                // Only a different collection is taken; it is passed on to the root condition so
                // both keep using one list.
                if (m_properties != value)
                {
                    m_properties = value;
                    RootCondition.Properties = m_properties;
                    OnPropertyChanged("Properties");
                }
            }
        }

        #endregion

        #region [RootCondition]

        public ItemCondition RootCondition
        {
            get
            {
                // On first access each monitor condition is converted to a child item, the shared
                // Properties list is attached, and all six tree events are hooked to the single
                // change handler.
                if (m_rootCondition == null)
                {
                    m_rootCondition = new ItemCondition();
                    foreach (Condition condition in DataAlert.Conditions)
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

        #endregion

        public Visibility VisibilityCaseSensitiveBox
        {
            get
            {
                // Visible only if at least one condition targets a string audit event property;
                // otherwise collapsed.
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
        /// Names of seven AuditEvent properties, read through expressions so they track the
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
            // Replaces the monitor's conditions with conversions of the top-level items after any
            // add, remove or edit in the tree.
            DataAlert.Conditions = RootCondition.ChildConditions
                .Select(c => AlertingGuiHelper.ToCondition(c));

            AlertModel.OnPropertyChanged(_<AlertViewModel>.GetName(p => p.Description));
            OnPropertyChanged(() => VisibilityCaseSensitiveBox);
        }

        #endregion

        #region Methods - Private

        /// <summary>
        /// Applies the flag recursively, so nested conditions at every depth match the top level.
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
        /// Depth-first search for a string-typed property. A condition that resolves to no property
        /// hides its whole subtree from the search. Example: a root on a DateTime property whose
        /// child uses a string property returns true through the recursive call.
        /// </summary>
        private bool IsAnyConditionString(IEnumerable<ItemCondition> itemConditions)
        {
            foreach(ItemCondition itemCondition in itemConditions)
            {
                Condition condition = itemCondition.ToCondition();

                if ((condition != null) && (condition.PropertyName != null)
                    && (condition.AuditEventProperty != null))
                {
                    if (condition.AuditEventProperty.PropertyType == typeof (string))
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
        /// Fails for an empty top-level list; the error is kept under the HasErrors name rather
        /// than under a single field.
        /// </summary>
        private bool ValidateAtLeastOneConditionSet()
        {
            string error = AlertingGuiStrings.AlertingWizard_Conditions_Data_You_should_set_at_least_one_condition_for_this_alert;

            if (!RootCondition.ChildConditions.Any())
            {
                AddError(_<DataAlertConditionsAdvancedViewModel>.GetName(p => p.HasErrors), error);

                return false;
            }

            RemoveError(_<DataAlertConditionsAdvancedViewModel>.GetName(p => p.HasErrors), error);

            return true;
        }


        public bool ValidateAllHaveValues()
        {
            string error = "Values should be set for all conditions";
            bool isValid = true;
            IEnumerable<ItemCondition> childrenFlattened = RootCondition.GetChildrenFlattened();
            foreach (ItemCondition itemCondition in childrenFlattened)
            {
                // The value check is evaluated first, so no condition is skipped after a failure
                // and every highlight stays current.
                isValid = ValidateHasValues(itemCondition) && isValid;
            }

            if (!isValid)
            {
                AddError(_<DataAlertConditionsAdvancedViewModel>.GetName(p => p.HasErrors), error);

                return false;
            }

            RemoveError(_<DataAlertConditionsAdvancedViewModel>.GetName(p => p.HasErrors), error);

            return true;
        }

        private bool ValidateHasValues(ItemCondition itemCondition)
        {
            // A null Values list marks the condition as failing and turns on its value highlight;
            // a non-null list turns it off.
            bool isValid = itemCondition.ToCondition().Values != null;
            itemCondition.HighlightValue = !isValid;

            return isValid;
        }

        #endregion

        #region  Helpers

        /// <summary>
        /// Cached case-sensitivity flag; null until first computed by the getter or set.
        /// </summary>
        private bool? m_isCaseSensitive;
        private MainViewModel m_mainModel;
        private ObservableCollection<ItemConditionProperty> m_properties = new ObservableCollection<ItemConditionProperty>();
        /// <summary>
        /// Built lazily by RootCondition and reused afterwards.
        /// </summary>
        private ItemCondition m_rootCondition;

        #endregion
    }
}
