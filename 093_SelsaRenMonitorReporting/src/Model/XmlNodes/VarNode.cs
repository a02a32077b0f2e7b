/*
 * A variable element read from the report XML: a Name, a VarType and a data source query taken
 * from the inner text. Validate checks both fields, and Compute hands the node and the report
 * parameters to ReportGenerator.ComputeVarNode, leaving the HTML context untouched.
 */
using SelsaRen.Monitor.Reporting.Model.HtmlModels.Base;
using SelsaRen.Monitor.Reporting.Model.ReportParams;
using SelsaRen.Monitor.Reporting.Types.XmlTypes;
using SelsaRen.Monitor.Reporting.InputOutput;
using System;
using System.Xml.Serialization;

namespace SelsaRen.Monitor.Reporting.Model.XmlNodes
{
    public class VarNode : NodeBase
    {
        [XmlText]
        public string DataSourceQuery { get; set; } = string.Empty;
        public VarNode()
        {
        }

        [XmlAttribute]
        public String Name { get; set; }
        [XmlAttribute]
        public VarType Type { get; set; }

        public override void Validate()
        {
            // A StringExpression variable may have a blank query; every other VarType must supply
            // one. The query is checked before the name, so a node missing both reports the data
            // source error.
            if(Type != VarType.StringExpression && string.IsNullOrWhiteSpace(DataSourceQuery))
            {
                throw new ApplicationException("Data source cannot be empty");
            }
            if(string.IsNullOrWhiteSpace(Name))
            {
                throw new ApplicationException("Name required");
            }
        }

        public override void Compute(HtmlContext context, ReportParameters reportParams)
        {
            ReportGenerator.ComputeVarNode(this, reportParams);
        }
    }
}
