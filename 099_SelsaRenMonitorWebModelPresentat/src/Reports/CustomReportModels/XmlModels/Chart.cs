/*
 * Chart entry in the report XML, adding a Type attribute (line, area or bar) to the data inherited
 * from XmlItem.
 */
using SelsaRen.Monitor.Reporting.Types.XmlTypes;
using System.Xml.Serialization;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Reports.CustomReportModels.XmlModels
{
    public class Chart : XmlItem
    {
        public Chart()
        {
        }
        
        public Chart(CustomReportItemModel item) : base(item)
        {
        }

        [XmlAttribute("Type")]
        public ChartType Type { get; set; }
    }
}
