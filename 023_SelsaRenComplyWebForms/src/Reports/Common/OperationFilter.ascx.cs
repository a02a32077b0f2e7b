/*
 * A user control that shows operation categories, subcategories and operations as a tree of
 * checkboxes. It keeps the visible and selected operation sets in view state across postbacks.
 * LoadTreeView builds the nodes from the model that Mappings returns for those sets and checks the
 * leaves that are selected. The check-changed handler then adds or removes the node's operation in
 * SelectedOperations. GetControl assigns both sets when it creates the control.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;

using SelsaRen.Comply.Reports;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Event.Operation;
using SelsaRen.Comply.WebForms.Base;

namespace SelsaRen.Comply.WebForms.Reports.Common
{
    public class OperationFilter : System.Web.UI.UserControl
    {
        protected TreeView operationsTreeView;

        /// <summary>
        /// Kept in ViewState so the set survives postbacks; the getter returns null until a value
        /// has been assigned.
        /// </summary>
        public HashSet<OperationType> VisibleOperations
        {
            get
            {
                return (HashSet<OperationType>)ViewState["VisibleOperations"];
            }
            set
            {
                ViewState["VisibleOperations"] = value;
            }
        }
        public HashSet<OperationType> SelectedOperations
        {
            get
            {
                return (HashSet<OperationType>)ViewState["SelectedOperations"];
            }
            set
            {
                ViewState["SelectedOperations"] = value;
            }
        }

        /// <summary>
        /// If building the model throws for any reason, the selection is reset to an empty set and
        /// the model is built once more. A second failure is not caught.
        /// </summary>
        internal void LoadTreeView()
        {
            List<TreeOperationCategory> treeCategory = null;
            try
            {
                treeCategory = Mappings.GetOperationFilterModel(VisibleOperations, SelectedOperations, Mappings.GetAllTreeOperations(SelectedOperations));
            }
            catch
            {
                SelectedOperations = new HashSet<OperationType>();
                treeCategory = Mappings.GetOperationFilterModel(VisibleOperations, SelectedOperations, Mappings.GetAllTreeOperations(SelectedOperations));
            }

            foreach (TreeOperationCategory category in treeCategory)
            {
                // Category and subcategory nodes are never checked and expand when clicked.
                // Categories start expanded and subcategories start collapsed.
                TreeNode categoryNode = NewTreeNode(category.Text, category.Category.ToString(), false, operationsTreeView.Nodes, TreeNodeSelectAction.Expand);
                categoryNode.Expanded = true;

                foreach (TreeOperationSubCategory subCategory in category.SubCategories)
                {
                    TreeNode subCategoryNode = NewTreeNode(subCategory.Text, subCategory.SubCategory.ToString(),
                        false, categoryNode.ChildNodes, TreeNodeSelectAction.Expand);

                    // Leaf nodes have SelectAction None, so clicking their text does nothing. Each
                    // leaf's value is the operation's enum name, which the check handler parses
                    // back.
                    foreach (TreeOperationType operation in subCategory.Operations)
                        NewTreeNode(operation.Text, operation.Operation.ToString(),
                            SelectedOperations.Contains(operation.Operation), subCategoryNode.ChildNodes, TreeNodeSelectAction.None);
                }

                // Operations directly under a category are added after its subcategories.
                foreach (TreeOperationType operation in category.Operations)
                    NewTreeNode(operation.Text, operation.Operation.ToString(),
                        SelectedOperations.Contains(operation.Operation), categoryNode.ChildNodes, TreeNodeSelectAction.None);
            }
        }

        /// <summary>
        /// Adds the node to the given collection and returns it so that child nodes can be attached
        /// to it.
        /// </summary>
        private TreeNode NewTreeNode(string text, string value, bool isChecked, TreeNodeCollection parentNodes, TreeNodeSelectAction selectAction)
        {   
            TreeNode node = new TreeNode()
            {
                Expanded = false,
                Text = text,
                Value = value,
                Checked = isChecked,
                SelectAction = selectAction
            };
            parentNodes.Add(node);

            return node;
        }

        /// <summary>
        /// The set changes only when the node's checked state differs from it. The set held in
        /// ViewState is modified in place.
        /// </summary>
        protected void operationsTreeView_TreeNodeCheckChanged(object sender, TreeNodeEventArgs e)
        {
            OperationType op = e.Node.Value.ToEnum<OperationType>();
            if (e.Node.Checked && !SelectedOperations.Contains(op))
            {
                SelectedOperations.Add(op);
            }
            else if (!e.Node.Checked && SelectedOperations.Contains(op))
            {
                SelectedOperations.Remove(op);
            }
        }
    }
}
