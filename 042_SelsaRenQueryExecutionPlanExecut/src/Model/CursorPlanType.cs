using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model
{
    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.33440")]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
    public class CursorPlanType
    {
        [XmlElement("Operation")]
        public CursorPlanTypeOperation[] Operation { get; set; }

        [XmlAttribute]
        public string CursorName { get; set; }

        [XmlAttribute]
        public CursorType CursorActualType { get; set; }

        [XmlIgnore]
        public bool CursorActualTypeSpecified { get; set; }

        [XmlAttribute]
        public CursorType CursorRequestedType { get; set; }

        [XmlIgnore]
        public bool CursorRequestedTypeSpecified { get; set; }

        [XmlAttribute]
        public CursorPlanTypeCursorConcurrency CursorConcurrency { get; set; }

        [XmlIgnore]
        public bool CursorConcurrencySpecified { get; set; }

        [XmlAttribute]
        public bool ForwardOnly { get; set; }

        [XmlIgnore]
        public bool ForwardOnlySpecified { get; set; }

        public double EstimateDataSize
        {
            get
            {
                double dataSize = 0;
                if (Operation != null)
                {
                    dataSize = Operation.Sum(s => s.EstimateDataSize);
                }

                return dataSize;
            }
        }

        private double m_estimatedOpCost;

        public double EstimatedOpCost
        {
            get
            {
                return m_estimatedOpCost;
            }
            set
            {
                m_estimatedOpCost = value;
            }
        }

        public double EstimatedTotalSubtreeCost
        {
            get
            {
                double estimatedTotalSubtreeCost = 0;
                if (Operation != null)
                {
                    estimatedTotalSubtreeCost = Operation.Sum(s => s.EstimatedTotalSubtreeCost);
                }

                return estimatedTotalSubtreeCost;
            }
        }

        /// <summary>
        /// SQL statement text that executed the selected plan
        /// </summary>
        public string StatementText { get; set; }
    }
}
