/*
 * Maps a Parameter element: an SSIS-qualified Name attribute and a Properties wrapper whose
 * Property items become SsisPropertyModel entries.
 */
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SelsaRen.Common.SsisLoader.MetadataModels.SsisModel.DeploymentModel {
    public class SsisParameterModel {
        [XmlAttribute("Name", Form = XmlSchemaForm.Qualified, Namespace = SsisProjectModel.SsisNamespace)]
        public string Name { get; set; }

        [XmlArray("Properties", Namespace = SsisProjectModel.SsisNamespace)]
        [XmlArrayItem("Property", Namespace = SsisProjectModel.SsisNamespace)]
        public List<SsisPropertyModel> Properties { get; set; }
    }
}
