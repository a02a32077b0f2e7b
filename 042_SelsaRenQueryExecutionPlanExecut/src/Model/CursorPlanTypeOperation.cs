using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model
{
    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.33440")]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
    public class CursorPlanTypeOperation:IQueryPlanaable
    {
        public QueryPlanType QueryPlan { get; set; }

        [XmlElement("UDF")]
        public FunctionType[] UDF { get; set; }

        [XmlAttribute]
        public CursorPlanTypeOperationOperationType OperationType { get; set; }

        public double AvgRowSize
        {
            get
            {
                double avgRowSize = 0;

                try
                {
                    avgRowSize = QueryPlan.RelOp.AvgRowSize;
                }
                catch
                {
                    // Using try/catch here because this property can be very deep and not sure of all of the anomalies that might occur
                }

                return avgRowSize;
            }
        }

        public double CachedPlanSize => QueryPlan.CachedPlanSize;

        public double EstimateDataSize
        {
            get
            {
                double dataSize = 0;

                try
                {
                    dataSize = QueryPlan.RelOp.EstimateDataSize;
                }
                catch
                {
                    // Using try/catch here because this property can be very deep and not sure of all of the anomalies that might occur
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
                double attributeValue = 0;

                try
                {
                    attributeValue = QueryPlan.RelOp.EstimatedTotalSubtreeCost;
                }
                catch (NullReferenceException)
                {
                    // do not throw exception for this if one of the properties in the tree is missing
                }
                return attributeValue;
            }
        }

        public double EstimateRows
        {
            get
            {
                double numRows = 0;

                try
                {
                    numRows = QueryPlan.RelOp.EstimateRows;
                }
                catch
                {
                    // Using try/catch here because this property can be very deep and not sure of all of the anomalies that might occur
                }

                return numRows;
            }
        }
    }
}
