/*
 * XML binding for one package entry of a project, holding its name and entry point flag as
 * namespace-qualified attributes.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SelsaRen.Common.SsisLoader.MetadataModels.SsisModel.DeploymentModel
{
    public class SsisPackageModel
    {
        [XmlAttribute("EntryPoint", Form = XmlSchemaForm.Qualified, Namespace = "www.microsoft.com/SqlServer/SSIS")]
        public int EntryPoint { get; set; }
        [XmlAttribute("Name", Form = XmlSchemaForm.Qualified, Namespace = "www.microsoft.com/SqlServer/SSIS")]
        public string Name { get; set; }
    }
}
