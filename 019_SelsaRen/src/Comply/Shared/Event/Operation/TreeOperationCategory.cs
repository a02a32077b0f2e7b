/*
 * Models a category node of a selectable operation tree whose check state is derived rather than
 * stored. IsSelected reads the selections of all operations directly under it and under its
 * subcategories, and yields true, false, or null when they are mixed. Setting it pushes one
 * boolean to every such operation. The constructor subscribes to each child's IsSelected change so
 * the category re-raises its own. Text is derived from Category through the friendly-name mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;


namespace SelsaRen.Comply.Shared.Event.Operation
{
    [DataContract]
    [Serializable]
    public class TreeOperationCategory : NotifyPropertyChanged<TreeOperationCategory>
    {
        private OperationCategory m_category;
        private string m_text;

        public bool? IsSelected
        {
            get
            {
                return GetChildrenState();
            }

            // The assigned value is not read; the next state comes from
            // TransitionStateForChildren. When every operation is selected, all of them are
            // cleared, while when none or only some are selected, all of them are selected.
            set
            {
                // Child updates run between SuspendPropertyChanged and ResumePropertyChanged, and
                // one IsSelected change is raised for the category afterwards.
                SuspendPropertyChanged();
                UpdateChildrenIsSelected(TreeOperationSubCategory.TransitionStateForChildren(GetChildrenState()));
                ResumePropertyChanged();
                OnPropertyChanged((p) => p.IsSelected);
            }
        }

        /// <summary>
        /// Union merges the direct operations with those of every subcategory and drops duplicates.
        /// With no operations at all the result is false; for example, two of three selected gives
        /// null.
        /// </summary>
        private bool? GetChildrenState()
        {
            var elements = Operations
                .Union(SubCategories.SelectMany(o => o.Operations));

            if (!elements.Any(o => o.IsSelected))
                return false;

            if (!elements.All(o => o.IsSelected))
                return null;

            return true;
        }

        private void UpdateChildrenIsSelected(bool newValue)
        {
            foreach (var operation in Operations)
                operation.IsSelected = newValue;

            foreach (var subCategory in SubCategories)
                foreach (var operation in subCategory.Operations)
                    operation.IsSelected = newValue;
        }

        private void NotifyChildrenIsSelectedChanged()
        {
            foreach (var operation in Operations)
                operation.OnPropertyChanged((p) => p.IsSelected);

            foreach (var subCategory in SubCategories)
                subCategory.OnPropertyChanged((p) => p.IsSelected);
        }

        [DataMember]
        public IEnumerable<TreeOperationType> Operations { get; private set; }

        [DataMember]
        public IEnumerable<TreeOperationSubCategory> SubCategories { get; private set; }

        public OperationCategory Category
        {
            get 
            { 
                return m_category;
            }
            set 
            {
                m_category = value;
                string text;
                // Falls back to the enum name when the mapping has no friendly name for this
                // category.
                if (Mappings.OperationCategoryFriendlyName.TryGetValue(m_category, out text))
                    m_text = text;
                else
                    m_text = m_category.ToString();
            }
        }

        [DataMember]
        public string Text
        {
            get { return this.m_text; }
        }

        public TreeOperationCategory(OperationCategory category, IEnumerable<TreeOperationType> operations, IEnumerable<TreeOperationSubCategory> subCategories)
        {
            Category = category;
            Operations = operations;
            SubCategories = subCategories;
            Operations.Foreach(o => o.Property(p => p.IsSelected).WhenChangedExecute((a, b) => OnPropertyChanged(c => c.IsSelected)));
            SubCategories.Foreach(o => o.Property(p => p.IsSelected).WhenChangedExecute((a, b) => OnPropertyChanged(c => c.IsSelected)));
        }

        public bool HasActualChildren()
        {
            return SubCategories.Any(c => c.HasActualChildren()) || Operations.Count() > 0;
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", Text, base.ToString());
        }
    }
}
