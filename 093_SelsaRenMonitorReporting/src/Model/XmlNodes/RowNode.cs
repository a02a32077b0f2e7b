/*
 * Models a table row as a list of Column elements, requires at least one, and validates each
 * column in turn.
 */
using SelsaRen.Monitor.Reporting.Model.HtmlModels.Base;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SelsaRen.Monitor.Reporting.Model.XmlNodes
{
    public class RowNode : NodeBase
    {
        [XmlElement("Column")]
        public List<ColumnNode> Children { get; set; } = new List<ColumnNode>();

        public RowNode()
        {
        }

        public override void Validate()
        {
            if (Children == null)
            {
                throw new ApplicationException("Children cannot be null");
            }
            // An empty Row element with no Column children deserializes to an empty list and is
            // rejected here.
            if (Children.Count == 0)
            {
                throw new ApplicationException("At least one child node expected");
            }
            foreach (var child in Children)
            {
                child.Validate();
            }
        }
    }
}
