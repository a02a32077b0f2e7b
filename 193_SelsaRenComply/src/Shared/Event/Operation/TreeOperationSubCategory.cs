/*
 * Models a middle node of the checkbox tree whose tri-state IsSelected is computed from its direct
 * operations only. Assigning IsSelected toggles all of them in one step and raises a single
 * change. Each operation's change is forwarded as this node's change, which a
 * TreeOperationCategory listens to in turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace SelsaRen.Comply.Shared.Event.Operation
{
    public class TreeOperationSubCategory : NotifyPropertyChanged<TreeOperationSubCategory>
    {
        public Nullable<bool> IsSelected
        {
            get
            {
                return GetChildrenState();
            }
            set
            {
                SuspendPropertyChanged();
                // The assigned value is ignored; the new state comes from the current one, and
                // suspension keeps the per-operation changes from being raised one by one.
                UpdateChildrenIsSelected(TransitionStateForChildren(GetChildrenState()));
                ResumePropertyChanged();

                OnPropertyChanged(p => p.IsSelected);
            }
        }

        /// <summary>
        /// True becomes false; false or null becomes true, e.g. two of three checked gives null, so
        /// all become checked.
        /// </summary>
        public static bool TransitionStateForChildren(Nullable<bool> currentState)
        {
            if (currentState.HasValue && currentState.Value)
            {
                return false;
            }
            else
            {
                // currentState is false/indetermination => transition to true;
                return true;
            }
        }

        private Nullable<bool> GetChildrenState()
        {
            // An empty Operations list reads as false.
            if (!Operations.Any(o => o.IsSelected))
            {
                return false;
            }

            if (!Operations.All(o => o.IsSelected))
            {
                // indetermination - some operations are checked, some are not
                return null;
            }

            // everything is checked
            return true;
        }

        private void UpdateChildrenIsSelected(bool newValue)
        {
            foreach (var operation in Operations)
            {
                operation.IsSelected = newValue;
            }
        }

        void NotifyChildrenIsSelectedChanged()
        {
            foreach (var operation in Operations)
            {
                operation.OnPropertyChanged(p => p.IsSelected);
            }
        }

        public IEnumerable<TreeOperationType> Operations { get; private set; }

        public OperationSubCategory SubCategory { get; set; }

        public string Text
        {
            get { return SubCategory.ToString(); }
        }

        public TreeOperationSubCategory
        (
            OperationSubCategory subCategory,
            IEnumerable<TreeOperationType> operations
        )
        {
            SubCategory = subCategory;
            Operations = operations;

            // Forwards each operation's IsSelected change as this node's own change.
            Operations.Foreach(o => o.Property(p => p.IsSelected).WhenChangedExecute((a, b) => OnPropertyChanged(c => c.IsSelected)));
        }

        public bool HasActualChildren()
        {
            return Operations.Any();
        }

        public override string ToString()
        {
            return "{0} ({1})".FormatWith(Text, base.ToString());
        }
    }
}
