/*
 * One table row; each string in Columns is written as its own Column element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Reports.CustomReportModels.XmlModels
{
    public class Row
    {
        [XmlElement("Column")]
        public List<string> Columns { get; set; }

        public Row()
        {
        }
    }
}
