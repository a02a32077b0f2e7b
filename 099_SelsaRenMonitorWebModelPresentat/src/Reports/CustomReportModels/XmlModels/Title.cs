/*
 * Models a Title element in the report XML, writing Value as element text and its TitleType as an
 * attribute; the item constructor passes straight through to XmlItem.
 */
using System.Xml.Serialization;
using SelsaRen.Monitor.Reporting.Types.XmlTypes;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Reports.CustomReportModels.XmlModels
{
    public class Title : XmlItem
    {
        public Title()
        {
        }

        public Title(CustomReportItemModel item) : base(item)
        {
        }

        [XmlAttribute]
        public TitleType Type { get; set; }

        [XmlText]
        public string Value { get; set; }
    }
}
