/*
 * XML binding for one package's metadata entry: its Name attribute plus lists of parameters and
 * properties, each qualified with the SSIS namespace.
 */
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SelsaRen.Common.SsisLoader.MetadataModels.SsisModel.DeploymentModel
{
    public class PackageMetaDataModel
    {
        /// <summary>
        /// Qualified form means the attribute must carry the SSIS namespace prefix in the XML to
        /// bind.
        /// </summary>
        [XmlAttribute("Name", Form = XmlSchemaForm.Qualified, Namespace = "www.microsoft.com/SqlServer/SSIS")]
        public string Name { get; set; }
        [XmlArray("Parameters", Namespace = "www.microsoft.com/SqlServer/SSIS")]
        [XmlArrayItem("Parameter", Namespace = "www.microsoft.com/SqlServer/SSIS")]
        public List<SsisParameterModel> Parameters { get; set; }
        [XmlArray("Properties", Namespace = "www.microsoft.com/SqlServer/SSIS")]
        [XmlArrayItem("Property", Namespace = "www.microsoft.com/SqlServer/SSIS")]
        public List<SsisPropertyModel> Properties { get; set; }
    }
}
