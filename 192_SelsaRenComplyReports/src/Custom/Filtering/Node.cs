using SelsaRen.Comply.Reports.Custom.Filtering.Expressions;
using SelsaRen.Comply.Reports.Shared.Columns;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Xml.Serialization;

namespace SelsaRen.Comply.Reports.Custom.Filtering
{
    public enum BooleanOperators
    {
        AND,
        OR
    }

    /// <summary>
    /// A tree node. A leaf carries a Filter, and a branch carries Children combined by an operator
    /// that alternates with depth.
    /// </summary>
    public class Node
    {
        private List<Node> m_children;
        
        public List<Node> Children
        {
            get
            {
                return m_children;
            }

            set
            {
                m_children = value;
                // Replacing the list relinks every descendant's Parent, because Level and Operator
                // are computed through the Parent chain.
                UpdateParents();
            }
        }

        /// <summary>
        /// Parent node (null if this is the root node).
        /// </summary>
        [XmlIgnore]
        public Node Parent;

        /// <summary>
        /// Filter instance (if this node is a leaf in the tree).
        /// </summary>
        public Filter Filter { get; set; }

        /// <summary>
        /// Returns AND or OR, depending on the node level (only relevant for intermediary nodes).
        /// </summary>
        [XmlIgnore]
        public BooleanOperators Operator
        {
            get
            {
                // Even levels combine with AND and odd levels with OR. For example, the root's
                // children are ANDed and their children are ORed, so moving a subtree to another
                // depth flips its operators.
                return (this.Level % 2 == 0)
                    ? BooleanOperators.AND
                    : BooleanOperators.OR;
            }
        }

        /// <summary>
        /// Indicates the depth of the node in the Node tree.
        /// </summary>
        [XmlIgnore]
        public int Level
        {
            get
            {
                // This walks up to the root on every call, so the cost grows with depth.
                return (Parent == null)
                    ? 0
                    : Parent.Level + 1;
            }
        }

        internal void AddChild(Node childNode)
        {
            // Parent is set first so the child's Level and Operator are correct as soon as it is
            // added.
            childNode.Parent = this;

            if (Children == null)
                Children = new List<Node>();

            Children.Add(childNode);
        }

        public override string ToString()
        {
            if (Filter != null)
                return Filter.ToString();

            if (Children == null)
                return null;

            var childStringList = Children.Select(child => child.ToString()).ToArray();

            // Only OR groups get parentheses, because AND binds tighter in SQL. An AND group
            // nested inside an OR therefore keeps its meaning without them.
            return (Operator == BooleanOperators.OR)
                ? string.Format("({0})", string.Join(string.Format(" {0} ", Operator), childStringList))
                : string.Format("{0}", string.Join(string.Format(" {0} ", Operator), childStringList));
        }

        public void UpdateParents()
        {
            if (Children != null)
            {
                foreach (var child in Children)
                {
                    child.Parent = this;
                    child.UpdateParents();
                }
            }
        }
    }
}
