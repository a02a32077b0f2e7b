using System.Xml.Serialization;

namespace SelsaRen.Monitor.Reporting.Model
{
    /// <summary>
    /// Common base for TableColumnNode and TextColumnNode
    /// </summary>
    public class ColumnNode : NodeBase
    {
        /// <summary>
        /// An expression for the text of this column
        /// </summary>
        [XmlText]
        public string Value { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ColumnNode() : this("") { }

        /// <summary>
        /// Constructor with value
        /// </summary>
        /// <param name="value"></param>
        public ColumnNode(string value)
        {
            // A null value is allowed here but rejected by Validate, while an empty string is
            // allowed in both.
            Value = value;
        }

        /// <summary>
        /// Validates the node to make sure all required info is supplied
        /// </summary>
        public override void Validate()
        {
            if (Value == null)
                throw new System.ApplicationException("Value cannot be null");
        }
    }
}
