using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model
{
    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.33440")]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
    public class FunctionType: IStatmentsRoot
    {
        public StmtBlockType Statements { get; set; }

        [XmlAttribute]
        public string ProcName { get; set; }

        [XmlAttribute]
        public bool IsNativelyCompiled { get; set; }

        [XmlIgnore]
        public bool IsNativelyCompiledSpecified { get; set; }

        public double EstimatedOpCost { get; set; }
        public double EstimatedTotalSubtreeCost { get; set; }
    }
}
