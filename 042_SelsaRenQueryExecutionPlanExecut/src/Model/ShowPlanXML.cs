using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Properties;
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
    [XmlType(AnonymousType = true, Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
    [XmlRoot(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan", IsNullable = false)]
    public class ShowPlanXML
    {
        [XmlArrayItem("Batch", IsNullable = false)]
        [XmlArrayItem("Statements", IsNullable = false, NestingLevel = 1)]
        public StmtBlockType[][] BatchSequence { get; set; }

        [XmlAttribute]
        public string Version { get; set; }

        [XmlAttribute]
        public string Build { get; set; }

        [XmlAttribute]
        public bool ClusteredMode { get; set; }

        [XmlIgnore]
        public bool ClusteredModeSpecified { get; set; }

        public ShowPlanXML()
        {
        }

        /// <summary>
        /// Creates a new plan based on the prototeype but only containing the selected statement
        /// </summary>
        /// <param name="prototype">plan to copy most properties from</param>
        /// <param name="statement">statement to include in new plan</param>
        public ShowPlanXML(ShowPlanXML prototype, BaseStmtInfoType statement)
        {
            BatchSequence = new StmtBlockType[][]
            {
                new [] { new StmtBlockType() { Items = new [] { statement } } },
            };
            Build = prototype.Build;
            ClusteredMode = prototype.ClusteredMode;
            ClusteredModeSpecified = prototype.ClusteredModeSpecified;
            Version = prototype.Version;
        }

        public ShowPlanXML(IList<ShowPlanXML> partialPlans, bool createNewBatchForEachPlan)
        {
            if (partialPlans == null || partialPlans.Count == 0)
            {
                throw new ArgumentException(ExecutionPlanStrings.PartialPlansError, nameof(partialPlans));
            }

            Build = partialPlans[0].Build;
            ClusteredMode = partialPlans[0].ClusteredMode;
            ClusteredModeSpecified = partialPlans[0].ClusteredModeSpecified;

            if (createNewBatchForEachPlan)
            {
                BatchSequence = partialPlans
                    .Where(p => p != null)
                    .Select(p => p.BatchSequence[0])
                    .ToArray();
            }
            else
            {
                BatchSequence = new[]
                {
                    partialPlans.Where(p => p != null).SelectMany(partialPlan => partialPlan.BatchSequence[0]).ToArray()
                };
            }
        }

        /// <summary>
        /// Return all statements of batch sequence as an array
        /// </summary>
        public BaseStmtInfoType[] Items
        {
            get
            {
                try
                {
                    var items = BatchSequence?
                        .SelectMany(b => b?.SelectMany(bb => bb?.Items))
                        .ToArray();
                    return items ?? new BaseStmtInfoType[0];
                }
                catch
                {
                    // if there is an issue with XML structure then avoid throwing an exception
                    return new BaseStmtInfoType[0];
                }		          
            }
        }

        public static ShowPlanXML MergeBatches(List<ShowPlanXML> partialPlans)
        {
            if (partialPlans.Count <= 0) return null;
            var showPlanXml = new ShowPlanXML(partialPlans, true);
            return showPlanXml;
        }

        public static ShowPlanXML MergeStatements(List<ShowPlanXML> partialPlans)
        {
            if (partialPlans.Count <= 0) return null;
            var showPlanXml = new ShowPlanXML(partialPlans, false);
            return showPlanXml;
        }

        public IEnumerable<ShowPlanXML> SplitByStatements()
            => Items.Select(item => new ShowPlanXML(this, item));
    }
}
