/*
 * Maps a Property element: its SSIS-qualified Name attribute, with the element's text content as
 * Value.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SelsaRen.Common.SsisLoader.MetadataModels.SsisModel.DeploymentModel {
    public class SsisPropertyModel {
        [XmlAttribute("Name", Form = XmlSchemaForm.Qualified, Namespace = SsisProjectModel.SsisNamespace)]
        public string Name { get; set; }

        [XmlText]
        public string Value { get; set; }
    }
}
