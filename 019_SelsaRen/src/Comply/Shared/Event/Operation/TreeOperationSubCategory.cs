/*
 * Middle level of the operation tree: a subcategory whose tri-state IsSelected is computed from
 * its own operations, and whose setter selects or clears all of them together. The constructor
 * subscribes to each operation's IsSelected change and re-raises its own. The category node reuses
 * the static TransitionStateForChildren for the same toggle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;


namespace SelsaRen.Comply.Shared.Event.Operation
{
    [DataContract]
    [Serializable]
    public class TreeOperationSubCategory : NotifyPropertyChanged<TreeOperationSubCategory>
    {
        public bool? IsSelected
        {
            get
            {
                return GetChildrenState();
            }

            set
            {
                SuspendPropertyChanged();
                UpdateChildrenIsSelected(TransitionStateForChildren(GetChildrenState()));
                ResumePropertyChanged();
                OnPropertyChanged((p) => p.IsSelected);
            }
        }

        /// <summary>
        /// Maps the current tri-state to the value pushed to children: true gives false, while
        /// false and null both give true, since the second return expression is always true.
        /// </summary>
        public static bool TransitionStateForChildren(bool? currentState)
        {
            if (currentState.HasValue && currentState.Value)
                return false;
            return (!currentState.HasValue || currentState.Value || true);
        }


        /// <summary>
        /// No operations, or none selected, gives false; some but not all selected gives null.
        /// </summary>
        private bool? GetChildrenState()
        {
            if (!Operations.Any(o => o.IsSelected))
                return false;

            if (!Operations.All(o => o.IsSelected))
                return null;

            return true;
        }

        private void UpdateChildrenIsSelected(bool newValue)
        {
            foreach (var operation in Operations)
                operation.IsSelected = newValue;
        }

        private void NotifyChildrenIsSelectedChanged()
        {
            foreach (var operation in Operations)
                operation.OnPropertyChanged((p) => p.IsSelected);
        }

        [DataMember]
        public IEnumerable<TreeOperationType> Operations { get; private set; }

        [DataMember]
        public OperationSubCategory SubCategory { get; set; }

        [DataMember]
        public string Text
        {
            // Unlike the other tree nodes, Text is the raw enum name, with no friendly-name
            // lookup.
            get { return SubCategory.ToString(); }
        }

        public TreeOperationSubCategory(OperationSubCategory subCategory, IEnumerable<TreeOperationType> operations)
        {
            SubCategory = subCategory;
            Operations = operations;
            Operations.Foreach(o => o.Property(p => p.IsSelected).WhenChangedExecute((a, b) => OnPropertyChanged(c => c.IsSelected)));
        }

        public bool HasActualChildren()
        {
            return Operations.Any();
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", Text, base.ToString());
        }
    }
}
