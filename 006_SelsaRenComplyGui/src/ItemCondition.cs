using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;

namespace SelsaRen.Comply.Gui
{
    /// <summary>
    /// One condition of the condition editor's tree. Positions count from 1 over the whole tree
    /// below a condition, each item followed by its own children (the order the rows are shown).
    /// </summary>
    public class ItemCondition : NotifyPropertyChanged<ItemCondition>
    {
        private IEnumerable<ItemConditionProperty> m_properties;
        private bool m_isFocused;
        private bool m_isVerticalTopHiglighted;
        private bool m_isVerticalBottomHiglighted;
        private IEnumerable m_values;
        private bool m_highlightValue;
        private MatchingOperation m_matchingOperation;
        private LogicalOperator m_logicalOperator;
        private string m_currentPropertyPath;
        private bool m_isCaseSensitive;

        /// <summary>
        /// Raised for each condition added anywhere below this one.
        /// </summary>
        public event EventHandler<EventArgs<ItemCondition>> ChildAdded;

        /// <summary>
        /// Raised for each condition removed anywhere below this one.
        /// </summary>
        public event EventHandler<EventArgs<ItemCondition>> ChildRemoved;

        /// <summary>
        /// Raised, with the changed condition as sender, when the values of this condition or of
        /// one below it change; the other Chain events likewise for the operators and the field.
        /// </summary>
        public event EventHandler ChainValuesChanged;

        public event EventHandler ChainLogicalOperatorChanged;

        public event EventHandler ChainMatchingOperationChanged;

        public event EventHandler ChainCurrentPropertyChanged;

        public ItemCondition()
        {
            ChildConditions = new ObservableCollection<ItemCondition>();
            ChildConditions.CollectionChanged += ChildConditions_CollectionChanged;
        }

        public ObservableCollection<ItemCondition> ChildConditions { get; private set; }

        public ItemCondition Parent { get; private set; }

        /// <summary>
        /// The index among the parent's children; -1 without a parent.
        /// </summary>
        public int Position
        {
            get { return Parent == null ? -1 : Parent.ChildConditions.IndexOf(this); }
        }

        /// <summary>
        /// The fields offered; a condition without its own list uses its parent's.
        /// </summary>
        public IEnumerable<ItemConditionProperty> Properties
        {
            get { return m_properties ?? (Parent != null ? Parent.Properties : null); }
            set { SetProperty(p => p.Properties, ref m_properties, value); }
        }

        public IEnumerable Values
        {
            get { return m_values; }
            set
            {
                SetProperty(p => p.Values, ref m_values, value);
                RaiseChain(c => c.ChainValuesChanged, this);
            }
        }

        /// <summary>
        /// Marks the value as invalid.
        /// </summary>
        public bool HighlightValue
        {
            get { return m_highlightValue; }
            set { SetProperty(p => p.HighlightValue, ref m_highlightValue, value); }
        }

        public MatchingOperation MatchingOperation
        {
            get { return m_matchingOperation; }
            set
            {
                SetProperty(p => p.MatchingOperation, ref m_matchingOperation, value);
                RaiseChain(c => c.ChainMatchingOperationChanged, this);
            }
        }

        public LogicalOperator LogicalOperator
        {
            get { return m_logicalOperator; }
            set
            {
                SetProperty(p => p.LogicalOperator, ref m_logicalOperator, value);
                RaiseChain(c => c.ChainLogicalOperatorChanged, this);
            }
        }

        /// <summary>
        /// The Name of the field (in Properties) the condition is on.
        /// </summary>
        public string CurrentPropertyPath
        {
            get { return m_currentPropertyPath; }
            set
            {
                SetProperty(p => p.CurrentPropertyPath, ref m_currentPropertyPath, value);
                RaiseChain(c => c.ChainCurrentPropertyChanged, this);
            }
        }

        public bool IsCaseSensitive
        {
            get { return m_isCaseSensitive; }
            set { SetProperty(p => p.IsCaseSensitive, ref m_isCaseSensitive, value); }
        }

        /// <summary>
        /// The event type the field belongs to (the property's ParentType), kept for the alert conditions.
        /// </summary>
        public string ParentType { get; set; }

        /// <summary>
        /// The field the condition is on; null when Properties holds none of that name.
        /// </summary>
        public ItemConditionProperty GetPropertyItem()
        {
            if (Properties == null)
                return null;
            return Properties.FirstOrDefault(p => p.Name == CurrentPropertyPath);
        }

        /// <summary>
        /// A copy of this condition and of the conditions below it, without a parent.
        /// </summary>
        public ItemCondition Copy()
        {
            var copy = new ItemCondition
            {
                m_properties = m_properties,
                m_values = m_values == null ? null : m_values.Cast<object>().ToList(),
                m_matchingOperation = m_matchingOperation,
                m_logicalOperator = m_logicalOperator,
                m_currentPropertyPath = m_currentPropertyPath,
                m_isCaseSensitive = m_isCaseSensitive,
                ParentType = ParentType
            };
            foreach (ItemCondition child in ChildConditions)
                copy.ChildConditions.Add(child.Copy());
            return copy;
        }

        public bool IsFocused
        {
            get { return m_isFocused; }
            set { SetProperty(p => p.IsFocused, ref m_isFocused, value); }
        }

        public bool IsVerticalTopHiglighted
        {
            get { return m_isVerticalTopHiglighted; }
            private set { SetProperty(p => p.IsVerticalTopHiglighted, ref m_isVerticalTopHiglighted, value); }
        }

        public bool IsVerticalBottomHiglighted
        {
            get { return m_isVerticalBottomHiglighted; }
            private set { SetProperty(p => p.IsVerticalBottomHiglighted, ref m_isVerticalBottomHiglighted, value); }
        }

        /// <summary>
        /// Marks the edge a moved condition will be dropped at: the lower one when bottom is true.
        /// </summary>
        public void HiglihtItem(bool bottom)
        {
            IsVerticalTopHiglighted = !bottom;
            IsVerticalBottomHiglighted = bottom;
        }

        public void ClearHiglight()
        {
            IsVerticalTopHiglighted = false;
            IsVerticalBottomHiglighted = false;
        }

        /// <summary>
        /// Moves this condition under parent at position (at the end when position is -1 or past
        /// the last child).
        /// </summary>
        public void SetParent(ItemCondition parent, int position)
        {
            if (Parent != null)
                Parent.ChildConditions.Remove(this);

            if (position < 0 || position > parent.ChildConditions.Count)
                parent.ChildConditions.Add(this);
            else
                parent.ChildConditions.Insert(position, this);
        }

        /// <summary>
        /// Makes this condition the last child of the sibling above it; the first child stays.
        /// </summary>
        public void Nest()
        {
            int position = Position;
            if (position > 0)
                SetParent(Parent.ChildConditions[position - 1], -1);
        }

        /// <summary>
        /// Moves this condition up one level, right after its parent; top-level conditions stay.
        /// </summary>
        public void UnNest()
        {
            if (Parent != null && Parent.Parent != null)
                SetParent(Parent.Parent, Parent.Position + 1);
        }

        public int GetTotalChildrenCount()
        {
            return ChildConditions.Sum(p => 1 + p.GetTotalChildrenCount());
        }

        public IEnumerable<ItemCondition> GetChildrenFlattened()
        {
            foreach (ItemCondition child in ChildConditions)
            {
                yield return child;
                foreach (ItemCondition grandChild in child.GetChildrenFlattened())
                    yield return grandChild;
            }
        }

        /// <summary>
        /// The 1-based position of item below this condition; 0 when it is not there.
        /// </summary>
        public int GetAbsoulutePosition(ItemCondition item)
        {
            if (item == null)
                return 0;
            return GetChildrenFlattened().ToList().IndexOf(item) + 1;
        }

        /// <summary>
        /// The condition at a 1-based position below this one; null past the end.
        /// </summary>
        public ItemCondition GetChildFromAbsolutePosition(int position)
        {
            if (position < 1)
                return null;
            return GetChildrenFlattened().ElementAtOrDefault(position - 1);
        }

        private void ChildConditions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (ItemCondition item in e.OldItems)
                {
                    if (item.Parent == this)
                        item.Parent = null;
                    OnChildRemoved(item);
                }
            }
            if (e.NewItems != null)
            {
                foreach (ItemCondition item in e.NewItems)
                {
                    item.Parent = this;
                    OnChildAdded(item);
                }
            }
        }

        private void RaiseChain(Func<ItemCondition, EventHandler> handler, ItemCondition changed)
        {
            var h = handler(this);
            if (h != null)
                h(changed, EventArgs.Empty);
            if (Parent != null)
                Parent.RaiseChain(handler, changed);
        }

        private void OnChildAdded(ItemCondition item)
        {
            if (ChildAdded != null)
                ChildAdded(this, new EventArgs<ItemCondition>(item));
            if (Parent != null)
                Parent.OnChildAdded(item);
        }

        private void OnChildRemoved(ItemCondition item)
        {
            if (ChildRemoved != null)
                ChildRemoved(this, new EventArgs<ItemCondition>(item));
            if (Parent != null)
                Parent.OnChildRemoved(item);
        }
    }
}
