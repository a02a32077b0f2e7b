using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model
{
    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.33440")]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
    public class StmtCondType : BaseStmtInfoType, IConditional
    {
        public StmtCondTypeCondition Condition { get; set; }

        public StmtCondTypeThen Then { get; set; }

        public StmtCondTypeElse Else { get; set; }

        public override IEnumerable<RelOpType> GetRelOps()
        {
            if (Condition != null)
            {
                if (Condition.QueryPlan != null)
                {
                    foreach (var relOp in Condition.QueryPlan.GetRelOps())
                    {
                        yield return relOp;
                    }
                }
            }

            if (Then != null)
            {
                foreach (var relOp in Then.Statements.Items.SelectMany(s => s.GetRelOps()))
                {
                    yield return relOp;
                }
            }

            if (Else != null)
            {
                foreach (var relOp in Else.Statements.Items.SelectMany(s => s.GetRelOps()))
                {
                    yield return relOp;
                }
            }
        }
    }
}
