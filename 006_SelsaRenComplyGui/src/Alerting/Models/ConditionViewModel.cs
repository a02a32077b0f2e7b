/*
 * Wraps one alert Condition for editing: whether it is checked, its matching operation and its
 * list of values. Values live in an observable copy of Condition.Values. Whether that collection
 * is edited in place or replaced, the change is copied back into Condition and revalidated.
 * GetValuesType decides once, from the condition's property, whether values are strings typed one
 * per line or a set of operation types, and the Visibility properties show the matching editor. An
 * unchecked condition is always valid; a checked one needs at least one value.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using SelsaRen.Comply.Gui.Alerting.AlertEditor;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;
using Condition = SelsaRen.Comply.Shared.Alerts.Condition;
using SelsaRen.Comply.Shared.Packages;
namespace SelsaRen.Comply.Gui.Alerting.Models
{
    public class ConditionViewModel : AlertEditorBaseViewModel
    {
        private bool m_isChecked;
        private ObservableCollection<object> m_values;
        public ConditionViewModel(Condition condition)
        {
            Condition = condition;
            // A copy is taken so edits go through the collection-changed handler, which writes the
            // list back into Condition.
            m_values = new ObservableCollection<object>(Condition.Values);
            m_values.CollectionChanged += ValuesOnCollectionChanged;
            ValuesType = GetValuesType();
            // The operators offered come from GuiCondition for this condition and are fixed at
            // construction.
            ValidRelationOperators = new GuiCondition(condition).MatchingOperations;
        }

        public Condition Condition { get; set; }

        public string Description
        {
            get { return Condition.GetDescription(); }
        }
        public bool IsCaseSensitive
        {
            get { return Condition.IsCaseSensitive; }
            set
            {
                Condition.IsCaseSensitive = value;
                OnPropertyChanged("IsCaseSensitive");
            }
        }

        public bool IsChecked
        {
            get { return m_isChecked; }
            set
            {
                m_isChecked = value;
                // Validation runs before the notices so the error state matches the new checked
                // value; VisibilityEditSection is raised too because it derives from IsChecked.
                ValidateCondition();
                OnPropertyChanged("IsChecked");
                this.OnPropertyChanged(() => VisibilityEditSection);
            }
        }

        public override bool IsValid
        {
            get { return ValidateCondition(); }
        }
        
        public MainViewModel MainModel { get; set; }
        public MatchingOperation RelationOperator
        {
            get { return Condition.MatchingOperation; }
            set
            {
                Condition.MatchingOperation = value;
                OnPropertyChanged("RelationOperator");
                // RelationOperatorDesc derives from RelationOperator, so both are raised.
                this.OnPropertyChanged(()=>RelationOperatorDesc);
            }
        }

        public string RelationOperatorDesc
        {
            get { return EnumHelper.GetDescriptionFromEnum(RelationOperator); }
        }
        public IEnumerable<MatchingOperation> ValidRelationOperators { get; set; }
        
        public ObservableCollection<object> Values
        {
            get { return m_values; }
            set
            {
                // The handler moves from the old collection to the new one, so edits to a
                // discarded collection no longer reach Condition.
                if (m_values != null)
                {
                    m_values.CollectionChanged -= ValuesOnCollectionChanged;
                }
                m_values = value; 
                if (m_values != null)
                {
                    m_values.CollectionChanged += ValuesOnCollectionChanged;
                }
                Condition.Values = Values.ToList();
                ValidateCondition();

                OnPropertyChanged("Values");
                this.OnPropertyChanged(() => ValuesAsString);
            }
        }
        public string ValuesAsString
        {
            get
            {
                if(Values == null)
                {
                    return string.Empty;
                }
                // Reads Condition.Values rather than the collection; the two match because every
                // change of Values is copied back. Values "a" and "b" show as two lines.
                return string.Join(Environment.NewLine, Condition.Values.Select(p => p.ToString()));
            }
            set
            {
                // Splitting on Environment.NewLine drops empty lines, so "a", a blank line and "b"
                // give two values, and empty text gives none, which fails validation when checked.
                // Values are stored as strings.
                Values = new ObservableCollection<object>(value.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
                
            }
        }

        public ValuesType ValuesType { get; set; }

        public Visibility VisibilityEditBox
        {
            get
            {
                if(ValuesType == Models.ValuesType.Strings)
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }
        public Visibility VisibilityEditSection
        {
            get
            {
                if (!IsChecked)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        public Visibility VisibilityOperationsControl
        {
            get
            {
                if(ValuesType == Models.ValuesType.Operations)
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        public Visibility VisibilitySearchButton
        {
            get
            {
                // The search button shows only for conditions on application, database, login or
                // object name.
                if (Condition.PropertyName == @_<AuditEvent>.GetName(p => p.ApplicationName) ||
                    Condition.PropertyName == @_<AuditEvent>.GetName(p => p.DatabaseName) ||
                    Condition.PropertyName == @_<AuditEvent>.GetName(p => p.LoginName) ||
                    Condition.PropertyName == @_<AuditEvent>.GetName(p => p.ObjectName))
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
        public void SetOperationValues(IEnumerable<OperationType> selectedOperations)
        {
            // Operation types are boxed as objects so they share the Values collection with string
            // values; going through the setter copies them into Condition.
            Values = new ObservableCollection<object>(selectedOperations.Cast<object>());
        }
        #region -------------------------Private methods--------------------

        private ValuesType GetValuesType()
        {
            // Conditions on the audit event's Operation property get the operations picker; all
            // others take typed strings.
            if(Condition.IsAuditEventProperty(p => p.Operation))
            {
                return Models.ValuesType.Operations;
            }
            else
            {
                return Models.ValuesType.Strings;
            }
        }

        private bool ValidateCondition()
        {
            // An unchecked condition clears both messages and passes whatever its values.
            if(!IsChecked)
            {
                RemoveError(@_<ConditionViewModel>.GetName(p => p.HasErrors), "Please select at least one operation.");
                RemoveError(@_<ConditionViewModel>.GetName(p => p.ValuesAsString), "Please enter at least one value. You can enter multiple values separated by newline character.");
                return true;
            }
            // The string error is keyed under ValuesAsString so it shows on the text box, while
            // the operations error below is keyed under the HasErrors name.
            if(ValuesType == Models.ValuesType.Strings)
            {
                if(Values == null || !Values.Any())
                {
                    AddError(@_<ConditionViewModel>.GetName(p => p.ValuesAsString), "Please enter at least one value. You can enter multiple values separated by newline character.");
                    return false;
                }
                RemoveError(@_<ConditionViewModel>.GetName(p => p.ValuesAsString), "Please enter at least one value. You can enter multiple values separated by newline character.");
                return true;                
            }
            if(Values == null || !Values.Any())
            {
                AddError(@_<ConditionViewModel>.GetName(p => p.HasErrors), "Please select at least one operation.");
                return false;
            }
            RemoveError(@_<ConditionViewModel>.GetName(p => p.HasErrors), "Please select at least one operation.");
            return true;
        }

        private void ValuesOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // Validation reads the collection, which already holds the change, so it can run
            // before Condition is updated.
            ValidateCondition();
            Condition.Values = Values.ToList();
            this.OnPropertyChanged(() => Values);
            this.OnPropertyChanged(() => ValuesAsString);

        }
        #endregion ----------------------End Private methods--------------        
    }
}
