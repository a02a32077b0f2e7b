/*
 * Models a category node in a tri-state checkbox tree whose state is computed from its leaf
 * operations, both its own and those under each subcategory. Reading IsSelected gives true, false
 * or null for mixed. Assigning it ignores the value and toggles every leaf via
 * TreeOperationSubCategory.TransitionStateForChildren. The constructor subscribes to IsSelected
 * changes on each operation and subcategory, so any change below re-raises this node's IsSelected.
 * Setting Category also fixes Text from the friendly-name map, falling back to ToString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace SelsaRen.Comply.Shared.Event.Operation
{
    public class TreeOperationCategory : NotifyPropertyChanged<TreeOperationCategory>
    {
        private OperationCategory m_category;
        private string m_text;

        public Nullable<bool> IsSelected
        {
            get
            {
                return GetChildrenState();
            }
            set
            {
                // suspend property changed because once we change our children
                // OnPropertyChanged will be raised twice (once per each hieararchy we update)
                // this means that the category checkbox will undergo an indetermination phase,
                // when really our final state was to be checked.
                SuspendPropertyChanged();
                // The assigned value is never read: all-checked leaves become unchecked, while
                // unchecked or mixed leaves all become checked.
                UpdateChildrenIsSelected(TreeOperationSubCategory.TransitionStateForChildren(GetChildrenState()));
                ResumePropertyChanged();

                OnPropertyChanged(p => p.IsSelected);
            }
        }

        private Nullable<bool> GetChildrenState()
        {
            // Union drops duplicates by default equality; the deferred query is enumerated again
            // by each of Any and All below.
            var allOps = Operations.Union(SubCategories.SelectMany(o => o.Operations));

            // No leaves at all also lands here, so an empty category reads as unchecked.
            if (!allOps.Any(o => o.IsSelected))
            {
                return false;
            }

            if (!allOps.All(o => o.IsSelected))
            {
                // indetermination - some operations are checked, some are not
                return null;
            }

            // everything is checked
            return true;
        }

        /// <summary>
        /// Leaves are set directly, because subcategory IsSelected setters would toggle rather than
        /// assign.
        /// </summary>
        private void UpdateChildrenIsSelected(bool newValue)
        {
            foreach (var operation in Operations)
            {
                operation.IsSelected = newValue;
            }

            foreach (var subCat in SubCategories)
            {
                foreach (var operation in subCat.Operations)
                {
                    operation.IsSelected = newValue;
                }
            }
        }

        void NotifyChildrenIsSelectedChanged()
        {
            foreach (var operation in Operations)
            {
                operation.OnPropertyChanged(p => p.IsSelected);
            }

            foreach (var subCat in SubCategories)
            {
                subCat.OnPropertyChanged(p => p.IsSelected);
            }
        }

        public IEnumerable<TreeOperationType> Operations { get; private set; }

        public IEnumerable<TreeOperationSubCategory> SubCategories { get; private set; }

        public OperationCategory Category
        {
            get { return m_category; }
            set
            {
                m_category = value;
                string name;

                // Text is computed only here, so it stays unset until Category is assigned; the
                // constructor assigns Category first.
                if (Mappings.OperationCategoryFriendlyName.TryGetValue(m_category, out name))
                {
                    m_text = name;
                }
                else
                {
                    m_text = m_category.ToString();
                }
            }
        }

        public string Text
        {
            get { return m_text; }
        }

        public TreeOperationCategory
        (
            OperationCategory category,
            IEnumerable<TreeOperationType> operations,
            IEnumerable<TreeOperationSubCategory> subCategories
        )
        {
            Category = category;
            Operations = operations;
            SubCategories = subCategories;

            // Any leaf or subcategory change re-raises this node's computed IsSelected for
            // listeners.
            Operations.Foreach(o => o.Property(p => p.IsSelected).WhenChangedExecute((a, b) => OnPropertyChanged(c => c.IsSelected)));
            SubCategories.Foreach(o => o.Property(p => p.IsSelected).WhenChangedExecute((a, b) => OnPropertyChanged(c => c.IsSelected)));
        }

        public bool HasActualChildren()
        {
            // True when a subcategory has operations or this node has direct operations.
            return SubCategories.Any(c => c.HasActualChildren()) || Operations.Count() > 0;
        }

        public override string ToString()
        {
            return "{0} ({1})".FormatWith(Text, base.ToString());
        }
    }
}
