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
    public class StmtBlockType
    {
        [XmlElement("StmtCond", typeof(StmtCondType))]
        [XmlElement("StmtCursor", typeof(StmtCursorType))]
        [XmlElement("StmtReceive", typeof(StmtReceiveType))]
        [XmlElement("StmtSimple", typeof(StmtSimpleType))]
        [XmlElement("StmtUseDb", typeof(StmtUseDbType))]
        public BaseStmtInfoType[] Items { get; set; }
    }
}
