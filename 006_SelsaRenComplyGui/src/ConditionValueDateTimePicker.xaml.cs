/*
 * Edits a single date-time condition value through an inner picker. ControlLoaded preselects the
 * first passed value. Each selection change raises ValuesChanged with a one-element DateTime
 * array, or with an empty array when the selection is cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace SelsaRen.Comply.Gui
{
    /// <summary>
    /// Interaction logic for ConditionValueDateTimePicker.xaml
    /// </summary>
    public partial class ConditionValueDateTimePicker : UserControl, IConditionValueControl
    {
        public ConditionValueDateTimePicker()
        {
            InitializeComponent();
            innerDateTimePicker.SelectionChanged += (s, e) =>
            {
                if (ValuesChanged != null)
                    ValuesChanged(this, new ValuesChangedEventArgs(innerDateTimePicker.SelectedValue.HasValue ? new[] { innerDateTimePicker.SelectedValue.Value } : new DateTime[] { }));
            };
        }

        #region IConditionValueControl Members

        public event EventHandler PreviewContentChanged;

        public bool SupportsInlineEditing
        {
            get
            {
                return true;
            }
        }
        public string PreviewContent
        {
            // A nullable's ToString yields an empty string when no value is selected.
            get { return innerDateTimePicker.SelectedValue.ToString(); }
        }
        public event EventHandler<ValuesChangedEventArgs> ValuesChanged;
        #endregion
        public void ControlLoaded(ItemConditionProperty conditionProperty, IEnumerable values)
        {
            // The first value is cast to DateTime, so it must be a boxed DateTime; a null first
            // value leaves the picker unchanged.
            var value = values.CastToBase<object>().FirstOrDefault();
            if (value != null)
                innerDateTimePicker.SelectedValue = (DateTime)value;
        }

    }
}
