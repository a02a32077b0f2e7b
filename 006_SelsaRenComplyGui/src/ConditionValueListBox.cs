using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace SelsaRen.Comply.Gui
{
    /// <summary>
    /// Condition values picked from the property's list (one or several).
    /// </summary>
    public class ConditionValueListBox : UserControl, IConditionValueControl
    {
        private readonly ListBox m_listBox = new ListBox();
        private bool m_loading;

        public ConditionValueListBox()
        {
            m_listBox.SelectionChanged += ListBox_SelectionChanged;
            Content = m_listBox;
        }

        public event EventHandler PreviewContentChanged;

        public event EventHandler<ValuesChangedEventArgs> ValuesChanged;

        public string PreviewContent
        {
            get { return string.Join(", ", m_listBox.SelectedItems.Cast<object>().Select(GetDisplay)); }
        }

        public bool SupportsInlineEditing
        {
            get { return false; }
        }

        private ItemConditionProperty ConditionProperty { get; set; }

        public void ControlLoaded(ItemConditionProperty conditionProperty, IEnumerable values)
        {
            ConditionProperty = conditionProperty;
            m_loading = true;
            m_listBox.SelectionMode = conditionProperty.IsMultipleSelection ? SelectionMode.Multiple : SelectionMode.Single;
            m_listBox.DisplayMemberPath = conditionProperty.DisplayMemberPath;
            m_listBox.ItemsSource = conditionProperty.PossibleValues;
            var selected = values == null ? new List<object>() : values.Cast<object>().ToList();
            m_listBox.SelectedItems.Clear();
            if (conditionProperty.PossibleValues != null)
            {
                foreach (object item in conditionProperty.PossibleValues)
                {
                    if (selected.Contains(GetValue(item)))
                    {
                        if (m_listBox.SelectionMode == SelectionMode.Single)
                        {
                            m_listBox.SelectedItem = item;
                            break;
                        }
                        m_listBox.SelectedItems.Add(item);
                    }
                }
            }
            m_loading = false;
        }

        /// <summary>
        /// The values of the items picked, in the list's order.
        /// </summary>
        public IEnumerable<object> SelectedValues
        {
            get { return m_listBox.SelectedItems.Cast<object>().Select(GetValue).ToList(); }
        }

        private object GetValue(object item)
        {
            return ReadMember(item, ConditionProperty == null ? null : ConditionProperty.SelectedMemberPath);
        }

        private object GetDisplay(object item)
        {
            return ReadMember(item, ConditionProperty == null ? null : ConditionProperty.DisplayMemberPath);
        }

        private static object ReadMember(object item, string path)
        {
            if (item == null || string.IsNullOrEmpty(path))
                return item;
            var property = item.GetType().GetProperty(path);
            return property == null ? item : property.GetValue(item, null);
        }

        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (m_loading)
                return;
            if (ValuesChanged != null)
                ValuesChanged(this, new ValuesChangedEventArgs(SelectedValues));
            if (PreviewContentChanged != null)
                PreviewContentChanged(this, EventArgs.Empty);
        }
    }
}
