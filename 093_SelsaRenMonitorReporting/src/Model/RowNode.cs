/*
 * A table row read from XML whose cells are Column elements; Validate rejects a null or empty cell
 * list, then validates each cell in order, so the first failing cell's exception propagates
 * unchanged.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SelsaRen.Monitor.Reporting.Model
{
    public class RowNode : NodeBase
    {
        [XmlElement("Column")]
        public List<ColumnNode> Children { get; set; }
        
        public RowNode()
        {
            Children = new List<ColumnNode>();
        }

        public override void Validate()
        {
            if (Children == null) 
                throw new System.ApplicationException("Children cannot be null");
            if (Children.Count == 0)
                throw new System.ApplicationException("At least one child node expected");

            foreach (var column in Children)
            {
                column.Validate();
            }            
        }
    }
}
