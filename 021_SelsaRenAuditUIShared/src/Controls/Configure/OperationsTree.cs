/*
 * Shows audit operation types as a checkable tree, grouped by category, with DML types split
 * further into subcategory nodes. Setting OperationsToShow builds an OperationDatasource from one
 * of the Mappings type sets and binds it, and the TreeList reads captions and children through the
 * IVirtualTreeListData members. SetDataSource takes a caller's list of selected types and checks
 * the matching nodes, so the tree must be bound through OperationsToShow first or nothing can be
 * found. When the user checks or unchecks nodes, the whole tree is walked and the same list is
 * edited in place, then SettingsChanged fires; failures are reported through the Exception event.
 */
using SelsaRen.Audit.Shared.Event;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;

using SelsaRen.Audit.Shared;
using SelsaRen.Audit.UI.Shared.Properties;

namespace SelsaRen.Audit.UI.Shared.Controls.Configure
{
    public partial class OperationsTree : XtraUserControl
    {
        public OperationsTree()
        {
            InitializeComponent();
        }

        public event Action<Exception, string> Exception;
        public event Action SettingsChanged;

        [Description("Test text displayed in the textbox"),
        Category("Data")]

        public ShowOperations OperationsToShow
        {
            get
            {
                return m_showOperations;
            }
            // Each set rebuilds and rebinds a fresh tree, so existing check states are lost until
            // SetDataSource runs again; a value outside the four cases is stored but leaves the
            // previous DataSource bound.
            set
            {
                m_showOperations = value;
                switch (m_showOperations)
                {
                    case ShowOperations.All:
                        tlMain.DataSource = OperationDatasource.GetOperationsTree(Mappings.AllOperationTypes);
                        break;
                    case ShowOperations.Server:
                        tlMain.DataSource = OperationDatasource.GetOperationsTree(Mappings.ServerOperationTypes);
                        break;
                    case ShowOperations.Database:
                        tlMain.DataSource = OperationDatasource.GetOperationsTree(Mappings.DatabaseOperationTypes);
                        break;
                    case ShowOperations.DatabaseBA:
                        tlMain.DataSource = OperationDatasource.GetOperationsTree(Mappings.DatabaseOperationTypesBA);
                        break;

                }
            }
        }

        /// <summary>
        /// Hides or shows the whole title layout item, so the layout reclaims its 28-pixel row
        /// rather than leaving an empty GroupTitle.
        /// </summary>
        public LayoutVisibility ShowTitle
        {
            get { return lciTitle.Visibility; }
            set { lciTitle.Visibility = value; }
        }

        /// <summary>
        /// Holds the caller's own list reference; UpdateCheckedFromUI adds and removes items in it
        /// directly, so the caller sees every change without a copy. It must be set through
        /// SetDataSource before the user checks nodes.
        /// </summary>
        public List<OperationType> m_dataSource;
        private ShowOperations m_showOperations;

        /// <summary>
        /// A null list is ignored, leaving the previous list and check marks untouched.
        /// </summary>
        public void SetDataSource(List<OperationType> dataSource)
        {
            if (dataSource == null)
            {
                return;
            }
            m_dataSource = dataSource;
            // BeginUpdate and EndUpdate bracket the expand, check and collapse steps so the tree
            // repaints once at the end.
            tlMain.BeginUpdate();
            tlMain.RefreshDataSource();
            // The search below runs against the expanded tree, and CollapseAll afterwards returns
            // it to the collapsed view the user sees.
            tlMain.ExpandAll();
            //Always clean up checkboxes before making new selection
            tlMain.Selection.Clear();
            tlMain.UncheckAll();

            // Each selected type is found by depth-first search; passing true also sets the node's
            // children. Types that are not in the bound tree are skipped but stay in the list.
            foreach (OperationType operationType in m_dataSource)
            {
                TreeListNode foundNode = FindNodeByOperationType(operationType, tlMain.Nodes);
                if (foundNode != null)
                    tlMain.SetNodeCheckState(foundNode, CheckState.Checked, true);
            }

            tlMain.CollapseAll();
            tlMain.EndUpdate();
        }

        /// <summary>
        /// The list holds the top-level category nodes; the TreeList asks it for cell text and
        /// child lists through the explicit interface members.
        /// </summary>
        public class OperationDatasource : List<OperationWrapper>, TreeList.IVirtualTreeListData
        {
            public static OperationDatasource GetOperationsTree(IEnumerable<OperationType> operations)
            {
                OperationDatasource retVal = new OperationDatasource();

                // Keeps only categories whose mapped set shares at least one type with the
                // request, e.g. a request of {A} keeps a category mapped to {A, B} and drops one
                // mapped to {C}.
                List<OperationCategory> categoryMatches =
                    Mappings.OperationTypePerCategory.Where(item => item.Value.Intersect(operations).Any())
                        .Select(item => item.Key)
                        .ToList();

                // Types with a subcategory mapping are placed under subcategory nodes; the others
                // go straight under their category.
                List<OperationType> remainingTypes = operations.Except(Mappings.SubCategoryPerOperationType.Keys).ToList();

                List<OperationType> insertUpdateDeleteTypes = operations.Intersect(Mappings.SubCategoryPerOperationType.Keys).ToList();

                foreach (OperationCategory operationCategory in categoryMatches)
                {
                    OperationWrapper category = new OperationWrapper(GetCategoryName(operationCategory));
                    List<OperationType> operationsForCategoryInOfInterest =
                        operations.Intersect(Mappings.OperationTypePerCategory[operationCategory]).ToList();

                    List<OperationType> operationsForCategory = operationsForCategoryInOfInterest; 
                    // Only the DML category gets subcategory nodes. Every entry in
                    // OperationTypePerSubCategory gets a node, even one that ends up with no
                    // matching children.
                    if (operationCategory == OperationCategory.Dml)
                    {
                        operationsForCategory = remainingTypes.Intersect(operationsForCategoryInOfInterest).ToList();
                        List<OperationType> insertUpdateDelete = insertUpdateDeleteTypes.Intersect(operationsForCategoryInOfInterest).ToList();

                        foreach (KeyValuePair<OperationSubCategory, HashSet<OperationType>> operation in Mappings.OperationTypePerSubCategory)
                        {
                            OperationWrapper operationSubCategory = new OperationWrapper(operation.Key.ToString());

                            AddOperations(operation.Value.Intersect(insertUpdateDelete).ToList(), operationSubCategory);

                            category.AddChild(operationSubCategory);
                        }
                    }
                    
                    // For DML this adds only the types without a subcategory; for other categories
                    // it adds every matched type.
                    AddOperations(operationsForCategory, category);

                    retVal.Add(category);
                }

                return retVal;
            }

            private static void AddOperations(IEnumerable<OperationType> operationTypes, OperationWrapper parent)
            {
                foreach (OperationType operation in operationTypes)
                {
                    OperationWrapper operationType = new OperationWrapper(operation);
                    parent.AddChild(operationType);
                }
            }

            /// <summary>
            /// Only the Caption column is served; any other column gets no value.
            /// </summary>
            void TreeList.IVirtualTreeListData.VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo e)
            {
                OperationWrapper node = e.Node as OperationWrapper;

                if (node != null && e.Column.FieldName.Equals("Caption"))
                {
                    e.CellData = node.Caption;
                }
            }

            void TreeList.IVirtualTreeListData.VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo e)
            {
                OperationWrapper node = e.Node as OperationWrapper;

                // Children are sorted by caption each time they are requested; nodes without
                // children set nothing.
                if (node != null && node.HasChildren)
                {
                    e.Children = node.Children.OrderBy(p => p.Caption).ToList();
                }
            }

            /// <summary>
            /// Left empty because the only column has editing turned off in the designer.
            /// </summary>
            void TreeList.IVirtualTreeListData.VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo e)
            {

            }
        }

        /// <summary>
        /// A tree node is either a grouping node with a text caption and Operation None, or a leaf
        /// holding an OperationType whose caption comes from the friendly-name map or the enum
        /// name.
        /// </summary>
        public class OperationWrapper
        {
            private OperationType m_operation;

            public string Caption { get; set; }

            /// <summary>
            /// Stays null until the first AddChild call, which is why HasChildren checks for null.
            /// </summary>
            public List<OperationWrapper> Children { get; protected set; }

            public bool HasChildren
            {
                get { return Children != null && Children.Count > 0; }
            }

            public OperationType Operation
            {
                get { return m_operation; }
                // Setting Operation always overwrites Caption, so a custom caption has to be
                // assigned after it.
                set
                {
                    m_operation = value;
                    string caption;
                    if (Mappings.OperationTypeFriendlyName.TryGetValue(m_operation, out caption))
                    {
                        Caption = caption;
                    }
                    else
                    {
                        Caption = m_operation.ToString();
                    }
                }
            }

            public void AddChild(OperationWrapper wrapper)
            {
                if (Children == null)
                {
                    Children = new List<OperationWrapper>();
                }
                Children.Add(wrapper);
            }

            public void AddChild(OperationType type)
            {
                OperationWrapper wrapper = new OperationWrapper(type);
                AddChild(wrapper);
            }

            public void AddChild(string caption)
            {
                OperationWrapper wrapper = new OperationWrapper(caption);
                AddChild(wrapper);
            }

            public OperationWrapper(OperationType operation)
            {
                Operation = operation;
            }

            /// <summary>
            /// Operation is set first because its setter would otherwise replace the given caption
            /// with the name of None.
            /// </summary>
            public OperationWrapper(string caption)
            {
                Operation = OperationType.None;
                Caption = caption;
            }
        }

        public enum ShowOperations
        {
            All,
            Server,
            Database,
            DatabaseBA
        }

        /// <summary>
        /// Falls back to the enum name when the category has no friendly name.
        /// </summary>
        private static string GetCategoryName(OperationCategory category)
        {
            string friendlyName;
            return Mappings.OperationCategoryFriendlyName.TryGetValue(category, out friendlyName) ? friendlyName : category.ToString();
        }

        /// <summary>
        /// Returns the first node in depth-first order whose record holds the type. Grouping nodes
        /// also hold None, so a search for None would return the first category node.
        /// </summary>
        private TreeListNode FindNodeByOperationType(OperationType operation, TreeListNodes nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                OperationWrapper wrapper = tlMain.GetDataRecordByNode(node) as OperationWrapper;
                if (wrapper != null)
                {
                    if (wrapper.Operation == operation)
                    {
                        return node;
                    }
                    if (node.HasChildren)
                    {
                        TreeListNode childNode = FindNodeByOperationType(operation, node.Nodes);
                        if (childNode != null)
                        {
                            return childNode;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The per-node expand and collapse handlers are detached while ExpandAll or CollapseAll
        /// runs, so the button is not refreshed once per node; it is updated once afterwards
        /// instead.
        /// </summary>
        private void btnExpandAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            tlMain.AfterExpand -= tlMain_AfterExpand;
            tlMain.AfterCollapse -= tlMain_AfterCollapse;

            if (IsExpanded())
            {
                tlMain.CollapseAll();
            }
            else
            {
                tlMain.ExpandAll();
            }
            FixExpandCollapseButton();

            tlMain.AfterExpand += tlMain_AfterExpand;
            tlMain.AfterCollapse += tlMain_AfterCollapse;
        }

        private void FixExpandCollapseButton()
        {
            btnExpandAll.Caption = IsExpanded() ? GuiStrings.CollapseAll : GuiStrings.ExpandAll;
            btnExpandAll.Glyph = IsExpanded() ? Resources.Colapse_all_16 : Resources.Expand_all_16;
        }

        /// <summary>
        /// Counts only top-level nodes, so a tree whose categories are all collapsed reads as
        /// collapsed even if some nested nodes are still expanded.
        /// </summary>
        private bool IsExpanded()
        {
            return tlMain.Nodes.Where(node => node.Expanded).Count() > 0;
        }

        /// <summary>
        /// The whole tree is rescanned instead of just e.Node, because recursive checking can
        /// change a parent and all its descendants in one click.
        /// </summary>
        private void tlMain_AfterCheckNode(object sender, NodeEventArgs e)
        {
            try
            {
                UpdateCheckedFromUI(tlMain.Nodes);
                if (SettingsChanged != null)
                    SettingsChanged();
            }
            catch (Exception ex)
            {
                if (Exception != null)
                    Exception(ex, GuiStrings.ErrorChangingConfiguration);
            }
        }

        private void tlMain_AfterCollapse(object sender, NodeEventArgs e)
        {
            FixExpandCollapseButton();
        }

        private void tlMain_AfterExpand(object sender, NodeEventArgs e)
        {
            FixExpandCollapseButton();
        }

        private void UpdateCheckedFromUI(TreeListNodes nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                OperationWrapper wrapper = tlMain.GetDataRecordByNode(node) as OperationWrapper;
                if (wrapper != null)
                {
                    // Only leaves with a real operation are added; top-level categories have no
                    // parent node and subcategory nodes hold None, so neither is added. The
                    // Contains test keeps the list free of duplicates.
                    if (node.Checked && node.ParentNode != null && wrapper.Operation != OperationType.None)
                    {
                        if (!m_dataSource.Contains(wrapper.Operation))
                        {
                            m_dataSource.Add(wrapper.Operation);
                        }
                    }
                    // Any unchecked node removes its type at any depth, and Remove deletes only
                    // the first occurrence.
                    if (!node.Checked)
                    {
                        if (m_dataSource.Contains(wrapper.Operation))
                        {
                            m_dataSource.Remove(wrapper.Operation);
                        }
                    }
                    if (node.HasChildren)
                    {
                        UpdateCheckedFromUI(node.Nodes);
                    }
                }
            }
        }
    }
}
