/*
 * XML binding for one parameter: its qualified Name attribute and a Properties list holding
 * Property child elements.
 */
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace SelsaRen.Common.SsisLoader.MetadataModels.SsisModel.DeploymentModel
{
    public class SsisParameterModel
    {
        [XmlAttribute("Name", Form = XmlSchemaForm.Qualified, Namespace = "www.microsoft.com/SqlServer/SSIS")]
        public string Name { get; set; }
        [XmlArray("Properties", Namespace = "www.microsoft.com/SqlServer/SSIS")]
        [XmlArrayItem("Property", Namespace = "www.microsoft.com/SqlServer/SSIS")]
        public List<SsisPropertyModel> Properties { get; set; }
    }
}
