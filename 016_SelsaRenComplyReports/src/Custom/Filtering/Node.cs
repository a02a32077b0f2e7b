namespace SelsaRen.Comply.Reports.Custom.Filtering
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;

    /// <summary>
    /// Represents a node of <see cref="Filter"/> and other nodes hierarchy. That hierarchy reflects the filters structure of UI controls, starting from root one, then its optional child filters comprise a nested custom filter, that child filters can have theirs own child filters too.
    /// </summary>
    public class Node
    {
        private List<Node> m_children;
        /// <summary>
        /// Reference to the parent node in hierarchy.
        /// </summary>
        [XmlIgnore]
        public Node Parent;
        /// <summary>
        /// Child nodes of this node.
        /// </summary>
        public List<Node> Children
        {
            get
            {
                return m_children;
            }
            set
            {
                m_children = value;
                UpdateParents();
            }
        }
        /// <summary>
        /// Retrieves a filter in case the current node corresponds to the filter over a column; in case this node is just a group containing other nested filters, local property returns null.
        /// </summary>
        public Filter Filter { get; set; }
        /// <summary>
        /// Operator that is used to join child nodes.
        /// </summary>
        [XmlIgnore]
        public BooleanOperators Operator
        {
            // Operators alternate by depth: the root (level 0) joins its children with AND, level
            // 1 with OR, level 2 with AND again.
            get { return Level % 2 != 0 ? BooleanOperators.OR : BooleanOperators.AND; }
        }

        /// <summary>
        /// Level of the node in hierarchy. Between root node and node itself there may be inserted a number of other nodes, it can be calculated with this property.
        /// </summary>
        [XmlIgnore]
        public int Level
        {
            // Walks up to the root on every call, so Level costs time in proportion to the depth
            // of the node.
            get { return Parent != null ? Parent.Level + 1 : 0; }
        }

        /// <summary>
        /// Adds a new child node.
        /// </summary>
        /// <param name="childNode">New child node.</param>
        internal void AddChild(Node childNode)
        {
            childNode.Parent = this;

            if (Children == null)
            {
                // Assigning through the property runs UpdateParents over the new, still empty,
                // list.
                Children = new List<Node>();
            }
            Children.Add(childNode);
        }

        /// <summary>
        /// Converts node and its child node to string value.
        /// </summary>
        /// <returns>String value of converting object and all its child objects.</returns>
        public override string ToString()
        {
            if (Filter != null)
                return Filter.ToString();
            if (Children == null)
                return null;

            string[] childElements = Children.Select(child => child.ToString()).ToArray();
            // Only OR groups get brackets, so they keep their meaning when placed inside the AND
            // text of the parent.
            return
                string.Format(Operator == BooleanOperators.OR? "({0})" : "{0}",
                              string.Join(string.Format(" {0} ", Operator), childElements));
        }

        /// <summary>
        /// Updates the parent of each <see cref="Children"/> of the current node. This method is called
        /// when the tree structure changes.
        /// </summary>
        public void UpdateParents()
        {
            if (Children != null)
            {
                foreach (Node child in Children)
                {
                    child.Parent = this;
                    child.UpdateParents();
                }
            }
        }
    }
}
