/*
 * Maps an SSIS deployment connection manager for XmlSerializer, reading only its
 * namespace-qualified Name attribute.
 */
namespace SelsaRen.Common.SsisLoader.MetadataModels.SsisModel.DeploymentModel
{
    using System.Xml.Serialization;

    public class SsisConnectionManager
    {
        /// <summary>
        /// Qualified form means an unprefixed Name attribute won't match, leaving Name null.
        /// </summary>
        [XmlAttribute("Name", Namespace = "www.microsoft.com/SqlServer/SSIS", Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public string Name { get; set; }
    }
}
