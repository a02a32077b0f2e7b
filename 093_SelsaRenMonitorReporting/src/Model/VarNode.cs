using System.Xml.Serialization;
using SelsaRen.Monitor.Reporting.InputOutput;

using Telerik.Reporting;

namespace SelsaRen.Monitor.Reporting.Model
{
    /// <summary>
    /// Node for defining a variable
    /// </summary>
    public class VarNode : NodeBase
    {
        /// <summary>
        /// The SQL query used as the source of the variable
        /// </summary>
        [XmlText]
        public string DataSourceQuery { get; set; }

        /// <summary>
        /// Name of the variable
        /// </summary>
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Type of the var
        /// </summary>
        [XmlAttribute]
        public VarType Type { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public VarNode()
        {
            // Defaults to an empty string, so a SQL scalar variable fails Validate until a query
            // is supplied.
            DataSourceQuery = "";
            Name = null;
            Type = VarType.SqlScalar;
        }

        /// <summary>
        /// Validates the node to make sure all required info is supplied
        /// </summary>
        public override void Validate()
        {
            // A StringExpression variable may have an empty body; every other type needs a
            // non-blank query.
            if (Type != VarType.StringExpression && string.IsNullOrWhiteSpace(DataSourceQuery))
                throw new System.ApplicationException("Data source cannot be empty");

            // The name is how the variable is referenced later, so a blank name is rejected.
            if (string.IsNullOrWhiteSpace(Name))
                throw new System.ApplicationException("Name required");
        }

        /// <summary>
        /// Delegates controls generation to Generator.ComputeVarNode
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override ReportItem Compute(GeneratingContext context, string format)
        {
            // The variable's value is recorded in the context; returning null means the node adds
            // no item to the report.
            Generator.ComputeVarNode(context, this);
            return null;
        }
    }
}
