using System;

namespace SelsaRen.Complete.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using SelsaRen.Common.Formatting.CodeStructureView;

    /// <summary>
    /// Custom tree view class
    /// </summary>
    internal partial class TreeView:UserControl
    {

        #region Events
        /// <summary>
        /// Occurs when [selected item changed].
        /// </summary>
        public event SelectedItemChangedEventHandler SelectedItemChanged;

        /// <summary>
        /// Occurs when [clear selection].
        /// </summary>
        public event Action ClearSelection;
        #endregion

        #region Variable declarations
        /// <summary>
        /// The currently selected item
        /// </summary>
        private Statement m_selectedStatement;

        /// <summary>
        /// The selected item brush
        /// </summary>
        private Brush m_brush;

        /// <summary>
        /// Treeview interactiion helpers
        /// </summary>
        private TreeViewItem m_hoveredTreeViewItem;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeView"/> class.
        /// </summary>
        public TreeView()
        {
            InitializeComponent();
            // The hover brush stays transparent until ApplyTheme sets a theme-specific colour.
            m_brush = Brushes.Transparent;
        }

        /// <summary>
        /// Handles the TreeViewSelectedItemChanged event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">The <see cref="System.Windows.RoutedPropertyChangedEventArgs{FDocumentObject}" /> instance containing the event data</param>
        void TreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var selectedItem = e.NewValue as Statement;
            
            // Items that are not statements, and a cleared selection, are ignored, so the last
            // selected statement stays in place for the mouse handlers to restore.
            if(selectedItem == null)
                return;
                
            m_selectedStatement = selectedItem;
            
            OnSelectedItemChanged((Statement)e.NewValue);
        }

        /// <summary>
        /// Handles the TreeViewItemMouseEnter event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data</param>
        void TreeViewItemMouseEnter(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Applies the form theme
        /// </summary>
        /// <param name="color">The color.</param>
        /// <param name="colorName">Name of the color.</param>
        /// <param name="themeName">Name of the theme.</param>
        public void ApplyTheme(System.Drawing.Color color, string colorName, string themeName)
        {
            // WPF and Windows Forms use different Color types, so the channels are copied one by
            // one, alpha included.
            var c = Color.FromArgb(color.A, color.R, color.G, color.B);
            treeView.Background = new SolidColorBrush(c);

            BrushConverter b = new BrushConverter();
            // colorName must be a string BrushConverter understands, such as a named colour or a
            // hex value; any other string makes the conversion throw.
            Brush converted = (Brush)b.ConvertFromString(colorName);
            
            this.Resources["XmlForegroundColor"] = converted;
            
            // Only the exact name "Dark" selects the dark colours; every other theme name gets the
            // light ones.
            if(themeName == "Dark")
            {
                m_brush = Brushes.Gray;
                // InactiveHighlight holds a Color, not a Brush, so whatever reads this resource
                // has to expect a Color.
                this.Resources["InactiveHighlight"] = Color.FromRgb(63, 63, 70);
            }
            else
            {
                m_brush = Brushes.LightBlue;
                this.Resources["InactiveHighlight"] = Color.FromRgb(240, 240, 240);
            }
        }

        /// <summary>
        /// Handles the MouseEnter event of the treeView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        void treeView_MouseMove(object sender, MouseEventArgs e)
        {
            // Mouse.DirectlyOver is the element under the pointer anywhere in the tree, so the
            // walk starts from its visual parent and climbs until a TreeViewItem or the tree
            // itself is reached.
            DependencyObject dependency = VisualTreeHelper.GetParent(Mouse.DirectlyOver as UIElement);
               
            TreeViewItem item = null;
            // Stopping at the tree keeps the walk from climbing into the hosting window; reaching
            // null or the tree means the pointer is over empty tree space.
            while (dependency != null && !dependency.Equals(treeView))
            {
                if (dependency is TreeViewItem)
                {
                    item = dependency as TreeViewItem;
                    break;
                }
                
                dependency = VisualTreeHelper.GetParent(dependency);
            }
               
            // Only one item carries the hover brush at a time: the previous one is reset to
            // transparent before the new one is painted and remembered.
            if(item != null)
            {
                if(m_hoveredTreeViewItem != null)
                {
                    m_hoveredTreeViewItem.Background = Brushes.Transparent;
                }
                
                item.Background = m_brush;
                m_hoveredTreeViewItem = item;

                var statement = item.Header as Statement;
                if(statement != null)
                {
                    // Hovering reports the statement through the same event as a real selection,
                    // so the editor highlights it without changing m_selectedStatement.
                    OnSelectedItemChanged(statement);
                }
            }
            else
            {
                // Over empty space the hover highlight is removed and the editor falls back to the
                // selected statement, or is told to clear if nothing was ever selected.
                if(m_hoveredTreeViewItem != null)
                {
                    m_hoveredTreeViewItem.Background = Brushes.Transparent;
                }
                   
                if (m_selectedStatement != null)
                {
                    OnSelectedItemChanged(m_selectedStatement);
                }
                else
                {
                    if (ClearSelection != null)
                    {
                        ClearSelection();
                    }
                }
            }
        }

        /// <summary>
        /// Handles the MouseLeave event of the treeView control.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs" /> instance containing the event data</param>
        void treeView_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Leaving the tree undoes any hover highlight in the editor by re-reporting the
            // selected statement, or clearing when there is none.
            if (m_selectedStatement != null)
            {
                OnSelectedItemChanged(m_selectedStatement);
            }
            else
            {
                if (ClearSelection != null)
                {
                    ClearSelection();
                }
            }
        }

        /// <summary>
        /// Called when [selected item changed].
        /// </summary>
        /// <param name="selectedStatement">The selected statement.</param>
        private void OnSelectedItemChanged(Statement selectedStatement)
        {
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged(selectedStatement);
            }
        }

        /// <summary>
        /// Expands all items in the tree
        /// </summary>
        public void ExpandAll()
        {
            foreach (var item in treeView.Items)
            {
                // ContainerFromItem returns null for items whose containers have not been
                // generated yet, such as children of a collapsed or virtualized branch, so those
                // are skipped and stay as they are.
                TreeViewItem treeViewItem = treeView.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
                if (treeViewItem != null)
                {
                    ExpandCollapseAllItems(treeViewItem, true);
                }

             }
        }
        
        /// <summary>
        /// Expands/collapses all items in the tree
        /// </summary>
        /// <param name="items">Treeview item</param>
        /// <param name="expand">Toggle indicates specified state of items</param>
        private void ExpandCollapseAllItems(ItemsControl items, bool expand)
        {
            TreeViewItem tvItem = items as TreeViewItem;

            if (tvItem != null)
            {
                tvItem.IsExpanded = expand;
            }

            // Recursion reaches every level whose containers exist; expanding one level may create
            // containers below it that this pass does not see.
            foreach (var item in items.Items)
            {
                ItemsControl childControl = items.ItemContainerGenerator.
                    ContainerFromItem(item) as ItemsControl;
                
                if (childControl != null)
                {
                    ExpandCollapseAllItems(childControl, expand);
                }
                
                TreeViewItem childTreeViewItem = childControl as TreeViewItem;
                
                if (childTreeViewItem != null)
                {
                    // IsExpanded is set on the child again after its own recursive call has set
                    // it, so the second assignment has no further effect.
                    childTreeViewItem.IsExpanded = expand;
                }
            }
        }

        /// <summary>
        /// Collapses all items in the tree
        /// </summary>
        public void CollapseAll()
        {
            foreach (var item in treeView.Items)
            {
                TreeViewItem treeViewItems =
                    treeView.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
                if (treeViewItems != null)
                {
                    ExpandCollapseAllItems(treeViewItems, false);
                }
            }
        }
    }
}
