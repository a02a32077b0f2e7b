/*
 * Shows a tree of operation types as check boxes inside expanders and keeps their checked state in
 * step with the SelectedOperations set in both directions. Rebuild asks Mappings for tree items
 * built from the selected set, then for a category model limited by the visible set. It moves the
 * IsSelected handlers from the old model to the new one and recreates the controls. Ticking a box
 * flows through a two-way binding into IsSelected, whose handler adds or removes the operation in
 * SelectedOperations. Changes to that set flow back through its HashSetChanged event, which resets
 * IsSelected on every tree item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Event.Operation;

namespace SelsaRen.Comply.Gui.Filter
{
    /// <summary>
    /// Interaction logic for OperationFilter.xaml
    /// </summary>
    public partial class OperationFilter
    {
        /// <summary>
        /// identifies if this is simple filter which must be "shown" 
        /// without left mouse click
        /// for server level operations
        /// </summary>
        private bool m_isSimpleFilterForServerOperations;

        /// <summary>
        /// Set by each property-changed callback for the span of its own work, so a callback
        /// reached while another is still running returns without rebuilding.
        /// </summary>
        private bool IsInternalUpdate { get; set; }

        /// <summary>
        /// Tree items keyed by operation, recreated on every Rebuild from the current
        /// SelectedOperations and then handed to the category model.
        /// </summary>
        public Dictionary<OperationType, TreeOperationType> TreeOperationItems { get; set; }

        public static readonly DependencyProperty VisibleOperationsProperty =
            DependencyProperty.Register(@_<OperationFilter>.GetName(p => p.VisibleOperations), typeof(HashSetEx<OperationType>), typeof(OperationFilter), new PropertyMetadata(VisibleOperationsChangedCallback));

        public HashSetEx<OperationType> VisibleOperations
        {
            get { return (HashSetEx<OperationType>)GetValue(VisibleOperationsProperty); }
            set { SetValue(VisibleOperationsProperty, value); }
        }

        /// <summary>
        /// Rebuilds only when both sets exist and the visible set has at least one entry; with a
        /// null or empty visible set the controls built earlier stay as they are.
        /// </summary>
        private static void VisibleOperationsChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var o = d as OperationFilter;
            if (o != null && !o.IsInternalUpdate)
            {
                o.IsInternalUpdate = true;
                if (o.SelectedOperations != null && o.VisibleOperations != null && o.VisibleOperations.Count > 0)
                {
                    o.Rebuild();
                }
                o.IsInternalUpdate = false;
            }
        }

        public static readonly DependencyProperty SelectedOperationsProperty =
            DependencyProperty.Register(@_<OperationFilter>.GetName(p => p.SelectedOperations), typeof(HashSetEx<OperationType>), typeof(OperationFilter), new PropertyMetadata(SelectedOperationsChangedCallback));

        public HashSetEx<OperationType> SelectedOperations
        {
            get { return (HashSetEx<OperationType>)GetValue(SelectedOperationsProperty); }
            set { SetValue(SelectedOperationsProperty, value); }
        }

        private static void SelectedOperationsChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var o = d as OperationFilter;
            if (o != null && !o.IsInternalUpdate)
            {
                o.IsInternalUpdate = true;
                if (o.SelectedOperations != null)
                {
                    // Subscribes to the new set's change event so Add and Remove calls made
                    // elsewhere update the check boxes; the rebuild itself still waits for a
                    // non-empty visible set.
                    o.SelectedOperations.HashSetChanged += o.m_operations_ListChanged;
                    if (o.VisibleOperations != null && o.VisibleOperations.Count > 0)
                    {
                        o.Rebuild();
                    }
                }
                o.IsInternalUpdate = false;
            }
        }

        public static readonly DependencyProperty JustUseVisibleOperationsProperty =
            DependencyProperty.Register(@_<OperationFilter>.GetName(p => p.JustUseVisibleOperations), typeof(bool), typeof(OperationFilter), new PropertyMetadata(JustUseVisibleOperationsChangedCallback));

        public bool JustUseVisibleOperations
        {
            get { return (bool)GetValue(JustUseVisibleOperationsProperty); }
            set { SetValue(JustUseVisibleOperationsProperty, value); }
        }

        /// <summary>
        /// Changing this flag triggers the same guarded rebuild as a change to VisibleOperations.
        /// </summary>
        private static void JustUseVisibleOperationsChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var o = d as OperationFilter;
            if (o != null && !o.IsInternalUpdate)
            {
                o.IsInternalUpdate = true;
                if (o.SelectedOperations != null && o.VisibleOperations != null && o.VisibleOperations.Count > 0)
                {
                    o.Rebuild();
                }
                o.IsInternalUpdate = false;
            }
        }

        /// <summary>
        /// Current category model, replaced on each Rebuild; the handlers hooked on its items must
        /// be removed before it is replaced.
        /// </summary>
        protected List<TreeOperationCategory> Categories { get; set; }


        public OperationFilter()
        {
            InitializeComponent();
            Categories = new List<TreeOperationCategory>();
        }

        /// <summary>
        /// Assigning the two properties fires their callbacks, which may rebuild before the
        /// server-mode flag is stored. The explicit Rebuild at the end makes the final controls
        /// follow the flag. Example: with a non-empty visible set, the VisibleOperations callback
        /// rebuilds with the old flag, then the last line rebuilds with the new one.
        /// </summary>
        public void ControlInitialize(HashSetEx<OperationType> visibleOperations, HashSetEx<OperationType> selectedOperations, bool isSimpleFilterForServerOperations = false)
        {
            SelectedOperations = selectedOperations;
            VisibleOperations = visibleOperations;
            m_isSimpleFilterForServerOperations = isSimpleFilterForServerOperations;
            Rebuild();
        }

        /// <summary>
        /// Relies on the two sets already assigned through the dependency properties, for example
        /// by bindings.
        /// </summary>
        public void ControlInitialize(bool isSimpleFilterForServerOperations = false)
        {
            m_isSimpleFilterForServerOperations = isSimpleFilterForServerOperations;
            Rebuild();
        }


        private void Rebuild()
        {
            TreeOperationItems = Mappings.GetAllTreeOperations(SelectedOperations);

            // Handlers must come off the old items while Categories still refers to them; once it
            // is replaced, those items can no longer be reached to unhook.
            UnHookFromEventHandlers();
            Categories = Mappings.GetOperationFilterModel(VisibleOperations, SelectedOperations, TreeOperationItems);
            // Hooked before BuildControls so the first toggle on a freshly built check box already
            // updates the set.
            HookOnEventHandlers();
            BuildControls();
        }

        /// <summary>
        /// Only Added and Removed reasons resync; other reasons are ignored. Every operation in the
        /// categories and their subcategories gets IsSelected set to whether the set now contains
        /// it. Example: after SelectedOperations.Add(x), the item for x becomes checked and every
        /// other item matches its own membership.
        /// </summary>
        private void m_operations_ListChanged(object sender, HashSetChangedEventArgs<OperationType> e)
        {
            if (e.Reason == HashSetChangedReason.Added || e.Reason == HashSetChangedReason.Removed)
            {
                Categories.
                    SelectMany(c => c.Operations.Union(c.SubCategories.SelectMany(s => s.Operations))).
                    Foreach(o => o.IsSelected = SelectedOperations.Contains(o.Operation));
            }
        }

        private void HookOnEventHandlers()
        {
            Categories.
                SelectMany(p => p.Operations.Union(p.SubCategories.SelectMany(s => s.Operations))).
                Foreach(i => i.Property(p => p.IsSelected).WhenChangedExecute(UpdateOperationsList, false));
        }

        private void UnHookFromEventHandlers()
        {
            if (Categories != null)
            {
                Categories.
                    SelectMany(p => p.Operations.Union(p.SubCategories.SelectMany(s => s.Operations))).
                    Foreach(i => i.Property(p => p.IsSelected).Remove(UpdateOperationsList));
            }
        }

        /// <summary>
        /// Runs when an item's IsSelected changes, usually through its check box binding. Adding or
        /// removing here raises HashSetChanged, so m_operations_ListChanged writes the same values
        /// back to every item.
        /// </summary>
        private void UpdateOperationsList(TreeOperationType o, string propertyName)
        {
            if (o.IsSelected)
            {
                SelectedOperations.Add(o.Operation);
            }
            else
            {
                SelectedOperations.Remove(o.Operation);
            }
        }

        #region Control creation 


        /// <summary>
        /// Build controls for filter
        /// </summary>
        private void BuildControls()
        {
            // Normal mode clears the panel and stacks one expander per category in model order.
            if (!m_isSimpleFilterForServerOperations)
            {
                mainStackPanel.Children.Clear();
                foreach (var category in Categories)
                {
                    mainStackPanel.Children.Add(ConstructExpander(category));
                }
            }
            else
            {
                // Server mode hides the stacked panel and splits the categories into two columns:
                // the Security category alone goes in column2 and all others go in column1.
                mainStackPanel.Visibility = Visibility.Collapsed;
                column1.Visibility = Visibility.Visible;
                column2.Visibility = Visibility.Visible;
                TreeOperationCategory categoryForAudit = Categories.FirstOrDefault(c => c.Category == OperationCategory.Security);
                column2.Children.Add(ConstructExpander(categoryForAudit));
                foreach (var category in Categories.Where(c => c.Category != OperationCategory.Security))
                {
                    column1.Children.Add(ConstructExpander(category));
                }
            }
        }

        /// <summary>
        /// Construct expander with all checkboxes
        /// </summary>
        /// <param name="category"></param>
        /// <returns></returns>
        private Expander ConstructExpander(TreeOperationCategory category)
        {
            Expander expander = BuildExpender(category);
            var categoryPanel = expander.Content as StackPanel;
            // Top-level expanders start open only in server mode; subcategory expanders always
            // start closed.
            expander.IsExpanded = m_isSimpleFilterForServerOperations;
            // Construct subcategories
            if (category.SubCategories.
                    Any(s => s.Operations.Count() > 1))
            {
                // The loop keeps every subcategory whose count is not one, so once any subcategory
                // has more than one operation, empty ones also get an expander. Example: counts 3,
                // 1 and 0 give expanders for the groups of 3 and 0, while the single one is folded
                // in below.
                foreach (var subCategory in category.SubCategories.Where(s => s.Operations.Count() != 1))
                {
                    var subCategoryExpander = BuildExpender(subCategory);
                    subCategoryExpander.IsExpanded = false;
                    var subCategoryPanel = subCategoryExpander.Content as StackPanel;
                    BuildCheckboxes(subCategoryPanel, subCategory.Operations);
                    categoryPanel.Children.Add(subCategoryExpander);
                }
            }

            // Only single-operation subcategories are folded in here; they get no expander above,
            // so their operations get their checkboxes beside the category's own.
            var allOperations = category.Operations.
                Union(category.SubCategories.
                Where(s => s.Operations.Count() == 1).
                SelectMany(s => s.Operations));
            // A category with no operations of its own and no single-operation subcategories gets
            // no check boxes directly under it.
            if (allOperations.Any())
            {
                BuildCheckboxes(categoryPanel, allOperations);
            }
            return expander;
        }

        /// <summary>
        /// Build expander
        /// </summary>
        /// <param name="dataItem"></param>
        /// <returns></returns>
        private Expander BuildExpender(object dataItem)
        {
            // Content is always a StackPanel indented by 10 units; ConstructExpander casts Content
            // back to StackPanel and depends on this.
            var expander = new Expander();
            expander.HorizontalAlignment = HorizontalAlignment.Left;
            expander.DataContext = dataItem;
            expander.MinWidth = 100;
            var expanderContent = new StackPanel();
            expanderContent.Margin = new Thickness(10, 0, 0, 0);
            expander.Content = expanderContent;
            return expander;
        }

        /// <summary>
        /// Build check boxes for collection of operations
        /// </summary>
        /// <param name="parentPanel"></param>
        /// <param name="operations"></param>
        private void BuildCheckboxes(StackPanel parentPanel, IEnumerable<TreeOperationType> operations)
        {
            // Check boxes are sorted alphabetically by the item's text, whatever the order in the
            // model.
            foreach (var operation in operations.OrderBy(o => o.Text.ToString()))
            {
                // Binds to IsSelected on the item itself; IsChecked binds two-way by default, so a
                // click writes straight into the item.
                Binding binding = new Binding(@_<TreeOperationType>.GetName(p => p.IsSelected))
                {
                    Source = operation
                };
                var checkBox = new CheckBox();
                // Thickness is a struct, so the margin is copied, its bottom set to 8, and the
                // copy assigned back; assigning checkBox.Margin.Bottom directly would not compile.
                var margin = checkBox.Margin;
                margin.Bottom = 8;
                checkBox.Margin = margin;
                checkBox.SetBinding(ToggleButton.IsCheckedProperty, binding);
                var checkBoxTextBock = new TextBlock { Text = operation.Text };
                checkBox.Content = checkBoxTextBock;
                checkBoxTextBock.FontSize = 12;
                parentPanel.Children.Add(checkBox);
            }
        }
        #endregion
    }
}
