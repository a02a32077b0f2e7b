/*
 * Maps a Package element's SSIS-qualified Name and EntryPoint attributes; EntryPoint is read as an
 * int, so the attribute must hold integer text.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SelsaRen.Common.SsisLoader.MetadataModels.SsisModel.DeploymentModel {
    public class SsisPackageModel {
        [XmlAttribute("Name", Form = XmlSchemaForm.Qualified, Namespace = SsisProjectModel.SsisNamespace)]
        public string Name { get; set; }

        [XmlAttribute("EntryPoint", Form = XmlSchemaForm.Qualified, Namespace = SsisProjectModel.SsisNamespace)]
        public int EntryPoint { get; set; }
    }
}
