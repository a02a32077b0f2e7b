using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using SelsaRen.Comply.Shared;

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

        /// <summary>
        /// Raised for each condition added anywhere below this one.
        /// </summary>
        public event EventHandler<EventArgs<ItemCondition>> ChildAdded;

        /// <summary>
        /// Raised for each condition removed anywhere below this one.
        /// </summary>
        public event EventHandler<EventArgs<ItemCondition>> ChildRemoved;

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
