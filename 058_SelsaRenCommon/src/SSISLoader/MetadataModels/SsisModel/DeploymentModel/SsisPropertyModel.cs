/*
 * XML binding for one named property: the qualified Name attribute and the element's text content
 * as Value.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SelsaRen.Common.SsisLoader.MetadataModels.SsisModel.DeploymentModel
{
    public class SsisPropertyModel
    {
        [XmlAttribute("Name", Form = XmlSchemaForm.Qualified, Namespace = "www.microsoft.com/SqlServer/SSIS")]
        public string Name { get; set; }

        [XmlText]
        public string Value { get; set; }
    }
}
