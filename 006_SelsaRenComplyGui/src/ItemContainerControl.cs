using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace SelsaRen.Comply.Gui
{
    /// <summary>
    /// Shows the children of a condition, one row each (the field to filter on), every row
    /// followed by its own children, indented.
    /// </summary>
    public class ItemContainerControl : UserControl
    {
        private readonly StackPanel m_rows = new StackPanel();
        private ItemCondition m_condition;

        public ItemContainerControl()
        {
            Content = m_rows;
        }

        public ItemCondition Condition
        {
            get { return m_condition; }
            set
            {
                if (m_condition != null)
                    m_condition.ChildConditions.CollectionChanged -= ChildConditions_CollectionChanged;

                m_condition = value;

                if (m_condition != null)
                    m_condition.ChildConditions.CollectionChanged += ChildConditions_CollectionChanged;

                Refresh();
            }
        }

        private void ChildConditions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Refresh();
        }

        private void Refresh()
        {
            m_rows.Children.Clear();
            if (m_condition == null)
                return;

            foreach (ItemCondition child in m_condition.ChildConditions)
            {
                var propertyDropDown = new ItemDropDown { DisplayMemberPath = "Name" };
                if (child.Properties != null && child.Properties.Any())
                    propertyDropDown.Source = child.Properties.ToList();
                m_rows.Children.Add(propertyDropDown);

                m_rows.Children.Add(new ItemContainerControl { Condition = child, Margin = new Thickness(20, 0, 0, 0) });
            }
        }
    }
}
